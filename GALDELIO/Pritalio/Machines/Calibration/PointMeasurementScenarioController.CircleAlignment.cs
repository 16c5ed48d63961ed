/*
 * Sets up the camera's fiducial search, picks corner points of the measurement grid that the
 * camera can reach, and runs a spiral-search alignment that stores its transformation in
 * m_TransformationForAlignment. alignCirclesToHoles asks getClosestPosition for each corner it
 * needs. getClosestPosition mirrors each grid point, converts it to camera coordinates and steps
 * inward over the grid until the point lies inside the working area. initFileName separately fills
 * in the configuration's file name and directory and builds the log file path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.Machines.Alignment;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using Laser;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.Pritalio.Machines.Alignment;
using GALDELIO.Pritalio.Machines.UI;
using GALDELIO.Pritalio.Machines.Properties;

namespace GALDELIO.Pritalio.Machines.Calibration
{
    /// <summary>
    /// Formular for the point measurement scenario
    /// </summary>
    public partial class PointMeasurementScenarioController : SetUpStepController
    {
        /// <summary>
        /// Align the head to the 4 hole coordinates
        /// </summary>
        /// <returns>The alignment result.</returns>
        private Result alignCirclesToHoles()
        {
            // Cleared first so that an early return leaves no transformation from an earlier run;
            // the alignment calls fill it through their out parameter.
            m_TransformationForAlignment = null;

            // A configuration is created only when none exists, so an existing one is reused and
            // only its diameters and search region are overwritten below.
            if ((Pritalio.Camera != null) && (Pritalio.Camera.SearchController.FiducialSearchConfig == null))
            {
                Pritalio.Camera.SearchController.FiducialSearchConfig = new FiducialSearchConfiguration();
            }

            // The expected circle diameter is 1.0 and the accepted range is 0.7 to 1.3, which is
            // ±30 percent; all three are assigned before SetFiducialValues is called.
            Pritalio.Camera.SearchController.FiducialSearchConfig.FiducialCircleDiameter = 1.0;
            Pritalio.Camera.SearchController.FiducialSearchConfig.MinFiducialDiameter = 0.7;
            Pritalio.Camera.SearchController.FiducialSearchConfig.MaxFiducialDiameter = 1.3;
            Pritalio.Camera.SearchController.SetFiducialValues();
            Pritalio.Camera.SearchController.FiducialSearchConfig.SearchROI = new Rect2D(-1, -1, -1.1, -1.1);
            Pritalio.CameraLight.ChangeCameraLight(Pritalio.PritalioSettings.Camera.LastUsedLightValue_Percent);

            // In CIRCLETEST_CHECK mode AskForAcceptance is switched on before any alignment runs.
            var alignScenario = new AlignmentWithSpiralSearch(Pritalio, new SpiralSearchParameters(10, false, 0.1, 0.05, true));
            var pointsToAlign = new List<Point2D>();

            if (m_Configuration.Mode == ScenarioMode.CIRCLETEST_CHECK)
            {
                alignScenario.SpiralSearchParams.AskForAcceptance = true;
            }

            // With no configured points or fewer than four, the method returns OK without
            // aligning, so m_TransformationForAlignment stays null.
            if ((m_Configuration.PointsToMeasure == null) || (m_Configuration.PointsToMeasure.Count < 4))
            {
                return Result.OK;
            }

            Point2D lowerLeftCornerPosition;
            // Corners are collected as lower left, lower right, upper left, upper right, and any
            // corner that cannot be resolved returns Error. CIRCLETEST_CHECK takes only lower left
            // and upper right, which gives two points.
            Result result = getClosestPosition(CornerPoints.LowerLeft, out lowerLeftCornerPosition);

            if ((result != Result.OK) || (lowerLeftCornerPosition == null))
            {
                return Result.Error;
            }

            pointsToAlign.Add(lowerLeftCornerPosition);

            if (m_Configuration.Mode != ScenarioMode.CIRCLETEST_CHECK)
            {
                Point2D lowerRightCornerPosition;
                result = getClosestPosition(CornerPoints.LowerRight, out lowerRightCornerPosition);

                if ((result != Result.OK) || (lowerRightCornerPosition == null))
                {
                    return Result.Error;
                }

                pointsToAlign.Add(lowerRightCornerPosition);

                Point2D upperLeftCornerPosition;
                result = getClosestPosition(CornerPoints.UpperLeft, out upperLeftCornerPosition);

                if ((result != Result.OK) || (upperLeftCornerPosition == null))
                {
                    return Result.Error;
                }

                pointsToAlign.Add(upperLeftCornerPosition);
            }

            Point2D upperRightCornerPosition;
            result = getClosestPosition(CornerPoints.UpperRight, out upperRightCornerPosition);

            if ((result != Result.OK) || (upperRightCornerPosition == null))
            {
                return Result.Error;
            }

            pointsToAlign.Add(upperRightCornerPosition);

            // In CIRCLETEST_CHECK the AlignCirclesToPilotHoles operation is removed during the
            // alignment and added back afterwards; if adding it back returns false, UserAbort is
            // returned instead of the alignment result.
            if (m_Configuration.Mode == ScenarioMode.CIRCLETEST_CHECK)
            {
                Pritalio.ActiveOperations.Remove(ActiveOperation.AlignCirclesToPilotHoles);
            }

            // The active head is saved before the camera is made active, and it is restored after
            // either alignment branch, ahead of the final checks.
            HeadTypes usedHead = Pritalio.Head.ActiveHead;
            Pritalio.Head.SetActiveHead(HeadTypes.Camera, false);

            // Set the probe axis to a safe height before the holes are brought under the camera
            if (Pritalio.ZAxis.IsFullAxis)
            {
                Pritalio.ZAxis.MoveAbsZ(0);
            }

            // Four corners use the 4-point alignment. The two-corner case wraps each point as a
            // fiducial description with diameter 1.0 and uses the translate-scale-rotate
            // alignment.
            if (pointsToAlign.Count == 4)
            {
                result = alignScenario.Calculate4PointAlignment(pointsToAlign, out m_TransformationForAlignment);
            }
            else
            {
                var candidateHoleFiducials = new List<FiducialDescription>();

                foreach (Point2D thePoint in pointsToAlign)
                    candidateHoleFiducials.Add(new FiducialDescription(new Point2D(thePoint.X, thePoint.Y), 1.0));

                result = alignScenario.CalculateTranslateScaleRotateAlignment(candidateHoleFiducials, null, out m_TransformationForAlignment);
            }

            Pritalio.Head.SetActiveHead(usedHead, false);

            if ((m_Configuration.Mode == ScenarioMode.CIRCLETEST_CHECK) && !Pritalio.ActiveOperations.Add(ActiveOperation.AlignCirclesToPilotHoles))
            {
                return Result.UserAbort;
            }

            return result;
        }

        /// <summary>
        /// Calculates the position of the closest point for a specific corner of the calibration grid.
        /// </summary>
        /// <param name="theCornerPoint">The corner of the grid to calculate.</param>
        /// <param name="thePoint">The calculated point.</param>
        /// <returns>Returns Result.OK when the calcualation was successful otherwise the AlignResult of a failed step.</returns>
        private Result getClosestPosition(CornerPoints theCornerPoint, out Point2D thePoint)
        {
            // indexX is the grid column and indexY the row, both starting at 0, so lower left
            // starts at (0,0). For a grid of 5 by 4 points, upper right starts at column 4, row 3.
            int indexX = 0;
            int indexY = 0;
            thePoint = null;

            switch (theCornerPoint)
            {
                case CornerPoints.UpperRight:
                    indexX = m_Configuration.GridConfiguration.NumberOfPointsX - 1;
                    indexY = m_Configuration.GridConfiguration.NumberOfPointsY - 1;
                    break;

                case CornerPoints.UpperLeft:
                    indexY = m_Configuration.GridConfiguration.NumberOfPointsY - 1;
                    break;

                case CornerPoints.LowerLeft:
                    indexY = 0;
                    break;

                case CornerPoints.LowerRight:
                    indexX = m_Configuration.GridConfiguration.NumberOfPointsX - 1;
                    break;
            }

            bool found = false;
            int attempts = 0;

            // The loop allows at most Count + 1 attempts. Each attempt that fails the working-area
            // check moves one step on one axis and retries.
            while (!found && (attempts <= m_Configuration.PointsToMeasure.Count))
            {
                attempts++;

                // Points are stored row by row: with NumberOfPointsX = 5, column 4 and row 3 give
                // 3*5+4 = 19. Stepping to an index outside the list returns OutOfRange.
                int lookupIndex = indexY * m_Configuration.GridConfiguration.NumberOfPointsX + indexX;

                if ((lookupIndex < 0) || (lookupIndex >= m_Configuration.PointsToMeasure.Count))
                {
                    thePoint = null;
                    return Result.OutOfRange;
                }

                // The grid point is passed through mirrorPoint with DoCircleTestMirrorForMilling.
                // A failed or null result returns Error and leaves the out point null.
                if (!mirrorPoint(DoCircleTestMirrorForMilling, m_Configuration.PointsToMeasure[lookupIndex], out thePoint) || (thePoint == null))
                {
                    thePoint = null;
                    return Result.Error;
                }

                Point2D cameraPosition = Pritalio.Camera.MachineToCameraCoordinate(thePoint);
                // When the vacuum table or the plate is mounted, no working-area check is made and
                // the first mirrored point is accepted.
                bool checkWorkingArea = !Pritalio.PritalioSettings.IsVacuumTableMounted && !Pritalio.PritalioSettings.Material.IsMKHPPlateMounted;
                // When the point is mirrored for milling, the grid runs the other way relative to
                // the table along the mirrored axis, so each inward step on that axis is reversed:
                // Y with the X mirroring axis, X otherwise.
                bool invertDirection = (Pritalio.MirroringAxis == MirroringAxisType.XAxis) && DoCircleTestMirrorForMilling;

                // Only one axis is adjusted per attempt, and X is tested before Y. Without
                // mirroring, a point left of XMin moves one column right (indexX + 1). With
                // mirroring on a non-X mirroring axis, the X steps are reversed.
                if (checkWorkingArea && (cameraPosition.X < Pritalio.PritalioSettings.WorkingArea_mm.XMin))
                {
                    indexX += (DoCircleTestMirrorForMilling && !invertDirection) ? -1 : 1;
                }
                else if (checkWorkingArea && (cameraPosition.X > Pritalio.PritalioSettings.WorkingArea_mm.XMax))
                {
                    indexX += (DoCircleTestMirrorForMilling && !invertDirection) ? 1 : -1;
                }
                else if (checkWorkingArea && (cameraPosition.Y > Pritalio.PritalioSettings.WorkingArea_mm.YMax))
                {
                    // A point above YMax normally moves one row down; with invertDirection the row
                    // index goes up instead.
                    indexY += invertDirection ? 1 : -1;
                }
                else if (checkWorkingArea && (cameraPosition.Y < Pritalio.PritalioSettings.WorkingArea_mm.YMin))
                {
                    indexY += invertDirection ? -1 : 1;
                }
                else
                {
                    // The accepted point is the mirrored machine position, not the camera position
                    // used for the check.
                    found = true;
                }
            }

            if (found)
            {
                return Result.OK;
            }

            // All attempts were used up without a point inside the working area.
            thePoint = null;
            return Result.Error;
        }

        /// <summary>
        /// Initializes the logging file name.
        /// </summary>
        private void initFileName()
        {
            try
            {
                // Calibration names are the defaults. The spindle modes replace both the file name
                // and the measurement type, and the camera-offset grid mode replaces only the
                // measurement type.
                string fileName = Resources.CircleBasedMeasurements_FileName;
                string measurementType = Resources.CalibrationText;

                if (m_Configuration.Mode == ScenarioMode.SpindleX)
                {
                    fileName = Resources.TestMeasure_XSpindleFileName;
                    measurementType = Resources.SpindleXMeasurementsFolder;
                }
                else if (m_Configuration.Mode == ScenarioMode.SpindleY)
                {
                    fileName = Resources.TestMeasure_YSpindleFileName;
                    measurementType = Resources.SpindleYMeasurementsFolder;
                }
                else if (m_Configuration.Mode == ScenarioMode.MEASURE_CAMERA_OFFSET_GRID)
                {
                    measurementType = Resources.CameraOffsetMeasurementsFolder;
                }

                // A file name or directory already set in the configuration is kept; only empty
                // ones are filled.
                if (string.IsNullOrEmpty(m_Configuration.FileName))
                {
                    m_Configuration.FileName = fileName;
                }

                if (string.IsNullOrEmpty(m_Configuration.DirectoryToSaveFile))
                {
                    var theLogFilePath = Resources.MeasurementsFolder;
                    // The measurements folder is passed by ref to AddPathInformation, and the
                    // adjusted path becomes the save directory.
                    Pritalio.AddPathInformation(ref theLogFilePath);
                    m_Configuration.DirectoryToSaveFile = theLogFilePath;
                }

                if (!Directory.Exists(m_Configuration.DirectoryToSaveFile))
                {
                    Directory.CreateDirectory(m_Configuration.DirectoryToSaveFile);
                }

                // The format combines the directory with trailing whitespace and backslashes
                // trimmed, the file name, the current time formatted with LogFileDateFormat, and
                // the measurement type.
                m_Configuration.FileToSaveToWhenDone = string.Format(Resources.LogFileNameFormat, m_Configuration.DirectoryToSaveFile.TrimEnd(null).TrimEnd(new char[] { '\\' }), m_Configuration.FileName, DateTime.Now.ToString(Resources.LogFileDateFormat), measurementType);
            }
            catch (Exception ex)
            {
                // Exceptions are reported to the user and not rethrown, so FileToSaveToWhenDone
                // may be left unchanged when a step fails.
                UIHelper.ServiceExceptionMessage(this, ex, Resources.LogFileFailureMessage);
            }
        }
    }
}
