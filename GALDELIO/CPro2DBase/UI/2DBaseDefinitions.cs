using System;
using System.ComponentModel;
using GALDELIO.Core.Utility.Localization;

namespace GALDELIO.CPro2DBase.UI
{
	/// <summary>
	/// These values are not consecutive, 0 and 3. Code that maps them by value must use these
	/// numbers, not the enum's position.
	/// </summary>
	public enum LineStyle
	{
		Solid = 0x00,
		Dashed = 0x03
	}

	/// <summary>
	/// These are bit flags that choose which input panels a geometry layout shows, and they combine
	/// with |. Each new single flag needs the next unused power of two.
	/// </summary>
	[Flags]
	public enum GeomLayoutParametes
	{
		None = 0x00,
		LayerSelector = 0x01,
		PhaseSelector = 0x02,
		ToolSelector = 0x04,
		ApertureSelector = 0x08,
		UserPanel = 0x10,
		CoordinatSystem = 0x20,
		CenterInput = 0x40,
		DiameterInput = 0x80,
		/// <summary>
		/// This is a combined value, not a separate bit: 0x40 | 0x80 = 0xC0. A test with
		/// HasFlag(CircleInput) needs both bits set.
		/// </summary>
		CircleInput = (CenterInput | DiameterInput),
		StartPointInput = 0x100,
		EndPointInput = 0x200,
		ArcInput = 0x400,
		CurveWidthInput = 0x800,
		ElementType = 0x1000,
	}

	public enum CreationObjectType
	{
		Geometry,
		ToolpathAndGeometry,
	}

	public enum CreationType
	{
		Single,
		Multiple,
	}

	/// <summary>
	/// The Description strings are localization keys that the converter looks up. They are not
	/// display text, so renaming a key breaks the lookup.
	/// </summary>
	[TypeConverter(typeof(LocalizedEnumConverter))]
	public enum DataTypeHPGL
	{
		[Description("IT_TOOLPATH")]
		Toolpath,
		[Description("IT_GEOMETRY")]
		Geometry,
	}

