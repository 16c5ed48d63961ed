using System;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Threading;
using Laser;

namespace NorbeMex
{
  /// <summary>
  /// PowerWatchCtrlr implements the PowerWatch controller, which is used
  /// to handle all UI independant tasks according the MVC pattern.
  /// It is also the outbound interfaces for all events of the PowerWatch component.
  /// </summary>
  public class PowerWatchCtrlr : IDisposable
  {
    #region Delegates
    /// <summary>
    /// PowerWatch results delecate to inform client of the finished power measurement
    /// </summary>
    public delegate void PowerCheckResultDel(bool bResult, Laser.IBeamIO pBeam);

    /// <summary>
    /// LoadSchedulingInfoDel to load client schedule information
    /// </summary>
    public delegate SchedulingInfo LoadSchedulingInfoDel();

    /// <summary>
    /// SaveSchedulingInfoDel to save client schedule information
    /// </summary>
    public delegate void SaveSchedulingInfoDel(SchedulingInfo pScheduleInfo);
    #endregion

    #region Enums (Repeat mode for power measurement scheduling)
    /// <summary>
    /// Scheduling enumeration for power measurement
    /// </summary>
    public enum ScheduleRepeatMode : int
    { 
      /// <summary>
      /// Do not repeat power measurements
      /// </summary>
      Never,

      /// <summary>
      /// Repeat power measurements hourly
      /// </summary>
      EveryHour,

      /// <summary>
      /// Repeat power measurements daily
      /// </summary>
      EveryDay,

      /// <summary>
      /// Repeat power measurements weekly
      /// </summary>
      EveryWeek,

      /// <summary>
      /// Repeat power measurements monthly
      /// </summary>
      EveryMonth
    }
    #endregion

    #region SchedulingInfo (structure containing power measurement scheduling information)
    /// <summary>
    /// Structure, containing power measurement scheduling information
    /// </summary>
    public class SchedulingInfo
    {
      /// <summary>
      /// Flag to set scheduling activity
      /// </summary>
      public bool                 IsActive;

      /// <summary>
      /// Adding target power measurement date to structure. Note that this date
      /// indicates the first time of power measurement execution.
      /// </summary>
      public DateTime             TargetDate;

      /// <summary>
      /// Target time member of structure. This date member is depending on scheduling modes hourly,
      /// daily, weekly and monthly.
      /// </summary>
      public DateTime             TargetTime;

      /// <summary>
      /// This member represents the selected scheduling repeat mode
      /// </summary>
      public ScheduleRepeatMode   RepeatMode;
    };
    #endregion

    #region Variables
    // Old laser focus offset
    private double                            m_fOldFocusOffset;

    // intern Variables
    private ValueType                         m_lock;
    private ParamStorage                      m_SettingsPersist;          // Settings file
    private PMCheckPoints                    m_pPMCheckPoints;             // Check points to check laser power
    private PowerWatchDlg                     m_pDlg;                       // Dialog class
    private Laser.IBeamIO                     m_pBeam;                      // Beam class instanc
    private Laser.IPowermapBuilder            m_pPMBuilder;                 // Laser IPowermapBuilder interface
    private Laser.IPowerSensorExternal        m_pPSExt;                     // Power sensor external interface if available

    // Callbacks
    private DeviceDelegates.GetValueDelegate<double>    m_pGetDefFocusDelegate;

    /// <summary>
    /// Sets laser focus offset
    /// </summary>
    /// <param name="fO">focus offset</param>
    private void SetOldFocusOffset(double fO)
    {
      Lock();
      m_fOldFocusOffset = fO;
      Unlock();
    }

    /// <summary>
    /// Gets laser focus offset
    /// </summary>
    /// <returns>focus offset</returns>
    private double GetOldFocusOffset()
    {
      // Read under the lock, because the value is written on the thread that runs the check, which
      // may be a pool thread.
      Lock();
      double fOld = m_fOldFocusOffset;
      Unlock();

      return fOld;
    }
    #endregion

