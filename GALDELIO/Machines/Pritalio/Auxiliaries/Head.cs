using GALDELIO.EventManagement;

using System;
using System.Collections.Generic;

using GALDELIO.CAAManager;
using GALDELIO.CAAManager.Contracts;
using GALDELIO.Core;
using GALDELIO.Core.Client;
using GALDELIO.Core.HelperClasses;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Client.IContracts.Interfaces;
using GALDELIO.Core.IContracts.Interfaces;
using GALDELIO.Core.Utility;
using GALDELIO.MotionIO.Control;
using GALDELIO.Machines.Pritalio.Machine;

namespace GALDELIO.Machines.Pritalio.Auxiliaries
{
    /// <summary>
    /// Tracks which exchangeable head is active and translates between that head's coordinates and
    /// the main (mill/drill) head coordinates, which are the ones the motion system uses.
    /// </summary>
    public class Head
    {
        #region members

        private HeadTypes m_ActiveHead;
        /// <summary>
        /// Keyed by head type. Setting a profile for a head again replaces the earlier profile.
        /// </summary>
        private Dictionary<HeadTypes, CAATransformationBuilder> m_TopographyProfiles;

        ///<summary>Hold a reference to the calling controller.</summary>
        private PritalioController m_Pritalio;

        #endregion members

        #region properties

        public HeadTypes ActiveHead
        {
            get
            {
                    return m_ActiveHead;
            }
            protected set
            {
                m_ActiveHead = value;
            }
        }

        public Result SetTopographyProfile(HeadTypes theHead, CAATransformationBuilder theAlgo)
        {
            if (m_TopographyProfiles == null)
            {
                m_TopographyProfiles = new Dictionary<HeadTypes, CAATransformationBuilder>();
            }
            m_TopographyProfiles[theHead] = theAlgo;
            return Core.Client.IContracts.Enumerations.Result.SUCCESS;
        }

        public CAATransformationBuilder GetTopographyProfile(HeadTypes theHead)
        {
            // Returns null when no profile has been set for this head; callers must handle that.
            if (m_TopographyProfiles == null || !m_TopographyProfiles.ContainsKey(theHead))
            {
                return null;
            }
            return m_TopographyProfiles[theHead];
        }
        #endregion properties

        #region methods

        public PritalioController Pritalio
        {
            get
            {
                    return m_Pritalio;
            }
            set
            {
                m_Pritalio = value;
            }
        }

        public Head(GALDELIO.Machines.Pritalio.Machine.PritalioController thePritalio)
        {
            m_Pritalio = thePritalio;
            // Unknown is never reported as available, so it can only be the state before the first
            // successful SetActiveHead.
            m_ActiveHead = HeadTypes.Unknown;
            m_TopographyProfiles = new Dictionary<HeadTypes, CAATransformationBuilder>();
        }

