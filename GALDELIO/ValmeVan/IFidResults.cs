/*
 * Scores that can only be read, by integer index, through the Score indexer.
 */
using System.Runtime.CompilerServices;
using JallaNex;
using EvreBex;

namespace ValmeVan
{
    public interface IFidResults
    {
        [IndexerName("Score")]
        double this[int index] { get; }
    }
}
