/*
 * Assigns toolpaths to a phase as one transaction, or removes them from their phase when the phase
 * id is BaseModel.InvalidID. Callers hand a Parameters object to SetParameter, and startOperation
 * reads the last one. It then validates the phase id and takes the toolpaths either from that
 * parameter or from the toolpaths selected in the data view. The phase model follows the current
 * document through the DocumentSet subscription. The first toolpath that cannot be handled aborts
 * the transaction and the operation. On success the operation reports, redisplays and reselects
 * the toolpaths and raises ObjectsModified before Commit.
 */
using System;
using System.Collections.Generic;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Core.Utility;
using GALDELIO.Machines.Pritalio;

namespace GALDELIO.Pritalio.UI
{
  internal class OperationAssignToPhase : OperationTransaction, IParameterizable, IObjectsModifier
  {
    #region Additional Classes
    /// <summary>
    /// This class had to be added to fulfill the interrupt operation criterion. Instead of an id for a message this parameter class was implemented.
    /// I decided to do this because another option would have been some kind of encapsulation of a message id, which
    /// appeared to be awkward. This way any op might get additionally informed about a toolpath or phase.
    /// </summary>
    public class Parameters
    {
      private int myPhaseID = BaseModel.InvalidID;
      private int[] myToolpaths = null; //toolpath operation calls has been introduced in the first phase (Pritalio)

      public Parameters(int thePhaseId, int[] theToolpaths)
      {
        PhaseID = thePhaseId;
        Toolpaths = theToolpaths;
      }

      public int PhaseID
      {
        get { return myPhaseID; }
        private set { myPhaseID = value; }
      }
      public int[] Toolpaths
      {
        get { return myToolpaths; }
        private set { myToolpaths = value; }
      }

      /// <summary>
      /// Returns true only for a non-empty array, and startOperation then skips the selection; a
      /// null or empty array falls back to the data-view selection.
      /// </summary>
      public bool IsQuiteMode()
      {
        return (Toolpaths != null && Toolpaths.Length > 0);
      }
    }
    #endregion

    #region Private Members
    private PhaseModel myPhaseModel = null;
    private OperationParametersContainer myParameters = null;
    #endregion

    #region Ctrs
    public event EventHandler<ObjectModifiedEventArgs> ObjectsModified;

    public OperationAssignToPhase()
      : base( OperationIDs.ASSIGN_TOOLPATH_TO_PHASE )
    {
      myParameters = new OperationParametersContainer();
      // The document may be null or not an OccDocument at this point; OnDocumentSet keeps the
      // model's document current afterwards.
      myPhaseModel = new PhaseModel(UILogicController.Document as OccDocument);

      UILogicController.Instance.DocumentSet += OnDocumentSet;
    }

    void OnDocumentSet(object sender, DocumentEventArgs args)
    {
      OccDocument occDoc = null;
      if (args != null)
        occDoc = args.Document as OccDocument;

      // A null argument or a document that is not an OccDocument leaves the model with a null
      // document.
      myPhaseModel.Document = occDoc;
    }
    #endregion

    public void SetParameter(object theParam)
    {
      // Parameters accumulate, but startOperation only reads the most recent one.
      myParameters.AddParameter(theParam);
    }

