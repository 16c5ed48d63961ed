/*
 * Converts the currently selected path geometries into toolpaths inside one document transaction,
 * using the last tool handed in through SetParameter. The convert, layer and tool models share the
 * active document and are repointed whenever the controller reports a new document. startOperation
 * checks for a tool and finds or creates a matching tool object. It then runs the conversion and
 * either rolls everything back with an error message, or deletes the drilling objects, raises the
 * created and modified events, commits and reports counts. SetParameter must be called with a
 * ToolClass before the operation starts, otherwise it aborts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.CPro2DBase.OCC.Algo;

namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>
    /// Opens the dialog for converting pth to toolpath and converts the pathgeometries into toolpaths.
    /// </summary>
    public partial class OperationConvertPathToToolpath : OperationTransaction, IParameterizable, IObjectsCreator,
        IObjectsModifier
    {
        /// <summary>
        /// Performs the conversion; its ErrorMessage is read right after each conversion attempt.
        /// </summary>
        private readonly ConvertGeomObjectModel myConvertModel;
        private readonly LayerModel myLayerModel;
        private readonly ToolModel myToolModel;
        /// <summary>
        /// Accumulates everything passed to SetParameter, but startOperation reads only the last
        /// entry.
        /// </summary>
        private readonly OperationParametersContainer myParameters = new OperationParametersContainer();

        public OperationConvertPathToToolpath()
            : base((int)OperationID2DBase.ConvertPathToToolpath)
        {
            OccDocument aDocument = UILogicController.Document as OccDocument;
            myConvertModel = new ConvertGeomObjectModel(aDocument);
            myLayerModel = new LayerModel(aDocument);
            myToolModel = new ToolModel(aDocument);
            // Keeps the three models pointing at whichever document becomes active after this
            // instance was built.
            UILogicController.Instance.DocumentSet += OnDocumentSet;
        }

        /// <summary>
        /// The new Object created event
        /// </summary>
        public event EventHandler<ObjectCollectionEventArgs> NewObjectsCreated;

        /// <summary>
        /// The objects modified event
        /// </summary>
        public event EventHandler<ObjectModifiedEventArgs> ObjectsModified;

        /// <summary>
        /// Called when [document set].
        /// </summary>
        private void OnDocumentSet(Object sender, DocumentEventArgs args)
        {
            // With null args, or a document that is not an OccDocument, the models are set to a
            // null document.
            OccDocument doc = null;
            if (args != null)
                doc = args.Document as OccDocument;

            myConvertModel.Document = doc;
            myLayerModel.Document = doc;
            myToolModel.Document = doc;
        }

        /// <summary>
        /// Sets the parameter.
        /// </summary>
        /// <param name="theParam">The parameter.</param>
        public void SetParameter(Object theParam)
        {
            // Nothing is replaced here, so the most recent call decides the tool used by the next
            // start.
            myParameters.AddParameter(theParam);
        }

        /// <summary>
        /// Shows the info message.
        /// </summary>
        /// <param name="theToolClass">The tool class.</param>
        protected virtual void showInfoMsg(ToolClass theToolClass)
        {
        }

        /// <summary>
        /// Determines whether the other operation may run while this one is active.
        /// </summary>
        /// <param name="theOtherOperationID">The other operation id.</param>
        public override bool IsValid(int theOtherOperationID)
        {
            // Only the delete operation may run while this one is active; every other id is
            // rejected.
            return theOtherOperationID == (int)OperationID.Delete;
        }

        /// <summary>
        /// Starts the operation.
        /// </summary>
        protected override void startOperation()
        {
            var messages = UILogicController.MessageController;
            string opName = OperationUtilities.CurrentOperationName;
            
            IList<int> selectedList = UILogicController.SelectionController.Selected();

            // Anything but a ToolClass, including null, aborts the operation before progress is
            // shown or a transaction is opened.
            object o = myParameters.GetLastParameter();
            if (o == null || !(o is ToolClass))
            {
                messages.AddMessage(MSG_TYPE.ERROR,
                    TranslationController.format("{0:L} no tool selected. \n Please select a tool from the tool database.",
                    this, opName));
                Abort();
                return;
            }

            FormMainFrame frame = (FormMainFrame)UILogicController.MainFrame;
            IProgressable progressable = frame.Progressable;
            // Progress has two steps: step 1 before conversion, step 2 only after a successful
            // commit.
            progressable.Reset(opName, 2);
            progressable.SetValue(1);

            // Any transaction still open is discarded so the tool creation and the conversion
            // below can be rolled back together.
            if (hasOpenTransaction())
                abortTransaction();
            openTransaction();

            IList<int> newToolpaths = new List<int>();
            IList<int> newDrilling = new List<int>();
            IList<int> newFinalPath = new List<int>();
            IList<int> newVoidAreas = new List<int>();
            IList<int> drillHoles = new List<int>();
            int createdToolID = -1;
            ToolClass tool = (ToolClass)o;

            // get the tool id
            int toolID = myToolModel.FindTool(tool.ClassID, tool.DefaultParameterSet.Diameter);
            // FindTool returns -1 when no tool with this class and diameter exists. A new tool is
            // then created inside the transaction and its id kept, so it can be reported as a
            // created object.
            if (toolID == -1)
            {
                toolID = myToolModel.CreateTool(tool);
                createdToolID = toolID;
            }

            bool result = false;
            string theMessage = string.Empty;
            MSG_TYPE messageType = MSG_TYPE.WARNING;
            // An exception replaces the model's message with a generic one and marks it as an
            // exception message, while result stays false.
            try
            {
                result = myConvertModel.ConvertFromPaths(selectedList, toolID, out newToolpaths, out newDrilling,
                                         out newFinalPath, out newVoidAreas, out drillHoles);
                theMessage = myConvertModel.ErrorMessage;
            }
            catch (Exception)
            {
                messageType = MSG_TYPE.EXCEPTION;
                theMessage = TranslationController.format("{0:L} Exception during conversion operation", this, opName);
            }

            // On failure the whole transaction is rolled back, including a newly created tool.
            // When no message exists yet, the text is picked from the lists filled before failure:
            // drill holes win, then final paths with void areas, then final paths alone. For
            // example, 0 drill holes, 2 final paths and 0 void areas gives the final-paths
            // message.
            if (!result)
            {
                abortTransaction();
                progressable.Reset();
                if (string.IsNullOrEmpty(theMessage))
                {
                    if (drillHoles.Count > 0)
                        theMessage = TranslationController.format("{0:L} conversion failed (drill holes).", this, opName);
                    else if (newFinalPath.Count > 0 && newVoidAreas.Count > 0)
                        theMessage = TranslationController.format("{0:L} conversion failed (final paths and void areas).", this, opName);
                    else if (newFinalPath.Count > 0)
                        theMessage = TranslationController.format("{0:L} conversion failed (final paths).", this, opName);
                    else
                        theMessage = TranslationController.format("{0:L} conversion failed.", this, opName);
                }
                messages.AddMessage(messageType, theMessage);
                Abort();
                return;
            }

            // Drilling objects from the conversion are deleted before commit, so only the
            // drillHoles count appears in the summary.
            if (newDrilling.Count > 0)
                deleteObjects(newDrilling);

            if (NewObjectsCreated != null)
            {
                // The created ids are the new toolpaths plus any newly created tool, so 3
                // toolpaths and a new tool report 4 ids.
                List<int> created = newToolpaths.ToList();
                if (createdToolID != -1)
                    created.Add(createdToolID);
                NewObjectsCreated(this, new ObjectCollectionEventArgs(created));
            }

            commitTransaction();

            // Modified objects are read after the commit, and the event is raised only when at
            // least one id is present.
            IList<int> modified = UILogicController.Document.ModifiedObjects();
            if (ObjectsModified != null && modified != null && modified.Count > 0)
                ObjectsModified(this, new ObjectModifiedEventArgs(ViewType.ALL, modified));

            progressable.SetValue(2);

            theMessage = TranslationController.format("{0:L} {1} toolpath(s) produced,\n{2} drillings,\n{3} final pathes,\n{4} void areas.",
                this, opName, newToolpaths.Count, drillHoles.Count, newFinalPath.Count, newVoidAreas.Count);
            // The new toolpath ids are attached to the information message.
            messages.AddMessage(MSG_TYPE.INFORMATION, theMessage, newToolpaths);

            // show info message box if this is the first conversion
            showInfoMsg(tool);

            Commit();
        }
    }
}
