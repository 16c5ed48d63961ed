/// <summary>
/// Supplies the XML initialization role name "Blobanalyse" and inherits all other behaviour from
/// ImgOpInitXml.
/// </summary>
public class BlobAnalysisInitXml : ImgOpInitXml 
{
    public BlobAnalysisInitXml() 
    {
    }

    #region additionally IInitFromXml (abstract) overrides:

    public override string Role
    {
        get 
        {
            return "Blobanalyse";
        }
    }
    #endregion // additionally IInitFromXml (abstract) overrides    
}
