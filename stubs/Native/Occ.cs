// Stands in for the native entry points of the document kernel that the managed OCC layer (022)
// calls as Occ.native_*: model creation and deletion, document comments, transactions, undo and
// redo, format version, messenger, progress and the application instance. They work on the
// NativeModel store of this folder.
namespace GALDELIO.Core.OCC.UnmanagedCommon
{
    using System;
    using System.Runtime.InteropServices;

    public static unsafe class Occ
    {
        private static IntPtr ourMessenger;
        private static IntPtr ourApplication;
        private static IntPtr ourEmptyText;

        public static ModelNative* native_createModelNative()
        {
            return NativeModel.Create();
        }

        public static void native_deleteModelNative(ModelNative* theModel)
        {
            NativeModel.Delete(theModel);
        }

        public static NativeModel native_getModel(ModelNative* theModel)
        {
            return NativeModel.Find(theModel);
        }

        public static int native_isHandleNull(void* theHandle)
        {
            return theHandle == null || *(void**)theHandle == null ? 1 : 0;
        }

        public static Handle_DataModel_Document* native_getModelFromDoc(ModelNative* theModel)
        {
            return theModel == null ? null : (Handle_DataModel_Document*)((byte*)theModel + 8);
        }

        public static Handle_DataModel_IDataModel* native_getDataModelFromDoc(ModelNative* theModel)
        {
            return (Handle_DataModel_IDataModel*)theModel;
        }

        public static DataModel_Document* native_getDocument(Handle_DataModel_Document* theHandle)
        {
            return theHandle == null ? null : *(DataModel_Document**)theHandle;
        }

        public static string native_getComment(Handle_DataModel_Document* theHandle, int theType)
        {
            NativeModel model = NativeModel.FromHandle(theHandle);
            return model == null ? string.Empty : model.GetComment(theType);
        }

        public static void native_setComment(Handle_DataModel_Document* theHandle, int theType, string theValue)
        {
            NativeModel model = NativeModel.FromHandle(theHandle);
            if (model != null) model.SetComment(theType, theValue);
        }

        public static void native_setUndoLimitDocument(DataModel_Document* theDocument, int theLimit)
        {
            NativeModel model = NativeModel.Find(theDocument);
            if (model != null) model.SetUndoLimit(theLimit);
        }

        public static int native_hasAvailableUndosDocument(DataModel_Document* theDocument)
        {
            NativeModel model = NativeModel.Find(theDocument);
            return model == null ? 0 : model.UndoCount;
        }

        public static int native_hasAvailableRedosDocument(DataModel_Document* theDocument)
        {
            NativeModel model = NativeModel.Find(theDocument);
            return model == null ? 0 : model.RedoCount;
        }

        public static void native_openTransactionDocument(DataModel_Document* theDocument)
        {
            NativeModel model = NativeModel.Find(theDocument);
            if (model != null) model.OpenTransaction();
        }

        public static void native_commitTransactionDocument(DataModel_Document* theDocument)
        {
            NativeModel model = NativeModel.Find(theDocument);
            if (model != null) model.CommitTransaction();
        }

        public static void native_abortTransactionDocument(DataModel_Document* theDocument)
        {
            NativeModel model = NativeModel.Find(theDocument);
            if (model != null) model.AbortTransaction();
        }

        public static int native_hasOpenTransactionDocument(DataModel_Document* theDocument)
        {
            NativeModel model = NativeModel.Find(theDocument);
            return model != null && model.HasOpenTransaction ? 1 : 0;
        }

        public static int native_undoDocument(DataModel_Document* theDocument)
        {
            NativeModel model = NativeModel.Find(theDocument);
            return model != null && model.Undo() ? 1 : 0;
        }

        public static int native_redoDocument(DataModel_Document* theDocument)
        {
            NativeModel model = NativeModel.Find(theDocument);
            return model != null && model.Redo() ? 1 : 0;
        }

