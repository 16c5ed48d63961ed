/*
 * Mirrors or rotates the selected geometry and text objects about the anchor point from
 * OperationAnchorPointProvider, choosing the transform by the operation ID given at construction.
 * startOperation takes the selection through filterSelected and stops with a message when nothing
 * usable is selected or no anchor is set. Otherwise it opens a transaction and calls
 * TransformModel. On success it raises ObjectsModified for the 2D view and commits both the
 * transaction and the operation; on failure it aborts both and reports the model's error message.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;

using TranslationController = GALDELIO.Core.Utility.TranslationController;
using GALDELIO.Core;

namespace GALDELIO.CPro2DBase.UI {
    /// <summary>
    /// This operation class implements rotation about user-defined anchor
    /// point.
    /// </summary>
    /// <seealso cref="OperationTransaction"/>
    /// <seealso cref="UI.Common.OperationController"/>
    /// <seealso cref="CoreAPI.Common.IOperation"/>
    /// <seealso cref="CoreAPI.Common.ViewInterfaces.IMouseListener"/>
    /// <seealso cref="CoreAPI.Common.ViewInterfaces.IKeyboardListener"/>
    /// <seealso cref="IOperationObjectRestricter"/>
    internal class OperationRelativeRotate : OperationTransaction, IObjectsModifier {
        /// <summary>
        /// Object types kept from the selection; filterSelected collects IDs in this order, so
        /// geometry IDs come before text IDs.
        /// </summary>
        private ObjectType[] myTypes;

        /// <summary>
        /// The ID passed here is read back through ID in startOperation to pick the transform; an
        /// ID the switch does not match ends the operation with a warning.
        /// </summary>
        public OperationRelativeRotate(int theOperationID)
            : base(theOperationID)
        {
            myTypes = new ObjectType[] { ObjectType.GeomObject, ObjectType.TextObject };
        }

        #region IObjectsModifier Members

        /// <summary>
        /// Raised after a successful transform but before commit, carrying the transformed IDs.
        /// </summary>
        public event EventHandler<GALDELIO.Core.IContracts.EventArgs.ObjectModifiedEventArgs> ObjectsModified;

        #endregion
        
        #region isValid

        /// <summary>
        /// Checks the validity of relative rotate operation for the other
        /// operation ID.
        /// </summary>
        /// <param name="theOtherOperationID">the other operation ID</param>
        /// <returns><c>true</c> if this operation is valid for the other
        /// operation otherwise <c>false</c></returns>
        public override bool IsValid(int theOtherOperationID) {
            // Only the delete operation is accepted; any other ID yields false.
            return theOtherOperationID == (int)OperationID.Delete;
        }
        #endregion isValid

        #region startOperation
        protected override void startOperation() {
            TransformModel domainModel;
            Point2D anchorPoint;
            bool success = false;
            IList<Int32> selectedObjects = null;
            int opId;

            domainModel = new TransformModel(UILogicController.Document as OccDocument);
            IMessageController msgController = UILogicController.MessageController;

            selectedObjects = filterSelected();

            // Both checks run before openTransaction, so these early exits call only Abort and
            // have no transaction to roll back.
            if (selectedObjects == null || selectedObjects.Count == 0) {
                msgController.AddMessage(MSG_TYPE.INFO, TranslationController.tr(eResources.CorePhrases.NO_GRAPHIC_SELECTED, this));
                Abort();
                return;
            }

            anchorPoint = OperationAnchorPointProvider.GetAnchorPoint();

            if(anchorPoint == null) {
                msgController.AddMessage(MSG_TYPE.WARN, TranslationController.tr(eResources.CorePhrases.NO_ANCHOR_POINT_SET, this));
                Abort();
                return;
            }

            // Every branch below ends in either commitTransaction or abortTransaction.
            openTransaction();

            success = false;
            opId = ID;

            switch (opId) {
                case (int)OperationID2DBase.RelativeRotateX:
                    // Mirror, not Rotate, is called here: the points (X, Y, 0) and (X+1, Y, 0)
                    // span the horizontal line through the anchor, e.g. anchor (5, 2) gives
                    // (5,2,0) and (6,2,0).
                    success = domainModel.Mirror(selectedObjects, anchorPoint.X, anchorPoint.Y, 0, anchorPoint.X + 1, anchorPoint.Y, 0);
                    break;

                case (int)OperationID2DBase.RelativeRotateY:
                    // The second point is offset in Y instead, spanning the vertical line through
                    // the anchor, e.g. (5,2,0) and (5,3,0).
                    success = domainModel.Mirror(selectedObjects, anchorPoint.X, anchorPoint.Y, 0, anchorPoint.X, anchorPoint.Y + 1, 0);
                    break;

                case (int)OperationID2DBase.RelativeRotate180:
                    // The axis passes through the anchor at Z = 0 with direction (0, 0, 1), so the
                    // turn stays in the drawing plane; the angle is in radians, PI being a half
                    // turn.
                    success = domainModel.Rotate(selectedObjects, anchorPoint.X, anchorPoint.Y, 0, 0, 0, 1, Math.PI);
                    break;

                // for some reason we use this operator id for rotate minus 90
                case (int)OperationID2DBase.RelativeRotate270:
                    success = domainModel.Rotate(selectedObjects, anchorPoint.X, anchorPoint.Y, 0, 0, 0, 1, Math.PI * 3 / 2);
                    break;

                case (int)OperationID2DBase.RelativeRotate90:
                    // PI / 2 is a quarter turn about the same axis.
                    success = domainModel.Rotate(selectedObjects, anchorPoint.X, anchorPoint.Y, 0, 0, 0, 1, Math.PI / 2);
                    break;

                default:
                    msgController.AddMessage(MSG_TYPE.WARN, TranslationController.tr(eResources.CoreMessages.UNABLE_TO_PERFORM_OPERATION, this));
                    // The transaction is already open here, so it is rolled back before the
                    // operation is aborted.
                    abortTransaction();
                    abortOperation();
                    return;
            }

            if (success) {
                // The null check covers the case of no subscribers; the event fires while the
                // transaction is still open.
                if (ObjectsModified != null)
                    ObjectsModified(this, new GALDELIO.Core.IContracts.EventArgs.ObjectModifiedEventArgs(GALDELIO.Core.IContracts.ViewType.VT_2DVIEW, GALDELIO.Core.IContracts.EventArgs.ObjectModifiedEventArgs.ViewUpdateType.VUT_MODIFIED, selectedObjects));
                commitTransaction();

                Commit();
            } else {
                abortTransaction();
                Abort();
                // The warning is added after Abort and formats in domainModel.ErrorMessage.
                msgController.AddMessage(MSG_TYPE.WARN, TranslationController.format(eResources.CoreMessages.UNABLE_TO_TRANSFORM_OBJECT_FMT, this, domainModel.ErrorMessage));
            }
        }
        #endregion startOperation

        #region filterSelected
        private IList<int> filterSelected() {
            List<Int32> retVal = new List<Int32>();

            // SelectedByTypes groups the selected IDs by object type; types not in myTypes are
            // dropped.
            IDictionary<ObjectType, IList<Int32>> selectedObjectTypes = UILogicController.SelectionController.SelectedByTypes();

            if (selectedObjectTypes != null && selectedObjectTypes.Count > 0) {
                foreach (ObjectType type in myTypes) {
                    if (selectedObjectTypes.ContainsKey(type)) {
                        retVal.AddRange(selectedObjectTypes[type] as IEnumerable<int>);
                    }
                }
            }

            // An empty list, not null, comes back when nothing matches, and startOperation's Count
            // check handles it.
            return retVal;
        }
        #endregion filterSelected
    }
}
