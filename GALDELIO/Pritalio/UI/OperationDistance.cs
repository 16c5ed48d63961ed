/*
 * Measures two distances between a pair of document objects, shows the values in a FormDistance
 * dialog and draws two temporary line primitives in the 2D view. The pair of object IDs lives in
 * two fields that are filled from three sources: the first objects found in the document on
 * resume, the current selection, and picks made in the dialog. processSelected decides which slot
 * each pick fills. Once both IDs are valid, it asks MeasurementModel for the center and minimum
 * distances and draws the returned segments; otherwise it erases the lines and sets the dialog
 * values to zero. Resume creates the temporary primitives, while suspend and stop remove them and
 * reset the IDs to InvalidID.
 */
using System;
using System.Collections.Generic;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common;
using GALDELIO.Pritalio.OCC.Algo;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI.View3D;
using System.Drawing;
using GALDELIO.Core.UI;

namespace GALDELIO.Pritalio.UI
{
	/// <summary>
	/// Operation measuring the distance between two objects.
	/// </summary>
	internal sealed class OperationDistance : OperationController
    {
		/// <summary>
		/// IDs of the two temporary LINE primitives, or InvalidID while none exist. The center ID
		/// shows the first segment returned by ComputeDistance in red, and the min-distance ID
		/// shows the second in yellow-green.
		/// </summary>
		private int myCurrentMinDistId;
		private int myCurrentCenterId;		
		/// <summary>
		/// IDs of the two objects being measured; InvalidID marks an empty slot.
		/// </summary>
		private int myFirstObjId;		
        private int mySecondObjId;

		/// <summary>
		/// Computes the distances; OnDocumentSet keeps its Document in step with the controller.
		/// </summary>
		private MeasurementModel myAlgo;

		/// <summary>
		/// Constructor
		/// </summary>
		public OperationDistance() : base((int)OperationType.OPERATION_DISTANCE)
		{
			// Changes made in the dialog's object choices are routed through
			// onDialogObjectModified into the same processSelected logic that handles the view
			// selection.
			OperationView = new FormDistance();
			(OperationView as FormDistance).ObjectsChanged += new System.EventHandler(onDialogObjectModified);
			myCurrentMinDistId = BaseModel.InvalidID;
			myCurrentCenterId = BaseModel.InvalidID;			
            myFirstObjId = BaseModel.InvalidID;
            mySecondObjId = BaseModel.InvalidID;
			OccDocument aDocument = UILogicController.Document as OccDocument;			
			myAlgo = new MeasurementModel(aDocument);

            UILogicController.Instance.DocumentSet += new EventHandler<Core.Utility.EventArgs.DocumentEventArgs>(OnDocumentSet); 
		}

        /// <summary>
        /// Reacts on a document set event
        /// </summary>
        private void OnDocumentSet(object sender, Core.Utility.EventArgs.DocumentEventArgs args)
        {
            OccDocument theDocument = null;
            if (args != null)
            {
                theDocument = args.Document as OccDocument;
            }
            // A null args, or a document that is not an OccDocument, leaves the model with a null
            // Document.
            myAlgo.Document = theDocument;
        }


		/// <summary>
		/// Control for start operation 
		/// </summary>
		protected override void startOperation()
		{
			// The IDs are reset first so that resumeOperation can create fresh primitives,
			// pre-fill the pair from the document and apply the current selection before the
			// dialog appears.
			myCurrentMinDistId = BaseModel.InvalidID;
			myCurrentCenterId = BaseModel.InvalidID;			
			myFirstObjId = BaseModel.InvalidID;
            mySecondObjId = BaseModel.InvalidID;
			resumeOperation();			
			base.OperationView.ShowView(UILogicController.MainFrame);
		}

