/*
 * Adapts the generic material-parameters operation to a Pritalio machine by keeping three things
 * in step: the pen's depth limiter state, the loaded tool and the operation's DepthProcessMode. To
 * do this it removes and picks tools through the tool magazine and asks the user to mount or
 * dismount the limiter. Machine references come from the Pritalio UILogicController singleton, and
 * myMachine is filled only by checkAndSetDepthLimiter or switchDepthProcessMode, so the methods
 * that use it rely on one of those having run. Preparing 2.5D flows from switchDepthProcessMode or
 * Prepare25DMode into insertToolFor25DMode, which repeats getToolSpotFor25D and insert25DModeTool
 * with an assignment dialog until a tool is found or the user cancels. The last material GUID and
 * thicknesses are kept under fixed preference keys, with machine settings as defaults.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.UI;
using GALDELIO.Core.Utility.UI;

namespace GALDELIO.Pritalio
{
    /// <summary>
    /// Pritalio-specific helper for the material parameters operation. It keeps the machine's depth
    /// limiter, the loaded tool and the depth process mode consistent, and stores the last material
    /// and thicknesses in preferences.
    /// </summary>
    public class OperationMaterialParametersHelperPritalio : OperationMaterialParametersHelper
    {
        #region Fields

        /// <summary>
        /// Preference keys for the last material GUID, thickness and surface thickness. Each is
        /// read and written with a null first argument to PreferencesController, so every Get must
        /// use the same key as its matching Set.
        /// </summary>
        private const int PrefKeyLastPCBMaterial = 2021;
        private const int PrefKeyLastPCBMaterialThickness = 2024;
        private const int PrefKeyLastPCBMaterialSurfaceThickness = 2025;

        /// <summary>
        /// Operation whose ProcessMode, Is25DPrepared, Dialog and OldCoverMonitoring this helper
        /// reads and changes.
        /// </summary>
        private OperationMaterialParameters myOperation;
        /// <summary>
        /// Assigned only in checkAndSetDepthLimiter and switchDepthProcessMode.
        /// checkNewCornerValues, UpdatePCBSettings, PrepareViewFramePositioning and DoStopOperation
        /// use it without a null check.
        /// </summary>
        private GALDELIO.Pritalio.UI.MachineLogicController myMachine;
        private PritalioController myPritalio;
        /// <summary>
        /// True only while Prepare25DMode runs. While set, insertToolFor25DMode leaves the dialog
        /// visible when it opens the tool magazine assignment.
        /// </summary>
        private bool myIsSilentSwitching;
        /// <summary>
        /// IsOperating flag of the positioning frame, saved by PrepareViewFramePositioning and
        /// written back by DoStopOperation.
        /// </summary>
        private bool myWasOperating;

        #endregion

        #region Constructors

        /// <summary>
        /// myPritalio stays null if the UI controller or the machine controller is not yet
        /// available. Methods that dereference it without a check depend on a later
        /// checkAndSetDepthLimiter or switchDepthProcessMode call.
        /// </summary>
        public OperationMaterialParametersHelperPritalio(OperationMaterialParameters theOperation)
        {
            myOperation = theOperation;
            // Each level is checked for null so the helper can be built before the machine
            // controller exists.
            if (GALDELIO.Pritalio.UI.UILogicController.InstanceRP != null)
            {
                if (GALDELIO.Pritalio.UI.UILogicController.InstanceRP.MachineControllerPritalio != null)
                {
                    myPritalio = GALDELIO.Pritalio.UI.UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;
                }
            }
        }

        #endregion

        #region Methods

        #region Override Members

        public override void SetSurfaceLevelDefinedIfDepthLimiterMounted()
        {
            // Only TripleState.On sets the flag. Off or Undefined leave IsSurfaceLevelDefined
            // unchanged; it is never reset here.
            if (myPritalio.Pen.IsDepthLimiterMounted == TripleState.On)
            {
                GALDELIO.CPro2DBase.UI.UILogicController.Instance2DBase.ProcessDatas.IsSurfaceLevelDefined = true;
            }
        }

        public override GALDELIO.Core.Client.IContracts.Enumerations.Result checkNewCornerValues(double theX, double theY, double theZ)
        {
            // Surface height is computed by the pen from the thickness currently in the dialog,
            // not from stored preferences.
            double surfaceHeight = myMachine.Pritalio.Pen.GetSurfaceHeight(myOperation.Dialog.MaterialThickness_mm);
            // A surface height below 1.0 rejects the corner with an error shown on the dialog,
            // before any check of Z and before any movement.
            if (surfaceHeight < 1.0)
            {
                CProMessageBox.ShowErrorOn(myOperation.Dialog,
                    TranslationController.tr("MaterialThicknessTooSmall", myOperation),
                    TranslationController.format("ParameterCheckIsDisturbedOn", myOperation, new object[] { myOperation.Dialog.MaterialThickness_mm }));
                return GALDELIO.Core.Client.IContracts.Enumerations.Result.Q_FAILED;
            }

            // The Z check and the move apply only in 2.5D mode; in other modes a corner passing
            // the thickness check returns Q_NO_ERROR without moving the machine.
            if (myOperation.ProcessMode == DepthProcessMode.EngravingMultipleDepths25D)
            {
                double freeDriveHeight = myPritalio.PritalioSettings.FreeDriveHeight_mm;
                // Z must lie at least 0.001 above the free drive height. Example: theZ 2.0005 with
                // free drive height 2.0 gives 0.0005, so the check fails with Q_FAILED.
                if (theZ - freeDriveHeight < 0.001)
                {
                    CProMessageBox.ShowErrorOn(myOperation.Dialog,
                        TranslationController.tr("ParameterCheckZMinIsTooSmall", myOperation),
                        TranslationController.tr("ParameterCheckIsDisturbedOn", myOperation));
                    return GALDELIO.Core.Client.IContracts.Enumerations.Result.Q_FAILED;
                }
                // A passing check also moves the machine. Example: theZ 5.0 with free drive height
                // 2.0 moves to (theX, theY, 3.0, 0).
                myMachine.MoveToAbsPos(new Point4D(theX, theY, theZ - freeDriveHeight, 0));
            }
            return GALDELIO.Core.Client.IContracts.Enumerations.Result.Q_NO_ERROR;
        }

        public override void TransformIfMirrored(ref Rect2D myTempMaterialArea, Rect2D anActualRect)
        {
            // The mirror state belongs to the machining display, so the same input rectangle
            // yields a different area depending on how the view is currently shown.
            MachineViewDisplayer aViewDisplayer = GALDELIO.Pritalio.UI.UILogicController.InstanceRP.MachiningDisplay;
            // The incoming myTempMaterialArea is never read; it is always overwritten, either with
            // the mirrored area or with anActualRect as is.
            if (aViewDisplayer.MirrorState == MirrorState.Mirrored)
            {
                myTempMaterialArea = aViewDisplayer.GetMirroredArea(anActualRect);
                return;
            }
            myTempMaterialArea = anActualRect;
        }

        /// <summary>
        /// Updates the PCBsettings of the machine(with respect to the current material) and marks the document as modified.
        /// </summary>     
        public override void UpdateMachineSettings(Material theCurrentMaterial)
        {
            GALDELIO.Pritalio.UI.MachineProcessTools aProcessTools = GALDELIO.Pritalio.UI.UILogicController.InstanceRP.ProcessTools;
            // Only a different GUID replaces the material, saves it under PrefKeyLastPCBMaterial
            // and marks the document modified. Choosing the same material again leaves the
            // document unmodified.
            if (theCurrentMaterial.GUID != aProcessTools.ActualMaterial.GUID)
            {
                aProcessTools.ActualMaterial = theCurrentMaterial;
                PreferencesController aPrefControll = GALDELIO.Core.UI.UILogicController.PreferencesController;
                // GetCurrentMaterial reads this key first, so the choice survives until it is
                // overwritten here.
                aPrefControll.SetValue(null, PrefKeyLastPCBMaterial, theCurrentMaterial.GUID);
                GALDELIO.Core.UI.UILogicController.Document.SetModified(true);
            }
            // Tool info is refreshed in both cases, even when the material did not change.
            GALDELIO.Pritalio.UI.UILogicController.InstanceRP.MachineControllerPritalio.UpdateToolInfo();
        }     

        /// <summary>
        /// Gets the area that fits to the size of the currently paintet material.
        /// </summary>
        public override Rect2D GetActualArea(Rect2D rect2D)
        {
            // Delegates to the machining display, so the result depends on the material currently
            // painted there rather than on the operation's own data.
            return GALDELIO.Pritalio.UI.UILogicController.InstanceRP.MachiningDisplay.GetActualArea(rect2D);
        }

        public override void UpdatePCBSettings(FormMaterialParameters theDialog)
        {
            // IsPCB is true exactly when the limiter state is Off. Both On and Undefined give
            // false.
            theDialog.IsPCB = myPritalio.Pen.IsDepthLimiterMounted == TripleState.Off;
            myMachine.UpdateToolHolderView();
        }

        /// <summary>
        /// If the operation is already in 2.5D, only the tool is checked or inserted, without
        /// starting the spindle. Otherwise the mode is switched without the spindle, and the result
        /// is Is25DPrepared afterwards, which is false when the switch fell back to single depth.
        /// </summary>
        public override bool Prepare25DMode()
        {
            bool isToolUsable = false;
            //Selecting mode silently
            myIsSilentSwitching = true;
            if (myOperation.ProcessMode == DepthProcessMode.EngravingMultipleDepths25D)
            {
                isToolUsable = insertToolFor25DMode(false);
            }
            else
            {
                switchDepthProcessMode(DepthProcessMode.EngravingMultipleDepths25D, false);
                isToolUsable = myOperation.Is25DPrepared;
            }
            myIsSilentSwitching = false;
            return isToolUsable;
        }

        public override void DoStopOperation(EventHandler<Point4DEventArgs> theEventHandler, 
            EventHandler<Point4DEventArgs> theEventHandlerByJoystick, bool myWasMouseMoverActive, bool myWasJoystickActive)
        {
            // Turns the mouse mover off only if PrepareViewFramePositioning found it off, so a
            // mover that was already on stays on.
            if (!myWasMouseMoverActive)
            {
                myMachine.MouseMoverActive = false;
            }
            // Handlers are removed with -=, so they must be the same delegate instances subscribed
            // in PrepareViewFramePositioning; a different instance is not removed.
            myMachine.MachiningPointClicked -= theEventHandler;
            ViewFramePositioning positioning = ((GALDELIO.Pritalio.UI.FormMainFrame)GALDELIO.Core.UI.UILogicController.MainFrame).PositioningViewFrame;
            positioning.PositionChanged -= theEventHandlerByJoystick;
            // Joystick mode and IsOperating are restored from the values saved at preparation, not
            // simply switched off.
            positioning.IsManualMoveActive = myWasJoystickActive;
            positioning.IsOperating = myWasOperating;

            // The spindle is switched off last, after all input handlers are detached.
            myPritalio.SpindleMotor.SwitchOff(true, true);
        }

        public override void checkAndSetDepthLimiter(bool isPCBSet)
        {
            // Resolves both machine references if either is missing. This dereferences
            // MachineControllerPritalio without a check, so the controller must exist by the time
            // this is called.
            if (myMachine == null || myPritalio == null)
            {
                myMachine = GALDELIO.Pritalio.UI.UILogicController.InstanceRP.MachineControllerPritalio;
                myPritalio = GALDELIO.Pritalio.UI.UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;
            }

            // Acts only when the limiter state disagrees with isPCBSet (PCB means the state is
            // Off) or is Undefined. Example: isPCBSet true with the limiter On is a mismatch,
            // while isPCBSet true with the limiter Off does nothing.
            if ((myPritalio.Pen.IsDepthLimiterMounted == TripleState.Off) != isPCBSet ||
                myPritalio.Pen.IsDepthLimiterMounted == TripleState.Undefined)
            {
                //A loaded tool is removed before the depth limiter is changed
                if (myPritalio.ToolController != null && myPritalio.ToolController.CurrentlyLoadedTool != null)
                {
                    // Cover monitoring is forced on while the spindle stops and the tool is
                    // removed, then set back to its earlier value.
                    bool oldCoverMonitoring = myMachine.CoverMonitoring;
                    myMachine.CoverMonitoring = true;
                    myPritalio.SpindleMotor.SwitchOff(true, true);
                    myPritalio.ToolController.RemoveTool();
                    myMachine.CoverMonitoring = oldCoverMonitoring;
                }

                // The new mode follows the machine's material setting Material_IsPCB, not
                // isPCBSet. isPCBSet only decides whether anything happens at all.
                if (myPritalio.PritalioSettings.Material.Material_IsPCB)
                {
                    myOperation.ProcessMode = DepthProcessMode.EngravingSingleDepth;
                    // Called with false, so the user is only informed and cannot cancel.
                    // MountDepthLimiterOrZMove leaves the state Off, and
                    // DepthLimiterDismountOrZMove leaves it On.
                    MountDepthLimiterOrZMove(false);
                }
                else
                {
                    myOperation.ProcessMode = DepthProcessMode.EngravingMultipleDepths25D;
                    DepthLimiterDismountOrZMove(false);
                }
                // The tool holder view is refreshed only when the branch above ran.
                myMachine.UpdateToolHolderView();
            }
        }

        private GALDELIO.Core.Client.IContracts.Enumerations.Result insert25DModeTool(int theSpot, bool theStartSpindle)
        {
            // Any pick failure, a missing loaded tool or a tool without a task is reported as
            // Q_GEOMETRY_INVALID, whatever PickTool returned.
            Result finalResult = OperationToolMagazin.PickTool(theSpot);
            ToolInstance currentToolInstance = myPritalio.ToolController.CurrentlyLoadedTool;

            if (finalResult != Result.Q_NO_ERROR || currentToolInstance == null || currentToolInstance.CurrentToolTask == null)
            {
                return Result.Q_GEOMETRY_INVALID;
            }

            // Without the spindle the method stops once the tool is picked: no move, no rotation,
            // and cover monitoring untouched.
            if (!theStartSpindle)
            {
                return Result.Q_NO_ERROR;
            }

            // The rotation start position is 1.0 inside the working area's minimum corner, at Z 0.
            // Example: a working area with XMin 0 and YMin 0 gives (1.0, 1.0, 0, 0).
            Point4D aPenMountPositionPoint = new Point4D(myPritalio.PritalioSettings.WorkingArea_mm.XMin + 1.0,
                                                    myPritalio.PritalioSettings.WorkingArea_mm.YMin + 1.0,
                                                    0,
                                                    0);
            // Cover monitoring stays on after a successful start. It is restored to
            // OldCoverMonitoring only on a cover-open or cancel result.
            myMachine.CoverMonitoring = true;
            myMachine.MoveToAbsPos(aPenMountPositionPoint);

            finalResult = myPritalio.SpindleMotor.SetRotation(currentToolInstance.CurrentToolTask.RotationSpeed);
            if (finalResult == Result.Q_NO_ERROR)
            {
                return Result.Q_NO_ERROR;
            }

            // Cover open and cancel are passed through unchanged so callers can tell them apart.
            // Any other rotation error becomes Q_GEOMETRY_INVALID and leaves monitoring on.
            if (finalResult == Result.Q_COVER_OPEN || finalResult == Result.Q_CANCELED)
            {
                myMachine.CoverMonitoring = myOperation.OldCoverMonitoring;
                return finalResult;
            }
            return Result.Q_GEOMETRY_INVALID;
        }

        /// <summary>
        /// Searches a suitable tool for the 2.5D mode and sets the spot index of it.
        /// </summary>
        private GALDELIO.Core.Client.IContracts.Enumerations.Result getToolSpotFor25D(out int theSpot, bool isTeachingWithSpindleOn)
        {
            GALDELIO.Pritalio.UI.MachineProcessTools aProcessTools = GALDELIO.Pritalio.UI.UILogicController.InstanceRP.ProcessTools;
            IList<ToolInstance> toolCompatibleByTool = null;
            ToolInstance tempBestToolSoFar = null;
            // theSpot stays -1 unless a spot is found; the return value is Q_NOT_FOUND exactly
            // when it is negative.
            theSpot = -1;
            IList<int> lTiIdAsList = GALDELIO.Pritalio.UI.UILogicController.InstanceRP.ProcessDatas.Get3DToolpaths();
            bool isCompatibleToToolpath = false;
            // Only the first 3D toolpath is considered; an empty or null list skips straight to
            // the fallback.
            if (lTiIdAsList != null && lTiIdAsList.Count > 0)
            {
                toolCompatibleByTool = aProcessTools.GetToolInstancesOfToolpath(lTiIdAsList[0]);
            }
            if (toolCompatibleByTool != null && toolCompatibleByTool.Count > 0)
            {
                isCompatibleToToolpath = true;
            }
            else
            {
                //In the case where there wasn't a single tool that was compatible with the toolpath
                toolCompatibleByTool = aProcessTools.GetAllToolInstancesOfSpots(GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType.End);
            }

            // Runs at most two rounds: first the toolpath candidates, then, if none is suitable,
            // all End tools with isCompatibleToToolpath cleared. A second round without a suitable
            // tool then breaks out.
            while (toolCompatibleByTool != null && toolCompatibleByTool.Count > 0 && theSpot < 0)
            {
                tempBestToolSoFar = null;
                foreach (ToolInstance currentTool in toolCompatibleByTool)
                {
                    // Candidates without a tool class or without a valid tool task are skipped
                    // before any diameter test.
                    if (currentTool == null || currentTool.ToolClass == null || !OperationToolMagazin.HasValidToolTask(currentTool))
                    {
                        continue;
                    }

                    bool diameterIsBigEnough = false;
                    if (isTeachingWithSpindleOn)
                    {
                        // The thresholds are exclusive: 0.4 when the spindle will be started, 0.8
                        // otherwise. A DiameterMax of exactly 0.8 is rejected when the spindle is
                        // not started.
                        diameterIsBigEnough = currentTool.ToolClass.DiameterMax > 0.4;
                    }
                    else
                    {
                        diameterIsBigEnough = currentTool.ToolClass.DiameterMax > 0.8;
                    }
                    if (!diameterIsBigEnough)
                    {
                        continue;
                    }

                    // The first surviving tool is taken as the provisional best. A later tool
                    // replaces it only if it is long, so short tools never displace one another.
                    if (tempBestToolSoFar == null)
                    {
                        tempBestToolSoFar = currentTool;
                    }
                    else if (ToolTypeExtensions.IsLongTool(currentTool.ToolClass.Type))
                    {
                        // A long tool always beats a short one. Among long tools, the smallest
                        // diameter wins when the spindle is started and the largest otherwise.
                        // Example without the spindle: short 1.0, long 1.0, long 2.0 picks long
                        // 2.0; with the spindle the same list picks long 1.0.
                        if (!ToolTypeExtensions.IsLongTool(tempBestToolSoFar.ToolClass.Type))
                        {
                            tempBestToolSoFar = currentTool;
                        }
                        else if (isTeachingWithSpindleOn)
                        {
                            if (currentTool.ToolClass.DiameterMax < tempBestToolSoFar.ToolClass.DiameterMax)
                            {
                                tempBestToolSoFar = currentTool;
                            }
                        }
                        else
                        {
                            if (currentTool.ToolClass.DiameterMax > tempBestToolSoFar.ToolClass.DiameterMax)
                            {
                                tempBestToolSoFar = currentTool;
                            }
                        }
                    }
                }

                if (tempBestToolSoFar != null)
                {
                    // GetSpotOfToolInstance may still return a negative value; the search then
                    // ends without a spot.
                    theSpot = aProcessTools.GetSpotOfToolInstance(tempBestToolSoFar);
                    // A chosen tool that has no spot ends the search without trying the other
                    // candidates.
                    if (theSpot < 0)
                    {
                        break;
                    }
                }
                else
                {
                    theSpot = -1;
                    // After the fallback round there is no further list to try, so the search
                    // stops with -1.
                    if (!isCompatibleToToolpath)
                    {
                        break;
                    }
                    //There are tools for the toolpath; but none with a proper diameter.
                    toolCompatibleByTool = aProcessTools.GetAllToolInstancesOfSpots(GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType.End);
                    isCompatibleToToolpath = false;
                }
            }

            if (theSpot < 0)
            {
                return Result.Q_NOT_FOUND;
            }
            return Result.Q_NO_ERROR;
        }

        private bool insertToolFor25DMode(bool theStartSpindle)
        {
            ToolInstance currentTool = myPritalio.ToolController.CurrentlyLoadedTool;
            // A long tool that is already loaded is kept when the spindle is not needed or the
            // tool has no task. This branch dereferences ToolClass without a null check.
            if (currentTool != null && ToolTypeExtensions.IsLongTool(currentTool.ToolClass.Type))
            {
                if (!theStartSpindle || currentTool.CurrentToolTask == null)
                {
                    return true;
                }
                myMachine.CoverMonitoring = true;
                // Same start position as in insert25DModeTool: 1.0 inside the working area's
                // minimum corner at Z 0.
                myMachine.MoveToAbsPos(new Point4D(myPritalio.PritalioSettings.WorkingArea_mm.XMin + 1.0,
                                                   myPritalio.PritalioSettings.WorkingArea_mm.YMin + 1.0,
                                                   0,
                                                   0));
                if (myPritalio.SpindleMotor.SetRotation(currentTool.CurrentToolTask.RotationSpeed) == Result.Q_NO_ERROR)
                {
                    return true;
                }
                // If rotation fails, cover monitoring is restored and the method falls through to
                // search the magazine, even though a long tool is still loaded.
                myMachine.CoverMonitoring = myOperation.OldCoverMonitoring;
            }

            // The loop exits only through its returns: a tool is inserted, insertion fails, or the
            // user declines the assignment dialog.
            while (true)
            {
                int aToolSpot;
                Result anInsertResult = getToolSpotFor25D(out aToolSpot, theStartSpindle);
                if (anInsertResult == Result.Q_NO_ERROR && aToolSpot >= 0)
                {
                    anInsertResult = insert25DModeTool(aToolSpot, theStartSpindle);
                    // A failed insertion sets the dialog's IsPCB to true and ends the search; the
                    // user gets no assignment retry in this case.
                    if (anInsertResult != Result.Q_NO_ERROR)
                    {
                        myOperation.Dialog.IsPCB = true;
                        return false;
                    }
                    return true;
                }

                string tempMessage = TranslationController.tr("Message_NoToolFor25DMode", myOperation);
                tempMessage = tempMessage + Environment.NewLine + Environment.NewLine;
                double aMinimumDiameter;
                // The minimum diameter shown matches the exclusive threshold used in
                // getToolSpotFor25D for the same spindle setting.
                if (theStartSpindle)
                {
                    aMinimumDiameter = 0.4;
                }
                else
                {
                    aMinimumDiameter = 0.8;
                }
                // The diameter literal goes to ConvertToUserValue together with a millimetre
                // UnitSystemInfo, and the unit notation comes from UserUnits, so the message shows
                // the user's unit system.
                UnitSystemInfo aUnits = default(UnitSystemInfo);
                aUnits.LengthUnit = LengthUnits.Millimeter;
                tempMessage = tempMessage + TranslationController.format("Message_MinimumToolDiameter", myOperation,
                    new object[] { UnitSystem.ConvertToUserValue(aMinimumDiameter, MeasureType.Length, aUnits), UnitSystem.GetUnitNotation(UnitSystem.UserUnits.LengthUnit) });

                DialogResult tempResult = CProMessageBox.ShowDialogOn(GALDELIO.Core.UI.UILogicController.MainFrame,
                    TranslationController.tr("Caption_ToolFor25DMode", myOperation),
                    tempMessage,
                    TranslationController.tr("Button_AssignTool", myOperation),
                    TranslationController.tr("Button_Cancel"),
                    MessageBoxIcon.None);
                // Any result other than OK, such as Cancel or closing the box, sets IsPCB to true
                // and returns false.
                if (tempResult != DialogResult.OK)
                {
                    myOperation.Dialog.IsPCB = true;
                    return false;
                }

                //Lets the user assign a suitable tool and searches again
                if (!myIsSilentSwitching)
                {
                    myOperation.Dialog.Visible = false;
                }
                OperationToolMagazin.ExecuteToolMagazineAssignment(TranslationController.tr("Hint_AssignToolFor25DMode", myOperation));
                if (!myIsSilentSwitching)
                {
                    myOperation.Dialog.Visible = true;
                }
            }
        }

        public override void PrepareViewFramePositioning(EventHandler<Point4DEventArgs> theEventHandler, ref bool theWasMouseMoverActive, ref bool theWasJoystickActive, EventHandler<Point4DEventArgs> theEventHandlerByJoystick)
        {
            // The main frame is cast to the Pritalio FormMainFrame; DoStopOperation reaches the
            // positioning frame through the same cast.
            ViewFramePositioning positioning = ((GALDELIO.Pritalio.UI.FormMainFrame)GALDELIO.Core.UI.UILogicController.MainFrame).PositioningViewFrame;

            // The previous joystick and mouse mover states are returned through the ref parameters
            // so the caller can pass them back to DoStopOperation.
            theWasJoystickActive = positioning.IsManualMoveActive;
            theWasMouseMoverActive = myMachine.MouseMoverActive;
            if (!theWasMouseMoverActive)
            {
                myMachine.MouseMoverActive = true;
            }
            myMachine.MachiningPointClicked += theEventHandler;
            positioning.PositionChanged += theEventHandlerByJoystick;
            positioning.IsManualMoveActive = true;
            // IsOperating is saved here but not changed; DoStopOperation writes this saved value
            // back.
            myWasOperating = positioning.IsOperating;
            // Enables the head and working-head action sections for the duration of positioning.
            positioning.UpdateSectionsAvailability(ViewFramePositioning.Sections.Heads | ViewFramePositioning.Sections.WorkingHeadActions, true);
        }

        public override void SwitchTo25DIfNeeded(bool theStartSpindle, EventHandler<Point4DEventArgs> thePositionChanged)
        {
            // Runs only in 2.5D mode while not yet prepared. Once Is25DPrepared is true, later
            // calls do nothing.
            if (myOperation.ProcessMode == DepthProcessMode.EngravingMultipleDepths25D && !myOperation.Is25DPrepared)
            {
                // insertToolFor25DMode writes Dialog.IsPCB and Dialog.Visible, so a live dialog is
                // created on the UI thread first if it is missing or disposed.
                if (myOperation.Dialog == null || myOperation.Dialog.IsDisposed)
                {
                    ThreadSafeAccess.InvokeIfRequired(GALDELIO.Core.UI.UILogicController.MainFrame, () => myOperation.Dialog = new FormMaterialParameters(this.IsWeldingScenario()));
                }
                // The click handler is detached so clicks during tool insertion do not reach the
                // caller, and it is reattached afterwards.
                myMachine.MachiningPointClicked -= thePositionChanged;
                CProDialogBox aMessageBox = new CProDialogBox();
                aMessageBox.Text = TranslationController.tr("PleaseWait", myOperation);
                aMessageBox.InfoText = TranslationController.tr("InformationMessage_PleaseWaitXIsCalculated", myOperation);
                // The wait box has no buttons and is closed by code after insertion finishes.
                aMessageBox.UpdateButtons(CProStdButton.None);
                aMessageBox.Show(GALDELIO.Core.UI.UILogicController.MainFrame);
                // Is25DPrepared is set only on success. After a failure it stays false, so the
                // next call tries again.
                if (insertToolFor25DMode(theStartSpindle))
                {
                    myOperation.Is25DPrepared = true;
                }
                aMessageBox.Close();
                aMessageBox.Dispose();
                myMachine.MachiningPointClicked += thePositionChanged;
            }
        }

        public override void switchDepthProcessMode(DepthProcessMode theProcessMode, bool theStartSpindle)
        {
            // Same lazy resolution as in checkAndSetDepthLimiter.
            if (myMachine == null || myPritalio == null)
            {
                myMachine = GALDELIO.Pritalio.UI.UILogicController.InstanceRP.MachineControllerPritalio;
                myPritalio = GALDELIO.Pritalio.UI.UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;
            }

            // Requesting the current mode does nothing: no spindle stop and no dialog creation.
            if (theProcessMode != myOperation.ProcessMode)
            {
                if (myOperation.Dialog == null || myOperation.Dialog.IsDisposed)
                {
                    ThreadSafeAccess.InvokeIfRequired(GALDELIO.Core.UI.UILogicController.MainFrame, delegate() { myOperation.Dialog = new FormMaterialParameters(this.IsWeldingScenario()); });
                }

                // The spindle is stopped before any limiter or tool change, for every mode change
                // including modes handled by neither branch below.
                myPritalio.SpindleMotor.SwitchOff(true, true);

                if (theProcessMode == DepthProcessMode.EngravingSingleDepth)
                {
                    // For single depth, the tool is removed and the limiter mounted only if the
                    // state is not already Off; Undefined also triggers the change.
                    if (myMachine.Pritalio.Pen.IsDepthLimiterMounted != TripleState.Off)
                    {
                        if (myPritalio.ToolController != null && myPritalio.ToolController.CurrentlyLoadedTool != null)
                        {
                            GALDELIO.Pritalio.UI.UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring = true;
                            myPritalio.ToolController.RemoveTool();
                        }
                        MountDepthLimiterOrZMove(false);
                    }
                    myOperation.Is25DPrepared = false;
                }
                else if (theProcessMode == DepthProcessMode.EngravingMultipleDepths25D)
                {
                    // For 2.5D, the tool is removed and the limiter dismounted only if the state
                    // is not already On.
                    if (myMachine.Pritalio.Pen.IsDepthLimiterMounted != TripleState.On)
                    {
                        if (myPritalio.ToolController != null && myPritalio.ToolController.CurrentlyLoadedTool != null)
                        {
                            GALDELIO.Pritalio.UI.UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring = true;
                            myPritalio.ToolController.RemoveTool();
                        }
                        DepthLimiterDismountOrZMove(false);
                    }
                    if (theStartSpindle)
                    {
                        // With the spindle requested, the machine moves to zero before the tool is
                        // inserted.
                        myMachine.MoveToZero();
                    }
                    // Is25DPrepared is set before insertion and cleared on fallback, so afterwards
                    // it shows whether 2.5D took effect; Prepare25DMode returns this value.
                    myOperation.Is25DPrepared = true;
                    if (!insertToolFor25DMode(theStartSpindle))
                    {
                        //Falls back to single depth engraving if no tool could be inserted
                        if (myPritalio.ToolController != null &&
                            (myPritalio.ToolController.CurrentlyLoadedTool != null || myPritalio.ToolController.ActiveToolId >= 0))
                        {
                            GALDELIO.Pritalio.UI.UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring = true;
                            myPritalio.ToolController.RemoveTool();
                        }
                        MountDepthLimiterOrZMove(false);
                        // On fallback the requested mode is overwritten, so ProcessMode ends up as
                        // single depth rather than the mode asked for.
                        theProcessMode = DepthProcessMode.EngravingSingleDepth;
                        myOperation.Is25DPrepared = false;
                    }
                }
                // Assigned last, after all hardware steps, so ProcessMode changes only once the
                // switch has been carried out.
                myOperation.ProcessMode = theProcessMode;
            }
        }

        /// <summary>
        /// Mounts the depth limiter if the pen supports it, otherwise only sets the depth limiter state.
        /// </summary>
        /// <param name="isAllowAbort">If true, the user can cancel the request.</param>
        /// <returns>False if there is no machine, the request was canceled or the state could not be set.</returns>
        public static bool MountDepthLimiterOrZMove(bool isAllowAbort)
        {
            // Dereferences MachineControllerPritalio without a check; only the Pritalio object
            // itself is tested for null.
            PritalioController aPritalio = GALDELIO.Pritalio.UI.UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;
            if (aPritalio != null && aPritalio.Pen.SupportsRemovingDepthLimiter)
            {
                return MountDepthLimiter(isAllowAbort);
            }
            // Pens that cannot remove the limiter get the state set directly, but only on machines
            // that support 2.5D. This path calls neither UpdateDepthLimiterStatus nor any move or
            // dialog.
            if (aPritalio == null || !aPritalio.Supports25DMode)
            {
                return false;
            }
            aPritalio.Pen.IsDepthLimiterMounted = TripleState.Off;
            return true;
        }

        /// <summary>
        /// Mounts the depth limiter.
        /// </summary>
        /// <returns>True if the depth limiter state was changed.</returns>
        public static bool MountDepthLimiter(bool isAllowAbort)
        {
            GALDELIO.Pritalio.UI.MachineLogicController aMachine = GALDELIO.Pritalio.UI.UILogicController.InstanceRP.MachineControllerPritalio;
            if (aMachine.Pritalio == null)
            {
                return false;
            }
            PritalioController aPritalio = aMachine.Pritalio;
            // Returns false when the state is already Off, so callers can tell that nothing
            // changed.
            if (aPritalio.Pen.IsDepthLimiterMounted == TripleState.Off)
            {
                return false;
            }
            // A pen with a fixed limiter only has its state set to Off and its status refreshed,
            // with no move and no message.
            if (!aPritalio.Pen.SupportsRemovingDepthLimiter)
            {
                aPritalio.Pen.IsDepthLimiterMounted = TripleState.Off;
                aMachine.UpdateDepthLimiterStatus();
                return true;
            }

            // Cover monitoring is on during the move to the exchange position and off while the
            // message is shown. The saved value is restored whether the user continues or cancels.
            bool oldDeckelMonitoring = aMachine.CoverMonitoring;
            aMachine.CoverMonitoring = true;
            aMachine.MoveToDepthLimiterExchangePosition();
            aMachine.CoverMonitoring = false;

            string kommen = TranslationController.tr("Machine_PenNotOn", typeof(GALDELIO.Core.UI.FormMainFrame));
            string gehen = TranslationController.tr("Machine_DepthLimiterCheck", typeof(GALDELIO.Core.UI.FormMainFrame));
            // Without isAllowAbort only an information box is shown, the result stays OK, and the
            // state is always set to Off.
            DialogResult aDialogResult = DialogResult.OK;
            if (isAllowAbort)
            {
                aDialogResult = CProMessageBox.ShowDialogOn(GALDELIO.Core.UI.UILogicController.MainFrame, kommen, gehen,
                    TranslationController.tr("Button_Continue"), TranslationController.tr("Button_Cancel"),
                    MessageBoxIcon.Exclamation);
            }
            else
            {
                CProMessageBox.ShowInformationOn(GALDELIO.Core.UI.UILogicController.MainFrame, kommen, gehen);
            }
            aMachine.CoverMonitoring = oldDeckelMonitoring;

            if (aDialogResult != DialogResult.OK)
            {
                return false;
            }
            // State and status are updated only after the user continues, never after a cancel.
            aPritalio.Pen.IsDepthLimiterMounted = TripleState.Off;
            aMachine.UpdateDepthLimiterStatus();
            return true;
        }

        /// <summary>
        /// Dismounts the depth limiter if the pen supports it, otherwise only sets the depth limiter state.
        /// </summary>
        /// <param name="isAllowAbort">If true, the user can cancel the request.</param>
        /// <returns>False if there is no machine, the request was canceled or the state could not be set.</returns>
        public static bool DepthLimiterDismountOrZMove(bool isAllowAbort)
        {
            // Same dispatch as MountDepthLimiterOrZMove, but the direct path sets the state to On.
            PritalioController aPritalio = GALDELIO.Pritalio.UI.UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;
            if (aPritalio != null && aPritalio.Pen.SupportsRemovingDepthLimiter)
            {
                return DepthLimiterDismount(isAllowAbort);
            }
            if (aPritalio == null || !aPritalio.Supports25DMode)
            {
                return false;
            }
            aPritalio.Pen.IsDepthLimiterMounted = TripleState.On;
            return true;
        }

        /// <summary>
        /// Dismounts the depth limiter.
        /// </summary>
        /// <returns>True if the depth limiter was dismounted.</returns>
        public static bool DepthLimiterDismount(bool isAllowAbort)
        {
            GALDELIO.Pritalio.UI.MachineLogicController aMachine = GALDELIO.Pritalio.UI.UILogicController.InstanceRP.MachineControllerPritalio;
            if (aMachine.Pritalio == null)
            {
                return false;
            }
            PritalioController aPritalio = aMachine.Pritalio;
            // Returns false when the state is already On.
            if (aPritalio.Pen.IsDepthLimiterMounted == TripleState.On)
            {
                return false;
            }
            // Reached only by direct callers, since DepthLimiterDismountOrZMove calls this method
            // only for pens that support removing the limiter. Here the state is set to Off and
            // false is returned.
            if (!aPritalio.Pen.SupportsRemovingDepthLimiter)
            {
                aPritalio.Pen.IsDepthLimiterMounted = TripleState.Off;
                aMachine.UpdateDepthLimiterStatus();
                return false;
            }

            // Same cover monitoring sequence as in MountDepthLimiter.
            bool oldDeckelMonitoring = aMachine.CoverMonitoring;
            aMachine.CoverMonitoring = true;
            aMachine.MoveToDepthLimiterExchangePosition();
            aMachine.CoverMonitoring = false;

            string kommen = TranslationController.tr("Machine_PenIsOn", typeof(GALDELIO.Core.UI.FormMainFrame));
            string gehen = TranslationController.tr("Machine_DepthLimiterUnmount", typeof(GALDELIO.Core.UI.FormMainFrame));
            DialogResult aDialogResult = DialogResult.OK;
            if (isAllowAbort)
            {
                aDialogResult = CProMessageBox.ShowDialogOn(GALDELIO.Core.UI.UILogicController.MainFrame, kommen, gehen,
                    TranslationController.tr("Button_Continue"), TranslationController.tr("Button_Cancel"),
                    MessageBoxIcon.Exclamation);
            }
            else
            {
                CProMessageBox.ShowInformationOn(GALDELIO.Core.UI.UILogicController.MainFrame, kommen, gehen);
            }
            aMachine.CoverMonitoring = oldDeckelMonitoring;

            if (aDialogResult != DialogResult.OK)
            {
                return false;
            }
            // As in MountDepthLimiter, the state becomes On only after OK, which is the only
            // possible result when isAllowAbort is false.
            aPritalio.Pen.IsDepthLimiterMounted = TripleState.On;
            aMachine.UpdateDepthLimiterStatus();
            return true;
        }

        public override double GetMaterialThickness()
        {
            PreferencesController aPrefControll = GALDELIO.Core.UI.UILogicController.PreferencesController;
            // The machine's Settings2D thickness is the default. This line needs myPritalio to be
            // non-null even when a saved preference exists.
            double returnThickness = myPritalio.Settings2D.Material.MaterialThickness_mm;
            // A saved preference always takes precedence over the machine setting.
            if (aPrefControll.IsValueFound(null, PrefKeyLastPCBMaterialThickness))
            {
                returnThickness = aPrefControll.GetDoubleValue(null, PrefKeyLastPCBMaterialThickness);
            }
            return returnThickness;
        }

        public override void SetMaterialThickness(double theTickness)
        {
            PreferencesController aPrefControll = GALDELIO.Core.UI.UILogicController.PreferencesController;
            // Writes only the preference and leaves machine settings untouched;
            // GetMaterialThickness returns this value from then on.
            aPrefControll.SetValue(null, PrefKeyLastPCBMaterialThickness, theTickness);
        }

        public override string GetCurrentMaterial()
        {
            string returnMaterial = string.Empty;
            PritalioController aPritalio = GALDELIO.Pritalio.UI.UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;
            if (aPritalio != null)
            {
                returnMaterial = aPritalio.PritalioSettings.Material.Material_InsertedType;
            }
            // The returned GUID comes from the preference written by UpdateMachineSettings when
            // present, and otherwise from the process tools' current material.
            PreferencesController aPrefControll = GALDELIO.Core.UI.UILogicController.PreferencesController;
            if (aPrefControll.IsValueFound(null, PrefKeyLastPCBMaterial))
            {
                returnMaterial = aPrefControll.GetStringValue(null, PrefKeyLastPCBMaterial);
            }
            else
            {
                returnMaterial = GALDELIO.Pritalio.UI.UILogicController.InstanceRP.ProcessTools.ActualMaterial.GUID;
            }
            return returnMaterial;
        }

        public override double GetMaterialSurfaceThickness()
        {
            PreferencesController aPrefControler = GALDELIO.Core.UI.UILogicController.PreferencesController;
            // Same pattern as GetMaterialThickness, using the surface thickness setting and its
            // preference key.
            double returnThickness = myPritalio.Settings2D.Material.SurfaceThickness_mm;
            if (aPrefControler.IsValueFound(null, PrefKeyLastPCBMaterialSurfaceThickness))
            {
                returnThickness = aPrefControler.GetDoubleValue(null, PrefKeyLastPCBMaterialSurfaceThickness);
            }
            return returnThickness;
        }

        public override void SetMaterialSurfaceThickness(double theThickness)
        {
            PreferencesController aPrefControll = GALDELIO.Core.UI.UILogicController.PreferencesController;
            // Only the preference is written; GetMaterialSurfaceThickness reads it back.
            aPrefControll.SetValue(null, PrefKeyLastPCBMaterialSurfaceThickness, theThickness);
        }

        public override bool IsWeldingScenario()
        {
            // Gives false while myPritalio is null, which is the case before any controller could
            // be resolved. The result is passed to FormMaterialParameters whenever the dialog is
            // recreated.
            return myPritalio != null &&
                (myPritalio.MachineType == GALDELIO.Pritalio.Machines.PritalioTypes.PW104 ||
                myPritalio.MachineType == GALDELIO.Pritalio.Machines.PritalioTypes.VIRTUALPROTOWELD);
        }
        #endregion
        #endregion

    }
}
