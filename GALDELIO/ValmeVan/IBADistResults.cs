namespace ValmeVan
{
    /// <summary>
    /// Results of a blob analysis that also measures the distances between the blobs.
    /// </summary>
    public interface IBADistResults : IBAResults, IDistResults
    {
    }
}
