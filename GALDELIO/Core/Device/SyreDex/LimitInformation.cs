using System;
namespace GALDELIO.Core.Device.SyreDex
{
	/// <summary>
	/// LimitInformation
	/// </summary>
	public class LimitInformation
	{
		#region Fields

		/// <summary>
		/// Limit state 0 marks an in-limit message, and MessageContainer merges consecutive ones.
		/// Any other value is treated as an off-limit state.
		/// </summary>
		private byte myLimitState;
		private byte myChannelIndex;
		private String myMessage;

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the limit state.
		/// </summary>
		public byte LimitStatus
		{
			get { return myLimitState; }
			set { myLimitState = value; }
		}

		/// <summary>
		/// Gets or sets the message.
		/// </summary>
		public String Message
		{
			get { return myMessage; }
			set { myMessage = value; }
		}

		/// <summary>
		/// Gets or sets the channel index.
		/// </summary>
		public byte ChannelIndex
		{
			get { return myChannelIndex; }
			set { myChannelIndex = value; }
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="LimitInformation" /> class.
		/// </summary>
		/// <param name="theMessage">The message.</param>
		public LimitInformation(String theMessage)
			: this(byte.MaxValue, theMessage, 0)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LimitInformation" /> class.
		/// </summary>
		/// <param name="theChannelInnex">The channel index.</param>
		/// <param name="theMessage">The message.</param>
		/// <param name="theLimitstate">The limit state.</param>
		public LimitInformation(byte theChannelInnex, String theMessage, byte theLimitstate)
		{
			// The field and the two properties are assigned directly, so null or empty text is
			// stored unchanged.
			myMessage = theMessage;
			LimitStatus = theLimitstate;
			ChannelIndex = theChannelInnex;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Converts to string.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String" /> that represents this instance.
		/// </returns>
		public override String ToString()
		{
			// Returns Message, so a list control bound without a display member shows the message
			// text.
			return Message;
		}

		#endregion
	}
}
