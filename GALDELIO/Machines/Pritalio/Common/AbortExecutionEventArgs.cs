// This Document Is Under Version Control, $Revision: 17662 $

namespace GALDELIO.Machines.Pritalio.Common {
	using System;
	using GALDELIO.Core.IContracts.EventArgs;
	using GALDELIO.Core.Client.IContracts.Enumerations;
	using GALDELIO.Machines.Pritalio.StateControlling.HardwareInfo;

#if MODEL_AS_CLIENT
	using GALDELIO.Core.Client.Machines;
	using MachineController = GALDELIO.Core.Client.Machines.MachineController;
#else
	using GALDELIO.Core.Client.Machines;
#endif

	public class AbortExecutionEventArgs : GALDELIO.Core.IContracts.EventArgs.EventArgs {
		private Result m_ReturnValue;
		
		private AbortReason m_Reason;

		/// <summary>
		/// Gets or sets the return value.
		/// </summary>
		/// <value>The return value.</value>
		public Result ReturnValue {
			get { return m_ReturnValue; }
			set { m_ReturnValue = value; }
		}

		public AbortReason Reason {
			get { return m_Reason; }
			set { m_Reason = value; }
		}
		
		/// <summary>
		/// Constructor of AbortExecutionEventArgs
		/// </summary>
		public AbortExecutionEventArgs(AbortReason theReason, Result theDefaultReturnValue) : base() {
			m_Reason = theReason;
			m_ReturnValue = theDefaultReturnValue;
		}
	}
}
