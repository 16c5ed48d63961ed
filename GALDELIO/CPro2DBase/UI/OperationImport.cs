/*
 * Runs the import command: a modal import form previews the chosen files through an
 * ImportPreviewController. On OK, each file is imported in its own document transaction. New
 * layers then get palette colors and rising z orders, new tools are matched against a conversion
 * table, and new machining groups are named. The combined result is compacted, logged and shown.
 * The file list comes from one of three sources chosen in doStartActions: the assignment groups
 * for the Reimport id, quiet-mode parameters passed through SetParameter, or a file dialog.
 * startOperation shows the form, its VisibleChanged handler queues doStartActions, and the form's
 * DialogResult then decides whether doImport runs.
 */
namespace GALDELIO.CPro2DBase.UI
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Linq;
  using System.Runtime.CompilerServices;
  using System.Text;
  using System.Windows.Forms;

  using GALDELIO.Core.Client;
  using GALDELIO.Core.IContracts;
  using GALDELIO.Core.IContracts.EventArgs;
  using GALDELIO.Core.OCC.Common;
  using GALDELIO.Core.ToolLibrary;
  using GALDELIO.Core.UI;
  using GALDELIO.Core.UI.Common;
  using GALDELIO.Core.UI.Common.CoreResources.Forms;
  using GALDELIO.Core.UI.View3D;
  using GALDELIO.Core.Utility;
  using GALDELIO.Core.Utility.EventArgs;
  using GALDELIO.CPro2DBase.OCC.Algo;
  using EventArgs = System.EventArgs;

  /// <summary>
  /// Handles import menu operation
  /// </summary>
  public sealed partial class OperationImport : OperationTransaction, IParameterizable, IObjectsCreator
  {
    #region Members

    /// <summary>
    /// Folder the file dialog opens in. It starts as a path relative to the working directory and
    /// moves to the parent folder of the first file loaded by reimport or by the dialog.
    /// </summary>
    private string myInitialDir;
    /// <summary>
    /// Holds parameters passed through SetParameter; startOperation takes only the last one as the
    /// quiet-mode definition.
    /// </summary>
    private OperationParametersContainer myFileNameContainer;
    /// <summary>
    /// True between ResizeBegin and ResizeEnd, so tab-resize events during a drag do not redraw the
    /// preview each time.
    /// </summary>
    private bool myResizing;
    private LayerModel myLayerAlgo;
    private ToolModelExt myToolModel;
    /// <summary>
    /// Index into the layer model's indexed palette for the next created layer. It wraps to 0 at
    /// IndexedColorCount and is handed to the preview controller in startOperation.
    /// </summary>
    private int myLayerColor;
    /// <summary>
    /// Highest layer z order seen. doImport raises it to the document's maximum before importing,
    /// and setupCreatedLayers increments it once for each new layer.
    /// </summary>
    private int myLayerZOrder;
    private ImportPreviewController myController;
    private bool myQuietMode;
    /// <summary>
    /// Quiet-mode definition taken in startOperation. When it is null and the operation is not a
    /// reimport, the file dialog is used instead.
    /// </summary>
    private QuietModeParams myParam;

    #endregion

    #region Constructor

    public OperationImport(int theOperationId)
      : base(theOperationId)
    {
      // The form is both the operation view and the preview host, so its events are wired to this
      // operation and it is handed to the preview controller.
      FormImport form = new FormImport();
      OperationView = form;

      form.AddFilePressed += onAddFilePressed;
      form.PreviewTabsResized += new EventHandler(onFormResize);
      form.VisibleChanged += new EventHandler(onFormDisplayed);
      form.Activated += new EventHandler(onFormActivated);
      form.ResizeBegin += new EventHandler(onFormResizeBegin);
      // ResizeEnd goes to the same handler as a finished tab resize, so the preview is redrawn
      // once after a drag.
      form.ResizeEnd += new EventHandler(onFormSizeChanged);

      myInitialDir = "..\\data";
      // The as cast yields null when the current document is not an OccDocument; both models are
      // built on it and retargeted later by OnDocumentSet.
      OccDocument doc = UILogicController.Document as OccDocument;
      myLayerAlgo = new LayerModel(doc);
      myToolModel = new ToolModelExt(doc);
      // Keeps the preview controller and both models pointed at whichever document becomes
      // current.
      UILogicController.Instance.DocumentSet += OnDocumentSet;
      myFileNameContainer = new OperationParametersContainer();
      myController = new ImportPreviewController(form);
    }

    #endregion

    #region Event declaration

    /// <summary>
    /// Raised from doImport's finally block, so listeners hear about every import attempt,
    /// including failed and aborted ones.
    /// </summary>
    public event EventHandler ImportCompleted;
    /// <summary>
    /// Carries the ids that the import added or modified, as they stand after compaction.
    /// </summary>
    public event EventHandler<ObjectCollectionEventArgs> NewObjectsCreated;

    #endregion

    #region Event handling

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnDocumentSet(Object sender, DocumentEventArgs args)
    {
        // A null argument and a document that is not an OccDocument both give null, which is
        // passed on to the controller and both models.
        var newDoc = (args?.Document) as OccDocument;

        myController.SetDocument(newDoc);

        myLayerAlgo.Document = newDoc;
        myToolModel.Document = newDoc;

        // The new document starts at the first palette color. The z order is raised again from the
        // document's layers at the next import.
        myLayerColor = 0;
        myLayerZOrder = 0;
    }

        #endregion

        #region Protected methods

        /// <summary>
        /// Handles import operation 
        /// </summary>
        /// <param name="theFiles">
        /// Desried file name / format combination.
        /// </param>
        /// <returns>
        /// Flag true on success.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
    private bool doImport(FileDescriptor[] theFiles)
    {
      // A null or empty file list aborts the operation at once and returns false without touching
      // the document.
      if (theFiles == null || theFiles.Length == 0)
      {
        Abort();
        return (false);
      }

      var aMsgCtrl = UILogicController.MessageController;

      var aDoc = UILogicController.Document;

      // DoEvents lets the wait cursor appear before the long import work blocks the UI thread.
      Application.UseWaitCursor = true;
      Application.DoEvents();

      bool aImportIsSuccessfull = false;

      try
      {
        // Collects the added and modified ids from all files, for compaction, the created-objects
        // event and view fitting.
        var aNewObjects = new List<int>();

        IList<int> aObjects = aDoc.GetObjects(ObjectType.Layer);
        // Raises myLayerZOrder to the highest existing layer z order, so created layers start
        // above every layer already present; it is never lowered here.
        foreach (int aLayerId in aObjects)
        {
          int aIdxLayer = myLayerAlgo.GetZOrder(aLayerId);
          if (aIdxLayer > myLayerZOrder)
          {
            myLayerZOrder = aIdxLayer;
          }
        }

        // Snapshot of the machining groups. It is refreshed after each file, so the next file's
        // diff holds only that file's own groups.
        IList<int> aCmpList = aDoc.GetObjects(ObjectType.MTGroup);

        // Gathers the names of new layers with unknown technology across all files, for one
        // warning at the end.
        var aOldTools = new List<string>();

        myController.ClearPreview();

        foreach (FileDescriptor aFile in theFiles)
        {
          if (aFile.IsValid)
          {
            // Before-snapshots of layers and used tools; comparing them with the lists after the
            // import yields the ids this file created.
            IList<int> aOldLayerObjects = aDoc.GetObjects(ObjectType.Layer);
            IList<int> aOldToolList = getAllUsedTools();

            // Each file gets its own transaction, so a failed file is rolled back alone while
            // files imported earlier stay committed.
            openTransaction();
            string aLogMsg = string.Empty;
            // The controller's log text is later inserted into the success message.
            bool aRet = myController.ImportFile(aFile, out aLogMsg);
            if (aRet)
            {
              #region preparation

              IList<int> aNewLayerObjects = aDoc.GetObjects(ObjectType.Layer);

              // The diff only runs when the count grew. Example: layers {1,2} before and {1,2,7,8}
              // after give created layers {7,8}. A null before-list treats every layer as new.
              if (aNewLayerObjects != null && (aOldLayerObjects == null || aNewLayerObjects.Count > aOldLayerObjects.Count))
              {
                IList<int> aCreatedLayerObjects = aOldLayerObjects == null
                                                    ? aNewLayerObjects
                                                    : aNewLayerObjects.Except(aOldLayerObjects).ToList();
                aOldTools.AddRange(setupCreatedLayers(aCreatedLayerObjects, Path.GetFileName(aFile.FileName)));
              }

              // Tools are compared as sets of ids referenced by machining groups. For example,
              // {3,5} before and {3,5,9} after pass only tool 9 to verifyCreatedTools.
              IList<int> aNewToolList = getAllUsedTools();

              if (aNewToolList != null && (aOldToolList == null || aNewToolList.Count > aOldToolList.Count))
              {
                IList<int> aNewTools = aOldToolList == null ? aNewToolList : aNewToolList.Except(aOldToolList).ToList();
                verifyCreatedTools(aNewTools, aFile.Format.Name);
              }

              IList<int> aNewCompList = aDoc.GetObjects(ObjectType.MTGroup);
              if (aNewCompList != null && (aCmpList == null || aNewCompList.Count > aCmpList.Count))
              {
                IList<int> aCreated = aCmpList == null
                                          ? aNewCompList
                                          : aNewCompList.Except(aCmpList).ToList();
                // SetObjectsNames receives the created groups both as a plain list and keyed by
                // the MTGroup type.
                var aCreatedComponents = new Dictionary<ObjectType, IList<int>>();
                aCreatedComponents.Add(ObjectType.MTGroup, aCreated);
                UILogicController.Instance.SetObjectsNames(aCreated, aCreatedComponents);
              }
              aCmpList = aNewCompList;

              myController.DisplayImportInformation(aFile);

              // The commit comes after the layer, tool and naming adjustments, so they belong to
              // the same transaction as the import itself.
              commitTransaction();

              // One committed file is enough for the whole run to count as successful and be
              // committed below.
              aImportIsSuccessfull = true;

              // Read after the commit. The added objects, filtered to shapes and machining groups,
              // go into the log message, and together with the modified ones into the result list.
              IList<int> aAddedList     = UILogicController.Document.AddedObjects();
              IList<int> aModifiedList  = UILogicController.Document.ModifiedObjects();
              string aInfo = TranslationController.format("{0}.Info.Import.Ok", this, new object[] { IOUtilities.GetShortFilePath(aFile.FileName), aLogMsg });
              aMsgCtrl.AddMessage(MSG_TYPE.MSG_AUTO, aInfo, filterCreated(aAddedList));

              //  track last opend document
              UILogicController.OperationTracker.AddRecentFile(ID, aFile.FileName, UILogicController.PreferencesController, false);

              //  store all new objects
              if (aAddedList.Count() > 0)
              {
                aNewObjects.AddRange(aAddedList);
              }
              if (aModifiedList.Count() > 0)
              {
                aNewObjects.AddRange(aModifiedList);
              }
            }
            else
            {
              // Only this file's transaction is rolled back; the loop continues with the next
              // file.
              abortTransaction();
            }
            #endregion
          }
        }

        if (aImportIsSuccessfull)
        {
          // Runs only when at least one file was committed. Compaction may remove or add ids in
          // aNewObjects before they are announced.
          myController.ClearData();
          this.compactData(aNewObjects);

          displayCreatedObjects(aNewObjects);

          UILogicController.SelectionController.ClearSelected();

          #region handle tool replacement
          // Lists the names collected by setupCreatedLayers, one indented line each, in a single
          // warning.
          if (aOldTools.Count > 0)
          {
            var aFoundTab = new StringBuilder();
            foreach (string aOldTool in aOldTools)
            {
              aFoundTab.AppendLine("    " + aOldTool);
            }

            String aInfo = string.Format(TranslationController.tr("{0}.Info.Replace.NotExistingTools", this), aFoundTab);

            UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_WARNING, aInfo);
          }
          #endregion

          var aMachineCtrl = UILogicController.Instance2DBase.MachineController;
          // Only a connected machine in a welding scenario is asked to assign tools after the
          // import.
          if (aMachineCtrl.Machine != null &&
              aMachineCtrl.Machine.IsConnected &&
              aMachineCtrl.IsWeldingScenario)
          {
            aMachineCtrl.MachineMessages.AskAssignTools();
          }

          // Closes the operation itself; the per-file transactions were already committed in the
          // loop.
          Commit();
        }
        else
        {
          Abort();
        }
      }
      catch (Exception aEx)
      {
        // An exception can leave a file's transaction open, so it is rolled back before the error
        // is reported and the operation aborted.
        if (hasOpenTransaction())
        {
          abortTransaction();
        }
        aMsgCtrl.AddMessage(MSG_TYPE.MSG_ERROR, TranslationController.tr("{0}.Error.Import.Failed", this), aEx);
        Abort();
      }
      finally
      {
        // Restores cursor and progress state and raises ImportCompleted on every path, including
        // exceptions.
        Application.UseWaitCursor = false;
        Application.DoEvents();
        UILogicController.Progressable.Reset();
        Cursor.Current = Cursors.Default;

        if (ImportCompleted != null)
        {
          ImportCompleted(this, new EventArgs());
        }
      }
      // False when no file was imported, even when no exception occurred.
      return aImportIsSuccessfull;
    }

    /// <summary>
    /// Returns the distinct tool ids referenced by the document's machining groups, in first-seen
    /// order; the list is empty when the toolpath model has no document.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private IList<int> getAllUsedTools()
    {
      IDocument aDoc = UILogicController.Document;
      var aTools = new List<int>();
      IList<int> aObjects = aDoc.GetObjects(ObjectType.MTGroup);

      var aToolpathModel = new ToolpathModel(aDoc as OccDocument);

      if (aToolpathModel != null && aToolpathModel.Document != null)
      {
        foreach (int aToolpathId in aObjects)
        {
          int aToolId = aToolpathModel.GetTool(aToolpathId);
          if (!aTools.Contains(aToolId))
          {
            aTools.Add(aToolId);
          }
        }
      }

      return aTools;
    }

    /// <summary>
    /// Optionally compacts the imported objects in a transaction of its own and keeps theObjects in
    /// step: ids removed by compaction are dropped and ids it adds are appended.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void compactData(List<int> theObjects)
    {
      PreferencesController aPref = UILogicController.PreferencesController;
      bool aCompactData = true;
      // When preference 1048 is stored, its boolean value decides; when it is absent, compaction
      // runs.
      if (aPref.IsValueFound(null, 1048))
      {
        aCompactData = aPref.GetBoolValue(null, 1048);
      }
      if (aCompactData)
      {
        // Start operation
        openTransaction();

        bool aRet = myController.CompactData(theObjects);
        if (aRet)
        {
          // commit operation
          commitTransaction();

          // Read after the commit, the same order doImport uses, and then applied to the caller's
          // list in place.
          IList<int> aCreatedObjs = UILogicController.Document.AddedObjects();
          IList<int> aDeletedObjs = UILogicController.Document.RemovedObjects();
          // Remove all objects that were deleted in theObjects
          if (aDeletedObjs != null && aDeletedObjs.Count() > 0)
          {
            foreach (int aId in aDeletedObjs)
            {
              // Ids that are not in theObjects are simply ignored by Remove.
              theObjects.Remove(aId);
            }
          }

          if (aCreatedObjs != null && aCreatedObjs.Count > 0)
          {
            theObjects.AddRange(aCreatedObjs);
          }
        }
        else
        {
          // A failed compaction is rolled back and theObjects is left unchanged.
          abortTransaction();
        }
      }
    }

    /// <summary>
    /// Starts operation
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void startOperation()
    {
        // Without a document there is nothing to import into, so an error box is shown and the
        // operation is aborted.
        if (UILogicController.Document == null)
        {
            CProMessageBox.ShowError(TranslationController.tr("{0}.Error.Import.NoDocument", this),
                                     TranslationController.tr("{0}.Caption.Error.Import.NoDocument", this));
            Abort();
            return;
        }

        // The preview starts from the current palette index, so its colors continue from earlier
        // imports.
        myController.Initialize(myLayerColor);

        var aParamDlg = this.OperationView as FormImport;

        // Null unless the last stored parameter is a QuietModeParams; doStartActions reads it once
        // the form is shown.
        myParam = myFileNameContainer.GetLastParameter() as QuietModeParams;

        // Show parameter dialog
        if (aParamDlg.ShowDialog(UILogicController.MainFrame) == DialogResult.OK)
        {
            // ShowDialog blocks until doStartActions or the OK and Cancel handlers set
            // DialogResult; the selected files are read only afterwards.
            String[] aFileNames = aParamDlg.SelectedFiles;

            if (aFileNames != null && aFileNames.Length > 0)
            {
                // Sized for all names, then trimmed: three names with one empty fill two slots,
                // and Array.Resize shrinks the array to two.
                var aImportFiles = new FileDescriptor[aFileNames.Length];
                int aIdx = 0;
                foreach (String aFileName in aFileNames)
                {
                    if (!string.IsNullOrEmpty(aFileName))
                    {
                        aImportFiles[aIdx++] = new FileDescriptor(aFileName, aParamDlg.GetFileFormat(aFileName));
                    }
                }
                Array.Resize(ref aImportFiles, aIdx);

                // execute import operation with parameter
                doImport(aImportFiles);
            }
        }

        // A cancelled dialog or an empty file list leaves the operation Started, so it is aborted
        // here; doImport itself calls Commit or Abort on every path.
        if (State == OperationState.Started)
        {
            Abort();
        }
    }

    /// <summary>
    /// Filter created objects, return only shapes and machining groups
    /// </summary>
    /// <param name="theCreated">
    /// Objects created during import
    /// </param>
    /// <returns>
    /// Object, that have to be logged.
    /// </returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private IList<int> filterCreated(IList<int> theCreated)
    {
      // Returns null for null or empty input. Otherwise it returns a new list holding only shapes
      // and machining groups, in input order.
      IList<int> aRes = null;

      if (theCreated != null && theCreated.Count > 0)
      {
        aRes = new List<int>(theCreated.Count);
        foreach (int aId in theCreated)
        {
          ObjectType aType = UILogicController.Document.GetObjectType(aId);
          if (aType == ObjectType.Shape || aType == ObjectType.MTGroup)
          {
            aRes.Add(aId);
          }
        }
      }
      return (aRes);
    }

    /// <summary>
    /// Stops operation
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void stopOperation()
    {
      // Both the preview and the loaded data are dropped when the operation stops.
      myController.ClearPreview();
      myController.ClearData();
    }

    /// <summary>
    /// Wait until Form is shown up and start operation actions.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void onFormDisplayed(Object sender, EventArgs e)
    {
      // Null when the message controller is not a MessageViewController, and the null-conditional
      // calls below then do nothing.
      var aMessageView = UILogicController.MessageController as MessageViewController;
      FormImport aForm = (this.OperationView as FormImport);

      if (aForm.Visible)
      {
        // While the form is visible, messages go to its own message view, and hiding it sets the
        // redirection back to null. doStartActions is queued with BeginInvoke, so it runs after
        // the show has finished, inside the modal dialog's message loop.
        aMessageView?.SetRedirection(aForm.MessageView);

        // Form is shown on the screen so we ca start import handling.
        MethodInvoker aStartMethod = delegate { doStartActions(); };
        (this.OperationView as FormImport).BeginInvoke(aStartMethod);
      }
      else
      {
        aMessageView?.SetRedirection(null);
      }
    }

    /// <summary>
    /// Shows the form again, if it is maximized but not visible.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void onFormActivated(Object sender, EventArgs e)
    {
      // Restores visibility when a maximized form is activated while hidden.
      FormImport aForm = (this.OperationView as FormImport);
      if (aForm.WindowState == FormWindowState.Maximized && !aForm.Visible)
      {
        aForm.Visible = true;
      }
    }

    /// <summary>
    /// Executes preparation code for import options form.
    /// * Loads the selected groups, the files of the quiet mode parameters or the files chosen by the user
    /// * Sets the dialog result
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void doStartActions()
    {
      var aForm = this.OperationView as FormImport;

      // Reimport reloads assignment groups instead of files. The current selection takes priority,
      // and all groups of the document are the fallback.
      if (this.ID == (int)OperationID.Reimport)
      {
        // Get the selected groups, else all groups of the document
        IDictionary<ObjectType, IList<int>> aData = UILogicController.SelectionController.SelectedByTypes();
        IList<int> aGroups = null;

        // Falls back when nothing is selected, when there is no AssignmentList entry, or when that
        // entry is empty.
        if (aData == null || !aData.TryGetValue(ObjectType.AssignmentList, out aGroups) || aGroups.Count == 0)
        {
          aGroups = UILogicController.Document.GetObjects(ObjectType.AssignmentList);
        }

        Application.UseWaitCursor = true;
        Application.DoEvents();

        // The first loaded name is previewed and its parent folder becomes the dialog's start
        // folder; loading nothing cancels the form.
        IList<string> aLoaded = myController.LoadGroups(aGroups);
        if (aLoaded != null && aLoaded.Count > 0)
        {
          myController.DisplayFile(aLoaded[0]);
          myInitialDir = Directory.GetParent(aLoaded[0]).FullName;
        }
        else
        {
          aForm.DialogResult = DialogResult.Cancel;
        }

        Application.UseWaitCursor = false;
        Application.DoEvents();
      }
      else if (myParam != null)
      {
        // Holds the result of the most recent load; each later definition overwrites it.
        bool aFailed = false;

        foreach (QuietModeParams.ImportFileDefinition aDefinition in myParam.FilesDefinitions)
        {
          string aFileName = aDefinition.FileName;
          string aFormatName = aDefinition.FormatName;
          FormatDescriptor aFormat = null;
          ApertureListDescriptorObject aAptList = aDefinition.ApertureList;

          // A format is used only when its name is among the supported names; otherwise the
          // one-argument LoadFile overload is called.
          if (aFormatName != null && ImportAssignmentsController.GetSupportedFormatNames().Contains(aFormatName))
          {
            aFormat = new FormatDescriptor(ImportAssignmentsController.GetSupportedFormatLibrary(aFormatName), aFormatName);
          }

          if (File.Exists(aFileName))
          {
            if (aFormat == null)
            {
              aFailed = !myController.LoadFile(aFileName);
            }
            else
            {
              aFailed = !myController.LoadFile(new FileDescriptor(aFileName, aFormat), null, aAptList);
            }
          }
          else
          {
            // A missing file cancels and hides the form, logs a warning, shows a message box and
            // drops the name from the recent-files list.
            aForm.DialogResult = DialogResult.Cancel;
            aForm.Hide();

            UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_WARNING,
                                                           TranslationController.format("{0}.Info.Import.FileNotFound", this, new object[] { aFileName }));

            String aInfoText = TranslationController.format("{0}.Error.Import.FileNotFound", this, new object[] { aFileName });

            CProMessageBox.ShowDialog(TranslationController.tr("{0}.Caption.Error.Import.FileNotFound", this), aInfoText,
                                      MessageBoxButtons.OK,
                                      MessageBoxIcon.Exclamation);

            UILogicController.OperationTracker.RemoveRecentFile(ID, aFileName, UILogicController.PreferencesController);
          }

          // The definition's layer becomes the form's current layer only after a successful load.
          if (!aFailed && aDefinition.Layer != null)
          {
            aForm.CurrentLayer = aDefinition.Layer;
          }
        }

        // The form closes by itself here: OK leads startOperation into doImport, and Cancel skips
        // it.
        aForm.DialogResult = aFailed ? DialogResult.Cancel : DialogResult.OK;
      }
      else
      {
        // The form closes with OK at once only when the controller reports everything defined;
        // otherwise it stays open for the user. Cancelling the file dialog cancels the form.
        if (selectFileNames(false))
        {
          if (myController.IsAllDefined())
          {
            aForm.DialogResult = DialogResult.OK;
          }
        }
        else
        {
          aForm.DialogResult = DialogResult.Cancel;
        }
      }
    }

    /// <summary>
    /// Opens the "select files" dialog and loads the chosen files into the preview.
    /// </summary>
    /// <param name="theForcePreview">
    /// Flag true, preview update is forced
    /// </param>
    /// <returns>
    /// Flag true: files were chosen in the dialog
    /// </returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private bool selectFileNames(bool theForcePreview)
    {
      // True whenever the user confirmed the file dialog, even if no file could be loaded.
      bool aRetVal = false;

      var aFileDialogEx = new FileDialogEx();
      aFileDialogEx.RestoreDirectory = true;
      aFileDialogEx.Multiselect = true;
      aFileDialogEx.AllowFolderSelection = true;
      aFileDialogEx.CheckFileExists = true;
      aFileDialogEx.IsOpenFileDialog = true;

      // Ten filter entries, each a translated label plus "|*.*". Joined with "|", they form the
      // label and pattern pairs the dialog expects, all matching every file.
      String[] aFilterTexts = new String[10];
      aFilterTexts[0] = TranslationController.format("Import.FileFilter.Layout", this, new object[] { "*.*" }) + "|*.*";
      aFilterTexts[1] = TranslationController.format("Import.FileFilter.Mask", this, new object[] { "*.*" }) + "|*.*";
      aFilterTexts[2] = TranslationController.format("Import.FileFilter.Third", this, new object[] { "*.*" }) + "|*.*";
      aFilterTexts[3] = TranslationController.format("Import.FileFilter.AllPossibleFiles", this, new object[] { "*.*" }) + "|*.*";
      aFilterTexts[4] = TranslationController.format("Import.FileFilter.SI", this, new object[] { "*.*" }) + "|*.*";
      aFilterTexts[5] = TranslationController.format("Import.FileFilter.TIF", this, new object[] { "*.*" }) + "|*.*";
      aFilterTexts[6] = TranslationController.format("Import.FileFilter.IMG", this, new object[] { "*.*" }) + "|*.*";
      aFilterTexts[7] = TranslationController.format("Import.FileFilter.ICD", this, new object[] { "*.*" }) + "|*.*";
      aFilterTexts[8] = TranslationController.format("Import.FileFilter.XLN", this, new object[] { "*.*" }) + "|*.*";
      aFilterTexts[9] = TranslationController.format("Import.FileFilter.ALLFILTER", this, new object[] { "*.*" }) + "|*.*";

      aFileDialogEx.InitialDirectory = myInitialDir;
      aFileDialogEx.Filter = String.Join("|", aFilterTexts);
      aFileDialogEx.FilterIndex = 0;

      if (aFileDialogEx.ShowDialog(this.OperationView as FormImport))
      {
          aRetVal = true;

          Application.UseWaitCursor = true;
          Application.DoEvents();

          // The names that loaded are registered with the controller, and the first one sets the
          // next start folder.
          IList<string> aLoaded = myController.LoadFiles(aFileDialogEx.FileNames);
          if (aLoaded.Count > 0)
          {
              myController.UpdateLoaded(aLoaded);
              string aFirstFile = myController.GetFirstLoadedFile(aLoaded);
              myInitialDir = Directory.GetParent(aFirstFile).FullName;

              // Perform the preview, if it should be forced or not everything is defined yet
              if (theForcePreview || !myController.IsAllDefined())
              {
                  // The first file is previewed when this is forced, as by the Add File button, or
                  // when not everything is defined yet.
                  myController.DisplayFile(aFirstFile);
              }
          }
          else if (aFileDialogEx.FileNames.Length > 0 && !string.IsNullOrEmpty(aFileDialogEx.FileNames[0]))
          {
              // When nothing loaded but the dialog returned a name, that name is still previewed
              // and its folder remembered.
              myController.DisplayFile(aFileDialogEx.FileNames[0]);
              myInitialDir = Directory.GetParent(aFileDialogEx.FileNames[0]).FullName;
          }

          Application.UseWaitCursor = false;
          Application.DoEvents();
      }

      return aRetVal;
    }

    /// <summary>
    /// Notifies about the created objects and fits all graphic views
    /// </summary>
    /// <param name="theNewObjects">
    /// Created objects
    /// </param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void displayCreatedObjects(IEnumerable<int> theNewObjects)
    {
      if (this.NewObjectsCreated != null)
      {
        // Listeners receive a copy of the ids as a new list.
        NewObjectsCreated(this, new ObjectCollectionEventArgs(new List<int>(theNewObjects)));
      }

      // Each operation graphics view is fitted to the imported content; every view is cast to
      // ViewController and its port to ViewControl.
      foreach (IDisplayView aView in UILogicController.DisplayController.DisplayViews(ViewType.OperationGraphics))
      {
        ((GALDELIO.Core.UI.View3D.ViewControl)(aView as GALDELIO.Core.UI.View3D.ViewController).VPort).FitAll();
      }
    }

    /// <summary>
    /// Sets color and z order of the created layers
    /// </summary>
    /// <returns>
    /// Names of the layers with unknown technology
    /// </returns>
    /// <summary>
    /// Hands the DXF info-text layer over as the rubout-all layer
    /// </summary>
    /// <returns>
    /// Flag whether the layer is the rubout-all layer now
    /// </returns>
    private bool splitRuboutAllLayer(int theLayerID, string theFileName)
    {
      // Reports whether the layer model accepted the rubout-all technology for this layer.
      return myLayerAlgo.SetTechnology(theLayerID, LayerModel.TD_RUBOUTALL);
    }

    /// <summary>
    /// Colors and stacks each created layer, and returns the names of layers whose technology is
    /// still unknown.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private IList<string> setupCreatedLayers(IList<int> theNewObjects,string theFileName)
    {
      var aList = new List<string>();

      foreach (int aObj in theNewObjects)
      {
        string aName = UILogicController.Document.GetObjectName(aObj);
        // A layer named "infotext.dxf" that accepts the rubout-all technology is skipped. Any
        // other layer, or one where SetTechnology fails, is colored and stacked.
        if (!(string.Equals(aName, "infotext.dxf")
          && splitRuboutAllLayer(aObj, theFileName)))
        {
          // The draw color and the fill color take the same palette entry.
          System.Drawing.Color aColor = myLayerAlgo.GetIndexedColor(myLayerColor);
          myLayerAlgo.SetDColor(aObj, aColor);
          myLayerAlgo.SetFColor(aObj, aColor);

          myLayerColor++;
          // The palette index wraps: if IndexedColorCount were 8, index 7 is used and the next
          // layer starts again at 0.
          if (myLayerColor == LayerModel.IndexedColorCount)
          {
            myLayerColor = 0;
          }

          // Incremented before use, so with an existing maximum of 4 the first new layer gets 5
          // and the second gets 6.
          myLayerZOrder++;
          myLayerAlgo.SetZOrder(aObj, myLayerZOrder);

          if (myLayerAlgo.GetTechnology(aObj) == LayerModel.TD_UNKNOWN)
          {
            aList.Add(aName);
          }
        }
      }

      return aList;
    }

    /// <summary>
    /// Set tool replacement rule
    /// </summary>
    /// <param name="theNewObjects">
    /// Tools created by the import.
    /// </param>
    /// <param name="theFormat">
    /// Imported file format
    /// </param>
    /// <returns>
    /// Flag whether some work was done or not
    /// </returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private bool verifyCreatedTools(IList<int> theNewObjects, String theFormat)
    {
      // get conversion table from preferences
      String aToolTable = UILogicController.PreferencesController.GetStringValue(null, 1046);
      // An empty preference falls back to the converter's default table file.
      if (string.IsNullOrEmpty(aToolTable))
      {
        aToolTable = ImportedToolConverter.DefaultTableFile();
      }

      // read import settings from conversion table
      Dictionary<String, String> aMap = ImportedToolConverter.ReadConversionTable(aToolTable, theFormat);
      // No rules for this format means there is nothing to do, which is reported as false.
      if (aMap == null || aMap.Count == 0)
      {
        return false;
      }

      var aDoc = UILogicController.Document as OccDocument;
      // Library tool classes are searched by name when the replacement tool is not yet in the
      // document.
      IEnumerable<ToolClass> aUsedToolClasses = OperationTools.LibraryTools;

      var aToReplaced = new List<int>(); //tools, that match the conversion rules
      var aToDelete = new List<int>(); //tools, that are not to keep in document
      var aToNotFound = new Dictionary<int, string>(); //tools, that cannot be replaced and were not found

      // iterate over not assigned tools if they must be replaced
      foreach (int aObj in theNewObjects)
      {
        // Only tools without a class id are considered; tools that already have one are left
        // alone.
        String aToolClassId = myToolModel.GetClassID(aObj);
        if (string.IsNullOrEmpty(aToolClassId))
        {
          String aToolName = aDoc.GetObjectName(aObj);
          if (!aMap.ContainsKey(aToolName))
          {
            aToNotFound.Add(aObj, aToolName); //original tool is not in replacement rules, keep it
          }
          else
          {
            String aNewToolName = aMap[aToolName];
            // The comparison with "Keep" is ordinal and case-sensitive.
            if (string.Equals(aNewToolName, "Keep"))
            {
              aToDelete.Add(aObj); //original tool is deleted later together with its toolpaths
            }
            else if (string.IsNullOrEmpty(aNewToolName))
            {
              aToNotFound.Add(aObj, aToolName); //replacement tool not defined, keep original
            }
            else
            {
              // find the replacement tool in the used tools
              int aReplacementToolId = aDoc.GetObject(ObjectType.Tool, -1, aNewToolName);
              // ReplaceTool is asked to swap the imported tool for the existing one. On success
              // the imported tool is deleted below; on failure it is kept and reported.
              if (aReplacementToolId != -1) //yeah - tool already used
              {
                if (myToolModel.ReplaceTool(aObj, aReplacementToolId)) //replace it!
                {
                  aToReplaced.Add(aObj);
                }
                else
                {
                    aToNotFound.Add(aObj, aToolName); //replacement tool does not fit of import, keep original
                }
              }
              else // tool not yet used, search it in library, replacement tool might be put into it
              {
                // The library class whose name matches is applied to the imported tool in place
                // through UpdateTool, so this tool is neither deleted nor reported.
                ToolClass aToolClass = aUsedToolClasses.FirstOrDefault(x => string.Equals(aNewToolName, x.Name));
                if (aToolClass != null)
                {
                  bool aIsNotValidConverted;
                  myToolModel.UpdateTool(aObj, aToolClass, out aIsNotValidConverted);
                }
                else
                {
                  aToNotFound.Add(aObj, aToolName); //replacement tool not defined, keep original
                }
              }
            }
          }
        }
      }

      // remove the replaced tools
      if (aToReplaced.Count > 0)
      {
        var aDeleted = new List<int>();
        IList<int> aToRegenerate;
        aDoc.DeleteObjects(aToReplaced, aDeleted, out aToRegenerate);
      }

      // report the tools that could not be replaced
      if (aToNotFound.Count > 0)
      {
        // Names go one per indented line into the translated text, and the tool ids are passed
        // with the message as well.
        var aFoundTab = new StringBuilder();
        foreach (string aName in aToNotFound.Values)
        {
          aFoundTab.AppendLine("    " + aName);
        }

        UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_WARNING,
                                                       TranslationController.format("{0}.Info.Replace.NotFoundTools", this, new object[] { aFoundTab }),
                                                       aToNotFound.Keys);
      }

      // remove the tools to delete together with their toolpaths
      if (aToDelete.Count > 0)
      {
        var aToolpathsToDelete = new List<int>();
        // Each machining group is asked for its tool. If the toolpath model has no document, only
        // the tools themselves are deleted.
        IList<int> aAllToolpaths = aDoc.GetObjects(ObjectType.MTGroup);
        var aToolpathModel = new ToolpathModel(aDoc);
        if (aToolpathModel != null && aToolpathModel.Document != null)
        {
          foreach (int aToolpathId in aAllToolpaths)
          {
            var aToolId = aToolpathModel.GetTool(aToolpathId);
            if (aToDelete.Contains(aToolId))
            {
              aToolpathsToDelete.Add(aToolpathId);
            }
          }
        }
        aToolpathsToDelete.AddRange(aToDelete);
        var aDel = new List<int>();
        IList<int> aToRegenerate;
        aDoc.DeleteObjects(aToolpathsToDelete, aDel, out aToRegenerate);
      }

      // True means a rule table was found for the format, whether or not any tool matched it.
      return true;
    }
