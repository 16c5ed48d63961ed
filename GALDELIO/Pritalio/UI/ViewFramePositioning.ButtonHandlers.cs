using GALDELIO.CPro2DBase.UI;
using System;
using System.Windows.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;

#if !INCLUDE_NEW_CPRO_FW
using GALDELIO.Core.ToolLibrary;
#endif
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.Core.OCC.Common;

using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.UI.Properties;
using System.Drawing;
using BaseDescriptorObject = GALDELIO.Core.OCC.Common.BaseDescriptorObject;
using Images = GALDELIO.CPro2DBase.UI.ControlPush.PushImage;
using HeadTypes = GALDELIO.CPro2DBase.Machines.Enumerations.HeadTypes;

namespace GALDELIO.Pritalio.UI
{
    public partial class ViewFramePositioning : TD.SandDock.UserDockableWindow, ILocalizableForm
    {

        public void SetSelectedPhase(int thePhaseID)
        {
            for (int i = 0; i < myPhasesBox.Items.Count; i++)
            {
                PhaseDescriptorObject oPhase = null;
                if (myPhasesBox.Items[i] is ILocalizable)
                    oPhase = (myPhasesBox.Items[i] as CProTranslatedItem<PhaseDescriptorObject>).Value;
                else
                    oPhase = myPhasesBox.Items[i] as PhaseDescriptorObject;

                // the special entries (ID -2) are chosen by their technology: 1001 all phases, 1002 the selected elements
                if (oPhase.ID == thePhaseID || (oPhase.ID == -2 && oPhase.Technology == thePhaseID))
                {
                    myPhasesBox.SelectedIndex = i;
                    return;
                }

                if (thePhaseID == (int)PhaseID.ReadFiducialsTop)
                {
                    if (oPhase.ID == thePhaseID)
                    {
                        myPhasesBox.SelectedIndex = i;
                        return;
                    }
                }
                else if (thePhaseID == (int)PhaseID.ContourRouting)
                {
                    if (oPhase.ID == thePhaseID)
                    {
                        myPhasesBox.SelectedIndex = i;
                        return;
                    }
                }
            }
        }

        public void ClearPhases()
        {
            myPhasesBox.Items.Clear();
            myPhasesBox.Text = string.Empty;
        }

        private void SelectedPhaseChanged(object theSender, EventArgs theArgs)
        {
            PhaseDescriptorObject oPhase = GetSelectedPhase();
            if (oPhase.ID == (int)PhaseID.ContourRouting)
            {
                myProcessAllButton.Toggled = true;

                myProcessFollowingButton.Enabled = false;
            }
            else
            {
                myProcessAllButton.Toggled = false;

                myProcessFollowingButton.Enabled = myProcessAllButton.Enabled;
            }

            if (SpecialTaskActivated != null)
                SpecialTaskActivated(theSender, new IdEventArgs((int)MachineLogicController.SpecialTask.ChangePhase));
        }

        /// <summary>
        /// Shows the estimated remaining time.
        /// </summary>
        /// <param name="theSeconds">Remaining seconds (estimation).</param>
        public void SetEstimation(double theSeconds)
        {
            myEstimationLabel.Visible = true;
            myEstimationLabel.Text = ((int)theSeconds).ToString() + " s";
            myEstimationLabel.Enabled = false;
        }

        public void ResetEstimation()
        {
            myEstimationLabel.Visible = false;
        }

        #region Events

        public event System.EventHandler<GALDELIO.Core.UI.Common.Point4DEventArgs> PositionChanged;
        public event System.EventHandler<GALDELIO.Core.Utility.EventArgs.IdEventArgs> SpecialTaskActivated;


        #region Jogging

        private void onJoystickPositionChanged(object sender, EventArgs e)
        {
            if (PositionChanged != null)
            {
                if (sender == myXYLeftBtn)
                    PositionChanged(sender, new GALDELIO.Core.UI.Common.Point4DEventArgs(-(double)myXYStepBox.Value, 0.0, 0.0, 0.0));
                else if (sender == myXYRightBtn)
                    PositionChanged(sender, new GALDELIO.Core.UI.Common.Point4DEventArgs((double)myXYStepBox.Value, 0.0, 0.0, 0.0));
                else if (sender == myXYUpBtn)
                    PositionChanged(sender, new GALDELIO.Core.UI.Common.Point4DEventArgs(0.0, (double)myXYStepBox.Value, 0.0, 0.0));
                else if (sender == myXYDownBtn)
                    PositionChanged(sender, new GALDELIO.Core.UI.Common.Point4DEventArgs(0.0, -(double)myXYStepBox.Value, 0.0, 0.0));
            }

            myXYStepBox.SelectAll();
            myXYStepBox.Select(0, myXYStepBox.Text.Length);
        }

        private void onZLevelPositionChanged(object sender, EventArgs e)
        {
            double dVal = (double)myZStepBox.Value;

            if (myMaxZStep > 0.0)
                dVal = Math.Min(dVal, myMaxZStep);

            if (PositionChanged != null)
            {
                if (sender == myZDownBtn && myZ2AxisBtn.Toggled)
                    PositionChanged(sender, new Point4DEventArgs(0.0, 0.0, 0.0, dVal));
                else if (sender == myZUpBtn && myZ2AxisBtn.Toggled)
                    PositionChanged(sender, new Point4DEventArgs(0.0, 0.0, 0.0, -dVal));
                else if (sender == myZDownBtn)
                    PositionChanged(sender, new Point4DEventArgs(0.0, 0.0, dVal, 0.0));
                else if (sender == myZUpBtn)
                    PositionChanged(sender, new Point4DEventArgs(0.0, 0.0, -dVal, 0.0));
            }

            myZStepBox.SelectAll();
            myZStepBox.Select(0, myZStepBox.Text.Length);
        }

