namespace ValmeVan
{
    /// <summary>
    /// The edge blob analysis operation of the image processing manager.
    /// </summary>
    public interface IEdgeBlobOp : IImageOpBase
    {
    }
}
