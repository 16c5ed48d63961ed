/*
 * Tracks which tool head of a Pritalio machine is active, switches between heads and converts
 * positions between each head's own coordinates and the main head's coordinates. SetActiveHead
 * checks availability, calls prepareHeadChange to lift the pen, unload tools and empty the
 * dispenser, may pull the dispenser into its valid area, records the new head in m_ActiveHead and
 * fires an info event. It then may move the new head to where the old head stood. Every absolute
 * move goes through ConvertToMainHeadPosition with m_ActiveHead before reaching the controller's
 * Movement, so the active head decides the frame. The two Z1 fields carry a mill height from
 * leaving the mill to returning to it, and head offsets are read from and written into the
 * controller's settings.
 */
using ID = GALDELIO.Core.Client.IContracts.Enumerations.ID;
using System;
using System.Drawing;
using System.Windows.Forms;

using GALDELIO.CPro2DBase.Machines.Auxiliaries;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.CoverSwitches;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.MovementControlling;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.Core.CAAManager;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.Pritalio.Machines.Auxiliaries.Dispensing;
using GALDELIO.Pritalio.Machines.Enumerations;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.StateControlling.Messages;
using GALDELIO.Pritalio.Machines.ToolControlling;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines.Properties;

namespace GALDELIO.Pritalio.Machines.Auxiliaries
{
#pragma warning disable CA1506

    /// <summary>
    /// Representation of Pritalio head (like laser, dispenser and camera) module
    /// </summary>
    public class Head_Pritalio : HeadController
    {
        /// <summary>The Z1 position stored when the mill head was left, and whether one is stored.</summary>
        private double myPreChangeZ1Position;
        /// <summary>
        /// Set and cleared only in prepareHeadChange; it is cleared when the mill is left without a
        /// full Z1 axis, so a height saved during an earlier change is not restored after a later
        /// one.
        /// </summary>
        private bool myIsPreviousZ1Stored;

        /// <summary>
        /// The controller is handed to the base class; m_Pritalio later reads it back from
        /// m_Machine with an as-cast.
        /// </summary>
        public Head_Pritalio(PritalioController thePritalio)
            : base(thePritalio)
        {
        }

        #region Init

        /// <summary>
        /// Sets the topography algorithm for the given head.
        /// </summary>
        /// <param name="theHead">The head on which the algorithm should be set.</param>
        /// <param name="theAlgo">The algorithm to set.</param>
        /// <returns>The result of the action.</returns>
        public Result SetTopographyProfile(HeadTypes theHead, CAATransformationBuilder theAlgo)
        {
            // The dictionary is created lazily on the first set, and GetTopographyProfile treats a
            // null dictionary the same as an empty one.
            if (m_TopographyProfiles == null)
                m_TopographyProfiles = new System.Collections.Generic.Dictionary<HeadTypes, CAATransformationBuilder>();

            // The indexer replaces any profile already stored for this head instead of throwing; a
            // null algorithm can be stored and is later returned just as a missing entry would be.
            m_TopographyProfiles[theHead] = theAlgo;

			return Result.NoError;
        }

        /// <summary>
        /// Gets the topography algorithm for the given head.
        /// </summary>
        /// <param name="theHead">The head on which the algorithm should be set.</param>
        /// <returns>The algorithm, if it exists, <c>null</c> otherwise.</returns>
        public CAATransformationBuilder GetTopographyProfile(HeadTypes theHead)
        {
            // A missing dictionary and a missing key both give null, so a caller cannot tell "no
            // profiles at all" from "none for this head".
            if (m_TopographyProfiles == null || !m_TopographyProfiles.ContainsKey(theHead))
                return null;

            return m_TopographyProfiles[theHead];
        }

        #endregion

        #region Properties

        private PritalioController m_Pritalio
        {
            // The as-cast gives null when m_Machine is not a PritalioController; SetActiveHead and
            // the converters check for that, while the other methods dereference it directly.
            get { return m_Machine as PritalioController; }
        }

        #endregion

        /// <summary>
        /// Public access to the same controller that every method here uses for pen, dispenser,
        /// tools, axes and movement.
        /// </summary>
        public PritalioController Pritalio
        {
          get { return m_Pritalio; }
        }

