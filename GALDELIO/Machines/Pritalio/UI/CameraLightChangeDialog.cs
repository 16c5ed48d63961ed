/*
 * Lets the operator set a camera light value either with a slider or with a numeric box, keeping
 * the two controls in step and announcing the change. The slider holds the value times 100 as an
 * integer, while the box holds it with three decimals. Two flags mark which control is being set
 * from code, so mirroring one control into the other does not loop. A timer delays ValueChanged to
 * a later tick rather than raising it directly in a control's handler.
 */
using System;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common.CoreResources.Forms;

namespace GALDELIO.Machines.Pritalio.UI
{
    public partial class CameraLightChangeDialog : FormBase
    {
        #region Delegates for Thread safe access

        delegate void setDoubleValueDelegate(double theValue);

        #endregion  

        /// <summary>
        /// Both flags stay raised while InitializeComponent sets up the controls, so events raised
        /// during setup neither mirror values nor start the timer.
        /// </summary>
        public CameraLightChangeDialog()
        {
            m_IsNumericEditing = true;
            m_IsTrackBarEditing = true;
            InitializeComponent();
            m_IsTrackBarEditing = false;
            m_IsNumericEditing = false;
        }

        /// <summary>
        /// Used only when the timer field is null. It creates a disabled 100 ms timer wired to the
        /// same tick handler as the designer's timer.
        /// </summary>
        private void createTimer()
        {
            timerLightValueChanged = new Timer(components);
            timerLightValueChanged.Enabled = false;
            timerLightValueChanged.Interval = 100; //ms
            timerLightValueChanged.Tick += new EventHandler(ValueChangedTimer_Tick);
        }

        /// <summary>
        /// Disabling the timer first means each start of the timer yields a single ValueChanged.
        /// </summary>
        private void ValueChangedTimer_Tick(object sender, EventArgs e)
        {
            timerLightValueChanged.Enabled = false;
            if(ValueChanged != null)
            {
                ValueChanged(this, new EventArgs());
            }
        }

        public event EventHandler<EventArgs> ValueChanged;

        private void fireValueChanged()
        {
            if(timerLightValueChanged == null)
            {
                createTimer();
            }

            timerLightValueChanged.Enabled = true;
        }

        /// <summary>
        /// Setting this from code updates both controls and raises no ValueChanged, because the
        /// flags block both change handlers.
        /// </summary>
        public double LightValue
        {
            get { return (double)numericUpDownValue.Value; }
            set
            {
                m_IsTrackBarEditing = true;
                m_IsNumericEditing = true;
                setTrackBarValue(value);
                // setTrackBarValue clears this flag on exit, so it is raised again to keep the
                // box's handler from copying the value back into the slider.
                m_IsTrackBarEditing = true;
                setNumericUpDownValue(value);
                m_IsTrackBarEditing = false;
                m_IsNumericEditing = false;
            }
        }

        private void setNumericUpDownValue(double theValue)
        {
            if (numericUpDownValue.InvokeRequired)
            {
                setDoubleValueDelegate lEx = new setDoubleValueDelegate(setNumericUpDownValue);
                numericUpDownValue.Invoke(lEx, new object[] { theValue });
                return;
            }

            m_IsNumericEditing = true;
            numericUpDownValue.Value = (decimal)theValue;
            m_IsNumericEditing = false;
        }

        private void setTrackBarValue(double theValue)
        {
            if (trackBarValue.InvokeRequired)
            {
                setDoubleValueDelegate lEx = new setDoubleValueDelegate(setTrackBarValue);
                trackBarValue.Invoke(lEx, new object[] { theValue });
                return;
            }

            m_IsTrackBarEditing = true;
            // The value is scaled by 100 and truncated, so 12.345 becomes 1234, which SliderValue
            // reads back as 12.34. The slider's 0 to 10000 range covers light values from 0 to
            // 100.
            trackBarValue.Value = (int)(100d * theValue);
            m_IsTrackBarEditing = false;
        }

        public double SliderValue
        {
            get { return 0.01 * trackBarValue.Value; }
        }

        public double NumericUpDownValue
        {
            get { return (double)numericUpDownValue.Value; }
        }


        /// <summary>
        /// A change the operator makes in the box is copied into the slider and starts the timer,
        /// unless the slider is currently being set from code.
        /// </summary>
        private void numericUpDownValue_ValueChanged(object sender, EventArgs e)
        {
            if (!m_IsTrackBarEditing)
            {
                setTrackBarValue(NumericUpDownValue);
                fireValueChanged();
            }
        }

        private void trackBarValue_ValueChanged(object sender, EventArgs e)
        {
            if (!m_IsNumericEditing)
            {
                setNumericUpDownValue(SliderValue);
                fireValueChanged();
            }
        }
    }
}
