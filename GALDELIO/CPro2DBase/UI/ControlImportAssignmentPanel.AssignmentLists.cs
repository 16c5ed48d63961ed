/*
 * Fills and refreshes the combo-box cells of a grid that assigns import files to layers, templates
 * and aperture lists. addAssignment adds one row from a descriptor. It colours unrecognised
 * formats or templates red and falls back to the automatic, none or manual entries. It also grows
 * the shared layer and aperture item lists with values they do not yet offer. updateLayerColumn
 * rebuilds one row's layer cell according to its format. updateTemplateList and updateLayerList
 * push the current myTemplates or myLayers into every row of the matching kind.
 */
namespace GALDELIO.CPro2DBase.UI {
    using GALDELIO.Core.UI.Common.CoreResources.Controls;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// Panel to assign files to CircuitPro layers/apertures.
    /// </summary>
    public partial class ControlImportAssignmentPanel : CProUserControlPanel {
        /// <summary>
        /// Adds one grid row and fills its file, format, layer/template and aperture-list cells
        /// from the descriptor; a null descriptor yields an otherwise empty row.
        /// </summary>
        private void addAssignment(ImportAssignmentDescriptor theData) {
            int lRowIndex = myTable.Rows.Add(new DataGridViewRow());
            DataGridViewRow lRow = myTable.Rows[lRowIndex];

            if(theData == null) {
                // The new row's format cell is still null, so updateLayerColumn gives its layer
                // cell the layers followed by the manual entry.
                updateLayerColumn(lRowIndex);
                return;
            }

            lRow.Cells[CProBaseConstants.IMP_CONFIG_FILE].Value = theData.FilePattern;

            // A format is used only if the format column already offers it; otherwise the row
            // shows automatic, and a non-empty unrecognised format is also drawn in red.
            bool lFormatIsKnown = false;
            if(!string.IsNullOrEmpty(theData.Format)) {
                lFormatIsKnown = myFormatColumn.Items.Contains(theData.Format);
            }

            if(lFormatIsKnown) {
                lRow.Cells[CProBaseConstants.IMP_CONFIG_FORMAT].Value = theData.Format;
            } else {
                lRow.Cells[CProBaseConstants.IMP_CONFIG_FORMAT].Value = AutomaticValue;
                if(!string.IsNullOrEmpty(theData.Format)) {
                    lRow.Cells[CProBaseConstants.IMP_CONFIG_FORMAT].Style.ForeColor = Color.Red;
                }
            }

            // For the aperture-list format, the layer cell holds a template name instead of a
            // layer. A template not found in myTemplates shows none, drawn red when a name was
            // given.
            if(theData.Format == ApertureListValue) {
                bool templateApplyingFileWasFound = false;
                if(!string.IsNullOrEmpty(theData.LayerOrTemplate)) {
                    templateApplyingFileWasFound = myTemplates.Contains(theData.LayerOrTemplate);
                }

                if(templateApplyingFileWasFound) {
                    lRow.Cells[CProBaseConstants.IMP_CONFIG_LAYER].Value = theData.LayerOrTemplate;
                } else {
                    lRow.Cells[CProBaseConstants.IMP_CONFIG_LAYER].Value = NoneValue;
                    if(!string.IsNullOrEmpty(theData.LayerOrTemplate)) {
                        lRow.Cells[CProBaseConstants.IMP_CONFIG_LAYER].Style.ForeColor = Color.Red;
                    }
                }
            } else if(string.IsNullOrEmpty(theData.LayerOrTemplate)) {
                lRow.Cells[CProBaseConstants.IMP_CONFIG_LAYER].Value = ManualValue;
            } else {
                // An unknown layer is inserted first into myLayers and into this cell's items, so
                // the value is a valid choice here. Other rows gain it when their items are
                // rebuilt from myLayers.
                if(myLayers.Contains(theData.LayerOrTemplate) == false) {
                    myLayers.Insert(0, theData.LayerOrTemplate);
                    ((DataGridViewComboBoxCell)lRow.Cells[CProBaseConstants.IMP_CONFIG_LAYER]).Items.Insert(0, theData.LayerOrTemplate);
                }

                lRow.Cells[CProBaseConstants.IMP_CONFIG_LAYER].Value = theData.LayerOrTemplate;
            }

            // Without an aperture list, the cell shows manual and nothing more is set.
            if(string.IsNullOrEmpty(theData.ApertureList)) {
                lRow.Cells[CProBaseConstants.IMP_CONFIG_APERTURE_LIST].Value = ManualValue;
                return;
            }

            // The insert targets the column's shared item list, so the new aperture list becomes
            // selectable in every row.
            if(myApertureColumn.Items.Contains(theData.ApertureList) == false) {
                myApertureColumn.Items.Insert(0, theData.ApertureList);
            }

            lRow.Cells[CProBaseConstants.IMP_CONFIG_APERTURE_LIST].Value = theData.ApertureList;
        }

