/*
 * Grid and preview-tab event handlers for the import form keep the file table, the current-file
 * fields and the parameter tabs in step. Row selection copies the file path, format and aperture
 * list from the selected row into myCurrentFile, myCurrentFormat and myCurrentApertureList and
 * raises the file-changed event. Edits to the format, aperture-list or layer cells update those
 * same fields and raise their own change events. The cell parsing, click and value-change handlers
 * return early while myBusy is set. Combo-box parsing maps typed text back to a matching item and,
 * in DropDown cells, accepts new trimmed values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.Client;
using GALDELIO.Core.OCC;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.CPro2DBase.OCC.Algo;

namespace GALDELIO.CPro2DBase.UI
{
  public partial class FormImport : OperationView
  {
    #region Event handling
    ///<summary>Handles the SelectedTabChanged event.</summary>
    void onPreviewTabChanged(object theSender, EventArgs theArgs)
    {
      if (myPreviewTabs.SelectedTab == null)
        return;

      // The text tab (index 2) reloads only when the displayed file differs from the current one,
      // so returning to it for the same file does not read the file again.
      if (myPreviewTabs.SelectedIndex == 2 && myDisplayedFile != myCurrentFile)
        DisplayTextFile(new FileDescriptor(myCurrentFile, myCurrentFormat));

      // The aperture page exists only while tab 1 is selected and the aperture table has rows; any
      // other case removes it.
      if (myPreviewTabs.SelectedIndex == 1 && myApertureTable.RowCount > 0)
      {
        if (!myParameterTabs.TabPages.Contains(myAperturePage))
          myParameterTabs.TabPages.Add(myAperturePage);

        // Refreshes the aperture parameters from the current aperture selection before the page is
        // shown.
        onApertureSelectionChanged(this, EventArgs.Empty);
        myParameterTabs.SelectedTab = myAperturePage;
      }
      else
        myParameterTabs.TabPages.Remove(myAperturePage);

      if (myPreviewTabs.SelectedIndex == 0 && myParameterTabs.TabPages.Contains(myParametersPage))
        myParameterTabs.SelectedTab = myParametersPage;

      // When both pages are gone, for example when the parameters page is absent and the aperture
      // page was just removed, the whole tab control is hidden.
      if (myParameterTabs.TabCount > 0)
      {
        myParameterTabs.Refresh();
        myParameterTabs.Visible = true;
      }
      else
        myParameterTabs.Visible = false;
    }
    
    ///<summary>Handles the CellValueParsing event.</summary>
    void onCellValueParsing(object theSender, DataGridViewCellParsingEventArgs theArgs)
    {
      if (myTableView.CurrentCell == null || myBusy)
        return;

      DataGridViewComboBoxCell aCell = (myTableView.Rows[theArgs.RowIndex].Cells[theArgs.ColumnIndex] as DataGridViewComboBoxCell);

      if (aCell == null)
        return;

      // Check if we need to convert the input value back to the origin type.
      if (theArgs.DesiredType == null || theArgs.Value.GetType() != theArgs.DesiredType)
      {
        // Matches by exact type and string form, so typed "A" becomes the item of DesiredType
        // whose ToString() is "A". When DesiredType is null, no item's type can equal it and the
        // loop finds nothing. With no match, Value is left unchanged and ParsingApplied stays
        // false.
        foreach (object anItem in aCell.Items)
        {
          if (anItem.GetType() == theArgs.DesiredType &&
              anItem.ToString() == theArgs.Value.ToString())
          {
            theArgs.Value = anItem;
            theArgs.ParsingApplied = true;
            return;
          }
        }
        return;
      }

      // This is an exact type check, so cells of any other type, including subclasses, are
      // skipped.
      if (aCell.GetType() != typeof(CProDataGridViewComboBoxColumn.CProDataGridViewComboBoxCell))
        return;

      // DropDownList only supports standard values, but we want to support
      // user values as well in "edit mode".
      if (((CProDataGridViewComboBoxColumn.CProDataGridViewComboBoxCell)aCell).DropDownStyle != ComboBoxStyle.DropDown)
        return;

      object aValue = theArgs.Value;

      if (aValue is string)
      {
        string aText = aValue as string;
        // For example, "  A1 " becomes "A1", and ParsingApplied makes the grid store the trimmed
        // text.
        string aTrimmedText = aText.Trim();

        if (aTrimmedText != aText)
        {
          theArgs.Value = aTrimmedText;
          theArgs.ParsingApplied = true;
          aValue = aTrimmedText;
        }
      }

      // Adds the user value to Items, because a combo-box cell whose value is not in its item list
      // fails to format it.
      if (!aCell.Items.Contains(aValue))
        aCell.Items.Add(aValue);
    }

    ///<summary>Handles the DataError event.</summary>
    void onDataError(object theSender, DataGridViewDataErrorEventArgs theArgs)
    {
      // The "CellValue" entry of the exception data is used as the caption of the message box.
      string aTextValue = (string)theArgs.Exception.Data["CellValue"];

      MessageBox.Show(this, "Invalid cell value.", aTextValue);
    }

    ///<summary>Handles the CellContentClick event.</summary>
    void onCellContentClick(object theSender, DataGridViewCellEventArgs theArgs)
    {
      if (theArgs == null || myBusy)
        return;

      int aRow = theArgs.RowIndex;
      int aCol = theArgs.ColumnIndex;

      if (aRow < 0 || aRow >= myTableView.RowCount)
        return;
      DataGridViewRow aGridRow  = myTableView.Rows[aRow];

      if (aGridRow.IsNewRow)
        return;

      if (myTableView.Columns[aCol].Name != "mySelectColumn")
        return;

      DataGridViewCell aCell = aGridRow.Cells[aCol];

      // EditedFormattedValue holds the check state as clicked, while Value still holds the
      // committed state. Copying it across commits the toggle at once, and the event is raised
      // only on a real change.
      bool aEditedValue = (bool)aCell.EditedFormattedValue;
      bool aValue = (bool)aCell.Value;

      if (aEditedValue == aValue)
        return;

      aCell.Value = aEditedValue;

      if (mySelectedStateChanged != null)
        mySelectedStateChanged(this, EventArgs.Empty);
    }

    ///<summary>Handles the CellValueChanged event.</summary>
    void onCellValueChanged(object theSender, DataGridViewCellEventArgs theArgs)
    {
      if (theArgs == null || myBusy)
        return;

      int aRow = theArgs.RowIndex;
      int aCol = theArgs.ColumnIndex;

      if (aRow < 0 || aRow >= myTableView.RowCount)
        return;
      DataGridViewRow aGridRow = myTableView.Rows[aRow];

      if (aGridRow.IsNewRow)
        return;

      if (myTableView.Columns[aCol].Name == "myFormatColumn")
      {
        var aApertureFormat = aGridRow.Cells[aCol].Value as FormatDescriptor;

        if (aApertureFormat != myCurrentFormat)
        {
          // The event arguments are built before the field is overwritten, so handlers receive the
          // previous format.
          FileFormatEventArgs aEventArgs = new FileFormatEventArgs(myCurrentFormat);

          myCurrentFormat = aApertureFormat;
          updateFormat();

          if (myCurrentFormatChanged != null)
            myCurrentFormatChanged(this, aEventArgs);
        }
      }
      else if (myTableView.Columns[aCol].Name == "myAperturesListColumn")
      {
        var aValue = (aGridRow.Cells[aCol].Value as ApertureListDescriptorObject);

        if (aValue != myCurrentApertureList)
        {
          myCurrentApertureList = aValue;

          // BeginInvoke raises the event only after the current grid event has finished.
          BeginInvoke(new MethodInvoker(() =>
          {
            if (myCurrentApertureListChanged != null)
              myCurrentApertureListChanged(this, EventArgs.Empty);
          }));
        }
      }
      else if (myTableView.Columns[aCol].Name == "myLayerColumn")
      {
        DataGridViewComboBoxCell aCell = (aGridRow.Cells[aCol] as DataGridViewComboBoxCell);

        string aText = aCell.Value as string;

        if (!String.IsNullOrEmpty(aText))
        {
          // A new layer name is added to the item list so the cell keeps it as a valid choice.
          if (!aCell.Items.Contains(aText))
            aCell.Items.Add(aText);

          BeginInvoke(new MethodInvoker(() =>
          {
            if (myCurrentLayerChanged != null)
              myCurrentLayerChanged(this, EventArgs.Empty);
          }));
        }

        // Any empty entry is removed whether or not a layer was set.
        if (aCell.Items.Contains(""))
          aCell.Items.Remove("");
      }
    }

    ///<summary>Handles the SelectionChanged event.</summary>
    void onSelectionChanged(object theSender, EventArgs theArgs)
    {
      DataGridViewRow aRow = null;
      bool aChanged = false;

      if (myTableView.SelectedRows != null && myTableView.SelectedRows.Count > 0)
        aRow = myTableView.SelectedRows[0];

      // A row with no file path is handled the same as having no selection. It clears all three
      // fields and counts as a change, so myCurrentFileChanged fires even if they were already
      // null.
      if (aRow != null && aRow.Cells["myFilePathColumn"].Value != null)
      {
        // Reselecting the same file leaves the format and aperture list untouched and raises no
        // event.
        if ((aRow.Cells["myFilePathColumn"].Value as string) != myCurrentFile)
        {
          myCurrentFile = aRow.Cells["myFilePathColumn"].Value as string;
          myCurrentFormat = aRow.Cells["myFormatColumn"].Value as FormatDescriptor;
          myCurrentApertureList = aRow.Cells["myAperturesListColumn"].Value as ApertureListDescriptorObject;
          aChanged = true;
        }
      }
      else
      {
        myCurrentFile = null;
        myCurrentFormat = null;
        myCurrentApertureList = null;
        aChanged = true;
      }

      if (aChanged)
      {
        // Update format editor with current selection.
        updateFormat();

        if (myCurrentFileChanged != null)
          myCurrentFileChanged(this, EventArgs.Empty);
      }
    }
    #endregion Event handling
  }
}
