/*
 * Adapts a laser device control to a plugin host: the constructor builds a default table of 240
 * power-map points, subscribes to info from a serial link, registers a settings view, a console
 * view and a wait-for-ready worker thread, and sets every state field to its start value. Private
 * state is read and written through properties that copy the backing field between calls to Lock
 * and Unlock. Events keep their handlers in private delegate fields and are raised through
 * SendInfo and SendError. StartInit runs Init on the thread pool, and GetInterface answers
 * interface queries by reflecting over the runtime type.
 */
using System;
using System.Threading;
using System.Runtime.CompilerServices;

using Infrastructure;

using GALDELIO.Core;
using GALDELIO.Core.Client;

using Laser;


using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;

using GALDELIO.Core.UI.Common;

using GALDELIO.Core.Client.ClientDevice;

using ID = GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.SerialComm;

namespace GALDELIO.Core.IPGYLPB1 {
  public partial class IpgYlpB1Laser : ClientDeviceControl, IPlugin, ILaserIO, Client.IContracts.ILaser, ILaserPointer, IIPG_YLP_B1 {
    // ------------------ variables-------------------
    private int m_ReadTimeOut_ms;

    // ------------------ components ------------------------
    private GALDELIOSerialComm m_GALDELIOSerialComm;
    private FirmwareType m_FirmwareType;

    /// <summary>
    /// Created unsignaled with manual reset, so once set it stays set until something resets it.
    /// </summary>
    private ManualResetEvent m_ManualResetEvent;
    private string m_DeviceResponse;
    /// <summary>
    /// Starts at -1 in the constructor.
    /// </summary>
    private int m_LastDeviceStatusID;

    private bool m_IsOpticalBoosterON = false;
    private bool m_IsMasterOscillatorON = false;

    /// <summary>
    /// The getter copies the field into a local while locked and returns the copy after Unlock, so
    /// the caller gets one consistent value.
    /// </summary>
    private string DeviceResponse {
      get {
        Lock();
        string strResponse = m_DeviceResponse;
        Unlock();
        return strResponse;
      }
      set {
        Lock();
        m_DeviceResponse = value;
        Unlock();
      }
    }

    private int LastDeviceStatusID {
      get {
        Lock();
        int nStatusID = m_LastDeviceStatusID;
        Unlock();
        return nStatusID;
      }
      set {
        Lock();
        m_LastDeviceStatusID = value;
        Unlock();
      }
    }

    private bool OpticalBoosterON {
      get {
        Lock();
        bool bOn = m_IsOpticalBoosterON;
        Unlock();
        return bOn;
      }
      set {
        Lock();
        m_IsOpticalBoosterON = value;
        Unlock();
      }
    }

    private bool MasterOscillatorON {
      get {
        Lock();
        bool bOn = m_IsMasterOscillatorON;
        Unlock();
        return bOn;
      }
      set {
        Lock();
        m_IsMasterOscillatorON = value;
        Unlock();
      }
    }

    /// <summary>
    /// Set to NA here and again in the constructor.
    /// </summary>
    private ID.ModuleID m_ModuleID = ID.ModuleID.NA;

    bool m_bInitialized = false;
    bool m_bConnected = false;

    PowermapPoints m_DefaultPMPoints;

    EventWaitHandle m_evStopWaitThread;
    GALDELIOThread m_pWaitReadyThread;
      
    /// <summary>
    /// Both start at 1.0, and the constructor assigns 1.0 again.
    /// </summary>
    double m_fOldFreq = 1.0;
    double m_fOldPow  = 1.0;

    /// <summary>
    /// These delegate fields back the public events; the add and remove accessors are marked
    /// Synchronized, so changes to a subscriber list are serialized on this instance.
    /// </summary>
    private EventHandler<InfoEventArgs> laserInfoHandlers;
    private DeviceDelegates.SimpleInfo errorCodeHandlers;
    private ILaserIO.LaserStateChangedDelegate laserReadyHandlers;

    private ILaserServiceExt m_pLaserServiceExt;
    private ILaserSecurityExt m_pLaserSecurityExt;
    private string m_strRoleName;

