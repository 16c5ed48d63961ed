/*
 * Recomputes which 2D-editor commands are enabled from the current selection, whether the 2D view
 * is open, and the 3D-job flag. Setting Document passes the document to both the base controller
 * and a geometry model. That model later turns the selection into per-type geometry and toolpath
 * maps. Each refresh runs the base rules, reads the selection, builds those maps only while the 2D
 * view is open, and feeds them to the three containsType overloads. Their results are combined per
 * command and passed to setIsAvailable.
 */
namespace GALDELIO.CPro2DBase.UI
{
    using System.Collections.Generic;
    using TD.SandDock;

    using GALDELIO.CPro2DBase.OCC.Algo;

    using GALDELIO.Core;
    using GALDELIO.Core.IContracts;
    using GALDELIO.Core.OCC.Common;
    using GALDELIO.Core.UI;
    using GALDELIO.Core.UI.Common;

    public partial class CommandAvailabilityController : Core.UI.CommandAvailabilityController
    {
        /// <summary>
        /// Built without a document; it receives one only through the Document setter, and its
        /// selection queries below run only while the 2D view is open.
        /// </summary>
        private readonly GeomEditorModel myGeomModel = new GeomEditorModel(null);

        /// <summary>
        /// Hands the shared operation tracker from UILogicController to the base controller.
        /// </summary>
        public CommandAvailabilityController()
            : base(UILogicController.OperationTracker)
        {
        }

        public override IDocument Document
        {
            set
            {
                base.Document = value;
                // The as cast yields null for any document that is not an OccDocument, so in that
                // case the geometry model is given null rather than the new value.
                myGeomModel.Document = value as OccDocument;
            }
        }

        /// <summary>
        /// Despite its name, this answers whether the selection holds only listed types: every key
        /// of the map must appear in theTypeList, but not every listed type must be present. With
        /// keys {Layer} and list (Layer, Toolpath) it returns true; with keys {Layer, Group} and
        /// list (Layer) it returns false. A null or empty map or list gives false.
        /// </summary>
        protected bool containsType(IDictionary<ObjectType, IList<int>> theObjectsMap, params ObjectType[] theTypeList)
        {
            if (
                (theTypeList == null) ||
                (theTypeList.Length == 0) ||
                (theObjectsMap == null) ||
                (theObjectsMap.Count == 0)
               )
            {
                return false;
            }

            bool containsOnlyRequestedTypes = true;
            // Copied into a List only to use Contains, a linear search over the short params list.
            List<ObjectType> anObjectTypesSet = new List<ObjectType>(theTypeList);
            foreach (ObjectType aType in theObjectsMap.Keys)
            {
                if (!anObjectTypesSet.Contains(aType))
                {
                    containsOnlyRequestedTypes = false;
                    break;
                }
            }

            return containsOnlyRequestedTypes;
        }

        /// <summary>
        /// Same only-listed-types test for geometry, except each entry's flag is also checked
        /// against theCount: Single requires false, Multiple requires true, and Any ignores it. For
        /// example, {Polyline: true} gives false for Single and true for Multiple or Any.
        /// {Polyline: false, Arc: false} with list (Polyline) gives false because Arc is unlisted.
        /// </summary>
        protected bool containsType(
            IDictionary<GeomObjectType, bool> theObjectsMap, ObjectsCount theCount, params GeomObjectType[] theTypeList)
        {

            if ((theTypeList == null) ||
                (theTypeList.Length == 0) ||
                (theObjectsMap == null) ||
                (theObjectsMap.Count == 0)
                )
            {
                return false;
            }

            bool containsOnlyRequestedTypes = true;
            List<GeomObjectType> anObjectTypesList = new List<GeomObjectType>(theTypeList);
            foreach (KeyValuePair<GeomObjectType, bool> aType in theObjectsMap)
            {
                if (anObjectTypesList.Contains(aType.Key))
                {
                    switch (theCount)
                    {
                        case ObjectsCount.Single: containsOnlyRequestedTypes = !aType.Value; break;
                        case ObjectsCount.Multiple: containsOnlyRequestedTypes = aType.Value; break;
                        // Any leaves the flag untouched; since the flag must still be true to
                        // reach this entry, the entry passes.
                        default: break;
                    }
                }
                else
                {
                    containsOnlyRequestedTypes = false;
                }

                // Stops at the first failing entry; without the break, a later passing entry would
                // set the flag back to true and hide the failure.
                if (!containsOnlyRequestedTypes)
                {
                    break;
                }
            }

            return containsOnlyRequestedTypes;
        }

