/*
 * Wraps a single static lock object that every instance shares, offering blocking and timed
 * acquisition through Monitor. LPKFICFreeSync is empty, so disposal and finalization release
 * nothing.
 */
using System;
using System.Threading;

internal class EvreBexChainSync : IDisposable
{
    static System.ValueType m_lock = IntPtr.Zero;
	
	public EvreBexChainSync()
	{
	}

	private void Janus_Conversion_Helper1()
	{
		LPKFICFreeSync();
	}

	~EvreBexChainSync()
	{
		Janus_Conversion_Helper1();
	}

	private void LPKFICFreeSync()
	{
	}

	public Boolean LPKFICLockTimed(int nTimeout)
	{
		// Returns false if the lock is not taken within nTimeout milliseconds.
		return Monitor.TryEnter(m_lock, nTimeout);
	}

	public void LPKFICLock()
	{
		Monitor.Enter(m_lock);
	}

	public void LPKFICUnlock()
	{
		Monitor.Exit(m_lock);
	}

	protected virtual void Dispose(bool disposing)
	{
		if (disposing == true)
		{
			Janus_Conversion_Helper1();
		}
		else
		{
			LPKFICFreeSync();
		}
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}
