namespace GALDELIO.Core.OCC.Common
{
  using System.Collections.Generic;
  using System.Runtime.InteropServices;
  using GALDELIO.Core.IContracts;

  /// <summary>
  /// The selected objects of a document, with the curve and element a selection of a toolpath
  /// part names, and the selection sorted by object type.
  /// </summary>
  public class SelectionData : ISelectionData
  {
    /// <summary>
    /// The selected objects with their sub parts, in selection order.
    /// </summary>
    protected List<ObjectWithComponents> mySelMapWSP;

    /// <summary>
    /// The selected objects by type; computed on request.
    /// </summary>
    protected Dictionary<ObjectType, IList<int>> myTypeToObjs;

    protected IDocument myDocument;

    private GCHandle myNativeSelection;

    public SelectionData()
    {
      mySelMapWSP = new List<ObjectWithComponents>();
    }

    /// <summary>
    /// Sets the document the selected objects belong to.
    /// </summary>
    public IDocument Document
    {
      get { return myDocument; }
      set
      {
        myDocument = value;
        clearComputed();
      }
    }

    public IList<int> GetSelected()
    {
      var result = new List<int>();
      foreach (ObjectWithComponents selected in mySelMapWSP)
      {
        if (!result.Contains(selected.ID))
        {
          result.Add(selected.ID);
        }
      }
      return result;
    }

    public IList<ObjectWithComponents> GetSelectedExtended()
    {
      return new List<ObjectWithComponents>(mySelMapWSP);
    }

    public IDictionary<ObjectType, IList<int>> GetSelectedByType()
    {
      if (myTypeToObjs == null)
      {
        computeSelection();
      }
      return myTypeToObjs;
    }

    public void SetSelected(IEnumerable<int> theIDs, bool theAppend)
    {
      var objects = new List<ObjectWithComponents>();
      foreach (int id in theIDs)
      {
        objects.Add(new ObjectWithComponents(id, -1, -1));
      }
      SetSelectedExtended(objects, theAppend);
    }

    public void SetSelectedExtended(IEnumerable<ObjectWithComponents> theIDs, bool theAppend)
    {
      if (!theAppend)
      {
        mySelMapWSP.Clear();
      }
      foreach (ObjectWithComponents selected in theIDs)
      {
        if (!mySelMapWSP.Contains(selected))
        {
          mySelMapWSP.Add(selected);
        }
      }
      clearComputed();
    }

    /// <summary>
    /// Appends objects to the selection; the computed parts are recomputed when updateRefObjs is
    /// set, else dropped.
    /// </summary>
    public void AppendToSelection(IList<int> theObjects, bool updateRefObjs, ISelectionView theSourceView)
    {
      SetSelected(theObjects, true);
      if (updateRefObjs)
      {
        computeSelection();
      }
    }

    /// <summary>
    /// Keeps only the selected objects every filter accepts.
    /// </summary>
    public void FilterObjects(IList<ISelectionFilter> theFilters)
    {
      if (theFilters == null || theFilters.Count == 0)
      {
        return;
      }
      mySelMapWSP.RemoveAll(selected => !Module1.IsOk(theFilters, selected.ID));
      clearComputed();
    }

    public void Clear()
    {
      mySelMapWSP.Clear();
      clearComputed();
    }

    /// <summary>
    /// Copies the selection into another selection data object.
    /// </summary>
    public virtual void CopyTo(SelectionData theDestination)
    {
      if (theDestination != null)
      {
        theDestination.myDocument = myDocument;
        theDestination.mySelMapWSP = new List<ObjectWithComponents>(mySelMapWSP);
        theDestination.clearComputed();
      }
    }

    /// <summary>
    /// Gets the selection with sub parts as the native selection map the views take; it stays
    /// valid as long as this object.
    /// </summary>
    public unsafe void* GetSelectedWithSubPart()
    {
      if (!myNativeSelection.IsAllocated)
      {
        myNativeSelection = GCHandle.Alloc(mySelMapWSP);
      }
      return (void*)GCHandle.ToIntPtr(myNativeSelection);
    }

    /// <summary>
    /// Drops what was computed from the selection.
    /// </summary>
    protected virtual void clearComputed()
    {
      myTypeToObjs = null;
    }

    /// <summary>
    /// Sets up the containers of the computed parts.
    /// </summary>
    protected virtual void initData()
    {
      myTypeToObjs = new Dictionary<ObjectType, IList<int>>();
    }

    /// <summary>
    /// Sorts the selected objects by their type in the document.
    /// </summary>
    protected virtual void computeSelection()
    {
      initData();
      foreach (int id in GetSelected())
      {
        ObjectType type = myDocument == null ? ObjectType.Undefined : myDocument.GetObjectType(id);
        IList<int> objects;
        if (!myTypeToObjs.TryGetValue(type, out objects))
        {
          objects = new List<int>();
          myTypeToObjs[type] = objects;
        }
        objects.Add(id);
      }
    }
  }

  /// <summary>
  /// Helpers on the selection map.
  /// </summary>
  internal static class PlateauWSP_MapFonctions
  {
    internal static bool fMap_IsEmpty(ref List<ObjectWithComponents> theMap)
    {
      return theMap == null || theMap.Count == 0;
    }
  }
}
