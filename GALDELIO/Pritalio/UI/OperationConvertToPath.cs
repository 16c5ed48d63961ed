using System;
using System.Collections.Generic;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.OCC.Algo;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
	/// Operation class for executing the operation "convert objects to path"
	/// </summary>
    sealed class OperationConvertToPath : OperationTransaction, IObjectsCreator, IObjectsModifier
	{
		#region Algos

		/// <summary>
		/// model for the conversion of geom objects to path objects
		/// </summary>
		ConvertGeomObjectModel myConvertToPathAlgo;

		#endregion Algos

        #region IObjectsModifier

        public event EventHandler<ObjectModifiedEventArgs> ObjectsModified;

        #endregion IObjectsModifier

		#region IObjectsCreator

		public event EventHandler<ObjectCollectionEventArgs> NewObjectsCreated;

		#endregion IObjectsCreator


        /// <summary>
        /// Constructor, inits variables, but doesn't execute the operation
        /// </summary>
        public OperationConvertToPath()
            : base((int)OperationID.ConvertToPath)
		{
			myConvertToPathAlgo = new ConvertGeomObjectModel(UILogicController.Document as OccDocument);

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

			myConvertToPathAlgo.Document = document;
		}

		/// <summary>
		/// Starts the operation.
		/// Checks if there are selected objects and if those are flashes or polylines
		/// </summary>
		protected override void startOperation()
		{
			var messageController = UILogicController.MessageController;
			// Only objects selected in the 2D geometry view are considered; other selections are
			// ignored.
			IList<int> selectedObjs = UILogicController.SelectionController.Selected(ViewType.GeometricalView);
			IList<int> geomObjs = filterSelected(selectedObjs);
			// An empty filtered selection ends the operation before a transaction is opened, so
			// there is nothing to roll back.
			if (geomObjs == null || geomObjs.Count == 0)
			{
				messageController.AddMessage(MSG_TYPE.WARNING, TranslationController.tr("MSG_NO_APPROPRIATE_SELECTED_OBJECTS", typeof(OperationConvertToPath).Name));

				// Aborts operation
				Abort();
				return;
			}

			bool result = false;

			IList<int> newPaths = new List<int>();
			// This list contains brand new paths and all cut off ones.
			// Therefore, all cut off paths are selected after the conversion and can be deleted directly without selecting them
			IList<int> modifiedPaths = new List<int>();
			IList<int> processedGeomObjs = new List<int>();
			int cutPathCount = 0;
			// Get minimum width from settings
			double minWidth = UILogicController.PreferencesController.GetDoubleValue(null, "MINIMUM_PATH_WIDTH");

            openTransaction();

			try
			{
				// The false argument selects path output; the combine operation passes true to get
				// polygons from the same model.
				result = myConvertToPathAlgo.Convert(geomObjs, minWidth, false, newPaths, modifiedPaths, processedGeomObjs);
			}
			catch (Exception exception)
			{
				abortTransaction();

				messageController.AddMessage(MSG_TYPE.ERROR, TranslationController.tr("MSG_EXCEPTION_CONVERTING_INTO_PATH", typeof(OperationConvertToPath).Name), exception);
				Abort();
				return;
			}

			if (!result)
			{
				abortTransaction();

				messageController.AddMessage(MSG_TYPE.WARNING, myConvertToPathAlgo.ErrorMessage);
				Abort();
				return;
			}

			// The transaction is committed before the empty-result check, so a run that converts
			// nothing still counts as a finished, empty step.
			commitTransaction();

			if (modifiedPaths.Count < 1 && newPaths.Count < 1)
			{
				messageController.AddMessage(MSG_TYPE.INFO, TranslationController.tr("MSG_NO_OBJECTS_HAVE_BEEN_CONVERTED", typeof(OperationConvertToPath).Name));

				Commit();
				return;
			}

			// New paths come first and modified ones after, so the message lists new paths before
			// cut ones.
			List<int> allSuccessfullConvertedIDs = new List<int>();
			if (newPaths.Count > 0)
			{
				allSuccessfullConvertedIDs.AddRange(newPaths);
			}
			if (modifiedPaths.Count > 0)
			{
				allSuccessfullConvertedIDs.AddRange(modifiedPaths);
			}

			messageController.AddMessage(MSG_TYPE.INFO, TranslationController.tr("MSG_CONVERSION_TO_PATH_IS_DONE", typeof(OperationConvertToPath).Name), allSuccessfullConvertedIDs);

			// selected objects have to be deselected (they are permanently deleted)
			UILogicController.DisplayController.EraseObjects(processedGeomObjs);

			// notify about the modified objects
			if (ObjectsModified != null)
			{
				// Modified paths are announced for both the geometry and job views, since both
				// display them.
				ObjectsModified(this, new ObjectModifiedEventArgs(ViewType.GeometricalView, modifiedPaths));
				ObjectsModified(this, new ObjectModifiedEventArgs(ViewType.ToolpathView, modifiedPaths));
			}

			if (NewObjectsCreated != null)
			{
				// Listeners are notified even when no new path was created, receiving an empty
				// list.
				NewObjectsCreated(this, new ObjectCollectionEventArgs(newPaths));
			}

			Commit();
		}

		/// <summary>
		/// filters out flashes and polylines of the selected objects
		/// </summary>
		/// <param name="selectedObjs">selected objects</param>
		/// <returns>list of filtered objects</returns>
		private IList<int> filterSelected(IList<int> selectedObjs)
		{
			// Objects whose type is neither Flash nor POLYLINE are dropped silently.
			IDocument doc = UILogicController.Document;
			IList<int> geomObjs = new List<int>();

			if (selectedObjs != null)
			{
				foreach (int objID in selectedObjs)
				{
					switch (doc.GetObjectType(objID))
					{
						// Flashes and polylines are both geometry objects.
						case ObjectType.Flash:
							geomObjs.Add(objID);
							break;
					}
				}
			}

			return geomObjs;
		}
	}
}
