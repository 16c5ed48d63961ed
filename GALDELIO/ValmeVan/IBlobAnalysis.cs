namespace ValmeVan
{
    /// <summary>
    /// The blob analysis operation: finds the bright (or, inverted, dark) regions of an image.
    /// </summary>
    public interface IBlobAnalysis : IImageAnalysisOp<GALDELIOBlobParams, IBAResults>
    {
    }
}
