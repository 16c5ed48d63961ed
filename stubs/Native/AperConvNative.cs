// Stands in for the native aperture converter's XML read/write tool (AperConv_XmlReadWriteTool and
// its base) that 031's XmlReadWriteToolWrapper owns. Opaque: the wrapper only holds the pointer and
// releases it; the stand-in frees nothing.
#pragma warning disable 0169
public struct XmlReadWriteToolBase { private int _; }
public struct AperConv_XmlReadWriteTool { private int _; }

internal unsafe partial class Module1
{
    internal static void Destroy(AperConv_XmlReadWriteTool* p0) { }
    internal static void DestroyBase(XmlReadWriteToolBase* p0) { }
    internal static void delete(AperConv_XmlReadWriteTool* p0) { }
}
