/*
 * Reorders one toolpath within its phase by passing its processing-order value along a chain of
 * neighbouring toolpaths, as a transactional operation whose direction is chosen by the operation
 * ID (move up or move down). The toolpath comes either from parameters handed in through
 * SetParameter beforehand or from a single selected toolpath. A toolpath model and a phase model,
 * re-pointed whenever a new document is set, supply the order values and the ordered toolpath list
 * of the phase. The static IsPossible helpers fetch the registered operation instance and reuse
 * its models to decide whether a move command can apply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using GALDELIO.CPro2DBase.UI;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.CPro2DBase.Machines;


namespace GALDELIO.Pritalio.UI
{
    internal class OperationChangeToolpathProcessingOrder : OperationTransaction, IParameterizable, IObjectsModifier
    {
        
        
        /// <summary>
        /// Reads and writes processing-order values; startOperation treats -1 from
        /// GetProcessingOrderValue as "no value", and the static checks reject any negative value.
        /// </summary>
        private ToolpathModelExt myToolPathModel;
        /// <summary>
        /// Maps a toolpath to its phase (-1 when unknown) and lists the toolpaths of a phase, whose
        /// first and last entries are treated as the ends of the order.
        /// </summary>
        private PhaseModel myPhaseModel;
        /// <summary>
        /// Set by SetParameter and consumed by the next startOperation; null means the current
        /// selection decides which toolpath moves.
        /// </summary>
        private Parameters myParameters;

        


        public OperationChangeToolpathProcessingOrder(int theOperationId)
            : base(theOperationId)
        {
            myParameters = null;
            // Both models bind to the document current at construction; OnDocumentSet keeps them
            // in step with later document changes.
            myToolPathModel = new ToolpathModelExt(UILogicController.Document as OccDocument);
            myPhaseModel = new PhaseModel(UILogicController.Document as OccDocument); 
            UILogicController.Instance.DocumentSet += OnDocumentSet;           
        }
        /// <summary>
        /// defines the parameters of this operation.
        /// </summary>
        public class Parameters
        {
            
            private int myToolpathID;
            /// <summary>
            /// ctor
            /// </summary>
            /// <param name="theToolpathId">the it of the toolpath to be moved</param>
            /// <param name="theDelta">the relative value to be moved</param>
            public Parameters(int theToolpathId, int theDelta)
            {
                ToolpathID  = theToolpathId;
                Delta       = theDelta;
            }

            public int ToolpathID { get; private set; }
            
            public int Delta { get; private set; }

            /// <summary>
            /// if these parameters describe a valid job that can be done without any additional ui_interaction return true, false otherwise.
            /// </summary>
            public bool IsQuiteMode()
            {
                // A Delta of 0 passes this test but caps the swap loop in startOperation at zero
                // steps, so the toolpath is written back with its own value and the order stays
                // unchanged.
                return ToolpathID != -1 && Delta >= 0;
            }
        }

        #region Event 
        public event EventHandler<ObjectModifiedEventArgs> ObjectsModified;
       #endregion

        #region Operation
        /// <summary>
        /// event handler when opening a new project
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnDocumentSet(object sender, DocumentEventArgs args)
        {

            OccDocument myDocument;

            if (args != null)
            {
                // A document that is not an OccDocument becomes null here, the same as null args,
                // so both models are left without a document.
                myDocument = args.Document as OccDocument;
            }
            else
            {
                myDocument = null;
            }

            myToolPathModel.Document    = myDocument;
            myPhaseModel.Document       = myDocument;
        }

        /// <summary>
        /// starts the operation
        /// </summary>
        protected override void startOperation()
        {
            // The local copy keeps the values readable after the field is cleared below.
            Parameters myParameters = this.myParameters;

            int theMoveID = -1;
            int thePhase;
            int myCurrentValue;
            IList<int>              myPhasesToolpaths;
            List<int>               theModifiedInternalIDs;

            // Number of neighbours the toolpath passes; a selection-driven run moves exactly one
            // position.
            int maxcycles = 1;

            if ( myParameters != null && myParameters.IsQuiteMode() )
            {
                theMoveID = myParameters.ToolpathID;
                maxcycles = myParameters.Delta;
                // Cleared so stored parameters drive one run only; the next start falls back to
                // the selection.
                this.myParameters = null;
            }
            else
            {
                IList<int> mySelectedToolpathsToBeMoved = UILogicController.SelectionController.Selected();

                if ( mySelectedToolpathsToBeMoved != null && mySelectedToolpathsToBeMoved.Count == 1 )
                {
                    theMoveID = mySelectedToolpathsToBeMoved[0];
                }
                else
                {
                    UILogicController.MessageController.AddMessage(MSG_TYPE.Warning, TranslationController.tr("IDS_S_0_00453_MULTIPLE_SELECTION_OF_TOOLPATHS_REQUEST_A_SELECTION_OF_EXACTLY_ONE_TOOLPATH__S_0_00050", this));
                    Abort();
                    return;
                }
            }

            // The moving toolpath's current value is the first slot handed on to a neighbour in
            // the loop below.
            myCurrentValue = myToolPathModel.GetProcessingOrderValue(theMoveID);

            // A toolpath ID of -1 or no order value leaves nothing to reorder, so the operation
            // aborts with a warning.
            if ( theMoveID == -1 || myCurrentValue == -1 )
            {
                UILogicController.MessageController.AddMessage(MSG_TYPE.Warning, TranslationController.tr("IDS_S_0_00449_MULTIPLE_SELECTION_OF_TOOLPATHS_REQUEST_A_SELECTION_OF_EXACTLY_ONE_TOOLPATH__S_0_00050", this));
                Abort();
                return;
            }

            // get the phase, the toolpath to be moved is in
            thePhase = this.myPhaseModel.GetPhaseOfToolpath(theMoveID);

            if ( thePhase != -1 )
            {
                // we know the phase and the current value, so let's get the list of toolpathids
                myPhasesToolpaths = this.myPhaseModel.GetToolpaths(thePhase, true);

                // next find the index of the toolpathID with the given phases toolpath list

                int myIndex = myPhasesToolpaths.IndexOf(theMoveID);

                // generate the result list 
                List<int>    myAdjustedPhaseToolpathList = new List<int>();

                // For a phase ordered A,B,C,D and B moving down, the chain is C,D; moving up, the
                // toolpaths before B form the chain.
                if ( ID == (int)OperationID2DBase.MoveToolpathDown )
                {
                    // everything after myIndex moves one position towards the start
                    myAdjustedPhaseToolpathList.AddRange( myPhasesToolpaths.Skip(myIndex+1) );
                }
                else
                {
                    // everything before myIndex moves one position towards the end
                    myAdjustedPhaseToolpathList.AddRange( myPhasesToolpaths.Take(myIndex) );
                    // Reversed so the nearest preceding toolpath comes first, e.g. moving C up in
                    // A,B,C,D gives the chain B,A.
                    myAdjustedPhaseToolpathList.Reverse();
                }

                theModifiedInternalIDs = new List<int>();

                // open a transaction, because we need a backup for the reorder.
                openTransaction();

                // Counts steps so that no more than maxcycles neighbours take a new value.
                int myCycle = 1;

                using (var i = myAdjustedPhaseToolpathList.GetEnumerator())
                {
                    // Each step gives the neighbour the slot being freed and remembers the
                    // neighbour's old value as the next free slot. Example with values
                    // A=1,B=2,C=3,D=4, B moving down and maxcycles 2: C gets 2, D gets 3, then B
                    // gets 4, giving A,C,D,B.
                    while (i.MoveNext() && myCycle <= maxcycles)
                    {
                        int myToolpathID = i.Current;
                        int myNewPosition = myToolPathModel.GetProcessingOrderValue(myToolpathID);

                        if (myToolPathModel.SetProcessingOrderValue(myToolpathID, myCurrentValue))
                        {
                            theModifiedInternalIDs.Add(myToolpathID);
                        }
                        else
                        {
                            UILogicController.MessageController.AddMessage(MSG_TYPE.Warning, TranslationController.tr("IDS_S_0_01800_UNABLE_TO_COMMIT_MOVE_OPERATION_", this));
                            // The transaction is rolled back first, so values already reassigned
                            // in earlier steps are restored before the operation aborts.
                            abortTransaction();
                            Abort();
                            return;
                        }

                        // The value this neighbour held becomes the slot for the next neighbour
                        // or, after the last step, for the moving toolpath.
                        myCurrentValue = myNewPosition;
                        myCycle++;
                    }
                }

                // The moving toolpath takes the last freed slot; with one step and B moving up in
                // A,B, A gets 2 and B gets 1.
                if ( myToolPathModel.SetProcessingOrderValue(theMoveID, myCurrentValue) == false )
                {
                    UILogicController.MessageController.AddMessage(MSG_TYPE.Warning, TranslationController.tr("IDS_S_0_01206_UNABLE_TO_EXECUTE_MOVE_OPERATION_PROBABLY_YOU_ARE_TRY_TO_MOVE_PASSED_STATIC_PART_OF_THE_SEQUENCE_", this));
                    abortTransaction();
                    Abort();
                    return;
                }
                theModifiedInternalIDs.Add(theMoveID);

                commitTransaction();

                // Listeners are told about every toolpath whose value changed, the moved one
                // included, so the toolpath view can refresh those entries.
                ObjectsModified?.Invoke(this, new ObjectModifiedEventArgs(ViewType.ToolpathView, ObjectModifiedEventArgs.ViewUpdateType.Modify, theModifiedInternalIDs.ToArray()));

                Commit();

                // Re-evaluated because moving a toolpath to either end of its phase changes
                // whether move up or move down still applies.
                UILogicController.CommandAvailabilityController.UpdateCommandAvailability();
            }
            else
            {
                UILogicController.MessageController.AddMessage(MSG_TYPE.Warning, TranslationController.tr("IDS_S_0_00996_AN_INTERNAL_ERROR_OCCURED_SO_NO_MOVING_CAN_EXECUTED_", this));
                Abort();
                return;
            }
        }

        protected override void stopOperation()
        {
        }
        #endregion

       #region static helpers
        /// <summary>
        /// Returns whether the toolpath can move up: it needs a non-negative order value, a known
        /// phase with more than one toolpath, and must not be the first entry of that phase.
        /// </summary>
        public static bool IsPossibleMoveUp(int theToolpathID)
        {
            OperationChangeToolpathProcessingOrder  op;

            // The second argument asks the stack for the instance; if none is registered or it is
            // of another type, the cast yields null and the result is false.
            op = GALDELIO.Core.UI.UILogicController.OperationStack.GetOperation((int)OperationID2DBase.MoveToolpathUp, true) as OperationChangeToolpathProcessingOrder;

            if ( op != null )
            {
                int theMoveID;
                int thePhase;
                IList<int> myPhasesToolpaths;

                theMoveID = theToolpathID;

                if ( theMoveID != -1 )
                { 
                    // A negative order value means the toolpath has no place in the ordering, so
                    // it cannot move.
                    if ( op.myToolPathModel.GetProcessingOrderValue(theMoveID) < 0 )
                    {
                        return false;
                    }

                    // get the phase, the toolpath to be moved is in
                    thePhase = op.myPhaseModel.GetPhaseOfToolpath(theMoveID);

                    if ( thePhase != -1 )
                    {
                        // we know the phase, so let's get the list of toolpathids
                        myPhasesToolpaths = op.myPhaseModel.GetToolpaths(thePhase, true);

                        // A null list skips the count check and falls through to false.
                        if ( myPhasesToolpaths != null )
                        {
                            if ( myPhasesToolpaths.Count > 1 ) // nothig to reorder if the phase has one toolpath only
                            {
                                // The first toolpath has nothing before it to pass.
                                return ( myPhasesToolpaths[0] != theMoveID );
                            }

                            return false;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        ///  returns wether it is possible to move the toolpath down in ordering
        /// </summary>
        public static bool IsPossibleMoveDown(int theToolpathID)
        {
            bool                                    isPossible;
            OperationChangeToolpathProcessingOrder  op;

            isPossible  = false;
            op          = GALDELIO.Core.UI.UILogicController.OperationStack.GetOperation((int)OperationID2DBase.MoveToolpathDown, true) as OperationChangeToolpathProcessingOrder;

            if ( op != null )
            {
                int theMoveID;
                int thePhase;
                IList<int> myPhasesToolpaths;

                theMoveID = theToolpathID;

                if ( theMoveID != -1 )
                { 
                    if ( op.myToolPathModel.GetProcessingOrderValue(theMoveID) < 0 )
                    {
                        return false;
                    }

                    // get the phase, the toolpath to be moved is in
                    thePhase = op.myPhaseModel.GetPhaseOfToolpath(theMoveID);

                    if ( thePhase != -1 )
                    {
                        // we know the phase, so let's get the list of toolpathids
                        myPhasesToolpaths = op.myPhaseModel.GetToolpaths(thePhase, true);

                        if ( myPhasesToolpaths != null )
                        {
                            if ( myPhasesToolpaths.Count > 1 ) // nothig to reorder if the phase has one toolpath only
                            {
                                // The last toolpath has nothing after it to pass.
                                return ( myPhasesToolpaths[myPhasesToolpaths.Count-1] != theMoveID );
                            }

                            return false;
                        }
                    }
                }
            }

            // Still false here, because every success path returns directly from inside the nested
            // checks.
            return isPossible;
        }

        /// <summary>
        /// Routes move up and move down to their checks; any other operation ID yields false.
        /// </summary>
        public static bool IsPossibleOperation(OperationID2DBase theOperationId, int theToolpathID)
        {
            bool        isPossible = false;

			switch ( theOperationId )
			{
				case OperationID2DBase.MoveToolpathUp:
					isPossible = IsPossibleMoveUp(theToolpathID);
					break;

				case OperationID2DBase.MoveToolpathDown:
					isPossible = IsPossibleMoveDown(theToolpathID);
					break;

				default:
					break;
			}

			return isPossible;
        }
        #endregion

        #region Implemnetation of IParameterizable
        public void SetParameter(object theParameter)
        {
            // An argument of any other type becomes null, so the next start uses the selection
            // instead.
            myParameters = theParameter as Parameters;
        }
        #endregion
    }
}
