/*
 * Serves as the base for machine-processing operations. It lets a fixed set of other operation IDs
 * stay valid alongside it and leaves every other ID to the base class. It also gives subclasses a
 * machine check that reports failures to the user. All lifecycle overrides here are empty, so
 * subclasses supply the work in startOperation.
 */
namespace GALDELIO.Pritalio.UI
{
    using GALDELIO.Core.IContracts;
    using GALDELIO.Core.Machines;
    using GALDELIO.Core.ToolLibrary;
    using GALDELIO.Core.UI;
    using GALDELIO.Core.UI.Common.CoreResources;
    using GALDELIO.Core.UI.Common.CoreResources.Forms;
    using GALDELIO.Core.Utility;
    using System.Windows.Forms;
    using GALDELIO.Core.UI.Common;

    public class OperationProcessBase : OperationController
    {
        /// <summary>
        /// Machine controller taken once at construction and used by IsMachineOK.
        /// </summary>
        private MachineLogicController myMachine;

        public OperationProcessBase(int theOperationID)
            : base(theOperationID)
        {
            myMachine = UILogicController.InstanceRP.MachineController;
        }

        // ------------------------------------------------------
        public override bool IsValid(int theOtherOperationID)
        {
            // IDs listed here are accepted without asking the base class; subclasses that call
            // base.IsValid inherit the same list.
            switch(theOtherOperationID)
            {
            case 19:
            case 18:
            case 1052:
            case 1051:
            case 1049:
            case 1059:
            case 1062:
            case 1150:
                return true;
            default:
                return base.IsValid (theOtherOperationID);
            }
        }

        /// <summary>
        /// Reading this property has a side effect: each failing read shows an error box on the
        /// main frame, so reading it twice shows the box twice.
        /// </summary>
        protected bool IsMachineOK
        {
            get
            {
                // A machine that is connected but operating is refused just like a disconnected
                // one.
                if (!myMachine.IsMachineConnected || myMachine.IsMachineOperating)
                {                         
                    CProMessageBox.ShowErrorOn(
                        (Control)UILogicController.MainFrame, 
                        TranslationController.tr("MSG_ERR_MACHINE"),
                        TranslationController.tr("MSG_ERR_NO_MACHINE_ACCESS"));
                    return false;                    
                }
               return true;                  
            }
        }

        // --------------------------------------------------------
        protected override void startOperation()
        {
        }

        // --------------------------------------------------------
        protected override void stopOperation()
        {
        }

        // --------------------------------------------------------
        // --------------------------------------------------------
        protected override void abortOperation()
        {
        }

        // --------------------------------------------------------
        protected override void commitOperation()
        {
        }

        // --------------------------------------------------------
        protected override void resumeOperation()
        {
        }

        // --------------------------------------------------------
        protected override void suspendOperation()
        {
        }
    }
}
