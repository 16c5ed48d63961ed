using System;
using System.Runtime.InteropServices;
using GALDELIO.Core.IContracts.EventArgs;

namespace GALDELIO.Core.IContracts
{
    /// <summary>
    /// An operation that deletes document objects.
    /// </summary>
    [ComVisible(false)]
    public interface IObjectsDeleter
    {
        event EventHandler<ObjectDeletedEventArgs> ObjectsDeleted;
    }
}
