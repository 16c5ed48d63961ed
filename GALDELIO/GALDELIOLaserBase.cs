/***********************************************************
* std inc
***********************************************************/
using System;
using System.Runtime.InteropServices;
using Microsoft.VisualC;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client;
using Laser;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
/***********************************************************
* internal inc
***********************************************************/
using Infrastructure;


/** defines device providing an interface of a laser*/
public abstract partial class GALDELIOLaserBase : ILaserIO, IClientDialog, IDeviceDiagnostics, IDisposable
   {
   /// <summary>
   /// Sets defaults before any role, index or native pointer is assigned: role "NoRoleDefined",
   /// native pointer null, the three m_fOld* values at -1, not ready, and no default powermap
   /// points. The wait thread is created here and bound to TF_WaitForReady, so
   /// StartWaitForLaserReady can run it later.
   /// </summary>
   public unsafe GALDELIOLaserBase()
      {
		// Boxing an IntPtr into the ValueType field gives one heap object, which Monitor.Enter and
		// Monitor.Exit in Lock and Unlock both use. While this field is null, those two methods do
		// nothing.
		m_lock = new IntPtr();
		m_strRoleName = "NoRoleDefined";
		m_nInstanceIndex = -1; //-1 means not set yet!
		m_pNativeImpl = null;
	    m_pLaserServiceExt = new LaserServiceExt();
	    m_pLaserSecurityExt = new LaserSecurityExt();
	    m_fOldFreq = -1;
	    m_fOldPow = -1;
	    m_fOldPCIVal = -1;
	    m_bReady = false;
	    m_pWaitReadyThread = new GALDELIOThread();
        m_pWaitReadyThread.OnThreadDelegateObjParam += this.TF_WaitForReady;
        // Manual reset means that once AbortAsyncFunctions signals the event, it stays signaled
        // until StartWaitForLaserReady resets it.
        m_evStopWaitThread = new System.Threading.EventWaitHandle(false, System.Threading.EventResetMode.ManualReset);
        m_pDefaultPMPoints = null;
	    }
    
    /// <summary>
    /// Reads the native pointer under the lock and wraps it. While m_pNativeImpl is null, the
    /// result equals IntPtr.Zero.
    /// </summary>
    public unsafe System.IntPtr GetLaserIO() //const
	   {
		 Lock();
		 System.IntPtr phRes = new IntPtr(m_pNativeImpl);
		 Unlock();
		 return phRes;
	   }
    
    /// <summary>
    /// Compares the requested type for exact equality. LaserServiceExt and LaserSecurityExt return
    /// the objects behind Service and Security; any other type, including interfaces those classes
    /// implement, goes to GetInterfaceImpl together with this instance.
    /// </summary>
    public virtual System.Object GetInterface(System.Type type)
       {
       if (type.Equals(typeof(LaserServiceExt)))
           {
           return Service;
           }
       if (type.Equals(typeof(LaserSecurityExt)))
           {
           return Security;
           }
      return new Infrastructure.GetInterfaceImpl().op_FunctionCall(type,this);
	   }
    
    
    
    public abstract string PowerParam2Name
	   {
		get;
		}
    
	public virtual System.String RoleName
	   {
		get
		   {
           System.String strRoleName = null;
		   Lock();
		   // Returns a new string instance copied under the lock, so callers never hold the
		   // field's own instance.
		   strRoleName = System.String.Copy(m_strRoleName);
		   Unlock();
		   return strRoleName;
		   }
		set
		   {
		   Lock();
		   // String.Copy throws ArgumentNullException for a null value, so null cannot be stored
		   // as the role name.
		   m_strRoleName = System.String.Copy(value);
		   Unlock();
		   }
		}
	
	public virtual int InstanceIndex
	   {
		get
		   {
		   Lock();
		   int nInstanceIndex = m_nInstanceIndex;
		   Unlock();
		   return nInstanceIndex;
		   }
		set
		   {
		   Lock();
		   m_nInstanceIndex = value;
		   Unlock();
		   }
		}
   public virtual int Number
	   {
		get
		   {
		   Lock();
		   int nNumber = m_nNumber;
		   Unlock();
		   return nNumber;
		   }
        set
		   {
		   Lock();
		   m_nNumber = value;
		   Unlock();
		   }
		}
   
   /// <summary>
   /// Raw pointer to the native laser object. It starts null, and GetLaserIO hands it out as an
   /// IntPtr.
   /// </summary>
   protected unsafe LaserIO* m_pNativeImpl;

   public virtual ILaserServiceExt Service
	   {
		get
		   {
		   ILaserServiceExt pRes = null;
		   Lock();
		   pRes = m_pLaserServiceExt;
		   Unlock();
		   return pRes;
		   }
		}
   public virtual ILaserSecurityExt Security
	   {
        get
		   {
		   ILaserSecurityExt pRes = null;
		   Lock();
		   pRes = m_pLaserSecurityExt;
		   Unlock();
		   return pRes;
		   }
		}
    public virtual System.Boolean Ready
	   {
        [return:MarshalAs(UnmanagedType.U1)]
		get
		   {
		   Lock();
		   bool bReady = m_bReady;
		   Unlock();
		   return bReady;
		   }
		}
    
    /// <summary>
    /// Starts the wait thread only when it is not already running, so calls made while a wait is in
    /// progress are ignored. Resetting the stop event first clears a signal left by an earlier
    /// AbortAsyncFunctions; otherwise a new wait could be told to stop at once. The 100000 passed
    /// here matches WAIT_LASER_READY_TIMEOUT.
    /// </summary>
    public virtual void StartWaitForLaserReady()
        {
        if (m_pWaitReadyThread.IsThreadRunning() == false)
            {
            m_evStopWaitThread.Reset();
            m_pWaitReadyThread.Start(true, 100000u, false, null);
            }
        }
    public virtual event ILaserIO.LaserStateChangedDelegate EvWaitLaserReady;
    /// <summary>
    /// Copies the delegate to a local before the null check, so a handler removed on another thread
    /// between the check and the call cannot cause a NullReferenceException. The other raise
    /// methods below use the same pattern.
    /// </summary>
    protected virtual void raise_EvWaitLaserReady([MarshalAs(UnmanagedType.Interface)]ILaserIO value0, [MarshalAs(UnmanagedType.U1)]bool value1)
        {
        var eh = EvWaitLaserReady;
        if ( eh != null )
            {
            eh(value0, value1);
            }
        }
    /// <summary>
    /// Only signals m_evStopWaitThread; it does not join or start the wait thread.
    /// </summary>
    public virtual void AbortAsyncFunctions()
    {
    m_evStopWaitThread.Set();
    }
   
    public virtual event EventHandler<InfoEventArgs> OnLaserInfo;
    protected virtual void raise_OnLaserInfo(Object value0, InfoEventArgs value1)
        {
        var eh = OnLaserInfo;
        if (eh != null)
            {
            eh(value0, value1);
            }
        }
    public virtual event DeviceDelegates.SimpleInfo EvErrorCode;
    protected virtual void raise_EvErrorCode([MarshalAs(UnmanagedType.LPWStr)]System.String value0, [MarshalAs(UnmanagedType.I4)]int value1)
        {
        var eh = EvErrorCode;
        if (eh != null)
            {
            eh(value0, value1);
            }
        }
   
    public virtual string PowerParam1Name
        {
        get
            {
            // Fixed label, whereas PowerParam2Name is left to subclasses.
            string strPowerParam1 = "Frequency [KHz]";
            return strPowerParam1;
            }
        }

    protected PowermapPoints m_pDefaultPMPoints;
    public virtual PowermapPoints DefaultPowermapPoints
        {
        get
            {
            PowermapPoints pRes = null;
            Lock();
            pRes = m_pDefaultPMPoints;
            Unlock();
            return pRes;
            }
        }

    /// <summary>
    /// Stores the flag and raises EvWaitLaserReady only on a change. With Ready false,
    /// SetReady(true) stores true and raises (this, true); a second SetReady(true) does nothing.
    /// The event is raised after Unlock, so handlers do not run inside the lock.
    /// </summary>
    public void SetReady([MarshalAs(UnmanagedType.U1)]bool bReady)
        {
        if (bReady != Ready) 
           {
           Lock();
           m_bReady = bReady;
           Unlock();
           raise_EvWaitLaserReady(this, bReady);
           }
        }

    /// <summary>
    /// Runs on the wait thread. After WaitForLaserReady returns, it raises EvWaitLaserReady with
    /// the current Ready value rather than the call's result, and it raises the event whether or
    /// not the value changed.
    /// </summary>
    private void TF_WaitForReady(uint nTimeout, System.Object pObj)
        {
        int result = WaitForLaserReady();
        raise_EvWaitLaserReady(this, Ready);
        }
    
    /// <summary>
    /// Monitor is reentrant, so a thread that already holds the lock can call other locked members
    /// without blocking. Every Enter must be matched by an Exit on the same thread.
    /// </summary>
    protected void Lock()
        {
        if(m_lock != null)
            {
            System.Threading.Monitor.Enter(m_lock);
            }
        }
    protected void Unlock()
        {
        if (m_lock != null)
            {
            System.Threading.Monitor.Exit(m_lock);
            }
        }
    protected bool m_bReady;
    protected double m_fOldFreq;
    protected double m_fOldPow;
    protected double m_fOldPCIVal;
    protected System.String m_strRoleName;
    protected int m_nInstanceIndex;
    protected int m_nNumber;
    protected LaserServiceExt m_pLaserServiceExt;
    protected LaserSecurityExt m_pLaserSecurityExt;
    protected System.Threading.EventWaitHandle m_evStopWaitThread;
    protected GALDELIOThread m_pWaitReadyThread;
    protected static int WAIT_LASER_READY_TIMEOUT = 100000;
    protected System.ValueType m_lock;

    /// <summary>
    /// Both branches end in ReleaseResources, so the same cleanup runs whatever bDisposing is.
    /// </summary>
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool bDisposing)
        {
        if (bDisposing != false)
            {
            DisposeManaged();
            }
        else
            {
            ReleaseResources();
            }
        }
