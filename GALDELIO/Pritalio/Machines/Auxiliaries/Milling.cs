using System;
using System.Threading;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.Machines.Auxiliaries;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Pritalio.Machines.Machine;

namespace GALDELIO.Pritalio.Machines.Auxiliaries
{
    
    /// <summary>
    /// Encapsulates all function concerning the Pritalio milling functions
    /// </summary>
    public class Milling
    {
        #region Constructor
        /// <summary>
        /// This constructor needs a valid instance of PritalioController to work.
        /// </summary>
        /// <param name="thePritalio"></param>
        /// <param name="theDefaultMotorRotationMill_rpm">Default spindle rotation used for milling</param>
        public Milling(PritalioController thePritalio, long theDefaultMotorRotationMill_rpm)
            {
            m_Pritalio = thePritalio;

            m_DefaultMotorRotationMill_rpm = theDefaultMotorRotationMill_rpm;
            }
        #endregion

        #region Fields
        /// <summary>
        /// Instance of PritalioController needed to move the machine and milling functions
        /// </summary>
        protected PritalioController m_Pritalio;

        /// <summary>
        /// Default speed at which the motor spins if milling is done
        /// </summary>
        protected long m_DefaultMotorRotationMill_rpm;
        #endregion

        #region Methods
        /// <summary>
        /// Mills a line from the given start to the given end position.
        /// Delegates to MillLine(start, end, -1)
        /// </summary>
        /// <param name="theStart"> Start position in world coordinates</param>
        /// <param name="theEnd"> End position in world coordinates</param>
        /// <returns> Result.OK if successful, error otherwise</returns>
        public Result MillLine(Point2D theStart, Point2D theEnd)
        {
            // -1 is not a positive rpm, so the spindle fallbacks in the overload below take
            // effect.
            return MillLine(theStart, theEnd, -1);
        }

        /// <summary>
        /// Mills a line from the given start to the given end position. The milling tool is lifted
        /// and moved to the start position if necessary, lowered before the move to the end position
        /// and lifted again afterwards. The machine runs asynchronously during the operation.
        /// </summary>
        /// <param name="theStart">Start position</param>
        /// <param name="theEnd">End position</param>
        /// <param name="theMotorRotation_rpm">Rotation to use during milling</param>
        /// <returns></returns>
        public Result MillLine(Point2D theStart, Point2D theEnd, int theMotorRotation_rpm)
        {
            Result lMillResult = Result.Ok;

            /* Cache processing mode from machine */
            ProcessingMode previousProcessingMode = m_Pritalio.ProcessingMode;

            /* Switch machine to asynchronous movement for milling line */
            m_Pritalio.ProcessingMode = ProcessingMode.Asynchronous;

            // The try/finally restores the caller's processing mode on every early return and on
            // exceptions as well.
            try
            {
                //Get Transaction id and reserve it for synchronisation at end of function
                uint lSynchroniseTransactionId = m_Pritalio.Transactions.GetTransactionIdForLaterUse();

                //cache expected position to decide whether the start position has to be approached
                Point2D expectedPosition = m_Pritalio.Movement.GetExpectedPosition();

                /* Lift tool and move to start position */
                if (Math.Abs(theStart.DistanceTo(expectedPosition)) > 0.001)
                {
                    lMillResult = m_Pritalio.Pen.SetPenState(PenState.Up);
                    if (lMillResult == Result.Ok)
                    {
                        lMillResult = m_Pritalio.Movement.MoveAbs(theStart.X, theStart.Y);
                    }
                }

                if (lMillResult != Result.Ok)
                {
                    return lMillResult;
                }

                /* Fire up spindle */
                if (theMotorRotation_rpm > 0)
                {
                    lMillResult = m_Pritalio.SpindleMotor.SetRotation(theMotorRotation_rpm);
                    m_Pritalio.VacuumCleaner.SetVacuumStatus(ExhaustState.On);
                }
                else if (m_Pritalio.PritalioSettings.DefaultRotationForCurrentTool_rpm > 0)
                {
                    lMillResult = m_Pritalio.SpindleMotor.SetRotation(m_Pritalio.PritalioSettings.DefaultRotationForCurrentTool_rpm);
                }
                else if (m_Pritalio.SpindleMotor.ExpectedMotorRotation <= 10000)
                {
                    lMillResult = m_Pritalio.SpindleMotor.SetRotation(m_DefaultMotorRotationMill_rpm);
                    m_Pritalio.VacuumCleaner.SetVacuumStatus(ExhaustState.On);
                }

                if (lMillResult != Result.Ok)
                {
                    return lMillResult;
                }

                /* Lower tool and mill the line */
                lMillResult = m_Pritalio.Pen.SetPenState(PenState.Down);
                if (lMillResult == Result.Ok)
                {
                    // The reserved transaction id is attached to the final cutting move.
                    // Synchronisation in synchronous callers then waits for this move rather than
                    // for an earlier command.
                    m_Pritalio.Transactions.CurrentTransactionData.TransactionIdToSend = lSynchroniseTransactionId;
                    lMillResult = m_Pritalio.Movement.MoveAbs(theEnd.X, theEnd.Y);
                    if (lMillResult == Result.Ok)
                    {
                        lMillResult = m_Pritalio.Pen.SetPenState(PenState.Up);
                        m_Pritalio.SpindleMotor.SwitchOff(true, true);

                        // The move runs asynchronously, so a caller that was in synchronous mode
                        // is only given back control after the machine has finished. Asynchronous
                        // callers return at once.
                        if ((lMillResult == Result.Ok) && (previousProcessingMode == ProcessingMode.Synchronous))
                        {
                            lMillResult = m_Pritalio.SynchronizeMachine();
                        }
                    }
                }

                return lMillResult;
            }
            finally
            {
                /* Switch machine back to previous mode */
                m_Pritalio.ProcessingMode = previousProcessingMode;
            }
        }

