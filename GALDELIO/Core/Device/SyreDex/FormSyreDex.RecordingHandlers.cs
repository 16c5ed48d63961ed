/*
 * Event handlers of the SyreDex form that turn user actions into device, file and display
 * operations. Format, start and stop first require a selected device and an existing myOperator,
 * then pass myOperator to the matching Invoke method. The checked-list handlers show or hide a
 * chart series together with its grid column. The Current, Default and User radio buttons decide
 * where Settings come from and whether the settings group boxes can be edited. One save dialog
 * serves both online data and a loaded record; its Title, set before ShowDialog, tells
 * mySfDialog_FileOk which one to save.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using GALDELIO.Core.Device.SyreDex.Settings;

namespace GALDELIO.Core.Device.SyreDex
{
    public partial class FormSyreDex : Form, IGUI
    {
        private void btnFormat_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(mySelectedDevice))
            {
                ShowMessage("No device selected.");
                return;
            }

            // A missing operator ends the handler silently, unlike the missing device, which shows
            // a message.
            if (myOperator == null)
                return;

            if (MessageBox.Show("Do you really want to format the device?", "Format device", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                // Controls are disabled before the format request is passed on, and this handler
                // does not re-enable them.
                DisableControls(-1);
                InvokeDeviceFormat(myOperator);
            }
        }

        private void btnStopRecordNow_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(mySelectedDevice))
            {
                ShowMessage("No device selected.");
                return;
            }

            if (myOperator == null)
                return;

            if (MessageBox.Show("Do you really want to stop the recording?", "Stop recording", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                InvokeStopRecord(myOperator);
            }
        }

        private void btnStartRecordNow_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(mySelectedDevice))
            {
                ShowMessage("No device selected.");
                return;
            }

            if (myOperator == null)
                return;

            // The record list is emptied before the start request is sent with the current
            // Settings and StartOption.
            cbRecords.Items.Clear();
            InvokeStartRecord(myOperator, this.Settings, StartOption);
        }

        private void btnClearOnlineData_Click(object sender, EventArgs e)
        {
            dgvOnline.Rows.Clear();


            myLbOnlineAccXMessage.Visible = false;
            myLbOnlineAccXMessage.Items.Clear();
            myLbOnlineAccYMessage.Visible = false;
            myLbOnlineAccYMessage.Items.Clear();
            myLbOnlineAccZMessage.Visible = false;
            myLbOnlineAccZMessage.Items.Clear();
            myLbOnlineTMessage.Visible = false;
            myLbOnlineTMessage.Items.Clear();
            myLbOnlineRHMessage.Visible = false;
            myLbOnlineRHMessage.Items.Clear();
            myLbOnlineTRhMessage.Visible = false;
            myLbOnlineTRhMessage.Items.Clear();


            // Expects the online chart to hold at least six series (indexes 0 to 5); fewer would
            // throw ArgumentOutOfRangeException.
            for (int cnt = 0; cnt < 6; cnt++)
            {
                myOnlineChart.Series[cnt].Points.Clear();
            }

        }

        /// <summary>
        /// ItemCheck fires before the item's state changes, so NewValue is read instead of the
        /// item's Checked. List item i maps to series i and grid column i + 1, so item 2 toggles
        /// series 2 and column 3.
        /// </summary>
        private void clbChartLines_ItemCheck(object sender, ItemCheckEventArgs e)
        {

            myOnlineChart.Series[e.Index].Enabled = (e.NewValue == CheckState.Checked);
            dgvOnline.Columns[e.Index + 1].Visible = (e.NewValue == CheckState.Checked);
        }

        private void checkedListBox1_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            myChartRecords.Series[e.Index].Enabled = (e.NewValue == CheckState.Checked);
            dgvReader.Columns[e.Index + 1].Visible = (e.NewValue == CheckState.Checked);
        }

        /// <summary>
        /// CheckedChanged fires for the button losing the check as well as the one gaining it, so
        /// only the gaining call goes on. The group boxes are locked before the device check. If no
        /// device is selected, checking rBtnUser runs that button's handler, which unlocks them
        /// again.
        /// </summary>
        private void rBtnCurrent_CheckedChanged(object sender, EventArgs e)
        {
            if (!rBtnCurrent.Checked)
                return;

            if (myOperator == null)
                return;

            // Checked is known to be true at this point, so each of these assignments sets false.
            gbLimits.Enabled = !rBtnCurrent.Checked;
            gbRates.Enabled = !rBtnCurrent.Checked;
            gbOtherOptions.Enabled = !rBtnCurrent.Checked;
            gbAccConfig.Enabled = !rBtnCurrent.Checked;

            if (string.IsNullOrEmpty(mySelectedDevice))
            {
                ShowMessage("No device selected.");
                rBtnUser.Checked = true;
                return;
            }

            InvokeReadSettings(myOperator);
        }

        private void rBtnDefault_CheckedChanged(object sender, EventArgs e)
        {
            // Settings are taken from the selected machine entry only when the option is checked
            // and an entry is selected, as in cbDefaultSetingForMachine_SelectedValueChanged.
            if (rBtnDefault != null && rBtnDefault.Checked && cbDefaultSetingForMachine.SelectedValue != null)
                this.Settings = myDefaultSettings[(int)cbDefaultSetingForMachine.SelectedValue];

            // Only the newly checked case is handled here. Selecting User unlocks the groups again
            // through rBtnUser_CheckedChanged.
            if (rBtnDefault != null)
            {
                if (rBtnDefault.Checked)
                {
                    cbDefaultSetingForMachine.Enabled = rBtnDefault.Checked;
                    gbRates.Enabled = !rBtnDefault.Checked;
                    gbOtherOptions.Enabled = !rBtnDefault.Checked;
                    gbLimits.Enabled = !rBtnDefault.Checked;
                    gbAccConfig.Enabled = !rBtnDefault.Checked;
                }
            }
        }

        private void rBtnUser_CheckedChanged(object sender, EventArgs e)
        {
            if (rBtnUser.Checked)
            {
                gbLimits.Enabled = true;
                gbRates.Enabled = true;
                gbOtherOptions.Enabled = true;
                gbAccConfig.Enabled = true;
            }
        }

        /// <summary>
        /// After binding completes, the grid selection is cleared, the chart is rebound to the new
        /// data and any pending grid edit is ended.
        /// </summary>
        private void myOnlinebindingSource_BindingComplete(object sender, BindingCompleteEventArgs e)
        {
            dgvOnline.ClearSelection();
            myOnlineChart.DataBind();
            dgvOnline.EndEdit();
        }

        private void myBtnSaveOnline_Click(object sender, EventArgs e)
        {
            if (myOnlineRecord != null)
            {
                // The Title acts as a marker that mySfDialog_FileOk reads to pick what to
                // serialize.
                mySfDialog.Title = "OnlineData";
                mySfDialog.ShowDialog();

            }
            else
                ShowMessage("No online record to save");

        }

        /// <summary>
        /// Dispatches on the Title set by the save button. With "Record", the binding source's
        /// DataSource is cast to Record, which throws if it holds some other type. Any other Title
        /// saves nothing.
        /// </summary>
        private void mySfDialog_FileOk(object sender, CancelEventArgs e)
        {
            if (myOperator != null)
            {
                string fn = mySfDialog.FileName;

                if (mySfDialog.Title == "OnlineData")
                {
                    if (myOnlineRecord != null)
                        InvokeSerializeRecord(myOperator, myOnlineRecord, fn);
                }
                else if (mySfDialog.Title == "Record")
                {
                    InvokeSerializeRecord(myOperator, (Record)myRecordBindingSource.DataSource, fn);
                }
            }
        }

        /// <summary>
        /// Each open starts with an empty file name in the user's Personal folder. Loading happens
        /// in myOpenFileDialog_FileOk once the user confirms a file.
        /// </summary>
        private void myBtnOpenFile_Click(object sender, EventArgs e)
        {
            myOpenFileDialog.FileName = string.Empty;
            myOpenFileDialog.InitialDirectory = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            myOpenFileDialog.Title = "Open file";
            myOpenFileDialog.Filter = "All files (*.*)|*.*";
            myOpenFileDialog.ShowDialog();

        }

        private void myOpenFileDialog_FileOk(object sender, CancelEventArgs e)
        {
            if (myOperator != null)
            {
                if (myOpenFileDialog.FileName != null)
                {
                    string path = myOpenFileDialog.FileName;

                    InvokeDeserializeRecord(myOperator, path);
                }
            }
        }

        private void myBtnSaveRecord_Click(object sender, EventArgs e)
        {
            // Relies on the myIsOneRecordLoaded flag rather than inspecting the binding source.
            if (!myIsOneRecordLoaded)
            {
                ShowMessage("No record to save");
                return;
            }
            mySfDialog.Title = "Record";
            mySfDialog.ShowDialog();
        }

        /// <summary>
        /// Same pattern as the other series lists: item i toggles series i of the file chart and
        /// column i + 1 of the file grid.
        /// </summary>
        private void myClbOnlineSeries_ItemCheck(object sender, ItemCheckEventArgs e)
        {

            myChartFile.Series[e.Index].Enabled = (e.NewValue == CheckState.Checked);
            myDgvFile.Columns[e.Index + 1].Visible = (e.NewValue == CheckState.Checked);
        }

        /// <summary>
        /// SelectedValue is cast to int and used as an index into myDefaultSettings. A value member
        /// of another type throws InvalidCastException, and an index beyond the collection fails.
        /// </summary>
        private void cbDefaultSetingForMachine_SelectedValueChanged(object sender, EventArgs e)
        {
            if (cbDefaultSetingForMachine.SelectedValue != null)
                this.Settings = myDefaultSettings[(int)cbDefaultSetingForMachine.SelectedValue];
        }

        /// <summary>
        /// All five start/stop option handlers defer to setOptionControls. Radio buttons raise
        /// CheckedChanged on both check and uncheck, so switching between them calls it twice.
        /// </summary>
        private void rbStartAt_CheckedChanged(object sender, EventArgs e)
        {
            setOptionControls();
        }

        private void rbStartNow_CheckedChanged(object sender, EventArgs e)
        {
            setOptionControls();
        }

        private void checkBoxStopAt_CheckedChanged(object sender, EventArgs e)
        {
            setOptionControls();
        }

        private void rbtnStartWithBtn_CheckedChanged(object sender, EventArgs e)
        {
            setOptionControls();
        }

        private void checkBoxStpWithBtn_CheckedChanged(object sender, EventArgs e)
        {
            setOptionControls();
        }
    }
}