        /// <summary>
        /// Set a new active head.
        /// Prepare the usage of the new head, if this head can be used in the machine.
        /// </summary>
        /// <param name="theHead"></param>
        /// <returns></returns>
        public Result SetActiveHead(HeadTypes theHead, bool theMoveOffset)
        {
            // Re-selecting the active head does nothing and does not move the machine, even when
            // theMoveOffset is set.
            if (m_Pritalio == null) return Result.MACHINE_NOT_INITIALIZED;
            if (theHead == m_ActiveHead) return Core.Client.IContracts.Enumerations.Result.SUCCESS;

            if (!IsHeadAvailableForMachine(theHead))
                return Result.SETUP_INVALID;

            Result result = prepareHeadChange(theHead);

            if (result != Result.SUCCESS)
                return result;

            //make sure that the position is valid
            Point3D newPosition_mm = null;
            Result resultPos = Result.SUCCESS;
            // The position is read before m_ActiveHead changes, so it is expressed in the old
            // head's coordinates. The dispenser always needs it, even without theMoveOffset, to
            // check that it can work at the current spot.
            if (theMoveOffset || theHead == HeadTypes.Dispenser)
            {
                resultPos = GetHeadPosition(CurrentPosition.Expected, out newPosition_mm);
            }

            //check if dispenser can be used on this position 
            if (theHead == HeadTypes.Dispenser &&
                resultPos == Result.SUCCESS && 
                newPosition_mm != null &&
                !m_Pritalio.Movement.IsValidPositionForDispenser(newPosition_mm.X, newPosition_mm.Y))
            {
                // now move to a valid position
                Result clampResult;
                if (newPosition_mm.X < m_Pritalio.PritalioSettings.WorkingArea_mm.XMin || 
                    newPosition_mm.Y < m_Pritalio.PritalioSettings.WorkingArea_mm.YMin)
                {
                    // min(XMax;max(x,XMin))
                    clampResult = m_Pritalio.Movement.MoveAbs(
                        Math.Min(m_Pritalio.PritalioSettings.WorkingArea_mm.XMax, 
                        Math.Max(m_Pritalio.PritalioSettings.WorkingArea_mm.XMin, newPosition_mm.X)),
                        Math.Min(m_Pritalio.PritalioSettings.WorkingArea_mm.YMax, 
                        Math.Max(m_Pritalio.PritalioSettings.WorkingArea_mm.YMin, newPosition_mm.Y)));
                }
                else
                {
                    // max(XMin;min(x,XMax))
                    clampResult = m_Pritalio.Movement.MoveAbs(
                        Math.Max(m_Pritalio.PritalioSettings.WorkingArea_mm.XMin, 
                        Math.Min(m_Pritalio.PritalioSettings.WorkingArea_mm.XMax, newPosition_mm.X)),
                        Math.Max(m_Pritalio.PritalioSettings.WorkingArea_mm.YMin,
                        Math.Min(m_Pritalio.PritalioSettings.WorkingArea_mm.YMax, newPosition_mm.Y)));
                }

                if (clampResult != Result.SUCCESS)
                {
                    return clampResult;
                }

                // Clearing the flag stops the later offset move: the clamped MoveAbs above has
                // already put the machine inside the working area, so the old position is not
                // driven to again in dispenser coordinates.
                theMoveOffset = false;
            }

            // and finally remember it
            m_ActiveHead = theHead;

            m_Pritalio.EventsAndMessages.firePritalioControllerInfo(this, 
                new InfoEventArgs(PritalioController.ThisModuleId, 0, DateTime.Now.ToString(), 
                InfoType.GENERAL, (int)LogMessageIdentifiers.ID_MESSAGE_NORMAL, String.Format("Active head changed to {0}.",theHead)));

            // newPosition_mm is still in the old head's coordinates. Driving it with the new
            // active head makes the new head land where the old head was, and the machine shifts
            // by the difference of the two offsets.
            if (theMoveOffset && newPosition_mm != null && resultPos == Result.SUCCESS)
            {
                // calculate the new position    
                Rect3D head_Area = null;
                Result headsResult = GetActiveHeadSoftFrame(out head_Area);

                if (headsResult != Result.SUCCESS || head_Area == null)
                {
                    return Result.POSITION_OUTSIDE_WORK_AREA;
                }

                // test if the move destinationis inside the soft frame of the new head
                // if so, move there
                if (!head_Area.IsInside(newPosition_mm))
                {
                    return Result.POSITION_OUTSIDE_WORK_AREA;
                }

                Result resultOffset = this.MoveAbs(new Point2D(newPosition_mm.X, newPosition_mm.Y));

                return resultOffset;
            }

            return Result.SUCCESS;
        }