        /// <summary>
        /// Mills a circle arc by using the settings of MillingController
        /// </summary>
        /// <param name="theCenterOfCircle"> Center of the circle</param>
        /// <param name="theStartPointOfCircle"> Start point</param>
        /// <param name="theAngle_rad"> Angle of the arc</param>
        /// <returns> Result.OK on success, error otherwise</returns>
        public Result MillCircle(Point2D theCenterOfCircle, Point2D theStartPointOfCircle, double theAngle_rad)
        {
            return MillCircle(theCenterOfCircle, theStartPointOfCircle, theAngle_rad, -1);
        }

        /// <summary>
        /// Mills a circle arc by using the settings of MillingController
        /// </summary>
        /// <param name="theCenterOfCircle">Center of the circle</param>
        /// <param name="theStartPointOfCircle">Start point</param>
        /// <param name="theAngle_rad">Angle of the arc</param>
        /// <param name="theMotorRotation_rpm">Spindle rotation</param>
        /// <returns></returns>
        public Result MillCircle(Point2D theCenterOfCircle, Point2D theStartPointOfCircle, double theAngle_rad, int theMotorRotation_rpm)
        {
            Result result = Result.Ok;
            ProcessingMode lPreviousMillingMode = m_Pritalio.ProcessingMode;
            m_Pritalio.ProcessingMode = ProcessingMode.Asynchronous;

            // Save the last existing TransactionId
            uint transactionId = m_Pritalio.Transactions.GetTransactionIdForLaterUse();

            Point2D expectedPosition = m_Pritalio.Movement.GetExpectedPosition();
            // This do/while(false) block works as a breakout block. Every failure breaks to the
            // shared mode restore below, but unlike the try/finally in MillLine it does not cover
            // exceptions.
            do
            {
                // Lift tool and move to start point
                if (Math.Abs(theStartPointOfCircle.DistanceTo(expectedPosition)) > 0.001)
                {
                    result = m_Pritalio.Pen.SetPenState(PenState.Up);
                    if (result == Result.Ok)
                    {
                        result = m_Pritalio.Movement.MoveAbs(theStartPointOfCircle.X, theStartPointOfCircle.Y);
                    }
                }
                if (result != Result.Ok)
                {
                    break;
                }

                // Fire up spindle
                if (theMotorRotation_rpm > 0)
                {
                    result = m_Pritalio.SpindleMotor.SetRotation(theMotorRotation_rpm);
                    m_Pritalio.VacuumCleaner.SetVacuumStatus(ExhaustState.On);
                }
                else if (m_Pritalio.SpindleMotor.ExpectedMotorRotation <= 10000)
                {
                    result = m_Pritalio.SpindleMotor.SetRotation(m_DefaultMotorRotationMill_rpm);
                    m_Pritalio.VacuumCleaner.SetVacuumStatus(ExhaustState.On);
                }
                if (result != Result.Ok)
                {
                    break;
                }

                // Switch tool to lower position
                result = m_Pritalio.Pen.SetPenState(PenState.Down);
                if (result != Result.Ok)
                {
                    break;
                }

                // The reserved id is attached to the arc move so that synchronisation waits for
                // the arc itself.
                m_Pritalio.Transactions.CurrentTransactionId = transactionId;

                // Mill the circle
                result = m_Pritalio.Movement.MoveArcAbsolute(theCenterOfCircle.X,
                                                                     theCenterOfCircle.Y,
                                                                     theAngle_rad);
                if (result != Result.Ok)
                {
                    break;
                }

                // Switch tool up
                result = m_Pritalio.Pen.SetPenState(PenState.Up);
                if ((result == Result.Ok) && (lPreviousMillingMode == ProcessingMode.Synchronous))
                {
                    result = m_Pritalio.SynchronizeMachine();
                }
            } while (false);

            // Switch machine back to previous mode
            m_Pritalio.ProcessingMode = lPreviousMillingMode;

            return result;
        }

