using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>Grid of the kit.</summary>
    public class CProDataGridView : DataGridView
    {
        /// <summary>Combo box cell whose list is filled once for all rows.</summary>
        public static class EditableFormattedComboBoxCell
        {
            public static void PreparePerformanceCombobox(DataGridViewComboBoxCell theCell)
            {
                if (theCell != null) theCell.DisplayStyleForCurrentCellOnly = true;
            }

            /// <summary>The same, with the style of the combo box that edits the cell.</summary>
            public static void PreparePerformanceCombobox(CProDataGridViewComboBoxColumn.CProDataGridViewComboBoxCell theCell, ComboBoxStyle theStyle)
            {
                PreparePerformanceCombobox(theCell);
                if (theCell != null) theCell.DropDownStyle = theStyle;
            }
        }

        /// <summary>Runs an update of the rows with the layout suspended, then redraws the grid.</summary>
        public void Refresh(Action theUpdate)
        {
            SuspendLayout();
            try
            {
                theUpdate();
            }
            finally
            {
                ResumeLayout();
                Refresh();
            }
        }
    }
}
