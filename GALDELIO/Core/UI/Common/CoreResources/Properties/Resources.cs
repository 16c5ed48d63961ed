namespace GALDELIO.Core.UI.Common.CoreResources.Properties
{
    /// <summary>
    /// The kit's resource texts.
    /// </summary>
    internal class Resources
    {
    }
}
