/*
 * Tracks the progress of a point-measurement scenario and handles the work between rounds.
 * initStatusValues clears the shared counters and, in circle-test check mode only, creates four
 * data collectors. doOperationsForEndOfRound fills no data itself: it can save the round's data to
 * a file name carrying the round number, re-references axes, and in circle-test mode writes those
 * four collectors to CSV and swaps in empty ones. writeCurrentState and updateButtonAvailability
 * pass the running flag and counters to the form, and do nothing when no form is attached.
 */
namespace GALDELIO.Pritalio.Machines.Calibration
{
    using System;
    using GALDELIO.Core.CAAManager;
    using GALDELIO.Core.Client.IContracts.Enumerations.ID;
    using GALDELIO.Core.Utility;

    public partial class PointMeasurementScenarioController : SetUpStepController
    {
        /// <summary>
        /// Resets per-run state before a scenario starts. A null configuration is treated like any
        /// mode other than circle-test check, so the difference and deviation collectors stay null.
        /// </summary>
        private void initStatusValues()
        {
            m_NumberOfPointsMeasured = 0;
            m_NumberOfMeasurements = 0;
            m_NumberOfValuesThatWerePerfectlyCentered = 0;
            m_NumberOfTimesWhereIterationMaxReached = 0;
            m_NumberOfPointsThatCouldNotBeMeasured = 0;
            m_CurrentPointToMeasure = null;
            m_LastMeasuredDifference = null;
            m_DataCenterErrorMill = null;
            m_DataCenterErrorDrill = null;

            // doOperationsForEndOfRound writes these four collectors without null checks in
            // circle-test mode, so this must run with the same mode before the first round ends.
            if (m_Configuration != null && m_Configuration.Mode == ScenarioMode.CIRCLETEST_CHECK)
            {
                m_DataCenterErrorMill = new CAAManagerData();
                m_DataCenterErrorDrill = new CAAManagerData();
                m_DataCenterDifferenceMillDrill = new CAAManagerData();
                m_DataDeviation = new CAAManagerData();
            }
            else
            {
                m_DataCenterDifferenceMillDrill = null;
                m_DataDeviation = null;
            }

            // Clearing the abort flag here lets a scenario aborted earlier be run again.
            m_HasExecutionBeenAborted = false;
        }

        private void doOperationsForEndOfRound()
        {
            // Per-round saving needs a target file, the save-after-each-round option and a
            // measuring scenario; if any is missing, the step is skipped but referencing still
            // runs.
            if (!string.IsNullOrEmpty(m_Configuration.FileToSaveToWhenDone) && m_Configuration.SaveDataAfterEachRound && isMeasuringScenario())
            {
                string text = m_Configuration.FileToSaveToWhenDone;
                int dotIndex = text.LastIndexOf('.');
                // The last separator of either kind marks where the file name begins, so a dot
                // inside a directory name is not taken for an extension.
                int startIndex = Math.Max(text.LastIndexOf('\\'), text.LastIndexOf('/'));
                // For "C:\data\run.csv" the last dot comes after the last backslash, so the round
                // text goes before ".csv". For "C:\data.v2\run" the dot comes before the
                // backslash, so the text is appended instead. LastIndexOf never returns a value
                // equal to the length, so the middle test always holds.
                if (dotIndex >= 0 && dotIndex < text.Length && dotIndex > startIndex)
                {
                    text = text.Insert(dotIndex, string.Format(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(185488), m_RoundCount));
                }
                else
                {
                    text = text + string.Format(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(185500), m_RoundCount);
                }
                SaveData(text, true);
                // Records which per-round file was written most recently.
                m_Configuration.LastStoredData = text;
            }

            // Referencing runs after saving so the axes move only once the round's data is stored.
            this.doReferencing();

            // Only circle-test check mode collects the four extra data sets, so other modes stop
            // here.
            if (m_Configuration.Mode != ScenarioMode.CIRCLETEST_CHECK)
            {
                return;
            }

            // Without a configured file a fixed default path is used, so the circle-test data is
            // always written somewhere.
            string path = m_Configuration.FileToSaveToWhenDone;
            if (string.IsNullOrEmpty(path))
            {
                path = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(185514);
            }
            int pathDotIndex = path.LastIndexOf('.');
            int startIndex2 = Math.Max(path.LastIndexOf('\\'), path.LastIndexOf('/'));
            string differenceFile;
            string drillErrorFile;
            string millErrorFile;
            string deviationFile;
            // Uses the same extension test as above. Each of the four files gets its own suffix
            // plus the round count, so rounds and data kinds never share a file.
            if (pathDotIndex >= 0 && pathDotIndex < path.Length && pathDotIndex > startIndex2)
            {
                differenceFile = path.Insert(pathDotIndex, string.Format(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(185558), m_RoundCount));
                drillErrorFile = path.Insert(pathDotIndex, string.Format(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(185604), m_RoundCount));
                millErrorFile = path.Insert(pathDotIndex, string.Format(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(185650), m_RoundCount));
                deviationFile = path.Insert(pathDotIndex, string.Format(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(185696), m_RoundCount));
            }
            else
            {
                differenceFile = string.Format(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(185728), path, m_RoundCount);
                drillErrorFile = string.Format(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(185788), path, m_RoundCount);
                millErrorFile = string.Format(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(185848), path, m_RoundCount);
                deviationFile = string.Format(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(185908), path, m_RoundCount);
            }

            m_DataCenterDifferenceMillDrill.SaveToCSVFile(CAAFileType.VECTOR_DATA, differenceFile);
            // Only the center-difference file path is kept in the configuration, not the other
            // three.
            m_Configuration.LastStoredCenterDifference = differenceFile;
            m_DataCenterErrorDrill.SaveToCSVFile(CAAFileType.VECTOR_DATA, drillErrorFile);
            m_DataCenterErrorMill.SaveToCSVFile(CAAFileType.VECTOR_DATA, millErrorFile);
            m_DataDeviation.SaveToCSVFile(CAAFileType.VECTOR_DATA, deviationFile);

            // Fresh collectors make the next round start empty instead of adding to the data just
            // saved.
            m_DataCenterErrorDrill = new CAAManagerData();
            m_DataCenterErrorMill = new CAAManagerData();
            m_DataCenterDifferenceMillDrill = new CAAManagerData();
            m_DataDeviation = new CAAManagerData();
        }

