/*
 * Implements the client calls of a fault monitor grid: start-up, shutdown, status, language, user
 * level, version, and loading or saving settings. Each public method holds myLockObj while it
 * reads or writes the shared myCurrentSettings object, and all but GetClientStatus wrap that work
 * in startTimeMeasurement and endTimeMeasurement. Initialize loads the ini file, registers
 * myCurrentSettings as event sink on myDataModel, applies the language and sets
 * IsControlInitialized, which ExitClient later checks before unregistering. Work that touches the
 * grid, such as column visibility and headers, is queued onto the UI thread when the caller is on
 * another thread.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using System.Runtime.CompilerServices;

using GALDELIO.Core.Utility;

using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations;

namespace GALDELIO.Core.FaultMonitor
{
    /// <summary>Class for the client's main window.</summary>
    public partial class FaultMonitorView : DataGridView, ILocalizable
    {
        #region public ILocalizable implementation

        /// <summary>Exits the client.</summary>		
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result ExitClient()
        {
            // The result is always Okay. The sink is unregistered only when a data model exists
            // and Initialize recorded a successful registration; otherwise nothing is undone.
            lock (myLockObj)
            {
                // Timing brackets only the code inside the lock, so time spent waiting for
                // myLockObj is not counted.
                startTimeMeasurement();

                if (myDataModel != null)
                {
                    if (myCurrentSettings.IsControlInitialized)
                    {
                        myDataModel.UnregisterEventSink();
                    }
                }

                endTimeMeasurement();
            }

            return Result.Okay;
        }

        /// <summary>Retrieve the current client status as integer variable and its string description.</summary>		
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetClientStatus(out int theStatus, out string theStatusText)
        {
            lock (myLockObj)
            {
                // The numeric status is cast from the settings enum. The text is built from the
                // client name, a description looked up for that number, and the current fault ID.
                theStatus = (int)myCurrentSettings.ClientStatus;
                string clientName = myCurrentSettings.ClientName;
                double currentFaultID = myCurrentSettings.CurrentFaultID;
                string statusDescForStatus = getClientStatusDescription(theStatus);
                string textOfCurrentFault = myCurrentSettings.TextOfCurrentFault;
                // Any fault text is joined straight onto the description with no separator, and
                // only when it is non-empty.
                if (textOfCurrentFault.Length > 0)
                {
                    statusDescForStatus = string.Concat(statusDescForStatus, textOfCurrentFault);
                }

                // Example: name "X", description "D", fault text "T" and fault ID 3 give "X DT
                // (3)". This method sends no result event.
                theStatusText = string.Format("{0} {1} ({2})", clientName, statusDescForStatus, currentFaultID);
            }

            return Result.Okay;
        }

        /// <summary>Retrieve the current language setting.</summary>		
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetLanguage(ref long theLanguageID)
        {
            lock (myLockObj)
            {
                startTimeMeasurement();

                // This returns the configured LanguageID, not ActiveLanguageID, so it can differ
                // from the language actually applied when setLanguage rejected it.
                theLanguageID = myCurrentSettings.LanguageID;

                endTimeMeasurement();
            }

            return Result.Okay;
        }

        /// <summary>Retrieves the current user level.</summary>		
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetUserLevel(out UserLevel theUserLevel)
        {
            lock (myLockObj)
            {
                startTimeMeasurement();

                theUserLevel = myCurrentSettings.UserLevel;

                endTimeMeasurement();
            }

            return Result.Okay;
        }

        /// <summary>Retrieves the current version number.</summary>		
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetVersion(SubVersion theSubVersion, out string theVersion)
        {
            // The out parameter must be set on every path; any sub-version other than Minor leaves
            // it empty.
            theVersion = string.Empty;
            Result result;

            lock (myLockObj)
            {
                startTimeMeasurement();

                switch (theSubVersion)
                {
                    case SubVersion.Minor:
                        {
                            theVersion = FaultMonitorResources.STRING_MINOR_VERSION_NUM;
                            result = Result.Okay;
                            break;
                        }
                    default:
                        {
                            result = Result.ModuleVersionNumIncorrect;
                            break;
                        }
                }

                // A result event is sent for both outcomes and always carries the minor version
                // converted to hex, even when the request was rejected.
                myCurrentSettings.SendResultEvent(result, FormUtil.DecCommaSeparatedValueToHex(FaultMonitorResources.STRING_MINOR_VERSION_NUM));

                endTimeMeasurement();
            }

            return result;
        }

        /// <summary>Initializes the client.</summary>		
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result Initialize(long theModuleID, long theUserLevel, string theConfigFile)
        {
            Result result;
            string errMsg = string.Empty;

            lock (myLockObj)
            {
                startTimeMeasurement();

                try
                {
                    bool clientReady;
                    // The module ID is set before the ini file is created or loaded, so it is
                    // already in place during those calls.
                    myCurrentSettings.ModuleID = (ModuleID)theModuleID;

                    if (string.IsNullOrEmpty(theConfigFile))
                    {
                        // With no path given, a default ini file is created and its path replaces
                        // theConfigFile, which is stored at the end of this block.
                        myCurrentSettings.CreateDefaultIniFile(out theConfigFile);
                    }
                    else
                    {
                        myCurrentSettings.ConfigFile = theConfigFile;
                    }

                    clientReady = myCurrentSettings.LoadFromIniFile();

                    // These values are reapplied after LoadFromIniFile, so the caller's module ID,
                    // user level and path hold whatever loading wrote.
                    myCurrentSettings.ModuleID = (ModuleID)theModuleID;
                    // Resetting to 0 marks no language as active until setLanguage accepts one
                    // below.
                    myCurrentSettings.ActiveLanguageID = 0;
                    myCurrentSettings.UserLevel = (UserLevel)theUserLevel;
                    myCurrentSettings.ConfigFile = theConfigFile;
                    myCurrentSettings.ErrorInfo = null;

                    // Only the size changes: the family stays the same, and the size from settings
                    // is cast to float.
                    Font = new Font(Font.FontFamily, (float)myCurrentSettings.FontSize);

                    // The sink is registered only after a successful load, and clientReady then
                    // reflects whether the registration took effect.
                    if (clientReady)
                    {
                        myDataModel.RegisterEventSink(myCurrentSettings);
                        clientReady = myDataModel.IsEventSinkRegistered;
                    }

                    // The return value is ignored; setLanguage sends its own result event, so a
                    // successful Initialize reports twice.
                    setLanguage(myCurrentSettings.LanguageID);

                    // IsControlInitialized gates UnregisterEventSink in ExitClient, so it must be true
                    // only when the sink was registered.
                    myCurrentSettings.IsControlInitialized = clientReady;
                    sendClientReadyEvent(clientReady);

                    // A false clientReady maps to ClientSettingsIniError whether loading or
                    // registration failed.
                    result = clientReady ? Result.Okay : Result.ClientSettingsIniError;
                }
                catch (Exception e)
                {
                    result = Result.ClientException;
                    // The full exception text, stack trace included, travels in the result event
                    // below.
                    errMsg = e.ToString();
                }

                // This runs on every path, including after an exception.
                myCurrentSettings.SendResultEvent(result, FormUtil.DecCommaSeparatedValueToHex(FaultMonitorResources.STRING_MINOR_VERSION_NUM), errMsg);
                endTimeMeasurement();
            }
            // UpdateView is called after myLockObj is released, and it runs whether or not
            // initialization succeeded.
            UpdateView();

            return result;
        }

        /// <summary>Loads client settings from the configured settings file.</summary>		
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result LoadClientSettings(string theConfigFile)
        {
            Result result = Result.Okay;
            string errorMessage = String.Empty;

            lock (myLockObj)
            {
                startTimeMeasurement();

                // An empty path loads nothing, but unlike SaveClientSettings the result event
                // below is still sent.
                if (string.IsNullOrEmpty(theConfigFile))
                {
                    result = Result.ClientErrorValueNotFound;
                }
                else
                {
                    try
                    {
                        // The new path is kept even if loading from it fails.
                        myCurrentSettings.ConfigFile = theConfigFile;

                        // A failed load does not stop the steps below; column visibility,
                        // AcceptChanges and the language are still applied from whatever the
                        // settings now hold.
                        if (!myCurrentSettings.LoadFromIniFile())
                        {
                            result = Result.ClientSettingsIniError;
                        }

                        // Column visibility changes touch the grid, so they are marshalled to the
                        // UI thread when the caller is on another thread; BeginInvoke queues the
                        // call without waiting while myLockObj is held.
                        if (InvokeRequired == true)
                        {
                            MethodInvoker d = new MethodInvoker(setColumnVisibilityFromSettings);
                            BeginInvoke(d);
                        }
                        else
                        {
                            setColumnVisibilityFromSettings();
                        }

                        myCurrentSettings.AcceptChanges();

                        // Its return value is ignored; a rejected language ID produces a separate
                        // error event while this method can still return Okay.
                        setLanguage(myCurrentSettings.LanguageID);
                    }
                    catch (Exception e)
                    {
                        result = Result.ClientException;
                        errorMessage = e.ToString();
                    }
                }

                myCurrentSettings.SendResultEvent(result, FormUtil.DecCommaSeparatedValueToHex(FaultMonitorResources.STRING_MINOR_VERSION_NUM), errorMessage);
                endTimeMeasurement();
            }

            return result;
        }

        /// <summary>Sets the visibility of the DataGridView columns from the settings.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void setColumnVisibilityFromSettings()
        {
            // Each named column must exist in Columns, or the indexer throws; when called directly
            // from LoadClientSettings on the UI thread that exception becomes ClientException.
            Columns[FaultEntry.IsAcceptedName].Visible = myCurrentSettings.IsColumnVisible(FaultEntry.IsAcceptedName);
            // Each column's visibility is read on its own from the settings using the same name as
            // the column key.
            Columns[FaultEntry.ClientDescriptionName].Visible = myCurrentSettings.IsColumnVisible(FaultEntry.ClientDescriptionName);
            Columns[FaultEntry.FaultCodeName].Visible = myCurrentSettings.IsColumnVisible(FaultEntry.FaultCodeName);
            Columns[FaultEntry.FaultIDName].Visible = myCurrentSettings.IsColumnVisible(FaultEntry.FaultIDName);
            Columns[FaultEntry.ClientIDName].Visible = myCurrentSettings.IsColumnVisible(FaultEntry.ClientIDName);
            Columns[FaultEntry.UnitIDName].Visible = myCurrentSettings.IsColumnVisible(FaultEntry.UnitIDName);
            Columns[FaultEntry.UnitDescriptionName].Visible = myCurrentSettings.IsColumnVisible(FaultEntry.UnitDescriptionName);
            Columns[FaultEntry.FaultTimeName].Visible = myCurrentSettings.IsColumnVisible(FaultEntry.FaultTimeName);
            Columns[FaultEntry.FaultTypeName].Visible = myCurrentSettings.IsColumnVisible(FaultEntry.FaultTypeName);
            Columns[FaultEntry.FaultDescriptionName].Visible = myCurrentSettings.IsColumnVisible(FaultEntry.FaultDescriptionName);
            Columns[FaultEntry.AcceptTimeName].Visible = myCurrentSettings.IsColumnVisible(FaultEntry.AcceptTimeName);
        }

        /// <summary>Saves client settings in a specified location.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result SaveClientSettings(string theConfigFile)
        {
            // Result starts as Okay and is changed only by an empty path, a failed save or an
            // exception.
            Result result = Result.Okay;
            string errorMessage = String.Empty;

            lock (myLockObj)
            {
                startTimeMeasurement();

                if (string.IsNullOrEmpty(theConfigFile))
                {
                    result = Result.ClientErrorValueNotFound;
                }
                else
                {
                    try
                    {
                        // The path is stored before saving, so it stays set even when the save
                        // fails.
                        myCurrentSettings.ConfigFile = theConfigFile;

                        if (!myCurrentSettings.SaveToIniFile())
                        {
                            result = Result.ClientSettingsIniError;
                        }

                        // AcceptChanges runs only when SaveToIniFile returns without throwing,
                        // whether or not it reported success.
                        myCurrentSettings.AcceptChanges();
                    }
                    catch (Exception e)
                    {
                        result = Result.ClientException;
                        errorMessage = e.ToString();
                    }

                    // Because this is inside the else branch, an empty path returns
                    // ClientErrorValueNotFound without sending any result event.
                    myCurrentSettings.SendResultEvent(result, FormUtil.DecCommaSeparatedValueToHex(FaultMonitorResources.STRING_MINOR_VERSION_NUM), errorMessage);
                }

                endTimeMeasurement();
            }

            return result;
        }

        #endregion

        #region private

        /// <summary>Set the language in the "Current Settings" object.</summary>
        /// <returns>Result of setting operation</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Result setLanguage(long theLanguageID)
        {
            // No lock is taken here; both callers in this class already hold myLockObj.
            Result result;

            // Zero or a negative ID is rejected, leaving the headers and ActiveLanguageID
            // unchanged.
            if (theLanguageID <= 0)
            {
                result = Result.ClientErrorValueNotFound;
            }
            else
            {
                // Header updates touch the grid, so they are queued on the UI thread in the same
                // way as column visibility.
                if (InvokeRequired == true)
                {
                    MethodInvoker d = new MethodInvoker(setColumnHeaders);
                    BeginInvoke(d);
                }
                else
                {
                    setColumnHeaders();
                }

                // ActiveLanguageID is set once the header update has run or been queued on the UI
                // thread.
                myCurrentSettings.ActiveLanguageID = theLanguageID;

                result = Result.Okay;
            }
            // Every call sends a result event, including a rejected ID.
            myCurrentSettings.SendResultEvent(result, FormUtil.DecCommaSeparatedValueToHex(FaultMonitorResources.STRING_MINOR_VERSION_NUM));

            return result;
        }

        #endregion
    }
}
