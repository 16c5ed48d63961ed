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

        /// <summary>
        /// Gets the objects of a group.
        /// </summary>
        public System.Collections.Generic.IList<int> GetObjects(int theGroupID)
        {
            return checkModelValidity() ? Document.Native.GetLinked("Group", theGroupID) : new System.Collections.Generic.List<int>();
        }
    }
}
