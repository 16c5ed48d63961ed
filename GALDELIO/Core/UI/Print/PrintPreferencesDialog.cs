using System.Windows.Forms;

namespace GALDELIO.Core.UI.Print
{
    /// <summary>Finding a printer, in the system's print dialog; true when the user confirmed one.</summary>
    internal static class PrintPreferencesDialog
    {
        public static bool ShowDialog(IWin32Window theOwner)
        {
            using (PrintDialog aDialog = new PrintDialog { UseEXDialog = true })
                return aDialog.ShowDialog(theOwner) == DialogResult.OK;
        }
    }
}
