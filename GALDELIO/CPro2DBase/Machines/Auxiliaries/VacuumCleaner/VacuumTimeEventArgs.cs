using System;
using System.Runtime.InteropServices;

namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.VacuumCleaner {
	/// <summary>	Event arguments of the vacuum cleaner </summary>
	[ComVisible(false)]
	public class VacuumTimeEventArgs : EventArgs {
		/// <summary>
		/// Both values are whole seconds; nothing here checks that the current time stays within
		/// the maximum or is non-negative.
		/// </summary>
		private int m_CurrentVacuumTime_s;
		private int m_MaxVacuumTime_s;

		/// <summary>	Elapsed vacuum time in seconds </summary>
		public int CurrentVacuumTime_s {
			get { return m_CurrentVacuumTime_s; }
			set { m_CurrentVacuumTime_s = value; }
		}

		/// <summary>	Maximum vacuum time in seconds </summary>
		public int MaxVacuumTime_s {
			get { return m_MaxVacuumTime_s; }
			set { m_MaxVacuumTime_s = value; }
		}

		/// <summary>	Constructor </summary>
		/// <param name="theCurrentVacuumTime_s">	  Elapsed vacuum time in seconds.</param>
		/// <param name="theMaxVacuumTime_s">	  Maximum vacuum time in seconds.</param>
		public VacuumTimeEventArgs(int theCurrentVacuumTime_s, int theMaxVacuumTime_s) {
			// The values are stored unchanged, so a current time above the maximum or a zero
			// maximum reaches subscribers as given.
			m_CurrentVacuumTime_s = theCurrentVacuumTime_s;
			m_MaxVacuumTime_s = theMaxVacuumTime_s;
		}
	}
}
