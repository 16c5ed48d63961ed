/*
 * Collects insulation settings from a parameters panel, validates them, runs the insulation
 * algorithm, and shows the resulting toolpaths and warnings. Assigning the panel subscribes this
 * operation to the panel's change events, fills its tool and layer lists, and sets the initial
 * mode. RunInsulation is the entry point: checkConditions turns the panel values into an
 * InsulationParameter, then perform optionally deletes old insulation toolpaths, builds a toolpath
 * evaluator if order optimization is requested, calls the algorithm and displays the result. Event
 * handlers keep the pads width and the pads channel count consistent with each other and with the
 * primary tool. All members share myParametersPanel, AlgoModel, myErrorMessage and
 * myResultToolpaths, and GenerateReport reads the warnings the algorithm kept from its last run.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.UI.View3D.Graph.RenderPanel.RenderPanelObjects;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Profiler;
using GALDELIO.Machines.Pritalio;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Machines.Pritalio.SettingsManagement;
using GALDELIO.Pritalio.OCC.Algo;
using GALDELIO.Pritalio.UI.CustomEventArgs;
using Type = GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType;

namespace GALDELIO.Pritalio.UI
{
  /// <summary>
  /// Implements the 'Insulate' operation.
  /// </summary>
  internal sealed class OperationInsulate : OperationMillingBase
  {
    #region Fields.

    /// <summary>
    /// The insulation parameters panel.
    /// </summary>
    private FormInsulateBase myParametersPanel;

    #endregion // Fields.

    #region Constructors.

    /// <summary>
    /// Constructs the class.
    /// </summary>
    public OperationInsulate()
            : base(1001)
    {
      // The document is cast with 'as', so occDocument is null when the current document is not an
      // OccDocument; the algorithm is still created with that value.
      GALDELIO.Core.OCC.Common.OccDocument occDocument = UILogicController.Document as OccDocument;
      // AlgoModel holds the InsulationAlgo for the lifetime of this operation; insulationAlgo()
      // casts it back to that type.
      AlgoModel = new InsulationAlgo(occDocument);
    }

    #endregion // Constructors.

    #region Interface.

    /// <summary>
    /// Insulation parameters panel.
    /// </summary>
    public FormInsulateBase InsulationParametersPanel
    {
      // The property is write-only: it swaps the panel and moves the event subscriptions to the
      // new one.
      set
      {
        // Handlers are detached from the old panel first, so the old panel can no longer call into
        // this operation and reassigning the same panel does not subscribe each handler twice.
        if (myParametersPanel != null)
        {
          myParametersPanel.PrimaryToolChanged -= onPrimaryToolChanged;
          myParametersPanel.InsulateModeChanged -= onInsulateModeChanged;
          myParametersPanel.PadsWidthChanged -= onPadsWidthChanged;
          myParametersPanel.PadsChannelsChanged -= onPadsChannelsChanged;

          // Assigning null only detaches the old panel; with no new panel, later handler and
          // RunInsulation calls find myParametersPanel null.
          myParametersPanel = null;
        }

        if (value != null)
        {
          myParametersPanel = value;
          myParametersPanel.PrimaryToolChanged += onPrimaryToolChanged;
          myParametersPanel.InsulateModeChanged += onInsulateModeChanged;
          myParametersPanel.PadsWidthChanged += onPadsWidthChanged;
          myParametersPanel.PadsChannelsChanged += onPadsChannelsChanged;

          // The tool, source and rubout lists are filled before the mode is set, so the entries
          // that setDefaultValues selects (such as the wiring-layers entry) already exist in the
          // panel.
          refillDataModelObjects();

          // Thin is the starting mode for each newly assigned panel.
          myParametersPanel.InsulationMode = OperationTechDialog.InsulateMode.Thin;
        }
      }
    }

    #endregion // Interface.

    #region Internal implementation.

    #region Help methods.

    /// <summary>
    /// Returns the instance of the insulation algorithm.
    /// </summary>
    private InsulationAlgo insulationAlgo()
    {
      // Returns null if AlgoModel has been replaced by something other than an InsulationAlgo.
      return (AlgoModel as InsulationAlgo);
    }

    /// <summary>
    /// Checks the pre-conditions for calculating the insulation.
    /// </summary>
    /// <returns></returns>
    private AlgoResult checkConditions(FormInsulateBase theForm, out InsulationParameter theParameters)
    {
      // The out parameter is always assigned, even on an early Invalid return, so callers must
      // check the result before using it.
      theParameters = new InsulationParameter();
      IDocument document = UILogicController.Document;
      // A missing panel or document stops the check before any tool is registered in the model.
      if (theForm == null || document == null)
      {
        myErrorMessage = TranslationController.tr("MSG_FAILED_TO_START_INSULATION_ALGORITHM", this);
        return AlgoResult.Invalid;
      }

      // Source objects.
      theParameters.SourceObjectIDs = getSourceObjects(document, theForm.SourceObject, LayerModel.TD_WIRING);

      // Primary tool.
      theParameters.PrimaryToolID = ToolModel.UpdateTool((ToolClass)theForm.PrimaryTool, true);
      // UpdateTool returns InvalidID when the panel's primary tool cannot be registered; the check
      // stops there with a tool-not-found message.
      if (theParameters.PrimaryToolID == BaseModel.InvalidID)
      {
        myErrorMessage = TranslationController.tr("MSG_INSULATION_PARAMETERS_CHECK_TOOL_NOT_FOUND", this);
        return AlgoResult.Invalid;
      }

      // Available tools.
      IList<ToolClass> tools = theForm.SelectedTools;
      // When the panel reports no tool list, AvailableToolIDs keeps whatever the new
      // InsulationParameter started with.
      if (tools != null)
      {
        theParameters.AvailableToolIDs = new List<int>();
        foreach (ToolClass tool in tools)
        {
          // Each selected tool is registered the same way as the primary tool; one unresolved tool
          // invalidates the whole check, so no partial list is passed on.
          int id = ToolModel.UpdateTool(tool, true);
          if (id == BaseModel.InvalidID)
          {
            myErrorMessage = TranslationController.tr("MSG_INSULATION_PARAMETERS_CHECK_TOOL_NOT_FOUND", this);
            return AlgoResult.Invalid;
          }
          theParameters.AvailableToolIDs.Add(id);
        }
      }

      // The widths and the rubout style.
      theParameters.PrimaryWidth = theForm.PrimaryWidth;
      // Widths come straight from the panel; only the primary width is validated below.
      theParameters.PadsWidth = theForm.PadsWidth;
      // Rubout objects are resolved the same way as source objects, but against the rubout layer
      // type.
      theParameters.RuboutObjectIDs = getSourceObjects(document, theForm.RuboutObject, LayerModel.TD_RUBOUT);
      theParameters.RuboutStyle = theForm.RuboutStyle;
      // Tolerance.
      theParameters.Tolerance = theForm.Tolerance;

      // Magic optimization.
      theParameters.IsIndependentZLevels = true;
      // Spike removal.
      theParameters.IsRemoveSpikes = theForm.IsRemoveSpikes;
      // Insulation enforcement.
      theParameters.IsEnforceInsulation = theForm.IsEnforceInsulation;
      // Inner insulation.
      theParameters.IsInnerInsulation = theForm.IsInnerInsulation;
      // Optimize order.
      theParameters.IsOptimizedInsulation = theForm.IsOptimizedInsulation;

      // The maximum joinable pin length.
      theParameters.MaxJoinablePinLength = UILogicController.PreferencesController.GetDoubleValue(null, 1035);
      // The maximum cutting link length.
      theParameters.MaxCuttingLinkLength = UILogicController.PreferencesController.GetDoubleValue(null, 1036);

      // Remove existing contours.
      theParameters.IsRemoveExisting = theForm.IsRemoveExisting;

      // The default spike width and angle.
      theParameters.DefaultSpikeWidth = UILogicController.PreferencesController.GetDoubleValue(null, 1116);
      // These four values are read from preferences, not from the panel, so the panel cannot
      // override them for a single run.
      theParameters.DefaultSpikeAngle = UILogicController.PreferencesController.GetDoubleValue(null, 1117);

      // The source check comes after all parameters are gathered; an empty source set (e.g. an
      // empty current selection or no wiring layers) stops the run.
      if (theParameters.SourceObjectIDs == null || theParameters.SourceObjectIDs.Count == 0)
      {
        myErrorMessage = TranslationController.tr("MSG_INSULATION_PARAMETERS_CHECK_NO_SOURCE_GEOMETRICAL_OBJECTS_FOUND", this);
        return AlgoResult.Invalid;
      }

      // Rubouts.
      if (getObjectID(theForm.RuboutObject) != -103)
      {
        // If the rubout is just not in neither selected, not in the selected layers
        string emptyRuboutLayers;
        // The rubout layers are checked only when the rubout entry is not the current-selection
        // entry (-103); the no-rubout entry (-104) is also checked, and its resolved list may be
        // empty.
        bool result = checkRuboutLayers(theParameters.RuboutObjectIDs, out emptyRuboutLayers, theForm.InsulationMode);
        if (result == false)
        {
          // The translated text is a format string whose placeholder receives the comma-separated
          // names of the empty rubout layers.
          myErrorMessage = string.Format(TranslationController.tr("MSG_INSULATION_PARAMETERS_CHECK_NO_RUBOUT_OBJECTS_FOUND", this), emptyRuboutLayers);
          return AlgoResult.Invalid;
        }
      }

      // Primary tool.
      if (theParameters.PrimaryToolID == BaseModel.InvalidID)
      {
        myErrorMessage = TranslationController.tr("MSG_INSULATION_PARAMETERS_CHECK_INVALID_PRIMARY_TOOL", this);
        return AlgoResult.Invalid;
      }

      // The tool diameter must fit inside the primary insulation width: diameter 0.2 with width
      // 0.2 passes, with width 0.15 fails.
      double primaryToolDiameter = ToolModel.GetToolDiameter(theParameters.PrimaryToolID);
      if (primaryToolDiameter > theParameters.PrimaryWidth)
      {
        myErrorMessage = TranslationController.tr("MSG_INSULATION_PARAMETERS_CHECK_PRIMARY_INSULATION_WIDTH_IS_LESS_THAN_TOOL_DIAMETER", this);
        return AlgoResult.Invalid;
      }

      // Synthesized here only means the checks passed; RunInsulation uses it as the go signal for
      // perform.
      return AlgoResult.Synthesized;
    }

    /// <summary>
    /// Checking the combined rubout layers
    /// </summary>
    /// <param name="theRuboutLayers">The combined rubout layers</param>
    /// <param name="theEmptyRuboutLayers"></param>
    /// <param name="theIsulationMode">The insulation mode</param>
    /// <returns>returns true, if at least one isn't empty</returns>
    private bool checkRuboutLayers(IList<int> theRuboutLayers, out string theEmptyRuboutLayers, OperationTechDialog.InsulateMode theIsulationMode)
    {
      // The result starts true, so an empty layer list passes.
      bool isCorrectResult = true;
      theEmptyRuboutLayers = string.Empty;

      // In Full mode every layer must have referenced objects; in the other modes the loop stops
      // with true at the first non-empty layer.
      foreach (int rubout in theRuboutLayers)
      {
        IList<int> referencedObjects = LayerModel.GetReferencedObjects(rubout);

        // Example: layers [A empty, B filled]. In Thin mode A sets false and records "A", then B
        // resets to true and breaks. In Full mode the result stays false with "A".
        if (referencedObjects == null || referencedObjects.Count == 0)
        {
          isCorrectResult = false;
          // Names are joined with ", ", e.g. "A, C" when two empty layers are found before any
          // stop.
          if (string.IsNullOrEmpty(theEmptyRuboutLayers))
            theEmptyRuboutLayers = UILogicController.Document.GetObjectName(rubout);
          else
            theEmptyRuboutLayers = theEmptyRuboutLayers + ", " + UILogicController.Document.GetObjectName(rubout);
        }
        else if (theIsulationMode != OperationTechDialog.InsulateMode.Full)
        {
          // Names of empty layers found before this point remain in the out string even though the
          // result becomes true.
          isCorrectResult = true;
          break;
        }
      }

      // Return the result
      return isCorrectResult;
    }

    /// <summary>
    /// Performs the insulation algorithm.
    /// </summary>
    private AlgoResult perform(InsulationParameter theParameters, out IList<int> theRemovedObjectIDs)
    {
      Profiler profiler;
      // The profiler is looked up by name and passed to displayNewObjects, which receives it after
      // the algorithm has finished.
      ProfilingController.Instance.CreateProfilerByName("Insulation", out profiler);
      profiler.StartMeasurement();

      // The result starts as Failed and is only replaced inside the try block or by the catch.
      AlgoResult result = AlgoResult.Failed;
      int resultObjectID = BaseModel.InvalidID;
      IList<int> nonsequentialToolpaths = null;

      // The removed IDs stay null unless removal of existing toolpaths is requested.
      theRemovedObjectIDs = null;
      try
      {
        // Delete existing isolation milling toolpaths.
        if (theParameters.IsRemoveExisting)
        {
          // All objects of the insulation toolpath group are collected first so the caller can
          // learn which IDs were deleted.
          theRemovedObjectIDs = getObjectsOfGroup(ToolpathGroup.GROUP_INSULATION);
          // If deletion fails the algorithm never runs; the error message is cleared to an empty
          // string rather than set.
          if (deleteObjectsOfGroup(theRemovedObjectIDs) == false)
          {
            myErrorMessage = string.Empty;
            return AlgoResult.Error;
          }
        }

        // Initialize the toolpath evaluator.
        ToolpathEvaluationParameter toolpathEvaluator = null;
        // Without order optimization the evaluator stays null; initToolpathEvaluator can also
        // return null when no machine controller can be created.
        if (theParameters.IsOptimizedInsulation)
        {
          toolpathEvaluator = initToolpathEvaluator();
        }

        // Start the algorithm.
        result = insulationAlgo().PerformInsulation(ref resultObjectID, theParameters, toolpathEvaluator, out nonsequentialToolpaths);
        // The algorithm's own error text replaces myErrorMessage even when it succeeded.
        myErrorMessage = insulationAlgo().ErrorMessage;
      }
      catch (Exception ex)
      {
        // Any exception from deletion, evaluator setup or the algorithm ends up here; the message
        // goes both to myErrorMessage and, with the exception, to the message controller.
        result = AlgoResult.Exception;
        myErrorMessage = TranslationController.tr("MSG_EXCEPTION_IN_THE_INSULATION_ALGORITHM", "OperationInsulate");
        UILogicController.MessageController.AddMessage(MSG_TYPE.Error, TranslationController.tr("MSG_EXCEPTION_IN_THE_INSULATION_ALGORITHM", "OperationInsulate"), ex);
      }

      // Reset the progress bar to new 0-100 range.
      UILogicController.Progressable.Reset();

      // Insert results into RenderPanel.
      myResultToolpaths.Clear();
      // Toolpaths are added and displayed only on success; on any other result myResultToolpaths
      // stays empty after the Clear above.
      if (result == AlgoResult.Synthesized)
      {
        myResultToolpaths.AddRange(AlgoModel.GetToolpaths(resultObjectID));
        if (nonsequentialToolpaths != null && nonsequentialToolpaths.Count > 0)
        {
          // Toolpaths the algorithm reports as nonsequential are erased from the display before
          // the new objects are shown.
          UILogicController.DisplayController.EraseObjects(nonsequentialToolpaths);
        }
        displayNewObjects(resultObjectID, profiler);

        // Display the zero with objects info.
        IList<ObjectsByLayersInfo> zeroWithObjectLayers = insulationAlgo().GetZeroWidthObjectsInfo();
        // Objects of zero width are collected over all layers into one list attached to a single
        // warning.
        if (zeroWithObjectLayers != null && zeroWithObjectLayers.Count > 0)
        {
          // The warning names the result object, not the source layers.
          string sourceLayerName = UILogicController.Document.GetObjectName(resultObjectID);

          List<int> allThinObjects = new List<int>();
          foreach (ObjectsByLayersInfo info in zeroWithObjectLayers)
          {
            allThinObjects.AddRange(info.Objects);
          }

          // The wait cursor is switched off only if it was on, and restored afterwards, so a
          // message shown by AddMessage is not covered by the wait cursor.
          bool waitIndicationBeforeDialog = Application.UseWaitCursor;
          if (waitIndicationBeforeDialog)
          {
            Application.UseWaitCursor = false;
          }

          //since two thin objects can be modified by the algorithm (copper splitting) the message must contain all thin objects
          UILogicController.MessageController.AddMessage(MSG_TYPE.Warning, string.Format(TranslationController.tr("MSG_THIN_OBJECTS_FOUND", this), sourceLayerName), allThinObjects);

          if (waitIndicationBeforeDialog)
          {
            Application.UseWaitCursor = true;
          }
        }

        // The lists are rebuilt after a successful run so that they match the document as it is
        // after the run.
        refillDataModelObjects();
      }

      return result;
    }

    /// <summary>
    /// Returns the material by it's unique key.
    /// </summary>
    /// <param name="theMainSettings">The parameter settings.</param>
    /// <returns>Material by having a unique key or new Material object.</returns>
    private Material getCurrentMaterial(Settings theMainSettings)
    {
      // The material is matched by GUID, ignoring case.
      string newMaterialGUID = theMainSettings.MaterialSettings.Material_InsertedType;
      var materialList = UILogicController.InstanceRP.ToolLibrary.ToolDataHandler.GetAvailableMaterials();
      foreach (Material material in materialList)
      {
        if (newMaterialGUID.Equals(material.GUID, StringComparison.OrdinalIgnoreCase))
          return material;
      }
      // When no material matches, a default Material is returned, so the material filter below
      // never receives null.
      return new Material();
    }

    /// <summary>
    /// Initializes the toolpath evaluator.
    /// </summary>
    private ToolpathEvaluationParameter initToolpathEvaluator()
    {
      // Returns an evaluator with machine-wide values plus one entry per library tool, keyed by
      // ClassID.
      ToolpathEvaluationParameter evalParameters = new ToolpathEvaluationParameter();

      PritalioController machineController = UILogicController.InstanceRP.MachineController.Pritalio;
      // If no machine controller exists yet, one is created for the current machine type and
      // initialized; if creation fails, null is returned and the insulation runs without an
      // evaluator.
      if (machineController == null)
      {
        PritalioTypes machineType = UILogicController.InstanceRP.MachineController.MachineType;
        var machineControllerResult = PritalioController.CreatePritalioController(machineType, out machineController, HostApplication.Lightmotif);
        if (machineControllerResult == GALDELIO.Core.Client.IContracts.Enumerations.Result.Ok)
        {
          machineController.InitClient(UILogicController.MainFrame, MachineLogicController.GetConfigPath(), UILogicController.InstanceRP.ToolLibrary);
          UILogicController.InstanceRP.MachineController.UpdateMaterialParameters();
        }
        else
        {
          return null;
        }
      }

      Settings pritalioParameters = machineController.PritalioSettings;
      DefaultMovementValues defaultMovementValues = machineController.DefaultMovementValues;

      // The exchange time.
      evalParameters.ExchangeTime = 25000.0;

      // The spindle pen-up speed.
      evalParameters.PenUpSpeed = pritalioParameters.JumpSpeedXY_mm_s;
      // Speeds at or below 1e-06 count as unset and are replaced by the machine's default movement
      // values; the same rule is applied to every speed below.
      if (evalParameters.PenUpSpeed <= 1e-06)
        evalParameters.PenUpSpeed = defaultMovementValues.JumpSpeedXY_mm_s;

      // The tool exchange position.
      evalParameters.ToolExchagePositionX = 0.0;
      // The tool exchange position is fixed at the origin.
      evalParameters.ToolExchagePositionY = 0.0;

      double defaultPenDownSpeed = pritalioParameters.TrajectoryVelocity_PenDown_mm_s;
      if (defaultPenDownSpeed <= 1e-06)
      {
        defaultPenDownSpeed = defaultMovementValues.TrajectoryVelocity_PenDown_mm_s;
      }

      SpindleType spindleType = machineController.SpindleMotorType;

      // The spindle and material filters are built once and combined with each tool's own filter
      // in the loop.
      ToolTaskFilter spindleFilter = new ToolTaskFilter(spindleType);
      Material currentMaterial = getCurrentMaterial(pritalioParameters);
      ToolTaskFilter materialFilter = new ToolTaskFilter(currentMaterial);

      Dictionary<string, ToolpathEvaluationParameter.ToolDependentParameter> toolSpecificParam = new Dictionary<string, ToolpathEvaluationParameter.ToolDependentParameter>();

      foreach (ToolClass toolClass in OperationTools.LibraryTools)
      {
        // An entry is created for each library tool even when no task matches it; a repeated
        // ClassID overwrites the earlier entry.
        toolSpecificParam[toolClass.ClassID] = new ToolpathEvaluationParameter.ToolDependentParameter();

        var toolFilter = new ToolTaskFilter(toolClass);
        {
          toolFilter.CombineWith(spindleFilter);
          toolFilter.CombineWith(materialFilter);
          var matchingTasks = UILogicController.InstanceRP.ToolLibrary.ToolDataHandler.GetFilteredToolTasks(toolFilter);

          // The pen-down speed.
          bool match = false;
          double headDownOffset = 0.0;
          // Only the first matching task is used: its feed speed becomes the pen-down speed and
          // its head-down time is added as an offset.
          foreach (var toolTask in matchingTasks)
          {
            toolSpecificParam[toolClass.ClassID].PenDownSpeed = toolTask.FeedSpeed;
            headDownOffset = toolTask.HeadDownTime;
            match = true;
            break;
          }

          // With no matching task the default pen-down speed is used and the offset stays 0.
          if (!match)
            toolSpecificParam[toolClass.ClassID].PenDownSpeed = defaultPenDownSpeed;

          // The head-up and head-down times.
          double penDownHub = machineController.Pen.GetPenDownHub_mm(toolClass.Type);
          double penDownSpeed = pritalioParameters.PenDownVelocity_mm;
          if (penDownSpeed <= 1e-06)
            penDownSpeed = defaultMovementValues.PenDownVelocity_mm_s;
          double penUpSpeed = pritalioParameters.JumpSpeedZ_mm_s;
          if (penUpSpeed <= 1e-06)
            penUpSpeed = defaultMovementValues.JumpSpeedZ_mm_s;

          // Times are in milliseconds: stroke mm / speed mm/s * 1000. Example: stroke 2 mm, down
          // speed 20 mm/s, offset 50 gives 2/20*1000+50 = 150.
          toolSpecificParam[toolClass.ClassID].HeadDownTime = penDownHub / penDownSpeed * 1000.0 + headDownOffset;
          // The head-up time uses the Z jump speed and carries no task offset; e.g. 2 mm at 40
          // mm/s gives 50.
          toolSpecificParam[toolClass.ClassID].HeadUpTime = penDownHub / penUpSpeed * 1000.0;
        }

      }

      evalParameters.ToolDependent = toolSpecificParam;

      return evalParameters;
    }

    /// <summary>
    /// Update the message panel from a new Thread in Mainthread Context
    /// Generates a report with Messages for Pads and GND calling the algos methods.
    /// </summary>
    /// <param name="theResult">The insulation algorithm result.</param>
    /// <param name="theAlgoType">The insulation algorithm type.</param>
    /// <param name="theGroupName">The insulation algorithm result group name.</param>
    /// <returns>Messages with zero-width object info.</returns>
    public override IList<FormReport.Message> GenerateReport(AlgoResult theResult, ToolpathGroup theAlgoType, string theGroupName)
    {
      // Messages from the base report come first, followed by the insulation-specific warnings.
      List<FormReport.Message> lfrm = new List<FormReport.Message>();
      IList<FormReport.Message> commonMessages = base.GenerateReport(theResult, theAlgoType, theGroupName);
      if (commonMessages != null && commonMessages.Count > 0)
        lfrm.AddRange(commonMessages);

      #region Thin objects

      // These warnings come from the algorithm's last run, so GenerateReport must be called after
      // perform.
      IList<ObjectsByLayersInfo> zeroWidthObjectLayers = insulationAlgo().GetZeroWidthObjectsInfo();
      if (zeroWidthObjectLayers != null && zeroWidthObjectLayers.Count > 0)
      {
        IList<string> lines = new List<string>(zeroWidthObjectLayers.Count);
        foreach (ObjectsByLayersInfo info in zeroWidthObjectLayers)
        {
          // One line per layer with the layer and its count of ignored thin objects, all combined
          // into one multi-line warning.
          lines.Add(string.Format(TranslationController.tr("MSG_IGNORED_THIN_OBJECT", this), info.Layer, info.Objects.Count));
        }

        lfrm.Add(new FormReport.Message(MSG_TYPE.Warning, theGroupName, getMultiLineMessage(TranslationController.tr("MSG_ZERO_WIDTH_OBJECTS", this), lines)));
      }

      #endregion

      #region InvalidRubout

      IList<string> notExistentRuboutLayers = null;
      IList<string> ignoredRuboutLayers = null;
      IList<string> emptyRuboutLayers = null;

      // Rubout warnings are added only when the algorithm reports a rubout error; each of the
      // three lists yields at most one message.
      if (insulationAlgo().GetLastRuboutError(out notExistentRuboutLayers, out ignoredRuboutLayers, out emptyRuboutLayers))
      {
        if (notExistentRuboutLayers != null && notExistentRuboutLayers.Count > 0)
        {
          // If getMultiLineMessage returns null, the one-element array holds only the
          // expected-rubout text; otherwise that text is appended as one extra last line.
          string[] notexistMulti = new String[1];
          string[] multiLineMessage = getMultiLineMessage(TranslationController.tr("MSG_INVALID_RUBOUT", this), notExistentRuboutLayers);
          if (multiLineMessage != null)
          {
            notexistMulti = new string[multiLineMessage.Length + 1];
            multiLineMessage.CopyTo(notexistMulti, 0);
          }
          notexistMulti[notexistMulti.Length - 1] = TranslationController.tr("MSG_RUBOUT_EXPECTED", this);

          lfrm.Add(new FormReport.Message(MSG_TYPE.Warning, theGroupName, notexistMulti));
        }
        if (ignoredRuboutLayers != null && ignoredRuboutLayers.Count > 0)
        {
          lfrm.Add(new FormReport.Message(MSG_TYPE.Warning, theGroupName, getMultiLineMessage(TranslationController.tr("MSG_IGNORED_RUBOUT", this), ignoredRuboutLayers)));
        }
        if (emptyRuboutLayers != null && emptyRuboutLayers.Count > 0)
        {
          lfrm.Add(new FormReport.Message(MSG_TYPE.Warning, theGroupName, getMultiLineMessage(TranslationController.tr("MSG_EMPTY_RUBOUT", this), emptyRuboutLayers)));
        }
      }

      #endregion

      // Returns a non-null list, possibly empty.
      return lfrm;
    }

    /// <summary>
    /// Checks the type of the tool.
    /// </summary>
    /// <param name="theType">The tool type.</param>
    /// <returns>Is acceptable to isolate copper.</returns>
    private bool isAcceptableToolType(Type theType)
    {
      // Only these four tool types are offered for insulation; this filter is applied to both
      // available and unavailable library tools.
      return theType == Type.Endmill
             || theType == Type.FormCutter
             || theType == Type.BallEndmill
             || theType == Type.BackEtchRouter;
    }

    /// <summary>
    /// Refills the combo boxes with library objects (tools + layer names).
    /// </summary>
    private void refillDataModelObjects()
    {
      // Available tools include custom ones; unavailable tools exclude custom ones.
      List<ToolClass> availableTools = new List<ToolClass>();

      foreach (var toolClass in OperationTools.LibraryTools)
      {
        if (isAcceptableToolType(toolClass.Type))
        {
          availableTools.Add(toolClass);
        }
      }

      List<ToolClass> notAvailableTools = new List<ToolClass>();
      foreach (var toolClass in OperationTools.NotAvailableTools)
      {
        if (isAcceptableToolType(toolClass.Type) && !toolClass.Custom)
        {
          notAvailableTools.Add(toolClass);
        }
      }

      // Lists are only pushed when a panel is set; the tool and layer lists are still built when
      // it is not.
      if (myParametersPanel != null)
      {
        myParametersPanel.InitToolsObjects(availableTools, notAvailableTools);
      }

      IList<BaseDescriptorObject> objects = new List<BaseDescriptorObject>();
      IDocument document = UILogicController.Document;

      // One entry per document layer, labelled through the layer prefix format.
      foreach (int id in document.GetObjects(ObjectType.Layer))
      {
        objects.Add(new BaseDescriptorObject(id, string.Format(TranslationController.tr("IT_PREFIX_LAYER", "OperationInsulate"), document.GetObjectName(id))));
      }

      // The source list puts two fixed entries (-105 and -103) before the layers; with 4 layers
      // the array has 6 items and layers start at index 2.
      int shift = 2;
      BaseDescriptorObject[] layerObjects = new BaseDescriptorObject[objects.Count + shift];
      layerObjects[0] = new BaseDescriptorObject(-105, TranslationController.tr("IT_WIRINGLAYERS", "OperationInsulate"));
      layerObjects[1] = new BaseDescriptorObject(-103, TranslationController.tr("IT_CURRENTSELECTION", "OperationInsulate"));
      objects.CopyTo(layerObjects, shift);
      if (myParametersPanel != null)
      {
        myParametersPanel.InitSourceObjects(layerObjects);
      }

      // The rubout list adds the -104 entry first, so it has three fixed entries; 4 layers give 7
      // items.
      shift = 3;
      BaseDescriptorObject[] ruboutObjects = new BaseDescriptorObject[objects.Count + shift];
      ruboutObjects[0] = new BaseDescriptorObject(-104, TranslationController.tr("IT_NORUBOUT", "OperationInsulate"));
      ruboutObjects[1] = new BaseDescriptorObject(-105, TranslationController.tr("IT_RUBOUTLAYERS", "OperationInsulate"));
      ruboutObjects[2] = new BaseDescriptorObject(-103, TranslationController.tr("IT_CURRENTSELECTION", "OperationInsulate"));
      objects.CopyTo(ruboutObjects, shift);
      if (myParametersPanel != null)
      {
        myParametersPanel.InitRuboutObjects(ruboutObjects);
      }
    }

    #endregion // Help methods.

    #region Perform.

    /// <summary>
    /// Runs the insulation algorithm.
    /// </summary>
    /// <param name="theRemovedObjectIDs">Object IDs of the removed objects.</param>
    public AlgoResult RunInsulation(out IList<int> theRemovedObjectIDs)
    {
      // Results and errors from a previous run are cleared before checking, so a failed check
      // leaves no stale toolpaths.
      myErrorMessage = string.Empty;
      myResultToolpaths.Clear();
      AlgoModel.ClearResults();
      theRemovedObjectIDs = null;

      // Evaluate parameters.
      InsulationParameter parameters;
      // checkConditions handles a null panel by returning Invalid, which protects the SetIsRunning
      // calls below.
      AlgoResult result = checkConditions(myParametersPanel, out parameters);
      if (result == AlgoResult.Synthesized)
      {
        // Display the machine is working status.
        myParametersPanel.SetIsRunning(true);

        // Perform the algorithm.
        result = perform(parameters, out theRemovedObjectIDs);

        // Display the machine is working status.
        myParametersPanel.SetIsRunning(false);
      }

      // Returns the check result when validation failed, otherwise the result of perform.
      return result;
    }

    #endregion // Perform.

    #region Event handlers.

    /// <summary>
    /// Handles the changes in the panel.
    /// </summary>
    private void onInsulateModeChanged(object theSender, GALDELIO.Core.Utility.EventArgs.IdEventArgs theArgs)
    {
      // The event ID is cast directly to an insulation mode.
      if (theArgs != null)
      {
        setDefaultValues((OperationTechDialog.InsulateMode)theArgs.ID);
      }
    }

    /// <summary>
    /// Set default isolation parameter values.
    /// </summary>
    /// <param name="theMode">Isolation mode.</param>
    private void setDefaultValues(OperationTechDialog.InsulateMode theMode)
    {
      // OperationTools converts standard tool identifiers into library tool classes for the panel.
      OperationTools tools = OperationTools.GetInstance();

      int sourceObject = BaseModel.InvalidID;
      StandardTools primaryTool = StandardTools.ComTool;
      List<StandardTools> selectedTools = new List<StandardTools>();
      double primaryWidth = 0.0;
      double padsWidth = 0.0;
      int padsChannels = 0;
      int ruboutObject = BaseModel.InvalidID;
      int ruboutStyle = BaseModel.InvalidID;
      // Tolerance comes from preferences and is the same for every mode.
      double tolerance = UILogicController.PreferencesController.GetDoubleValue(null, 48);
      bool isRemoveSpikes = false;
      bool isEnforceInsulation = false;
      bool isInnerInsulation = false;
      bool isRemoveExisting = true;

      // Thin and Normal differ only in pads settings (0 width and 0 channels vs 0.35 and 2);
      // Precise and Full add four more tools and use rubout entry -105 with style 0, Full again
      // without pads. All modes use a 0.2 primary width.
      switch (theMode)
      {
        case OperationTechDialog.InsulateMode.Thin:
          sourceObject = -105;
          primaryTool = StandardTools.ComTool;
          selectedTools.Add(primaryTool);
          selectedTools.Add(StandardTools.ComTool1);
          primaryWidth = 0.2;
          padsWidth = 0.0;
          padsChannels = 0;
          ruboutObject = -104;
          ruboutStyle = BaseModel.InvalidID;
          isRemoveSpikes = true;
          isEnforceInsulation = true;
          isInnerInsulation = true;
          isRemoveExisting = true;
          break;
        case OperationTechDialog.InsulateMode.Normal:
          sourceObject = -105;
          primaryTool = StandardTools.ComTool;
          selectedTools.Add(primaryTool);
          selectedTools.Add(StandardTools.ComTool1);
          primaryWidth = 0.2;
          padsWidth = 0.35;
          padsChannels = 2;
          ruboutObject = -104;
          ruboutStyle = BaseModel.InvalidID;
          isRemoveSpikes = true;
          isEnforceInsulation = true;
          isInnerInsulation = true;
          isRemoveExisting = true;
          break;
        case OperationTechDialog.InsulateMode.Precise:
          sourceObject = -105;
          primaryTool = StandardTools.ComTool;
          selectedTools.Add(primaryTool);
          selectedTools.Add(StandardTools.ComTool1);
          selectedTools.Add(StandardTools.ComTool5);
          selectedTools.Add(StandardTools.ComTool6);
          selectedTools.Add(StandardTools.ComTool7);
          selectedTools.Add(StandardTools.ComTool8);
          primaryWidth = 0.2;
          padsWidth = 0.35;
          padsChannels = 2;
          ruboutObject = -105;
          ruboutStyle = 0;
          isRemoveSpikes = true;
          isEnforceInsulation = true;
          isInnerInsulation = true;
          isRemoveExisting = true;
          break;
        case OperationTechDialog.InsulateMode.Full:
          sourceObject = -105;
          primaryTool = StandardTools.ComTool;
          selectedTools.Add(primaryTool);
          selectedTools.Add(StandardTools.ComTool1);
          selectedTools.Add(StandardTools.ComTool5);
          selectedTools.Add(StandardTools.ComTool6);
          selectedTools.Add(StandardTools.ComTool7);
          selectedTools.Add(StandardTools.ComTool8);
          primaryWidth = 0.2;
          padsWidth = 0.0;
          padsChannels = 0;
          ruboutObject = -105;
          ruboutStyle = 0;
          isRemoveSpikes = true;
          isEnforceInsulation = true;
          isInnerInsulation = true;
          isRemoveExisting = true;
          break;
        default:
          // An unknown mode leaves the panel untouched.
          return;
      }

      if (myParametersPanel != null)
      {
        // Descriptors are built with empty names; the panel receives only the object ID.
        myParametersPanel.SourceObject = new BaseDescriptorObject(sourceObject, string.Empty);
        myParametersPanel.SelectedTools = tools.StandardToolsToClasses(selectedTools, true);
        myParametersPanel.PrimaryTool = tools.StandardToolToClass(primaryTool, true);
        myParametersPanel.PrimaryWidth = primaryWidth;
        myParametersPanel.PadsWidth = padsWidth;
        myParametersPanel.PadsChannels = padsChannels;
        myParametersPanel.Tolerance = tolerance;
        myParametersPanel.RuboutObject = new BaseDescriptorObject(ruboutObject, string.Empty);
        // Thin and Normal leave RuboutStyle as InvalidID, so the panel keeps whatever rubout style
        // it had.
        if (BaseModel.InvalidID != ruboutStyle)
        {
          myParametersPanel.RuboutStyle = ruboutStyle;
        }
        myParametersPanel.IsRemoveSpikes = isRemoveSpikes;
        myParametersPanel.IsEnforceInsulation = isEnforceInsulation;
        myParametersPanel.IsInnerInsulation = isInnerInsulation;
        myParametersPanel.IsRemoveExisting = isRemoveExisting;
      }
    }

    /// <summary>
    /// Handles the PrimaryTool change event.
    /// </summary>
    /// <param name="sender">The sender object.</param>
    /// <param name="theArgs">The object event arguments.</param>
    private void onPrimaryToolChanged(object sender, GALDELIO.Core.Utility.EventArgs.ObjectEventArgs theArgs)
    {
      if (theArgs != null)
      {
        // Non-tool event objects are ignored.
        ToolClass selectedTool = theArgs.Object as ToolClass;
        if (selectedTool != null)
        {
          // The primary width is set to exactly the tool diameter, which satisfies the diameter
          // check in checkConditions.
          myParametersPanel.PrimaryWidth = selectedTool.DefaultParameterSet.Diameter;

          // The channel count is recomputed because the tool change alters both diameter and
          // overlap.
          setPadsChannels();
        }
      }
    }

    /// <summary>
    /// Handles the PadsWidth change event.
    /// </summary>
    /// <param name="sender">The sender object.</param>
    /// <param name="theArgs">The event arguments.</param>
    private void onPadsWidthChanged(object sender, EventArgs theArgs)
    {
      setPadsChannels();
    }

    /// <summary>
    /// Handles the PadsChannels change event.
    /// </summary>
    /// <param name="sender">The sender object.</param>
    /// <param name="theArgs">The event arguments.</param>
    private void onPadsChannelsChanged(object sender, EventArgs theArgs)
    {
      // Nothing is recomputed without a primary tool.
      if (myParametersPanel.PrimaryTool == null)
      {
        return;
      }

      // The width handler is detached while the width is written, so the write does not trigger
      // setPadsChannels and loop back into this handler.
      myParametersPanel.PadsWidthChanged -= onPadsWidthChanged;

      var toolClass = myParametersPanel.PrimaryTool as ToolClass;

      double toolOverlap = getToolOverlap(toolClass);

      // Width = (overlap + (1 - overlap) * channels) * diameter. Example: endmill (overlap 0.25),
      // diameter 0.2, 2 channels gives (0.25 + 1.5) * 0.2 = 0.35.
      myParametersPanel.PadsWidth = (toolOverlap + (1 - toolOverlap) * myParametersPanel.PadsChannels) * toolClass.DefaultParameterSet.Diameter;

      myParametersPanel.PadsWidthChanged += onPadsWidthChanged;
    }

    /// <summary>
    /// Sets the tool channels based on the pads and padswidth values.
    /// </summary>
    private void setPadsChannels()
    {
      // Without a primary tool the channel count is left as it is.
      if (myParametersPanel.PrimaryTool == null)
        return;

      // The channel handler is detached while the count is written, so this update does not
      // recompute the width.
      myParametersPanel.PadsChannelsChanged -= onPadsChannelsChanged;

      var toolClass = myParametersPanel.PrimaryTool as ToolClass;
      double toolDiameter = toolClass.DefaultParameterSet.Diameter;
      double toolOverlap = getToolOverlap(toolClass);

      // This inverts the width formula; a fractional result is rounded up. Example: diameter 0.2,
      // overlap 0.25: width 0.35 gives 0.30/0.15 = 2 channels, width 0.40 gives 2.33, so 3
      // channels.
      double newChannelsNumber = (myParametersPanel.PadsWidth - toolOverlap * toolDiameter) / ((1 - toolOverlap) * toolDiameter);

      //if it's an integer
      myParametersPanel.PadsChannels = (newChannelsNumber - (int)newChannelsNumber) < 1e-7 ? (int)newChannelsNumber : (int)newChannelsNumber + 1;

      // Re-subscribed after the write so later user edits again update the width.
      myParametersPanel.PadsChannelsChanged += onPadsChannelsChanged;
    }

    /// <summary>
    /// Returns the overlap fraction between adjacent channels, used in both the width and the
    /// channel formulas.
    /// </summary>
    private double getToolOverlap(ToolClass theTool)
    {
      if (theTool.Type == Type.FormCutter || theTool.Type == Type.Endmill || theTool.Type == Type.BackEtchRouter)
      {
        // Endmills, form cutters and back-etch routers use a 0.25 overlap.
        return 0.25;
      }

      // Every other type, including ball endmills, uses 0.15.
      return 0.15;
    }

    #endregion // Event handlers.

    #endregion // Internal implementation.

  }
}
