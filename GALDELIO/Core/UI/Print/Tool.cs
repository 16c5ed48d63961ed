using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using GALDELIO.Core.IContracts;

namespace GALDELIO.Core.UI.Print
{
    /// <summary>
    /// Page geometry for printing: millimetres of the document in the printer's hundredths of an
    /// inch, the printable area of a page as it lies on the paper, and the default calibration
    /// rectangle.
    /// </summary>
    internal static class Tool
    {
        private const double MillimetresPerPrinterUnit = 0.254;

        /// <summary>
        /// Room left around the calibration rectangle for its label, in millimetres.
        /// </summary>
        private const double CalibrationBorder = 20.0;

        public static double DocToPrinterUnits(double theMillimetres)
        {
            return theMillimetres / MillimetresPerPrinterUnit;
        }

        /// <summary>
        /// The printable area, turned with the page when it prints in landscape.
        /// </summary>
        public static RectangleF PrintableArea(PageSettings thePage)
        {
            RectangleF anArea = thePage.PrintableArea;
            return thePage.Landscape ? new RectangleF(anArea.Y, anArea.X, anArea.Height, anArea.Width) : anArea;
        }

        /// <summary>
        /// The calibration rectangle, in whole millimetres: the printable area less the border on
        /// each side.
        /// </summary>
        public static SizeF InitCalibrationRect(PageSettings thePage)
        {
            RectangleF anArea = PrintableArea(thePage);
            double aWidth = Math.Floor(anArea.Width * MillimetresPerPrinterUnit - 2 * CalibrationBorder);
            double aHeight = Math.Floor(anArea.Height * MillimetresPerPrinterUnit - 2 * CalibrationBorder);
            return new SizeF((float)Math.Max(aWidth, 0.0), (float)Math.Max(aHeight, 0.0));
        }

        /// <summary>
        /// The areas that can be printed, each with its text key.
        /// </summary>
        public static string ToName(Enum theValue)
        {
            return theValue.ToString();
        }

        public static Dictionary<PrintArea, string> GetAreas()
        {
            Dictionary<PrintArea, string> anAreas = new Dictionary<PrintArea, string>();
            foreach (PrintArea anArea in Enum.GetValues(typeof(PrintArea)))
                if (anArea != PrintArea.Undefined)
                    anAreas[anArea] = anArea.ToString();
            return anAreas;
        }

        /// <summary>
        /// The views that can be printed (the 2D and the 3D view), each with its text key.
        /// </summary>
        public static Dictionary<ViewType, string> GetViews()
        {
            return new Dictionary<ViewType, string> { { ViewType.View2D, ViewType.View2D.ToString() }, { ViewType.View3D, ViewType.View3D.ToString() } };
        }
    }
}
