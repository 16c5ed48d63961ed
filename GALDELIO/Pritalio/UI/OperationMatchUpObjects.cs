/*
 * Moves the selected copper, endmill and solder paste layer objects so that each one's center
 * lands on the center of a chosen reference object. Selection changes fill either the objects to
 * align or the reference, depending on the mode the view is in. Apply repeats the move for each
 * object inside one transaction and reports how many moves succeeded and how many failed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI;
using EventArgs = System.EventArgs;

namespace GALDELIO.Pritalio.UI
{
	internal class OperationMatchUpObjects : OperationTransaction, IObjectsModifier
	{
		/// <summary>
		/// Only these object types can be aligned or picked as the reference; the order sets the
		/// order of the filtered selection.
		/// </summary>
		private readonly ObjectType[] myMovedObjectTypes;
		private IList<int> myObjectsToAlign;
		/// <summary>
		/// Reference object ID; InvalidID until the user selects one.
		/// </summary>
		private int myRefObject;
		private Point2D myStartPnt;
		private Point2D myEndPnt;
		private TransformModel myTransformModel;

		public event EventHandler<ObjectModifiedEventArgs> ObjectsModified;

		public OperationMatchUpObjects() 
			: base((int)OperationID.MatchObjects)
		{
			myMovedObjectTypes = new [] { 
				ObjectType.CopperLayer, 
				ObjectType.EndmillLayer, 
				ObjectType.SolderPasteLayer };
			OperationView = new FormMatchUpObjects();
			myStartPnt = new Point2D();
			myEndPnt = new Point2D();
			myTransformModel = new TransformModel((UILogicController.Document as OccDocument));
			UILogicController.Document.OperationDocumentSet += onDocumentSet;
		}
		private void onDocumentSet(object sender, Core.Utility.EventArgs.DocumentEventArgs args)
		{
			OccDocument doc = null;
			if (args != null)
			{
				doc = (args.Document as OccDocument);
			}

			myTransformModel.Document = doc;
		}
		protected override void startOperation()
		{
			// Resetting both targets makes Apply refuse to run until the user defines them again.
			myRefObject = BaseModel.InvalidID;
			myObjectsToAlign = null;
			(OperationView as FormMatchUpObjects).Clear();
			OperationView.ShowView(UILogicController.MainFrame);
		}
		public override void SelectionChanged()
		{
			FormMatchUpObjects currentView = (OperationView as FormMatchUpObjects);
			IList<int> selected = filterSelectedObjects();

			// An empty filtered selection changes neither target, so earlier choices survive
			// selecting unrelated objects.
			if (selected != null && selected.Count > 0)
			{
				if (currentView.IsDefineObjectToAlign)
				{
					myObjectsToAlign = selected;
					if (selected.Count > 1)
					{
						double x, y, z;
						// The group center is only shown in the view; Apply moves each object by
						// its own center.
						myTransformModel.GetCenter(selected, out x, out y, out z);
						myStartPnt = new Point2D(x, y);
						string nameMany = string.Format(TranslationController.tr("MSG_MANY_OBJECTS_SELECTED", this), selected.Count);
						currentView.SetCenterPoint(nameMany, myStartPnt.X, myStartPnt.Y, true);
					}
					else
					{
						myStartPnt = getCenterPointOfObject(selected[0]);
						currentView.SetCenterPoint(UILogicController.Document.GetObjectName(selected[0]), myStartPnt.X, myStartPnt.Y, true);
					}
				}
				else
				{
					// Only the first matching selected object becomes the reference.
					myRefObject = selected[0];
					myEndPnt = getCenterPointOfObject(selected[0]);
					currentView.SetCenterPoint(UILogicController.Document.GetObjectName(selected[0]), myEndPnt.X, myEndPnt.Y, false);
				}
			}
		}
		protected override void onViewApply(object theSender, EventArgs theArgs)
		{
			if (myObjectsToAlign == null || myObjectsToAlign.Count == 0 || BaseModel.InvalidID == myRefObject)
			{
				UILogicController.MessageController.AddMessage(MSG_TYPE.mtERROR, TranslationController.tr("MSG_OBJECTS_ARE_NOT_DEFINED", this));
				return;
			}
			// Reads the reference center again, since it may have changed after it was selected.
			myEndPnt = getCenterPointOfObject(myRefObject);
			int success = 0;
			int failed = 0;
            List<int> modifiedObjects = new List<int>();
			openTransaction();
			foreach (int selectedObject in myObjectsToAlign)
			{
				myStartPnt = getCenterPointOfObject(selectedObject);
				// Each object is moved separately from its own center to the reference center, so
				// several objects end up sharing one center point.
				if (myTransformModel.Translate(new List<int> { selectedObject }, myStartPnt.X, myStartPnt.Y, 0, myEndPnt.X, myEndPnt.Y, 0))
				{
					success++;
					modifiedObjects.Add(selectedObject);
				}
				else
					failed++;
			}
			// A single successful move is enough to commit; otherwise the transaction is rolled
			// back.
			if (success > 0)
				commitTransaction();
			else
				abortTransaction();
            // No successes gives a warning even if moves failed; for example 2 succeeded and 1
            // failed gives an error, and 0 succeeded and 2 failed gives a warning.
            MSG_TYPE type = MSG_TYPE.mtSUCCESS;
            if (failed > 0)
                type = MSG_TYPE.mtERROR;
            if (success == 0)
                type = MSG_TYPE.mtWARNING;
            // Raised even when the list is empty and the transaction was aborted.
            raiseModified(modifiedObjects);
            UILogicController.MessageController.AddMessage(type, string.Format(TranslationController.tr("MSG_OBJECTS_REPORT", "OperationMatchUpObjects"), success, failed));
		}
		protected override void stopOperation()
		{
			// Clears the selection when the operation stops.
			UILogicController.SelectionController.SetSelected(new List<int>());
		}

		private Point2D getCenterPointOfObject(int theObjectId)
		{
			double x, y, z;
			myTransformModel.GetCenter(new List<int> { theObjectId }, out x, out y, out z);
			return new Point2D(x, y);
		}
		/// <summary>
		/// Always returns a list, which is empty when nothing of the movable types is selected.
		/// </summary>
		private IList<int> filterSelectedObjects()
		{
			List<int> filteredObjects = new List<int>();
			IDictionary<ObjectType, IList<int>> selected = UILogicController.SelectionController.SelectedByTypes();
			if (selected != null)
			{
				foreach (ObjectType type in myMovedObjectTypes)
				{
					if (selected.ContainsKey(type))
					{
						filteredObjects.AddRange(selected[type]);
					}
				}
			}
			return filteredObjects;
		}
		protected void raiseModified(IList<int> aModifiedObjects)
        {
            // An empty list is still raised as long as there are subscribers.
            if (ObjectsModified != null && aModifiedObjects != null)
            {
                ObjectsModified(this, new ObjectModifiedEventArgs(ViewType.None,
                    ObjectModifiedEventArgs.ViewUpdateType.AllViews, aModifiedObjects));
            }
        }
	}
}
