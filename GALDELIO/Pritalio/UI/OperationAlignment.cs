/*
 * Lets the user choose alignment settings and a list of fiducial source objects, stores them as
 * preference values, and turns the stored sources back into fiducial positions for a phase. The
 * constructor builds a FormAlignment view and wires its events. startOperation then either shows
 * the view or writes default settings for the object IDs handed in through SetParameter and
 * commits at once. The view's OK button and the manual centering buttons save the form values
 * through saveAlignmentParameters, the only writer of the colon-separated ID string that
 * getRegisteredFiducialSources parses. GetFiducialDescriptions expands those IDs into geometry,
 * converts them into transformed positions, and optionally filters them by step-and-repeat
 * location or reduces them to the farthest pair.
 */
namespace GALDELIO.Pritalio.UI
{
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using GALDELIO.CAAManager.Client;
	using GALDELIO.Core.IContracts;
	using GALDELIO.Core.OCC.Common;
	using GALDELIO.Core.UI;
	using GALDELIO.Core.UI.Common;
	using GALDELIO.Core.Utility;
	using GALDELIO.Machines.Pritalio.Alignment;
	using GALDELIO.Pritalio.OCC.Algo;
	using EventArgs = GALDELIO.Core.Utility.EventArgs;

	/// <summary>
	/// Start-up values arrive through SetParameter and are read back by startOperation from
	/// myParameters.GetLastParameter.
	/// </summary>
	internal class OperationAlignment: OperationTransaction, IParameterizable
	{
		#region private constants
		/// <summary>
		/// Sentinel ID that getSourceFiducialContainers puts first in the container list; when the
		/// form reports it as the chosen entry, the live selection is used instead of one object
		/// ID.
		/// </summary>
		private const Int32 Selection = -1001;
		#endregion

		#region Fields (5)

		private LayerModel						myLayerModel;
		private FilterObjectType				myFilter;
		private OperationParametersContainer	myParameters;
		/// <summary>
		/// Set from a Boolean start parameter or through the property; while true, IsValid lets
		/// camera operations run alongside, and updateParametersInForm passes it on to the form.
		/// </summary>
		private	Boolean							myIsManualCenteringMode;
		/// <summary>
		/// Set to Cancel on the parameter path of startOperation and in onViewCancel, and to OK,
		/// Retry or Abort by the manual centering buttons; callers read it through
		/// ManualCenteringResult after the commit.
		/// </summary>
		private DialogResult					myManualCenteringResult;

		#endregion Fields

		#region Properties (2)

		public Boolean IsManualCenteringMode
		{
			get
			{
				return myIsManualCenteringMode;
			}
			set
			{
				myIsManualCenteringMode = value;
			}
		}
		public DialogResult ManualCenteringResult
		{
			get
			{
				return this.myManualCenteringResult;
			}
		}

		#endregion Properties

		#region Constructors (1)

		public OperationAlignment()
			:base(1062)
		{
			this.IsManualCenteringMode = false;
			
			// The form raises a container-change event and a manual-centering event; both are
			// routed to this operation's handlers.
			FormAlignment form = new FormAlignment();
			form.FiducialLayerChanged += this.onFiducialContainerObjectChanged;
			form.ManualCenteringOperationCalled += this.onManualCenteringOperationCalled;
			this.OperationView = form;

			// The cast yields null when no OccDocument is loaded; OnDocumentSet later hands the
			// current document to both the layer model and the filter.
			OccDocument document = UILogicController.Document as OccDocument;
			myLayerModel = new LayerModel(document);
			// Limits selection to facets, geometry sets and geometry; stopOperation removes it
			// from the selection controller again.
			myFilter = new FilterObjectType(ObjectType.GALDELIO_FACET, ObjectType.GALDELIO_GEOM_SET, ObjectType.GALDELIO_GEOM, (IDocument)document);
			myParameters = new OperationParametersContainer();
			UILogicController.Instance.DocumentSet += OnDocumentSet;
		}