#pragma warning disable 

    /// <summary>
    /// Disposes, in this order, the service and security extensions, the wait thread, the stop
    /// event, the default points if they implement IDisposable, and the lock object if it does.
    /// Setting m_lock to null afterwards turns Lock and Unlock into no-ops, so later property calls
    /// run without locking. The other fields keep their references.
    /// </summary>
    private void ReleaseResources()
        {
        IDisposable thisCDisposableHandle4;
        IDisposable thisCDisposableHandle3;
        IDisposable thisCDisposableHandle2;
        IDisposable thisCDisposableHandle1;
        IDisposable thisCDisposabl;
        IDisposable thisCDisposableHandle;
        if (m_pLaserServiceExt != null)
            {
            thisCDisposableHandle4 = m_pLaserServiceExt;
            if (thisCDisposableHandle4 != null)
                {
                thisCDisposableHandle4.Dispose();
                }
            }
        if (m_pLaserSecurityExt != null)
            {
            thisCDisposableHandle3 = m_pLaserSecurityExt;
            if (thisCDisposableHandle3 != null)
                {
                thisCDisposableHandle3.Dispose();
                }
            }
        if (m_pWaitReadyThread != null)
            {
            thisCDisposableHandle2 = m_pWaitReadyThread;
            if (thisCDisposableHandle2 != null)
                {
                thisCDisposableHandle2.Dispose();
                }
            }
        if (m_evStopWaitThread != null)
            {
            thisCDisposableHandle1 = m_evStopWaitThread;
            if (thisCDisposableHandle1 != null)
                {
                thisCDisposableHandle1.Dispose();
                }
            }
        if (m_pDefaultPMPoints != null)
            {
            thisCDisposabl = m_pDefaultPMPoints as IDisposable;
            if (thisCDisposabl != null)
                {
                thisCDisposabl.Dispose();
                }
            }
        if (m_lock != null)
            {
            thisCDisposableHandle = (m_lock as IDisposable);
            if (thisCDisposableHandle != null)
                {
                thisCDisposableHandle.Dispose();
                }
            }
        m_lock = null;
        }

#pragma warning restore

    /// <summary>
    /// Disposes through the shared path and tells the garbage collector that finalization is no
    /// longer needed.
    /// </summary>
    public void Dispose()
        {
        Dispose(true);
        GC.SuppressFinalize(this);
        }

    private void DisposeManaged()
        {
        ReleaseResources();
        }

}
