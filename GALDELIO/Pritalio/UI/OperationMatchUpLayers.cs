/*
 * Aligns one layer onto another by moving the first layer's movable objects from a picked start
 * point to a picked end point. While active, it takes over the shared anchor point provider: it
 * switches off the provider's own anchor setting and listens to its ObjectAnchorPointChanged event
 * instead. Each pick is mapped to its parent layer and stored as either the layer to align plus
 * its start point, or the reference layer plus its end point, depending on the form. Apply filters
 * the align layer's objects and calls the inherited moveTo; stopOperation returns the provider to
 * its normal state.
 */
namespace GALDELIO.Pritalio.UI
{
	#region Using directives

	using System;
	using GALDELIO.Core.IContracts;
	using GALDELIO.Core.OCC.Common;
	using System.Collections.Generic;
	using GALDELIO.Core.UI;
	using GALDELIO.Core.Utility;

	#endregion Using directives

	/// <summary>
	/// MatchUP operation. Performs object transformations for layer matchup.
	/// </summary>
	internal class OperationMatchUpLayers : OperationAnchorZero
	{
		#region Private fields
		/// <summary>
		/// The handler is kept in a field so that the same delegate instance is added in
		/// startOperation and removed in stopOperation.
		/// </summary>
		private EventHandler<AnchorPointEventArgs> myAnchorPointHandler;
		
		private Int32 myLayerToAlign;
		
		private Point2D myStartPnt;
		
		private Int32 myRefLayer;
		
		private Point2D myEndPnt;
		
		private OperationAnchorPointProvider myAnchorPointProvider;
		#endregion Private fields
		
		#region Constructors
		/// <summary>
		/// Standard constructor
		/// </summary>
		public OperationMatchUpLayers() :
			base((Int32) OperationIDs.OPERATION_MATCH_UP_LAYERS)
		{
			// The provider is taken from the operation stack once, at construction; every later
			// call goes through this reference.
			IOperationController lOp = UILogicController.OperationStack.GetOperation((Int32) OperationIDs.OPERATION_ANCHOR_POINT_PROVIDER);
			myAnchorPointProvider = lOp as OperationAnchorPointProvider;
			
			myAnchorPointHandler = new EventHandler<AnchorPointEventArgs>(onAnchorPointChanged);

			FormMatchUpLayers lFormMUL = new FormMatchUpLayers();
			OperationView = lFormMUL;

			myStartPnt = new Point2D();
			myEndPnt = new Point2D();
		}
		#endregion Constructors
		
		#region Protected virtual methods

		/// <summary>
		/// Checks if the operation provided as parameter can still be run while this operation is active.
		/// </summary>
		/// <param name="theOtherOperationID">Other operation's unique ID</param>
		/// <returns>True if is valid</returns>
		public override Boolean IsValid(Int32 theOtherOperationID)
		{
			// Only the anchor point provider may run alongside this operation, since picks reach
			// it through the provider.
			return theOtherOperationID == (Int32) OperationIDs.OPERATION_ANCHOR_POINT_PROVIDER;
		}

		/// <summary>
		/// Start operation method.
		/// </summary>
		protected override void startOperation()
		{
			// Switching this off lets the provider report picks through its event instead of
			// moving its own anchor; stopOperation switches it back on.
			myAnchorPointProvider.DoSetAnchorPoint = false;
			myAnchorPointProvider.ObjectAnchorPointChanged += myAnchorPointHandler;
			myAnchorPointProvider.ResumeMe();
		
			// Show view
			OperationView.ShowView(UILogicController.MainFrame);
		}

		/// <summary>
		/// Reacts to changes of the selection
		/// </summary>
		public override void SelectionChanged()
		{
			myAnchorPointProvider.SelectionChanged();
		}

