/*
 * Builds a two-tab panel of get and set buttons for a laser unit and turns each button click into
 * a public event, while the host reads the values it needs through read-only properties. For the
 * text fields, a set click copies the raw text box content into a private string just before
 * raising its event, so a handler sees the text as it stood at that click. Enumeration values and
 * every verify choice are instead read from combo boxes each time a property is read. The
 * constructor must create the controls, then fill the combos, then give each combo a selection,
 * because every enum property unboxes SelectedItem. Adding and removing handlers takes a lock on
 * the instance, and events are raised from the button Click handlers wired in InitializeComponent.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;

namespace GALDELIO.Core.Client.UI
{
    /// <summary>
    /// Test panel for a laser unit. Each button raises its own event for the host to handle. The
    /// host then reads the values it needs back through the properties below.
    /// </summary>
    public class ControlLaserTest : ControlClient
    {
        /// <summary>
        /// These fields hold the text captured at the last set click that had a subscriber. They
        /// start empty, and the host gets the raw text, not a parsed number.
        /// </summary>
        string m_Current;
        /// <summary>
        /// Filled from textBoxSetFirstPulseLevel, which sits beside the "[%]" label on page 1, row
        /// 1. The percent sign exists only in the label, so typing "40" and clicking set stores
        /// just "40".
        /// </summary>
        string m_FirstPulseLevel;
        string m_FirstPulseRamp;
        string m_FirstPulseSuppression;
        /// <summary>
        /// Captured from the box beside the "[Hz]" label. This field starts as "" while the box
        /// shows "0" from InitializeComponent, so a host that reads Frequency before any handled
        /// set click gets "" and not "0".
        /// </summary>
        string m_Frequency;
        /// <summary>
        /// This field is not set in the constructor. It stays null until the first handled click on
        /// the set operating mode button.
        /// </summary>
        string m_OperatingModeID;
        /// <summary>
        /// Page 2 counterpart of the page 1 text fields, filled from textBoxSetPower on row 0 of
        /// the second tab. No unit label sits on that row, so the captured string is the only hint
        /// of the value and carries no unit.
        /// </summary>
        string m_Power;
        /// <summary>
        /// Holds only the number text. If the operator changes the temperature type combo after
        /// clicking set but before the host reads TemperatureType, the host pairs this older text
        /// with the newer type.
        /// </summary>
        string m_Temperature;
        /// <summary>
        /// Written as a pair by buttonSetToolParameters_Click and set to "" together in the
        /// constructor. No other code writes them, so they only ever change together.
        /// </summary>
        string m_ToolParameter1;
        string m_ToolParameter2;
        /// <summary>
        /// Backing delegates for the public events below, one per button. A null field means no
        /// subscriber, and every Click handler tests for that before invoking. Because += and -=
        /// build a new delegate instance instead of changing the old one, a handler list read by a
        /// Click handler does not change while it runs.
        /// </summary>
        EventHandler<EventArgs> m_OnButtonGetCurrent_Click;
        EventHandler<EventArgs> m_OnButtonSetCurrent_Click;
        EventHandler<EventArgs> m_OnButtonGetFirstPulseLevel_Click;
        EventHandler<EventArgs> m_OnButtonSetFirstPulseLevel_Click;
        EventHandler<EventArgs> m_OnButtonGetFirstPulseRamp_Click;
        EventHandler<EventArgs> m_OnButtonSetFirstPulseRamp_Click;
        EventHandler<EventArgs> m_OnButtonGetFirstPulseSuppression_Click;
        EventHandler<EventArgs> m_OnButtonSetFirstPulseSuppression_Click;
        EventHandler<EventArgs> m_OnButtonGetFrequency_Click;
        EventHandler<EventArgs> m_OnButtonSetFrequency_Click;
        EventHandler<EventArgs> m_OnButtonGetGateState_Click;
        EventHandler<EventArgs> m_OnButtonSetGateState_Click;
        EventHandler<EventArgs> m_OnButtonGetLaserPointerState_Click;
        EventHandler<EventArgs> m_OnButtonSetLaserPointerState_Click;
        EventHandler<EventArgs> m_OnButtonGetLaserType_Click;
        EventHandler<EventArgs> m_OnButtonGetMaxCurrent_Click;
        EventHandler<EventArgs> m_OnButtonGetMaxFrequency_Click;
        EventHandler<EventArgs> m_OnButtonGetMaxPower_Click;
        EventHandler<EventArgs> m_OnButtonGetMinCurrent_Click;
        EventHandler<EventArgs> m_OnButtonGetMinFrequency_Click;
        EventHandler<EventArgs> m_OnButtonGetMinPower_Click;
        EventHandler<EventArgs> m_OnButtonGetOperatingMode_Click;
        EventHandler<EventArgs> m_OnButtonSetOperatingMode_Click;
        EventHandler<EventArgs> m_OnButtonGetPower_Click;
        EventHandler<EventArgs> m_OnButtonSetPower_Click;
        EventHandler<EventArgs> m_OnButtonGetPulseMode_Click;
        EventHandler<EventArgs> m_OnButtonSetPulseMode_Click;
        EventHandler<EventArgs> m_OnButtonGetShutterState_Click;
        EventHandler<EventArgs> m_OnButtonSetShutterState_Click;
        EventHandler<EventArgs> m_OnButtonGetStandbyState_Click;
        EventHandler<EventArgs> m_OnButtonSetStandbyState_Click;
        EventHandler<EventArgs> m_OnButtonGetTemperature_Click;
        EventHandler<EventArgs> m_OnButtonSetTemperature_Click;
        EventHandler<EventArgs> m_OnButtonGetToolParameters_Click;
        EventHandler<EventArgs> m_OnButtonSetToolParameters_Click;
        /// <summary>
        /// The only backing delegate whose button is not part of a get and set pair. It is raised
        /// from page 2, row 6.
        /// </summary>
        EventHandler<EventArgs> m_OnButtonSkipCurrentOperation_Click;

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Fills the whole control and holds two pages titled "1" and "2". Page 1 carries the
        /// current, first pulse, frequency, gate, pointer, limit and operating mode rows. Page 2
        /// carries power, pulse mode, shutter, standby, temperature and tool parameters, plus the
        /// skip button.
        /// </summary>
        private System.Windows.Forms.TabControl tabControlFunction;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        /// <summary>
        /// Grid of 8 columns and 16 rows. Get buttons sit in column 1, value inputs in column 4,
        /// unit labels in column 5, verify combos in column 6 and set buttons in column 7, so each
        /// operation takes one row. Row 14 is the exception: it uses columns 0, 2, 3 and 5 as well,
        /// for the two type combos and the ID box.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelPage1;
        /// <summary>
        /// Each button's Click is wired in InitializeComponent to the private handler of the
        /// matching name. Renaming a handler means changing that wiring too, or the button stops
        /// raising its event.
        /// </summary>
        private System.Windows.Forms.Button buttonGetCurrent;
        private System.Windows.Forms.Button buttonSetCurrent;
        /// <summary>
        /// Every verify combo is a DropDownList in column 6 of its row, next to the set button in
        /// column 7. Its choice is read only when the matching VerifySet property is read, not when
        /// the button is clicked.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxSetCurrentVerify;
        /// <summary>
        /// Unit labels in column 5 show only units, such as "[A]", "[%]", "[us]", "[Hz]" and
        /// "[°C]". No code reads them, and their text never reaches the captured strings.
        /// </summary>
        private System.Windows.Forms.Label labelSetCurrent;
        private System.Windows.Forms.TextBox textBoxSetCurrent;
        private System.Windows.Forms.TextBox textBoxSetFirstPulseRamp;
        private System.Windows.Forms.Button buttonSetFirstPulseLevel;
        private System.Windows.Forms.ComboBox comboBoxSetFirstPulseLevelVerify;
        private System.Windows.Forms.TextBox textBoxSetFirstPulseLevel;
        private System.Windows.Forms.Label labelSetFirstPulseLevel;
        private System.Windows.Forms.Button buttonGetFirstPulseLevel;
        private System.Windows.Forms.Button buttonSetFirstPulseRamp;
        private System.Windows.Forms.ComboBox comboBoxSetFirstPulseRampVerify;
        private System.Windows.Forms.Label labelSetFirstPulseRamp;
        private System.Windows.Forms.Button buttonGetFirstPulseRamp;
        private System.Windows.Forms.Button buttonGetFirstPulseSuppression;
        private System.Windows.Forms.Button buttonGetFrequency;
        private System.Windows.Forms.Button buttonGetGateState;
        private System.Windows.Forms.Button buttonGetLaserPointerState;
        /// <summary>
        /// Rows 7 to 13 of page 1 hold get buttons only: laser type, then the maximum and minimum
        /// current, frequency and power. They have no input, verify combo or set button, and their
        /// handlers carry no value.
        /// </summary>
        private System.Windows.Forms.Button buttonGetLaserType;
        private System.Windows.Forms.Button buttonGetMaxCurrent;
        private System.Windows.Forms.Button buttonGetMaxFrequency;
        private System.Windows.Forms.Button buttonGetMaxPower;
        private System.Windows.Forms.Button buttonGetMinCurrent;
        private System.Windows.Forms.Button buttonGetMinFrequency;
        private System.Windows.Forms.Button buttonGetMinPower;
        private System.Windows.Forms.Button buttonGetOperatingMode;
        private System.Windows.Forms.TextBox textBoxSetFirstPulseSuppression;
        private System.Windows.Forms.TextBox textBoxSetFrequency;
        private System.Windows.Forms.Label labelSetFirstPulseSuppression;
        private System.Windows.Forms.Label labelSetFrequency;
        private System.Windows.Forms.Label labelSetGateState;
        private System.Windows.Forms.Label labelSetLaserPointerState;
        private System.Windows.Forms.Label labelSetOperatingMode;
        private System.Windows.Forms.ComboBox comboBoxSetFirstPulseSuppressionVerify;
        private System.Windows.Forms.ComboBox comboBoxSetFrequencyVerify;
        private System.Windows.Forms.ComboBox comboBoxSetGateStateVerify;
        private System.Windows.Forms.ComboBox comboBoxSetLaserPointerStateVerify;
        private System.Windows.Forms.ComboBox comboBoxSetOperatingModeVerify;
        private System.Windows.Forms.Button buttonSetFirstPulseSuppression;
        private System.Windows.Forms.Button buttonSetFrequency;
        private System.Windows.Forms.Button buttonSetGateState;
        private System.Windows.Forms.Button buttonSetLaserPointerState;
        private System.Windows.Forms.Button buttonSetOperatingMode;
        /// <summary>
        /// Uses the same eight column widths as page 1, but only rows 0 to 6 hold controls. The
        /// temperature row also uses column 0 for its type combo. The tool parameter row uses
        /// columns 3 and 4 for its two boxes.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelPage2;
        private System.Windows.Forms.Button buttonGetPower;
        private System.Windows.Forms.Button buttonSetPower;
        private System.Windows.Forms.ComboBox comboBoxSetPowerVerify;
        private System.Windows.Forms.TextBox textBoxSetPower;
        private System.Windows.Forms.Button buttonSetPulseMode;
        private System.Windows.Forms.ComboBox comboBoxSetPulseModeVerify;
        private System.Windows.Forms.Button buttonGetPulseMode;
        private System.Windows.Forms.Button buttonSetShutterState;
        private System.Windows.Forms.ComboBox comboBoxSetShutterStateVerify;
        private System.Windows.Forms.Button buttonGetShutterState;
        private System.Windows.Forms.Button buttonGetStandbyState;
        private System.Windows.Forms.Button buttonGetTemperature;
        private System.Windows.Forms.Button buttonGetToolParameters;
        private System.Windows.Forms.TextBox textBoxSetTemperature;
        private System.Windows.Forms.TextBox textBoxSetToolParameter2;
        private System.Windows.Forms.Label labelSetTemperature;
        private System.Windows.Forms.Label labelSetToolParameters;
        private System.Windows.Forms.ComboBox comboBoxSetStandbyStateVerify;
        private System.Windows.Forms.ComboBox comboBoxSetTemperatureVerify;
        private System.Windows.Forms.ComboBox comboBoxSetToolParametersVerify;
        private System.Windows.Forms.Button buttonSetStandbyState;
        private System.Windows.Forms.Button buttonSetTemperature;
        private System.Windows.Forms.Button buttonSetToolParameters;
        /// <summary>
        /// Placed in column 7 of page 2, row 6, where a set button would go. Its row has no input
        /// or verify combo.
        /// </summary>
        private System.Windows.Forms.Button buttonSkipCurrentOperation;
        private System.Windows.Forms.TextBox textBoxSetToolParameter1;
        /// <summary>
        /// These combos choose the value to send, not a verify mode. On their rows they sit in
        /// column 4, where the numeric rows have a text box, and each one backs a property that is
        /// read live.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxSetGateState;
        private System.Windows.Forms.ComboBox comboBoxSetLaserPointerState;
        private System.Windows.Forms.ComboBox comboBoxSetOperatingMode;
        private System.Windows.Forms.ComboBox comboBoxSetPulseMode;
        private System.Windows.Forms.ComboBox comboBoxSetShutterState;
        private System.Windows.Forms.ComboBox comboBoxSetStandbyState;
        private System.Windows.Forms.ComboBox comboBoxSetTemperature;
        private System.Windows.Forms.ComboBox comboBoxSetOperatingModeType;
        /// <summary>
        /// Sits in column 0 of row 14, to the left of the get button. It is the only input on page
        /// 1 placed on the get side of its row.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxGetOperatingModeType;
        /// <summary>
        /// Placed in column 5 of row 14, which on the other rows holds a unit label. On the
        /// 844-pixel panel, 4.770476 percent is about 40 pixels, and minus the 3-pixel margins on
        /// each side this leaves the box 34 pixels wide. That suits short entries such as the
        /// default "0".
        /// </summary>
        private System.Windows.Forms.TextBox textBoxSetOperatingMode;

        /// <summary>
        /// Returns the text captured at the last handled set current click, not what the text box
        /// holds now. Any edit made after the click is not seen until the next click.
        /// </summary>
        public string Current
        {
            // NoInlining makes the JIT keep this getter as a real call. It changes nothing about
            // the value returned.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_Current;
            }
        }
        /// <summary>
        /// The cast is valid because the constructor fills this combo with VerifyState values and
        /// selects OFF. Its DropDownList style then keeps the user from typing free text.
        /// </summary>
        public VerifyState VerifySetCurrent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            { 
                return (VerifyState)comboBoxSetCurrentVerify.SelectedItem;
            }
        }
        /// <summary>
        /// Follows the same capture rule as Current. The value is the text of
        /// textBoxSetFirstPulseLevel at the last set click that had a subscriber, and "" before any
        /// such click.
        /// </summary>
        public string FirstPulseLevel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_FirstPulseLevel;
            }
        }
        /// <summary>
        /// The unboxing cast needs SelectedItem to be a boxed VerifyState. A null selection throws
        /// NullReferenceException and an item of another type throws InvalidCastException. Either
        /// one shows up only when the host reads this property, not during construction.
        /// </summary>
        public VerifyState VerifySetFirstPulseLevel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (VerifyState)comboBoxSetFirstPulseLevelVerify.SelectedItem;
            }
        }
        /// <summary>
        /// Text from the ramp box beside its own "[%]" label on row 2. It is captured only when the
        /// set ramp event has a subscriber at click time.
        /// </summary>
        public string FirstPulseRamp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_FirstPulseRamp;
            }
        }
        public VerifyState VerifySetFirstPulseRamp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (VerifyState)comboBoxSetFirstPulseRampVerify.SelectedItem;
            }
        }
        /// <summary>
        /// Text from the box labelled "[us]" on row 3. Entering "250" and clicking makes this
        /// property return "250" from then on, until the next handled click.
        /// </summary>
        public string FirstPulseSuppression
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_FirstPulseSuppression;
            }
        }
        public VerifyState VerifySetFirstPulseSuppression
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (VerifyState)comboBoxSetFirstPulseSuppressionVerify.SelectedItem;
            }
        }
        public string Frequency
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_Frequency;
            }
        }
        public VerifyState VerifySetFrequency
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (VerifyState)comboBoxSetFrequencyVerify.SelectedItem;
            }
        }
        /// <summary>
        /// Read live from the combo at the moment the host asks. Unlike the text values, nothing is
        /// captured at click time, so changing the selection before the host reads the value
        /// changes what is sent.
        /// </summary>
        public LaserGateState GateState
        {
            // These getters touch a WinForms control, so like any control access they belong on
            // the thread that created the control. The event handlers run on that thread because
            // the buttons raise Click there.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (LaserGateState)comboBoxSetGateState.SelectedItem;
            }
        }
        public VerifyState VerifySetGateState
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (VerifyState)comboBoxSetGateStateVerify.SelectedItem;
            }
        }
        /// <summary>
        /// Read live from the combo when the host reads it. The cast relies on the constructor
        /// having filled this combo with LaserPointerState and selected ON.
        /// </summary>
        public LaserPointerState LaserPointerState
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (LaserPointerState)comboBoxSetLaserPointerState.SelectedItem;
            }
        }
        public VerifyState VerifySetLaserPointerState
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (VerifyState)comboBoxSetLaserPointerStateVerify.SelectedItem;
            }
        }
        /// <summary>
        /// The get button has its own type combo on the same row. The get and set operations can
        /// therefore use different LaserModeType values, and this one should not be swapped with
        /// OperatingModeTypeSet.
        /// </summary>
        public LaserModeType OperatingModeTypeGet
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (LaserModeType)comboBoxGetOperatingModeType.SelectedItem;
            }
        }
        /// <summary>
        /// Set-side type, chosen beside the mode combo and the ID text box on the same row.
        /// </summary>
        public LaserModeType OperatingModeTypeSet
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (LaserModeType)comboBoxSetOperatingModeType.SelectedItem;
            }
        }
        /// <summary>
        /// Read live from the combo. The constructor selects LOCAL, so it is never null before the
        /// first set click.
        /// </summary>
        public LaserOperatingMode OperatingMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (LaserOperatingMode)comboBoxSetOperatingMode.SelectedItem;
            }
        }
        /// <summary>
        /// Text captured from the text box beside the mode combo at the last handled set click. It
        /// is null before that click, because the constructor does not set it.
        /// </summary>
        public string OperatingModeID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_OperatingModeID;
            }
        }
        public VerifyState VerifySetOperatingMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (VerifyState)comboBoxSetOperatingModeVerify.SelectedItem;
            }
        }
        /// <summary>
        /// Captured from textBoxSetPower. That box starts at "0" on screen, but this property
        /// returns "" until the first handled set power click.
        /// </summary>
        public string Power
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_Power;
            }
        }
        public VerifyState VerifySetPower
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (VerifyState)comboBoxSetPowerVerify.SelectedItem;
            }
        }
        /// <summary>
        /// Read live from the combo. The constructor selects CW.
        /// </summary>
        public LaserPulseMode PulseMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (LaserPulseMode)comboBoxSetPulseMode.SelectedItem;
            }
        }
        public VerifyState VerifySetPulseMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (VerifyState)comboBoxSetPulseModeVerify.SelectedItem;
            }
        }
        /// <summary>
        /// Read live from the combo. The constructor selects CLOSE.
        /// </summary>
        public LaserShutterState ShutterState
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (LaserShutterState)comboBoxSetShutterState.SelectedItem;
            }
        }
        public VerifyState VerifySetShutterState
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (VerifyState)comboBoxSetShutterStateVerify.SelectedItem;
            }
        }
        /// <summary>
        /// Read live from the combo. The constructor selects ON.
        /// </summary>
        public LaserStandbyState StandbyState
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (LaserStandbyState)comboBoxSetStandbyState.SelectedItem;
            }
        }
        public VerifyState VerifySetStandbyState
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (VerifyState)comboBoxSetStandbyStateVerify.SelectedItem;
            }
        }
        /// <summary>
        /// Temperature type comes from the combo in column 0 of the temperature row. It is read
        /// live, while the temperature text itself is captured at click.
        /// </summary>
        public LaserTemperatureType TemperatureType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (LaserTemperatureType)comboBoxSetTemperature.SelectedItem;
            }
        }
        /// <summary>
        /// Text captured at the last handled set temperature click. The "[°C]" label beside the box
        /// is display only and is not part of the string.
        /// </summary>
        public string Temperature
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_Temperature;
            }
        }
        public VerifyState VerifySetTemperature
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (VerifyState)comboBoxSetTemperatureVerify.SelectedItem;
            }
        }
        /// <summary>
        /// The two tool parameters are captured together in one click, so they always come from the
        /// same moment.
        /// </summary>
        public string ToolParameter1
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_ToolParameter1;
            }
        }
        /// <summary>
        /// Second box of the tool parameter row, in column 4, to the right of parameter 1 in column
        /// 3. Both show "0" on screen at start but read as "" here until the set button is handled.
        /// </summary>
        public string ToolParameter2
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_ToolParameter2;
            }
        }
        /// <summary>
        /// One verify choice covers both tool parameters, because the row has a single verify
        /// combo.
        /// </summary>
        public VerifyState VerifySetToolParameters
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (VerifyState)comboBoxSetToolParametersVerify.SelectedItem;
            }
        }

        /// <summary>
        /// The accessors are Synchronized, so adding or removing a handler locks this instance. A
        /// subscription from another thread therefore cannot lose a combine made by a concurrent
        /// one.
        /// </summary>
        public event EventHandler<EventArgs> OnButtonGetCurrent_Click
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] add { m_OnButtonGetCurrent_Click += value; }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] remove { m_OnButtonGetCurrent_Click -= value; }
        }
        /// <summary>
        /// The lock taken by Synchronized is the control instance itself. Host code that also locks
        /// on this control therefore contends with every add and remove accessor here.
        /// </summary>
        public event EventHandler<EventArgs> OnButtonSetCurrent_Click
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] add { m_OnButtonSetCurrent_Click += value; }
            // Removing a handler that was never added leaves the field unchanged. Removing the
            // last one sets the field to null, after which the matching Click handler does
            // nothing.
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] remove { m_OnButtonSetCurrent_Click -= value; }
        }
        public event EventHandler<EventArgs> OnButtonGetFirstPulseLevel_Click
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] add { m_OnButtonGetFirstPulseLevel_Click += value; }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] remove { m_OnButtonGetFirstPulseLevel_Click -= value; }
        }
        public event EventHandler<EventArgs> OnButtonSetFirstPulseLevel_Click
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] add { m_OnButtonSetFirstPulseLevel_Click += value; }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] remove { m_OnButtonSetFirstPulseLevel_Click -= value; }
        }
        public event EventHandler<EventArgs> OnButtonGetFirstPulseRamp_Click
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] add { m_OnButtonGetFirstPulseRamp_Click += value; }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] remove { m_OnButtonGetFirstPulseRamp_Click -= value; }
        }
        public event EventHandler<EventArgs> OnButtonSetFirstPulseRamp_Click
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] add { m_OnButtonSetFirstPulseRamp_Click += value; }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] remove { m_OnButtonSetFirstPulseRamp_Click -= value; }
        }
        public event EventHandler<EventArgs> OnButtonGetFirstPulseSuppression_Click
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] add { m_OnButtonGetFirstPulseSuppression_Click += value; }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] remove { m_OnButtonGetFirstPulseSuppression_Click -= value; }
        }
        public event EventHandler<EventArgs> OnButtonSetFirstPulseSuppression_Click
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] add { m_OnButtonSetFirstPulseSuppression_Click += value; }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] remove { m_OnButtonSetFirstPulseSuppression_Click -= value; }
        }
        public event EventHandler<EventArgs> OnButtonGetFrequency_Click
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] add { m_OnButtonGetFrequency_Click += value; }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] remove { m_OnButtonGetFrequency_Click -= value; }
        }
        public event EventHandler<EventArgs> OnButtonSetFrequency_Click
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] add { m_OnButtonSetFrequency_Click += value; }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] remove { m_OnButtonSetFrequency_Click -= value; }
        }
        public event EventHandler<EventArgs> OnButtonGetGateState_Click
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] add { m_OnButtonGetGateState_Click += value; }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] remove { m_OnButtonGetGateState_Click -= value; }
        }
        public event EventHandler<EventArgs> OnButtonSetGateState_Click
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] add { m_OnButtonSetGateState_Click += value; }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] remove { m_OnButtonSetGateState_Click -= value; }
        }
        public event EventHandler<EventArgs> OnButtonGetLaserPointerState_Click
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] add { m_OnButtonGetLaserPointerState_Click += value; }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] remove { m_OnButtonGetLaserPointerState_Click -= value; }
        }
        public event EventHandler<EventArgs> OnButtonSetLaserPointerState_Click
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] add { m_OnButtonSetLaserPointerState_Click += value; }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] remove { m_OnButtonSetLaserPointerState_Click -= value; }
        }
        /// <summary>
        /// One of seven get-only events with no set partner: laser type and the six minimum and
        /// maximum limits.
        /// </summary>
        public event EventHandler<EventArgs> OnButtonGetLaserType_Click
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] add { m_OnButtonGetLaserType_Click += value; }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] remove { m_OnButtonGetLaserType_Click -= value; }
        }
        public event EventHandler<EventArgs> OnButtonGetMaxCurrent_Click
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] add { m_OnButtonGetMaxCurrent_Click += value; }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] remove { m_OnButtonGetMaxCurrent_Click -= value; }
        }
        public event EventHandler<EventArgs> OnButtonGetMaxFrequency_Click
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] add { m_OnButtonGetMaxFrequency_Click += value; }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] remove { m_OnButtonGetMaxFrequency_Click -= value; }
        }
        public event EventHandler<EventArgs> OnButtonGetMaxPower_Click
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] add { m_OnButtonGetMaxPower_Click += value; }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] remove { m_OnButtonGetMaxPower_Click -= value; }
        }
        public event EventHandler<EventArgs> OnButtonGetMinCurrent_Click
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] add { m_OnButtonGetMinCurrent_Click += value; }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] remove { m_OnButtonGetMinCurrent_Click -= value; }
        }
        public event EventHandler<EventArgs> OnButtonGetMinFrequency_Click
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] add { m_OnButtonGetMinFrequency_Click += value; }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] remove { m_OnButtonGetMinFrequency_Click -= value; }
        }
        public event EventHandler<EventArgs> OnButtonGetMinPower_Click
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] add { m_OnButtonGetMinPower_Click += value; }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] remove { m_OnButtonGetMinPower_Click -= value; }
        }
        public event EventHandler<EventArgs> OnButtonGetOperatingMode_Click
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] add { m_OnButtonGetOperatingMode_Click += value; }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] remove { m_OnButtonGetOperatingMode_Click -= value; }
        }
        /// <summary>
        /// The set event pairs with OperatingModeTypeSet, OperatingMode and OperatingModeID. The
        /// get event pairs with OperatingModeTypeGet. Which of these the host reads is up to its
        /// handler.
        /// </summary>
        public event EventHandler<EventArgs> OnButtonSetOperatingMode_Click
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] add { m_OnButtonSetOperatingMode_Click += value; }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] remove { m_OnButtonSetOperatingMode_Click -= value; }
        }
        public event EventHandler<EventArgs> OnButtonGetPower_Click
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] add { m_OnButtonGetPower_Click += value; }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] remove { m_OnButtonGetPower_Click -= value; }
        }
        public event EventHandler<EventArgs> OnButtonSetPower_Click
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] add { m_OnButtonSetPower_Click += value; }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] remove { m_OnButtonSetPower_Click -= value; }
        }
        public event EventHandler<EventArgs> OnButtonGetPulseMode_Click
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] add { m_OnButtonGetPulseMode_Click += value; }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] remove { m_OnButtonGetPulseMode_Click -= value; }
        }
        public event EventHandler<EventArgs> OnButtonSetPulseMode_Click
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] add { m_OnButtonSetPulseMode_Click += value; }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] remove { m_OnButtonSetPulseMode_Click -= value; }
        }
        public event EventHandler<EventArgs> OnButtonGetShutterState_Click
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] add { m_OnButtonGetShutterState_Click += value; }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] remove { m_OnButtonGetShutterState_Click -= value; }
        }
        public event EventHandler<EventArgs> OnButtonSetShutterState_Click
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] add { m_OnButtonSetShutterState_Click += value; }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] remove { m_OnButtonSetShutterState_Click -= value; }
        }
        public event EventHandler<EventArgs> OnButtonGetStandbyState_Click
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] add { m_OnButtonGetStandbyState_Click += value; }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] remove { m_OnButtonGetStandbyState_Click -= value; }
        }
        public event EventHandler<EventArgs> OnButtonSetStandbyState_Click
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] add { m_OnButtonSetStandbyState_Click += value; }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] remove { m_OnButtonSetStandbyState_Click -= value; }
        }
        public event EventHandler<EventArgs> OnButtonGetTemperature_Click
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] add { m_OnButtonGetTemperature_Click += value; }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] remove { m_OnButtonGetTemperature_Click -= value; }
        }
        public event EventHandler<EventArgs> OnButtonSetTemperature_Click
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] add { m_OnButtonSetTemperature_Click += value; }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] remove { m_OnButtonSetTemperature_Click -= value; }
        }
        public event EventHandler<EventArgs> OnButtonGetToolParameters_Click
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] add { m_OnButtonGetToolParameters_Click += value; }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] remove { m_OnButtonGetToolParameters_Click -= value; }
        }
        public event EventHandler<EventArgs> OnButtonSetToolParameters_Click
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] add { m_OnButtonSetToolParameters_Click += value; }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] remove { m_OnButtonSetToolParameters_Click -= value; }
        }
        /// <summary>
        /// Raised by the skip button on page 2. Unlike the set buttons, it carries no value, so the
        /// host only gets the click itself.
        /// </summary>
        public event EventHandler<EventArgs> OnButtonSkipCurrentOperation_Click
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] add { m_OnButtonSkipCurrentOperation_Click += value; }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] remove { m_OnButtonSkipCurrentOperation_Click -= value; }
        }
                
        /// <summary>
        ///     Initializes a new instance of the <see cref="ControlLaserTest"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ControlLaserTest()
        {
            // Start the captured text as empty rather than null. The host can then read these
            // properties before any set click without a null check.
            m_Current = "";
            m_FirstPulseLevel = "";
            m_FirstPulseRamp = "";
            m_FirstPulseSuppression = "";
            m_Frequency = "";
            m_Power = "";
            m_Temperature = "";
            m_ToolParameter1 = "";
            m_ToolParameter2 = "";
            
            // InitializeComponent must run first, because it creates the combo boxes that the fill
            // and select calls below use. Calling those earlier would throw on null.
            InitializeComponent();
            
            // Each combo is filled with the enumeration its property casts to. A mismatch would
            // only fail later, when the host reads the property.
            FillEnumerationComboBox(comboBoxSetCurrentVerify, typeof(VerifyState));
            FillEnumerationComboBox(comboBoxSetFirstPulseLevelVerify, typeof(VerifyState));
            FillEnumerationComboBox(comboBoxSetFirstPulseRampVerify, typeof(VerifyState));
            FillEnumerationComboBox(comboBoxSetFirstPulseSuppressionVerify, typeof(VerifyState));
            FillEnumerationComboBox(comboBoxSetFrequencyVerify, typeof(VerifyState));
            // The gate state combo gets LaserGateState, while its neighbour on the same row gets
            // VerifyState. Swapping the two types here would make GateState and VerifySetGateState
            // throw InvalidCastException when read.
            FillEnumerationComboBox(comboBoxSetGateState, typeof(LaserGateState));
            FillEnumerationComboBox(comboBoxSetGateStateVerify, typeof(VerifyState));
            FillEnumerationComboBox(comboBoxSetLaserPointerState, typeof(LaserPointerState));
            FillEnumerationComboBox(comboBoxSetLaserPointerStateVerify, typeof(VerifyState));
            // Both operating mode type combos get the same enumeration, LaserModeType. They are
            // still separate controls with separate selections.
            FillEnumerationComboBox(comboBoxGetOperatingModeType, typeof(LaserModeType));
            FillEnumerationComboBox(comboBoxSetOperatingModeType, typeof(LaserModeType));
            FillEnumerationComboBox(comboBoxSetOperatingMode, typeof(LaserOperatingMode));
            FillEnumerationComboBox(comboBoxSetOperatingModeVerify, typeof(VerifyState));
            FillEnumerationComboBox(comboBoxSetPowerVerify, typeof(VerifyState));
            FillEnumerationComboBox(comboBoxSetPulseMode, typeof(LaserPulseMode));
            FillEnumerationComboBox(comboBoxSetPulseModeVerify, typeof(VerifyState));
            FillEnumerationComboBox(comboBoxSetShutterState, typeof(LaserShutterState));
            FillEnumerationComboBox(comboBoxSetShutterStateVerify, typeof(VerifyState));
            FillEnumerationComboBox(comboBoxSetStandbyState, typeof(LaserStandbyState));
            FillEnumerationComboBox(comboBoxSetStandbyStateVerify, typeof(VerifyState));
            // This combo gets the temperature type enumeration, not temperatures. The temperature
            // itself is typed into textBoxSetTemperature.
            FillEnumerationComboBox(comboBoxSetTemperature, typeof(LaserTemperatureType));
            FillEnumerationComboBox(comboBoxSetTemperatureVerify, typeof(VerifyState));
            // There is no fill for the ten text boxes. They are plain TextBoxes whose starting "0"
            // comes from InitializeComponent, and their captured fields stay "", or null for the
            // ID, until a handled click.
            FillEnumerationComboBox(comboBoxSetToolParametersVerify, typeof(VerifyState));

            // The selection is made after the fill, because SelectedItem can only select an item
            // already in the list. Reordering these blocks would leave SelectedItem null, and the
            // enum casts in the properties would then throw.
            comboBoxSetCurrentVerify.SelectedItem = VerifyState.OFF;
            comboBoxSetFirstPulseLevelVerify.SelectedItem = VerifyState.OFF;
            comboBoxSetFirstPulseRampVerify.SelectedItem = VerifyState.OFF;
            comboBoxSetFirstPulseSuppressionVerify.SelectedItem = VerifyState.OFF;
            comboBoxSetFrequencyVerify.SelectedItem = VerifyState.OFF;
            // The gate and shutter start on CLOSE and the pulse mode on CW. Those are the values
            // sent if the operator clicks set without changing the combo.
            comboBoxSetGateState.SelectedItem = LaserGateState.CLOSE;
            comboBoxSetGateStateVerify.SelectedItem = VerifyState.OFF;
            comboBoxSetLaserPointerState.SelectedItem = LaserPointerState.ON;
            comboBoxSetLaserPointerStateVerify.SelectedItem = VerifyState.OFF;
            // Both operating mode type combos start on GENERAL, so the get and set sides agree
            // until one is changed.
            comboBoxGetOperatingModeType.SelectedItem = LaserModeType.GENERAL;
            comboBoxSetOperatingModeType.SelectedItem = LaserModeType.GENERAL;
            // The operating mode combo starts on LOCAL while the ID box beside it shows "0".
            // OperatingModeID still stays null until a handled set click copies that "0".
            comboBoxSetOperatingMode.SelectedItem = LaserOperatingMode.LOCAL;
            comboBoxSetOperatingModeVerify.SelectedItem = VerifyState.OFF;
            comboBoxSetPowerVerify.SelectedItem = VerifyState.OFF;
            comboBoxSetPulseMode.SelectedItem = LaserPulseMode.CW;
            comboBoxSetPulseModeVerify.SelectedItem = VerifyState.OFF;
            comboBoxSetShutterState.SelectedItem = LaserShutterState.CLOSE;
            comboBoxSetShutterStateVerify.SelectedItem = VerifyState.OFF;
            comboBoxSetStandbyState.SelectedItem = LaserStandbyState.ON;
            comboBoxSetStandbyStateVerify.SelectedItem = VerifyState.OFF;
            // The temperature type starts on GENERAL. That is the same member name used for the
            // mode types, but a value of a different enumeration.
            comboBoxSetTemperature.SelectedItem = LaserTemperatureType.GENERAL;
            comboBoxSetTemperatureVerify.SelectedItem = VerifyState.OFF;
            // At this point each of the 23 combos has had one fill call and one selection
            // assigned. Adding a combo means adding both a fill line and a select line, in that
            // order.
            comboBoxSetToolParametersVerify.SelectedItem = VerifyState.OFF;
        }

        /// <summary>
        /// Get handlers only forward the click, because there is nothing to capture. The host is
        /// expected to fetch and show the value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonGetCurrent_Click(object sender, EventArgs e)
        {
            // The null check makes a click with no subscriber do nothing at all, with no
            // exception.
            if (m_OnButtonGetCurrent_Click != null)
            {
                // Invoking the multicast delegate calls each subscriber in order of subscription.
                // If one throws, the later ones are skipped and the exception leaves this Click
                // handler.
                m_OnButtonGetCurrent_Click(sender, e);
            }
        }
        /// <summary>
        /// The text is copied before the event is raised, so a handler reading Current sees the
        /// text box content at this click.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonSetCurrent_Click(object sender, EventArgs e)
        {
            // The capture sits inside the null check. With no subscriber, Current keeps its
            // previous value even though the text box changed.
            if (m_OnButtonSetCurrent_Click != null)
            {
                // The raw text is stored without trimming or parsing. Something like "12,5" or an
                // empty string reaches the host as is, and any number format rules are the host's
                // to apply.
                m_Current = textBoxSetCurrent.Text;
                // The event is raised after m_Current is written. A handler that itself changes
                // textBoxSetCurrent does not change Current until the next click.
                m_OnButtonSetCurrent_Click(sender, e);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonGetFirstPulseLevel_Click(object sender, EventArgs e)
        {
            if (m_OnButtonGetFirstPulseLevel_Click != null)
            {
                m_OnButtonGetFirstPulseLevel_Click(sender, e);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonSetFirstPulseLevel_Click(object sender, EventArgs e)
        {
            if (m_OnButtonSetFirstPulseLevel_Click != null)
            {
                // Uses the same order as set current: copy first, then raise. A handler reading
                // FirstPulseLevel therefore gets the text typed before the click, for example
                // "40".
                m_FirstPulseLevel = textBoxSetFirstPulseLevel.Text;
                m_OnButtonSetFirstPulseLevel_Click(sender, e);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonGetFirstPulseRamp_Click(object sender, EventArgs e)
        {
            if (m_OnButtonGetFirstPulseRamp_Click != null)
            {
                m_OnButtonGetFirstPulseRamp_Click(sender, e);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonSetFirstPulseRamp_Click(object sender, EventArgs e)
        {
            if (m_OnButtonSetFirstPulseRamp_Click != null)
            {
                // Ramp text is likewise copied only when a subscriber exists. With none,
                // FirstPulseRamp keeps its previous value, or "" if no click was ever handled.
                m_FirstPulseRamp = textBoxSetFirstPulseRamp.Text;
                m_OnButtonSetFirstPulseRamp_Click(sender, e);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonGetFirstPulseSuppression_Click(object sender, EventArgs e)
        {
            if (m_OnButtonGetFirstPulseSuppression_Click != null)
            {
                m_OnButtonGetFirstPulseSuppression_Click(sender, e);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonSetFirstPulseSuppression_Click(object sender, EventArgs e)
        {
            if (m_OnButtonSetFirstPulseSuppression_Click != null)
            {
                // Suppression text is copied as typed, with no conversion, so "250" and " 250 "
                // reach the host as two different strings.
                m_FirstPulseSuppression = textBoxSetFirstPulseSuppression.Text;
                m_OnButtonSetFirstPulseSuppression_Click(sender, e);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonGetFrequency_Click(object sender, EventArgs e)
        {
            if (m_OnButtonGetFrequency_Click != null)
            {
                m_OnButtonGetFrequency_Click(sender, e);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonSetFrequency_Click(object sender, EventArgs e)
        {
            if (m_OnButtonSetFrequency_Click != null)
            {
                // For example, "1000" in the box beside "[Hz]" arrives as the string "1000", not
                // as a number.
                m_Frequency = textBoxSetFrequency.Text;
                m_OnButtonSetFrequency_Click(sender, e);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonGetGateState_Click(object sender, EventArgs e)
        {
            if (m_OnButtonGetGateState_Click != null)
            {
                m_OnButtonGetGateState_Click(sender, e);
            }
        }
        /// <summary>
        /// No capture here. The host reads GateState live from the combo instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonSetGateState_Click(object sender, EventArgs e)
        {
            if (m_OnButtonSetGateState_Click != null)
            {
                // GateState is not copied here. A handler that defers its work, for instance by
                // posting it, reads whatever the combo shows at that later moment.
                m_OnButtonSetGateState_Click(sender, e);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonGetLaserPointerState_Click(object sender, EventArgs e)
        {
            if (m_OnButtonGetLaserPointerState_Click != null)
            {
                m_OnButtonGetLaserPointerState_Click(sender, e);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonSetLaserPointerState_Click(object sender, EventArgs e)
        {
            if (m_OnButtonSetLaserPointerState_Click != null)
            {
                // Like the gate, the pointer state stays in its combo. LaserPointerState and
                // VerifySetLaserPointerState both read the row's choices live.
                m_OnButtonSetLaserPointerState_Click(sender, e);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonGetLaserType_Click(object sender, EventArgs e)
        {
            if (m_OnButtonGetLaserType_Click != null)
            {
                // Get-only handlers pass the sender, the clicked button, straight through. A host
                // method subscribed to several events can tell them apart by that sender.
                m_OnButtonGetLaserType_Click(sender, e);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonGetMaxCurrent_Click(object sender, EventArgs e)
        {
            if (m_OnButtonGetMaxCurrent_Click != null)
            {
                m_OnButtonGetMaxCurrent_Click(sender, e);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonGetMaxFrequency_Click(object sender, EventArgs e)
        {
            if (m_OnButtonGetMaxFrequency_Click != null)
            {
                m_OnButtonGetMaxFrequency_Click(sender, e);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonGetMaxPower_Click(object sender, EventArgs e)
        {
            if (m_OnButtonGetMaxPower_Click != null)
            {
                // Minimum and maximum limit buttons pass only the click. The panel has no field or
                // control that shows an answer, so any display is left to the subscriber.
                m_OnButtonGetMaxPower_Click(sender, e);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonGetMinCurrent_Click(object sender, EventArgs e)
        {
            if (m_OnButtonGetMinCurrent_Click != null)
            {
                m_OnButtonGetMinCurrent_Click(sender, e);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonGetMinFrequency_Click(object sender, EventArgs e)
        {
            if (m_OnButtonGetMinFrequency_Click != null)
            {
                m_OnButtonGetMinFrequency_Click(sender, e);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonGetMinPower_Click(object sender, EventArgs e)
        {
            if (m_OnButtonGetMinPower_Click != null)
            {
                m_OnButtonGetMinPower_Click(sender, e);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonGetOperatingMode_Click(object sender, EventArgs e)
        {
            if (m_OnButtonGetOperatingMode_Click != null)
            {
                // No value is captured for the get side. OperatingModeTypeGet can be read from its
                // combo at any time, before or after this event.
                m_OnButtonGetOperatingMode_Click(sender, e);
            }
        }
        /// <summary>
        /// Only the ID text is captured. The mode and its type are read live from their combos when
        /// the host handles the event.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonSetOperatingMode_Click(object sender, EventArgs e)
        {
            if (m_OnButtonSetOperatingMode_Click != null)
            {
                // The ID text is taken from column 5 of row 14. On the first handled click the
                // default "0" on screen replaces null here.
                m_OperatingModeID = textBoxSetOperatingMode.Text;
                m_OnButtonSetOperatingMode_Click(sender, e);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonGetPower_Click(object sender, EventArgs e)
        {
            if (m_OnButtonGetPower_Click != null)
            {
                m_OnButtonGetPower_Click(sender, e);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonSetPower_Click(object sender, EventArgs e)
        {
            if (m_OnButtonSetPower_Click != null)
            {
                // Power text from page 2, row 0 is copied before the event, in the same order as
                // the page 1 set handlers.
                m_Power = textBoxSetPower.Text;
                m_OnButtonSetPower_Click(sender, e);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonGetPulseMode_Click(object sender, EventArgs e)
        {
            if (m_OnButtonGetPulseMode_Click != null)
            {
                m_OnButtonGetPulseMode_Click(sender, e);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonSetPulseMode_Click(object sender, EventArgs e)
        {
            if (m_OnButtonSetPulseMode_Click != null)
            {
                // Nothing is copied. The host sees the pulse mode selected at the moment it reads
                // PulseMode, which may come after this handler returns.
                m_OnButtonSetPulseMode_Click(sender, e);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonGetShutterState_Click(object sender, EventArgs e)
        {
            if (m_OnButtonGetShutterState_Click != null)
            {
                m_OnButtonGetShutterState_Click(sender, e);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonSetShutterState_Click(object sender, EventArgs e)
        {
            if (m_OnButtonSetShutterState_Click != null)
            {
                m_OnButtonSetShutterState_Click(sender, e);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonGetStandbyState_Click(object sender, EventArgs e)
        {
            if (m_OnButtonGetStandbyState_Click != null)
            {
                m_OnButtonGetStandbyState_Click(sender, e);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonSetStandbyState_Click(object sender, EventArgs e)
        {
            if (m_OnButtonSetStandbyState_Click != null)
            {
                m_OnButtonSetStandbyState_Click(sender, e);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonGetTemperature_Click(object sender, EventArgs e)
        {
            if (m_OnButtonGetTemperature_Click != null)
            {
                m_OnButtonGetTemperature_Click(sender, e);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonSetTemperature_Click(object sender, EventArgs e)
        {
            if (m_OnButtonSetTemperature_Click != null)
            {
                // Entering "25" with the type combo on GENERAL makes Temperature "25" at once.
                // TemperatureType returns GENERAL only as long as that combo is not changed before
                // it is read.
                m_Temperature = textBoxSetTemperature.Text;
                m_OnButtonSetTemperature_Click(sender, e);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonGetToolParameters_Click(object sender, EventArgs e)
        {
            if (m_OnButtonGetToolParameters_Click != null)
            {
                m_OnButtonGetToolParameters_Click(sender, e);
            }
        }
        /// <summary>
        /// Both text boxes are captured before the event, so the handler sees the pair as one
        /// consistent setting.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonSetToolParameters_Click(object sender, EventArgs e)
        {
            if (m_OnButtonSetToolParameters_Click != null)
            {
                m_ToolParameter1 = textBoxSetToolParameter1.Text;
                m_ToolParameter2 = textBoxSetToolParameter2.Text;
                m_OnButtonSetToolParameters_Click(sender, e);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonSkipCurrentOperation_Click(object sender, EventArgs e)
        {
            if (m_OnButtonSkipCurrentOperation_Click != null)
            {
                // No property is tied to this event. A subscriber learns only that the button was
                // pressed, through the sender and empty event arguments it is passed.
                m_OnButtonSkipCurrentOperation_Click(sender, e);
            }
        }
        /// <summary>
        /// Only disposes the component container when called from Dispose, not from a finalizer.
        /// Child controls are released by the base class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // The components field is never assigned in this class, so this branch only runs if it
            // is set elsewhere.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base Dispose runs whether or not disposing is true, and after the container has
            // been released, so the base class always receives the call.
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds both tabs in code. Each page grid has 15 rows fixed at 30 pixels plus a last
        /// auto-sized row, so a control in row 14 lands at y = 14 × 30 = 420, plus a 3-pixel
        /// margin, giving 423. The eight column percentages add up to 100. On the 844-pixel panel,
        /// column 0 takes about 151 pixels, so column 1 starts at x = 154. The panel is 844 by 452
        /// because the 858 by 484 control loses 8 by 26 to the tab frame and 6 by 6 to page
        /// padding.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.tabControlFunction = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tableLayoutPanelPage1 = new System.Windows.Forms.TableLayoutPanel();
            this.comboBoxGetOperatingModeType = new System.Windows.Forms.ComboBox();
            this.buttonSetCurrent = new System.Windows.Forms.Button();
            this.buttonSetFirstPulseLevel = new System.Windows.Forms.Button();
            this.buttonSetFirstPulseRamp = new System.Windows.Forms.Button();
            this.buttonSetFirstPulseSuppression = new System.Windows.Forms.Button();
            this.buttonSetFrequency = new System.Windows.Forms.Button();
            this.buttonSetGateState = new System.Windows.Forms.Button();
            this.buttonSetLaserPointerState = new System.Windows.Forms.Button();
            this.buttonSetOperatingMode = new System.Windows.Forms.Button();
            this.comboBoxSetCurrentVerify = new System.Windows.Forms.ComboBox();
            this.comboBoxSetFirstPulseLevelVerify = new System.Windows.Forms.ComboBox();
            this.comboBoxSetFirstPulseRampVerify = new System.Windows.Forms.ComboBox();
            this.comboBoxSetFirstPulseSuppressionVerify = new System.Windows.Forms.ComboBox();
            this.comboBoxSetFrequencyVerify = new System.Windows.Forms.ComboBox();
            this.comboBoxSetGateStateVerify = new System.Windows.Forms.ComboBox();
            this.comboBoxSetLaserPointerStateVerify = new System.Windows.Forms.ComboBox();
            this.comboBoxSetOperatingModeVerify = new System.Windows.Forms.ComboBox();
            this.labelSetCurrent = new System.Windows.Forms.Label();
            this.labelSetFirstPulseLevel = new System.Windows.Forms.Label();
            this.labelSetFirstPulseRamp = new System.Windows.Forms.Label();
            this.labelSetFirstPulseSuppression = new System.Windows.Forms.Label();
            this.labelSetFrequency = new System.Windows.Forms.Label();
            this.textBoxSetCurrent = new System.Windows.Forms.TextBox();
            this.textBoxSetFirstPulseLevel = new System.Windows.Forms.TextBox();
            this.textBoxSetFirstPulseRamp = new System.Windows.Forms.TextBox();
            this.textBoxSetFirstPulseSuppression = new System.Windows.Forms.TextBox();
            this.textBoxSetFrequency = new System.Windows.Forms.TextBox();
            this.labelSetGateState = new System.Windows.Forms.Label();
            this.comboBoxSetGateState = new System.Windows.Forms.ComboBox();
            this.labelSetLaserPointerState = new System.Windows.Forms.Label();
            this.comboBoxSetLaserPointerState = new System.Windows.Forms.ComboBox();
            this.comboBoxSetOperatingMode = new System.Windows.Forms.ComboBox();
            this.labelSetOperatingMode = new System.Windows.Forms.Label();
            this.comboBoxSetOperatingModeType = new System.Windows.Forms.ComboBox();
            this.buttonGetCurrent = new System.Windows.Forms.Button();
            this.buttonGetFirstPulseLevel = new System.Windows.Forms.Button();
            this.buttonGetFirstPulseRamp = new System.Windows.Forms.Button();
            this.buttonGetFirstPulseSuppression = new System.Windows.Forms.Button();
            this.buttonGetFrequency = new System.Windows.Forms.Button();
            this.buttonGetGateState = new System.Windows.Forms.Button();
            this.buttonGetLaserPointerState = new System.Windows.Forms.Button();
            this.buttonGetLaserType = new System.Windows.Forms.Button();
            this.buttonGetMaxCurrent = new System.Windows.Forms.Button();
            this.buttonGetMaxFrequency = new System.Windows.Forms.Button();
            this.buttonGetMaxPower = new System.Windows.Forms.Button();
            this.buttonGetMinCurrent = new System.Windows.Forms.Button();
            this.buttonGetMinFrequency = new System.Windows.Forms.Button();
            this.buttonGetMinPower = new System.Windows.Forms.Button();
            this.buttonGetOperatingMode = new System.Windows.Forms.Button();
            this.textBoxSetOperatingMode = new System.Windows.Forms.TextBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tableLayoutPanelPage2 = new System.Windows.Forms.TableLayoutPanel();
            this.buttonSkipCurrentOperation = new System.Windows.Forms.Button();
            this.buttonSetToolParameters = new System.Windows.Forms.Button();
            this.buttonSetTemperature = new System.Windows.Forms.Button();
            this.buttonSetStandbyState = new System.Windows.Forms.Button();
            this.buttonSetShutterState = new System.Windows.Forms.Button();
            this.buttonSetPulseMode = new System.Windows.Forms.Button();
            this.buttonSetPower = new System.Windows.Forms.Button();
            this.comboBoxSetPowerVerify = new System.Windows.Forms.ComboBox();
            this.comboBoxSetPulseModeVerify = new System.Windows.Forms.ComboBox();
            this.comboBoxSetShutterStateVerify = new System.Windows.Forms.ComboBox();
            this.comboBoxSetStandbyStateVerify = new System.Windows.Forms.ComboBox();
            this.comboBoxSetTemperatureVerify = new System.Windows.Forms.ComboBox();
            this.comboBoxSetToolParametersVerify = new System.Windows.Forms.ComboBox();
            this.labelSetTemperature = new System.Windows.Forms.Label();
            this.textBoxSetPower = new System.Windows.Forms.TextBox();
            this.comboBoxSetPulseMode = new System.Windows.Forms.ComboBox();
            this.comboBoxSetShutterState = new System.Windows.Forms.ComboBox();
            this.comboBoxSetStandbyState = new System.Windows.Forms.ComboBox();
            this.textBoxSetTemperature = new System.Windows.Forms.TextBox();
            this.textBoxSetToolParameter2 = new System.Windows.Forms.TextBox();
            this.labelSetToolParameters = new System.Windows.Forms.Label();
            this.textBoxSetToolParameter1 = new System.Windows.Forms.TextBox();
            this.buttonGetToolParameters = new System.Windows.Forms.Button();
            this.buttonGetTemperature = new System.Windows.Forms.Button();
            this.buttonGetStandbyState = new System.Windows.Forms.Button();
            this.buttonGetShutterState = new System.Windows.Forms.Button();
            this.buttonGetPulseMode = new System.Windows.Forms.Button();
            this.buttonGetPower = new System.Windows.Forms.Button();
            this.comboBoxSetTemperature = new System.Windows.Forms.ComboBox();
            this.tabControlFunction.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tableLayoutPanelPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tableLayoutPanelPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControlFunction
            // 
            this.tabControlFunction.Controls.Add(this.tabPage1);
            this.tabControlFunction.Controls.Add(this.tabPage2);
            this.tabControlFunction.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlFunction.Location = new System.Drawing.Point(0, 0);
            this.tabControlFunction.Name = "tabControlFunction";
            this.tabControlFunction.SelectedIndex = 0;
            this.tabControlFunction.Size = new System.Drawing.Size(858, 484);
            this.tabControlFunction.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.tableLayoutPanelPage1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(850, 458);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanelPage1
            // 
            this.tableLayoutPanelPage1.BackColor = System.Drawing.Color.Silver;
            this.tableLayoutPanelPage1.ColumnCount = 8;
            this.tableLayoutPanelPage1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 17.9718F));
            this.tableLayoutPanelPage1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.95169F));
            this.tableLayoutPanelPage1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.6100609F));
            this.tableLayoutPanelPage1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 17.9718F));
            this.tableLayoutPanelPage1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 17.9718F));
            this.tableLayoutPanelPage1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 4.770476F));
            this.tableLayoutPanelPage1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 6.80068F));
            this.tableLayoutPanelPage1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.95169F));
            this.tableLayoutPanelPage1.Controls.Add(this.comboBoxGetOperatingModeType, 0, 14);
            this.tableLayoutPanelPage1.Controls.Add(this.buttonSetCurrent, 7, 0);
            this.tableLayoutPanelPage1.Controls.Add(this.buttonSetFirstPulseLevel, 7, 1);
            this.tableLayoutPanelPage1.Controls.Add(this.buttonSetFirstPulseRamp, 7, 2);
            this.tableLayoutPanelPage1.Controls.Add(this.buttonSetFirstPulseSuppression, 7, 3);
            this.tableLayoutPanelPage1.Controls.Add(this.buttonSetFrequency, 7, 4);
            this.tableLayoutPanelPage1.Controls.Add(this.buttonSetGateState, 7, 5);
            this.tableLayoutPanelPage1.Controls.Add(this.buttonSetLaserPointerState, 7, 6);
            this.tableLayoutPanelPage1.Controls.Add(this.buttonSetOperatingMode, 7, 14);
            this.tableLayoutPanelPage1.Controls.Add(this.comboBoxSetCurrentVerify, 6, 0);
            this.tableLayoutPanelPage1.Controls.Add(this.comboBoxSetFirstPulseLevelVerify, 6, 1);
            this.tableLayoutPanelPage1.Controls.Add(this.comboBoxSetFirstPulseRampVerify, 6, 2);
            this.tableLayoutPanelPage1.Controls.Add(this.comboBoxSetFirstPulseSuppressionVerify, 6, 3);
            this.tableLayoutPanelPage1.Controls.Add(this.comboBoxSetFrequencyVerify, 6, 4);
            this.tableLayoutPanelPage1.Controls.Add(this.comboBoxSetGateStateVerify, 6, 5);
            this.tableLayoutPanelPage1.Controls.Add(this.comboBoxSetLaserPointerStateVerify, 6, 6);
            this.tableLayoutPanelPage1.Controls.Add(this.comboBoxSetOperatingModeVerify, 6, 14);
            this.tableLayoutPanelPage1.Controls.Add(this.labelSetCurrent, 5, 0);
            this.tableLayoutPanelPage1.Controls.Add(this.labelSetFirstPulseLevel, 5, 1);
            this.tableLayoutPanelPage1.Controls.Add(this.labelSetFirstPulseRamp, 5, 2);
            this.tableLayoutPanelPage1.Controls.Add(this.labelSetFirstPulseSuppression, 5, 3);
            this.tableLayoutPanelPage1.Controls.Add(this.labelSetFrequency, 5, 4);
            this.tableLayoutPanelPage1.Controls.Add(this.textBoxSetCurrent, 4, 0);
            this.tableLayoutPanelPage1.Controls.Add(this.textBoxSetFirstPulseLevel, 4, 1);
            this.tableLayoutPanelPage1.Controls.Add(this.textBoxSetFirstPulseRamp, 4, 2);
            this.tableLayoutPanelPage1.Controls.Add(this.textBoxSetFirstPulseSuppression, 4, 3);
            this.tableLayoutPanelPage1.Controls.Add(this.textBoxSetFrequency, 4, 4);
            this.tableLayoutPanelPage1.Controls.Add(this.labelSetGateState, 3, 5);
            this.tableLayoutPanelPage1.Controls.Add(this.comboBoxSetGateState, 4, 5);
            this.tableLayoutPanelPage1.Controls.Add(this.labelSetLaserPointerState, 3, 6);
            this.tableLayoutPanelPage1.Controls.Add(this.comboBoxSetLaserPointerState, 4, 6);
            this.tableLayoutPanelPage1.Controls.Add(this.comboBoxSetOperatingMode, 4, 14);
            this.tableLayoutPanelPage1.Controls.Add(this.labelSetOperatingMode, 2, 14);
            this.tableLayoutPanelPage1.Controls.Add(this.comboBoxSetOperatingModeType, 3, 14);
            this.tableLayoutPanelPage1.Controls.Add(this.buttonGetCurrent, 1, 0);
            this.tableLayoutPanelPage1.Controls.Add(this.buttonGetFirstPulseLevel, 1, 1);
            this.tableLayoutPanelPage1.Controls.Add(this.buttonGetFirstPulseRamp, 1, 2);
            this.tableLayoutPanelPage1.Controls.Add(this.buttonGetFirstPulseSuppression, 1, 3);
            this.tableLayoutPanelPage1.Controls.Add(this.buttonGetFrequency, 1, 4);
            this.tableLayoutPanelPage1.Controls.Add(this.buttonGetGateState, 1, 5);
            this.tableLayoutPanelPage1.Controls.Add(this.buttonGetLaserPointerState, 1, 6);
            this.tableLayoutPanelPage1.Controls.Add(this.buttonGetLaserType, 1, 7);
            this.tableLayoutPanelPage1.Controls.Add(this.buttonGetMaxCurrent, 1, 8);
            this.tableLayoutPanelPage1.Controls.Add(this.buttonGetMaxFrequency, 1, 9);
            this.tableLayoutPanelPage1.Controls.Add(this.buttonGetMaxPower, 1, 10);
            this.tableLayoutPanelPage1.Controls.Add(this.buttonGetMinCurrent, 1, 11);
            this.tableLayoutPanelPage1.Controls.Add(this.buttonGetMinFrequency, 1, 12);
            this.tableLayoutPanelPage1.Controls.Add(this.buttonGetMinPower, 1, 13);
            this.tableLayoutPanelPage1.Controls.Add(this.buttonGetOperatingMode, 1, 14);
            this.tableLayoutPanelPage1.Controls.Add(this.textBoxSetOperatingMode, 5, 14);
            this.tableLayoutPanelPage1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelPage1.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanelPage1.Name = "tableLayoutPanelPage1";
            this.tableLayoutPanelPage1.RowCount = 16;
            this.tableLayoutPanelPage1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelPage1.Size = new System.Drawing.Size(844, 452);
            this.tableLayoutPanelPage1.TabIndex = 0;
            // 
            // comboBoxGetOperatingModeType
            // 
            this.comboBoxGetOperatingModeType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxGetOperatingModeType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxGetOperatingModeType.FormattingEnabled = true;
            this.comboBoxGetOperatingModeType.Location = new System.Drawing.Point(3, 423);
            this.comboBoxGetOperatingModeType.Name = "comboBoxGetOperatingModeType";
            this.comboBoxGetOperatingModeType.Size = new System.Drawing.Size(145, 21);
            this.comboBoxGetOperatingModeType.TabIndex = 41;
            // 
            // buttonSetCurrent
            // 
            this.buttonSetCurrent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSetCurrent.Location = new System.Drawing.Point(701, 3);
            this.buttonSetCurrent.Name = "buttonSetCurrent";
            this.buttonSetCurrent.Size = new System.Drawing.Size(140, 24);
            this.buttonSetCurrent.TabIndex = 5;
            this.buttonSetCurrent.Text = ".SetCurrent";
            this.buttonSetCurrent.UseVisualStyleBackColor = true;
            this.buttonSetCurrent.Click += new System.EventHandler(this.buttonSetCurrent_Click);
            // 
            // buttonSetFirstPulseLevel
            // 
            this.buttonSetFirstPulseLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSetFirstPulseLevel.Location = new System.Drawing.Point(701, 33);
            this.buttonSetFirstPulseLevel.Name = "buttonSetFirstPulseLevel";
            this.buttonSetFirstPulseLevel.Size = new System.Drawing.Size(140, 24);
            this.buttonSetFirstPulseLevel.TabIndex = 10;
            this.buttonSetFirstPulseLevel.Text = ".SetFirstPulseLevel";
            this.buttonSetFirstPulseLevel.UseVisualStyleBackColor = true;
            this.buttonSetFirstPulseLevel.Click += new System.EventHandler(this.buttonSetFirstPulseLevel_Click);
            // 
            // buttonSetFirstPulseRamp
            // 
            this.buttonSetFirstPulseRamp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSetFirstPulseRamp.Location = new System.Drawing.Point(701, 63);
            this.buttonSetFirstPulseRamp.Name = "buttonSetFirstPulseRamp";
            this.buttonSetFirstPulseRamp.Size = new System.Drawing.Size(140, 24);
            this.buttonSetFirstPulseRamp.TabIndex = 15;
            this.buttonSetFirstPulseRamp.Text = ".SetFirstPulseRamp";
            this.buttonSetFirstPulseRamp.UseVisualStyleBackColor = true;
            this.buttonSetFirstPulseRamp.Click += new System.EventHandler(this.buttonSetFirstPulseRamp_Click);
            // 
            // buttonSetFirstPulseSuppression
            // 
            this.buttonSetFirstPulseSuppression.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSetFirstPulseSuppression.Location = new System.Drawing.Point(701, 93);
            this.buttonSetFirstPulseSuppression.Name = "buttonSetFirstPulseSuppression";
            this.buttonSetFirstPulseSuppression.Size = new System.Drawing.Size(140, 24);
            this.buttonSetFirstPulseSuppression.TabIndex = 20;
            this.buttonSetFirstPulseSuppression.Text = ".SetFirstPulseSuppression";
            this.buttonSetFirstPulseSuppression.UseVisualStyleBackColor = true;
            this.buttonSetFirstPulseSuppression.Click += new System.EventHandler(this.buttonSetFirstPulseSuppression_Click);
            // 
            // buttonSetFrequency
            // 
            this.buttonSetFrequency.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSetFrequency.Location = new System.Drawing.Point(701, 123);
            this.buttonSetFrequency.Name = "buttonSetFrequency";
            this.buttonSetFrequency.Size = new System.Drawing.Size(140, 24);
            this.buttonSetFrequency.TabIndex = 25;
            this.buttonSetFrequency.Text = ".SetFrequency";
            this.buttonSetFrequency.UseVisualStyleBackColor = true;
            this.buttonSetFrequency.Click += new System.EventHandler(this.buttonSetFrequency_Click);
            // 
            // buttonSetGateState
            // 
            this.buttonSetGateState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSetGateState.Location = new System.Drawing.Point(701, 153);
            this.buttonSetGateState.Name = "buttonSetGateState";
            this.buttonSetGateState.Size = new System.Drawing.Size(140, 24);
            this.buttonSetGateState.TabIndex = 29;
            this.buttonSetGateState.Text = ".SetGateState";
            this.buttonSetGateState.UseVisualStyleBackColor = true;
            this.buttonSetGateState.Click += new System.EventHandler(this.buttonSetGateState_Click);
            // 
            // buttonSetLaserPointerState
            // 
            this.buttonSetLaserPointerState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSetLaserPointerState.Location = new System.Drawing.Point(701, 183);
            this.buttonSetLaserPointerState.Name = "buttonSetLaserPointerState";
            this.buttonSetLaserPointerState.Size = new System.Drawing.Size(140, 24);
            this.buttonSetLaserPointerState.TabIndex = 33;
            this.buttonSetLaserPointerState.Text = ".SetLaserPointerState";
            this.buttonSetLaserPointerState.UseVisualStyleBackColor = true;
            this.buttonSetLaserPointerState.Click += new System.EventHandler(this.buttonSetLaserPointerState_Click);
            // 
            // buttonSetOperatingMode
            // 
            this.buttonSetOperatingMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSetOperatingMode.Location = new System.Drawing.Point(701, 423);
            this.buttonSetOperatingMode.Name = "buttonSetOperatingMode";
            this.buttonSetOperatingMode.Size = new System.Drawing.Size(140, 24);
            this.buttonSetOperatingMode.TabIndex = 46;
            this.buttonSetOperatingMode.Text = ".SetOperatingMode";
            this.buttonSetOperatingMode.UseVisualStyleBackColor = true;
            this.buttonSetOperatingMode.Click += new System.EventHandler(this.buttonSetOperatingMode_Click);
            // 
            // comboBoxSetCurrentVerify
            // 
            this.comboBoxSetCurrentVerify.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxSetCurrentVerify.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSetCurrentVerify.FormattingEnabled = true;
            this.comboBoxSetCurrentVerify.Location = new System.Drawing.Point(644, 3);
            this.comboBoxSetCurrentVerify.Name = "comboBoxSetCurrentVerify";
            this.comboBoxSetCurrentVerify.Size = new System.Drawing.Size(51, 21);
            this.comboBoxSetCurrentVerify.TabIndex = 4;
            // 
            // comboBoxSetFirstPulseLevelVerify
            // 
            this.comboBoxSetFirstPulseLevelVerify.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxSetFirstPulseLevelVerify.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSetFirstPulseLevelVerify.FormattingEnabled = true;
            this.comboBoxSetFirstPulseLevelVerify.Location = new System.Drawing.Point(644, 33);
            this.comboBoxSetFirstPulseLevelVerify.Name = "comboBoxSetFirstPulseLevelVerify";
            this.comboBoxSetFirstPulseLevelVerify.Size = new System.Drawing.Size(51, 21);
            this.comboBoxSetFirstPulseLevelVerify.TabIndex = 9;
            // 
            // comboBoxSetFirstPulseRampVerify
            // 
            this.comboBoxSetFirstPulseRampVerify.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxSetFirstPulseRampVerify.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSetFirstPulseRampVerify.FormattingEnabled = true;
            this.comboBoxSetFirstPulseRampVerify.Location = new System.Drawing.Point(644, 63);
            this.comboBoxSetFirstPulseRampVerify.Name = "comboBoxSetFirstPulseRampVerify";
            this.comboBoxSetFirstPulseRampVerify.Size = new System.Drawing.Size(51, 21);
            this.comboBoxSetFirstPulseRampVerify.TabIndex = 14;
            // 
            // comboBoxSetFirstPulseSuppressionVerify
            // 
            this.comboBoxSetFirstPulseSuppressionVerify.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxSetFirstPulseSuppressionVerify.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSetFirstPulseSuppressionVerify.FormattingEnabled = true;
            this.comboBoxSetFirstPulseSuppressionVerify.Location = new System.Drawing.Point(644, 93);
            this.comboBoxSetFirstPulseSuppressionVerify.Name = "comboBoxSetFirstPulseSuppressionVerify";
            this.comboBoxSetFirstPulseSuppressionVerify.Size = new System.Drawing.Size(51, 21);
            this.comboBoxSetFirstPulseSuppressionVerify.TabIndex = 19;
            // 
            // comboBoxSetFrequencyVerify
            // 
            this.comboBoxSetFrequencyVerify.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxSetFrequencyVerify.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSetFrequencyVerify.FormattingEnabled = true;
            this.comboBoxSetFrequencyVerify.Location = new System.Drawing.Point(644, 123);
            this.comboBoxSetFrequencyVerify.Name = "comboBoxSetFrequencyVerify";
            this.comboBoxSetFrequencyVerify.Size = new System.Drawing.Size(51, 21);
            this.comboBoxSetFrequencyVerify.TabIndex = 24;
            // 
            // comboBoxSetGateStateVerify
            // 
            this.comboBoxSetGateStateVerify.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxSetGateStateVerify.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSetGateStateVerify.FormattingEnabled = true;
            this.comboBoxSetGateStateVerify.Location = new System.Drawing.Point(644, 153);
            this.comboBoxSetGateStateVerify.Name = "comboBoxSetGateStateVerify";
            this.comboBoxSetGateStateVerify.Size = new System.Drawing.Size(51, 21);
            this.comboBoxSetGateStateVerify.TabIndex = 28;
            // 
            // comboBoxSetLaserPointerStateVerify
            // 
            this.comboBoxSetLaserPointerStateVerify.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxSetLaserPointerStateVerify.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSetLaserPointerStateVerify.FormattingEnabled = true;
            this.comboBoxSetLaserPointerStateVerify.Location = new System.Drawing.Point(644, 183);
            this.comboBoxSetLaserPointerStateVerify.Name = "comboBoxSetLaserPointerStateVerify";
            this.comboBoxSetLaserPointerStateVerify.Size = new System.Drawing.Size(51, 21);
            this.comboBoxSetLaserPointerStateVerify.TabIndex = 32;
            // 
            // comboBoxSetOperatingModeVerify
            // 
            this.comboBoxSetOperatingModeVerify.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxSetOperatingModeVerify.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSetOperatingModeVerify.FormattingEnabled = true;
            this.comboBoxSetOperatingModeVerify.Location = new System.Drawing.Point(644, 423);
            this.comboBoxSetOperatingModeVerify.Name = "comboBoxSetOperatingModeVerify";
            this.comboBoxSetOperatingModeVerify.Size = new System.Drawing.Size(51, 21);
            this.comboBoxSetOperatingModeVerify.TabIndex = 45;
            // 
            // labelSetCurrent
            // 
            this.labelSetCurrent.AutoSize = true;
            this.labelSetCurrent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelSetCurrent.Location = new System.Drawing.Point(604, 0);
            this.labelSetCurrent.Name = "labelSetCurrent";
            this.labelSetCurrent.Size = new System.Drawing.Size(34, 30);
            this.labelSetCurrent.TabIndex = 3;
            this.labelSetCurrent.Text = "[A]";
            this.labelSetCurrent.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelSetFirstPulseLevel
            // 
            this.labelSetFirstPulseLevel.AutoSize = true;
            this.labelSetFirstPulseLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelSetFirstPulseLevel.Location = new System.Drawing.Point(604, 30);
            this.labelSetFirstPulseLevel.Name = "labelSetFirstPulseLevel";
            this.labelSetFirstPulseLevel.Size = new System.Drawing.Size(34, 30);
            this.labelSetFirstPulseLevel.TabIndex = 8;
            this.labelSetFirstPulseLevel.Text = "[%]";
            this.labelSetFirstPulseLevel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelSetFirstPulseRamp
            // 
            this.labelSetFirstPulseRamp.AutoSize = true;
            this.labelSetFirstPulseRamp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelSetFirstPulseRamp.Location = new System.Drawing.Point(604, 60);
            this.labelSetFirstPulseRamp.Name = "labelSetFirstPulseRamp";
            this.labelSetFirstPulseRamp.Size = new System.Drawing.Size(34, 30);
            this.labelSetFirstPulseRamp.TabIndex = 13;
            this.labelSetFirstPulseRamp.Text = "[%]";
            this.labelSetFirstPulseRamp.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelSetFirstPulseSuppression
            // 
            this.labelSetFirstPulseSuppression.AutoSize = true;
            this.labelSetFirstPulseSuppression.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelSetFirstPulseSuppression.Location = new System.Drawing.Point(604, 90);
            this.labelSetFirstPulseSuppression.Name = "labelSetFirstPulseSuppression";
            this.labelSetFirstPulseSuppression.Size = new System.Drawing.Size(34, 30);
            this.labelSetFirstPulseSuppression.TabIndex = 18;
            this.labelSetFirstPulseSuppression.Text = "[us]";
            this.labelSetFirstPulseSuppression.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelSetFrequency
            // 
            this.labelSetFrequency.AutoSize = true;
            this.labelSetFrequency.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelSetFrequency.Location = new System.Drawing.Point(604, 120);
            this.labelSetFrequency.Name = "labelSetFrequency";
            this.labelSetFrequency.Size = new System.Drawing.Size(34, 30);
            this.labelSetFrequency.TabIndex = 23;
            this.labelSetFrequency.Text = "[Hz]";
            this.labelSetFrequency.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // textBoxSetCurrent
            // 
            this.textBoxSetCurrent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxSetCurrent.Location = new System.Drawing.Point(453, 3);
            this.textBoxSetCurrent.Name = "textBoxSetCurrent";
            this.textBoxSetCurrent.Size = new System.Drawing.Size(145, 20);
            this.textBoxSetCurrent.TabIndex = 2;
            this.textBoxSetCurrent.Text = "0";
            this.textBoxSetCurrent.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxSetFirstPulseLevel
            // 
            this.textBoxSetFirstPulseLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxSetFirstPulseLevel.Location = new System.Drawing.Point(453, 33);
            this.textBoxSetFirstPulseLevel.Name = "textBoxSetFirstPulseLevel";
            this.textBoxSetFirstPulseLevel.Size = new System.Drawing.Size(145, 20);
            this.textBoxSetFirstPulseLevel.TabIndex = 7;
            this.textBoxSetFirstPulseLevel.Text = "0";
            this.textBoxSetFirstPulseLevel.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxSetFirstPulseRamp
            // 
            this.textBoxSetFirstPulseRamp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxSetFirstPulseRamp.Location = new System.Drawing.Point(453, 63);
            this.textBoxSetFirstPulseRamp.Name = "textBoxSetFirstPulseRamp";
            this.textBoxSetFirstPulseRamp.Size = new System.Drawing.Size(145, 20);
            this.textBoxSetFirstPulseRamp.TabIndex = 12;
            this.textBoxSetFirstPulseRamp.Text = "0";
            this.textBoxSetFirstPulseRamp.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxSetFirstPulseSuppression
            // 
            this.textBoxSetFirstPulseSuppression.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxSetFirstPulseSuppression.Location = new System.Drawing.Point(453, 93);
            this.textBoxSetFirstPulseSuppression.Name = "textBoxSetFirstPulseSuppression";
            this.textBoxSetFirstPulseSuppression.Size = new System.Drawing.Size(145, 20);
            this.textBoxSetFirstPulseSuppression.TabIndex = 17;
            this.textBoxSetFirstPulseSuppression.Text = "0";
            this.textBoxSetFirstPulseSuppression.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxSetFrequency
            // 
            this.textBoxSetFrequency.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxSetFrequency.Location = new System.Drawing.Point(453, 123);
            this.textBoxSetFrequency.Name = "textBoxSetFrequency";
            this.textBoxSetFrequency.Size = new System.Drawing.Size(145, 20);
            this.textBoxSetFrequency.TabIndex = 22;
            this.textBoxSetFrequency.Text = "0";
            this.textBoxSetFrequency.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // labelSetGateState
            // 
            this.labelSetGateState.AutoSize = true;
            this.labelSetGateState.Location = new System.Drawing.Point(302, 150);
            this.labelSetGateState.Name = "labelSetGateState";
            this.labelSetGateState.Size = new System.Drawing.Size(0, 13);
            this.labelSetGateState.TabIndex = 41;
            // 
            // comboBoxSetGateState
            // 
            this.comboBoxSetGateState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxSetGateState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSetGateState.FormattingEnabled = true;
            this.comboBoxSetGateState.Location = new System.Drawing.Point(453, 153);
            this.comboBoxSetGateState.Name = "comboBoxSetGateState";
            this.comboBoxSetGateState.Size = new System.Drawing.Size(145, 21);
            this.comboBoxSetGateState.TabIndex = 27;
            // 
            // labelSetLaserPointerState
            // 
            this.labelSetLaserPointerState.AutoSize = true;
            this.labelSetLaserPointerState.Location = new System.Drawing.Point(302, 180);
            this.labelSetLaserPointerState.Name = "labelSetLaserPointerState";
            this.labelSetLaserPointerState.Size = new System.Drawing.Size(0, 13);
            this.labelSetLaserPointerState.TabIndex = 42;
            // 
            // comboBoxSetLaserPointerState
            // 
            this.comboBoxSetLaserPointerState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxSetLaserPointerState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSetLaserPointerState.FormattingEnabled = true;
            this.comboBoxSetLaserPointerState.Location = new System.Drawing.Point(453, 183);
            this.comboBoxSetLaserPointerState.Name = "comboBoxSetLaserPointerState";
            this.comboBoxSetLaserPointerState.Size = new System.Drawing.Size(145, 21);
            this.comboBoxSetLaserPointerState.TabIndex = 31;
            // 
            // comboBoxSetOperatingMode
            // 
            this.comboBoxSetOperatingMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxSetOperatingMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSetOperatingMode.FormattingEnabled = true;
            this.comboBoxSetOperatingMode.Location = new System.Drawing.Point(453, 423);
            this.comboBoxSetOperatingMode.Name = "comboBoxSetOperatingMode";
            this.comboBoxSetOperatingMode.Size = new System.Drawing.Size(145, 21);
            this.comboBoxSetOperatingMode.TabIndex = 44;
            // 
            // labelSetOperatingMode
            // 
            this.labelSetOperatingMode.AutoSize = true;
            this.labelSetOperatingMode.Location = new System.Drawing.Point(297, 420);
            this.labelSetOperatingMode.Name = "labelSetOperatingMode";
            this.labelSetOperatingMode.Size = new System.Drawing.Size(0, 13);
            this.labelSetOperatingMode.TabIndex = 43;
            // 
            // comboBoxSetOperatingModeType
            // 
            this.comboBoxSetOperatingModeType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxSetOperatingModeType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSetOperatingModeType.FormattingEnabled = true;
            this.comboBoxSetOperatingModeType.Location = new System.Drawing.Point(302, 423);
            this.comboBoxSetOperatingModeType.Name = "comboBoxSetOperatingModeType";
            this.comboBoxSetOperatingModeType.Size = new System.Drawing.Size(145, 21);
            this.comboBoxSetOperatingModeType.TabIndex = 43;
            // 
            // buttonGetCurrent
            // 
            this.buttonGetCurrent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonGetCurrent.Location = new System.Drawing.Point(154, 3);
            this.buttonGetCurrent.Name = "buttonGetCurrent";
            this.buttonGetCurrent.Size = new System.Drawing.Size(137, 24);
            this.buttonGetCurrent.TabIndex = 1;
            this.buttonGetCurrent.Text = ".GetCurrent";
            this.buttonGetCurrent.UseVisualStyleBackColor = true;
            this.buttonGetCurrent.Click += new System.EventHandler(this.buttonGetCurrent_Click);
            // 
            // buttonGetFirstPulseLevel
            // 
            this.buttonGetFirstPulseLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonGetFirstPulseLevel.Location = new System.Drawing.Point(154, 33);
            this.buttonGetFirstPulseLevel.Name = "buttonGetFirstPulseLevel";
            this.buttonGetFirstPulseLevel.Size = new System.Drawing.Size(137, 24);
            this.buttonGetFirstPulseLevel.TabIndex = 6;
            this.buttonGetFirstPulseLevel.Text = ".GetFirstPulseLevel";
            this.buttonGetFirstPulseLevel.UseVisualStyleBackColor = true;
            this.buttonGetFirstPulseLevel.Click += new System.EventHandler(this.buttonGetFirstPulseLevel_Click);
            // 
            // buttonGetFirstPulseRamp
            // 
            this.buttonGetFirstPulseRamp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonGetFirstPulseRamp.Location = new System.Drawing.Point(154, 63);
            this.buttonGetFirstPulseRamp.Name = "buttonGetFirstPulseRamp";
            this.buttonGetFirstPulseRamp.Size = new System.Drawing.Size(137, 24);
            this.buttonGetFirstPulseRamp.TabIndex = 11;
            this.buttonGetFirstPulseRamp.Text = ".GetFirstPulseRamp";
            this.buttonGetFirstPulseRamp.UseVisualStyleBackColor = true;
            this.buttonGetFirstPulseRamp.Click += new System.EventHandler(this.buttonGetFirstPulseRamp_Click);
            // 
            // buttonGetFirstPulseSuppression
            // 
            this.buttonGetFirstPulseSuppression.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonGetFirstPulseSuppression.Location = new System.Drawing.Point(154, 93);
            this.buttonGetFirstPulseSuppression.Name = "buttonGetFirstPulseSuppression";
            this.buttonGetFirstPulseSuppression.Size = new System.Drawing.Size(137, 24);
            this.buttonGetFirstPulseSuppression.TabIndex = 16;
            this.buttonGetFirstPulseSuppression.Text = ".GetFirstPulseSuppression";
            this.buttonGetFirstPulseSuppression.UseVisualStyleBackColor = true;
            this.buttonGetFirstPulseSuppression.Click += new System.EventHandler(this.buttonGetFirstPulseSuppression_Click);
            // 
            // buttonGetFrequency
            // 
            this.buttonGetFrequency.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonGetFrequency.Location = new System.Drawing.Point(154, 123);
            this.buttonGetFrequency.Name = "buttonGetFrequency";
            this.buttonGetFrequency.Size = new System.Drawing.Size(137, 24);
            this.buttonGetFrequency.TabIndex = 21;
            this.buttonGetFrequency.Text = ".GetFrequency";
            this.buttonGetFrequency.UseVisualStyleBackColor = true;
            this.buttonGetFrequency.Click += new System.EventHandler(this.buttonGetFrequency_Click);
            // 
            // buttonGetGateState
            // 
            this.buttonGetGateState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonGetGateState.Location = new System.Drawing.Point(154, 153);
            this.buttonGetGateState.Name = "buttonGetGateState";
            this.buttonGetGateState.Size = new System.Drawing.Size(137, 24);
            this.buttonGetGateState.TabIndex = 26;
            this.buttonGetGateState.Text = ".GetGateState";
            this.buttonGetGateState.UseVisualStyleBackColor = true;
            this.buttonGetGateState.Click += new System.EventHandler(this.buttonGetGateState_Click);
            // 
            // buttonGetLaserPointerState
            // 
            this.buttonGetLaserPointerState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonGetLaserPointerState.Location = new System.Drawing.Point(154, 183);
            this.buttonGetLaserPointerState.Name = "buttonGetLaserPointerState";
            this.buttonGetLaserPointerState.Size = new System.Drawing.Size(137, 24);
            this.buttonGetLaserPointerState.TabIndex = 30;
            this.buttonGetLaserPointerState.Text = ".GetLaserPointerState";
            this.buttonGetLaserPointerState.UseVisualStyleBackColor = true;
            this.buttonGetLaserPointerState.Click += new System.EventHandler(this.buttonGetLaserPointerState_Click);
            // 
            // buttonGetLaserType
            // 
            this.buttonGetLaserType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonGetLaserType.Location = new System.Drawing.Point(154, 213);
            this.buttonGetLaserType.Name = "buttonGetLaserType";
            this.buttonGetLaserType.Size = new System.Drawing.Size(137, 24);
            this.buttonGetLaserType.TabIndex = 34;
            this.buttonGetLaserType.Text = ".GetLaserType";
            this.buttonGetLaserType.UseVisualStyleBackColor = true;
            this.buttonGetLaserType.Click += new System.EventHandler(this.buttonGetLaserType_Click);
            // 
            // buttonGetMaxCurrent
            // 
            this.buttonGetMaxCurrent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonGetMaxCurrent.Location = new System.Drawing.Point(154, 243);
            this.buttonGetMaxCurrent.Name = "buttonGetMaxCurrent";
            this.buttonGetMaxCurrent.Size = new System.Drawing.Size(137, 24);
            this.buttonGetMaxCurrent.TabIndex = 35;
            this.buttonGetMaxCurrent.Text = ".GetMaxCurrent";
            this.buttonGetMaxCurrent.UseVisualStyleBackColor = true;
            this.buttonGetMaxCurrent.Click += new System.EventHandler(this.buttonGetMaxCurrent_Click);
            // 
            // buttonGetMaxFrequency
            // 
            this.buttonGetMaxFrequency.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonGetMaxFrequency.Location = new System.Drawing.Point(154, 273);
            this.buttonGetMaxFrequency.Name = "buttonGetMaxFrequency";
            this.buttonGetMaxFrequency.Size = new System.Drawing.Size(137, 24);
            this.buttonGetMaxFrequency.TabIndex = 36;
            this.buttonGetMaxFrequency.Text = ".GetMaxFrequency";
            this.buttonGetMaxFrequency.UseVisualStyleBackColor = true;
            this.buttonGetMaxFrequency.Click += new System.EventHandler(this.buttonGetMaxFrequency_Click);
            // 
            // buttonGetMaxPower
            // 
            this.buttonGetMaxPower.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonGetMaxPower.Location = new System.Drawing.Point(154, 303);
            this.buttonGetMaxPower.Name = "buttonGetMaxPower";
            this.buttonGetMaxPower.Size = new System.Drawing.Size(137, 24);
            this.buttonGetMaxPower.TabIndex = 37;
            this.buttonGetMaxPower.Text = ".GetMaxPower";
            this.buttonGetMaxPower.UseVisualStyleBackColor = true;
            this.buttonGetMaxPower.Click += new System.EventHandler(this.buttonGetMaxPower_Click);
            // 
            // buttonGetMinCurrent
            // 
            this.buttonGetMinCurrent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonGetMinCurrent.Location = new System.Drawing.Point(154, 333);
            this.buttonGetMinCurrent.Name = "buttonGetMinCurrent";
            this.buttonGetMinCurrent.Size = new System.Drawing.Size(137, 24);
            this.buttonGetMinCurrent.TabIndex = 38;
            this.buttonGetMinCurrent.Text = ".GetMinCurrent";
            this.buttonGetMinCurrent.UseVisualStyleBackColor = true;
            this.buttonGetMinCurrent.Click += new System.EventHandler(this.buttonGetMinCurrent_Click);
            // 
            // buttonGetMinFrequency
            // 
            this.buttonGetMinFrequency.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonGetMinFrequency.Location = new System.Drawing.Point(154, 363);
            this.buttonGetMinFrequency.Name = "buttonGetMinFrequency";
            this.buttonGetMinFrequency.Size = new System.Drawing.Size(137, 24);
            this.buttonGetMinFrequency.TabIndex = 39;
            this.buttonGetMinFrequency.Text = ".GetMinFrequency";
            this.buttonGetMinFrequency.UseVisualStyleBackColor = true;
            this.buttonGetMinFrequency.Click += new System.EventHandler(this.buttonGetMinFrequency_Click);
            // 
            // buttonGetMinPower
            // 
            this.buttonGetMinPower.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonGetMinPower.Location = new System.Drawing.Point(154, 393);
            this.buttonGetMinPower.Name = "buttonGetMinPower";
            this.buttonGetMinPower.Size = new System.Drawing.Size(137, 24);
            this.buttonGetMinPower.TabIndex = 40;
            this.buttonGetMinPower.Text = ".GetMinPower";
            this.buttonGetMinPower.UseVisualStyleBackColor = true;
            this.buttonGetMinPower.Click += new System.EventHandler(this.buttonGetMinPower_Click);
            // 
            // buttonGetOperatingMode
            // 
            this.buttonGetOperatingMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonGetOperatingMode.Location = new System.Drawing.Point(154, 423);
            this.buttonGetOperatingMode.Name = "buttonGetOperatingMode";
            this.buttonGetOperatingMode.Size = new System.Drawing.Size(137, 24);
            this.buttonGetOperatingMode.TabIndex = 42;
            this.buttonGetOperatingMode.Text = ".GetOperatingMode";
            this.buttonGetOperatingMode.UseVisualStyleBackColor = true;
            this.buttonGetOperatingMode.Click += new System.EventHandler(this.buttonGetOperatingMode_Click);
            // 
            // textBoxSetOperatingMode
            // 
            this.textBoxSetOperatingMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxSetOperatingMode.Location = new System.Drawing.Point(604, 423);
            this.textBoxSetOperatingMode.Name = "textBoxSetOperatingMode";
            this.textBoxSetOperatingMode.Size = new System.Drawing.Size(34, 20);
            this.textBoxSetOperatingMode.TabIndex = 47;
            this.textBoxSetOperatingMode.Text = "0";
            this.textBoxSetOperatingMode.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.tableLayoutPanelPage2);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(850, 458);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanelPage2
            // 
            this.tableLayoutPanelPage2.BackColor = System.Drawing.Color.Silver;
            this.tableLayoutPanelPage2.ColumnCount = 8;
            this.tableLayoutPanelPage2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 17.9718F));
            this.tableLayoutPanelPage2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.95169F));
            this.tableLayoutPanelPage2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.6100609F));
            this.tableLayoutPanelPage2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 17.9718F));
            this.tableLayoutPanelPage2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 17.9718F));
            this.tableLayoutPanelPage2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 4.770476F));
            this.tableLayoutPanelPage2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 6.80068F));
            this.tableLayoutPanelPage2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.95169F));
            this.tableLayoutPanelPage2.Controls.Add(this.buttonSkipCurrentOperation, 7, 6);
            this.tableLayoutPanelPage2.Controls.Add(this.buttonSetToolParameters, 7, 5);
            this.tableLayoutPanelPage2.Controls.Add(this.buttonSetTemperature, 7, 4);
            this.tableLayoutPanelPage2.Controls.Add(this.buttonSetStandbyState, 7, 3);
            this.tableLayoutPanelPage2.Controls.Add(this.buttonSetShutterState, 7, 2);
            this.tableLayoutPanelPage2.Controls.Add(this.buttonSetPulseMode, 7, 1);
            this.tableLayoutPanelPage2.Controls.Add(this.buttonSetPower, 7, 0);
            this.tableLayoutPanelPage2.Controls.Add(this.comboBoxSetPowerVerify, 6, 0);
            this.tableLayoutPanelPage2.Controls.Add(this.comboBoxSetPulseModeVerify, 6, 1);
            this.tableLayoutPanelPage2.Controls.Add(this.comboBoxSetShutterStateVerify, 6, 2);
            this.tableLayoutPanelPage2.Controls.Add(this.comboBoxSetStandbyStateVerify, 6, 3);
            this.tableLayoutPanelPage2.Controls.Add(this.comboBoxSetTemperatureVerify, 6, 4);
            this.tableLayoutPanelPage2.Controls.Add(this.comboBoxSetToolParametersVerify, 6, 5);
            this.tableLayoutPanelPage2.Controls.Add(this.labelSetTemperature, 5, 4);
            this.tableLayoutPanelPage2.Controls.Add(this.textBoxSetPower, 4, 0);
            this.tableLayoutPanelPage2.Controls.Add(this.comboBoxSetPulseMode, 4, 1);
            this.tableLayoutPanelPage2.Controls.Add(this.comboBoxSetShutterState, 4, 2);
            this.tableLayoutPanelPage2.Controls.Add(this.comboBoxSetStandbyState, 4, 3);
            this.tableLayoutPanelPage2.Controls.Add(this.textBoxSetTemperature, 4, 4);
            this.tableLayoutPanelPage2.Controls.Add(this.textBoxSetToolParameter2, 4, 5);
            this.tableLayoutPanelPage2.Controls.Add(this.labelSetToolParameters, 2, 5);
            this.tableLayoutPanelPage2.Controls.Add(this.textBoxSetToolParameter1, 3, 5);
            this.tableLayoutPanelPage2.Controls.Add(this.buttonGetToolParameters, 1, 5);
            this.tableLayoutPanelPage2.Controls.Add(this.buttonGetTemperature, 1, 4);
            this.tableLayoutPanelPage2.Controls.Add(this.buttonGetStandbyState, 1, 3);
            this.tableLayoutPanelPage2.Controls.Add(this.buttonGetShutterState, 1, 2);
            this.tableLayoutPanelPage2.Controls.Add(this.buttonGetPulseMode, 1, 1);
            this.tableLayoutPanelPage2.Controls.Add(this.buttonGetPower, 1, 0);
            this.tableLayoutPanelPage2.Controls.Add(this.comboBoxSetTemperature, 0, 4);
            this.tableLayoutPanelPage2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelPage2.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanelPage2.Name = "tableLayoutPanelPage2";
            this.tableLayoutPanelPage2.RowCount = 16;
            this.tableLayoutPanelPage2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelPage2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelPage2.Size = new System.Drawing.Size(844, 452);
            this.tableLayoutPanelPage2.TabIndex = 0;
            // 
            // buttonSkipCurrentOperation
            // 
            this.buttonSkipCurrentOperation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSkipCurrentOperation.Location = new System.Drawing.Point(701, 183);
            this.buttonSkipCurrentOperation.Name = "buttonSkipCurrentOperation";
            this.buttonSkipCurrentOperation.Size = new System.Drawing.Size(140, 24);
            this.buttonSkipCurrentOperation.TabIndex = 28;
            this.buttonSkipCurrentOperation.Text = ".SkipCurrentOperation";
            this.buttonSkipCurrentOperation.UseVisualStyleBackColor = true;
            this.buttonSkipCurrentOperation.Click += new System.EventHandler(this.buttonSkipCurrentOperation_Click);
            // 
            // buttonSetToolParameters
            // 
            this.buttonSetToolParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSetToolParameters.Location = new System.Drawing.Point(701, 153);
            this.buttonSetToolParameters.Name = "buttonSetToolParameters";
            this.buttonSetToolParameters.Size = new System.Drawing.Size(140, 24);
            this.buttonSetToolParameters.TabIndex = 27;
            this.buttonSetToolParameters.Text = ".SetToolParameters";
            this.buttonSetToolParameters.UseVisualStyleBackColor = true;
            this.buttonSetToolParameters.Click += new System.EventHandler(this.buttonSetToolParameters_Click);
            // 
            // buttonSetTemperature
            // 
            this.buttonSetTemperature.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSetTemperature.Location = new System.Drawing.Point(701, 123);
            this.buttonSetTemperature.Name = "buttonSetTemperature";
            this.buttonSetTemperature.Size = new System.Drawing.Size(140, 24);
            this.buttonSetTemperature.TabIndex = 22;
            this.buttonSetTemperature.Text = ".SetTemperature";
            this.buttonSetTemperature.UseVisualStyleBackColor = true;
            this.buttonSetTemperature.Click += new System.EventHandler(this.buttonSetTemperature_Click);
            // 
            // buttonSetStandbyState
            // 
            this.buttonSetStandbyState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSetStandbyState.Location = new System.Drawing.Point(701, 93);
            this.buttonSetStandbyState.Name = "buttonSetStandbyState";
            this.buttonSetStandbyState.Size = new System.Drawing.Size(140, 24);
            this.buttonSetStandbyState.TabIndex = 16;
            this.buttonSetStandbyState.Text = ".SetStandbyState";
            this.buttonSetStandbyState.UseVisualStyleBackColor = true;
            this.buttonSetStandbyState.Click += new System.EventHandler(this.buttonSetStandbyState_Click);
            // 
            // buttonSetShutterState
            // 
            this.buttonSetShutterState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSetShutterState.Location = new System.Drawing.Point(701, 63);
            this.buttonSetShutterState.Name = "buttonSetShutterState";
            this.buttonSetShutterState.Size = new System.Drawing.Size(140, 24);
            this.buttonSetShutterState.TabIndex = 12;
            this.buttonSetShutterState.Text = ".SetShutterState";
            this.buttonSetShutterState.UseVisualStyleBackColor = true;
            this.buttonSetShutterState.Click += new System.EventHandler(this.buttonSetShutterState_Click);
            // 
            // buttonSetPulseMode
            // 
            this.buttonSetPulseMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSetPulseMode.Location = new System.Drawing.Point(701, 33);
            this.buttonSetPulseMode.Name = "buttonSetPulseMode";
            this.buttonSetPulseMode.Size = new System.Drawing.Size(140, 24);
            this.buttonSetPulseMode.TabIndex = 8;
            this.buttonSetPulseMode.Text = ".SetPulseMode";
            this.buttonSetPulseMode.UseVisualStyleBackColor = true;
            this.buttonSetPulseMode.Click += new System.EventHandler(this.buttonSetPulseMode_Click);
            // 
            // buttonSetPower
            // 
            this.buttonSetPower.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSetPower.Location = new System.Drawing.Point(701, 3);
            this.buttonSetPower.Name = "buttonSetPower";
            this.buttonSetPower.Size = new System.Drawing.Size(140, 24);
            this.buttonSetPower.TabIndex = 4;
            this.buttonSetPower.Text = ".SetPower";
            this.buttonSetPower.UseVisualStyleBackColor = true;
            this.buttonSetPower.Click += new System.EventHandler(this.buttonSetPower_Click);
            // 
            // comboBoxSetPowerVerify
            // 
            this.comboBoxSetPowerVerify.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxSetPowerVerify.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSetPowerVerify.FormattingEnabled = true;
            this.comboBoxSetPowerVerify.Location = new System.Drawing.Point(644, 3);
            this.comboBoxSetPowerVerify.Name = "comboBoxSetPowerVerify";
            this.comboBoxSetPowerVerify.Size = new System.Drawing.Size(51, 21);
            this.comboBoxSetPowerVerify.TabIndex = 3;
            // 
            // comboBoxSetPulseModeVerify
            // 
            this.comboBoxSetPulseModeVerify.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxSetPulseModeVerify.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSetPulseModeVerify.FormattingEnabled = true;
            this.comboBoxSetPulseModeVerify.Location = new System.Drawing.Point(644, 33);
            this.comboBoxSetPulseModeVerify.Name = "comboBoxSetPulseModeVerify";
            this.comboBoxSetPulseModeVerify.Size = new System.Drawing.Size(51, 21);
            this.comboBoxSetPulseModeVerify.TabIndex = 7;
            // 
            // comboBoxSetShutterStateVerify
            // 
            this.comboBoxSetShutterStateVerify.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxSetShutterStateVerify.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSetShutterStateVerify.FormattingEnabled = true;
            this.comboBoxSetShutterStateVerify.Location = new System.Drawing.Point(644, 63);
            this.comboBoxSetShutterStateVerify.Name = "comboBoxSetShutterStateVerify";
            this.comboBoxSetShutterStateVerify.Size = new System.Drawing.Size(51, 21);
            this.comboBoxSetShutterStateVerify.TabIndex = 11;
            // 
            // comboBoxSetStandbyStateVerify
            // 
            this.comboBoxSetStandbyStateVerify.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxSetStandbyStateVerify.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSetStandbyStateVerify.FormattingEnabled = true;
            this.comboBoxSetStandbyStateVerify.Location = new System.Drawing.Point(644, 93);
            this.comboBoxSetStandbyStateVerify.Name = "comboBoxSetStandbyStateVerify";
            this.comboBoxSetStandbyStateVerify.Size = new System.Drawing.Size(51, 21);
            this.comboBoxSetStandbyStateVerify.TabIndex = 15;
            // 
            // comboBoxSetTemperatureVerify
            // 
            this.comboBoxSetTemperatureVerify.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxSetTemperatureVerify.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSetTemperatureVerify.FormattingEnabled = true;
            this.comboBoxSetTemperatureVerify.Location = new System.Drawing.Point(644, 123);
            this.comboBoxSetTemperatureVerify.Name = "comboBoxSetTemperatureVerify";
            this.comboBoxSetTemperatureVerify.Size = new System.Drawing.Size(51, 21);
            this.comboBoxSetTemperatureVerify.TabIndex = 21;
            // 
            // comboBoxSetToolParametersVerify
            // 
            this.comboBoxSetToolParametersVerify.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxSetToolParametersVerify.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSetToolParametersVerify.FormattingEnabled = true;
            this.comboBoxSetToolParametersVerify.Location = new System.Drawing.Point(644, 153);
            this.comboBoxSetToolParametersVerify.Name = "comboBoxSetToolParametersVerify";
            this.comboBoxSetToolParametersVerify.Size = new System.Drawing.Size(51, 21);
            this.comboBoxSetToolParametersVerify.TabIndex = 26;
            // 
            // labelSetTemperature
            // 
            this.labelSetTemperature.AutoSize = true;
            this.labelSetTemperature.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelSetTemperature.Location = new System.Drawing.Point(604, 120);
            this.labelSetTemperature.Name = "labelSetTemperature";
            this.labelSetTemperature.Size = new System.Drawing.Size(34, 30);
            this.labelSetTemperature.TabIndex = 20;
            this.labelSetTemperature.Text = "[°C]";
            this.labelSetTemperature.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // textBoxSetPower
            // 
            this.textBoxSetPower.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxSetPower.Location = new System.Drawing.Point(453, 3);
            this.textBoxSetPower.Name = "textBoxSetPower";
            this.textBoxSetPower.Size = new System.Drawing.Size(145, 20);
            this.textBoxSetPower.TabIndex = 2;
            this.textBoxSetPower.Text = "0";
            this.textBoxSetPower.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // comboBoxSetPulseMode
            // 
            this.comboBoxSetPulseMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxSetPulseMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSetPulseMode.FormattingEnabled = true;
            this.comboBoxSetPulseMode.Location = new System.Drawing.Point(453, 33);
            this.comboBoxSetPulseMode.Name = "comboBoxSetPulseMode";
            this.comboBoxSetPulseMode.Size = new System.Drawing.Size(145, 21);
            this.comboBoxSetPulseMode.TabIndex = 6;
            // 
            // comboBoxSetShutterState
            // 
            this.comboBoxSetShutterState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxSetShutterState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSetShutterState.FormattingEnabled = true;
            this.comboBoxSetShutterState.Location = new System.Drawing.Point(453, 63);
            this.comboBoxSetShutterState.Name = "comboBoxSetShutterState";
            this.comboBoxSetShutterState.Size = new System.Drawing.Size(145, 21);
            this.comboBoxSetShutterState.TabIndex = 10;
            // 
            // comboBoxSetStandbyState
            // 
            this.comboBoxSetStandbyState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxSetStandbyState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSetStandbyState.FormattingEnabled = true;
            this.comboBoxSetStandbyState.Location = new System.Drawing.Point(453, 93);
            this.comboBoxSetStandbyState.Name = "comboBoxSetStandbyState";
            this.comboBoxSetStandbyState.Size = new System.Drawing.Size(145, 21);
            this.comboBoxSetStandbyState.TabIndex = 14;
            // 
            // textBoxSetTemperature
            // 
            this.textBoxSetTemperature.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxSetTemperature.Location = new System.Drawing.Point(453, 123);
            this.textBoxSetTemperature.Name = "textBoxSetTemperature";
            this.textBoxSetTemperature.Size = new System.Drawing.Size(145, 20);
            this.textBoxSetTemperature.TabIndex = 19;
            this.textBoxSetTemperature.Text = "0";
            this.textBoxSetTemperature.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxSetToolParameter2
            // 
            this.textBoxSetToolParameter2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxSetToolParameter2.Location = new System.Drawing.Point(453, 153);
            this.textBoxSetToolParameter2.Name = "textBoxSetToolParameter2";
            this.textBoxSetToolParameter2.Size = new System.Drawing.Size(145, 20);
            this.textBoxSetToolParameter2.TabIndex = 25;
            this.textBoxSetToolParameter2.Text = "0";
            this.textBoxSetToolParameter2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // labelSetToolParameters
            // 
            this.labelSetToolParameters.AutoSize = true;
            this.labelSetToolParameters.Location = new System.Drawing.Point(297, 150);
            this.labelSetToolParameters.Name = "labelSetToolParameters";
            this.labelSetToolParameters.Size = new System.Drawing.Size(0, 13);
            this.labelSetToolParameters.TabIndex = 41;
            // 
            // textBoxSetToolParameter1
            // 
            this.textBoxSetToolParameter1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxSetToolParameter1.Location = new System.Drawing.Point(302, 153);
            this.textBoxSetToolParameter1.Name = "textBoxSetToolParameter1";
            this.textBoxSetToolParameter1.Size = new System.Drawing.Size(145, 20);
            this.textBoxSetToolParameter1.TabIndex = 24;
            this.textBoxSetToolParameter1.Text = "0";
            this.textBoxSetToolParameter1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // buttonGetToolParameters
            // 
            this.buttonGetToolParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonGetToolParameters.Location = new System.Drawing.Point(154, 153);
            this.buttonGetToolParameters.Name = "buttonGetToolParameters";
            this.buttonGetToolParameters.Size = new System.Drawing.Size(137, 24);
            this.buttonGetToolParameters.TabIndex = 23;
            this.buttonGetToolParameters.Text = ".GetToolParameters";
            this.buttonGetToolParameters.UseVisualStyleBackColor = true;
            this.buttonGetToolParameters.Click += new System.EventHandler(this.buttonGetToolParameters_Click);
            // 
            // buttonGetTemperature
            // 
            this.buttonGetTemperature.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonGetTemperature.Location = new System.Drawing.Point(154, 123);
            this.buttonGetTemperature.Name = "buttonGetTemperature";
            this.buttonGetTemperature.Size = new System.Drawing.Size(137, 24);
            this.buttonGetTemperature.TabIndex = 18;
            this.buttonGetTemperature.Text = ".GetTemperature";
            this.buttonGetTemperature.UseVisualStyleBackColor = true;
            this.buttonGetTemperature.Click += new System.EventHandler(this.buttonGetTemperature_Click);
            // 
            // buttonGetStandbyState
            // 
            this.buttonGetStandbyState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonGetStandbyState.Location = new System.Drawing.Point(154, 93);
            this.buttonGetStandbyState.Name = "buttonGetStandbyState";
            this.buttonGetStandbyState.Size = new System.Drawing.Size(137, 24);
            this.buttonGetStandbyState.TabIndex = 13;
            this.buttonGetStandbyState.Text = ".GetStandbyState";
            this.buttonGetStandbyState.UseVisualStyleBackColor = true;
            this.buttonGetStandbyState.Click += new System.EventHandler(this.buttonGetStandbyState_Click);
            // 
            // buttonGetShutterState
            // 
            this.buttonGetShutterState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonGetShutterState.Location = new System.Drawing.Point(154, 63);
            this.buttonGetShutterState.Name = "buttonGetShutterState";
            this.buttonGetShutterState.Size = new System.Drawing.Size(137, 24);
            this.buttonGetShutterState.TabIndex = 9;
            this.buttonGetShutterState.Text = ".GetShutterState";
            this.buttonGetShutterState.UseVisualStyleBackColor = true;
            this.buttonGetShutterState.Click += new System.EventHandler(this.buttonGetShutterState_Click);
            // 
            // buttonGetPulseMode
            // 
            this.buttonGetPulseMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonGetPulseMode.Location = new System.Drawing.Point(154, 33);
            this.buttonGetPulseMode.Name = "buttonGetPulseMode";
            this.buttonGetPulseMode.Size = new System.Drawing.Size(137, 24);
            this.buttonGetPulseMode.TabIndex = 5;
            this.buttonGetPulseMode.Text = ".GetPulseMode";
            this.buttonGetPulseMode.UseVisualStyleBackColor = true;
            this.buttonGetPulseMode.Click += new System.EventHandler(this.buttonGetPulseMode_Click);
            // 
            // buttonGetPower
            // 
            this.buttonGetPower.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonGetPower.Location = new System.Drawing.Point(154, 3);
            this.buttonGetPower.Name = "buttonGetPower";
            this.buttonGetPower.Size = new System.Drawing.Size(137, 24);
            this.buttonGetPower.TabIndex = 1;
            this.buttonGetPower.Text = ".GetPower";
            this.buttonGetPower.UseVisualStyleBackColor = true;
            this.buttonGetPower.Click += new System.EventHandler(this.buttonGetPower_Click);
            // 
            // comboBoxSetTemperature
            // 
            this.comboBoxSetTemperature.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxSetTemperature.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSetTemperature.FormattingEnabled = true;
            this.comboBoxSetTemperature.Location = new System.Drawing.Point(3, 123);
            this.comboBoxSetTemperature.Name = "comboBoxSetTemperature";
            this.comboBoxSetTemperature.Size = new System.Drawing.Size(145, 21);
            this.comboBoxSetTemperature.TabIndex = 17;
            // 
            // ControlLaserTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControlFunction);
            this.Name = "ControlLaserTest";
            this.Size = new System.Drawing.Size(858, 484);
            this.tabControlFunction.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tableLayoutPanelPage1.ResumeLayout(false);
            this.tableLayoutPanelPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tableLayoutPanelPage2.ResumeLayout(false);
            this.tableLayoutPanelPage2.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