        private void doReferencing()
        {
            // Reference modes other than these three cases leave the axes where they are.
            ReferencingMode referencingMode = m_Configuration.ModeOfReferencing;
            switch (referencingMode)
            {
                case ReferencingMode.REFERENCE_X_AFTER_EACH_ROUND:
                    Pritalio.Movement.MoveAxisToReference(AxisID.X);
                    break;
                case ReferencingMode.REFERENCE_Y_AFTER_EACH_ROUND:
                    Pritalio.Movement.MoveAxisToReference(AxisID.Y);
                    break;
                case ReferencingMode.REFERENCE_X_AND_Y_AFTER_EACH_ROUND:
                    // Moves to absolute position 10, 10 first, then references X and then Y in
                    // that order.
                    Pritalio.Movement.MoveAbs(10.0, 10.0);
                    Pritalio.Movement.MoveAxisToReference(AxisID.X);
                    Pritalio.Movement.MoveAxisToReference(AxisID.Y);
                    break;
            }
        }

        /// <summary>
        /// Sends the running flag to the form so it can update its controls; with no form attached,
        /// nothing happens.
        /// </summary>
        private void updateButtonAvailability()
        {
            if (m_Form != null)
            {
                m_Form.SetRunningState(m_IsScenarioRunning);
            }
        }

        /// <summary>
        /// Builds one multi-line status text from the shared counters and replaces the form's
        /// status display with it.
        /// </summary>
        private void writeCurrentState()
        {
            if (m_Form == null)
            {
                return;
            }
            string runningText;
            if (m_IsScenarioRunning)
            {
                runningText = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(185954);
            }
            else
            {
                runningText = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(185994);
            }
            string text = string.Empty;
            // The current point and last difference lines stay empty until those values are set;
            // initStatusValues clears both.
            if (m_CurrentPointToMeasure != null)
            {
                text = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(186046) + m_CurrentPointToMeasure.ToString();
            }
            string differenceText = string.Empty;
            if (m_LastMeasuredDifference != null)
            {
                differenceText = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(186102) + m_LastMeasuredDifference.ToString();
            }
            else
            {
                differenceText = string.Empty;
            }
            string differenceCountText = string.Empty;
            // The difference count appears only when the collector exists, which means circle-test
            // mode after initStatusValues has run.
            if (m_DataCenterDifferenceMillDrill != null)
            {
                differenceCountText = string.Format(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(186164), Environment.NewLine, m_DataCenterDifferenceMillDrill.Count);
            }
            // Round and point are passed one-based. With m_RoundCount at 0 and no points measured
            // yet, the values 1 and 1 are passed.
            string status = string.Format(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(186252), new object[]
            {
                Environment.NewLine,
                runningText,
                string.Format(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(186322), m_RoundCount + 1, m_NumberOfPointsMeasured + 1),
                text,
                differenceText,
                string.Format(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(186394), this.m_NumberOfMeasurements),
                string.Format(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(186466), new object[]
                {
                    m_NumberOfPointsThatCouldNotBeMeasured,
                    m_NumberOfValuesThatWerePerfectlyCentered,
                    m_NumberOfTimesWhereIterationMaxReached
                }),
                differenceCountText
            });
            m_Form.SetStateText(status);
        }
    }
}
