/*
 * Updates the import form's file grid, text preview and aperture table from results passed in by
 * file name. Each per-row method finds its row with findFileRow and returns quietly when no row
 * matches; otherwise it sets myBusy to true while it edits cells and back to false at the end.
 * DisplayFile always empties the aperture-list combo and, for most rows, the layer combo, so
 * calling it after DisplayFileLayers or DisplayFileApertureLists for the same file wipes what they
 * filled in. DisplayTextFile feeds the preview text box, and DisplayApertures rebuilds the
 * aperture table.
 */
namespace GALDELIO.CPro2DBase.UI
{
    using GALDELIO.CPro2DBase.Machines;
    using GALDELIO.CPro2DBase.OCC.Algo;
    using GALDELIO.Core;
    using GALDELIO.Core.OCC.Common;
    using GALDELIO.Core.UI;
    using GALDELIO.Core.UI.Common;
    using GALDELIO.Core.Utility;
    using GALDELIO.CPro2DBase.ATE;
    using GALDELIO.Core.UI.Common.CoreResources;
    using GALDELIO.Core.UI.Common.CoreResources.Controls;
    using GALDELIO.Core.UI.Common.CoreResources.Forms;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;

    public partial class FormImport : OperationView
    {
        /// <summary>
        /// A null or empty array does nothing, and names with no matching row are skipped; layout
        /// stays suspended until every removal is done.
        /// </summary>
        public void RemoveFiles(string[] theFileNames)
        {
            if ((theFileNames != null) && theFileNames.Length > 0)
            {
                myTableView.SuspendLayout();

                foreach (String aFileName in theFileNames)
                {
                    DataGridViewRow aRow = this.findFileRow(aFileName);

                    if (aRow != null)
                    {
                        myTableView.Rows.Remove(aRow);
                    }
                }

                myTableView.ResumeLayout();
            }
        }

        /// <summary>
        /// theLoaded controls the preprocessed indicator, the import tick, the row style and
        /// whether the tick can be changed; an unloaded row is shown with myErrorStyle and cannot
        /// be ticked.
        /// </summary>
        public void DisplayFile(String theFileName, Boolean theLoaded, Int32 theOrder, String theSize, Int32 theCodePage)
        {
            DataGridViewRow aRow = this.findFileRow(theFileName);

            if (aRow == null)
            {
                return;
            }

            myBusy = true;

            aRow.Cells[(int)Columns.PreprocessedIndicator].Value = theLoaded;
            // a loaded file is ticked for the import (SelectedFiles)
            aRow.Cells[(int)Columns.FileSelected].Value = theLoaded;
            aRow.Cells[(int)Columns.OrderNo].Value = theOrder;

            // The layer combo keeps its contents only for a loaded row whose Format cell value
            // compares equal to ApertureListFormat; every other row gets an empty, locked layer
            // combo until DisplayFileLayers refills it.
            if ((theLoaded == false) || (aRow.Cells[(int)Columns.Format].Value != this.ApertureListFormat))
            {
                DataGridViewComboBoxCell aLayerCell = aRow.Cells[(int)Columns.Layer] as DataGridViewComboBoxCell;
                aLayerCell.Value = null;
                aLayerCell.Items.Clear();
                aLayerCell.ReadOnly = true;
            }

            // The aperture-list combo is emptied and locked for every row here;
            // DisplayFileApertureLists fills it and sets its read-only state.
            DataGridViewComboBoxCell aApertureListCell = aRow.Cells[(int)Columns.ApertureList] as DataGridViewComboBoxCell;
            aApertureListCell.Value = null;
            aApertureListCell.Items.Clear();
            aApertureListCell.ReadOnly = true;

            // FileLayer is reset to false and is set again by DisplayFileLayers.
            aRow.Cells[(int)Columns.FileLayer].Value = false;
            aRow.Cells[(int)Columns.Size].Value = theSize;

            // A code page of 0 or below falls back to ASCII, while a positive one, for example
            // 1252, is turned into an Encoding with Encoding.GetEncoding(1252).
            if (theCodePage > 0)
            {
                aRow.Cells[(int)Columns.Encoding].Value = Encoding.GetEncoding(theCodePage);
            }
            else
            {
                aRow.Cells[(int)Columns.Encoding].Value = Encoding.ASCII;
            }

            // Only the file currently open in the parameters page passes its size there.
            if (myCurrentFile == theFileName)
            {
                myParametersPage.UpdateApertureSize(theSize);
            }

            if (theLoaded == true)
            {
                aRow.DefaultCellStyle = myTableView.DefaultCellStyle;
                aRow.Cells[(int)Columns.FileSelected].ReadOnly = false;
            }
            else
            {
                aRow.DefaultCellStyle = myErrorStyle;
                aRow.Cells[(int)Columns.FileSelected].ReadOnly = true;
            }

            aRow.Cells[(int)Columns.FileSelected].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

            // After the cell edits, the grid is re-sorted with AlphabeticalFileSort inside the
            // callback given to Refresh.
            myTableView.Refresh(() =>
            {
                FormImport.AlphabeticalFileSort aFileSort = new FormImport.AlphabeticalFileSort();
                myTableView.Sort(aFileSort);
            });

            myBusy = false;
        }

