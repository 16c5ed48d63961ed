/*
 * Runs the machine set-up (calibration) session between a pritalio and a SettingUpMachineForm. The
 * constructor builds fixed drill-calibration and backlash-test configurations, subscribes to the
 * pritalio's vacuum, info and rotation events, and loads which set-up steps have already run from
 * machine flash memory and from the settings. Machine events are forwarded to the dialog only
 * while a live, undisposed form exists. initDialog creates that form when needed and wires its
 * events to this controller. fireSetUpControllerDone notifies listeners and then removes
 * MACHINE_SETUP from the pritalio's active operations.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Pritalio.Machines.Calibration;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.VacuumCleaner;
using GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Pritalio.Machines.UI;
using GALDELIO.Pritalio.Machines.ToolControlling;

namespace GALDELIO.Pritalio.Machines.Calibration
{
    /// <summary>
    /// This controller guides the user through the calibration procedures
    /// </summary>
    public partial class MachineSetUpController
    {
        #region Members

        /// <summary>
        /// UNKNOWN is chosen when the pritalio reports the default value of PritalioTypes.
        /// </summary>
        public enum MeasurementMachineTypes { NORMAL, GLASMASTER_ONLY, UNKNOWN }

        /// <summary>
        /// Starts as NORMAL, the enum's default first member, so the first read of
        /// MeasurementMachineType derives the type from the pritalio.
        /// </summary>
        private MeasurementMachineTypes m_MeasurementMachineType;
        internal MeasurementMachineTypes MeasurementMachineType
        {
            get
            {
                // The machine type is re-derived on every read only while the cached value is
                // NORMAL; once GLASMASTER_ONLY or UNKNOWN is stored, by this getter or by the
                // setter, it sticks and the pritalio is no longer consulted.
                if (MeasurementMachineTypes.NORMAL == m_MeasurementMachineType)
                {
                    // Without a pritalio the stored value is returned unchanged, which at this
                    // point is NORMAL.
                    if (null != m_Pritalio)
                    {
                        // PW104 and VIRTUALPROTOWELD map to GLASMASTER_ONLY; for example, a PW104
                        // machine makes every later read return GLASMASTER_ONLY without checking
                        // the machine again.
                        if ((PritalioTypes.PW104 == m_Pritalio.MachineType) || (PritalioTypes.VIRTUALPROTOWELD == m_Pritalio.MachineType))
                        {
                            m_MeasurementMachineType = MeasurementMachineTypes.GLASMASTER_ONLY;
                        }
                        else if (default(PritalioTypes) != m_Pritalio.MachineType)
                        {
                            // Any other non-default machine type keeps NORMAL, so the next read
                            // derives the type again.
                            m_MeasurementMachineType = MeasurementMachineTypes.NORMAL;
                        }
                        else
                        {m_MeasurementMachineType = MeasurementMachineTypes.UNKNOWN; }
                    }
                }

                return m_MeasurementMachineType;
            }
            // The setter writes the field directly, so storing NORMAL makes the getter derive the
            // type again on its next read.
            set { m_MeasurementMachineType = value; }
        }

        /// <summary>
        /// These four configurations are built once in the constructor and cannot be replaced
        /// afterwards.
        /// </summary>
        readonly BacklashTestConfig         ConfigForBacklashTest;
        readonly PointMeasurementScenario   ConfigForDrillCalibration_Sxx3;
        readonly PointMeasurementScenario   ConfigForDrillCalibration_D104;
        readonly PointMeasurementScenario   ConfigForDrillCalibration_E33;

        /// <summary>
        /// The constructor sets some step controllers to null explicitly; the rest are never
        /// assigned in this code and stay null by default.
        /// </summary>
        PointMeasurementScenarioController m_PointMeasurementController;
        PointMeasurementScenarioController   m_CircleTestController;
        TeachTableHeightController           m_TeachTableHeightController;
        MovementStressTestController         m_MovementStressTestController;
        DummyToolExchangeController     m_SimpleToolExchangeController;

        LaserPanelController            m_LaserPanelController;
        H100PanelController             m_100PanelController;
        PanelControllerSX4              m_PanelControllerSX4;
        LaserPanelProtoWeldController   m_LaserPanelProtoWeldController;
        CalibrationAdjustmentController m_CalibAdjustController;
        TeachCameraOffsetGridController m_CameraOffsetGridController;
        TeachLaserOffsetGridController  m_LaserOffsetGridController;

        SetUpStepController           m_LastUsedStepController;

        PritalioController             m_Pritalio;
        SettingUpMachineForm          m_MainDialog;
        /// <summary>
        /// Starts as SetUpSteps.Unknown until a step is executed.
        /// </summary>
        SetUpSteps                    m_CurrentExecutedStep;
        /// <summary>
        /// Set to the construction time, so it always holds a valid time before any stop click.
        /// </summary>
        DateTime                      m_TimeOfLastStopClick;

        /// <summary>
        /// Maps each set-up step to whether it ran successfully, combining flash memory with
        /// settings entries.
        /// </summary>
        Dictionary<SetUpSteps, bool>  m_ExecutedSteps;

        /// <summary>
        /// Keeps the vacuum-time handler as a single delegate instance, created in the constructor.
        /// </summary>
        EventHandler<VacuumTimeEventArgs> m_VacuumTimeExceededHandler;

        /// <summary>
        /// m_Z2AxisActive starts false.
        /// </summary>
        bool                          m_Z2AxisActive;
        private SetUpControllerMode   m_Mode;

        #endregion Members


        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="thePritalio"></param>
        internal MachineSetUpController(PritalioController thePritalio)
        {
            // Must be assigned first, because the event subscriptions and
            // getExecutedStepsFromMachine below dereference it; a null pritalio fails at the first
            // subscription.
            m_Pritalio = thePritalio;

            // The three drill scenarios differ in grid origin, grid counts, spacing and the two
            // trailing arguments; E33 adjusts its origin at UpperRight while D104 and Sxx3 use
            // MirroringAxis.
            ConfigForDrillCalibration_D104  = PointMeasurementScenario.CreateDrillCalibrationScenario(new GridDefinition(new Point2D(36, 36), 16, 13, 20, 20, new Point2D(1, 1), GridDefinition.AdjustOrigin.MirroringAxis), 1, 0.0);
            ConfigForDrillCalibration_Sxx3  = PointMeasurementScenario.CreateDrillCalibrationScenario(new GridDefinition(new Point2D(16, 2 ), 14, 11, 23, 23, new Point2D(1, 1), GridDefinition.AdjustOrigin.MirroringAxis), 3, 3.0);
            ConfigForDrillCalibration_E33   = PointMeasurementScenario.CreateDrillCalibrationScenario(new GridDefinition(new Point2D(5,  15), 11, 14, 22, 22, new Point2D(1, 1), GridDefinition.AdjustOrigin.UpperRight),  3, 3.0);
            ConfigForBacklashTest           = new BacklashTestConfig(new Point2D(-1, 1), 5, 1, BacklashTestMode.BOTH);

            m_CurrentExecutedStep = SetUpSteps.Unknown;
            m_CircleTestController = null;
            m_LastUsedStepController = null;
            m_TeachTableHeightController = null;
            m_MovementStressTestController = null;
            m_MainDialog = null;
            m_Z2AxisActive = false;
            m_CalibAdjustController = null;
            // Stored as one delegate instead of being subscribed here to any event.
            m_VacuumTimeExceededHandler = VacuumCleaner_VacuumTimeExceeded;
            m_TimeOfLastStopClick = DateTime.Now;
            
            m_PointMeasurementController = null;

            //register for events
            m_Pritalio.EventsAndMessages.VacuumStateChanged += new EventHandler(EventsAndMessages_VacuumStateChanged);
            // Subscriptions are made once, here in the constructor, and live as long as the
            // pritalio's event source keeps this controller referenced.
            m_Pritalio.EventsAndMessages.PritalioControllerInfo += new EventHandler<GALDELIO.Core.Client.InfoEventArgs>(Pritalio_OnInfo);
            // Rotation changes and SpindleRunning infos both reach GaldelioSetCurrentRotationText.
            m_Pritalio.EventsAndMessages.RotationChanged += new EventHandler<GALDELIO.Core.IContracts.EventArgs.EventArgs>(EventsAndMessages_RotationChanged);

            // A new controller starts in Advanced mode until Mode is set.
            m_Mode = SetUpControllerMode.Advanced;
            
            // Must run after m_Pritalio is assigned, because it reads the connection state, flash
            // storage and settings of the pritalio.
            getExecutedStepsFromMachine();
        }

        #endregion Constructors


        void EventsAndMessages_RotationChanged(object sender, GALDELIO.Core.IContracts.EventArgs.EventArgs e)
        {
            // Machine events can arrive before the form is created or after it is closed, so each
            // handler checks first.
            if ((null != m_MainDialog) && !m_MainDialog.IsDisposed)
            {
                // The rotation handler and the SpindleRunning case both show the spindle's current
                // rotation, truncated to whole revolutions.
                m_MainDialog.GaldelioSetCurrentRotationText((long)m_Pritalio.SpindleMotor.CurrentMotorRotation);
            }
        }

        void EventsAndMessages_VacuumStateChanged(object sender, EventArgs e)
        {
            if ((null != m_MainDialog) && !m_MainDialog.IsDisposed)
            {
                // Passes true only when the exhaust state is CLOSED, and false for every other
                // state.
                m_MainDialog.GaldelioSetVacuumState(m_Pritalio.VacuumCleaner.CurrentState == GALDELIO.Core.Client.IContracts.Enumerations.State.ExhaustState.CLOSED);
            }
        }

        /// <summary>
        /// How the machin starts is the main difference between the different levels
        /// </summary>
        public SetUpControllerMode Mode { get { return m_Mode; } set { m_Mode = value; } }

        /// <summary>
        /// The vacuum is on too long
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VacuumCleaner_VacuumTimeExceeded(object sender, VacuumTimeEventArgs e)
        {
            if ((null != m_MainDialog) && !m_MainDialog.IsDisposed)
            {
                // The status text comes from a string lookup, formatted with the current and the
                // maximum vacuum time in seconds.
                m_MainDialog.GaldelioShowStatusText(string.Format(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(10249), e.CurrentVacuumTime_s, e.MaxVacuumTime_s));
            }
        }

        /// <summary>
        /// Get all information about which steps where executed from the machine
        /// </summary>
        private void getExecutedStepsFromMachine()
        {
            // Created fresh so the field is non-null even when the flash memory cannot be read.
            m_ExecutedSteps = new Dictionary<SetUpSteps, bool>();

            // Flash memory is read only from a connected machine that supports writing to its
            // memory.
            if (m_Pritalio.IsConnected && m_Pritalio.SupportsWritingToMachineMemory)
            {
                // The out parameter replaces the dictionary created just above with the one read
                // from flash.
                m_Pritalio.FlashMemory.ReadExecutedSetUpSteps(out m_ExecutedSteps);
            }

            // Settings entries are merged over the flash result, but only successful ones are
            // written. For example, flash {A:false} with settings {A:true} gives A true, while
            // flash {A:true} with settings {A:false} keeps A true.
            if (null != m_Pritalio.Settings.ExecutedSetUpSteps)
            {
                foreach (SetUpStepController.StepValuePair pair in m_Pritalio.Settings.ExecutedSetUpSteps)
                {
                    if (pair.ExecutionSucceeded)
                    {
                        // The indexer adds a new key or overwrites an existing one, so a step
                        // listed twice in the settings does not throw.
                        m_ExecutedSteps[pair.SetUpStep] = pair.ExecutionSucceeded;
                    }
                }
            }
        }


        #region MainDialogForm's Delegates And Events

        /// <summary>
        /// Finished
        /// </summary>
        public event EventHandler<EventArgs> SetUpControllerDone;

        /// <summary>
        /// The controller is done 
        /// </summary>
        private void fireSetUpControllerDone()
        {
            // The check skips raising the event when nothing is subscribed.
            if (SetUpControllerDone != null)
            {
                SetUpControllerDone(this, new EventArgs());
            }

            // Runs after every subscriber has returned, and runs even when there are none.
            m_Pritalio.ActiveOperations.Remove(GALDELIO.CPro2DBase.Machines.Enumerations.ActiveOperation.MACHINE_SETUP);
        }

        /// <summary>
        /// Handle Info events of the PritalioController
        /// </summary>
        /// <param name="theSender"></param>
        /// <param name="theEventArgs"></param>
        void Pritalio_OnInfo(object theSender, GALDELIO.Core.Client.InfoEventArgs theEventArgs)
        {
            // Every info code updates the dialog, so nothing is done when no live form exists.
            if ((null == m_MainDialog) || m_MainDialog.IsDisposed)   return;

            switch (theEventArgs.InfoCode)
            {
                // Spindle current is shown along with rotation only when the current sensor
                // reports that it is available.
                case (int)GALDELIO.CPro2DBase.Machines.Enumerations.InformationCodes.SpindleParameters:
                {
                    if (m_Pritalio.CurrentSensor.IsAvailable)
                    {
                        m_MainDialog.setSpindleParameters(m_Pritalio.SpindleMotor.CurrentMotorRotation, m_Pritalio.CurrentSensor.CurrentInMilliAmpere);
                    }
                    else
                    {
                        m_MainDialog.setSpindleParameters(m_Pritalio.SpindleMotor.CurrentMotorRotation);
                    }
                    break;
                }
                case (int )InformationCodes.SpindleRunning:
                {
                    m_MainDialog.GaldelioSetCurrentRotationText((long)m_Pritalio.SpindleMotor.CurrentMotorRotation);
                    break;
                }
                case (int)InformationCodes.ShowExtendedError:
                {
                    // Message boxes are shown only when the host application is not Remote; under
                    // Remote, extended and fatal errors are ignored here.
                    if (m_Pritalio.Host != GALDELIO.CPro2DBase.Machines.Enumerations.HostApplication.Remote)
                    {
                        // Shown with the dialog as owner, an OK button, an exclamation icon and a
                        // caption taken from a string lookup.
                        MessageBox.Show(m_MainDialog, theEventArgs.InfoCodeDescription, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(10748), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    break;
                }
                case (int)InformationCodes.ShowMessage:
                {
                    m_MainDialog.GaldelioShowStatusText(theEventArgs.InfoCodeDescription);
                    break;
                }
                // OtherInfo is handled the same way as ShowMessage, as plain status text.
                case (int)InformationCodes.OtherInfo:
                {
                    m_MainDialog.GaldelioShowStatusText(theEventArgs.InfoCodeDescription);
                    break;
                }
                case (int)InformationCodes.ShowFatalError:
                {
                    if (m_Pritalio.Host != GALDELIO.CPro2DBase.Machines.Enumerations.HostApplication.Remote)
                    {
                        // A fatal error uses the default buttons and no icon, unlike the extended
                        // error above.
                        MessageBox.Show(m_MainDialog, theEventArgs.InfoCodeDescription, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(10842));
                    }
                    break;
                }
                case (int)GALDELIO.CPro2DBase.Machines.Enumerations.InformationCodes.AirPressure:
                {
                    // Copies the pneumatics' current air pressure in bar to the dialog.
                    m_MainDialog.AirPressureInBar = m_Pritalio.Pneumatics.CurrentAirPressureInBar;
                
                    break;
                }
                // Any other info code is ignored.
                default:
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Init the dialog
        /// </summary>
        private void initDialog()
        {
            // A new form is created only when none exists or the previous one was disposed, so
            // each form instance gets its events wired once.
            if ((null == m_MainDialog) || m_MainDialog.IsDisposed)
            {
                m_MainDialog = new GALDELIO.Pritalio.Machines.UI.SettingUpMachineForm();

                connectToDialogEvents();
            }
        }


        /// <summary>
        /// Connect the dialogs events with the corresponding functions
        /// </summary>
        private void connectToDialogEvents()
        {
            // Also guarded here, so calling it without a live form does nothing.
            if ((null == m_MainDialog) || m_MainDialog.IsDisposed)   return;

            // connect the events triggered by the dialog with the corresponding function
            m_MainDialog.GaldelioStartStepEvent += new EventHandler<GALDELIO.Core.Utility.EventArgs.IdEventArgs>(StartStepEventHandler);
            m_MainDialog.GaldelioConfigurationCommandEvent += new EventHandler<GALDELIO.Core.Utility.EventArgs.IdEventArgs>(ConfigurationCommandEventHandler);
            m_MainDialog.GaldelioBasicMachineCommandEvent += new EventHandler<GALDELIO.Core.Utility.EventArgs.IdEventArgs>(BasicMachineCommandEventHandler);
            m_MainDialog.GaldelioCommonMachineCommandEvent += new EventHandler<GALDELIO.Core.Utility.EventArgs.IdEventArgs>(MachineCommandEventHandler);
            m_MainDialog.GaldelioStopStepEvent += new EventHandler(Dialog_StopStepEvent);
            // FormClosing is wired together with the step and command events of the same form
            // instance.
            m_MainDialog.FormClosing += new FormClosingEventHandler(MainDialog_FormClosing);
        }

        #endregion MainDialogForm's Events And Delegates
    }
}
