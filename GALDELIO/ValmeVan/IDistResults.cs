/*
 * Blob-to-blob distance results, with a count, an indexer named BlobToBlobDist, and an array of
 * all entries.
 */
using System.Runtime.CompilerServices;

namespace ValmeVan
{
    public interface IDistResults
    {
       int BlobDistanceCount { get; }

       [IndexerName("BlobToBlobDist")] 
       IBlobToBlobDist this[int index] { get; }
       IBlobToBlobDist[] AllBlobToBlobDists { get; }
    };
}