#endregion

#region Event handlers

    /// <summary>
    /// Handles forms resizing begin event
    /// </summary>
    /// <param name="sender">
    /// Sender
    /// </param>
    /// <param name="e">
    /// Event arguments
    /// </param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void onFormResizeBegin(Object sender, EventArgs e)
    {
      // Cleared again by onFormSizeChanged when the drag ends.
      myResizing = true;
    }

    /// <summary>
    /// Handles forms resizing event
    /// </summary>
    /// <param name="sender">
    /// Sender
    /// </param>
    /// <param name="e">
    /// Event arguments
    /// </param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void onFormResize(Object sender, EventArgs e)
    {
      // Tab resizes outside a drag, such as maximizing, redraw the preview at once; during a drag
      // the redraw waits for ResizeEnd.
      if (!myResizing)
      {
        onFormSizeChanged(sender, e);
      }
    }

    /// <summary>
    /// Handles forms resizing event
    /// </summary>
    /// <param name="sender">
    /// Sender
    /// </param>
    /// <param name="theArgs">
    /// Event arguments
    /// </param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void onFormSizeChanged(Object sender, EventArgs theArgs)
    {
      // Also ends the drag state, so later tab resizes redraw again.
      myController.UpdatePreview();
      myResizing = false;
    }

    /// <summary>
    /// Handles the ok-button from the import dialog
    /// </summary>
    /// <param name="sender">
    /// Sender
    /// </param>
    /// <param name="e">
    /// Event arguments
    /// </param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void onViewOk(Object sender, EventArgs e)
    {
      (this.OperationView as FormImport).DialogResult = DialogResult.OK;
    }

    /// <summary>
    /// Handles the cancel-button from the import dialog
    /// </summary>
    /// <param name="theSender">
    /// Sender
    /// </param>
    /// <param name="theArgs">
    /// Event arguments
    /// </param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void onViewCancel(Object theSender, EventArgs theArgs)
    {
      (this.OperationView as FormImport).DialogResult = DialogResult.Cancel;
    }

    /// <summary>
    /// Handles addfile button pressed event from import dialog
    /// </summary>
    /// <param name="sender">
    /// Sender
    /// </param>
    /// <param name="e">
    /// Event arguments
    /// </param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void onAddFilePressed(Object sender, EventArgs e)
    {
      // Forces a preview of the first loaded file, unlike the file dialog opened automatically at
      // start.
      selectFileNames(true);
    }

    /// <summary>
    /// Stores an import parameter for quiet mode. A string is first converted to a one-file
    /// QuietModeParams, and other objects are stored as given; startOperation later reads only the
    /// last stored parameter.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetParameter(Object theParameter)
    {
      if (theParameter is String)
      {
        theParameter = convertToQuiteStructure((String)theParameter);
      }
      myFileNameContainer.AddParameter(theParameter);
      myQuietMode = true;
    }

    /// <summary>
    /// Converts string with parameter to QuiteMode structure
    /// </summary>
    /// <param name="theParameters">
    /// 'FileName;FormatName;ApertureList;Layer'
    /// ApertureList is two comma separated values
    /// </param>
    /// <returns>
    /// Structure
    /// </returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private OperationImport.QuietModeParams convertToQuiteStructure(String theParameters)
    {
      QuietModeParams.ImportFileDefinition aDefinition = new QuietModeParams.ImportFileDefinition();
      String[] aSubParts = new String[4];
      ApertureListDescriptorObject aAptDesc = null;

      // Trailing fields that are missing stay null: "part.dat;FMT" gives a file and a format but
      // no aperture list and no layer. More than four fields make CopyTo throw ArgumentException,
      // because the target array has four slots.
      String[] aParts = theParameters.Split(new char[] { ';' });
      aParts.CopyTo(aSubParts, 0);

      aDefinition.FileName = aSubParts[0];
      aDefinition.FormatName = aSubParts[1];

      if (aSubParts[2] != null)
      {
        // "a,b" becomes an aperture descriptor built from -1 and both values; fewer than two
        // values leave the aperture list null.
        String[] asAptParts = aSubParts[2].Split(new char[] { ',' });

        if (asAptParts != null && asAptParts.Length >= 2)
        {
          aAptDesc = new ApertureListDescriptorObject(-1, asAptParts[0], asAptParts[1]);
        }
      }

      aDefinition.ApertureList = aAptDesc;
      aDefinition.Layer = aSubParts[3];

      return new QuietModeParams(aDefinition);
    }

    /// <summary>
    /// Check if operation is allowed.
    /// </summary>
    /// <param name="theOtherOperationID">
    /// Operation to check with
    /// </param>
    /// <returns>
    /// Flag true or false
    /// </returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool IsValid(Int32 theOtherOperationID)
    {
      // Only the delete operation may run alongside this one.
      return theOtherOperationID == (int)OperationID.Delete;
    }

    #endregion

    #region Nested type: QuietModeParams

    public partial class QuietModeParams
    {
#region Construction

      /// <summary>
      /// Wraps a single definition, as built by convertToQuiteStructure, in a one-element array.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public QuietModeParams(ImportFileDefinition theFileDescription)
      {
        myFilesDescrs = new ImportFileDefinition[1];
        myFilesDescrs[0] = theFileDescription;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public QuietModeParams(ImportFileDefinition[] theFilesDescriptions)
      {
        // Keeps the given array reference; doStartActions walks it in order.
        myFilesDescrs = theFilesDescriptions;
      }

#endregion

#region Public properties

      public ImportFileDefinition[] FilesDefinitions
      {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
          return myFilesDescrs;
        }
      }

#endregion

      private ImportFileDefinition[] myFilesDescrs;

      /// <summary>
      /// Definition for one file, which should be quiet imported.
      /// </summary>
      public struct ImportFileDefinition
      {
        /// <summary>
        /// A null FormatName leads to the one-argument LoadFile, and a null Layer leaves the form's
        /// current layer as it is.
        /// </summary>
        public string FileName;
        public string FormatName;
        public ApertureListDescriptorObject ApertureList;
        public string Layer;
      }
    }
#endregion
  }
}