        /// <summary>
        /// Mills a filled cicle by using the settings of MillingController.
        /// </summary>
        /// <param name="theCenterOfCircle"> Center of the circle</param>
        /// <param name="theCircleRadius"> Radius of the circle</param>
        /// <param name="theToolDiameter"> Diameter of the physical tool</param>
        /// <param name="theOverlap"> Overlap of arcs as percentage</param>
        /// <param name="theMotorRotation_rpm"> Rotation to use for mill</param>
        /// <returns> Result.OK on success, error otherwise</returns>
        public Result MillFilledCircle(Point2D theCenterOfCircle,
                                          double theCircleRadius,
                                          double theToolDiameter,
                                          double theOverlap,
                                          int theMotorRotation_rpm)
        {
            double toolRadius = 0;

            Result result = Result.Ok;
            ProcessingMode prevMillingMode = m_Pritalio.ProcessingMode;
            m_Pritalio.ProcessingMode = ProcessingMode.Asynchronous;

            uint lSynchroniseTransactionId = m_Pritalio.Transactions.GetTransactionIdForLaterUse();

            Point2D startPointOfCircle = m_Pritalio.Movement.GetExpectedPosition();

            // Lift tool and move to the first arc
            if (Math.Abs(theCenterOfCircle.DistanceTo(startPointOfCircle)) > 0.001)
            {
                result = m_Pritalio.Pen.SetPenState(PenState.Up);
                if (result == Result.Ok)
                {
                    // The first ring is milled at one step out from the center, not at the center
                    // itself. The step is half the tool diameter times (1 - overlap), so the
                    // overlap is a fraction, where 0.2 means 20%.
                    result = m_Pritalio.Movement.MoveAbs(theCenterOfCircle.X + ((theToolDiameter / 2) * (1 - theOverlap)),
                                                                  theCenterOfCircle.Y);
                    toolRadius += theToolDiameter / 2 * (1 - theOverlap);
                }
            }

            // Fire up spindle
            if (result == Result.Ok)
            {
                if (theMotorRotation_rpm > 0)
                {
                    result = m_Pritalio.SpindleMotor.SetRotation(theMotorRotation_rpm);
                    m_Pritalio.VacuumCleaner.SetVacuumStatus(ExhaustState.On);
                }
                else if (m_Pritalio.PritalioSettings.DefaultRotationForCurrentTool_rpm > 0)
                {
                    result = m_Pritalio.SpindleMotor.SetRotation(m_Pritalio.PritalioSettings.DefaultRotationForCurrentTool_rpm);
                }
                else if (m_Pritalio.SpindleMotor.ExpectedMotorRotation <= 10000)
                {
                    result = m_Pritalio.SpindleMotor.SetRotation(m_DefaultMotorRotationMill_rpm);
                    m_Pritalio.VacuumCleaner.SetVacuumStatus(ExhaustState.On);
                }
            }

            // If positioning or the spindle fails, the tool is lifted and the mode restored before
            // returning. The returned value is the result of the step that failed, not of the
            // lift.
            if (result != Result.Ok)
            {
                m_Pritalio.Pen.SetPenState(PenState.Up);
                m_Pritalio.ProcessingMode = prevMillingMode;
                return result;
            }

            ////START MILL OPERATION/////
            result = m_Pritalio.Pen.SetPenState(PenState.Down);
            if (result != Result.Ok)
            {
                m_Pritalio.ProcessingMode = prevMillingMode;
                return result;
            }
            // The loop leaves only through a return. Each pass mills a full ring and then steps
            // outward, and every exit restores the previous processing mode by hand.
            while (true)
            {
                if (result == Result.Ok)
                {
                    m_Pritalio.Transactions.CurrentTransactionId = lSynchroniseTransactionId;

                    result = m_Pritalio.Movement.MoveArcAbsolute(theCenterOfCircle.X,
                                                         theCenterOfCircle.Y,
                                                         -2 * Math.PI);
                    if (result != Result.Ok)
                    {
                        m_Pritalio.ProcessingMode = prevMillingMode;
                        return result;
                    }

                    ////FINISHED MILL OPERATION/////
                    if (toolRadius >= (theCircleRadius - theToolDiameter / 2))
                    {
                        result = m_Pritalio.Pen.SetPenState(PenState.Up);
                        m_Pritalio.ProcessingMode = prevMillingMode;
                        return result;
                    }

                    // Each pass widens the radius by one step and clamps the last ring so the tool
                    // edge lands exactly on the circle. Example: tool 1, overlap 0.2 and radius 2
                    // give a step of 0.4 and a limit of 2 - 0.5 = 1.5, so the rings run at 0.4,
                    // 0.8, 1.2 and then 1.5.
                    toolRadius += theToolDiameter / 2 * (1 - theOverlap);
                    if (toolRadius >= (theCircleRadius - theToolDiameter / 2))
                    {
                        toolRadius = theCircleRadius - theToolDiameter / 2;
                    }

                    if (prevMillingMode == ProcessingMode.Synchronous)
                    {
                        result = m_Pritalio.SynchronizeMachine();
                    }
                }

                // Move outwards to the next arc
                result = m_Pritalio.Movement.MoveAbs(theCenterOfCircle.X + toolRadius, theCenterOfCircle.Y);
                if (result != Result.Ok)
                {
                    m_Pritalio.ProcessingMode = prevMillingMode;
                    return result;
                }
            }
        }

