/*
 * Moments of one blob: area, center of gravity, orientation, and invariant moments, read as an
 * array or singly through the InvarMom indexer.
 */
using System.Runtime.CompilerServices;

namespace ValmeVan
{
    public interface IBlobMoments
    {
        double Area { get; set; }
        double COGX { get; set; }
        double COGY { get; set; }

        double[] InvarMoms { get; set; }

        [IndexerName("InvarMom")]
        double this[int nIndex] { get; set; }

        double OrientationAngle { get; set; }
    };
}