        /// <summary>
        /// Rebuilds the layer cell's choices from the row's current format: templates plus none for
        /// aperture-list rows, otherwise layers plus manual.
        /// </summary>
        private void updateLayerColumn(int theRowIndex) {
            DataGridViewRow lRow = myTable.Rows[theRowIndex];

            object lFormatValue = lRow.Cells[CProBaseConstants.IMP_CONFIG_FORMAT].Value;

            CProDataGridViewComboBoxColumn.CProDataGridViewComboBoxCell lNewCell = lRow.Cells[CProBaseConstants.IMP_CONFIG_LAYER] as CProDataGridViewComboBoxColumn.CProDataGridViewComboBoxCell;
            // The old value is kept and restored only if the new items still contain it. Switching
            // a row from a layer format to aperture list therefore clears a layer name unless a
            // template has the same name.
            object lOldValue = lNewCell.Value;

            lNewCell.Items.Clear();

            if(lFormatValue != null && lFormatValue.ToString() == ApertureListValue) {
                int lNumberOfTemplates = 0;
                if(myTemplates != null && myTemplates.Count > 0) {
                    lNumberOfTemplates = myTemplates.Count;
                }

                // The array is one longer than the list so none always ends it. With two templates
                // it is [t1, t2, none]; with null or empty myTemplates it is just [none].
                string[] lArray = new string[lNumberOfTemplates + 1];
                if(lNumberOfTemplates > 0) {
                    myTemplates.CopyTo(lArray, 0);
                }
                lArray[lNumberOfTemplates] = NoneValue;

                lNewCell.Items.AddRange(lArray);
                // A fixed drop-down limits aperture-list rows to known templates, while layer rows
                // below use an editable DropDown that also takes typed names.
                lNewCell.DropDownStyle = ComboBoxStyle.DropDownList;
            }
            else {
                int lFormatColumnRowCount = 0;
                if(myLayers != null && myLayers.Count > 0) {
                    lFormatColumnRowCount = myLayers.Count;
                }

                string[] lRowValues = new string[lFormatColumnRowCount + 1];
                if(lFormatColumnRowCount > 0) {
                    myLayers.CopyTo(lRowValues, 0);
                }
                lRowValues[lFormatColumnRowCount] = ManualValue;

                lNewCell.Items.AddRange(lRowValues);
                lNewCell.DropDownStyle = ComboBoxStyle.DropDown;
            }

            if(lOldValue != null && lNewCell.Items.Contains(lOldValue)) {
                lNewCell.Value = lOldValue;
            } else {
                lNewCell.Value = null;
            }
        }

        /// <summary>
        /// Replaces the template choices in every aperture-list row, keeping a row's selection only
        /// if it is none or still in myTemplates; otherwise the cell is left empty.
        /// </summary>
        private void updateTemplateList() {
            int lNumberOfTemplates = 0;
            string[] lArray0;

            if(myTemplates != null && myTemplates.Count > 0) {
                lNumberOfTemplates = myTemplates.Count;
            }

            lArray0 = new string[lNumberOfTemplates + 1];
            if(lNumberOfTemplates > 0) {
                myTemplates.CopyTo(lArray0, 0);
            }
            lArray0[lNumberOfTemplates] = NoneValue;

            foreach(DataGridViewRow lRow in myTable.Rows) {
                object lFormatValue = lRow.Cells[CProBaseConstants.IMP_CONFIG_FORMAT].Value;
                if(lFormatValue == null || lFormatValue.ToString() != ApertureListValue) {
                    continue;
                }

                DataGridViewComboBoxCell lCell = lRow.Cells[CProBaseConstants.IMP_CONFIG_LAYER] as DataGridViewComboBoxCell;
                string lCurrentValue = lCell.Value as string;

                // The value is cleared before the items are swapped, so the cell never holds a
                // value absent from its items while they change.
                lCell.Value = null;
                lCell.Items.Clear();
                lCell.Items.AddRange(lArray0);

                if(lCurrentValue == NoneValue) {
                    lCell.Value = lCurrentValue;
                } else if(lCurrentValue != null && myTemplates.Contains(lCurrentValue)) {
                    lCell.Value = lCurrentValue;
                }
            }
        }

        /// <summary>
        /// Replaces the layer choices in every row not using the aperture-list format, keeping
        /// manual or a layer still in myLayers, and leaving other values empty.
        /// </summary>
        private void updateLayerList() {
            int lFormatColumnRowCount = 0;
            string[] lArray;

            if(myLayers != null && myLayers.Count > 0) {
                lFormatColumnRowCount = myLayers.Count;
            }

            lArray = new string[lFormatColumnRowCount + 1];

            if(lFormatColumnRowCount > 0) {
                myLayers.CopyTo(lArray, 0);
            }
            lArray[lFormatColumnRowCount] = ManualValue;

            // The handler is detached for the loop so clearing and restoring each cell's value
            // does not raise myCellValueChangedHandler; it is reattached afterwards.
            myTable.CellValueChanged -= myCellValueChangedHandler;
            foreach(DataGridViewRow lRow in myTable.Rows) {
                object lFormatValue = lRow.Cells[CProBaseConstants.IMP_CONFIG_FORMAT].Value;
                if(lFormatValue != null && lFormatValue.ToString() == ApertureListValue) {
                    continue;
                }

                DataGridViewComboBoxCell lCell = lRow.Cells[CProBaseConstants.IMP_CONFIG_LAYER] as DataGridViewComboBoxCell;
                string lCurrentValue = lCell.Value as string;

                lCell.Value = null;
                lCell.Items.Clear();
                lCell.Items.AddRange(lArray);

                if(lCurrentValue == ManualValue) {
                    lCell.Value = lCurrentValue;
                } else if(lCurrentValue != null && myLayers.Contains(lCurrentValue)) {
                    lCell.Value = lCurrentValue;
                }
            }
            myTable.CellValueChanged += myCellValueChangedHandler;
        }
    }
}