    #region Construction
    /// <summary>
    /// Constructor
    /// </summary>
    public PowerWatchCtrlr(Laser.IBeamIO pBeam)
    {
      // Trace information
      if(null != pBeam)
        Trace.TraceInformation("---PowerWatch--- Beam {0}: Creating PowerWatchCtrlr", pBeam.RoleName);
      else
        Trace.TraceInformation("---PowerWatch---: Creating PowerWatchCtrlr; invalid beam!");

      // The field is typed ValueType, so the IntPtr is boxed once here and every Lock and Unlock
      // passes the same boxed object to Monitor. With a null beam, construction stops right after
      // this, and every other member stays null.
      m_lock                            = new IntPtr();
      if(null == pBeam) 
        return;

      // Create dialog if beam pointer is not null
      m_pDlg                            = new PowerWatchDlg(this, pBeam);

      // Saving beam interface
      m_pBeam                           = pBeam;

      // Get Powermap Builder interface
      m_pPMBuilder                      = pBeam.GetInterface(typeof(Laser.IPowermapBuilder)) as Laser.IPowermapBuilder;

      // Get power sensor external interface if available
      m_pPSExt                          = null;
      // The external sensor interface is optional and stays null when the beam has no power sensor
      // or the sensor does not expose it. enablePowerMeasurement checks for this.
      if(null != m_pBeam.PowerSensor)
      {
        m_pPSExt = pBeam.PowerSensor.GetInterface(typeof(Laser.IPowerSensorExternal)) as Laser.IPowerSensorExternal;
      }

      // Initialize some variables
      m_SettingsPersist                 = null;
      m_pPMCheckPoints                  = new PMCheckPoints();

      // Assign dialog delegate
      m_pDlg.EvClosing                 += new PowerWatchDlg.DlgDelegate(DialogClosedHandler);
      // The dialog's check button and close event drive CheckHandler and DialogClosedHandler,
      // which run on the thread that raises these dialog events.
      m_pDlg.EvCheck                   += new DeviceDelegates.SimpleEventDelegate(CheckHandler);

      // Reset callbacks
      m_pGetDefFocusDelegate            = null;

      // Initialize laser focus offset variable
      m_fOldFocusOffset                 =  0;
    }

    /// <summary>
    /// Dispose method
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Dispose function
    /// </summary>
    /// <param name="bDisposing">is object alreay disposed</param>
    protected virtual void Dispose(bool bDisposing)
    {
      // Both paths end in DestroyEvDispose, so cleanup is the same for explicit disposal and for
      // the false argument.
      if(bDisposing)
      {
        EvDispose();
      }
      else
      {
        DestroyEvDispose();
      }
    }

    /// <summary>
    /// Dispose function
    /// </summary>
    private void EvDispose()
    {
      DestroyEvDispose();
    }

    /// <summary>
    /// This function is use to delete the instance
    /// </summary>
    private void DestroyEvDispose()
    {
      // Trace information
      Trace.TraceInformation("---PowerWatch--- Beam {0}: Destroying PowerWatchCtrlr", m_pBeam.RoleName);

      // Cleanup only happens when the constructor got a beam, because only then does the dialog
      // exist.
      if(null != m_pDlg)
      { 
        // Disconnecting from PowerWatchDlg
        m_pDlg.EvClosing               -= new PowerWatchDlg.DlgDelegate(DialogClosedHandler);
        // Unsubscribing with new delegate instances works because delegates to the same method on
        // the same target compare equal.
        m_pDlg.EvCheck                 -= new DeviceDelegates.SimpleEventDelegate(CheckHandler);

        // Delete settings object
        if(null != m_SettingsPersist)
          ((IDisposable)m_SettingsPersist).Dispose();

        // Delete check points list
        IDisposable pDisposable         = m_pPMCheckPoints as IDisposable;
        if(null != pDisposable)
          pDisposable.Dispose();

        // Lock object access
        if(null != m_lock) 
          m_lock = null;
      }
    }
    #endregion

