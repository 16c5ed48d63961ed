using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Threading;
using EvreBex;
using JallaNex;

//*****************************************************************************************

partial class GALDELIOTriggeredImgAcq : ITriggeredImgAcq, IDisposable
{
	//*************************************
	// Methods / Properties 
	//*************************************
	#region Methods / Properties

	#region Construction / Destruction

	unsafe public GALDELIOTriggeredImgAcq(
		CLPKFGrabberBase* poGrabber)
	{
		// Lock and Unlock in this class are empty, so calling them gives no mutual exclusion.
		m_lock = new EvreBexChainSync();
		m_poGrabber = poGrabber;
	}

	#region IDisposable implementation
	// Implement IDisposable.
	// Do not make this method virtual.
	// A derived class should not be able to override this method.
	public void Dispose()
	{
		// Disposing releases nothing, and the grabber pointer is not freed here.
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
	~GALDELIOTriggeredImgAcq()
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

	#endregion

	#region Lock / Unlock
	protected void Lock()
	{
	}
	protected void Unlock()
	{
	}
	#endregion

	//*************************************
	// Fields 
	//*************************************
	#region Fields

	unsafe CLPKFGrabberBase* m_poGrabber;
	EvreBexChainSync m_lock;

	#endregion
} ;

//*****************************************************************************************
//EOF
