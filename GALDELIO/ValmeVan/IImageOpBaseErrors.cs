namespace ValmeVan
{
    /// <summary>
    /// Result codes of the image operations.
    /// </summary>
    public class IImageOpBaseErrors
    {
        public static int IMGOP_NOERR { get { return 0; } }
        public static int IMGOP_NOT_INITIALIZED { get { return 1; } }
        public static int IMGOP_INVALID_PARAMETER { get { return 2; } }
        public static int IMGOP_ERROR_ACCESS { get { return 3; } }
        public static int IMGOP_UNKNOWN_ERROR { get { return 4; } }
    }
}
