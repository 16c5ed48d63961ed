/*
 * Keeps the fault list in memory as FaultEntry objects and stores it as XML in three files, Info,
 * Data and Archive, inside the settings' database directory. InitModel creates any missing files,
 * copies all three to a sibling backup directory and loads Data into FaultData. The accept, hide,
 * remove and reset methods pick entries by client, unit, type, an optional time and code, change
 * their flags and then rewrite the Data file through save(). UnregisterEventSink saves, appends
 * newer entries to Archive when auto archiving is on, and clears the open flag. The settings
 * object is shared with the caller and holds the directory, log file, open flag and last error.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations;
using System.Xml;
using GALDELIO.Core.Utility.Text;
using Type = GALDELIO.Core.Client.IContracts.Enumerations.Type;

namespace GALDELIO.Core.FaultMonitor
{
    /// <summary>
    /// Class to manage the faults data
    /// </summary>
    public sealed class FaultMonitorModel
    {

        /// <summary>
        /// Scratch XML document that is replaced by the constructor, read, save, ClearArchive and
        /// SetDatabaseID; save() leaves it as an empty root, so the faults live only in FaultData
        /// between calls.
        /// </summary>
        private XmlDataDocument myXmlDocument;

        /// <summary>
        /// Shared settings object; every path property below reads it on each access, so it must be
        /// set before InitModel or any file operation.
        /// </summary>
        private FaultMonitorSettings myCurrentSettings;
        /// <summary>
        /// Property to set and get the Settings of the FaultMonitor
        /// </summary>
        public FaultMonitorSettings CurrentSettings
        {
            get
            {
                return myCurrentSettings;
            }
            set
            {
                myCurrentSettings = value;
            }
        }

        /// <summary>
        /// List to store the fault entries
        /// </summary>
        private List<FaultEntry> myFaultData;
        /// <summary>
        /// Property to get and set the Faults to display in the FaultMonitor
        /// </summary>
        public List<FaultEntry> FaultData
        {
            get
            {
                return myFaultData;
            }
            set
            {
                myFaultData = value;
            }
        }

        /// <summary>
        /// Maps a position counted among visible entries only to its entry. Example: entries A
        /// (visible), B (hidden), C (visible) and index 1: A gets 0, B is skipped, C gets 1 and is
        /// returned.
        /// </summary>
        public FaultEntry ActualFaultEntry(int theEntryIndex)
        {
            FaultEntry anActualFault = null;
            int anActualIndex = -1;

            // The bound is the total count, not the visible count, so an index between
            // ActualFaultCount and FaultData.Count passes this check but matches nothing and
            // returns null; a negative index also gives null.
            if ((theEntryIndex >= 0) &&
                (theEntryIndex < FaultData.Count))
            {

                // The loop does not stop at the match, but the counter only grows, so no later
                // entry can overwrite the found one.
                foreach (FaultEntry aFaultEntry in FaultData)
                {
                    if (aFaultEntry.IsVisible)
                    {
                        anActualIndex++;

                        if (anActualIndex == theEntryIndex)
                        {
                            anActualFault = aFaultEntry;
                        }
                    }
                }
            }

            return anActualFault;
        }

        /// <summary>
        /// Returns the number of visible faults
        /// </summary>
        public int ActualFaultCount
        {
            // Counts on every access with a full scan; the valid indexes for ActualFaultEntry are
            // 0 to this value minus one.
            get
            {
                int aCount = 0;

                foreach (FaultEntry aFaultEntry in FaultData)
                {
                    if (aFaultEntry.IsVisible)
                    {
                        aCount++;
                    }
                }

                return aCount;
            }
        }

        /// <summary>
        /// Returns the number of not accepted faults
        /// </summary>
        /// <param name="theVisibleOnly">count only visible</param>
        /// <returns>number of not accepted faults</returns>
        internal int GetNotAcceptedCount(bool theVisibleOnly)
        {
            // With theVisibleOnly false hidden entries are counted too; for the same flag this
            // count plus GetAcceptedCount equals the visible count or the total count.
            int aCount = 0;

            foreach (FaultEntry aFaultEntry in FaultData)
            {
                if ((theVisibleOnly) && (!aFaultEntry.IsVisible))
                {
                    continue;
                }

                if (aFaultEntry.IsAccepted)
                {
                    continue;
                }

                aCount++;
            }

            return aCount;
        }

        /// <summary>
        /// Returns the number of accepted faults
        /// </summary>
        /// <param name="theVisibleOnly">count only visible</param>
        /// <returns>number of accepted faults</returns>
        internal int GetAcceptedCount(bool theVisibleOnly)
        {
            // Mirror of GetNotAcceptedCount with the accepted test inverted.
            int aCount = 0;

            foreach (FaultEntry aFaultEntry in FaultData)
            {
                if ((theVisibleOnly) && (!aFaultEntry.IsVisible))
                {
                    continue;
                }

                if (!aFaultEntry.IsAccepted)
                {
                    continue;
                }

                aCount++;
            }

            return aCount;
        }

        /// <summary>
        /// Returns on the first entry that is both visible and not accepted; unlike
        /// GetNotAcceptedCount it always ignores hidden entries, and an empty list gives false.
        /// </summary>
        internal bool HasNotAcceptedItems()
        {
            foreach (FaultEntry aEntry in FaultData)
            {
                if (aEntry.IsAccepted)
                {
                    continue;
                }

                if (!aEntry.IsVisible)
                {
                    continue;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// True on the first entry that is both accepted and visible; hidden accepted entries do
        /// not count, and an empty list gives false.
        /// </summary>
        internal bool HasAcceptedItems()
        {
            foreach (FaultEntry aEntry in FaultData)
            {
                if (!aEntry.IsAccepted)
                {
                    continue;
                }

                if (!aEntry.IsVisible)
                {
                    continue;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// List to store all infos
        /// </summary>
        private List<string> myInfoData;
        /// <summary>
        /// Property to get and set the infos
        /// </summary>
        public List<string> InfoData
        {
            get
            {
                return myInfoData;
            }
            set
            {
                myInfoData = value;
            }
        }

        private System.Windows.Forms.BindingSource mySource;
        /// <summary>
        /// property to get and set the infos
        /// </summary>
        public System.Windows.Forms.BindingSource Source
        {
            get
            {
                return mySource;
            }
            set
            {
                mySource = value;
            }
        }

        /// <summary>
        /// Plain file names, with no extension, of the three database files; backupDatabase and
        /// RestoreDatabase join them to directories themselves.
        /// </summary>
        private const string Info = "Info";
        private const string Data = "Data";
        private const string Archive = "Archive";

        private string myInfoBaseName
        {
            get
            {
                // Joined with a backslash, so a DatabaseDirectory of D gives D\Info; the path is
                // rebuilt on each access, so changing the settings redirects later reads and
                // writes.
                return string.Format(@"{0}\{1}", CurrentSettings.DatabaseDirectory, Info);
            }
        }

        private string myFaultsBaseName
        {
            get
            {
                return string.Format(@"{0}\{1}", CurrentSettings.DatabaseDirectory, Data);
            }
        }

        private string myArchiveBaseName
        {
            get
            {
                return string.Format(@"{0}\{1}", CurrentSettings.DatabaseDirectory, Archive);
            }
        }

        private string myLogFileName
        {
            get
            {
                return CurrentSettings.LogFile;
            }
        }

        #region Construction / Initialisation

        /// <summary>
        /// Constructor of the model
        /// </summary>
        /// <param name="theCurrentSettings">The settings</param>
        public FaultMonitorModel(ref FaultMonitorSettings theCurrentSettings)
        {
            // Starts with an empty root element named FaultEntry.NodesName; the constructor does
            // not touch the disk, and FaultData stays empty until InitModel runs.
            myXmlDocument = new System.Xml.XmlDataDocument();
            myXmlDocument.LoadXml(string.Format(@"<{0}></{0}>", FaultEntry.NodesName));
            CurrentSettings = theCurrentSettings;
            FaultData = new List<FaultEntry>();
        }
        
        internal const string ACCEPT_ALL = "*";

        /// <summary>
        /// The view hands its settings and opens the database; calls reach the data only while it is open.
        /// </summary>
        internal void RegisterEventSink(FaultMonitorSettings theSettings)
        {
            // The settings passed here replace those given to the constructor before the database
            // is opened; InitModel's return value is dropped, so success shows only in
            // IsDatabaseOpen and the settings' last error.
            CurrentSettings = theSettings;
            InitModel();
        }

        internal bool IsEventSinkRegistered
        {
            // Reads the flag stored on the shared settings object, which InitModel sets and
            // UnregisterEventSink clears; any other holder of the same settings object can change
            // it too.
            get { return CurrentSettings.IsDatabaseOpen; }
        }

        /// <summary>
        /// Writes the faults, archives them when auto archiving is on, and closes the database.
        /// </summary>
        internal void UnregisterEventSink()
        {
            // An exception from save() leaves this method early, so the archive step is skipped
            // and the open flag stays set; the AutoArchive result itself is ignored.
            save();
            if (CurrentSettings.IsAutoArchive)
            {
                AutoArchive();
            }
            CurrentSettings.IsDatabaseOpen = false;
        }

        /// <summary>
        /// Function to initialize the model
        /// </summary>
        /// <returns>True, if the Database is valid</returns> 
        public bool InitModel()
        {
            // Opening steps: ensure the directory, create the files if any is missing, back them
            // up, then load Data. An XML or parse error while reading is not caught here, so
            // IsDatabaseOpen is then left unchanged.
            bool aResult = true;

            if (!Directory.Exists(CurrentSettings.DatabaseDirectory))
            {
                Directory.CreateDirectory(CurrentSettings.DatabaseDirectory);
            }

            // If any one of the three files is missing, createDatabase rewrites all three. For
            // example, when only Archive is absent, the existing Data and Info are also reset to
            // empty roots.
            if ((!File.Exists(myInfoBaseName)) ||
                (!File.Exists(myFaultsBaseName)) ||
                (!File.Exists(myArchiveBaseName)))
            {
                aResult = createDatabase();
            }

            if (aResult)
            {
                // The backup is refreshed on every successful open, before loading, so it always
                // reflects the files as they stood at the last open; its result is ignored.
                backupDatabase();
                FaultData = read(myFaultsBaseName);
            }
            else
            {
                // Only a failure to create the files leads here; the code and text go to the
                // shared settings for the caller to read.
                CurrentSettings.SetLastError(Result.ErrorDatabaseConnection, "Database is not valid!");
            }

            CurrentSettings.IsDatabaseOpen = aResult;

            return aResult;
        }

        #endregion

        #region Functions

        #region Control of Fault List

        /// <summary>
        /// Function to accept all visible errors and warnings
        /// </summary>
        /// <returns>result</returns>
        internal Result AcceptAll()
        {
            // Accepts only Error and Warning entries that are visible and not yet accepted; other
            // types are left as they are. Returns ErrorNoData when the list is empty or nothing
            // changed, and writes to disk only when at least one entry was accepted.
            Result aResult = Result.Ok;

            if (FaultData.Count > 0)
            {
                int aCount = 0;
                foreach (FaultEntry aFaultEntry in FaultData)
                {
                    if ((aFaultEntry.FaultType != Type.InfoType.Error) &&
                        (aFaultEntry.FaultType != Type.InfoType.Warning))
                    {
                        continue;
                    }

                    if (aFaultEntry.IsAccepted)
                    {
                        continue;
                    }

                    if (!aFaultEntry.IsVisible)
                    {
                        continue;
                    }

                    aFaultEntry.IsAccepted = true;
                    // The accept time is written through an out argument straight into the entry's
                    // AcceptTime, so AcceptTime has to be a field rather than a property.
                    new TimeDate().GetFormatted(FormatDateTime.DateTimeComplete, out aFaultEntry.AcceptTime);
                    aCount++;
                }

                if (aCount > 0)
                {
                    save();
                }
                else
                {
                    aResult = Result.ErrorNoData;
                }
            }
            else
            {
                aResult = Result.ErrorNoData;
            }

            return aResult;
        }

        /// <summary>
        /// Function to accept all Entries by clientID
        /// </summary>
        /// <param name="theClientID">The client Id</param>
        /// <param name="theUnitID">The unit index</param>
        /// <param name="theFaultType">The fault type</param>
        /// <param name="theFaultTime">The fault time</param>
        /// <param name="theFaultCode">The fault code</param>
        /// <returns>result</returns>
        internal Result Accept(long theClientID, long theUnitID, Type.InfoType theFaultType, string theFaultTime, Result theFaultCode)
        {
            // All of client, unit, type and code must match, and so must the time unless it is
            // empty; every visible, not yet accepted match is accepted, with no restriction on
            // type. Example: an empty time and two such entries with equal keys gives a count of 2
            // and a single save.
            Result aResult = Result.Ok;

            if (FaultData.Count > 0)
            {
                int aCount = 0;

                foreach (FaultEntry aFaultEntry in FaultData)
                {
                    if (aFaultEntry.ClientID != theClientID)
                    {
                        continue;
                    }

                    if (aFaultEntry.UnitID != theUnitID)
                    {
                        continue;
                    }

                    if (aFaultEntry.FaultType != theFaultType)
                    {
                        continue;
                    }

                    // Only string.Empty acts as a wildcard; any other value, null included, is
                    // compared exactly with FaultTime.
                    if (theFaultTime != string.Empty)
                    {
                        if (aFaultEntry.FaultTime != theFaultTime)
                        {
                            continue;
                        }
                    }

                    if (aFaultEntry.FaultCode != theFaultCode)
                    {
                        continue;
                    }

                    if (!aFaultEntry.IsVisible)
                    {
                        continue;
                    }

                    if (aFaultEntry.IsAccepted)
                    {
                        continue;
                    }

                    aFaultEntry.IsAccepted = true;
                    new TimeDate().GetFormatted(FormatDateTime.DateTimeComplete, out aFaultEntry.AcceptTime);
                    aCount++;
                }

                if (aCount > 0)
                {
                    save();
                }
                else
                {
                    aResult = Result.ErrorNoData;
                }
            }
            else
            {
                aResult = Result.ErrorNoData;
            }

            return aResult;
        }

        /// <summary>
        /// Function to accept all Entries by FaultID
        /// </summary>
        /// <param name="theFaultCode">The fault code</param>
        /// <param name="theFaultTime">The fault time</param>
        /// <returns>result</returns>
        internal Result AcceptByFaultCode(Result theFaultCode, string theFaultTime)
        {
            // Matches on the code alone, across all clients, units and types, and does not check
            // visibility, so hidden entries are accepted too. A miss returns ErrorFaultNotFound
            // rather than ErrorNoData.
            Result aResult = Result.Ok;

            if (FaultData.Count > 0)
            {
                int aCount = 0;

                foreach (FaultEntry aFaultEntry in FaultData)
                {
                    if (!aFaultEntry.FaultCode.Equals(theFaultCode))
                    {
                        continue;
                    }

                    if (theFaultTime != string.Empty)
                    {
                        if (aFaultEntry.FaultTime != theFaultTime)
                        {
                            continue;
                        }
                    }

                    if (aFaultEntry.IsAccepted)
                    {
                        continue;
                    }

                    aFaultEntry.IsAccepted = true;
                    new TimeDate().GetFormatted(FormatDateTime.DateTimeComplete, out aFaultEntry.AcceptTime);
                    aCount++;
                }

                if (aCount > 0)
                {
                    save();
                }
                else
                {
                    aResult = Result.ErrorFaultNotFound;
                }
            }
            else
            {
                aResult = Result.ErrorFaultNotFound;
            }

            return aResult;
        }

        /// <summary>
        /// Function to add a fault Entry
        /// </summary>
        /// <param name="theClientID">The client id</param>
        /// <param name="theClientDescription">The client description</param>
        /// <param name="theUnitID">The unit index</param>
        /// <param name="theUnitDescription">The unit description</param>
        /// <param name="theFaultID">The fault index</param>
        /// <param name="theFaultType">The fault type</param>
        /// <param name="theFaultTime">The fault time</param>
        /// <param name="theFaultCode">The fault code</param>
        /// <param name="theFaultDescription">The fault description</param>
        /// <param name="theIsAccepted">Flag, if accepted</param>
        /// <param name="theAcceptTime">The Accept time</param>
        /// <param name="theIsVisible">Flag, if visible</param>
        /// <returns>result</returns>
        internal Result AddFault(long theClientID, string theClientDescription, long theUnitID, string theUnitDescription, long theFaultID, Type.InfoType theFaultType, string theFaultTime, Result theFaultCode, string theFaultDescription, bool theIsAccepted, string theAcceptTime, bool theIsVisible)
        {
            Result aResult = Result.Ok;

            try
            {
                // VF and InfoInternal entries are stored as already accepted, with the accept time
                // set to the fault time, whatever the caller passed.
                if ((theFaultType == Type.InfoType.VF) ||
                    (theFaultType == Type.InfoType.InfoInternal))
                {
                    theIsAccepted = true;
                    theAcceptTime = theFaultTime;
                }

                FaultEntry aFaultEntry = new FaultEntry(theClientID, theClientDescription,
                    theUnitID, theUnitDescription,
                    theFaultID, theFaultType, theFaultTime, theFaultCode, theFaultDescription,
                    theIsAccepted, theAcceptTime, theIsVisible);

                // No duplicate check is made, so equal keys add a second entry; IsExisting gives
                // the count beforehand. If save throws, the entry stays in FaultData but not on
                // disk, and the caller receives ErrorDatabaseAddFault.
                FaultData.Add(aFaultEntry);
                save();
            }
            catch (Exception)
            {
                aResult = Result.ErrorDatabaseAddFault;
            }

            return aResult;
        }

        /// <summary>
        /// Function to remove all rows from the archive
        /// </summary>
        /// <returns>result</returns>
        internal bool ClearArchive()
        {
            // Overwrites the Archive file with an empty root; FaultData and the Data file are left
            // untouched. Any IO or XML error gives false.
            bool aResult = true;
            try
            {
                XmlDataDocument aTmpXmlDocument = new System.Xml.XmlDataDocument();
                aTmpXmlDocument.LoadXml(string.Format(@"<{0}></{0}>", FaultEntry.NodesName));
                aTmpXmlDocument.Save(myArchiveBaseName);
                myXmlDocument = aTmpXmlDocument;
            }
            catch (Exception)
            {
                aResult = false;
            }

            return aResult;
        }

        /// <summary>
        /// Function to determine the number of a specific info type
        /// </summary>
        /// <param name="theFaultType">The fault type</param>
        /// <param name="theVisibleOnly">flag to count only visible</param>
        /// <param name="theNotAcceptedOnly">flag to count only not accepted</param>
        /// <param name="theCount">The counted elements</param>
        /// <returns>result</returns>
        internal Result GetTypeCount(Type.InfoType theFaultType, bool theVisibleOnly, bool theNotAcceptedOnly, ref long theCount)
        {
            // Always returns Ok; the count goes to theCount. Example with three Error entries
            // (visible and open, visible and accepted, hidden and open): both flags true gives 1,
            // only theNotAcceptedOnly gives 2, only theVisibleOnly gives 2, neither gives 3.
            long aCount = 0;

            foreach (FaultEntry aFaultEntity in FaultData)
            {
                if (aFaultEntity.FaultType == theFaultType)
                {
                    if (theVisibleOnly)
                    {
                        if (!aFaultEntity.IsVisible)
                        {
                            continue;
                        }
                    }

                    if (theNotAcceptedOnly)
                    {
                        if (aFaultEntity.IsAccepted)
                        {
                            continue;
                        }
                    }

                    aCount++;
                }
            }

            theCount = aCount;
            return Result.Ok;
        }

        /// <summary>
        /// Function to hide all accepted faults
        /// </summary>
        /// <returns>result</returns>
        internal Result HideAll()
        {
            // Hides every accepted entry of any type. Entries that are already hidden are counted
            // again, so a save happens even when nothing visible changes; ErrorNoData means no
            // accepted entry exists at all.
            Result aResult = Result.Ok;

            if (FaultData.Count > 0)
            {
                int aCount = 0;

                foreach (FaultEntry aFaultEntry in FaultData)
                {
                    if (!aFaultEntry.IsAccepted)
                    {
                        continue;
                    }

                    aFaultEntry.IsVisible = false;
                    aCount++;
                }

                if (aCount > 0)
                {
                    save();
                }
                else
                {
                    aResult = Result.ErrorNoData;
                }
            }
            else
            {
                aResult = Result.ErrorNoData;
            }

            return aResult;
        }

        /// <summary>
        /// Function to hide the accepted Entries by ClientId
        /// </summary>
        /// <param name="theClientID">The client id</param>
        /// <param name="theUnitID">The Unit id</param>
        /// <param name="theFaultType">The fault type</param>
        /// <param name="theFaultTime">The fault time</param>
        /// <param name="theFaultCode">The fault code</param>
        /// <returns>result</returns>
        internal Result Hide(long theClientID, long theUnitID, Type.InfoType theFaultType, string theFaultTime, Result theFaultCode)
        {
            // Same key matching as Accept, but only accepted entries can be hidden; entries that
            // are still open are skipped, while already hidden matches are counted and saved
            // again.
            Result aResult = Result.Ok;

            if (FaultData.Count > 0)
            {
                int aCount = 0;

                foreach (FaultEntry aFaultEntry in FaultData)
                {
                    if (aFaultEntry.ClientID != theClientID)
                    {
                        continue;
                    }

                    if (aFaultEntry.UnitID != theUnitID)
                    {
                        continue;
                    }

                    if (aFaultEntry.FaultType != theFaultType)
                    {
                        continue;
                    }

                    if (theFaultTime != string.Empty)
                    {
                        if (aFaultEntry.FaultTime != theFaultTime)
                        {
                            continue;
                        }
                    }

                    if (aFaultEntry.FaultCode != theFaultCode)
                    {
                        continue;
                    }

                    if (!aFaultEntry.IsAccepted)
                    {
                        continue;
                    }

                    aFaultEntry.IsVisible = false;
                    aCount++;
                }

                if (aCount > 0)
                {
                    save();
                }
                else
                {
                    aResult = Result.ErrorNoData;
                }
            }
            else
            {
                aResult = Result.ErrorNoData;
            }

            return aResult;
        }

        /// <summary>
        /// Function to hide the accepted Entries by fault code
        /// </summary>
        /// <param name="theFaultCode">The fault code</param>
        /// <param name="theFaultTime">The fault time</param>
        /// <returns>result</returns>
        internal Result HideByFaultCode(string theFaultTime, Result theFaultCode)
        {
            // The parameter order is time then code, the reverse of AcceptByFaultCode; a miss
            // returns ErrorNoData, not ErrorFaultNotFound.
            Result aResult = Result.Ok;

            if (FaultData.Count > 0)
            {
                int aCount = 0;

                foreach (FaultEntry aFaultEntry in FaultData)
                {
                    if (!aFaultEntry.FaultCode.Equals(theFaultCode))
                    {
                        continue;
                    }

                    if (theFaultTime != string.Empty)
                    {
                        if (aFaultEntry.FaultTime != theFaultTime)
                        {
                            continue;
                        }
                    }

                    if (!aFaultEntry.IsAccepted)
                    {
                        continue;
                    }

                    aFaultEntry.IsVisible = false;
                    aCount++;
                }

                if (aCount > 0)
                {
                    save();
                }
                else
                {
                    aResult = Result.ErrorNoData;
                }
            }
            else
            {
                aResult = Result.ErrorNoData;
            }

            return aResult;
        }

        /// <summary>
        /// Function to determine, if the Entry is exiting
        /// </summary>
        /// <param name="theClientID">The client id</param>
        /// <param name="theUnitID">The unit index</param>
        /// <param name="theFaultType">The fault type</param>
        /// <param name="theFaultCode">The fault code</param>
        /// <param name="theVisibleOnly">flag, if only visible has to be counted</param>
        /// <param name="theNotAcceptedOnly">flag, if only not accepted can be counted</param>
        /// <param name="theState">Int that hold the information how much entries has been counted</param>
        /// <returns>result</returns>
        internal Result IsExisting(long theClientID, long theUnitID, Type.InfoType theFaultType, Result theFaultCode, bool theVisibleOnly, bool theNotAcceptedOnly, ref long theState)
        {
            // Always returns Ok; the number of matches goes to theState and is zero when none
            // match. Unlike Accept, Hide and Remove, this method has no time filter.
            int aCount = 0;

            foreach (FaultEntry aFaultEntry in FaultData)
            {
                if (aFaultEntry.ClientID != theClientID)
                {
                    continue;
                }

                if (aFaultEntry.UnitID != theUnitID)
                {
                    continue;
                }

                if (aFaultEntry.FaultType != theFaultType)
                {
                    continue;
                }

                if (aFaultEntry.FaultCode != theFaultCode)
                {
                    continue;
                }

                if (theVisibleOnly)
                {
                    if (!aFaultEntry.IsVisible)
                    {
                        continue;
                    }
                }

                if (theNotAcceptedOnly)
                {
                    if (aFaultEntry.IsAccepted)
                    {
                        continue;
                    }
                }

                aCount++;
            }

            theState = aCount;
            return Result.Ok;
        }

        /// <summary>
        /// Function to remove all Entries
        /// </summary>
        /// <returns>result</returns>
        internal Result RemoveAll()
        {
            // Clears memory only and does not save, so the Data file keeps the old entries until
            // the next save; an InitModel before then loads them again.
            FaultData.Clear();

            return Result.Ok;

        }

        /// <summary>
        /// Function to remove an Entry
        /// </summary>
        /// <param name="theClientID">The client id</param>
        /// <param name="theUnitID">The unit index</param>
        /// <param name="theFaultType">The fault type</param>
        /// <param name="theFaultTime">The fault time</param>
        /// <param name="theFaultCode">The fault code</param>
        /// <returns>result</returns>
        internal Result Remove(long theClientID, long theUnitID, Type.InfoType theFaultType, string theFaultTime, Result theFaultCode)
        {
            Result aResult = Result.Ok;

            if (FaultData.Count > 0)
            {
                int aCount = 0;
                // Iterates a snapshot copy because removing from a List during its own foreach
                // makes the enumerator throw. Matches are removed whatever their accepted or
                // visible state.
                foreach (FaultEntry aFaultEntry in FaultData.ToList())
                {
                    if (aFaultEntry.ClientID != theClientID)
                    {
                        continue;
                    }

                    if (aFaultEntry.UnitID != theUnitID)
                    {
                        continue;
                    }

                    if (aFaultEntry.FaultType != theFaultType)
                    {
                        continue;
                    }

                    if (theFaultTime != string.Empty)
                    {
                        if (aFaultEntry.FaultTime != theFaultTime)
                        {
                            continue;
                        }
                    }

                    if (aFaultEntry.FaultCode != theFaultCode)
                    {
                        continue;
                    }

                    FaultData.Remove(aFaultEntry);
                    aCount++;
                }

                if (aCount > 0)
                {
                    save();
                }
                else
                {
                    aResult = Result.ErrorNoData;
                }
            }
            else
            {
                aResult = Result.ErrorNoData;
            }

            return aResult;
        }

        /// <summary>
        /// Function to remove an Entry
        /// </summary>
        /// <param name="theFaultTime">The fault time</param>
        /// <param name="theFaultCode">The fault code</param>
        /// <returns>result</returns>
        internal Result RemoveByFaultCode(string theFaultTime, Result theFaultCode)
        {
            Result aResult = Result.Ok;

            if (FaultData.Count > 0)
            {
                int aCount = 0;
                // Snapshot for the same reason as in Remove; any entry with this code, and this
                // time when one is given, is removed regardless of client, unit, type or flags.
                foreach (FaultEntry aFaultEntry in FaultData.ToList())
                {
                    if (!aFaultEntry.FaultCode.Equals(theFaultCode))
                    {
                        continue;
                    }

                    if (theFaultTime != string.Empty)
                    {
                        if (aFaultEntry.FaultTime != theFaultTime)
                        {
                            continue;
                        }
                    }

                    FaultData.Remove(aFaultEntry);
                    aCount++;
                }

                if (aCount > 0)
                {
                    save();
                }
                else
                {
                    aResult = Result.ErrorNoData;
                }
            }
            else
            {
                aResult = Result.ErrorNoData;
            }

            return aResult;
        }

        /// <summary>
        /// Function to reset all faults
        /// </summary>
        /// <returns>result</returns>
        internal Result ResetAll()
        {
            // Makes every entry visible, accepted only if it is VF, and clears its accept time;
            // InfoInternal entries, which AddFault accepts on arrival, become unaccepted here.
            // Saves even when the list is empty.
            foreach (FaultEntry aFaultEntry in FaultData)
            {
                aFaultEntry.IsVisible = true;
                aFaultEntry.IsAccepted = (aFaultEntry.FaultType == Type.InfoType.VF);
                aFaultEntry.AcceptTime = string.Empty;
            }

            save();

            return Result.Ok;
        }

        #endregion

        #region Database

        internal void SetDatabaseID(string theDatabaseID)
        {
            // Replaces the whole Info file with a Settings root holding one DatabaseID element;
            // createDatabase writes that file with an Info root instead.
            XmlDataDocument aDoc = new System.Xml.XmlDataDocument();
            aDoc.LoadXml(@"<Settings></Settings>");

            XmlNode aNode = aDoc.CreateNode(XmlNodeType.Element, @"DatabaseID", string.Empty);
            aNode.InnerText = theDatabaseID;
            aDoc.DocumentElement.AppendChild(aNode);
            aDoc.Save(myInfoBaseName);

            myXmlDocument = aDoc;
        }

        #region Auto archiving

        /// <summary>
        /// Reads the existing archive entries, adds every current fault whose time is later than
        /// the archive file's last write time, and rewrites the archive. Example: archive last
        /// written at 10:00 and faults at 09:30 and 10:15, so only 10:15 is added. Entries are
        /// copied; FaultData keeps them. A FaultTime that DateTime.Parse cannot read, using the
        /// current culture, or a missing archive file throws, which is caught and returns false
        /// before anything is written.
        /// </summary>
        internal bool AutoArchive()
        {
            bool aResult = true;

            try
            {
                // Archivierte Daten abholen
                List<FaultEntry> aFaultList = new List<FaultEntry>();

                read(ref aFaultList, myArchiveBaseName);

                // Alle Datensätze vergleichen
                for (int e = 0; e < FaultData.Count; e++)
                {
                    // Verarbeitungszeitpunkt berechnen
                    DateTime aDateTime = DateTime.Parse(FaultData[e].FaultTime);

                    // Differenz zur letzten Änderung des Archivs
                    TimeSpan aStamp = aDateTime - File.GetLastWriteTime(myArchiveBaseName);

                    // Datensatz neuer als das Archiv?
                    if (aStamp.TotalMilliseconds > 0)
                    {
                        // Datensatz ins Archiv verschieben
                        aFaultList.Add(FaultData[e]);
                    }
                }

                // Archivierte Daten speichern
                save(aFaultList, myArchiveBaseName);
            }
            catch (Exception)
            {
                aResult = false;
            }

            return aResult;
        }

        #endregion

        /// <summary>
        /// Function to read the database from the given file name
        /// </summary>
        /// <param name="theList">list to fill</param>
        /// <param name="theFileName">The database name</param>
        private void read(ref List<FaultEntry> theList, string theFileName)
        {
            // Appends to the caller's list rather than replacing it; a null XmlResolver keeps Load
            // from fetching external DTDs or entities.
            XmlDataDocument aTmpXmlDocument = new System.Xml.XmlDataDocument();
            aTmpXmlDocument.XmlResolver = null;
            aTmpXmlDocument.Load(theFileName);

            theList.AddRange(getFaultsFromDocument(aTmpXmlDocument));

            myXmlDocument = aTmpXmlDocument;
        }

        /// <summary>
        /// Function to read the database from the given file name
        /// </summary>
        /// <param name="theFileName">The database name</param>
        private List<FaultEntry> read(string theFileName)
        {
            // Returns a new list, which InitModel assigns directly to FaultData.
            List<FaultEntry> aList = new List<FaultEntry>();

            XmlDataDocument aTmpXmlDocument = new System.Xml.XmlDataDocument();
            aTmpXmlDocument.XmlResolver = null;
            aTmpXmlDocument.Load(theFileName);

            aList = getFaultsFromDocument(aTmpXmlDocument).ToList();
            myXmlDocument = aTmpXmlDocument;

            return aList;
        }

        private IList<FaultEntry> getFaultsFromDocument(XmlDataDocument theDoc)
        {
            IList<FaultEntry> aList = new List<FaultEntry>();

            // Each child of the root is one fault, and each field is taken from its first child
            // element named by the FaultEntry constants. Type and code are stored as the enums'
            // integer values, and the flags as text that bool.Parse accepts.
            XmlNodeList aNodeList = theDoc.DocumentElement.ChildNodes;

            foreach (XmlNode aFaultEntry in aNodeList)
            {
                FaultEntry aFault = new FaultEntry();

                // A missing element or text that the long, int or bool parser rejects throws, and
                // the exception leaves this method and its caller.
                aFault.ClientID = long.Parse(aFaultEntry.SelectNodes(FaultEntry.ClientIDName)[0].InnerText);
                aFault.ClientDescription = aFaultEntry.SelectNodes(FaultEntry.ClientDescriptionName)[0].InnerText;
                aFault.UnitID = long.Parse(aFaultEntry.SelectNodes(FaultEntry.UnitIDName)[0].InnerText);
                aFault.UnitDescription = aFaultEntry.SelectNodes(FaultEntry.UnitDescriptionName)[0].InnerText;
                aFault.FaultID = long.Parse(aFaultEntry.SelectNodes(FaultEntry.FaultIDName)[0].InnerText);
                aFault.FaultTime = aFaultEntry.SelectNodes(FaultEntry.FaultTimeName)[0].InnerText;
                aFault.FaultType = (Type.InfoType)int.Parse(aFaultEntry.SelectNodes(FaultEntry.FaultTypeName)[0].InnerText);
                aFault.FaultCode = (Result)int.Parse(aFaultEntry.SelectNodes(FaultEntry.FaultCodeName)[0].InnerText);
                aFault.FaultDescription = aFaultEntry.SelectNodes(FaultEntry.FaultDescriptionName)[0].InnerText;
                aFault.IsAccepted = bool.Parse(aFaultEntry.SelectNodes(FaultEntry.IsAcceptedName)[0].InnerText);
                aFault.AcceptTime = aFaultEntry.SelectNodes(FaultEntry.AcceptTimeName)[0].InnerText;
                aFault.IsVisible = bool.Parse(aFaultEntry.SelectNodes(FaultEntry.IsVisibleName)[0].InnerText);

                aList.Add(aFault);
            }

            return aList;
        }

        /// <summary>
        /// Function to log a string in the log file
        /// </summary>
        /// <param name="theString">The string to be logged</param>
        public void log(string theString)
        {
            string[] aLines = { theString };
            // WriteAllLines replaces the file on each call, so the log holds only the latest
            // message.
            File.WriteAllLines(myLogFileName, aLines);
        }

        #endregion
        #endregion

        /// <summary>
        /// Creates a backup of the current active database
        /// </summary>
        /// <returns>true, if OK</returns>
        private bool backupDatabase()
        {
            bool aResult = true;

            // get the directory of the database files
            string aInstallDir = CurrentSettings.DatabaseDirectory;
            // The backup is a sibling directory named after the database directory plus a suffix,
            // so D gives D_archiv.
            string aBackupDir = aInstallDir + "_archiv";

            try
            {
                if (Directory.Exists(aBackupDir))
                {
                    // The previous backup is deleted before copying, so a failed copy leaves only
                    // the files copied so far and returns false.
                    Directory.Delete(aBackupDir, true);
                }

                if (!Directory.Exists(aBackupDir))
                {
                    Directory.CreateDirectory(aBackupDir);

                    File.Copy(aInstallDir + @"\" + Data, aBackupDir + @"\" + Data);
                    File.Copy(aInstallDir + @"\" + Archive, aBackupDir + @"\" + Archive);
                    File.Copy(aInstallDir + @"\" + Info, aBackupDir + @"\" + Info);
                }
            }
            catch (Exception)
            {
                aResult = false;
            }

            return aResult;
        }

        /// <summary>
        /// Creates a new database
        /// </summary>
        /// <returns>true, if ok</returns>
        private bool createDatabase()
        {
            // Writes all three files unconditionally, replacing existing content. On failure it
            // shows a blocking warning dialog and returns false.
            try
            {
                File.WriteAllText(myInfoBaseName, @"<Info></Info>");
                File.WriteAllText(myFaultsBaseName, string.Format(@"<{0}></{0}>", FaultEntry.NodesName));
                File.WriteAllText(myArchiveBaseName, string.Format(@"<{0}></{0}>", FaultEntry.NodesName));
            }
            catch (Exception aException)
            {
                MessageBox.Show(aException.Message, "Ausnahmefehler", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            return true;
        }

        /// <summary>
        /// restores the current active database from the backup
        /// </summary>
        /// <returns>true, if ok</returns>
        private bool RestoreDatabase()
        {
            // Deletes the whole database directory, including any other files in it, before
            // copying the three files back from the backup directory. A failed copy leaves it
            // partly restored. Either outcome is logged with a timestamp, which replaces the log
            // file.
            bool aResult = true;

            string aInstallDir = CurrentSettings.DatabaseDirectory;
            string aBackupDir = aInstallDir + "_archiv";

            try
            {
                if (Directory.Exists(aInstallDir))
                {
                    Directory.Delete(aInstallDir, true);
                }

                if (!Directory.Exists(aInstallDir))
                {
                    Directory.CreateDirectory(aInstallDir);

                    File.Copy(aBackupDir + @"\" + Data, aInstallDir + @"\" + Data);
                    File.Copy(aBackupDir + @"\" + Archive, aInstallDir + @"\" + Archive);
                    File.Copy(aBackupDir + @"\" + Info, aInstallDir + @"\" + Info);
                }
            }
            catch (Exception)
            {
                aResult = false;
            }

            string aMessage = aResult ? "Database restored from backup at {0}" : "Restoring the database from backup failed at {0}";
            string aTimeStamp = string.Empty;
            new TimeDate().GetFormatted(FormatDateTime.DateTimeComplete, out aTimeStamp);

            log(string.Format(aMessage, aTimeStamp));

            return aResult;
        }

        /// <summary>
        /// saves this objects data
        /// </summary>
        private void save()
        {
            // Writes the complete fault list, hidden and accepted entries included, to the Data
            // file.
            save(FaultData, myFaultsBaseName);
        }

        /// <summary>
        /// writes the database in the given file
        /// </summary>
        /// <param name="theList">le list to save</param>
        /// <param name="theFileName">Filename to save to</param>
        private void save(List<FaultEntry> theList, string theFileName)
        {
            // Builds a fresh document and passes it by ref to toXml, because XmlDocument only
            // accepts child nodes created by that same document.
            myXmlDocument = new System.Xml.XmlDataDocument();
            myXmlDocument.LoadXml(string.Format(@"<{0}></{0}>", FaultEntry.NodesName));
            for (int e = 0; e < theList.Count; e++)
            {
                myXmlDocument.ChildNodes[0].AppendChild(theList[e].toXml(ref myXmlDocument));
            }

            // Overwrites the target file. If Save throws, the built document remains in
            // myXmlDocument and the exception reaches the caller.
            myXmlDocument.Save(theFileName);

            // Resets the scratch document to an empty root so no entry nodes are kept after the
            // write.
            myXmlDocument = new System.Xml.XmlDataDocument();
            myXmlDocument.LoadXml(string.Format(@"<{0}></{0}>", FaultEntry.NodesName));
        }
    }
}
