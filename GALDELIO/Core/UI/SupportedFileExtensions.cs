using System;
using System.IO;

namespace GALDELIO.Core.UI
{
    /// <summary>
    /// The document file extensions the program opens from its command line.
    /// </summary>
    public static class SupportedFileExtensions
    {
        public const string CbfExtension = ".cbf";

        public static bool IsCbfExtension(string theFileName)
        {
            return string.Equals(Path.GetExtension(theFileName), CbfExtension, StringComparison.OrdinalIgnoreCase);
        }
    }
}
