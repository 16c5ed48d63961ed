using System;
using System.Collections.Generic;
using System.Drawing;
using GALDELIO.Core.Utility;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Machines.Pritalio.ToolControlling;
using GALDELIO.Machines.Pritalio.Calibration.SetUpStepController;
using GALDELIO.Machines.Pritalio.Webcam.Alignment;
using GALDELIO.Core.Utility.IO;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.CAAManager.Tools;

namespace GALDELIO.Machines.Pritalio.SettingsManagement
{
	/// <summary>
	/// contains all adjustable parameters (additionally to TLSFile and ClearanceFile) of the pritalio..
	/// </summary>	
	public class Settings
	{
		#region member definitions

		
		/// <summary>
		/// Only valid until the next backup operation. Will be overwritten with next operation.
		/// </summary>
		internal static string BackUpFileExtension = ".backup";

		/// <summary>
		/// Pritalio controller.
		/// </summary>
		private PritalioController m_Pritalio;

		/// <summary>
		/// Indicates as to whether the settings have been succesfully loaded from hard disk (file).
		/// </summary>
		private bool m_HasBeenSuccesfullyLoadedFromFile;

        /// <summary>
        /// Indicates if the settings are synchronizing.
        /// </summary>
        private bool m_IsCurrentlySynchronizing;

		/// <summary>
		/// Holds the serial number of the machine.
		/// </summary>
		private string m_SerialNumber;

		/// <summary>
		/// Material thickness.
		/// </summary>
		private double m_UnderlayPlateThickness_mm;

		/// <summary>
		/// Material thickness.
		/// </summary>
		private double m_MaterialThickness_mm;

		/// <summary>
		/// Holds whether the Vacuum table is mounted.
		/// </summary>
		private bool m_IsVacuumTableMounted;

		/// <summary>
		/// Height of the Vacuum table.
		/// </summary>
		private double m_VacuumTableHeight_mm;

		/// <summary>
		/// Height of table in level configuration.
		/// </summary>
		private double m_TableHeightLevel_mm;

		/// <summary>
		/// Height of head for free in plane movements
		/// </summary>
		private double m_FreeDriveHeight_mm;

		/// <summary>
		/// Motor z axis hub for current tool.
		/// </summary>
		private double m_CurrentToolZHub_mm;

		/// <summary>
		/// list of all setup steps that were already (successfully) executed
		/// </summary>
		private List<StepValuePair> m_ExecutedSetUpSteps;

        /// <summary>
        /// Working area of the machine with Vacuum Table.
        /// </summary>
        private Rect2D m_WorkingArea_WithVacuumTable_mm;

        /// <summary>
        /// Working area of the machine without Vacuum Table.
        /// </summary>
        private Rect2D m_WorkingArea_NoVacuumTable_mm;

		/// <summary>
		/// ReferenceHole: Must be updated from implementation RefHoleManager::Recalculate()
		/// </summary>
		private Point2D m_ReferenceHole_LastDrilled1stHole_mm;

		/// <summary>
		/// ReferenceHole: Must be updated from implementation RefHoleManager::Recalculate()
		/// </summary>
		private Point2D m_ReferenceHole_LastDrilled2ndHole_mm;

		/// <summary>
		/// For S62Pritalio only: Number of retries if there is a pkfhead mismatch after a clamp command.
		/// </summary>
		private int m_RetriesForClampOperations;

		/// <summary>
		/// for type of tool exchange from the side only.
		/// collision-free Z height for changing milling and drilling tools in tool holder magazine. Should be at least 25mm above TableHeight
		/// </summary>
		private double m_ToolMagazineChangeHeight_mm;

		/// <summary>
		/// for type of tool exchange from the side only.
		/// maximum collision-free Z height for changing milling and drilling tools in tool holder magazine. Units: absolute mm.
		/// </summary>
		private double m_ToolMagazineMaxChangeHeight_mm;

		/// <summary>
		/// Describes the possible algorithm for adjusting the milling depth automatically.
		/// </summary>
		private MillingDepthComponent m_MillingWidthAdjusterConfig;

        /// <summary>
        /// defines how to exchange tools: from the side or from the top
        /// </summary>
        private ToolHolderMagazine m_ToolHolderMagazine;

		/// <summary>
		/// Additional Z hub for picking and dropping tools from the top.
		/// </summary>
		private double m_ToolExchangeDropAdditionalHeight;   

        /// <summary>
        /// Additional Z hub for picking and dropping tools from the top.
        /// </summary>
        private double m_ToolExchangeAdditionalDownward_mm;

        /// <summary>
        /// Only used in case that we have FLTFROMSIDE, also called TFL (=tool from the left)
        /// </summary>
        private bool m_ToolExchange_UseAdjustmentForLongTools;

        /// <summary>
        /// Offset for picking up tools in case they could get jammed (only used in case of FROMSIDE);
        /// </summary>
        private double m_ToolExchangePickUpOffsetForDrillingTools_mm;

        /// <summary>
        /// Extra PickUpOffset for holding tool for permanent RefHole
        /// </summary>
        private double m_ToolExchangePickUpOffsetForRefHole_mm;

		/// <summary>
		/// Only used in case that we have FLTFROMSIDE. This parameter is sent to the machine and used in case (TLS) that we adjust the tool afterwards at the adjustment ramp.
		/// </summary>
		private double m_ToolExchangeWithAdjustment_PickUpOffsetForDrillingTools_mm;

        /// <summary>
        /// Offset for picking up tools for permanent Ref hole tools in case they could get jammed (only used in case of FROMSIDE);
        /// </summary>
        private double m_ToolExchangeWithAdjustment_PickUpOffsetForRefHoleTools_mm;

        /// <summary>
        /// File path for the TLS file on disk.
        /// </summary>
        private string m_TLSFile;

		/// <summary>
		/// File path for settings.xml
		/// </summary>
		private string m_SettingsFile;

        /// <summary>
        /// File path for the milling depth adjusting configuration file on disk.
        /// </summary>
        private string m_MillingDepthAdjusterFile;

        /// <summary>
        /// Home position of the Pritalio with Vacuum Table mounted.
        /// </summary>
        private Point3D m_HomePosition_WithVacuumTable_mm;

        /// <summary>
        /// Home position of the Pritalio with no Vacuum Table mounted.
        /// </summary>
        private Point3D m_HomePosition_NoVacuumTable_mm;

        /// <summary>
        /// Position where to go on pause.
        /// </summary>
        private Point3D m_PausePosition_mm;

	    /// <summary>
        /// Position of device which should be used for tool exchange
	    /// </summary>
        private Point3D m_ToolExchangeManualPosition_mm;

		/// <summary>
		/// StoreDefaultMotorRotation for milling.
		/// </summary>
		private Int64 m_DefaultMotorRotationMill_rpm;

		/// <summary>
		/// StoreDefaultMotorRotation for drilling
		/// </summary>
		private Int64 m_DefaultMotorRotationDrill_rpm;

		/// <summary>
		/// file path of the calibration file on disk
		/// </summary>
		private String m_CalibrationFile;

		/// <summary>
		/// Unique string that is read from calibration file and compared to ExpectedCalibrationKey/>
		/// </summary>
		private string m_CalibrationKey;

		/// <summary>
		/// The expected/calibrated key is used to check calibration file
		/// </summary>
		private string m_Calibration_ExpectedKey;

		/// <summary>
		/// read state of the calibration file, for detailed description see enum type
		/// </summary>
		private CalibrationReadState m_CalibrationRead;

		/// <summary>
		/// Indicates whether the system should use calibration from file or calibrate machine with camera.
		/// </summary>
        private bool m_UseCalibrationFromFile;

		/// <summary>
		/// window location on desktop (x and y are the coordinates of the top-left-corner)
		/// </summary>
		private Point m_CameraWindowLocation;

        /// <summary>
        /// attribute object for read/write calibration settings (offset, camera settings, etc)
        /// </summary>
        private PritalioSettings_Calibration m_Calibration;

        /// <summary>
        /// Attribute object that holds different settings for the camera.
        /// </summary>
        private PritalioSettings_Camera m_Camera;

        /// <summary>
        /// upload variables independent from machine in order to save time.
        /// </summary>
        private PritalioSettings_MachineSynchronization m_MachineSynchronization;

        /// <summary>
        /// Attribute object in order to treat dispenser movements optimally, note that most of the values are independent from the machine.
        /// </summary>
        private PritalioSettings_Dispenser m_DispenserSettings;

        /// <summary>
        /// Attribute object in oder to treat tool exchange correctly. Most values are independent from the machine
        /// </summary>
        private PritalioSettings_ToolExchange m_ToolExchangeSettings;

		/// <summary>
		/// size of camera window on desktop
		/// </summary>
		private Size m_CameraWindowSize;

        /// <summary>
        /// ConnectionInfo: COM || IP
        /// </summary>
        private ConnectionDescription m_ConnectionInfo;

        /// <summary>
        /// Used to determine whether to wait forever etc.
        /// </summary>
        private int m_CommandTimeout_ms;

		/// <summary>
		/// Memory address from which the tool state is read.
		/// </summary>
		private int m_MemoryAddressForToolState;

        /// <summary>
        /// if set then a string will be sent to the machine after initialization sequence
        /// </summary>
        private string m_InitString;

        /// <summary>
        /// mounted or not
        /// </summary>
        private TripleState m_IsDepthLimiterMounted;        

        /// <summary>
        /// cubic box in X, Y and Z [mm], cutting tool cannot move with its center outside this frame
        /// </summary>
        private Rect3D m_SoftFrame_mm;

        /// <summary>
        /// recomposed parameter describing velocity for machine jump movements (without drilling or milling moves)
        /// note: for movements between glue and the surface, m_TrajectoryVelocity_PenDown will be used
        /// </summary>
        private double m_JumpSpeedXY_mm_s;

        /// <summary>
        /// Velocity for type of tool exchange from the side only.
        /// </summary>
        private double m_ToolExchangeVelocityXY_mm_s;
        
        /// <summary>
        /// Velocity for type of tool exchange from the side only.
        /// </summary>
        private double m_ToolExchangeVelocityZ_mm_s;

		/// <summary>
		/// Velocity while adjusting the milling depth.
		/// </summary>
		private double m_MillingDepthAdjustingVelocityZ_mm_s;

		/// <summary>
		/// CalculateFreeDriveTimeAxisAccelerationXY-g of mill axes
		/// </summary>
		private double m_AxisAccelerationXY_m_s;

		/// <summary>
		/// for some pritalios (eg SMCU4) there exists another parameter set for pendown,
		/// since with bigger velocities (up to 350mm/s) this allows faster movements.
		/// </summary>
		private double m_AxisAccelerationPenDownXY_m_s;

		/// <summary>
		/// CalculateFreeDriveTimeAxisAccelerationXY-g of mill axes
		/// </summary>
		private double m_AxisAccelerationZ_m_s;

        /// <summary>
        /// maximum acceleration for trajectory movments in xy
        /// </summary>
        private double m_MaxAxisAccelerationXY_m_s;

        /// <summary>
        /// maximum acceleration for trajectory movments in z
        /// </summary>
        private double m_MaxAxisAccelerationZ_m_s;

        /// <summary>
        /// [0]->actual; [1]->min; [2]->avg; [3]->max[0]->actual
        /// </summary>
        private double[] m_MillingTimes;

        /// <summary>
        /// [0]->actual; [1]->min; [2]->avg; [3]->max[0]->actual
        /// </summary>
        private double[] m_DrillingTimes;

		/// <summary>
		/// recomposed parameter describing velocity for machine jump movements (without drilling or milling moves)
		/// note: for movements between glue and the surface, m_TrajectoryVelocity_PenDown will be used
		/// </summary>
		private double m_JumpSpeedZ_mm_s;

		/// <summary>
		/// Attribute variable that represents the scaled resolution of the device.
		/// </summary>
		private Point3D m_ScaledResolution_mm;

		/// <summary>
		/// maximum rpm for actucont (read from machine with TransferToPc() )
		/// </summary>
		private Int64 m_MaxRotation_rpm;

		/// <summary>
		/// attribute variable that holds whether the system should use the pneumatic ports (for pritalios that support this)
		/// </summary>
		private bool m_UsePneumaticPressure;

        /// <summary>
        /// Attribute object for customized warm-up settings for spindle
        /// </summary>
        private PritalioSettings_WarmUpInfo  m_WarmUpInfo;

        /// <summary>
        /// Backlash describes how much empty stepping has to be spent if the axis changes its movement direction.
        /// </summary>
        private double m_BacklashX_mm;

        /// <summary>
        /// Backlash describes how much empty stepping has to be spent if the axis changes its movement direction.
        /// </summary>
        private double m_BacklashY_mm;

        /// <summary>
        /// Backlash describes how much empty stepping has to be spent if the axis changes its movement direction.
        /// </summary>
        private double m_BacklashZ_mm;

		/// <summary>
		/// attribute variable with the default motor rotation for current tool.
        /// Bit31-24: Index, Bit 23-0: RPM value
        /// note: invalid value is -1,
        /// valid entries are -i*2^24 + rpm, with: i=(0..15); rpm=(0..2^24[=16777216])
		/// </summary>       
		private Int64 m_DefaultRotationForCurrentTool_rpm;

		/// <summary>
		/// pendown velocity, that is chosen in order to write conductors/conductor pads
		/// </summary>
		private double m_PenDownVelocity_mm;

        /// <summary>
        /// velocity for trajectory pendown movements
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.Category("Tool Dependant Settings")]
        private double m_TrajectoryVelocity_PenDown_mm_s;

        /// <summary>
        /// camera offset (only used if near focus camera is mounted to perform such targeting as LS drilling
        /// </summary>
        private Point2D m_CameraOffset_mm;

        /// <summary>
        /// vertical offset for the camera in order to bring the surface in focus.
        /// </summary>
        private double m_CameraOffsetZ_mm;

		/// <summary>
		/// camera illumination uint8_t in [%], -1 is reset
		/// </summary>
		private double m_CameraLastUsedLightValue_Percent;

		/// <summary>
		/// camera focus height. Normally, this is the distance between the target to the lens.
		/// </summary>
		private double m_CameraFocusDistanceToSurface_mm;

		/// <summary>
		/// units[ms]: duration of dispense pulse
		/// </summary>
		private double m_DispenseTime_ms;

		/// <summary>
		/// units[ms]: duration of dispense stop pulse (oval front geometry)
		/// </summary>
		private double m_DispenseStopTime_ms;

		/// <summary>
		/// time in [ms] that wait before lifting up the dispense head. Normally in the order of 0 .. 200 ms
		/// </summary>
		private double m_DispenseWaitTimeBeforePenUp_ms;

		/// <summary>
		/// This class describes the LifeTime data tacking for most of the critical components, but mainly for the spindle.
		/// describes the current usage of the spindle length , used for the life of cycle count
		/// deals with the short term counting for the predictive maintenance
		/// </summary>
		private GALDELIO.Machines.Pritalio.Auxiliaries.LifeTimeCounting.LifeTimeCountingData m_LifeTimeData;

		/// <summary>
		/// max time that the vacuum table is activated
		/// </summary>
		private double m_VacuumTable_SoftSwitchOffTime_s;

		/// <summary>
		/// time in seconds, max value that the [SMCU4] vacuum is turned ON, after this time the vacuum table goes OFF
		/// </summary>
		private Int32 m_MaxVacuumTime_s;

		/// <summary>
		/// Holds attribute settings for the material.
		/// </summary>
        private PritalioSettings_Material m_MaterialSettings;

		#endregion member definitions 

		#region member properties

		/// <summary>
		/// Attribute via which the Pritalio may be accessed.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public PritalioController Pritalio 
		{ 
			get
			{
				return m_Pritalio; 
			}
			set 
			{ 
				m_Pritalio = value;
				DispenserSettings.Pritalio = m_Pritalio; 
                MaterialSettings.Pritalio = m_Pritalio;
                ToolExchangeSettings.Pritalio = m_Pritalio;
			} 
		}


		#endregion member properties

		/// <summary>
		/// Default CTOR.
		/// </summary>
		public Settings()
		{
			m_Pritalio = null;
			initMemberVariables();
		}


		/// <summary>
		/// CTOR.
		/// </summary>
		/// <param name="thePritalio">pritalio object</param>
		public Settings (PritalioController thePritalio)
		{
			Pritalio = thePritalio;
			initMemberVariables();
		}

		#region member access methods

		/// <summary>
		/// Returns the success state of the loading from hard disk (file)
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public bool HasBeenSuccesfullyLoadedFromFile
		{
			get { return m_HasBeenSuccesfullyLoadedFromFile;}
			internal set { m_HasBeenSuccesfullyLoadedFromFile = value; }
		}

		#endregion member access methods

