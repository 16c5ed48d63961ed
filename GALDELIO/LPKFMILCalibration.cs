using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Threading;

using EvreBex;
using JallaNex;

//*****************************************************************************************

partial class LPKFMILCalibration : IImgCalibration, IDisposable
{
	//*************************************
	// Methods / Properties 
	//*************************************
	#region Methods / Properties
	#region Construction / Destruction
	unsafe public LPKFMILCalibration(
		CLPKFMILImgAcqIF* pMilImgAcq, IImgChain pImgChain)
	{
		// Assigning an IntPtr to a ValueType field boxes it once. Monitor.Enter and Exit need that
		// same boxed object each time, so m_lock must not be reassigned.
		m_lock = new IntPtr(0);
		m_pMilImgAcq = pMilImgAcq;
		m_pImgChain = pImgChain;
		m_fCalibAngle_perspectiveCorr = 0.0;
	}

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
	~LPKFMILCalibration()
	{
		Dispose(false);
	}
	// Finally cleanup allocated resources
	private void Cleanup()
	{
		// IntPtr does not implement IDisposable, so this branch never disposes the boxed lock.
		if (m_lock as IDisposable != null)
		{
			((IDisposable)m_lock).Dispose();
		}
	}

	// Finally cleanup allocated resources called from finalizer
	private void CleanupFN()
	{
		Cleanup();
	}

	#endregion

	#region Data

	public virtual int Calibrate_Simple(ref TCalibData tData, IImgChain pImgChain, double fMinEstimatedDiam, double fMaxEstimatedDiam, double fNomDiam)
	{
		// Always reports CAMCTRL_NOT_SUPPORTED. The inputs are not read and tData is left
		// unchanged.
		int nRes = IImgChainErrors.CAMCTRL_NOT_SUPPORTED;
		return nRes;
	}

	public virtual event IImgCalibration.DoCalibrationDelegate CalibrationRequest
	{
		// Handlers added to this event are discarded, so raise_CalibrationRequest has no one to
		// call and always returns 0.
		add
		{
		}
		remove
		{
		}
	}

	public virtual int raise_CalibrationRequest(ref TCalibData tData, object pObj)
	{
		int nRes = 0;
		return nRes;
	}

	#endregion

	#region Events / Notification
public virtual event IImgCalibration.CalibrationChanged OnCalibrationChanged;

protected virtual void raise_OnCalibrationChanged(ref TCalibData value0, object value1)
{
	IImgCalibration.CalibrationChanged _OnCalibrationChanged = null;
	// Copying the delegate to a local before the null check means a handler removed on another
	// thread cannot cause a null call. Because value0 is passed by ref, a handler's changes reach
	// the caller's variable.
	_OnCalibrationChanged = OnCalibrationChanged;

	if (_OnCalibrationChanged != null)
	{
		_OnCalibrationChanged(ref value0, value1);
	}
}
#endregion

	#region Parameters

	public virtual bool RotateImage
	{
		get
		{
			// Rotation is always reported as off, and the setter ignores the value.
			bool res = false;

			return res;
		}
		set
		{
		}
	}

	public virtual double RotateImageAngle
	{
		get
		{
			double res = 0.0;
			return res;
		}
	}

	public virtual unsafe IntPtr GetExtCalibrater()
	{
		IntPtr resPtr;
		IntPtr ptr = new IntPtr(0);
		resPtr = ptr;
		if (m_pMilImgAcq != null)
		{
			// Returns the native pointer itself wrapped as an IntPtr, not a copy of the interface.
			// A null pointer gives IntPtr.Zero.
			resPtr = new IntPtr(m_pMilImgAcq);
		}
		return resPtr;
	}
	#endregion

	#endregion
	//*************************************
	// Fields 
	//*************************************
	#region Fields

	unsafe CLPKFMILImgAcqIF* m_pMilImgAcq;
	IImgChain m_pImgChain;
	double m_fCalibAngle_perspectiveCorr;
	ValueType m_lock;

	#endregion
	#region Internal 
	unsafe SyriZa GrabNewImage(IImgChain pImgChain, uint nTimeout)
	{
		SyriZa resImg = null;
		resImg = null;
		IntPtr pSnapBuffer = new IntPtr(0);
		IntPtr pPreprocessedBuffer;
		pPreprocessedBuffer = new IntPtr(0);
		// Chain access is held only while fetching the buffer. Sizing and copying happen after
		// ReleaseAccess.
		pImgChain.LockAccess();

		if (pImgChain.ContinousAcqRuns)
		{
			IntPtr tmp_val = pImgChain.GetLastBufferSynced((int)nTimeout);
			pSnapBuffer = pImgChain.GetLastBufferSynced((int)nTimeout);
		}
		else
		{
			int retSnap = pImgChain.SnapAsync(pImgChain.IsSnapODSupported);
			pSnapBuffer = pImgChain.WaitForSnap();
		}
		pImgChain.ReleaseAccess();
		
		if (pSnapBuffer != IntPtr.Zero)
		{
			IntPtr ipDest;
			IntPtr pTmp;
			pTmp = new IntPtr(0);
			
			pPreprocessedBuffer = pSnapBuffer;

			if (pPreprocessedBuffer != IntPtr.Zero)
			{
				int iWidth, iHeight;
				int nBytesPerPixel;

				iWidth = 0;
				iHeight = 0;

				pImgChain.GetRotatedSize(ref iWidth, ref iHeight);
				nBytesPerPixel = (int)pImgChain.BytesPerPixel;
				IImgAcquisition.EImgChainColorMode eColMode;
				eColMode = (IImgAcquisition.EImgChainColorMode)pImgChain.ColorMode;
				// There is no try here, so an exception from image creation or the copy propagates
				// to the caller. A zero buffer returns null.
				resImg = GALDELIOCreateImage.CreateSyriZa(iWidth, iHeight, (int)eColMode);
				
				ipDest = resImg.ImgBuffer;
				IPLPKFIF_Functions.memcpy(ipDest.ToPointer(), pPreprocessedBuffer.ToPointer(), (UInt32)(iWidth * iHeight * nBytesPerPixel));
			}
		}

		return resImg;
	}

	#endregion
	#region Lock / Unlock
	private void Lock()
	{
		// Monitor works here only because m_lock is one boxed object created in the constructor.
		System.Threading.Monitor.Enter(m_lock);
	}
	private void Unlock()
	{
		System.Threading.Monitor.Exit(m_lock);
	}
	#endregion
}

//*****************************************************************************************
//EOF
