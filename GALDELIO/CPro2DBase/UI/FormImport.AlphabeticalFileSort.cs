/*
 * Orders DataGridView rows for a sort, first by the integer in the first cell and then by the text
 * in the fourth cell. Any exception during the comparison makes the two rows count as equal.
 */
namespace GALDELIO.CPro2DBase.UI {
    using System;
    using System.Collections;
    using System.Windows.Forms;
    using GALDELIO.Core.Client;
    using GALDELIO.Core.IContracts;
    using GALDELIO.Core.OCC.Common;
    using GALDELIO.Core.UI;
    using GALDELIO.Core.UI.Common;
    using CPro2DBase_CoreResources = GALDELIO.Core.UI.Common.CoreResources;
    using GALDELIO.Core.UI.Common.CoreResources.Controls;
    using GALDELIO.Core.UI.Common.CoreResources.Forms;
    using GALDELIO.Core.Utility;
    using GALDELIO.Core.ToolLibrary;
    using GALDELIO.CPro2DBase.OCC.Algo;
    public partial class FormImport : GALDELIO.Core.UI.Common.OperationView {
        public partial class AlphabeticalFileSort : IComparer {
            int IComparer.Compare(object x, object y) {
                DataGridViewRow dataGridViewRowX, dataGridViewRowY;
                int k;
                string texDirOfRowX, texDirOfRowY;
                int ret;

                // Anything that is not a grid row compares as equal to everything.
                if (!(x is DataGridViewRow)) return 0;
                if (!(y is DataGridViewRow)) return 0;

                dataGridViewRowX = x as DataGridViewRow;
                dataGridViewRowY = y as DataGridViewRow;

                try {
                    // Check Id
                    k = (int)dataGridViewRowX.Cells[0].Value;

                    int l;
                    l = (int)dataGridViewRowY.Cells[0].Value;

                    
                    // For example, ids 2 and 5 give a negative result without reading the text
                    // cells; only equal ids fall through to the text comparison.
                    if (k != l) {
                        ret = k.CompareTo(l);
                    }
                    else {
                        texDirOfRowX = dataGridViewRowX.Cells[3].Value as string;
                        texDirOfRowY = dataGridViewRowY.Cells[3].Value as string;
                        // This is a culture-sensitive string comparison; when only the Y text is
                        // null, X sorts after Y.
                        ret = texDirOfRowX.CompareTo(texDirOfRowY);
                    }
                }
                catch (Exception)
                {
                    // A first cell that is empty or not an int, or a null X text, lands here.
                    ret = 0;
                }

                return ret;
            }
        }
    }
}
