using System;

namespace GALDELIO.CPro2DBase.Machines.Enumerations
{

	/// <summary>
	/// Enumeration which represents the last operation has been performed
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public enum ActiveOperation
	{
		Unknown = 0,
		ReadFiducials = 1,
		ToolExchange = 2,
		MachineSetUpDialog = 3,
		ToolAdjusting = 4,
		TeachToolExchange = 5,
		AutoFocus = 6,
		Glasmaster = 7,
		TeachMaterialHeight25D = 8,
		StencilBoardForAdjustment = 9,
		AlignAutomatic,
		AlignCirclesToPilotHoles,
		Alignment,
		BondWireTop,
		CONTACT_POINTS,
		CamDialogOpen,
		DISPENSE,
		Detect,
		Drawing,
		Drilling,
		Engraving,
		Etching,
		ExecuteProgramFromQrCode,
		FIDUCIALAID,
		FiducialConfirm,
		FiducialSearch = ReadFiducials,
		HEAD_TO_REFERENCE = 26,
		Interaction,
		KeepToolInClamp,
		LASER,
		LASER_DRILLING_TASK,
		LASER_DRILLING_TESTCORRECTION,
		LSC,
		LSCMeasurement,
		LaserMarking,
		MACHINE_SETUP = MachineSetUpDialog,
		MANUAL_POSITIONING = 36,
		MARK,
		MachineInitialize,
		MachineSetUp = MachineSetUpDialog,
		MeasureMillingWidth = 40,
		Milling,
		MillingDepthAdjusting,
		MillingWidth,
		PCBLivingAdjustment,
		PCBVacuumOn,
		PROCESSING_3D,
		PatternRecognition,
		Process,
		REFERENCEHOLEDRILLING,
		SetUp,
		SetUpWizard,
		Setup,
		SetupTeachingOps,
		TAKE_POSITIVE_IMAGE,
		TRACK,
		TeachingSetUps,
		TrackingCalibration,
		WaitForLowPressure,
		eAOCarriageUpDown,
		TOOL_EXCHANGE = ToolExchange,
		Tooling = ToolExchange,
	}

	/// <summary>
	/// Enumeration which represents the direction of lines, which all need to be parallel
	/// </summary>
	[System.Runtime.InteropServices.ComVisible( false )]
	public enum LineOrientation
	{
		Unknown = 0,
		Horizontal = 1,
		Vertical = 2,
		AllLines = 3,
		All = AllLines,
		Diagonal = 5,
		OBLIQUE,
		PARALLEL,
		PERPENDICULAR,
	}

