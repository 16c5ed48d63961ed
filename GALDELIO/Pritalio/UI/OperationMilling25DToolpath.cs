/*
 * Drives the dialog for 2.5D pocket milling and turns its selection into toolpaths. The
 * constructor and every start fill the form's lists: BRep sources, tools valid for pockets or
 * spiral drills with a task for the project material, fiducial layers and phases, and tolerance.
 * They then either seed defaults (first start after a document switch, tracked by myNewDocument)
 * or restore the last saved selection. On OK, checkConditions builds the parameters and a
 * transaction wraps everything that follows: optional deletion of old pocket toolpaths, one
 * pocketing run per source group, display, optional fiducial drilling through the drilling
 * operation, phase sorting and one ObjectsModified event per phase, then commit. While start
 * drills are enabled, checking an end mill also selects a spiral drill whose diameter check
 * accepts that end mill's diameter.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Profiler;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using BaseDescriptorObject = GALDELIO.Core.Utility.BaseDescriptorObject;

using ToolType = GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType;
using EventArgs = System.EventArgs;

#endregion

/// The namespace.
namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// OperationMilling25DToolpath class.
    /// This class is responsible for handling the main logic of the 2.5D milling toolpath operation.
    /// </summary>
    class OperationMilling25DToolpath : OperationMilling25DBase, IObjectsModifier
    {
        
        /// <summary>
        /// helper model for model value determination
        /// </summary>
        private BRepModel myBrepModel = null;

        /// <summary>
        /// True until the dialog has been seeded with defaults for the current document.
        /// </summary>
        private bool myNewDocument = true;

        /// <summary>
        /// The tools the dialog offers: those valid for 2.5D milling.
        /// </summary>
        private List<ToolClass> myValidTools = new List<ToolClass>();

        
        
        /// <summary>
        /// Default constructor.
        /// </summary>
        public OperationMilling25DToolpath() :
            base((int)OperationID.Milling25DToolpath)
        {
            // The view must be assigned before the fill and default steps, because both read it
            // back through OperationView.
            FormMilling25DToolpath view = new FormMilling25DToolpath();
            base.OperationView = view;

            // set data model in view
            fillDataModelObjects();
            // initDefaultValues looks up spiral drills in myValidTools, so it has to run after
            // fillDataModelObjects has rebuilt that list. myNewDocument stays true, so the first
            // startOperation seeds the defaults again anyway.
            initDefaultValues();
            // Stores the seeded selection in the form so a later RestoreSelectedParameters has
            // something to restore.
            view.SaveSelectedParameters();

            //Initialize model after the UI, because UI may need to add some models.
            myBrepModel = new BRepModel(UILogicController.Document as OccDocument);
        }

        /// <summary>
        /// Determines that the given objects are used in appropriate layers for designed technologies. 
        /// Use the logic that exists in the check analysis towards reference point and also more for blind holes.
        /// </summary>
        /// <param name="theTechnologies"></param>
        /// <returns></returns>
        private bool isObjectsOnLayer(int[] theTechnologies)
        {
            // Returns true as soon as any layer of any given technology references a geometry
            // object. It returns false when none do, including for an empty technology array or
            // technologies without layers.
            foreach (int iTech in theTechnologies)
            {
                foreach (int iLayer in LayerModel.GetLayersByTech(iTech))
                {
                    foreach (int iObject in LayerModel.GetReferencedObjects(iLayer))
                    {
                        // Only geometry objects count here; a layer that references only other
                        // object types does not make the result true.
                        if (ObjectType.GeomObject == LayerModel.Document.GetObjectType(iObject))
                            return true;
                    }
                }
            }
            return false;
        }
        #region ObjectModified event

        /// <summary>
        /// ObjectModified Event
        /// </summary>
        public event EventHandler<ObjectModifiedEventArgs> ObjectsModified;

        #endregion


        #region Overrides

        /// <summary>
        /// Handle document switch.
        /// </summary>
        /// <param name="theSender">Sender of event.</param>
        /// <param name="theArgs">Arguments of event.</param>
        protected override void onDocumentSet(object theSender, Core.Utility.EventArgs.DocumentEventArgs theArgs)
        {
            // Stays null when the event carries no arguments, so the BRep helper is then detached
            // from any document.
            OccDocument newDoc = null;

            // The base handler runs first, before the helper model and the flag are updated for
            // the new document.
            base.onDocumentSet(theSender, theArgs);

            if (theArgs != null)
            {
                newDoc = theArgs.Document as OccDocument;
            }

            // Source classification in getSourceObjects and isSingleCombinedSolid goes through
            // this helper, so it must follow the active document.
            myBrepModel.Document = newDoc;

            // Forces the next startOperation to seed defaults for the new document instead of
            // restoring a selection saved for the old one.
            myNewDocument = true;
        }


        /// <summary>
        /// Start operation.
        /// </summary>
        protected override void startOperation()
        {
            // The form is the one created in the constructor; every handler below casts
            // OperationView back to it the same way.
            FormMilling25DToolpath f = OperationView as FormMilling25DToolpath;

            // Lists are rebuilt on every start so that sources, tools, layers and phases reflect
            // the document's current state.
            fillDataModelObjects();

            // On the first start after construction or a document switch, defaults are applied
            // once and the flag is cleared. Later starts restore what OK or Cancel last saved.
            if (myNewDocument == true)
            {
                myNewDocument = false;

                initDefaultValues();
            }
            else
            {
                f.RestoreSelectedParameters();
            }

            // The dialog is shown as a child of the main frame only after its lists and selection
            // are in place.
            OperationView.ShowView(UILogicController.MainFrame);
        }

        #endregion

        /// <summary>
        /// Adds the corresponding spiral drill when an end mill is checked.
        /// </summary>
        /// <param name="theSender">The sender of the event.</param>
        /// <param name="theArgs">The arguments for the CheckedToolChanged event.</param>
        private void onCheckedToolChanged(object theSender, ItemCheckEventArgs theArgs)
        {
            FormMilling25DToolpath f = OperationView as FormMilling25DToolpath;

            // Companion drills are added only while the start-drill option is on; otherwise
            // checking a tool changes nothing here.
            if (!f.GenerateStartDrills)
            {
                return;
            }

            // The handler ignores events from senders that are not the tool list box.
            CProCheckedListBox c = theSender as CProCheckedListBox;

            if (c == null)
            {
                return;
            }

            // The tool is read from the item whose check state is changing.
            ToolClass checkToolChanged = c.Items[theArgs.Index] as ToolClass;

            List<ToolClass> tool = new List<ToolClass>();

            // A tool that is already in the selection is taken as being unchecked, so nothing is
            // added for it.
            if (f.SelectedTools.Contains(checkToolChanged))
            {
                return;
            }

            // Only the three end mill types get a companion drill; checking any other tool leaves
            // the selection as the list box sets it.
            if (checkToolChanged.Type == ToolType.EndMillFinishing ||
                checkToolChanged.Type == ToolType.EndMill ||
                checkToolChanged.Type == ToolType.EndMillRoughing)
            {
                // The new selection is the current one, then the newly checked end mill, then its
                // drill if one matches.
                ToolClass[] selectTools = f.SelectedTools;

                for (int i = 0; i < selectTools.Length; i++)
                {
                    tool.Add(selectTools[i]);
                }

                tool.Add(checkToolChanged);

                // Example: with [A] selected and end mill B of diameter 3 checked, a spiral drill
                // D that accepts diameter 3 gives [A, B, D].
                ToolClass drill = getCheckSpiralDrillTool(checkToolChanged);

                if (drill != null)
                {
                    tool.Add(drill);
                }

                f.SelectedTools = tool.ToArray();
            }
        }

        /// <summary>
        /// hanlder when auto drill is checked.
        /// </summary>
        /// <param name="theSender">The sender of the event.</param>
        /// <param name="theArgs">The arguments for the CheckedToolChanged event.</param>
        private void onGenerateStartDrillsCheckedChanged(object theSender, EventArgs theArgs)
        {
            FormMilling25DToolpath f = OperationView as FormMilling25DToolpath;

            // Only switching the option on adds drills; switching it off leaves drills already
            // selected in place.
            if (f.GenerateStartDrills)
            {
                setCheckSpiralDrillTool();
            }
        }


        /// <summary>
        /// Get the corresponding Checked Spiral Drill tool for given check endmill tool
        /// </summary>
        /// <param name="theEndMillChTool">The pocket check mill tool for which to find the corresponding spiral drill.</param>
        /// <returns>The corresponding spiral drill.</returns>
        private ToolClass getCheckSpiralDrillTool(ToolClass theEndMillChTool)
        {
            // The end mill's default parameter set supplies the diameter that each spiral drill is
            // tested against.
            double diameter = theEndMillChTool.DefaultParameterSet.Diameter;

            // Scans myValidTools in the order fillDataModelObjects built it, so when several
            // spiral drills accept the diameter, the first one wins. It returns null when none
            // match or the list is empty.
            foreach (ToolClass item in myValidTools)
            {
                if (item.Type == ToolType.SpiralDrill)
                {
                    if (!item.CheckDiameter(diameter))
                    {
                        continue;
                    }
                    else
                    {
                        return item;
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// Set the corresponding Checked Spiral Drill tool for given check endmill tool
        /// </summary>
        private void setCheckSpiralDrillTool()
        {
            FormMilling25DToolpath f = OperationView as FormMilling25DToolpath;

            List<ToolClass> tool = new List<ToolClass>();

            ToolClass[] selectTools = f.SelectedTools;

            // Each spiral drill found is inserted directly after its end mill, so the selection
            // keeps its order with drills interleaved.
            for (int i = 0; i < selectTools.Length; i++)
            {
                ToolClass toolClass = selectTools[i];

                tool.Add(toolClass);

                if (toolClass.Type == ToolType.EndMillFinishing ||
                    toolClass.Type == ToolType.EndMill ||
                    toolClass.Type == ToolType.EndMillRoughing)
                {
                    ToolClass drill = getCheckSpiralDrillTool(toolClass);

                    if (drill != null)
                    {
                        tool.Add(drill);
                    }
                }
            }

            // The whole rebuilt array replaces the form's selection in one assignment.
            f.SelectedTools = tool.ToArray();
        }

        /// <summary>
        /// Handle for OK.
        /// </summary>
        /// <param name="theSender">The sender of the event.</param>
        /// <param name="theArgs">The arguments for the ViewOK event.</param>
        protected override void onViewOk(object theSender, EventArgs theArgs)
        {
            // The profiler named by the milling resource ID times this run and is passed on to
            // displayNewObjects for each new toolpath.
            Profiler profMil25D;

            ProfilingController.Instance.CreateProfilerByName(Properties.Resources.DEBUG_ID_MIL25D, out profMil25D);
            profMil25D.StartMeasurement();

            IMessageController msgCtrl = UILogicController.MessageController;
            FormMilling25DToolpath f = OperationView as FormMilling25DToolpath;
            Milling25DToolpathParameter param = null;

            // Validation failures are reported as errors before any transaction is opened, so
            // nothing in the document has changed yet.
            if (checkConditions(out param) == AlgoResult.AlgorithmFailure)
            {
                msgCtrl.AddMessage(MSG_TYPE.Error, myErrorMessage);
                return;
            }

            // A transaction left open by an earlier run is aborted first, so this run's changes
            // are committed or rolled back on their own.
            if (hasOpenTransaction())
            {
                abortTransaction();
            }

            openTransaction();

            // The dialog state is saved before any work, so reopening the dialog restores it even
            // if the run later aborts.
            f.SaveSelectedParameters();

            #region Remove existing toolpaths

            IList<int> replacedObjects = null;

            // With replace enabled, the existing pocket toolpaths are deleted inside the
            // transaction. A failed deletion aborts the transaction and leaves the dialog open.
            if (f.IsReplaceExisting)
            {
                replacedObjects = getObjectsOfGroup(ToolpathGroup.Pockets);

                if (!deleteObjectsOfGroup(replacedObjects))
                {
                    abortTransaction();
                    return;
                }
            }

            #endregion

            #region Process Source Objects

            IList<int> machiningObjects = new List<int>();
            // Sources come back as separate groups: non-curved objects first, then curved planar
            // faces. Each non-empty group gets its own pocketing run.
            IList<IList<int>> inputSourceObjects = getSourceObjects();

            if (inputSourceObjects != null && inputSourceObjects.Count > 0)
            {
                foreach (IList<int> item in inputSourceObjects)
                {
                    if (item == null || item.Count == 0)
                    {
                        continue;
                    }

                    // The same parameter object is reused, and only its source IDs are replaced
                    // for each group.
                    param.SourceObjectIDs = item;
                    int newToolpath = performPocketing(param);

                    // A result of -1 means pocketing failed. Any message is shown as a warning and
                    // the whole transaction is rolled back, including toolpaths made from earlier
                    // groups.
                    if (-1 == newToolpath)
                    {
                        if (!string.IsNullOrEmpty(myErrorMessage))
                        {
                            msgCtrl.AddMessage(MSG_TYPE.Warning, myErrorMessage);
                        }

                        abortTransaction();

                        // The toolpaths removed for replacement are displayed again, sorted by
                        // object type, after the rollback.
                        if (replacedObjects != null)
                        {
                            Dictionary<int, ObjectType> sortedTypes;
                            Dictionary<ObjectType, IList<int>> sortedObjects;

                            //Sort objects by type and display them again:
                            ObjectsUtilities.SortObjectsByType(UILogicController.Document, replacedObjects, out sortedTypes, out sortedObjects);
                            UILogicController.InstanceRP.DisplayObjects(replacedObjects, sortedTypes, sortedObjects);
                        }

                        // Abort ends the operation itself; the transaction was already aborted
                        // just above.
                        Abort();
                        return;
                    }

                    machiningObjects.Add(newToolpath);
                }
            }

            #endregion

            #region Display new toolpaths

            // The result list is cleared so that it holds only the toolpaths from this run.
            myResultToolpaths.Clear();

            foreach (int toolpath in machiningObjects)
            {
                // A pocketing result ID can expand to several toolpaths; all of them are recorded
                // before the result is displayed.
                myResultToolpaths.AddRange(((GALDELIO.Core.OCC.Common.AlgoModel)AlgoModel).GetToolpaths(toolpath));
                displayNewObjects(toolpath, profMil25D);
            }

            #endregion

            #region Process source objects - Fiducials

            // Fiducials are drilled only when the option is set, and its result does not affect
            // the commit below.
            if (f.GenerateFiducials)
            {
                processFiducials();
            }

            #endregion

            // Sorting covers the milling phases chosen for this run plus the plated drilling
            // phase.
            IList<int> phases = new List<int>(getTargetPhaseIDs().Values);
            phases.Add(getPhase(PhaseID.DrillingPlated));

            foreach (int phase in phases)
            {
                // Each phase is sorted before its event is built, so listeners redisplay its
                // toolpaths in the new order.
                PhaseModel.PerformDefaultSorting(phase);

                ObjectModifiedEventArgs args =
                    new ObjectModifiedEventArgs(
                        ViewType.View2D,
                        ObjectModifiedEventArgs.ViewUpdateType.Redisplay,
                        PhaseModel.GetToolpaths(phase));

                // One event is raised per phase, asking for a 2D redisplay of every toolpath now
                // in that phase.
                ObjectsModified(this, args);
            }

            // The document transaction is committed first, then the operation itself is committed.
            commitTransaction();

            Commit();
        }


        #region Fiducial

        /// <summary>
        /// Process the fiducial crosses
        /// </summary>
        private AlgoResult processFiducials()
        {
            DrillingParameter param;

            // Any failure code from the condition check is returned as it is, and no drilling
            // runs.
            AlgoResult aRes = checkFiducialConditions(ToolpathGroup.Fiducials, out param);

            if (aRes != AlgoResult.Success)
            {
                return aRes;
            }

            // Fiducial drilling is handed to the drilling operation taken from the operation
            // stack, using the fiducial group and the parameters built here.
            OperationDrilling opDrilling = (OperationDrilling)((OperationStack)UILogicController.OperationStack).GetOperation((int)OperationID.ComputeDrillToolpath);

            IList<int> newObjects;

            // The IDs of the new drilling objects are not used further here; only the result code
            // is returned.
            aRes = opDrilling.RunDrilling(ToolpathGroup.Fiducials, out newObjects, param);

            return aRes;
        }

        /// <summary>
        /// Configuration Check 
        /// </summary>
        private AlgoResult checkFiducialConditions(ToolpathGroup theAlgoType, out DrillingParameter theParameters)
        {
            FormMilling25DToolpath f = OperationView as FormMilling25DToolpath;

            IList<ToolDiameterInfo> baseTools, drillTools;
            IList<int> sourceObjects;

            theParameters = new DrillingParameter();

            IDocument doc = UILogicController.Document;

            // The fiducial drilling algorithm is fixed, and sources are taken from the fiducial
            // technology layer.
            int algoType = DrillingAlgo.FIDUCIALS;
            int targetPhase = LayerModel.TD_FIDUCIALS;

            theParameters.AlgoType = algoType;
            theParameters.PhaseID = f.PhaseID;

            // Sources come from the layer or descriptor chosen in the form, limited to the
            // fiducial layer, and are then filtered by the chosen phase.
            sourceObjects = getSourceObjects(doc, f.SourceObjectID, targetPhase);
            checkSourceObjects(ref sourceObjects, theParameters.PhaseID);

            theParameters.SourceObjectIDs = sourceObjects;

            // No fiducial crosses found sets the warning message, not the error message, and
            // returns failure.
            if (theParameters.SourceObjectIDs == null || theParameters.SourceObjectIDs.Count == 0)
            {
                myWarningMessage = GALDELIO.Core.Utility.TranslationController.tr(Properties.Resources.PRO2_S75_12304_FIDUCIAL_CROSS_MISSING, this);
                return AlgoResult.AlgorithmFailure;
            }

            PreferencesController pc = UILogicController.PreferencesController;

            // Start drilling defaults to on, and the stored preference overrides it only if that
            // preference exists.
            theParameters.UseStartDrill = true;

            if (pc.IsValueFound(null, 2014))
            {
                theParameters.UseStartDrill = pc.GetBoolValue(null, 2014);
            }

            // Tools are split into spiral drills and base tools. The check below fails only when
            // both lists are empty.
            getTools(f.Tool, theParameters.UseStartDrill, out baseTools, out drillTools);

            if ((baseTools == null || baseTools.Count == 0) && (drillTools == null || drillTools.Count == 0))
            {
                myErrorMessage = GALDELIO.Core.Utility.TranslationController.tr(Properties.Resources.DES5_S60_6828_FIDUCIAL_TOOLS, this);
                return AlgoResult.AlgorithmFailure;
            }

            theParameters.BaseTools = baseTools;
            theParameters.DrillingTools = drillTools;
            theParameters.Tolerance = f.Tolerance;
            // The replace flag from the milling dialog also controls whether existing fiducial
            // drilling is replaced.
            theParameters.IsRemoveExisting = f.IsReplaceExisting;

            return AlgoResult.Success;
        }

        #endregion

        /// <summary>
        /// Get the tools for the fiducials, separated into drills and other tools.
        /// </summary>
        /// <param name="theTool">selected tool</param>
        /// <param name="theUseStartDrill">apply fiducial algorithm for checkbox</param>
        /// <param name="theBaseTools">output parameter for other tool</param>
        /// <param name="theDrillTools">output parameter for drill tools</param>
        private void getTools(object theTool, bool theUseStartDrill,
                              out IList<ToolDiameterInfo> theBaseTools, out IList<ToolDiameterInfo> theDrillTools)
        {
            theBaseTools = new List<ToolDiameterInfo>();
            theDrillTools = new List<ToolDiameterInfo>();

            // A concrete tool chosen in the form becomes the only base tool, or no tool at all if
            // it yields no diameter info. In that case no drill tools are used.
            if (theTool is ToolClass)
            {
                ToolDiameterInfo toolInfo = getToolDiameterInfo(theTool as ToolClass);

                if (toolInfo != null)
                {
                    theBaseTools.Add(toolInfo);
                }

                return;
            }

            //Only the automatic tool selection is processed further
            if (!(theTool is BaseDescriptorObject) || (theTool as BaseDescriptorObject).ID != -1)
            {
                return;
            }

            string material = string.Empty;

            PritalioController pritalio = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;

            if (pritalio != null)
            {
                material = pritalio.PritalioSettings.Material.Material_InsertedType;
            }

            PreferencesController pc = UILogicController.PreferencesController;

            // The stored material preference takes priority. Without it, the GUID of the process
            // tools' actual material is used.
            if (pc.IsValueFound(null, 2021))
            {
                material = pc.GetStringValue(null, 2021);
            }
            else
            {
                material = UILogicController.InstanceRP.ProcessTools.ActualMaterial.GUID;
            }

            // The GUID is turned into a material object, which is null when no available material
            // matches, and that material selects the applicable tools.
            IList<ToolClass> applicableTools = OperationPritalioTools.ApplicableTools(guidToMaterial(material));

            foreach (ToolClass item in applicableTools)
            {
                // Invalid tools and types not accepted for fiducials are skipped, and so are tools
                // without diameter info below.
                if (!ToolClass.IsValid(item) || !isValidForFiducials(item.Type))
                {
                    continue;
                }

                ToolDiameterInfo toolInfo = getToolDiameterInfo(item);

                if (toolInfo == null)
                {
                    continue;
                }

                // Spiral drills go to the drill list and every other accepted type to the base
                // list.
                if (item.Type == ToolType.SpiralDrill)
                {
                    theDrillTools.Add(toolInfo);
                }
                else
                {
                    theBaseTools.Add(toolInfo);
                }
            }
        }

        /// <summary>
        /// Convert Guid as string to material object
        /// </summary>
        /// <param name="theGuid">id of material</param>
        /// <returns>The material, or null if none was found.</returns>
        private Material guidToMaterial(string theGuid)
        {
            ToolDataHandler tdh = UILogicController.InstanceRP.ToolLibrary.ToolDataHandler;

            List<object> toolAndMaterial = new List<object>();
            Material tempMaterial = null;

            // The available materials are gathered into a list first and then searched.
            foreach (Material material in tdh.GetAvailableMaterials())
            {
                toolAndMaterial.Add(material);
            }

            // An empty GUID skips the search and returns null. Otherwise the first material with
            // an equal GUID is returned, or null if none matches.
            if (theGuid != string.Empty)
            {
                foreach (Material material in toolAndMaterial)
                {
                    if (material.GUID == theGuid)
                    {
                        tempMaterial = material;
                        break;
                    }
                }
            }

            return tempMaterial;
        }


        /// <summary>
        /// handler when selection is cancel.
        /// </summary>
        /// <param name="theSender">The sender of the event.</param>
        /// <param name="theArgs">The arguments for the viewOperation.ViewCancel event.</param>
        protected override void onViewCancel(object theSender, EventArgs theArgs)
        {
            FormMilling25DToolpath f = OperationView as FormMilling25DToolpath;

            // Cancel also saves the current selection, so the next start restores it rather than
            // the state from the last OK.
            f.SaveSelectedParameters();

            Abort();
        }


        /// <summary>
        /// Gets the source objects.
        /// </summary>
        /// <returns>The source objects, separated into curved planar faces and all others.</returns>
        private IList<IList<int>> getSourceObjects()
        {
            // Always returns a list, never null; an empty selection gives an empty list.
            IList<IList<int>> ret = null;
            IList<int> all = null, curved = null;

            FormMilling25DToolpath f = OperationView as FormMilling25DToolpath;

            int[] initial = f.SelectedSources;

            ret = new List<IList<int>>();

            if (initial == null || initial.Length == 0)
            {
                return ret;
            }

            // Example: with objects 10, 11 and 12 selected and only 11 a curved planar face,
            // curved is [11], all is [10, 12], and the result is [[10, 12], [11]].
            curved = initial.Where(p => myBrepModel.GetType(p) == BRepType.CurvedPlanarFace).ToList();
            all = initial.Except(curved).ToList();

            // Empty groups are not added, so each entry in the result is a group worth a pocketing
            // run.
            if (all != null && all.Count > 0)
            {
                ret.Add(all);
            }

            if (curved != null && curved.Count > 0)
            {
                ret.Add(curved);
            }

            return ret;
        }

        /// <summary>
        /// Checks to see if selected source objects belong to the same solid contour
        /// </summary>
        /// <returns>bool</returns>
        private bool isSingleCombinedSolid()
        {
            FormMilling25DToolpath f = OperationView as FormMilling25DToolpath;
            int[] initial = null;

            if (f != null)
            {
                initial = f.SelectedSources;
            }

            // True only when exactly one source is selected and the BRep helper classifies it as a
            // curved planar face. A missing form, no selection or several sources give false.
            if (initial == null || initial.Length != 1)
            {
                return false;
            }

            return myBrepModel.GetType(initial[0]) == BRepType.CurvedPlanarFace;
        }



        /// <summary>
        /// Returns the target phase for the given operation type.
        /// </summary>
        /// <returns>ID of target phase.</returns>
        private IDictionary<PhaseID, int> getTargetPhaseIDs()
        {
            bool topPhase = true, bottomPhase = true;

            FormMilling25DToolpath f = OperationView as FormMilling25DToolpath;

            if (f != null)
            {
                // Both sides start enabled. Choosing Top drops bottom and choosing Bottom drops
                // top; any other side value keeps both.
                if (f.SidesToProcess == ProcessingSide.Top)
                {
                    bottomPhase = false;
                }
                else if (ProcessingSide.Bottom == f.SidesToProcess)
                {
                    topPhase = false;
                }

                // For a single curved planar face, a side is kept only if its 2.5D drill or mill
                // layers reference at least one geometry object.
                if (isSingleCombinedSolid())
                {
                    // Example: side Top and one curved face, but no geometry on the top 2.5D
                    // layers, leaves both flags false. The dictionary is then empty and
                    // checkConditions reports that no target phase is available.
                    topPhase = topPhase && isObjectsOnLayer(new int[] { LayerModel.TD_DRILL25DTOP, LayerModel.TD_MILL25DTOP });
                    bottomPhase = bottomPhase && isObjectsOnLayer(new int[] { LayerModel.TD_DRILL25DBOTTOM, LayerModel.TD_MILL25DBOTTOM });
                }
            }

            // An entry exists only for each side that stays enabled; its value is the phase ID,
            // which may be -1 when the phase is missing.
            Dictionary<PhaseID, int> phases = new Dictionary<PhaseID, int>(2);

            if (topPhase)
            {
                phases[PhaseID.MillingTop] = getPhase(PhaseID.MillingTop);
            }

            if (bottomPhase)
            {
                phases[PhaseID.MillingBottom] = getPhase(PhaseID.MillingBottom);
            }

            return phases;
        }

        /// <summary>
        /// Configuration Check.
        /// </summary>
        private AlgoResult checkConditions(out Milling25DToolpathParameter theParams)
        {
            FormMilling25DToolpath f = OperationView as FormMilling25DToolpath;

            int[] initialSrc = null;
            ToolClass[] tools;

            theParams = new Milling25DToolpathParameter();

            // The machine check runs before anything else; on failure no message is set here.
            if (!checkMachine())
            {
                return AlgoResult.AlgorithmFailure;
            }

            // Defaults are applied first and then the processing side is overridden from the form.
            setDefault25DParameters(ref theParams);
            theParams.ProcessingSide = f.SidesToProcess;

            initialSrc = f.SelectedSources;

            // An empty source selection is reported with the source error message.
            if (initialSrc == null || initialSrc.Length == 0)
            {
                myErrorMessage = GALDELIO.Core.Utility.TranslationController.tr(Properties.Resources.PRO2MIL_S7_58_SOURCE_LASER, this);
                return AlgoResult.AlgorithmFailure;
            }

            tools = f.SelectedTools;

            if (tools == null || tools.Length == 0)
            {
                myErrorMessage = GALDELIO.Core.Utility.TranslationController.tr(Properties.Resources.PRO2MIL_S7_55_TOOL_LASER, this);
                return AlgoResult.AlgorithmFailure;
            }

            // With start drills enabled, at least one spiral drill must be among the selected
            // tools.
            if (f.GenerateStartDrills)
            {
                bool hasDrill = false;

                for (int i = 0; i < tools.Length; i++)
                {
                    if (tools[i].Type == ToolType.SpiralDrill)
                    {
                        hasDrill = true;
                        break;
                    }
                }

                if (!hasDrill)
                {
                    myErrorMessage = GALDELIO.Core.Utility.TranslationController.tr("No spiral drill selected for the start drills.", this);
                    return AlgoResult.AlgorithmFailure;
                }
            }

            // The project material is passed on when the selected tools are converted; it may be
            // null if no project material is set.
            Material currMat = getCurrentMaterial();

            theParams.Tools = convertToMilling25DTools(tools, currMat);

            IDictionary<PhaseID, int> phases = getTargetPhaseIDs();

            // Both sides can be excluded, which leaves no phase and is reported as an error.
            if (phases == null || phases.Count == 0)
            {
                myErrorMessage = GALDELIO.Core.Utility.TranslationController.tr("No target phase available for milling 2.5D.", this);
                return AlgoResult.AlgorithmFailure;
            }

            // A phase ID of -1 marks a missing phase, and the error names that phase.
            foreach (KeyValuePair<PhaseID, int> _pair in phases)
            {
                if (-1 == _pair.Value)
                {
                    myErrorMessage = GALDELIO.Core.Utility.TranslationController.format(Properties.Resources.PRO2_S7_56_NO_MILLING_PHASE, this, _pair.Key);
                    return AlgoResult.AlgorithmFailure;
                }
            }

            // The start-drill option is carried into the parameters as the all-drill flag.
            theParams.IsAllDrill = f.GenerateStartDrills;
            theParams.IsReplaceExisting = f.IsReplaceExisting;
            theParams.Is25DMode = true;

            return AlgoResult.Success;
        }

        /// <summary>
        /// Initialize all objects needed for datamodel.
        /// </summary>
        private void fillDataModelObjects()
        {
            FormMilling25DToolpath f = OperationView as FormMilling25DToolpath;

            #region (1) -> Create list of source objects

            List<BaseDescriptorObject> sourceObjects = new List<BaseDescriptorObject>();

            // Every BRep object in the document is offered as a source, labeled with its document
            // name.
            foreach (int id in UILogicController.Document.GetObjects(ObjectType.BRep))
            {
                BaseDescriptorObject sourceObject = new BaseDescriptorObject(id, UILogicController.Document.GetObjectName(id));

                sourceObjects.Add(sourceObject);
            }

            f.InitSourceObjects = sourceObjects.ToArray();

            #endregion

            #region (2) -> Create list of all milling tools

            List<object> fiducialTools = new List<object>();

            // The list is cleared first because this method runs on every start; otherwise tools
            // would pile up.
            myValidTools.Clear();

            IEnumerable<ToolClass> tools = OperationTools.LibraryTools;

            if (tools != null)
            {
                ToolDataHandler tdh = UILogicController.InstanceRP.ToolLibrary.ToolDataHandler;
                Material projectMaterial = null;

                OperationMaterialProperties.GetProjectMaterial(out projectMaterial);

                foreach (ToolClass item in tools)
                {
                    // A tool is kept if it is a spiral drill or a pocket type, and at least one of
                    // its tasks is for the project material. The break keeps each tool from being
                    // added more than once.
                    if (item.Type == ToolType.SpiralDrill || isValidForPockets(item.Type))
                    {
                        foreach (ToolTask toolTask in tdh.FindTasks(item))
                        {
                            if (toolTask.Material.Equals(projectMaterial))
                            {
                                myValidTools.Add(item);
                                break;
                            }
                        }
                    }
                }

                // The ID -1 entry stands for automatic fiducial tool selection, which getTools
                // handles by reading the applicable tools itself.
                fiducialTools.Add(new BaseDescriptorObject(-1, GALDELIO.Core.Utility.TranslationController.tr(Properties.Resources.PRO2_S52_13108_All_Visible_Holes, this)));

                foreach (ToolClass item in tools)
                {
                    // Individual fiducial tools offered are valid spiral drills whose type is
                    // accepted for fiducials.
                    if (ToolClass.IsValid(item) && item.Type == ToolType.SpiralDrill && isValidForFiducials(item.Type))
                    {
                        fiducialTools.Add(item);
                    }
                }
            }

            f.InitToolsObjects(myValidTools.ToArray());

            f.InitFiducialToolsObjects(fiducialTools.ToArray());

            #endregion

            #region (3) -> Create list of layers for fiducials

            IList<BaseDescriptorObject> layers = OperationUtilities.GetDocumentSortedLayers(true);

            int convArrayCnt = 2;
            // Room for two fixed entries ahead of the document layers: Automatic with ID -5 and
            // Tool with ID -4.
            BaseDescriptorObject[] layersList = new BaseDescriptorObject[layers.Count + convArrayCnt];
            layersList[0] = new BaseDescriptorObject(-5, GALDELIO.Core.Utility.TranslationController.tr(Properties.Resources.PRO2_S52_13095_Automatic, this));
            layersList[1] = new BaseDescriptorObject(-4, GALDELIO.Core.Utility.TranslationController.tr(Properties.Resources.PRO2_S52_13110_Tool, this));

            // The sorted layers are copied in after the two fixed entries, starting at index 2.
            layers.CopyTo(layersList, convArrayCnt);

            f.InitSourceFiducialObjects(layersList);

            #endregion

            #region (4) -> Create list of phases for fiducials

            PhaseModel phaseModel = new PhaseModel(UILogicController.Document as OccDocument);

            IList<PhaseDescriptorObject> phases = phaseModel.GetPhases(true);

            // Index 0 holds the ID -1 "all visible objects" entry, so the real phases start at
            // index 1.
            int j = 1;
            BaseDescriptorObject[] phasesList = new BaseDescriptorObject[phases.Count + j];
            phasesList[0] = new BaseDescriptorObject(-1, GALDELIO.Core.Utility.TranslationController.tr(Properties.Resources.PRO2_S52_13096_All_Visible_Objects, this));

            foreach (PhaseDescriptorObject phase in phases)
            {
                phasesList[j++] = new BaseDescriptorObject(phase.ID, phase.Name);
            }

            f.InitPhaseFiducialObjects(phasesList);

            #endregion

            #region Tolerance

            PreferencesController pc = UILogicController.PreferencesController;
            // The tolerance comes from the stored preference and is refreshed in the form on every
            // fill.
            double value = pc.GetDoubleValue(null, 59);

            f.Tolerance = value;

            #endregion
        }


        /// <summary>
        /// Initialize default values for the UI.
        /// </summary>
        private void initDefaultValues()
        {
            FormMilling25DToolpath f = OperationView as FormMilling25DToolpath;

            #region Source objects

            // BRep objects in the current selection become the default sources.
            IDictionary<ObjectType, IList<int>> selectedObjects = UILogicController.SelectionController.SelectedByTypes();

            if (selectedObjects.ContainsKey(ObjectType.BRep))
            {
                int[] selectedSources = new int[selectedObjects[ObjectType.BRep].Count];

                int i = 0;
                foreach (int o in selectedObjects[ObjectType.BRep])
                {
                    selectedSources[i++] = o;
                }

                f.SelectedSources = selectedSources;
            }
            else
            {
                // Without a selected BRep, a document holding exactly one BRep has it chosen
                // automatically. Otherwise the form's source selection is left unchanged.
                OccDocument doc = UILogicController.Document as OccDocument;

                if (doc != null)
                {
                    IList<int> objects = doc.GetObjects(ObjectType.BRep);

                    if (objects != null && objects.Count == 1)
                    {
                        f.SelectedSources = objects.ToArray();
                    }
                }
            }

            #endregion

            #region Default tools

            // Every library tool that is a default pocket type is selected. While start drills are
            // on, each one is followed by its matching spiral drill.
            List<ToolClass> tool = new List<ToolClass>();
            IEnumerable<ToolClass> tools = OperationTools.LibraryTools;

            if (tools != null)
            {
                foreach (ToolClass item in tools)
                {
                    if (!isDefaultForPockets(item.Type))
                    {
                        continue;
                    }

                    tool.Add(item);

                    if (f.GenerateStartDrills)
                    {
                        ToolClass drill = getCheckSpiralDrillTool(item);

                        if (drill != null)
                        {
                            tool.Add(drill);
                        }
                    }
                }
            }

            f.SelectedTools = tool.ToArray();

            #endregion

            #region Processing side

            int targetPhaseTop = getPhase(PhaseID.MillingTop);
            int targetPhaseBottom = getPhase(PhaseID.MillingBottom);

            // A side is offered only where a phase ID above zero exists. If neither milling phase
            // exists, the form's processing side is left unchanged.
            if (targetPhaseTop > 0 && targetPhaseBottom > 0)
            {
                f.SetProcessingSide(ProcessingSide.TopAndBottom);
            }
            else if (targetPhaseTop > 0)
            {
                f.SetProcessingSide(ProcessingSide.Top);
            }
            else if (targetPhaseBottom > 0)
            {
                f.SetProcessingSide(ProcessingSide.Bottom);
            }

            #endregion

            // The fiducial checkbox is turned on as part of the defaults.
            f.SetFiducialCheckbox(true);
        }

        /// <summary>
        /// Gets the current material.
        /// </summary>
        /// <returns>The material of the project.</returns>
        private Material getCurrentMaterial()
        {
            Material retMat = null;

            // The out value stays null if no project material is set, and the caller gets that
            // null.
            OperationMaterialProperties.GetProjectMaterial(out retMat);

            return retMat;
        }
    }
}