		#endregion Constructors

		#region Methods (24)

		/// <summary>
		/// In manual centering mode any camera operation may run next to this one, so the camera
		/// can be moved while the centering buttons stay available; otherwise the base rule
		/// decides.
		/// </summary>
		public override Boolean IsValid(Int32 theOtherOperationID)
		{
			if (this.IsManualCenteringMode && OperationCamera.IsCameraOperation(theOtherOperationID))
			{
				return true;
			}
			return base.IsValid(theOtherOperationID);
		}
		/// <summary>
		/// Loads the stored values into the form when every setting except the object list exists,
		/// and falls back to the defaults otherwise.
		/// </summary>
		private void updateParametersInForm()
		{
			FormAlignment form = this.OperationView as FormAlignment;
			AlignmentParameters parameters = new AlignmentParameters();
			// Passing false ignores a missing AlignmentObjects entry, so the stored values can be
			// shown before any fiducial source was saved; getRegisteredFiducialSources then
			// returns an empty list.
			if (isAlignmentSet(false))
			{
				PreferencesController controller = UILogicController.PreferencesController;
				parameters.SearchAreaLength_mm = controller.GetDoubleValue(null, (Int32)Parameter.AlignmentSearchAreaLength_mm);
				parameters.MinFiducialQuality_percent = controller.GetDoubleValue(null, (Int32)Parameter.AlignmentMinFiducialQuality_percent);
				parameters.DistanceForDirectAcceptance_mm = controller.GetDoubleValue(null, (Int32)Parameter.AlignmentDistanceForDirectAcceptance_mm);
				parameters.ShowFiducialTime_s = controller.GetDoubleValue(null, (Int32)Parameter.AlignmentShowFiducialTime_s);
				parameters.MaxCenteringTries = controller.GetIntegerValue(null, (Int32)Parameter.AlignmentMaxCenteringTries);
				parameters.ManualCentering = controller.GetBoolValue(null, (Int32)Parameter.AlignmentManualCentering);
				parameters.AskForAcceptance = controller.GetBoolValue(null, (Int32)Parameter.AlignmentAskForAcceptance);
				parameters.StepAndRepeatFiducials = controller.GetBoolValue(null, (Int32)Parameter.AlignmentStepAndRepeatFiducials);
				parameters.DiameterTolerance_mm = controller.GetDoubleValue(null, (Int32)Parameter.AlignmentDiameterTolerance_mm);
				IList<Int32> fiducialSources = getRegisteredFiducialSources();
				
				Object[] fiducialObjects = getDescriptorObjects(fiducialSources);
				// An empty array becomes null, so the form gets the same value as in the branch
				// where nothing is stored.
				if (fiducialObjects != null && fiducialObjects.Length == 0)
				{
					fiducialObjects = null;
				}
				form.SetFiducialObjects(fiducialObjects);
			}
			else
			{
				initDefaultValues(parameters);
				form.SetFiducialObjects(null);
			}
			form.Parameters = parameters;
			form.IsManualCenteringMode = this.myIsManualCenteringMode;
		}
	
