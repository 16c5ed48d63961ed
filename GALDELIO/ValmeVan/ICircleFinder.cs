namespace ValmeVan
{
    /// <summary>
    /// The circle finder operation of the image processing manager.
    /// </summary>
    public interface ICircleFinder : IImageAnalysisOp<LPKFCFParams, ICircleFinderResults>
    {
    }
}
