/*
 * Holds one found line as an index plus a radius and an angle, with a read-write property over
 * each private field. Every accessor and the constructor are marked NoInlining, so each use stays
 * a real method call rather than being inlined by the JIT.
 */
using System.Runtime.CompilerServices;

namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera
{
    public class LineDescription
    {
        private int m_Index;
        private double m_Radius;
        private double m_Angle;

        public int Index
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_Index;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_Index = value;
            }
        }

        public double Radius
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_Radius;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_Radius = value;
            }
        }

        public double Angle
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_Angle;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_Angle = value;
            }
        }

        /// <summary>
        /// The arguments are stored unchanged, with no range or sign checks, so any index, radius
        /// or angle is accepted.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LineDescription(int theIndex, double theRadius, double theAngle)
        {
            m_Angle = theAngle;
            m_Index = theIndex;
            m_Radius = theRadius;
        }
    }
}
