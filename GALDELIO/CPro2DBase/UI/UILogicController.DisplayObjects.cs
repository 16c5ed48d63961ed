/*
 * Routes newly created document objects into the object list, toolpath list, property view, layer
 * view and the 2D and 3D graphic views. DisplayNewObjects sorts the incoming IDs into an
 * ID-to-type map and a type-to-IDs map, drops pattern texts when a Global flag is set, and then
 * either runs the full DisplayObjects pass or, when the layer view raised the event, only redraws
 * the graphic views. For the two lists, getObjectsForGeomView and getObjectsForToolpathView build
 * maps from a parent node ID to the IDs shown beneath it, and each pair is handed to
 * DisplayController.Display. Root nodes come from myDataViewRootObjects, and parent lookups go
 * through the shared layer, phase and toolpath models. Objects on hidden layers or in hidden
 * phases are filtered out before they reach the graphic views.
 */
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.OCC.Algo;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
namespace GALDELIO.CPro2DBase.UI
{
  public abstract partial class UILogicController : GALDELIO.Core.UI.UILogicController
  {

    #region Getting objects to 3DViews

    /// <summary>
    /// Builds the object-list layout as parent node to child IDs. Geometry containers, and the
    /// aperture lists owning the passed apertures, go under the Alaz root, and each such aperture
    /// list also becomes the parent of its apertures. Geom25 objects go under their group or the
    /// Alaz root. Property containers go under the Operation root and texts under the VirtualAlaz
    /// root.
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    protected virtual IDictionary<int, IList<int>> getObjectsForGeomView(
      IList<int> theObjectIDs, Dictionary<int, ObjectType> theObjToType, Dictionary<ObjectType, IList<int>> theTypeToObjs)
    {

      // The result is sorted by key, so the -1 entry comes before every real root or group ID.
      // The roots are those setDocument registers besides the layers', toolpaths', phases' and tools':
      // the geometry's (geometry containers with their aperture lists, and 2.5D geometry, which
      // merges into that entry), the property containers' and the texts' (geometry containers too).
      SortedDictionary<int, IList<int>> aResult = new SortedDictionary<int, IList<int>>();

      // Children of the Alaz root, with no duplicates; Contains is a linear scan per aperture.
      List<int> aGeomObjects = new List<int>();

      // Aperture list ID to the passed apertures that belong to it.
      Dictionary<int, IList<int>> aApertureLists = new Dictionary<int, IList<int>>();

      if (theTypeToObjs.ContainsKey(ObjectType.GeomContainer))
      {
        aGeomObjects.AddRange(theTypeToObjs[ObjectType.GeomContainer]);
      }

      if (theTypeToObjs.ContainsKey(ObjectType.Aperture))
      {
        ApertureListModel anApertureModel =
          new ApertureListModel(Document as OccDocument, string.Empty);

        foreach (int aApertureID in theTypeToObjs[ObjectType.Aperture])
        {
          // Example: apertures 11 and 12 both in list 5 add 5 once to aGeomObjects and give
          // aApertureLists[5] = [11, 12].
          int aCurrentApertureList = anApertureModel.GetApertureListOfAperture(aApertureID);
          if (!aGeomObjects.Contains(aCurrentApertureList))  
          {
            aGeomObjects.Add(aCurrentApertureList);
          }

          if (!aApertureLists.ContainsKey(aCurrentApertureList))
          {
            aApertureLists[aCurrentApertureList] = new List<int>();
          }

          aApertureLists[aCurrentApertureList].Add(aApertureID);
        }
      }

      if (aGeomObjects.Count > 0)
      {
        // The entry is only created when there is something to list, so an empty selection adds no
        // Alaz child entry here.
        aResult[myDataViewRootObjects[ObjectType.Alaz]] = aGeomObjects;
        foreach (KeyValuePair<int, IList<int>> pair in aApertureLists)
        {
          // Each aperture list is a child of the Alaz root and at the same time the parent of its
          // own apertures.
          aResult[pair.Key] = pair.Value;
        }

      }

      // The preference (as Settings > Options stores it) overrides the default only when a stored value exists.
      bool aGroupGeomObjects = Convert.ToBoolean(GetDefaultParameterValue(
        (int)Parameter2DBase.ShowGeomInDataView));

      if (PreferencesController.IsValueFound(CPCommon.SETTINGS_SHOW_GEOM_IN_DATA, SettingsDiverse.SETTINGS_ID))
      {
        aGroupGeomObjects = PreferencesController.GetBoolValue(CPCommon.SETTINGS_SHOW_GEOM_IN_DATA,
          SettingsDiverse.SETTINGS_ID);
      }

      #region Geom Groups
      if (theTypeToObjs.ContainsKey(ObjectType.Geom25))
      {
        GroupModel aGroupModel = new GroupModel(Document as OccDocument);

        // Keys are group IDs, with -1 for objects outside any group, as the check below shows.
        IDictionary<int, IList<int>> aGroups = aGroupModel.GetObjectsGroup(
          theTypeToObjs[ObjectType.Geom25], aGroupGeomObjects);

        foreach (KeyValuePair<int, IList<int>> aPair in aGroups)
        {
          int aGroup = aPair.Key;
          if (aGroup == -1)
          {
            //-1 means: no group
            aGroup = myDataViewRootObjects[ObjectType.Alaz];
          }

          // Example: for {7: [20, 21], -1: [22]}, grouping on gives aResult[7] = [20, 21] and adds
          // 22 to the Alaz root entry. Grouping off gives aResult[-1] = [7], and the ungrouped
          // object 22 is not listed by this block.
          if (aGroupGeomObjects)
          {
            if (!aResult.ContainsKey(aGroup))
            {
              aResult.Add(aGroup, aPair.Value);
            }
            else
            {
              ((List<int>)aResult[aGroup]).AddRange(aPair.Value);
            }
          }
          else
          {
            if (aGroup != myDataViewRootObjects[ObjectType.Alaz])
            {
              if (!aResult.ContainsKey(-1))
              {
                aResult[-1] = new List<int>();
              }
              aResult[-1].Add(aGroup);
            }
          }

        }
      }
      #endregion

      if (theTypeToObjs.ContainsKey(ObjectType.PropertyContainer))
      {
        // The list instance from theTypeToObjs is stored as it is, not copied.
        aResult[myDataViewRootObjects[ObjectType.Operation]] =
          theTypeToObjs[ObjectType.PropertyContainer];
      }

      if (theTypeToObjs.ContainsKey(ObjectType.Text))
      {
        aResult[myDataViewRootObjects[ObjectType.VirtualAlaz]] = theTypeToObjs[ObjectType.Text];
      }

      return aResult;
    }

