using System;
using System.Runtime.InteropServices;
using GALDELIO.Core.IContracts.EventArgs;

namespace GALDELIO.Core.Utility.EventArgs
{
  /// <summary>
  /// Class to pass object by an event
  /// </summary>
  [ComVisible( false )]
  public class ObjectEventArgs: GALDELIO.Core.IContracts.EventArgs.EventArgs
  {

    #region Variables
    /// <summary>
    /// Object to pass
    /// </summary>
    protected object myObject;

    /// <summary>
    /// New Event argument to pass Object
    /// </summary>
    /// <param name="theObject">Object to pass</param>
    public ObjectEventArgs ( object theObject )
    {
      // The reference is stored as given, with no null check, so handlers must allow for a null
      // Object. The field is protected, so derived argument types can read or replace it.
      myObject = theObject;
    }
    /// <summary>
    /// Read Object Property
    /// </summary>
    public object Object { get{ return myObject; } }
    #endregion
  }
} // namespace GALDELIO.Core.Utility.EventArgs
