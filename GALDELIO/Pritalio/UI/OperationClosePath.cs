/*
 * Closes the open paths found in the graph-view selection by running the path-editing algorithm
 * inside a transaction and reporting the outcome through the message controller. startOperation
 * filters the selection down to path objects, opens the transaction, and calls ConvertToClosedPath
 * with a preference value as tolerance. It then either aborts the transaction and the operation or
 * commits both. When some shapes were converted it raises ObjectsModified for the graph and drill
 * views. The algorithm object is created once and kept pointed at the current document through the
 * DocumentSet event.
 */
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Pritalio.OCC.Algo;
using System;
using System.Collections.Generic;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// Close an open path.
    /// </summary>

    internal sealed class OperationClosePath : OperationTransaction, IObjectsModifier
    {
        /// <summary>
        /// Created once; OnDocumentSet replaces its Document rather than a new algorithm being
        /// built per document.
        /// </summary>
        private EditPathModel myCloseAlgo;

        //used to signal graph object modifications
        public event EventHandler<ObjectModifiedEventArgs> ObjectsModified;

        public OperationClosePath() : base(UIActionConstants.CLOSE_PATH)
        {
            myCloseAlgo = new EditPathModel(UILogicController.Document as OccDocument);
            // The constructor only captures the document current at creation, so this subscription
            // keeps the algorithm following later document changes.
            UILogicController.Instance.DocumentSet += OnDocumentSet;
        }
        private void OnDocumentSet(object sender, DocumentEventArgs args)
        {
            OccDocument doc = null;
            // A null argument, or a document that is not an OccDocument, leaves the algorithm with
            // a null document.
            if (args != null)
                doc = args.Document as OccDocument;
            myCloseAlgo.Document = doc;
        }
        protected override void startOperation()
        {
            IMessageController message_controller = UILogicController.MessageController;

            //get the selection
            IList<int> selected = UILogicController.SelectionController.Selected(ViewType.PROTO_VIEW_GRAPH);
            // filterSelected never returns null; a null or path-free selection gives an empty list
            // and leads to the warning below.
            IList<int> paths = filterSelected(selected);

            //a path must be selected
            if (paths == null || paths.Count == 0)
            {
                //error 
                message_controller.AddMessage(MSG_TYPE.TYPE_WARNING, TranslationController.tr("MSG_CAN_NOT_CLOSE_OPENED_PATH", "OperationClosePath"));
                Abort();
                return;
            }

            bool result = false;

            IList<int> shapes_converted_to_path = new List<int>();
            // The coordinate-system resolution preference is passed as the tolerance of the close
            // algorithm.
            double tolerance = UILogicController.PreferencesController.GetDoubleValue(null, ALGORITHM_PARAMETERS.PAR_COORD_SYSTEM_RESOLUTION);
            // Opened only after validation, so the early exit above has no transaction to undo;
            // every later exit either aborts or commits it.
            openTransaction();
            try
            {
                result = myCloseAlgo.ConvertToClosedPath(paths, tolerance, shapes_converted_to_path);
            }
            catch (Exception e)
            {
                // The transaction is aborted before the operation itself, and the exception is
                // handed to the message controller with the error text.
                abortTransaction();
                message_controller.AddMessage(MSG_TYPE.TYPE_ERROR, TranslationController.tr("MSG_EXCEPTION_CLOSING_OPEN_PATH", "OperationClosePath"), e);
                Abort();//abort the op (views)
                return;
            }

            //error
            if (!result)
            {
                abortTransaction();
                // The algorithm's own ErrorMessage is shown as is, without going through the
                // translation call.
                message_controller.AddMessage(MSG_TYPE.TYPE_WARNING, myCloseAlgo.ErrorMessage);
                Abort();//abort the op (views)
                return;
            }
            //some path were not closed
            commitTransaction();
            // A true result with no converted shapes still commits; only the message differs.
            if (shapes_converted_to_path.Count < 1)
            {
                message_controller.AddMessage(MSG_TYPE.TYPE_STARTING, TranslationController.tr("MSG_SELECTED_PATHES_WERE_NOT_CLOSED", "OperationClosePath"));
            }
            else
            {
                message_controller.AddMessage(MSG_TYPE.TYPE_STARTING, TranslationController.tr("MSG_OPENED_PATHS_WERE_CLOSED", "OperationClosePath"), shapes_converted_to_path);

                //signal that the shape changed
                if (ObjectsModified != null)
                {
                    // One event per view type, both carrying the same id list; nothing is raised
                    // when no handler is attached.
                    ObjectsModified(this, new ObjectModifiedEventArgs(ViewType.PROTO_VIEW_GRAPH, shapes_converted_to_path));
                    ObjectsModified(this, new ObjectModifiedEventArgs(ViewType.PROTO_VIEW_DRILL, shapes_converted_to_path));

                }
            }

            //(The view uses this to set the new selection)
            Commit();
        }
        /// <summary>
        /// Keeps only the paths of the selected objects.
        /// </summary>
        /// <param name="selectedObjs">the selected object ids</param>
        /// <returns>the ids of the selected paths</returns>
        private IList<int> filterSelected(IList<int> selectedObjs)
        {
            var doc = UILogicController.Document;

            IList<int> paths = new List<int>();
            if (null != selectedObjs)
            {
                foreach (int id in selectedObjs)
                {
                    // Each id is classified through the current document; only OBJECT_PATH ids are
                    // kept, in selection order.
                    ObjectType ot = doc.GetObjectType(id);
                    if (ot == ObjectType.OBJECT_PATH)
                        paths.Add(id);
                }
            }
            return paths;
        }
    }
}