    /// <summary>
    /// Builds the toolpath-list layout as parent node to child IDs. Algorithms are listed at top
    /// level (-1), each with its toolpaths. Phases go under the Phase root, each with its
    /// toolpaths. Passed toolpaths go under the Toolpath root. Grouped toolpaths are replaced by
    /// their group ID, and each passed toolpath is also attached to its algorithm and phase.
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    protected virtual IDictionary<int, IList<int>> getObjectsForToolpathView(
      IList<int> theObjectIDs,
      Dictionary<int, ObjectType> theObjToType, Dictionary<ObjectType, IList<int>> theTypeToObjs)
    {

      SortedDictionary<int, IList<int>> aResult = new SortedDictionary<int, IList<int>>();

      // Used only to list the toolpaths of each passed algorithm.
      InsulationAlgo anInsulationAlgo = new InsulationAlgo(Document as OccDocument);

      if (theTypeToObjs.ContainsKey(ObjectType.Algorithm))
      {
        // Key -1 sorts first, so the algorithm nodes are displayed before their toolpaths are
        // placed under them.
        aResult[-1] = theTypeToObjs[ObjectType.Algorithm];
        foreach (int anAlgoID in theTypeToObjs[ObjectType.Algorithm])
        {
          aResult[anAlgoID] = anInsulationAlgo.GetToolpaths(anAlgoID);
        }
      }


      if (theTypeToObjs.ContainsKey(ObjectType.Phase))
      {
        aResult[myDataViewRootObjects[ObjectType.Phase]] = theTypeToObjs[ObjectType.Phase];
        foreach (int aPhaseID in theTypeToObjs[ObjectType.Phase])
        {
          // May be null. A phase with no toolpaths gets no child entry of its own.
          IList<int> aToolpathsInPhases = myPhaseModel.GetToolpaths(aPhaseID);
          if (aToolpathsInPhases != null && aToolpathsInPhases.Count > 0)
          {
            aResult[aPhaseID] = new List<int>();
            foreach (int aToolpathId in aToolpathsInPhases)
            {
              // Example: phase 3 with toolpath 40 (ungrouped) and toolpaths 41 and 42 (both in
              // group 50) gives aResult[3] = [40, 50].
              if (!myToolpathModel.IsGrouped(aToolpathId))
              {
                aResult[aPhaseID].Add(aToolpathId);
                continue;
              }

              var aGroupId = myProcessDatas.ToolpathModel.GetGroup(aToolpathId);
              if (!aResult[aPhaseID].Contains(aGroupId))
              {
                aResult[aPhaseID].Add(aGroupId);
              }
            }
          }
        }
      }

      if (theTypeToObjs.ContainsKey(ObjectType.Toolpath))
      {
        // Ungrouped toolpaths, shown directly under the Toolpath root.
        IList<int> aToolpaths = new List<int>();
        // Group IDs of grouped toolpaths, each kept once.
        IList<int> aGroundToolpath = new List<int>();

        foreach (int aToolpathId in theTypeToObjs[ObjectType.Toolpath])
        {
          if (!myToolpathModel.IsGrouped(aToolpathId))
          {
            aToolpaths.Add(aToolpathId);
            continue;
          }

          var aGroupId = myToolpathModel.GetGroup(aToolpathId);
          if (!aGroundToolpath.Contains(aGroupId))
          {
            aGroundToolpath.Add(aGroupId);
          }
        }
        // Assigned even when empty, so the group IDs collected above are appended to this same
        // list.
        aResult[myDataViewRootObjects[ObjectType.Toolpath]] = aToolpaths;

        if (aGroundToolpath.Count > 0)
        {
          if (!aResult.ContainsKey(myDataViewRootObjects[ObjectType.Toolpath]))
          {
            aResult[myDataViewRootObjects[ObjectType.Toolpath]] = aGroundToolpath;
          }
          else
          {
            ((List<int>)aResult[myDataViewRootObjects[ObjectType.Toolpath]]).AddRange(aGroundToolpath);
          }
        }

        #region find parents
        // A passed toolpath is also placed under its algorithm and its phase, even when those
        // parents were not among the passed objects. The Contains checks keep a child from being
        // listed twice.
        foreach (int aToolpathId in theTypeToObjs[ObjectType.Toolpath])
        {

          int anAlgoId = myToolpathModel.GetAlgorithm(aToolpathId);
          if (-1 != anAlgoId)
          {
            if (!aResult.ContainsKey(anAlgoId))
            {
              aResult[anAlgoId] = new List<int>();
            }

            if (!aResult[anAlgoId].Contains(aToolpathId))
            {
              aResult[anAlgoId].Add(aToolpathId);
            }
          }

          int aPhaseId = myPhaseModel.GetPhaseOfToolpath(aToolpathId);
          if (-1 != aPhaseId)
          {
            if (!aResult.ContainsKey(aPhaseId))
            {
              aResult[aPhaseId] = new List<int>();
            }
            // An ungrouped toolpath is listed itself. For a grouped one its group ID is listed
            // instead, once per phase, however many of its toolpaths are passed.
            if (aToolpaths.Contains(aToolpathId))
            {
              if (!aResult[aPhaseId].Contains(aToolpathId))
              {
                aResult[aPhaseId].Add(aToolpathId);
              }
            }
            else
            {
              int aParentGroupId = myToolpathModel.GetGroup(aToolpathId);
              if (!aResult[aPhaseId].Contains(aParentGroupId))
              {
                aResult[aPhaseId].Add(aParentGroupId);
              }
            }
          }
        }
        #endregion // find parents

      }
      return aResult;
    }

