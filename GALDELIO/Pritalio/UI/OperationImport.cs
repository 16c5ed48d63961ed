namespace GALDELIO.Pritalio.UI
{
  #region Using directives.
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Drawing;
  using System.Windows.Forms;
  using System.Text;
  using System.Linq;
  using GALDELIO.Core.OCC.Common;
  using GALDELIO.Core.IContracts;
  using GALDELIO.Core.IContracts.EventArgs;
  using GALDELIO.Core.UI;
  using GALDELIO.Core.UI.Common;
  using GALDELIO.Core.UI.Common.CoreResources.Forms;
  using GALDELIO.Core.UI.View3D;
  using GALDELIO.Core.Utility.EventArgs;
  using GALDELIO.Core.Utility;
  using GALDELIO.Pritalio.ImportFilter;
  using GALDELIO.Pritalio.OCC.Algo;
  #endregion
  
  /// <summary>
  /// This object is capable to call a file open dialog and manages through the
  /// file name of a GERBER/EXCELLON file. It manages the import of an excellon or
  /// a gerber file into a Pritalio based document.
  /// </summary>
  public sealed class OperationImport : OperationTransaction, IParameterizable, IObjectsCreator
  {
    #region Members.
    private string myInitialDir;
    private OperationParametersContainer myFileNameContainer;

    private bool myResizing;
    /// <summary>
    /// LayerModel of Layer Algo.
    /// </summary>
    private LayerModel myLayerAlgo;
    private ToolModelExt myToolModel;
    private int myLayerColor;
    private int myLayerZOrder;
    private ImportPreviewController myController;
    private bool myQuietMode;
    private QuietModeParams myParam;
    #endregion
    #region Constructor.
    /// <summary>
    /// Creates an instance of the OperationImport class.
    /// </summary>
    public OperationImport()
      : base(OperationID.OperationImport)
    {
      FormImport form = new FormImport();
      OperationView = form;

      form.AddFilePressed += onAddFilePressed;
      form.PreviewTabsResized += new EventHandler(onFormResize);
      form.VisibleChanged += new EventHandler(onFormDisplayed);
      form.Activated += new EventHandler(onFormActivated);
      form.ResizeBegin += new EventHandler(onFormResizeBegin);
      form.ResizeEnd += new EventHandler(onFormSizeChanged);

      myInitialDir = "..\\data";
      OccDocument doc = UILogicController.Document as OccDocument;
      myLayerAlgo = new LayerModel(doc);
      myToolModel = new ToolModelExt(doc);
      UILogicController.Instance.DocumentSet += OnDocumentSet;
      myFileNameContainer = new OperationParametersContainer();
      myController = new ImportPreviewController(form);
    }
    #endregion

    #region Events.
    /// <summary>
    /// This event is triggered when objects are created by an process.
    /// </summary>
    public event EventHandler<ObjectCollectionEventArgs> NewObjectsCreated;
    #endregion

    #region Methods.
    #region EventHandlers.
    private void OnDocumentSet(Object sender, DocumentEventArgs args)
    {
      OccDocument document = null;
      if (args != null)
        document = args.Document as OccDocument;
      myController.SetDocument(document);
      myLayerAlgo.Document = document;
      myToolModel.Document = document;
      // A new document restarts the colour cycle; the Z order counter is recomputed from existing
      // layers at each import.
      myLayerColor = 0;
    }
    #endregion

    #region Additional methods.
    /// <summary>
    /// The execution of the import operation.
    /// </summary>
    private bool doImport(FileDescriptor[] theFiles)
    {
      //------------------------------------------------------------
      // If there is no file => leave de import operation.
      //------------------------------------------------------------
      if (theFiles == null || theFiles.Length == 0)
      {
        Abort();
        return false;
      }

      IMessageController msgCtrl = UILogicController.MessageController;
      IDocument document = UILogicController.Document;

      Application.UseWaitCursor = true;
      Application.DoEvents();
      bool isCommit = false;
      try
      {
        List<int> displayList = new List<int>();
        IList<int> currentLayers = document.GetObjects(ObjectType.Layer);
        // Imported layers are stacked above every existing layer: the running Z order starts at
        // the highest current value, so with layers at 1, 4 and 2 the next new layer gets 5.
        foreach (int handle in currentLayers)
        {
          int zOrder = myLayerAlgo.GetZOrder(handle);
          if (zOrder > myLayerZOrder)
            myLayerZOrder = zOrder;
        }

        //------------------------------------------------------------
        // Geht all selected files
        //------------------------------------------------------------
        IList<int> layersBefore = document.GetObjects(ObjectType.Layer);
        IList<int> usedToolsBefore = getAllUsedTools();
        IList<int> drillLayersBefore = document.GetObjects(ObjectType.DrillLayer);
        // Each valid file gets its own transaction, and the before/after handle sets are carried
        // forward after each file, so only the objects created by the current file are coloured,
        // stacked and checked for tools.
        foreach (FileDescriptor file in theFiles)
        {
          if (file.IsValid == true)
          {
            openTransaction();

            string fileType = String.Empty;
            bool resultI = myController.ImportFile(file, out fileType);

            if (resultI == true)
            {
              //------------------------------------------------------------
              // Find new created layers and set default parameters.
              //------------------------------------------------------------
              IList<int> layersAfter = document.GetObjects(ObjectType.Layer);
              if (layersAfter != null)
              {
                // A count that did not grow is taken to mean no new layers, so an import that both
                // removes and adds layers in equal numbers is not set up.
                if (layersBefore == null || layersAfter.Count > layersBefore.Count)
                {
                  IList<int> newLayers = (layersBefore == null) ? layersAfter :
                    layersAfter.Except(layersBefore).ToList();
                  setupCreatedLayers(newLayers);
                }
              }
              layersBefore = layersAfter;

              IList<int> usedToolsAfter = getAllUsedTools();
              if (usedToolsAfter != null)
              {
                if (usedToolsBefore == null || usedToolsAfter.Count >
                    usedToolsBefore.Count)
                {
                  IList<int> newToolpaths = (usedToolsBefore == null) ? usedToolsAfter :
                    usedToolsAfter.Except(usedToolsBefore).ToList();
                  verifyCreatedTools(newToolpaths, file.Format.Name);
                }
              }
              usedToolsBefore = usedToolsAfter;

              IList<int> drillLayersAfter = document.GetObjects(ObjectType.DrillLayer);
              if (drillLayersAfter != null)
              {
                if (drillLayersBefore == null || drillLayersAfter.Count > drillLayersBefore.Count)
                {
                  IList<int> newDrillLayers = (drillLayersBefore == null) ? drillLayersAfter :
                    drillLayersAfter.Except(drillLayersBefore).ToList();
                  Dictionary<ObjectType, IList<int>> objects = new Dictionary<ObjectType, IList<int>>();
                  objects.Add(ObjectType.DrillLayer, newDrillLayers);
                  UILogicController.Instance.SetObjectsNames(newDrillLayers, objects);
                }
              }
              drillLayersBefore = drillLayersAfter;

              myController.DisplayImportInformation(file);
              // The document is committed per file before AddedObjects and ModifiedObjects are
              // read, and displayList gathers these across all files for the final display.
              commitTransaction();
              isCommit = true;
              IList<int> added = UILogicController.Document.AddedObjects();
              IList<int> modified = UILogicController.Document.ModifiedObjects();

              String msg = String.Format(TranslationController.tr("MSG_DATA_WAS_IMPORTED", "OperationImport"), 
                IOUtilities.GetShortFilePath(file.FileName), fileType); 
              msgCtrl.AddMessage(MSG_TYPE.MSG_INFORMATION, msg, filterCreated(added));
              UILogicController.OperationTracker.AddRecentFile(
                ID, file.FileName, UILogicController.PreferencesController, false);

              if (added.Count > 0)
                displayList.AddRange(added);
              if (modified.Count > 0)
                displayList.AddRange(modified);
            }
            else
              abortTransaction();
          }
        }
        // The operation as a whole is committed if at least one file imported; if every file
        // failed or was invalid it is aborted.
        if (isCommit == true)
        {
          displayCreatedObjects(displayList);
          UILogicController.SelectionController.ClearSelected();
          Commit();
        }
        else
          Abort();

        return isCommit;
      }
      catch (Exception e)
      {
        // An exception may arrive between openTransaction and commit, so the open transaction is
        // aborted first to keep partial objects out of the document.
        if (hasOpenTransaction())
          abortTransaction();

        msgCtrl.AddMessage(MSG_TYPE.MSG_ERROR, TranslationController.tr("MSG_EXCEPTION_DURING_IMPORT", "OperationImport"), e);
        Abort();
        return isCommit;
      }
      finally
      {
        Application.UseWaitCursor = false;
        UILogicController.Progressable.Reset();

        // activate controller 2d only if pritalio board is not present
        //-------------------------------------------------------------
        IDeviceController dc = UILogicController.InstanceRP.MachineController;
        // The 2D view is activated when no machine is connected or when the document has no drill
        // layers, including after a failed import.
        if (!dc.IsMachineConnected || UILogicController.Document.GetObjects(ObjectType.DrillLayer).Count == 0)
        {
          FormMainFrame main = UILogicController.MainFrame as FormMainFrame;
          main.ViewFrame2D.Activate();
        }
      }
    }
    /// <summary>
    /// Returns a list of the distinct tools used by the drill layers of the document.
    /// </summary>
    private IList<int> getAllUsedTools()
    {
      IDocument document = UILogicController.Document;

      IList<int> tools = new List<int>();
      IList<int> drills = document.GetObjects(ObjectType.DrillLayer);
      ToolpathModel toolpathModel = new ToolpathModel(document as OccDocument);
      if (toolpathModel != null && toolpathModel.Document != null)
      {
        foreach (int i in drills)
        {
          // Several drill layers can share one tool; each tool handle is kept once so counts
          // compare distinct tools before and after an import.
          int toolLoc = toolpathModel.GetTool(i);

          // toolpaths should not share a tool location
          if (!tools.Contains(toolLoc))
            tools.Add(toolLoc);
        }
      }

      return tools;
    }
    /// <summary>
    /// Shows the import dialog and imports the selected files.
    /// </summary>
    protected override void startOperation()
    {
      myController.Initialize(myLayerColor);
      FormImport form = OperationView as FormImport;
      // The last stored parameter decides the mode: a QuietModeParams makes doStartActions load
      // its files without a file dialog, while null or any other type falls back to interactive
      // selection.
      myParam = myFileNameContainer.GetLastParameter() as QuietModeParams;
      if (form.ShowDialog(UILogicController.MainFrame) == DialogResult.OK)
      {
        string[] fileNames = form.SelectedFiles;
        if (fileNames != null && fileNames.Length > 0)
        {
          // Empty names are skipped and the array is then compacted, so doImport, which
          // iterates all slots and reads IsValid on each one, sees no null slot.
          FileDescriptor[] files = new FileDescriptor[fileNames.Length];
          int index = 0;
          foreach (string fileName in fileNames)
          {
            if (string.IsNullOrEmpty(fileName) == false)
              files[index++] = new FileDescriptor(fileName, form.GetFileFormat(fileName));
          }
          Array.Resize(ref files, index);
          doImport(files);
        }
      }
      // Closing the dialog without a committed import leaves the operation in progress, so it is
      // aborted here to end it.
      if (State == OperationState.InProgress)
        Abort();
    }
    /// <summary>
    /// Filters the layers and drill layers out of the given handles.
    /// </summary>
    /// <param name="theCreated">List of created handles</param>
    IList<int> filterCreated(IList<int> theCreated)
    {
      IList<int> result = null;
      if (theCreated != null && theCreated.Count > 0)
      {
        result = new List<int>(theCreated.Count);
        foreach (int handle in theCreated)
        {
          ObjectType type = UILogicController.Document.GetObjectType(handle);
          if (type == ObjectType.Layer || type == ObjectType.DrillLayer)
            result.Add(handle);
        }
      }
      return result;
    }
    /// <summary>
    /// Overloaded cleanup.
    /// </summary>
    protected override void stopOperation()
    {
      myController.ClearData();
    }
    /// <summary>
    /// Redirects the messages to the form while it is visible.
    /// </summary>
    /// <param name="theSender"></param>
    /// <param name="theArgs"></param>
    private void onFormDisplayed(object theSender, EventArgs theArgs)
    {
      //-------------------------------------------------------------------
      // directly redirect the messages to pritalio 
      //-------------------------------------------------------------------
      IMessageController msgCtrl = UILogicController.MessageController;

      MessageViewController msgViewController  = msgCtrl as MessageViewController;
      FormImport form = OperationView as FormImport;
      // Messages go to the form's message view only while it is shown; hiding it sets the
      // redirection back to null so later messages reach the main view again.
      if (form.Visible == true)
      {
        if (msgViewController != null)
          msgViewController.SetRedirection(form.MessageView);
        MethodInvoker start = null;
        (OperationView as FormImport).BeginInvoke(start ?? (start = () =>
        {
          doStartActions();
        }));
      }
      else
        if (msgViewController != null)
          msgViewController.SetRedirection(null);
    }

    /// <summary>
    /// Called after the form activated.
    /// </summary>
    private void onFormActivated(object theSender, EventArgs theArgs)
    {
      FormImport form = OperationView as FormImport;
      if (form.WindowState == FormWindowState.Maximized && form.Visible == false)
        form.Visible = true;
    }
    /// <summary>
    /// Actions taken when form is shown.
    /// </summary>
    private void doStartActions()
    {
      FormImport form = OperationView as FormImport;
      if (myParam == null)
      {
        if (selectFileNames(false))
        {
          // When every selected file is fully defined the dialog closes with OK at once, skipping
          // manual assignment.
          if (myController.IsAllDefined())
            form.DialogResult = DialogResult.OK;
        }
        else
          form.DialogResult = DialogResult.Cancel;
      }
      else
      {
        bool isFailure = false;

        ApertureListDescriptorObject apertureListDesc;

        // isFailure is overwritten for each file, so only the last file loaded decides OK or
        // Cancel; a missing file leaves it unchanged but already cancels and hides the form.
        foreach (var importFile in myParam.FilesDefinitions)
        {
          string fileName = importFile.FileName;
          string formatName = importFile.FormatName;

          apertureListDesc = importFile.ApertureList;

          FormatDescriptor formatDesc = null;
          // An unknown or null format name leaves formatDesc null, and the file is then loaded by
          // name alone, letting the controller pick the format.
          if (formatName != null)
          {
            IList<string> supportedFormats = ImportAssignmentsController.GetSupportedFormatNames();
            if (supportedFormats.Contains(formatName))
              formatDesc = new FormatDescriptor(
                ImportAssignmentsController.GetSupportedFormatLibrary(formatName), formatName);
          }

          // A stored file that no longer exists is removed from the recent-file list, so the same
          // stale entry is not offered again.
          if (File.Exists(fileName))
          {
            if (formatDesc != null)
              isFailure = !myController.LoadFile(new FileDescriptor(fileName, formatDesc), null, apertureListDesc);
            else
              isFailure = !myController.LoadFile(fileName);
          }
          else
          {
            form.DialogResult = DialogResult.Cancel;
            form.Hide();

            UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_WARNING,
                String.Format(TranslationController.tr("MSG_FILE_WAS_NOT_FOUND", "OperationImport"), fileName));
            String message = String.Format(TranslationController.tr(
              "MSG_FILE_IS_NOT_FOUND_CHECK_ACCESS_RIGHTS", "OperationImport"), fileName);
            CProMessageBox.ShowDialog(TranslationController.tr("MSG_FILE_NOT_FOUND", "OperationImport"),
                                             message,
                                             MessageBoxButtons.OK, MessageBoxIcon.Warning);
            UILogicController.OperationTracker.RemoveRecentFile(
              this.ID, fileName, UILogicController.PreferencesController);
          }
          if (!isFailure && importFile.Layer != null)
            form.CurrentLayer = importFile.Layer;
        }

        if (isFailure)
          form.DialogResult = DialogResult.Cancel;
        else
          form.DialogResult = DialogResult.OK;
      }
    }

    /// <summary>
    /// Call a file open dialog with a list of importable
    /// file types.
    /// </summary>
    private bool selectFileNames(bool theForcePreview)
    {
      bool result = false;

      // FilterIndex is one-based in Windows Forms, so 0 falls back to the first filter, "All
      // files".
      String[] files = new String[] { 
        "All files (*.*)|*.*",
        "CAM files (*.cam)|*.cam",
        "Excellon files (*.drl; *.drd)|*.drl; *.drd",
        "Gerber/GerberX files (*.gbr;*.gbx)|*.gbr;*.gbx",
        "LMD files (*.lmd)|*.lmd",
        "HPGL files (*.plt)|*.plt",
        "DXF files (*.dxf)|*.dxf",
        "Sieb & Meyer files (*.sm?;*.drl)|*.sm1;*.sm3;*.drl"};
      FileDialogEx dialog = new FileDialogEx();
      dialog.IsOpenFileDialog = true;
      dialog.InitialDirectory = myInitialDir;
      dialog.Filter = String.Join("|", files);
      dialog.FilterIndex = 0;
      dialog.RestoreDirectory = true;
      dialog.Multiselect = true;
      dialog.AllowFolderSelection = true;
      dialog.CheckFileExists = true;
      bool wasOK = dialog.ShowDialog(OperationView as FormImport);
      if (wasOK)
      {
        result = true;

        Application.UseWaitCursor = true;
        Application.DoEvents();

        IList<string> loadedFiles = myController.LoadFiles(dialog.FileNames);
        if (loadedFiles.Count > 0)
        {
          myController.UpdateLoaded(loadedFiles);
          string previewFile = myController.GetFirstLoadedFile(loadedFiles);

          // The next dialog opens in the folder of the first loaded file.
          myInitialDir = Directory.GetParent(previewFile).FullName;
          // The add-file button forces a preview; otherwise a file is shown only when some loaded
          // file still lacks a format definition.
          if (theForcePreview == true || myController.IsAllDefined() == false)
            myController.DisplayFile(previewFile);
        }
        else
        {
          if (dialog.FileNames.Length > 0)
          {
            String file = dialog.FileNames[0];
            if (String.IsNullOrEmpty(file) == false)
            {
              myController.DisplayFile(dialog.FileNames[0]);
              myInitialDir = Directory.GetParent(dialog.FileNames[0]).FullName;
            }
          }
        }

        Application.UseWaitCursor = false;
      }
      return result;
    }

    private void displayCreatedObjects(IEnumerable<int> theNewObjects)
    {
      // set the objects that have been created ...
      if (NewObjectsCreated != null)
        NewObjectsCreated(this, new ObjectCollectionEventArgs(theNewObjects));

      // used for updating display and snapper
      //---------------------------------------
      IList<IDisplayView> views = UILogicController.DisplayController.DisplayViews(ViewType.View3d);
      foreach (IDisplayView view in views)
        (view as ViewController).VPort.FitAll();
    }

    /// <summary>
    /// Set default values for  Color and ZOrder of imported layers.
    /// </summary>
    /// <param name="theNewObjects">List of imported objects</param>
    private void setupCreatedLayers(IList<int> theNewObjects)
    {
      IDocument doc = UILogicController.Document;
      foreach (int handle in theNewObjects)
      {
        //----------------------------------------
        // default color.
        //----------------------------------------
        Color color = myLayerAlgo.GetIndexedColor(myLayerColor);
        myLayerAlgo.SetDColor(handle, color);
        myLayerAlgo.SetFColor(handle, color);
        myLayerColor++;
        if (myLayerColor == LayerModel.IndexedColorCount)
          myLayerColor = 0;

        //-----------------------------------------
        // default ZOrder.
        //-----------------------------------------
        myLayerZOrder++;
        myLayerAlgo.SetZOrder(handle, myLayerZOrder);
      }
    }

    /// <summary>
    /// Maps imported tools onto configured tools using the conversion table
    /// and reports the tools that could not be mapped.
    /// </summary>
    /// <param name="theNewObjects">List of imported tools</param>
    /// <param name="theFormat">Name of the imported file format</param>
    private bool verifyCreatedTools(IList<int> theNewObjects, string theFormat)
    {
      string table =
        UILogicController.PreferencesController.GetStringValue(null, PreferenceItem.ToolConvTable);
      if (String.IsNullOrEmpty(table))
        table = ImportedToolConverter.DefaultTableFile();

      Dictionary<string, string> conversion =
        ImportedToolConverter.ReadConversionTable(table, theFormat);
      // Without a conversion table for this format, no tool is mapped or reported and false is
      // returned.
      if (conversion == null || conversion.Count == 0)
        return false;

      OccDocument doc = UILogicController.Document as OccDocument;
      IEnumerable<ToolClass> libraryTools = OperationTools.LibraryTools;

      IList<int> replaced = new List<int>();
      Dictionary<int, String> errorIDs = new Dictionary<int, String>();
      foreach (int handle in theNewObjects)
      {
        string toolClassName = myToolModel.GetClassID(handle);
        // Only tools without a class ID are imported tools needing mapping; tools that already
        // have a class are left alone.
        if (String.IsNullOrEmpty(toolClassName) == true)
        {
          // Imported tools => check if specified in data base of the pritalio.
          //-------------------------------------------------------------------
          string toolName = doc.GetObjectName(handle);
          if (conversion.ContainsKey(toolName) == false)
          {
            // Dictionary.Add throws on a duplicate key, but each handle appears once in
            // theNewObjects since getAllUsedTools keeps distinct values.
            errorIDs.Add(handle, toolName); // no configured tool is found
          }
          else
          {
            string searchName = conversion[toolName]; // configured tool found
            if (String.IsNullOrEmpty(searchName))
            {
              errorIDs.Add(handle, toolName); // no configured tool is found
            }
            else
            {
              // A tool already in the document is reused, and the imported one is queued for
              // deletion; otherwise the imported tool is updated in place from the library class
              // of that name.
              int toolID = doc.GetObject(ObjectType.Tool, BaseModel.InvalidID, searchName);
              if (toolID != BaseModel.InvalidID)
              {
                if (myToolModel.ReplaceTool(handle, toolID) == true)
                  replaced.Add(handle);
                else
                  errorIDs.Add(handle, toolName); // tool can't be replaced for some reason
              }
              else
              {
                // look up the tool in the tool library
                ToolClass matchToolClass = null;
                foreach (ToolClass tc in libraryTools)
                {
                  if (searchName.Equals(tc.Name))
                  {
                    matchToolClass = tc;
                    break;
                  }
                }
                if (matchToolClass != null)
                  myToolModel.UpdateTool(handle, matchToolClass);
                else
                  errorIDs.Add(handle, toolName); // tool is not in pritalio library
              }
            }
          }
        }
      }
      // Replaced tools are deleted only after the loop, so the handles stay valid while the rest
      // of the list is processed.
      if (replaced.Count > 0)
      {
        List<int> deletedIDs = new List<int>();
        IList<int> storedIDs;
        doc.DeleteObjects(replaced, deletedIDs, out storedIDs);
      }
      if (errorIDs.Count > 0)
      {
        StringBuilder sb = new StringBuilder();
        foreach (string errorText in errorIDs.Values)
          sb.AppendLine(" - " + errorText);
        // The warning lists every unmapped tool name and passes their handles so the message can
        // refer to those objects.
        UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_WARNING,
          String.Format(TranslationController.tr("MSG_INVALID_TOOLS_FOUND", this), sb),
          errorIDs.Keys);
      }
      return true;
    }

    /// <summary>
    /// Called when form activates resizing.
    /// </summary>
    private void onFormResizeBegin(Object sender, EventArgs e)
    {
      myResizing = true;
    }

    /// <summary>
    /// Called when the preview tabs are resized.
    /// </summary>
    private void onFormResize(Object sender, EventArgs e)
    {
      // Tab resize events during a user drag are ignored; the preview is refreshed once at
      // ResizeEnd, which also clears the flag.
      if (!myResizing)
        onFormSizeChanged(sender, e);
    }

    /// <summary>
    /// Called when form sizes change.
    /// </summary>
    /// <param name="theArgs">Unused.</param>
    /// <param name="theSender">Unused.</param>
    private void onFormSizeChanged(Object theSender, EventArgs theArgs)
    {
      myController.UpdatePreview();
      myResizing = false;
    }
    /// <summary>
    /// Called when the user clicks on OK button on the form.
    /// </summary>
    protected override void onViewOk(object sender, EventArgs e)
    {
      (OperationView as FormImport).DialogResult = DialogResult.OK;
    }

    /// <summary>
    /// This method is called each time the cancel button is pressed.
    /// </summary>
    protected override void onViewCancel(object theSender, EventArgs theArgs)
    {
      (OperationView as FormImport).DialogResult = DialogResult.Cancel;
    }

    /// <summary>
    /// This method is called each time the add file button is pressed.
    /// </summary>
    private void onAddFilePressed(object sender, EventArgs e)
    {
      selectFileNames(true);
    }

    #endregion

    #region IParameterizable Members.
    /// <summary>
    /// Is called after call start operation to set file name.
    /// </summary>
    /// <param name="theParameter">Must be a string or collection 
    /// of QuietModeParams.ImportFile</param>
    public void SetParameter(Object theParameter)
    {
      // A string is wrapped into a QuietModeParams so startOperation always finds the same type
      // via GetLastParameter; any other object is stored as given and reaches doStartActions only
      // if it is a QuietModeParams.
      if (theParameter is string)
        theParameter = convertToQuiteStructure(theParameter as string);

      myFileNameContainer.AddParameter(theParameter);
      myQuietMode = true;
    }
    private QuietModeParams convertToQuiteStructure(string theParameters)
    {
      // A string parameter is "file;format;aperture;layer", where the aperture field is itself
      // comma-separated, and it becomes a single-file quiet-mode definition.
      var file = new QuietModeParams.ImportFileDefinition();
      String[] values = new string[4];
      ApertureListDescriptorObject aptListObjDesc = null;

      // Split yields at most as many parts as the string has fields; CopyTo into the fixed
      // four-slot array leaves missing trailing fields null, so "file.gbr" alone gives a null
      // format, aperture list and layer. More than four fields makes CopyTo throw.
      String[] parameters = theParameters.Split(';');
      parameters.CopyTo(values, 0);

      file.FileName = values[0];
      file.FormatName = values[1];

      // Creates an ApertureListDescriptorObject with an unknown document model id
      // which will be replaced when the using OperationBackup and the apertures are loaded.
      if (values[2] != null)
      {
        // The aperture field needs at least two comma-separated parts; with fewer, no aperture
        // list is attached and the file is loaded without one.
        parameters = values[2].Split(',');
        if (parameters != null && parameters.Length >= 2)
          aptListObjDesc = new ApertureListDescriptorObject(BaseModel.InvalidID, parameters[0], parameters[1]);
      }
      file.ApertureList = aptListObjDesc;
      file.Layer = values[3];

      return new QuietModeParams(file);
    }

    #endregion //End of region IParameterizable Members.

    #region Nested.
    /// <summary>
    /// Nested class containing necessary data to store quite properties
    /// </summary>
    public class QuietModeParams
    {
      /// <summary>
      /// Constructor initializes filesDescrs structure with given file paths.
      /// </summary>
      public QuietModeParams(ImportFileDefinition theFileDescription)
      {
        myFilesDescrs = new ImportFileDefinition[1];
        myFilesDescrs[0] = theFileDescription;
      }

      /// <summary>
      /// Constructor initializes filesDescrs structure with the given file descriptors.
      /// </summary>
      public QuietModeParams(ImportFileDefinition[] theFilesDescriptions)
      {
        myFilesDescrs = theFilesDescriptions;
      }

      /// <summary>
      /// Contains names of the imports files.
      /// </summary>
      private ImportFileDefinition[] myFilesDescrs;
      /// <summary>
      /// Property.
      /// </summary>
      public ImportFileDefinition[] FilesDefinitions
      {
        get { return myFilesDescrs; }
      }

      /// <summary>
      /// Definition for one file, which should be quiet imported.
      /// </summary>
      public struct ImportFileDefinition
      {
        public string FileName;
        public string FormatName;
        public ApertureListDescriptorObject ApertureList;
        public string Layer;
      }
    }
    #endregion

    #endregion
  }
}