		/// <summary>
		/// Shared defaults for the parameter path of startOperation and initDefaultAlignment; the
		/// 0.3 tolerance matches the value isAlignmentSet writes when that entry is missing.
		/// </summary>
		private static void initDefaultValues(AlignmentParameters aParameters)
		{
			aParameters.SearchAreaLength_mm = 10.0;
			aParameters.MinFiducialQuality_percent = 90.0;
			aParameters.DistanceForDirectAcceptance_mm = 0.1;
			aParameters.ShowFiducialTime_s = 0;
			aParameters.MaxCenteringTries = 3;
			aParameters.ManualCentering = true;
			aParameters.AskForAcceptance = false;
			aParameters.StepAndRepeatFiducials = true;
			aParameters.DiameterTolerance_mm = 0.3;
		}
  		/// <summary>
  		/// Parses the string written by saveAlignmentParameters: "12:34:" splits into "12" and "34"
  		/// because empty entries are dropped, giving [12, 34]. Parts that do not parse are skipped,
  		/// duplicates are kept, and a missing or empty entry gives an empty list.
  		/// </summary>
  		private static IList<Int32> getRegisteredFiducialSources()
		{
			List<Int32> sources = new List<Int32>();
			PreferencesController prefs = UILogicController.PreferencesController;
			if (prefs.IsValueFound(null, (Int32)Parameter.AlignmentObjects))
			{
				String sourceString = prefs.GetStringValue(null, (Int32)Parameter.AlignmentObjects);
				if (!String.IsNullOrEmpty(sourceString))
				{
					String[] idStrings = sourceString.Split(new Char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
					foreach(String actualIdString in idStrings)
					{
						Int32 actualId = BaseModel.InvalidID;
						if (Int32.TryParse(actualIdString, out actualId))
						{
							sources.Add(actualId);
						}
					}
				}
			}
			return sources;
		}
		/// <summary>
		/// Returns null unless every setting, including the object list, is stored. With
		/// step-and-repeat off or fewer than two fiducials, every description is returned
		/// unchanged; otherwise each fiducial gets a quadrant label and only those that
		/// AlignFiducial accepts for the phase are kept.
		/// </summary>
		public IList<FiducialDescription> GetFiducialDescriptions(PhaseDescriptorObject thePhase, Boolean theIsMirroredPhase)
		{
			if (!IsAlignmentSet())
			{
				return null;
			}
			Boolean hasMultiProjectObjects;
			List<ExtendedFiducialDescription> extendedOriginalFiducials = getOriginalFiducialLocations(theIsMirroredPhase, out hasMultiProjectObjects);
			List<FiducialDescription> outList = new List<FiducialDescription>();
			PreferencesController prefs = UILogicController.PreferencesController;
			Boolean doStepAndRepeat = prefs.GetBoolValue(null, (Int32)Parameter.AlignmentStepAndRepeatFiducials);
			if (!doStepAndRepeat || extendedOriginalFiducials.Count < 2)
			{
				foreach(ExtendedFiducialDescription extendedDescription in extendedOriginalFiducials)
				{
					outList.Add(extendedDescription.FidDescription);
				}
			}
			else
			{
				orderFiducials(extendedOriginalFiducials);
				foreach(ExtendedFiducialDescription actualDescription in extendedOriginalFiducials)
				{
					Boolean locationPossible = UILogicController.InstanceRP.ProcessDatas.PlacementConverter.AlignFiducial(actualDescription, theIsMirroredPhase);
					if (locationPossible && actualDescription != null && actualDescription.FidDescription != null)
					{
						outList.Add(actualDescription.FidDescription);
					}				
				}
			}
			// Runs on both branches, so fiducials drawn from several toolpath groups are always
			// reduced to two.
			doMultiProjectCorrection(hasMultiProjectObjects, ref outList);
			return outList;
		}

		/// <summary>
		/// Acts only when the sources span more than one toolpath group and more than two fiducials
		/// remain, and keeps the pair with the largest distance. For (0,0), (10,0) and (3,4) the
		/// distances are 10, 5 and about 8.06, so the first two are kept. The strict comparison
		/// keeps the first pair found on a tie. If no pair has a positive distance, p1 stays null
		/// and the list is left as it was.
		/// </summary>
		private static void doMultiProjectCorrection(Boolean isFromDifferentProjects, ref List<FiducialDescription> anOutList)
		{
			if (isFromDifferentProjects && anOutList.Count > 2)
			{
				FiducialDescription p1 = null;
				FiducialDescription p2 = null;
				Double maxDist = 0;
				Double actualDist = 0;
				for (Int32 i = 0; i < anOutList.Count - 1; i++)
				{
					for (Int32 j = i + 1; j < anOutList.Count; j++)
					{
						if (anOutList[i] != null && anOutList[i].Position_mm != null && anOutList[j] != null && anOutList[j].Position_mm != null)
						{
							actualDist = anOutList[i].Position_mm.DistanceTo(anOutList[j].Position_mm);
							if (actualDist > maxDist)
							{
								maxDist = actualDist;
								p1 = anOutList[i];
								p2 = anOutList[j];
							}
						}
					}					
				}
				if (p1 != null && p2 != null)
				{
					anOutList.Clear();
					anOutList.Add(p1);
					anOutList.Add(p2);
				}
			}
		}

		/// <summary>
		/// Labels each fiducial by its quadrant around the centre of the bounding box of all
		/// positions. For x in 0..100 and y in 0..50 the centre is (50,25): (10,5) becomes
		/// UPPER_LEFT, and (50,25) becomes LOWER_RIGHT because points on a centre line fall to the
		/// right and lower side. Every entry must have a FidDescription with a Position_mm.
		/// </summary>
		private void orderFiducials(List<ExtendedFiducialDescription> theFiducials)
		{
			if (theFiducials != null && theFiducials.Count > 0)
			{
				Double minX = Double.MaxValue;
				Double minY = Double.MaxValue;
				Double maxX = Double.MinValue;
				Double maxY = Double.MinValue;
				foreach(ExtendedFiducialDescription desc in theFiducials)
				{
					minX = Math.Min(minX, desc.FidDescription.Position_mm.X);
					minY = Math.Min(minY, desc.FidDescription.Position_mm.Y);
					maxX = Math.Max(maxX, desc.FidDescription.Position_mm.X);
					maxY = Math.Max(maxY, desc.FidDescription.Position_mm.Y);
				}
				Double xCenter = (minX + maxX) * 0.5;
				Double yCenter = (minY + maxY) * 0.5;
				foreach(ExtendedFiducialDescription desc in theFiducials)
				{
					// A smaller Y is mapped to an UPPER label, so the labels follow a Y axis that
					// grows downward.
					if (desc.FidDescription.Position_mm.X < xCenter)
					{
						if (desc.FidDescription.Position_mm.Y < yCenter)
						{
							desc.Location = StepAndRepeatLocation.UPPER_LEFT;
						}
						else
						{
							desc.Location = StepAndRepeatLocation.LOWER_LEFT;
						}
					}
					else
					{
						if (desc.FidDescription.Position_mm.Y < yCenter)
						{
							desc.Location = StepAndRepeatLocation.UPPER_RIGHT;
						}
						else
						{
							desc.Location = StepAndRepeatLocation.LOWER_RIGHT;
						}
					}
				}
			}
		}
		/// <summary>
		/// Expands stored source IDs by object type: geometry and facets are kept as they are, a
		/// toolpath is replaced by the objects it references, and a geometry set contributes its
		/// toolpath IDs, which are not expanded further. Other types add nothing. Duplicates are
		/// not removed.
		/// </summary>
		private static IList<Int32> getToolpathOrGeomFiducials(IDocument theDocument, IEnumerable<Int32> theObjectIDs, out Boolean isFromDifferentProjects)
		{
			PhaseModel phases = UILogicController.InstanceRP.ProcessDatas.PhaseModel;
			// Built from the phase model's document rather than myLayerModel, so the method stays
			// static and can run without an open form.
			LayerModel layerModel = new LayerModel(phases.Document);
			
			isFromDifferentProjects = false;
			
			List<Int32> allFiducials = new List<Int32>();
			if (theObjectIDs != null)
			{
				ObjectType type;
				foreach(Int32 actualId in theObjectIDs)
				{
					type = theDocument.GetObjectType(actualId);
					if (ObjectType.GALDELIO_GEOM == type || ObjectType.GALDELIO_FACET == type)
					{
						//Geometry oder Facette
						allFiducials.Add(actualId);
					}
					else if (ObjectType.GALDELIO_TOOLPATH == type)
					{
						allFiducials.AddRange(layerModel.GetReferencedObjects(actualId));	
					}
					else if (ObjectType.GALDELIO_GEOM_SET == type)
					{
						IList<Int32> allToolpaths = phases.GetToolpaths(actualId);
						allFiducials.AddRange(allToolpaths);

						HashSet<Int32> groupIDs = new HashSet<Int32>();
						foreach(Int32 actualToolpath in allToolpaths)
						{
							groupIDs.Add(UILogicController.InstanceRP.ProcessDatas.ToolpathModel.GetGroup(actualToolpath));
						}
						// Overwritten for each geometry set, so the flag reflects only the last
						// set processed.
						isFromDifferentProjects = groupIDs.Count > 1;
					}
				}	
			}
			return allFiducials;
		}

		/// <summary>
		/// One source object may yield several descriptions, and objects whose transformation fails
		/// yield none.
		/// </summary>
		private List<ExtendedFiducialDescription> getOriginalFiducialLocations(Boolean theIsMirroredPhase, out Boolean isFromDifferentProjects)
		{
			PlacementModel placement = UILogicController.InstanceRP.ProcessDatas.PlacementConverter;
			IEnumerable<Int32> selectedObjects = getRegisteredFiducialSources();
			IEnumerable<Int32> fiducialObjects = getToolpathOrGeomFiducials(placement.Document, selectedObjects, out isFromDifferentProjects);
			List<ExtendedFiducialDescription> allInfos = new List<ExtendedFiducialDescription>();
			List<ExtendedFiducialDescription> tempInfos = new List<ExtendedFiducialDescription>();
			foreach(Int32 actualId in fiducialObjects)
			{	
				// The temporary list is reused, so it must be emptied before each call fills it.
				tempInfos.Clear();
				Boolean isSuccess = placement.GetTransformedCenterAndDiameter(actualId, theIsMirroredPhase, tempInfos);
				if (isSuccess)
				{
					allInfos.AddRange(tempInfos);
				}
			}
			return allInfos;
		}
		public static Boolean IsAlignmentSet()
		{
			return isAlignmentSet(true);
		}
		/// <summary>
		/// Stops at the first missing entry and returns false. It also writes 0.3 for a missing
		/// diameter tolerance, so stored settings without that entry still pass the check. When
		/// theIncludeObjects is false, a missing object list is skipped.
		/// </summary>
		private static Boolean isAlignmentSet(Boolean theIncludeObjects)
		{
			Parameter[] paramsToCheck =
				{
					Parameter.AlignmentSearchAreaLength_mm,
					Parameter.AlignmentMinFiducialQuality_percent,
					Parameter.AlignmentDistanceForDirectAcceptance_mm,
					Parameter.AlignmentShowFiducialTime_s,
					Parameter.AlignmentMaxCenteringTries,
					Parameter.AlignmentManualCentering,
					Parameter.AlignmentAskForAcceptance,
					Parameter.AlignmentStepAndRepeatFiducials,
					Parameter.AlignmentObjects,
					Parameter.AlignmentDiameterTolerance_mm
				};
			Boolean fullParam = true;
			PreferencesController controller = UILogicController.PreferencesController;
			foreach(Parameter param in paramsToCheck)
			{
				if (param == Parameter.AlignmentDiameterTolerance_mm && !controller.IsValueFound(null, (Int32)param))
				{
					controller.SetValue(null, (Int32)param, 0.3);
				}
				if (!controller.IsValueFound(null, (Int32)param))
				{
					if (!theIncludeObjects && param == Parameter.AlignmentObjects)
					{
						continue;
					}
					fullParam = false;
					break;
				}
			}
			return fullParam;
		}
		/// <summary>
		/// A null argument detaches both models from any document.
		/// </summary>
		private void OnDocumentSet(Object theSender, EventArgs.DocumentEventArgs theArgs)
		{
			OccDocument newDocument = null;
			if (theArgs != null)
			{
				newDocument = theArgs.Document as OccDocument;
			}
			myLayerModel.Document = newDocument;
			myFilter.Document = newDocument;

			// A newly set document without a complete alignment gets defaults, so
			// GetFiducialDescriptions has data to work from.
			if (newDocument != null && !IsAlignmentSet())
			{
				//Das Dokument neu geladen verwendet
				//Alignment Defaults setzen
				initDefaultAlignment();
			}
		}

		/// <summary>
		/// Uses the first ISOLATION phase from GetPhases(true) as the only fiducial source; without
		/// such a phase nothing is written, and IsAlignmentSet stays false.
		/// </summary>
		private void initDefaultAlignment()
		{
			IList<PhaseDescriptorObject> phases = UILogicController.InstanceRP.ProcessDatas.PhaseModel.GetPhases(true);
			foreach(PhaseDescriptorObject actualPhase in phases)
			{
				if ((Int32)TechModel.Technology.ISOLATION == actualPhase.Technology)
				{
					//Die erste Fräsphase wird verwendet
					//Korrekturparameter als Alignment setzen
					AlignmentParameters alignmentParameters = new AlignmentParameters();
					initDefaultValues(alignmentParameters);

					saveAlignmentParameters(alignmentParameters, new Int32[] { actualPhase.ID });
					return;
				}
			}
		}

		/// <summary>
		/// The Selection sentinel takes the current selection; any other ID is shown as a single
		/// entry.
		/// </summary>
		private void onFiducialContainerObjectChanged(Object theSender, EventArgs.IdEventArgs theArgs)
		{	
			IList<Int32> ids = null;
			if (theArgs.ID == OperationAlignment.Selection)
			{
				ids = UILogicController.SelectionController.Selected();
			}
			else
			{
				ids = new List<Int32>(new Int32[] { theArgs.ID });
			}
			Object[] desciptorObjects = getDescriptorObjects(ids);
			((FormAlignment)base.OperationView).SetFiducialObjects(desciptorObjects);
		}

		/// <summary>
		/// Dispatches on the start parameter: null shows the view, a Boolean sets the centering
		/// mode and shows the view, and an Int32 or a sequence of ints saves the defaults for those
		/// IDs without showing the view. Any other type saves nothing, but the operation still
		/// commits.
		/// </summary>
		protected override void startOperation()
		{	
			Object objParameter = this.myParameters.GetLastParameter();
			if (objParameter == null)
			{
				showOperationView();
				return;
			}
			if (objParameter is Boolean)
			{
				this.myIsManualCenteringMode = (Boolean)objParameter;
				showOperationView();
				return;
			}

			this.myManualCenteringResult = DialogResult.Cancel;
			AlignmentParameters parameters = new AlignmentParameters();
			initDefaultValues(parameters);
			if (objParameter is Int32)
			{
				saveAlignmentParameters(parameters, new Int32[] { (Int32)objParameter });
			}
			else if (objParameter is IEnumerable<int>)
			{
				saveAlignmentParameters(parameters, objParameter as IEnumerable<Int32>);
			}
			this.Commit();
		}

		protected override void stopOperation()
		{
			UILogicController.SelectionController.RemoveFilter(this.myFilter);
		}

		/// <summary>
		/// The fiducial list follows the live selection only while the form shows the Selection
		/// entry.
		/// </summary>
		public override void SelectionChanged()
		{	
			FormAlignment form = base.OperationView as FormAlignment;
			if (OperationAlignment.Selection == form.GetFiducialLayer())
			{
				IList<Int32> ids = UILogicController.SelectionController.Selected();
				Object[] fiducialDescriptions = getDescriptorObjects(ids);				
				form.SetFiducialObjects(fiducialDescriptions);
			}
		}

		/// <summary>
		/// Keeps one entry per ID in input order. IDs whose object has no name get a translated
		/// placeholder, so stale stored IDs stay visible in the form instead of vanishing.
		/// </summary>
		private Object[] getDescriptorObjects(IList<Int32> theObjectIds)
		{
			BaseDescriptorObject[] objs = new BaseDescriptorObject[theObjectIds.Count];
			Int32 i = 0;
			foreach(Int32 actualSource in theObjectIds)
			{
				String name = myLayerModel.Document.GetObjectName(actualSource);
				if (!String.IsNullOrEmpty(name))
				{
					objs[i++] = new BaseDescriptorObject(actualSource, name);
				}
				else
				{
					objs[i++] = new BaseDescriptorObject(actualSource, TranslationController.tr("MSG_DELETED_OBJECT", "OperationAlignment"));
				}
			}
			return objs;
		}

		/// <summary>
		/// The result is set before the base call so callers see Cancel once the view closes.
		/// </summary>
		protected override void onViewCancel(Object theSender, System.EventArgs theArgs)
		{
			this.myManualCenteringResult = DialogResult.Cancel;
			base.onViewCancel(theSender, theArgs);
		}

		protected override void onViewOk(Object theSender, System.EventArgs theArgs)
		{
			FormAlignment alignmentForm = base.OperationView as FormAlignment;
			saveAlignmentParameters(alignmentForm.Parameters, alignmentForm.GetFiducialObjects());
			this.Commit();
		}

		/// <summary>
		/// Writes the nine settings and then the IDs, each followed by a colon: {12, 34} becomes
		/// "12:34:", and an empty sequence becomes an empty string.
		/// </summary>
		private void saveAlignmentParameters(AlignmentParameters theParams, IEnumerable<Int32> theFiducilObjects)
		{
			PreferencesController controller = UILogicController.PreferencesController;
			controller.SetValue(null, (Int32)Parameter.AlignmentSearchAreaLength_mm, theParams.SearchAreaLength_mm);
			controller.SetValue(null, (Int32)Parameter.AlignmentMinFiducialQuality_percent, theParams.MinFiducialQuality_percent);
			controller.SetValue(null, (Int32)Parameter.AlignmentDistanceForDirectAcceptance_mm, theParams.DistanceForDirectAcceptance_mm);
			controller.SetValue(null, (Int32)Parameter.AlignmentShowFiducialTime_s, theParams.ShowFiducialTime_s);
			controller.SetValue(null, (Int32)Parameter.AlignmentMaxCenteringTries, theParams.MaxCenteringTries);
			controller.SetValue(null, (Int32)Parameter.AlignmentManualCentering, theParams.ManualCentering);
			controller.SetValue(null, (Int32)Parameter.AlignmentAskForAcceptance, theParams.AskForAcceptance);
			controller.SetValue(null, (Int32)Parameter.AlignmentStepAndRepeatFiducials, theParams.StepAndRepeatFiducials);
			controller.SetValue(null, (Int32)Parameter.AlignmentDiameterTolerance_mm, theParams.DiameterTolerance_mm);
			
			String idString = String.Empty;
			foreach(Int32 id in theFiducilObjects)
			{
				idString = idString + id.ToString() + ':';
			}
			controller.SetValue(null, (Int32)Parameter.AlignmentObjects, idString);
		}

		/// <summary>
		/// Only these four technologies make a phase selectable as a fiducial source.
		/// </summary>
		private Boolean isPhaseGoodFiducialContainer( Int32 theTechnology)
		{
			switch (theTechnology)
			{
				case (Int32)TechModel.Technology.ISOLATION:
				case (Int32)TechModel.Technology.EPOXY:
				case (Int32)TechModel.Technology.RAKING:
				case (Int32)TechModel.Technology.DRILLING:
					return true;
					
			}
			return false;
		}

		/// <summary>
		/// Builds the container list with the Selection sentinel at index 0, then fiducial layers
		/// with a translated prefix, then qualifying phases. The names of the phase objects
		/// returned by GetPhases are rewritten in place with the translated format.
		/// </summary>
		private Object[] getSourceFiducialContainers()
		{
			IList<BaseDescriptorObject> descObjects = new List<BaseDescriptorObject>();
			IList<Int32> allFiducialLayer = myLayerModel.GetLayersByTech(LayerModel.TD_FIDUCIALS);
			foreach(Int32 fiducialLayer in allFiducialLayer)
			{
				descObjects.Add(new BaseDescriptorObject(fiducialLayer, String.Format(TranslationController.tr("IT_PREFIX_LAYER",this), myLayerModel.Document.GetObjectName(fiducialLayer))));
			}
			PhaseModel phaseModel = UILogicController.InstanceRP.ProcessDatas.PhaseModel;
			IList<PhaseDescriptorObject> allPhases = phaseModel.GetPhases(true);
			foreach(PhaseDescriptorObject actualPhase in allPhases)
			{
				if (isPhaseGoodFiducialContainer(actualPhase.Technology))
				{
					actualPhase.Name = String.Format( TranslationController.tr("IT_PHASE", this), actualPhase.Name);
					descObjects.Add(actualPhase);
				}
			}
			BaseDescriptorObject[] returnValue = new BaseDescriptorObject[descObjects.Count + 1];
			returnValue[0] = new BaseDescriptorObject(OperationAlignment.Selection, TranslationController.tr("IT_SELECTED_OBJECTS", this));
			descObjects.CopyTo(returnValue, 1);
			return returnValue;
		}

		/// <summary>
		/// Maps the form's button IDs to results. Abort commits without saving, accept and retry
		/// save the form values before committing, case 1 keeps the operation open, and unknown IDs
		/// are ignored.
		/// </summary>
		private void onManualCenteringOperationCalled(Object theSender, EventArgs.IdEventArgs theEventArgs)
		{
			String message = String.Empty;
			switch (theEventArgs.ID)
			{
				case 3://abort
					message = TranslationController.tr("MSG_ABORT_SELECTED", this);
					UILogicController.MessageController.AddMessage(MSG_TYPE.INFO, message);
					this.myManualCenteringResult = DialogResult.Abort;
					this.Commit();
					break;
				case 0://accept
					message = TranslationController.tr("MSG_ACCEPT_POSITION", this);
					UILogicController.MessageController.AddMessage(MSG_TYPE.INFO, message);

					this.myManualCenteringResult = DialogResult.OK;
					FormAlignment alignmentForm = base.OperationView as FormAlignment;
					saveAlignmentParameters(alignmentForm.Parameters, alignmentForm.GetFiducialObjects());
				
					this.Commit();
					break;
				case 2://retry
					message = TranslationController.tr("MSG_RETRY", this);
					UILogicController.MessageController.AddMessage(MSG_TYPE.INFO, message);
					this.myManualCenteringResult = DialogResult.Retry;
					// Save changed fiducials
					FormAlignment alignmentForm2 = base.OperationView as FormAlignment;
					saveAlignmentParameters(alignmentForm2.Parameters, alignmentForm2.GetFiducialObjects());
					this.Commit();
					break;
				case 1:
					// find fiducial and show center
					Boolean foundAndCentered;
					UILogicController.InstanceRP.MachineController.Pritalio.Camera.FindFiducialAndCenter(out foundAndCentered);
					break;
			}
		}

		/// <summary>
		/// Collects the value that startOperation reads when the operation starts.
		/// </summary>
		public void SetParameter(Object theParameter)
		{
			this.myParameters.AddParameter(theParameter);
		}

		#endregion Methods
	}
}
