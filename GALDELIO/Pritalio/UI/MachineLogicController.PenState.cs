/*
 * Moves the head to the manual tool-change position and sets the positioning panel's sections by
 * the head's position, pen state, head type and loaded tool. It also switches the vacuum and sets
 * the pen state for the chosen depth mode. MoveToToolChangePosition blocks the panel during the
 * move and then calls disableNotAllowedMovings with the position it reads afterwards.
 * setProcessingPenState picks a pen routine by depth mode. The pocket routine waits for pending
 * transactions, stops the spindle, readjusts the milling depth, moves XY again and restarts the
 * spindle before the pen is set. The methods share myMachineError, myTransactionID and
 * myProcessingZPos.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Text;
using GALDELIO.Core.ToolLibrary;


using GALDELIO.Core;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;

using GALDELIO.Core.Utility;

using GALDELIO.CPro2DBase;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.Machines.Auxiliaries;

using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.FaultMonitor;

using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.ToolControlling;
using GALDELIO.Core.Device.SyreDex;

namespace GALDELIO.Pritalio.UI
{
    public partial class MachineLogicController: CPro2DBase.UI.MachineLogicController
    {
        #region Move methods
        /// <summary>
        /// Whether the head counts as lifted; set while moving to the tool-change position and
        /// when the Z axis stands above zero.
        /// </summary>
        private bool IsHeadLifted { get; set; }


        /// <summary>
        /// Returns myMachineError from the retried move, passed through faultMonitoring as a
        /// MoveZero error; the axis readings, panel state, processing mode and head-lifted flag are
        /// all put back before that.
        /// </summary>
        public Result MoveToToolChangePosition()
        {
            FormMainFrame form = UILogicController.MainFrame as FormMainFrame;

            form.PositioningViewFrame.SetErrorReading('X', Result.Busy);
            form.PositioningViewFrame.SetErrorReading('Y', Result.Busy);
            form.PositioningViewFrame.SetErrorReading('Z', Result.Busy);

            form.PositioningViewFrame.Enabled = false;

            bool wasHeadLifted = IsHeadLifted;
            IsHeadLifted = true;

            // The machine runs in Normal processing mode only for the move; the old mode is
            // restored at 73, after the move and position read.
            GALDELIO.CPro2DBase.Machines.Enumerations.ProcessingMode oldProcessingMode = Pritalio.ProcessingMode;
            Pritalio.ProcessingMode = ProcessingMode.Normal;

            // The helper goes to RepeatWhileCoverOpenOrPressureLowOrTableOpen with the main frame
            // and two translated texts, so the utility can call it again; its final result is kept
            // for faultMonitoring.
            myMachineError =
                PritalioUtility.RepeatWhileCoverOpenOrPressureLowOrTableOpen(
                    moveToToolChangePosHelper,
                    Pritalio,
                    UILogicController.MainFrame,
                    TranslationController.tr("UnreadableText1", this),
                    TranslationController.tr("UnreadableText2", this));

            // The position after the move is kept in myLastPos and used below to decide which
            // panel sections are enabled.
            Pritalio.Head.GetHeadPosition(CurrentPosition.Axis, out myLastPos);

            form.PositioningViewFrame.SetErrorReading('X', Result.Success);
            form.PositioningViewFrame.SetErrorReading('Y', Result.Success);
            form.PositioningViewFrame.SetErrorReading('Z', Result.Success);

            Pritalio.ProcessingMode = oldProcessingMode;

            disableNotAllowedMovings(myLastPos);

            IsHeadLifted = wasHeadLifted;

            return faultMonitoring(
                myMachineError,errorUnit.MoveZero);
        }

        /// <summary>
        /// Wraps the tool-exchange move as a parameterless method so the retry utility can call it
        /// repeatedly.
        /// </summary>
        Result moveToToolChangePosHelper()
        {
            return ToolControllerUtility.MoveToManualToolExchangePosition(Pritalio);
        }

        #endregion

        #region Vacuum
        bool vacuumState
        {
            get
            {
                // Any state other than Off counts as on.
                return Pritalio.VacuumCleaner.CurrentState == GALDELIO.Core.Client.IContracts.Enumerations.State.ExhaustState.Off ? false : true;
            }

            set
            {
                if (value)
                {
                    Pritalio.VacuumCleaner.SetVacuumStatus(GALDELIO.Core.Client.IContracts.Enumerations.State.ExhaustState.On);
                }
                else
                {
                    Pritalio.VacuumCleaner.SwitchOff();

                    // Only switching off raises myDoReadFiducials; switching on leaves it as it
                    // was.
                    myDoReadFiducials = true;
                }
            }
        }
        #endregion

        #region pentyle view

        /// <summary>
        /// Does nothing if there is no machine or the position read fails, so the panel keeps its
        /// previous availability.
        /// </summary>
        internal void updateNotAllowedMovings()
        {
            Point4D aPoint;

            if (Pritalio != null)
            {
                Result err = Pritalio.Head.GetHeadPosition(CurrentPosition.Axis, out aPoint);

                if (err == Result.Success)
                    disableNotAllowedMovings(aPoint);
            }
        }

        /// <summary>
        /// All three sections are first enabled, and each later rule can only disable them. A
        /// section stays on only if no rule blocks it. Example: pen On, inside the working area and
        /// not over the ramp, on a non-Combi head with a moveable Z and tool id 3 gives head
        /// actions off and XY and Z on.
        /// </summary>
        void disableNotAllowedMovings(Point4D thePosition)
        {

            bool isNotAllowed;
            ViewFramePositioning aForm;

            // the machine's travel (its soft frame) and the working area of the mounted table, which
            // the moves and the jobs are checked against (a cover change checks them while the start-up runs)
            myMachineArea = Pritalio.Settings2D.Dimensions.SoftFrame_mm;
            myWorkingArea = Pritalio.Settings2D.WorkingArea_mm;

            aForm = (UILogicController.MainFrame as FormMainFrame).PositioningViewFrame;
            if (aForm != null)
            {
                // Being over the tool-magazine ramp blocks everything: it counts as not allowed
                // and also turns off head actions.
                bool isOverRamp = isPointOverToolMagazinRamp(thePosition);

                isNotAllowed = isPointOutsideWorkingArea(thePosition);
                isNotAllowed |= isOverRamp;

                aForm.Enabled = true;
                aForm.UpdateSectionsAvailability(ViewFramePositioning.Sections.XY_Positioning, true);
                aForm.UpdateSectionsAvailability(ViewFramePositioning.Sections.Z_Positioning, true);
                aForm.UpdateSectionsAvailability(ViewFramePositioning.Sections.WorkingHeadActions, true);

                // With the pen down, head actions are locked even where movement is allowed.
                if ((Pritalio.Pen.CurrentState == GALDELIO.Core.Client.IContracts.Enumerations.State.PenState.On) ||
                    isOverRamp)
                {
                    aForm.UpdateSectionsAvailability(ViewFramePositioning.Sections.WorkingHeadActions, false);
                }

                if (isNotAllowed)
                {
                    aForm.UpdateSectionsAvailability(ViewFramePositioning.Sections.XY_Positioning, false);
                    aForm.UpdateSectionsAvailability(ViewFramePositioning.Sections.Z_Positioning, false);
                    aForm.UpdateSectionsAvailability(ViewFramePositioning.Sections.WorkingHeadActions, false);
                }

                // On a combi head, Z moves need the spindle or laser running and any move needs a
                // model tool. On other heads, Z needs a moveable Z axis and any move needs a tool
                // number above zero.
                if (Pritalio.Head.ActiveHead == GALDELIO.CPro2DBase.Machines.Enumerations.HeadTypes.Combi)
                {
                    if (isSpindleOrLaserOff)
                        aForm.UpdateSectionsAvailability(ViewFramePositioning.Sections.Z_Positioning, false);

                    if (Pritalio.ToolController.CurrentlyLoadedTool == null)
                    {
                        aForm.UpdateSectionsAvailability(ViewFramePositioning.Sections.XY_Positioning, false);
                        aForm.UpdateSectionsAvailability(ViewFramePositioning.Sections.Z_Positioning, false);
                    }
                }
                else
                {
                    if (!Pritalio.ZAxis.IsMoveableAxis)
                        aForm.UpdateSectionsAvailability(ViewFramePositioning.Sections.Z_Positioning, false);

                    if (Pritalio.ToolController.ActiveToolId <= 0)
                    {
                        aForm.UpdateSectionsAvailability(ViewFramePositioning.Sections.XY_Positioning, false);
                        aForm.UpdateSectionsAvailability(ViewFramePositioning.Sections.Z_Positioning, false);
                    }
                }

                // Runs even when the checks above disabled sections, so the head buttons are
                // refreshed on every call with a panel.
                updateHeadAvailability();
            }

            // This only ever sets the flag; it is never cleared here.
            if (Pritalio.ZAxis.ExpectedZPosition_mm > 0.0)
                IsHeadLifted = true;
        }

        /// <summary>
        /// Shows on the positioning panel the head buttons of the heads the connected machine has.
        /// </summary>
        void setHeadAvailability(ViewFramePositioning theForm)
        {
            theForm.IsCameraExistent = Pritalio.Head.IsHeadAvailableForMachine(HeadTypes.Camera);
            theForm.IsMillDrillExistent = Pritalio.Head.IsHeadAvailableForMachine(HeadTypes.MillDrill);
            theForm.IsLaserExistent = Pritalio.Head.IsHeadAvailableForMachine(HeadTypes.Laser);
        }

        void updateHeadAvailability()
        {
            ViewFramePositioning aForm = (UILogicController.MainFrame as FormMainFrame).PositioningViewFrame;

            if (aForm != null)
            {
                // Control.Invoke runs the update on the panel's UI thread and waits for it to
                // finish.
                aForm.Invoke(new Action(() => setHeadAvailability(aForm)));
            }
        }

        #endregion

        #region ProcessPenState

        /// <summary>
        /// Any depth mode not listed here returns FunctionNotImplemented without touching the
        /// machine. Drilling and DrillingSteps both use the step routine with
        /// drillingStepModeStepDepth.
        /// </summary>
        Result setProcessingPenState(GALDELIO.Core.Client.IContracts.Enumerations.State.PenState theState, double theZPos, DepthProcessMode theZMode)
        {
            if (theZMode == DepthProcessMode.NotDefined)
                return setPenState(theState);

            if (theZMode == DepthProcessMode.Pocket)
                return setPenStatePocket(theState, theZPos);

            if (
                (theZMode == DepthProcessMode.MillingDepth25) ||
                (theZMode == DepthProcessMode.MillingDepth3D)
               )
                return setPenState25D(theState, theZPos, theZMode);

            // set state in Steps for drilling
            if (
                (theZMode == DepthProcessMode.Drilling) ||
                (theZMode == DepthProcessMode.DrillingSteps)
               )
                return setPenStateInSteps(theState, theZPos, drillingStepModeStepDepth, theZMode);


            return GALDELIO.Core.Client.IContracts.Enumerations.Result.FunctionNotImplemented;
        }

        Result setPenState(GALDELIO.Core.Client.IContracts.Enumerations.State.PenState theState)
        {
            // An unchanged state returns Success without using up a transaction id or sending a
            // command.
            if (theState == Pritalio.Pen.CurrentState)
                return GALDELIO.Core.Client.IContracts.Enumerations.Result.Success;

            // Each real pen command gets the next myTransactionID. The view is updated even when
            // the command fails.
            Pritalio.BaseTransactionController.CurrentTransactionId = ++myTransactionID;

            myMachineError = Pritalio.Pen.SetPenState(theState);

            updatePenStateView();

            return faultMonitoring(myMachineError, errorUnit.MovePen);
        }

        Result setPenStatePocket(GALDELIO.Core.Client.IContracts.Enumerations.State.PenState theState, double theZPos)
        {
            Point4D currentPosition;
            Result opeResult;

            // A negative depth forces the pen Off, which skips the whole readjust sequence.
            if (theZPos < 0.0)
                theState = GALDELIO.Core.Client.IContracts.Enumerations.State.PenState.Off;

            if (theState == GALDELIO.Core.Client.IContracts.Enumerations.State.PenState.Off)
                return setPenState(theState);

            // The full sequence runs only when the depth differs from myProcessingZPos by more
            // than 0.0015. Example: stored 1.000 and requested 1.001 differ by 0.001, so only the
            // pen is set; 1.002 differs by 0.002 and runs the sequence.
            if (!(Math.Abs(theZPos - myProcessingZPos) > 0.0015))
                return setPenState(theState);

            // The position is taken before waiting and stopping the spindle, so the XY move at 316
            // brings the head back to this point.
            opeResult = Pritalio.Head.GetHeadPosition(CurrentPosition.Axis, out currentPosition);

            if (opeResult != Result.Success)
            {
                faultMonitoring(opeResult, errorUnit.MoveXY);
                return opeResult;
            }

            if (IsMachineOperating)
            {
                // Polls every 100 ms, pumping UI messages, until myOldTransactionID reaches
                // myProcessTransactionID. It aborts with FunctionAborted if the machine stops
                // operating, the cover opens or the machine turns inactive.
                while (myOldTransactionID < myProcessTransactionID)
                {
                    Application.DoEvents();
                    Thread.Sleep(100);

                    if (!IsMachineOperating || isCoverOpenUnderProcess || !IsMachineActive)
                        return Result.FunctionAborted;
                }
            }

            stopSpindle();

            GALDELIO.Pritalio.Machines.ToolControlling.ToolController modelMgr =
                Pritalio.ToolController;

            // Tool parameters are re-synced before the depth is readjusted from the loaded tool.
            modelMgr.ReSyncToolParameters(modelMgr.CurrentlyLoadedTool);

            GALDELIO.Core.ToolLibrary.ToolInstance machineTool =
                modelMgr.CurrentlyLoadedTool;

            opeResult = readjustMillingDepth(machineTool, theZPos);

            // NotNecessary counts as success. Other failures are reported to the user and returned
            // before any move.
            if (opeResult != Result.Success && opeResult != Result.NotNecessary)
            {
                Messages.ErrAdjustMillingDepth(opeResult);
                return opeResult;
            }

            // The current id is reused without incrementing; the final setPenState takes the next
            // one.
            Pritalio.BaseTransactionController.CurrentTransactionId = myTransactionID;

            myMachineError = Pritalio.Head.MoveAbs(currentPosition.X, currentPosition.Y);

            if (myMachineError != Result.Success)
            {
                faultMonitoring(myMachineError, errorUnit.MoveXY);
                return myMachineError;
            }

            // Stored only after the XY move succeeds, so an earlier failure keeps the old depth
            // and the next call runs the sequence again.
            myProcessingZPos = theZPos;

            // switch on spindle
            myMachineError = startSpindle();

            if (myMachineError != Result.Success)
            {
                faultMonitoring(myMachineError, errorUnit.Spindle);
                return myMachineError;
            }

            // The pen is set only after the spindle has started, with the same unchanged-state
            // shortcut as any other call.
            return setPenState(theState);
        }

        #endregion
    }

}
