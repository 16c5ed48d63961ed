/*
 * Bundles the outcome of one line-finding run: a success flag, a flag for the best parallel line,
 * two distances from fields suffixed _mm, and the list of found lines. Callers fill it through the
 * constructor or the setters and read it back through the properties. None of the values are
 * checked or tied to each other, so a result can, for example, report success while
 * BestParallelLineFound is false.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera
{
    public class LineFinderResult
    {
        /// <summary>
        /// Holds the caller's list reference itself, so later changes to that list show through
        /// Lines; null is accepted and returned as is.
        /// </summary>
        private List<LineDescription> m_Lines;
        private bool m_Succesfull;
        private bool m_BestParallelLineFound;
        private double m_MeasuredDistance_mm;
        private double m_ComputedDistance_mm;

        public List<LineDescription> Lines
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_Lines;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_Lines = value;
            }
        }

        public bool Succesfull
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_Succesfull;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_Succesfull = value;
            }
        }

        public bool BestParallelLineFound
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_BestParallelLineFound;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_BestParallelLineFound = value;
            }
        }

        public double MeasuredDistance_mm
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_MeasuredDistance_mm;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_MeasuredDistance_mm = value;
            }
        }

        public double ComputedDistance_mm
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_ComputedDistance_mm;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_ComputedDistance_mm = value;
            }
        }

        /// <summary>
        /// The two distance parameters are both double and sit second and fourth, so swapping them
        /// compiles without error and silently stores measured as computed; keep the positional
        /// order when calling.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LineFinderResult(bool theWasSuccesfull, double theMeasuredDistance, bool theBestParallelLineFound, double theComputedDistance, List<LineDescription> theLines)
        {
            m_BestParallelLineFound = theBestParallelLineFound;
            m_ComputedDistance_mm = theComputedDistance;
            m_Lines = theLines;
            m_MeasuredDistance_mm = theMeasuredDistance;
            m_Succesfull = theWasSuccesfull;
        }
    }
}
