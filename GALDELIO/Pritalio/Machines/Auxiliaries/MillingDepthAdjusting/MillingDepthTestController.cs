/*
 * Runs a milling-depth test on a ToolController. For each configured block it swaps in the block's
 * tool, adjusts the milling depth and mills a series of parallel lines, then switches the spindle
 * off at the end. The configuration supplies the blocks and how often the depth is readjusted, and
 * it can be loaded from or saved to an XML file. TestAborted is polled between steps, so setting
 * it during ExecuteTests stops the run at the next check with USER_CANCEL. The first error ends
 * the run and is returned, unless switching the spindle off also fails.
 */
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines.Auxiliaries.SpindleMotor;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.ToolControlling;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.MillingDepthAdjusting
{
    public class MillingDepthTestController
    {
        /// <summary>Setting or getting the milling controller.</summary>
        public ToolController Controller
        {
            get { return m_Controller; }
            set { m_Controller = value; }
        }
        /// <summary>Setting or getting the test configuration.</summary>
        public MillingDepthTestConfiguration TestConfig
        {
            get { return m_TestConfig; }
            set { m_TestConfig = value; }
        }
        /// <summary>The test constructor.</summary>
        public MillingDepthTestController(ToolController theController)
        {
            m_Controller = theController;
            m_TestConfig = new MillingDepthTestConfiguration();
            m_Log = new LogFile("C:/MillingDepthAdjusting.log");
        }

        /// <summary>Are the actions be aborted?</summary>
        public bool TestAborted
        {
            get { return m_TestAborted; }
            set { m_TestAborted = value; }
        }
        /// <summary>Executes the predefined tests.</summary>
        public Result ExecuteTests()
        {
            Result error = Result.SUCCESS;
            Result adjustResult;
            MillingDepthTestBlock block;

            // Clears any earlier abort so that a new run is not cancelled at once.
            m_TestAborted = false;

            for (int i = 0; i < m_TestConfig.NumberOfBlocks; i++)
            {
                // Failures inside the line loop only break that inner loop; this check then ends
                // the block loop on the next pass.
                if (error != Result.SUCCESS)
                {
                    break;
                }

                if (m_TestAborted)
                {
                    error = Result.USER_CANCEL;
                    break;
                }

                block = m_TestConfig.TestBlocks[i];

                // A failed removal counts as an error only while a tool is still active; with
                // ActiveToolId 0 or less the run goes on.
                if (m_Controller.RemoveTool() != Result.SUCCESS && m_Controller.ActiveToolId > 0)
                {
                    error = Result.TOOLERROR;
                    break;
                }

                m_Controller.ExchangeTool(block.ToolPosition, PritalioToolType.UNKNOWN);
                // The exchange is judged by whether the active tool id matches the block's
                // position, not by a returned result.
                if (m_Controller.ActiveToolId != block.ToolPosition)
                {
                    error = Result.TOOLERROR;
                    break;
                }

                if (m_TestAborted)
                {
                    error = Result.USER_CANCEL;
                    break;
                }

                // The depth is adjusted once per block here; later lines reuse it unless the
                // frequence is ForEachLine.
                adjustResult = m_Controller.MillingDepthAdjuster.AdjustDepth(block.MillingDepth);
                if (adjustResult != Result.SUCCESS)
                {
                    error = adjustResult;
                    break;
                }

                Point2D cutPosition = new Point2D();
                block.StartingPoint.CopyValuesTo(ref cutPosition);

                for (int actulLine = 0; actulLine < block.NumberOfLines; actulLine++)
                {
                    if (m_TestAborted)
                    {
                        error = Result.USER_CANCEL;
                        break;
                    }

                    // The first line uses the tool and depth set just above, so reloading starts
                    // only from the second line on.
                    if (actulLine > 0)
                    {
                        if (m_TestConfig.AdjustingFrequence == MillingDepthAdjustingFrequence.ForEachLine)
                        {
                            m_Controller.RemoveTool();
                            m_Controller.ExchangeTool(block.ToolPosition, PritalioToolType.UNKNOWN);
                            if (m_Controller.ActiveToolId != block.ToolPosition)
                            {
                                error = Result.TOOLERROR;
                                break;
                            }

                            adjustResult = m_Controller.MillingDepthAdjuster.AdjustDepth(block.MillingDepth);
                            if (adjustResult != Result.SUCCESS)
                            {
                                error = adjustResult;
                                break;
                            }
                        }
                    }

                    // Each line runs in +X at a constant Y; for example, a start of (10, 5) with
                    // LineLength_mm 25 mills from (10, 5) to (35, 5).
                    Point2D endPosition = new Point2D(cutPosition.X + block.LineLength_mm, cutPosition.Y);
                    if (m_Controller.Pritalio.Milling.MillLine(cutPosition, endPosition) != Result.SUCCESS)
                    {
                        error = Result.TOOLERROR;
                        break;
                    }

                    Point2D p = cutPosition;
                    p.Y = p.Y + block.DistanceBetweenLines_mm;
                }
            }

            // This runs after every exit from the loops, including abort and errors, and its
            // failure replaces the test's own result.
            Result switchOffResult = m_Controller.Pritalio.SpindleMotor.SwitchOffIfNeeded(false, false);
            if (switchOffResult != Result.SUCCESS)
            {
                return switchOffResult;
            }

            return error;
        }

        /// <summary>Loads the configuration from the deafult FileName saved inside the configuration.</summary>
        public void LoadConfig()
        {
            // With no configuration there is no file name; the empty name fails to open, and the
            // swallowed error leaves the configuration null.
            if (m_TestConfig == null)
            {
                LoadConfig("");
            }
            else
            {
                LoadConfig(m_TestConfig.FileName);
            }
        }
        /// <summary>Loads the test configuration from theFilename.</summary>
        public void LoadConfig(string theFilename)
        {
            FileStream s = null;
            try
            {
                XmlSerializer serial = new XmlSerializer(typeof(MillingDepthTestConfiguration));
                s = new FileStream(theFilename, FileMode.Open);
                // DTDs are rejected and no resolver is set, so the reader fetches no external
                // entities.
                XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                using (XmlReader reader = XmlReader.Create(s, settings))
                {
                    // The configuration is replaced only when deserialization succeeds; any
                    // failure here is swallowed and the previous configuration stays.
                    m_TestConfig = (MillingDepthTestConfiguration)serial.Deserialize(reader);
                }
            }
            catch { } // nothing to do
            finally
            {
                // The stream is closed even when opening or reading failed partway.
                if (s != null)
                {
                    s.Close();
                }
            }
        }
        /// <summary>Saves the configuration to the default FileName saved inside the configuration.</summary>
        public void SaveConfig()
        {
            // With no configuration there is nothing to write and no file name, so the call does
            // nothing.
            if (m_TestConfig != null)
            {
                SaveConfig(m_TestConfig.FileName);
            }
        }
        /// <summary>Saves the test configuration to theFilename.</summary>
        public void SaveConfig(string theFilename)
        {
            FileStream s = null;
            try
            {
                XmlSerializer serial = new XmlSerializer(typeof(MillingDepthTestConfiguration));
                // The config is serialized in memory first, so a serialization failure leaves the
                // existing file untouched. FileMode.Create overwrites an existing file; errors are
                // passed on to the caller.
                MemoryStream buffer = new MemoryStream();
                serial.Serialize(buffer, m_TestConfig);
                s = new FileStream(theFilename, FileMode.Create);
                buffer.WriteTo(s);
            }
            finally
            {
                if (s != null)
                {
                    s.Close();
                }
            }
        }

        private ToolController m_Controller;
        private MillingDepthTestConfiguration m_TestConfig;

        private LogFile m_Log;

        /// <summary>
        /// This flag is shared between ExecuteTests and the TestAborted setter, and it is the only
        /// way to stop a run in progress.
        /// </summary>
        private bool m_TestAborted;
    }
}
