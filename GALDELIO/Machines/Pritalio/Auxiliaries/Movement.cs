/*
 * Drives the machine head's X/Y moves: absolute, relative, arc, home, pause, packing and
 * axis-reference moves. Each request is checked against the soft frame, the cover and the pen
 * state, and may be routed through intermediate safe-path points or a Z lift. The target is then
 * mapped through the loaded calibration correction and sent to the motion controller in
 * micrometres. Every corrected target is stored as a raw/corrected pair in a shared, locked list,
 * which GetExpectedPosition uses to map machine readings back to the coordinates that were
 * requested. InitCorrection loads the correction table and optional adjustment table and extracts
 * a calibration key line, which SetCAACalibrationKey rewrites and IsCAACalibrationKeyAllowed
 * compares.
 */
using System;
using System.Collections.Generic;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Machines.Pritalio.StateControlling.Messages;

using GALDELIO.CAAManager;
using GALDELIO.CAAManager.Algorithms;
using GALDELIO.CAAManager.Algorithms.ZeroStretch;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;

using Type = GALDELIO.Core.Client.IContracts.Enumerations.Type;
using System.IO;
using GALDELIO.Machines.Pritalio.SettingsManagement;

using System.Threading;
using Thread = System.Threading.Thread;
using System.Windows.Forms;

using GALDELIO.Core.Utility;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Machines.Pritalio.UI;

namespace GALDELIO.Machines.Pritalio.Auxiliaries
{
	/// <summary>
	/// Per-machine movement state: the active correction, the names of the loaded files, the list
	/// of corrected targets and the cached current position. All hardware, settings and messaging
	/// access goes through the controller passed to the constructor.
	/// </summary>
	public class Movement
	{
		/// <summary>
		/// Minimum distance between the arc start and the arc center for MoveArcAbsolute to try
		/// reCalcCenterForLargeCircles. Closer arcs only get their center transformed.
		/// </summary>
		protected const double RadiusLimitForCenterCorrection_mm = 12.5; // value determined after test

		// must be below 62.5nm, which is 0.001 steps
		private const double DistanceToTreatPointsAsEqual = 0.000009;
		/// <summary>
		/// Prefix of the calibration-key line in a calibration file. InitCorrection and
		/// SetCAACalibrationKey match it case-insensitively, and SetCAACalibrationKey writes it
		/// followed directly by the key.
		/// </summary>
		private const string CalibKeyPrefix = "//CalibKey = ";

		#region instance_fields_and_properties

		/// <summary>
		/// Assigned once in the constructor and dereferenced without null checks in most methods,
		/// so it must not be null.
		/// </summary>
		protected PritalioController m_Pritalio;

		// The Synchronization accesses the starting sequence of elements.
		// but adds elements only - in the end.
		// so we want to have a lock for the synchronized region we access.
		private List<CAADataPoint> m_CorrectedPointsList;

		/// <summary>
		/// Guards adding to, removing from and replacing m_CorrectedPointsList.
		/// ReTransformCurrentPoint and GetExpectedPosition hold it for the whole closest-point
		/// lookup, so the index they get back stays valid until the removal.
		/// </summary>
		private Object m_LockCorrectedPoints = new Object();
        /// <summary>
        /// The pair last matched by ReTransformCurrentPoint. That pair has been removed from the
        /// list, so GetExpectedPosition checks this field first to still map a reading taken at
        /// that position.
        /// </summary>
        private CAADataPoint m_LastUsedCorrectedPoint;

        /// <summary>
        /// Starts null and is created on the first call of GetClosestPointFromRawPoints.
        /// </summary>
        private object m_GetClosestPointFromRawPointsLock;

