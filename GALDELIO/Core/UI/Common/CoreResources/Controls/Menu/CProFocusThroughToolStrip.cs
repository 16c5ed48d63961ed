using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls.Menu
{
    /// <summary>Tool strip of the kit that takes a click even when its form is not active.</summary>
    public class CProFocusThroughToolStrip : ToolStrip
    {
        public CProFocusThroughToolStrip() { }

        public CProFocusThroughToolStrip(System.Drawing.Size theSize) { Size = theSize; }

        public string LocKey { get; set; }
        private const int WM_MOUSEACTIVATE = 0x21;

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_MOUSEACTIVATE && m.Result == (IntPtr)2) m.Result = (IntPtr)1;
        }
    }
}
