using System;
using System.Collections.Generic;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.OCC.Algo;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// Operation class for executing the operation "combine to polygons"
    /// </summary>
    sealed class OperationCombinePolygons : OperationTransaction, IObjectsModifier, IObjectsCreator
    {
        #region Algos
        /// <summary>
        /// model for the combination of paths
        /// </summary>
        EditPathModel myCombinePath;

        /// <summary>
        /// model for the conversion of geom objects to path objects
        /// </summary>
        ConvertGeomObjectModel myConvertToPolygons;
        #endregion Algos

        #region IObjectsModifier

        public event EventHandler<ObjectModifiedEventArgs> ObjectsModified;

        #endregion IObjectsModifier

        #region IObjectsCreator

        public event EventHandler<ObjectCollectionEventArgs> NewObjectsCreated;

        #endregion IObjectsCreator

        /// <summary>
        /// Constructor, inits variables, but doesn't execute the operation
        /// </summary>
        public OperationCombinePolygons()
               : base(OperationID.Combine)
        {
            // Both models start on the current document and are switched together in
            // OnDocumentSet, so they always work on the same document.
            myCombinePath = new EditPathModel(UILogicController.Document as OccDocument);
            myConvertToPolygons = new ConvertGeomObjectModel(UILogicController.Document as OccDocument);

            // listen to event DocumentSet
            UILogicController.Instance.DocumentSet += OnDocumentSet;
        }

        /// <summary>
        ///		Is called when the event 'DocumentSet' is invoked
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="args">base event arguments</param>
        private void OnDocumentSet(object sender, Core.Utility.EventArgs.DocumentEventArgs args)
        {
            OccDocument document = null;
            if (args != null)
            {
                document = args.Document as OccDocument;
            }

            myCombinePath.Document = document;
            myConvertToPolygons.Document = document;
        }

        /// <summary>
        /// Starts the operation.
        /// 1st step: combine selected geom objects
        /// 2nd step: transform closed paths into polygons
        /// </summary>
        protected override void startOperation()
        {
            var messageController = UILogicController.MessageController;
            IList<int> selectedObjs = UILogicController.SelectionController.Selected(ViewType.GEOM2D);
            // Only flashes and polylines take part; with none selected the operation aborts
            // without opening a transaction.
            IList<int> selectedGeomObjs = filterSelected(selectedObjs);
            if (selectedGeomObjs == null || selectedGeomObjs.Count == 0)
            {
                messageController.AddMessage(MSG_TYPE.WARNING, TranslationController.tr("MSG_CAN_NOT_COMBINE_TO_POLYGON", this));

                // Aborts operation
                Abort();
                return;
            }

            bool result = false;
            IList<int> _newPolygons = new List<int>();
            IList<int> _convertedGeomObjs = new List<int>();
            IList<int> deletedGeomObjs = new List<int>();

            // Combine uses the minimum isolation width, not the minimum path width used by the
            // path conversion.
            double minWidth = UILogicController.PreferencesController.GetDoubleValue(null, PreferencesKeys.MINIMUM_ISOLATION_WIDTH);
            openTransaction();
            try
            {
                // The true argument and the deletedGeomObjs output let the combine report which
                // source objects it consumed.
                result = myCombinePath.CombinePath(selectedGeomObjs, minWidth, _convertedGeomObjs, _newPolygons, true, deletedGeomObjs);
            }
            catch (Exception e)
            {
                abortTransaction();
                messageController.AddMessage(MSG_TYPE.ERROR, TranslationController.tr("MSG_EXCEPTION_COMBINING", this), e);

               // Aborts operation
                Abort();
                return;
            }

            if (!result)
            {
                abortTransaction();
                messageController.AddMessage(MSG_TYPE.WARNING, myCombinePath.ErrorMessage);

                // Aborts operation
                Abort();
                return;
            }

            // Objects the combine could not process are reported as info, with the model's
            // message, and removed from the selection so the conversion step never sees them.
            if (myCombinePath.UnprocessedIDs != null)
            {
                messageController.AddMessage(MSG_TYPE.INFO, myCombinePath.ErrorMessage, myCombinePath.UnprocessedIDs);
                foreach (int id in myCombinePath.UnprocessedIDs)
                {
                    if (selectedGeomObjs.Contains(id))
                    {
                        selectedGeomObjs.Remove(id);
                    }
                }
            }

            // Objects consumed by the combine are removed from the list, because they are deleted
            // below and must not reach the conversion.
            foreach (int id in deletedGeomObjs)
            {
                if (selectedGeomObjs.Contains(id))
                {
                    selectedGeomObjs.Remove(id);
                }
            }

            // Remove the deleted ids because the deleted objects may not
            // be used during the next usage of the algorithms
            deleteObjects(deletedGeomObjs);

            // We clear it because it is filled again by the conversion
            deletedGeomObjs.Clear();

            // After uniting all the selected objects we call convert
            // convert finds the closed outlines and converts them from paths to polygons
            IList<int> _newPolygons2 = new List<int>();
            {
                // Receives how many polygons the conversion produced; it picks the singular or
                // plural text for the final message.
                int newPolManyCount = 0;

                // Get minimum width from settings
                double minWidth2 = UILogicController.PreferencesController.GetDoubleValue(null, PreferencesKeys.MINIMUM_PATH_WIDTH);
                try
                {
                    // The same transaction spans both steps, so a conversion failure also rolls
                    // back the combine and its deletions.
                    result = myConvertToPolygons.Convert(selectedGeomObjs, minWidth2, true, out newPolManyCount, _newPolygons2, _convertedGeomObjs, deletedGeomObjs);
                }
                catch (Exception exception)
                {
                    abortTransaction();
                    messageController.AddMessage(MSG_TYPE.ERROR, TranslationController.tr("MSG_EXCEPTION_CONVERTING", this), exception);
                    Abort();
                    return;
                }

                if (!result)
                {
                    abortTransaction();
                    messageController.AddMessage(MSG_TYPE.INFO, myConvertToPolygons.ErrorMessage);
                    Abort();
                    return;
                }

                // Remove source object of the combine and convert-operations.
                // Because they will be replaced by NEW objects.
                deleteObjects(deletedGeomObjs);
                // Deletions and conversions are committed as one undoable unit.
                commitTransaction();

                string renew = string.Empty;
                // Counts of zero or one use the first text, two or more the second.
                if (newPolManyCount < 2)
                {
                    renew = TranslationController.tr("MSG_SUBSTR_1", this);
                }
                else
                {
                    renew = TranslationController.tr("MSG_SUBSTR_2", this);
                }

                List<int> allSuccessfulIDs = new List<int>();
                // New polygons come first, then converted objects; this list becomes the new
                // selection.
                if (_newPolygons2 != null && _newPolygons2.Count > 0)
                {
                    allSuccessfulIDs.AddRange(_newPolygons2);
                }
                if (_convertedGeomObjs != null && _convertedGeomObjs.Count > 0)
                {
                    allSuccessfulIDs.AddRange(_convertedGeomObjs);
                }

                messageController.AddMessage(MSG_TYPE.NORMAL, string.Format(TranslationController.tr("MSG_COMBINE_DONE", this), newPolManyCount, renew), allSuccessfulIDs);

                // notify about the modified polygons
                if (ObjectsModified != null)
                {
                    // Converted objects are announced for both the geometry and job views.
                    ObjectsModified(this, new ObjectModifiedEventArgs(ViewType.GEOM2D, _convertedGeomObjs));
                    ObjectsModified(this, new ObjectModifiedEventArgs(ViewType.JOB, _convertedGeomObjs));
                }

                // select new polygons 
                UILogicController.SelectionController.SetSelected(allSuccessfulIDs);

                // create new polygons in document
                if (NewObjectsCreated != null && _newPolygons2.Count > 0)
                {
                    // Creation is only announced when at least one new polygon exists.
                    NewObjectsCreated(this, new ObjectCollectionEventArgs(_newPolygons2));
                }

                Commit();
            }
        }

        /// <summary>
        /// filters all unqualified objects and returns only flashes and polylines
        /// </summary>
        /// <param name="selectedObjs">selected objects</param>
        /// <returns>filtered list</returns>
		private IList<int> filterSelected(IList<int> selectedObjs)
        {
            IDocument doc = UILogicController.Document;
            IList<int> geomObjs = new List<int>();

            if (selectedObjs != null)
            {
                foreach (int objID in selectedObjs)
                {
                    // Only Flash and POLYLINE objects pass; all other types are dropped silently.
                    switch (doc.GetObjectType(objID))
                    {
                        case ObjectType.Flash:
                        case ObjectType.POLYLINE:
                            geomObjs.Add(objID);
                            break;
                    }
                }
            }

            return geomObjs;
        }

        /// <summary>
        /// Is the following operation valid?
        /// </summary>
        /// <param name="theOtherOperationID">the other OperationID</param>
        /// <returns>true if valid</returns>
        public override bool IsValid(int theOtherOperationID)
        {
            // Only an object-route operation may follow this one.
            return theOtherOperationID == (int)OperationID.LayoutSrvObjectRoute;
        }
    }
}
