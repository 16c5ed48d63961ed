/*
 * Declares the control fields and a few state fields of a Windows Forms window that implements
 * IGUI, and overrides Dispose so the window's component container is released before the base Form
 * cleanup runs. By name, the controls fall into info, reader, online, recording, settings, viewer
 * and fault-monitor tab pages, built from split containers, text boxes, charts, grids, list boxes
 * and binding sources. Every field starts at its default value (null, or false for the flag), and
 * nothing shown here creates, lays out or binds them, so code that touches a field must run after
 * it has been assigned. Dispose is the only method shown.
 */
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using GALDELIO.Core.Device.SyreDex.Settings;

namespace GALDELIO.Core.Device.SyreDex
{
    public partial class FormSyreDex : Form, IGUI
    {
        #region Controls

        /// <summary>
        /// Holds the components registered with it; it stays null until assigned, which is why
        /// Dispose checks it before calling Dispose on it.
        /// </summary>
        private IContainer components;
        private Button refreshBtn;
        private Panel statusPane;
        private ToolTip toolTip1;
        private TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// The only control field declared public, so code outside the class can read or replace
        /// this BindingSource directly; narrowing its access would stop such use.
        /// </summary>
        public BindingSource myRecordBindingSource;
        private TabControl myTabbedPane;
        private TabPage infoPage;
        private TableLayoutPanel myTlpInfos;
        private TextBox tbAccX;
        private Label label29;
        private TextBox tbMaxBaud;
        private Label label34;
        private Label label12;
        private Label label15;
        private TextBox tb_capacity;
        private Label label14;
        private Label label13;
        private Label label11;
        private TextBox tbRtcDate;
        private TextBox tb_version;
        private Label label18;
        private Label label26;
        private Label label25;
        private TextBox tb_name;
        private Label label39;
        private TextBox tb_serial;
        private Label label28;
        private TextBox tbAccY;
        private Label label27;
        private TextBox tbConfStatus;
        private TextBox tbSTyp;
        private Label label32;
        private TextBox tb_batery;
        private TextBox tbCalDate;
        private TextBox tbCalState;
        private TextBox tbAccZ;
        private TextBox tbMsrInfo;
        private Label label20;
        private Label label33;
        private Label label19;
        private TextBox tb_rStat;
        private TextBox tbRh;
        private Label label17;
        /// <summary>
        /// Two progress bars exist, progressBar1 here and progressBar2 among the reader controls;
        /// each keeps its own Minimum, Maximum and Value, so updating one does not move the other.
        /// </summary>
        private ProgressBar progressBar1;
        private TextBox tbTRh;
        private Button readBtn;
        private Label label31;
        private TextBox tbRtcTime;
        private Label label35;
        private TabPage tabPageReader;
        private SplitContainer splitContainer4;
        private SplitContainer splitContainer5;
        private SplitContainer splitContainer6;
        private ComboBox cbRecords;
        private TabControl tabControl1;
        private TabPage tabPage4;
        private TabPage tabPage5;
        private DataGridView dgvReader;
        private SplitContainer splitContainer7;
        private CheckedListBox clbRecord;
        private GroupBox groupBox3;
        private Button btnDownload;
        private Button searchBtn;
        private Button btnFormat;
        private ProgressBar progressBar2;
        private TabPage onlinepage;
        private SplitContainer splitContainer2;
        private TabControl myTabControlLive;
        private TabPage tabPage1;
        /// <summary>
        /// Chart comes from System.Windows.Forms.DataVisualization.Charting, imported above; three
        /// charts are declared (myOnlineChart, myChartRecords, myChartFile), each with its own
        /// Series collection.
        /// </summary>
        private Chart myOnlineChart;
        private TabPage tabPage2;
        private TabPage tabPage6;
        private SplitContainer splitContainer1;
        private CheckedListBox clbChartLines;
        private TableLayoutPanel tableLayoutPanel2;
        private Button btnClearOnlineData;
        private Label label16;
        private TextBox tbOnlineTime;
        private TextBox tbAccXOnline;
        private TextBox tbAccZOnline;
        private Label label22;
        private Button onlineBtn;
        private Label label23;
        private Label label37;
        private TextBox tbAccYOnline;
        private Label label38;
        private Label label36;
        private Label label21;
        private TextBox tbTRhOnline;
        private TextBox tbRhOnline;
        private TabPage recording;
        private GroupBox gbStartOpt;
        private DateTimePicker dtpStart;
        private RadioButton rbStartAt;
        private RadioButton rbStartNow;
        private Button btnStopRecordNow;
        private Button btnStartRecordNow;
        private TabPage tpSettings;
        private SplitContainer splitContainer3;
        private TableLayoutPanel tlpLimits;
        private ComboBox cbAccZAlarmConditions;
        private Label label43;
        private Label label45;
        private ComboBox cbTRhAlarmConditions;
        private ComboBox cbAccYAlarmConditions;
        private ComboBox cbHumidityAlarmConditions;
        private ComboBox cbAccZRecordLConditions;
        private Label label46;
        private Label label42;
        private ComboBox cbAccYRecordLConditions;
        private ComboBox cbAccXAlarmConditions;
        private ComboBox cbTRhRecordLConditions;
        private ComboBox cbAccXRecordLConditions;
        private ComboBox cbHumidityRecordLConditions;
        /// <summary>
        /// Each BindingSource field carries its own DataSource and Position, and a list box or grid
        /// bound to one of them follows only that source.
        /// </summary>
        private BindingSource limitMessagesBindingSource;
        private TabPage tabPage7;
        private ListBox myLbAxxXMessage;
        private SplitContainer splitContainer8;
        private GroupBox gbLimits;
        private GroupBox gbRates;
        private ComboBox cbRateRH;
        private Label label40;
        private Label label41;
        private ComboBox cbRateACC;
        private GroupBox gbSettingMode;
        private RadioButton rBtnUser;
        private RadioButton rBtnDefault;
        private RadioButton rBtnCurrent;
        private Chart myChartRecords;
        private BindingSource myOnlinelimitMessagesBindingSource1;
        private DataGridView dgvOnline;
        private BindingSource myOnlinebindingSource;
        private TabPage tabPageViewer;
        private SplitContainer splitContainer10;
        private TabControl tabControl2;
        private TabPage tabPage9;
        private TabPage tabPage10;
        private DataGridView myDgvFile;
        private TabPage tabPage11;
        private SplitContainer splitContainer11;
        private Button myBtnSaveOnline;
        private Button myBtnOpenFile;
        /// <summary>
        /// mySfDialog and myOpenFileDialog are standard file dialogs; ShowDialog returns
        /// DialogResult.OK only when the user confirms, and only then does FileName hold a chosen
        /// path worth using.
        /// </summary>
        private SaveFileDialog mySfDialog;
        private BindingSource myFileBindingSource;
        private OpenFileDialog myOpenFileDialog;
        private Button myBtnSaveRecord;
        private ComboBox cbDevices;
        private CheckedListBox myClbFileSeries;
        private Chart myChartFile;
        private GroupBox groupBox1;
        private Label label24;
        /// <summary>
        /// NumericUpDown holds a decimal Value kept between its Minimum and Maximum, so using it as
        /// a double or int needs a conversion.
        /// </summary>
        private NumericUpDown nudOnlineWidth;
        private TableLayoutPanel myTlpRecordMessages;
        private ListBox myLbAxxYMessage;
        private ListBox myLbAxxZMessage;
        private ListBox myLbRHMessage;
        private ListBox myLbTMessage;
        private BindingSource myViewerMessageContainerBindingSource;
        private TableLayoutPanel tableLayoutPanel6;
        private ListBox myLbOnlineAccXMessage;
        private ListBox myLbOnlineAccYMessage;
        private ListBox myLbOnlineAccZMessage;
        private ListBox myLbOnlineRHMessage;
        private ListBox myLbOnlineTMessage;
        private TableLayoutPanel tableLayoutPanel7;
        private ListBox myLbViewerAccXMessage;
        private ListBox myLbViewerAccYMessage;
        private ListBox myLbViewerAccZMessage;
        private ListBox myLbViewerAccRhMessage;
        private TableLayoutPanel tableLayoutPanel3;
        private ListBox listBox1;
        private ListBox listBox2;
        private ListBox listBox3;
        private ListBox listBox4;
        private ListBox listBox5;
        private TableLayoutPanel tableLayoutPanel5;
        private ListBox listBox6;
        private ListBox listBox7;
        private ListBox listBox8;
        private ListBox listBox9;
        private ListBox listBox10;
        private ComboBox cbDefaultSetingForMachine;
        private BindingSource defaultSettingsBindingSource;
        /// <summary>
        /// Inputs named with L1 and L2 come in pairs per channel: AccX, AccY, AccZ, TRh, RH (with a
        /// P suffix) and T, whose pair is declared further down as dudAlarmL1T and dudAlarmL2T.
        /// </summary>
        private NumericUpDown dudAlarmL1AccX;
        private NumericUpDown dudAlarmL2AccX;
        private NumericUpDown dudAlarmL2AccY;
        private NumericUpDown dudAlarmL2TRh;
        private NumericUpDown dudAlarmL1AccY;
        private NumericUpDown dudAlarmL1AccZ;
        private NumericUpDown dudRHAlarmL1P;
        private NumericUpDown dudAlarmL1TRh;
        private NumericUpDown dudAlarmL2AccZ;
        private NumericUpDown dudRHAlarmL2P;
        /// <summary>
        /// Despite its cb prefix this field is a NumericUpDown, not a ComboBox, so it exposes Value
        /// rather than SelectedItem or SelectedIndex.
        /// </summary>
        private NumericUpDown cbOnlineTimerRate;
        private Label label30;
        private Label label49;
        private Label label44;
        private Label label47;
        private Label label48;
        private TextBox tbTOnline;
        private Label label50;
        private Label label51;
        private ComboBox cbTemperatureRecordLConditions;
        private ComboBox cbTemperatureAlarmConditions;
        private NumericUpDown dudAlarmL1T;
        private NumericUpDown dudAlarmL2T;
        /// <summary>
        /// Twenty-one DataGridViewTextBoxColumn fields follow in three sets of seven (no suffix,
        /// suffix 1, suffix 2), with the sixth column named differently in each set; a column can
        /// belong to only one DataGridView at a time, so each grid needs its own set.
        /// </summary>
        private DataGridViewTextBoxColumn timeStampDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn accelerationXDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn accelerationYDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn accelerationZDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn humidityDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn TemperatureRh;
        private DataGridViewTextBoxColumn temperatureDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn timeStampDataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn accelerationXDataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn accelerationYDataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn accelerationZDataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn humidityDataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn temperatureDataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn timeStampDataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn accelerationXDataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn accelerationYDataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn accelerationZDataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn humidityDataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn temperatureDataGridViewTextBoxColumn2;
        private ComboBox cbRateT;
        private Label label52;
        private TableLayoutPanel tableLayoutPanel8;
        private DateTimePicker dtpStartTime;
        private DateTimePicker dtpStopTime;
        private DateTimePicker dtpStop;
        private CheckBox checkBoxStopAt;
        private CheckBox checkBoxStpWithBtn;
        private RadioButton rbtnStartWithBtn;
        private ListBox myLbOnlineTRhMessage;
        private BindingSource limitInformationBindingSource;
        /// <summary>
        /// The per-channel message BindingSources come in two sets, this one without a suffix and a
        /// second with suffix 1 starting at accXMessagesBindingSource1, so a list box bound to one
        /// set does not follow the other.
        /// </summary>
        private BindingSource accXMessagesBindingSource;
        private BindingSource accYMessagesBindingSource;
        private BindingSource accZMessagesBindingSource;
        private BindingSource humidityMessagesBindingSource;
        private BindingSource temperatureRhMessagesBindingSource;
        private ListBox myLbViewerAccTRhMessage;
        private ListBox listBox11;
        private BindingSource temperatureMessagesBindingSource;
        private BindingSource accXMessagesBindingSource1;
        private BindingSource accYMessagesBindingSource1;
        private ListBox myLbTRhMessage;
        private BindingSource accZMessagesBindingSource1;
        private BindingSource humidityMessagesBindingSource1;
        private BindingSource temperatureMessagesBindingSource1;
        private BindingSource temperatureRhMessagesBindingSource1;
        private BindingSource myReaderMessageBindingSource;
        private Button myBtnReset;
        private GroupBox gbOtherOptions;
        /// <summary>
        /// Checked is a bool, so this option reads as on or off unless ThreeState is enabled, in
        /// which case CheckState has to be read instead.
        /// </summary>
        private CheckBox checkBoxRingBuffer;
        private TabPage tpFaultMonitor;
        private SplitContainer splitContainer9;
        private ListBox myLbFaultMessages;
        private Panel myPanelFaultColor;
        private TextBox tbT;
        private Label label53;
        private SplitContainer splitContainer12;
        private GroupBox gbAccConfig;
        /// <summary>
        /// RadioButtons that share a parent container clear each other when one is checked, so
        /// myRbtnIsTwoG and myRbtnIs16g act as a single choice only if they sit in the same
        /// container.
        /// </summary>
        private RadioButton myRbtnIsTwoG;
        private RadioButton myRbtnIs16g;
        private Panel panel1;