        /// <summary>
        /// [ABSTRACT] Returns the physical working area of the camera in [mm].
        /// </summary>
        /// <param name="theWorkingArea_mm">The camera working area in [mm].</param>
        /// <returns>The result of the action.</returns>
        protected override GALDELIO.Core.Client.IContracts.Enumerations.Result getCameraWorkingArea(out Rect2D theWorkingArea_mm)
        {
            // The raw camera area comes from the tool controller's tool exchange; without a tool
            // controller the out value is null and the area is reported as not available.
            if (m_Pritalio.ToolController == null)
            {
                theWorkingArea_mm = null;
                return Result.FeatureNA;
            }

            // Any failure while reading the raw area is reported as FeatureNA, so callers see one
            // code for every reason the area is missing.
            var myResult = m_Pritalio.ToolController.ToolExchange.GetCameraWorkingArea(out theWorkingArea_mm);
            if (myResult != Result.NoError)
                return Result.FeatureNA;

            if (theWorkingArea_mm == null)
                return Result.FeatureNA;

            // The raw area is trimmed by the soft frame below; without a soft frame nothing can be
            // trimmed and the area is not available.
            if (m_Pritalio.PritalioSettings.Dimensions.SoftFrame_mm == null)
                return Result.FeatureNA;

            // Only the X/Y corners of the soft frame are converted to camera coordinates; its Z
            // limits are copied unchanged into the range below.
            Rect2D mySoftFrame = m_Pritalio.PritalioSettings.Dimensions.SoftFrame_mm.ToRect2D();

            // Camera positions of the soft frame corners
            myResult = convertMainHeadToHeadPosition(HeadTypes.Camera, new Point2D(mySoftFrame.XMin, mySoftFrame.YMin), out Point2D myCameraMin);
            // Each corner goes the opposite way to ConvertToMainHeadPosition: main head frame into
            // camera frame, through convertMainHeadToHeadPosition.
            if (myResult != Result.NoError)
                return Result.FeatureNA;

            myResult = convertMainHeadToHeadPosition(HeadTypes.Camera, new Point2D(mySoftFrame.XMax, mySoftFrame.YMax), out Point2D myCameraMax);
            if (myResult != Result.NoError)
                return Result.FeatureNA;

            // Built from the converted min and max corners; only its X and Y limits are used
            // afterwards.
            Rect3D myCameraRange = new Rect3D(myCameraMin.X, myCameraMax.X, myCameraMin.Y, myCameraMax.Y,
                                              m_Pritalio.PritalioSettings.Dimensions.SoftFrame_mm.ZMin,
                                              m_Pritalio.PritalioSettings.Dimensions.SoftFrame_mm.ZMax);

            // Intersects the raw camera area with the soft frame seen by the camera, one limit at
            // a time: raw X 0..300 and camera range X 20..280 give X 20..280, while raw X 50..250
            // stays 50..250.
            theWorkingArea_mm.XMin = Math.Max(theWorkingArea_mm.XMin, myCameraRange.XMin);
            theWorkingArea_mm.XMax = Math.Min(theWorkingArea_mm.XMax, myCameraRange.XMax);
            theWorkingArea_mm.YMin = Math.Max(theWorkingArea_mm.YMin, myCameraRange.YMin);
            theWorkingArea_mm.YMax = Math.Min(theWorkingArea_mm.YMax, myCameraRange.YMax);

            return Result.NoError;
        }

