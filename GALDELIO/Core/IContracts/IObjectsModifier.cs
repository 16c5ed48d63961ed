using System;
using System.Runtime.InteropServices;
using GALDELIO.Core.IContracts.EventArgs;

namespace GALDELIO.Core.IContracts
{
    /// <summary>
    /// An operation that modifies document objects.
    /// </summary>
    [ComVisible(false)]
    public interface IObjectsModifier
    {
        event EventHandler<ObjectModifiedEventArgs> ObjectsModified;
    }
}
