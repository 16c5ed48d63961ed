// Triggered acquisition on the grabber: trigger and exposure timer are switched in the grabber.
partial class GALDELIOTriggeredImgAcq
{
	public virtual int EnableTrigger(bool bEnable)
	{
		return EnableTrigger(bEnable, 0, 0, 0, 0);
	}

	public virtual unsafe int EnableTrigger(bool bEnable, int nExposureMode, int nTrigInput, int nExposureInput, int nExposureDelay)
	{
		return IPLPKFIF_Functions.FGC_EnableTrigger(m_poGrabber, bEnable, nExposureMode, nTrigInput, nExposureInput, nExposureDelay);
	}

	public virtual unsafe bool TriggerEnabled
	{
		get { return IPLPKFIF_Functions.FGC_IsTriggerEnabled(m_poGrabber); }
	}

	public virtual unsafe bool ExposureTimerEnabled
	{
		get { return IPLPKFIF_Functions.FGC_IsExposureTimerEnabled(m_poGrabber); }
	}

	public virtual unsafe void FireSoftwareTrigger()
	{
		IPLPKFIF_Functions.FGC_FireSoftwareTrigger(m_poGrabber);
	}

	public virtual unsafe void SimulateExposureTimer()
	{
		IPLPKFIF_Functions.FGC_SimulateExposureTimer(m_poGrabber);
	}
}
