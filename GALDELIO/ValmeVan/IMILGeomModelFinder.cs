namespace ValmeVan
{
    /// <summary>
    /// The geometric model finder operation of the image processing manager.
    /// </summary>
    public interface IMILGeomModelFinder : IImageOpBase
    {
    }
}
