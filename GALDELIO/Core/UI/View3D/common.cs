namespace GALDELIO.Core.UI.View3D
{
  // enum with types of user selection in selection mode (ChangeSelection)
  public enum SelectionPolicy
  {
    Off = 0,
    On = 1,
    Selectable = 2
  }

  public enum DynamicHilightPolicy
  {
    Off = 0,
    On = 1,
    /// <summary>
    /// Dynamic highlighting is active only while Shift is held.
    /// </summary>
    WithShift = 2,
    // Names under which the 2D base UI layer (029) names the same policies.
    OFF = Off,
    GENERATION_VIEW = On,
    SELECTION_VIEW = WithShift
  }

  public enum ViewUpdateMode
  {
    Immediate,
    Postponed,
    NoUpdate,
    ForcedUpdate,
    // Names under which the geometry operations (029) stop the updates while drawing, or draw at once.
    Manual = NoUpdate,
    UPDATE_NEVER = NoUpdate,
    None = NoUpdate,
    Draw = Immediate,
    // Names that the product UI layer (034) uses.
    Suppressed = NoUpdate
  }

  /// <summary>
  /// Values are explicit because they are matched by number; reordering changes which marker is
  /// drawn.
  /// </summary>
  public enum MarkerType
  {
    Point = 0, // with dot
    Plus = 1,
    Star = 2,
    Cross = 3,
    Circle = 4,
    FilledCircle = 5,
    ArrowRight = 6,
    ArrowUp = 7,
    ArrowLeft = 8,
    ArrowDown = 9,
    ArrowUpRight = 10,
    ArrowUpLeft = 11,
    ArrowDownLeft = 12,
    ArrowDownRight = 13,
    Tri = 14,
    // Names under which the geometry operations (029) draw the same markers.
    CROSS = Cross,
    ArrowLeft1 = ArrowLeft,
    DirectionArrowRight = ArrowRight,
    DirectionArrowUpLeft = ArrowUpLeft,
    DirectionArrowUpRight = ArrowUpRight,
    DirectionArrowDwLeft = ArrowDownLeft,
    DirectionArrowDwRight = ArrowDownRight,
    // Marker the product UI layer's (034) placement draws that had no value.
    diamond = Tri + 1
  }

  public enum LineStyle
  {
    /// <summary>
    /// The bit column is a 16-step on/off pattern for the style.
    /// </summary>
    Solid = 0, // ______  1111111111111111
    Dash = 1, //_ _ _ _ _ 0101010101010101
    Dot = 2, // ........  0000000011111111
    DotDash = 3, //_ . _ . _ . 0000111100001111
    DoubleDotDash = 4  //_ . . _ . . _ . 0110001101100011
  }

  /// <summary>
  /// Each value is a 16-bit stipple mask, shown in binary in its comment; Solid is 65535, all bits
  /// set.
  /// </summary>
  public enum PolylineStyle
  {
    Solid = 65535, // 1111111111111111 ______
    Dash = 65472, //1111111111000000 _ _ _ _ _
    Dot = 52428, //1100110011001100 ........
    DotDash = 65304, //1111111100011000 _ . _ . _ .
    DoubleDotDash = 65316 //1111111100100100
  }

  
  /// <summary>
  /// Explicit numbers identify each primitive kind and must stay stable.
  /// </summary>
  public enum PrimitiveType
  {
    Point2d = 0,
    Circle2d = 1,
    Rectangle2d = 2,
    Edge2d = 3,
    Line2d = 4,
    Arc2d = 5,
    WideEdge2d = 6,
    WideArc2d = 7,
    Point3d = 8,
    Box3d = 9,
    Rectangle3d = 10,
    Line3d = 11,
    Edge3d = 12,
    Cylinder3d = 13,
    Circle3d = 14,
    Wire3d = 15,
    FilledCircle2d = 16,
    FilledRectangle2d = 17,
    // Names under which the transform operation (025) names the same primitives.
    Point = Point2d,
    Line = Line2d,
    Rectangle = Rectangle2d,
    Box = Box3d,
    Axis = Line3d,
    // Primitives the transform operation (025) draws that had no value.
    Plus = 18,
    Arrow = 19,
    // Primitives the 2D base UI layer (029) draws that had no value.
    Cross = Arrow + 1,
    Drill,
    Polygon,
    Polyline,
    // Names under which the geometry operations (029) draw the same primitives.
    LinesContainer = WideEdge2d,
    LineArc = WideArc2d,
    Ellipse = Circle2d,
    RectangleByTwoPoints = Rectangle2d,
    LINES = Line2d,
    POINTS = Point2d,
    Points = Point2d,
    // Names that the product UI layer (034) uses.
    Arc = Arc2d,
    Circle = Circle2d,
    PRIMITIVE_POINT = Point2d
  }
  /// <summary>
  /// Mode_Rotation is still listed although ViewPort2D ignores the rotate action.
  /// </summary>
  public enum enViewMode
  {
    Mode_Selection = 0,
    Mode_Panning = 1,
    Mode_Zooming = 2,
    Mode_Rotation = 3,
    // Name under which the geometry operations (029) set the view for 2D input.
    Plan = Mode_Selection,
    VIEWMODE_2D = Mode_Selection,
    // The mode the product UI layer's (034) placement sets for picking points in the machining view.
    Machining = Mode_Rotation + 1
  }

  #region enums for compistaion of complex 3D view applications (NC program visualization)
  
  public enum PerformanceQualitySettings
  {
    HighPerformance = 0,  // optimized for drawing performance, fastest possible, but view quality is lower
    Performance = 1,      // optimized for drawing performance - more performance & less details in display
    Quality = 2,          // optimized for details - more details & less performance in display
    HighQuality = 3,      // slowest display (but with all details) - but when updating display is updated by background thread 
    SETTING_LOW_QUALITY = HighPerformance,
    // Names under which the 2D base UI layer (029) names the same settings.
    SPEED = HighPerformance,
    BALANCED = Performance,
    QUALITY = Quality,
    ACCURATE = HighQuality,
    Highest_Quality = HighQuality
  }
  
  /// <summary>
  /// Sets selection behavior for tool path elements
  /// </summary>
  public enum ToolpathSelectionMode
  {
    /// <summary>
    /// Only one tool path is selectable, operation of parent tool path elements will select all tool path elements
    /// </summary>
    WholeToolpath,
    /// <summary>
    /// Each complex tool path element (cut curves, lead-in, lead-out, etc..) is independently selectable
    /// </summary>
    ToolpathCurve,
    /// <summary>
    /// Each element (segment of tool path) is selectable separately
    /// </summary>
    ToolpathElement,
    // Names under which the 2D base UI layer (029) names the same modes.
    AllCurves = WholeToolpath,
    SingleCurve = ToolpathCurve,
    Element = ToolpathElement,
    SelectionOfDocumentPoint3,
    SelectionMode_Off
  }

  
  #endregion
}
