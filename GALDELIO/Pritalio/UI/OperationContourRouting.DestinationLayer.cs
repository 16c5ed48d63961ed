/*
 * Drives contour routing. It fills a parameters panel with usable tools, source choices and mode
 * defaults, turns the panel's values into a ContourRoutingParameter, and runs ContourRoutingAlgo
 * on the current document. RunContourRouting is the entry point: it clears the error text and
 * algorithm results, validates through checkConditions, and only on OK calls perform while the
 * panel is flagged as running. perform may first delete existing contour toolpaths, then runs the
 * algorithm, collects the resulting toolpaths, erases objects the algorithm removed, displays new
 * objects and refills the panel. Failures are reported through myErrorMessage, and phases and
 * layers created on demand are announced through raiseNewObjectsCreated.
 */
using System;
using System.Collections.Generic;

using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.OCC;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility.Profiler;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Pritalio.OCC.Algo;
using GALDELIO.Core.Utility;

using MSG_TYPE = GALDELIO.Core.IContracts.MSG_TYPE;

namespace GALDELIO.Pritalio.UI
{
    internal sealed class OperationContourRouting : OperationMillingBase
    {
        /// <summary>
        /// The class ID of this standard tool decides which entry refillDataModelObjects preselects
        /// in the panel's tool list.
        /// </summary>
        private const StandardTools myDefaultTool = StandardTools.CYLINDRICAL_MILL_0;

        private FormContourRoutingBase myParametersPanel;

        public OperationContourRouting()
            : base(OperationID.CONTOUR_ROUTING)
        {
            // The algorithm is bound to the document present at construction, cast to OccDocument.
            AlgoModel = new ContourRoutingAlgo(UILogicController.Document as OccDocument);
        }

        public FormContourRoutingBase ContourRoutingParametersPanel
        {
            set
            {
                // The old panel is detached before the new one is attached, so mode changes from a
                // replaced panel no longer reach this operation. Assigning null only detaches, and
                // a non-null panel is refilled at once.
                if (myParametersPanel != null)
                {
                    myParametersPanel.ContourRoutingModeChanged -= onContourRoutingModeChanged;
                    myParametersPanel = null;
                }

                if (value != null)
                {
                    myParametersPanel = value;
                    myParametersPanel.ContourRoutingModeChanged += onContourRoutingModeChanged;
                    refillDataModelObjects();
                }
            }
        }