        /// <summary>
        /// Changes the active head in the given parameter, if possible.
        /// </summary>
        /// <param name="theHead">The head to change into.</param>
        /// <param name="theMoveOffset">If <c>true</c>, the head will be moved after the activation.</param>
        /// <returns>The result of the action.</returns>
        public override Result SetActiveHead(HeadTypes theHead, bool theMoveOffset)
        {
            // The cast in m_Pritalio failed or no machine is set, so no head can be changed.
            if (m_Pritalio == null)
                return Result.NotInitialized;

            // Selecting the head that is already active does nothing: no preparation, no event and
            // no move.
            if (theHead == m_ActiveHead)
                return Result.NoError;

            // Undefined and any head this machine lacks are rejected here, before anything is
            // changed.
            if (IsHeadAvailableForMachine(theHead) == false)
                return Result.HeadNotAvailable;

            // Preparation runs before the fast stop is touched and before m_ActiveHead changes, so
            // a failed preparation leaves the old head active.
            var myPreChangeResult = this.prepareHeadChange(theHead);
            if (myPreChangeResult != Result.NoError)
            {
                return myPreChangeResult;
            }

            // The fast stop state is saved so the finally block can put it back on every exit from
            // the try, including the early returns.
            bool myFastStopState = m_Pritalio.Cover.IsFastStopActive;

            try
            {
                // The fast stop stays switched on for the whole change, including the clamping
                // move and the move back below.
                m_Pritalio.Cover.SwitchFastStop(true);

                Result myResult = Result.NoError;
                Point3D myLastPos = null;

                // The current position is needed to move back afterwards or to check the dispenser
                // area, so the dispenser reads it even when theMoveOffset is false.
                if (true == theMoveOffset || theHead == HeadTypes.Dispenser)
                {
                    // Read while the old head is still active, so this is the position of the head
                    // being left.
                    myResult = GetHeadPosition(CurrentPosition.ActualSoft, out myLastPos);
                }

                // Bring the dispenser into its valid area
                if (theHead == HeadTypes.Dispenser && myResult == Result.NoError && myLastPos != null)
                {
                    // The dispenser is pulled into range when the position is invalid for it, or
                    // invalid for the laser when a laser exists.
                    if (m_Pritalio.Dispenser.IsValidPositionForDispenser(myLastPos.X, myLastPos.Y) == false ||
                        (m_Pritalio.PritalioLaser != null && m_Pritalio.PritalioLaser.IsValidPosition(myLastPos.X, myLastPos.Y) == false))
                    {
                        // The working area from the settings is the box the position is clamped
                        // into.
                        var myWorkingArea = m_Pritalio.PritalioSettings.WorkingArea_mm;

                        Result myClampResult;
                        // Both branches clamp X and Y into the working area: with X 0..300 and Y
                        // 0..200, a last position of (-5, 40) becomes (0, 40) and (350, 250)
                        // becomes (300, 200). The move uses Movement directly, without head
                        // conversion.
                        if (myLastPos.X < myWorkingArea.XMin || myLastPos.Y < myWorkingArea.YMin)
                            myClampResult = m_Pritalio.Movement.MoveAbs(
                                Math.Min(myWorkingArea.XMax, Math.Max(myWorkingArea.XMin, myLastPos.X)),
                                Math.Min(myWorkingArea.YMax, Math.Max(myWorkingArea.YMin, myLastPos.Y)));
                        else
                            myClampResult = m_Pritalio.Movement.MoveAbs(
                                Math.Max(myWorkingArea.XMin, Math.Min(myWorkingArea.XMax, myLastPos.X)),
                                Math.Max(myWorkingArea.YMin, Math.Min(myWorkingArea.YMax, myLastPos.Y)));

                        // A failed clamping move aborts before the head is switched; the finally
                        // block still restores the fast stop.
                        if (myClampResult != Result.NoError)
                            return myClampResult;

                        // Outside H103 the machine has just been moved to the clamped point, so
                        // the move back to the last position is dropped; on H103 it still runs and
                        // is then checked against the new head's arm borders.
                        if (m_Pritalio.MachineType != PritalioTypes.H103)
                            theMoveOffset = false;
                    }
                }

                // The switch is committed here; from now on every absolute move and conversion
                // uses the new head.
                m_ActiveHead = theHead;

                // fire event
                m_Pritalio.EventsAndMessages.firePritalioControllerInfo(this, new InfoEventArgs(
                    ID.ModuleID.HeadController,
                    0, DateTime.Now.ToString(),
                    GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.headactivated,
                    Priority.debugBlueInformation,
                    String.Format(Resources.Head_ActivateHead, theHead)));

                // The switch succeeded; without a request, a position or a good reading there is
                // nothing to move back to, so NoError is returned.
                if (!theMoveOffset || myLastPos == null || myResult != Result.NoError)
                    return Result.NoError;

                // Move head to the last position, if it is inside the arm borders
                Rect3D myArmBorders = null;
                // The last position must lie inside the new head's soft frame; if not,
                // InvalidHeadPosition is returned although the new head stays active.
                myResult = GetActiveHeadSoftFrame(out myArmBorders);
                if (myResult != Result.NoError || myArmBorders == null || !myArmBorders.IsInside(myLastPos))
                    return Result.InvalidHeadPosition;

                // MoveAbs converts from the new active head's frame, so the new head is brought to
                // the coordinates where the old head stood.
                return MoveAbs(new Point2D(myLastPos.X, myLastPos.Y));
            }
            finally
            {
                // Puts the fast stop back to the state it had before the change, whatever path
                // left the try block.
                m_Pritalio.Cover.SwitchFastStop(myFastStopState);
            }
        }

