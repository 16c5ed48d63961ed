/*
 * Carries a collection of objects as event arguments by copying the input into a private list when
 * constructed and handing that same list to handlers.
 */
namespace GALDELIO.Core.Utility.EventArgs
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
  using System.Runtime.InteropServices;

  using GALDELIO.Core.IContracts.EventArgs;

  [ComVisible(false)]
	public class ObjectListEventArgs : GALDELIO.Core.IContracts.EventArgs.EventArgs
	{
		#region Attributes

		private List<object> myList;

		#endregion
    #region Constructors
    public ObjectListEventArgs( IEnumerable<object> theObjects )
    {
      this.myList = new List<object>( theObjects );
    }
    /// <summary>
    /// Non-generic overload that adds each element in enumeration order.
    /// </summary>
    public ObjectListEventArgs( IEnumerable theObjects )
    {
      this.myList = new List<object>();
      foreach ( object o in theObjects )
      {
        myList.Add( o );
      }
    }
    #endregion
    #region Properties

    public IList<Object> Objects
		{
			// Returns the internal list itself, so changes made by one handler are visible to
			// later readers.
			get{ return myList; }
		}
		#endregion
	}
}
