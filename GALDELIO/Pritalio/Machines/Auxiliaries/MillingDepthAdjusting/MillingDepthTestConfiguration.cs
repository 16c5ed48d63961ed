/*
 * Holds a milling depth test setup: an adjusting frequency, a file name and an ordered list of
 * test blocks. NumberOfBlocks resizes that list in place, trimming from the end or cloning the
 * last block. CreateRegularPattern discards the list and rebuilds it, spreading blocks evenly
 * across a test area and stepping depth from minimum to maximum. NumberOfBlocks is left out of XML
 * serialization, so only the list is written and the count is always derived from it.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using GALDELIO.Core.Utility;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.MillingDepthAdjusting
{
    public class MillingDepthTestConfiguration
    {
        //Members
        private MillingDepthAdjustingFrequence m_AdjustingFrequence;
        private string m_FileName;
        private List<MillingDepthTestBlock> m_TestBlocks;

        public MillingDepthAdjustingFrequence AdjustingFrequence
        {
            get
            {
                return m_AdjustingFrequence;
            }
            set
            {
                m_AdjustingFrequence = value;
            }
        }

        [System.ComponentModel.Editor(typeof(System.Windows.Forms.Design.FileNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string FileName
        {
            get
            {
                return m_FileName;
            }
            set
            {
                m_FileName = value;
            }
        }

        public List<MillingDepthTestBlock> TestBlocks
        {
            get { return m_TestBlocks; }
            set { m_TestBlocks = value; }
        }

        /// <summary>
        /// Returns the number of blockss
        /// </summary>
        [XmlIgnore]
        public int NumberOfBlocks
        {

            get
            {
                // If TestBlocks has been set to null, the count reads as zero instead of throwing.
                if (m_TestBlocks != null)
                {
                    return m_TestBlocks.Count;
                }
                else
                {
                    return 0;
                }
            }

            set
            {
                // Set the number of regions by cutting or adding
                if (m_TestBlocks != null)
                {
                    // Shrinking drops entries from the end: with five blocks and a value of 2,
                    // RemoveRange(2, 3) keeps indices 0 and 1. A negative value makes RemoveRange
                    // throw.
                    if (value < m_TestBlocks.Count)
                    {
                        m_TestBlocks.RemoveRange(value, m_TestBlocks.Count - value);
                    }
                }

                // Growing clones the last block for each added entry; an empty list starts
                // with a default block.
                while (m_TestBlocks != null && value > m_TestBlocks.Count)
                {
                    // Clones keep the last block's BlockNumber, start point and depth, so added
                    // blocks are not renumbered or moved. When the list is null, the loop never
                    // runs and the setter changes nothing.
                    m_TestBlocks.Add(m_TestBlocks.Count == 0 ? new MillingDepthTestBlock() : m_TestBlocks[m_TestBlocks.Count - 1].DeepCopy());
                }
            }
        }

        public MillingDepthTestConfiguration()
        {
            m_FileName="MillingDepthTestGALDELIO";
            m_AdjustingFrequence = MillingDepthAdjustingFrequence.OncePerBlock;
            m_TestBlocks = new List<MillingDepthTestBlock>();
        }

        /// <summary>
        /// Function calculates a regular expression of blocks and their parameters
        /// </summary>
        /// <param name="theParameters">Regular pattern parameters of the blocks</param>
        public void CreateRegularPattern(RegularPatternParameters theParameters)
        {
            // Each call replaces the previous blocks and resets the frequency, so earlier edits to
            // the list are lost.
            m_AdjustingFrequence = MillingDepthAdjustingFrequence.OncePerBlock;
            m_TestBlocks = new List<MillingDepthTestBlock>();

            //Calculate the distance between the lines
            double distanceBetweenLines = 1;
            if (theParameters.NumberOfLines > 1)
            {
                // The first line lies at YMin and the last at YMax: a span of 20 with five lines
                // gives 20 / 4 = 5. With one line or fewer, the spacing keeps the default of 1.
                distanceBetweenLines = (Math.Abs(theParameters.TestArea.YMax - theParameters.TestArea.YMin)) / (theParameters.NumberOfLines - 1);
            }

            //Calculate the length of the lines, which is the width of one block
            double lengthOfLines = 1;
            if (theParameters.NumberOfBlocks > 0)
            {
                // The block width is the area width minus the gaps, split evenly: width 100, four
                // blocks and a gap of 4 give (100 - 3 * 4) / 4 = 22. With zero blocks, the loop
                // below never runs and the list stays empty.
                lengthOfLines = ((Math.Abs(theParameters.TestArea.XMax - theParameters.TestArea.XMin) - ((theParameters.NumberOfBlocks - 1) * (theParameters.DistanceBetweenBlocks))) / (theParameters.NumberOfBlocks));
            }

            for (int i = 0; i < theParameters.NumberOfBlocks; ++i)
            {
                //Block parameters
                MillingDepthTestBlock theBlock = new MillingDepthTestBlock();
                theBlock.BlockNumber = i;
                theBlock.DistanceBetweenLines_mm = distanceBetweenLines;
                theBlock.LineLength_mm = lengthOfLines;
                if (theParameters.NumberOfBlocks > 1)
                {
                    // The first block gets the minimum depth and the last gets the maximum, and
                    // 1.0 * i forces floating-point division. For depths 0.1 to 0.4 over four
                    // blocks, i / 3 gives 0.1, 0.2, 0.3 and 0.4.
                    theBlock.MillingDepth = theParameters.MillingDepthMin + (((1.0 * i) / (theParameters.NumberOfBlocks - 1)) * (theParameters.MillingDepthMax - theParameters.MillingDepthMin));
                }
                else
                {
                    theBlock.MillingDepth = theParameters.MillingDepthMin;
                }
                theBlock.NumberOfLines = theParameters.NumberOfLines;
                theBlock.StartingPoint = new Point2D();
                // Each block starts one width plus one gap after the previous one: with XMin 0 and
                // the numbers above, X is 0, 26, 52 and 78, and the last block ends at 100.
                theBlock.StartingPoint.X = theParameters.TestArea.XMin + (i * (lengthOfLines + theParameters.DistanceBetweenBlocks));
                theBlock.StartingPoint.Y = theParameters.TestArea.YMin;
                theBlock.ToolPosition = 1;

                //Store data
                m_TestBlocks.Add(theBlock);
            }
        }
    }
}
