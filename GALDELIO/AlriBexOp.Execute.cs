using System;
using System.Drawing;
using DeviceError;
using EvreBex;
using GALDELIOProcessingBase;
using Infrastructure;
using JallaNex;
using ValmeVan;

public partial class AlriBexOp
{
	private GALDELIOBlobParams m_BlobParams;
	private ValueType m_Size;

	/// <summary>
	/// Takes the parameter file folder from the init data, creates the analyzer and loads the
	/// parameter sets (a default set when the file holds none).
	/// </summary>
	public override unsafe void Init(object parameter)
	{
		GALDELIOImagingPluginInitParamBase pInit = parameter as GALDELIOImagingPluginInitParamBase;
		if (pInit != null && !string.IsNullOrEmpty(pInit.m_ParamFilePath))
			ParamFilePath = pInit.m_ParamFilePath;
		Lock();
		if (m_pBA == null)
			m_pBA = Functions.CLPKFBA_Create();
		Unlock();
		Init();
		raise_OnInitReady(new CErrorContainer());
	}

	public override unsafe void DeInit()
	{
		ClearResults();
		Lock();
		if (m_pBA != null)
			Functions.CLPKFBA_Destroy(m_pBA);
		m_pBA = null;
		Unlock();
	}

	/// <summary>
	/// Analyses the image with the active parameters; the blobs become the results and the
	/// listeners are told.
	/// </summary>
	public virtual unsafe void Execute(SyriZa pImgIn, SyriZa pImgOut, string strExecID)
	{
		if (pImgIn == null || m_pBA == null)
			return;
		Lock();
		m_pBARes.Clear();
		int nBlobs = Functions.CLPKFBA_Execute(m_pBA, (byte*)pImgIn.ImgBuffer.ToPointer(), (int)pImgIn.Width, (int)pImgIn.Height,
			pImgIn.BytesPerPixel, m_BlobParams.fThrFactor, m_BlobParams.nImageInvert != 0);
		for (int i = 0; i < nBlobs; i++)
		{
			BlobRecord b = Functions.CLPKFBA_GetBlob(m_pBA, i);
			CLPKFBAResult pRes = new CLPKFBAResult(b);
			pRes.m_pFeat.Diam = Math.Sqrt(4 * b.fArea / Math.PI);
			m_pBARes.Add(pRes);
		}
		Unlock();
		UpdateControlRegions();
		raise_OnNewResults(this, pImgIn, strExecID);
	}

	public virtual LPKFIPParamSet<GALDELIOBlobParams> GetIPOpParams()
	{
		CLPKFBlobParams pParams = new CLPKFBlobParams();
		Lock();
		pParams.ParamSet = m_BlobParams;
		Unlock();
		return pParams;
	}

	public virtual void SetIPOpParams(LPKFIPParamSet<GALDELIOBlobParams> @params)
	{
		Lock();
		m_BlobParams = @params.ParamSet;
		Unlock();
	}

	public virtual ValueType GetSizeParams()
	{
		Lock();
		ValueType size = m_Size;
		Unlock();
		return size;
	}

	public virtual void SetSizeParams(ValueType size)
	{
		Lock();
		m_Size = size;
		Unlock();
	}

	// Each blob's contour region in its score colour.
	public override void DrawOverlay(Graphics pGraphics)
	{
		Lock();
		for (int i = 0; i < m_pControlRegionAndResults.Count; i++)
			using (Brush pBrush = new SolidBrush(GetColorFromScore(i, m_pControlRegionAndResults[i].m_fScore)))
				pGraphics.FillRegion(pBrush, m_pControlRegionAndResults[i].m_pRegion);
		Unlock();
	}
}
