/*
 * Holds the layout and milling depth of one test block: a start point, a line count with the line
 * length and spacing in millimetres, a tool position and a depth. The constructor gives every
 * field a default, and DeepCopy builds an independent duplicate, so a caller can clone a block and
 * change the clone without touching the source.
 */
using GALDELIO.Core.Utility;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.MillingDepthAdjusting
{
    /// <summary>
    /// Class, which holds the data of one block
    /// </summary>
    public class MillingDepthTestBlock
    {
        // Members
        private int m_BlockNumber;// Number of the block
        private Point2D m_StartingPoint;// Starting point inside the processable area
        private int m_NumberOfLines;  // Number of lines
        private double m_LineLength_mm;// Length of each line
        private double m_DistanceBetweenLines_mm;// Distance between two little lines
        private int m_ToolPosition;// Position of the tool
        private double m_MillingDepth; // Milling depth of the block

        public int BlockNumber
        {
            get
            {
                return m_BlockNumber;
            }
            set
            {
                m_BlockNumber = value;
            }
        }
        public Point2D StartingPoint
        {
            get
            {
                return m_StartingPoint;
            }
            set
            {
                m_StartingPoint = value;
            }
        }
        public int NumberOfLines
        {
            get
            {
                return m_NumberOfLines;
            }
            set
            {
                m_NumberOfLines = value;
            }
        }
        public double LineLength_mm
        {
            get
            {
                return m_LineLength_mm;
            }
            set
            {
                m_LineLength_mm = value;
            }
        }
        public double DistanceBetweenLines_mm
        {
            get
            {
                return m_DistanceBetweenLines_mm;
            }
            set
            {
                m_DistanceBetweenLines_mm = value;
            }
        }
        public int ToolPosition
        {
            get
            {
                return m_ToolPosition;
            }
            set
            {
                m_ToolPosition = value;
            }
        }
        public double MillingDepth
        {
            get
            {
                return m_MillingDepth;
            }
            set
            {
                m_MillingDepth = value;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public MillingDepthTestBlock()
        {
            // These defaults make a block usable without setup: block 0 at the origin with five
            // lines, while spacing, depth, tool position and line length all start at 1.
            m_BlockNumber = 0;
            m_StartingPoint = new Point2D(0, 0);
            m_NumberOfLines = 5;
            m_DistanceBetweenLines_mm = 1;
            m_MillingDepth = 1;
            m_ToolPosition = 1;
            m_LineLength_mm = 1;
        }

        /// <summary>
        /// Returns a deep copy of the MillingDepthTestBlock
        /// </summary>
        /// <returns>Deep copy</returns>
        public MillingDepthTestBlock DeepCopy()
        {
            // The copy starts as a default block, so any field not assigned below would keep its
            // constructor default instead of the source value.
            MillingDepthTestBlock theCopy = new MillingDepthTestBlock();
            theCopy.MillingDepth = m_MillingDepth;
            // A new Point2D gets only this block's X and Y, so the clone holds its own start point
            // object rather than sharing this block's instance.
            theCopy.StartingPoint = new Point2D();
            theCopy.StartingPoint.X = m_StartingPoint.X;
            theCopy.StartingPoint.Y = m_StartingPoint.Y;
            theCopy.BlockNumber = m_BlockNumber;
            theCopy.ToolPosition = m_ToolPosition;
            theCopy.NumberOfLines = m_NumberOfLines;
            theCopy.DistanceBetweenLines_mm = m_DistanceBetweenLines_mm;
            theCopy.LineLength_mm = m_LineLength_mm;
            return theCopy;
        }
    }
}
