/*
 * Keeps one primary fault monitor panel and an optional secondary panel working as one fault list.
 * The constructor initializes the primary view through InitView and wires both panels' button
 * events to shared handlers. Public methods add, accept and count faults on the primary monitor
 * and then redraw the secondary, so the secondary follows the primary. Accept and Clear act on
 * whichever panel raised them and refresh the other one. Selection moves stay on the panel that
 * raised them.
 */
using System;
using System.Threading;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.FaultMonitor;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI
{
  public class FaultMonitorController
  {
    #region Attributes
      /// <summary>
      /// Set once by the constructor. Most members use it without a null check, so it must be
      /// non-null after construction.
      /// </summary>
      private FaultMonitorViewPanel myPrimaryFMPanel = null;
      /// <summary>
      /// Optional mirror view. It is null until InstallSecondaryView runs and again after
      /// UninstallSecondaryView.
      /// </summary>
      private FaultMonitorViewPanel mySecondaryFMPanel = null;
      /// <summary>
      /// Named semaphore that InitView uses to pick a distinct column offset, so module IDs do not
      /// repeat across instances.
      /// </summary>
      private Semaphore m_ModuleCounter = null;
    #endregion

    #region Events
      /// <summary>
      /// Re-raises OnInfo from the monitor of either connected panel and keeps the original sender.
      /// </summary>
      public event EventHandler<InfoEventArgs> FaultInfo;
      /// <summary>
      /// Raised by AddFault with this controller as sender once the primary monitor reports
      /// anything other than RESULT_ERROR.
      /// </summary>
      public event EventHandler<InfoEventArgs> FaultAdded;
    #endregion

    public void InstallSecondaryView(FaultMonitorViewPanel theFMViewPanel)
    {
      // Detaches any earlier secondary first, so its handlers are not left subscribed next to the
      // new panel's.
      UninstallSecondaryView();
      mySecondaryFMPanel = theFMViewPanel;
      if (mySecondaryFMPanel != null)
      {
        // Connect events
        connectEvents(theFMViewPanel);
        // The secondary monitor is not null-checked. The loop below also expects it to have at
        // least as many columns as the primary.
        if (myPrimaryFMPanel.FaultMonitor != null)
        {
          mySecondaryFMPanel.FaultMonitor.ShowZoomView = myPrimaryFMPanel.FaultMonitor.ShowZoomView;
          // The arrangement is copied first; the per-column loop then applies visibility, order
          // and width by column index.
          mySecondaryFMPanel.FaultMonitor.SetColumnsArrangement(myPrimaryFMPanel.FaultMonitor.GetColumnsArrangement());
          for (int i = 0; i < myPrimaryFMPanel.FaultMonitor.Columns.Count; ++i)
          {
            mySecondaryFMPanel.FaultMonitor.Columns[i].Visible = myPrimaryFMPanel.FaultMonitor.Columns[i].Visible;
            mySecondaryFMPanel.FaultMonitor.Columns[i].DisplayIndex = myPrimaryFMPanel.FaultMonitor.Columns[i].DisplayIndex;
            mySecondaryFMPanel.FaultMonitor.Columns[i].Width = myPrimaryFMPanel.FaultMonitor.Columns[i].Width;
          }
          // Update view
          mySecondaryFMPanel.FaultMonitor.SetSourceData(myPrimaryFMPanel.FaultMonitor);
          // Redraws after the source is set, then scrolls so the newest row shows, matching what
          // AddFault does for the secondary.
          mySecondaryFMPanel.FaultMonitor.UpdateView();
          mySecondaryFMPanel.FaultMonitor.ScrollLastRowToFirstCell();
        }
      }
    }

    public void UninstallSecondaryView()
    {
      // *** At the moment only two views available ***
      if (mySecondaryFMPanel != null)
      {
        // Removing a new delegate works because delegates compare equal by target and method, so
        // each handler added in connectEvents is matched.
        disconnectEvents(mySecondaryFMPanel);
        mySecondaryFMPanel = null;
      }
    }

    private void connectEvents(FaultMonitorViewPanel theFMViewPanel)
    {
      // Both panels feed the same handlers. The handlers that need to tell the panels apart
      // compare theSender with the two fields.
      theFMViewPanel.SelLast += new EventHandler(onSelLast);
      theFMViewPanel.Clear += new EventHandler(onClear);
      theFMViewPanel.SelFirst += new EventHandler(onSelFirst);
      theFMViewPanel.SelNext += new EventHandler(onSelNext);
      theFMViewPanel.AcceptAll += new EventHandler(onAcceptAll);
      theFMViewPanel.SelPrev += new EventHandler(onSelPrev);
      // The monitor's OnInfo goes to onInfo, which forwards it to FaultInfo.
      theFMViewPanel.FaultMonitor.OnInfo += new EventHandler<InfoEventArgs>(onInfo);
      theFMViewPanel.ClearAll += new EventHandler(onClearAll);
      theFMViewPanel.Accept += new EventHandler(onAccept);
    }

    private void disconnectEvents(FaultMonitorViewPanel theFMViewPanel)
    {
      theFMViewPanel.FaultMonitor.OnInfo -= new EventHandler<InfoEventArgs>(onInfo);
      theFMViewPanel.Clear               -= new EventHandler(onClear);
      theFMViewPanel.AcceptAll           -= new EventHandler(onAcceptAll);
      theFMViewPanel.Accept              -= new EventHandler(onAccept);
      theFMViewPanel.SelLast             -= new EventHandler(onSelLast);
      theFMViewPanel.SelFirst            -= new EventHandler(onSelFirst);
      theFMViewPanel.ClearAll            -= new EventHandler(onClearAll);
      theFMViewPanel.SelNext             -= new EventHandler(onSelNext);
      theFMViewPanel.SelPrev             -= new EventHandler(onSelPrev);
    }

    /// <summary>Test if view is loaded and set to workview</summary>
    /// <param name="theFMView">Fault monitor view</param>
    /// <returns>Trust if view is initialized</param>
    public bool InitView(FaultMonitorViewPanel theFMViewPanel)
    {
      // Fails early when either the panel or its monitor is missing; the else branch at the end
      // then logs an error.
      bool Initialized = (theFMViewPanel != null) && (null != theFMViewPanel.FaultMonitor);
      if (Initialized)
      {
        FaultMonitorView fmView;
        fmView = theFMViewPanel.FaultMonitor;

        const int Columns     = 100;
        const int ModuleID    = 40600;

        int iModuleID = ModuleID;
        int iInstance = 0;

        // Formats the module ID as four uppercase hex digits after the profile path. The ID used
        // here has no column offset added.
        string strModule = string.Format("{0}_{1,4:X4}", SettingsConfiguration.GetGlobalProfilePath(), iModuleID);

        // Because the semaphore is named, instances that open the same name share one count. If it
        // already exists, the initial and maximum counts given here are ignored.
        m_ModuleCounter = new Semaphore(Columns, Columns, "ModuleCounter");
        m_ModuleCounter.WaitOne();
        m_ModuleCounter.WaitOne();
        // Release returns the count as it was before the release, so each call keeps one slot.
        // Example: fresh count 100, two waits leave 98, Release returns 98, and iColumn = 100 - 98
        // - 2 = 0. The next instance sees 97, so iColumn = 1.
        int iModule = m_ModuleCounter.Release();

        int iColumn = Columns - iModule - 2;

        // Each instance initializes under a distinct ID, ModuleID plus its column offset, but with
        // the same module string.
        Result eError = fmView.Initialize(iModuleID + iColumn, iInstance, strModule);
        Initialized = (Result.RESULT_SUCCESS == eError);
        if (!Initialized)
        {
          UILogicController.MessageController.AddMessage(MSG_TYPE.ERROR, TranslationController.tr("View \"{0}\" is not initialized!", this));
        }
        else
        {
          // Only runs after a successful Initialize. The database ID is set and all existing
          // entries are removed, so the view starts empty.
          fmView.SetDatabaseID("FaultMonitor");
          string strVersion = string.Empty;
          fmView.GetVersion(SubVersion.BUILD, out strVersion);
          //  Clear all
          fmView.RemoveAll();
          UILogicController.MessageController.AddMessage(MSG_TYPE.INFO, TranslationController.tr("Fault monitor initialized", this));
        }
      }
      else
      {
        UILogicController.MessageController.AddMessage(MSG_TYPE.ERROR, TranslationController.tr("Fault monitor view is not available!", this));
      }
      return Initialized;
    }

    private void onInfo(object theSender, InfoEventArgs theArgs)
    {
      // The null check avoids invoking an event that has no subscribers.
      if (FaultInfo != null)
      {
        FaultInfo(theSender, theArgs);
      }
    }

    public FaultMonitorController(FaultMonitorViewPanel theParentViewFrame)
    {
      myPrimaryFMPanel = theParentViewFrame;
      // Events are wired only when initialization succeeds. On failure the panel stays stored but
      // its buttons do nothing.
      if (InitView(myPrimaryFMPanel))
      {
        //  Connect events 
        connectEvents(myPrimaryFMPanel);
      }
    }

    /// <summary>Accept an error message by fault code and time</summary>
    /// <param name="theInfoTime">Time of accepted error</param>
    /// <param name="theInfoCode">Info code</param>
    /// <returns>Trust if error successfully accepted</param>
    public Result AcceptByFaultCode(string theInfoTime, Result theInfoCode)
    {
      // Stays RESULT_ERROR when there is no primary panel. The secondary is refreshed in either
      // case.
      Result eResult = Result.RESULT_ERROR;
      if (null != myPrimaryFMPanel)
      {
        eResult = myPrimaryFMPanel.FaultMonitor.AcceptByFaultCode(theInfoTime, theInfoCode);
      }
      // The acceptance is made on the primary only. The secondary is just redrawn and gets its
      // button states updated.
      updateView(mySecondaryFMPanel);
      return eResult;
    }

    /// <summary>Sends a selected error message with respect to time and code to the frontend</summary>
    /// <param name="theFaultTime">Time of accepted error</param>
    /// <param name="theFaultCode">Info code</param>
    /// <returns>Trust if error found</param>
    public Result SendInfoByFaultCode(string theFaultTime, Result theFaultCode)
    {
      Result eResult = Result.RESULT_ERROR;
      if (null != myPrimaryFMPanel)
      {
        eResult = myPrimaryFMPanel.FaultMonitor.SendInfoByFaultCode(theFaultTime, theFaultCode);
      }
      updateView(mySecondaryFMPanel);
      return eResult;
    }

    public Result AddFault(long theClientID, string theClientDescription, long theUnitID, string theUnitDescription, long theFaultID, 
                           InfoType theFaultType, string theFaultTime, Result theFaultCode, string theFaultDescription,
                           bool theIsAccepted, string theAcceptTime, bool theIsVisible)
    {
      Result eResult = Result.RESULT_ERROR;
      // The fault is stored only in the primary monitor. The secondary is redrawn and scrolled to
      // its last row.
      if ((null != myPrimaryFMPanel) && (null != myPrimaryFMPanel.FaultMonitor))
      {
        eResult = myPrimaryFMPanel.FaultMonitor.Add(theClientID, theClientDescription, theUnitID, theUnitDescription, theFaultID, theFaultType, theFaultTime,
                                                    theFaultCode, theFaultDescription, theIsAccepted, theAcceptTime, theIsVisible);
      }
      if ((null != mySecondaryFMPanel) && (null != mySecondaryFMPanel.FaultMonitor))
      {
        updateView(mySecondaryFMPanel);
        mySecondaryFMPanel.FaultMonitor.ScrollLastRowToFirstCell();
      }
      // Any result other than RESULT_ERROR counts as added. The fault ID is cast to int, so values
      // outside int range wrap in the default unchecked context.
      if ((Result.RESULT_ERROR != eResult) && (FaultAdded != null))
      {
        InfoEventArgs args = new InfoEventArgs((ModuleID) theClientID, theFaultTime, theFaultType, (int) theFaultID, theFaultDescription);
        FaultAdded(this, args);
      }
      return eResult;  
    }

    /// <summary>Gets the number of messages of a certain type</summary>
    /// <param name="theFaultType">Type of message group</param>
    /// <param name="theVisibleOnly">If trust then get only visible messages, else get also hidden messages</param>
    /// <param name="theNotAcceptedOnly">If trust then get only not accepted messages, else get also accepted messages</param>
    /// <param name="theCount">On exit the number of messages</param>
    /// <returns>Trust if successfull</param>
    public Result GetTypeCount(InfoType theFaultType, bool theVisibleOnly, bool theNotAcceptedOnly, ref long theCount)
    {
      // When there is no primary panel, theCount is left unchanged and RESULT_ERROR is returned.
      Result eResult = Result.RESULT_ERROR;
      if (null != myPrimaryFMPanel)
      {
        eResult = myPrimaryFMPanel.FaultMonitor.GetTypeCount(theFaultType, theVisibleOnly, theNotAcceptedOnly, ref theCount);
      }
      return eResult;
    }

    /// <summary>
    /// Has an EventHandler signature so it can be attached to a shutdown event. It tells the
    /// primary monitor's client to exit.
    /// </summary>
    public void ShutDown(object theSender, EventArgs theArgs)
    {
      myPrimaryFMPanel.FaultMonitor.ExitClient();
    }

    public bool ViewActive
    {
      get
      {
        // Reads and writes the primary panel only; the secondary's active state is not touched.
        return myPrimaryFMPanel.IsActive;
      }
      set
      {
        myPrimaryFMPanel.IsActive = value;
      }
    }

    public bool ShowZoomView
    {
      get
      {
        // Falls back to false while the primary has no monitor, and the setter then does nothing.
        bool ShowZoomView = false;
        if (myPrimaryFMPanel.FaultMonitor != null)
        {
          ShowZoomView = myPrimaryFMPanel.FaultMonitor.ShowZoomView;
        }
        return ShowZoomView;
      }
      set
      {
        if (myPrimaryFMPanel.FaultMonitor != null)
        {
          myPrimaryFMPanel.FaultMonitor.ShowZoomView = value;
        }
      }
    }

    public void SetColumnVisible(int theColumn, bool theVisible)
    {
      if (myPrimaryFMPanel.FaultMonitor != null)
      {
        // The column index is not range-checked, so an index outside Columns throws from the
        // collection.
        myPrimaryFMPanel.FaultMonitor.Columns[theColumn].Visible = theVisible;
      }
    }

    public void SetColumnOrder(int theColumn, int theIndex)
    {
      if (myPrimaryFMPanel.FaultMonitor != null)
      {
        myPrimaryFMPanel.FaultMonitor.Columns[theColumn].DisplayIndex = theIndex;
      }
    }

    public void SetColumnWidth(int theColumn, int theWidth)
    {
      if (myPrimaryFMPanel.FaultMonitor != null)
      {
        myPrimaryFMPanel.FaultMonitor.Columns[theColumn].Width = theWidth;
      }
    }

    public string GetColumnLayout()
    {
      // Returns an empty string when the primary has no monitor. That value is ignored by
      // SetColumnLayout.
      string ColumnLayout = string.Empty;
      if (myPrimaryFMPanel.FaultMonitor != null)
      {
        ColumnLayout = myPrimaryFMPanel.FaultMonitor.GetColumnsArrangement();
      }
      return ColumnLayout;
    }

    public void SetColumnLayout(string theColumnOrder)
    {
      try
      {
        // A null or empty layout is ignored and leaves the current arrangement in place.
        if (false == string.IsNullOrEmpty(theColumnOrder))
        {
          if (myPrimaryFMPanel.FaultMonitor != null)
          {
            myPrimaryFMPanel.FaultMonitor.SetColumnsArrangement(theColumnOrder);
          }
        }
      }
      catch (Exception)
      {
        string Message = TranslationController.tr("Error validating valid resource string placeholder", this);
        UILogicController.MessageController.AddMessage(MSG_TYPE.WARNING, Message);
      }
    }

    private void updateView(FaultMonitorViewPanel theView)
    {
      if (theView != null) 
      {
        if (theView.FaultMonitor != null)
        {
          // The monitor is redrawn before the panel updates its button states, so the buttons
          // reflect the current rows.
          theView.FaultMonitor.UpdateView();
          theView.UpdateButtonState();
        }
      }
    }

    private void onClearAll(object theSender, EventArgs theArgs)
    {
      if (myPrimaryFMPanel.FaultMonitor != null)
      {
        // Hides every entry on the primary, whichever panel raised the event, then redraws the
        // secondary.
        myPrimaryFMPanel.FaultMonitor.HideAll();
      }
      updateView(mySecondaryFMPanel);
    }

    private void onClear(object theSender, EventArgs theArgs)
    {
      FaultMonitorViewPanel targetView; 
      FaultMonitorViewPanel otherView;

      // The panel that raised the event is the one whose selection is hidden. The other panel, if
      // any, is only redrawn.
      if (theSender == mySecondaryFMPanel)
      {
        targetView = mySecondaryFMPanel;
        otherView = myPrimaryFMPanel;
      }
      else
      {
        targetView = myPrimaryFMPanel;
        otherView = mySecondaryFMPanel;
      }
      if ((null != targetView) && (null != targetView.FaultMonitor))
      {
        targetView.FaultMonitor.HideSelected();
      }
      updateView(otherView);
    }

    private void onAcceptAll(object theSender, EventArgs theArgs)
    {
      if (myPrimaryFMPanel.FaultMonitor != null)
      {
        // Accepts every fault through the primary whichever panel asked, then redraws the
        // secondary.
        myPrimaryFMPanel.FaultMonitor.SendInfoForAllFaults();
      }
      updateView(mySecondaryFMPanel);
    }

    private void onAccept(object theSender, EventArgs theArgs)
    {
      FaultMonitorViewPanel targetView;
      FaultMonitorViewPanel otherView;

      // Works like onClear: the selection of the panel that raised the event is accepted and the
      // other panel is redrawn.
      if (theSender == mySecondaryFMPanel)
      {
        targetView = mySecondaryFMPanel;
        otherView = myPrimaryFMPanel;
      }
      else
      {
        targetView = myPrimaryFMPanel;
        otherView = mySecondaryFMPanel;
      }
      if ((null != targetView) && (null != targetView.FaultMonitor))
      {
        targetView.FaultMonitor.SendInfoForSelectedFaults();
      }
      updateView(otherView);
    }

    private void onSelLast(object theSender, EventArgs theArgs)
    {
      // The type test already rejects null, so the inner null check only matters for the monitor.
      // Selection changes are not mirrored to the other panel.
      if (theSender is FaultMonitorViewPanel)
      {
        if ((theSender != null) && (((FaultMonitorViewPanel) theSender).FaultMonitor != null))
        {
          ((FaultMonitorViewPanel) theSender).FaultMonitor.SelectLast();
        }
      }
    }

    private void onSelNext(object theSender, EventArgs theArgs)
    {
      // Moves the selection on the panel that raised the event only.
      if (theSender is FaultMonitorViewPanel)
      {
        if ((theSender != null) && (((FaultMonitorViewPanel) theSender).FaultMonitor != null))
        {
          ((FaultMonitorViewPanel) theSender).FaultMonitor.SelectNext();
        }
      }
    }

    private void onSelPrev(object theSender, EventArgs theArgs)
    {
      // Moves the selection on the panel that raised the event only.
      if (theSender is FaultMonitorViewPanel)
      {
        if ((theSender != null) && (((FaultMonitorViewPanel) theSender).FaultMonitor != null))
        {
          ((FaultMonitorViewPanel) theSender).FaultMonitor.SelectPrevious();
        }
      }
    }

    private void onSelFirst(object theSender, EventArgs theArgs)
    {
      // Moves the selection on the panel that raised the event only.
      if (theSender is FaultMonitorViewPanel)
      {
        if ((theSender != null) && (((FaultMonitorViewPanel) theSender).FaultMonitor != null)) {
          ((FaultMonitorViewPanel) theSender).FaultMonitor.SelectFirst();
        }
      }
    }

    /// <summary>Whether the fault monitor's view window (the panel's dock window) is open.</summary>
    public bool Visible
    {
      // The panel's parent must be a SandDock DockControl. Otherwise the cast throws
      // InvalidCastException, here and in the setter.
      get { return ((TD.SandDock.DockControl)myPrimaryFMPanel.Parent).IsOpen; }
      set
      {
        // Opening or closing the dock window is what makes the monitor show or hide; the panel
        // itself is not changed.
        if (value)
          ((TD.SandDock.DockControl)myPrimaryFMPanel.Parent).Open();
        else
          ((TD.SandDock.DockControl)myPrimaryFMPanel.Parent).Close();
      }
    }
  }
}