    /// <summary>
    /// Type of the head/pcbTool in the machine
    /// </summary>
	[System.Runtime.InteropServices.ComVisible( true )]
    public enum HeadTypes
    {
        /// <summary>
        /// head is unknown
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// because it is just a mill-drill
        /// </summary>
        MillDrill = 1,
        /// <summary>
        /// because it is a camera head
        /// </summary>
        Camera = 2,
        /// <summary>
        /// because it is a glue-dispenser
        /// </summary>
        Dispenser = 3,
        // The names the other parts give the unknown, mill-drill, camera or dispenser head take its value (the laser's names
        // the laser's), so a head set under one name is found where another part tests it under another; a head of its own
        // keeps its own value.
        Aimer = 4,
        AlphaLaser = 5,
        Area = 6,
        Brush = 7,
        CAMERA = Camera,
        CAMERAHEAD = Camera,
        CameraHead = Camera,
        CameraLens = 11,
        CleanMill = 12,
        ColdFlow = 13,
        Combi = 14,
        DISPENSER = Dispenser,
        Dancer = 16,
        Dispense = Dispenser,
        DispenseHead = Dispenser,
        DispenserHead = Dispenser,
        Dispensing = Dispenser,
        DispensingHead = Dispenser,
        Drill = 22,
        Drilling = MillDrill,
        Engraving = 24,
        GaldelioUvHead = 25,
        Graver = 26,
        HEADTYPE_CAMERA = Camera,
        HEAD_TYPE_FLEX = 28,
        Head1 = 29,
        HighPrecision = 30,
        LASER = Laser,
        LDD100 = 32,
        LPMS_FH3_H10 = 33,
        Laser = 34,
        LaserHead = Laser,
        LaserMarking = Laser,
        Laser_SPINDLE_HEAD = 37,
        MECHANICAL = 38,
        MILDRILL = MillDrill,
        MILLINGHEAD = MillDrill,
        Manual_HEAD = 41,
        Material_thickness = Dispenser,
        MaxiHead92Laser = 43,
        Mill = MillDrill,
        MillSpindleB = 45,
        Milling = MillDrill,
        MillingHead = MillDrill,
        MillingSpindle = MillDrill,
        MillingSpindle3D = 49,
        MulticamHead = Camera,
        NONE_HEAD = Unknown,
        Nibbler = 52,
        None = Unknown,
        NotValid = 54,
        OneRotated = 55,
        PritalioType = 56,
        ProtoWeld = 57,
        Reference = 58,
        Standard = 59,
        SubMinHead = 60,
        TeachCamera = 61,
        Tombstone = 62,
        Tool = 63,
        ToolCarrier = Dispenser,
        ToolHead = 65,
        Tooling = 66,
        UI = 67,
        UVLaser = 68,
        Undefined = Unknown,
        VariableHead = 70,
        VectronHead = 71,
        VisionHead = 72,
        XYStage = 73,
        eNoUHFAutomatic = 74,
        eTopographyColor = Dispenser,
        eUHF = 76,
        MicroFrezsWithGP = 77,
        // the camera head offset teaching names the camera and the working (mill-drill) head so
        mtCameraHead = Camera,
        mtWorkingHead = Mill,
        // 034's head switch names the laser head and the head of every other tool as 035's tool exchange picks them
        NF_HEAD = Laser,
        Laser_HEAD = Mill,
    }

	/// <summary>
	/// responsible Application that created and configures the machine object
	/// </summary>
	[System.Runtime.InteropServices.ComVisible( false )]
	public enum HostApplication
	{
		/// <summary>
		/// Implicit values 0 to 4, so the member order fixes the numbers.
		/// </summary>
		Unknown,
		TestApplication,
		BoardMaster,
		CircuitPro,
		SetUpTool,
		Alcyone,
		AutomaticLaserCutter,
		BOARDMASTER = BoardMaster,
		BackendSimulation = 8,
		BasicBackendSimulation,
		CAD_APPLICATION,
		CIRCUITCAM,
		CIRCUITPRO = CircuitPro,
		CPMFC = 13,
		CPro = CircuitPro,
		CamManager = 15,
		Caritasys,
		CircuitBoardPlotter,
		DESIGNER,
		Dalmevel_CircuitBoardPlotter,
		Diagnostics,
		HDPGUI,
		HDPWCMD,
		HM,
		HardwareAdjustment,
		ImportExport,
		KADMASTER,
		LCADevice,
		LaserCAMFCU2,
		MachineService,
		NotSet = Unknown,
		PRITALIO_MDS = 31,
		Pcb,
		Pick,
		Pritalio,
		PritalioMachine,
		PritalioProto,
		Pritalio_E104,
		ProtoEngraver,
		Remote,
		SERVICE,
		SILVERSCOPE2,
		Service,
		ServiceTool,
		SetUp = SetUpTool,
		SettingsCreator = 45,
		TEST_APPLICATION = TestApplication,
		_25DInterface = 47,
		circuitPro = CircuitPro,
		hostProcess = 49,
	}

