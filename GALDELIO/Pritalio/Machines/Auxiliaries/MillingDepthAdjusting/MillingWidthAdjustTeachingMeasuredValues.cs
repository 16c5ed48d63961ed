/*
 * Holds one milling width measured at the upper teaching position and one at the lower, as plain
 * get/set values grouped under "Measured Values" for property-grid display; nothing here compares,
 * checks or derives anything from them.
 */
using System.ComponentModel;

using GALDELIO.Core.Utility.UI;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.MillingDepthAdjusting
{
	public class MillingWidthAdjustTeachingMeasuredValues
	{
		private double m_MillingWidthAtUpperPosition_mm;
		private double m_MillingWidthAtLowerPosition_mm;

		[Category("Measured Values")]
		public double MillingWidthAtUpperPosition_mm
		{
			get { return m_MillingWidthAtUpperPosition_mm; }
			set { m_MillingWidthAtUpperPosition_mm = value; }
		}

		[Category("Measured Values")]
		public double MillingWidthAtLowerPosition_mm
		{
			get { return m_MillingWidthAtLowerPosition_mm; }
			set { m_MillingWidthAtLowerPosition_mm = value; }
		}

		/// <summary>
		/// Both widths start at -1 instead of the default 0, while the two-argument constructor
		/// below stores whatever it is given, negative or swapped values included.
		/// </summary>
		public MillingWidthAdjustTeachingMeasuredValues()
		{
			m_MillingWidthAtUpperPosition_mm = -1;
			m_MillingWidthAtLowerPosition_mm = -1;
		}

		public MillingWidthAdjustTeachingMeasuredValues(double theMillingWidthAtUpperPosition_mm, double theMillingWidthAtLowerPosition_mm)
		{
			m_MillingWidthAtUpperPosition_mm = theMillingWidthAtUpperPosition_mm;
			m_MillingWidthAtLowerPosition_mm = theMillingWidthAtLowerPosition_mm;
		}
	}
}
