using System;
using System.Linq;
using System.Collections.Generic;

using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI
{
    /// <summary>
    /// operation for replacing a tool by a tool library tool
    /// </summary>
    public partial class OperationAssignTool : OperationTransaction, IParameterizable, IObjectsModifier, IObjectsCreator
    {
        /// <summary>
        /// event for reporting changes in the data models
        /// </summary>
        public event EventHandler<IContracts.EventArgs.ObjectModifiedEventArgs> ObjectsModified
        {
            add { myObjectsModified += value; }
            remove { myObjectsModified -= value; }
        }

        /// <summary>
        /// event for reporting created new objects
        /// </summary>
        public event EventHandler<IContracts.EventArgs.ObjectCollectionEventArgs> NewObjectsCreated
        {
            add { myNewObjectsCreated += value; }
            remove { myNewObjectsCreated -= value; }
        }

        /// <summary>
        /// document management
        /// </summary>
        /// <param name="theSender">sender object</param>
        /// <param name="theArgs">event arguments</param>
        private void OnDocumentSet(object theSender, Utility.EventArgs.DocumentEventArgs theArgs)
        {
            OccDocument theNewDocs = null;
            if (null != theArgs)
                theNewDocs = theArgs.Document as OccDocument;

            // All three models share the same document. A null or non-OccDocument argument clears
            // it in all of them.
            myToolModel.Document = theNewDocs;
            myToolpathModel.Document = theNewDocs;
            myToolpath3DModel.Document = theNewDocs;
        }

        /// <summary>
        /// only the delete operation may be started while this operation is running
        /// </summary>
        /// <param name="theOtherOperationID" >ID of checked operation</param>
        /// <returns>true for the delete operation</returns>
        public override bool IsValid(int theOtherOperationID)
        {
            // Only the delete operation may run while this one is active, because replaceTool
            // starts OperationDelete as a nested operation to remove a pure virtual tool. Any
            // other operation is rejected.
            return (theOtherOperationID == OperationDelete.OPERATIONID);
        }

        /// <summary>
        /// starts the interactive or non-interactive (auto assign) version of this operation.
        /// </summary>
        protected override void startOperation()
        {
            // The flag is cleared before the work starts, so the next start runs interactively
            // unless SetParameter sets it again.
            if (myAutoAssignAllTools)
            {
                // do the "auto assign" - no dialog.
                myAutoAssignAllTools = false;
                // All automatic replacements share one transaction. If at least one replacement
                // succeeds, everything is committed. If none succeeds, everything is rolled back,
                // including tools that were created from the library.
                openTransaction();
                AutoAssignResult = startAutoAssignTools();
                if (AutoAssignResult)
                {
                    commitTransaction();
                    Commit();
                }
                else
                {
                    abortTransaction();
                    Abort();
                }
            }
            else
            {
                startInteractive();
            }
        }

        /// <summary>
        /// start the interactive operation.
        /// </summary>
        private void startInteractive()
        {
            if (OperationView == null)
                OperationView = new FormAssignTool();
            FormAssignTool theAssignTool = OperationView as FormAssignTool;

            // A value of -1 means no tool is selected. Only the first selected tool object is
            // used, and any other selected tools are ignored.
            myToolToBeReplaced = -1;
            var theDoc = UILogicController.Document as OccDocument;
            IEnumerable<int> theSelection = UILogicController.SelectionController.Selected();
            foreach (var current in theSelection)
            {
                if (theDoc.GetObjectType(current) == ObjectType.OBJECT_TOOL)
                {
                    myToolToBeReplaced = current;
                    break;
                }
            }

            if (myToolToBeReplaced == -1)
            {
                UILogicController.MessageController.AddMessage(MSG_TYPE.MESSAGE_ERROR, Utility.TranslationController.tr(MessageStrings.uxMessageSelectVirtToolForAssignment, this));
                Abort();
                return;
            }

            theAssignTool.SetVirtualTool((string)theDoc.GetObjectName(myToolToBeReplaced));

            IEnumerable<ToolClass> theTools = OperationTools.LibraryTools;
            // With an empty library the operation aborts before the dialog is shown.
            if (theTools.Count() == 0)
            {
                UILogicController.MessageController.AddMessage(MSG_TYPE.MESSAGE_WARNING, Utility.TranslationController.tr(MessageStrings.uxMessageNoToolsAvailable, this));
                Abort();
                return;
            }
            theAssignTool.SetRealTools(theTools.ToArray());

            theAssignTool.ShowView(UILogicController.MainFrame);
        }

        /// <summary>
        /// OK button pressed
        /// </summary>
        /// <param name="theSender">sending object</param>
        /// <param name="theArgs">event arguments</param>
        protected override void onViewOk(object theSender, EventArgs theArgs)
        {
            FormAssignTool theView = OperationView as FormAssignTool;

            ToolClass theToolClass = theView.GetSelectedRealTool() as ToolClass;
            // An invalid selection aborts before any transaction is opened, so nothing has to be
            // rolled back.
            if (!ToolClass.IsValid(theToolClass))
            {
                UILogicController.MessageController.AddMessage(MSG_TYPE.MESSAGE_ERROR, Utility.TranslationController.tr(MessageStrings.uxMessageFinishedAssignment, this));
                Abort();
                return;
            }

            // add the tool to workspace
            int theToolToReplaceWithId = myToolModel.FindTool(theToolClass.ClassID, theToolClass.DefaultParameterSet.Diameter);
            // The transaction is opened before a tool may be created. If the replacement then
            // fails, the newly created tool is rolled back too.
            openTransaction();
            // A workspace tool with the same class and diameter is reused. A new tool is created
            // from the library only when FindTool returns -1.
            if (theToolToReplaceWithId == -1)
                theToolToReplaceWithId = myToolModel.CreateTool(theToolClass);

            // now do the replacement...
            if (replaceTool(myToolToBeReplaced, theToolToReplaceWithId))
            {
                commitTransaction();
                // After a successful replacement the selection moves to the replacement tool.
                UILogicController.SelectionController.SetSelected(new int[] { theToolToReplaceWithId });
                Commit();
            }
            else
            {
                abortTransaction();
                Abort();
            }
        }

        /// <summary>
        /// Get all tool paths that use the current tool
        /// </summary>
        /// <param name="theToolID">ID of tool</param>
        /// <returns>list of tool paths</returns>
        private IEnumerable<int> getToolpathsThatUseTool(int theToolID)
        {
            // fill the tool path list...
            List<int> theToolPaths = new List<int>();
            // Without a document the result is an empty list. 2D and 3D tool paths are searched
            // separately, and each kind asks its own model for the tool ID.
            OccDocument theDoc = myToolpathModel.Document;
            if(theDoc != null)
            {
                foreach(int current in theDoc.GetObjects(ObjectType.OBJECT_TOOL_PATH_2D))
                {
                    if (myToolpathModel.GetTool(current) == theToolID)
                        theToolPaths.Add(current);
                }
                foreach(int current in theDoc.GetObjects(ObjectType.OBJECT_TOOL_PATH_3D))
                {
                    if (myToolpath3DModel.GetTool(current) == theToolID)
                        theToolPaths.Add(current);
                }
            }
            return theToolPaths;
        }

        /// <summary>
        /// replaces a tool and generates the appropriate view signals..
        /// </summary>
        /// <param name="theToolToBeReplaced">ID of tool to be replaced</param>
        /// <param name="theToolToReplaceWith">ID of tool to replace with</param>
        /// <returns>true if a tool was replaced, false otherwise.</returns>
        private bool replaceTool(int theToolToBeReplaced, int theToolToReplaceWith)
        {
            // The tool paths are collected before ReplaceTool runs. Afterwards they no longer
            // reference the old tool ID, so they could not be found to tell the 3D view about
            // them.
            IEnumerable<int> theToolPaths = getToolpathsThatUseTool(theToolToBeReplaced);

            bool theReplacementTookPlace = myToolModel.ReplaceTool(theToolToBeReplaced, theToolToReplaceWith);

            // The old name is read after the replacement. The old tool is still in the document at
            // this point because a pure virtual tool is deleted only further down.
            IDocument theDoc = myToolModel.Document;
            string theOldName = (string)theDoc.GetObjectName(theToolToBeReplaced);
            string theNewName = (string)theDoc.GetObjectName(theToolToReplaceWith);

            if (!theReplacementTookPlace)
            {
                UILogicController.MessageController.AddMessage(MSG_TYPE.MESSAGE_ERROR, TranslationController.format(MessageStrings.uxOperationToolAssignOperation, this, theOldName, theNewName), theToolToBeReplaced);
                return false;
            }

            string theMessage = TranslationController.format(MessageStrings.uxMessageToolReplaced, this, theOldName, theNewName);

            // also try to delete the tool if it's a pure virtual one
            if (myToolModel.IsPureVirtualTool(theToolToBeReplaced))
            {
                // This runs as a nested operation, which IsValid permits. Its outcome is then read
                // back from LastDeleteResult of the same stacked delete operation.
                UILogicController.OperationStack.StartOperation(OperationDelete.OPERATIONID, new int[] { theToolToBeReplaced });
                OperationDelete.DeleteResult theDelResult = ((OperationDelete)UILogicController.OperationStack.GetOperation(OperationDelete.OPERATIONID, false)).LastDeleteResult;
                // If the delete fails, the virtual tool stays in the document. The new tool then
                // gets an updated name, so the info message is rebuilt with that name.
                if (theDelResult == OperationDelete.DeleteResult.OK)
                {
                    UILogicController.MessageController.AddMessage(MSG_TYPE.MESSAGE_WARNING, TranslationController.format(MessageStrings.uxMessageVirtualToolDeleted, this, theOldName), theToolToReplaceWith);
                }
                else
                {
                    // the virtual tool is still there -> update the name of the new tool
                    OperationTools theToolsOperation = (OperationTools)UILogicController.OperationStack.GetOperation((int)OperationID.ToolLibrary, false);
                    if (theToolsOperation.UpdateToolName(theToolToReplaceWith))
                    {
                        // The name is read again because UpdateToolName has just changed it.
                        theNewName = (string)theDoc.GetObjectName(theToolToReplaceWith);
                        theMessage = TranslationController.format(MessageStrings.uxMessageVirtualToolNotDeleted, this, theOldName, theNewName);
                        if (null != myObjectsModified)
                        {
                            int[] theChangedInTools = new int[1];
                            theChangedInTools[0] = theToolToReplaceWith;
                            myObjectsModified(this, new IContracts.EventArgs.ObjectModifiedEventArgs(ViewType.VIEW_TOOL_TABLE, IContracts.EventArgs.ObjectModifiedEventArgs.ViewUpdateType.VIEW_OBJECTS_CHANGED, theChangedInTools));
                            myObjectsModified(this, new IContracts.EventArgs.ObjectModifiedEventArgs(ViewType.VIEW_TOOL_LIBRARY, IContracts.EventArgs.ObjectModifiedEventArgs.ViewUpdateType.VIEW_OBJECTS_CHANGED, theChangedInTools));
                        }
                    }
                }
            }

            // notify the appropriate views of the changes
            myObjectsModified(this, new IContracts.EventArgs.ObjectModifiedEventArgs(ViewType.VIEW_TOOL_PATH_3D, IContracts.EventArgs.ObjectModifiedEventArgs.ViewUpdateType.VIEW_OBJECTS_CHANGED, theToolPaths));

            UILogicController.MessageController.AddMessage(MSG_TYPE.MESSAGE_INFO, theMessage, theToolToReplaceWith);

            return theReplacementTookPlace;
        }


        /// <summary>
        /// start the automatic assignment
        /// </summary>
        /// <returns>processing result</returns>
        private bool startAutoAssignTools()
        {
            bool theSuccess = false;

            IList<ToolDescriptorObject> theTools;

            theTools = myToolModel.Tools();

            IEnumerable<ToolClass> theLibraryTools = OperationTools.LibraryTools;

            foreach (ToolDescriptorObject theToCheck in theTools)
            {
                // only pure virtual and faulty tools need a replacement
                if (ToolModel.PureVirtualToolLibraryID != theToCheck.ClassID && ToolModel.ErrorToolLibraryID != theToCheck.ClassID)
                    continue;

                // A library tool matches only with the same type and a diameter within 0.00001.
                // The first match in library order wins.
                ToolClass theReplacementTool = findBestReplacement(theToCheck, theLibraryTools);

                int theReplacement = -1;

                if (ToolClass.IsValid(theReplacementTool))
                {
                    // we have a library tool...
                    // we need to add it to our data base, if it's not already there....
                    theReplacement = myToolModel.FindTool(theReplacementTool.ClassID, theReplacementTool.DefaultParameterSet.Diameter);
                    // Only a tool created here raises NewObjectsCreated. A workspace tool that is
                    // reused is not reported as new.
                    if (theReplacement == -1)
                    {
                        theReplacement = myToolModel.CreateTool(theReplacementTool);
                        if (theReplacement != -1)
                            myNewObjectsCreated(this, new IContracts.EventArgs.ObjectCollectionEventArgs(new int[] { theReplacement }));
                    }
                }

                // A tool without a match is left unchanged. This does not stop the other tools
                // from being processed.
                if (-1 != theReplacement)
                    if (replaceTool(theToCheck.ID, theReplacement))
                        theSuccess = true;
            }

            // The result is true if at least one tool was replaced.
            return theSuccess;
        }

        /// <summary>
        /// findBestReplacement finds the tool with an almost identical diameter and with the same tool type
        /// </summary>
        /// <param name="theToolToBeReplaced">tool to be replaced</param>
        /// <param name="theTools">list of tools to find best fit from</param>
        /// <returns>id of the local tool data model tool that replaces theToolToBeReplaced</returns>
        private int findBestReplacement(ToolDescriptorObject theToolToBeReplaced, IList<ToolDescriptorObject> theTools)
        {
            System.Collections.Generic.List<ToolDescriptorObject> theReplacements = new System.Collections.Generic.List<ToolDescriptorObject>();
            foreach (ToolDescriptorObject current in theTools)
            {
                if (current.ID == theToolToBeReplaced.ID)
                    continue;   // it's the tool itself
                if (ToolModel.PureVirtualToolLibraryID == current.ClassID)
                    continue;   // virtual tools will be replaced by the library tool with the same class id later on
                if (ToolModel.ErrorToolLibraryID == current.ClassID)
                    continue;   // don't use faulty tools for replacement

                // now check if the tool type and the diameter are within tolerance
                if (Math.Abs(current.Diameter - theToolToBeReplaced.Diameter) >= ToolModel.DiameterCompareTolerance)
                    continue;

                // if both tools have no type we're okay and can exit at this point
                if (theToolToBeReplaced.TypeOfTool != current.TypeOfTool)
                {
                    // if the tool type of the tool to be replaced is NoTool, we do not match diameterr
                    // and no tool type and mark the result as "semi-match", i.e. the user must deal with it
                    // else continue the loop...
                    if (theToolToBeReplaced.TypeOfTool != ToolType.NoTool)
                        continue;
                }
                theReplacements.Add(current);
            }

            string theNameToBeReplaced;
            int iResult = -1;

            if (theReplacements.Count > 0)
            {
                // we have more than one replacement - check if the name of some of the tools
                // is exactly the same ratio as the tool to be replaced...could look better.
                iResult = theReplacements[0].ID;
                if (theReplacements.Count > 1)
                {
                    theNameToBeReplaced = theToolToBeReplaced.Name;

                    foreach (var current in theReplacements)
                    {
                        string theName = current.Name;
                        if (theName.Contains(theNameToBeReplaced) || theNameToBeReplaced.Contains(theName))
                        {
                            iResult = current.ID;
                            break;
                        }
                    }
                }
            }
            return iResult;
        }

        /// <summary>
        /// findBestReplacement finds the library tool with an almost identical diameter and with the same tool type
        /// </summary>
        /// <param name="theToolToBeReplaced">tool to be replaced</param>
        /// <param name="theTools">list of tools to find best fit from</param>
        /// <returns>the library tool that replaces theToolToBeReplaced, null if there is none</returns>
        private ToolClass findBestReplacement(ToolDescriptorObject theToolToBeReplaced, IEnumerable<ToolClass> theTools)
        {
            ToolClass iResult = null;

            foreach (var current in theTools)
            {
                // now check if the tool type and the diameter are within tolerance
                if (theToolToBeReplaced.TypeOfTool != current.Type)
                    continue;
                // The tolerance here is absolute. A diameter of 6.0 matches 6.000005 but not
                // 6.00002.
                if (Math.Abs(current.DefaultParameterSet.Diameter - theToolToBeReplaced.Diameter) > 0.00001)
                    continue;
                iResult = current;
                break;
            }

            return iResult;
        }

        /// <summary>
        /// Setter method for an automatic assignment
        /// </summary>
        /// <param name="theParameter">Contains true for automatic assignment of all tools</param>
        public void SetParameter(object theParameter)
        {
            // set auto assign mode if the parameter is true i.e. auto assign all tools
            myAutoAssignAllTools = (theParameter is bool && (bool)theParameter);
        }

        ///<summary> 
        /// result of the last automatic assignment
        ///</summary>
        public bool AutoAssignResult { get; set; }

    }
}
