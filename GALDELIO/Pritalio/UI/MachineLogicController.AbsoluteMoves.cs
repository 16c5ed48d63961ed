/*
 * Moves the machine head to an absolute 4D position on a click or jog request, and can also send
 * it to the centre of the service area. The public overload raises MachiningPointClicked and then
 * runs a fixed sequence: Z height first, then pen up, then X, then Y (the Y method depends on
 * machine and board type), then the Z2 angle, then the backside correction, and finally pen down.
 * The processing mode is switched to jog for the whole sequence, and the saved mode is restored
 * before every return. Single-axis moves go through moveAbsXY and take the other axis from
 * myLastPos.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using GALDELIO.Pritalio.Machines;

using GALDELIO.Core;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.FaultMonitor;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.ParameterServer;

using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;

using GALDELIO.CPro2DBase.UI;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Enumerations;

using GALDELIO.Core.CAAManager;

using System.Runtime.CompilerServices;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// Interface between the gui and the machine(s).
    /// </summary>
    public partial class MachineLogicController : GALDELIO.CPro2DBase.UI.MachineLogicController
    {
        //--	Public functions	------------------------------------------------ 

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result MoveToAbsPos(Point4D thePos)
        {
            if (MachiningPointClicked != null)
            {
                // Passes the subscribers the target X/Y, the last known X/Y and the active head as
                // an int, before any axis moves.
                MachiningPointClicked(this, new Point4DEventArgs(thePos.X, thePos.Y, myLastPos.X, myLastPos.Y, (int)Pritalio.Head.ActiveHead));
            }
            return MoveToAbsPos(thePos, false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result MoveToAbsPos(Point4D thePos, bool theHeadUpWhileMove)
        {
            // Starts as eProcessed so that the final return reports success unless one of the
            // steps returns early with its own result.
            Result aOpRes = Result.eProcessed;
            bool aItDidShowAzesViewPort = false;
            ViewFramePositioning viewFramePositioning = null;
            Boolean anAxisYHasToMove, anAxisXHasToMove, anAngleHasToMove, aPointIsOutsideMachiningArea;
            Boolean anUpPositionIsOnly = false;
            bool autoScaleViewTmp = false;
            bool importantMessageBeforeMachining = false;
            Boolean anAngleCorrectionHasToMove = false; //--- only for 4-th axes ---
            // Saves the caller's processing mode. Every exit path below writes it back after the
            // temporary switch to jog.
            ProcessingMode aSetProcessingMode = ((Machine2D)Pritalio).ProcessingMode;
            var requestUserToShowManualOperationMessage = false;

            //--- When manual operations are performed, processing mode is set to Jog ---
            Pritalio.ProcessingMode = GALDELIO.CPro2DBase.Machines.Enumerations.ProcessingMode.ePMJog;

            // A negative Z means "keep the current height", so the last known Z is reused. For
            // example, -1 with a last Z of 2.5 becomes 2.5. A jog hands positive infinity for an
            // axis it leaves where it is.
            if (thePos.Z < 0.0 || double.IsPositiveInfinity(thePos.Z))
            {
                thePos.Z = myLastPos.Z;
            }

            if (Pritalio.ActiveOperations.Contains(ActiveOperation.eAOCarriageUpDown))
            {
                anUpPositionIsOnly = true;
            }
            //--- Show whole picture, when machine has to moved ---
            if (UILogicController.MainFrame is FormMainFrame)
            {
                viewFramePositioning = ((FormMainFrame)UILogicController.MainFrame).PositioningViewFrame;
                // The view frame object is locked only while its auto-scale flag is read and
                // changed, so other code that locks the same frame sees a consistent value.
                Monitor.Enter(viewFramePositioning);
                // Remembers whether auto-scaling was already allowed. The pen-down step at the end
                // turns it on again only in that case.
                autoScaleViewTmp = viewFramePositioning.AllowAutoScaleView;
                viewFramePositioning.AllowAutoScaleView = true;
                // Records that the main frame is a FormMainFrame, which the final step relies on
                // when it casts MainFrame again without a type check.
                aItDidShowAzesViewPort = true;
                if (autoScaleViewTmp)
                    viewFramePositioning.AllowAutoScaleView = true;
                Monitor.Exit(viewFramePositioning);
            }

            //--- Test, if the car will be move in x and y direction ---
            // Movements smaller than 0.001 are treated as no movement.
            anAxisXHasToMove = Math.Abs(thePos.X - myLastPos.X) > 0.001;
            // Example: a target X of 10.0005 against a last X of 10.0 gives a difference of
            // 0.0005, which is not above 0.001, so X stays put.
            anAxisYHasToMove = Math.Abs(thePos.Y - myLastPos.Y) > 0.001;
            // Positive infinity in Z2 means the jog leaves the angle unchanged, so that axis is
            // never moved in that case.
            anAngleHasToMove = !double.IsPositiveInfinity(thePos.Z2) && Math.Abs(thePos.Z2 - myLastPos.Z2) > 0.001;

            if (myMachine != null)
            {
                // Allowed-movement limits are set only for targets inside the working area, and
                // only when the last position differs from the all-infinity point.
                if (WorkingArea.IsInside(thePos) && myLastPos != new Point4D(double.PositiveInfinity, double.PositiveInfinity, double.PositiveInfinity, double.PositiveInfinity))
                    disableNotAllowedMovings(thePos);
            }

            // Z is negative here only when the reused last Z was itself negative; a NaN Z also
            // fails this test. Both cases take the branch that drives Z to 0.0.
            if ((thePos.Z >= 0))
            {
                //--- TEST, if Z not goes in the WorkingArea ----
                aPointIsOutsideMachiningArea = isPointOutsideWorkingArea(thePos);

                // A target outside the working area aborts the move only when a carriage up/down
                // operation is active. Otherwise the move goes on and moveAbsZ gets that same flag
                // as false.
                if (aPointIsOutsideMachiningArea)
                {
                    if (Pritalio.ActiveOperations.Contains(ActiveOperation.eAOCarriageUpDown))
                    {
                        Pritalio.ProcessingMode = aSetProcessingMode;
                        return Result.eDataBoundariesExceeded;
                    }
                }

                //--- Axis is moved up ---
                aOpRes = moveAbsZ(thePos.Z, ((Machine2D)this.Pritalio).ActiveOperations.Contains(ActiveOperation.eAOCarriageUpDown));

                //--- We want to go only to up position ---
                if (anUpPositionIsOnly)
                {
                    Pritalio.ProcessingMode = aSetProcessingMode;
                    return aOpRes;
                }

                //--- An error was returned ---
                if (aOpRes != Result.eProcessed)
                {
                    Pritalio.ProcessingMode = aSetProcessingMode;
                    return aOpRes;
                }
            }
            else
            {
                // Z is driven to 0.0 before moving on to the XY steps; this result is not checked.
                moveAbsZ(0.0, true);
            }

            // The manual-operation message is considered only if lifting the pen succeeds.
            if (setPenState(PenState.ePenUp) == Result.Success)
            {
                //--- Inform user that movement has to be done ---

                if ((Pritalio.MachineType == PritalioTypes.S63) ||
                     (Pritalio.MachineType == PritalioTypes.S100) ||
                     (Pritalio.MachineType == PritalioTypes.ePritalioPRE103) ||
                     (Pritalio.MachineType == PritalioTypes.ePritalio_BT200) ||
                     (Pritalio.MachineType == PritalioTypes.ePritalio_BT103))
                {
                    // On these machine types only a Y movement can request the message; on all
                    // others an X or Y movement can.
                    if (anAxisYHasToMove && (importantMessageBeforeMachining))
                    {
                        requestUserToShowManualOperationMessage = true;
                    }
                }
                else
                {
                    if ((anAxisXHasToMove || anAxisYHasToMove) && (importantMessageBeforeMachining))
                    {
                        requestUserToShowManualOperationMessage = true;
                    }
                }
            }

            if (requestUserToShowManualOperationMessage)
            {
                if (UILogicController.MainFrame is FormMainFrame)
                {
                    viewFramePositioning = ((FormMainFrame)UILogicController.MainFrame).PositioningViewFrame;
                    viewFramePositioning.ShowManualOperationMessage(false);
                }
            }


            // RepositionMode returns false for every X, so the reposition lane move and the later
            // up-only flag are skipped in this class.
            if (RasterSettings.RepositionMode(thePos.X))
            {
                moveToRepositionLane(thePos.X);
            }

            //--- Axis is moved to new X start position ---
            if (anAxisXHasToMove)
            {
                // X moves before Y, and the move waits for the cover to close; a failure here
                // stops the sequence before any Y move.
                aOpRes = MoveAbsX(thePos.X, true);

                if (RasterSettings.RepositionMode(thePos.X))
                {
                    anUpPositionIsOnly = true;
                }

                if (aOpRes != Result.eProcessed)
                {
                    Pritalio.ProcessingMode = aSetProcessingMode;
                    return aOpRes;
                }
            }

            //--- Axis is moved to new Y start position ---
            if (anAxisYHasToMove)
            {
                // Machines other than S100, S63 and PRE103 move Y through moveAbsY, which keeps X
                // at myLastPos.X. The listed types go through MoveAbsYForBottomToDown instead.
                if (Pritalio.MachineType != PritalioTypes.S100 && Pritalio.MachineType != PritalioTypes.S63 && Pritalio.MachineType != PritalioTypes.ePritalioPRE103)
                {
                    aOpRes = moveAbsY(thePos.Y, true);

                    //--- We want to go only to up position ---
                    if (anUpPositionIsOnly)
                    {
                        // Returns after the Y move when only the up position was requested.
                        Pritalio.ProcessingMode = aSetProcessingMode; return aOpRes;
                    }

                    //--- An error was returned ---
                    if (aOpRes != Result.eProcessed)
                    {
                        Pritalio.ProcessingMode = aSetProcessingMode; return aOpRes;
                    }
                }
                else if (Pritalio.CardType == BoardTypes.eCP103)
                {
                    // With a CP103 board the bed height is derived from the target, for example Y
                    // = 50 and a tool diameter of 3 give 47. This is set before the Y move is
                    // attempted.
                    Pritalio.MachiningBedHeight = thePos.Y - Pritalio.ToolDiameter;
                    aOpRes = Pritalio.MoveAbsYForBottomToDown(thePos.Y);
                    if (aOpRes != Result.eProcessed)
                    {
                        //--- An error was returned ---
                        Pritalio.ProcessingMode = aSetProcessingMode; return aOpRes;
                    }
                }
                else if (Pritalio.MachineType == PritalioTypes.S100)
                {
                    // S100 machines without a CP103 board derive the bed height the same way, Y
                    // minus the tool diameter.
                    Pritalio.MachiningBedHeight = thePos.Y - Pritalio.ToolDiameter;
                    aOpRes = Pritalio.MoveAbsYForBottomToDown(thePos.Y);
                    if (aOpRes != Result.eProcessed)
                    {
                        //--- An error was returned ---
                        Pritalio.ProcessingMode = aSetProcessingMode; return aOpRes;
                    }
                }
                else if (Pritalio.CardType == BoardTypes.eC103)
                {
                    // Other boards move Y without changing the bed height.
                    aOpRes = Pritalio.MoveAbsYForBottomToDown(thePos.Y);
                    if (aOpRes != Result.eProcessed)
                    {
                        //--- An error was returned ---
                        Pritalio.ProcessingMode = aSetProcessingMode; return aOpRes;
                    }
                }
                else
                {
                    aOpRes = Pritalio.MoveAbsYForBottomToDown(thePos.Y);
                    if (aOpRes != Result.eProcessed)
                    {
                        //--- An error was returned ---
                        Pritalio.ProcessingMode = aSetProcessingMode; return aOpRes;
                    }
                }
            }
            if (ConnectedMachine == PritalioTypes.ePritalioC4)
            {
                // On C4 machines the last Z2 is refreshed from the expected position of Z axis 1.
                // anAngleHasToMove was computed earlier from the previous value, so this refresh
                // does not change that decision.
                myLastPos.Z2 = Pritalio.ZAxis1.ExpectedZPosition_mm;
            }

            if (anAngleHasToMove)
            {
                // The angle is driven after X and Y have reached their targets.
                aOpRes = moveAbsZ2(thePos.Z2, true);

                //--- An error was returned ---
                if (aOpRes != Result.eProcessed)
                {
                    Pritalio.ProcessingMode = aSetProcessingMode; return aOpRes;
                }
            }
            if (Pritalio.BacksideMode == BacksideModes.eMillBacksideWidthAntialiasing)
            {
                // In backside antialiasing mode the origin is translated for the target, mirror
                // axis included. An X correction follows only when a mirror axis is set.
                Pritalio.translateOrigin(thePos, Pritalio.MirrorAxis, true);
                if (Pritalio.MirrorAxis != MirroringAxisType.eMirrorNone)
                {
                    // The corrected X comes from the machine's recalculation and is moved like a
                    // normal X move that waits for the cover.
                    aOpRes = MoveAbsCorrection(Pritalio.RecalculatedCorrectionX(ref anAngleCorrectionHasToMove), true);
                    if (aOpRes != Result.eProcessed)
                    {
                        Pritalio.ProcessingMode = aSetProcessingMode;
                        return aOpRes;
                    }
                }
            }

            // Auto-scaling is re-enabled only if lowering the pen succeeds, the view allowed it
            // before and the frame was captured at the start.
            if (setPenState(PenState.ePenDown) == Result.Success)
            {
                if (autoScaleViewTmp)
                {
                    if (aItDidShowAzesViewPort)
                    {
                        if ((viewFramePositioning = ((FormMainFrame)UILogicController.MainFrame).PositioningViewFrame) != null)
                        {
                            viewFramePositioning.AllowAutoScaleView = true;
                        }
                    }
                }
            }

            Pritalio.ProcessingMode = aSetProcessingMode;
            // Reaching this line means no step returned an error, so the method reports
            // eProcessed.
            return Result.eProcessed;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MoveToCenterOfServiceArea()
        {
            Rect2D aServiceArea;

            // Only the UHF head and the automatic non-UHF mode have a service area here; any other
            // head leaves the machine where it is.
            switch (Pritalio.Head.ActiveHead)
            {
                case HeadTypes.eUHF:
                case HeadTypes.eNoUHFAutomatic:
                    // Switches to the UHF head before the area is read, so the move below is made
                    // with that head active.
                    switchHeadType(HeadTypes.eUHF);
                    aServiceArea = Pritalio.Profile.ServiceAreaUHF;

                    break;

                default:
                    return;
            }

            // Z and Z2 are both 0.0. Z therefore moves to 0.0 instead of keeping the last height,
            // and the angle moves whenever the last Z2 differs from 0 by more than 0.001.
            Point4D aCenterOfServiceArea = new Point4D(aServiceArea.Center.X, aServiceArea.Center.Y, 0.0, 0.0);

            // Uses the one-argument overload, so MachiningPointClicked is raised for this move
            // too.
            MoveToAbsPos(aCenterOfServiceArea);
        }

        #region single-axis moves of the click move
        /// <summary>Raster settings of the moves: these machines have no raster reposition lane.</summary>
        static class RasterSettings
        {
            /// <summary>
            /// Returns false for any X value.
            /// </summary>
            internal static bool RepositionMode(double theX) { return false; }
        }

        /// <summary>Moves the head along X to the reposition lane at the given X.</summary>
        Result moveToRepositionLane(double theX) { return MoveAbsX(theX, true); }

        /// <summary>Moves the head along X, Y unchanged.</summary>
        Result MoveAbsX(double theX, bool theWaitForCoverClosing) { return moveAbsXY(theX, myLastPos.Y, theWaitForCoverClosing); }

        /// <summary>Moves the head along Y, X unchanged.</summary>
        Result moveAbsY(double theY, bool theWaitForCoverClosing) { return moveAbsXY(myLastPos.X, theY, theWaitForCoverClosing); }

        /// <summary>Moves the head along X by the backside correction.</summary>
        Result MoveAbsCorrection(double theX, bool theWaitForCoverClosing) { return MoveAbsX(theX, theWaitForCoverClosing); }
        #endregion
    }
}
