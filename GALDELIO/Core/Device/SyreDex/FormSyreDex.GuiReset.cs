/*
 * Prepares the form's controls once: the save dialog, the file chart's cursor, the online chart
 * binding, the sampling-rate lists, the date range, the checked chart series and the
 * default-settings binding, then creates the Operating object for this form. The reset button
 * hands its work to resetGUI, and two small wrappers forward to the disconnect event and to
 * EnableControls.
 */
using GALDELIO.Core.Utility;
using System;
using System.Drawing.Printing;
using System.Windows.Forms;

using GALDELIO.Core.Device.SyreDex;
using GALDELIO.Core.Device.SyreDex.Settings;

using System.Windows.Forms.DataVisualization.Charting;

namespace GALDELIO.Core.Device.SyreDex {
    /// <summary>
    /// GUI running Logger
    /// </summary>
    public partial class FormSyreDex : Form, IGUI {

        /// <summary>
        /// initialize the GUI
        /// </summary>
        private void initializeMyGUI() {

            setOptionControls();

            // file save
            mySfDialog.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
            // Filter entries come in description|pattern pairs, so this gives two choices with CSV
            // listed first.
            mySfDialog.Filter = "Log files (*.csv)|*.csv|All files (*.*)|*.*";
            mySfDialog.Title = "Log file name to save";

            // file chart cfg
            ChartArea tmpCA = myChartFile.ChartAreas[0];
            tmpCA.CursorX.IntervalType = DateTimeIntervalType.Milliseconds;
            // With the interval type set to milliseconds, the X cursor moves in half-millisecond
            // steps.
            tmpCA.CursorX.Interval = 0.5;

            // Intit. ChartData ( for Online Chart )
            myOnlinebindingSource.DataSource = ChartData;

            // Measuring timebase
            cbRateACC.Items.Add(string.Format("{0:HH:mm:ss.fff}", DateTime.MinValue.AddSeconds(0.02)));
            // Each rate is shown as an offset from DateTime.MinValue in HH:mm:ss.fff form; for
            // example, 0.02 s becomes "00:00:00.020". Items stay in the order they are added.
            cbRateACC.Items.Add(string.Format("{0:HH:mm:ss.fff}", DateTime.MinValue.AddSeconds(0.1)));
            cbRateACC.Items.Add(string.Format("{0:HH:mm:ss.fff}", DateTime.MinValue.AddSeconds(0.05)));
            cbRateACC.Items.Add(string.Format("{0:HH:mm:ss.fff}", DateTime.MinValue.AddSeconds(0.2)));
            cbRateACC.Items.Add(string.Format("{0:HH:mm:ss.fff}", DateTime.MinValue.AddSeconds(0.5)));
            cbRateACC.Items.Add(string.Format("{0:HH:mm:ss.fff}", DateTime.MinValue.AddSeconds(1)));

            cbRateRH.Items.Add(string.Format("{0:HH:mm:ss.fff}", DateTime.MinValue.AddSeconds(0.2)));
            cbRateRH.Items.Add(string.Format("{0:HH:mm:ss.fff}", DateTime.MinValue.AddSeconds(1)));
            // Half a minute is shown as "00:00:30.000". The largest entry, 30 minutes, is
            // "00:30:00.000", which still fits the HH field.
            cbRateRH.Items.Add(string.Format("{0:HH:mm:ss.fff}", DateTime.MinValue.AddMinutes(0.5)));
            cbRateRH.Items.Add(string.Format("{0:HH:mm:ss.fff}", DateTime.MinValue.AddMinutes(1)));
            cbRateRH.Items.Add(string.Format("{0:HH:mm:ss.fff}", DateTime.MinValue.AddMinutes(5)));
            cbRateRH.Items.Add(string.Format("{0:HH:mm:ss.fff}", DateTime.MinValue.AddMinutes(10)));
            cbRateRH.Items.Add(string.Format("{0:HH:mm:ss.fff}", DateTime.MinValue.AddMinutes(30)));

            cbRateT.Items.Add(string.Format("{0:HH:mm:ss.fff}", DateTime.MinValue.AddSeconds(0.2)));
            cbRateT.Items.Add(string.Format("{0:HH:mm:ss.fff}", DateTime.MinValue.AddSeconds(1)));
            cbRateT.Items.Add(string.Format("{0:HH:mm:ss.fff}", DateTime.MinValue.AddMinutes(0.5)));
            cbRateT.Items.Add(string.Format("{0:HH:mm:ss.fff}", DateTime.MinValue.AddMinutes(1)));
            cbRateT.Items.Add(string.Format("{0:HH:mm:ss.fff}", DateTime.MinValue.AddMinutes(5)));
            cbRateT.Items.Add(string.Format("{0:HH:mm:ss.fff}", DateTime.MinValue.AddMinutes(10)));
            cbRateT.Items.Add(string.Format("{0:HH:mm:ss.fff}", DateTime.MinValue.AddMinutes(30)));

            // Start Time
            dtpStart.Value = DateTime.Today;
            // The default window runs from today's midnight to the same time seven days later.
            dtpStop.Value = DateTime.Today.AddDays(7);

            // The form starts with no device selected.
            mySelectedDevice = null;

            // online chart lines, MSR record and file chart lines
            for (int i = 0; i < 6; i++) {
                // All three lists must hold at least six items, or SetItemChecked throws
                // ArgumentOutOfRangeException.
                clbChartLines.SetItemChecked(i, true);
                clbRecord.SetItemChecked(i, true);
                myClbFileSeries.SetItemChecked(i, true);
            }

            defaultSettingsBindingSource.DataSource = myDefaultSettings;

            // Show the Operator
            try {
                // Only UnauthorizedAccessException is caught and shown to the user; any other
                // exception from the constructor passes on to the caller.
                myOperator = new Operating(this);
            } catch (UnauthorizedAccessException ex) {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Button reset clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void myBtnReset_Click(object sender, EventArgs e) {
            // All the reset work is done in resetGUI.
            resetGUI();
        }

        private void HandleGuiFormDisconnected() {
            // Raises the disconnect notification through onGUIFormDisconnectedEvt.
            onGUIFormDisconnectedEvt();
        }

        private void ReenableControls() {
            // Delegates to EnableControls.
            EnableControls();
        }

    }
}
