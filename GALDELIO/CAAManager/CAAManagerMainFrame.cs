using System.Windows.Forms;

namespace GALDELIO.CAAManager
{
    /// <summary>
    /// The main window of the CAA manager; here only what its views call.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CAAManagerMainFrame : Form
    {
        /// <summary>Fits the column to its header and its texts.</summary>
        internal static void resizeListViewColumn(ColumnHeader theColumn)
        {
            theColumn.Width = -2;
        }
    }
}
