namespace GALDELIO.Core.Client.IContracts.Enumerations
{
    /// <summary>
    /// Direction of communication between library and machine/device.
    /// </summary>
    public enum CommDirection
	{
		/// <summary>
		/// Machine/Device -> Library
		/// </summary>
		FROM_DEVICE = 0,
		/// <summary>
		/// Library -> Machine/Device
		/// </summary>
		TO_DEVICE = 1,
	}
}
