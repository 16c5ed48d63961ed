using System;
using System.Collections.Generic;
using GALDELIO.Core.CAAManager;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Settings;

namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.MovementControlling
{
    /// <summary>
    /// Base of the machine movements: moves, their safety checks and the coordinate corrections.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class Movement2DMachines
    {
        protected Machine2D m_Machine;

        protected Movement2DMachines(Machine2D theMachine)
        {
            m_Machine = theMachine;
        }

        protected Point3D m_CurrentPosition_mm;

        protected double m_CurrentZ2Position_mm;

        /// <summary>
        /// The second Z axis' height stored by UpdateCurrentPosition.
        /// </summary>
        public double CurrentZ2Position_mm
        {
            get { return m_CurrentZ2Position_mm; }
        }

        /// <summary>
        /// The position last stored by UpdateCurrentPosition.
        /// </summary>
        public Point3D CurrentPosition_mm
        {
            get { return m_CurrentPosition_mm; }
            set { m_CurrentPosition_mm = value; }
        }

        /// <summary>
        /// Gets the position of X and Y from the controller (µm) in mm.
        /// </summary>
        public virtual Result ReadPositionFromMachine(ref Point2D thePosition)
        {
            double aX = 0;
            double aY = 0;
            try
            {
                if (m_Machine.MotionIO.GetAxisPosition(AxisID.Axis_X, ref aX) != Result.NoError ||
                    m_Machine.MotionIO.GetAxisPosition(AxisID.Axis_Y, ref aY) != Result.NoError)
                {
                    return Result.ReadCurrentPositionError;
                }
            }
            catch
            {
                return Result.MachineLostError;
            }
            thePosition.X = aX / 1000;
            thePosition.Y = aY / 1000;
            return Result.NoError;
        }

        /// <summary>
        /// The position read from the machine; if it cannot be read, the stored current position, else (-1, -1).
        /// </summary>
        public virtual Point2D GetExpectedPosition()
        {
            Point2D aPosition = new Point2D();
            if (ReadPositionFromMachine(ref aPosition) != Result.NoError)
            {
                aPosition = m_CurrentPosition_mm != null ? new Point2D(m_CurrentPosition_mm.X, m_CurrentPosition_mm.Y) : new Point2D(-1, -1);
            }
            return aPosition;
        }

        /// <summary>
        /// Stores X and Y of the expected position and the heights of both Z axes as the current position.
        /// </summary>
        internal virtual Result UpdateCurrentPosition()
        {
            Point2D aPosition = GetExpectedPosition();
            if (aPosition == null)
                return Result.CurrentPositionUnknown;
            if (m_CurrentPosition_mm == null)
                m_CurrentPosition_mm = new Point3D();
            m_CurrentPosition_mm.X = aPosition.X;
            m_CurrentPosition_mm.Y = aPosition.Y;
            m_CurrentPosition_mm.Z = m_Machine.ZAxis != null ? m_Machine.ZAxis.ExpectedZPosition_mm : 0;
            m_CurrentZ2Position_mm = m_Machine.ZAxis1 != null ? m_Machine.ZAxis1.ExpectedZPosition_mm : 0;
            return Result.NoError;
        }

        /// <summary>
        /// The coordinate correction (CAA) the moves go through; null while none is loaded.
        /// </summary>
        protected CAATransformationBuilder m_Correction;

        protected CAATransformationBuilder m_LaserOffset;

        protected string m_LastLoadedLaserOffsetFile = string.Empty;

        private List<CAADataPoint> m_CorrectedPointsList;

        private readonly object m_LockCorrectedPoints = new object();

        public bool IsCorrectionActive
        {
            get { return m_Correction != null; }
        }

        /// <summary>
        /// The grid of the camera's offset from the main head over the table; null while none is loaded.
        /// </summary>
        protected CAATransformationBuilder m_CameraOffset;

        public bool IsCameraOffsetGridDefined
        {
            get { return m_CameraOffset != null && m_CameraOffset.Transformations != null && m_CameraOffset.Transformations.Count > 0; }
        }

        /// <summary>
        /// The camera's offset from the main head at the position: where the machine uses the camera offset
        /// grid there, the grid's shift of the position plus the set offset, else the set offset.
        /// </summary>
        public Result GetCameraOffset(Point2D thePosition_mm, ref Point2D theOffset_mm)
        {
            Point2D aSetOffset = m_Machine.Settings2D.Camera.Offset_mm ?? new Point2D(0, 0);
            if (useCameraOffsetGrid(thePosition_mm))
            {
                double aX = thePosition_mm.X, aY = thePosition_mm.Y, aXNew = thePosition_mm.X, aYNew = thePosition_mm.Y;
                if (!m_CameraOffset.Transform(ref aX, ref aY, ref aXNew, ref aYNew))
                {
                    return Result.CoordinateCorrectionFailed;
                }
                theOffset_mm = (thePosition_mm - new Point2D(aXNew, aYNew)) + aSetOffset;
                return Result.NoError;
            }
            theOffset_mm = new Point2D(aSetOffset.X, aSetOffset.Y);
            return Result.NoError;
        }

        /// <summary>
        /// Starts an absolute move in x/y for the current tool length; a safe path is checked when the machine
        /// needs one (isCheckSafePathNeeded).
        /// </summary>
        public Result MoveAbs(double theX_mm, double theY_mm)
        {
            return MoveAbs(theX_mm, theY_mm, isCheckSafePathNeeded());
        }

        public Result MoveAbs(Point2D thePosition_mm)
        {
            return MoveAbs(thePosition_mm.X, thePosition_mm.Y);
        }

        public Result MoveAbs(Point2D thePosition_mm, bool theCheckForSafePath)
        {
            return MoveAbs(thePosition_mm.X, thePosition_mm.Y, theCheckForSafePath);
        }

        /// <summary>
        /// Order: soft frame check, the machine's movement check, safe path, then the corrected move and, in
        /// synchronous processing, a wait for it to finish.
        /// </summary>
        public Result MoveAbs(double theX_mm, double theY_mm, bool theCheckForSafePath)
        {
            Rect3D aSoftFrame = m_Machine.Settings2D == null ? null : m_Machine.Settings2D.Dimensions.SoftFrame_mm;
            // Without soft frame settings, only negative coordinates are refused.
            if (aSoftFrame != null ? !aSoftFrame.IsInside(theX_mm, theY_mm) : (theX_mm < 0.0 || theY_mm < 0.0))
            {
                if (m_Machine.BaseCommunicationController != null)
                {
                    m_Machine.BaseCommunicationController.ExecuteMessageNeeded(this, MessageEventType.MovementOutOfSoftFrame, InfoType.Error);
                }
                return Result.OutOfWorkingArea;
            }

            Result aResult = CheckMovementAllowed(new Point2D(theX_mm, theY_mm));
            if (aResult != Result.NoError)
                return aResult;

            uint anInternalTransactionId = m_Machine.BaseTransactionController.GetTransactionIdForLaterUse();
            aResult = createAndMoveSafePath(theX_mm, theY_mm, theCheckForSafePath);
            if (aResult != Result.NoError)
                return aResult;

            m_Machine.BaseTransactionController.CurrentTransactionId = anInternalTransactionId;
            m_Machine.BaseTransactionController.SetTransactionIdInMotionIO();

            string aMessage;
            aResult = transformCoordinatesAndSendToMachine(theX_mm, theY_mm, out aMessage);
            if (aResult != Result.NoError)
                return aResult;

            if (m_Machine.ProcessingMode == ProcessingMode.Synchronous)
                return m_Machine.SynchronizeMachine();
            return Result.NoError;
        }

        /// <summary>
        /// Points are sent one after another without waiting; any failed point stops the path.
        /// </summary>
        public Result MovePath(List<Point2D> aPointList)
        {
            for (int i = 0; i < aPointList.Count; i++)
            {
                string lMessage;
                if (transformCoordinatesAndSendToMachine(aPointList[i].X, aPointList[i].Y, out lMessage) != Result.NoError)
                    return Result.MovementFailed;
            }
            return Result.NoError;
        }

        public Result MoveRel(Point2D theStep_mm)
        {
            return MoveRel(theStep_mm.X, theStep_mm.Y);
        }

        public Result MoveRel(Point2D theStep_mm, bool theCheckForSafePath)
        {
            return MoveRel(theStep_mm.X, theStep_mm.Y, theCheckForSafePath);
        }

        public Result MoveRel(double theX_mm, double theY_mm)
        {
            return MoveRel(theX_mm, theY_mm, isCheckSafePathNeeded());
        }

        /// <summary>
        /// Moves by (theX_mm, theY_mm) from the expected position.
        /// </summary>
        public Result MoveRel(double theX_mm, double theY_mm, bool theCheckForSafePath)
        {
            if (!checkXYMovementAllowed())
                return Result.MovementNotAllowed;

            Point2D aPosition = GetExpectedPosition();
            // (-1, -1) is the unknown position.
            if (aPosition.X < 0.0 && aPosition.Y < 0.0)
                return Result.CurrentPositionUnknown;

            return MoveAbs(aPosition.X + theX_mm, aPosition.Y + theY_mm, theCheckForSafePath);
        }

        /// <summary>
        /// Moves the axis to its reference; reference moves always block until finished.
        /// </summary>
        public Result MoveAxisToReference(AxisID theAxis)
        {
            if (!checkXYMovementAllowed())
                return Result.MovementNotAllowed;

            Result aResult = m_Machine.Cover.IsOperatonAllowed(false);
            if (aResult != Result.NoError)
                return aResult;

            if (m_Machine.MotionIO == null)
                return Result.MachineNotConnected;

            aResult = m_Machine.MotionIO.MoveAxisToReference(theAxis);
            if (aResult != Result.NoError)
                return aResult;
            return m_Machine.SynchronizeMachine();
        }

        /// <summary>
        /// Moves to the pause position: the tool is made safe (prepareSpecialMovement), a full Z axis goes up,
        /// X/Y move to the pause position (pulled 1 µm inside the soft frame), then Z goes to its pause height.
        /// </summary>
        public Result MoveToPause()
        {
            MachineSettings aSettings = m_Machine.Settings2D;
            if (aSettings == null || aSettings.Dimensions.PausePosition_mm == null)
                return Result.InvalidSetting;

            Point3D aPause = aSettings.Dimensions.PausePosition_mm;
            Rect3D aSoftFrame = aSettings.Dimensions.SoftFrame_mm;
            uint aCurrentTransactionId = m_Machine.BaseTransactionController.GetTransactionIdForLaterUse();

            Result aResult = prepareSpecialMovement();
            if (aResult != Result.NoError)
                return aResult;

            if (m_Machine.ZAxis.IsFullAxis)
            {
                aResult = m_Machine.ZAxis.MoveAbsZ(0.0);
                if (aResult != Result.NoError)
                    return aResult;
            }

            if (aSoftFrame != null && aSoftFrame.AreAllValuesPositive())
            {
                if (aPause.X > aSoftFrame.XMax)
                    aPause.X = aSoftFrame.XMax - 0.001;
                if (aPause.Y > aSoftFrame.YMax)
                    aPause.Y = aSoftFrame.YMax - 0.001;
            }

            aResult = MoveAbs(aPause.X, aPause.Y);
            if (aResult != Result.NoError)
                return aResult;

            m_Machine.BaseTransactionController.CurrentTransactionId = aCurrentTransactionId;
            if (m_Machine.ZAxis.IsFullAxis)
            {
                aResult = m_Machine.ZAxis.MoveAbsZ(aPause.Z);
                if (aResult != Result.NoError)
                    return aResult;
            }
            return m_Machine.SynchronizeMachine();
        }

        /// <summary>
        /// Corrects the target through the CAA correction where the point is to be corrected (kept within the
        /// soft frame), then sends the line move in µm.
        /// </summary>
        protected virtual Result transformCoordinatesAndSendToMachine(double theX_mm, double theY_mm, out string aMessageString)
        {
            double aMachineX_mm = theX_mm;
            double aMachineY_mm = theY_mm;
            aMessageString = "no correction";

            if (isPointToBeCorrected(new Point2D(theX_mm, theY_mm)))
            {
                double aSourceX_mm = theX_mm;
                double aSourceY_mm = theY_mm;
                if (!m_Correction.Transform(ref aSourceX_mm, ref aSourceY_mm, ref aMachineX_mm, ref aMachineY_mm))
                {
                    aMessageString = string.Format("x: {0} y: {1} -> no correction", theX_mm, theY_mm);
                    return Result.CoordinateCorrectionFailed;
                }
                Rect3D aSoftFrame = m_Machine.Settings2D.Dimensions.SoftFrame_mm;
                if (aSoftFrame.IsInside(theX_mm, theY_mm) && !aSoftFrame.IsInside(aMachineX_mm, aMachineY_mm))
                {
                    aMachineX_mm = Math.Min(Math.Max(aMachineX_mm, aSoftFrame.XMin), aSoftFrame.XMax);
                    aMachineY_mm = Math.Min(Math.Max(aMachineY_mm, aSoftFrame.YMin), aSoftFrame.YMax);
                }
                addToCorrectedPointsList(theX_mm, theY_mm, aMachineX_mm, aMachineY_mm);
                aMessageString = string.Format("x: {0} y: {1} -> x2: {2} y2: {3}", theX_mm, theY_mm, aMachineX_mm, aMachineY_mm);
            }

            Point2D aPosition = new Point2D();
            Result aReadResult = ReadPositionFromMachine(ref aPosition);
            if (aReadResult == Result.NoError)
            {
                Result aCornerResult = moveCornered(aMachineX_mm, aMachineY_mm, aPosition);
                if (aCornerResult != Result.NoError)
                    return aCornerResult;
            }

            if (m_Machine.MotionIO.MoveLineAbsolute(aMachineX_mm * 1000, aMachineY_mm * 1000) != Result.NoError)
            {
                aMessageString = string.Format("move x: {0} y: {1} failed; ", aMachineX_mm, aMachineY_mm) + aMessageString;
                return Result.MoveError;
            }
            aMessageString = string.Format("move x: {0} y: {1}; ", aMachineX_mm, aMachineY_mm) + aMessageString;
            if (aReadResult == Result.NoError && aPosition.AreAllValuesPositive(true))
                addLifeTime(Math.Abs(aPosition.X - aMachineX_mm), Math.Abs(aPosition.Y - aMachineY_mm));
            return Result.NoError;
        }

        internal Result MoveArcAbsolute(double theX_mm, double theY_mm, double theAngle_rad)
        {
            return MoveArcAbsolute(new Point2D(theX_mm, theY_mm), theAngle_rad);
        }

        /// <summary>
        /// Arc around theCenterPosition_mm by theAngle_rad from the expected position; with the correction active
        /// the center (for large circles: the circle through the corrected start, middle and end) is corrected.
        /// </summary>
        internal virtual Result MoveArcAbsolute(Point2D theCenterPosition_mm, double theAngle_rad)
        {
            Point2D aStartPosition = GetExpectedPosition();
            Point2D aCenter = new Point2D(theCenterPosition_mm.X, theCenterPosition_mm.Y);
            double anAngle = theAngle_rad;
            CAADataPoint anEndPoint = null;
            double anEndX = 0, anEndY = 0, anEndAngle = 0;

            if (IsCorrectionActive)
            {
                Point2D aRecalculated = null;
                bool isRecalculated = aStartPosition.DistanceTo(theCenterPosition_mm) >= RadiusLimitForCenterCorrection_mm
                    && reCalcCenterForLargeCircles(theCenterPosition_mm, theAngle_rad, aStartPosition, ref anEndPoint, ref aRecalculated, ref anAngle);
                if (isRecalculated)
                {
                    aCenter = aRecalculated;
                }
                else
                {
                    double aSourceX = theCenterPosition_mm.X, aSourceY = theCenterPosition_mm.Y;
                    double aCenterX = aSourceX, aCenterY = aSourceY;
                    if (!m_Correction.Transform(ref aSourceX, ref aSourceY, ref aCenterX, ref aCenterY))
                        return Result.CoordinateCorrectionFailed;
                    aCenter = new Point2D(aCenterX, aCenterY);
                    anAngle = theAngle_rad;
                }
            }

            if (anEndPoint == null)
                calcArcEnd(aCenter, anAngle, aStartPosition, ref anEndPoint, ref anEndX, ref anEndY, ref anEndAngle);

            Result aResult = CheckMovementAllowed(new Point2D(anEndPoint.X_mm, anEndPoint.Y_mm));
            if (aResult != Result.NoError)
                return aResult;

            m_Machine.BaseTransactionController.SetTransactionIdInMotionIO();
            if (m_Machine.MotionIO.MoveArcAbsolute(aCenter.X * 1000, aCenter.Y * 1000, anAngle) != Result.NoError)
                return Result.MoveError;
            addToCorrectedPointsList(anEndPoint.X_mm, anEndPoint.Y_mm, anEndPoint.XNew_mm, anEndPoint.YNew_mm);

            if (m_Machine.ProcessingMode == ProcessingMode.Synchronous)
            {
                aResult = m_Machine.SynchronizeMachine();
                if (aResult != Result.NoError)
                    return aResult;
            }
            double anArcLength = Math.Abs(theAngle_rad * aStartPosition.DistanceTo(aCenter));
            addLifeTime((ulong)(1000 * (0.5 * anArcLength)), (ulong)(1000 * (0.5 * anArcLength)));
            return Result.NoError;
        }

        /// <summary>
        /// Arc around the point (theX_mm, theY_mm) relative to the position, sent without correction.
        /// </summary>
        public virtual Result MoveArcRelative(double theX_mm, double theY_mm, double theAngle_rad)
        {
            if (!checkXYMovementAllowed())
                return Result.MovementNotAllowed;
            Result aResult = m_Machine.Cover.IsOperatonAllowed(false);
            if (aResult != Result.NoError)
                return aResult;

            m_Machine.BaseTransactionController.SetTransactionIdInMotionIO();
            if (m_Machine.MotionIO.MoveArcRelative(theX_mm * 1000, theY_mm * 1000, theAngle_rad) != Result.NoError)
                return Result.MoveError;

            if (m_Machine.ProcessingMode == ProcessingMode.Synchronous)
            {
                aResult = m_Machine.SynchronizeMachine();
                if (aResult != Result.NoError)
                    return aResult;
            }
            double anArcLength = Math.Abs(theAngle_rad * new Point2D(theX_mm, theY_mm).DistanceTo(new Point2D(0, 0)));
            addLifeTime((ulong)(1000 * (0.5 * anArcLength)), (ulong)(1000 * (0.5 * anArcLength)));
            return Result.NoError;
        }

        /// <summary>
        /// End of the arc from thePosition around theCenter_mm by theAngle_rad, with the radius and the angles of
        /// start and end.
        /// </summary>
        protected static void calcArcEnd(Point2D theCenter_mm, double theAngle_rad, Point2D thePosition, ref CAADataPoint theEndOfMovementPoint,
                                         ref double theArcRadius, ref double theStartPointAngle_rad, ref double theEndPointAngle_rad)
        {
            theArcRadius = thePosition.DistanceTo(theCenter_mm);
            theStartPointAngle_rad = Math.Atan2(thePosition.Y - theCenter_mm.Y, thePosition.X - theCenter_mm.X);
            theEndPointAngle_rad = theStartPointAngle_rad + theAngle_rad;
            theEndOfMovementPoint = new CAADataPoint(theCenter_mm + theArcRadius * new Point2D(Math.Cos(theEndPointAngle_rad), Math.Sin(theEndPointAngle_rad)));
        }

        /// <summary>
        /// For large circles the corrected center is the center of the circle through the corrected start, middle
        /// and end points, and the angle follows the corrected end; false if the points give no circle.
        /// </summary>
        protected bool reCalcCenterForLargeCircles(Point2D theCenter_mm, double theAngle_rad, Point2D theStartPoint_mm,
                                                   ref CAADataPoint anEndOfMovementPoint, ref Point2D theCorrectedCenter_mm, ref double theAngleToSend_rad)
        {
            if (theCenter_mm == null)
                return false;
            double aRadius = 0, aStartAngle = 0, anEndAngle = 0;
            calcArcEnd(theCenter_mm, theAngle_rad, theStartPoint_mm, ref anEndOfMovementPoint, ref aRadius, ref aStartAngle, ref anEndAngle);
            double aMiddleAngle = aStartAngle + 0.5 * theAngle_rad;
            CAADataPoint aMiddle = new CAADataPoint(theCenter_mm + aRadius * new Point2D(Math.Cos(aMiddleAngle), Math.Sin(aMiddleAngle)));
            CAADataPoint aStart = new CAADataPoint(theStartPoint_mm);
            if (!transform(aStart) || !transform(aMiddle) || !transform(anEndOfMovementPoint))
                return false;

            // Circumcenter of the corrected start, middle and end.
            double ax = aStart.XNew_mm, ay = aStart.YNew_mm, bx = aMiddle.XNew_mm, by = aMiddle.YNew_mm, cx = anEndOfMovementPoint.XNew_mm, cy = anEndOfMovementPoint.YNew_mm;
            double d = 2 * (ax * (by - cy) + bx * (cy - ay) + cx * (ay - by));
            if (Math.Abs(d) < 1e-12)
                return false;
            double a2 = ax * ax + ay * ay, b2 = bx * bx + by * by, c2 = cx * cx + cy * cy;
            theCorrectedCenter_mm = new Point2D((a2 * (by - cy) + b2 * (cy - ay) + c2 * (ay - by)) / d, (a2 * (cx - bx) + b2 * (ax - cx) + c2 * (bx - ax)) / d);

            double aCorrectedStart = Math.Atan2(ay - theCorrectedCenter_mm.Y, ax - theCorrectedCenter_mm.X);
            double aCorrectedEnd = Math.Atan2(cy - theCorrectedCenter_mm.Y, cx - theCorrectedCenter_mm.X);
            // The corrected sweep turns the same way as the requested one, by whole turns as far as requested.
            double aSweep = aCorrectedEnd - aCorrectedStart;
            double aTurns = Math.Truncate(theAngle_rad / (2 * Math.PI));
            while (theAngle_rad > 0 && aSweep <= 0) aSweep += 2 * Math.PI;
            while (theAngle_rad < 0 && aSweep >= 0) aSweep -= 2 * Math.PI;
            theAngleToSend_rad = aSweep + aTurns * 2 * Math.PI;
            return true;
        }

        /// <summary>
        /// Corrects the point's raw coordinates into its new ones.
        /// </summary>
        private bool transform(CAADataPoint thePoint)
        {
            double aX = thePoint.X_mm, aY = thePoint.Y_mm, aXNew = thePoint.X_mm, aYNew = thePoint.Y_mm;
            bool isDone = m_Correction.Transform(ref aX, ref aY, ref aXNew, ref aYNew);
            thePoint.XNew_mm = aXNew;
            thePoint.YNew_mm = aYNew;
            return isDone;
        }

        protected void addToCorrectedPointsList(double theX_mm, double theY_mm, double theCorrectedX_mm, double theCorrectedY_mm)
        {
            lock (m_LockCorrectedPoints)
            {
                if (m_CorrectedPointsList == null)
                    m_CorrectedPointsList = new List<CAADataPoint>(5);
                m_CorrectedPointsList.Add(new CAADataPoint(theX_mm, theY_mm, theCorrectedX_mm, theCorrectedY_mm));
            }
        }

        /// <summary>
        /// Adds the travelled distance (mm) to the machine's life-time counters.
        /// </summary>
        protected void addLifeTime(double theX_mm, double theY_mm)
        {
            addLifeTime((ulong)(1000 * theX_mm), (ulong)(1000 * theY_mm));
        }

        protected void addLifeTime(ulong theX_um, ulong theY_um)
        {
            Settings_LifeTimeData aLifeTime = m_Machine.Settings2D == null ? null : m_Machine.Settings2D.BaseLifeTime;
            if (aLifeTime == null)
                return;
            aLifeTime.TotalDistanceX_um += theX_um;
            aLifeTime.TotalDistanceY_um += theY_um;
        }

        protected abstract Result CheckMovementAllowed(Point2D thePosition_mm);
        public abstract Result GetLaserOffset(Point2D thePosition_mm, out Point2D anOffset_mm);
        public abstract Result InitLaserOffsetCalibration(String theFileName, bool isForceReload);
        public abstract double RadiusLimitForCenterCorrection_mm { get; }
        public abstract Result ReverseLaserOffset(Point2D theLaserCoordinate_mm, out Point2D anOutput_mm);
        public abstract bool UsesCorneredMovements { get; }
        internal abstract double applyCopperThicknessToLineWidth(double theLineWidth_mm, ToolShapeType theType);
        protected abstract bool checkXYMovementAllowed();
        protected abstract Result createAndMoveSafePath(double theX_mm, double theY_mm, bool theForceChecking);
        protected abstract bool isCheckSafePathNeeded();
        protected abstract bool isPointToBeCorrected(Point2D thePoint2D);
        protected abstract Result moveCornered(double theXToSend_mm, double theYToSend_mm, Point2D thePosition_mm);
        protected abstract Result prepareSpecialMovement();
        protected abstract bool useCameraOffsetGrid(Point2D thePoint2D);

        #region correction and camera offset grid loading (for Settings_Calibration's synchronization)
        protected string m_LastLoadedCameraOffsetFile = string.Empty;

        /// <summary>
        /// Loads the grid of the camera's offset from the file; an empty name clears it. The file
        /// last loaded is read again only when forced.
        /// </summary>
        public Result InitCameraOffsetCalibration(string theFileName, bool isForceReload)
        {
            if (!string.IsNullOrEmpty(theFileName) && !isForceReload && theFileName == m_LastLoadedCameraOffsetFile)
            {
                return Result.NoError;
            }

            m_CameraOffset = null;
            m_LastLoadedCameraOffsetFile = string.Empty;
            if (string.IsNullOrEmpty(theFileName))
            {
                return Result.NoError;
            }

            string aFileName = theFileName;
            m_Machine.AddPathInformation(ref aFileName);
            var aZeroStretch = new GALDELIO.Core.CAAManager.Algorithms.ZeroStretch.ZeroStretchAlgorithm();
            if (!System.IO.File.Exists(aFileName))
            {
                return Result.FAILURE_LOAD_CORRECTION_FILE;
            }

            aZeroStretch.FileWithData = aFileName;
            if (!aZeroStretch.IsCalibrated)
            {
                return Result.FAILURE_LOAD_CORRECTION_FILE;
            }

            var aTransformation = new CAATransformationBuilder();
            aTransformation.AddTransformation(aZeroStretch);
            m_CameraOffset = aTransformation;
            m_LastLoadedCameraOffsetFile = theFileName;
            return Result.NoError;
        }

        protected string m_LastLoadedCorrectionFile = string.Empty;

        /// <summary>
        /// Loads the coordinate correction (CAA) from the calibration file; an empty name switches
        /// it off. The file last loaded is read again only when forced. An extrapolating correction
        /// also corrects points outside the measured table.
        /// </summary>
        public Result InitCorrection(string theFileName, bool isForceReload, bool isExtrapolating)
        {
            if (!string.IsNullOrEmpty(theFileName) && !isForceReload && theFileName == m_LastLoadedCorrectionFile)
            {
                return Result.NoError;
            }

            m_Correction = null;
            m_LastLoadedCorrectionFile = string.Empty;
            if (string.IsNullOrEmpty(theFileName))
            {
                return Result.NoError;
            }

            string aFileName = theFileName;
            m_Machine.AddPathInformation(ref aFileName);
            var aTable = new GALDELIO.Core.CAAManager.Algorithms.ZeroStretch.ZeroStretchAlgorithm();
            if (!System.IO.File.Exists(aFileName))
            {
                return Result.FAILURE_LOAD_CORRECTION_FILE;
            }

            aTable.FileWithData = aFileName;
            if (!aTable.CreateAlgorithm(aTable.LastLoadedData, isExtrapolating))
            {
                return Result.FAILURE_LOAD_CORRECTION_FILE;
            }

            var aTransformation = new CAATransformationBuilder();
            aTransformation.AddTransformation(aTable);
            m_Correction = aTransformation;
            m_LastLoadedCorrectionFile = theFileName;
            return Result.NoError;
        }
        #endregion

        #region Correction grid

        /// <summary>
        /// The grid positions of the GM reference calibration: the original points of its CAA file;
        /// null when no such file is set or it cannot be read.
        /// </summary>
        public List<Point2D> ComputeCorrectionGrid()
        {
            string aFileName = m_Machine.Settings2D.Calibration.GMReferenceCalibFilePath;
            if (string.IsNullOrEmpty(aFileName))
            {
                return null;
            }
            m_Machine.AddPathInformation(ref aFileName);
            CAAManagerData aData = new CAAManagerData();
            if (!CAAFileReaderWriter.LoadDataFromFile(aFileName, ref aData))
            {
                return null;
            }
            List<Point2D> aGrid = new List<Point2D>();
            foreach (var aPoint in aData.DataPoints)
            {
                aGrid.Add(new Point2D(aPoint.X_mm, aPoint.Y_mm));
            }
            return aGrid;
        }

        #endregion

        #region moves to the home and packing positions
        /// <summary>
        /// Moves to the home position of the mounted table.
        /// </summary>
        public Result MoveToHome()
        {
            if (m_Machine.Settings2D == null || m_Machine.Settings2D.HomePosition_mm == null)
                return Result.InvalidSetting;
            return moveWithZUp(m_Machine.Settings2D.HomePosition_mm);
        }

        /// <summary>
        /// Moves to the machine's packing position.
        /// </summary>
        public Result MoveToPackingPosition()
        {
            return moveWithZUp(m_Machine.PackingPosition_mm);
        }

        /// <summary>
        /// As the pause move: the tool is made safe, a full Z axis goes up, X/Y move, then Z goes to the position's height.
        /// </summary>
        private Result moveWithZUp(Point3D thePosition_mm)
        {
            Result aResult = prepareSpecialMovement();
            if (aResult == Result.NoError && m_Machine.ZAxis.IsFullAxis)
                aResult = m_Machine.ZAxis.MoveAbsZ(0.0);
            if (aResult == Result.NoError)
                aResult = MoveAbs(thePosition_mm.X, thePosition_mm.Y);
            if (aResult == Result.NoError && m_Machine.ZAxis.IsFullAxis)
                aResult = m_Machine.ZAxis.MoveAbsZ(thePosition_mm.Z);
            return aResult != Result.NoError ? aResult : m_Machine.SynchronizeMachine();
        }
        #endregion

        #region calibration key
        /// <summary>
        /// Whether the calibration (CAA) key of the machine with this serial number is allowed. No key
        /// is held by this program, so the key is never allowed.
        /// </summary>
        public Result IsCAACalibrationKeyAllowed(string theSerialNumber, ref bool isAllowed)
        {
            isAllowed = false;
            return Result.NoError;
        }

        /// <summary>
        /// The calibration (CAA) correction of the moves; switching it off drops the loaded correction.
        /// </summary>
        public GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState CAACalibration
        {
            get { return IsCorrectionActive ? GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.ON : GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.OFF; }
            set
            {
                if (value == GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.OFF)
                    m_Correction = null;
            }
        }
        #endregion

        #region travel speed after the fiducial-camera home correction
        /// <summary>These movements keep one travel speed: there is no return speed to set back.</summary>
        public void SetReturnSpeedToNormal() { }
        #endregion
    }
}
