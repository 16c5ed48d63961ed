namespace GALDELIO.Core.OCC.Common
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Runtime.CompilerServices;
  using GALDELIO.Core.IContracts;
  using GALDELIO.Core.OCC.UnmanagedCommon;
  using GALDELIO.Core.Utility;
  using GALDELIO.Core.Utility.DataStructure;
  using GALDELIO.Core.Utility.EventArgs;

  /// <summary>
  /// This class holds data members that are used frequently.
  /// </summary>
  public partial class OccDocument : IDocument
  {
    /// <summary>
    /// Wrapped member that holds name of the file used in load and save operations.
    /// </summary>
    private string myFileName;

    /// <summary>
    /// Define event that is used to indicate that this document is modified.
    /// </summary>
    private EventHandler<IdEventArgs> myEvModified;

    /// <summary>
    /// Holds error message.
    /// </summary>
    private string myLastErrorMessage;

    /// <summary>
    /// Wrapped member that refers to a wrapper instance for accessing of the native document model.
    /// </summary>
    private unsafe ModelNative* myModelWrapper;

    /// <summary>
    /// Wrapped member that refers progressable callback.
    /// </summary>
    private ProgressableCallback myProgressable;

    /// <summary>
    /// Wrapped member that refers message driver callback.
    /// </summary>
    private MessageDriverCallback myMessageDriver;

    /// <summary>
    /// Wrapped member that is link to holds information about the modification status of the document.
    /// </summary>
    private bool myIsModified;    

    /// <summary>
    /// holds custom data - stored in strings
    /// </summary>
    private Dictionary<int, string> myCustomData;

    /// <summary>
    /// holds special doc elements - stored in strings
    /// </summary>
    private SortedList<int, string> mySpecialElements;

    /// <summary>
    /// Wrapped member roll back informations: list of added entities.
    /// </summary>
    private List<int> myListAdded;

    /// <summary>
    /// Wrapped member roll back informations: list of removed entities.
    /// </summary>
    private List<int> myListRemoved;

    /// <summary>
    /// Wrapped member roll back informations: list of modified entities.
    /// </summary>
    private List<int> myListModified;

    /// <summary>
    /// Dispose managed and unmanaged objects.
    /// </summary>
    /// <param name="disposing">true if user calls it explicitly.</param>
    protected virtual void Dispose(bool disposing)
    {
      if (disposing)
      {
        // dispose(true) also releases the progress callbacks; the finalizer path skips that and
        // only frees the native model.
        dispose(true);
        GC.SuppressFinalize(this);
      }
      else
      {
        dispose(false);
      }
    }

    /// <summary>
    /// Dispose resources that are explicit for this class.
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Gets getting last error message.
    /// </summary>
    /// <returns>last error message.</returns>
    public virtual string ErrorMessage
    {
      get
      {
        return myLastErrorMessage;
      }
    }

    /// <summary>
    /// Gets or sets file name that is used in load and save operations.
    /// </summary>
    /// <returns>filename.</returns>
    public virtual string FileName
    {
      get
      {
        return myFileName;
      }

      set
      {
        myFileName = value;
      }
    }

    /// <summary>
    /// Set undo limit.
    /// </summary>
    /// <param name="undoLimit">undo limit.</param>
    public virtual unsafe void SetUndoLimit(int undoLimit)
    {
      // Same guard as the other undo and transaction members: with no model pointer or a null
      // native model handle, the call is silently skipped.
      if (Model() != null && Occ.native_isHandleNull(Occ.native_getModelFromDoc(Model())) == 0)
      {
        Occ.native_setUndoLimitDocument(Occ.native_getDocument(Occ.native_getModelFromDoc(Model())), undoLimit);
      }
    }

    /// <summary>
    /// Get, if the document has undos at the undo stack.
    /// </summary>
    /// <returns>true if exist - false if not.</returns>
    public virtual unsafe bool HasUndos()
    {
      // The short-circuit order keeps native calls off null handles; with no model the result is
      // false.
      return Model() != null && Occ.native_isHandleNull(Occ.native_getModelFromDoc(Model())) == 0 && Occ.native_hasAvailableUndosDocument(Occ.native_getDocument(Occ.native_getModelFromDoc(Model()))) > 0;
    }

    /// <summary>
    /// Get, if the document has redos at the redo stack.
    /// </summary>
    /// <returns>true if exist - false if not.</returns>
    public virtual unsafe bool HasRedos()
    {
      // Same guard as HasUndos; false when no model is loaded.
      return Model() != null && Occ.native_isHandleNull(Occ.native_getModelFromDoc(Model())) == 0 && Occ.native_hasAvailableRedosDocument(Occ.native_getDocument(Occ.native_getModelFromDoc(Model()))) > 0;
    }

    /// <summary>
    /// Gets or sets associated version string.
    /// </summary>
    /// <returns>document version.</returns>
    public virtual unsafe string Version
    {
      get
      {
        // Version, OriginalPath and Template call native code with Model() unguarded, so a model
        // must be loaded first.
        return Occ.native_getComment(Occ.native_getModelFromDoc(Model()), (int)OccConstants.DocCommentType.Version);
      }

      set
      {
        Occ.native_setComment(Occ.native_getModelFromDoc(Model()), (int)OccConstants.DocCommentType.Version, value);
      }
    }

    /// <summary>
    /// Gets or sets original path as string.
    /// </summary>
    /// <returns>original path.</returns>
    public virtual unsafe string OriginalPath
    {
      get
      {
        return Occ.native_getComment(Occ.native_getModelFromDoc(Model()), (int)OccConstants.DocCommentType.OriginalPath);
      }

      set
      {
        Occ.native_setComment(Occ.native_getModelFromDoc(Model()), (int)OccConstants.DocCommentType.OriginalPath, value);
      }
    }

    /// <summary>
    /// Gets or sets template as string.
    /// </summary>
    /// <returns>template.</returns>
    public virtual unsafe string Template
    {
      get
      {
        return Occ.native_getComment(Occ.native_getModelFromDoc(Model()), (int)OccConstants.DocCommentType.Template);
      }

      set
      {
        Occ.native_setComment(Occ.native_getModelFromDoc(Model()), (int)OccConstants.DocCommentType.Template, value);
      }
    }

    /// <summary>
    /// This method is used to access native document model.
    /// </summary>
    /// <returns>Pointer to a native model.</returns>
    public unsafe ModelNative* Model()
    {
      return myModelWrapper;
    }

    /// <summary>
    /// Gets progressable callback attribute.
    /// </summary>
    public ProgressableCallback Progressable 
    {
      get
      {
        return myProgressable;
      }
    }

    /// <summary>
    /// Gets message driver callback attribute.
    /// </summary>
    public MessageDriverCallback MessageDriver 
    {
      get
      { 
        return myMessageDriver;
      }
    }

    /// <summary>
    /// open transaction - starts collecting information about container actions.
    /// works together with <see cref="OccContainer"/> Batchmode offers a better way to handle larger automations.
    /// </summary>
    public unsafe void OpenTransaction()
    {
      // Without a loaded model no transaction is opened, and no error is reported.
      if (Model() != null && Occ.native_isHandleNull(Occ.native_getModelFromDoc(Model())) == 0)
      {
        Occ.native_openTransactionDocument(Occ.native_getDocument(Occ.native_getModelFromDoc(Model())));
      }
    }

    /// <summary>
    /// abort transaction - container action that is part of the transaction will get removed from the container's action stack.
    /// works together with <see cref="OccContainer"/> Batchmode offers a better way to handle larger automations.
    /// </summary>
    public unsafe void AbortTransaction()
    {
      if (Model() != null && Occ.native_isHandleNull(Occ.native_getModelFromDoc(Model())) == 0)
      {
        Occ.native_abortTransactionDocument(Occ.native_getDocument(Occ.native_getModelFromDoc(Model())));
      }
    }

    /// <summary>
    /// is there an open transaction.
    /// </summary>
    /// <returns>true if there is an open transaction - false if not.</returns>
    public unsafe bool HasOpenTransaction()
    {
      // Only a native result of exactly 1 counts as an open transaction.
      return Model() != null && Occ.native_isHandleNull(Occ.native_getModelFromDoc(Model())) == 0 && Occ.native_hasOpenTransactionDocument(Occ.native_getDocument(Occ.native_getModelFromDoc(Model()))) == 1;
    }

    /// <summary>
    /// Indicates whether document is needed to update.
    /// </summary>
    /// <returns>true if and only if document need to updated.</returns>
    public unsafe bool IsNeededUpdate()
    {
      // Unguarded: needs a model whose data model handle is set.
      return Occ.native_getFormatVersionUpdateStatus(Occ.native_getdataModelVersionFromDataModel(Occ.native_getDataModelFromDoc(Model()))) == (uint)OccConstants.DataModelFormatState.UpdateNeeded;
    }

    /// <summary>
    ///  Sets whether document is modified.
    /// </summary>
    /// <param name="theIsModified">theIsModified true if and only if the document is modified.</param>
    public virtual void SetModified(bool theIsModified)
    {
      // Raises Modified on every call, even when the state does not change.
      IdEventArgs idEvent = null;
      myIsModified = theIsModified;     
      // The event id is 1 for modified and 0 for unmodified.
      idEvent = new IdEventArgs(myIsModified ? 1 : 0);
      raise_Modified(this, idEvent);
    }

    /// <summary>
    /// Gets whether document is modified.
    /// </summary>
    /// <returns>true if and only if the document is modified.</returns>
    public virtual bool IsModified()
    {      
      return myIsModified;
    }

    /// <summary>
    /// Gets list of ids of inner objects that have newly been added.
    /// </summary>
    /// <returns>list of object ids.</returns>
    public virtual IList<int> AddedObjects()
    {
      // Returns the internal list itself, so changes made by callers change the document's record
      // too.
      return myListAdded;
    }

    /// <summary>
    /// Gets list of ids of inner objects that have been removed.
    /// </summary>
    /// <returns>list of object ids.</returns>
    public virtual IList<int> RemovedObjects()
    {
      return myListRemoved;
    }

    /// <summary>
    /// Gets list of ids of inner objects that have been modified.
    /// </summary>
    /// <returns>list of object ids.</returns>
    public virtual IList<int> ModifiedObjects()
    {
      return myListModified;
    }

    /// <summary>
    /// Occurs when the modification state of the document changes.
    /// </summary>
    public event EventHandler<IdEventArgs> Modified
    {
      // Synchronized locks the instance, so concurrent add and remove calls cannot lose a handler
      // during Combine or Remove.
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        myEvModified = (EventHandler<IdEventArgs>)Delegate.Combine(myEvModified, value);
      }

      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        myEvModified = (EventHandler<IdEventArgs>)Delegate.Remove(myEvModified, value);
      }
    }

    /// <summary>
    /// Raise the event when this model changed. 
    /// Ex. add or remove facility element, append, insert, delete command and restore custom data.
    /// </summary>
    /// <param name="value0">Who raised the event.</param>
    /// <param name="value1">Model state updated context.</param>
    protected void raise_Modified(object value0, GALDELIO.Core.Utility.EventArgs.IdEventArgs value1) 
    { 
      EventHandler<IdEventArgs> evDelegate = null;

      // Copy to a temporary variable to be thread-safe.
      evDelegate = myEvModified;

      if (evDelegate != null)
      {
        evDelegate(value0, value1);
      }
    }

    /// <summary>
    /// Assign a instance of message driver callback.
    /// </summary>
    /// <param name="thiSetter">A message callback instance is used to set messages to main driver part.</param> 
    public static unsafe void SetMessageCallback(MessageCallback thiSetter)
    {
      // A null setter is ignored, and a null messenger handle leaves the printer unchanged;
      // neither case reports an error.
      if (thiSetter != null)
      {
        Handle_Message_Messenger* theMessGord = Occ.native_messageMessengerInstance();

        if (Occ.native_isHandleNull(theMessGord) == 0)
        {
          Occ.native_MessegeMessengerSetPrinter(Occ.native_deconvHandleMessengerToMessenger(theMessGord), thiSetter.GetMessagePrinter());
        }
      }
    }

    /// <summary>
    /// Gets CAF application pointer as handle.
    /// </summary>
    /// <returns>pointer as handle.</returns>
    public static unsafe Handle_TDocStd_Application* GetCAFApp()
    {
      return Occ.native_OccAppInstance();
    }

    /// <summary>
    /// Gets the content of the customdata of a specific customdataID.
    /// </summary>
    /// <param name="theCustomDataID">custom data ID that should be queried.</param>
    /// <returns>custom data content.</returns>
    public virtual string GetCustomData(int theCustomDataID)
    {
      // An unknown ID yields an empty string rather than throwing.
      if (myCustomData.ContainsKey(theCustomDataID))
      {
        return myCustomData[theCustomDataID];
      }

      return string.Empty;
    }

    /// <summary>
    /// Dispose managed and unmanaged objects.
    /// </summary>
    /// <param name="theIsExplicitDestruction">true if user calls it explicitly.</param>    
    private unsafe void dispose(bool theIsExplicitDestruction)
    {
      // Special elements are cleared on both the explicit and the finalizer path.
      mySpecialElements.Clear();

      if (theIsExplicitDestruction)
      {
        // Callback handles are freed only on explicit disposal.
        myProgressable.ReleaseCallbacks();       
      }

      if (myModelWrapper != null)
      {
        // The pointer is nulled after deletion, so a second dispose does not delete the native
        // model again.
        ModelNative* pOccNative = myModelWrapper;
        Occ.native_deleteModelNative(pOccNative);
        myModelWrapper = null;
      }
    }

    /// <summary>
    /// Restore the custom data of a specific file.
    /// </summary>
    /// <param name="theInFilePath">A path string that indicates a specific absolute or relative input file path.</param>    
    private void restoreCustomData(string theInFilePath)
    {
      string zipBackupPath = null;
      // Cleared first, so a missing file, an empty path or a container that fails to open leaves
      // no custom data from before.
      myCustomData.Clear();
      if (!string.IsNullOrEmpty(theInFilePath) && File.Exists(theInFilePath))
      {
        try
        {
          var zipFile = new GALDELIO.Core.Utility.ZipContainer.ZipContainer();
          // If the container cannot be opened, nothing is restored and no exception is raised.
          if (zipFile.ContainerOpen(theInFilePath))
          {
            // restore the zip file content in the temp                       
            zipBackupPath = string.Empty;

            if (zipFile.ContainerGetTempDirectory(theInFilePath, out zipBackupPath))
            {
              var backupedFolder = new DirectoryInfo(zipBackupPath);
              // All files in the extracted folder and its subfolders are taken, each copied to its
              // own new temp file.
              var filesInBackupFolder = backupedFolder.GetFiles("*", SearchOption.AllDirectories);
              foreach (var backupedFile in filesInBackupFolder) 
              {
                string backupedFilePath = Path.GetTempFileName();
                // The custom data ID is derived from the full path of the extracted file.
                int backupedCustomDataID = OccCustomFileDescriptions.getCustomDataID(backupedFile.FullName);
                backupedFile.CopyTo(backupedFilePath, true);
                // The stored entry refers to the temp copy, not to the extracted file.
                AddCustomData(backupedCustomDataID, backupedFilePath);
              }
            }

            // Close runs only when the container was opened.
            zipFile.ContainerClose(theInFilePath, false);
          }
        }
        catch (Exception ex)
        {
          // On any failure the custom data is emptied, so no partial restore remains, and the
          // exception is rethrown.
          myCustomData.Clear();
          throw ex;
        }
      }
    }

    /// <summary>
    /// Model Updater
    /// </summary>
    public class OccDocumentUpdater : IDocumentUpdater
    {    
      /// <summary>
      /// Initializes a new instance of the OccDocumentUpdater class.
      /// </summary>
      public OccDocumentUpdater()
      {
      }   

      /// <summary>
      /// Indicates whether a backup file of document to update should be created before update takes place.
      /// </summary>
      /// <param name="theDocument">document to investigate.</param>
      /// <returns>true if and only if a backup of document is needed.</returns>
      public virtual bool IsBackupNeeded(IDocument theDocument)
      {
        // Always false here, so a backup is never requested for this document type.
        bool documentNeedsBackupBeforeUpdate = false;

        return documentNeedsBackupBeforeUpdate;
      }

      /// <summary>
      /// Updates a document.
      /// </summary>
      /// <param name="theDocument">document to update.</param>
      /// <returns>true if and only if document is updated.</returns>
      public virtual unsafe bool Update(IDocument theDocument)
      {
        // Returns true for any OccDocument with a data model, whether or not an update was needed;
        // false for null, other document types or a missing data model.
        OccDocument document = null;
        if (null != theDocument)
        {
          document = theDocument as OccDocument;
          if (null != document && document.Model() != null 
            && Occ.native_isHandleNull(Occ.native_getDataModelFromDoc(document.Model())) == 0)
          {
            // The model content have been updated, model need to be refreshed
            if (Occ.native_getFormatVersionUpdateStatus(Occ.native_getdataModelVersionFromDataModel(Occ.native_getDataModelFromDoc(document.Model()))) == (uint)OccConstants.DataModelFormatState.UpdateNeeded)
            {  
              uint modelUpdateValue = Occ.native_getFormatModelUpdate(Occ.native_getdataModelVersionFromDataModel(Occ.native_getDataModelFromDoc(document.Model())));
              // The document is marked modified only when the native update reports that the model
              // content changed; this raises Modified.
              if ((uint)OccConstants.DataModelModified.True == modelUpdateValue)
              {
                document.SetModified(true);
              }
            }

            return true;
          }
        }

        return false;
      }
    }
  }
}