        /// <summary>
        /// Mills a rectangle around a given center
        /// </summary>
        /// <param name="aCenterOfLine"> Center of the line</param>
        /// <param name="theRectangleSizeX_mm"> X length of rectangle</param>
        /// <param name="theRectangleSizeY_mm"> Y length of rectangle</param>
        /// <returns> Result.OK on success, error otherwise</returns>
        public Result MillRectangleAroundCenter(Point2D aCenterOfLine, 
                                                    double theRectangleSizeX_mm, 
                                                    double theRectangleSizeY_mm)
        {
            uint lSynchroniseTransactionId = m_Pritalio.Transactions.GetTransactionIdForLaterUse();
            // The rectangle's corners are visited from (-x,-y) to (+x,-y), then (+x,+y), then
            // (-x,+y) and back to the start. Example: size 10 x 4 around (0,0) gives (-5,-2),
            // (5,-2), (5,2) and (-5,2).
            Point2D start = new Point2D(aCenterOfLine.X - 0.5 * theRectangleSizeX_mm, aCenterOfLine.Y - 0.5 * theRectangleSizeY_mm);
            Point2D end = new Point2D(aCenterOfLine.X + 0.5 * theRectangleSizeX_mm, aCenterOfLine.Y - 0.5 * theRectangleSizeY_mm);

            Result result;

            result = m_Pritalio.Milling.MillLine(start, end);
            if (result != Result.Ok)
            {
                return result;
            }

            // The previous end becomes the next start, so each side begins where the tool already
            // is and MillLine skips repositioning.
            end.CopyValuesTo(ref start);
            end = new Point2D(aCenterOfLine.X + 0.5 * theRectangleSizeX_mm, aCenterOfLine.Y + 0.5 * theRectangleSizeY_mm);
            result = m_Pritalio.Milling.MillLine(start, end);
            if (result != Result.Ok)
            {
                return result;
            }

            end.CopyValuesTo(ref start);
            end = new Point2D(aCenterOfLine.X - 0.5 * theRectangleSizeX_mm, aCenterOfLine.Y + 0.5 * theRectangleSizeY_mm);
            result = m_Pritalio.Milling.MillLine(start, end);
            if (result != Result.Ok)
            {
                return result;
            }

            end.CopyValuesTo(ref start);
            end = new Point2D(aCenterOfLine.X - 0.5 * theRectangleSizeX_mm, aCenterOfLine.Y - 0.5 * theRectangleSizeY_mm);

            // The reserved id is set just before the closing side, so synchronisation refers to
            // the last segment of the rectangle.
            m_Pritalio.Transactions.CurrentTransactionId = lSynchroniseTransactionId;

            result = m_Pritalio.Milling.MillLine(start, end);

            return result;
        }