        /// <summary>
        /// Prepares the head change, i.e., enables the wanted head and disables it to get into a defined state.
        /// </summary>
        /// <param name="theWantedHead">The head to activate.</param>
        /// <returns>The result of the action.</returns>
        private Result prepareHeadChange(HeadTypes theWantedHead)
        {
            // Store the Z position when leaving the mill
            if (m_ActiveHead == HeadTypes.Mill && theWantedHead != HeadTypes.Mill &&
                this.Pritalio.ZAxis1 != null && this.Pritalio.ZAxis1.IsFullAxis)
            {
                // The mill's Z1 height is saved while the mill is still active; it is restored
                // when the mill is selected again.
                myPreChangeZ1Position = this.Pritalio.ZAxis1.ExpectedZPosition_mm;
                myIsPreviousZ1Stored = true;
            }
            else if (m_ActiveHead == HeadTypes.Mill)
            {
                // Leaving the mill without a full Z1 axis clears the flag, so no older height is
                // restored later.
                myIsPreviousZ1Stored = false;
            }

            // Each target head gets the preparation its own operation needs; every case returns a
            // result directly.
            switch (theWantedHead)
            {
                case HeadTypes.Mill:
                {
                    // The pen is lifted unless the change comes from the camera or from no defined
                    // head.
                    if (m_ActiveHead != HeadTypes.Camera && m_ActiveHead != HeadTypes.Undefined)
                    {
                        // turn pen off ...
                        Result myResult = m_Pritalio.Pen.SetPenState(GALDELIO.Core.Client.IContracts.Enumerations.State.PenState.PenUp);
                        // PenStateNotReached is tolerated only while the pen no longer reports
                        // PenDown; any other error, or that code with the pen still down, stops
                        // the change.
                        if (myResult != Result.NoError &&
                            (myResult != Result.PenStateNotReached || m_Pritalio.Pen.CurrentState == GALDELIO.Core.Client.IContracts.Enumerations.State.PenState.PenDown))
                            return myResult;
                    }

                    // Dispensing counts as active when the dispenser is in dispense mode or,
                    // failing that, when the temperature sensor reports it.
                    bool myIsDispensing = m_Pritalio.Dispenser.IsInDispenseMode;
                    if (!myIsDispensing)
                    {
                        Result myResult = m_Pritalio.Dispenser.CheckTemperatureSensorState(out myIsDispensing);
                        // An Undefined sensor result is accepted like NoError; any other error
                        // stops the change with a temperature check failure.
                        if (myResult != Result.NoError && myResult != Result.Undefined)
                            return Result.Dispenser_TemperatureCheckFailed;
                    }

                    // Repeats until the sensor no longer reports dispensing: the active dispense
                    // tool is removed if one is set, otherwise the dispenser parts are removed,
                    // and the sensor is checked again.
                    while (myIsDispensing)
                    {
                        if (m_Pritalio.Dispenser.ActiveDispenseTool != null)
                        {
                            // Failing to remove the dispense tool stops the change with its own
                            // code rather than the tool result.
                            if (m_Pritalio.Dispenser.RemoveTool() != Result.NoError)
                                return Result.Dispenser_ToolNotRemoved;
                        }
                        else
                        {
                            m_Pritalio.Dispenser.RemoveDispenserParts();
                        }

                        Result myResult = m_Pritalio.Dispenser.CheckTemperatureSensorState(out myIsDispensing);
                        if (myResult != Result.NoError && myResult != Result.Undefined)
                            return Result.Dispenser_TemperatureCheckFailed;
                    }

                    // Restore the stored Z position
                    if (this.Pritalio.ZAxis1 != null && this.Pritalio.ZAxis1.IsFullAxis && myIsPreviousZ1Stored)
                    {
                        // The saved height is used once; the flag is cleared so a later return to
                        // the mill does not move Z1 again without a new save.
                        this.Pritalio.ZAxis1.MoveAbsZ(myPreChangeZ1Position);
                        myIsPreviousZ1Stored = false;
                    }

                    return Result.NoError;
                }

                // Switching to the camera needs no preparation.
                case HeadTypes.Camera:
                {
                    return Result.NoError;
                }

                case HeadTypes.Dispenser:
                {
                    // For the dispenser the pen is lifted unless the camera was active, which here
                    // includes a change from no defined head.
                    if (m_ActiveHead != HeadTypes.Camera)
                    {
                        // turn pen off ...
                        Result myResult = m_Pritalio.Pen.SetPenState(GALDELIO.Core.Client.IContracts.Enumerations.State.PenState.PenUp);
                        if (myResult != Result.NoError &&
                            (myResult != Result.PenStateNotReached || m_Pritalio.Pen.CurrentState == GALDELIO.Core.Client.IContracts.Enumerations.State.PenState.PenDown))
                            return myResult;
                    }

                    // A non-negative ActiveToolId makes the tool controller unload its tool before
                    // the dispenser takes over.
                    if (m_Pritalio.ToolController != null && m_Pritalio.ToolController.ActiveToolId >= 0)
                    {
                        // Remove tool!
                        Result myResult = m_Pritalio.ToolController.RemoveTool();
                        if (myResult != Result.NoError)
                            return myResult;
                    }

                    // The expected main head position must already be valid for the dispenser;
                    // otherwise the change is refused with ActionNotAllowed.
                    Point2D myPosition = m_Pritalio.Movement.GetExpectedPosition();
                    if (m_Pritalio.Dispenser.IsValidPositionForDispenser(myPosition.X, myPosition.Y))
                        return Result.NoError;

                    return Result.ActionNotAllowed;
                }

                case HeadTypes.Laser:
                {
                    if (m_Pritalio.ActiveHeadIsCamera(m_ActiveHead) == false)
                    {
                    }

                    // For the laser the pen is lifted unless the camera was active, with the same
                    // tolerance for PenStateNotReached as the other heads.
                    if (m_ActiveHead != HeadTypes.Camera)
                    {
                        // turn pen off ...
                        Result myResult = m_Pritalio.Pen.SetPenState(GALDELIO.Core.Client.IContracts.Enumerations.State.PenState.PenUp);
                        if (myResult != Result.NoError &&
                            (myResult != Result.PenStateNotReached || m_Pritalio.Pen.CurrentState == GALDELIO.Core.Client.IContracts.Enumerations.State.PenState.PenDown))
                            return myResult;
                    }

                    // A loaded tool is unloaded before the laser takes over, as for the dispenser.
                    if (m_Pritalio.ToolController != null && m_Pritalio.ToolController.ActiveToolId >= 0)
                    {
                        // Remove tool!
                        Result myResult = m_Pritalio.ToolController.RemoveTool();
                        if (myResult != Result.NoError)
                            return myResult;
                    }

                    return Result.NoError;
                }

                // Any other head needs no preparation.
                default:
                {
                    return Result.NoError;
                }
            }
        }

