/*
 * Chooses and applies the machine's depth process mode for a toolpath, and tracks and checks the
 * positions a run covers. checkAndSetDepthMode picks a mode from the toolpath's lower and upper
 * depth, its phase and the depth-mode switch. It asks the operator when needed, and for most
 * outcomes hands the choice to SwitchDepthMode. SwitchDepthMode compares the request with the
 * switch state and changes hardware only on a mismatch: it removes the loaded tool, parks the
 * head, asks for confirmation, then raises or lowers the tool magazine. The Ramp helpers report
 * whether toolpaths remain, keep a bounding box of processed points, and test points against the
 * working area and the tool magazine ramp.
 */
namespace GALDELIO.Pritalio.UI
{
    using GALDELIO.Core;
    using GALDELIO.Core.CAAManager;
    using GALDELIO.Core.Client;
    using GALDELIO.Core.Client.IContracts.Enumerations;
    using GALDELIO.Core.IContracts;
    using GALDELIO.Core.OCC.Common;
    using GALDELIO.Core.ParameterServer;
    using GALDELIO.Core.UI;
    using GALDELIO.Core.UI.Common;
    using GALDELIO.Core.Utility;
    using GALDELIO.Core.Utility.Maths;
    using GALDELIO.CPro2DBase.Machines.Enumerations;
    using GALDELIO.CPro2DBase.UI;
    using GALDELIO.Pritalio.Machines;
    using GALDELIO.Pritalio.Machines.ToolControlling;
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using State = GALDELIO.Core.Client.IContracts.Enumerations.State;

