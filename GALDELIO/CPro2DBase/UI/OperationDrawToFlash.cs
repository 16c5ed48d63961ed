/*
 * Turns the planar selection's surfaces into flashes placed in an aperture list and then refreshes
 * the views and selection around the result. startOperation keeps only the selected surfaces,
 * picks the target aperture list and runs FlashModel.ConvertIntoFlash inside a document
 * transaction. It commits, raises the modification and creation events and updates the layer
 * views, then selects the surfaces among the results. Both models follow the active document
 * through the DocumentSet handler. onViewOk closes the aperture-list dialog with OK.
 */
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Pritalio.UI;
using IValConvert = GALDELIO.Core.UI.Common.CoreResources.IValConvert;
using IObjectsCreator = GALDELIO.Core.IContracts.IObjectsCreator;
using IObjectsModifier = GALDELIO.Core.IContracts.IObjectsModifier;
using ObjectModifiedEventArgs = GALDELIO.Core.IContracts.EventArgs.ObjectModifiedEventArgs;
using ObjectType = GALDELIO.Core.IContracts.ObjectType;
using ObjectCollectionEventArgs = GALDELIO.Core.IContracts.EventArgs.ObjectCollectionEventArgs;
using System.Windows.Forms;
using EventArgs = System.EventArgs;

namespace GALDELIO.CPro2DBase.UI
{
	/// <summary>
	/// This class implements the Command pattern and is used to add the Draw To Flash 
	/// function to the CPro application. 
	/// </summary>
	public sealed partial class OperationDrawToFlash : OperationTransaction, IObjectsCreator, IObjectsModifier
	{
		/// <summary>
		/// Does the conversion; its Document is swapped by OnDocumentSet whenever the controller
		/// sets a new document.
		/// </summary>
		private GALDELIO.CPro2DBase.OCC.Algo.FlashModel myModel;
		private ApertureListModel myApListModel;
		/// <summary>
		/// Used only when no aperture list is current and the document holds none, so a new list is
		/// created under this name.
		/// </summary>
		private string myDefaultApListName;

		public OperationDrawToFlash()
			: base((int)OperationID2DBase.DrawToFlash)
		{
			myModel = new GALDELIO.CPro2DBase.OCC.Algo.FlashModel(UILogicController.Document as OccDocument);
			myApListModel = new ApertureListModel(UILogicController.Document as OccDocument, string.Empty);
			myDefaultApListName = "Default";
			UILogicController.Instance.DocumentSet += OnDocumentSet;
		}

		/// <summary>
		/// Backing delegates for the events below; startOperation invokes them directly after
		/// checking for null.
		/// </summary>
		private EventHandler<ObjectModifiedEventArgs> objectsModified;
		private EventHandler<ObjectCollectionEventArgs> newObjectsCreated;

		/// <summary>
		/// Raised when existing objects were modified.
		/// </summary>
		public event EventHandler<ObjectModifiedEventArgs> ObjectsModified
		{
			// Synchronized locks on this instance, so concurrent subscribe and unsubscribe calls
			// cannot lose a handler.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { objectsModified += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { objectsModified -= value; }
		}

		/// <summary>
		/// Raised when new objects were created.
		/// </summary>
		public event EventHandler<ObjectCollectionEventArgs> NewObjectsCreated
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { newObjectsCreated += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { newObjectsCreated -= value; }
		}

		/// <summary>
		/// Null args, or a document that is not an OccDocument, leave both models with a null
		/// Document.
		/// </summary>
		private void OnDocumentSet(object sender, DocumentEventArgs args)
		{
			OccDocument document = null;
			if (null != args)
				document = args.Document as OccDocument;
			myModel.Document = document;
			myApListModel.Document = document;
		}

