/*
 * Attaches a tool to the selected toolpaths in one transaction. The starter is the last parameter
 * given to SetParameter: either an int tool ID, or a tool class that is looked up by class ID and
 * default diameter and created if no match exists. startOperation checks that the ID is a tool and
 * keeps only toolpaths in the selection. It passes them to the toolpath model inside a
 * transaction, then reports modified and created objects and selects the model's result. Both
 * models follow the active document through the DocumentSet event.
 */
using System;
using System.Collections.Generic;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.Utility;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI.Common;
                 
namespace GALDELIO.CPro2DBase.UI
{
	#region Description
	// A operation class for attaching the tools (for router).
	#endregion

    public partial class OperationToolAttachment : OperationTransaction, IParameterizable, IObjectsModifier, IObjectsCreator
    {
        /// <summary>
        /// Built against the document current at construction; OnDocumentSet swaps in later
        /// documents.
        /// </summary>
        private readonly ToolpathModel myToolpathModel;
        private readonly ToolModel myToolModel;
        /// <summary>
        /// Collects every parameter passed in, but startOperation reads only the last one.
        /// </summary>
        private readonly OperationParametersContainer myParameters = new OperationParametersContainer();

        public OperationToolAttachment()
            : base((int)OperationID2DBase.ToolAttachment)
        {
            // If the current document is not an OccDocument, the 'as' cast hands the model null.
            myToolpathModel = new ToolpathModel(UILogicController.Document as OccDocument);
            myToolModel = new ToolModel(UILogicController.Document as OccDocument);
            // Keeps both models pointed at whichever document becomes active after this operation
            // was created.
            UILogicController.Instance.DocumentSet += OnDocumentSet;
        }

        #region IObjectsCreator
        public event EventHandler<ObjectCollectionEventArgs> NewObjectsCreated;
        #endregion

        #region IObjectsModifier
        public event EventHandler<ObjectModifiedEventArgs> ObjectsModified;
        #endregion

        #region documentEventHandler
        void OnDocumentSet(object sender, DocumentEventArgs args)
        {	
            // Null args leave document null, so both models are cleared rather than left on the
            // previous document.
            OccDocument document = null;	
            if (args != null)
                document = args.Document as OccDocument; 
			myToolpathModel.Document = document;
            myToolModel.Document = document;
        }
        #endregion

        #region IParameterized implementation

        public void SetParameter(object theParam)
        {
            myParameters.AddParameter(theParam);
        }

        #endregion

