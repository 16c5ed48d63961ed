/*
 * Creates 2.5D pocketing toolpaths from the first solid BRep in the document, with the tools and
 * tolerance chosen in a parameters panel. Assigning the panel fills its tool list with valid
 * pocketing tools, preselects the default ones, and sets the tolerance and the remove-existing
 * flag. RunConversion first validates the panel and document through checkConditions, which builds
 * the parameter set. If asked, it then deletes the existing pocketing objects. It runs pocketing
 * for the top phase and then the bottom phase, each only if that phase's source layer references
 * objects. The same layer lookup drives getProcessedLayers, which reports each pocketing layer as
 * filled or empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALDELIO.Core;
using GALDELIO.Core.UI;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Pritalio.OCC.Algo;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Profiler;
using GALDELIO.Core.UI.View3D;

namespace GALDELIO.Pritalio.UI
{
    #region OperationPocketToolpath

    sealed class OperationPocketToolpath : OperationMilling25DBase
    {
        #region Private Members

        private FormConvertToToolpathPockets myParametersPanel;

        #endregion

        #region Public Constructor

        public OperationPocketToolpath()
            : base(OperationCodes.OP_MILLING_ENGRAVING_POCKET_TOOLPATH)
        {
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// The panel is set only through this write-only property. A null value clears it. Any
        /// other value is stored and then filled with tools and defaults, so refillDataModelObjects
        /// and setDefaultValues see the new panel.
        /// </summary>
        public FormConvertToToolpathPockets PocketsParametersPanel
        {
            set
            {
                if (myParametersPanel != null)
                {
                    myParametersPanel = null;
                }

                if(value != null)
                {
                    myParametersPanel = value;
                    refillDataModelObjects();
                    setDefaultValues();
                }
            }
        }

        /// <summary>
        /// Returns Success when checks pass and every active phase gives a toolpath ID above zero.
        /// If no phase is active, the result stays Success with no toolpaths. theRemovedObjectIDs
        /// is null unless existing pocketing objects were collected for removal.
        /// </summary>
        public AlgoResult RunConversion(out IList<int> theRemovedObjectIDs)
        {
            Profiler p;
            ProfilingController.Instance.CreateProfilerByName("2.5 toolpath calculation", out p);

            p.StartMeasurement();

            myErrorMessage = String.Empty;
            AlgoModel.ClearResults();
            theRemovedObjectIDs = null;

            Milling25DToolpathParameter parameter;
            AlgoResult result = checkConditions(myParametersPanel, out parameter);

            if (result == AlgoResult.Success)
            {
                if (myParametersPanel.IsRemoveExisting)
                {
                    theRemovedObjectIDs = getObjectsOfGroup(ToolpathGroup.Pocketing);
                    // When deletion fails, the method returns before the panel is marked as
                    // running, so no running flag is left set.
                    if (!deleteObjectsOfGroup(theRemovedObjectIDs))
                    {
                        myErrorMessage = String.Empty;
                        return AlgoResult.UnknownFailure;
                    }
                }

                myParametersPanel.SetIsRunning(true);
                IList<int> resultObjects = new List<int>();

                // Phases run in this fixed order, top before bottom. A failing top phase stops the
                // loop, so the bottom phase is not tried.
                PhaseID[] phases = new PhaseID[] { PhaseID.Milling25DTop, PhaseID.Milling25DBottom };

                foreach (PhaseID id in phases)
                {
                    if (isPocketingPhaseActive(id))
                    {
                        // The same parameter object is reused for both phases; only the phase ID
                        // changes between runs.
                        parameter.PhaseObjectID = getPhase(id);
                        int resultID = performPocketing(parameter);
                        if (resultID > 0)
                        {
                            result = AlgoResult.Success;
                            resultObjects.Add(resultID);
                        }
                        else
                        {
                            result = AlgoResult.ConversionFailed;
                            break;
                        }
                    }
                }

                // Earlier results are cleared even on failure. New toolpaths are added and
                // displayed only when every active phase succeeded, so a top result is dropped if
                // the bottom phase fails.
                myResultToolpaths.Clear();
                if (result == AlgoResult.Success)
                {
                    foreach (var item in resultObjects)
                    {
                        myResultToolpaths.AddRange(AlgoModel.GetToolpaths(item));
                        displayNewObjects(item, p);
                    }
                }

                myParametersPanel.SetIsRunning(false);
            }

            return result;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Erases from the display each distinct algorithm ID behind the given toolpaths, then the
        /// toolpaths themselves. If two toolpaths share algorithm 7, it is listed and erased once.
        /// </summary>
        private void eraseObjects(IList<int> theObjectIDs)
        {
            ToolpathModelExt tmp = new ToolpathModelExt(AlgoModel.Document);

            IList<int> algors = new List<int>();

            int tmpInt;
            foreach (int id in theObjectIDs)
            {
                tmpInt = tmp.GetAlgorithm(id);
                if(!algors.Contains(tmpInt))
                {
                    algors.Add(tmpInt);
                }
            }

            UILogicController.DisplayController.EraseObjects(algors);
            UILogicController.DisplayController.EraseObjects(theObjectIDs);
        }

        /// <summary>
        /// Checks run in this order: machine, panel and document, a solid BRep, then at least one
        /// ToolClass among the selected tools. Each check returns ParametersInvalid on failure, and
        /// most of them also set a translated message. On success the defaults are filled in first,
        /// and then the source, tools, tolerance and common-toolpath flag are set over them.
        /// </summary>
        private AlgoResult checkConditions(FormConvertToToolpathPockets theForm,
                                                   out Milling25DToolpathParameter theParameter)
        {
            theParameter = new Milling25DToolpathParameter();

            if (!checkMachine())
            {
                return AlgoResult.ParametersInvalid;
            }

            IDocument doc = UILogicController.Document;

            if (theForm == null || doc == null)
            {
                myErrorMessage = TranslationController.tr("MSG_FAILED_TO_START", this);
                return AlgoResult.ParametersInvalid;
            }

            IList<int> breps = doc.GetObjects(ObjectType.BRep);
            if (breps == null || breps.Count == 0)
            {
                myErrorMessage = TranslationController.tr("MSG_POCKET_PARAMETERS_NO_BREP", this);
                return AlgoResult.ParametersInvalid;
            }

            int valid = BaseModel.InvalidID;
            BRepModel BRepModel = new BRepModel(AlgoModel.Document);
            // Only the first BRep of solid type is used as the pocketing source; other solids are
            // ignored.
            foreach (int id in breps)
            {
                if (BRepModel.GetType(id) == BRepType.Solid)
                {
                    valid = id;
                    break;
                }
            }

            if (valid == BaseModel.InvalidID)
            {
                myErrorMessage = TranslationController.tr("MSG_POCKET_PARAMETERS_NO_BREP", this);
                return AlgoResult.ParametersInvalid;
            }

            IList<object> checkedTools = theForm.SelectedTools;

            IList<ToolClass> tools = new List<ToolClass>();

            if (checkedTools == null || checkedTools.Count == 0)
            {
                myErrorMessage = TranslationController.tr("MSG_POCKET_PARAMETERS_NO_TOOL_SELECTED", this);
                return AlgoResult.ParametersInvalid;
            }

            // Selected entries that are not ToolClass instances are skipped, so a selection with
            // no tools fails the second count check.
            foreach (Object checkedTool in checkedTools)
            {
                if (checkedTool is ToolClass)
                {
                    tools.Add(checkedTool as ToolClass);
                }
            }

            if (tools.Count == 0)
            {
                myErrorMessage = TranslationController.tr("MSG_POCKET_PARAMETERS_NO_TOOL_SELECTED", this);
                return AlgoResult.ParametersInvalid;
            }

            setDefault25DParameters(ref theParameter);

            theParameter.SourceObjectID = valid;
            theParameter.Tools = convertToMilling25DTools(tools);
            theParameter.Tolerance = theForm.Tolerance;
            theParameter.IsCommonTP = true;

            return AlgoResult.Success;
        }

        /// <summary>
        /// Bottom maps to the bottom layer technology; every other phase falls back to top. Only
        /// the first layer with that technology is used.
        /// </summary>
        private int getSourceLayerForPocketingPhase(PhaseID thePhaseTechnology)
        {
            int layerTechnology = LayerModel.TD_MILL25DTOP;
            if (PhaseID.Milling25DBottom == thePhaseTechnology)
            {
                layerTechnology = LayerModel.TD_MILL25DBOTTOM;
            }

            IList<int> layers = LayerModel.GetLayersByTech(layerTechnology);
            if(layers != null && layers.Count > 0)
            {
                return layers[0];
            }

            return BaseModel.InvalidID;
        }

        private bool isPocketingPhaseActive(PhaseID thePhaseTechnology)
        {
            int layer = getSourceLayerForPocketingPhase(thePhaseTechnology);
            if(BaseModel.InvalidID != layer)
            {
                IList<int> layerChildren = this.LayerModel.GetReferencedObjects(layer);
                // A phase counts as active when its source layer exists and references at least
                // one object.
                return (layerChildren != null && layerChildren.Count > 0);
            }

            return false;
        }

        protected override bool getProcessedLayers(ToolpathGroup theAlgoType,
                                                              out IList<string> theSuccessLayers,
                                                              out IList<string> theEmptyLayers,
                                                              out IList<string> theIgnoredLayers,
                                                              out bool theGeomByLayers)
        {
            // For pocketing, the layers are found through the same lookup that RunConversion uses.
            // Active layers are reported as successful, empty ones as empty, and no layers as
            // ignored. The return value and theGeomByLayers are true when either layer exists.
            if (theAlgoType == ToolpathGroup.Pocketing)
            {
                theSuccessLayers = new List<string>();
                theEmptyLayers = new List<string>();
                theIgnoredLayers = null;

                PhaseID[] phases = new PhaseID[] { PhaseID.Milling25DTop, PhaseID.Milling25DBottom };

                int layer;
                string layerName;
                foreach (PhaseID id in phases)
                {
                    layer = getSourceLayerForPocketingPhase(id);
                    if (layer != BaseModel.InvalidID)
                    {
                        layerName = LayerModel.Document.GetObjectName(layer);
                        if (isPocketingPhaseActive(id))
                        {
                            theSuccessLayers.Add(layerName);
                        }
                        else
                        {
                            theEmptyLayers.Add(layerName);
                        }
                    }
                }

                theGeomByLayers = (theSuccessLayers.Count > 0 || theEmptyLayers.Count > 0);
                return theGeomByLayers;
            }
            else
            {
                return base.getProcessedLayers(theAlgoType, out theSuccessLayers, out theEmptyLayers, out theIgnoredLayers, out theGeomByLayers);
            }
        }

        private void refillDataModelObjects()
        {
            if (myParametersPanel == null)
            {
                return;
            }

            // Only tools that pass ToolClass.IsValid and whose type is valid for pockets are
            // offered in the panel.
            IEnumerable<ToolClass> tools = OperationTools.LibraryTools;

            IList<object> objects = new List<object>();

            if (tools.Count() > 0)
            {
                foreach (ToolClass item in tools)
                {
                    if (ToolClass.IsValid(item) && isValidForPockets(item.Type))
                    {
                        objects.Add(item);
                    }
                }
            }

            myParametersPanel.InitToolsObjects((object[])objects.ToArray());
        }

        private void setDefaultValues()
        {
            if (myParametersPanel == null)
            {
                return;
            }

            // The library's default pocketing tools are preselected here, which is separate from
            // the validity filter used for the panel's tool list.
            OperationTools.GetInstance();

            IList<object> tools = new List<object>();

            IEnumerable<ToolClass> allTools = OperationTools.LibraryTools;
            foreach (ToolClass item in allTools)
            {
                if (isDefaultForPockets(item.Type))
                {
                    tools.Add(item);
                }
            }

            myParametersPanel.SelectedTools = tools;

            // The tolerance comes from a stored double preference, and existing pocketing
            // toolpaths are set to be replaced by default.
            double tol = UILogicController.PreferencesController.GetDoubleValue(null, 48);

            myParametersPanel.Tolerance = tol;
            myParametersPanel.IsRemoveExisting = true;
        }
        #endregion
    }
    #endregion
}
