/*
 * Handles the positioning panel's step-size boxes, hotkeys, depth-limiter status text and camera
 * and Z-axis buttons. A step box's allowed values form a 1-5-10 ladder from computeStepValue,
 * scaled by the user's length unit; updateStepValue moves a box along that ladder and rebuilds its
 * limits and step list. ProcessCmdKey maps Ctrl key combinations to jog-button clicks and step
 * changes, and records in myLastActiveStepGroup which group was used last. Several buttons only
 * raise SpecialTaskActivated with a task id for a listener to carry out.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace GALDELIO.Pritalio.UI
{
	/// <summary>
	/// The positioning view frame class.
	/// </summary>
	public partial class ViewFramePositioning : TD.SandDock.UserDockableWindow, GALDELIO.Core.Utility.ILocalizableForm
	{
		/// <summary>
		/// Bit flags, so values can be combined; All is the OR of the six sections, 63.
		/// </summary>
		[Flags]
		public enum Sections
		{
			None = 0,
			XY_Positioning = 1,
			Z_Positioning = 2,
			Heads = 4,
			WorkingHeadActions = 8,
			CameraHeadActions = 16,
			Operating = 32,
			All = XY_Positioning | Z_Positioning | Heads | WorkingHeadActions | CameraHeadActions | Operating
		}

		#region Localization

		public string LocKey
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return myLocKey; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { myLocKey = value; }
		}

		public bool LocalizeObject()
		{
			// With no key yet, the current caption becomes the key, so the first call keeps the
			// untranslated text as the lookup key.
			if (myLocKey == string.Empty && Text != string.Empty)
				myLocKey = Text;
			if (myLocKey != string.Empty)
				Text = Core.Utility.TranslationController.tr(myLocKey, this);
			return Core.Utility.TranslationController.IsTranslated(myLocKey, Text);
		}

		#endregion

		#region Hotkey modifiers
		#region Step size update
		/// <summary>
		/// AdoptToSet only rebuilds the box's limits and step list and leaves its value alone.
		/// </summary>
		enum StepValueAction { Increment, Decrement, AdoptToSet };
		[MethodImpl(MethodImplOptions.NoInlining)]
		void updateStepValue(GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown theControl,
			StepValueAction theAction)
		{
			Core.Utility.LengthUnits aBaseUnit = Core.Utility.UnitSystem.UserUnits.LengthUnit;

			// Ladder positions: 13 reaches 1,000,000 base units for XY, and 9 reaches 10,000 for
			// Z.
			int last_available_step = 13; //hard limit
			if (theControl == myZStepBox)
				last_available_step = 9;

			double aValue = theControl.Value;

			if (theAction == StepValueAction.Decrement)
			{
				// Scans from the top and takes the first rung strictly below the value, e.g. 50
				// becomes 10; a value at or below the lowest rung is left for the clamp below.
				for (int aPosInList = last_available_step; aPosInList >= 1; --aPosInList)
				{
					double aStepCandidate = computeStepValue(aPosInList) * myUnitStepCoeffs[aBaseUnit];
					if (aValue > aStepCandidate)
					{
						aValue = aStepCandidate;
						break;
					}
				}
			}
			else if (theAction == StepValueAction.Increment)
			{
				// Scans from the bottom and takes the first rung strictly above the value, e.g. 50
				// becomes 100.
				for (int aPosInList = 1; aPosInList <= last_available_step; ++aPosInList)
				{
					double aStepCandidate = computeStepValue(aPosInList) * myUnitStepCoeffs[aBaseUnit];
					if (aValue < aStepCandidate)
					{
						aValue = aStepCandidate;
						break;
					}
				}
			}
			else //Adjust to the nearest step value
			{
				double aNearestValue = -1;
				// Walks up until the next rung is farther away than the current best; an exact tie
				// moves up, e.g. 7.5 gives 10 rather than 5.
				for (int aPosInList = 1; aPosInList <= last_available_step; ++aPosInList)
				{
					double aStepCandidate = computeStepValue(aPosInList) * myUnitStepCoeffs[aBaseUnit];
					if (aNearestValue < 0)
						aNearestValue = aStepCandidate;

					if (Math.Abs(aNearestValue - aValue) < Math.Abs(aStepCandidate - aValue))
						break;

					aNearestValue = aStepCandidate;
				}
				aValue = aNearestValue;
			}

			double aMinStep = computeStepValue(1) * myUnitStepCoeffs[aBaseUnit];
			double aMaxStep = computeStepValue(last_available_step) * myUnitStepCoeffs[aBaseUnit];
			// Clamps a value outside the ladder, including one no rung matched, to the first or
			// last rung.
			aValue = Math.Min(Math.Max(aValue, aMinStep), aMaxStep);

			// Both defaults are rungs on the ladder: 10000 is position 9 and 1000 is position 7.
			double aDefaultStep = 10000;
			if (theControl == myZStepBox)
				aDefaultStep = 1000;

			//The Z step value is not lower than the maximum Z step
			if (myMaxZStep > 0.0 && theControl == myZStepBox)
			{
				// myMaxZStep is converted into user units before comparing, since aValue is
				// already in user units.
				var aMinZStep = Core.Utility.UnitSystem.ConvertToUserValue(myMaxZStep,
					Core.Utility.MeasureType.Length);
				aValue = Math.Max(aValue, aMinZStep);
			}

			theControl.MinValue = computeStepValue(1) * myUnitStepCoeffs[aBaseUnit];
			theControl.MaxValue = computeStepValue(last_available_step) * myUnitStepCoeffs[aBaseUnit];
			theControl.DefaultValue = aDefaultStep * myUnitStepCoeffs[aBaseUnit];

			// The same rungs, in ascending order, are handed to the control as its list of step
			// values.
			List<double> lStepValueList = new List<double>();
			for (int aStepIndex = 1; aStepIndex <= last_available_step; ++aStepIndex)
				lStepValueList.Add(computeStepValue(aStepIndex) * myUnitStepCoeffs[aBaseUnit]);

			theControl.StepValues = lStepValueList;

			if (theAction != StepValueAction.AdoptToSet)
				theControl.Value = aValue;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		double computeStepValue(int thePosition)
		{
			if (thePosition < 1)
				return 0;
			else
			{
				// Odd positions give powers of ten and even positions give five times a power of
				// ten, using integer division on the exponent: 1→1, 2→5, 3→10, 4→50, 9→10000,
				// 13→1000000.
				return (Math.Abs((thePosition % 2) - 1) * 5) * Math.Pow(10, (thePosition - 2) / 2)
					+ (thePosition % 2) * Math.Pow(10, (thePosition - 1) / 2);
			}

		}
		#endregion Step size update
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool PerformProcessCmdKey(Keys theKeyDataToPerform)
		{
			// Runs the key handling with an empty message, so other code can trigger the same
			// hotkey actions without a real key press.
			Message msg = new Message();
			return ProcessCmdKey(ref msg, theKeyDataToPerform);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			#region Numpad simulation via Ctrl+arrows

			// Ctrl+PageUp and Ctrl+PageDown jog Z; each jog also focuses the matching step box so
			// a later Ctrl+plus or Ctrl+minus resizes that step.
			if (keyData == (Keys.PageUp | Keys.Control))
			{
				myZUpBtn.PerformClick();
				myZStepBox.Focus();
				myLastActiveStepGroup = Sections.Z_Positioning;
				return true;
			}
			if (keyData == (Keys.PageDown | Keys.Control))
			{
				myZDownBtn.PerformClick();
				myZStepBox.Focus();
				myLastActiveStepGroup = Sections.Z_Positioning;
				return true;
			}

			if (keyData == (Keys.Left | Keys.Control))
			{
				myXYLeftBtn.PerformClick();
				myXYStepBox.Focus();
				myLastActiveStepGroup = Sections.XY_Positioning;
				return true;
			}
			if (keyData == (Keys.Right | Keys.Control))
			{
				myXYRightBtn.PerformClick();
				myXYStepBox.Focus();
				myLastActiveStepGroup = Sections.XY_Positioning;
				return true;
			}
			if (keyData == (Keys.Up | Keys.Control))
			{
				myXYUpBtn.PerformClick();
				myXYStepBox.Focus();
				myLastActiveStepGroup = Sections.XY_Positioning;
				return true;
			}
			if (keyData == (Keys.Down | Keys.Control))
			{
				myXYDownBtn.PerformClick();
				myXYStepBox.Focus();
				myLastActiveStepGroup = Sections.XY_Positioning;
				return true;
			}
			#endregion

			#region modifying stepBox values
			// Z is checked first: when the Z box is focused or Z was the last group, Z wins even
			// if the XY box has focus. If neither group applies, the key falls through to the base
			// handler.
			if (keyData == (Keys.Control | Keys.Add))
			{
				if (myZStepBox.Focused || myLastActiveStepGroup == Sections.Z_Positioning)
				{
					incrementStepBox(myZStepBox);
					myLastActiveStepGroup = Sections.Z_Positioning;
					return true;
				}
				if (myXYStepBox.Focused || myLastActiveStepGroup == Sections.XY_Positioning)
				{
					incrementStepBox(myXYStepBox);
					myLastActiveStepGroup = Sections.XY_Positioning;
					return true;
				}
			}

			if (keyData == (Keys.Control | Keys.Subtract))
			{
				if (myZStepBox.Focused || myLastActiveStepGroup == Sections.Z_Positioning)
				{
					decrementStepBox(myZStepBox);
					myLastActiveStepGroup = Sections.Z_Positioning;
					return true;
				}
				if (myXYStepBox.Focused || myLastActiveStepGroup == Sections.XY_Positioning)
				{
					decrementStepBox(myXYStepBox);
					myLastActiveStepGroup = Sections.XY_Positioning;
					return true;
				}
			}

			#endregion modifying stepBox values
			// Keys not handled here go on to the normal window processing.
			return base.ProcessCmdKey(ref msg, keyData);
		}
		#endregion
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void FocusZStepBox()
		{
			myZStepBox.FocusByKey(delegate	{});
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		void incrementStepBox(GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown theControl)
		{
			// one step up, then select the shown value
			theControl.UpButton();
			theControl.Select(0, theControl.Text.Length);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		void decrementStepBox(GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown theControl)
		{
			// one step down, then select the shown value
			theControl.DownButton();
			theControl.Select(0, theControl.Text.Length);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void myAutoFocusButton_Click(object sender, EventArgs e)
		{
			// Each camera button raises one SpecialTask id and does nothing itself when no
			// listener is attached.
			if (SpecialTaskActivated != null)
				SpecialTaskActivated.Invoke(new object(),
					new GALDELIO.Core.Utility.EventArgs.IdEventArgs((int)MachineLogicController.SpecialTask.CameraAutofocus));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void myCameraBrightPlus_Click(object sender, EventArgs e)
		{
			if (SpecialTaskActivated != null)
				SpecialTaskActivated.Invoke(new object(),
					new GALDELIO.Core.Utility.EventArgs.IdEventArgs((int)MachineLogicController.SpecialTask.CameraBrightPlus));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void myCameraBrightMinus_Click(object sender, EventArgs e)
		{
			if (SpecialTaskActivated != null)
				SpecialTaskActivated.Invoke(new object(),
					new GALDELIO.Core.Utility.EventArgs.IdEventArgs((int)MachineLogicController.SpecialTask.CameraBrightMinus));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetIsDepthLimiterStatus(Core.Client.IContracts.Enumerations.State.TripleState theIsMounted)
		{
			// Stored first, because depthLimiterStatusArgument reads it for the formatted text
			// below.
			myLastDepthLimiterState = theIsMounted;

			string aIsMontiert = Core.Client.LockeyHolder.eddZd7xLc(19200);

			// A controller exposing a MillingDepthAdjuster takes priority over the passed state;
			// otherwise Mounted and MountedConstrained pick their own texts and any other state
			// keeps the first one.
			MachineLogicController aController = UILogicController.InstanceRP?.MachineControllerPritalio;
			if (aController != null
				&& aController.Machine != null
				&& aController.Pritalio != null
				&& aController.Pritalio.ToolController != null
				&& aController.Pritalio.ToolController.MillingDepthAdjuster != null)
			{
				aIsMontiert = Core.Client.LockeyHolder.eddZd7xLc(19232);
			}
			else if (Core.Client.IContracts.Enumerations.State.TripleState.Mounted == theIsMounted)
			{
				aIsMontiert = Core.Client.LockeyHolder.eddZd7xLc(19264);
			}
			else if (Core.Client.IContracts.Enumerations.State.TripleState.MountedConstrained == theIsMounted)
			{
				aIsMontiert = Core.Client.LockeyHolder.eddZd7xLc(19296);
			}

			// Every chosen text is formatted with the same single argument, the last state set.
			myDLState.Text = Core.Utility.TranslationController.format(aIsMontiert, this, new object[] { depthLimiterStatusArgument() });
		}

		/// <summary>
		/// The value the depth limiter state text shows: the last state set.
		/// </summary>
		private object depthLimiterStatusArgument()
		{
			return myLastDepthLimiterState;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void onZAxisSelectBtns_Clicked(object sender, EventArgs e)
		{
			// The two Z-axis buttons act as a pair: clicking one untoggles the other, then the
			// matching switch task is raised.
			if (sender == myZ2AxisBtn)
			{
				myZ1AxisBtn.Toggled = false;
				if (SpecialTaskActivated != null)
					SpecialTaskActivated.Invoke(new object(), new GALDELIO.Core.Utility.EventArgs.IdEventArgs((int)MachineLogicController.SpecialTask.Switch2Z2Axis));
			}
			else
			{
				myZ2AxisBtn.Toggled = false;
				if (SpecialTaskActivated != null)
					SpecialTaskActivated.Invoke(new object(), new GALDELIO.Core.Utility.EventArgs.IdEventArgs((int)MachineLogicController.SpecialTask.Switch2Z1Axis));
			}
		}
	}
}
