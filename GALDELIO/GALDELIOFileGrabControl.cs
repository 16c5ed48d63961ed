using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Threading;
using EvreBex;
using JallaNex;

//*****************************************************************************************

class GALDELIOFileGrabControl : IFileGrabControl, IDisposable
{
	//*************************************
	// Methods / Properties 
	//*************************************
	#region Methods / Properties

	#region Construction / Destruction

	unsafe public GALDELIOFileGrabControl(CLPKFFileGrabber* poGrabber, CLPKFCameraControlBase* poCamControl)
	{
		// The LoadIntervall getter and setter run their native calls between Lock and Unlock on
		// this sync object.
		m_lock = new EvreBexChainSync();
		// Both native pointers are stored as given and are not checked for null. Cleanup releases
		// nothing, so this class never frees them.
		m_poGrabber = poGrabber;
		m_poCameraControl = poCamControl;
	}

	#region IDisposable implementation
	// Implement IDisposable.
	// Do not make this method virtual.
	// A derived class should not be able to override this method.
	public void Dispose()
	{
		// Dispose(true) and the finalizer both end in CleanupFN, which does nothing here, so
		// disposing leaves the grabber and camera control untouched.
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
	~GALDELIOFileGrabControl()
	{
		Dispose(false);
	}

	// Finally cleanup allocated resources
	private void Cleanup()
	{
		CleanupFN();
	}

	// Finally cleanup allocated resources called from finalizer
	private void CleanupFN()
	{
		// nothing to do
	}

	#endregion

	#region Parameter access

	public virtual unsafe uint LoadIntervall
	{
		get
		{
			uint result;
			this.Lock();
			// The value is read from the native grabber on every access and is never cached in
			// this object.
			result = IPLPKFIF_Functions.FGC_GetLoadIntervall(m_poGrabber);
			this.Unlock();
			return result;
		}
		set
		{
			this.Lock();
			// The value is passed to the grabber unchanged. No range check is made on this side.
			IPLPKFIF_Functions.FGC_SetLoadIntervall(m_poGrabber, value);
			this.Unlock();
		}
	}
	#endregion
	#endregion
	//*************************************
	// Fields 
	//*************************************
	#region Fields
	unsafe CLPKFCameraControlBase* m_poCameraControl;
	unsafe CLPKFFileGrabber* m_poGrabber;
	EvreBexChainSync m_lock;
	#endregion
	#region Lock / Unlock
	/// <summary>
	/// Every Lock must be paired with an Unlock; each member here releases right after its single
	/// native call.
	/// </summary>
	protected void Lock()
	{
		m_lock.LPKFICLock();
	}
	protected void Unlock()
	{
		m_lock.LPKFICUnlock();
	}
	#endregion
} ;

//*****************************************************************************************
//EOF
