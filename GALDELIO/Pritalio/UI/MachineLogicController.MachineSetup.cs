/*
 * Runs the machine setup steps for the application-specific machine logic controller. After the
 * machine initializes, it checks whether a depth-limiter check is due and repeats warning dialogs
 * based on cover and limiter inputs. It then connects the device, sets the foot-switch correction
 * and the 3D view, and reapplies the machine settings. Applying settings re-initializes the
 * machine and may recalibrate the Y reference point or move the Z-ATB position. It sets
 * tool-handling modes and refreshes the tool library filter. The remaining methods select or mount
 * the camera, store the cover-monitoring preference and start the vacuum cleaner.
 */
#region Using Directives

using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

using GALDELIO.CPro2DBase.Machines.Auxiliaries.CoverSwitches;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.MovementControlling;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Auxiliaries.Camera;
using GALDELIO.Pritalio.Machines.Auxiliaries.LifeTimeCounting;
using GALDELIO.Pritalio.Machines.Auxiliaries.MillingDepthAdjusting;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Pritalio.Machines.ToolControlling;
using GALDELIO.Pritalio.UI.Properties;
using GALDELIO.Pritalio.UI.Wizard;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using State = GALDELIO.Core.Client.IContracts.Enumerations.State;

#endregion

namespace GALDELIO.Pritalio.UI
{
    public partial class MachineLogicController : global::GALDELIO.CPro2DBase.UI.MachineLogicController
    {
        #region Methods