		/// <summary>
		/// Control for stop operation 
		/// </summary>
		protected override void stopOperation()
		{			
			// Suspending first removes the temporary lines while their IDs are still known; only
			// afterwards are all four IDs cleared.
			suspendOperation();
			myCurrentMinDistId = BaseModel.InvalidID;
			myCurrentCenterId = BaseModel.InvalidID;
			myFirstObjId = BaseModel.InvalidID;
			mySecondObjId = BaseModel.InvalidID;
		}
		
		/// <summary>
		/// Control for resume suspended operation
		/// </summary>
		protected override void resumeOperation()
		{
            ViewController aView = OperationUtilities.GetView2D();
			// Primitives are created only when both IDs are invalid, so a repeated resume does not
			// add a second pair of lines.
			if (aView != null && myCurrentCenterId == BaseModel.InvalidID && myCurrentMinDistId == BaseModel.InvalidID)
			{
                myCurrentCenterId = aView.DisplayerPrimitives.CreateTemporary(PrimitiveType.LINE);
                myCurrentMinDistId = aView.DisplayerPrimitives.CreateTemporary(PrimitiveType.LINE);
			}
			// The document-based defaults are set first; SelectionChanged may then overwrite them
			// with the user's current selection.
			fillInitObjects();
			SelectionChanged();
		}
		
		/// <summary>
		/// Control for suspend operation 
		/// </summary>
		protected override void suspendOperation()
		{			
            ViewController aView = OperationUtilities.GetView2D();
            if (aView != null)
			{
				// If either primitive exists, both are removed and the temporary context is
				// refreshed so that the lines disappear from the view.
				if (myCurrentCenterId != BaseModel.InvalidID || myCurrentMinDistId != BaseModel.InvalidID)
				{
					aView.DisplayerPrimitives.RemoveTemporary(myCurrentCenterId);
					aView.DisplayerPrimitives.RemoveTemporary(myCurrentMinDistId);
					myCurrentCenterId = BaseModel.InvalidID;
					myCurrentMinDistId = BaseModel.InvalidID;
					aView.DisplayerPrimitives.UpdateTemporaryContext();
				}
				aView.UpdateView();
			}
			processSelected(null);
		}

		/// <summary>
		/// Performs actions when a dialog object has been modified
		/// </summary>
		/// <param name="sender">The sender</param>
		/// <param name="e">Event data</param>
		private void onDialogObjectModified(object sender, System.EventArgs e)
		{
			IList<int> aSelObjs = new List<int>();
			FormDistance aDialog = OperationView as FormDistance;
			// The dialog's IsFirstObjectSelected flag decides which of its two objects is sent.
			// processSelected then receives a one-element list, and for a single ID it uses the
			// same flag to choose the slot.
			if (aDialog.IsFirstObjectSelected)
			{
				int anObjID = (aDialog.FirstObject as BaseDescriptorObject).ID;
				aSelObjs.Add((aDialog.FirstObject as BaseDescriptorObject).ID);
			}
			else
			{
				int anObjID = (aDialog.SecondObject as BaseDescriptorObject).ID;
				aSelObjs.Add((aDialog.SecondObject as BaseDescriptorObject).ID);
			}
			processSelected(aSelObjs);
		}
				
		#region IContracts.ISelectionController

		/// <summary>
		/// Reacts on the change of the selection state
		/// </summary>
		public override void SelectionChanged()
		{			
			processSelected(UILogicController.SelectionController.Selected());
		}