    /// <summary>
    /// The logic controller which serves as an interface between the machine and the ui.
    /// It implements the machine specific part of the behaviour, decouples CPro 
    /// calculation- and ui interactions from the machine dependent interaction
    /// </summary>
    public partial class MachineLogicController : GALDELIO.CPro2DBase.UI.MachineLogicController
    {
        #region implementation of operations

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        DepthProcessMode checkAndSetDepthMode(double theLowerPos, double theUpperPos, PhaseID thePhase, int theToolpathID)
        {
            // Phases without a depth limiter always go to through-cut; unless the switch is
            // overridden, an external vacuum is switched on first.
            if (CPro2DBase.UI.MachineProcessDatas.IsPhaseWithoutDepthLimiter((CPro2DBase.UI.PhaseID)thePhase))
            {
                if (!Pritalio.DepthModeSwitch.IsOverridden && Pritalio.IsExternalVacuum)
                {
                    Pritalio.ExternalVacuum.Activate();
                }
                return SwitchDepthMode(DepthProcessMode.ThroughCut);
            }

            DepthProcessMode aDepthAnswer;

            // Depths within 0.001 of zero count as zero, so a lower depth of 0.0005 with any upper
            // depth gives Milling0_35mm, as does any 3D phase. This is the only branch that does
            // not return at once, so the ramp check below only ever sees Milling0_35mm.
            if (Math.Abs(theLowerPos) < 0.001 ||
                Math.Abs(theUpperPos) < 0.001 ||
                ProcessDatas.Is3DPhase((CPro2DBase.UI.PhaseID)thePhase))
            {
                aDepthAnswer = DepthProcessMode.Milling0_35mm;
            }
            else if (theLowerPos > Pritalio.MaxDepth25D_mm)
            {
                // A lower depth beyond the 2.5D maximum is reported and rejected without touching
                // the switch or the magazine.
                GALDELIO.Core.UI.UILogicController.MessageController.AddMessage(MSG_TYPE.MT_WARNING, string.Format("DepthMode could not be determined. Theoretical system failure.", this));
                return DepthProcessMode.CutUpInvalid;
            }
            else if (Pritalio.DepthModeSwitch.State == State.TripleState.Value2)
            {
                // With the switch already at Value2, SwitchDepthMode finds the state matching and
                // returns through-cut without moving hardware.
                return SwitchDepthMode(DepthProcessMode.ThroughCut);
            }
            else if (theLowerPos <= Pritalio.MaxSurfaceThickness2D_mm)
            {
                // A lower depth up to the 2D surface thickness keeps milling mode, in its Higher
                // variant.
                return SwitchDepthMode(DepthProcessMode.Milling0_35mm_Higher);
            }
            else
            {
                // Any deeper cut needs the operator: Cancel rejects the toolpath, Continue goes on
                // to the power-on waiting dialog.
                if (System.Windows.Forms.DialogResult.Cancel == GALDELIO.Core.UI.Common.CoreResources.Forms.CProMessageBox.ShowDialog(
                    TranslationController.tr("CancelMachineOperationCaption", this),
                    TranslationController.tr("CancelMachineOperation", this),
                    TranslationController.tr("Button_Continue"),
                    TranslationController.tr("Button_Cancel"),
                    MessageBoxIcon.Asterisk)
                    )
                {
                    return DepthProcessMode.CutUpInvalid;
                }

                // Both flags are saved and read false while the operation variable is set, then
                // restored before the operation runs.
                bool IsMachineOperatingValue = IsMachineOperating;
                bool aMachineActiveValue = IsMachineActive;
                IsMachineOperating = false;
                IsMachineActive = false;

                OperationStack anOperationStack = (OperationStack)UILogicController.OperationStack;
                anOperationStack.SetVariable(Operations.ShowPowerOnWaitingDialogOperation, true);

                IsMachineOperating = IsMachineOperatingValue;
                IsMachineActive = aMachineActiveValue;

                // Only a completed dialog with the switch now sensed at Value2 yields through-cut,
                // returned directly without SwitchDepthMode; every other outcome warns and
                // rejects.
                ExecutionStatus status = anOperationStack.Execute(Operations.ShowPowerOnWaitingDialogOperation);

                if (status == ExecutionStatus.Completed &&
                    Pritalio.DepthModeSwitch.State == State.TripleState.Value2)
                {
                    return DepthProcessMode.ThroughCut;
                }

                GALDELIO.Core.UI.UILogicController.MessageController.AddMessage(MSG_TYPE.MT_WARNING, string.Format("Not through cutting depth not sensed by the machine. Switching back to through cut", this));
                return DepthProcessMode.CutUpInvalid;
            }

            // If the magazine lifter stands above the vacuum ramp, milling is not kept: an
            // overridden switch turns it into through-cut, otherwise the operator is told why and
            // the toolpath is rejected.
            if (Pritalio.VacuumBox.ToolMagazineLifter.Height > Pritalio.VacuumRampHeight &&
                !ProcessDatas.IsPhaseWithoutDepthLimiter(theToolpathID))
            {
                if (Pritalio.DepthModeSwitch.IsOverridden)
                {
                    aDepthAnswer = DepthProcessMode.ThroughCut;
                }
                else
                {
                    UnitSystemInfo aUnitInfo = UnitSystem.UserUnits;
                    string aUnitText = UnitSystem.GetUnitNotation(aUnitInfo.LengthUnit);
                    // The ramp height is converted to the user's length unit so the message shows
                    // it with the matching unit notation.
                    double aRampHeight = UnitSystem.ConvertToUserValue(Pritalio.VacuumRampHeight, MeasureType.Length);

                    string aText = string.Format(TranslationController.tr("NonThroughCutNotAvailableTheCutThroughDepthForProcessDataXIsYMillimeterOrLargerThanTheMachineVacuumRampHeightY", this),
                        aRampHeight,
                        aUnitText
                        );

                    GALDELIO.Core.UI.Common.CoreResources.Forms.CProMessageBox.ShowInformation(
                      string.Concat(TranslationController.tr("Dialog_QuestionKeepAssemblyMode_Text", this), aText),
                      TranslationController.tr("Dialog_ToolDialog_Caption", this));

                    return DepthProcessMode.CutUpInvalid;
                }
            }

            // The chosen mode can still be turned into CutUpInvalid if the operator declines the
            // magazine move in SwitchDepthMode.
            return SwitchDepthMode(aDepthAnswer);
        }