    public PowermapPoints DefaultPowermapPoints {
      get {
        Lock();
        PowermapPoints points = m_DefaultPMPoints;
        Unlock();
        return points;
      }
    }


    // thread save
    public bool Initialized {
      get {
        Lock();
        bool bInitialized = m_bInitialized;
        Unlock();
        return bInitialized;
      }
    }

    // thread save
    public virtual bool Connected {
      get {
        Lock();
        bool bConnected = m_bConnected;
        Unlock();
        return bConnected;
      }
    }

    public virtual event EventHandler<InfoEventArgs> OnLaserInfo {
      [MethodImpl( MethodImplOptions.Synchronized )]
      add {
        laserInfoHandlers += value;
      }
      [MethodImpl( MethodImplOptions.Synchronized )]
      remove {
        laserInfoHandlers -= value;
      }
    }

    public virtual event DeviceDelegates.SimpleInfo EvErrorCode {
      [MethodImpl( MethodImplOptions.Synchronized )]
      add {
        errorCodeHandlers += value;
      }
      [MethodImpl( MethodImplOptions.Synchronized )]
      remove {
        errorCodeHandlers -= value;
      }
    }

    /// <summary>
    /// Does nothing when no handler is attached, so calling it without subscribers is harmless.
    /// </summary>
    private void SendError( string strMsg, Int32 nCode ) {
      if( errorCodeHandlers != null ) {
        errorCodeHandlers( strMsg, nCode );
      }
    }
    private void SendInfo( InfoEventArgs args ) {
      if( laserInfoHandlers != null ) {
        laserInfoHandlers( this, args );
      }
    }

    public IpgYlpB1Laser() 
      : base() {

      m_lock = new object();
      m_bReady = false;

      m_bInitialized = false;
      m_bConnected = false;

      m_pLaserServiceExt  = new LaserServiceExt();
      m_pLaserSecurityExt = new LaserSecurityExt();

      // The constructor argument is 220, but the loops below add 240 points.
      m_DefaultPMPoints = new PowermapPoints( (UInt32)220 );

      // Points for first value 11: second value 5, 10, 15, 20, then 30 through 100 by 10, which is
      // 12 points.
      for( int f = 5; f <= 20; f += 5 ) {
        m_DefaultPMPoints.Add( new PowermapPoint( 11, f ) );
      }

      for( int pow = 30; pow <= 100; pow += 10 ) {
        m_DefaultPMPoints.Add( new PowermapPoint( 11, pow ) );
      }

      // First value 20 through 200 by 10 gives 19 values, each with the same 12 second values, so
      // 228 points are added here.
      for( int e = 20; e <= 200; e += 10 ) {
        for( int f = 5; f <= 20; f += 5 ) {
          m_DefaultPMPoints.Add( new PowermapPoint( e, f ) );
        }
        for( int pow = 30; pow <= 100; pow += 10 ) {
          m_DefaultPMPoints.Add( new PowermapPoint( e, pow ) );
        }
      }

      m_strRoleName       = "";
      m_nInstanceIndex = -1;
      m_nNumber = 0;
      m_fOldFreq = 1.0;
      m_fOldPow = 1.0;

      // The link's OnInfo event is wired to m_GALDELIOSerialComm_OnInfo as soon as the object
      // exists, before any Init call.
      m_GALDELIOSerialComm = new GALDELIO.Core.SerialComm.GALDELIOSerialComm();
      m_GALDELIOSerialComm.OnInfo += new EventHandler<InfoEventArgs>( m_GALDELIOSerialComm_OnInfo );

      // The settings form and its controller get this object, and the form is registered under the
      // ClientDeviceSettings dialog id.
      FormClientDeviceLaserTest frmSettings = new FormClientDeviceLaserTest();
      FormClientDeviceLaserTestController frmSettingsController = new FormClientDeviceLaserTestController( frmSettings, this );
      SetControllerClient( frmSettingsController, this );
      AddClientView( this, ID.DialogID.ClientDeviceSettings, frmSettings );

      // The console form is registered the same way under the ClientConsole dialog id.
      FormClientConsole frm = new FormClientConsole();
      FormClientConsoleController frmController = new FormClientConsoleController( frm, this );
      SetFormViewClient( frmController, this );
      AddClientView( this, ID.DialogID.ClientConsole, frm );

      // Manual reset and initially unsignaled, so once signaled it stays set until it is
      // explicitly reset.
      m_evStopWaitThread = new EventWaitHandle( false, EventResetMode.ManualReset );
      m_ManualResetEvent = new ManualResetEvent( false );

      // TF_WaitForReady is attached to the worker thread here; nothing in this constructor starts
      // the thread.
      m_pWaitReadyThread = new GALDELIOThread();
      AddThreadDelegate( m_pWaitReadyThread, new GALDELIOThread.ThreadDelegateObjParam( TF_WaitForReady ) );

      m_ModuleID = ID.ModuleID.NA;

      this.m_DeviceResponse = string.Empty;

      this.m_LastDeviceStatusID = -1;

      this.m_IsOpticalBoosterON = false;
      this.m_IsMasterOscillatorON = false;

      // Read timeout in milliseconds.
      m_ReadTimeOut_ms = 1000;
    }

