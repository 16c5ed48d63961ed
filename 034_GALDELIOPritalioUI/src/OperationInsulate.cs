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

namespace GALDELIO.Pritalio.UI
{
	internal sealed partial class OperationInsulate : OperationMillingBase
	{
		#region Properties
		public bool IsRfApplication
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return myIsRfApplication; }

			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Changing the RF flag resets the panel's defaults for its current mode; before a
				// panel is attached only the flag is stored.
				myIsRfApplication = value;
				if (myParametersPanel != null)
				{
					setDefaultValues(myParametersPanel.InsulateMode);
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
				// Handlers are detached from the old panel first so a replaced panel no longer
				// drives this operation.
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
					refillDataModelObjects();
					// The mode is forced to Thin after the data model objects are refilled, each
					// time a panel is attached.
					myParametersPanel.InsulateMode = OperationTechDialog.InsulateMode.Thin;
				}
			}
		}
		#endregion Properties

		#region Methods
		[MethodImpl(MethodImplOptions.NoInlining)]
		private InsulationAlgo insulationAlgo()
		{
			return algo as InsulationAlgo;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private AlgoResult checkConditions(FormInsulateBase theForm, out InsulationParameter theParameters)
		{
			theParameters = new InsulationParameter();

			IDocument Document = InputDocuments;
			// The form is checked before the document, but both cases report the same
			// board-not-found message.
			if (theForm == null)
			{
				// should never reach here
				myErrorMessage = Strings.sMessageOP_BoardNotFound;
				return AlgoResult.ParameterError;
			}

			if (Document == null)
			{
				// should never reach here
				myErrorMessage = Strings.sMessageOP_BoardNotFound;
				return AlgoResult.ParameterError;
			}

			IList<int> sourceObjectIDs = getSourceObjects(Document, theForm.SourceLayerID, LayerModel.TD_WIRING);
			checkSourceObjects(ref sourceObjectIDs, -1);
			theParameters.SourceObjectIDs = sourceObjectIDs;

			theParameters.InsulateMode = theForm.InsulateMode;
			theParameters.DoIsolationToolPath = theForm.DoIsolationToolPath;

			theParameters.PrimaryToolID = Tools.IndexOf((ToolClass)theForm.RS232ToolsReference, true);
			if (theParameters.PrimaryToolID == -1)
			{
				myErrorMessage = Strings.sMessageOP_NoPrimaryTool;
				return AlgoResult.ParameterError;
			}

			bool isRS232 = false;
			IList<ToolClass> selectedTools = theForm.SelectedTools;
			if (selectedTools != null)
			{
				// AvailableToolIDs is set only when the form returns a tool list; if SelectedTools
				// is null it keeps whatever InsulationParameter's constructor gave it. One unknown
				// tool rejects the whole selection.
				theParameters.AvailableToolIDs = new List<int>();
				foreach (ToolClass tool in selectedTools)
				{
					int lToolId = Tools.IndexOf(tool, true);
					if (lToolId == -1)
					{
						myErrorMessage = Strings.sMessageOP_INVALID_TOOL;
						return AlgoResult.ParameterError;
					}

					if (ToolClass.IsRS232Tool(tool.ToolType))
					{
						isRS232 = true;
					}
					theParameters.AvailableToolIDs.Add(lToolId);
				}
			}

			// When any selected tool is an RS232 tool, the default isolation tool is also
			// resolved; otherwise RS232ToolID stays -1 for the algorithm.
			if (isRS232)
			{
				OperationTools ot = OperationTools.Instance;
				ToolClass pt = (ToolClass)ot.GetDefaultTool(StandardTools.ISOLATION, true);
				theParameters.RS232ToolID = Tools.IndexOf(pt, true);
			}
			else
			{
				theParameters.RS232ToolID = -1;
			}

			IList<int> ruboutObjectIDs = getSourceObjects(Document, theForm.RuboutSourceLayerID, LayerModel.TD_RUBOUT);
			theParameters.ApproachPosition = theForm.ApproachPosition;
			theParameters.RepetitionExecute = theForm.RepetitionExecute;
			// Clean grid width correction is always requested for insulation, regardless of form
			// settings.
			theParameters.DoCleanGridWidthCorrection = true;
			theParameters.VariableClearance = theForm.VariableClearance;
			theParameters.PadsWidth = theForm.PadsWidth;
			theParameters.PadsChannels = theForm.PadsChannels;
			theParameters.InsulationWidth = theForm.InsulationWidth;
			theParameters.CreateInsulationTracksForRfApplications = myIsRfApplication;
			theParameters.Tolerance = ParameterServer.Instance.GetDouble(null, 1036);
			theParameters.MinimumTrackDistance = ParameterServer.Instance.GetDouble(null, 2008);
			theParameters.OverlapFactor = ParameterServer.Instance.GetDouble(null, 2009);
			theParameters.SmoothContours = theForm.SmoothContours;
			theParameters.MinimumSegmentLength = ParameterServer.Instance.GetDouble(null, 2011);
			theParameters.MinimumArcRadius = ParameterServer.Instance.GetDouble(null, 2012);
			theParameters.MaximumIterations = ParameterServer.Instance.GetInt(null, 2013);
			checkSourceObjects(ref ruboutObjectIDs, -1);
			theParameters.RuboutObjectIDs = ruboutObjectIDs;

			// Source objects are checked only after all other parameters are filled, so the out
			// parameter is fully populated even when this returns a warning.
			if ((theParameters.SourceObjectIDs == null) || (theParameters.SourceObjectIDs.Count == 0))
			{
				myWarningMessage = Strings.tbMessageOP_NoSourceObject;
				return AlgoResult.ParameterError;
			}

			// The value -4 is treated as "no rubout layer chosen"; in that case the rubout layer
			// consistency check is skipped. In Full mode the mode flag passed to checkRuboutLayers
			// is false.
			if (theForm.RuboutSourceLayerID != -4)
			{
				string id;
				if (!checkRuboutLayers(theParameters.SourceObjectIDs, theParameters.RuboutObjectIDs, theForm.InsulateMode != OperationTechDialog.InsulateMode.Full, out id))
				{
					myWarningMessage = Strings.sWarningOP_WrongRuboutLayer + id;
					return AlgoResult.ParameterError;
				}
			}

			// Any value other than -1 already returned with NoPrimaryTool above, so with the code
			// as shown this check cannot trigger.
			if (theParameters.PrimaryToolID == -1)
			{
				myErrorMessage = Strings.sMessageOP_NoIsolationTool;
				return AlgoResult.ParameterError;
			}

			// The isolation width must be at least the primary tool's width; a narrower setting is
			// rejected rather than silently widened.
			if (theParameters.InsulationWidth < Tools.GetWidth(theParameters.PrimaryToolID))
			{
				myErrorMessage = Strings.sMessageOP_ToolTooWide;
				return AlgoResult.ParameterError;
			}
			return AlgoResult.OK;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private AlgoResult perform(InsulationParameter theParameters, out IList<int> theRemovedObjectIDs)
		{
			Profiler profiler;
			ProfilingController.Instance.CreateProfilerByName("Insulate", out profiler);
			profiler.Start();

			AlgoResult result = AlgoResult.Failed;
			int groupId = -1;
			IList<int> erasedObjectIDs = null;
			theRemovedObjectIDs = null;
			try
			{
				if (theParameters.RemoveExistingToolpaths)
				{
					theRemovedObjectIDs = getObjectsOfGroup(ToolpathGroup.Insulation);
					// If deleting the old insulation toolpaths does not succeed, this is reported
					// as a user cancel with an empty error message.
					if (!deleteObjectsOfGroup(theRemovedObjectIDs))
					{
						myErrorMessage = string.Empty;
						return AlgoResult.UserCanceled;
					}
				}

				ToolpathEvaluationParameter evaluationParameter = null;
				if (theParameters.EvaluateToolpaths)
				{
					evaluationParameter = initToolpathEvaluator();
				}
				theParameters.CopperThickness = CopperThickness;
				// groupId goes in as -1 and is set by the algorithm to the group that holds the
				// new toolpaths; later steps read results and the group name from it.
				result = insulationAlgo().PerformInsulation(ref groupId, theParameters, evaluationParameter, out erasedObjectIDs);
				// Messages are copied from the algorithm even when the result is not OK, so the
				// caller can report the failure reason.
				myErrorMessage = insulationAlgo().ErrorMessage;
				myWarningMessage = insulationAlgo().WarningMessage;
			}
			catch (Exception ex)
			{
				result = AlgoResult.Exception;
				myErrorMessage = Strings.sMessageOP_InsulationFailed;
				SyreDex.Instance.Log(MSG_TYPE.ERROR, Strings.sLogOP_InsulationException, ex);
			}

			// The view is refreshed and the previous result list cleared on every outcome,
			// including failure and exceptions, so stale toolpaths are never listed.
			ViewManager.Instance.Refresh();
			myResultToolpaths.Clear();
			if (result != AlgoResult.OK)
			{
				return result;
			}

			// Objects reported as erased by the algorithm are removed from the display only after
			// a successful run.
			myResultToolpaths.AddRange(((AlgoModel)algo).GetToolpaths(groupId));
			if ((erasedObjectIDs != null) && (erasedObjectIDs.Count > 0))
			{
				DisplayController.Instance.EraseObjects(erasedObjectIDs);
			}
			showResult(groupId, profiler);

			IList<ObjectsByLayersInfo> zeroWidthObjects = insulationAlgo().GetZeroWidthObjectsInfo();
			if ((zeroWidthObjects != null) && (zeroWidthObjects.Count > 0))
			{
				string groupName = InputDocuments.GetName(groupId);
				List<int> zeroWidthObjectIDs = new List<int>();
				// Zero width objects from all layers are merged into one ID list so a single
				// warning naming the new group is logged.
				foreach (ObjectsByLayersInfo info in zeroWidthObjects)
				{
					zeroWidthObjectIDs.AddRange(info.Objects);
				}
				SyreDex.Instance.Log(MSG_TYPE.WARNING, string.Format(Strings.sWarningOP_ZeroWidthObjects, groupName), zeroWidthObjectIDs);
			}
			return result;
		}
		#endregion Methods
	}
}
