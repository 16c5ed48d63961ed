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
        A45 = 181,
        Angle180 = 182,
        Angle60 = 183,
        Angle90 = 184,
        Angle_180 = 185,
        Angle_60 = 186,
        Angle_90 = 187,
        BallEndMill = 188,
        Cone60 = 189,
        Cone90 = 190,
        Conical60 = 191,
        Conical90 = 192,
        ConusFull = 193,
        Custom = 194,
        CutterShape30 = 195,
        CutterShape45 = 196,
        CylindricalTool = 197,
        Cylindrical_90 = 198,
        Default = 199,
        Deg180 = 200,
        Deg60 = 201,
        Deg90 = 202,
        Degree180 = 203,
        Degree60 = 204,
        Degree90 = 205,
        Drill = 206,
        E1V_90 = 207,
        EN10 = 208,
        EN20 = 209,
        Endmill = 210,
        Flat_90 = 211,
        Graver = 212,
        Invalid = 213,
        MicroCutter = 214,
        Micromiller = 215,
        MillingToolForPlotting = 216,
        MillingToolV = 217,
        NotDefined = 218,
        SHAPE_DRILL = 219,
        SHAPE_ENDMILL = 220,
        SHAPE_ROUND = 221,
        SHAPE_V_CUTTER = 222,
        SquareEndMill = 223,
        StandardToolAngle = 224,
        ToolShape180 = 225,
        ToolShape60 = 226,
        ToolShape90 = 227,
        UNKNOWN = 228,
        Undefined = 229,
        UniCutter = 230,
        Unknown = 231,
        UnknownShape = 232,
        V_60 = 233,
        V_90 = 234,
        drill60deg = 235,
        drill90deg = 236,
        drilllongv90deg = 237,
        unknown = 238,
    }
    
    #endregion
}