        /// <summary>
        /// Perform actions in order to prepare the head swap.
        /// For most tools this just updates the member variables.
        /// For the dispenser, we have to move the Z-Axes to top, and move the pen and the tool to top.
        /// </summary>
        /// <param name="theHead"></param>
        /// <returns></returns>
        private Result prepareHeadChange(HeadTypes theHead)
        {
            switch (theHead)
            {
                case HeadTypes.Dispenser:
                    // if the camera is the active. the pen is already at hom position,
                    // because we required the pen to lift up for the camera
                    if (m_ActiveHead != HeadTypes.Camera)
                    {
                        // pen will be lifted only if not already in the desired state
                        Result penResult = m_Pritalio.Pen.SetPenState(PenState.Up);
                        if (penResult != Result.SUCCESS)
                        {
                            // A hardware error from the pen is tolerated only when the pen is
                            // known not to be down (state other than ON). Any other failure, or a
                            // pen that still reports ON, aborts the head change.
                            if (penResult != Result.DEVICE_HW_ERROR || m_Pritalio.Pen.CurrentState == State.TripleState.ON)
                            {
                                return penResult;
                            }
                        }
                    }
                    // A negative ActiveToolId means no spindle tool is mounted, so nothing needs
                    // to be removed before the dispenser is used.
                    if (m_Pritalio.ToolController != null &&
                        m_Pritalio.ToolController.ActiveToolId >= 0)
                    {
                        Result toolResult = m_Pritalio.ToolController.RemoveTool();
                        if (toolResult != Result.SUCCESS)
                        {
                            return toolResult;
                        }
                    }

                    // This check uses the expected position in machine coordinates. SetActiveHead
                    // checks again later with the converted position.
                    Point2D pos = m_Pritalio.Movement.GetExpectedPosition();
                    if (!m_Pritalio.Movement.IsValidPositionForDispenser(pos.X, pos.Y))
                    {
                        return Core.Client.IContracts.Enumerations.Result.DISPENSER_POSITION_INVALID;
                    }

                    break;
                case HeadTypes.MillDrill:
                    // if the camera is the active. the pen is already at hom position,
                    // because we required the pen to lift up for the camera
                    if (m_ActiveHead != HeadTypes.Camera && m_ActiveHead != HeadTypes.Unknown)
                    {
                        // pen will be lifted only if not already in the desired state
                        Result resultPen = m_Pritalio.Pen.SetPenState(PenState.Up);
                        if (resultPen != Result.SUCCESS)
                        {
                            if (resultPen != Result.DEVICE_HW_ERROR || m_Pritalio.Pen.CurrentState == State.TripleState.ON)
                            {
                                return resultPen;
                            }
                        }
                    }
                    // The cached mode flag is trusted only when it is true; when it is false the
                    // sensor is asked directly, so a stale false cannot skip the cleanup.
                    bool isInDispense = m_Pritalio.Dispenser.IsInDispenseMode;

                    if (!isInDispense)
                    {
                        Result readResult = m_Pritalio.Dispenser.CheckTemperatureSensorState(out isInDispense);

                        // DEVICE_ALREADY_RUNNING counts as a successful read here; every other
                        // non-success result aborts the change.
                        if (readResult != Result.SUCCESS && readResult != Result.DEVICE_ALREADY_RUNNING)
                        {
                            return readResult;
                        }
                    }
                    
                    // Keeps removing the dispense tool, or the dispenser parts when no tool is
                    // mounted, until the temperature sensor no longer reports dispense mode. If
                    // the sensor keeps reporting it and every call succeeds, this loop does not
                    // end.
                    while (isInDispense)
                    {
                        if (m_Pritalio.Dispenser.ActiveDispenseTool != null)
                        {
                            Result toolRemoveResult = m_Pritalio.Dispenser.RemoveTool();
                            if (toolRemoveResult != Result.SUCCESS)
                            {
                                return toolRemoveResult;
                            }
                        }
                        else
                        {
                            m_Pritalio.Dispenser.RemoveDispenserParts();
                        }

                        Result readResult = m_Pritalio.Dispenser.CheckTemperatureSensorState(out isInDispense);

                        if (readResult != Result.SUCCESS && readResult != Result.DEVICE_ALREADY_RUNNING)
                        {
                            return readResult;
                        }
                    }
                    break;
                case HeadTypes.Camera:
                default:
                    break;
            }

            return Result.SUCCESS;
        }

        /// <summary>
        /// Test if a given head is present and available for use.
        /// </summary>
        /// <param name="theHead"></param>
        /// <returns></returns>
        public bool IsHeadAvailableForMachine(HeadTypes theHead)
        {
            switch (theHead)
            {
                case HeadTypes.Camera:
                    // Only an explicit ON counts as present; any other camera state makes the
                    // camera unavailable.
                    return m_Pritalio.PritalioSettings.Camera.HasCamera == State.TripleState.ON;
                case HeadTypes.Dispenser:
                    return m_Pritalio.SupportsDispenser;
                case HeadTypes.MillDrill:
                    return true;
            }

            return false;
        }

        #region CalcPositions

        /// <summary>
        /// The currently active head offset.
        /// </summary>
        internal Point2D ActiveHeadOffset_mm
        {
            get
            {
                // The result of GetOffset is ignored. When the offset is not valid, the value
                // returned is the -9999 marker point, not an exception.
                Point2D theOffset;
                GetOffset(m_ActiveHead, out theOffset);
                return theOffset;
            }
        }

