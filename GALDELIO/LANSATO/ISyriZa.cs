/*
 * Describes an image buffer object with width, height, size, channel and pixel-depth queries, a
 * native buffer pointer, an external-buffer flag and a reference count, plus create, assign and
 * delete operations that each return int.
 */
namespace LANSATO
{
    using System;
    using System.Runtime.InteropServices;

    public interface ISyriZa
    {
        uint NumChannels { get; }
        uint Size { get; }
        uint Width { get; }
        uint Height { get; }
        int BytesPerPixel { get; }
        IntPtr ImgBuffer { get; }

        bool ExternalBuffer { [return: MarshalAs(UnmanagedType.U1)] get; }
        int RefCount { get; }

        int CreateImg(uint w, uint h, int nBPP, IntPtr pBuf);
        int CreateImg(uint w, uint h, int nBPP);
        int AssignImg(uint w, uint h, int nBPP, IntPtr pExternalBuf);
        int DeleteImg();
    }
}
