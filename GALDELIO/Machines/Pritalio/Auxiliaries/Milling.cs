/*
 * Drives a PritalioController to cut straight lines, arcs and rectangle outlines with the spindle,
 * and to mill a test line and measure its width with the camera. Each cut follows the same
 * sequence: if the expected position is more than 0.001 from the start, raise the pen and travel
 * there; then start the spindle and vacuum, lower the pen, make the cutting move and raise the
 * pen. The controller is put in asynchronous mode for the sequence and the caller's mode is put
 * back afterwards. A caller that was synchronous waits once at the end for the queued motion to
 * finish. The measuring methods mill first, then focus the camera over the line's midpoint and
 * read its width.
 */
using System;


using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Utility;

using GALDELIO.Machines.Pritalio.Machine;

namespace GALDELIO.Machines.Pritalio.Auxiliaries
{
    public class Milling
    {
        #region Data

        /// <summary>
        /// Controller whose movement, pen, spindle, vacuum, camera and transactions every method
        /// drives; its ProcessingMode is changed for the length of a call and then restored.
        /// </summary>
        protected PritalioController m_Pritalio;

        /// <summary>
        /// Spindle speed used when no rpm is passed and the spindle is expected at 10000 rpm or
        /// less; applying it also switches the vacuum on.
        /// </summary>
        protected Int64 m_DefaultMotorRotationMill_rpm;
        #endregion


        #region Constructor

        public Milling(PritalioController thePritalio, Int64 theDefaultMotorRotationMill_rpm)
        {
            m_Pritalio = thePritalio;
            m_DefaultMotorRotationMill_rpm = theDefaultMotorRotationMill_rpm;
        }
        #endregion


        #region Public Functions

        /// <summary>
        /// Passes -1 as the rpm, so the spindle speed comes from the tool default or the
        /// constructor default.
        /// </summary>
        public Result MillLine(Point2D theStart, Point2D theEnd)
        {
            return MillLine(theStart, theEnd, -1);
        }

        public Result MillLine(Point2D theStart, Point2D theEnd, int theMotorRotation_rpm)
        {
            Result retValue = Result.HM_SUCCESS;

            // Saved so the finally block restores the caller's mode on every return path,
            // including the early returns below.
            ProcessingMode origProcessingMode = m_Pritalio.ProcessingMode;
            m_Pritalio.ProcessingMode = ProcessingMode.ASYNCHRONOUS;
            try
            {
                // Reserved here but assigned to CurrentTransactionData only just before the
                // cutting move, not before the travel or spindle commands.
                uint transactionId = m_Pritalio.Transactions.GetTransactionIdForLaterUse();

                Point2D currentPos = m_Pritalio.Movement.GetExpectedPosition();
                // Travel is skipped when the start is within 0.001 of the expected position, so
                // lines that join end to start are cut without lifting the pen in between.
                if (Math.Abs(theStart.DistanceTo(currentPos)) > 0.001)
	            {
                    // Move to start pos
                    retValue = m_Pritalio.Pen.SetPenState(PenState.Pen_up);
                    if (retValue == Result.HM_SUCCESS)
                    {
                        retValue = m_Pritalio.Movement.MoveAbs(theStart.X, theStart.Y);
                    }
	            }
                if (retValue != Result.HM_SUCCESS)
                {
                    return retValue;
                }

                // Turn on motor
                if (theMotorRotation_rpm > 0)
                {
                    // Spindle choice: an explicit rpm is used and the vacuum is switched on.
                    // Otherwise the current tool's default rpm is used and the vacuum is left
                    // alone. Failing both, the constructor default plus vacuum is applied only if
                    // the spindle is expected at 10000 rpm or less. A spindle already expected
                    // above 10000 keeps its speed. The vacuum call's result is not checked.
                    retValue = m_Pritalio.SpindleMotor.SetRotation((Int64)theMotorRotation_rpm);
                    m_Pritalio.VacuumCleaner.SetVacuumStatus(ExhaustState.On);
                }
                else if (m_Pritalio.PritalioSettings.DefaultRotationForCurrentTool_rpm > 0)  // Check if spindle motor gets values different to 0
                {
                    retValue = m_Pritalio.SpindleMotor.SetRotation(m_Pritalio.PritalioSettings.DefaultRotationForCurrentTool_rpm);
                }
                else if (m_Pritalio.SpindleMotor.ExpectedMotorRotation <= 10000)
                {
                    retValue = m_Pritalio.SpindleMotor.SetRotation(m_DefaultMotorRotationMill_rpm);
                    m_Pritalio.VacuumCleaner.SetVacuumStatus(ExhaustState.On);
                }
                // A failed spindle command returns before the pen is lowered.
                if (retValue != Result.HM_SUCCESS)
                {
                    return retValue;
                }

                // Pen down.
                retValue = m_Pritalio.Pen.SetPenState(PenState.Pen_down);
                if (retValue == Result.HM_SUCCESS)
                {
                    m_Pritalio.Transactions.CurrentTransactionData.TransactionIdToSend = transactionId;
                    #region move async when pen is down
                    retValue = m_Pritalio.Movement.MoveAbs(theEnd.X, theEnd.Y);
                    if (retValue == Result.HM_SUCCESS)
                    {
                        retValue = m_Pritalio.Pen.SetPenState(PenState.Pen_up);
                        // Only a caller that was synchronous waits, with Int32.MaxValue as the
                        // timeout; a negative result from the wait becomes INVALID_MOVEMENT.
                        if ((retValue == Result.HM_SUCCESS) && (origProcessingMode == ProcessingMode.SYNCHRONOUS))
                        {
                            if (m_Pritalio.MotionIO.WaitExecutionFinished(Int32.MaxValue) < 0)
                            {
                                retValue = Result.INVALID_MOVEMENT;
                            }
                        }
                    }
                    #endregion

                }
                return retValue;
            }
            finally
            {
                m_Pritalio.ProcessingMode = origProcessingMode;
            }
        }


