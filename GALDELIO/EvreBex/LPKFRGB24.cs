using System.Runtime.InteropServices;

namespace EvreBex
{
    /// <summary>
    /// One pixel of a 24-bit colour image, three bytes in buffer order.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct LPKFRGB24
    {
        public byte blue;
        public byte green;
        public byte red;
    }
}