        /// <summary>
        /// Measures the width of a vertical or horizontal line corresponding toe the current milling tool
        /// at the given position. Also returns whether the line was successfully found or not.
        /// </summary>
        /// <param name="theLinePosition">Position to measure</param>
        /// <param name="theFocusHeight_mm">Height the Z-Axix is moved to before meassuring</param>
        /// <param name="theOrientation">Line orientation</param>
        /// <param name="theToolShapeType">Milling tool size</param>
        /// <param name="isLineFound">Whether the line was found in the given area</param>
        /// <param name="theLineWidth_mm">Actual width of the found line</param>
        /// <returns>Result</returns>
        public Result MeasureLineWidth(Point2D theLinePosition, double theFocusHeight_mm, LineOrientation theOrientation, ToolShapeType theToolShapeType, out bool isLineFound, out double theLineWidth_mm)
        {
            // The out values are set before any early return, so a failed call reports the line as
            // not found with width -1.
            isLineFound = false;
            theLineWidth_mm = -1;

            if (m_Pritalio.Camera == null)
            {
                return (Result)(-1);
            }

            if (m_Pritalio.Camera.SearchController.LineWidthMeasurementAvailable == false)
            {
                return (Result)(-1);
            }

            ProcessingMode lPreviousMode = m_Pritalio.ProcessingMode;
            // Synchronous mode makes every Z and camera move below finish before the next step,
            // and so before the image is evaluated.
            m_Pritalio.ProcessingMode = ProcessingMode.Synchronous;

            HeadController lHeadController = (HeadController)m_Pritalio.Head;

            try
            {
                //Check whether the camera is already above the line
                Point3D lLastPosition;
                Result lResult = lHeadController.GetHeadPosition(HeadTypes.Camera, CurrentPosition.Last, out lLastPosition);

                // The camera is repositioned only when its last position is unknown or is at least
                // 0.001 away from the line. Z is raised to 0 first so the travel move is done with
                // the axis up.
                if ((lResult != Result.Ok) ||
                    ReferenceEquals(lLastPosition, null) ||
                    (theLinePosition.DistanceTo(new Point2D(lLastPosition.X, lLastPosition.Y)) >= 0.001))
                {
                    lResult = m_Pritalio.ZAxis.MoveAbsZ(0);
                    if (lResult != Result.Ok)
                    {
                        return lResult;
                    }

                    lResult = m_Pritalio.Camera.MoveCameraToPosition(theLinePosition.X, theLinePosition.Y);
                    if (lResult != Result.Ok)
                    {
                        return lResult;
                    }
                }

                // The line-width parameter set is loaded after positioning and before focusing, so
                // focusing and measuring both use it.
                m_Pritalio.Camera.LoadCameraParameters(CameraParameterSetTypes.LineWidthMeasurement);

                lResult = m_Pritalio.Camera.RemoveToolIfNecessary();
                if (lResult != Result.Ok)
                {
                    return lResult;
                }

                // With two full Z axes and the camera on Z1, Z1 is set to a fixed height before
                // focusing. The autofocus camera on H103 machines uses 5 and all others use 0.
                if (m_Pritalio.ZAxis.IsFullAxis &&
                    m_Pritalio.ZAxis1.IsFullAxis &&
                    (m_Pritalio.ZAxisWithCamera == AxisID.Z1))
                {
                    if ((m_Pritalio.PritalioSettings.Camera.Type == CameraType.Autofocus) &&
                        (m_Pritalio.MachineType == PritalioTypes.H103))
                    {
                        m_Pritalio.ZAxis1.MoveAbsZ(5);
                    }
                    else
                    {
                        m_Pritalio.ZAxis1.MoveAbsZ(0);
                    }
                    m_Pritalio.SynchronizeMachine();
                }

                // A negative focus height means no height was given. In that case the stored focus
                // distance to the surface is used, and it is measured first when none is stored
                // yet.
                if (theFocusHeight_mm < 0)
                {
                    if ((m_Pritalio.PritalioSettings.Camera.CurrentFocusDistanceToSurface_mm <= 0.001) &&
                        (m_Pritalio.Camera.FocusController.MeasureCurrentFocusDistanceToSurface_mm(theLinePosition) == (Result)4110))
                    {
                        return (Result)4110;
                    }

                    // This value works as a marker. Autofocus runs only when no focus distance is
                    // known, that is, when the Z move below was not attempted.
                    lResult = (Result)4200;
                    if (m_Pritalio.PritalioSettings.Camera.CurrentFocusDistanceToSurface_mm > 0.001)
                    {
                        //Move the Z-Axis to the known focus distance above the surface
                        double lFocusHeight_mm = m_Pritalio.PritalioSettings.SurfaceHeight_mm - m_Pritalio.PritalioSettings.Camera.CurrentFocusDistanceToSurface_mm;
                        lResult = m_Pritalio.ZAxis.MoveAbsZ(lFocusHeight_mm);
                        if (lResult != Result.Ok)
                        {
                            return lResult;
                        }
                    }

                    if (lResult == (Result)4200)
                    {
                        m_Pritalio.Camera.FocusController.AutoFocus();
                    }
                }
                else
                {
                    // An explicit focus height is used only as the centre of the autofocus search.
                    m_Pritalio.Camera.FocusController.AutoFocusAround(theFocusHeight_mm);
                }

                // The camera is moved over the line again after focusing, before the image is
                // evaluated.
                lResult = m_Pritalio.Camera.MoveCameraToPosition(theLinePosition.X, theLinePosition.Y);
                if (lResult != Result.Ok)
                {
                    return lResult;
                }

                // These sleeps and DoEvents pump the Windows Forms message queue on this thread
                // before the measurement starts.
                Thread.Sleep(10);
                System.Windows.Forms.Application.DoEvents();
                Thread.Sleep(10);

                // The older FiducialSearch path is used only when the newer search controller is
                // Imaging_None. Otherwise Imaging_Base finds the milling line.
                if (m_Pritalio.Camera.SearchControllerNT is Imaging_None)
                {
                    lResult = m_Pritalio.Camera.SearchController.MeasureChannelWidth(theToolShapeType, ref theLineWidth_mm);
                }
                else
                {
                    lResult = m_Pritalio.Camera.SearchControllerNT.FindMillingLine(theToolShapeType, out theLineWidth_mm);
                }

                // isLineFound is true only when the measurement returned Ok. The width is whatever
                // the measurement wrote.
                if (lResult == Result.Ok)
                {
                    isLineFound = true;
                }

                return lResult;
            }
            finally
            {
                m_Pritalio.ProcessingMode = lPreviousMode;
            }
        }

