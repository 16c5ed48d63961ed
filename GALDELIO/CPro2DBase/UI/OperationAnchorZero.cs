/*
 * Moves drawing content so that the current anchor point becomes the origin, either for every
 * movable object in the document or only for objects referenced by the layers selected in the
 * layer view. startOperation picks the branch from the operation ID and gathers object IDs.
 * moveToAnchorPoint then reads the anchor point and calls moveTo with target (0, 0). moveTo
 * translates the objects inside a transaction, raises ObjectsModified, resets the anchor point
 * provider to zero and shifts every 3D view centre by the same offset. Both models follow the
 * active document through the DocumentSet event.
 */
using System;
using System.Collections.Generic;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Utility;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.UI.View3D;

namespace GALDELIO.CPro2DBase.UI
{
    public class OperationAnchorZero : OperationTransaction, IObjectsModifier
    {
        /// <summary>
        /// Does the actual translation of object IDs; its document is also the one queried for
        /// objects in the whole-document branch.
        /// </summary>
        protected TransformModel myTransformModel;
        /// <summary>
        /// Supplies the objects referenced by a layer, and its document is used for sorting by type
        /// and for layer names.
        /// </summary>
        protected LayerModel myLayerModel;
        /// <summary>
        /// Types that count as movable, used both to collect objects in the whole-document branch
        /// and to filter layer contents; ALGO objects are not listed because contour routing algos
        /// are moved separately.
        /// </summary>
        protected ObjectType[] myMovedObjectTypes;

        public OperationAnchorZero(int theOperationID)
            : base(theOperationID)
        {
            myTransformModel = new TransformModel(UILogicController.Document as OccDocument);
            myLayerModel = new LayerModel(UILogicController.Document as OccDocument);
            myMovedObjectTypes = new ObjectType[] { ObjectType.GeomObject, ObjectType.TextObject, ObjectType.ToolpathObject };
            // Keeps both models bound to whichever document is set later, not just the one present
            // at construction.
            UILogicController.Instance.DocumentSet += OnDocumentSet;
        }

