/*
 * Builds one row of controls per magazine spot and turns changes on those controls into the form's
 * own events. fillTheForm appends the rows to myMainToolLayout and stores each row's controls at
 * the same index in six parallel lists. The handlers find the row of a sender by its position in
 * these lists and report it to subscribers as a 1-based holder number. Subscribers attach through
 * the public events, whose accessors only combine or remove delegates on the private backing
 * fields.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using GALDELIO.Core;
using GALDELIO.Core.MotionIO;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.CPro2DBase;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.ToolControlling;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// Represents the landing page of the tool magazine.
    /// </summary>
    public partial class FormToolMagazin : OperationView
    {
        #region events

        /// <summary>
        /// Backing delegates for the public events; a null field means no handler is attached,
        /// which the raise points test before invoking.
        /// </summary>
        private EventHandler<NewToolEventArgs> myNewToolRequested;
        private EventHandler<SelectionChangedEventArgs> mySelectedToolChanged;
        private EventHandler<EventArgs> myCheckedToolsChanged;
        private EventHandler<IdAndBoolEventArgs> myPickTool;
        private EventHandler<IdAndBoolEventArgs> myReplaceToolInHolder;
        private EventHandler myCheckMillingWidthCalled;
        
        /// <summary>
        /// Encapsulates the NewToolRequested event.
        /// </summary>
        public event EventHandler<NewToolEventArgs> NewToolRequested
        {
            add
            {
                this.myNewToolRequested += value;
            }
            remove
            {
                this.myNewToolRequested -= value;
            }
        }

        /// <summary>
        /// Encapsulates the SelectedToolChanged event.
        /// </summary>
        public event EventHandler<SelectionChangedEventArgs> SelectedToolChanged
        {
            add
            {
                this.mySelectedToolChanged += value;
            }
            remove
            {
                this.mySelectedToolChanged -= value;
            }
        }

        /// <summary>
        /// Encapsulates the CheckedToolsChanged event.
        /// </summary>
        public event EventHandler<EventArgs> CheckedToolsChanged
        {
            add
            {
                this.myCheckedToolsChanged += value;
            }
            remove
            {
                this.myCheckedToolsChanged -= value;
            }
        }

        /// <summary>
        /// Encapsulates the PickTool event.
        /// </summary>
        public event EventHandler<IdAndBoolEventArgs> PickTool
        {
            add
            {
                this.myPickTool += value;
            }
            remove
            {
                this.myPickTool -= value;
            }
        }

        /// <summary>
        /// Encapsulates the ReplaceToolInHolder event.
        /// </summary>
        public event EventHandler<IdAndBoolEventArgs> ReplaceToolInHolder
        {
            add
            {
                this.myReplaceToolInHolder += value;
            }
            remove
            {
                this.myReplaceToolInHolder -= value;
            }
        }

        /// <summary>
        /// Encapsulates the CheckMillingWidthCalled event.
        /// </summary>
        public event EventHandler CheckMillingWidthCalled
        {
            add
            {
                this.myCheckMillingWidthCalled += value;
            }
            remove
            {
                this.myCheckMillingWidthCalled -= value;
            }
        }

        #endregion

        #region private methods

        /// <summary>
        /// fill the form with its tools
        /// </summary>
        /// <param name="theNumOfSpots">number of spots</param>
        private void fillTheForm(int theNumOfSpots)
        {
            // Paired with ResumeLayout at the end so the table lays itself out once after all rows
            // are added instead of after every control.
            this.myMainToolLayout.SuspendLayout();

            // New rows go after the rows the table already has, so currentRow is the offset added
            // to each loop index when placing controls.
            int currentRow = this.myMainToolLayout.RowCount;
            this.myMainToolLayout.RowCount = theNumOfSpots + currentRow;

            // Digit count of the largest number plus one, e.g. 12 spots gives "13" and so 2, and
            // 99 spots gives "100" and so 3.
            int numberOfDigits = (theNumOfSpots + 1).ToString().Length;

            for (int i = 0; i < theNumOfSpots; i++)
            {
                CProCheckBox toolHolder = new CProCheckBox();
                toolHolder.AutoSize = true;
                toolHolder.RightToLeft = RightToLeft.Yes;
                toolHolder.CheckAlign = ContentAlignment.MiddleLeft;

                string zustandToolTip = string.Empty;

                // Appends one "; " per digit the spot number lacks compared with numberOfDigits,
                // e.g. with 12 spots spot 3 becomes "3; " and spot 12 stays "12".
                for (int digits = (i + 1).ToString().Length; digits < numberOfDigits; digits++)
                {
                    zustandToolTip += "; ";
                }

                toolHolder.Text = (i + 1).ToString() + zustandToolTip;
                // Every check change on a holder checkbox is forwarded as CheckedToolsChanged,
                // with the checkbox as sender.
                toolHolder.CheckedChanged += this.fireCheckedToolsChanged;
                toolHolder.Dock = DockStyle.Fill;
                toolHolder.ApplyTheme(StyleTheme.CurrentTheme);

                CProCheckBox machineToolLbl = new CProCheckBox();
                machineToolLbl.Appearance = Appearance.Button;
                machineToolLbl.MinimumSize = new Size(24, 24);
                machineToolLbl.Text = Strings.MachineTool_OffText;
                machineToolLbl.TextAlign = ContentAlignment.MiddleCenter;
                machineToolLbl.Dock = DockStyle.Fill;
                // The name is the 0-based row index as text, while the handlers in this file
                // locate rows by reference in the lists.
                machineToolLbl.Name = i.ToString();
                machineToolLbl.ApplyTheme(StyleTheme.CurrentTheme);
                // Keeps the button caption in step with its checked state.
                machineToolLbl.CheckedChanged += this.onCheckedMachineTool;

                CProComboBox toolLabel = new CProComboBox();
                toolLabel.DropDownStyle = ComboBoxStyle.DropDownList;
                toolLabel.Dock = DockStyle.Fill;
                toolLabel.ApplyTheme(StyleTheme.CurrentTheme);
                toolLabel.DropDownWidth = 350;

                CProLabel zustandLbl = new CProLabel();
                zustandLbl.Anchor = AnchorStyles.Left | AnchorStyles.Right;
                zustandLbl.MaximumSize = new Size(14, 14);
                zustandLbl.Size = new Size(14, 14);
                zustandLbl.Margin = new Padding(3);
                zustandLbl.ApplyTheme(StyleTheme.CurrentTheme);

                CProProgressBar toolLifeTimeProgress = new CProProgressBar();
                toolLifeTimeProgress.ProgressBarStyle = ProgressBarStyle.Blocks;
                toolLifeTimeProgress.Anchor = AnchorStyles.Left | AnchorStyles.Right;
                // The life-time bar starts empty for every new row.
                toolLifeTimeProgress.Value = 0;
                toolLifeTimeProgress.MinimumSize = new Size(145, 17);

                CProLabel toolLifeTime = new CProLabel();
                toolLifeTime.Dock = DockStyle.Fill;
                toolLifeTime.AutoSize = true;
                toolLifeTime.Margin = new Padding(3);
                toolLifeTime.TextAlign = ContentAlignment.MiddleLeft;
                toolLifeTime.ApplyTheme(StyleTheme.CurrentTheme);
                toolLifeTime.UseMnemonic = false;

                // The six lists are appended in the same order, so index i in each one refers to
                // the same row, and the handlers rely on this to map a sender to its row's other
                // controls.
                this.myListToolHolders.Add(toolHolder);
                this.myListMachineCheckBox.Add(machineToolLbl);
                this.myListComboBoxTool.Add(toolLabel);
                this.myListToolMarkers.Add(zustandLbl);
                this.myListToolLifeTime.Add(toolLifeTimeProgress);
                this.myListToolLifeTimeLbl.Add(toolLifeTime);

                // Columns 0 to 5 hold holder checkbox, pick button, tool combo box, marker label,
                // life-time bar and life-time text.
                this.myMainToolLayout.Controls.Add(toolHolder, 0, i + currentRow);
                this.myMainToolLayout.Controls.Add(machineToolLbl, 1, i + currentRow);
                this.myMainToolLayout.Controls.Add(toolLabel, 2, i + currentRow);
                this.myMainToolLayout.Controls.Add(zustandLbl, 3, i + currentRow);
                this.myMainToolLayout.Controls.Add(toolLifeTimeProgress, 4, i + currentRow);
                this.myMainToolLayout.Controls.Add(toolLifeTime, 5, i + currentRow);

                this.myMainToolLayout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            }

            // One further row of fixed height 1 follows the spot rows, and RowCount grows by one
            // more to include it.
            this.myMainToolLayout.RowCount = this.myMainToolLayout.RowCount + 1;
            this.myMainToolLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 1));

            this.myMainToolLayout.ResumeLayout();
        }

        /// <summary>
        /// Try to fire the checked change event
        /// </summary>
        /// <param name="theSender">object which is calling this method.</param>
        /// <param name="theArgs">the needed arguments</param>
        private void fireCheckedToolsChanged(object theSender, EventArgs theArgs)
        {
            // Passes the checkbox's sender and arguments on unchanged; nothing happens when no
            // handler is attached.
            if (this.myCheckedToolsChanged != null)
            {
                this.myCheckedToolsChanged(theSender, theArgs);
            }
        }

        /// <summary>
        /// Handles the checked changed event of the toolholder tool machine tool.
        /// </summary>
        /// <param name="theSender">object which is calling this method.</param>
        /// <param name="theArgs">the needed arguments.</param>
        private void onCheckedMachineTool(object theSender, EventArgs theArgs)
        {
            // Senders that are not checkboxes are ignored.
            CheckBox activeSender = theSender as CheckBox;

            if (activeSender != null)
            {
                if (activeSender.Checked)
                {
                    activeSender.Text = Strings.MachineTool_OnText;
                }
                else
                {
                    activeSender.Text = Strings.MachineTool_OffText;
                }
            }
        }

        /// <summary>
        /// Handles the selection changed event.
        /// </summary>
        /// <param name="sender">object which is calling this method.</param>
        /// <param name="e">the needed arguments.</param>
        private void onSelectedToolItemChanged(object sender, EventArgs e)
        {
            // Counts the combo boxes before the sender, giving its 0-based row; events and
            // myToolHolder use this plus one, e.g. the third combo box gives row 2 and holder 3.
            int changedToolHolderId = 0;
            Object selectedItem = null;
            string selectedString;
            bool isKnowTool;

            foreach (CProComboBox changedComboBox in this.myListComboBoxTool)
            {
                // Boxes other than the sender only advance the counter; if the sender is not in
                // the list the loop ends without changes.
                if ((CProComboBox)sender != changedComboBox)
                {
                    changedToolHolderId = changedToolHolderId + 1;
                    continue;
                }

                // For translated entries the item's Value replaces the displayed text, so the
                // comparisons with the marker constants below use that value.
                selectedString = changedComboBox.Text;

                if (changedComboBox.SelectedItem is CProTranslatedItem<string>)
                {
                    selectedString = (changedComboBox.SelectedItem as CProTranslatedItem<string>).Value;
                }

                // Only when myIsUserInput is true is the holder updated or an event raised;
                // otherwise the selection is just recorded for the enable logic below.
                if (this.myIsUserInput)
                {
                    if (String.Equals(selectedString, GALDELIO.Pritalio.Machines.ToolControlling.ToolController.EmptyToolHolder))
                    {
                        // Choosing the empty marker writes it into both the class id and the
                        // instance GUID of the holder before reporting the change.
                        this.myToolHolder[changedToolHolderId + 1].ToolType_ClassId = GALDELIO.Pritalio.Machines.ToolControlling.ToolController.EmptyToolHolder;
                        this.myToolHolder[changedToolHolderId + 1].ToolInstance_GUID = GALDELIO.Pritalio.Machines.ToolControlling.ToolController.EmptyToolHolder;
                        selectedItem = GALDELIO.Pritalio.Machines.ToolControlling.ToolController.EmptyToolHolder;
                        this.mySelectedToolChanged(this, new SelectionChangedEventArgs(changedToolHolderId + 1, selectedItem));
                    }
                    else if (String.Equals(selectedString, GALDELIO.Pritalio.Machines.ToolControlling.ToolController.UnknownToolInToolHolder))
                    {
                        // The unknown-tool marker is reported as it is, without touching
                        // myToolHolder.
                        selectedItem = GALDELIO.Pritalio.Machines.ToolControlling.ToolController.UnknownToolInToolHolder;
                        this.mySelectedToolChanged(this, new SelectionChangedEventArgs(changedToolHolderId + 1, selectedItem));
                    }
                    else
                    {
                        // A ToolInstanceItem reports the chosen instance, a ToolClassItem asks for
                        // a new tool of that class, and any other item raises nothing.
                        selectedItem = changedComboBox.SelectedItem;

                        if (selectedItem is ToolInstanceItem && this.mySelectedToolChanged != null)
                        {
                            this.mySelectedToolChanged(this, new SelectionChangedEventArgs(changedToolHolderId + 1, (selectedItem as ToolInstanceItem).ToolInstance));
                        }
                        else if (selectedItem is ToolClassItem && this.myNewToolRequested != null)
                        {
                            this.myNewToolRequested(this, new NewToolEventArgs(changedToolHolderId + 1, (selectedItem as ToolClassItem).ToolClass));
                        }
                    }
                }
                else
                {
                    // Translated entries are reduced to their string value so the marker
                    // comparisons below can match them; other items stay as objects.
                    selectedItem = changedComboBox.SelectedItem is CProTranslatedItem<string> ? selectedString : changedComboBox.SelectedItem;
                }

                // A row counts as a known tool only if something is selected and it is neither the
                // empty-holder nor the unknown-tool marker.
                if (selectedItem == null || GALDELIO.Pritalio.Machines.ToolControlling.ToolController.EmptyToolHolder.Equals(selectedItem))
                {
                    isKnowTool = false;
                }
                else
                {
                    isKnowTool = !GALDELIO.Pritalio.Machines.ToolControlling.ToolController.UnknownToolInToolHolder.Equals(selectedItem);
                }

                // The pick button and holder checkbox of the row are usable only for a known tool
                // and while myToolPickEnabled is true.
                this.myListMachineCheckBox[changedToolHolderId].Enabled = isKnowTool & this.myToolPickEnabled;
                this.myListToolHolders[changedToolHolderId].Enabled = isKnowTool & this.myToolPickEnabled;
                // Only the sender's row is handled, so the loop stops here.
                break;
            }

            // myUserInfo is cleared after every call, including when no combo box matched.
            this.myUserInfo = null;
        }

        /// <summary>
        /// Handles the machine tool pick.
        /// </summary>
        /// <param name="theSender">object which is calling this method.</param>
        /// <param name="e">the needed arguments.</param>
        private void onMachineToolPick(object theSender, EventArgs e)
        {
            // Senders that are not checkboxes end the handler without any change.
            CheckBox chkSender = theSender as CheckBox;

            if (chkSender == null)
            {
                return;
            }

            // Stays -1 when the sender is not one of the row buttons, and that value is then sent
            // with PickTool.
            int toolchangetPosition = -1;

            // Unchecks every other pick button so at most one row is picked, e.g. checking the
            // button at index 1 clears the rest and yields position 2.
            for (int i = 0; i < this.myListMachineCheckBox.Count; i++)
            {
                if (this.myListMachineCheckBox[i] == chkSender)
                {
                    toolchangetPosition = i + 1;
                }
                else
                {
                    this.myListMachineCheckBox[i].Checked = false;
                }

                // A row's tool combo box is disabled while its pick button is checked, so the tool
                // of a picked spot cannot be changed.
                this.myListComboBoxTool[i].Enabled = !this.myListMachineCheckBox[i].Checked;
            }

            if (this.myPickTool != null)
            {
                // The event's sender is a fresh object rather than the form; the arguments carry
                // the 1-based position and whether the button is now checked.
                this.myPickTool(new object(), new IdAndBoolEventArgs(toolchangetPosition, chkSender.Checked));
            }
        }

        /// <summary>
        /// Try to fire the check milling width event.
        /// </summary>
        /// <param name="sender">object which is calling this method.</param>
        /// <param name="e">the needed arguments</param>
        private void onCheckMillingWidthButtonClick(object sender, EventArgs e)
        {
            // Raised with the form as sender and fresh EventArgs; without subscribers the click
            // does nothing.
            if (this.myCheckMillingWidthCalled != null)
                this.myCheckMillingWidthCalled(this, new EventArgs());
        }
        
        #endregion

    }
}