        /// <summary>
        /// The combo value is chosen as follows: an empty current layer selects the first list
        /// entry, and a current layer that is not in the list is appended and then selected. For
        /// example, a list of {"A","B"} with current layer "C" gives the items A, B, C with C
        /// selected. A null or empty list leaves the combo empty with no value, even when a current
        /// layer is given.
        /// </summary>
        public void DisplayFileLayers(String theFileName, String[] theLayerList, String theCurrentLayer, Boolean theLayerFromFile, Boolean theLayerSelectable, Boolean theLayerEditable)
        {
            DataGridViewRow aRow = findFileRow(theFileName);

            if (aRow == null)
            {
                return;
            }

            myBusy = true;

            DataGridViewComboBoxCell aComboBoxCell = aRow.Cells[(int)Columns.Layer] as DataGridViewComboBoxCell;

            aComboBoxCell.Value = null;
            aComboBoxCell.Items.Clear();

            if ((theLayerList != null) && (theLayerList.Length > 0))
            {
                aComboBoxCell.Items.AddRange(theLayerList);

                if (String.IsNullOrEmpty(theCurrentLayer) == true)
                {
                    aComboBoxCell.Value = theLayerList[0];
                }
                else
                {
                    if (aComboBoxCell.Items.Contains(theCurrentLayer) == false)
                    {
                        aComboBoxCell.Items.Add(theCurrentLayer);
                    }

                    aComboBoxCell.Value = theCurrentLayer;
                }
            }

            // The combo is locked when the layer is not selectable; the editable drop-down style
            // is applied only when the layer is both selectable and editable.
            aComboBoxCell.ReadOnly = !theLayerSelectable;

            if ((theLayerSelectable == true) && (theLayerEditable == true))
            {
                CProDataGridView.EditableFormattedComboBoxCell.PreparePerformanceCombobox(aComboBoxCell as CProDataGridViewComboBoxColumn.CProDataGridViewComboBoxCell, ComboBoxStyle.DropDown);
            }

            aRow.Cells[(int)Columns.FileLayer].Value = theLayerFromFile;

            myBusy = false;
        }

        /// <summary>
        /// The requested list is selected only if the combo's items contain it; otherwise the first
        /// entry is selected. A null or empty array leaves the combo with no value.
        /// </summary>
        public void DisplayFileApertureLists(String theFileName, ApertureListDescriptorObject[] theApertureLists, ApertureListDescriptorObject theCurrentApertureList,
            Boolean theApertureListSelectable)
        {
            DataGridViewRow aRow = findFileRow(theFileName);

            if (aRow == null)
            {
                return;
            }

            myBusy = true;

            DataGridViewComboBoxCell aComboBoxCell = aRow.Cells[(int)Columns.ApertureList] as DataGridViewComboBoxCell;

            aComboBoxCell.Value = null;
            aComboBoxCell.Items.Clear();

            if ((theApertureLists != null) && (theApertureLists.Length > 0))
            {
                aComboBoxCell.Items.AddRange(theApertureLists);

                if ((theCurrentApertureList != null) && (aComboBoxCell.Items.Contains(theCurrentApertureList) == true))
                {
                    aComboBoxCell.Value = theCurrentApertureList;
                }
                else
                {
                    aComboBoxCell.Value = theApertureLists[0];
                }
            }

            // For the file currently open, myCurrentApertureList follows the combo value and
            // becomes null when no lists were given.
            if (myCurrentFile == theFileName)
            {
                myCurrentApertureList = aComboBoxCell.Value as ApertureListDescriptorObject;
            }

            aComboBoxCell.ReadOnly = !theApertureListSelectable;
            // The import tick is unlocked first so that the check below can lock it again; the
            // check uses the requested list's name, not the combo value.
            aRow.Cells[(int)Columns.FileSelected].ReadOnly = false;

            if ((theCurrentApertureList != null) && (theCurrentApertureList.Name == mySelectAperture.Name))
            {
                aRow.Cells[(int)Columns.FileSelected].Value = false;
                aRow.Cells[(int)Columns.FileSelected].ReadOnly = true;
            }

            myBusy = false;
        }

