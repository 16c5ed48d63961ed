using System;
using System.Drawing;

using GALDELIO.Core.Client.IContracts.Enumerations;

using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.Core.Utility.Xml;

using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts.Enumerations;

using GALDELIO.Core.ToolLibrary;

using GALDELIO.Core.MotionIO.Enumerations;

using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Beam;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.TransactionHandling;

using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Pritalio.Machines.StateControlling.Connecting;
using GALDELIO.Pritalio.Machines.StateControlling.Initializing;
using GALDELIO.Pritalio.Machines.Auxiliaries.Laser;
using GALDELIO.Pritalio.Machines.Auxiliaries.CoverSwitches;
using GALDELIO.Pritalio.Machines.Auxiliaries.PressureController;
using GALDELIO.Pritalio.Machines.Auxiliaries.ToolClampControllers;
using GALDELIO.Pritalio.Machines.Auxiliaries.PenController;
using GALDELIO.Pritalio.Machines.Auxiliaries.SpindleMotor;
using GALDELIO.Pritalio.Machines.Auxiliaries.Camera;
using GALDELIO.Pritalio.Machines.Auxiliaries.Dispensing;
using GALDELIO.Pritalio.Machines.Auxiliaries.ToolBoxControlling;
using GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage;
using GALDELIO.Pritalio.Machines.Auxiliaries.LifeTimeCounting;
using GALDELIO.Pritalio.Machines.Auxiliaries.AxisRangeControllers;

using GALDELIO.Pritalio.Machines.StateControlling.Messages;