        /// <summary>Writes the model to a file; 1 on success.</summary>
        public static int native_saveDocument(ModelNative* theModel, string theFileName)
        {
            NativeModel model = NativeModel.Find(theModel);
            if (model == null) return 0;
            model.Save(theFileName);
            return 1;
        }

        /// <summary>Reads the model from a file; the reader status, 0 when it was read.</summary>
        public static PCDM_ReaderStatus native_loadDocument(ModelNative* theModel, string theFileName)
        {
            NativeModel model = NativeModel.Find(theModel);
            try
            {
                model.Load(theFileName);
                return PCDM_ReaderStatus.PCDM_RS_OK;
            }
            catch (Exception)
            {
                return PCDM_ReaderStatus.PCDM_RS_UnknownFileDriver;
            }
        }

        /// <summary>
        /// Transforms the geometry of objects (translate, rotate, scale, mirror, copy, invert) or
        /// measures it (box, centre, inertia axes); 1 when done. The stand-in kernel holds no
        /// geometry, so nothing is done and no measure is given; the model keeps what it was handed.
        /// </summary>
        public static int native_geometryOperation(ModelNative* theModel, string theOperation, int[] theObjectIDs, double[] theValues)
        {
            NativeModel.Find(theModel)?.GeometryOperations.Add(Tuple.Create(theOperation, (int[])theObjectIDs.Clone(), (double[])theValues.Clone()));
            return 0;
        }

        // The format version of a model made here is always the current one.
        public static DataModel_IDataModel* native_getdataModelVersionFromDataModel(Handle_DataModel_IDataModel* theHandle)
        {
            return theHandle == null ? null : *(DataModel_IDataModel**)theHandle;
        }

        public static uint native_getFormatVersionUpdateStatus(DataModel_IDataModel* theVersion)
        {
            return (uint)OccConstants.DataModelFormatState.UpToDate;
        }

        public static uint native_getFormatModelUpdate(DataModel_IDataModel* theVersion)
        {
            return (uint)OccConstants.DataModelModified.False;
        }

        public static Handle_Message_Messenger* native_messageMessengerInstance()
        {
            return (Handle_Message_Messenger*)slot(ref ourMessenger);
        }

        public static Message_Messenger* native_deconvHandleMessengerToMessenger(Handle_Message_Messenger* theHandle)
        {
            return theHandle == null ? null : *(Message_Messenger**)theHandle;
        }

        public static void native_MessegeMessengerSetPrinter(Message_Messenger* theMessenger, Handle_Message_Printer* thePrinter)
        {
        }

        public static Handle_TDocStd_Application* native_OccAppInstance()
        {
            return (Handle_TDocStd_Application*)slot(ref ourApplication);
        }

        public static DataModel_UnmanagedProgressable* native_getUnmanagedProgressable(void* theHandle)
        {
            return theHandle == null ? null : *(DataModel_UnmanagedProgressable**)theHandle;
        }

        public static char* native_getProgressMessage(DataModel_UnmanagedProgressable* theProgressable)
        {
            // The stand-in reports no progress text: an empty native string.
            if (ourEmptyText == IntPtr.Zero)
            {
                ourEmptyText = Marshal.AllocHGlobal(2);
                Marshal.WriteInt16(ourEmptyText, 0, 0);
            }
            return (char*)ourEmptyText;
        }

        /// <summary>A process-wide handle slot that refers to itself, so it reads as a set handle.</summary>
        private static void* slot(ref IntPtr theSlot)
        {
            if (theSlot == IntPtr.Zero)
            {
                theSlot = Marshal.AllocHGlobal(16);
                Marshal.WriteIntPtr(theSlot, 0, theSlot);
                Marshal.WriteInt64(theSlot, 8, 0);
            }
            return (void*)theSlot;
        }
    }

    /// <summary>
    /// Values the document kernel uses for comment slots and format states.
    /// </summary>
    public static class OccConstants
    {
        public enum DocCommentType { Version = 0, OriginalPath = 1, Template = 2 }

        public enum DataModelFormatState { UpToDate = 0, UpdateNeeded = 1, Unknown = 2 }

        public enum DataModelModified { False = 0, True = 1 }
    }
}
