namespace GALDELIO.Pritalio.UI
{
  /// <summary>
  /// Identification of different operations
  /// </summary>
  public enum OperationID
  {
    /// <summary>
    /// Insulate, mill or drill
    /// </summary>
    InsulateMillDrill       = 1001,

    /// <summary>
    /// Contour routing
    /// </summary>
    ContourRouting          = 1002,

    /// <summary>
    /// Edit aperture list
    /// </summary>
    ApertureLists           = 1003,

    /// <summary>
    /// DefineText
    /// </summary>
    DefineText              = 1006,

    /// <summary>
    /// Filter by aperture
    /// </summary>
    SelectByAperture        = 1007,

    /// <summary>
    /// Create a open path
    /// </summary>
    CreateOpenPath          = 1008,
    
    /// <summary>
    /// Create a closed path
    /// </summary>
    CreateClosedPath        = 1009,
    
    /// <summary>
    /// Create a polygon 
    /// </summary>
    CreatePolygon           = 1010,
    
    /// <summary>
    /// Create a rectangle
    /// </summary>
    CreateRectangle         = 1011,
    
    /// <summary>
    /// Create a circle
    /// </summary>
    CreateCircle            = 1012,

    /// <summary>
    /// Create a circle path
    /// </summary>
    CreateCirclePath        = 1013,

    /// <summary>
    /// Create a polygon with cutouts
    /// </summary>
    CreatePolygonWithCutouts= 1014,

    /// <summary>
    /// Create a copper pouring
    /// </summary>
    CreateCopperPouring    = 1015,

    /// <summary>
    /// Create a flash
    /// </summary>
    CreateFlash             = 1016,

    /// <summary>
    /// Create a fiducial
    /// </summary>
    CreateFiducial          = 1017,
    
    /// <summary>
    /// Create a drill hole
    /// </summary>
    CreateDrillHole         = 1018,

    /// <summary>
    /// Create a fixed circle
    /// </summary>
    CreateFixedCircle       = 1020,

    /// <summary>
    /// Create a rubout
    /// </summary>
    CreateRubout            = 1021,

    /// <summary>
    /// Create a general milling toolpath based on the current selection
    /// </summary>
    ConvertToToolpath       = 1022,

    /// <summary>
    /// Climp base on current selection, make unselected selected
    /// </summary>
    InvertSelection2D       = 1023,

    /// <summary>
    /// Edit the current selcted gemotry
    /// </summary>
    EditGeometry            = 1025,

    /// <summary>
    /// Closes an open gemetry
    /// </summary>
    CurveClose              = 1026,

    /// <summary>
    /// Joins to geometries to one geometry
    /// </summary>
    CurveCombine            = 1027,

    /// <summary>
    /// Broke down a geomety to segments
    /// </summary>
    ConvertToPolygon        = 1028,

    /// <summary>
    /// Convert to a open geometry
    /// </summary>
    ConvertToPath           = 1029,
    
    /// <summary>
    /// Joins two polygons to one polygon
    /// </summary>
    PolygonCombine          = 1030,

    /// <summary>
    /// Convert to flash based on a drawn window
    /// </summary>
    DrawToFlash             = 1031,

    /// <summary>
    /// Convert to flash based on selection
    /// </summary>
    CombineToFlash          = 1032,

    /// <summary>
    /// Compare geometry with flash and do a selection base on the comapre
    /// </summary>
    CompareToFlash          = 1033,

    /// <summary>
    /// Append an open to an other open gemeotry
    /// </summary>
    AppendOpenPath          = 1034,

    /// <summary>
    /// Placement (Step and Repeat)
    /// </summary>
    StepAndRepeat           = 1035,

    /// <summary>
    /// Checks if the layout fullfilled the selected criteria
    /// </summary>
    RuleCheck               = 1036,

    /// <summary>
    /// The values are stored IDs. OperationConnection passes (int)MachineConnect to its base class,
    /// so changing a value breaks that lookup. Values are not in order and have gaps, for example
    /// 1019, 1024, 1078 and 1079 are unused.
    /// </summary>
    Measure                 = 1037,

    /// <summary>
    /// Any distance measuring operation (General measure tool)
    /// </summary>
    Distance                = 1038,

    /// <summary>
    /// Open Curve commands tool box
    /// </summary>
    CurveOperations         = 1039,

    //
    // SECTION of Operations that asociated with Wizard
    //

    EquipmentConfigurationWizard  = 1040,
    /// <summary>
    /// The wizard IDs are 1040 to 1044 plus 1130; DispenseProcessWizard sits far from its group.
    /// </summary>
    ProcessPlanningWizard         = 1041,
    DataPreparationWizard         = 1042,
    BoardProductionWizard         = 1043,
    DispensePreparationWizard     = 1044,    
    /// <summary>
    /// The next group is not in order: ProcessAll = 1045 and ProcessStop = 1047 come before
    /// ProcessToolpath = 1053.
    /// </summary>
    DispenseProcessWizard         = 1130,

    //
    // Sub Operation of Processing
    //

    /// <summary>
    /// Process geometry and toolpads of the selected phase
    /// </summary>
    ProcessToolpath     = 1053,
    /// <summary>
    /// Process all phases until current phase
    /// </summary>
    ProcessAll          = 1045,
    /// <summary>
    /// Process all phases until current phase
    /// </summary>
    ProcessFollowing    = 1077,
    /// <summary>
    /// Cancel processing
    /// </summary>
    ProcessStop         = 1047,

    //
    // Settings on the tool library
    //

