/*
 * Converts 2.5D milling layers into pocket toolpaths, driven by a parameters panel and by stored
 * dialog settings. Assigning the panel through PocketsParametersPanel fills its tool list, applies
 * default values and then overlays any stored settings, so stored values win over defaults.
 * RunConversion validates the document, phases and tools in checkConditions. It can delete
 * existing pocket toolpaths, then runs performPocketing and collects and displays the resulting
 * toolpaths. getProcessedLayers reports which top and bottom source layers had referenced objects,
 * and settings are kept under four integer keys in a SettingsDialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Profiler;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// Operation for conversion of 2.5D-Layers into toolpaths using the pocketing algorithm.
    /// </summary>
    sealed internal class OperationPocketToolpath : OperationMilling25DBase
    {
        
        /// <summary>
        /// Panel the operation reads its inputs from and writes tool lists and settings into; it is
        /// assigned only through PocketsParametersPanel, and most methods skip their work while it
        /// is null.
        /// </summary>
        private FormConvertToToolpathPockets myParametersPanel;
        // The stored settings of the pocketing dialog.
        private SettingsDialog mySettings;
        #region Constants

        /// <summary>
        /// Keys into SettingsDialog; SettingPocketingStored is written on every save as a marker so
        /// loadSettings can tell whether any pocketing settings exist before reading the other
        /// three keys.
        /// </summary>
        const int SettingPocketingStored = 2035;
        const int SettingPocketingRemoveExisting = 2067;
        const int SettingPocketingTolerance = 2068;
        const int SettingPocketingTools = 2069;

        #endregion Constants

        #region Constructor

        /// <summary>
        /// Constructor of OperationPocketToolpath.
        /// </summary>
        public OperationPocketToolpath()
            : base((int)OperationID.ComputePocketToolpath)
        {
        }

        #endregion Constructor

        #region Properties
        /// <summary>
        /// Sets the parameters panel for this operation.
        /// </summary>
        public FormConvertToToolpathPockets PocketsParametersPanel
		{
		    set
		    {
                // After these two checks the field is null, so assigning null simply detaches the
                // panel and leaves tools, defaults and settings untouched.
                if (myParametersPanel != null)
                    myParametersPanel = null;
                if (value == null)
                {
                    return;
                }
                // The panel must be stored first because the next three calls read
                // myParametersPanel; the order fills the available tools, selects defaults, and
                // finally lets loadSettings overwrite those defaults when a stored set is found.
                myParametersPanel = value;
                refillDataModelObjects();
                setDefaultValues();
                // A fresh SettingsDialog is created on every panel assignment and kept in
                // mySettings.
                mySettings = new SettingsDialog();
                loadSettings(mySettings);
            }
        }


        #endregion Properties

        #region Methods

        /// <summary>
        /// Executes conversion.
        /// </summary>
        /// <param name="theRemovedObjectIDs">IDs of any removed objects.</param>
        /// <returns>Result of AlgoResult.</returns>
        public AlgoResult RunConversion(out IList<int> theRemovedObjectIDs)
        {
            Profiler profiler;
            // The profiler is looked up by name and later handed to displayNewObjects, which
            // receives it only when toolpaths were produced.
            ProfilingController.Instance.CreateProfilerByName("PocketToolpathConversion", out profiler);
            profiler.StartMeasurement();

            // Both messages are reset so text from a previous run never appears with this run's
            // result; checkConditions fills them on failure.
            myErrorMessage = string.Empty;
            myWarningMessage = string.Empty;

            AlgoModel.ClearResults();

            // Stays null unless existing pocket toolpaths are collected for removal, so callers
            // get null on precondition failure or when removal is not requested.
            theRemovedObjectIDs = null;

            Milling25DToolpathParameter theParameter;
            // On any precondition failure the method returns before anything is deleted and before
            // the panel is marked as running.
            AlgoResult result = checkConditions(myParametersPanel, out theParameter);
            if (result != AlgoResult.OK)
            {
                return result;
            }

            theParameter.IsReplaceExisting = myParametersPanel.IsRemoveExisting;

            // Existing pocket toolpaths are gathered and deleted before pocketing runs; their IDs
            // go back through the out parameter so the caller knows what was removed.
            if (myParametersPanel.IsRemoveExisting)
            {
                //store old objects
                theRemovedObjectIDs = getObjectsOfGroup(ToolpathGroup.Pockets);
                //Clear all previous toolpaths
                if (!deleteObjectsOfGroup(theRemovedObjectIDs))
                {
                    myErrorMessage = string.Empty;
                    // On a failed deletion the out parameter still holds the collected group IDs
                    // even though no new toolpaths are made.
                    return AlgoResult.AlgorithmFailure;
                }
            }

            // The running flag wraps performPocketing and is cleared again below on both the OK
            // and NotDone paths.
            myParametersPanel.SetIsRunning(true);


            // Transfer milling outlines to pocketing algorithm
            int count = performPocketing(theParameter);
            // The result list is emptied on every run; with count 3 the three toolpaths from
            // GetToolpaths(3) are added and displayed, while count 0 leaves the list empty and
            // yields NotDone.
            myResultToolpaths.Clear();
            if (count > 0)
            {
                result = AlgoResult.OK;
                myResultToolpaths.AddRange((AlgoModel as GALDELIO.Core.OCC.Common.AlgoModel).GetToolpaths(count));
                displayNewObjects(count, profiler);
            }
            else
            {
                result = AlgoResult.NotDone;
            }
            
            myParametersPanel.SetIsRunning(false);


            return result;
        }

        /// <summary>
        /// Erases objects and their algorithms from their containers.
        /// </summary>
        /// <param name="theObjectIDs">Display objectids or contourids to delete.</param>
        void eraseObjects(IList<int> theObjectIDs)
        {
            // Maps each toolpath ID to its algorithm and keeps each algorithm once, e.g. toolpaths
            // {10, 11, 12} belonging to algorithms {5, 5, 6} give {5, 6}; algorithms are erased
            // first, then the toolpaths themselves.
            ToolpathModelExt toolpathmodel = new ToolpathModelExt(((BaseModel)AlgoModel).Document);
            IList<int> alg_pocket_list = new List<int>();

            foreach (int id in theObjectIDs)
            {
                int pocket = toolpathmodel.GetAlgorithm(id);

                if (!alg_pocket_list.Contains(pocket))
                    alg_pocket_list.Add(pocket);
            }

            // First delete Algorithms
            GALDELIO.Core.UI.UILogicController.DisplayController.EraseObjects(alg_pocket_list);

            // Then delete toolpaths
            GALDELIO.Core.UI.UILogicController.DisplayController.EraseObjects(theObjectIDs);
        }


        /// <summary>
        /// Checks conditions before conversion.
        /// </summary>
        /// <param name="theForm">Form to check.</param>
        /// <param name="theParameter">Valid parameter to run.</param>
        /// <returns>Valid result or failure.</returns>
        AlgoResult checkConditions(FormConvertToToolpathPockets theForm, out Milling25DToolpathParameter theParameter)
        {
            // Checks run in a fixed order (machine, form and document, BRep objects, a layer
            // object, top phase, bottom phase, tools) and the first failure returns
            // PreconditionFailure; only a failed checkMachine sets no message here.
            IDocument document = null;
            IList<int> objectids = null;
            int layerid = -1;

            // Assigned before any check so the out parameter is always a valid object, even when a
            // failure is returned.
            theParameter = new Milling25DToolpathParameter();

            if (!checkMachine())
                return AlgoResult.PreconditionFailure;

            document = GALDELIO.Core.UI.UILogicController.Document;

            if (theForm == null || document == null)
            {
                myErrorMessage = TranslationController.tr(Properties.Resources.ErrorConversionNotPossible, this);
                return AlgoResult.PreconditionFailure;
            }

            objectids = document.GetObjects(GALDELIO.Core.IContracts.ObjectType.BRepObject);
            if (objectids == null || objectids.Count == 0)
            {
                myWarningMessage = TranslationController.tr(Properties.Resources.ErrorNoObjectsOnLayersFound, this);
                return AlgoResult.PreconditionFailure;
            }

            // Only the first BRep object whose type is Layer is kept, and that single ID becomes
            // the only source object at the end.
            BRepModel brep = new BRepModel(((BaseModel)AlgoModel).Document);

            // check for any pocketing layers
            foreach (int layer in objectids)
            {
              if (brep.GetType(layer) == BRepType.Layer)
                {
                    layerid = layer;
                    break;
                }
            }

            if (layerid == -1)
            {
                myErrorMessage = TranslationController.tr(Properties.Resources.ErrorMilling25DNoLayers, this);
                return AlgoResult.PreconditionFailure;
            }


            // Objects on the top milling layer without a matching top phase fail the run; this
            // case sets the warning message, while the bottom case below sets the error message.
            if (this.isObjectsOnLayer(new int[] { LayerModel.TD_MILL25DTOP }) && getPhase(PhaseID.Milling25DTop) == -1)
            {
                myWarningMessage =
                        string.Format(TranslationController.tr(Properties.Resources.ErrorMilling25DNoLayersSelected, this), PhaseID.Milling25DTop);
                return AlgoResult.PreconditionFailure;
            }

            if (this.isObjectsOnLayer(new int[] { LayerModel.TD_MILL25DBOTTOM }) && getPhase(PhaseID.Milling25DBottom) == -1)
            {
                myErrorMessage =
                        string.Format(TranslationController.tr(Properties.Resources.ErrorMilling25DBottomNoLayersSelected, this), PhaseID.Milling25DBottom);
                return AlgoResult.PreconditionFailure;
            }

            IList<object> toolsobj = theForm.SelectedTools;
            IList<ToolClass> tools = new List<ToolClass>();

            if (toolsobj == null || toolsobj.Count == 0)
            {
                myErrorMessage = TranslationController.tr(Properties.Resources.ErrorNoToolsSelected, this);
                return AlgoResult.PreconditionFailure;
            }

            // Entries that are not ToolClass are dropped, e.g. three selected entries with one
            // ToolClass leave a single tool; if none remain, the next check fails.
            foreach (object toolobj in toolsobj)
            {
                if (toolobj is ToolClass)
                   tools.Add(toolobj as ToolClass);
            }

            if (tools.Count == 0)
            {
                myErrorMessage = TranslationController.tr(Properties.Resources.ErrorNoValidToolsSelected, this);
                return AlgoResult.PreconditionFailure;
            }

            // Defaults are applied first and the following fields then overwrite them with the
            // layer, material-specific tools, form tolerance and non-2.5D mode.
            setDefault25DParameters(ref theParameter);
            theParameter.SourceObjectIDs = new List<int> { layerid };
            theParameter.Tools = convertToMilling25DTools(tools, SelectedMaterial);
            theParameter.Tolerance = theForm.Tolerance;
            theParameter.Is25DMode = false;
            return AlgoResult.OK;
        }
        


        /// <summary>
        /// Gets the source layer of the given pocketing phase.
        /// </summary>
        /// <param name="thePhaseTechnology">ID of phase from where use objects to convert into toolpaths.</param>
        /// <returns>Objectid of the source layer, or -1 if none is found.</returns>
        int getSourceLayerForPocketingPhase(PhaseID thePhaseTechnology)
        {
            // Any phase other than Milling25DBottom maps to the top layer technology, and the
            // first layer returned for that technology is used.
            int sourcelayerid = LayerModel.TD_MILL25DTOP;
            if (thePhaseTechnology == PhaseID.Milling25DBottom)
            {
                sourcelayerid = LayerModel.TD_MILL25DBOTTOM;
            }

            IList<int> objects = LayerModel.GetLayersByTech(sourcelayerid);

            if (objects != null && objects.Count > 0)
                return objects[0];

            return -1;
        }

        /// <summary>
        /// True only when the phase has a source layer and that layer references at least one
        /// object; a null reference list counts as inactive.
        /// </summary>
        bool isPocketingPhaseActive(PhaseID thePhaseTechnology)
        {
            int id = getSourceLayerForPocketingPhase(thePhaseTechnology);
            if(id == -1)
                return false;

            IList<int> ids = LayerModel.GetReferencedObjects(id);
            if (ids == null)
                return false;

            return (ids.Count > 0);
        }

        /// <summary>
        /// Gets those layers where the pocketing actually performed a conversion with success or where it was unsuccessful.
        /// </summary>
        /// <param name="theAlgoType">Information source of the 'converted layer' structure.</param>
        /// <param name="theSuccessLayers">List of layers that were successfully converted.</param>
        /// <param name="theEmptyLayers">List of layers that were not successfully converted.</param>
        /// <param name="theIgnoredLayers">List of layers that were not seen by the implemented tool.</param>
        /// <param name="theGeomByLayers">True, if there are success layers or empty layers; false, if else.</param>
        /// <returns>Returns true, if there are success layers or empty layers; false, if else.</returns>
        protected override bool getProcessedLayers(ToolpathGroup theAlgoType, out IList<string> theSuccessLayers,
            out IList<string> theEmptyLayers, out IList<string> theIgnoredLayers, out bool theGeomByLayers)
        {
            // Groups other than Pockets are delegated to the base class; for pockets,
            // theIgnoredLayers is always null.
            if (theAlgoType != ToolpathGroup.Pockets)
            {
                return base.getProcessedLayers(theAlgoType, out theSuccessLayers, out theEmptyLayers,
                    out theIgnoredLayers, out theGeomByLayers);
            }

            int layerid;
            string layername;

            theSuccessLayers = new List<string>();
            theEmptyLayers = new List<string>();
            theIgnoredLayers = null;

            PhaseID[] techs = new PhaseID[] { PhaseID.Milling25DTop, PhaseID.Milling25DBottom };

            // A phase with no source layer lands in neither list; e.g. top layer with references
            // and bottom layer without gives success [top], empty [bottom], and true, while two
            // missing layers give false.
            foreach (PhaseID layer in techs)
            {
                layerid = getSourceLayerForPocketingPhase(layer);
                if (layerid == -1)
                    continue;

                layername = LayerModel.Document.GetObjectName(layerid);
                if (!isPocketingPhaseActive(layer))
                {
                    //empty
                    theEmptyLayers.Add(layername);
                    continue;
                }

                theSuccessLayers.Add(layername);
            }

            theGeomByLayers = theSuccessLayers.Count > 0 || theEmptyLayers.Count > 0;
            return theGeomByLayers;
        }

        /// <summary>
        /// Update the tools list after a external action
        /// </summary>
        /// <param name="theInit">A flag to initialize all the tools</param>
        public void UpdateTools(bool theInit)
        {
            if (myParametersPanel == null)
                return;

            // The current selection is captured before the tool lists are rebuilt and restored at
            // the end, so refreshing the available tools keeps what the user had selected.
            IList<object> operationInputSelectedTools = myParametersPanel.SelectedTools;
            
            // The map is built for the selected material from library tools valid for pockets.
            Dictionary<ToolClass, bool> operationInputAvailableTools = OperationPritalioTools.GetMapToolsToCurrentMaterial(getAvailableTools(), SelectedMaterial);
            // Initialisation uses InitToolsObjects; later updates store the map and pass its tool
            // keys to UpdateToolsObjects.
            if (theInit)
            {
                myParametersPanel.InitToolsObjects(operationInputAvailableTools);
            }
            else
            {
                // Store tools in panel
                myParametersPanel.SetAvailableTools(operationInputAvailableTools);
                myParametersPanel.UpdateToolsObjects(operationInputAvailableTools.Keys.ToArray<ToolClass>());
            }

            myParametersPanel.SelectedTools = operationInputSelectedTools;
        }


        /// <summary>
        /// Gets the available tools for this type of operation.
        /// </summary>
        /// <returns>Valid tools of the library usable for pockets.</returns>
        IList<ToolClass> getAvailableTools()
        {
            // Keeps library tools that pass ToolClass.IsValid and whose type is valid for pockets;
            // loadSettings applies the same filter to resolve stored selections.
            IList<ToolClass> retVal = new List<ToolClass>();
            foreach (ToolClass planeTool in OperationTools.LibraryTools)
            {
                if (ToolClass.IsValid(planeTool) && isValidForPockets(planeTool.Type))
                {
                    retVal.Add(planeTool);
                }
            }
            return retVal;
        }

        #region Settings
        /// <summary>
        /// Refills all objects in data model.
        /// </summary>
        void refillDataModelObjects()
        {
            UpdateTools(true);
        }

        /// <summary>
        /// Saves settings of panel.
        /// </summary>
        /// <param name="theSettings">Settings to look for.</param>
        /// <returns>True, if settings saved; false, if else.</returns>
        public bool saveSettings(SettingsDialog theSettings)
        {
            bool result = false;
            List<string> tools = new List<string>();

            
            // The marker is saved unconditionally and does not count toward the result, which is
            // true when any of the three following saves returns true.
            theSettings.SaveSetting(SettingPocketingStored, true);
            result |= theSettings.SaveSetting(SettingPocketingRemoveExisting,
                myParametersPanel.IsRemoveExisting);
            result |= theSettings.SaveSetting(SettingPocketingTolerance,
                myParametersPanel.Tolerance);
            // Selected tools are stored by ClassID string; each selected entry is cast to
            // ToolClass by this loop.
            foreach (ToolClass tool in myParametersPanel.SelectedTools)
            {
                tools.Add(tool.ClassID);
            }
            result |= theSettings.SaveSetting(SettingPocketingTools, tools);
            return result;
        }

        /// <summary>
        /// Loads settings of panel.
        /// </summary>
        /// <param name="theSettings">Settings to look for.</param>
        /// <returns>True, if setting loaded; false, if else.</returns>
        public bool loadSettings(SettingsDialog theSettings)
        {
            // Loads only when the marker key exists and a panel is set; otherwise returns false
            // and the panel keeps its defaults.
            if (theSettings.IsValueFound(SettingPocketingStored))
            {
                if (myParametersPanel != null)
                {
                    myParametersPanel.Tolerance = theSettings.LoadSettingDouble(SettingPocketingTolerance);
                    myParametersPanel.IsRemoveExisting = theSettings.LoadSettingBool(SettingPocketingRemoveExisting);
                    IEnumerable<ToolClass> libraryTools = OperationTools.LibraryTools;
                    IList<object> toolsToSelect = new List<object>();

                    if (libraryTools.Count() > 0)
                    {
                        // Candidates are the valid pocket tools of the current library, so stored
                        // IDs of tools no longer present or no longer valid are silently dropped.
                        foreach (ToolClass tool in libraryTools)
                        {
                            if (ToolClass.IsValid(tool) && isValidForPockets(tool.Type))
                            {
                                toolsToSelect.Add(tool);
                            }
                        }
                    }

                    List<object> list = new List<object>();
                    List<string> tools = theSettings.LoadSettingStringList(SettingPocketingTools);
                    
                    // Stored order is kept and empty strings are skipped; e.g. stored ["A", "",
                    // "B"] with candidates A and C selects only A, and a candidate sharing a
                    // matching ClassID with another is added each time.
                    foreach (string selection in tools)
                    {
                        if (selection.Length > 0)
                        {
                            foreach (ToolClass tool in toolsToSelect)
                            {
                                if (tool.ClassID == selection)
                                    {
                                        list.Add(tool);
                                    }
                            }
                        }
                    }

                    myParametersPanel.SelectedTools = list;

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Set default values to setting panel.
        /// </summary>
        void setDefaultValues()
        {
            if (myParametersPanel != null)
            {
                List<object> list = new List<object>();
                // Default selection uses isDefaultForPockets only, without the IsValid check the
                // other tool lists apply.
                foreach (ToolClass tool in OperationTools.LibraryTools)
                {
                    if (isDefaultForPockets(tool.Type))
                    {
                        list.Add(tool);
                    }
                }

                myParametersPanel.SelectedTools = list;

                // The default tolerance comes from the preferences controller; removing existing
                // toolpaths defaults to true.
                double toleranceDefault = GALDELIO.Core.UI.UILogicController.PreferencesController.GetDoubleValue(null, 59);
                myParametersPanel.Tolerance = toleranceDefault;
                myParametersPanel.IsRemoveExisting = true;
            }
        }
        #endregion

        #region OnMaterialChanged
        /// <summary>
        /// Implemented OnMaterialChanged so the dialog updates itself accordingly
        /// </summary>
        protected override void onMaterialChanged()
        {
            // Refreshes the available tools for the new material; unlike UpdateTools it neither
            // captures nor restores the current selection.
            if (myParametersPanel != null)
                myParametersPanel.SetAvailableTools(OperationPritalioTools.GetMapToolsToCurrentMaterial(getAvailableTools(), SelectedMaterial));
        }
        #endregion OnMaterialChanged
        #endregion Methods
    }
}