#pragma warning disable 162
namespace GALDELIO.Pritalio.Machines.Machine
{
	#region Controller class
	/// <summary>
	/// SystemController: control and communication with the hardware
	/// </summary>
	public abstract partial class PritalioController : Machine2D
	{
		#region Controlling of the main components and machine configuration
		#region Settings
		/// <summary>
		/// Initializes the device settings
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected void initSettings()
		{
			// Null here means no settings have been obtained yet. Each later stage runs only while
			// this is still null, so the stages fall through in order: file, then default load,
			// then built-in values.
			SettingsManagement.Settings aSettings = null;

			// Now try to load the settings.
			string aFilePath = m_ConfigurationDataPath;

			// An empty configuration path falls back to the program's start folder, so the
			// settings file is always looked up in some folder.
			if (String.IsNullOrEmpty(aFilePath) == true)
			{
				aFilePath = System.Windows.Forms.Application.StartupPath;
			} // if (String.IsNullOrEmpty(aFilePath) == true)

			string aSeparator = String.Empty;
			// A backslash is added only when neither side already supplies one. For example
			// "C:\Cfg" and "machine.xml" give "C:\Cfg\machine.xml", while "C:\Cfg\" and
			// "machine.xml" give "C:\Cfg\machine.xml" without a doubled separator.
			if ((aFilePath.EndsWith(@"\") == false) &&
				(defaultSettingsFileName.StartsWith(@"\") == false))
			{
				aSeparator = @"\";
			} // if ((aFilePath.EndsWith(@"\") == false) && ...)

			String aSettingsFile = String.Format("{0}{1}{2}", aFilePath, aSeparator, defaultSettingsFileName);

			// With no default file name there is nothing to load, so the file stage is skipped and
			// the default stages take over.
			if (String.IsNullOrEmpty(defaultSettingsFileName) == false)
			{
				aSettings = new SettingsManagement.Settings(this);
				aSettings.SettingsFile = aSettingsFile;

				// Any result other than NoError, warnings included, discards the partly loaded
				// object, so a half-read file is never used.
				Result aFileError = SettingsManagement.SettingsReaderWriter.LoadSettings(this, ref aSettings, false);
				if (aFileError != Result.NoError)
				{
					aSettings = null;
				} // if (aFileError != Result.NoError)
			} // if (String.IsNullOrEmpty(defaultSettingsFileName) == false)

			// Second stage. LoadDefaultSettings is expected to fill m_Settings, which is why
			// updateOutdatedSettings runs before the object is taken from m_Settings and written back to
			// disk. After this the next start finds a file to load.
			if (aSettings == null)
			{
				Result aResult = LoadDefaultSettings(false);
				if (aResult == Result.NoError)
				{
					updateOutdatedSettings();
					aSettings = m_Settings;
					// The result of saving is not checked, so a failed write still leaves the
					// loaded defaults in use for this session.
					SettingsManagement.SettingsReaderWriter.SaveSettings(aSettings);
				} // if (aResult == Result.NoError)
			} // if (aSettings == null)

			// Last stage. This runs when neither the file nor the default load produced settings,
			// and it builds them in memory from the hard-coded movement values.
			if (aSettings == null)
			{
				createDefaultSettings(ref aSettings);
			} // if (aSettings == null)

			// Whatever path produced the settings, they become current and updateOutdatedSettings runs. In
			// the default-load path this means updateOutdatedSettings runs twice.
			m_Settings = aSettings;
			updateOutdatedSettings();
		}
		#endregion Settings

		/// <summary>
		/// Init settings
		/// </summary>
		/// <param name="aSettings"></param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void createDefaultSettings(ref SettingsManagement.Settings aSettings)
		{
			// This object keeps only the bare default file name, with no folder.
			// getSettingsFilename therefore returns that bare name for settings built here.
			aSettings = new SettingsManagement.Settings(this);
			aSettings.SettingsFile = defaultSettingsFileName;
			initDefaultSettings(aSettings);
		}

		/// <summary>
		/// Init settings
		/// </summary>
		/// <param name="aSettings"></param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void initDefaultSettings(SettingsManagement.Settings aSettings)
		{
			// The movement values all come from DefaultMovementValues, so changing a default there
			// changes every newly created settings object; the model's own defaults follow.
			aSettings.JumpSpeedXY_mm_s = DefaultMovementValues.JumpSpeedXY_mm_s;
			aSettings.JumpSpeedZ_mm_s = DefaultMovementValues.JumpSpeedZ_mm_s;
			aSettings.AxisAccelerationPenDownXY_m_s = DefaultMovementValues.AxisAccelerationXY_PenDown_m_s;
			aSettings.AxisAccelerationXY_m_s = DefaultMovementValues.AxisAccelerationXY_m_s;
			aSettings.AxisAccelerationZ_m_s = DefaultMovementValues.AxisAccelerationZ_m_s;
			aSettings.MillingDepthAdjustingVelocityZ_mm_s = DefaultMovementValues.MillingDepthAdjustingVelocityZ_mm_s;
			aSettings.ToolExchangeVelocityXY_mm_s = DefaultMovementValues.ToolExchangeVelocityXY_mm_s;
			aSettings.ToolExchangeVelocityZ_mm_s = DefaultMovementValues.ToolExchangeVelocityZ_mm_s;
			initDefaultSettingsForMachine(aSettings);
		}

		/// <summary>
		/// The complete filename of the settings file.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override String getSettingsFilename()
		{
			// An empty string means no settings are loaded or no file name is known. Callers get
			// an empty string rather than null.
			if ((m_Settings != null) &&
				(String.IsNullOrEmpty(m_Settings.SettingsFile) == false))
			{
				return m_Settings.SettingsFile;
			}

			return String.Empty;
		}

		/// <summary>
		/// Message: Changing spindle motor rotation
		/// </summary>
		/// <param name="theSender"></param>
		/// <param name="theEventArgs"></param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void SpindleMotor_RotationChanged(object theSender, EventArgs theEventArgs)
		{
			// This forwards a spindle rotation change as a Movement info message for the Rotation
			// module, tagged with the Rotation sub-action code.
			this.EventsAndMessages.firePritalioControllerInfo(this, new InfoEventArgs(GALDELIO.Core.Client.IContracts.Enumerations.ID.ModuleID.Rotation, 0,
					String.Empty, GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.Movement, 2, Properties.Resources.Rotation));
		}

		#region Driver functions
		/// <summary>
		/// Get I/O bit
		/// </summary>
		/// <param name="thePortId"></param>
		/// <param name="thePortValue"></param>
		/// <returns></returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override Result GetIOPort(MotionIOConstants.DigitalPorts thePortId, out int thePortValue)
		{
			// thePortValue is set before any early return, so callers always get -1 when no port
			// was read.
			thePortValue = -1;

			// With no motion I/O driver the call fails softly with a warning instead of throwing.
			if (m_MotionIO == null)
			{
				return Result.Warning;
			} // if (m_MotionIO == null)

			// for offline simulation
			if (((SystemType == MotionIOConstants.SystemType.Hermes) ||
				(SystemType == MotionIOConstants.SystemType.NoDevice)) &&
				(ApplicationMode == GALDELIO.CPro2DBase.Machines.Enumerations.ApplicationMode.Simulation))
			{
				return Result.WarningNoPermission;
			} // for offline simulation
			
			// A NoDevice system in offline mode is blocked before this point, so the driver is
			// never asked to read from absent hardware.
			Result aResult = m_MotionIO.GetIOPort(thePortId, out thePortValue); 
			return aResult;
		}
		
		/// <summary>
		/// Set I/O bit
		/// </summary>
		/// <param name="thePortId"></param>
		/// <param name="thePortValue"></param>
		/// <returns></returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override Result SetIOPort(MotionIOConstants.DigitalPorts thePortId, int thePortValue)
		{
			// Unlike ClearError, this checks for a missing driver and returns a warning.
			if (m_MotionIO == null)
			{
				return Result.Warning;
			} // if (m_MotionIO == null)
			
			// for offline simulation
			if ((SystemType == MotionIOConstants.SystemType.Hermes) &&
				(ApplicationMode == GALDELIO.CPro2DBase.Machines.Enumerations.ApplicationMode.Simulation))
			{
				return Result.WarningNotAvailable;
			} // for offline simulation

			Result aResult = m_MotionIO.SetIOPort(thePortId, thePortValue);
			return aResult; 
		}
		#endregion Driver functions

		#region Error handling
		/// <summary>
		/// Clears the given error.
		/// </summary>
		/// <param name="theErrorCode"></param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Result ClearError(int theErrorCode)
		{
			Result aResult;

			// The device error has to be cleared first. If that fails, the startup flag, the local
			// error state and the status light are all left unchanged.
			aResult = m_MotionIO.ClearError(theErrorCode);
			if (aResult != Result.NoError)
			{
				return aResult;
			} // if (aResult != Result.NoError)

			// After a successful clear, the machine no longer needs to be switched on again before
			// startup continues.
			if (m_Startup != null)
			{
				m_Startup.HasErrorOccuredWhileInitializing = false;
			} // if (m_Startup != null)

			// The result of clearing the local error state is what gets returned.
			// HasUnclearedError is reset whatever that result is.
			aResult = CleanUpAfterError(theErrorCode);
			HasUnclearedError = false;

			// The status light is refreshed last, so it shows the state after both the device and
			// the local error have been cleared.
			m_StatusLight.UpdateStatusLight();

			return aResult;
		}
		#endregion Error handling
		#endregion Controlling of the main components and machine configuration

		#region Public members
		#region Main components
		/// <summary>
		/// Gets the axis ranges
		/// </summary>
		public Auxiliaries.AxisRangeControllers.AxisRanges AxisRanges
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return m_AxisRanges; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			protected set { m_AxisRanges = value; }
		}

		/// <summary>
		/// Gets the cover state
		/// </summary>
		public Auxiliaries.CoverSwitches.Cover Cover
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return m_Cover as Auxiliaries.CoverSwitches.Cover; }
		}

		/// <summary>
		/// Gets the pressure values
		/// </summary>
		public Auxiliaries.PressureController.Pressure Pressure
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return m_Pressure; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			protected set { m_Pressure = value; }
		}

		/// <summary>
		/// Gets the collet clamp
		/// </summary>
		public Auxiliaries.ToolClampControllers.ToolClamp Clamp
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return m_Clamp; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			protected set { m_Clamp = value; }
		}

