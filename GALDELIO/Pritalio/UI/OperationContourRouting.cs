/*
 * Connects a contour routing parameters panel to a ContourRoutingAlgo model and runs the operation
 * from it. Assigning the panel subscribes to its mode and tool-selection events and fills it with
 * tools, source-object choices and defaults; later material changes, mode changes and loaded
 * settings rewrite the same panel fields. RunContourRouting reads the panel through
 * checkConditions into a ContourRoutingParameter, resolving tools, the phase and the source
 * objects, and only when that returns OK passes the parameters to perform. perform can delete
 * earlier contour routing toolpaths, runs the algorithm, merges its messages into myErrorMessage
 * and myWarningMessage, and collects and displays the new toolpaths.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Core.Utility.Profiler;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using BaseDescriptorObject = GALDELIO.Core.Utility.BaseDescriptorObject;
using Type = GALDELIO.Core.Client.IContracts.Enumerations.Type;


namespace GALDELIO.Pritalio.UI
{
  /// <summary>
  /// Milling operation registered under OperationID.ContourRouting; its algorithm model is built on
  /// the current document when the operation is constructed.
  /// </summary>
  internal sealed class OperationContourRouting : OperationMillingBase
    {
        /// <summary>
        /// Null until ContourRoutingParametersPanel is assigned, so most members below return early
        /// or fail validation while it is unset.
        /// </summary>
        private FormContourRoutingBase myParametersPanel;

        public OperationContourRouting()
            : base((int)OperationID.ContourRouting)
        {
            AlgoModel = new ContourRoutingAlgo(UILogicController.Document as OccDocument);
        }

        /// <summary>
        /// Finds a start-drill tool matching the router: the first library tool of type DRILL whose
        /// CheckDiameter accepts the router's default diameter. Returns null when no router is
        /// given or no drill matches; checkConditions then treats the drill as missing.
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
      #region Properties

      /// <summary>
      /// Write-only panel binding. Handlers are removed from the old panel before the new one is
      /// stored, so assigning the same panel again leaves one subscription per event, and assigning
      /// null only detaches.
      /// </summary>
      public FormContourRoutingBase ContourRoutingParametersPanel {
        set {
          if (myParametersPanel != null) {
            myParametersPanel.ContourRoutingModeChanged -= onContourRoutingModeChanged;
            myParametersPanel.ToolSelectedIndexChanged -= onToolSelectedIndexChanged;
          }

          myParametersPanel = value;

          if (myParametersPanel != null) {
            myParametersPanel.ContourRoutingModeChanged += onContourRoutingModeChanged;
            myParametersPanel.ToolSelectedIndexChanged += onToolSelectedIndexChanged;
            // Runs only for a non-null panel, which refillDataModelObjects relies on when it sets
            // the panel's flags without a null check.
            refillDataModelObjects();
          }
        }
      }

      #endregion Properties

      #region Operation Methods

      /// <summary>
      /// Builds the parameters from the form and returns OK or UnresolvedParam. Tools are
      /// registered through ToolModel.UpdateTool before any check runs; an unresolved tool is
      /// stored as -1. The checks run in order: missing form or document, empty source list,
      /// missing router, then missing start drill. Each failure sets a message before returning.
      /// </summary>
      private AlgoResult checkConditions(FormContourRoutingBase theForm, out ContourRoutingParameter theParameters)
      {
        theParameters = new ContourRoutingParameter();
        IDocument myDocument = UILogicController.Document;
        if ((theForm == null) || (myDocument == null)) {
          myErrorMessage = TranslationController.tr(CR_UI.cNo_Document_Opened, this);
          return AlgoResult.UnresolvedParam;
        }

        bool useStartDrill = theForm.IsUseStartDrill;
        var mySelectedTool = theForm.Tool as ToolClass;
        ToolClass myDrillTool = null;

        if (useStartDrill)
          myDrillTool = getDrillingTool(mySelectedTool);

        IList<int> mySourceObjectIDs = getSourceObjects(myDocument, theForm.SourceObjectID, LayerModel.TD_MECHANICAL);

        theParameters.IsInside = theForm.IsInside;
        theParameters.PhaseID = getDefaultPhase();

        // Set selected tool from dialog.
        theParameters.ToolID = (mySelectedTool != null) ? ToolModel.UpdateTool(mySelectedTool, true) : -1;

        // Set start drill tool from dialog
        theParameters.DrillToolID = (myDrillTool != null) ? ToolModel.UpdateTool(myDrillTool, true) : -1;

        // Set lateral gap width from dialog.
        theParameters.GapWidth = theForm.GapWidth;
        theParameters.Distance = theForm.Distance;
        theParameters.Tolerance = theForm.Tolerance;
        // CurveCombineTolerance and MaxRemainingSize come from the preferences, not from the form.
        theParameters.CurveCombineTolerance = UILogicController.PreferencesController.GetDoubleValue(null, (int)Parameter.CurveCombineTolerance);
        theParameters.IsRemoveExisting = theForm.IsRemoveExisting;
        theParameters.TabPosition = theForm.TabPosition;
        theParameters.MaxRemainingSize = UILogicController.PreferencesController.GetDoubleValue(null, (int)Parameter.ContourRoutingMaxRemainingSize);

        // Automatic removal of burrs.
        if (UILogicController.PreferencesController.GetBoolValue(null, (int)Parameter.ContourRoutingUseBurrRemoval)) {
          var myBurrRemovalTool = OperationTools.GetInstance().StandardToolToClass(StandardTools.UNKNOWN, true);
          IList<ToolClass> myApplicableTools = OperationPritalioTools.ApplicableTools(SelectedMaterial);
          if (myApplicableTools.Contains(myBurrRemovalTool))
            theParameters.BurrRemovalToolID = ToolModel.UpdateTool(myBurrRemovalTool, true);
          else
            myWarningMessage = TranslationController.tr(CR_UI.cProto_Not_Applicable_Tool, this);
        }

        // The base class may change the source list through the ref parameter for the chosen
        // phase, so only the checked list is stored in the parameters.
        base.checkSourceObjects(ref mySourceObjectIDs, theParameters.PhaseID);
        theParameters.SourceObjectIDs = mySourceObjectIDs;

        if ((theParameters.SourceObjectIDs == null) || (theParameters.SourceObjectIDs.Count == 0)) {
          // This assignment replaces any burr removal warning set above.
          myWarningMessage = TranslationController.tr(CR_UI.cProto_No_Source_Object_Selected, this);
          return AlgoResult.UnresolvedParam;
        }

        if (theParameters.ToolID == -1) {
          myErrorMessage = TranslationController.tr(CR_UI.cProto_No_Tool_Selected, this);
          return AlgoResult.UnresolvedParam;
        }

        // A missing start drill is not fatal: the user can continue with DrillToolID -1 or cancel,
        // and only Cancel stops the run.
        if (useStartDrill && (theParameters.DrillToolID == -1)) {
          string myCaption = TranslationController.tr(CR_UI.cProto_No_Start_Drill_Caption, this);
          string myText = TranslationController.tr(CR_UI.cProto_No_Start_Drill_Text, this);
          DialogResult myDialogResult = CProMessageBox.ShowDialogOn(UILogicController.MainFrame, myCaption, myText,
            TranslationController.tr(CR_UI.cContinue, this), TranslationController.tr(CR_UI.cCancel, this), MessageBoxIcon.Exclamation);
          if (myDialogResult == DialogResult.Cancel) {
            myErrorMessage = TranslationController.tr(CR_UI.cProto_Contour_Routing_Cancelled, this);
            return AlgoResult.UnresolvedParam;
          }
        }

        return AlgoResult.OK;
      }

      /// <summary>
      /// Runs the algorithm with validated parameters and measures it with a named profiler.
      /// mySourceToolID is filled by the algorithm through ref and then selects which toolpaths are
      /// collected and displayed.
      /// </summary>
      private AlgoResult perform(ContourRoutingParameter theParameters, out IList<int> theRemovedObjectIDs)
      {
        Profiler myProfile;
        ProfilingController.Instance.CreateProfilerByName("OperationContourRouting", out myProfile);
        myProfile.StartMeasurement();
        AlgoResult myResult = AlgoResult.OK;
        int mySourceToolID = -1;
        IList<int> myNewObjects = null;
        theRemovedObjectIDs = null;
        try {
          // Earlier toolpaths of the ContourRouting group are deleted before new ones are
          // generated. Their IDs are returned to the caller; if deletion fails the run stops with
          // an empty error message.
          if (theParameters.IsRemoveExisting) {
            theRemovedObjectIDs = getObjectsOfGroup(ToolpathGroup.ContourRouting);

            if (!deleteObjectsOfGroup(theRemovedObjectIDs)) {
              myErrorMessage = string.Empty;
              return AlgoResult.AlgorithmFailure;
            }
          }

          myResult = AlgoModel.PerformContourRouting(ref mySourceToolID, theParameters, out myNewObjects);
          myErrorMessage = AlgoModel.ErrorMessage;

          // Algorithm warnings are appended to any warning from checkConditions, separated by a
          // newline: "A" and "B" become "A", newline, "B"; with no earlier warning only "B" is
          // kept.
          if (!string.IsNullOrEmpty(AlgoModel.WarningMessage)) {
            if (!string.IsNullOrEmpty(myWarningMessage))
              myWarningMessage = string.Concat(myWarningMessage, Environment.NewLine);
            myWarningMessage = string.Concat(myWarningMessage, AlgoModel.WarningMessage);
          }
        }
        catch (Exception myException) {
          myResult = AlgoResult.InternalError;
          myErrorMessage = TranslationController.tr(CR_UI.cProto_Contour, this);
          UILogicController.MessageController.AddMessage(MSG_TYPE.Warning, TranslationController.tr(CR_UI.cMsgContourRouting, this), myException);
        }
        // On every path that gets here the progress is reset and the previous result toolpaths are
        // cleared, so a failed run leaves the result list empty.
        UILogicController.Progressable.Reset();
        myResultToolpaths.Clear();
        if (myResult != AlgoResult.OK)
          return myResult;

        myResultToolpaths.AddRange(AlgoModel.GetToolpaths(mySourceToolID));
        // New objects are erased from the display here and then shown again through
        // displayNewObjects once the phase has been announced.
        if ((myNewObjects != null) && (myNewObjects.Count > 0))
          UILogicController.DisplayController.EraseObjects(myNewObjects);

        base.raiseNewObjectsCreated(new[]{theParameters.PhaseID});
        displayNewObjects(mySourceToolID, myProfile);
        return myResult;
      }

      /// <summary>
      /// Only plain routers and copper routers count as routing tools; this filter is applied to
      /// the library list and again when the panel's lists are split.
      /// </summary>
      private bool isAcceptableToolType(Type.ToolType theType)
      {
        return (Type.ToolType.Router == theType) || (Type.ToolType.RouterCopper == theType);
      }

      /// <summary>
      /// With theInit the panel gets the whole tool-to-material map and a default index. Otherwise
      /// tools suited to the material go into the applicable list, unsuited standard tools into the
      /// other list, and unsuited custom tools are dropped.
      /// </summary>
      public void UpdateTools(bool theInit)
      {
        if (myParametersPanel == null)
          return;

        Dictionary<ToolClass, bool> myMapRoutingTools = OperationPritalioTools.GetMapToolsToCurrentMaterial(getAvailableTools(), SelectedMaterial);
        if (theInit) {
          myParametersPanel.InitToolsObjects(myMapRoutingTools, getIndexSelectedTool(myMapRoutingTools));
          return;
        }

        var myApplicableTools = new List<ToolClass>();
        var myOtherTools = new List<ToolClass>();

        foreach (var mapRoutingToolsKeyValue in myMapRoutingTools) {
          if (!isAcceptableToolType(mapRoutingToolsKeyValue.Key.Type))
            continue;
          if (mapRoutingToolsKeyValue.Value)
            myApplicableTools.Add(mapRoutingToolsKeyValue.Key);
          else if (!mapRoutingToolsKeyValue.Key.Custom)
            myOtherTools.Add(mapRoutingToolsKeyValue.Key);
        }
        myParametersPanel.UpdateToolsObjects(myApplicableTools, myOtherTools);
      }

      private List<ToolClass> getAvailableTools()
      {
        var myAvailableTools = new List<ToolClass>();

        foreach (ToolClass myTool in OperationTools.LibraryTools) {
          if (isAcceptableToolType(myTool.Type))
            myAvailableTools.Add(myTool);
        }

        return myAvailableTools;
      }

      /// <summary>
      /// Returns the position of ContourRouter_38mm_2mm in the map's key order when it is in stock, otherwise
      /// 0. For example, if it is the third key and in stock, the result is 2; if it is out of
      /// stock, the result is 0.
      /// </summary>
      private int getIndexSelectedTool(Dictionary<ToolClass, bool> theMapRoutingTools)
      {
        var myIndex = 0;
        string myClassID = StandardToolIDs.ToolToClassID(StandardTools.ContourRouter_38mm_2mm);

        foreach (ToolClass myTool in theMapRoutingTools.Keys) {
          if (myTool.ClassID == myClassID) {
            if (!theMapRoutingTools.TryGetValue(myTool, out var myInStock) || myInStock == true) {
              break;
            }
            myIndex = 0;
            break;
          }
          myIndex++;
        }
        // If the preferred tool is not in the map, the loop ends with myIndex equal to Count, and
        // this check turns that into 0; an empty map also gives 0.
        return (myIndex < theMapRoutingTools.Count) ? myIndex : 0;
      }

      /// <summary>
      /// Fills the panel's tool list, source choices and defaults. The source array holds three
      /// fixed choices, inside, outside and defined by source, followed by the sorted layers from
      /// index 3; two layers give an array of five.
      /// </summary>
      private void refillDataModelObjects()
      {
        UpdateTools(true);

        IList<BaseDescriptorObject> myLayers = OperationUtilities.GetDocumentSortedLayers(true);
        var myInitObjects = new BaseDescriptorObject[myLayers.Count + 3];
        myInitObjects[0] = new BaseDescriptorObject(BreakOutHelperObject.InsideSourceObject, TranslationController.tr(CR_UI.cProto_InsideSourceObject, this));
        myInitObjects[1] = new BaseDescriptorObject(BreakOutHelperObject.OutsideSourceObject, TranslationController.tr(CR_UI.cProto_OutsideSourceObject, this));
        myInitObjects[2] = new BaseDescriptorObject(BreakOutHelperObject.DefinedBySourceObject, TranslationController.tr(CR_UI.cProto_DefinedBySourceObject, this));

        myLayers.CopyTo(myInitObjects, 3);

        if (myParametersPanel != null)
          myParametersPanel.InitSourceObjects(myInitObjects);

        double myTolerance = UILogicController.PreferencesController.GetDoubleValue(null, (int)Parameter.ToolpathSmoothingLimit);

        // A smoothing limit of zero or less leaves the panel's tolerance unchanged.
        if ((myTolerance > 0.0) && (myParametersPanel != null))
          myParametersPanel.Tolerance = myTolerance;

        // Both flags are reset to true on every panel assignment, before any saved settings are
        // loaded.
        myParametersPanel.IsRemoveExisting = true;
        myParametersPanel.IsUseStartDrill = true;
      }

      protected override bool isSourceObjectType(ObjectType theType)
      {
        // Pads are accepted as source objects in addition to what the base operation accepts.
        return base.isSourceObjectType(theType) || (theType == ObjectType.Pad);
      }

      /// <summary>
      /// Uses the first phase with contour routing technology. If there is none, one is
      /// created, so a valid phase ID is always returned.
      /// </summary>
      private int getDefaultPhase()
      {
        var myModel = new PhaseModel(AlgoModel.Document);
        foreach (PhaseDescriptorObject aPhase in myModel.GetPhases(true)) {
          if ((int)PhaseID.ContourRouting == aPhase.Technology)
            return aPhase.ID;
        }
        // The new phase is named after the enum member and uses its numeric value as its
        // technology, which is the value the loop above looks for on later calls.
        return myModel.CreatePhase(PhaseID.ContourRouting.ToString(), (int)PhaseID.ContourRouting, false, true);
      }
      #endregion Operation Methods

      #region - ContourRouting -

      /// <summary>
      /// Public entry point for a run. Messages and earlier algorithm results are cleared first, so
      /// messages from an earlier run do not leak into this one. The panel is marked as running
      /// only around perform, whose exceptions are caught inside perform itself, and only after
      /// checkConditions has confirmed the panel is present.
      /// </summary>
      public AlgoResult RunContourRouting(out IList<int> theRemovedObjectIDs)
      {
        myErrorMessage = string.Empty;

        myWarningMessage = string.Empty;

        AlgoModel.ClearResults();
        theRemovedObjectIDs = null;

        ContourRoutingParameter myParameters;
        AlgoResult myResult = checkConditions(myParametersPanel, out myParameters);
        if (myResult != AlgoResult.OK)
          return myResult;

        myParametersPanel.SetIsRunning(true);

        myResult = perform(myParameters, out theRemovedObjectIDs);

        myParametersPanel.SetIsRunning(false);
        return myResult;
      }

      private void onContourRoutingModeChanged(object theSender, IdEventArgs theArgs)
      {
        // The event's ID is cast directly to a routing mode, so setDefaultValues sends unknown
        // values to its default branch.
        setDefaultValues((OperationTechDialog.ContourRoutingModes)theArgs.ID);
      }

      #endregion - ContourRouting -

      #region - Settings -

      ///Save settings.
      public bool saveSettings(SettingsDialog theSettings)
      {
        bool myResult = false;
        theSettings.SaveSetting(SettingsDialog.Settings.cContourRoutingSavedEnd, true);
        myResult |= theSettings.SaveSetting(SettingsDialog.Settings.cContourRoutingFillFieldsEnd, myParametersPanel.IsRemoveExisting);
        myResult |= theSettings.SaveSetting(SettingsDialog.Settings.cContourRoutingIsUseStartDrillEnd, myParametersPanel.IsUseStartDrill);
        myResult |= theSettings.SaveSetting(SettingsDialog.Settings.cContourRoutingSourceObjectEnd, myParametersPanel.SourceObjectID);
        myResult |= theSettings.SaveSetting(SettingsDialog.Settings.cBreakOutTabPositionEnd, (int)myParametersPanel.TabPosition);
        myResult |= theSettings.SaveSetting(SettingsDialog.Settings.cContourRoutingToolsend, myParametersPanel.ToolIndex);
        myResult |= theSettings.SaveSetting(SettingsDialog.Settings.cContourRoutingIsInsideEnd, myParametersPanel.IsInside);
        myResult |= theSettings.SaveSetting(SettingsDialog.Settings.cContourRoutingOptFillEnd, myParametersPanel.GapWidth);
        myResult |= theSettings.SaveSetting(SettingsDialog.Settings.cContourRoutingDistanceEnd, myParametersPanel.Distance);
        myResult |= theSettings.SaveSetting(SettingsDialog.Settings.cContourRoutingToleranceEnd, myParametersPanel.Tolerance);

        return myResult;
      }

      ///Load settings.
      public bool loadSettings(SettingsDialog theSettings)
      {
        // Nothing is loaded unless the marker from saveSettings exists, and nothing is loaded
        // without a panel; both cases return false.
        if (!theSettings.IsValueFound(SettingsDialog.Settings.cContourRoutingSavedEnd))
          return false;

        if (myParametersPanel == null)
          return false;

        // Only the tab position is checked for presence; the other values are loaded whether or
        // not their keys were found.
        if (theSettings.IsValueFound(SettingsDialog.Settings.cBreakOutTabPositionEnd))
          myParametersPanel.TabPosition = (BreakOutTabPosition)theSettings.LoadSetting(SettingsDialog.Settings.cBreakOutTabPositionEnd);
        myParametersPanel.ToolIndex = theSettings.LoadSetting(SettingsDialog.Settings.cContourRoutingToolsend);
        myParametersPanel.IsRemoveExisting = theSettings.LoadSettingBool(SettingsDialog.Settings.cContourRoutingFillFieldsEnd);
        myParametersPanel.IsUseStartDrill = theSettings.LoadSettingBool(SettingsDialog.Settings.cContourRoutingIsUseStartDrillEnd);
        myParametersPanel.SourceObjectID = theSettings.LoadSetting(SettingsDialog.Settings.cContourRoutingSourceObjectEnd);
        myParametersPanel.IsInside = theSettings.LoadSettingBool(SettingsDialog.Settings.cContourRoutingIsInsideEnd);
        myParametersPanel.GapWidth = theSettings.LoadSettingDouble(SettingsDialog.Settings.cContourRoutingOptFillEnd);
        myParametersPanel.Distance = theSettings.LoadSettingDouble(SettingsDialog.Settings.cContourRoutingDistanceEnd);
        myParametersPanel.Tolerance = theSettings.LoadSettingDouble(SettingsDialog.Settings.cContourRoutingToleranceEnd);

        return true;
      }

      #endregion - Settings -

      #region - Default values -

      /// <summary>
      /// Applies presets for a routing mode. RoutingFull uses no gap, no distance and no breakout
      /// tabs. Every other mode uses gap width 1.0 and distance 50.0 and differs only in tab
      /// placement; RoutingFixedDistance and unknown modes both use inward corners. IsInside is
      /// cleared for every mode.
      /// </summary>
      private void setDefaultValues(OperationTechDialog.ContourRoutingModes theMode)
      {
        if (myParametersPanel == null)
          return;

        switch (theMode) {
          case OperationTechDialog.ContourRoutingModes.RoutingFull:
            myParametersPanel.GapWidth = 0.0;
            myParametersPanel.Distance = 0.0;
            myParametersPanel.TabPosition = BreakOutTabPosition.NoBreakoutTabs;
            break;

          case OperationTechDialog.ContourRoutingModes.RoutingVerticalSides:
            myParametersPanel.GapWidth = 1.0;
            myParametersPanel.Distance = 50.0;
            myParametersPanel.TabPosition = BreakOutTabPosition.FourTabsVCut;
            break;

          case OperationTechDialog.ContourRoutingModes.RoutingHorizontalSides:
            myParametersPanel.GapWidth = 1.0;
            myParametersPanel.Distance = 50.0;
            myParametersPanel.TabPosition = BreakOutTabPosition.FourTabsHCut;
            break;

          case OperationTechDialog.ContourRoutingModes.RoutingCorners:
            myParametersPanel.GapWidth = 1.0;
            myParametersPanel.Distance = 50.0;
            myParametersPanel.TabPosition = BreakOutTabPosition.FourCornersOutwards;
            break;

          case OperationTechDialog.ContourRoutingModes.RoutingSides:
            myParametersPanel.GapWidth = 1.0;
            myParametersPanel.Distance = 50.0;
            myParametersPanel.TabPosition = BreakOutTabPosition.FourTabsHVCut;
            break;

          case OperationTechDialog.ContourRoutingModes.RoutingFixedDistance:
            myParametersPanel.GapWidth = 1.0;
            myParametersPanel.Distance = 50.0;
            myParametersPanel.TabPosition = BreakOutTabPosition.FourCornersInwards;
            break;

          default:
            myParametersPanel.GapWidth = 1.0;
            myParametersPanel.Distance = 50.0;
            myParametersPanel.TabPosition = BreakOutTabPosition.FourCornersInwards;
            break;
        }

        myParametersPanel.IsInside = false;
      }

      #endregion - Default values -

      #region - Events -

      private void onToolSelectedIndexChanged(object theSender, EventArgs theArgs)
      {
        if (myParametersPanel == null)
          return;

        var mySelectedTool = myParametersPanel.Tool as ToolClass;
        // With no tool or a plain router, the start drill is forced on and the checkbox is locked.
        // Any other tool only unlocks the checkbox and keeps its current value.
        if ((mySelectedTool == null) || (mySelectedTool.Type == Type.ToolType.Router)) {
          myParametersPanel.IsUseStartDrill = true;
          myParametersPanel.IsUseStartDrillEnable = false;
          return;
        }

        myParametersPanel.IsUseStartDrillEnable = true;
      }

      /// <summary>
      /// Rebuilds the tool choice for the new material. The panel receives the full map, but only
      /// tools marked as suited to the material are offered for preselection.
      /// </summary>
      protected override void onMaterialChanged()
      {
        if (myParametersPanel == null)
          return;

        var mapTools = OperationPritalioTools.GetMapToolsToCurrentMaterial(getAvailableTools(), SelectedMaterial);

        var tools = new List<ToolClass>();

        foreach (ToolClass t in mapTools.Keys) {
          mapTools.TryGetValue(t, out var useTool);
          if (!useTool) {
            continue;
          }

          tools.Add(t);
        }

        myParametersPanel.SetAvailableTools(mapTools);

        ToolClass selectedTool = null;
        // The preferred default is ContourRouter_38mm_2mm or ContourRouter_38mm_1mm, depending on the material's default
        // router type. It is dropped if it does not suit the material, and then no tool is
        // preselected.
        if (OperationMillingBase.getDefaultContourRouterTool(SelectedMaterial) == Type.ToolType.Router) {
          selectedTool = OperationTools.GetInstance().FindToolClass(StandardToolIDs.ToolToClassID(StandardTools.ContourRouter_38mm_2mm));
        } else {
          selectedTool = OperationTools.GetInstance().FindToolClass(StandardToolIDs.ToolToClassID(StandardTools.ContourRouter_38mm_1mm));
        }

        // A preferred tool that is missing from the library or not suited to the material leaves
        // no tool preselected, because the list holds only dictionary keys and so never contains
        // null.
        if (!tools.Contains(selectedTool)) {
          selectedTool = null;
        }

        myParametersPanel.SelectApplicableTool(tools, selectedTool);
      }

      #endregion - Events -
    }
}
