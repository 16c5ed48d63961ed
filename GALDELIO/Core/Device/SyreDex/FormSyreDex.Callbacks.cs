/*
 * Receives status and data callbacks for the SyreDex form and shows them in its controls. Each
 * public method checks InvokeRequired first. When called off the UI thread, it queues a call to
 * itself with BeginInvoke and returns at once, so the caller does not wait and the work runs later
 * on the UI thread. The methods fill the record and device lists, show device details and load
 * progress, and add live measurements to text boxes, the chart and the grid. On failure or
 * disconnect they enable or disable controls, sharing that state with EnableControls, resetGUI and
 * myOperator in the rest of the partial class.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
namespace GALDELIO.Core.Device.SyreDex
{
    public partial class FormSyreDex : Form, IGUI
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetRecordList(string[] theRecordItems)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke((System.Action)(() =>
                {
                    SetRecordList(theRecordItems);
                }));
                return;
            }
            // The selection is set before the new item is added, so a first call adds an item but
            // leaves nothing selected.
            if (cbRecords.Items.Count > 0) cbRecords.SelectedIndex = 0;
            Console.WriteLine(theRecordItems[cbRecords.Items.Count]);
            // Each call adds one element: the one whose index equals the current item count. With
            // two items already listed, element 2 is added, so repeated calls with the same array
            // add its entries one at a time.
            cbRecords.Items.Add(theRecordItems[cbRecords.Items.Count]);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnGUIFormShowStartStopInfo(string theinfo)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke((System.Action)(() =>
                {
                    OnGUIFormShowStartStopInfo(theinfo);
                }));
                return;
            }
            MessageBox.Show(theinfo);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetDeviceListEvt(string[] thedevices)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke((System.Action)(() => SetDeviceListEvt(thedevices)));
                return;
            }

            // DeviceItems is a property of this class, and any side effects of setting it happen
            // before the first entry is selected.
            this.DeviceItems = thedevices;

            if (cbDevices.Items.Count > 0) cbDevices.SelectedIndex = 0;
        }
        #region Callbacks

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CommunicationFailed(Exception theException)
        {
            if (InvokeRequired)
            {
                BeginInvoke((System.Action)(() =>
                {
                    CommunicationFailed(theException);
                }));
                return;
            }

            MessageBox.Show(theException.Message);

            // Choosing Yes resets the whole form. Choosing No keeps the current state so data
            // already read can still be saved.
            if (DialogResult.Yes == MessageBox.Show(MSGTEXT_DISCONNECTED, MSGTEXT_DISCONNECTED_TITLE, MessageBoxButtons.YesNo))
            {
                this.resetGUI();
                return;
            }

            // The reset button is shown and saving stays possible, but online mode, download,
            // clearing and formatting are blocked until the form is reset.
            myBtnReset.Visible = true;
            onlineBtn.Enabled = false;
            myBtnSaveRecord.Enabled = true;
            myBtnSaveOnline.Enabled = true;
            btnDownload.Enabled = false;
            btnClearOnlineData.Enabled = false;
            btnFormat.Enabled = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetDeviceInformation(string[] theinfos, int thetotalInfos, int thereadInfos)
        {
            if (InvokeRequired)
            {
                this.BeginInvoke((System.Action)(() =>
                {
                    SetDeviceInformation(theinfos, thetotalInfos, thereadInfos);
                }));
                return;
            }

            try
            {
                // Each field comes from a fixed slot in the info array, and not all slots are used
                // (0, 1, 9, 21 and 22 are skipped). A shorter array throws here, so the later
                // fields and the progress update are skipped.
                tb_name.Text = theinfos[10];
                tb_serial.Text = theinfos[11];
                tb_version.Text = theinfos[23];
                tbCalDate.Text = theinfos[12];
                tbMsrInfo.Text = theinfos[13];
                tbCalState.Text = theinfos[14];
                tb_capacity.Text = theinfos[15];
                tb_rStat.Text = theinfos[16];
                tbMaxBaud.Text = theinfos[18];
                tbSTyp.Text = theinfos[17];
                tb_batery.Text = theinfos[8];
                tbRtcDate.Text = theinfos[20];
                tbRtcTime.Text = theinfos[19];
                tbConfStatus.Text = theinfos[24];
                tbAccX.Text = theinfos[2];
                tbAccY.Text = theinfos[3];
                tbAccZ.Text = theinfos[4];
                tbRh.Text = theinfos[5];
                tbTRh.Text = theinfos[6];
                tbT.Text = theinfos[7];

                // Maximum is set before Value so that Value falls within range. With total 30 and
                // read 30, the bar is full and the controls are enabled again. A read count above
                // the total throws and ends up in the catch below.
                progressBar1.Maximum = thetotalInfos;
                progressBar1.Step = 1;
                progressBar1.Value = thereadInfos;
                if (thereadInfos == thetotalInfos)
                {
                    EnableControls();
                }
                progressBar1.Enabled = true;
            }
            catch (Exception ex)
            {
                // Any failure is only written to the console, so the form keeps whatever fields
                // were filled before the exception.
                Console.WriteLine(ex.Message);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void onGUIFormSetInfoEvt(double[] theMeasurings)
        {
            if (InvokeRequired)
            {
                BeginInvoke((System.Action)(() =>
                {
                    onGUIFormSetInfoEvt(theMeasurings);
                }));
                return;
            }
            // The six values are expected in this order: acceleration X, Y and Z, humidity,
            // humidity-sensor temperature, then temperature. Index i goes to chart series i.
            tbAccXOnline.Text = "" + theMeasurings[0];
            tbAccYOnline.Text = "" + theMeasurings[1];
            tbAccZOnline.Text = "" + theMeasurings[2];
            tbRhOnline.Text = "" + theMeasurings[3];
            tbTRhOnline.Text = "" + theMeasurings[4];
            tbTOnline.Text = "" + theMeasurings[5];
            tbOnlineTime.Text = "" + (DateTime.Now);
            // X values are OLE Automation dates, so the chart axis reads them as date and time.
            // DateTime.Now is read again for each series, so the X values can differ slightly from
            // one another.
            myOnlineChart.Series[0].Points.AddXY(DateTime.Now.ToOADate(), theMeasurings[0]);
            myOnlineChart.Series[1].Points.AddXY(DateTime.Now.ToOADate(), theMeasurings[1]);
            myOnlineChart.Series[2].Points.AddXY(DateTime.Now.ToOADate(), theMeasurings[2]);
            myOnlineChart.Series[3].Points.AddXY(DateTime.Now.ToOADate(), theMeasurings[3]);
            myOnlineChart.Series[4].Points.AddXY(DateTime.Now.ToOADate(), theMeasurings[4]);
            myOnlineChart.Series[5].Points.AddXY(DateTime.Now.ToOADate(), theMeasurings[5]);
            // The grid row reuses the text box strings, so it matches exactly what is on screen,
            // including the time text.
            dgvOnline.Rows.Add(new object[] { tbOnlineTime.Text, tbAccXOnline.Text, tbAccYOnline.Text, 
                tbAccZOnline.Text, tbRhOnline.Text, tbTRhOnline.Text, tbTOnline.Text });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void onGUIFormDisconnectedEvt()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke((System.Action)(() =>
                {
                    onGUIFormDisconnectedEvt();
                }));
                return;
            }
            // The operator releases the device handle before the modal message box blocks this
            // thread.
            this.myOperator.UserDisconnectsDeviceHandle();
            MessageBox.Show("Either the USB cable or the measuring recorder was disconnected while accessing the recorder.\nConnect the measuring recorder to the USB port.", "Communication failed!", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DisableControls(int theNotDisabledIndex)
        {
            if (this.InvokeRequired)
            {
                BeginInvoke((System.Action)(() =>
                {
                    DisableControls(theNotDisabledIndex);
                }));
                return;
            }
            refreshBtn.Enabled = false;
            cbDevices.Enabled = false;
            // Every tab except theNotDisabledIndex and tab 2 is disabled. Passing -1 disables all
            // tabs except tab 2.
            for (int i = 0; i < myTabbedPane.TabCount; ++i)
            {
                if (i == theNotDisabledIndex) continue;
                if (i == 2) continue;
                myTabbedPane.TabPages[i].Enabled = false;
            }
        }
        #endregion
    }
}
