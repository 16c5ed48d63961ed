/*
 * Moves drawing objects so that the current anchor point becomes the document origin (0,0).
 * startOperation picks one of two modes by operation ID: every Pad, Track, Small and AnalyzePoint
 * object in the document, or only the movable objects referenced by the layers selected in the
 * layer viewer. Both modes call moveToAnchorPoint, which reads the anchor and passes it to moveTo.
 * moveTo translates the objects inside its own transaction, resets the anchor provider to (0,0)
 * and shifts every 3D view centre by the same offset. startOperation then raises ObjectsModified,
 * restores the selection and commits; the transform and layer models follow the current document
 * through OnDocumentSet.
 */
namespace GALDELIO.Pritalio.UI
{
	#region Using directives

	using System;
	using System.Collections.Generic;

	using GALDELIO.Core.IContracts;
	using GALDELIO.Core.OCC.Common;
	using GALDELIO.Core.UI;
	using GALDELIO.Core.Utility;
	using Core.IContracts.EventArgs;
	using GALDELIO.Core.UI.View3D;

	#endregion Using directives

	/// <summary>
	/// Also serves as the base for OperationMatchUpLayers, which reuses filterNonMovableObjects,
	/// moveTo and raiseModified with its own start and end points.
	/// </summary>
	internal class OperationAnchorZero : OperationTransaction, IObjectsModifier
	{

        #region Events

		/// <summary>
		/// Create event
		/// </summary>
        public event EventHandler<ObjectModifiedEventArgs> ObjectsModified;

        #endregion

        #region Protected variables

		/// <summary>
        /// Transformteam of objects model
        /// </summary>
        protected TransformModel myTransformModel;

        /// <summary>
        /// Layer model
        /// </summary>
        protected LayerModel myLayerModel;

        #endregion

        #region Private variables

        /// <summary>
        /// The order of this array sets the order of the collected IDs: objects are grouped by type
        /// in this order, not kept in their original selection order.
        /// </summary>
        protected ObjectType[] myMovedObjectTypes;

        #endregion

        #region Constructors

        /// <summary>
        /// Standard constructor
        /// </summary>
        /// <param name="theOperationID">operation ID</param>
        public OperationAnchorZero(Int32 theOperationID)
            : base(theOperationID)
        {
            myMovedObjectTypes = new ObjectType[]
                                {
                                    ObjectType.Pad,
                                    ObjectType.Track,
                                    ObjectType.Small,
                                    ObjectType.AnalyzePoint
                                };

            // Both models are built on the document current at construction time; OnDocumentSet
            // later retargets them when the document changes.
            myTransformModel = new TransformModel(UILogicController.Document as OccDocument);
            myLayerModel = new LayerModel(UILogicController.Document as OccDocument);

            UILogicController.Instance.DocumentSet += OnDocumentSet;
        }

        #endregion

        #region event handlers

        /// <summary>
        /// Event handler for the CurrentDocument changed event
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="args">Event arguments</param>  
        private void OnDocumentSet(Object sender, Core.Utility.EventArgs.DocumentEventArgs args)
        {
            OccDocument lDoc = null;
            // A null args leaves lDoc null, so both models are detached rather than kept on the
            // old document.
            if (args != null)
            {
                lDoc = args.Document as OccDocument;
            }

            myTransformModel.Document = lDoc;
            myLayerModel.Document = lDoc;
        }

        #endregion

        #region auxiliary methods

        /// <summary>
        /// Filters the provided non-movable objects
        /// </summary>
        /// <param name="theObjectsToFilter">objects to filter</param>
        /// <returns>the filtered selected objects</returns>
        protected IList<Int32> filterNonMovableObjects(IList<Int32> theObjectsToFilter)
        {
        	// A null input gives a null result, not an empty list, so callers must check for null.
        	List<Int32> theFilteredObjects = null;
        	if (theObjectsToFilter != null)
        	{
				theFilteredObjects = new List<Int32>(theObjectsToFilter.Count);
				// Objects are grouped by type using the layer model's document; any type missing
				// from myMovedObjectTypes is dropped.
				IDictionary<ObjectType, IList<Int32>> lSortedSelected = ObjectsUtilities.SortObjectsByType(myLayerModel.Document as IDocument, theObjectsToFilter);
				
				foreach (ObjectType lType in myMovedObjectTypes)
				{
					if (lSortedSelected.ContainsKey(lType))
					{
						theFilteredObjects.AddRange(lSortedSelected[lType]);
					}
				}
        	}
        	
            return theFilteredObjects;
        }

