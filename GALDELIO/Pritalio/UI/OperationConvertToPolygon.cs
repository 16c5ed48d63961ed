/*
 * Converts the selected arcs and general surfaces in the 3D view into polygons inside a document
 * transaction. startOperation filters the selection, lets checkObjectsValidity drop invalid IDs
 * after asking the user, and then runs the conversion between openTransaction and
 * commitTransaction. On an exception or a failed conversion it aborts the transaction and restores
 * the original selection. On success it posts a report, erases the IDs the algorithm listed in
 * erasedSrceIDs, raises the events and selects the results, while DocumentSet keeps the
 * algorithm's document current.
 */
using System.Collections.Generic;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Pritalio.OCC.Algo;

namespace GALDELIO.Pritalio.UI
{
	internal sealed class OperationConvertToPolygon : OperationTransaction, IObjectsCreator, IObjectsModifier
	{
		private ConvertGeomObjectModel myConvertToPolygonAlgo;

		/// <summary>
		/// Raised when objects have been modified.
		/// </summary>
		public event System.EventHandler<ObjectModifiedEventArgs> ObjectsModified;

		/// <summary>
		/// Raised when new objects have been created.
		/// </summary>
		public event System.EventHandler<ObjectCollectionEventArgs> NewObjectsCreated;

		/// <summary>
		/// new OperationConvertToPolygon
		/// </summary>
		public OperationConvertToPolygon()
			: base(1028)
		{
			myConvertToPolygonAlgo = new ConvertGeomObjectModel(UILogicController.Document as OccDocument);
			// The subscription keeps the conversion model pointed at whatever document is set
			// later, not only the one present at construction.
			UILogicController.Instance.DocumentSet += OnDocumentSet;
		}

		/// <summary>
		/// OnDocumentSet
		/// </summary>
		/// <param name="sender">Sender</param>
		/// <param name="args">Document Event Args</param>
		private void OnDocumentSet(object sender, DocumentEventArgs args)
		{
			// Null event args leave the model with no document.
			myConvertToPolygonAlgo.Document = (null != args) ? args.Document as OccDocument : null;
		}

		/// <summary>
		/// Start the operation.
		/// </summary>
		protected override void startOperation()
		{
			IMessageController messages = UILogicController.MessageController;
			// The raw selection is kept so every failure path after clearing can restore it
			// unchanged.
			IList<int> selected = UILogicController.SelectionController.Selected(ViewType.VIEW_3D);
			IList<int> filteredObjsToConvert = filterSelected(selected);
			if (null == filteredObjsToConvert || 0 == filteredObjsToConvert.Count)
			{
				messages.AddMessage(MSG_TYPE.APP_INFO, TranslationController.tr("MSG_NO_APPROPRIATE_SELECTED_OBJECTS", this));
				Abort();
				return;
			}

			UILogicController.SelectionController.ClearSelected();
			bool isConversionSucceeded = false;
			IList<int> resultIDs = new List<int>();
			IList<int> unsuccessfulConvertedIDs = new List<int>();
			IList<int> erasedSrceIDs = new List<int>();
			int numSolutions = 0;
			// The same tolerance feeds both the validity check and the conversion, so both judge
			// the objects alike.
			double legacyToleranceToUse = UILogicController.PreferencesController.GetDoubleValue(null, 1034);
			// This call may remove invalid IDs from filteredObjsToConvert in place, so Convert
			// sees only the accepted ones.
			if (!checkObjectsValidity(filteredObjsToConvert, legacyToleranceToUse))
			{
				Abort();
				return;
			}

			openTransaction();

			try
			{
				// Convert fills the three lists passed to it; they stay empty if it throws.
				isConversionSucceeded = myConvertToPolygonAlgo.Convert(filteredObjsToConvert, legacyToleranceToUse, true, out numSolutions, unsuccessfulConvertedIDs, resultIDs, erasedSrceIDs);
			}
			catch (System.Exception ex)
			{
				// The transaction is rolled back before Abort so that no partial conversion
				// remains in the document.
				abortTransaction();
				UILogicController.SelectionController.SetSelected(selected);
				messages.AddMessage(MSG_TYPE.APP_ERR, TranslationController.tr("MSG_EXCEPTION_CONVERTING_INTO_POLYGON", this), ex);
				Abort();
				return;
			}
			
			if (isConversionSucceeded != true)
			{
				abortTransaction();
				UILogicController.SelectionController.SetSelected(selected);
				messages.AddMessage(MSG_TYPE.APP_INFO, myConvertToPolygonAlgo.ErrorMessage);
				Abort();
				return;
			}

			commitTransaction();

			// When neither list got an ID, the operation still commits and reports that nothing
			// was converted.
			if (resultIDs.Count < 1 && unsuccessfulConvertedIDs.Count < 1)
			{
				messages.AddMessage(MSG_TYPE.APP_UPDATE, TranslationController.tr("MSG_NO_OBJECTS_HAVE_BEEN_CONVERTED", this));
				Commit();
				return;
			}

			// The selection lists the unsuccessful IDs first and then the results; for example,
			// [7] and [12, 13] give [7, 12, 13].
			List<int> allResultIDsToSelect = new List<int>();
			if (unsuccessfulConvertedIDs.Count > 0)
				allResultIDsToSelect.AddRange(unsuccessfulConvertedIDs);
			if (resultIDs.Count > 0)
				allResultIDsToSelect.AddRange(resultIDs);
			messages.AddMessage(MSG_TYPE.APP_UPDATE, TranslationController.tr("MSG_CONVERSION_TO_POLYGON_IS_DONE", this), allResultIDsToSelect);
			UILogicController.DisplayController.EraseObjects(erasedSrceIDs);

			// Each handler is called twice with the same resultIDs, once for the 3D view and once
			// for the ART view.
			if (ObjectsModified != null)
			{
				ObjectsModified(this, new ObjectModifiedEventArgs(ViewType.VIEW_3D, resultIDs));
				ObjectsModified(this, new ObjectModifiedEventArgs(ViewType.ART, resultIDs));
			}

			// The IDs in unsuccessfulConvertedIDs are the ones announced as newly created objects.
			if (NewObjectsCreated != null && unsuccessfulConvertedIDs.Count > 0)
				NewObjectsCreated(this, new ObjectCollectionEventArgs(unsuccessfulConvertedIDs));

			UILogicController.SelectionController.SetSelected(allResultIDsToSelect);
			Commit();
		}