        public Result GetHeadPosition(CurrentPosition thePositionDescription, out Point3D thePosition_mm)
        {
            return GetHeadPosition(m_ActiveHead, thePositionDescription, out thePosition_mm);
        }

        public Result GetHeadPosition(HeadTypes theHead, CurrentPosition thePositionDescription, out Point3D theCurrentPosition_mm)
        {
            if (m_Pritalio == null || m_Pritalio.Movement == null || m_Pritalio.ZAxis == null)
            {
                // -9999 is the marker for "no position" used across this class; always check the
                // Result before using the point.
                theCurrentPosition_mm = new Point3D(-9999, -9999, -9999);
                return Result.MACHINE_NOT_INITIALIZED;
            }

            Point2D posXY;
            double posZ;
            // get the current head position
            if (thePositionDescription == CurrentPosition.Expected)
            {
                // expected position
                posXY = m_Pritalio.Movement.GetExpectedPosition();
                posZ = m_Pritalio.ZAxis.ExpectedZPosition_mm;
            }
            else
            {
                if (m_Pritalio.Movement.CurrentPosition_mm == null)
                {
                    theCurrentPosition_mm = new Point3D(-9999, -9999, -9999);
                    return Result.MACHINE_NOT_INITIALIZED; // should reeally not happen, but let's play safe
                }
                // get the current position from hardware encoders
                posXY = new Point2D(m_Pritalio.Movement.CurrentPosition_mm.X, m_Pritalio.Movement.CurrentPosition_mm.Y);
                posZ = m_Pritalio.Movement.CurrentPosition_mm.Z;
            }

            // convert this position
            Point2D convertedPosXY;
            // Only X and Y are converted; Z is passed through unchanged for every head.
            Result resultConv = ConvertMainHeadToHeadPosition(theHead, posXY, out convertedPosXY);
            if (resultConv != Result.SUCCESS || convertedPosXY == null)
            {
                if (resultConv == Result.SUCCESS)
                {
                    resultConv = Result.POSITION_INVALID;
                }
                theCurrentPosition_mm = new Point3D(-9999, -9999, -9999);
                return resultConv;
            }

            // output
            theCurrentPosition_mm = new Point3D(convertedPosXY.X, convertedPosXY.Y, posZ);

            return Result.SUCCESS;
        }

        /// <summary>
        /// Get the current head's working area in head coordinates.
        /// </summary>
        /// <param name="theWorkingArea_mm"></param>
        /// <returns></returns>
        public Result GetActiveHeadWorkingArea(out Rect2D theWorkingArea_mm)
        {
            return GetWorkingArea(m_ActiveHead, out theWorkingArea_mm);
        }

        /// <summary>
        /// Get the given head's working area in head coordinates.
        /// </summary>
        /// <param name="theWorkingArea_mm"></param>
        /// <returns></returns>
        public Result GetWorkingArea(HeadTypes theHead, out Rect2D theWorkingArea_mm)
        {
            if (m_Pritalio != null &&
                m_Pritalio.PritalioSettings != null &&
                m_Pritalio.PritalioSettings.WorkingArea_mm != null)
            {
                // The camera uses its own area limited by the field of view. If that cannot be
                // determined, it falls back to the generic conversion of the machine working area
                // below.
                if (theHead == HeadTypes.Camera)
                {
                    Result result = getCameraWorkingArea(out theWorkingArea_mm);
                    if (result == Result.SUCCESS && theWorkingArea_mm != null)
                    {
                        return Result.SUCCESS;
                    }
                }

                // min corner
                Rect2D rect = m_Pritalio.PritalioSettings.WorkingArea_mm;

                Point2D minCorner;
                Result resultStart = ConvertMainHeadToHeadPosition(theHead, new Point2D(rect.XMin, rect.YMin), out minCorner);

                if (resultStart == Result.SUCCESS)
                {
                    Point2D maxCorner;
                    Result resultEnd = ConvertMainHeadToHeadPosition(theHead, new Point2D(rect.XMax, rect.YMax), out maxCorner);

                    if (resultEnd == Result.SUCCESS)
                    {
                        // The corners are converted separately. This assumes the head conversion
                        // keeps the axis directions, so that the converted min corner stays the
                        // min corner.
                        theWorkingArea_mm = new Rect2D(minCorner.X, maxCorner.X, minCorner.Y, maxCorner.Y);
                        return Result.SUCCESS;
                    }
                }
            }

            theWorkingArea_mm = new Rect2D(-9999, -9999, -9999, -9999);
            return Result.MACHINE_NOT_INITIALIZED;
        }

