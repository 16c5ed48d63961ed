/*
 * Wraps one boxed value as a monitor object, so callers bracket shared work between Lock and
 * Unlock, and each Lock must be paired with an Unlock on the same thread.
 */
using System;

using System.Threading;

public class CLPKFBAResLocker : IDisposable
{

	private ValueType m_lock;

	public CLPKFBAResLocker()
	{
		System.ValueType f;
		IntPtr n;
		n = default(IntPtr);
		// Boxed once here and stored, so Lock and Unlock both pass the same object to Monitor.
		f = (System.ValueType)n;
		m_lock = f;
	}
	private void Cleanup()
	{
		IDisposable f = (object)m_lock as IDisposable;
		if (f != null)
		{
			f.Dispose();
		}
	}
	private void Destroy()
	{
		Cleanup();
	}
	public void Lock()
	{
		Monitor.Enter(m_lock);
	}
	public void Unlock()
	{
		Monitor.Exit(m_lock);
	}
	protected virtual void Dispose(bool f)
	{
		if (f)
		{
			Destroy();
		}
		else
		{
			Cleanup();
		}
	}
	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}
