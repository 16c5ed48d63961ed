/*
 * Keeps a boxed IntensityControlParams set for an image chain, guards it with an EvreBexChainSync
 * lock, and writes it to XML through a PersistentParamSet that SetupParamsPersistence creates.
 * SnapImage grabs a frame, either the latest continuous buffer or a fresh snap, and GrabNewImage
 * copies it into a new SyriZa image. The Save* helpers read the set, change fields, store it with
 * SetParams and persist it with SaveParams, so nothing reaches disk before persistence is set up.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Threading;
using Infrastructure;
using EvreBex;
using System.IO;
using JallaNex;

//*****************************************************************************************

partial class GALDELIOIntensityControl : IIntensityControl, IDisposable
{
	//*************************************
	// Methods / Properties 
	//*************************************
	#region Methods / Properties

	#region Construction / Destruction

	#region IDisposable implementation
	// Implement IDisposable.
	// Do not make this method virtual.
	// A derived class should not be able to override this method.
	public void Dispose()
	{
		Dispose(true);
		// Take yourself off of the Finalization queue 
		// to prevent finalization code for this object
		// from executing a second time.
		GC.SuppressFinalize(this);
	}

	#endregion

	// Dispose(bool disposing) executes in two distinct scenarios.
	// If disposing equals true, the method has been called directly
	// or indirectly by a user's code. Managed and unmanaged resources
	// can be disposed.
	// If disposing equals false, the method has been called by the 
	// runtime from inside the finalizer and you should not reference 
	// other objects. Only unmanaged resources can be disposed.
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
	{
		if (disposing)
		{
			Cleanup();
		}
		else
		{
			CleanupFN();
		}
	}

	// Need a finalize as well. If Dispose is not called by user, then 
	// finalyzer calls Dispose for cleanup.
	~GALDELIOIntensityControl()
	{
		Dispose(false);
	}

	// Finally cleanup allocated resources
	private void Cleanup()
	{
		// Both disposals also run on the finalizer path, because CleanupFN calls this same method.
		if (m_SettingsPersist != null)
		{
			((IDisposable)m_SettingsPersist).Dispose();
		}
		// m_pSettings holds a boxed struct, so it is disposed only when that struct type
		// implements IDisposable.
		if (m_pSettings as IDisposable != null)
		{
			((IDisposable)m_pSettings).Dispose();
		}
	}

	// Finally cleanup allocated resources called from finalizer
	private void CleanupFN()
	{
		Cleanup();
	}

	#endregion

	#region Parameter access

	public virtual void GetParams(ref IntensityControlParams pParams)
	{
		this.Lock();
		// Unboxing hands the caller a copy; edits to it do not change m_pSettings by themselves. A
		// null m_pSettings makes this cast throw.
		pParams = (IntensityControlParams)m_pSettings;
		this.Unlock();
	}

	/// <summary>
	/// Returns false without touching any file until SetupParamsPersistence has run. An exception
	/// from Save reaches the caller, but the finally releases the lock first.
	/// </summary>
	public virtual bool SaveParams()
	{
		bool bRes = false;

		this.Lock();

		try
		{
		if (m_SettingsPersist != null)
		{
			// Passes the current settings so that Save writes the latest values, not the set given
			// at setup.
			m_SettingsPersist.ParamSetRef = m_pSettings;
			m_SettingsPersist.Save();
			bRes = true;
		}
		}
		finally
		{
			this.Unlock();
		}

		return bRes;
	}

	/// <summary>
	/// Replaces any earlier persistence object. The XML section is strKey followed by "ICS_":
	/// strKey "Cam1" gives "Cam1ICS_", and a null strKey gives an empty section name.
	/// </summary>
	public virtual void SetupParamsPersistence(string strFileName, string strKey, string strRoot)
	{
		FileInfo info = null;

		this.Lock();

		if (m_SettingsPersist != null)
		{
			if (m_SettingsPersist != null)
			{
				((IDisposable)m_SettingsPersist).Dispose();
			}
		}

		info = new System.IO.FileInfo(strFileName);
		m_strPath = String.Copy(info.DirectoryName);

		// The current m_pSettings serves as the default set; nothing is read from the file here.
		m_SettingsPersist = new PersistentParamSet(strFileName, "ICS_", strKey, m_pSettings, strRoot);

		this.Unlock();
	}
	#endregion
	#endregion

	//*************************************
	// Fields 
	//*************************************
	#region Fields
	private String m_strPath;
	unsafe CLPKFCameraControlBase* m_poCameraControl;
	unsafe CLPKFGrabberBase* m_poGrabber;
	IImgChain m_pImgChain;
	ValueType m_pSettings;
	PersistentParamSet m_SettingsPersist;
	EvreBexChainSync m_lock;
	#endregion
	#region Internal 
	/// <summary>
	/// Returns null for grab types other than EUpToDate and ENew, when the chain yields a zero
	/// buffer, or when sizing, allocation or copying throws; each failure is traced.
	/// </summary>
	unsafe SyriZa GrabNewImage(EGrabType eGrabType, uint nTimeout)
	{
		SyriZa resImg = null;
		IntPtr pSnapBuffer = new IntPtr(0);
		IntPtr pPreprocessedBuffer;
		pPreprocessedBuffer = new IntPtr(0);
		IntPtr pTmp;
		pTmp = new IntPtr(0);

		if (eGrabType == EGrabType.EUpToDate)
		{
			IntPtr tmp_val = m_pImgChain.GetLastBufferSynced((int)nTimeout);

			pSnapBuffer = m_pImgChain.GetLastBufferSynced((int)nTimeout);
		}
		else
			if (eGrabType == EGrabType.ENew)
			{
				// ENew triggers one snap, on demand when the chain reports support for it.
				pSnapBuffer = m_pImgChain.Snap(m_pImgChain.IsSnapODSupported);
			}

		if (pSnapBuffer != IntPtr.Zero)
		{
			// pTmp stays zero, so the snap buffer itself is the copy source.
			if (pTmp != IntPtr.Zero)
			{
				pPreprocessedBuffer = pTmp;
			}
			else
			{
				pPreprocessedBuffer = pSnapBuffer;
			}

			if (pPreprocessedBuffer != IntPtr.Zero)
			{
				IntPtr ipDest;
				int nWidth, nHeight;
				int nBytesPerPixel;
				IImgAcquisition.EImgChainColorMode eColMode;

				try
				{
					nWidth = 0;
					nHeight = 0;
					m_pImgChain.GetRotatedSize(ref nWidth, ref nHeight);
					nBytesPerPixel = (int)m_pImgChain.BytesPerPixel;
					eColMode = (IImgAcquisition.EImgChainColorMode)m_pImgChain.ColorMode;

					resImg = GALDELIOCreateImage.CreateSyriZa(
						nWidth,
						nHeight,
						(int)eColMode);

					ipDest = resImg.ImgBuffer;

					// Copies width × height × bytes per pixel as one contiguous block, e.g. 640 ×
					// 480 × 1 = 307200 bytes.
					IPLPKFIF_Functions.memcpy(ipDest.ToPointer(), pPreprocessedBuffer.ToPointer(), (UInt32)(nWidth * nHeight * nBytesPerPixel));

				}
				catch (Exception e)
				{
					
					System.Diagnostics.Trace.TraceInformation(
						string.Format("GALDELIOIntensityControl::GrabNewImage: Error {0}: Source: {1}",e.Message, e.Source));
					resImg = null;
				}
			}
			else
			{
				System.Diagnostics.Trace.TraceInformation("GALDELIOIntensityControl::GrabNewImage: Preprocessing returned zero image buffer");
			}
		}
		else
		{
			System.Diagnostics.Trace.TraceInformation("GALDELIOIntensityControl::GrabNewImage: One of the snap functions returned zero image buffer");
		}
		return resImg;
	}
	/// <summary>
	/// Holds the chain's access lock across the grab; whether continuous acquisition runs picks the
	/// latest buffer or a fresh snap, each with timeout 20000.
	/// </summary>
	SyriZa SnapImage()
	{
		SyriZa res = null;
		res = null;


		m_pImgChain.LockAccess();

		if (m_pImgChain.ContinousAcqRuns)
		{
			IntPtr ptr = m_pImgChain.GetLastBufferSynced(20000);
			res = GrabNewImage(EGrabType.EUpToDate, (uint)20000);
		}
		else
		{
			res = GrabNewImage(EGrabType.ENew, (uint)20000);
		}

		m_pImgChain.ReleaseAccess();
		return res;
	}
	#endregion
	#region Lock / Unlock
	protected void Lock()
	{
		m_lock.LPKFICLock();
	}
	protected void Unlock()
	{
		m_lock.LPKFICUnlock();
	}
	#endregion
	#region Parameter
	private double GetLightingVal(TImgChainParams imgChainParams)
	{
		double fCurVal = -1;
		int nVal;
		nVal = 0;
		// The lighting value is the chain's integer contrast widened to double.
		m_pImgChain.GetContrast(ref nVal);
		fCurVal = nVal;

		return fCurVal;
	}

	void SetLightingVal(double fVal)
	{
		// Adds 0.5 then truncates toward zero: 12.5 gives 13, 12.4 gives 12, and -0.7 gives 0.
		m_pImgChain.SetContrast((int)(fVal + 0.5));
	}

	/// <summary>
	/// Only the two lighting image values change; the SaveParams result is not checked.
	/// </summary>
	void SaveIlluRange(int nLighting0_ImgVal, int nLightingMax_ImgVal)
	{
		IntensityControlParams p = new IntensityControlParams();

		GetParams(ref p);
		p.nLighting0_ImgVal = nLighting0_ImgVal;
		p.nLightingMax_ImgVal = nLightingMax_ImgVal;

		SetParams(ref p);
		SaveParams();
	}

	void SaveIlluMeanRef(double fMean)
	{
		IntensityControlParams p = new IntensityControlParams();

		GetParams(ref p);
		p.fIlluRef = fMean;

		SetParams(ref p);
		SaveParams();
	}

	/// <summary>
	/// Takes the ROI from the chain passed in, not from m_pImgChain.
	/// </summary>
	void SaveIlluROI(IImgChain pImgChain)
	{
		IntensityControlParams p = new IntensityControlParams();

		GetParams(ref p);
		p.roi = pImgChain.ROIRef.ROI;

		SetParams(ref p);
		SaveParams();
	}

	private	TImgChainParams GetImgChainParams() 
	{
		Infrastructure.IParamSetMapGeneric<CImgChainParams> pParamDriver = null;
		TImgChainParams ParamSet;

		CImgChainParams poImgChainParams = null;
		IImagingPlugin pImgPlugin = null;
		pParamDriver = null;
		poImgChainParams = null;

		ParamSet = new TImgChainParams();

		// m_pImgChain must implement IImagingPlugin; otherwise pImgPlugin is null and the next
		// call throws.
		pImgPlugin = m_pImgChain as IImagingPlugin;

		pParamDriver = pImgPlugin.GetInterface(typeof(Infrastructure.IParamSetMapGeneric<CImgChainParams>)) as Infrastructure.IParamSetMapGeneric<CImgChainParams>;

		if (pParamDriver != null)
		{
			poImgChainParams = pParamDriver.get_ParamClass(pParamDriver.ActKey);
			ParamSet = poImgChainParams.GetParamSet();

		}
		else
		{
			// Without a parameter driver, a default TImgChainParams is returned.
			ParamSet = new TImgChainParams();
		}

		return ParamSet;
	}
	#endregion

}

//*****************************************************************************************
//EOF
