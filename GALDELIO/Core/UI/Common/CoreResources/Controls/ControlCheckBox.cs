using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>Option button of a wizard section: a check box with a caption.</summary>
    public class ControlCheckBox : CheckBox
    {
        public ControlCheckBox(string theText)
        {
            Text = theText;
            Appearance = Appearance.Button;
        }

        public int ButtonHandle { get; set; }
        public event EventHandler<GuiEventArgs> ControlValueChanged;

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            ControlValueChanged?.Invoke(this, new GuiEventArgs(ButtonHandle, Checked, 0));
        }
    }
}