        /// <summary>
        /// Collects all panel values into theParameters, which is assigned even on failure. It
        /// returns USER_ERROR with a translated message when the form or document is missing, there
        /// are no source objects, the tool is invalid, or a needed drill tool is missing. The
        /// checks run in that order.
        /// </summary>
        private AlgoResult checkConditions(FormContourRoutingBase theForm, out ContourRoutingParameter theParameters)
        {
            theParameters = new ContourRoutingParameter();

            IDocument aDocument = UILogicController.Document;
            if (theForm == null || aDocument == null)
            {
                myErrorMessage = TranslationController.tr("MSG_FAILED_TO_START_CONTOUR", this);
                return AlgoResult.USER_ERROR;
            }

            // Drill tools default to needed, and a stored preference can turn them off. Any
            // selected tool that is not a diamond router turns them back on, so only a diamond
            // router with the preference false runs without a drill tool.
            bool aConsiderDrillTools = true;
            var aPrefsController = UILogicController.PreferencesController;

            if (aPrefsController.IsValueFound(null, PrefIDs.ABSTRACT_TUL_AUTO_SELECT_DEPTH))
            {
                aConsiderDrillTools = aPrefsController.GetBoolValue(null, PrefIDs.ABSTRACT_TUL_AUTO_SELECT_DEPTH);
            }
            ToolClass aToolClass = theForm.Tool as ToolClass;
            if (aToolClass != null && aToolClass.Type != ToolType.DIAMOND_ROUTER)
            {
                aConsiderDrillTools = true;
            }

            ToolClass aDrillingTool = null;
            if (aConsiderDrillTools)
            {
                aDrillingTool = getDrillingTool(aToolClass);
            }

            // Source IDs come from the panel's source choice, filtered by the mechanical layer
            // technology.
            theParameters.SourceObjectIDs = getSourceObjects(
                aDocument, theForm.SourceObject, LayerModel.TD_MECHANICAL);

            theParameters.IsInside = theForm.IsInside;

            theParameters.PhaseID = getDefaultPhase();
            // A missing routing or drill tool yields InvalidID here, which the checks below turn
            // into user errors.
            theParameters.ToolID = aToolClass != null ? ToolModel.UpdateTool(aToolClass, true) : BaseModel.InvalidID;
            theParameters.DrillToolID = aDrillingTool != null ? ToolModel.UpdateTool(aDrillingTool, true) : BaseModel.InvalidID;
            theParameters.GapWidth = theForm.GapWidth;
            theParameters.Distance = theForm.Distance;
            theParameters.Tolerance = theForm.Tolerance;
            theParameters.CurveCombineTolerance =
                UILogicController.PreferencesController.GetDoubleValue(null, PrefIDs.TOL_CURVE_COMBINE); 
            theParameters.IsRemoveExisting = theForm.IsRemoveExisting;
            theParameters.TabPosition = theForm.TabPosition;

            if (theParameters.SourceObjectIDs == null || theParameters.SourceObjectIDs.Count == 0)
            {
                myErrorMessage = TranslationController.tr("MSG_PARAMETERS_CHECK_NO_SOURCE_OBJECTS", this);
                return AlgoResult.USER_ERROR;
            }

            // With no tool selected, the drill-tool lookup returned null too, but this tool check
            // fires first.
            if (theParameters.ToolID == BaseModel.InvalidID)
            {
                myErrorMessage = TranslationController.tr("MSG_PARAMETERS_CHECK_INVALID_TOOL", this);
                return AlgoResult.USER_ERROR;
            }

            if (aConsiderDrillTools && theParameters.DrillToolID == BaseModel.InvalidID)
            {
                myErrorMessage = TranslationController.tr("MSG_PARAMETERS_CHECK_NO_DRILL_TOOL", this);
                return AlgoResult.USER_ERROR;
            }

            return AlgoResult.OK;
        }

        private AlgoResult perform(ContourRoutingParameter theParameters, out IList<int> theRemovedObjectIDs)
        {
            // Measures the whole run; the profiler is handed to displayNewObjects on success.
            Profiler aProfiler;
            ProfilingController.Instance.CreateProfilerByName("Contour routing", out aProfiler);

            aProfiler.StartMeasurement();

            AlgoResult aResult = AlgoResult.USER_ERROR;
            int aResultObjectID = BaseModel.InvalidID;

            IList<int> aRemovedObjectIDs = null; 
            theRemovedObjectIDs = null;

            try
            {
                // With IsRemoveExisting, existing CONTOUR toolpaths are deleted before the
                // algorithm runs. If deletion fails, the run returns CANCELED with an empty
                // message. This return skips the progress reset below.
                if (theParameters.IsRemoveExisting)
                {
                    theRemovedObjectIDs = getObjectsOfGroup(ToolpathGroup.CONTOUR);
                    if (!deleteObjectsOfGroup(theRemovedObjectIDs))
                    {
                        myErrorMessage = String.Empty;
                        return AlgoResult.CANCELED;
                    }
                }

                // The algorithm reports its own removed IDs separately. Only those are erased from
                // display, while the out parameter returns the pre-deleted group IDs.
                aResult = AlgoModel.PerformContourRouting(ref aResultObjectID, theParameters,out aRemovedObjectIDs);
                myErrorMessage = AlgoModel.ErrorMessage;
            }
            catch (Exception aException)
            {
                // Any exception from deletion or the algorithm becomes INTERNAL_ERROR and is
                // logged together with the exception.
                aResult = AlgoResult.INTERNAL_ERROR;
                myErrorMessage = TranslationController.tr("MSG_CONTOUR_ROUTING_FAILED", this);
                UILogicController.MessageController.AddMessage(MSG_TYPE.ERROR,
                    TranslationController.tr("MSG_CONTOUR_ROUTING_FAILED", this), aException);
            }

            UILogicController.Progressable.Reset();

            // Cleared on every outcome that reaches here, so a failed run leaves no toolpaths
            // listed.
            myResultToolpaths.Clear();

            if (aResult == AlgoResult.OK)
            {
                myResultToolpaths.AddRange(AlgoModel.GetToolpaths(aResultObjectID));
                
                /* If some objects  were  removed, erase them from display */
                if(aRemovedObjectIDs != null && aRemovedObjectIDs.Count > 0)
                {
                    UILogicController.DisplayController.EraseObjects(aRemovedObjectIDs);
                }

                displayNewObjects(aResultObjectID, aProfiler);
                refillDataModelObjects();
            }
            return aResult;
        }

