using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Machine;
using TD.SandDock;
using GALDELIO.Pritalio.Machines.Auxiliaries.Camera;

namespace GALDELIO.Pritalio.UI
{
	/// <summary>
	/// View for the frame positioning.
	/// </summary>
	public partial class ViewFramePositioning : UserDockableWindow, ILocalizableForm
	{
		#region Machine Control

		/// <summary>
		/// Colours of the coordinate labels: a reading without error, a warning and an error.
		/// </summary>
		private static readonly Color NormalColor = SystemColors.ControlText;
		private static readonly Color WarningColor = Color.Orange;
		private static readonly Color ErrorColor = Color.Red;

		/// <summary>
		/// This method update the position
		/// </summary>
		/// <param name="theNewPos">the new position</param>
		public void SetPosition(Point4D theNewPos)
		{
			//Test if the invoke is necessary, if yes is necessary, make the invoke
			if (InvokeRequired == true)
			{
				// Marshals the call to the UI thread and returns, so the fields below are only
				// touched on that thread.
				Invoke(new Action<Point4D>(SetPosition), theNewPos);
				return;
			}

			myPos = theNewPos;
			UpdateUnits();
		}

		/// <summary>
		/// Goes to the pressed state
		/// </summary>
		/// <param name="theState">the new State</param>
		public void SetCurrentPenState(PenState theState)
		{
			//Test if the invoke is necessary, if yes is necessary, make the invoke
			if (InvokeRequired == true)
			{
				Invoke(new Action<PenState>(SetCurrentPenState), theState);
				return;
			}

			// Without a usable head button there is nothing to update.
			if (myHeadUpDownButton == null)
			{
				return;
			}

			// The head button may already be disposed when a late state change arrives while the
			// view is closing.
			if (myHeadUpDownButton.IsDisposed == true)
			{
				return;
			}

			// States other than Up and Down leave the image as it is; the image is only set when
			// it differs.
			if (theState == PenState.Up)
			{
				if (myHeadUpDownButton.ThePushImage != ControlPush.PushImage.HeadMoveUp)
				{
					myHeadUpDownButton.ThePushImage = ControlPush.PushImage.HeadMoveUp;
				}
			}
			else if (theState == PenState.Down)
			{
				if (myHeadUpDownButton.ThePushImage != ControlPush.PushImage.HeadMoveDown)
				{
					myHeadUpDownButton.ThePushImage = ControlPush.PushImage.HeadMoveDown;
				}
			}
		}

		/// <summary>
		///  Set the new spindle speed
		/// </summary>
		/// <param name="theSpeed">the new speed</param>
		public void SetSpindleSpeed(Double theSpeed)
		{
		}

		/// <summary>
		/// Set the error state for the requested axis
		/// </summary>
		/// <param name="theAxis">the axis</param>
		/// <param name="theError">the requested error</param>
		public void SetErrorReading(Char theAxis, Result theError)
		{
			//Test if the invoke is necessary, if yes is necessary, make the invoke
			if (InvokeRequired == true)
			{
				Invoke(new Action<Char, Result>(SetErrorReading), theAxis, theError);
				return;
			}

			// Any result other than NO_ERROR and X_ERROR shows the error colour; X_ERROR is shown
			// as a warning.
			Color errorColor = ErrorColor;

			if (theError == Result.NO_ERROR)
			{
				errorColor = NormalColor;
			}

			if (theError == Result.X_ERROR)
			{
				errorColor = WarningColor;
			}

			switch (theAxis)
			{
				case 'X':
					myXCoord.ForeColor = errorColor;
					break;
				case 'Y':
					myYCoord.ForeColor = errorColor;
					break;
				case 'Z':					
					myZCoord.ForeColor = errorColor;
					break;
				// An R value, or any other character, leaves all coordinate colours unchanged.
				case 'R':
					//no handling for R-axis yet
					break;
			}
		}

		#endregion

		/// <summary>
		/// This property contains is the machine is connected.
		/// </summary>
		public Boolean IsConnected
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return myIsConnected;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
                // Store the flag before the refresh calls below, which rebuild the Z layout and
                // hide or show the depth limiter controls.
                myIsConnected = value;

