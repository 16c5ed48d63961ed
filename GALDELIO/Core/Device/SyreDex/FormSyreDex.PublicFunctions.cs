using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing;

using GALDELIO.Core.Device.SyreDex.Settings;

namespace GALDELIO.Core.Device.SyreDex
{
    /// <summary>
	/// Implements the IGUI interface.
	/// </summary>
    public partial class FormSyreDex : Form, IGUI
    {

        #region Public Functions

        /// <summary>
        /// Implements the connection to the graphic user interface.
        /// The constructor generates a graphic user interface with online measurements
        /// </summary>
        public FormSyreDex()
        {
            // Fields are set before InitializeComponent, so they exist when the designer-created
            // controls and initializeMyGUI use them.
            this.mySelectedDevice = string.Empty;

            this.myDefaultSettings = new DefaultSettings();

            //Create a new list for the online values.
            this.ChartData = new BindingList<MeasuredDataItem>();

            InitializeComponent();

            this.initializeMyGUI();
        }


        /// <summary>
        /// Adds a new fault message in the online measurement of this device.
        /// </summary>
        /// <param name="theMessage">The new message.</param>
        public void AddFaultMessage(string theMessage)
        {
            string aMessage = theMessage;

            // Controls may only be touched on the thread that created them; Invoke blocks the
            // caller until the GUI thread has run the same method again, where InvokeRequired is
            // false.
            if (this.InvokeRequired)
            {
                //We are not in the gui thread, so the operation must be dispatchet over the main thread
                Action aCB = () => this.AddFaultMessage(aMessage);
                this.Invoke(aCB);
                return;
            }

            //Add the message to the actual instance view
            this.myLbFaultMessages.Items.Add(aMessage);
        }

        /// <summary>
        /// Changes the color of the fault panel depending on the state.
        /// </summary>
        /// <param name="theState">The actual state --> 0 = There is no error; 1 = New error.</param>
        public void ChangeFaultColor(byte theState)
        {
            byte aState = theState;

            if (this.InvokeRequired)
            {
                //We are not in the gui thread, so the operation must be dispatchet over the main thread
                Action aCB = () => this.ChangeFaultColor(aState);
                this.Invoke(aCB);
                return;
            }

            // Values other than 0, 1 and 2 leave the colour unchanged.
            if (aState == 0)
            {
                this.myPanelFaultColor.BackColor = Color.PaleGreen;
            }
            else if (aState == 1)
            {
                this.myPanelFaultColor.BackColor = Color.Yellow;
            }
            else if (aState == 2)
            {
                this.myPanelFaultColor.BackColor = Color.Red;
            }
        }

        /// <summary>
        /// Sets the deserialized record to view the datalogging.
        /// </summary>
        /// <param name="theRecord">The record from the measurement.</param>
        public void SetDeserializedRecord(Record theRecord)
        {
            Record aRecord = theRecord;

            if (this.InvokeRequired)
            {
                //We are not in the gui thread, so the operation must be dispatchet over the main thread
                Action aCB = () => this.SetDeserializedRecord(aRecord);
                this.Invoke(aCB);
                return;
            }

            double[,] aValues;
            int aRows;

            // The old bindings are reset before the new record becomes the data source.
            this.myFileBindingSource.ResetBindings(false);

            //Bind the series in the binding source.
            this.myFileBindingSource.DataSource = aRecord;

            //Bind the message in the container.
            this.myViewerMessageContainerBindingSource.DataSource = aRecord.Messages;

            //Refresh the series
            for (int i = 0; i < 6; i++)
            {
                // Each of the six series is cleared before refilling, so a second record never
                // appends to the points of the first.
                this.myChartFile.Series[i].Points.Clear();

                // The record is indexed by channel 0..5 and each entry must be a double[rows, 2]
                // with X in column 0 and Y in column 1; another type makes this cast throw.
                aValues = aRecord.GetChannelPointList(i);
                aRows = aValues.GetLength(0);

                // An empty channel disables its series and unchecks its list entry; a channel with
                // rows is checked but its series is not re-enabled here, so one disabled by an
                // earlier empty record stays disabled.
                if (aRows > 0)
                {
                    this.myClbFileSeries.SetItemChecked(i, true);

                    for (int aRow = 0; aRow < aRows; aRow++)
                    {
                        this.myChartFile.Series[i].Points.AddXY(aValues[aRow, 0], aValues[aRow, 1]);
                    }
                }
                else
                {
                    // Series indices 0..5 and the list items 0..5 must correspond one to one, and
                    // both controls need at least six entries.
                    this.myChartFile.Series[i].Enabled = false;
                    this.myClbFileSeries.SetItemCheckState(i, CheckState.Unchecked);
                }
            }

            this.myChartFile.Update();
        }


        /// <summary>
        /// Sets the <see cref="StartStopOptions"/> to the control elements of the dialog.
        /// </summary>
        /// <param name="theOptions">The option for the view</param>
        public void SetStartStopOptions(StartStopOptions theOptions)
        {
            StartStopOptions aOptions = theOptions;

            if (this.InvokeRequired)
            {
                //We are not in the gui thread, so the operation must be dispatchet over the main thread
                Action aCB = () => this.SetStartStopOptions(aOptions);
                this.Invoke(aCB);
                return;
            }

            //Set actual start option
            this.StartOption = aOptions;
        }