        public Result MillCircle(Point2D theCenterOfCircle, Point2D theStartPointOfCircle, double theAngle_rad)
        {
            return MillCircle(theCenterOfCircle, theStartPointOfCircle, theAngle_rad, -1);
        }

        /// <summary>
        /// Same sequence as MillLine, but the cut is an arc made by MoveArcAbsolute around the
        /// centre through theAngle_rad, starting from theStartPointOfCircle. The spindle choice has
        /// no tool-default branch: either the explicit rpm, or the constructor default when the
        /// spindle is expected at 10000 rpm or less. Each step runs only if the previous one
        /// succeeded, and the first failure is returned after the mode is restored.
        /// </summary>
        public Result MillCircle(Point2D theCenterOfCircle, Point2D theStartPointOfCircle, double theAngle_rad, int theMotorRotation_rpm)
        {
            Result retValue = Result.HM_SUCCESS;

            ProcessingMode origProcessingMode = m_Pritalio.ProcessingMode;
            m_Pritalio.ProcessingMode = ProcessingMode.ASYNCHRONOUS;

            uint transactionId = m_Pritalio.Transactions.GetTransactionIdForLaterUse();


            Point2D currentPos = m_Pritalio.Movement.GetExpectedPosition();
            if (Math.Abs(theStartPointOfCircle.DistanceTo(currentPos)) > 0.001)
            {
                // Move to start pos
                retValue = m_Pritalio.Pen.SetPenState(PenState.Pen_up);
                if (retValue == Result.HM_SUCCESS)
                {
                    retValue = m_Pritalio.Movement.MoveAbs(theStartPointOfCircle.X, theStartPointOfCircle.Y);
                }
            }

            if (retValue == Result.HM_SUCCESS)
            {

                // Turn on motor
                if (theMotorRotation_rpm > 0)
                {
                    retValue = m_Pritalio.SpindleMotor.SetRotation((Int64)theMotorRotation_rpm);
                    m_Pritalio.VacuumCleaner.SetVacuumStatus(ExhaustState.On);
                }
                else if (m_Pritalio.SpindleMotor.ExpectedMotorRotation <= 10000)
                {
                    retValue = m_Pritalio.SpindleMotor.SetRotation(m_DefaultMotorRotationMill_rpm);
                    m_Pritalio.VacuumCleaner.SetVacuumStatus(ExhaustState.On);
                }
                if (retValue == Result.HM_SUCCESS)
                {

                    // Pen down.
                    retValue = m_Pritalio.Pen.SetPenState(PenState.Pen_down);

                    if (retValue == Result.HM_SUCCESS)
                    {
                        // Here the reserved id goes to CurrentTransactionId, directly before the
                        // arc move.
                        m_Pritalio.Transactions.CurrentTransactionId = transactionId;

                        #region move async when pen is down
                        retValue = m_Pritalio.Movement.MoveArcAbsolute(theCenterOfCircle.X, theCenterOfCircle.Y, theAngle_rad);

                        if (retValue == Result.HM_SUCCESS)
                        {
                            // pen up
                            retValue = m_Pritalio.Pen.SetPenState(PenState.Pen_up);
                            if ((retValue == Result.HM_SUCCESS) && (origProcessingMode == ProcessingMode.SYNCHRONOUS))
                            {
                                if (m_Pritalio.MotionIO.WaitExecutionFinished(Int32.MaxValue) < 0)
                                {
                                    retValue = Result.INVALID_MOVEMENT;
                                }
                            }
                        }
                        #endregion

                    }
                }
            }
            m_Pritalio.ProcessingMode = origProcessingMode;
            return retValue;
        }