    #region Event Triggers
    protected override void startOperation()
    {
      IProgressable progressable = UILogicController.Progressable;
      int steps = 2;

      // No parameter, or a last parameter of another type, yields null and ends the operation with
      // an error.
      Parameters param = myParameters.GetLastParameter() as Parameters;

      if (param == null)
      {
        UILogicController.MessageController.AddMessage(MSG_TYPE.ERROR, 
          TranslationController.tr( "MSG_ASSIGN_TO_PHASE_FAILED_INVALID_PHASE_OBJECT_ID", this));
        Abort();
        return;
      }
      
      int phaseId = param.PhaseID;

      // Check if phase id is valid (-1 is valid)
      if (phaseId != BaseModel.InvalidID && UILogicController.Document.GetObjectType(phaseId) != ObjectType.PHASE)
      {
        UILogicController.MessageController.AddMessage(MSG_TYPE.ERROR,
          TranslationController.tr("MSG_ASSIGN_TO_PHASE_FAILED_INVALID_PHASE_OBJECT_ID", this));
        Abort();
        return;
      }

      progressable.Reset(UILogicController.OperationStack.OperationName(OperationIDs.ASSIGN_TOOLPATH_TO_PHASE), steps);
      // The progress bar has two steps: the first is shown before any work and the second after
      // the commit.
      progressable.SetValue(steps / 2);

      List<int> toolpathIDs;
      if (param.IsQuiteMode()) //do not use selection controller but param[1].toolpathArray
      {
        toolpathIDs = new List<int>();
        toolpathIDs.AddRange(param.Toolpaths);
      }
      else
      {
        IList<int> objects = UILogicController.SelectionController.Selected(ViewType.DATA_VIEW);
        toolpathIDs = new List<int>();

        // Selected objects that are not toolpaths are skipped, so a selection of two toolpaths and
        // a phase yields two ids.
        foreach (int id in objects)
        {
          if (UILogicController.Document.GetObjectType(id) == ObjectType.GALDELIO_TOOLPATH)
          {
            toolpathIDs.Add(id);
          }
        }
      }

      // This case arises only from the selection branch, because quiet mode guarantees at least
      // one id.
      if (toolpathIDs.Count == 0)
      {
        UILogicController.MessageController.AddMessage(MSG_TYPE.ERROR, 
          TranslationController.tr( "MSG_ASSIGN_TO_PHASE_FAILED_INVALID_PHASE_OBJECT_WAS_PASSED", this));
        Abort();
        progressable.Reset();
        return;
      }


      // The transaction is opened only after all validation, so the earlier exits have nothing to
      // roll back.
      openTransaction();

      foreach (int tpID in toolpathIDs)
      {
        bool retVal = false;
        if (phaseId == BaseModel.InvalidID)
        {
          retVal = myPhaseModel.RemoveToolpathFromPhase(tpID);
        }
        else
        {
          retVal = myPhaseModel.AssignToolpathToPhase(tpID, phaseId);
        }

        // The whole transaction is aborted on the first failure, and the message names that
        // toolpath and includes the model's error text.
        if (!retVal)
        {
          abortTransaction();
          string msg = string.Format(TranslationController.tr( "MSG_ASSIGN_TO_PHASE_FAILED_CAN_NOT_ASSIGN_A_TOOLPATH", this),
            UILogicController.Document.GetObjectName(tpID),
            myPhaseModel.ErrorMessage);
          UILogicController.MessageController.AddMessage(MSG_TYPE.ERROR, msg, tpID);
          Abort();
          progressable.Reset();
          return;
        }
      }
      commitTransaction();
      progressable.SetValue(steps);

      outputSuccessMessage(phaseId, toolpathIDs);

      UILogicController.InstanceRP.RedisplayToolpathsInDataView(phaseId, toolpathIDs);
      UILogicController.InstanceRP.MachiningDisplay.UpdateProcessedPresentation(false);
      UILogicController.SelectionController.SetSelected(toolpathIDs);

      EventHandler<ObjectModifiedEventArgs> handler = ObjectsModified;
      if (handler != null)
      {
        // The data view is always notified; the 3D graphics update is sent only when GetIsVisible
        // reports the target phase as visible.
        handler.Invoke(
          this,
          new ObjectModifiedEventArgs(ViewType.DATA_VIEW, toolpathIDs, myPhaseModel.ErrorMessage));
        if (myPhaseModel.GetIsVisible(phaseId))
        {
          handler.Invoke(
            this,
            new ObjectModifiedEventArgs(ViewType.VIEW_3D, ObjectModifiedEventArgs.ViewUpdateType.GRAPHICS, toolpathIDs));
        }
      }
      // Commit comes last, after the messages, the redisplay and the events.
      Commit();
    }

    /// <summary>
    /// Picks one of four messages, unassign or assign, each in a single or plural form. For
    /// example, three toolpaths assigned to phase P use MSG_ASSIGNED_TOOLPATHS with the count 3 and
    /// P's name, while a single unassigned toolpath uses MSG_UNASSIGNED_TOOLPATH with that
    /// toolpath's name.
    /// </summary>
    private void outputSuccessMessage(int thePhaseID, List<int> theToolpathIDs)
    {
      string message = string.Empty;
      if (BaseModel.InvalidID == thePhaseID)
      {
        if (theToolpathIDs.Count == 1)
        {
          message = string.Format(TranslationController.tr( "MSG_UNASSIGNED_TOOLPATH", this),
            UILogicController.Document.GetObjectName(theToolpathIDs[0]));
        }
        else
        {
          message = string.Format(TranslationController.tr( "MSG_UNASSIGNED_TOOLPATHS", this),
              theToolpathIDs.Count);
        }
      }
      else
      {
        if (theToolpathIDs.Count == 1)
        {
          message = string.Format(TranslationController.tr("MSG_ASSIGNED_TOOLPATH", this),
            UILogicController.Document.GetObjectName(theToolpathIDs[0]),
            UILogicController.Document.GetObjectName(thePhaseID));
        }
        else
        {
          message = string.Format(TranslationController.tr("MSG_ASSIGNED_TOOLPATHS", this),
            theToolpathIDs.Count,
            UILogicController.Document.GetObjectName(thePhaseID));
        }
      }
      // The information message carries the toolpath ids so that it is tied to those objects.
      UILogicController.MessageController.AddMessage(MSG_TYPE.INFORMATION, message, theToolpathIDs);
    }
    #endregion
  }
}
