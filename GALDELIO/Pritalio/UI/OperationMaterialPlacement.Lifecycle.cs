/*
 * Runs the material placement operation: it checks the connection, the project material and the
 * machine type, then fills and shows the placement dialog and waits for the user to close it.
 * While the operation runs, the machine's tool-depth, moving-down and controller-info events are
 * routed to handlers held in fields; stopOperation, abortOperation and commitOperation each detach
 * the same three. resumeOperation saves the joystick, mouse-mover and cover-monitoring state and
 * limits the positioning view to movement and head controls. suspendOperation restores that state,
 * cancels the dialog and shuts down the spindle and exhaust. UpdateDialogMaterialOptions works out
 * which size and head options the dialog offers.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Core.ClientUI;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.Pritalio.Machines.StateControlling;
using GALDELIO.Pritalio.Machines.StateControlling.Messages;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Client;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Pritalio.Machines;
using TD.SandDock;

namespace GALDELIO.Pritalio.UI
{
    public partial class OperationMaterialPlacement : OperationTransaction, IParameterizable
    {
        /// <summary>
        /// Place material
        /// Calls the placement Dialog
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void startOperation()
        {
            Material myMaterial = null;
            Rect2D myMaterialRect = null;
            double myMaterialThickness = 0;
            object myParameterObject = null;
            TabWindow myTabWindow = null;

            // The two running flags are set before any check, so they are already true when one of
            // the early returns below calls Abort.
            myDialog.IsOperationRunning = true;
            myIsOperatingMaterialPlacement = true;

            // Both casts assume the current machine and its controller are of these concrete
            // types; a different type throws InvalidCastException here, before any check runs.
            myMachine = (MachineLogicController)MainController.Instance.CurrentMachine;
            myPritalio = (PritalioController)myMachine.CurrentPritalioController;

            // The machine must be connected
            if ((myPritalio == null) || !myPritalio.IsConnected)
            {
                MessageBoxHelper.ShowError(MainController.Instance.MainFrame,
                                           LanguageManager.GetText("", this),
                                           LanguageManager.GetText("", this));
                Abort();
                return;
            }

            // The handlers are attached after the connection check but before the material and
            // machine-type checks, so the aborts below happen with them already subscribed.
            myMachine.ToolDeeperThanPenUpHeight += myToolDeeperThanPenUpHandler;
            myMachine.MachineMovingDown         += myMachineMovingDownHandler;

            // RequestEventsAndMessages is called twice, once for the null test and once for the
            // subscription; the cast assumes it returns an EventsAndMessages instance.
            if ((myMachine.CurrentPritalioController != null) &&
                (myMachine.CurrentPritalioController.RequestEventsAndMessages() != null))
            {
                ((EventsAndMessages)myMachine.CurrentPritalioController.RequestEventsAndMessages()).PritalioControllerInfo += myPritalioInfoHandler;
            }

            // A material must be defined for the project
            if (!OperationMaterialProperties.GetProjectMaterial(out myMaterial) ||
                !CProProject.HasMaterial(myMaterial))
            {
                MessageBoxHelper.ShowError(MainController.Instance.MainFrame,
                                           LanguageManager.GetText("", this),
                                           LanguageManager.GetText("", this));
                Abort();
                return;
            }

            // Not available for these machine types
            if ((myPritalio.PritalioType == PritalioTypes.CircuitBoardPlotter) ||
                (myPritalio.PritalioType == PritalioTypes.IndexingRouter))
            {
                MessageBoxHelper.ShowError(MainController.Instance.MainFrame,
                                           LanguageManager.GetText("", this),
                                           LanguageManager.GetText("", this));
                Abort();
                return;
            }

            ResetProgress();

            myDialog.MaterialName = myMaterial.Name;

            myMaterialRect = null;
            // If the project gives no material size, the default rectangle and default thickness
            // are used together, so the width, height and thickness shown in the dialog always
            // come from the same source.
            if (!OperationMaterialProperties.GetMaterialSize(out myMaterialRect, out myMaterialThickness))
            {
                myMaterialRect      = OperationMaterialProperties.GetDefaultMaterialSize();
                myMaterialThickness = OperationMaterialProperties.GetDefaultMaterialThickness();
            }

            // A thickness of -1 makes the controller's thickness count as undefined.
            // UpdateDialogMaterialOptions only tests for a value above zero, so after this reset
            // the overall-size option is offered only when the current head is the Dancer.
            if (!MainController.Instance.Settings.KeepMaterialThickness)
            {
                myMachine.CurrentPritalioController.PritalioConfig.MaterialSettings.MaterialThickness = -1d;
            }

            myDialog.MaterialWidth  = myMaterialRect.Width;
            myDialog.MaterialHeight = myMaterialRect.Height;
            myDialog.Thickness      = myMaterialThickness;

            // The material extent is also kept as a width/height point in a field, separate from
            // the rectangle passed to the dialog.
            myMaterialSize = new Point2D(myMaterialRect.Width, myMaterialRect.Height);

            myParameterObject = myParameters.Value;

            // Without a parameter object the dialog offers no head selection. With one, a current
            // Dispenser head also marks the Dancer head unavailable.
            if (myParameterObject == null)
            {
                myDialog.HeadSelectionEnabled = false;
            }
            else
            {
                if ((myMachine.CurrentPritalioController != null) &&
                    (myMachine.CurrentPritalioController.Heads.CurrentHeadType == HeadTypes.Dispenser))
                {
                    myMachine.CurrentPritalioController.Heads.SetHeadAvailable(HeadTypes.Dancer, false);
                }

                myDialog.HeadSelectionEnabled = true;
            }

            // The Standard head is marked unavailable in every case, whether or not head selection
            // is enabled.
            myMachine.CurrentPritalioController.Heads.SetHeadAvailable(HeadTypes.Standard, false);
            myMachine.CurrentPritalioController.Positioning.Enabled = true;

            checkValuesDefined();

            myTabWindow = (TabWindow)((FormMainFrame)MainController.Instance.MainFrame).GetPositioningWindow();

            if (myTabWindow.IsOpen)
            {
                myTabWindow.Activate();
            }
            else
            {
                myTabWindow.Open(WindowOpenMethod.OnScreenActivate);
            }

            // The machine's capable area and the default project's placement data are stored in
            // fields before the dialog opens and can change them.
            myBackUpArea    = myMachine.CapableArea;
            myBackPlacement = (PlacementData)MainController.Instance.PlacementController.GetProjectPlacementData(PlacementController.DefaultProjectID);

            UpdateDialogData();
            updateSurfaceBlock();

            myMachine.CurrentPritalioController.Exhaust.State = ExhaustState.Active;

            // The dialog is modeless, so the method has to wait for it itself. DialogResult is
            // reset after Show so that a value left over from an earlier run cannot end the wait
            // loop at once.
            myDialog.Show(MainController.Instance.MainFrame);
            myDialog.DialogResult = DialogResult.None;

            // Wait until the dialog has been closed
            while (myDialog.DialogResult == DialogResult.None)
            {
                Application.DoEvents();
                Thread.Sleep(250);
            }

            // This flag is cleared only after the wait loop; the early returns above leave it set.
            myIsOperatingMaterialPlacement = false;
        }

        /// <summary>
        /// onToolDeeperThanPenUpHeight
        /// </summary>
        /// <param name="theSender">sender</param>
        /// <param name="theArgs">args</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void onToolDeeperThanPenUpHeight (
            object  theSender,
            EventArgs theArgs)
        {
        }

        /// <summary>
        /// stopOperation
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        protected override void stopOperation()
        {
            // These detach the same handlers that startOperation attached, then ClearOperation
            // runs last.
            myMachine.ToolDeeperThanPenUpHeight -= myToolDeeperThanPenUpHandler;
            myMachine.MachineMovingDown         -= myMachineMovingDownHandler;

            if ((myMachine.CurrentPritalioController != null) &&
                (myMachine.CurrentPritalioController.RequestEventsAndMessages() != null))
            {
                ((EventsAndMessages)myMachine.CurrentPritalioController.RequestEventsAndMessages()).PritalioControllerInfo -= myPritalioInfoHandler;
            }

            ClearOperation();
        }

        /// <summary>
        /// suspendOperation
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        protected override void suspendOperation()
        {
            // When the machine is missing or disconnected nothing is restored, so the joystick,
            // mouse-mover and cover-monitoring values saved by resumeOperation stay unapplied.
            if ((myMachine == null) || (myPritalio == null) || !myPritalio.IsConnected)
            {
                return;
            }

            ((EventsAndMessages)myPritalio.RequestEventsAndMessages()).PritalioControllerInfo -= onMachineInfo;
            ((MachineViewDisplayer)MainController.Instance.MachineView).MirrorStateChanged -= onMirrorStateChanged;

            // This puts back the cover-monitoring value that resumeOperation captured.
            myMachine.CoverMonitoring = myOldCoverMonitoring;

            // The mouse mover is switched off only if resumeOperation found it off and turned it
            // on; if it was already active, it stays active.
            if (!myWasMouseMoverActive)
            {
                myMachine.MouseMoverActive = false;
            }

            ViewFramePositioning cControls = (ViewFramePositioning)((FormMainFrame)MainController.Instance.MainFrame).GetPositioningView();
            if (cControls != null)
            {
                cControls.JoystickActive = myWasJoystickActive;
                cControls.SetSectionsEnabled(ViewFramePositioning.Sections.WorkingHeadActions |
                                             ViewFramePositioning.Sections.Operating, true);
            }

            // Setting Cancel ends the wait loop in startOperation.
            myDialog.DialogResult = DialogResult.Cancel;

            // The spindle is stopped if it is still turning or has a pending target. For example,
            // a current speed of 1200 with a target of 0 still triggers the stop, and the speed
            // setpoint is zeroed before Stop is called.
            if ((myPritalio.Spindle.CurrentSpeed > 0d) || (myPritalio.Spindle.TargetSpeed > 0d))
            {
                myPritalio.SpindleSpeedControl.SetSpeed(0d);
                myPritalio.Spindle.Stop(true, true);
            }

            myPritalio.Exhaust.State = ExhaustState.Inactive;
        }

        /// <summary>
        /// abortOperation
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        protected override void abortOperation()
        {
            // Only event detaching happens on abort; unlike stopOperation, ClearOperation is not
            // called here.
            myMachine.ToolDeeperThanPenUpHeight -= myToolDeeperThanPenUpHandler;
            myMachine.MachineMovingDown         -= myMachineMovingDownHandler;

            if ((myMachine.CurrentPritalioController != null) &&
                (myMachine.CurrentPritalioController.RequestEventsAndMessages() != null))
            {
                ((EventsAndMessages)myMachine.CurrentPritalioController.RequestEventsAndMessages()).PritalioControllerInfo -= myPritalioInfoHandler;
            }
        }

        /// <summary>
        /// commitOperation
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        protected override void commitOperation()
        {
            // This detaches the same handlers as abortOperation and likewise does not call
            // ClearOperation.
            myMachine.ToolDeeperThanPenUpHeight -= myToolDeeperThanPenUpHandler;
            myMachine.MachineMovingDown         -= myMachineMovingDownHandler;

            if ((myMachine.CurrentPritalioController != null) &&
                (myMachine.CurrentPritalioController.RequestEventsAndMessages() != null))
            {
                ((EventsAndMessages)myMachine.CurrentPritalioController.RequestEventsAndMessages()).PritalioControllerInfo -= myPritalioInfoHandler;
            }
        }

        /// <summary>
        /// resumeOperation
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        protected override void resumeOperation()
        {
            if ((myMachine == null) || (myPritalio == null) || !myPritalio.IsConnected)
            {
                return;
            }

            ((EventsAndMessages)myPritalio.RequestEventsAndMessages()).PritalioControllerInfo += onMachineInfo;
            ((MachineViewDisplayer)MainController.Instance.MachineView).MirrorStateChanged += onMirrorStateChanged;

            ViewFramePositioning cControls = (ViewFramePositioning)((FormMainFrame)MainController.Instance.MainFrame).GetPositioningView();

            if (cControls != null)
            {
                // Only the positioning controls are usable during the placement
                myWasJoystickActive = cControls.JoystickActive;
                cControls.JoystickActive = true;
                cControls.SetSectionsEnabled(ViewFramePositioning.Sections.XY_Positioning |
                                             ViewFramePositioning.Sections.Z_Positioning |
                                             ViewFramePositioning.Sections.Heads, true);
                cControls.SetSectionsEnabled(ViewFramePositioning.Sections.WorkingHeadActions |
                                             ViewFramePositioning.Sections.Operating, false);
            }

            // The previous mouse-mover state is saved before it may be switched on, which lets
            // suspendOperation switch it off only when this method turned it on.
            myWasMouseMoverActive = myMachine.MouseMoverActive;

            if (!myWasMouseMoverActive)
            {
                myMachine.MouseMoverActive = true;
            }

            // Cover monitoring is only saved here and not changed; suspendOperation writes the
            // saved value back.
            myOldCoverMonitoring = myMachine.CoverMonitoring;
        }

        /// <summary>
        /// UpdateDialogMaterialOptions
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        private void UpdateDialogMaterialOptions()
        {
            // The restriction head defaults to Unknown and takes the current head type only when
            // the controller has a heads object.
            HeadTypes myMaterialRestrictionHead = HeadTypes.Unknown;

            // The plotter's manual clamp-release setting is passed to the dialog unchanged.
            myDialog.IsPlotterWithoutManualClamRelease =
                myPritalio.PritalioConfig.MaterialSettings.WithoutManualClampRelease;

            myMaterialRestrictionHead = HeadTypes.Unknown;

            if (myMachine.CurrentPritalioController.Heads != null)
            {
                myMaterialRestrictionHead = myMachine.CurrentPritalioController.Heads.CurrentHeadType;
            }

            // Overall size is possible when a positive material thickness is configured or when
            // the current head is the Dancer. For example, after startOperation has reset the
            // thickness to -1 with a Standard head this is false, while with a Dancer head it is
            // true.
            myDialog.OverallSizePossible =
                (myMachine != null) &&
                (myMachine.CurrentPritalioController != null) &&
                (((myMachine.CurrentPritalioController.PritalioConfig != null) &&
                  (myMachine.CurrentPritalioController.PritalioConfig.MaterialSettings != null) &&
                  (myMachine.CurrentPritalioController.PritalioConfig.MaterialSettings.MaterialThickness > 0d)) ||
                 (myMaterialRestrictionHead == HeadTypes.Dancer));

            // The dialog receives the same head used in the size test, or Unknown when there is no
            // heads object.
            myDialog.SetAvailableHeadTypes(myMaterialRestrictionHead);
        }
    }
}
