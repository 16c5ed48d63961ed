using System;
using System.Windows.Forms;

using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.CPro2DBase.Machines;


namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// View for MillingToolpath 2.5D operations
    /// </summary>
    public partial class FormMilling25DToolpath : OperationView
    {
        #region Events

        // Subscribers of CheckedToolChanged and GenerateStartDrillsChanged.
        private ItemCheckEventHandler myCheckedToolChanged;
        private EventHandler myGenerateStartDrillsChanged;

        #region Checked toolchange

        /// <summary>
        /// Occurs when a checked tool changes.
        /// </summary>
        public event ItemCheckEventHandler CheckedToolChanged
        {
            // Subscribers are kept in the myCheckedToolChanged field, which the private raiser reads directly.
            add
            {
                myCheckedToolChanged += value;
            }
            remove
            {
                myCheckedToolChanged -= value;
            }
        }

        /// <summary>
        /// Raises the <see cref="CheckedToolChanged"/> event unless one is already being handled.
        /// </summary>
        /// <param name="sender">The default sender.</param>
        /// <param name="e">The default eventargs.</param>
        private void onCheckedToolChanged(object sender, ItemCheckEventArgs e)
        {
            if (myWorking)
            {
                return;
            }

            // Set before raising and cleared after, so a handler that changes tool checks and
            // triggers this method again returns at once instead of re-raising the event
            // recursively.
            myWorking = true;
            // dirty: abort event if no delegeates are subscribed
            if (myCheckedToolChanged != null)
            {
                // If a handler throws, myWorking stays true and every later CheckedToolChanged is
                // silently dropped.
                myCheckedToolChanged(sender, e);
            }
            myWorking = false;
        }

        #endregion

        #region GenerateStartDrills

        /// <summary>
        /// Occurs when startdrills changed.
        /// </summary>
        public event EventHandler GenerateStartDrillsChanged
        {
            // Subscribers are kept in the myGenerateStartDrillsChanged field; unlike CheckedToolChanged this event has no
            // reentrancy guard.
            add
            {
                myGenerateStartDrillsChanged += value;
            }
            remove
            {
                myGenerateStartDrillsChanged -= value;
            }
        }

        /// <summary>
        /// Raises the <see cref="GenerateStartDrillsChanged"/> event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void onGenerateStartDrillsCheckedChanged(object sender, EventArgs e)
        {
            if (myGenerateStartDrillsChanged != null)
            {
                myGenerateStartDrillsChanged(sender, e);
            }
        }

        #endregion

        #endregion Events

        #region Methods

        /// <summary>
        /// Call this function for saving the last settings in myRestore-variables.
        /// </summary>
        public void SaveSelectedParameters()
        {
            this.myRestoreSourceObjects = this.SelectedSources;
            this.myRestoreTools = this.SelectedTools;
            this.myRestoreSide = this.SidesToProcess;
            this.myRestoreReplaceExisting = this.IsReplaceExisting;
            // The start-drill flag is stored in myGenerateStartDrills, not in a myRestore field,
            // so anything else writing that field also changes what RestoreSelectedParameters
            // applies.
            this.myGenerateStartDrills = this.GenerateStartDrills;

            this.myRestoreIsGenerateFiducials = this.GenerateFiducials;
            // Stores the list index, not the tool itself, so a restore after the fiducial tool
            // list is refilled may select a different tool or an invalid index.
            this.myRestoreSelectedFiducialsTool = this.myFiducialTools.SelectedIndex;

            // Kept as double; the round trip through decimal on restore can throw if the value
            // falls outside the spinner's Minimum and Maximum.
            this.myRestoreTolerance = (double)this.myTolSpn.Value;
        }

        /// <summary>
        /// Call this function for restoring the selected settings out of the myRestore-variables.
        /// </summary>

        public void RestoreSelectedParameters()
        {
            this.SelectedSources = this.myRestoreSourceObjects;
            this.SelectedTools = this.myRestoreTools;
            this.IsReplaceExisting = this.myRestoreReplaceExisting;
            this.GenerateStartDrills = this.myGenerateStartDrills;

            // Side and fiducial state are applied after tools and sources; setting
            // GenerateFiducials raises the CheckedChanged handler that re-enables or disables the
            // fiducial controls before the tool index and tolerance are written.
            this.SidesToProcess = this.myRestoreSide;
            this.GenerateFiducials = this.myRestoreIsGenerateFiducials;
            this.myFiducialTools.SelectedIndex = this.myRestoreSelectedFiducialsTool;

            this.myTolSpn.Value = this.myRestoreTolerance;
        }

        /// <summary>
        /// Disable all controls which are only needed if fiducials will be generated
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void myIsGenerateFiducials_CheckedChanged(object sender, EventArgs e)
        {
            // Every fiducial-related control follows the checkbox, so enabling or disabling stays
            // consistent whichever path changes Checked.
            this.myFiducialTools.Enabled = this.myIsGenerateFiducials.Checked;
            this.myToleranceLBL.Enabled = this.myIsGenerateFiducials.Checked;
            this.myTolSpn.Enabled = this.myIsGenerateFiducials.Checked;
            this.myPhaseLbl.Enabled = this.myIsGenerateFiducials.Checked;
            this.myPhaseLblValue.Enabled = this.myIsGenerateFiducials.Checked;
            this.mySourceLblValue.Enabled = this.myIsGenerateFiducials.Checked;
            this.mySourceLbl.Enabled = this.myIsGenerateFiducials.Checked;
            this.myToolLbl.Enabled = this.myIsGenerateFiducials.Checked;
        }

        public void SetFiducialCheckbox(bool theValue)
        {
            this.myIsGenerateFiducials.Checked = theValue;
        }

        /// <summary>
        /// Both locks the single-side radios and enables only the Both option; Top or Bottom leaves
        /// both radios selectable and disables Both. Values outside these three leave the controls
        /// unchanged.
        /// </summary>
        public void SetProcessingSide(ProcessingSide theSidesToProcess)
        {
            switch (theSidesToProcess)
            {
                case ProcessingSide.Top:
                    this.myTopRadio.Checked = true;
                    this.myTopRadio.Enabled = true;
                    this.myBottomRadio.Checked = false;
                    this.myBottomRadio.Enabled = true;
                    this.myGenerateBoth.Checked = false;
                    this.myGenerateBoth.Enabled = false;
                    break;
                case ProcessingSide.Bottom:
                    this.myTopRadio.Checked = false;
                    this.myTopRadio.Enabled = true;
                    this.myBottomRadio.Checked = true;
                    this.myBottomRadio.Enabled = true;
                    this.myGenerateBoth.Checked = false;
                    this.myGenerateBoth.Enabled = false;
                    break;
                case ProcessingSide.TopAndBottom:
                    this.myTopRadio.Checked = false;
                    this.myTopRadio.Enabled = false;
                    this.myBottomRadio.Checked = false;
                    this.myBottomRadio.Enabled = false;
                    this.myGenerateBoth.Checked = true;
                    this.myGenerateBoth.Enabled = true;
                    break;
            }

        }

        /// <summary>
        /// Releases the designer component container only when called from Dispose, not from the
        /// finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Methods
    }
}
