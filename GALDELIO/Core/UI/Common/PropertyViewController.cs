/*
 * Connects the application's selection to a WinForms PropertyGrid. A selection arrives through
 * SetSelected and is shown at once if the grid is visible. If the grid is hidden or absent, the
 * selection is kept in myPending and shown when VisibleChanged reports the grid visible.
 * processSelected moves to the grid's UI thread, detaches the old property objects, asks the
 * property factory for new ones and assigns them. updateSorting then uses reflection on the grid's
 * non-public members to reorder and expand categories, combining the object's ISortable order with
 * expansions remembered by onSelectedGridItemChanged.
 */
using System;
using System.Collections;
using System.Collections.Generic   ;
using System.Reflection;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;

namespace GALDELIO.Core.UI.Common
{
  public sealed partial class PropertyViewController : SelectionView
  {
    #region Implementation of IView
    /// <summary>
    /// When the grid becomes visible, a selection that arrived while it was hidden is shown. Then
    /// categories are reordered without changing their expansion.
    /// </summary>
    private void onVisibleChanged(object sender, EventArgs e)
    {
      if (myPropGrid != null && myPropGrid.Visible)
      {
        if (myPending != null)
        {
          processSelected(myPending.GetSelectedExtended());
        }
      }
      updateSorting(false);
    }

    /// <summary>
    /// Matches processSelected so that the call can be marshalled onto the grid's UI thread.
    /// </summary>
    private delegate void ProcessDelegate(IList<ObjectWithComponents> theSelected);

    /// <summary>
    /// Used to store expanded/collapsed categories
    /// </summary>
    IList<string> myExpandedObjectCategories;
    /// <summary>
    /// Used to save expanded categories for last selected object
    /// </summary>
    private object myLastSelectedObject;
    /// <summary>
    /// Set only by the constructor and may be null; SetSelected, processSelected and
    /// onVisibleChanged check it before use.
    /// </summary>
    private PropertyGrid myPropGrid;

    /// <summary>
    /// Property provider, used to populate the PropertyGrid
    /// </summary>
    private IPropertyFactory myPropertyFactory;

    /// <summary>
    /// Holds a selection received while the grid was absent or hidden; processSelected clears it
    /// after a successful update.
    /// </summary>
    private ISelectionData myPending;

    /// <summary>
    /// Sets the grid property factory which provide property grid with the data
    /// </summary>
    public IPropertyFactory PropertyFactory
    {
      get
      {
        return myPropertyFactory;
      }
      set
      {
        myPropertyFactory = value;
      }
    }
    #endregion

    #region Implementation of IView
    /// <summary>
    /// Left empty, as are InvertSelection and SelectAll; this view only reflects selections pushed
    /// to it through SetSelected.
    /// </summary>
    public override void Selected(ref ISelectionData theSelection, bool theAppend)
    {

    }

    public override void InvertSelection()
    {

    }

    public override void SelectAll()
    {

    }

    public override ViewType Type()
    {
      return ViewType.Propertyview;
    }

    public override IDocument Document
    {
      get
      {
        return base.Document;
      }
      set
      {
        base.Document = value;
        // The factory is dereferenced without a null check, so it must be set before a document is
        // assigned.
        myPropertyFactory.Document = value;
        // Null is passed as the selection so that the grid is rebuilt from the factory for the new
        // document.
        processSelected(null);
      }
    }

    #endregion

    #region Implementation of ISelectionView
    public override void SetSelected(ISelectionData theSelection, ISelectionView theSource)
    {
      /// Rare case - this view may have no grid after constructor and who will call Populate using theSelection?
      if (myPropGrid == null)
      {
        myPending = theSelection;
        return;
      }
      if (myPropGrid.Visible)
      {
        // Only a visible grid is filled; a hidden one defers the work to onVisibleChanged.
        processSelected(theSelection.GetSelectedExtended());
      }
      /// Avoids unnecessary update when the view is not visible
      else
      {
        myPending = theSelection;
      }
    }

