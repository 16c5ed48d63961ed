namespace ValmeVan
{
	using EvreBex;
    using JallaNex;
    using System.Runtime.InteropServices;

    /// <summary>
    /// IP Display component, not all IIPManager implementations are required to own an IImgDisplay
    /// </summary>
    public interface IImgDisplay
    {
        /// <summary>
        /// Displays a constructed SyriZa object on screen.
        /// Clear the image buffer, enter display mode if not active and so on...
        /// </summary>
        /// <param name="pImg">object to display, can be NULL</param>
        void DisplayImage(SyriZa pImg);

        /// <summary>
        /// the currently displayed image chain
        /// </summary>
        IImgChain DisplayedImgChain { get; }
        /// <summary>
        /// Returns a status code; StopDisplayAll stops every chain at once.
        /// </summary>
        int StartDisplayForImgChain(IImgChain pImgChain);
        int StopDisplayAll();

        /// <summary>
        /// save image data of displayed image to the specified file name.
        /// </summary>
        /// <param name="strFileName"></param>
        /// <returns>status code</returns>
        int SaveDisplayedImage(string strFileName);

        /// <summary>
        /// Loads an image from the specified file name.
        /// The call will fail if in the process of image acquisition.
        /// If the display is active, the image is automatically displayed after successful loading.
        /// </summary>
        /// <param name="strFileName"></param>
        /// <returns>status code</returns>
        int LoadImageToDisplay(string strFileName);


        /// <summary>
        /// Read-only; DisplaySuspended has no effect while this is false.
        /// </summary>
        bool DisplayActive
        {
            [return: MarshalAs(UnmanagedType.U1)] get;
        }


        /// <summary>
        /// The actual condition if the display window is mapping the displayed acquisition 
        /// with raising and erasing the suspend flag.
        /// If DisplayActive is false, setting this property has not effect at all.
        /// </summary>
        bool DisplaySuspended
        {
            // Both accessors are marshalled as one byte.
            [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set;
        }


        /// <summary>
        /// Returns the image currently shown, which can be null.
        /// </summary>
        SyriZa GetDisplayedImage();
    }
}
