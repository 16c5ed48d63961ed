/*
 * Lets the user set a camera light value through a track bar and a numeric box that mirror each
 * other, and reports changes through the ValueChanged event. The track bar holds the value times
 * 100 as an integer, while the numeric box holds it with three decimals. Two flags,
 * m_IsTrackBarEditing and m_IsNumericEditing, mark a write in progress so that a change handler
 * neither copies the value back nor raises the event. ValueChanged is raised from a timer tick,
 * not from the handlers directly. Setting LightValue updates both controls without raising
 * ValueChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Pritalio.Machines.Common;

namespace GALDELIO.Pritalio.Machines.UI
{
    /// <summary>
    /// Dialog to adjust the camera light value.
    /// </summary>
    public class CameraLightChangeDialog : GALDELIO.Core.UI.Common.CoreResources.Forms.FormBase
    {
        #region Private member variables

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        private TrackBar trackBarValue;
        private NumericUpDown numericUpDownValue;
        private Timer timerLightValueChanged;
        /// <summary>
        /// When true, the numeric box's change handler does nothing.
        /// </summary>
        private bool m_IsTrackBarEditing = false;
        /// <summary>
        /// When true, the track bar's change handler does nothing.
        /// </summary>
        private bool m_IsNumericEditing = false;

        #endregion // Private member variables

        #region Construction/Destruction
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container's components, including the timer created with it, are released only
            // on explicit disposal.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.trackBarValue = new System.Windows.Forms.TrackBar();
            this.numericUpDownValue = new System.Windows.Forms.NumericUpDown();
            this.timerLightValueChanged = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.trackBarValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownValue)).BeginInit();
            this.SuspendLayout();
            // 
            // trackBarValue
            // 
            this.trackBarValue.LargeChange = 1000;
            this.trackBarValue.Location = new System.Drawing.Point(13, 13);
            this.trackBarValue.Maximum = 10000;
            this.trackBarValue.Name = "trackBarValue";
            this.trackBarValue.Size = new System.Drawing.Size(154, 42);
            this.trackBarValue.SmallChange = 50;
            this.trackBarValue.TabIndex = 0;
            this.trackBarValue.TickFrequency = 2000;
            this.trackBarValue.ValueChanged += new System.EventHandler(this.trackBarValue_ValueChanged);
            // 
            // numericUpDownValue
            // 
            this.numericUpDownValue.DecimalPlaces = 3;
            this.numericUpDownValue.Location = new System.Drawing.Point(186, 25);
            this.numericUpDownValue.Name = "numericUpDownValue";
            this.numericUpDownValue.Size = new System.Drawing.Size(120, 20);
            this.numericUpDownValue.TabIndex = 1;
            this.numericUpDownValue.ValueChanged += new System.EventHandler(this.numericUpDownValue_ValueChanged);
            // 
            // timerLightValueChanged
            // 
            this.timerLightValueChanged.Tick += new System.EventHandler(this.ValueChangedTimer_Tick);
            // 
            // CameraLightChangeDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(318, 67);
            this.Controls.Add(this.numericUpDownValue);
            this.Controls.Add(this.trackBarValue);
            this.Name = "CameraLightChangeDialog";
            this.ShowInTaskbar = false;
            this.LocKey = "UI.CAMERALIGHTCHANGEDIALOG.TITLE";
            ((System.ComponentModel.ISupportInitialize)(this.trackBarValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownValue)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        #endregion // Construction/Destruction

        #region Construction / Exception Section
        /// <summary>
        /// Constructor
        /// </summary>
        public CameraLightChangeDialog()
        {
            // Both flags stay set during InitializeComponent, so change events raised while the
            // controls are built are neither mirrored nor forwarded.
            m_IsNumericEditing = true;
            m_IsTrackBarEditing = true;

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            m_IsTrackBarEditing = false;
            m_IsNumericEditing = false;
            LanguageManager.AddControl(this);
        }
        #endregion // Construction / Exception Section

        #region Construction / Initialization Public Methods
        private void createTimer()
        {
            timerLightValueChanged = new System.Windows.Forms.Timer(this.components);
            timerLightValueChanged.Enabled = false;
            timerLightValueChanged.Interval = 100;
            timerLightValueChanged.Tick += new EventHandler(this.ValueChangedTimer_Tick);
        }
        /// <summary>
        /// The timer turns itself off on the first tick, so several changes made while it was
        /// already running yield one ValueChanged.
        /// </summary>
        private void ValueChangedTimer_Tick(object sender, System.EventArgs e)
        {
            timerLightValueChanged.Enabled = false;
            if (ValueChanged != null)
            {
                ValueChanged(this, new System.EventArgs());
            }
        }

        public event EventHandler<EventArgs> ValueChanged;

        /// <summary>
        /// This starts the timer instead of raising the event at once, so the event follows on a
        /// later tick, on the UI thread.
        /// </summary>
        private void fireValueChanged()
        {
            if (timerLightValueChanged == null)
                createTimer();

            timerLightValueChanged.Enabled = true;
        }

        /// <summary>
        /// Holds the actual value.
        /// </summary>
        /// <value>The light value.</value>
        public double LightValue
        {
            get
            {
                return decimal.ToDouble(this.numericUpDownValue.Value);
            }
            set
            {
                // Both flags are set so that neither change handler mirrors the value or raises
                // ValueChanged, which keeps a programmatic set silent.
                this.m_IsTrackBarEditing = true;
                this.m_IsNumericEditing = true;
                // For example, 12.345 becomes (int)1234.5 = 1234 on the track bar. A value outside
                // 0 to 100 scales beyond the track bar's 0 to 10000 range, and the TrackBar setter
                // throws.
                setTrackBarValue(value);
                setNumericUpDownValue(value);
                this.m_IsTrackBarEditing = false;
                this.m_IsNumericEditing = false;
            }
        }

        private delegate void setDoubleValueDelegate(double theValue);
        private void setNumericUpDownValue(double theValue)
        {
            // Off the UI thread, the method calls itself again through Invoke, which waits until
            // the UI thread has run it.
            if (this.numericUpDownValue.InvokeRequired)
            {
                setDoubleValueDelegate d = new setDoubleValueDelegate(setNumericUpDownValue);
                this.numericUpDownValue.Invoke(d, new object[] { theValue});
            }
            else
            {
                this.m_IsNumericEditing = true;
                this.numericUpDownValue.Value = (decimal)theValue;
                this.m_IsNumericEditing = false;
            }
           
        }

        private void setTrackBarValue(double theValue)
        {
            if (this.trackBarValue.InvokeRequired)
            {
                setDoubleValueDelegate d = new setDoubleValueDelegate(setTrackBarValue);
                this.trackBarValue.Invoke(d, new object[] { theValue });
            }
            else
            {
                // The caller's flag is restored rather than cleared, so a flag set by LightValue
                // stays set.
                bool wasTrackBarEditing = this.m_IsTrackBarEditing;
                this.m_IsTrackBarEditing = true;
                this.trackBarValue.Value = (int)(((double)100.0) * theValue);
                this.m_IsTrackBarEditing = wasTrackBarEditing;
            }
        }

        public double SliderValue
        {
            get
            {
                // This reverses the times-100 scaling, so 1234 gives 12.34.
                return ((double)(0.01)) * this.trackBarValue.Value;
            }
        }

        public double NumericUpDownValue
        {
            get
            {
                return decimal.ToDouble(this.numericUpDownValue.Value);
            }
        }

        #endregion // Construction / Initialization	Public Methods
        #region Construction / Initialization Private Methods
        private void numericUpDownValue_ValueChanged(object sender, System.EventArgs e)
        {
            // Skipped while m_IsTrackBarEditing is set, as in LightValue's setter. Otherwise
            // m_IsNumericEditing is held during the write, so the track bar change it causes is
            // not copied back, and then the event is scheduled.
            if (!m_IsTrackBarEditing)
            {
                m_IsNumericEditing = true;
                setTrackBarValue(this.NumericUpDownValue);
                m_IsNumericEditing = false;
                fireValueChanged();
            }
        }

        private void trackBarValue_ValueChanged(object sender, System.EventArgs e)
        {
            // Skipped when the track bar was written by the numeric handler or by LightValue.
            // Otherwise the slider value, divided by 100, goes to the numeric box and the event is
            // scheduled.
            if (!m_IsNumericEditing)
            {
                setNumericUpDownValue(SliderValue);
                fireValueChanged();
            }
        }
        #endregion // Construction / Initialization Private Methods
    }
}
