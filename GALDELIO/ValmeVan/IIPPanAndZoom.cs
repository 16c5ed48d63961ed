namespace ValmeVan
{
    using System.Drawing;
    using System.Runtime.InteropServices;
    using JallaNex;
    /// <summary>
    /// Pan and zoom helper for generation of GUI wrappers
    /// </summary>
    public interface IIPPanAndZoom
    {
        /// <summary>
        /// MAX_VIEWMODE counts the modes and is not a mode itself.
        /// </summary>
        public enum EViewMode
        {
            FIT_TO_WND = 0,
            PAN_AND_ZOOM,
            MAX_VIEWMODE
        }

        void CenterImageInDisplay();

        #region properties
        /// <summary>
        /// text offset for overlay graphics,
        /// used internally by image processing operators, no hint for API users
        /// </summary>
        int TextOffset { get; set; }

        /// <summary>
        /// display view mode: pan and zoom or fit to window
        /// </summary>
        EViewMode ViewMode { get; set; }

        /// <summary>
        /// image zoom factor
        /// gettable in PAN_AND_ZOOM mode only
        /// </summary>
        double ImgZoom { get; set; }

        /// <summary>
        /// Read-only; depends on ViewMode being PAN_AND_ZOOM.
        /// </summary>
        bool IsPanningEnabled { [return: MarshalAs(UnmanagedType.U1)] get; }

        Point displayposoffs { get; } /* internal */
        #endregion

		#region External display helper
        /// <summary>
        /// Draws the ROI of the given size into the caller's Graphics.
        /// </summary>
        void drawROI(Graphics pGraphics, IPSize roi);
		#endregion
    }
}
