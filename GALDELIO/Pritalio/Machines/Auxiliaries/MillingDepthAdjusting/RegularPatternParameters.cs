/*
 * Groups settings for a regular test pattern: a block count and spacing, a line count, a depth
 * range given as a minimum and a maximum, a tool position, a test area and a start point. Every
 * member is a plain get/set over a field with no checks, so nothing keeps the minimum at or below
 * the maximum or the counts positive.
 */
using System.Xml.Serialization;

using GALDELIO.Core.Utility.Maths;
using GALDELIO.Core.Utility;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.MillingDepthAdjusting
{
	public class RegularPatternParameters
    {
        private int     m_NumberOfBlocks;
        private Rect2D  m_TestArea;
        private int     m_DistanceBetweenBlocks;
        private int     m_NumberOfLines;
        private double  m_MillingDepthMin;
        private double  m_MillingDepthMax;
        private int     m_ToolPosition;
        private Point2D m_Start;

        public int NumberOfBlocks
		{
            get { return m_NumberOfBlocks; }
            set { m_NumberOfBlocks = value; }
        }
        
        public Rect2D TestArea
		{
            get { return m_TestArea; }
            set { m_TestArea = value; }
        }

        public int DistanceBetweenBlocks
		{
            get { return m_DistanceBetweenBlocks; }
            set { m_DistanceBetweenBlocks = value; }
        }

        public int NumberOfLines
		{
            get { return m_NumberOfLines; }
            set { m_NumberOfLines = value; }
        }
       
        public double MillingDepthMin
		{
            get { return m_MillingDepthMin; }
            set { m_MillingDepthMin = value; }
        }

        public double MillingDepthMax
		{
            get { return m_MillingDepthMax; }
            set { m_MillingDepthMax = value; }
        }

        public int ToolPosition
		{
            get { return m_ToolPosition; }
            set { m_ToolPosition = value; }
        }
       
        public Point2D Start
		{
            get { return m_Start; }
            set { m_Start = value; }
        }
       
        /// <summary>
        /// With both depths at 100 the default range has zero span; the other starting values are 5
        /// blocks, 6 lines, a spacing of 1 and tool position 1, and the area and start are fresh
        /// default-constructed Rect2D and Point2D values.
        /// </summary>
        public RegularPatternParameters()
        {
            m_NumberOfBlocks  = 5;
            m_TestArea        = new Rect2D();
            m_DistanceBetweenBlocks = 1;
            m_NumberOfLines   = 6;
            m_MillingDepthMin = 100;
            m_MillingDepthMax = 100;
            m_ToolPosition    = 1;  
            m_Start           = new Point2D();
        }
    }
}
