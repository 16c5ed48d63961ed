using GALDELIO.Core.UI.Common;

namespace GALDELIO.CPro2DBase.UI
{
    using System;
    using System.Collections.Generic;
    using GALDELIO.CPro2DBase.OCC.Algo;
    using GALDELIO.Core.IContracts;
    using GALDELIO.Core.OCC.Common;
    using GALDELIO.Core.UI;
    using GALDELIO.Core.UI.Common;
    using GALDELIO.Core.Utility;
    using GALDELIO.Core.Utility.EventArgs;

    /// <summary>
    ///     Operation for matching of layers based on anchor points.
    /// </summary>
    public class OperationMatchUpLayers : OperationAnchorZero
    {
        /// <summary>
        ///     ID of the operation after which this operation is also valid.
        /// </summary>
        private const int ZoomOperationID = 1058;

        /// <summary>
        ///     Translation key of the message shown when no layers are defined.
        /// </summary>
        private const string LayersNotDefinedKey = "";

        /// <summary>
        ///     Translation key of the message shown when the layer has no movable objects.
        /// </summary>
        private const string LayerNotMovableKey = "";

        /// <summary>
        ///     Translation key of the message shown when moving the objects failed.
        /// </summary>
        private const string MoveFailedKey = "";

        /// <summary>
        ///     Translation key of the message shown when the layer was matched up.
        /// </summary>
        private const string LayerMatchedKey = "";

        private EventHandler<AnchorPointEventArgs> myAnchorPointHandler;
        private int myLayerToAlign;
        private Point2D myStartPnt;
        private int myRefLayer;
        private Point2D myEndPnt;
        private OperationAnchorPointProvider myAnchorPointProvider;

        public OperationMatchUpLayers()
            : base((int)OperationID2DBase.MatchUpLayers)
        {
            myAnchorPointProvider = UILogicController.OperationStack.GetOperation((int)OperationID2DBase.AnchorPointProvider) as OperationAnchorPointProvider;
            myAnchorPointHandler = new EventHandler<AnchorPointEventArgs>(onAnchorPointChanged);
            OperationView = new FormMatchUpLayers();
            myStartPnt = new Point2D();
            myEndPnt = new Point2D();
        }

        /// <inheritdoc />
        /// <summary>
        ///     Is the operation valid for application after certain other operation.
        /// </summary>
        /// <param name="theOtherOperationID">ID of last operation.</param>
        /// <returns>Flag indicating wether the operation is valid to be applied after last operation.</returns>
        public override bool IsValid(int theOtherOperationID)
        {
            // Besides whatever the base class accepts, the operation also stays valid after the
            // zoom operation, so zooming does not end the alignment.
            return base.IsValid(theOtherOperationID) || theOtherOperationID == ZoomOperationID;
        }

        /// <inheritdoc />
        protected override void startOperation()
        {
            // The provider only reports picked anchors here and leaves the real anchor point
            // untouched; stopOperation turns this back on.
            myAnchorPointProvider.DoSetAnchorPoint = false;
            myAnchorPointProvider.ObjectAnchorPointChanged += myAnchorPointHandler;
            myAnchorPointProvider.ResumeMe();
            OperationView.ShowView(UILogicController.MainFrame);
        }

        /// <inheritdoc />
        public override void SelectionChanged()
        {
            myAnchorPointProvider.SelectionChanged();
        }

        /// <summary>
        ///     Called by the <see cref="AnchorPointProvider" /> when the anchor point has changed.
        /// </summary>
        /// <param name="theSender">Object that triggered the event.</param>
        /// <param name="theArgs">Arguments describing the event.</param>
        private void onAnchorPointChanged(object theSender, AnchorPointEventArgs theArgs)
        {
            FormMatchUpLayers form = OperationView as FormMatchUpLayers;
            int layerId = myLayerModel.GetObjectLayer(theArgs.ID);

            // A pick outside any layer gives -1 and is ignored, so the previously chosen layers
            // and points stay as they were.
            if (layerId == -1)
            {
                return;
            }

            // The form flag decides which side the pick fills: true sets the layer to align and
            // its start point, false sets the reference layer and its end point.
            form.SetAnchorPoint(UILogicController.Document.GetObjectName(layerId), theArgs.X, theArgs.Y, form.IsDefineLayerToAlign);
            if (form.IsDefineLayerToAlign)
            {
                myLayerToAlign = layerId;
                myStartPnt.X = theArgs.X;
                myStartPnt.Y = theArgs.Y;
            }
            else
            {
                myRefLayer = layerId;
                myEndPnt.X = theArgs.X;
                myEndPnt.Y = theArgs.Y;
            }
        }

        /// <inheritdoc />
        protected override void onViewApply(object theSender, EventArgs theArgs)
        {
            // Both layers must be picked first; -1 means that side has not been chosen yet.
            if (myLayerToAlign == -1 || myRefLayer == -1)
            {
                UILogicController.MessageController.AddMessage(MSG_TYPE.Warning, TranslationController.tr(LayersNotDefinedKey, this));
                return;
            }

            string layerName = UILogicController.Document.GetObjectName(myLayerToAlign);
            IList<int> objects = filterNonMovableObjects(myLayerModel.GetReferencedObjects(myLayerToAlign));

            // A null list means the layer has nothing that can be moved, so a warning is shown and
            // no move is tried.
            if (objects == null)
            {
                string moveMessage = TranslationController.format(LayerNotMovableKey, this, new object[] { layerName });

                UILogicController.MessageController.AddMessage(MSG_TYPE.Warning, moveMessage, myLayerToAlign);
                return;
            }

            // The objects are shifted by the offset from start to end point, e.g. start (10,5) and
            // end (12,8) moves them by (2,3).
            if (!moveTo(objects, null, myStartPnt.X, myStartPnt.Y, myEndPnt.X, myEndPnt.Y))
            {
                UILogicController.MessageController.AddMessage(MSG_TYPE.Error, TranslationController.tr(MoveFailedKey, this), objects);
                return;
            }

            string refLayerName = UILogicController.Document.GetObjectName(myRefLayer);
            string message = TranslationController.format(LayerMatchedKey, this, new object[] { layerName, refLayerName });

            UILogicController.MessageController.AddMessage(MSG_TYPE.Info, message, objects);

            // After a successful move, the aligned layer's anchor now sits on the reference point,
            // so the form and the start point are set to the end point. Applying again then gives
            // a zero offset until a new anchor is picked.
            FormMatchUpLayers form = OperationView as FormMatchUpLayers;
            form.SetAnchorPoint(layerName, myEndPnt.X, myEndPnt.Y, true);
            myStartPnt.X = myEndPnt.X;
            myStartPnt.Y = myEndPnt.Y;
        }

        /// <inheritdoc />
        protected override void stopOperation()
        {
            // This reverses startOperation: the anchor point is set again, the handler is removed
            // and the provider is suspended.
            myAnchorPointProvider.DoSetAnchorPoint = true;
            myAnchorPointProvider.ObjectAnchorPointChanged -= myAnchorPointHandler;
            myAnchorPointProvider.ReadAnchorPoint();
            myAnchorPointProvider.Suspend();
            UILogicController.SelectionController.ClearSelected();
        }
    }
}
