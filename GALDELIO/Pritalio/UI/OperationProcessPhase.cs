using System.Windows.Forms;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Pritalio.Machines.Operations;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// Implements the process phase operation.
    /// </summary>
    public sealed class OperationProcessPhase : OperationProcessBase
    {
        /// <summary>
        /// Creates the process phase operation.
        /// </summary>
        public OperationProcessPhase()
            : base((int)OperationID.ProcessAll)
        {
        }

        /// <summary>
        /// Checks whether the other operation is valid together with this one.
        /// </summary>
        public override bool IsValid(int theOtherOperationID)
        {
            // The process stop operation is always allowed alongside this one, before the base rules are
            // consulted.
            if (theOtherOperationID == (int)OperationID.ProcessStop)
            {
                return true;
            }

            return base.IsValid(theOtherOperationID);
        }

        private bool iIsGrindingProcess
        {
            get
            {
                // The preference must both exist and be true; a missing entry counts as normal
                // processing rather than grinding mode.
                return UILogicController.PreferencesController.IsValueFound(null, 1110) &&
                        UILogicController.PreferencesController.GetBoolValue(null, 1110);
            }
        }

        /// <summary>
        /// Called when process operation should be start
        /// </summary>
        protected override void startOperation()
        {
            PhaseDescriptorObject phase = null;

            // When the machine is not ready the step is committed without starting anything, so
            // the operation still finishes instead of staying open.
            if (!IsMachineOK)
            {
                this.Commit();
                return;
            }

            if (iIsGrindingProcess)
            {
                doGrinding();
                this.Commit();
                return;
            }

            phase = ((FormMainFrame)UILogicController.MainFrame).PositioningViewFrame.GetSelectedPhase();

            // With no selected phase nothing is started, but the step is still committed below.
            if (phase != null)
            {
                // The positioning view's special entries (technology 1001: all phases, 1002: the
                // selected elements) start their tasks without a phase; any other phase is passed on.
                if (phase.Technology == 1001)
                {
                    UILogicController.InstanceRP.MachineControllerPritalio.StartProcessing(ProcessTask.AllPhases, null);
                }
                else if (phase.Technology == 1002)
                {
                    UILogicController.InstanceRP.MachineControllerPritalio.StartProcessing(ProcessTask.SelectedElements, null);
                }
                else
                {
                    UILogicController.InstanceRP.MachineControllerPritalio.StartProcessing(ProcessTask.SinglePhase, phase);
                }
            }

            this.Commit();
        }

        private void doGrinding()
        {
            // The cover-monitoring setting is captured here so every exit path can put it back as
            // it was; both the cancel branch and the end of the method restore this value.
            bool beforeCheckMonitor = UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring;

            // Cover monitoring is switched off before moving to pause and showing the prompt, so
            // the opened or waiting cover does not trip monitoring while the user prepares the
            // grinding bit.
            UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring = false;
            UILogicController.InstanceRP.MachineControllerPritalio.MoveToPause();

            DialogResult answer = CProMessageBox.ShowDialogOn(UILogicController.MainFrame,
                TranslationController.tr(Properties.Resources.GrindingBitCaption, this),
                TranslationController.tr(Properties.Resources.GrindingStartMessage, this),
                TranslationController.tr(Properties.Resources.ButtonOk),
                TranslationController.tr(Properties.Resources.ButtonCancel),
                MessageBoxIcon.None);

            // Any answer other than OK, including closing the dialog, cancels grinding; only the
            // monitoring setting is restored, and the caller still commits the step.
            if (answer != DialogResult.OK)
            {
                UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring = beforeCheckMonitor;
                return;
            }

            // Monitoring is on only while the depth limiter runs, so the machine is guarded during
            // the actual grinding movement.
            UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring = true;
            GrindDepthLimiter gdl = new GrindDepthLimiter(UILogicController.InstanceRP.MachineControllerPritalio.Pritalio);
            Result res = gdl.Run();

            // Monitoring is switched off again before the result messages, so the pause moves and
            // dialogs that follow run without it, as before the run.
            UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring = false;

            if (res == Result.Ok)
            {
                UILogicController.InstanceRP.MachineControllerPritalio.MoveToPause();
                CProMessageBox.ShowInformationOn(UILogicController.MainFrame, TranslationController.tr(Properties.Resources.GrindingBitCaption, this), TranslationController.tr(Properties.Resources.GrindingFinishedMessage, this));
                UILogicController.InstanceRP.MachineControllerPritalio.MoveToPause();
            }
            else
            {
                // The result value is formatted into the failure text, so the user sees which
                // result ended the calibration.
                CProMessageBox.ShowErrorOn(UILogicController.MainFrame, TranslationController.tr(Properties.Resources.GrindingBitCaption, this), TranslationController.format(Properties.Resources.GrindingFaildMessage, this, res.ToString()));
            }

            UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring = beforeCheckMonitor;
        }

        /// <summary>
        /// Called when process operation should be terminated
        /// </summary>
        protected override void stopOperation()
        {
        }

        /// <summary>
        /// Called when process operation should be aborted
        /// </summary>
        protected override void abortOperation()
        {
        }

        /// <summary>
        /// Called when process operation should be finished
        /// </summary>
        protected override void commitOperation()
        {
        }

        /// <summary>
        /// Called when process operation should be resumed
        /// </summary>
		protected override void resumeOperation()
		{
		}

        /// <summary>
        /// Called when process operation should be suspended
        /// </summary>
		protected override void suspendOperation()
		{
		}
	}
}