    /// <summary>
    /// Collects the IDs that must not be drawn: every object referenced by a hidden layer and every
    /// toolpath of a hidden phase. It scans all layers and phases of the document, not only those
    /// of the new objects.
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    protected IList<int> getInvisibleObjects()
    {
      List<int> aObjectsToHide = new List<int>();

      foreach (int aLayerObject in Document.GetObjects(ObjectType.Layer))
      {
        if (!myLayerModel.GetIsVisible(aLayerObject))
        {
          var anAllObjectsInLayer = myLayerModel.GetAllReferencedObjects(aLayerObject);
          if (anAllObjectsInLayer != null)
          {
            aObjectsToHide.AddRange(anAllObjectsInLayer);
          }
        }
      }
      foreach (int aMachPhase in Document.GetObjects(ObjectType.Phase))
      {
        if (!myPhaseModel.GetIsVisible(aMachPhase))
        {
          IList<int> aToolpathsInPhase = myPhaseModel.GetToolpaths(aMachPhase);
          if (aToolpathsInPhase != null)
          {
            aObjectsToHide.AddRange(aToolpathsInPhase);
          }
        }
      }
      return aObjectsToHide;
    }

    /// <summary>
    /// When the Global flag is set, removes text containers whose geometry type is Pattern from all
    /// three collections. This changes the caller's data in place.
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    private void excludeTemporaryObjects(
      IList<int> theObjectIDs, Dictionary<int, ObjectType> theObjToType,
      Dictionary<ObjectType, IList<int>> theTypeToObjs
      )
    {
      if (Global.CPRO4_2DBASE_BUG_0001416)
      {
        List<int> aToExcludeGeomContainers = new List<int>();

        GeomModel aGeomModel = new GeomModel(Document as OccDocument);


        if (theTypeToObjs.ContainsKey(ObjectType.Text))
        {
          IList<int> aGeomContainers = theTypeToObjs[ObjectType.Text];
          foreach (int aContainer in aGeomContainers)
          {
            if (aGeomModel.GetType(aContainer) == Geom25Type.Pattern)
            {
              // Matches are collected first, because removing from aGeomContainers while it is
              // being enumerated would invalidate the enumeration.
              aToExcludeGeomContainers.Add(aContainer);
            }
          }

          foreach (int aContainer in aToExcludeGeomContainers)
          {
            // This is the event's own ID list, so the later steps of DisplayNewObjects no longer
            // see these containers.
            theObjectIDs.Remove(aContainer);
            theObjToType.Remove(aContainer);
            aGeomContainers.Remove(aContainer);
          }
        }
      }

    }