        /// <summary>
        /// Only diamond routers and cylindrical mills are offered as routing tools.
        /// </summary>
        private bool isAcceptableToolType(ToolType theType)
        {
            return ToolType.DIAMOND_ROUTER == theType || ToolType.CYLINDRICAL_MILL == theType;
        }

        private void refillDataModelObjects()
        {
            OperationTools.GetInstance();
            List<ToolClass> aAcceptableTools = new List<ToolClass>();

            foreach (ToolClass aToolClass in OperationTools.LibraryTools)
            {
                if (isAcceptableToolType(aToolClass.Type))
                {
                    aAcceptableTools.Add(aToolClass);
                }
            }

            if (myParametersPanel != null)
            {
                // The default index is the default tool's position among acceptable tools. If the
                // tool is absent, it equals the list count; for example, three tools with no match
                // give 3.
                int aDefaultToolIndex = 0;

                string aSearchedClassID = StandardToolIDs.ToolToClassID(myDefaultTool);
                foreach (ToolClass aToolClass in aAcceptableTools)
                {
                    if (aToolClass.ClassID == aSearchedClassID)
                        break;

                    ++aDefaultToolIndex;
                }

                myParametersPanel.InitToolsObjects(aAcceptableTools, aDefaultToolIndex);
            }

            IList<BaseDescriptorObject> aLayerDescrs = new List<BaseDescriptorObject>();
            IDocument aDocument = UILogicController.Document;

            foreach (int aOccObjectID in aDocument.GetObjects(ObjectType.LAYER))
            {
                aLayerDescrs.Add(new BaseDescriptorObject(aOccObjectID,
                    string.Format(TranslationController.tr("IT_LAYER_PREFIX", this), aDocument.GetObjectName(aOccObjectID))));
            }

            // two first entries should be 'Mechanical Layers' and 'All CAD layers'
            BaseDescriptorObject[] aSourceObjectDescriptors = new BaseDescriptorObject[aLayerDescrs.Count + 3];

            // Three fixed entries come first, then one per layer. With four layers the array holds
            // seven entries, and the layers sit at indexes 3 to 6.
            aSourceObjectDescriptors[0] = new BaseDescriptorObject(SourceDestinationObject.MECHANICAL_LAYERS,
                TranslationController.tr("IT_MECHANICAL_LAYERS", this));
            aSourceObjectDescriptors[1] = new BaseDescriptorObject(SourceDestinationObject.ALL_LAYERS,
                TranslationController.tr("IT_ALL_LAYERS", this));
            aSourceObjectDescriptors[2] = new BaseDescriptorObject(SourceDestinationObject.SELECTION,
                TranslationController.tr("IT_CURRENT_SELECTION", this));

            aLayerDescrs.CopyTo(aSourceObjectDescriptors, 3);

            if (myParametersPanel != null)
            {
                myParametersPanel.InitSourceObjects(aSourceObjectDescriptors);
            }

            // The stored tolerance replaces the panel value only when it is positive.
            double aContourRoutingTolerance = UILogicController.PreferencesController.GetDoubleValue(
                null, PrefIDs.SOLIDCUTCIRCLETESTSINGLETOLERANCE);

            if (aContourRoutingTolerance > 0 && myParametersPanel != null)
            {
                myParametersPanel.Tolerance = aContourRoutingTolerance;
            }

            myParametersPanel.IsRemoveExisting = true;
        }