        /// <summary>
        /// Checks if the given head type is available for the current machine.
        /// </summary>
        /// <param name="theHead">The head to check.</param>
        /// <returns><c>true</c> if available, otherwise <c>false</c>.</returns>
        public override bool IsHeadAvailableForMachine(HeadTypes theHead)
        {
            // Each head is checked against a different machine setting.
            switch (theHead)
            {
                case HeadTypes.Camera:
                {
                    // Only TripleState.True counts; False or any other value means there is no
                    // camera.
                    return m_Machine.Settings2D.Camera.HasCamera == GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState.True;
                }
                case HeadTypes.Dispenser:
                {
                    // Taken directly from the controller's dispenser support flag.
                    return m_Pritalio.SupportsDispenser;
                }
                case HeadTypes.Mill:
                {
                    // Every option state other than NotAvailable counts as available for the mill.
                    bool myIsMillEnabled = m_Pritalio.DefaultMillDrillAvailability != GALDELIO.Core.Client.IContracts.Enumerations.State.OptionState.NotAvailable;
                    return myIsMillEnabled;
                }
                case HeadTypes.Laser:
                {
                    // As for the mill, any laser option state other than NotAvailable makes the
                    // laser available.
                    bool myIsLaserEnabled = m_Pritalio.DefaultLaserAvailability != GALDELIO.Core.Client.IContracts.Enumerations.State.OptionState.NotAvailable;
                    return myIsLaserEnabled;
                }
                default:
                    // Undefined and unknown heads are never available, so SetActiveHead returns
                    // HeadNotAvailable for them.
                    return false; // No Head found
            }
        }

        /// <summary>
        /// Returns the current working area of the current active head.
        /// </summary>
        /// <param name="theWorkingArea_mm">The current working area.</param>
        /// <returns>The result of the action.</returns>
        public Result GetActiveHeadWorkingArea(out Rect2D theWorkingArea_mm)
        {
            // Passes the head that is active at the moment of the call, so the area changes after
            // every SetActiveHead.
            return GetWorkingArea(m_ActiveHead, out theWorkingArea_mm);
        }

        /// <summary>
        /// Moves the main head to the origin of the active head's soft frame.
        /// </summary>
        /// <returns>The result of the action.</returns>
        public Result MoveToOrigin()
        {
            Rect3D myBorders = null;
            // The target is the lower corner of the active head's soft frame; without a frame
            // nothing moves.
            Result myResult = GetActiveHeadSoftFrame(out myBorders);
            if (myResult != Result.NoError)
            {
                return myResult;
            }

            // check Z axis; use bordering value
            double myZ = Math.Max(myBorders.ZMin, 0);

            // The Z target is ZMin, raised to 0 if negative: ZMin -5 gives 0 and ZMin 3 gives 3. Z
            // is moved only when the expected height differs by 0.001 mm or more.
            if (Math.Abs(m_Pritalio.ZAxis.ExpectedZPosition_mm - myZ) >= 0.001)
            {
                myResult = m_Pritalio.ZAxis.MoveAbsZ(myZ);

                if (myResult != Result.NoError)
                {
                    return myResult;
                }
            }

            // X and Y are raised to 0 the same way: borders XMin -10 and YMin 5 give (0, 5). A
            // missing expected position always causes the move, and the target is in the active
            // head's frame because MoveAbs converts it.
            Point2D myPosition = new Point2D(Math.Max(myBorders.XMin, 0), Math.Max(myBorders.YMin, 0));
            if (m_Pritalio.Movement.GetExpectedPosition() == null || m_Pritalio.Movement.GetExpectedPosition().DistanceTo(myPosition) >= 0.001)
            {
                myResult = MoveAbs(myPosition);
            }

            // When no move was needed this is still the NoError from reading the soft frame.
            return myResult;
        }

        /// <summary>
        /// Movement of laser head - same as "Head_MoveAbs".
        /// - Nutzt Offsetkoordinate des jeweiligen Kopfes
        /// </summary>
        /// <remarks>Movements uses laser offset coordinates.</remarks>
        /// <param name="theX_mm">The x coordinate to move to [mm].</param>
        /// <param name="theY_mm">The y coordinate to move to [mm].</param>
        /// <returns>The result of the action.</returns>
        public Result MoveAbs(double theX_mm, double theY_mm)
        {
            // Builds a point and uses the conversion path of the point overload.
            return MoveAbs(new Point2D(theX_mm, theY_mm));
        }

        /// <summary>
        /// Movement of laser head - same as "Head_MoveAbs".
        /// - Nutzt Offsetkoordinate des jeweiligen Kopfes
        /// </summary>
        /// <remarks>Movements uses laser offset coordinates.</remarks>
        /// <param name="thePosition_mm">The destination to move to [mm].</param>
        /// <returns>The result of the action.</returns>
        public Result MoveAbs(Point2D thePosition_mm)
        {
            // The position is given in the active head's frame and converted to the main head
            // frame first.
            Result myResult = ConvertToMainHeadPosition(thePosition_mm, out Point2D myConvertedPosition);

            if (myResult != Result.NoError)
                return myResult;

            // Movement works in main head coordinates, which is why the conversion must come
            // first.
            return m_Pritalio.Movement.MoveAbs(myConvertedPosition);
        }

