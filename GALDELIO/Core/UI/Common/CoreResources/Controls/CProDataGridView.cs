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

        /// <summary>
        /// Combo box cell whose chosen entry is parsed by the grid's CellParsing, where its owner maps the entry's text to the
        /// listed entry; Mono's grid commits an edit without raising it, so the cell raises it (the layer view's mode and
        /// technology cells, and the kit's combo box cells). Mono's grid also commits an edit in which no entry of the list
        /// was chosen (its list opened and closed, or the cell's value not among its entries), which .NET's grid leaves
        /// uncommitted: the cell keeps its value, as where the chosen entry is already its value (Mono's grid commits the edit
        /// again when the rows are sorted while its value is taken). The value type it parses to is its column's, as in
        /// .NET's grid (Mono's combo box cell answers string where the column's is set).
        /// </summary>
        public class ParsedComboBoxCell : DataGridViewComboBoxCell
        {
            public override object ParseFormattedValue(object theFormattedValue, DataGridViewCellStyle theStyle,
                System.ComponentModel.TypeConverter theFormattedConverter, System.ComponentModel.TypeConverter theValueConverter)
            {
                ComboBox aBox = DataGridView.EditingControl as ComboBox;
                if (aBox != null && aBox.DropDownStyle == ComboBoxStyle.DropDownList && (aBox.SelectedIndex < 0 || Equals(aBox.SelectedItem, Value)))
                    return Value;
                DataGridViewCellParsingEventArgs anArgs = new DataGridViewCellParsingEventArgs(RowIndex, ColumnIndex, theFormattedValue, OwningColumn.ValueType ?? ValueType, theStyle);
                ((CProDataGridView)DataGridView).OnCellParsing(anArgs);
                return anArgs.ParsingApplied ? anArgs.Value : base.ParseFormattedValue(theFormattedValue, theStyle, theFormattedConverter, theValueConverter);
            }
        }

        /// <summary>Sorts the rows; the current cell stays current on its row's new place, as in .NET's grid (Mono's drops it,
        /// also while an edit of it is being committed, which then ends on no cell).</summary>
        public override void Sort(System.Collections.IComparer theComparer)
        {
            DataGridViewCell aCell = CurrentCell;
            base.Sort(theComparer);
            if (CurrentCell == null && aCell != null && aCell.RowIndex >= 0)
                CurrentCell = aCell;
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
