using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using GALDELIO.Core.Utility.EventArgs;

namespace GALDELIO.Core.IContracts
{
    /// <summary>
    /// The document (model) the operations and views work on.
    /// </summary>
    [ComVisible(false)]
    public interface IDocument : IDisposable
    {
        #region Public Properties
        string ErrorMessage { get; }
        string FileName { get; set; }
        string DocumentPath { get; }
        string OriginalPath { get; set; }
        string Version { get; set; }
        string Template { get; set; }
        int SaveType { set; }
        ISelectionView ActiveView { get; }
        #endregion

        #region Public Methods
        bool Load();
        bool Save();
        bool Undo();
        bool Redo();
        bool HasUndos();
        bool HasRedos();
        void SetUndoLimit(int theUndoLimit);
        void SetNumPermanentOperations(int theNumber);
        void SetModified(bool theIsModified);
        bool IsModified();
        IList<int> AddedObjects();
        IList<int> RemovedObjects();
        IList<int> ModifiedObjects();
        IList<int> GetObjects(ObjectType theType);
        ObjectType GetObjectType(int theObjectID);
        string GetObjectName(int theObjectID);
        void SetObjectName(int theObjectID, string theName);
        int AddRootObjectType(string theName, bool theIsVisible);
        string GetCustomData(int theCustomDataID);
        void AddCustomData(int theCustomDataID, string theData);
        string GetAttachedFile(int theFileID);
        void SetAttachedFile(int theFileID, string theFileName);
        void SetViewsAvailable(bool theViewsAvailable);
        #endregion

        #region Public Events
        event EventHandler<DocumentEventArgs> OperationDocumentSet;
        #endregion
    }
}