		/// <summary>
		/// Chceks if all selected objects are valid for conversion.
		/// </summary>
		private bool checkObjectsValidity(IList<int> theSourceIDs, double theTolerance)
		{
			IMessageController messages = UILogicController.MessageController;
			IList<int> vinvalidObjects = new List<int>();
			myConvertToPolygonAlgo.CheckObjects(theSourceIDs, theTolerance, true, vinvalidObjects);
			if (null != vinvalidObjects && 0 < vinvalidObjects.Count)
			{
				string title = TranslationController.tr("OPERATION_NAME", this);
				string msg = string.Empty;

				// If every source is invalid, for example 3 of 3, only a warning is shown and
				// there is no option to skip.
				if (vinvalidObjects.Count == theSourceIDs.Count)
				{
					msg = TranslationController.tr("MSG_NO_APPROPRIATE_SELECTED_OBJECTS", this);
					CProMessageBox.ShowWarning(title, msg);
					return false;
				}

				string yes = TranslationController.tr("BTN_SKIP_INVALID_OBJECTS", this);
				string no = TranslationController.tr("BTN_CANCEL", this);
				msg = string.Format(TranslationController.tr("MSG_SOURCE_OBJECTS_CONTAIN_INVALID_OBJECTS", this), yes, no);
				System.Windows.Forms.DialogResult dr
					= CProMessageBox.ShowDialog(title, msg, yes, no, System.Windows.Forms.MessageBoxIcon.Question);

				// Any result other than Cancel is taken as the choice to skip the invalid objects.
				if (System.Windows.Forms.DialogResult.Cancel == dr)
				{
					messages.AddMessage(MSG_TYPE.APP_UPDATE, string.Format(TranslationController.tr("MSG_OPERATION_WAS_CANCELED_BY_USER", this), title));
					return false;
				}

				//remove invalid src IDs
				for (int i = 0; i < vinvalidObjects.Count; i++)
				{
					// This mutates the caller's list; Remove deletes only the first match of each
					// invalid ID.
					theSourceIDs.Remove(vinvalidObjects[i]);
				}
			}
			
			return true;
		}

		/// <summary>
		/// filters selected arcs and surfaces
		/// </summary>
		private IList<int> filterSelected(IList<int> selectedObjs)
		{
			IDocument doc = UILogicController.Document;
			IList<int> vresult = new List<int>();
			// A null selection yields an empty list, which startOperation treats as nothing to
			// convert.
			if (null != selectedObjs)
			{
				foreach (int id in selectedObjs)
				{
					ObjectType objType = doc.GetObjectType(id);
					// Only arcs and general surfaces are kept; all other object types are silently
					// dropped.
					if (objType == ObjectType.ARC || objType == ObjectType.GENERAL_SURFACE)
						vresult.Add(id);
				}
			}
			return vresult;
		}
	}
}