        /// <summary>
        /// Toolpath counterpart of the geometry overload, with the same rules for theCount and the
        /// same early exit.
        /// </summary>
        protected bool containsType(
            IDictionary<ToolpathEntityType, bool> theObjectsMap, ObjectsCount theCount, params ToolpathEntityType[] theTypeList)
        {

            if ((theTypeList == null) ||
                (theTypeList.Length == 0) ||
                (theObjectsMap == null) ||
                (theObjectsMap.Count == 0)
                )
            {
                return false;
            }

            bool containsOnlyRequestedTypes = true;
            List<ToolpathEntityType> anObjectTypesList = new List<ToolpathEntityType>(theTypeList);
            foreach (KeyValuePair<ToolpathEntityType, bool> aType in theObjectsMap)
            {
                if (anObjectTypesList.Contains(aType.Key))
                {
                    switch (theCount)
                    {
                        case ObjectsCount.Single: containsOnlyRequestedTypes = !aType.Value; break;
                        case ObjectsCount.Multiple: containsOnlyRequestedTypes = aType.Value; break;
                        default: break;
                    }
                }
                else
                {
                    containsOnlyRequestedTypes = false;
                }

                if (!containsOnlyRequestedTypes)
                {
                    break;
                }
            }

            return containsOnlyRequestedTypes;
        }

