/*
 * Picks and prepares the controller that runs one machine set-up step, handing it back through an
 * out parameter or null when the step has no controller or cannot run on this machine. Most
 * branches build a new controller and subscribe Controller_StepDone to its StepDone event. The
 * movement stress test, table height and point-measurement controllers are kept in fields and
 * reused. The calibration-file and drill-calibration steps share m_PointMeasurementController and
 * reconfigure it on every call, so each step must set its own read-only flags, step and tab. Steps
 * that need a laser, an H100 or a live connection show a service message with the short machine
 * name and return null when that condition fails.
 */
using System;
using UICommonTRANSLATIONS = GALDELIO.Core.UI.Common.TRANSLATIONS;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.UI;
using GALDELIO.Core.Device.SyreDex;
using GALDELIO.Pritalio.Machines.Operations;
using GALDELIO.Pritalio.Machines.Production_SetUp;

namespace GALDELIO.Pritalio.Machines.Calibration
{
    /// <summary>
    /// This class controls the setup process of the machine.
    /// </summary>
    public partial class MachineSetUpController
    {
        /// <summary>
        /// Sets theStepController on every path. Null comes from AdjustToolClamp, the default case
        /// and every failed precondition. Only the precondition failures show a message first.
        /// Helper methods wire the circle-test, calibration-file, drill-calibration and spindle
        /// cases.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void createStepController(SetUpSteps theStep, out SetUpStepController theStepController)
        {
            var ManualEventHandle_Step_3 = theStep;
            switch (ManualEventHandle_Step_3)
            {
                case SetUpSteps.SetMachineName:
                    theStepController = new SetMachineNameController(m_Pritalio);
                    theStepController.StepDone += new EventHandler<EventArgs>(Controller_StepDone);
                    break;
                case SetUpSteps.CheckLaserOffset:
                    // Any laser state other than NotAvailable counts as present, so a controller
                    // is created for it.
                    if (m_Pritalio.DefaultLaserAvailability != GALDELIO.Core.Client.IContracts.Enumerations.State.OptionState.NotAvailable)
                    {
                        // PW104 and VIRTUALPROTOWELD get the camera-teaching controller. Every
                        // other type gets the laser-offset controller, which also receives the
                        // step.
                        if (m_Pritalio.MachineType == PritalioTypes.PW104 || m_Pritalio.MachineType == PritalioTypes.VIRTUALPROTOWELD)
                            theStepController = new TeachProtoWeldCameraController(m_Pritalio);
                        else
                            theStepController = new TeachLaserOffsetController(m_Pritalio, theStep);
                        theStepController.StepDone += new EventHandler<EventArgs>(Controller_StepDone);
                        // This break sits inside the if block, so control reaches the message
                        // below only when the laser is NotAvailable.
                        break;
                    }
                    // The message joins the translated error text, a space and the short machine
                    // name. The caller then gets null.
                    UIHelper.ShowServiceInfo(m_MainDialog, UICommonTRANSLATIONS.MACHINE_SETUP_ERROR_LASEROFFSET + UICommonTRANSLATIONS.SPACE + m_Pritalio.ShortMachineName);
                    theStepController = null;
                    break;
                // Unlike the unavailable-option cases, this step yields null without any message.
                case SetUpSteps.AdjustToolClamp:
                    theStepController = null;
                    break;
                case SetUpSteps.CreateCalibrationFile:
                    theStepController = createControllerForCalibrationFile(theStep);
                    break;
                // Both circle-test steps share one helper, which assigns the out parameter itself.
                case SetUpSteps.ExecuteCircleTestDrilling:
                case SetUpSteps.ExecuteCircleTestMilling:
                    createCircleTestController(theStep, out theStepController);
                    break;
                case SetUpSteps.TeachToolHolderPositions:
                    theStepController = new TeachToolHolderPositionsController(m_Pritalio);
                    theStepController.StepDone += new EventHandler<EventArgs>(Controller_StepDone);
                    break;
                case SetUpSteps.TeachBacklash:
                    // The controller receives a DeepCopy of ConfigForBacklashTest rather than the
                    // stored instance.
                    theStepController = new BacklashTestController(m_Pritalio, ConfigForBacklashTest.DeepCopy());
                    theStepController.StepDone += new EventHandler<EventArgs>(Controller_StepDone);
                    break;
                case SetUpSteps.MovementStressTest:
                    // The controller is created once and cached in the field. Later visits return
                    // the same instance without subscribing the handlers again, so StepDone and
                    // OperationCalled are each wired only once.
                    if (m_MovementStressTestController == null)
                    {
                        m_MovementStressTestController = new MovementStressTestController(m_Pritalio);
                        m_MovementStressTestController.StepDone += new EventHandler<EventArgs>(Controller_StepDone);
                        // Only this step's controller has OperationCalled routed to
                        // MachineCommandEventHandler.
                        m_MovementStressTestController.OperationCalled += MachineCommandEventHandler;
                    }

                    theStepController = m_MovementStressTestController;
                    break;
                case SetUpSteps.TeachMillingWidthAdjuster:
                    // A milling-depth adjuster with a ramp selects automated teaching. Without a
                    // ramp the tool sensor is taught instead.
                    if (m_Pritalio.ToolController.MillingDepthAdjuster.HasAdjusterRamp)
                    {
                        theStepController = new AutomatedAdjusterTeachingController(m_Pritalio);
                        theStepController.StepDone += new EventHandler<EventArgs>(Controller_StepDone);
                    }
                    else
                    {
                        theStepController = new TeachToolSensorController(m_Pritalio);
                        theStepController.StepDone += new EventHandler<EventArgs>(Controller_StepDone);
                    }
                    break;
                // X and Y share one helper that picks the matching scenario from the step.
                case SetUpSteps.SpindleCalibX:
                case SetUpSteps.SpindleCalibY:
                    theStepController = createSpindleCalibController(theStep);
                    break;
                case SetUpSteps.TeachLaserPowerMap:
                    // Unlike the offset and focus steps, the power map uses the same controller
                    // for every machine type once a laser is available.
                    if (m_Pritalio.DefaultLaserAvailability != GALDELIO.Core.Client.IContracts.Enumerations.State.OptionState.NotAvailable)
                    {
                        theStepController = new TeachProtoWeldPowerMap(m_Pritalio);
                        theStepController.StepDone += new EventHandler<EventArgs>(Controller_StepDone);
                    }
                    else
                    {
                        UIHelper.ShowServiceInfo(m_MainDialog, UICommonTRANSLATIONS.MACHINE_SETUP_ERROR_LASERPOWERMAP + UICommonTRANSLATIONS.SPACE + m_Pritalio.ShortMachineName);
                        theStepController = null;
                    }
                    break;
                case SetUpSteps.TeachTableHeight:
                    // Cached like the movement stress test controller, so its handler is
                    // subscribed only on first creation.
                    if (m_TeachTableHeightController == null)
                    {
                        m_TeachTableHeightController = new TeachTableHeightController(m_Pritalio);
                        m_TeachTableHeightController.StepDone += new EventHandler<EventArgs>(Controller_StepDone);
                    }

                    theStepController = m_TeachTableHeightController;
                    break;
                case SetUpSteps.TeachH100ToolSensor:
                    // Only an H100 machine gets this controller. Every other type gets the
                    // tool-sensor error message and null.
                    if (m_Pritalio.MachineType == PritalioTypes.H100)
                    {
                        theStepController = new TeachH100ToolSensorPositionController(m_Pritalio);
                        theStepController.StepDone += new EventHandler<EventArgs>(Controller_StepDone);
                    }
                    else
                    {
                        UIHelper.ShowServiceInfo(m_MainDialog, UICommonTRANSLATIONS.MACHINE_SETUP_ERROR_TOOLSENSOR + UICommonTRANSLATIONS.SPACE + m_Pritalio.ShortMachineName);
                        theStepController = null;
                    }
                    break;
                case SetUpSteps.TeachLaserFocusHeight:
                    if (m_Pritalio.DefaultLaserAvailability != GALDELIO.Core.Client.IContracts.Enumerations.State.OptionState.NotAvailable)
                    {
                        if (m_Pritalio.MachineType == PritalioTypes.PW104 || m_Pritalio.MachineType == PritalioTypes.VIRTUALPROTOWELD)
                            theStepController = new TeachProtoWeldFocusHeightController(m_Pritalio);
                        else
                            theStepController = new TeachLaserFocusHeightController(m_Pritalio);
                        theStepController.StepDone += new EventHandler<EventArgs>(Controller_StepDone);
                    }
                    else
                    {
                        UIHelper.ShowServiceInfo(m_MainDialog, UICommonTRANSLATIONS.MACHINE_SETUP_ERROR_LASERFOCUSHEIGHT + UICommonTRANSLATIONS.SPACE + m_Pritalio.ShortMachineName);
                        theStepController = null;
                    }
                    break;
                case SetUpSteps.SetUpCamera:
                    theStepController = new TeachCameraSettingsController(m_Pritalio);
                    theStepController.StepDone += new EventHandler<EventArgs>(Controller_StepDone);
                    break;
                case SetUpSteps.DrillReferenceHole:
                    theStepController = new ReferenceHoleDrillingController(m_Pritalio);
                    theStepController.StepDone += new EventHandler<EventArgs>(Controller_StepDone);
                    break;
                case SetUpSteps.CheckCameraOffset:
                    // Same class as SetUpCamera, but constructed with the CheckCameraOffset step
                    // instead of the default constructor.
                    theStepController = new TeachCameraSettingsController(m_Pritalio, SetUpSteps.CheckCameraOffset);
                    theStepController.StepDone += new EventHandler<EventArgs>(Controller_StepDone);
                    break;
                case SetUpSteps.WriteToMachine:
                    // Writing needs a live connection. When offline, the step reports an error
                    // instead of creating a controller.
                    if (m_Pritalio.IsConnected)
                    {
                        theStepController = new WriteToMachineStepController(m_Pritalio); 
                        theStepController.StepDone += new EventHandler<EventArgs>(Controller_StepDone);
                    }
                    else
                    {
                        UIHelper.ShowServiceInfo(m_MainDialog, UICommonTRANSLATIONS.MACHINE_SETUP_ERROR_WRITETOMACHINE + UICommonTRANSLATIONS.SPACE + m_Pritalio.ShortMachineName);
                        theStepController = null;
                    }
                    break;
                case SetUpSteps.TeachLSCToolSensorPosition:
                    theStepController = new TeachLSCToolSensorController(m_Pritalio);
                    theStepController.StepDone += new EventHandler<EventArgs>(Controller_StepDone);
                    break;
                // This step and CreateCalibrationFile return the same shared point-measurement
                // instance, each with its own settings.
                case SetUpSteps.DrillCalibrationPattern:
                    theStepController = createDrillCalibrationController(theStep);
                    break;
                case SetUpSteps.CheckToolHolderPositions:
                    theStepController = new CheckToolHolderPositionsController(m_Pritalio);
                    theStepController.StepDone += new EventHandler<EventArgs>(Controller_StepDone);
                    break;
                default:
                    theStepController = null;
                    break;
            }
        }

