using System.Windows.Forms;

namespace GALDELIO.Core.UI.Common.CoreResources.Forms
{
    /// <summary>Dialog of the kit that asks to choose one text of a list.</summary>
    public class CProComboBoxDialog : CProDialogBox
    {
        private readonly ComboBox myComboBox = new ComboBox { Dock = DockStyle.Bottom, DropDownStyle = ComboBoxStyle.DropDownList };

        public CProComboBoxDialog()
        {
            myBaseMainPanel.Controls.Add(myComboBox);
            myComboBox.BringToFront();
        }

        public string[] ComboBoxTextList
        {
            set
            {
                myComboBox.Items.Clear();
                myComboBox.Items.AddRange(value);
            }
        }

        public string ComboBoxSelected { get { return (string)myComboBox.SelectedItem; } set { myComboBox.SelectedItem = value; } }
        public int ComboBoxSelectedIndex { get { return myComboBox.SelectedIndex; } set { myComboBox.SelectedIndex = value; } }
        public ComboBoxStyle ComboBoxStyle { get { return myComboBox.DropDownStyle; } set { myComboBox.DropDownStyle = value; } }
    }
}
