using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace GALDELIO.Core.IContracts.EventArgs
{
    /// <summary>
    /// Tells which document objects were deleted and of which types they were (null: not known).
    /// </summary>
    [ComVisible(false)]
    public class ObjectDeletedEventArgs : EventArgs
    {
        public ObjectDeletedEventArgs(IEnumerable<ObjectType> theTypes, IEnumerable<int> theObjectIDs)
        {
            Types = theTypes == null ? null : theTypes.ToList();
            ObjectIDs = theObjectIDs == null ? null : theObjectIDs.ToList();
        }

        public IList<ObjectType> Types { get; private set; }

        public IList<int> ObjectIDs { get; private set; }
    }
}
