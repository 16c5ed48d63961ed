using System;

public partial class CCamParamSet
{
	public CCamParamSet(String strFileName, String strKey, JallaNex.TImgChainParams oParams)
	{
		m_lock = IntPtr.Zero;
		m_persistCamParamsXml = new Infrastructure.XmlPersistStrategy2(strFileName, strKey, "CamParams");
		m_ParamsCam = oParams;
	}

	public bool Load()
	{
		bool bRet = false;
		Lock();
		System.ValueType oRead = GetParamsValueType("dummy", m_persistCamParamsXml, m_ParamsCam, ref bRet);
		if (bRet)
			m_ParamsCam = oRead;
		Unlock();
		return bRet;
	}
}
