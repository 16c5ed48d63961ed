using System.Windows.Forms;
using GALDELIO.Core.UI.Common.CoreResources.Forms;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>Dialog of the kit that asks to choose one text of a list by spinning through it.</summary>
    public class CProSpinBoxDialog : CProDialogBox
    {
        private readonly DomainUpDown mySpinBox = new DomainUpDown { Dock = DockStyle.Bottom, ReadOnly = true };

        public CProSpinBoxDialog()
        {
            myBaseMainPanel.Controls.Add(mySpinBox);
            mySpinBox.BringToFront();
        }

        public string[] SpinBoxTextList
        {
            set
            {
                mySpinBox.Items.Clear();
                mySpinBox.Items.AddRange(value);
            }
        }

        public string SpinBoxSelected { get { return (string)mySpinBox.SelectedItem; } set { mySpinBox.SelectedItem = value; } }
    }
}
