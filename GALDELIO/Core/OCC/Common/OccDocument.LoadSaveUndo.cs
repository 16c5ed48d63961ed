namespace GALDELIO.Core.OCC.Common
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Linq;
  using GALDELIO.Core.IContracts;
  using GALDELIO.Core.OCC.UnmanagedCommon;
  using GALDELIO.Core.Utility;
  using GALDELIO.Core.Utility.EventArgs;

  /// <summary>
  /// The rest of the document: creation over a native model, objects, files and the zip container
  /// that holds the model, the custom data and the special elements.
  /// </summary>
  public partial class OccDocument
  {
    /// <summary>
    /// Name of the native model inside the document's zip container.
    /// </summary>
    private const string ModelEntryName = "Model.std";

    /// <summary>
    /// Name of the special elements list inside the document's zip container.
    /// </summary>
    private const string SpecialElementsEntryName = "SpecialElements.txt";

    private int mySaveType;
    private int myNumPermanentOperations;
    private bool myViewsAvailable;
    private ISelectionView myActiveView;

    /// <summary>
    /// Initializes a new instance of the OccDocument class with an empty native model.
    /// </summary>
    public unsafe OccDocument()
    {
      myFileName = string.Empty;
      myLastErrorMessage = string.Empty;
      myCustomData = new Dictionary<int, string>();
      mySpecialElements = new SortedList<int, string>();
      myListAdded = new List<int>();
      myListRemoved = new List<int>();
      myListModified = new List<int>();
      myProgressable = new ProgressableCallback();
      myMessageDriver = new MessageDriverCallback();
      myModelWrapper = Occ.native_createModelNative();
    }

    ~OccDocument()
    {
      Dispose(false);
    }

    /// <summary>
    /// Occurs when an operation sets this document.
    /// </summary>
    public event EventHandler<DocumentEventArgs> OperationDocumentSet;

    /// <summary>
    /// Gets the folder of the document file.
    /// </summary>
    public virtual string DocumentPath
    {
      get { return string.IsNullOrEmpty(myFileName) ? string.Empty : Path.GetDirectoryName(Path.GetFullPath(myFileName)); }
    }

    /// <summary>
    /// Sets the kind of save the next Save call does.
    /// </summary>
    public virtual int SaveType
    {
      set { mySaveType = value; }
    }

    /// <summary>
    /// Gets the view the document is shown in.
    /// </summary>
    public virtual ISelectionView ActiveView
    {
      get { return myActiveView; }
    }

    /// <summary>
    /// The native model's store.
    /// </summary>
    internal unsafe NativeModel Native
    {
      get { return Occ.native_getModel(Model()); }
    }

    /// <summary>
    /// Loads the document from FileName: the model, the custom data and the special elements.
    /// </summary>
    /// <returns>true if and only if the file was read.</returns>
    public virtual unsafe bool Load()
    {
      myLastErrorMessage = string.Empty;
      if (string.IsNullOrEmpty(myFileName) || !File.Exists(myFileName))
      {
        myLastErrorMessage = TranslationController.tr("MSG_FILE_NOT_FOUND", this);
        return false;
      }

      var container = new GALDELIO.Core.Utility.ZipContainer.ZipContainer();
      string folder;
      if (!container.ContainerOpen(myFileName) || !container.ContainerGetTempDirectory(myFileName, out folder))
      {
        myLastErrorMessage = TranslationController.tr("MSG_INVALID_FILE_FORMAT", this);
        return false;
      }

      try
      {
        string modelPath = Path.Combine(folder, ModelEntryName);
        if (!File.Exists(modelPath) || Occ.native_loadDocument(Model(), modelPath) != PCDM_ReaderStatus.PCDM_RS_OK)
        {
          myLastErrorMessage = TranslationController.tr("MSG_INVALID_FILE_FORMAT", this);
          return false;
        }

        mySpecialElements.Clear();
        string elementsPath = Path.Combine(folder, SpecialElementsEntryName);
        if (File.Exists(elementsPath))
        {
          foreach (string line in File.ReadAllLines(elementsPath))
          {
            int tab = line.IndexOf('\t');
            int id;
            if (tab > 0 && int.TryParse(line.Substring(0, tab), out id))
            {
              mySpecialElements[id] = line.Substring(tab + 1);
            }
          }
        }
      }
      finally
      {
        container.ContainerClose(myFileName, false);
      }

      restoreCustomData(myFileName);
      myListAdded.Clear();
      myListRemoved.Clear();
      myListModified.Clear();
      SetModified(false);
      return true;
    }

    /// <summary>
    /// Saves the document to FileName as a zip container of the model, the custom data files and
    /// the special elements.
    /// </summary>
    /// <returns>true if and only if the file was written.</returns>
    public virtual unsafe bool Save()
    {
      myLastErrorMessage = string.Empty;
      if (string.IsNullOrEmpty(myFileName))
      {
        myLastErrorMessage = TranslationController.tr("MSG_INVALID_FILE_NAME", this);
        return false;
      }

      string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
      Directory.CreateDirectory(folder);
      try
      {
        string modelPath = Path.Combine(folder, ModelEntryName);
        if (Occ.native_saveDocument(Model(), modelPath) == 0)
        {
          myLastErrorMessage = TranslationController.tr("MSG_INVALID_INTERNAL_DATA_MODEL", this);
          return false;
        }

        string elementsPath = Path.Combine(folder, SpecialElementsEntryName);
        var lines = new List<string>();
        foreach (KeyValuePair<int, string> element in mySpecialElements)
        {
          lines.Add(element.Key + "\t" + element.Value);
        }
        File.WriteAllLines(elementsPath, lines.ToArray());

        // A new file replaces the old container, so nothing of an earlier save stays in it.
        if (File.Exists(myFileName))
        {
          File.Delete(myFileName);
        }

        var container = new GALDELIO.Core.Utility.ZipContainer.ZipContainer();
        if (!container.ContainerOpen(myFileName))
        {
          return false;
        }
        bool result = container.ContainerAddFile(myFileName, modelPath, null)
          && container.ContainerAddFile(myFileName, elementsPath, null);
        foreach (KeyValuePair<int, string> data in myCustomData)
        {
          if (result && !string.IsNullOrEmpty(data.Value) && File.Exists(data.Value))
          {
            string entryPath = Path.Combine(folder, OccCustomFileDescriptions.getCustomDataFileName(data.Key, data.Value));
            File.Copy(data.Value, entryPath, true);
            result = container.ContainerAddFile(myFileName, entryPath, null);
          }
        }
        result = container.ContainerClose(myFileName, result) && result;
        if (result)
        {
          SetModified(false);
        }
        return result;
      }
      finally
      {
        Directory.Delete(folder, true);
      }
    }

    /// <summary>
    /// Commit transaction - the container actions since OpenTransaction become one undo step.
    /// </summary>
    public unsafe void CommitTransaction()
    {
      if (Model() != null && Occ.native_isHandleNull(Occ.native_getModelFromDoc(Model())) == 0)
      {
        Occ.native_commitTransactionDocument(Occ.native_getDocument(Occ.native_getModelFromDoc(Model())));
      }
    }

    /// <summary>
    /// Undo the last committed transaction.
    /// </summary>
    /// <returns>true if and only if a step was undone.</returns>
    public virtual unsafe bool Undo()
    {
      NativeModelData before = Native == null ? null : Native.Data;
      bool result = HasUndos() && Occ.native_undoDocument(Occ.native_getDocument(Occ.native_getModelFromDoc(Model()))) == 1;
      if (result)
      {
        recordChanges(before);
        SetModified(true);
      }
      return result;
    }

    /// <summary>
    /// Redo the last undone transaction.
    /// </summary>
    /// <returns>true if and only if a step was redone.</returns>
    public virtual unsafe bool Redo()
    {
      NativeModelData before = Native == null ? null : Native.Data;
      bool result = HasRedos() && Occ.native_redoDocument(Occ.native_getDocument(Occ.native_getModelFromDoc(Model()))) == 1;
      if (result)
      {
        recordChanges(before);
        SetModified(true);
      }
      return result;
    }

    /// <summary>
    /// The lists of added, removed and modified objects tell what an undo or redo changed: the
    /// objects it brought back, took away or gave other values.
    /// </summary>
    private void recordChanges(NativeModelData theBefore)
    {
      myListAdded.Clear();
      myListRemoved.Clear();
      myListModified.Clear();
      SortedDictionary<int, NativeObject> after = Native.Data.Objects;
      foreach (KeyValuePair<int, NativeObject> entry in after)
      {
        NativeObject old;
        if (!theBefore.Objects.TryGetValue(entry.Key, out old))
        {
          myListAdded.Add(entry.Key);
        }
        else if (old.Name != entry.Value.Name || old.IsVisible != entry.Value.IsVisible || !sameEntries(old.Links, entry.Value.Links) || !sameEntries(old.Values, entry.Value.Values))
        {
          myListModified.Add(entry.Key);
        }
      }
      foreach (int id in theBefore.Objects.Keys)
      {
        if (!after.ContainsKey(id))
        {
          myListRemoved.Add(id);
        }
      }
    }

    private static bool sameEntries<T>(Dictionary<string, T> theOne, Dictionary<string, T> theOther)
    {
      T value;
      foreach (KeyValuePair<string, T> entry in theOne)
      {
        if (!theOther.TryGetValue(entry.Key, out value) || !Equals(value, entry.Value))
        {
          return false;
        }
      }
      return theOne.Count == theOther.Count;
    }

    /// <summary>
    /// Sets the number of operations that stay on the undo stack.
    /// </summary>
    /// <param name="theNumber">number of operations.</param>
    public virtual void SetNumPermanentOperations(int theNumber)
    {
      myNumPermanentOperations = theNumber;
      SetUndoLimit(theNumber);
    }

    /// <summary>
    /// Gets the IDs of the objects of a type.
    /// </summary>
    /// <param name="theType">object type.</param>
    /// <returns>list of object ids.</returns>
    public virtual IList<int> GetObjects(ObjectType theType)
    {
      NativeModel model = Native;
      return model == null ? new List<int>() : model.GetObjects((int)theType);
    }

    /// <summary>
    /// Gets the type of an object; Undefined for an unknown ID.
    /// </summary>
    public virtual ObjectType GetObjectType(int theObjectID)
    {
      NativeObject nativeObject = Native == null ? null : Native.GetObject(theObjectID);
      return nativeObject == null ? ObjectType.Undefined : (ObjectType)nativeObject.Type;
    }

    /// <summary>
    /// Gets the name of an object; empty for an unknown ID.
    /// </summary>
    public virtual string GetObjectName(int theObjectID)
    {
      NativeObject nativeObject = Native == null ? null : Native.GetObject(theObjectID);
      return nativeObject == null ? string.Empty : nativeObject.Name;
    }

    /// <summary>
    /// Renames an object.
    /// </summary>
    public virtual void SetObjectName(int theObjectID, string theName)
    {
      NativeObject nativeObject = Native == null ? null : Native.GetObject(theObjectID);
      if (nativeObject != null)
      {
        nativeObject.Name = theName ?? string.Empty;
        ObjectModified(theObjectID);
      }
    }

    /// <summary>
    /// Adds a root object of its own type under a name: a root entry of the data view, the place of
    /// its kind of objects. A loaded document's root of that name is taken again.
    /// </summary>
    /// <returns>the ID of the root object.</returns>
    public virtual int AddRootObjectType(string theName, bool theIsVisible)
    {
      int id = GetObjects(ObjectType.DataView).FirstOrDefault(theRoot => GetObjectName(theRoot) == theName);
      if (id <= 0)
      {
        id = CreateObject(ObjectType.DataView, theName);
      }
      if (id > 0)
      {
        Native.GetObject(id).IsVisible = theIsVisible;
      }
      return id;
    }

    /// <summary>
    /// Sets a custom data file under its ID; a null or empty file name removes it. A negative ID
    /// names no custom data (files of the container that are not custom data) and is ignored.
    /// </summary>
    public virtual void AddCustomData(int theCustomDataID, string theData)
    {
      if (theCustomDataID < 0)
      {
        return;
      }
      if (string.IsNullOrEmpty(theData))
      {
        myCustomData.Remove(theCustomDataID);
      }
      else
      {
        myCustomData[theCustomDataID] = theData;
      }
      SetModified(true);
    }

    /// <summary>
    /// Gets an attached file, kept among the document's special elements.
    /// </summary>
    public virtual string GetAttachedFile(int theFileID)
    {
      string fileName;
      return mySpecialElements.TryGetValue(theFileID, out fileName) ? fileName : null;
    }

    /// <summary>
    /// Sets an attached file among the document's special elements; null removes it.
    /// </summary>
    public virtual void SetAttachedFile(int theFileID, string theFileName)
    {
      if (theFileName == null)
      {
        mySpecialElements.Remove(theFileID);
      }
      else
      {
        mySpecialElements[theFileID] = theFileName;
      }
      SetModified(true);
    }

    /// <summary>
    /// Sets whether views show this document.
    /// </summary>
    public virtual void SetViewsAvailable(bool theViewsAvailable)
    {
      myViewsAvailable = theViewsAvailable;
    }

    /// <summary>
    /// Deletes objects and the links other objects hold to them.
    /// </summary>
    /// <param name="theObjectIDs">objects to delete.</param>
    /// <param name="theDeleted">receives the IDs that were deleted.</param>
    /// <param name="theNotDeleted">the IDs that were not found.</param>
    /// <returns>true if and only if every object was deleted.</returns>
    public virtual bool DeleteObjects(IEnumerable<int> theObjectIDs, IList<int> theDeleted, out IList<int> theNotDeleted)
    {
      theNotDeleted = new List<int>();
      NativeModel model = Native;
      foreach (int id in theObjectIDs)
      {
        if (model != null && model.RemoveObject(id))
        {
          theDeleted.Add(id);
          myListRemoved.Add(id);
        }
        else
        {
          theNotDeleted.Add(id);
        }
      }
      if (theDeleted.Count > 0)
      {
        SetModified(true);
      }
      return theNotDeleted.Count == 0;
    }

    /// <summary>
    /// Creates an object of a type in the native model and records it as added.
    /// </summary>
    /// <returns>the new ID, or BaseModel.InvalidID without a model.</returns>
    internal int CreateObject(ObjectType theType, string theName)
    {
      NativeModel model = Native;
      if (model == null)
      {
        return BaseModel.InvalidID;
      }
      int id = model.AddObject((int)theType, theName);
      myListAdded.Add(id);
      SetModified(true);
      return id;
    }

    /// <summary>
    /// Records an object as modified.
    /// </summary>
    internal void ObjectModified(int theObjectID)
    {
      if (!myListModified.Contains(theObjectID))
      {
        myListModified.Add(theObjectID);
      }
      SetModified(true);
    }

    /// <summary>
    /// Names of the committed transactions, oldest first: those up to the undo count can be
    /// undone, the rest redone.
    /// </summary>
    private readonly List<string> myTransactionNames = new List<string>();

    private unsafe int undoCount()
    {
      return Model() == null ? 0 : Occ.native_hasAvailableUndosDocument(Occ.native_getDocument(Occ.native_getModelFromDoc(Model())));
    }

    /// <summary>
    /// Commits the open transaction as one undo step under the given name.
    /// </summary>
    /// <returns>true if and only if a transaction was open.</returns>
    public bool CommitTransaction(string theName)
    {
      if (!HasOpenTransaction())
      {
        return false;
      }
      int undos = undoCount();
      if (undos < myTransactionNames.Count)
      {
        myTransactionNames.RemoveRange(undos, myTransactionNames.Count - undos);
      }
      CommitTransaction();
      myTransactionNames.Add(theName);
      while (myTransactionNames.Count > undoCount())
      {
        myTransactionNames.RemoveAt(0);
      }
      return true;
    }

    /// <summary>
    /// The name of the transaction an undo would take back; empty when there is none.
    /// </summary>
    public string GetLastTransactionName()
    {
      int undos = undoCount();
      return undos > 0 && undos <= myTransactionNames.Count ? myTransactionNames[undos - 1] : string.Empty;
    }

    /// <summary>
    /// The name of the transaction a redo would do again; empty when there is none.
    /// </summary>
    public string GetNextTransactionName()
    {
      int undos = undoCount();
      return HasRedos() && undos < myTransactionNames.Count ? myTransactionNames[undos] : string.Empty;
    }

    private static readonly System.Collections.Generic.Dictionary<string, string> ourNativeMessages = new System.Collections.Generic.Dictionary<string, string>();

    /// <summary>
    /// Sets the translated text of a message of the native kernel (by its id), for the current language.
    /// </summary>
    public static void UpdateNativeMessages(string theMessageId, string theText)
    {
      lock (ourNativeMessages)
      {
        ourNativeMessages[theMessageId] = theText;
      }
    }

    /// <summary>
    /// Gets the object of a type by its name; InvalidID when there is none. A parent other than
    /// InvalidID finds none: the objects the document holds have no parent.
    /// </summary>
    public int GetObject(ObjectType theType, int theParentID, string theName)
    {
      if (theParentID == BaseModel.InvalidID)
        foreach (int anID in GetObjects(theType))
          if (GetObjectName(anID) == theName)
            return anID;
      return BaseModel.InvalidID;
    }

    /// <summary>
    /// Whether the document holds its native model and data model, as the models check before they work on it.
    /// </summary>
    public unsafe bool IsValid
    {
      get { return Model() != null && Occ.native_isHandleNull(Occ.native_getDataModelFromDoc(Model())) != 1; }
    }
  }
}
