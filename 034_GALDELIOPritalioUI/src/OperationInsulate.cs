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
using BaseDescriptorObject = GALDELIO.Core.Utility.BaseDescriptorObject;

namespace GALDELIO.Pritalio.UI
{
	internal sealed partial class OperationInsulate : OperationMillingBase
	{
    
    /// <summary>
    /// The insulation parameters panel.
    /// </summary>
    private FormInsulateBase myParametersPanel;

    
    
    /// <summary>
    /// Constructs the class.
    /// </summary>
    public OperationInsulate()
            : base(1001)
    {
      // The algorithm takes the document as an OccDocument. If the document is not one, it
      // receives null.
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
      bool isCorrectResult = true;
      theEmptyRuboutLayers = string.Empty;

      // In Full mode every rubout layer must reference objects, and each empty layer is named in
      // the result. In the other modes the first non-empty layer ends the loop with true, even if
      // empty layers were found before it. Those names stay in the output, but the caller only
      // shows them when the result is false. An empty list returns true.
      foreach (int rubout in theRuboutLayers)
      {
        // A layer counts as empty when it references no objects or returns null.
        IList<int> referencedObjects = LayerModel.GetReferencedObjects(rubout);

        if (referencedObjects == null || referencedObjects.Count == 0)
        {
          isCorrectResult = false;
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
        private void selectTools(bool isRfApplication, OperationTechDialog.InsulateMode theMode)
        {
            List<StandardTools> lSearchTools = new List<StandardTools>();

            StandardTools lPrimaryTool = getPrimaryTool(isRfApplication);

            if (isRfApplication)
            {
                lSearchTools.Add(lPrimaryTool);
                lSearchTools.Add(StandardTools.RfCutter);

                // With standard material in Normal mode (or mode value 0), RF use offers only the
                // primary tool and the RF cutter. Every other combination also adds the mills and
                // thickeners.
                if (!((theMode == 0 || theMode == OperationTechDialog.InsulateMode.Normal)
                    && this.MaterialType == StandardMaterials.Standard))
                {
                    lSearchTools.Add(StandardTools.RfMill);
                    lSearchTools.Add(StandardTools.SmallMill);
                    lSearchTools.Add(StandardTools.StandardMill);
                    lSearchTools.Add(StandardTools.Thickener1);
                    lSearchTools.Add(StandardTools.Thickener2);
                }
            }
            else
            {
                switch (theMode)
                {
                    case OperationTechDialog.InsulateMode.Thin:
                    case OperationTechDialog.InsulateMode.Normal:
                        lSearchTools.Add(lPrimaryTool);

                        if (checkMicCutter())
                        {
                            lSearchTools.Add(StandardTools.MicroCutter);
                        }

                        break;
                    case OperationTechDialog.InsulateMode.Precise:
                    case OperationTechDialog.InsulateMode.Full:
                        lSearchTools.Add(lPrimaryTool);

                        if (checkMicCutter())
                        {
                            lSearchTools.Add(StandardTools.MicroCutter);
                        }

                        lSearchTools.Add(StandardTools.SmallMill);
                        lSearchTools.Add(StandardTools.StandardMill);
                        lSearchTools.Add(StandardTools.Thickener1);
                        lSearchTools.Add(StandardTools.Thickener2);
                        break;
                    default:
                        // An unknown mode leaves the panel's tools unchanged.
                        return;
                }
            }

            // The tool lists are built before this check, but nothing is applied while no
            // parameters panel exists.
            if (this.myParametersPanel == null)
            {
                return;
            }

            OperationTools operationTools = new OperationPritalioTools();
            ToolClass lPrimaryClass = operationTools.StandardToolToClass(lPrimaryTool, true);

            IList<ToolClass> lToolsTranslated = operationTools.StandardToolsToClasses(
                        lSearchTools, true);
            IList<ToolClass> lToolsNormal = OperationPritalioTools.ApplicableTools(this.MaterialType);

            // Only tools that are both in the search list and applicable to the material are
            // offered.
            HashSet<ToolClass> lTools = new HashSet<ToolClass>(lToolsTranslated);
            lTools.IntersectWith(lToolsNormal);

            // Outside RF use, if the preferred primary tool is not allowed for the material, the
            // first remaining tool becomes primary. HashSet order is not defined, so which tool
            // that is may vary. With an empty set the unavailable tool stays primary.
            if ((!IsRfApplication) && ((lTools.Contains(lPrimaryClass)) == false))
            {
                foreach (ToolClass t in lTools)
                {
                    lPrimaryClass = t;
                    break;
                }
            }

            ((FormInsulateBase)this.myParametersPanel).PrimaryTool = lPrimaryClass;
            ((FormInsulateBase)this.myParametersPanel).SelectedTools = new List<ToolClass>(lTools);
        }

        private void onPrimaryToolChanged(object sender, ObjectEventArgs theArgs)
        {
            if (theArgs == null)
            {
                return;
            }

            ToolClass lTool = theArgs.Value as ToolClass;

            if (lTool == null)
            {
                return;
            }

            FormInsulateBase lPanel = (FormInsulateBase)this.myParametersPanel;
            // The primary width always follows the diameter of the newly chosen tool.
            lPanel.PrimaryWidth = lTool.Diameter;

            // A standard mill uses no overlap, and the pad clearance is fixed at two channels
            // instead of being derived from the width.
            if (lTool.Type.IsStandardMill())
            {
                lPanel.PadsChannels = 2;
                return;
            }

            this.setPadsChannels();
        }

        private void onPadsWidthChanged(object sender, System.EventArgs theArgs)
        {
            this.setPadsChannels();
        }

        private void onPadsChannelsChanged(object sender, System.EventArgs theArgs)
        {
            FormInsulateBase lPanel = (FormInsulateBase)this.myParametersPanel;

            if (lPanel.PrimaryTool == null)
            {
                return;
            }

            // To avoid this becoming recursive.
            lPanel.PadsWidthChanged -= (this.onPadsWidthChanged);

            ToolClass lTool = (lPanel.PrimaryTool as ToolClass);
            double lToolMinOverlap = this.getToolOverlap(lTool);

            // Inverse of the channel count: width = overlap*D + (1 - overlap)*channels*D. Example:
            // D = 0.2, overlap 0.15, 3 channels gives (0.15 + 0.85*3)*0.2 = 0.54.
            lPanel.PadsWidth = (lToolMinOverlap + (1 - lToolMinOverlap) * lPanel.PadsChannels) * lTool.Diameter;

            lPanel.PadsWidthChanged += (this.onPadsWidthChanged);            
        }

        protected override void onMaterialChanged()
        {
            if (myParametersPanel != null)
            {
                ((FormInsulateBase)this.myParametersPanel).SetAvailableTools(OperationPritalioTools.GetMapToolsToCurrentMaterial(getAvailableTools(), this.MaterialType));

                // Select the correct primary tool.
                this.selectTools(this.IsRfApplication, ((FormInsulateBase)this.myParametersPanel).InsulationMode);
            }
        }
        private bool checkMicCutter()
        {
            // The micro cutter is not offered for ceramic or high-frequency material.
            if (this.MaterialType == StandardMaterials.Ceramic
                || this.MaterialType == StandardMaterials.HighFrequency)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Silver always gets the standard mill. Under RF use, ceramic and high-frequency material
        /// get it too, and other materials get the RF engraving cutter. Everything else uses the
        /// engraving cutter.
        /// </summary>
        private StandardTools getPrimaryTool(bool isRfApplication)
        {
            StandardTools primaryTool = StandardTools.EngravingCutter;

            if (isRfApplication == true)
            {
                if (this.MaterialType == StandardMaterials.Silver
                    || this.MaterialType == StandardMaterials.Ceramic
                    || this.MaterialType == StandardMaterials.HighFrequency)
                {
                    primaryTool = StandardTools.StandardMill;
                }
                else
                {
                    primaryTool = StandardTools.RfEngravingCutter;
                }
            }
            else if (this.MaterialType == StandardMaterials.Silver)
            {
                primaryTool = StandardTools.StandardMill;
            }

            return primaryTool;
        }

        private void setPadsChannels()
        {
            FormInsulateBase lPanel = (FormInsulateBase)this.myParametersPanel;

            if (lPanel.PrimaryTool == null)
            {
                return;
            }

            // To avoid this becoming recursive.
            lPanel.PadsChannelsChanged -= (this.onPadsChannelsChanged);

            ToolClass lTool = (lPanel.PrimaryTool as ToolClass);
            double lDiameter = lTool.Diameter;
            double lToolMinOverlap = getToolOverlap(lTool);

            // Number of passes needed to cover PadsWidth when each pass after the first adds (1 -
            // overlap) of the diameter. Example: width 0.54, D 0.2, overlap 0.15 gives (0.54 -
            // 0.03)/0.17 = 3. With overlap 1 or diameter 0 the divisor is zero.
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
            // Overlap is a fraction of the diameter: 0.15 by default, 0.25 for the listed drill
            // types, and 0 for standard mills.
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
        private void refillDataModelObjects() {
            IList<BaseDescriptorObject> aDataModelObjektLayers;
            BaseDescriptorObject[] aParameterDataModelObjects;
            BaseDescriptorObject[] aMultiViewDataModelObjects;
            int aShift;

            UpdateTools(true); // Rebuild datagrids
            aDataModelObjektLayers = GALDELIO.CPro2DBase.UI.OperationUtilities.GetDocumentSortedLayers(true);

            // Layers
            aShift = 2;
            // The two fixed contour descriptors take indices 0 and 1, so document layers start at
            // index aShift; the array is sized layer count plus aShift.
            aParameterDataModelObjects = new BaseDescriptorObject[aDataModelObjektLayers.Count + aShift];

            // Set well know Descriptors
            aParameterDataModelObjects[0] = new BaseDescriptorObject(-5, StringTables.StrBottomOuterContour);
            aParameterDataModelObjects[1] = new BaseDescriptorObject(-4, StringTables.StrTopOuterContour);

            // upper layers after the two descriptors
            GALDELIO.CPro2DBase.UI.OperationUtilities.AddStandardObjectDescriptors(aDataModelObjektLayers, aParameterDataModelObjects, aShift);

            if (myParametersPanel != null) {
                ((FormPadDescriptorBasedObjects)myParametersPanel).DescriptorGridRefresh(aParameterDataModelObjects);
            }

            // MultiView
            aShift = 3;
            // The multi view list has three fixed entries, so its layers start at index 3.
            aMultiViewDataModelObjects = new BaseDescriptorObject[aDataModelObjektLayers.Count + aShift];

            aMultiViewDataModelObjects[0] = new BaseDescriptorObject(-1, StringTables.StrAllVisibleLayers); // etc object
            aMultiViewDataModelObjects[1] = new BaseDescriptorObject(-5, StringTables.StrMultiViewBottomLayers);
            aMultiViewDataModelObjects[2] = new BaseDescriptorObject(-4, StringTables.StrMultiViewTopLayers);

            // upper layers after the three descriptors
            GALDELIO.CPro2DBase.UI.OperationUtilities.AddStandardObjectDescriptors(aDataModelObjektLayers, aMultiViewDataModelObjects, aShift);

            if (myParametersPanel != null) {
                ((FormPadDescriptorBasedObjects)myParametersPanel).SetDataGridMultiView(aMultiViewDataModelObjects);
            }
        }

        /// <summary>
        /// Sets tab state -5 only when the selected source is a mechanical layer with no objects
        /// and at least one rubout layer references objects.
        /// </summary>
        private void checkOutlineRubout() {
            int sMechanicalLayerID;
            IList<int> aRuboutLayer = null;
            List<int> aRubbedOutObjectIDs;
            IList<int> aCheckObjects;

            if (myParametersPanel == null) {
                return;
            }

            sMechanicalLayerID = myParametersPanel.GetSelectedDataSource();
            if (((LayerModel)myDataModel).GetLayerDescriptor(sMechanicalLayerID) != LayerModel.TD_MECHANICAL) {
                return;
            }

            aCheckObjects = ((LayerModel)myDataModel).GetReferencedObjects(sMechanicalLayerID);
            // A mechanical layer that already has objects leaves the tab state unchanged.
            if (aCheckObjects != null && aCheckObjects.Count != 0) {
                return;
            }

            aRubbedOutObjectIDs = new List<int>();
            aRuboutLayer = base.getLayersWithDescriptor((IDocument)myDataModel, LayerModel.TD_RUBOUT);

            #region Search referenced objects of the different rubout layers
            if (aRuboutLayer != null && aRuboutLayer.Count > 0) {
                foreach (int aRuboutLayerID in aRuboutLayer) {
                    aRubbedOutObjectIDs.AddRange(((LayerModel)myDataModel).GetReferencedObjects(aRuboutLayerID));
                }
            }
            #endregion

            if (aRubbedOutObjectIDs.Count <= 0) {
                return;
            }
            myParametersPanel.SetTabState(-5);
        }

        /// <summary>
        /// The event Id is cast to an insulate mode; a null argument is ignored.
        /// </summary>
        private void onInsulateModeChanged(object theSender, IdEventArgs theArgs) {
            if (theArgs != null) {
                setDefaultValues((OperationTechDialog.InsulateMode)theArgs.Id);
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
				return AlgoResult.UnresolvedParam;
			}

			if (Document == null)
			{
				// should never reach here
				myErrorMessage = Strings.sMessageOP_BoardNotFound;
				return AlgoResult.UnresolvedParam;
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
				return AlgoResult.UnresolvedParam;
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
						return AlgoResult.UnresolvedParam;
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
				return AlgoResult.UnresolvedParam;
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
					return AlgoResult.UnresolvedParam;
				}
			}

			// Any value other than -1 already returned with NoPrimaryTool above, so with the code
			// as shown this check cannot trigger.
			if (theParameters.PrimaryToolID == -1)
			{
				myErrorMessage = Strings.sMessageOP_NoIsolationTool;
				return AlgoResult.UnresolvedParam;
			}

			// The isolation width must be at least the primary tool's width; a narrower setting is
			// rejected rather than silently widened.
			if (theParameters.InsulationWidth < Tools.GetWidth(theParameters.PrimaryToolID))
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
			ProfilingController.Instance.CreateProfilerByName("Insulate", out profiler);
			profiler.StartMeasurement();

			AlgoResult result = AlgoResult.AlgorithmFailure;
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
