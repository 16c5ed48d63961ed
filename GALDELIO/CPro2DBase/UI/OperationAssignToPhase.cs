/*
 * Assigns a group of toolpaths to a phase, or takes them out of their phase when the phase ID is
 * -1, inside one document transaction. The last parameter given through SetParameter supplies the
 * phase ID and, optionally, an explicit toolpath list. Without that list, the toolpath objects in
 * the current document selection are used. Each toolpath is passed to the phase model, which the
 * DocumentSet handler keeps pointed at the active document. If every toolpath succeeds, the
 * transaction is committed, a summary message is posted, the toolpaths are reselected and
 * ObjectsModified is raised. If any one fails, the whole transaction is aborted.
 */
using System;
using System.Collections.Generic;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.IContracts;
using GALDELIO.CPro2DBase.ATE;
using GALDELIO.CPro2DBase.Machines;

namespace GALDELIO.CPro2DBase.UI
{
    public partial class OperationAssignToPhase : OperationTransaction, IParameterizable, IObjectsModifier
    {
        /// <summary>
        /// The phase model's Document is replaced whenever a new document is set, so assignments
        /// always act on the active document.
        /// </summary>
        private readonly PhaseModel myPhaseModel;
        /// <summary>
        /// Collects every parameter passed to SetParameter, but startOperation reads only the last
        /// one.
        /// </summary>
        private readonly OperationParametersContainer myParameters = new OperationParametersContainer();

        public OperationAssignToPhase()
            : base((int)OperationID2DBase.AssignToPhase)
        {
            myPhaseModel = new PhaseModel(UILogicController.Document as OccDocument);
            UILogicController.Instance.DocumentSet += OnDocumentSet;
        }

        /// <summary>
        /// PhaseID -1 means remove from the current phase. A non-empty Toolpaths array replaces the
        /// document selection as the input.
        /// </summary>
        public class Parameters
        {
            public int PhaseID { get; private set; }
            public int[] Toolpaths { get; private set; }

            public Parameters(int thePhaseId, int[] theToolpaths)
            {
                PhaseID = thePhaseId;
                Toolpaths = theToolpaths;
            }

            /// <summary>
            /// A null or empty array returns false, so the operation falls back to the selection.
            /// </summary>
            public bool IsQuiteMode()
            {
                return Toolpaths != null && Toolpaths.Length > 0;
            }
        }


        public event EventHandler<ObjectModifiedEventArgs> ObjectsModified;

        private void OnDocumentSet(object sender, DocumentEventArgs args)
        {
            // A null args, or a document that is not an OccDocument, leaves the model with a null
            // document.
            OccDocument doc = args != null ? args.Document as OccDocument : null;

            myPhaseModel.Document = doc;
        }

        public void SetParameter(object theParam)
        {
            myParameters.AddParameter(theParam);
        }

