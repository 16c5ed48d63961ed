/*
 * Assigns automatic names to objects created inside an open document transaction, keeps a current
 * object per type from the selection, and shows or hides board outlines in the 3D operating view.
 * SetObjectsNames works through theTypeToObjs one object type at a time. Toolpaths are named at
 * once, while names for the other types are gathered by object ID and written in one final pass.
 * Parameter values get a name built from their aperture, layer and tool names, with a counter
 * suffix so that names in the same call stay distinct. updateCurrentObjects records the first
 * selected object of each type in myCurrentObjects, and for an aperture also records its primary
 * and secondary apertures.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;

namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>
    /// Common base logic for 2D Apps
    /// </summary>
    public abstract partial class UILogicController : Core.UI.UILogicController
    {
        #region Object Interface

        /// <summary> Set names of all created objects </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetObjectsNames(IList<int> theObjectIDs, Dictionary<ObjectType, IList<int>> theTypeToObjs)
        {
            // Nothing is named unless a document exists, an ID list was passed and the document
            // has an open transaction; theObjectIDs is otherwise only used to size the name
            // dictionary.
            if (UILogicController.Document == null || theObjectIDs == null || !(Document as OccDocument).HasOpenTransaction())
            {
                return;
            }

            // Collected names keyed by object ID; a later assignment for the same ID replaces an
            // earlier one, and all entries are written together at the end.
            Dictionary<int, string> names = new Dictionary<int, string>(theObjectIDs.Count);
            string name = String.Empty;

            if (theTypeToObjs.ContainsKey(ObjectType.eAperture))
            {
                GeomEditorModel model = new GeomEditorModel((OccDocument)Document);
                foreach (int ID in theTypeToObjs[ObjectType.eAperture])
                {
                    GeomObjectType geomType = model.GetObjectType(ID);
                    // Aperture objects whose geometry type is a block get the formed-aperture key,
                    // and all others get the plain aperture key.
                    name = geomType == GeomObjectType.eBlock 
                        ? "ID_AUTO_NAME_FormedAperture"
                        : "ID_AUTO_NAME_Aperture";
                    names[ID] = name;
                }
            }

            if (theTypeToObjs.ContainsKey(ObjectType.eToolpath))
            {
                ToolpathModelExt modelExt = new ToolpathModelExt((OccDocument)Document);
                // Toolpath naming uses the first 2D operating view, so if there is no such view no
                // toolpath is named.
                IList<IDisplayView> views = DisplayController.DisplayViews(ViewType.e2DOperating);
                if (views != null && views.Count > 0)
                {
                    IDisplayView view = views[0];
                    foreach (int ID in theTypeToObjs[ObjectType.eToolpath])
                    {
                        // Only toolpaths not displayed in that view are named; displayed ones keep
                        // their current names.
                        if (!view.IsDisplayed(ID))
                        {
                            ToolpathGroup type = modelExt.DetectAlgoGroup(ID);

                            // A group not listed in the switch leaves group null, and that null is
                            // passed on to SetObjectName.
                            string group = null;
                            switch (type)
                            {
                                case ToolpathGroup.eRoutRemove:
                                    group = "ID_AUTO_NAME_RoutRemove";
                                    break;
                                case ToolpathGroup.eDrillRemove:
                                    group = "ID_AUTO_NAME_DrillRemove";
                                    break;
                                case ToolpathGroup.eV_Cut:
                                    group = "ID_AUTO_NAME_VCut";
                                    break;
                                case ToolpathGroup.eDepthSlot:
                                    group = "ID_AUTO_NAME_DepthSlot";
                                    break;
                                case ToolpathGroup.eMilling3D:
                                    group = "ID_AUTO_NAME_Milling3D";
                                    break;
                                case ToolpathGroup.eElectrolyser:
                                    group = "ID_AUTO_NAME_Electrolyser";
                                    break;
                                case ToolpathGroup.eMarkingDrills:
                                    group = "ID_AUTO_NAME_MarkingDrills";
                                    break;
                                case ToolpathGroup.eSpecialTools:
                                    group = "ID_AUTO_NAME_SpecialTools";
                                    break;
                                case ToolpathGroup.ePrecision:
                                    group = "ID_AUTO_NAME_Precision";
                                    break;
                                case ToolpathGroup.ePanelization:
                                    group = "ID_AUTO_NAME_Panelization";
                                    break;
                                case ToolpathGroup.eMultiTool:
                                    group = "ID_AUTO_NAME_MultiToolPath";
                                    break;
                            }

                            // Toolpath names are set straight away instead of going through the
                            // names dictionary, so they are written before the final pass.
                            Document.SetObjectName(ID, group);
                        }
                    }
                }
            }

            #region Set Name

            if (theTypeToObjs.ContainsKey(ObjectType.eParameterValue))
            {
                ToolpathModelExt model = new ToolpathModelExt((OccDocument)Document);
                LayerModel layerModel = new LayerModel((OccDocument)Document);
                IList<int> toolpaths = theTypeToObjs[ObjectType.eParameterValue];
                // Counts how often each composed name has appeared in this call, so repeated names
                // can get a numeric suffix.
                Dictionary<string, int> names2 = new Dictionary<string, int>(toolpaths.Count);
                for (int i = 0; i < toolpaths.Count; i++)
                {
                    int tool = model.GetTool(toolpaths[i]);
                    int algorithm = model.GetAlgorithm(toolpaths[i]);
                    int sourceLayer = model.GetSourceLayer(toolpaths[i]);
                    IList<int> secondaryLayers = new List<int>();

                    // Here the group is detected from the algorithm ID, not from the toolpath ID
                    // as in the toolpath block above.
                    var type = model.DetectAlgoGroup(algorithm);
                    // The phase stays MaterialSettings unless the group is drill-remove or 3D
                    // milling, so only those toolpaths can get secondary layers or the MARK label.
                    var phase = PhaseID.MaterialSettings;
                    if (type == ToolpathGroup.eDrillRemove || type == ToolpathGroup.eMilling3D)
                    {
                        int phaseIndex = myPhaseModel.GetPhaseOfToolpath(toolpaths[i]);
                        phase = (PhaseID)myPhaseModel.GetTechDescriptor(phaseIndex);
                        // Top and bottom 2.5D milling or process phases add every layer with the
                        // matching technology descriptor as a secondary layer.
                        if (phase == PhaseID.Milling25DTop || phase == PhaseID.Process25DTop)
                            secondaryLayers = layerModel.GetLayersByTech(LayerModel.TD_MILL25DTOP);
                        else if (phase == PhaseID.Milling25DBottom || phase == PhaseID.Process25DBottom )
                            secondaryLayers = layerModel.GetLayersByTech(LayerModel.TD_MILL25DBOTTOM);
                    }

                    // A toolpath with neither an algorithm nor a source layer gets no entry and
                    // keeps its name.
                    if ((algorithm != -1) || (sourceLayer != -1))
                    {
                        string aperture = string.Empty;
                        if (algorithm != -1)
                        {
                            aperture = Document.GetObjectName(algorithm);
                            // Only the part before the first underscore is kept, so an algorithm
                            // named "R10_X" gives "R10".
                            if (aperture.Contains('_'))
                                aperture = aperture.Substring(0, aperture.IndexOf('_'));
                            if (phase == PhaseID.MarkingDrills)
                                aperture = "MARK";
                        }
                        else
                        {
                            // Without an algorithm the label depends on the running operation; any
                            // operation not listed leaves the aperture part empty.
                            switch (UILogicController.OperationStack.CurrentOperation.ID)
                            {
                                case (int)OperationID.Import:
                                case (int)OperationID2DBase.ToolpathImport:
                                    aperture = "SPECIAL TOOL";
                                    break;
                                case (int)OperationID2DBase.ConvertPathToToolpath:
                                    aperture = "TOOL";
                                    break;
                            }
                        }

                        string layerNames = string.Empty;
                        if (sourceLayer != -1)
                            layerNames = Document.GetObjectName(sourceLayer);
                        if (secondaryLayers.Count > 0)
                        {
                            foreach (int layer in secondaryLayers)
                            {
                                // The source layer is skipped because it is already at the front
                                // of the list, and the other layer names follow it, separated by
                                // single spaces.
                                if (layer != sourceLayer)
                                {
                                    if (!string.IsNullOrEmpty(layerNames))
                                        layerNames += " ";
                                    layerNames += Document.GetObjectName(layer);
                                }
                            }
                        }

                        string toolName = string.Empty;
                        if (tool != -1)
                            toolName = Document.GetObjectName(tool);

                        // A separator is added only when the part after it is non-empty; for
                        // example "R10", "L1 L2" and "T3" give "R10-L1 L2_T3", and with no layers
                        // the result is "R10_T3".
                        name = aperture + (string.IsNullOrEmpty(layerNames) ? "" : "-") + layerNames + (string.IsNullOrEmpty(toolName) ? "" : "_") + toolName;
                        // The first occurrence stores 0 and gets no suffix; the second gets count
                        // 1 and becomes "name-001", the third "name-002", and so on.
                        int count = 0;
                        if (names2.ContainsKey(name))
                        {
                            count = names2[name] + 1;
                        }
                        names2[name] = count;
                        if (count > 0)
                        {
                            name += string.Format("-{0:000}", count); // to avoid double names
                        }

                        names[toolpaths[i]] = name;
                    }
                }
            }

            if (theTypeToObjs.ContainsKey(ObjectType.eToolpathGroup))
            {
                foreach (int ID in theTypeToObjs[ObjectType.eToolpathGroup])
                {
                    // Every toolpath group in the call gets the same translated name.
                    names[ID] = TranslationController.tr("ID_AUTO_NAME_IlluminateVectorOptimization", this);
                }
            }

            if (theTypeToObjs.ContainsKey(ObjectType.eRasterData))
            {
                // Raster data created while the 3D import runs keeps its existing name.
                if (UILogicController.OperationStack.CurrentOperation.ID != (int)OperationID.Import3D)
                {
                    // Otherwise each raster object gets the same translated name.
                    foreach (int ID in theTypeToObjs[ObjectType.eRasterData])
                    {
                        names[ID] = TranslationController.tr("ID_AUTO_NAME_BarcodeRaster", this);
                    }
                }
            }

            // Writes every name collected for apertures, parameter values, toolpath groups and
            // raster data after the toolpath names set earlier.
            foreach (KeyValuePair<int, string> item in names)
            {
                UILogicController.Document.SetObjectName(item.Key, item.Value);
            }
            #endregion
        }

        #endregion Object Interface

        /// <summary>
        /// Shows or hides board outlines.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void displayPageOutlines(bool isDisplay)
        {
            // The outlines are drawn in the first 3D operating view, and the view is null when
            // there is no display controller.
            Core.UI.View3D.ViewController theView;
            if (myDisplayController != null)
                theView = myDisplayController.DisplayViews(ViewType.e3DOperating)[0] as Core.UI.View3D.ViewController;
            else
                theView = null;

            if (isDisplay)
            {
                // Outlines are shown only if the document has at least one aperture; the outline
                // object is created once and then reused.
                if (Document != null && Document.GetObjects(ObjectType.eAperture).Count > 0)
                {
                    if (myPageOutlines == null)
                    {
                        myPageOutlines = new Core.UI.ViewPageOutlines(theView);
                    }
                    myPageOutlines.DisplayOutlines(true);
                }
            }
            else
            {
                // Hiding needs nothing to be done if the outlines were never created.
                if (myPageOutlines != null)
                {
                    myPageOutlines.DisplayOutlines(false);
                }
            }
        }

        /// <summary>
        /// Saves current selection as "CurrentObject"
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void updateCurrentObjects(object theSender, EventArgs theArgs)
        {
            // A layer view sender updates only the current layer, using the first selected layer.
            if (theSender is Core.UI.LayerViewController)
            {
                IList<int> layers = (theSender as Core.UI.LayerViewController).GetSelectedLayers();
                if (layers != null && layers.Count > 0)
                {
                    myCurrentObjects[ObjectType.eLayer] = layers[0];
                }
            }
            else
            {
                // For any other sender, each selected type stores its first selected object, and
                // types not in the selection keep their earlier current object.
                IDictionary<ObjectType, IList<int>> selObjects = mySelectionController.SelectedByTypes();
                if (selObjects != null && selObjects.Count > 0)
                {
                    foreach (KeyValuePair<ObjectType, IList<int>> item in selObjects)
                    {
                        if (item.Value != null && item.Value.Count > 0)
                        {
                            myCurrentObjects[item.Key] = item.Value[0];
                            if (item.Key == ObjectType.eAperture)
                            {
                                // Selecting an aperture also stores its primary aperture and that
                                // primary's secondary aperture as current objects.
                                int aperture = myApertureModel.GetPrimaryAperture(item.Value[0]);
                                myCurrentObjects[ObjectType.ePrimaryAperture] = aperture;
                                myCurrentObjects[ObjectType.eSecondaryAperture] = myApertureModel.GetSecondaryAperture(aperture);
                            }
                        }
                    }
                }
            }
        }
    }
}