        /// <summary>
        /// Determines the shape of the currently used milling tool
        /// </summary>
        /// <returns>Tool shape type</returns>
        private ToolShapeType getCurrentToolShapeType()
        {
            // The shape is chosen in order of precedence: the loaded tool's class first, then the
            // pen's tool type, which is mapped only for micro and uni cutters, and finally the
            // tool controller's current angle.
            ToolShapeType toolShape = ToolShapeType.Undefined;

            if ((m_Pritalio.ToolController.CurrentlyLoadedTool != null) &&
                (m_Pritalio.ToolController.CurrentlyLoadedTool.ToolClass != null))
            {
                toolShape = m_Pritalio.ToolController.CurrentlyLoadedTool.ToolClass.ShapeAngle;
            }

            if (toolShape == ToolShapeType.Undefined)
            {
                switch (m_Pritalio.Pen.CurrentToolType)
                {
                    case PritalioToolType.MICRO_CUTTER:
                        toolShape = ToolShapeType.MicroCutter;
                        break;
                    case PritalioToolType.UNI_CUTTER:
                        toolShape = ToolShapeType.UniCutter;
                        break;
                }
            }

            if (toolShape == ToolShapeType.Undefined)
            {
                toolShape = m_Pritalio.ToolController.CurrentToolAngle;
            }

            return toolShape;
        }