		/// <summary>
		/// Process the 'selected ojbects'
		/// </summary>
		/// <param name="selectedObjs">The selected objects.</param>
		private void processSelected(IList<int> selectedObjs)
		{
			FormDistance aDialog = OperationView as FormDistance;
			IDocument aDocument = UILogicController.Document;
			if (aDocument != null && myAlgo != null && selectedObjs != null)
			{
                ViewController aView = OperationUtilities.GetView2D();
				int aSelCount = selectedObjs.Count;
				if (aSelCount > 0 && aView != null)
				{				
					// Both slots are refilled from the selection when both are empty or when two
					// or more objects are selected. For example, a selection of [7, 9, 12] gives
					// first = 7 and second = 9, and 12 is ignored.
					if (((myFirstObjId == BaseModel.InvalidID && mySecondObjId == BaseModel.InvalidID) || aSelCount > 1))
					{
                        myFirstObjId = selectedObjs[0];
                        aDialog.FirstObject = new BaseDescriptorObject(myFirstObjId, aDocument.GetObjectName(myFirstObjId));
                        if (aSelCount > 1)
                        {
                            mySecondObjId = selectedObjs[1];
					        aDialog.SecondObject = new BaseDescriptorObject(mySecondObjId, aDocument.GetObjectName(mySecondObjId));
                        }
                    }

				    // A single pick goes into the slot the dialog marks as active, and the active
				    // flag then moves to the other slot, so successive picks alternate. For
				    // example, with first active, picking 5 sets first = 5 and activates second;
				    // picking 8 next sets second = 8 and activates first again.
				    if (aSelCount == 1)
				    {
					    int aSelObjId = selectedObjs[0];
					    BaseDescriptorObject aSelObj = new BaseDescriptorObject(aSelObjId, aDocument.GetObjectName(aSelObjId));;
					    if (aDialog.IsFirstObjectSelected)
					    {
						    myFirstObjId = aSelObjId;
						    aDialog.FirstObject = aSelObj;
                            aDialog.IsSecondObjectSelected = true;
                        }
					    else
					    {
						    mySecondObjId = aSelObjId;
						    aDialog.SecondObject = aSelObj;
						    aDialog.IsFirstObjectSelected = true;
                        }						
					}

					// Distances are computed only when both slots hold valid IDs.
					if (myFirstObjId != BaseModel.InvalidID && mySecondObjId != BaseModel.InvalidID)
					{
						IMessageController aController = UILogicController.MessageController;
						try
						{
							double aCentDist = 0.0;
							double aMinDist = 0.0;
							// Each array is preallocated with two points because ComputeDistance
							// fills the arrays in place instead of returning new ones.
							Point2D[] aMinDistPontsFirst = new Point2D[]{new Point2D(), new Point2D()}; 
							Point2D[] aMinDistPontsSecond = new Point2D[]{new Point2D(), new Point2D()}; 
							bool aRet = myAlgo.ComputeDistance(myFirstObjId, mySecondObjId, out aCentDist, out aMinDist, aMinDistPontsFirst, aMinDistPontsSecond);
							if (aRet)
							{
                                aDialog.CenterDistance = aCentDist;
								// Each segment is drawn into its preassigned temporary primitive,
								// so a new measurement replaces the old lines instead of adding
								// new ones.
								DisplayEdge(aMinDistPontsFirst, Color.Red, myCurrentCenterId);
                                aDialog.MinDistance = aMinDist;
								DisplayEdge(aMinDistPontsSecond, Color.YellowGreen, myCurrentMinDistId);
							}
							else
							{
								// On a false result, the model's message is shown and the method
								// returns before the temporary context refresh at the end.
								aController.AddMessage(MSG_TYPE.INFO, myAlgo.ErrorMessage);
								return;
							}
						}
						catch (Exception ex)
						{
							// An exception is reported as an error and execution then continues to
							// the context refresh below.
							aController.AddMessage(MSG_TYPE.ERROR, TranslationController.tr("MSG_COMPUTE_DISTANCE_FILED", "OperationDistance"),  ex);
						}
					}
					else
					{
                        // With only one slot filled there is nothing to measure, so both lines are
                        // erased and the dialog values are set to zero.
                        aView.DisplayerPrimitives.EraseTemporary(myCurrentCenterId);
						aView.DisplayerPrimitives.EraseTemporary(myCurrentMinDistId);	
					    aDialog.CenterDistance = 0;
						aDialog.MinDistance = 0;
					}
                }
				else if (aSelCount < 1 && aView != null)
				{
					// An empty selection clears the lines and the dialog values in the same way.
					aView.DisplayerPrimitives.EraseTemporary(myCurrentCenterId);
					aView.DisplayerPrimitives.EraseTemporary(myCurrentMinDistId);
					aDialog.CenterDistance = 0;
					aDialog.MinDistance = 0;
				}

				if (aView != null)
				{
					// Applies the preceding display and erase calls on the temporary primitives to
					// the view.
					aView.DisplayerPrimitives.UpdateTemporaryContext();
				}
			}
		}

