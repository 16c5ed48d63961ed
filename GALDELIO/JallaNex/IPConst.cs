namespace JallaNex
{
    /// <summary>
    /// Names of the image operations' parameter files: the line finder keeps its sets in
    /// LineFinderParams.txt (the camera settings copy that file), one section per set, under
    /// the section base name and the root element given here.
    /// </summary>
    public static class IPConst
    {
        public const string LF_DEF_IPARAM_PATH = "";
        public const string LF_IPARAM_FILENAME = "LineFinderParams.txt";
        public const string LF_SECTION = "LineFinderParams_";
        public const string LF_ROOT = "LineFinderParamsRoot";
    }
}
