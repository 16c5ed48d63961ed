/*
 * Sets up the import-assignment grid and manages its rows. InitializeFeatureDataGrid hooks grid
 * events so that each cell edit is committed at once and retranslates the grid.
 * AddImportDescriptor turns one ImportAssignmentDescriptor into a tagged row. The add-file and
 * remove-file buttons feed rows into the grid or take them out, and a removal is saved straight
 * away.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
namespace GALDELIO.CPro2DBase.UI
{
    public partial class ControlImportAssignmentPanel : CProUserControlPanel
    {
        private void InitializeFeatureDataGrid()
        {
            // Committing while the cell is still dirty makes CellValueChanged fire during the
            // edit, not only when focus leaves the cell, which matters for combo-box cells.
            importAssignmentsGrid.CurrentCellDirtyStateChanged += (a, e) =>
            {
                if (importAssignmentsGrid.IsCurrentCellDirty) importAssignmentsGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            };
            importAssignmentsGrid.DataError += (a, e) =>
            {
                // RowIndex is zero-based, so the log shows a one-based row number: an error on
                // RowIndex 0 is logged as "Row: 1".
                LogService.LogWarning("Data Error while editing 2DImportAssignments - Row: " + (e.RowIndex + 1));
            };
            importAssignmentsGrid.CellValidated += (a, e) =>
            {
            };
            importAssignmentsGrid.CellValueChanged += (a, e) =>
            {
                // The whole grid is retranslated after every committed value change.
                TranslateImportDataGrid();
            };
            importAssignmentsGrid.SelectionChanged += (a, e) =>
            {
            };
        }
        /// <summary>
        /// Walks every row and skips the new-row placeholder, rows whose Tag is not a descriptor,
        /// and the row whose descriptor Name equals exceptFor.
        /// </summary>
        private void DataGridCheckForOtherRowsWithSameExtension(string extension,string exceptFor)
        {
            for (int i = 0; i < importAssignmentsGrid.RowCount; i++)
            {
                DataGridViewRow row = importAssignmentsGrid.Rows[i];
                if (row.IsNewRow) continue;
                var other = row.Tag as ImportAssignmentDescriptor;
                if (other == null) continue;
                if (other.Name == exceptFor) continue;
                // Each remaining row whose descriptor lists the extension gets its Description
                // cell overwritten with translated text.
                if (other.HasExtensionInList(extension))
                {
                    row.Cells["Description"].Value = GALDELIO.Core.Utility.TranslationController.tr("PreferredArtwork", this);
                    row.Cells["Description"].Value = GALDELIO.Core.Utility.TranslationController.tr("Info", this);
                }
            }
        }
        void AddImportDescriptor(ImportAssignmentDescriptor d)
        {
            DataGridViewRow row = new DataGridViewRow();
            // The descriptor is stored in Tag so that row-scanning code such as
            // DataGridCheckForOtherRowsWithSameExtension can read it back.
            row.Tag = d;
            var a = importAssignmentDataGridViewTextBoxColumn2.Name;
            var b = importAssignmentDataGridViewTextBoxColumn3.Name;
            var c = importAssignmentDataGridViewTextBoxColumn4.Name;
            var de = importAssignmentDataGridViewTextBoxColumn5.Name;
            var e = importAssignmentDataGridViewTextBoxColumn6.Name;
            var f = importAssignmentDataGridViewTextBoxColumn1.Name;

            // The row is added to the grid before its cells are written, and cells are addressed
            // by looking up each column's Index from its Name.
            importAssignmentsGrid.Rows.Add(row);
            row.Cells[importAssignmentsGrid.Columns[a].Index].Value = d.Name;
            row.Cells[importAssignmentsGrid.Columns[b].Index].Value = d.Description;
            row.Cells[importAssignmentsGrid.Columns[c].Index].Value = d.OperationDescription;
            row.Cells[importAssignmentsGrid.Columns[de].Index].Value = d.OperationDescription;
            // A default assignment shows fixed translated text in the extension column. Any other
            // assignment gets an editable drop-down list of filter entries, and its value is set
            // to the descriptor's extensions.
            if (d.IsDefaultAssigment)
            {
                row.Cells[importAssignmentsGrid.Columns[e].Index].Value = GALDELIO.Core.Utility.TranslationController.tr("PreferredArtwork", this);
            }
            else
            {
                DataGridViewCell cell = importAssignmentsGrid.Rows[row.Index].Cells[importAssignmentsGrid.Columns[e].Index];
                var extensionCell = (cell as GALDELIO.Core.UI.Common.CoreResources.Controls.CProDataGridViewComboBoxColumn.CProDataGridViewComboBoxCell);
                // DropDown style lets the user type text that is not in the item list.
                extensionCell.DropDownStyle = ComboBoxStyle.DropDown;
                foreach (string a1 in ImportAssignmentsController.IMPORTASSIGNMENTFILEFILTER.Split(';'))
                {
                    extensionCell.Items.Insert(extensionCell.Items.Count, a1);
                }
                row.Cells[importAssignmentsGrid.Columns[e].Index].Value = d.Extensions;
            }
        }
        private void dataGridButtonAddFile_Click(object sender, EventArgs e)
        {
            using (GALDELIO.Core.OCC.Common.FileDialogEx d = new GALDELIO.Core.OCC.Common.FileDialogEx())
            {
                d.IsOpenFileDialog = true;
                // The last directory is used as the starting folder only when the directory box is
                // not empty.
                if (textBoxDirectory.Text!="")
                    d.InitialDirectory = textBoxDirectory.Text;
                // The ';'-separated filter list is rejoined with '|', so "A;*.a;B;*.b" becomes
                // "A|*.a|B|*.b".
                d.Filter = string.Join("|", ImportAssignmentsController.IMPORTASSIGNMENTFILEFILTER.Split(';'));
                d.RestoreDirectory = true;
                // Turning off CheckFileExists lets the user pick a name for a file that does not
                // exist yet.
                d.CheckFileExists = false;
                if (d.ShowDialog(this)) 
                {
                    ImportAssignmentDescriptor fa = new ImportAssignmentDescriptor(d.FileName);
                    AddImportDescriptor(fa);
                }
            }
        }
        private void dataGridButtonRemoveFile_Click(object sender, EventArgs e)
        {
            // Nothing happens when no row is selected, and only the first selected row is removed.
            if(importAssignmentsGrid.SelectedRows.Count>0)
            {
                importAssignmentsGrid.Rows.Remove(importAssignmentsGrid.SelectedRows[0]);
                importAssignmentsGrid.ClearSelection();
                // The grid is saved right after the removal.
                buttonSave_Click(sender, e);
            }
        }
    }
}
