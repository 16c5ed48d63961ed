/*
 * Exposes fault-grid operations that report faults through OnInfoEventHandler, change monitor
 * settings and read back rows and selection. Each row's cells are turned into a formatted message
 * plus a numeric code and time by getFaultInfoByIndex, which both send paths reuse. The public
 * commands take myLockObj, wrap their work in startTimeMeasurement and endTimeMeasurement so the
 * elapsed milliseconds land in myCurrentSettings.LastDuration, and record their Result through
 * SetLastError under the current method's name. Calls that may arrive off the UI thread are
 * marshalled with Invoke before they touch the grid.
 */
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Text;
using System.Collections.Generic;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GALDELIO.Core.FaultMonitor
{
    #region class FaultMonitorView

    public partial class FaultMonitorView : DataGridView, ILocalizable
    {
        #region own functions

        /// <summary>
        /// Reads seven named cells of one row and fills a composite format string with them in a
        /// fixed argument order. The fault code cell text is parsed by name or number into the
        /// Result enum and returned as an int, and the row's fault time is returned through
        /// theInfoTime. Any null cell value or unparsable code throws to the caller.
        /// </summary>
        private string getFaultInfoByIndex(int theIndex, ref int theInfoCode, ref string theInfoTime)
        {
            string aErrorType = this.Rows[theIndex].Cells[FaultEntry.FaultTypeName].Value.ToString();
            string aClientDescription = this.Rows[theIndex].Cells[FaultEntry.ClientDescriptionName].Value.ToString();
            string aUnitDescription = this.Rows[theIndex].Cells[FaultEntry.UnitDescriptionName].Value.ToString();
            string aFaultDescription = this.Rows[theIndex].Cells[FaultEntry.FaultDescriptionName].Value.ToString();
            string aFaultCode = this.Rows[theIndex].Cells[FaultEntry.FaultCodeName].Value.ToString();
            string aFaultTime = this.Rows[theIndex].Cells[FaultEntry.FaultTimeName].Value.ToString();
            string acceptTime = this.Rows[theIndex].Cells[FaultEntry.AcceptTimeName].Value.ToString();
            string result = String.Format(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(5214), aClientDescription, aUnitDescription, aErrorType, aFaultTime, aFaultCode, aFaultDescription, acceptTime);
            theInfoCode = (int)Enum.Parse(typeof(Result), aFaultCode);
            theInfoTime = aFaultTime;
            return result;
        }

        /// <summary>
        /// The starting result depends only on whether the grid has rows; with zero rows the loop
        /// below does nothing and NO_INFO_SELECTED is still recorded and returned.
        /// </summary>
        public Result SendInfoByFaultCode(string theFaultTime, Result theFaultCode)
        {
            Result aResult = (this.Rows.Count > 0) ? Result.OK : Result.NO_INFO_SELECTED;
            string anExceptionMessage = string.Empty;
            string aFaultTime = theFaultTime;
            // A null or empty time is replaced with a fixed lookup value, so sendFaultInfoByCode
            // always gets a non-empty target.
            if (string.IsNullOrEmpty(aFaultTime))
                aFaultTime = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(5272);
            lock (myLockObj)
            {
                try
                {
                    startTimeMeasurement();
                    sendFaultInfoByCode(theFaultCode, aFaultTime);
                }
                catch (Exception ex)
                {
                    // Any exception from reading cells or from an event subscriber is turned into
                    // COMM_EXCEPTION_OCCURED, and rows reported before the throw stay reported.
                    aResult = Result.COMM_EXCEPTION_OCCURED;
                    anExceptionMessage = ex.Message;
                }
                myCurrentSettings.SetLastError(aResult, System.Reflection.MethodBase.GetCurrentMethod().Name, anExceptionMessage);
                endTimeMeasurement();
            }
            return aResult;
        }

        /// <summary>
        /// Scans every row and raises the info event for each row whose fault code equals
        /// theFaultCode and whose time matches the target, so several rows can be reported in one
        /// call.
        /// </summary>
        private void sendFaultInfoByCode(Result theFaultCode, string theFaultTimeTarget)
        {
            string aFaultTime;
            string aRowFaultTime;
            int aFaultCode;
            InfoType aLogType;
            string aMessage;
            ModuleID aModuleID;

            aModuleID = myCurrentSettings.ModuleID;
            aLogType = InfoType.Message;
            aFaultTime = string.Empty;
            // This formatted current time is replaced by each row's own fault time once
            // getFaultInfoByIndex runs.
            new TimeDate().GetFormatted(5, out aFaultTime);
            aFaultCode = 0;

            for (int i = 0; i < this.Rows.Count; ++i)
            {
                aRowFaultTime = this.Rows[i].Cells[FaultEntry.FaultTimeName].Value.ToString();
                aMessage = getFaultInfoByIndex(i, ref aFaultCode, ref aFaultTime);
                // A row passes when the target equals the lookup value or exactly equals the row's
                // fault time text.
                if (eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(5278) == theFaultTimeTarget || theFaultTimeTarget == aRowFaultTime)
                {
                    if (aFaultCode == (int)theFaultCode)
                    {
                        // Raised synchronously, so a subscriber that throws stops the scan and the
                        // caller reports the exception.
                        OnInfoEventHandler.Invoke(this, new InfoEventArgs(aModuleID, aFaultTime, aLogType, aFaultCode, aMessage));
                    }
                }
            }
        }

        /// <summary>
        /// Reports only the first entry of SelectedRows, even when several rows are selected.
        /// </summary>
        public Result SendInfoForSelectedFaults()
        {
            Result aResult = Result.OK;
            string anExceptionMessage = string.Empty;
            InfoType aLogType = InfoType.Message;
            string aMessage;
            string aFaultTime = string.Empty;
            new TimeDate().GetFormatted(5, out aFaultTime);
            int aFaultCode = 0;

            lock (myLockObj)
            {
                ModuleID aModuleID = myCurrentSettings.ModuleID;
                startTimeMeasurement();
                // An empty selection or a first selected row with index -1 is treated as nothing
                // selected, and no event is raised.
                if ((this.SelectedRows.Count == 0) || (this.SelectedRows[0].Index == -1))
                    aResult = Result.NO_INFO_SELECTED;
                else
                {
                    try
                    {
                        aMessage = getFaultInfoByIndex(this.SelectedRows[0].Index, ref aFaultCode, ref aFaultTime);
                        OnInfoEventHandler.Invoke(this, new InfoEventArgs(aModuleID, aFaultTime, aLogType, aFaultCode, aMessage));
                    }
                    catch (Exception exception)
                    {
                        aResult = Result.COMM_EXCEPTION_OCCURED;
                        anExceptionMessage = exception.Message;
                    }
                }
                myCurrentSettings.SetLastError(aResult, System.Reflection.MethodBase.GetCurrentMethod().Name, anExceptionMessage);
                endTimeMeasurement();
            }
            return aResult;
        }

        /// <summary>
        /// Always succeeds; the flag is only stored in the settings.
        /// </summary>
        public Result SetAutoArchive(bool theState)
        {
            Result aResult = Result.OK;
            lock (myLockObj)
            {
                startTimeMeasurement();
                myCurrentSettings.IsAutoArchive = theState;
                myCurrentSettings.SetLastError(aResult, System.Reflection.MethodBase.GetCurrentMethod().Name);
                endTimeMeasurement();
            }
            return aResult;
        }

        /// <summary>
        /// The ID is forwarded to the data model only when myCurrentSettings.DL1121 is true;
        /// otherwise COMMAND_NOT_SUPPORTED is recorded and returned without any change.
        /// </summary>
        public Result SetDatabaseID(string theDatabaseID)
        {
            Result aResult = Result.COMMAND_NOT_SUPPORTED;
            string anExceptionMessage = string.Empty;
            lock (myLockObj)
            {
                startTimeMeasurement();
                if (myCurrentSettings.DL1121)
                {
                    try
                    {
                        myDataModel.SetDatabaseID(theDatabaseID);

                        aResult = Result.OK;
                    }
                    catch (Exception exception)
                    {
                        aResult = Result.COMM_EXCEPTION_OCCURED;
                        anExceptionMessage = exception.Message;
                    }
                }
                myCurrentSettings.SetLastError(aResult, System.Reflection.MethodBase.GetCurrentMethod().Name, anExceptionMessage);
                endTimeMeasurement();
            }
            return aResult;
        }

        /// <summary>
        /// Only values above 1 are stored; for example 1 or 0 gives INVALID_COMMAND_PARAMETER and
        /// leaves StorageTime unchanged, while 2 is stored and gives OK.
        /// </summary>
        public Result SetTimeUntilRetire(long theTimeDays)
        {
            Result aResult = Result.INVALID_COMMAND_PARAMETER;

            lock (myLockObj)
            {
                startTimeMeasurement();
                if (theTimeDays > 1)
                {
                    myCurrentSettings.StorageTime = theTimeDays;
                    aResult = Result.OK;
                }

                myCurrentSettings.SetLastError(aResult, System.Reflection.MethodBase.GetCurrentMethod().Name);
                endTimeMeasurement();
            }

            return aResult;
        }

        /// <summary>
        /// Marshals to the UI thread when called from another thread, since the grid may only be
        /// changed on the thread that owns it.
        /// </summary>
        public void UpdateView()
        {
            if (this.InvokeRequired)
                this.Invoke(new updateViewDelegate(updateView));
            else
                updateView();
        }

        private void updateView()
        {
            lock (myLockObj)
            {
                // The row count is taken from the data model under the lock so it matches the
                // model's current fault count; column resizing follows outside the lock.
                this.RowCount = myDataModel.ActualFaultCount;
            }
            this.AutoResizeColumns();
        }

        /// <summary>
        /// Maps each selected row's index to the data model entry at that index, so the entries
        /// follow the order of SelectedRows.
        /// </summary>
        public IEnumerable<FaultEntry> GetSelectedEntries()
        {
            IList<FaultEntry> aList = new List<FaultEntry>();
            
            lock (myLockObj)
            {
                foreach (DataGridViewRow aRow in this.SelectedRows)
                    aList.Add(myDataModel.ActualFaultEntry(aRow.Index));
            }

            return aList;
        }

        public bool HasAcceptedEntries()
        {
            bool aBool = false;
            lock(myLockObj)
            {
                aBool = myDataModel.HasAcceptedItems();
            }
            return aBool;
        }

        public bool HasNotAcceptedEntries()
        {
            bool aBool = false;
            lock (myLockObj)
            {
                aBool = myDataModel.HasNotAcceptedItems();
            }
            return aBool;
        }

        /// <summary>
        /// Marshals the click to the UI thread before the font sizer is moved or shown.
        /// </summary>
        private void FaultMonitorViewMouseClick(object sender, MouseEventArgs e)
        {
            if (this.InvokeRequired)
                this.Invoke(new ViewMouseClickDelegate(updateFontSizer), e);
            else
                updateFontSizer(e);
        }

        private void updateFontSizer(MouseEventArgs theArgs)
        {
            // Acts only on right clicks and only while the sizer is available.
            if (mySizerAvailable == true && theArgs.Button == MouseButtons.Right)
            {
                // Centres the sizer on the click point; a click at (200, 100) with an 80 by 40
                // sizer places it at (160, 80).
                myFaultMonitorFontSizer.Location = new Point(theArgs.Location.X - myFaultMonitorFontSizer.Size.Width / 2, theArgs.Location.Y - myFaultMonitorFontSizer.Size.Height / 2);
                // Visibility follows ShowZoomView, so the sizer may be moved without being shown.
                myFaultMonitorFontSizer.Visible = ShowZoomView;
            }
        }

        /// <summary>
        /// myTimer is a single shared field, so each start must be paired with its end inside the
        /// same lock, as the public commands do.
        /// </summary>
        private void startTimeMeasurement()
        {
            myTimer = DateTime.Now;
        }

        private void endTimeMeasurement()
        {
            // Stores the elapsed wall-clock time since startTimeMeasurement in milliseconds.
            myCurrentSettings.LastDuration = (DateTime.Now - myTimer).TotalMilliseconds;
        }

        #endregion
    }
    #endregion
}
