#region Using directives

using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Collections;
using GALDELIO.Core.Utility;
using GALDELIO.Core.OCC.Common;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Utility.EventArgs;
using BaseDescriptorObject = GALDELIO.Core.Utility.BaseDescriptorObject;

#endregion

namespace GALDELIO.CPro2DBase.UI
{
  /// <summary>
  /// Implementation of the 2D export operation.
  /// </summary>

  public sealed partial class OperationExport : OperationController
  {

    #region Constants

    /// <summary>
    /// ID of the source entry which stands for the current selection.
    /// </summary>

    private const int ALL_SOURCES_ID = -4;

    /// <summary>
    /// Preference index of the export configuration file.
    /// </summary>

    private const int CONFIG_FILE_PREFERENCE = 1044;

    /// <summary>
    /// Preference index of the name of the current export configuration.
    /// </summary>

    private const int CURRENT_CONFIGURATION_PREFERENCE = 1045;

    /// <summary>
    /// Recent file entry used for exported 2D files.
    /// </summary>

    private const int RECENT_FILE_ENTRY_2D = 8;

    #endregion

    #region Members

    private string myInitialDir;
    private string myConfigFile;
    private IDictionary<string, ExportConfigurationDescriptor> myCongifurations;
    private ImportModel myExportAlgo;
    private ExportModelDescriptor myDataModel;
    private int myWritableCount;
    private PreviewController myPreview;
    private int myPreviewKey;
    private bool myFirstActivate;
    private bool myResizing;
    private bool myIgnore;

    #endregion

    #region Constructor

    public OperationExport()
      : base((int)OperationID.Export, TransactionSupport.None)
    {
      myInitialDir = @"..\data";
      myExportAlgo = new ImportModel(UILogicController.Document as OccDocument);
      UILogicController.Instance.DocumentSet += new EventHandler<DocumentEventArgs>(OnDocumentSet);

      FormExport aForm = new FormExport();
      OperationView = aForm;
      aForm.ConfigurationChanged += new EventHandler(onCurrentConfigurationChanged);
      aForm.FormatChanged += new EventHandler(onExportFormatChanged);
      aForm.SourceListChanged += new EventHandler(onSourceListChanged);
      aForm.VisibleChanged += new EventHandler(onFormDisplayed);
      aForm.Activated += new EventHandler(onFormActivated);
      aForm.ResizeBegin += new EventHandler(onFormResizeBegin);
      aForm.Resize += new EventHandler(onFormResize);
      aForm.ResizeEnd += new EventHandler(onFormSizeChanged);
      myCongifurations = new Dictionary<string, ExportConfigurationDescriptor>();
      myPreview = new PreviewController(aForm.ViewPort);
    }

    #endregion

    #region Event handling

    /// <summary>
    /// Reference to an export source.
    /// </summary>

    private partial class SourceReference : BaseDescriptorObject
    {
      public SourceReference(string theName)
        : base(-1, theName)
      {
      }

      public SourceReference(int theID)
        : base(theID, string.Empty)
      {
      }


      #region Overridden methods

      /// <summary>
      /// Returns whether things are equal or not.
      /// </summary>
      /// <param name="theOther">The other object to test against the object itself</param>
      /// <returns>True if things are equal, false otherwise</returns>

      public override bool Equals(Object theOther)
      {
        if (theOther != null && theOther is BaseDescriptorObject)
        {
          BaseDescriptorObject aData = theOther as BaseDescriptorObject;
          // An ID of -1 marks a reference built from a name only, so such references match by
          // name; any other ID is compared by value and the name is ignored.
          if (ID != -1)
          {
            return ID == aData.ID;
          }
          return String.Equals(Name, aData.Name);
        }
        return false;
      }

      #endregion
    }

    /// <summary>
    /// Called after a document has been set to the operation.
    /// </summary>
    /// <param name="sender">The object which sent the event</param>
    /// <param name="args">The event arguments</param>