	/// <summary>
	/// this Enum defines the different processing modes
	/// </summary>
	[System.Runtime.InteropServices.ComVisible( true )]
	public enum ProcessingMode
	{
		SYNCHRONOUS = 0,
		ASYNCHRONOUS = 1,
		Synchronous = SYNCHRONOUS,
		Asynchronous = ASYNCHRONOUS,
		NORMAL_MODE = SYNCHRONOUS,
		Automatic,
		BDMASTER,
		BoardFlipDetection,
		ComponentPlacement,
		Cut,
		DrillingMachine,
		Engraving,
		FAST,
		FORCE_PEN_USAGE,
		GM5,
		Immediate = SYNCHRONOUS,
		Inactive = 12,
		MANUAL,
		Manual,
		Mill,
		Milling,
		MillingLaser,
		NONE,
		None,
		Normal = SYNCHRONOUS,
		Off = 21,
		PCB_MODE,
		PROCESSINGMODE_ETCHING,
		Processing,
		ProductLineMode,
		RoutingDetection,
		SERIAL,
		Simulation,
		Standard,
		Test,
		TestMoveMode,
		ToProcessing,
		Workpiece,
		ePMJog,
		plDrilling,
		plMilling,
		Job = ASYNCHRONOUS,
		Direct = SYNCHRONOUS,
	}

	/// <summary>
	/// different modes the DepthProcessMode can operate in
	/// </summary>
	[System.Runtime.InteropServices.ComVisible( true )]
	public enum DepthProcessMode
	{
		/// <summary>
		/// makes a simple Z-Move (no obvious dependency to the depthAdditive)
		/// 1			+ depthAdditiveParameter.GPFile_AdditiveInMicrometer 	+ toolParamsBase.toolOffset.OffsetInMM
		/// 2			+ depthAdditiveParameter.GPFile_AdditiveInMicrometer	//toolParamsBase.toolOffset.OffsetInMM
		/// </summary>
		D2Mode = 0,

		/// <summary>
		/// depthAdditive is applied in the xy-plane at the end of the contour. The tool just ablades the current material to target depth
		/// 1 + depthAdditiveParameter.GPFile_AdditiveInMicrometer 	+ toolParamsBase.toolOffset.OffsetInMM	=> XY displacement build from this value
		/// 2 + depthAdditiveParameter.GPFile_AdditiveInMicrometer	+ toolParamsBase.toolOffset.OffsetInMM	=> XY displacement build from this value
		/// </summary>
		PocketMode = 1,

		/// <summary>
		/// Special mode for "2.5D" mode. depthAdditive follows the contour (as much the tool offset behaves too). Additionaly
		/// the original base clearance of the contour is bypassed by the operation.
		/// that means that the level where a tool stop for safety reasons is changed (e.g. after a frame)
		/// </summary>
		D25Mode = 2,

		/// <summary>
		/// Special mode for "3D" mode. Like 25D except that it does not use the original base clearance and the user
		/// can specify a custom base clearance absolutely through the extra app that generates the .th file.
		/// </summary>
		D3Mode = 3,

		/// <summary>
		/// This mode is for the cutting with the pcb camera head
		/// With this mode the depth additive and offset are not applied additionally to the working height (ramp etc.). The settings for working height, depth additive and offset are used as the
		/// working height itselves upper layers. Additionally the diving is done with a constant velocity instead of the depending on the milling depth.
		/// </summary>
		IncrementalMillingMode = 4,
		
		/// <summary>
		/// same like incremental milling but with drilling feedrate
		/// </summary>
		IncrementalDrillingMode = 5,

		/// <summary>
		/// Like IncrementalDrillingMode, for the 2.5D case.
		/// </summary>
		IncrementalDrillingMode25D = 6,

		/// <summary>
		/// Unknown mode
		/// </summary>
		Unknown = 7,
		ABSDepth,
		AJ_StorageRoutine,
		Absolute,
		CUTTING_OR_POT_ISOLATION,
		Combined,
		CutUpInvalid,
		Drill,
		Drilling,
		DrillingMode = Drilling,
		DrillingStepMode = DrillingSteps,
		DrillingSteps = 18,
		EngravingMultipleDepths25D,
		EngravingSingleDepth,
		Invalid,
		LaserArea,
		LaserAutomatic,
		Milling,
		Milling0_35mm_Higher,
		MillingDepth25 = D25Mode,
		MillingDepth3D = D3Mode,
		MillingLoopMode = 28,
		None = Unknown,
		NotDefined = Unknown,
		Pocket = PocketMode,
		ProcessMode = 32,
		Radout,
		Scratch,
		Stepwise,
		ThroughCut,
		ThroughCut_Higher,
		ParallelCalibratedDrill,
		// the 0.35 mm milling mode that 034's depth check gives a pocket (or zero-depth) toolpath is the pocket mode its elements' pen state takes
		Milling0_35mm = Pocket,
		// the 2D mode (milling or etching) that 029's material parameters switch to and start in
		MILLING_OR_ETCHING = D2Mode,
	}

