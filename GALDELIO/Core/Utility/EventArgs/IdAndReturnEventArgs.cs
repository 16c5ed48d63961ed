/*
 * Event data that carries an id plus a writable integer Return, which any holder of the object can
 * set and read back.
 */
using System;
using System.Runtime.InteropServices;

namespace GALDELIO.Core.Utility.EventArgs
{
	[ComVisible(false)]
	public class IdAndReturnEventArgs : IdEventArgs
	{
		#region **********  fields  *********************************************************************************

		/// <summary>
		/// Stays at its default of 0 until Return is set, because the constructor does not assign
		/// it.
		/// </summary>
		private int myReturn;

		public IdAndReturnEventArgs(int theID) : base(theID)
		{
		}
		#endregion


		#region **********  properties  *****************************************************************************

		public int Return
		{
			get
			{
				return myReturn;
			}
			set
			{
				myReturn = value;
			}
		}
		#endregion
	}
}