        /// <summary>
        /// Method to Switch the Machine Depth Mode
        /// </summary>    
        /// <param name="theMode">the desired depth mode</param>
        /// <returns>the switched mode, or CutUpInvalid if the switch was not confirmed</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DepthProcessMode SwitchDepthMode(DepthProcessMode theMode)
        {
            // With the external-vacuum preference on and an external vacuum present, every request
            // is forced to through-cut.
            if (GALDELIO.Core.UI.UILogicController.PreferencesController.GetBoolValue(SettingsMachine.MachineConfigGroup, "UseExternalVacuum") && Pritalio.IsExternalVacuum)
            {
                theMode = DepthProcessMode.ThroughCut;
            }

            // The switch state decides whether anything moves: Value1 matches the milling modes,
            // Value2 the through-cut modes. Modes outside these four, such as CutUpInvalid, come
            // back unchanged.
            switch (theMode)
            {
                case DepthProcessMode.Milling0_35mm:
                case DepthProcessMode.Milling0_35mm_Higher:
                    if (Pritalio.DepthModeSwitch.State == State.TripleState.Value1)
                    {
                        return theMode;
                    }
                    break;
                case DepthProcessMode.ThroughCut:
                case DepthProcessMode.ThroughCut_Higher:
                    if (Pritalio.DepthModeSwitch.State == State.TripleState.Value2)
                    {
                        return theMode;
                    }
                    break;
                default:
                    return theMode;
            }

            // A loaded tool is put away first; state events are muted during removal and the
            // earlier setting is restored, so an outer suppression stays in force.
            if (Pritalio.ToolController != null &&
                Pritalio.ToolController.CurrentlyLoadedTool != null)
            {
                bool aSuppressValue = SuppressStateEvents;
                SuppressStateEvents = true;
                Pritalio.ToolController.RemoveTool();
                SuppressStateEvents = aSuppressValue;
            }

            // The head moves to its pause position before the prompt, so tool removal and this
            // move have already happened if the operator then cancels.
            Pritalio.Movement.MoveToPause();

            bool aRaiseMagazine;
            bool aConfirmed;

            // Milling modes need the magazine raised, through-cut modes need it lowered; each
            // direction has its own confirmation text.
            if (theMode == DepthProcessMode.Milling0_35mm ||
                theMode == DepthProcessMode.Milling0_35mm_Higher)
            {
                aRaiseMagazine = true;
                aConfirmed = GALDELIO.Core.UI.Common.CoreResources.Forms.CProMessageBox.ShowDialog(TranslationController.tr("ConfirmRaise", this), string.Empty, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK;
            }
            else
            {
                aRaiseMagazine = false;
                aConfirmed = GALDELIO.Core.UI.Common.CoreResources.Forms.CProMessageBox.ShowDialog(TranslationController.tr("ConfirmLower", this), string.Empty, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK;
            }

            if (!aConfirmed)
            {
                return DepthProcessMode.CutUpInvalid;
            }

            // The returned mode is the requested one; it is not read back from the switch after
            // the lift.
            Pritalio.VacuumBox.ToolMagazineLifter.LifterMagazine(aRaiseMagazine);
            WaitUntilCoverClosed();
            return theMode;
        }
        #endregion

        /// <summary>Whether the machine's state events are muted, as while a tool is put back.</summary>
        private bool SuppressStateEvents { get; set; }

        #region Ramp

        /// <summary>
        /// Returns true if there is no more ToolpathID in the list 
        /// or no more points in the ElementList.
        /// Or it returns false. This method can be used to check,
        /// if the machines have to start another run or not.
        /// </summary>
        private bool noToolpathOrSelectedElementsLeft
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // A toolpath index at or past the end of the list means nothing is left.
                if (myToolpathInProcess >= myToolpathIDs.Count)
                {
                    return true;
                }

                // Outside the SelectedElements task, any remaining toolpath counts as work still
                // to do.
                if (myProcessTask != ProcessTask.SelectedElements)
                {
                    return false;
                }

                int aToolpathInProcessValue = myToolpathInProcess;

                IList<Toolpath2DElement> anElementList;

                // Each remaining toolpath ID, from the current one on, is looked up in every
                // element map; the first non-empty list means work is left. With IDs [4, 7], index
                // 1 and only an empty list for 7, the result is true. Null lists count as empty.
                for (int i = aToolpathInProcessValue; i < myToolpathIDs.Count; i++)
                {
                    int aToolpathId = myToolpathIDs[i];

                    for (int j = 0; j < myElementList.Count; j++)
                    {
                        bool aGotIt = myElementList[j].TryGetValue(aToolpathId, out anElementList);
                        if (aGotIt)
                        {
                            if (anElementList != null && anElementList.Count > 0)
                            {
                                return false;
                            }
                        }
                    }
                }

                return true;
            }
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void clearProcessingArea()
        {
            // The minimums start at the largest double and the maximums at the most negative, so
            // the first updated point sets all four bounds. After clearing, point (10, 20) gives
            // XMin = XMax = 10 and YMin = YMax = 20.
            myProcessingArea.XMin = myProcessingArea.YMin = Double.MaxValue;
            myProcessingArea.XMax = myProcessingArea.YMax = Double.MinValue;
        }

        /// <summary>
        /// Update actual NCCode processing area
        /// </summary>
        /// <param name="thePoint">current position</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void updateProcessingArea(Point2D thePoint)
        {
            // Each bound only grows outward and the axes are checked independently, so the box is
            // the smallest rectangle holding every point since the last clear.
            if (thePoint.X < myProcessingArea.XMin)
            {
                myProcessingArea.XMin = thePoint.X;
            }

            if (thePoint.X > myProcessingArea.XMax)
            {
                myProcessingArea.XMax = thePoint.X;
            }

            if (thePoint.Y < myProcessingArea.YMin)
            {
                myProcessingArea.YMin = thePoint.Y;
            }

            if (thePoint.Y > myProcessingArea.YMax)
            {
                myProcessingArea.YMax = thePoint.Y;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool isPointOutsideWorkingArea(Point4D thePoint)
        {
            // Only X and Y are compared, and the limits are inclusive: a point lying exactly on an
            // edge counts as inside.
            if (thePoint.X < myWorkingArea.XMin ||
                thePoint.X > myWorkingArea.XMax ||
                thePoint.Y < myWorkingArea.YMin ||
                thePoint.Y > myWorkingArea.YMax)
            {
                return true;
            }

            return false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool isPointOverToolMagazinRamp(Point4D thePoint)
        {
            // With the ramp check preference off, no point is ever reported as over the ramp.
            if (!GALDELIO.Core.UI.UILogicController.PreferencesController.GetBoolValue(SettingsMachine.MachineConfigGroup, "IsToolMagazineRampCheckEnabled"))
            {
                return false;
            }

            ToolController aController = Pritalio.ToolController;

            // tool magazine ramp, only relevant with a mounted navigation adapter
            if (aController.ToolheadController != null &&
                aController.ToolheadController.HasNavigationAdapter &&
                Pritalio.VacuumBox.ToolMagazine != null)
            {
                // The ramp limit is its right edge less half the magazine width and the tool
                // depth. For RampRight 500, Width 100 and ToolDepth 20, the limit is 430, so Y =
                // 431 is over the ramp.
                double aRampRight = Pritalio.VacuumBox.ToolMagazine.RampRight;
                aRampRight -= Pritalio.VacuumBox.ToolMagazine.Width / 2.0;
                aRampRight -= Pritalio.ToolDepth;

                if (thePoint.Y > aRampRight)
                {
                    return true;
                }
            }

            // Any single holder is enough to flag the point. For machine type "S103_T" the test is
            // on X, flagging points left of a holder's X less the tool depth. Every other type
            // tests Y, flagging points above a holder's Y less the tool depth.
            for (int i = 0; i < this.ToolCount; i++)
            {// look at all tool holders
                if (Pritalio.MachineType.ToString() == "S103_T")
                {
                    double aPrismaRightToolPosition =
                          GetToolFromHolder(i).Position.X - Pritalio.ToolDepth;

                    if (thePoint.X < aPrismaRightToolPosition)
                    {
                        return true;
                    }
                }
                else
                {
                    double aToolPositionY =
                          GetToolFromHolder(i).Position.Y - Pritalio.ToolDepth;

                    if (thePoint.Y > aToolPositionY)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        #endregion

        #region the depth-mode switch's power-on waiting dialog
        /// <summary>The operations the depth-mode switch runs on the operation stack.</summary>
        internal enum Operations
        {
            /// <summary>
            /// Key under which checkAndSetDepthMode sets and then executes the power-on waiting
            /// dialog on the operation stack.
            /// </summary>
            ShowPowerOnWaitingDialogOperation
        }
        #endregion

    }
}