        #endregion

        #region Procedure

        private void onHomeButtonClick(object sender, EventArgs e)
        {
            if (SpecialTaskActivated != null)
                SpecialTaskActivated(sender, new GALDELIO.Core.Utility.EventArgs.IdEventArgs((int)MachineLogicController.SpecialTask.MoveHome));
        }

        private void onPauseButtonClick(object sender, EventArgs e)
        {
            if (SpecialTaskActivated != null)
                SpecialTaskActivated(sender, new GALDELIO.Core.Utility.EventArgs.IdEventArgs((int)MachineLogicController.SpecialTask.MovePause));
        }

        private void onZeroButtonClick(object sender, EventArgs e)
        {
            if (SpecialTaskActivated != null)
                SpecialTaskActivated(sender, new GALDELIO.Core.Utility.EventArgs.IdEventArgs((int)MachineLogicController.SpecialTask.MoveZero));
        }

        private void onMouseMoveButtonClicked(object sender, EventArgs e)
        {
            IsMouseMoverActive = !IsMouseMoverActive;

            if (SpecialTaskActivated != null)
                SpecialTaskActivated(sender, new GALDELIO.Core.Utility.EventArgs.IdEventArgs((int)MachineLogicController.SpecialTask.MoveByMouse));
        }

        #endregion

        #region Head

        private void myHeadUpDownButton_Click(object sender, EventArgs e)
        {
            if (SpecialTaskActivated != null)
                SpecialTaskActivated(sender, new IdEventArgs((int)MachineLogicController.SpecialTask.HeadUpDown));
        }

        private void mySpindleButton_Click(object sender, EventArgs e)
        {
            if (mySpindleButton.ThePushImage == Images.SpindleOn)
                mySpindleButton.ThePushImage = Images.SpindleOff;
            else
                mySpindleButton.ThePushImage = Images.SpindleOn;

            if (SpecialTaskActivated != null)
                SpecialTaskActivated(sender, new IdEventArgs((int)MachineLogicController.SpecialTask.SpindleOnOff));
        }

        private void myCleanDispenserButton_Click(object theSender, EventArgs theArgs)
        {
            if (SpecialTaskActivated != null)
                SpecialTaskActivated(theSender, new GALDELIO.Core.Utility.EventArgs.IdEventArgs((int)MachineLogicController.SpecialTask.CleanDispenser));
        }

        private void myVacuumButton_Click(object sender, EventArgs e)
        {
            if (myVacuumButton.ThePushImage == Images.VacuumOn)
                myVacuumButton.ThePushImage = Images.VacuumOff;
            else
                myVacuumButton.ThePushImage = Images.VacuumOn;

            if (SpecialTaskActivated != null)
                SpecialTaskActivated(sender, new GALDELIO.Core.Utility.EventArgs.IdEventArgs((int)MachineLogicController.SpecialTask.VacuumOnOff));
        }

        public void SwitchActiveHead(HeadTypes theHead)
        {
            Images oDispenserImage = Images.DispenserHead;

            if (myIsLaserExistent)
                oDispenserImage = Images.LaserHead;

            switch (theHead)
            {
                case HeadTypes.Camera:
                    {
                        myCameraButton.ThePushImage = Images.CameraHeadActive;
                        myDispenserOrLaserButton.ThePushImage = oDispenserImage;
                        myMilDrillButton.ThePushImage = Images.MilDrillHead;
                        break;
                    }
                case HeadTypes.Dispenser:
                    {
                        myCameraButton.ThePushImage = Images.CameraHead;
                        myDispenserOrLaserButton.ThePushImage = Images.DispenserHeadActive;
                        myMilDrillButton.ThePushImage = Images.MilDrillHead;
                        break;
                    }
                case HeadTypes.LaserMarking:
                    {
                        myCameraButton.ThePushImage = Images.CameraHead;
                        myDispenserOrLaserButton.ThePushImage = Images.LaserHeadActive;
                        myMilDrillButton.ThePushImage = Images.MilDrillHead;
                        break;
                    }
                case HeadTypes.Milling:
                default:
                    {
                        myCameraButton.ThePushImage = Images.CameraHead;
                        myDispenserOrLaserButton.ThePushImage = oDispenserImage;
                        myMilDrillButton.ThePushImage = Images.MilDrillHeadActive;
                        break;
                    }
            }

            bool bCameraHead = HeadTypes.Camera == theHead;
            myAutoFocusButton.Visible = bCameraHead && UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.SupportsAutoFocus;
            myCameraBrightMinus.Visible = bCameraHead;
            myCameraBrightPlus.Visible = bCameraHead;

            if (bCameraHead)
                myCameraBrightMinus.Enabled = myCameraBrightPlus.Enabled = UILogicController.InstanceRP.MachineControllerPritalio.IsPossibleToChangeCameraLight;

            myHeadUpDownButton.Visible = !bCameraHead;
            myCleanDispenserButton.Visible = HeadTypes.Dispenser == theHead;
            mySpindleButton.Visible = HeadTypes.Milling == theHead || HeadTypes.LaserMarking == theHead;
            myVacuumButton.Visible = !bCameraHead;
        }
#endregion
#endregion
    }
}
