/*
 * Updates the buttons of the framing and positioning panel from laser availability, operating
 * state and availability flags. Where a section's bits are all set in myIsAllEnableChangesBlocked,
 * a control in that section can keep its current Enabled state or be switched off, but not newly
 * switched on.
 */
using System.Windows.Forms;
using GALDELIO.Core;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using System.Xml.Serialization;
using GALDELIO.Core.Utility;
using GALDELIO.Core.MotionIO;
using GALDELIO.Core.Utility.Maths;


using GALDELIO.CPro2DBase.UI;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.ZAxes;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.Core.OCC;
using GALDELIO.Core.OCC.Common;
using TD.SandDock;


namespace GALDELIO.Pritalio.UI
{
	/// <summary>
	/// The panel for framing, setting the tool/camera in position and so on.
	/// </summary>
	public partial class ViewFramePositioning : UserDockableWindow, ILocalizableForm
	{
		#region Methods

		/// <summary>
		/// Set the status of the laser head.
		/// </summary>
		/// <param name="value">new value</param>
		private void setModuleOutLightAvailable(bool value)
		{
			myIsLaserExistent = value;
			if (value)
			{
				// Only switches to the plain laser image when neither laser image is shown, so an
				// already active laser image is kept.
				if (myDispenserOrLaserButton.ThePushImage != ControlPush.PushImage.LaserHead &&
					myDispenserOrLaserButton.ThePushImage != ControlPush.PushImage.LaserHeadActive)
				{
					myDispenserOrLaserButton.ThePushImage = ControlPush.PushImage.LaserHead;
				}
				myDispenserOrLaserButton.LocKeyToolTip = "VIEWFRAMEPOSITIONING_LASER_TOOLTIP";
				myDispenserOrLaserButton.Enabled = true;
			}
			else
			{
				// This branch leaves Enabled unchanged, so the button keeps whatever enabled state
				// it had.
				myDispenserOrLaserButton.ThePushImage = ControlPush.PushImage.DispenserHead;
				myDispenserOrLaserButton.LocKeyToolTip = "VIEWFRAMEPOSITIONING_DISPENSOROLASER_TOOLTIP";
			}
			// Localizes the button again so the tooltip key set above takes effect.
			myDispenserOrLaserButton.LocalizeObject(this);
		}

		/// <summary>
		/// Set the controls according to the operating state.
		/// </summary>
		/// <param name="value">true while operating</param>
		private void setOperatingState(bool value)
		{
			// The visibility is saved here and restored after IsConnected is assigned, so that
			// assignment cannot leave this button's visibility changed.
			bool theCleanDispenserVisible = myCleanDispenserButton.Visible;
			IsConnected = !value;
			myCleanDispenserButton.Visible = theCleanDispenserVisible;
			myOperateGroup.Enabled = true;
			myProcessStopButton.Enabled = value;
			myIsOperating = value;
			myPhasesBox.Enabled = !value;
			mySpindleButton.Enabled = !value && mySpindleAllowed;
			// Example: with WorkingHeadActions blocked and the button currently disabled, the
			// right side is false, so the button stays disabled even when operation ends.
			myVacuumButton.Enabled = !value && ((myIsAllEnableChangesBlocked & Sections.WorkingHeadActions) != Sections.WorkingHeadActions || myVacuumButton.Enabled);
		}
        #endregion

        #region Camera controls
        private void myAutoFocusAvailableBlockedByAPI(bool value)
		{
			// Same blocking rule as the vacuum button, using the Heads section, and also requires
			// the value passed in.
			myCameraButton.Enabled = ((myIsAllEnableChangesBlocked & Sections.Heads) != Sections.Heads || myCameraButton.Enabled) && value;

			// Brightness buttons follow only the controller's camera-light flag, not the value
			// passed in.
			bool bEnableCameraLight = UILogicController.InstanceRP.MachineControllerPritalio.IsPossibleToChangeCameraLight;

			myCameraBrightPlus.Enabled = bEnableCameraLight;
			myCameraBrightMinus.Enabled = bEnableCameraLight;

			myAutoFocusButton.Enabled = value && 
				UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.SupportsAutoFocus;
		}
		#endregion

		#region Milling controls
        private void myMillingAvailableBlockedByAPI(bool value)
		{
            myMilDrillButton.Enabled = value;
            // The button is hidden as well as disabled when not available.
            myMilDrillButton.Visible = value;
		}
		#endregion

		#region Dispenser/Laser
		private void myDispenserOrLaserAvailableBlockedByAPI(bool value)
		{
            myDispenserOrLaserButton.Enabled = value && ((myIsAllEnableChangesBlocked & Sections.Heads) != Sections.Heads || myDispenserOrLaserButton.Enabled);
		}

		#endregion
	}
}
