/*
 * Partial class for a DataGridView-based fault view. It handles the commands that accept faults,
 * add faults, clear the archive, set the user level and open dialogs. Each public command takes
 * myLockObj and brackets its work between startTimeMeasurement and endTimeMeasurement. It forwards
 * to myDataModel only while myCurrentSettings.IsDatabaseOpen, turns exceptions into
 * Result.INTERNALERROR, and reports the outcome through myCurrentSettings.SetLastError. Accept,
 * AcceptByFaultCode, AcceptSelected and Add then call updateAndScrollView after the lock is
 * released. The sentinel -99999, used in every argument, selects accept-all through the shared
 * private accept helper.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

using GALDELIO.Core.UI.Common.CoreResources;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations.State;


using GALDELIO.Core.Utility;

namespace GALDELIO.Core.FaultMonitor
{
    /// <summary>
    /// This is the main view, where all fault information is being displayed to the user.
    /// </summary>
    /// <remarks>
    /// Please never add own <see cref="DataGridViewMnemonicColumn"/>-columns to this class.
    /// This might produce unexpected trouble, e.g. in <see cref="FaultMonitorModel"/>.GetDataTableRow or 
    /// <see cref="FaultMonitorView"/>.AcceptSelected. If you really want to add a column, edit
    /// <see cref="setColumnHeaders"/>, too.
    /// </remarks>
    public partial class FaultMonitorView : DataGridView, ILocalizable
    {
        /// <summary>
        /// Sets each column's header text to that column's own name, looked up by the same name, so
        /// every column listed here must already exist in Columns.
        /// </summary>
        private void setColumnHeaders()
        {
            Columns[FaultEntry.ClientIDName].HeaderText = FaultEntry.ClientIDName;
            Columns[FaultEntry.ClientDescriptionName].HeaderText = FaultEntry.ClientDescriptionName;
            Columns[FaultEntry.UnitIDName].HeaderText = FaultEntry.UnitIDName;
            Columns[FaultEntry.UnitDescriptionName].HeaderText = FaultEntry.UnitDescriptionName;
            Columns[FaultEntry.FaultIDName].HeaderText = FaultEntry.FaultIDName;
            Columns[FaultEntry.FaultTypeName].HeaderText = FaultEntry.FaultTypeName;
            Columns[FaultEntry.FaultTimeName].HeaderText = FaultEntry.FaultTimeName;
            Columns[FaultEntry.FaultCodeName].HeaderText = FaultEntry.FaultCodeName;
            Columns[FaultEntry.FaultDescriptionName].HeaderText = FaultEntry.FaultDescriptionName;
            Columns[FaultEntry.IsAcceptedName].HeaderText = FaultEntry.IsAcceptedName;
            Columns[FaultEntry.AcceptTimeName].HeaderText = FaultEntry.AcceptTimeName;
        }

        /// <summary>
        /// Stores the new level in the shared settings under the lock and always returns SUCCESS.
        /// Column visibility is recomputed from those settings after the timing ends but before the
        /// lock is released.
        /// </summary>
        public Result SetUserLevel(UserLevel theUserLevel)
        {
            Result rc = Result.SUCCESS;

            lock (myLockObj)
            {
                startTimeMeasurement();

                myCurrentSettings.UserLevel = theUserLevel;

                endTimeMeasurement();

                setColumnVisibilityFromSettings();
            }

            return rc;
        }

        /// <summary>
        /// Only DialogState.SHOW is handled, so any other state leaves the result at
        /// FUNCTIONNOTIMPLEMENTED. Within SHOW, any dialog ID, including one not listed in the
        /// switch, yields SUCCESS unless an exception is thrown.
        /// </summary>
        public Result ShowDialog(DialogID theDialogID, DialogState theDialogState)
        {
            Result rc = Result.FUNCTIONNOTIMPLEMENTED;

            FaultMonitorSettings theData = null;
            Form theDialog = null;

            lock (myLockObj)
            {
                startTimeMeasurement();

                try
                {
                    switch (theDialogState)
                    {
                        case DialogState.SHOW:
                            {
                                switch (theDialogID)
                                {
                                    case DialogID.FAULT_MONITOR_SETTINGS:
                                        // For the settings dialog, the current settings object
                                        // itself, not a copy, is written to the ini file.
                                        theData = myCurrentSettings;

                                        theData.SaveToIniFile();

                                        break;

                                    case DialogID.FAULT_MONITOR:
                                        theDialog = new Form();

                                        // The modal call blocks while myLockObj is held, so other
                                        // commands on this view wait until the form closes.
                                        theDialog.ShowDialog();

                                        break;
                                }

                                rc = Result.SUCCESS;
                            }
                            break;
                    }
                }

                catch (System.Exception e)
                {
                    rc = Result.INTERNALERROR;

                    e.ToString();
                }

                // The outcome is recorded even when the state was not handled, so
                // FUNCTIONNOTIMPLEMENTED also reaches SetLastError.
                myCurrentSettings.SetLastError(rc, MethodBase.GetCurrentMethod().Name);

                endTimeMeasurement();
            }

            return rc;
        }

        /// <summary>
        /// Shared by Accept and AcceptSelected, which both call it while holding myLockObj; it
        /// takes no lock itself. An empty or null fault time is first turned into ACCEPT_ALL so
        /// that the sentinel check below can match. For example, Accept(5, 7, t, null, c) makes the
        /// time ACCEPT_ALL, fails the sentinel test, and then passes an empty time to
        /// myDataModel.Accept.
        /// </summary>
        private Result accept(long theClientID, long theUnitID, InfoType theFaultType, string theFaultTime, Result theFaultCode)
        {
            string theErrorMsg = string.Empty;
            string theCommand = MethodBase.GetCurrentMethod().Name;

            Result rc = Result.SUCCESS;

            if (string.IsNullOrEmpty(theFaultTime))
                theFaultTime = FaultMonitorModel.ACCEPT_ALL;

            if (myCurrentSettings.IsDatabaseOpen)
            {
                try
                {
                    // Accept-all is chosen only when all five arguments carry their sentinel:
                    // -99999 in each number and enum, and ACCEPT_ALL as the time. Any single real
                    // value sends the call to the per-fault Accept instead.
                    if ((-99999 == theClientID) && (-99999 == theUnitID) && (-99999 == (int)theFaultType) &&
                        (FaultMonitorModel.ACCEPT_ALL == theFaultTime) && (-99999 == (int)theFaultCode))
                    {
                        // The recorded command name is changed so that SetLastError logs this as
                        // AcceptAll instead of accept.
                        theCommand = "AcceptAll";

                        rc = myDataModel.AcceptAll();
                    }
                    else
                    {
                        // The model's per-fault Accept is given an empty string, not the
                        // ACCEPT_ALL marker, when no specific time was supplied.
                        if (0 == string.Compare(theFaultTime, FaultMonitorModel.ACCEPT_ALL))
                            theFaultTime = string.Empty;

                        rc = myDataModel.Accept(theClientID, theUnitID, theFaultType, theFaultTime, theFaultCode);
                    }
                }

                catch (System.Exception e)
                {
                    rc = Result.INTERNALERROR;

                    theErrorMsg = e.ToString();
                }
            }
            else
            {
                // With the database closed, the model is not called at all, and this code is still
                // recorded through SetLastError below.
                rc = Result.FAULT_MONITOR_NOT_AVAILABLE;
            }

            myCurrentSettings.SetLastError(rc, theCommand, theErrorMsg);

            return rc;
        }

        /// <summary>
        /// Public wrapper that adds locking and timing around accept. The view refresh happens
        /// after the lock is released, so it runs even when the accept failed.
        /// </summary>
        public Result Accept(long theClientID, long theUnitID, InfoType theFaultType, string theFaultTime, Result theFaultCode)
        {
            Result rc = Result.SUCCESS;

            lock (myLockObj)
            {
                startTimeMeasurement();

                rc = accept(theClientID, theUnitID, theFaultType, theFaultTime, theFaultCode);

                endTimeMeasurement();
            }

            updateAndScrollView(); // refresh and scroll

            return rc;
        }

        public Result AcceptAll()
        {
            // Casting -99999 into InfoType and Result yields the sentinel values that accept
            // recognises as the accept-all request.
            return Accept(-99999, -99999, (InfoType)(-99999), FaultMonitorModel.ACCEPT_ALL, (Result)(-99999));
        }

        public Result AcceptByFaultCode(string theFaultTime, Result theFaultCode)
        {
            // The starting value is the result returned when the database is closed, because the
            // branch that would overwrite it is then skipped.
            Result rc = Result.FAULT_MONITOR_NOT_AVAILABLE;

            string theErrorMsg = string.Empty;

            // The ACCEPT_ALL marker is mapped to an empty time before the model is called, in the
            // same way as in accept.
            if (0 == string.Compare(theFaultTime, FaultMonitorModel.ACCEPT_ALL))
                theFaultTime = string.Empty;

            lock (myLockObj)
            {
                startTimeMeasurement();

                if (myCurrentSettings.IsDatabaseOpen)
                {
                    try
                    {
                        rc = myDataModel.AcceptByFaultCode(theFaultCode, theFaultTime);
                    }

                    catch (System.Exception e)
                    {
                        rc = Result.INTERNALERROR;

                        theErrorMsg = e.ToString();
                    }
                }

                myCurrentSettings.SetLastError(rc, MethodBase.GetCurrentMethod().Name, theErrorMsg);

                endTimeMeasurement();
            }

            updateAndScrollView(); // refresh and scroll

            return rc;
        }

        public Result AcceptSelected()
        {
            // TOOFEWPARAM stays as the result when no usable row is selected.
            Result rc = Result.TOOFEWPARAM;

            string theErrorMsg = string.Empty;

            long theClientID;
            long theUnitID;

            InfoType theFaultType;

            Result theFaultCode;

            lock (myLockObj)
            {
                startTimeMeasurement();

                // evaluate selected entry
                if ((SelectedRows.Count > 0) && (null != SelectedRows[0]) && (-1 != SelectedRows[0].Index))
                {
                    try
                    {
                        // The row's cells are read by column name, so these names must match the
                        // columns the grid holds. A null cell value, a non-numeric ID or an
                        // unknown enum name throws here and becomes INTERNALERROR.
                        string theFaultTime = SelectedRows[0].Cells[FaultEntry.FaultTimeName].Value.ToString();

                        theClientID = Convert.ToInt64(SelectedRows[0].Cells[FaultEntry.ClientIDName].Value.ToString());
                        theUnitID = Convert.ToInt64(SelectedRows[0].Cells[FaultEntry.UnitIDName].Value.ToString());
                        // Enum.Parse expects the cell text to be an enum member name such as the
                        // one Enum.ToString produces, or a number in text form.
                        theFaultCode = (Result)Enum.Parse(typeof(Result), SelectedRows[0].Cells[FaultEntry.FaultCodeName].Value.ToString());
                        theFaultType = (InfoType)Enum.Parse(typeof(InfoType), SelectedRows[0].Cells[FaultEntry.FaultTypeName].Value.ToString());

                        // A row is accepted by its own identifying values, so the database-open
                        // check and the sentinel handling inside accept apply to it as well.
                        rc = accept(theClientID, theUnitID, theFaultType, theFaultTime, theFaultCode);
                    }

                    catch (System.Exception e)
                    {
                        rc = Result.INTERNALERROR;

                        theErrorMsg = e.ToString();
                    }
                }

                // SetLastError runs here as well as inside accept, so a selected accept records
                // two entries: one for accept and one for AcceptSelected.
                myCurrentSettings.SetLastError(rc, MethodBase.GetCurrentMethod().Name, theErrorMsg);

                endTimeMeasurement();
            }

            updateAndScrollView();  // refresh and scroll

            return rc;
        }

        public Result Add(long theClientID, string theClientDescription, long theUnitID, string theUnitDescription,
                          long theFaultID, InfoType theFaultType, string theFaultTime, Result theFaultCode, string theFaultDescription,
                          bool theIsAccepted, string theAcceptTime, bool theIsVisible)
        {
            // The starting value is kept if the database is closed, so a fault added then is
            // reported as FAULT_MONITOR_NOT_AVAILABLE and never reaches the model.
            Result rc = Result.FAULT_MONITOR_NOT_AVAILABLE;

            string theErrorMsg = string.Empty;

            lock (myLockObj)
            {
                startTimeMeasurement();

                if (myCurrentSettings.IsDatabaseOpen)
                {
                    // A fault of type DONE is always stored as not accepted, whatever the caller
                    // passed in theIsAccepted.
                    if (InfoType.DONE == theFaultType)
                    {
                        theIsAccepted = false;
                    }

                    try
                    {
                        // The acceptance time and the visibility flag are passed through
                        // unchanged, even when theIsAccepted was just forced to false.
                        rc = myDataModel.AddFault(theClientID, theClientDescription, theUnitID, theUnitDescription,
                                             theFaultID, theFaultType, theFaultTime, theFaultCode, theFaultDescription, theIsAccepted, theAcceptTime, theIsVisible);
                    }

                    catch (System.Exception e)
                    {
                        rc = Result.INTERNALERROR;

                        theErrorMsg = e.ToString();
                    }
                }

                myCurrentSettings.SetLastError(rc, MethodBase.GetCurrentMethod().Name, theErrorMsg);

                endTimeMeasurement();
            }

            // The view is refreshed after the lock is released, including after a failed or
            // skipped add.
            updateAndScrollView();

            return rc;
        }

        public Result ClearArchive()
        {
            Result rc = Result.SUCCESS;

            string theErrorMsg = string.Empty;

            lock (myLockObj)
            {
                startTimeMeasurement();

                try
                {
                    // A false return from clear becomes FAILED; exceptions become INTERNALERROR.
                    // Unlike the other commands this does not check IsDatabaseOpen and does not refresh
                    // the view.
                    if (!myDataModel.ClearArchive()) rc = Result.FAILED;
                }

                catch (System.Exception e)
                {
                    rc = Result.INTERNALERROR;

                    theErrorMsg = e.ToString();
                }

                myCurrentSettings.SetLastError(rc, MethodBase.GetCurrentMethod().Name, theErrorMsg);

                endTimeMeasurement();
            }

            return rc;
        }
    }
}
