/*
 * A window for showing images that adds placement, image size, pixel lookup and operator event
 * registration to the image display and pan-and-zoom contracts. It is created inside a parent
 * window handle, with or without an image display control, and torn down by DeInitDispWindow.
 * Changes of position and size are announced through OnWndChanged with the new rectangle.
 */
using System;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

using EvreBex;

using DeviceError;
using LANSATO;

namespace ValmeVan
{
    public interface IIPDrawWindow : IImgDisplay, IIPPanAndZoom
    {
        /// <summary>
        /// The two overloads differ only in whether an image display control is passed. Both return
        /// an int status.
        /// </summary>
        int InitDispWindow(
            IntPtr hParentWindow,
            IImageDisplayControl pControl,
            int x, int y, int w, int h,
            string strWndName
            );

        int InitDispWindow(
            IntPtr hParentWindow,
            int x, int y, int w, int h,
            string strWndName
            );

        void DeInitDispWindow();

        int MoveDispWindow(int x, int y, int w, int h);

        /// <summary>
        /// Results come back through the ref arguments, not as a return value.
        /// </summary>
        void GetDispWindowPos(ref int nX, ref int nY, ref int nW, ref int nH);

        void GetImgSize(ref int nW, ref int nH);
        void SetImgSize(int nW, int nH);

        /// <summary>
        /// Takes a window position and writes the matching pixel position into the ref arguments.
        /// </summary>
        void GetPixelPosition(int nXWnd, int nYWnd, ref int nXPix, ref int nYPix);

        IImageDisplayControl ImageDisplayControl { get; }

        /// <summary>
        /// Each pair of overloads works either on a given operator or without one.
        /// </summary>
        void RegisterIpOpEvents(IImageOpBase pOp);
        void RegisterIpOpEvents();
        void UnRegisterIpOpEvents(IImageOpBase pOp);
        void UnRegisterIpOpEvents();

        event WndChangedDelegate OnWndChanged;
        void SignalNewResults();

        /// <summary>
        /// Because it is nested, outside code must name this delegate
        /// IIPDrawWindow.WndChangedDelegate.
        /// </summary>
        delegate void WndChangedDelegate(int x, int y, int w, int h);

        bool EnableControlDraw { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        bool OperatorOverlaySuspended { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
    }
}
