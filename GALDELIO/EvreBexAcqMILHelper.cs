using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using EvreBex;
using JallaNex;

//*****************************************************************************************

class EvreBexAcqMILHelper : IImgAcqMILHelper, IDisposable
{
	//*************************************
	// Methods / Properties 
	//*************************************
	#region Methods / Properties

	#region Construction / Destruction

	unsafe public EvreBexAcqMILHelper(CLPKFMILImgAcqIF* pMilImgAcq)
	{
		// The native acquisition pointer is stored unchecked and is exposed to derived classes
		// through the protected field.
		m_pMilImgAcq = pMilImgAcq;
	}

	#region IDisposable implementation
	// Implement IDisposable.
	// Do not make this method virtual.
	// A derived class should not be able to override this method.
	public void Dispose()
	{
		// Both Dispose and the finalizer reach only the empty CleanupFN, so the acquisition
		// interface pointer is never released by this class.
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
	~EvreBexAcqMILHelper()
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

	//*************************************
	// Fields 
	//*************************************
	#region Fields

	protected unsafe CLPKFMILImgAcqIF* m_pMilImgAcq;

	#endregion
} ;

//*****************************************************************************************
//EOF
