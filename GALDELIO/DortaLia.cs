////////////////////////////////////////////////////////////////////////////////
// Dateiname : DortaLia.cs
// Beschreibung : Grafische Ausgabe von digitalen Bildern in einem .NET-Fenster
// Datum: 02.04.2004
////////////////////////////////////////////////////////////////////////////////

using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Runtime.InteropServices;
using System.Diagnostics;
using ValmeVan;

[ComVisible(true)]
public partial class DortaLia : ValmeVan.IIPGraphics, IDisposable
{
	#region Private variables

	private string m_strSettingsFile	;	// Eigenschaften Settings File

	private unsafe CIPCommonGraphicsIF * m_pNativeGraphics		;
	private LPKFIPDrawingGDIBase m_pDrawGDIBase				;
	private JallaNex.IROI m_pROIRef				;
	private ROIChangedCallback m_pROIChangedCallback			;

	private GCHandle m_hROIChangedCallbackHandle				;
	
	ValueType m_lock;

	#endregion

	~DortaLia()
	{
		DoDestroy();
	}

	#region Private methods

	private void	DoDestroy()
	{
		// A default GCHandle converts to IntPtr.Zero, so a handle that was never allocated is
		// skipped here; Free on an unallocated handle would throw InvalidOperationException.
		if	(GCHandle.ToIntPtr(m_hROIChangedCallbackHandle) != IntPtr.Zero)
		{
			m_hROIChangedCallbackHandle.Free();
		}

		if (m_pDrawGDIBase				!= null)	m_pDrawGDIBase				.Dispose();
		if (m_lock						!= null && m_lock is IDisposable)
		{
			((IDisposable)m_lock).Dispose();
		}
	}

	public void Dispose()
	{
		Dispose(true);
		// The finalizer is suppressed only after cleanup has run, so DoDestroy does not run again
		// during garbage collection.
		GC.SuppressFinalize(this);
	}

	/// <summary>
	/// Deletion of the instance of this class
	/// </summary>
	/// <param name="bDeleteManagedResource">
	///		Determines type of deletion:\n
	///		<b>TRUE</b>: Call of destructor from Dispose() method of interface IIPGraphics
	///		(Deleting objects as well managed as unmanaged resources)
	///		<b>FALSE</b>: Call of "default" destructor (Only deletion of unmanaged resources) \n
	/// </param>
	protected	virtual void	Dispose(bool bDeleteManagedResource)
	{
		if	(bDeleteManagedResource)
		{
			// Auszuführender Code bei gewolltem Aufruf des Destruktors (Über die Dispose()-Methode)
			DoDestroy();
		}
		else
		{
			// Auszuführender Code bei ungewolltem Verlust des Objektes (durch Garbage Collection)
			DoDestroy();
		}
	}

	#endregion

	#region IIPGraphics Members

	public virtual JallaNex.TCalibData CalibData
	{
		get
		{
			JallaNex.TCalibData calib;
			calib = m_pDrawGDIBase.CalibData;
			return calib;
		}
		set { m_pDrawGDIBase.CalibData = value; }
	}

	public virtual ValmeVan.IIPDrawWindow DrawWin
	{
		get
		{
			ValmeVan.IIPDrawWindow win;
			win = m_pDrawGDIBase.DrawWin;
			return win;
		}
		set { m_pDrawGDIBase.DrawWin = value; }
	}

	public virtual ValmeVan.IIPDisplayProps.EDisplayUnit DisplayUnit
	{
		get { return m_pDrawGDIBase.DisplayUnit; }
		set { m_pDrawGDIBase.DisplayUnit = value; }
	}

	public virtual void DrawOverlay(Graphics pGraphics)
	{
		ValmeVan.IIPDrawWindow pWin = DrawWin;
		int nW = 0, nH = 0;
		if (pWin == null)
			return;
		pWin.GetImgSize(ref nW, ref nH);
		unsafe
		{
			CIPCommonGraphicsIF.Draw(m_pNativeGraphics, pGraphics, nW, nH, pWin.ImgZoom, pWin.displayposoffs, CalibData, ROIRef);
		}
	}

	public virtual int StartCopyImgRegion()
	{
		return -1;
	}

	public virtual void AbortCopyImgRegion()
	{
	}

	public virtual Rectangle GetImgCopyRegion()
	{
		Rectangle rect = new Rectangle();

		return rect;
	}

	//Event which is provided for external bindings
	public virtual event DeviceDelegates.ValueChangedDelegate<Rectangle> EvImgCopyRegionChanged;

	//Event wrapper functions
	protected virtual void raise_EvImgCopyRegionChanged(Rectangle value0)
	{
		// Copy the delegate to a local so that a handler removed between the null check and the
		// call cannot cause a null invocation.
		DeviceDelegates.ValueChangedDelegate<Rectangle> temp = null;
		temp = EvImgCopyRegionChanged;
		if (!(temp == null))
		{
			temp(value0);
		}
	}

	public virtual JallaNex.IROI ROIRef
	{
		get
		{
			JallaNex.IROI roi = null;

			// Waits at most 10 ms for the lock; on timeout the getter returns null, so callers
			// must handle a null ROI.
			if (LockTimed(10))
			{
				roi = m_pROIRef;
				Unlock();
			}
			else
			{
				Trace.TraceInformation("DortaLia::ROIRef::get: Failed to acquire lock (ThreadID: {0}!",
							new object[] { Thread.CurrentThread.ManagedThreadId });
			}

			return	roi;
		}
		set
		{
			Lock();
			m_pROIRef = value;
			Unlock();
		}
	}

