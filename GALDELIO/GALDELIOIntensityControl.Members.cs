using System;
using EvreBex;
using JallaNex;

// Intensity control: measures the image brightness against a stored reference and sets the
// lighting (linear between the two measured end points of the lighting range) until it matches.
partial class GALDELIOIntensityControl
{
	public unsafe GALDELIOIntensityControl(CLPKFGrabberBase* poGrabber, CLPKFCameraControlBase* poCameraControl, IImgChain pImgChain)
	{
		m_lock = new EvreBexChainSync();
		m_poGrabber = poGrabber;
		m_poCameraControl = poCameraControl;
		m_pImgChain = pImgChain;
		m_pSettings = new IntensityControlParams();
	}

	public virtual void SetParams(ref IntensityControlParams pParams)
	{
		this.Lock();
		m_pSettings = pParams;
		this.Unlock();
	}

	public virtual bool LoadParams()
	{
		if (m_SettingsPersist == null)
			return false;
		this.Lock();
		m_SettingsPersist.Load(m_pSettings);
		m_pSettings = m_SettingsPersist.ParamSetRef;
		this.Unlock();
		return true;
	}

	// SaveReference: measures the image at both ends of the lighting range and at the current lighting
	public virtual int SaveReference()
	{
		IntensityControlParams p = new IntensityControlParams();
		GetParams(ref p);
		double fLighting = GetLightingVal(GetImgChainParams());
		double f0, fMax, fMean;
		SetLightingVal(p.fLighting0);
		bool bOk = MeanOfNewImage(p, out f0);
		SetLightingVal(p.fLightingMax);
		bOk = MeanOfNewImage(p, out fMax) && bOk;
		SetLightingVal(fLighting);
		bOk = MeanOfNewImage(p, out fMean) && bOk;
		if (!bOk)
			return IImgChainErrors.IMGGRAB_ERROR_GRAB;
		SaveIlluRange((int)(f0 + 0.5), (int)(fMax + 0.5));
		SaveIlluMeanRef(fMean);
		SaveIlluROI(m_pImgChain);
		return IImgChainErrors.CAMCTRL_NOERR;
	}

	public virtual int DoAdjustment(int nRetries)
	{
		IntensityControlParams p = new IntensityControlParams();
		GetParams(ref p);
		if (p.nLightingMax_ImgVal == p.nLighting0_ImgVal || p.fLightingMax == p.fLighting0)
			return IImgChainErrors.IMGGRAB_INTENSITYCONTROL_NOREF;
		double fSlope = (p.nLightingMax_ImgVal - p.nLighting0_ImgVal) / (p.fLightingMax - p.fLighting0);
		for (int i = 0; i <= nRetries; i++)
		{
			double fMean;
			if (!MeanOfNewImage(p, out fMean))
				return IImgChainErrors.IMGGRAB_ERROR_GRAB;
			if (Math.Abs(fMean - p.fIlluRef) <= p.fIlluTol)
				return IImgChainErrors.CAMCTRL_NOERR;
			double fLighting = GetLightingVal(GetImgChainParams()) + (p.fIlluRef - fMean) / fSlope;
			SetLightingVal(Math.Max(Math.Min(p.fLighting0, p.fLightingMax), Math.Min(Math.Max(p.fLighting0, p.fLightingMax), fLighting)));
		}
		return IImgChainErrors.IMGGRAB_ERROR_CALCULATION;
	}

	// MeanOfNewImage: mean grey value of a new image without its fLowerPerc darkest and fUpperPerc brightest percent
	private unsafe bool MeanOfNewImage(IntensityControlParams p, out double fMean)
	{
		fMean = 0;
		SyriZa img = SnapImage();
		if (img == null)
			return false;
		long nSize = (long)img.Width * img.Height * img.BytesPerPixel;
		int[] aHist = new int[256];
		byte* pPix = (byte*)img.ImgBuffer.ToPointer();
		for (long i = 0; i < nSize; i++)
			aHist[pPix[i]]++;
		img.Dispose();
		long nSkipLow = (long)(nSize * p.fLowerPerc / 100.0), nKeep = nSize - nSkipLow - (long)(nSize * p.fUpperPerc / 100.0);
		if (nKeep <= 0)
			return false;
		double fSum = 0;
		long nSeen = 0, nTaken = 0;
		for (int v = 0; v < 256 && nTaken < nKeep; v++)
		{
			long nFrom = Math.Max(nSeen, nSkipLow), nTo = Math.Min(nSeen + aHist[v], nSkipLow + nKeep);
			if (nTo > nFrom)
			{
				fSum += (double)v * (nTo - nFrom);
				nTaken += nTo - nFrom;
			}
			nSeen += aHist[v];
		}
		fMean = fSum / nKeep;
		return true;
	}
}
