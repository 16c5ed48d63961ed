/*
 * Declares the Win32 attribute query used by the name methods, along with its failure value and
 * the directory flag it is tested against.
 */
using System.Runtime.InteropServices;

namespace GALDELIO.Core.IOUtility
{
    internal static class NativeMethods
    {
        internal const uint INVALID_FILE_ATTRIBUTES = 0xFFFFFFFF;
        internal const uint FILE_ATTRIBUTE_DIRECTORY = 0x10;

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern unsafe uint GetFileAttributesW(char* fileName);
    }
}
