/*
 * Builds and initialises a Pritalio machine controller in stages. The constructor clears the
 * controller's fields and fills every component slot with a default object. It then creates the
 * preference-controller settings and, depending on the host application, default settings, before
 * setting the possible set-up steps. internalInit later loads the settings and calls
 * initMachineComponents, which initialises the components one after another and stops at the first
 * failure. InitClient hands the host's main window, config path and tool library to the base
 * overload and then loads the language, and internalExitClient disconnects the device.
 */
using GALDELIO.Core;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using DeviceError;
using GALDELIO.Core.MotionIO;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Pritalio.Machines.Auxiliaries;
using GALDELIO.Pritalio.Machines.Auxiliaries.AxisRangeControllers;
using GALDELIO.Pritalio.Machines.Auxiliaries.CoverSwitches;
using GALDELIO.Pritalio.Machines.Auxiliaries.Dispensing;
using GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage;
using GALDELIO.Pritalio.Machines.Auxiliaries.LifeTimeCounting;
using GALDELIO.Pritalio.Machines.Auxiliaries.Movements;
using GALDELIO.Pritalio.Machines.Auxiliaries.PenController;
using GALDELIO.Pritalio.Machines.Auxiliaries.PressureController;
using GALDELIO.Pritalio.Machines.Auxiliaries.SpindleMotor;
using GALDELIO.Pritalio.Machines.Auxiliaries.ToolBoxControlling;
using GALDELIO.Pritalio.Machines.Auxiliaries.ToolClampControllers;
using GALDELIO.Pritalio.Machines.Calibration;
using GALDELIO.Pritalio.Machines.Machine.DeviceInfoControlling;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Pritalio.Machines.StateControlling.Connecting;
using GALDELIO.Pritalio.Machines.StateControlling.Initializing;
using GALDELIO.Pritalio.Machines.StateControlling.Messages;
using GALDELIO.Pritalio.Machines.ToolControlling;
using GALDELIO.Pritalio.Machines.UI;
using GALDELIO.Pritalio.Machines.Common;
using StringTableEN = GALDELIO.Pritalio.Machines.Properties.Resources;
using System;
using System.IO;
using System.Windows.Forms;

namespace GALDELIO.Pritalio.Machines.Machine
{
    public abstract partial class PritalioController : Machine2D
    {
        #region construction
        /// <summary>
        /// Constructor of this class
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected PritalioController()
            : base()
        {
            // m_Settings stays null here except on hosts that get default settings below;
            // internalInit calls initSettings before it reads m_Settings.
            m_Settings = null;
            // The messaging object is created at once and bound to this controller, so it exists
            // before any component or settings object is built.
            m_CommunicationController = new EventsAndMessages(this);
            // A new controller starts in milling mode.
            ProcessingMode = ProcessingMode.Milling;
            m_WarmUpDescription = null;
            m_ConnectionChecksum = 0;
            m_DefaultMovementValues = null;
            m_InitialWarmUpNeededTime = null;
            m_DepthLimiterCheckNeededTime = null;
            m_IsAbortExecutionRunning = false;
            m_SmcuConfigurationDataPath = string.Empty;
            m_ServiceModeDialog = null;

            // Every component slot gets a default object before any settings exist, so the
            // settings container created next receives a controller whose component fields are
            // already set rather than null, apart from the tool and set-up controllers.
            initDefaultMachineComponents();
            try
            {
                // The container is given this controller; if its construction throws, the
                // constructor fails and no controller instance reaches the caller.
                m_SettingsForPrefController = new SettingsContainer(this);
            }
            catch(Exception ex)
            {
                string logMessage = StringTableEN.LOGTEXT_EXCEPTION_ON_LOADING_PREFERENCE_CONTROLLER_SETTINGS + ": " + Environment.NewLine + ex.ToString(); ;
                Exception innerException = ex.InnerException;
                if (innerException != null)
                {
                    logMessage += ", " + StringTableEN.LOGTEXT_EXCEPTION_INNER + ": " + innerException.ToString();
                }
                // A bare throw rethrows the original exception with its stack trace, so the caller
                // of the constructor sees the settings failure itself.
                throw;
            }

            try
            {
                // The settings form is cleared on every host, whichever branch follows.
                m_SettingsForm = null;
                // Simulation and import/export hosts have no live device messages, so they get
                // default settings.
                if (m_Host != HostApplication.BackendSimulation &&
                    m_Host != HostApplication.BasicBackendSimulation &&
                    m_Host != HostApplication.ImportExport)
                {
                    m_OcxHostingForm = null;
                }
                else
                {
                    /* create default settings, if m_Settings==null after first import from db. */
                    createDefaultSettings(ref m_Settings);
                    // On these hosts the main form field is cleared after the default settings are
                    // made.
                    m_ApplicationMainForm = null;
                }
                // The set-up steps this machine type allows (the set-up dialog and its steps read them).
                initPossibleSetUpSteps();
            }
            catch(Exception ex)
            {
                string logMessage = StringTableEN.LOGTEXT_EXCEPTION_ON_LOADING_SETTINGS + ": " + Environment.NewLine + ex.ToString(); ;
                Exception innerException = ex.InnerException;
                if (innerException != null)
                {
                    logMessage += ", " + StringTableEN.LOGTEXT_EXCEPTION_INNER + ": " + innerException.ToString();
                }
                // The same rethrow rule holds: an error while creating default settings or setting
                // the possible set-up steps aborts construction.
                throw;
            }
        }

