using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;
using BaseDescriptorObject = GALDELIO.Core.Utility.BaseDescriptorObject;
using GALDELIO.Core.Utility.EventArgs;
using EventArgs = System.EventArgs;

namespace GALDELIO.Core.UI
{
    /// <summary>
    /// This class is responsible for replacing/removing a virtual tool.
    /// </summary>
    public class OperationAssignTool : OperationTransaction, IParameterizable, IObjectsModifier, IObjectsCreator
    {
        #region IObjectsModifier implementation

        /// <summary>Object modified event implementation.</summary>
        public event EventHandler<ObjectModifiedEventArgs> ObjectsModified;

        #endregion

        /// <summary>A library tool taken into the document as a replacement.</summary>
        public event EventHandler<ObjectCollectionEventArgs> NewObjectsCreated;

        /// <summary>
        /// Determines whether auto assign was successful or not.
        /// </summary>
        public bool AutoAssignResult { get; set; }

        /// <summary>Constructor.</summary>
        /// <param name="theToolModel">Tool Model that should be used in the operation.</param>
        public OperationAssignTool(ToolModel theToolModel) : base((int)OperationID.AssignTool)
        {
            myToolToBeReplaced = BaseModel.InvalidID;
            myToolModel = theToolModel;
            myToolpathModel = new ToolpathModel(myToolModel.Document);
            myAutoAssignAllTools = false;

            // Keeps both models pointed at the current document; a null document argument sets
            // both to null.
            UILogicController.Instance.DocumentSet += OnDocumentSet;
        }

        /// <summary>
        /// On document set event.
        /// </summary>
        /// <param name="theSender">Message raising the event.</param>
        /// <param name="theArgs">Event-specific arguments.</param>
        private void OnDocumentSet(object theSender, DocumentEventArgs theArgs)
        {
            OccDocument aNewDocument = null;

            if (theArgs != null)
            {
                aNewDocument = theArgs.Document as OccDocument;
            }

            myToolModel.Document = aNewDocument;
            myToolpathModel.Document = aNewDocument;
        }

        #region OperationTransaction implementation

        /// <inheritdoc/>
        public override bool IsValid(int theOtherOperationID)
        {
            // Only the tool delete operation may run while this one is active, which replaceTool
            // depends on when it starts that operation itself.
            return theOtherOperationID == (int)OperationID.Delete;
        }

        #endregion

        #region OperationAssignTool implementation

