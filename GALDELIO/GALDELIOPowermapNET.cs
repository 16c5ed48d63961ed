/*
 * Keeps a beam's powermap in two forms and saves it to an XML file through PowermapStore: a native
 * node map, looked up by frequency and then by a second parameter, and a managed PowermapData
 * list. Init must run first, because it stores the beam and laser role names, starts a log file,
 * and builds the file name and store that LoadPMData and SavePMData depend on. Loading rebuilds
 * the node map from the list. Saving first calls FillPMDataFromNodeMap and then writes m_PMData.
 * Node operations change the native map and save only when bSaveToFile is set, or, in
 * CreateNodesFromPoints, once at the end. Shared state is guarded by Lock and Unlock, which do
 * nothing while m_lock is null.
 */
using System;
using System.Linq;
using System.IO;
using System.Diagnostics;
using System.Runtime.InteropServices;
using ICSharpCode.SharpZipLib.Zip;
using GALDELIO.Core;
using GALDELIO.Core.Client.IContracts;
using Infrastructure;
using GALDELIO.Core.Client;
using Laser;
using GALDELIO.Core.Utility;


internal partial class GALDELIOPowermapNET : IPowermapBuilder, IDisposable
{
    /// <summary>
    /// Native map reached per frequency through GetFrequencyMap; each frequency's map is keyed by
    /// the second parameter. ReleaseResources frees it with DeletePowerMap.
    /// </summary>
    private unsafe CTwoDimDblMap* m_NodeMap;
    private PowermapData m_PMData;
    private string m_strLaserRoleName;
    private string m_strBeamRoleName;
    private string m_strPersistFileName;
    private Infrastructure.GALDELIOLogger m_pLogger;
    private bool m_bPMDataReady;
    private PowermapStore m_PMDataPersist;
    /// <summary>
    /// While null, Lock and Unlock skip the monitor entirely.
    /// </summary>
    protected System.ValueType m_lock;