        /// <summary>
        /// Get the effective camera working area.
        /// Uses the smallest rect out of the provided work area 
        /// and the area covered by the camera field of view.
        /// </summary>
        /// <param name="theWorkingArea_mm"></param>
        /// <returns></returns>
        private Result getCameraWorkingArea(out Rect2D theWorkingArea_mm)
        {
            // theWorkingArea_mm is changed in place below, so the result is the intersection of
            // the field-of-view area and the soft frame in camera coordinates. Example:
            // field-of-view X 10..200 and soft frame X 0..180 give X 10..180.
            if (m_Pritalio.ToolController == null)
            {
                theWorkingArea_mm = null;
                return Result.OFFSET_INVALID;
            }
            Result result = m_Pritalio.ToolController.ToolExchange.GetCameraWorkingArea(out theWorkingArea_mm);

            if (result == Result.SUCCESS && theWorkingArea_mm != null && m_Pritalio.PritalioSettings.SoftFrame_mm != null)
            {
                // min corner
                Rect2D rect = m_Pritalio.PritalioSettings.SoftFrame_mm;

                Point2D minCorner;
                Result resultStart = ConvertMainHeadToHeadPosition(HeadTypes.Camera, new Point2D(rect.XMin, rect.YMin), out minCorner);

                if (resultStart == Result.SUCCESS)
                {
                    Point2D maxCorner;
                    Result resultEnd = ConvertMainHeadToHeadPosition(HeadTypes.Camera, new Point2D(rect.XMax, rect.YMax), out maxCorner);

                    if (resultEnd == Result.SUCCESS)
                    {
                        Rect2D camRect = new Rect3D(minCorner.X, maxCorner.X, minCorner.Y, maxCorner.Y, m_Pritalio.PritalioSettings.SoftFrame_mm.ZMin, m_Pritalio.PritalioSettings.SoftFrame_mm.ZMax);

                        theWorkingArea_mm.XMin = Math.Max(theWorkingArea_mm.XMin, camRect.XMin);
                        theWorkingArea_mm.XMax = Math.Min(theWorkingArea_mm.XMax, camRect.XMax);
                        theWorkingArea_mm.YMin = Math.Max(theWorkingArea_mm.YMin, camRect.YMin);
                        theWorkingArea_mm.YMax = Math.Min(theWorkingArea_mm.YMax, camRect.YMax);


                        return Result.SUCCESS;
                    }
                }

            }

            // A field-of-view area may already have been written to the out parameter even though
            // this returns failure; callers must go by the result.
            return Result.OFFSET_INVALID;
        }

        /// <summary>
        /// Get the current head's soft frame in head coordinates.
        /// </summary>
        /// <param name="theSoftFrame_mm"></param>
        /// <returns></returns>
        public Result GetActiveHeadSoftFrame(out Rect3D theSoftFrame_mm)
        {
            if (m_Pritalio != null &&
                m_Pritalio.PritalioSettings != null &&
                m_Pritalio.PritalioSettings.SoftFrame_mm != null)
            {
                // min corner
                Rect2D rect = m_Pritalio.PritalioSettings.SoftFrame_mm;

                Point2D minCorner;
                // The soft frame is converted with the active head's offset. Z limits are copied
                // unchanged because offsets are XY only.
                Result resultStart = ConvertMainHeadToActiveHeadPosition(new Point2D(rect.XMin, rect.YMin), out minCorner);

                if (resultStart == Result.SUCCESS)
                {
                    Point2D maxCorner;
                    Result resultEnd = ConvertMainHeadToActiveHeadPosition(new Point2D(rect.XMax, rect.YMax), out maxCorner);

                    if (resultEnd == Result.SUCCESS)
                    {
                        theSoftFrame_mm = new Rect3D(minCorner.X, maxCorner.X, minCorner.Y, maxCorner.Y, m_Pritalio.PritalioSettings.SoftFrame_mm.ZMin, m_Pritalio.PritalioSettings.SoftFrame_mm.ZMax);
                        return Result.SUCCESS;
                    }
                }

            }

            theSoftFrame_mm = new Rect3D(-9999, -9999, -9999, -9999, -9999, -9999);
            return Result.MACHINE_NOT_INITIALIZED;
        }
        #endregion CalcPositions

        #region Move