        /// <summary>
        /// Inside and outside cuts go to separate, fixed layer names.
        /// </summary>
        private static string getDestinationLayerName(bool theIsInside)
        {
            if (theIsInside)
                return "CuttingInside";

            return "CuttingOutside";
        }

        /// <summary>
        /// Real layer IDs (non-negative) and InvalidID are returned unchanged. Negative marker
        /// values select special handling: NEW_LAYER always creates a layer, and LAYER_BY_NAME
        /// reuses the layer with the side's name or creates it. Any other marker gives InvalidID.
        /// </summary>
        private int getDestinationLayer(object theDestObject, bool theIsInside)
        {
            int aDestLayerID = getObjectID(theDestObject);

            if (aDestLayerID == BaseModel.InvalidID || aDestLayerID >= 0)
            {
                return aDestLayerID;
            }

            if (aDestLayerID == SourceDestinationObject.NEW_LAYER)
            {
                aDestLayerID = createNewLayer(theIsInside, aDestLayerID);
                return aDestLayerID;
            }
            else if (aDestLayerID == SourceDestinationObject.LAYER_BY_NAME)
            {
                aDestLayerID = LayerModel.GetLayer(getDestinationLayerName(theIsInside));

                if (aDestLayerID == BaseModel.InvalidID)
                {
                    aDestLayerID = createNewLayer(theIsInside, aDestLayerID);
                }
                return aDestLayerID;
            }
            return BaseModel.InvalidID;
        }

        /// <summary>
        /// Returns the first phase whose technology is contour routing. Only when none exists is a
        /// new phase created and announced as a new object.
        /// </summary>
        private int getDefaultPhase()
        {
            /* Look for phases in occ file that are for default routing */

            PhaseModel aPhaseModel = new PhaseModel(AlgoModel.Document);

            foreach (PhaseDescriptorObject aDescr in
                aPhaseModel.GetPhases(true))
            {
                if (aDescr.Technology == PhaseModel.TD_CONTOUR_ROUTING)
                    return aDescr.ID;
            }

            /* If available phase is not found, create new one */
            int aPhaseID = aPhaseModel.CreatePhase(PhaseID.ContourRouting.ToString(),
                   PhaseModel.TD_CONTOUR_ROUTING, false, true);
            raiseNewObjectsCreated(new int[] { aPhaseID });
            return aPhaseID;
        }

        /// <summary>
        /// The new layer gets the cutting technology and thin-line display and is assigned to the
        /// default contour routing phase, which may itself be created here. The incoming ID
        /// argument is replaced by the created layer's ID.
        /// </summary>
        private int createNewLayer(bool theIsInside, int destLayerID)
        {
            destLayerID = LayerModel.CreateNewLayer(getDestinationLayerName(theIsInside));
            LayerModel.SetTechnology(destLayerID, LayerModel.TD_CUTTING);
            LayerModel.SetVisuMode(destLayerID, LayerModel.VM_THINLINE);

            int aPhaseID = getDefaultPhase();

            LayerModel.SetPhaseID(destLayerID, aPhaseID);

            raiseNewObjectsCreated(new int[] { destLayerID });

            return destLayerID;
        }

        public AlgoResult RunContourRouting(out IList<int> theRemovedObjectIDs)
        {
            myErrorMessage = String.Empty;
            // Clearing results first keeps earlier runs' output from mixing with this one.
            AlgoModel.ClearResults();

            theRemovedObjectIDs = null;

            ContourRoutingParameter aParameters;

            AlgoResult aResult = checkConditions(myParametersPanel, out aParameters);

            if (aResult == AlgoResult.OK)
            {
                // The panel is flagged as running only while perform executes, and only after
                // validation succeeded.
                myParametersPanel.SetIsRunning(true);
                aResult = perform(aParameters, out theRemovedObjectIDs);
                myParametersPanel.SetIsRunning(false);
            }

            return aResult;
        }

