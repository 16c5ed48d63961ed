/*
 * Forwards each button click on this laser test control to outside code that has subscribed to it,
 * and does nothing for a button that has no subscriber. The get handlers only pass the click on.
 * Most set handlers first copy the matching text box into an m_ field and then raise the handler,
 * so a subscriber reads the requested value from that field instead of from the control. Some
 * handlers are exposed as public events through explicit add and remove accessors that combine
 * delegates into the private fields the click handlers invoke.
 */
using System;
using GALDELIO.Core.Client;

namespace GALDELIO.Core.Client.UI
{
    public partial class ControlLaserTest : ControlClient
    {
        /// <summary>
        /// Like every get handler here, this passes the original sender and EventArgs straight
        /// through, so subscribers see the button as the sender; the null check keeps a click with
        /// no subscriber from throwing a NullReferenceException.
        /// </summary>
        private void buttonGetCurrent_Click(object sender, EventArgs e)
        {
            if (this.bk != null)
                this.bk(sender, e);
        }

        private void buttonSetCurrent_Click(object sender, EventArgs e)
        {
            // The copy into the field sits inside the null check, so with no subscriber the field
            // keeps its previous value rather than the text now in the box.
            if (this.bl != null)
            {
                // The text is stored as typed, with no parsing or trimming (entering " 12.5"
                // stores " 12.5"), so any conversion or range check is left to the subscriber,
                // which must read the field during the call because the next set click overwrites
                // it.
                m_Current = this.textBoxSetCurrent.Text;

                this.bl(sender, e);
            }
        }

        private void buttonGetFirstPulseLevel_Click(object sender, EventArgs e)
        {
            if (this.bm != null)
                this.bm(sender, e);
        }

        private void buttonSetFirstPulseLevel_Click(object sender, EventArgs e)
        {
            if (this.bn != null)
            {
                // Same pattern as the current setter: the text box value is copied before the
                // handler runs so the handler sees this click's input.
                m_FirstPulseLevel = this.textBoxSetFirstPulseLevel.Text;

                this.bn(sender, e);
            }
        }

        private void buttonGetFirstPulseRamp_Click(object sender, EventArgs e)
        {
            if (this.bo != null)
                this.bo(sender, e);
        }

        private void buttonSetFirstPulseRamp_Click(object sender, EventArgs e)
        {
            if (this.bp != null)
            {
                // Copied before invoking, just like the other setters.
                m_FirstPulseRamp = this.textBoxSetFirstPulseRamp.Text;

                this.bp(sender, e);
            }
        }

        private void buttonGetFirstPulseSuppression_Click(object sender, EventArgs e)
        {
            if (this.bq != null)
                this.bq(sender, e);
        }

        private void buttonSetFirstPulseSuppression_Click(object sender, EventArgs e)
        {
            if (this.br != null)
            {
                // Copied before invoking, just like the other setters.
                m_FirstPulseSuppression = this.textBoxSetFirstPulseSuppression.Text;

                this.br(sender, e);
            }
        }

        private void buttonGetFrequency_Click(object sender, EventArgs e)
        {
            if (this.bs != null)
                this.bs(sender, e);
        }

        private void buttonSetFrequency_Click(object sender, EventArgs e)
        {
            if (this.bt != null)
            {
                // Copied before invoking; the frequency stays a string here.
                m_Frequency = this.textBoxSetFrequency.Text;

                this.bt(sender, e);
            }
        }

        private void buttonGetGateState_Click(object sender, EventArgs e)
        {
            if (this.bu != null)
                this.bu(sender, e);
        }

        /// <summary>
        /// Unlike the value setters, this one copies no text, so a subscriber must work out the
        /// requested state by some other means.
        /// </summary>
        private void buttonSetGateState_Click(object sender, EventArgs e)
        {
            if (this.bv != null)
                this.bv(sender, e);
        }

        private void buttonGetLaserPointerState_Click(object sender, EventArgs e)
        {
            if (this.bw != null)
                this.bw(sender, e);
        }

        private void buttonSetLaserPointerState_Click(object sender, EventArgs e)
        {
            // No text is copied for the pointer state either; the click is only forwarded.
            if (this.bx != null)
                this.bx(sender, e);
        }

        private void buttonGetLaserType_Click(object sender, EventArgs e)
        {
            if (this.bz != null)
                this.bz(sender, e);
        }

        private void buttonGetMaxCurrent_Click(object sender, EventArgs e)
        {
            if (this.ca != null)
                this.ca(sender, e);
        }

        private void buttonGetMaxFrequency_Click(object sender, EventArgs e)
        {
            if (this.cb != null)
                this.cb(sender, e);
        }

        private void buttonGetMaxPower_Click(object sender, EventArgs e)
        {
            if (this.cc != null)
                this.cc(sender, e);
        }

        private void buttonGetMinCurrent_Click(object sender, EventArgs e)
        {
            if (this.cd != null)
                this.cd(sender, e);
        }

        private void buttonGetMinFrequency_Click(object sender, EventArgs e)
        {
            if (this.ce != null)
                this.ce(sender, e);
        }

        private void buttonGetMinPower_Click(object sender, EventArgs e)
        {
            if (this.cf != null)
                this.cf(sender, e);
        }

        private void buttonGetOperatingMode_Click(object sender, EventArgs e)
        {
            if (this.cg != null)
                this.cg(sender, e);
        }

