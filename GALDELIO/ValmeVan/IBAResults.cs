/*
 * Exposes blob analysis results: a blob count, features and moments per index or as arrays,
 * contour points, and Clear.
 */
using System.Runtime.CompilerServices;

namespace ValmeVan
{
    public interface IBAResults
    {
        int BlobCount { get; }
        //
        // Result access methods
        //
        IBlobFeatures get_Features(int index);
        IBlobFeatures[] AllBlobsFeatures { get; }

        IBlobMoments get_Moments(int index);
        IBlobMoments[] AllBlobsMoments { get; }

        void Clear();

        /// <summary>
        /// IndexerName makes other .NET languages see this indexer as ContourPixels. C# code still
        /// writes this[index].
        /// </summary>
        [IndexerName("ContourPixels")]
        System.Drawing.PointF[] this[int index] { get; }
    };
}
