/*
 * Keeps the directory box in step with the chosen file and handles copying between structure file
 * paths. Row clicks record a key for the selected row as the source path, and the copy button
 * copies that source onto the current path while the context is closed.
 */
using System;
using System.IO;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.Utility;

namespace GALDELIO.CPro2DBase.UI
{
    public partial class ControlImportAssignmentPanel : CProUserControlPanel
    {
        void UpdateFromConfiguration()
        {
            if (this.textBoxFilename.Text!="")
                textBoxDirectory.Text = (new DirectoryInfo(this.textBoxFilename.Text)).Parent.FullName;
        }
        private void changeDir(object sender, EventArgs e)
        {
            UpdateFromConfiguration();
        }

        private void dataGridButtonCopy_Click(object sender, EventArgs e)
        {
            // The ATE context is fetched before closing, so it can be reopened after the copy.
            ATEContext l_ATEContext = m_AppContext.GetItemInASpecificContextAs<ATEContext>();
            CloseContext();
            FileManageBoard.RenameAndCopyFromFile(FileManageBoard.BeforeStrucFilePath, FileManageBoard.NowStrucFilePath);
            l_ATEContext.OpenContext();
        }

        private void ClickRows(object sender, EventArgs e)
        {
            if (importAssignmentsGrid.SelectedRows.Count == 1)
            {
                DataGridViewRow l_SelectedRow = importAssignmentsGrid.SelectedRows[0];
                // The key is the translated grid name followed by the row index: a translated name
                // "Grid" and row 2 give "Grid2". It is recorded only when exactly one row is
                // selected and the key differs from the current path.
                if (GALDELIO.Core.Utility.TranslationController.tr(importAssignmentsGrid.Name, this) + (l_SelectedRow.Index).ToString() != FileManageBoard.NowStrucFilePath)
                {
                    FileManageBoard.BeforeStrucFilePath = GALDELIO.Core.Utility.TranslationController.tr(importAssignmentsGrid.Name, this) + (l_SelectedRow.Index).ToString();

                }
            }
        }
    }
}
