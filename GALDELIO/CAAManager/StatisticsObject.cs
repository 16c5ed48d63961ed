using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using GALDELIO.Core.Utility;

namespace GALDELIO.CAAManager
{
    /// <summary>
    /// Statistics of the correction vectors of CAA data points: the points out of range (see
    /// <see cref="StatisticsInput"/>) are counted, the others make the mean values.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class StatisticsObject
    {
        public StatisticsObject(IEnumerable<ICAADataPoint> thePoints, StatisticsInput theInput)
        {
            List<ICAADataPoint> aPoints = thePoints.ToList();
            List<ICAADataPoint> anInRange = aPoints.Where(aPoint => aPoint.Length_mm <= theInput.MaxLength_mm).ToList();
            NumberOfPoints = aPoints.Count;
            NumberOutOfRange = aPoints.Count - anInRange.Count;
            if (anInRange.Count > 0)
            {
                MeanDeltaX_mm = anInRange.Average(aPoint => aPoint.DeltaX_mm);
                MeanDeltaY_mm = anInRange.Average(aPoint => aPoint.DeltaY_mm);
                StandardDeviationX_mm = Math.Sqrt(anInRange.Average(aPoint => Math.Pow(aPoint.DeltaX_mm - MeanDeltaX_mm, 2)));
                StandardDeviationY_mm = Math.Sqrt(anInRange.Average(aPoint => Math.Pow(aPoint.DeltaY_mm - MeanDeltaY_mm, 2)));
            }
            if (aPoints.Count > 0)
                MaxLength_mm = aPoints.Max(aPoint => aPoint.Length_mm);
        }

        [ReadOnly(true)]
        public int NumberOfPoints { get; private set; }

        [ReadOnly(true)]
        public int NumberOutOfRange { get; private set; }

        [ReadOnly(true)]
        public double MeanDeltaX_mm { get; private set; }

        [ReadOnly(true)]
        public double MeanDeltaY_mm { get; private set; }

        [ReadOnly(true)]
        public double StandardDeviationX_mm { get; private set; }

        [ReadOnly(true)]
        public double StandardDeviationY_mm { get; private set; }

        [ReadOnly(true)]
        public double MaxLength_mm { get; private set; }
    }
}
