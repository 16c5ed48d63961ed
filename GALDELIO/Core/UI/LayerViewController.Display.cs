/*
 * Keeps the layer grid in step with the model, where each row stands for one object id and
 * myIdToRowMap maps ids to their rows. The display, redisplay and erase entry points check whether
 * they are on the grid's thread and, if not, re-run themselves there through a stored delegate.
 * Several edits clear UserChange while they change rows or sort, then set it again. A suspension
 * counter defers refreshing the selected layers until ResumeUpdate brings it back to zero.
 * Creating a layer and deleting objects go through the model and the operation stack, and results
 * are reported through the message controller.
 */
using GALDELIO.Core.IContracts;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GALDELIO.Core.UI
{
	public sealed partial class LayerViewController : SelectionView, IDisplayView
	{
		/*! Resume the updates in the layer view.
		 * Be sure to call resume after all operations are done (e.g use try/finally). */
		public void ResumeUpdate()
		{
			// Each call undoes one suspension, and only the call that reaches exactly zero
			// refreshes the selection. For example, a count of 2 goes to 1 with no refresh, then
			// to 0 with a refresh, and a third call gives -1, which is clamped back to 0 without a
			// refresh.
			mySuspended--;
			if (mySuspended == 0)
				updateSelectedLayers();
			if (mySuspended < 0)
				mySuspended = 0;
		}

		private void updateSelectedLayers()
		{
			// Turns the selection controller's current selection into layer indexes and hands them
			// to processSelected.
			var lIdx = getLayers(GetSelectionController().Selected());
			processSelected(lIdx);
		}

		public void Redisplay(int theLayerID)
		{ 
			// On another thread the call is re-run synchronously on the grid's thread, so the else
			// branch runs there.
			if (myLayerView.InvokeRequired)
				myLayerView.Invoke(myRedisplayDelegate, new object[] { theLayerID });
			else
			{
				redisplayImpl(theLayerID,true);
				// This is skipped while updates are suspended, and ResumeUpdate does the refresh
				// later.
				if (mySuspended == 0)
					updateSelectedLayers();
			}
		}

		public void Redisplay(IList<int> theObjectIDs, IProgressable theProgress)
		{
			// Each row is redrawn first, and only then does the batch sort once and refresh the
			// selection and object count.
			foreach (int lId in theObjectIDs)
				redisplayImpl(lId,false);
			updateRowSorting();
			updateSelectedLayers();
			UpdateNumberOfObjects();
		}

		private void updateRowSorting()
		{
			UserChange = false;
			// This re-applies the grid's current sort column and direction so redrawn rows land in
			// order, and it does nothing when the grid is unsorted.
			if (myLayerView.SortedColumn != null && myLayerView.SortOrder != SortOrder.None)
			{
				var lOrder = myLayerView.SortOrder == SortOrder.Descending ? ListSortDirection.Descending : ListSortDirection.Ascending;
				myLayerView.Sort(myLayerView.SortedColumn, lOrder);
			}
			UserChange = true;
		}

		public void Display(IList<int> theObjectIDs, int theDisplayMode, Color theColor, IProgressable theProgress)
		{
			Display(theObjectIDs, theDisplayMode, theColor, null, theProgress);
		}

		public void Display(IList<int> theObjectIDs, int theDisplayMode, Color theColor, object theParameter, IProgressable theProgress)
		{
			if (myLayerView.InvokeRequired)
				myLayerView.Invoke(myDisplayDelegate, new object[] { theObjectIDs, theDisplayMode, theColor, theParameter, theProgress });
			else
			{  
				UserChange = false;
				foreach (int lId in theObjectIDs)
					redisplayImpl(lId,false);
				updateRowSorting();

				foreach (int lId in theObjectIDs)
				{
					// The first listed id whose ninth cell holds a positive value becomes the
					// current cell. For ids {4, 7}, where row 4 holds 0 and row 7 holds 3, row 7
					// becomes current.
					if (myIdToRowMap.ContainsKey(lId) && (int)myIdToRowMap[lId].Cells[8].Value > 0)
					{
						myLayerView.CurrentCell = myIdToRowMap[lId].Cells[0];
						break;
					}
				}

				updateCurrentLayer(false);
				UserChange = true;
			}
		}

		public void EraseObjects(IList<int> theObjectIds)
		{
			EraseObjects(theObjectIds, null);
		}

		public void EraseObjects(IList<int> theObjectIds, object theParameter)
		{
			if (myLayerView.InvokeRequired)
				myLayerView.Invoke(myEraseObjectsDelegate, new object[] { theObjectIds, theParameter });
			else
			{
				UserChange = false;
				int lRowIdx = -1; // Row Index
				// Ids without a row are skipped. Each index is read fresh because removing a row
				// shifts the indexes of later rows, and the map entry goes with its row so both
				// stay consistent.
				foreach (int lId in theObjectIds)
				{
					if (myIdToRowMap.ContainsKey(lId))
					{
						lRowIdx = myIdToRowMap[lId].Index;
						myLayerView.Rows.RemoveAt(lRowIdx);
						myIdToRowMap.Remove(lId);
					}
				}
				updateCurrentLayer(false);
				UserChange = true;
			}
		}

		public void EraseAll()
		{
			// The call returns quietly when the grid or its rows do not exist yet.
			if (myLayerView == null || myLayerView.Rows == null)
				return;
			if (myLayerView.InvokeRequired)
				myLayerView.Invoke(myEraseAllDelegate);
			else
			{
				// Rows and map are cleared together, so IsDisplayed returns false for every id
				// afterward.
				myLayerView.Rows.Clear();
				myIdToRowMap.Clear();
			}
		}

		public bool IsDisplayed(int theObjectId)
		{
			return myIdToRowMap.ContainsKey(theObjectId);
		}

		public void UpdateView()
		{
			if (myLayerView == null)
				return;
			if (myLayerView.InvokeRequired)
				myLayerView.Invoke(myUpdateViewDelegate);
			else
				myLayerView.ClearSelection();
		}


		public void OnNewLayer(object theSender, EventArgs theArgs)
		{
			// -1 goes to CreateNewLayer when no position is derived below.
			int lLayerIdx = -1;

			// get next free index
			if (myLayerView.SortedColumn != null && myLayerView.SortedColumn.Index == 9 && myLayerView.SortOrder == SortOrder.Ascending
				&& myLayerView.Rows != null && myLayerView.Rows.GetRowCount(DataGridViewElementStates.Selected) > 0)
			{
				// A position is taken only when the grid is sorted ascending by column 9 and a row
				// is selected. The first selected row in grid order gives its layer's z-order plus
				// one, so a selected z-order of 3 yields 4.
				foreach (DataGridViewRow lRow in myLayerView.Rows)
				{
					if (lRow.Selected)
					{
						lLayerIdx = myGetModel.GetZOrder((int)lRow.Tag) + 1;
						break;
					}
				}
			}

			IList<int> lNewLayers;
			// A negative id means nothing was created, and lNewLayers lists layers whose z-order
			// needs refreshing.
			int lNewId = mySetModel.CreateNewLayer(lLayerIdx, out lNewLayers);

			if (lNewId < 0)
			{
				UILogicController.MessageController.AddMessage(MSG_TYPE.WARNING, TranslationController.tr( "No layer selected to copy.",this));
				return;
			}
			if (lNewLayers?.Count > 0)
			{
				foreach (int lLayer in lNewLayers)
					UpdateZOrderOfObjects(lLayer, true);
			}
			// Redisplay must run first so the new row exists in myIdToRowMap before the lookup
			// below.
			Redisplay(lNewId);

			var lNewRow = myIdToRowMap[lNewId];
			myLayerView.ClearSelection();
			lNewRow.Selected = true;
			// The prompt appears only when the new row is not displayed and the grid itself is not
			// visible.
			if (lNewRow.Displayed || myLayerView.Visible)
				return;
			var lCaption = TranslationController.tr("Layer", this);
			var lQuestion = TranslationController.format("The new layer \"{0}\" is not shown. Do you want to show the layers?", this, myGetModel.GetLayerNameById(lNewId));
			var lResult = MessageBox.Show(lQuestion, lCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
			if (lResult == DialogResult.OK)
				onShowLayers(this, EventArgs.Empty);
		}

		public void onShowLayers(object theSender, EventArgs theArgs)
		{
			Control lCtrl = UILogicController.MainFrame.GetView(ViewType.LAYER_VIEW);
			if (lCtrl is ViewFrameLayer lFrame)
				lFrame.Open();
		}

		private void deleteObjects(IList<int> theObjectIDs)
		{
			const int lDeleteOperation = 20;
			if (theObjectIDs.Count > 0)
			{
				var lObjName = string.Empty;
				// The name is read before deletion so the single-object message can still show it.
				if (theObjectIDs.Count == 1)
					lObjName = UILogicController.Document.GetObjectName(theObjectIDs[0]);

				var lDeleteParam = new OperationDelete.DeleteParameter(theObjectIDs, true, true);
				UILogicController.OperationStack.StartOperation(lDeleteOperation, lDeleteParam);
				// The outcome is read from the operation's LastDeleteResult after StartOperation
				// returns.
				var lDelOp = UILogicController.OperationStack.GetOperation(lDeleteOperation, false) as OperationDelete;

				var lResult = lDelOp.LastDeleteResult;
				if (lResult == OperationDelete.DeleteResult.NoObjectsDeleted)
					UILogicController.MessageController.AddMessage(MSG_TYPE.WARNING, TranslationController.tr("The selected object(s) could not be deleted.",this), theObjectIDs);
				else if (lResult == OperationDelete.DeleteResult.SomeObjectsDeletedSomeFailed)
				{
					var lFailed = new List<int>();

					// Failed ids are those missing from the document's removed objects, so the
					// error lists only those.
					var lRemovedObjects = UILogicController.Document.RemovedObjects();
					foreach (int lId in theObjectIDs)
					{
						if (!lRemovedObjects.Contains(lId))
							lFailed.Add(lId);
					}

					UILogicController.MessageController.AddMessage(MSG_TYPE.ERROR, TranslationController.tr("There were some obejcts that could not be deleted.",this), lFailed);
				}
				else
				{
					if (theObjectIDs.Count > 1)
						UILogicController.MessageController.AddMessage(MSG_TYPE.INFO, TranslationController.format("Deleted {0} objects.",this, theObjectIDs.Count));
					else
						UILogicController.MessageController.AddMessage(MSG_TYPE.INFO, TranslationController.format("The object '{0}' has been deleted.",this, lObjName));
				}
			}
		}
	}
}
