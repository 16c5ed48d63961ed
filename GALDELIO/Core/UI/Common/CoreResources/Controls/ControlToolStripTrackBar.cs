using System;
using System.Windows.Forms;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>Track bar of the kit hosted in a tool strip: range, value and Scroll of the hosted bar.</summary>
    public class ControlToolStripTrackBar : ToolStripControlHost
    {
        public ControlToolStripTrackBar() : base(new CProTrackBar()) { }

        public TrackBar TrackBarControl
        {
            get { return (TrackBar)Control; }
        }

        public int Value
        {
            get { return TrackBarControl.Value; }
            set { TrackBarControl.Value = value; }
        }

        public int Minimum
        {
            get { return TrackBarControl.Minimum; }
        }

        public int Maximum
        {
            get { return TrackBarControl.Maximum; }
        }

        public event EventHandler Scroll;

        public void SetRange(int theMinimum, int theMaximum)
        {
            TrackBarControl.SetRange(theMinimum, theMaximum);
        }

        protected override void OnSubscribeControlEvents(Control theControl)
        {
            base.OnSubscribeControlEvents(theControl);
            ((TrackBar)theControl).Scroll += OnTrackBarScroll;
        }

        protected override void OnUnsubscribeControlEvents(Control theControl)
        {
            base.OnUnsubscribeControlEvents(theControl);
            ((TrackBar)theControl).Scroll -= OnTrackBarScroll;
        }

        private void OnTrackBarScroll(object theSender, EventArgs theArgs)
        {
            if (Scroll != null) Scroll(this, theArgs);
        }
    }
}
