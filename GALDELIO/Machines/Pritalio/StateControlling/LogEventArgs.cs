// This Document Is Under Version Control, $Revision: 17662 $

namespace GALDELIO.Machines.Pritalio.StateControlling {
	using System;

#if MODEL_AS_CLIENT
	using GALDELIO.Core.Client.Machines;
#else
	using GALDELIO.Core.Client.Machines;
#endif

	/// <summary>
	/// Eventargs for a Log-Event
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class LogEventArgs : System.EventArgs {
		/// <summary>
		/// Log string
		/// </summary>
		private string m_Message;
		/// <summary>
		/// Returns the Log string
		/// </summary>
		public string Message {
			get { return m_Message; }
			set { m_Message = value; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GALDELIO.Machines.Pritalio.StateControlling.LogEventArgs"/> class for 
		/// logging
		/// </summary>
		/// <param name="theMessage">log tel</param>
		public LogEventArgs(string theMessage) {
			m_Message = theMessage;
		}
	}
}