    private void OnDocumentSet(Object sender, DocumentEventArgs args)
    {
      OccDocument aDoc = null;
      if (args != null)
      {
        aDoc = args.Document as OccDocument;
      }
      // A null or non-OCC document clears the algorithm's document.
      myExportAlgo.Document = aDoc;
    }

    /// <summary>
    /// Gets the validity of another operation
    /// </summary>
    /// <param name="theOtherOperationID">The ID of the next operation</param>
    /// <returns>True if the operation is valid to use when editing, false otherwise</returns>

    public override bool IsValid(int theOtherOperationID)
    {
      return theOtherOperationID == (int)OperationID2DBase.SelectAll 
        || theOtherOperationID == (int)OperationID2DBase.InvertSelection2D
        || base.IsValid(theOtherOperationID);
    }

    /// <summary>
    /// Starts the operation.
    /// </summary>

    protected override void startOperation()
    {
      // The model is set to null without releasing it; the stop step has already released it
      // through the data clearing step.
      myDataModel = null;
      myWritableCount = 0;
      myPreviewKey = -1;
      initDataModelObjects();
      initConfigurations();
      resumeOperation();
      OperationView.ShowView(UILogicController.MainFrame);
    }

    /// <summary>
    /// Resumes the operation.
    /// </summary>