        /// <summary>
        /// Move active head to origin.
        /// It moves the Z-axis up to the soft frame's z-min position.
        /// Then it moves the pos_xy to the soft frame's min xy position.
        /// 
        /// If the soft frame is not fully contained in the hard frame, this
        /// might result in an error.
        /// 
        /// </summary>
        /// <returns></returns>
        public Result MoveToOrigin()
        {
            Rect3D head_Area = null;
            Result headsResult = GetActiveHeadSoftFrame(out head_Area);
            if (headsResult != Result.SUCCESS)
            {
                return headsResult;
            }

            // lift Z
            Result zResult = m_Pritalio.ZAxis.MoveAbsZ(Math.Max(head_Area.ZMin, 0));
            if (zResult != Result.SUCCESS)
            {
                return zResult;
            }

            // drive
            Result moveResult = this.MoveAbs(
                Math.Max(head_Area.XMin, 0),
                Math.Max(head_Area.YMin, 0));
            return moveResult;
        }

        /// <summary>
        /// Move the head to an absolute position.
        /// The position is provided in active head coordinates.
        /// </summary>
        /// <param name="theX_mm">X-Position in mm in head-coordinates</param>
        /// <param name="theY_mm">Y-Position in mm in head-coordinates</param>
        /// <returns></returns>
        public Result MoveAbs(double theX_mm, double theY_mm)
        {
            return MoveAbs(new Point2D(theX_mm, theY_mm));
        }

        /// <summary>
        /// Move the head to an absolute position.
        /// The position is provided in active head coordinates.
        /// </summary>
        /// <param name="thePosition_mm">Absolute position in mm in head-coordinates</param>
        /// <returns></returns>
        public Result MoveAbs(Point2D thePosition_mm)
        {
            // transform into motor coordinate system
            Point2D converted;
            Result convertResult = ConvertToMainHeadPosition(thePosition_mm, out converted);
            if (convertResult != Result.SUCCESS)
            {
                return convertResult;
            }
            return m_Pritalio.Movement.MoveAbs(converted);
        }

        /// <summary>
        /// Move the head to an absolute position.
        /// The position is provided in active head coordinates.
        /// </summary>
        /// <param name="theX_mm">X-Position in mm in head-coordinates</param>
        /// <param name="theY_mm">Y-Position in mm in head-coordinates</param>
        /// <returns></returns>
        public Result MoveAbs(double theX_mm, double theY_mm, bool theCheckForSafePath)
        {
            return MoveAbs(new Point2D(theX_mm, theY_mm), theCheckForSafePath);
        }

        /// <summary>
        /// Move the head to an absolute position.
        /// The position is provided in active head coordinates.
        /// </summary>
        /// <param name="thePosition_mm">Absolute position in mm in head-coordinates</param>
        /// <returns></returns>
        public Result MoveAbs(Point2D thePosition_mm, bool theCheckForSafePath)
        {
            // transform into motor coordinate system
            Point2D converted;
            Result convertResult = ConvertToMainHeadPosition(thePosition_mm, out converted);
            if (convertResult != Result.SUCCESS)
            {
                return convertResult;
            }
            return m_Pritalio.Movement.MoveAbs(converted, theCheckForSafePath);
        }

        /// <summary>
        /// Move along a circular arc and adjust angle of the head (A axis).
        /// </summary>
        /// <param name="theCenter_mm">Arc cenzer in head coordinates</param>
        /// <param name="theAngle_rad">Arc angle in head coodrinates and the angle by which Phi axis is rotated</param>
        /// <returns></returns>
        public Result MoveArcAbsolute(Point2D theCenter_mm, double theAngle_rad)
        {
            Point2D converted;
            Result convertResult = ConvertToMainHeadPosition(theCenter_mm, out converted);
            if (convertResult != Result.SUCCESS)
            {
                return convertResult;
            }
            // Only the arc centre is converted; the angle is the same in head and main
            // coordinates.
            return m_Pritalio.Movement.MoveArcAbsolute(converted, theAngle_rad);
        }

        /// <summary>
        /// Move the head to a relative position.
        /// </summary>
        /// <param name="theDistance_mm">Relative position in mm in head-coordinates</param>
        /// <returns></returns>
        public Result MoveRel(Point2D theDistance_mm)
        {
            // The distance is passed on without conversion. A pure translation offset gives the
            // same relative move in every head system.
            return m_Pritalio.Movement.MoveRel(theDistance_mm);
        }

