/*
 * A collection of circle finder results, read one at a time through the Result indexer or as a
 * whole array, with a count and Clear.
 */
using System;
using System.Runtime.CompilerServices;

namespace ValmeVan
{
    public interface ICircleFinderResults
    {
        Int32 Count { get; }
        //
        // Result access methods
        //
        [IndexerName("Result")]
        ICircleFinderResult this[int index] { get; }
        ICircleFinderResult[] AllCircleFinderResults { get; }

        void Clear();
    }
}
