/*
 * Graphics layer over a draw window. It holds calibration data and a ROI, with a start and end
 * pair around ROI changes. It tracks an image region chosen for copying, with an event when that
 * region changes. It draws a crosshair, circles and extra points, and it saves and loads its
 * settings.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

using LANSATO;
using JallaNex;

namespace ValmeVan
{
    public interface IIPGraphics : IIPDisplayProps
    {
        IIPDrawWindow DrawWin { get; set; }

        TCalibData CalibData { get; set; }

        /// <summary>
        /// StartChangeROI and EndChangeROI form a pair, and IsSettingROI reports the state between
        /// them.
        /// </summary>
        int StartChangeROI();
        int EndChangeROI();
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsSettingROI();
        IROI ROIRef { get; set; }

        /// <summary>
        /// MarshalAs U1 passes the bool to native code as a single byte.
        /// </summary>
        bool DrawROI { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

        //
        // Image data copy methods
        //
        int StartCopyImgRegion();
        void AbortCopyImgRegion();
        Rectangle GetImgCopyRegion();

        /// <summary>
        /// Carries the new rectangle whenever the copy region changes.
        /// </summary>
        event DeviceDelegates.ValueChangedDelegate<Rectangle> EvImgCopyRegionChanged;

        //
        // Draw features and parameters
        //
        bool DrawCrosshair { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

        /// <summary>
        /// The circle diameters are available as a whole array or singly through the DrawCircleDiam
        /// indexer.
        /// </summary>
        double[] DrawCircleDiams { get; set; }

        [IndexerName("DrawCircleDiam")]
        double this[int nIndex] { get; set; }

        /// <summary>
        /// One overload gives an explicit position, and the other gives only a diameter.
        /// </summary>
        void AddDrawCircle(double fDiam, double fXpos, double fYpos);
        void AddDrawCircle(double fDiam);
        void ClearDrawCircles();

        void AddAddPoint(IPDblPoint pt);
        void ClearAddPoints();

        Color ROIColor { get; set; }
        Color CircleColor { get; set; }

        void SaveSettings();
        void LoadSettings();

        /// <summary>
        /// The file path used by the settings methods above.
        /// </summary>
        String SettingsFile { get; set; }
    }
}