        /// <summary>
        /// Mills a line and measures its width at its center
        /// </summary>
        /// <param name="theStartOfLine_mm">Start position</param>
        /// <param name="theEndOfLine_mm">End position</param>
        /// <param name="isLineFound">Whether or not the line was actually found</param>
        /// <param name="theLineWidth_mm">Actual width of the found line</param>
        /// <returns></returns>
        public Result MillLineAndMeasureWidth(Point2D theStartOfLine_mm, Point2D theEndOfLine_mm, out bool isLineFound, out double theLineWidth_mm)
        {
            return MillLineAndMeasureWidth(theStartOfLine_mm, theEndOfLine_mm, -1, out isLineFound, out theLineWidth_mm);
        }

        /// <summary>
        /// Mills a line and measures its width at its center
        /// </summary>
        /// <param name="theStartOfLine_mm">Start position</param>
        /// <param name="theEndOfLine_mm">End position</param>
        /// <param name="theFocusHeight_mm">Height the Z-Axix is moved to before meassuring</param>
        /// <param name="isLineFound">Whether or not the line was actually found</param>
        /// <param name="theLineWidth_mm">Actual width of the found line</param>
        /// <returns></returns>
        public Result MillLineAndMeasureWidth(Point2D theStartOfLine_mm, Point2D theEndOfLine_mm, double theFocusHeight_mm, out bool isLineFound, out double theLineWidth_mm)
        {
            Result result;
            LineOrientation channelOrientation;
            ToolShapeType toolShape;

            // The out values are set here so that every early return reports the line as not found
            // with width -1.
            isLineFound = false;
            theLineWidth_mm = -1;

            if ((m_Pritalio.Camera == null) ||
                (m_Pritalio.Camera.SearchController.LineWidthMeasurementAvailable == false))
            {
                return (Result)(-1);
            }

            m_Pritalio.Camera.ClearOverlay();

            result = MillLine(theStartOfLine_mm, theEndOfLine_mm);
            if (result != Result.Ok)
            {
                return result;
            }

            // The spindle is switched off before the camera moves in to measure.
            m_Pritalio.SpindleMotor.SwitchOff(true, true);

            channelOrientation = LineOrientation.Diagonal;
            // Endpoints within 0.01 in Y count as horizontal and within 0.01 in X as vertical,
            // with horizontal checked first. Anything else is diagonal.
            if (Math.Abs(theStartOfLine_mm.Y - theEndOfLine_mm.Y) <= 0.01)
            {
                channelOrientation = LineOrientation.Horizontal;
            }
            else if (Math.Abs(theStartOfLine_mm.X - theEndOfLine_mm.X) <= 0.01)
            {
                channelOrientation = LineOrientation.Vertical;
            }

            toolShape = getCurrentToolShapeType();

            // The line is measured at its midpoint. Example: (0,0) to (10,0) is measured at (5,0).
            result = this.MeasureLineWidth(0.5 * (theStartOfLine_mm + theEndOfLine_mm), theFocusHeight_mm, channelOrientation, toolShape, out isLineFound, out theLineWidth_mm);
            if (result != Result.Ok)
            {
                // Every measurement failure is reported as this one code. isLineFound and the
                // width keep the values the measurement left in them.
                return (Result)5020;
            }

            return Result.Ok;
        }

