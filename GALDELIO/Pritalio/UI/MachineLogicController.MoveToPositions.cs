using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.CPro2DBase.Machines.Auxiliaries;
using Settings = GALDELIO.Pritalio.Machines.SettingsManagement.Settings;
using System.Collections.Generic;
using GALDELIO.CPro2DBase.Machines;
using TimeSpan = System.TimeSpan;
using ProjectSettings = GALDELIO.Pritalio.Machines.SettingsManagement.Settings;

namespace GALDELIO.Pritalio.UI
{
    public partial class MachineLogicController : GALDELIO.CPro2DBase.UI.MachineLogicController
    {
        #region [Methods]

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void showReading(double theNewX, double theNewY, double theNewZ)
        {
            FormMainFrame aMainframe = UILogicController.MainFrame as FormMainFrame;

            switch (Pritalio.ProcessingMode)
            {
                case (ProcessingMode.Processing):
                    // Processing mode fills the X, Y and Z panels and blanks the two panels after
                    // them, so five consecutive panels from SPAxisIndex must exist.
                    aMainframe.StatusBarPanel[SPAxisIndex].Text = "X:" + theNewX + "mm";
                    aMainframe.StatusBarPanel[SPAxisIndex + 1].Text = "Y:" + theNewY + "mm";
                    aMainframe.StatusBarPanel[SPAxisIndex + 2].Text = "Z:" + theNewZ + "mm";
                    aMainframe.StatusBarPanel[SPAxisIndex + 3].Text = "";
                    aMainframe.StatusBarPanel[SPAxisIndex + 4].Text = "";
                    break;
                case (ProcessingMode.Engraving):
                    // In engraving mode only axes whose value differs from the last read head
                    // position are rewritten, so unchanged panels keep their text. The comparison
                    // is exact, so a change of 0.0001 mm still counts as a change.
                    if (theNewZ != myLastPos.Z)
                        aMainframe.StatusBarPanel[SPAxisIndex + 2].Text = "Z:" + theNewZ + "mm";
                    if (theNewY != myLastPos.Y)
                        aMainframe.StatusBarPanel[SPAxisIndex + 1].Text = "Y:" + theNewY + "mm";
                    if (theNewX != myLastPos.X)
                        aMainframe.StatusBarPanel[SPAxisIndex].Text = "X:" + theNewX + "mm";
                    break;
                // Board flip detection, component placement and routing detection leave the axis
                // panels untouched.
                case ProcessingMode.BoardFlipDetection:
                    break;
                case ProcessingMode.ComponentPlacement:
                    break;
                case ProcessingMode.RoutingDetection:
                    break;
                // Other modes write the three axes but, unlike processing mode, leave the two
                // extra panels as they are.
                default:
                    aMainframe.StatusBarPanel[SPAxisIndex].Text = "X:" + theNewX + "mm";
                    aMainframe.StatusBarPanel[SPAxisIndex + 1].Text = "Y:" + theNewY + "mm";
                    aMainframe.StatusBarPanel[SPAxisIndex + 2].Text = "Z:" + theNewZ + "mm";
                    break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool isStartAllowed()
        {
            if (UILogicController.Document == null) 
                return false;

            PhaseModel aPhaseModel = UILogicController.InstanceRP.ProcessDatas.PhaseModel;
            // The toolpath details come from the placement model held by the machine
            // configuration, not from the project model; the project model only supplies the
            // toolpath numbers per phase.
            PlacementModel aForeignModel = UILogicController.InstanceRP.ProcessDatas.PlacementConverter;
            
            // GetPhases is only reached when the model is a PhaseModel; for any other model the
            // list is null and start is refused.
            IList<PhaseDescriptorObject> aPhaseDescriptorObjects = aPhaseModel?.GetPhases(false);

            if (aPhaseDescriptorObjects != null)
            {
                foreach (PhaseDescriptorObject aPhase in aPhaseDescriptorObjects)
                {
                    IList<int> aToolpathList = aPhaseModel.GetToolpaths(aPhase.ID);
                    foreach (int aNr in aToolpathList)
                    {
                        // Any single toolpath that is not a drill enables start; a project whose
                        // phases hold only drill toolpaths returns false.
                        if (!ToolTypeExtensions.IsDrillingTool(ProcessTools.GetProcessingToolForToolpath(aNr).TypeOfTool))
                            return true;
                    }
                }

                return false;
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void checkIfProcessIsPossible()
        {
            ViewFramePositioning aViewFramePositioning;

            // Both branches cast the same parent form, so the chipless setting has no effect here;
            // a parent that is not a ViewFramePositioning skips the button update.
            if (Pritalio.PritalioSettings.UseChiplessMachine)
                aViewFramePositioning = ((FormMainFrame)UILogicController.MainFrame).PositioningViewFrame;
            else
                aViewFramePositioning = ((FormMainFrame)UILogicController.MainFrame).PositioningViewFrame;

            if (aViewFramePositioning == null)
                return;

            // The added buttons follow isStartAllowed: they are disabled when there is no project,
            // no phase model or only drill toolpaths.
            if (!isStartAllowed())
            {
                aViewFramePositioning.IsStartAllowed = false;
                return;
            }
            aViewFramePositioning.IsStartAllowed = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result MoveToHome()
        {
            FormMainFrame aMainframe = UILogicController.MainFrame as FormMainFrame;

            UILogicController.MainFrame.Cursor = Cursors.WaitCursor;

            // The axis panels show "?" while the head moves, because the position is unknown until
            // GetHeadPosition reads it after the move; then they show it.
            set2Movings();

            aMainframe.StatusBarPanel[SPAxisIndex].Text = "X:?";
            aMainframe.StatusBarPanel[SPAxisIndex + 1].Text = "Y:?";
            aMainframe.StatusBarPanel[SPAxisIndex + 2].Text = "Z:?";
            aMainframe.StatusBarPanel[SPAxisIndex + 3].Text = "";
            aMainframe.StatusBarPanel[SPAxisIndex + 4].Text = "";

            bool aData = UILogicController.MainFrame.Enabled;
            UILogicController.MainFrame.Enabled = false;

            UILogicController.MainFrame.Enabled = aData;

            // The processing mode is stored and set to Inactive for the duration of the move, then
            // restored, so that showReading does not update panels from a mode-specific branch
            // during homing.
            ProcessingMode aData2 = Pritalio.ProcessingMode;
            Pritalio.ProcessingMode = ProcessingMode.Inactive;

            // The retry helper repeats the move while the cover is open, the pressure is low or
            // the table is open; its result is kept in myMachineError and passed to
            // faultMonitoring at the end.
            myMachineError = PritalioUtility.RepeatWhileCoverOpenOrPressureLowOrTableOpen(Pritalio.Movement.MoveToHome,
                            Pritalio, UILogicController.MainFrame,
                            TranslationController.tr("Error_move_to_home", this), TranslationController.tr("Error_move_to_home_too_low3", this));

            Machines.Machine.PritalioController aMachine = Pritalio;

            Pritalio.Head.GetHeadPosition(CurrentPosition.DestinationPosition, out myLastPos);

            Pritalio.ProcessingMode = aData2;
            showReading(myLastPos.X, myLastPos.Y, myLastPos.Z);

            // Moves that are not allowed are disabled from the new position only after the
            // processing mode has been restored.
            disableNotAllowedMovings(myLastPos);

            // Homing must not abort because of the fiducial camera: failures of the correction and
            // the move to 0,0,0 are only logged, and the home result from the retry loop is still
            // returned.
            if (Pritalio.PritalioSettings is ProjectSettings settings && settings.UseFiducialCamera)
            {
                try
                {
                    Pritalio.Movement.SetReturnSpeedToNormal();
                    Point2D aPosProps = Pritalio.Movement.GetExpectedPosition();
                    MoveAbsXYZ(0, 0, 0);
                }
                catch (Exception ex)
                {
                    //Maschinen Homen darf nicht abbrechen
                    DebugPrint(ex.Message, this);
                }
            }

            // If the Pritalio stopped while moving in diagonally, calls from one physical movement (with two axis) to two separated movements (with one axis)
            // This leads to the problem, that the device needs twice more time for the travel -> another reference point has to be loadet
            // But for a sufficient movement even 2 seconds are tool short...
            aMachine.DeviceController.SetOneAxisMovement(false);

            return faultMonitoring(myMachineError, MachineLogicController.errorUnit.MoveHome);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result MoveToPause()
        {
            FormMainFrame aMainframe = UILogicController.MainFrame as FormMainFrame;

            Machines.Machine.PritalioController aMachine = Pritalio;

            UILogicController.MainFrame.Cursor = Cursors.WaitCursor;

            UILogicController.MainFrame.Enabled = false;

            UILogicController.MainFrame.Enabled = true;

            bool aData = UILogicController.MainFrame.Enabled;
            UILogicController.MainFrame.Enabled = false;

            set2Movings();

            aMainframe.StatusBarPanel[SPAxisIndex].Text = "X:?";
            aMainframe.StatusBarPanel[SPAxisIndex + 1].Text = "Y:?";
            aMainframe.StatusBarPanel[SPAxisIndex + 2].Text = "Z:?";

            UILogicController.MainFrame.Enabled = aData;

            // Same pattern as MoveToHome: the mode is saved, set to Inactive during the move and
            // restored afterwards.
            ProcessingMode aData2 = Pritalio.ProcessingMode;
            Pritalio.ProcessingMode = ProcessingMode.Inactive;

            myMachineError = PritalioUtility.RepeatWhileCoverOpenOrPressureLowOrTableOpen(Pritalio.Movement.MoveToPause,
                            Pritalio, UILogicController.MainFrame,
                            TranslationController.tr("Error_move_to_pause", this), TranslationController.tr("Error_move_to_pause_too_low3", this));

            Pritalio.Head.GetHeadPosition(CurrentPosition.DestinationPosition, out myLastPos);

            Pritalio.ProcessingMode = aData2;
            showReading(myLastPos.X, myLastPos.Y, myLastPos.Z);

            //Die Xmovings werden nur im Nichtrouterbetrieb gelöscht,
            //da sonst bei 1 Achsenbewegungen TableMoves mitgelöscht werden würden.
            if (!Pritalio.PritalioSettings.UseChiplessMachine)
            {
                aMachine.DeviceController.Xmovings.Clear();
                aMachine.DeviceController.IsEmptyMovingsX();
            }
            // The Z and Y move queues are always emptied after the pause move; the IsEmptyMovings
            // calls follow each Clear in the same axis.
            aMachine.DeviceController.Zmovings.Clear();
            aMachine.DeviceController.IsEmptyMovingsZ();

            aMachine.DeviceController.Ymovings.Clear();
            aMachine.DeviceController.IsEmptyMovingsY();

            disableNotAllowedMovings(myLastPos);

            // If the Pritalio stopped while moving in diagonally, calls from one physical movement (with two axis) to two separated movements (with one axis)
            // This leads to the problem, that the device needs twice more time for the travel -> another reference point has to be loadet
            // But for a sufficient movement even 2 seconds are tool short...
            aMachine.DeviceController.SetOneAxisMovement(false);

            return faultMonitoring(myMachineError, MachineLogicController.errorUnit.MovePause);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result MoveToZero()
        {
            FormMainFrame aMainframe = UILogicController.MainFrame as FormMainFrame;

            Machines.Machine.PritalioController aMachine = this.Pritalio;

            UILogicController.MainFrame.Cursor = Cursors.WaitCursor;

            UILogicController.MainFrame.Enabled = false;

            UILogicController.MainFrame.Enabled = true;

            bool aData = UILogicController.MainFrame.Enabled;
            UILogicController.MainFrame.Enabled = false;

            set2Movings();

            aMainframe.StatusBarPanel[SPAxisIndex].Text = "X:?";
            aMainframe.StatusBarPanel[SPAxisIndex + 1].Text = "Y:?";
            aMainframe.StatusBarPanel[SPAxisIndex + 2].Text = "Z:?";
            aMainframe.StatusBarPanel[SPAxisIndex + 3].Text = "";
            aMainframe.StatusBarPanel[SPAxisIndex + 4].Text = "";

            UILogicController.MainFrame.Enabled = aData;

            ProcessingMode aData2 = Pritalio.ProcessingMode;
            Pritalio.ProcessingMode = ProcessingMode.Inactive;

            // The zero move goes through the head controller's MoveToOrigin, with its own error
            // texts, inside the same retry loop.
            myMachineError = PritalioUtility.RepeatWhileCoverOpenOrPressureLowOrTableOpen(Pritalio.Head.MoveToOrigin,
                    Pritalio, UILogicController.MainFrame,
                    TranslationController.tr("Error_move_to_zero", this), TranslationController.tr("Error_move_to_zero_too_low3", this));

            Pritalio.Head.GetHeadPosition(CurrentPosition.DestinationPosition, out myLastPos);

            Pritalio.ProcessingMode = aData2;
            showReading(myLastPos.X, myLastPos.Y, myLastPos.Z);

            //Die Xmovings werden nur im Nichtrouterbetrieb gelöscht,
            //da sonst bei 1 Achsenbewegungen TableMoves mitgelöscht werden würden.
            if (!Pritalio.PritalioSettings.UseChiplessMachine)
            {
                aMachine.DeviceController.Xmovings.Clear();
                aMachine.DeviceController.IsEmptyMovingsX();
            }
            aMachine.DeviceController.Zmovings.Clear();
            aMachine.DeviceController.IsEmptyMovingsZ();

            aMachine.DeviceController.Ymovings.Clear();
            aMachine.DeviceController.IsEmptyMovingsY();

            disableNotAllowedMovings(myLastPos);

            // If the Pritalio stopped while moving in diagonally, calls from one physical movement (with two axis) to two separated movements (with one axis)
            // This leads to the problem, that the device needs twice more time for the travel -> another reference point has to be loadet
            // But for a sufficient movement even 2 seconds are tool short...
            aMachine.DeviceController.SetOneAxisMovement(false);

            return faultMonitoring(myMachineError, MachineLogicController.errorUnit.MoveZero);
        }

        /// <summary>
        /// Moves to depth limiter exchange position
        /// </summary>
        /// <returns>success</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Result MoveToDepthLimiterExchangePosition()
        {
            //Because command "MoveToDepthLimiterExchangePosition" is used in emergency case (e.g. cover open),
            // coverSave should be true to prevent cover check.
            Result aResult = this.moveAbsZ(0, true);
            // Z is raised to 0 first and XY is not moved if that fails, so the head never travels
            // sideways at depth.
            if (aResult != Result.Good)
                return aResult;
            // The exchange position is the middle of the working area in X at Y 0; for a working
            // area 400 mm wide that gives X = 200.
            return moveAbsXY(myWorkingArea.Width / 2, 0, true);
        }
        #endregion

        #region manual moves while the head moves
        /// <summary>
        /// While the head moves, the positioning panel allows no manual move; disableNotAllowedMovings
        /// enables the allowed ones again once the move has ended.
        /// </summary>
        void set2Movings()
        {
            ViewFramePositioning aForm = (UILogicController.MainFrame as FormMainFrame).PositioningViewFrame;
            if (aForm == null)
                return;
            aForm.UpdateSectionsAvailability(ViewFramePositioning.Sections.XY_Positioning, false);
            aForm.UpdateSectionsAvailability(ViewFramePositioning.Sections.Z_Positioning, false);
            aForm.UpdateSectionsAvailability(ViewFramePositioning.Sections.WorkingHeadActions, false);
        }

        /// <summary>Moves the head to X, Y and then Z through the XY and Z moves.</summary>
        Result MoveAbsXYZ(double theX, double theY, double theZ)
        {
            Result aResult = moveAbsXY(theX, theY, true);
            return aResult != Result.Ok ? aResult : moveAbsZ(theZ, true);
        }
        #endregion
    }
}
