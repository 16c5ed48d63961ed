/*
 * Backs the tech dialog's process and enable switches with its buttons, and handles the start,
 * close, show and expand events. Start and close both run TechDialogClosing and then
 * resetDialogView. Close also returns Cancel and closes the form. The insulate and contour detail
 * toggles each flip a flag, then enlarge one group and hide the other. The drill, fiducial and
 * pocket toggles all clear their three shared flags before setting one, so at most one of those
 * detail views counts as open. convertToToolpathHideDetails shrinks the convert group step by step
 * and then clears all three.
 */
namespace GALDELIO.Pritalio.UI {
	using GALDELIO.CPro2DBase;
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using GALDELIO.Core.OCC;
	using GALDELIO.Core.UI.Common.CoreResources;
	using GALDELIO.Core.UI.Common.CoreResources.Controls;
	using GALDELIO.Core.UI.Common.CoreResources.Forms;
	using GALDELIO.Core.Client;
	using GALDELIO.Core.Utility.EventArgs;
	using GALDELIO.Core.Utility;
	using GALDELIO.Core.Device;
	using GALDELIO.Core.CAAManager;

	public partial class FormTechDialog : CProBaseForm, IFormTechDialog {
		/// <summary>
		/// Gets or sets fiducial process status.
		/// </summary>
		public bool FiducialProcessOn
		{
			// No backing field exists, so the button's Checked state is the only record of this
			// setting.
			get { return myProcessFiducialsButton.Checked; }
			set { myProcessFiducialsButton.Checked = value; }
		}

		/// <summary>
		/// Gets or sets pocket process status.
		/// </summary>
		public bool PocketsProcessOn
		{
			get { return myProcessPocketsButton.Checked; }
			set { myProcessPocketsButton.Checked = value; }
		}

		public bool EnableInsulateProcessButton
		{
			// These setters switch a process button and its detail button together, so the pair
			// cannot get out of step.
			set { this.myInsulateProcessButton.Enabled = this.myInsulateDetailButton.Enabled = value; }
		}

		public bool EnableContourProcessButton
		{
			set { this.myContourProcessButton.Enabled = this.myContourDetailButton.Enabled = value; }
		}

		public bool EnableDrillProcessButton
		{
			set { this.myProcessDrillsButton.Enabled = this.myDrillsButton.Enabled = value; }
		}

		public bool EnableFiducialProcessButton
		{
			set { this.myProcessFiducialsButton.Enabled = this.myFiducialsButton.Enabled = value; }
		}

		public bool EnablePocketsProcessButton
		{
			set { this.myProcessPocketsButton.Enabled = this.myPocketsButton.Enabled = value; }
		}

		//=======================================
		// event handler
		//=======================================
		private void startButtonClick(object theSender, EventArgs theArgs) {
			// Unlike the close handler, start leaves the dialog open and its DialogResult
			// unchanged.
			TechDialogClosing(theSender, theArgs);
			resetDialogView();
		}