        /// <inheritdoc/>
        protected override void startOperation()
        {
            if (myAutoAssignAllTools)
            {
                // The flag is reset before work starts so the next start defaults to the
                // interactive path unless SetParameter is called again.
                myAutoAssignAllTools = false;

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

                OperationTools aOperationTools =
                    UILogicController.OperationStack.GetOperation((int)OperationID.ToolLibrary) as OperationTools;

                Debug.Assert(aOperationTools != null);

                // Check if "pure virtual tool" are still in the project after auto-assigning.
                if (aOperationTools != null && aOperationTools.PureVirtualToolsExist())
                {
                    string aText = string.Empty;

                    foreach (ToolDescriptorObject aTool in aOperationTools.PureVirtualTools())
                    {
                        aText += " - " + aTool.Name + "\n";
                    }

                    string aMessage = String.Format(TranslationController.tr("MSG_PURE_VIRTUAL_TOOLS_FOUND_IN_MODEL", this), aText);
                    CProMessageBox.ShowDialog(
                        TranslationController.tr("MSG_PURE_VIRTUAL_TOOLS_MISMATCH_TITLE", this),
                        aMessage,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                }
            }
            else
            {
                startInteractive();
            }
        }

		private void startInteractive()
		{
			if (OperationView == null)
			{
				OperationView = new FormAssignTool();
			}

			FormAssignTool aFormAssignTool = OperationView as FormAssignTool;

			Debug.Assert(aFormAssignTool != null);

			myToolToBeReplaced = BaseModel.InvalidID;

			IDocument aDocument = UILogicController.Document;

			// Only the first selected virtual tool is used; other selected objects and any further
			// virtual tools are ignored.
			foreach (int aVirtualToolId in UILogicController.SelectionController.Selected())
			{
				if (aDocument.GetObjectType(aVirtualToolId) != ObjectType.VirtualTool)
				{
					continue;
				}

				myToolToBeReplaced = aVirtualToolId;
				break;
			}

			if (myToolToBeReplaced == BaseModel.InvalidID)
			{
				UILogicController.MessageController.AddMessage(MSG_TYPE.WARNING,
					TranslationController.tr("MSG_SELECT_CONTEXT_TOOL", this));
				Abort();
				return;
			}

			aFormAssignTool.SetVirtualTool(aDocument.GetObjectName(myToolToBeReplaced));

			// Get the tools from the library. Virtual and error tools should not be considered.
			IList<ToolDescriptorObject> aLibraryTools = myToolModel.Tools(OperationTools.LibraryTools);

			if (aLibraryTools == null || aLibraryTools.Count == 0)
			{
				UILogicController.MessageController.AddMessage(MSG_TYPE.Notice,
					TranslationController.tr("MSG_NO_TOOLS_WARNING", this));
				Abort();
				return;
			}
			
			ToolDescriptorObject[] aTools = new ToolDescriptorObject[aLibraryTools.Count];

			aLibraryTools.CopyTo(aTools, 0);
			
			aFormAssignTool.SetRealTools(aTools);

			aFormAssignTool.ShowView(UILogicController.MainFrame);
		}

        /// <inheritdoc/>
        protected override void onViewOk(object theSender, EventArgs theArgs)
        {
            FormAssignTool aFormAssignTool = OperationView as FormAssignTool;

            Debug.Assert(aFormAssignTool != null);

            // The view is hidden before the replacement so failure messages do not appear behind
            // the dialog.
            aFormAssignTool.HideView();

            object aSelectedObject = aFormAssignTool.GetSelectedRealTool();

            BaseDescriptorObject aToolDescriptor = aSelectedObject as BaseDescriptorObject;

            Debug.Assert(aToolDescriptor != null);

            int aToolToReplaceWith = aToolDescriptor.ID;
            // An invalid ID aborts without opening a transaction, so nothing needs to be rolled
            // back.
            if (aToolToReplaceWith == BaseModel.InvalidID)
            {
                UILogicController.MessageController.AddMessage(MSG_TYPE.WARNING,
                    TranslationController.tr("MSG_SELECTED_TOOL_NOT_FOUND_ERROR", this));
                Abort();
                return;
            }

            openTransaction();
            bool aRetVal = replaceTool(myToolToBeReplaced, aToolToReplaceWith);

            if (aRetVal)
            {
                commitTransaction();

                // After a successful replacement the new tool becomes the selection, since the
                // replaced tool may have been deleted.
                UILogicController.SelectionController.SetSelected(new List<int> {aToolToReplaceWith});

                Commit();
            }
            else
            {
                abortTransaction();
                Abort();
            }
        }

        /// <summary>
        /// Retrieve a list of all toolpaths that use a given tool.
        /// </summary>
        /// <param name="theToolID">The tool ID.</param>
        /// <returns>List of all toolpaths that use a given tool.</returns>
        private IEnumerable<int> getToolpathsThatUseTool(int theToolID)
        {
            List<int> aToolpaths = new List<int>();

            if (myToolpathModel.Document != null)
            {
                foreach (int id in myToolpathModel.Document.GetObjects(ObjectType.ToolPath))
                {
                    if (myToolpathModel.GetTool(id) == theToolID)
                    {
                        aToolpaths.Add(id);
                    }
                }
            }

            return aToolpaths;
        }

        /// <summary>
        /// Replace a tool by a given tool.
        /// </summary>
        /// <param name="theToolToBeReplaced">Tool to be replaced.</param>
        /// <param name="theToolToReplaceWith">Tool to replace with.</param>
        /// <returns>True, if successful.</returns>
        private bool replaceTool(int theToolToBeReplaced, int theToolToReplaceWith)
        {
            // Affected toolpaths are collected before the replacement because afterwards they
            // refer to the new tool and could no longer be found by the old ID.
            IEnumerable<int> aAffectedToolPathIds = getToolpathsThatUseTool(theToolToBeReplaced);

            bool aRetVal = myToolModel.ReplaceTool(theToolToBeReplaced, theToolToReplaceWith);

            IDocument aDocument = myToolModel.Document;

            // Names are read before any delete below, while the replaced tool still exists in the
            // document.
            string aToolToBeReplacedName = aDocument.GetObjectName(theToolToBeReplaced);
            string aToolToReplacedWithName = aDocument.GetObjectName(theToolToReplaceWith);

            if (aRetVal)
            {
                string aMessage = String.Format(
                    TranslationController.tr("MSG_SUCCESS_REASSIGN", this), aToolToBeReplacedName,
                    aToolToReplacedWithName);

                // If the model tool was replace by a virtual tool, delete the virtual tool and automatically
                // rename the tool before the replaced one
                if (myToolModel.IsPureVirtualTool(theToolToBeReplaced))
                {
                    // Deleting a pure virtual tool runs as a nested operation; its result is read
                    // back from the stack afterwards to decide whether to rename the replacement.
                    UILogicController.OperationStack.StartOperation((int)OperationID.Delete, new[] {theToolToBeReplaced});

                    IOperationController aOperationController =
                        UILogicController.OperationStack.GetOperation((int)OperationID.Delete, false);
                    OperationDelete.DeleteResult aDeleteResult =
                        ((OperationDelete)aOperationController).LastDeleteResult;

                    // A failed delete only adds a notice; the replacement itself still counts as
                    // successful.
                    if (aDeleteResult == OperationDelete.DeleteResult.Failure)
                    {
                        string aName = String.Format(
                            TranslationController.tr("MSG_FAILED_TO_DELETE_TOOL", this), aToolToBeReplacedName);
                        UILogicController.MessageController.AddMessage(MSG_TYPE.Notice, aName, theToolToReplaceWith);
                    }
                    else
                    {
                        OperationTools aOperationTools = (OperationTools)UILogicController.OperationStack.GetOperation(
                            (int)OperationID.ToolLibrary, false);

                        // The name is read again after a successful rename so the success message
                        // shows the new name.
                        if (aOperationTools.UpdateToolName(theToolToReplaceWith))
                        {
                            aToolToReplacedWithName = aDocument.GetObjectName(theToolToReplaceWith);
                            aMessage = String.Format(
                                TranslationController.tr("MSG_SUCCESS_REASSIGN_RENAME", this),
                                aToolToBeReplacedName, aToolToReplacedWithName);

                            // Update the 3D view to show that the draw tool has been removed. Fix for "task #3061"
                            // and should be removed after issue "#3013" has been addressed.
                            if (ObjectsModified != null)
                            {
                                // See documentation on ViewUpdateType.DeleteObject to see why this should be "Modified".
                                ObjectsModified(
                                    this, new ObjectModifiedEventArgs(
                                        ViewType.View3D, ObjectModifiedEventArgs.ViewUpdateType.Modified,
                                        new[] {theToolToReplaceWith}));
                                ObjectsModified(
                                    this, new ObjectModifiedEventArgs(
                                        ViewType.TreeView, ObjectModifiedEventArgs.ViewUpdateType.Modified,
                                        new[] {theToolToReplaceWith}));
                            }
                        }
                    }
                }

                // Send message about updated toolpaths. See task #3061.
                if (ObjectsModified != null)
                {
                    ObjectsModified(
                        this,
                        new ObjectModifiedEventArgs(
                            ViewType.OperationStack, ObjectModifiedEventArgs.ViewUpdateType.Modified, aAffectedToolPathIds));
                }

                // The message is tied to the new tool's ID so it refers to the tool now in use.
                UILogicController.MessageController.AddMessage(MSG_TYPE.INFO, aMessage, theToolToReplaceWith);
            }
            else
            {
                string aMessage = String.Format(
                    TranslationController.tr("MSG_FAILED_TO_REASSIGN_TOOL", this), aToolToBeReplacedName,
                    aToolToReplacedWithName);

                UILogicController.MessageController.AddMessage(MSG_TYPE.WARNING, aMessage, theToolToBeReplaced);
            }

            return aRetVal;
        }

        /// <summary>
        /// Start automatical assignment of tools.
        /// </summary>
        /// <returns>True, if successful.</returns>
        private bool startAutoAssignTools()
        {
            bool aRetVal = false;

            IList<ToolDescriptorObject> someTools = myToolModel.Tools();

            // Only pure virtual and error tools are replacement targets; every other tool is
            // skipped.
            foreach (ToolDescriptorObject aTool in someTools)
            {
                if (ToolModel.PureVirtualToolLibraryID != aTool.ClassID &&
                    ToolModel.ErrorToolLibraryID != aTool.ClassID)
                {
                    continue;
                }

                int aToolToBeReplaced = aTool.ID;
                int aToolToReplaceWith = findBestReplacement(aTool, someTools);

                // No tool of the document fits: a library tool of the same type and diameter is
                // taken, the document's own copy of it if there is one, else a new one.
                ToolLibrary.ToolClass aLibraryTool = BaseModel.InvalidID == aToolToReplaceWith ? findBestReplacement(aTool, OperationTools.LibraryTools) : null;
                if (ToolLibrary.ToolClass.IsValid(aLibraryTool))
                {
                    aToolToReplaceWith = myToolModel.FindTool(aLibraryTool.ClassID, aLibraryTool.DefaultParameterSet.Diameter);
                    if (BaseModel.InvalidID == aToolToReplaceWith && BaseModel.InvalidID != (aToolToReplaceWith = myToolModel.CreateTool(aLibraryTool)) && NewObjectsCreated != null)
                    {
                        NewObjectsCreated(this, new ObjectCollectionEventArgs(new int[] { aToolToReplaceWith }));
                    }
                }

                if (BaseModel.InvalidID == aToolToReplaceWith)
                {
                    continue;
                }

                // A failed replacement does not stop the loop, so other tools are still tried.
                if (!replaceTool(aToolToBeReplaced, aToolToReplaceWith))
                {
                    continue;
                }

                // The result is true if at least one tool was replaced, even when others remain
                // unassigned.
                aRetVal = true;
            }

            return aRetVal;
        }

        /// <summary>
        /// Find a best replacement for a given tool.
        /// </summary>
        /// <param name="theToolToBeReplaced">The tool to be replaced.</param>
        /// <param name="theTools">Collection of tools to pick replacement from.</param>
        /// <returns>The tool id of best replacement.</returns>
        private int findBestReplacement(ToolDescriptorObject theToolToBeReplaced, IList<ToolDescriptorObject> theTools)
        {
            List<ToolDescriptorObject> aToReplacementTools = new List<ToolDescriptorObject>();

            foreach (ToolDescriptorObject aTool in theTools)
            {
                if (aTool.ID == theToolToBeReplaced.ID)
                {
                    continue;
                }

                // Virtual and error tools are never used as replacements.
                if (ToolModel.PureVirtualToolLibraryID == aTool.ClassID ||
                    ToolModel.ErrorToolLibraryID == aTool.ClassID)
                {
                    continue;
                }

                double aDiameter = aTool.Diameter;

                // Diameters must differ by less than the tolerance; a difference exactly equal to
                // it is rejected.
                if (Math.Abs(aDiameter - theToolToBeReplaced.Diameter) >= ToolModel.DiameterCompareTolerance)
                {
                    continue;
                }

                // A target of undefined type accepts a candidate of any type with a matching
                // diameter.
                if (theToolToBeReplaced.TypeOfTool == aTool.TypeOfTool ||
                    theToolToBeReplaced.TypeOfTool == ToolType.Undefined)
                {
                    aToReplacementTools.Add(aTool);
                }
            }

            int aBestToReplaceTool = BaseModel.InvalidID;

            if (aToReplacementTools.Count > 0)
            {
                // The first candidate is the fallback when no name matches.
                aBestToReplaceTool = aToReplacementTools[0].ID;

                if (aToReplacementTools.Count > 1)
                {
                    string aLookingFor = theToolToBeReplaced.Name;

                    foreach (ToolDescriptorObject aTool in aToReplacementTools)
                    {
                        string aName = aTool.Name;

                        // A name matches if either name contains the other, and the first such
                        // candidate in list order wins; for example a target named "Drill 1.0"
                        // matches a candidate named "Drill 1.0 mm".
                        if (!aName.Contains(aLookingFor) && !aLookingFor.Contains(aName))
                        {
                            continue;
                        }

                        aBestToReplaceTool = aTool.ID;
                        break;
                    }
                }
            }

            return aBestToReplaceTool;
        }

        /// <summary>
        /// The first library tool of the tool's type whose diameter is within 0.00001 of it; null if there is none.
        /// </summary>
        private ToolLibrary.ToolClass findBestReplacement(ToolDescriptorObject theToolToBeReplaced, IEnumerable<ToolLibrary.ToolClass> theTools)
        {
            foreach (ToolLibrary.ToolClass aTool in theTools)
            {
                if (theToolToBeReplaced.TypeOfTool == aTool.Type && Math.Abs(aTool.DefaultParameterSet.Diameter - theToolToBeReplaced.Diameter) <= 0.00001)
                {
                    return aTool;
                }
            }
            return null;
        }

        /// <summary>
        /// Set the parameter on which depends functionality.
        /// </summary>
        public void SetParameter(object theParameter)
        {
            // Only a boxed true enables auto-assign; any other value, including null, selects the
            // interactive path.
            myAutoAssignAllTools = theParameter is bool && (bool)theParameter;
        }

        /// <summary>
        /// Tool that should be replaced.
        /// </summary>
        private int myToolToBeReplaced;

        /// <summary>
        /// Tool model that identifies all tools of OperationTools.
        /// </summary>
        private ToolModel myToolModel;

        /// <summary>
        /// ToolPath model in which we search for toolpaths that use the tool.
        /// </summary>
        private ToolpathModel myToolpathModel;

        /// <summary>
        /// Determines whether all virtual tools should be auto-assigned.
        /// </summary>
        private bool myAutoAssignAllTools;

        #endregion

        /// <summary>Constructor as the 2D layer's operation stack calls it: the tool model carries the document the tools are assigned in.</summary>
        public OperationAssignTool(ToolLibrary.GALDELIOToolLibrary theToolLibrary, ToolType theDefaultToolType, ToolModel theToolModel, ViewType theViewType)
            : this(theToolModel)
        {
        }
    }
}
