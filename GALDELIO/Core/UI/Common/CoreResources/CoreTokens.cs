namespace GALDELIO.Core.UI.Common.CoreResources
{
    /// <summary>Resource tokens of the kit; a token's value is its name.</summary>
    public class CoreTokens
    {
        public const string TId_3_UiTools = "TId_3_UiTools";
    }
}
