/*
 * Drives drilling and fiducial toolpath generation for a document: it reads each toolpath group's
 * parameter form, builds a DrillingParameter, runs the DrillingAlgo model and shows the resulting
 * toolpaths. A run goes through checkConditions, which validates the form and picks tools, then
 * perform, which may delete the group's earlier objects, calls the algorithm and updates the
 * display. The algorithm id of the latest Drills run is kept, so that AssignDrillTools can later
 * reassign tools to that run's holes and raise creation and modification events. The nested panel
 * collection ties each form to this operation. Attaching a form fills its lists, applies defaults
 * and then loads stored settings, in that order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Profiler;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using BaseDescriptorObject = GALDELIO.Core.Utility.BaseDescriptorObject;

namespace GALDELIO.Pritalio.UI
{
	/// <summary>
	/// UI class of drilling.
	/// </summary>
	internal sealed partial class OperationDrilling : OperationMillingBase, IObjectsModifier
	{
		/// <summary>
		/// Forms per toolpath group; its indexer returns null for a group with no attached form,
		/// which is why most methods here check for null before use.
		/// </summary>
		public OperationDrilling.DrillParametersPanelCollection ParametersPanel;

		// The algorithm object of the last drilling run (drill tools are assigned to its holes).
		private int myDrillAlgoID = BaseModel.InvalidID;

		// Translation keys of the drilling messages (a key is its own text).
		private const string TOOLNOTAVAILABLEERROR = "TOOLNOTAVAILABLEERROR";
		private const string SEPARATELY_ASSIGN_DESC = "SEPARATELY_ASSIGN_DESC";
		private const string TOOLDRILLLAYERSTR = "TOOLDRILLLAYERSTR";

		/// <summary>
		/// Translation keys for the layer prompt shown at the top of the source list, chosen by
		/// toolpath group in refillDataModelObjects.
		/// </summary>
		private static class Messages
		{
			public const string SELFIDUCIALLAYERSTRSHORT = "SELFIDUCIALLAYERSTRSHORT";
			public const string SELDRILLLAYERSTRSHORT = "SELDRILLLAYERSTRSHORT";
		}

		/// <summary>
		/// Passes the drilling operation id to the base, then creates the algorithm model on the
		/// current document. AlgoModel must be set before the panel collection exists, because
		/// attaching a form calls back into methods that use AlgoModel.
		/// </summary>
		public OperationDrilling()
			: base((int)OperationID.ComputeDrillToolpath)
		{
			DrillingAlgo algoModel = new DrillingAlgo(UILogicController.Document as OccDocument);
			this.AlgoModel = algoModel;
			this.ParametersPanel = new OperationDrilling.DrillParametersPanelCollection(this);
		}

		/// <summary>
		/// Older variant of perform: with IsRemoveExisting it deletes the group's objects, plus Cut
		/// objects for UserDrilling, and it fills results and the display only when the algorithm
		/// returns Success. Objects in refreshPreview are erased before the new objects are
		/// displayed.
		/// </summary>
		private AlgoResult perform(ToolpathGroup theAlgoType, DrillingParameter theParameters, out IList<int> theRemovedObjectIDs)
		{
			Profiler profiler;
			ProfilingController.Instance.CreateProfilerByName(string.Concat("Drilling"), out profiler);
			profiler.StartMeasurement();

			AlgoResult algoResult = AlgoResult.AlgorithmFailure;
			int drillingOpID = BaseModel.InvalidID;
			IList<int> refreshPreview = null;
			IList<int> refreshObeject = null;
			theRemovedObjectIDs = null;

			try
			{
				if (theParameters.IsRemoveExisting)
				{
					List<int> objectsOfGroup = this.getObjectsOfGroup(theAlgoType);
					if (theAlgoType == ToolpathGroup.UserDrilling)
					{
						objectsOfGroup.AddRange(this.getObjectsOfGroup(ToolpathGroup.Cut));
					}
					theRemovedObjectIDs = objectsOfGroup;
					// A failed deletion stops the run with an empty error message, so the
					// algorithm never runs over leftover objects.
					if (!this.deleteObjectsOfGroup(theRemovedObjectIDs))
					{
						base.myErrorMessage = string.Empty;
						return AlgoResult.AlgorithmFailure;
					}
				}

				algoResult = this.drillingAlgo().PerformDrilling(ref drillingOpID, theParameters, out refreshObeject, out refreshPreview);
				this.myErrorMessage = this.drillingAlgo().ErrorMessage;
			}
			catch (Exception ex)
			{
				algoResult = AlgoResult.InternalError;
				UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_ERROR, TranslationController.tr("MSG_ALGO_EXCEPTION", this), ex);
			}

			// Progress is reset on every path that reaches here, including after an exception, so
			// the progress bar never stays active.
			UILogicController.Progressable.Reset();

			base.myResultToolpaths.Clear();
			if (algoResult == AlgoResult.Success)
			{
				base.myResultToolpaths.AddRange(this.AlgoModel.GetToolpaths(drillingOpID));
				if (refreshPreview != null && refreshPreview.Count > 0)
				{
					UILogicController.DisplayController.EraseObjects(refreshPreview);
				}
				base.displayNewObjects(drillingOpID, profiler, refreshObeject);
			}

			return algoResult;
		}

		/// <summary>
		/// Scans the tool library in order and returns the first DRILL tool whose CheckDiameter
		/// accepts the diameter of the given tool's default parameter set. It returns null for a
		/// null input or when no tool matches.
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
		#region IObjectsModifier Member

		/// <summary>
		/// Raised when objects are modified.
		/// </summary>
		public event EventHandler<ObjectModifiedEventArgs> ObjectsModified;
		#endregion

		#region OperationDrilling Methods
		/// <summary>
		/// Get the reference of model class for drilling.
		/// </summary>
		private DrillingAlgo drillingAlgo()
		{
			// Uses an "as" cast, so this yields null if AlgoModel is not a DrillingAlgo; callers
			// dereference the result directly.
			DrillingAlgo res = AlgoModel as DrillingAlgo;
			return res;
		}

		/// <summary>
		/// Run drilling algorithm.
		/// </summary>
		public AlgoResult RunDrilling(ToolpathGroup theAlgoType, out IList<Int32> theRemovedObjectIDs)
		{
			// Overload driven by the attached form of the group. It clears earlier messages and
			// results, validates the form and runs the algorithm.
			DrillingParameter drillingParameters = null;
			Int32 res_algo_ID = -1;
			AlgoResult algos_result;

			myErrorMessage = String.Empty;
			myWarningMessage = String.Empty;
			myResultToolpaths.Clear();
			AlgoModel.ClearResults();
			theRemovedObjectIDs = null;

			//check if Input and tools are set correct
			algos_result = checkConditions(theAlgoType, ParametersPanel[theAlgoType], out drillingParameters);
			if (algos_result != AlgoResult.OK)
				return algos_result;

			// The form is flagged as running only for the duration of perform, which catches its
			// own exceptions, so the flag is always cleared again.
			ParametersPanel[theAlgoType].SetIsRunning(true);
			algos_result = perform(theAlgoType, drillingParameters, out theRemovedObjectIDs, out res_algo_ID);
			ParametersPanel[theAlgoType].SetIsRunning(false);

			// Only Drills runs replace the stored id; a Fiducials run leaves the last drilling run
			// available for tool reassignment.
			if (theAlgoType == ToolpathGroup.Drills)
				myDrillAlgoID = res_algo_ID;

			return algos_result;
		}

		/// <summary>
		/// Perform drilling using drill parameters and not using the user's settings.
		/// </summary>
		/// <param name="theAlgoType">type of toolpath to be created</param>
		/// <param name="theRemovedObjectIDs">all objects which are created by this algo (and only by this algo) but not used any more.The caller has to
		/// delete them if they are being or were displayed.</param>
		/// <param name="theParams">drill parameters</param>
		/// <returns>result of the algorithm</returns>
		public AlgoResult RunDrilling(ToolpathGroup theAlgoType, out IList<Int32> theRemovedObjectIDs, DrillingParameter theParams)
		{	 
			// This overload skips checkConditions and the running flag; like the other overload,
			// it stores the new algorithm id of a drilling run for later tool reassignment.
			myErrorMessage = String.Empty;
			myWarningMessage = String.Empty;
			myResultToolpaths.Clear();
			AlgoModel.ClearResults();
			theRemovedObjectIDs = null;
			Int32 res_algo_ID = -1;
			// The parameters are used as given; no form is read and there is no check that source
			// objects or tools are present.
			AlgoResult algos_result = perform(theAlgoType, theParams, out theRemovedObjectIDs, out res_algo_ID);
			if (theAlgoType == ToolpathGroup.Drills)
				myDrillAlgoID = res_algo_ID;
			return algos_result;
		}

		/// <summary>
		/// Checks if all necessary conditions are fullfilled to perform the algorithm. It fills out a 
		/// drilling parameters structure.
		/// </summary>
		/// <param name="theAlgoType">type of toolpath to be created</param>
		/// <param name="theForm">reference to form object</param>
		/// <param name="theParameters">outputs the drilling parameters according to the given dialog</param>
		/// <returns>Returns OK if all conditions are fullfilled, IllegalAlgorithmParameter otherwise.</returns>
		private AlgoResult checkConditions(ToolpathGroup theAlgoType, FormDrillToolpath theForm, out DrillingParameter theParameters)
		{
			// A fresh parameter object is returned even on failure, so the out value is never
			// null.
			theParameters = new DrillingParameter();
			var doc = UILogicController.Document;

			if (theForm == null || doc == null)
			{
				myErrorMessage = TranslationController.tr("Bug, there is no gui element", this);
				return AlgoResult.UnresolvedParam;
			}

			// Groups other than Drills and Fiducials keep the USER algorithm type and an unknown
			// source layer type.
			Int32 algo_type = DrillingAlgo.USER;
			Int32 source_objects_type = LayerModel.TD_UNKNOWN;
			switch (theAlgoType)
			{
				case ToolpathGroup.Drills:
					algo_type = DrillingAlgo.DRILLS;
					source_objects_type = LayerModel.TD_DRILLING;
					break;
				case ToolpathGroup.Fiducials:
					algo_type = DrillingAlgo.FIDUCIALS;
					source_objects_type = LayerModel.TD_FIDUCIALS;
					break;
			}

			theParameters.AlgoType = algo_type;
			theParameters.PhaseID = theForm.PhaseID;

			// The form's source selection is resolved to object ids, and the base class then
			// filters them against the chosen phase; an empty result stops the run with a warning
			// rather than an error.
			IList<Int32> source_objects = getSourceObjects(doc, theForm.SourceObjectID, source_objects_type);
			base.checkSourceObjects(ref source_objects, theParameters.PhaseID);
			theParameters.SourceObjectIDs = source_objects;

			if (theParameters.SourceObjectIDs == null || theParameters.SourceObjectIDs.Count == 0)
			{
				myWarningMessage = TranslationController.tr("No source objects found for drilling.", this);
				return AlgoResult.UnresolvedParam;
			}

			PreferencesController prefs = UILogicController.PreferencesController;
			// Start drills default to on. A stored boolean under preference key 2014 replaces that
			// default only when the key exists.
			theParameters.UseStartDrill = true;
			if (prefs.IsValueFound((String)null, 2014))
				theParameters.UseStartDrill = prefs.GetBoolValue((String)null, 2014);

			IList<ToolDiameterInfo> baseTools;
			IList<ToolDiameterInfo> drillTools;
			getTools(theForm.Tool, theParameters.UseStartDrill, out baseTools, out drillTools);

			// Validation fails only when both lists are empty; one non-empty list is enough to
			// continue.
			if ((baseTools == null || baseTools.Count == 0) && (drillTools == null || drillTools.Count == 0))
			{
				myErrorMessage = TranslationController.tr("There are not tool selected for drilling.", this);
				return AlgoResult.UnresolvedParam;
			}

			theParameters.BaseTools = baseTools;
			theParameters.DrillingTools = drillTools;

			// -1 means no marking tool and no marking phase, and it is kept unless marking is
			// enabled on the form.
			theParameters.MarkToolID = -1;
			theParameters.MarkPhaseID = -1;

			#region drill markings

			if (theForm.DoMarkDrills)
			{
				// Registers the marking tool and gets its id. A result of -1 aborts validation, so
				// a run with marking enabled never starts without a usable marking tool.
				theParameters.MarkToolID = ToolModel.UpdateTool((ToolClass)theForm.MarkTool, true);
				if (theParameters.MarkToolID == -1)
				{
					myErrorMessage = TranslationController.tr("The tool for drill markings is not available.", this);
					return AlgoResult.UnresolvedParam;
				}
				theParameters.MarkPhaseID = theForm.MarkPhaseID;
			}
			#endregion

			theParameters.Tolerance = theForm.Tolerance;
			theParameters.IsRemoveExisting = theForm.IsRemoveExisting;

			return AlgoResult.OK;
		}

		/// <summary>
		/// Perform drilling using the given parameters.
		/// </summary>
		/// <param name="theRemovedObjectIDs">all objects which are created by this algo (and only by this algo) but not used any more.The caller has to
		/// delete them if they are being or were displayed.</param>
		/// <param name="theNewAlgoID">outputs the internal algorithm id</param>
		/// <returns>result of the algorithm</returns>
		private AlgoResult perform(ToolpathGroup theAlgoType, DrillingParameter theParameters, out IList<Int32> theRemovedObjectIDs, out Int32 theNewAlgoID)
		{
			// Main run path. It deletes old objects if requested, runs the algorithm, then
			// replaces the result list and refreshes the display only on OK.
			AlgoResult algo_res;

			Profiler profiler = null;
			ProfilingController.Instance.CreateProfilerByName("PerformDrilling", out profiler);
			profiler.StartMeasurement();

			algo_res = AlgoResult.NotDone;
			theNewAlgoID = -1;
			IList<Int32> obsoleteObjectIDs = null;
			IList<Int32> result = null;
			theRemovedObjectIDs = null;

			try
			{
				if (theParameters.IsRemoveExisting)
				{
					//get all object ids of that object set (theAlgoType)
					List<Int32> ids = getObjectsOfGroup(theAlgoType);

					//when deleting drillings, delete also the drill markings
					if (theAlgoType == ToolpathGroup.Drills)
						ids.AddRange(getObjectsOfGroup(ToolpathGroup.MarkingDrills));

					// The ids are returned to the caller even though they were just deleted here,
					// so the caller can remove them from any view that still shows them.
					theRemovedObjectIDs = ids;

					// If deletion fails, the method returns without running the algorithm and
					// clears the error message; the ids remain in the out parameter.
					if (!base.deleteObjectsOfGroup(theRemovedObjectIDs))
					{
						myErrorMessage = String.Empty;
						return AlgoResult.AlgorithmFailure;
					}
				}

				// theNewAlgoID is passed by ref and receives the id under which the algorithm
				// stores this run's toolpaths.
				algo_res = drillingAlgo().PerformDrilling(ref theNewAlgoID, theParameters, out result, out obsoleteObjectIDs);
				myErrorMessage = drillingAlgo().ErrorMessage;
				myWarningMessage = drillingAlgo().WarningMessage;
			}
			catch (Exception exception)
			{
				algo_res = AlgoResult.InternalError;
				UILogicController.MessageController.AddMessage(MSG_TYPE.ErrorMessage, TranslationController.tr("Error while performing drilling algorithm.", this), exception);
			}

			UILogicController.Progressable.Reset();
			myResultToolpaths.Clear();

			// NotDone, failures and InternalError all return before the display is touched, so the
			// result list stays empty on failure.
			if (algo_res != AlgoResult.OK)
				return algo_res;

			myResultToolpaths.AddRange(((GALDELIO.Core.OCC.Common.AlgoModel)AlgoModel).GetToolpaths(theNewAlgoID));

			// Objects the algorithm reports as obsolete are erased before the new objects are
			// displayed.
			if (obsoleteObjectIDs != null && obsoleteObjectIDs.Count > 0)
				UILogicController.DisplayController.EraseObjects(obsoleteObjectIDs);

			base.displayNewObjects(theNewAlgoID, profiler, result);
			return algo_res;
		}

		/// <summary>
		/// Assign drill tools to previously calculated drill holes.
		/// </summary>
		/// <param name="theMapOfToolForCircleObjs">new drill tool with the holes it is assigned to</param>
		public AlgoResult AssignDrillTools(IDictionary<ToolClass, IList<Int32>> theMapOfToolForCircleObjs)
		{
			// Stays NotDone when there is no stored drilling run, when the map is null, or when
			// every entry is skipped. In those cases no event is raised.
			AlgoResult algoRes = AlgoResult.NotDone;
			if (myDrillAlgoID == -1 || theMapOfToolForCircleObjs == null)
				return algoRes;

			PreferencesController prefs = UILogicController.PreferencesController;
			// Same start-drill preference rule as in checkConditions: the default is true, and key
			// 2014 overrides it when stored.
			bool useStartDrill = true;
			if(prefs.IsValueFound((String)null, 2014))
				useStartDrill = prefs.GetBoolValue((String)null, 2014);

			IList<Int32> addedToolpaths = new List<Int32>();
			IList<Int32> modifiedToolpaths = new List<Int32>();
			foreach (var entry in theMapOfToolForCircleObjs)
			{
				// Tools with no holes assigned are skipped and do not change the result.
				if ( entry.Value == null || entry.Value.Count <= 0 )
					continue;

				ToolClass assignTool = entry.Key;
				ToolClass startDrillTool = null;

				IList<Int32> ids = entry.Value;
				IList<Int32> addedToolFromOneCalc = null;
				IList<Int32> modifiedToolFormOneCalc = null;

				// A start drill is looked up only for drill tools or side drills, and only when
				// start drills are enabled.
				if((assignTool.Type == Core.Client.IContracts.Enumerations.Type.ToolType.DrillingDrilltool ||
                    assignTool.Type == Core.Client.IContracts.Enumerations.Type.ToolType.DrillingSidedrill) &&  useStartDrill)
				{
					// When no start drill matches, the user chooses: Cancel skips this tool's
					// holes, while OK continues with a null start drill, which becomes id -1 in
					// assignDrillTool.
					startDrillTool = getDrillingTool(assignTool);
					if (startDrillTool == null)
					{
						var warningTitle = TranslationController.tr("Warning", this);
						var warningMessage = TranslationController.tr(TOOLNOTAVAILABLEERROR, this);
						var res = CProMessageBox.ShowDialogOn((Control)UILogicController.MainFrame,
							warningMessage, warningTitle, TranslationController.tr("Cancel", this),
							TranslationController.tr("Ok", this), MessageBoxIcon.Warning);
						if (res == DialogResult.Cancel)
							continue;
					}
				}

				algoRes = assignDrillTool(assignTool, startDrillTool, ids, out addedToolFromOneCalc, out modifiedToolFormOneCalc);

				// The first failing tool stops the loop, and no events are raised for tools that
				// were already processed.
				if (algoRes != AlgoResult.OK)
					break;

				// A modified id is recorded once and only if it was not already reported as added.
				// Example: after tool A adds toolpath 7, tool B reporting 7 as modified leaves it
				// only in the added list.
				if (modifiedToolFormOneCalc != null && modifiedToolFormOneCalc.Count > 0)
				{
					foreach (Int32 id in modifiedToolFormOneCalc)
					{
						if (!addedToolpaths.Contains(id) && !modifiedToolpaths.Contains(id))
							modifiedToolpaths.Add(id);
					}
				}

				if (addedToolFromOneCalc != null && addedToolFromOneCalc.Count > 0)
				{
					foreach (Int32 id in addedToolFromOneCalc)
						addedToolpaths.Add(id);
				}
			}

			// Listeners are notified only after all entries succeed: new toolpaths through the
			// base creation event, and changed ones through ObjectsModified for the 2D view.
			if (algoRes == AlgoResult.OK)
			{
				if(addedToolpaths != null && addedToolpaths.Count > 0)
					base.raiseNewObjectsCreated(addedToolpaths);
				if (ObjectsModified != null && modifiedToolpaths != null && modifiedToolpaths.Count > 0)
					ObjectsModified(this, new ObjectModifiedEventArgs(ViewType.View2D, modifiedToolpaths));
			}
			return algoRes;
		}

		/// <summary>
		/// Assigns new drill tool and start drill tool to a number of already calculated drill toolpaths.
		/// </summary>
		/// <param name="theAssignTool">new drill tool</param>
		/// <param name="theStartDrillTool">new start drill tool</param>
		/// <param name="theCircleObjectIDs">the toolpaths selected to which the tool should be assigned</param>
		/// <param name="theAddedToolpaths">outputs added toolpaths id</param>
		/// <param name="theModifiedToolpaths">outputs modified toolpaths (which loose same toolpoints to the other tool) id</param>
		/// <returns>OK if all goes well, failure message otherwise.</returns>
		private AlgoResult assignDrillTool(ToolClass theAssignTool, ToolClass theStartDrillTool, IList<Int32> theCircleObjectIDs,
			out IList<Int32> theAddedToolpaths, out IList<Int32> theModifiedToolpaths)
		{
            // Clears the messages and result list for each tool, so after AssignDrillTools these
            // reflect the last tool processed.
            myErrorMessage = String.Empty;
            myWarningMessage = String.Empty;
            myResultToolpaths.Clear();
			AlgoResult algoRes = AlgoResult.NotDone;
			theAddedToolpaths = null;
			theModifiedToolpaths = null;
			if (myDrillAlgoID == -1)
				return algoRes;
			// Tools are registered with the tool model to get the ids the algorithm expects; -1
			// stands for no start drill.
			Int32 assignToolID = ToolModel.UpdateTool(theAssignTool, true);
			Int32 startDrillToolID = -1;
			if (theStartDrillTool != null)
				startDrillToolID = ToolModel.UpdateTool(theStartDrillTool, true);

			try
			{
				algoRes = drillingAlgo().AssignDrillTool(myDrillAlgoID, theCircleObjectIDs, assignToolID, startDrillToolID, out theAddedToolpaths, out theModifiedToolpaths);
			}
			catch (Exception exception)
			{
				algoRes = AlgoResult.InternalError;
				UILogicController.MessageController.AddMessage(MSG_TYPE.ErrorMessage, TranslationController.tr("Error while assigning drill tool.", this), exception);
			}
            if (algoRes == AlgoResult.OK)
            {
                // On success the results are the complete toolpath set of the stored drilling run,
                // not only the changed toolpaths.
                myResultToolpaths.AddRange(((GALDELIO.Core.OCC.Common.AlgoModel)AlgoModel).GetToolpaths(myDrillAlgoID));
            }	
				
			return algoRes;
        }

		/// <summary>
		/// Creates a report for the algorithm.
		/// </summary>
		/// <returns>Report messages.</returns>
		public override IList<FormReport.Message> GenerateReport(AlgoResult theResult, ToolpathGroup theAlgoType, String theGroupName)
		{
			// Base report messages come first, followed by one message per missing hole diameter
			// and then one combined message each for free-drill and part-object findings.
			List<FormReport.Message> res = new List<FormReport.Message>();

			var oreMsg =  base.GenerateReport(theResult, theAlgoType, theGroupName);
			if (oreMsg != null && oreMsg.Count > 0)
				res.AddRange(oreMsg);

			var missCircleTools = drillingAlgo().GetMissingCircleToolInfo();
			if (missCircleTools != null && missCircleTools.Count > 0)
			{
				foreach (var info in missCircleTools)
				{
					List<Int32> objects = new List<Int32>();
					StringBuilder strBuilder = new StringBuilder();
					string diameter = NumberProvider.DoubleToString(info.Diameter, MeasureType.Distance);
					// The line is indented and then split on line breaks below, so each line of
					// the report entry becomes its own array element.
					strBuilder.AppendLine(FormReport.Message.Indent + TranslationController.format("No tool for holes with diameter '{0}' found. Number of holes: '{1}'", this, diameter, info.NumberOfObjects));
					objects.AddRange(info.Objects);

					var msg = TranslationController.format("{0}", this, strBuilder);
					List<String> messages = new List<string>();
					messages.AddRange(msg.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));

					var desc = TranslationController.format("For an automatic assignment of the appropriate drill tools to the drill holes of diameter \"{0}\", \n calculate now the drilling.", this, diameter);
					messages.Add(desc);

					// Each missing diameter gets its own selector. Index 0 is the "assign
					// separately" entry and is preselected; the available drilling tools follow,
					// and the hole object ids are attached to the message.
					ComboBox ctrlBox = createToolComboBox();
					ctrlBox.Items.Add(TranslationController.tr(SEPARATELY_ASSIGN_DESC, this));
					ctrlBox.SelectedIndex = 0;
					foreach (var tool in getAvailableTools())
					{
						ctrlBox.Items.Add(tool);
					}
					res.Add(new FormReport.Message(MSG_TYPE.CustomMsg, theGroupName, messages.ToArray(), ctrlBox, objects));
				}
			}

			// All layers without free drill positions are gathered into one builder, so this adds
			// a single report message no matter how many layers are affected.
			var missFreeDrill = drillingAlgo().GetMissingFreeToolInfo();
			if (missFreeDrill != null && missFreeDrill.Count > 0)
			{
				var strBuilder = new StringBuilder();
				foreach (var info in missFreeDrill)
				{
					strBuilder.AppendLine(FormReport.Message.Indent + TranslationController.format("No free drill poistions at layer '{0}'. Number of objects: '{1}'", this, info.Layer, info.Objects.Count));
				}
				string msg = TranslationController.format("{0}No tool assigned for these drill objects because some of them are pinhole drilling objects.", this, strBuilder);
				string[] msgs = msg.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
				res.Add(new FormReport.Message(MSG_TYPE.CustomMsg, theGroupName, msgs));
			}

			// Same aggregation for part objects: one message lists the count for each layer.
			var missParts = drillingAlgo().GetPartObjectsInfo();
			if (missParts != null && missParts.Count > 0)
			{
				var strBuilder = new StringBuilder();
				foreach (var info in missParts)
				{
					strBuilder.AppendLine(FormReport.Message.Indent + TranslationController.format("Pinhole objects at layer '{0}': '{1}'", this, info.Layer, info.Objects.Count));
				}

				string msg = TranslationController.format("{0}So it's important to finalize the panel afterwards using the appropriate machine parameters.", this, strBuilder);
				string[] msgs = msg.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
				res.Add(new FormReport.Message(MSG_TYPE.CustomMsg, theGroupName, msgs));
			}
			return res;
		}

		/// <summary>
		/// Checks whether a tool type is acceptable for drilling.
		/// </summary>
		/// <param name="theType">the tool type</param>
		/// <returns>True, if tool type is acceptable for drilling, false otherwise.</returns>
		public static Boolean IsAcceptableToolType(Core.Client.IContracts.Enumerations.Type.ToolType theType)
		{
			// Accepts seven drilling tool types. The four types accepted for marking tools are a
			// subset of these.
			if (Core.Client.IContracts.Enumerations.Type.ToolType.DrillingDrillmarking == theType)
				return true;
			if (Core.Client.IContracts.Enumerations.Type.ToolType.DrillingStart == theType)
				return true;
			if (Core.Client.IContracts.Enumerations.Type.ToolType.DrillingFinish == theType)
				return true;
			if (Core.Client.IContracts.Enumerations.Type.ToolType.DrillingIdentification == theType)
				return true;
			if (Core.Client.IContracts.Enumerations.Type.ToolType.DrillingDrilltool == theType)
				return true;
			if (Core.Client.IContracts.Enumerations.Type.ToolType.DrillingSidedrill == theType)
				return true;
			return Core.Client.IContracts.Enumerations.Type.ToolType.DrillingTwoholetool == theType;
		}

		/// <summary>
		/// Checks whether a tool type is acceptable for drill markings.
		/// </summary>
		/// <param name="theType">the tool type</param>
		/// <returns>True, if tool type is acceptable for drill markings, false otherwise.</returns>
		public static Boolean IsAcceptableMarkingToolType(Core.Client.IContracts.Enumerations.Type.ToolType theType)
		{
			// Only the marking, start, finish and identification types qualify, so drill tools,
			// side drills and two-hole tools cannot be chosen as marking tools.
			if (Core.Client.IContracts.Enumerations.Type.ToolType.DrillingDrillmarking == theType)
				return true;
            if (Core.Client.IContracts.Enumerations.Type.ToolType.DrillingStart == theType)
				return true;	
		    if (Core.Client.IContracts.Enumerations.Type.ToolType.DrillingFinish == theType)
				return true;
		    return Core.Client.IContracts.Enumerations.Type.ToolType.DrillingIdentification == theType;
		}

		/// <summary>
		/// Refill the tool data model with new instances.
		/// </summary>
		public void UpdateTools(ToolpathGroup theAlgoType, bool theInit)
		{
			// Refreshes a form's tool lists for the selected material. With theInit set, it only
			// initialises the form and does not replace the available-tool maps.
			var parameters = ParametersPanel[theAlgoType];
			if (parameters == null)
				return;

			var libTools = OperationTools.LibraryTools.Count() > 0;

			Dictionary<ToolClass, bool> mapTools = new Dictionary<ToolClass, bool>();
			Dictionary<ToolClass, bool> mapMarkTools = new Dictionary<ToolClass, bool>();
			List<object> object_geo = new List<object>();

			// The descriptor with id -1 goes first in the tool list; getTools treats a selected -1
			// descriptor as a request to pick tools automatically. With an empty library the maps
			// stay empty and no descriptor is added.
			if (libTools)
			{
				object_geo.Add(new BaseDescriptorObject(-1, TranslationController.tr("There are no tools defined.", this)));
				mapTools = OperationPritalioTools.GetMapToolsToCurrentMaterial(getAvailableTools(), SelectedMaterial);
				mapMarkTools = OperationPritalioTools.GetMapToolsToCurrentMaterial(getAvailableMarkTools(), SelectedMaterial);
			}

			if (theInit)
			{
				parameters.InitToolsObjects(mapTools, mapMarkTools, object_geo.ToArray());
				return;
			}

			// Outside initialisation the tool list is the descriptor followed by the mapped
			// drilling tools, while the marking list holds only tools.
			object_geo.AddRange(mapTools.Keys.ToArray());
			parameters.SetAvailableTools(mapTools);
			parameters.SetAvailableMarkTools(mapMarkTools);
			parameters.UpdateToolsObjects(object_geo.ToArray(), mapMarkTools.Keys.ToArray());
		}

		/// <summary>
		/// Gets the available tools for drilling.
		/// </summary>
		private IList<ToolClass> getAvailableTools()
		{
			// Library tools that fail ToolClass.IsValid are skipped before the type check.
			IList<ToolClass> availableTools = new List<ToolClass>();
			
			foreach (var libTool in OperationTools.LibraryTools)
			{
				if (!ToolClass.IsValid(libTool))
					continue;

				if (IsAcceptableToolType(libTool.Type))
					availableTools.Add(libTool);
			}
			return availableTools;
		}

		/// <summary>
		/// Gets the available tools for drill markings.
		/// </summary>
		private IList<ToolClass> getAvailableMarkTools()
		{
			IList<ToolClass> availableTools = new List<ToolClass>();

			foreach (var libTool in OperationTools.LibraryTools)
			{
				if (!ToolClass.IsValid(libTool))
					continue;

				if (IsAcceptableMarkingToolType(libTool.Type))
					availableTools.Add(libTool);
			}
			return availableTools;
		}

		/// <summary>
		/// Fill the drill data model for all source objects of operation depending
		/// of the algorithm type.
		/// </summary>
		/// <param name="theAlgoType">created toolpath group</param>
		private void refillDataModelObjects(ToolpathGroup theAlgoType)
		{
			// Builds the tool, source and phase lists of a newly attached form. It is called from
			// the indexer setter, after the form is stored, so the lookup below finds it.
			var parameters = ParametersPanel[theAlgoType];
			if (parameters == null)
				return;

			UpdateTools(theAlgoType, true);

			var layers = OperationUtilities.GetDocumentSortedLayers(true);

			string msgLayer = "Select layer";
			switch (theAlgoType)
			{
				case ToolpathGroup.Fiducials:
					msgLayer = Messages.SELFIDUCIALLAYERSTRSHORT;
					break;

				case ToolpathGroup.Drills:
					msgLayer = Messages.SELDRILLLAYERSTRSHORT;
					break;
			}

			// Two fixed entries precede the layers. Example: with 3 sorted layers the array has 5
			// slots, the descriptors sit at indexes 0 and 1, and the layers are copied to indexes
			// 2 to 4.
			int iSources = 2;
			var objects_src = new BaseDescriptorObject[layers.Count + iSources];
			objects_src[0] = new BaseDescriptorObject(-5, TranslationController.tr(msgLayer, this));
			objects_src[1] = new BaseDescriptorObject(-4, TranslationController.tr(TOOLDRILLLAYERSTR, this));
			layers.CopyTo(objects_src, iSources);
			parameters.InitSourceObjects(objects_src);

			var phaseModel = new PhaseModel(UILogicController.Document as OccDocument);
			var phases = phaseModel.GetPhases(true);

			// Index 0 holds a "Select phase" entry with id -1, and the document's phases follow in
			// the order GetPhases returns them.
			int iPhases = 1;
			var objects_phase = new BaseDescriptorObject[phases.Count + iPhases];
			objects_phase[0] = new BaseDescriptorObject(-1, TranslationController.tr("Select phase", this));
			int index = iPhases;
			foreach (var phase in phases)
			{
				objects_phase[index++] = new BaseDescriptorObject(phase.ID, phase.Name);
			}
			parameters.InitPhaseObjects(objects_phase);
		}

		/// <summary>
		/// Saves the settings of the form of an algorithm type.
		/// </summary>
		/// <param name="theSettings">settings to write</param>
		/// <param name="theAlgoType">algorithm type of the form</param>
		/// <returns>True, if a setting was saved, false otherwise.</returns>
		public bool saveSettings(SettingsDialog theSettings, ToolpathGroup theAlgoType)
		{
			// Writes the form's values under fixed setting keys for the group. The result is true
			// if any value write reports success; the marker key 2035 is written but not counted.
			var form = ParametersPanel[theAlgoType];
			bool res = false;

			if (form == null)
				return false;

			if (theAlgoType == ToolpathGroup.Fiducials)
			{
				theSettings.SaveSetting(2035, true);
				res |= theSettings.SaveSetting(2070, form.IsRemoveExisting);
				res |= theSettings.SaveSetting(2071, form.Tolerance);
				res |= theSettings.SaveSetting(2072, form.PhaseID);
				try
				{
					// If the selected tool is not a ToolClass, for example the automatic-selection
					// descriptor, the "as" cast yields null and the property access throws. The
					// catch then stores an empty class id instead.
					String val = (form.Tool as ToolClass).ClassID;
					res |= theSettings.SaveSetting(2073, val);
				}
				catch
				{
					res |= theSettings.SaveSetting(2073, String.Empty);
				}
				res |= theSettings.SaveSetting(2074, form.SourceObjectID);
			}
			else if (theAlgoType == ToolpathGroup.Drills)
			{
				theSettings.SaveSetting(2035, true);
				res |= theSettings.SaveSetting(2078, form.IsRemoveExisting);
				res |= theSettings.SaveSetting(2079, form.Tolerance);
				res |= theSettings.SaveSetting(2080, form.PhaseID);
				try
				{
					String val = (form.Tool as ToolClass).ClassID;
					res |= theSettings.SaveSetting(2081, val);
				}
				catch
				{
					res |= theSettings.SaveSetting(2081, String.Empty);
				}
				res |= theSettings.SaveSetting(2082, form.SourceObjectID);
				res |= theSettings.SaveSetting(2075, form.DoMarkDrills);
				res |= theSettings.SaveSetting(2076, form.MarkPhaseID);
				try
				{
					String val = (form.MarkTool as ToolClass).ClassID;
					res |= theSettings.SaveSetting(2077, val);
				}
				catch
				{
					res |= theSettings.SaveSetting(2077, String.Empty);
				}
			}
			return res;
		}

		/// <summary>
		/// Loads settings into a form.
		/// </summary>
		/// <param name="theSettings">settings to load</param>
		/// <param name="theAlgoType">algorithm type of the form</param>
		/// <returns>True, if the settings were found, false otherwise.</returns>
		public bool loadSettings(SettingsDialog theSettings, ToolpathGroup theAlgoType)
		{
			// Key 2035 acts as a marker written by saveSettings; without it nothing is loaded and
			// the defaults stay on the form.
			var form = ParametersPanel[theAlgoType];

			if (!theSettings.IsValueFound(2035))
				return false;

			if (form == null)
				return false;

			var availTools = OperationTools.LibraryTools;

			if (theAlgoType == ToolpathGroup.Fiducials)
			{
				form.IsRemoveExisting = theSettings.LoadSettingBool(2070);
				form.Tolerance = theSettings.LoadSettingDouble(2071);
				form.PhaseID = theSettings.LoadSetting(2072);

				String val = theSettings.LoadSettingString(2073);
				if (val != String.Empty && availTools.Count() > 0)
				{
					// The loop does not stop at a match, so when several valid library tools share
					// the class id, the last one becomes the selected tool. An empty id leaves the
					// current tool unchanged.
					foreach (var tool in availTools)
					{
						if (ToolClass.IsValid(tool) && tool.ClassID == val)
							form.Tool = tool;
					}
				}
				form.SourceObjectID = theSettings.LoadSetting(2074);
			}
			else if (theAlgoType == ToolpathGroup.Drills)
			{
				form.DoMarkDrills = theSettings.LoadSettingBool(2075);
				form.MarkPhaseID = theSettings.LoadSetting(2076);

				String val = theSettings.LoadSettingString(2077);
				// Unlike the main tool, an empty stored marking class id is still compared against
				// the library, so it selects a tool only if a valid tool has an empty class id.
				if (availTools.Count() > 0)
				{
					foreach (var tool in availTools)
					{
						if (ToolClass.IsValid(tool) && tool.ClassID == val)
							form.MarkTool = tool;
					}
				}

				form.IsRemoveExisting = theSettings.LoadSettingBool(2078);
				form.Tolerance = theSettings.LoadSettingDouble(2079);
				form.PhaseID = theSettings.LoadSetting(2080);

				val = theSettings.LoadSettingString(2081);
				if (val != String.Empty && availTools.Count() > 0)
				{
					foreach (var tool in availTools)
					{
						if (ToolClass.IsValid(tool) && tool.ClassID == val)
							form.Tool = tool;
					}
				}
				form.SourceObjectID = theSettings.LoadSetting(2082);
			}

			return true;
		}

		/// <summary>
		/// Set default values in operation wizard controls.
		/// </summary>
		/// <param name="theAlgoType">Current algorithm type.</param>
		private void setDefaultValues(ToolpathGroup theAlgoType)
		{
			// Called before loadSettings in the indexer setter, so these values remain only where
			// no stored settings exist.
			var form = ParametersPanel[theAlgoType];
			if (form == null)
				return;

			// Fiducial runs never create drill markings, so the marking option is turned off and
			// locked.
			if (theAlgoType == ToolpathGroup.Fiducials)
			{
				form.DoMarkDrills = false;
				form.EnableMarkingDrills = false;
			}
			else
			{
				form.EnableMarkingDrills = true;
				form.DoMarkDrills = true;

				ToolClass markTool = OperationTools.GetInstance().StandardToolToClass(StandardTools.UNKNOWN, true);
				if (markTool != null)
					form.MarkTool = markTool;

				PhaseModel phaseModel = new PhaseModel(((BaseModel)AlgoModel).Document);
				// The first phase returned for technology 56 becomes the marking phase; if the
				// list is empty or null, the form's marking phase is left unchanged.
				IList<Int32> phases = phaseModel.GetPhasesByTech(56);

				//Set first phase
				if (phases != null && phases.Count > 0)
					form.MarkPhaseID = phases[0];
			}

			// The tolerance default comes from preference key 59, and removing existing objects is
			// switched on for both groups.
			double holeRadius = UILogicController.PreferencesController.GetDoubleValue((String)null, 59);
			form.Tolerance = holeRadius;
			form.IsRemoveExisting = true;
		}

		/// <summary>
		/// Gets drilling and start drilling tools. 
		/// </summary>
		/// <param name="theTool">selected tool or descriptor object of the tool selection</param>
		/// <param name="theUseStartDrill">whether start drills are used</param>
		/// <param name="theBaseTools">all drill tools</param>
		/// <param name="theDrillTools">all start drilling tools</param>
		private void getTools(Object theTool, Boolean theUseStartDrill, 
			out IList<ToolDiameterInfo> theBaseTools, out IList<ToolDiameterInfo> theDrillTools)
		{
			// Both lists are created empty first, so callers get non-null lists even when no tools
			// are found.
			theBaseTools = new List<ToolDiameterInfo>();
			theDrillTools = new List<ToolDiameterInfo>();

			ToolDiameterInfo toolDiaInfo = null;

			// An explicitly chosen tool is used alone as a base tool, and the automatic selection
			// below is skipped.
			if (theTool is ToolClass)
			{
				ToolClass objTool = theTool as ToolClass;
				toolDiaInfo = getToolDiameterInfo(objTool);
				if (toolDiaInfo != null)
					theBaseTools.Add(toolDiaInfo);
				return;
			}

			// Anything other than the -1 descriptor returns here with both lists empty, which
			// makes checkConditions report that no tool is selected.
			if (!(theTool is BaseDescriptorObject) || (theTool as BaseDescriptorObject).ID != -1)
				return;

			var lstToolsFromDoc = OperationPritalioTools.ApplicableTools(SelectedMaterial);
			// The material's default contour router type decides which tool of each standard pair
			// is kept. With a side-drill router, spiral drills are kept and their universal
			// partners are left out; otherwise the universal drills are kept.
			var toolType = getDefaultContourRouterTool(SelectedMaterial);

			// initialize pair assignment
			IDictionary<StandardTools, StandardTools> mapAssignment = new Dictionary<StandardTools, StandardTools>();
			if (toolType == Core.Client.IContracts.Enumerations.Type.ToolType.DrillingSidedrill)
			{
				mapAssignment.Add(StandardTools.SpiralDrillLarge, StandardTools.UniversalDrillLarge);
				mapAssignment.Add(StandardTools.SpiralDrillSmall, StandardTools.UniversalDrillSmall);
			}
			else
			{
				mapAssignment.Add(StandardTools.UniversalDrillLarge, StandardTools.SpiralDrillLarge);
				mapAssignment.Add(StandardTools.UniversalDrillSmall, StandardTools.SpiralDrillSmall);
			}

			List<ToolClass> lstDrillTools = new List<ToolClass>();
			// A partner tool is excluded only when both tools of the pair resolve and are
			// applicable to the material. Example: with a side-drill router, if SpiralDrillLarge
			// and UniversalDrillLarge both apply, UniversalDrillLarge is dropped from the
			// candidates.
			foreach (var pair in mapAssignment)
			{
				ToolClass baseToolPair = findToolByClassID(StandardToolIDs.ToolToClassID(pair.Key));
				if (!lstToolsFromDoc.Contains(baseToolPair))
					continue;

				ToolClass startToolPair = findToolByClassID(StandardToolIDs.ToolToClassID(pair.Value));
				if (startToolPair == null)
					continue;

				if (!lstToolsFromDoc.Contains(startToolPair))
					continue;

				lstDrillTools.Add(startToolPair);
			}

			// The remaining valid, acceptable tools with diameter data are split: two-hole tools
			// go to the start-drill list and every other type goes to the base list.
			foreach (var tool in lstToolsFromDoc)
			{
				if (!ToolClass.IsValid(tool))
					continue;

				if (!IsAcceptableToolType(tool.Type))
					continue;

				if (lstDrillTools.Contains(tool))
					continue;

				toolDiaInfo = getToolDiameterInfo(tool);
				if (toolDiaInfo == null)
					continue;

				if (tool.Type != Core.Client.IContracts.Enumerations.Type.ToolType.DrillingTwoholetool)
					theBaseTools.Add(toolDiaInfo);
				else
					theDrillTools.Add(toolDiaInfo);
			}
		}

		/// <summary>
		/// Set the current tools without reference to operation tool dialog.
		/// </summary>
		/// <param name="theGroup">ToolpathGroup</param>
		private void setInitTools(ToolpathGroup theGroup)
		{
			// Replaces only the available-tool maps of an attached form and leaves its selection
			// lists as they are.
			var form = ParametersPanel[theGroup];
			if (form != null)
			{
				form.SetAvailableTools(OperationPritalioTools.GetMapToolsToCurrentMaterial(getAvailableTools(), SelectedMaterial));
				form.SetAvailableMarkTools(OperationPritalioTools.GetMapToolsToCurrentMaterial(getAvailableMarkTools(), SelectedMaterial));
			}
		}

		/// <summary>
		/// Called if material has changed.
		/// </summary>
		protected override void onMaterialChanged()
		{
			// The base class may report a material change before the panel collection exists;
			// without this check the refresh would dereference null.
			if (ParametersPanel == null)
			{
				return;
			}
			setInitTools(ToolpathGroup.Drills);
			setInitTools(ToolpathGroup.Fiducials);
		}

		#region Helper
		private ComboBox createToolComboBox()
		{
			// Builds the per-diameter tool selector used in the report: a styled, non-editable
			// drop-down list with owner-drawn items.
			var ctrlBox = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox();

			ctrlBox.BackColor = Color.White;
			ctrlBox.DrawMode = DrawMode.OwnerDrawVariable;
			ctrlBox.DropDownStyle = ComboBoxStyle.DropDownList;
			ctrlBox.Font = new Font("Arial", 9);
			ctrlBox.ForeColor = Color.Black;
			ctrlBox.FormattingEnabled = true;
			ctrlBox.Size = new Size(200, 24);
			ctrlBox.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.OfficeBlue2007;
			return ctrlBox;
		}
		#endregion
		#endregion

		#region Drill Parameters Panel Collection

		/// <summary>
		/// Contains the drilling parameters panels for all toolpath groups.
		/// </summary>
		public partial class DrillParametersPanelCollection
		{
			/// <summary>
			/// Back reference used by the indexer setter to fill, default and load each newly
			/// attached form.
			/// </summary>
			private OperationDrilling myOperation;

			private Dictionary<ToolpathGroup, FormDrillToolpath> myForms;
			/// <summary>
			/// Replaced by a new instance each time a form is attached, before that form's settings
			/// are loaded.
			/// </summary>
			private SettingsDialog mySettings;
			#region Constructor 
			internal DrillParametersPanelCollection(OperationDrilling theOperation)
			{
				myOperation = theOperation;
				myForms = new Dictionary<ToolpathGroup, FormDrillToolpath>();
			}
			#endregion

			#region Public Methods 
			/// <summary>
			/// Form for drilling parameters dependend on toolpath group.
			/// </summary>
			public FormDrillToolpath this[ToolpathGroup theIndex]
			{
				get
				{
					FormDrillToolpath retValue = null;
					if (myForms.ContainsKey(theIndex))
					{
						retValue = myForms[theIndex];
					}
					return retValue;
				}
				set
				{
					// The order matters. The form is stored first because each following call
					// looks it up through the getter. Defaults are then applied so that loaded
					// settings can override them.
					myForms[theIndex] = value;
					myOperation.refillDataModelObjects(theIndex);
					myOperation.setDefaultValues(theIndex);

					mySettings = new SettingsDialog();
					myOperation.loadSettings(mySettings, theIndex);
				}
			}
			#endregion
		}
		#endregion
	}
}