        /// <summary>
        /// Move the head to a relative position.
        /// </summary>
        /// <param name="theDistance_mm">Relative position in mm in head-coordinates</param>
        /// <returns></returns>
        public Result MoveRel(Point2D theDistance_mm, bool theCheckForSafePath)
        {
            return m_Pritalio.Movement.MoveRel(theDistance_mm, theCheckForSafePath);
        }

        #endregion Move

        #region conversion
        /// <summary>
        /// Convert a point in active head coordinates to main head coordinates.
        /// </summary>
        /// <param name="thePosition_mm"></param>
        /// <param name="theConvertedPosition_mm"></param>
        /// <returns></returns>
        private Result ConvertToMainHeadPosition(Point2D thePosition_mm, out Point2D theConvertedPosition_mm)
        {
            return ConvertToMainHeadPosition(m_ActiveHead, thePosition_mm, out theConvertedPosition_mm);
        }

        /// <summary>
        /// Convert coordinates from a given source head with the given source coordinates
        /// into the coordinates of the main reference head.
        /// Example:
        /// Pass coordinates form camera system as source coordinates and it will return
        /// the project coordinates
        /// </summary>
        /// <param name="theOriginalHead"></param>
        /// <param name="thePosition_mm"></param>
        /// <param name="theConvertedPosition_mm"></param>
        /// <returns></returns>
        private Result ConvertToMainHeadPosition(HeadTypes theOriginalHead, Point2D thePosition_mm, out Point2D theConvertedPosition_mm)
        {
            // On failure the out value is still the input point, not a marker, so callers must
            // check the result before using it.
            theConvertedPosition_mm = thePosition_mm;

            if (m_Pritalio == null || m_Pritalio.PritalioSettings == null)
            {
                return Result.MACHINE_NOT_INITIALIZED;
            }

            // Mill/drill is the reference head, so its coordinates are machine coordinates without
            // change. Unknown is handled the same way.
            switch (theOriginalHead)
            {
                case HeadTypes.Camera:
                    // convert camera -> main
                    if (m_Pritalio.Camera == null || !m_Pritalio.PritalioSettings.CameraOffset_mmSpecified)
                    {
                        return Result.OFFSET_INVALID;
                    }
                    theConvertedPosition_mm = m_Pritalio.Camera.GetMachineCoordinate(thePosition_mm);
                    break;
                case HeadTypes.Dispenser:
                    // convert dispenser -> main
                    if (m_Pritalio.Dispenser == null || !m_Pritalio.PritalioSettings.DispenserSettings.CurrentOffsetXY_mmValid)
                    {
                        return Result.OFFSET_INVALID;
                    }
                    theConvertedPosition_mm = m_Pritalio.Dispenser.GetMachineCoordinate(thePosition_mm);
                    break;
                case HeadTypes.MillDrill:
                default:
                    theConvertedPosition_mm = thePosition_mm;
                    break;
            }

            return Core.Client.IContracts.Enumerations.Result.SUCCESS;
        }

        /// <summary>
        /// Convert a point in project coordinates to active head coordinates.
        /// </summary>
        /// <param name="thePosition_mm"></param>
        /// <param name="theConvertedPosition_mm"></param>
        /// <returns></returns>
        private Result ConvertMainHeadToActiveHeadPosition(Point2D thePosition_mm, out Point2D theConvertedPosition_mm)
        {
            return ConvertMainHeadToHeadPosition(m_ActiveHead, thePosition_mm, out theConvertedPosition_mm);
        }

