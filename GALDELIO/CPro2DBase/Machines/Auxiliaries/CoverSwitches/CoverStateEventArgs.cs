/*
 * Carries a cover state alongside an event; the constructor sets the state, and the property can
 * still overwrite it afterwards.
 */
namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.CoverSwitches
{
	using System;
	using EventArgs = GALDELIO.Core.IContracts.EventArgs.EventArgs;
	using GALDELIO.Core.Client.IContracts.Enumerations.State;
	
	/// <summary>
	/// The base EventArgs resolves to the project's own type through the alias above, not to
	/// System.EventArgs.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class CoverStateEventArgs : EventArgs
	{
		private CoverState m_CurrentCoverState;
		
		public CoverState CurrentCoverState
		{
			get
			{
				return m_CurrentCoverState;
			}
			set
			{
				m_CurrentCoverState = value;
			}
		}
		
		public CoverStateEventArgs(CoverState theState) :
			base()
		{
			m_CurrentCoverState = theState;
		}
	}
}
