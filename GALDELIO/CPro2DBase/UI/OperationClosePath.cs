/*
 * Closes selected polylines as one undoable operation. The 3D-view selection is narrowed to
 * polylines and handed, with a close distance from the preferences, to an EditPathModel. The
 * model's result decides whether the transaction is committed or rolled back. The model is created
 * with the document that is current at construction, and it is repointed whenever the application
 * sets a new document. Listeners learn of changed objects through ObjectsModified, which is raised
 * only after a successful commit that changed at least one object.
 */
#region Using directives

using System;
using System.Collections.Generic;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.CPro2DBase.OCC.Algo;

#endregion

namespace GALDELIO.CPro2DBase.UI
{
    public sealed partial class OperationClosePath : OperationTransaction, IObjectsModifier
    {
        /// <summary>
        /// Shared by every run of the operation; OnDocumentSet keeps its Document in step with the
        /// application.
        /// </summary>
        private EditPathModel myCloseAlgo;

        public OperationClosePath()
            : base((int)OperationID2DBase.CurveClose)
        {
            myCloseAlgo = new EditPathModel(UILogicController.Document as OccDocument);
            // Without this subscription the model would keep the document it was created with
            // after the application switches documents.
            UILogicController.Instance.DocumentSet += OnDocumentSet;
        }

        #region Event handler for IObjectsModifier

        public event EventHandler<ObjectModifiedEventArgs> ObjectsModified;

        #endregion

        #region Event handler for document change

        private void OnDocumentSet(object sender, DocumentEventArgs args)
        {
            OccDocument doc = null;

            // With no event arguments, the model's document is cleared to null rather than left
            // pointing at the previous one.
            if (args != null)
            {
                // get the document
                doc = args.Document as OccDocument;
            }

            // initialize the close algorithm with the associated document model
            myCloseAlgo.Document = doc;
        }

        #endregion

        #region Convert objects

        protected override void startOperation()
        {
            IMessageController messageController = UILogicController.MessageController;
            IList<int> selected = UILogicController.SelectionController.Selected(ViewType.OccView3d);
            // filterSelected returns an empty list, not null, when nothing is selected, so that
            // case lands in the warning below.
            IList<int> selectedPolylines = filterSelected(selected);

            if ((selectedPolylines == null) || (selectedPolylines.Count == 0))
            {
                messageController.AddMessage(MSG_TYPE.Warning, TranslationController.tr("PR_W_NO_POLYLINE", this));
                Abort();
                return;
            }

            IList<int> convertedObjs = new List<int>();
            double closeDistance = UILogicController.PreferencesController.GetDoubleValue(null, 1037);

            /* Activated the operation transaction*/
            openTransaction();

            // An exception and a false result are handled differently: an exception gets a generic
            // message with the exception attached, while a false result shows the model's own
            // ErrorMessage.
            bool bSuccess = false;
            try
            {
                bSuccess = myCloseAlgo.ConvertToClosedPath(selectedPolylines, closeDistance, convertedObjs);
            }
            catch (Exception exp)
            {
                /* Don't give more information to the user, that those objects can not be closed*/
                abortTransaction();

                messageController.AddMessage(MSG_TYPE.Error, TranslationController.tr("PR_E_CLOSENOTPOSSIBLE", this),
                    exp);
                Abort();
                return;
            }

            if (bSuccess)
            {
                // The transaction is committed even when no object was converted, because the
                // model reported success.
                commitTransaction();

                /* Show the user which objects are changed*/
                if (convertedObjs.Count == 0)
                {
                    messageController.AddMessage(MSG_TYPE.Information,
                        TranslationController.tr("PR_W_NO_CLOSED_OBJECT", this));
                }
                else
                {
                    messageController.AddMessage(MSG_TYPE.Information,
                        TranslationController.tr("PR_M_CONVERT_CLOSED", this), convertedObjs);
                    // Raised once per view type, 3D and Job2d, with the same object list, so each
                    // view can refresh the changed polylines.
                    if (ObjectsModified != null)
                    {
                        ObjectsModified.Invoke(this,
                            new ObjectModifiedEventArgs(ViewType.OccView3d, convertedObjs));
                        ObjectsModified.Invoke(this,
                            new ObjectModifiedEventArgs(ViewType.Job2d, convertedObjs));
                    }
                }
            }
            else
            {
                abortTransaction();
                messageController.AddMessage(MSG_TYPE.Warning, myCloseAlgo.ErrorMessage);
                Abort();
                return;
            }

            // Reached only on success; every failure path above calls Abort and returns instead.
            Commit();
        }

        #endregion

        #region Filter objects

        private IList<int> filterSelected(IList<int> selectedObjs)
        {
            // Object types are looked up in the application's current document, not in the one
            // held by the close model.
            IDocument doc = UILogicController.Document;
            IList<int> selectedPolylines = new List<int>();
            if (selectedObjs != null)
            {
                foreach (int objId in selectedObjs)
                {
                    ObjectType objectType = doc.GetObjectType(objId);
                    if (objectType == ObjectType.Polyline)
                        selectedPolylines.Add(objId);
                }
            }

            return selectedPolylines;
        }

        #endregion Filter objects
    }
}
