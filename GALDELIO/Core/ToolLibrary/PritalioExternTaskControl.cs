using System;
using System.Windows.Forms;

namespace GALDELIO.Core.ToolLibrary
{
    /// <summary>
    /// Editable task grid with an Apply button that asks for the edited task to be saved.
    /// </summary>
    internal class PritalioExternTaskControl : GeneralTaskControl
    {
        public event EventHandler<EventArgs> ApplyClicked;

        public PritalioExternTaskControl(string[] theProperties) : base(theProperties)
        {
            Button aApply = new Button();
            aApply.Text = "Apply";
            aApply.Dock = DockStyle.Bottom;
            aApply.Click += delegate { if (ApplyClicked != null) ApplyClicked(this, EventArgs.Empty); };
            Controls.Add(aApply);
        }
    }
}
