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
                    oPhase = (myPhasesBox.Items[i] as CoreResources.CProTranslatedItem<PhaseDescriptorObject>).Value;
                else
                    oPhase = myPhasesBox.Items[i] as PhaseDescriptorObject;

                if (((BaseDescriptorObject)oPhase).ID == thePhaseID)
                {
                    myPhasesBox.SelectedIndex = i;
                    return;
                }

                if (thePhaseID == (int)PhaseDescriptorObject.PhaseDescriptorIDs.ALIGNING)
                {
                    if ((int)oPhase.ID == thePhaseID)
                    {
                        myPhasesBox.SelectedIndex = i;
                        return;
                    }
                }
                else if (thePhaseID == (int)PhaseDescriptorObject.PhaseDescriptorIDs.CUTTING_OUT)
                {
                    if ((int)oPhase.ID == thePhaseID)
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
            if (((int)oPhase.ID) == (int)PhaseDescriptorObject.PhaseDescriptorIDs.CUTTING_OUT)
            {
                myProcessAllButton.Image = Images.All_PH5_Pressed;

                myProcessFollowingButton.Enabled = false;
            }
            else
            {
                myProcessAllButton.Image = Images.All_PH5;

                myProcessFollowingButton.Enabled = myProcessAllButton.Enabled;
            }

            if (SpecialTaskActivated != null)
                SpecialTaskActivated(theSender, new IdEventArgs((int)Core.MotionIO.eSpecialTask.CUTTING_OUT));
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
                    PositionChanged(sender, new GALDELIO.Core.UI.Common.Point4DEventArgs(new Core.Utility.Point4D(-(double)myXYStepBox.Value, 0.0, 0.0)));
                else if (sender == myXYRightBtn)
                    PositionChanged(sender, new GALDELIO.Core.UI.Common.Point4DEventArgs(new Core.Utility.Point4D((double)myXYStepBox.Value, 0.0, 0.0)));
                else if (sender == myXYUpBtn)
                    PositionChanged(sender, new GALDELIO.Core.UI.Common.Point4DEventArgs(new Core.Utility.Point4D(0.0, (double)myXYStepBox.Value, 0.0)));
                else if (sender == myXYDownBtn)
                    PositionChanged(sender, new GALDELIO.Core.UI.Common.Point4DEventArgs(new Core.Utility.Point4D(0.0, -(double)myXYStepBox.Value, 0.0)));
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
                if (sender == myZDownBtn && myZ2AxisBtn.Checked)
                    PositionChanged(sender, new Point4DEventArgs(new Point4D(0.0, 0.0, 0.0, dVal)));
                else if (sender == myZUpBtn && myZ2AxisBtn.Checked)
                    PositionChanged(sender, new Point4DEventArgs(new Point4D(0.0, 0.0, 0.0, -dVal)));
                else if (sender == myZDownBtn)
                    PositionChanged(sender, new Point4DEventArgs(new Point4D(0.0, 0.0, dVal)));
                else if (sender == myZUpBtn)
                    PositionChanged(sender, new Point4DEventArgs(new Point4D(0.0, 0.0, -dVal)));
            }

            myZStepBox.SelectAll();
            myZStepBox.Select(0, myZStepBox.Text.Length);
        }

        #endregion

        #region Procedure

        private void onHomeButtonClick(object sender, EventArgs e)
        {
            if (SpecialTaskActivated != null)
                SpecialTaskActivated(sender, new GALDELIO.Core.Utility.EventArgs.IdEventArgs((int)Core.MotionIO.eSpecialTask.HOME));
        }

        private void onPauseButtonClick(object sender, EventArgs e)
        {
            if (SpecialTaskActivated != null)
                SpecialTaskActivated(sender, new GALDELIO.Core.Utility.EventArgs.IdEventArgs((int)Core.MotionIO.eSpecialTask.PAUSE));
        }

        private void onZeroButtonClick(object sender, EventArgs e)
        {
            if (SpecialTaskActivated != null)
                SpecialTaskActivated(sender, new GALDELIO.Core.Utility.EventArgs.IdEventArgs((int)Core.MotionIO.eSpecialTask.ZERO));
        }

        private void onMouseMoveButtonClicked(object sender, EventArgs e)
        {
            IsMouseMoverActive = !IsMouseMoverActive;

            if (SpecialTaskActivated != null)
                SpecialTaskActivated(sender, new GALDELIO.Core.Utility.EventArgs.IdEventArgs((int)Core.MotionIO.eSpecialTask.MOUSEMOVER));
        }

        #endregion

        #region Head

        private void myHeadUpDownButton_Click(object sender, EventArgs e)
        {
            if (SpecialTaskActivated != null)
                SpecialTaskActivated(sender, new IdEventArgs((int)Core.MotionIO.eSpecialTask.UPDOWN));
        }

        private void mySpindleButton_Click(object sender, EventArgs e)
        {
            if (mySpindleButton.Image == Images.Head_P3)
                mySpindleButton.Image = Images.Head_P2;
            else
                mySpindleButton.Image = Images.Head_P3;

            if (SpecialTaskActivated != null)
                SpecialTaskActivated(sender, new IdEventArgs((int)Core.MotionIO.eSpecialTask.SPINDLE));
        }

        private void myCleanDispenserButton_Click(object theSender, EventArgs theArgs)
        {
            if (SpecialTaskActivated != null)
                SpecialTaskActivated(theSender, new GALDELIO.Core.Utility.EventArgs.IdEventArgs((int)GALDELIO.Core.MotionIO.eSpecialTask.ADD_RINSE_CYCLE));
        }

        private void myVacuumButton_Click(object sender, EventArgs e)
        {
            if (myVacuumButton.Image == Images.Head_P5)
                myVacuumButton.Image = Images.Head_P4;
            else
                myVacuumButton.Image = Images.Head_P5;

            if (SpecialTaskActivated != null)
                SpecialTaskActivated(sender, new GALDELIO.Core.Utility.EventArgs.IdEventArgs((int)GALDELIO.Core.MotionIO.eSpecialTask.VACUUM));
        }

        public void SwitchActiveHead(HeadTypes theHead)
        {
            Images oDispenserImage = Images.Disp;

            if (myIsLaserExistent)
                oDispenserImage = Images.Disp_Laser;

            switch (theHead)
            {
                case HeadTypes.Camera:
                    {
                        myCameraButton.Image = Images.Camera_Rot;
                        myDispenserOrLaserButton.Image = oDispenserImage;
                        myMilDrillButton.Image = Images.MilDrill;
                        break;
                    }
                case HeadTypes.Dispenser:
                    {
                        myCameraButton.Image = Images.Camera;
                        myDispenserOrLaserButton.Image = Images.Disp_Sel;
                        myMilDrillButton.Image = Images.MilDrill;
                        break;
                    }
                case HeadTypes.LaserMarking:
                    {
                        myCameraButton.Image = Images.Camera;
                        myDispenserOrLaserButton.Image = Images.Disp_LaserSel;
                        myMilDrillButton.Image = Images.MilDrill;
                        break;
                    }
                case HeadTypes.Milling:
                default:
                    {
                        myCameraButton.Image = Images.Camera;
                        myDispenserOrLaserButton.Image = oDispenserImage;
                        myMilDrillButton.Image = Images.MilDrill_P;
                        break;
                    }
            }

            bool bCameraHead = HeadTypes.Camera == theHead;
            myAutoFocusButton.Visible = bCameraHead && AccessProfile.Current.Rights.AutoFocus.IsEnabled;
            myCameraBrightMinus.Visible = bCameraHead;
            myCameraBrightPlus.Visible = bCameraHead;

            if (bCameraHead)
                myCameraBrightMinus.Enabled = myCameraBrightPlus.Enabled = AccessProfile.Current.Rights.CanAdjustBrightness;

            myHeadUpDownButton.Visible = !bCameraHead;
            myCleanDispenserButton.Visible = HeadTypes.Dispenser == theHead;
            mySpindleButton.Visible = HeadTypes.Milling == theHead || HeadTypes.LaserMarking == theHead;
            myVacuumButton.Visible = !bCameraHead;
        }
#endregion
#endregion
    }
}