        /// <summary>
        /// Convert a point in project coordinates to the rectanginates in a 
        /// given head coordinate system.
        /// </summary>
        /// <param name="theHead"></param>
        /// <param name="thePosition_mm"></param>
        /// <param name="theConvertedPosition_mm"></param>
        /// <returns></returns>
        private Result ConvertMainHeadToHeadPosition(HeadTypes theHead, Point2D thePosition_mm, out Point2D theConvertedPosition_mm)
        {
            // Same contract as the reverse conversion: on failure the input point is returned
            // unchanged.
            theConvertedPosition_mm = thePosition_mm;
            
            if(m_Pritalio == null || m_Pritalio.PritalioSettings == null)
            {
                return Result.MACHINE_NOT_INITIALIZED;
            }

            switch (theHead)
            {
                case HeadTypes.Camera:
                    // convert main -> camera
                    if (m_Pritalio.Camera == null || !m_Pritalio.PritalioSettings.CameraOffset_mmSpecified)
                    {
                        return Result.OFFSET_INVALID;
                    }
                    theConvertedPosition_mm = m_Pritalio.Camera.GetCameraCoordinate(thePosition_mm);
                    break;
                case HeadTypes.Dispenser:
                    // convert main -> dispenser
                    if (m_Pritalio.Dispenser == null || !m_Pritalio.PritalioSettings.DispenserSettings.CurrentOffsetXY_mmValid)
                    {
                        return Result.OFFSET_INVALID;
                    }
                    theConvertedPosition_mm = m_Pritalio.Dispenser.GetDispenserCoordinate(thePosition_mm);
                    break;
                case HeadTypes.MillDrill:
                default:
                    theConvertedPosition_mm = thePosition_mm;
                    break;
            }

            return Core.Client.IContracts.Enumerations.Result.SUCCESS;
        }
        #endregion conversion

        #region offset adjustment
        internal Result GetOffset(HeadTypes theHead, out Point2D theOffset_mm)
        {
            // Camera and dispenser return this -9999 marker on failure, together with
            // MACHINE_NOT_INITIALIZED.
            theOffset_mm = new Point2D(-9999, -9999);
            switch (theHead)
            {
                case HeadTypes.Camera:
                    if (m_Pritalio != null && m_Pritalio.PritalioSettings != null && m_Pritalio.PritalioSettings.CameraOffset_mmSpecified)
                    {
                        m_Pritalio.PritalioSettings.CameraOffset_mm.CopyValuesTo(ref theOffset_mm);
                        return Core.Client.IContracts.Enumerations.Result.SUCCESS;
                    }
                    return Core.Client.IContracts.Enumerations.Result.MACHINE_NOT_INITIALIZED;
                case HeadTypes.Dispenser:
                    if (m_Pritalio != null && m_Pritalio.PritalioSettings != null && m_Pritalio.PritalioSettings.DispenserSettings.CurrentOffsetXY_mmValid)
                    {
                        m_Pritalio.PritalioSettings.DispenserSettings.CurrentOffsetXY_mm.CopyValuesTo(ref theOffset_mm);
                        return Core.Client.IContracts.Enumerations.Result.SUCCESS;
                    }
                    return Core.Client.IContracts.Enumerations.Result.MACHINE_NOT_INITIALIZED;
                case HeadTypes.MillDrill:
                default:
                    // The mill/drill head defines the coordinate origin, so its offset is always
                    // zero.
                    theOffset_mm = new Point2D(0, 0);
                    return Core.Client.IContracts.Enumerations.Result.SUCCESS;
            }
        }

        internal Result SetOffset(HeadTypes theHead, Point2D theOffset_mm)
        {
            switch (theHead)
            {
                case HeadTypes.Camera:
                    if (m_Pritalio != null && m_Pritalio.PritalioSettings != null)
                    {
                        // A new point is stored, so later changes by the caller to theOffset_mm do
                        // not affect the settings. This does not set the "specified" or "valid"
                        // flags that the conversions check.
                        m_Pritalio.PritalioSettings.CameraOffset_mm = new Point2D(theOffset_mm.X, theOffset_mm.Y);
                        return Core.Client.IContracts.Enumerations.Result.SUCCESS;
                    }
                    return Core.Client.IContracts.Enumerations.Result.MACHINE_NOT_INITIALIZED;
                case HeadTypes.Dispenser:
                    if (m_Pritalio != null && m_Pritalio.PritalioSettings != null)
                    {
                        m_Pritalio.PritalioSettings.DispenserSettings.CurrentOffsetXY_mm = new Point2D(theOffset_mm.X, theOffset_mm.Y);
                        return Core.Client.IContracts.Enumerations.Result.SUCCESS;
                    }
                    return Core.Client.IContracts.Enumerations.Result.MACHINE_NOT_INITIALIZED;
                case HeadTypes.MillDrill:
                default:
                    // The mill/drill offset is fixed at zero and cannot be set.
                    return Core.Client.IContracts.Enumerations.Result.HEADTYPE_INVALID;
            }
        }
        #endregion offset adjustment
        #endregion methods
    }
} // end namespace GALDELIO.Machines.Pritalio.Auxiliaries
