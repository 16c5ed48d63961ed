/*
 * Lets the user pick one or more target layers from a drop-down and then starts a concrete create
 * operation that draws into them. SetParameter fills the target layer list, startOperation
 * resolves or creates the layer and publishes it through the static OperationGeomBase properties,
 * then starts the first child operation. IsValid subscribes to a listed child operation's Started
 * event, which then hands over to its Stopped event. When the child stops, this transaction
 * commits or aborts to match it, and stopOperation clears the shared static state again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI;
using EventArgs = GALDELIO.Core.IContracts.EventArgs.EventArgs;

namespace GALDELIO.Pritalio.UI
{
	internal abstract class OperationCreateByLayer : OperationTransaction, IDropDown, IParameterizable, IObjectsCreator
	{
		/// <summary>
		/// Sentinel tag for the "create new layer" drop-down item; SetParameter stores it like any
		/// other ID and startOperation replaces it with a real layer.
		/// </summary>
		private const int NewLayer = -101;
		/// <summary>
		/// Target layer IDs, refilled by every SetParameter call and read by startOperation.
		/// </summary>
		private readonly List<int> myLayerIDs;
		protected LayerModel myLayerModel;
		/// <summary>
		/// Child operation accepted by IsValid whose Started event has not fired yet; null when
		/// nothing is pending.
		/// </summary>
		private IOperationController myWaitingOperation;
		/// <summary>
		/// The handler delegates are kept in fields so the same instances can be detached in
		/// onChildOperationStarted, onChildOperationStopped and stopOperation.
		/// </summary>
		private EventHandler<EventArgs> myStartedHandler;
		private EventHandler<EventArgs> myStoppedHandler;

		protected abstract int GetLayerTechDescriptor();
		protected abstract string GetPredefinedLayerName();
		protected abstract string GetPredefinedLayersToolTip();
		protected abstract IList<int> GetCreateOperations();
		public event EventHandler<ObjectCollectionEventArgs> NewObjectsCreated;

		public OperationCreateByLayer(int theOperationID)
			: base(theOperationID)
		{
			myLayerIDs = new List<int>();
			OccDocument doc = (UILogicController.Document as OccDocument);
			myLayerModel = new LayerModel(doc);

			myWaitingOperation = null;
			myStartedHandler = new EventHandler<EventArgs>(onChildOperationStarted);
			myStoppedHandler = new EventHandler<EventArgs>(onChildOperationStopped);
			// Keeps the layer model pointed at whatever document is set later, not only the one
			// present at construction.
			UILogicController.Document.OperationDocumentSet += OnDocumentSet;
		}

		private void OnDocumentSet(object sender, Core.Utility.EventArgs.DocumentEventArgs args)
		{
			// Null arguments, or a document that is not an OccDocument, leave the layer model with
			// a null document.
			OccDocument doc = null;
			if (args != null)
			{
				doc = (args.Document as OccDocument);
			}

			myLayerModel.Document = doc;
		}
		protected virtual object GetOperationParameter()
		{
			return null;
		}
		/// <summary>
		/// Each existing layer's item is tagged with its layer ID and the final item with NewLayer,
		/// so the tag can be passed on as the operation parameter.
		/// </summary>
		public virtual void FillDropDown(ToolStripDropDownItem theItem)
		{
			IDocument doc = UILogicController.Document;
            foreach (BaseDescriptorObject loDescr in getSourceLayers())
            {
                ToolStripItem addedItem = theItem.DropDownItems.Add(loDescr.Name + "...");
                addedItem.Tag = loDescr.ID;
                addedItem.ToolTipText = GetPredefinedLayersToolTip();
            }
			theItem.DropDownItems.Add(new ToolStripSeparator());
			ToolStripItem newItem = theItem.DropDownItems.Add(TranslationController.tr("IT_CREATE_NEW_LAYER", this));
			newItem.Tag = NewLayer;
		}
		protected virtual string getLayerContainerName()
		{
			return TranslationController.tr("IT_SOME_LAYERS", this);
		}
		/// <summary>
		/// Any other parameter type, or a name the model cannot resolve, leaves the list empty, and
		/// startOperation then warns and aborts.
		/// </summary>
		public void SetParameter(object theParameter)
		{
			myLayerIDs.Clear();
			if (theParameter is Int32)
			{
				myLayerIDs.Add((Int32)theParameter);
			}
			else if (theParameter is String)
			{
				// A lookup by name may return an ID that is not valid; such a value is not stored.
				int loLayerID = myLayerModel.GetLayer(theParameter as String);
				if (loLayerID != BaseModel.InvalidID)
					myLayerIDs.Add(loLayerID);
			}
			else if (theParameter is IList<Int32>) //only IList is here because we can encounter both List and BindingList.
			{
				myLayerIDs.AddRange((theParameter as IList<Int32>));
			}
		}
		protected override void startOperation()
		{
			if (myLayerIDs.Count == 0)
			{
                UILogicController.MessageController.AddMessage(MSG_TYPE.mtWARNING, TranslationController.tr("MSG_INVALID_DESTINATION_LAYER", "OperationCreateByLayer"));
				Abort();
                return;
			}
			// The sentinel is honoured only as the sole entry; for example SetParameter(-101)
			// gives [-101], which becomes [57] if the model creates layer 57.
			if (1 == myLayerIDs.Count && NewLayer == myLayerIDs[0])
			{
				myLayerIDs[0] = myLayerModel.CreateNewLayer(GetPredefinedLayerName());
                if (myLayerIDs[0] == BaseModel.InvalidID)
                {
                    UILogicController.MessageController.AddMessage(MSG_TYPE.mtWARNING, TranslationController.tr("MSG_FAILED_TO_CREATE_NEW_LAYER", "OperationCreateByLayer"));
					Abort();
                    return;
                }
				myLayerModel.SetTechnology(myLayerIDs[0], GetLayerTechDescriptor());
				// Reports the created layer as a new object before any child operation runs.
				if (NewObjectsCreated != null)
				{
					NewObjectsCreated(this, new ObjectCollectionEventArgs(new int[] { myLayerIDs[0] }));
				}
			}

			IList<int> operations = GetCreateOperations();
			// A null or empty list of create operations aborts the operation without a message.
			if (operations == null || operations.Count < 1)
			{
				Abort();
				return;
			}

			// A single layer is published as a plain descriptor; several layers are wrapped in a
			// named container that carries all the IDs.
			if (myLayerIDs.Count == 1)
				OperationGeomBase.ObjectLayer = new BaseDescriptorObject(myLayerIDs[0], UILogicController.Document.GetObjectName(myLayerIDs[0]));
			else
			{
				BaseDescriptorContainerObject layerObj = new BaseDescriptorContainerObject(getLayerContainerName());
				OperationGeomBase.ObjectLayer = layerObj;
				layerObj.IDs = myLayerIDs;
				UILogicController.OperationStack.GetOperation(operations[0], true);
			}

			OperationGeomBase.SourceLayers = getSourceLayers();

			// Only the first listed create operation is started; further ones can follow only
			// through IsValid.
			if (!UILogicController.OperationStack.StartOperation(operations[0], GetOperationParameter()))
			{
				Abort();
				return;
			}
		}
		protected override void stopOperation()
		{
			if (null != myWaitingOperation)
				myWaitingOperation.Started -= myStartedHandler;
			OperationGeomBase.ObjectLayer = null;
			OperationGeomBase.SourceLayers = null;
		}
		/// <summary>
		/// A listed create operation is accepted and watched; an unlisted replaceable one aborts
		/// the current operation first. A listed ID with no controller falls through to the base
		/// check, not to CanBeReplaced.
		/// </summary>
		public override bool IsValid(int theOtherOperationID)
		{
			IList<int> loOperations = GetCreateOperations();
			if ((loOperations != null) && loOperations.Contains(theOtherOperationID))
			{
				IOperationController oc = UILogicController.OperationStack.GetOperation(theOtherOperationID);
				if (null != oc)
				{
					oc.Started += myStartedHandler;
					myWaitingOperation = oc;
					return true;
				}
			}
			else if (CanBeReplaced(theOtherOperationID))
			{
				UILogicController.OperationStack.CurrentOperation.Abort();
				return true;
			}

			return base.IsValid(theOtherOperationID);
		}
		private void onChildOperationStarted(object theSender, EventArgs theArgs)
		{
			if (theSender == myWaitingOperation)
			{
				// Moves from watching the start to watching the stop, so completion can be
				// mirrored by this transaction.
				myWaitingOperation.Started -= myStartedHandler;
				myWaitingOperation.Stopped += myStoppedHandler;
				myWaitingOperation = null;
			}
		}
		private void onChildOperationStopped(object theSender, EventArgs theArgs)
		{
			IOperationController oc = (theSender as IOperationController);
			oc.Stopped -= myStoppedHandler;
			// Statuses other than finished or aborted leave this operation running.
			if (oc.ExecutionStatus == ExecutionStatus.esFINISHED)
				Commit();
			else if (oc.ExecutionStatus == ExecutionStatus.esABORTED)
				Abort();
		}
		private IList<BaseDescriptorObject> getSourceLayers()
		{
			IList<BaseDescriptorObject> loLayers = new List<BaseDescriptorObject>();
			// Lists only layers whose technology matches GetLayerTechDescriptor, paired with their
			// document names.
			IList<int> loForeignLayers = myLayerModel.GetLayersByTech(GetLayerTechDescriptor());
			for (int i = 0; i < loForeignLayers.Count; i++)
			{
				loLayers.Add(new BaseDescriptorObject(loForeignLayers[i], UILogicController.Document.GetObjectName(loForeignLayers[i])));
			}
			return loLayers;
		}

		public override bool CanBeReplaced(int theOtherOperationID)
		{
			OperationID id = (OperationID)theOtherOperationID;
			// These drawing and definition operations may replace this one while it is active.
			if (id == OperationID.CreateOpenPath ||
				id == OperationID.CreateClosedPath ||
				id == OperationID.CreatePolygon ||
				id == OperationID.CreateRectangle ||
				id == OperationID.CreateCircle ||
				id == OperationID.CreateCirclePath ||
				id == OperationID.CreateFlash ||
				id == OperationID.DefineText ||
				id == OperationID.CreateFiducial ||
				id == OperationID.CreateRubout ||
				id == OperationID.CreateDrillHole ||
				id == OperationID.SetTopography ||
				id == OperationID.CreateCopperPouring ||
				id == OperationID.CreatePolygonWithCutouts || //copper pouring with cutouts
				id == OperationID.CreateMillingCurve)
				return true;
			return base.CanBeReplaced(theOtherOperationID);
		}
	}
}
