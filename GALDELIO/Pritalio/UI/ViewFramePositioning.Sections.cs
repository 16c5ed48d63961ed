/*
 * Lets the positioning panel ask for a head switch, turn its control groups on or off by section
 * flags, report which sections are currently enabled, and filter typing in the XY and Z step
 * boxes. The head buttons raise SpecialTaskActivated with an IdEventArgs that carries a
 * MachineLogicController.SpecialTask value cast to int. toggleAllSectionsAvailability works
 * together with GetAvailableSections through myAvailableProcessingSections and
 * myIsAllSectionsAvailabilityBlocked, so each call undoes the previous one. Both step-box handlers
 * record in myLastActiveStepGroup which step group was typed in last.
 */
namespace GALDELIO.Pritalio.UI {
    using System;
    using System.Windows.Forms;
    using TD.SandDock;

    /// <summary>
    /// The keypad widget.
    /// </summary>
    public partial class ViewFramePositioning : UserDockableWindow, GALDELIO.Core.Utility.ILocalizableForm {
        /// <summary>
        /// Event handler of the click on "use millng/drill".
        /// </summary>
        private void millDrillButton_Click(object theSender, EventArgs theArgs) {
            // With no subscribers nothing happens. The sender passed is a new object, not this
            // control.
            if (SpecialTaskActivated != null) {
                SpecialTaskActivated(new object(), new GALDELIO.Core.Utility.EventArgs.IdEventArgs((int)MachineLogicController.SpecialTask.Switch2MilDrilHead));
            }
        }

        /// <summary>
        /// Event handler of the click on "use camera".
        /// </summary>
        private void cameraButton_Click(object theSender, EventArgs theArgs) {
            if (SpecialTaskActivated != null) {
                SpecialTaskActivated(new object(), new GALDELIO.Core.Utility.EventArgs.IdEventArgs((int)MachineLogicController.SpecialTask.Switch2CameraHead));
            }
        }

        /// <summary>
        /// Event handler of the click on use "dispenser".
        /// </summary>
        private void dispenserButton_Click(object theSender, EventArgs theArgs) {
            // The same button asks for the laser head when myIsLaserExistent is true and for the
            // dispenser head otherwise.
            if (myIsLaserExistent) {
                if (SpecialTaskActivated != null) {
                    SpecialTaskActivated(new object(), new GALDELIO.Core.Utility.EventArgs.IdEventArgs((int)MachineLogicController.SpecialTask.Switch2LaserHead));
                }
            } else {
                if (SpecialTaskActivated != null) {
                    SpecialTaskActivated(new object(), new GALDELIO.Core.Utility.EventArgs.IdEventArgs((int)MachineLogicController.SpecialTask.Switch2DispenserHead));
                }
            }
        }

        /// <summary>
        /// Toggles availability of all processing sections.
        /// </summary>
        private void toggleAllSectionsAvailability() {
            // On a blocking call the current enabled state is saved first. On the restoring call
            // the earlier snapshot is kept, so sections that were already disabled before blocking
            // stay disabled.
            if (!myIsAllSectionsAvailabilityBlocked) {
                myAvailableProcessingSections = GetAvailableSections();
            }

            // Only sections in the snapshot are touched, and each gets the current flag: false
            // when blocking, true when restoring. Example: with a snapshot of XY_Positioning and
            // Heads, the first call disables those two groups and the second re-enables only them,
            // leaving Z untouched.
            if (Sections.XY_Positioning == (Sections.XY_Positioning & myAvailableProcessingSections)) {
                myXYPositioning.Enabled = myIsAllSectionsAvailabilityBlocked;
            }
            if (Sections.Z_Positioning == (Sections.Z_Positioning & myAvailableProcessingSections)) {
                myZPositioning.Enabled = myIsAllSectionsAvailabilityBlocked;
            }
            if (Sections.Heads == (Sections.Heads & myAvailableProcessingSections)) {
                myHeadsGroup.Enabled = myIsAllSectionsAvailabilityBlocked;
            }
            if (Sections.WorkingHeadActions == (Sections.WorkingHeadActions & myAvailableProcessingSections)) {
                myActionsGroup.Enabled = myIsAllSectionsAvailabilityBlocked;
            }

            // The operate group follows the flag whether or not Operating was in the snapshot.
            myOperateGroup.Enabled = myIsAllSectionsAvailabilityBlocked;
            // On restore, the stored myIsOperating is applied again through the IsOperating
            // property.
            if (myIsAllSectionsAvailabilityBlocked) {
                IsOperating = myIsOperating;
            }

            // Flipping the flag makes successive calls alternate between blocking and restoring.
            myIsAllSectionsAvailabilityBlocked = !myIsAllSectionsAvailabilityBlocked;
        }