        /// <summary>
        /// Updates command availability in toolbars
        /// </summary>
        protected override void updateCommandAvailability()
        {
            // Runs the base class's availability rules before this class sets its own commands.
            base.updateCommandAvailability();

			ISelectionData aSelectionData = UILogicController.SelectionController.SelectedData();
			IDictionary<ObjectType, IList<int>> aSelectedObjectsMap = aSelectionData.GetSelectedByType();
            // Both maps start empty and are filled only while the 2D view is open, so with the
            // view closed every containsType call on them returns false. Each rule below that uses
            // them is also gated by isViewOpen.
            IDictionary<GeomObjectType, bool> aSelectedGeomObjectsMap = new Dictionary<GeomObjectType, bool>();
            IDictionary<ToolpathEntityType, bool> aSelectedToolpathsMap = new Dictionary<ToolpathEntityType, bool>();

            FormMainFrame aFormMainFrame = UILogicController.MainFrame as FormMainFrame;
            bool isViewOpen = aFormMainFrame.ViewFrame2D.IsOpen;
            if (isViewOpen)
            {
                aSelectedGeomObjectsMap = myGeomModel.GetSelectedGeomObjects(aSelectionData);
                aSelectedToolpathsMap = myGeomModel.GetSelectedToolpaths(aSelectionData);
            }

            bool isAvailable;

            // CurveClose needs a selection of only layers and toolpaths, plus either polylines in
            // any count or a milling toolpath whose flag is false.
            isAvailable = isViewOpen &&
                          containsType(aSelectedObjectsMap, ObjectType.Layer, ObjectType.Toolpath) &&
                          (containsType(aSelectedGeomObjectsMap, ObjectsCount.Any, GeomObjectType.Polyline) ||
                           containsType(aSelectedToolpathsMap, ObjectsCount.Single, ToolpathEntityType.Milling));
            setIsAvailable((int)OperationID2DBase.CurveClose, isAvailable);

            // Differs from CurveClose only in requiring the polyline entry's flag to be true.
            isAvailable = isViewOpen &&
                          containsType(aSelectedObjectsMap, ObjectType.Layer, ObjectType.Toolpath) &&
                          (containsType(aSelectedGeomObjectsMap, ObjectsCount.Multiple, GeomObjectType.Polyline) ||
                           containsType(aSelectedToolpathsMap, ObjectsCount.Single, ToolpathEntityType.Milling));
            setIsAvailable((int)OperationID2DBase.CurveCombine, isAvailable);

            // The negation is true unless every selected geometry type is among the listed shapes.
            // A selection mixing a polyline with a circle therefore stays eligible, and so does
            // one with no geometry entries at all.
            isAvailable = isViewOpen &&
                          containsType(aSelectedObjectsMap, ObjectType.Layer) &&
                          !containsType(aSelectedGeomObjectsMap, ObjectsCount.Any,
                                        GeomObjectType.Circle,
                                        GeomObjectType.Rectangle,
                                        GeomObjectType.Ellipse,
                                        GeomObjectType.Drill_Mark,
                                        GeomObjectType.StateMarker,
                                        GeomObjectType.Text);
            setIsAvailable((int)OperationID2DBase.FilterCurve, isAvailable);

            // Each negated check excludes only a selection whose geometry is solely that one type
            // with a false flag. {Arc: false} disables the command, while {Arc: false, Polyline:
            // false} or {Arc: true} leaves it on.
            isAvailable = isViewOpen &&
                          containsType(aSelectedObjectsMap, ObjectType.Layer, ObjectType.BoardOutline) &&
                          !containsType(aSelectedGeomObjectsMap, ObjectsCount.Single, GeomObjectType.Arc) &&
                          !containsType(aSelectedGeomObjectsMap, ObjectsCount.Single, GeomObjectType.Ellipse) &&
                          !containsType(aSelectedGeomObjectsMap, ObjectsCount.Single, GeomObjectType.Drill_Mark) &&
                          !containsType(aSelectedGeomObjectsMap, ObjectsCount.Single, GeomObjectType.Circle);
            setIsAvailable((int)OperationID2DBase.ConvertToPolygon, isAvailable);

            // Disabled only when all selected geometry is segments and rectangles, whatever their
            // flags.
            isAvailable = isViewOpen &&
                          containsType(aSelectedObjectsMap, ObjectType.Layer, ObjectType.BoardOutline) &&
                          !containsType(aSelectedGeomObjectsMap, ObjectsCount.Any, GeomObjectType.Segment, GeomObjectType.Rectangle);
            setIsAvailable((int)OperationID2DBase.ConvertToPath, isAvailable);

            isAvailable = isViewOpen &&
                          containsType(aSelectedObjectsMap, ObjectType.Layer) &&
                          !containsType(aSelectedGeomObjectsMap, ObjectsCount.Single, GeomObjectType.StateMarker);
            // DrawToFlash and CombineToFlash share one rule: anything on a layer, except a
            // selection whose geometry is solely a state marker with a false flag.
            setIsAvailable((int)OperationID2DBase.DrawToFlash, isAvailable);

            isAvailable = isViewOpen &&
                          containsType(aSelectedObjectsMap, ObjectType.Layer) &&
                          !containsType(aSelectedGeomObjectsMap, ObjectsCount.Single, GeomObjectType.StateMarker);
            setIsAvailable((int)OperationID2DBase.CombineToFlash, isAvailable);

            // CompareToFlash requires exactly that excluded case, a lone state marker with a false
            // flag, while FlashExplode accepts state markers whatever their flag.
            isAvailable = isViewOpen &&
                          containsType(aSelectedObjectsMap, ObjectType.Layer) &&
                          containsType(aSelectedGeomObjectsMap, ObjectsCount.Single, GeomObjectType.StateMarker);
            setIsAvailable((int)OperationID2DBase.CompareToFlash, isAvailable);

            isAvailable = isViewOpen &&
                          containsType(aSelectedObjectsMap, ObjectType.Layer) &&
                          containsType(aSelectedGeomObjectsMap, ObjectsCount.Any, GeomObjectType.StateMarker);
            setIsAvailable((int)OperationID2DBase.FlashExplode, isAvailable);

            // A layer's geometry and an import's group are objects of their own kinds (the layer view selects them)
            isAvailable = isViewOpen &&
                          containsType(aSelectedObjectsMap, ObjectType.Layer, ObjectType.BoardOutline, ObjectType.Toolpath, ObjectType.Plot_Data, ObjectType.Model3D, ObjectType.Geometry, ObjectType.Group);
            setIsAvailable((int)OperationID.Transform, isAvailable);

            // Uses the Transform kinds without plot data, geometry and group, so selecting any of
            // those three kinds disables StepAndRepeat.
            isAvailable = isViewOpen &&
                          containsType(aSelectedObjectsMap, ObjectType.Layer, ObjectType.Model3D, ObjectType.Toolpath, ObjectType.BoardOutline);
            setIsAvailable((int)OperationID2DBase.StepAndRepeat, isAvailable);

            // Single geometry object of a layer or a single milling toolpath
            isAvailable = isViewOpen &&
                          ((containsType(aSelectedObjectsMap, ObjectType.Layer) &&
                            (containsType(aSelectedGeomObjectsMap, ObjectsCount.Single, GeomObjectType.Polyline) ||
                             containsType(aSelectedGeomObjectsMap, ObjectsCount.Single, GeomObjectType.Segment) ||
                             containsType(aSelectedGeomObjectsMap, ObjectsCount.Single, GeomObjectType.Arc) ||
                             containsType(aSelectedGeomObjectsMap, ObjectsCount.Single, GeomObjectType.Ellipse) ||
                             containsType(aSelectedGeomObjectsMap, ObjectsCount.Single, GeomObjectType.Drill_Mark) ||
                             containsType(aSelectedGeomObjectsMap, ObjectsCount.Single, GeomObjectType.Circle) ||
                             containsType(aSelectedGeomObjectsMap, ObjectsCount.Single, GeomObjectType.Rectangle))) ||
                           (containsType(aSelectedObjectsMap, ObjectType.Toolpath) &&
                            containsType(aSelectedToolpathsMap, ObjectsCount.Single, ToolpathEntityType.Milling)));
            // The geometry editor's modes are addressed by sub-index. Sub-item 1 accepts any single basic
            // shape, while sub-items 2 to 6 below accept only a single polyline, segment or arc.
            setIsAvailable((int)OperationID2DBase.EditGeometry, 1, isAvailable);

            // Same structure as the sub-item 1 rule but limited to polylines, segments and arcs.
            // Each alternative tests one type alone, so a mixed selection such as a polyline plus
            // an arc fails all of them, here and in sub-item 1.
            bool isSingleEntityAvailable = isViewOpen &&
                          ((containsType(aSelectedObjectsMap, ObjectType.Layer) &&
                            (containsType(aSelectedGeomObjectsMap, ObjectsCount.Single, GeomObjectType.Polyline) ||
                             containsType(aSelectedGeomObjectsMap, ObjectsCount.Single, GeomObjectType.Segment) ||
                             containsType(aSelectedGeomObjectsMap, ObjectsCount.Single, GeomObjectType.Arc))) ||
                           (containsType(aSelectedObjectsMap, ObjectType.Toolpath) &&
                            containsType(aSelectedToolpathsMap, ObjectsCount.Single, ToolpathEntityType.Milling)));
            setIsAvailable((int)OperationID2DBase.EditGeometry, 2, isSingleEntityAvailable);
            setIsAvailable((int)OperationID2DBase.EditGeometry, 3, isSingleEntityAvailable);
            setIsAvailable((int)OperationID2DBase.EditGeometry, 4, isSingleEntityAvailable);
            setIsAvailable((int)OperationID2DBase.EditGeometry, 5, isSingleEntityAvailable);
            setIsAvailable((int)OperationID2DBase.EditGeometry, 6, isSingleEntityAvailable);

            // Sub-item 7 first checks object kinds, and the toolpath map narrows the result only
            // when it has entries. A layer-only selection stays available, while any toolpath type
            // other than milling or drilling turns it off.
            bool isToolpathAvailable = isViewOpen &&
                          containsType(aSelectedObjectsMap, ObjectType.Layer, ObjectType.Model3D, ObjectType.BoardOutline, ObjectType.Toolpath);
            if (isToolpathAvailable && aSelectedToolpathsMap.Count > 0)
            {
                isToolpathAvailable = containsType(aSelectedToolpathsMap, ObjectsCount.Any, ToolpathEntityType.Milling, ToolpathEntityType.Drilling);
            }
            setIsAvailable((int)OperationID2DBase.EditGeometry, 7, isToolpathAvailable);

            // Unlike the surrounding rules, the two 2.5D commands depend on the selection alone
            // and ignore whether the 2D view is open.
            isAvailable = containsType(aSelectedObjectsMap, ObjectType.Layer, ObjectType.BoardOutline);
            setIsAvailable((int)OperationID2DBase.ConvertInto25D, isAvailable);

            isAvailable = containsType(aSelectedObjectsMap, ObjectType.Model3D);
            setIsAvailable((int)OperationID2DBase.ChangeZValue25D, isAvailable);

            // The five relative rotations share one rule, the same object-kind check as sub-item 7
            // before its toolpath narrowing.
            isAvailable = isViewOpen &&
                          containsType(aSelectedObjectsMap, ObjectType.Layer, ObjectType.Model3D, ObjectType.BoardOutline, ObjectType.Toolpath);
            setIsAvailable((int)OperationID2DBase.RelativeRotate90, isAvailable);
            setIsAvailable((int)OperationID2DBase.RelativeRotate180, isAvailable);
            setIsAvailable((int)OperationID2DBase.RelativeRotate270, isAvailable);
            setIsAvailable((int)OperationID2DBase.RelativeRotateX, isAvailable);
            setIsAvailable((int)OperationID2DBase.RelativeRotateY, isAvailable);

            // Commands depending on the 2D view only
            isAvailable = isViewOpen;
            // These creation commands need no selection and follow the view state alone, although
            // CreateDrillHole is set again at the end.
            setIsAvailable((int)OperationID2DBase.CreateOpenPath, isAvailable);
            setIsAvailable((int)OperationID2DBase.CreateClosedPath, isAvailable);
            setIsAvailable((int)OperationID2DBase.CreatePolygon, isAvailable);
            setIsAvailable((int)OperationID2DBase.CreateRectangle, isAvailable);
            setIsAvailable((int)OperationID2DBase.CreateCircle, isAvailable);
            setIsAvailable((int)OperationID2DBase.CreateCirclePath, isAvailable);
            setIsAvailable((int)OperationID2DBase.CreateFlash, isAvailable);
            setIsAvailable((int)OperationID2DBase.DefineText, isAvailable);
            setIsAvailable((int)OperationID2DBase.CreateDrillHole, isAvailable);
            setIsAvailable((int)OperationID2DBase.CreateRubout, isAvailable);
            setIsAvailable((int)OperationID2DBase.CreatePolygonWithCutouts, isAvailable);
            setIsAvailable((int)OperationID2DBase.CreateCopperPouring, isAvailable);
            setIsAvailable((int)OperationID2DBase.CreateFiducial, isAvailable);
            setIsAvailable((int)OperationID2DBase.CreateMillingCurve, isAvailable);
            setIsAvailable((int)OperationID2DBase.SetTopography, isAvailable);

            // The measure command is always on, whatever the selection or view.
            setIsAvailable((int)OperationID2DBase.Measure, true);

            // 3D job dependent commands
            bool is3DJobAvailable = MachineProcessDatas.Is3DJob;
            // Material properties and placement are on only for a 3D job and material parameters
            // only for a job that is not 3D; none of the three depends on the view or the
            // selection.
            setIsAvailable((int)OperationID2DBase.MaterialProperties, is3DJobAvailable);
            setIsAvailable((int)OperationID2DBase.MaterialPlacement, is3DJobAvailable);
            setIsAvailable((int)OperationID2DBase.MaterialParameters, !is3DJobAvailable);
            // This must stay after the 2D-view block: the drill-hole command is set there from the view
            // state alone, and this later call overrides it so it is also off for a 3D job.
            setIsAvailable((int)OperationID2DBase.CreateDrillHole, !is3DJobAvailable && isViewOpen);
        }
    }
}