	[TypeConverter(typeof(Core.Utility.Localization.LocalizedEnumConverter))]
	public enum GeomArcDirection
	{
		[Description("IT_CLOCKWISE")]
		Clockwise,
		[Description("IT_COUNTER_CLOCKWISE")]
		CounterClockwise,
	}
}
namespace GALDELIO.CPro2DBase.UI
{
	/// <summary>
	/// IDs for settings, contiguous from 1000 to 1110. The numbers overlap OperationID2DBase values
	/// but belong to a separate enum. Stored settings refer to these numbers, so append new IDs at
	/// the end and do not renumber existing ones.
	/// </summary>
	public enum Parameter2DBase
	{
		MachineCount = 1000, // ID of parameter
		ApertureListsLibraryFile = 1001, // ID of parameter
		SupportedFormats = 1002, // ID of parameter
		Background2D = 1003, // ID of parameter
		DisplayGrid2D = 1004, // ID of parameter
		SnapToGrid2D = 1005, // ID of parameter
		GridX2D = 1006, // ID of parameter
		GridY2D = 1007, // ID of parameter
		SceneRectangleColor = 1008, // ID of parameter
		PageOutLines = 1009, // ID of parameter
		MajorLinesAlpha = 1010, // ID of parameter
		MinorLinesAlpha = 1011, // ID of parameter
		Background2DMachining = 1012, // ID of parameter
		MaterialAreaShown = 1013, // ID of parameter
		MaxProcessAreaColor = 1014, // ID of parameter
		MaxProcessAreaStyle = 1015, // ID of parameter
		WorkAreaColor = 1016, // ID of parameter
		WorkAreaStyle = 1017, // ID of parameter
		CameraAreaColor = 1018, // ID of parameter
		CameraAreaStyle = 1019, // ID of parameter
		MaterialAreaColor = 1020, // ID of parameter
		MaterialAreaLineStyle = 1021, // ID of parameter
		PlacementAreaColor = 1022, // ID of parameter
		ServiceAreaColor = 1023, // ID of parameter
		ServiceAreaWidth = 1024, // ID of parameter
		ServiceAreaHeight = 1025, // ID of parameter
		Background3D = 1026, // ID of parameter
		ShowGeomInDataView = 1027, // ID of parameter
		DynamicHilightPolicy = 1028, // ID of parameter
		ToolpathSelectionModeCamView = 1029, // ID of parameter
		ToolpathSelectionModeMachView = 1030, // ID of parameter
		AnchorPointX = 1031, // ID of parameter
		AnchorPointY = 1032, // ID of parameter
		GeomEditMode = 1033, // ID of parameter
		MaxDisplayedMoving = 1034, // ID of parameter
		FiducialDiameter = 1035, // ID of parameter
		CurveCombineTolerance = 1036, // ID of parameter
		EditCurvePrecision = 1037, // ID of parameter
		ToolpathArcApproximation = 1038, // ID of parameter
		CoordAbsolut = 1039, // ID of parameter
		CoordCartesian = 1040, // ID of parameter
		ImportAssignmentFile = 1041, // ID of parameter
		ApertureTemplatesFile = 1042, // ID of parameter
		AdjustFiles = 1043, // ID of parameter
		ExportConfigFile = 1044, // ID of parameter
		LastUsedConfiguration = 1045, // ID of parameter
		ToolConversionTable = 1046, // ID of parameter
		ImportPreviewColor = 1047, // ID of parameter
		CompactData = 1048, // ID of parameter
		FilterCurve = 1049, // ID of parameter
		WatchMode = 1050, // ID of parameter
		WatchModeInterval = 1051, // ID of parameter
		UseLayerPolarity = 1052, // ID of parameter
		RotateSquare = 1053, // ID of parameter
		StepAndRepeatToFlash = 1054, // ID of parameter
		RotateAMOctagon = 1055, // ID of parameter
		UseLayerName = 1056, // ID of parameter
		Set360gradInterpolationAsDefault = 1057, // ID of parameter
		ExellonFiducialDiameter = 1058, // ID of parameter
		PinHoleDiameter = 1059, // ID of parameter
		DXFDefaultFont = 1060, // ID of parameter
		HPGLDataType = 1061, // ID of parameter
		HPGLResolution = 1062, // ID of parameter
		HPGLResolutionUnit = 1063, // ID of parameter
		MachineName = 1064, // ID of parameter
		IsLocalMachine = 1065, // ID of parameter
		RemoteAddress = 1066, // ID of parameter
		MaxProcessingArea = 1067, // ID of parameter
		WorkingArea = 1068, // ID of parameter
		ToolHoldersCoordinates = 1069, // ID of parameter
		InstalledTools = 1070, // ID of parameter
		MachineType = 1071, // ID of parameter
		MachineTypeConnected = 1072, // ID of parameter
		MachineOptions = 1073, // ID of parameter
		Tools = 1074, // ID of parameter
		DispenserTools = 1075, // ID of parameter
		ThrougHolePlating = 1076, // ID of parameter
		MultilayerPress = 1077, // ID of parameter
		SurfaceFinishing = 1078, // ID of parameter
		CADSystem = 1079, // ID of parameter
		LayerNumber = 1080, // ID of parameter
		Substrate = 1081, // ID of parameter
		PPWThrougHolePlating = 1082, // ID of parameter
		PPWSurfaceFinishing = 1083, // ID of parameter
		AbortInfo = 1084, // ID of parameter
		PhaseID = 1085, // ID of parameter
		ProcessTask = 1086, // ID of parameter
		ToolpathNumber = 1087, // ID of parameter
		ElementNumber = 1088, // ID of parameter
		TransactionID = 1089, // ID of parameter
		RepeatModeCurrentDepth = 1090, // ID of parameter
		PlacementBaseTranslationVectorX = 1091, // ID of parameter
		PlacementBaseTranslationVectorY = 1092, // ID of parameter
		PlacementMultiplicationNumberX = 1093, // ID of parameter
		PlacementMultiplicationNumberY = 1094, // ID of parameter
		PlacementMultiplicationOffsetX = 1095, // ID of parameter
		PlacementMultiplicationOffsetY = 1096, // ID of parameter
		PlacementSpacingX = 1097, // ID of parameter
		PlacementSpacingY = 1098, // ID of parameter
		PlacementRotationAngle = 1099, // ID of parameter
		/// <summary>
		/// The suffixes _mm, _percent and _s in these names give the unit of the stored value.
		/// </summary>
		AlignmentSearchAreaLength_mm = 1100, // ID of parameter
		AlignmentMinFiducialQuality_percent = 1101, // ID of parameter
		AlignmentMaxCenteringTries = 1102, // ID of parameter
		AlignmentDistanceForDirectAcceptance_mm = 1103, // ID of parameter
		AlignmentShowFiducialTime_s = 1104, // ID of parameter
		AlignmentManualCentering = 1105, // ID of parameter
		AlignmentAskForAcceptance = 1106, // ID of parameter
		AlignmentDiameterTolerance_mm = 1107, // ID of parameter
		AlignmentStepAndRepeatFiducials = 1108, // ID of parameter
		AlignmentObjects = 1109, // ID of parameter
		GrindingJob = 1110, // ID of parameter
	}
}
