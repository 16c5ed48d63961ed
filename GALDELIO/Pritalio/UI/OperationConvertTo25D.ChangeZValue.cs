/*
 * Converts selected line and polygon objects through ConvertInto25DAlgo onto a chosen milling or
 * drilling layer at a given Z value, and keeps one combined volume object in the document that is
 * rebuilt from every wire object. startOperation checks the selection and fills the view's
 * destination-layer list. onViewApply runs doConvert inside a transaction, optionally deletes the
 * sources, then calls UpdateBReps, which removes the old combined volume and builds a new one
 * through combine25DObjects. The delete and modify handlers route through doUpdateBreps so the
 * combined volume follows later wire changes. All models and filters share one document and are
 * re-pointed together by onDocumentSet, and OperationChangeZValue25D reuses that rebuild path with
 * its own view, filter and apply step.
 */
namespace GALDELIO.Pritalio.UI
{
	#region Using directives

	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Windows.Forms;

	using GALDELIO.Core;
	using GALDELIO.Core.IContracts;
	using GALDELIO.Core.IContracts.EventArgs;
	using GALDELIO.Core.OCC.Common;
	using GALDELIO.Core.UI;
	using GALDELIO.Core.UI.Common;
	using GALDELIO.Pritalio.OCC.Algo;
	using GALDELIO.Core.Utility;
	using GALDELIO.Core.Utility.EventArgs;

	#endregion Using directives

	/// <summary>Operation to convert from 2.5D to volume objects</summary>
	public partial class OperationConvertTo25D : OperationTransaction, IObjectsCreator, IObjectsModifier
	{
		#region (Internal) OperationConvertTo25D Events

		/// <summary>Event that is fired when new Obj25D objects are created</summary>
		public event EventHandler<ObjectCollectionEventArgs> NewObjectsCreated;

		/// <summary>Event that is fired when objects are modified</summary>
		public event EventHandler<ObjectModifiedEventArgs> ObjectsModified;

		#endregion (Internal) Events

		/// <summary>
		/// Sentinel destination meaning "each object stays on its own layer"; it is negative so
		/// doConvert can tell it apart from real layer IDs, which it accepts only when greater than
		/// zero.
		/// </summary>
		private const int LayerStaysAsSource = -10;

		protected ConvertInto25DAlgo myConvertModel;

		protected LayerModel myLayerModel;

		protected PhaseModel myPhaseModel;

		protected BRepModel myBRepModel;

		/// <summary>
		/// Selection filter limited to line and polygon objects, installed while the conversion
		/// view is open.
		/// </summary>
		private FilterObjectType myFilter;

        #region (Public) OperationConvertTo25D
        /// <summary>Default constructor (contract declaration)</summary>
		public OperationConvertTo25D()
			: this(1124)
		{
		}

		/// <summary>
		/// Protected so the subclass can pass its own operation ID; it then replaces the view set
		/// here, while the four models and the filter stay bound to the document current at
		/// construction.
		/// </summary>
		protected OperationConvertTo25D(int theOperationID)
			: base(theOperationID)
		{
			// set the operation view
			OperationView = new FormConvertTo25D();

			myConvertModel = new ConvertInto25DAlgo(UILogicController.Document as OccDocument);
			myLayerModel = new LayerModel(UILogicController.Document as OccDocument);
			myPhaseModel = new PhaseModel(UILogicController.Document as OccDocument);
			myBRepModel = new BRepModel(UILogicController.Document as OccDocument);
			myFilter = new FilterObjectType(ObjectType.Ot_Line, ObjectType.Ot_Polygon, UILogicController.Document);

			// The handler is virtual, so for the subclass this delegate runs its override, which
			// also re-points the wire filter.
			UILogicController.Instance.DocumentSet += onDocumentSet;
		}
		#endregion

        #region (Protected, Virtual) onDocumentSet
		/// <summary>
		/// Null args, or a document that is not an OccDocument, leaves every model and the filter
		/// with a null document rather than the previous one.
		/// </summary>
		protected virtual void onDocumentSet(object sender, GALDELIO.Core.Utility.EventArgs.DocumentEventArgs args)
		{
			OccDocument doc = null;
			if (args != null)
			{
				doc = args.Document as OccDocument;
			}

			myConvertModel.Document = doc;

			myLayerModel.Document = doc;

			myPhaseModel.Document = doc;

			myBRepModel.Document = doc;

			myFilter.Document = doc;
		}
        #endregion

