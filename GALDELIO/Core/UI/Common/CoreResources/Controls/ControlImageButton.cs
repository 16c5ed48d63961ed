using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>Option button of a wizard section with an image and an info text.</summary>
    public class ControlImageButton : CheckBox
    {
        public ControlImageButton(string theText, Image theImage, string theInfoText)
        {
            Text = theText + Environment.NewLine + theInfoText;
            Image = theImage;
            Appearance = Appearance.Button;
            TextImageRelation = TextImageRelation.ImageBeforeText;
            theInfoFont = Font;
        }

        public Font theInfoFont { get; set; }
        public int ButtonHandle { get; set; }
        public event EventHandler<GuiEventArgs> ControlValueChanged;

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            ControlValueChanged?.Invoke(this, new GuiEventArgs(ButtonHandle, Checked, 0));
        }
    }
}
