/*
 * Runs the insulation milling operation. It connects a FormInsulateBase parameters panel to
 * handlers for tool, mode and pads changes, and fills the panel's tool and layer lists. When
 * RunInsulation is called, it turns the panel values into an InsulationParameter, checks them and
 * passes them to the InsulationAlgo created in the constructor. Much of the class waits on the
 * panel set through InsulationParametersPanel, and several methods return early while it is null.
 * After a successful run the new toolpaths are collected, and GenerateReport turns the algorithm's
 * leftover diagnostics into warnings.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using GALDELIO.Core.Device.SyreDex;

using GALDELIO.Core.Client;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility.Profiler;
using GALDELIO.Core.ParameterServer;

using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Core.Utility;
using System.Diagnostics.CodeAnalysis;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.ToolLibrary.Enumerations;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using Strings = GALDELIO.CPro2DBase.UI.Strings;
using BaseDescriptorObject = GALDELIO.Core.Utility.BaseDescriptorObject;

namespace GALDELIO.Pritalio.UI
{
	internal sealed partial class OperationInsulate : OperationMillingBase
	{
    
    /// <summary>
    /// The insulation parameters panel.
    /// </summary>
    private FormInsulateBase myParametersPanel;

    // RF application state and copper thickness handed in by the technology dialog.
    private bool myIsRfApplication;
    private double myCopperThickness;

    // Class IDs of the tools that are never offered as primary tool (none are listed).
    private readonly List<string> myNonPrimaryTools = new List<string>();

    /// <summary>
    /// Selects the tools of the current insulation mode again after the tool lists changed.
    /// </summary>
    private void updateToolSettings()
    {
      // Without a panel there is no mode to select tools for, so nothing happens.
      if (myParametersPanel != null)
      {
        selectTools(IsRfApplication, myParametersPanel.InsulationMode);
      }
    }

    /// <summary>
    /// The standard material group of the selected material (Standard when it is none of them).
    /// </summary>
    private StandardMaterials MaterialType
    {
      get
      {
        // Enum values are tried in declaration order and the first group the material belongs to
        // wins. A null SelectedMaterial fails every check and ends at Standard.
        foreach (StandardMaterials material in Enum.GetValues(typeof(StandardMaterials)))
        {
          if (SelectedMaterial != null && SelectedMaterial.IsStandard(material))
          {
            return material;
          }
        }
        return StandardMaterials.Standard;
      }
    }

    
    
    /// <summary>
    /// Constructs the class.
    /// </summary>
    public OperationInsulate()
            : base((int)OperationID.InsulateMillDrill)
    {
      // The `as` cast yields null when the document is not an OccDocument, and that null is what
      // the algorithm then receives.
      GALDELIO.Core.OCC.Common.OccDocument occDocument = UILogicController.Document as OccDocument;
      AlgoModel = new InsulationAlgo(occDocument);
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
      // In Full mode every rubout layer is visited, and one empty layer makes the result false. In
      // other modes the first layer with referenced objects ends the loop with true. Example:
      // layers A (empty) then B (filled) give false and "A" in Full mode, but true and still "A"
      // in Normal mode. An empty list gives true.
      bool isCorrectResult = true;
      theEmptyRuboutLayers = string.Empty;

      foreach (int rubout in theRuboutLayers)
      {
        IList<int> referencedObjects = LayerModel.GetReferencedObjects(rubout);

        if (referencedObjects == null || referencedObjects.Count == 0)
        {
          isCorrectResult = false;
          // Names of empty layers are joined with ", " in visiting order.
          if (string.IsNullOrEmpty(theEmptyRuboutLayers))
            theEmptyRuboutLayers = UILogicController.Document.GetObjectName(rubout);
          else
            theEmptyRuboutLayers = theEmptyRuboutLayers + ", " + UILogicController.Document.GetObjectName(rubout);
        }
        else if (theIsulationMode != OperationTechDialog.InsulateMode.Full)
        {
          isCorrectResult = true;
          break;
        }
      }

      // Return the result
      return isCorrectResult;
    }
        /// <summary>
        /// Builds a candidate list of standard tools for the mode and intersects it with the tools
        /// applicable to the selected material. It then pushes the primary tool and the surviving
        /// set to the panel.
        /// </summary>
        private void selectTools(bool isRfApplication, OperationTechDialog.InsulateMode theMode)
        {
            List<StandardTools> lSearchTools = new List<StandardTools>();

            StandardTools lPrimaryTool = getPrimaryTool(isRfApplication);

            if (isRfApplication)
            {
                lSearchTools.Add(lPrimaryTool);
                lSearchTools.Add(StandardTools.EndMill_RF_36mm_025mm);

                // The extra RF and standard end mills are added unless the mode is Normal (or has
                // value 0) and the material is in no special group. For example, RF with Normal
                // mode and a plain material yields only the primary tool and
                // EndMill_RF_36mm_025mm.
                if (!((theMode == 0 || theMode == OperationTechDialog.InsulateMode.Normal)
                    && this.MaterialType == StandardMaterials.Standard))
                {
                    lSearchTools.Add(StandardTools.EndMill_RF_36mm_04mm);
                    lSearchTools.Add(StandardTools.EndMill_36mm_08mm);
                    lSearchTools.Add(StandardTools.EndMill_36mm_1mm);
                    lSearchTools.Add(StandardTools.EndMill_36mm_2mm);
                    lSearchTools.Add(StandardTools.EndMill_36mm_3mm);
                }
            }
            else
            {
                switch (theMode)
                {
                    case OperationTechDialog.InsulateMode.Thin:
                    case OperationTechDialog.InsulateMode.Normal:
                        lSearchTools.Add(lPrimaryTool);

                        // The micro cutter is left out for Ceramic and HighFrequency materials, as
                        // decided by checkMicCutter.
                        if (checkMicCutter())
                        {
                            lSearchTools.Add(StandardTools.MicroCutter_36mm_01mm);
                        }

                        break;
                    case OperationTechDialog.InsulateMode.Precise:
                    case OperationTechDialog.InsulateMode.Full:
                        lSearchTools.Add(lPrimaryTool);

                        if (checkMicCutter())
                        {
                            lSearchTools.Add(StandardTools.MicroCutter_36mm_01mm);
                        }

                        lSearchTools.Add(StandardTools.EndMill_36mm_08mm);
                        lSearchTools.Add(StandardTools.EndMill_36mm_1mm);
                        lSearchTools.Add(StandardTools.EndMill_36mm_2mm);
                        lSearchTools.Add(StandardTools.EndMill_36mm_3mm);
                        break;
                    // Unlisted modes leave the panel's tool selection unchanged.
                    default:
                        return;
                }
            }

            if (this.myParametersPanel == null)
            {
                return;
            }

            OperationTools operationTools = OperationTools.GetInstance();
            // The primary tool is translated on its own, so it can still be assigned even if it
            // drops out of the intersection below.
            ToolClass lPrimaryClass = operationTools.StandardToolToClass(lPrimaryTool, true);

            IList<ToolClass> lToolsTranslated = operationTools.StandardToolsToClasses(
                        lSearchTools, true);
            IList<ToolClass> lToolsNormal = OperationPritalioTools.ApplicableTools(this.SelectedMaterial);

            // Only candidates that are also applicable to the selected material survive; ToolClass
            // equality decides membership.
            HashSet<ToolClass> lTools = new HashSet<ToolClass>(lToolsTranslated);
            lTools.IntersectWith(lToolsNormal);

            // Outside an RF application, a primary tool missing from the surviving set is replaced
            // by the first element the set enumerates. If the set is empty, the translated primary
            // class is kept.
            if ((!IsRfApplication) && ((lTools.Contains(lPrimaryClass)) == false))
            {
                foreach (ToolClass t in lTools)
                {
                    lPrimaryClass = t;
                    break;
                }
            }

            this.myParametersPanel.PrimaryTool = lPrimaryClass;
            this.myParametersPanel.SelectedTools = new List<ToolClass>(lTools);
        }

    /// <summary>
    /// Returns the material by it's unique key.
    /// </summary>
    /// <param name="theMainSettings">The parameter settings.</param>
    /// <returns>Material by having a unique key or new Material object.</returns>
    private Material getCurrentMaterial(Settings theMainSettings)
    {
      // Material_InsertedType must be non-null, since Equals is called on it; the GUID match
      // ignores case.
      string newMaterialGUID = theMainSettings.Material.Material_InsertedType;
      var materialList = UILogicController.InstanceRP.ToolLibrary.ToolDataHandler.GetAvailableMaterials();
      foreach (Material material in materialList)
      {
        if (newMaterialGUID.Equals(material.GUID, StringComparison.OrdinalIgnoreCase))
          return material;
      }
      // Callers get a new Material instead of null when no GUID matches.
      return new Material();
    }

    /// <summary>
    /// Initializes the toolpath evaluator.
    /// </summary>
    private ToolpathEvaluationParameter initToolpathEvaluator()
    {
      ToolpathEvaluationParameter evalParameters = new ToolpathEvaluationParameter();

      // The direct cast throws if MachineController is some other type.
      MachineLogicController machineLogic = (MachineLogicController)UILogicController.InstanceRP.MachineController;
      PritalioController machineController = machineLogic.Pritalio;
      // When no Pritalio controller exists yet, one is created and initialised here. If creation
      // fails the method returns null, and perform then runs the algorithm without evaluation
      // data.
      if (machineController == null)
      {
        PritalioTypes machineType = machineLogic.MachineType;
        var machineControllerResult = PritalioController.CreatePritalioController(machineType, out machineController, HostApplication.Pritalio);
        if (machineControllerResult == GALDELIO.Core.Client.IContracts.Enumerations.Result.Ok)
        {
          machineController.InitClient(UILogicController.MainFrame, MachineLogicController.GetConfigPath(), UILogicController.InstanceRP.ToolLibrary);
          machineLogic.UpdateMaterialParameters();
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
      // A setting at or below 1e-06 counts as unset and falls back to DefaultMovementValues; each
      // speed below follows the same rule.
      if (evalParameters.PenUpSpeed <= 1e-06)
        evalParameters.PenUpSpeed = defaultMovementValues.JumpSpeedXY_mm_s;

      // The tool exchange position.
      evalParameters.ToolExchagePositionX = 0.0;
      evalParameters.ToolExchagePositionY = 0.0;

      double defaultPenDownSpeed = pritalioParameters.TrajectoryVelocity_PenDown_mm_s;
      if (defaultPenDownSpeed <= 1e-06)
      {
        defaultPenDownSpeed = defaultMovementValues.TrajectoryVelocity_PenDown_mm_s;
      }

      SpindleType spindleType = machineController.SpindleMotorType;

      ToolTaskFilter spindleFilter = new ToolTaskFilter(spindleType);
      Material currentMaterial = getCurrentMaterial(pritalioParameters);
      ToolTaskFilter materialFilter = new ToolTaskFilter(currentMaterial);

      // Holds one entry per library tool, keyed by ClassID; a repeated ClassID overwrites the
      // earlier entry.
      Dictionary<string, ToolpathEvaluationParameter.ToolDependentParameter> toolSpecificParam = new Dictionary<string, ToolpathEvaluationParameter.ToolDependentParameter>();

      foreach (ToolClass toolClass in OperationTools.LibraryTools)
      {
        toolSpecificParam[toolClass.ClassID] = new ToolpathEvaluationParameter.ToolDependentParameter();

        var toolFilter = new ToolTaskFilter(toolClass);
        {
          // The tool's task list is narrowed to the current spindle type and material before the
          // feed speed is read.
          toolFilter.CombineWith(spindleFilter);
          toolFilter.CombineWith(materialFilter);
          var matchingTasks = UILogicController.InstanceRP.ToolLibrary.ToolDataHandler.GetFilteredToolTasks(toolFilter);

          // The pen-down speed.
          bool match = false;
          double headDownOffset = 0.0;
          // Only the first matching task is used, for both its feed speed and its head-down time.
          // Without a match the pen-down speed falls back to defaultPenDownSpeed and the offset
          // stays 0.
          foreach (var toolTask in matchingTasks)
          {
            toolSpecificParam[toolClass.ClassID].PenDownSpeed = toolTask.FeedSpeed;
            headDownOffset = toolTask.HeadDownTime;
            match = true;
            break;
          }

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

          // Stroke over speed times 1000 turns mm and mm/s into milliseconds. For example, a 2 mm
          // hub at 10 mm/s with an offset of 50 gives 2/10*1000+50 = 250. The head-up time uses
          // the Z jump speed and no offset.
          toolSpecificParam[toolClass.ClassID].HeadDownTime = penDownHub / penDownSpeed * 1000.0 + headDownOffset;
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
      // Base messages come first, followed by the zero-width and rubout warnings specific to
      // insulation.
      List<FormReport.Message> lfrm = new List<FormReport.Message>();
      IList<FormReport.Message> commonMessages = base.GenerateReport(theResult, theAlgoType, theGroupName);
      if (commonMessages != null && commonMessages.Count > 0)
        lfrm.AddRange(commonMessages);

      #region Thin objects

      // Each layer with ignored thin objects becomes one line holding the layer and its object
      // count.
      IList<ObjectsByLayersInfo> zeroWidthObjectLayers = insulationAlgo().GetZeroWidthObjectsInfo();
      if (zeroWidthObjectLayers != null && zeroWidthObjectLayers.Count > 0)
      {
        IList<string> lines = new List<string>(zeroWidthObjectLayers.Count);
        foreach (ObjectsByLayersInfo info in zeroWidthObjectLayers)
        {
          lines.Add(string.Format(TranslationController.tr("MSG_IGNORED_THIN_OBJECT", this), info.Layer, info.Objects.Count));
        }

        lfrm.Add(new FormReport.Message(MSG_TYPE.Warning, theGroupName, getMultiLineMessage(TranslationController.tr("MSG_ZERO_WIDTH_OBJECTS", this), lines)));
      }

      #endregion

      #region InvalidRubout

      IList<string> notExistentRuboutLayers = null;
      IList<string> ignoredRuboutLayers = null;
      IList<string> emptyRuboutLayers = null;

      // The rubout lists are read only when the algorithm reports a rubout error, and each
      // non-empty list becomes its own warning.
      if (insulationAlgo().GetLastRuboutError(out notExistentRuboutLayers, out ignoredRuboutLayers, out emptyRuboutLayers))
      {
        if (notExistentRuboutLayers != null && notExistentRuboutLayers.Count > 0)
        {
          // The one-element array is the fallback when getMultiLineMessage returns null, so the
          // message then holds only the trailing hint line.
          string[] notexistMulti = new String[1];
          string[] multiLineMessage = getMultiLineMessage(TranslationController.tr("MSG_INVALID_RUBOUT", this), notExistentRuboutLayers);
          if (multiLineMessage != null)
          {
            notexistMulti = new string[multiLineMessage.Length + 1];
            multiLineMessage.CopyTo(notexistMulti, 0);
          }
          // The last slot, left free by the +1 above, receives the expected-rubout hint in both
          // cases.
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

      return lfrm;
    }

    /// <summary>
    /// Runs the insulation algorithm.
    /// </summary>
    /// <param name="theRemovedObjectIDs">Object IDs of the removed objects.</param>
    public AlgoResult RunInsulation(out IList<int> theRemovedObjectIDs)
    {
      // Results and messages from the previous run are cleared first, so a failed validation
      // leaves nothing stale behind.
      myErrorMessage = string.Empty;
      myResultToolpaths.Clear();
      AlgoModel.ClearResults();
      theRemovedObjectIDs = null;

      // Evaluate parameters.
      InsulationParameter parameters;
      // The algorithm runs only if validation passes; otherwise the code and the message set by
      // checkConditions are returned as they are.
      AlgoResult result = checkConditions(myParametersPanel, out parameters);
      if (result == AlgoResult.OK)
      {
        // Display the machine is working status.
        myParametersPanel.SetIsRunning(true);

        // Perform the algorithm.
        result = perform(parameters, out theRemovedObjectIDs);

        // Display the machine is working status.
        myParametersPanel.SetIsRunning(false);
      }

      return result;
    }

        private void onPrimaryToolChanged(object sender, ObjectEventArgs theArgs)
        {
            // Events without a ToolClass payload are ignored.
            if (theArgs == null)
            {
                return;
            }

            ToolClass lTool = theArgs.Object as ToolClass;

            if (lTool == null)
            {
                return;
            }

            FormInsulateBase lPanel = this.myParametersPanel;
            // The primary width follows the diameter of each newly chosen primary tool.
            lPanel.PrimaryWidth = lTool.Diameter;

            // Standard mills get a fixed channel count of 2 instead of one derived from the pads
            // width.
            if (lTool.Type.IsStandardMill())
            {
                lPanel.PadsChannels = 2;
                return;
            }

            this.setPadsChannels();
        }

        private void onPadsWidthChanged(object sender, System.EventArgs theArgs)
        {
            // Recomputes the channel count from the edited width.
            this.setPadsChannels();
        }

        private void onPadsChannelsChanged(object sender, System.EventArgs theArgs)
        {
            FormInsulateBase lPanel = this.myParametersPanel;

            if (lPanel.PrimaryTool == null)
            {
                return;
            }

            // To avoid this becoming recursive.
            lPanel.PadsWidthChanged -= (this.onPadsWidthChanged);

            ToolClass lTool = (lPanel.PrimaryTool as ToolClass);
            double lToolMinOverlap = this.getToolOverlap(lTool);

            // Width = (overlap + (1 - overlap) * channels) * diameter, so each extra channel adds
            // the non-overlapping part of a pass. Example: overlap 0.15, 3 channels and diameter
            // 0.2 give (0.15 + 0.85 * 3) * 0.2 = 0.54.
            lPanel.PadsWidth = (lToolMinOverlap + (1 - lToolMinOverlap) * lPanel.PadsChannels) * lTool.Diameter;

            // Re-attaching after the write lets later width edits reach setPadsChannels again.
            lPanel.PadsWidthChanged += (this.onPadsWidthChanged);            
        }

        protected override void onMaterialChanged()
        {
            if (myParametersPanel != null)
            {
                // The panel's available tools are replaced with the mapping for the new material,
                // then the primary and selected tools are chosen again for it.
                this.myParametersPanel.SetAvailableTools(OperationPritalioTools.GetMapToolsToCurrentMaterial(getAvailableTools(), this.SelectedMaterial));

                // Select the correct primary tool.
                this.selectTools(this.IsRfApplication, this.myParametersPanel.InsulationMode);
            }
        }
        private bool checkMicCutter()
        {
            // The micro cutter is withheld only for the Ceramic and HighFrequency material groups.
            if (this.MaterialType == StandardMaterials.Ceramic
                || this.MaterialType == StandardMaterials.HighFrequency)
            {
                return false;
            }

            return true;
        }
        private StandardTools getPrimaryTool(bool isRfApplication)
        {
            // The universal cutter is the default. RF applications use an end mill chosen by
            // material group, and non-RF Silver switches to EndMill_36mm_1mm.
            StandardTools primaryTool = StandardTools.UniversalCutter_36mm_02mm;

            if (isRfApplication == true)
            {
                if (this.MaterialType == StandardMaterials.Silver
                    || this.MaterialType == StandardMaterials.Ceramic
                    || this.MaterialType == StandardMaterials.HighFrequency)
                {
                    primaryTool = StandardTools.EndMill_36mm_1mm;
                }
                else
                {
                    primaryTool = StandardTools.EndMill_RF_36mm_015mm;
                }
            }
            else if (this.MaterialType == StandardMaterials.Silver)
            {
                primaryTool = StandardTools.EndMill_36mm_1mm;
            }

            return primaryTool;
        }

        private void setPadsChannels()
        {
            FormInsulateBase lPanel = this.myParametersPanel;

            if (lPanel.PrimaryTool == null)
            {
                return;
            }

            // To avoid this becoming recursive.
            lPanel.PadsChannelsChanged -= (this.onPadsChannelsChanged);

            ToolClass lTool = (lPanel.PrimaryTool as ToolClass);
            double lDiameter = lTool.Diameter;
            double lToolMinOverlap = getToolOverlap(lTool);

            // This inverts the width formula in onPadsChannelsChanged. With overlap 0.15 and
            // diameter 0.2, a width of 0.54 gives (0.54 - 0.03) / 0.17 = 3.0, so 3 channels. A
            // width of 0.6 gives 3.35, which is rounded up to 4.
            double lChannels = (lPanel.PadsWidth - lToolMinOverlap * lDiameter) /
                ((1 - lToolMinOverlap) * lDiameter);

            // A value within a small tolerance above an integer counts as that integer.
            lPanel.PadsChannels = (lChannels - (int)lChannels < 0.0000001)
                ? (int)(lChannels)
                : (int)(lChannels) + 1;

            lPanel.PadsChannelsChanged += (this.onPadsChannelsChanged);
        }

        private double getToolOverlap(ToolClass theTool)
        {
            // Overlap is the fraction of the diameter shared by neighbouring passes: 0.15 by
            // default, 0.25 for the three listed drill types and 0 for standard mills.
            double toolOverlap = 0.15;

            switch (theTool.Type)
            {
                case ToolType.DrillEP113:
                case ToolType.DrillEP112:
                case ToolType.DrillEP117:
                    toolOverlap = 0.25;
                    break;

                default:
                    if (theTool.Type.IsStandardMill())
                    {
                        toolOverlap = 0;
                    }
                    break;
            }

            return toolOverlap;
        }
    private void refillDataModelObjects()
    {
      List<ToolClass> availableTools = new List<ToolClass>();

      // Only library tools of an acceptable type are offered. Not-available tools are listed too,
      // but custom ones are left out.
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

      if (myParametersPanel != null)
      {
        myParametersPanel.InitToolsObjects(OperationPritalioTools.GetMapToolsToCurrentMaterial(availableTools, SelectedMaterial), notAvailableTools);
      }

      IList<BaseDescriptorObject> objects = new List<BaseDescriptorObject>();
      IDocument document = UILogicController.Document;

      // Every document layer gets a prefixed display name, and the same list feeds both the source
      // and the rubout selectors.
      foreach (int id in document.GetObjects(ObjectType.Layer))
      {
        objects.Add(new BaseDescriptorObject(id, string.Format(TranslationController.tr("IT_PREFIX_LAYER", "OperationInsulate"), document.GetObjectName(id))));
      }

      int shift = 2;
      // The list starts with two fixed entries, -5 (the layers of the technology) and -4
      // (the selection), the values getSourceObjects reads, so document layer i is at index i +
      // 2.
      BaseDescriptorObject[] layerObjects = new BaseDescriptorObject[objects.Count + shift];
      layerObjects[0] = new BaseDescriptorObject(-5, TranslationController.tr("IT_WIRINGLAYERS", "OperationInsulate"));
      layerObjects[1] = new BaseDescriptorObject(-4, TranslationController.tr("IT_CURRENTSELECTION", "OperationInsulate"));
      objects.CopyTo(layerObjects, shift);
      if (myParametersPanel != null)
      {
        myParametersPanel.InitSourceObjects(layerObjects);
      }

      shift = 3;
      // The rubout list adds -1 (none) in front, so layer i is at index i + 3. Keep the shift in step
      // with the fixed entries.
      BaseDescriptorObject[] ruboutObjects = new BaseDescriptorObject[objects.Count + shift];
      ruboutObjects[0] = new BaseDescriptorObject(-1, TranslationController.tr("IT_NORUBOUT", "OperationInsulate"));
      ruboutObjects[1] = new BaseDescriptorObject(-5, TranslationController.tr("IT_RUBOUTLAYERS", "OperationInsulate"));
      ruboutObjects[2] = new BaseDescriptorObject(-4, TranslationController.tr("IT_CURRENTSELECTION", "OperationInsulate"));
      objects.CopyTo(ruboutObjects, shift);
      if (myParametersPanel != null)
      {
        myParametersPanel.InitRuboutObjects(ruboutObjects);
      }
    }

        private void checkOutlineRubout() {
            // Sets the panel's TabState to -5 only when the chosen source is a mechanical layer
            // with no referenced objects and at least one rubout layer references objects. Every
            // other case leaves it unchanged.
            int sMechanicalLayerID;
            IList<int> aRuboutLayer = null;
            List<int> aRubbedOutObjectIDs;
            IList<int> aCheckObjects;

            if (myParametersPanel == null) {
                return;
            }

            sMechanicalLayerID = myParametersPanel.SourceObjectID;
            if (LayerModel.GetTechnology(sMechanicalLayerID) != LayerModel.TD_MECHANICAL) {
                return;
            }

            aCheckObjects = LayerModel.GetReferencedObjects(sMechanicalLayerID);
            if (aCheckObjects != null && aCheckObjects.Count != 0) {
                return;
            }

            aRubbedOutObjectIDs = new List<int>();
            aRuboutLayer = base.getLayersWithDescriptor(UILogicController.Document, LayerModel.TD_RUBOUT);

            #region Search referenced objects of the different rubout layers
            if (aRuboutLayer != null && aRuboutLayer.Count > 0) {
                foreach (int aRuboutLayerID in aRuboutLayer) {
                    IList<int> aReferencedObjectIDs = LayerModel.GetReferencedObjects(aRuboutLayerID);
                    if (aReferencedObjectIDs != null) {
                        aRubbedOutObjectIDs.AddRange(aReferencedObjectIDs);
                    }
                }
            }
            #endregion

            if (aRubbedOutObjectIDs.Count <= 0) {
                return;
            }
            myParametersPanel.TabState = -5;
        }

        private void onInsulateModeChanged(object theSender, IdEventArgs theArgs) {
            if (theArgs != null) {
                // The event ID carries the new mode, whose default values are then applied.
                setDefaultValues((OperationTechDialog.InsulateMode)theArgs.ID);
            }
        }
		#region Properties
		public bool IsRfApplication
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return myIsRfApplication; }

			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Changing the flag sets the defaults of the current mode again, now with the new
				// RF state.
				myIsRfApplication = value;
				if (myParametersPanel != null)
				{
					setDefaultValues(myParametersPanel.InsulationMode);
				}
			}
		}

		public double CopperThickness
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return myCopperThickness; }

			[MethodImpl(MethodImplOptions.NoInlining)]
			set { myCopperThickness = value; }
		}

		public FormInsulateBase InsulationParametersPanel
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Handlers are removed from the old panel before it is replaced, so it no longer
				// calls into this operation.
				if (myParametersPanel != null)
				{
					myParametersPanel.PrimaryToolChanged -= onPrimaryToolChanged;
					myParametersPanel.InsulateModeChanged -= onInsulateModeChanged;
					myParametersPanel.PadsWidthChanged -= onPadsWidthChanged;
					myParametersPanel.PadsChannelsChanged -= onPadsChannelsChanged;
				}
				myParametersPanel = value;
				if (myParametersPanel != null)
				{
					myParametersPanel.PrimaryToolChanged += onPrimaryToolChanged;
					myParametersPanel.InsulateModeChanged += onInsulateModeChanged;
					myParametersPanel.PadsWidthChanged += onPadsWidthChanged;
					myParametersPanel.PadsChannelsChanged += onPadsChannelsChanged;
					// The lists are filled before the mode is set, and the handlers are already
					// attached, so a mode-change event raised by this assignment reaches
					// onInsulateModeChanged.
					refillDataModelObjects();
					myParametersPanel.InsulationMode = OperationTechDialog.InsulateMode.Thin;
				}
			}
		}
		#endregion Properties

		#region Methods
		[MethodImpl(MethodImplOptions.NoInlining)]
		private InsulationAlgo insulationAlgo()
		{
			return AlgoModel as InsulationAlgo;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private AlgoResult checkConditions(FormInsulateBase theForm, out InsulationParameter theParameters)
		{
			theParameters = new InsulationParameter();

			IDocument Document = UILogicController.Document;
			if (theForm == null)
			{
				// should never reach here
				myErrorMessage = Strings.sMessageOP_BoardNotFound;
				return AlgoResult.UnresolvedParam;
			}

			if (Document == null)
			{
				// should never reach here
				myErrorMessage = Strings.sMessageOP_BoardNotFound;
				return AlgoResult.UnresolvedParam;
			}

			// The source selector ID is resolved to object IDs, with wiring as the technology used
			// for the layer entry, then filtered.
			IList<int> sourceObjectIDs = getSourceObjects(Document, theForm.SourceObjectID, LayerModel.TD_WIRING);
			checkSourceObjects(ref sourceObjectIDs, -1);
			theParameters.SourceObjectIDs = sourceObjectIDs;

			theParameters.InsulateMode = (int)theForm.InsulationMode;
			theParameters.DoIsolationToolPath = theForm.DoIsolationToolPath;

			// UpdateTool returns -1 when the tool cannot be registered, which stops validation
			// with NoPrimaryTool.
			theParameters.PrimaryToolID = ToolModel.UpdateTool((ToolClass)theForm.PrimaryTool, true);
			if (theParameters.PrimaryToolID == -1)
			{
				myErrorMessage = Strings.sMessageOP_NoPrimaryTool;
				return AlgoResult.UnresolvedParam;
			}

			bool isRS232 = false;
			IList<ToolClass> selectedTools = theForm.SelectedTools;
			if (selectedTools != null)
			{
				theParameters.AvailableToolIDs = new List<int>();
				// Any selected tool that cannot be registered aborts validation. An RS232 tool
				// type anywhere in the list switches on the separate RS232 tool below.
				foreach (ToolClass tool in selectedTools)
				{
					int lToolId = ToolModel.UpdateTool(tool, true);
					if (lToolId == -1)
					{
						myErrorMessage = Strings.sMessageOP_INVALID_TOOL;
						return AlgoResult.UnresolvedParam;
					}

					if (ToolClass.IsRS232Tool(tool.Type))
					{
						isRS232 = true;
					}
					theParameters.AvailableToolIDs.Add(lToolId);
				}
			}

			if (isRS232)
			{
				// With an RS232 tool selected, the universal cutter is registered as RS232ToolID;
				// otherwise -1 marks it absent.
				OperationTools ot = OperationTools.GetInstance();
				ToolClass pt = ot.StandardToolToClass(StandardTools.UniversalCutter_36mm_02mm, true);
				theParameters.RS232ToolID = ToolModel.UpdateTool(pt, true);
			}
			else
			{
				theParameters.RS232ToolID = -1;
			}

			IList<int> ruboutObjectIDs = getSourceObjects(Document, theForm.RuboutObjectID, LayerModel.TD_RUBOUT);
			theParameters.ApproachPosition = theForm.ApproachPosition;
			theParameters.RepetitionExecute = theForm.RepetitionExecute;
			theParameters.DoCleanGridWidthCorrection = true;
			theParameters.VariableClearance = theForm.VariableClearance;
			theParameters.PadsWidth = theForm.PadsWidth;
			theParameters.PadsChannels = theForm.PadsChannels;
			theParameters.PrimaryWidth = theForm.PrimaryWidth;
			theParameters.IsRfApplication = myIsRfApplication;
			// Tolerances and geometry limits come from the preferences under fixed numeric keys,
			// not from the panel.
			theParameters.Tolerance = UILogicController.PreferencesController.GetDoubleValue(null, 1036);
			theParameters.MinimumTrackDistance = UILogicController.PreferencesController.GetDoubleValue(null, 2008);
			theParameters.OverlapFactor = UILogicController.PreferencesController.GetDoubleValue(null, 2009);
			theParameters.SmoothContours = theForm.SmoothContours;
			theParameters.MinimumSegmentLength = UILogicController.PreferencesController.GetDoubleValue(null, 2011);
			theParameters.MinimumArcRadius = UILogicController.PreferencesController.GetDoubleValue(null, 2012);
			theParameters.MaximumIterations = UILogicController.PreferencesController.GetIntegerValue(null, 2013);
			checkSourceObjects(ref ruboutObjectIDs, -1);
			theParameters.RuboutObjectIDs = ruboutObjectIDs;

			if ((theParameters.SourceObjectIDs == null) || (theParameters.SourceObjectIDs.Count == 0))
			{
				myWarningMessage = Strings.tbMessageOP_NoSourceObject;
				return AlgoResult.UnresolvedParam;
			}

			// Rubout layers are checked unless the rubout source is the current selection (-4). A
			// failed check appends the returned text to the warning.
			if (theForm.RuboutObjectID != -4)
			{
				string id;
				if (!checkRuboutLayers(theParameters.SourceObjectIDs, theParameters.RuboutObjectIDs, theForm.InsulationMode != OperationTechDialog.InsulateMode.Full, out id))
				{
					myWarningMessage = Strings.sWarningOP_WrongRuboutLayer + id;
					return AlgoResult.UnresolvedParam;
				}
			}

			if (theParameters.PrimaryToolID == -1)
			{
				myErrorMessage = Strings.sMessageOP_NoIsolationTool;
				return AlgoResult.UnresolvedParam;
			}

			// The primary width may not be narrower than the tool. A width of 0.2 with a 0.25 tool
			// fails with ToolTooWide, while equal values pass.
			if (theParameters.PrimaryWidth < ToolModel.GetToolDiameter(theParameters.PrimaryToolID))
			{
				myErrorMessage = Strings.sMessageOP_ToolTooWide;
				return AlgoResult.UnresolvedParam;
			}
			return AlgoResult.OK;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private AlgoResult perform(InsulationParameter theParameters, out IList<int> theRemovedObjectIDs)
		{
			Profiler profiler;
			// The profiler named Insulate is started here and handed to displayNewObjects after a
			// successful run.
			ProfilingController.Instance.CreateProfilerByName("Insulate", out profiler);
			profiler.StartMeasurement();

			// Starts as AlgorithmFailure, so an exit before the algorithm runs never reports OK.
			AlgoResult result = AlgoResult.AlgorithmFailure;
			int groupId = -1;
			IList<int> erasedObjectIDs = null;
			theRemovedObjectIDs = null;
			try
			{
				// Existing insulation toolpaths are deleted first when requested. If deletion
				// fails the run stops with NotDone, and their IDs are still returned.
				if (theParameters.IsRemoveExisting)
				{
					theRemovedObjectIDs = getObjectsOfGroup(ToolpathGroup.Insulation);
					if (!deleteObjectsOfGroup(theRemovedObjectIDs))
					{
						myErrorMessage = string.Empty;
						return AlgoResult.NotDone;
					}
				}

				ToolpathEvaluationParameter evaluationParameter = null;
				// Evaluation data is built only for optimized insulation, and it is null when the
				// machine controller cannot be created.
				if (theParameters.IsOptimizedInsulation)
				{
					evaluationParameter = initToolpathEvaluator();
				}
				theParameters.CopperThickness = CopperThickness;
				result = insulationAlgo().PerformInsulation(ref groupId, theParameters, evaluationParameter, out erasedObjectIDs);
				myErrorMessage = insulationAlgo().ErrorMessage;
				myWarningMessage = insulationAlgo().WarningMessage;
			}
			catch (Exception ex)
			{
				// The exception is logged and turned into InternalError, so RunInsulation still
				// resets the panel's running state afterwards.
				result = AlgoResult.InternalError;
				myErrorMessage = Strings.sMessageOP_InsulationFailed;
				UILogicController.MessageController.AddMessage(MSG_TYPE.ERROR, Strings.sLogOP_InsulationException, ex);
			}

			// Views are updated and old toolpaths dropped whether or not the run succeeded.
			UILogicController.DisplayController.UpdateViews();
			myResultToolpaths.Clear();
			if (result != AlgoResult.OK)
			{
				return result;
			}

			// Only a successful run collects the new group's toolpaths and removes erased objects
			// from the display.
			myResultToolpaths.AddRange(AlgoModel.GetToolpaths(groupId));
			if ((erasedObjectIDs != null) && (erasedObjectIDs.Count > 0))
			{
				UILogicController.DisplayController.EraseObjects(erasedObjectIDs);
			}
			displayNewObjects(groupId, profiler);

			// Zero-width objects from all layers are flattened into one ID list, so the warning
			// can point at each of them.
			IList<ObjectsByLayersInfo> zeroWidthObjects = insulationAlgo().GetZeroWidthObjectsInfo();
			if ((zeroWidthObjects != null) && (zeroWidthObjects.Count > 0))
			{
				string groupName = UILogicController.Document.GetObjectName(groupId);
				List<int> zeroWidthObjectIDs = new List<int>();
				foreach (ObjectsByLayersInfo info in zeroWidthObjects)
				{
					zeroWidthObjectIDs.AddRange(info.Objects);
				}
				UILogicController.MessageController.AddMessage(MSG_TYPE.WARNING, string.Format(Strings.sWarningOP_ZeroWidthObjects, groupName), zeroWidthObjectIDs);
			}
			return result;
		}
		#endregion Methods
	}
}
