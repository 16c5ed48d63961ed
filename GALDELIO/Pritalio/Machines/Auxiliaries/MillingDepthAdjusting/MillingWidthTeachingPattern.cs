/*
 * Describes a teaching line pattern, given by line length, gap, line count and start point, plus a
 * milling mode that decides whether those four values are editable. Setting MillingMode calls
 * updateAttributes, which passes each pattern field's name to AttributeChanger with a flag that is
 * true only in Manual mode. The constructor calls it as well, because it assigns the mode field
 * directly and so bypasses the setter.
 */
using System.ComponentModel;
using System.Xml.Serialization;

using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.MillingDepthAdjusting
{
	public class MillingWidthTeachingPattern
	{
		private MillingModeTeaching m_MillingMode;
		private double              m_LineLength_mm;
		private double              m_GapBetweenLines_mm;
		private int                 m_NumberOfLines;
		private Point2D             m_StartPosition_mm;


		[Browsable(true)]
		public MillingModeTeaching MillingMode
		{
			get { return m_MillingMode; }
			set { m_MillingMode = value; updateAttributes(); }
		}

		/// <summary>
		/// One Manual test feeds all four calls, so the four values always switch between read-only
		/// and editable together; the strings passed are the private field names.
		/// </summary>
		internal void updateAttributes()
		{
			AttributeChanger.SetReadOnlyAttribute(this, "m_LineLength_mm",     MillingMode == MillingModeTeaching.Manual);
			AttributeChanger.SetReadOnlyAttribute(this, "m_GapBetweenLines_mm",MillingMode == MillingModeTeaching.Manual);
			AttributeChanger.SetReadOnlyAttribute(this, "m_NumberOfLines",     MillingMode == MillingModeTeaching.Manual);
			AttributeChanger.SetReadOnlyAttribute(this, "m_StartPosition_mm",  MillingMode == MillingModeTeaching.Manual);
		}

		[Browsable(true), ReadOnly(false)]
		public double LineLength_mm
		{
			get { return m_LineLength_mm; }
			set { m_LineLength_mm = value; }
		}
		[Browsable(true), ReadOnly(false)]
		public double GapBetweenLines_mm
		{
			get { return m_GapBetweenLines_mm; }
			set { m_GapBetweenLines_mm = value; }
		}

		[Browsable(true), ReadOnly(false)]
		public int NumberOfLines
		{
			get { return m_NumberOfLines; }
			set { m_NumberOfLines = value; }
		}

		[Browsable(true), ReadOnly(false)]
		public Point2D StartPosition_mm
		{
			get { return m_StartPosition_mm; }
			set { m_StartPosition_mm = value; }
		}

		/// <summary>
		/// Defaults give one 20 mm line at the origin with a 10 mm gap in Manual mode;
		/// updateAttributes is called last to apply the read-only flag the MillingMode setter would
		/// otherwise have applied.
		/// </summary>
		public MillingWidthTeachingPattern()
		{
			m_LineLength_mm      = 20;
			m_GapBetweenLines_mm = 10;
			m_NumberOfLines      = 1;
			m_StartPosition_mm   = new GALDELIO.Core.Utility.Point2D(0,0);
			m_MillingMode        = MillingModeTeaching.Manual;
			updateAttributes();
		}
	}
}
