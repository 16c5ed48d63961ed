namespace ValmeVan
{
    /// <summary>
    /// The fiducial search operation of the image processing manager.
    /// </summary>
    public interface IFiducialSearch : IImageOpBase
    {
    }
}
