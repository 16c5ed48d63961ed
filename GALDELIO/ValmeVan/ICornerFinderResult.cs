using JallaNex;

namespace ValmeVan
{
    /// <summary>
    /// Corner result; two angles give the corner's orientation.
    /// </summary>
    public interface ICornerFinderResult : IPointResult
    {
        IPDblPoint GetCorner();
        IPDblPoint Corner { get; set; }

        // the angles represent the orientation of the corner
        double Angle1 { get; set; }
        double Angle2 { get; set; }

        void Clear();
    }
}
