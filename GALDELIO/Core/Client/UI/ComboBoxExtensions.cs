using System.Windows.Forms;

namespace GALDELIO.Core.Client.UI
{
    /// <summary>
    /// Reads what a test page's combo box has selected.
    /// </summary>
    internal static class ComboBoxExtensions
    {
        public static object GetSelection(this ComboBox theComboBox)
        {
            return theComboBox.SelectedItem;
        }
    }
}
