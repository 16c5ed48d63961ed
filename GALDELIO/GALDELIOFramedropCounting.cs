using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Threading;
using EvreBex;
using JallaNex;

//*****************************************************************************************

class GALDELIOFramedropCounting : IFramedropCounting, IDisposable
{
	//*************************************
	// Methods / Properties 
	//*************************************
	#region Methods / Properties

	#region Construction / Destruction

	unsafe public GALDELIOFramedropCounting(CLPKFGrabberBase* poGrabber)
	{
		m_lock = new EvreBexChainSync();
		// The grabber pointer is kept as given. Dispose does not free it, because CleanupFN is
		// empty.
		m_poGrabber = poGrabber;
	}

	#region IDisposable implementation
	// Implement IDisposable.
	// Do not make this method virtual.
	// A derived class should not be able to override this method.
	public void Dispose()
	{
		// Disposing has no effect on the native grabber, because both paths end in the empty
		// CleanupFN.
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
	~GALDELIOFramedropCounting()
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

	public virtual unsafe bool IsFrameDropCountingSupported
	{
		get
		{
			bool result;
			// This and the other frame-drop members call the grabber without taking m_lock, so
			// calls from several threads reach the grabber unserialized.
			result = IPLPKFIF_Functions.FGC_IsFrameDropCountingSupported(m_poGrabber);
			return result;
		}
	}

	public virtual unsafe bool FrameDropCountingEnabled
	{
		get
		{
			bool result;
			// Reports the grabber's current state. No flag is stored in this object.
			result = IPLPKFIF_Functions.FGC_IsFrameDropCountingEnabled(m_poGrabber);
			return result;
		}

		set
		{
			// Enabling or disabling takes effect on the grabber at once; nothing is remembered
			// here for later.
			IPLPKFIF_Functions.FGC_EnableFrameDropCounting(m_poGrabber, value);
		}
	}

	public virtual unsafe uint FrameDropCount
	{
		get
		{
			uint result;
			// The count is read fresh from the grabber on each access, so two reads in a row may
			// differ.
			result = IPLPKFIF_Functions.FGC_GetFrameDropCount(m_poGrabber);
			return result;
		}
	}

	public virtual unsafe void ResetFrameDropCount()
	{
		// After this, FrameDropCount returns whatever the grabber reports following its own reset.
		IPLPKFIF_Functions.FGC_ResetFrameDropCount(m_poGrabber);
	}
	#endregion
	#endregion
	//*************************************
	// Fields 
	//*************************************
	#region Fields
	unsafe CLPKFGrabberBase* m_poGrabber;
	EvreBexChainSync m_lock;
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
}

//*****************************************************************************************
//EOF
