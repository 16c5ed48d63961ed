namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>Standard widths of the kit's image selector.</summary>
    public enum CProImageWidth
    {
        Large
    }
}