    /// <summary>
    /// Returns null for a null or empty source, and returns the source instance itself when there
    /// is nothing to exclude. Otherwise it returns a copy with one occurrence of each excluded ID
    /// removed. Example: [1, 2, 3] minus [2, 9] gives [1, 3].
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    protected IList<int> excludeFromList(IList<int> theSourceObjects, IList<int> theObjectsToExclude)
    {
      IList<int> aFilteredList = null;

      if (theSourceObjects != null && theSourceObjects.Count > 0)
      {
        if (theObjectsToExclude == null || theObjectsToExclude.Count == 0)
        {
          aFilteredList = theSourceObjects;
        }
        else
        {
          aFilteredList = new List<int>(theSourceObjects);
          foreach (int anObjID in theObjectsToExclude)
          {
            aFilteredList.Remove(anObjID);
          }
        }
      }
      return aFilteredList;
    }

    /// <summary>
    /// Returns the passed tools whose pure-virtual state equals theIsPureVirtual, in their input
    /// order. Without Tool entries it returns an empty list.
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    private IList<int> getTools(
      Dictionary<ObjectType, IList<int>> theTypeToObjs, bool theIsPureVirtual)
    {
      ToolModel aToolModel = new ToolModel(Document as OccDocument);
      IList<int> aTools = new List<int>();

      if (theTypeToObjs.ContainsKey(ObjectType.Tool))
      {
        OperationStack.GetOperation((int)OperationID.ToolLibrary);
        foreach (int aToolID in theTypeToObjs[ObjectType.Tool])
        {
          // Each tool lands in exactly one of the two lists that DisplayObjects requests, one call
          // per flag value.
          if (aToolModel.IsPureVirtualTool(aToolID) == theIsPureVirtual)
          {
            aTools.Add(aToolID);
          }
        }
      }
      return aTools;
    }

    #endregion // getting objects to 3DViews

