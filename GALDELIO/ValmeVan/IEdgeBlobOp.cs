namespace ValmeVan
{
    /// <summary>
    /// The edge blob analysis operation: blobs found along edges, with their distances.
    /// </summary>
    public interface IEdgeBlobOp : IImageAnalysisOp<GALDELIOEdgeBlobParams, IBADistResults>
    {
    }
}