        /// <summary>
        /// Initialize the machine components
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void initDefaultMachineComponents()
        {
            // These are the default parts of the machine; initMachineComponents later runs an init
            // method for each area and rebuilds Milling from the speed held by the instance made
            // here.
            m_BaseHeadController = new Head_Pritalio(this);
            m_Startup = new Startup_SMCU2_S(this);
            m_Movement = new Movement_NoLimitation(this);
            // The axis range part is built with the zero point (0, 0, 0).
            m_AxisRanges = new AxisRanges_UnsufficientLimitSwitches_SMCU4(this, new Point3D(0, 0, 0));
            // Milling and drilling both receive 1L here.
            m_Milling = new Milling(this, 1L);
            m_Drilling = new Drilling_SMCU2(this, 1L);
            m_Connection = new Connection_None(this);
            m_Pressure = new Pressure_None(this);
            m_Clamp = new ToolClampNone(this);
            m_Pen = new Pen_SMCU2_HX(this);
            m_Dispenser = new Dispenser_None(this);
            m_SpindleMotor = new SpindleMotor_S62(this);
            m_LifeTimeCounter = new LifeTimeCounter_None(this);
            m_Cover = new Cover_None(this, false);
            m_DeviceInfo = new DeviceInfo_SMCU2(this);
            m_FlashMemory = new FlashMemory_None(this);
            m_ToolBox = new ToolBox_NotMovable(this);
            // No default object is created for these two slots, so they are null until something
            // assigns them.
            m_ToolController = null;
            m_MachineSetUpController = null;
        }

        /// <summary>
        /// Initialize the machine components
        /// </summary>
        /// <returns>return result value</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected Result initMachineComponents()
        {
            // The result starts as NoError, and each step runs only while it is still NoError, so
            // the first failing step's result is returned and every later step is skipped.
            // Example: if initMachineComponent_Pen returns an error, Dispenser through ToolBox
            // never run and that error is returned.
            Result aResult = Result.NoError;
            try
            {
                // Movement comes first; if it fails, Milling keeps its default instance and the
                // axis ranges are not set up.
                aResult = initMachineComponent_Movement();
                if(aResult == Result.NoError)
                {
                    // Milling is rebuilt after the movement is ready, keeping the default speed
                    // taken from the previous Milling instance (1 at construction).
                    m_Milling = new Milling(this, m_Milling.DefaultMotorRotationMill_rpm);
                    aResult = initMachineComponent_AxisRanges();
                }

                // The parts the base machine declares (status light, messages, Z axes, drilling)
                // follow the axis ranges.
                if (aResult == Result.NoError)
                    aResult = initMachineComponent_StatusLight();
                if (aResult == Result.NoError)
                    aResult = initMachineComponent_Communication();
                if (aResult == Result.NoError)
                    aResult = initMachineComponent_ZAxis();
                if (aResult == Result.NoError)
                    aResult = initMachineComponent_Drilling();

                if (aResult == Result.NoError)
                {
                    aResult = initMachineComponent_Startup();
                }

                if (aResult == Result.NoError)
                {
                    aResult = initMachineComponent_Connection();
                }

                if (aResult == Result.NoError)
                {
                    aResult = initMachineComponent_ToolClamp();
                }

                if (aResult == Result.NoError)
                {
                    aResult = initMachineComponent_Pressure();
                }

                if (aResult == Result.NoError)
                {
                    aResult = initMachineComponent_Pen();
                }

                if (aResult == Result.NoError)
                {
                    aResult = initMachineComponent_Dispenser();
                }

                if (aResult == Result.NoError)
                {
                    aResult = initMachineComponent_SpindleMotor();
                }

                if (aResult == Result.NoError)
                {
                    aResult = initMachineComponent_LifeTimeCounter();
                }

                if (aResult == Result.NoError)
                {
                    aResult = initMachineComponent_Cover();
                }

                if (aResult == Result.NoError)
                {
                    aResult = initMachineComponent_DeviceInfo();
                }

                if (aResult == Result.NoError)
                {
                    aResult = initMachineComponent_FlashMemory();
                }

                // Camera, its light, the laser beam and the vacuum cleaner.
                if (aResult == Result.NoError)
                    aResult = initMachineComponent_Camera();
                if (aResult == Result.NoError)
                    aResult = initMachineComponent_CameraLight();
                if (aResult == Result.NoError)
                    aResult = initMachineComponent_LaserBeam();
                if (aResult == Result.NoError)
                    aResult = initMachineComponent_VacuumCleaner();

                if (aResult == Result.NoError)
                {
                    // The tool controller is only reached after every earlier step succeeded.
                    aResult = initMachineComponent_ToolController();
                    // The scanner follows the tool controller, so it is set up only
                    // if that controller initialised.
                    if (aResult == Result.NoError)
                    {
                        aResult = initMachineComponent_Scanner();
                    }
                }

                if (aResult == Result.NoError)
                {
                    aResult = initMachineComponent_ToolBox();
                }
            }
            catch (Exception ex)
            {
                // An exception from any step ends the chain at that point; the service message is
                // shown on every host except import/export, and the method then returns
                // Result.Exception instead of throwing.
                if (m_Host != HostApplication.ImportExport)
                {
                    UIHelper.ServiceExceptionMessage(this, ex, StringTableEN.QUESTION_INITIALIZE_CONFIGURATION);
                }
                aResult = Result.Exception;
            }

            // NoError comes back only when every step, down to the tool box, returned NoError.
            return aResult;
        }

