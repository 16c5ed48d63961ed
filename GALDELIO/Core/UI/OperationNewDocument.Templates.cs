using System;
using System.IO;
using System.Windows.Forms;
using GALDELIO.Core.Client;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.UI.View3D;
namespace GALDELIO.Core.UI
{
    /// <summary>
    /// a ui operation for creating a new document
    /// </summary>
    public class OperationNewDocument : OperationDocument
    {
        /// <summary>
        /// image index of the template form installed templates
        /// </summary>
        private const int myInstalledTemplateImageIndex = 0;
        /// <summary>
        /// list view group for installed templates
        /// </summary>      
        private const int myInstalledTemplateListGroup = 1;
        /// <summary>
        /// image index of the template form custom templates
        /// </summary>
        private const int myCustomTemplateImageIndex = 3;
        /// <summary>
        /// list view group for custom templates
        /// </summary>      
        private const int myCustomTemplateListGroup = 0;
        /// <summary>
        /// parameter group prefix of the installed templates
        /// </summary>
        private const String myInstalledTemplateParameterGroupPrefix = "instTempl";
        /// <summary>
        /// parameter group prefix of the custom templates
        /// </summary>
        private const String myCustomTemplateParameterGroupPrefix = "customTempl";

        /// <summary>
        /// Template selection dialog constants
        /// </summary>
        private enum TemplateDialogResult
        {
            OK = 0,
            Cancel = 1,
            WizardRequested = 2,
            CloseApplication = 3
        };

        /// <summary>
        /// LMDs template selection dialog
        /// </summary>
        private FormSelectProjectTemplate myTemplateForm = null;
        /// <summary>
        /// document to work on (given by the specific subclass)
        /// </summary>
        private IDocument myDocument = null;
        /// <summary>
        /// Event handler for an event when wizard should be invoked by subscriber of the event
        /// </summary>
        private EventHandler myWizardStarter;
        /// <summary>
        /// optional document updater
        /// </summary>
        protected IDocumentUpdater myDocumeterUpdater;

        /// <summary>
        /// container for operation parameters that are used to pass parameters 
        /// from the operation controller to the algorithmic part.
        /// </summary>
        private GALDELIO.Core.UI.Common.OperationParametersContainer myOperationParametersContainer;

        /// <summary>
        /// separator between the names of removed templates
        /// </summary>
        private static String filesSeparatorStr = ", ";

        /// <summary>
        /// Accessor for the creates newly created document
        /// </summary>
        /// <value>The document.</value>
        public IDocument Document
        {
            get { return myDocument; }
        }
        
        /// <constructor/>
        public OperationNewDocument(int theOperationId)
            : base(theOperationId)
        {
            myOperationParametersContainer = new GALDELIO.Core.UI.Common.OperationParametersContainer();
            myDocumeterUpdater = UILogicController.Instance.CreateDocumentUpdater();

            myWizardStarter = new EventHandler(onStartNewDocumentWizard);
        }

        /// <summary>
        /// this is used in the new wiard to pass some information we have
        /// </summary>
        /// <param name="theParameter">some object to be passed to this operation</param>
        public override void SetParameter(object theParameter)
        {
            // this is (probably) needed by DocumentController to raise a new objects event (data model view)
            base.SetParameter(theParameter);            
            // this is needed in the document wizard to provide a filename (and may be additional information)
            myOperationParametersContainer.AddParameter(theParameter);
        }


        /// <summary>
        /// Creates a new empty document.
        /// </summary>
        /// <returns>new created document</returns>
        public virtual IDocument CreateEmptyDocument()
        {
            OccDocument newDocument = new OccDocument();
            IProgressable progressable = UILogicController.Progressable;
            if (progressable != null)
            {
                newDocument.Progressable.DoReset += new ProgressableCallback.ResetHandler(progressable.Reset);
                newDocument.Progressable.DoSetValue += new ProgressableCallback.SetValueHandler(progressable.SetValue);
            }
            return newDocument;
        }

