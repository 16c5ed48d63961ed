// Stands in for the native tool accessors of the document kernel that the OCC layer (022) calls
// through ITool on a tool handle. The stand-in's tools are kept in its document store, so a native
// tool object has no values of its own to give.
internal static unsafe class ITool
{
    internal static DataModel_ITool* GetITool(Handle_DataModel_ITool* theHandle) { return theHandle == null ? null : *(DataModel_ITool**)theHandle; }
    internal static char* GetClassId(DataModel_ITool* theTool) { return null; }
    internal static double GetDiameter(DataModel_ITool* theTool) { return 0.0; }
    internal static int GetOverlap(DataModel_ITool* theTool) { return 0; }
    internal static DataModel_DrivingMode GetToolType(DataModel_ITool* theTool) { return default(DataModel_DrivingMode); }
}
