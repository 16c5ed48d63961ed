using System.ComponentModel;

using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Localization;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
    /// <summary>
    /// Numbers are explicit and not in declaration order. Undefined is 0 although it is listed near
    /// the end, and Other is 12. Keep these numbers when adding members.
    /// </summary>
    [TypeConverter(typeof(LocalizedEnumConverter))]
    public enum GeomObjectType
    {
        [Description("IT_OPEN_PATH")]
        OpenPath = 1, /// Open path (Curve)
        [Description("IT_CLOSED_PATH")]
        ClosedPath = 2, /// Closed path (Curve)
        /// >=2 vertices >=3 segments, arcs are allowed!

        [Description("IT_POLYGON")]
        Polygon = 3, /// Polygon (current contour)
        /// >=3 vertices >=2 segments (CLOSED,OPENED), arcs are allowed!

        [Description("IT_FILLED_CIRCLE")]
        FilledCircle = 4,
        [Description("IT_OUTLINE_CIRCLE")]
        OutlineCircle = 5,
        [Description("IT_RECTANGLE")]
        Rectangle = 6,
        [Description("IT_SQUARE")]
        Square = 7,
        [Description("IT_FIDUCIAL")]
        Fiducial = 8,
        [Description("IT_TEXT")]
        TextObject = 9,
        [Description("IT_FLASH")]
        Flash = 10,
        [Description("IT_TOOLPATH")]
        Toolpath = 11,
        // Names under which the 2D base layer's selection filter (029) names the same types.
        GEOM_LINE = OpenPath,
        GEOM_ARC = ClosedPath,
        GEOM_CIRCLE = Polygon,
        GEOM_POLYGON = FilledCircle,
        GEOM_PAD = OutlineCircle,
        GEOM_DRILL = Rectangle,
        GEOM_REPEATING_DRILL = Square,
        GEOM_COPPER_TECH_GRID = Flash,
        [Description("IT_UNDEFINED")]
        Undefined = 0,
        [Description("IT_OTHER")]
        Other = 12,
        // Names under which the 2D base UI layer (029) names geometry types, and the kinds it names that had no value.
        Polyline = OpenPath,
        Circle = OutlineCircle,
        Text = TextObject,
        Segment = Other + 1,
        Arc,
        Ellipse,
        Drill_Mark,
        StateMarker,
        eBlock,
        Spline
    }
}