        //----------------------------------------------------------------------
        private const int OPERATION_ID_PLOT = 20;
        private const int OPERATION_ID_ANCHOR_ZERO = 1055;
        private const int OPERATION_ID_LAYER_ANCHOR_ZERO = 1056;
        private const int OPERATION_ID_ANCHOR_POINT_PROVIDER = 1058;
        //----------------------------------------------------------------------
        public event EventHandler<ObjectModifiedEventArgs> ObjectsModified;
        //--------------------------------------------------------------------------
        private void OnDocumentSet(object sender, GALDELIO.Core.Utility.EventArgs.DocumentEventArgs args)
        {
            OccDocument aDocument = null;
            // Null event arguments leave aDocument null, so both models are cleared rather than
            // kept on the old document.
            if (args != null)
            {
                aDocument = args.Document as OccDocument;
            }
            else
            {
                aDocument = null;
            }
            myTransformModel.Document = aDocument;
            myLayerModel.Document = aDocument;
        }
        //----------------------------------------------------------------------
        protected IList<int> filterNonMovableObjects(IList<int> theObjectsToFilter)
        {
            // Null input yields null, which callers skip.
            List<int> aObjectList = null;
            if (theObjectsToFilter != null)
            {
                aObjectList = new List<int>(theObjectsToFilter.Count);
                // The result concatenates the per-type lists in the order of myMovedObjectTypes,
                // so objects are grouped by type rather than kept in input order; IDs of any other
                // type are dropped.
                IDictionary<ObjectType, IList<int>> aObjectsByType = ObjectsUtilities.SortObjectsByType(myLayerModel.Document, theObjectsToFilter);
                foreach (ObjectType aMovableObjectType in myMovedObjectTypes)
                {
                    if (aObjectsByType.ContainsKey(aMovableObjectType))
                    {
                        aObjectList.AddRange(aObjectsByType[aMovableObjectType]);
                    }
                }
            }
            return aObjectList;
        }
        //----------------------------------------------------------------------
        /// <summary>
        /// Checks whether this operation may be combined with another operation.
        /// </summary>
        /// <param name="theOtherOperationID">is the other Operation ID.</param>
        /// <returns>true if the other operation is the plot operation.</returns>
        public override bool IsValid(int theOtherOperationID)
        {
            // Only the plot operation returns true; every other ID, including this class's own two
            // IDs, returns false.
            switch (theOtherOperationID)
            {
                case OPERATION_ID_PLOT:
                    return true;
	        }
            return false;
        }
        //----------------------------------------------------------------------
        protected override void startOperation()
        {
            // The ID selects the mode; an ID matching neither branch does nothing but Commit.
            if (ID == OPERATION_ID_ANCHOR_ZERO)
            {
                List<int> anObjectsToMove = new List<int>();
                foreach (ObjectType anObjectType in myMovedObjectTypes)
                {
                    IList<int> aTypeObjects = myTransformModel.Document.GetObjects(anObjectType);
                    if (aTypeObjects != null)
                    {
                        anObjectsToMove.AddRange(aTypeObjects);
                    }
                }
                // From the ALGO objects only contour routing algos are kept, so they follow the
                // geometry they belong to.
                IList<int> aObjectCollection = myTransformModel.Document.GetObjects(ObjectType.ALGO);
                List<int> anAlgoList = new List<int>();
                if (aObjectCollection != null)
                {
                    ContourRoutingAlgo anContourRoutingAlgo = new ContourRoutingAlgo(UILogicController.Document as OccDocument);
                    foreach (int anObjectID in aObjectCollection)
                    {
                        if (anContourRoutingAlgo.IsContourRoutingAlgo(anObjectID))
                        {
                            anAlgoList.Add(anObjectID);
                        }
                    }
                }
                double aX, aY;
                // Feedback shows the anchor coordinates that were moved to the origin, with three
                // decimals; it appears only when moveTo reports a move.
                if (moveToAnchorPoint(anObjectsToMove, anAlgoList, out aX, out aY) == true)
                {
                    string anAnchorText = TranslationController.format(PLMessages.MSG_ANCHORZERO_SET_FEEDBACK, this, new object[]{aX.ToString("F3"), aY.ToString("F3")});
                    UILogicController.MessageController.AddMessage(MSG_TYPE.INFO, anAnchorText);
                }
            }
            else if (ID == OPERATION_ID_LAYER_ANCHOR_ZERO)
            {
                GALDELIO.Core.UI.LayerViewController aLayerViewController = null;
                IList<IDisplayView> aViews = UILogicController.DisplayController.DisplayViews(ViewType.VIEWTYPE_LAYER);
                if (aViews != null && aViews.Count > 0)
                {
                    aLayerViewController = aViews[0] as GALDELIO.Core.UI.LayerViewController;
                }
                // Without a layer view there is no selection to work on, so the operation aborts
                // and returns before Commit.
                if (aLayerViewController == null)
                {
                    Abort();
                    return;
                }
                List<int> aObjectsOnActiveLayer = new List<int>();
                IList<int> aSelectedLayers = aLayerViewController.GetSelectedLayers();
                // With no selected layers nothing is moved, but Commit below still runs.
                if (aSelectedLayers != null && aSelectedLayers.Count > 0)
                {
                    foreach (int aLayerID in aSelectedLayers)
                    {
                        IList<int> aRefObjects = filterNonMovableObjects(myLayerModel.GetReferencedObjects(aLayerID));
                        if (aRefObjects != null)
                        {
                            aObjectsOnActiveLayer.AddRange(aRefObjects);
                        }
                    }
                    double aXFeedback, aYFeedback;
                    // Passing null for the algos means contour routing algos are never shifted in
                    // layer mode.
                    bool aMoved = moveToAnchorPoint(aObjectsOnActiveLayer, null, out aXFeedback, out aYFeedback);
                    if (aMoved)
                    {
                        string aMessage = null;
                        // More than one layer gets a message with the layer count; exactly one
                        // gets a message with that layer's name.
                        if (aSelectedLayers.Count != 1)
                        {
                            aMessage = TranslationController.format(PLMessages.MSG_POSITIONING_OF_LAYERS_SELECTED_HINT, this, new object[]{aSelectedLayers.Count, aXFeedback.ToString("F3"), aYFeedback.ToString("F3")});
                        }
                        else
                        {
                            aMessage = TranslationController.format(PLMessages.MSG_POSITIONING_OF_LAYER_SELECTED_HINT, this, new object[]{myLayerModel.Document.GetObjectName(aSelectedLayers[0]), aXFeedback.ToString("F3"), aYFeedback.ToString("F3")});
                        }
                        UILogicController.MessageController.AddMessage(MSG_TYPE.INFO, aMessage);
                    }
                }
            }
            // Reached by both branches, including when nothing moved, and by any other operation
            // ID.
            Commit();
        }
        //----------------------------------------------------------------------
        private void raiseModified(IList<int> aModifiedObjects)
        {
            // Nothing is raised when there are no subscribers or no list.
            if (ObjectsModified != null && aModifiedObjects != null)
            {
                ObjectsModified(this, new ObjectModifiedEventArgs(ViewType.VIEWTYPE_ARTWORK, ObjectModifiedEventArgs.ViewUpdateType.UPDATE_OBJECT_T, aModifiedObjects));
            }
        }
        //----------------------------------------------------------------------
        private bool moveToAnchorPoint(IList<int> theObjectsToMove, IList<int> theAlgosToMove, out double theX, out double theY)
        {
            // The anchor coordinates are also returned through the out parameters so callers can
            // report them.
            Point2D aAnchorPoint = OperationAnchorPointProvider.GetAnchorPoint();
            theX = aAnchorPoint.X;
            theY = aAnchorPoint.Y;
            // The target is always the origin, so objects shift by minus the anchor; an anchor at
            // (12.5, -3) shifts everything by (-12.5, 3).
            return moveTo(theObjectsToMove, theAlgosToMove, theX, theY, 0, 0);
        }
        //----------------------------------------------------------------------
        protected bool moveTo(IList<int> theObjectsToMove, IList<int> theAlgosToMove, double theX1, double theY1, double theX2, double theY2)
        {
            bool aDifferentX;
            bool aDifferentY;
            bool aDifferent;

            // Equality is judged by OperationUtilities.AreEqual; only if X or Y differs does any
            // work happen, otherwise the method returns false and leaves the anchor and views
            // untouched.
            aDifferentX = !OperationUtilities.AreEqual(theX1, theX2);
            aDifferentY = !OperationUtilities.AreEqual(theY1, theY2);
            aDifferent = (aDifferentX || aDifferentY);

            if (aDifferent == true)
            //-------------------------------------
            {
                // With an empty or null object list no transaction is opened, yet the anchor is
                // still reset, the views still shift and the result is true.
                if (theObjectsToMove != null && theObjectsToMove.Count > 0)
                {
                    openTransaction();
                    bool aResult = myTransformModel.Translate(theObjectsToMove, theX1, theY1, 0.0, theX2, theY2, 0.0);

                    // Algos are translated only when there are objects to move, inside the same
                    // open transaction, and their results are not checked.
                    if (theAlgosToMove != null && theAlgosToMove.Count > 0)
                    {
                        ContourRoutingAlgo anContourRoutingAlgo = new ContourRoutingAlgo(UILogicController.Document as OccDocument);
                        foreach (int aAlgoID in theAlgosToMove)
                        {
                            anContourRoutingAlgo.Translate(aAlgoID, theX1, theY1, 0.0, theX2, theY2, 0.0);
                        }
                    }
                    //------------------------------

                    if (aResult == false)
                    //-------
                    {
                        // A failed object translation aborts the transaction and returns early, so
                        // the anchor and views are not changed.
                        abortTransaction();
                        return false;
                    }

                    // Listeners are notified before the transaction is committed.
                    raiseModified(theObjectsToMove);
                    commitTransaction();
                }
                //------------------------------
                // Set Anchor-Feedback Point to Zero
                OperationAnchorPointProvider anOperationAnchorPointProvider = UILogicController.OperationStack.GetOperation(OPERATION_ID_ANCHOR_POINT_PROVIDER) as OperationAnchorPointProvider;
                // After the move the anchor coincides with the origin, so its feedback point is
                // set to (0, 0).
                anOperationAnchorPointProvider.SetAnchorPoint(0, 0);
                //------------------------------
                // Set 3D-Views acc. anchor feedback movement
                IList<IDisplayView> aDisplayViews = UILogicController.DisplayController.DisplayViews(ViewType.View3D);

                // The unbraced if guards the whole foreach, so a null list of 3D views is skipped.
                if (aDisplayViews != null)
                foreach (IDisplayView aDisplayView in aDisplayViews)
                //-------------------
                {
                    ViewController aViewController = aDisplayView as ViewController;
                    if (aViewController != null)
                    {
                        double aCenterX, aCenterY;
                        aViewController.VPort.Center(out aCenterX, out aCenterY);
                        // The centre moves by the same delta as the objects; for an anchor at
                        // (12.5, -3) it shifts by (-12.5, 3), so each 3D view keeps showing the
                        // same geometry.
                        aCenterX += theX2 - theX1;
                        aCenterY += theY2 - theY1;
                        aViewController.VPort.SetCenter(aCenterX, aCenterY, false);
                    }
                }
                return true;
            }
            return false;
        }
        //----------------------------------------------------------------------
    }
}