        #region (Protected, Virtual) startOperation
        /// <summary>Starts or restarts operation from the beginning</summary>
		protected override void startOperation()
		{
			IMessageController msgController = UILogicController.MessageController;

			var objIds = UILogicController.SelectionController.Selected();
			// The filter is installed before the early aborts, so each early abort removes it again.
			UILogicController.SelectionController.InstallFilter(myFilter, true);
			// The filter was installed one line above, so each of these early aborts removes it
			// before Abort.
			if (objIds == null || objIds.Count == 0)
			{
				msgController.AddMessage(MSG_TYPE.MT_WARNING, TranslationController.tr("MSG_CONVERTING_PARAMETERS_CHECK_NO_SELECTED_OBJECTS", "GALDELIO.Pritalio.UI.OperationConvertTo25D"));
				UILogicController.SelectionController.RemoveFilter(myFilter);
				Abort();
				return;
			}

			// Mixed source layers are accepted only if every object already sits on a destination
			// layer; a single shared layer always passes.
			if (!checkSourceLayers(objIds))
			{
				msgController.AddMessage(MSG_TYPE.MT_WARNING, TranslationController.tr("MSG_PARAMETERS_CHECK_DIFFERENT_NON_POCKETING_LAYERS", "GALDELIO.Pritalio.UI.OperationConvertTo25D"));
				UILogicController.SelectionController.RemoveFilter(myFilter);
				Abort();
				return;
			}

			var aOpView = OperationView as FormConvertTo25D;

			aOpView.MaxZValue = UILogicController.PreferencesController.GetDoubleValue(null, 1102);

			// A fresh list is built on each call, so inserting the sentinel entry below does not
			// leak into later calls.
			IList<BaseDescriptorObject> possDestLayers = retrieveDestinationLayers();
			// With one source layer the user may pick a destination; with mixed layers the only
			// choice offered is keeping each object on its own layer.
			if (isSameSourceLayer(objIds))
			{
				int locSourceLayerID = myLayerModel.GetObjectLayer(objIds[0]);
				// The probe descriptor carries only the source layer ID and an empty name, so the
				// match rests on how BaseDescriptorObject compares.
				bool isSourceLayerSameAsDest = possDestLayers.Contains(new BaseDescriptorObject(locSourceLayerID, string.Empty));

				((OperationView as FormConvertTo25D)).EnableControls(!isSourceLayerSameAsDest);

				aOpView.DestinationLayers = possDestLayers;
				// A source that is already a destination layer is preselected and its controls
				// disabled; otherwise a layer is suggested from the source layer's phase.
				if (isSourceLayerSameAsDest)
				{
					aOpView.CurrentDestinationLayer = locSourceLayerID;
				}
				else
				{
					int phase = myLayerModel.GetPhaseID(locSourceLayerID);
					int techDescr = myPhaseModel.GetTechDescriptor(phase);
					// A tech descriptor of 23 selects the first top-milling layer in list order;
					// any other value selects the first bottom-milling layer. If no layer matches,
					// CurrentDestinationLayer is not set here.
					bool isTop = 23 == techDescr;
					int curTech;
					foreach (var desc in possDestLayers)
					{
						curTech = myLayerModel.GetTechnology(desc.ID);
						if ((isTop && LayerModel.TD_MILL25DTOP == curTech) || (!isTop && LayerModel.TD_MILL25DBOTTOM == curTech))
						{
							aOpView.CurrentDestinationLayer = desc.ID;
							break;
						}
					}
				}
			}
			else
			{
				// The sentinel goes at index 0 so it heads the list and is the preselected value.
				possDestLayers.Insert(0, new BaseDescriptorObject(LayerStaysAsSource, TranslationController.tr("MSG_TARGET_LAYER_EQUALS_SOURCE_LAYER", this)));
				aOpView.DestinationLayers = possDestLayers;
				aOpView.CurrentDestinationLayer = LayerStaysAsSource;

				((this.OperationView) as FormConvertTo25D).EnableControls(false);
			}
			aOpView.Show(UILogicController.MainFrame);
		}
        #endregion

        #region (Protected, Virtual) onViewClose
        /// <summary>View "Close" event handler</summary>
		protected override void onViewClose(object theSender, EventArgs theArgs)
		{
			// Removes the filter that startOperation installed before the base close handling
			// runs.
			UILogicController.SelectionController.RemoveFilter(myFilter);

			base.onViewClose(theSender, theArgs);
		}
        #endregion

