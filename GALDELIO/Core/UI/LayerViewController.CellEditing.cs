namespace GALDELIO.Core.UI
{
  using System;
  using System.Collections.Generic;
  using System.Diagnostics.CodeAnalysis;
  using System.Runtime.CompilerServices;
  using System.Windows.Forms;
  using IContracts;
  using UI.Common;
  using UI.Common.CoreResources;
  using UI.View3D;
  using OCC.Common;

  //***********************************************************************
  /// <summary>
  ///   The Layers view in Core.
  /// </summary>
  public sealed partial class LayerViewController : SelectionView, IDisplayView
  {
    //------------------------------------------------------------------
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void onCellValidating(object theSender, DataGridViewCellValidatingEventArgs theArgs)
    {
      // only changes made by the user are validated
      if (!UserChange)
        return;

      // Clearing the error first keeps a message from an earlier edit from being shown again.
      myValidationError = string.Empty;

      if (theArgs == null ||
        (myLayerView == null))
        return;

      if (DataGridView == null)
        return;

      // get rowindex of the cell
      var aRowIndex = theArgs.RowIndex;

      // get columnindex of the cell
      var aColumnIndex = theArgs.ColumnIndex;

      // return if row index is smaller as 0 or larger or equal as the count of rows
      if (aRowIndex < 0 || aRowIndex >= myLayerView.RowCount)
        return;

      // the row at this position will be returned
      var aRow = myLayerView.Rows[aRowIndex];

      // return if the row is the 'new row' where the user can create another layer
      if (aRow.IsNewRow)
        return;

      // oldValue is the value that belongs to the cell before change
      var anOldValue = aRow.Cells[aColumnIndex].Value;

      // newValue is the value that belongs to the cell after change
      var aNewValue = theArgs.FormattedValue;

      // Objects are compared by reference here, so this only exits for the same instance. The name
      // column compares the text again below.
      if (aNewValue == anOldValue)
        return;

      // gets the layerId from the row
      var aLayerId = (int)aRow.Tag;

      // the name of the layer is in the column with index 0
      if (aColumnIndex == 0)
      {
        var aMyNewValue = (aNewValue as string).Trim();

        // Trimming first means that adding only surrounding spaces counts as no change.
        if (string.Equals(aMyNewValue, anOldValue as string))
          return;

        // An empty name is not sent to the model and sets no error.
        if (!string.IsNullOrEmpty(aMyNewValue))
        {
          // sets an error if the layer name already exists
          aMyNewValue = mySetModel.Rename(aLayerId, aMyNewValue, out myValidationError);

          // test for errors
          if (!string.IsNullOrEmpty(myValidationError))
          {
            // The edit is reverted, but the error is kept so that onCellValidated can show it
            // after the cell is left.
            myLayerView.CancelEdit();
          }
        }
      }

      // Validation never keeps the user in the cell. Errors are reported afterwards instead of
      // blocking the edit.
      theArgs.Cancel = false;
    }

    //-----------------------------------------------------------------
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void onCellValueParsing(object theSender, DataGridViewCellParsingEventArgs theArgs)
    {
      // determine which column has been chosen
      var aColumnNo = theArgs.ColumnIndex;

      // the entered value of the cell
      var aValue = theArgs.Value;

      // The cell is null when it is not a combo box cell, and the column branches then do nothing.
      var aCell = myLayerView.Rows[theArgs.RowIndex].Cells[theArgs.ColumnIndex] as DataGridViewComboBoxCell;

      // visualisation mode (4) and technology (5) columns
      if (aColumnNo == 4 || aColumnNo == 5)
      {
        if (aCell == null)
          return;

        foreach (CProTranslatedItem<string> anItem in
                 ((DataGridViewComboBoxColumn)myLayerView.Columns[aColumnNo]).Items)
        {
          // If no item's displayed text matches, ParsingApplied stays false and the default
          // parsing takes over.
          if (anItem.ToString().Equals(aValue))
          {
            theArgs.ParsingApplied = true;
            theArgs.Value          = anItem;
            break;
          }
        }
      }
      // phase column (7)
      else if (aColumnNo == 7)
      {
        // Only the text for the "none" phase is mapped to its item here. Other phase values stay
        // as they are, which is why the phase case in onCellValueChanged also accepts a plain
        // string.
        if (aCell == null ||
            !aValue.Equals(CProTranslator.Translate("PHASE_NONE", typeof(UIStrings).Assembly)))
          return;

        foreach (CProTranslatedItem<string> anItem in
                 ((DataGridViewComboBoxColumn)myLayerView.Columns[7]).Items)
        {
          if (anItem.ToString().Equals(aValue))
          {
            theArgs.ParsingApplied = true;
            theArgs.Value          = anItem;
            break;
          }
        }
      }
    }

    //------------------------------------------------------------------
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void onCellValidated(object sender, DataGridViewCellEventArgs theArgs)
    {
      // only changes made by the user are handled
      if (!UserChange)
        return;

      // get row of the column in which text has been assigned
      var aRowNo = theArgs.RowIndex;

      // get value of the column in which text has been assigned
      var aColumnNo = theArgs.ColumnIndex;

      // return if row number is smaller as 0 or larger or equal as the count of rows
      if (aRowNo < 0 || aRowNo >= myLayerView.RowCount)
        return;

      var aRow = myLayerView.Rows[aRowNo];
      // return if current row is the 'new row' of the layerview
      if (aRow.IsNewRow)
        return;

      // get the id of the layer
      var aLayerId = (int)aRow.Tag;

      // the name of the layer is in the column with index 0
      if (aColumnNo == 0)
      {
        // get the name of the layer from the model
        var aText = mySetModel.Model.GetLayerNameById(aLayerId);

        // show the name together with the count of objects on the layer
        aRow.Cells[aColumnNo].Value =
          string.Format(myLayerView.nameCellFormatter, aText, getLayersObjectsCount(aLayerId));
      }

      if (!string.IsNullOrEmpty(myValidationError))
      {
        // The error is shown once and then cleared.
        UILogicController.MessageController.AddMessage(MSG_TYPE.WARNING, myValidationError);

        myValidationError = string.Empty;
      }
    }

    //------------------------------------------------------------------
    /// <summary>
    ///   Called when a cell in the GridView has changed its value
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void onCellValueChanged(object sender, DataGridViewCellEventArgs theArgs)
    {
      // only changes made by the user are handled
      if (!UserChange)
        return;

      // returns when reference to editor to the View object is missing
      if (myLayerView == null)
        return;

      if (theArgs == null)
        return;

      if (DataGridView == null)
        return;

      // get row of the column in which text has been assigned
      var aRowNo = theArgs.RowIndex;

      // determine which column has been chosen
      var aColumnNo = theArgs.ColumnIndex;

      // return if row number is smaller as 0 or larger or equal as the count of rows
      if (aRowNo < 0 || aRowNo >= myLayerView.RowCount)
        return;

      // the row at this position will be returned
      var aRow = myLayerView.Rows[aRowNo];

      // return if the row is the 'new row' where the user can create a new layer
      if (aRow.IsNewRow)
        return;

      var aLayerId = (int)aRow.Tag;

      // get object which user selected in the list
      var aValue = aRow.Cells[aColumnNo].Value;

      // update the model
      switch (aColumnNo)
      {
        // changes the visMode of one layer
        case 4:
          var aNewMode = myVisModesMap[(aValue as CProTranslatedItem<string>).Value];
          mySetModel.SetVisuMode(aLayerId, aNewMode);
          // Only a display mode change refreshes the views here. Technology and phase changes
          // update the model only.
          processPresentationChanged(aLayerId, false, false, false, true);
          break;
        // changes the technology of one layer
        case 5:
          mySetModel.SetTechnology(aLayerId, myTechMap[(aValue as CProTranslatedItem<string>).Value]);
          break;
        // changes the current phase of one layer
        case 7:
          // The value is either a translated item or a string left unparsed, and both are looked
          // up by key in myPhasesMap.
          if (aValue is CProTranslatedItem<string>)
            mySetModel.SetPhaseID(aLayerId, myPhasesMap[(aValue as CProTranslatedItem<string>).Value]);
          else
            mySetModel.SetPhaseID(aLayerId, myPhasesMap[aValue as string]);
          break;
        // changes the z-order of one layer
        case 9:
          var anOldZOrder = myGetModel.GetZOrder(aLayerId);
          var aNewZOrder  = (int)aValue;
          // An unchanged z-order still refreshes the objects of this layer, but the grid row is
          // not moved.
          if (anOldZOrder == aNewZOrder)
          {
            UpdateZOrderOfObjects(aLayerId, false);
            break;
          }

          // Turning UserChange off keeps every handler here from treating the row removal and
          // insertion below as user edits. It must be turned back on before leaving this branch.
          UserChange = false;

          // gets a list with all layerIds changed in the model
          IList<int> aLayerIdsWithNewZOrder;
          // The model may adjust the requested z-order, so the returned value replaces the entered
          // one for positioning the row.
          aNewZOrder = mySetModel.SetZOrder(aLayerId, aNewZOrder, out aLayerIdsWithNewZOrder);
          if (aLayerIdsWithNewZOrder != null && aLayerIdsWithNewZOrder.Count > 0)
          {
            // Every layer the model shifted gets its objects re-stacked, not just the edited one.
            foreach (var aLayerWithNewZorder in aLayerIdsWithNewZOrder)
            {
              UpdateZOrderOfObjects(aLayerWithNewZorder, true);
            }
          }

          // determine the new position of the row in the view
          var aNewRowIndex = 0;
          // The new index is the first row whose model z-order is greater than the new z-order.
          // This places the row correctly only if the rows are already in ascending z-order.
          foreach (DataGridViewRow aGridRow in myLayerView.Rows)
          {
            if (myGetModel.GetZOrder((int)aGridRow.Tag) > aNewZOrder)
              break;

            aNewRowIndex++;
          }

          // The moved row is still in the grid while positions are counted, so it was counted too
          // if it sits before the target. For example, with the row at 2 and a counted position of
          // 5, it goes in at 4 once RemoveAt has shifted the later rows up.
          if (aRowNo < aNewRowIndex)
            aNewRowIndex--;

          // move the row to its new position
          myLayerView.Rows.RemoveAt(aRowNo);
          myLayerView.Rows.Insert(aNewRowIndex, aRow);

          UserChange = true;
          break;
      }
    }

    //------------------------------------------------------------------
    // Method for updating the viewport after a layer change in the view
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void processPresentationChanged
      (int theLayerId,
       bool isUpdateVis, bool isUpdateSel, bool theIsForceDisplay, bool isUpdateView)
    {
      // The list is built outside the try block, so only failures while the views process the
      // change are turned into a message.
      var aViewsToUpdate = getViewsToUpdate(theIsForceDisplay);
      try
      {
        foreach (var aViewController in aViewsToUpdate)
        {
          aViewController.processLayerChanged(theLayerId, isUpdateVis, isUpdateSel,
                                              theIsForceDisplay, isUpdateView,
                                              (PerformanceQualitySettings)UILogicController.PreferencesController.GetIntegerValue(null, 72));
        }
      }
      catch (OutOfMemoryException)
      {
        var aSettings = (PerformanceQualitySettings)UILogicController.PreferencesController.GetIntegerValue(null, 72);
        // The message depends on the current performance/quality setting.
        if (aSettings == PerformanceQualitySettings.Performance)
        {
          UILogicController.MessageController.AddMessage(MSG_TYPE.ERROR,
                                                       string.Format(UIStrings.SVC_GRAPHIC_RESOURCE_OPTIMIZATION_FAILED,
                                                                     this));
        }
        else
        {
          UILogicController.MessageController.AddMessage(MSG_TYPE.ERROR,
                                                       string.Format(UIStrings.SVC_GRAPHIC_RESOURCE_ENOUGH_FAILED,
                                                                     this));
        }
      }
    }

    //------------------------------------------------------------------
    [MethodImpl(MethodImplOptions.NoInlining)]
    private List<ViewController> getViewsToUpdate(bool theIsForceDisplay)
    {
      var aViewControllerList = new List<ViewController>();
      var aDisplayController  = UILogicController.DisplayController;

      // update main view
      foreach (var aDisplayView in aDisplayController.DisplayViews(myMainView))
      {
        aViewControllerList.Add((ViewController)aDisplayView);
      }

      // A forced display updates only the display views of the main view, and secondary views are
      // skipped.
      if (!theIsForceDisplay)
      {
        // update all secondary views
        foreach (var aViewToUpdate in mySecondaryViews)
        {
          foreach (var aDisplayView in aDisplayController.DisplayViews(aViewToUpdate))
          {
            aViewControllerList.Add((ViewController)aDisplayView);
          }
        }
      }

      return aViewControllerList;
    }

    //------------------------------------------------------------------
    /// <summary>
    ///   Suspends the update of the View
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SuspendUpdate()
    {
      // This is a counter rather than a flag, so nested suspends are counted.
      mySuspended++;
    }
  }
}