				// Z visibility is refreshed before the depth limiter, because resetZControlLayout
				// hides both depth limiter controls and only the later call can show them again.
				RefreshZAxisVisibility();

				RefreshDepthLimitierVisibility();

				RefreshSpecialMovementVisibility();

                myXYPositioning.Enabled = value;
                myZPositioning.Enabled = value;

				myHomeButton.Enabled = value;

                myPauseButton.Enabled = value;

                myZeroButton.Enabled = value;

                myMouseMoveButton.Enabled = value;

                myActionsGroup.Enabled = value;

                // The chained assignment sets all four buttons from the connection state, but the
                // next lines replace the head and spindle values.
                myHeadUpDownButton.Enabled = mySpindleButton.Enabled = myCleanDispenserButton.Enabled = myVacuumButton.Enabled = value;

                // Overrides the shared assignment above for the head button, so it follows
                // myPenDownAllowed alone and can stay enabled even while the machine is
                // disconnected.
                myHeadUpDownButton.Enabled = myPenDownAllowed;

                // Same override for the spindle button: mySpindleAllowed wins over the connection
                // state.
                mySpindleButton.Enabled = mySpindleAllowed;

				myCleanDispenserButton.Visible = false;

                myHeadsGroup.Enabled = value;

                myVacuumButton.Enabled = value;

                myOperateGroup.Enabled = value;

                myProcessAllButton.Enabled = value;

                myProcessFollowingButton.Enabled = value;

                // The stop button always starts disabled here, whether connecting or
                // disconnecting.
                myProcessStopButton.Enabled = false;

                myToolInfoGroup.Enabled = value;