        /// <summary>
        /// method which initialize the settings
        /// </summary>
        /// <returns>Returns the result</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override Result internalInit()
        {
            // Settings are loaded before the parts are initialised, because part initialisation
            // reads them; the firmware version is read again from the machine.
            initSettings();
            m_Settings.FirmwareVersion = string.Empty;

            // The component result is passed straight back to the caller of internalInit.
            Result aRetVal = initMachineComponents();

            return aRetVal;
        }

        /// <summary>
        /// Intitialized the to cPro needed informations
        /// </summary>
        /// <param name="theMainForm">Defines the main form</param>
        /// <param name="theConfigPath">Defines the hardware file</param>
        /// <param name="theToolLibrary">Defines the tool library</param>
        /// <param name="theLanguage">Defines the language</param>
        /// <returns>Returns the result</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Result InitClient(IWin32Window theMainForm, string theConfigPath, GALDELIOToolLibrary theToolLibrary, string theLanguage)
        {
            // aForm stays null when the window is only an IWin32Window and not a Form.
            Form aForm = null;
            Result aResult = Result.NoError;

            if (theMainForm is Form)
                aForm = (Form)theMainForm;

            // The base overload receives the Form, or null, with the config path and tool library;
            // a failure there is returned before any language is loaded.
            aResult = InitClient(aForm, theConfigPath, theToolLibrary);
            if (aResult != Result.NoError)
            {
                return aResult;
            }

            // Only a window that is not a Form is stored here as ApplicationMainForm.
            if (aForm == null)
            {
                ApplicationMainForm = theMainForm;
            }

            // After a successful client init, the language result becomes the result of this
            // method.
            return initLanguage(theLanguage);
        }

        /// <summary>
        /// initialize language
        /// </summary>
        /// <param name="theLanguage">Defines the language</param>
        /// <returns>Returns the result</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Result initLanguage(string theLanguage)
        {
            string aPath = m_ConfigurationDataPath;

            // The language is applied only when it is non-empty and settings exist; passing null
            // or an empty string leaves m_Settings.Language as it was.
            if (!string.IsNullOrEmpty(theLanguage) && m_Settings != null)
            {
                m_Settings.Language = theLanguage;
            }

            // The import/export host returns here after storing the language, so no language is
            // loaded and no control is registered.
            if (m_Host == HostApplication.ImportExport)
            {
                return Result.NoError;
            }

            aPath = Path.Combine(aPath, getSettingsFilename());

            // Loads the language now held in the settings; on failure that result is returned and
            // InvokableForm is not registered.
            Result aResult = LanguageManager.LoadLanguage(m_Settings.Language);
            if (aResult != Result.NoError)
            {
                return aResult;
            }

            // Only the backend simulation and Pritalio machine hosts register InvokableForm with
            // the language manager.
            if (m_Host == HostApplication.BackendSimulation ||
                m_Host == HostApplication.PritalioMachine)
            {
                LanguageManager.AddControl(InvokableForm);
            }

            return Result.NoError;
        }

        /// <summary>
        /// Shut down the client connection.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override Result internalExitClient()
        {
            // The disconnect result is returned unchanged as the exit result; m_Connection is the
            // Connection_None object from construction unless it was replaced since.
            Result aRetVal = m_Connection.DisconnectDevice();

            return aRetVal;
        }
        #endregion construction
    }
}
