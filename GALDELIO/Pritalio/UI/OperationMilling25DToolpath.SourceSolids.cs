/*
 * Builds and runs the dialog operation that turns selected solids into 2.5D milling toolpaths for
 * the top and/or bottom processing phases. The constructor fills the form with the document's
 * solids and with the pocket-capable tools that match the project material, then applies defaults
 * from the current selection and saves them. startOperation rebuilds those lists and restores the
 * last saved choices before showing the form. On OK, checkConditions validates the form and fills
 * one parameter object, which is reused for every source-and-phase pair passed to performPocketing
 * inside a single transaction. One failed pair aborts the whole transaction; otherwise the results
 * are displayed, the affected phases are sorted and announced through ObjectsModified, and the
 * transaction is committed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALDELIO.Core.Contracts;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.CAAmanager;
using GALDELIO.Core.Client.IContracts.Property;
using GALDELIO.Machines.Pritalio.MachineState;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI;
using GALDELIO.Pritalio.UI;
using GALDELIO.Pritalio.OCC.Algo;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.OCC.Common.Geometry;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.OCC.Common.Algo.StartDrill;
using GALDELIO.Core.OCC.Common.Geometry.Linear;
using OCC.Geom;
using GALDELIO.Core.CADextractor;
using GALDELIO.Core.OCC.Common.Algo;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.UI.Common.UserControls;
using GALDELIO.Core.UI.Common.UserControls.StartDrill;
using GALDELIO.Core.Client
    ;
using GALDELIO.Core.Utility.Profiler;
using GALDELIO.Core.Client.IContracts.Enumerations;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// class for the maping between gui an model for 2.5D tolpath milling operation
    /// </summary>
    class OperationMilling25DToolpath : OperationMilling25DBase, IObjectsModifier
    {
        #region Fields

        /// <summary>
        /// helper model for model value determination
        /// </summary>
        private BRepModel myBrepModel = null;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public OperationMilling25DToolpath() :
            base(LauncherOperationIDs.ID_MILLINGTP_OPERATION)
        {
            // The view must be assigned before the fill and default steps below, because both read
            // it back from OperationView.
            FormMilling25DToolpath view = new FormMilling25DToolpath();
            base.OperationView = view;

            // set data model in view
            fillDataModelObjects();
            initDefaultValues();
            // Storing the pre-selection here lets the first startOperation call restore it through
            // RestoreSelectedParameters.
            view.SaveSelectedParameters();

            //Initialize model after the UI, because UI may need to add some models.
            myBrepModel = new BRepModel(UILogicController.Document as OccDocument);
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Called when document has changed.
        /// </summary>
        /// <param name="theSender"></param>
        /// <param name="theArgs"></param>
        protected override void onDocumentSet(object theSender, DocumentEventArgs theArgs)
        {
            base.onDocumentSet(theSender, theArgs);

            // When the event carries no document, or one that is not an OccDocument, the BRep
            // model gets null instead of keeping the previous document.
            OccDocument occDocument = null;
            if (theArgs != null)
            {
                occDocument = theArgs.Document as OccDocument;
            }

            myBrepModel.Document = occDocument;
        }

        /// <summary>
        /// Called when should start operation.
        /// </summary>
        protected override void startOperation()
        {
            FormMilling25DToolpath view = OperationView as FormMilling25DToolpath;

            // The source and tool lists are rebuilt on every start because solids or tools may
            // have changed since the constructor ran; the saved selection is restored afterwards
            // so it applies to the fresh lists.
            fillDataModelObjects();
            view.RestoreSelectedParameters();

            OperationView.ShowView(UILogicController.MainFrame);
        }

        /// <summary>
        /// Called when user ok.
        /// </summary>
        /// <param name="theSender"></param>
        /// <param name="theArgs"></param>
        protected override void onViewOk(object theSender, EventArgs theArgs)
        {
            Profiler measureCalc;
            ProfilingController.Instance.CreateProfilerByName("2.5 toolpath calculation", out measureCalc);
            // The same profiler is handed to displayNewObjects for every created result, so the
            // measurement covers calculation and display.
            measureCalc.StartMeasurement();

            IMessageController messageController = UILogicController.MessageController;
            FormMilling25DToolpath view = OperationView as FormMilling25DToolpath;
            Milling25DToolpathParameter oOperation = null;

            // No transaction is open yet, so a failed check needs no rollback; the shown message
            // is whatever myErrorMessage holds after the checks.
            if (AlgoResult.FAILED == checkConditions(out oOperation))
            {
                messageController.AddMessage(MSG_TYPE.ERROR, myErrorMessage);
                return;
            }

            // A transaction left open by an earlier run is discarded so that all changes of this
            // run form one unit that can be aborted together.
            if (hasOpenTransaction())
            {
                abortTransaction();
            }
            openTransaction();

            // Saved before calculation so that the next start of the operation shows these same
            // choices again, even if the calculation fails.
            view.SaveSelectedParameters();

            // Get previously created toolpaths.
            IList<int> prevSourceTPList = null;

            // With replacement on, every toolpath already in the 2D/2.5D source group is deleted
            // inside the transaction; the list is kept so the view can show those toolpaths again
            // if a later step fails.
            if (view.IsReplaceExisting)
            {
                prevSourceTPList = getObjectsOfGroup(ToolpathGroup.SOURCE_2D25D);
                if (!deleteObjectsOfGroup(prevSourceTPList))
                {
                    // removement of ungenerated objects has failed
                    abortTransaction();
                    Abort();
                    return;
                }
            }

            IList<int> createdObjects = new List<int>();
            // Used only as a set of touched phases: the bool is never read, and keying by phase ID
            // means each phase is sorted and announced once, however many sources fed it.
            IDictionary<int, bool> newPhaseIDs = new Dictionary<int, bool>();
            int index = 0;
            // Post-increment makes the first call read index 0 and the next call index 1; the loop
            // ends when getNextSourceObject returns InvalidID past the end of the selection.
            int current_obj2D = getNextSourceObject(index++);
            while (BaseModel.InvalidID != current_obj2D)
            {
                oOperation.SourceObjectID = current_obj2D;
                // Target phases are recomputed for every source from the current form state; the
                // same parameter object is reused, so only SourceObjectID and PhaseObjectID change
                // between calls.
                foreach (int phaseID in getTargetPhaseIDs().Values)
                {
                    oOperation.PhaseObjectID = phaseID;
                    // Example: two selected sources with both sides kept give four
                    // performPocketing calls, four entries in createdObjects and two keys in
                    // newPhaseIDs.
                    int resultID = performPocketing(oOperation);

                    if (BaseModel.InvalidID == resultID)
                    {
                        // also show algo message
                        if (!string.IsNullOrEmpty(myErrorMessage))
                        {
                            messageController.AddMessage(MSG_TYPE.WARNING, myErrorMessage);
                        }

                        // A single failing pair discards the whole transaction, including the
                        // results of pairs already computed in this run.
                        abortTransaction();

                        // update the view if previous object will not be reset
                        if (prevSourceTPList != null)
                        {
                            // The previously existing toolpaths are shown in the view again,
                            // sorted by object type in the form displayNewObjects takes.
                            Dictionary<int, GALDELIO.Core.IContracts.ObjectType> typesByObject = null;
                            Dictionary<GALDELIO.Core.IContracts.ObjectType, IList<int>> objectsByType = null;
                            ObjectsUtilities.SortObjectsByType(UILogicController.Document, prevSourceTPList, out typesByObject, out objectsByType);
                            UILogicController.InstanceRP.displayNewObjects(prevSourceTPList, typesByObject, objectsByType);
                        }

                        Abort();
                        return;
                    }
                    createdObjects.Add(resultID);
                    newPhaseIDs[phaseID] = false;
                }
                // next source
                current_obj2D = getNextSourceObject(index++);
            }
            // The result list is cleared only after every pair succeeded, so a failed run leaves
            // the earlier results in myResultToolpaths.
            myResultToolpaths.Clear();

            // display toolpath after each operation
            foreach (int prID in createdObjects)
            {
                myResultToolpaths.AddRange(AlgoModel.GetToolpaths(prID));
                displayNewObjects(prID, measureCalc);
            }

            // Each touched phase is sorted once, and its full toolpath list, not only the new
            // toolpaths, is sent as an ADD update for the edit model view.
            foreach (int correspondingPR in newPhaseIDs.Keys)
            {
                PhaseModel.PerformDefaultSorting(correspondingPR);
                ObjectsModified(this, new GALDELIO.Core.IContracts.EventArgs.ObjectModifiedEventArgs(ViewType.EDITMODEL_VIEW,
                    GALDELIO.Core.IContracts.EventArgs.ObjectModifiedEventArgs.ViewUpdateType.ADD, PhaseModel.GetToolpaths(correspondingPR)));
            }

            commitTransaction();
            Commit();
        }

        /// <summary>
        /// Gets next source object.
        /// </summary>
        /// <param name="theIndex"></param>
        /// <returns></returns>
        private int getNextSourceObject(int theIndex)
        {
            FormMilling25DToolpath view = OperationView as FormMilling25DToolpath;
            int[] sel = view.SelectedSources;
            // A null or too-short selection yields InvalidID, which is the end marker for the
            // source loop in onViewOk.
            if (sel == null || sel.Length <= theIndex)
            {
                return BaseModel.InvalidID;
            }

            return sel[theIndex];
        }

        /// <summary>
        /// Determines whether all sources is single combined solid or not.
        /// </summary>
        /// <returns></returns>
        private bool isSingleCombinedSolid()
        {
            FormMilling25DToolpath view = OperationView as FormMilling25DToolpath;
            int[] sel = view.SelectedSources;
            // True only when exactly one source is selected and the BRep model classifies it as
            // the base solid; two selected solids give false even if one is the base solid.
            return sel != null && sel.Length == 1 && BRepType.BASE_SOLID == myBrepModel.GetType(sel[0]);
        }

        /// <summary>
        /// Determines that the given objects are used in appropriate layers for designed technologies. 
        /// Use the logic that exists in the check analysis towards reference point and also more for blind holes.
        /// </summary>
        /// <param name="theTechnologies"></param>
        /// <returns></returns>
        private bool isObjectsOnLayer(int[] theTechnologies)
        {
            // Returns true at the first WIRE referenced by any layer of any listed technology, and
            // false when there is none, which includes an empty technology array.
            foreach (int iTech in theTechnologies)
            {
                foreach (int iLayer in LayerModel.GetLayersByTech(iTech))
                {
                    foreach (int iObject in LayerModel.GetReferencedObjects(iLayer))
                    {
                        if (ObjectType.WIRE == LayerModel.Document.GetObjectType(iObject))
                            return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Gets the target phase IDs.
        /// </summary>
        /// <returns></returns>
        private IDictionary<PhaseID, int> getTargetPhaseIDs()
        {
            // Both sides start enabled; only an explicit BOTTOM or TOP choice removes the other
            // side, so BOTH keeps both.
            bool isTopSide = true;
            bool isBottomSide = true;
            
            FormMilling25DToolpath view = OperationView as FormMilling25DToolpath;
            // bottom only
            if (ProcessingSide.BOTTOM == view.SidesToProcess)
                isTopSide = false;
            // top only
            else if (ProcessingSide.TOP == view.SidesToProcess)
                isBottomSide = false;

            // For a lone base solid a side is kept only if one of its drill or mill layers
            // references a wire. Example: BOTH chosen and a wire only on a top mill layer gives
            // the top side alone.
            if (isSingleCombinedSolid())
            {
                // Check for blind holes that are designed excatly like multilayer blind holes. so focus the condition for same.
                isTopSide = isTopSide &&
                    isObjectsOnLayer(new int[] { LayerModel.TD_DRILL25DTOP, LayerModel.TD_MILL25DTOP});
                isBottomSide = isBottomSide &&
                    isObjectsOnLayer(new int[] { LayerModel.TD_DRILL25DBOTTOM, LayerModel.TD_MILL25DBOTTOM});
            }

            // The result holds at most two entries, each holding whatever getPhase returns, which
            // may be InvalidID; checkConditions rejects that case.
            Dictionary<PhaseID, int> target = new Dictionary<PhaseID, int>(2);
            if (isTopSide)
            { 
                target[PhaseID.Process25DTop] = getPhase(PhaseID.Process25DTop); 
            }
            if (isBottomSide)
            { 
                target[PhaseID.Process25DBottom] = getPhase(PhaseID.Process25DBottom); 
            }
            return target;
        }

        /// <summary>
        /// Checks conditions for algo calculation.
        /// </summary>
        /// <param name="theParams"></param>
        /// <returns></returns>
        private AlgoResult checkConditions(out Milling25DToolpathParameter theParams)
        {
            // Checks run in order and stop at the first failure; each check in this method sets
            // myErrorMessage, while checkMachine sets none here.
            FormMilling25DToolpath view = OperationView as FormMilling25DToolpath;
            theParams = new Milling25DToolpathParameter();
            if (!checkMachine())
                return AlgoResult.FAILED;

            // Defaults are applied first, and the form values below overwrite the fields they
            // cover.
            setDefault25DParameters(ref theParams);

            theParams.ProcessingSide = view.SidesToProcess;
            #region Get sources
            int[] selSources = view.SelectedSources;
            if (selSources == null || selSources.Length == 0)
            {
                myErrorMessage = TranslationController.tr("MSG_INVALID_PARAMETERS_NO_SOURCE_OBJECT", this);
                return AlgoResult.FAILED;
            }
            #endregion Get sources

            #region Get Stock material object
            // The stock is the first solid the BRep model classifies as BASE_SOLID; with none,
            // StockMaterialObjectID is not assigned here.
            foreach (int id in UILogicController.Document.GetObjects(ObjectType.SOLID))
            {
                if (BRepType.BASE_SOLID == myBrepModel.GetType(id))
                {
                    theParams.StockMaterialObjectID = id;
                    break;
                }
            }
            #endregion Get Stock material object

            #region Get tools
            ToolClass[] selTools = view.SelectedTools;
            if (selTools == null || selTools.Length == 0)
            {
                myErrorMessage = TranslationController.tr("MSG_INVALID_PARAMETERS_NO_TOOL_SELECTED", this);
                return AlgoResult.FAILED;
            }
            // The tool classes chosen in the form are converted into the tool form the 2.5D
            // parameters hold.
            theParams.Tools = convertToMilling25DTools(selTools);
            #endregion Get tools

            #region Get target
            // An empty dictionary means no side remained, for example a single base solid without
            // wires on the layers of the chosen sides.
            IDictionary<PhaseID, int> targetIDs = getTargetPhaseIDs();
            if (targetIDs == null || targetIDs.Count == 0)
            {
                myErrorMessage = TranslationController.tr("MSG_INVALID_PARAMETERS_NO_25D_OBJECTS", this);
                return AlgoResult.FAILED;
            }
            foreach (KeyValuePair<PhaseID, int> entry in targetIDs)
            {
                // Every kept side must resolve to an existing phase; the message names the first
                // side that does not.
                if (BaseModel.InvalidID == entry.Value)
                {
                    myErrorMessage = string.Format(TranslationController.tr("MSG_INVALID_PARAMETERS_NO_PHASE", this), entry.Key);
                    return AlgoResult.FAILED;
                }
            }
            #endregion Get target

            #region Initialize StartDrill
            // Taken from the form option and not left to the defaults applied above.
            theParams.IsAllDrill = view.GenerateStartDrills;
            #endregion

            // Set after the defaults, so it is false whatever setDefault25DParameters assigned.
            theParams.IsCommonTP = false;

            return AlgoResult.OK;
        }

        /// <summary>
        /// Fills data model objects.
        /// </summary>
        private void fillDataModelObjects()
        {
            FormMilling25DToolpath view = OperationView as FormMilling25DToolpath;

            IList<BaseDescriptorObject> sourceList = new List<BaseDescriptorObject>();
            // Every solid in the document is offered as a source, the base solid included.
            foreach (int id in UILogicController.Document.GetObjects(ObjectType.SOLID))
            {
                BaseDescriptorObject descriptor = new BaseDescriptorObject(id, UILogicController.Document.GetObjectName(id));
                sourceList.Add(descriptor);
            }
            view.InitSourceObjects = sourceList.ToArray();

            IList<ToolClass> validTools = new List<ToolClass>();
            // findValidTools
            IEnumerable<ToolClass> toolList = OperationTools.LibraryTools;
            // Without library tools the form receives an empty tool array.
            if (toolList != null)
            {
                ToolDataHandler tdh = UILogicController.InstanceRP.ToolLibrary.ToolDataHandler;

                Material material = null;
                // The project material is read once and compared against the tasks of each tool
                // below.
                OperationMaterialProperties.GetProjectMaterial(out material);

                foreach (ToolClass t in toolList)
                {
                    // A tool qualifies if it is a tooling pin or passes isValidForPockets, and
                    // then only when at least one of its tasks uses the project material.
                    if (GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType.TOOLING_PIN == t.Type
                        || isValidForPockets(t.Type))
                    {
                        foreach (ToolTask task in tdh.FindTasks(t))
                        {
                            if (task.Material.Equals(material))
                            {
                                validTools.Add(t);
                                // Stopping at the first matching task keeps each tool in the list
                                // once.
                                break;
                            }
                        }
                    }
                }
            }
            view.InitToolsObjects(validTools.ToArray());
        }

        /// <summary>
        /// Sets default values (pre-selection).
        /// </summary>
        private void initDefaultValues()
        {
            FormMilling25DToolpath view = OperationView as FormMilling25DToolpath;

            // Only solids in the current selection become default sources; with no selected solid
            // the form keeps its own source selection.
            IDictionary<ObjectType, IList<int>> selected = UILogicController.SelectionController.SelectedByTypes();
            if (selected.ContainsKey(ObjectType.SOLID))
            {
                int[] selSources = new int[selected[ObjectType.SOLID].Count];
                int i = 0;
                foreach (int eSel in selected[ObjectType.SOLID])
                {
                    selSources[i++] = eSel;
                }

                view.SelectedSources = selSources;
            }

            // Default tools are chosen by isDefaultForPockets alone, without the material filter
            // used for the offered tool list.
            IList<ToolClass> defTools = new List<ToolClass>();
            IEnumerable<ToolClass> toolList = OperationTools.LibraryTools;
            if (toolList != null)
            {
                foreach (ToolClass t in toolList)
                {
                    if (isDefaultForPockets(t.Type))
                    {
                        defTools.Add(t);
                    }
                }
            }
            view.SelectedTools = defTools.ToArray();

            // Both sides are the default, but getTargetPhaseIDs may still drop a side for a single
            // base solid.
            view.SidesToProcess = ProcessingSide.BOTH; // both sides as default
        }

        #endregion Methods

        #region IObjectsModifier Members

        /// <summary>
        /// Raised in onViewOk once per touched phase, after that phase has been sorted.
        /// </summary>
        public event EventHandler<global::GALDELIO.Core.IContracts.EventArgs.ObjectModifiedEventArgs> ObjectsModified;

        #endregion IObjectsModifier Members
    }
}