        /// <summary>
        /// This methodsmils a single line and measures its width directly afterwards, in order to
        /// adapt the line position accordingly. Returns whether or not the line was found,
        /// as well as the actual measured line position.
        /// </summary>
        /// <param name="theCenterOfLine">Center of the line to mill and measure</param>
        /// <param name="isVertical">Vertical (true) or horizontal (false) line</param>
        /// <param name="isLineFound">Whether or not the line was actually found</param>
        /// <param name="theLineWidth_mm">Actual measured width of the line</param>
        /// <returns>Result</returns>
        public Result MillLineAndMeasureWidth(Point2D theCenterOfLine, bool isVertical, out bool isLineFound, out double theLineWidth_mm)
        {
            return this.MillLineAndMeasureWidth(theCenterOfLine, isVertical, -1, out isLineFound, out theLineWidth_mm);
        }

        /// <summary>
        /// This methodsmils a single line and measures its width directly afterwards, in order to
        /// adapt the line position accordingly. Returns whether or not the line was found,
        /// as well as the actual measured line position.
        /// </summary>
        /// <param name="theCenterOfLine">Center of the line to mill and measure</param>
        /// <param name="isVertical">Vertical (true) or horizontal (false) line</param>
        /// <param name="theFocusHeight_mm">Height the Z-Axix is moved to before meassuring</param>
        /// <param name="isLineFound">Whether or not the line was actually found</param>
        /// <param name="theLineWidth_mm">Actual measured width of the line</param>
        /// <returns>Result</returns>
        public Result MillLineAndMeasureWidth(Point2D theCenterOfLine, bool isVertical, double theFocusHeight_mm, out bool isLineFound, out double theLineWidth_mm)
        {
            Point2D point1_theCenterOfLine;
            Point2D point2_theCenterOfLine;
            if (isVertical)
            {
                // The test line is 10 mm long and centred on the given point. Example: a vertical
                // line at (20,30) is milled from (20,35) to (20,25).
                point1_theCenterOfLine = theCenterOfLine + new Point2D(0, 5);
                point2_theCenterOfLine = theCenterOfLine - new Point2D(0, 5);
            }
            else
            {
                point1_theCenterOfLine = theCenterOfLine + new Point2D(5, 0);
                point2_theCenterOfLine = theCenterOfLine - new Point2D(5, 0);
            }

            return this.MillLineAndMeasureWidth(point1_theCenterOfLine, point2_theCenterOfLine, theFocusHeight_mm, out isLineFound, out theLineWidth_mm);
        }
        #endregion

        /// <summary>Default spindle rotation used for milling (the controller keeps it when it renews Milling).</summary>
        internal long DefaultMotorRotationMill_rpm
        {
            get { return m_DefaultMotorRotationMill_rpm; }
        }
    }
}