    #region Methods
    /// <summary>
    /// Loads laser power measurement points from selected settings file
    /// </summary>
    /// <returns></returns>
    public bool LoadCheckPoints()
    {
      PMCheckPoint    pPMCheckPoint         = null;
      bool            bRet                  = false;

      // Lock access to this object
      Lock();

      // Change check points list
      if(null != m_SettingsPersist)
      {
        m_pPMCheckPoints.Clear();
        IDisposable pDisposable                   = m_pPMCheckPoints as IDisposable;
        if(null != pDisposable)
          pDisposable.Dispose();
        try
        {
          // The previous list is cleared and disposed before the load. If Load throws, the list is
          // replaced by an empty one, so m_pPMCheckPoints is never null after this method and
          // callers can keep indexing it.
          m_pPMCheckPoints                        = m_SettingsPersist.Load();

          // Listing each point
          foreach(PMCheckPoint CheckPoint in m_pPMCheckPoints)
          {
            pPMCheckPoint = CheckPoint;
            Trace.TraceInformation("---PowerWatch--- Beam {0}: Loaded check point: Freq.: {1}, Second param:{2}, Tolerance: {3}, Result: {4}", 
              m_pBeam.RoleName, 
              pPMCheckPoint.m_fFrequency, 
              pPMCheckPoint.m_fPower, 
              pPMCheckPoint.m_fTolerance, 
              pPMCheckPoint.m_strCheckResult
              );
          }
        }
        catch(Exception pException)
        {
          Trace.TraceInformation("---PowerWatch--- Beam {0}: Loading check points failed!", m_pBeam.RoleName);
          m_pPMCheckPoints                        = null;
          Trace.TraceError(string.Format("PowerWatchCtrlr::LoadCheckPoints: {0}", pException.Message));
        }

        bRet                                      = m_pPMCheckPoints != null;
        if(null == m_pPMCheckPoints)
          m_pPMCheckPoints                        = new PMCheckPoints();
      }

      // Unlock access of this object
      Unlock();

      return bRet;
    }

    /// <summary>
    /// Saves laser power measurement points to selected settings file
    /// </summary>
    public void SaveCheckPoints()
    {
      // Trace information
      Trace.TraceInformation("---PowerWatch--- Beam {0}: Saving check points", m_pBeam.RoleName);

      // Lock access to this object
      Lock();

      try
      {
        // If settings object is available
        if(null != m_SettingsPersist)
        {
          // Without a settings object, which only SetCheckPointsPath creates, nothing is written and
          // the call returns silently.
          m_SettingsPersist.Save(m_pPMCheckPoints);
        }
      }
      finally
      {
        // Unlock access of this object
        Unlock();
      }
    }

    /// <summary>
    /// Sets path for settings files
    /// </summary>
    /// <param name="strPath">Path to settings files</param>
    public void SetCheckPointsPath(string strPath)
    {
      string  strFile;
      Exception pException    = null;

      PMCheckPoints pPMCheckPoints = null;

      // Lock access to this object
      Lock();

      // Delete current settings object if available
      if(null != m_SettingsPersist)
      {
        ((IDisposable)m_SettingsPersist).Dispose();
      }

      // Checking for settings file
      strFile                               = string.Format("{0}\\PowerWatch_{1}_CheckPoints.xml", strPath, m_pBeam.RoleName);

      // Trace information
      Trace.TraceInformation("---PowerWatch--- Beam {0}: SetCheckPointsPath {1}", m_pBeam.RoleName, strFile);

      if(!File.Exists(strFile))
      {
        // Restore standard settings file
        try
        {
          // When the file is missing, a default file with one point is written under the
          // PowerWatch/<beam role> element. If writing fails, the error is only traced and the
          // settings object below is still created for that file name.
          Infrastructure.InitXmlCreator<PMCheckPoints>.Reset();
          pPMCheckPoints                       = new PMCheckPoints(1);
          Infrastructure.InitXmlCreator<PMCheckPoints>.AddElement(pPMCheckPoints, string.Format("{0}/{1}", "PowerWatch", m_pBeam.RoleName));
          Infrastructure.InitXmlCreator<PMCheckPoints>.Save(strFile);
        }
        catch(Exception pE)
        {
          pException                        = pE;
          Trace.TraceError(string.Format("PowerWatchCtrlr::SetCheckPointsPath: {0}", pException.Message));
        }
      }

      // Create new settings object
      m_SettingsPersist                     = new ParamStorage(strFile, m_pBeam.RoleName, string.Format("Points_{0}", m_pBeam.Laser.RoleName), "PowerWatch");

      // Unlock access of this object
      Unlock();
    }

    /// <summary>
    /// Adds new laser power measurement point to intern list
    /// </summary>
    /// <param name="pPMPoint"></param>
    /// <returns></returns>
    public bool AddCheckPoint(PMCheckPoint pPMPoint)
    {
      // Trace information
      Trace.TraceInformation("---PowerWatch--- Beam {0}: Adding check point: Freq.: {1}, Second param:{2}, Tolerance: {3}, Result: {4}", 
        m_pBeam.RoleName, 
        pPMPoint.m_fFrequency, 
        pPMPoint.m_fPower, 
        pPMPoint.m_fTolerance, 
        pPMPoint.m_strCheckResult
        );

      // Lock access to this object
      Lock();

      // The point is appended as given, and always returns true.
      m_pPMCheckPoints.Add(pPMPoint);

      // Unlock access of this object
      Unlock();

      return true;
    }

