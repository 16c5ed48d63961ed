using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace GALDELIO.Core.IContracts.EventArgs
{
    /// <summary>
    /// Names document objects and the views (category) they concern.
    /// </summary>
    [ComVisible(false)]
    public class ObjectCollectionEventArgs : EventArgs
    {
        public ObjectCollectionEventArgs(IList<int> theObjectIDs) : this(ViewType.Undefined, theObjectIDs)
        {
        }

        public ObjectCollectionEventArgs(ViewType theViewCategory, IList<int> theObjectIDs)
        {
            ViewCategory = theViewCategory;
            ObjectIDs = theObjectIDs;
        }

        public IList<int> ObjectIDs { get; private set; }

        public ViewType ViewCategory { get; private set; }
    }
}