        /// <summary>
        /// Movement of laser head - same as "Head_MoveAbs".
        /// - Nutzt Offsetkoordinate des jeweiligen Kopfes
        /// </summary>
        /// <remarks>Movements uses laser offset coordinates.</remarks>
        /// <param name="theX_mm">The x coordinate to move to [mm].</param>
        /// <param name="theY_mm">The y coordinate to move to [mm].</param>
        /// <param name="theCheckForSafePath">If <c>true</c>, the system checks the requested movement for crashes and corrects invalid movements (default: true).</param>
        /// <returns>The result of the action.</returns>
        public Result MoveAbs(double theX_mm, double theY_mm, bool theCheckForSafePath)
        {
            // Same as the two-value overload, but passes the safe path flag on.
            return MoveAbs(new Point2D(theX_mm, theY_mm), theCheckForSafePath);
        }

        /// <summary>
        /// Movement of laser head - same as "Head_MoveAbs".
        /// - Nutzt Offsetkoordinate des jeweiligen Kopfes
        /// </summary>
        /// <remarks>Movements uses laser offset coordinates.</remarks>
        /// <param name="thePosition_mm">The destination to move to [mm].</param>
        /// <param name="theCheckForSafePath">If <c>true</c>, the system checks the requested movement for crashes and corrects invalid movements (default: true).</param>
        /// <returns>The result of the action.</returns>
        public Result MoveAbs(Point2D thePosition_mm, bool theCheckForSafePath)
        {
            // Conversion works as in the overload without the safe path flag.
            Result myResult = ConvertToMainHeadPosition(thePosition_mm, out Point2D myConvertedPosition);

            if (myResult != Result.NoError)
                return myResult;

            // The safe path flag is passed unchanged to Movement with the converted point.
            return m_Pritalio.Movement.MoveAbs(myConvertedPosition, theCheckForSafePath);
        }

        /// <summary>
        /// Movement of laser head - same as "Head_MoveArcAbs".
        /// - Nutzt Offsetkoordinate des jeweiligen Kopfes
        /// </summary>
        /// <remarks>Movements uses laser offset coordinates.</remarks>
        /// <param name="theCenter_mm">Center of arc [mm]</param>
        /// <param name="theAngle_rad">Rotation angle [rad]</param>
        /// <returns>The result of the action.</returns>
        public Result MoveArcAbsolute(Point2D theCenter_mm, double theAngle_rad)
        {
            // Only the centre is converted to the main head frame; the angle is passed on
            // unchanged.
            Result myResult = ConvertToMainHeadPosition(theCenter_mm, out Point2D myConvertedPosition);

            if (myResult != Result.NoError)
                return myResult;

            return m_Pritalio.Movement.MoveArcAbsolute(myConvertedPosition, theAngle_rad);
        }

        /// <summary>
        /// Movement of laser head - same as "Head_MoveRel".
        /// - Nutzt Offsetkoordinate des jeweiligen Kopfes
        /// </summary>
        /// <remarks>Movements uses laser offset coordinates.</remarks>
        /// <param name="theDistance_mm">Distances to move [mm]</param>
        /// <returns>The result of the action.</returns>
        public Result MoveRel(Point2D theDistance_mm)
        {
            // Relative distances are passed straight to Movement without head conversion, unlike
            // the absolute moves.
            return m_Pritalio.Movement.MoveRel(theDistance_mm);
        }

        /// <summary>
        /// Movement of laser head - same as "Head_MoveRel".
        /// - Nutzt Offsetkoordinate des jeweiligen Kopfes
        /// </summary>
        /// <remarks>Movements uses laser offset coordinates.</remarks>
        /// <param name="theDistance_mm">Distances to move [mm]</param>
        /// <param name="theCheckForSafePath">If <c>true</c>, the system checks the requested movement for crashes and corrects invalid movements (default: true).</param>
        /// <returns>The result of the action.</returns>
        public Result MoveRel(Point2D theDistance_mm, bool theCheckForSafePath)
        {
            // As the other MoveRel, without conversion, passing the safe path flag on.
            return m_Pritalio.Movement.MoveRel(theDistance_mm, theCheckForSafePath);
        }

        /// <summary>
        /// Converts a position to main head position
        /// </summary>
        /// <param name="thePosition_mm">The position that should be converted to main head position</param>
        /// <param name="theConvertedPosition_mm">The converted position</param>
        /// <returns>The result of the action</returns>
        public Result ConvertToMainHeadPosition(Point2D thePosition_mm, out Point2D theConvertedPosition_mm)
        {
            // Uses m_ActiveHead, so the same point gives different machine targets for different
            // active heads.
            return ConvertToMainHeadPosition(m_ActiveHead, thePosition_mm, out theConvertedPosition_mm);
        }

