/*
 * Describes one check point for machine positioning: a target position, an offset from which that
 * target is approached, and the positions measured there. The constructor sets all three fields to
 * fresh, non-null objects. DeepCopy builds a new instance and fills it point by point through
 * CopyValuesTo, so the copy gets its own Point2D objects and its own list rather than sharing the
 * originals.
 */
namespace GALDELIO.Machines.Pritalio.Calibration {
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using Point2D = GALDELIO.Core.Utility.Point2D;

    /// <summary>Class to check the positioning results at a certain point on the machine</summary>
    public class SinglePointToMeasure {
        private Point2D m_PointToMeasure_mm;
        private Point2D m_PointToComeFrom_Difference_mm;
        /// <summary>
        /// Starts as an empty list with capacity 0; DeepCopy iterates it, so it must not be null
        /// when a copy is taken.
        /// </summary>
        private List<Point2D> m_MeasuredValues;

        /// <summary>the point to measure</summary>
        public Point2D PointToMeasure_mm {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return m_PointToMeasure_mm;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                m_PointToMeasure_mm = value;
            }
        }

        /// <summary>the point to come from (difference)</summary>
        public Point2D PointToComeFrom_Difference_mm {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return m_PointToComeFrom_Difference_mm;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                m_PointToComeFrom_Difference_mm = value;
            }
        }

        /// <summary>the measured values</summary>
        public List<Point2D> MeasuredValues {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return m_MeasuredValues;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                // Stores the caller's list reference, so later changes the caller makes to that
                // list show up here.
                m_MeasuredValues = value;
            }
        }

        /// <summary>Default constructor</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SinglePointToMeasure() {
            m_PointToComeFrom_Difference_mm = new Point2D();
            m_PointToMeasure_mm = new Point2D();
            // Capacity 0 only sets the initial allocation; the list grows on the first Add.
            m_MeasuredValues = new List<Point2D>(0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal SinglePointToMeasure DeepCopy() {
            var Result = new SinglePointToMeasure();
            // The field of Result is passed by ref, so CopyValuesTo can write into the point the
            // constructor just created or replace it.
            m_PointToComeFrom_Difference_mm.CopyValuesTo(ref Result.m_PointToComeFrom_Difference_mm);
            m_PointToMeasure_mm.CopyValuesTo(ref Result.m_PointToMeasure_mm);
            Result.m_MeasuredValues = new List<Point2D>();
            Point2D NewPoint;
            // Copies in the original order, so measurement index i in the copy matches index i in
            // the source.
            foreach (Point2D OldPoint in m_MeasuredValues) {
                NewPoint = new Point2D();
                OldPoint.CopyValuesTo(ref NewPoint);
                Result.m_MeasuredValues.Add(NewPoint);
            }
            return Result;
        }
    }
}
