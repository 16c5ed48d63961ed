/*
 * Turns document objects into toolpaths through ConvertToolpathAlgo, which the constructor stores
 * in AlgoModel. Assigning ParametersPanel fills the panel's tool, source and phase lists and sets
 * its defaults. RunConvertToToolpath then clears the previous run's message and toolpaths, and
 * checkConditions builds a ToolpathConversionParameter from the panel and the preferences. perform
 * can first delete existing objects of the group, then runs the algorithm, erases the replaced
 * originals and displays the new objects. GenerateReport adds warnings for the large and minor
 * objects the algorithm skipped. The panel must be assigned before a run, or the check fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Profiler;
using GALDELIO.Pritalio.OCC.Algo;
using ToolType = GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// Converts selected non-toolpath object to toolpath
    /// </summary>
    internal sealed class OperationConvertToToolpath : OperationMillingBase
    {
        #region Members

        /// <summary>
        /// Preference parameter: whether to use start drill for conversion
        /// </summary>
        private const int ConversionUseStartDrillParameter = 1118;

        /// <summary>
        /// Preference parameter: tolerance of conversion
        /// </summary>
        private const int ConversionToleranceParameter = 48;

        /// <summary>
        /// Parameter panel used for conversion
        /// </summary>
        private FormConvertToToolpathBase myParametersPanel;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public OperationConvertToToolpath()
            : base((int)OP_TYPE.OP_CONVERT_TO_TOOLPATH)
        {
            // The 'as' cast gives null when the active document is not an OccDocument, and that
            // null is handed to the algorithm unchanged.
            OccDocument doc = UILogicController.Document as OccDocument;
            AlgoModel = new ConvertToolpathAlgo(doc);
        }
        #endregion

        #region Algo

        /// <summary>
        /// Gets conversion algo
        /// </summary>
        /// <returns>Conversion algo</returns>
        private ConvertToolpathAlgo conversionAlgo()
        {
            // The constructor always stores a ConvertToolpathAlgo here, so callers dereference the
            // result without a null check.
            return AlgoModel as ConvertToolpathAlgo;
        }
        /// <summary>
        /// Gets/sets current parameters panel
        /// </summary>
        public FormConvertToToolpathBase ParametersPanel
        {
            // Set-only property. The net effect is that myParametersPanel ends up equal to value,
            // and assigning null simply detaches the panel.
            set
            {
                if (myParametersPanel != null)
                {
                    myParametersPanel = null;
                }

                // Both helpers dereference the panel, so they run only when a real panel is
                // attached. Each new assignment rebuilds the lists and resets the tolerance and
                // removal flag.
                if (value != null)
                {
                    myParametersPanel = value;
                    refillDataModelObjects();
                    setDefaultValues();
                }
            }
        }

        /// <summary>
        /// Performs conversion
        /// </summary>
        /// <param name="theAlgoType">Type of conversion (holes, fiducial)</param>
        /// <param name="theRemovedObjectIDs">OUT: Object ids, that have been removed from document</param>
        /// <returns></returns>
        public AlgoResult RunConvertToToolpath(ToolpathGroup theAlgoType, out IList<int> theRemovedObjectIDs)
        {
            // Clears the state from any earlier run, so a failed check cannot leave stale
            // toolpaths or an old message behind.
            myErrorMessage = string.Empty;
            myResultToolpaths.Clear();
            AlgoModel.ClearResults();
            // Stays null whenever the check fails; it is filled only inside perform. Callers must
            // handle null.
            theRemovedObjectIDs = null;

            ToolpathConversionParameter parameters;
            // The conversion runs only when every check passes. Otherwise the result and
            // myErrorMessage from the check are returned.
            AlgoResult result = checkConditions(theAlgoType, out parameters);
            if (result == AlgoResult.OK)
            {
                result = perform(theAlgoType, parameters, out theRemovedObjectIDs);
            }
            return result;
        }
        /// <summary>
        /// Checks conditions of algorithm. 
        /// If there are specified objects, they will be used for check
        /// </summary>
        /// <param name="theAlgoType">Type of conversion</param>
        /// <param name="theParameters">OUT: Parameters for algorithm</param>
        /// <returns>Success in finding source objects and parameters</returns>
        private AlgoResult checkConditions(ToolpathGroup theAlgoType, out ToolpathConversionParameter theParameters)
        {
            // The out parameter is assigned before any early return, so callers always receive an
            // object, though it may be only partly filled.
            theParameters = new ToolpathConversionParameter();
            IDocument activeDocument = UILogicController.Document;
            // Without an attached panel or an open document there are no inputs to read, so the
            // check fails with a translated message.
            if (myParametersPanel == null || activeDocument == null)
            {
                myErrorMessage = TranslationController.tr("MSG_FAILED_TO_START_CONVERSION_ALGORITHM", "OperationConvertToToolpath");
                return AlgoResult.FAILED;
            }

            // Only the FIDUCIAL group passes TD_FIDUCIALS to getSourceObjects; every other group
            // passes TD_UNKNOWN.
            int oppositeLayerType = LayerModel.TD_UNKNOWN;
            if (theAlgoType == ToolpathGroup.FIDUCIAL)
            {
                oppositeLayerType = LayerModel.TD_FIDUCIALS;
            }
            theParameters.SourceObjectIDs = getSourceObjects(activeDocument, myParametersPanel.SourceObject, oppositeLayerType);
            // If there is no object - strange case - 
            if (theParameters.SourceObjectIDs == null || theParameters.SourceObjectIDs.Count == 0)
            {
                myErrorMessage = TranslationController.tr("MSG_CONVERSION_PARAMETERS_CHECK_NO_VALID_OBJECTS_FOUND", "OperationConvertToToolpath");
                return AlgoResult.FAILED;
            }

            // Tools
            PreferencesController preferences = UILogicController.PreferencesController;
            // Defaults to true, and preference 1118 overrides it only when it is stored.
            theParameters.UseStartDrill = true;
            if (preferences.IsValueFound(null, ConversionUseStartDrillParameter))
            {
                theParameters.UseStartDrill = preferences.GetBoolValue(null, ConversionUseStartDrillParameter);
            }
            // getTools returns an empty list when the panel value is neither a ToolClass nor the
            // AUTO descriptor. That empty list ends the check here.
            theParameters.Tools = getTools(myParametersPanel.Tool, theParameters.UseStartDrill);
            if (theParameters.Tools == null || theParameters.Tools.Count == 0)
            {
                myErrorMessage = TranslationController.tr("MSG_CONVERSION_PARAMETERS_CHECK_INVALID_TOOL", "OperationConvertToToolpath");
                return AlgoResult.FAILED;
            }

            // Phase
            theParameters.PhaseID = getObjectID(myParametersPanel.Phase);
            // Tolerance and the removal flag are copied straight from the panel; setDefaultValues
            // seeds them from preferences when the panel is attached.
            theParameters.Tolerance = myParametersPanel.Tolerance;
            theParameters.IsRemoveExisting = myParametersPanel.IsRemoveExisting;
            // AUTO is the default conversion type; only the FIDUCIAL group switches it to
            // JUST_ISLAND_FIDUCIAL.
            theParameters.AlgoType = TypeOfConversion.AUTO;

            ToolpathGroup algoType = theAlgoType;
            if (algoType == ToolpathGroup.FIDUCIAL)
            {
                theParameters.AlgoType = TypeOfConversion.JUST_ISLAND_FIDUCIAL;
            }

            return AlgoResult.OK;
        }
        /// <summary>
        /// Performs conversion of documents objects
        /// </summary>
        /// <param name="theAlgoType">Group of objects to convert</param>
        /// <param name="theParameters">Parameters for performing conversion</param>
        /// <param name="theRemovedObjectIDs">OUT: Object ids, that have been removed from document</param>
        /// <returns>Result of performing of conversion</returns>
        private AlgoResult perform(ToolpathGroup theAlgoType, ToolpathConversionParameter theParameters, out IList<int> theRemovedObjectIDs)
        {
            Profiler profiler;
            // The profiler is created under the name "Conversion", started here and handed to
            // displayNewObjects.
            ProfilingController.Instance.CreateProfilerByName("Conversion", out profiler);
            profiler.StartMeasurement();
            AlgoResult result = AlgoResult.OK;
            // Starts invalid; PerformConversion fills it through ref, and GetToolpaths later uses
            // it to fetch this run's toolpaths.
            int algoID = BaseModel.InvalidID;
            IList<int> original = null;
            IList<int> created = null;

            theRemovedObjectIDs = null;
            try
            {
                // If it is necessary to remove the objects first
                if (theParameters.IsRemoveExisting && theAlgoType != ToolpathGroup.UNKNOWN)
                {
                    // Existing objects of the group are collected and deleted before converting,
                    // and only when a concrete group is given. Their IDs reach the caller through
                    // the out parameter.
                    theRemovedObjectIDs = getObjectsOfGroup(theAlgoType);
                    if (!deleteObjectsOfGroup(theRemovedObjectIDs))
                    {
                        myErrorMessage = string.Empty; // Failure, but no message is required (zB it was rejected by user)
                        // Returns from inside the try, so the progress reset and display steps
                        // below are skipped. theRemovedObjectIDs still holds the collected IDs.
                        return AlgoResult.CANCELED;
                    }
                }

                // Performs the conversion
                result = conversionAlgo().PerformConversion(ref algoID, theParameters, out created, out original);
                // The algorithm's message is copied even when the result is OK, so warnings can
                // reach the caller.
                myErrorMessage = conversionAlgo().ErrorMessage;
            }
            catch (Exception ex)
            {
                // An exception becomes the EXCEPTION result and is logged through the message
                // controller. The toolpath list stays empty because the OK branch below is
                // skipped.
                result = AlgoResult.EXCEPTION;
                UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_EXCEPTION, TranslationController.tr("MSG_EXCEPTION_IN_THE_CONVERSION_ALGORITHM", "OperationConvertToToolpath"), ex);
            }
			
			// Runs after both a normal finish and a caught exception, but not after the cancelled
			// deletion above.
			UILogicController.Progressable.Reset();
            // Cleared again so the list holds only the toolpaths of this algoID, or nothing after
            // a failure.
            myResultToolpaths.Clear();
            if (result == AlgoResult.OK)
            {
                myResultToolpaths.AddRange(AlgoModel.GetToolpaths(algoID));
                if (original != null && original.Count > 0)
                {
                    // The source objects replaced by the conversion are removed from the display
                    // before the new objects are shown.
                    UILogicController.DisplayController.EraseObjects(original);
                }
                displayNewObjects(algoID, profiler, created);

                // Refills contents of parameter panel?
                if (theAlgoType == ToolpathGroup.UNKNOWN)
                {
                    // The panel lists are rebuilt only for the UNKNOWN group; for named groups
                    // they are left as they were.
                    refillDataModelObjects();
                }
            }
            return result;
        }

        #endregion

        #region Report

        /// <summary>
        /// Generates report for performing the conversion. 
        /// </summary>
        /// <param name="theResult">Result of operation</param>
        /// <param name="theAlgoType">Type of conversion (holes, fiducials, pads)</param>
        /// <param name="theGroupName">Translated name of conversion type</param>
        /// <returns>List of messages to insert into report</returns>
        public override IList<FormReport.Message> GenerateReport(AlgoResult theResult, ToolpathGroup theAlgoType, string theGroupName)
        {
            // Inserts general messages
            List<FormReport.Message> messages = new List<FormReport.Message>();
            // The base class messages come first, and the warnings for large and minor objects are
            // appended after them.
            IList<FormReport.Message> reportLines = base.GenerateReport(theResult, theAlgoType, theGroupName);
            if (reportLines != null && reportLines.Count > 0)
            {
                messages.AddRange(reportLines);
            }

            // Each layer with large objects gives one indented line holding the layer and its
            // object count, and all of those lines are wrapped into one MSG_LARGE_OBJECTS_FOUND
            // text.
            IList<ObjectsByLayersInfo> largeObjects = conversionAlgo().GetLargeObjectsInfo();
            if (largeObjects != null && largeObjects.Count > 0)
            {
                StringBuilder largeObjectsInfo = new StringBuilder();
                foreach (ObjectsByLayersInfo info in largeObjects)
                {
                    largeObjectsInfo.AppendLine(FormReport.Message.Indent +
                        string.Format(TranslationController.tr("MSG_IGNORED_LARGE_OBJECT", this), info.Layer, info.Objects.Count));
                }

                string message = string.Format(TranslationController.tr("MSG_LARGE_OBJECTS_FOUND", this), largeObjectsInfo);

                // Splitting on CR and LF and dropping empty entries turns the text into separate
                // message lines. For example, "header\r\n  L1 3\r\n" becomes ["header", "  L1 3"].
                string[] parts = message.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                messages.Add(new FormReport.Message(MSG_TYPE.MSG_WARNING, theGroupName, parts));
            }
            {
                // Minor objects are reported the same way as large ones, as a second warning
                // message of their own.
                IList<ObjectsByLayersInfo> minorObject = conversionAlgo().GetMinorObjectsInfo();
                if (minorObject != null && minorObject.Count > 0)
                {
                    StringBuilder minorObjectInfo = new StringBuilder();
                    foreach (ObjectsByLayersInfo info in minorObject)
                    {
                        minorObjectInfo.AppendLine(FormReport.Message.Indent +
                            string.Format(TranslationController.tr("MSG_IGNORED_MINOR_OBJECT", this), info.Layer, info.Objects.Count));
                    }

                    string message = string.Format(TranslationController.tr("MSG_MINOR_OBJECTS_FOUND", this), minorObjectInfo);
                    string[] parts = message.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                    messages.Add(new FormReport.Message(MSG_TYPE.MSG_WARNING, theGroupName, parts));
                }
            }
            return messages;
        }

        #endregion

        #region Parameter panel

        /// <summary>
        /// Refills the source objects and tools
        /// </summary>
        private void refillDataModelObjects()
        {
            // The lists can only be filled when a panel is attached.
            if (myParametersPanel == null)
            {
                return;
            }
            // Tools
            {
                IEnumerable<ToolClass> libTools = OperationTools.LibraryTools;
                IList<object> smartTools = new List<object>();

                // With an empty library no entries are added at all, not even the AUTO choice.
                // With 4 library tools, of which 1 is invalid, the list holds AUTO plus 3 tools.
                if (libTools.Count() > 0)
                {
                    smartTools.Add(new BaseDescriptorObject((int)ConversionParameters.ToolIDs.AUTO, TranslationController.tr("IT_AUTOMATICALLY_ASSIGNED", this)));
                    foreach (ToolClass tool in libTools)
                    {
                        // Invalid library tools are left out of the choices.
                        if (ToolClass.IsValid(tool))
                        {
                            smartTools.Add(tool);
                        }
                    }
                }

                myParametersPanel.InitToolsObjects(smartTools.ToArray());
            }

            // Source objects
            {
                IList<BaseDescriptorObject> layers = OperationUtilities.GetDocumentSortedLayers(true);
                // Index 0 holds the fiducial entry, index 1 the current selection, and the layers
                // are copied from index 2 onward. With 3 layers the array has 5 items.
                int extraItems = 2; // 2 Extra items

                // Extra items
                BaseDescriptorObject[] sourceObjects = new BaseDescriptorObject[layers.Count + extraItems];
                sourceObjects[0] = new BaseDescriptorObject((int)ConversionParameters.SourceIDs.FIDUCIALS, TranslationController.tr("IT_FIDUCIAL_LAYERS", this));
                sourceObjects[1] = new BaseDescriptorObject((int)ConversionParameters.SourceIDs.CURRENT_SELECTION, TranslationController.tr("IT_CURRENT_SELECTION", this));
                layers.CopyTo(sourceObjects, extraItems);

                myParametersPanel.InitSourceObjects(sourceObjects);
            }

            // Phases
            {
                // Index 0 holds an automatic entry with InvalidID, followed by the phases in the
                // order GetPhases returns them. With 4 phases the array has 5 items.
                PhaseModel phases = new PhaseModel(UILogicController.Document as OccDocument);
                IList<PhaseDescriptorObject> result = phases.GetPhases(true);
                BaseDescriptorObject[] displayedPhases = new BaseDescriptorObject[result.Count + 1];
                displayedPhases[0] = new BaseDescriptorObject(BaseModel.InvalidID, TranslationController.tr("IT_AUTOMATICALLY_ASSIGNED", "OperationConvertToToolpath"));

                int index = 1;
                foreach (PhaseDescriptorObject phase in result)
                {
                    displayedPhases[index++] = phase;
                }

                myParametersPanel.InitPhaseObjects(displayedPhases);
            }            
        }
        /// <summary>
        /// Sets default values for the panel
        /// </summary>
        private void setDefaultValues()
        {
            // Preference 48 supplies the starting tolerance each time a panel is attached.
            double tolerance = UILogicController.PreferencesController.GetDoubleValue(null, ConversionToleranceParameter);
            myParametersPanel.Tolerance = tolerance;
            // Removing existing objects is switched on by default.
            myParametersPanel.IsRemoveExisting = true; // This case is unedefined
        }
        /// <summary>
        /// Gets tools for conversion in 'search order' sorted list
        /// Also, can be single tool
        /// Returns just list of diameters - not the the tool info itself
        /// </summary>
        /// <param name="theTool">Tool panel value</param>
        /// <param name="theUseStartDrill">Whether to use start drill</param>
        /// <returns>List of diameters to check</returns>
        private IList<ToolDiameterInfo> getTools(object theTool, bool theUseStartDrill)
        {
            // Order matters: the chosen tool's diameter comes first, then the diameter of a
            // matching drill tool, giving a search-order list.
            IList<ToolDiameterInfo> result = new List<ToolDiameterInfo>();
            if (theTool is ToolClass)
            {
                ToolClass tool = theTool as ToolClass;
                ToolDiameterInfo diameter = getToolDiameterInfo(tool);
                if (diameter != null)
                {
                    result.Add(diameter);
                }
                // A drilling suggestion is added only for tools that are neither draw nor drill
                // tools. A start drill qualifies only when start drills are enabled. For a routing
                // tool with diameter 2.0, the list holds 2.0 and then the diameter of the first
                // drill tool whose CheckDiameter(2.0) succeeds.
                if (tool.Type != ToolType.DRAW_TOOL &&
                    tool.Type != ToolType.DRILL_TOOL &&
                    (theUseStartDrill || tool.Type != ToolType.START_DRILL_TOOL))
                {
                    ToolClass suggestion = getDrillingTool(tool);
                    diameter = getToolDiameterInfo(suggestion);
                    if (diameter != null)
                    {
                        result.Add(diameter);
                    }                    
                }
            }
            else if (theTool is BaseDescriptorObject && (theTool as BaseDescriptorObject).ID == (int)ConversionParameters.ToolIDs.AUTO)
            {
                // AUTO takes every library tool's diameter in library order. Unlike the panel
                // list, this loop does not filter with ToolClass.IsValid.
                foreach (ToolClass tool in OperationTools.LibraryTools)
                {
                    ToolDiameterInfo diameter = getToolDiameterInfo(tool);
                    if (diameter != null)
                    {
                        result.Add(diameter);
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Gets drilling from same machine region as routing tool
        /// </summary>
        /// <param name="theRoutingTool">Routing tool</param>
        /// <returns>Drilling tool if any</returns>
        private ToolClass getDrillingTool(ToolClass theRoutingTool)
        {
            if (theRoutingTool != null)
            {
                // The routing tool's default-parameter-set diameter is matched against drill
                // tools, and the first match in library order wins. When nothing matches the
                // result is null.
                double diameter = theRoutingTool.DefaultParameterSet.Diameter;
                foreach (ToolClass tool in OperationTools.LibraryTools)
                {
                    if (ToolType.DRILL_TOOL == tool.Type && tool.CheckDiameter(diameter))
                    {
                        return tool;
                    }
                }
            }
            return null;
        }
        #endregion
    }
}
