/*
 * Orders grid rows by the number in their second cell, for sorting pad sizes. A blank or non-text
 * cell counts as zero, and the comparison is on the parsed numbers, not on the text.
 */
namespace GALDELIO.Pritalio.UI
{
    using System.Windows.Forms;
    using System.Collections;
    using System.Collections.Generic;
    using GALDELIO.Core.Data;
    using GALDELIO.Core.Device;
    using GALDELIO.Core.UI.Common;
    using GALDELIO.Core.Utility;
    using GALDELIO.Pritalio.UI.Properties;
    using GALDELIO.Pritalio.Machines;
    using GALDELIO.Core.ToolLibrary;

    public partial class FormDispensing : OperationView
    {
        #region Sorter

        private class PadSizeComparer : IComparer
        {
            #region IComparer Members

            public int Compare(object x, object y)
            {
                // Both arguments must be DataGridViewRow instances, or these casts throw.
                var rowX = (DataGridViewRow)x;
                var rowY = (DataGridViewRow)y;

                int ret = 0;
                // The `as` cast gives null when a cell holds a non-string value, so that row is
                // treated like an empty one.
                string valueX = rowX.Cells[1].Value as string;
                string valueY = rowY.Cells[1].Value as string;

                double padSize = 0.0;
                if (string.IsNullOrEmpty(valueX))
                {
                    padSize = 0.0;
                }
                else
                {
                    NumberProvider.StringToDouble(valueX, out padSize);
                }

                double padSizeCompare = 0.0;
                if (string.IsNullOrEmpty(valueY))
                {
                    padSizeCompare = 0.0;
                }
                else
                {
                    NumberProvider.StringToDouble(valueY, out padSizeCompare);
                }

                // Numeric comparison puts "2.5" before "10" (2.5 < 10 gives -1), where comparing
                // the text would put "10" first.
                if (padSize > padSizeCompare)
                {
                    ret = 1;
                }
                else if (padSize < padSizeCompare)
                {
                    ret = -1;
                }

                // Equal values return 0, so an empty cell and "0" count as the same size.
                return ret;
            }

            #endregion
        }

        #endregion
    }
}
