/*
 * Drives the technology dialog's process toggles, detail buttons and the strip where
 * convert-option panels swap in and out. Unchecking a process disables its detail button and,
 * while that detail view's state flag is set, calls the matching details-activated handler.
 * exchangeConvertToolpathControls swaps two panels by width, either stepwise or at once depending
 * on AnimationEnabled, and resetDialogView replays the active detail handlers with animation off.
 * Material and RF-application changes are passed on through the MaterialChanged and
 * RfApplicationChanged events.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.Utility.EventArgs;

namespace GALDELIO.Pritalio.UI
{
    public partial class FormTechDialog : CProBaseForm, IFormTechDialog
    {
        // Returns the control managing the options to convert the
        // PlotPattern into a Toolpath for plotting.
        private Control activeConvertDetailControl()
        {
            // Checks run in a fixed order, so if several flags are set, drills wins over fiducials
            // and fiducials over pockets; with no flag set the result is null.
            if (myDrillsDetailsState)
            {
                return myDrillsDialog;
            }
            if (myFiducialsDetailsState)
            {
                return myFiducialsDialog;
            }
            if (myPocketsDetailsState)
            {
                return myPocketsDialog;
            }
            return null;
        }

        /// <summary>
        /// Reapplies every active details view without animation.
        /// </summary>
        private void resetDialogView()
        {
            AnimationEnabled = false;
            if (myInsulateDetailsState)
                onInsulateDetailsActivated(null, null);
            if (myContourDetailsState)
                onContourDetailsActivated(null, null);
            if (myDrillsDetailsState)
                onDrillsDetailsActivated(null, null);
            if (myFiducialsDetailsState)
                onFiducialsDetailsActivated(null, null);
            if (myPocketsDetailsState)
                onPocketsDetailsActivated(null, null);
            AnimationEnabled = true;
        }

        /// <summary>
        /// Replaces the shown detail control by another one, resizing both
        /// step by step when animation is enabled.
        /// </summary>
        /// <param name="theControlForDeactivation">the control to hide, may be null</param>
        /// <param name="theControlForActivation">the control to show, may be null</param>
        private void exchangeConvertToolpathControls(Control theControlForDeactivation, Control theControlForActivation)
        {
            int WidthOfEndState;
            int AnimationRange;
            int CurrentWidth;

            myMainDialogLayout.SuspendLayout();
            // A control that is not yet visible starts at zero size so that it grows from nothing;
            // one already visible keeps its current size.
            if (theControlForActivation != null && !theControlForActivation.Visible)
            {
                theControlForActivation.Size = new Size(0, 0);
                theControlForActivation.Visible = true;
            }
            if (theControlForDeactivation != null)
            {
                theControlForDeactivation.SuspendLayout();
            }

            // Only the drills panel uses the wide end width. The range is that width minus the
            // default group width, e.g. 300 - 100 = 200.
            WidthOfEndState = myDetailsConvertGroupSize.Width;
            if (theControlForActivation == myDrillsDialog)
            {
                WidthOfEndState = myWideDetailsConvertGroupSize.Width;
            }
            AnimationRange = WidthOfEndState - myDefaultConvertGroupSize.Width;

            if (AnimationEnabled)
            {
                CurrentWidth = AnimationRange;
                // With a range of 200, CurrentWidth goes 200, 180, … 0, which is 11 steps. The
                // outgoing control shrinks to CurrentWidth while the incoming one grows to 200 -
                // CurrentWidth. A negative range skips the loop.
                while (CurrentWidth >= 0)
                {
                    // Blocks the calling thread for 10 ms per step, so the swap takes about steps
                    // × 10 ms.
                    System.Threading.Thread.Sleep(10);
                    if (theControlForDeactivation != null)
                    {
                        theControlForDeactivation.Size = new Size(CurrentWidth, myConvertToToolpathGroup.Height);
                    }
                    if (theControlForActivation != null)
                    {
                        theControlForActivation.Size = new Size(AnimationRange - CurrentWidth, myConvertToToolpathGroup.Height);
                    }
                    CurrentWidth -= 20;
                }
            }
            else if (theControlForActivation != null)
            {
                // Without animation the incoming control jumps straight to the full range. The
                // outgoing control is hidden just below in both branches.
                theControlForActivation.Size = new Size(AnimationRange, myConvertToToolpathGroup.Height);
            }

            // Hiding happens after sizing in both paths, and ResumeLayout here pairs with the
            // SuspendLayout taken at the start for the same control.
            if (theControlForDeactivation != null)
            {
                theControlForDeactivation.Size = new Size(0, 0);
                theControlForDeactivation.Visible = false;
                theControlForDeactivation.ResumeLayout();
            }
            myMainDialogLayout.ResumeLayout();
        }

        private void onMaterialTypeChanged(object theSender, EventArgs theArgs)
        {
            // Start stays enabled only while a material is selected. The event is still raised
            // when the selection becomes null.
            myStart.Enabled = (myMaterialComboBox.SelectedItem != null);
            if (MaterialChanged != null)
            {
                MaterialChanged.Invoke(this, new ObjectEventArgs(SelectedMaterial));
            }
        }

        private void onInsulateProcessButton(object sender, EventArgs e)
        {
            // The detail button is enabled exactly when the process is checked.
            myInsulateDetailButton.Enabled = myInsulateProcessButton.Checked;
            if (myInsulateProcessButton.Checked)
            {
                // Checking returns early and leaves the details view as it is; only unchecking may
                // close it and clear exclusivity.
                myInsulateSelector.Exclusive = true;
                return;
            }
            if (myInsulateDetailsState)
            {
                onInsulateDetailsActivated(null, null);
            }
            myInsulateSelector.Exclusive = false;
        }

        private void onContourProcessButton(object sender, EventArgs e)
        {
            myContourDetailButton.Enabled = myContourProcessButton.Checked;
            if (myContourProcessButton.Checked)
            {
                myContourSelector.Exclusive = true;
                return;
            }
            if (myContourDetailsState)
            {
                onContourDetailsActivated(null, null);
            }
            myContourSelector.Exclusive = false;
        }

        private void onProcessDrillsButton(object sender, EventArgs e)
        {
            // Drills, fiducials and pockets have no selector, so only the detail button and the
            // open details view are handled.
            myDrillsButton.Enabled = myProcessDrillsButton.Checked;
            if (!myProcessDrillsButton.Checked && myDrillsDetailsState)
            {
                onDrillsDetailsActivated(null, null);
            }
        }

        private void onProcessFiducialsButton(object sender, EventArgs e)
        {
            myFiducialsButton.Enabled = myProcessFiducialsButton.Checked;
            if (!myProcessFiducialsButton.Checked && myFiducialsDetailsState)
            {
                onFiducialsDetailsActivated(null, null);
            }
        }

        private void onProcessPocketsButton(object sender, EventArgs e)
        {
            myPocketsButton.Enabled = myProcessPocketsButton.Checked;
            if (!myProcessPocketsButton.Checked && myPocketsDetailsState)
            {
                onPocketsDetailsActivated(null, null);
            }
        }

        private void onRfApplicationCheckedChanged(object theSender, EventArgs theArgs)
        {
            if (RfApplicationChanged != null)
            {
                // The original sender is forwarded, unlike MaterialChanged, which passes the form
                // itself. The id is always 0.
                RfApplicationChanged.Invoke(theSender, new IdAndBoolEventArgs(0, myRfApplCheckBox.Checked));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
