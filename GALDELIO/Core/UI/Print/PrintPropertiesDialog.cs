using System.Drawing.Printing;
using System.Windows.Forms;

namespace GALDELIO.Core.UI.Print
{
    /// <summary>The printer's properties, edited in the system's print dialog on the given settings.</summary>
    internal static class PrintPropertiesDialog
    {
        public static bool ShowDialog(IWin32Window theOwner, PrinterSettings theSettings)
        {
            using (PrintDialog aDialog = new PrintDialog { PrinterSettings = theSettings, UseEXDialog = true })
                return aDialog.ShowDialog(theOwner) == DialogResult.OK;
        }
    }
}
