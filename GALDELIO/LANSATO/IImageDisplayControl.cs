/*
 * Declares the contract for an image display control and the two enums that type its SelectionMode
 * and MaskEditingMode properties. Callers drive the display through methods for zooming,
 * scrolling, selection, mask editing and reference point editing. They observe it through events,
 * and most settable properties have a matching Changed event. An IIPBitmapHelper can be attached
 * through BitmapHelper, and overlay regions are passed in as a list.
 */
namespace LANSATO
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    /// <summary>
    /// The numeric values are explicit, so any integer stored or cast from this enum depends on
    /// them. MENone = 0 is also the value of an unset field.
    /// </summary>
    public enum ImageBoxMaskEditingMode
    {
        MEErase = 5,
        MERefPointSelect = 4,
        MERectSelect = 3,
        MEFill = 2,
        MEPen = 1,
        MENone = 0
    }

    /// <summary>
    /// None = 0 is the value an unset field holds. Keep the explicit numbers stable when adding
    /// modes, since any stored or cast integer relies on them.
    /// </summary>
    public enum ImageBoxSelectionMode
    {
        AutoFocusROI = 6,
        ManualMeasurement = 5,
        EditMask = 4,
        CopyImgRegion = 3,
        ZoomRegion = 2,
        ROI = 1,
        None = 0
    }

    public interface IImageDisplayControl
    {
        void DisposeDisplayBmp();
        void UpdateDisplayBmp();
        IIPBitmapHelper BitmapHelper { get; set; }
        void SetRegionsForOverlayControls(IList<GALDELIORegionAndResults> pRegionAndResultsList);
        void ClearAllOverlayControlRegions();
        event EventHandler<PaintEventArgs> EvPaint;
        event EventHandler<MouseEventArgs> EvMouseDownForManualMeasure;
        /// <summary>
        /// Carries a single int argument, unlike the EventHandler events around it;
        /// EvResetHighlightContour carries none.
        /// </summary>
        event Action<int> EvHighlightContour;
        event EventHandler EvResetHighlightContour;
        event EventHandler AllowClickZoomChanged;
        event EventHandler AllowZoomChanged;
        event EventHandler AutoCenterChanged;
        event EventHandler AutoPanChanged;
        event EventHandler DropShadowSizeChanged;
        event EventHandler InterpolationModeChanged;
        event EventHandler InvertMouseChanged;
        event EventHandler LimitSelectionToImageChanged;
        event EventHandler PanEnd;
        event EventHandler PanStart;
        event EventHandler<EventArgs> EvSelected;
        event EventHandler SelectionModeChanged;
        event EventHandler SelectionRegionChanged;
        event EventHandler ShortcutsEnabledChanged;
        event EventHandler SizeToFitChanged;
        event EventHandler ZoomChanged;
        event EventHandler ZoomLevelsChanged;
        Point ImageDisplayOffset { get; }
        /// <summary>
        /// U1 marshals the bool as one byte instead of the four-byte Win32 BOOL default when it
        /// crosses into native code. Every bool property, parameter and return in this interface
        /// carries the same attribute, so new bool members should match.
        /// </summary>
        bool AllowClickZoom { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        bool AllowZoom { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        bool AutoCenter { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        bool AutoPan { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        int DropShadowSize { get; set; }
        InterpolationMode InterpolationMode { get; set; }
        bool IsPanning { [return: MarshalAs(UnmanagedType.U1)] get; }
        bool LimitSelectionToImage { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        System.Drawing.Color SelectionColor { get; set; }
        ImageBoxSelectionMode SelectionMode { get; set; }
        RectangleF SelectionRegion { get; set; }
        ImageBoxMaskEditingMode MaskEditingMode { get; set; }
        int MaskEditPenSize { get; set; }
        void UndoLastMaskEditAction();
        bool SizeToFit { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        int Zoom { get; set; }
        /// <summary>
        /// Read-only double beside the settable int Zoom, so zoom can only be changed through Zoom
        /// or the zoom methods, not here.
        /// </summary>
        double ZoomFactor { get; }
        void ActualSize();
        void BeginUpdate();
        void CenterAt(Point imageLocation);
        void EndUpdate();
        RectangleF FitRectangle(RectangleF rectangle);
        Rectangle GetImageViewPort();
        /// <summary>
        /// The bool parameter is marshaled as one byte, like the bool properties.
        /// </summary>
        Rectangle GetInsideViewPort([MarshalAs(UnmanagedType.U1)] bool includePadding);
        PointF GetOffsetPoint(PointF source);
        RectangleF GetOffsetRectangle(RectangleF source);
        PointF GetScaledPoint(PointF source);
        RectangleF GetScaledRectangle(RectangleF source);
        SizeF GetScaledSize(SizeF source);
        Point PointToImage(Point point);
        void ScrollTo(Point imageLocation, Point relativeDisplayPoint);
        void SelectAll();
        void SelectNone();
        void ZoomIn();
        void ZoomOut();
        void ZoomToFit();
        void ZoomToRegion(RectangleF rectangle);
        /// <summary>
        /// Because this is a HashSet, each point appears at most once and the enumeration order is
        /// not defined.
        /// </summary>
        HashSet<Point> MaskPoints { get; }
        void UpdateMask();
        bool Unmask { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        void StartEditModelReferencePoint(Point ptStart);
        void EndEditModelReferencePoint();
        Point GetModelReferencePoint();
        /// <summary>
        /// Applies U1 to the return value, matching the bool property accessors.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsEditModelReferencePoint();
        PointF GetScaledStartMousePosition();
    }
}
