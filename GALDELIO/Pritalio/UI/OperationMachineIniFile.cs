/*
 * Defines machine settings operations. A base operation controller looks up the Pritalio machine
 * controller through the UI logic singleton and leaves every lifecycle hook empty. An export
 * operation builds on it: on start, it writes the controller's settings to machine flash memory
 * when a controller is present, then commits right away.
 */
using System.Windows.Forms;
using GALDELIO.Core;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.View3D;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Pritalio.UI.Properties;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI;

namespace GALDELIO.Pritalio.UI
{
    public class OperationMachineIniFileBase : GALDELIO.Core.UI.Common.OperationController
    {
        protected OperationMachineIniFileBase(MenuIndex theMenuIndex)
            : base(theMenuIndex)
        {
        }

        /// <summary>
        /// Null when there is no logic controller. The cast throws if the controller's Pritalio is
        /// of another type.
        /// </summary>
        protected Machines.Machine.PritalioController myPritalio
        {
            get
            {
                if (myMachineController != null) return (Machines.Machine.PritalioController)myMachineController.Pritalio;
                return null;
            }
        }

        /// <summary>
        /// Null when UILogicController.InstanceRP is not set. Otherwise the cast throws if
        /// MachineControllerPritalio is not a MachineLogicController. myPritalio depends on this
        /// lookup.
        /// </summary>
        protected MachineLogicController myMachineController
        {
            get
            {
                if (UILogicController.InstanceRP != null) return (MachineLogicController)UILogicController.InstanceRP.MachineControllerPritalio;
                return null;
            }
        }

        /// <summary>
        /// The hooks do nothing by default, so subclasses override only the steps they need.
        /// </summary>
        protected override void startOperation() { }

        protected override void stopOperation() { }

        protected override void abortOperation() { }

        protected override void commitOperation() { }

        protected override void resumeOperation() { }

        protected override void suspendOperation() { }
    };

    class OperationMachineIniFileExport : OperationMachineIniFileBase
    {
        public OperationMachineIniFileExport()
            : base(MenuIndex.MACHINE_INI_EXPORT)
        {
        }
        /// <summary>
        /// The whole export happens inside the start hook, so the remaining overrides stay empty.
        /// </summary>
        protected override void startOperation()
        {
            if (myPritalio != null) // => if connection to machine is already done (HW direction)
            {
                myPritalio.FlashMemory.WriteSettingsToMachineMemory();
            }
            // Commit is called whether or not a controller exists, so the operation ends at once
            // instead of staying active.
            Commit();
        }

        protected override void stopOperation() { }

        protected override void abortOperation() { }

        protected override void commitOperation() { }

        protected override void resumeOperation() { }

        protected override void suspendOperation() { }
    };
}
