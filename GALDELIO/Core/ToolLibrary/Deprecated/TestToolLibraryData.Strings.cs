namespace GALDELIO.Core.ToolLibrary.Deprecated
{
    public partial class TestToolLibraryData
    {
        /// <summary>
        /// Hidden string lookup; the obfuscator runtime stand-in decodes nothing.
        /// </summary>
        private static string DecodeString(int theOffset)
        {
            return eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(theOffset);
        }
    }
}
