/*
 * Builds a small hierarchy of result interfaces. Every result carries a Valid flag, point results
 * add X and Y, and angle, intersection and line results extend these with angles or a radius.
 */
namespace ValmeVan
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Service interface for a bunch of imaging operators and result classes sharing common properties
    /// </summary>
    public interface IResultBase
    {
        bool Valid
        {
            // Valid crosses to native code as a one-byte bool in both the getter and the setter.
            [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set;
        }
    }

    public interface IPointResult : IResultBase
    {
        double PointX{get; set;}
        double PointY{get; set;}
    }

    public interface IPointAngleResult : IPointResult
    {
        double Angle { get; set; }
    }

    public interface IIntersectionPointResult : IPointResult
    {
        double AngleLine1 { get; set; }
        double AngleLine2 { get; set; }
    }

    public interface ILineResult : IResultBase
	{
         double Angle { get; set; }
        double AngleOrth { get; set; }
        double Radius { get; set; }
    }
}
