/*
 * Connects the machine in a sequence that stops at the first step the user cancels. A shared
 * overload runs first, and any non-default result from it is returned unchanged. Only after that
 * is keep-alive switched on and the camera focus distance reset. The cover's pressure state is
 * then polled, with a Retry/Cancel prompt each time it reports the Z axis not up, and the laser
 * connection is retried the same way. The standby flag is cleared only when every step passes.
 */
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.Machines.Auxiliaries;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.CAAManager;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Beam;
using GALDELIO.Core.MotionIO;
using Infrastructure;
using Emgu.CV.UI;
using Emgu.CV;
using DeviceError;
using ErrorContentIDs = GALDELIOImagingBase.Imaging.CPro2Step.ErrorContentIDs;
using GALDELIO.Core.IContracts;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.Auxiliaries.CoverSwitches;
using TranslationIDs = GALDELIO.Pritalio.Machines.Properties.Resources;

namespace GALDELIO.Pritalio.Machines.StateControlling.Connecting
{
    public class Connection_SMCU4_ProtoWeld : Connection_SMCU4_Standby
    {
        public Connection_SMCU4_ProtoWeld(PritalioController thePritalio) : base(thePritalio)
        {
        }

        /// <summary>
        /// Cancelling at the pressure prompt returns Cancelled and cancelling at the laser prompt
        /// returns NotConnected; both clear the connected flag first.
        /// </summary>
        public override Result ConnectDevice(bool theAskIfFailed)
        {
            Result result = ConnectDevice(theAskIfFailed, false);
            if (result != default(Result))
            {
                return result;
            }

            this.Pritalio.KeepAliveSwitch(true);

            if (m_Machine.Camera.FocusController != null)
            {
                // This runs before any prompt, so the value stays -1 even if the user cancels
                // later.
                m_Machine.Settings2D.Camera.CurrentFocusDistanceToSurface_mm = -1;
            }

            DialogResult button = DialogResult.Retry;
            bool isZAxisUp = false;

            // Without a cover the pressure check is skipped and button keeps its initial Retry, so
            // the laser loop below still runs.
            if (Pritalio.Cover != null)
            {
                Pritalio.Cover.GetPressureState(ref isZAxisUp, true);
                while (!isZAxisUp)
                {
                    button = CProMessageBox.ShowDialogTopMost(TranslationController.tr(TranslationIDs.PowerOnSystem, this), TranslationController.tr(TranslationIDs.Error, this),
                                                              MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning);
                    if (button != DialogResult.Retry)
                    {
                        m_IsConnected = false;
                        return Result.Cancelled;
                    }
                    Pritalio.Cover.GetPressureState(ref isZAxisUp, true);
                }
            }

            if (m_Machine.Laser != null)
            {
                Result theResult = m_Machine.Laser.Connect();

                // button is always Retry on arrival, because the pressure loop exits only on Retry
                // or a passing check.
                while (theResult != Result.Success && button == DialogResult.Retry)
                {
                    button = CProMessageBox.ShowDialogTopMost(TranslationController.tr(TranslationIDs.ErrorPowerHead, this), TranslationController.tr(TranslationIDs.Error, this),
                                                              MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning);
                    if (button != DialogResult.Retry)
                    {
                        m_IsConnected = false;
                        return Result.NotConnected;
                    }
                    theResult = m_Machine.Laser.Connect();
                }
            }

            m_IsStandby = false;
            // result still equals default(Result) here, because any other value was returned at
            // the start.
            return result;
        }
    }
}
