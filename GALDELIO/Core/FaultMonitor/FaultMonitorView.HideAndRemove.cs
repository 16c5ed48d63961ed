namespace GALDELIO.Core.FaultMonitor
{
  using System;
  using System.Collections.Generic;
  using System.Diagnostics;
  using System.Reflection;
  using System.Windows.Forms;
  using GALDELIO.Core.Client.IContracts.Enumerations;
  using GALDELIO.Core.Client.IContracts.Enumerations.State;
  using GALDELIO.Core.Client.IContracts.Enumerations.Type;
  using GALDELIO.Core.UI.Common.CoreResources.Properties;
  using GALDELIO.Core.Utility;

  /// <summary>
  /// Class implements a DataGridView for displaying faults from the machine or drives.
  /// </summary>
  public partial class FaultMonitorView : DataGridView, ILocalizable
  {
    /// <summary>
    /// Returns the current autoarchive settings.
    /// </summary>
    /// <param name="theState">Read autoarchive state.</param>
    /// <returns>Ok, otherwise obj not exists.</returns>
    public GALDELIO.Core.Client.IContracts.Enumerations.Result GetAutoArchive(ref GALDELIO.Core.Client.IContracts.Enumerations.State.GeneralState theState)
    {
      var res = Result.Ok;

      lock (myLockObj)
      {
        startTimeMeasurement();

        // The bool setting is mapped onto the two-state enum; no error path exists here, so Ok is
        // always returned.
        theState = myCurrentSettings.IsAutoArchive ? GeneralState.ON : GeneralState.OFF;

        myCurrentSettings.SetLastError(res, MethodBase.GetCurrentMethod().Name);

        endTimeMeasurement();
      }

      return res;
    }

    /// <summary>
    /// Returns the time until retire.
    /// </summary>
    /// <param name="theTimeDays">Days until retire.</param>
    /// <returns>Ok, otherwise obj not exists.</returns>
    public GALDELIO.Core.Client.IContracts.Enumerations.Result GetTimeUntilRetire(ref long theTimeDays)
    {
      var res = Result.Ok;

      lock (myLockObj)
      {
        startTimeMeasurement();

        // The value is taken as whatever StorageTime holds; no range check is made here, so
        // Ok is always returned.
        theTimeDays = myCurrentSettings.StorageTime;

        myCurrentSettings.SetLastError(res, MethodBase.GetCurrentMethod().Name);

        endTimeMeasurement();
      }

      return res;
    }

    /// <summary>
    /// Return the number of faults for the chosen type.
    /// </summary>
    /// <param name="theFaultType">Chosen fault type.</param>
    /// <param name="theVisibleOnly">If <c>true</c> only visible entries will be available, ignore if one obj is hiddden.</param>
    /// <param name="theNotAcceptedOnly">If <c>TRUE</c> only not accepted entries will be available, ignore if one obj is accepted.</param>
    /// <param name="theCount">Returned num count value.</param>
    /// <returns>Ok, otherwise general error object.</returns>
    public GALDELIO.Core.Client.IContracts.Enumerations.Result GetTypeCount(InfoType theFaultType, bool theVisibleOnly, bool theNotAcceptedOnly, ref long theCount)
    {
      var res = Result.Err_NotSpecified;
      var param = string.Empty;

      // theCount is cleared before the lock so that a caller sees 0 on any path that does not
      // reach the data model.
      theCount = 0;

      lock (myLockObj)
      {
        startTimeMeasurement();

        // When the database is not open the data model is not queried, so res stays Err_NotSpecified and
        // theCount stays 0.
        if (myCurrentSettings.IsDatabaseOpen)
        {
          try
          {
            res = myDataModel.GetTypeCount(theFaultType, theVisibleOnly, theNotAcceptedOnly, ref theCount);
          }
          catch (Exception e)
          {
            res = Result.Err_Exception;
            param = e.ToString();
          }
        }

        // The log entry is written even when the query was skipped or failed; param carries the
        // exception text only on failure.
        myCurrentSettings.SetLastError(res, MethodBase.GetCurrentMethod().Name, param);

        endTimeMeasurement();
      }

      return res;
    }

    /// <summary>
    /// Function to hide faults manually or automatically. It is not necessary, that a separate show function
    /// exists for the BY manual show so that autorecognise can hide them again. Only via filter settings should
    /// the user be able to show these items again.
    /// </summary>
    /// <param name="theClientID">ID of the machine. (-99999, to hide all IDs).</param>
    /// <param name="theUnitID">ID of the unit.</param>
    /// <param name="theFaultType">Specifies the type of the fault (info, error,...).</param>
    /// <param name="theFaultTime">Time of the message entry.</param>
    /// <param name="theFaultCode">Error Number (fault code) of a message.</param>
    /// <returns>Ok, otherwise general error object.</returns>
    public GALDELIO.Core.Client.IContracts.Enumerations.Result Hide(long theClientID, long theUnitID, InfoType theFaultType, string theFaultTime, Result theFaultCode)
    {
      var res = Result.Err_NotSpecified;
      var param = string.Empty;

      // A null time is turned into an empty string so the sentinel comparison below can match it
      // and the data model never receives null.
      if (string.IsNullOrEmpty(theFaultTime))
      {
        theFaultTime = string.Empty;
      }

      lock (myLockObj)
      {
        startTimeMeasurement();

        if (myCurrentSettings.IsDatabaseOpen)
        {
          try
          {
            // -99999 in all five arguments, together with an empty time, is the sentinel that
            // HideAll passes; any other combination hides only the matching entries, so a real
            // caller must never use this exact set of values.
            if ((-99999 == theClientID)
              && (-99999 == theUnitID)
              && (string.Empty == theFaultTime)
              && (-99999 == (int)theFaultCode)
              && (-99999 == (int)theFaultType))
            {
              // Handling for manually hide all entries, maybe necessary within a testscript or for debugging.
              res = myDataModel.HideAll();
            }
            else
            {
              // Hide set of faults.
              res = myDataModel.Hide(theClientID, theUnitID, theFaultType, theFaultTime, theFaultCode);
            }
          }
          catch (Exception e)
          {
            // Besides being passed to SetLastError, the exception is written to the debug output,
            // which Hide alone does.
            System.Diagnostics.Debug.WriteLine(e.Source);
            System.Diagnostics.Debug.WriteLine(e.ToString());
            res = Result.Err_Exception;
            param = e.ToString();
          }
        }

        myCurrentSettings.SetLastError(res, MethodBase.GetCurrentMethod().Name, param);

        endTimeMeasurement();
      }

      // The view is refreshed after the lock is released, so the refresh does not run while other
      // callers are blocked on myLockObj.
      updateAndScrollView();

      return res;
    }

    /// <summary>
    /// Hides all fault entries.
    /// </summary>
    /// <returns>Ok, otherwise general error object.</returns>
    public GALDELIO.Core.Client.IContracts.Enumerations.Result HideAll()
    {
      // These values must stay in step with the sentinel check in Hide, otherwise this call would
      // hide nothing instead of every entry.
      return this.Hide(-99999, -99999, (InfoType)(-99999), string.Empty, (Result)(-99999));
    }

    /// <summary>
    /// Hide Fault entry by its timestamp and error code.
    /// </summary>
    /// <param name="theFaultTime">Time of the message entry.</param>
    /// <param name="theFaultCode">Error Number (fault code) of a message.</param>
    /// <returns>Ok, otherwise general error object.</returns>
    public GALDELIO.Core.Client.IContracts.Enumerations.Result HideByFaultCode(string theFaultTime, GALDELIO.Core.Client.IContracts.Enumerations.Result theFaultCode)
    {
      var res = Result.Err_NotSpecified;
      var param = string.Empty;

      if (string.IsNullOrEmpty(theFaultTime))
      {
        theFaultTime = string.Empty;
      }

      lock (myLockObj)
      {
        startTimeMeasurement();

        if (myCurrentSettings.IsDatabaseOpen)
        {
          try
          {
            res = myDataModel.HideByFaultCode(theFaultTime, theFaultCode);
          }
          catch (Exception e)
          {
            res = Result.Err_Exception;
            param = e.ToString();
          }
        }

        myCurrentSettings.SetLastError(res, MethodBase.GetCurrentMethod().Name, param);

        endTimeMeasurement();
      }

      updateAndScrollView();

      return res;
    }

    /// <summary>
    /// Hide the first selected row in this datagrid.
    /// </summary>
    public GALDELIO.Core.Client.IContracts.Enumerations.Result HideSelected()
    {
      // Err_Undefined remains the result when no row is selected; once a row is present the result
      // becomes Err_InvalidIndex until the hide succeeds.
      var res = Result.Err_Undefined;
      var param = string.Empty;

      lock (myLockObj)
      {
        startTimeMeasurement();

        // Unlike the other methods, HideSelected does not check IsDatabaseOpen before calling the data
        // model.
        try
        {
          if (this.SelectedRows.Count > 0)
          {
            res = Result.Err_InvalidIndex;

            // Only the first selected row is hidden, even when several rows are selected.
            var row = this.SelectedRows[0];

            // An index of -1 means the row is not part of the grid's rows collection, so its cells
            // are not read.
            if (-1 != row.Index)
            {
              // Any empty cell makes Value null, and a cell text that does not parse as a number
              // or enum name throws; the catch below turns either case into Err_Exception.
              var faultTime = row.Cells[FaultEntry.FaultTimeName].Value.ToString();
              long clientID = System.Convert.ToInt64(row.Cells[FaultEntry.ClientIDName].Value.ToString());
              long unitID = System.Convert.ToInt64(row.Cells[FaultEntry.UnitIDName].Value.ToString());
              // Enum.Parse accepts both the member name and its numeric text, so the cell may show
              // either form.
              var faultType = (InfoType)Enum.Parse(typeof(InfoType), row.Cells[FaultEntry.FaultTypeName].Value.ToString());
              var faultCode = (Result)Enum.Parse(typeof(Result), row.Cells[FaultEntry.FaultCodeName].Value.ToString());

              res = myDataModel.Hide(clientID, unitID, faultType, faultTime, faultCode);
            }
          }
        }
        catch (Exception e)
        {
          res = Result.Err_Exception;
          param = e.ToString();
        }

        myCurrentSettings.SetLastError(res, MethodBase.GetCurrentMethod().Name, param);

        endTimeMeasurement();
      }

      updateAndScrollView();

      return res;
    }

    /// <summary>
    /// Returns if the given object exists in datamodel.
    /// </summary>
    /// <param name="theClientID">ID of the machine.</param>
    /// <param name="theUnitID">ID of the unit.</param>
    /// <param name="theFaultType">Type of the fault.</param>
    /// <param name="theFaultCode">Kind of the fault.</param>
    /// <param name="theVisibleOnly">If <c>true</c> only visible entries will be available,
    /// ignore if one obj is hiddden.</param>
    /// <param name="theNotAcceptedOnly">if <c>true</c> only not accepted entries will be available,
    /// ignore if one obj is accepted.</param>
    /// <param name="theState">Reads the state.</param>
    /// <returns>Ok, otherwise obj not exists.</returns>
    public GALDELIO.Core.Client.IContracts.Enumerations.Result IsExisting(long theClientID, long theUnitID, InfoType theFaultType, Result theFaultCode, bool theVisibleOnly, bool theNotAcceptedOnly, ref long theState)
    {
      var res = Result.Err_NotSpecified;
      var param = string.Empty;

      // theState is cleared first, so it reads 0 whenever the data model is skipped or throws.
      theState = 0;

      lock (myLockObj)
      {
        startTimeMeasurement();

        if (myCurrentSettings.IsDatabaseOpen)
        {
          try
          {
            res = myDataModel.IsExisting(theClientID, theUnitID, theFaultType, theFaultCode, theVisibleOnly, theNotAcceptedOnly, ref theState);
          }
          catch (Exception e)
          {
            res = Result.Err_Exception;
            param = e.ToString();
          }
        }

        myCurrentSettings.SetLastError(res, MethodBase.GetCurrentMethod().Name, param);

        endTimeMeasurement();
      }

      return res;
    }

    /// <summary>
    /// Runs without its own lock or timing; the caller must already hold myLockObj and wrap the
    /// call in a time measurement, as Remove does.
    /// </summary>
    private GALDELIO.Core.Client.IContracts.Enumerations.Result remove(long theClientID, long theUnitID, InfoType theFaultType, string theFaultTime, Result theFaultCode)
    {
      var res = Result.Err_NotSpecified;
      var param = string.Empty;

      if (string.IsNullOrEmpty(theFaultTime))
      {
        theFaultTime = string.Empty;
      }

      if (myCurrentSettings.IsDatabaseOpen)
      {
        try
        {
          // Same sentinel as in Hide: all IDs, the code and the type at -99999 with an empty time
          // selects RemoveAll on the data model.
          if ((-99999 == theClientID)
            && (-99999 == theUnitID)
            && (string.Empty == theFaultTime)
            && (-99999 == (int)theFaultCode)
            && (-99999 == (int)theFaultType))
          {
            // Handling for manually remove all entries, maybe necessary within a testscript or for debugging.
            res = myDataModel.RemoveAll();
          }
          else
          {
            // Remove set of faults.
            res = myDataModel.Remove(theClientID, theUnitID, theFaultType, theFaultTime, theFaultCode);
          }
        }
        catch (Exception e)
        {
          res = Result.Err_Exception;
          param = e.ToString();
        }
      }

      myCurrentSettings.SetLastError(res, MethodBase.GetCurrentMethod().Name, param);

      return res;
    }

    /// <summary>
    /// Function to manually remove an event.
    /// </summary>
    /// <param name="theClientID">ID of the machine.</param>
    /// <param name="theUnitID">ID of the unit.</param>
    /// <param name="theFaultType">Type of the fault.</param>
    /// <param name="theFaultTime">Time of the message entry.</param>
    /// <param name="theFaultCode">Error Number (fault code) of a message.</param>
    /// <returns>Ok, otherwise general error object.</returns>
    public GALDELIO.Core.Client.IContracts.Enumerations.Result Remove(long theClientID, long theUnitID, InfoType theFaultType, string theFaultTime, Result theFaultCode)
    {
      var res = Result.Err_NotSpecified;

      lock (myLockObj)
      {
        startTimeMeasurement();

        // The lock is held across remove so that the data model and the log see one consistent
        // removal.
        res = remove(theClientID, theUnitID, theFaultType, theFaultTime, theFaultCode);

        endTimeMeasurement();
      }

      updateAndScrollView();

      return res;
    }

    /// <summary>
    /// This function will remove all fault entries from viewer.
    /// </summary>
    public GALDELIO.Core.Client.IContracts.Enumerations.Result RemoveAll()
    {
      // These values must stay in step with the sentinel check in remove; changing one side turns
      // RemoveAll into a targeted remove that matches nothing.
      return this.Remove(-99999, -99999, (InfoType)(-99999), string.Empty, (Result)(-99999));
    }
  }
}
