namespace GALDELIO.Core.OCC.Common
{
    /// <summary>
    /// Adds nothing to BaseModel beyond binding it to a document.
    /// </summary>
    public class GroupModel : BaseModel
    {
        public GroupModel(OccDocument theDocument) : base(theDocument)
        {
        }
    }
}