	/// <summary>
	/// Mode the application is running in
	/// </summary>
	[System.Runtime.InteropServices.ComVisible( true )]
	public enum ApplicationMode
	{
		UNKNWOWN = 0,
		NORMAL = 1,
		SERVICE = 2,
		Automatik,
		CAMMode,
		DEVELOPMENT,
		Default = NORMAL,
		Drilling = 7,
		FCU2,
		GALDELIO_Service = SERVICE,
		INTERACTIVE = 10,
		Normal = NORMAL,
		Process = 12,
		Service = SERVICE,
		Setup = 14,
		Simulation,
		Stand_alone,
		TeachIn,
		Testing,
	}

	/// <summary>
	/// Source of the calibration data
	/// </summary>
	[System.Runtime.InteropServices.ComVisible( true )]
	public enum CalibrationReadState
	{
		Unknown = 0,
		CalibrationReadFromMachine = 1,
		NoCalibrationFound = 2,
		CalibrationFromFile = 3,
		FileLoaded = CalibrationFromFile,
		NOT_READ_YET = Unknown,
		NoFile = NoCalibrationFound,
		RefreshCalibration = 7,
		bNever,
	}

	/// <summary>
	/// Information codes reported by the camera
	/// </summary>
	[System.Runtime.InteropServices.ComVisible( true )]
	public enum CameraInfoCodes
	{
		Unknown = 0,
		OperationAbortedBecauseOfError = 1,
		ConnectionLost = 2,
		CameraConnected = 3,
		CameraViewHidden = 4,
		ConnectedSuccessfully = CameraConnected,
		ConnectionFailure = 6,
		ConnectionSearch,
		NotConnected,
	}

	/// <summary>
	/// Kind of position to be reported
	/// </summary>
	[System.Runtime.InteropServices.ComVisible( false )]
	public enum CurrentPosition
	{
		Physical = 0,
		Expected = 1,
		Absolut,
		Actual = Physical,
		ActualSoft = 4,
		Axis,
		CURRENT = Physical,
		Current = Physical,
		DestinationPosition = Expected,
		Drive = 9,
		Last,
		Machine,
		Mean,
		Processing,
		REFERENCE,
		Real = Physical,
		Setup = 16,
		Target = Expected,
		Transformed = 18,
		Useraxis,
		mtRealPosition = Physical,
		xyzAxes = 21,
	}

	/// <summary>
	/// Axis a mirroring is done about
	/// </summary>
	[System.Runtime.InteropServices.ComVisible( true )]
	public enum MirroringAxisType
	{
		XAxis = 0,
		YAxis = 1,
		Other = 2,
		Default,
		Disabled = NONE,
		DoMirroringObject = 5,
		MaX = XAxis,
		NONE = 7,
		NoAxis = NONE,
		NoMirroring = NONE,
		None = NONE,
		X = XAxis,
		XY = 12,
		X_Axis = XAxis,
		Y_AXIS = YAxis,
		Y_Axis = YAxis,
		eMirrorNone = NONE,
		yAxis = YAxis,
	}

	/// <summary>Controller board types the click move tells apart.</summary>
	public enum BoardTypes
	{
		eNone,
		eCP103,
		eC103,
	}

	/// <summary>Backside milling modes the click move tells apart.</summary>
	public enum BacksideModes
	{
		eNone,
		eMillBacksideWidthAntialiasing,
	}
}