    /// <summary>
    /// Removes laser power measurement point from intern list
    /// </summary>
    /// <param name="pPMPoint"></param>
    /// <returns></returns>
    public bool RemoveCheckPoint(PMCheckPoint pPMPoint)
    {
      // Trace information
      Trace.TraceInformation("---PowerWatch--- Beam {0}: Removing check point: Freq.: {1}, Second param:{2}, Tolerance: {3}, Result: {4}", 
        m_pBeam.RoleName, 
        pPMPoint.m_fFrequency, 
        pPMPoint.m_fPower, 
        pPMPoint.m_fTolerance, 
        pPMPoint.m_strCheckResult
        );

      // Lock access to this object
      Lock();

      int nIndex                           = m_pPMCheckPoints.IndexOf(pPMPoint);
      // A point that is not in the list is ignored, and true is returned either way. Matching
      // relies on the equality used by PMCheckPoints.IndexOf.
      if(-1 < nIndex)
        m_pPMCheckPoints.RemoveAt(nIndex);

      // Unlock access of this object
      Unlock();

      return true;
    }

    /// <summary>
    /// Removes all laser power measurement points from intern list
    /// </summary>
    public void RemoveAllCheckPoints()
    {
      // Trace information
      Trace.TraceInformation("---PowerWatch--- Beam {0}: Remove all check points", m_pBeam.RoleName);

      // Lock access to this object
      Lock();

      m_pPMCheckPoints.Clear();
      
      // Unlock access of this object
      Unlock();
    }

    /// <summary>
    /// Property for getting and setting laser power measurement points
    /// </summary>
    public PMCheckPoints CheckPoints
    {
      get
      {
        PMCheckPoints pTmp;

        // Lock access to this object
        Lock();

        // This returns the live list, not a copy. Callers that change it bypass the lock.
        pTmp                                  = m_pPMCheckPoints;

        // Unlock access of this object
        Unlock();

        return pTmp;
      }
      set 
      {
        PMCheckPoints pNewList                = value;
        PMCheckPoint  pPMPoint                = null;
        PMCheckPoint  pCheckPoint             = null;

        // Tracing runs before the lock is taken, so it iterates the caller's list without holding
        // the lock.
        foreach(PMCheckPoint CheckPoint in pNewList)
        {
          pCheckPoint             = CheckPoint;
          Trace.TraceInformation("---PowerWatch--- Beam {0}: Setting check point: Freq.: {1}, Second param:{2}, Tolerance: {3}, Result: {4}", 
            m_pBeam.RoleName, 
            pCheckPoint.m_fFrequency, 
            pCheckPoint.m_fPower, 
            pCheckPoint.m_fTolerance, 
            pCheckPoint.m_strCheckResult
            );
        }

        // Lock access to this object
        Lock();

        // Items are copied into the existing list rather than replacing the reference. A list
        // obtained earlier from the getter therefore sees the new contents.
        m_pPMCheckPoints.Clear();

        foreach(PMCheckPoint pCheckPoint2 in pNewList)
        {
          pPMPoint = pCheckPoint2;
          m_pPMCheckPoints.Add(pPMPoint);
        }

        // Unlock access of this object
        Unlock();
      }
    }

    /// <summary>
    /// Shows or hides power measurement dialog
    /// </summary>
    /// <param name="pOwner">Owner window for modal dialog display</param>
    /// <param name="bShow">Show or hide power measurement dialog</param>
    public void ShowDialog(IWin32Window pOwner, bool bShow)
    {
      // Trace information
      Trace.TraceInformation("---PowerWatch--- Beam {0}: Show dialog ({1})", m_pBeam.RoleName, bShow);

      if(bShow)
      {
        // Load check points
        LoadCheckPoints();
        
        // Update list view
        raise_EvUpdateMeasurementPointsListView();

        // Restore scheduling information
        restoreSchedulingInfo();

        // Switch power measurement on
        enablePowerMeasurement(true);

        // Clean user input settings
        m_pDlg.CleanUserInput();

        if(null != pOwner)
        {
          // Show dialog as modal with using owner reference
          m_pDlg.Show(pOwner);
        }
        else
        {
          m_pDlg.Show();
        }
      }
      else
      {
        // Switch power measurement off
        enablePowerMeasurement(false);

        // Hiding always runs this sequence: measurement is switched off, then points are saved,
        // the schedule is stored and EvClose is raised, and only then is the dialog hidden.
        SaveCheckPoints();

        // Store scheduling information
        storeSchedulingInfo();

        raise_EvClose();               // only a hook is provided!!!

        // Hides power measurement dialog
        m_pDlg.Hide();
      }
    }