        /// <summary>
        /// Cuts the outline as four MillLine calls starting at the min-X, min-Y corner. Each
        /// segment starts where the previous one ended, so MillLine skips travel between them.
        /// Example: centre (10,20) and size 4 x 2 give (8,19) → (12,19) → (12,21) → (8,21) →
        /// (8,19). The first failing segment's result is returned and the remaining segments are
        /// not cut.
        /// </summary>
        public Result MillRectangleAroundCenter(Point2D aCenterOfLine, double theRectangleSizeX_mm, double theRectangleSizeY_mm)
        {
            // Reserved before any cutting and assigned to CurrentTransactionId just before the
            // fourth segment.
            uint transactionId = m_Pritalio.Transactions.GetTransactionIdForLaterUse();

            // Mill horizontal
            Point2D start = new Point2D(aCenterOfLine.X - 0.5 * theRectangleSizeX_mm,  // X-coord
                            aCenterOfLine.Y - 0.5 * theRectangleSizeY_mm);                // Y-coord
            Point2D end = new Point2D(aCenterOfLine.X + 0.5 * theRectangleSizeX_mm,      // X-coord
                                      aCenterOfLine.Y - 0.5 * theRectangleSizeY_mm);      // Y-coord

            
            // Segments go through the controller's Milling instance.
            Result retValue = m_Pritalio.Milling.MillLine(start, end);
            if (retValue != Result.HM_SUCCESS)
            {
                return retValue;
            }

            // CopyValuesTo makes the previous end the new start, so the corners chain without
            // gaps.
            end.CopyValuesTo(ref start);
            end = new Point2D(aCenterOfLine.X + 0.5 * theRectangleSizeX_mm,      // X-coord
                              aCenterOfLine.Y + 0.5 * theRectangleSizeY_mm);      // Y-coord
            retValue = m_Pritalio.Milling.MillLine(start, end);
            if (retValue != Result.HM_SUCCESS)
            {
                return retValue;
            }

            end.CopyValuesTo(ref start);
            end = new Point2D(aCenterOfLine.X - 0.5 * theRectangleSizeX_mm,      // X-coord

                              aCenterOfLine.Y + 0.5 * theRectangleSizeY_mm);      // Y-coord
            retValue = m_Pritalio.Milling.MillLine(start, end);
            if (retValue != Result.HM_SUCCESS)
            {
                return retValue;
            }

            end.CopyValuesTo(ref start);
            end = new Point2D(aCenterOfLine.X - 0.5 * theRectangleSizeX_mm,      // X-coord
                              aCenterOfLine.Y - 0.5 * theRectangleSizeY_mm);      // Y-coord


            m_Pritalio.Transactions.CurrentTransactionId = transactionId;
            retValue = m_Pritalio.Milling.MillLine(start, end);

            return retValue;
        }

