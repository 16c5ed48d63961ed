using JallaNex;

// The A/D gain and offset of the grabber; a change is stored in the active parameter set.
internal partial class GALDELIOAnalogGrabberSettings
{
	public virtual unsafe int ADGain
	{
		get { Lock(); int n = m_poGrabber->nADGain; Unlock(); return n; }
		set { Lock(); m_poGrabber->nADGain = value; Unlock(); StoreInActiveParamSet(); }
	}

	public virtual bool ADGainSupported
	{
		get { return true; }
	}

	public virtual unsafe int ADOffset
	{
		get { Lock(); int n = m_poGrabber->nADOffset; Unlock(); return n; }
		set { Lock(); m_poGrabber->nADOffset = value; Unlock(); StoreInActiveParamSet(); }
	}

	public virtual bool ADOffsetSupported
	{
		get { return true; }
	}

	private void StoreInActiveParamSet()
	{
		string strKey = m_pParamSets.ActKey;
		CImgChainParams pParams = m_pParamSets.get_ParamClass(strKey);
		if (pParams == null)
			return;
		TImgChainParams oParams = pParams.ParamSet;
		oParams.nGainMaster = ADGain;
		oParams.nBrightness = ADOffset;
		pParams.ParamSet = oParams;
		m_pParamSets.set_ParamClass(strKey, pParams);
		raise_EvAnalogGrabberSettingsChanged(oParams);
	}
}
