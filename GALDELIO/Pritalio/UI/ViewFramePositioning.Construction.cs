/*
 * Builds the positioning dock window and keeps its coordinate fields and tool-info pane in step
 * with machine state. The constructor seeds the state fields, builds the designer controls, hides
 * a few optional buttons and fills the tool pane through the no-tool path of UpdateToolInfo.
 * UpdateUnits re-renders the step boxes and coordinates after a unit change, choosing Z fields by
 * which Z axes are movable. UpdateToolInfo shows a per-tool-type set of label rows or an "n/a"
 * placeholder, and sets the readjust button's visibility and enabled state. Clicking that button
 * raises SpecialTaskActivated with the readjust task id.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.CPro2DBase;
using GALDELIO.CPro2DBase.Machines;
using TD.SandDock;
using GALDELIO.Core.Device.SyreDex;
using GALDELIO.Core.FaultMonitor;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Drawing;
using GALDELIO.Core.MotionIO;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Common;

namespace GALDELIO.Pritalio.UI
{
	/// <summary>
	/// Position control dialog.
	/// </summary>
	public partial class ViewFramePositioning : UserDockableWindow, ILocalizableForm
	{
		/// <summary>
		/// Initializes a <see cref="GALDELIO.Pritalio.UI.ViewFramePositioning"/>.
		/// </summary>
		public ViewFramePositioning()
		{
			// These fields are seeded before InitializeComponent, so they already hold defined
			// values while the designer controls are created.
			myLastDepthLimiterState = TripleState.Undefined;
			myMaxZStep = -1.0;
			myEstimationLabelTranslation = string.Empty;
			myLocKey = string.Empty;

			InitializeComponent();

			// A fixed Guid gives this window the same identity on every run, unlike a freshly
			// generated one.
			Guid = new Guid("FBDA5C28-697A-414B-B87E-A30BBF5BDFCB");

			// One coefficient is stored for each of the six LengthUnits values listed. For
			// example, Millimeter maps to 0.001 and Centimeter maps to 1.
			myUnitStepCoeffs = new Dictionary<LengthUnits, double> ();
			myUnitStepCoeffs[LengthUnits.Meters] = 1e-6;
			myUnitStepCoeffs[LengthUnits.Micrometers] = 1e-4;
			myUnitStepCoeffs[LengthUnits.Millimeter] = 0.001;
			myUnitStepCoeffs[LengthUnits.Centimeter] = 1;
			myUnitStepCoeffs[LengthUnits.Inches] = 0.001;
			myUnitStepCoeffs[LengthUnits.Mil] = 0.001;

			myCleanDispenserButton.Visible = false;
			myAutoFocusButton.Visible = false;
			myCameraBrightMinus.Visible = false;
			myCameraBrightPlus.Visible = false;
			myIsOperating = false;
			myIsLaserExistent = false;

			// Building the font from the existing one keeps its family and size and only adds
			// bold.
			myDLState.Font = new Font(myDLState.Font, FontStyle.Bold);
			// Passing null starts the pane in the placeholder layout and leaves the readjust
			// button disabled.
			UpdateToolInfo(null);

			// The translation is looked up once, with this window as the localization context.
			myEstimationLabelTranslation = TranslationController.tr("WORKINGTIMEESTIMATION", this);
		}

        #region TimeEstimator
        
		/// <summary>
		/// Update the elements of the current dialog in relation to the selected measure unit.
		/// </summary>
		[SuppressMessage("Microsoft.Reliability", "CA2000")]
		public void UpdateUnits()
		{
			// Each step box refreshes its own unit before its step value is reapplied with
			// AdoptToSet, Z first and then XY.
			myZStepBox.UpdateUnits();
			updateStepValue(myZStepBox, StepValueAction.AdoptToSet);
			myXYStepBox.UpdateUnits();
			updateStepValue(myXYStepBox, StepValueAction.AdoptToSet);

			if (myPos == null)
			{
				// With no known position only the X, Y and single Z fields are cleared; the Z1 and
				// Z2 fields keep their old text.
				myXCoord.Text = string.Empty;
				myYCoord.Text = string.Empty;
				myZCoord.Text = string.Empty;
			}
			else
			{
				// ShowUnit is a shared NumberProvider setting. It is switched off so the
				// coordinate fields get bare numbers, then switched back on at the end.
				NumberProvider.ShowUnit = false;

				myXCoord.Text = NumberProvider.DoubleToString(myPos.X, MeasureType.Length);
				myYCoord.Text = NumberProvider.DoubleToString(myPos.Y, MeasureType.Length);

				// If both Z axes are movable, Z1 shows Z and Z2 shows Z2. If only the ZATB axis is
				// movable, the single Z field shows Z2. Otherwise it shows Z.
				if (isZAxisMovable && isZATBAxisMovable)
				{
					myZ1Coord.Text = NumberProvider.DoubleToString(myPos.Z, MeasureType.Length);
					myZ2Coord.Text = NumberProvider.DoubleToString(myPos.Z2, MeasureType.Length);
				}
				else if (isZATBAxisMovable)
				{
					myZCoord.Text = NumberProvider.DoubleToString(myPos.Z2, MeasureType.Length);
				}
				else
				{
					myZCoord.Text = NumberProvider.DoubleToString(myPos.Z, MeasureType.Length);
				}

				NumberProvider.ShowUnit = true;
			}
		}
		#endregion

		#region Event handling
		/// <summary>
		/// Connect events to handle operations.
		/// </summary>
		public void ConnectEvents()
		{
			// Each process button is registered with the shared tracker under its operation id,
			// and each passes false as the third argument.
			OperationTracker aTracker = UILogicController.OperationTracker;

			// The tracker ties each button to the operation whose id is given.
			aTracker.RegisterControl((int)OperationID.ProcessAll, myProcessAllButton, false);
			aTracker.RegisterControl((int)OperationID.ProcessFollowing, myProcessFollowingButton, false);
			aTracker.RegisterControl((int)OperationID.ProcessStop, myProcessStopButton, false);
		}
		#endregion

		#region Update functions

		/// <summary>
		/// Update the tool info pane.
		/// </summary>
		/// <param name="theToolTask">The currently used tool.</param>
		public void UpdateToolInfo(ToolTask theToolTask)
		{
            // "n/a" is used as a localization key on the name label, not as display text.
            const string notAvailable = "n/a";

			// When any link in this chain is null, the readjust button's visibility is left
			// unchanged. Otherwise the button is visible only when a tool is loaded and its type
			// is adjustable.
			if (UILogicController.InstanceRP != null
				&& UILogicController.InstanceRP.MachineControllerPritalio != null
				&& UILogicController.InstanceRP.MachineControllerPritalio.Pritalio != null
				&& UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.ToolController != null)
			{
				myReAdjustToolButton.Visible = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.ToolController.CurrentlyLoadedTool != null
					&& isAdjustable(UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.ToolController.CurrentlyLoadedTool.ToolClass.Type);
			}

			if (ToolTask.IsValid(theToolTask))
			{
				// The tool name is shown as raw text, so localization is switched off for this
				// label.
				myToolNameLbl.IsLocalized = false;
				myToolNameLbl.TextAlign = ContentAlignment.MiddleLeft;
				myToolNameLbl.Text = theToolTask.ToolClass.Name;

				myToolSpeedLbl.Text = NumberProvider.DoubleToString(theToolTask.FeedSpeed, MeasureType.Speed);

				// HighSpeed mode shows the precise Z speed and rotation values. Every other mode
				// shows the regular ones.
				if (theToolTask.WorkingMode != WorkingMode.HighSpeed)
				{
					myToolZSpeedLbl.Text = NumberProvider.DoubleToString(theToolTask.ZSpeed, MeasureType.Speed);
					// The suffix is appended as literal text; a RotationSpeed of 12000 gives
					// "12000 UNIT_RPM".
					myToolRpmLbl.Text = theToolTask.RotationSpeed.ToString() + ' ' + "UNIT_RPM";
				}
				else
				{
					myToolZSpeedLbl.Text = NumberProvider.DoubleToString(theToolTask.ZSpeedPrecise, MeasureType.Speed);
					myToolRpmLbl.Text = theToolTask.RotationSpeedPrecise.ToString() + ' ' + "UNIT_RPM";
				}

				myToolPressLbl.Text = NumberProvider.DoubleToString(theToolTask.Pressure, MeasureType.Pressure);
				myToolTimeLbl.Text = NumberProvider.DoubleToString(theToolTask.DispenseTime, MeasureType.Time);
				myMaxPenetrationLbl.Text = NumberProvider.DoubleToString(theToolTask.MaxPenetrationDepth, MeasureType.Length);
				myZPenetrOffsetLbl.Text = NumberProvider.DoubleToString(theToolTask.ZPenetrationOffset, MeasureType.Length);

				myLaserEnergyOffsetLbl.Text = theToolTask.LaserEnergyOffset.ToString() + ' ' + "UNIT_JOULE_PER_SQUARE_CENTIMETER";
				myLaserGainLbl.Text = theToolTask.LaserGain.ToString() + ' ' + "PER_CENT_SYMBOL";
				myLaserPowerLbl.Text = theToolTask.LaserPower.ToString() + ' ' + "UNIT_PERCENT";

				Boolean isDispenserTool = theToolTask.ToolClass.Type == ToolType.Dispenser;
				Boolean isDrillTool = theToolTask.ToolClass.Type == ToolType.Pritalio_Drilling
					|| theToolTask.ToolClass.Type == ToolType.Pritalio_RefHoleDrilling
					|| theToolTask.ToolClass.Type == ToolType.Pritalio_UnderlayDrilling;
				Boolean isLaserTool = theToolTask.ToolClass.Type.IsLaserTool();
				// Reading the machine type here requires InstanceRP and its controller chain to be
				// non-null whenever a valid tool is shown.
				Boolean hidePenetrationInfo = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.MachineType == PritalioTypes.E22
					|| UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.MachineType == PritalioTypes.E44L;

				// Each value label and its description share one visibility. A dispenser shows
				// only pressure and time. A drill type shows RPM and Z speed, plus the penetration
				// rows unless the machine is E22 or E44L. A laser type that is not a drill type
				// shows feed speed and the three laser rows.
				myToolRpmLbl.Visible = myToolRpmDescrLbl.Visible = !isDispenserTool && !isLaserTool;
				myToolPressLbl.Visible = myToolPressDescrLbl.Visible = isDispenserTool;
				myToolTimeLbl.Visible = myToolTimeDescrLbl.Visible = isDispenserTool;
				myToolSpeedLbl.Visible = myToolSpeedDescrLbl.Visible = !isDispenserTool && !isDrillTool;
				myToolZSpeedLbl.Visible = myToolZSpeedDescrLbl.Visible = !isDispenserTool && isDrillTool;
				myMaxPenetrationLbl.Visible = myMaxPenetrationDescrLbl.Visible = !isDispenserTool && !isLaserTool && !hidePenetrationInfo;
				myZPenetrOffsetLbl.Visible = myZPenetrOffsetDescrLbl.Visible = !isDispenserTool && !isLaserTool && !hidePenetrationInfo;

				myLaserEnergyOffsetDescrLbl.Visible = isLaserTool;
				myLaserEnergyOffsetLbl.Visible = isLaserTool;
				myLaserGainDescrLbl.Visible = isLaserTool;
				myLaserGainLbl.Visible = isLaserTool;
				myLaserPowerDescrLbl.Visible = isLaserTool;
				myLaserPowerLbl.Visible = isLaserTool;

				// Only adjustable types change the flag. A valid but non-adjustable tool leaves
				// both myIsAdjustableToolLoaded and the button's Enabled state as they were.
				if (isAdjustable(theToolTask.ToolClass.Type))
				{
					myIsAdjustableToolLoaded = true;
					// Enabling also requires the tool info group itself to be enabled.
					myReAdjustToolButton.Enabled = myIsAdjustableToolLoaded && myToolInfoGroup.Enabled;
				}
			}
			else
			{
				myToolNameLbl.IsLocalized = true;
				myToolNameLbl.LocalizationKey = notAvailable;
				myToolNameLbl.LocalizeObject(this);
				myToolNameLbl.TextAlign = ContentAlignment.MiddleCenter;

				// Every row except the name label is hidden. The valid-tool branch sets each of
				// these rows' visibility again, so they reappear once a valid tool arrives.
				foreach (var anOP in mySectionToolInfoTlp.Controls)
				{
					if (anOP != myToolNameLbl)
					{
						((Control)anOP).Visible = false;
					}
				}
                myIsAdjustableToolLoaded = false;

				myReAdjustToolButton.Enabled = false;
			}

			// PerformLayout makes the table reflow after rows have been shown or hidden.
			PerformLayout();
        }

        public Boolean ToolInfoVisible
        {
            get { return myToolInfoGroup.Visible; }
            set { myToolInfoGroup.Visible = value; }
        }
        #endregion

        /// <summary>
        /// A loaded tool can be readjusted unless it is a laser or a dispenser.
        /// </summary>
        private static bool isAdjustable(ToolType theType)
        {
            // This test is used twice: for the loaded tool to set the button's visibility, and for
            // the passed task to set its enabled state.
            return !theType.IsLaserTool() && theType != ToolType.Dispenser;
        }

        private void myReAdjustToolButton_Click(object sender, EventArgs e)
        {
            // The event is raised only when it has subscribers. The sender is passed through, with
            // the ReAdjustTool special task cast to int as the id.
            if (SpecialTaskActivated != null)
            {
                SpecialTaskActivated(sender, new IdEventArgs((int)MachineLogicController.SpecialTask.ReAdjustTool));
            }
        }
	}

}