		/// <summary>
		/// Initializes all member variables.
		/// Attention! This initialization routine has to be called before!! SetDefaultWorkingArea().
		/// </summary> 
		private void initMemberVariables()
		{
            // Sub-objects are created before anything else so that later code and the lazy getters
            // always find them present; the dispenser is bound to whatever controller m_Pritalio
            // holds at this moment, which is null for the default constructor.
            m_Camera = new PritalioSettings_Camera();
            m_Calibration = new PritalioSettings_Calibration();
            m_DispenserSettings = new PritalioSettings_Dispenser(m_Pritalio);

			m_SoftFrame_mm = new Rect3D();

			m_TLSFile = String.Empty;
			// The settings file always sits beside the executable, whatever the current working
			// directory is.
			m_SettingsFile = System.Windows.Forms.Application.StartupPath + "\\Settings.xml";
            m_MillingDepthAdjusterFile = "MillingDepthAdjusterConfig.xml";

			// Working area defaults for planslider and T23Pritalio.
            // Both Vacuum Table case & no Vacuum Table do have a 
            // default working area.
			m_WorkingArea_WithVacuumTable_mm = new Rect2D(-1, -1, -1, -1);
            // Both areas start with every bound at -1, so WorkingArea_mm falls back to the soft
            // frame, and ShouldSerializeWorkingArea_* keeps them out of the XML until real
            // positive values are set.
            m_WorkingArea_NoVacuumTable_mm = new Rect2D(-1, -1, -1, -1);

			// Home position defaults for planslder and T23Pritalio 
            // with and without Vacuum Table.
            m_HomePosition_NoVacuumTable_mm = new Point3D(0, 0, 0);
            m_HomePosition_WithVacuumTable_mm = new Point3D(0, 0, 0);
            m_PausePosition_mm = new Point3D(0, 0, 0);
            m_ToolExchangeManualPosition_mm = new Point3D(0, 0, 0);
            
            m_ToolExchangeDropAdditionalHeight = 13D;
            m_ToolExchangeAdditionalDownward_mm = 0D;

            m_ToolExchangePickUpOffsetForDrillingTools_mm = 0D;
            m_ToolExchangePickUpOffsetForRefHole_mm = 0D;

            m_ToolExchangeWithAdjustment_PickUpOffsetForDrillingTools_mm = 0D;
            // This is the only pick-up offset with a non-zero default; DeepCopy carries it over
            // like the others.
            m_ToolExchangeWithAdjustment_PickUpOffsetForRefHoleTools_mm = -2.5D;

            m_ToolExchange_UseAdjustmentForLongTools = false;

            m_ToolMagazineChangeHeight_mm = 45D;
            m_ToolMagazineMaxChangeHeight_mm = 50D;

			// Defaults for motor rotation.
			m_DefaultMotorRotationMill_rpm = 45000;
			m_DefaultMotorRotationDrill_rpm = 45000;
			// defaults for the com port connection.
			m_ConnectionInfo = new ConnectionDescription(GALDELIO.Machines.Pritalio.Common.ConnectionType.COM);            
            // A negative timeout is kept as it stands; CommandTimeout_ms is always written to XML,
            // so this value reaches the file unchanged unless someone sets it.
            m_CommandTimeout_ms = -12;
			m_InitString = String.Empty;

            // -1 means no tool state is read, and ShouldSerializeMemoryAddressForToolState leaves
            // it out of the file.
            m_MemoryAddressForToolState = -1;
            
			// defaults for actu axis in milling mode.
			m_DrillingTimes = new double[4] { -1, 0, 0, 0 };
			m_MillingTimes = new double[4] { -1, 0, 0, 0 };
			// Jump speeds start positive, so the getters only query the machine after a load or
			// copy has stored zero or less.
			m_JumpSpeedXY_mm_s = 110;
			m_JumpSpeedZ_mm_s = 40;
            m_TrajectoryVelocity_PenDown_mm_s = 0;
			// Accelerations of -1 mean unknown; the getters read them from the machine on demand,
			// and a max acceleration of -1 turns off clamping in the setters.
			m_AxisAccelerationXY_m_s=-1;
			m_AxisAccelerationPenDownXY_m_s=-1;
			m_AxisAccelerationZ_m_s=-1;
            m_MaxAxisAccelerationXY_m_s = -1;
            m_MaxAxisAccelerationZ_m_s = -1;
			// Together with the 5000 rpm margin in the default rotation getters, this caps the
			// default mill and drill speeds at 57000 rpm.
			m_MaxRotation_rpm = 62000;
			m_UsePneumaticPressure = false;
            m_IsCurrentlySynchronizing = false;
            m_RetriesForClampOperations = 3;
            m_VacuumTable_SoftSwitchOffTime_s = 900.0D;
            // -1 can only be set here, because the MaxVacuumTime_s setter ignores negative values.
            m_MaxVacuumTime_s = -1;
            // A negative pen-down velocity makes the getter read it from the connected machine.
            m_PenDownVelocity_mm = -1;

            m_ToolExchangeVelocityXY_mm_s = -1;
            m_ToolExchangeVelocityZ_mm_s = -1;
            m_MillingDepthAdjustingVelocityZ_mm_s = -1;

            m_BacklashX_mm = -1;
            m_BacklashY_mm = -1;
            m_BacklashZ_mm = -1;
			// defaults for calibration settings.

			m_UseCalibrationFromFile = false;
			m_CalibrationFile = String.Empty;
			m_CalibrationRead = CalibrationReadState.Unknown;
			m_CalibrationKey = String.Empty;
			m_Calibration_ExpectedKey = String.Empty;

			// defaults for camera window settings.
			m_CameraWindowLocation = new Point(0, 0);
			m_CameraWindowSize = new Size(0, 0);

			// default for hub in z axismto be added to the tool specific z-hub-value
			m_CurrentToolZHub_mm = 0;
			m_FreeDriveHeight_mm = 5.0; //default is 5mm
            m_TableHeightLevel_mm = 0.0;

			// default for mounted vacuum table
			m_IsVacuumTableMounted = false;
            m_VacuumTableHeight_mm = 14.5;

			// default for material thickness
			m_MaterialThickness_mm = 5;
			m_UnderlayPlateThickness_mm = 2.0;

            // The Z default of -500 lies below the -100 limit in ShouldSerializeCameraOffsetZ_mm,
            // so an untouched offset is never written.
            m_CameraOffset_mm = new Point2D(0.0, -40.0); //lateral offset for machines with zusatz camera for near-auge vision (no doc)
            m_CameraOffsetZ_mm = -500.0; //vertical offset in case of zusatz camera (no doc)
            // Negative values mean not defined, and ShouldSerializeCameraFocusDistanceToSurface_mm
            // skips them.
            m_CameraFocusDistanceToSurface_mm = -1;
			m_CameraLastUsedLightValue_Percent = -1;

            m_MachineSynchronization = new PritalioSettings_MachineSynchronization();
            m_WarmUpInfo = new PritalioSettings_WarmUpInfo();

            m_SerialNumber = "Unknown";
            
            m_DefaultRotationForCurrentTool_rpm = -1;

            m_DispenseStopTime_ms = 0.0;
            m_DispenseTime_ms     = -1.0;
			m_DispenseWaitTimeBeforePenUp_ms = 100.0;

            m_ExecutedSetUpSteps = new List<StepValuePair>();

			// Negative coordinates fail AreAllValuesPositive, so unset reference holes report not
			// specified and are not stored.
			m_ReferenceHole_LastDrilled1stHole_mm = new Point2D(-1, -1);
			m_ReferenceHole_LastDrilled2ndHole_mm = new Point2D(-1, -1);
			m_HasBeenSuccesfullyLoadedFromFile = false;
            // Magazine and milling depth config stay null until loaded; their ShouldSerialize
            // methods skip them while null or empty.
            m_ToolHolderMagazine = null;
            m_MillingWidthAdjusterConfig = null;
            m_LifeTimeData = new GALDELIO.Machines.Pritalio.Auxiliaries.LifeTimeCounting.LifeTimeCountingData();
            m_IsDepthLimiterMounted = TripleState.NotDefined;
		}

        /// <summary>
        /// Copies theInput to theOutput. This class uses this special deep copy method instead of [Serializable] interface for
        /// increased readability and compatibility.
        /// </summary>
        /// <param name="theInput"></param>
        /// <param name="theOutput"></param>
        public static void DeepCopy(Settings theInput, Settings theOutput)
        {
            // A controller already attached to the target is kept; only an unbound target takes
            // over the source's controller.
            if (theOutput.Pritalio == null)
            {
                theOutput.Pritalio = theInput.Pritalio;
            }

            // The getter is used for the file paths, so a null path in the source still copies as
            // a string.
            theOutput.m_SettingsFile = theInput.SettingsFile;

            // deep copy only: planar soft limit
            if (theInput.m_SoftFrame_mm != null)
            {
                // Null in the source propagates as null; the SoftFrame_mm getter then recreates a
                // default frame on access.
                theOutput.m_SoftFrame_mm = theInput.m_SoftFrame_mm.DeepCopy3D();
            }
            else
            {
                theOutput.m_SoftFrame_mm = null;
            }

            // deep copy only: TLS file.
            theOutput.m_TLSFile = theInput.TLSFile;
            theOutput.m_MillingDepthAdjusterFile = theInput.m_MillingDepthAdjusterFile;

			// deep copy only: home with vacuum
            if (theInput.m_HomePosition_WithVacuumTable_mm != null)
            {
                theOutput.m_HomePosition_WithVacuumTable_mm = (Point3D)theInput.m_HomePosition_WithVacuumTable_mm.DeepCopy();
            }
            else
            {
                theOutput.m_HomePosition_WithVacuumTable_mm = null;
            }
            
			// deep copy only: home without vacuum
            if (theInput.m_HomePosition_NoVacuumTable_mm != null)
            {
                theOutput.m_HomePosition_NoVacuumTable_mm = (Point3D)theInput.m_HomePosition_NoVacuumTable_mm.DeepCopy();
            }
            else
            {
                theOutput.m_HomePosition_NoVacuumTable_mm = null;
            }

			// deep copy only: pause position
            if (theInput.m_PausePosition_mm != null)
            {
                theOutput.m_PausePosition_mm = (Point3D)theInput.m_PausePosition_mm.DeepCopy();
            }
            else
            {
                theOutput.m_PausePosition_mm = null;
            }

            if (theInput.m_ToolExchangeManualPosition_mm != null)
            {
                theOutput.m_ToolExchangeManualPosition_mm = (Point3D)theInput.m_ToolExchangeManualPosition_mm.DeepCopy();
            }
            else
            {
                theOutput.m_ToolExchangeManualPosition_mm = null;
            }

			// deep copy only: scaled resolution
			if (theInput.m_ScaledResolution_mm != null)
			{
				theOutput.m_ScaledResolution_mm = (Point3D)theInput.m_ScaledResolution_mm.DeepCopy();
			}
			else
			{
				theOutput.m_ScaledResolution_mm = null;
			}
                        
            //shallow copies

            theOutput.m_IsDepthLimiterMounted=theInput.m_IsDepthLimiterMounted;

			// These two calls have no null branch, unlike the positions above, so the source
			// working areas have to be non-null.
			theOutput.m_WorkingArea_NoVacuumTable_mm = theInput.m_WorkingArea_NoVacuumTable_mm.DeepCopy();
			theOutput.m_WorkingArea_WithVacuumTable_mm = theInput.m_WorkingArea_WithVacuumTable_mm.DeepCopy();

            theOutput.m_ToolExchangeAdditionalDownward_mm = theInput.m_ToolExchangeAdditionalDownward_mm;
            theOutput.m_ToolExchangePickUpOffsetForDrillingTools_mm = theInput.m_ToolExchangePickUpOffsetForDrillingTools_mm;

            theOutput.m_ToolExchangeWithAdjustment_PickUpOffsetForDrillingTools_mm = theInput.m_ToolExchangeWithAdjustment_PickUpOffsetForDrillingTools_mm;
            theOutput.m_ToolExchangeWithAdjustment_PickUpOffsetForRefHoleTools_mm = theInput.m_ToolExchangeWithAdjustment_PickUpOffsetForRefHoleTools_mm;
            theOutput.m_ToolExchange_UseAdjustmentForLongTools = theInput.m_ToolExchange_UseAdjustmentForLongTools;
            theOutput.m_ToolExchangePickUpOffsetForRefHole_mm = theInput.m_ToolExchangePickUpOffsetForRefHole_mm;
            theOutput.m_ToolExchangeDropAdditionalHeight = theInput.m_ToolExchangeDropAdditionalHeight;
			theOutput.m_ToolMagazineChangeHeight_mm = theInput.m_ToolMagazineChangeHeight_mm;
            theOutput.m_ToolMagazineMaxChangeHeight_mm = theInput.m_ToolMagazineMaxChangeHeight_mm;

            theOutput.m_DefaultMotorRotationDrill_rpm = theInput.m_DefaultMotorRotationDrill_rpm;
            theOutput.m_DefaultMotorRotationMill_rpm = theInput.m_DefaultMotorRotationMill_rpm;
            theOutput.m_ConnectionInfo = theInput.m_ConnectionInfo;
            theOutput.m_CommandTimeout_ms = theInput.m_CommandTimeout_ms;
			theOutput.m_MemoryAddressForToolState = theInput.m_MemoryAddressForToolState;
            theOutput.m_InitString = theInput.m_InitString;

            theOutput.m_SerialNumber = theInput.m_SerialNumber;
            theOutput.m_CameraFocusDistanceToSurface_mm = theInput.m_CameraFocusDistanceToSurface_mm;

            // The camera offset is assigned by reference, not passed through DeepCopy.
            theOutput.m_CameraOffset_mm = theInput.m_CameraOffset_mm;
            theOutput.m_CameraOffsetZ_mm = theInput.m_CameraOffsetZ_mm;
			theOutput.m_CameraLastUsedLightValue_Percent = theInput.m_CameraLastUsedLightValue_Percent;

            theOutput.m_DispenseStopTime_ms = theInput.m_DispenseStopTime_ms;
            theOutput.m_DispenseTime_ms = theInput.m_DispenseTime_ms;
			theOutput.m_DispenseWaitTimeBeforePenUp_ms = theInput.m_DispenseWaitTimeBeforePenUp_ms;

            // copy arrays
            if (theInput.m_MillingTimes != null && theInput.m_MillingTimes.Length > 0)
            {
                // The copy gets its own array so later edits of one instance's times do not show
                // in the other; an empty or null source array becomes null.
                theOutput.m_MillingTimes = (double[])Array.CreateInstance(typeof(double), theInput.m_MillingTimes.Length);
                theInput.m_MillingTimes.CopyTo(theOutput.m_MillingTimes, 0);
            }
            else
            {
                theOutput.m_MillingTimes = null;
            }

            if (theInput.m_DrillingTimes != null && theInput.m_DrillingTimes.Length > 0)
			{
				theOutput.m_DrillingTimes = (double[])Array.CreateInstance(typeof(double), theInput.m_DrillingTimes.Length);
				theInput.m_DrillingTimes.CopyTo(theOutput.m_DrillingTimes, 0);
			}
			else
			{
				theOutput.m_DrillingTimes = null;
			}

			theOutput.m_VacuumTable_SoftSwitchOffTime_s = theInput.m_VacuumTable_SoftSwitchOffTime_s;
			theOutput.m_MaxRotation_rpm = theInput.m_MaxRotation_rpm;
			theOutput.m_UsePneumaticPressure = theInput.m_UsePneumaticPressure;
			theOutput.m_MaxVacuumTime_s = theInput.m_MaxVacuumTime_s;

			// The nested DeepCopy methods take the target's existing object by ref, so whatever
			// they hand back, a reused or a new instance, is stored back into the target.
			GALDELIO.Machines.Pritalio.Auxiliaries.LifeTimeCounting.LifeTimeCountingData lifetimeDataNew = theOutput.m_LifeTimeData;
			GALDELIO.Machines.Pritalio.Auxiliaries.LifeTimeCounting.LifeTimeCountingData.DeepCopy(theInput.m_LifeTimeData, ref lifetimeDataNew);
			theOutput.m_LifeTimeData = lifetimeDataNew;

			theOutput.m_PenDownVelocity_mm = theInput.m_PenDownVelocity_mm;
            theOutput.m_CalibrationFile = theInput.m_CalibrationFile;
			theOutput.m_CalibrationRead = theInput.m_CalibrationRead;
            theOutput.m_CalibrationKey = theInput.m_CalibrationKey;
            theOutput.m_UseCalibrationFromFile = theInput.m_UseCalibrationFromFile;
			theOutput.m_Calibration_ExpectedKey = theInput.m_Calibration_ExpectedKey;
			theOutput.m_CameraWindowLocation = theInput.m_CameraWindowLocation;
			theOutput.m_CameraWindowSize = theInput.m_CameraWindowSize;

            PritalioSettings_Camera newCamera = theOutput.m_Camera;
            PritalioSettings_Camera.DeepCopy(theInput.m_Camera, ref newCamera);
            theOutput.m_Camera = newCamera;

            PritalioSettings_Dispenser newDispenser = theOutput.m_DispenserSettings;
            PritalioSettings_Dispenser.DeepCopy(theInput.m_DispenserSettings, ref newDispenser);
            theOutput.m_DispenserSettings = newDispenser;

            PritalioSettings_ToolExchange newToolExchange = theOutput.m_ToolExchangeSettings;
            PritalioSettings_ToolExchange.DeepCopy(theInput.m_ToolExchangeSettings, ref newToolExchange);
            theOutput.m_ToolExchangeSettings = newToolExchange;

			PritalioSettings_Material newMaterial = theOutput.m_MaterialSettings;
            PritalioSettings_Material.DeepCopy(theInput.m_MaterialSettings, ref newMaterial);
            theOutput.m_MaterialSettings = newMaterial;

            PritalioSettings_Calibration newCalibration = theOutput.Calibration;
            PritalioSettings_Calibration.DeepCopy(theInput.m_Calibration, ref newCalibration);
            theOutput.m_Calibration = newCalibration;

            PritalioSettings_MachineSynchronization newMachineSync = theOutput.m_MachineSynchronization;
            PritalioSettings_MachineSynchronization.DeepCopy(theInput.m_MachineSynchronization, ref  newMachineSync);
            theOutput.m_MachineSynchronization = newMachineSync;

            PritalioSettings_WarmUpInfo warmUpInfNew = theOutput.m_WarmUpInfo;
            PritalioSettings_WarmUpInfo.DeepCopy(theInput.m_WarmUpInfo, ref warmUpInfNew);
            theOutput.m_WarmUpInfo = warmUpInfNew;

			theOutput.m_CurrentToolZHub_mm=theInput.m_CurrentToolZHub_mm;
			theOutput.m_FreeDriveHeight_mm=theInput.m_FreeDriveHeight_mm;
            theOutput.m_TableHeightLevel_mm = theInput.m_TableHeightLevel_mm;
            theOutput.m_IsVacuumTableMounted = theInput.m_IsVacuumTableMounted;
            theOutput.m_VacuumTableHeight_mm = theInput.m_VacuumTableHeight_mm;
            
            theOutput.m_MaterialThickness_mm = theInput.m_MaterialThickness_mm;
			theOutput.m_UnderlayPlateThickness_mm = theInput.m_UnderlayPlateThickness_mm;
            theOutput.m_DefaultRotationForCurrentTool_rpm = theInput.m_DefaultRotationForCurrentTool_rpm;
            // The list of executed steps is the same instance in source and target, so adding a
            // step to one shows in both.
            theOutput.m_ExecutedSetUpSteps = theInput.m_ExecutedSetUpSteps;
			
			// Movement values are copied as raw fields, so no machine read is triggered during the
			// copy.
			deepCopyMovementValues(theInput, theOutput);

            theOutput.m_HasBeenSuccesfullyLoadedFromFile = theInput.m_HasBeenSuccesfullyLoadedFromFile;
			// Reference hole points are assigned by reference, not duplicated.
			theOutput.m_ReferenceHole_LastDrilled1stHole_mm = theInput.m_ReferenceHole_LastDrilled1stHole_mm;
			theOutput.m_ReferenceHole_LastDrilled2ndHole_mm = theInput.m_ReferenceHole_LastDrilled2ndHole_mm;

            ToolHolderMagazine newMag;
            // The out parameter means the target always gets whatever DeepCopy produces, including
            // null for a null source.
            ToolHolderMagazine.DeepCopy(theInput.m_ToolHolderMagazine, out newMag);
            theOutput.m_ToolHolderMagazine =  newMag;

            MillingDepthComponent newMDConfig;
            MillingDepthComponent.DeepCopy(theInput.m_MillingWidthAdjusterConfig, out newMDConfig);
            theOutput.m_MillingWidthAdjusterConfig = newMDConfig;
        }