        /// <summary>
        /// Converts a position from the original head to the main head
        /// </summary>
        /// <param name="theOriginalHead">The head / unit on which the position was measured in </param>
        /// <param name="thePosition_mm">The position in the original head's coordinate system</param>
        /// <param name="theConvertedPosition_mm">The position in the main head's coordinate system</param>
        /// <returns>The result of the action</returns>
        private Result ConvertToMainHeadPosition(HeadTypes theOriginalHead, Point2D thePosition_mm, out Point2D theConvertedPosition_mm)
        {
            // On the early returns the caller gets the input point back unchanged.
            theConvertedPosition_mm = thePosition_mm;

            // Settings hold the validity flags checked below, so nothing can be converted without
            // them.
            if (m_Pritalio == null || m_Pritalio.PritalioSettings == null)
                return Result.NotInitialized;

            switch (theOriginalHead)
            {
                case HeadTypes.Camera:
                {
                    if (m_Pritalio.Camera == null)
                        return Result.FeatureNA;

                    // The camera converts its own coordinate into a machine coordinate.
                    theConvertedPosition_mm = m_Pritalio.Camera.GetMachineCoordinate(thePosition_mm);

                    // A converted point 9999 mm or more from the origin is reported as FeatureNA;
                    // the out value then holds that converted point, not the input.
                    if (theConvertedPosition_mm.DistanceTo(Point2D.Zero) >= 9999)
                        return Result.FeatureNA;

                    break;
                }
                case HeadTypes.Dispenser:
                {
                    if (m_Pritalio.Dispenser == null)
                        return Result.FeatureNA;

                    // The dispenser offset must be marked valid before its conversion is used.
                    if (m_Pritalio.PritalioSettings.Dispenser.CurrentOffsetXY_mmValid == false)
                    {
                        return Result.FeatureNA;
                    }

                    theConvertedPosition_mm = m_Pritalio.Dispenser.GetMachineCoordinate(thePosition_mm);

                    break;
                }

                case HeadTypes.Laser:
                {
                    if (m_Pritalio.PritalioLaser == null)
                        return Result.FeatureNA;

                    // Same rule for the laser: its XY offset must be marked valid.
                    if (m_Pritalio.PritalioSettings.Laser.OffsetXY_mmValid == false)
                    {
                        return Result.FeatureNA;
                    }

                    theConvertedPosition_mm = m_Pritalio.PritalioLaser.GetMachineCoordinate(thePosition_mm);
                    break;
                }

                // The mill and unknown heads are passed through unchanged, since the main head
                // frame is the mill's frame.
                case HeadTypes.Mill:
                default:
                {
                    theConvertedPosition_mm = thePosition_mm;
                    break;
                }
            }

            return Result.NoError;

        }

        /// <summary>
        /// Converts a position from the original head to the main head
        /// </summary>
        /// <param name="theHead">The head on which position to convert to</param>
        /// <param name="thePosition_mm">The position in the original head's coordinate system</param>
        /// <param name="theConvertedPosition_mm">The position in the main head's coordinate system</param>
        /// <returns>The result of the action</returns>
        protected override Result convertMainHeadToHeadPosition(HeadTypes theHead, Point2D thePosition_mm, out Point2D theConvertedPosition_mm)
        {
            // Reverse of ConvertToMainHeadPosition: a main head point goes into the given head's
            // frame; early returns give the input back.
            theConvertedPosition_mm = thePosition_mm;

            if (m_Pritalio == null || m_Pritalio.PritalioSettings == null)
                return Result.NotInitialized;

            switch (theHead)
            {
                case HeadTypes.Camera:
                {
                    if (m_Pritalio.Camera == null)
                        return Result.FeatureNA;

                    theConvertedPosition_mm = m_Pritalio.Camera.GetCameraCoordinate(thePosition_mm);

                    // Same 9999 mm limit as the forward camera conversion, with the out value
                    // holding the rejected point.
                    if (theConvertedPosition_mm.DistanceTo(Point2D.Zero) >= 9999)
                        return Result.FeatureNA;

                    break;
                }
                case HeadTypes.Dispenser:
                {
                    if (m_Pritalio.Dispenser == null)
                        return Result.FeatureNA;

                    // The reverse dispenser conversion needs the same valid offset flag as the
                    // forward one.
                    if (m_Pritalio.PritalioSettings.Dispenser.CurrentOffsetXY_mmValid == false)
                    {
                        return Result.FeatureNA;
                    }

                    theConvertedPosition_mm = m_Pritalio.Dispenser.GetDispenserCoordinate(thePosition_mm);

                    break;
                }
                case HeadTypes.Laser:
                {
                    if (m_Pritalio.PritalioLaser == null)
                        return Result.FeatureNA;

                    if (m_Pritalio.PritalioSettings.Laser.OffsetXY_mmValid == false)
                    {
                        return Result.FeatureNA;
                    }

                    // The laser reverse conversion, guarded by the same flags as the forward one.
                    theConvertedPosition_mm = m_Pritalio.PritalioLaser.GetLaserCoordinate(thePosition_mm);
                    break;
                }

                case HeadTypes.Mill:
                default:
                {
                    // The mill frame is the main head frame, so the point is returned unchanged.
                    theConvertedPosition_mm = thePosition_mm;
                    break;
                }
            }

            return Result.NoError;
        }