    /// <summary>
    /// Sets callback for default focus offset request
    /// </summary>
    /// <param name="pCallback"></param>
    public void SetDefFocusRequestCB(DeviceDelegates.GetValueDelegate<double> pCallback)
    { 
      m_pGetDefFocusDelegate        = pCallback;
    }

    /// <summary>
    /// Gets default focus offset
    /// </summary>
    /// <returns></returns>
    public double GetDefFocusOffset()
    {
      // Without a registered callback, 10 is used. The progress message reports this value in mm.
      double fDeflFocusOffset = 10;

      if(null != m_pGetDefFocusDelegate)
        fDeflFocusOffset = m_pGetDefFocusDelegate();

      return fDeflFocusOffset;
    }

    /// <summary>
    /// Transfers status from dialog to client
    /// </summary>
    /// <param name="strInfo"></param>
    public void SendDlgInfo(string strInfo, int nCode)
    {
      raise_EvInfo(strInfo, nCode);
    }

    /// <summary>
    /// This method is called from dialog by clicking the check button to check
    /// laser power at every defined measurement point.
    /// </summary>
    public void CheckLaserPower()
    {
      PMCheckPoint    pPMPoint                  = null;
      double          fMeasuredPower            = 0;

      // Trace information
      Trace.TraceInformation("______________________---PowerWatch---______________________________________");
      Trace.TraceInformation("---PowerWatch--- Beam {0}: CheckLaserPower starts", m_pBeam.RoleName);

      int         nCenter;
      double      fDefFocusOffset               = 0;

      bool        bOverallPass                  = false;
      int         nCnt                          = 0;
      int         nRetEnb                       = 0;
      int         nRes                          = 0;

      // First load currently defined power measurement points from cache
      LoadCheckPoints();

      // Check the count of existing power measurement points
      int nPointsCount                          = CheckPoints.Count;
      // With no points, no hardware is touched. EvCheckResult is still raised with false, followed
      // by the finished message.
      if(nPointsCount < 1)
      {
        raise_EvError(new DeviceError.CErrorContainer(new DeviceError.CError("Laser power check error: No entries found!", DeviceError.IError.ELevel.eERROR, 0, "PowerWatchCtrlr", DateTime.Now, 412, ".\\PowerWatchCtrlr.cpp")));
      }
      else
      {
        raise_EvInfo(string.Format("Laser power check in progress, beam: {0}", m_pBeam.RoleName), -1);

        // Show progess splash dialog
        GALDELIO.Core.UI.Common.CoreResources.Forms.CProSplash.Instance.Begin("Laser power check in progress", "");

        // First of all store old focus offset
        SetOldFocusOffset(m_pBeam.Laser.Service.GetFocusOffset());

        // Then set default focus offset to correctly measure laser power
        fDefFocusOffset                         = GetDefFocusOffset();
        m_pBeam.Laser.Service.SetFocusOffset(fDefFocusOffset);
        raise_EvInfo(string.Format("Laser focus offset set ({0} mm), beam: {1}", fDefFocusOffset.ToString("0.000"), m_pBeam.RoleName), -1);

        // Center laser beam, this is needed to exact measure power at every position in working area
        nCenter                                 = m_pBeam.Laser.Service.SetScannerPos(0, 0);
        raise_EvInfo(string.Format("Centering laser beam returned: {0}, beam: {1}", nCenter, m_pBeam.RoleName), -1);

        raise_EvInfo(string.Format("Number of Measurement Points = {0}, beam: {1}", nPointsCount, m_pBeam.RoleName), -1);

        // Trace information
        Trace.TraceInformation("---PowerWatch--- Beam {0}: Centering laser beam returned: {1}, number of Measurement Points = {2}, focus offset: {3}",
          m_pBeam.RoleName, 
          nCenter,
          nPointsCount,
          fDefFocusOffset
          );

        try
        {
          nRes                                  = 0;

          // Enable shutter if it is disabled (workaround)
          bool bShutterState = m_pBeam.Laser.Security.IsShutterEnabled();
          if(!bShutterState)
          {
            nRes  = m_pBeam.Laser.Security.EnableShutter(true);
            Trace.TraceInformation("---PowerWatch--- Beam {0}: EnableShutter returned: {1}", m_pBeam.RoleName, nRes);
          }

          // Enable gate for laser power measurement
          nRetEnb = m_pBeam.Laser.Security.EnableGate(true);
          Trace.TraceInformation("---PowerWatch--- Beam {0}: EnableGate returned: {1}", m_pBeam.RoleName, nRetEnb);
          // Measurement starts only after the laser reports ready, following the shutter and gate
          // changes.
          m_pBeam.Laser.WaitForLaserReady();


          // Step through all power measurement points for the current beam
          for(nCnt = 0; nCnt < nPointsCount; ++nCnt)
          {
            // Get the selected power measuremnt point
            pPMPoint                    = CheckPoints[nCnt];

            // Check power of the selected point and reference power value with tolerance
            m_pBeam.CheckPower(pPMPoint.m_fFrequency, pPMPoint.m_fPower, ref fMeasuredPower);

            // Image of power measurement point with tolerance
            double    fMinPower         = (pPMPoint.m_fPower * (1 - pPMPoint.m_fTolerance / 100));
            // The tolerance is a percentage of the reference power, and both bounds are inclusive.
            // For example, 10 W with a tolerance of 5 gives a pass band from 9.5 W to 10.5 W.
            double    fMaxPower         = (pPMPoint.m_fPower * (1 + pPMPoint.m_fTolerance / 100));
            string    strInfo           = null;

            // Check measured power value, mark point as passed if the measured value is within the tolerance area of the 
            // power reference value
            if(fMeasuredPower >= fMinPower && fMeasuredPower <= fMaxPower)
            {
              strInfo = string.Format("Checking at {0} KHz, {1} W...PASSED (measured {2} W)", pPMPoint.m_fFrequency.ToString("0.00"), pPMPoint.m_fPower.ToString("0.00"), fMeasuredPower.ToString("0.00"));
              // The result text is written into the point itself, so the SaveCheckPoints call
              // after the loop persists it to the settings file and the list view shows it.
              pPMPoint.m_strCheckResult = string.Format("PASSED ({0} W)", fMeasuredPower.ToString("0.00"));
              bOverallPass            = (0 == nCnt) || bOverallPass;
            }
            else
            {
              strInfo = string.Format("Checking at {0} KHz, {1} W...FAILED (measured {2} W)", pPMPoint.m_fFrequency.ToString("0.00"), pPMPoint.m_fPower.ToString("0.00"), fMeasuredPower.ToString("0.00"));
              pPMPoint.m_strCheckResult = string.Format("FAILED ({0} W)", fMeasuredPower.ToString("0.00"));
              bOverallPass            = false;
            }

            GALDELIO.Core.UI.Common.CoreResources.Forms.CProSplash.Instance.SetInfoTextAsync(strInfo);
            raise_EvInfo(strInfo, -1);

            Trace.TraceInformation("---PowerWatch--- Beam {0}: {1}", m_pBeam.RoleName, strInfo);

            // Update ListView
            raise_EvUpdateMeasurementPointsListView();
          }
        }
        catch
        {
          // Restore old laser focus offset and hide progess splash dialog when the check is aborted
          try
          {
            m_pBeam.Laser.Service.SetFocusOffset(GetOldFocusOffset());
          }
          finally
          {
            GALDELIO.Core.UI.Common.CoreResources.Forms.CProSplash.Instance.End();
          }
          throw;
        }
        finally                               // disable gate and shutter in any case
        {
          // Disable gate for laser power measurement
          nRetEnb                             = m_pBeam.Laser.Security.EnableGate(false);

          // Disable shutter (workaround)
          nRes                                = m_pBeam.Laser.Security.EnableShutter(false); 
        }

        // Restore old laser focus offset
        m_pBeam.Laser.Service.SetFocusOffset(GetOldFocusOffset());
        raise_EvInfo("Reset laser focus offset", -1);

        // Trace information
        Trace.TraceInformation("---PowerWatch--- Beam {0}: Reset laser focus offset", m_pBeam.RoleName);

        // Update progess splash dialog text
        GALDELIO.Core.UI.Common.CoreResources.Forms.CProSplash.Instance.SetInfoTextAsync("Saving Result...");

        // Save check points into current settings file
        SaveCheckPoints();

        // Hide progess splash dialog
        GALDELIO.Core.UI.Common.CoreResources.Forms.CProSplash.Instance.End();

        Trace.TraceInformation("______________________---PowerWatch---______________________________________");
      }

      // Raise finish event
      raise_EvCheckResult(bOverallPass, m_pBeam);
      raise_EvInfo("Power-Measurement finished", -1);

      // Trace information
      Trace.TraceInformation("---PowerWatch--- Beam {0}: Finished measuring check points", m_pBeam.RoleName);
    }

