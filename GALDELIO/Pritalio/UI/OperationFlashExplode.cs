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
	/// Operation class for executing the operation "explode flashes"
	/// </summary>
	sealed class OperationFlashExplode : OperationTransaction, IObjectsCreator
	{
		#region IObjectsCreator

		public event EventHandler<ObjectCollectionEventArgs> NewObjectsCreated;

		#endregion IObjectsCreator

		#region Algos

		/// <summary>
		/// model for the edit of flashes
		/// </summary>
		FlashModel myFlashModel;

		#endregion Algos

		/// <summary>
		/// Constructor, inits variables, but doesn't execute the operation
		/// </summary>
		public OperationFlashExplode() : base(OperationID.FlashExplode)
		{
			myFlashModel = new FlashModel((UILogicController.Document as OccDocument));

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

			myFlashModel.Document = document;
		}

		/// <summary>
		/// Starts the operation.
		/// Explodes the selected flashes
		/// </summary>
		protected override void startOperation()
		{
			// Expects the selection to contain a Flash group; without one the operation warns and
			// aborts before any transaction is opened.
			var messageController = UILogicController.MessageController;
            var progressBar = UILogicController.MainFrame.Progressable;
			var selectGroups = UILogicController.SelectionController.SelectedByTypes();
			if (!selectGroups.ContainsKey(ObjectType.Flash))
			{
				messageController.AddMessage(MSG_TYPE.WARNING, TranslationController.tr("MSG_NO_FLASH_SELECTED", this));
				Abort();
				return;
			}
			var flashIds = selectGroups[ObjectType.Flash];

            int stepsAmount = 2;
            progressBar.Reset(TranslationController.tr("OPERATION_NAME", this), stepsAmount);
			// Fortschritt:
			progressBar.SetValue(1);

			IList<int> flashGeomObjIds = new List<int>();
            IList<int> outFlashIds = new List<int>();
            // A transaction left open by an earlier run is discarded first, so the explode result
            // is never merged into leftover changes.
            if (hasOpenTransaction())
            {
                abortTransaction();
            }
            openTransaction();
			// Boolean that contains the result of the explode algorithm
			bool result = false;
			string errorMessage = string.Empty;
			// An exception leaves result false, so the failure branch below rolls the transaction
			// back and aborts.
			try
			{
				result = myFlashModel.Explode(flashIds, out flashGeomObjIds, out outFlashIds);
				errorMessage = myFlashModel.ErrorMessage;
			}
			catch (Exception e)
			{
				string exceptionMessage = TranslationController.tr("MSG_EXCEPTION_EXPLODING_FLASH", this);

				messageController.AddMessage(MSG_TYPE.ERROR, exceptionMessage, e);
			}

            // The bar is reset before branching so it is cleared on both failure and success
            // paths.
            progressBar.Reset();
			if (!result)
			{
				abortTransaction();

				// The model may fail without an error message; then only the abort is visible to
				// the user.
				if (!string.IsNullOrEmpty(errorMessage))
				{
					messageController.AddMessage(MSG_TYPE.WARNING, errorMessage);
				}
				// Aborts operation
				Abort();
				return;
			}
			// Fortschritt:
            progressBar.SetValue(stepsAmount);

			// The source flashes are deleted inside the open transaction, so undo restores them
			// together with removing the new geometry.
			deleteObjects(outFlashIds);

			// announce the newly created objects
			if (flashGeomObjIds.Count > 0 && NewObjectsCreated != null)
			{
				NewObjectsCreated(this, new ObjectCollectionEventArgs(flashGeomObjIds));
			}

			commitTransaction();

            // The count shown is the number of created geometry objects, not the number of flashes
            // exploded.
            messageController.AddMessage(MSG_TYPE.NORMAL, string.Format(TranslationController.tr("MSG_EXPLODING_DONE", this), flashGeomObjIds.Count), flashGeomObjIds);
			Commit();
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
