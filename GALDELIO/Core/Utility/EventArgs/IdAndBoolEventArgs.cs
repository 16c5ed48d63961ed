/*
 * Event data that adds a read-only boolean state to an id passed to the IdEventArgs base
 * constructor; GuiEventArgs builds on this class.
 */
using System;
using System.Runtime.InteropServices;

namespace GALDELIO.Core.Utility.EventArgs
{
	[ComVisible(false)]
	public class IdAndBoolEventArgs : IdEventArgs
	{
		#region **********  fields  *********************************************************************************

		private bool myState;

		public IdAndBoolEventArgs(int theID, bool theState) : base(theID)
		{
			myState = theState;
		}
		#endregion


		#region **********  properties  *****************************************************************************

		/// <summary>
		/// Getter only, so handlers cannot change the state given to the constructor.
		/// </summary>
		public bool State
		{
			get
			{
				return myState;
			}
		}
		#endregion
	}
}
