namespace ValmeVan
{
    /// <summary>
    /// The corner finder operation of the image processing manager.
    /// </summary>
    public interface ICornerFinder : IImageOpBase
    {
    }
}