    private void processSelected(IList<ObjectWithComponents> theSelected)
    {
      // Nothing happens unless the document has an active SelectionView, a grid and a factory;
      // myPending is then left as it was.
      var view = Document?.ActiveView as SelectionView;
      if (view != null && myPropGrid != null && myPropertyFactory != null)
      {
        if (myPropGrid.InvokeRequired)
        {
          // Invoke blocks the calling thread until the grid's thread has run processSelected.
          myPropGrid.Invoke(new ProcessDelegate(processSelected), theSelected);
          return;
        }

        // The previous property objects are detached before the grid is given new ones.
        detachPropertyObject();

        bool sortAll = true;
        var tmp = myPropertyFactory.GetProperties(theSelected);
        if (tmp != null && tmp.Length > 0)
          sortAll = !ReferenceEquals(tmp[0], myPropGrid.SelectedObject);

        myPropGrid.SelectedObjects = tmp;
        updateSorting(sortAll);
        myPending = null;
      }
    }

    public override void SetSelectedInverse(ISelectionData theSelection)
    {
      processSelected(null);
    }

    #endregion

    /// <summary>
    /// Expansion changes are recorded only while the same PropertyIObject stays selected; the first
    /// event after a switch only records the new object in myLastSelectedObject.
    /// </summary>
    private void onSelectedGridItemChanged(object sender, SelectedGridItemChangedEventArgs e)
    {
      if (!(myPropGrid.SelectedObjects[0] is PropertyIObject)) return;

      if (myPropGrid.SelectedObjects[0].Equals(myLastSelectedObject))
      {
        if (!e.NewSelection.Expanded)
        {
          myExpandedObjectCategories.Remove(e.NewSelection.Label);
        }
        else
        {
          myExpandedObjectCategories.Add(e.NewSelection.Label);
        }
      }
      myLastSelectedObject = myPropGrid.SelectedObjects[0];
    }

    public void UpdateView()
    {
      Refresh();
    }

    public void Refresh()
    {
      // Off the UI thread the refresh is queued with BeginInvoke, and Refresh returns without
      // waiting.
      if (myPropGrid.InvokeRequired)
      {
        myPropGrid.BeginInvoke(new MethodInvoker(delegate () { implRefresh(); }));
      }
      else
      {
        implRefresh();
      }
    }


    private void implRefresh()
    {
      // The grid's non-public SavedExpandedState flag is set around the refresh and reset
      // afterwards; if reflection does not find it, the refresh runs without it.
      var tmp = myPropGrid.GetType().GetProperty("SavedExpandedState", BindingFlags.Instance | BindingFlags.NonPublic);
      if (tmp != null)
        tmp.SetValue(myPropGrid, true, null);

      myPropGrid.Refresh();
      updateSorting(false);
      if (tmp != null)
        tmp.SetValue(myPropGrid, false, null);

      myPropGrid.Update();
    }