        /// <summary>
        /// Determines whether the specified operation id is valid implementation.
        /// </summary>
        /// <param name="theOperationId">The operation id.</param>
        /// <returns><c>true</c> if the specified operation id is valid; otherwise, <c>false</c>.</returns>
        public override bool IsValid(int theOperationId)
        {
            return theOperationId == (int)OperationID.NewDocument 
                || theOperationId == (int)OperationID.NewDefaultDocument;
        }

        /// <summary>
        /// Converts file name to file name string for internal using
        /// </summary>
        /// <param name="theTemplateFileName">Template file name to check agains extisting template list</param>
        /// <returns>empty string if the template is not registered, parameter key of the template if it is</returns>
        public static String TemplateFileToName(String theTemplateFileName)
        {
            var pc = UILogicController.PreferencesController;
            Int32 templateCount = pc.GetIntegerValue(null, (int)UILogicController.Parameter.INST_TEMPLATE_COUNT);
            for (Int32 i = 0; i < templateCount; ++i)
            {
                String parameterKey = myInstalledTemplateParameterGroupPrefix + i;
                String templateName = pc.GetStringValue(parameterKey, (int)UILogicController.Parameter.INST_TEMPLATE_NAME);
                String templatePathName = pc.GetStringValue(parameterKey, (int)UILogicController.Parameter.INST_TEMPLATE_FILE);
                if (theTemplateFileName == Path.GetFileName(templatePathName))
                {
                    return parameterKey;
                }
            }
            return String.Empty;
        }

        /// <summary>
        /// this opens the wizard, when indicated by a preference value (used for registering the event handler that invokes this method)
        /// </summary>
        protected virtual void onStartNewDocumentWizard(object theSender, EventArgs theArgs)
        {
            ((Form)UILogicController.MainFrame).Shown -= myWizardStarter;  // release for single usage
            // Another start-up step (the machine's first-start teaching) may hold the new document back.
            while (WaitOnOther)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(100);
            }
            UILogicController.OperationStack.StartOperation((int)OperationID.NewDocument, true);    // true ... suppresses the usage of the event handler (must be done anyway)
        }

