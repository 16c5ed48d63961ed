namespace ValmeVan
{
    /// <summary>
    /// Results of a blob analysis that scores each blob as a fiducial.
    /// </summary>
    public interface IBAFidResults : IBAResults, IFidResults
    {
    }
}
