/*
 * Fills a conversion parameter panel with tool, layer and phase choices, turns the panel's
 * selection into a ToolpathConversionParameter and runs ConvertToolpathAlgo to make toolpaths from
 * the chosen source objects. Assigning ParametersPanel fills the lists and sets defaults;
 * RunConvertToToolpath then calls checkConditions to validate and build the parameters, and
 * perform to run the conversion. When the panel's remove option is set, perform first deletes the
 * existing objects of the group, except for user conversions. On success it erases the converted
 * source objects and displays the new ones. GenerateReport adds info messages about layers the
 * algorithm flagged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility.Profiler;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Pritalio.Machines.Common;
using BaseDescriptorObject = GALDELIO.Core.Utility.BaseDescriptorObject;

namespace GALDELIO.Pritalio.UI
{
  internal sealed partial class OperationConvertToToolpath : OperationMillingBase
  {
        /// <summary>
        /// Parameter panel used for conversion
        /// </summary>
        private FormConvertToToolpathBase myParametersPanel;

        
        
        /// <summary>
        /// Constructor
        /// </summary>
        public OperationConvertToToolpath()
            : base((int)OperationID.ConvertToToolpath)
        {
            OccDocument doc = UILogicController.Document as OccDocument;
            AlgoModel = new ConvertToolpathAlgo(doc);
        }
    /// <summary>
    /// Returns null if AlgoModel has been set to an object that is not a ConvertToolpathAlgo.
    /// </summary>
    private ConvertToolpathAlgo conversionAlgo()
    {
      return AlgoModel as ConvertToolpathAlgo;
    }

    public FormConvertToToolpathBase ParametersPanel
    {
      set
      {
        // The old panel is dropped first, so assigning null leaves no panel and checkConditions
        // then fails with "Unable to access document."
        if (myParametersPanel != null)
        {
          myParametersPanel = null;
        }

        if (value != null)
        {
          myParametersPanel = value;

          // Runs on each non-null assignment: the lists are rebuilt from the current tool library
          // and document, then tolerance and the remove flag are reset to their defaults.
          refillDataModelObjects();
          setDefaultValues();
        }
      }
    }

    public AlgoResult RunConvertToToolpath(ToolpathGroup theAlgoType, out IList<int> theRemovedObjectIDs)
    {
      // Messages, earlier toolpaths and algorithm results are cleared before validation, so a
      // failed check leaves no stale results behind.
      myErrorMessage = string.Empty;
      myWarningMessage = string.Empty;
      myResultToolpaths.Clear();
      AlgoModel.ClearResults();
      // Stays null unless perform actually deletes objects of the group.
      theRemovedObjectIDs = null;

      ToolpathConversionParameter parameters;
      AlgoResult result = checkConditions(theAlgoType, out parameters);

      if (result != AlgoResult.OK)
      {
        return result;
      }

      return perform(theAlgoType, parameters, out theRemovedObjectIDs);
    }

    private AlgoResult checkConditions(ToolpathGroup theAlgoType, out ToolpathConversionParameter theParameters)
    {
      theParameters = new ToolpathConversionParameter();

      IDocument occDocument = UILogicController.Document;
      if (myParametersPanel == null || null == occDocument)
      {
        myErrorMessage = TranslationController.tr("Pritalio", "Unable to access document.");
        return AlgoResult.UnresolvedParam;
      }

      // Only fiducial conversion limits the source objects to a fixed layer; every other group
      // passes TD_UNKNOWN.
      int layer = LayerModel.TD_UNKNOWN;
      switch (theAlgoType)
      {
        case ToolpathGroup.Fiducials:
          layer = LayerModel.TD_FIDUCIALS;
          break;
      }

      IList<int> sourceObjectIDs = getSourceObjects(occDocument, myParametersPanel.SourceObjectID, layer);
      theParameters.PhaseID = myParametersPanel.PhaseID;
      // The base check takes the list by ref and may change it, so the emptiness test comes after
      // it.
      base.checkSourceObjects(ref sourceObjectIDs, theParameters.PhaseID);

      theParameters.SourceObjectIDs = sourceObjectIDs;

      if (theParameters.SourceObjectIDs == null || theParameters.SourceObjectIDs.Count == 0)
      {
        myErrorMessage = TranslationController.tr("Pritalio", "No objects have been selected!");
        return AlgoResult.UnresolvedParam;
      }

      PreferencesController preferences = UILogicController.PreferencesController;
      // Start drilling defaults to on and is overridden only when the preference holds a stored
      // value.
      theParameters.UseStartDrill = true;
      if (preferences.IsValueFound(null, 2014))
      {
        theParameters.UseStartDrill = preferences.GetBoolValue(null, 2014);
      }

      // getTools returns an empty list when the panel's tool is neither a ToolClass nor the
      // descriptor with ID -1, which leads to the "select a tool" error.
      theParameters.Tools = getTools(myParametersPanel.Tool, theParameters.UseStartDrill);
      if (theParameters.Tools == null || theParameters.Tools.Count == 0)
      {
        myErrorMessage = TranslationController.tr("Pritalio", "Please select a tool!");
        return AlgoResult.UnresolvedParam;
      }

      theParameters.Tolerance = myParametersPanel.Tolerance;
      theParameters.IsRemoveExisting = myParametersPanel.IsRemoveExisting;

      switch (theAlgoType)
      {
        case ToolpathGroup.Fiducials:
          theParameters.AlgoType = TypeOfConversion.Fiducials;
          break;

        default:
          theParameters.AlgoType = TypeOfConversion.UserDefined;
          break;
      }

      return AlgoResult.OK;
    }

    private AlgoResult perform(ToolpathGroup theAlgoType, ToolpathConversionParameter theParameters, out IList<int> theRemovedObjectIDs)
    {
      Profiler profiler;
      ProfilingController.Instance.CreateProfilerByName("Perform Conversion", out profiler);
      profiler.StartMeasurement();

      AlgoResult toReturn = AlgoResult.OK;
      int resultID = -1;
      IList<int> convertedObjects = null;
      IList<int> resultObjects = null;
      theRemovedObjectIDs = null;

      try
      {
        // User conversions never delete anything. For other groups, existing objects are deleted
        // before converting, and a failed deletion ends with NotDone and an empty error message.
        if (theParameters.IsRemoveExisting && theAlgoType != ToolpathGroup.UserConversion)
        {
          theRemovedObjectIDs = getObjectsOfGroup(theAlgoType);
          if (!base.deleteObjectsOfGroup(theRemovedObjectIDs))
          {
            myErrorMessage = string.Empty;
            return AlgoResult.NotDone;
          }
        }

        // resultID is filled by the algorithm and later used to fetch the toolpaths and display
        // the new objects.
        toReturn = conversionAlgo().PerformConversion(ref resultID, theParameters, out resultObjects, out convertedObjects);
        myErrorMessage = conversionAlgo().ErrorMessage;
      }
      catch (Exception e)
      {
        // Exceptions become InternalError and are reported through the message controller, so
        // callers get a result code instead of an exception.
        toReturn = AlgoResult.InternalError;
        UILogicController.MessageController.AddMessage(MSG_TYPE.Error, TranslationController.tr("Pritalio", "Unexpected error"), e);
      }

      UILogicController.Progressable.Reset();
      // Cleared again so that a failed run leaves no toolpaths; they are added only after the OK
      // check below.
      myResultToolpaths.Clear();

      if (AlgoResult.OK != toReturn)
      {
        return toReturn;
      }

      myResultToolpaths.AddRange(AlgoModel.GetToolpaths(resultID));

      if (convertedObjects != null && convertedObjects.Count > 0)
      {
        // The source objects that were converted are removed from the display, so only the new
        // toolpaths are shown for them.
        UILogicController.DisplayController.EraseObjects(convertedObjects);
      }

      base.displayNewObjects(resultID, profiler, resultObjects);

      if (theAlgoType == ToolpathGroup.UserConversion)
      {
        // After a user conversion the panel lists are rebuilt, so its choices reflect the document
        // as it is after conversion.
        refillDataModelObjects();
      }

      return toReturn;
    }

    public override IList<GALDELIO.CPro2DBase.UI.FormReport.Message> GenerateReport(GALDELIO.Core.OCC.Common.AlgoResult theResult, ToolpathGroup theAlgoType, string theGroupName)
    {
      List<GALDELIO.CPro2DBase.UI.FormReport.Message> toReturn = new List<GALDELIO.CPro2DBase.UI.FormReport.Message>();
      
      IList<GALDELIO.CPro2DBase.UI.FormReport.Message> baseReport = base.GenerateReport(theResult, theAlgoType, theGroupName);
      if (baseReport != null && baseReport.Count > 0)
      {
        toReturn.AddRange(baseReport);
      }

      // Each flagged layer gives one indented line with its object count; for example, a layer
      // holding 3 objects appears as its name followed by "(3 objects)".
      IList<ObjectsByLayersInfo> largeObjects = conversionAlgo().GetLargeObjectsInfo();
      
      if (largeObjects != null && largeObjects.Count > 0)
      {
        StringBuilder message = new StringBuilder();
        foreach (ObjectsByLayersInfo item in largeObjects)
        {
          message.AppendLine(GALDELIO.CPro2DBase.UI.FormReport.Message.Indent + GALDELIO.Core.Utility.TranslationController.format("{0} ({1} objects)", this, item.Layer, item.Objects.Count));
        }

        string text = GALDELIO.Core.Utility.TranslationController.format("The maximum processing time is crossed by the following:\n{0}", this, message);
        // Splitting on CR and LF with empty entries removed makes the heading and each layer a
        // separate line of one report message.
        string[] splittedText = text.Split(new char[] {'\r', '\n'}, StringSplitOptions.RemoveEmptyEntries);
        toReturn.Add(new GALDELIO.CPro2DBase.UI.FormReport.Message(MSG_TYPE.Info, theGroupName, splittedText));
      }
      
      IList<ObjectsByLayersInfo> minorObjects = conversionAlgo().GetMinorObjectsInfo();
      
      if (minorObjects != null && minorObjects.Count > 0)
      {
        StringBuilder message = new StringBuilder();
        foreach (ObjectsByLayersInfo item in minorObjects)
        {
          message.AppendLine(GALDELIO.CPro2DBase.UI.FormReport.Message.Indent + GALDELIO.Core.Utility.TranslationController.format("{0} ({1} objects)", this, item.Layer, item.Objects.Count));
        }

        string text = GALDELIO.Core.Utility.TranslationController.format("The minimum number of holes is not reached in the following:\n{0}", this, message);
        string[] splittedText = text.Split(new char[] {'\r', '\n'}, StringSplitOptions.RemoveEmptyEntries);
        toReturn.Add(new GALDELIO.CPro2DBase.UI.FormReport.Message(MSG_TYPE.Info, theGroupName, splittedText));
      }
      
      return toReturn;
    }

    private void refillDataModelObjects()
    {
      if (myParametersPanel == null)
      {
        return;
      }

      IEnumerable<ToolClass> tools = OperationTools.LibraryTools;
      List<object> toolObjects = new List<object>();
      // The "ALL TOOLS" entry with ID -1 is added only when the library has tools; getTools
      // recognises that ID and expands it to the whole library. Tools that fail ToolClass.IsValid
      // are left out of the list.
      if (tools.Count() > 0)
      {
        toolObjects.Add(new BaseDescriptorObject(-1, TranslationController.tr(".. ALL TOOLS..", this)));
        foreach (ToolClass tool in tools)
        {
          if (ToolClass.IsValid(tool))
          {
            toolObjects.Add(tool);
          }
        }
      }

      myParametersPanel.InitToolsObjects(toolObjects.ToArray());

      IList<BaseDescriptorObject> sourceLayers = OperationUtilities.GetDocumentSortedLayers(true);
      // Two fixed entries come before the layers: ID -5 and ID -4 ("ALL LAYERS"). With 3 document
      // layers, the array has 5 slots and the layers fill indexes 2 to 4.
      int offset = 2;

      BaseDescriptorObject[] templateParameters = new BaseDescriptorObject[sourceLayers.Count + offset];

      templateParameters[0] = new BaseDescriptorObject(-5, TranslationController.tr("LAYER: {0}", this));
      templateParameters[1] = new BaseDescriptorObject(-4, TranslationController.tr("Pritalio", ".. ALL LAYERS .."));
      sourceLayers.CopyTo(templateParameters, offset);

      myParametersPanel.InitSourceObjects(templateParameters);

      PhaseModel phaseModel = new PhaseModel(UILogicController.Document as GALDELIO.Core.OCC.Common.OccDocument);
      IList<PhaseDescriptorObject> phases = phaseModel.GetPhases(true);
      // Phases get a single leading entry, ID -1 ("ALL PHASES"), and each phase follows as a
      // descriptor built from its ID and name.
      offset = 1;
      BaseDescriptorObject[] phasesContainer = new BaseDescriptorObject[phases.Count + offset];
      phasesContainer[0] = new BaseDescriptorObject(-1, TranslationController.tr("Pritalio", ".. ALL PHASES.."));

      int index = offset;
      foreach (PhaseDescriptorObject phase in phases)
      {
        phasesContainer[index++] = new BaseDescriptorObject(phase.ID, phase.Name);
      }

      myParametersPanel.InitPhaseObjects(phasesContainer);
    }

    private void setDefaultValues()
    {
      // Tolerance is taken from a stored double preference, and removal of existing toolpaths is
      // switched on.
      myParametersPanel.Tolerance = UILogicController.PreferencesController.GetDoubleValue(null, 59);
      myParametersPanel.IsRemoveExisting = true;
    }

    private IList<ToolDiameterInfo> getTools(object theTool, bool theUseStartDrill)
    {
      IList<ToolDiameterInfo> toReturn = new List<ToolDiameterInfo>();
      if (theTool is ToolClass)
      {
        ToolClass currentToolClass = theTool as ToolClass;
        ToolDiameterInfo currentTool = getToolDiameterInfo(currentToolClass);
        
        if (currentTool != null)
        {
          toReturn.Add(currentTool);
        }
        
        // A tool that is not milling, drilling or laser also gets a drilling tool of matching
        // diameter as a second entry. A MillGrader gets one only when start drilling is on; with
        // it off, only the grader itself is returned.
        if (currentToolClass.Type != ToolType.Milling && 
            currentToolClass.Type != ToolType.Drilling &&
            !currentToolClass.Type.IsLaserTool() &&
            (theUseStartDrill || currentToolClass.Type != ToolType.MillGrader))
        {
          ToolClass drillingTool = getDrillingTool(currentToolClass);
          currentTool = getToolDiameterInfo(drillingTool);

          if (currentTool != null)
          {
            toReturn.Add(currentTool);
          }
        }
      }
      else if (theTool is BaseDescriptorObject && (theTool as BaseDescriptorObject).ID == -1)
      {
        // All library tools are taken here, including any that refillDataModelObjects left out as
        // invalid; entries with no diameter info are skipped.
        foreach (ToolClass item in OperationTools.LibraryTools)
        {
          ToolDiameterInfo currentTool = getToolDiameterInfo(item);
          if (currentTool != null)
          {
            toReturn.Add(currentTool);
          }
        }
      }
      
      return toReturn;
    }

    private ToolClass getDrillingTool(ToolClass theRoutingTool)
    {
      if (theRoutingTool == null)
      {
        return null;
      }

      // The routing tool's default diameter is the value each drilling tool's CheckDiameter is
      // tested against.
      double diameter = theRoutingTool.DefaultParameterSet.Diameter;
      ToolClass toolCandidate = null;
      
      // The first matching drilling tool in library order wins; if none matches, null is returned.
      foreach (ToolClass item in OperationTools.LibraryTools)
      {
        if (item.Type == ToolType.Drilling && item.CheckDiameter(diameter))
        {
          toolCandidate = item;
          break;
        }
      }
      
      return toolCandidate;
    }
  }
}