        #endregion

        #region Protected virtual methods

        /// <summary>
        /// Starts the operation
        /// </summary>
        protected override void startOperation()
        {
            IList<Int32> lAllTypeObjects = null;
            IList<Int32> lOriginalSelection = null;
            List<Int32> lObjects;
            Double x;
            Double y;
        	String lMessage;

        		// With any other ID neither branch runs, lAllTypeObjects stays null, no event is
        		// raised, and the operation still commits.
        		if (ID == (Int32) OperationIDs.OPERATION_MOVE_ZERO)
        		{
					lObjects = new List<Int32>();

			        // Store the original selection / order
			        lOriginalSelection = UILogicController.SelectionController.Selected();

			        // Needs to move all objects types together
			        foreach (var lType in myMovedObjectTypes) {
			             // Every object of the four types is moved, not only the selected ones, so
			             // the whole drawing shifts together.
			             lObjects.AddRange(myTransformModel.Document.GetObjects(lType));
			        }

			        // Move the objects
			        if (moveToAnchorPoint(lObjects, out x, out y)) {
			            lAllTypeObjects = lObjects;

						// Coordinates are shown in .NET fixed-point ("F") format of the current
						// culture.
						lMessage = String.Format(
							TranslationController.tr("MSG_ZERO_POINT_WAS_CHANGED", this), x.ToString("F"), y.ToString("F"));
						UILogicController.MessageController.AddMessage(MSG_TYPE.LINK, lMessage);
			        }
        		}
        		else if (ID == (Int32) OperationIDs.OPERATION_MOVE_ZERO_LAYER)
        		{
			        // Move only layer objects

			        // Get Layer View
			        LayerViewController lLayerController = null;

			        // Only the first layer-viewer view is used; when there is none, the operation
			        // aborts and returns before raising the event or committing.
			        IList<IDisplayView> lDisplayViews = UILogicController.DisplayController.DisplayViews(ViewType.VIEW_LAYERVIEWER);
			        if (lDisplayViews != null && lDisplayViews.Count > 0) {
			            lLayerController = lDisplayViews[0] as LayerViewController;
			        }
			        if (lLayerController == null) {
			            this.Abort();
			            return;
			        }

			        List<Int32> lLayerSelectedObjects = new List<int>();

			        // Collect selected layer objects
			        IList<Int32> lSelectedLayers = lLayerController.GetSelectedLayers();
			        // When no layer is selected nothing is moved, and lAllTypeObjects stays null,
			        // so no event is raised.
			        if (lSelectedLayers != null && lSelectedLayers.Count > 0) {
			            foreach (Int32 lLayerId in lSelectedLayers) {
			                // A layer whose referenced-object list is null adds nothing; its
			                // objects are filtered to the moved types before being collected.
			                IList<Int32> lMachinableObjects = filterNonMovableObjects(myLayerModel.GetReferencedObjects(lLayerId));
			                if (lMachinableObjects != null) {
			                    lLayerSelectedObjects.AddRange(lMachinableObjects);
			                }
			            }

			            // Move the objects
			            Boolean lResult = moveToAnchorPoint(lLayerSelectedObjects, out x, out y);
			            if (lResult) {
			                lAllTypeObjects = lLayerSelectedObjects;

			                // One selected layer gives a message with that layer's name; several
			                // give a message with the layer count.
			                if (lSelectedLayers.Count == 1) {
			                    lMessage = String.Format(
			                    TranslationController.tr("MSG_ZERO_POINT_OF_LAYER_WAS_CHANGED", this),
			                    myLayerModel.Document.GetObjectName(lSelectedLayers[0]), x.ToString("F"), y.ToString("F"));
			                } else {
			                    lMessage = String.Format(
			                        TranslationController.tr("MSG_ZERO_POINT_OF_LAYERS_WAS_CHANGED", this),
			                        lSelectedLayers.Count, x.ToString("F"), y.ToString("F"));
			                }
			                UILogicController.MessageController.AddMessage(MSG_TYPE.LINK, lMessage);
			            }
			        }
        		}

            // Inform about the moved objects
            raiseModified(lAllTypeObjects);

            // Undo the last selected state - because the move transation always destroys the
            // selection
            UILogicController.SelectionController.SetSelected(lOriginalSelection);

            // Commit the transaction
			Commit();
		}

