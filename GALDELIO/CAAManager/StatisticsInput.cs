using System.ComponentModel;

namespace GALDELIO.CAAManager
{
    /// <summary>
    /// What the statistics of the selected CAA data are computed with.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class StatisticsInput
    {
        /// <summary>A point whose correction vector is longer lies out of range.</summary>
        [Description("Longest correction vector in range")]
        public double MaxLength_mm { get; set; } = 1.0;
    }
}