		/// <summary>
		/// Event handler for the anchor point changed event
		/// </summary>
		/// <param name="theSender">Sender object</param>
		/// <param name="theArgs">Event arguments</param>
		private void onAnchorPointChanged(Object theSender, AnchorPointEventArgs theArgs)
		{
			FormMatchUpLayers lFormMUL = OperationView as FormMatchUpLayers;
			// Only picks on objects that belong to a layer count; any other pick is ignored
			// without updating the form.
			Int32 lParentLayer = myLayerModel.GetObjectLayer(theArgs.ID);

			if (BaseModel.InvalidID != lParentLayer)
			{
				lFormMUL.SetAnchorPoint(
					UILogicController.Document.GetObjectName(lParentLayer), theArgs.X, theArgs.Y, lFormMUL.IsDefineLayerToAlign);

				// The form's toggle decides which role the pick fills; a later pick in the same
				// role replaces the earlier one.
				if (lFormMUL.IsDefineLayerToAlign)
				{
					myLayerToAlign = lParentLayer;
					myStartPnt.X = theArgs.X;
					myStartPnt.Y = theArgs.Y;
				}
				else
				{
					myRefLayer = lParentLayer;
					myEndPnt.X = theArgs.X;
					myEndPnt.Y = theArgs.Y;
				}
			}
		}

		/// <summary>
		/// Start on view apply
		/// </summary>
		protected override void onViewApply(object theSender, System.EventArgs theArgs)
		{
			if (BaseModel.InvalidID == myLayerToAlign || BaseModel.InvalidID == myRefLayer)
			{
				UILogicController.MessageController.AddMessage(MSG_TYPE.WARNING,
					TranslationController.tr("MSG_LAYERS_ARE_NOT_DEFINED", "OperationMatchUpLayers"));
				return;
			}

			String lLayerToAlignName = UILogicController.Document.GetObjectName(myLayerToAlign);

			// This is null only when the layer model returns null for the layer's objects; an
			// empty list still goes to moveTo.
			IList<Int32> lMovableObjects = filterNonMovableObjects(myLayerModel.GetReferencedObjects(myLayerToAlign));
			if (lMovableObjects != null)
			{
				// moveTo also returns false when start and end coincide, so that case is reported
				// as a failure too.
				Boolean lTransformOK = moveTo(lMovableObjects, myStartPnt.X, myStartPnt.Y, myEndPnt.X, myEndPnt.Y);
				if (lTransformOK)
				{
					String lRefLayerName = UILogicController.Document.GetObjectName(myRefLayer);
					
					String lSrtMsg7 = String.Format(
						TranslationController.tr("MSG_SUCCESSFULLY_ALIGNED", "OperationMatchUpLayers"),
						lLayerToAlignName, lRefLayerName);
					UILogicController.MessageController.AddMessage(MSG_TYPE.LINK, lSrtMsg7, lMovableObjects);

					raiseModified(lMovableObjects);

					// refresh the start ancor point
					FormMatchUpLayers lForm = OperationView as FormMatchUpLayers;
					// After a successful move, the aligned layer's anchor sits on the end point,
					// so the start point is updated to match; for example, start (2,3) and end
					// (7,3) leave both at (7,3).
					lForm.SetAnchorPoint(lLayerToAlignName, myEndPnt.X, myEndPnt.Y, true);
					myStartPnt.X = myEndPnt.X;
					myStartPnt.Y = myEndPnt.Y;
				}
				else
				{
					UILogicController.MessageController.AddMessage(MSG_TYPE.ERROR,
						TranslationController.tr("MSG_FAILED_TO_MOVE_OBJECTS", "OperationMatchUpLayers"), lMovableObjects);
				}
			}
			else
			{
				String lSrtMsg8 = String.Format(
					TranslationController.tr("MSG_LAYER_DOES_NOT_HAVE_MOVABLE_OBJECTS", "OperationMatchUpLayers"), lLayerToAlignName);
				UILogicController.MessageController.AddMessage(MSG_TYPE.WARNING, lSrtMsg8, myLayerToAlign);
			}
		}

		/// <summary>
		/// Stop operation method.
		/// </summary>
		protected override void stopOperation()
		{
			// These steps undo what startOperation set up on the shared provider: the flag goes
			// back on, the handler is removed, and the anchor is re-read before suspending.
			myAnchorPointProvider.DoSetAnchorPoint = true;
			myAnchorPointProvider.ObjectAnchorPointChanged -= myAnchorPointHandler;
			myAnchorPointProvider.ReadAnchorPoint();
			myAnchorPointProvider.Suspend();

			// The selection is cleared by passing an empty list.
			UILogicController.SelectionController.SetSelected(new List<Int32>());
		}
        #endregion Protected virtual methods
	}
}