    #region showing objects in the dataview

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void DisplayNewObjects(object theSender, ObjectCollectionEventArgs theArgs)
    {
      // During an internal operation with EnableShowObjects set, nothing is shown unless the
      // Global flag is set.
      if (IsInternalOperation && EnableShowObjects)
      {
        if (!Global.CPRO4_2DBASE_BUG_0001420)
        {
          return;
        }
      }
      if (null == Document)
      {
        return;
      }

      // Null or empty arguments are ignored without a message.
      if (null != theArgs && null != theArgs.ObjectIDs && 0 < theArgs.ObjectIDs.Count)
      {
        try
        {
          Dictionary<int, ObjectType> aObjToType;
          Dictionary<ObjectType, IList<int>> aTypeToObjs;

          // Produces both lookups from the same IDs. All later steps use these maps rather than
          // querying types again.
          ObjectsUtilities.SortObjectsByType(Document, theArgs.ObjectIDs, out aObjToType, out aTypeToObjs);

          // This must run before display, because it removes pattern texts from the lists that are
          // displayed below.
          excludeTemporaryObjects(theArgs.ObjectIDs, aObjToType, aTypeToObjs);

          // For refresh purposes we have to update the LayerViewController
          // Avoid endless loop:
          if (theSender == null || (theSender != null && !(theSender is LayerViewController)))
          {
            // Names are set before the objects are displayed.
            SetObjectsNames(theArgs.ObjectIDs, aTypeToObjs);
            DisplayObjects(theArgs.ObjectIDs, aObjToType, aTypeToObjs);
          }
          else
          {
            // Here comes a special case - We need all Geom and Text objects in theObjectIDs
            // Warning: Do no sorting by ObjectType!!! - it has been sorted already.
            // combining GeomContainers, Geom2D and Geom25 items 
            // to treat them as geometries (for showing tools and all kind of "real" objects)
            //  combining text labels as well
            combineGeomAndTextObjects(aObjToType, ref aTypeToObjs);
            displayInGraphicViews(theArgs.ObjectIDs, aObjToType, aTypeToObjs);
          }
        }
        catch (OutOfMemoryException)
        {
          // On memory exhaustion the warning depends on the performance quality preference. At
          // highest quality the user is advised to lower it; otherwise the message says memory use
          // cannot be decreased further.
          PerformanceQualitySettings aQuality =  (PerformanceQualitySettings)myPrefController.GetIntegerValue(null, (int)GALDELIO.Core.UI.UILogicController.Parameter.PERFORMANCE_QUALITY);

          if (aQuality == PerformanceQualitySettings.Highest_Quality)
          {
            myMessageViewController.AddMessage(MSG_TYPE.MSG_TYPE_WARNING, TranslationController.tr("MEMORY_ERR_DECREASE_QUALITY", this) + " " + this.GetType().ToString());
          }
          else
          {
            myMessageViewController.AddMessage(MSG_TYPE.MSG_TYPE_WARNING, TranslationController.tr("MEMORY_ERR_DECREASE_MEMORY_USAGE_NOT_POSSIBLE", this) + " " + this.GetType().ToString());
          }
        }
        catch (Exception ex)
        {
          // Any other failure is reported to the message view instead of propagating to the event
          // source.
          myMessageViewController.AddMessage(MSG_TYPE.MSG_TYPE_ERROR, TranslationController.tr("ERR_DISPLAY", this) + " " + this.GetType().ToString(), ex);
        }
      }
    }


