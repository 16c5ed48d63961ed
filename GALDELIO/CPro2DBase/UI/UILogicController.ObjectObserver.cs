using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.OCC.Algo;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>
    /// Part of the UI Logic to support ComponentLogicController.cs
    /// </summary>
    public abstract partial class UILogicController : GALDELIO.Core.UI.UILogicController
    {
        #region Interface IObjectObserver

        /// <summary>
        /// method for triggering the events concerning modification of objects
        /// We need to differentiate the modifications and then do the same when executing
        /// the command with the difference of re-calculation of data.
        /// When the object is modified, a change of data is requred to get the latest data
        /// </summary>
        /// <param name="theSender"></param>
        /// <param name="theArgs"></param>
        public override void OnObjectsModified(object theSender, ObjectModifiedEventArgs theArgs)
        {
            IDictionary<ObjectType, IList<int>> repaintObjects;
            var displayViews = new List<IDisplayView>();

            if (theArgs != null)
            {
                IList<int> objectIDs = theArgs.ObjectIDs;
                if (objectIDs != null)
                {
                    switch (theArgs.UpdateType)
                    {
                        case ObjectModifiedEventArgs.ViewUpdateType.Move:
                            this.redisplayObjects(objectIDs, ViewType.TwoDView);
                            this.redisplayObjects(objectIDs, ViewType.ThreeDView);
                            break;

                        case ObjectModifiedEventArgs.ViewUpdateType.Copy:
                            this.redisplayObjects(objectIDs, ViewType.TwoDView);
                            this.redisplayObjects(objectIDs, ViewType.ThreeDView);
                            this.redisplayObjects(objectIDs, ViewType.Layout);
                            break;

                        case ObjectModifiedEventArgs.ViewUpdateType.Profile:
                            // A profile change recalculates phases before toolpaths; passing null
                            // updates all toolpaths rather than a chosen subset.
                            updateMachiningPhases();
                            updateMachiningToolpaths(null);
                            break;

                        case ObjectModifiedEventArgs.ViewUpdateType.Transformation:
                            // Views are collected from the 2D, layout and 3D view types first so
                            // one loop applies the transformation to all of them.
                            displayViews.AddRange(DisplayController.DisplayViews(ViewType.TwoDView));
                            displayViews.AddRange(DisplayController.DisplayViews(ViewType.Layout));
                            displayViews.AddRange(DisplayController.DisplayViews(ViewType.ThreeDView));
                            foreach (IDisplayView view in displayViews)
                            {
                                // Only views that are ViewController instances can apply a
                                // transformation; other display views in the list are skipped.
                                if (view is ViewController)
                                {
                                    (view as ViewController).UpdateTransformation((IEnumerable<int>)objectIDs, this.myProgressable);
                                }
                            }
                            break;

                        case ObjectModifiedEventArgs.ViewUpdateType.Switch:
                            foreach (IDisplayView view in DisplayController.DisplayViews(ViewType.Layout))
                            {
                                if (view is MachViewController)
                                {
                                    (view as MachViewController).SwitchPhase(objectIDs[0]);
                                }
                            }
                            break;

                        case ObjectModifiedEventArgs.ViewUpdateType.OffsetSizeOnly:
                            IList<int> tools = new List<int>();
                            // Toolpaths are only looked up when exactly one phase was modified;
                            // any other selection leaves tools empty and nothing is recalculated.
                            if (objectIDs.Count == 1 && Document.GetObjectType(objectIDs[0]) == ObjectType.Phase)
                            {
                                PhaseModel model = new PhaseModel(this.myDocument as OccDocument);
                                tools = model.GetToolpaths(objectIDs[0]);
                            }
                            if (tools != null && tools.Count > 0)
                            {
                                updateMachiningToolpaths(tools);
                            }
                            break;

                        default:
                            //do nothing
                            break;
                    }
                }

                // objectIDs may be null here when theArgs.ObjectIDs was null; the type switch
                // above is skipped in that case but the sorting still runs with it.
                repaintObjects = ObjectsUtilities.SortObjectsByType(this.myDocument, objectIDs);

                // redisplay all objects which use one of the apertures
                if (repaintObjects.ContainsKey(ObjectType.ApertureListElt))
                {
                    ApertureListModel apertureListModel = new ApertureListModel(this.myDocument as OccDocument, string.Empty);
                    List<int> geoObj = new List<int>();
                    // Every aperture element in the document is scanned, not only the modified
                    // ones, so any aperture change repaints all geometry that uses any aperture.
                    foreach (int aperture in this.myDocument.GetObjects(ObjectType.ApertureListElt))
                    {
                        geoObj.AddRange(apertureListModel.GetObjectsWithAperture(aperture));
                    }
                    if (geoObj.Count > 0)
                    {
                        this.redisplayObjects(geoObj, ViewType.TwoDView);
                        this.redisplayObjects(geoObj, ViewType.ThreeDView);
                        this.redisplayObjects(geoObj, ViewType.Layout);
                    }
                }

                // redisplay the toolpath sets of the modified groups
                if (repaintObjects.ContainsKey(ObjectType.Group))
                {
                    List<int> groupedToolpaths = new List<int>();
                    foreach (int toolpathSet in this.myDocument.GetObjects(ObjectType.ToolpathSet))
                    {
                        int groupID = this.myToolpathModel.GetGroup(toolpathSet);
                        if (repaintObjects[ObjectType.Group].Contains(groupID))
                        {
                            groupedToolpaths.Add(toolpathSet);
                        }
                        // This check sits inside the loop, so the collected list is redisplayed
                        // after every toolpath set once it has one match; a set matched early is
                        // repainted again on each later pass.
                        if (groupedToolpaths.Count > 0)
                        {
                            this.redisplayObjects(groupedToolpaths, ViewType.TwoDView);
                            this.redisplayObjects(groupedToolpaths, ViewType.ThreeDView);
                            this.redisplayObjects(groupedToolpaths, ViewType.Layout);
                        }
                    }
                }

                if (repaintObjects.ContainsKey(ObjectType.ToolpathSet))
                {
                    IList<int> toolpathSets = repaintObjects[ObjectType.ToolpathSet];
                    // Toolpaths are recalculated before the data view is rebuilt, so the tree
                    // shows the latest data.
                    this.updateMachiningToolpaths(toolpathSets);

                    // sort the toolpath sets by their phases and redisplay them in the data view
                    PhaseModel phaseModel = new PhaseModel(this.myDocument as OccDocument);
                    // Groups the modified toolpath sets by phase so the data view is redisplayed
                    // once per phase, e.g. sets 5 and 7 in phase 2 become one call with 2 and [5,
                    // 7].
                    IDictionary<int, IList<int>> phaseToToolPath = new Dictionary<int, IList<int>>();
                    foreach (int toolpathSet in toolpathSets)
                    {
                        int phaseID = phaseModel.GetPhase(toolpathSet);
                        if (phaseToToolPath.ContainsKey(phaseID))
                        {
                            phaseToToolPath[phaseID].Add(toolpathSet);
                        }
                        else
                        {
                            phaseToToolPath.Add(phaseID, new List<int>() { toolpathSet });
                        }
                    }
                    foreach (KeyValuePair<int, IList<int>> kvp in phaseToToolPath)
                    {
                        this.redisplayToolpathsInDataView(kvp.Key, kvp.Value);
                    }
                }
            }

            // The property panel is refreshed for every modification, whatever its type.
            this.myPropertyViewController.Refresh();

            // theArgs is read here even when it was null above, so a null argument reaches this
            // line without the earlier guard.
            string message = theArgs.Message;
            // Empty or null messages are not written to the console.
            if (message != null && message != string.Empty)
            {
                myMessageViewController.AddMessage(MSG_TYPE.INFO, message);
            }

            // The base handler runs last, after all views of this tool are updated.
            base.OnObjectsModified(theSender, theArgs);
        }

        /// <summary>
        /// Redisplays all views with given type for the given protocol objects.
        /// </summary>
        /// <param name="theObjectIDs">Protocol IDs</param>
        /// <param name="theViewType">DataView: update display, TwoDView/ThreeDView: redisplay objects in view</param>
        protected void redisplayObjects(IList<int> theObjectIDs, ViewType theViewType)
        {
            foreach (IDisplayView view in myDisplayController.DisplayViews(theViewType))
            {
                view.Redisplay(theObjectIDs, this.myProgressable);
            }
        }

        /// <summary>
        /// redisplay the given toolpath set together with its working state in the data view
        /// </summary>
        /// <param name="aPhaseID">working state, identificator for phase</param>
        /// <param name="aSelectedToolpath">list of ids of toolpth sets to redisplay</param>
        private void redisplayToolpathsInDataView(int aPhaseID, IList<int> aSelectedToolpath)
        {
            DataViewController dataView;                        // reference to the data viewport
            Dictionary<int, ObjectType> existingObjects;        // all operative/existing objects associated with given toolpath set 
            Dictionary<ObjectType, IList<int>> sorted;          // objects are sorted to type
            IList<int> geometric;                               // ids of geoemetric input of toolpath set  (text, circle, line, ...)
            IList<int> tools;                                   // tools/apertures associated with the given toolpath set
            IList<IDisplayView> views;                          // all views with type dataview (should be at maximum one)

            views = GALDELIO.Core.UI.UILogicController.DisplayController.DisplayViews(ViewType.DataView);        // first check whether there is a dataview in the project at all
            // The data view is only refreshed when exactly one exists; with none or several,
            // nothing is redisplayed.
            if (views.Count == 1)
            {
                dataView = views[0] as DataViewController;
                foreach (int toolpathSet in aSelectedToolpath)                          // iterate thru the list of toolpath sets to redisplay
                {                                                                       // and connected objects
                    tools = dataView.ParentObject(toolpathSet);                         // determine parent aperture
                    if (tools.Count > 0)                                                // if there is an existing parent object
                    {
                        ObjectsUtilities.SortObjectsByType(Document, tools, out existingObjects, out sorted);   // sort the objects associated with the toolpath set according to their values
                        if (sorted.ContainsKey(ObjectType.Aperture))                                            // in case of the object "aperture"
                        {                                                                                        // redisplay it
                            foreach (int id in sorted[ObjectType.Aperture])                                      // (an aperture has always just one element, but for sake of clarity, we iterate through the entire list of elements
                            {
                                geometric = dataView.ParentObject(id);                                           // look for the geometric input of aperture
                                foreach (int geometricInput in geometric)                                        
                                {
                                    if (geometricInput > 0)
                                    {
                                        // The toolpath set is erased under this geometric input
                                        // before the aperture itself, so the aperture node can
                                        // become childless and then be removed by the loop below.
                                        dataView.EraseObjects(new List<int>() { toolpathSet }, geometricInput);
                                        // Only the first childless node of the aperture triggers
                                        // its erase; nodes that still hold children keep the
                                        // aperture in the tree, as with multi-select drilling
                                        // package toolpath sets.
                                        foreach (TreeNode node in dataView.KeyToNodeMap[id])  // needed to deal with non-empty multiple select drilling package toolpath sets
                                            if(node.Nodes != null && node.Nodes.Count == 0)
                                            {
                                                dataView.EraseObjects(new List<int>() { id }, geometricInput);
                                                break;
                                            }

                                    }
                                } // next element of aperture
                            } // next aperture
                        }
                        if (sorted.ContainsKey(ObjectType.Phase))                                    
                        {
                            foreach (int id in sorted[ObjectType.Phase])
                            {
                                dataView.Redisplay(id, toolpathSet, -1, Color.Empty);
                            }
                        }
                    } 
                } // next toolpath set
                // -1 marks a toolpath set with no phase; such sets are not reattached under a
                // phase node but still get the final redisplay.
                if (-1 != aPhaseID)
                {
                    foreach (int id in aSelectedToolpath)                                       // iterate through the toolpath sets
                    {                                                                           // and ensure that the are redisplayed
                        int groupID = myToolpathModel.GetGroup(id);
                        // A grouped toolpath set is shown below its group, which is first
                        // displayed under the phase; an ungrouped set is shown directly below the
                        // phase.
                        if (groupID != -1)
                        {
                            IProgressable progressEvent = GALDELIO.Core.UI.UILogicController.Progressable;
                            // The group node must exist under the phase before the toolpath set
                            // can be displayed as its child on the next line.
                            dataView.Display(new List<int>() { groupID }, aPhaseID, GALDELIO.Core.UI.Common.DataViewController.SecondCopy, progressEvent);
                            dataView.Display(new List<int>() { id }, groupID, GALDELIO.Core.UI.Common.DataViewController.SecondCopy, aPhaseID, progressEvent);
                        }
                        else
                        {
                            dataView.Redisplay(aPhaseID, -1, id, GALDELIO.Core.UI.Common.DataViewController.SecondCopy);
                        }
                    }
                }
                // Final redisplay of all given toolpath sets, whether or not they have a phase.
                dataView.Redisplay(aSelectedToolpath, GALDELIO.Core.UI.UILogicController.Progressable);
            }
        }

        #region Event Handlers

        /// <summary>
        /// Event Handler for "Object deleted" event.
        /// This method will update the phases, toolpaths and layer views concerned by the deleted objects.
        /// </summary>
        /// <param name="theSender"></param>
        /// <param name="theArgs"></param>
        public override void OnObjectsDeleted(object theSender, ObjectDeletedEventArgs theArgs)
        {
            if (Document != null && theArgs != null)
            {
                // A null type list means the deleted types are unknown, so every update below
                // runs.
                if ((theArgs.Types == null) || theArgs.Types.Contains(ObjectType.Phase))
                {
                    // update machining phases
                    updateMachiningPhases();
                }

                if ((theArgs.Types == null) || theArgs.Types.Contains(ObjectType.ToolpathSet))
                {
                    updateMachiningToolpaths(null);
                }

                // Deleting layers, layer groups or group aperture elements changes the layer tree,
                // so each layer view is redrawn.
                if ((theArgs.Types == null) || theArgs.Types.Contains(ObjectType.Layer) || theArgs.Types.Contains(ObjectType.GroupApertureElt) || theArgs.Types.Contains(ObjectType.LayerGroup))
                {
                    IList<IDisplayView> displayViews = DisplayController.DisplayViews(ViewType.Layer);
                    foreach (IDisplayView view in displayViews)
                    {
                        (view as LayerViewController).Redisplay();
                    }
                }
            }

            // The base handler is called even when the document or arguments are null.
            base.OnObjectsDeleted(theSender, theArgs);
        }

        #endregion
        #endregion
    }
}
