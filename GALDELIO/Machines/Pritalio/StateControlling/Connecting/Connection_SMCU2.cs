/*
 * Connects to an SMCU2 machine by asking the user to pick the device in a MotionIO dialog, then
 * reads the connection info if the dialog reports success. The executed-steps check always passes,
 * and the light is prepared with one script command.
 */
using System.Runtime.InteropServices; // for ComVisible

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;

using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Machines.Pritalio.Machine;

namespace GALDELIO.Machines.Pritalio.StateControlling.Connecting
{
    [ComVisible(false)]
    public class Connection_SMCU2 : Connection_Common
    {
        public Connection_SMCU2(PritalioController thePritalio)
            : base(thePritalio)
        {
           
        }


        protected override void executeOperationNoConnectionInfo(ref bool isConnectionEstablished,
            ref string aFirmwareVersion, ref PritalioTypes aConnectedType, ref int aConnectResultFromMotionIO,
            ref Result aTryConnectResult)
        {
            m_Pritalio.EventsAndMessages.ShowMessage(m_Pritalio.InvokableForm,
                m_Pritalio.ApplicationMainForm,
                TranslationController.tr("MSG_PICK_DEVICE", this),
                TranslationController.tr("FRM_PICK_DEVICE", this),
                System.Windows.Forms.MessageBoxButtons.OK,
                System.Windows.Forms.MessageBoxIcon.Exclamation);

            // A negative return leaves aTryConnectResult and the other ref outputs as the caller
            // passed them in.
            aConnectResultFromMotionIO = m_Pritalio.MotionIO.ShowDialog(1, 1);

            if (aConnectResultFromMotionIO >= 0)
            {
                readConnectionInfo();
                aTryConnectResult = Result.Successful;
            }
        }


        protected override Result checkExecutedSteps()
        {
            return Result.Successful;
        }

        protected override Result prepareLightInConnection()
        {
            // The integer the controller returns is turned into a Result by MotionIOConstants
            // rather than checked here.
            var intRes = m_Pritalio.MotionIO.PutScriptCommand("execute(smcu.com.io.start);");

            return MotionIOConstants.ConvertMotionIOReturnValue(intRes);
        }
    }
}