		#region private

        #region (Private) checkSourceLayers
        /// <summary>Checks wether the source objects lies on all non-pocketing layers</summary>
		private bool checkSourceLayers(IList<int> theObjectIDs)
		{
			// Shortcut: objects that share one layer pass whether or not that layer is a
			// destination. Callers pass a non-empty list, since startOperation rejects null and
			// empty selections first.
			if (isSameSourceLayer(theObjectIDs))
			{
				return true;
			}

			var destLayers = retrieveDestinationLayers();
			// Returns false at the first object whose layer is not among the four destination
			// technologies. Example: layers [5, 9] with destinations {5, 7} fail on the object on
			// layer 9.
			foreach (var objId in theObjectIDs)
			{
				bool sameAsDst = false;
				var objLayer = myLayerModel.GetObjectLayer(objId);
				foreach (var dstLayer in destLayers)
				{
					if (objLayer == dstLayer.ID)
					{
						sameAsDst = true;
						break;
					}
				}
				if (!sameAsDst)
				{
					return false;
				}
			}

			return true;
		}
        #endregion

        #region (Private) isSameSourceLayer
        /// <summary>
        /// Null or empty input gives false. Otherwise each layer is compared with the first
        /// object's layer and the loop stops at the first difference, e.g. layers [5, 5, 7] give
        /// false at index 2.
        /// </summary>
        private bool isSameSourceLayer(IList<int> theObjectIDs)
		{
			bool isSameLayer = false;
			if (theObjectIDs != null && theObjectIDs.Count > 0)
			{
				var firstLayerId = myLayerModel.GetObjectLayer(theObjectIDs[0]);
				isSameLayer = true;
				for (int i = 1; i < theObjectIDs.Count; i++)
				{
					if (myLayerModel.GetObjectLayer(theObjectIDs[i]) != firstLayerId)
					{
						isSameLayer = false;
						break;
					}
				}
			}
			return isSameLayer;
		}
        #endregion

        #region (Private) retrieveDestinationLayers()
        /// <summary>Retrieves destination non-pocketing layers</summary>
		private IList<BaseDescriptorObject> retrieveDestinationLayers()
		{
			// Order is bottom milling, top milling, bottom drilling, top drilling;
			// startOperation's top/bottom search takes the first match in this order.
			var layToRetrive = new List<int>();
			layToRetrive.AddRange(myLayerModel.GetLayersByTech(LayerModel.TD_MILL25DBOTTOM));
			layToRetrive.AddRange(myLayerModel.GetLayersByTech(LayerModel.TD_MILL25DTOP));
			layToRetrive.AddRange(myLayerModel.GetLayersByTech(LayerModel.TD_DRILL25DBOTTOM));
			layToRetrive.AddRange(myLayerModel.GetLayersByTech(LayerModel.TD_DRILL25DTOP));

			List<BaseDescriptorObject> retArray = new List<BaseDescriptorObject>(layToRetrive.Count);
			IDocument doc = myLayerModel.Document;
			foreach (int aId in layToRetrive)
			{
				// Each descriptor pairs a layer ID with its document name, which the view shows.
				retArray.Add(new BaseDescriptorObject(aId, doc.GetObjectName(aId)));
			}

			return retArray;
		}
        #endregion

