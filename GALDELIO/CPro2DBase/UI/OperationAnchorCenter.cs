using System.Collections.Generic;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Core.Utility;

namespace GALDELIO.CPro2DBase.UI
{
	/// <summary>
	/// Sets the anchor point to the center of the bounding box of the current selection
	/// and reports the new anchor to the user.
	/// </summary>
	internal class OperationAnchorCenter : OperationTransaction
	{
		private TransformModel myTransformModel;

		public OperationAnchorCenter(int theOperationID)
			: base(theOperationID)
		{
			myTransformModel = new TransformModel(UILogicController.Document as OccDocument);
			UILogicController.Instance.DocumentSet += OnDocumentSet;
		}

		#region stv2

		/// <summary>
		/// The current document has changed so set the transformation model
		/// on the new document.
		/// </summary>
		/// <param name="sender">who sent it.</param>
		/// <param name="args">the event arguments.</param> 
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void OnDocumentSet(object sender, DocumentEventArgs args)
		{
			// A null args clears the model's document instead of keeping the previous one.
			OccDocument aDocument = null;

			if (null != args)
				aDocument = args.Document as OccDocument;

			myTransformModel.Document = aDocument;
		}

		#endregion stv2

		#region methods

		/// <summary>
		/// Sets the anchor point to the center of the bounding box of the selected objects.
		/// Aborts if nothing is selected or no bounding box can be determined.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void startOperation()
		{
			IList<int> aSelection = null;
			double aMinX, aMaxX, aMinY, aMaxY, aMinZ, aMaxZ;
			bool bFoundMaxMin;
			double aCenterPointX, aCenterPointY;
			string aMessage;
			OperationAnchorPointProvider aOperation = null;

			aSelection = UILogicController.SelectionController.Selected();

			// Only acts for the move-anchor-to-center operation; any other ID aborts without touching the anchor.
			if (this.ID != (int)OperationID2DBase.MoveAnchorToCenterPoint)
			{
				Abort();
				return;
			}

			if (null == aSelection)
			{ 
				Abort();

				return;
			}
			// GetBox returns false when no box can be determined; the out values are then not
			// used.
			bFoundMaxMin = myTransformModel.GetBox(aSelection, out aMinX, out aMinY, out aMinZ, out aMaxX, out aMaxY, out aMaxZ);


			if (false == bFoundMaxMin)
			{ 
				Abort();
				return;
			}

			// Midpoint of the box, e.g. X from 2 to 10 gives 6; Z is ignored because the anchor is
			// 2D.
			aCenterPointX = 0.5 * (aMinX + aMaxX); 
			aCenterPointY = 0.5 * (aMinY + aMaxY);

			// The anchor-point provider must be an OperationAnchorPointProvider, otherwise the cast yields
			// null and the next call fails.
			aOperation = UILogicController.OperationStack.GetOperation((int)OperationID2DBase.AnchorPointProvider) as OperationAnchorPointProvider;
			aOperation.SetAnchorPoint(aCenterPointX, aCenterPointY);

			// The message holds only the translated prefix; the coordinates are not appended.
			aMessage = TranslationController.tr("Anchor set at: ", this);
			UILogicController.MessageController.AddMessage(MSG_TYPE.INFORMATION, aMessage);

			Commit();
		}

		#endregion
	}
}
