using System;
using System.Runtime.InteropServices;

namespace JallaNex
{
    /// <summary>
    /// All geometry structs are packed with Pack = 1 and sequential layout, so field order must
    /// match the native side.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1), ComVisible(true)]
    public struct IPIntPoint
    {
        public Int32 nX;
        public Int32 nY;
    }

    /// <summary>
    /// Passed by ref to TransformPixelToWorld and TransformWorldToPixel, so the coordinates are
    /// converted in place.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1), ComVisible(true)]
    public struct IPDblPoint
    {
	    public double fX;
	    public double fY;
    }

    /// <summary>
    /// Center and radius share the same unit, pixels or mm depending on the context that fills the
    /// struct.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1), ComVisible(true)]
    public struct IPCircle
    {
        public IPDblPoint ptCenter;
        public double fRadius;
    }

    /// <summary>
    /// Each channel is a full Int32 even though colour components are smaller, keeping the packed
    /// layout aligned with the native structure.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1), ComVisible(true)]
    public struct IPRGB
    {
        public Int32 red;
        public Int32 green;
        public Int32 blue;
    }


    /// <summary>
    /// Workspace der Bildgröße.
    /// 
    /// Speicherlayout:
    /// ROI: Region of Interest = max. Rect in Bildverarbeitung vor Toptima in Originalauflösung des Bildes
    ///     (also z.B. Kamera: 0,0,512,512,512,512; Influx-Kamera:
    /// 
    /// Workspace (MachVision-Workspace): Fenster auf dem Originalbild 
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1), ComVisible(true)]
    public struct IPSize
    {
        /// <summary>
        /// Offset des Rechtecks eines bestimmten Bereichs
        /// </summary>	
        public Int32 nOffsX;
        /// <summary>
        /// nOffsX and nOffsY are the top-left corner of the region in original image resolution.
        /// </summary>
        public Int32 nOffsY;
        /// <summary>
        /// ROI-Region of Interest-Größe
        /// </summary>
        public Int32 nROIWidth;
        /// <summary>
        /// ROI dimensions, as opposed to nWidth and nHeight, which hold the full image size.
        /// </summary>
        public Int32 nROIHeight;
        /// <summary>
        /// Full image size; SetDefault copies these into nROIWidth and nROIHeight.
        /// </summary>
        public Int32 nWidth;
        public Int32 nHeight;
        /// <summary>
        /// Display window client size; per the ROI documentation the application sets it first,
        /// then pans and zooms via the offset and size fields.
        /// </summary>
        public Int32 nWndClientWidth;
        public Int32 nWndClientHeight;
    }

	/// <summary>
	/// Region of Interest-Settings
	/// 
	/// ROI: Region of Interest = max. Rect in Bildverarbeitung vor Toptima in Originalauflösung des Bildes
	///     (also z.B. Kamera: 0,0,512,512,512,512; Influx-Kamera:
	/// </summary>
    [ComVisible(true)]
    public interface IROI
    {
        /// <summary>
        /// Setzen aller Werte, Editor ist automatisch auf Standardwerte zurückgesetzt
        /// </summary>
        void Set(ref IPSize roi);

        /// <summary>
        /// Leaves nWndClientWidth and nWndClientHeight unchanged; use the eight-argument overload
        /// to set them as well.
        /// </summary>
        void Set(Int32 x, Int32 y, Int32 nWidth, Int32 nHeight, Int32 nROIWidth, Int32 nROIHeight);

        /// <summary>
        /// Sets all eight IPSize fields in one call, so only one ROIChanged notification is needed.
        /// </summary>
        void Set(Int32 x, Int32 y, Int32 nWidth, Int32 nHeight, Int32 nROIWidth, Int32 nROIHeight, Int32 nClientWidth, Int32 nClientHeight);

        /// <summary>
        /// Resetten, also 0-Start und Auflösung ROI=Size :-)
        /// </summary>
        void Reset();

        /// <summary>
        /// Auf Standardwerte setzen (alle IPSize-Eigenschaften auf 0 setzen, nur nROISize-Eigenschaften auf nWidth/nHeight
        /// </summary>
        void SetDefault();


        /// <summary>
        /// Lesen und Setzen der aktuellen ROI-Koordinaten.
        /// 
        /// IN der Bildverarbeitungssoftware kann NUR der Origianlbetrachtungsausschnitt verändert werden.
        /// 
        /// Soll das Bild im Displayfenster verändert werden, so darf eigentlich nur ClientSize geändert werden.
        /// 
        /// Einrichtung/Änderung eines Betrachtungsausschnitts:
        /// Ausgangstellung: ROIChanged, all Values = 0.
        /// 
        /// Anwendung empfängt ROIChanged-Event, ändert roi.ClientWidth, roi.ClientHeight auf proper-Aktuelle Display-Größ-
        /// -> ROIChanged-Event
        /// 
        /// Anwendung empfängt ROIChanged-Event, ändert roi.Offs* und roi.*Size, so wie Image gepanned und gezoomt werden soll
        /// -> Image wird entsprechend im Ausschnitt aufgelöst
        /// </summary>
        IPSize ROI
        {
            // IPSize is a struct, so the getter returns a copy; changing its fields has no effect
            // until the whole struct is assigned back.
            get;
            // Assigning a new value is the intended way to pan or zoom and is expected to raise
            // ROIChanged.
            set;
        }

        /// <summary>
        /// Existiert eine Recht-Version, die das ganze ausgefüllte Rect [IPSize] zurückgibt
        /// </summary>
        void Get(ref IPSize roi);


        #region Delegate
        /// <summary>
        /// Handlers receive the structure by ref to avoid copying it.
        /// </summary>
        public delegate void ROIChangedDelegate(ref IPSize tData);
        /// <summary>
        /// Event, das geworfen wird, wenn sich irgendwie am ROI-Status was ändert, damit alle Anwendungen resyncen können.
        ///
        /// </summary>
        event ROIChangedDelegate ROIChanged;
        #endregion
    }
}