        /// <summary>
        /// Updates availability of sections.
        /// </summary>
        /// <param name="theSections">The processing section to update.</param>
        /// <param name="theIsAvailable">True if processing section is available.</param>
        public void UpdateSectionsAvailability(Sections theSections, bool theIsAvailable) {
            // Each flag is tested on its own, so a combined value updates several groups in one
            // call, and Sections.None changes nothing.
            if (Sections.XY_Positioning == (Sections.XY_Positioning & theSections)) {
                myXYPositioning.Enabled = theIsAvailable;
            }
            if (Sections.Z_Positioning == (Sections.Z_Positioning & theSections)) {
                myZPositioning.Enabled = theIsAvailable;
            }
            if (Sections.Heads == (Sections.Heads & theSections)) {
                myHeadsGroup.Enabled = theIsAvailable;
            }
            if (Sections.WorkingHeadActions == (Sections.WorkingHeadActions & theSections)) {
                // Here the four action buttons are set one by one, while myActionsGroup itself
                // keeps its Enabled value, and that group is what GetAvailableSections reads.
                myHeadUpDownButton.Enabled = mySpindleButton.Enabled = myCleanDispenserButton.Enabled = myVacuumButton.Enabled = theIsAvailable;
            }
            if (Sections.CameraHeadActions == (Sections.CameraHeadActions & theSections)) {
                // Under the UI_LAYOUT_V8 layout, autofocus stays disabled even when the section is
                // available.
                myAutoFocusButton.Enabled = theIsAvailable && TPPLayouts.UILayoutID != TPPLayouts.UI_LAYOUT_V8;
                myCameraBrightPlus.Enabled = theIsAvailable;
                myCameraBrightMinus.Enabled = theIsAvailable;
            }
            if (Sections.Operating == (Sections.Operating & theSections)) {
                myOperateGroup.Enabled = theIsAvailable;
            }
        }

        /// <summary>
        /// Obtains all processing sections. If some processing section is unavailable it will be removed from result.
        /// </summary>
        /// <returns>All processing sections.</returns>
        public Sections GetAvailableSections() {
            Sections avSections = Sections.None;
            if (myXYPositioning.Enabled) {
                avSections |= Sections.XY_Positioning;
            }

            if (myZPositioning.Enabled) {
                avSections |= Sections.Z_Positioning;
            }

            if (myHeadsGroup.Enabled) {
                avSections |= Sections.Heads;
            }

            if (myActionsGroup.Enabled) {
                avSections |= Sections.WorkingHeadActions;
            }

            // Camera actions count as available if any one of the three camera buttons is enabled.
            if (myAutoFocusButton.Enabled || myCameraBrightPlus.Enabled
                || myCameraBrightMinus.Enabled) {
                avSections |= Sections.CameraHeadActions;
            }

            if (myOperateGroup.Enabled) {
                avSections |= Sections.Operating;
            }

            return avSections;
        }

        private void onXYStepBoxKeyPress(object sender, KeyPressEventArgs e) {
            // Every key is rejected unless it is a digit, '.', ',' or backspace ('\x0008'), which
            // are let through to the box.
            e.Handled = true;
            if (e.KeyChar >= '0' && e.KeyChar <= '9') {
                e.Handled = false;
            }
            if (e.KeyChar == '.' || e.KeyChar == ',') {
                e.Handled = false;
            }
            if (e.KeyChar == '\x0008') {
                e.Handled = false;
            }

            // '+' and '-' stay rejected as text but step the box value up or down instead.
            if (e.KeyChar == '+') {
                incrementStepBox(myXYStepBox);
            } else if (e.KeyChar == '-') {
                decrementStepBox(myXYStepBox);
            }

            // This is set on every key press in the box, including keys that were rejected.
            myLastActiveStepGroup = Sections.XY_Positioning;
        }

        private void onZStepBoxKeyPress(object sender, KeyPressEventArgs e) {
            e.Handled = true;
            if (e.KeyChar >= '0' && e.KeyChar <= '9') {
                e.Handled = false;
            }
            if (e.KeyChar == '.' || e.KeyChar == ',') {
                e.Handled = false;
            }
            if (e.KeyChar == '\x0008') {
                e.Handled = false;
            }

            if (e.KeyChar == '+') {
                incrementStepBox(myZStepBox);
            } else if (e.KeyChar == '-') {
                decrementStepBox(myZStepBox);
            }

            myLastActiveStepGroup = Sections.Z_Positioning;

            // The clamp applies only when myMaxZStep is at least 0.001, so zero or a negative
            // value turns it off. It also applies only to rejected keys, such as '+', and not to
            // typed digits. Example: with a maximum of 5, a '+' that takes the value above 5 sets
            // it back to 5.
            if (myMaxZStep >= 0.001 && e.Handled && myZStepBox.Value > myMaxZStep) {
                myZStepBox.InvokeIfRequired(() => myZStepBox.Value = myMaxZStep);
            }
        }
    }
}
