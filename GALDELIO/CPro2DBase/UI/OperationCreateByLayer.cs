/*
 * Lets the user pick which layer or layers newly drawn objects go into, then hands the drawing
 * over to a chosen child create operation. FillDropDown lists the layers of this operation's
 * technology, each tagged with its layer ID, plus a last entry tagged -3. SetParameter fills the
 * layer ID list, and startOperation turns it into a target layer (or a new layer when the list is
 * just -3), publishes it through the static OperationGeomBase properties and starts the first
 * create operation. IsValid and the two child handlers track that child so that this transaction
 * commits when the child succeeds and aborts when the child is aborted.
 */
namespace GALDELIO.CPro2DBase.UI
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using GALDELIO.Core.IContracts;
    using GALDELIO.Core.IContracts.EventArgs;
    using GALDELIO.Core.OCC.Common;
    using GALDELIO.Core.UI;
    using GALDELIO.Core.Utility;
    using GALDELIO.Core.Utility.EventArgs;
    using BaseDescriptorObject = GALDELIO.Core.Utility.BaseDescriptorObject;

    public abstract partial class OperationCreateByLayer : OperationTransaction, IDropDown, IParameterizable, IObjectsCreator
    {
        /// <summary>
        /// Target layer IDs set by SetParameter; the value -3 in a one-element list asks
        /// startOperation to create a new layer.
        /// </summary>
        private readonly List<int> myLayerIDs;
        protected LayerModel myLayerModel;
        /// <summary>
        /// Create operation accepted by IsValid whose Started event has not fired yet;
        /// stopOperation detaches from it if it never started.
        /// </summary>
        private IOperationController myWaitingOperation;
        /// <summary>
        /// The handlers are stored once so that the same delegate instances are attached and later
        /// detached on child operations.
        /// </summary>
        private EventHandler<GALDELIO.Core.IContracts.EventArgs.EventArgs> myStartedHandler;
        private EventHandler<GALDELIO.Core.IContracts.EventArgs.EventArgs> myStoppedHandler;

        protected abstract int GetLayerTechDescriptor();
        protected abstract string GetPredefinedLayerName();
        protected abstract string GetPredefinedLayersToolTip();
        protected abstract IList<int> GetCreateOperations();
        public event EventHandler<ObjectCollectionEventArgs> NewObjectsCreated;

        public OperationCreateByLayer(int theOperationID)
            : base(theOperationID)
        {
            this.myLayerIDs = new List<int>();
            // The layer model is bound to the current document here and rebound by OnDocumentSet
            // whenever the document changes.
            this.myLayerModel = new LayerModel(UILogicController.Document as OccDocument);
            this.myStartedHandler = this.onChildOperationStarted;
            this.myStoppedHandler = this.onChildOperationStopped;
            UILogicController.Document.OperationDocumentSet += this.OnDocumentSet;
        }

        private void OnDocumentSet(object sender, DocumentEventArgs args)
        {
            OccDocument myDocument = null;
            if (args != null)
            {
                myDocument = args.Document as OccDocument;
            }

            // Null args or a document that is not an OccDocument leave the model with no document.
            this.myLayerModel.Document = myDocument;
        }

        /// <summary>
        /// Passed to the first create operation when startOperation starts it; the default passes
        /// null.
        /// </summary>
        protected virtual object GetOperationParameter()
        {
            return null;
        }

        /// <summary>
        /// Füllt das DropDown-Menu des Tools mit Einträgen
        /// </summary>
        /// <param name="theItem">Tool-Menu</param>
        public virtual void FillDropDown(ToolStripDropDownItem theItem)
        {
            // Einträge aus dem Layermodel einholen
            //
            IList<BaseDescriptorObject> layer = this.getSourceLayers();

            // Quelllayer
            //
            foreach (BaseDescriptorObject layerItem in layer)
            {
                // Trailing spaces are appended to each layer name. The Tag keeps the layer ID, so
                // the entry can be told apart from the final -3 entry.
                var layerDropDownItem = theItem.DropDownItems.Add(layerItem.Name + "     ");
                layerDropDownItem.Tag = layerItem.ID;
                layerDropDownItem.ToolTipText = this.GetPredefinedLayersToolTip();
            }

            theItem.DropDownItems.Add(new ToolStripSeparator());

            var sourceLayerToolStripItem = theItem.DropDownItems.Add(TranslationController.tr("LBL_SOURCE_LAYER", this));
            // -3 matches the value that startOperation treats as a request for a new layer.
            sourceLayerToolStripItem.Tag = -3;
        }

        /// <summary>
        /// Gets the name for a new layer container.
        /// </summary>
        /// <returns>layer container name.</returns>
        protected virtual string getLayerContainerName()
        {
            return TranslationController.tr("LabelTechLayer", this);
        }

        /// <summary>
        /// Session-Parameter für die Operation
        /// Es wird ein bestimmter Layer (technologisch) geöffnet, (optional)
        /// wenn er noch nicht geöffnet ist und darin arbeitet.
        /// </summary>
        public void SetParameter(object theParameter)
        {
            // Each call replaces the previous selection. A parameter of any other type leaves the
            // list empty, so startOperation will warn and abort.
            this.myLayerIDs.Clear();

            if (theParameter is string)
            {
                // A string is resolved through the layer model; an id that is not valid is not
                // stored.
                int layerID = this.myLayerModel.GetLayer(theParameter as string);
                if (layerID != BaseModel.InvalidID)
                {
                    this.myLayerIDs.Add(layerID);
                }
                return;
            }

            if (theParameter is int)
            {
                // For example, passing -3 gives the list [-3], and startOperation then creates a
                // new technology layer.
                this.myLayerIDs.Add((int)theParameter);
                return;
            }
            else if (theParameter is IList<int>)
            {
                this.myLayerIDs.AddRange((IList<int>)theParameter);
                return;
            }
        }

        /// <summary>
        /// Triggers the creation of new objects notifications.
        /// </summary>
        protected void NewObjectsCreate(ObjectCollectionEventArgs theArgs)
        {
            if (this.NewObjectsCreated != null)
            {
                this.NewObjectsCreated.Invoke(this, theArgs);
            }
        }

        /// <summary>
        /// Start der Operation
        /// </summary>
        protected override void startOperation()
        {
            BaseDescriptorObject objectLayerTo = null;
            BaseDescriptorContainerObject objectLayerContainer = null;

            // With no layer chosen, the operation warns and aborts before any child operation is
            // started.
            if (this.myLayerIDs.Count == 0)
            {
                (UILogicController.MessageController).AddMessage(MSG_TYPE.WARNING, TranslationController.tr(GlobalAppContext.Parameter.Label.HEADER_ERROR, "LBL_NEED_SOURCE_LAYER"));
                this.Abort();
                return;
            }

            if (this.myLayerIDs.Count == 1 && this.myLayerIDs[0] == -3)
            {
                // The -3 entry is overwritten in place by the ID of the newly created layer, so
                // the code below sees an ordinary single layer.
                this.myLayerIDs[0] = this.myLayerModel.CreateNewLayer(this.GetPredefinedLayerName());

                if (this.myLayerIDs[0] == -1)
                {
                    (UILogicController.MessageController).AddMessage(MSG_TYPE.WARNING, TranslationController.tr(GlobalAppContext.Parameter.Label.HEADER_ERROR, "LBL_NEED_ONLY_ONE_SOURCE_LAYER"));
                    this.Abort();
                    return;
                }

                // The new layer gets this operation's technology, which lets getSourceLayers list
                // it in later drop-downs.
                this.myLayerModel.SetTechnology(this.myLayerIDs[0], this.GetLayerTechDescriptor());

                if (this.NewObjectsCreated != null)
                {
                    // Listeners learn about the created layer before the child create operation
                    // starts.
                    this.NewObjectsCreated.Invoke(this, new ObjectCollectionEventArgs(new int[] { this.myLayerIDs[0] }));
                }
            }

            IList<int> operationIDs = this.GetCreateOperations();
            if (operationIDs == null || operationIDs.Count < 1)
            {
                this.Abort();
                return;
            }

            // One ID gives a named layer descriptor. Several IDs, for example [4, 7], are wrapped
            // in one container named by getLayerContainerName that holds both IDs.
            if (this.myLayerIDs.Count == 1)
            {
                objectLayerTo = new BaseDescriptorObject(this.myLayerIDs[0], UILogicController.Document.GetObjectName(this.myLayerIDs[0]));
            }
            else
            {
                objectLayerContainer = new BaseDescriptorContainerObject(this.getLayerContainerName());
                objectLayerContainer.IDs = this.myLayerIDs;
                objectLayerTo = objectLayerContainer;
            }

            // The target and the candidate source layers are published through static properties,
            // where the child create operations can read them; stopOperation clears both.
            OperationGeomBase.ObjectLayer = objectLayerTo;

            OperationGeomBase.SourceLayers = this.getSourceLayers();

            // start other operations
            //
            if (!UILogicController.OperationStack.StartOperation(operationIDs[0], this.GetOperationParameter()))
            {
                this.Abort();
            }
        }

        protected override void stopOperation()
        {
            // Resetting the statics keeps a later operation from seeing this operation's layers.
            OperationGeomBase.ObjectLayer = null;
            OperationGeomBase.SourceLayers = null;

            if (this.myWaitingOperation != null)
            {
                this.myWaitingOperation.Started -= this.myStartedHandler;
            }
        }

        /// <summary>
        /// Decides whether the operation with the given ID may start while this one runs.
        /// </summary>
        public override bool IsValid(int theOtherOperationID)
        {
            IList<int> ops = this.GetCreateOperations();

            // A create operation belonging to this class is accepted, and its Started event is
            // watched so that its outcome can decide this transaction. If no controller is found
            // for it, the base rule decides instead.
            if (ops != null && ops.Contains(theOtherOperationID))
            {
                IOperationController newOp = UILogicController.OperationStack.GetOperation(theOtherOperationID);
                if (newOp == null)
                {
                    return base.IsValid(theOtherOperationID);
                }

                newOp.Started += this.myStartedHandler;

                this.myWaitingOperation = newOp;

                return true;
            }

            // Replaceable operations are accepted after the stack's current operation is aborted.
            if (this.CanBeReplaced(theOtherOperationID))
            {
                UILogicController.OperationStack.CurrentOperation.Abort();

                return true;
            }

            return base.IsValid(theOtherOperationID);
        }

        private void onChildOperationStarted(object theSender, GALDELIO.Core.IContracts.EventArgs.EventArgs theArgs)
        {
            // The handler reacts only to the child it is waiting for. It moves from watching
            // Started to watching Stopped, so each child is tracked through exactly one start and
            // one stop.
            if (theSender == this.myWaitingOperation)
            {
                this.myWaitingOperation.Started -= this.myStartedHandler;

                this.myWaitingOperation.Stopped += this.myStoppedHandler;

                this.myWaitingOperation = null;
            }
        }

        private void onChildOperationStopped(object theSender, GALDELIO.Core.IContracts.EventArgs.EventArgs theArgs)
        {
            var op = theSender as IOperationController;

            // The handler detaches first, so a later stop of the same controller does not reach
            // this transaction.
            op.Stopped -= this.myStoppedHandler;

            // The child's result decides this transaction: Success commits it and Aborted aborts
            // it. Any other status leaves it open.
            if (op.ExecutionStatus == ExecutionStatus.Success)
            {
                this.Commit();
            }
            else if (op.ExecutionStatus == ExecutionStatus.Aborted)
            {
                this.Abort();
            }
        }

        /// <summary>
        /// Holt die Layer die für diese Operation in Frage kommen und in das MenüTool aufklappbar eingetragen werden
        /// </summary>
        /// <returns>Liste mit layern</returns>
        protected IList<BaseDescriptorObject> getSourceLayers()
        {
            // Builds a fresh list on every call, pairing each layer ID of this operation's
            // technology descriptor with its current name in the document.
            IList<BaseDescriptorObject> layerList = new List<BaseDescriptorObject>();

            IList<int> lays = this.myLayerModel.GetLayersByTech(this.GetLayerTechDescriptor());

            for (int i = 0; i < lays.Count; i++)
            {
                layerList.Add(new BaseDescriptorObject(lays[i], UILogicController.Document.GetObjectName(lays[i])));
            }

            return layerList;
        }

        /// <summary>
        /// Entscheidet, ob diese Operation ersetzt werden kann durch die übergebene Op.
        /// </summary>
        /// <param name="theOtherOperationID">Ersatzkandidat.</param>
        /// <returns>kann die gegebene Operation diese ersetzen.</returns>
        public override bool CanBeReplaced(int theOtherOperationID)
        {
            // The ID is read as an OperationID2DBase value. Each listed create or define operation
            // may replace this one, and any other ID is left to the base class.
            var id = (OperationID2DBase)theOtherOperationID;

            switch (id)
            {
                case OperationID2DBase.CreateCirclePath:
                case OperationID2DBase.CreateCopperPouring:
                case OperationID2DBase.CreateDrillHole:
                case OperationID2DBase.CreateClosedPath:
                case OperationID2DBase.DefineText:
                case OperationID2DBase.CreateFiducial:
                case OperationID2DBase.CreateFlash:
                case OperationID2DBase.CreateOpenPath:
                case OperationID2DBase.CreatePolygon:
                case OperationID2DBase.CreatePolygonWithCutouts:
                case OperationID2DBase.CreateRectangle:
                case OperationID2DBase.CreateRubout:
                case OperationID2DBase.CreateCircle:
                case OperationID2DBase.CreateMillingCurve:
                case OperationID2DBase.SetTopography:
                    return true;

                default:
                    return base.CanBeReplaced(theOtherOperationID);
            }
        }
    }
}
