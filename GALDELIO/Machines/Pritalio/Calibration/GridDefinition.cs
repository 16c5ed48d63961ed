/*
 * Holds the settings of a rectangular calibration grid: a lower-left point, a point count and a
 * millimetre spacing for each axis, and a direction vector, all kept in plain fields behind
 * get/set properties that do no validation. The parameterless constructor fills in defaults. The
 * full constructor runs it first and then overwrites every field. DeepCopy builds a new instance
 * by handing its own fields to the full constructor, so copying and construction share one path.
 */
namespace GALDELIO.Machines.Pritalio.Calibration
{
    /// <summary>
    /// Instances are mutable and every property writes straight to its field, so counts of zero or
    /// below and negative spacings are stored exactly as given.
    /// </summary>
    public class GridDefinition
    {
        #region Members

        /// <summary>
        /// Origin corner of the grid. Both constructors leave it pointing at a Point2D object, and
        /// the full constructor relies on that because it uses this field as the ref target of
        /// CopyValuesTo.
        /// </summary>
        private GALDELIO.Core.Utility.Point2D m_LowerLeftPoint;

        /// <summary>
        /// Number of grid points along X. It defaults to 2, and nothing in this class checks that
        /// it is positive.
        /// </summary>
        private int m_NumberOfPointsX;

        /// <summary>
        /// Number of grid points along Y, with the same default of 2 and no range check.
        /// </summary>
        private int m_NumberOfPointsY;

        /// <summary>
        /// Millimetre spacing between neighbouring points along X, defaulting to 15.
        /// </summary>
        private double m_DistanceBetweenPointsX_mm;

        /// <summary>
        /// Millimetre spacing between neighbouring points along Y, defaulting to 15.
        /// </summary>
        private double m_DistanceBetweenPointsY_mm;

        /// <summary>
        /// Direction vector stored as a Point2D with an _mm suffix. It defaults to (1, 1) and, like
        /// the lower-left point, is filled by CopyValuesTo in the full constructor.
        /// </summary>
        private GALDELIO.Core.Utility.Point2D m_DirectionToComeFrom_mm;
        #endregion

        #region Properties

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.Runtime.CompilerServices.MethodImplAttribute.#ctor(System.Runtime.CompilerServices.MethodImplOptions)")]
        public Core.Utility.Point2D LowerLeftPoint
        {
            // NoInlining on each accessor keeps every get and set call as its own frame, so it
            // shows up as a separate method in a System.Diagnostics.StackTrace.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_LowerLeftPoint;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_LowerLeftPoint = value;
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.Runtime.CompilerServices.MethodImplAttribute.#ctor(System.Runtime.CompilerServices.MethodImplOptions)")]
        public int NumberOfPointsX
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_NumberOfPointsX;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_NumberOfPointsX = value;
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.Runtime.CompilerServices.MethodImplAttribute.#ctor(System.Runtime.CompilerServices.MethodImplOptions)")]
        public int NumberOfPointsY
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_NumberOfPointsY;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_NumberOfPointsY = value;
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.Runtime.CompilerServices.MethodImplAttribute.#ctor(System.Runtime.CompilerServices.MethodImplOptions)")]
        public double DistanceBetweenPointsX_mm
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_DistanceBetweenPointsX_mm;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_DistanceBetweenPointsX_mm = value;
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.Runtime.CompilerServices.MethodImplAttribute.#ctor(System.Runtime.CompilerServices.MethodImplOptions)")]
        public double DistanceBetweenPointsY_mm
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_DistanceBetweenPointsY_mm;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_DistanceBetweenPointsY_mm = value;
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.Runtime.CompilerServices.MethodImplAttribute.#ctor(System.Runtime.CompilerServices.MethodImplOptions)")]
        public GALDELIO.Core.Utility.Point2D DirectionToComeFrom_mm
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_DirectionToComeFrom_mm;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_DirectionToComeFrom_mm = value;
            }
        }
        #endregion

        #region Ctor

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.Runtime.CompilerServices.MethodImplAttribute.#ctor(System.Runtime.CompilerServices.MethodImplOptions)"), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public GridDefinition()
        {
            // Defaults describe a 2 x 2 grid at the origin with 15 mm spacing on both axes and a
            // direction of (1, 1).
            m_DistanceBetweenPointsX_mm = 15;
            m_DistanceBetweenPointsY_mm = 15;

            m_LowerLeftPoint = new Core.Utility.Point2D(0, 0);
            m_NumberOfPointsX = 2;
            m_NumberOfPointsY = 2;

            m_DirectionToComeFrom_mm = new Core.Utility.Point2D(1, 1);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.Runtime.CompilerServices.MethodImplAttribute.#ctor(System.Runtime.CompilerServices.MethodImplOptions)"), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public GridDefinition(GALDELIO.Core.Utility.Point2D theLowerLeftPoint, int theNumberOfPointsX, int theNumberOfPointsY, double theDistanceBetweenPointsX_mm, double theDistanceBetweenPointsY_mm, GALDELIO.Core.Utility.Point2D theDirectionToComeFrom_mm)
            : this()
        {
            // The point argument is not assigned to the field. Its values go through CopyValuesTo
            // into the Point2D object that this() created for the field.
            theDirectionToComeFrom_mm.CopyValuesTo(ref m_DirectionToComeFrom_mm);
            m_DistanceBetweenPointsX_mm = theDistanceBetweenPointsX_mm;
            m_DistanceBetweenPointsY_mm = theDistanceBetweenPointsY_mm;
            theLowerLeftPoint.CopyValuesTo(ref m_LowerLeftPoint);
            m_NumberOfPointsX = theNumberOfPointsX;
            m_NumberOfPointsY = theNumberOfPointsY;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Makes a deep copy of this object.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.Runtime.CompilerServices.MethodImplAttribute.#ctor(System.Runtime.CompilerServices.MethodImplOptions)"), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal GridDefinition DeepCopy()
        {
            // Each field is passed to the full constructor. The copy therefore gets its own
            // Point2D objects from this() and receives the point values through CopyValuesTo,
            // while the int and double fields are value types and are copied directly.
            var copy = new GridDefinition(m_LowerLeftPoint, m_NumberOfPointsX, m_NumberOfPointsY, m_DistanceBetweenPointsX_mm, m_DistanceBetweenPointsY_mm, m_DirectionToComeFrom_mm);

            return copy;
        }
        #endregion
    }
}
