/*
 * Manages a set of laser beam devices, loaded as plugins, for one numbered instance. Init points
 * the static XML readers at Plugins.xml and GALDELIOPluginInit.xml in the given folder. It then
 * starts a GALDELIOPluginManager and takes the beams it registered for this instance from the
 * process-wide GALDELIOGlobalList. Those beams are kept by role name and their error and info
 * events are subscribed. Beam events are forwarded to this manager's own events on thread-pool
 * threads. State is guarded by one monitor object. SetParamFilePath has effect only if called
 * before Init, and DeInit undoes Init in reverse.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Infrastructure;
using Laser;
using GALDELIO.Core.Client;

[System.Runtime.InteropServices.ComVisible(true)]
public partial class GALDELIOLaserManager : Laser.ILaserManager, IDisposable
{
    /// <summary>
    /// Set only after the plugin manager's Init returns without throwing; cleared by DeInit.
    /// </summary>
    private bool m_bInitialized;
    private bool m_bConnected;
    // Are any laser devices configured via GALDELIOPluginInit.xml?
    private bool m_bAnyLaserConfigured;

    /// <summary>
    /// Stays -1 until Init sets it. It selects this instance's list in GALDELIOGlobalList and forms
    /// the suffixed role names used by GetBeam.
    /// </summary>
    private int m_nInstanceIndex;
    private GALDELIOPluginManager m_SysMan;
    /// <summary>
    /// Maps each beam's IPlugin.RoleName to the beam. Filled in Init, cleared in DeInit. Since
    /// Dictionary.Add rejects a duplicate key, two beams with the same role make Init's last try
    /// block jump to its catch and raise an error.
    /// </summary>
    private Dictionary<string, Laser.IBeamIO> m_pBeamMap;
    private GALDELIOLogger m_pLogger;
    /// <summary>
    /// Records for each known beam whether ErrorHandler and InfoHandler are currently subscribed.
    /// This keeps repeated registration from attaching the handlers twice, which would deliver each
    /// event twice.
    /// </summary>
    protected Dictionary<Laser.IBeamIO, bool> m_pBeamEventsRegistered;
    #region OnLaserManError Event
    /// <remarks>
    /// This event is raised when a laser error occurs.
    /// </remarks>
	private DeviceDelegates.Error OnLaserManErrorEvent;
    public virtual event DeviceDelegates.Error OnLaserManError
    {
        // The Synchronized accessors lock this instance, so concurrent subscribers cannot lose
        // each other's Combine or Remove.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add
        {
            OnLaserManErrorEvent = (DeviceDelegates.Error)System.Delegate.Combine(OnLaserManErrorEvent, value);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove
        {
            OnLaserManErrorEvent = (DeviceDelegates.Error)System.Delegate.Remove(OnLaserManErrorEvent, value);
        }
    }
    /// <summary>
    /// This method provides a way for clients of the class to raise the
    /// OnLaserManError Event event.
    /// </summary>
    /// <param name="value0">An object reference.  OnLaserManError event OBJECTREF [out] value0</param>
    [System.Runtime.CompilerServices.SpecialName]
    protected virtual void raise_OnLaserManError(DeviceError.IErrorContainer value0)
    {
        // The delegate is copied to a local first. A handler removed on another thread after the
        // null check then cannot cause a null invocation.
        DeviceDelegates.Error temp = OnLaserManErrorEvent;
        if ((object)temp != null)
        {
            temp(value0);
        }
    }
	#endregion
    #region OnLaserManInfo Event
    /// <remarks>
    /// This event is raised when a laser info occurs.
    /// </remarks>
	private DeviceDelegates.Error OnLaserManInfoEvent;
    public virtual event DeviceDelegates.Error OnLaserManInfo
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add
        {
            OnLaserManInfoEvent = (DeviceDelegates.Error)System.Delegate.Combine(OnLaserManInfoEvent, value);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove
        {
            OnLaserManInfoEvent = (DeviceDelegates.Error)System.Delegate.Remove(OnLaserManInfoEvent, value);
        }
    }
    /// <summary>
    /// This method provides a way for clients of the class to raise the
    /// OnLaserManInfo Event event.
    /// </summary>
    /// <param name="value0">An object reference.  OnLaserManInfo event OBJECTREF [out] value0</param>
    [System.Runtime.CompilerServices.SpecialName]
    protected virtual void raise_OnLaserManInfo(DeviceError.IErrorContainer value0)
    {
        DeviceDelegates.Error temp = OnLaserManInfoEvent;
        if ((object)temp != null)
        {
            temp(value0);
        }
    }
    #endregion
    /// <summary>
    /// One boxed IntPtr, created once, serves as the monitor object for Lock and Unlock. Because it
    /// is boxed a single time, every Monitor call sees the same object.
    /// </summary>
    private ValueType m_lock;
    public GALDELIOLaserManager()
    {
        string strTempPath = null;
        m_bInitialized = false;
        m_bAnyLaserConfigured = false;
        m_bConnected = false;
        m_nInstanceIndex = -1;

        m_lock = default(IntPtr);
        m_pBeamMap = new Dictionary<string, Laser.IBeamIO>();
        m_pBeamEventsRegistered = new Dictionary<Laser.IBeamIO, bool>();

        // Start filelogging.
        strTempPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        // The log file LaserMan_Log.txt goes in the machine-wide application data folder. Logging
        // itself starts only when Init calls StartLogging.
        m_pLogger = new GALDELIOLogger(string.Format("{0}\\LaserMan_Log.txt", strTempPath));
    }

    private void Log(DeviceError.IError error)
    {
        if (m_pLogger != null)
            m_pLogger.WriteAsync(error);
    }
    private void Log(string strMsg)
    {
        if (m_pLogger != null)
            m_pLogger.WriteAsync(strMsg);
    }

    /// <summary>
    /// Runs DeInit first, so beams are disconnected and unsubscribed before the logger and
    /// collections are dropped. After m_lock is set to null, Lock and Unlock do nothing.
    /// </summary>
    private void Free()
    {
        DeInit();
        m_pBeamEventsRegistered.Clear();
        if (m_pLogger != null)
            m_pLogger.Dispose();
        m_pLogger = null;
        if (m_pBeamMap != null)
            (m_pBeamMap as IDisposable)?.Dispose();
        m_pBeamMap = null;
        if (m_lock != null)
            (m_lock as IDisposable)?.Dispose();
        m_lock = null;
    }

    private void FreeInternal()
    {
        Free();
    }

    /// <summary>
    /// Returns a new array, so callers may iterate it while beams are added or removed. The array
    /// is sized by BeamCount and filled in the dictionary's enumeration order. Lock is reentrant
    /// because it uses Monitor, so the nested BeamCount call inside the lock does not block.
    /// </summary>
    public virtual Laser.IBeamIO[] Beams
    {
        get
        {
            int nIndex;
            IEnumerator<KeyValuePair<string, Laser.IBeamIO>> pEnumerator = null;
            Laser.IBeamIO[] pBeams = null;
            this.Lock();
            {
                pBeams = new Laser.IBeamIO[BeamCount];
                nIndex = 0;
                pEnumerator = m_pBeamMap.GetEnumerator();
                while (pEnumerator.MoveNext())
                {
                    pBeams[nIndex] = pEnumerator.Current.Value;
                    nIndex++;
                }
            }
            this.Unlock();
            return pBeams;
        }
    }

    /// <summary>
    /// Returns null for a null or empty role. An exact match wins. Otherwise the instance suffix is
    /// tried: for role "Cut" with InstanceIndex 2 the second lookup uses "Cut_2". If neither key
    /// exists, the result is null.
    /// </summary>
    public virtual Laser.IBeamIO GetBeam(string strRoleName)
    {
        Laser.IBeamIO pBeam = null;
        Laser.IBeamIO result;
        string strRoleNameInstance = null;

        if (string.IsNullOrEmpty(strRoleName))
            return null;

        pBeam = null;
        this.Lock();
        {
            // First try with the plain role name. If this does not work, try with the name
            // extended by the instance index to get the beam that belongs to this instance
            if (m_pBeamMap.TryGetValue(strRoleName, out pBeam) == false)
            {
                strRoleNameInstance = $"{strRoleName}_{m_nInstanceIndex}";
                if (m_pBeamMap.TryGetValue(strRoleNameInstance, out pBeam) == false)
                {
                    pBeam = null;
                }
            }
        }
        this.Unlock();
        result = pBeam;
        return result;
    }

    /// <summary>
    /// The cast to ushort wraps if there are more than 65535 beams.
    /// </summary>
    public virtual ushort BeamCount
    {
        get
        {
            ushort result = 0;

            this.Lock();
            {
                result = (ushort)m_pBeamMap.Count;
            }
            this.Unlock();
            return result;
        }
    }

    /// <summary>
    /// Built the same way as Beams, from keys instead of values. Each call takes its own lock, so
    /// the two arrays only line up if the map does not change between the calls.
    /// </summary>
    public virtual string[] BeamRoleNames
    {
        get
        {
            int nIndex;
            IEnumerator<KeyValuePair<string, Laser.IBeamIO>> pEnumerator = null;
            string[] pstrRoleNames = null;
            string[] result;

            this.Lock();
            {
                pstrRoleNames = new string[BeamCount];
                nIndex = 0;
                pEnumerator = m_pBeamMap.GetEnumerator();
                while (pEnumerator.MoveNext())
                {
                    pstrRoleNames[nIndex] = pEnumerator.Current.Key;
                    nIndex++;
                }
            }

            this.Unlock();
            result = pstrRoleNames;
            return result;
        }
    }

    /// <summary>
    /// Stores the path in the CParamFileHolder singleton. Init reads it from there and passes it to
    /// the plugin manager, so it must be set before Init to take effect.
    /// </summary>
    public virtual void SetParamFilePath(string strPath)
    {
        CParamFileHolder pParamfileHolder = null;

        // Just stores the path to the parameter files.
        // To be used while laoding the LasPram file
        pParamfileHolder = CParamFileHolder.GetObj();
        pParamfileHolder.SetParamFilePath(strPath);
        Trace.TraceInformation("GALDELIOLaserManager: Plugin path: {0}", strPath);
    }

    public virtual int InstanceIndex
    {
        get
        {
            int result;
            this.Lock();
            result = m_nInstanceIndex;
            this.Unlock();
            return result;
        }
        set
        {
            this.Lock();
            m_nInstanceIndex = value;
            this.Unlock();
        }
    }

    /// <summary>
    /// The lookup runs under the manager lock, with this instance passed as the object to query.
    /// </summary>
    public virtual object GetInterface(System.Type type)
    {
        object pUnknown = null;
        object result;

        pUnknown = null;
        this.Lock();
        {
            pUnknown = new GetInterfaceImpl().op_FunctionCall(type, this);
        }
        this.Unlock();
        result = pUnknown;
        return result;
    }

	/// <summary>
	/// Safe to call again: an initialized manager is deinitialized first. Errors while setting up
	/// the XML files are reported by message box and OnLaserManError, and Init still goes on. An
	/// exception while loading plugins raises OnLaserManError and returns before any beam is added
	/// to the map.
	/// </summary>
	public virtual void Init(int nInstanceIndex, string strConfigFilePath)
    {
        int nErgib = 0;
        GALDELIOGlobalList<Laser.IBeamIO> pGlobalBeamList = null;
        IPlugin pPluginInterface = null;
        Laser.IBeamIO pBeamX = null;
        string strBasePath = null, strPluginsXmlFile = null, strInitXmlFile = null, strTmp = null, strDir = null;
        List<Laser.IBeamIO> lstBeamsOfDevice = null;
        string strPluginParamPath = null;
        CParamFileHolder pParamfileHolder = null;
        string strMsg = null;
        GALDELIOPluginManagerInitXml<ILaserManager> pLaserManagerInit = null;
        PluginDescriptions pLaserManagerData = null;
		List<Laser.IBeamIO> pList = null;
        bool bPluginsRead = false;

        Trace.TraceInformation("GALDELIOLaserManager::Init: Path: {0}", strConfigFilePath);
        m_pLogger.StartLogging();
        Log($"GALDELIOLaserManager::Init: Path: {strConfigFilePath}");
        
        this.Lock();
        // The lock is released around DeInit because DeInit takes the lock itself and calls
        // Disconnect.
        if (m_bInitialized == true)
        {
            this.Unlock();
            DeInit();
            this.Lock();
        }
        this.Unlock();
        pGlobalBeamList = null;
        this.InstanceIndex = nInstanceIndex;

        strBasePath = string.Copy(strConfigFilePath);
        strPluginsXmlFile = string.Concat(strBasePath, "\\Plugins.xml");
        bPluginsRead = false;
        // === Plugin Loader Info fürs Ini-File Laden ===
        try
        {
            // -1000 is only a nonzero marker. When no XML file is set yet, the comparison is
            // skipped and the file is still assigned. An equal path gives 0 from string.Compare
            // and leaves the static setting unchanged.
            nErgib = -1000;
            strTmp = PluginManagerInitXmlBase<Laser.ILaserManager>.XmlFile;
            if (!string.IsNullOrEmpty(strTmp))
                nErgib = string.Compare(strPluginsXmlFile, strTmp);
            if (nErgib != 0)
            {
                PluginManagerInitXmlBase<Laser.ILaserManager>.XmlFile = strPluginsXmlFile;
                PluginManagerInitXmlBase<Laser.ILaserManager>.Parent = "GALDELIOPluginManager";
            }
            // Reached only if assigning Plugins.xml did not throw. If it stays false, the plugin
            // manager is not started, but the global list is still checked for beams.
            bPluginsRead = true;
            // === Plugin-Manager Info fürs Ini-File Laden ===
            nErgib = -1000;
            strInitXmlFile = string.Concat(strBasePath, "\\GALDELIOPluginInit.xml");
            strTmp = PluginConfigurationXML<Laser.ILaserManager>.Filename;
            if (!string.IsNullOrEmpty(strTmp))
                nErgib = string.Compare(strInitXmlFile, strTmp);
            if (nErgib != 0)
            {
                try {
                    PluginConfigurationXML<Laser.ILaserManager>.Filename = strInitXmlFile;
                    PluginConfigurationXML<Laser.ILaserManager>.Parent = "PluginInitRoot";
                 }
                
                catch (Exception Error00)
                {
                    // This failure is handled inside the outer try, so bPluginsRead stays true and
                    // plugin loading still runs.
                    strMsg = string.Format("Failed to read plugin configuration data from file {0}.\r\nApplication will continue to run, but plugins may not be configured correctly.\n\nAdditional information:\n{1}",
                                   strInitXmlFile, Module1.GetExceptionMessages(Error00));
                    MessageBox.Show(strMsg);
                    raise_OnLaserManError(new DeviceError.CErrorContainer(new DeviceError.CError(new Exception(strMsg))));
                }
            }
        }
        catch (Exception Error0)
        {
            // Reached when setting up Plugins.xml throws. In that case bPluginsRead is still
            // false.
            strMsg = string.Format("Failed to read plugin data from file {0}.\nApplication will continue to run, but no plugins will be loaded.\n\nAdditional information:\n{1}",
                           strPluginsXmlFile, Module1.GetExceptionMessages(Error0));
            MessageBox.Show(strMsg);
            raise_OnLaserManError(new DeviceError.CErrorContainer(new DeviceError.CError(new Exception(strMsg))));
        }
        
        if (bPluginsRead)
        {
            try
            {
                m_SysMan = new GALDELIOPluginManager();
                pLaserManagerInit = new GALDELIOPluginManagerInitXml<ILaserManager>("GALDELIOPlugins", InstanceIndex);
                strDir = Application.StartupPath;
                pLaserManagerData = (PluginDescriptions)pLaserManagerInit.Read();

                // Plugin and config assembly file names are made absolute against the application
                // startup folder. Each description is stamped with this instance's index so
                // plugins register under the right list.
                foreach(PluginDescription e in pLaserManagerData)
                {
                    strTmp = e.FileName;
                    e.FileName = Path.Combine(strDir, strTmp);
                    strTmp = e.ConfigAssembly;
                    e.ConfigAssembly = Path.Combine(strDir, strTmp);
                    e.InstanceIndex = this.InstanceIndex;
                    Log(string.Format("GALDELIOLaserManager::Init: Plugin TypeName: {0}, InstanceIndex: {1}, Number: {2}", e.TypeName, e.InstanceIndex, e.Number));
                }

                // Uebergabe des Pfades in dem die Parameter-Dateien liegen
                pParamfileHolder = CParamFileHolder.GetObj();
                // This is the path stored earlier by SetParamFilePath; it may be null if that was
                // never called.
                strPluginParamPath = pParamfileHolder.GetParamFilePath();

                m_SysMan.Init(pLaserManagerData, strPluginParamPath);

                this.Lock();
                m_bInitialized = true;
                this.Unlock();

                // The plugins loaded by m_SysMan.Init are read back here. Initialized reports true
                // only if this instance's list holds at least one beam.
                pGlobalBeamList = GALDELIOGlobalList<Laser.IBeamIO>.GetObj();
                pList = pGlobalBeamList.GetList(InstanceIndex);
                if (pList != null && pList.Count > 0)
                {
                    this.Lock();
                    m_bAnyLaserConfigured = true;
                    this.Unlock();
                    Trace.TraceInformation("GALDELIOLaserManager: Initialized successfull!");
                }
                if (Initialized == false)
                {
                    Trace.TraceInformation("GALDELIOLaserManager: No beam initialized!");
                }
            }
            catch (Exception Error11)
            {
                strMsg = string.Format("Failed to load or initialize plugins.\n\nAdditional information:\nPath: {0}\nExecption message:{1}",
                                strConfigFilePath, Module1.GetExceptionMessages(Error11));
                raise_OnLaserManError(new DeviceError.CErrorContainer(new DeviceError.CError(new Exception(strMsg))));
                Trace.TraceInformation("{0}", strMsg);
                // The early return leaves m_pBeamMap empty, and m_bInitialized stays false if
                // m_SysMan.Init threw.
                return;
            }
        }
        
        try
        {
            pGlobalBeamList = GALDELIOGlobalList<IBeamIO>.GetObj();
            lstBeamsOfDevice = pGlobalBeamList.GetList(InstanceIndex);
            if (lstBeamsOfDevice != null)
            {
                foreach (var iBeam in lstBeamsOfDevice)
                {
                    pBeamX = iBeam;
                    pPluginInterface = null;
                    try
                    {
                        // A direct cast throws for beams that do not implement IPlugin. Those
                        // beams are skipped, so they get no map entry, no tracking entry and no
                        // event handlers.
                        pPluginInterface = (IPlugin)pBeamX;
                    }
                    catch (InvalidCastException)
                    {
                        continue;
                    }
                    if (pPluginInterface != null)
                        m_pBeamMap.Add(pPluginInterface.RoleName, pBeamX);
                    m_pBeamEventsRegistered.Add(pBeamX, false);
                }
                this.RegisterBeamEvents();
            }
        }
        catch (Exception Error2)
        {
            raise_OnLaserManError(new DeviceError.CErrorContainer(new DeviceError.CError(Error2)));
        }
    }

    /// <summary>
    /// Does nothing unless Init completed. Beams are disconnected and unsubscribed while the map
    /// and the global list still hold them. The global list is unregistered last, because
    /// UnRegisterBeamEvents walks that list.
    /// </summary>
    public virtual void DeInit()
    {
        GALDELIOGlobalList<Laser.IBeamIO> pGlobalBeamList = null;
        
        this.Lock();
        if (m_bInitialized == false)
        {
            this.Unlock();
            return;
        }
        this.Unlock();
        Disconnect();
        UnRegisterBeamEvents();
        this.Lock();
        if (m_SysMan != null)
        {
            m_SysMan.DeInit();
            m_SysMan.Dispose();
        }
        m_SysMan = null;
        // These static calls clear registrations held by GALDELIOBeamBase for all beams, not only
        // this instance's.
        GALDELIOBeamBase.ClearAllRegisteredLasers();
        GALDELIOBeamBase.ClearAllRegisteredPS();
        m_pBeamMap.Clear();
        m_pBeamEventsRegistered.Clear();
        m_bInitialized = false;
        m_bAnyLaserConfigured = false;
        m_bConnected = false;
        this.Unlock();
        pGlobalBeamList = GALDELIOGlobalList<IBeamIO>.GetObj();
        pGlobalBeamList.UnRegisterList(InstanceIndex);

        Module1.DumpDiagnostics();

        // Logging restarts on the next Init, which calls StartLogging.
        m_pLogger.StopLogging();
    }


    /// <summary>
    /// Connects the current beams one by one, so a failing beam does not stop the others. Example:
    /// with two beams where the second returns 5, OnLaserManError reports "connect failed (5)".
    /// m_bConnected is then true only if both beams' IsConnected still return true.
    /// </summary>
    public virtual void Connect(bool bWaitForLaserReady)
    {
        bool bAllConnected = true;
        foreach (Laser.IBeamIO pBeam in Beams)
        {
            int nRet = pBeam.Connect(bWaitForLaserReady);
            Log(string.Format("GALDELIOLaserManager::Connect: {0} returned {1}", pBeam.RoleName, nRet));
            if (nRet != 0)
                raise_OnLaserManError(new DeviceError.CErrorContainer(new DeviceError.CError(new Exception(string.Format("Beam {0}: connect failed ({1})", pBeam.RoleName, nRet)))));
            // With no beams the flag stays true, but Connected also requires
            // m_bAnyLaserConfigured, so it still reports false.
            bAllConnected &= pBeam.IsConnected();
        }
        this.Lock();
        m_bConnected = bAllConnected;
        this.Unlock();
    }

    /// <summary>
    /// Return codes are only logged, and the flag is cleared whatever the beams return.
    /// </summary>
    public virtual void Disconnect()
    {
        foreach (Laser.IBeamIO pBeam in Beams)
        {
            int nRet = pBeam.Disconnect();
            Log(string.Format("GALDELIOLaserManager::Disconnect: {0} returned {1}", pBeam.RoleName, nRet));
        }
        this.Lock();
        m_bConnected = false;
        this.Unlock();
    }

    /// <summary>
    /// Init can finish with no beams for this instance, and this still reports false then.
    /// </summary>
    public virtual bool Initialized
    {
        get
        {
            bool bRetInitialized;

            this.Lock();
            if (m_bInitialized == true && m_bAnyLaserConfigured == true)
            {
                bRetInitialized = true;
            }
            else
            {
                bRetInitialized = false;
            }
            this.Unlock();
            return bRetInitialized;
        }
    }

    /// <summary>
    /// Calls Initialized under the lock. This relies on the monitor being reentrant.
    /// </summary>
    public virtual bool Connected
    {
        get
        {
            bool bRetConnected = false;

            this.Lock();
            if (Initialized == true && m_bConnected == true && m_bAnyLaserConfigured == true)
            {
                bRetConnected = true;
            }
            else
            {
                bRetConnected = false;
            }
            this.Unlock();
            return bRetConnected;
        }
    }

    /// <summary>
    /// Monitor-based and reentrant, so nested property calls on one thread do not deadlock. Each
    /// Lock must be matched by Unlock on the same thread.
    /// </summary>
    protected virtual void Lock()
    {
        if (m_lock != null)
            Monitor.Enter(m_lock);
    }

    protected virtual void Unlock()
    {
        if (m_lock != null)
            Monitor.Exit(m_lock);
    }

    //event handling

    protected void RegisterBeamEvents(Laser.IBeamIO pBeam)
    {
        this.Lock();
        // Only beams with a tracking entry, added in Init, are subscribed, and only when not yet
        // subscribed.
        if (m_pBeamEventsRegistered.ContainsKey(pBeam) && m_pBeamEventsRegistered[pBeam] == false)   //#WI 2364
        {
            pBeam.OnError += new DeviceDelegates.Error(ErrorHandler);
            pBeam.OnInfo += new System.EventHandler<InfoEventArgs>(InfoHandler);
            m_pBeamEventsRegistered[pBeam] = true;
        }

        this.Unlock();
    }

    /// <summary>
    /// Walks the global list rather than m_pBeamMap. The per-beam overload skips beams without a
    /// tracking entry.
    /// </summary>
    protected void RegisterBeamEvents()
    {
        List<Laser.IBeamIO> lstRegisteredBeam = null;
        Laser.IBeamIO oBeam = null;
        GALDELIOGlobalList<Laser.IBeamIO> pGlobalHolder = null;

        lstRegisteredBeam = null;
        oBeam = null;
        pGlobalHolder = GALDELIOGlobalList<IBeamIO>.GetObj();
        lstRegisteredBeam = pGlobalHolder.GetList(InstanceIndex);
        if (lstRegisteredBeam != null)
        {
            foreach (var oBeam_InnerVariable in lstRegisteredBeam)
            {
                oBeam = oBeam_InnerVariable;
                RegisterBeamEvents(oBeam);
            }
        }
    }

    protected void UnRegisterBeamEvents(Laser.IBeamIO pBeam)
    {
        this.Lock();
        if (m_pBeamEventsRegistered.ContainsKey(pBeam) && m_pBeamEventsRegistered[pBeam] == true)
        {
            // Removal with a new delegate works because delegates compare equal when their target
            // and method are the same.
            pBeam.OnError -= new DeviceDelegates.Error(ErrorHandler);
            pBeam.OnInfo -= new System.EventHandler<InfoEventArgs>(InfoHandler);
            m_pBeamEventsRegistered[pBeam] = false;
        }
        this.Unlock();
    }

    /// <summary>
    /// Needs the global list of this instance to still be registered. Otherwise no beam is visited.
    /// </summary>
    protected void UnRegisterBeamEvents()
    {
        List<Laser.IBeamIO> lstRegisteredBeam = null;
        Laser.IBeamIO oBeam = null;
        GALDELIOGlobalList<Laser.IBeamIO> pGlobalHolder = null;

        lstRegisteredBeam = null;
        oBeam = null;
        pGlobalHolder = GALDELIOGlobalList<IBeamIO>.GetObj();
        lstRegisteredBeam = pGlobalHolder.GetList(InstanceIndex);
        if (lstRegisteredBeam != null)
        {
            foreach (var oBeam_InnerVariable in lstRegisteredBeam)
            {
                oBeam = oBeam_InnerVariable;
                UnRegisterBeamEvents(oBeam);
            }
        }
    }

    /// <summary>
    /// Wraps the beam's container in a new container and hands it to the thread pool. The beam's
    /// raising thread returns at once, and OnLaserManError subscribers run on a pool thread with no
    /// ordering guaranteed between events.
    /// </summary>
    protected void ErrorHandler(DeviceError.IErrorContainer error)
    {
        DeviceError.CErrorContainer errorContainer = null;

        errorContainer = new DeviceError.CErrorContainer();
        errorContainer.AddErr(error);

        ThreadPool.QueueUserWorkItem(ErrorHandler_Async, errorContainer);
    }

    protected void InfoHandler(object sender, InfoEventArgs e)
    {
        DeviceError.CErrorContainer InfoContainer = null;
        DeviceError.CError Info = null;
        System.DateTime Now;

        InfoContainer = new DeviceError.CErrorContainer();
        Now = System.DateTime.Now;
        // Converts the info event into an error record at INFO level. The record carries the
        // beam's code and description and the current local time.
        Info = new DeviceError.CError(e.InfoCodeDescription, DeviceError.IError.ELevel.INFO, e.InfoCode, "", Now, 503, ".\\GALDELIOLaserManager.cpp");
        InfoContainer.AddErr(Info);

        ThreadPool.QueueUserWorkItem(InfoHandler_Async, InfoContainer);
    }

    /// <summary>
    /// The `as` cast yields null for any other parameter type, and null is then passed on to
    /// subscribers.
    /// </summary>
    protected void ErrorHandler_Async(object param)
    {
        DeviceError.IErrorContainer error = null;
        error = param as DeviceError.IErrorContainer;
        raise_OnLaserManError(error);
    }

    protected void InfoHandler_Async(object param)
    {
        DeviceError.IErrorContainer pInfoContainer = null;
		pInfoContainer = param as DeviceError.IErrorContainer;		
		raise_OnLaserManInfo(pInfoContainer);
    }
	
    /// <summary>
    /// Both branches release the same resources through Free. DeInit, the logger and the
    /// collections are handled there whether or not disposal comes from Dispose.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            FreeInternal();
        }
        else
        {
            Free();
        }
    }
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

};