		#endregion
		/// <summary>
		/// Initializes the available objects in the dialog
		/// </summary>
		private void fillInitObjects()
		{
			FormDistance aDialog = OperationView as FormDistance;
			// get objects from document
			IList<BaseDescriptorObject> aList = new List<BaseDescriptorObject>();
			IDocument aDocument = UILogicController.Document;
			// Candidates are collected in the order polylines, then image objects, then arcs. The
			// first two candidates become the default pair; for example, with no polylines, image
			// 4 and arc 6, the result is first = 4 and second = 6.
			foreach(int anObjID in aDocument.GetObjects(ObjectType.POLYLINE))
			{
				aList.Add(new BaseDescriptorObject(anObjID, aDocument.GetObjectName(anObjID)));
			}
			foreach(int anObjID in aDocument.GetObjects(ObjectType.IMAGE_OBJECT))
			{
				aList.Add(new BaseDescriptorObject(anObjID, aDocument.GetObjectName(anObjID)));
			}
			foreach(int anObjID in aDocument.GetObjects(ObjectType.ARC))
			{
				aList.Add(new BaseDescriptorObject(anObjID, aDocument.GetObjectName(anObjID)));
			}

			// With no candidates, the two IDs keep whatever values they had before.
			if (aList.Count > 0)
			{
				myFirstObjId = aList[0].ID;
				if (aList.Count > 1)
				{
					mySecondObjId = aList[1].ID;
				}
			}
			
			aDialog.InitObjectCollections(asArray(aList));
		}

		/// <summary>
		/// Converts a IList<BaseDescriptorObject> to an Array
		/// </summary>
		/// <param name="list">The list to convert</param>
		/// <returns>The converted list</returns>
		private object[] asArray(IList<BaseDescriptorObject> list)
		{
			// A null list yields an empty array rather than null.
			BaseDescriptorObject[] anArray = null;
			if (list != null)
			{
				anArray = new BaseDescriptorObject[list.Count];
				list.CopyTo(anArray, 0);			
			}
			else
			{
				anArray = new BaseDescriptorObject[0];
			}
			return anArray;
		}

		/// <summary>
		/// Displays non-persistent edge
		/// </summary>
		/// <param name="thePnt">The points of edge</param>
		/// <param name="theColor">The color</param>
		/// <param name="theTmpObjID">The tmp Id which was used for displaying</param>
		private void DisplayEdge(Point2D[] thePnt, Color theColor, int theTmpObjID)
		{
			ViewController aView = OperationUtilities.GetView2D();
			if (aView != null)
			{
				// The two endpoints are flattened as x0, y0, x1, y1, so thePnt must contain at
				// least two points.
				IList<double> aPointList = new List<double>(4);
				aPointList.Add(thePnt[0].X);
				aPointList.Add(thePnt[0].Y);
				aPointList.Add(thePnt[1].X);
				aPointList.Add(thePnt[1].Y);
				aView.DisplayerPrimitives.DisplayTemporary(theTmpObjID, aPointList, theColor);
			}			
		}

		/// <summary>
		/// Commit operation (finish in successful way)
		/// </summary>
		protected override void commitOperation()
		{
		}
		/// <summary>
		/// Abort operation (finish in unsuccessful way)
		/// </summary>
		protected override void abortOperation()
		{
		}
	}
}