        /// <summary>
        /// If there is no camera or no line-width measurement, returns HM_SUCCESS_UNPROCESSED with
        /// isLineFound false and width -1. Otherwise, in synchronous mode restored in finally, it
        /// lifts Z to 0 and centres the camera on theLinePosition. It then loads the default
        /// line-finder parameter set, focuses and reads the width with MeasureChannelWidth.
        /// </summary>
        public Result MeasureLineWidth(Point2D theLinePosition, double theFocusHeight_mm, LineOrientation theOrientation, out bool isLineFound, out double theLineWidth_mm)
        {
            isLineFound = false;
            theLineWidth_mm = -1.0;

            if (m_Pritalio.Camera == null || !m_Pritalio.Camera.LineWidthMeasurementAvailable)
            {
                return Result.HM_SUCCESS_UNPROCESSED;
            }


            Result retValue = Result.HM_SUCCESS;

            ProcessingMode backupAsyncMode = m_Pritalio.ProcessingMode;
            // Unlike the milling methods, every step here is issued in synchronous mode.
            m_Pritalio.ProcessingMode = ProcessingMode.SYNCHRONOUS;

            try
            {
                // Move pen up
                retValue = m_Pritalio.ZAxis.MoveAbsZ(0.0);
                if (retValue != Result.HM_SUCCESS)
                {
                    return retValue;
                }

                // Move camera, so the related position is on the center of the camera field of view
                retValue = m_Pritalio.Camera.MoveCameraToPosition(theLinePosition.X, theLinePosition.Y);
                if (retValue != Result.HM_SUCCESS)
                {
                    return retValue;
                }

                // Load line finding parameter set
                m_Pritalio.Camera.LoadCameraParameterSet(Camera.CameraParameterSetNameSpecification.DefaultLineFinderParameterSet, false);



                // For the first try, use a cached focus distance measurement from a former workpiece edge detection.
                // Attention: This estimation introduces an gap in the order of 0.1 mm between real focus new 
                // and focus distance applied, because the measurement origin points are different
                if (theFocusHeight_mm < 0.0)
                {
                    // A cached distance of 0.001 or less counts as none, so one is measured at the
                    // line position. Only SENSOR_NO_POINTS_DATA_VALID aborts; any other result
                    // falls through to the checks below.
                    if (m_Pritalio.PritalioSettings.Camera.CurrentFocusDistanceToSurface_mm <= 0.001)
                    {
                        if (m_Pritalio.Camera.MeasureCurrentFocusDistanceToSurface_mm(theLinePosition) == Result.SENSOR_NO_POINTS_DATA_VALID)
                        {
                            return Result.SENSOR_NO_POINTS_DATA_VALID;
                        }
                    }

                    // Preset as a marker: if there is still no cached distance it stays set and
                    // triggers a full AutoFocus. With a cached distance, Z moves to SurfaceHeight
                    // minus that distance: surface 30 and distance 12 give Z 18. A failed Z move
                    // is then returned below instead of autofocusing.
                    retValue = Result.CAMERA_AUTO_FOCUS_ERROR;
                    if (m_Pritalio.PritalioSettings.Camera.CurrentFocusDistanceToSurface_mm > 0.001)
                    {
                        theFocusHeight_mm = m_Pritalio.PritalioSettings.SurfaceHeight_mm - m_Pritalio.PritalioSettings.Camera.CurrentFocusDistanceToSurface_mm;
                        retValue = m_Pritalio.ZAxis.MoveAbsZ(theFocusHeight_mm);
                    }

                    if (retValue == Result.CAMERA_AUTO_FOCUS_ERROR)
                    {
                        retValue = m_Pritalio.Camera.AutoFocus();
                    }
                }
                else
                {
                    // A caller-supplied height of 0 or more is the starting point for
                    // AutoFocusAround, in place of the cached estimate.
                    retValue = m_Pritalio.Camera.AutoFocusAround(theFocusHeight_mm);
                }

                if (retValue != Result.HM_SUCCESS)
                {
                    return retValue;
                }

                // Search line
                retValue = m_Pritalio.Camera.MeasureChannelWidth(out theLineWidth_mm);
                // isLineFound follows only the measurement result; theLineWidth_mm holds whatever
                // MeasureChannelWidth wrote, even on failure.
                if (retValue == Result.HM_SUCCESS)
                {
                    isLineFound = true;
                }

                return retValue;
            }
            finally
            {
                m_Pritalio.ProcessingMode = backupAsyncMode;
            }
        }