    /// <summary>
    /// Anonyme delegate for asyncron power measurement
    /// </summary>
    delegate void CheckLaserPowerDelegate();

    /// <summary>
    /// Method to execute power check as separte task
    /// </summary>
    public void CheckLaserPowerAsync()
    {
      CheckLaserPowerDelegate pCheck = null;

      // Initialize anonyme delegate for asyncron power measurement
      pCheck  = new CheckLaserPowerDelegate(this.CheckLaserPower);

      // Invoke anonyme delegate for asyncron power measurement
      pCheck.BeginInvoke(null, null);
    }
    #endregion

    #region Events
    /// <summary>
    /// Following PowerWatch Event methods implement the outbound event sending to the client.
    /// </summary>
    public event DeviceDelegates.SimpleInfo EvInfo;
    protected void raise_EvInfo(string value0, int value1)
    {
      // The delegate is copied first, so a handler removed between the null check and the call
      // cannot cause a null invocation. The same applies to the other raise methods.
      DeviceDelegates.SimpleInfo temp = EvInfo;

      if(temp != null)
        temp(value0, value1);
    }

    public event DeviceDelegates.Error EvError;
    protected void raise_EvError(DeviceError.IErrorContainer value0)
    {
      DeviceDelegates.Error temp = EvError;

      if(temp != null)
        temp(value0);
    }