    /// <summary>
    /// When the Global flag is set, draws Geom25 objects, toolpaths and texts in the 2D view, draws
    /// 3D toolpaths and property containers in the 3D view if it exists, and leaves out invisible
    /// objects. Geometry containers are covered here only after combineGeomAndTextObjects has
    /// merged them into Geom25, which both callers do first.
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    protected virtual void displayInGraphicViews(IList<int> theObjectIDs, Dictionary<int, ObjectType> aObjToType, Dictionary<ObjectType, IList<int>> aTypeToObjs)
    {
      if (Global.CPRO4_2DBASE_BUG_0001424)
      {
      // Computed once and reused for every type below.
      IList<int> aInvisibleObjects = getInvisibleObjects();

        IList<int> aFilteredList;

        if (aTypeToObjs.ContainsKey(ObjectType.Geom25))
        {
          aFilteredList = excludeFromList(aTypeToObjs[ObjectType.Geom25], aInvisibleObjects);
          DisplayController.Display(aFilteredList, ViewType.Geom2DView, myProgressable);
        }

        if (aTypeToObjs.ContainsKey(ObjectType.Toolpath))
        {
          aFilteredList = excludeFromList(aTypeToObjs[ObjectType.Toolpath], aInvisibleObjects);
          
          DisplayController.Display(aFilteredList, ViewType.Geom2DView, myProgressable);

          if (myMainFrame.GetView(ViewType.View3D) != null)
          {
            IList<int> aIDList = new List<int>();

            // Only toolpaths the model marks as 3D are sent to the 3D view. The rest appear in 2D
            // only.
            foreach (int anObjID in aFilteredList)
            {
              if (myToolpathModel.Is3D(anObjID))
              {
                aIDList.Add(anObjID);
              }
            }
            DisplayController.Display(aIDList, ViewType.View3D, myProgressable);
          }

        }

        if (aTypeToObjs.ContainsKey(ObjectType.PropertyContainer) &&
          myMainFrame.GetView(ViewType.View3D) != null)
        {
          aFilteredList = excludeFromList(aTypeToObjs[ObjectType.PropertyContainer], aInvisibleObjects);
          DisplayController.Display(aFilteredList, ViewType.View3D, myProgressable);
        }
        if (aTypeToObjs.ContainsKey(ObjectType.Text))
        {
          aFilteredList = excludeFromList(aTypeToObjs[ObjectType.Text], aInvisibleObjects);
          DisplayController.Display(aFilteredList, ViewType.Geom2DView, myProgressable);
        }
      }
    }



