using System;
using System.Runtime.InteropServices;
using GALDELIO.Core.IContracts.EventArgs;

namespace GALDELIO.Core.IContracts
{
    /// <summary>
    /// An operation that creates document objects.
    /// </summary>
    [ComVisible(false)]
    public interface IObjectsCreator
    {
        event EventHandler<ObjectCollectionEventArgs> NewObjectsCreated;
    }
}
