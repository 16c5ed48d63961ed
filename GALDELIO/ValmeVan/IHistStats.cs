/*
 * Summary statistics of a histogram: mean, median, standard deviation, lowest and highest
 * intensity, a maximum count, and Reset.
 */
using EvreBex;

namespace ValmeVan
{
    public interface IHistStats
    {
        double Mean { get; set; }
        uint Median { get; set; }
        double StdDev { get; set; }
        uint LowestIntensity { get; set; }
        uint HighestIntensity { get; set; }
        uint MaxCount { get; set; }

        void Reset();
    }
}