        #region (Protected, Virtual) onViewApply
        /// <summary>View "Apply" event handler</summary>
		protected override void onViewApply(object theSender, EventArgs theArgs)
		{
			var aOpView = OperationView as FormConvertTo25D;
			IMessageController msgController = UILogicController.MessageController;

			IList<int> objIds = UILogicController.SelectionController.Selected();
			// Converts nothing when the selection is empty at apply time.
			if (objIds.Count != 0)
			{
				int destLayID = aOpView.CurrentDestinationLayer;
				double zeroZPLevel = aOpView.ZValue;
				bool isCreateCopy = aOpView.IsCreateCopy;
				// Line-width tolerance is read from a numeric preference and passed on to the
				// conversion.
				double linWidthTol = UILogicController.PreferencesController.GetDoubleValue(null, 48);

				IProgressable p = UILogicController.MainFrame.Progressable;
				// Two progress steps: step 1 before conversion and step 2 after the commit.
				const int progMax = 2;
				p.Reset(TranslationController.tr("OPERATION_NAME", this), progMax);
				p.SetValue(1);

				// Any transaction left open is discarded so the conversion, source deletion and
				// volume rebuild commit or roll back as one unit.
				if (hasOpenTransaction())
				{
					abortTransaction();
				}
				openTransaction();

				List<int> createdObjIDs = null;
				List<int> idsToRemove = null;
				List<int> badObjsIds = null;
				bool result = doConvert(objIds, destLayID, zeroZPLevel, linWidthTol,
										out createdObjIDs, out idsToRemove, out badObjsIds);

				// abort the transaction if the object(s) could not be created
				if (!result)
				{
					abortTransaction();

					var errorMessage = myConvertModel.ErrorMessage;
					if (string.IsNullOrEmpty(errorMessage))
					{
						errorMessage = TranslationController.tr("MSG_CONVERTING_FAILED", this);
					}

					// When the algorithm reports the objects it could not convert, they are
					// attached to the warning.
					if (badObjsIds != null && badObjsIds.Count > 0)
					{
						msgController.AddMessage(MSG_TYPE.MT_WARNING, errorMessage, badObjsIds);
					}
					else
					{
						msgController.AddMessage(MSG_TYPE.MT_WARNING, errorMessage);
					}

					p.Reset();
					return;
				}

				// Sources are removed only when the user did not ask for a copy, and only after a
				// successful conversion.
				if (!isCreateCopy)
				{
					if (idsToRemove != null && idsToRemove.Count > 0)
					{
						deleteObjects(idsToRemove);
					}
				}

				// Rebuilds the combined volume inside the same transaction, so a failed rebuild
				// also rolls back the conversion and deletions.
				bool updResult = UpdateBReps(true);
				if (!updResult)
				{
					abortTransaction();
					p.Reset();
					msgController.AddMessage(MSG_TYPE.MT_WARNING, TranslationController.tr("MSG_CONVERSION_FAILED_3D", this));
					return;
				}

				// Listeners hear of the converted objects before the commit; combine25DObjects has
				// already raised the same event for the combined volume.
				if (NewObjectsCreated != null)
				{
					NewObjectsCreated(this, new ObjectCollectionEventArgs(createdObjIDs));
				}

				commitTransaction();

				p.SetValue(progMax);

				string message = string.Format(TranslationController.tr("MSG_IS_CONVERTED", this), createdObjIDs.Count);
				msgController.AddMessage(MSG_TYPE.MT_INFO, message);

				// Restores the selection read at the start of apply.
				UILogicController.SelectionController.SetSelected(objIds);
			}
		}
        #endregion

        #region (Private) doConvert
        /// <summary>Converts the given objects to shape model object with depth (convert from 2.5D to 3D)</summary>
		private bool doConvert(IList<int> theSelectedObjs, int theLayerID, double theZValue, double theTol,
								out List<int> theCreatedObjIDs, out List<int> theIDsToRemove,
								out List<int> theBadIDs)
		{
			// The output lists are created before any branch, so callers get empty lists rather
			// than null even on failure.
			theCreatedObjIDs = new List<int>();
			theIDsToRemove = new List<int>();
			theBadIDs = new List<int>();

			IList<int> localCreatedObjIDs = null;
			IList<int> localIDsToRemove = null;
			IList<int> locBadObjs = null;
			// A positive layer ID converts the whole selection into that one layer in a single
			// call.
			if (theLayerID > 0)
			{
				var result = myConvertModel.PerformConversion(theSelectedObjs, theLayerID, theZValue, theTol, ref localCreatedObjIDs, ref localIDsToRemove, ref locBadObjs);
				theCreatedObjIDs.AddRange(localCreatedObjIDs);
				theIDsToRemove.AddRange(localIDsToRemove);
				theBadIDs.AddRange(locBadObjs);
				return result;
			}
			else if (LayerStaysAsSource == theLayerID)
			{
				// Groups objects by their current layer, e.g. objects 1 and 2 on layer 4 and
				// object 3 on layer 9 give two calls, one per layer, each converting into its own
				// layer.
				var objsPerLayer = new Dictionary<int, IList<int>>();
				foreach (var objId in theSelectedObjs)
				{
					var layId = myLayerModel.GetObjectLayer(objId);
					if (!objsPerLayer.ContainsKey(layId))
					{
						objsPerLayer[layId] = new List<int>();
					}
					objsPerLayer[layId].Add(objId);
				}

				foreach (var layerObjs in objsPerLayer)
				{
					var okl = myConvertModel.PerformConversion(layerObjs.Value, layerObjs.Key, theZValue,
																theTol, ref localCreatedObjIDs,
																ref localIDsToRemove, ref locBadObjs);
					// Stops at the first failing layer group; results gathered from earlier groups
					// stay in the output lists, and the caller aborts the transaction.
					if (!okl)
					{
						return false;
					}
					theCreatedObjIDs.AddRange(localCreatedObjIDs);
					theIDsToRemove.AddRange(localIDsToRemove);
					theBadIDs.AddRange(locBadObjs);
				}

				return true;
			}
			// Any other non-positive layer ID converts nothing and reports failure.
			return false;
		}
        #endregion