		/// <summary>
		/// recomposed parameter describing velocity for machine jump movements (without drilling or milling moves)
		/// note: for movements between glue and the surface, m_TrajectoryVelocity_PenDown will be used
		/// </summary>
		private static void deepCopyMovementValues ( Settings theInput, Settings theOutput )
		{
			theOutput.m_JumpSpeedXY_mm_s = theInput.m_JumpSpeedXY_mm_s;
			theOutput.m_JumpSpeedZ_mm_s = theInput.m_JumpSpeedZ_mm_s;
			theOutput.m_TrajectoryVelocity_PenDown_mm_s = theInput.m_TrajectoryVelocity_PenDown_mm_s;

			theOutput.m_MaxAxisAccelerationXY_m_s = theInput.m_MaxAxisAccelerationXY_m_s;
			theOutput.m_MaxAxisAccelerationZ_m_s = theInput.m_MaxAxisAccelerationZ_m_s;

			theOutput.m_AxisAccelerationZ_m_s = theInput.m_AxisAccelerationZ_m_s;
			theOutput.m_AxisAccelerationXY_m_s = theInput.m_AxisAccelerationXY_m_s;
			theOutput.m_AxisAccelerationPenDownXY_m_s = theInput.m_AxisAccelerationPenDownXY_m_s;

            theOutput.m_ToolExchangeVelocityXY_mm_s = theInput.m_ToolExchangeVelocityXY_mm_s;
            theOutput.m_ToolExchangeVelocityZ_mm_s = theInput.m_ToolExchangeVelocityZ_mm_s;
			theOutput.m_MillingDepthAdjustingVelocityZ_mm_s = theInput.m_MillingDepthAdjustingVelocityZ_mm_s;

            theOutput.m_BacklashX_mm = theInput.m_BacklashX_mm;
            theOutput.m_BacklashY_mm = theInput.m_BacklashY_mm;
            theOutput.m_BacklashZ_mm = theInput.m_BacklashZ_mm;
		}

		/// <summary>
		/// Saves the settings.
		/// </summary>
		/// <returns>Result of the save operation.</returns>
		public GALDELIO.Core.Client.IContracts.Enumerations.Result SaveSettings()
		{
			return SettingsReaderWriter.SaveSettings(this);
		}

        /// <summary>
        /// Returns whether the properties are currently sychronizing. if so, no synchronisation call gets thrown.
        /// </summary>
        [System.ComponentModel.Browsable(false), System.Xml.Serialization.XmlIgnore]
        public bool IsCurrentlySynchronizing
        {
            get { return m_IsCurrentlySynchronizing; }
            set { m_IsCurrentlySynchronizing = value; }
        }

        /// <summary>
        /// Checks whether it is ok to execute a GET-value command to read setting from device.
        /// </summary>
        /// <returns></returns>
        private bool isSettingsReadable()
        {
            // No reads are made while unbound, disconnected, or while a synchronization is
            // running, so getters cannot start device traffic in the middle of a sync.
            if (m_Pritalio == null || m_IsCurrentlySynchronizing || !m_Pritalio.IsConnected)
            {
                return false;
            }

            // MotionIO access is wrapped because the accessor itself may throw; any exception
            // counts as not readable rather than propagating into a property getter.
            try
            {
                if (m_Pritalio.MotionIO == null)
                {
                    return false;
                }
            }
            catch (System.Exception)
            {
                // == accessor error
                return false;
            }

            return true;
        }

		#region properties

		/// <summary>
		/// Gets or sets the serial number -    "Unknown" if it is not able to read from the device.
		/// </summary>
        [System.ComponentModel.ReadOnly(true)]
		public String SerialNumber
		{
			get
			{
                return m_SerialNumber;
			}
			set
			{
                m_SerialNumber = value;
			}
		}



		/// <summary>
		/// XML [De-]Serialization-Method. Reads and Writes "MachineSynchronization.LastReadChecksum" into/from this instance.
		/// </summary>
		[System.Xml.Serialization.XmlElement("LastReadChecksum"), System.ComponentModel.Browsable(false)]
		public ulong LastReadChecksumForXmlSerializer
		{
			get
			{
                // The getter and setter create the synchronization object on demand, so XML
                // deserialization works even if it was cleared.
                if (m_MachineSynchronization == null)
                {
                    m_MachineSynchronization = new PritalioSettings_MachineSynchronization();
                }

                return m_MachineSynchronization.LastReadChecksum;
			}
			set
			{
                if (m_MachineSynchronization == null)
                {
                    m_MachineSynchronization = new PritalioSettings_MachineSynchronization();
                }

                // A checksum loaded from an older file is stored with an empty version string; the
                // version read is cleared as well.
                m_MachineSynchronization.SetData(value, string.Empty);
                m_MachineSynchronization.VersionRead = string.Empty;
			}

		}

		/// <summary>
		/// XML [De-]Serialization-Method.
		/// Default value. [No need to store default value.]
		/// This method is called by the [De-]Serializer to determine whether
		/// this property should actually be serialized/deserialized.
		/// </summary>
		/// <returns>always returns false</returns>
		public bool ShouldSerializeLastReadChecksumForXmlSerializer()
		{
            // Never written, only read, so the checksum element is accepted from existing files
            // but not produced again.
            return false;
		}




		/// <summary>
		/// thickness of a spacer plate which is used eg with T23 if material is thin and dispense device cannot be extended outwards (240mm)
		/// </summary>
		[System.ComponentModel.Category("Height Level Parameters")]
		public double UnderlayPlateThickness_mm
		{
			get
			{
                return m_UnderlayPlateThickness_mm;
			}
			set
			{
                m_UnderlayPlateThickness_mm = value;
			}
		}

        /// <summary>
        /// Gets or sets the thickness of the material.
        /// </summary>
        [System.ComponentModel.Category("Height Level Parameters")]
        public double MaterialThickness_mm
        {
			get { return m_MaterialThickness_mm; }
            set { m_MaterialThickness_mm = value; }
        }

		/// <summary>
		/// Gets or sets whether this machine has it's vacuum table mounted.
		/// </summary>
        [System.ComponentModel.Category("Height Level Parameters")]
        public bool IsVacuumTableMounted
		{
			get { return m_IsVacuumTableMounted; }
			set { m_IsVacuumTableMounted = value; }
		}

		/// <summary>
		/// Returns the thickness of the vacuum table.
		/// </summary>
        [System.ComponentModel.Category("Height Level Parameters")]
        public double VacuumTableHeight_mm
		{
			get { return m_VacuumTableHeight_mm; }
			set { m_VacuumTableHeight_mm = value; }
		}

		/// <summary>
		/// Returns the height of the table, corresponding to the height level command HLV.
		/// </summary>
        [System.ComponentModel.Category("Height Level Parameters")]
        public double TableHeightLevel_mm
		{
			get { return m_TableHeightLevel_mm; }
			set { m_TableHeightLevel_mm = value; }
		}

		/// <summary> 
		/// Gets or sets the free-drive height.
		/// </summary>
        [System.ComponentModel.Category("Height Level Parameters")]
        public double FreeDriveHeight_mm
		{
			get { return m_FreeDriveHeight_mm; }
			set { m_FreeDriveHeight_mm = value; }
		}

        /// <summary> 
        /// Summary for attribute CurrentToolZHub_mm
        /// </summary>
        [System.ComponentModel.Category("Height Level Parameters")]
        public double CurrentToolZHub_mm
		{
			get
			{
				// A stored zero or negative hub is replaced by 1 mm and written back, so the
				// getter never returns less than 1.
				if (m_CurrentToolZHub_mm <= 0)
					m_CurrentToolZHub_mm = 1; //ensure positive values only

				return m_CurrentToolZHub_mm;
			}
			set { m_CurrentToolZHub_mm = value; }
		}

		/// <summary>
		/// Gets or sets the z hub [mm] for touching the surface with the pen down state.
		/// </summary>
        [System.ComponentModel.Category("Height Level Parameters"), System.Xml.Serialization.XmlIgnore]
        public double PenDownHub_mm
        {
            get 
			{
				// -1 is returned when there is no controller or no pen, so callers must treat
				// negatives as unavailable.
				if (m_Pritalio == null || m_Pritalio.Pen == null)
				{
					return -1;
				}

                return m_Pritalio.Pen.PenDownHub_mm;
			}
        }

		/// <summary>
		/// Gets or sets the z hub [mm] for moving beyond the surface in pen up state.
		/// </summary>
        [System.ComponentModel.Category("Height Level Parameters"), System.Xml.Serialization.XmlIgnore]
        public double PenUpHeight_mm
        {
            get 
			{
				if (m_Pritalio == null || m_Pritalio.Pen == null)
				{
					return -1;
				}

				return m_Pritalio.Pen.PenUpHeight_mm;
			}
        }

        /// <summary> 
        /// Summary for attribute SurfaceHeight_mm
        /// </summary>
        [System.ComponentModel.Category("Height Level Parameters"), System.Xml.Serialization.XmlIgnore]
        public double SurfaceHeight_mm
        {
            get 
			{
				if (m_Pritalio == null || m_Pritalio.Pen == null)
				{
					return -1;
				}

				return m_Pritalio.Pen.SurfaceHeight_mm;
			}
        }
      
        /// <summary>
        /// Gets the executed set up steps.
        /// </summary>
        /// <value>The executed set up steps.</value>
        [System.ComponentModel.Browsable(false)]
        public List<StepValuePair> ExecutedSetUpSteps
        {
            get { return m_ExecutedSetUpSteps; }
            set { m_ExecutedSetUpSteps = value; }
        }

        /// <summary>
        /// XML [De-]Serialization-Method.
        /// Default value. [No need to store default value.]
        /// This method is called by the [De-]Serializer to determine whether
        /// this property should actually be serialized/deserialized.
        /// </summary>
        /// <returns>True, if ExecutedSetUpSteps should be serialized.</returns>
        public bool ShouldSerializeExecutedSetUpSteps()
        {
            // An empty list is left out of the file, which reads back the same as the empty list
            // created in initMemberVariables.
            return m_ExecutedSetUpSteps != null && m_ExecutedSetUpSteps.Count > 0;
        }

        /// <summary>
        /// Gets or sets the working area. Working Area WITHOUT Vacuum Table, if Vacuum Table
        /// is not mounted; working area WITH Vacuum Table, if its mounted.
        /// </summary>
        [System.Xml.Serialization.XmlElement("WorkingArea_mmObsolete")]
        [System.ComponentModel.Category("Working Area"), System.ComponentModel.ReadOnly(true)]
        public Rect2D WorkingArea_mm
        {
            get
            {
                Rect2D returnResult;

                // The area returned follows the vacuum table flag at the time of the call, so
                // changing IsVacuumTableMounted switches the area without touching either stored
                // value.
                if (m_IsVacuumTableMounted)
                {
                    returnResult = m_WorkingArea_WithVacuumTable_mm;
                }
                else
                {
                    returnResult = m_WorkingArea_NoVacuumTable_mm;
                }

                // if no WorkingArea defined and SoftFrame defined, overwrite WorkingArea
                // with SoftFrame. As cutting SoftFrame allows larger area than working area due
                // to constraint of forcing clamps only within working area subset.
                if (m_SoftFrame_mm != null &&
                    returnResult != null && returnResult.XMax <= 0 && returnResult.YMax <= 0)
                {
                    // Example: with the default area of -1 on all sides and a soft frame from X
                    // 0..300, Y 0..200, the returned area is X 0..300, Y 0..200. A new object is
                    // built, so changing it leaves the soft frame as it is.
                    returnResult = new Rect2D(m_SoftFrame_mm.XMin, m_SoftFrame_mm.XMax, m_SoftFrame_mm.YMin, m_SoftFrame_mm.YMax);
                }

                return returnResult;
            }
        }

        /// <summary>
        /// XML [De-]Serialization-Method.
        /// Default value. [No need to store default value.]
        /// This method is called by the [De-]Serializer to determine whether
        /// this property should actually be serialized/deserialized.
        /// </summary>
        /// <returns>always returns false</returns>
        public bool ShouldSerializeWorkingArea_mm()
        {
            // Only the vacuum specific elements are written; this combined view is never stored.
            return false;
        }