        /// <summary>
        /// Runs the post-initialization sequence in a fixed order: refresh command availability,
        /// store the working mode, check whether the depth limiter is due, power the cover bus,
        /// connect the device, align the foot switch and 3D view, apply the settings, and refresh
        /// command availability again.
        /// </summary>
        private void MachineInitialized(ProcessingMode workingMode)
        {
            UILogicController.CommandAvailabilityController.UpdateCommandAvailability(); // Needs to be set here in order for the ListViews to visualize the commands correctly.

            this.Pritalio.ProcessingMode = workingMode;

            // Check if depth limiter can be used.
            bool isDepLimitCheckNeeded = false;
            // DepthLimiterCheckNeededTime is a nullable interval, and a null value skips the
            // check. For example, with an interval of 30 days and a last check 31 days before
            // today, diff is 31 days, which is at least 30, so the check is needed.
            if (null != Pritalio.DepthLimiterCheckNeededTime)
            {
                TimeSpan span = (TimeSpan)Pritalio.DepthLimiterCheckNeededTime;

                // A zero or negative interval also skips the check, so a due check needs a
                // strictly positive interval.
                if(span > new TimeSpan(0, 0, 0, 0))
                {
                    // DateTime.Today is midnight of the current day, so the time of day stored
                    // with the last check shortens or lengthens diff by up to one day.
                    TimeSpan diff = DateTime.Today - this.Pritalio.Settings.LifeTimeData.LastDepthLimiterCheck;
                    if (diff >= span)
                    {
                        isDepLimitCheckNeeded = true;
                    }
                }
            }
            // Any exception from powering the bus is swallowed so the rest of initialization still
            // runs.
            try
            {
                if (null != Pritalio.Cover)
                {
                    Pritalio.Cover.DAQ.Output.MCBMagActivation(true); //ensure that Bus is electrified so that user gets message
                }
            }
            catch (Exception) { } //prevent the case that machine disconnects immediatelly after plugging in

            // ask user to replace depth limiter (only if could be installed and not available)
            if (isDepLimitCheckNeeded)
            {
                var result = System.Windows.Forms.DialogResult.None;
                bool isDepLimiterReplaced = false;
                bool isCoverOpen = false;
                // Each pass shows the depth-limiter dialog and then reads the cover state again.
                // isCoverOpen is set only in the open-cover branch and never cleared. A first pass
                // with the cover closed therefore ends the loop. Once the cover has been seen
                // open, passes repeat until the limiter input reports approached or an exception
                // ends the loop.
                do
                {
                    DepthLimiterExceededMessage message = new DepthLimiterExceededMessage();
                    result = message.ShowDialog();
                    try
                    {
                        // The cover state is refreshed after each dialog, so the open or closed
                        // decision below uses the state after the user acted.
                        Pritalio.Cover.UpdateState();

                        if (null != Pritalio.Cover && !this.Pritalio.Cover.IsOpen)
                        {
                            Pritalio.Cover.DAQ.Output.MCBMagActivation(false);    // reset mag coils
                            Pritalio.Cover.DAQ.Output.MCBMagActivation(false);    // try to do it twice because sometimes the first one fails, no clue why
                            // The limiter is counted as replaced only when the DAQ input reports
                            // it approached. Otherwise the user only gets a request to install it,
                            // and isDepLimiterReplaced stays false.
                            if (Pritalio.Cover.DAQ.Input.DepthLimiterApproached)
                            {
                                MessageController mc = new MessageController(CommunicationManager.Instance);
                                string title = GALDELIO.Core.Utility.TranslationController.tr("Warning") ;
                                string text = GALDELIO.Core.Utility.TranslationController.tr("Now you have to remove the current tool from the depth limiter and do the ZAxis Calibration again.") + "\n" + GALDELIO.Core.Utility.TranslationController.tr("If there is again a message about exceeded depth limiter, please contact GALDELIO\u00a0 technical support.");
                                mc.AddMessage(MSG_TYPE.SERVICE_MESSAGE, text, title, false);

                                FormDepthLimiterSettings frmSettings = new FormDepthLimiterSettings();
                                // The settings form is owned by the cover control and blocks until
                                // the user closes it.
                                frmSettings.ShowDialog(this.Pritalio.Cover.HVKCover.CoverControl);

                                // Clearing the interval and resetting the last-check date means
                                // the check is not triggered again on the next initialization.
                                Pritalio.DepthLimiterCheckNeededTime = null;
                                this.Pritalio.Settings.LifeTimeData.resetDateLastDepthLimiterCheck();
                                isDepLimiterReplaced = true;
                            }
                            else
                            {
                                MessageController mc = new MessageController(CommunicationManager.Instance);
                                string title = Core.Utility.TranslationController.tr("Warning");
                                string text = Core.Utility.TranslationController.tr("Please install the depth limiter!");
                                mc.AddMessage(MSG_TYPE.SERVICE_MESSAGE, text, title, false);

                            }
                        }
                        else // cover open
                        {
                            isCoverOpen = true;
                            MessageController mc = new MessageController(CommunicationManager.Instance);
                            string title = Core.Utility.TranslationController.tr("Warning");
                            string text = Core.Utility.TranslationController.tr("Please close the cover!");
                            mc.AddMessage(MSG_TYPE.SERVICE_MESSAGE, text, title, false);
                        }
                    }
                    catch (Exception)
                    {
                        MessageController mc = new MessageController(CommunicationManager.Instance);
                        string title = Core.Utility.TranslationController.tr("Warning");
                        string text = Core.Utility.TranslationController.tr("There was a problem with the cover - the dialog will be closed automatically");
                        mc.AddMessage(MSG_TYPE.SERVICE_MESSAGE, text, title, false);
                        // Any exception while reading the cover ends the loop at once, even if the
                        // limiter was not confirmed.
                        break;
                    }
                }
                while (!isDepLimiterReplaced && isCoverOpen);
            }

            // "Connect" to machine
            Result connectResult = Machine.Connection.ConnectDevice(true);

            // Only a successful connection applies the foot-switch correction and the 3D-view
            // configuration. Any other result falls through to the startup-state branch below.
            if (Result.Ok == connectResult)
            {
                // ensure right foot switch type
                Machine2D machine = Machine as Machine2D;
                // Machine is cast with as, so this block expects a Machine2D.
                if (machine.RequiresCalibrationWithKey)
                {
                    Movement2DMachines movement = machine.Movement as Movement2DMachines;

                    Settings_Calibration calibration = ((MachineSettings)machine.SettingsManager.Settings).Calibration;
                    // Only an expected key of On selects the inverted switch mode. Off and
                    // Undefined both select normal mode.
                    if (calibration.Calibration_ExpectedKey == TripleState.On)
                    {
                        movement.SwitchCorrection(SwitchState.InvertedMode);
                    }
                    else
                    {
                        movement.SwitchCorrection(SwitchState.NormalMode);
                    }
                }

                // The view's current machine is read as a PritalioController. If it is null or of
                // another type, the view is left unchanged.
                PritalioController myMachine = GALDELIO.Core.View3D.Settings.ViewFramePositioning.Instance.Machine as PritalioController;
                if (null != myMachine)
                {
                    // The 3D view is reconfigured only when it already holds a different Pritalio
                    // controller; a null view machine is left unchanged.
                    if ((PritalioController)Machine != myMachine)
                    {
                        GALDELIO.Core.View3D.Settings.ViewFramePositioning.Instance.SetMachineConfiguration((PritalioController)Machine);
                    }
                }
            }
            else  // FPosition couldnt be updated, so do so
            {
                // Without a connection, the clamped depth limiter and clamped tool holder from the
                // startup action are pushed to the view. This way the view still shows the last
                // known clamping state.
                PritalioAction action = (PritalioAction)((PritalioController)Machine).Startup;
                if (null != action)  // can be null after disconnected during startup
                {
                    GALDELIO.Core.View3D.Settings.ViewFramePositioning.Instance.MachineClampedDepthLimiterChanged(action.ClampedDepthLimiter.ToSemanticState());
                    GALDELIO.Core.View3D.Settings.ViewFramePositioning.Instance.MachineClampedToolHolderChanged(action.ClampedToolHolderType.ToSemanticState());
                }
            }

            // Settings are applied whether or not the connection succeeded.
            UpdateMachineSettings();

            UILogicController.CommandAvailabilityController.UpdateCommandAvailability(); // last call if connection ready to work
        }

