/*
 * Builds deferred actions for the machine UI controller. The Z-axis factories return functions
 * that move the pen away and then move one of two Z axes, skipping the move when the head is
 * already at the target. The event factories return actions that update the positioning form, the
 * position display and the tool information from the vacuum state and from machine info codes.
 * Each factory captures its arguments in a closure that runs only when it is invoked. The
 * dispenser-empty and head-error cases share the isWaitingForDispenserDismount flag, so the
 * dispenser-empty case must run first for the matching head error to be suppressed.
 */
using System;
using System.Windows.Forms;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines;
using ExhaustState = GALDELIO.Core.Client.IContracts.Enumerations.State.ExhaustState;
using InfoType = GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType;
using PenState = GALDELIO.Core.Client.IContracts.Enumerations.State.PenState;

namespace GALDELIO.Pritalio.UI
{
    public partial class MachineLogicController : CPro2DBase.UI.MachineLogicController
    {
        #region private z axis methods

        /// <summary>
        /// The returned function sets the pen to Away first and returns any non-Ok result without
        /// moving. It then reads the real head position and returns Ok when Z is within 0.001 of
        /// the target: for Z 5.0004 and target 5.0 the difference is 0.0004, so MoveAbsZ is not
        /// called. If the position cannot be read, the move is issued.
        /// </summary>
        private Func<Result> CreateMoveZAxisAction(double theZ)
        {
            return () =>
            {
                Result theResult = Pritalio.Pen.SetPenState(PenState.Away);
                if (theResult != Result.Ok)
                    return theResult;

                Point4D thePos;
                if (Pritalio.Head.GetHeadPosition(CurrentPosition.Real, out thePos) == Result.Ok &&
                    Math.Abs(thePos.Z - theZ) < 0.001)
                    return Result.Ok;

                return Pritalio.ZAxis.MoveAbsZ(theZ);
            };
        }

        /// <summary>
        /// Works like CreateMoveZAxisAction, but compares the position's Z2 component and moves
        /// ZAxis1.
        /// </summary>
        private Func<Result> CreateMoveZAxis1Action(double theZ)
        {
            return () =>
            {
                Result theResult = Pritalio.Pen.SetPenState(PenState.Away);
                if (theResult != Result.Ok)
                    return theResult;

                Point4D thePos;
                if (Pritalio.Head.GetHeadPosition(CurrentPosition.Real, out thePos) == Result.Ok &&
                    Math.Abs(thePos.Z2 - theZ) < 0.001)
                    return Result.Ok;

                return Pritalio.ZAxis1.MoveAbsZ(theZ);
            };
        }

        #endregion

        #region private event method

        /// <summary>
        /// While the exhaust state is anything other than Away, the action only marks the form as
        /// vacuum-active. Otherwise it clears alignment and topography, but only when the vacuum
        /// table is mounted and no manual tool exchange is running. A missing depth adjuster counts
        /// the same as one that is not adjusting. The form may be null.
        /// </summary>
        private Action CreateVacuumStateUpdate(ViewFramePositioning aForm)
        {
            return () =>
            {
                if (Pritalio.VacuumCleaner.CurrentState != ExhaustState.Away)
                {
                    if (aForm != null)
                        aForm.IsVacuumActive = true;
                    return;
                }

                var theAdjuster = Pritalio.ToolController.MillingDepthAdjuster;
                if ((theAdjuster == null || !theAdjuster.IsCurrentlyAdjusting) &&
                    !Pritalio.ToolController.ToolExchange.IsManualToolExchangeOngoing &&
                    Pritalio.PritalioSettings.IsVacuumTableMounted)
                    clearAlignmentAndTopography();

                if (aForm != null)
                    aForm.IsVacuumActive = false;
            };
        }

        /// <summary>
        /// Codes not listed in the switch leave the UI unchanged.
        /// </summary>
        private Action CreateInformationUpdate(ViewFramePositioning aForm, InfoEventArgs theArgs)
        {
            return () =>
            {
                Point4D thePos;

                switch ((PritalioInfoCodes) theArgs.Code)
                {
                    case PritalioInfoCodes.HeadPositionChanged:
                        // Unlike the other cases, a position change is ignored entirely when there
                        // is no form.
                        if (aForm == null)
                            return;
                        Pritalio.Head.GetHeadPosition(CurrentPosition.Setup, out thePos);
                        PositionDisplay.Instance.ShowPosition(thePos.X, thePos.Y);
                        aForm.HeadPosition = thePos;
                        break;

                    case PritalioInfoCodes.HeadChanged:
                        // The setup position is kept in myLastPos, a field shared with the rest of
                        // the controller.
                        Pritalio.Head.GetHeadPosition(CurrentPosition.Setup, out myLastPos);
                        updateHeadSelection();
                        PositionDisplay.Instance.ShowPosition(myLastPos.X, myLastPos.Y);
                        updateHeadAvailability();
                        if (aForm != null)
                        {
                            aForm.HeadPosition = myLastPos;
                            HeadTypes theHeadType = Pritalio.Head.HeadType;
                            aForm.HeadType = theHeadType;
                            aForm.IsDispenserMounted = theHeadType == HeadTypes.Dispenser;
                        }
                        UpdateToolInfo();
                        break;

                    case PritalioInfoCodes.DispenserEmpty:
                        AbortProcessing();
                        isWaitingForDispenserDismount = true;
                        // The previous IsUpdateEnabled value is restored after the message rather
                        // than set to true, so updates that were already off stay off.
                        bool wasUpdateEnabled = IsUpdateEnabled;
                        IsUpdateEnabled = false;
                        Messages.ShowDispenserEmptyMessage();
                        IsUpdateEnabled = wasUpdateEnabled;
                        updateHeadAvailability();
                        UpdateToolInfo();
                        break;

                    case PritalioInfoCodes.SensorFailed:
                        Messages.ShowSensorFailedMessage();
                        updateHeadAvailability();
                        UpdateToolInfo();
                        break;

                    case PritalioInfoCodes.HeadError:
                        // The first head error of type DispenserEmpty after an empty dispenser is
                        // consumed: the flag is cleared and no dialog is shown.
                        if (isWaitingForDispenserDismount && theArgs.TheType == InfoType.DispenserEmpty)
                        {
                            isWaitingForDispenserDismount = false;
                            return;
                        }

                        // Cancel drops the current tool and switches a dispenser head back to
                        // milling.
                        if (Messages.ShowHeadErrorMessage() == DialogResult.Cancel)
                        {
                            Pritalio.ToolController.CurrentTool = null;
                            if (Pritalio.Head.HeadType == HeadTypes.Dispenser)
                                Pritalio.Head.SetHeadType(HeadTypes.Milling, false);
                        }
                        updateHeadAvailability();
                        UpdateToolInfo();
                        break;

                    case PritalioInfoCodes.InformationMessage:
                    case PritalioInfoCodes.WarningMessage:
                        Messages.AddTextLine((PritalioInfoCodes) theArgs.Code);
                        updateHeadAvailability();
                        UpdateToolInfo();
                        break;

                    case PritalioInfoCodes.PenStateChanged:
                        updatePenStateView();
                        UpdateToolInfo();
                        break;

                    case PritalioInfoCodes.DepthLimiterChanged:
                        UpdateDepthLimiterStatus();
                        break;
                }
            };
        }

        #endregion
    }
}