    /// <summary>
    /// Manual
    /// </summary>
    AssignToPhase       = 1046,
    /// <summary>
    /// These tool-library settings share the 1046 to 1051 range with AssignToPhase.
    /// </summary>
    TeachToolHolder     = 1048,
    MeasureMillingWidth = 1049,
    NewPhase            = 1050,
    ToolMagazinAsignment= 1051,

    /// <summary>
    /// Assing Source
    /// </summary>
    Placement           = 1052,
    /// <summary>
    /// 1053 is already taken by ProcessToolpath, which is why this range continues at 1054.
    /// </summary>
    AnchorPoint         = 1054,
    SetZeroPoint        = 1055,
    MoveLayerToZero     = 1056,
    MatchUpLayers       = 1057,
    AnchorPointProvider = 1058,
    MaterialParameters  = 1059,
    ToolAttachment      = 1060,
    DrillReferenceHoles = 1061,
    Alignment           = 1062,

    /// <summary>
    /// Service machining board production wizard
    /// </summary>
    ServiceMachining    = 1063,

    /// <summary>
    /// Machine connection and device dialog
    /// </summary>
    MachineConnect      = 1064,
    /// <summary>
    /// Has no documentation; it lies between MachineConnect and the toolpath commands.
    /// </summary>
    TechDialog          = 1065,
    Dispense            = 1066,

    /// <summary>
    /// Command for creating a 2.5D toolpath
    /// </summary>
    Milling25DToolpath  = 1067,

    /// <summary>
    /// Command to import a toolpath (MLN=machine speak)
    /// </summary>
    ToolpathImport      = 1068,

    /// <summary>
    /// Deprecated
    /// </summary>
    SelectionFilters    = 1069,

    /// <summary>
    /// The 3D and rotation commands fill 1070 to 1076; 1077 is ProcessFollowing.
    /// </summary>
    Import3DShape       = 1070,
    RelativeRotate90    = 1071,
    RelativeRotate180   = 1072,
    RelativeRotate270   = 1073,
    RelativeRotateX     = 1074,
    RelativeRotateY     = 1075,
    EditBreakOutTabs    = 1076,

    /// <summary>
    /// The camera commands use 1080 to 1112; 1101 and 1102 are left free.
    /// </summary>
    CAM_ShowSettings               = 1080,
    CAM_Live                       = 1081,
    CAM_ReStartShowingPicture      = 1082,
    CAM_ShowImage                  = 1083,
    CAM_SizeChanged                = 1084,
    CAM_MeasureModeChanged         = 1085,
    CAM_SaveSettings               = 1086,
    CAM_ShowFiducialSearchConfig   = 1087,
    CAM_FindFiducials              = 1088,
    CAM_CalibrateCamera            = 1089,
    CAM_SwitchCrosshairState       = 1090,
    CAM_AutoFocus                  = 1091,
    CAM_ShowLightChangeDialog      = 1092,
    CAM_MoveToFocusHeight          = 1093,
    CAM_MoveCameraToHeadPosition   = 1094,
    CAM_SaveCurrentImage           = 1095,
    CAM_ClearOverlay               = 1096,
    CAM_FindCircles                = 1097,
    CAM_FindLines                  = 1098,
    CAM_MoveHeadToCameraPosition  = 1099,
    CAM_SetOverlayColor           = 1100,

    CAM_LoadSettingsFile          = 1103,
    CAM_ReInitCamera              = 1104,
    CAM_LoadParameterSet          = 1105,
    CAM_LoadFiducialParameterSet  = 1106,
    CAM_ExecuteSpiralSearch       = 1107,
    CAM_SaveCurrentParameterSet   = 1108,
    CAM_CreateCameraParameterSet  = 1109,
    CAM_FindCorner                = 1110,
    CAM_SetCurrentHeightAsFocusHeight = 1111,
    CAM_ShowAllAvailableCameras   = 1112,
    /// <summary>
    /// Values from 1120 on are general commands again; 1126, 1146 and 1151 are unused.
    /// </summary>
    ReadTopography      = 1120,
    SetTopography       = 1121,
    MatchUpObjects      = 1122,
    ServiceArea         = 1123,
    ConvertInto25D      = 1124,
    ChangeZValue25D     = 1125,
    AssignToLayer       = 1127,
    MeasureDispenserOffset = 1128,
    DispenseToolpath   = 1129,
    SelectAll = 1131,
    FlashExplode = 1132,
    CameraHeadOffset = 1133,
    DefineArea = 1134,

    SelectedLayersVidible = 1135,
    SelectedLayersInvidible = 1136,
    SelectedLayersSelectable= 1137,
    SelectedLayersNotSelectable = 1138, 
    OnlySelectedLayersVisible = 1139, 
    SelectedLayersInvertSelection = 1140,
    CopyToLayer =  1141,    
    MoveAnchorToCenterPoint = 1142,
    Fiducials = 1143,

    ConvertPathToToolpath = 1144,
    CreateMillingCurve = 1145,

    MoveToolpathUp   = 1147,
    MoveToolpathDown = 1148,

    MaterialProperties = 1149,
    MaterialPlacement  = 1150,

    ComputePocketToolpath  = 1152,
    ComputeDrillToolpath = 1153,
    // Name under which the popup menu names the placement operation.
    CAPTURE_TILE = Placement,
    // The wizard that teaches the tool sensor position (LSC).
    LSCWizard = 1165,
    // Switching the vacuum table on or off, which the dispensing wizard lets run alongside.
    VacuumOnOff = 1166
  }
}
