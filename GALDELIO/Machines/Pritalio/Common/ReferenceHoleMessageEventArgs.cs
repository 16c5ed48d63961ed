using GALDELIO.Core.IContracts.EventArgs;

namespace GALDELIO.Machines.Pritalio.Common {
	/// <summary>	Message event arguments of reference holes </summary>
	public class ReferenceHoleMessageEventArgs : EventArgs {
		/// <summary>	Message </summary>
		private ReferenceHoleMessage m_Message;
		public ReferenceHoleMessage Message { get { return m_Message; } set { m_Message = value; } }

		/// <summary>	A list of messages that may occur in ReferenceHelp classes. Will be used as messages in user interface</summary>
		public enum ReferenceHoleMessage {
			/// <summary>
			/// The order of these values is part of the enum's integer mapping, so new entries
			/// belong at the end if stored or compared numbers must keep their meaning.
			/// </summary>
			UnknownOperationCalled,
			ErrorPickingUpTool,
			ErrorDrillingFirstHole,
			ErrorDrillingSecondHole,
			CleaningToolNeeded,
			WrongToolType,
			HoleDrilled,
			RemoveMaterialAndUnderlayPlate,
			RemoveMillingDepthLimiter,
			InsertRefPins,
			RemoveUnderlayPlate_NoStrip,
			FirstHoleOutOfRange,
			SecondHoleOutOfRange
		}

		/// <summary>	Standard constructor </summary>
		/// <param name="theMessage">		The message.</param>
		public ReferenceHoleMessageEventArgs(ReferenceHoleMessage theMessage) {
			// Message is mutable after construction, so a handler can change the text that later
			// handlers and the user interface see.
			m_Message = theMessage;
		}
	}
}