        /// <summary>
        /// Sets the data source of the online record, to show
        /// the realtime date per bindingsource.
        /// </summary>
        /// <param name="theRecord">The record which shows the actual data.</param>
        public void SetOnlineRecordDataSource(Record theRecord)
        {
            Record aRecord = theRecord;

            if (this.InvokeRequired)
            {
                //We are not in the gui thread, so the operation must be dispatchet over the main thread
                Action aCB = () => this.SetOnlineRecordDataSource(aRecord);
                this.Invoke(aCB);
                return;
            }

            this.myOnlineRecord = aRecord;

            // The grid shows ChartData, not the record itself; the record only reports changes
            // through ListChanged.
            this.dgvOnline.DataSource = this.ChartData;

            //Add the handler for informing the view if the record was cleared.
            this.myOnlineRecord.ListChanged += new ListChangedEventHandler(myOnlineRecord_ListChanged);
        }


        /// <summary>
        /// Sets the downloaded record data sources.
        /// </summary>
        /// <param name="theRecordData">The record with the logged data from the device.</param>
        public void SetDownloadRecordDataSource(Record theRecordData)
        {
            Record aRecordData = theRecordData;

            if (this.InvokeRequired)
            {
                //We are not in the gui thread, so the operation must be dispatchet over the main thread
                Action aCB = () => this.SetDownloadRecordDataSource(aRecordData);
                this.Invoke(aCB);
                return;
            }

            int aRow;
            double[,] aArray;
            int aRows;

            // Restores the download button caption once the data has arrived.
            this.btnDownload.Text = DefaultSettings.BTN_DOWNLOAD_TXT;

            //Now we get the logfile from the logger.
            //Bind the measured values
            this.limitMessagesBindingSource.DataSource = aRecordData;

            //Is a record loaded
            this.myIsOneRecordLoaded = true;

            this.myRecordBindingSource.DataSource = aRecordData;

            //Bind the Message container for getting the errors
            this.myReaderMessageBindingSource.DataSource = aRecordData.Messages;

            for (int i = 0; i < 6; i++)
            {
                this.myChartRecords.Series[i].Points.Clear();

                // Same layout as the file view: channel 0..5, rows of X in column 0 and Y in
                // column 1.
                aArray = aRecordData.GetChannelPointList(i);
                aRows = aArray.GetLength(0);

                if (aRows > 0)
                {
                    this.clbRecord.SetItemChecked(i, true);

                    for (aRow = 0; aRow < aRows; aRow++)
                    {
                        this.myChartRecords.Series[i].Points.AddXY(aArray[aRow, 0], aArray[aRow, 1]);
                    }
                }
                else
                {
                    // Disabled here and never re-enabled in this method, even when a later
                    // download fills the channel.
                    this.myChartRecords.Series[i].Enabled = false;
                    this.clbRecord.SetItemCheckState(i, CheckState.Unchecked);
                }
            }
        }


        /// <summary>
        /// Disables / enables the controls
        /// of the <see cref="FormSyreDex"/>.
        /// </summary>
        /// <param name="theIsRecording">Parameter for the actual state.</param>
        public void DisableRecordingControls(bool theIsRecording)
        {
            bool aIsRecording = theIsRecording;

            if (this.InvokeRequired)
            {
                //We are not in the gui thread, so the operation must be dispatchet over the main thread
                Action aCB = () => this.DisableRecordingControls(aIsRecording);
                this.Invoke(aCB);
                return;
            }

            if (aIsRecording)
            {
                // Recording disables the controls except the recording buttons, which are set just
                // below; the start options stay locked while recording.
                this.DisableControls(4);
            }
            else
            {
                this.EnableControls();
            }

            this.btnStartRecordNow.Enabled = !aIsRecording;
            this.btnStopRecordNow.Enabled = aIsRecording;
            this.gbStartOpt.Enabled = !aIsRecording;
        }


        /// <summary>
        /// Sets the actual logger settings in the settings view.
        /// </summary>
        /// <param name="theSetting">The actual settings of the logger.</param>
        public void SetCurrentSettings(Setting theSetting)
        {
            Setting aSetting = theSetting;

            if (this.InvokeRequired)
            {
                //We are not in the gui thread, so the operation must be dispatchet over the main thread
                Action aCB = () => this.SetCurrentSettings(aSetting);
                this.Invoke(aCB);
                return;
            }

            //Write the settings in to the GUI
            this.Settings = aSetting;
        }


        /// <summary>
        /// Sets the progress bar of the <see cref="FormSyreDex"/>
        /// </summary>
        /// <param name="theMax">The maximum value of the <see cref="ProgressBar"/>.</param>
        /// <param name="theActual">The actual value of the <see cref="ProgressBar"/>.</param>
        public void SetProgressBar2(int theMax, int theActual)
        {
            int aMax = theMax;
            int aActual = theActual;

            if (this.InvokeRequired)
            {
                //We are not in the gui thread, so the operation must be dispatchet over the main thread
                Action aCB = () => this.SetProgressBar2(aMax, aActual);
                this.Invoke(aCB);
                return;
            }

            // When the transfer is complete, the bar is first driven to 100 of 100 so it visibly
            // shows full, and the record binding is reset so the table picks up the downloaded
            // rows; the lines after the block then set Maximum and Value to the passed numbers
            // anyway.
            if (aActual == aMax)
            {
                this.progressBar2.Maximum = 100;
                this.progressBar2.Value = 100;
                this.myRecordBindingSource.ResetBindings(false);
                this.Refresh();
            }

            // Maximum is set before Value because ProgressBar throws when Value lies outside
            // Minimum..Maximum; a caller must keep theActual between 0 and theMax.
            this.progressBar2.Maximum = aMax;
            this.progressBar2.Value = aActual;
        }


        #endregion Public Functions
    }
}
