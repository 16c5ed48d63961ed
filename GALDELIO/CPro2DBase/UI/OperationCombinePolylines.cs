/*
 * Merges the selected path objects into fewer paths inside one transaction, then reports the
 * result and raises ObjectsModified. The constructor binds an EditPathModel to the current
 * document and follows later document changes through DocumentSet. startOperation filters the
 * selection to paths and runs CombinePath with a tolerance from preferences. On empty input, an
 * exception or no merge it aborts the transaction and the operation; otherwise it deletes the
 * objects the algorithm listed, commits, notifies two views and commits the operation.
 */
using System;
using System.Collections.Generic;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;

namespace GALDELIO.CPro2DBase.UI
{
public sealed partial class OperationCombinePolylines : OperationTransaction, IObjectsModifier
{
	/// <summary>
	/// One algorithm instance reused across runs; ErrorMessage and UnprocessedIDs are read from it
	/// after each CombinePath call.
	/// </summary>
	private GALDELIO.CPro2DBase.OCC.Algo.EditPathModel myCombineAlgo;

	public OperationCombinePolylines()
	    : base((int)OperationID2DBase.CurveCombine)
	{
	    myCombineAlgo = new GALDELIO.CPro2DBase.OCC.Algo.EditPathModel(UILogicController.Document as OccDocument);
	    UILogicController.Instance.DocumentSet += OnDocumentSet;
	}

	public event EventHandler<ObjectModifiedEventArgs>  ObjectsModified;

    private void OnDocumentSet(object sender, DocumentEventArgs args)
    {
        OccDocument doc = null;

        if (args != null)
            doc = args.Document as OccDocument;

        // A null args or a document that is not an OccDocument leaves the algorithm with a null
        // document.
        myCombineAlgo.Document = doc;
    }	

    protected override void startOperation()
    {
        var msg = UILogicController.MessageController;

        var selectedObjects = UILogicController.SelectionController.Selected(ViewType.DocumentView_OCC);
        var polyLineObj = filterSelected(selectedObjects);

        // Aborts before any transaction is opened when no selected object is a path.
        if (polyLineObj == null || polyLineObj.Count == 0)
        {
            msg.AddMessage(MSG_TYPE.WARNING,
                           TranslationController.tr("Operation '{0}' aborted due to un-supported structures!", this));

            Abort();

            return;
        }

		IList<int> deletedObjs = new List<int>();

        IList<int> affectedPolys = new List<int>();

        IList<int> additionalObjs = new List<int>();

        var tolerance = UILogicController.PreferencesController.GetDoubleValue(null, 1036);

        bool combined;

        try
        {
            openTransaction();

            combined = myCombineAlgo.CombinePath(polyLineObj, tolerance, affectedPolys, additionalObjs, false, deletedObjs);
        }
        catch(Exception ex)
        {
            abortTransaction();

            msg.AddMessage(MSG_TYPE.ERROR,
                           TranslationController.tr("Operation '{0}' aborted due to un-expected exception!", this), ex);

            Abort();

            return;
        }

		// A false result and an empty affected list are handled alike: rollback, with the
		// algorithm's message reported as information rather than an error.
		if (!combined || affectedPolys.Count == 0)
		{
            abortTransaction();

        	msg.AddMessage(MSG_TYPE.INFORMATION, myCombineAlgo.ErrorMessage);

			Abort();
			return;
		}

        if (myCombineAlgo.UnprocessedIDs != null)
            msg.AddMessage(MSG_TYPE.INFORMATION, myCombineAlgo.ErrorMessage, myCombineAlgo.UnprocessedIDs);

		// Deletion runs in the still-open transaction so it commits together with the merge.
		deleteObjects(deletedObjs);

		commitTransaction();

        // For example, with 3 input paths, 1 affected path and 2 deleted objects, the counts 1 and
        // 3 differ, so the alternate message is formatted with 3.
        if (affectedPolys.Count != polyLineObj.Count)
        {
            msg.AddMessage(MSG_TYPE.SUCCESS,
                           string.Format(TranslationController.tr("Invalid structures!", "ATE"), deletedObjs.Count + 1), affectedPolys);
        }
        else
        {
            msg.AddMessage(MSG_TYPE.SUCCESS,
                           string.Format(TranslationController.tr("Operation '{0}' finished successfully!", this), this), affectedPolys);
        }

        if (ObjectsModified != null)
        {
            // Raised once per view so both the OCC document view and the composite view receive
            // the same IDs.
            ObjectsModified(this, new ObjectModifiedEventArgs(ViewType.DocumentView_OCC, affectedPolys));
            ObjectsModified(this, new ObjectModifiedEventArgs(ViewType.CompositeView, affectedPolys));
        }

        Commit();
	}

    /// <summary>
    /// Keeps IDs of Path objects in selection order; a null selection yields an empty list, never
    /// null.
    /// </summary>
    private IList<int> filterSelected(IList<int> selectedObjs)
    {
        var doc = UILogicController.Document;
        IList<int> filteredObjs = new List<int>();

        if (selectedObjs != null)
            foreach (var id in selectedObjs)
                if (doc.GetObjectType(id) == ObjectType.Path)
                    filteredObjs.Add(id);

        return filteredObjs;
    }

    public override bool IsValid(int theOtherOperationID) => theOtherOperationID == (int)OperationID.Delete;
}
}
