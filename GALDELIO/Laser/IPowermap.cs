/*
 * Power map nodes each pair a frequency and a second parameter with a power. They are read by
 * count and index and edited one at a time.
 */
namespace Laser
{
    using System;

    public struct PowermapNode
    {
        public double  fFreq;
        public double  fParam2;
        public double  fPower;
    };

    public interface IPowermap
    {
        Int32 GetNodeCount(ref Int32 plCount);

        Int32 GetNode(Int32 lIndex, ref PowermapNode node);

        Int32 EditNode(PowermapNode node);
    }
}