		private void closeButtonClick(object theSender, EventArgs theArgs) {
			TechDialogClosing(theSender, theArgs);
			resetDialogView();
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void onTechDialogIsShown(object theSender, EventArgs theArgs) {
			OperationTechDialog.InsulateTranslation insulateTranslation;
			OperationTechDialog.ContourTranslation contourTranslation;
			// Each time the dialog is shown, the titles and texts are rebuilt from the current
			// insulation and contour modes.
			insulateTranslation = OperationTechDialog.translateInsulateInfo(InsulationBaseDialog.InsulationMode);
			SetInsulateInfos(insulateTranslation.Title, insulateTranslation.Info);
			contourTranslation = OperationTechDialog.translateContourInfo(ContourRoutingBaseDialog.ContourRoutingMode);
			SetContourInfos(contourTranslation.Title, contourTranslation.Info);
		}

		private void onInsulateMethodeChanged(object theSender, IdEventArgs theArgs) {
			// The event is raised only when something has subscribed, so with no handler the
			// change is silently ignored.
			if (InsulateMethodeChanged != null) {
				InsulateMethodeChanged(theSender, theArgs);
			}
		}

		private void onContourMethodeChanged(object theSender, IdEventArgs theArgs) {
			if (ContourMethodeChanged != null) {
				ContourMethodeChanged(theSender, theArgs);
			}
		}

		private void onInsulateDetailsActivated(object theSender, System.EventArgs theArgs) {
			// Suspending layout defers the size and visibility changes until ResumeLayout, so they
			// are laid out together.
			myMainDialogLayout.SuspendLayout();
			myInsulateDetailsState = !myInsulateDetailsState;
			// When expanded, the contour group is hidden so the enlarged insulate group can take
			// its space; collapsing restores both.
			if (myInsulateDetailsState) {
				this.myInsulateGroup.Size = myDetailsGroupSize;
				this.myInsulateGroup.BringToFront();
				this.myContourGroup.Visible = false;
				this.myInsulateDetailButton.Image = ThemeResources.ArrowsExpandHDpiGradient.SetColor(Color.White);
			} else {
				this.myInsulateGroup.Size = myDefaultGroupSize;
				this.myContourGroup.Visible = true;
				this.myInsulateDetailButton.Image = ThemeResources.ArrowsExpand16.SetColor(Color.White);
			}

			myMainDialogLayout.ResumeLayout();
		}

		private void onContourDetailsActivated(object theSender, System.EventArgs theArgs) {
			myMainDialogLayout.SuspendLayout();
			this.myContourDetailsState = !this.myContourDetailsState;
			if (this.myContourDetailsState) {
				this.myInsulateGroup.Visible = false;
				this.myContourGroup.Size = myDetailsGroupSize;
				this.myContourGroup.BringToFront();
				// The group moves against myGroupOffset while each listed control moves with it,
				// and the collapse branch undoes every shift. With an offset of (0,40), the group
				// goes from y=200 to 160 and back. Both branches must list the same controls, or
				// positions drift on each toggle.
				this.myContourGroup.Location -= myGroupOffset;
				this.myPanel3.Location += myGroupOffset;
				this.myPanel4.Location += myGroupOffset;
				this.myContourBaseDialog.Location -= myGroupOffset;
				this.myContourSelector.Location += myGroupOffset;
				this.myContourDescriptionLabel.Location += myGroupOffset;
				this.myContourTitelLabel.Location += myGroupOffset;
				this.myContourDetailButton.Location += myGroupOffset;
				this.myContourProcessButton.Location += myGroupOffset;
				this.myContourDetailButton.Image = ThemeResources.ArrowsExpandUpHDpiGradient.SetColor(Color.White);
			} else {
				this.myContourGroup.Size = myDefaultGroupSize;
				this.myContourGroup.Location += myGroupOffset;
				this.myPanel3.Location -= myGroupOffset;
				this.myPanel4.Location -= myGroupOffset;
				this.myContourBaseDialog.Location += myGroupOffset;
				this.myContourSelector.Location -= myGroupOffset;
				this.myContourDescriptionLabel.Location -= myGroupOffset;
				this.myContourTitelLabel.Location -= myGroupOffset;
				this.myContourDetailButton.Location -= myGroupOffset;
				this.myContourProcessButton.Location -= myGroupOffset;
				this.myInsulateGroup.Visible = true;
				this.myContourDetailButton.Image = ThemeResources.ArrowsExpand16.SetColor(Color.White);
			}

			myMainDialogLayout.ResumeLayout();
		}

		private void onDrillsDetailsActivated(object theSender, System.EventArgs theArgs) {
			Control oldControl;
			Control newControl;
			bool newState;
			// The new state must be read before resetConvertDetailStates clears the flags. For
			// example, if drills are open, newState is false and every view ends closed.
			newState = !myDrillsDetailsState;
			// The previously active control is captured before the reset, so the exchange knows
			// which view to replace.
			oldControl = activeConvertDetailControl();
			resetConvertDetailStates();
			myDrillsDetailsState = newState;
			newControl = activeConvertDetailControl();
			exchangeConvertToolpathControls(oldControl, newControl);
			// The reset set every icon to the plain expand image, so only an opened view gets the
			// up arrow.
			if (myDrillsDetailsState) {
				this.myDrillsButton.Image =	ThemeResources.ArrowsExpandUpHDpiGradient.SetColor(Color.White);
			}
		}

		private void onFiducialsDetailsActivated(object theSender, System.EventArgs theArgs) {
			Control oldControl;
			Control newControl;
			bool newState;
			newState = !myFiducialsDetailsState;
			oldControl = activeConvertDetailControl();
			resetConvertDetailStates();
			myFiducialsDetailsState = newState;
			newControl = activeConvertDetailControl();
			exchangeConvertToolpathControls(oldControl, newControl);
			if (myFiducialsDetailsState) {
				this.myFiducialsButton.Image = ThemeResources.ArrowsExpandUpHDpiGradient.SetColor(Color.White);
			}
		}

		private void onPocketsDetailsActivated(object sender, EventArgs e) {
			Control oldControl;
			Control newControl;
			bool newState;
			newState = !myPocketsDetailsState;
			oldControl = activeConvertDetailControl();
			resetConvertDetailStates();
			myPocketsDetailsState = newState;
			newControl = activeConvertDetailControl();
			exchangeConvertToolpathControls(oldControl, newControl);
			if (myPocketsDetailsState) {
				this.myPocketsButton.Image = ThemeResources.ArrowsExpandUpHDpiGradient.SetColor(Color.White);
			}
		}

		private void convertToToolpathHideDetails() {
			int widthOfConvertGroup;
			myDrillsButton.Image = ThemeResources.ArrowsExpandHDpiGradient.SetColor(Color.White);
			myFiducialsButton.Image = ThemeResources.ArrowsExpandHDpiGradient.SetColor(Color.White);
			myPocketsButton.Image = ThemeResources.ArrowsExpandHDpiGradient.SetColor(Color.White);
			// The shrink animation runs only when a view is open, and it starts from the wide size
			// if drills were open.
			if (myDrillsDetailsState || myFiducialsDetailsState || myPocketsDetailsState) {
				if (myDrillsDetailsState) {
					widthOfConvertGroup = myWideDetailsConvertGroupSize.Width;
				} else {
					widthOfConvertGroup = myDetailsConvertGroupSize.Width;
				}

				// Each step takes 20 px off the width and blocks the calling thread for 10 ms. For
				// example, shrinking from 410 to a default of 300 stops at 310, because the next
				// step would go below 300.
				while (widthOfConvertGroup >= myDefaultConvertGroupSize.Width) {
					System.Threading.Thread.Sleep(10);
					myConvertToToolpathGroup.Size = new Size(widthOfConvertGroup, myConvertToToolpathGroup.Height);
					widthOfConvertGroup -= 20;
				}
			}

			// This sets the exact default size, covering both the width left by the stepped loop
			// and the case where no view was open.
			myConvertToToolpathGroup.Size = myDefaultConvertGroupSize;
			myDrillsDialog.Visible = false;
			myFiducialsDialog.Visible = false;
			myPocketsDialog.Visible = false;
			myDrillsDetailsState = false;
			myFiducialsDetailsState = false;
			myPocketsDetailsState = false;
		}

		private void resetConvertDetailStates() {
			// This clears only the three flags and the icons. Group size and the visibility of the
			// detail dialogs are left as they are.
			myFiducialsDetailsState = myPocketsDetailsState = myDrillsDetailsState = false;
			myDrillsButton.Image = ThemeResources.ArrowsExpandHDpiGradient.SetColor(Color.White);
			myPocketsButton.Image = ThemeResources.ArrowsExpandHDpiGradient.SetColor(Color.White);
			myFiducialsButton.Image = ThemeResources.ArrowsExpandHDpiGradient.SetColor(Color.White);
		}
	}
}
