using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using GALDELIO.Core.Utility;

namespace GALDELIO.Machines.Pritalio.ToolControlling
{
    #region Data structure

    /// <summary>
    /// Has all parameters for a regular pattern which can be created automatically inluding all parameters in the 
    /// MillingDepthTestBlock class.
    /// </summary>
    [ComVisible(false)]
    public class RegularPatternParameters
    {
        #region Data
        /// <summary>
        /// Number of blocks in one row (one across another).
        /// </summary>
        protected int m_NumberOfBlocks = 5;
        /// <summary>
        /// Area of all blocks together.
        /// </summary>
        protected Rect2D m_TestArea = new Rect2D();
        /// <summary>
        /// Space between the different blocks.
        /// </summary>
        protected int m_DistanceBetweenBlocks = 1;
        /// <summary>
        /// Number of milling lines per block.
        /// </summary>
        protected int m_NumberOfLines = 6;
        /// <summary>
        /// Milling depth for the first block.
        /// </summary>
        protected double m_MillingDepthMin = 100;
        /// <summary>
        /// Milling depth for the last block.
        /// </summary>
        protected double m_MillingDepthMax = 100;
        /// <summary>
        /// which tool position will be used (left or right).
        /// </summary>
        protected int m_ToolPosition = 1;
        /// <summary>
        /// Start corner of the test area.
        /// </summary>
        protected Point2D m_Start = new Point2D();
        #endregion

        #region Construction
        #endregion

        #region Properties
        public int NumberOfBlocks
        {
            get { return m_NumberOfBlocks; }
            set { this.m_NumberOfBlocks = value; }
        }
        public Rect2D TestArea
        {
            get { return m_TestArea; }
            set { this.m_TestArea = value; }
        }
        public int DistanceBetweenBlocks
        {
            get { return m_DistanceBetweenBlocks; }
            set { this.m_DistanceBetweenBlocks = value; }
        }
        public int NumberOfLines
        {
            get { return m_NumberOfLines; }
            set { m_NumberOfLines = value; }
        }
        public double MillingDepthMin
        {
            get { return m_MillingDepthMin; }
            set { this.m_MillingDepthMin = value; }
        }
        public double MillingDepthMax
        {
            get { return m_MillingDepthMax; }
            set { this.m_MillingDepthMax = value; }
        }
        public int ToolPosition
        {
            get { return m_ToolPosition; }
            set { this.m_ToolPosition = value; }
        }
        public Point2D Start
        {
            get { return m_Start; }
            set { this.m_Start = value; }
        }	
        #endregion
    }

    /// <summary>
    /// Describes one test block for the milling depth test routine.
    /// </summary>
    [ComVisible(false)]
    public class MillingDepthTestBlock
    {
        #region Data
        protected int m_BlockNumber = 0;
        protected Point2D m_StartingPoint = new Point2D(0,0);
        protected int m_NumberOfLines = 5;
        protected double m_LineLength_mm = 1;
        protected double m_DistanceBetweenLines_mm = 1;
        protected int m_ToolPosition = 1;
        protected double m_MillingDepth = 1; // Depth in %

        #endregion

        #region Construction
        #endregion

        #region Methods
        /// <summary>
        /// Create a deep copy of the object.
        /// </summary>
        /// <returns></returns>
        public MillingDepthTestBlock DeepCopy()
        {
            MillingDepthTestBlock cloneObject = new MillingDepthTestBlock();
            // StartingPoint is rebuilt with a new Point2D so the copy does not share the mutable
            // point with the original; every other field is a value type.
            cloneObject.BlockNumber = m_BlockNumber;
            cloneObject.DistanceBetweenLines_mm = m_DistanceBetweenLines_mm;
            cloneObject.LineLength_mm = m_LineLength_mm;
            cloneObject.MillingDepth = m_MillingDepth;
            cloneObject.NumberOfLines = m_NumberOfLines;
            cloneObject.StartingPoint = new Point2D();
            cloneObject.StartingPoint.X = m_StartingPoint.X;
            cloneObject.StartingPoint.Y = m_StartingPoint.Y;
            cloneObject.ToolPosition = m_ToolPosition;

            return cloneObject;
        }

        #endregion

        #region Properties

        public int BlockNumber
        {
            get { return m_BlockNumber; }
            set { this.m_BlockNumber = value; }
        }
        public Point2D StartingPoint
        {
            get { return m_StartingPoint; }
            set { this.m_StartingPoint = value; }
        }
        public int NumberOfLines
        {
            get { return m_NumberOfLines; }
            set { this.m_NumberOfLines = value; }
        }
        public double LineLength_mm
        {
            get { return m_LineLength_mm; }
            set { this.m_LineLength_mm = value; }
        }
        public double DistanceBetweenLines_mm
        {
            get { return m_DistanceBetweenLines_mm; }
            set { this.m_DistanceBetweenLines_mm = value; }
        }
        public int ToolPosition
        {
            get { return m_ToolPosition; }
            set { this.m_ToolPosition = value; }
        }
        public double MillingDepth
        {
            get { return m_MillingDepth; }
            set { m_MillingDepth = value; }
        }
        #endregion
    }


    /// <summary>
    /// Define test configuration (Use cases): Number of test patterns, milling depth, 
    /// </summary>
    [ComVisible(false)]
    public class MillingDepthTestConfiguration
    {
        #region Data 

        /// <summary>
        /// Define at which times the position of the adjuster should be changed
        /// </summary>
        protected MillingDepthAdjustingFrequence m_AdjustingFrequence = MillingDepthAdjustingFrequence.OncePerBlock;
        protected string m_FileName = "TestConfig.xml";
        protected List<MillingDepthTestBlock> m_TestBlocks = new List<MillingDepthTestBlock>();
	