        #region (Private) doUpdateBreps
        /// <summary>Wrapper for <code>UpdateBReps()</code>. Starts a new transaction
		/// if there was not any one before. Commits / aborts the transaction, depending on the results.</summary>
		/// <param name="toDelete">When TRUE existing shape objects are deleted, otherwise not.</param>
		private void doUpdateBreps(bool toDelete)
		{
			// Opens a transaction only when none is open, and later commits or aborts only the one
			// it opened; inside a caller's transaction the result is left to that caller.
			bool startTransaction = !hasOpenTransaction();
			if (startTransaction)
			{
				openTransaction();
			}

			UILogicController.MessageController.AddMessage(MSG_TYPE.MT_INFO, TranslationController.tr("MSG_REGENERATE_BREP_OBJECT", this));

			bool ok = UpdateBReps(toDelete);

			if (startTransaction)
			{
				if (ok)
				{
					commitTransaction();
				}
				else
				{
					abortTransaction();
				}
			}
		}
        #endregion

        #region (Public) UpdateBReps
        /// <summary>Updates shape model objects in the document</summary>
		/// <param name="toDelete">When TRUE existing shape objects are deleted, otherwise not</param>
		/// <returns>TRUE if the operation was successful, otherwise FALSE</returns>
		public bool UpdateBReps(bool toDelete)
		{
			if (toDelete)
			{
				// The old combined volume goes first so that combining does not leave two of them.
				deleteExistingCombinedBRep();
			}
			bool ok = combine25DObjects();

			return ok;
		}
        #endregion

        #region (Private) combine25DObjects
        /// <summary>Combines all wire tessellation objects to a single volume object</summary>
		/// <returns>TRUE if the operation was successful, otherwise FALSE</returns>
		private bool combine25DObjects()
		{
			// Every wire object in the document is combined, not only the ones just converted.
			IList<int> objids = (myConvertModel as BaseModel).Document.GetObjects(ObjectType.Ot_Wire);

			var msgController = UILogicController.MessageController;

			var pc = UILogicController.PreferencesController;

			// The combine position is read from three numeric preferences, one per coordinate.
			double[] aPos = {pc.GetDoubleValue(null, 1120),
								pc.GetDoubleValue(null, 1121),
								pc.GetDoubleValue(null, 1122) };

			int comb_objID = BaseModel.InvalidID;
			int comb = 0;

			try
			{
				// With wires present the list overload also reports a combined count; without
				// wires the other overload is used and the count stays 0.
				if (objids.Count > 0)
				{
					myConvertModel.Combine25D(objids, aPos, out comb_objID, out comb);
				}
				else
				{
					myConvertModel.Combine25D(aPos, out comb_objID);
				}

				// Colour is applied only when a valid ID came back.
				if (comb_objID > 0)
				{
					myBRepModel.SetColor(comb_objID, OperationMaterialProperties.GetMaterialColor());
				}
			}
			catch (Exception e)
			{
				string msg = string.Format(TranslationController.tr("MSG_COMBINATION_FAILED", this), e.Message);
				msgController.AddMessage(MSG_TYPE.MT_WARNING, msg);
				return false;
			}

			// After a successful combine, listeners receive the combined object's ID.
			if (NewObjectsCreated != null)
			{
				NewObjectsCreated(this, new ObjectCollectionEventArgs(new int[] { comb_objID }));
			}

			// The info message appears only when the combine reported a positive count.
			if (comb > 0)
			{
				string message = string.Format(TranslationController.tr("MSG_IS_COMBINED", this), comb);
				msgController.AddMessage(MSG_TYPE.MT_INFO, message);
			}
			return true;
		}
        #endregion

