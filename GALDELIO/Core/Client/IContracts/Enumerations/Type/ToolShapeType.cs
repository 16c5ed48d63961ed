/*
 * Names tool tip shapes. The four base members hold -1 or a tip angle (60, 90, 180); each other
 * name either aliases one of them or takes an ordinal from 181 upward that is not an angle.
 */
#region Namespace Directives

using System;

#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.Type
{
    #region Enumerations: ToolShapeType
    
    /// <summary>
    /// Values are the tip angle in degrees, and Cylindrical uses 180. None is -1, so default 0 is
    /// an unnamed value.
    /// </summary>
    public enum ToolShapeType
    {
        None = -1,

        Degrees60 = 60,

        Degrees90 = 90,

        Cylindrical = 180,
        /// <summary>
        /// 181 is an ordinal: A45, CutterShape30 (195) and CutterShape45 (196) do not hold 45 or
        /// 30, so their numbers cannot be used as angles.
        /// </summary>
        A45 = 181,
        Angle180 = Cylindrical,
        Angle60 = Degrees60,
        Angle90 = Degrees90,
        Angle_180 = Cylindrical,
        Angle_60 = Degrees60,
        Angle_90 = Degrees90,
        BallEndMill = 188,
        Cone60 = Degrees60,
        Cone90 = Degrees90,
        Conical60 = Degrees60,
        Conical90 = Degrees90,
        ConusFull = 193,
        Custom = 194,
        CutterShape30 = 195,
        CutterShape45 = 196,
        CylindricalTool = Cylindrical,
        // The tool sensor teaching's shapes (035): the cylindrical tool, the 90° cutter, the 60° micro cutter.
        Cylindrical_90 = Cylindrical,
        /// <summary>
        /// Default is 199, a shape of its own, distinct from None (-1) and from the zero value.
        /// </summary>
        Default = 199,
        Deg180 = Cylindrical,
        Deg60 = Degrees60,
        Deg90 = Degrees90,
        Degree180 = Cylindrical,
        Degree60 = Degrees60,
        Degree90 = Degrees90,
        Drill = 206,
        E1V_90 = Degrees90,
        EN10 = 208,
        EN20 = 209,
        Endmill = Cylindrical,
        Flat_90 = Degrees90,
        Graver = 212,
        Invalid = 213,
        MicroCutter = Degrees60,
        Micromiller = Degrees60,
        MillingToolForPlotting = 216,
        MillingToolV = 217,
        NotDefined = None,
        /// <summary>
        /// SHAPE_DRILL is 60, the same as MicroCutter and V_60, while Drill (206) is a separate
        /// member, so SHAPE_DRILL == ToolShapeType.Drill is false.
        /// </summary>
        SHAPE_DRILL = Degrees60,
        SHAPE_ENDMILL = Cylindrical,
        SHAPE_ROUND = 221,
        SHAPE_V_CUTTER = Degrees90,
        SquareEndMill = Cylindrical,
        /// <summary>
        /// StandardToolAngle is the ordinal 224, not an angle.
        /// </summary>
        StandardToolAngle = 224,
        ToolShape180 = Cylindrical,
        ToolShape60 = Degrees60,
        ToolShape90 = Degrees90,
        /// <summary>
        /// UNKNOWN, Undefined, Unknown, UnknownShape, unknown and NotDefined are all -1, while
        /// Invalid (213) is a separate value.
        /// </summary>
        UNKNOWN = None,
        Undefined = None,
        UniCutter = Degrees90,
        Unknown = None,
        UnknownShape = None,
        V_60 = Degrees60,
        V_90 = Degrees90,
        drill60deg = Degrees60,
        drill90deg = Degrees90,
        drilllongv90deg = Degrees90,
        unknown = None,
    }
    
    #endregion
}