        #endregion

        #region Construction
        #endregion

        #region Methods
        /// <summary>
        /// Create a regular pattern for milling depth test. The first and the last block are special patterns which will also create a RefModel.
        /// If you want to have a native test, set the distance between two blocks to 1.
        /// </summary>
        /// <param name="theParameters"></param>
        public void CreateRegularPattern(RegularPatternParameters theParameters)
        {
            m_AdjustingFrequence = MillingDepthAdjustingFrequence.OncePerBlock;
            m_TestBlocks = new List<MillingDepthTestBlock>();

            // compute block sizes
            double yDistance = 1; // default to 1
            // With a single line, or a line count of zero or less, there is no spacing to divide,
            // so the default of 1 is kept and the division by zero is avoided.
            if(theParameters.NumberOfLines > 1)
            {
                // Lines span the whole test-area height, so the first line lies at YMin and the
                // last at YMax. For example, a height of 10 mm and 6 lines give a spacing of 10 /
                // 5 = 2 mm.
                yDistance = Math.Abs(theParameters.TestArea.YMax - theParameters.TestArea.YMin) / (theParameters.NumberOfLines - 1);
            }
            double xDistance = 1; // default to 1
            if(theParameters.NumberOfBlocks > 0)
            {
                // Each block width is the area width minus the gaps between blocks, divided by the
                // block count. For example, a width of 50, 5 blocks and a gap of 1 give (50 - 4) /
                // 5 = 9.2.
                xDistance = (Math.Abs(theParameters.TestArea.XMax - theParameters.TestArea.XMin) - (theParameters.NumberOfBlocks - 1) * theParameters.DistanceBetweenBlocks) / theParameters.NumberOfBlocks;
            }

            // The list is always rebuilt from scratch; if NumberOfBlocks is zero or negative the
            // configuration ends up with no blocks.
            for(int currentBlock = 0; currentBlock < theParameters.NumberOfBlocks; currentBlock++)
            {
                MillingDepthTestBlock block = new MillingDepthTestBlock();
                block.BlockNumber = currentBlock;
                block.DistanceBetweenLines_mm = yDistance;
                block.LineLength_mm = xDistance;
                if(theParameters.NumberOfBlocks > 1)
                {
                    // The 1.0 factor forces floating-point division; without it, currentBlock /
                    // (NumberOfBlocks - 1) would be integer division and give 0 for every block
                    // but the last. For example, with Min 80, Max 120 and 5 blocks the depths are
                    // 80, 90, 100, 110 and 120.
                    block.MillingDepth = theParameters.MillingDepthMin + (1.0) * currentBlock / (theParameters.NumberOfBlocks - 1) * (theParameters.MillingDepthMax - theParameters.MillingDepthMin);
                }
                else
                {
                    // A single block cannot be interpolated, because the divisor would be zero, so
                    // it takes the minimum depth.
                    block.MillingDepth = theParameters.MillingDepthMin;
                }
                block.NumberOfLines = theParameters.NumberOfLines;
                block.StartingPoint = new Point2D();
                // Each block starts one block width plus one gap to the right of the one before
                // it. For example, with a width of 9.2 and a gap of 1, block 2 starts at XMin +
                // 20.4.
                block.StartingPoint.X = theParameters.TestArea.XMin + currentBlock * (xDistance + theParameters.DistanceBetweenBlocks);
                block.StartingPoint.Y = theParameters.TestArea.YMin;
                // The tool position is always set to 1 here; the ToolPosition value in the
                // parameters is not read.
                block.ToolPosition = 1;
                m_TestBlocks.Add(block);
            }
        }
	    #endregion

        #region Properties
        public MillingDepthAdjustingFrequence AdjustingFrequence
        {
            get { return m_AdjustingFrequence; }
            set { m_AdjustingFrequence = value; }
        }

        [System.ComponentModel.Editor(typeof(System.Windows.Forms.Design.FileNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string FileName
        {
            get { return m_FileName; }
            set { m_FileName = value; }
        }

        public List<MillingDepthTestBlock> TestBlocks
        {
            get { return m_TestBlocks; }
            set { m_TestBlocks = value; }
        }		

        /// <summary>
        /// This property is derived from TestBlocks and is left out of XML so that the block count
        /// is not serialized separately from the list itself.
        /// </summary>
        [XmlIgnore()]
        public int NumberOfBlocks
        {
            get
            {
                if(m_TestBlocks != null)
                {
                    return m_TestBlocks.Count;
                }

                return 0;
            }
            set
            {
                // If TestBlocks is null, setting the count has no effect and the getter returns 0.
                if(m_TestBlocks != null)
                {
                    while(value > m_TestBlocks.Count)
                    {
                        // New blocks are deep copies of the current last block, so they inherit
                        // its settings, including its BlockNumber and StartingPoint. An empty list
                        // is seeded with a block that has default values.
                        m_TestBlocks.Add(m_TestBlocks.Count > 0 ? m_TestBlocks[m_TestBlocks.Count - 1].DeepCopy() : new MillingDepthTestBlock());
                    }
                    if(value < m_TestBlocks.Count)
                    {
                        // Shrinking keeps the first blocks and removes blocks from the end. A
                        // negative value would make RemoveRange throw.
                        m_TestBlocks.RemoveRange(value, m_TestBlocks.Count - value);
                    }
                }
            }
        }
        #endregion

    }
    #endregion
}