        #region (Public, Virtual) IsValid
		public override bool IsValid(int theOtherOperationID)
		{
			// Returns true only for operation ID 20.
			return theOtherOperationID == 20;
		}
        #endregion

        #region (Public) OnObjectsDeleted
        /// <summary>Handles the objects deleted event</summary>
		/// <param name="theSender">Who send the delete event</param>
		/// <param name="theArgs">Further details of the objects that are deleted</param>
		public void OnObjectsDeleted(object theSender, ObjectDeletedEventArgs theArgs)
		{
			// Reacts only when wire objects are among the deleted types; other deletions leave the
			// combined volume untouched.
			if (theArgs != null && theArgs.Types != null && theArgs.Types.Contains(ObjectType.Ot_Wire))
			{
				// all 2.5D objects are deleted
				bool toTransactionDelete = true;
				if (theSender is OperationDelete)
				{
					// The objects (AND WITH THEM ALL IDs OF OCC3D OBJECTS) are not deleted yet
					// The underlying OCC model will be updated when the deletion proceeds
					toTransactionDelete = false;
				}
				doUpdateBreps(toTransactionDelete);
			}
		}
        #endregion

        #region (Public) OnObjectsModified
        /// <summary>Handles the objects modified event</summary>
		/// <param name="theSender">Who send the modify event</param>
		/// <param name="theArgs">Further details of the objects that are modified</param>
		public void OnObjectsModified(object theSender, ObjectModifiedEventArgs theArgs)
		{
			if (theArgs != null)
			{
				// Groups the modified IDs by object type so a change to any wire triggers one
				// rebuild.
				var aModelType = ObjectsUtilities.SortObjectsByType(myPhaseModel.Document, theArgs.ObjectIDs);
				// One or more wires have been modified
				if (aModelType.ContainsKey(ObjectType.Ot_Wire))
				{
					// => the BRep object must be updated
					doUpdateBreps(true);
				}
			}
		}
        #endregion

        #region (Public) UpdateMaterialPresentation
        /// <summary> if combined brep exists update color with respect
		/// to the preferences settings</summary>
		public void UpdateMaterialPresentation()
		{
			// Counts every BRep in the document, previews included; that count decides
			// transparency below.
			var objIds = myBRepModel.Document.GetObjects(ObjectType.Ot_BRep);

			foreach (int objId in objIds)
			{
				// brep is found, maybe preview. look into its type
				if (BRepType.BRepModel == myBRepModel.GetType(objId))
				{
					var matColor = OperationMaterialProperties.GetMaterialColor();
					if (objIds.Count > 1)
					{
						/* make the material color semi-transparent:
						 * allow to look through the object.
						 * This needs to be done to show the preview objects as well*/
						matColor = Color.FromArgb(100, matColor);
					}
					
					var brepColor = myBRepModel.GetColor(objId);
					// Setting and notifying only on a real change avoids modified events and
					// redraws when the preference colour already matches.
					if (!brepColor.Equals(matColor))
					{
						myBRepModel.SetColor(objId, matColor);
						if (ObjectsModified != null)
						{
							ObjectsModified(this, new ObjectModifiedEventArgs(ViewType.VT_Occ3D,
																				ObjectModifiedEventArgs.ViewUpdateType.Color,
																				new int[] { objId }));
						}
					}
				}
			}
		}
        #endregion

		#endregion
	}

    /// <summary>Operation to change Z value of the given 2.5D objects</summary>
	public sealed class OperationChangeZValue25D : OperationConvertTo25D, IObjectsModifier
	{
		/// <summary>
		/// Restricts selection to wire objects while this operation runs.
		/// </summary>
		private FilterObjectType mySelectionFilter;

		/// <summary>
		/// Kept in a field so stopOperation detaches the same handler that startOperation attached.
		/// </summary>
		private EventHandler mySelectionChangedHandler;

		/// <summary>Event that is fired when objects are modified</summary>
		public new event EventHandler<ObjectModifiedEventArgs> ObjectsModified;

        #region (Public) OperationChangeZValue25D
		/// <summary>
		/// The base constructor first builds the models, the line/polygon filter and a
		/// FormConvertTo25D view; the view is then replaced and a wire filter added.
		/// </summary>
		public OperationChangeZValue25D()
			: base(1125)
		{
			// set the operation view
			OperationView = new FormChangeZValue();

			mySelectionFilter = new FilterObjectType(ObjectType.Ot_Wire, UILogicController.Document as OccDocument);
			mySelectionChangedHandler = new EventHandler(onSelectionChanged);
		}
        #endregion