        #endregion // Controls

        #region Attributes
        
        /// <summary>
        /// Holds the chosen device as a string; it is null until assigned, so comparisons on it
        /// must allow for null.
        /// </summary>
        private string mySelectedDevice;
        /// <summary>
        /// DefaultSettings comes from the Settings namespace imported above; like the other
        /// attributes it is null until assigned.
        /// </summary>
        private DefaultSettings myDefaultSettings;
        private Record myOnlineRecord;
        /// <summary>
        /// BindingList&lt;T&gt;, from System.ComponentModel, raises ListChanged on add, remove and
        /// reset, so controls bound to it refresh when items change; the field itself stays null
        /// until a list is assigned.
        /// </summary>
        private BindingList<MeasuredDataItem> ChartData;
        /// <summary>
        /// Defaults to false, so the window starts with no record counted as loaded.
        /// </summary>
        private bool myIsOneRecordLoaded;
        /// <summary>
        /// Null until assigned; calling a member on it before then throws NullReferenceException.
        /// </summary>
        private Operating myOperator;

        #endregion // Attributes

        #region Methods:

        /// <summary>
        /// Standard Form dispose pattern: disposing is true on an explicit Dispose, or on Close of
        /// a modeless form, and false from the finalizer, where other managed objects must not be
        /// touched.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on the explicit path and only when it exists; on the
            // finalizer path, or with a null container, this step is skipped.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Runs last and on both paths, so the Form still releases its window handle and child
            // controls even when components is null.
            base.Dispose(disposing);
        }

        #endregion
    }
}
