namespace GALDELIO.Core.UI.Print
{
    /// <summary>Texts of the print dialog, read from Resources.resx (a text is its key).</summary>
    internal static class ViewControlResources
    {
        public static string TaskPrint { get { return Resources.ResourceManager.GetString("TaskPrint"); } }
        public static string InvalidPageRange { get { return Resources.ResourceManager.GetString("InvalidPageRange"); } }
        public static string ProductName { get { return Resources.ResourceManager.GetString("ProductName"); } }
    }
}