		/// <summary>
		/// Gets the pen
		/// </summary>
		public Auxiliaries.PenController.Pen Pen
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return m_Pen; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			protected set { m_Pen = value; }
		}

		/// <summary>
		/// Gets the spindle motor
		/// </summary>
		public Auxiliaries.SpindleMotor.SpindleMotor SpindleMotor
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return m_SpindleMotor; }
		}

		/// <summary>
		/// Gets the drilling
		/// </summary>
		public Auxiliaries.Drilling Drilling
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return m_Drilling; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			protected set { m_Drilling = value; }
		}
		
		/// <summary>
		/// Gets the milling
		/// </summary>
		public Auxiliaries.Milling Milling
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return m_Milling; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			protected set { m_Milling = value; }
		}
		
		/// <summary>
		/// Gets the transactions.
		/// </summary>
		public StateControlling.TransactionHandling.Transactions Transactions
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return m_Transactor as StateControlling.TransactionHandling.Transactions; }
		}

		/// <summary>
		/// Creates new transactions class
		/// </summary>
		/// <returns></returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override Transaction2DBase createTransactions()
		{
			// The base class calls this factory, so m_Transactor is of the Pritalio transaction
			// type that the Transactions property casts to.
			return new StateControlling.TransactionHandling.Transactions(this);
		}

        /// <summary>
		/// Gets the device communicator.
		/// </summary>
		public StateControlling.Connecting.Connection Connection
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return m_Connection as StateControlling.Connecting.Connection; }
		}

		/// <summary>
		/// Gets and sets the connection checksum
		/// and the inverse checksum that is stored into the
		/// parameterdata of a layout.
		/// </summary>
		public ulong ConnectionChecksum
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return m_ConnectionChecksum;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				m_ConnectionChecksum = value;
			}
		}

		/// <summary>
		/// Gets the device initializer.
		/// </summary>
		public StateControlling.Initializing.Startup Startup
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return m_Startup as StateControlling.Initializing.Startup; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { m_Startup = value; }
		}

		/// <summary>
		/// Gets and sets the device information.
		/// </summary>
		public DeviceInfoControlling.DeviceInfo DeviceInfo
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return m_DeviceInfo; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { m_DeviceInfo = value; }
		}

		/// <summary>
		/// Gets the flash memory.
		/// </summary>
		public Auxiliaries.FlashStorage.FlashMemory FlashMemory
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return m_FlashMemory; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { m_FlashMemory = value; }
		}

		/// <summary>
		/// Gets the life time counter.
		/// </summary>
		public Auxiliaries.LifeTimeCounting.LifeTimeCounter LifeTimeCounter
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return m_LifeTimeCounter; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { m_LifeTimeCounter = value; }
		}

		/// <summary>
		/// Gets the controller of the head.
		/// </summary>
		public Auxiliaries.Head_Pritalio Head
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return m_BaseHeadController as Auxiliaries.Head_Pritalio; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { m_BaseHeadController = value; }
		}

		/// <summary>
		/// Gets the maximum material thickness for 2d devices.
		/// </summary>
		public override double MaxMaterialThickness2D_mm
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return 3.5; }
		}


		/// <summary>
        /// Gets the laser beam controller (Not laser laser beam).
		/// </summary>
		public Auxiliaries.Laser.Beam_Pritalio PritalioLaser
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return m_Laser as Auxiliaries.Laser.Beam_Pritalio; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { m_Laser = value; }
		}
		#endregion Main components

		#region Creating sub classes
		/// <summary>
		/// Creates a laser beam controlling class.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override Result initMachineComponent_LaserBeam()
		{
			// No laser object is created when the option is unavailable. A Beam_None placeholder
			// is stored instead, so m_Laser is never null after this runs.
			if (DefaultLaserAvailability == GALDELIO.Core.Client.IContracts.Enumerations.State.OptionState.NotAvailable)
			{
				m_Laser = new GALDELIO.CPro2DBase.Machines.Auxiliaries.Beam.Beam_None();
			} // if (DefaultLaserAvailability == OptionState.NotAvailable)
			else
			{
				m_Laser = new GALDELIO.Pritalio.Machines.Auxiliaries.Laser.Beam_SpectraVisionExplorer(this);
			} // else if (DefaultLaserAvailability == OptionState.NotAvailable)
			return Result.NoError;
		}

		/// <summary>
		/// Creates a scanner mirror controlling class.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override Result initMachineComponent_Scanner()
        {
            // no laser scanner specification
            m_Scanner = new CPro2DBase.Machines.Auxiliaries.Scanner.Scanner_None(this);

            return Result.NoError;
        }


        /// <summary>
        /// Creates a camera controlling class.
        /// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override Result initMachineComponent_Camera()
		{
            // The camera choice depends on the camera-with-laser option. When it is unavailable, a
            // Camera_None placeholder keeps m_Camera non-null.
            if (this.DefaultCameraAvailability == GALDELIO.Core.Client.IContracts.Enumerations.State.OptionState.NotAvailable)
            {
                this.m_Camera = new CPro2DBase.Machines.Auxiliaries.Camera.Camera_None(this);
            } // if (this.DefaultCameraAvailability == OptionState.NotAvailable)
            else
            {
                this.m_Camera = new Auxiliaries.Camera.Camera_Pritalio(this);
            } // else if (this.DefaultCameraAvailability == OptionState.NotAvailable)
            return Result.NoError;
		}
		#endregion Creating sub classes

		#region Dispenser
		/// <summary>
		/// Gets the controller of the dispenser.
		/// </summary>
		public Auxiliaries.Dispensing.Dispenser Dispenser
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return m_Dispenser; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { m_Dispenser = value; }
		}
		#endregion Dispenser

		#region Tool box
		/// <summary>
		/// Gets the controller of the tool box.
		/// </summary>
		public Auxiliaries.ToolBoxControlling.ToolBox ToolBox
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return m_ToolBox; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { m_ToolBox = value; }
		}
		#endregion Tool box

		#region Controller
		/// <summary>
		/// Gets the tool controller.
		/// </summary>
		public ToolControlling.ToolController ToolController
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return m_ToolController; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal set { m_ToolController = value; }
		}

		#endregion Controller
		#endregion Public members		
	} // PritalioController

	#endregion Controller class
} // namespace GALDELIO.Pritalio.Machines.Machine
#pragma warning restore