        /// <summary>
        /// Passes -1.0 as the focus height, so MeasureLineWidth uses the cached focus distance or a
        /// full autofocus.
        /// </summary>
        public Result MillLineAndMeasureWidth(Point2D theStartOfLine_mm, Point2D theEndOfLine_mm, out bool isLineFound, out double theLineWidth_mm)
        {
            return MillLineAndMeasureWidth(theStartOfLine_mm, theEndOfLine_mm, -1.0, out isLineFound, out theLineWidth_mm);
        }

        /// <summary>
        /// If the camera can't measure line width, returns HM_SUCCESS_UNPROCESSED before anything
        /// is milled. Otherwise it mills the line with MillLine's default spindle choice and then
        /// measures at the midpoint. A milling failure returns its own result. Any measuring
        /// failure is reported as CAMERA_LINE_WIDTH_MEAS_ERROR, while the out values keep what
        /// MeasureLineWidth set.
        /// </summary>
        public Result MillLineAndMeasureWidth(Point2D theStartOfLine_mm, Point2D theEndOfLine_mm, double theFocusHeight_mm, out bool isLineFound, out double theLineWidth_mm)
        {
            isLineFound = false;
            theLineWidth_mm = -1.0;

            if (m_Pritalio.Camera == null || !m_Pritalio.Camera.LineWidthMeasurementAvailable)
            {
                return Result.HM_SUCCESS_UNPROCESSED;
            }

            m_Pritalio.Camera.ClearOverlay();

            Result retValue = MillLine(theStartOfLine_mm, theEndOfLine_mm);
            if (retValue != Result.HM_SUCCESS)
            {
                return retValue;
            }

            // The spindle is switched off after milling and before the camera is moved; the result
            // of SwitchOff is not checked.
            m_Pritalio.SpindleMotor.SwitchOff(true, true);


            // Ends whose Y values differ by at most 0.01 give Horizontal; failing that, X values
            // within 0.01 give Vertical; otherwise AllLines. For example, (0,0) → (10,0.005) is
            // Horizontal.
            LineOrientation orientation = LineOrientation.AllLines;
            if (Math.Abs(theStartOfLine_mm.Y - theEndOfLine_mm.Y) <= 0.01)
            {
                orientation = LineOrientation.Horizontal;
            }
            else if (Math.Abs(theStartOfLine_mm.X - theEndOfLine_mm.X) <= 0.01)
            {
                orientation = LineOrientation.Vertical;
            }

            // 0.5 * (start + end) is the midpoint: (0,0) and (10,0) give (5,0).
            retValue = MeasureLineWidth(0.5 * (theStartOfLine_mm + theEndOfLine_mm), theFocusHeight_mm, orientation, out isLineFound, out theLineWidth_mm);
            if (retValue != Result.HM_SUCCESS)
            {
                return Result.CAMERA_LINE_WIDTH_MEAS_ERROR;
            }

            return Result.HM_SUCCESS;
        }

        public Result MillLineAndMeasureWidth(Point2D theCenterOfLine, bool isVertical, out bool isLineFound, out double theLineWidth_mm)
        {
            return MillLineAndMeasureWidth(theCenterOfLine, isVertical, -1.0, out isLineFound, out theLineWidth_mm);
        }

        public Result MillLineAndMeasureWidth(Point2D theCenterOfLine, bool isVertical, double theFocusHeight_mm, out bool isLineFound, out double theLineWidth_mm)
        {
            Point2D startOfLine;
            Point2D endOfLine;

            if (isVertical)
            {
                startOfLine = theCenterOfLine + new Point2D(0, 5.0);
                endOfLine = theCenterOfLine - new Point2D(0, 5.0);
            }
            else
            {
                startOfLine = theCenterOfLine + new Point2D(5.0, 0);
                endOfLine = theCenterOfLine - new Point2D(5.0, 0);
            }

            return MillLineAndMeasureWidth(startOfLine, endOfLine, theFocusHeight_mm, out isLineFound, out theLineWidth_mm);
        }
        #endregion
    }
}
