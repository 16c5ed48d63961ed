namespace GALDELIO.Core.UI.Common.CoreResources
{
    /// <summary>Fixed texts of the kit.</summary>
    public static class CProStringConstants
    {
        public const string PLUS = "+";
    }
}