        protected override void startOperation()
        {
            IProgressable progressable = UILogicController.Progressable;

            // Progress moves to 1 of 2 once the input is validated and to 2 of 2 after the commit.
            int progressSteps = 2;

            Parameters p = myParameters.GetLastParameter() as Parameters;
            // A missing parameter, or one that is not a Parameters instance, stops the operation
            // before any progress is shown.
            if (p == null)
            {
                UILogicController.MessageController.AddMessage(MSG_TYPE.E, TranslationController.tr("OperationAssignToPhase", "<3DSelection7>"));
                Abort();
                return;
            }

            int phaseID = p.PhaseID;

            // -1 skips the type check because it requests unassignment rather than naming a real
            // phase.
            if (phaseID != -1 && UILogicController.Document.GetObjectType(phaseID) != ObjectType.Phase)
            {
                UILogicController.MessageController.AddMessage(MSG_TYPE.E, TranslationController.tr("OperationAssignToPhase", "<NoPhaseSelected>"));
                Abort();
                return;
            }

            progressable.Reset(UILogicController.OperationStack.OperationName((int)OperationID2DBase.AssignToPhase), progressSteps);
            progressable.SetValue(progressSteps / 2);

            List<int> affectedToolpathIDs = new List<int>();

            if (p.IsQuiteMode())
            {
                affectedToolpathIDs.AddRange(p.Toolpaths);
            }
            else
            {
                IEnumerable<int> selected = UILogicController.SelectionController.Selected(ViewType.Document);
                foreach (int id in selected)
                {
                    // Non-toolpath objects are dropped without a message. For example, a selection
                    // of two toolpaths and a phase yields two IDs.
                    if (UILogicController.Document.GetObjectType(id) == ObjectType.Toolpath)
                    {
                        affectedToolpathIDs.Add(id);
                    }
                }
            }

            // No transaction is open yet at this point, so aborting here changes nothing in the
            // document.
            if (affectedToolpathIDs.Count == 0)
            {
                UILogicController.MessageController.AddMessage(MSG_TYPE.E, TranslationController.tr("OperationAssignToPhase", "<NoToolpathSelected>"));
                Abort();
                progressable.Reset();
                return;
            }

            openTransaction();

            bool found;

            foreach (int toolpath in affectedToolpathIDs)
            {
                found = false;
                if (phaseID == -1)
                    found = myPhaseModel.RemoveToolpathFromPhase(toolpath);
                else
                    found = myPhaseModel.AssignToolpathToPhase(toolpath, phaseID);

                // The first failure aborts the transaction, which also undoes the toolpaths
                // already handled earlier in the loop. The error names the failing toolpath and
                // gives the model's reason.
                if (!found)
                {
                    abortTransaction();
                    string message = TranslationController.format("OperationAssignToPhase", "<ObjectToPhaseAssignmentFailed>", UILogicController.Document.GetObjectName(toolpath), myPhaseModel.ErrorMessage);
                    UILogicController.MessageController.AddMessage(MSG_TYPE.E, message, toolpath);
                    Abort();
                    progressable.Reset();
                    return;
                }
            }

            commitTransaction();

            progressable.SetValue(progressSteps);

            outputSuccessMessage(phaseID, affectedToolpathIDs);

            UILogicController.SelectionController.SetSelected(affectedToolpathIDs);

            if (ObjectsModified != null)
            {
                // The document view is regenerated for all affected toolpaths. The 3D part view
                // gets a lighter update only when the target phase is visible there.
                ObjectsModified(this, new ObjectModifiedEventArgs(ViewType.Document, ObjectModifiedEventArgs.ViewUpdateType.REGENERATE, affectedToolpathIDs, myPhaseModel.ErrorMessage));

                if (myPhaseModel.GetIsVisible(phaseID))
                {
                    ObjectsModified(this, new ObjectModifiedEventArgs(ViewType.Part3D, ObjectModifiedEventArgs.ViewUpdateType.UPDATE, affectedToolpathIDs));
                }
            }

            // Commit runs only after the transaction, the messages and the events have all been
            // handled.
            Commit();
        }

        private void outputSuccessMessage(int thePhaseID, List<int> theToolpathIDs)
        {
            string message = string.Empty;
            // The message key depends on whether this is an unassignment and on whether there is
            // one toolpath or several. For example, three toolpaths assigned to a phase format the
            // count 3 with the phase name.
            if(-1 == thePhaseID)
            {
                // unassign
                if(theToolpathIDs.Count == 1)
                {
                    message = TranslationController.format("OperationAssignToPhase", "<ObjectToPhaseAssignmentSuccessfulUnassign>", UILogicController.Document.GetObjectName(theToolpathIDs[0]));
                }
                else
                {
                    message = TranslationController.format("OperationAssignToPhase", "<ObjectsToPhaseAssignmentSuccessfulUnassign>", theToolpathIDs.Count);
                }
            }
            else
            {
                if(theToolpathIDs.Count == 1)
                {
                    message = TranslationController.format("OperationAssignToPhase", "<ObjectToPhaseAssignmentSuccessful>", UILogicController.Document.GetObjectName(theToolpathIDs[0]), UILogicController.Document.GetObjectName(thePhaseID));
                }
                else
                {
                    message = TranslationController.format("OperationAssignToPhase", "<ObjectsToPhaseAssignmentSuccessful>", theToolpathIDs.Count, UILogicController.Document.GetObjectName(thePhaseID));
                }
            }

            // The success message is attached to all affected toolpath IDs.
            UILogicController.MessageController.AddMessage(MSG_TYPE.V, message, theToolpathIDs);
        }
    }
}
