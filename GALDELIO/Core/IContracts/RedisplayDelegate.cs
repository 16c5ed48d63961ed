/*
 * Callback signatures taking one object ID, or a list of IDs with an IProgressable to report on,
 * plus one returning a string array.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace GALDELIO.Core.IContracts
{
    /// <summary>
    /// Description of RedisplayDelegate.
    /// </summary>
    [ComVisible(false)]
    public delegate void RedisplayDelegate(int theObjectId);
    [ComVisible(false)]
    public delegate void RedisplayListDelegate(IList<int> theObjectIds, IProgressable theProgress);
    public delegate string[] RequestItemStringsDelegate();
}