        /// <summary>
        /// The accessors combine delegates into the same field the click handler checks, so adding
        /// a handler is what switches the button from doing nothing to raising the event.
        /// </summary>
        public event EventHandler<EventArgs> OnButtonSetOperatingMode_Click
        {
            add { this.ch += value; }
            // Removing a handler that was never added leaves the field as it was; removing the
            // last one sets it back to null, and the button goes silent again.
            remove { this.ch -= value; }
        }
        private void buttonSetOperatingMode_Click(object sender, EventArgs e)
        {
            if (this.ch != null)
            {
                // The mode identifier is kept as raw text and is set only when a subscriber
                // exists.
                m_OperatingModeID = this.textBoxSetOperatingMode.Text;

                this.ch(sender, e);
            }
        }

        public event EventHandler<EventArgs> OnButtonGetPower_Click
        {
            add { this.ci += value; }
            remove { this.ci -= value; }
        }
        private void buttonGetPower_Click(object sender, EventArgs e)
        {
            if (this.ci != null)
                this.ci(sender, e);
        }

        public event EventHandler<EventArgs> OnButtonSetPower_Click
        {
            add { this.cj += value; }
            remove { this.cj -= value; }
        }
        private void buttonSetPower_Click(object sender, EventArgs e)
        {
            if (this.cj != null)
            {
                // As with the other setters, the power text is copied first so the subscriber
                // reads this click's value.
                m_Power = this.textBoxSetPower.Text;

                this.cj(sender, e);
            }
        }

        public event EventHandler<EventArgs> OnButtonGetPulseMode_Click
        {
            add { this.ck += value; }
            remove { this.ck -= value; }
        }
        private void buttonGetPulseMode_Click(object sender, EventArgs e)
        {
            if (this.ck != null)
                this.ck(sender, e);
        }

        public event EventHandler<EventArgs> OnButtonSetPulseMode_Click
        {
            add { this.cl += value; }
            remove { this.cl -= value; }
        }
        /// <summary>
        /// The pulse mode setter copies no text and only forwards the click.
        /// </summary>
        private void buttonSetPulseMode_Click(object sender, EventArgs e)
        {
            if (this.cl != null)
                this.cl(sender, e);
        }

        public event EventHandler<EventArgs> OnButtonGetShutterState_Click
        {
            add { this.cm += value; }
            remove { this.cm -= value; }
        }
        private void buttonGetShutterState_Click(object sender, EventArgs e)
        {
            if (this.cm != null)
                this.cm(sender, e);
        }

        public event EventHandler<EventArgs> OnButtonSetShutterState_Click
        {
            add { this.cn += value; }
            remove { this.cn -= value; }
        }
        /// <summary>
        /// Shutter state is forwarded without copying any input.
        /// </summary>
        private void buttonSetShutterState_Click(object sender, EventArgs e)
        {
            if (this.cn != null)
                this.cn(sender, e);
        }

        public event EventHandler<EventArgs> OnButtonGetStandbyState_Click
        {
            add { this.co += value; }
            remove { this.co -= value; }
        }
        private void buttonGetStandbyState_Click(object sender, EventArgs e)
        {
            if (this.co != null)
                this.co(sender, e);
        }

        public event EventHandler<EventArgs> OnButtonSetStandbyState_Click
        {
            add { this.cp += value; }
            remove { this.cp -= value; }
        }
        /// <summary>
        /// Standby state is forwarded without copying any input.
        /// </summary>
        private void buttonSetStandbyState_Click(object sender, EventArgs e)
        {
            if (this.cp != null)
                this.cp(sender, e);
        }

        public event EventHandler<EventArgs> OnButtonGetTemperature_Click
        {
            add { this.cq += value; }
            remove { this.cq -= value; }
        }
        private void buttonGetTemperature_Click(object sender, EventArgs e)
        {
            if (this.cq != null)
                this.cq(sender, e);
        }

        public event EventHandler<EventArgs> OnButtonSetTemperature_Click
        {
            add { this.cr += value; }
            remove { this.cr -= value; }
        }
        private void buttonSetTemperature_Click(object sender, EventArgs e)
        {
            if (this.cr != null)
            {
                // Temperature is stored as the typed text before the subscriber is called.
                m_Temperature = this.textBoxSetTemperature.Text;

                this.cr(sender, e);
            }
        }

        public event EventHandler<EventArgs> OnButtonGetToolParameters_Click
        {
            add { this.cs += value; }
            remove { this.cs -= value; }
        }
        private void buttonGetToolParameters_Click(object sender, EventArgs e)
        {
            if (this.cs != null)
                this.cs(sender, e);
        }

        public event EventHandler<EventArgs> OnButtonSetToolParameters_Click
        {
            add { this.ct += value; }
            remove { this.ct -= value; }
        }
        private void buttonSetToolParameters_Click(object sender, EventArgs e)
        {
            // Both parameter fields are written before the single invocation, so the subscriber
            // always gets the pair from the same click.
            if (this.ct != null)
            {
                m_ToolParameter1 = this.textBoxSetToolParameter1.Text;
                // If the second box is empty, the field gets an empty string while the first still
                // holds its own text.
                m_ToolParameter2 = this.textBoxSetToolParameter2.Text;

                this.ct(sender, e);
            }
        }

        public event EventHandler<EventArgs> OnButtonSkipCurrentOperation_Click
        {
            add { this.cu += value; }
            remove { this.cu -= value; }
        }
        /// <summary>
        /// Forwards the click with no input copied.
        /// </summary>
        private void buttonSkipCurrentOperation_Click(object sender, EventArgs e)
        {
            if (this.cu != null)
                this.cu(sender, e);
        }

        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, when disposing is true;
            // on the finalizer path they are left alone because they may already be finalized.
            if ((disposing) && (this.components != null))
                this.components.Dispose();

            // The base call runs on both paths so the control's own resources are released whether
            // or not components existed.
            base.Dispose(disposing);
        }
    }
}
