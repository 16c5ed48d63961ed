namespace GALDELIO.Pritalio.Machines
{
    /// <summary>
    /// Lower-case fragments of tool names by which a tool in the magazine is recognised.
    /// </summary>
    public static class ToolClasses
    {
        public const string BLIND = "blind";
        public const string MILL = "mill";
        public const string ENDMILL = "endmill";
        public const string CONTOURROUTER = "contour";
    }
}
