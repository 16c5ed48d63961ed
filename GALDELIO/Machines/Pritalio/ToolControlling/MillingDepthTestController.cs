using System.Xml.Serialization;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.Machines.Pritalio.Machine;

namespace GALDELIO.Machines.Pritalio.ToolControlling
{
    ///
    /// internal controller to control test of milling depth.
    ///
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public class MillingDepthTestController
    {
        private ToolController m_Controller;
        private MillingDepthTestConfiguration m_TestConfig;
        private LogFile m_Log;

        private bool m_TestAborted;

        public ToolController Controller
        {
            get
            {
                return m_Controller;
            }
            set
            {
                m_Controller = value;
            }
        }

        public MillingDepthTestConfiguration TestConfig
        {
            get
            {
                return m_TestConfig;
            }
            set
            {
                m_TestConfig = value;
            }
        }

        public MillingDepthTestController(ToolController theController)
        {
            m_Controller = theController;
            m_TestConfig = new MillingDepthTestConfiguration();
            m_Log = new LogFile("LogfileForMillingDepthTestPattern.txt");
        }

        public bool TestAborted
        {
            get
            {
                return m_TestAborted;
            }
            set
            {
                m_TestAborted = value;
            }
        }

        ///
        /// Execute tests.
        ///
        ///
        public GALDELIO.Core.Client.IContracts.Enumerations.Result ExecuteTests()
        {
            Result aRetVal = Result.EXECUTED;

            m_TestAborted = false;

            // loop through all blocks, according to test configuration
            for (int i = 0; i < m_TestConfig.NumberOfBlocks; i++)
            {
                // A break inside the line loop only leaves that loop; this check carries its
                // failure out of the block loop before the next block starts.
                if (aRetVal != Result.EXECUTED)
                {
                    break;
                }

                // check abort
                if (m_TestAborted)
                {
                    // Abort is polled before each tool change, after it, and before each line; a
                    // line already being milled is not interrupted here.
                    aRetVal = Result.SETUP_IS_NOT_FINISHED_OR_ABORTED;
                    break;
                }

                // get current block of test pattern
                MillingDepthTestBlock aTestBlock = m_TestConfig.TestBlocks[i];

                // first remove tool if any
                if (m_Controller.RemoveTool() != Result.EXECUTED)
                {
                    // in this case it didn't work, clean up
                    if (m_Controller.ActiveToolId > 0)
                    {
                        // A failed removal is tolerated when no tool is left active; only a tool
                        // still held stops the test.
                        aRetVal = Result.FAILED_TO_MOVE_TO_TOOL;
                        break;
                    }
                }

                // now exchange tool
                m_Controller.ExchangeTool(aTestBlock.ToolPosition, PritalioToolType.UNKNOWN);

                // check success
                if (m_Controller.ActiveToolId != aTestBlock.ToolPosition)
                {
                    // The exchange call's own result is not checked; the active tool id alone
                    // decides success.
                    aRetVal = Result.FAILED_TO_MOVE_TO_TOOL;
                    break;
                }

                // check abort
                if (m_TestAborted)
                {
                    aRetVal = Result.SETUP_IS_NOT_FINISHED_OR_ABORTED;
                    break;
                }

                // adjust milling depth
                Result aResult = m_Controller.MillingDepthAdjuster.AdjustDepth(aTestBlock.MillingDepth);
                // This adjustment serves the first line of the block. With ForEachLine every later
                // line repeats the tool exchange and adjustment before it is milled.
                if (aResult != Result.EXECUTED)
                {
                    aRetVal = aResult;
                    break;
                }

                // this is the mill in position.
                GALDELIO.Core.Utility.Point2D aMillIn = new GALDELIO.Core.Utility.Point2D();
                // Example: StartingPoint (10, 20), LineLength_mm 30 and DistanceBetweenLines_mm 2
                // make line j run from (10, 20 + 2j) to (40, 20 + 2j); lines run along X and step
                // along Y.
                aTestBlock.StartingPoint.CopyValuesTo(ref aMillIn);

                // now mill lines
                for (int j = 0; j < aTestBlock.NumberOfLines; j++)
                {
                    // check abort
                    if (m_TestAborted)
                    {
                        aRetVal = Result.SETUP_IS_NOT_FINISHED_OR_ABORTED;
                        break;
                    }

                    // first check wether we need to adjust depth before milling this line
                    // This is the case, if the setting is so, or if we are on the first line
                    if (j > 0 && TestConfig.AdjustingFrequence == MillingDepthAdjustingFrequence.ForEachLine)
                    {
                        // remove tool exchange tool, adjust milling depth
                        m_Controller.RemoveTool();
                        m_Controller.ExchangeTool(aTestBlock.ToolPosition, PritalioToolType.UNKNOWN);
                        // check success
                        if (m_Controller.ActiveToolId != aTestBlock.ToolPosition)
                        {
                            aRetVal = Result.FAILED_TO_MOVE_TO_TOOL;
                            break;
                        }

                        aResult = m_Controller.MillingDepthAdjuster.AdjustDepth(aTestBlock.MillingDepth);
                        if (aResult != Result.EXECUTED)
                        {
                            aRetVal = aResult;
                            break;
                        }
                    }

                    // determine output position
                    GALDELIO.Core.Utility.Point2D aMillOut = new GALDELIO.Core.Utility.Point2D(aMillIn.X + aTestBlock.LineLength_mm, aMillIn.Y);

                    // and mill that line                   
                    aResult = m_Controller.Pritalio.Milling.MillLine(aMillIn, aMillOut);
                    if (aResult != Result.EXECUTED)
                    {
                        // Any milling failure is reported with this code, whatever MillLine
                        // returned.
                        aRetVal = Result.FAILED_TO_MOVE_TO_TOOL;
                        break;
                    }

                    // next in position determined by distance between lines
                    aMillIn.Y += aTestBlock.DistanceBetweenLines_mm;
                }
            }
            // Runs after every exit from the block loop, including aborts and failures, so the
            // spindle is always asked to switch off; a failure here replaces the test result.
            GALDELIO.Core.Client.IContracts.Enumerations.Result aSwitchOffResult = m_Controller.Pritalio.SpindleMotor.SwitchOffIfNeeded(false, false);
            if (aSwitchOffResult != Result.EXECUTED)
            {
                return aSwitchOffResult;
            }

            // return result
            return aRetVal;
        }

        ///
        /// Loads the config from file.
        ///
        public void LoadConfig()
        {
            if (m_TestConfig != null)
            {
                LoadConfig(m_TestConfig.FileName);
            }
            else
            {
                // Only reached if TestConfig was set to null; the constructor always creates one.
                LoadConfig("TestConfig.xml");
            }
        }

        ///
        /// Loads the config from file.
        ///
        ///
        public void LoadConfig(string theFilename)
        {
            System.IO.FileStream aSteam = null;
            try
            {
                XmlSerializer aSerializer = new XmlSerializer(typeof(MillingDepthTestConfiguration));
                aSteam = new System.IO.FileStream(theFilename, System.IO.FileMode.Open);
                // On any failure, such as a missing file or invalid XML, the exception is
                // swallowed and m_TestConfig keeps its previous value.
                m_TestConfig = (MillingDepthTestConfiguration)aSerializer.Deserialize(aSteam);
            }
            catch { }
            finally
            {
                if (aSteam != null)
                {
                    aSteam.Close();
                }
            }
        }

        ///
        /// Saves the config to file.
        ///
        public void SaveConfig()
        {
            // check for config
            if (m_TestConfig != null)
            {
                SaveConfig(m_TestConfig.FileName);
            }
        }

        ///
        /// Saves the config to file.
        ///
        ///
        public void SaveConfig(string theFilename)
        {
            System.IO.FileStream aSteam = null;
            try
            {
                XmlSerializer aSerializer = new XmlSerializer(typeof(MillingDepthTestConfiguration));
                // The config is serialized in memory first, so a serialization failure leaves the
                // existing file untouched. FileMode.Create overwrites an existing file; errors are
                // passed on to the caller.
                System.IO.MemoryStream aBuffer = new System.IO.MemoryStream();
                aSerializer.Serialize(aBuffer, m_TestConfig);
                aSteam = new System.IO.FileStream(theFilename, System.IO.FileMode.Create);
                aBuffer.WriteTo(aSteam);
            }
            finally
            {
                if (aSteam != null)
                {
                    aSteam.Close();
                }
            }
        }
    }
}
