/*
 * Event data that adds a read-only double value to the id and state passed up to
 * IdAndBoolEventArgs, with all three given at construction.
 */
using System;
using System.Runtime.InteropServices;

namespace GALDELIO.Core.Utility.EventArgs
{
	[ComVisible(false)]
	public class GuiEventArgs : IdAndBoolEventArgs
	{
		#region **********  fields  *********************************************************************************

		private double myValue;

		/// <summary>
		/// The value is set only here, because Value has no setter.
		/// </summary>
		public GuiEventArgs(int theID, bool theState, double theValue) : base(theID, theState)
		{
			myValue = theValue;
		}
		#endregion


		#region **********  properties  *****************************************************************************

		public double Value
		{
			get
			{
				return myValue;
			}
		}
		#endregion
	}
}