    private PowermapStore GetPMDataPersist()
    {
        PowermapStore pRes = null;
        Lock();
        pRes = m_PMDataPersist;
        Unlock();
        return pRes;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    private bool IsPMDataReady()
    {
        Lock();
        bool bReady = m_bPMDataReady;
        Unlock();
        return bReady;
    }

    /// <summary>
    /// Always writes to trace output, and writes to the log file only once Init has created
    /// m_pLogger.
    /// </summary>
    private void Log(DeviceError.IError error)
    {
        System.Diagnostics.Trace.TraceInformation(error.Descr);
        if (m_pLogger != null)
        {
            m_pLogger.WriteAsync(error);
        }
    }
    /// <summary>    
    /// Logger is an optional feature... Only write to log-file, if its pointer isn't NULL
    /// ... all log-functions are wrapped by this function!
    /// </summary>
    private void Log(String strMsg)
    {
        System.Diagnostics.Trace.TraceInformation(strMsg);
        if (m_pLogger != null)
        {
            m_pLogger.WriteAsync(strMsg);
        }
    }

    /// <summary>    
    /// Check whether node with given frequency and parameter 2 exists
    /// </summary>
    /// <returns>
    /// true or false
    /// </returns>
    [return: MarshalAs(UnmanagedType.U1)]
    private unsafe bool NodeExists(ref PowermapNode node)
    {
        // Both lookups run under one lock. A node counts as existing only if a map for its
        // frequency exists and that map contains fParam2 as a key.
        bool bRes = false;
        Lock();
        CDblMap* pMap = Module1.GetFrequencyMap(m_NodeMap, node.fFreq);
        if (pMap != null)
        {
            bRes = Module1.DblMapContainsKey(pMap, node.fParam2);
        }
        Unlock();
        return bRes;
    }

    /// <summary>
    /// Empties the native map, then adds one node per entry of each frequency list. The node uses
    /// the list's frequency, the entry's power-control input as the second key and the entry's
    /// power as the value. For example, a list for 50 with entries (10, 2.5) and (20, 4.0) yields
    /// nodes (50,10)=2.5 and (50,20)=4.0. CorrectPMData runs inside the same lock, and the method
    /// always returns 0.
    /// </summary>
    private unsafe int FillNodeMapFromPMData()
    {
        PowermapYZList pYZList = null;
        Lock();
        Module1.RemoveAllPowerNodes(m_NodeMap);
        int nListCount = m_PMData.m_list.Count;
        for (int i = 0; i < nListCount; i++)
        {
            pYZList = m_PMData.m_list[i];
            System.Diagnostics.Debug.Assert(pYZList != null, "GALDELIOPowermapNET::FillNodeMapFromPMData: Error: yz-list invalid!");
            int nEntryCount = pYZList.m_list.Count;
            for (int j = 0; j < nEntryCount; j++)
            {
                Module1.AddPowerNode(m_NodeMap, pYZList.m_fFreq, pYZList.m_list[j].m_fPowCtrlInput, pYZList.m_list[j].m_fPower);
            }
        }
        CorrectPMData();
        Unlock();
        return 0;
    }

    private void DisposeManaged()
    {
        ReleaseResources();
    }

    /// <summary>
    /// Disposes the store and deletes the native map, then nulls both so a second call skips them.
    /// Nulling m_lock makes later Lock and Unlock calls no-ops.
    /// </summary>
    private unsafe void ReleaseResources()
    {
        if (m_PMDataPersist != null)
        {
            IDisposable pPersist = m_PMDataPersist;
            if (pPersist != null)
            {
                pPersist.Dispose();
            }
        }
        m_PMDataPersist = null;
        if (m_NodeMap != null)
        {
            Module1.DeletePowerMap(m_NodeMap, 1u);
        }
        m_NodeMap = null;
        if (m_lock != null)
        {
            IDisposable pLock = m_lock as IDisposable;
            if (pLock != null)
            {
                pLock.Dispose();
            }
        }
        m_lock = null;
    }

    /// <summary>
    /// Saves before clearing, so the file receives the nodes as they are now. It then clears both
    /// forms, stops and disposes the logger, and after that Log only writes to trace.
    /// </summary>
    public unsafe void DeInit()
    {
        SavePMData();


        Lock();
        m_PMData.ClearAll();
        Module1.RemoveAllPowerNodes(m_NodeMap);
        Unlock();

        if (m_pLogger != null)
        {
            m_pLogger.StopLogging();
            IDisposable thisCDisposableHandle = m_pLogger;
            if (thisCDisposableHandle != null)
            {
                thisCDisposableHandle.Dispose();
            }
        }

        m_pLogger = null;
    }

    int SetIDName(System.String strName)
    {
        Lock();
        // String.Copy throws ArgumentNullException for a null name.
        m_PMData.m_strInfo = System.String.Copy(strName);
        Unlock();
        return 0;
    }

    #region powermapdata properties
    /// <summary>    
    /// Attention: When making changes to the following functions, make sure there aren't any increases in order
    /// to use in these functions (i.E. call of GetNodeMap() and enter lock by calling Lock()).
    /// </summary>
    public virtual PowermapData PMData
    {
        get
        {
            PowermapData pRes = null;
            Lock();
            pRes = m_PMData;
            Unlock();
            return pRes;
        }
        set
        {
            // A null value is ignored. A non-null value is copied into the existing m_PMData
            // object, so the field keeps the same instance.
            if (value == null)
            {
                return;
            }
            Lock();
            m_PMData.Copy(value);
            Unlock();
        }
    }
    #endregion
    /// <summary>    
    /// Load the Powermap file
    /// </summary>
    /// <returns>true, if load was sucessful</returns>
    /// <remarks>
    /// This function will load the Powermap file to the Powermap map and the powermap node list.
    /// The name of the file is determined in the function "InitPMDataPersist()".
    /// </remarks>
    [return: MarshalAs(UnmanagedType.U1)]
    public virtual System.Boolean LoadPMData()
    {
        bool bRes = false;
        {
            // Needs the file name and store set by Init; without them it logs, leaves the data
            // untouched and returns false.
            Lock();
            if (!string.IsNullOrEmpty(m_strPersistFileName) && m_PMDataPersist != null)
            {
                // Clears the old data and disposes it if it is disposable, then replaces it with
                // the loaded instance.
                m_PMData.ClearAll();

                IDisposable thisCDisposableHandle;

                if ((thisCDisposableHandle = (m_PMData as IDisposable)) != null)
                {
                    thisCDisposableHandle.Dispose();
                }

                m_PMData = m_PMDataPersist.Load();

                bRes = (m_PMData != null);
                if (m_PMData == null)
                {
                    Log(System.String.Format("Beam {0} -- GALDELIOPowermapNET::LoadPMData: No powermap could be loaded!", m_strBeamRoleName));
                    // After a failed load, an empty PowermapData takes the place of the old one,
                    // so later calls still find a non-null m_PMData. The node map keeps its
                    // previous contents.
                    m_PMData = new PowermapData();
                }
                else
                {
                    Log(String.Format("Beam {0} -- GALDELIOPowermapNET::LoadPMData: Powermap loaded, {1} entries!", m_strBeamRoleName, m_PMData.m_list.Count));
                    // FillNodeMapFromPMData returns 0, so a successful load returns true.
                    int nRes = FillNodeMapFromPMData();
                    if (nRes == 0)
                    {
                        bRes = true;
                    }
                }
            }
            else
            {
                Log(System.String.Format("Beam {0} -- GALDELIOPowermapNET::LoadPMData failed!", m_strBeamRoleName));
            }
            Unlock();

        
    }
         return bRes;
    }

    /// <summary>    
    /// Save the Powermap to file
    /// </summary>
    public virtual void SavePMData()
        {
        // Runs before the lock is taken and before the store is checked, so it still happens when
        // the save then fails and is logged.
        FillPMDataFromNodeMap();
        {
        Lock();
        if (m_PMDataPersist != null)
            {
            m_PMDataPersist.Save(m_PMData);
            }
        else
            {
            Log(System.String.Format("Beam {0} -- GALDELIOPowermapNET::SavePMData failed!", m_strBeamRoleName));
            }
        Unlock();
        }
        }
    /// <summary>
    /// Sets the info name to the beam role name, clears the nodes without saving, and then adds
    /// each point as frequency fX, second parameter fY and power 0, without saving each one. The
    /// loop stops at the first nonzero code, for example 2001 for a duplicate point, and that code
    /// is returned. Nested Lock calls succeed because Monitor is reentrant. SavePMData runs after
    /// Unlock in every case, so nodes added before a failure are saved too.
    /// </summary>
    public int CreateNodesFromPoints(PowermapPoints pPts)
    {
        int nRes;
        Lock();
        var enumerator = pPts.GetEnumerator();
        SetIDName(m_strBeamRoleName);
        ClearNodes(false);
        nRes = 0;

        int i = 0;
        while(enumerator.MoveNext())
        {
            PowermapNode node = new PowermapNode();
            node.fFreq = enumerator.Current.fX;
            node.fParam2 = enumerator.Current.fY;
            node.fPower = 0;
            nRes = AddNode(node, false);
            
            if (nRes != 0)
            {
                break;
            }
            i++;
        }
        Unlock();
        SavePMData();
        return nRes;
    }

    /// <summary>    
    /// Add node to powermap
    /// </summary>
    /// <returns>
    /// 0                If OK, 
    /// 2001             if node already existed
    /// 2002             if adding the node failed
    /// </returns>
    public virtual unsafe int AddNode(PowermapNode node, [MarshalAs(UnmanagedType.U1)] bool bSaveToFile)
    {
        // A duplicate returns 2001 before anything is logged or saved. A failed native add is
        // logged, and SavePMData runs only when the add succeeds and bSaveToFile is true.
        bool b = false;
        int nRes;
        if (NodeExists(ref node))
        {
            nRes = 2001;
            return nRes;
        }
        Lock();
        b = Module1.AddPowerNode(m_NodeMap, node.fFreq, node.fParam2, node.fPower);
        Unlock();
        if (!b)
        {
            Log(System.String.Format("GALDELIOPowermapNET::AddNode ({0},{1},{2}) failed", node.fFreq, node.fParam2, node.fPower));
        }
        else
        {
            if (bSaveToFile)
            {
                SavePMData();
            }
        }
        nRes = (b == false) ? 2002 : 0;
        return nRes;
    }

    /// <summary>    
    /// Remove all nodes from powermap engine
    /// </summary>
    public virtual unsafe void ClearNodes([MarshalAs(UnmanagedType.U1)] bool bSaveToFile)
    {
        // Clears the native map and the managed list under one lock, so neither keeps entries the
        // other has lost. Any save happens after Unlock.
        Lock();
        Module1.RemoveAllPowerNodes(m_NodeMap);
        m_PMData.ClearAll();
        Unlock();
        if (bSaveToFile)
        {
            SavePMData();
        }
    }
    /// <summary>    
    /// Get powermap file name
    /// </summary>
    /// <returns>
    /// file name
    /// </returns>
    public virtual System.String PowermapFileName
    {
        get
        {
            System.String strRes = null;
            Lock();
            // Until InitPMDataPersist sets the file name, the field is null and String.Copy throws
            // ArgumentNullException.
            strRes = System.String.Copy(m_strPersistFileName);
            Unlock();
            return strRes;
        }
    }
    public unsafe virtual int GetNodeCount(ref int plCount)
    {
        Lock();
        // Always returns 0; the count comes back through plCount.
        plCount = Module1.PowerNodeCount(m_NodeMap);
        Unlock();
        return 0;
    }

    /// <summary>
    /// Sets the value only when a map exists for the node's frequency. Otherwise it returns 2004
    /// and logs the node together with that code.
    /// </summary>
    public virtual unsafe int EditNode(PowermapNode node)
    {
        object[] format;
        int nRes = 2004;
        Lock();
        CDblMap* pMap = Module1.GetFrequencyMap(m_NodeMap, node.fFreq);
        if (pMap != null)
        {
            Module1.DblMapSetValue(pMap, node.fParam2, node.fPower);
            nRes = 0;
        }
        Unlock();
        if (nRes != 0)
        {
            format = new Object[4];
            format[0] = node.fFreq;
            format[1] = node.fParam2;
            format[2] = node.fPower;
            format[3] = nRes;
            Log(System.String.Format("GALDELIOPowermapNET::EditNode ({0},{1},{2}) returned {3}", format));
        }
        return nRes;
    }

    /// <summary>
    /// Returns 0 in every case; the power comes back through pdPowerW, read under the lock.
    /// GetMaxPower works the same way.
    /// </summary>
    public int GetMinPower(double dFrequencyKHZ, ref double pdPowerW)
    {
        Lock();
        pdPowerW = getMinValueZ(dFrequencyKHZ);
        Unlock();
        return 0;
    }

    public int GetMaxPower(double dFrequencyKHZ, ref double pdPowerW)
    {
        Lock();
        pdPowerW = getMaxValueZ(dFrequencyKHZ);
        Unlock();
        return 0;
    }

    /// <summary>    
    /// Initialization of the Powermap creator
    /// </summary>
    /// <returns>
    /// 0                If OK
    /// </returns>
    /// <remarks>
    /// This function serves initialization. You have to give the beam and the laser role name as parameters.<br />
    /// These are the same as in the laserplant.xml file.
    /// </remarks>
    public int Init(GALDELIO.Core.Client.IContracts.ClientInitParameter theInitParameter, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] System.String strBeamRoleName, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] System.String strLaserRoleName)
    {
        // Role names must be stored before InitPMDataPersist, which builds the file name from
        // m_strBeamRoleName. For example, with CommonApplicationData at C:\ProgramData, beam B1
        // and laser L1, the log file is C:\ProgramData\Powermap_B1_L1_Log.txt. The method always
        // returns 0.
        System.String pFolderPath = null;

        Lock();
        m_strBeamRoleName = System.String.Copy(strBeamRoleName);
        m_strLaserRoleName = System.String.Copy(strLaserRoleName);
        Unlock();
        pFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        m_pLogger = new Infrastructure.GALDELIOLogger((System.String.Format("{0}\\Powermap_{1}_{2}_Log.txt", pFolderPath, strBeamRoleName, strLaserRoleName)));
        m_pLogger.StartLogging();
        m_pLogger.WriteAsync(System.String.Format("GALDELIOPowermapNET::Init"));
        InitPMDataPersist(theInitParameter);
        return 0;
    }

    private void InitPMDataPersist(GALDELIO.Core.Client.IContracts.ClientInitParameter theInitParameter)
    {
        System.String strPowermapFolder = null;
        {
            // Disposes a store left by an earlier Init before a new one is built below.
            if (m_PMDataPersist != null)
            {
                IDisposable thisCDisposableHandle;
                if ((thisCDisposableHandle = m_PMDataPersist) != null)
                {
                    thisCDisposableHandle.Dispose();
                }
            }
            Lock();
            // ConfigFile is used as a folder. For example, ConfigFile C:\Cfg and beam B1 give
            // C:\Cfg\GALDELIOPowermap\GALDELIOPowermap_B1.xml. The folder is created if missing.
            strPowermapFolder = System.String.Format("{0}\\GALDELIOPowermap", theInitParameter.ConfigFile);
            if (!System.IO.Directory.Exists(strPowermapFolder))
            {
                System.IO.Directory.CreateDirectory(strPowermapFolder);
            }
            m_strPersistFileName = System.String.Format("{0}\\GALDELIOPowermap_{1}.xml", strPowermapFolder, m_strBeamRoleName);
            // For laser L1 the third argument is "Powermap_L1".
            m_PMDataPersist = new PowermapStore(m_strPersistFileName, m_strBeamRoleName,
                    System.String.Format("Powermap_{0}", m_strLaserRoleName),
                    "Powermap");
            Unlock();
        }
    }

    /// <summary>
    /// Reentrant, so Lock calls nested within CreateNodesFromPoints, through AddNode and
    /// ClearNodes, succeed on the same thread.
    /// </summary>
    protected void Lock()
    {
        if (m_lock != null)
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

    /// <summary>
    /// Both branches call ReleaseResources, so the store and the native map are freed either way.
    /// The logger is not touched here; DeInit releases it.
    /// </summary>
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
    {
        if (bDisposing)
        {
            DisposeManaged();
        }
        else
        {
            ReleaseResources();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