	public virtual double[] DrawCircleDiams
	{
		get
		{
			unsafe
			{
				return CIPCommonGraphicsIF.Settings(m_pNativeGraphics).aCircles.ConvertAll(c => c[0]).ToArray();
			}
		}
		set
		{
			// Each diameter is written through this class's indexer, so array position i goes to
			// indexer slot i.
			for	(int i = 0; i < value.Length; i++)
			{
				this[i] = value[i];
			}
		}
	}

	private delegate void ROIChangedCallback(ValmeVan.IP_SIZE roi);

	public virtual string SettingsFile
	{
		get
		{
			string strSetting = null;
			Lock();
			// The value is copied while the lock is held, so the returned string is a separate
			// instance from the field.
			strSetting = String.Copy(m_strSettingsFile);
			Unlock();
			return strSetting;
		}
		set
		{
			Lock();
			try
			{
				m_strSettingsFile = String.Copy(value);
			}
			finally
			{
				Unlock();
			}
		}
	}

	/// <summary>
	/// The timeout is in milliseconds; Unlock may only follow a true result, because Monitor.Exit
	/// without ownership throws SynchronizationLockException.
	/// </summary>
	private	bool	LockTimed(int			nTimeout)
	{
		bool acquired = Monitor.TryEnter(m_lock, nTimeout);
		return acquired;
	}

	private	void	Lock()
	{
		Monitor.Enter(m_lock);
	}

	private	void	Unlock()
	{
		// Must run on the same thread that called Lock or a successful LockTimed.
		Monitor.Exit(m_lock);
	}

	#endregion
};


[ComVisible(true)]
public partial class LPKFIPManualMeasureGDI : ValmeVan.IIPManualMeasure, IDisposable
{
	#region Private variables

	private unsafe CIPManualMeasureIF * m_pNativeMM		;
	private LPKFIPDrawingGDIBase m_pDrawGDIBase			;

	private MousePosChangedCallback m_pMousePosChangedCallback	;
	private GCHandle m_hMousePosChangedCallbackHandle			;
	
	ValueType m_lock;

	#endregion

	~LPKFIPManualMeasureGDI()
	{
		DoDestroy();
	}

	#region Private methods

	private void	DoDestroy()
	{
		// A default GCHandle converts to IntPtr.Zero, so a handle that was never allocated is not
		// freed.
		if	(GCHandle.ToIntPtr(m_hMousePosChangedCallbackHandle) != IntPtr.Zero)
		{
			m_hMousePosChangedCallbackHandle.Free();
		}

		if (m_pDrawGDIBase				!= null)	m_pDrawGDIBase.Dispose();
		if (m_lock						!= null && m_lock is IDisposable)
		{
			((IDisposable)m_lock).Dispose();
		}
	}

	public void Dispose()
	{
		Dispose(true);
		// The finalizer is suppressed only after cleanup has run, so DoDestroy does not run again
		// during garbage collection.
		GC.SuppressFinalize(this);
	}

	/// <summary>
	/// Deletion of the instance of this class
	/// </summary>
	/// <param name="bDeleteManagedResource">
	///		Determines type of deletion:\n
	///		<b>TRUE</b>: Call of destructor from Dispose() method of interface IIPGraphics
	///		(Deleting objects as well managed as unmanaged resources)
	///		<b>FALSE</b>: Call of "default" destructor (Only deletion of unmanaged resources) \n
	/// </param>
	protected	virtual void	Dispose(bool bDeleteManagedResource)
	{
		if	(bDeleteManagedResource)
		{
			// Auszuführender Code bei gewolltem Aufruf des Destruktors (Über die Dispose()-Methode)
			DoDestroy();
		}
		else
		{
			// Auszuführender Code bei ungewolltem Verlust des Objektes (durch Garbage Collection)
			DoDestroy();
		}
	}

	#endregion

	#region IIPManualMeasure interface

	public virtual JallaNex.TCalibData CalibData
	{
		get
		{
			JallaNex.TCalibData calib;
			calib = m_pDrawGDIBase.CalibData;
			return calib;
		}
		set { m_pDrawGDIBase.CalibData = value; }
	}

	public virtual ValmeVan.IIPDrawWindow DrawWin
	{
		get
		{
			ValmeVan.IIPDrawWindow win;
			win = m_pDrawGDIBase.DrawWin;
			return win;
		}
		set { m_pDrawGDIBase.DrawWin = value; }
	}

	public virtual ValmeVan.IIPDisplayProps.EDisplayUnit DisplayUnit
	{
		get { return m_pDrawGDIBase.DisplayUnit; }
		set { m_pDrawGDIBase.DisplayUnit = value; }
	}

	public virtual void DrawOverlay(Graphics pGraphics)
	{
	}

	//Event which is provided for external bindings
	public virtual event ValmeVan.IIPManualMeasure.MousePosChangedDelegate EvMousePosChanged;

	//Event wrapper functions
	protected virtual void raise_EvMousePosChanged(double value0, double value1, double value2, double value3)
	{
		// Copy the delegate to a local so that a handler removed after the null check is still not
		// null when invoked.
		ValmeVan.IIPManualMeasure.MousePosChangedDelegate temp = null;
		temp = EvMousePosChanged;
		if (!(temp == null))
		{
			temp(value0, value1, value2, value3);
		}
	}

	/// <summary>
	/// Each mouse position arrives twice: once in machine units and once in pixels.
	/// </summary>
	private delegate void MousePosChangedCallback(ValmeVan.IP_DBLPOINT ptMachineUnit, ValmeVan.IP_DBLPOINT ptPixel);

	private	void	Lock()
	{
		Monitor.Enter(m_lock);
	}

	private	void	Unlock()
	{
		Monitor.Exit(m_lock);
	}

	#endregion

};
