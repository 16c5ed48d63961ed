/*
 * Service operations for a grid-based fault list: removing entries, resetting all faults, moving
 * the selection and broadcasting every listed fault as an info event. Each public operation takes
 * myLockObj and wraps its work between startTimeMeasurement and endTimeMeasurement. Each then
 * records its outcome through myCurrentSettings.SetLastError under its own method name, with
 * exception text when one was caught. Removal and reset call updateAndScrollView after the lock is
 * released. The selection operations move onto the UI thread through Invoke when called from
 * another thread, and share makeRowSelectedAndVisible for the bounds check.
 */
using System;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Text;
using GALDELIO.Core.Client;
using System.Collections.Generic;

namespace GALDELIO.Core.FaultMonitor
{
    public partial class FaultMonitorView : DataGridView, ILocalizable
    {
        #region Event handling related methods

        /// <summary>
        /// Write-only flag read by sendAllFaultInfo after each event it raises; setting it stops
        /// the loop after the current event, and the loop clears it again so the next broadcast
        /// starts unaborted.
        /// </summary>
        public bool AbortSendingAllFaults
        {
            set { myAbortSendingAllFaults = value; }
        }

        #endregion

        #region Service operations
        
        /// <summary>
        /// theFaultTime must not be null, because its Length is read outside the lock and outside
        /// any try. An empty value is passed on as "*".
        /// </summary>
        public Result RemoveByFaultCode(string theFaultTime, Result theFaultCode)
        {
            // Stays InvalidCommand when no database is open, so a closed database is reported
            // without touching the data model.
            var result = Result.InvalidCommand;

            string error = string.Empty;

            if (theFaultTime.Length == 0)
                theFaultTime = "*";

            lock (myLockObj)
            {
                startTimeMeasurement();

                if (myCurrentSettings.IsDatabaseOpen)
                {
                    try
                    {
                        result = myDataModel.RemoveByFaultCode(theFaultTime, theFaultCode);
                    }
                    catch (Exception ex)
                    {
                        result = Result.SystemException;
                        error = ex.ToString();
                    }
                }

                myCurrentSettings.SetLastError(result, System.Reflection.MethodBase.GetCurrentMethod().Name, error);
                endTimeMeasurement();
            }

            // Runs outside the lock and whatever the result, so the grid is refreshed even after a
            // failed removal.
            updateAndScrollView();

            return result;
        }

        public Result RemoveSelected()
        {
            var result = Result.NoSelection;
            string error = string.Empty;

            lock (myLockObj)
            {
                startTimeMeasurement();
                try
                {
                    // Only the first entry of SelectedRows is removed; with no valid selection the
                    // result stays NoSelection.
                    if (SelectedRows.Count > 0 && SelectedRows[0].Index != -1)
                    {
                        // row is selected
                        string faultTime = SelectedRows[0].Cells[FaultEntry.FaultTimeName].Value.ToString();
                        // A non-numeric ID cell makes Convert.ToInt64 throw, which the catch below
                        // reports as SystemException.
                        long unitID = Convert.ToInt64(SelectedRows[0].Cells[FaultEntry.UnitIDName].Value.ToString());
                        long clientID = Convert.ToInt64(SelectedRows[0].Cells[FaultEntry.ClientIDName].Value.ToString());

                        // Enum.Parse accepts the member name or a numeric string found in the
                        // cell; any other text throws and is reported as SystemException.
                        InfoType faultType = (InfoType) Enum.Parse(typeof (InfoType), SelectedRows[0].Cells[FaultEntry.FaultTypeName].Value.ToString());

                        Result faultCode = (Result) Enum.Parse(typeof (Result), SelectedRows[0].Cells[FaultEntry.FaultCodeName].Value.ToString());

                        result = remove(clientID, unitID, faultType, faultTime, faultCode);
                    }
                }
                catch (Exception ex)
                {
                    result = Result.SystemException;
                    error = ex.ToString();
                }

                myCurrentSettings.SetLastError(result, System.Reflection.MethodBase.GetCurrentMethod().Name, error);

                endTimeMeasurement();
            }

            updateAndScrollView();

            return result;
        }

