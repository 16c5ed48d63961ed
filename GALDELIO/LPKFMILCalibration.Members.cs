using System;
using EvreBex;
using JallaNex;

// Calibration by the imaging library: a calibration grid of dots is grabbed and measured there,
// and the library transforms between pixel and world coordinates.
partial class LPKFMILCalibration
{
	private bool m_bShowMessages;

	public virtual unsafe int Calibrate(ref TCalibData tData, object pObj)
	{
		if (!(pObj is TCalibInputData))
			return IImgChainErrors.CAMCTRL_INVALID_PARAMETER;
		TCalibInputData tInput = (TCalibInputData)pObj;
		SyriZa img = GrabNewImage(m_pImgChain, 20000);
		if (img == null)
			return IImgChainErrors.IMGGRAB_ERROR_GRAB;
		Lock();
		int nRes = IPLPKFIF_Functions.MIL_CalibrateGrid(m_pMilImgAcq, img.ImgBuffer.ToPointer(), (int)img.Width, (int)img.Height, ref tInput, ref tData);
		Unlock();
		img.Dispose();
		if (nRes != 0)
		{
			if (m_bShowMessages)
				System.Windows.Forms.MessageBox.Show(IImgChainErrors.get_Description(IImgChainErrors.IMGGRAB_ERROR_CALCULATION));
			return IImgChainErrors.IMGGRAB_ERROR_CALCULATION;
		}
		SetCalibrationData(tData);
		return IImgChainErrors.CAMCTRL_NOERR;
	}

	public virtual unsafe TCalibData CalibrationData
	{
		get { Lock(); TCalibData tData = m_pMilImgAcq->tCalib; Unlock(); return tData; }
	}

	public virtual unsafe void SetCalibrationData(TCalibData tData)
	{
		Lock();
		m_pMilImgAcq->tCalib = tData;
		Unlock();
		raise_OnCalibrationChanged(ref tData, this);
	}

	public virtual unsafe void TransformPixelToWorld(ref IPDblPoint pt)
	{
		IPLPKFIF_Functions.MIL_TransformPixelToWorld(m_pMilImgAcq, ref pt.fX, ref pt.fY);
	}

	public virtual unsafe void TransformWorldToPixel(ref IPDblPoint pt)
	{
		IPLPKFIF_Functions.MIL_TransformWorldToPixel(m_pMilImgAcq, ref pt.fX, ref pt.fY);
	}

	public virtual bool IsScanfieldCorrectionOn()
	{
		return false;
	}

	public virtual bool ShowMessages
	{
		get { return m_bShowMessages; }
		set { m_bShowMessages = value; }
	}

	public virtual unsafe int GetCalibID()
	{
		return m_pMilImgAcq->tCalib.nExtCalibID;
	}

	public virtual unsafe int AssociateCalib(int idObj)
	{
		return IPLPKFIF_Functions.MIL_AssociateCalib(m_pMilImgAcq, idObj);
	}

	public virtual unsafe bool IsCalibrated()
	{
		return m_pMilImgAcq->bCalibrated;
	}

	public virtual unsafe string GetCalibrationFilename()
	{
		return m_pMilImgAcq->bCalibrated ? IPLPKFIF_Functions.MIL_GetCalibrationFilename(m_pMilImgAcq) : null;
	}

	public virtual unsafe bool ReloadCalibration()
	{
		return IPLPKFIF_Functions.MIL_ReloadCalibration(m_pMilImgAcq);
	}
}