        /// <summary>
        /// Get Absolute offset between camera and head (not including actual position offsets) - Action needed?
        /// </summary>
        /// <param name="theHead">Current Head</param>
        /// <param name="thePosition_mm">The main position to offset</param>
        /// <param name="theOffset_mm">Offset [mm]</param>
        /// <returns>The result of the action.</returns>
        internal Result GetOffset(HeadTypes theHead, Point2D thePosition_mm, out Point2D theOffset_mm)
        {
            // The out value starts at (-9999, -9999) and stays there unless a branch overwrites
            // it.
            theOffset_mm = new Point2D(-9999, -9999);

            switch (theHead)
            {
                case HeadTypes.Laser:
                {
                    // Unlike the converters, missing settings or an invalid offset give
                    // NotInitialized here, not FeatureNA.
                    if (m_Pritalio == null || m_Pritalio.PritalioSettings == null)
                        return Result.NotInitialized;

                    if (m_Pritalio.PritalioSettings.Laser.OffsetXY_mmValid == false)
                        return Result.NotInitialized;

                    // The laser offset comes from Movement and may depend on the given position.
                    return m_Pritalio.Movement.GetLaserOffset(thePosition_mm, out theOffset_mm);
                }

                case HeadTypes.Camera:
                {
                    if (m_Pritalio == null || m_Pritalio.Movement == null)
                        return Result.NotInitialized;

                    // Passed by ref, so the sentinel stays in place if Movement does not write the
                    // offset.
                    return m_Pritalio.Movement.GetCameraOffset(thePosition_mm, ref theOffset_mm);
                }

                case HeadTypes.Dispenser:
                {
                    if (m_Pritalio == null || m_Pritalio.PritalioSettings == null)
                        return Result.NotInitialized;

                    // An invalid dispenser offset gives NotInitialized with the sentinel still in
                    // the out value.
                    if (m_Pritalio.PritalioSettings.Dispenser.CurrentOffsetXY_mmValid == false)
                        return Result.NotInitialized;

                    // The dispenser offset is the stored value copied into the out point; the
                    // given position is not used.
                    m_Pritalio.PritalioSettings.Dispenser.CurrentOffsetXY_mm.CopyValuesTo(ref theOffset_mm);
                    return Result.NoError;
                }

                case HeadTypes.Mill:
                default:
                {
                    // Just go for it, don't offset anything
                    theOffset_mm = new Point2D(0, 0);
                    return Result.NoError;
                }
            }
        }

        /// <summary>
        /// Sets the absolute offset between camera and head (not including actual position offsets) - Action needed?
        /// </summary>
        /// <param name="theHead">Current head</param>
        /// <param name="theOffset_mm">The new offset in [mm] to set.</param>
        /// <returns>The result of the action.</returns>
        internal Result SetOffset(HeadTypes theHead, Point2D theOffset_mm)
        {
            switch (theHead)
            {
                case HeadTypes.Camera:
                {
                    // A defined camera offset grid takes the place of a single offset, so setting
                    // one is refused.
                    if (m_Pritalio.Movement.IsCameraOffsetGridDefined)
                        return Result.ActionNotAllowed;

                    if (m_Pritalio == null || m_Pritalio.PritalioSettings == null)
                        return Result.NotInitialized;

                    // A new point is stored, so later changes to the caller's object do not alter
                    // the settings.
                    m_Pritalio.PritalioSettings.Camera.Offset_mm = new Point2D(theOffset_mm.X, theOffset_mm.Y);
                    return Result.NoError;
                }

                case HeadTypes.Dispenser:
                {
                    if (m_Pritalio == null || m_Pritalio.PritalioSettings == null)
                        return Result.NotInitialized;

                    // Stored as a new point; the validity flag checked by the converters is not
                    // changed here.
                    m_Pritalio.PritalioSettings.Dispenser.CurrentOffsetXY_mm = new Point2D(theOffset_mm.X, theOffset_mm.Y);
                    return Result.NoError;
                }

                case HeadTypes.Laser:
                {
                    if (m_Pritalio == null || m_Pritalio.PritalioSettings == null)
                        return Result.NotInitialized;

                    // Same as the dispenser: a copy of the offset is stored and its validity flag
                    // is left untouched.
                    m_Pritalio.PritalioSettings.Laser.OffsetXY_mm = new Point2D(theOffset_mm.X, theOffset_mm.Y);
                    return Result.NoError;
                }

                case HeadTypes.Mill:
                default:
                {
                    // The mill is the reference head and has no offset, so setting one is not
                    // supported.
                    return Result.CorrectionNotSupported;
                }
            }
        }
    }
#pragma warning restore CA1506
}