        /// <summary>
        /// Builds a fresh point-measurement controller on each call instead of using the shared
        /// field, so it subscribes StepDone itself. The scenario comes from CreateSpindleX or
        /// CreateSpindleY, chosen by the step and the machine type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private SetUpStepController createSpindleCalibController(SetUpSteps theStep)
        {
            PointMeasurementScenarioController thePointMeasurementController = new PointMeasurementScenarioController(m_Pritalio);
            if (theStep == SetUpSteps.SpindleCalibX)
                thePointMeasurementController.Configuration = PointMeasurementScenario.CreateSpindleX(m_Pritalio.MachineType);
            else
                thePointMeasurementController.Configuration = PointMeasurementScenario.CreateSpindleY(m_Pritalio.MachineType);

            // The tool catalog is assigned only when a tool library exists. Otherwise the
            // calibration pattern keeps whatever catalog it already had.
            if (m_Pritalio != null && m_Pritalio.ToolLibrary != null)
                thePointMeasurementController.CalibrationPattern.ToolCatalog = m_Pritalio.ToolLibrary.ToolDataHandler;

            // Opens tab 3, the same tab the drill-calibration step uses.
            thePointMeasurementController.SetActiveTab(3);
            thePointMeasurementController.StepOfController_set(theStep);
            thePointMeasurementController.StepDone += new EventHandler<EventArgs>(Controller_StepDone);

            return (thePointMeasurementController);
        }