        /// <summary>
        /// Applies the base settings, re-initializes the machine for its tool changer, then runs
        /// the Y-reference correction and the tool-controller setup. It finishes with cover
        /// monitoring and depth-sensor settings. Cover monitoring and the depth-sensor update run
        /// only on the PritalioController path.
        /// </summary>
        public override void UpdateMachineSettings() // should never be called until mahcine.connection.ConnectDevice is done because forcheckneeded needs the cover instance
        {
            // Only a PritalioController is accepted; any other machine type raises an exception
            // instead of applying settings.
            if (Machine is PritalioController)
            {
                base.UpdateMachineSettings();

                // The spindle type is captured before Init so that UpdateToolLibrary can compare
                // it with the type read from the settings afterwards.
                SpindleType orgSpindleType = this.Pritalio.SpindleMotorType;

                Pritalio.Init(Pritalio.Settings.ToolChangerType, Pritalio.Settings.HasMillCompensation); //recreate instances that are dependant on machine type
                // Autocorrection --> Repair reference point > 50 % and unknown angle
                if (null != Pritalio.Cover && Pritalio.Cover.CanCoverBeMonitored)
                {
                    // The wait is bounded: at most 50 sleeps of 50 ms, about 2.5 seconds. After
                    // that the loop gives up even if DAQ or Cover is still null.
                    int counter = 0;
                    while (Pritalio.DAQ == null || null == Pritalio.Cover)
                    {
                        Thread.Sleep(50); // Wait for initialization of the machine if an init is running in parallel (dont block main thread though)
                        counter++;
                        if (counter >= 50) break; // avoid, that interface is blocked if there was a problem (no DAQ) with an old machine and relaxYRef == yellow
                    }
                    // If DAQ is still null after the wait, the whole Y-reference correction is
                    // skipped.
                    if (null != Pritalio.DAQ)
                    {
                        int relaxY_refPos = Pritalio.DAQ.Input.RelaxYref; // 0 - 100(%)
                        // Correction is attempted only when the cover is open, the relax Y
                        // reference is above half (for example 51 or more), and a spindle motor
                        // exists. It also needs the motor hardware to be off.
                        if (Pritalio.Cover.IsOpen && relaxY_refPos > 50 && null != Pritalio.SpindleMotor)
                        {
                            if (Pritalio.SpindleMotor.HardwareMode == HardwareMode.Off)
                            {
                                double currentRotationDirection = double.NaN;
                                try
                                {
                                    currentRotationDirection = Convert.ToDouble(((PritalioAnalogInput)Pritalio.DAQ.Input).AngleReferencePointRelax.InputDouble);
                                }
                                catch (Exception)                            // exception will be handled below (NaN check)
                                { }
                                if (!double.IsNaN(currentRotationDirection))
                                {
                                    // The bounds are inclusive, so an angle of 18 still triggers
                                    // CalibrateY, while 18.5 only writes the trace line.
                                    if (currentRotationDirection >= -18 && currentRotationDirection <= 18)
                                    {
                                        WinToolsChange.CalibrateY();
                                        if (Pritalio.DAQ != null)
                                        {
                                            relaxY_refPos = Pritalio.DAQ.Input.RelaxYref; // 0 - 100(%)
                                        }
                                    }
                                    else
                                    {
                                        Trace.WriteLine("calibrateY in AnalogInput surpressed in utilization as RefPosY != 0");
                                    }
                                }
                                else
                                {
                                    // A NaN angle means the analog reading failed or could not be
                                    // converted, so the user is asked to fix the tool orientation
                                    // instead of calibrating.
                                    System.Windows.Forms.MessageBox.Show(TranslationController.tr("Y reference point needs recalibration but the geometry angle could not be measured. If possible replace the tool and adjust the proper tool orientation at 90° and run this command again: Tools change (#filter) > GeometryAngle, HelpfulTools > Visualize geometry axes"), GALDELIO.Core.Utility.TranslationController.tr("Warning"), MessageBoxButtons.OK);
                                }
                            }
                            else
                            {
                                Trace.WriteLine("calibrateY in AnalogInput surpressed in utilization as spindle on");
                            }
                        }
                    }
                }

                if (null != Pritalio.ToolController)
                {
                    // Figure control is enabled only when the setting is exactly On. Off,
                    // Undefined or missing settings all leave it false.
                    bool figureControl = false;
                    if (null != Pritalio.Settings)
                    {
                        if ((Pritalio.Settings.HasFigureControl == TripleState.On)) figureControl = true;
                    }

                    Pritalio.ToolController.MillingDepthAdjuster.IsFigureControl = figureControl;

                    // The spindle type comes from the stored machine configuration group. It is
                    // compared against the type captured before Init.
                    SpindleType sType = SettingsMachine.GetSpindleType(SettingsMachine.MachineConfigGroup);
                    // A Motor setting of On selects inserting mode 2. Off or Undefined selects
                    // mode 1.
                    if (Pritalio.Settings.Motor == TripleState.On)
                    {
                        Pritalio.ToolController.ToolHolderMagazine.ToolHandling.ToolHolderChanging_ForInsertingMode = 2;
                    }
                    else
                    {
                        Pritalio.ToolController.ToolHolderMagazine.ToolHandling.ToolHolderChanging_ForInsertingMode = 1;
                    }
                    // Updates the tool filter and spindle type only when the spindle, the tool
                    // holder count or the filter differs.
                    UpdateToolLibrary(sType, orgSpindleType);
                    // The Z-ATB and Y-reference handling below applies only to the three
                    // flat-spindle variants.
                    if (sType == SpindleType.FlatspindleAsCnc || sType == SpindleType.Flatspindle || sType == SpindleType.FlatspindleAsCn80)
                    {
                        try
                        {
                            if (Pritalio.DAQ != null)
                            {
                                int relaxY_refPos = Pritalio.DAQ.Input.RelaxYref; // 0 - 100(%)
                                // The condition means any relax Y reference other than exactly 50.
                                // For example, 49 or 51 proceed, and 50 skips.
                                if ((null != Pritalio.Cover) && (Pritalio.Cover.IsOpen) && (relaxY_refPos < 50 || relaxY_refPos > 50))
                                {
                                    double referenceAngle;

                                    // The electric-spindle reference tool supplies the angle when
                                    // the filter is set to the micro electric spindle. Every other
                                    // filter uses the mill reference tool.
                                    if (Pritalio.Tools.PritalioToolsFilter == PritalioToolTypes.ELECTRICSPINDLEFORMICRO)
                                    {
                                        referenceAngle = Pritalio.Tools[PritalioToolReferences.ToolReferenceElectricSpindle].AngleReferencePointRelax;
                                    }
                                    else
                                    {
                                        referenceAngle = Pritalio.Tools[PritalioToolReferences.ToolReferenceMill].AngleReferencePointRelax;
                                    }

                                    // The Z-ATB position is moved only when IsZATBPositionChanged
                                    // reports true for the reference angle of the active tool
                                    // filter.
                                    if (IsZATBPositionChanged(referenceAngle))
                                    {
                                        ChangeZATBPosition(referenceAngle);
                                    }

                                    // Unlike the earlier check, these bounds are exclusive. An
                                    // angle of exactly 18 calibrates above but not here.
                                    if (referenceAngle < 18 && referenceAngle > -18)
                                    {

                                        WinToolsChange.CalibrateY();
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
            else
            {
                // Any machine that is not a PritalioController stops the update here, before cover
                // monitoring and the depth-sensor settings are applied.
                throw new Exception("Fatal Exception: Wrong MachinePlugin instantiated...");
            }

            // Cover monitoring follows the connection's flag only after all settings above have
            // been applied.
            CoverMonitoring = Machine.Connection.IsMonitoredCover;

            UpdateSettingsSettingsDepthSensor();
        }

        /// <summary>
        /// Returns false and changes nothing when the spindle type, the tool holder count and the
        /// tool filter are all unchanged. Otherwise it applies the new spindle type, copies the
        /// filter setting to the library adapter and rolls back the tool mode, then returns true.
        /// </summary>
        private bool UpdateToolLibrary(SpindleType spindleType, SpindleType orgSpindleType)
        {
            // The library controller must be the application-specific type. Any other type or null
            // stops with an exception.
            var toolLibraryController = ApplicationLogicController.Instance.ToolLibraryController as PritalioToolLibraryController;

            if (null == toolLibraryController)
            {
                throw new Exception("No toolLibraryController instance available");
            }

            var toolController = Pritalio.ToolController;
            var magazine = Pritalio.ToolController.ToolHolderMagazine;

            var spindleAttachedChanged = orgSpindleType != spindleType;
            // Compares the magazine's available holders with the count recorded in the tool
            // collection. For example, 4 against 6 counts as a change.
            var toolHolderNumberChanged = magazine.AvailableToolHolders != toolController.Tools.NumberOfToolHolder;
            bool hasToolFilterChanged = false;
            // When the application-specific filter is null, a filter change is never detected, and
            // only the spindle or holder comparisons can trigger the update.
            if (null != toolController.Tools.PritalioToolsFilter)
                hasToolFilterChanged = toolController.Tools.ToolsFilter.FilterSettingOfTool != toolLibraryController.ToolFilterSettingAdapter.FilterSettingOfTool;

            if (!spindleAttachedChanged && !toolHolderNumberChanged && !hasToolFilterChanged)
            {
                return false;
            }
            toolController.Tools.PritalioToolsFilter.SpindleType = spindleType;
            toolLibraryController.ToolFilterSettingAdapter.FilterSettingOfTool = toolController.Tools.ToolsFilter.FilterSettingOfTool; //ToolsFilter Setting, AFTER spindletype

            toolController.Tools.RollBackModeToPritalio3(spindleType);

            return true;
        }

        #region "IsZATBPositionChanged Override"
        /// <summary>
        /// overrides IsZATBPositionChanged from base class to determine if Zcalibration position changed(PritalioType + TABSize + Calibration orientation)
        /// </summary>
        /// <param name="rotationAngle">geometry angle of 0 in right hand order </param>
        /// <returns>yes or no</returns>
        protected override bool IsZATBPositionChanged(double rotationAngle)
        {
            // The result works out to (ZATB variable inactive, or the angle is at the 90-degree
            // flip) and at least one change. A change is a changed orientation, machine type or
            // TAB size, or a new offset different from the last calibrated Z2 value.
            MillingDepthAdjuster mda = this.Pritalio.ToolController.MillingDepthAdjuster;

            var hasZATBvariableAndActive = Pritalio.ZATBVariableActive;

            var orientationChanged = mda.HasZATBPositionChanged;
            var mmPerRound = Pritalio.AxisMovedmmPerRound;

            double relaxAngleDefined = Pritalio.Angle_Y_ref_trigger;
            var signOfCalibratedZValue = Pritalio.Settings.ToolDepthSensor.CalculateSignOfLastCalibratedZ2Value(relaxAngleDefined);
            // The offset from the angle is given the sign of the last calibrated Z2 value relative
            // to the trigger angle. For example, an offset of 0.4 with sign -1 gives -0.4. That
            // value is then compared exactly with LastCalibratedZ2_mm.
            var newzATBOffset = mda.CalculateZATBOffset(rotationAngle, false, mmPerRound) * signOfCalibratedZValue;

            // These change flags are read from the shared application logic controller, not from
            // this machine.
            var pritalioTypeHasChanged = GALDELIO.Core.ApplicationLogicController.ApplicationLogicController.Instance.PritalioTypeChanged;
            var tabSizeHasChanged = GALDELIO.Core.ApplicationLogicController.ApplicationLogicController.Instance.PritalioTabSizeChanged;

            var zAxis = this.Pritalio.ZAxis1 as ZAxis2DBase;
            var isZAxisFullAxis = (null != zAxis) && zAxis.IsFullAxis;

            // When the ZATB position is variable and active, a move is possible only at the
            // 90-degree flip. The next line allows it always when it is not.
            var moveNecessary = hasZATBvariableAndActive && mda.IsAtFlip90(rotationAngle);

            moveNecessary = moveNecessary || (!hasZATBvariableAndActive);
            moveNecessary = moveNecessary && (orientationChanged || pritalioTypeHasChanged || tabSizeHasChanged || newzATBOffset != Pritalio.Settings.ToolDepthSensor.LastCalibratedZ2_mm) && (isZAxisFullAxis || moveNecessary);

            return moveNecessary;
        }
        #endregion

        #region "ChangeZATBPosition Override"
        /// <summary>
        /// Change Z-ATB position due to correct calibration layer engraving depth
        /// </summary>
        /// <param name="rotationAngle">geometry angle of 0 in right hand order </param>
        protected override void ChangeZATBPosition(double rotationAngle)
        {
            // Moves Z to the last calibrated Z2 value for the angle, then calibrates Z at the
            // second flip axis.
            Result result;

            try
            {
                result = this.Pritalio.ZAxis1.MoveAbsZ(GetLastCalibratedZ2Value(rotationAngle));
            }
            catch
            {
                // Any exception from the move is treated as having no Z axis, so the flip-axis
                // calibration is skipped.
                result = Result.NoZAxis;
            }

            // A failed move returns silently. Only a failure of the flip-axis calibration shows a
            // message with its result code.
            if (result != Result.Ok)
            {
                return;
            }

            var calibrateZResult = this.Pritalio.FlipAxis2.CalibrateZ();

            if (calibrateZResult != Result.Ok)
            {
                ShowErrorMessageContainingResultCode(TranslationController.tr("Could not calibrate Z-axis at flip axis."), calibrateZResult);
            }
        }  
        #endregion

        /// <summary>
        /// Pushes the machine configuration to the 3D view, then updates the active head and the
        /// depth limiter from the startup action when one exists.
        /// </summary>
        public override void SynchronizeMachine()
        {
            GALDELIO.Core.View3D.Settings.ViewFramePositioning.Instance.SetMachineConfiguration(Machine as PritalioController);
            // The active head is switched to the Pritalio head only when a tool holder is clamped;
            // a null startup action leaves the view as configured.
            if (null != (Machine as PritalioController).Startup)
            {
                // Only an Available clamped tool holder switches the view to this machine's head
                // type. Other states keep the current head.
                if (((PritalioAction)(Machine as PritalioController).Startup).ClampedToolHolderType == State.Available)
                {
                    GALDELIO.Core.View3D.Settings.ViewFramePositioning.Instance.SwitchActiveHead(HeadTypes.PritalioType);
                }
            }
            if (null != (Machine as PritalioController).Startup)
            {
                // Only an Available depth-limiter state is forwarded. Other states leave the
                // view's depth-limiter display unchanged.
                if (((PritalioAction)(Machine as PritalioController).Startup).ClampedDepthLimiter.ToSemanticState() == State.Available)
                {
                    GALDELIO.Core.View3D.Settings.ViewFramePositioning.Instance.MachineClampedDepthLimiterChanged((((PritalioAction)(Machine as PritalioController).Startup).ClampedDepthLimiter).ToSemanticState());
                }
            }
        }

        #region Pritalio specific camera commands

        /// <summary>
        /// Runs startup state handling, resolves an unknown camera state during the wizard, and
        /// initializes the camera if needed. Only with convert set and lens support does it show
        /// the lens selection dialog.
        /// </summary>
        public override void CameraSelect(bool convert = false)
        {
            StartupStateHandling();

            // During the wizard's connection attempt, an undefined camera state is stored as no
            // camera, saved, and reported to the user. The method then returns without a dialog.
            if (OperationECWizard.WizardTrysToConnect && (Pritalio.Settings.HasCamera == TripleState.Undefined))
            {
                Pritalio.Settings.HasCamera = TripleState.Off;
                Pritalio.Settings.Type = CameraType.Off;
                Result res = Pritalio.Settings.SaveSettings();
                // Inform user of unkmown camera state...
                MessageController mc = new MessageController(CommunicationManager.Instance);
                string title = GALDELIO.Core.Utility.TranslationController.tr("Camera");
                string text = GALDELIO.Core.Utility.TranslationController.tr("The camera type of the machine is unknown! If a compatible camera mount is installed, mount camera in menu Tools -> Camera -> Configure (imperatively before additional commands are sent to the machine).");
                mc.AddMessage(MSG_TYPE.ERROR_MESSAGE, text, title, false);
                return;
            }

            // No camera or no camera type ends the method before any camera access.
            if ((Pritalio.Settings.HasCamera == TripleState.Off) || (Pritalio.Settings.Type == null))
                return;
            if (Machine.Camera == null)
            {
                if (!Machine.InitCamera(Pritalio.Settings.Type))
                {
                    MessageController mc = new MessageController(CommunicationManager.Instance);
                    string title = GALDELIO.Core.Utility.TranslationController.tr("Error");
                    string text = string.Format(GALDELIO.Core.Utility.TranslationController.tr("The camera type {0} is not supported."), Pritalio.Settings.Type);
                    mc.AddMessage(MSG_TYPE.ERROR_MESSAGE, text, title, false);
                }
            }

            var options = Machine.Camera.HasLensProperty;
            // With convert false, or when the camera reports no lens property, the lens dialog is
            // never shown.
            if (options == TripleState.Off || !convert) // convert: for Test and Repair, just to be sure that Camera has switched a "activated" lens before this time because camera is default lens (auto usb load)
                return;

            // The dialog receives the camera's state for the block, chip and no-lens options.
            var cameraSelection = new FormCameraSelection(Machine.Camera.HasLensState(CameraLensType.Block),
                                                          Machine.Camera.HasLensState(CameraLensType.Chip),
                                                          Machine.Camera.HasLensState(CameraLensType.None));

            // Translation is applied only while the camera is not connected.
            if(BaseCamera.ConnectionState != CameraConnectionState.Connected) // to avoid that config message is shown each time camera command is executed
               GALDELIO.Core.Utility.TranslationController.ApplyTranslation(cameraSelection);

            var isMachineConnected = CommunicationManager.Instance.ConnectionAvailable;

            // The selection handler is attached only when the machine connection is available.
            // Without it, the dialog is still shown, but a selection changes nothing.
            if (isMachineConnected)
            cameraSelection.FormCameraSelectionDone +=
                delegate
                {
                    // Choosing the lens that is already active does nothing and saves nothing.
                    if (Machine.Camera.Lens == cameraSelection.SelectedCameraLensType)
                        return;

                    this.Machine.Camera.Lens = cameraSelection.SelectedCameraLensType; // should be moved here, escpecially because NeedCameraTable is called below
                    Pritalio.Settings.SaveSettings();

                    // The camera is configured only when a camera table is needed and the type is
                    // HZKPritalio; otherwise the user is told a separate table is required.
                    if (NeedCameraTable(cameraSelection.SelectedCameraType) == TripleState.On)
                    {
                        // Within the camera-table case, only the HZKPritalio type is configured.
                        // Other types do nothing here.
                        if (cameraSelection.SelectedCameraType == CameraType.HZKPritalio)
                        {
                            Machine.Camera.Configure();
                        }
                    }
                    else
                    {
                        string text = "";
                        // Both cases produce the same message text.
                        switch (cameraSelection.SelectedCameraType)
                        {
                            case CameraType.HZKPritalio:
                                 text = TranslationController.tr("Unfortunately, the connection of camera to the Pritalio\nwith whiteboard is not intended anymore.") + "\n\n" + TranslationController.tr("You need an own table that you can install with the camera.");
                                break;
                            default:
                                text = TranslationController.tr("Unfortunately, the connection of camera to the Pritalio\nwith whiteboard is not intended anymore.") + "\n\n" + TranslationController.tr("You need an own table that you can install with the camera.");
                                break;

                        }
                        MessageController mc = new MessageController(CommunicationManager.Instance);
                        string title = GALDELIO.Core.Utility.TranslationController.tr("Camera");
                        mc.AddMessage(MSG_TYPE.ERROR_MESSAGE, text, title, false);
                    }
                    ((Machine2D)Machine).SwitchCameraCalibrationData(false, false);
                };

            // The dialog is modal, so the handler above runs before this call returns.
            cameraSelection.ShowDialog();
        }

        /// <summary>
        /// Mounts the camera: only HZKPritalio is handled. Mounting stops if the user does not
        /// confirm the mount or the camera fails to connect. Otherwise the block lens is set and
        /// saved.
        /// </summary>
        public override void PlugInCamera(bool convert = false)
        {
            StartupStateHandling();

            if (Pritalio.Settings.HasCamera == TripleState.Off)
                return;

            switch (Pritalio.Settings.Type)
            {
                case CameraType.HZKPritalio:
                    // AskCameraMagazineStateIsCorrect(true) already sets and saves the block lens
                    // before the question. So a declined mount still leaves the block lens stored.
                    if ((AskCameraMagazineStateIsCorrect(true) != DialogResult.OK) || (Machine.Camera.ConnectDevice() != Result.Ok))
                        return ;
                 break;
                // Any camera type other than HZKPritalio raises an exception.
                default:
                    throw new Exception("Camera type not supported");
            }

            Machine.Camera.Lens = CameraLensType.Block;
            Pritalio.Settings.LensType = CameraLensType.Block;

            // The tool is kept in the clamp only when no camera table is needed and no vacuum
            // table is mounted.
            if (NeedCameraTable() == TripleState.Off && !Pritalio.Settings.IsVacuumTableMounted) // in case of camera mounted on g80 waitng robot
            {
                Machine.Camera.KeepToolInClamp = true;
            }

            // A failed save does not undo the lens or clamp changes made above. It only reports
            // the error.
            Result res = Pritalio.Settings.SaveSettings();
            if (res != Result.Ok)
            {
                MessageController mc = new MessageController(CommunicationManager.Instance);
                string title = GALDELIO.Core.Utility.TranslationController.tr("Error");
                string text = GALDELIO.Core.Utility.TranslationController.tr("There was an error while saving the new settings. This might have occurred because you confirmed the dialog too quickly. Please cancel the dialog and try again.");
                mc.AddMessage(MSG_TYPE.ERROR_MESSAGE, text, title, false);
            }
        }

        /// <summary>
        /// Optionally sets and saves the block lens, then asks the user with a Yes/No view owned by
        /// the 3D view frame. OK maps to OK, and any other answer maps to Abort.
        /// </summary>
        internal DialogResult AskCameraMagazineStateIsCorrect(bool activateDevice)
        {
            if (activateDevice)
            {
                Machine.Camera.Lens = CameraLensType.Block;
                Pritalio.Settings.LensType = CameraLensType.Block;
                Pritalio.Settings.SaveSettings();
            }
            OperationView dialog;

            dialog = new OperationView("Camera", GALDELIO.Core.Utility.TranslationController.tr(string.Format("Is camera mount in camera slot (#H##{0}#/H##)?", Pritalio.Settings.Type.ToString())));
            
            ((OperationView)dialog).ShowDialogButtons = "Yes;No";

            GALDELIO.Core.Utility.TranslationController.ApplyTranslation(((OperationView)dialog));
            DialogResult res1 = ((OperationView)dialog).ShowDialog(GALDELIO.Core.View3D.Common.FormViewFrameHelper.GetOwner());
            
            // The view is disposed right after it closes, so its result must be read before this
            // line.
            dialog.Dispose();
            if (res1 == DialogResult.OK)
            {
                return DialogResult.OK;
            }
            else
            {
                return DialogResult.Abort;
            }
        }

        #region CPro3 internal methods related to camera, isMachineSpecificWork = false
        
        /// <summary>
        /// Runs only while the machine connection is available. It calls Camera(false) on a new
        /// controller instance, not on this one.
        /// </summary>
        internal override void CameraSelectNecessary()
        {
            if (CommunicationManager.Instance.ConnectionAvailable == true)
                new MachineLogicController().Camera(false); //do not convert the camera to HZK because it has to be switched after inserting bus via UI.C
        }
        #endregion  
        #endregion

        /// <summary>
        /// Reads the boolean "CoverMonitoring" preference from the machine configuration group.
        /// SetCoverMonitoringSetting writes the same key.
        /// </summary>
        public override bool GetCoverMonitoringSetting()
        {
            return GALDELIO.Core.UI.UILogicController.PreferencesController.GetBoolValue(SettingsMachine.MachineConfigGroup, "CoverMonitoring");
        }

        public override void SetCoverMonitoringSetting(bool setting)
        {
            GALDELIO.Core.UI.UILogicController.PreferencesController.SetValue(SettingsMachine.MachineConfigGroup, "CoverMonitoring", setting);
        }

        #region VacuumCleaner
        /// <summary>
        /// Initializes the vacuum cleaner only when its hardware state is null. The monitoring flag
        /// is refreshed from the stored setting on every call. No vacuum cleaner means nothing
        /// happens.
        /// </summary>
        internal override void InitVacuumCleaner()
        {
            if (Machine.VacuumCleaner != null)
            {
                if(null == Machine.VacuumCleaner.HardwareState)
                    Machine.VacuumCleaner.Init();
                Machine.VacuumCleaner.VacuumCleanerMonitoring = GetVacuumCleanerMonitoringSetting();
            }
        }
        #endregion
        #endregion
    }
}
