using System;
using System.Collections.Generic;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.UI;


namespace GALDELIO.Pritalio.UI
{
	/// <summary>
	///       <para>Use this operation to activate or deactivate toolpaths</para>
	///     </summary>
	///
	public class OperationActivateToolpath : OperationTransaction, IObjectsModifier 
	{
		private const int DeactivateOperationId = 1164;

		/// <summary>
		/// Creates the activating or, with the deactivating id, the deactivating command.
		/// </summary>
		public OperationActivateToolpath(int theOperationId)
			: base(theOperationId)
		{
		}

		#region IObjectsModifier Members

		public event EventHandler<ObjectModifiedEventArgs> ObjectsModified;
		protected void raiseModified(IList<Int32> theObjects)
		{
			if (theObjects != null && theObjects.Count > 0 && ObjectsModified != null)
				ObjectsModified(this, new ObjectModifiedEventArgs(ViewType.Toolpath, ObjectModifiedEventArgs.ViewUpdateType.Redisplay, theObjects));
		}

		#endregion

		/// <summary>
		/// Virtual Statup function of base class OperationTransaction
		/// </summary>
		protected override void startOperation ()
		{
			IList<ObjectWithComponents> selectedObjectsSel = UILogicController.SelectionController.SelectedExtended();
			// An empty selection aborts before any transaction is opened, so there is nothing to
			// roll back.
			if ((selectedObjectsSel == null) || (selectedObjectsSel.Count == 0))
			{
				Abort();
				return;
			}

			openTransaction();

			// The same class serves both commands. Only this ID deactivates, and any other ID
			// activates.
			bool deactivate = (ID == DeactivateOperationId);

			ToolpathModel toolpathModel = new ToolpathModel(UILogicController.Document as OccDocument);
			ToolModel toolModel = new ToolModel(UILogicController.Document as OccDocument);

			IList<int> selectedObjects = UILogicController.SelectionController.Selected(ViewType.ToolpathView);
			List<int> selectedObjectsList = new List<int>();
			foreach (int o in selectedObjects)
			{
				// Only toolpath arrays and object models count. Every other selected type is
				// ignored.
				if (UILogicController.Document.GetObjectType(o) == ObjectType.ToolpathObject)
					selectedObjectsList.Add(o);
				else if (UILogicController.Document.GetObjectType(o) == ObjectType.ToolObject)
				{
					IList<int> list = toolModel.GetAssignedToolpaths(o);
					foreach (int id in list)
						selectedObjectsList.Add(id);
				}
			}

			List<int> changedObjectsList = new List<int>();
			// A toolpath picked directly and also assigned to a picked object appears twice here.
			// The second pass already sees the new state, so it is changed and reported only once.
			foreach (int id in selectedObjectsList)
			{
				// only change if new state is not equal to current state
				if (toolpathModel.IsDeactivated(id) != deactivate)
				{
					toolpathModel.SetIsDeactivated(id, deactivate);
					changedObjectsList.Add(id);
				}
			}
			commitTransaction();

			// This is raised after commitTransaction so listeners read the committed state. If
			// nothing changed, no event fires.
			raiseModified(changedObjectsList);
			Commit();
		}

		/// <summary>
		/// Virtuel Stopper oder Shutdownfunktion der Basisklasse OperationTransaction
		/// </summary>
		protected override void stopOperation()
		{
			base.stopOperation();
		}
	}
}