		/// <summary>
		/// The getter returns the live list without taking the lock, so a caller sees entries as
		/// the movement methods add and remove them. The setter replaces the list under the lock.
		/// </summary>
		public List<CAADataPoint> CorrectedPointsList
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return m_CorrectedPointsList;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				// Taking the lock keeps the replacement from interleaving with an add in
				// addToCorrectedPointsList or a removal in ReTransformCurrentPoint.
				lock (m_LockCorrectedPoints)
				{
					m_CorrectedPointsList = value;
				}
			}
		}

		/// <summary>
		/// True once InitCorrection has stored a builder or the Correction setter assigned one.
		/// Every failing or unloading path of InitCorrection sets m_Correction back to null.
		/// </summary>
		public bool IsCorrectionActive
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return m_Correction != null;
			}
		}

		/// <summary>
		/// Holds the correction file name as it was passed in, before path information is added.
		/// InitCorrection compares against it to decide whether a reload can be skipped.
		/// </summary>
		public string LastLoadedCorrectionFile
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return m_LastLoadedCorrectionFile; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { m_LastLoadedCorrectionFile = value; }
		}

		/// <summary>
		/// Empty when no correction is loaded, so the first InitCorrection call with an empty name
		/// only resets state.
		/// </summary>
		private string m_LastLoadedCorrectionFile;
		/// <summary>
		/// Name of the adjustment table used in the last successful load. It takes part in the
		/// reload-skip test in InitCorrection.
		/// </summary>
		private string m_LastLoadedAdjustedCorrectionFile;

		
		/// <summary>
		/// Assigning through this property replaces the active correction without updating the
		/// file-name bookkeeping or the calibration state in the settings.
		/// </summary>
		public CAATransformationBuilder Correction
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return m_Correction; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { m_Correction = value; }
		}
		

		/// <summary>
		/// Null means no correction: isPointToBeCorrected returns false and targets are sent
		/// unchanged.
		/// </summary>
		private CAATransformationBuilder m_Correction;

		#endregion

		#region constructor

		/// <summary>
		/// Starts with no correction, no corrected points and no cached position.
		/// CurrentPosition_mm stays null until UpdateCurrentPosition or a caller sets it.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Movement(PritalioController thePritalio)
		{
			m_Pritalio = thePritalio;
			m_LastLoadedAdjustedCorrectionFile = string.Empty;

			m_Correction = null;
			m_LastLoadedCorrectionFile = string.Empty;
			m_CorrectedPointsList = null;

			m_CurrentPosition_mm = null;
			m_LastUsedCorrectedPoint = null;
		}

		#endregion

		/// <summary>
        /// Starts an absolute move in x/y direction for the current toollength
        /// MoveZAbs has to be called if a new toollength is used.
        /// <note>After sending the movement request to the machine,
        /// the function waits until all movements are finished when in normal processing mode.</note>
        /// </summary>
        /// <param name="theX_mm">x coordinate in mm</param>
        /// <param name="theY_mm">y coordinate in mm</param>
        /// <param name="theCheckForSafePath">if true it will be checked if the move ends in the same environment as the start. if not a safe path will be created</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal Result MoveAbs(double theX_mm, double theY_mm, bool theCheckForSafePath)
		{
			// Runs in this order: soft-frame check, cover and pen check, safe path or Z safety
			// lift, transaction id, transform and send, then the optional wait. Any non-OK step
			// returns at once, and the moves made before it are not undone.
			Result lResult;
            bool   lIsSafePath = false;

			#region check move request - within soft frame

			// check if asking for coordinates outside of soft frame
			if (this.m_Pritalio.PritalioSettings != null && this.m_Pritalio.PritalioSettings.SoftFrame_mm != null)
			{
				// With a soft frame configured, the target must lie inside it. Otherwise an
				// out-of-soft-frame event is raised and MOTFN_SOFTFRAME is returned before
				// anything moves.
				if (!(this.m_Pritalio.PritalioSettings.SoftFrame_mm.IsInside(theX_mm, theY_mm)))
				{
					m_Pritalio.EventsAndMessages.ExecuteMessageNeeded(this, MessageEventType.MovementOutOfSoftFrame, Type.InfoType.INFO_EVENTERROR);
					return Result.MOTFN_SOFTFRAME;
				}
                else if(m_Pritalio.ActiveOperations.Contains(ActiveOperation.StencilBoardForAdjustment))
                {
                    // During a stencil-board adjustment the allowed frame is a copy of the soft
                    // frame with YMax lowered by 40 mm; the copy keeps the settings unchanged. For
                    // example, with YMax 400 a target at Y 380 is rejected.
                    Rect3D cleavingRect = m_Pritalio.PritalioSettings.SoftFrame_mm.DeepCopy3D();
                    cleavingRect.YMax -= 40.0;
                    if (!(cleavingRect.IsInside(theX_mm, theY_mm)))
                    {
                        m_Pritalio.EventsAndMessages.ExecuteMessageNeeded(this, MessageEventType.MovementOutOfSoftFrame, Type.InfoType.INFO_EVENTERROR);
                        return Result.MOTFN_SOFTFRAME;
                    }
                }
			}
			else
			{
				// Without soft-frame settings, only negative coordinates are rejected.
				if ((theX_mm < 0.0) || (theY_mm < 0.0))
				{
					m_Pritalio.EventsAndMessages.ExecuteMessageNeeded(this, MessageEventType.MovementOutOfSoftFrame, Type.InfoType.INFO_EVENTERROR);
					return Result.MOTFN_SOFTFRAME;
				}
			}
			#endregion

			// cover open?
			lResult = CheckMovementAllowed(theX_mm, theY_mm);
			if (lResult != Result.MOTFN_OK)
				return lResult;

            // for later use
            uint lInternalTransActionID = m_Pritalio.Transactions.GetTransactionIdForLaterUse();

            #region safe path handling

            // A safe path is tried when the caller asks for it and also whenever the dispenser is
            // in dispense mode. createAndMoveSafePath already drives the intermediate points, and
            // its out flag tells the next block to skip the working-area Z lift.
            if (theCheckForSafePath || m_Pritalio.Dispenser.IsInDispenseMode)
			{				
				lResult = createAndMoveSafePath(theX_mm, theY_mm, out lIsSafePath);
				if (lResult != Result.MOTFN_OK)
					return lResult;
			}
			
			// Do Z-Movement save?
			if (!lIsSafePath)
			{
				// Z-Axis not moveable (Z-RA-PS2 always moveable)
				if (m_Pritalio.ZAxis.IsMoveableAxis)
				{
					// Runs only when no safe path was driven and the Z axis can move. It raises Z
					// when the move crosses the working-area border.
					lResult = (makeSafetyMovementWorkingArea(theX_mm, theY_mm));
					if (lResult != Result.MOTFN_OK)
						return lResult;
				}
			}
            #endregion

            // for last movement
            m_Pritalio.Transactions.CurrentTransactionId = lInternalTransActionID;
            // Sets the id fetched before the intermediate safe-path and Z moves as current and
            // pushes it to the motion controller, so the final target move is sent under that id.
            m_Pritalio.Transactions.SetTransactionIdInMotionIO();

            #region Calculate correction coordinates and move to the machine

            // Filled by transformCoordinatesAndSendToMachine but not read afterwards in this
            // method.
            string lX_Y_Message;

            // Applies the correction when one is active and sends the line move in micrometres.
            lResult = transformCoordinatesAndSendToMachine(theX_mm, theY_mm, out lX_Y_Message);

			#endregion

			// Only in NORMAL processing mode does the method block until the motion controller
			// reports completion. In other modes it returns right after sending, so the move may
			// still be running.
			if (lResult != Result.MOTFN_OK)
				return lResult;

			#region wait for end of movement when in normal processing

			// when in normal processing mode - wait for end of movement
			if (m_Pritalio.ProcessingMode == EnumProcessingMode.NORMAL)
				if (m_Pritalio.MotionIO.WaitExecutionFinished(Int32.MaxValue) < 0) return Result.MOTFN_MOVEEXECCMD;
			#endregion

			return Result.MOTFN_OK;
		}

        /// <summary>
        /// Returns the cover result first. If the pen is expected OPENED, drilling tools and
        /// dispense mode are refused with PEN_ERROR. For other tools, the current expected position
        /// and the target must both lie inside the working area, or TOOLNA_UNSAFE_MOVEMENT is
        /// returned. A null pen skips all pen rules. MoveAbs passes its target here and
        /// MoveArcAbsolute passes the arc end.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Result CheckMovementAllowed(double theX_mm, double theY_mm)
        {
            Result lResult = m_Pritalio.Cover.IsOperatonAllowed(false);
            if (lResult != Result.MOTFN_OK)
                return lResult;

            if (this.m_Pritalio.Pen != null)
            {
                if (this.m_Pritalio.Pen.ExpectedState == State.PenState.OPENED)
                {
                    if (this.m_Pritalio.Pen.CurrentToolType == PritalioToolType.DRILLING || this.m_Pritalio.Pen.CurrentToolType == PritalioToolType.REFHOLEDRILLING || this.m_Pritalio.Dispenser.IsInDispenseMode)
                    {
                        return Result.PEN_ERROR;
                    }
                    else
                    {
                        Point2D aX_Y_ExpectedPosition_mm = this.GetExpectedPosition();
                        // The working-area test runs only when the working area and the expected
                        // position pass AreAllValuesPositive. A fallback position of (-1,-1) from
                        // GetExpectedPosition therefore skips the test and the move is allowed.
                        if (this.m_Pritalio != null && this.m_Pritalio.PritalioSettings != null && this.m_Pritalio.PritalioSettings.WorkingArea_mm != null &&
                            this.m_Pritalio.PritalioSettings.WorkingArea_mm.AreAllValuesPositive() &&
                            aX_Y_ExpectedPosition_mm.AreAllValuesPositive(true))
                        {
                            if (!this.m_Pritalio.PritalioSettings.WorkingArea_mm.IsInside(aX_Y_ExpectedPosition_mm) || !this.m_Pritalio.PritalioSettings.WorkingArea_mm.IsInside(theX_mm, theY_mm))
                            {
                                return Result.TOOLNA_UNSAFE_MOVEMENT;
                            }
                        }
                    }
                }
            }
            return Result.MOTFN_OK;
        }

        /// <summary>
        /// Does nothing unless the Z axis is a full axis. ToolExchange decides whether Z has to be
        /// raised for this start/target pair. Z is only raised here, never lowered again.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Result makeSafetyMovementWorkingArea(double theX_mm, double theY_mm)
        {
            if (!this.m_Pritalio.ZAxis.IsFullAxis)
                return Result.MOTFN_OK;

            Result lResult;

            Point2D aX_Y_ExpectedPosition_mm = m_Pritalio.Movement.GetExpectedPosition();

            bool isZCoordinateToBeRaised;
            lResult = this.m_Pritalio.ToolController.ToolExchange.CheckSafetyMovementWorkingArea(aX_Y_ExpectedPosition_mm,
                                                                                                 new Point2D(theX_mm, theY_mm),
                                                                                                 out isZCoordinateToBeRaised);
            // A failing check result is returned as is. When no raise is needed, the OK result is
            // returned unchanged.
            if (lResult != Result.MOTFN_OK || !isZCoordinateToBeRaised)
                return lResult;

            #region if Z coordinate near by reference field raise Z axis

            // Z is raised only when exactly one of start and target lies inside the working area.
            // For example, start inside and target outside raises Z, while both inside or both
            // outside leaves Z as it is.
            if (this.m_Pritalio.PritalioSettings.WorkingArea_mm.AreAllValuesPositive() &&
                ((this.m_Pritalio.PritalioSettings.WorkingArea_mm.IsInside(aX_Y_ExpectedPosition_mm) &&
                  !this.m_Pritalio.PritalioSettings.WorkingArea_mm.IsInside(theX_mm, theY_mm)) ||
                 (!this.m_Pritalio.PritalioSettings.WorkingArea_mm.IsInside(aX_Y_ExpectedPosition_mm) &&
                   this.m_Pritalio.PritalioSettings.WorkingArea_mm.IsInside(theX_mm, theY_mm)))
                )
            {
                // An opened pen is set to BLOCKED before Z is raised to 0.
                if (this.m_Pritalio.Pen.ExpectedState == State.PenState.OPENED)
                    this.m_Pritalio.Pen.SetPenState(State.PenState.BLOCKED);

                // raise Z-Axis
                lResult = this.m_Pritalio.ZAxis.MoveAbsZ(0.0);
                if (lResult != Result.MOTFN_OK)
                    return lResult;
            }
            #endregion

            return Result.MOTFN_OK;
        }

        /// <summary>
        /// Builds intermediate points with the dispenser rules or the tool-exchange rules. If
        /// points are needed, it raises Z to 0, drives the points, then returns Z to its previous
        /// depth. isSafePathDone becomes true only after the points were sent, which is what
        /// MoveAbs uses to skip its own Z lift.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Result createAndMoveSafePath(double theX_mm, double theY_mm, out bool isSafePathDone)
		{ 
            isSafePathDone = false;

            // With a Glasmaster operation active, no path is built and isSafePathDone stays false,
            // so MoveAbs may still apply the working-area Z lift.
            if (m_Pritalio.ActiveOperations.Contains(ActiveOperation.Glasmaster))
                return Result.MOTFN_OK; // no safe path since we don't cut

			Result lResult;
			List<Point2D> aPointList = new List<Point2D>();
			bool          isSafePathNeeded;

            // Dispense mode takes precedence over the tool-exchange path.
            if (m_Pritalio.Dispenser.IsInDispenseMode)
            {
                lResult = createSafePathDispenser(theX_mm, theY_mm, aPointList, out isSafePathNeeded);
                if (lResult != Result.MOTFN_OK)
                    return lResult;
            }
            else if (this.m_Pritalio != null && m_Pritalio.ToolController != null && m_Pritalio.ToolController.ToolExchange != null)
            {
                // The tool-exchange path needs a known start. A negative coordinate, such as the
                // (-1,-1) fallback, means no safe path.
                Point2D aX_Y_ExpectedPosition_mm = GetExpectedPosition();
                if (aX_Y_ExpectedPosition_mm.X >= 0 && aX_Y_ExpectedPosition_mm.Y >= 0)
                {
                    lResult = m_Pritalio.ToolController.ToolExchange.createSafePath(aX_Y_ExpectedPosition_mm,
                                                                                    new Point2D(theX_mm, theY_mm),
                                                                                    ref aPointList, out isSafePathNeeded);
                    if (lResult != Result.MOTFN_OK)
                        return lResult;
                }
                else // expected position not initialized
                    isSafePathNeeded = false;
            }
            else
                isSafePathNeeded = false;

			// The path is driven only when a path is needed and at least one point exists.
			if (isSafePathNeeded && aPointList != null && aPointList.Count > 0)
			{
				String lMessageString = "Safe Path Calculated: ";
				for (int loopCount = 0 ; loopCount < aPointList.Count ; loopCount++)
				{
					lMessageString += aPointList[loopCount].ToString() + ";";
				}

				double lZ_mm = 0;
				// A positive Z is lifted to 0 before the path and restored afterwards. Zero needs
				// no lift. A negative value is treated as an unknown Z and returns PEN_ERROR
				// before anything moves.
				lZ_mm = this.m_Pritalio.ZAxis.ExpectedZPosition_mm;
				if (lZ_mm > 0.0)
				{
					lResult = this.m_Pritalio.ZAxis.MoveAbsZ(0.0);
					if (lResult != Result.MOTFN_OK)
						return lResult;
				}
				else if (lZ_mm < 0.0)
				{
					// Z could not be checked!
					return Result.PEN_ERROR;
				}

                // MovePath sends each point without its own soft-frame or cover check and without
                // waiting.
                lResult = this.MovePath(aPointList);
				if (lResult != Result.MOTFN_OK)
					return lResult;

                // Set before Z is lowered again, so a failure while lowering still reports that
                // the path itself was driven.
                isSafePathDone = true;
				// Restores the depth read before the path, for example back to 2.5 mm after
				// travelling at 0.
				if (lZ_mm > 0.0)
				{
					lResult = this.m_Pritalio.ZAxis.MoveAbsZ(lZ_mm);
					if (lResult != Result.MOTFN_OK)
						return lResult;
				}
			}
            return Result.MOTFN_OK;
        }

		/// <summary>   
		/// adds path-points to aPointList if necessary to avoid crossing the working area when the machine
        /// is used for dispensing
		/// </summary>
		/// <param name="theX_mm">target coord x</param>
		/// <param name="theY_mm">target coord y</param>
		/// <param name="aPointList">empty list to decide if path further to be checked (for dispenser -> empty list - otherwise safe path for drilling needed)</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private Result createSafePathDispenser(double theX_mm, double theY_mm, List<Point2D> aPointList, out bool isSafePathNeeded) 
        {
            // The previous position is the head's expected position. Both it and the target must
            // be valid dispenser positions, or PEN_ERROR is returned with no path. A path is
            // needed when exactly one of the two lies close to the pause position.
            Point3D previousPosition;
            Result lResult = this.m_Pritalio.Head.GetHeadPosition(HeadTypes.MillDrill,  // head does not matter
                                                                  CurrentPosition.Expected, 
                                                                  out previousPosition);
            if (lResult != Result.MOTFN_OK)
            {
                isSafePathNeeded = false;
                return lResult;
            }

            if (!IsValidPositionForDispenser(theX_mm, theY_mm) || !IsValidPositionForDispenser(previousPosition.X, previousPosition.Y))
            {
                isSafePathNeeded = false;
                return Result.PEN_ERROR;
            }

            // ok so we are no closer than 1.4 mm to the pause position

            bool isCurrentNearby = Point2D.DistanceSqr(new Point2D(this.m_Pritalio.PritalioSettings.PausePosition_mm),
                                                       new Point2D(theX_mm, theY_mm)) <= 2.0;
            // Close means a squared distance of at most 2.0 mm², the same test
            // IsValidPositionForDispenser uses for the pause position.
            bool wasPreviouslyNearby = Point2D.DistanceSqr(new Point2D(this.m_Pritalio.PritalioSettings.PausePosition_mm),
                                                           new Point2D(previousPosition)) <= 2.0;
            // Exclusive or. Leaving the pause position (squared distance 0.5) for a target in the
            // working area (squared distance 10000) needs a path, while moving between two points
            // both near the pause position does not.
            isSafePathNeeded = isCurrentNearby ^ wasPreviouslyNearby;

            if (isSafePathNeeded)
            {
                // Both corners share the soft frame's XMax, so the head travels at that X between
                // the working area's YMax and the soft frame's YMax. Entering the working area
                // visits the soft-frame corner first; leaving it visits the working-area corner
                // first. MoveAbs then makes the final move to the target.
                Point2D rB_Corner = new Point2D(this.m_Pritalio.PritalioSettings.SoftFrame_mm.XMax, this.m_Pritalio.PritalioSettings.WorkingArea_mm.YMax);
                Point2D oneOverUs = new Point2D(this.m_Pritalio.PritalioSettings.SoftFrame_mm.XMax, this.m_Pritalio.PritalioSettings.SoftFrame_mm.YMax);

                if (this.m_Pritalio.PritalioSettings.WorkingArea_mm.IsInside(theX_mm, theY_mm))
                {
                    aPointList.Add(oneOverUs);
                    aPointList.Add(rB_Corner);
                }
                else
                {
                    aPointList.Add(rB_Corner);
                    aPointList.Add(oneOverUs);
                }
            }

            return Result.MOTFN_OK;
        }


        /// <summary>
        /// checks if given coordinates are inside the working area or near the pause
        /// or manual tool exchange position
        /// </summary>
        /// <param name="theX_mm">x coordinate</param>
        /// <param name="theY_mm">y coordinate</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal bool IsValidPositionForDispenser(double theX_mm, double theY_mm)
		{
			if (m_Pritalio.PritalioSettings.WorkingArea_mm.IsInside(theX_mm, theY_mm)
                || Point2D.DistanceSqr(new Point2D(this.m_Pritalio.PritalioSettings.PausePosition_mm), 
                                       new Point2D(theX_mm, theY_mm)) <= 2.0 
                || Point2D.DistanceSqr(new Point2D(this.m_Pritalio.PritalioSettings.ToolExchangeManualPosition_mm), 
                                       new Point2D(theX_mm, theY_mm)) <= 2.0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Sends the points in list order as separate line moves, each through the correction. The
		/// first failure stops the loop and is reported as MOTFN_MOVEEXECCMD whatever the
		/// underlying result was. An empty list returns MOTFN_OK without sending anything.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Result MovePath(List<Point2D> aPointList)
		{
			for (int i = 0; i < aPointList.Count; i++)
			{
				string lMessage;
				var lResultNext = transformCoordinatesAndSendToMachine(aPointList[i].X, aPointList[i].Y, out lMessage);
				if (lResultNext != Result.MOTFN_OK)
					return Result.MOTFN_MOVEEXECCMD;
			}
			return Result.MOTFN_OK;
		}

		/// <summary>   
		/// Determines if a calibration (correction) should be applied or not and transforms
		/// </summary>
		/// <param name="theX_mm">Target-X (=new X)</param>
		/// <param name="theY_mm">Target-Y (=new Y)</param>
		/// <param name="aMessageString">contains additional information used on the error-output </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private Result transformCoordinatesAndSendToMachine(double theX_mm, double theY_mm, out String aMessageString)
		{
			// Picks corrected or raw coordinates, clamps a corrected target back into the soft
			// frame, records the raw/corrected pair, sends the line move in micrometres and adds
			// the travel to the lifetime counters. This is the only place where line moves reach
			// the motion controller.
			double theCorrectedXCoord_mm;
			double theCorrectedYCoord_mm;

			// Correction applies only when a correction is loaded and the target is in the working
			// area, or when a fiducial-reading or Glasmaster operation is active.
			if (isPointToBeCorrected(new Point2D(theX_mm, theY_mm)))
			{
				// Correction active, Transform
				var lGridX = theX_mm;
				var lGridY = theY_mm;
				var lInputX = theX_mm;
				var lInputY = theY_mm;
				// Both pairs start at the requested target, and the corrected coordinates come
				// back in lInputX/lInputY. A failed transform only shows an error, and execution
				// continues with the values left in lInputX/lInputY.
				var lTransformOk = m_Correction.Transform(ref lGridX, ref lGridY, ref lInputX, ref lInputY);
				if (!lTransformOk)
                {
					m_Pritalio.EventsAndMessages.ShowError(m_Pritalio.InvokableForm,
																String.Format(TranslationController.tr("MSG_CORR_{0}_FAILED", this),
																			  new Point2D(theX_mm, theY_mm)));
                }

                #region DST-Correction
                // If the requested target lies inside the soft frame but the corrected one does
                // not, each axis that left the frame is set to the edge nearest the requested
                // coordinate. For example, with X from 0 to 500, a request of 499.98 corrected to
                // 500.02 is sent as 500.
                if (this.m_Pritalio.PritalioSettings.SoftFrame_mm.IsInside(theX_mm, theY_mm))
                {
                    if (!this.m_Pritalio.PritalioSettings.SoftFrame_mm.IsInside(lInputX, lInputY))
                    {
                        if (lInputX < this.m_Pritalio.PritalioSettings.SoftFrame_mm.XMin || lInputX > this.m_Pritalio.PritalioSettings.SoftFrame_mm.XMax)
                        {
                            if (Math.Abs(theX_mm - this.m_Pritalio.PritalioSettings.SoftFrame_mm.XMin) < Math.Abs(theX_mm - this.m_Pritalio.PritalioSettings.SoftFrame_mm.XMax))
                            {
                                lInputX = this.m_Pritalio.PritalioSettings.SoftFrame_mm.XMin;
                            }
                            else
                            {
                                lInputX = this.m_Pritalio.PritalioSettings.SoftFrame_mm.XMax;
                            }
                        }
                        if (lInputY < this.m_Pritalio.PritalioSettings.SoftFrame_mm.YMin || lInputY > this.m_Pritalio.PritalioSettings.SoftFrame_mm.YMax)
                        {
                            if (Math.Abs(theY_mm - this.m_Pritalio.PritalioSettings.SoftFrame_mm.YMin) < Math.Abs(theY_mm - this.m_Pritalio.PritalioSettings.SoftFrame_mm.YMax))
                            {
                                lInputY = this.m_Pritalio.PritalioSettings.SoftFrame_mm.YMin;
                            }
                            else
                            {
                                lInputY = this.m_Pritalio.PritalioSettings.SoftFrame_mm.YMax;
                            }

                        }
                    }
                }
                #endregion

				// store the read (corrected) points 
				addToCorrectedPointsList(theX_mm, theY_mm, lInputX, lInputY);

				aMessageString = String.Format("Correction! Transformed: {0}/{1} to {2}/{3}.", theX_mm, theY_mm, lInputX, lInputY);

				// These clamped values are the ones sent and the ones stored in the
				// corrected-points list. GetExpectedPosition can therefore match a later machine
				// reading at this spot back to the requested target.
				theCorrectedXCoord_mm = lInputX;
				theCorrectedYCoord_mm = lInputY;
			}
			else
			{
				// Correction not active
				aMessageString = "No Correction active!";
				// Without correction, the requested coordinates are sent unchanged and no pair is
				// stored.
				theCorrectedXCoord_mm = theX_mm;
				theCorrectedYCoord_mm = theY_mm;
			}

			#region sending something to the machine?

            // sending
            Point2D lExpectedPosition = new Point2D();
            // The position before the move is read only for the lifetime counters. If the read
            // fails, the counters are not updated.
            Result lExpectedResult = this.ReadPositionFromMachine(ref lExpectedPosition);

            // The motion controller takes micrometres, so a target of 12.345 mm is sent as 12345.
            int aMoveResult = m_Pritalio.MotionIO.MoveLineAbsolute(theCorrectedXCoord_mm * 1000, theCorrectedYCoord_mm * 1000);
			if (aMoveResult < 0)
			{
				aMessageString = String.Format("Movement failed! X/Y {0}/{1}; ", theCorrectedXCoord_mm, theCorrectedYCoord_mm) + aMessageString;
				return Result.MOTFN_MOVEEXECCMD;
			}
			else
			{
				aMessageString = String.Format(" MoveAbs: Succesfully Moved to X/Y {0}/{1}; ", theCorrectedXCoord_mm, theCorrectedYCoord_mm) + aMessageString;
			}

            // Update Life time Data
            if (lExpectedResult == Result.MOTFN_OK)
            {
                if (lExpectedPosition.AreAllValuesPositive(true) && this.m_Pritalio.PritalioSettings.LifeTimeData != null)
                {
                    // Adds the absolute per-axis difference between the reading before the move
                    // and the sent target, in micrometres and truncated to an integer. For
                    // example, X from 10.0 to 25.5 adds 15500. The counters grow once the command
                    // is accepted, without waiting for completion.
                    this.m_Pritalio.PritalioSettings.LifeTimeData.TotalDistanceX_um += (ulong)(1000 * Math.Abs(lExpectedPosition.X - theCorrectedXCoord_mm));
                    this.m_Pritalio.PritalioSettings.LifeTimeData.TotalDistanceY_um += (ulong)(1000 * Math.Abs(lExpectedPosition.Y - theCorrectedYCoord_mm));
                }
            }
			#endregion

			return Result.MOTFN_OK;
		}

        /// <summary>
        /// determines if a point should be corrected { isPointToBeCorrected }
        /// </summary>
        /// <param name="thePoint2D">target position</param>
        /// <returns>if true we should correct</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool isPointToBeCorrected(Point2D thePoint2D)
        {
            // is an adjustment active?
            if (!IsCorrectionActive)
                return false;

            // if we do not have a working area, we correct always
            if ((m_Pritalio.PritalioSettings.WorkingArea_mm == null) || m_Pritalio.PritalioSettings.WorkingArea_mm.IsInside(thePoint2D))
                return true;

            // Outside the working area, a target is corrected only during fiducial reading or a
            // Glasmaster operation. Any other target outside the working area is sent uncorrected.
            if (m_Pritalio.ActiveOperations.Contains(ActiveOperation.ReadFiducials) || m_Pritalio.ActiveOperations.Contains(ActiveOperation.Glasmaster))
                return true;

            return false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void addToCorrectedPointsList(double theX_mm, double theY_mm, double theCorrectedX_mm, double theCorrectedY_mm)
		{
            // X_mm/Y_mm hold the requested target and XNew_mm/YNew_mm the coordinates actually
            // sent.
            CAADataPoint lNewPoint = new CAADataPoint();
            lNewPoint.X_mm      = theX_mm;
            lNewPoint.Y_mm      = theY_mm;
            lNewPoint.XNew_mm   = theCorrectedX_mm;
            lNewPoint.YNew_mm   = theCorrectedY_mm;

            // The list is created on first use with room for 5 entries. Entries leave it only when
            // ReTransformCurrentPoint matches one, or when the whole list is replaced through
            // CorrectedPointsList.
            lock (m_LockCorrectedPoints)
            {
                if (m_CorrectedPointsList == null)
                {
                    m_CorrectedPointsList = new List<CAADataPoint>(5);
                }

                m_CorrectedPointsList.Add(lNewPoint);
            }
		}

        /// <summary>   
        /// Starts a relative move in dx, dy direction for the current toollength
        /// MoveZAbs has to be called if a new toollength is used
        /// </summary>
        /// <param name="theStep_mm">Distance to move</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Result MoveRel(Point2D theStep_mm)
        {
            // Forwards to the overload that decides the safe-path check from the loaded tool.
            return MoveRel(theStep_mm.X, theStep_mm.Y);
        }

        /// <summary>   
        /// Starts a relative move in dx, dy direction for the current toollength
        /// MoveZAbs has to be called if a new toollength is used
        /// </summary>
        /// <param name="theStep_mm">Distance to move</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Result MoveRel(Point2D theStep_mm, bool theCheckForSafePath)
        {
            // Forwards with the caller's safe-path choice.
            return MoveRel(theStep_mm.X, theStep_mm.Y, theCheckForSafePath);
        }

		/// <summary>   
		/// Starts a relative move in dx, dy direction for the current toollength
		/// MoveZAbs has to be called if a new toollength is used
		/// </summary>
		/// <param name="theX_mm">x distance</param>
		/// <param name="theY_mm">y distance</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Result MoveRel(double theX_mm, double theY_mm)
		{
			// The safe-path check is enabled whenever any tool other than NONE is loaded. A null
			// pen means no check.
			if (this.m_Pritalio.Pen != null && this.m_Pritalio.Pen.CurrentToolType != PritalioToolType.NONE)
			{
				return MoveRel(theX_mm, theY_mm, true);
			}
			return MoveRel(theX_mm, theY_mm, false);
		}

        /// <summary>   
		/// Starts a relative move in dx, dy direction for the current toollength
		/// MoveZAbs has to be called if a new toollength is used
		/// </summary>
		/// <param name="theX_mm">x distance</param>
		/// <param name="theY_mm">y distance</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Result MoveRel(double theX_mm, double theY_mm, bool theCheckForSafePath)
        {
            // The same opened-pen rule as CheckMovementAllowed, applied before the target is
            // derived.
            if (this.m_Pritalio.Pen != null && this.m_Pritalio.Pen.ExpectedState == State.PenState.OPENED)
            {
                if (this.m_Pritalio.Pen.CurrentToolType == PritalioToolType.DRILLING || this.m_Pritalio.Pen.CurrentToolType == PritalioToolType.REFHOLEDRILLING || this.m_Pritalio.Dispenser.IsInDispenseMode)
                {
                    return Result.PEN_ERROR;
                }
            }
            
            // The step is added to the expected position, which is in requested (uncorrected)
            // coordinates when a correction match is found.
            Point2D lPosition = GetExpectedPosition();
			// is it an error to render the position
			if (lPosition.X < 0.0 && lPosition.Y < 0.0)
            {
				// Refused only when both coordinates are negative, which is the case for the
				// (-1,-1) fallback of GetExpectedPosition.
				return Result.PEN_ERROR;
            }

			// Example: expected (100, 50) plus a step of (2, -3) gives the absolute target (102,
			// 47).
			lPosition += new Point2D(theX_mm, theY_mm);

			// The summed target is checked here so an out-of-frame step is reported before MoveAbs
			// runs its own checks.
			if (this.m_Pritalio.PritalioSettings != null && this.m_Pritalio.PritalioSettings.SoftFrame_mm != null)
            {
				if (!this.m_Pritalio.PritalioSettings.SoftFrame_mm.IsInside(lPosition.X, lPosition.Y))
                {
					m_Pritalio.EventsAndMessages.ExecuteMessageNeeded(this, MessageEventType.MovementOutOfSoftFrame, Type.InfoType.INFO_EVENTERROR);
					return Result.MOTFN_SOFTFRAME;
                }
            }
			else
            {
				if ((lPosition.X < 0.0) || (lPosition.Y < 0.0))
                {
					m_Pritalio.EventsAndMessages.ExecuteMessageNeeded(this, MessageEventType.MovementOutOfSoftFrame, Type.InfoType.INFO_EVENTERROR);
					return Result.MOTFN_SOFTFRAME;
                }
            }

			// From here on the relative move is handled like any absolute move, including
			// correction and the wait.
			return MoveAbs(lPosition.X, lPosition.Y, theCheckForSafePath);
   		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal Result MoveAbs(Point2D thePosition)
		{
			// Goes through the two-argument overload, so the safe-path check follows the loaded
			// tool.
			return MoveAbs(thePosition.X, thePosition.Y);
		}

		/// <summary>   
		/// Starts an absolute move in x/y direction for the current toollength
		/// MoveZAbs has to be called if a new toollength is used
		/// </summary>
		/// <param name="theX_mm">x coordinate in mm</param>
		/// <param name="theY_mm">y coordinate in mm</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal Result MoveAbs(double theX_mm, double theY_mm)
		{
			// Any loaded tool other than NONE enables the safe-path check. A null pen or no tool
			// disables it.
			if (this.m_Pritalio.Pen != null && this.m_Pritalio.Pen.CurrentToolType != PritalioToolType.NONE)
			{
				return MoveAbs(theX_mm, theY_mm, true);
			}
			return MoveAbs(theX_mm, theY_mm, false);
		}



		/// <summary>   
		/// sends command to machine to move axis to it's reference position
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Result MoveAxisToReference(Axis theAxis)
		{
			// Referencing is refused for an opened pen with a drilling tool or in dispense mode,
			// like every other move.
			if (this.m_Pritalio.Pen != null && this.m_Pritalio.Pen.ExpectedState == State.PenState.OPENED)
			{
				if (this.m_Pritalio.Pen.CurrentToolType == PritalioToolType.DRILLING || this.m_Pritalio.Pen.CurrentToolType == PritalioToolType.REFHOLEDRILLING || this.m_Pritalio.Dispenser.IsInDispenseMode)
				{
					return Result.PEN_ERROR;
				}
			}

            Result lResult = this.m_Pritalio.Cover.IsOperatonAllowed(false);
			if (lResult != Result.MOTFN_OK)
				return lResult;

			// Without a motion controller, MOTFN_SOFTFRAME is returned and nothing moves.
			if (this.m_Pritalio.MotionIO != null)
			{
				// Both the reference command and the wait must return a non-negative value. Unlike
				// the line moves, this waits in every processing mode, with an effectively
				// unlimited timeout.
				if((this.m_Pritalio.MotionIO.MoveAxisToReference((short)theAxis) >= 0) && 
					(this.m_Pritalio.MotionIO.WaitExecutionFinished(Int32.MaxValue) >= 0))
					return Result.MOTFN_OK;
				return Result.MOTFN_MOVEEXECCMD;
			}

			return Result.MOTFN_SOFTFRAME;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal Result MoveArcAbsolute(double theX_mm, double theY_mm, double theAngle_rad)
		{
			// Wraps the coordinates in a point and uses the Point2D overload.
			return MoveArcAbsolute(new Point2D(theX_mm, theY_mm), theAngle_rad);
		}

        /// <summary> 
        /// changes center to fit data if angle >= 2 * pi
        /// (for details look at Documentation/PosControlling/PosControlling_Concept_v1-0.doc
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool reCalcCenterForLargeCircles(Point2D theCenter_mm, double theAngle_rad, 
                                                 Point2D theStartPoint_mm, out CAADataPoint anEndOfMovementPoint, 
                                                 out Point2D theCorrectedCenter_mm, out double theAngleToSend_rad)
        {
            // Picks three points on the uncorrected arc: the start, a middle point and an end or
            // mid-end point. It transforms them through the correction, fits a circle through the
            // corrected points and returns that circle's center. It also returns an angle adjusted
            // so the machine's arc fits the corrected points. The result is true only when the fit
            // produced a center. anEndOfMovementPoint carries the raw end and, after the
            // transform, its corrected coordinates.
            theCorrectedCenter_mm = new Point2D();
            // With no center, nothing is computed: the end stays null, the angle 0 and the
            // corrected center a default point.
            if (theCenter_mm == null)
            {
                anEndOfMovementPoint = null;
                theAngleToSend_rad = 0.0;
                return false;
            }

			var correctionStarted = false;

            double lArcRadius;
            double lStartPointAngle_rad;
            double lEndPointAngle_rad;
            calcArcEnd(theCenter_mm, theAngle_rad, theStartPoint_mm, out anEndOfMovementPoint, 
                       out lArcRadius, out lStartPointAngle_rad, out lEndPointAngle_rad);

            CAADataPoint lArcMidEndPoint;
            CAADataPoint lArcMidPoint;
            double lArcMiddlePointAngle_rad;

			// At 2π or more, the start and end nearly coincide, so a middle angle is taken from
			// half their absolute difference, adding 2π first when the difference is below π. For
			// example, start angle 0 and sweep 2π give a difference of 2π, halved to π, the point
			// opposite the start.
			if (theAngle_rad >= 2 * Math.PI)
            {
                lArcMiddlePointAngle_rad = Math.Abs(lStartPointAngle_rad - lEndPointAngle_rad);
                if (lArcMiddlePointAngle_rad < Math.PI)
                    lArcMiddlePointAngle_rad += 2 * Math.PI;
                lArcMiddlePointAngle_rad *= 0.5;

                // When the end is within 0.001 mm of the start, as after a full turn, the third
                // point is placed at the mean of the middle and start angles. For start 0 and
                // middle π that is π/2. Otherwise the computed end itself is used.
                if (theStartPoint_mm.DistanceTo(new Point2D(anEndOfMovementPoint.X_mm, anEndOfMovementPoint.Y_mm)) < 0.001)
                {
                    double lMidAngle_rad = 0.5 * (lArcMiddlePointAngle_rad + lStartPointAngle_rad);
                    lArcMidEndPoint = new CAADataPoint(theCenter_mm + lArcRadius * new Point2D(Math.Cos(lMidAngle_rad), Math.Sin(lMidAngle_rad)));
                }
                else
                    lArcMidEndPoint = (CAADataPoint)anEndOfMovementPoint.DeepCopy();
            }
            else
            {
                // For sweeps below a full turn, the middle lies at the start angle plus half the
                // sweep. For example, start 0 and sweep π/2 put it at π/4, and the end is the
                // third point.
                lArcMiddlePointAngle_rad = lStartPointAngle_rad + 0.5 * theAngle_rad;
                lArcMidEndPoint = (CAADataPoint)anEndOfMovementPoint.DeepCopy();
            }
            lArcMidPoint = new CAADataPoint(theCenter_mm + lArcRadius * new Point2D(Math.Cos(lArcMiddlePointAngle_rad), 
                                                                                    Math.Sin(lArcMiddlePointAngle_rad)));
            CAADataPoint lArcStartCP = new CAADataPoint(theStartPoint_mm);

            // do transformations
			bool lTransformOk = PritalioUtility.Transform(m_Correction, lArcStartCP);
			lTransformOk = PritalioUtility.Transform(m_Correction, lArcMidPoint) && lTransformOk;
			lTransformOk = PritalioUtility.Transform(m_Correction, anEndOfMovementPoint) && lTransformOk;
			lTransformOk = PritalioUtility.Transform(m_Correction, lArcMidEndPoint) && lTransformOk;

            GALDELIO.CAAManager.Algorithms.DelaunayTriangulation.Circle lCalculatedArc;
            // The circle goes through the corrected start, middle and third point. Its Center is
            // null when no circle could be built from them.
            lCalculatedArc = new GALDELIO.CAAManager.Algorithms.DelaunayTriangulation.Circle(new Point2D(lArcStartCP.XNew_mm, lArcStartCP.YNew_mm),
                                                                             new Point2D(lArcMidPoint.XNew_mm, lArcMidPoint.YNew_mm),
                                                                             new Point2D(lArcMidEndPoint.XNew_mm, lArcMidEndPoint.YNew_mm));
            if (lCalculatedArc.Center != null)
            {
                // correct angle to arc
                lCalculatedArc.Center.CopyValuesTo(ref theCorrectedCenter_mm);

                // lAngleC_rad is the angle of the corrected start around the corrected center.
                // lAngleStartP_rad is the angle of the corrected end around it.
                double lAngleC_rad = System.Math.Atan2(lArcStartCP.YNew_mm - theCorrectedCenter_mm.Y, 
                                                       lArcStartCP.XNew_mm - theCorrectedCenter_mm.X);
                double lAngleStartP_rad = System.Math.Atan2(anEndOfMovementPoint.YNew_mm - theCorrectedCenter_mm.Y, 
                                                            anEndOfMovementPoint.XNew_mm - theCorrectedCenter_mm.X);
                // The branch depends on whether the fitted center lies farther from the original
                // center than the arc radius. In that branch the requested angle is negated before
                // the angle difference is added.
                if (theCorrectedCenter_mm.DistanceTo(theCenter_mm) > theStartPoint_mm.DistanceTo(theCenter_mm))
                {
                    while (lEndPointAngle_rad < lStartPointAngle_rad)
                    {
                        if (lAngleStartP_rad < lAngleC_rad)
                            lAngleStartP_rad += 2 * Math.PI;
                        else
                            break;
                    }
                    while (lEndPointAngle_rad > lStartPointAngle_rad && lAngleStartP_rad > lAngleC_rad)
                    {
                        lAngleStartP_rad -= 2 * Math.PI;
                    }
                    double lStartPointAngle = lAngleC_rad - lAngleStartP_rad - (lEndPointAngle_rad - lStartPointAngle_rad);
                    theAngleToSend_rad = -1.0 * theAngle_rad + lStartPointAngle;
                }
                else
                {
                    // The loops shift the corrected end angle by whole turns depending on the
                    // sweep direction. The sent angle is the requested sweep plus the corrected
                    // sweep minus the uncorrected sweep. Example: sweep π/2 from 0, corrected
                    // start angle 0.01 and corrected end angle 1.58 give 1.58 − 0.01 − 1.5708 =
                    // −0.0008, so 1.5700 is sent.
                    while (lEndPointAngle_rad > lStartPointAngle_rad)
                    {
                        if (lAngleStartP_rad < lAngleC_rad)
                            lAngleStartP_rad += 2 * Math.PI;
                        else
                            break;
                    }
                    while (lEndPointAngle_rad < lStartPointAngle_rad && lAngleStartP_rad > lAngleC_rad)
                    {
                        lAngleStartP_rad -= 2 * Math.PI;
                    }
                    double lStartPointAngle = lAngleStartP_rad - lAngleC_rad - (lEndPointAngle_rad - lStartPointAngle_rad);
                    theAngleToSend_rad = theAngle_rad + lStartPointAngle;
                }
				// Reached only when the fit produced a center. This is the only way the method
				// returns true.
				correctionStarted = true;
            }
            else // center point
            {
                // If the fit failed, the original center and angle are returned with false, and
                // the caller falls back to transforming only the center.
                theCenter_mm.CopyValuesTo(ref theCorrectedCenter_mm);
                theAngleToSend_rad = theAngle_rad;
            }
			return correctionStarted;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void calcArcEnd(Point2D theCenter_mm, double theAngle_rad, Point2D thePosition, out CAADataPoint theEndOfMovementPoint, 
                                       out double theArcRadius, out double theStartPointAngle_rad, out double theEndPointAngle_rad)
        {
            // The radius is the start-to-center distance, and the end angle is the start angle
            // plus the sweep without wrapping. Example: center (0,0), start (10,0) and sweep π/2
            // give radius 10, start angle 0, end angle π/2 and an end of about (0,10). No
            // correction is applied here.
            theArcRadius = thePosition.DistanceTo(new Point2D(theCenter_mm.X, theCenter_mm.Y));
            theStartPointAngle_rad = System.Math.Atan2(thePosition.Y - theCenter_mm.Y, thePosition.X - theCenter_mm.X);
            theEndPointAngle_rad = theStartPointAngle_rad + theAngle_rad;

			// the position since the machine moves "over the angular degree"
			// much better for trigonometric functions
			theEndOfMovementPoint = new CAADataPoint(theCenter_mm + theArcRadius * new Point2D(Math.Cos(theEndPointAngle_rad),
                                                                                              Math.Sin(theEndPointAngle_rad)));
        }

		/// <summary>   
		/// Starts a relative arc move in dx, dy, angle direction for the current toollength
		/// MoveZAbs has to be called if a new toollength is used
		/// </summary>
		/// <param name="theX_mm">relative arc X distance to move</param>
		/// <param name="theY_mm">relative arc Y distance to move</param>
		/// <param name="theAngle_rad">relative arc angle distance to move</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Result MoveArcRelative(double theX_mm, double theY_mm, double theAngle_rad)
		{
            // The same opened-pen rule as the absolute moves.
            if (this.m_Pritalio.Pen != null && this.m_Pritalio.Pen.ExpectedState == State.PenState.OPENED)
            {
                if (this.m_Pritalio.Pen.CurrentToolType == PritalioToolType.DRILLING || this.m_Pritalio.Pen.CurrentToolType == PritalioToolType.REFHOLEDRILLING || this.m_Pritalio.Dispenser.IsInDispenseMode)
                {
                    return Result.PEN_ERROR;
                }
            }

            // The cover must allow the operation before the arc is sent.
            Result lResult = this.m_Pritalio.Cover.IsOperatonAllowed(false);
            if (lResult != Result.MOTFN_OK)
                return lResult;

			// The arc is sent under the current transaction id. Unlike MoveAbs, no earlier id is
			// restored here.
			m_Pritalio.Transactions.SetTransactionIdInMotionIO();

            // The relative arc goes to the motion controller in micrometres with the angle in
            // radians. Neither the correction nor the corrected-points list is involved.
            int lMoveResult = this.m_Pritalio.MotionIO.MoveArcRelative(theX_mm * 1000, theY_mm * 1000, theAngle_rad);
			if (lMoveResult < 0) return Result.MOTFN_MOVEEXECCMD;

			// when in normal processing mode - wait for end of movement
			if (this.m_Pritalio.ProcessingMode == EnumProcessingMode.NORMAL)
			{
				// Waits only in NORMAL processing mode.
				int lWaitExecutionFinishedResult = this.m_Pritalio.MotionIO.WaitExecutionFinished(Int32.MaxValue);
				if (lWaitExecutionFinishedResult < 0) return Result.MOTFN_MOVEEXECCMD;
			}

            // Update Life time Data
			if (this.m_Pritalio.PritalioSettings.LifeTimeData != null)
            {
                // The travel logged is the angle times the length of the (X, Y) vector, split
                // evenly between the axes. For example, (3, 4) has length 5, and a sweep of π/2
                // gives 7.854 mm, so 3927 µm is added to each axis.
                double lRelDist = theAngle_rad * new Point2D(theX_mm, theY_mm).DistanceTo(new Point2D(0.0, 0.0));
                this.m_Pritalio.PritalioSettings.LifeTimeData.TotalDistanceX_um += (ulong)(1000 * 0.5 * lRelDist);
                this.m_Pritalio.PritalioSettings.LifeTimeData.TotalDistanceY_um += (ulong)(1000 * 0.5 * lRelDist);
            }
			return Result.MOTFN_OK;
		}

		/// <summary>   
		/// Starts a move of the drilling tool to home position
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Result MoveToHome()
		{
			// A zero offset makes this a plain move to the configured home position.
			return moveToHome (new Point2D(0, 0));
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal Result MoveToPackingPosition()
        {
            // The packing position comes with a Z depth. Its X/Y must lie inside the soft frame,
            // or a service message is shown and MOTFN_MOVEEXECCMD is returned without moving.
            Point3D lPackingPositionWithZ_mm = m_Pritalio.PackingPosition_mm;
            var aPackingPosition_mm = new Point2D(lPackingPositionWithZ_mm.X, lPackingPositionWithZ_mm.Y);

            if (m_Pritalio.PritalioSettings == null || m_Pritalio.PritalioSettings.SoftFrame_mm == null || !m_Pritalio.PritalioSettings.SoftFrame_mm.IsInside(aPackingPosition_mm))
            {
                // packing position outside working area
                UIHelper.ShowServiceMessageBox(m_Pritalio.ApplicationMainForm, "No valid packing position defined for this machine.", 
                                               "Packing position", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return Result.MOTFN_MOVEEXECCMD;
            }

            // Move
            Result lResult = m_Pritalio.ZAxis.MoveAbsZ(0.0);
            // ignore warnings - z not known due to cover opening
            if (lResult != Result.MOTFN_OK && lResult != Result.MOTFN_WARNING)
                return lResult;

            // The move goes through MoveAbs, so the soft-frame, pen, safe-path and correction
            // rules all apply.
            lResult = this.MoveAbs(aPackingPosition_mm);
            if (lResult != Result.MOTFN_OK)
                return lResult;

            // Z is lowered to the packing depth only when that depth is positive. Otherwise Z
            // stays at 0.
            if (lPackingPositionWithZ_mm.Z > 0.0)
            {
                lResult = m_Pritalio.ZAxis.MoveAbsZ(lPackingPositionWithZ_mm.Z);
                if (lResult != Result.MOTFN_OK)
                    return lResult;
            }

            return Result.MOTFN_OK;
        }

	  	/// <summary>   
		/// Starts a move to a given offset from home position
		/// </summary>
		/// <param name="aHomeOffset_mm">offset from home in mm</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private Result moveToHome(Point2D aHomeOffset_mm)
		{
			// Returns MOTFN_SOFTFRAME without moving when no home position is configured.
			// Otherwise it blocks the pen, lifts a full Z axis, moves X/Y, restores the
			// transaction id fetched at the start and then finishes at the home position.
			var lResult = Result.MOTFN_SOFTFRAME;

            if (m_Pritalio.PritalioSettings != null && m_Pritalio.PritalioSettings.HomePosition_mm != null)
            {
				// for later reset:
				uint currentTransId = m_Pritalio.Transactions.GetTransactionIdForLaterUse();

                // close pen
                lResult = m_Pritalio.Pen.SetPenState(State.PenState.BLOCKED);
                // A warning from blocking the pen is tolerated. Any other non-OK result stops the
                // move.
                if (lResult != Result.MOTFN_OK && lResult != Result.MOTFN_WARNING)
                    return lResult;

                // Only a full Z axis is lifted first, and a warning from the lift is also
                // tolerated.
                if (m_Pritalio.ZAxis.IsFullAxis)
                {
                    // Move z axis up first for full Z-axis
                    lResult = m_Pritalio.ZAxis.MoveAbsZ(0.0);
                    if ((lResult != Result.MOTFN_OK) && (lResult != Result.MOTFN_WARNING))
                        return lResult;
                }

                // move to home position in x and y
                lResult = this.MoveAbs(m_Pritalio.PritalioSettings.HomePosition_mm.X + aHomeOffset_mm.X,
                                       m_Pritalio.PritalioSettings.HomePosition_mm.Y + aHomeOffset_mm.Y);
                // A failed X/Y move returns before the transaction id is reset.
                if (lResult != Result.MOTFN_OK)
                    return lResult;
				
				// now reset "for later reset thing"
				m_Pritalio.Transactions.CurrentTransactionId = currentTransId;

				// Move z down - different for PS1 and PS2/RA
				if (m_Pritalio.ZAxis.IsFullAxis)
                {
					// A full axis is lowered to the home Z depth.
					lResult = m_Pritalio.ZAxis.MoveAbsZ(m_Pritalio.PritalioSettings.HomePosition_mm.Z);
                }
				else
                {
					// Other axis types repeat the X/Y move to the same target, and this repeat is
					// issued after the transaction id was reset.
					lResult = this.MoveAbs(m_Pritalio.PritalioSettings.HomePosition_mm.X + aHomeOffset_mm.X,
                                           m_Pritalio.PritalioSettings.HomePosition_mm.Y + aHomeOffset_mm.Y);
                }
            }
			return lResult;
		}

		/// <summary>   
		/// Starts a move to the pause position
		/// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Result MoveToPause()
		{
			// Returns MOTFN_SOFTFRAME without moving when no pause position is configured. The
			// sequence matches moveToHome, except that a full Z axis waits after its lift and the
			// routine finishes with a wait.
			var lResult = Result.MOTFN_SOFTFRAME;

            if (m_Pritalio.PritalioSettings != null && m_Pritalio.PritalioSettings.PausePosition_mm != null)
            {
				// for later reset:
				uint currentTransId = m_Pritalio.Transactions.GetTransactionIdForLaterUse();

				// A warning from blocking the pen is tolerated. Any other non-OK result stops the
				// move.
				lResult = m_Pritalio.Pen.SetPenState(State.PenState.BLOCKED);
				if (lResult != Result.MOTFN_OK && lResult != Result.MOTFN_WARNING)
					return lResult;

				if (m_Pritalio.ZAxis.IsFullAxis)
				{
					// Move z axis up first (note: not needed for z2)
					lResult = m_Pritalio.ZAxis.MoveAbsZ(0.0);
					// A failed wait is reported as MOTFN_MOVEEXECCMD.
					if (lResult != Result.MOTFN_OK)
						return lResult;
					// The lift must finish before X/Y travel starts, whatever the processing mode.
					if (m_Pritalio.MotionIO.WaitExecutionFinished(Int32.MaxValue) < 0)
						return Result.MOTFN_MOVEEXECCMD;
				}

                // A pause position beyond the soft frame's maximum is pulled just inside it, and
                // the settings object itself is changed. For example, XMax 500 and pause X 510
                // give 499.999.
                if (this.m_Pritalio.PritalioSettings.SoftFrame_mm != null && this.m_Pritalio.PritalioSettings.SoftFrame_mm.AreAllValuesPositive() && 
                    m_Pritalio.PritalioSettings.PausePosition_mm.X > this.m_Pritalio.PritalioSettings.SoftFrame_mm.XMax)
                    m_Pritalio.PritalioSettings.PausePosition_mm.X = this.m_Pritalio.PritalioSettings.SoftFrame_mm.XMax - 0.001;

                // Y gets the same clamp against YMax.
                if (this.m_Pritalio.PritalioSettings.SoftFrame_mm != null && this.m_Pritalio.PritalioSettings.SoftFrame_mm.AreAllValuesPositive() && 
                    m_Pritalio.PritalioSettings.PausePosition_mm.Y > this.m_Pritalio.PritalioSettings.SoftFrame_mm.YMax)
                    m_Pritalio.PritalioSettings.PausePosition_mm.Y = this.m_Pritalio.PritalioSettings.SoftFrame_mm.YMax - 0.001;


				// move to pause position in x and y
				lResult = this.MoveAbs(m_Pritalio.PritalioSettings.PausePosition_mm.X,
									   m_Pritalio.PritalioSettings.PausePosition_mm.Y);
				// A failed X/Y move returns before the transaction id is reset.
				if (lResult != Result.MOTFN_OK)
					return lResult;

				// now reset "for later reset thing"
				m_Pritalio.Transactions.CurrentTransactionId = currentTransId;

				// Move z down - different for PS1 and PS2/RA
				if (m_Pritalio.ZAxis.IsFullAxis)
				{
					// A full axis is lowered to the pause Z depth.
					lResult = m_Pritalio.ZAxis.MoveAbsZ(m_Pritalio.PritalioSettings.PausePosition_mm.Z);
				}
				else
				{
					// Other axis types repeat the X/Y move to the pause position after the id
					// reset.
					lResult = this.MoveAbs(m_Pritalio.PritalioSettings.PausePosition_mm.X,
										   m_Pritalio.PritalioSettings.PausePosition_mm.Y);
				}
				// The final wait runs in every processing mode, and a failed wait turns an OK
				// result into MOTFN_MOVEEXECCMD.
				if (lResult == Result.MOTFN_OK && m_Pritalio.MotionIO.WaitExecutionFinished(Int32.MaxValue) < 0)
				{
					lResult = Result.MOTFN_MOVEEXECCMD;
				}
			}
			return lResult;
		}

		/// <summary>   
		/// Gets the expected position, reads from the controller
		/// </summary>
		/// <param name="thePosition">returns the current position of the controller</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Result ReadPositionFromMachine(ref Point2D thePosition)
		{
			// Reads the X and Y axis positions from the motion controller in micrometres and
			// converts them to millimetres, so 12345 becomes 12.345. These are the coordinates the
			// controller was sent, meaning corrected ones when a correction is active.
			double lXCoordinates = 0;
			double lYCoordinates = 0;
			try
			{
				// A negative return from either axis read gives PEN_ERROR, and thePosition is left
				// unchanged.
				if (m_Pritalio.MotionIO.GetAxisPosition((short)Axis.PS1_XAxis, ref lXCoordinates) < 0)
					return Result.PEN_ERROR;

				if (m_Pritalio.MotionIO.GetAxisPosition((short)Axis.PS1_YAxis, ref lYCoordinates) < 0)
					return Result.PEN_ERROR;
			}
			catch
			{
				// Any exception from the motion controller is reported as EXC_DLLNOTFOUND.
				return Result.EXC_DLLNOTFOUND;
			}
			// The passed point object is modified in place, so it must not be null.
			thePosition.X = lXCoordinates / 1000;
			thePosition.Y = lYCoordinates / 1000;
			return Result.MOTFN_OK;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal Result InitCorrection(String theFileName, bool isForceReload)
		{
			// Loads without an adjustment table.
			return InitCorrection(theFileName, string.Empty, isForceReload);
		}
		/// <summary>   
		/// Loads a CAA-calibration-file.
		/// </summary>
		/// <param name="theFileName">filename of calibration file</param>
		/// <param name="theAdjustedCorrection">Filename of the adjusted correction table</param>
		/// <param name="isForceReload">if not set, nothing will be done if calibration file has already been set</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal Result InitCorrection(String theFileName, string theAdjustedCorrection, bool isForceReload)
		{
			// Settings override the arguments: with file calibration switched off the name is
			// cleared, which unloads any correction below.
			if (!m_Pritalio.PritalioSettings.UseCalibrationFromFile)
				theFileName = String.Empty;

			// Without adjusted correction enabled in the settings, the adjustment table is
			// ignored.
			if (!m_Pritalio.PritalioSettings.Calibration.UseAdjustedCorrection)
				theAdjustedCorrection = string.Empty;

			// A load is skipped only when not forced and the file name matches the last one, and
			// either the name is empty or the adjustment table also matches. For example, the same
			// file with a different adjustment table is reloaded.
			if (theFileName == m_LastLoadedCorrectionFile)
            {
				if ((string.IsNullOrEmpty(theFileName) || (theAdjustedCorrection == m_LastLoadedAdjustedCorrectionFile)))
                {
                    if (!isForceReload)
                        return Result.MOTFN_OK; // nothing to do, reported Result: Ok
                }
            }

            // safeguard: if there is no file specified, set all parameters to default and exit
            if (string.IsNullOrEmpty(theFileName))
            {
                // Clears the correction and raises a switched-off event only if a file was loaded
                // before. Moves are then sent uncorrected.
                m_Correction = null;
				if (!string.IsNullOrEmpty(m_LastLoadedCorrectionFile))
					m_Pritalio.EventsAndMessages.ExecuteMessageNeeded(this, MessageEventType.CalibrationSwitchedOff, Type.InfoType.INFO_EVENTINFO);
                m_LastLoadedCorrectionFile = String.Empty;
				m_LastLoadedAdjustedCorrectionFile = String.Empty;
                
                // set no calibration data
                m_Pritalio.PritalioSettings.CalibrationRead = CalibrationReadState.NoCalibrationFound;
                // The key text becomes the name of the no-calibration state, so a key comparison
                // against the machine sees that text.
                m_Pritalio.PritalioSettings.CalibrationKey = CalibrationReadState.NoCalibrationFound.ToString();
                return Result.MOTFN_OK;
            }

			String lFileName = theFileName;
			// Path information is added to a copy. The stored last-loaded name stays as the caller
			// passed it, so the reload test compares names before expansion.
			m_Pritalio.AddPathInformation(ref lFileName);

			// A missing file clears the correction and file names, reports the expanded path and
			// returns MOTFN_CORRFILE.
			if (!File.Exists(lFileName))
            {
                m_Correction = null;
                m_LastLoadedCorrectionFile = String.Empty;
                m_LastLoadedAdjustedCorrectionFile = String.Empty;
				
				m_Pritalio.EventsAndMessages.ExecuteMessageWithDataNeeded(this, GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.INFO_EVENTERROR,
																		  GALDELIO.Machines.Pritalio.StateControlling.Messages.MessageWithDataArgs.Type.LoadCalibrationFailed, lFileName);
                // set no calibration data
                m_Pritalio.PritalioSettings.CalibrationRead = CalibrationReadState.NoCalibrationFound;
                m_Pritalio.PritalioSettings.CalibrationKey = CalibrationReadState.NoCalibrationFound.ToString();
                return Result.MOTFN_CORRFILE;
            }

			string lAssemblyString = "";
			try
			{
				// A thrown exception is treated as the algorithm library not loading. A service
				// message box is shown, the state is cleared and EXC_DLLNOTFOUND is returned.
				CAAManager.MainFrameController.GetAlgoDllVersion(out lAssemblyString);
			}
			catch (Exception lException)
			{
				if (lAssemblyString == "")
					lAssemblyString = "Dll including algorithm specification";
				string lMessageString = lException.Message;
				if (lException.InnerException != null)
				{
					lMessageString += Environment.NewLine + lException.InnerException.Message;
				}

				//messagebox -> GUI look
				UIHelper.ShowServiceMessageBox
					(
					m_Pritalio.ApplicationMainForm,
					String.Format("GALDELIO.CAAManagerAlgo.dll can't be loaded (missing or runtime not installed){1}{1}Error: {0}"
								  , lMessageString
								  , Environment.NewLine),
					"Error Init Correction",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);

                m_Correction = null;
                m_LastLoadedCorrectionFile = String.Empty;
                m_LastLoadedAdjustedCorrectionFile = String.Empty;

                // set no calibration data
                m_Pritalio.PritalioSettings.CalibrationRead = CalibrationReadState.NoCalibrationFound;
                m_Pritalio.PritalioSettings.CalibrationKey = CalibrationReadState.NoCalibrationFound.ToString();

				m_Pritalio.EventsAndMessages.ExecuteMessageWithDataNeeded(this, GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.INFO_EVENTERROR,
																		  GALDELIO.Machines.Pritalio.StateControlling.Messages.MessageWithDataArgs.Type.LoadCalibrationFailed, lFileName);
                return Result.EXC_DLLNOTFOUND;
            }
            // The correction is built from a zero-stretch algorithm reading the expanded file. If
            // IsCalibrated is false afterwards, the load counts as failed and MOTFN_CORRFILE is
            // returned.
            CAATransformationBuilder lCalibration = new CAATransformationBuilder();
            ZeroStretchAlgorithm     lZeroStretch = new ZeroStretchAlgorithm();
            lZeroStretch.FileWithData = lFileName;
            if (!lZeroStretch.IsCalibrated)
            {
                m_Correction = null;
                m_LastLoadedCorrectionFile = String.Empty;                
				m_Pritalio.EventsAndMessages.ExecuteMessageWithDataNeeded(this, GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.INFO_EVENTERROR,
																		  GALDELIO.Machines.Pritalio.StateControlling.Messages.MessageWithDataArgs.Type.LoadCalibrationFailed, lFileName);
                m_LastLoadedAdjustedCorrectionFile = String.Empty;

                // set no calibration data
                m_Pritalio.PritalioSettings.CalibrationRead = CalibrationReadState.NoCalibrationFound;
                m_Pritalio.PritalioSettings.CalibrationKey = CalibrationReadState.NoCalibrationFound.ToString();
                return Result.MOTFN_CORRFILE;
            }
			// The adjustment table is merged into the loaded data only when a name is given and
			// data was loaded. Failures there are reported through events, and loading continues.
			if (!string.IsNullOrEmpty(theAdjustedCorrection))
				if (lZeroStretch.LastLoadedData != null)
					includeAdjustedCorrection(theAdjustedCorrection, lZeroStretch);

            if (lZeroStretch.LastLoadedData != null && m_Pritalio != null && m_Pritalio.PritalioSettings != null && m_Pritalio.PritalioSettings.SoftFrame_mm != null)
            {
                List<ICAADataPoint> lInvalidPoints = new List<ICAADataPoint>();
                // The tolerance is 5 % of the larger soft-frame span, with a floor of 10 mm for
                // that span. A 600 × 400 frame gives 30 mm, and a 5 × 5 frame gives 0.5 mm.
                double              lDeltaMargin = 0.05 * Math.Max(10, Math.Max(m_Pritalio.PritalioSettings.SoftFrame_mm.XMax - m_Pritalio.PritalioSettings.SoftFrame_mm.XMin,
                                                                                m_Pritalio.PritalioSettings.SoftFrame_mm.YMax - m_Pritalio.PritalioSettings.SoftFrame_mm.YMin));
                foreach (ICAADataPoint lDataPoint in lZeroStretch.LastLoadedData.DataPoints)
                {
                    Point2D lExpected = new Point2D(lDataPoint.X_mm, lDataPoint.Y_mm);
                    Point2D lNew      = new Point2D(lDataPoint.XNew_mm, lDataPoint.YNew_mm);
                    // A table point counts as invalid when its expected position is inside the
                    // soft frame but its corrected position fails the soft-frame test with that
                    // margin.
                    if (this.m_Pritalio.PritalioSettings.SoftFrame_mm.IsInside(lExpected) && 
                        !this.m_Pritalio.PritalioSettings.SoftFrame_mm.IsInside(lNew.X, lNew.Y, lDeltaMargin))
                    {
                        lInvalidPoints.Add(lDataPoint);
                    }
                }

                // Invalid points only raise a warning, and the correction is still activated. The
                // setup tool and the test application also list each point.
                if (lInvalidPoints.Count > 0)
                {
                    string lMessageString = TranslationController.tr("MSG_CALIB_OUT_OF_RANGE", this);
                    if (this.m_Pritalio.Host == HostApplication.SetUpTool || this.m_Pritalio.Host == HostApplication.TestApplication)
                    {
                        foreach (ICAADataPoint lDataPoint in lInvalidPoints)
                        {
                            lMessageString += string.Format("{0} X/Y: {1}/{2} Correction: {3}/{4}", Environment.NewLine, lDataPoint.X_mm, lDataPoint.Y_mm, lDataPoint.XNew_mm, lDataPoint.YNew_mm);
                        }
                    }
                    m_Pritalio.EventsAndMessages.ShowWarning(m_Pritalio.InvokableForm, lMessageString);
                }
            }

            // Only from here on is the new correction active and are the file names recorded.
            lCalibration.AddTransformation(lZeroStretch);
			m_Correction = lCalibration;
            m_LastLoadedCorrectionFile = theFileName;
			m_LastLoadedAdjustedCorrectionFile = theAdjustedCorrection;

            // A calibration read from the machine keeps that state. Otherwise the state records
            // that the calibration came from a file.
            if (this.m_Pritalio.PritalioSettings.CalibrationRead != CalibrationReadState.CalibrationReadFromMachine)
            {
                // calibration parameters read from file
                this.m_Pritalio.PritalioSettings.CalibrationRead = CalibrationReadState.CalibrationFromFile;
            }
            #region external key
            // new calibration can contain key
            CAAManagerData lLoadedData = lZeroStretch.LastLoadedData as CAAManagerData;
            // Cleared first, so a file without a key line or usable first line leaves an empty
            // key.
            m_Pritalio.PritalioSettings.CalibrationKey = string.Empty;
            if (lLoadedData != null && lLoadedData.StringsFromFile != null)
            {
                // Empty lines and // comments are skipped. The first remaining line decides: a key
                // line, matched case-insensitively, yields the trimmed text after its first '=',
                // so "//CalibKey = AB12" gives "AB12". Any other first line becomes the key as a
                // whole.
                foreach (string lFirstLine in lLoadedData.StringsFromFile)
                {
                    if (!string.IsNullOrEmpty(lFirstLine))
                    {
                        // CAA/QA comment, ignore the rest
                        if (!lFirstLine.StartsWith("//") || lFirstLine.StartsWith(CalibKeyPrefix, StringComparison.InvariantCultureIgnoreCase))
                        {
                            // find key
                            if (lFirstLine.StartsWith(CalibKeyPrefix, StringComparison.InvariantCultureIgnoreCase))
                            {
                                string[] lSplittedLine = lFirstLine.Split('=');
                                if (lSplittedLine.Length < 2)
                                {
                                    m_Pritalio.PritalioSettings.CalibrationKey = string.Empty;
                                    break;
                                }
                                m_Pritalio.PritalioSettings.CalibrationKey = lSplittedLine[1].Trim();
                                break;
                            }
                            m_Pritalio.PritalioSettings.CalibrationKey = lFirstLine;
                            break;
                        }
                    }
                }
            }
            #endregion
            return Result.MOTFN_OK;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void includeAdjustedCorrection(string theAdjustFile, ZeroStretchAlgorithm aZeroStretch)
        {
			// The existence check and loading use the expanded path, while events report the name
			// as passed.
			string lAdjustFile = string.Copy(theAdjustFile);
            m_Pritalio.AddPathInformation(ref lAdjustFile);

			if (!File.Exists(lAdjustFile))
			{
				m_LastLoadedAdjustedCorrectionFile = String.Empty;
				m_Pritalio.EventsAndMessages.ExecuteMessageWithDataNeeded(this, GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.INFO_EVENTERROR,
																		  GALDELIO.Machines.Pritalio.StateControlling.Messages.MessageWithDataArgs.Type.LoadAdjustedCalibration_FileNotFound, theAdjustFile);
				return;
			}

			// The adjustment is applied in ADD mode to the already loaded table data, and the same
			// data object is then stored back into the algorithm.
			var lAdjustment = new AdjustWithFinetuneCalibration();
			lAdjustment.FileWithData = lAdjustFile;
            lAdjustment.FinetuneOperation = FinetuningOperation.ADD;
			ICAAData lFluidCorrectionData = aZeroStretch.LastLoadedData;
			if (!lAdjustment.Transform(lFluidCorrectionData))
			{
				m_LastLoadedAdjustedCorrectionFile = String.Empty;
				m_Pritalio.EventsAndMessages.ExecuteMessageWithDataNeeded(this, GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.INFO_EVENTERROR,
																		  GALDELIO.Machines.Pritalio.StateControlling.Messages.MessageWithDataArgs.Type.LoadAdjustedCalibration_TransformationFailed, theAdjustFile);
				return;
			}
			// With the debug setting on, the adjusted table is also written as AdjustTest.tbl
			// under the application's path information.
			if (m_Pritalio.PritalioSettings.Calibration.DebugAdjustCalibration)
			{
				string lFileNameToSave = "AdjustTest.tbl";
				m_Pritalio.AddPathInformation(ref lFileNameToSave);
                CAAFileReaderWriter.SaveDataToFile((CAAManagerData)lFluidCorrectionData, GALDELIO.Core.Client.IContracts.Enumerations.Type.CAAFileType.ADJUSTED, lFileNameToSave);
			}

			aZeroStretch.LastLoadedData = lFluidCorrectionData;

			// After the data is replaced, IsCalibrated is checked again, and a failure is reported
			// as an algorithm failure for the adjustment file.
			if (!aZeroStretch.IsCalibrated)
			{
				m_LastLoadedAdjustedCorrectionFile = String.Empty;
				m_Pritalio.EventsAndMessages.ExecuteMessageWithDataNeeded(this, GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.INFO_EVENTERROR,
																		  GALDELIO.Machines.Pritalio.StateControlling.Messages.MessageWithDataArgs.Type.LoadAdjustedCalibration_AlgoFailed, theAdjustFile);
				return;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal void ReTransformCurrentPoint()
		{
            // CurrentPosition_mm must not be null, because it is read without a check.
            CAADataPoint lClosestPoint;
            int          lClosestId;

            // Holding the list lock across the lookup and the removal keeps lClosestId pointing at
            // the same entry. GetClosestPointFromRawPoints takes its own lock inside this one.
            lock (m_LockCorrectedPoints)
            {
                GetClosestPointFromRawPoints(new Point2D(m_Pritalio.Movement.CurrentPosition_mm.X,
                                                         m_Pritalio.Movement.CurrentPosition_mm.Y),
                                             out lClosestPoint, out lClosestId);

                if (lClosestPoint != null && lClosestId >= 0 && 
                    Math.Pow(lClosestPoint.XNew_mm - m_Pritalio.Movement.CurrentPosition_mm.X, 2) + Math.Pow(lClosestPoint.YNew_mm - m_Pritalio.Movement.CurrentPosition_mm.Y, 2) < DistanceToTreatPointsAsEqual)
                {
                    // The cached position is switched from corrected to requested coordinates. For
                    // example, a pair with raw (100, 50) and corrected (100.002, 49.999) turns a
                    // cached (100.002, 49.999) into (100, 50).
                    m_Pritalio.Movement.CurrentPosition_mm.X = lClosestPoint.X_mm;
                    m_Pritalio.Movement.CurrentPosition_mm.Y = lClosestPoint.Y_mm;
                    // The matched pair leaves the list, so it stays reachable for
                    // GetExpectedPosition only through this field.
                    m_LastUsedCorrectedPoint = lClosestPoint;
                    
                    // remove point to keep list flat
                    m_CorrectedPointsList.RemoveAt(lClosestId);
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void GetClosestPointFromRawPoints(Point2D thePointToLookFor, out CAADataPoint aClosestPoint, out int aClosestPointId)
        {
            // The lock object is created on the first call and reused afterwards.
            object lock_m_GetClosestPointFromRawPointsLock = m_GetClosestPointFromRawPointsLock;
            if (lock_m_GetClosestPointFromRawPointsLock == null)
            {
                lock_m_GetClosestPointFromRawPointsLock = new object();
                m_GetClosestPointFromRawPointsLock = lock_m_GetClosestPointFromRawPointsLock;
            }

            lock (lock_m_GetClosestPointFromRawPointsLock)
            {
                // A null or empty list returns index -1 and a null point, which every caller
                // treats as no match.
                if (m_CorrectedPointsList == null || m_CorrectedPointsList.Count < 1)
                {
                    aClosestPointId = -1;
                    aClosestPoint   = null;
                    return;
                }

                // The index starts at -1 so the first entry is always taken. After that, an entry
                // replaces the current best only when it is strictly closer, so ties keep the
                // earliest index.
                aClosestPoint   = m_CorrectedPointsList[0];
                aClosestPointId = -1;

                // Distances are squared and measured against XNew_mm/YNew_mm, the coordinates that
                // were sent, because the point searched for is a machine reading.
                for (int lLoopCount = 0; lLoopCount < m_CorrectedPointsList.Count; lLoopCount++)
                {
                    // another point is closer to the target!
                    if (aClosestPointId < 0 || Math.Pow(aClosestPoint.XNew_mm - thePointToLookFor.X, 2) +
                                               Math.Pow(aClosestPoint.YNew_mm - thePointToLookFor.Y, 2) >
                                               Math.Pow(m_CorrectedPointsList[lLoopCount].XNew_mm - thePointToLookFor.X, 2) +
                                               Math.Pow(m_CorrectedPointsList[lLoopCount].YNew_mm - thePointToLookFor.Y, 2))
                    {
                        aClosestPoint   = m_CorrectedPointsList[lLoopCount];
                        aClosestPointId = lLoopCount;
                    }
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Result SwitchCorrection(State.SwitchState theSwitchState)
        {
            // Only ON enables file calibration. Every other switch state disables it.
            if (theSwitchState == State.SwitchState.ON)
                m_Pritalio.PritalioSettings.UseCalibrationFromFile = true;
            else
                m_Pritalio.PritalioSettings.UseCalibrationFromFile = false;

            // The result is that of SettingSynchronization.SynchronizeCorrection for the updated
            // settings.
            return SettingSynchronization.SynchronizeCorrection(m_Pritalio, m_Pritalio.PritalioSettings, true);
        }

        /// <summary>
        /// gets calculated physical position using correction table
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal Point2D GetExpectedPosition()
        {
            // Returns the position in requested coordinates where possible. It starts from the
            // machine reading, falls back to CurrentPosition_mm, and as a last resort returns
            // (-1,-1). With a correction active it then tries three ways to map the reading back
            // to the requested target.
            Point2D lPosition = new Point2D();
            Result lReadPositionResult = m_Pritalio.Movement.ReadPositionFromMachine(ref lPosition);
            if (lReadPositionResult != Result.MOTFN_OK)
            {
                if (m_Pritalio.Movement.CurrentPosition_mm != null)
                {
                    lPosition = new Point2D(m_Pritalio.Movement.CurrentPosition_mm.X, m_Pritalio.Movement.CurrentPosition_mm.Y);
                }
                else
                {
                    // Callers recognise (-1,-1) through sign checks, as in MoveRel and
                    // createAndMoveSafePath.
                    lPosition = new Point2D(-1, -1); // should not happen
                }
            }

            // Without a correction, the reading is already in requested coordinates and is
            // returned as is.
            if (IsCorrectionActive)
            {
                // first check out if it is the last used point
                if (m_LastUsedCorrectedPoint != null && Math.Pow(m_LastUsedCorrectedPoint.XNew_mm - lPosition.X, 2)
                                                     + Math.Pow(m_LastUsedCorrectedPoint.YNew_mm - lPosition.Y, 2) < DistanceToTreatPointsAsEqual)
                {
                    // The first match uses the pair ReTransformCurrentPoint removed from the list
                    // last, within 0.003 mm.
                    lPosition.X = m_LastUsedCorrectedPoint.X_mm;
                    lPosition.Y = m_LastUsedCorrectedPoint.Y_mm;
                    return lPosition;
                }

                lock (m_LockCorrectedPoints)
                {
                    // check if point is part of correction
                    CAADataPoint lClosestPoint;
                    int          lClosestId;
                    // The second match uses the closest stored pair. Unlike
                    // ReTransformCurrentPoint, this lookup leaves the list unchanged.
                    this.GetClosestPointFromRawPoints(lPosition, out lClosestPoint, out lClosestId);

                    if (lClosestPoint != null && lClosestId >= 0 && 
                        Math.Pow(lClosestPoint.XNew_mm - lPosition.X, 2) + Math.Pow(lClosestPoint.YNew_mm - lPosition.Y, 2) < DistanceToTreatPointsAsEqual)
                    {
                        lPosition.X = lClosestPoint.X_mm;
                        lPosition.Y = lClosestPoint.Y_mm;
                        return lPosition;
                    }
                }

                if (m_Pritalio.Movement.CurrentPosition_mm != null)
                {
                    double lDestX = m_Pritalio.Movement.CurrentPosition_mm.X;
                    double lDestY = m_Pritalio.Movement.CurrentPosition_mm.Y;

                    double lGridX = m_Pritalio.Movement.CurrentPosition_mm.X;
                    double lGridY = m_Pritalio.Movement.CurrentPosition_mm.Y;

                    // The third match transforms the cached position; the corrected value arrives
                    // in lDestX/lDestY.
                    bool lResultTransform = m_Correction.Transform(ref lGridX, ref lGridY, ref lDestX, ref lDestY);

                    // If the cached position, once corrected, lies within 0.006 mm of the reading
                    // (a squared limit of 0.000036), the cached position is returned. Otherwise
                    // the raw reading, in corrected coordinates, is returned.
                    if (lResultTransform && Point2D.DistanceSqr(new Point2D(lDestX, lDestY), lPosition) <= 0.006 * 0.006)
                    {
                        return new Point2D(m_Pritalio.Movement.CurrentPosition_mm.X, m_Pritalio.Movement.CurrentPosition_mm.Y);
                    }
                }
            }
            return lPosition;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal Result MoveAbs(Point2D aMainHeadPosition_mm, bool theCheckForSafePath)
        {
            // Passes the caller's safe-path choice on unchanged.
            return MoveAbs(aMainHeadPosition_mm.X, aMainHeadPosition_mm.Y, theCheckForSafePath);
        }

        /// <summary>
        /// Starts an move abs arc move for x/y center position, angle for the current toollength.
        /// Converts from current head position into the mainhead position.
        /// MoveZAbs has to be called if a new toollength is used.
        /// </summary>
        /// <param name="theCenterPosition_mm">center of the arc</param>
        /// <param name="theAngle_rad">arc angle distance to move</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal Result MoveArcAbsolute(Point2D theCenterPosition_mm, double theAngle_rad)
        {
            // The arc starts at the expected position. lCorrectedAngle_deg starts as the given
            // value and is sent to the controller in the same unit as theAngle_rad.
            Point2D lEndPoint = GetExpectedPosition();
            Point2D lCorrectedCenter_mm;
            double  lCorrectedAngle_deg = theAngle_rad;

            CAADataPoint lNewEnd = null;

            #region "Correct the coordinates"
            if (IsCorrectionActive)
            {
                // correct the center of the circle (need to have "valid" calibration data)
                Point2D lUncorrectedCenter = new Point2D(theCenterPosition_mm.X, theCenterPosition_mm.Y);
				var lCorrectionStarted = false;
				// Only arcs whose start is at least 12.5 mm from the center get a fitted center.
				// For example, radius 20 does, while radius 5 only gets its center transformed.
				if (lEndPoint != null && lEndPoint.DistanceTo(theCenterPosition_mm) >= RadiusLimitForCenterCorrection_mm)
                {
                    Point2D lCorrectedCenter;
                    lCorrectionStarted = reCalcCenterForLargeCircles(theCenterPosition_mm, theAngle_rad, lEndPoint, out lNewEnd, out lCorrectedCenter, out lCorrectedAngle_deg);
                    // The fitted center is used only when the fit succeeded. lNewEnd is still set
                    // by reCalcCenterForLargeCircles when the fit fails, so the end is not
                    // recomputed below.
                    if (lCorrectedCenter != null)
                    {
                        if (lCorrectionStarted)
                            lCorrectedCenter.CopyValuesTo(ref lUncorrectedCenter);
                    }
                }
                // Normal correction transforms only the center and keeps the angle.
                if (!lCorrectionStarted)
                {
                    // normal correction
                    double lCenterX = theCenterPosition_mm.X;
                    double lCenterY = theCenterPosition_mm.Y;

                    double lDestX = theCenterPosition_mm.X;
                    double lDestY = theCenterPosition_mm.Y;

                    // The corrected center arrives in lCenterX/lCenterY. A failed transform only
                    // shows an error.
                    bool lResultTransform = m_Correction.Transform(ref lDestX, ref lDestY, ref lCenterX, ref lCenterY);
                    if (!lResultTransform)
					{
						m_Pritalio.EventsAndMessages.ShowError(m_Pritalio.InvokableForm,
																String.Format(TranslationController.tr("MSG_CORR_{0}_FAILED", this),
																			  theCenterPosition_mm));
                    }
					
	                lCorrectedAngle_deg = theAngle_rad;
                    lUncorrectedCenter = new Point2D(lCenterX, lCenterY);
                }

                lCorrectedCenter_mm = new Point2D(lUncorrectedCenter.X, lUncorrectedCenter.Y);
            }
            else
            {
                lCorrectedCenter_mm = new Point2D(theCenterPosition_mm.X, theCenterPosition_mm.Y);
                lCorrectedAngle_deg = theAngle_rad;
            }

            #endregion
            // When no end was computed, it is derived around the corrected center from the start
            // position, falling back to the cached position.
            if (lNewEnd == null)
            {
                if (lEndPoint == null)
                    lEndPoint = new Point2D(this.CurrentPosition_mm.X, this.CurrentPosition_mm.Y);

                double lArcRadius;
                double lStartPointAngle_rad;
                double lEndPointAngle_rad;

                calcArcEnd(lCorrectedCenter_mm, lCorrectedAngle_deg, lEndPoint, out lNewEnd, 
                           out lArcRadius, out lStartPointAngle_rad, out lEndPointAngle_rad);
            }

            // The arc end is checked with the same cover, pen and working-area rules as a line
            // target.
            Result lSoftFrameCheckResult = this.CheckMovementAllowed(lNewEnd.X_mm, lNewEnd.Y_mm);
            if (lSoftFrameCheckResult != Result.MOTFN_OK)
                return lSoftFrameCheckResult;

            // The arc is sent under the current transaction id.
            m_Pritalio.Transactions.SetTransactionIdInMotionIO();

            #region Sending the Arc to the machine
            // The center goes out in micrometres, and the angle is passed without conversion.
            int lMoveResult = this.m_Pritalio.MotionIO.MoveArcAbsolute(lCorrectedCenter_mm.X * 1000,
                                                                       lCorrectedCenter_mm.Y * 1000,
                                                                       lCorrectedAngle_deg);
            #endregion
            if (lMoveResult < 0) 
                return Result.MOTFN_MOVEEXECCMD;

            // The arc end is stored so that GetExpectedPosition can match the final reading back
            // to it.
            if (lNewEnd != null)
            {
                this.addToCorrectedPointsList(lNewEnd.X_mm, lNewEnd.Y_mm, lNewEnd.XNew_mm, lNewEnd.YNew_mm);
            }
            else
            {
                this.addToCorrectedPointsList(theCenterPosition_mm.X, theCenterPosition_mm.Y, lCorrectedCenter_mm.X, lCorrectedCenter_mm.Y);
            }

            // when in normal processing mode - wait for end of movement
            if (this.m_Pritalio.ProcessingMode == EnumProcessingMode.NORMAL)
            {
                // Waits only in NORMAL processing mode.
                int lWaitExecutionFinishedResult = this.m_Pritalio.MotionIO.WaitExecutionFinished(Int32.MaxValue);
                if (lWaitExecutionFinishedResult < 0) return Result.MOTFN_MOVEEXECCMD;
            }

            // Update Life time Data
            if (lEndPoint != null && lEndPoint.AreAllValuesPositive(true) && this.m_Pritalio.PritalioSettings.LifeTimeData != null)
            {
                // Travel is logged as arc length split evenly between X and Y; the angle's
                // magnitude is used so clockwise arcs count the same.
                double lRelDist = Math.Abs(theAngle_rad) * lEndPoint.DistanceTo(lCorrectedCenter_mm);
                this.m_Pritalio.PritalioSettings.LifeTimeData.TotalDistanceX_um += (ulong)(1000 * 0.5 * lRelDist);
                this.m_Pritalio.PritalioSettings.LifeTimeData.TotalDistanceY_um += (ulong)(1000 * 0.5 * lRelDist);
            }

            return Result.MOTFN_OK;
        }


        /// <summary>
        /// Cached position in requested coordinates with the expected Z. It is null until
        /// UpdateCurrentPosition runs or a caller assigns it, and ReTransformCurrentPoint rewrites
        /// its X/Y in place.
        /// </summary>
        internal Point3D CurrentPosition_mm
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_CurrentPosition_mm;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_CurrentPosition_mm = value;
            }
        }

        /// <summary>
        /// Shared by reference through the property, so changes made in place are visible to anyone
        /// holding it.
        /// </summary>
        protected Point3D m_CurrentPosition_mm;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal Result UpdateCurrentPosition()
        {
            // Uses GetExpectedPosition, so the cached X/Y is in requested coordinates whenever a
            // correction match exists.
            Point2D lPosition = GetExpectedPosition();
            if (lPosition == null)
                return Result.MOTFN_SOFTFRAME;

            // Z defaults to 0 when no Z axis is available.
            double lExpetedZAxis = 0.0;
            if (m_Pritalio != null && m_Pritalio.ZAxis != null)
                lExpetedZAxis = m_Pritalio.ZAxis.ExpectedZPosition_mm;

            // The object is created once and then updated in place, so references handed out
            // earlier follow later updates.
            if (m_CurrentPosition_mm == null)
                m_CurrentPosition_mm = new Point3D();
            m_CurrentPosition_mm.X = lPosition.X;
            m_CurrentPosition_mm.Y = lPosition.Y;
            m_CurrentPosition_mm.Z = lExpetedZAxis;

            return Result.MOTFN_OK;
        }
		
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public GALDELIO.Core.Client.IContracts.Enumerations.Result SetCAACalibrationKey(string theKey)
        {
            // A null key is rejected. An empty key is accepted and written as a bare prefix.
            if (theKey == null)
                return Result.MOTFN_PARAMETER;

            // Without a configured calibration file name, MACHINE_NOT_READY is returned.
            if (m_Pritalio == null || m_Pritalio.PritalioSettings == null || string.IsNullOrEmpty(m_Pritalio.PritalioSettings.CalibrationFile))
                return Result.MACHINE_NOT_READY;

            string lCalibrationFile = m_Pritalio.PritalioSettings.CalibrationFile;
            m_Pritalio.AddPathInformation(ref lCalibrationFile);
            // The file is located with path information added. Only the file is edited here; the
            // loaded correction in memory is not touched.
            if (!File.Exists(lCalibrationFile))
                return Result.SYSTEM_FILE_NOT_FOUND;

            CAAManagerData lFileData = new CAAManagerData();
            bool lLoadResult = CAAFileReaderWriter.LoadDataFromFile(lCalibrationFile, ref lFileData);
            if (!lLoadResult)
                return Result.MOTFN_CORRFILE;
            // If StringsFromFile is not already a List, the lines are copied into one so they can
            // be edited. A null source gives an empty list.
            List<string> lLines = lFileData.StringsFromFile as List<string>;
            if (lLines == null)
            {
                lLines = new List<string>();
                if (lFileData.StringsFromFile != null)
                {
                    foreach (string lStr in lFileData.StringsFromFile)
                    {
                        lLines.Add(lStr);
                    }
                }
            }

            #region find line that contains key and replace it
            // For example, the key "AB12" gives the line "//CalibKey = AB12".
            string lTheCompleteKeyLine = CalibKeyPrefix + theKey;
            bool lIsKeyReplaced = false;
            
            // The first line that is not a plain // comment is replaced, whether it is an existing
            // key line or the first non-comment line. Only if every line is a plain comment is the
            // key inserted as the first line.
            for (int lLoopCount = 0; lLoopCount < lLines.Count && !lIsKeyReplaced; lLoopCount++)
            {
                // CAA Comment, continue
                if (lLines[lLoopCount].StartsWith("//") && !lLines[lLoopCount].StartsWith(CalibKeyPrefix, StringComparison.InvariantCultureIgnoreCase))
                    continue;
                lLines[lLoopCount] = lTheCompleteKeyLine;
                lIsKeyReplaced = true;
            }
            #endregion

            if (!lIsKeyReplaced)
                lLines.Insert(0, lTheCompleteKeyLine);
            lFileData.StringsFromFile = lLines;
            // The file is saved in the type it was loaded with. A failed save is reported as
            // MOTFN_MOVEEXECCMD.
            bool lSaveOk = CAAFileReaderWriter.SaveDataToFile(lFileData, lFileData.CurrentFileType, lCalibrationFile);

            if (!lSaveOk)
                return Result.MOTFN_MOVEEXECCMD;

            // The in-memory key changes only when the current calibration came from a file.
            if (m_Pritalio.PritalioSettings.CalibrationRead == CalibrationReadState.CalibrationFromFile)
                m_Pritalio.PritalioSettings.CalibrationKey = theKey;

            return Result.MOTFN_OK;
        }
		
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public GALDELIO.Core.Client.IContracts.Enumerations.Result IsCAACalibrationKeyAllowed(string theKey, out bool isKeyAllowed)
        {
            // Machines that do not require a key accept any key.
            if (!m_Pritalio.RequiresCalibrationWithKey)
            {
                isKeyAllowed = true;
                return Result.MOTFN_OK;
            }
            string lKeyStringIn    = theKey;
            string lKeyStringMachine = m_Pritalio.PritalioSettings.CalibrationKey;
            // Both sides are trimmed when non-empty, so " ab12 " matches "AB12".
            if (!string.IsNullOrEmpty(lKeyStringIn))
                lKeyStringIn = lKeyStringIn.Trim();
            if (!string.IsNullOrEmpty(lKeyStringMachine))
                lKeyStringMachine = lKeyStringMachine.Trim();

            try
            {
                // Compares case-insensitively. Two nulls are equal, but null and an empty string
                // are not. Every path returns MOTFN_OK, and the answer is in isKeyAllowed.
                isKeyAllowed = string.Equals(lKeyStringIn, lKeyStringMachine, StringComparison.InvariantCultureIgnoreCase);
            }
            catch (Exception)
            {
                isKeyAllowed = false;
            }
            return Result.MOTFN_OK;
        }
    }
}