                // Re-adjusting needs both a connection and an adjustable tool loaded.
                myReAdjustToolButton.Enabled = value == true && myIsAdjustableToolLoaded;
            }
		}

		/// <summary>
		/// This method refreshes the world machine type.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetMachineConfiguration(Machines.Machine.PritalioController thePritalio)
		{
            // Any state except Unavailable counts as fitted.
            IsLaserExistent = thePritalio.DefaultLaserAvailability != OptionState.Unavailable;
 			IsCameraExistent = thePritalio.DefaultCameraAvailability != OptionState.Unavailable;
            IsMillDrillExistent = thePritalio.DefaultMillDrillAvailability != OptionState.Unavailable;
			// Refresh order matters: the Z layout reset hides the depth limiter, which is then set
			// again.
			RefreshZAxisVisibility();
			RefreshDepthLimitierVisibility();
			RefreshSpecialMovementVisibility();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RefreshDepthLimitierVisibility()
		{
			PritalioController pritalioController = UILogicController.InstanceRP?.MachineControllerPritalio?.Pritalio;

			// Without a controller the current visibility is left untouched.
			if (pritalioController != null)
			{
				if (pritalioController.SubMachine is LaserDepthAdjust)
				{
					myDLState.Visible = true;
					myDLStateHeaderLbl.Visible = false;
				}
				else if (pritalioController.MachineType == PritalioTypes.Pritalio_IPG || pritalioController.MachineType == PritalioTypes.Pritalio_LPFA)
				{ 
					myDLState.Visible = true;
					myDLStateHeaderLbl.Visible = false;
				}
				else if (pritalioController.SubMachine == null
                  && !(pritalioController.MachineType == PritalioTypes.Pritalio_IPG || pritalioController.MachineType == PritalioTypes.Pritalio_LPFA)
				  && pritalioController.MachineType != PritalioTypes.Pritalio_GALDELIO_220)
				{
					myDLStateHeaderLbl.Visible = true;
					myDLState.Visible = false;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RefreshSpecialMovementVisibility()
		{
			PritalioController pritalioController = UILogicController.InstanceRP?.MachineControllerPritalio?.Pritalio;

			if (pritalioController != null)
			{
                // Types other than those named here keep their current Zero and Home button
                // visibility.
                if (pritalioController.MachineType == PritalioTypes.Pritalio_GALDELIO_220)
				{
					myZeroButton.Visible = false;
				}
				else if ((pritalioController.MachineType == PritalioTypes.Pritalio_CCD) || (pritalioController.MachineType == PritalioTypes.Pritalio_IPG) || (pritalioController.MachineType == PritalioTypes.Pritalio_LPFA))
				{
					myZeroButton.Visible = true;
				}

				if (pritalioController.MachineType == PritalioTypes.Pritalio_GALDELIO_220)
				{
					myHomeButton.Visible = false;
				}
				else if (pritalioController.MachineType == PritalioTypes.Pritalio_LPFA)
				{
					myHomeButton.Visible = true;
				}
			}
		}

		/// <summary>
		/// property contains if current pritalio is allowed to have movements in z axis (needed for only IPGs)
		/// </summary>
		private Boolean isZAxisMovable
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Reports true only when a sub machine is present and Z2 can move.
				if (UILogicController.InstanceRP?.MachineControllerPritalio != null &&
					UILogicController.InstanceRP.MachineControllerPritalio.Machine != null &&
					UILogicController.InstanceRP.MachineControllerPritalio.Machine.ZAxis != null &&
					UILogicController.InstanceRP.MachineControllerPritalio.Machine.ZAxis.IsMoveableAxis)
				{
						return true;
				}

				return false;
			}
		}

		/// <summary>
		/// property contains if current pritalio is allowed to have movements in z axis (needed for only IPGs)
		/// </summary>
		private Boolean isZATBAxisMovable
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Unlike isZAxisMovable, this does not require a sub machine.
				if (UILogicController.InstanceRP?.MachineControllerPritalio != null &&
					UILogicController.InstanceRP.MachineControllerPritalio.Machine != null &&
					UILogicController.InstanceRP.MachineControllerPritalio.Machine.ZAxis1 != null &&
					UILogicController.InstanceRP.MachineControllerPritalio.Machine.ZAxis1.IsMoveableAxis)
				{
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// handles visibility of the Z axis coordinate depending on the current pritalio type
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RefreshZAxisVisibility()
		{
			this.resetZControlLayout();

			if (isZAxisMovable == false && isZATBAxisMovable == false)
			{
				myZPositioning.Visible = false;
				return;
			}

			myZPositioning.Visible = true;

			// With only the Z2 axis movable the first axis button is checked, and with only Z1
			// movable the second, so the button order is the reverse of the axis numbering.
			if (isZAxisMovable == true && isZATBAxisMovable == false)
			{
				myZ1AxisBtn.Toggled = true;
				this.showZControlForOneAxis();
			}
			else if (isZAxisMovable == false && isZATBAxisMovable == true)
			{
				myZ2AxisBtn.Toggled = true;
				this.showZControlForOneAxis();
			}
			else if (isZAxisMovable == true && isZATBAxisMovable == true)
			{
				this.showZControlsForBothAxis();
			}
		}

		private void resetZControlLayout()
		{
			myZ1Coord.Visible = false;
			myZ2Coord.Visible = false;

			myZ1AxisBtn.Visible = false;
			myZ2AxisBtn.Visible = false;

			myZ1Lbl.Visible = false;
			myZ2Lbl.Visible = false;

			myZCoord.Visible = false;

			myZLbl.Visible = false;

            myDLState.Visible = false;
            myDLStateHeaderLbl.Visible = false;
		}

		private void showZControlForOneAxis()
		{
			myZCoord.Visible = true;

			myZLbl.Visible = true;

			// The depth limiter is only shown for the Z2 only case; it may be changed again by
			// RefreshDepthLimitierVisibility.
			if (isZAxisMovable == true && isZATBAxisMovable == false)
			{
				myDLStateHeaderLbl.Visible = true;
				myDLState.Visible = true;
			}
		}

		private void showZControlsForBothAxis()
		{
			myZ1Coord.Visible = true;
			myZ2Coord.Visible = true;

			myZ1AxisBtn.Visible = true;
			myZ2AxisBtn.Visible = true;

			myZ1Lbl.Visible = true;
			myZ2Lbl.Visible = true;

			// With both axes shown, the single Z coordinate is replaced by the separate Z1 and Z2
			// coordinates.
			myZCoord.Visible = false;

			myZLbl.Visible = false;
		}
	}
}
