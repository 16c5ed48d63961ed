namespace GALDELIO.Pritalio.Machines.UI
{
	/// <summary>
	/// subset of manual tool holder check operations for the user control
	/// </summary>
	public enum ControlManualToolHolderCheckOperations
	{
		/// <summary>
		/// The numbers match ManualToolHolderCheckOperations, so a cast between the two keeps the
		/// operation.
		/// </summary>
		MoveToPos = 0,
		SetCurrentPosAsHolder = 1,
		Interpolate = 2
	}
}
