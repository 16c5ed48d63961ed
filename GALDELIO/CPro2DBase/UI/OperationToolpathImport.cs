/*
 * Imports toolpaths from a file the user picks into the current document, within one transaction,
 * and then reports what the import added. startOperation shows an open-file dialog and calls
 * ImportModel.ImportToolpaths. It finds the new toolpath groups and applications by comparing
 * object-id lists taken before and after the import. On success it synchronizes the tool database,
 * warns about new applications with pure virtual tools, raises NewObjectsCreated and refits the 2D
 * and CAM views before committing. A cancel or failure aborts both the transaction and the
 * operation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.CPro2DBase.OCC.Algo;

namespace GALDELIO.CPro2DBase.UI
{
    internal sealed partial class OperationToolpathImport : OperationTransaction, IObjectsCreator
    {
        /// <summary>
        /// Raised from raiseNewObjectsCreated with the ids of the newly imported toolpath groups
        /// plus the group of the first of them.
        /// </summary>
        public event EventHandler<ObjectCollectionEventArgs> NewObjectsCreated;

        /// <summary>
        /// Starting folder for the file dialog; being relative, it resolves against the process
        /// working directory.
        /// </summary>
        private string myInitialDir;
        private ImportModel myImportModel;
        /// <summary>
        /// Ids of toolpath groups that did not exist before the last import; cleared at the start
        /// of each run.
        /// </summary>
        private IList<int> myImportedTPs;

        public OperationToolpathImport()
            : base((int)OperationID.ImportToolpath)
        {
            myImportedTPs = new List<int>();
            // Bound to the current document; OnDocumentSet rebinds it when the document changes.
            myImportModel = new ImportModel(UILogicController.Document as OccDocument);
            myInitialDir = @"..\data";
            UILogicController.Instance.DocumentSet += OnDocumentSet;
        }

        void OnDocumentSet(object sender, DocumentEventArgs args)
        {
            // A null argument or a document that is not an OccDocument leaves the import model
            // with a null document.
            OccDocument doc = (args != null) ? (args.Document as OccDocument) : null;
            myImportModel.Document = doc;
        }

        protected override void startOperation()
        {
            string fileName;
            // Cleared first so a cancelled or failed run cannot leave ids from an earlier import
            // behind.
            myImportedTPs.Clear();
            IMessageController errorBox = UILogicController.MessageController;

            fileName = string.Empty;
            FileDialogEx fileDialog = new FileDialogEx();
            fileDialog.IsOpenFileDialog = true;
            fileDialog.InitialDirectory = myInitialDir;
            fileDialog.Filter = OperationDocument.FileFilter;
            fileDialog.FilterIndex = 0;
            fileDialog.RestoreDirectory = true;
            fileDialog.CheckFileExists = true;

            // A transaction left open by an earlier run is discarded, so the import always starts
            // in a fresh transaction.
            if (hasOpenTransaction())
                abortTransaction();
            openTransaction();

            // ShowDialog returns false on cancel, which aborts the transaction just opened and
            // ends the operation.
            bool abort = !fileDialog.ShowDialog(UILogicController.MainFrame);

            if (abort)
            {
                abortTransaction();
                Abort();
                return;
            }
            fileName = fileDialog.FileName;

            // Snapshots taken before importing; later lists are compared against them to find the
            // objects the import added.
            IList<int> tpGroupIds = UILogicController.Document.GetObjects(ObjectType.ToolpathGroup);
            IList<int> applications = UILogicController.Document.GetObjects(ObjectType.Application);

            IProgressable progressBar = UILogicController.Progressable;
            // Two-step progress: step 1 before the import, and step 2 in the finally block, so the
            // bar completes on success, failure or exception.
            progressBar.Reset(TranslationController.tr(Strings.Loading3, this), 2);
            progressBar.SetValue(1);

            try
            {
                bool fileLoaded = myImportModel.ImportToolpaths(fileName);

                IList<int> allObjectsAfterImport = UILogicController.Document.GetObjects(ObjectType.ToolpathGroup);
                if (!fileLoaded)
                {
                    // The model's own error text wins as a warning; otherwise an info message is
                    // shown only when no toolpath group was added, and it refers to the
                    // InsulateMillDrill operation.
                    if (!string.IsNullOrEmpty(myImportModel.ErrorMessage))
                    {
                        errorBox.AddMessage(MSG_TYPE.Warning, myImportModel.ErrorMessage);
                    }
                    else if (tpGroupIds.Count == allObjectsAfterImport.Count)
                    {
                        errorBox.AddMessage(MSG_TYPE.Info, 
                            TranslationController.format(Strings.FileNotImportableWarning, this, new object[] { fileName }), 
                            UILogicController.OperationStack.OperationName((int)OperationID2DBase.InsulateMillDrill));
                    }
                    abortTransaction();
                    Abort();

                    return;
                }

                // Except gives a set difference, so before {1,2} and after {1,2,5,6} yields {5,6},
                // with duplicates dropped.
                myImportedTPs = allObjectsAfterImport.Except(tpGroupIds).ToList();

                OperationTools tool_database = OperationTools.GetInstance();

                if (tool_database != null)
                    tool_database.SynchronizeTools();

                IList<int> applicationsAfterImport = UILogicController.Document.GetObjects(ObjectType.Application);
                IList<int> newApplications = applicationsAfterImport.Except(applications).ToList();

                if (newApplications != null && newApplications.Count > 0)
                {
                    ToolModel toolModel = new ToolModel(myImportModel.Document);

                    string toolInfo = string.Empty;
                    IList<int> toolsAlreadyAssigned = new List<int>();
                    foreach (int applId in newApplications)
                    {
                        // Only applications whose tool is pure virtual are collected; their names
                        // are joined one per line into the message, and their ids go with it.
                        if (!toolModel.IsPureVirtualTool(applId))
                            continue;

                        toolsAlreadyAssigned.Add(applId);
                        toolInfo = toolInfo + Strings.ToolInfo + UILogicController.Document.GetObjectName(applId) + Environment.NewLine;
                    }

                    if (toolsAlreadyAssigned.Count > 0)
                    {
                        UILogicController.MessageController.AddMessage(MSG_TYPE.Info,
                                    TranslationController.format(Strings.NotAllToolsAreEditableWarning, this, new object[] { toolInfo }),
                                    toolsAlreadyAssigned);
                    }
                }

                // The event is raised and the views are refitted while the transaction is still
                // open; the commit comes after.
                raiseNewObjectsCreated();
                commitTransaction();
                Commit();
            }
            catch (Exception ex)
            {
                // Any exception during the import or follow-up is reported as an error carrying
                // the exception, and both the transaction and the operation are aborted.
                string errormessage = 
                    TranslationController.format(Strings.CannotImportFromTPG, this, new object[] { fileName });
                errorBox.AddMessage(MSG_TYPE.Error, errormessage, ex);
                abortTransaction();
                Abort();
            }
            finally
            {
                progressBar.SetValue(2);
            }
        }
        void raiseNewObjectsCreated()
        {
            if (NewObjectsCreated != null)
            {
                // The group of the first imported id is appended to myImportedTPs itself, so
                // listeners receive it as well; with no new groups, an empty list is sent.
                if (myImportedTPs.Count > 0)
                {
                    ToolpathModel tpModel = new ToolpathModel(myImportModel.Document);
                    int firstGroup = tpModel.GetGroup(myImportedTPs[0]);
                    myImportedTPs.Add(firstGroup);
                }

                NewObjectsCreated(this, new ObjectCollectionEventArgs(myImportedTPs));
            }

            // Views run even with no listener; null entries are skipped, 2D viewers fit all
            // content and CAM viewers reset their view.
            foreach (IDisplayView view in UILogicController.DisplayController.DisplayViews(ViewType.Viewer2D))
            {
                if (view == null)
                    continue;

                ViewControl vport = (view as ViewController).VPort;
                vport.FitAll();
            }

            foreach (IDisplayView view in UILogicController.DisplayController.DisplayViews(ViewType.ViewerCAM))
            {
                if (view == null)
                    continue;

                ViewControl vport = (view as ViewController).VPort;
                vport.ResetView();
            }
        }

    }
}
