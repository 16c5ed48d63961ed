using System;
using System.Threading;

// The access lock that a client of the image chain holds across several calls (LockAccess to
// ReleaseAccess).
internal class EvreBexChainEASync : IDisposable
{
	private object m_lock = new object();

	public void EALock()
	{
		Monitor.Enter(m_lock);
	}

	public void EAUnlock()
	{
		Monitor.Exit(m_lock);
	}

	public void Dispose()
	{
	}
}
