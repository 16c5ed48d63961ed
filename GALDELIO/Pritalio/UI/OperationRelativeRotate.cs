/*
 * Rotates or mirrors the selected segments, polylines, images and labels about the current anchor
 * point, with the operation ID choosing the transform. startOperation checks the selection and the
 * anchor first and aborts with a message if either is missing. Only then does it open a
 * transaction, apply the transform, and commit the transaction on success or roll it back on
 * failure. After a commit it raises ObjectsModified with the affected ids and commits the
 * operation itself.
 */
using System;
using System.Collections.Generic;

using GALDELIO.Core.Utility;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.UI;
using GALDELIO.Core.OCC.Common;

namespace GALDELIO.Pritalio.UI
{
    internal class OperationRelativeRotate : OperationTransaction, IObjectsModifier
    {
        public event EventHandler<ObjectModifiedEventArgs> ObjectsModified;


        public OperationRelativeRotate(int theID)
            : base(theID)
        {
            // Only objects of these types are taken from the selection; any other selected objects
            // are ignored.
            myTypes = new ObjectType[] {ObjectType.Segment, ObjectType.Polyline, ObjectType.Image, ObjectType.Label};
        }


        protected override void startOperation()
        {
            TransformModel transform = new TransformModel(UILogicController.Document as OccDocument);
            IMessageController msgCtrl = UILogicController.MessageController;

            // Filter for supported object types.
            IList<int> filteredSelectedObjs = filterSelected();
            // The check runs before the transaction is opened, so this early exit has nothing to
            // roll back.
            if (null == filteredSelectedObjs || filteredSelectedObjs.Count == 0)
            {
                // Issue a warning and don't start it;
                msgCtrl.AddMessage(MSG_TYPE.Warning, TranslationController.tr("MSG_SELECT_VALID_GEOMETRICAL_OBJECTS", "OperationRelativeRotate"));
                Abort();
                return;
            }

            Point2D anchor = OperationAnchorPointProvider.GetAnchorPoint();
            if (null == anchor)
            {
                msgCtrl.AddMessage(MSG_TYPE.Error, TranslationController.tr("MSG_ERROR_INVALID_ANCHOR_POINT", "OperationRelativeRotate"));
                Abort();
                return;
            }

            openTransaction();

            bool ok = false;

            switch (ID)
            {
                // Rotates about the z axis (0, 0, 1) through the anchor; 0.5π is 90°.
                case 1071: //Rotate_90CCW
                    ok = transform.Rotate(filteredSelectedObjs,
                        anchor.X, anchor.Y, 0,
                        0, 0, 1.0,
                        0.5 * Math.PI);
                    break;

                case 1072: //Rotate_180
                    ok = transform.Rotate(filteredSelectedObjs,
                        anchor.X, anchor.Y, 0.0,
                        0.0, 0.0, 1.0,
                        Math.PI);
                    break;

                // 1.5π is 270° in the same direction as the 90° case, which is the same as turning
                // 90° the other way.
                case 1073: //Rotate_90CW
                    ok = transform.Rotate(filteredSelectedObjs,
                        anchor.X, anchor.Y, 0.0,
                        0.0, 0.0, 1.0,
                        1.5 * Math.PI);
                    break;

                // The axis runs through the anchor and a point one unit further along X; with the
                // anchor at (2, 3) the second point is (3, 3).
                case 1074: //Mirror_X
                    ok = transform.Mirror(filteredSelectedObjs,
                        anchor.X, anchor.Y, 0.0, 
                        anchor.X + 1.0, anchor.Y, 0.0);
                    break;

                // Here the second point is one unit further along Y instead; with the anchor at
                // (2, 3) it is (2, 4).
                case 1075: //Mirror_Y
                    ok = transform.Mirror(filteredSelectedObjs,
                        anchor.X, anchor.Y, 0.0, 
                        anchor.X, anchor.Y + 1.0, 0.0);
                    break;

                // An unknown ID reports an error and rolls back the transaction that was already
                // opened.
                default: //Not supported operator
                    msgCtrl.AddMessage(MSG_TYPE.Error, TranslationController.tr("MSG_ERROR_INVALID_OPERATION_ID", "OperationRelativeRotate"));
                    abortTransaction();
                    abortOperation();
                    return;
            }

            if (ok)
            {
                commitTransaction();
            }
            else
            {
                // On failure the transaction is rolled back, the operation is aborted and the
                // transform's ErrorMessage goes into the error text.
                abortTransaction();
                Abort();
                UILogicController.MessageController.AddMessage(MSG_TYPE.Error,
                       string.Format(TranslationController.tr("MSG_FAILED", "OperationRelativeRotate"), transform.ErrorMessage));
                return;
            }

            // Refresh our views...
            if (null != ObjectsModified)
            {
                // Listeners receive a METRIC update for exactly the ids that were transformed.
                ObjectsModified(this, new ObjectModifiedEventArgs(
                    ViewType.NONE, ObjectModifiedEventArgs.ViewUpdateType.METRIC,
                    filteredSelectedObjs));
            }
            Commit();
        }


        /// <summary>
        /// Collects ids grouped in the order of myTypes; the result is never null and is empty when
        /// nothing matching is selected.
        /// </summary>
        private IList<int> filterSelected()
        {
            List<int> permittedIds = new List<int>();

            IDictionary<ObjectType, IList<int>> selected = UILogicController.SelectionController.SelectedByTypes();
            if (null != selected && selected.Count > 0)
            {
                foreach (ObjectType type in myTypes)
                {
                    if (selected.ContainsKey(type))
                    {
                        permittedIds.AddRange(selected[type]);
                    }
                }
            }

            return permittedIds;
        }

        // -- Private Members ----------------------------------------

        private ObjectType[] myTypes;
    }
}