        /// <summary>
        /// Raics the event
        /// </summary>
        /// <param name="aModifiedObjects">collection of modified objrcts</param>
        protected void raiseModified(IList<Int32> aModifiedObjects)
        {
            if (ObjectsModified != null && aModifiedObjects != null)
            {
                ObjectsModified(this,
                    new ObjectModifiedEventArgs(	ViewType.MVIEW_DONT_CARE,
				  									ObjectModifiedEventArgs.ViewUpdateType.VIEW_UPDATE_EVERYTHING,
                                                    aModifiedObjects));
            }
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Move all selected objects to the anchor point
        /// </summary>
        /// <param name="theObjectsToMove">objects to move</param>
        /// <param name="theX">new anchor point position x</param>
        /// <param name="theY">new anchor point position y</param>
        private Boolean moveToAnchorPoint(IList<Int32> theObjectsToMove, out Double theX, out Double theY)
        {
            // The anchor is read from the static provider at the moment of the move; its
            // coordinates are also returned so the caller can build the message text.
            Point2D lAnchorPoint = OperationAnchorPointProvider.GetAnchorPoint();

            theX = lAnchorPoint.X;
            theY = lAnchorPoint.Y;

            // The target is always the origin, so an anchor at (12.5, 4) becomes a translation of
            // (-12.5, -4).
            return moveTo(theObjectsToMove, theX, theY, 0, 0);
        }
		
		protected Boolean moveTo(IList<Int32> theObjectsToMove, Double theX1, Double theY1, Double theX2, Double theY2)
		{
			// Do not move if points are the same
			Boolean isDifferent = !OperationUtilities.AreEqual(theX1, theX2) || !OperationUtilities.AreEqual(theY1, theY2);
			
			// When the two points are equal within OperationUtilities.AreEqual, nothing is moved
			// or changed and the result is false; for example, with the anchor already at (0,0),
			// no message is shown.
			if (isDifferent) 
			{
				// Move objects if there are any
				if (theObjectsToMove != null && theObjectsToMove.Count > 0)
				{
					// Open transation for the object move
					openTransaction();
					
					// Move all objects here
					Boolean lTransformOK = myTransformModel.Translate(
			            theObjectsToMove,
			            theX1, theY1, 0,		//   from x, y, z
			            theX2, theY2, 0  		//   to x, y, z
			            );

			        // Close the Transation
			        if (!lTransformOK) {
			            // On a failed translation the inner transaction is rolled back and the
			            // method returns early, so the anchor and view centres stay unchanged.
			            abortTransaction();
			            return false;
			        }
			        commitTransaction();
				}

                // The anchor reset and view shift also run when the object list is empty, as long
                // as the points differ.
                OperationAnchorPointProvider lOp =
						UILogicController.OperationStack.GetOperation((Int32)OperationIDs.OPERATION_ANCHOR_POINT_PROVIDER) as OperationAnchorPointProvider;

                // The anchor is reset to (0,0) whatever the target point is, including when
                // OperationMatchUpLayers moves to another point.
                lOp.SetAnchorPoint(0, 0);

				Double x;
				Double y;
				IList<IDisplayView> lViews =  UILogicController.DisplayController.DisplayViews(ViewType.VIEW_3D);
				// Each 3D view centre is shifted by the same delta as the objects, so the moved
				// content stays in place on screen; for example, from (10,5) to (0,0) a centre at
				// (30,20) becomes (20,15).
				foreach (IDisplayView  lView in lViews)
				{
					if (lView is ViewController)
					{
						(((lView as ViewController).VPort) as ViewControl).Center(out x, out y);
						x += (theX2-theX1);
						y +=(theY2-theY1);
						(((lView as ViewController).VPort) as ViewControl).SetCenter(x,y, false);
					}
				}
				
				// Operation was valid - Send App message
				return true;
			}

			// False here means the points coincided, not that the transform failed.
			return false;
		}
		#endregion Protected methods
		
	}
}