        /// <summary>
        /// Starts supplied operation and processes the configuration data.
        /// </summary>
        /// <remarks>
        /// The save here is needed to persists needed setup parameter before new document is created.
        /// </remarks>
        protected override void startOperation()
        {
            // The last parameter added through SetParameter decides the mode: a Boolean forces the
            // template dialog, a String naming an existing file becomes the template key, and a
            // two-element String array is read as template key and target file name.
            object param = myOperationParametersContainer.GetLastParameter();
            bool forceDialog = false;
            if (param is Boolean)
            {
                forceDialog = (Boolean)param;
            }

            // save current document, because new document could not be created without knowing template and filename, the user might cancel out, and to avoid a global setup, we save the current document
            Boolean isSaved = false;
            // When the dialog is forced the current document is not saved first; otherwise a
            // refused or failed save aborts the whole operation before any template or file name
            // is asked for.
            if (!forceDialog)
            {
                isSaved = saveCurrentDocument();
                if (!isSaved)
                {
                    Abort();
                    return;
                }
            }

            String newFileName = null, templateKey = null;

            // extracting data from additional parameter
            if (param is String && File.Exists(param as String))
            {
                templateKey = TemplateFileToName(Path.GetFileName((String)param));
                myQuietMode = true;
            }

            if (param is String[])
            {
                String[] parameters = (String[])param;

                // Arrays of any other length are ignored and leave both the template key and the
                // file name unset.
                if (parameters.Length == 2)
                {
                    templateKey = parameters[0];
                    newFileName = parameters[1];
                    myQuietMode = true;

                    String dummy, dummyFile;
                    // An unknown or missing template drops the key and leaves quiet mode, so the
                    // dialog is shown instead; the out values are discarded.
                    if (!getTemplateData(templateKey, out dummy, out dummyFile))
                    {
                        templateKey = null;
                        myQuietMode = false;
                    }

                    // An invalid target file only leaves quiet mode; newFileName keeps its value,
                    // but the dialog path overwrites it if the dialog is shown.
                    if (!isFileValid(newFileName))
                    {
                        myQuietMode = false;
                    }
                }
            }

            // A file handed over on the command line replaces the new document, whether the dialog or the stored
            // default template would make it: it is opened instead.
            String aCallingFile = UILogicController.Instance.GetAndResetCallingCbfFile();
            if (!String.IsNullOrEmpty(aCallingFile))
            {
                UILogicController.OperationStack.CurrentOperation.Abort();
                UILogicController.OperationStack.StartOperation((int)OperationID.Load, aCallingFile);
                // A board that could not be opened leaves no document: it is made as on a start without a file.
                if (UILogicController.Document == null)
                    UILogicController.OperationStack.StartOperation(ID, param);
                return;
            }

            String defaultTemplate = UILogicController.PreferencesController.GetStringValue(null, (int)UILogicController.Parameter.DEFAULT_TEMPLATE);
            // A default that names no template (no template file is kept under its key, as for the dialog's own
            // default when the user made none) has not been set: the dialog asks again.
            if (!String.IsNullOrEmpty(defaultTemplate) && String.IsNullOrEmpty(UILogicController.PreferencesController.GetStringValue(defaultTemplate, (int)UILogicController.Parameter.INST_TEMPLATE_FILE)))
                defaultTemplate = null;
            if (!myQuietMode && !WizardControlled && UILogicController.Instance.SupportDocumentTemplates) // do not show dialog for OperationNewDocumentQuite
            {
                // show dialog on normal new document operation and when a default template has not been set yet
                if (ID == (int)OperationID.NewDocument || (ID == (int)OperationID.NewDefaultDocument && String.IsNullOrEmpty(defaultTemplate)))
                {
                    TemplateDialogResult result = getFileNameAndTemplate(out newFileName, out templateKey, forceDialog);

                    if (result == TemplateDialogResult.Cancel)
                    {
                        Abort();
                        return;
                    }
                    // the forced dialog's Close application ends the program
                    if (result == TemplateDialogResult.CloseApplication)
                    {
                        Abort();
                        UILogicController.OperationStack.StartOperation((int)OperationID.ApplicationExit);
                        return;
                    }
                    // in case we received a request to call the wizard...do it:
                    if (result == TemplateDialogResult.WizardRequested)
                    {
                        // The operation is aborted before the wizard runs, so the wizard starts
                        // with no document operation still pending.
                        Abort();
                        UILogicController.Instance.RunNewDocumentWizard(forceDialog);
                        return;
                    }
                }
            }

            // An empty key from any source falls back to the stored default template, which may
            // itself be empty and then leads to an empty document.
            if (String.IsNullOrEmpty(templateKey))//if no template is defined we use the defaultTemplate
            {
                templateKey = defaultTemplate;
            }

            // in quite mode no dialog will be shown to the user, however start the wizard in this case
            // because a otherwise we will swallow throw when attempting to create an empty document
            if (myQuietMode && UILogicController.Instance.SupportDocumentTemplates
                && String.IsNullOrEmpty(templateKey) && String.IsNullOrEmpty(newFileName))
            {
                // Since LMD wants to run the wizard, but it sopports template, and the operation runs in the
                // quite mode, this call wizard on form loaded.
                ((Form)UILogicController.MainFrame).Shown += myWizardStarter;
                Abort();
                return;
            }

            // Commit or Abort depends only on whether the document was created; the earlier save
            // result is overwritten here.
            isSaved = createDocument(templateKey, newFileName);

            if (isSaved)
            {
                Commit();
            }
            else
            {
                Abort();
            }
        }

