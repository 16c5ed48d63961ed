/*
 * Runs drilling toolpath generation for the user drill and fiducial toolpath groups. Each group
 * has its own parameter form in ParametersPanel, and assigning a form fills its tool, source-layer
 * and phase choices and then applies defaults. RunDrilling checks that form and turns its
 * selections into a DrillingParameter. perform can delete earlier results, then calls DrillingAlgo
 * and displays the new toolpaths. Error text is kept in myErrorMessage and toolpaths in
 * myResultToolpaths, and GenerateReport adds warnings from the algorithm's last run about objects
 * it could not fully process.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using GALDELIO.Core;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Properties;
using GALDELIO.Core.Utility.Profiler;
using GALDELIO.Pritalio.OCC.Algo;


namespace GALDELIO.Pritalio.UI
{
	internal sealed class OperationDrilling : OperationMillingBase
	{
		/// <summary>
		/// Holds one parameter form per toolpath group and ties each newly assigned form back to
		/// the owning operation.
		/// </summary>
		public class DrillParametersPanelCollection
		{
			private OperationDrilling myOperation;

			private Dictionary<ToolpathGroup, FormDrillToolpath> myForms;

			internal DrillParametersPanelCollection(OperationDrilling theOperation)
			{
				this.myOperation = theOperation;
				this.myForms = new Dictionary<ToolpathGroup, FormDrillToolpath>();
			}

			/// <summary>
			/// Reading returns null for a group that has no form yet; checkConditions treats that
			/// as a failure, and refillDataModelObjects and setDefaultValues treat it as nothing to
			/// do.
			/// </summary>
			public FormDrillToolpath this[ToolpathGroup theIndex]
			{
				get
				{
					FormDrillToolpath result = null;
					if (this.myForms.ContainsKey(theIndex))
					{
						result = this.myForms[theIndex];
					}
					return result;
				}
				set
				{
					// The form is stored before the two calls below because both look it up again
					// through this indexer and would return early on null.
					this.myForms[theIndex] = value;
					this.myOperation.refillDataModelObjects(theIndex);
					this.myOperation.setDefaultValues(theIndex);
				}
			}
		}

		public OperationDrilling.DrillParametersPanelCollection ParametersPanel;

		/// <summary>
		/// Installs a DrillingAlgo on the current document as the algorithm model; drillingAlgo()
		/// later casts AlgoModel back to that type.
		/// </summary>
		public OperationDrilling()
			: base(1153)
		{
			DrillingAlgo algoModel = new DrillingAlgo(UILogicController.Document as OccDocument);
			this.AlgoModel = algoModel;
			this.ParametersPanel = new OperationDrilling.DrillParametersPanelCollection(this);
		}

		private DrillingAlgo drillingAlgo()
		{
			return this.AlgoModel as DrillingAlgo;
		}

		/// <summary>
		/// Clears the error text, earlier toolpaths and algorithm results, and sets the removed IDs
		/// to null so they stay null whenever the check fails. The form is marked running only
		/// while perform executes.
		/// </summary>
		public AlgoResult RunDrilling(ToolpathGroup theAlgoType, out IList<int> theRemovedObjectIDs)
		{
			base.myErrorMessage = string.Empty;
			base.myResultToolpaths.Clear();
			this.AlgoModel.ClearResults();
			theRemovedObjectIDs = null;

			DrillingParameter theParameters;
			AlgoResult algoResult = checkConditions(theAlgoType, this.ParametersPanel[theAlgoType], out theParameters);

			if (algoResult == AlgoResult.Success)
			{
				this.ParametersPanel[theAlgoType].SetIsRunning(true);
				algoResult = perform(theAlgoType, theParameters, out theRemovedObjectIDs);
				this.ParametersPanel[theAlgoType].SetIsRunning(false);
			}
			return algoResult;
		}

		/// <summary>
		/// Builds the parameters from the group's form and returns ShowWarning with a translated
		/// message at the first missing input; theParameters is assigned even when the check fails.
		/// </summary>
		private AlgoResult checkConditions(ToolpathGroup theAlgoType, FormDrillToolpath theForm, out DrillingParameter theParameters)
		{
			theParameters = new DrillingParameter();
			IDocument document = UILogicController.Document;
			if (theForm == null || document == null)
			{
				base.myErrorMessage = TranslationController.tr("MSG_FAILED_TO_START", this);
				return AlgoResult.ShowWarning;
			}

			// Groups other than user and fiducial drilling keep the USER algorithm and an unknown
			// preview layer.
			int operationID = DrillingAlgo.USER;
			int previewLayerID = LayerModel.TD_UNKNOWN;
			switch (theAlgoType)
			{
				case ToolpathGroup.UserDrilling:
					operationID = DrillingAlgo.DRILLS;
					previewLayerID = LayerModel.TD_DRILLING;
					break;
				case ToolpathGroup.FiducialDrilling:
					operationID = DrillingAlgo.FIDUCIALS;
					previewLayerID = LayerModel.TD_FIDUCIALS;
					break;
			}

			theParameters.AlgoType = operationID;
			// The group's preview layer is passed along with the form's source choice to resolve
			// the objects to drill.
			theParameters.SourceObjectIDs = getSourceObjects(document, theForm.SourceObject, previewLayerID);
			if (theParameters.SourceObjectIDs == null || theParameters.SourceObjectIDs.Count == 0)
			{
				base.myErrorMessage = TranslationController.tr("MSG_DRILL_PARAMETERS_CHECK_NO_SOURCE_OBJECTS", this);
				return AlgoResult.ShowWarning;
			}

			PreferencesController preferences = UILogicController.PreferencesController;
			// Start drills are used unless the preferences hold an explicit value.
			theParameters.UseStartDrill = true;
			if (preferences.IsValueFound(null, Preferences.DRILLING_USE_START_DRILL))
			{
				theParameters.UseStartDrill = preferences.GetBoolValue(null, Preferences.DRILLING_USE_START_DRILL);
			}

			IList<ToolDiameterInfo> toolDiameterInfos;
			IList<ToolDiameterInfo> toolDiameterInfos2;
			getTools(theForm.Tool, theParameters.UseStartDrill, out toolDiameterInfos, out toolDiameterInfos2);

			// The check fails only when both lists are empty, so one specific tool in the base
			// list, or only drill tools from automatic selection, is enough.
			if (toolDiameterInfos == null || toolDiameterInfos.Count == 0)
			{
				if (toolDiameterInfos2 == null || toolDiameterInfos2.Count == 0)
				{
					base.myErrorMessage = TranslationController.tr("MSG_DRILL_PARAMETERS_CHECK_INVALID_TOOL", this);
					return AlgoResult.ShowWarning;
				}
			}
			theParameters.BaseTools = toolDiameterInfos;
			theParameters.DrillingTools = toolDiameterInfos2;

			// Both mark IDs stay InvalidID unless marking is on; an InvalidID from UpdateTool for
			// the chosen mark tool stops the run with a warning.
			theParameters.PhaseID = this.getObjectID(theForm.Phase);
			theParameters.MarkToolID = BaseModel.InvalidID;
			theParameters.MarkPhaseID = BaseModel.InvalidID;
			if (theForm.DoMarkDrills)
			{
				theParameters.MarkToolID = ToolModel.UpdateTool((ToolClass)theForm.MarkTool, true);
				if (theParameters.MarkToolID == BaseModel.InvalidID)
				{
					base.myErrorMessage = TranslationController.tr("MSG_DRILL_PARAMETERS_CHECK_TOOL_NOT_FOUND", this);
					return AlgoResult.ShowWarning;
				}

				theParameters.MarkPhaseID = this.getObjectID(theForm.MarkPhase);
			}

			theParameters.Tolerance = theForm.Tolerance;
			theParameters.IsRemoveExisting = theForm.IsRemoveExisting;

			return AlgoResult.Success;
		}

		/// <summary>
		/// Times the run with a profiler, can delete the group's earlier objects, runs the drilling
		/// algorithm and, on success, collects and displays its toolpaths.
		/// </summary>
		private AlgoResult perform(ToolpathGroup theAlgoType, DrillingParameter theParameters, out IList<int> theRemovedObjectIDs)
		{
			Profiler profiler;
			ProfilingController.Instance.CreateProfilerByName(string.Concat("Drilling"), out profiler);
			profiler.StartMeasurement();

			AlgoResult algoResult = AlgoResult.Failed;
			int drillingOpID = BaseModel.InvalidID;
			IList<int> refreshPreview = null;
			IList<int> refreshObeject = null;
			theRemovedObjectIDs = null;

			try
			{
				// For user drilling the Cut group's objects are deleted too. If deletion does not
				// succeed the run returns Aborted with an empty message, and theRemovedObjectIDs
				// keeps the list it tried to delete.
				if (theParameters.IsRemoveExisting)
				{
					List<int> objectsOfGroup = this.getObjectsOfGroup(theAlgoType);
					if (theAlgoType == ToolpathGroup.UserDrilling)
					{
						objectsOfGroup.AddRange(this.getObjectsOfGroup(ToolpathGroup.Cut));
					}
					theRemovedObjectIDs = objectsOfGroup;
					if (!this.deleteObjectsOfGroup(theRemovedObjectIDs))
					{
						base.myErrorMessage = string.Empty;
						return AlgoResult.Aborted;
					}
				}

				// drillingOpID is filled by the algorithm and later used to fetch its toolpaths
				// and display its objects.
				algoResult = this.drillingAlgo().PerformDrilling(ref drillingOpID, theParameters, out refreshObeject, out refreshPreview);
				this.myErrorMessage = this.drillingAlgo().ErrorMessage;
			}
			catch (Exception ex)
			{
				// An exception becomes AlgoResult.Exception and is logged with the translated
				// message, so no toolpaths are collected below.
				algoResult = AlgoResult.Exception;
				UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_ERROR, TranslationController.tr("MSG_ALGO_EXCEPTION", this), ex);
			}

			// Reached after success, failure or a caught exception, so progress is reset in each
			// of those cases.
			UILogicController.Progressable.Reset();

			base.myResultToolpaths.Clear();
			if (algoResult == AlgoResult.Success)
			{
				base.myResultToolpaths.AddRange(this.AlgoModel.GetToolpaths(drillingOpID));
				// Preview objects returned by the algorithm are erased before the new objects are
				// displayed.
				if (refreshPreview != null && refreshPreview.Count > 0)
				{
					UILogicController.DisplayController.EraseObjects(refreshPreview);
				}
				base.displayNewObjects(drillingOpID, profiler, refreshObeject);
			}

			return algoResult;
		}

		/// <summary>
		/// Starts from the base report and appends one warning for each non-empty category from the
		/// last drilling run: circles without a matching tool, grouped by diameter; other objects
		/// without a tool, grouped by layer; and partially processed objects, grouped by layer.
		/// </summary>
		public override IList<FormReport.Message> GenerateReport(AlgoResult theResult, ToolpathGroup theAlgoType, string theGroupName)
		{
			List<FormReport.Message> resultList = new List<FormReport.Message>();

			IList<FormReport.Message> baseReports = base.GenerateReport(theResult, theAlgoType, theGroupName);
			if (baseReports != null && baseReports.Count > 0)
			{
				resultList.AddRange(baseReports);
			}

			IList<ObjectsBySizeInfo> circleObjectSizeInfo = this.drillingAlgo().GetMissingCircleToolInfo();
			if (circleObjectSizeInfo != null && circleObjectSizeInfo.Count > 0)
			{
				StringBuilder msgCircle = new StringBuilder();
				foreach (ObjectsBySizeInfo info in circleObjectSizeInfo)
				{
					// The diameter is shown as the converted number, a space and the document's
					// length unit notation.
					string diameter = DoubleTypeConverter.DoubleToString(info.Diameter) + " " + UnitSystem.GetUnitNotation(UnitSystem.DocumentUnits.LengthUnit);
					msgCircle.AppendLine(FormReport.Message.Indent + string.Format(TranslationController.tr("MSG_INFO_IGNORED_OBJECTS", this), diameter, info.NumberOfObjects));
				}
				string message = string.Format(TranslationController.tr("MSG_MISSING_DRILL_TOOLS_CIRCLE", this), msgCircle);
				// Splitting on CR and LF with empty entries removed turns the multi-line text,
				// including its indented per-item lines, into one text entry per line.
				string[] texts = message.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
				resultList.Add(new FormReport.Message(MSG_TYPE.MSG_WARNING, theGroupName, texts));
			}

			IList<ObjectsByLayersInfo> freeObjectInfo = this.drillingAlgo().GetMissingFreeToolInfo();
			if (freeObjectInfo != null && freeObjectInfo.Count > 0)
			{
				StringBuilder msgFreeObjects = new StringBuilder();
				foreach (ObjectsByLayersInfo info in freeObjectInfo)
				{
					msgFreeObjects.AppendLine(FormReport.Message.Indent + string.Format(TranslationController.tr("MSG_INFO_IGNORED_OBJECTS", this), info.Layer, info.Objects.Count));
				}

				string message = string.Format(TranslationController.tr("MSG_MISSING_DRILL_TOOLS_NON_CIRCLE", this), msgFreeObjects);
				string[] texts = message.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
				resultList.Add(new FormReport.Message(MSG_TYPE.MSG_WARNING, theGroupName, texts));
			}

			IList<ObjectsByLayersInfo> partInfo = this.drillingAlgo().GetPartObjectsInfo();
			if (partInfo != null && partInfo.Count > 0)
			{
				StringBuilder msgPartObjects = new StringBuilder();
				foreach (ObjectsByLayersInfo info in partInfo)
				{
					msgPartObjects.AppendLine(FormReport.Message.Indent + string.Format(TranslationController.tr("MSG_INFO_INCOMPLETE_OBJECTS", this), info.Layer, info.Objects.Count));
				}

				string message = string.Format(TranslationController.tr("MSG_PART_PROCESSED_OBJECTS", this), msgPartObjects);
				string[] texts = message.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
				resultList.Add(new FormReport.Message(MSG_TYPE.MSG_WARNING, theGroupName, texts));
			}

			return resultList;
		}

		/// <summary>
		/// Seven tool types are accepted for drilling; the marking types below are a four-type
		/// subset of them.
		/// </summary>
		private bool isAcceptableToolType(ToolType theType)
		{
			return ToolType.BALLDRILL == theType || ToolType.ENDMILL == theType || ToolType.SLOTMILL == theType || ToolType.BALLMILL == theType
				|| ToolType.SLOTDRILL == theType || ToolType.ROUTINGTOOL == theType || ToolType.DRILL == theType;
		}

		private bool isAcceptableMarkingToolType(ToolType theType)
		{
			return ToolType.BALLDRILL == theType || ToolType.ENDMILL == theType || ToolType.SLOTMILL == theType || ToolType.BALLMILL == theType;
		}

		/// <summary>
		/// Fills the form's tool, source and phase lists; does nothing when the group has no form.
		/// </summary>
		private void refillDataModelObjects(ToolpathGroup theAlgoType)
		{
			FormDrillToolpath form = this.ParametersPanel[theAlgoType];
			if (form == null)
			{
				return;
			}

			// Tools
			IEnumerable<ToolClass> tools = OperationTools.LibraryTools;

			IList<object> dataModelTools = new List<object>();
			IList<object> dataModelTools2 = new List<object>();

			// With an empty library both tool lists stay empty, so not even the automatic entry is
			// offered.
			if (tools.Count() > 0)
			{
				// auto tool
				dataModelTools.Add(new BaseDescriptorObject(BaseModel.InvalidID, TranslationController.tr("IT_AUTOMATICALLY_ASSIGNED", this)));

				// The automatic entry was added first with InvalidID, the ID that getTools treats
				// as automatic selection. A valid tool appears in both lists when its type is
				// acceptable for both drilling and marking.
				foreach (ToolClass tool in tools)
				{
					if (ToolClass.IsValid(tool))
					{
						if (isAcceptableToolType(tool.Type))
						{
							dataModelTools.Add(tool);
						}

						if (isAcceptableMarkingToolType(tool.Type))
						{
							dataModelTools2.Add(tool);
						}
					}
				}
			}

			form.InitToolsObjects(dataModelTools.ToArray(), dataModelTools2.ToArray());

			// Source
			IList<BaseDescriptorObject> document = OperationUtilities.GetDocumentSortedLayers(true);

			string tr = "IT_ALL_LAYERS";
			switch (theAlgoType)
			{
			case ToolpathGroup.UserDrilling:
				tr = "IT_DRILLING_LAYERS";
				break;
			case ToolpathGroup.FiducialDrilling:
				tr = "IT_FIDUCIAL_LAYERS";
				break;
			}

			// Layer array layout: index 0 is the group's layer set, index 1 the current selection,
			// and the sorted document layers start at index 2; with three layers the array holds
			// five entries.
			int move = 2;
			BaseDescriptorObject[] source = new BaseDescriptorObject[document.Count + move];
			source[0] = new BaseDescriptorObject((int)TechnologyDescriptor.UserLayers, TranslationController.tr(tr, this));
			source[1] = new BaseDescriptorObject((int)TechnologyDescriptor.CurrentSelection, TranslationController.tr("IT_CURRENT_SELECTION", this));
			document.CopyTo(source, move);

			form.InitSourceObjects(source);

			// Phase
			PhaseModel phaseModel = new PhaseModel(UILogicController.Document as OccDocument);
			IList<PhaseDescriptorObject> phases = phaseModel.GetPhases(true);

			// Phase list: index 0 is automatic assignment with InvalidID, followed by the document
			// phases in returned order.
			move = 1;
			BaseDescriptorObject[] phaseObjects = new BaseDescriptorObject[phases.Count + move];
			phaseObjects[0] = new BaseDescriptorObject(BaseModel.InvalidID, TranslationController.tr("IT_AUTOMATICALLY_ASSIGNED", this));
			int i = move;
			foreach (PhaseDescriptorObject phase in phases)
			{
				phaseObjects[i++] = phase;
			}
			form.InitPhaseObjects(phaseObjects);
		}

		/// <summary>
		/// Fiducial drilling never offers marking drills. Other groups enable marking, preselect
		/// the standard marking tool when it exists, and set the marking-drill phase technology.
		/// </summary>
		private void setDefaultValues(ToolpathGroup theAlgoType)
		{
			FormDrillToolpath form = this.ParametersPanel[theAlgoType];
			if (form == null)
			{
				return;
			}

			if (theAlgoType == ToolpathGroup.FiducialDrilling)
			{
				form.DoMarkDrills = false;
				form.EnableMarkingDrills = false;
			}
			else
			{
				form.EnableMarkingDrills = true;
				form.DoMarkDrills = true;

				OperationTools operationTools = OperationTools.GetInstance();
				ToolClass markTool = operationTools.StandardToolToClass(StandardTools.MarkingTool, true);
				if (markTool != null)
				{
					form.MarkTool = markTool;
				}
				form.MarkPhaseTechnology = PhaseID.MarkingDrills;
			}

			// read the preferences tolerance
			double tolerance = UILogicController.PreferencesController.GetDoubleValue(null, Preferences.TOOLPATH_GROUP_PROCESSING_TOLERANCE);
			// Tolerance comes from the preferences, and removing existing results is on by
			// default.
			form.Tolerance = tolerance;
			form.IsRemoveExisting = true;
		}

		/// <summary>
		/// A specific ToolClass goes into the base list alone when its diameter info is available,
		/// whatever its type. The automatic entry, recognised by InvalidID, gathers every valid,
		/// acceptable library tool, with DRILL types in the drill list and the rest in the base
		/// list. Any other selection leaves both lists empty.
		/// </summary>
		private void getTools(object theTool, bool theUseStartDrill, out IList<ToolDiameterInfo> theBaseTools, out IList<ToolDiameterInfo> theDrillTools)
		{
			theBaseTools = new List<ToolDiameterInfo>();
			theDrillTools = new List<ToolDiameterInfo>();

			if (theTool is ToolClass)
			{
				// Handle specific tool
				ToolClass toolClass = theTool as ToolClass;
				ToolDiameterInfo toolInfo = getToolDiameterInfo(toolClass);
				if (toolInfo != null)
				{
					theBaseTools.Add(toolInfo);
				}
				return;
			}
			else if (theTool is BaseDescriptorObject && (theTool as BaseDescriptorObject).ID == BaseModel.InvalidID)
			{
				// handle automatic tool selection
				ToolDiameterInfo toolInfo;
				IEnumerable<ToolClass> allTools = OperationTools.LibraryTools;
				foreach (ToolClass tool in allTools)
				{
					if (ToolClass.IsValid(tool) && isAcceptableToolType(tool.Type))
					{
						toolInfo = getToolDiameterInfo(tool);

						if (toolInfo != null)
						{
							if (tool.Type == ToolType.DRILL)
							{
								theDrillTools.Add(toolInfo);
							}
							else
							{
								theBaseTools.Add(toolInfo);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the first DRILL library tool whose diameter check accepts the given tool's
		/// default diameter, or null when no tool matches or the input is null.
		/// </summary>
		private ToolClass getDrillingTool(ToolClass theRoutingTool)
		{
			if (theRoutingTool != null)
			{
				double currDrillDiameter = ((ParameterSet)theRoutingTool.DefaultParameterSet).Diameter;
				// find best suiting tool
				foreach (ToolClass tool in OperationTools.LibraryTools)
				{
					if (ToolType.DRILL == tool.Type)
					{
						if (tool.CheckDiameter(currDrillDiameter))
						{
							return tool;
						}
					}
				}
			}
			return null;
		}
	}
}
