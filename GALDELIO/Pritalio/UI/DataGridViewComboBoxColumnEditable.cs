using System.Windows.Forms;
using System.ComponentModel;
using GALDELIO.Core.UI.Common.CoreResources.Controls;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// Single click combo box column whose cells can be made editable.
    /// </summary>
    public class DataGridViewComboBoxColumnEditable : CProDataGridViewComboBoxColumn
    {
        /// <summary>
        /// constructor
        /// </summary>
        public DataGridViewComboBoxColumnEditable()
            : base()
        {
            // Every cell of this column is cloned from this template, so the drop-down style set
            // on the column reaches new rows.
            this.CellTemplate = new DataGridViewComboBoxCellEditable();
        }

        /// <summary>
        /// Gets or sets the style of combo box
        /// </summary>
        [DefaultValue(ComboBoxStyle.DropDownList)]
        public ComboBoxStyle DropDownStyle
        {
            // The style lives on the cell template; the cast holds because the constructor always
            // installs a DataGridViewComboBoxCellEditable.
            get { return ((DataGridViewComboBoxCellEditable)CellTemplate).DropDownStyle; }
            set { ((DataGridViewComboBoxCellEditable)CellTemplate).DropDownStyle = value; }
        }

        /// <summary>
        /// Associated control for CProDataGridViewComboBoxColumn overriden to support editable single click combo boxes
        /// </summary>
        public class DataGridViewComboBoxEditable : CProDataGridViewComboBoxColumn.DataGridViewComboBoxSingleClick
        {

            //if the enter key is pressed the cell will no be in edit state and the post will be changed
            protected override bool ProcessCmdKey(ref Message theMessage, Keys theKeyData)
            {
                // Enter ends the edit at once and reports the key as handled, so the grid does not
                // also move to the next row.
                if ((theKeyData & Keys.KeyCode) == Keys.Return)
                {
                    EditingControlDataGridView.EndEdit();
                    return true; //handled
                }
                return base.ProcessCmdKey(ref theMessage, theKeyData);
            }//function

        }//class
        /// <summary>
        /// associated cell editable single click combo box
        /// </summary>
        public class DataGridViewComboBoxCellEditable : CProDataGridViewComboBoxColumn.DataGridViewComboBoxCellSingleClick
        {
            /// <summary>
            /// associated control type
            /// </summary>
            public override System.Type EditType
            {
                get
                {
                    // Return the type of the editing contol that this cell uses.
                    return typeof(DataGridViewComboBoxEditable);
                }//get
            }//prop


            //the styile can be dynamically changed
            private ComboBoxStyle myCellStyle;

            /// <summary>
            /// constructor
            /// </summary>
            public DataGridViewComboBoxCellEditable()
                : base()
            {
                // Cells start as a plain list; free text is only allowed once DropDownStyle is set
                // to DropDown.
                myCellStyle = ComboBoxStyle.DropDownList;
            }

            /// <summary>
            /// clones this cell
            /// </summary>
            /// <returns>the cloned cell</returns>
            public override object Clone()
            {
                // standard function
                object newCell = base.Clone();

                // copy the dynamically added member
                DataGridViewComboBoxCellEditable asComboBox = newCell as DataGridViewComboBoxCellEditable;
                if (asComboBox != null)
                {
                    // base.Clone does not know this field, so without this copy each row cloned
                    // from the template would fall back to DropDownList.
                    asComboBox.myCellStyle = myCellStyle;
                }
                return newCell;
            }

            /// <summary>
            /// Override
            /// </summary>
            /// <param name="rowIndex"></param>
            /// <param name="initialFormattedValue"></param>
            /// <param name="dataGridViewCellStyle"></param>
            public override void InitializeEditingControl(int rowIndex, object initialFormattedValue,
                System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle)
            {
                // Let the DataGridViewSingleClickComboBoxColumn.InitializeEditingControl method initialize the control
                base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
                // The base may leave no editing control, in which case there is nothing to
                // configure.
                if (base.DataGridView.EditingControl == null)
                    return;

                System.Windows.Forms.DataGridViewComboBoxEditingControl ecmb = (System.Windows.Forms.DataGridViewComboBoxEditingControl)
                    base.DataGridView.EditingControl;

                //disable autocomplete
                if (AutoCompleteMode.None != ecmb.AutoCompleteMode)
                    ecmb.AutoCompleteMode = AutoCompleteMode.None;

                // The editing control is shared between cells, so its style is set on every
                // initialization from this cell's value.
                ecmb.DropDownStyle = myCellStyle;

                //attach the text changed event
                if (myCellStyle == ComboBoxStyle.DropDown)
                {
                    // Only editable cells listen for typing, so that the first keystroke marks the
                    // cell dirty and the typed value gets committed.
                    ecmb.MaxDropDownItems = 50;
                    ecmb.TextChanged += new System.EventHandler(onTextChanged);
                }
            }

            /// <summary>
            /// Override
            /// </summary>
            public override void DetachEditingControl()
            {
                // detach event
                System.Windows.Forms.DataGridViewComboBoxEditingControl ecmb = (System.Windows.Forms.DataGridViewComboBoxEditingControl)
                    base.DataGridView.EditingControl;
                if (ecmb != null)
                    ecmb.TextChanged -= new System.EventHandler(onTextChanged);

                // The handler is removed before the base detaches, while EditingControl is still
                // reachable.
                base.DetachEditingControl();
            }


            /// <summary>
            /// Gets or sets the style of combo box
            /// </summary>
            public ComboBoxStyle DropDownStyle
            {
                get { return myCellStyle; }
                set { myCellStyle = value; }
            }

            private void onTextChanged(object sender, System.EventArgs e)
            {
                if (sender is System.Windows.Forms.DataGridViewComboBoxEditingControl)
                {
                    System.Windows.Forms.DataGridViewComboBoxEditingControl cmb = sender as System.Windows.Forms.DataGridViewComboBoxEditingControl;
                    // The first text change flags the cell dirty and then unsubscribes, so later
                    // keystrokes do not raise the notification again.
                    DataGridView.NotifyCurrentCellDirty(true);
                    cmb.TextChanged -= new System.EventHandler(onTextChanged);
                }
            }
        }
    }
}
