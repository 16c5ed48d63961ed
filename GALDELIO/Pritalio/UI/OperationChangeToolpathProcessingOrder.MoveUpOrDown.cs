/*
 * Moves a toolpath earlier or later in its phase's processing order by shifting processing-order
 * values along the phase's toolpath list inside one transaction. The toolpath comes either from
 * Parameters passed through SetParameter, which are used for a single run, or from exactly one
 * selected object. Up to Delta neighbours in the chosen direction each take the value of the one
 * before them, and the moved toolpath takes the last value freed. Both models follow the current
 * document through the DocumentSet event. The static IsPossible checks use the models of the
 * operation instances held on the operation stack.
 */
namespace GALDELIO.Pritalio.UI
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    
    using GALDELIO.Core.IContracts;
    using GALDELIO.Core.IContracts.EventArgs;
    using GALDELIO.Core.OCC;
    using GALDELIO.Core.OCC.Common;
    using GALDELIO.Core.UI;
    using GALDELIO.Core.UI.Common.CoreResources;
    using GALDELIO.Core.UI.Common.CoreResources.Forms;
    using GALDELIO.Core.Utility.Miscellaneous;
    using GALDELIO.Core.UI.Common;
    using GALDELIO.Pritalio.OCC.Algo;
    using GALDELIO.Core.Utility;
    using GALDELIO.Core.Utility.EventArgs;
    
    internal class OperationChangeToolpathProcessingOrder : OperationTransaction, IParameterizable, IObjectsModifier
    {
        #region Class Definitions

        /// <summary>
        /// Input for running without a selection; it is set through SetParameter and read once by
        /// startOperation.
        /// </summary>
        public class Parameters
        {
            #region Locales

            private int myToolpathID;
            private int myDelta;

            #endregion Locales


            #region Constructor

            /// <summary>
            /// The setters are private, so both values are fixed once constructed.
            /// </summary>
            public Parameters(int theToolpathId, int theDelta)
            {
                ToolpathID = theToolpathId;
                Delta = theDelta;
            }

            #endregion Constructor


            #region Properties

            public int ToolpathID 
            {
                get { return this.myToolpathID; }
                private set { this.myToolpathID = value; } 
            }

            public int Delta 
            {
                get { return this.myDelta; }
                private set { this.myDelta = value; } 
            }

            #endregion Properties


            #region Methods

            /// <summary>
            /// True only with a valid toolpath ID and a non-negative Delta; otherwise
            /// startOperation ignores these parameters and uses the selection. A Delta of 0 passes,
            /// and then no neighbour is shifted and the toolpath is written back with its own
            /// value.
            /// </summary>
            public bool IsQuiteMode()
            {
                return ToolpathID != BaseModel.InvalidID && Delta >= 0;
            }

            #endregion Methods

        }
        #endregion Class Definitions

        #region Locales

        /// <summary>
        /// The toolpath model reads and writes processing-order values, and the phase model finds a
        /// toolpath's phase and that phase's toolpaths; both start on the document current at
        /// construction.
        /// </summary>
        private ToolpathModelExt myToolPathModel;
        private PhaseModel myPhaseModel;
        private Parameters myParameters;

        #endregion Locales



        public OperationChangeToolpathProcessingOrder(int theOperationId)
            : base(theOperationId)
        {
            myParameters = null;
            myToolPathModel = new ToolpathModelExt(UILogicController.Document as OccDocument);
            myPhaseModel = new PhaseModel(UILogicController.Document as OccDocument); 
            // Subscribing here keeps both models on each document set later.
            UILogicController.Instance.DocumentSet += OnDocumentSet;           
        }

        #region Events

        public event EventHandler<ObjectModifiedEventArgs> ObjectsModified;

        #endregion Events


        #region Operation interface

        /// <summary>
        /// Null args leave both models with a null document, and so does a document that is not an
        /// OccDocument.
        /// </summary>
        private void OnDocumentSet(object sender, DocumentEventArgs args)
        {
            OccDocument document = null;
            if (null != args)
            {
                document = args.Document as OccDocument;
            }

            myToolPathModel.Document = document;
            myPhaseModel.Document = document;
        }


        protected override void startOperation()
        {
            int toolpathId = BaseModel.InvalidID;
            // Interactive runs move the toolpath by one position.
            int delta = 1;

            if (null != myParameters && myParameters.IsQuiteMode())
            {
                toolpathId = myParameters.ToolpathID;
                delta = myParameters.Delta;
                // Cleared so the parameters drive only this run; the next start falls back to the
                // selection unless SetParameter is called again.
                myParameters = null;
            }
            else
            {
                IList<int> selectedObjects = UILogicController.SelectionController.Selected();
                // Exactly one selected object is required; none or several abort with a message.
                if (null == selectedObjects || selectedObjects.Count != 1)
                {
                    UILogicController.MessageController.AddMessage(
                                       MSG_TYPE.MSG_ERROR,
                                       TranslationController.tr("MSG_INVALID_SELECTED_OBJECT", this));

                    Abort();
                    return;
                }
                toolpathId = selectedObjects[0];
            }

            int processingOrderValue = myToolPathModel.GetProcessingOrderValue(toolpathId);
            // A processing-order value of -1 is treated as invalid here, just like an invalid ID.
            if (toolpathId == BaseModel.InvalidID || processingOrderValue == -1)
            {
                UILogicController.MessageController.AddMessage(
                                   MSG_TYPE.MSG_ERROR,
                                   TranslationController.tr("MSG_INVALID_TOOLPATH_OBJECT", this));

                Abort();
                return;
            }

            int phaseId = myPhaseModel.GetPhaseOfToolpath(toolpathId);
            if (BaseModel.InvalidID == phaseId)
            {
                 UILogicController.MessageController.AddMessage(
                                   MSG_TYPE.MSG_ERROR,
                                   TranslationController.tr("MSG_INVALID_TOOLPATH_PHASE", this));

                Abort();
                return;
            }

            // The selected toolpath's position in this list decides which neighbours are shifted.
            IList<int> orderedToolpaths = myPhaseModel.GetToolpaths(phaseId, true);
            int toolpathIndex   = orderedToolpaths.IndexOf(toolpathId);

            List<int> toolpathsToUpdate = new List<int>();
            // With operation ID 1148 the candidates are the toolpaths after the selected one,
            // nearest first; otherwise they are those before it, reversed so that the nearest also
            // comes first.
            if (ID == 1148)
            {
                toolpathsToUpdate.AddRange(orderedToolpaths.Skip(toolpathIndex + 1)); // Skip enough so that all the toolpaths after the current will be taken.
            }
            else
            {
                toolpathsToUpdate.AddRange(orderedToolpaths.Take(toolpathIndex));     // All the toolpath from the list until the current selected one will be token.
                toolpathsToUpdate.Reverse();
            }

            // Holds the value freed by the last toolpath written; it starts as the moved
            // toolpath's own value.
            int previousProcessingOrderValue = processingOrderValue;		            
            List<int> modifiedObjects = new List<int>();

			// All writes below share one transaction, so a failed write can be rolled back as a
			// whole.
			openTransaction();

            int counter = 1;
			// Example: toolpaths 10, 11, 12, 13 with values 5, 6, 7, 8, toolpath 11 selected,
			// delta 1, ID 1148. The candidates are 12 and 13; 12 gets 6 and frees 7, the loop
			// stops at counter 2, and 11 gets 7, so 11 and 12 swap. With the other ID the only
			// candidate is 10, which gets 6, and 11 gets 5.
			foreach (int toolpathID in toolpathsToUpdate)
			{
                if(counter > delta)
                {
                    break;
                }

				// Read before the write, because the write overwrites the value that the next
				// toolpath, or finally the moved one, must receive.
				int nextOrderValue = myToolPathModel.GetProcessingOrderValue(toolpathID);
                
				if (!myToolPathModel.SetProcessingOrderValue(toolpathID, previousProcessingOrderValue))
				{
                    UILogicController.MessageController.AddMessage(
				        MSG_TYPE.MSG_ERROR,
				        TranslationController.tr("MSG_OPERATION_FAILED", this));				                      

					// The transaction is rolled back before the operation aborts, so no partial
					// reordering remains.
					abortTransaction();
					Abort();
					return;
				}
                modifiedObjects.Add(toolpathID);

				previousProcessingOrderValue = nextOrderValue;
                counter++;
			}

            // The moved toolpath takes the value of the last shifted neighbour, or its own value
            // if none was shifted.
            if (!myToolPathModel.SetProcessingOrderValue(toolpathId, previousProcessingOrderValue))
            {
                UILogicController.MessageController.AddMessage(
                    MSG_TYPE.MSG_ERROR,
                    TranslationController.tr("MSG_OPERATION_FAILED", this));


                abortTransaction();
                Abort();
                return;
            }
            modifiedObjects.Add(toolpathId);

			commitTransaction();

            // Raised after the commit with every changed ID, the neighbours first and the moved
            // toolpath last, asking the phase view to update everything.
            if (null != ObjectsModified)
			{
                ObjectsModified(this, new ObjectModifiedEventArgs(ViewType.Phase, ObjectModifiedEventArgs.ViewUpdateType.UpdateAll, modifiedObjects.ToArray()));
			}

			Commit();
            // Command availability is evaluated again once the order has changed.
            UILogicController.CommandAvailabilityController.UpdateCommandAvailability();
        }
       
        // --------------------------------------------------------
        protected override void stopOperation()
        {
        }

        #endregion Operation interface


        /// <summary>
        /// True when the toolpath has a non-negative order value, lies in a phase whose list has at
        /// least two toolpaths and is not the last entry of that list. It uses the models of the
        /// MoveToolpathDown operation instance from the operation stack; if no such instance is
        /// returned, the result is false.
        /// </summary>
        public static bool IsPossibleMoveDown(int theToolpathID)
        {
            bool result = false;

            OperationChangeToolpathProcessingOrder operation = UILogicController.OperationStack.GetOperation((int)OperationID.MoveToolpathDown, true) as OperationChangeToolpathProcessingOrder;
            if (null != operation && theToolpathID != BaseModel.InvalidID)
            {
				int currentOrderValue = operation.myToolPathModel.GetProcessingOrderValue(theToolpathID);
				// Any negative order value rejects the toolpath here, not only -1 as in
				// startOperation.
				if (currentOrderValue < 0)
				{
					return false;
				}
				
                int phaseId = operation.myPhaseModel.GetPhaseOfToolpath(theToolpathID);
                if (BaseModel.InvalidID != phaseId)
                {
                    IList<int> phaseToolpaths = operation.myPhaseModel.GetToolpaths(phaseId, true);
                    if (null != phaseToolpaths)
                    {
                        result = phaseToolpaths.Count > 1 && phaseToolpaths[phaseToolpaths.Count - 1] != theToolpathID;
                    }
                }
            }

            return result;
        }


        /// <summary>
        /// Mirrors IsPossibleMoveDown with the MoveToolpathUp instance, requiring instead that the
        /// toolpath is not the first entry of the phase list.
        /// </summary>
        public static bool IsPossibleMoveUp(int theToolpathID)
        {
            bool result = false;

            OperationChangeToolpathProcessingOrder operation = UILogicController.OperationStack.GetOperation((int)OperationID.MoveToolpathUp, true) as OperationChangeToolpathProcessingOrder;
            if (null != operation && theToolpathID != BaseModel.InvalidID)
            {
				int currentOrderValue = operation.myToolPathModel.GetProcessingOrderValue(theToolpathID);
				if (currentOrderValue < 0)
				{
					return false;
				}
				
                int phaseId = operation.myPhaseModel.GetPhaseOfToolpath(theToolpathID);
                if (BaseModel.InvalidID != phaseId)
                {
                    IList<int> phaseToolpaths = operation.myPhaseModel.GetToolpaths(phaseId, true);

                    if (null != phaseToolpaths)
                    {
                        result = phaseToolpaths.Count > 1 && phaseToolpaths[0] != theToolpathID;
                    }
                }
            }

            return result;
        }


        /// <summary>
        /// Returns if a specified operation is possible with the plugin or not
        /// </summary>
        /// <param name="theOperationId">Id of the operation which should be proofed if its possible</param>
        /// <param name="theToolpathID">Toolpath on which the operation should occur</param>
        /// <returns></returns>
        public static bool IsPossibleOperation(OperationID theOperationId, int theToolpathID)
        {
            bool result = false;

            // Operation IDs other than the two move operations give false.
            switch (theOperationId)
            {
                case OperationID.MoveToolpathDown:
                    result = IsPossibleMoveDown(theToolpathID);
                    break;
                case OperationID.MoveToolpathUp:
                    result = IsPossibleMoveUp(theToolpathID);
                    break;

            }

            return result;
        }


        /// <summary>
        /// Any argument that is not a Parameters instance, null included, clears the parameters, so
        /// the next start uses the selection.
        /// </summary>
        public void SetParameter(object theParameter)
        {
            myParameters = theParameter as Parameters;
        }
    }
}
