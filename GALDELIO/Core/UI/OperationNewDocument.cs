using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI
{
  /// <summary>
  /// Encapsulates the new document operation.
  /// </summary>
  public partial class OperationNewDocument : OperationDocument
  {
    #region public properties

    public IDocument Document
    {
      get
      {
        return myDocument;
      }
    }//Document

    /// <summary>
    /// Set the template and the name of the new document.
    /// </summary>
    /// <param name="theParameter"></param>
    public override void SetParameter(object theParameter)
    {
      base.SetParameter(theParameter);
      myOperationParametersContainer.AddParameter(theParameter);
    }//SetParameter

    /// <summary>
    /// Set to true when the operation is controlled by a wizard.
    /// The stored default template is used then.
    /// Important: this is reset to false when the operation starts.
    /// </summary>
    public bool WizardControlled
    {
      set { myWizardControlled = value; }
    }//WizardControlled

    /// <summary>
    /// Creates a temporary document used for create the template.
    /// </summary>
    /// <returns></returns>
    public virtual IDocument CreateEmptyDocument()
    {
      OccDocument occDoc = new OccDocument();
      IProgressable progressable = (IProgressable)UILogicController.Progressable;
      if (progressable != null)
      {
        occDoc.Progressable.DoReset += progressable.Reset;
        occDoc.Progressable.DoSetValue += progressable.SetValue;
      }
      //else do nothing
      return occDoc;
    }//CreateEmptyDocument

    #endregion
    #region public methods

    /// <summary>
    /// Determine if the current operation allows specified operation.
    /// </summary>
    /// <param name="theOperationId"></param>
    /// <returns></returns>
    public override bool IsValid(int theOperationId)
    {
      return ((theOperationId == 20) || (theOperationId == 39));
    }//IsValid

    /// <summary>
    /// Get the configuration key of a template file.
    /// </summary>
    /// <param name="theTemplateFileName"></param>
    /// <returns></returns>
    public static String TemplateFileToName(string theTemplateFileName)
    {

      Int32 i, templateCount;

      // get all entry's for each template
      PreferencesController preferences = UILogicController.PreferencesController;
      templateCount = preferences.GetIntegerValue(null, 8);
      for (i = 0; i < templateCount; i++)
      {
        string templateKey = "NewDocument/Templates/Template/" + i.ToString();
        preferences.GetStringValue(templateKey, 19);
        string value = (string)preferences.GetStringValue(templateKey, 21);
        if (theTemplateFileName == Path.GetFileName(value))
        {
          return templateKey;
        }
      }//for (i = 0; i < templateCount; i++)

      return string.Empty;
    }

    #endregion

    #region protected methods

    /// <summary>
    /// Occurs when the main frame is shown. Waits for other operations
    /// and restarts the new document operation.
    /// </summary>
    /// <param name="theSender"></param>
    /// <param name="theArgs"></param>
    protected virtual void onStartNewDocumentWizard(object theSender, EventArgs theArgs)
    {
      // Pumps messages while waiting so the frame stays responsive and other operations can clear
      // the flag; the check repeats every 100 ms until it does.
      while (WaitOnOther)
      {
        Application.DoEvents();
        System.Threading.Thread.Sleep(100);
      }//while (WaitOnOther)

      // The second argument passes true, which startOperation reads as the force flag, so the save
      // prompt for the current document is skipped on this restart.
      UILogicController.OperationStack.StartOperation((int)LOGIC_OPERATION.OP_FILE_NEW, true);
    }

    static bool waitOnOther;

    public static bool WaitOnOther
    {
      get
      {
        return waitOnOther;
      }//get
      set
      {
        waitOnOther = value;
      }//set
    }//WaitOnOther

    /// <summary>
    /// Starts the new document operation
    /// </summary>
    protected override void startOperation()
    {
      string fileName = null, templateKey = null;
      String defaultTemplate;
      Boolean success, isForce = false;

      // Only the last added parameter is considered. It may be a Boolean force flag, a template
      // path string, or a two-element array of template key and file name.
      object parameter = myOperationParametersContainer.GetLastParameter();

      if(null != parameter && parameter is Boolean)
      {
        isForce = (Boolean)parameter;
      }

      // Unless forced, the current document must be saved or discarded first; a refusal aborts the
      // whole operation.
      if (!isForce)
      {
        success = saveCurrentDocument();
        if (!success)
        {
          Abort();
          return;
        }
      }//if (!isForce)

      // A string parameter only selects quiet mode when it names an existing file.
      if (parameter is String && File.Exists((String)parameter))
      {
        templateKey = TemplateFileToName(Path.GetFileName((String)parameter));
        myQuietMode = true;
      }//if(parameter is String)

      if (parameter is string[])
      {
        string[] strArray = (string[])parameter;
        // Arrays of any length other than two are ignored. A template key that yields no usable
        // data, or a file name that cannot be created, drops back to the interactive dialog.
        if (strArray.Length == 2)
        {
          templateKey = strArray[0];
          fileName = strArray[1];
          myQuietMode = true;

          string templateName, templateFile;
          if (!getTemplateData(templateKey, out templateName, out templateFile))
          {
            templateKey = null;
            myQuietMode = false;
          }//

          if (!isFileValid(fileName))
          {
            myQuietMode = false;
          }//
        }//
      }//if(parameter is String[])

      defaultTemplate = string.Empty;
      // The wizard flag is consumed here, so only one start uses the stored default template.
      if (myWizardControlled)
      {
        myWizardControlled = false;
        defaultTemplate = (string)UILogicController.PreferencesController.GetStringValue(null, 10);
      }//

      // The dialog appears for the plain new-file operation, or for the default-template operation
      // when no default is stored.
      if (!myQuietMode && UILogicController.Instance.SupportDocumentTemplates &&
          ((ID == (int)LOGIC_OPERATION.OP_FILE_NEW) ||
           ((ID == (int)LOGIC_OPERATION.OP_FILE_NEW_DEFAULT) && string.IsNullOrEmpty(defaultTemplate))))
      {
        TemplateDialogResult result = getFileNameAndTemplate(out fileName, out templateKey, isForce);
        if (result == TemplateDialogResult.Cancel)
        {
          if (IsRunning())
          {
            Abort();
          }
          return;
        }
        else if (result == TemplateDialogResult.CloseApplication)
        {
          // Aborts and starts the exit operation; no document is created.
          Abort();
          UILogicController.OperationStack.StartOperation((int)LOGIC_OPERATION.OP_EXIT);
          return;
        }//else
      }//

      // An empty key falls back to the default template, which is itself empty unless the wizard
      // flag was set.
      if (string.IsNullOrEmpty(templateKey))
      {
        templateKey = defaultTemplate;
      }//

      // In quiet mode with neither a template nor a file name, no document is created now; the
      // wizard is started once the main frame is shown and this run is aborted.
      if (myQuietMode && UILogicController.Instance.SupportDocumentTemplates &&
          string.IsNullOrEmpty(templateKey) && string.IsNullOrEmpty(fileName))
      {
        ((Form)UILogicController.MainFrame).Shown += myWizardStarter;
        Abort();
        return;
      }//

      success = createDocument(templateKey, fileName);
      if (success)
      {
        Commit();
      }
      else
      {
        Abort();
      }
    }//startOperation

    /// <summary>
    /// Returns whether a file name is valid in the filesystem.
    /// A missing file is created. Will return true for an empty name,
    /// the concrete dialog chooses a name then.
    /// </summary>
    /// <param name="theNewFileName">The file to validate.</param>
    /// <result>true if valid.</result>
    /// 
    bool isFileValid(string theNewFileName)
    {
      if (string.IsNullOrEmpty(theNewFileName))
      {
        return true;
      }//

      // The extension is appended only when missing, compared ignoring case; the completed name
      // stays local and is not returned to the caller.
      if (!theNewFileName.EndsWith(FileExtension, StringComparison.CurrentCultureIgnoreCase))
      {
        theNewFileName += FileExtension;
      }

      try
      {
        FileInfo fileInfo = new FileInfo(theNewFileName);
        theNewFileName = fileInfo.FullName;

        // An existing file is left untouched; a missing one is created empty so later copies have
        // a valid target.
        if (!File.Exists(theNewFileName))
        {
            FileStream fs = File.Create(theNewFileName);
            fs.Close();
        }

        return true;
      }
      catch (SystemException)
      {
        string message = TranslationController.format(Resources.STR_ERROR_INVALID_FILENAME, this, theNewFileName);
        CProMessageBox.ShowErrorOn(UILogicController.MainFrame, TranslationController.tr(Resources.STR_ERR_CREATE_DOCUMENT, this), message);
        return false;
      }//try
    }//isFileValid

    /// <summary>
    /// Shows the dialog for selecting a template.
    /// </summary>
    /// <param name="theNewFileName">Gets filename out parameter.</param>
    /// <param name="theTemplateKey">Gets template key out parameter.</param>
    /// <returns>Result of the form.</returns>
    private TemplateDialogResult getFileNameAndTemplate(out String theNewFileName,
                                                        out String theTemplateKey, bool isForce)
    {
      DialogResult dialogResult;
      String defaultTemplate;
      TemplateDialogResult result = TemplateDialogResult.Cancel;

      theNewFileName = null;
      theTemplateKey = null;

      if (null == myTemplateForm)
      {
        myTemplateForm = new FormSelectProjectTemplate();

        myTemplateForm.Icon = UILogicController.MainFrame.Icon;
      }//

      myTemplateForm.LocalizeObject();

      initTemplates(myTemplateForm, isForce);

      dialogResult = DialogResult.Cancel;
      // A file handed over by the caller replaces the dialog: the current operation is aborted and
      // an open is started, and dialogResult stays Cancel.
      defaultTemplate = UILogicController.Instance.GetAndResetCallingCbfFile();
      if (string.IsNullOrEmpty(defaultTemplate))
      {
        dialogResult = myTemplateForm.ShowDialog(UILogicController.MainFrame);
      }
      else
      {
        // a file is given by the caller, open it instead
        UILogicController.OperationStack.CurrentOperation.Abort();
        UILogicController.OperationStack.StartOperation((int)LOGIC_OPERATION.OP_FILE_OPEN, defaultTemplate);
      }//else

      // The dialog's default template is stored even when the dialog was cancelled or skipped.
      UILogicController.PreferencesController.SetValue(null, 10, myTemplateForm.DefaultTemplate);

      if (dialogResult == DialogResult.OK)
      {
        theTemplateKey = myTemplateForm.SelectedTemplate;
        result = TemplateDialogResult.OK;

        // theNewFileName is always null here, so isFileValid returns true and the name stays null
        // for the later steps.
        if (!isFileValid(theNewFileName))
        {
          theNewFileName = string.Empty;//an empty string lets the concrete dialog choose an name
        }//
      }
      else if (dialogResult == DialogResult.Abort)
      {
        return TemplateDialogResult.CloseApplication;
      }
      else if (dialogResult == DialogResult.Cancel)
      {
        return TemplateDialogResult.Cancel;
      }//else

      return result;
    }//getFileNameAndTemplate


    /// <summary>
    /// Remove the template items whose files do not exist.
    /// </summary>
    /// <param name="theTemplateCountParameter"></param>
    /// <param name="theParameterGroupPrefix"></param>
    /// <returns>The names of the removed templates.</returns>
    private string removeTemplateItems(int theTemplateCountParameter, string theParameterGroupPrefix)
    {
      PreferencesController preferences = UILogicController.PreferencesController;

      int i, j, count;
      string templateKey, value, names;
      String parameterGroup, parameterValue;
      String parameterGroupValue, parameterImage;

      count = preferences.GetIntegerValue(null, theTemplateCountParameter);
      names = string.Empty;

      for (i = 0; (i < count); i++)
      {
        templateKey = theParameterGroupPrefix + i.ToString();
        value = (string)preferences.GetStringValue(templateKey, 21);
        if (File.Exists(value))
        {
          continue;
        }//

        // store the name of the missing template
        if (!string.IsNullOrEmpty(names))
        {
          names += filesSeparatorStr;
        }//
        names += (string)preferences.GetStringValue(templateKey, 19);

        // shift all following entries one to left
        for (j = i + 1; j < count; j++)
        {
          templateKey = theParameterGroupPrefix + j.ToString();

          //get parameter
          parameterGroupValue = (string)preferences.GetStringValue(templateKey, 19);
          parameterImage = (string)preferences.GetStringValue(templateKey, 21);
          parameterValue = (string)preferences.GetStringValue(templateKey, 20);

          //set them
          parameterGroup = theParameterGroupPrefix + (j - 1).ToString();
          preferences.SetValue(parameterGroup, 19, parameterGroupValue);
          preferences.SetValue(parameterGroup, 21, parameterImage);
          preferences.SetValue(parameterGroup, 20, parameterValue);
        }//

        // remove last entry
        parameterGroup = theParameterGroupPrefix + (count - 1).ToString();
        preferences.RemoveParameter(parameterGroup, 21);
        preferences.RemoveParameter(parameterGroup, 19);
        preferences.RemoveParameter(parameterGroup, 20);

        // Decrementing i re-examines the slot that just received the next entry; without it an
        // entry that shifts into a removed slot would be skipped. Example: with 3 entries and slot
        // 0 missing, slots 1 and 2 move to 0 and 1, count becomes 2 and i restarts at 0.
        count--;
        i--;
      }//

      // The stored count is only rewritten when something was removed, so a list whose files all
      // exist leaves the preferences untouched.
      if (!string.IsNullOrEmpty(names))
      {
        preferences.SetValue(null, theTemplateCountParameter, count);
      }//

      return (names);
    }//removeTemplateItems


    /// <summary>
    /// Add the template items with existing files to the list.
    /// </summary>
    /// <param name="theTemplateForm"></param>
    /// <param name="theTemplateCountParameter"></param>
    /// <param name="theParameterGroupPrefix"></param>
    /// <param name="theImageIndex"></param>
    /// <param name="theListViewGroup"></param>
    /// <returns>The names of the missing files.</returns>
    private string addTemplateItems(FormSelectProjectTemplate theTemplateForm, int theTemplateCountParameter,
                                    string theParameterGroupPrefix, int theImageIndex, int theListViewGroup)
    {
      PreferencesController preferences = UILogicController.PreferencesController;
      int i, j;
      string templateKey, description, value, entryName = string.Empty;
      FileInfo fileInfo;

      j = preferences.GetIntegerValue(null, theTemplateCountParameter);
      for (i = 0; (i < j); i++)
      {
        templateKey = theParameterGroupPrefix + i.ToString();

        preferences.GetStringValue(templateKey, 19);
        description = (string)preferences.GetStringValue(templateKey, 20);
        value = (string)preferences.GetStringValue(templateKey, 21);

        fileInfo = new FileInfo(value);
        // Missing files are only collected for the message, each preceded by the separator; the
        // stored entries remain unchanged.
        if (!File.Exists(value))
        {
          // store the missing file
          entryName += filesSeparatorStr + fileInfo.Name;
          continue;
        }//

        theTemplateForm.AddTemplateItem(fileInfo.Name, description,
                                        theImageIndex, templateKey, theListViewGroup);

      }//


      return (entryName);
    }//addTemplateItems

    /// <summary>
    /// Initializes the new file dialog with content.
    /// </summary>
    /// <param name="theTemplateForm">Dialog to initialize.</param>
    private void initTemplates(FormSelectProjectTemplate theTemplateForm, bool isForce)
    {
      string fileNames, message;

      // Clears earlier entries so the reused form does not list templates twice.
      theTemplateForm.ClearInitValues(isForce);// need for initialize 

      //Create and add the default list.
      fileNames = addTemplateItems(theTemplateForm, 8, NewDocument_Templates_Template, 0, 1);
      if (!string.IsNullOrEmpty(fileNames))
      {
        message = TranslationController.tr(Resources.STR_TEMPLATES_NOT_FOUND, this) + fileNames;
        UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_AND_POPUP, message);
      }//

      // remove the entries whose files do not exist
      fileNames = removeTemplateItems(9, NewDocument_TemplatesOther_Template);
      if (!string.IsNullOrEmpty(fileNames))
      {
        // A separator in the list means more than one name, which chooses the plural message.
        if (fileNames.IndexOf(filesSeparatorStr) != -1)
        {
          message = TranslationController.format(Resources.STR_TEMPLATES_REMOVED, this, fileNames);
        }
        else
        {
          message = TranslationController.format(Resources.STR_TEMPLATE_REMOVED, this, fileNames);
        }
        UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_AND_POPUP, message);
      }//

      addTemplateItems(theTemplateForm, 9, NewDocument_TemplatesOther_Template, 3, 0);

      theTemplateForm.AddRecentProjects();

      theTemplateForm.DefaultTemplate = (string)UILogicController.PreferencesController.GetStringValue(null, 10);
    }//initTemplates

    /// <summary>
    /// Contains the template data in specified parameters.
    /// </summary>
    /// <param name="theKey">Key of template in configuration.</param>
    /// <param name="theName">out parameter template name.</param>
    /// <param name="theFile">out parameter template file.</param>
    /// <returns>The template data is valid.</returns>
    private Boolean getTemplateData(String theKey, out String theName, out String theFile)
    {
      PreferencesController preferences = UILogicController.PreferencesController;
      // Without a key there is no template, and both out values are set to null.
      if (String.IsNullOrEmpty(theKey)) //no template
      {
        theName = null;
        theFile = null;
        return false;
      }
      theFile = (String)preferences.GetStringValue(theKey, 21);
      theName = (String)preferences.GetStringValue(theKey, 19);
      if (File.Exists(theFile))
      {
        return true;
      }//if
      //template file missing
      String message = TranslationController.format(Resources.STR_ERROR_TEMPLATE_FILE_MISSING, this, theFile);
      UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_AND_POPUP, message);
      return false;
    }//getTemplateData

    /// <summary>
    /// Create the document by file name or template-key.
    /// </summary>
    /// <param name="theTemplateKey">Key for template in configuration</param>
    /// <param name="theFileName">File name of document to create</param>
    /// <returns>Creation was successful</returns>
    private bool createDocument(String theTemplateKey, String theFileName)
    {
      string templateFile = null, templateName = null;
      Boolean result;
      String message = null;
      String tempFile;

      try
      {
        //Create a new document at first
        myDocument = CreateEmptyDocument();

        if (string.IsNullOrEmpty(theFileName))
        {
          result = getTemplateData(theTemplateKey, out templateName, out templateFile);
        }
        else if (theFileName.EndsWith(".cprot", StringComparison.CurrentCultureIgnoreCase))
        {
          templateFile = theFileName;
          result = true;
        }
        else
        {
          result = false;
        }//

        if (result)
        {
          // the process is:
          // 1) First create a temporary file because Load expects an existing file
          // 2) Load the template
          // 3) Update the document
          // 4) Copy the data to the requested file (optional)
          tempFile = Path.GetTempFileName();
          // The template is copied over the temporary file, so the load and update never write to
          // the template itself. The temporary path is handed to the exit operation.
          File.Copy(templateFile, tempFile, true);

          OperationExit operationExit = UILogicController.OperationStack.GetOperation((int)LOGIC_OPERATION.OP_EXIT) as OperationExit;
          operationExit.AddTemporaryPath(tempFile);

          myDocument.FileName = tempFile;
          result = myDocument.Load();

          if (result)
          {
            // The loaded document is stamped with the running application's version before the
            // updater runs.
            AssemblyName assemblyName = new AssemblyName(Assembly.GetEntryAssembly().FullName);
            myDocument.Version = assemblyName.Version.ToString();

            IDocumentUpdater documentUpdater = UILogicController.Instance.CreateDocumentUpdater();
            result = documentUpdater.Update(myDocument);
          }//

          if (result)
          {
            myDocument.Template = Path.GetFileName(templateFile);
            // Neither branch leaves the document bound to the temporary path. The first leaves it
            // without a name, and the second copies the updated temporary file to the requested
            // name and binds the document to it.
            if (string.IsNullOrEmpty(theFileName))
            {
              myDocument.FileName = null;
              message = TranslationController.format(Resources.STR_NEW_DOCUMENT_FROM_TEMPLATE, this, templateName);
            }
            else
            {
              File.Copy(tempFile, theFileName, true);
              myDocument.FileName = theFileName;
              message = TranslationController.format(Resources.STR_NEW_DOCUMENT_SAVED, this,
                                                     templateName, IOUtilities.GetShortFilePath(theFileName));
            }//else
          }//
        }
        else
        {
          myDocument.FileName = theFileName;
          if (string.IsNullOrEmpty(theFileName))
          {
            message = TranslationController.tr(Resources.STR_EMPTY_PATH, this);
          }
          else
          {
            // The result of Save is overwritten by the update below, so a failed save alone does
            // not fail creation.
            result = myDocument.Save();
            message = TranslationController.format(Resources.STR_NEW_DOCUMENT_CREATED, this,
                                                   IOUtilities.GetShortFilePath(theFileName));
          }//else

          IDocumentUpdater documentUpdater = UILogicController.Instance.CreateDocumentUpdater();
          result = documentUpdater.Update(myDocument);
        }//else

        // The document is handed to the controller only on success, with quiet mode passed
        // through.
        if (result)
        {
          UILogicController.MessageController.AddMessage(MSG_TYPE.INFO, message);
          UILogicController.Instance.SetDocument(this, myQuietMode);
          raiseNewObjectsCreated();
        }
        else
        {
          message = TranslationController.format(Resources.STR_ERROR_CANNOT_LOAD_FILE, this, myDocument.ErrorMessage);
          UILogicController.MessageController.AddMessage(MSG_TYPE.ERROR, message);
        }//else

        return result;
      }
      catch (Exception exc)
      {
        message = TranslationController.format(Resources.STR_UNABLE_TO_NEW_DOCUMENT, this, theFileName);
        UILogicController.MessageController.AddMessage(MSG_TYPE.POPUP_ERROR, message, exc);
      }//try
      return false;
    }//createDocument

    #endregion

  }//OperationNewDocument
}//GALDELIO.Core.UI
