/*
 * Imports a 3D geometry file into the current document as one undoable operation. startOperation
 * takes the file name from a stored parameter or from an open-file dialog and works out the format
 * from the extension. It then runs the import algorithm, which reads the file and fills the data
 * model, inside a transaction and reports progress and messages. On success it raises
 * NewObjectsCreated, commits, records the recent file, selects the new objects and fits the 3D
 * views; on failure it rolls back and aborts. The initial directory and import mode are kept
 * between runs, and OnDocumentSet keeps the algorithm bound to whichever document is current.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI.Common;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Core.UI.View3D;
using ObjectsCreatorEventHandler = System.EventHandler<GALDELIO.Core.IContracts.EventArgs.ObjectCollectionEventArgs>;
using ObjectsCreatorEventArgs = GALDELIO.Core.IContracts.EventArgs.ObjectCollectionEventArgs;

namespace GALDELIO.Core.UI
{
    public partial class OperationImport3D : OperationTransaction, IParameterizable, IObjectsCreator
    {
        #region Private inner classes

        /// <summary>
        /// simple helper class to store parameters chosen by user
        /// </summary>
        protected class ImportParameter
        {
            /// <summary>
            /// How the file is merged into the model; startOperation may downgrade it to an
            /// ignore-faces mode.
            /// </summary>
            public ImportMode ImportAs { get; set; }
            /// <summary>
            /// -1 means not yet known; otherwise 0, 1 or 3, set by getImportParameters and cast to
            /// ImportType for the import.
            /// </summary>
            public int FileFormat { get; set; }
            public string FileName { get; set; }
        }
        #endregion

        #region Private members

        /// <summary>
        /// Holds the document it imports into; OnDocumentSet replaces that document whenever the
        /// controller switches documents.
        /// </summary>
        private ImportExportAlgo myImportAlgo;

        /// <summary>
        /// The file names handed in, or the parameters of the last run.
        /// </summary>
        private OperationParametersContainer myFileNameContainer = new OperationParametersContainer();

        /// <summary>
        /// Folder of the last imported file, used as the dialog's starting folder; empty until the
        /// first successful file choice.
        /// </summary>
        private string myInitialDir = string.Empty;

        /// <summary>
        /// Mode of the previous run, used as the default for the next one.
        /// </summary>
        private ImportMode mySavedMode = ImportMode.Solid;

        #endregion

        public OperationImport3D()
            : base((int)OperationID.Import3D)
        {
            // The cast yields null if the current document is not an OccDocument.
            myImportAlgo = new ImportExportAlgo(UILogicController.Document as OccDocument);
            // Subscribing here keeps myImportAlgo pointed at the current document for the whole
            // lifetime of this operation.
            UILogicController.Instance.DocumentSet += OnDocumentSet;
        }

        #region Public events

        public event ObjectsCreatorEventHandler NewObjectsCreated;

        #endregion

        #region Private helpers

        private void OnDocumentSet(object sender, DocumentEventArgs args)
        {
            // Null event args, or a document that is not an OccDocument, both leave the algorithm
            // with no document.
            OccDocument ourocc = args == null ? null : args.Document as OccDocument;

            myImportAlgo.Document = ourocc;
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// start Operation
        /// </summary>
        protected override void startOperation()
        {
            ImportParameter ourNewData = null;
            object ourLastParameter = null;
            bool ourDialogNeeded = true;
            FileDialogEx ourOpenFileDialog;

            ourNewData = new ImportParameter();
            ourNewData.FileName = string.Empty;
            ourNewData.FileFormat = -1;
            ourNewData.ImportAs = mySavedMode;

            // Only a string (a file name passed in from outside) or an ImportParameter (a re-run)
            // is used; any other type is ignored and the defaults stay.
            ourLastParameter = myFileNameContainer.GetLastParameter();
            if (ourLastParameter != null)
            {
                if (ourLastParameter is string)
                {
                    // file name given from outside
                    ourNewData.FileName = ourLastParameter as string;
                }
                else if (ourLastParameter is ImportParameter)
                {
                    // valid parameter in container --> re-execution
                    ourNewData.FileName = ((ImportParameter) ourLastParameter).FileName;
                    ourNewData.FileFormat = ((ImportParameter) ourLastParameter).FileFormat;
                    ourNewData.ImportAs = ((ImportParameter) ourLastParameter).ImportAs;
                }
            }

            // A dialog is shown when no file name is known or the stored file no longer exists.
            ourDialogNeeded = false;
            if (string.IsNullOrEmpty(ourNewData.FileName))
            {
                // no file known --> ask user to select a file
                ourDialogNeeded = true;
            }
            else if (!File.Exists(ourNewData.FileName))
            {
                // file is gone --> forget it and ask user to select a file
                UILogicController.OperationTracker.RemoveRecentFile(ID,
                    ourNewData.FileName,
                    UILogicController.PreferencesController);
                // The stale entry is dropped from the recent-file list before the user picks a
                // replacement.
                ourDialogNeeded = true;
            }

            ourOpenFileDialog = null;
            if (ourDialogNeeded)
            {
                // show dialog
                ourOpenFileDialog = createFileDialog(ourNewData);
                // Cancelling aborts before any transaction is opened, so nothing needs rolling
                // back.
                if (!ourOpenFileDialog.ShowDialog())
                {
                    Abort();
                    return;
                }
            }

            // With no dialog, the stored file name is kept; in both cases the format is recomputed
            // from the extension.
            getImportParameters(ourOpenFileDialog, ref ourNewData);

            // Remembered for the next dialog, together with the chosen mode on the next line.
            myInitialDir = Directory.GetParent(ourNewData.FileName).FullName;
            mySavedMode = ourNewData.ImportAs;

            // perform one additional import step for this operation  
            var ourProgressable = UILogicController.MainFrame.Progressable;
            // Progress runs over two steps: it is set to 1 before the import and to 2 once import
            // and model filling have finished, successful or not.
            const int cOperationProgress = 2;
            const int cImportProgress = cOperationProgress / 2;

            ourProgressable.Reset(TranslationController.format("ImportX", this,
                new object[] { (ImportType) ourNewData.FileFormat }), cOperationProgress);
            ourProgressable.SetValue(cImportProgress);

            // From here every path ends in commitTransaction or abortTransaction.
            openTransaction();

            // init
            ImportMode ourCurrentMode;
            string ourErrorMessage = "";
            string ourWarningMessage = string.Empty;
            IList<int> ourNewObjects = new List<int>();
            bool ourResult = false;

            try
            {
                // reset tessellation settings 
                myImportAlgo.SetDeflection(UILogicController.PreferencesController.GetDoubleValue(null, 59));

                // Reads the file into the algorithm; objects are added to the document only later,
                // by FillDataModel.
                ourResult = myImportAlgo.Import((ImportType) ourNewData.FileFormat, ourNewData.FileName);

                ourCurrentMode = ourNewData.ImportAs;

                if (ourResult)
                {
                    // Called for its effect; the returned value is not used.
                    myImportAlgo.IsContainsToolpath();

                    // Relies on the enum order: modes after ToolpathOnly are asked whether face
                    // collections should be imported.
                    if (ourCurrentMode > ImportMode.ToolpathOnly &&
                        myImportAlgo.IsContainsFaceCollection())
                    {
                        DialogResult ourDialogResult = Common.CoreResources.Forms.CProMessageBox.ShowDialogOn(
                            UILogicController.MainFrame,
                            TranslationController.tr("ImportTitle", this),
                            TranslationController.tr("ImportFaces", this),
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Exclamation);

                        // Any answer other than Yes keeps the import but drops the faces: Solid
                        // becomes SolidIgnoreFaces and every other mode becomes IgnoreFaces.
                        if (ourDialogResult != DialogResult.Yes)
                        {
                            if (ourCurrentMode == ImportMode.Solid)
                                ourCurrentMode = ImportMode.SolidIgnoreFaces;
                            else
                                ourCurrentMode = ImportMode.IgnoreFaces;
                        }
                    }
                }

                // Runs whatever Import returned, and its result replaces ourResult; ourNewObjects
                // receives the ids of the created objects.
                ourResult = myImportAlgo.FillDataModel(ourCurrentMode, out ourNewObjects);

                ourErrorMessage = myImportAlgo.ErrorMessage;
                ourWarningMessage = myImportAlgo.WarningMessage;
            }
            catch (Exception e)
            {
                ourResult = false;
                // Any exception turns into a failed run whose error message carries the exception
                // text, so the transaction is rolled back below.
                ourErrorMessage = TranslationController.tr("Generator", this) + e;
            }

            ourProgressable.SetValue(cOperationProgress);

            if (ourResult)
            {
                // output messages and objects to tracker-box
                if (!string.IsNullOrEmpty(ourWarningMessage))
                {
                    UILogicController.MessageController.AddMessage(MSG_TYPE.INFO, ourWarningMessage);
                }

                string ourMessage = TranslationController.format("ImportSuccess", this,
                    new object[] { ourNewData.FileName });
                UILogicController.MessageController.AddMessage(MSG_TYPE.INFO, ourMessage, ourNewObjects);

                // check the imported objects
                IList<int> ourInvalidObjects = new List<int>();
                // Validity messages are written only when the check itself succeeds; each invalid
                // object gets its own warning linked to that object.
                if (myImportAlgo.CheckOnValidity(ourNewObjects, ourInvalidObjects))
                {
                    if (ourInvalidObjects.Count > 0)
                    {
                        foreach (int ourObject in ourInvalidObjects)
                        {
                            ourMessage = TranslationController.format("ImportInvalidObject", this,
                                new object[] { UILogicController.Document.GetObjectName(ourObject) });
                            UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_WARNING, ourMessage, ourObject);
                        }
                    }
                    else
                    {
                        ourMessage = TranslationController.tr("ImportCheckValidity", this);
                        UILogicController.MessageController.AddMessage(MSG_TYPE.INFO, ourMessage);
                    }
                }

                // announce available data
                if (NewObjectsCreated != null)
                    NewObjectsCreated(this, new ObjectsCreatorEventArgs(ourNewObjects));

                // Listeners are notified before the commit, so they see the new objects while the
                // transaction is still open.
                commitTransaction();

                UILogicController.OperationTracker.AddRecentFile(ID,
                    ourNewData.FileName,
                    UILogicController.PreferencesController,
                    false);

                // Selects exactly the imported objects, replacing the previous selection.
                UILogicController.SelectionController.SetSelected(ourNewObjects);

                // update native view
                updateView();

                Commit();
            }
            else
            {
                // Rolls back any objects added before the failure, then reports the error and
                // aborts the operation.
                abortTransaction();
                UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_ERROR, ourErrorMessage);
                Abort();
            }
        }

        /// <summary>
        /// create dialog for opening file
        /// </summary>
        protected virtual FileDialogEx createFileDialog(ImportParameter theData)
        {
            FileDialogEx ourTheDialog = new FileDialogEx();

            // Position 0 is the all-supported filter, followed by IGES, STEP and BREP.
            string[] ourFilters = new[]
            {
                FileFormatFilter.FilterAllSupported,
                FileFormatFilter.GetFilter(ImportType.Iges),
                FileFormatFilter.GetFilter(ImportType.Step),
                FileFormatFilter.GetFilter(ImportType.Brep)
            };

            ourTheDialog.InitialDirectory = myInitialDir;
            ourTheDialog.Filter = string.Join("|", ourFilters);
            ourTheDialog.FilterIndex = 0;
            ourTheDialog.RestoreDirectory = true;
            ourTheDialog.IsOpenFileDialog = true;

            // select current file format
            if (theData.FileFormat != -1)
            {
                int ourDefaultFilterIndex = theData.FileFormat;
                // Maps the stored format to a filter position: 0 gives 1, 1 gives 2 and 3 gives 3;
                // any other value keeps FilterIndex at 0.
                switch (ourDefaultFilterIndex)
                {
                    case 0:
                        ourTheDialog.FilterIndex = 1;
                        break;
                    case 1:
                        ourTheDialog.FilterIndex = 2;
                        break;
                    case 3:
                        ourTheDialog.FilterIndex = 3;
                        break;
                }
            }

            return ourTheDialog;
        }

        /// <summary>
        /// get Parameters
        /// </summary>
        protected virtual void getImportParameters(FileDialogEx theDialog, ref ImportParameter theResult)
        {
            if (theDialog != null)
            {
                theResult.FileName = theDialog.FileName;
            }

            // Case-insensitive: "part.STP" and "part.step" give 1, "x.brep" gives 3, and anything
            // else, "x.igs" included, gives 0.
            if (theResult.FileName.EndsWith(".step",
                StringComparison.InvariantCultureIgnoreCase) || theResult.FileName.EndsWith(
                    ".stp",
                    StringComparison.InvariantCultureIgnoreCase))
                theResult.FileFormat = 1;
            else if (theResult.FileName.EndsWith(".brep", StringComparison.InvariantCultureIgnoreCase))
                theResult.FileFormat = 3;
            else
                theResult.FileFormat = 0;
        }

        /// <summary>
        /// update native view
        /// </summary>
        protected virtual void updateView()
        {
            // Fits every Geometry3D view so that the imported objects are visible; null entries
            // are skipped.
            foreach (ViewController ourView in UILogicController.DisplayController.DisplayViews(ViewType.Geometry3D))
            {
                if (ourView != null)
                {
                    ourView.VPort.FitAll();
                }
            }
        }

        /// <summary>
        /// set the current parameter
        /// </summary>
        public void SetParameter(object theParameter)
        {
            // Queued here and read back through GetLastParameter at the start of the next
            // startOperation.
            myFileNameContainer.AddParameter(theParameter);
        }

        #endregion
    }
}