        #region <<component OperationTransaction: virtual function>>
        protected override void startOperation()
        {
			// A null parameter is not an int, so it takes the ToolClass branch, casts to null and
			// ends in the invalid tool ID error.
			object myOpStarterObject = myParameters.GetLastParameter();

			ToolClass aToolClass = null;
			int aToolNr = -1;

			// Distinguish between the opstarterobjects
			if (!(myOpStarterObject is int))
			{
				aToolClass = (ToolClass)myOpStarterObject;

                // ************* get parameter for the operation *****************
                if (aToolClass == null)
                {
                    errInvalidToolID();
                    Abort();
                    return;
                }

                // -1 means no existing tool matches this class and diameter.
                aToolNr = myToolModel.FindTool(aToolClass.ClassID, aToolClass.DefaultParameterSet.Diameter);

                if (aToolNr == -1)
                {
                    // Creation can also return -1; then no event is raised and -1 passes the
                    // tool-type check below, reaching ToolAttachment unchanged.
                    aToolNr = myToolModel.CreateTool(aToolClass);

                    // ******** inform controller via events ***********
                    if (aToolNr != -1 && NewObjectsCreated != null)
                    {
                        List<int> aNewToolList = new List<int>();
                        aNewToolList.Add(aToolNr);
                        // Only the newly created tool ID is reported here; objects created by the
                        // attachment are reported after commit.
                        NewObjectsCreated(this, new ObjectCollectionEventArgs(aNewToolList));
                    }
                }
			}
			else
			{
				// An int starter is used directly with no lookup, so aToolClass stays null and
				// showInfoMsg later receives null.
				aToolNr = (int)myOpStarterObject;
			}

            // Runs for both starter kinds: it rejects a given, found or created ID that is not a
            // tool.
            if (aToolNr != -1 && UILogicController.Document.GetObjectType(aToolNr) != ObjectType.Tool)
            {
                errInvalidToolID();
                Abort();
                return;
            }

            // *************** get the geometry objects *******************

            IList<ObjectWithComponents> aSelectList = UILogicController.SelectionController.SelectedExtended();

            // *********** remove all objects but the tool paths from the selection ************
	        IEnumerator<ObjectWithComponents> myEnum = new List<ObjectWithComponents>(aSelectList).GetEnumerator();
            // Iterating a copy lets non-toolpaths be removed from aSelectList without invalidating
            // the enumerator.
            try
            {
                ObjectWithComponents anEntry = default(ObjectWithComponents);
                while (myEnum.MoveNext())
                {
                    anEntry = myEnum.Current;

                    if (UILogicController.Document.GetObjectType(anEntry.ID) != ObjectType.Toolpath)
                    {
                        aSelectList.Remove(anEntry);
                    }
                }
            }
            finally
            {
                if (myEnum != null)
                {
                    myEnum.Dispose();
                }
            }

            // Output lists for ToolAttachment, sized from the filtered selection: modified
            // toolpaths, created objects, and the new selection.
            List<int> aToolpathList = new List<int>(aSelectList.Count);
            List<int> aCreatedList = new List<int>(aSelectList.Count);
            List<int> aSelectionList = new List<int>(aSelectList.Count);

            // This check comes before openTransaction, so aborting here needs no transaction
            // rollback.
            if (aSelectList.Count == 0)
            {
                errInvalidToolpath();
                Abort();
                return;
            }

            // ********** start a transaction ************
			openTransaction();

			// The model fills the three output lists; on false it leaves a reason in ErrorMessage.
			bool aResult = myToolpathModel.ToolAttachment(aSelectList, aToolpathList, aCreatedList, aSelectionList, aToolNr);

            if (!aResult)
			{
                // Rolls back whatever the model changed before the failure, before the operation
                // itself is aborted.
                abortTransaction();
                errAttachOfToolFailed(myToolpathModel.ErrorMessage);
                Abort();
                return;
            }

			// ****** inform all views, that objects had changed ***********
            if ( ObjectsModified != null)
                ObjectsModified(this, new ObjectModifiedEventArgs(ViewType.UndefinedView, aToolpathList));

			// ********* end of transaction *************
            commitTransaction();

			// ********* now send the success messages !!!!!! ************
            msgSuccess(getObjectName(aToolNr));

			// ******** inform controller via events ***********
            if ( NewObjectsCreated != null )
                NewObjectsCreated(this, new ObjectModifiedEventArgs(ViewType.UndefinedView, aCreatedList));

            // Replaces the selection with the model's list only after the transaction has
            // committed.
            UILogicController.SelectionController.SetSelected(aSelectionList);
            showInfoMsg(aToolClass);
            Commit();
        }
        #endregion


        #region Messages
		/// <summary>
		/// Empty hook for derived operations; the argument is null when the operation was started
		/// with an int ID.
		/// </summary>
		protected virtual void showInfoMsg(global::GALDELIO.Core.ToolLibrary.ToolClass theToolClass)
		{
		}

		/// <summary>
		/// May return null, which msgSuccess handles with a generic message.
		/// </summary>
		private string getObjectName(int theObjectID)
		{
		    return UILogicController.Document.GetObjectName(theObjectID);
		}
		private void errInvalidToolID()
		{
            string aMsg = TranslationController.tr("Invalid tool ID",this);

			UILogicController.MessageController.AddMessage(MSG_TYPE.ERROR,aMsg);
		}

        private void errInvalidToolpath()
		{
            string aMsg = TranslationController.tr("No tool path is selected, please select a tool path and try it again.", this );
			UILogicController.MessageController.AddMessage(MSG_TYPE.ERROR,aMsg);
		}

        private void errAttachOfToolFailed(string theError)
		{
			// The model's error text is inserted into the translated message inside the brackets.
			string aMsg = TranslationController.format("Attachment of tool failed [ {0} ]",this,theError);
			
            UILogicController.MessageController.AddMessage(MSG_TYPE.ERROR,aMsg);
		}

        /// <summary>
        /// A named tool yields the attach message; a null name yields the position-adjusted
        /// message.
        /// </summary>
        private void msgSuccess(string theToolName)
		{
			string aMsg = string.Empty;
			
			if ( theToolName != null )
				aMsg = TranslationController.format("Selected tool \"{0}\" has been attached to the selected object's position.",this,theToolName);
			else 
				aMsg = TranslationController.tr("Tool's position has been adjusted to the selected objects.", this);
			
			UILogicController.MessageController.AddMessage(MSG_TYPE.SUCCESS,aMsg);
		}
        #endregion
    }
}
