namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>Names of the DXF and LMD import preferences. A name's value is the name itself.</summary>
    public static class Localizations
    {
        public const string PR_DXF_FONT_NAME_NAME = "PR_DXF_FONT_NAME_NAME";
        public const string PR_LMD_READ_TOOL_FILE = "PR_LMD_READ_TOOL_FILE";
    }
}
