namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>The aperture list library: the file it is kept in (in the user profile, copied from the default configuration).</summary>
    internal static class LibModel
    {
        public const string AmbFileName = "ApertureListsLibrary.cbf";
    }
}
