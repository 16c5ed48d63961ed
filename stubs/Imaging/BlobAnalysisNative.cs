// Stand-in for the result records of the native blob analyzer. The managed result classes (037)
// hold them in unmanaged memory and read their fields by byte offset, so only the sizes matter.
using System.Runtime.InteropServices;

namespace ValmeVan
{
    [StructLayout(LayoutKind.Sequential, Size = 96)]
    public struct TBAFeatures
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 152)]
    public struct TBAMoments
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 32)]
    public struct TBABlobToBlobDist
    {
    }
}
