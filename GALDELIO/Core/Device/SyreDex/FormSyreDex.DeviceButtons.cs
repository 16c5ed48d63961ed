/*
 * Partial class of the device form holding the button and selection handlers plus the live-chart
 * update, each delegating device work to myOperator and only adjusting controls itself. Handlers
 * first check that myOperator exists and that mySelectedDevice is set. Several buttons use their
 * own caption as state, comparing it against localized strings to choose between starting and
 * stopping an action. myOnlineRecord_ListChanged can arrive off the UI thread and is marshalled
 * back before any control is touched, as is EnableControls.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using GALDELIO.Core.Device;
using GALDELIO.Core.Device.SyreDex.Settings;
using System.Timers;
using System.Windows.Forms.DataVisualization.Charting;

namespace GALDELIO.Core.Device.SyreDex
{
	public partial class FormSyreDex : Form, IGUI
    {
		/// <summary>
		/// Turns the device list, the refresh button and every tab page back on; from a worker
		/// thread it runs ReenableControls on the UI thread instead and returns.
		/// </summary>
		public void EnableControls() {
            if (InvokeRequired)
            {
                Invoke(new Action(ReenableControls));
                return;
            }

            cbDevices.Enabled = true;
			refreshBtn.Enabled = true;

			foreach (TabPage tp in myTabbedPane.TabPages) {
                tp.Enabled = true;
			}
		}

		/// <summary>
		/// Does nothing without an operator and warns if no device is chosen; any exception thrown
		/// by ReadButtonPressed is shown as a message box rather than escaping the event.
		/// </summary>
		void read_button_Click(object sender, EventArgs e) {
            if (myOperator == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(mySelectedDevice))
            {
                MessageBox.Show("Please select a device", "MSR data recording instrument not installed", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            try
            {
                myOperator.ReadButtonPressed();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "MSR instrument not connected", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
		}

        /// <summary>
        /// Appends the record item at the changed index to the scrolling chart and updates the
        /// limit-message lists and value boxes. The context object carries the arguments so the
        /// same work can be rerun on the UI thread via Invoke.
        /// </summary>
        private void myOnlineRecord_ListChanged(object sender, ListChangedEventArgs e)
        {
            ListChangedContext context = new ListChangedContext();
            context.sender = sender;
            context.e = e;
            context.form = this;
            if (InvokeRequired)
            {
                Invoke(new Action(context.Execute));
                return;
            }

            ListChangedEventArgs args = e;
             
                    MeasuredDataItem item = myOnlineRecord[args.NewIndex];

            // Trimming happens before the add, so ChartData can hold one more point than the
            // width: with width 100 and 101 points, one is removed and the add brings it back to
            // 101.
            while (ChartData.Count > nudOnlineWidth.Value)
            {
                this.ChartData.RemoveAt(0);
            }
            this.ChartData.Add(item);
            // Scrolls the X axis to the newest timestamp so the latest sample stays in view.
            myOnlineChart.ChartAreas[0].AxisX.ScaleView.Scroll(item.TimeStamp);
            myOnlineChart.DataSource = this.ChartData;
            myOnlineChart.DataBind();

            // Each list below gains at most one entry per event, and only when it holds fewer
            // items than the limit count; the entry added is the message at index count minus one,
            // the latest one.
            MessageContainer messages = GetRecordMessages(myOnlineRecord);

            if (myLbOnlineAccXMessage.Items.Count < GetLimitCount(messages.AccXMessages))
            {
                myLbOnlineAccXMessage.Items.Add(GetLimitMessage(messages.AccXMessages[GetLimitCount(messages.AccXMessages) - 1]));
            }

            if (myLbOnlineAccYMessage.Items.Count < GetLimitCount(messages.AccYMessages))
            {
                myLbOnlineAccYMessage.Items.Add(GetLimitMessage(messages.AccYMessages[GetLimitCount(messages.AccYMessages) - 1]));
            }

            if (myLbOnlineAccZMessage.Items.Count < GetLimitCount(messages.AccZMessages))
            {
                myLbOnlineAccZMessage.Items.Add(GetLimitMessage(messages.AccZMessages[GetLimitCount(messages.AccZMessages) - 1]));
            }

            if (myLbOnlineRHMessage.Items.Count < GetLimitCount(messages.HumidityMessages))
            {
                myLbOnlineRHMessage.Items.Add(GetLimitMessage(messages.HumidityMessages[GetLimitCount(messages.HumidityMessages) - 1]));
            }

            if (myLbOnlineTRhMessage.Items.Count < GetLimitCount(messages.TemperatureRhMessages))
            {
                myLbOnlineTRhMessage.Items.Add(GetLimitMessage(messages.TemperatureRhMessages[GetLimitCount(messages.TemperatureRhMessages) - 1]));
            }

            if (myLbOnlineTMessage.Items.Count < GetLimitCount(messages.TemperatureMessages))
            {
                myLbOnlineTMessage.Items.Add(GetLimitMessage(messages.TemperatureMessages[GetLimitCount(messages.TemperatureMessages) - 1]));
            }

            // Both temperature boxes use the same "T:" prefix.
            tbTOnline.Text = "T:" + item.Temperature;

            tbTRhOnline.Text ="T:"+ item.TemperatureRh;

            tbAccXOnline.Text = "Acc X:" + item.AccelerationX; 

            tbAccYOnline.Text = "Acc Y:" + item.AccelerationY;

            tbAccZOnline.Text = "Acc Z:" + item.AccelerationZ;

            tbRhOnline.Text = "Rh:" + item.Humidity;

            tbOnlineTime.Text = item.TimeStamp.ToString();
        }

        /// <summary>
        /// Clears the record list before asking the operator to refresh; only an exception with
        /// exactly the message "Access path is too long" produces a prompt to retry, and all other
        /// exceptions pass without notice.
        /// </summary>
        void refresh_button_Click(object sender, EventArgs e) {
			if (myOperator != null) {
				try {
                    cbRecords.Items.Clear();
                    myOperator.Refresh();
				} catch(Exception ex) {
                    if(ex.Message.Equals("Access path is too long"))
                    {
                        MessageBox.Show("Please press refresh button again.", "Refresh MSR records error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
			}
		}

        /// <summary>
        /// Reselecting the current device or having no operator only writes a console line and
        /// returns, so mySelectedDevice stays unchanged.
        /// </summary>
        private void OnCbDevicesSelectedValueChanged(object sender, EventArgs e)
        {
            string selectedDevice = (string)cbDevices.SelectedValue;

            if (selectedDevice == mySelectedDevice)
            {
                Console.WriteLine(Localization.StringTable.GetString(18746));
                return;
            }

            if (myOperator == null)
            {
                Console.WriteLine(Localization.StringTable.GetString(18746));
                return;
            }

            Console.WriteLine(Localization.StringTable.GetString(18704));
            // The new device is stored before the information display is cleared and the operator
            // is told, so later handlers see the new selection.
            mySelectedDevice = selectedDevice;

            // Fills all 26 information fields with empty strings to blank the display until the
            // new device reports.
            string[] information = new string[26];
            for (int i = 0; i < 26; i++) {
                information[i] = "";
            }

            SetDeviceInformation(information, 0x64, 0x00);
            cbRecords.Items.Clear();
            myOperator.SelectDevice(mySelectedDevice);
        }
        private void onlineBtn_Click(object sender, EventArgs e)
        {
            // The caption serves as state: when it equals the localized start text, online mode
            // begins; any other caption stops it.
            if (String.Equals(onlineBtn.Text, Localization.StringTable.GetString(18790)))
            {
                if (string.IsNullOrEmpty(mySelectedDevice))
                {
                    MessageBox.Show("Please select a device");
                    return;
                }

                if (myOperator != null)
                {
                    onlineBtn.Text = "Stop Online";
                    // The timer-rate box is locked while online so the rate passed to StartClick
                    // cannot change mid-session, and is unlocked again on stop.
                    cbOnlineTimerRate.Enabled = false;
                    myOperator.StartClick(Convert.ToDouble(cbOnlineTimerRate.Value), this.Settings);
                }
            }
            else
            {
                onlineBtn.Text = "Start Online";
                myOperator.StopClick();
                EnableControls();
                cbOnlineTimerRate.Enabled = true;
            }
        }
        void searchBtn_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(mySelectedDevice))
            {
                MessageBox.Show("Please select a device");
                return;
            }
            // Resets the progress bar and clears old records even when no operator exists, before
            // the list is requested.
            progressBar2.Value = 0x00;
            cbRecords.Items.Clear();

            if (myOperator == null)
            {
                return;
            }

            RequestRecordList(myOperator);
        }
        /// <summary>
        /// Starts or aborts a download of the selected record depending on the button caption; a
        /// record must be selected in either case.
        /// </summary>
        void downloadBtn_Click(object sender, EventArgs e)
		{
            int sel;

            if (string.IsNullOrEmpty(mySelectedDevice))
            {
                MessageBox.Show("Please select a device");
                return;
            }

            sel = cbRecords.SelectedIndex;
            if (sel < 0)
            {
                MessageBox.Show("Records should not be empty");
                return;
            }
            // Starting changes the caption and disables controls before DownloadClick, so repeated
            // clicks during the transfer can reach only the second branch.
            if (String.Equals(btnDownload.Text, Localization.StringTable.GetString(19132)))
            {
                if (myOperator == null)
                {
                    return;
                }
                btnDownload.Text = "Downloading...";
                DisableControls(0x01);
                myOperator.DownloadClick(sel);
            }
            else if (String.Equals(btnDownload.Text, Localization.StringTable.GetString(19160)))
            {
                if (string.IsNullOrEmpty(mySelectedDevice))
                {
                    MessageBox.Show(Localization.StringTable.GetString(19174));
                    return;
                }

                if (myOperator == null)
                {
                    return;
                }

                // Aborting asks for confirmation first; on Yes, controls come back, the operator
                // aborts, and the caption is reset.
                if (MessageBox.Show("Do you want to abort the running download of the measurement?", "Abort download", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    EnableControls();
                    myOperator.AbortClick();
                    btnDownload.Text = "Download File";
                }
            }
        }
	}
}
