using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>Combo box column of the kit's grid: header translation key.</summary>
    public class CProDataGridViewComboBoxColumn : DataGridViewComboBoxColumn
    {
        public string LocKey { get; set; }

        /// <summary>Cell of this column (its chosen entry parsed by the grid's CellParsing).</summary>
        public class CProDataGridViewComboBoxCell : CProDataGridView.ParsedComboBoxCell
        {
            /// <summary>Style of the combo box that edits this cell.</summary>
            public ComboBoxStyle DropDownStyle { get; set; } = ComboBoxStyle.DropDownList;

            /// <summary>Items that are listed but cannot be chosen; null: all can be chosen.</summary>
            public IList<object> DisabledItems { get; set; }

            public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
            {
                base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
                ComboBox aBox = DataGridView.EditingControl as ComboBox;
                if (aBox != null)
                    aBox.DropDownStyle = DropDownStyle;
            }

            public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, System.ComponentModel.TypeConverter formattedValueTypeConverter, System.ComponentModel.TypeConverter valueTypeConverter)
            {
                object aValue = base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
                return (DisabledItems != null && DisabledItems.Contains(aValue)) ? Value : aValue;
            }

            public override object Clone()
            {
                CProDataGridViewComboBoxCell aCell = (CProDataGridViewComboBoxCell)base.Clone();
                aCell.DropDownStyle = DropDownStyle;
                aCell.DisabledItems = DisabledItems;
                return aCell;
            }
        }

        /// <summary>The column's cells are the kit's combo box cells.</summary>
        public CProDataGridViewComboBoxColumn()
        {
            CellTemplate = new CProDataGridViewComboBoxCell();
        }

        #region Single-click cells (the editable combo box columns derive from them)

        /// <summary>Editing control of the single-click cells: its list opens as soon as the edit starts.</summary>
        public class DataGridViewComboBoxSingleClick : DataGridViewComboBoxEditingControl
        {
            public override void PrepareEditingControlForEdit(bool selectAll)
            {
                base.PrepareEditingControlForEdit(selectAll);
                DroppedDown = true;
            }
        }

        /// <summary>Combo box cell that starts editing on the first click.</summary>
        public class DataGridViewComboBoxCellSingleClick : DataGridViewComboBoxCell
        {
            public override Type EditType { get { return typeof(DataGridViewComboBoxSingleClick); } }

            protected override void OnClick(DataGridViewCellEventArgs e)
            {
                base.OnClick(e);
                if (DataGridView != null && !DataGridView.IsCurrentCellInEditMode)
                    DataGridView.BeginEdit(false);
            }
        }

        #endregion
    }
}
