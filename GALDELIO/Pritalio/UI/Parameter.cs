namespace GALDELIO.Pritalio.UI
{
  /// <summary>
  /// Parameters for versatile use for user, for example
  /// machine speed, aperture library file, vacuum value, etc.
  /// </summary>
  public enum Parameter
  {
    /// <summary>
    /// Machine count, indication of how many machines are supported
    /// </summary>
    MachineCount                        = 1000,
    /// <summary>
    /// file for aperture list
    /// </summary>
    ApertureListsLibraryFile,
    /// <summary>
    /// supported formats
    /// </summary>
    SupportedFormats,

    /// <summary>
    /// Background color 2D view
    /// </summary>
    Background2D,

    /// <summary>
    /// Background color 2D view
    /// </summary>
    Background2DMachining,

    /// <summary>
    /// Display grid in 2D view
    /// </summary>
    DisplayGrid2D,
    /// <summary>
    /// Snap to grid in 2D view
    /// </summary>
    SnapToGrid2D,
    /// <summary>
    /// Grid X distance
    /// </summary>
    GridX2D,
    /// <summary>
    /// Grid Y distance
    /// </summary>
    GridY2D,

    /// <summary>
    /// Back ground color in 3D view
    /// </summary>
    Background3D,

    /// <summary>
    /// Parameters for display machine areas
    /// </summary>
    SceneRectangleColor,

    /// <summary>
    /// Without explicit values this enum numbers upward from MachineCount = 1000. Inserting or
    /// removing a member shifts every value after it, which breaks anything that stores these
    /// numbers.
    /// </summary>
    MaterialAreaShown,

    MaxProcessAreaColor,
    MaxProcessAreaStyle,
    WorkAreaColor,
    WorkAreaStyle,
    CameraAreaColor,
    CameraAreaStyle,
    MaterialAreaColor,
    MaterialAreaLineStyle,

    /// <summary>
    /// Dynamic hilight functionality
    /// </summary>
    DynamicHilightPolicy,

    ToolpathSelectionModeCamView,
    ToolpathSelectionModeMachView,

    /// <summary>
    /// Geometry edtit mode
    /// </summary>
    GeomEditMode,
    /// <summary>
    /// Placement Line Color
    /// </summary>
    PlacementAreaColor,

    /// <summary>
    /// Service Area Color
    /// </summary>
    ServiceAreaColor,

    /// <summary>
    /// Service area width.
    /// </summary>
    ServiceAreaWidth,

    /// <summary>
    /// Service area height.
    /// </summary>
    ServiceAreaHeight,

    #region Coordinat options
    /// <summary>
    /// These coordinate options continue the implicit numbering like the rest of the enum.
    /// </summary>
    CoordAbsolut,
    CoordCartesian,
    FiducialDiameter,
    #endregion

    /// <summary>
    /// Curve combine precision in mm
    /// </summary>
    CurveCombineTolerance,

    /// <summary>
    /// Edit curve precision in mm
    /// </summary>
    EditCurvesPrecision,

    /// <summary>
    /// Parameter for arc approximation in toolpath
    /// </summary>
    ToolpathArcApproximation,

    /// <summary>
    /// Parameter for maximum deviation for approximation of a curve
    /// </summary>
    EditCurvePrecision,
    
    /// <summary>
    /// Maximum length of joinable pin islands.
    /// </summary>
    MaxJoinablePinLength,

    /// <summary>
    /// Maximum length of cutting links.
    /// </summary>
    MaxCuttingLinkLength,

    /// <summary>
    /// Use layer polarity or default value. 
    /// false: use default value.
    /// true: use value from layer.
    /// </summary>
    UseLayerPolarity,

    /// <summary>
    /// Parameter for the aperture list artes
    /// </summary>
    RotateSquare,

    StepAndRepeatToFlash,

    RotateAMOctagon,

    /// <summary>
    /// Check if importer shohuld use layer name for mapping.
    /// true: use layer name
    /// false: use layer number
    /// </summary>
    UseLayerName,

    /// <summary>
    /// Parameter for approximate a arc always with 360 degree interpolation
    /// </summary>
    Set360gradInterpolationAsDefault,

    ExellonFiducialDiameter,

    PinHoleDiameter,

    DXFDefaultFont,

    /// <summary>
    /// The name of the machine.
    /// </summary>
    MachineName,

    /// <summary>
    /// The type of machine (local machine or remote server).
    /// </summary>
    IsLocalMachine,

    /// <summary>
    /// The remote adress of the server machine.
    /// </summary>
    RemoteAddress,

    /// <summary>
    /// The max processing area of the machine.
    /// </summary>
    MaxProcessingArea,

    /// <summary>
    /// The working area of the machine, the machine should never stay out of
    /// this area.
    /// </summary>
    WorkingArea,

    /// <summary>
    /// The tool holders coodinates of the machine.
    /// </summary>
    ToolHoldersCoordinates,

    /// <summary>
    /// The installed tools of the machine
    /// </summary>
    InstalledTools,

    /// <summary>
    /// MachineType and MachineTypeConnected are separate entries; the UI uses the latter for the
    /// connected model.
    /// </summary>
    MachineType,

    /// <summary>
    /// Type of connected machine (used by UI).
    /// </summary>
    MachineTypeConnected,
    
    /// <summary>
    /// Special options for machine.
    /// </summary>
    MachineOptions,

    /// <summary>
    /// All milling tools (machine tools).
    /// </summary>
    Tools,

    /// <summary>
    /// All dispenser tools.
    /// </summary>
    DispenserTools,

    /// <summary>
    /// The process-planning entries start here; none of them has documentation.
    /// </summary>
    ThrougHolePlating,
    MultilayerPress,
    SurfaceFinishing,
    CADSystem,
    LayerNumber,
    Substrate,
    PPWThrougHolePlating,
    PPWSurfaceFinishing,
    PlacementBaseTranslationVectorX,
    PlacementBaseTranslationVectorY,
    PlacementMultiplicationNumberX,
    PlacementMultiplicationNumberY,
    PlacementMultiplicationOffsetX,
    PlacementMultiplicationOffsetY,
    PlacementSpacingX,
    PlacementSpacingY,
    PlacementRotationAngle,
    
    /// <summary>
    /// Stationary location of the output markings.
    /// </summary>
    PageOutLines,

    /// <summary>
    /// The suffixes give the units, for example _mm for millimetres, _percent and _s for seconds.
    /// </summary>
    AnchorPointX,
    AnchorPointY,
    AlignmentSearchAreaLength_mm,
    AlignmentMinFiducialQuality_percent,
    AlignmentMaxCenteringTries,
    AlignmentDistanceForDirectAcceptance_mm,
    AlignmentShowFiducialTime_s,
    AlignmentManualCentering,
    AlignmentAskForAcceptance,
    AlignmentStepAndRepeatFiducials,
    AlignmentObjects,
    ImportAssignmentFile,
    ApertureTemplatesFile,

    ExportConfigFile,
    LastUsedConfiguration,
    ToolConversionTable,
    AdjustFiles,
    
    /// <summary>
    /// How the geometry sholud be shown in DataView
    /// Value: The first 4 bits are saving the info about ToolAssignmentBaseState
    ///   1 = ByPhaseAssignment
    ///   2 = ByApertureListMapping
    ///   undefined = 0 ( equivalent to both boolean values undefined )
    /// </summary>
    ShowGeomInDataView,  
    ToolRampColor,
    ReferenceHoleColor,
    AlignmentDiameterTolerance_mm,
    RampDistance,
    OverlapDistance,
    SafetyDistance,
    ToolRotation,
    MaximumZLevel_Pocketing,
    MaximumZLevel_25Milling,
    Milling25DTolerance,
    ReadTopography_DisplayColor,
    ReadTopography_GridDistanceX_mm,
    ReadTopography_GridDistanceY_mm,

    /// <summary>
    /// These entries describe the processing or abort state rather than user preferences.
    /// </summary>
    AbortInfo,
    PhaseID,
    ProcessTask,
    ToolpathNumber,
    ElementNumber,
    TransactionID,
    RepeatModeCurrentDepth,
    DispenseParameters,

    /// <summary>
    /// The material entries keep the default and the current values apart; the lower-left and
    /// upper-right values define the material rectangle.
    /// </summary>
    MaxDisplayedMoving,
    DefaultSpikeWidth,
    DefaultSpikeAngle,
    UseStartDrill,
    MaterialType,
    MaterialSizeX_mm,
    MaterialSizeY_mm,
    MaterialSizeZ_mm,
    DefaultMaterialType,
    DefaultMaterialSizeX_mm,
    DefaultMaterialSizeY_mm,
    DefaultMaterialSizeZ_mm,
    MaterialLowerLeftX_mm,
    MaterialLowerLeftY_mm, 
    MaterialUpperRightX_mm,
    MaterialUpperRightY_mm,
    // Contour routing's smoothing limit, largest remaining piece and burr removal switch.
    ToolpathSmoothingLimit,
    ContourRoutingMaxRemainingSize,
    ContourRoutingUseBurrRemoval
}
}
