namespace GALDELIO.CPro2DBase.UI
{
    using GALDELIO.CPro2DBase.OCC.Algo;
    using GALDELIO.Core.Utility;

    /// <summary>
    ///   Format description.
    /// </summary>
    public class ExportFormatDescriptor : FormatDescriptor
    {
        /// <summary>
        ///   Text between the filter description and the filter extension.
        /// </summary>
        private const string FilterSeparator = "|";

        private readonly string myFilterKey;
        private readonly string myFilterExt;

        /// <summary>
        ///   File extension.
        /// </summary>
        public string FileExtension;

        public ExportFormatDescriptor(string theName, string theFormat, string theFilterKey, string theExtension, string theFilterExt)
            : base(theFormat, theName)
        {
            myFilterKey = theFilterKey;
            FileExtension = theExtension;
            myFilterExt = theFilterExt;
        }

        /// <summary>
        ///   Gets the file filter.
        /// </summary>
        public string FileFilter
        {
            get
            {
                // The text is the translated description, then the separator, then the extension,
                // joined in that order.
                return TranslationController.tr(myFilterKey, typeof(ExportFormatDescriptor)) + FilterSeparator + myFilterExt;
            }
        }
    }
}