    protected override void resumeOperation()
    {
      // Subscribing on each resume and removing on each suspend keeps a single handler attached
      // while the operation is active.
      UILogicController.SelectionController.SelectionChanged += new EventHandler(onSelectionChanged);
      // The refresh runs only when the view is already visible; on first start the activation
      // handler draws the preview instead.
      if ((OperationView as FormExport).Visible)
      {
        onSelectionChanged(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// Suspends the operation.
    /// </summary>

    protected override void suspendOperation()
    {
      UILogicController.SelectionController.SelectionChanged -= new EventHandler(onSelectionChanged);
    }

    /// <summary>
    /// Stops the operation.
    /// </summary>

    protected override void stopOperation()
    {
      // Unsubscribing comes first so no selection change can rebuild a preview while it is being
      // torn down.
      suspendOperation();
      clearPreview();
      clearData();
    }

    /// <summary>
    /// Initializes the internal data model objects.
    /// </summary>
    private void initDataModelObjects()
    {
      FormExport theForm = OperationView as FormExport;
      IList<BaseDescriptorObject> aLayerList = OperationUtilities.GetDocumentSortedLayers(true);
      IList<BaseDescriptorObject> aPhaseList = OperationUtilities.GetDocumentSortedPhases(true, true);
      // One extra slot holds the selection entry, which is always first; layers follow and then
      // phases, in the order returned.
      int aCount = 1;
      if (aLayerList != null && aLayerList.Count > 0)
      {
        aCount += aLayerList.Count;
      }
      if (aPhaseList != null && aPhaseList.Count > 0)
      {
        aCount += aPhaseList.Count;
      }
      BaseDescriptorObject[] anItemContainer = new BaseDescriptorObject[aCount];
      anItemContainer[0] = new BaseDescriptorObject(ALL_SOURCES_ID, 
        GALDELIO.Core.Utility.TranslationController.tr(COperations.EDIT_ALL_DESCRIPTION, this));
      int anOffset = 1;
      if (aLayerList != null && aLayerList.Count > 0)
      {
        aLayerList.CopyTo(anItemContainer, anOffset);
        anOffset += aLayerList.Count;
      }
      if (aPhaseList != null && aPhaseList.Count > 0)
      {
        aPhaseList.CopyTo(anItemContainer, anOffset);
      }
      theForm.InitSourceList(anItemContainer);
      IList<String> aNames = ExportConfigurationController.GetSupportedFormatNames();
      // A null array is passed on when no formats are supported.
      String[] aSourceNames = null;
      if (aNames != null && aNames.Count > 0)
      {
        aSourceNames = new String[aNames.Count];
        aNames.CopyTo(aSourceNames, 0);
      }
      theForm.InitFormats(aSourceNames);
      // The file name is cleared on start; selecting a configuration fills it in again.
      theForm.FileName = "";
    }

  /// <summary>
  /// Initializes the configuration objects.
  /// </summary>
  private void initConfigurations()
  {
    ExportConfigurationDescriptor[] aConfigurations = null;
    String aCurrent = "";
    myCongifurations.Clear();
    myConfigFile = UILogicController.PreferencesController.GetStringValue(null, CONFIG_FILE_PREFERENCE);
    // An empty preference falls back to the default file; if that is empty too, no configurations
    // are read.
    if (String.IsNullOrEmpty(myConfigFile))
    {
      myConfigFile = ExportConfigurationController.DefaultExportConfigFile();
    }
    if (!String.IsNullOrEmpty(myConfigFile))
    {
      aConfigurations = ExportConfigurationController.ReadExportConfigurations(myConfigFile);
    }
    aCurrent = UILogicController.PreferencesController.GetStringValue(null, CURRENT_CONFIGURATION_PREFERENCE);
    String[] aConfigNames = null;
    int anIndex = 0;
    Boolean aAlready = false;
    if (aConfigurations != null && aConfigurations.Length > 0)
    {
      aConfigNames = new String[aConfigurations.Length];
      foreach (ExportConfigurationDescriptor aConfiguration in aConfigurations)
      {
        String aName = aConfiguration.Name;
        aConfigNames[anIndex] = aName;
        // Duplicate names in the file keep the last entry in the lookup, while the name list still
        // holds every entry.
        myCongifurations[aName] = aConfiguration;
        if (string.Equals(aCurrent, aName))
        {
          aAlready = true;
        }
        anIndex++;
      }
    }
    // A stored current name that is no longer in the file is dropped so the form does not select a
    // missing entry.
    if (!aAlready)
    {
      aCurrent = null;
    }
    (OperationView as FormExport).InitConfigurations(aConfigNames, aCurrent);
  }

    /// <summary>
    /// Gets object it for the given object
    /// </summary>
    /// <param name="theObject">The object to check</param>
    /// <returns>the id</returns>

    private int getObjectID(object theObject)
    {
      // Anything that is not a descriptor maps to -1, which callers treat as no source.
      int anID = -1;
      if (theObject != null && theObject is BaseDescriptorObject)
      {
        anID = (theObject as BaseDescriptorObject).ID;
      }
      return anID;
    }

    /// <summary>
    /// Gets object list for the given preview source objects
    /// </summary>
    /// <param name="theObjects">The source objects</param>
    /// <returns>the list</returns>

    private SelectionData getSourceObjects(object[] theObjects)
    {
      SelectionData aResult = null;
      if (theObjects != null && theObjects.Length > 0)
      {
        aResult = new SelectionData();
        aResult.Document = UILogicController.Document;
        IList<int> anIDs = new List<int>(theObjects.Length);
        foreach (Object anObject in theObjects)
        {
          int anID = getObjectID(anObject);
          // The selection entry copies the whole current selection into the result; when nothing
          // is selected the result stays empty but non-null.
          if (anID == ALL_SOURCES_ID)
          {
            SelectionData aSelection = UILogicController.SelectionController.SelectedData() as SelectionData;
            if (aSelection != null)
            {
              aSelection.CopyTo(aResult);
            }
          }
          else if (anID != -1)
          {
            // Entries with no descriptor ID are skipped; all remaining IDs are marked selected in
            // one call.
            anIDs.Add(anID);
          }
        }
        if (anIDs.Count > 0)
        {
          aResult.SetSelected(anIDs, true);
        }
      }
      // Null only for a null or empty input array, which the caller reports as nothing selected.
      return aResult;
    }

    /// <summary>
    /// Loads a preview model for the given source
    /// </summary>
    /// <param name="theSource">The selection-data</param>
    /// <param name="theError">Return value for an occured error</param>
    /// <returns>True if succeeded, false otherwise</returns>

    private Boolean loadPreviewModel(SelectionData theSource, out String theError)
    {
      // The previous model is released first, so a failed load leaves no model behind and the
      // preview step returns early.
      clearData();
      if (theSource == null)
      {
        theError = GALDELIO.Core.Utility.TranslationController.tr("", this);
        return false;
      }
      theError = String.Empty;
      Boolean aResult = false;
      try
      {
        // The algorithm fills the model through the out parameter; on failure its own message is
        // passed on instead of a generic one.
        aResult = myExportAlgo.ExportToModel(theSource, out myDataModel);
        if (!aResult)
        {
          theError = myExportAlgo.ErrorMessage;
        }
      }
      catch (System.Exception e)
      {
        theError = GALDELIO.Core.Utility.TranslationController.format(COperations.READ_ERROR, this, new Object[] {e.Message});
        aResult = false;
      }

      return aResult;
    }


    /// <summary>
    /// Makes a new preview
    /// </summary>
    /// <param name="theDoCheckWriteable">if set, check if the source can be written</param>

    private void makePreview(Boolean theDoCheckWriteable)
    {
      FormExport aForm = OperationView as FormExport;
      // While the view is hidden the preview is skipped; the first activation after display draws
      // it.
      if (!aForm.Visible)
      {
        return;
      }
      // The old preview model is removed before any early return, so a stale preview never remains
      // after the data changed.
      if (myPreviewKey != -1)
      {
        myPreview.RemoveModel(myPreviewKey);
        myPreviewKey = -1;
      }
      // Without a loaded model there is nothing to show; the status text set by the caller stays
      // as it is.
      if (myDataModel == null || myDataModel.DataModel == IntPtr.Zero)
      {
        return;
      }
      ExportFormatDescriptor aFormat = ExportConfigurationController.GetSupportedFormatInfo(aForm.Format);
      if (aFormat == null)
      {
        aForm.Status = GALDELIO.Core.Utility.TranslationController.tr("", this);
        return;
      }
      if (theDoCheckWriteable)
      {
        myWritableCount = 0;
        IList<int> aWritableIDs = null;
        IList<int> aNotWritableIDs = null;
        String aError = String.Empty;
        Boolean aWritable = false;
        try
        {
          aWritable = myExportAlgo.CheckWritable(myDataModel, aFormat.Format, 
            out aWritableIDs, out aNotWritableIDs);
          if (!aWritable)
          {
            aError = myExportAlgo.ErrorMessage;
          }
        }
        catch (System.Exception e)
        {
          aError = TranslationController.format(COperations.CHECK_ERROR, this, new Object[] {e.Message});
          aWritable = false;
        }
        if (aWritable)
        {
          // With a successful check and no list returned, the count stays zero and the apply step
          // refuses to write.
          myWritableCount = aWritableIDs != null ? aWritableIDs.Count : 0;
          aForm.Status = TranslationController.format(COperations.EXPORT_STATUS, this, new Object[] {myWritableCount, myDataModel.ObjectsCount});
        }
        else
        {
          aForm.Status = aError;
          // When the check fails, the writable count is set to the full object count rather than
          // zero, so the apply step does not stop on its count test after a failed check.
          myWritableCount = myDataModel.ObjectsCount;
        }
      }
      // The preview is reloaded on every call, even when the writable check is skipped, so a
      // resize redraws the same model without checking it again.
      myPreviewKey = myPreview.LoadPartOfModel(myDataModel.DataModel, System.IntPtr.Zero, myDataModel.ObjectsList, null);
      if (myPreviewKey != -1)
      {
        myPreview.DisplayModel(myPreviewKey);
      }
    }

    /// <summary>
    /// Called after the operation view has been displayed the first time.
    /// </summary>
    /// <param name="sender">The object which sent the event</param>
    /// <param name="e">The event arguments</param>

    private void onFormDisplayed(Object sender, EventArgs e)
    {
      FormExport theForm = OperationView as FormExport;
      if (theForm.Visible)
      {
        // The preview is delayed until the form is activated, because the preview area may not be
        // ready when the form is first shown.
        myFirstActivate = true;
      }
    }

    /// <summary>
    /// Called after the operation view has been activated the first time.
    /// </summary>
    /// <param name="sender">The object which sent the event</param>
    /// <param name="e">The event arguments</param>

    private void onFormActivated(Object sender, EventArgs e)
    {
      FormExport theForm = OperationView as FormExport;
      // A maximized form that reports itself hidden is made visible here so the delayed preview is
      // not skipped by the visibility test.
      if (theForm.WindowState == FormWindowState.Maximized && !theForm.Visible)
      {
        theForm.Visible = true;
      }
      if (myFirstActivate)
      {
        myFirstActivate = false;
        makePreview(true);
      }
    }

    /// <summary>
    /// Called before a view resizes.
    /// </summary>
    /// <param name="sender">The object which sent the event</param>
    /// <param name="e">The event arguments</param>

    private void onFormResizeBegin(Object sender, EventArgs e)
    {
      myResizing = true;
    }

    /// <summary>
    /// Called after resizing a view.
    /// </summary>
    /// <param name="sender">The object which sent the event</param>
    /// <param name="e">The event arguments</param>

    private void onFormResize(Object sender, EventArgs e)
    {
      // Resize events during an interactive drag are ignored; the preview is redrawn once when the
      // size change ends.
      if (!myResizing)
      {
        onFormSizeChanged(sender, e);
      }
    }

    /// <summary>
    /// Called after the view has been resized.
    /// </summary>
    /// <param name="sender">The object which sent the event</param>
    /// <param name="theArgs">The event arguments</param>

    private void onFormSizeChanged(Object sender, EventArgs theArgs)
    {
      makePreview(false);
      // The flag is reset after each redraw, so later resizes that do not start with a drag redraw
      // right away.
      myResizing = false;
    }

    /// <summary>
    /// Clears all view independent data.
    /// </summary>

    private void clearData()
    {
      if (myDataModel != null)
      {
        myDataModel.Dispose();
        myDataModel = null;
      }
    }

    /// <summary>
    /// Clears the preview area.
    /// </summary>

    private void clearPreview()
    {
      if (myPreviewKey != -1)
      {
        myPreview.RemoveModel(myPreviewKey);
        myPreviewKey = -1;
      }
      myPreview.Clear();
    }

    /// <summary>
    /// Gets a valid filename for export.
    /// </summary>
    /// <param name="theDefaultName">The default name</param>
    /// <param name="theFormat">The desired export format</param>
    /// <returns>The file name, or an empty string if none was chosen</returns>

    private String getFileName(String theDefaultName, ExportFormatDescriptor theFormat)
    {
      String aDefaultName = theDefaultName;
      String anExtension = theFormat.FileExtension;
      // An extension is appended only when the name has no separator at all; a name with a dot
      // anywhere is kept as is.
      if (!String.IsNullOrEmpty(aDefaultName) && !aDefaultName.Contains(COperations.EXTENTION_SEPARATOR))
      {
        aDefaultName = aDefaultName + COperations.EXTENTION_SEPARATOR + anExtension;
      }
      String aDocumentPath = UILogicController.Document.FileName;
      // For a saved document the file goes next to it without asking; the dialog is only shown for
      // an unsaved document.
      if (!String.IsNullOrEmpty(aDocumentPath))
      {
        String aPath = Directory.GetParent(aDocumentPath).FullName;
        if (String.IsNullOrEmpty(aDefaultName))
        {
          // With no configured name, the document's base name with the format's extension is used.
          aDefaultName = Path.GetFileNameWithoutExtension(aDocumentPath) + COperations.EXTENTION_SEPARATOR + anExtension;
        }
        // Combining with an absolute file name returns that name unchanged, so a stored full path
        // overrides the document folder.
        return Path.Combine(aPath, aDefaultName);
      }
      String[] aFilters = new String[2];
      aFilters[0] = GALDELIO.Core.Utility.TranslationController.tr(COperations.ALL_FILES_DESCRIPTION, this) + COperations.ALL_FILTER_PATTERN;
      aFilters[1] = theFormat.FileFilter;
      FileDialogEx aDialog = new FileDialogEx();
      aDialog.DefaultExt = anExtension;
      aDialog.InitialDirectory = myInitialDir;
      aDialog.Filter = String.Join(COperations.FILTER_SEPARATOR, aFilters);
      aDialog.FilterIndex = 1;
      aDialog.FileName = aDefaultName;
      aDialog.RestoreDirectory = true;
      if (aDialog.ShowDialog(OperationView as FormExport))
      {
        aDefaultName = aDialog.FileName;
        // The chosen folder is kept for the next dialog within this operation.
        myInitialDir = Directory.GetParent(aDefaultName).FullName;
      }
      else
      {
        // An empty result means the user cancelled, and the caller stops without writing.
        return String.Empty;
      }
      return aDefaultName;
    }

    /// <summary>
    /// Called after changing the configuration.
    /// </summary>
    /// <param name="sender">The one who fires the event</param>
    /// <param name="e">The event arguments</param>
    private void onCurrentConfigurationChanged(Object sender, EventArgs e)
    {
      FormExport aForm = OperationView as FormExport;
      String aName = aForm.ConfigurationName;
      // The flag stops the source and format change handlers from rebuilding the preview for each
      // field set below; the single rebuild happens after the flag is cleared.
      myIgnore = true;
      if (myCongifurations.ContainsKey(aName))
      {
        ExportConfigurationDescriptor aDesc = myCongifurations[aName];
        aForm.FileName = aDesc.FileName;
        aForm.Format = aDesc.Format;
        SourceReference[] aSources = null;
        if (aDesc.Sources != null && aDesc.Sources.Length > 0)
        {
          aSources = new SourceReference[aDesc.Sources.Length];
          for (int anIndex = 0; anIndex < aDesc.Sources.Length; anIndex++)
          {
            ExportConfigurationDescriptor.Source aSource = aDesc.Sources[anIndex];
            switch (aSource.Type)
            {
              // An unknown source type leaves a null slot in the array handed to the form.
              default:
              {
                break;
              }
              case ExportConfigurationDescriptor.SourceType.Layer:
              {
                // Stored sources carry only a name, so references are rebuilt from the layer or
                // phase prefix and match the list entries by name through the overridden equality.
                aSources[anIndex] = new SourceReference(String.Format(OperationUtilities.GetLayerPrefix(), aSource.Name));
                break;
              }
              case ExportConfigurationDescriptor.SourceType.Phase:
              {
                aSources[anIndex] = new SourceReference(String.Format(OperationUtilities.GetPhasePrefix(), aSource.Name));
                break;
              }
              case ExportConfigurationDescriptor.SourceType.Selection:
              {
                // The selection entry is matched by its fixed ID, since its display name is
                // translated and can differ between runs.
                aSources[anIndex] = new SourceReference(ALL_SOURCES_ID);
                break;
              }
            }
          }
        }
        aForm.Sources = aSources;
      }
      else
      {
        aForm.FileName = "";
        aForm.Format = null;
        aForm.Sources = null;
      }
      aForm.Modified = false;
      myIgnore = false;
      // Called once after all fields are set, so the preview matches the whole configuration and
      // not a partly applied one.
      onSourceListChanged(this, EventArgs.Empty);
    }

    /// <summary>
    /// Called after selection changed.
    /// </summary>
    /// <param name="sender">The one who fires the event</param>
    /// <param name="e">The event arguments</param>
    private void onSelectionChanged(Object sender, EventArgs e)
    {
      FormExport aForm = OperationView as FormExport;
      Object[] aNewSources = aForm.Sources;
      if (aNewSources != null)
      {
        Boolean aChanged = false;
        foreach (Object anObject in aNewSources)
        {
          int anID = getObjectID(anObject);
          // Only the entry standing for the current selection depends on the document selection,
          // so the preview is rebuilt only when that entry is chosen.
          if (anID == ALL_SOURCES_ID)
          {
            aChanged = true;
            break;
          }
        }
        if (aChanged)
        {
          onSourceListChanged(this, EventArgs.Empty);
        }
      }
    }

    /// <summary>
    /// Called after source list changed.
    /// </summary>
    /// <param name="sender">The one who fires the event</param>
    /// <param name="e">The event arguments</param>
    private void onSourceListChanged(Object sender, EventArgs e)
    {
      if (myIgnore)
      {
        return;
      }
      clearPreview();
      clearData();
      myWritableCount = 0;
      FormExport aForm = OperationView as FormExport;
      Object[] anObjectList = aForm.Sources;
      SelectionData aSource = null;
      if (anObjectList != null && anObjectList.Length > 0)
      {
        aSource = getSourceObjects(anObjectList);
      }
      if (aSource == null)
      {
        aForm.Status = GALDELIO.Core.Utility.TranslationController.tr(COperations.NOTHING_SELECTED_ERROR, this);
      }
      else
      {
        aForm.Status = String.Empty;
        String aError;
        if (loadPreviewModel(aSource, out aError))
        {
          makePreview(true);
        }
        else
        {
          aForm.Status = aError;
        }
      }
    }

    /// <summary>
    /// Called after export format has been changed.
    /// </summary>
    /// <param name="sender">The one who fires the event</param>
    /// <param name="e">The event arguments</param>
    private void onExportFormatChanged(Object sender, EventArgs e)
    {
      if (myIgnore)
      {
        return;
      }
      makePreview(true);
    }

    #endregion

    #region Operation

    /// <summary>
    /// Called after the apply button has been pressed.
    /// </summary>
    /// <param name="theSender">The apply button (not used)</param>
    /// <param name="theArgs">Event arguments (not used)</param>

    protected override void onViewApply(Object theSender, EventArgs theArgs)
    {
      FormExport aForm = OperationView as FormExport;
      String aFormatName = aForm.Format;
      if (String.IsNullOrEmpty(aFormatName))
      {
        CProMessageBox.ShowWarningOn(aForm,
          GALDELIO.Core.Utility.TranslationController.tr("", this),
          GALDELIO.Core.Utility.TranslationController.tr("", this));
        return;
      }
      // Zero writable objects means either nothing was loaded or the format accepts none of it;
      // either way the write is not attempted.
      if (myWritableCount <= 0)
      {
        CProMessageBox.ShowWarningOn(aForm,
          GALDELIO.Core.Utility.TranslationController.tr("", this),
          GALDELIO.Core.Utility.TranslationController.tr("", this));
        return;
      }
      ExportFormatDescriptor aFormat = ExportConfigurationController.GetSupportedFormatInfo(aFormatName);
      String aFile = getFileName(aForm.FileName, aFormat);
      if (String.IsNullOrEmpty(aFile))
      {
        return;
      }

      Boolean anExportOK = false;
      IList<int> aSucceededList = null;
      IList<int> aFailedList = null;
      try
      {
        anExportOK = myExportAlgo.Write(myDataModel, aFile, aFormat.Format, (IList<String>)null, out aSucceededList, out aFailedList);
        if (!anExportOK)
        {
          UILogicController.MessageController.AddMessage(MSG_TYPE.Error, myExportAlgo.ErrorMessage);
        }
      }
      catch (System.Exception e)
      {
        UILogicController.MessageController.AddMessage(MSG_TYPE.Critical,
          GALDELIO.Core.Utility.TranslationController.format(COperations.EXPORT_ERROR, this, new Object[] {e.Message}));
        anExportOK = false;
      }
      // A failed write aborts the operation, so the configuration is not saved and the file is not
      // added to the recent list.
      if (!anExportOK)
      {
        Abort();
        return;
      }
      // A partial write still counts as success; the failed objects are reported as information
      // together with the list of their IDs.
      if (aFailedList != null && aFailedList.Count > 0)
      {
        UILogicController.MessageController.AddMessage(MSG_TYPE.Info,
          GALDELIO.Core.Utility.TranslationController.format(COperations.EXPORT_PROBLEM_MESSAGE, this, new Object[] {aFailedList.Count}),
          aFailedList);
      }
      UILogicController.MessageController.AddMessage(MSG_TYPE.Info,
        GALDELIO.Core.Utility.TranslationController.tr("", ""),
        aSucceededList);
      UILogicController.OperationTracker.AddRecentFile(RECENT_FILE_ENTRY_2D, aFile, UILogicController.PreferencesController, false);

      // Only a named configuration is saved, and only when the form reports changes and the user
      // asked to save them.
      if (!String.IsNullOrEmpty(aForm.ConfigurationName))
      {
        if (aForm.Modified && aForm.DoSaveCurrent)
        {
          ExportConfigurationDescriptor aDesc = new ExportConfigurationDescriptor();
          aDesc.Name = aForm.ConfigurationName;
          aDesc.FileName = aForm.FileName;
          aDesc.Format = aForm.Format;
          aDesc.Sources = null;
          Object[] aSources = aForm.Sources;
          if (aSources != null && aSources.Length > 0)
          {
            // Document object types and names are looked up only when there are sources to store.
            IDocument aDocument = UILogicController.Document;
            aDesc.Sources = new ExportConfigurationDescriptor.Source[aSources.Length];
            for (int anIndex = 0; anIndex < aSources.Length; anIndex++)
            {
              ExportConfigurationDescriptor.Source aSource = new ExportConfigurationDescriptor.Source();
              int anID = getObjectID(aSources[anIndex]);
              if (anID == ALL_SOURCES_ID)
              {
                aSource.Type = ExportConfigurationDescriptor.SourceType.Selection;
              }
              else
              {
                // Only layers and drilling phases get a type and a name; any other object type is
                // saved as a source with default values.
                ObjectType aType = aDocument.GetObjectType(anID);
                switch (aType)
                {
                  default:
                  {
                    break;
                  }
                  case ObjectType.Layer:
                  {
                    aSource.Type = ExportConfigurationDescriptor.SourceType.Layer;
                    aSource.Name = aDocument.GetObjectName(anID);
                    break;
                  }
                  case ObjectType.PhaseObject:
                  {
                    aSource.Type = ExportConfigurationDescriptor.SourceType.Phase;
                    aSource.Name = aDocument.GetObjectName(anID);
                    break;
                  }
                }
              }
              aDesc.Sources[anIndex] = aSource;
            }
          }
          // An existing configuration with the same name is replaced, and then the whole set is
          // written back to the file, not just the changed entry.
          myCongifurations[aDesc.Name] = aDesc;
          if (myCongifurations.Count > 0)
          {
            ExportConfigurationDescriptor[] aDescList = new ExportConfigurationDescriptor[myCongifurations.Count];
            myCongifurations.Values.CopyTo(aDescList, 0);
            ExportConfigurationController.WriteExportConfigurations(myConfigFile, aDescList);
          }
        }
        // The name is stored as the current configuration even when nothing was saved, so the next
        // start selects it again if it still exists.
        UILogicController.PreferencesController.SetValue(null, CURRENT_CONFIGURATION_PREFERENCE, aForm.ConfigurationName);
      }
      Commit();
    }

    /// <summary>
    /// Operation specific abort action.
    /// </summary>

    protected override void abortOperation()
    {
      // Nothing to do here
    }

    /// <summary>
    /// Operation specific commit action.
    /// </summary>

    protected override void commitOperation()
    {
      // Nothing to do here
    }

    #endregion
  }
}
