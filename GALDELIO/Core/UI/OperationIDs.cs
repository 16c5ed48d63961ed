namespace GALDELIO.Core.UI
{
    /// <summary>
    /// Ids of the operations whose availability the user-level settings switch, under the names
    /// that page reads them by: the ids of OperationID. The print setup, validation and event log
    /// filtering operations are not held by this program's operation stack; they keep ids of their
    /// own after OperationID's.
    /// </summary>
    public static class OperationIDs
    {
        public const int OPERATION_IMPORT = (int)OperationID.Import;
        public const int OPERATION_EXPORT = (int)OperationID.Export;
        public const int OPERATION_DELETE = (int)OperationID.Delete;
        public const int OPERATION_TOOLLIBEDITOR = (int)OperationID.ToolLibrary;
        public const int OPERATION_LAUNCHPROFILER = (int)OperationID.ProfilerView;
        public const int OPERATION_UNDO = (int)OperationID.Undo;
        public const int OPERATION_REDO = (int)OperationID.Redo;
        public const int OPERATION_PRINT = (int)OperationID.Print;
        public const int OPERATION_PRINT_PREVIEW = (int)OperationID.PrintPreview;
        public const int OPERATION_PRINT_SETUP = (int)OperationID.HIDELOWTHRESHHOLD + 1;
        public const int OPERATION_PROCESS_VALIDATION = OPERATION_PRINT_SETUP + 1;
        public const int OPERATION_RESTORE_VALIDATION = OPERATION_PRINT_SETUP + 2;
        public const int OPERATION_CLEAR_VALIDATION = OPERATION_PRINT_SETUP + 3;
        public const int OPERATION_EVENTLOGFILTERINGNORMAL = OPERATION_PRINT_SETUP + 4;
        public const int OPERATION_EVENTLOGFILTERINGHIGH = OPERATION_PRINT_SETUP + 5;
    }
}