        #region (Private) onSelectionChanged
		private void onSelectionChanged(object theSender, EventArgs theArgs)
		{
			// Returns early if the view is not a FormChangeZValue.
			FormChangeZValue aViewForm = OperationView as FormChangeZValue;
			if (aViewForm == null)
			{
				return;
			}

			var objIds = UILogicController.SelectionController.Selected();
			if (objIds != null && objIds.Count > 0)
			{
				// Only the first selected object's Z value is shown, even when several objects are
				// selected.
				aViewForm.CurrentZValue = myConvertModel.GetZValue(objIds[0]);
				aViewForm.SelectedObjects = (uint)objIds.Count;
			}
			else
			{
				aViewForm.SelectedObjects = 0;
			}
		}
        #endregion

        #region (Protected, Virtual) onDocumentSet
		/// <summary>
		/// Runs the base handler first so the shared models are re-pointed, then moves this class's
		/// wire filter to the same document.
		/// </summary>
		protected override void onDocumentSet(object sender, GALDELIO.Core.Utility.EventArgs.DocumentEventArgs args)
		{
			base.onDocumentSet(sender, args);

			OccDocument doc = null;
			if (args != null)
			{
				doc = args.Document as OccDocument;
			}

			mySelectionFilter.Document = doc;
		}
        #endregion

        #region (Protected, Virtual) startOperation
		/// <summary>
		/// Replaces the base start entirely: no selection checks or layer list, only the wire
		/// filter, the Z bound and live selection tracking.
		/// </summary>
		protected override void startOperation()
		{
			UILogicController.SelectionController.InstallFilter(mySelectionFilter, true);

			FormChangeZValue aViewForm = OperationView as FormChangeZValue;

			aViewForm.MaxZValue = UILogicController.PreferencesController.GetDoubleValue(null, 1102);
			UILogicController.SelectionController.SelectionChanged += mySelectionChangedHandler;

			// update view
			onSelectionChanged(this, EventArgs.Empty);

			aViewForm.ShowView(UILogicController.MainFrame);
		}
        #endregion

        #region (Protected, Virtual) stopOperation
		/// <summary>
		/// Undoes both attachments made in startOperation.
		/// </summary>
		protected override void stopOperation()
		{
			UILogicController.SelectionController.RemoveFilter(mySelectionFilter);
			UILogicController.SelectionController.SelectionChanged -= mySelectionChangedHandler;
		}
        #endregion

        #region (Protected, Virtual) onViewApply
		protected override void onViewApply(object theSender, EventArgs theArgs)
		{
			IMessageController msgController = UILogicController.MessageController;
			IList<int> objIds = UILogicController.SelectionController.Selected();
			double val = ((OperationView as FormChangeZValue).CurrentZValue);

			// make sure a transaction is started, it might be that this operation is called directly by the model-building operation
			if (hasOpenTransaction())
			{
				// Discards any open transaction, so the Z change and the rebuild commit or roll
				// back together.
				abortTransaction();
			}
			openTransaction();
			try
			{
				// An exception here aborts before the volume is rebuilt, leaving the document as
				// it was.
				myConvertModel.SetZValue(objIds, val);
			}
			catch (Exception e)
			{
				abortTransaction();
				string msg = string.Format(TranslationController.tr("MSG_MODIFICATION_FAILED", this), e.Message);
				msgController.AddMessage(MSG_TYPE.MT_WARNING, msg);
				return;
			}

			// Wires at the new Z need a fresh combined volume, so the old one is deleted and
			// rebuilt in this transaction.
			bool ok = UpdateBReps(true);

			if (!ok)
			{
				abortTransaction();
				string msg = TranslationController.tr("MSG_MODIFICATION_FAILED_3D", this);
				msgController.AddMessage(MSG_TYPE.MT_WARNING, msg);
				return;
			}

			commitTransaction();

			// Raises the event declared in this class, which hides the base event, and only after
			// the commit; subscribers to the base event are not notified here.
			if (ObjectsModified != null)
			{
				ObjectsModified(this, new ObjectModifiedEventArgs(ViewType.VT_Occ3D, ObjectModifiedEventArgs.ViewUpdateType.Content, objIds));
			}
		}
        #endregion
	}
}
