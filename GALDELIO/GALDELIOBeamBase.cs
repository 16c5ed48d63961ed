/*
 * Drives one laser beam. It builds or reuses a laser plugin and an optional power sensor plugin
 * for a configured role, wires them into a client and a power map, and offers power control and
 * measurement on top of them. Init can be called directly, through InitEx, or on a pool thread via
 * StartInit; it creates the logger, resolves plugins through static role-keyed registries shared
 * by all beams, calls initClient and reports through OnInitReady, and DeInit undoes these steps.
 * Power is set or read by mapping between watts and the laser's control input with the power map
 * at the current frequency. Measurements repeat sensor readings until three consecutive
 * differences fall under a tolerance, either on the caller's thread or on a worker thread that
 * reports through EvPowerMeasurementReady, and most instance state is read and written under a
 * per-instance monitor taken through Lock and Unlock.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using DeviceError;
using Infrastructure;
using Laser;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Client.IContracts.Enumerations;

internal unsafe abstract partial class GALDELIOBeamBase : IBeamIO, IPowermapBuilder, IDeviceBase, IDisposable
{
    /// <summary>
    /// Parameters handed to TF_PowerMeasure through the worker thread's object argument. With
    /// bCheck false, fPowerControlInput is a raw control input; with bCheck true it is a nominal
    /// power in watts that goes through SetPower.
    /// </summary>
    private class PowerMeasureParams
    {
        public double fFreq;
        public double fPowerControlInput;
        public uint nStabilizeTime;
        public bool bCheck;
    }

    /// <summary>
    /// Stability tolerance in watts between two consecutive sensor readings in
    /// MeasurePower_Internal. It is static and writable, so a change applies to every beam
    /// instance.
    /// </summary>
    protected static double MAX_POWER_DIFF = 0.05;
    /// <summary>
    /// Bounds the passes after the baseline sample. The first pass waits nStabilizeTime and the
    /// other 44 wait a fifth of it each, so the waiting alone adds up to about 9.8 times
    /// nStabilizeTime, plus the time each sample takes.
    /// </summary>
    protected static int MAX_POWER_MEASURE_RETRIES = 45;
    #region thread params

    /// <summary>
    /// Written by StartConnect just before the connect thread starts, and copied by TF_Connect
    /// under the lock.
    /// </summary>
    protected bool m_bWaitForLaserReady;
    #endregion

    /// <summary>
    /// Manual-reset event that aborts a running measurement. AbortAsyncFunctions sets it and the
    /// asynchronous Start methods reset it before launching the thread, so it stays signaled
    /// between those calls.
    /// </summary>
    protected EventWaitHandle m_evStopPowerMeasureThread;
    /// <summary>
    /// Created by Init and stopped and disposed by DeInit; while it is null, Log writes to Trace
    /// only.
    /// </summary>
    protected GALDELIOLogger m_pLogger;

    /// <summary>
    /// Kept so DeInit can unsubscribe exactly the handlers Init attached. They stay null when Init
    /// reuses a laser that is already registered.
    /// </summary>
    protected EventHandler<InfoEventArgs> m_pInfoEvHandlerDel;
    protected DeviceDelegates.SimpleInfo m_pErrorEvHandlerDel;

    /// <summary>
    /// Per-instance monitor object. The constructor boxes IntPtr.Zero into it and ReleaseResources
    /// sets it to null, after which Lock and Unlock do nothing. Monitor is reentrant, so nested
    /// Lock calls on one thread, such as MeasurePower_Once calling SetPower, which reads Laser, do
    /// not deadlock.
    /// </summary>
    protected ValueType m_lock;

    /// <summary>
    /// Enters the monitor only while the lock object exists. Every Lock in this class is followed
    /// by an Unlock in the same method.
    /// </summary>
    protected void Lock()
    {
        if (null != m_lock)
        {
            Monitor.Enter(m_lock);
        }
    }

    protected void Unlock()
    {
        if (null != m_lock)
        {
            Monitor.Exit(m_lock);
        }
    }

    /// <summary>
    /// Writes to Trace first, so the message is recorded even before Init creates the logger or
    /// after DeInit disposes it.
    /// </summary>
    protected void Log(IError error)
    {
        Trace.TraceInformation(error.Descr);

        if (null != m_pLogger)
        {
            m_pLogger.WriteAsync(error);
        }
    }

    protected void Log(string strMsg)
    {
        Trace.TraceInformation(strMsg);

        if (null != m_pLogger)
        {
            m_pLogger.WriteAsync(strMsg);
        }
    }

    /// <summary>
    /// Turns laser info events into error containers. InfoError becomes FATAL and is also raised
    /// through OnError; any other info type becomes WARN and is only logged. In every case the
    /// original event is forwarded unchanged through OnInfo, with the laser as sender.
    /// </summary>
    protected void LaserInfoHandler(object sender, InfoEventArgs args)
    {
        IError.ELevel lErrorLevel = new IError.ELevel();
        CErrorContainer error = null;

        if (args.InfoType == InfoType.InfoError)
        {
            lErrorLevel = IError.ELevel.FATAL;
        }
        else
        {
            lErrorLevel = IError.ELevel.WARN;
        }
        DateTime now = DateTime.Now;
        error = new CErrorContainer(new CError(args.InfoCodeDescription,
                                                         lErrorLevel,
                                                         args.InfoCode,
                                                         args.SubSystemDescription,
                                                         now,
                                                         -1,
                                                         args.ModuleDescription));
        Log(error.Errors[0]);

        if (lErrorLevel == IError.ELevel.FATAL)
        {
            raise_OnError(error);
        }

        raise_OnInfo(sender, args);
    }

    /// <summary>
    /// Handler for the laser's error-code event. Each report is logged as FATAL and raised through
    /// OnError; unlike LaserInfoHandler, it does not raise OnInfo.
    /// </summary>
    protected void LaserErrorHandler(string strMsg, int nCode)
    {
        CErrorContainer error = null;

        // Create error and logging
        DateTime now = DateTime.Now;
        CErrCode lErrCode = new CErrCode(nCode, strMsg);
        error = new CErrorContainer(new CError(strMsg,
                                            IError.ELevel.FATAL,
                                            lErrCode,
                                            now,
                                            1260,
                                            @".\GALDELIOBeamBase.cpp"));
        Log(error.Errors[0]);

        // Forward Error
        raise_OnError(error);
    }

    /// <summary>
    /// Worker threads created in the constructor with TF_Connect and TF_PowerMeasure as their
    /// bodies. StartConnect and the asynchronous power methods start them only when they are not
    /// already running.
    /// </summary>
    private Infrastructure.GALDELIOThread m_pConnectThread;

    private Infrastructure.GALDELIOThread m_pPowerMeasureThread;

    /// <summary>
    /// Body of the connect thread. The flag is copied under the lock so that Connect itself runs
    /// without holding the monitor.
    /// </summary>
    private void TF_Connect(uint nTimeout, object pObj)
    {
        Lock();
        bool bWaitForLaserReady = m_bWaitForLaserReady;
        Unlock();

        int nRetVal = Connect(bWaitForLaserReady);
    }

    /// <summary>
    /// Body of the measurement thread. fPower starts at -1.0 and keeps that value only when
    /// MeasurePower_Internal returns before sampling, such as 3030 when not connected; otherwise it
    /// receives the clamped reading. The result is delivered through EvPowerMeasurementReady on
    /// this worker thread.
    /// </summary>
    private void TF_PowerMeasure(uint nTimeout, object pObj)
    {
        PowerMeasureParams pPowerMeasureParams = null;
        int lRes = 0;
        double fPower = -1.0;

        pPowerMeasureParams = (PowerMeasureParams)pObj;

        lRes = MeasurePower_Internal(pPowerMeasureParams.fFreq,
                                  pPowerMeasureParams.fPowerControlInput,
                                  pPowerMeasureParams.nStabilizeTime,
                                  ref fPower,
                                  pPowerMeasureParams.bCheck);

        raise_EvPowerMeasurementReady(this, fPower, lRes);
    }

    protected bool m_bCreatedInternal;
    #region Internal objects
    /// <summary>
    /// Both fields are assigned by the Laser setter. The Laser getter, GetInterface's fallback and
    /// the dialog and diagnostics interfaces use m_pLaser. initClient, exitClient, DeInit and the
    /// ILaserIO branch of GetInterface use m_pLaserIO.
    /// </summary>
    protected GALDELIOLaserBase m_pLaser;
    /// <summary>
    /// While this pointer is null, MeasurePower_Once returns 1300; it is read under the lock
    /// through GetBeamImpl.
    /// </summary>
    protected BeamIO* m_pBeamImpl;
    /// <summary>
    /// Either reused from the static sensor registry or created in Init. It stays null when no
    /// sensor is configured or when a laser-controlled sensor cannot bind to the laser; the
    /// measuring methods then return 3100 or do nothing.
    /// </summary>
    protected IPowerSensorIO m_pPowerSensor;
    /// <summary>
    /// Owned by this beam: created in the constructor and disposed in ReleaseResources, after which
    /// the IPowermap members return their null-guard values. m_pPowermapIF refers to the same
    /// object through its interface.
    /// </summary>
    protected GALDELIOPowermapNET m_pPowermap;
    private IPowermap m_pPowermapIF;
    /// <summary>
    /// Init stores the parameter object here after rewriting its power sensor descriptor in place
    /// according to the sensor switcher.
    /// </summary>
    protected GALDELIOLaserPluginInitParam m_pParams;
    #endregion
    /// <summary>
    /// Set only at the end of a successful Init and cleared by DeInit. It decides whether DeInit
    /// shuts down the client and unregisters the beam, and a second Init first runs DeInit.
    /// </summary>
    private bool m_bInitialized;
    protected string m_strRoleName;
    /// <summary>
    /// Stays -1 until InitEx sets it. RegisterBeam and UnRegisterBeam use it as the key in the
    /// global beam list, so it has to keep the same value between those two calls.
    /// </summary>
    protected int m_nInstanceIndex;
    /// <summary>
    /// Copied into ClientInitParameter.InstanceIndex by Init; it stays -1 unless set through the
    /// Number property.
    /// </summary>
    protected int m_nNumber;
    protected IPlugin m_pPluginIF;
    protected IClientDialog m_pClientDlgIF;
    protected IDeviceBase m_pDevBaseIF;
    protected IDeviceDiagnostics m_pDevDiagIF;
    protected ILaserIO m_pLaserIO;

    /// <summary>
    /// Static registries shared by every beam in the process, keyed by the "Role_InstanceIndex"
    /// strings built in Init, so beams configured with the same key share one laser or sensor
    /// object. Access goes through m_mapLock, and the first registration for a key wins.
    /// </summary>
    static protected Dictionary<string, ILaserIO> m_pLaserMap = new Dictionary<string, ILaserIO>();

    static protected Dictionary<string, IPowerSensorIO> m_pPSMap = new Dictionary<string, IPowerSensorIO>();

    private static readonly object m_mapLock = new object();

    protected unsafe BeamIO* GetBeamImpl()
    {
        BeamIO* res = null;

        Lock();
        res = m_pBeamImpl;
        Unlock();

        return res;
    }

    /// <summary>
    /// Adds this beam to the process-wide GALDELIOGlobalList under its current InstanceIndex. Init
    /// calls it only after m_bInitialized has been set.
    /// </summary>
    protected void RegisterBeam(IBeamIO pBeam)
    {
        GALDELIOGlobalList<IBeamIO> pIOs = null;

        pIOs = GALDELIOGlobalList<IBeamIO>.GetObj();
        pIOs.Register(InstanceIndex, pBeam);
    }

    /// <summary>
    /// Removes the beam under the InstanceIndex used to register it. DeInit calls it only while the
    /// beam is still initialized.
    /// </summary>
    protected void UnRegisterBeam(IBeamIO pBeam)
    {
        GALDELIOGlobalList<IBeamIO> pIOs = null;

        pIOs = GALDELIOGlobalList<IBeamIO>.GetObj();
        pIOs.UnRegister(InstanceIndex, pBeam);
    }

    /// <summary>
    /// Adds the laser under its role key unless that key already exists. A duplicate is only traced
    /// and the existing entry is kept, so the laser passed in is not stored.
    /// </summary>
    protected static void RegisterLaser(string strLaserRole, ILaserIO pLaser)
    {
        lock (m_mapLock)
        {
        if (false == m_pLaserMap.ContainsKey(strLaserRole))
        {
            m_pLaserMap.Add(strLaserRole, pLaser);

            Trace.TraceInformation("RegisterLaser: {0}, Count: {1}", strLaserRole, m_pLaserMap.Count);
        }
        else
        {
            Trace.TraceInformation("RegisterLaser: {0} is already registered!", strLaserRole);
        }
        }

        return;
    }

    /// <summary>
    /// Checks only the role key; the pLaser argument is not consulted.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    protected static bool IsLaserRegistered(string strLaserRole, ILaserIO pLaser)
    {
        lock (m_mapLock) { return m_pLaserMap.ContainsKey(strLaserRole); }
    }

    /// <summary>
    /// Returns null for an unknown role, which Init takes as the signal to create a new laser
    /// plugin. The check and the lookup happen under one lock.
    /// </summary>
    protected static ILaserIO GetRegisteredLaser(string strLaserRole)
    {
        lock (m_mapLock)
        {
        if (m_pLaserMap.ContainsKey(strLaserRole))
        {
            return m_pLaserMap[strLaserRole];
        }
        else
        {
            return null;
        }
        }
    }

    /// <summary>
    /// Same first-wins rule as RegisterLaser, applied to the power sensor registry under the same
    /// lock.
    /// </summary>
    protected static void RegisterPS(string strRole, IPowerSensorIO pPS)
    {
        lock (m_mapLock)
        {
        if (false == m_pPSMap.ContainsKey(strRole))
        {
            m_pPSMap.Add(strRole, pPS);

            Trace.TraceInformation("RegisterPS: {0}, Count: {1}", strRole, m_pPSMap.Count);
        }
        else
        {
            Trace.TraceInformation("RegisterPS: {0} is already registered!", strRole);
        }
        }

        return;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    protected static bool IsPSRegistered(string strRole)
    {
        lock (m_mapLock) { return m_pPSMap.ContainsKey(strRole); }
    }

    /// <summary>
    /// Returns null for an unknown role; Init then creates the sensor plugin.
    /// </summary>
    protected static IPowerSensorIO GetRegisteredPS(string strRole)
    {
        lock (m_mapLock)
        {
        if (m_pPSMap.ContainsKey(strRole))
        {
            return m_pPSMap[strRole];
        }
        else
        {
            return null;
        }
        }
    }

    #region constructor / destructor

    /// <summary>
    /// Leaves the beam uninitialized, with role "NoRoleDefined", indices -1 and no laser or sensor.
    /// It creates the objects the instance owns until ReleaseResources: the boxed lock object, the
    /// power map, the two worker threads with their bodies attached, and an unsignaled manual-reset
    /// stop event.
    /// </summary>
    public GALDELIOBeamBase()
    {
        m_pLogger = null;
        // Boxing IntPtr.Zero gives Monitor a non-null reference object.
        m_lock = IntPtr.Zero;
        m_pPowermap = new GALDELIOPowermapNET();
        m_pPowermapIF = m_pPowermap;

        m_bInitialized = false;
        m_pBeamImpl = null;
        m_pLaser = null;
        m_pLaserIO = null;
        m_pPowerSensor = null;
        m_pPluginIF = null;
        m_pDevBaseIF = null;
        m_pClientDlgIF = null;
        m_pDevDiagIF = null;
        m_strRoleName = "NoRoleDefined";
        m_nInstanceIndex = -1;
        m_nNumber = -1;
        m_bCreatedInternal = true;
        m_pParams = null;

        m_pConnectThread = new Infrastructure.GALDELIOThread();
        m_pPowerMeasureThread = new Infrastructure.GALDELIOThread();
        m_pConnectThread.OnThreadDelegateObjParam += TF_Connect;
        m_pPowerMeasureThread.OnThreadDelegateObjParam += TF_PowerMeasure;
        m_evStopPowerMeasureThread = new EventWaitHandle(false, EventResetMode.ManualReset);

        m_pInfoEvHandlerDel = null;
        m_pErrorEvHandlerDel = null;

        m_bWaitForLaserReady = false;
    }

    /// <summary>
    /// Both branches end in ReleaseResources, so a call with false runs the same steps as a call
    /// with true.
    /// </summary>
    protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bDisposing) {
        if (bDisposing) {
            DisposeManaged();
        }
        else {
            ReleaseResources();
        }
    }

    /// <summary>
    /// Each disposable member is null-checked and then set to null in ReleaseResources, so a second
    /// Dispose does not dispose them twice.
    /// </summary>
    public void Dispose() {
        Dispose(true);
        System.GC.SuppressFinalize(this);
    }

    private void DisposeManaged() {
        ReleaseResources();
    }

    /// <summary>
    /// The lock object is cleared first, so DeInit and the steps after it run without the monitor.
    /// The boxed IntPtr is not IDisposable, so the cast yields null and only the field is cleared.
    /// </summary>
    private void ReleaseResources() {
        // Resources not needed as much
        IDisposable pLock = m_lock as IDisposable;
        if (null != pLock) {
            pLock.Dispose();
        }
        m_lock = null;

        // DeInit has to run before the power map is disposed, because exitClient, reached through
        // DeInit, calls m_pPowermap.DeInit.
        DeInit();

        //Resources to dispose
        if (null != m_pPowermap) {
            m_pPowermap.Dispose();
        }
        m_pPowermap = null;
        // m_pParams is not owned by this object, only owned by Device

        if (null != m_pConnectThread)
        {
            m_pConnectThread.Dispose();
        }
        m_pConnectThread = null;

        if (null != m_pPowerMeasureThread)
        {
            m_pPowerMeasureThread.Dispose();
        }
        m_pPowerMeasureThread = null;

        if (null != m_evStopPowerMeasureThread)
        {
            m_evStopPowerMeasureThread.Dispose();
        }
        m_evStopPowerMeasureThread = null;
    }
    #endregion

    #region GALDELIOPluginBase
    /// <summary>
    /// These getters read, under the lock, fields that the Laser setter fills and DeInit clears;
    /// they return null before a laser is set and after DeInit.
    /// </summary>
    public virtual IPlugin GetPluginIF()
    {
        IPlugin pPlugin = null;

        Lock();
        pPlugin = m_pPluginIF;
        Unlock();

        return pPlugin;
    }

    public virtual IClientDialog GetClientDlgIF()
    {
        IClientDialog pClient = null;

        Lock();
        pClient = m_pClientDlgIF;
        Unlock();

        return pClient;
    }

    public virtual IDeviceBase GetDevBaseIF()
    {
        IDeviceBase pBase = null;
        Lock();
        pBase = m_pDevBaseIF;
        Unlock();

        return pBase;
    }

    public virtual IDeviceDiagnostics GetDevDiagIF()
    {
        IDeviceDiagnostics pDiag = null;
        Lock();
        pDiag = m_pDevDiagIF;
        Unlock();

        return pDiag;
    }

    /// <summary>
    /// Fields answer for ILaserIO and the dialog, device base and diagnostics interfaces, and any
    /// other type goes to GetInterfaceImpl with this beam. When the result is null, the laser
    /// object is asked next, so an interface the laser implements can also be reached through the
    /// beam.
    /// </summary>
    public virtual object GetInterface(Type type)
    {
        bool b = true;
        object pRes = null;

        pRes = null;
        // b is true, so each test reduces to type.Equals.
        if (b == type.Equals(typeof(ILaserIO)))
        {
            pRes = m_pLaserIO;
        }
        else if (b == type.Equals(typeof(IClientDialog)))
        {
            pRes = GetClientDlgIF();
        }
        else if (b == type.Equals(typeof(IDeviceBase)))
        {
            pRes = GetDevBaseIF();
        }
        else if (b == type.Equals(typeof(IDeviceDiagnostics)))
        {
            pRes = GetDevDiagIF();
        }
        else
        {
            pRes = new GetInterfaceImpl().op_FunctionCall(type, this);
        }

        if (null == pRes)
        {
            pRes = m_pLaser.GetInterface(type);
        }

        return pRes;
    }

    /// <summary>
    /// string.Copy gives the caller and the field separate string instances, and it throws
    /// ArgumentNullException for a null value. Init uses this name for the log file and the power
    /// map.
    /// </summary>
    public virtual string RoleName
    {
        get
        {
            string strRoleName = null;
            Lock();
            strRoleName = string.Copy(m_strRoleName);
            Unlock();

            return strRoleName;
        }
        set
        {
            Lock();
            m_strRoleName = string.Copy(value);
            Unlock();
        }
    }
    /// <summary>
    /// Key for the global beam list. InitEx sets the field directly before calling Init.
    /// </summary>
    public virtual int InstanceIndex
    {
        get
        {
            int res;

            Lock();
            res = m_nInstanceIndex;
            Unlock();

            return res;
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
            int res;

            Lock();
            res = m_nNumber;
            Unlock();

            return res;
        }
        set
        {
            Lock();
            m_nNumber = value;
            Unlock();
        }
    }
    #endregion

    #region IInitPlugin
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public virtual bool IsInitialized()
    {
        bool bRes = false;

        Lock();
        bRes = m_bInitialized;
        Unlock();

        return bRes;
    }

    #region Events
    /// <summary>
    /// Each Init call raises this once: with CErrorContainer.Success, or with a FATAL error when
    /// the parameter is null or of another type, or when the laser could not be created.
    /// </summary>
    public virtual event Infrastructure.IInitPlugin.InitReadyDelegate OnInitReady;
    [System.Runtime.CompilerServices.SpecialName]
    protected virtual void raise_OnInitReady(IErrorContainer value0) {
        Infrastructure.IInitPlugin.InitReadyDelegate handler = null;
        handler = OnInitReady;
        if (null != handler) {
            handler(value0);
        }
        return;
    }
    #endregion

    /// <summary>
    /// Runs Init on a thread-pool thread and returns at once. Success and failure are reported only
    /// through OnInitReady, which is raised on that pool thread.
    /// </summary>
    public virtual void StartInit(object parameter)
    {
        ThreadPool.QueueUserWorkItem(new WaitCallback(Init), parameter);
    }

    public virtual void Init(object parameter)
    {
        string strPluginPath = null;
        string strRole = null;
        string strRolePS = null;
        GALDELIOLaserPluginInitParam pInitParam = null;
        ILaserIO pLaser = null;
        PluginLaserIOFactory pLaserPlugin = null;
        PluginPowerSensorFactory pPSPlugin = null;
        ClientInitParameter pClientContract = null;
        ILaserControlledPowerSensor pControlledSensor = null;
        string strAppDataFolder = null;

        // Reinitializing first tears down the previous laser binding, client and logger.
        if (IsInitialized())
        {
            DeInit();
        }

        // The log file goes to the common application data folder and is named after the current
        // RoleName; for example, role "Beam_0" gives ...\Beam_0_Log.txt. InitEx sets RoleName
        // before Init, so each beam gets its own file.
        strAppDataFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
        m_pLogger = new GALDELIOLogger(string.Format("{0}\\{1}_Log.txt", strAppDataFolder, RoleName));
        m_pLogger.StartLogging();
        m_pLogger.WriteAsync("GALDELIOBeamBase::Init");

        Lock();
        m_bCreatedInternal = true;
        Unlock();

        // A parameter of any other type also gives null here. In that case the logger started
        // above keeps running after the return.
        pInitParam = parameter as GALDELIOLaserPluginInitParam;
        if (null == pInitParam)
        {
            DateTime now = DateTime.Now;
            raise_OnInitReady(new CErrorContainer(new CError("Invalid parameter: Null reference",
                                                       IError.ELevel.FATAL,
                                                       0,
                                                       "GALDELIOBeamBase",
                                                       now,
                                                       144,
                                                       @".\GALDELIOBeamBase.cpp")));
            return;
        }

        // The lock is held through the switcher check, plugin loading and laser registration,
        // until the Unlock after the laser branch.
        Lock();
        m_pParams = pInitParam;

        // Replace power sensor, according to configuration
        GALDELIOPowerSensorSwitcher pSwitcher = null;
        // The global switcher overrides the configured sensor descriptor in place, so the change
        // is visible to anyone else holding pInitParam. EXTERNAL changes only the file and type
        // names and keeps role and number. NONE empties the role, which turns strRolePS into "_"
        // plus the index, for example "_0".
        pSwitcher = GALDELIOPowerSensorSwitcher.GetObj();
        if ( GALDELIOPowerSensorSwitcher.ESelection.FIELDMAXII == pSwitcher.Selection)
        {
            pInitParam.m_pPowerSensorPluginDescr.FileName = "GALDELIOPowerSensorFieldMaxII.dll";
            pInitParam.m_pPowerSensorPluginDescr.TypeName = "GALDELIOPowerSensorFieldMaxII";
            pInitParam.m_pPowerSensorPluginDescr.Role = "PowerSensor1";
            pInitParam.m_pPowerSensorPluginDescr.Number = 0;
        }
        else if (GALDELIOPowerSensorSwitcher.ESelection.OPHIR == pSwitcher.Selection)
        {
            pInitParam.m_pPowerSensorPluginDescr.FileName = "TalbeTo.dll";
            pInitParam.m_pPowerSensorPluginDescr.TypeName = "GALDELIOPowerSensorOphir";
            pInitParam.m_pPowerSensorPluginDescr.Role = "PowerSensor1";
            pInitParam.m_pPowerSensorPluginDescr.Number = 0;
        }
        else if (GALDELIOPowerSensorSwitcher.ESelection.EXTERNAL == pSwitcher.Selection)
        {
            pInitParam.m_pPowerSensorPluginDescr.FileName = "TalbeTo.dll";
            pInitParam.m_pPowerSensorPluginDescr.TypeName = "GALDELIOPowerSensorExternal";
        }
        else if (GALDELIOPowerSensorSwitcher.ESelection.NONE == pSwitcher.Selection)
        {
            pInitParam.m_pPowerSensorPluginDescr.Role = "";
        }

        // Registry keys combine role and instance index; for example, role "Laser1" with index 0
        // gives "Laser1_0", and two beams with the same key share one laser.
        strRole = string.Format("{0}_{1}", 
                                pInitParam.m_pLaserPluginDescr.Role,
                                pInitParam.m_pLaserPluginDescr.InstanceIndex);
        strRolePS = string.Format("{0}_{1}",
                                   pInitParam.m_pPowerSensorPluginDescr.Role,
                                   pInitParam.m_pPowerSensorPluginDescr.InstanceIndex);

        pLaser = GetRegisteredLaser(strRole);
        if (null == pLaser)
        {
            // Create laser
            strPluginPath = string.Empty;
            if (string.IsNullOrEmpty(pInitParam.m_PluginPath))
            {
                strPluginPath = string.Copy(pInitParam.m_pLaserPluginDescr.FileName);
            }
            else
            {
                strPluginPath = Path.Combine(pInitParam.m_PluginPath, 
                                             pInitParam.m_pLaserPluginDescr.FileName);
            }

            pLaserPlugin = new PluginLaserIOFactory();

            // A factory exception leaves pLaser null, which ends Init with the "Could not create
            // ILaserIO object" error.
            try
            {
                pLaser = pLaserPlugin.CreateObject(strPluginPath, pInitParam.m_pLaserPluginDescr.TypeName);
            }
            catch(Exception x)
            {
                pLaser = null;
                Log(string.Format("GALDELIOBeamBase::Init: Laser {0} could not be created! Exception message: {1}", strRole, x.Message));
            }

            // Only a newly created laser is registered and gets this beam's info and error
            // handlers. A reused laser keeps the handlers of the beam that created it.
            if (null != pLaser)
            {
                pLaser.RoleName = strRole;
                pLaser.InstanceIndex = pInitParam.m_pLaserPluginDescr.InstanceIndex;
                pLaser.Number = pInitParam.m_pLaserPluginDescr.Number;
                Log(string.Format("GALDELIOBeamBase::Init: Registering Laser {0}, Number: {1}, TypeName: {2}", 
                                  strRole,
                                  pLaser.Number,
                                  pInitParam.m_pLaserPluginDescr.TypeName));
                RegisterLaser(strRole, pLaser);

                // Setup error handlers
                m_pInfoEvHandlerDel = LaserInfoHandler;
                pLaser.OnLaserInfo += m_pInfoEvHandlerDel;

                m_pErrorEvHandlerDel = LaserErrorHandler;
                pLaser.EvErrorCode += m_pErrorEvHandlerDel;
            }

            // The factory is disposed when it supports IDisposable; the laser it created stays in
            // use.
            IDisposable pLaserPluginDisp = pLaserPlugin as IDisposable;
            if (null != pLaserPluginDisp)
            {
                pLaserPluginDisp.Dispose();
            }
        }
        else
        {
            Log(string.Format("GALDELIOBeamBase::Init: Laser {0}, Number {1} is already registered!", 
                              strRole, 
                              pLaser.Number));
        }
        Unlock();

        // Assigning Laser fills m_pLaserIO, m_pLaser and the interface fields under its own lock
        // before the sensor is resolved.
        if (null != pLaser)
        {
            // Setup laser with it's power sensor
            Laser = pLaser;

            Lock();

            // Skips the sensor when the key has two characters or fewer, as with "_0" from an
            // empty role.
            if (strRolePS.Length > 2)
            {
                m_pPowerSensor = GetRegisteredPS(strRolePS);
                if (null == m_pPowerSensor)
                {
                    // Create power sensor
                    strPluginPath = string.Empty;
                    if (string.IsNullOrEmpty(pInitParam.m_PluginPath))
                    {
                        strPluginPath = string.Copy(pInitParam.m_pPowerSensorPluginDescr.FileName);
                    }
                    else
                    {
                        strPluginPath = Path.Combine(pInitParam.m_PluginPath, 
                                                     pInitParam.m_pPowerSensorPluginDescr.FileName);
                    }

                    pPSPlugin = new PluginPowerSensorFactory();
                    try
                    {
                        m_pPowerSensor = pPSPlugin.CreateObject(strPluginPath, 
                                                pInitParam.m_pPowerSensorPluginDescr.TypeName);
                    }
                    catch(Exception x)
                    {
                        m_pPowerSensor = null;
                        Log(string.Format("GALDELIOBeamBase::Init: PowerSensor {0} not created! Exception message: {1}", 
                                             strRolePS, 
                                             x.Message));
                    }

                    if (null != m_pPowerSensor)
                    {
                        m_pPowerSensor.RoleName = strRolePS;
                        m_pPowerSensor.Number = pInitParam.m_pPowerSensorPluginDescr.Number;
                        Log(string.Format("GALDELIOBeamBase::Init: Registering PowerSensor {0}, Number: {1}, TypeName: {2}",
                                  strRole,
                                  m_pPowerSensor.Number,
                                  pInitParam.m_pPowerSensorPluginDescr.TypeName));

                        // Flag power sensor to be controlled by laser
                        pControlledSensor = 
                            m_pPowerSensor.GetInterface(typeof(ILaserControlledPowerSensor)) as ILaserControlledPowerSensor;
                        // A sensor that takes its values from the laser is given the laser's
                        // ILaserWithPowerMeasurement interface. If that call throws, the sensor is
                        // dropped and not registered, and the beam has no sensor.
                        if (null != pControlledSensor)
                        {
                            try
                            {
                                pControlledSensor.SetLaserIORef(
                                    pLaser.GetInterface(typeof(ILaserWithPowerMeasurement)) as ILaserWithPowerMeasurement);
                            }
                            catch(Exception x)
                            {
                                Log(x.Message);
                                Log(string.Format("GALDELIOBeamBase::Init: Laser controlled power sensor {0}, cannot be used, laser {1} has not power measurement capability!",
                                                  m_pPowerSensor.RoleName,
                                                  pLaser.RoleName));
                                m_pPowerSensor = null;
                            }
                        }

                        if (null != m_pPowerSensor)
                        {
                            RegisterPS(strRolePS, m_pPowerSensor);
                        }
                    }

                    IDisposable pPSPluginDisp = pPSPlugin as IDisposable;
                    if (null != pPSPluginDisp)
                    {
                        pPSPluginDisp.Dispose();
                    }
                }
                else
                {
                    Log(string.Format("GALDELIOBeamBase::Init: PowerSensor {0}, Number {1} is already registered!",
                                      strRolePS, m_pPowerSensor.Number));
                }
            }

            Unlock();

            // Initialize LaserClient / Controller
            pClientContract = new ClientInitParameter();
            // The client is indexed by Number, not by InstanceIndex.
            pClientContract.InstanceIndex = Number;
            pClientContract.ConfigFile = string.Copy(pInitParam.m_ParamFilePath);
            // initClient also loads or builds the power map, which needs the laser that was
            // assigned above.
            initClient(pClientContract);

            Lock();
            // The flag is set only after the client is up, so DeInit's IsInitialized check tears
            // down what this path built.
            m_bInitialized = true;
            Unlock();
            // Listed for the laser manager of this instance.
            RegisterBeam(this);
            // OnInitReady is raised after RegisterBeam, so handlers can already find this beam in
            // the global list.
            raise_OnInitReady(CErrorContainer.Success);

            IDisposable pClientContractDisp = pClientContract as IDisposable;
            if (null != pClientContractDisp)
            {
                pClientContractDisp.Dispose();
            }
        }
        else
        {
            DateTime now = DateTime.Now;
            raise_OnInitReady(new CErrorContainer(new CErrorContainer(new CError("Could not create ILaserIO object",
                                                                              IError.ELevel.FATAL,
                                                                              0,
                                                                              "GALDELIOBeamBase",
                                                                              now,
                                                                              326,
                                                                              @".\GALDELIOBeamBase.cpp"))));
        }
    }

    /// <summary>
    /// The order matters. Disconnect comes first; the client is shut down and the beam unregistered
    /// while m_bInitialized is still true; then the flag, handlers and interface references are
    /// cleared under the lock. The logger is stopped last, so messages from the earlier steps still
    /// reach it.
    /// </summary>
    public virtual void DeInit()
    {
        Log("GALDELIOBeamBase::DeInit");
        if (IsConnected())
        {
            Disconnect();
        }

        if (IsInitialized())
        {
            exitClient();
            UnRegisterBeam(this);
        }

        Lock();
        m_bInitialized = false;

        //unregister from info events
        if (null != m_pLaserIO)
        {
            if (null != m_pInfoEvHandlerDel)
            {
                m_pLaserIO.OnLaserInfo -= m_pInfoEvHandlerDel;
            }

            if (null != m_pErrorEvHandlerDel)
            {
                m_pLaserIO.EvErrorCode -= m_pErrorEvHandlerDel;
            }
        }

        m_pLaserIO = null;
        m_pLaser = null;
        m_pPluginIF = null;
        m_pDevBaseIF = null;
        m_pClientDlgIF = null;
        m_pDevDiagIF = null;
        Unlock();

        if (null != m_pLogger)
        {
            m_pLogger.StopLogging();
            m_pLogger.Dispose();
        }
        m_pLogger = null;
    }
    #endregion

    // Initializes the laser's client, then the beam's power map from its file (or from the
    // laser's default points).
    private void initClient(ClientInitParameter pClientContract)
    {
        // IClient takes precedence over ISettingsPersist. A laser with neither interface gets no
        // client call, but the power map is still initialized.
        IClient pClient = m_pLaserIO as IClient;
        ISettingsPersist pPersist = m_pLaserIO as ISettingsPersist;
        if (null != pClient)
        {
            pClient.InitClient(pClientContract);
        }
        else if (null != pPersist)
        {
            pPersist.InitClient(pClientContract);
        }
        // The power map gets the beam's RoleName and the laser's role, so m_pLaserIO has to be set
        // first.
        m_pPowermap.Init(pClientContract, RoleName, m_pLaserIO.RoleName);
        CreateInitialNodes();
    }

    /// <summary>
    /// Only a laser with IClient gets ExitClient; one that offers only ISettingsPersist gets no
    /// exit call. The power map is deinitialized in every case.
    /// </summary>
    private void exitClient()
    {
        IClient pClient = m_pLaserIO as IClient;
        if (null != pClient)
        {
            pClient.ExitClient();
        }
        m_pPowermap.DeInit();
    }

    /// <summary>
    /// Empties the registry for every beam in the process; beams that already hold a laser keep
    /// their own references.
    /// </summary>
    public static void ClearAllRegisteredLasers()
    {
        lock (m_mapLock) { m_pLaserMap.Clear(); }
    }

    public static void ClearAllRegisteredPS()
    {
        lock (m_mapLock) { m_pPSMap.Clear(); }
    }

    #region IBeam
    // IBeam
    public virtual void StartConnect([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bWaitForLaserReady)
    {
        // The flag is stored even while the thread is running. Such a call starts no new
        // connection attempt, and the running thread may already have read the old value.
        Lock();
        m_bWaitForLaserReady = bWaitForLaserReady;
        Unlock();

        if (false == m_pConnectThread.IsThreadRunning())
        {
            m_pConnectThread.Start(true, 1111111, false, null);
        }
    }

    // Event handler
    public virtual event IBeam.BeamConnectDelegate EvConnected;
    [System.Runtime.CompilerServices.SpecialName]
    protected virtual void raise_EvConnected(IBeam value0, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool value1, int value2) {
        IBeam.BeamConnectDelegate handler = null;
        handler = EvConnected;
        if (null != handler) {
            handler(value0, value1, value2);
        }
        return;
    }

    /// <summary>
    /// Sets the role to "BeamName_Index", for example "Beam_1", and sets the instance index before
    /// Init. Init uses the role for the log file and power map and the index for beam registration.
    /// </summary>
    public virtual void InitEx(GALDELIOLaserPluginInitParam pInitParam, int nInstanceIndex)
    {
        Lock();
        m_strRoleName = string.Format("{0}_{1}", pInitParam.m_BeamName, nInstanceIndex);
        m_nInstanceIndex = nInstanceIndex;
        Unlock();
        Init(pInitParam);
    }

    public virtual event EventHandler<InfoEventArgs> OnInfo;
    [System.Runtime.CompilerServices.SpecialName]
    protected virtual void raise_OnInfo(object value0, InfoEventArgs value1) {
        EventHandler<InfoEventArgs> handler = null;
        handler = OnInfo;
        if (null != handler) {
            handler(value0, value1);
        }
        return;
    }

    public virtual event DeviceDelegates.Error OnError;

    [System.Runtime.CompilerServices.SpecialName]
    protected virtual void raise_OnError(IErrorContainer value0) {
        DeviceDelegates.Error handler = null;
        handler = OnError;
        if (null != handler) {
            handler(value0);
        }
        return;
    }

    public virtual ILaserIO Laser
    {
        get
        {
            ILaserIO res = null;

            Lock();
            res = m_pLaser;
            Unlock();

            return res;
        }
        set
        {
            Lock();
            m_pLaserIO = value;
            if (null != m_pLaserIO)
            {
                // m_pLaser is null when the plugin is not a GALDELIOLaserBase. The Laser getter
                // then returns null even though m_pLaserIO is set.
                m_pLaser = m_pLaserIO as GALDELIOLaserBase;
                // The beam itself serves as plugin and device base. Dialog and diagnostics come
                // from the laser and are null whenever m_pLaser is null.
                m_pPluginIF = this;
                m_pDevBaseIF = this as IDeviceBase;
                m_pClientDlgIF = m_pLaser;
                m_pDevDiagIF = m_pLaser;
            }
            Unlock();
        }
    }

    public virtual IPowerSensorIO PowerSensor
    {
        get
        {
            IPowerSensorIO res = null;

            Lock();
            res = m_pPowerSensor;
            Unlock();

            return res;
        }
        set
        {
            Lock();
            m_pPowerSensor = value;
            Unlock();
        }
    }

    /// <summary>
    /// Returns the same power map object that the IPowermap members forward to.
    /// </summary>
    public virtual IPowermap Powermap
    {
        get
        {
            IPowermap res = null;

            Lock();
            res = m_pPowermapIF;
            Unlock();

            return res;
        }
    }

    /// <summary>
    /// Does nothing while a measurement thread is running. Resetting the stop event first keeps an
    /// earlier AbortAsyncFunctions from ending this run at its first wait.
    /// </summary>
    public virtual void StartMeasurePower(double fFreq, double fPowerControlInput, uint nStabilizeTime)
    {
        PowerMeasureParams pPowerMeasureParams = null;

        if (!m_pPowerMeasureThread.IsThreadRunning())
        {
            pPowerMeasureParams = new PowerMeasureParams();

            pPowerMeasureParams.fFreq = fFreq;
            pPowerMeasureParams.fPowerControlInput = fPowerControlInput;
            pPowerMeasureParams.nStabilizeTime = nStabilizeTime;
            pPowerMeasureParams.bCheck = false;

            m_evStopPowerMeasureThread.Reset();

            m_pPowerMeasureThread.Start(true, 10000, false, pPowerMeasureParams);
        }
    }

    /// <summary>
    /// Without a sensor it returns without starting anything or raising EvPowerMeasurementReady,
    /// whereas the synchronous overload returns 3100.
    /// </summary>
    public virtual void StartMeasurePower(double fFreq, double fPowerControlInput)
    {
        if (null == PowerSensor) return;

        StartMeasurePower(fFreq, fPowerControlInput, PowerSensor.StabilizeTime);
    }

    /// <summary>
    /// Blocks the caller for the whole stabilization loop. It waits on the same stop event, which
    /// only the asynchronous Start methods reset.
    /// </summary>
    public virtual int MeasurePower(double fFreq, double fPowerControlInput, uint nStabilizeTime, ref double fPower)
    {
        int lRes = MeasurePower_Internal(fFreq, fPowerControlInput, nStabilizeTime, ref fPower, false);

        if (0 != lRes)
        {
            Log(string.Format("GALDELIOBeamBase::MeasurePower returned {0}", lRes));
        }

        return lRes;
    }

    public virtual int MeasurePower(double fFreq, double fPowerControlInput, ref double fPower)
    {
        if (null == PowerSensor)
        {
            return 3100;
        }
        else
        {
            return MeasurePower(fFreq, 
                                fPowerControlInput, 
                                PowerSensor.StabilizeTime,
                                ref fPower);
        }
    }

    /// <summary>
    /// Same as StartMeasurePower but with bCheck true, so each sample sets fNomPower in watts
    /// through SetPower's power-map lookup instead of sending a raw control input.
    /// </summary>
    public virtual void StartCheckPower(double fFreq, double fNomPower, uint nStabilizeTime)
    {
        PowerMeasureParams pPowerMeasureParams = null;

        if (!m_pPowerMeasureThread.IsThreadRunning())
        {
            pPowerMeasureParams = new PowerMeasureParams();

            pPowerMeasureParams.fFreq = fFreq;
            pPowerMeasureParams.fPowerControlInput = fNomPower;
            pPowerMeasureParams.nStabilizeTime = nStabilizeTime;
            pPowerMeasureParams.bCheck = true;
            
            m_evStopPowerMeasureThread.Reset();

            m_pPowerMeasureThread.Start(true, 10000, false, pPowerMeasureParams);
        }
    }

    public virtual void StartCheckPower(double fFreq, double fNomPower)
    {
        if (null == PowerSensor) return;

        StartCheckPower(fFreq, fNomPower, PowerSensor.StabilizeTime);
    }

    /// <summary>
    /// Measures at a nominal power: the value goes through SetPower's power-map lookup before every
    /// sample.
    /// </summary>
    public virtual int CheckPower(double fFreq, double fNomPower, uint nStabilizeTime, ref double fPower)
    {
        int lRes = MeasurePower_Internal(fFreq, fNomPower, nStabilizeTime, ref fPower, true);

        if (0 != lRes)
        {
            Log(string.Format("GALDELIOBeamBase::CheckPower returned {0}", lRes));
        }

        return lRes;
    }

    public virtual int CheckPower(double fFreq, double fNomPower, ref double fPower)
    {
        if (null == PowerSensor)
        {
            return 3100;
        }

        return CheckPower(fFreq,
                          fNomPower, 
                          PowerSensor.StabilizeTime,
                          ref fPower);
    }

    // Event handler
    public virtual event IBeam.PowerMeasurementDelegate EvPowerMeasurementReady;
    [System.Runtime.CompilerServices.SpecialName]
    protected virtual void raise_EvPowerMeasurementReady(IBeam value0, double value1, int value2) {
        IBeam.PowerMeasurementDelegate handler = null;
        handler = EvPowerMeasurementReady;
        if (null != handler) {
            handler(value0, value1, value2);
        }
        return;
    }

    /// <summary>
    /// Signals the manual-reset stop event. A running MeasurePower_Internal sees it at its next
    /// wait and returns 4110, and the event stays set until the next asynchronous Start call resets
    /// it.
    /// </summary>
    public virtual void AbortAsyncFunctions()
    {
        m_evStopPowerMeasureThread.Set();
    }
    #endregion

    #region IPowermap
    // IPowermap
    public virtual PowermapData PMData
    {
        // The IPowermap members forward to m_pPowermap. Once ReleaseResources has cleared it, they
        // return null, false, an empty string or 1300, or do nothing.
        get
        {
            if (null == m_pPowermap)
            {
                return null;
            }

            return m_pPowermap.PMData;
        }

        set
        {
            if (null == m_pPowermap)
            {
                return;
            }

            m_pPowermap.PMData = value;
        }
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public virtual bool LoadPMData()
    {
        if (null == m_pPowermap)
        {
            return false;
        }

        return m_pPowermap.LoadPMData();
    }

    public virtual void SavePMData()
    {
        if (null == m_pPowermap)
        {
            return;
        }

        m_pPowermap.SavePMData();
    }

    public virtual int AddNode(PowermapNode node, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bSaveToFile)
    {
        if (null == m_pPowermap)
        {
            return 1300;
        }

        return m_pPowermap.AddNode(node, bSaveToFile);
    }
    
    public virtual void ClearNodes([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bSaveToFile)
    {
        if (null == m_pPowermap)
        {
            return;
        }

        m_pPowermap.ClearNodes(bSaveToFile);
    }

    public virtual string PowermapFileName
    {
        get
        {
            if (null == m_pPowermap)
            {
                return string.Empty;
            }

            return m_pPowermap.PowermapFileName;
        }
    }

    public virtual void CorrectPMData()
    {
        if (null == m_pPowermap)
        {
            return;
        }

        m_pPowermap.CorrectPMData();
    }

    /// <summary>
    /// Called from initClient. It keeps the nodes from the file when LoadPMData succeeds; otherwise
    /// it builds nodes from the laser's default points and logs how many there are. Both steps run
    /// under the lock.
    /// </summary>
    protected void CreateInitialNodes()
    {
        bool bLoaded = LoadPMData();

        Lock();
        if (false == bLoaded)
        {
            m_pPowermap.CreateNodesFromPoints(Laser.DefaultPowermapPoints);
            Log(string.Format("Beam {0} -- GALDELIOBeamBase::CreateInitialNodes: No powermap data loaded, using defaults: {1} entries", RoleName, PMData.m_list.Count));
        }
        Unlock();
    }

    public virtual int GetNodeCount(ref int plCount)
    {
        if (null == m_pPowermap)
        {
            return 1300;
        }

        return m_pPowermap.GetNodeCount(ref plCount);
    }

    public virtual int GetNode(int lIndex, ref PowermapNode node)
    {
        if (null == m_pPowermap)
        {
            return 1300;
        }

        return m_pPowermap.GetNode(lIndex, ref node);
    }
    
    public virtual int EditNode(PowermapNode node)
    {
        if (null == m_pPowermap)
        {
            return 1300;
        }

        return m_pPowermap.EditNode(node);
    }

    public virtual int GetMinPower(double dFrequencyKHZ, ref double pdPowerW)
    {
        if (null == m_pPowermap)
        {
            return 1300;
        }

        return m_pPowermap.GetMinPower(dFrequencyKHZ, ref pdPowerW);
    }

    public virtual int GetMaxPower(double dFrequencyKHZ, ref double pdPowerW)
    {
        if (null == m_pPowermap)
        {
            return 1300;
        }

        return m_pPowermap.GetMaxPower(dFrequencyKHZ, ref pdPowerW);
    }

    /// <summary>
    /// Reads the current control input and frequency, then interpolates the power in watts at that
    /// point of the power map. A successful lookup outside 0 to 100 becomes 7000; for example, an
    /// interpolated 120 gives 7000. On any error, pdPower_W keeps the value passed in.
    /// </summary>
    public virtual int GetPower(ref double pdPower_W)
    {
        int lRes = 0;
        double dPower = 0.0;
        double dInput = 0.0;
        double dFrequency = 0.0;

        lRes = GetPowerControlInput(out dInput);

        if (0 == lRes)
        {
            dFrequency = 0.0;

            // The frequency result is cast to int, so any nonzero value stops the chain and is
            // returned.
            lRes = (int)Laser.GetFrequency(out dFrequency);
            if (0 == lRes)
            {
                lRes = m_pPowermap.GetInterpolatedValueZ(dFrequency, dInput, ref dPower);
                if (0 == lRes && dPower >= 0.0 && dPower <= 100.0)
                {
                    pdPower_W = dPower;
                }
                else if (0 == lRes)
                {
                    lRes = 7000;
                }
            }
        }

        if (0 != lRes)
        {
            Log(string.Format("GALDELIOBeamBase::GetPower returned {0}", lRes));
        }

        return lRes;
    }

    /// <summary>
    /// Inverse of GetPower: interpolates the control input that gives dPower_W at the current
    /// frequency and applies it with the given verification. The input is applied only when the
    /// lookup succeeds.
    /// </summary>
    public virtual int SetPower(double dPower_W, VerifyState lVerify)
    {
        int lRes = 0;
        double dFrequency = 0.0;
        double pdInput = -1.0;

        dFrequency = 0.0;

        lRes = (int)Laser.GetFrequency(out dFrequency);
        if (0 == lRes)
        {
            lRes = m_pPowermap.GetInterpolatedValueY(dFrequency, dPower_W, ref pdInput);

            if (0 == lRes)
            {
                lRes = SetPowerControlInput(pdInput, lVerify);
            }
        }

        if (0 != lRes)
        {
            Log(string.Format("GALDELIOBeamBase::SetPower {0} returned {1}", dPower_W, lRes));
        }

        return lRes;
    }

    /// <summary>
    /// Takes one sample: sets the frequency and the power, raw or in watts depending on bCheck,
    /// then reads the sensor. The monitor is held throughout, so other locked members cannot change
    /// the settings between setting and reading.
    /// </summary>
    protected unsafe virtual int MeasurePower_Once(double fFreq, double fPowerControlInput, ref double fPower, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bCheck)
    {
        int lRes = 0;
        int lResFreqSet = 0;
        int lResControlSet = 0;

        if (null == GetBeamImpl())
        {
            return 1300;
        }

        if (null == PowerSensor)
        {
            return 3100;
        }

        lResControlSet = 4120;
        Lock();
        lRes = -1;

        // Both settings are attempted even when setting the frequency fails. A frequency error is
        // returned in preference to a control error, and fPower is written only when both succeed.
        lResFreqSet = (int)Laser.SetFrequency(fFreq, VerifyState.Wait);
        if (bCheck)
        {
            lResControlSet = SetPower(fPowerControlInput, VerifyState.Wait);
        }
        else
        {
            lResControlSet = SetPowerControlInput(fPowerControlInput, VerifyState.Wait);
        }
        if (0 == lResFreqSet && 0 == lResControlSet)
        {
            lRes = PowerSensor.GetPower(out fPower);
        }
        else
        {
            lRes = (0 != lResFreqSet) ? lResFreqSet : lResControlSet;
        }
        Unlock();

        if (0 != lRes)
        {
            Log(string.Format("GALDELIOBeamBase::MeasurePower_Once returned {0}", lRes));
        }

        return lRes;
    }

    /// <summary>
    /// Stabilization loop. After a baseline sample, each pass waits, checks for an abort, takes a
    /// sample and compares it with the previous one; three consecutive differences under
    /// MAX_POWER_DIFF end the loop with 0.
    /// </summary>
    protected int MeasurePower_Internal(double fFreq, double fPowerControlInput, uint nStabilizeTime, ref double fPower, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bCheck)
    {
        InfoEventArgs infoArgs = null;
        int lRes = 0;
        double fPrevPower = 0.0;
        double fDiff = double.MaxValue;
        double fPMVal = -1.0;
        int i = 0;
        int lCheck = 0;
        uint timeout = nStabilizeTime;

        // Returns 3030 before raising any event or touching fPower.
        if (!IsConnected())
        {
            return 3030;
        }

        // First event in code flow, so create the object before
        DateTime now = DateTime.Now;
        // One InfoEventArgs instance is reused for every progress event, with only
        // InfoCodeDescription changed, so a handler that keeps the object sees later text.
        infoArgs = new InfoEventArgs(ModuleID.LaserIO,
                                       now.ToString(),
                                       InfoType.InfoOperation,
                                       0,
                                       "");
        infoArgs.InfoCodeDescription = "Measuring laser power begins ...";
        raise_OnInfo(this, infoArgs); // send infoArgs

        // Clear record of ESC and space key presses
        AsyncKeyState.GetAsyncKeyState(27);
        AsyncKeyState.GetAsyncKeyState(32);

        // Block until Ready is true
        Laser.WaitForLaserReady();

        i = 0;
        lCheck = 0;
        timeout = nStabilizeTime;

        fPrevPower = -1.0;
        fPMVal = -1.0;
        fDiff = double.MaxValue;

        // Initial sample
        lRes = MeasurePower_Once(fFreq, fPowerControlInput, ref fPMVal, bCheck);
        // The baseline's return code is overwritten by the first pass. If the baseline failed,
        // fPMVal is still -1.0 and the first comparison is made against that.
        fPrevPower = fPMVal;

        while (i < MAX_POWER_MEASURE_RETRIES)
        {
            if (i > 0)
            {
                // Later waits use a fifth of the stabilization time with integer division; for
                // example, 2000 ms gives 400 ms and 7 ms gives 1 ms.
                timeout = nStabilizeTime / 5;
            }

            // Wait for stop, which is signaled by ClientUI which might use an ESC key sensor
            if ( m_evStopPowerMeasureThread.WaitOne((int)timeout, false))
            {
                // Special case error: measurement aborted
                lRes = 4110;
                break;
            }

            // Poll the space key, in case we use no ClientUI which might use an ESC key sensor
            short safetyKeyState = AsyncKeyState.GetAsyncKeyState(32);
            // GetAsyncKeyState returns nonzero when space is down or was pressed since the last
            // call, which is why both keys were read once above.
            if (0 != safetyKeyState)
            {
                // Special case error: measurement aborted by key
                lRes = 4110;
                break;
            }

            // Any sampling error ends the loop with that code.
            lRes = MeasurePower_Once(fFreq, fPowerControlInput, ref fPMVal, bCheck);

            if (0 != lRes)
            {
                Trace.TraceInformation(string.Format("GALDELIOBeamBase::MeasurePower_Internal: Error {0} at MeasurePower_Once", lRes));
                break;
            }

            // Check if stabilization is reached
            fDiff = Math.Abs(fPMVal - fPrevPower);

            infoArgs.InfoCodeDescription = string.Format("Counter={0}, Frequency:{1}, Current power={2:F4}W, DiffLast={3:F4}W, Tolerance={4:F4}W. Stable count: {5};retry count: {6}; error code: {7}",
                                                          i, fFreq, fPMVal, fDiff, MAX_POWER_DIFF, lCheck, i, lRes);
            Trace.TraceInformation(infoArgs.InfoCodeDescription);
            raise_OnInfo(this, infoArgs); // send infoArgs

            // Example: with a baseline of 1.00 W and samples of 1.02, 1.03 and 1.03 W, the
            // differences 0.02, 0.01 and 0.00 raise lCheck to 1, 2 and 3, and the third pass exits
            // with 0. A difference of 0.05 or more resets the count.
            if (fDiff < MAX_POWER_DIFF)
            {
                lCheck++;

                if (lCheck > 2)
                {
                    lRes = 0;
                    break;
                }
            }
            else
            {
                lCheck = 0;
            }

            fPrevPower = fPMVal;
            // If every pass finishes without three stable readings in a row, lRes still holds 0
            // from the last sample, so the last reading is returned with code 0.
            ++i;
        }

        infoArgs.InfoCodeDescription = string.Format("Stable: Counter={0}, Current power={1:F4}W, DiffLast={2:F4}W, Tolerance={3:F4}W",
                                                        i, fPMVal, fDiff, MAX_POWER_DIFF);
        Trace.TraceInformation(infoArgs.InfoCodeDescription);
        raise_OnInfo(this, infoArgs); // send infoArgs

        // A negative value, such as -1.0 when no sample succeeded, is reported as 0.0; only the
        // return code tells that case apart from a zero reading.
        if (fPMVal < 0.0)
        {
            fPMVal = 0.0;
        }

        fPower = fPMVal;

        return lRes;
    }
    #endregion
}
