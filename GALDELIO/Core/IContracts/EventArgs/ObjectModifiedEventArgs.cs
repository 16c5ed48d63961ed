using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace GALDELIO.Core.IContracts.EventArgs
{
    /// <summary>
    /// Tells that document objects were created, modified or deleted and how the views update.
    /// </summary>
    [ComVisible(false)]
    public class ObjectModifiedEventArgs : ObjectCollectionEventArgs
    {
        public enum ViewUpdateType
        {
            Create,
            Delete,
            Modify,
            Redisplay,
            Erase,
            // A change of the phases the objects are processed in.
            Phase,
            // The names under which the 2D base layer's phase operations (029) name the same updates.
            Rename = Modify,
            UPDATE = Redisplay,
            REGENERATE = Phase,
            Layer = Phase,
            // The name under which the operations (025) read the same update.
            Modified = Modify,
            // Updates the 2D base UI layer (029) tells apart: objects moved, copied or transformed, a machining profile changed, a phase switched, only offsets and sizes changed.
            Move = Phase + 1,
            Copy,
            Profile,
            Transformation,
            Switch,
            OffsetSizeOnly,
            // Names under which the geometry operations (029) name a change of the geometry.
            Geometry = Modify,
            UPDATE_OBJECT_T = Modify,
            VUT_MODIFIED = Modify
        }

        public ObjectModifiedEventArgs(ViewType theViewType, IList<int> theObjectIDs)
            : this(theViewType, ViewUpdateType.Modify, theObjectIDs)
        {
        }

        public ObjectModifiedEventArgs(ViewType theViewType, ViewUpdateType theUpdateType, IList<int> theObjectIDs)
            : this(theViewType, theUpdateType, theObjectIDs, null)
        {
        }

        public ObjectModifiedEventArgs(ViewType theViewType, ViewUpdateType theUpdateType, IList<int> theObjectIDs, string theMessage)
            : base(theViewType, theObjectIDs)
        {
            UpdateType = theUpdateType;
            Message = theMessage;
        }

        public ViewType ViewType
        {
            get { return ViewCategory; }
        }

        public ViewUpdateType UpdateType { get; private set; }

        public string Message { get; private set; }

        public ObjectModifiedEventArgs(ViewType theViewType, IEnumerable<int> theObjectIDs)
            : this(theViewType, new List<int>(theObjectIDs))
        {
        }

        public ObjectModifiedEventArgs(ViewType theViewType, ViewUpdateType theUpdateType, IEnumerable<int> theObjectIDs)
            : this(theViewType, theUpdateType, new List<int>(theObjectIDs))
        {
        }
    }
}
