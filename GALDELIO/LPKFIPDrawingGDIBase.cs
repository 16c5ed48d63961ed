/*
 * Holds a native GDI graphics pointer together with the draw window, calibration and display unit,
 * and guards each property read and write with one monitor so threads never see a half-written
 * value. Both Dispose branches end in the same cleanup.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

using GALDELIOPureIPIF;

internal class LPKFIPDrawingGDIBase : IDisposable
{
	public unsafe LPKFIPDrawingGDIBase(CIPGraphicsGDIIF* pNativeImpl)
	{
		m_pNativeImpl	= pNativeImpl;
		m_lock			= new Object();
		m_pDrawWin		= null;
	}

	public unsafe ValmeVan.IIPDrawWindow DrawWin
	{
		get
		{
			ValmeVan.IIPDrawWindow pDrawWin = null;
			// Copy under the lock, then return outside it, so the monitor is held only for the
			// read.
			Lock();
				pDrawWin = m_pDrawWin;
			Unlock();

			return pDrawWin;
		}
		set
		{
			Lock();
				m_pDrawWin = value;
			Unlock();
		}
	}

	// The calibration and unit the overlays are drawn and measured with.
	public JallaNex.TCalibData CalibData
	{
		get { Lock(); JallaNex.TCalibData calib = m_CalibData; Unlock(); return calib; }
		set { Lock(); m_CalibData = value; Unlock(); }
	}

	public ValmeVan.IIPDisplayProps.EDisplayUnit DisplayUnit
	{
		get { Lock(); ValmeVan.IIPDisplayProps.EDisplayUnit eUnit = m_eDisplayUnit; Unlock(); return eUnit; }
		set { Lock(); m_eDisplayUnit = value; Unlock(); }
	}

	/// <summary>
	/// Each Lock needs a matching Unlock on the same thread, because Monitor.Exit throws
	/// SynchronizationLockException when the thread does not hold m_lock.
	/// </summary>
	protected void Lock()
	{
		Monitor.Enter(m_lock);
	}

	protected void Unlock()
	{
		Monitor.Exit(m_lock);
	}

	// ---------------------------------

	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
	{
		if ( bDisposing )
			DisposeManagedResources();
		else
		{
			DisposeUnmanagedResources();
		}
	}

	private void DisposeUnmanagedResources()
	{
		// m_lock is created as a plain Object, so this test is false for it.
		if ( m_lock is IDisposable )
			((IDisposable) m_lock).Dispose();
	}

	private void DisposeManagedResources()
	{
		DisposeUnmanagedResources();
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
	
	// ---------------------------------
	
	private Object							m_lock;
	private ValmeVan.IIPDrawWindow			m_pDrawWin;
	private unsafe   CIPGraphicsGDIIF*		m_pNativeImpl;
	private JallaNex.TCalibData				m_CalibData;
	private ValmeVan.IIPDisplayProps.EDisplayUnit	m_eDisplayUnit;
}
