using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>Line of the kit drawn across its width (or height when vertical).</summary>
    public class CProLineControl : Control
    {
        /// <summary>The forms lay the line over their background (a transparent back colour).</summary>
        public CProLineControl() { SetStyle(ControlStyles.SupportsTransparentBackColor, true); }

        public StyleTheme VisualTheme { get; set; }
        public StyleTheme Style { get { return VisualTheme; } set { VisualTheme = value; } }
        public Color ShadowColor { get; set; }
        public Orientation Orientation { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Pen aPen = new Pen(ForeColor))
            {
                if (Orientation == Orientation.Horizontal) e.Graphics.DrawLine(aPen, 0, Height / 2, Width, Height / 2);
                else e.Graphics.DrawLine(aPen, Width / 2, 0, Width / 2, Height);
            }
        }
    }
}
