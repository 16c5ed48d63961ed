namespace GALDELIO.Machines.Pritalio.Calibration
{
	/// <remarks>
	/// Default is to NOT reference (after power on)
	/// 
	/// * -> ...AxisAfterEachRound maybe should do so only when the soft-frame is active - which means, when moving the test wanders
	/// outside the soft-frame (e.g. by backlash etc.), the machine does protect itself against hitting the dead-end by referencing again
	///
	/// Default (and recommended) are reference at the start of the test, when soft-farm is used that should prevent problems - ensure tests run safely                
	/// </remarks>
	public enum ReferencingMode
	{
		/// <summary>
		/// NO_REFERENCING is 0, so it is both the default value of the field and the documented
		/// default behaviour. The *_AFTER_EACH_ROUND modes re-reference the chosen axes once per
		/// round.
		/// </summary>
		NO_REFERENCING,
		REFERENCE_X_AFTER_EACH_ROUND,
		REFERENCE_Y_AFTER_EACH_ROUND,
		REFERENCE_X_AND_Y_AFTER_EACH_ROUND,
	}
}
