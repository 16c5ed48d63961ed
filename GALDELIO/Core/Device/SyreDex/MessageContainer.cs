using System;
using System.ComponentModel;
namespace GALDELIO.Core.Device.SyreDex
{
	/// <summary>
	/// MessageContainer
	/// </summary>
	public class MessageContainer
	{
		#region Fields

		private BindingList<LimitInformation> myAccXMessages;
		private BindingList<LimitInformation> myAccYMessages;
		private BindingList<LimitInformation> myAccZMessages;
		private BindingList<LimitInformation> myHumidityMessages;
		private BindingList<LimitInformation> myTemperatureRhMessages;
		private BindingList<LimitInformation> myTemperatureMessages;

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the temperature messages of the humidity sensor.
		/// </summary>
		public BindingList<LimitInformation> TemperatureRhMessages
		{
			// The setters replace a whole list. A control bound to the old list keeps showing it,
			// and AddMessage writes only to whatever list is current.
			get { return myTemperatureRhMessages; }
			set { myTemperatureRhMessages = value; }
		}

		/// <summary>
		/// Gets or sets the acceleration X messages.
		/// </summary>
		public BindingList<LimitInformation> AccXMessages
		{
			get { return myAccXMessages; }
			set { myAccXMessages = value; }
		}

		/// <summary>
		/// Gets or sets the acceleration Y messages.
		/// </summary>
		public BindingList<LimitInformation> AccYMessages
		{
			get { return myAccYMessages; }
			set { myAccYMessages = value; }
		}

		/// <summary>
		/// Gets or sets the acceleration Z messages.
		/// </summary>
		public BindingList<LimitInformation> AccZMessages
		{
			get { return myAccZMessages; }
			set { myAccZMessages = value; }
		}

		/// <summary>
		/// Gets or sets the humidity messages.
		/// </summary>
		public BindingList<LimitInformation> HumidityMessages
		{
			get { return myHumidityMessages; }
			set { myHumidityMessages = value; }
		}

		/// <summary>
		/// Gets or sets the temperature messages.
		/// </summary>
		public BindingList<LimitInformation> TemperatureMessages
		{
			get { return myTemperatureMessages; }
			set { myTemperatureMessages = value; }
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="MessageContainer" /> class.
		/// </summary>
		public MessageContainer()
		{
			// Each list raises ListChanged on every add, so a control bound to one of them
			// refreshes as soon as AddMessage appends an entry.
			myAccXMessages = new BindingList<LimitInformation>();
			myAccXMessages.RaiseListChangedEvents = true;
			myAccYMessages = new BindingList<LimitInformation>();
			myAccYMessages.RaiseListChangedEvents = true;
			myAccZMessages = new BindingList<LimitInformation>();
			myAccZMessages.RaiseListChangedEvents = true;
			myHumidityMessages = new BindingList<LimitInformation>();
			myHumidityMessages.RaiseListChangedEvents = true;
			myTemperatureRhMessages = new BindingList<LimitInformation>();
			myTemperatureRhMessages.RaiseListChangedEvents = true;
			myTemperatureMessages = new BindingList<LimitInformation>();
			myTemperatureMessages.RaiseListChangedEvents = true;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Adds the message.
		/// </summary>
		/// <param name="theInfo">The information.</param>
		/// <param name="theIndex">Index of the target list: 0 acc X, 1 acc Y, 2 acc Z, 3 humidity, 4 temperature rh, 5 temperature</param>
		public void AddMessage(LimitInformation theInfo, int theIndex)
		{
			// Only the message text and limit state are copied over. The channel index in theInfo
			// is ignored, and a new instance is stored rather than theInfo itself.
			AddMessage(theInfo.Message, theInfo.LimitStatus, theIndex);
		}

		/// <summary>
		/// Adds the message.
		/// </summary>
		/// <param name="theMessage">The message.</param>
		/// <param name="theErrorState">State of the error : see  LimitState</param>
		/// <param name="theIndex">Index of the target list: 0 acc X, 1 acc Y, 2 acc Z, 3 humidity, 4 temperature rh, 5 temperature</param>
		public void AddMessage(String theMessage, byte theErrorState, int theIndex)
		{
			BindingList<LimitInformation> e;
			switch (theIndex)
			{
				case 0:
					e = myAccXMessages;
					break;
				case 1:
					e = myAccYMessages;
					break;
				case 2:
					e = myAccZMessages;
					break;
				case 3:
					e = myHumidityMessages;
					break;
				case 4:
					e = myTemperatureRhMessages;
					break;
				case 5:
					e = myTemperatureMessages;
					break;
				default:
					e = null;
					break;
			}

			// A run of consecutive in-limit messages keeps only its first entry: a state of 0 is
			// dropped when the newest entry in the list is also 0. Any non-zero state is always
			// added, and the next 0 after it starts a new run. An index outside 0 to 5 leaves the
			// list null, so the Count check here throws NullReferenceException.
			if (theErrorState == 0 && e.Count > 0 && e[e.Count - 1].LimitStatus == 0)
			{
				return;
			}

			// The stored channel index is the list index cast to byte, so it matches the list the
			// message lands in, whatever channel the caller's message claimed.
			e.Add(new LimitInformation((byte)theIndex, theMessage, theErrorState));
		}

		#endregion
	}
}
