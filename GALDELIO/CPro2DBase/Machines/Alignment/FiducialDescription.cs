/*
 * Holds a fiducial's position and diameter as mutable properties. The parameterless constructor
 * starts with an empty Point2D and the -1 sentinel. The other constructor stores its arguments
 * unchecked. DeepCopy builds a fresh instance through that second constructor.
 */
using System;
using System.Runtime.CompilerServices;
using GALDELIO.Core.Utility;

namespace GALDELIO.CPro2DBase.Machines.Alignment
{
    /// <summary>
    /// A fiducial given by position and diameter in mm.
    /// </summary>
    public class FiducialDescription
    {
        private Point2D m_Position_mm;
        public Point2D Position_mm
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_Position_mm; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_Position_mm = value; }
        }

        private double m_Diameter_mm;
        public double Diameter_mm
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_Diameter_mm; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_Diameter_mm = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FiducialDescription()
        {
            // A diameter of -1 marks the diameter as not yet set.
            m_Diameter_mm = -1.0;
            m_Position_mm = new Point2D();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FiducialDescription(Point2D thePosition, double theDiameter_mm)
        {
            // There is no range check, so a diameter of -1 passed here looks the same as the unset
            // marker.
            m_Diameter_mm = theDiameter_mm;
            m_Position_mm = thePosition;
        }

        /// <summary>A copy that shares no position object with the original.</summary>
        public static FiducialDescription DeepCopy(FiducialDescription theFiducial)
        {
            // A null position stays null instead of being passed to the Point2D constructor. A
            // null theFiducial throws NullReferenceException on the property read.
            return new FiducialDescription(theFiducial.Position_mm == null ? null : new Point2D(theFiducial.Position_mm), theFiducial.Diameter_mm);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // String.Format renders a null position as an empty string, so this still works on
            // copies whose position is null.
            return (String.Format("Position: {0}, Diameter (mm): {1}",m_Position_mm, m_Diameter_mm));
        }
    }
}