        /// <summary>
        /// A null descriptor clears the preview and forgets the displayed file. Otherwise the text
        /// is reloaded only while the preview tab at index 2 is selected and the name differs from
        /// myDisplayedFile, so the same file is not read again on repeated calls.
        /// </summary>
        public void DisplayTextFile(FileDescriptor theFile)
        {
            if (theFile == null)
            {
                myTextBox.Clear();
				myDisplayedFile = null;
            }
            else
            {                
                String aFileName = theFile.FileName;

                if ((myPreviewTabs.SelectedIndex == 2) && (aFileName != myDisplayedFile))
                {
                    if (String.IsNullOrEmpty(aFileName) == true)
                    {
                        myTextBox.Clear();
                    }
                    else
                    {
                        try
                        {
                            // A file flagged VisuallyCorrupt shows a fixed message instead of its
                            // contents, and a file that does not exist on disk leaves the box
                            // unchanged.
                            if (theFile.VisuallyCorrupt == true)
                            {
                                myTextBox.Text = CoreStrings.Import_FileBinary;
                            }
                            else if (File.Exists(aFileName) == true)
                            {
                                // A row whose file is not loaded yet has no encoding: it is read as
                                // ASCII, the preview's fallback for an unknown code page (DisplayFile).
                                using (StreamReader aReader = new StreamReader(aFileName, GetFileEncoding(aFileName) ?? Encoding.ASCII))
                                {
                                    myTextBox.Text = aReader.ReadToEnd();
                                    aReader.Close();
                                }
                            }
                        }
                        catch (System.SystemException aException)
                        {
                            CProMessageBox.ShowDialogOn(this, aException.Message, CoreStrings.Import_Exception_FIOReadFailed, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        finally
                        {
                            myTextBox.Select(0, 0);
                            myTextBox.ScrollToCaret();
                        }
                    }
                    // The name is recorded even when the read failed or the file was missing, so
                    // the same name is not read again until another file or null is displayed.
                    myDisplayedFile = aFileName;
                }
            }
        }

        /// <summary>
        /// The table is cleared and rebuilt on every call, and a null or empty list leaves it
        /// empty.
        /// </summary>
        public void DisplayApertures(IList<ApertureDescriptorObject> theApertures)
        {
            myApertureTable.SuspendLayout();
            myApertureTable.Rows.Clear();

            if ((theApertures != null) && (theApertures.Count > 0))
            {
                Int32 aRowIndex;
                DataGridViewRow aRow;

                foreach (ApertureDescriptorObject anAperture in theApertures)
                {
                    // Aperture may be null when an S45 fails to be read completely
                    if (anAperture != null)
                    {
                        // Each row stores its aperture in Tag before updateApertureTableRow
                        // receives the row.
                        aRowIndex = myApertureTable.Rows.Add(new DataGridViewRow());
                        aRow = myApertureTable.Rows[aRowIndex];
                        aRow.Tag = anAperture;

                        updateApertureTableRow(aRow);
                    }
                }
            }

            myApertureTable.ResumeLayout();

            // The first row is selected and the selection handler is called directly; when the
            // table is empty, nothing is selected and the handler is not called.
            if (myApertureTable.RowCount > 0)
            {
                myApertureTable.Rows[0].Selected = true;

                onApertureSelectionChanged(this, EventArgs.Empty);
            }
        }
    }
}