        /// <summary>
        /// Check FileName for chars and extension
        /// </summary>
        /// <param name="theNewFileName">string to check</param>
        /// <returns>true if filename valid or is empty, false else</returns>
        private bool isFileValid(String theNewFileName)
        {
            // An empty name counts as valid and means the document is created without a file.
            if (!String.IsNullOrEmpty(theNewFileName))
            {
                // The extension is appended case-insensitively, so a name that already ends in it
                // with different casing is not extended a second time.
                if (!theNewFileName.EndsWith(FileExtension, StringComparison.CurrentCultureIgnoreCase))
                {
                    theNewFileName += FileExtension;
                }
                try
                {
                    FileInfo fileInfo = new FileInfo(theNewFileName);
                    theNewFileName = fileInfo.FullName;
                    // An existing read-only file is refused, an existing writable file needs an
                    // explicit Yes to overwrite, and answering No returns false.
                    if (File.Exists(theNewFileName))
                    {
                        if ((fileInfo.Attributes & FileAttributes.ReadOnly) != 0)
                        {
                            String message = String.Format(TranslationController.tr("MSG_THE_FILE_IS_READ_ONLY", this), theNewFileName);
                            CProMessageBox.ShowErrorOn(UILogicController.MainFrame, TranslationController.tr("MSG_READ_ONLY", this), message);
                            return false;
                        }
                        else
                        {
                            String message = String.Format(TranslationController.tr("MSG_FILE_ALREADY_EXISTS", this), theNewFileName);
                            DialogResult result = CProMessageBox.ShowDialogOn(UILogicController.MainFrame, TranslationController.tr("MSG_NEW_DOCUMENT", this), message, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                            if (result == DialogResult.Yes)
                            {
                                return true;
                            }
                        }
                    }
                    else
                    {
                        // A missing file is created empty and closed at once, so the path is
                        // proven writable and exists before the document is copied to it.
                        FileStream writer = File.Create(theNewFileName);
                        writer.Close();
                        return true;
                    }
                }
                catch (System.SystemException)
                {
                    String message = String.Format(TranslationController.tr("MSG_SYSTEM_ERROR_ENTER_DIFFERENT_FILE_NAME", this), theNewFileName);
                    CProMessageBox.ShowErrorOn(UILogicController.MainFrame, TranslationController.tr("MSG_FILE_ERROR", this), message);
                }
            }
            else
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// shows the template dialog and returns the chosen file name and template
        /// </summary>
        /// <param name="newFileName"></param>
        /// <param name="templateKey"></param>
        /// <param name="isForce"></param>
        /// <returns></returns>
        private TemplateDialogResult getFileNameAndTemplate(out string newFileName, out string templateKey, Boolean isForce)
        {
            // Cancel stays the result when the dialog is closed without OK or Abort, or the chosen file name
            // is rejected.
            TemplateDialogResult result = TemplateDialogResult.Cancel;
            newFileName = null;
            templateKey = null;

            // The form is created once and reused; its template list is rebuilt from the
            // preferences before every showing.
            if (myTemplateForm == null)
            {
                myTemplateForm = new FormSelectProjectTemplate();
                myTemplateForm.WizardIcon = UILogicController.Instance.NewDocumentWizardIcon;
            }

            initTemplates(myTemplateForm, isForce);

            DialogResult dlgResult = myTemplateForm.ShowDialog(UILogicController.MainFrame);

            // The default template chosen in the dialog is stored even when the dialog is
            // cancelled, but not when the wizard was requested.
            if (!myTemplateForm.IsWizardRequested)
            {
                UILogicController.PreferencesController.SetValue(null, (int)UILogicController.Parameter.DEFAULT_TEMPLATE, myTemplateForm.DefaultTemplate);
            }
            String fileName = myTemplateForm.FileName;
            if (!String.IsNullOrEmpty(fileName) && !fileName.EndsWith(FileExtension, StringComparison.CurrentCultureIgnoreCase))
            {
                fileName += FileExtension;
            }
            if (dlgResult == DialogResult.OK)
            {
                if (myTemplateForm.IsWizardRequested)
                {
                    result = TemplateDialogResult.WizardRequested;
                }
                else if (isFileValid(fileName))
                {
                    newFileName = fileName;
                    templateKey = myTemplateForm.SelectedTemplate;
                    result = TemplateDialogResult.OK;
                }
            }
            else if (dlgResult == DialogResult.Abort)
            {
                result = TemplateDialogResult.CloseApplication;
            }
            return result;
        }

        /// <summary>
        /// Gets the template and delete if not exist
        /// </summary>
        /// <param name="theTemplateCountParameter"></param>
        /// <param name="theParameterGroupPrefix"></param>
        /// <returns>names of the removed templates</returns>
        private String removeTemplateItems(int theTemplateCountParameter, string theParameterGroupPrefix)
        {
            PreferencesController pc = UILogicController.PreferencesController;
            Int32 templateCount = pc.GetIntegerValue(null, theTemplateCountParameter);
            String retVal = String.Empty;

            for (Int32 index = 0; index < templateCount; ++index)
            {
                String parameterKey = theParameterGroupPrefix + index;
                String templatePathName = pc.GetStringValue(parameterKey, (int)UILogicController.Parameter.INST_TEMPLATE_FILE);
                // Every entry is checked, and name, file and icon keys all move together so the
                // entries stay consistent.
                if (!File.Exists(templatePathName))
                {
                    String templateName = pc.GetStringValue(parameterKey, (int)UILogicController.Parameter.INST_TEMPLATE_NAME);
                    if (!String.IsNullOrEmpty(retVal))
                    {
                        retVal += filesSeparatorStr;
                    }
                    retVal += templateName;
                    for (Int32 i = index + 1; i < templateCount; ++i)
                    {
                        parameterKey = theParameterGroupPrefix + i;

                        String name = pc.GetStringValue(parameterKey, (int)UILogicController.Parameter.INST_TEMPLATE_NAME);
                        String path = pc.GetStringValue(parameterKey, (int)UILogicController.Parameter.INST_TEMPLATE_FILE);
                        String icon = pc.GetStringValue(parameterKey, (int)UILogicController.Parameter.INST_TEMPLATE_ICON);

                        String prevParameterKey = theParameterGroupPrefix + (i - 1);

                        pc.SetValue(prevParameterKey, (int)UILogicController.Parameter.INST_TEMPLATE_NAME, name);
                        pc.SetValue(prevParameterKey, (int)UILogicController.Parameter.INST_TEMPLATE_FILE, path);
                        pc.SetValue(prevParameterKey, (int)UILogicController.Parameter.INST_TEMPLATE_ICON, icon);
                    }
                    String lastParameterKey = theParameterGroupPrefix + (templateCount - 1);

                    pc.RemoveParameter(lastParameterKey, (int)UILogicController.Parameter.INST_TEMPLATE_FILE);
                    pc.RemoveParameter(lastParameterKey, (int)UILogicController.Parameter.INST_TEMPLATE_NAME);
                    pc.RemoveParameter(lastParameterKey, (int)UILogicController.Parameter.INST_TEMPLATE_ICON);

                    templateCount--;
                    // Stepping back one index rechecks the slot that just received the next entry;
                    // without it, two missing entries in a row would leave the second one in
                    // place.
                    index--;
                }
            }

            // Set exists templates only
            if (!String.IsNullOrEmpty(retVal))
            {
                pc.SetValue(null, theTemplateCountParameter, templateCount);
            }
            return retVal;
        }

        /// <summary>
        /// Adds the existing templates of a group to the template form and returns the names of the missing ones
        /// </summary>
        private String addTemplateItems(FormSelectProjectTemplate theTemplateForm, int theTemplateCountParameter, string theParameterGroupPrefix, int theImageIndex, int theListViewGroup)
        {
            PreferencesController pc = UILogicController.PreferencesController;

            Int32 templateCount = pc.GetIntegerValue(null, theTemplateCountParameter);
            String nameList = String.Empty;
            for (Int32 index = 0; index < templateCount; ++index)
            {
                String parameterKey = theParameterGroupPrefix + index;
                String templateName = pc.GetStringValue(parameterKey, (int)UILogicController.Parameter.INST_TEMPLATE_NAME);
                String templateDesc = pc.GetStringValue(parameterKey, (int)UILogicController.Parameter.INST_TEMPLATE_ICON);
                String templatePathName = pc.GetStringValue(parameterKey, (int)UILogicController.Parameter.INST_TEMPLATE_FILE);

                if (File.Exists(templatePathName))
                {
                    FileInfo fileinfo = new FileInfo(templatePathName);
                    // The parameter key is used as the internal template key.
                    theTemplateForm.AddTemplateItem(fileinfo.Name, templateDesc, theImageIndex, parameterKey, theListViewGroup);
                }
                else
                {
                    FileInfo fileinfo = new FileInfo(templatePathName);
                    nameList = nameList + " " + fileinfo.Name;
                }
            }
            return nameList;
        }

        /// <summary>
        /// Gets all the installed template nodes
        /// </summary>
        private void initTemplates(FormSelectProjectTemplate theTemplateForm, Boolean isForce)
        {
            theTemplateForm.ClearTemplates();
            String missedTemplates = addTemplateItems(theTemplateForm,
                (int)UILogicController.Parameter.INST_TEMPLATE_COUNT,
                myInstalledTemplateParameterGroupPrefix,
                myInstalledTemplateImageIndex, myInstalledTemplateListGroup);
            // Installed templates are only listed and reported when missing, while missing custom
            // templates are also deleted from the preferences before being listed.
            if (!String.IsNullOrEmpty(missedTemplates))
            {
                String message = TranslationController.tr("MSG_MISSING_INSTALLED_TEMPLATES", this) + missedTemplates;
                UILogicController.MessageController.AddMessage(MSG_TYPE.WARNING, message);
            }

            // Check that the template exists since it is a custom template
            missedTemplates = removeTemplateItems(
                (int)UILogicController.Parameter.CUST_TEMPLATE_COUNT,
                myCustomTemplateParameterGroupPrefix);
            if (!String.IsNullOrEmpty(missedTemplates))
            {
                String message;
                // The separator tells one removed template from several, so the singular or plural
                // message can be chosen.
                if (-1 == missedTemplates.IndexOf(filesSeparatorStr))
                {
                    message = String.Format(TranslationController.tr("MSG_CUSTOM_TEMPLATE_REMOVED", this), missedTemplates);
                }
                else
                {
                    message = String.Format(TranslationController.tr("MSG_CUSTOM_TEMPLATES_REMOVED", this), missedTemplates);
                }
                UILogicController.MessageController.AddMessage(MSG_TYPE.WARNING, message);
            }
            addTemplateItems(theTemplateForm,
                (int)UILogicController.Parameter.CUST_TEMPLATE_COUNT,
                myCustomTemplateParameterGroupPrefix,
                myCustomTemplateImageIndex, myCustomTemplateListGroup);
            // A forced dialog cannot be cancelled, so the user has to pick a template or the
            // wizard.
            theTemplateForm.EnableCancelButton = !isForce;
            theTemplateForm.AddRecentProjects();
            theTemplateForm.DefaultTemplate = UILogicController.PreferencesController.GetStringValue(null, (int)UILogicController.Parameter.DEFAULT_TEMPLATE);
            return;
        }

        /// <summary>
        /// returns the corresponding data for a specific template key
        /// </summary>
        /// 
        private bool getTemplateData(string theKey, out string theName, out string theFile)
        {
            PreferencesController pc = UILogicController.PreferencesController;
            if (!String.IsNullOrEmpty(theKey))
            {
                theFile = pc.GetStringValue(theKey, (int)UILogicController.Parameter.INST_TEMPLATE_FILE);
                theName = pc.GetStringValue(theKey, (int)UILogicController.Parameter.INST_TEMPLATE_NAME);
                if (!File.Exists(theFile))
                {
                    String message = String.Format(TranslationController.tr("MSG_MISSING_TEMPLATE_FILE"), theFile);
                    UILogicController.MessageController.AddMessage(MSG_TYPE.WARNING, message);
                    return false;
                }
            }
            else
            {
                theName = null;
                theFile = null;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Creates the document from the template or empty, reports the result and returns whether
        /// the document was set; any exception is reported and yields false.
        /// </summary>
        private bool createDocument(string theTemplateKey, String theFileName)
        {
            try
            {
                // base class shall create an empty implementation using CreateEmptyDocument
                myDocument = CreateEmptyDocument();

                String templatePath = null, templateName = null;
                Boolean isValidTemplate = getTemplateData(theTemplateKey, out templateName, out templatePath);

                String msg = null;
                if (isValidTemplate)
                {
                    // This is done for the close confirmation. 
                    // After close of the project this temporary file will be deleted.
                    String tempFilePath = Path.GetTempFileName();
                    File.Copy(templatePath, tempFilePath, true);
                    IOperationController operation = UILogicController.OperationStack.GetOperation((int)OperationID.ApplicationExit);
                    (operation as OperationExit).AddTemporaryPath(tempFilePath);

                    myDocument.FileName = tempFilePath;

                    isValidTemplate = myDocument.Load();

                    // The loaded document is stamped with the running application's version before the
                    // updater runs.
                    if (isValidTemplate)
                        myDocument.Version = new System.Reflection.AssemblyName(System.Reflection.Assembly.GetEntryAssembly().FullName).Version.ToString();

                    // The updater runs only after a successful load, and a failed update counts
                    // like an invalid template.
                    if (isValidTemplate && myDocumeterUpdater != null)
                    {
                        // need to update the document if it was loaded from an old LMD file
                        isValidTemplate = myDocumeterUpdater.Update(myDocument);
                    }

                    if (isValidTemplate)
                    {
                        myDocument.Template = Path.GetFileName(templatePath);

                        // With a target file the loaded copy is duplicated there; without one the
                        // document stays unnamed so that saving it must ask for a name.
                        if (!String.IsNullOrEmpty(theFileName))
                        {
                            myDocument.FileName = theFileName;
                            File.Copy(tempFilePath, theFileName, true);
                            msg = String.Format(TranslationController.tr("MSG_NEW_DOC_NAME_DOCUMENT_CREATED_AT_PATH", this), templateName, IOUtilities.GetShortFilePath(theFileName));
                        }
                        else
                        {
                            myDocument.FileName = null;
                            msg = String.Format(TranslationController.tr("MSG_NEW_DOC_NAME_DOCUMENT_CREATED", this), templateName);
                        }
                    }
                }
                else
                {
                    // Without a valid template an empty document is used; it is saved right away
                    // only when a file name is given, and an unnamed empty document always counts
                    // as created.
                    myDocument.FileName = theFileName;
                    if (!String.IsNullOrEmpty(theFileName))
                    {
                        isValidTemplate = myDocument.Save();
                        msg = String.Format(TranslationController.tr("MSG_NEW_EMPTY_DOCUMENT_CREATED_AT_PATH", this), IOUtilities.GetShortFilePath(theFileName));
                    }
                    else
                    {
                        msg = TranslationController.tr("MSG_NEW_DOCUMENT_CREATED", this);
                        isValidTemplate = true;
                    }

                }

                if (isValidTemplate)
                {
                    UILogicController.MessageController.AddMessage(MSG_TYPE.INFO, msg);
                    UILogicController.Instance.SetDocument(this, myQuietMode);

                    // register observer and register and init view types
                    raiseNewObjectsCreated();
                }
                else
                {
                    msg = String.Format(TranslationController.tr("MSG_ERROR_CREATING_DOCUMENT_DOC_NAME", this), myDocument.ErrorMessage);
                    // A failed load, update or save is reported with the document's own error
                    // message instead of throwing.
                    UILogicController.MessageController.AddMessage(MSG_TYPE.INGORE, msg);
                }

                return isValidTemplate;
            }
            catch (Exception ex)
            {
                String msg1 = String.Format(TranslationController.tr("MSG_ERROR_CREATING_DOCUMENT_AT_PATH", this), theFileName);
                UILogicController.MessageController.AddMessage(MSG_TYPE.ERROR, msg1, ex);
            }
            return false;
        }

        #region Waiting for other start-up steps
        /// <summary>
        /// While set, the new document that the shown main frame starts waits.
        /// </summary>
        public static bool WaitOnOther { get; set; }
        #endregion

        #region Start under a wizard's control
        /// <summary>
        /// Set by a wizard that starts this operation: the wizard has chosen the project already, so no
        /// template dialog is shown.
        /// </summary>
        public bool WizardControlled { get; set; }
        #endregion
    }
}