        /// <summary>
        /// XML [De-]Serialization-Method. Reads and Writes the current value.
        /// Method that is used to store working area depending on whether vacuum table is 
        /// mounted or not, transparently.
        /// </summary>
        [System.Xml.Serialization.XmlElement("WorkingArea_mm")]
        [System.ComponentModel.Editor(typeof(Core.Utility.UI.TypeEditorByProperties), typeof(System.Drawing.Design.UITypeEditor)), System.ComponentModel.Category("Working Area"), System.ComponentModel.ReadOnly(true), System.ComponentModel.Browsable(false)]
        public Rect2D WorkingArea_mmForXMLSerializer
        {
            get
            {
                if (m_IsVacuumTableMounted)
                {
                    return m_WorkingArea_WithVacuumTable_mm;
                }
                else
                {
                    return m_WorkingArea_NoVacuumTable_mm;
                }
            }
            set
            {
				// On S103 the stored value is taken as the with-vacuum area and the other area is
				// reset to the SMCU4 default. This type test has to stay before the SMCU4 one,
				// because the first match returns.
				if (m_Pritalio is Machine.S103Pritalio)
				{
					m_WorkingArea_WithVacuumTable_mm = value.DeepCopy();
					m_WorkingArea_NoVacuumTable_mm = Machine.SPritalio_SMCU4.DefaultWorkingArea_NoVacuumTable_mm;
					return;
				}

				// On SMCU4 machines the stored value is taken as the no-vacuum area and the
				// with-vacuum area comes from the SMCU4 defaults.
				if (m_Pritalio is Machine.Pritalio_SMCU4)
				{
					m_WorkingArea_NoVacuumTable_mm = value.DeepCopy();
					m_WorkingArea_WithVacuumTable_mm = Machine.SPritalio_SMCU4.DefaultWorkingArea_WithVacuumTable_mm;
					return;
				}

				// On other machines an old single area element fills both areas, each with its own
				// copy.
				m_WorkingArea_NoVacuumTable_mm = value.DeepCopy();
				m_WorkingArea_WithVacuumTable_mm = value.DeepCopy();
            }
        }



        /// <summary>
        /// XML [De-]Serialization-Method.
        /// Default value. [No need to store default value.]
        /// This method is called by the [De-]Serializer to determine whether
        /// this property should actually be serialized/deserialized.
        /// </summary>
        /// <returns>always returns false</returns>
        public bool ShouldSerializeWorkingArea_mmForXMLSerializer()
        {
            // Never written, so the old single area element is only ever read from existing files.
            return false;
        }

        /// <summary>
		/// Gets or sets the working area with Vacuum Table (!). Measured in [mm].
		/// </summary>
        [System.ComponentModel.Category("Working Area"), System.ComponentModel.ReadOnly(false), System.ComponentModel.Editor(typeof(Core.Utility.UI.TypeEditorByProperties), typeof(System.Drawing.Design.UITypeEditor))]
		public Rect2D WorkingArea_WithVacuumTable_mm
		{
			get { return m_WorkingArea_WithVacuumTable_mm; }
			set { m_WorkingArea_WithVacuumTable_mm = value; }
		}

        /// <summary>
        /// XML [De-]Serialization-Method.
        /// Default value. [No need to store default value.]
        /// This method is called by the [De-]Serializer to determine whether
        /// this property should actually be serialized/deserialized.
        /// </summary>
        public bool ShouldSerializeWorkingArea_WithVacuumTable_mm()
        {
            if (m_WorkingArea_WithVacuumTable_mm == null)
            {
                return false;
            }

            // Only an area with all values positive is written, so the -1 default never reaches
            // the file.
            return m_WorkingArea_WithVacuumTable_mm.AreAllValuesPositive();
        }


		/// <summary>
		/// Gets or sets the working area without Vacuum Table (!). Measured in [mm].
		/// </summary>
        [System.ComponentModel.Category("Working Area"), System.ComponentModel.ReadOnly(false), System.ComponentModel.Editor(typeof(Core.Utility.UI.TypeEditorByProperties), typeof(System.Drawing.Design.UITypeEditor))]
		public Rect2D WorkingArea_NoVacuumTable_mm
		{
			get { return m_WorkingArea_NoVacuumTable_mm; }
			set { m_WorkingArea_NoVacuumTable_mm = value; }
		}

        /// <summary>
        /// XML [De-]Serialization-Method.
        /// Default value. [No need to store default value.]
        /// This method is called by the [De-]Serializer to determine whether
        /// this property should actually be serialized/deserialized.
        /// </summary>
        public bool ShouldSerializeWorkingArea_NoVacuumTable_mm()
        {
            if (m_WorkingArea_NoVacuumTable_mm == null)
            {
                return false;
            }

            return m_WorkingArea_NoVacuumTable_mm.AreAllValuesPositive();
        }


		#region ReferenceHole Settings

        /// <summary>PARAM:REFSTRIP - Read and write working area of Reference Hole Strip, in mm.</summary>
        [System.Xml.Serialization.XmlIgnore]
		[System.ComponentModel.Description("Area where ref hole drilling is allowed"), System.ComponentModel.ReadOnly(true)]
        [System.ComponentModel.Category("Reference Holes Settings")]
		public Rect2D RefHoleStripArea
		{
			get
			{
				// The strip runs along the mirroring axis through the home position, spanning the
				// reference hole strip thickness on each side. Example: home Y 10 and thickness 5
				// on X mirroring give Y 5..15 over the full working area width.
				Rect2D refholearea = null;
				
				// always: move only along mirroring axis of machine!
				if (m_Pritalio != null && this.HomePosition_mm != null && this.WorkingArea_mm != null)			
				{
					if (m_Pritalio.MirroringAxis == MirroringAxisType.XAxis)
					refholearea = new Rect2D(WorkingArea_mm.XMin, 
											 WorkingArea_mm.XMax, 
											 HomePosition_mm.Y - m_Pritalio.ReferenceHoleStripThickness_mm, 
											 HomePosition_mm.Y + m_Pritalio.ReferenceHoleStripThickness_mm);
					else if (m_Pritalio.MirroringAxis == MirroringAxisType.YAxis)
					refholearea = new Rect2D(HomePosition_mm.X - m_Pritalio.ReferenceHoleStripThickness_mm, 
											 HomePosition_mm.X + m_Pritalio.ReferenceHoleStripThickness_mm, 
											 WorkingArea_mm.YMin, 
											 WorkingArea_mm.YMax);
				}
			
				// Any other mirroring axis or missing data yields an area of -1 on all sides
				// instead of null.
				if (refholearea == null)
					refholearea = new Rect2D(-1, -1, -1, -1);

				return refholearea;
			}
			// The setter ignores its value; the strip is always derived from the home position and
			// the working area.
			set
			{
			}
		}

		/// <summary>
		/// Gets or sets the last calculated position of the est reference hole
		/// </summary>
		[System.ComponentModel.Category("Reference Holes Settings"), System.ComponentModel.Description("Reference Hole Next To Home: Last Drilled Position (mm)")]
		public Point2D ReferenceHole_LastDrilled1stHole_mm
		{
			get
			{
				return m_ReferenceHole_LastDrilled1stHole_mm;
			}
			set
			{
				m_ReferenceHole_LastDrilled1stHole_mm = value;
			}
		}

        /// <summary>
        /// XML [De-]Serialization-Method.
        /// Default value. [No need to store default value.]
        /// This method is called by the [De-]Serializer to determine whether
        /// this property should actually be serialized/deserialized.
        /// </summary>
        /// <returns>True, if ReferenceHole_LastDrilled1stHole can be serialized.</returns>
        public bool ShouldSerializeReferenceHole_LastDrilled1stHole_mm()
        {
            // A reference hole is written only once both coordinates are non-negative, which
            // leaves out the (-1, -1) default.
            return this.ReferenceHole_LastDrilled1stHole_mmSpecified;
        }

		/// <summary>
		/// Gets whether ReferenceHole_LastDrilled1stHole is initialized, ie x,y >= 0.
		/// </summary>

        [System.ComponentModel.Browsable(false)]
        public bool ReferenceHole_LastDrilled1stHole_mmSpecified
		{
			get
			{
				if (m_ReferenceHole_LastDrilled1stHole_mm == null)
				return false;
				else
				return m_ReferenceHole_LastDrilled1stHole_mm.AreAllValuesPositive(true);
			}
		}

		/// <summary>
		/// Gets or sets the last calculated position of the second reference hole
		/// </summary>
		[System.ComponentModel.Description("Reference Hole Opposite To Home: Last Drilled Position (mm)"), System.ComponentModel.Category("Reference Holes Settings")]
		public Point2D ReferenceHole_LastDrilled2ndHole_mm
		{
			get
			{
				return m_ReferenceHole_LastDrilled2ndHole_mm;
			}
			set
			{
				m_ReferenceHole_LastDrilled2ndHole_mm = value;
			}
		}

        /// <summary>
        /// XML [De-]Serialization-Method.
        /// Default value. [No need to store default value.]
        /// This method is called by the [De-]Serializer to determine whether
        /// this property should actually be serialized/deserialized.
        /// </summary>
        /// <returns>True, if ReferenceHole_LastDrilled2ndHole can be serialized</returns>
        public bool ShouldSerializeReferenceHole_LastDrilled2ndHole_mm()
        {
            return this.ReferenceHole_LastDrilled2ndHole_mmSpecified;
        }

		/// <summary>
		/// Gets whether ReferenceHole_LastDrilled2ndHole is initialized, ie x,y >= 0.
		/// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool ReferenceHole_LastDrilled2ndHole_mmSpecified
		{
			get
			{
				if (m_ReferenceHole_LastDrilled2ndHole_mm == null)
					return false;
				else
					return m_ReferenceHole_LastDrilled2ndHole_mm.AreAllValuesPositive(true);
			}
		}

		#endregion reference hole settings
        /// <summary>
        /// XML [De-]Serialization-Method.
        /// Default value. [No need to store default value.]
        /// This method is called by the [De-]Serializer to determine whether
        /// this property should actually be serialized/deserialized.
        /// </summary>
        /// <returns>True, if RetriesForClampOperations should be serialized</returns>
        public bool ShouldSerializeRetriesForClampOperations()
        {
            // Written when no controller is attached or the machine is an S62; all other machine
            // types leave the value out of the file.
            if (m_Pritalio!=null && !(m_Pritalio is GALDELIO.Machines.Pritalio.Machine.S62Pritalio))
                return false;
            
            return true;
        }

        /// <summary>
        /// retries for S62 if the head does not recognize that the tool is clamped. This command only works with SMCU4 controller
        /// </summary>
        [System.ComponentModel.Browsable(true), System.ComponentModel.Description("Only used for S62Pritalio")]
        public int RetriesForClampOperations
        {
            get { return m_RetriesForClampOperations; }
            set { m_RetriesForClampOperations = value; }
        }


        /// <summary>
        /// XML [De-]Serialization-Method.
        /// Default value. [No need to store default value.]
        /// This method is called by the [De-]Serializer to determine whether
        /// this property should actually be serialized/deserialized.
        /// </summary>
        public bool ShouldSerializeToolMagazineChangeHeight_mm()
        {
            // With manual tool exchange the magazine height is left out of the file.
            if (m_Pritalio != null && m_Pritalio.TypeOfToolExchange == ToolExchangeType.MANUAL)
                return false;

            return true;
        }
		/// <summary>
		/// for type of tool exchange from the side only.
		/// collision-free Z height for changing milling and drilling tools in tool holder magazine. Units: absolute mm.
		/// </summary>
        [System.ComponentModel.Browsable(true), System.ComponentModel.ReadOnly(false)]
		public double ToolMagazineChangeHeight_mm
		{
			get { return m_ToolMagazineChangeHeight_mm; }
			set { m_ToolMagazineChangeHeight_mm = value; }
		}

		/// <summary>
		/// maximum height for changing milling and drilling tools in tool holder magazine. Units: absolute mm.
		/// </summary>
		[System.ComponentModel.ReadOnly(false)]
		public double ToolMagazineMaxChangeHeight_mm
		{
			get { return m_ToolMagazineMaxChangeHeight_mm; }
			set { m_ToolMagazineMaxChangeHeight_mm = value; }
		}

        #region milling depth adjusting accessors

