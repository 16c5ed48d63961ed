namespace ValmeVan
{
    /// <summary>
    /// The rectangular fiducial search operation of the image processing manager.
    /// </summary>
    public interface IFiducialRectSearch : IImageAnalysisOp<GALDELIOFidRectParams, IBAFidResults>
    {
    }
}