		/// <summary>
		/// startOperation
		/// </summary>
		protected override void startOperation () 
		{
			IMessageController MsgCtr = UILogicController.MessageController;
			FormDrawToFlash formDtf = null;
			IList<int> selected = null, modifiedFlash = null, flashLayerObjs = null;
			LayerModel layerModel = null;
			IList<int> curLayer = null;
			IList<int> layeredObj = null;

			selected = UILogicController.SelectionController.Selected(ViewType.Planar);

			// Only Surface objects survive; an empty or null selection ends with an error message
			// and Abort before any transaction opens.
			selected = filterSelected(selected);
			if (selected == null || selected.Count == 0)
			{
				MsgCtr.AddMessage(MSG_TYPE.ERROR, TranslationController.tr("DrawToFlash.NoSurfaceSelected", this));
				Abort();
				return;
			}

			// The selection's layers are read before conversion so the layer views can refresh
			// those layers' object counts afterwards.
			layerModel = new LayerModel(UILogicController.Document as OccDocument);
			// get the layer for the layer view
			curLayer = layerModel.GetObjectLayer(selected);
			
			// Read as a double and passed unchanged to ConvertIntoFlash.
			double epsilon = UILogicController.PreferencesController.GetDoubleValue(null, 1037);

			// get the id of the currently active aperture list, otherwise an existing or a new list
			int placementInApertureListID = UILogicController.Instance.GetCurrentObject(ObjectType.ApertureList);
			// -1 means no aperture list is current. With none current, one existing list is used
			// directly, while two or more open the dialog to pick one.
			if(placementInApertureListID == -1)
			{
				IList<int> apertureLists = UILogicController.Document.GetObjects(ObjectType.ApertureList);
				if (apertureLists.Count > 0)
				{
					if (apertureLists.Count == 1)
						placementInApertureListID = apertureLists[0];
					else
					{
						formDtf = OperationView as FormDrawToFlash;
						formDtf.InitApertureLists(myApListModel.GetApertureLists().ToArray());

						// Cancelling aborts while nothing has been changed yet, so there is no
						// transaction to roll back.
						if (formDtf.ShowDialog(UILogicController.MainFrame) == DialogResult.Cancel)
						{
							Abort();
							return;
						}
						placementInApertureListID = (formDtf.ApertureList as ApertureListDescriptorObject).ID;
					}
				}
			}
			// Still -1 only when the document had no aperture lists at all.
			if(placementInApertureListID == -1)
			{
				placementInApertureListID = myApListModel.CreateNewApertureList(myDefaultApListName);
			}

			// The transaction wraps only the conversion; a false return and an exception both roll
			// it back, report an error and abort.
			openTransaction();
			try
			{
				if(!myModel.ConvertIntoFlash(selected, placementInApertureListID, epsilon, out modifiedFlash, out flashLayerObjs, out layeredObj))
				{
					abortTransaction();
					MsgCtr.AddMessage(MSG_TYPE.ERROR, myModel.ErrorMessage);
					Abort();
					return;
				}
			}
			catch(Exception ex)
			{
				abortTransaction();
				MsgCtr.AddMessage(MSG_TYPE.EXCEPTION, TranslationController.tr(IValConvert.val_str_error_op_failed, this), ex);
				Abort();
				return;
			}

			if (modifiedFlash == null)
				modifiedFlash = new List<int>();
			// The aperture list ID is added after conversion, so it is always in the
			// created-objects payload, even when the model returned no flashes.
			modifiedFlash.Add(placementInApertureListID);

			commitTransaction();
			MsgCtr.AddMessage(MSG_TYPE.INFO, TranslationController.tr("DrawToFlash.Finished", this));

			// Objects the model reports in layeredObj are erased from the display after the
			// commit.
			UILogicController.DisplayController.EraseObjects(layeredObj);
			// One notification per view type (tree, planar, CAM preview), all carrying the same
			// flash layer objects.
			if (objectsModified != null)
			{
				objectsModified(this, new ObjectModifiedEventArgs(ViewType.Tree, flashLayerObjs));
				objectsModified(this, new ObjectModifiedEventArgs(ViewType.Planar, flashLayerObjs));
				objectsModified(this, new ObjectModifiedEventArgs(ViewType.PreviewCAM, flashLayerObjs));
			}

			// Raised once, after commit, with the new flashes and the aperture list ID; the
			// reselection below then uses everything the document added.
			if (newObjectsCreated != null)
			{
				newObjectsCreated(this, new ObjectCollectionEventArgs(modifiedFlash));
			}
			// The list is reused to hold everything the document reports as added, which feeds the
			// reselection below.
			modifiedFlash = UILogicController.Document.AddedObjects();

			IList<IDisplayView> layerViews = UILogicController.DisplayController.DisplayViews(ViewType.Layer);

			// update the layer view
			foreach (IDisplayView view in layerViews)
				(view as LayerViewController).UpdateNumberOfObjects(curLayer);

			// Flash layer objects and added objects are merged, then filtered again so only
			// surfaces end up selected. For example, the aperture list ID is dropped because it is
			// not a Surface.
			List<int> addTo = new List<int>();
			if (flashLayerObjs != null && flashLayerObjs.Count > 0)
				addTo.AddRange(flashLayerObjs);
			if (modifiedFlash != null && modifiedFlash.Count > 0)
				addTo.AddRange(modifiedFlash);

			UILogicController.SelectionController.SetSelected(filterSelected(addTo));

			// Commit closes the operation only after the selection is set.
			Commit();
		}

		/// <summary>
		/// filterSelected
		/// </summary>
		/// <param name="selectedObjs"></param>
		/// <returns></returns>
		private IList<int> filterSelected(IList<int> selectedObjs)
		{			
			IDocument doc = UILogicController.Document;
			IList<int> res = new List<int>();
			// A null input yields an empty list rather than null.
			if(selectedObjs != null)
                foreach(int objectId in selectedObjs)
				if(doc.GetObjectType(objectId) == ObjectType.Surface)
					res.Add(objectId);
			
			return res;		
		}

		/// <summary>
		/// onViewOk
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void onViewOk (object sender, EventArgs e) 
		{
			// Setting DialogResult closes the modal ShowDialog in startOperation with OK, so the
			// chosen aperture list is read.
			if (OperationView != null)
			{
				(OperationView as FormDrawToFlash).DialogResult = DialogResult.OK;
			}
		}
	}
}