        public Result ResetAll()
        {
            Result result = Result.Unknown;
            string error = string.Empty;

            lock (myLockObj)
            {
                startTimeMeasurement();
                // Declining the dialog returns Ok, so the caller sees no error for a cancelled
                // reset. The modal dialog is shown while myLockObj is held, so other locked
                // operations wait until it is answered.
                if (!myCurrentSettings.IsDatabaseOpen)
                {
                    // Action not allowed
                    result = Result.InvalidCommand;
                }
                else if (MessageBox.Show("All unsignalled faults will be cleared. Proceed?", "Reset All warning", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    // Action really wanted?
                    result = Result.Ok;
                }
                else
                {
                    try
                    {
                        result = myDataModel.ResetAll();
                    }
                    catch (Exception ex)
                    {
                        result = Result.SystemException;
                        error = ex.ToString();
                    }
                }

                myCurrentSettings.SetLastError(result, System.Reflection.MethodBase.GetCurrentMethod().Name, error);

                endTimeMeasurement();
            }

            updateAndScrollView();

            return result;
        }

        public Result SelectFirst()
        {
            if (InvokeRequired)
                return (Result) Invoke(new ReturnResultDelegate(SelectFirst));

            Result result = Result.InvalidArg;

            lock (myLockObj)
            {
                startTimeMeasurement();
                // On an empty grid index 0 is not below RowCount, so the helper returns
                // InvalidArg.
                result = makeRowSelectedAndVisible(0);

                myCurrentSettings.SetLastError(result, System.Reflection.MethodBase.GetCurrentMethod().Name);

                endTimeMeasurement();
            }

            return result;
        }

        public Result SelectLast()
        {
            if (InvokeRequired)
                return (Result) Invoke(new ReturnResultDelegate(SelectLast));

            Result result = Result.InvalidArg;

            lock (myLockObj)
            {
                startTimeMeasurement();
                // On an empty grid this passes -1, which the helper rejects with InvalidArg.
                result = makeRowSelectedAndVisible(RowCount - 1);
                myCurrentSettings.SetLastError(result, System.Reflection.MethodBase.GetCurrentMethod().Name);

                endTimeMeasurement();
            }

            return result;
        }

        public Result SelectNext()
        {
            if (InvokeRequired)
                return (Result) Invoke(new ReturnResultDelegate(SelectNext));

            Result result = Result.InvalidArg;
            lock (myLockObj)
            {
                startTimeMeasurement();
                // With no selection, or with the last row selected, the result stays InvalidArg.
                // For example, RowCount 5 with row 4 selected leaves the selection unchanged.
                if (RowCount > 0 && SelectedRows.Count > 0 && SelectedRows[0].Index != RowCount - 1)
                    result = makeRowSelectedAndVisible(SelectedRows[0].Index + 1);

                myCurrentSettings.SetLastError(result, System.Reflection.MethodBase.GetCurrentMethod().Name);
                endTimeMeasurement();
            }

            return result;
        }

        public Result SelectPrevious()
        {
            if (InvokeRequired)
                return (Result)Invoke(new ReturnResultDelegate(SelectPrevious));

            Result result = Result.InvalidArg;
            lock (myLockObj)
            {
                startTimeMeasurement();
                // Mirrors SelectNext: with the first row selected, or nothing selected, the result
                // stays InvalidArg.
                if (RowCount > 0 && SelectedRows.Count > 0 && SelectedRows[0].Index != 0)
                    result = makeRowSelectedAndVisible(SelectedRows[0].Index - 1);

                myCurrentSettings.SetLastError(result, System.Reflection.MethodBase.GetCurrentMethod().Name);
                endTimeMeasurement();
            }

            return result;
        }

        /// <summary>
        /// Rejects any index outside 0 to RowCount - 1 with InvalidArg. Otherwise it selects the
        /// row and makes it the first displayed row, so the target scrolls to the top of the view.
        /// </summary>
        Result makeRowSelectedAndVisible(int theRowIndex)
        {
            Result result;
            if (theRowIndex >= RowCount)
                result = Result.InvalidArg;
            else if (theRowIndex < 0)
                result = Result.InvalidArg;
            else
            {
                DataGridViewRow row = Rows[theRowIndex];

                row.Selected = true;
                FirstDisplayedScrollingRowIndex = theRowIndex;
                result = Result.Ok;
            }

            return result;
        }

        public Result SendInfoForAllFaults()
        {
            Result result;
            string errorMessage;

            // The result is chosen from RowCount before the lock is taken. An empty grid still
            // runs sendAllFaultInfo, whose loop then raises nothing, and the call reports
            // NoInfoAvailable.
            if (RowCount <= 0)
            {
                result = Result.NoInfoAvailable;
            }
            else
            {
                result = Result.Ok;
            }
            errorMessage = string.Empty;

            lock (myLockObj)
            {
                startTimeMeasurement();
                try
                {
                    sendAllFaultInfo();
                }
                catch (Exception ex)
                {
                    // An exception from the send replaces whichever result was chosen above.
                    result = Result.SystemException;
                    errorMessage = ex.ToString();
                }

                myCurrentSettings.SetLastError(result, System.Reflection.MethodBase.GetCurrentMethod().Name, errorMessage);

                endTimeMeasurement();
            }

            return result;
        }

        void sendAllFaultInfo()
        {
            string date = string.Empty;
            // The date starts as the current formatted time but is passed by ref to
            // getFaultInfoByIndex, so every event carries the date left after the last row was
            // read.
            new TimeDate().GetFormatted(5, out date);
            const InfoType myfaultInfoType = InfoType.Error;
            int faultCode = 0;
            Dictionary<string, int> faultDictionary = new Dictionary<string, int>();

            for (int i = 0; i < RowCount; i++)
            {
                string faultString = getFaultInfoByIndex(i, ref faultCode, ref date);
                // Dictionary.Add throws ArgumentException when two rows yield the same message
                // text. That happens before any event is raised, and SendInfoForAllFaults reports
                // it as SystemException.
                faultDictionary.Add(faultString, faultCode);
            }

            foreach (var message in faultDictionary.Keys)
            {
                // Every event is raised as InfoType.Error with the module ID and the code stored
                // for that message.
                OnInfoEventHandler(this, new InfoEventArgs(myCurrentSettings.ModuleID, date, myfaultInfoType, faultDictionary[message],
                    message));

                // Checked only after the event is raised, so a flag set before sending starts
                // still lets the first event through.
                if (myAbortSendingAllFaults)
                {
                    myAbortSendingAllFaults = false;
                    break;
                }
            }
        }

        #endregion
    }
}