        /// <summary>
        /// Describes the possible algorithm for adjusting the milling depth automatically.
        /// </summary>
        [System.ComponentModel.Editor(typeof(Core.Utility.UI.TypeEditorByProperties), typeof(System.Drawing.Design.UITypeEditor)), 
        System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter)), 
        System.ComponentModel.Browsable(true), System.ComponentModel.Category("Milling Width Adjusting")]
        public MillingDepthComponent MillingWidthAdjusterConfig
        {
            get 
            {
                return m_MillingWidthAdjusterConfig;
            }
            set
            {
                m_MillingWidthAdjusterConfig = value;
            }
        }

        /// <summary>
        /// XML [De-]Serialization-Method.
        /// Default value. [No need to store default value.]
        /// This method is called by the [De-]Serializer to determine whether
        /// this property should actually be serialized/deserialized.
        /// </summary>
        public bool ShouldSerializeMillingWidthAdjusterConfig()
        {
            // A null config is left out of the file, so it stays null after loading.
            return m_MillingWidthAdjusterConfig != null;
        }

        #endregion milling depth adjusting accessors
        #region tool changer settings

        /// <summary>
        /// Describes the available tools and holders for the ToolHolderMagazine
        /// </summary>
        [System.ComponentModel.Category("Tool Exchange"),
        System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter)),
        System.ComponentModel.Browsable(true),
        System.ComponentModel.Editor(typeof(Core.Utility.UI.TypeEditorByProperties), typeof(System.Drawing.Design.UITypeEditor))]
        public ToolHolderMagazine ToolHolderMagazine
        {
            get 
            {
                return m_ToolHolderMagazine;
            }
            set
            {
                m_ToolHolderMagazine = value;
            }
        }

		/// <summary>
		/// XML [De-]Serialization-Method.
		/// Default value. [No need to store default value.]
		/// This method is called by the [De-]Serializer to determine whether
		/// this property should actually be serialized/deserialized.
		/// </summary>
		public bool ShouldSerializeToolHolderMagazine()
		{
			// An empty magazine is not written, so it reads back as null, the
			// initialMemberVariables default.
			return m_ToolHolderMagazine != null && m_ToolHolderMagazine.Count > 0;
		}

        /// <summary>
        /// Additional Upward hub for picking or dropping tools from the top (theEventArgs.g. S62).
        /// </summary>
        [System.ComponentModel.Description("This parameter is only used in case of a top-down-tool exchange (theEventArgs.g. S62 or S100) to push the tool into the magazine")]
		public double ToolExchangeDropAdditionalHeight
		{
			get { return m_ToolExchangeDropAdditionalHeight; }
			set { m_ToolExchangeDropAdditionalHeight = value; }
		}

        /// <summary>
        /// Additional Downward hub for picking or dropping tools from the top (theEventArgs.g. S62).
        /// </summary>
        [System.ComponentModel.Description("This parameter is only used in case of a top-down-tool exchange (theEventArgs.g. S62 or S100) to push the tool into the magazine")]
        public double ToolExchangeAdditionalDownward_mm
        {
            get { return m_ToolExchangeAdditionalDownward_mm; }
            set { m_ToolExchangeAdditionalDownward_mm = value; }
        }

        /// <summary>
        /// Only used in case that we have FLTFROMSIDE, also called TFL (=tool from the left)
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public bool ToolExchange_UseAdjustmentForLongTools
        {
            get { return m_ToolExchange_UseAdjustmentForLongTools; }
            set 
            { 
                m_ToolExchange_UseAdjustmentForLongTools = value;

                // Changing the flag invalidates the adjusted height of the active tool, so it is
                // determined again on the next tool operation.
                if (m_Pritalio != null && m_Pritalio.ToolController != null)
                {
                    m_Pritalio.ToolController.ActiveToolAdjustedHeightSpecified = false;
                }
            }
        }

        /// <summary>
        /// XML [De-]Serialization-Method.
        /// Default value. [No need to store default value.]
        /// This method is called by the [De-]Serializer to determine whether
        /// this property should actually be serialized/deserialized.
        /// </summary>
        public bool ShouldSerializeToolExchange_UseAdjustmentForLongTools()
        {
            // When unbound all side-exchange values are written, so loading a file before a
            // controller is attached keeps them.
            return m_Pritalio == null || m_Pritalio.TypeOfToolExchange == ToolExchangeType.FROMSIDE;
        }

		/// <summary>
		/// XML [De-]Serialization-Method.
		/// Default value. [No need to store default value.]
		/// This method is called by the [De-]Serializer to determine whether
		/// this property should actually be serialized/deserialized.
		/// </summary>
        public bool ShouldSerializeToolExchangePickUpOffsetForDrillingTools_mm()
        {
            return m_Pritalio == null || m_Pritalio.TypeOfToolExchange == ToolExchangeType.FROMSIDE;
        }

        /// <summary>
        /// Offset for picking up tools in case they could get jammed (only used in case of FROMSIDE);
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public double ToolExchangePickUpOffsetForDrillingTools_mm
        {
            get { return m_ToolExchangePickUpOffsetForDrillingTools_mm; }
            set { m_ToolExchangePickUpOffsetForDrillingTools_mm = value; }
        }

		/// <summary>
		/// Offset for picking up tools in case they could get jammed (only used in case of FROMSIDE);
		/// </summary>
		[System.ComponentModel.Browsable(true),
        System.ComponentModel.Description("This parameter is only used in case of a from-side-tool exchange (theEventArgs.g. S63 or S103) to pick up ref hole drilling tools from a different height than other tools. The value is relative to normal Pick Up Height")]
		public double ToolExchangePickUpOffsetForRefHole_mm
        {
            get { return m_ToolExchangePickUpOffsetForRefHole_mm; }
            set { m_ToolExchangePickUpOffsetForRefHole_mm = value; }
        }

		/// <summary>
		/// XML [De-]Serialization-Method.
		/// Default value. [No need to store default value.]
		/// This method is called by the [De-]Serializer to determine whether
		/// this property should actually be serialized/deserialized.
		/// </summary>
		public bool ShouldSerializeToolExchangePickUpOffsetForRefHole_mm()
		{
			return m_Pritalio == null || m_Pritalio.TypeOfToolExchange == ToolExchangeType.FROMSIDE;
		}

        /// <summary>
        /// Only used in case that we have FLTFROMSIDE. This parameter is sent to the machine and used in case (TLS) that we adjust the tool afterwards at the adjustment ramp.
        /// </summary>
        [System.ComponentModel.Description("offset that is used at picking the tool in case that afterwards the tool is adjusted at the ramp. Positive values mean that the head moves further down."), System.ComponentModel.Browsable(true)]
        public double ToolExchangeWithAdjustment_PickUpOffsetForDrillingTools_mm
        {
            get { return m_ToolExchangeWithAdjustment_PickUpOffsetForDrillingTools_mm; }
            set { m_ToolExchangeWithAdjustment_PickUpOffsetForDrillingTools_mm = value; }
        }

        /// <summary>
        /// XML [De-]Serialization-Method.
        /// Default value. [No need to store default value.]
        /// This method is called by the [De-]Serializer to determine whether
        /// this property should actually be serialized/deserialized.
        /// </summary>
        public bool ShouldSerializeToolExchangeWithAdjustment_PickUpOffsetForDrillingTools_mm()
        {
            return m_Pritalio == null || m_Pritalio.TypeOfToolExchange == ToolExchangeType.FROMSIDE;
        }

        /// <summary>
        /// Only used in case that we have FLTFROMSIDE. This parameter is sent to the machine and used in case (TLS) that we adjust the tool afterwards at the adjustment ramp.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public double ToolExchangeWithAdjustment_PickUpOffsetForRefHoleTools_mm
        {
            get { return m_ToolExchangeWithAdjustment_PickUpOffsetForRefHoleTools_mm; }
            set { m_ToolExchangeWithAdjustment_PickUpOffsetForRefHoleTools_mm = value; }
        }

		/// <summary>
		/// XML [De-]Serialization-Method.
		/// Default value. [No need to store default value.]
		/// This method is called by the [De-]Serializer to determine whether
		/// this property should actually be serialized/deserialized.
		/// </summary>
		public bool ShouldSerializeToolExchangeWithAdjustment_PickUpOffsetForRefHoleTools_mm()
		{
			return m_Pritalio == null || m_Pritalio.TypeOfToolExchange == ToolExchangeType.FROMSIDE;
		}

        #endregion tool changer settings

        /// <summary>
        /// File path for the TLS file on disk.
        /// </summary>
        [System.ComponentModel.Category("Tool Exchange"), System.ComponentModel.DisplayName("Configuration File for tool holder magzine")]
        public string TLSFile
		{
			get
			{
				if (m_TLSFile == null)
				{
					m_TLSFile = String.Empty;
				}

				return m_TLSFile; 
			}
			set
			{
				m_TLSFile = value;
			}
		}

		/// <summary>
		/// Relative path to protoamt settings file.
		/// </summary>
		[System.ComponentModel.Category("Application Settings"), System.ComponentModel.DisplayName("Settings file"), System.Xml.Serialization.XmlIgnore, System.ComponentModel.ReadOnly(true)]
		public string SettingsFile
		{
			get { return m_SettingsFile; }
			set { m_SettingsFile = value; }
		}

		/// <summary>
		/// public member to the name of the milling depth adjusting configuration file.
		/// if defined, ignore internal value, if not, take it
		/// </summary>
		public string MillingDepthAdjusterFile
		{
			get
			{
				// A null name is normalized to an empty string and kept, so later reads return the
				// same value.
				if (m_MillingDepthAdjusterFile == null)
				{
					m_MillingDepthAdjusterFile = String.Empty;
					return String.Empty;
				}
				else
				{
					return m_MillingDepthAdjusterFile;
				}
			}
			// The setter ignores its value, so deserialization cannot change the adjuster file
			// name from the constructor default.
			set
			{
			}
		}

        /// <summary>
        /// XML [De-]Serialization-Method.
        /// Method that is used to store home position depending on whether vacuum table is 
        /// mounted or not, transparently.
        /// </summary>
        [System.Xml.Serialization.XmlElement("HomePositionObsolete"), System.ComponentModel.Category("Home Position"), System.ComponentModel.ReadOnly(true)]
        public Point3D HomePosition_mm
        {
            get
            {
                // Like WorkingArea_mm, the returned position follows the current vacuum table
                // flag.
                if (m_IsVacuumTableMounted)
                {
                    return m_HomePosition_WithVacuumTable_mm;
                }
                else
                {
                    return m_HomePosition_NoVacuumTable_mm;
                }
            }
        }

        /// <summary>
        /// XML [De-]Serialization-Method.
        /// Default value. [No need to store default value.]
        /// This method is called by the [De-]Serializer to determine whether
        /// this property should actually be serialized/deserialized.
        /// </summary>
        /// <returns>always returns false</returns>
        public bool ShouldSerializeHomePosition_mm()
        {
            // Only the vacuum specific positions are written; this combined view is never stored.
            return false;
        }

        /// <summary>
        /// XML [De-]Serialization-Method.
        /// Method that is used to store home position depending on whether vacuum table is 
        /// mounted or not, transparently.
        /// </summary>
        [System.Xml.Serialization.XmlElement("HomePosition_mm"), System.ComponentModel.Category("Home Position"), System.ComponentModel.Browsable(false), System.ComponentModel.ReadOnly(true)]
        public Point3D HomePosition_mmForXMLSerializer
        {
            get
            {
                if (m_IsVacuumTableMounted)
                {
                    return m_HomePosition_WithVacuumTable_mm;
                }
                else
                {
                    return m_HomePosition_NoVacuumTable_mm;
                }
            }
            set
            {
				// On SPritalio_SMCU4 a stored old single position is ignored and both positions
				// are reset to the machine defaults.
				if (m_Pritalio is Machine.SPritalio_SMCU4)
				{
					m_HomePosition_WithVacuumTable_mm = Machine.SPritalio_SMCU4.DefaultHomePosition_WithVacuumTable_mm;
					m_HomePosition_NoVacuumTable_mm = Machine.SPritalio_SMCU4.DefaultHomePosition_NoVacuumTable_mm;
					return;
				}

				// On other machines the old single position fills both positions, each with its
				// own copy.
				m_HomePosition_WithVacuumTable_mm = (Point3D)(value.DeepCopy());
				m_HomePosition_NoVacuumTable_mm = (Point3D)(value.DeepCopy());
            }
        }

        /// <summary>
        /// XML [De-]Serialization-Method.
        /// Default value. [No need to store default value.]
        /// This method is called by the [De-]Serializer to determine whether
        /// this property should actually be serialized/deserialized.
        /// </summary>
        /// <returns>always returns false</returns>
        public bool ShouldSerializeHomePosition_mmForXMLSerializer()
        {
            return false;
        }

		/// <summary>
		/// Gets or sets the home position when Vacuum Table is mounted.
		/// </summary>
        [System.ComponentModel.Category("Home Position")]
        public Point3D HomePosition_WithVacuumTable_mm
		{
			get { return m_HomePosition_WithVacuumTable_mm; }
			set { m_HomePosition_WithVacuumTable_mm = value; }
		}

        /// <summary>
        /// XML [De-]Serialization-Method.
        /// Default value. [No need to store default value.]
        /// This method is called by the [De-]Serializer to determine whether
        /// this property should actually be serialized/deserialized.
        /// </summary>
        public bool ShouldSerializeHomePosition_WithVacuumTable_mm()
        {
			// E33 machines never write the with-vacuum home position.
			if (m_HomePosition_WithVacuumTable_mm == null || m_Pritalio is E33Pritalio)
                return false;

            return true;
        }

		/// <summary>
		/// Gets or sets the home position when no Vacuum Table is mounted.
		/// </summary>
        [System.ComponentModel.Category("Home Position")]
        public Point3D HomePosition_NoVacuumTable_mm
		{
			get { return m_HomePosition_NoVacuumTable_mm; }
			set { m_HomePosition_NoVacuumTable_mm = value; }
		}

        /// <summary>
        /// XML [De-]Serialization-Method.
        /// Default value. [No need to store default value.]
        /// This method is called by the [De-]Serializer to determine whether
        /// this property should actually be serialized/deserialized.
        /// </summary>
        public bool ShouldSerializeHomePosition_NoVacuumTable_mm()
        {
            if (m_HomePosition_NoVacuumTable_mm == null)
                return false;

            return true;
        }

		/// <summary>
		/// Returns the position where to go in case of a pause.
		/// </summary>
        [System.ComponentModel.Category("Application Settings")]
        public Point3D PausePosition_mm
		{
			get
			{
				// A null pause position is replaced by the origin and kept, so the getter never
				// returns null.
				if (m_PausePosition_mm == null)
				{
                    m_PausePosition_mm = new Point3D(0, 0, 0);
				}

				return m_PausePosition_mm;
			}
			set { m_PausePosition_mm = value; }
		}

        /// <summary>
        /// Gets or sets position of device for manual tool exchange
        /// </summary>
        [System.ComponentModel.Category("Tool Exchange"), System.ComponentModel.DisplayName("Position for manual tool exchange")]
        public Point3D ToolExchangeManualPosition_mm
        {
            get { return  m_ToolExchangeManualPosition_mm; }
            set { m_ToolExchangeManualPosition_mm = value; }
        }


		/// <summary>
		/// Gets or sets the default rpm value for milling.
		/// </summary>
        [System.ComponentModel.Category("Application Settings"), System.Xml.Serialization.XmlIgnore, System.ComponentModel.ReadOnly(true)]
        public Int64 DefaultMotorRotationMill_rpm
		{
			get
			{
				//ensure we remain within given motor rotation interval
				m_DefaultMotorRotationMill_rpm = Math.Min(m_DefaultMotorRotationMill_rpm, m_MaxRotation_rpm - 5000);
				return m_DefaultMotorRotationMill_rpm; 
			}
			set { m_DefaultMotorRotationMill_rpm = value; }
		}


		/// <summary>
		/// Gets or sets the default rpm value for drilling.
		/// </summary>
        [System.ComponentModel.Category("Application Settings"), System.Xml.Serialization.XmlIgnore, System.ComponentModel.ReadOnly(true)]
        public Int64 DefaultMotorRotationDrill_rpm
		{
			get
			{
				//ensure we remain within given motor rotation interval
				m_DefaultMotorRotationDrill_rpm = Math.Min(m_DefaultMotorRotationDrill_rpm, m_MaxRotation_rpm - 5000);
				return m_DefaultMotorRotationDrill_rpm; 
			}
			set { m_DefaultMotorRotationDrill_rpm = value; }
		}

		/// <summary>
		/// Relative path to protoamt calibration file set within the project. Calibration file is to be obtained via Calibration Wizard, or an offline calibration was manually performed.
		/// </summary>
		[System.ComponentModel.Category("Calibration Settings"), System.ComponentModel.Editor(typeof(System.Windows.Forms.Design.FileNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string CalibrationFile
		{
			get
			{
				if (m_CalibrationFile == null)
				{
					m_CalibrationFile = String.Empty;
				}

				return m_CalibrationFile;
			}
			set
			{
				m_CalibrationFile = value;
			}
		}

		/// <summary>
		/// key thas is sent with pritalio settings file when calibration file is read
		/// </summary>
		[System.ComponentModel.Category("Calibration Settings"), System.ComponentModel.ReadOnly(true)]
		public string CalibrationKey
		{
			get { return m_CalibrationKey; }
			set { m_CalibrationKey = value; }
		}

        /// <summary>
        /// XML [De-]Serialization-Method.
        /// Default value. [No need to store default value.]
        /// This method is called by the [De-]Serializer to determine whether
        /// this property should actually be serialized/deserialized.
        /// </summary>
        /// <returns>always returns false</returns>
        public bool ShouldSerializeCalibrationKey()
        {
            // The key is never written; it is taken from the calibration file and compared with
            // Calibration_ExpectedKey.
            return false;
        }


        /// <summary>
        /// PARAM:KEYREF - Reads and writes calibration key reference.
        /// </summary>
		[System.ComponentModel.Category("Calibration Settings")]
		public string Calibration_ExpectedKey
		{
			get { return m_Calibration_ExpectedKey; }
			set { m_Calibration_ExpectedKey = value; }
		}

        /// <summary>
        /// XML [De-]Serialization-Method.
        /// Default value. [No need to store default value.]
        /// This method is called by the [De-]Serializer to determine whether
        /// this property should actually be serialized/deserialized.
        /// </summary>
        public bool ShouldSerializeCalibration_ExpectedKey()
        {
            // An expected key that is null or empty is left out of the file.
            if (String.IsNullOrEmpty(m_Calibration_ExpectedKey))
                return false;

            return true;
        }

		/// <summary>
		/// read state of the calibration file, for detailed description see enum type
		/// </summary>
        [System.ComponentModel.Category("Calibration Settings"), System.ComponentModel.ReadOnly(true)]
        public CalibrationReadState CalibrationRead
		{
			get { return m_CalibrationRead; }
			set { m_CalibrationRead = value; }
		}

		/// <summary>
		/// Gets or sets whether the system should use calibration from file or calibrate machine with camera.
		/// </summary>
        [System.ComponentModel.Category("Calibration Settings")]
        public bool UseCalibrationFromFile
		{
			get { return m_UseCalibrationFromFile; }
			set { m_UseCalibrationFromFile = value; }
		}

        /// <summary>
        /// XML [De-]Serialization-Method.
        /// Default value. [No need to store default value.]
        /// This method is called by the [De-]Serializer to determine whether
        /// this property should actually be serialized/deserialized.
        /// </summary>
        public bool ShouldSerializeCameraWindowLocation()
        {
            // A location at the origin or with a negative coordinate is not stored, so the window
            // opens at its default place.
            if (m_CameraWindowLocation.IsEmpty)
                return false;

            if (m_CameraWindowLocation.X < 0 || m_CameraWindowLocation.Y < 0)
                return false;

            return true;
        }

		/// <summary>
		/// position of camera window on desktop (x and y are the coordinates of the top-left-corner)
		/// </summary>
        [System.ComponentModel.Category("Application Settings")]
        public Point CameraWindowLocation
		{
			get { return m_CameraWindowLocation; }
			set { m_CameraWindowLocation = value; }
		}

		/// <summary>
		/// Gets or sets how long the software will wait after setting the focus, until the picture is aligned.
		/// this value is used from implementation sequence ImplementRefHole2, normally it is not needed to change this value
		/// </summary>
        [System.ComponentModel.Category("Camera Settings"), System.ComponentModel.Browsable(false)]
        public double Camera_WaitingTimeAutoFocus_s
		{
			get
			{
                if (m_Camera != null)
                {
                    return m_Camera.Camera_WaitingTimeAutoFocus_s;
                }

                // Without camera settings the waiting time reads as 0; setting it creates the
                // camera settings object.
                return 0.0;
			}
			set
			{
                if (m_Camera == null)
                {
                    m_Camera = new PritalioSettings_Camera();
                }

                m_Camera.Camera_WaitingTimeAutoFocus_s = value;
			}
		}

        /// <summary>
        /// XML [De-]Serialization-Method.
        /// Default value. [No need to store default value.]
        /// This method is called by the [De-]Serializer to determine whether
        /// this property should actually be serialized/deserialized.
        /// </summary>
        /// <returns>always returns false</returns>
        public bool ShouldSerializeCamera_WaitingTimeAutoFocus_s()
        {
            return false;
        }

		/// <summary>
		/// Gets the Calibration settings.
		/// </summary>
        [System.ComponentModel.Category("Calibration Settings"), System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter)), System.ComponentModel.Editor(typeof(GALDELIO.Core.Utility.UI.TypeEditorByProperties), typeof(System.Drawing.Design.UITypeEditor))]
        public PritalioSettings_Calibration Calibration
		{
			get { return m_Calibration; }
			set { m_Calibration = value; }
		}

		/// <summary>
		/// Gets the Camera settings.
		/// </summary>
        [System.ComponentModel.Category("Camera Settings"), System.ComponentModel.Editor(typeof(GALDELIO.Core.Utility.UI.TypeEditorByProperties), typeof(System.Drawing.Design.UITypeEditor)), System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        public PritalioSettings_Camera Camera
		{
			get { return m_Camera; }
			set { m_Camera = value; }
		}

        /// <summary>
        /// XML [De-]Serialization-Method.
        /// Default value. [No need to store default value.]
        /// This method is called by the [De-]Serializer to determine whether
        /// this property should actually be serialized/deserialized.
        /// </summary>
        public bool ShouldSerializeCamera()
        {
			// Camera settings are written when unbound or when the machine's default camera
			// availability is not Notmounted.
			if (m_Camera != null && (m_Pritalio == null || m_Pritalio.DefaultCameraAvailability != OptionState.Notmounted))
			{
				return true;
			}

			return false;
        }

        /// <summary>
        /// Gets or sets the synchronization settings.
        /// </summary>
        [System.ComponentModel.Category("Machine Synchronization"), System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter)), System.ComponentModel.Editor(typeof(GALDELIO.Core.Utility.UI.TypeEditorByProperties), typeof(System.Drawing.Design.UITypeEditor))]
        public PritalioSettings_MachineSynchronization MachineSynchronization
        {
            get { return m_MachineSynchronization; }
            set { m_MachineSynchronization = value; }
        }

        /// <summary>
        /// XML [De-]Serialization-Method.
        /// Default value. [No need to store default value.]
        /// This method is called by the [De-]Serializer to determine whether
        /// this property should actually be serialized/deserialized.
        /// </summary>
        public bool ShouldSerializeMachineSynchronization()
        {
            if (m_MachineSynchronization == null)
            {
                return false;
            }

            return true;
        }

		/// <summary>
		/// Gets or sets the settings for the dispenser unit.
		/// </summary>
        [System.ComponentModel.Category("Dispenser Settings"), System.ComponentModel.Editor(typeof(GALDELIO.Core.Utility.UI.TypeEditorByProperties), typeof(System.Drawing.Design.UITypeEditor)), System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        public PritalioSettings_Dispenser DispenserSettings
		{
			get
			{
                // The getter creates the dispenser on demand, so the XML forwarding properties
                // that use it never see null.
                if (m_DispenserSettings == null)
                {
                    m_DispenserSettings = new PritalioSettings_Dispenser(m_Pritalio);
                }

				return m_DispenserSettings;
			}
			set
			{
				m_DispenserSettings = value;
			}
		}

        /// <summary>
        /// XML [De-]Serialization-Method.
        /// Default value. [No need to store default value.]
        /// This method is called by the [De-]Serializer to determine whether
        /// this property should actually be serialized/deserialized.
        /// </summary>
        public bool ShouldSerializeDispenserSettings()
        {
            // Dispenser settings are written when unbound or when the machine supports a
            // dispenser.
            if (m_DispenserSettings == null || (m_Pritalio != null && !m_Pritalio.SupportsDispenser))
            {
                return false;
            }

            return true;
        }

		/// <summary>
		/// Gets or sets the settings for the tool exchange.
		/// </summary>
        [System.ComponentModel.Category("Tool Exchange"), System.ComponentModel.Editor(typeof(GALDELIO.Core.Utility.UI.TypeEditorByProperties), typeof(System.Drawing.Design.UITypeEditor)), System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        public PritalioSettings_ToolExchange ToolExchangeSettings
		{
			get
			{
				if (m_ToolExchangeSettings == null)
				{
					// Creation goes through the property setter, with the controller as it is at
					// this time.
					this.ToolExchangeSettings = new PritalioSettings_ToolExchange(m_Pritalio);
				}

				return m_ToolExchangeSettings;
			}
			set
			{
				m_ToolExchangeSettings = value;
			}
		}

        /// <summary>
        /// XML [De-]Serialization-Method.
        /// Default value. [No need to store default value.]
        /// This method is called by the [De-]Serializer to determine whether
        /// this property should actually be serialized/deserialized.
        /// </summary>
        public bool ShouldSerializeCameraWindowSize()
        {
            if (m_CameraWindowSize.IsEmpty)
                return false;

            // Only windows taller than 520 and wider than 650 are stored. Example: 800x600 is
            // written, 640x480 is not.
            if (m_CameraWindowSize.Height <= 520 || m_CameraWindowSize.Width <= 650)
                return false;

            return true;
        }

		/// <summary>
		/// size of camera window on desktop
		/// </summary>
        [System.ComponentModel.Category("Application Settings")]
        public Size CameraWindowSize
		{
			get { return m_CameraWindowSize; }
			set { m_CameraWindowSize = value; }
		}

        #region Connection Stuff
        /// <summary>
        /// Returns and sets connection info for pritalio medium, type and portID
        /// </summary>
        [System.ComponentModel.Category("Connection Settings")]
        public ConnectionDescription ConnectionInfo
        {
            get
            {
                return m_ConnectionInfo;
            }
            set
            {
                m_ConnectionInfo = value;
            }
        }

        /// <summary>
        /// XML [De-]Serialization-Method.
        /// Default value. [No need to store default value.]
        /// This method is called by the [De-]Serializer to determine whether
        /// this property should actually be serialized/deserialized.
        /// </summary>
        public bool ShouldSerializeConnectionInfo()
        {
            if (m_ConnectionInfo == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gets connection/link medium from connection description. 
        /// </summary>
        [System.ComponentModel.Category("Connection Settings")]
        public ConnectionType TypeOfConnection
        {
            get
            {
                // There is no null check on the connection info here;
                // ShouldSerializeConnectionInfo leaves it out when null, so after loading such a
                // file it stays at the constructor default.
                return m_ConnectionInfo.TypeOfConnection;
            }
            set
            {
                m_ConnectionInfo.TypeOfConnection = value;
            }
        }

        /// <summary>
        /// XML [De-]Serialization-Method.
        /// Default value. [No need to store default value.]
        /// This method is called by the [De-]Serializer to determine whether
        /// this property should actually be serialized/deserialized.
        /// </summary>
        /// <returns>always returns false</returns>
        public bool ShouldSerializeTypeOfConnection()
        {
            // Type and port are stored inside ConnectionInfo, so these forwarding properties are
            // never written separately.
            return false;
        }

        /// <summary>
        /// Gets a value that identifies the local port to be used for accessing the serial port.
        /// </summary>
        [System.ComponentModel.Category("Connection Settings")]
        public int ConnectionPortID
        {
            get
            {
                return m_ConnectionInfo.PortId;
            }
            set
            {
                m_ConnectionInfo.PortId = value;
            }
        }

        /// <summary>
        /// XML [De-]Serialization-Method.
        /// Default value. [No need to store default value.]
        /// This method is called by the [De-]Serializer to determine whether
        /// this property should actually be serialized/deserialized.
        /// </summary>
        /// <returns>always returns false</returns>
        public bool ShouldSerializeConnectionPortID()
        {
            return false;
        }

        /// <summary>
        /// Gets a value that identifies timeout period while comunicating with pritalio.
        /// </summary>
        [System.ComponentModel.Category("Connection Settings")]
        public int CommandTimeout_ms
        {
            get
            {
                return m_CommandTimeout_ms;
            }
            set
            {
                m_CommandTimeout_ms = value;
            }
        }

        /// <summary>
        /// XML [De-]Serialization-Method.
        /// Default value. [No need to store default value.]
        /// This method is called by the [De-]Serializer to determine whether
        /// this property should actually be serialized/deserialized.
        /// </summary>
        /// <returns>always returns true</returns>
        public bool ShouldSerializeCommandTimeout_ms()
        {
            return true;
        }

		/// <summary>
		/// XML [De-]Serialization-Method.
		/// Default value. [No need to store default value.]
		/// This method is called by the [De-]Serializer to determine whether
		/// this property should actually be serialized/deserialized.
		/// </summary>
		public bool ShouldSerializeMemoryAddressForToolState()
		{
			// Stored values are 0 and above, or -2; the -1 default, which reads no tool state, is
			// never written.
			if (m_MemoryAddressForToolState >= 0 || m_MemoryAddressForToolState == -2)
			{
				return true;
			}
			else
			{
				return false;
			}
			
		}

		/// <summary>
		/// memory address of the plc from where to read the state of the ptool.
		/// if -1 then not state data is read.
		/// if -2 then is it autmatically determined (only after the proper adjustment has taken p)
		/// </summary>
		[System.ComponentModel.Category("Connection Settings")]
		public int MemoryAddressForToolState
		{

			get { return m_MemoryAddressForToolState; }
			set { m_MemoryAddressForToolState = value; }
		}

        /// <summary>
        /// Gets firmware version info taken from machine - "Unknown" if it is not able to read from the device.
        /// </summary>
        [System.ComponentModel.Category("Connection Settings"), System.ComponentModel.ReadOnly(true), System.Xml.Serialization.XmlIgnore]
        public String FirmwareVersion
        {
            get
            {
                if (m_Pritalio != null)
                {
                    return m_Pritalio.DeviceInfo.FirmwareVersion;
                }

                return "Unknown";
            }
            set
            { }
        }

        /// <summary>
        /// Gets device/machine type from DevicInfo, read from machine
        /// </summary>
        [System.ComponentModel.Category("Connection Settings")]
        public string DeviceType
		{
			get
			{
                String typeOfDevice = string.Empty;

                if (m_Pritalio != null)
                {
                    // An empty string is returned when no controller is attached or the version
                    // query leaves it unset.
                    m_Pritalio.GetVersion(SubVersion.Device, out typeOfDevice);
                }
                
                return typeOfDevice;
			}
		}

        /// <summary>
        /// Gets connection description as string.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.Category("Connection Settings")]
        public string ConnectionString
        {
            get
            {
                return m_ConnectionInfo.ToString();
            }
        }

        /// <summary>
        /// Gets a string that would be automatically send to machine after every connection 
        /// to machine is established.
        /// </summary>
        [System.ComponentModel.Category("Connection Settings")]
        public string InitString
        {
            get
            {
                if (m_InitString == null)
                {
                    m_InitString = string.Empty;
                }

                return m_InitString;
            }
            set
            {
                m_InitString = value;
            }
        }

        /// <summary>
        /// Gets connection state as a string, for exact format see Pritalio doc.
		/// Is read independent from machine.
        /// Precondition: Pritalio has been set via Pritalio attribute.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.Category("Connection State")]
        public string ConnectionState
        {
            get
            {
				if (m_Pritalio == null)
				{
					return "Not initialized";
				}

				if (!m_Pritalio.IsConnected)
				{
					return "Not connected.";
				}

				int workingMode = 0;
				// The working mode result is used only for its return code; negative codes map to
				// the messages below.
				int connectionState = m_Pritalio.MotionIO.GetWorkingMode(ref workingMode);

                switch (connectionState)
                {
                    case -4:
						return "Not connected.";
                    case -6:
						return "Error state.";
                    case -3:
						return "Timeout in connection.";
                    // Any other negative code is reported as an unknown error, and zero or above
                    // as OK.
                    default:
						if (connectionState < 0)
						{
							return "Unknown error.";
						}
						else
						{
							return "OK";
						}
                }

            }
        }

        #endregion

		/// <summary>
		/// Gets or sets whether the machine is depth limiter is withheld.
		/// </summary>
        [System.ComponentModel.Category("Device Settings")]
        public TripleState IsDepthLimiterMounted
		{
			get
			{
				return m_IsDepthLimiterMounted;
			}
			set
			{
				m_IsDepthLimiterMounted = value;
			}
		}

		/// <summary>
		/// cubic box in X, Y and Z [mm], cutting tool cannot move with its center outside this frame
		/// </summary>
        [System.ComponentModel.Category("Device Settings"), System.ComponentModel.Editor(typeof(GALDELIO.Core.Utility.UI.TypeEditorByProperties), typeof(System.Drawing.Design.UITypeEditor)), System.ComponentModel.ReadOnly(true)]
        public Rect3D SoftFrame_mm
		{
			get
			{
				//--- ensure always non-null value ---
                if (m_SoftFrame_mm == null)
                {
                    // A null frame is replaced by a new default and kept, so WorkingArea_mm and
                    // DeepCopy can rely on the getter returning non-null.
                    m_SoftFrame_mm = new Rect3D(0, -1, 0, -1, 0, -1);
                }

				return m_SoftFrame_mm;
			}
			set
			{
				m_SoftFrame_mm = value;
			}
		}

		/// <summary>
		/// recomposed parameter describing velocity for machine jump movements (without drilling or milling moves)
		/// note: for movements between glue and the surface, m_TrajectoryVelocity_PenDown will be used
		/// </summary>
        [System.ComponentModel.Category("Device Settings")]
        public double JumpSpeedXY_mm_s
		{
			get
			{ 
				//--- special effect: jump speed = 0 substitutes request from machine ---
				//   legacy from templates that translate machine parameters into images
				//   like SwitchToIsolation or SwitchToPlasma

				if (m_JumpSpeedXY_mm_s <= 0)
				{
					if (isSettingsReadable())
					{
						m_Pritalio.MotionIO.GetTrajectoryVelocityPenUp(ref m_JumpSpeedXY_mm_s);
					}
				}

				return m_JumpSpeedXY_mm_s;
			}
			set
			{
				//--- ensure only positive values are used ---
				if (value > 0)
				{
					m_JumpSpeedXY_mm_s = value;
				}
			}
		}

		[System.ComponentModel.ReadOnly(false)]
		public double ToolExchangeVelocityXY_mm_s
		{
			get { return m_ToolExchangeVelocityXY_mm_s; }
			set	{ m_ToolExchangeVelocityXY_mm_s = value; }
		}

		[System.ComponentModel.ReadOnly(false)]
		public double ToolExchangeVelocityZ_mm_s
		{
			get { return m_ToolExchangeVelocityZ_mm_s; }
			set { m_ToolExchangeVelocityZ_mm_s = value; }
		}

		[System.ComponentModel.ReadOnly(false)]
		public double MillingDepthAdjustingVelocityZ_mm_s
		{
			get { return m_MillingDepthAdjustingVelocityZ_mm_s; }
			set { m_MillingDepthAdjustingVelocityZ_mm_s = value; }
		}

		[System.ComponentModel.Browsable(false), System.Xml.Serialization.XmlIgnore]
		[System.ComponentModel.Category("Device Settings")]
		public double MillSpeedXY_mm_s
		{
			// Write-only with an empty setter, so an old element of this name is accepted when
			// reading and dropped.
			set { /* must not be set */ }
		}

		/// <summary>
		/// Gets or sets the acceleration g of the mill axes in [m/s^2].
		/// </summary>
        [System.ComponentModel.Category("Device Settings")]
        public double AxisAccelerationXY_m_s
		{
			get
			{
				// Only unknown values of zero or less are read from the machine; axis 0 is used
				// for XY. A failed read leaves -1, so the next get tries again.
				if (m_AxisAccelerationXY_m_s<=0)
				{
					if (isSettingsReadable())
					{
						Double accelerationG_m_s = 0;

						// note: firmware 5.21 has a bug in analyzing this command
						if ( m_Pritalio.MotionIO.GetAxisAcceleration(0, ref accelerationG_m_s) >= 0)
						{
							m_AxisAccelerationXY_m_s = accelerationG_m_s;
						}
					}
				}

				return m_AxisAccelerationXY_m_s;
			}
			set
			{
				// Values above a known maximum are cut to it. Example: max 5 and value 8 store 5;
				// with max -1 the value 8 is stored as given.
				if (m_MaxAxisAccelerationXY_m_s > 0 && value > m_MaxAxisAccelerationXY_m_s)
				{
					m_AxisAccelerationXY_m_s = m_MaxAxisAccelerationXY_m_s;
				}
				else
				{
					m_AxisAccelerationXY_m_s = (double)value;
				}
			}
		}

        /// <summary>
		/// Default value. [No need to store default value.]
		/// This method is called by the [De-]Serializer to determine whether
		/// this property should actually be serialized/deserialized.
        /// </summary>
		public bool ShouldSerializeAxisAccelerationPenDownXY_m_s()
		{
			// The pen-down acceleration is written when unbound or for SMCU4 machines only.
			if (m_Pritalio == null || m_Pritalio is Pritalio_SMCU4)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Gets or sets the acceleration g of the mill axes in [m/s^2].
		/// </summary>
		/// <remarks>Only valid for SMCU4. No need to synchronize.</remarks>
		[System.ComponentModel.Category("Device Settings"), System.ComponentModel.Browsable(true)]
		public double AxisAccelerationPenDownXY_m_s
		{
			get
			{
				return m_AxisAccelerationPenDownXY_m_s;
			}
			set
			{
				m_AxisAccelerationPenDownXY_m_s = (double)value;
			}
		}

        /// <summary>
        /// Gets or sets the acceleration g of the mill z axis in [m/s^2].
        /// </summary>
        [System.ComponentModel.Category("Device Settings")]
        public double AxisAccelerationZ_m_s
        {
            get
            {
				if (m_AxisAccelerationZ_m_s <= 0 && isSettingsReadable())
				{
					Double accelerationG_m_s = 0;

					// The Z acceleration is read with the controller's own Z axis code, not a
					// fixed index.
					if (m_Pritalio.MotionIO.GetAxisAcceleration((short)m_Pritalio.ZAxis.ZAxisCode, ref accelerationG_m_s) >= 0)
					{
						m_AxisAccelerationZ_m_s = accelerationG_m_s;
					}
				}

				return m_AxisAccelerationZ_m_s;
            }
            set
            {
				if (m_MaxAxisAccelerationZ_m_s > 0 && value > m_MaxAxisAccelerationZ_m_s)
				{
					m_AxisAccelerationZ_m_s = m_MaxAxisAccelerationZ_m_s;
				}
				else
				{
					m_AxisAccelerationZ_m_s = (double)value;
				}
            }
        }

        /// <summary>
        /// Gets or sets the maximum acceleration g of the mill axes in [m/s^2] that are being used in movemens between two millpoints or two drillpoints.
        /// </summary>
        [System.ComponentModel.Category("Device Settings")]
        public double MaxAxisAccelerationXY_m_s
        {
            get { return m_MaxAxisAccelerationXY_m_s; }
            set { m_MaxAxisAccelerationXY_m_s = value; }
        }

        /// <summary>
        /// Gets or sets the maximum acceleration g of the mill z axis in [m/s^2] that are being used in movemens between two millpoints or two drillpoints.
        /// </summary>
        [System.ComponentModel.Category("Device Settings")]
        public double MaxAxisAccelerationZ_m_s
        {
            get { return m_MaxAxisAccelerationZ_m_s; }
            set { m_MaxAxisAccelerationZ_m_s = value; }
        }

        /// <summary>
        /// Gets or sets the current times data(triple value array) for actu axis. [0]->actual; [1]->min; [2]->avg; [3]->max.
        /// </summary>
        [System.ComponentModel.Category("Device Settings")]
        public double[] MillingTimes
        {
            get
            {
                // Times with a negative first entry or fewer than four entries count as not read.
                if (m_MillingTimes == null || m_MillingTimes.Length < 4 || m_MillingTimes[0] < 0)
				{
					// During synchronization the current array, possibly null, is returned without
					// any device access.
					if (m_IsCurrentlySynchronizing)
					{
						return m_MillingTimes;
					}

                    double actual = -1;
                    double trajectoryMin = 0;
                    double trajectoryAvg = 0;
                    double trajectoryMax = 0;

                    if (isSettingsReadable())
                    {
                        if (m_Pritalio.MotionIO.GetTimesForMilling(ref actual, ref trajectoryMin, ref trajectoryAvg, ref trajectoryMax) >= 0)
                        {
                            m_MillingTimes = new double[4] { actual, trajectoryMin, trajectoryAvg, trajectoryMax };
                        }
                    }
                    else
                    {
						// Offline the placeholder {-1, 0, 0, 0} is stored; its negative first
						// entry makes the next get try the machine again.
						m_MillingTimes = new double[4] { actual, trajectoryMin, trajectoryAvg, trajectoryMax };
					}
				}

				return m_MillingTimes;
            }
            set
            {
                // Arrays with fewer than four entries are ignored.
                if (value.Length >= 4)
					m_MillingTimes = value;
			}
		}

		/// <summary>
		/// Gets or sets the current times data(triple value array) . [0]->actual; [1]->min; [2]->avg; [3]->max.
		/// </summary>
        [System.ComponentModel.Category("Device Settings")]
        public double[] DrillingTimes
		{
			get
			{
                if (m_DrillingTimes == null || m_DrillingTimes.Length < 4 || m_DrillingTimes[0] < 0)
                {
					if (m_IsCurrentlySynchronizing)
					{
						return m_DrillingTimes;
					}
					
                    double actual = -1;
					double pointMin = 0;
					double pointAvg = 0;
					double pointMax = 0;

                    if (isSettingsReadable())
                    {
						
                        if (m_Pritalio.MotionIO.GetTimesForDrilling(ref actual, ref pointMin, ref pointAvg, ref pointMax) >= 0)
                        {
                            m_DrillingTimes = new double[4] { actual, pointMin, pointAvg, pointMax };
                        }
                    }
                    else
                    {
						// Offline the placeholder {-1, 0, 0, 0} is stored, so the next get tries
						// the machine again.
						m_DrillingTimes = new double[4] { actual, pointMin, pointAvg, pointMax };
					}
				}
				return m_DrillingTimes;
			}
			set
			{
                if (value.Length >= 4)
                m_DrillingTimes = value;
            }
        }

		/// <summary>
		/// recomposed parameter describing velocity for machine jump movements (without drilling or milling moves)
		/// note: for movements between glue and the surface, m_TrajectoryVelocity_PenDown will be used
		/// </summary>
        [System.ComponentModel.Category("Device Settings")]
        public double JumpSpeedZ_mm_s
		{
			get 
			{
				if (m_JumpSpeedZ_mm_s <= 0 && isSettingsReadable())
				{
					// The Z jump speed is read with the Z axis code, in units per second, and
					// cached in the field.
					m_Pritalio.MotionIO.GetAxisVelocity((short)m_Pritalio.ZAxis.ZAxisCode, ref m_JumpSpeedZ_mm_s); //format given in units/sec
				}

				return m_JumpSpeedZ_mm_s;
			}
			set
			{
				if(value> 0)
					m_JumpSpeedZ_mm_s = value;
			}
		}

		/// <summary>
		/// Scaled resolution in x,y and z.
		/// </summary>
        [System.ComponentModel.Category("Device Settings"), GALDELIO.Core.Utility.Properties.Precision(6), GALDELIO.Core.Utility.Properties.ExpandablePrecision(6)]
        public Point3D ScaledResolution_mm
		{
			get
			{
				// Resolution is only read from the machine when it is readable; offline the stored
				// value, possibly null, is returned unchanged.
				if (isSettingsReadable())
				{
					if (m_ScaledResolution_mm == null)
					{
						m_ScaledResolution_mm = new Point3D(-1, -1, -1);
					}

					// Each axis is read separately and only while its value is still zero or
					// below, so known axes are never read again.
					if (m_ScaledResolution_mm.X <= 0)
					{
						Double scaledResolution_mm = 0;

						if( m_Pritalio.MotionIO.GetAxisResolution(0, ref scaledResolution_mm) >= 0)
						{
							m_ScaledResolution_mm.X = scaledResolution_mm;
						}
					}

					if (m_ScaledResolution_mm.Y <= 0)
					{
						Double scaledResolution_mm = 0;

						if (m_Pritalio.MotionIO.GetAxisResolution(1, ref scaledResolution_mm) >= 0)
						{
							m_ScaledResolution_mm.Y = scaledResolution_mm;
						}
					}

					// Z is only read for a moveable Z axis; otherwise it keeps the -1 placeholder.
					if (m_ScaledResolution_mm.Z <= 0 && m_Pritalio.ZAxis.IsMoveableAxis)
					{
						Double scaledResolution_mm = 0;

						if (m_Pritalio.MotionIO.GetAxisResolution((short)m_Pritalio.ZAxis.ZAxisCode, ref scaledResolution_mm) >= 0)
						{
							m_ScaledResolution_mm.Z = scaledResolution_mm;
						}
					}				
				}

				return m_ScaledResolution_mm;
			}
			set
			{
				//--- ensure only positive values are used ---
				if (value.X > 0 && value.Y > 0)
				{
					m_ScaledResolution_mm = value;
				}
			}
		}

		/// <summary>
		/// maximum rpm for actucont (read from machine with TransferToPc() )
		/// </summary>
		[System.ComponentModel.Category("Device Settings")]
		public Int64 MaxRotation_rpm
		{
			get
			{
				return m_MaxRotation_rpm;
			}
			set
			{
				m_MaxRotation_rpm = value;
			}
		}

		/// <summary>
		/// attribute variable that holds whether the system should use the pneumatic ports (for pritalios that support this)
		/// </summary>
		[System.ComponentModel.Category("Device Settings")]
		public bool UsePneumaticPressure
		{
			get
			{
				return m_UsePneumaticPressure;
			}
			set
			{
				m_UsePneumaticPressure = value;
			}
		}

        /// <summary>
        /// Gets or sets settings for warem-up regression and warm-up sequences
        /// </summary>
        [System.ComponentModel.Category("Spindle Warm Up Settings"), System.ComponentModel.Editor(typeof(GALDELIO.Core.Utility.UI.TypeEditorByProperties), typeof(System.Drawing.Design.UITypeEditor)), System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        public PritalioSettings_WarmUpInfo WarmUpInfo
        {
            get
            {
                return m_WarmUpInfo;
            }
            set
            {
                m_WarmUpInfo = value;
            }
        }

        /// <summary>
        /// XML [De-]Serialization-Method.
        /// Default value. [No need to store default value.]
        /// This method is called by the [De-]Serializer to determine whether
        /// this property should actually be serialized/deserialized.
        /// </summary>
        public bool ShouldSerializeWarmUpInfo()
        {
            if (m_WarmUpInfo == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// attribute variable that stores the backlash measured in mm for the X-Axis
        /// </summary>
        public double BacklashX_mm
        {
            get
            {
                return m_BacklashX_mm;
            }
            set
            {
                m_BacklashX_mm = value;
            }
        }

        /// <summary>
        /// attribute variable that stores the backlash measured in mm for the Y-Axis
        /// </summary>
        public double BacklashY_mm
        {
            get
            {
                return m_BacklashY_mm;
            }
            set
            {
                m_BacklashY_mm = value;
            }
        }

        /// <summary>
        /// attribute variable that stores the backlash measured in mm for the Z-Axis
        /// </summary>
        public double BacklashZ_mm
        {
            get
            {
                return m_BacklashZ_mm;
            }
            set
            {
                m_BacklashZ_mm = value;
            }
        }
        /// <summary>
        /// ...accessor for attribute m_DefaultRotationForCurrentTool
        /// format 0xzzrrrrrr; zz->index, rrrrrr->rpm
        /// note: invalid value is -1
        /// </summary>
        /// <returns>
        /// </returns>
        [System.ComponentModel.Category("Tool Dependant Settings")]
        public Int64 DefaultRotationForCurrentTool_rpm
		{
			get { return m_DefaultRotationForCurrentTool_rpm; }
            set { m_DefaultRotationForCurrentTool_rpm = value; }
        }

        /// <summary>
        /// Gets or sets the pendown velocity, that is chosen in order to write conductors/conductor pads.
        /// </summary>
        [System.ComponentModel.Category("Tool Dependant Settings")]
        public double PenDownVelocity_mm
		{
			get 
			{
				// Only a negative velocity is read from the machine; zero counts as a valid stored
				// value.
				if (m_PenDownVelocity_mm < 0 && isSettingsReadable() && m_Pritalio.IsConnected)
				{
					Double readVelocity_mm_s = 0;

					if (m_Pritalio.Pen.GetPenDownVelocityFromMachine(ref readVelocity_mm_s) == Result.Ok)
					{
						m_PenDownVelocity_mm = readVelocity_mm_s;
					}
				}

				return m_PenDownVelocity_mm;
			}
			set
			{
				// Offline the value is just stored; when readable it goes to the machine first and
				// is cached only if the pen accepts it, so the cache never holds a value the
				// machine refused.
				if (!isSettingsReadable())
				{
					m_PenDownVelocity_mm = value;
				}
				else
				{
					if (m_Pritalio.Pen.SetPenDownVelocity(value) == Result.Ok)
					{
						m_PenDownVelocity_mm = value;
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the velocity for trajectory pendown movements
		/// </summary>
        public double TrajectoryVelocity_PenDown_mm_s
		{
			get 
			{
				if (isSettingsReadable() && m_TrajectoryVelocity_PenDown_mm_s <= 0)
				{
					Double readVelocity_mm_s=0;
					
					int result = m_Pritalio.MotionIO.GetTrajectoryVelocityPenDown(ref readVelocity_mm_s);

					// A failed read stores -1, which satisfies the condition for reading again on
					// the next get.
					if (result < 0)
					{
	                    m_TrajectoryVelocity_PenDown_mm_s = -1;
					}
					else
					{
						m_TrajectoryVelocity_PenDown_mm_s = readVelocity_mm_s;
					}
				}
				
				return m_TrajectoryVelocity_PenDown_mm_s;
			}
			set
			{
				m_TrajectoryVelocity_PenDown_mm_s = value;
			}
		}

        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.Category("Tool Dependant Settings")]
        public double TrajectoryVelocity_PenUp_mm_s
        {
            get 
			{
				// Never cached or stored; every read goes to the machine, and 0 means not
				// available.
				if (isSettingsReadable())
				{
					Double readVelocity_mm_s = 0;

					int result = m_Pritalio.MotionIO.GetTrajectoryVelocityPenUp(ref readVelocity_mm_s);

					if (result < 0)
					{
						return 0;
					}

					return readVelocity_mm_s;
				}

				return 0;
			}
        }

        /// <summary>
        /// XML [De-]Serialization-Method.
        /// Default value. [No need to store default value.]
        /// This method is called by the [De-]Serializer to determine whether
        /// this property should actually be serialized/deserialized.
        /// </summary>
        public bool ShouldSerializeCameraOffset_mm()
        {
            return CameraOffset_mmSpecified;
        }

		/// <summary>
		/// Gets whether camera offset is set and the machine has a camera.
		/// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool CameraOffset_mmSpecified
		{
			get
			{
				// The offset is written only with a controller that has a camera whose default
				// availability is not Notmounted, so nothing is stored while unbound.
				return (m_CameraOffset_mm != null && m_Pritalio != null && 
						m_Pritalio.Camera != null && m_Pritalio.DefaultCameraAvailability != OptionState.Notmounted);
			}
		}

		/// <summary>
		/// camera offset (lateral) (only used if near focus camera is mounted to perform such targeting as LS drilling.
		/// Format: x in X-axis direction (to the right hand side in T23 topview) or y in lateral direction (to the left in T33 topview).
		/// </summary> 
        [System.ComponentModel.Category("Camera Settings")]
        public Point2D CameraOffset_mm
		{
			get { return m_CameraOffset_mm; }
			set { m_CameraOffset_mm = value; }
		}

        /// <summary>
        /// camera offset (vertical).
        /// </summary> 
        [System.ComponentModel.Category("Camera Settings")]
        public double CameraOffsetZ_mm
        {
			get { return m_CameraOffsetZ_mm; }
			set { m_CameraOffsetZ_mm = value; }
        }

        /// <summary>
        /// XML [De-]Serialization-Method.
        /// Default value. [No need to store default value.]
        /// This method is called by the [De-]Serializer to determine whether
        /// this property should actually be serialized/deserialized.
        /// </summary>
        public bool ShouldSerializeCameraOffsetZ_mm()
        {
            // Offsets at or below -100 mm are treated as unset and not written, which covers the
            // -500 default.
            if (m_CameraOffsetZ_mm <= -100)
                return false;

            return true;
        }

        /// <summary>
        /// XML [De-]Serialization-Method.
        /// Default value. [No need to store default value.]
        /// This method is called by the [De-]Serializer to determine whether
        /// this property should actually be serialized/deserialized.
        /// </summary>
        public bool ShouldSerializeCameraLastUsedLightValue_Percent()
        {
            // Only percentages from 0 to 100 are stored; the -1 reset value is left out.
            if (m_CameraLastUsedLightValue_Percent < 0 || m_CameraLastUsedLightValue_Percent > 100)
                return false;

            return true;
        }

		/// <summary>
		/// camera illumination uint8_t in [%], -1 is reset
		/// </summary>
		[System.ComponentModel.Category("Camera Settings")]
		public double CameraLastUsedLightValue_Percent
		{
			get { return m_CameraLastUsedLightValue_Percent; }
			set { m_CameraLastUsedLightValue_Percent = value; }
		}

        /// <summary>
        /// XML [De-]Serialization-Method.
        /// Default value. [No need to store default value.]
        /// This method is called by the [De-]Serializer to determine whether
        /// this property should actually be serialized/deserialized.
        /// </summary>
        public bool ShouldSerializeCameraFocusDistanceToSurface_mm()
        {
            if (m_Pritalio == null || m_Pritalio.Camera == null || m_CameraFocusDistanceToSurface_mm < 0)
				return false;

            return true;
        }

		/// <summary>
		/// camera focus height. Normally, this is the distance between the target to the lens.
		/// </summary>
		[System.ComponentModel.DisplayName("Camera Focus Distance to Surface (mm)")]
		[System.ComponentModel.Description("Value relative to surface, negative means: not defined")]
        [System.ComponentModel.Category("Camera Settings")]
		public double CameraFocusDistanceToSurface_mm
		{
			get { return m_CameraFocusDistanceToSurface_mm; }
			set { m_CameraFocusDistanceToSurface_mm = value; }
		}

        /// <summary>
        /// XML [De-]Serialization-Method.
        /// Default value. [No need to store default value.]
        /// This method is called by the [De-]Serializer to determine whether
        /// this property should actually be serialized/deserialized.
        /// </summary>
        /// <returns>always returns false</returns>
        public bool ShouldSerializeCameraFocusHeight_mm()
        {
            // This older name shares its field with CameraFocusDistanceToSurface_mm and is never
            // written, so old files still load into the same value.
            return false;
        }

        /// <summary>
        /// PARAM:CAMFOCUS - Read and write method for the camera focus height, ie the height over material surface the pritalio shoudl move to make the surface and the penhead in focus for a swivel camera; does not need to be specified unless behaviour A-3 is to be used.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public double CameraFocusHeight_mm
        {
			get { return m_CameraFocusDistanceToSurface_mm; }
			set { m_CameraFocusDistanceToSurface_mm = value; }
        }

        #region Dispenser Stuff

        // It's not obvious that some of these properties can be synchronized or not

        /// <summary>
        /// XML [De-]Serialization-Method.
        /// Default value. [No need to store default value.]
        /// This method is called by the [De-]Serializer to determine whether
        /// this property should actually be serialized/deserialized.
        /// </summary>
        /// <returns>always returns false</returns>
        public bool ShouldSerializeDispenserOffset_mm()
        {
            // The dispenser offset is written through DispenserOffset_mmForXMLSerializer instead;
            // this method only refers to a member name that is never written.
            return false;
        }

        /// <summary>
        /// XML [De-]Serialization-Method. Reads and writes the dispenser offset in XY.
        /// </summary>
        [System.ComponentModel.Category("Dispenser Settings"), System.Xml.Serialization.XmlElement("DispenserOffset_mm"), System.ComponentModel.Browsable(false)]
        public Point2D DispenserOffset_mmForXMLSerializer
        {
            get
            {
                // Goes through DispenserSettings, which creates the object if needed.
                return this.DispenserSettings.CurrentOffsetXY_mm;
            }
            set
            {
                this.DispenserSettings.CurrentOffsetXY_mm = value;
            }
        }

        /// <summary>
        /// XML [De-]Serialization-Method. Reads and writes the dispenser offset in Z.
        /// </summary>
        [System.ComponentModel.Browsable(false), System.ComponentModel.Category("Dispenser Settings"), System.Xml.Serialization.XmlElement("DispenserOffsetZ_mm")]
        public double DispenserOffsetZ_mmForXmlSerializer
        {
            get
            {
                return this.DispenserSettings.OffsetZ_mm;
            }
            set
            {
                this.DispenserSettings.OffsetZ_mm = value;
            }
        }

        /// <summary>
        /// XML [De-]Serialization-Method.
        /// Default value. [No need to store default value.]
        /// This method is called by the [De-]Serializer to determine whether
        /// this property should actually be serialized/deserialized.
        /// </summary>
        /// <returns>always returns false</returns>
        public bool ShouldSerializeDispenserOffsetZ_mmForXmlSerializer()
        {
            // Never written; old files that contain the element still feed the value into the
            // dispenser settings.
            return false;
        }

		/// <summary>
		/// XML [De-]Serialization-Method. Reads and writes the needle distance to the material.
		/// </summary>
        [System.Xml.Serialization.XmlElement("DispenseNeedleDistanceToMaterial_mm"), System.ComponentModel.Category("Dispenser Settings"), System.ComponentModel.Browsable(false)]
        public double DispenseNeedleDistanceToMaterial_mmForXmlSerializer
        {
            get
            {
                // Uses the field directly, not the lazy property, so the dispenser object has to
                // exist here; initMemberVariables creates it.
                return this.m_DispenserSettings.NeedleDistanceToMaterial_mm;
            }
            set
            {
                this.m_DispenserSettings.NeedleDistanceToMaterial_mm = value;
            }
        }

        /// <summary>
        /// XML [De-]Serialization-Method.
        /// Default value. [No need to store default value.]
        /// This method is called by the [De-]Serializer to determine whether
        /// this property should actually be serialized/deserialized.
        /// </summary>
        /// <returns>always returns false</returns>
        public bool ShouldSerializeDispenseNeedleDistanceToMaterial_mmForXmlSerializer()
        {
            // Never written, only read from older files.
            return false;
        }

        /// <summary>
        /// XML [De-]Serialization-Method. Reads and writes the pen down hub of the dispenser.
        /// </summary>
        [System.Xml.Serialization.XmlElement("PenDownHubDispenser_mm"), System.ComponentModel.Category("Dispenser Settings"), System.ComponentModel.Browsable(false)]
        public double PenDownHubDispenser_mmForXmlSerializer
        {
            get
            {
                return this.m_DispenserSettings.PenDownHub_mm;
            }
            set
            {
                this.m_DispenserSettings.PenDownHub_mm = value;
            }
        }

        /// <summary>
        /// XML [De-]Serialization-Method.
        /// Default value. [No need to store default value.]
        /// This method is called by the [De-]Serializer to determine whether
        /// this property should actually be serialized/deserialized.
        /// </summary>
        /// <returns>always returns false</returns>
        public bool ShouldSerializePenDownHubDispenser_mmForXmlSerializer()
        {
            // Never written, only read from older files.
            return false;
        }

        /// <summary>
        /// PARAM:DISPTIME - units[ms]: duration of dispense pulse
        /// </summary>
        [System.ComponentModel.Category("Dispenser Settings")]
        public double DispenseTime_ms
		{
			get { return m_DispenseTime_ms; }
			set { m_DispenseTime_ms = value; }
        }

        /// <summary>
        /// PARAM:DISPSTOPTIME - units[ms]: duration of dispense stop pulse (oval front geometry)
        /// </summary>
        [System.ComponentModel.Category("Dispenser Settings")]
        public double DispenseStopTime_ms
        {
			get { return m_DispenseStopTime_ms; }
			set { m_DispenseStopTime_ms = value; }
        }

		/// <summary>
		/// Gets or sets the time in [ms] that will be waited before the dispensor device is lifted up.
		/// </summary>
        [System.ComponentModel.Category("Dispenser Settings")]
        public double DispenseWaitTimeBeforePenUp_ms
		{
			get { return m_DispenseWaitTimeBeforePenUp_ms; }
			set { m_DispenseWaitTimeBeforePenUp_ms = value; }
		}

        /// <summary>
        /// XML [De-]Serialization-Method.
        /// Default value. [No need to store default value.]
        /// This method is called by the [De-]Serializer to determine whether
        /// this property should actually be serialized/deserialized.
        /// </summary>
        /// <returns>always returns false</returns>
        public bool ShouldSerializeDispenserCleaningTime_ms()
        {
            return false;
        }

		/// <summary>
		/// Gets or sets the dispenser cleaning time.
		/// </summary>
        [System.ComponentModel.Browsable(false), System.ComponentModel.Category("Dispenser Settings")]
        public double DispenserCleaningTime_ms
		{
			get { return DispenserSettings.DispenserCleaningTime_ms; }
			set { DispenserSettings.DispenserCleaningTime_ms = value; }
		}

        /// <summary>
        /// XML [De-]Serialization-Method.
        /// Default value. [No need to store default value.]
        /// This method is called by the [De-]Serializer to determine whether
        /// this property should actually be serialized/deserialized.
        /// </summary>
        /// <returns>always returns false</returns>
        public bool ShouldSerializeDispenserLogging()
        {
			return false;
        }

        /// <summary>
        /// Gets or sets wether the dispenser should be logged.
        /// </summary>
		[System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Category("Dispenser Settings")]
        public bool DispenserLogging
        {
			get {return DispenserSettings.DispenserLogging;}
			set{DispenserSettings.DispenserLogging = value;}
        }

        #endregion

        #region LifeTime Stuff

		/// <summary>
		/// Gets the total motor running time.
		/// </summary>
		[System.ComponentModel.Category("Life Time"), System.ComponentModel.Browsable(false), System.ComponentModel.ReadOnly(true)]
		public int TotalMotorRunningTime_s
		{
			get 
			{
				if (m_LifeTimeData != null)
				{
					// -1 means no lifetime data; the count itself is cast from an unsigned value.
					return (int)m_LifeTimeData.TotalMotorRunningTime_s;
				}
				
				return -1;
			}
			set
			{

				// Negative values are ignored, so the unsigned counter is never fed a negative
				// number.
				if (value >= 0 && m_LifeTimeData != null)
				{
					m_LifeTimeData.TotalMotorRunningTime_s = (uint)value;
				}
			}
		}

        /// <summary>
        /// XML [De-]Serialization-Method.
        /// Default value. [No need to store default value.]
        /// This method is called by the [De-]Serializer to determine whether
        /// this property should actually be serialized/deserialized.
        /// </summary>
        /// <returns>always returns false</returns>
        public bool ShouldSerializeTotalMotorRunningTime_s()
        {
            // Lifetime counters are written inside LifeTimeData, not as separate elements.
            return false;
        }

		/// <summary>
		/// Gets or sets life time settings for this pritalio.
		/// </summary>
        [System.ComponentModel.Category("Life Time"), System.ComponentModel.Editor(typeof(GALDELIO.Core.Utility.UI.TypeEditorByProperties), typeof(System.Drawing.Design.UITypeEditor)), System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        public GALDELIO.Machines.Pritalio.Auxiliaries.LifeTimeCounting.LifeTimeCountingData LifeTimeData
		{
			get { return m_LifeTimeData; }
			set { m_LifeTimeData = value; }
		}

        /// <summary>
        /// XML [De-]Serialization-Method.
        /// Default value. [No need to store default value.]
        /// This method is called by the [De-]Serializer to determine whether
        /// this property should actually be serialized/deserialized.
        /// </summary>
        public bool ShouldSerializeLifeTimeData()
        {
            if (m_LifeTimeData == null)
            {
                return false;
            }

            return true;
        }

		/// <summary>
		/// Gets or sets the current vacuum time.
		/// </summary>
		[System.ComponentModel.Category("Life Time"), System.ComponentModel.Browsable(false)]
		public int CurrentVacuumTime_s
		{
			get
			{
				if (m_LifeTimeData != null)
				{
					return (int)m_LifeTimeData.Vacuum_CurrentTime_s;
				}

				return 0;
			}
			set 
			{
				// Negative values are ignored; the counter is unsigned.
				if (value >= 0 && m_LifeTimeData != null)
				{
					m_LifeTimeData.Vacuum_CurrentTime_s = (uint)value;
				}
			}
		}

        /// <summary>
        /// XML [De-]Serialization-Method.
        /// Default value. [No need to store default value.]
        /// This method is called by the [De-]Serializer to determine whether
        /// this property should actually be serialized/deserialized.
        /// </summary>
        /// <returns>always returns false</returns>
        public bool ShouldSerializeCurrentVacuumTime_s()
        {
            return false;
        }

		/// <summary>
		/// Gets or sets the number of current tool changes/clamp operations.
		/// </summary>
		[System.ComponentModel.Category("Life Time"), System.ComponentModel.Browsable(false)]
		public int CurrentToolClampOperationCounter
		{
			get
			{
				if (m_LifeTimeData != null)
				{
					return (int)m_LifeTimeData.ClampCycles;
				}

				return 0;
			}
			set 
			{
				// This setter has no sign check, unlike the time counters above, and casts the
				// value to unsigned as given.
				if (m_LifeTimeData != null)
				{
					m_LifeTimeData.ClampCycles = (uint)value;
				}
			}
		}

        /// <summary>
        /// XML [De-]Serialization-Method.
        /// Default value. [No need to store default value.]
        /// This method is called by the [De-]Serializer to determine whether
        /// this property should actually be serialized/deserialized.
        /// </summary>
        /// <returns>always returns false</returns>
        public bool ShouldSerializeCurrentToolClampOperationCounter()
        {
            return false;
        }


        #endregion

        #region Vacuum Stuff

		/// <summary>
		/// Gets or sets the time that turns OFF the vacuum table in case that the device is ON, but idle [see implementation for Vacuums 
        /// to understand how it works]
		/// </summary>
        [System.ComponentModel.Category("Vacuum")]
        public double VacuumTable_SoftSwitchOffTime_s
        {
            get { return m_VacuumTable_SoftSwitchOffTime_s; }
            set { m_VacuumTable_SoftSwitchOffTime_s = value; }
        }

		
		/// <summary>
		/// Gets or sets the maximum time that the vacuum table is activated before switching it off (see also VacuumTable_SoftSwitchOffTime_s).
		/// </summary>
		/// <remarks>Only valid for E33.</remarks>
		[System.ComponentModel.Category("Vacuum"), System.ComponentModel.ReadOnly(true)]
		public Int32 MaxVacuumTime_s
		{
			get { return m_MaxVacuumTime_s; }
			set
			{
				// Negative values are ignored, so -1 stays until a non-negative value arrives.
				if (value >= 0)
				{
					m_MaxVacuumTime_s = value;
				}
			}
		}



        #endregion Vacuum stuff

		/// <summary>
		/// Sets the trajectory speed for a pen up movement via MOTION_IO
		/// automatically synchronizes!
		/// </summary>
		public GALDELIO.Core.Client.IContracts.Enumerations.Result SetTrajectoryVelocityPenUp(double theVelocity_mm_s)
		{
			// Nothing is stored when the machine is not readable; the cached jump speed changes
			// only when the machine accepts the value.
			if (isSettingsReadable())
			{
				Int32 iRetVal = m_Pritalio.MotionIO.SetTrajectoryVelocityPenUp(theVelocity_mm_s);

				if (iRetVal >= 0)
				{
					m_JumpSpeedXY_mm_s = theVelocity_mm_s;
					return GALDELIO.Core.Client.IContracts.Enumerations.Result.Ok;
				}
			}
            
			return GALDELIO.Core.Client.IContracts.Enumerations.Result.ErrCannotSetProperty;
		}

        #region Material settings

        /// <summary>
        /// Settings about the Material on top of the machine.
        /// </summary>
        [System.ComponentModel.Category("Material")]
        [System.ComponentModel.Editor(typeof(GALDELIO.Core.Utility.UI.TypeEditorByProperties), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		public PritalioSettings_Material MaterialSettings
        {
            get
			{
                if (m_MaterialSettings == null)
				{
                    // Created on demand with the controller as it is at this time, so the XML
                    // forwarding properties below never see null.
                    m_MaterialSettings = new PritalioSettings_Material(m_Pritalio);
				}

				return m_MaterialSettings;
			}
            set
			{
                m_MaterialSettings = value;
            }
        }

        /// <summary>
		/// XML [De-]Serialization-Method.
		/// Default value. [No need to store default value.]
		/// This method is called by the [De-]Serializer to determine whether
		/// this property should actually be serialized/deserialized.
		/// </summary>
		public bool ShouldSerializeMaterialSettings()
		{
            return m_MaterialSettings != null;
		}

        /// <summary>
        /// XML [De-]Serialization-Method.
        /// Method that is used to store information about the inserted material (the intermediate material),
        /// transparently.
        /// </summary>
        [System.Xml.Serialization.XmlElement("Material_InsertedType")]
        [System.ComponentModel.Category("Material")]
        [System.ComponentModel.ReadOnly(true)]
        [System.ComponentModel.Browsable(false)]
        public string Material_InsertedTypeForXMLSerializer
        {
            get
            {
                return this.MaterialSettings.Material_InsertedType;
            }
            set
            {
                this.MaterialSettings.Material_InsertedType = value;
            }
        }

		/// <summary>
		/// XML [De-]Serialization-Method.
		/// Default value. [No need to store default value.]
		/// This method is called by the [De-]Serializer to determine whether
		/// this property should actually be serialized/deserialized.
		/// </summary>
		public bool ShouldSerializeMaterial_InsertedTypeForXMLSerializer()
		{
			// Material type and thickness are written inside MaterialSettings; these elements are
			// only read from older files.
			return false;
		}

        /// <summary>
        /// XML [De-]Serialization-Method.
        /// Method that is used to store the thickness of the inserted material (the intermediate material),
        /// transparently.
        /// </summary>
        [System.Xml.Serialization.XmlElement("Material_SurfaceThickness_mm")]
        [System.ComponentModel.Category("Material")]
        [System.ComponentModel.ReadOnly(true)]
		[System.ComponentModel.Browsable(false)]
        public double Material_SurfaceThickness_mmForXMLSerializer
        {
            get
            {
                return this.MaterialSettings.Material_SurfaceThickness_mm;
            }
            set
            {
                this.MaterialSettings.Material_SurfaceThickness_mm = value;
            }
        }



		/// <summary>
		/// XML [De-]Serialization-Method.
		/// Default value. [No need to store default value.]
		/// This method is called by the [De-]Serializer to determine whether
		/// this property should actually be serialized/deserialized.
		/// </summary>
		public bool ShouldSerializeMaterial_SurfaceThickness_mmForXMLSerializer()
		{
			return false;
		}

        #endregion


    }

	#endregion properties
}