        /// <summary>
        /// Picks the first library drill whose diameter check accepts the routing tool's default
        /// diameter. It returns null when there is no routing tool or no drill matches.
        /// </summary>
        private ToolClass getDrillingTool(ToolClass theRoutingTool)
        {
            double aDiameter;

            if (theRoutingTool != null)
            {
                aDiameter = theRoutingTool.DefaultParameterSet.Diameter;
            }
            else
            {
                return null;
            }

            foreach (ToolClass aToolClass in OperationTools.LibraryTools)
            {
                if (ToolType.DRILL == aToolClass.Type && aToolClass.CheckDiameter(aDiameter))
                    return aToolClass;
            }
            return null;
        }

        private void onContourRoutingModeChanged(object theSender, IdEventArgs theArgs)
        {
            // The event's ID is interpreted directly as a ContourRoutingModes value.
            setDefaultValues((OperationTechDialog.ContourRoutingModes)theArgs.ID);
        }

        /// <summary>
        /// Every mode except RoutingFull sets gap width 1.0 and distance 50.0; RoutingFull sets
        /// both to 0.0. Only the tab position differs otherwise, and unknown modes fall back to
        /// tabs every 50 mm. IsInside is reset to false afterwards in every case.
        /// </summary>
        private void setDefaultValues(OperationTechDialog.ContourRoutingModes theMode)
        {
            if(myParametersPanel == null)
            {
                return;
            }

            switch(theMode)
            {
                case OperationTechDialog.ContourRoutingModes.RoutingSides:
                    myParametersPanel.GapWidth = 1.0;
                    myParametersPanel.Distance = 50.0;
                    myParametersPanel.TabPosition = BreakOutTabPosition.DISTRIBUTE_EVENLY_ON_ALL_SIDES;
                    break;
                case OperationTechDialog.ContourRoutingModes.RoutingCorners:
                    myParametersPanel.GapWidth = 1.0;
                    myParametersPanel.Distance = 50.0;
                    myParametersPanel.TabPosition = BreakOutTabPosition.AT_CORNERS;
                    break;
                case OperationTechDialog.ContourRoutingModes.RoutingFixedDistance:
                    myParametersPanel.GapWidth = 1.0;
                    myParametersPanel.Distance = 50.0;
                    myParametersPanel.TabPosition = BreakOutTabPosition.EACH_50_MM;
                    break;
                case OperationTechDialog.ContourRoutingModes.RoutingFull:
                    myParametersPanel.GapWidth = 0.0;
                    myParametersPanel.Distance = 0.0;
                    myParametersPanel.TabPosition = BreakOutTabPosition.EACH_50_MM;
                    break;
                case OperationTechDialog.ContourRoutingModes.RoutingHorizontalSides:
                    myParametersPanel.GapWidth = 1.0;
                    myParametersPanel.Distance = 50.0;
                    myParametersPanel.TabPosition = BreakOutTabPosition.DISTRIBUTE_EVENLY_HORIZONTAL;
                    break;
                case OperationTechDialog.ContourRoutingModes.RoutingVerticalSides:
                    myParametersPanel.GapWidth = 1.0;
                    myParametersPanel.Distance = 50.0;
                    myParametersPanel.TabPosition = BreakOutTabPosition.DISTRIBUTE_EVENLY_VERTICAL;
                    break;
                default:
                    myParametersPanel.GapWidth = 1.0;
                    myParametersPanel.Distance = 50.0;
                    myParametersPanel.TabPosition = BreakOutTabPosition.EACH_50_MM;
                    break;
            }

            myParametersPanel.IsInside = false;
        }
    }
}
