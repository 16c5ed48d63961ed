/*
 * Fetches a native camera-configuration manager pointer from Module1 while holding a lock from an
 * EvreBexChainSync instance, and follows the dispose pattern.
 */
using System;
using System.Data.SqlClient;

using System.Drawing.Imaging;

internal class LPKFHWLayerObjAcc : IDisposable
{
	private EvreBexChainSync m_lock;

	public LPKFHWLayerObjAcc()
	{
		m_lock = new EvreBexChainSync();
	}

	private void ReleaseUnmanaged()
	{
	}

	private void ReleaseManaged()
	{
		ReleaseUnmanaged();
	}

	unsafe public IntPtr GetCameraConfigManager()
	{
		Lock();
		IntPtr ptCamCfg;
		unsafe
		{
			// The native pointer is cast to IntPtr so callers can hold it without unsafe code.
			ptCamCfg = (IntPtr)Module1.GetCamCfgMgr();
		}
		Unlock();
		return ptCamCfg;
	}


	// implementation of members
	// methods
	protected void Lock()
	{
		m_lock.LPKFICLock();
	}

	protected void Unlock()
	{
		m_lock.LPKFICUnlock();
	}

	// IDisposable members

	protected virtual void Dispose(bool bDisposing)
	{
		if (bDisposing)
		{
			// ReleaseManaged also calls ReleaseUnmanaged, so explicit disposal covers both paths.
			ReleaseManaged();
		}
		else
		{
			ReleaseUnmanaged();
		}
	}

	public void Dispose()
	{
		Dispose(true);
		System.GC.SuppressFinalize(this);
	}

}