    /// <summary>
    /// Arrange items and expand specified categories in the right order
    /// </summary>
    /// <param name="theUpdateExpanded">Specifies whether categories need to be expanded/collapsed.
    /// This value should be true when an object is selected, but is not last selected.</param>
    private void updateSorting(bool theUpdateExpanded)
    {
      // Categories are arranged only when exactly one object is shown.
      if (myPropGrid.SelectedObjects == null || myPropGrid.SelectedObjects.GetLength(0) != 1)
        return;

      // Any object other than a PropertyIObject clears the remembered expansions.
      if (!(myPropGrid.SelectedObjects[0] is PropertyIObject))
        myExpandedObjectCategories.Clear();

      var sortable = myPropGrid.SelectedObjects[0] as ISortable;
      if (sortable == null)
        return;

      bool sorted = false;
      IDictionary<string, bool> sortedCategories = sortable.GetSortedCategories();
      // Maps each category to its position in enumeration order; for General, Geometry, Material
      // this gives 0, 1, 2, and i ends at 3.
      var sortOrder = new Dictionary<string, int>(sortedCategories.Count);

      int i = 0;
      foreach (KeyValuePair<string, bool> pair in sortedCategories)
      {
        sortOrder.Add(pair.Key, i);
        i++;
      }

      object tree = null;
      // The grid's internal view and its SelectedGridItem are reached through non-public members;
      // if any of them is missing, nothing is sorted.
      FieldInfo selGridView =
        myPropGrid.GetType().GetField("selectedGridView", BindingFlags.Instance | BindingFlags.NonPublic);
      if (selGridView != null)
        tree = selGridView.GetValue(myPropGrid);

      object selectedGridItem = null;
      if (tree != null)
      {
        PropertyInfo selGridItemProp = tree.GetType().GetProperty("SelectedGridItem", BindingFlags.Instance | BindingFlags.NonPublic);
        if (selGridItemProp != null)
          selectedGridItem = selGridItemProp.GetValue(tree, null);
      }

      var items = selectedGridItem as ICollection;
      if (items != null && items.Count > 1)
      {
        MethodInfo sortPropertiesMethod = selectedGridItem.GetType().GetMethod("PopulateList",
          BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (sortPropertiesMethod != null)
        {
          ParameterInfo[] parameters = sortPropertiesMethod.GetParameters();
          // The array uses the element type of PopulateList's first parameter, so it can be passed
          // straight back to that method.
          Array sortOrderArray = Array.CreateInstance(parameters[0].ParameterType.GetElementType(), items.Count);
          items.CopyTo(sortOrderArray, 0);

          int[] newSortIndex = new int[sortOrderArray.Length];

          for (int index = 0; index < sortOrderArray.Length; index++)
          {
            // Categories not listed by the ISortable default to i; with three listed categories,
            // an unlisted one gets 3 and sorts after them.
            newSortIndex[index] = i;
            object current = sortOrderArray.GetValue(index);

            PropertyInfo categoryProperty = current.GetType().GetProperty("Category");
            if (categoryProperty == null)
              continue;

            string categoryName = categoryProperty.GetValue(current, null) as string;
            if (sortOrder.ContainsKey(categoryName))
              newSortIndex[index] = sortOrder[categoryName];

            if (theUpdateExpanded && sortedCategories.ContainsKey(categoryName))
            {
              PropertyInfo expandedProperty = current.GetType().GetProperty("Expanded");
              if (expandedProperty != null)
              {
                // A category is expanded if the ISortable marks it true or the user expanded it
                // earlier on this object.
                expandedProperty.SetValue(current,
                                          sortedCategories[categoryName] || myExpandedObjectCategories.Contains(categoryName),
                                          null);
              }
            }
          }

          // Sorts the grid items in step with their index keys.
          Array.Sort(newSortIndex, sortOrderArray);

          MethodInfo sortPropertiesMethodOverride = selectedGridItem.GetType().GetMethod("PopulateListOverride",
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
          // PopulateListOverride, if it exists, runs before PopulateList receives the reordered
          // items.
          if (sortPropertiesMethodOverride != null)
            sortPropertiesMethodOverride.Invoke(selectedGridItem, null);

          sortPropertiesMethod.Invoke(selectedGridItem, new object[] { sortOrderArray });
          sorted = true;
        }
      }

      if (!sorted)
        return;

      // The remaining reflective calls run only after a reorder, and each is skipped when its
      // member is not found.
      MethodInfo gridMethod = myPropGrid.GetType().GetMethod("", BindingFlags.Instance | BindingFlags.NonPublic);
      if (gridMethod != null)
        gridMethod.Invoke(myPropGrid, new object[] { (ushort)1, true });

      FieldInfo gridField = myPropGrid.GetType().GetField("", BindingFlags.Instance | BindingFlags.NonPublic);
      if (gridField == null)
        return;

      object gridPart = gridField.GetValue(myPropGrid);
      if (gridPart == null)
        return;

      MethodInfo gridPartMethod = gridPart.GetType().GetMethod("", System.Type.EmptyTypes);
      if (gridPartMethod != null)
        gridPartMethod.Invoke(gridPart, null);
    }

    /// <summary>
    /// Shows the properties of the selected objects in the given grid.
    /// </summary>
    public PropertyViewController(PropertyGrid theGrid)
    {
      myPropGrid = theGrid;
      myExpandedObjectCategories = new List<string>();
      // A null grid gets no event handlers, so this controller then only updates through
      // SetSelected storing myPending.
      if (myPropGrid != null)
      {
        myPropGrid.VisibleChanged += onVisibleChanged;
        myPropGrid.SelectedGridItemChanged += onSelectedGridItemChanged;
      }
    }

    public void SetPropertyFactory(IPropertyFactory theFactory)
    {
      // Same effect as assigning the PropertyFactory property.
      myPropertyFactory = theFactory;
    }

    /// <summary>
    /// Detaches the property objects shown until now from their objects before others are shown.
    /// </summary>
    private void detachPropertyObject()
    {
      if (myPropGrid.SelectedObjects == null)
        return;
      // Only PropertyIObject entries are detached; other shown objects are left untouched.
      foreach (object anObject in myPropGrid.SelectedObjects)
      {
        PropertyIObject aPropertyObject = anObject as PropertyIObject;
        if (aPropertyObject != null)
          aPropertyObject.Detach();
      }
    }
  }
}
