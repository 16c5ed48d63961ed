using GALDELIO.Core.OCC.UnmanagedCommon;

namespace GALDELIO.Core.OCC.Common
{
    /// <summary>
    /// The groups of a document's objects.
    /// </summary>
    public class GroupModel : BaseModel
    {
        public GroupModel(OccDocument theDocument) : base(theDocument)
        {
        }

        /// <summary>
        /// Sorts objects by the group that holds them; objects in no group come under InvalidID.
        /// </summary>
        public System.Collections.Generic.IDictionary<int, System.Collections.Generic.IList<int>> GetObjectsGroup(System.Collections.Generic.IList<int> theObjectIDs, bool theIsGrouped)
        {
            var result = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.IList<int>>();
            foreach (int id in theObjectIDs)
            {
                NativeObject nativeObject = checkModelValidity() ? Document.Native.GetObject(id) : null;
                int group = nativeObject != null ? nativeObject.GetLink("Group") : InvalidID;
                if (!result.ContainsKey(group))
                    result[group] = new System.Collections.Generic.List<int>();
                result[group].Add(id);
            }
            return result;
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
