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
        private const string FilterSeparator = "";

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
