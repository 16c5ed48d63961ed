/*
 * Histogram results: a count per class by unsigned index or as an array, summary statistics, and
 * Clear.
 */
using System;
using System.Runtime.CompilerServices;

using EvreBex;

namespace ValmeVan
{
    public interface IHistResults
    {
        [IndexerName("HistClass")]
        UInt32 this[UInt32 index] { get; }

        UInt32[] Hist { get; }

        IHistStats Stats { get; }

        void Clear();
    }
}