    public event DeviceDelegates.SimpleEventDelegate EvClose;
    protected void raise_EvClose()
    {
      DeviceDelegates.SimpleEventDelegate temp = EvClose;

      if(temp != null)
        temp();
    }

    public event PowerCheckResultDel EvCheckResult;
    protected void raise_EvCheckResult(bool value0, Laser.IBeamIO value1)
    {
      PowerCheckResultDel temp = EvCheckResult;

      if(temp != null)
        temp(value0, value1);
    }

    public event LoadSchedulingInfoDel EvLoadSchedulingInfo;
    protected SchedulingInfo raise_EvLoadSchedulingInfo()
    {
      LoadSchedulingInfoDel temp = EvLoadSchedulingInfo;

      // Returns null without a handler, and restoreSchedulingInfo passes that null on to the
      // dialog.
      if(temp != null)
        return temp();
      else
        return null;
    }

    public event SaveSchedulingInfoDel EvSaveSchedulingInfo;
    protected void raise_EvSaveSchedulingInfo(SchedulingInfo value0)
    {
      SaveSchedulingInfoDel temp = EvSaveSchedulingInfo;

      if(temp != null)
        temp(value0);
    }

    public event DeviceDelegates.GetValueDelegate<bool> EvGetPowerMeasurementActive;
    protected bool raise_EvGetPowerMeasurementActive()
    {
      DeviceDelegates.GetValueDelegate<bool> temp = EvGetPowerMeasurementActive;

      if(temp != null)
        return temp();
      else
        return false;
    }

    public event DeviceDelegates.SimpleEventDelegate EvUpdateMeasurementPointsListView;
    protected void raise_EvUpdateMeasurementPointsListView()
    {
      DeviceDelegates.SimpleEventDelegate temp = EvUpdateMeasurementPointsListView;

      if(temp != null)
        temp();
    }
    #endregion