        /// <summary>
        /// Reuses the shared point-measurement controller and locks both the scenario and the
        /// calibration-file data. The order is fixed: ensure the instance, set the flags, set the
        /// step and tab, then apply the GlasMaster-only overrides.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private SetUpStepController createDrillCalibrationController(SetUpSteps theStep)
        {
            createPointMeasurementControllerIfNull();

            // Both flags are set to true on every call, because CreateCalibrationFile sets the
            // calibration flag back to false on the same shared instance.
            m_PointMeasurementController.IsScenarioReadOnly = true;
            m_PointMeasurementController.IsCreateCalibrationReadOnly = true;
            // The step is recorded before the tab is chosen. CreateCalibrationFile uses the same
            // order.
            m_PointMeasurementController.StepOfController_set(theStep);
            m_PointMeasurementController.SetActiveTab(3);

            // Applied after the drill-calibration set-up so that GlasMaster settings take
            // precedence.
            if (MeasurementMachineType == MachineSetUpController.MeasurementMachineTypes.GLASMASTER_ONLY)
                setParametersForGlasMasterMode(theStep, m_PointMeasurementController);

            return m_PointMeasurementController;
        }

        /// <summary>
        /// Returns the shared instance after configuring it in this order: ensure it exists, set
        /// the flags, set the output name, refresh the page, set the step, reset the result, choose
        /// the tab, then apply the GlasMaster-only mode.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private SetUpStepController createControllerForCalibrationFile(SetUpSteps theStep)
        {
            // Reuses the shared point-measurement controller, so this method refreshes its
            // calibration page and resets the execution result below to keep results from an
            // earlier step from leaking into this one.
            createPointMeasurementControllerIfNull();

            m_PointMeasurementController.IsScenarioReadOnly = true;
            // The calibration file data stay editable here, while the drill-calibration step
            // makes them read-only; the flag must be set on every reuse because the controller
            // keeps its last value.
            m_PointMeasurementController.IsCreateCalibrationReadOnly = false;

            // Without an active correction the output file name is built here; otherwise it is
            // left unchanged.
            if (!m_Pritalio.Movement.IsCorrectionActive)
            {
                // The bare file name is completed by AddPathInformation below.
                string absolutePattern = "Calibration.dat";
                // The path is completed by reference, so the string is changed in place before it
                // becomes the output file name.
                m_Pritalio.AddPathInformation(ref absolutePattern);

                // Only the output file name in the create-calibration configuration changes here.
                // With an active correction, the previous name stays in place.
                m_PointMeasurementController.CreateCalibrationController.Configuration.OutputFileName = absolutePattern;
            }

            // The refresh follows the file-name assignment, so the page is rebuilt with the name
            // already in the configuration.
            m_PointMeasurementController.RefreshCreateCalibrationPage();
            m_PointMeasurementController.StepOfController_set(theStep);
            m_PointMeasurementController.LastExecutionResult = SetUpStepController.ExecutionResult.Unknown;
            // This step opens the calibration file tab, whereas drill calibration opens the
            // scenario tab.
            m_PointMeasurementController.SetActiveTab(4);

            // GlasMaster-only mode is applied last so that it can override the settings made
            // just above.
            if (MeasurementMachineType == MachineSetUpController.MeasurementMachineTypes.GLASMASTER_ONLY)
                setParametersForGlasMasterMode(theStep, m_PointMeasurementController);

            return m_PointMeasurementController;
        }
    }
}
