/*
 * Moves the H103's X/Y axes. It converts millimetre coordinates into the motion controller's
 * mirrored X axis and thousandth-of-a-millimetre units, and back again. It also decides whether a
 * move may run. Line moves go through transformCoordinatesAndSendToMachine: the target is
 * corrected and kept inside the soft frame, the current position is read so moveCornered can run,
 * and then the move is sent. Arc moves correct their center and pass the arc end to
 * CheckMovementAllowed before sending. CheckMovementAllowed weighs cover, active operations, pen,
 * tool, spindle and laser state against the working area, and uses GetLaserOffset for the laser
 * tool.
 */
using GALDELIO.Core.CAAManager;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.MotionIO;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.MovementControlling;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Pritalio.Machines.Auxiliaries.Laser;
using GALDELIO.Pritalio.Machines.Auxiliaries.PenController;
using GALDELIO.Pritalio.Machines.Machine;
using System;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.Movements
{
    /// <summary>
    /// Movement-calculation for the H103
    /// </summary>
    public partial class Movement_SMCUIV_H103 : Movement_NoLimitation
    {

        #region Construction

        /// <summary>
        /// The constructor
        /// </summary>
        /// <param name="thePritalio">the pritalio on that movements are calculated</param>
        public Movement_SMCUIV_H103(PritalioController thePritalio)
            : this(thePritalio, (Rect2D)null)
        {
        }

        /// <summary>
        /// The constructor with the area the machine hands to its movement (none: null).
        /// </summary>
        public Movement_SMCUIV_H103(PritalioController thePritalio, Rect2D theArea_mm)
            : base(thePritalio)
        {
            m_Area_mm = theArea_mm;
        }

        /// <summary>The area handed in by the machine.</summary>
        protected readonly Rect2D m_Area_mm;

		#endregion

		#region public methods

		/// <summary>
		/// Reads the current position from the machine to thePosition
		/// </summary>
		/// <param name="thePosition">the measured current position</param>
		/// <returns></returns>
		public override Result ReadPositionFromMachine(ref Point2D thePosition)
        {
            Result aResult;
            double aXPosition = 0;
            double aYPosition = 0;
            
            // An exception from the motion controller is reported as a lost machine, while an
            // error result from either axis is reported as a read error. thePosition is only
            // written after both axes were read successfully.
            try
            {
                aResult = m_Machine.MotionIO.GetAxisPosition(AxisID.X, ref aXPosition);

                if (aResult != Result.NoError)
                {
                    return Result.ReadCurrentPositionError;
                }

                aResult = m_Machine.MotionIO.GetAxisPosition(AxisID.Y, ref aYPosition);

                if (aResult != Result.NoError)
                {
                    return Result.ReadCurrentPositionError;
                }
            }
            catch
            {
                return Result.MachineLostError;
            }

            // Machine X runs from the soft frame's XMax toward zero, and both axes report
            // thousandths of a millimetre. With XMax 600 and a raw X of 450000, X becomes 600 -
            // 450 = 150 mm; a raw Y of 20000 becomes 20 mm.
            thePosition.X = (m_Machine.Settings2D.Dimensions.SoftFrame_mm.XMax - aXPosition / 1000);
            thePosition.Y = (aYPosition / 1000);

            return Result.NoError;
        }
		#endregion

		#region protected methods

		/// <summary>
		/// Check the movement to thePosition_mm
		/// if the movement is allowed
		/// </summary>
		/// <param name="thePosition_mm">the next position in mm</param>
		/// <returns>Result</returns>
		protected override Result CheckMovementAllowed(Point2D thePosition_mm)
        {
            Result aCoverResult;
            Result aOffsetResult;
            Result aResult;
            Point2D aLaserOffset;
            Point2D aExpectedPosition;
            bool aIsInside;

            // The cover is checked before anything else, so a cover refusal wins over every other
            // outcome, including the laser drilling exemptions below.
            aCoverResult = m_Pritalio.Cover.IsOperatonAllowed(false);
            if (aCoverResult != Result.NoError)
                return aCoverResult;

            // The -9999 offset marks an offset not yet obtained; it is only replaced when the
            // pritalio and its Movement are present.
            aLaserOffset = new Point2D(-9999, -9999);
            aOffsetResult = Result.NoError;
            if ((m_Pritalio != null) && (m_Pritalio.Movement != null))
                aOffsetResult = m_Pritalio.Movement.GetLaserOffset(thePosition_mm, out aLaserOffset);

            // A failed grid lookup aborts the check with the offset's own error, before the active
            // operations are looked at.
            if (aOffsetResult != Result.NoError)
                return aOffsetResult;

            // Laser drilling test corrections and laser drilling tasks skip all tool, spindle and
            // working area checks below.
            if (m_Pritalio.ActiveOperations.Contains(ActiveOperation.LASER_DRILLING_TESTCORRECTION))
                return Result.NoError;

            if (m_Pritalio.ActiveOperations.Contains(ActiveOperation.LASER_DRILLING_TASK))
                return Result.NoError;

            // With the pen expected down, any move that passes the drill and dispenser refusals
            // must keep both the expected current position and the target inside the working area.
            // The current position is tested first, so a pen already outside is refused even for a
            // move back inside.
            if ((m_Pritalio.Pen != null) && (m_Pritalio.Pen.ExpectedState == PenState.DOWN))
            {
                // no xy movement while a drill is lowered or the dispenser is dispensing
                if ((m_Pritalio.Pen.CurrentToolType == PritalioToolType.DRILLING) || (m_Pritalio.Pen.CurrentToolType == PritalioToolType.REFHOLEDRILLING))
                    return Result.ReadCurrentPositionError;

                if (m_Pritalio.Dispenser.IsInDispenseMode)
                    return Result.ReadCurrentPositionError;

                aExpectedPosition = GetExpectedPosition();

                // If no working area is configured, or the area or the expected position fails
                // AreAllValuesPositive, the area test is skipped and the move is allowed.
                if ((m_Pritalio == null) || (m_Pritalio.PritalioSettings == null) || (m_Pritalio.PritalioSettings.WorkingArea_mm == null))
                    return Result.NoError;

                if (!m_Pritalio.PritalioSettings.WorkingArea_mm.AreAllValuesPositive() || !aExpectedPosition.AreAllValuesPositive(true))
                    return Result.NoError;

                // The laser offset is applied in this branch only on the H103 and virtual machine
                // types; a laser on any other type falls through to the plain test below. Example:
                // with an offset of (30, -5), a target of (100, 50) is tested as (130, 45).
                if ((m_Pritalio.Pen.CurrentToolType == PritalioToolType.LASER) && ((m_Pritalio.MachineType == PritalioTypes.H103) || (m_Pritalio.MachineType == PritalioTypes.VIRTUAL)))
                {
                    if (!m_Pritalio.PritalioSettings.WorkingArea_mm.IsInside(aExpectedPosition + aLaserOffset))
                        return Result.MovementOutOfWorkingArea;

                    if (m_Pritalio.PritalioSettings.WorkingArea_mm.IsInside(thePosition_mm.X + aLaserOffset.X, thePosition_mm.Y + aLaserOffset.Y))
                        return Result.NoError;

                    return Result.MovementOutOfWorkingArea;
                }

                if (!m_Pritalio.PritalioSettings.WorkingArea_mm.IsInside(aExpectedPosition))
                    return Result.MovementOutOfWorkingArea;

                if (m_Pritalio.PritalioSettings.WorkingArea_mm.IsInside(thePosition_mm.X, thePosition_mm.Y))
                    return Result.NoError;

                return Result.MovementOutOfWorkingArea;
            }

            // With the pen not down, inside-ness is only worked out here. Leaving the area is
            // refused only while the spindle is expected to turn faster than 1 or the laser is on,
            // so a plain travel move outside the area is allowed.
            aIsInside = true;
            aExpectedPosition = GetExpectedPosition();

            if ((m_Pritalio.PritalioSettings == null) || (m_Pritalio.PritalioSettings.WorkingArea_mm == null))
                return Result.NoError;

            // Unlike the pen-down branch, the laser offset here is applied on any machine type.
            if ((m_Pritalio.Pen != null) && (m_Pritalio.Pen.CurrentToolType == PritalioToolType.LASER))
            {
                if (!m_Pritalio.PritalioSettings.WorkingArea_mm.IsInside(aExpectedPosition + aLaserOffset)
                    || !m_Pritalio.PritalioSettings.WorkingArea_mm.IsInside(thePosition_mm.X + aLaserOffset.X, thePosition_mm.Y + aLaserOffset.Y))
                {
                    aIsInside = false;
                }
            }
            else
            {
                if (!m_Pritalio.PritalioSettings.WorkingArea_mm.IsInside(aExpectedPosition)
                    || !m_Pritalio.PritalioSettings.WorkingArea_mm.IsInside(thePosition_mm.X, thePosition_mm.Y))
                {
                    aIsInside = false;
                }
            }

            aResult = Result.NoError;

            // Neither test resets aResult to NoError, so either condition alone is enough to
            // refuse.
            if ((m_Pritalio.SpindleMotor.ExpectedMotorRotation > 1) && !aIsInside)
                aResult = Result.MovementOutOfWorkingArea;

            if ((m_Pritalio.PritalioLaser != null) && (m_Pritalio.PritalioLaser.LaserStatus == Beam_Pritalio.LaserState.ON) && !aIsInside)
                aResult = Result.MovementOutOfWorkingArea;

            return aResult;
        }

        /// <summary>
        /// Corrects the coordinates, transfers them to the machine and logs the data
        /// </summary>
        /// <param name="theX_mm">the x coordinate of the movement</param>
        /// <param name="theY_mm">the y coordinate of the movement</param>
        /// <param name="aMessageString">the message that is created in this routine (just returned also on an error)</param>
        /// <returns></returns>
        protected override Result transformCoordinatesAndSendToMachine(double theX_mm, double theY_mm, out string aMessageString)
        {
            double aMachineX_mm, aMachineY_mm;
            double aCorrectedX_mm, aCorrectedY_mm;
            double aSourceX_mm, aSourceY_mm;
            bool aCorrectionDone;

            Result aReadResult;
            Result aCornerResult;
            Result aMoveResult;
            Point2D aPosition;

            // Only points selected by isPointToBeCorrected go through m_Correction; all others are
            // sent as given.
            if (isPointToBeCorrected(new Point2D(theX_mm, theY_mm)))
            {
                aCorrectedX_mm = theX_mm;
                aCorrectedY_mm = theY_mm;
                aSourceX_mm = theX_mm;
                aSourceY_mm = theY_mm;

                // Transform gets the point twice, as source and as start value for the corrected
                // output. If it reports failure, nothing is sent and the message names the point.
                aCorrectionDone = m_Correction.Transform(ref aSourceX_mm, ref aSourceY_mm, ref aCorrectedX_mm, ref aCorrectedY_mm);
                if (aCorrectionDone == false)
                {
                    aMessageString = string.Format("x: {0} y: {1} -> no correction", theX_mm, theY_mm);
                    return Result.CoordinateCorrectionFailed;
                }

                // a point inside the soft frame must not be corrected to a point outside of it
                if (m_Machine.Settings2D.Dimensions.SoftFrame_mm.IsInside(theX_mm, theY_mm) && !m_Machine.Settings2D.Dimensions.SoftFrame_mm.IsInside(aCorrectedX_mm, aCorrectedY_mm))
                {
                    // Only an axis whose corrected value left the frame is clamped, and it snaps
                    // to the frame edge nearest the uncorrected value. With X limits 0..600, a
                    // request of 595 corrected to 603 becomes 600, because 595 is 5 from XMax but
                    // 595 from XMin.
                    if ((aCorrectedX_mm < m_Machine.Settings2D.Dimensions.SoftFrame_mm.XMin) || (aCorrectedX_mm > m_Machine.Settings2D.Dimensions.SoftFrame_mm.XMax))
                    {
                        if (Math.Abs(theX_mm - m_Machine.Settings2D.Dimensions.SoftFrame_mm.XMin) < Math.Abs(theX_mm - m_Machine.Settings2D.Dimensions.SoftFrame_mm.XMax))
                            aCorrectedX_mm = m_Machine.Settings2D.Dimensions.SoftFrame_mm.XMin;
                        else
                            aCorrectedX_mm = m_Machine.Settings2D.Dimensions.SoftFrame_mm.XMax;
                    }

                    if ((aCorrectedY_mm < m_Machine.Settings2D.Dimensions.SoftFrame_mm.YMin) || (aCorrectedY_mm > m_Machine.Settings2D.Dimensions.SoftFrame_mm.YMax))
                    {
                        if (Math.Abs(theY_mm - m_Machine.Settings2D.Dimensions.SoftFrame_mm.YMin) < Math.Abs(theY_mm - m_Machine.Settings2D.Dimensions.SoftFrame_mm.YMax))
                            aCorrectedY_mm = m_Machine.Settings2D.Dimensions.SoftFrame_mm.YMin;
                        else
                            aCorrectedY_mm = m_Machine.Settings2D.Dimensions.SoftFrame_mm.YMax;
                    }
                }

                // The list records the requested coordinates and the final, possibly clamped,
                // ones.
                addToCorrectedPointsList(theX_mm, theY_mm, aCorrectedX_mm, aCorrectedY_mm);

                aMessageString = string.Format("x: {0} y: {1} -> x2: {2} y2: {3}", theX_mm, theY_mm, aCorrectedX_mm, aCorrectedY_mm);

                aMachineX_mm = aCorrectedX_mm;
                aMachineY_mm = aCorrectedY_mm;
            }
            else
            {
                aMessageString = "no correction";

                aMachineX_mm = theX_mm;
                aMachineY_mm = theY_mm;
            }

            aPosition = new Point2D();
            // The current position is read so moveCornered can act from it. If the read fails, the
            // move is still sent, just without moveCornered and without lifetime counting.
            aReadResult = ReadPositionFromMachine(ref aPosition);
            if (aReadResult == Result.NoError)
            {
                aCornerResult = moveCornered(aMachineX_mm, aMachineY_mm, aPosition);
                if (aCornerResult != Result.NoError)
                    return aCornerResult;
            }

            // From here aMachineX_mm holds the mirrored machine X: with XMax 600, a target of 150
            // mm becomes 450 and is sent as 450000. The absolute value keeps the result
            // non-negative for targets beyond XMax.
            aMachineX_mm = Math.Abs(m_Machine.Settings2D.Dimensions.SoftFrame_mm.XMax - aMachineX_mm);

            aMoveResult = m_Machine.MotionIO.MoveLineAbsolute(aMachineX_mm * 1000, aMachineY_mm * 1000);
            if (aMoveResult != Result.NoError)
            {
                // Both the failure and the success message are prefixed with the mirrored X and
                // the final Y in millimetres, ahead of the correction text.
                aMessageString = string.Format("move x: {0} y: {1} failed; ", aMachineX_mm, aMachineY_mm) + aMessageString;
                return Result.MoveArcCommandNotAccept;
            }

            aMessageString = string.Format("move x: {0} y: {1}; ", aMachineX_mm, aMachineY_mm) + aMessageString;

            // Travel is only counted when the start was read and passes
            // AreAllValuesPositive(true).
            if ((aReadResult == Result.NoError) && aPosition.AreAllValuesPositive(true))
                addLifeTime(Math.Abs(aPosition.X - aMachineX_mm), Math.Abs(aPosition.Y - aMachineY_mm));

            return Result.NoError;
        }

        /// <summary>
        /// Gets the possible offset between the current position and the laser position.
        /// </summary>
        /// <param name="thePosition_mm">current position (may not be current because it can e.g. be a target position.</param>
        /// <param name="anOffset_mm">the resulting offset between current and laser position</param>
        public override Result GetLaserOffset(Point2D thePosition_mm, out Point2D anOffset_mm)
        {
            double aTestX;
            double aTestY;
            double aLaserOffsetInMMX;
            double aLaserOffsetInMMY;
            bool aCorrected;

            // The out value starts as a new point, so it is set on every path.
            anOffset_mm = new Point2D();

            // The grid is used only when it is defined and enabled in the laser settings;
            // otherwise the configured OffsetXY_mm is copied as the offset.
            if (IsLaserOffsetGridDefined && m_Pritalio.PritalioSettings.Laser.UseLaserOffsetGrid)
            {
                aTestX = thePosition_mm.X;
                aTestY = thePosition_mm.Y;
                aLaserOffsetInMMX = thePosition_mm.X;
                aLaserOffsetInMMY = thePosition_mm.Y;

                aCorrected = m_LaserOffset.Transform(ref aTestX, ref aTestY, ref aLaserOffsetInMMX, ref aLaserOffsetInMMY);

                // The offset is how far the grid moves the point back, plus the configured offset.
                // For (100, 50) mapped to (99.8, 50.3) with OffsetXY (30, -5), it is (0.2, -0.3) +
                // (30, -5) = (30.2, -5.3).
                anOffset_mm = ((thePosition_mm - new Point2D(aLaserOffsetInMMX, aLaserOffsetInMMY)) + m_Pritalio.PritalioSettings.Laser.OffsetXY_mm);
                if (aCorrected)
                {
                    return Result.NoError;
                }

                // A failed grid lookup replaces the computed value with the -9999 marker, the same
                // value CheckMovementAllowed starts with.
                anOffset_mm = new Point2D(-9999, -9999);
                return Result.CoordinateCorrectionFailed;
            }

            m_Pritalio.PritalioSettings.Laser.OffsetXY_mm.CopyValuesTo(ref anOffset_mm);
            return Result.NoError;
        }
        #endregion

		#region private methods

		/// <summary>
		/// Updates m_CurrentPosition_mm from the expected position,
		/// the expected Z-Axis values are taken over too
		/// </summary>
		/// <returns>Result</returns>
		internal override Result UpdateCurrentPosition()
        {
            Point2D aExpectedPosition;
            double aTempZ = 0;
            double aTempZ2 = 0;

            // The stored position follows the expected position, not a machine read. Without an
            // expected position the method fails and m_CurrentPosition_mm is left unchanged.
            aExpectedPosition = GetExpectedPosition();
            if (aExpectedPosition == null)
                return Result.CurrentPositionUnknown;

            // A missing Z axis leaves 0 as its value, so Z or Z2 is reset to 0 rather than kept.
            if ((m_Machine != null) && (m_Machine.ZAxis != null))
                aTempZ = m_Machine.ZAxis.ExpectedZPosition_mm;

            if ((m_Machine != null) && (m_Machine.ZAxis1 != null))
                aTempZ2 = m_Machine.ZAxis1.ExpectedZPosition_mm;

            // An existing Point3D is reused and updated in place.
            if (m_CurrentPosition_mm == null)
                m_CurrentPosition_mm = new Point3D();

            m_CurrentPosition_mm.X = aExpectedPosition.X;
            m_CurrentPosition_mm.Y = aExpectedPosition.Y;
            m_CurrentPosition_mm.Z = aTempZ;

            m_CurrentZ2Position_mm = aTempZ2;

            return Result.NoError;
        }

        /// <summary>
        /// move an arc to an absolute position
        /// </summary>
        /// <param name="theCenterPosition_mm">the new center position</param>
        /// <param name="theAngle_rad">the angle of the arc to the end position in rad</param>
        /// <returns></returns>
        internal override Result MoveArcAbsolute(Point2D theCenterPosition_mm, double theAngle_rad)
        {
            Result aResult;
            Point2D aStartPosition;
            Point2D aCenterPosition;
            Point2D aCorrectedCenter;
            Point2D aReCalcCenter = null;
            CAADataPoint aTempDataPoint = null;
            bool aResultOfReCalcCenter;
            double aTempAngle;

            double aCenterX;
            double aCenterY;
            double aSourceX;
            double aSourceY;

            double aEndX = 0;
            double aEndY = 0;
            double aEndAngle = 0;
            double aArcLength;

            // The expected start position is needed for the large-circle test, the arc end and the
            // arc length.
            aStartPosition = GetExpectedPosition();
            aTempAngle = theAngle_rad;

            if (IsCorrectionActive)
            {
                aCorrectedCenter = new Point2D(theCenterPosition_mm.X, theCenterPosition_mm.Y);
                aResultOfReCalcCenter = false;

                // Centers at least RadiusLimitForCenterCorrection_mm from the start go through
                // reCalcCenterForLargeCircles, which may set a new center, the arc end data point
                // and an adjusted angle. The new center is taken over only when that call succeeds
                // and returns one.
                if ((aStartPosition != null) && (aStartPosition.DistanceTo(theCenterPosition_mm) >= RadiusLimitForCenterCorrection_mm))
                {
                    aResultOfReCalcCenter = base.reCalcCenterForLargeCircles(theCenterPosition_mm, theAngle_rad, aStartPosition, ref aTempDataPoint, ref aReCalcCenter, ref aTempAngle);
                    if ((aReCalcCenter != null) && aResultOfReCalcCenter)
                        aReCalcCenter.CopyValuesTo(ref aCorrectedCenter);
                }

                // Otherwise only the center is corrected through m_Correction and the requested
                // angle is used. A failed correction shows an error, but the arc is still sent.
                if (!aResultOfReCalcCenter)
                {
                    aCenterX = theCenterPosition_mm.X;
                    aCenterY = theCenterPosition_mm.Y;
                    aSourceX = theCenterPosition_mm.X;
                    aSourceY = theCenterPosition_mm.Y;

                    if (!m_Correction.Transform(ref aSourceX, ref aSourceY, ref aCenterX, ref aCenterY))
                    {
                        m_Machine.BaseCommunicationController.ShowError(m_Machine.MainApplicationForm, TranslationController.format("Movement_CenterCorrectionFailed", this, new object[] { theCenterPosition_mm }));
                    }

                    aTempAngle = theAngle_rad;
                    aCorrectedCenter = new Point2D(aCenterX, aCenterY);
                }

                aCenterPosition = new Point2D(aCorrectedCenter.X, aCorrectedCenter.Y);
            }
            else
            {
                aCenterPosition = new Point2D(theCenterPosition_mm.X, theCenterPosition_mm.Y);
            }

            // If the large-circle path gave no data point, calcArcEnd works it out from the
            // center, angle and start. It falls back to CurrentPosition_mm when no expected
            // position exists.
            if (aTempDataPoint == null)
            {
                if (aStartPosition == null)
                    aStartPosition = new Point2D(CurrentPosition_mm.X, CurrentPosition_mm.Y);

                calcArcEnd(aCenterPosition, aTempAngle, aStartPosition, ref aTempDataPoint, ref aEndX, ref aEndY, ref aEndAngle);
            }

            // Only the arc end's X_mm and Y_mm are handed over as target, so points along the arc
            // between start and end are not tested.
            aResult = CheckMovementAllowed(new Point2D(aTempDataPoint.X_mm, aTempDataPoint.Y_mm));
            if (aResult != Result.NoError)
                return aResult;

            m_Machine.BaseTransactionController.SetTransactionIdInMotionIO();

            // The center is mirrored and scaled like a line target, and the angle is negated with
            // the mirrored X. With XMax 600, a center at (150, 20) with +π/2 is sent as (450000,
            // 20000) with -π/2.
            aResult = m_Machine.MotionIO.MoveArcAbsolute((m_Machine.Settings2D.Dimensions.SoftFrame_mm.XMax - aCenterPosition.X) * 1000, aCenterPosition.Y * 1000, -aTempAngle);
            if (aResult != Result.NoError)
                return Result.MoveArcCommandNotAccept;

            // The corrected points list gets the arc end data point when there is one, otherwise
            // the requested and the corrected center.
            if (aTempDataPoint == null)
                addToCorrectedPointsList(theCenterPosition_mm.X, theCenterPosition_mm.Y, aCenterPosition.X, aCenterPosition.Y);
            else
                addToCorrectedPointsList(aTempDataPoint.X_mm, aTempDataPoint.Y_mm, aTempDataPoint.XNew_mm, aTempDataPoint.YNew_mm);

            // In manual mode SynchronizeMachine runs after the command. An error from it is
            // returned, and lifetime is then not counted.
            if (m_Machine.ProcessingMode == ProcessingMode.MANUAL)
            {
                aResult = m_Machine.SynchronizeMachine();
                if (aResult != Result.NoError)
                    return aResult;
            }

            // Lifetime counts the arc length, the angle times the radius from start to the used
            // center, split half to each axis in thousandths. π/2 at radius 20 mm gives 31.42 mm,
            // so 15707 is added on X and on Y after truncation to ulong.
            aArcLength = Math.Abs(theAngle_rad * aStartPosition.DistanceTo(aCenterPosition));
            addLifeTime((ulong)(1000 * (0.5 * aArcLength)), (ulong)(1000 * (0.5 * aArcLength)));

            return Result.NoError;
        }

        /// <summary>
        /// move an arc relative to the previous location
        /// </summary>
        /// <param name="theX_mm">the relative x distance in mm</param>
        /// <param name="theY_mm">the relative y distance in mm</param>
        /// <param name="theAngle_rad">the angle of the arc to the end position in rad</param>
        /// <returns>result of the operation</returns>
        public override Result MoveArcRelative(double theX_mm, double theY_mm, double theAngle_rad)
        {
            Result aResult;
            double aArcLength;

            // Relative arcs skip correction and the working area test; only checkXYMovementAllowed
            // and the cover can refuse them. A refusal from checkXYMovementAllowed is reported as
            // ReadCurrentPositionError.
            if (!checkXYMovementAllowed())
                return Result.ReadCurrentPositionError;

            aResult = m_Machine.BaseCoverController.IsOperatonAllowed(false);
            if (aResult != Result.NoError)
                return aResult;

            m_Machine.BaseTransactionController.SetTransactionIdInMotionIO();

            // The X distance and the angle are negated for the mirrored machine X, as in
            // MoveArcAbsolute, and both distances are scaled to thousandths.
            aResult = m_Machine.MotionIO.MoveArcRelative(-theX_mm * 1000, theY_mm * 1000, -theAngle_rad);
            if (aResult != Result.NoError)
                return Result.MoveArcCommandNotAccept;

            if (m_Machine.ProcessingMode == ProcessingMode.MANUAL)
            {
                aResult = m_Machine.SynchronizeMachine();
                if (aResult != Result.NoError)
                    return aResult;
            }

            // The radius is taken as the length of the relative vector. For (3, 4) and 1 rad the
            // arc is 5 mm, so 2500 is added to each axis.
            aArcLength = Math.Abs(theAngle_rad * new Point2D(theX_mm, theY_mm).DistanceTo(new Point2D(0, 0)));
            addLifeTime((ulong)(1000 * (0.5 * aArcLength)), (ulong)(1000 * (0.5 * aArcLength)));

            return Result.NoError;
        }
        #endregion
    }
}
