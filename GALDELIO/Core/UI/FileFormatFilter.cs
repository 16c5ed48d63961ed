/*
 * Keeps translated file-dialog filter strings in a dictionary keyed by integer. The static
 * constructor fills it, and UpdateFileFilters refills it on demand. GetFilter turns an ImportType
 * into its integer key, FilterAllSupported reads key -1, and both use one lookup that returns an
 * empty string for any key without an entry.
 */
using System;
using System.Collections.Generic;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI
{
    public static class FileFormatFilter
    {
        static FileFormatFilter()
        {
            UpdateFileFilters();
        }

        public static void UpdateFileFilters()
        {
            if (myFilters == null)
            {
                // Capacity is the number of ImportType values plus one for key -1; later calls
                // reuse this dictionary and overwrite its entries.
                myFilters = new Dictionary<int, string> (Enum.GetValues(typeof(ImportType)).Length + 1);
            }
            // Each entry is a translated prefix plus a fixed extension list; entries 2 and 3 also
            // embed a display name and end with a trailing '|'.
            myFilters[-1] = TranslationController.format("GALDELIO.Core.UI", "GALDELIO.Core.UI.OperationImport3D", new object[] { "FilterAllSupported" }) + "*.igs;*.brep;*.step;*.stp;*.dxf;*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.tiff";
            myFilters[0] = TranslationController.format("GALDELIO.Core.UI", "GALDELIO.Core.UI.OperationImport3D", new object[] { "OCCFileFilterString" }) + "*.igs;*.brep;*.step;*.stp";
            myFilters[1] =TranslationController.format("GALDELIO.Core.UI", "GALDELIO.Core.UI.OperationImport3D", new object[] { "NonOCCFileFilterString" })+"*.dxf;*.bmp;*.jpg;*.jpeg;*.gif;*.png;*.tiff";
            myFilters[3] = TranslationController.format("GALDELIO.Core.UI", "GALDELIO.Core.UI.OperationImport3D", new object[] { "NonOCCFileFilterName" }) + "All Non-OCC Files|*.dxf;*.bmp;*.jpg;*.jpeg;*.gif;*.png;*.tiff|";
            myFilters[2] = TranslationController.format("GALDELIO.Core.UI", "GALDELIO.Core.UI.OperationImport3D", new object[] { "OCCFileFilterName" }) + "All OCC Files|*.igs;*.brep;*.step;*.stp|";
        }

        public static string GetFilter(ImportType theType)
        {
            return getFileFilter((int)theType);
        }

        public static string FilterAllSupported
        {
            get { return getFileFilter(-1); }
        }

        /// <summary>
        /// A missing key gives an empty string rather than an exception.
        /// </summary>
        private static string getFileFilter(int theImportType)
        {
            string result = string.Empty;
            if (myFilters != null &&  myFilters.ContainsKey(theImportType))
                result = myFilters[theImportType];

            return result;
        }

        private static IDictionary<int, string> myFilters;
    }
}
