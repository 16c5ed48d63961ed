using GALDELIO.Core.UI;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.CPro2DBase.ATE;
using GALDELIO.CPro2DBase.OCC.Algo;
using System;
using System.Collections.Generic;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common;

namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>
    /// Operation filtering the curves of the selected edit path items
    /// </summary>
    internal sealed class OperationFilterCurve : OperationTransaction, IObjectsModifier
    {
        public OperationFilterCurve()
            : base((int)OperationID2DBase.FilterCurve)
        {
            myAlgo.Document = UILogicController.Document as OccDocument;
            UILogicController.Instance.DocumentSet += OnDocumentSet;
        }

        #region Members

        /// <summary>
        /// The model responsible for the algo part - data manipulation
        /// </summary>
        private EditPathModel myAlgo = new EditPathModel();

        #endregion Members

        #region Events

        /// <summary>
        /// Event that will be invoked when objects, contained in one or more layers were modified.
        /// </summary>
        public event EventHandler<ObjectModifiedEventArgs> ObjectsModified;

        #endregion Events

        #region Event Handler methods

        /// <summary>
        /// Handles the DocumentSet event of UILogicController 
        /// </summary>
        /// <param name="sender">the sender of this event</param>
        /// <param name="args">The event args, containing the document</param>
        private void OnDocumentSet(object sender, DocumentEventArgs args)
        {
            OccDocument doc = null;
            // Documents of any other type clear the model's document to null rather than keeping
            // the previous one.
            if (args != null && args.Document is OccDocument)
            {
                doc = (OccDocument)args.Document;
            }

            myAlgo.Document = doc;
        }        
        
        #endregion Event Handler methods

        #region Overrides of OperationModal

        /// <summary>
        /// Do our stuff, filter all selected objects
        /// </summary>
        protected override void startOperation()
        {
            IMessageController messageController = UILogicController.MessageController;

            // Get us all the selected edit path items
            IList<int> filter = filterSelected();

            // With no edit path items selected there is nothing to filter, so the operation aborts
            // before opening a transaction.
            if (filter == null || filter.Count == 0)
            {
                messageController.AddMessage(MSG_TYPE.MT_ERROR, TranslationController.tr(OperationFilterCurveStrings.NO_OBJECTS, this));
                Abort();
                return;
            }

            List<int> changed = new List<int>();

            // Get the radius from preferences
            double radius = UILogicController.PreferencesController.GetDoubleValue(StringConstants.FIND_TOLERANCE_RADIUS, 1037);

            // Everything from here to commitTransaction runs inside one transaction, so a failed
            // or throwing filter leaves no half-edited items behind.
            openTransaction();
                      
            try
            {
                // FilterCurve fills changed with the ids of the items it actually modified; a
                // false return means failure, with the reason in ErrorMessage.
                bool ok = myAlgo.FilterCurve(filter, radius, changed);
                if (!ok)
                {
                    // The transaction is rolled back before Abort ends the operation, so the
                    // document is restored before the error is shown.
                    abortTransaction();
                    messageController.AddMessage(MSG_TYPE.MT_ERROR, myAlgo.ErrorMessage);
                    Abort();
                    return;
                }
            }
            catch(Exception ex)
            {                
                // Any exception from the filter gets the same rollback and abort as a false
                // return, but is reported as critical together with the exception.
                abortTransaction();
                messageController.AddMessage(MSG_TYPE.MT_CRITICAL, TranslationController.tr(OperationFilterCurveStrings.ERROR, this), ex);
                Abort();
                return;
            }

            // Only reached when FilterCurve returned true without throwing.
            commitTransaction();

            // A successful run can still change nothing; then no event is raised and only a note
            // is posted.
            if(changed.Count > 0)
            {
                messageController.AddMessage(MSG_TYPE.MT_INFO, string.Format(TranslationController.tr(OperationFilterCurveStrings.DONE, this), changed.Count), changed);

                // Be nice, raise our event, so others (like the OccView) can update themselves
                if (ObjectsModified != null)
                {
                    // Views get DIRTY first and then REDRAW for the same ids, so the redraw works
                    // on the updated items.
                    ObjectsModified(this, new ObjectModifiedEventArgs(ViewType.DIRTY, changed));
                    ObjectsModified(this, new ObjectModifiedEventArgs(ViewType.REDRAW, changed));
                }
            }
            else
            {
                messageController.AddMessage(MSG_TYPE.MT_INFO, TranslationController.tr(OperationFilterCurveStrings.NO_CHANGES, this));
            }

            Commit();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Helper method to do the selection filtering.
        /// </summary>
        /// <returns></returns>
        private IList<int> filterSelected()
        {
            IList<int> filter = null;
            IDictionary<ObjectType, IList<int>> topLayers = UILogicController.SelectionController.SelectedByTypes();

            // Do we have anything?
            if (topLayers != null && topLayers.Count > 0 && topLayers.ContainsKey(ObjectType.EditPathItem))
            {
                // Only edit path items are passed on; selected objects of other types are ignored.
                filter = topLayers[ObjectType.EditPathItem];
            }

            return filter;
        }

        #endregion
    }
}