    /// <summary>
    /// The match is exact Type equality against the interfaces of the runtime type. For example,
    /// typeof(ILaserPointer) returns this object, while typeof(IpgYlpB1Laser) or a base class
    /// returns null because neither is an interface in the list.
    /// </summary>
    public virtual object GetInterface(Type type) {
			Type              interfaceType  = GetType();
			Type[]            interfaceTypes = interfaceType.GetInterfaces();
			
			bool              existente = false;

			for (int i = 0; i < interfaceTypes.Length; ++i) {
				if (type == (Type)interfaceTypes.GetValue(i)) {
					existente = true;
					break;
				}
			}
			if (existente)
      {
				return this;
			}
			return null;
    }

    /// <summary>
    /// Returns at once; Init runs later on a pool thread with the parameter as its state.
    /// </summary>
    public virtual void StartInit(object parameter) {
      ThreadPool.QueueUserWorkItem( new WaitCallback( Init ), parameter );
    }

    /// <summary>
    /// Empty here, so StartInit has no effect unless a derived class overrides Init.
    /// </summary>
    public virtual void Init(object parameter) {
    }

    public virtual void DeInit() {
    }

    public virtual event ILaserIO.LaserStateChangedDelegate EvWaitLaserReady {
      [MethodImpl( MethodImplOptions.Synchronized )]
      add {
        laserReadyHandlers += value;
      }
      [MethodImpl( MethodImplOptions.Synchronized )]
      remove {
        laserReadyHandlers -= value;
      }
    }

 
    /// <summary>
    /// Unlike RoleName, this getter and setter do not call Lock and Unlock.
    /// </summary>
    public virtual ILaserServiceExt Service {
      get {
        return m_pLaserServiceExt;
      }
      set {
        m_pLaserServiceExt = value;
      }
    }

    public virtual ILaserSecurityExt Security {
      get {
        return m_pLaserSecurityExt;
      }
      set {
        m_pLaserSecurityExt = value;
      }
    }


    public virtual string RoleName {
      get {
        Lock();
        string strRoleName = m_strRoleName;
        Unlock();
        return strRoleName;
      }
      set {
        Lock();
        m_strRoleName = value;
        Unlock();
      }
    }

    /// <summary>
    /// The pulse name is reported as the first power parameter and the pulse-rate name as the
    /// second.
    /// </summary>
    public virtual string PowerParam1Name {
      get {
        return ParamStateNames.Pulse;
      }
    }

    public virtual string PowerParam2Name {
      get {
        return ParamStateNames.PulseRate;
      }
    }

    int m_nNumber;
		int m_nInstanceIndex;

    bool m_bReady = false;
    /// <summary>
    /// Assigned in the constructor before any other state.
    /// </summary>
    object m_lock;
  } // class 
} // namespace
