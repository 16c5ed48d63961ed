namespace GALDELIO.Machines.Pritalio.Calibration
{
	/// <summary>
	/// the direction, in which the backlash is checked.
	/// </summary>
	public enum BacklashTestMode
	{
		/// <summary>
		/// x-axis - horizontal
		/// </summary>
		HORIZONTAL,
		/// <summary>
		/// y axis - vertical
		/// </summary>
		VERTICAL,
		/// <summary>
		/// both
		/// </summary>
		BOTH,
	}
}
