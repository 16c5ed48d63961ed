// Stands in for the native kernel functions of Module1 that hand back values the callers compare
// or count; written by hand where the plainest value needs a type the callers' context shows.
internal unsafe partial class Module1
{
    // ID of the object a circle path belongs to: the stand-in draws no circle paths, so none.
    internal static int CirclePathId(AISObject_CirclePath* circlePath) { return 0; }

    // A handle is one pointer slot; it is null when the slot is empty.
    internal static uint IsNull(Handle_Standard_Transient* handle) { return handle == null || *(void**)handle == null ? 1u : 0u; }
    internal static uint IsTransientNull(Handle_Standard_Transient* handle) { return IsNull(handle); }
}
