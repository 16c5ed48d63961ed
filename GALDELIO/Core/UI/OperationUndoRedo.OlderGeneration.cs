/*
 * Undoes or redoes the last document change, then announces removed, modified and added objects to
 * listeners, logs a summary, restores the prior selection and commits. A static local transaction
 * mode, switched on and off around an OperationTransaction, limits undo and redo to steps counted
 * while the marker is set, instead of the document's own history. UpdateAvailableStatus is static
 * and is called after each step and each mode change to enable or disable the UNDO and REDO
 * operations in the tracker.
 */
using System;
using System.Collections.Generic;

using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI
{
  public sealed class OperationUndoRedo : OperationController, IObjectsCreator, IObjectsModifier, IObjectsDeleter
  {
    public event EventHandler<ObjectCollectionEventArgs> NewObjectsCreated;
    public event EventHandler<ObjectModifiedEventArgs> ObjectsModified;
    public event EventHandler<ObjectDeletedEventArgs> ObjectsDeleted;

    /// <summary>
    /// Static, so the marker and both counters are shared by every undo and redo instance.
    /// </summary>
    private static bool myMarkerIsSet = false;
    /// <summary>
    /// Number of steps that may still be undone or redone while the marker is set.
    /// </summary>
    private static int myUndoCounter;
    private static int myRedoCounter;

    public OperationUndoRedo(int theOperationID) : base (theOperationID)
    {
    }

    protected override void startOperation()
    {
      IDocument doc = UILogicController.Document;
      bool success = false;

      // The selection is captured before the document changes so it can be put back after the
      // listeners have run.
      IList<int> selectedObj = UILogicController.SelectionController.Selected();

      // The operation ID picks the direction; if the document has nothing to undo or redo, success
      // stays false and an error message is logged instead.
      if (ID == (int)PROC.UNDO && doc.HasUndos())
      {
        success = doc.Undo();
      }
      if (ID == (int)PROC.REDO && doc.HasRedos())
      {
        success = doc.Redo();
      }

      if (success)
      {
        IList<int> removed = doc.RemovedObjects();
        IList<int> modified = doc.ModifiedObjects();
        IList<int> added = doc.AddedObjects();

        // Deleting the object first, then adding/updating.
        // In the Lib-Plotter the plotboard exsists two times for a short while,
        // couse the index of the new Plotboard is the same as old one.
        // if removing occures after adding, the new Plotboard is set to removed.
        // If the FeedLine are New or Removed, only a Update of the datamodel is needed
        // couse the waste line are generated inside the datamodel
        UILogicController.DisplayController.EraseObjects(removed);
        if (ObjectsDeleted != null && removed.Count > 0)
        {
          ObjectsDeleted(this, new ObjectDeletedEventArgs(null, removed));
        }

        if (ObjectsModified != null && modified.Count > 0)
        {
          ObjectsModified(this, new ObjectModifiedEventArgs(ViewType.UNKNOWN, modified));
        }
        if (NewObjectsCreated != null && added.Count > 0)
        {
          NewObjectsCreated(this, new ObjectCollectionEventArgs(added));
        }

        Dictionary<ObjectType, IList<int>> aSortedModified;
        Dictionary<int, ObjectType> aObjTypeDict;

        // Modified feed lines are erased and announced again as newly created, so they are rebuilt
        // completely rather than just updated.
        ObjectsUtilities.SortObjectsByType(doc, modified, out aObjTypeDict, out aSortedModified);

        if (aSortedModified.ContainsKey(ObjectType.FEEDLINE))
        {
          // If a FeedLine changed so does the PlotboardWasteLine
          // so firstly update the datamodel of the PlotboardWasteLine
          UILogicController.DisplayController.EraseObjects(aSortedModified[ObjectType.FEEDLINE]);
          if (NewObjectsCreated != null)
          {
            NewObjectsCreated(this, new ObjectCollectionEventArgs(aSortedModified[ObjectType.FEEDLINE]));
          }
        }

        // For an undo that added 1, modified 2 and removed 0 objects this gives "Undo done.  1
        // object(s) added, 2 object(s) modified, 0 objects removed."
        string aMessage = string.Format("{0} done.  {1} object(s) added, {2} object(s) modified, {3} objects removed.",
                                                                                    ID == (int)PROC.UNDO ? "Undo" : "Redo",
                                                                                    added.Count,
                                                                                    modified.Count,
                                                                                    removed.Count);

        List<int> aProtocolList = new List<int>();
        aProtocolList.AddRange(added);
        aProtocolList.AddRange(modified);
        aProtocolList.AddRange(removed);

        UILogicController.MessageController.AddMessage(MSG_TYPE.SYSTEM_MESSAGE, aMessage,aProtocolList);

        UILogicController.SelectionController.SetSelected(selectedObj);

        // In local mode, a step moves one count between the counters; with undo 2 and redo 0, an
        // undo leaves undo 1 and redo 1.
        if (myMarkerIsSet)
        {
          if (ID == (int)PROC.UNDO)
          {
            myUndoCounter--;
            myRedoCounter++;
          }
          else
          {
            myUndoCounter++;
            myRedoCounter--;
          }
        }
      }
      else
      {
        UILogicController.MessageController.AddMessage(MSG_TYPE.ERROR, ToString() + " failed.");
      }

      // Availability is refreshed after both success and failure, before the operation commits.
      UpdateAvailableStatus();

      Commit();
    }

    /// <summary>
    /// Both operations are disabled when there is no document or when the access controller rejects
    /// either of them.
    /// </summary>
    public static void UpdateAvailableStatus()
    {
      OperationTracker aOpTracker = UILogicController.OperationTracker;
      AccessController aAccessController = UILogicController.AccessController;
      if ((aOpTracker != null) && (aAccessController != null))
      {
        if ((UILogicController.Document != null) && aAccessController.IsOperationValid((int)PROC.UNDO) && aAccessController.IsOperationValid((int)PROC.REDO))
        {
          aOpTracker.SetAvailabilityOfOperation(hasAvailableUndos(), (int)PROC.UNDO);
          aOpTracker.SetAvailabilityOfOperation(hasAvailableRedos(), (int)PROC.REDO);
        }
        else
        {
          aOpTracker.SetAvailabilityOfOperation(false, (int)PROC.UNDO);
          aOpTracker.SetAvailabilityOfOperation(false, (int)PROC.REDO);
        }
      }
    }

    protected override void stopOperation()
    {
      UpdateAvailableStatus();
    }

    protected override void abortOperation()
    {
    }

    protected override void commitOperation()
    {
    }

    protected override void resumeOperation()
    {
    }

    protected override void suspendOperation()
    {
    }

    public override string ToString()
    {
      return OperationStack.ToString(this);
    }

    /// <summary>
    /// Sets local transaction mode, where only a specific number of undo's are allowed
    /// </summary>
    public static void SetLocalTransactionMode()
    {
      IOperationController aOp = UILogicController.OperationStack.CurrentOperation;
      if (aOp is OperationTransaction)
      {
        // Both counters start at zero, so steps made before the marker was set cannot be undone in
        // this mode.
        myMarkerIsSet = true;
        myUndoCounter = 0;
        myRedoCounter = 0;

        (aOp as OperationTransaction).TransactionCommitted += onMarkeredOperationCommitTransaction;

        UpdateAvailableStatus();
      }
    }

    /// <summary>
    /// Disables local transaction mode.
    /// </summary>
    public static void ResetLocalTransactionMode()
    {
      IOperationController aOp = UILogicController.OperationStack.CurrentOperation;
      if (aOp is OperationTransaction)
      {
        myMarkerIsSet = false;
        (aOp as OperationTransaction).TransactionCommitted -= onMarkeredOperationCommitTransaction;
        UpdateAvailableStatus();
      }
    }

    private static void onMarkeredOperationCommitTransaction(object theSender, GALDELIO.Core.IContracts.EventArgs.EventArgs theArgs)
    {
      // Each committed transaction in local mode adds one undo step, up to the undo limit from
      // preferences, and clears the redo count; with a limit of 3 and a counter of 3, neither
      // counter changes.
      int aUndoCount = UILogicController.PreferencesController.GetIntegerValue(null, (int) PREF_ID.UNDO);

      if (myUndoCounter < aUndoCount)
      {
        myUndoCounter++;
        myRedoCounter = 0;
      }
    }

    /// <summary>
    /// In local mode the counters decide availability; otherwise the document's own undo history
    /// does.
    /// </summary>
    private static bool hasAvailableUndos()
    {
      if (myMarkerIsSet)
      {
        return (myUndoCounter > 0);
      }
      else
      {
        return UILogicController.Document.HasUndos();
      }
    }

    private static bool hasAvailableRedos()
    {
      if (myMarkerIsSet)
      {
        return (myRedoCounter > 0);
      }
      else
      {
        return UILogicController.Document.HasRedos();
      }
    }
  }
}