    #region Privat functions
    /// <summary>
    /// Emits laser 
    /// </summary>
    /// <param name="theIsEmitting"></param>
    private void emitLaser(bool theIsEmitting)
    {
      // Enable gate for laser power measurement
      int nRes                                  = m_pBeam.Laser.Security.EnableGate(theIsEmitting);

      // Set gate state
      GALDELIO.Core.Client.IContracts.Enumerations.Result lRes = m_pBeam.Laser.SetGateState(theIsEmitting, default(GALDELIO.Core.Client.IContracts.Enumerations.State.VerifyState));

      // Enable laser emitting
      GALDELIO.Core.Client.IContracts.Enumerations.Result lRes2 = m_pBeam.Laser.EnableLaser(theIsEmitting, default(GALDELIO.Core.Client.IContracts.Enumerations.State.VerifyState));

      // The three return values are only traced and are not checked. Gate enable, gate state and
      // laser enable are always issued in that order.
      Trace.TraceInformation(string.Format("---PowerWatch--- Beam {0}: PowerWatchCtrlr::emitLaser({1}): EnableGate returned: {2}, SetGate returned: {3}, EnableLaser returned: {4}",
                                           m_pBeam.RoleName, theIsEmitting, nRes, lRes, lRes2));
    }

    /// <summary>
    /// This method performs all actions for enabling or disabling power measurement. If power measurement
    /// is active, it centers the laser beam and switches the external power sensor.
    /// </summary>
    /// <param name="bEnabled"></param>
    private int enablePowerMeasurement(bool bEnabled)
    {
      if(null == m_pBeam)
        return -1;

      int nRes                              = 0;

      // Ask the client whether power measurement is active
      bool bActive                          = raise_EvGetPowerMeasurementActive();

      // Trace information
      Trace.TraceInformation("---PowerWatch--- Beam {0}: enablePowerMeasurement (Enable: {1}, Active: {2})", m_pBeam.RoleName, bEnabled, bActive);

      // Without an EvGetPowerMeasurementActive handler, this is false and neither centering nor
      // the external sensor switch happens.
      if(bActive)
      {
        // Center laser in any case
        m_pBeam.Laser.Service.SetScannerPos(0, 0);

        if(null != m_pPSExt)
        {
          m_pPSExt.Enabled                  = bEnabled;
        }
      }


      // Always 0 once a beam exists, and -1 only without one. The shutter, gate and sensor results
      // are not reflected here.
      return nRes;
    }

    /// <summary>
    /// Internal method to store client related scheduling information
    /// </summary>
    private void storeSchedulingInfo()
    {
      // Trace information
      Trace.TraceInformation("---PowerWatch--- Beam {0}: storeSchedulingInfo", m_pBeam.RoleName);

      // Use event for storing scheduling information if available
      raise_EvSaveSchedulingInfo(m_pDlg.GetSchedulingInfo());
    }

    /// <summary>
    /// Internal method to restore client related scheduling information
    /// </summary>
    private void restoreSchedulingInfo()
    {
      // Trace information
      Trace.TraceInformation("---PowerWatch--- Beam {0}: restoreSchedulingInfo", m_pBeam.RoleName);

      // Use event for loading scheduling information if available
      m_pDlg.SetSchedulingInfo(raise_EvLoadSchedulingInfo());
    }

    /// <summary>
    /// Check button handler
    /// </summary>
    private void CheckHandler()
    {
      // Trace information
      Trace.TraceInformation("---PowerWatch--- Beam {0}: CheckHandler", m_pBeam.RoleName);

      // First enable laser
      emitLaser(true);

      // After that check power
      try
      {
        CheckLaserPower();
      }
      finally
      {
        emitLaser(false);
      }
    }

    /// <summary>
    /// Dialog close handler
    /// </summary>
    /// <param name="pDlg"></param>
    private void DialogClosedHandler(PowerWatchDlg pDlg)
    {
      // Close can be done only from the dialog, the controller has
      // no influence to close dialog.
      ShowDialog(null, false);
    }

    /// <summary>
    /// Lock object access 
    /// </summary>
    private void Lock()
    {
      if(null != m_lock)
      {
        // Monitor is reentrant, so CheckLaserPower can call LoadCheckPoints and the CheckPoints
        // getter, which each lock again, without blocking itself. Once Dispose sets m_lock to
        // null, Lock and Unlock do nothing.
        Monitor.Enter(m_lock);
      }
    }

    /// <summary>
    /// Unlock object access 
    /// </summary>
    private void Unlock()
    {
      if(null != m_lock)
      {
        Monitor.Exit(m_lock);
      }
    }
    #endregion
  };
};
