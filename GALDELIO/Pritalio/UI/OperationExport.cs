/*
 * Drives an export dialog. The user picks source objects (the current selection, layers or
 * phases), an output format and a named configuration. They see a preview of what that format can
 * write, and on apply the file is written. Changes to the source list, the selection or the chosen
 * configuration rebuild an export model through ImportModel.ExportToModel. makePreview then asks
 * CheckWritable which objects the format accepts, keeps that list and count, and loads the
 * matching part of the model into the PreviewController. onViewApply needs a format and a nonzero
 * writable count; it writes through ImportModel.Write, reports the result and may save the form's
 * settings back to the configuration file before committing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Pritalio.OCC.Algo;
using GALDELIO.Core.UI;

namespace GALDELIO.Pritalio.UI
{
    #region class OperationExport

    public sealed partial class OperationExport : OperationController
    {
        #region declarations

        private partial class SourceReference : BaseDescriptorObject
        {
            /// <summary>
            /// Matches any BaseDescriptorObject. When this reference carries no valid ID it
            /// compares names, otherwise IDs. For example, a reference with InvalidID named "Layer
            /// A" equals any entry named "Layer A", whatever that entry's ID. Null and objects of
            /// other types are never equal.
            /// </summary>
            public override bool Equals(object theOther)
            {
                if (theOther != null && theOther is BaseDescriptorObject)
                {
                    BaseDescriptorObject aElem = theOther as BaseDescriptorObject;
                    if (this.ID == BaseModel.InvalidID)
                    {
                        return string.Equals(this.Name, aElem.Name);
                    }
                    else
                    {
                        return this.ID == aElem.ID;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Sentinel ID of the synthetic selection entry at the head of the source list.
        /// getSourceObjects, onSelectionChanged and the save path in onViewApply test for it to
        /// treat that entry as the current selection rather than as a document object.
        /// </summary>
        private const int Selection = -100;
        /// <summary>
        /// Starting folder for the save dialog. It begins relative to the working directory and
        /// afterwards follows the folder of the last file chosen there.
        /// </summary>
        private string myInitialDir;
        /// <summary>
        /// Path of the configuration file read in initConfigurations and rewritten in onViewApply.
        /// </summary>
        private string myConfigFile;
        /// <summary>
        /// Configurations by name, as read from myConfigFile plus any saved during apply; the whole
        /// set is written back whenever one is saved.
        /// </summary>
        private IDictionary<string, ExportConfigurationDescriptor> myCongifurations;
        /// <summary>
        /// Builds the export model, checks it against a format and writes the file; its document
        /// follows the application's through OnDocumentSet.
        /// </summary>
        private ImportModel myExportAlgo;
        /// <summary>
        /// Model built from the current sources; it is disposed by clearData.
        /// </summary>
        private ExportModelDescriptor myDataModel;
        /// <summary>
        /// Native list of writable objects from the last successful check, passed to the preview
        /// loader; IntPtr.Zero when no check succeeded.
        /// </summary>
        private IntPtr myWritableList;
        /// <summary>
        /// Objects the last check found writable; after a failed check it holds the model's full
        /// object count. Apply needs it above zero.
        /// </summary>
        private int myWritableCount;
        private PreviewController myPreview;
        /// <summary>
        /// Key of the model loaded into the preview, or InvalidID when none is loaded.
        /// </summary>
        private int myPreviewKey;
        /// <summary>
        /// Set when the form becomes visible, so the next activation builds the preview with a
        /// writability check.
        /// </summary>
        private bool myFirstActivate;
        /// <summary>
        /// True between ResizeBegin and ResizeEnd.
        /// </summary>
        private bool myResizing;
        /// <summary>
        /// Set while a configuration is pushed into the form, so the form's own change events do
        /// not each rebuild the model.
        /// </summary>
        private bool myIgnore;

        #endregion // declarations

        #region class construction

        /// <summary>
        /// Wires the form's events to the handlers below and creates the preview on the form's
        /// viewport. The export algorithm starts with the current document, which may be null, and
        /// OnDocumentSet keeps it in step with later documents. ResizeEnd goes straight to
        /// onFormSizeChanged, so a finished drag redraws the preview without a new check.
        /// </summary>
        public OperationExport() : base(9, TransactionSupport.NoOperation)
        {
            myInitialDir = @"..\data";
            myExportAlgo = new ImportModel(UILogicController.Document as OccDocument);
            UILogicController.Instance.DocumentSet += new EventHandler<DocumentEventArgs>(OnDocumentSet);

            FormExport aForm= new FormExport();
            this.OperationView = aForm;
            aForm.ConfigurationChanged += new EventHandler(onCurrentConfigurationChanged);
            aForm.FormatChanged += new EventHandler(onExportFormatChanged);
            aForm.SourceListChanged += new EventHandler(onSourceListChanged);
            aForm.VisibleChanged += new EventHandler(onFormDisplayed);
            aForm.Activated += new EventHandler(onFormActivated);
            aForm.ResizeBegin+=new EventHandler(onFormResizeBegin);
            aForm.ResizeEnd+=new EventHandler(onFormSizeChanged);
            myCongifurations = new Dictionary<string, ExportConfigurationDescriptor>();
            myPreview = new PreviewController(aForm.ViewPort);
        }

        #endregion // class construction
        #region implementation

        /// <summary>
        /// Passes the new document to the export algorithm, or null when the event carries none or
        /// it is not an OccDocument.
        /// </summary>
        private void OnDocumentSet(Object sender, DocumentEventArgs args)
        {
            OccDocument aDocument = null;
            if (args != null)
                aDocument = args.Document as OccDocument;
            this.myExportAlgo.Document = aDocument;
        }

        /// <summary>
        /// Returns true for operation IDs 1131 and 1023 without asking the base class; every other
        /// ID gets the base answer.
        /// </summary>
        public override bool IsValid(int theOtherOperationID)
        {
            if (theOtherOperationID == 1131 ||
                theOtherOperationID == 1023)
            {
                return true;
            }
            return base.IsValid(theOtherOperationID);
        }

        /// <summary>
        /// Resets the model, writable state and preview key, then fills the form's source, format
        /// and configuration lists. It hooks the selection handler through resumeOperation and
        /// shows the form last.
        /// </summary>
        protected override void startOperation()
        {
            myDataModel = null;
            myWritableList = IntPtr.Zero;
            myWritableCount = 0;
            myPreviewKey = BaseModel.InvalidID;
            this.initDataModelObjects();
            this.initConfigurations();
            resumeOperation();
            this.OperationView.ShowView(UILogicController.MainFrame);
        }

        /// <summary>
        /// Subscribes to selection changes. When the form is already visible it runs the handler
        /// once, so a selection that changed while suspended is picked up.
        /// </summary>
        protected override void resumeOperation()
        {
            UILogicController.SelectionController.SelectionChanged += new EventHandler(
                this.onSelectionChanged);
            if ((this.OperationView as FormExport).Visible)
                this.onSelectionChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Removing a newly created delegate works because delegates to the same method on the same
        /// target compare equal.
        /// </summary>
        protected override void suspendOperation()
        {
            UILogicController.SelectionController.SelectionChanged -= new EventHandler(
                this.onSelectionChanged);
        }

        /// <summary>
        /// Unhooks selection events, then removes the preview model before disposing the export
        /// model whose native data it was loaded from.
        /// </summary>
        protected override void stopOperation()
        {
            suspendOperation();
            this.clearPreview();
            this.clearData();
        }

        /// <summary>
        /// Builds the source list as one array: the selection entry first, then sorted layers, then
        /// sorted phases. For example, 3 layers and 2 phases give aCnt 6, with layers at indices 1
        /// to 3 and phases at 4 and 5. Null or empty lists add nothing, so the selection entry is
        /// always present.
        /// </summary>
        private void initDataModelObjects()
        {
            FormExport aForm = this.OperationView as FormExport;
            IList<BaseDescriptorObject> aTempList1 = OperationUtilities.GetDocumentSortedLayers(true);
            IList<BaseDescriptorObject> aTempList2 = OperationUtilities.GetDocumentSortedPhases(true, true);

            int aCnt = 1;
            if (aTempList1 != null && aTempList1.Count > 0)
                aCnt += aTempList1.Count;
            if (aTempList2 != null && aTempList2.Count > 0)
                aCnt += aTempList2.Count;
            BaseDescriptorObject[] aSourceList = new BaseDescriptorObject[aCnt];
            aSourceList[0] = new BaseDescriptorObject(Selection, TranslationController.tr("IT_SELECTION", this));
            int aIndex = 1;
            if (aTempList1 != null && aTempList1.Count > 0)
            {
                aTempList1.CopyTo(aSourceList, aIndex);
                aIndex += aTempList1.Count;
            }
            if (aTempList2 != null && aTempList2.Count > 0)
            {
                aTempList2.CopyTo(aSourceList, aIndex);
            }
            aForm.InitSourceList(aSourceList);

            // Supported format names go to the form as an array, or as null when there are none.
            IList<string> aTempList = ExportConfigurationController.GetSupportedFormatNames();
            string[] aFormatList = null;
            if (aTempList != null && aTempList.Count > 0)
            {
                aFormatList = new string[aTempList.Count];
                aTempList.CopyTo(aFormatList, 0);
            }
            aForm.InitFormats(aFormatList);

            // The output name starts empty; getFileName then derives it from the document or the
            // save dialog unless a configuration or the user sets one.
            aForm.FileName = "";
        }

        /// <summary>
        /// Reloads configurations from the file named by preference 1089, falling back to the
        /// controller's default file when that preference is empty. Preference 1090 holds the last
        /// used configuration name. It is passed to the form only if a configuration of that name
        /// was read, otherwise null is passed. Duplicate names in the file keep the last entry in
        /// the dictionary but appear twice in aNames.
        /// </summary>
        private void initConfigurations()
        {
            this.myCongifurations.Clear();
            this.myConfigFile = UILogicController.PreferencesController.GetStringValue(null,
                1089);
            if (string.IsNullOrEmpty(this.myConfigFile))
                this.myConfigFile = ExportConfigurationController.DefaultExportConfigFile();
            ExportConfigurationDescriptor[] aConfigurations = null;
            if(!string.IsNullOrEmpty(this.myConfigFile))
                aConfigurations = ExportConfigurationController.ReadExportConfigurations(this.myConfigFile);
            string aCurrentConfigName = UILogicController.PreferencesController.GetStringValue(null,
                1090);
            string[] aNames = null;
            bool aFlag = false; // Check that last config is valid

            if (aConfigurations != null && aConfigurations.Length > 0)
            {
                aNames = new string[aConfigurations.Length];
                for (int i = 0; i < aConfigurations.Length; i++)
                {
                    string aName = aConfigurations[i].Name;
                    this.myCongifurations[aName] = aConfigurations[i];
                    aNames[i] = aName;
                    if (string.Equals(aCurrentConfigName, aName))
                        aFlag = true;
                }
            }
            if (!aFlag)
                aCurrentConfigName = null;
            (this.OperationView as FormExport).InitConfigurations(aNames, aCurrentConfigName);
        }

        /// <summary>
        /// Turns the form's checked source entries into one SelectionData for the current document.
        /// The selection entry copies the current selection into it. Other entries add their IDs,
        /// skipping invalid ones, and are marked selected together at the end. Returns null only
        /// for null or empty input; if nothing resolves, the SelectionData comes back with no
        /// objects added here.
        /// </summary>
        private SelectionData getSourceObjects(object[] theObjects)
        {
            SelectionData aSources = null;
            if (theObjects != null && theObjects.Length > 0)
            {
                aSources = new SelectionData();
                aSources.Document = UILogicController.Document;
                IList<int> aList = new List<int>(theObjects.Length);
                foreach (object aObject in theObjects)
                {
                    int aId = OperationUtilities.GetObjectID(aObject);
                    if (aId == Selection)
                    {
                        // A current selection that is not a SelectionData is skipped, so the entry
                        // then contributes nothing.
                        SelectionData aData = UILogicController.SelectionController.SelectedData() as SelectionData;
                        if (aData != null)
                        {
                            aData.CopyTo(aSources);
                        }
                        continue;
                    }

                    if (aId != BaseModel.InvalidID)
                    {
                        aList.Add(aId);
                    }
                }
                if (aList.Count > 0)
                {
                    aSources.SetSelected(aList, true);
                }
            }
            return aSources;
        }

        /// <summary>
        /// Disposes any previous model, then builds myDataModel from the sources through the export
        /// algorithm. It returns false with a translated message when there is no source, with the
        /// algorithm's ErrorMessage when the algorithm reports failure, and with the exception text
        /// inside a translated message when it throws.
        /// </summary>
        private bool loadPreviewModel(SelectionData theSource, out string theError)
        {
            this.clearData();

            if (theSource == null)
            {
                theError = TranslationController.tr("MSG_NO_SOURCE_OBJECTS", this);
                return false;
            }

            theError = string.Empty;
            bool aRet = false;
            try
            {
                // The out parameter writes the new model straight into myDataModel.
                aRet = this.myExportAlgo.ExportToModel(theSource, out this.myDataModel);
                if (!aRet)
                {
                    theError = this.myExportAlgo.ErrorMessage;
                }
            }
            catch (Exception aEx)
            {
                theError = string.Format(TranslationController.tr("MSG_EXCEPTION_EXPORT_MODEL", this), aEx.Message);
                aRet = false;
            }
            return aRet;
        }

        /// <summary>
        /// Rebuilds the preview for the current model, but only while the form is visible. The
        /// previous preview model is removed first, so an early return leaves nothing loaded under
        /// myPreviewKey. With theDoCheck, the model is checked against the selected format, and the
        /// writable list and count are replaced by the result. Without it, the last check's list is
        /// reused, as after a resize.
        /// </summary>
        private void makePreview(bool theDoCheck)
        {
            FormExport aForm = this.OperationView as FormExport;
            if (!aForm.Visible)
            {
                return;
            }
            if (this.myPreviewKey != BaseModel.InvalidID)
            {
                this.myPreview.RemoveModel(this.myPreviewKey);
                this.myPreviewKey = BaseModel.InvalidID;
            }
            if (this.myDataModel == null || this.myDataModel.DataModel == IntPtr.Zero)
            {
                return;
            }

            // A form format with no supported descriptor stops here with a status message.
            ExportFormatDescriptor aFormat = ExportConfigurationController.GetSupportedFormatInfo(aForm.Format);
            if (aFormat == null)
            {
                aForm.Status = TranslationController.tr("MSG_NO_FORMAT_SELECTED", this);
                return;
            }
            if (theDoCheck)
            {
                this.myWritableList = IntPtr.Zero;
                this.myWritableCount = 0;
                IntPtr aList = IntPtr.Zero;
                IList<int> aWritableObjects = null;
                IList<int> aIgnoreObjects = null;
                string aError = string.Empty;
                bool aRet = false;
                try
                {
                    // CheckWritable fills the native list, the writable IDs and the ignored IDs
                    // for the chosen format; only the list and the writable count are kept.
                    aRet = this.myExportAlgo.CheckWritable(this.myDataModel, aFormat.Format, out aList,
                        out aWritableObjects, out aIgnoreObjects);
                    if (!aRet)
                    {
                        aError = this.myExportAlgo.ErrorMessage;
                    }
                }
                catch(Exception aEx)
                {
                    aError = string.Format(TranslationController.tr("MSG_EXCEPTION_CHECK_MODEL", this), aEx.Message);
                    aRet = false;
                }
                if (aRet)
                {
                    this.myWritableList = aList;
                    this.myWritableCount = aWritableObjects != null ? aWritableObjects.Count : 0;
                    // The status shows writable objects against all objects in the model, for
                    // example 7 of 10.
                    aForm.Status = string.Format(TranslationController.tr("MSG_PROCESSED_OBJECTS", this), this.myWritableCount, this.myDataModel.ObjectsCount);
                }
                else
                {
                    // On failure no list is kept and the count becomes the full object count, so a
                    // non-empty model still passes apply's count test; the status shows the error.
                    aForm.Status = aError;
                    this.myWritableList = IntPtr.Zero;
                    this.myWritableCount = this.myDataModel.ObjectsCount;
                }
            }

            // Loads the model restricted by myWritableList, which is zero when no list was kept,
            // and displays it only if the preview returned a valid key.
            this.myPreviewKey = this.myPreview.LoadPartOfModel(this.myDataModel.DataModel, IntPtr.Zero,
                this.myWritableList, null);
            if (this.myPreviewKey != BaseModel.InvalidID)
            {
                this.myPreview.DisplayModel(this.myPreviewKey);
            }
        }

        /// <summary>
        /// Arms a checked preview for the next activation whenever the form becomes visible; hiding
        /// the form does nothing here.
        /// </summary>
        private void onFormDisplayed(object sender, EventArgs e)
        {
            FormExport aForm = this.OperationView as FormExport;
            if (aForm.Visible)
            {
                this.myFirstActivate = true;
            }
        }

        private void onFormActivated(object sender, EventArgs e)
        {
            FormExport aForm = this.OperationView as FormExport;

            // changing the state to maximized also changes the Visible property
            if (aForm.WindowState == FormWindowState.Maximized &&
                aForm.Visible == false)
            {
                aForm.Visible = true;
            }

            // Only the first activation after the form is shown builds the preview; later
            // activations leave it as it is.
            if (this.myFirstActivate)
            {
                this.myFirstActivate = false;
                this.makePreview(true);
            }
        }

        /// <summary>
        /// Marks that a drag resize is under way; onFormResize tests this flag.
        /// </summary>
        private void onFormResizeBegin(object sender, EventArgs e)
        {
            myResizing = true;
        }

        /// <summary>
        /// Redraws only for size changes outside a drag; during a drag, the ResizeEnd handler
        /// redraws once.
        /// </summary>
        private void onFormResize(object sender, EventArgs e)
        {
            if (!myResizing)
                onFormSizeChanged(sender, e);
        }

        /// <summary>
        /// Redraws the preview with the existing writable list and no new check, then ends the drag
        /// state.
        /// </summary>
        private void onFormSizeChanged(object sender, EventArgs theArgs)
        {
            makePreview(false);
            myResizing = false;
        }

        /// <summary>
        /// Forgets the writable list and count and disposes the export model. The zero count blocks
        /// apply until a new check counts objects.
        /// </summary>
        private void clearData()
        {
            this.myWritableList = IntPtr.Zero;
            this.myWritableCount = 0;
            if (this.myDataModel != null)
            {
                this.myDataModel.Dispose();
                this.myDataModel = null;
            }
        }

        /// <summary>
        /// Removes the loaded preview model, if any, then clears the preview controller.
        /// </summary>
        private void clearPreview()
        {
            if (this.myPreviewKey != BaseModel.InvalidID)
            {
                this.myPreview.RemoveModel(this.myPreviewKey);
                this.myPreviewKey = BaseModel.InvalidID;
            }
            this.myPreview.Clear();
        }

        /// <summary>
        /// Picks the output path. A name without a dot gets the format's extension, so "out" with
        /// extension "xyz" becomes "out.xyz"; a name that has a dot is kept as it is. When the
        /// document has no file name, the user chooses in a save dialog seeded with that name, and
        /// cancelling returns an empty string. Otherwise no dialog opens and the file goes into the
        /// document's folder, named after the document when the form gave no name.
        /// </summary>
        private string getFileName(string theDefaultName, ExportFormatDescriptor theFormat)
        {
            string aPath = theDefaultName;
            if (!string.IsNullOrEmpty(aPath) && !aPath.Contains("."))
            {
                aPath = aPath + "." + theFormat.FileExtension;
            }
            string aDocPath = UILogicController.Document.FileName;
            if (string.IsNullOrEmpty(aDocPath))
            {
                FileDialogEx aDialog = new FileDialogEx();

                // "All files" comes first, followed by the format's own filter string.
                string[] aExts = new string[] { TranslationController.tr("MSG_FILTER_ALL_FILES", this) + "|*.*",
                    theFormat.FileFilter };
                aDialog.InitialDirectory = this.myInitialDir;
                aDialog.Filter = string.Join("|", aExts);
                aDialog.FilterIndex = 1;
                aDialog.DefaultExt = theFormat.FileExtension;
                aDialog.RestoreDirectory = true;
                aDialog.FileName = aPath;

                if (!aDialog.ShowDialog(this.OperationView as FormExport))
                    return string.Empty;
                aPath = aDialog.FileName;
                // Later dialogs open in the folder of the file just chosen.
                this.myInitialDir = Directory.GetParent(aPath).FullName;
            }
            else
            {
                string aDir = Directory.GetParent(aDocPath).FullName;
                if (string.IsNullOrEmpty(aPath))
                {
                    aPath = Path.GetFileNameWithoutExtension(aDocPath);
                    aPath = aPath + "." + theFormat.FileExtension;
                }
                // Path.Combine returns aPath unchanged when it is already rooted, so an absolute
                // name from the form keeps its own folder.
                aPath = Path.Combine(aDir, aPath);
            }
            return aPath;
        }

        /// <summary>
        /// Copies the chosen configuration's file name, format and sources into the form, or clears
        /// them when the name is unknown. myIgnore is held meanwhile, so the form's change events
        /// do not each rebuild the model. The model is rebuilt once at the end, and Modified is
        /// reset so the loaded values count as unchanged.
        /// </summary>
        private void onCurrentConfigurationChanged(object sender, EventArgs e)
        {
            FormExport aForm = this.OperationView as FormExport;
            string aConfigName = aForm.ConfigurationName;
            this.myIgnore = true;
            if(this.myCongifurations.ContainsKey(aConfigName))
            {
                ExportConfigurationDescriptor aCfg = this.myCongifurations[aConfigName];
                aForm.FileName = aCfg.FileName;
                aForm.Format = aCfg.Format;
                SourceReference[] aSources = null;
                // Sources become SourceReference entries: the selection by its sentinel ID, and
                // layers and phases by their name formatted with the layer or phase prefix. A
                // source type outside these three leaves its slot null.
                if(aCfg.Sources != null && aCfg.Sources.Length > 0)
                {
                    aSources = new SourceReference[aCfg.Sources.Length];
                    for(int i = 0; i < aCfg.Sources.Length; i++)
                    {
                        ExportConfigurationDescriptor.Source aSrc = aCfg.Sources[i];
                        switch(aSrc.Type)
                        {
                            case ExportConfigurationDescriptor.SourceType.Selection:
                                aSources[i] = new SourceReference(Selection);
                                break;

                            case ExportConfigurationDescriptor.SourceType.Layer:
                                aSources[i] = new SourceReference(string.Format(OperationUtilities.GetLayerPrefix(), aSrc.Name));
                                break;

                            case ExportConfigurationDescriptor.SourceType.Phase:
                                aSources[i] = new SourceReference(string.Format(OperationUtilities.GetPhasePrefix(), aSrc.Name));
                                break;
                        }
                    }
                }
                aForm.Sources = aSources;
            }
            else
            {
                aForm.FileName = string.Empty;
                aForm.Format = null;
                aForm.Sources = null;
            }
            aForm.Modified = false;
            this.myIgnore = false;
            this.onSourceListChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Rebuilds the model only when the selection entry is among the form's sources, since
        /// otherwise the exported objects do not depend on the selection.
        /// </summary>
        private void onSelectionChanged(object sender, EventArgs e)
        {
            FormExport aForm = this.OperationView as FormExport;
            object[] aSources = aForm.Sources;
            if (aSources != null && aSources.Length > 0)
            {
                bool aUpdate = false;
                foreach (object aObject in aSources)
                {
                    int aId = OperationUtilities.GetObjectID(aObject);
                    if (aId == Selection)
                    {
                        aUpdate = true;
                        break;
                    }
                }
                if (aUpdate)
                {
                    this.onSourceListChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Central rebuild: drops the preview and model, turns the form's sources into a
        /// SelectionData, builds the model and, on success, a checked preview. It does nothing
        /// while a configuration is being applied. With no sources, the status asks for source
        /// objects and the model stays cleared, which keeps apply refused.
        /// </summary>
        private void onSourceListChanged(object sender, EventArgs e)
        {
            if (this.myIgnore)
            {
                return;
            }
            this.clearPreview();
            this.clearData();
            FormExport aForm = this.OperationView as FormExport;
            object[] aSources = aForm.Sources;
            SelectionData aModelSrc = null;
            if (aSources != null && aSources.Length > 0)
            {
                aModelSrc = this.getSourceObjects(aSources);
            }
            if (aModelSrc != null)
            {
                aForm.Status = string.Empty;
                string aError;
                if (this.loadPreviewModel(aModelSrc, out aError))
                {
                    this.makePreview(true);
                }
                else
                {
                    aForm.Status = aError;
                }
            }
            else
            {
                aForm.Status = TranslationController.tr("MSG_NO_SOURCE_OBJECTS", this);
            }
        }

        /// <summary>
        /// A format change keeps the model but reruns the writability check for the new format. It
        /// is skipped while a configuration is being applied, because that path's closing rebuild
        /// checks against the new format anyway.
        /// </summary>
        private void onExportFormatChanged(object sender, EventArgs e)
        {
            if (!this.myIgnore)
            {
                makePreview(true);
            }
        }

        /// <summary>
        /// Validates, asks for the path, writes, reports and may save the configuration. A missing
        /// format or no writable objects shows a warning and returns with the operation still
        /// running, and a cancelled file dialog returns the same way. A failed or throwing write is
        /// logged and aborts the operation. On success it logs ignored and exported objects,
        /// records the recent file and commits.
        /// </summary>
        protected override void onViewApply(object theSender, EventArgs theArgs)
        {
            FormExport aForm = this.OperationView as FormExport;
            string aFormat = aForm.Format;
            // Check data
            if (string.IsNullOrEmpty(aFormat))
            {
                CProMessageBox.ShowWarningOn(aForm, TranslationController.tr("FRM_WARNING", this),
                    TranslationController.tr("MSG_NO_FORMAT_SELECTED", this));
                return;
            }
            // myWritableCount is set by the check in makePreview and cleared with the model. Apply
            // is refused until a check has counted at least one object.
            if (this.myWritableCount <= 0)
            {
                CProMessageBox.ShowWarningOn(aForm, TranslationController.tr("FRM_WARNING", this),
                    TranslationController.tr("MSG_SELECT_A_VALID_DATA", this));
                return;
            }

            // The descriptor supplies the extension and filter for the path and the format code
            // for Write.
            ExportFormatDescriptor aFmtDesc = ExportConfigurationController.GetSupportedFormatInfo(aFormat);
            // Get file name
            string aFileName = this.getFileName(aForm.FileName, aFmtDesc);
            if (string.IsNullOrEmpty(aFileName))
                return;

            // Write file
            bool aRet = false;
            IList<int> aExported = null;
            IList<int> aIgnored = null;
            try
            {
                aRet = this.myExportAlgo.Write(this.myDataModel, aFileName, aFmtDesc.Format,
                    out aExported, out aIgnored);

                if (!aRet)
                {
                    UILogicController.MessageController.AddMessage(MSG_TYPE.MT_CUSTOMER_ERROR,
                        this.myExportAlgo.ErrorMessage);
                }
            }
            catch (Exception aEx)
            {
                UILogicController.MessageController.AddMessage(MSG_TYPE.MT_FAILURE, string.Format(
                    TranslationController.tr("MSG_EXCEPTION_WRITE_MODEL", this), aEx.Message));
                aRet = false;
            }
            // Any write failure ends the operation through Abort, after its message has been
            // logged.
            if (!aRet)
            {
                this.Abort();
                return;
            }
            // Ignored objects get their own message, carrying their count and IDs.
            if (aIgnored != null && aIgnored.Count > 0)
            {
                UILogicController.MessageController.AddMessage(MSG_TYPE.MT_INCONSIDERABLE,
                    string.Format(TranslationController.tr("MSG_IGNORED_OBJECTS", this),
                        aIgnored.Count), aIgnored);
            }
            // The success message carries the list of exported IDs.
            UILogicController.MessageController.AddMessage(MSG_TYPE.MT_INCONSIDERABLE,
                TranslationController.tr("MSG_SELECTED_OBJECTS_WERE_SUCCESSFULLY_EXPORTED", "OperationExport"),
                aExported);

            UILogicController.OperationTracker.AddRecentFile(8, aFileName,
                UILogicController.PreferencesController, false);

            // Save configuration
            if (!string.IsNullOrEmpty(aForm.ConfigurationName))
            {
                // Write current params
                if (aForm.Modified && aForm.DoSaveCurrent)
                {
                    // A configuration is written only when the form marks its values as changed
                    // and saving was requested. It replaces any entry of the same name, and the
                    // whole dictionary is then written to myConfigFile.
                    ExportConfigurationDescriptor aCfg = new ExportConfigurationDescriptor();
                    aCfg.Name = aForm.ConfigurationName;
                    aCfg.FileName = aForm.FileName;
                    aCfg.Format = aForm.Format;
                    aCfg.Sources = null;
                    object[] aSourceObjs = aForm.Sources;
                    if(aSourceObjs != null && aSourceObjs.Length > 0)
                    {
                        IDocument aDoc = UILogicController.Document;
                        
                        aCfg.Sources = new ExportConfigurationDescriptor.Source[aSourceObjs.Length];
                        for(int i = 0; i < aSourceObjs.Length; i++)
                        {
                            ExportConfigurationDescriptor.Source aSrc = new ExportConfigurationDescriptor.Source();
                            // Each source is stored either as the selection or by its document
                            // name with its kind; an object that is neither a layer nor a phase
                            // leaves aSrc as newly constructed.
                            int aObjID = OperationUtilities.GetObjectID(aSourceObjs[i]);

                            if (aObjID == Selection)
                            {
                                aSrc.Type = ExportConfigurationDescriptor.SourceType.Selection;
                            }
                            else
                            {
                                ObjectType aObjType = aDoc.GetObjectType(aObjID);
                                if (aObjType == ObjectType.OT_LAYER)
                                {
                                    aSrc.Type = ExportConfigurationDescriptor.SourceType.Layer;
                                    aSrc.Name = aDoc.GetObjectName(aObjID);
                                }
                                else if (aObjType == ObjectType.OT_LAYERSTACKPHASE)
                                {
                                    aSrc.Type = ExportConfigurationDescriptor.SourceType.Phase;
                                    aSrc.Name = aDoc.GetObjectName(aObjID);
                                }
                            }

                            aCfg.Sources[i] = aSrc;
                        }
                    }
                    this.myCongifurations[aCfg.Name] = aCfg;
                    if (this.myCongifurations.Count > 0)
                    {
                        ExportConfigurationDescriptor[] aList = new ExportConfigurationDescriptor[this.myCongifurations.Count];
                        this.myCongifurations.Values.CopyTo(aList, 0);
                        ExportConfigurationController.WriteExportConfigurations(this.myConfigFile, aList);
                    }
                }

                // The chosen configuration name is stored under preference 1090 whether or not
                // anything was saved, so initConfigurations preselects it next time.
                UILogicController.PreferencesController.SetValue(null,
                    1090, aForm.ConfigurationName);
            }

            // Commit is reached only after a successful write.
            this.Commit();
        }

        #endregion // implementation
        #region overloaded implementation

        protected override void abortOperation()
        {
        }

        protected override void commitOperation()
        {
        }

        #endregion // overloaded implementation
    }

    #endregion // class OperationExport
}
