using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using System.Collections.Generic;

namespace GALDELIO.Pritalio.UI
{
	/// <summary>
	/// Moves the anchor point to the XY centre of the selection's bounding box; Z extents are
	/// computed but never used.
	/// </summary>
	internal class OperationAnchorCenter : OperationTransaction
	{
		/// <summary>
		/// Geometrical model used to compute the bounding box of the selected objects
		/// </summary>
		protected TransformModel myTransformModel;

		/// <summary>
		/// Costructs a new OperationAnchorCenter
		/// </summary>
		/// <param name="theOperationID"></param>
		public OperationAnchorCenter(int theOperationID)
			: base(theOperationID)
		{
			myTransformModel = new TransformModel(UILogicController.Document as OccDocument);
			UILogicController.Instance.DocumentSet += OnDocumentSet;
		}

		/// <summary>
		/// Applies the given document
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		private void OnDocumentSet(object sender, DocumentEventArgs args)
		{
			myTransformModel.Document = (null != args) ? args.Document as OccDocument : null;
		}

		/// <summary>
		/// Starts the operation.
		/// </summary>
		protected override void startOperation()
		{
			//--- selected objects can come in arbirary order so we get a list of integer 
			IList<int> currentObj = null;
			currentObj = UILogicController.SelectionController.Selected();
			// Only the operation created with ID 1142 acts; any other ID, or a null selection,
			// falls through to Abort.
			if (ID == 1142 && null != currentObj)
			{
				double minX, minY, minZ, maxX, maxY, maxZ;
				bool isBoundingBoxGenerated = myTransformModel.GetBox(currentObj, out minX, out minY, out minZ, out maxX, out maxY, out maxZ);

				//--- go to next step
				if (isBoundingBoxGenerated)
				{
					// The midpoint is the average of the extremes, for example minX 2 and maxX 10
					// give 6.
					double boundingBoxMidX = (minX + maxX) * 0.5;
					double boundingBoxMidY = (minY + maxY) * 0.5;

					// set anchor point
					OperationAnchorPointProvider anchorPointProvider = UILogicController.OperationStack.GetOperation((int)OperationID.AnchorPointProvider) as OperationAnchorPointProvider;
					// The cast result is used without a null check, so this needs the anchor-point provider
					// to be an OperationAnchorPointProvider.
					anchorPointProvider.SetAnchorPoint(boundingBoxMidX, boundingBoxMidY);

					string report = string.Format(TranslationController.tr("MSG_MOVE_ANCHOR_TO_CENTER", this));
					UILogicController.MessageController.AddMessage(MSG_TYPE.APP_UPDATE, report);
					
					Commit();
					return;
				}
			}

			// Reached when no box could be computed or the guard failed, so nothing is committed.
			Abort();
		}
	}
}