    /// <summary>
    /// Runs the full display pass unless the Global flag is set. Lists come first, then tools,
    /// layers, layer counts and graphic views, and finally the phase and toolpath refreshes.
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public void DisplayObjects(IList<int> theObjectIDs, Dictionary<int, ObjectType> aObjToType, Dictionary<ObjectType, IList<int>> aTypeToObjs)
    {
      if (!Global.CPRO4_2DBASE_BUG_0001428)
      {
        // The map is replaced by reference, so every later step sees the merged geometry and text
        // types.
        combineGeomAndTextObjects(aObjToType, ref aTypeToObjs);
        displayGeomViewObjects(theObjectIDs, aTypeToObjs, aObjToType);

        displayToolpathViewObjects(theObjectIDs, aTypeToObjs, aObjToType);

        //display all unused Tools
        DisplayController.Display(getTools(aTypeToObjs, true), ViewType.PropertyView, myDataViewRootObjects[ObjectType.Tool], Color.Gray, null);
        DisplayController.Display(getTools(aTypeToObjs, false), ViewType.PropertyView, myDataViewRootObjects[ObjectType.Tool], Color.Empty, null);

        displayLayerObjects(theObjectIDs, aTypeToObjs, aObjToType);
        // the rows of the layers the objects lie on count them
        updateLayerViewFor(theObjectIDs);

        displayInGraphicViews(theObjectIDs, aObjToType, aTypeToObjs);

        // Phase data and processed presentations are recomputed only when phases are among the new
        // objects.
        if (aTypeToObjs.ContainsKey(ObjectType.Phase))
        {
          updateMachiningPhases();
          recomputeProccessedPresentations(false);
        }
        if (aTypeToObjs.ContainsKey(ObjectType.Toolpath))
        {
          updateMachiningToolpaths(aTypeToObjs[ObjectType.Toolpath]);
        }
      }
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    protected void updateLayerViewFor(IList<int> theObjectIDs)
    {
      // Layers holding the given objects; a null or empty answer skips the update.
      IList<int> anObjectsLayer = myLayerModel.GetObjectLayer(theObjectIDs);

      if (anObjectsLayer != null && anObjectsLayer.Count > 0)
      {
        IList<IDisplayView> aDisplayViewList = DisplayController.DisplayViews(ViewType.LayerView);
        // Every open layer view gets the same layer list, so their object counts stay in step.
        foreach (IDisplayView aDisplayView in aDisplayViewList)
        {
          ((aDisplayView as LayerViewController)).UpdateNumberOfObjects(anObjectsLayer);
        }
      }
    }

    /// <summary>
    /// Chooses the toolpaths to regroup. If the only type present is Phase, it takes all toolpaths
    /// of those phases and attaches them to phases only. Otherwise it takes the passed toolpaths,
    /// or none.
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    private IDictionary<int, IList<int>> getGroupedToolpathsWithParents(
      Dictionary<ObjectType, IList<int>> theTypeToObjs)
    {
      IList<int> aToolpathList = new List<int>();
      bool anOnlyPhases = false;

      if (theTypeToObjs.Keys.Count == 1 && theTypeToObjs.ContainsKey(ObjectType.Phase))
      {
        anOnlyPhases = true;

        foreach (int aPhaseId in theTypeToObjs[ObjectType.Phase])
        {
          ((List<int>)aToolpathList).AddRange(myPhaseModel.GetToolpaths(aPhaseId));
        }
      }
      else
      {
        if (theTypeToObjs.ContainsKey(ObjectType.Toolpath))
        {
          aToolpathList = theTypeToObjs[ObjectType.Toolpath];
        }
      }

      return collectGroupedToolpathsByParents(aToolpathList, anOnlyPhases);
    }

    /// <summary>
    /// Maps each phase, and unless theOnlyToPhases is set also the Toolpath root, to the grouped
    /// toolpaths among theToolpathIds; ungrouped ones are skipped. Example: grouped toolpath 41 in
    /// phase 3 gives {3: [41], root: [41]}, or {3: [41]} with theOnlyToPhases. The dictionary is
    /// unsorted.
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    private IDictionary<int, IList<int>> collectGroupedToolpathsByParents(
      IList<int> theToolpathIds, bool theOnlyToPhases)
    {
      int aRootNode = myDataViewRootObjects[ObjectType.Toolpath];

      IDictionary<int, IList<int>> aResultingDict =
        new Dictionary<int, IList<int>>();

      foreach (int aToolPathId in theToolpathIds)
      {
        if (myToolpathModel.IsGrouped(aToolPathId))
        {
          int aPhaseId = myPhaseModel.GetPhaseOfToolpath(aToolPathId);
          // A toolpath with no phase (-1) can still be listed under the root.
          if (aPhaseId != -1)
          {
            if (!aResultingDict.ContainsKey(aPhaseId))
            {
              aResultingDict.Add(aPhaseId, new List<int>());
            }
            aResultingDict[aPhaseId].Add(aToolPathId);
          }
          if (!theOnlyToPhases)
          {
            if (!aResultingDict.ContainsKey(aRootNode))
            {
              aResultingDict.Add(aRootNode, new List<int>());
            }
            aResultingDict[aRootNode].Add(aToolPathId);
          }
        }
      }
      return aResultingDict;
    }

    /// <summary>
    /// Shows the geometry objects in the object list, each under its root, aperture list or group.
    /// </summary>
    protected virtual void displayGeomViewObjects(IList<int> theObjectIds, Dictionary<ObjectType, IList<int>> theTypeToObjs, Dictionary<int, ObjectType> theObjToType)
    {
      // The SortedDictionary yields ascending keys, so any -1 entry is displayed before the
      // others.
      foreach (KeyValuePair<int, IList<int>> aPair in getObjectsForGeomView(theObjectIds, theObjToType, theTypeToObjs))
        DisplayController.Display(aPair.Value, ViewType.ObjectData, aPair.Key, Color.Empty, null);
    }

    /// <summary>
    /// Shows the toolpaths in the toolpath list, each under its root or parent.
    /// </summary>
    protected virtual void displayToolpathViewObjects(IList<int> theObjectIds, Dictionary<ObjectType, IList<int>> theTypeToObjs, Dictionary<int, ObjectType> theObjToType)
    {
      // Algorithm nodes under -1 come first, so they exist before their toolpaths are listed
      // beneath them.
      foreach (KeyValuePair<int, IList<int>> aPair in getObjectsForToolpathView(theObjectIds, theObjToType, theTypeToObjs))
        DisplayController.Display(aPair.Value, ViewType.DataList, aPair.Key, Color.Empty, null);
    }

    /// <summary>
    /// Only layer objects are passed to the layer view. Other types are shown there through
    /// updateLayerViewFor.
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    protected virtual void displayLayerObjects(IList<int> theObjectIds, Dictionary<ObjectType, IList<int>> theTypeToObjs, Dictionary<int, ObjectType> theObjToType)
    {
      if (theTypeToObjs.ContainsKey(ObjectType.Layer))
      {
        DisplayController.Display(theTypeToObjs[ObjectType.Layer], ViewType.LayerView);
      }
    }

    #endregion

  }
}
