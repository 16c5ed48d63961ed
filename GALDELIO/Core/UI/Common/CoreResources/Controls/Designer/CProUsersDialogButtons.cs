using System;
using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common.CoreResources.Forms;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls.Designer
{
    /// <summary>Checklist of the standard dialog buttons, read and written as a comma-separated list of their names.</summary>
    public class CProUsersDialogButtons : CheckedListBox
    {
        public CProUsersDialogButtons()
        {
            CheckOnClick = true;
            Items.AddRange(new object[] { CProStdButton.OK, CProStdButton.Cancel, CProStdButton.Yes, CProStdButton.No, CProStdButton.Abort, CProStdButton.Retry, CProStdButton.Ignore });
        }

        public string CheckedDialogButtons
        {
            get { return string.Join(", ", CheckedItems.Cast<object>()); }
            set
            {
                string[] aNames = (value ?? string.Empty).Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < Items.Count; i++) SetItemChecked(i, aNames.Contains(Items[i].ToString()));
            }
        }
    }
}
