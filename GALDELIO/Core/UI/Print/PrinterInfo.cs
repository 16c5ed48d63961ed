using System.Collections.Generic;
using System.Drawing.Printing;
using GALDELIO.Core.OCC.Common;

namespace GALDELIO.Core.UI.Print
{
    /// <summary>
    /// The printers installed on this machine, as the system's printer settings list them.
    /// </summary>
    internal class PrinterInfo
    {
        public string PrinterName { get; private set; }
        public bool IsDefaultPrinter { get; private set; }

        /// <summary>A printer shared by another machine is named \\server\printer.</summary>
        public bool IsNetworkPrinter { get { return PrinterName.StartsWith(@"\\"); } }

        public static IList<PrinterInfo> GetPrinters()
        {
            string aDefault = new PrinterSettings().PrinterName;
            List<PrinterInfo> aPrinters = new List<PrinterInfo>();
            foreach (string aName in PrinterSettings.InstalledPrinters)
                aPrinters.Add(new PrinterInfo { PrinterName = aName, IsDefaultPrinter = aName == aDefault });
            return aPrinters;
        }

        /// <summary>
        /// The printer's state; the system's printer settings give no location or comment. False
        /// for a printer that is not installed.
        /// </summary>
        public static bool GetDetailedInfo(string thePrinterName, out PrinterStatus theStatus, out string theLocation, out string theComment)
        {
            PrinterSettings aSettings = new PrinterSettings { PrinterName = thePrinterName };
            theStatus = aSettings.IsValid ? PrinterStatus.Ready : PrinterStatus.NotAvailable;
            theLocation = string.Empty;
            theComment = string.Empty;
            return aSettings.IsValid;
        }
    }
}
