using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI
  {
  //=====================================================
  /// <summary>
  /// Controller der ein Control mit Layerinformationen
  /// steuert.
  /// </summary>
  public sealed partial class LayerViewController : SelectionView,
                                                    IDisplayView
    {
    //---------------------------------------------------
    /// <summary>
    /// Lösche ausgewählte Layer.
    /// </summary>
    /// <param name="theSender">Aufrufer</param>
    /// <param name="theArgs">Argumente</param>
    public void OnDeleteLayer(object theSender, EventArgs theArgs)
      {
      DialogResult aAnswer;
      List<int> aLayerIdsToDelete = new List<int>();
      string aLayerName = "";

      // Liste der zu löschenden Layer, die Objekte enthalten
      foreach(DataGridViewRow aRow in myLayerView.SelectedRows)
        if(!myGetModel.IsLayerEmpty((int) aRow.Tag))
          aLayerIdsToDelete.Add((int) aRow.Tag);

      // The name is looked up only for a single layer, because the question for several layers
      // shows their count instead.
      if(aLayerIdsToDelete.Count == 1)
        aLayerName = myGetModel.GetLayerNameById(aLayerIdsToDelete[0]);

      // Sicherheitsabfrage
      if(aLayerIdsToDelete.Count == 1)
        aAnswer = MessageBox.Show(
          string.Format(
            Resources.Loc.MsgAskAllObjectsAreAffectedBecauseFopDraftLayerWillDeleted,
            aLayerName),
          Resources.Loc.MsgBoxLayerdelete, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
      else if(aLayerIdsToDelete.Count > 1)
        aAnswer = MessageBox.Show(
          string.Format(
            Resources.Loc.MsgAskAllObjectsAreAffectedBecauseFopDraftLayerswWillDeleted,
            aLayerIdsToDelete.Count),
          Resources.Loc.MsgBoxLayerdelete, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
      else
        aAnswer = DialogResult.Yes;

      // The delete runs on every selected row, including layers with no objects. With no non-empty
      // layers the count stays 0 and no question is asked, so empty layers are removed at once.
      if(aAnswer == DialogResult.Yes)
        {
        // Liste der Objekte, die gelöscht werden sollen
        List<int> aObjects = new List<int>();

        // Vorhandene Objekte auf den Layern und die Layer selbst holen
        foreach(DataGridViewRow aRow in myLayerView.SelectedRows)
          {
          int aLayerId = (int) aRow.Tag;

          IList<int> aLayerObjects = myGetModel.GetReferencedObjects(aLayerId);
          if(aLayerObjects != null)
            aObjects.AddRange(aLayerObjects);
          // The layer ID is added after its objects, so each layer is deleted together with its
          // content in one deleteObjects call.
          aObjects.Add(aLayerId);
          }

        deleteObjects(aObjects);
        }
      }

    //---------------------------------------------------
    /// <summary>
    /// Normaler Vergleich zweier Integer-Werte.
    /// </summary>
    /// <param name="theValue1">Erste Integerzahl</param>
    /// <param name="theValue2">Zweite Integerzahl</param>
    /// <returns>-1 für kleiner, 0 für gleich, 1 für größer</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private int CompareIntNormal(int theValue1,
                                 int theValue2)
      {
      // This is ascending order for List.Sort. CompareIntReversed gives descending order.
      if(theValue1 < theValue2)
        return -1;
      else if(theValue1 > theValue2)
        return 1;
      else
        return 0;
      }

    //---------------------------------------------------
    /// <summary>
    /// Vergleich zweier Integer-Werte gedreht.
    /// </summary>
    /// <param name="theValue1">Erste Integerzahl</param>
    /// <param name="theValue2">Zweite Integerzahl</param>
    /// <returns>-1 für kleiner, 0 für gleich, 1 für größer</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private int CompareIntReversed(int theValue1,
                                   int theValue2)
      {
      if(theValue1 < theValue2)
        return 1;
      else if(theValue1 > theValue2)
        return -1;
      else
        return 0;
      }

    //---------------------------------------------------
    /// <summary>
    /// Gemeinsame Verwaltung einer Layerverschiebung hoch/runter.
    /// </summary>
    /// <param name="theIndexChage">Aenderung 1 = runter, -1 = rauf</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void onUpDownLayer(int theIndexChage)
      {
      // Event für Layer deaktivieren
      UserChange = false;

      // Alle markierten Zeilen
      List<int> aSelRow = new List<int>(myLayerView.SelectedRows.Count);

      // The rows are sorted in the direction of the move, so the row nearest the edge moves first.
      // With any other order, a selected row could be pushed back over a selected row that had
      // just moved.
      foreach(DataGridViewRow aObjectRow in myLayerView.SelectedRows)
        aSelRow.Add(aObjectRow.Index);

      // Beim Hochschieben oben, beim Runterschieben unten beginnen
      if(theIndexChage < 0)
        aSelRow.Sort(CompareIntNormal);
      else
        aSelRow.Sort(CompareIntReversed);

      // Zeilen, die nach dem Verschieben markiert werden
      Dictionary<int, bool> aSelectAfter = new Dictionary<int, bool>();
      // Layer, deren Darstellung aktualisiert werden muss
      Dictionary<int, bool> aSet = new Dictionary<int, bool>();
      // Neue Z-Order je Layer Id
      Dictionary<int, int> aMapData = new Dictionary<int, int>();

      // aSelRow holds indices taken before the move. These stay correct only because each row
      // stops before the next selected row's old position, and rows that already moved were never
      // skipped over.
      foreach(int aSelIndex in aSelRow)
        {
        DataGridViewRow aRow = myLayerView.Rows[aSelIndex];
        int aIndex = aSelIndex;
        // Wurde bereits ein sichtbarer Layer übersprungen
        bool aPassedVisible = false;

        // A row keeps moving past hidden rows and stops after it has passed one visible row.
        // Example: rows 2 (hidden), 3 (visible) and 4 (visible) lie below a row at 1 that moves
        // down. It swaps into 2, then 3, and stops before 4. A hidden row is still swapped in the
        // grid and in the Z-order, even though no one sees it move.
        while(true)
          {
          int aIndexNew = aIndex + theIndexChage;

          // Neue Position muss gültig sein
          if(aIndexNew < 0 || aIndexNew >= myLayerView.Rows.Count)
            break;

          // Unsichtbare Layer werden übersprungen, nur ein
          // sichtbarer Layer wird überholt
          if(myLayerView.Rows[aIndexNew].Visible)
            {
            if(aPassedVisible)
              break;

            aPassedVisible = true;
            }

          int aLayerId = (int) myLayerView.Rows[aIndex].Tag;
          int aOtherLayerId = (int) myLayerView.Rows[aIndexNew].Tag;

          // Alte Werte merken
          int aZOrder = myGetModel.GetZOrder(aLayerId);
          int aOtherZOrder = myGetModel.GetZOrder(aOtherLayerId);

          // The Z-order has to come from aMapData when an earlier step already swapped this layer.
          // The model still holds the old value until SetZOrder runs, so reading only the model
          // would swap stale values.
          if(aMapData.ContainsKey(aLayerId))
            aZOrder = aMapData[aLayerId];

          if(aMapData.ContainsKey(aOtherLayerId))
            aOtherZOrder = aMapData[aOtherLayerId];

          // Werte tauschen
          aMapData[aLayerId] = aOtherZOrder;
          aMapData[aOtherLayerId] = aZOrder;

          // Column 9 mirrors the swapped Z-order, so the grid matches the values passed to
          // SetZOrder.
          myLayerView.Rows[aIndex].Cells[9].Value = aOtherZOrder;
          myLayerView.Rows[aIndexNew].Cells[9].Value = aZOrder;

          // Layer verschieben
          myLayerView.Rows.RemoveAt(aIndex);
          // Removing the row first shifts every later index down by one, so inserting at aIndexNew
          // leaves the row exactly one step from where it was, whether it moves up or down.
          myLayerView.Rows.Insert(aIndexNew, aRow);

          // Both layers of every swap are refreshed, including hidden ones that were only skipped.
          aSet[aLayerId] = false;
          aSet[aOtherLayerId] = false;

          aIndex = aIndexNew;
          }

        // The final index is recorded only after every row has moved. Once all moves are done, the
        // recorded indices point at the moved layers again.
        aSelectAfter[aIndex] = false;
        }

      // Neue Werte setzen
      mySetModel.SetZOrder(aMapData);

      // Verschobene Zeilen wieder markieren
      if(aSelectAfter.Count > 0)
        foreach(DataGridViewRow aRow in myLayerView.Rows)
          aRow.Selected = aSelectAfter.ContainsKey(aRow.Index);

      // Darstellung der Layer aktualisieren
      foreach(int aObjectId in aSet.Keys)
        processPresentationChanged(aObjectId, false, false, false, true);

      // Event für Layer aktivieren
      UserChange = true;
      }

    //---------------------------------------------------
    /// <summary>
    /// Verschiebe die markierten Layer vor den aktiven Layer.
    /// </summary>
    /// <param name="theSender">Aufrufer</param>
    /// <param name="theArgs">Argumente</param>
    public void OnUpLayer(object theSender, EventArgs theArgs)
      {
      onUpDownLayer(-1);
      }

    //---------------------------------------------------
    /// <summary>
    /// Runterverschieben.
    /// </summary>
    /// <param name="theSender">Aufrufer</param>
    /// <param name="theArgs">Argumente</param>
    public void OnDownLayer(object theSender, EventArgs theArgs)
      {
      onUpDownLayer(1);
      }

    //---------------------------------------------------
    /// <summary>
    /// Selektiert alle Materialdaten aus dem übergebenem Objekt.
    /// </summary>
    /// <param name="theSelection">Verwaltung das selektierten Objekt</param>
    /// <param name="theAppend">Hinzu fügen</param>
    public override void Selected(ref ISelectionData theSelection,
                                  Boolean theAppend)
      {
      // Selektierte Startids
      List<int> aSelectedIds = new List<int>();

      // Ermittle alle selektierten Startlayer
      foreach(DataGridViewRow aRow in myLayerView.Rows)
        {
      // Rows without an int Tag are skipped, because the casts that follow would throw for them.
      if(aRow == null || aRow.Tag == null || !(aRow.Tag is int))
        continue;

      if(!aRow.Selected)
            continue;

      // Only rows whose column 2 is true hand their objects to the selection. The cast throws if
      // that cell holds null.
      if(!(bool) aRow.Cells[2].Value)
        continue;

          // The objects of each layer are handed on, not the layer IDs themselves.
          IList<int> aLayerObjects = myGetModel.GetReferencedObjects((int) aRow.Tag);
          if(aLayerObjects != null)
            aSelectedIds.AddRange(aLayerObjects);
          }

      // Ziel setzen markieren
      theSelection.SetSelected(aSelectedIds, theAppend);
      }

    //---------------------------------------------------
    /// <summary>
    /// Diese Methode gibt er Auskunft, welche Layer aktuell im
    /// Controller selektiert sind.
    /// </summary>
    /// <returns>Liste der selektierten Layer</returns>
    public IList<int> GetSelectedLayers()
      {
      IList<int> aResult = new List<int>();

      // Alle selektierten Objekt
      if(myLayerView != null && myLayerView.Rows != null &&
         myLayerView.Rows.GetRowCount(DataGridViewElementStates.Selected) > 0)
        {
        foreach(DataGridViewRow aRow in myLayerView.Rows)
        {
        // An empty list is returned when nothing is selected or the grid is missing, never null.
        if(aRow.Selected && aRow.Tag != null && aRow.Tag is int)
          aResult.Add((int) aRow.Tag);
            }
        }

      return aResult;
      }

    //---------------------------------------------------
    /// <summary>
    /// Ueberfuehred die Objekt in Layer Ids.
    /// </summary>
    /// <param name="theObjectIds">Objekt die es zu ermitteln gilt</param>
    /// <returns>Layer Ids der Objekte</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private IList<int> getLayers(IList<int> theObjectIds)
      {
      return myGetModel.GetObjectLayer(theObjectIds);
      }

    //---------------------------------------------------
    /// <summary>
    /// Diese Methode sorgt dafür, dass die im Selection
    /// Objekt vorhandenen Objekte im View markiert werden.
    /// </summary>
    /// <param name="theSelection">Verwaltung der gewählten Id´s</param>
    /// <param name="theSource">View mit diesem Aufruf</param>
    public override void SetSelected(ISelectionData theSelection,
                                     ISelectionView theSource)
      {
      // A null selection leaves the grid unchanged rather than clearing it.
      if(theSelection == null)
        return;

      // Prinzipbedingt kann Rückmeldung nur Backloop
      // Problematik sein. Darum beim ersten Mal sofort
      // raus gehen.
      if(theSource == this)
        return;

      // The IDs in the selection are turned into layer IDs before the rows are marked.
      processSelected(getLayers(theSelection.GetSelected()));
      }

    //---------------------------------------------------
    /// <summary>
    /// Macht die Selektion in der Ansicht
    /// </summary>
    /// <param name="theLayerIDs">Liste</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void processSelected(IList<int> theLayerIDs)
      {
      // Event für Layer deaktivieren
      UserChange = false;

      // Handelt es sich um das erste Aufrufen?
      bool aIsFirst = true;

      // Layer selektieren bzw. deselektieren
      foreach(DataGridViewRow aRow in myLayerView.Rows)
        {
      // A null list clears every row. The cast assumes every row has an int Tag, unlike Selected.
      if(theLayerIDs != null && theLayerIDs.Contains((int) aRow.Tag))
          {
          aRow.Selected = true;

          // Setzen auf den ersten sichtbaren Layer
          if(aIsFirst && aRow.Visible)
            {
            // The grid scrolls only to the first visible match, because
            // FirstDisplayedScrollingRowIndex cannot point at a hidden row.
            myLayerView.FirstDisplayedScrollingRowIndex = aRow.Index;
            aIsFirst = false;
            }
          }
      else
        aRow.Selected = false;
      }

      // Event für Zeilen aktivieren
      UserChange = true;
      }

    //---------------------------------------------------
    /// <summary>
    /// Ermitteln aller angezeigten Layer.
    /// </summary>
    public IEnumerable<int> Displayed
      {
      get
        {
        if(Document != null)
          return Document.GetObjects(ObjectType.Layerdata);

        // Callers get null, not an empty sequence, when no document is loaded.
        return null;
        }
      }

    //---------------------------------------------------
    /// <summary>
    /// Aktuellen Wert ersetzen.
    /// </summary>
    /// <param name="theLayerID">LayerID</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateNumberOfObjects(int theLayerID)
      {
    // An ID with no row is ignored, so updates for unknown or removed layers do nothing.
    if(!myIdToRowMap.ContainsKey(theLayerID))
        return;

    DataGridViewRow aRow = myIdToRowMap[theLayerID];

      int value = getLayersObjectsCount(theLayerID);

      // Column 8 holds the count. The name in column 0 is formatted again with the same count, so
      // both stay in step.
      aRow.Cells[8].Value = value;
    aRow.Cells[0].Value =
      string.Format(myLayerView.nameCellFormatter,
        myGetModel.GetLayerNameById(theLayerID), value);
      updateCellStyle(aRow, value);
      }
    }

  //============================================
  // End of Source File
  //============================================
  }
