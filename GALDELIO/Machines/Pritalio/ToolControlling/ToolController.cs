/*
 * Keeps track of which magazine spot and which tool instance sit in the spindle of a
 * PritalioController, and sends every tool change through a ToolExchange strategy chosen from the
 * machine's TypeOfToolExchange, paired with a MillingDepthAdjuster. The active spot number and the
 * magazine live in the machine's PritalioSettings rather than here, so much of this class wraps
 * shared settings state and saves it when it changes. The ExchangeTool overloads first make sure
 * the strategy and a defined magazine exist, loading the TLS file when the magazine is empty, then
 * leave dispense mode and delegate. SetCurrentlyLoadedTool and SyncToolParameters then push the
 * tool's task times and speeds into the settings and the machine. A restore file named per machine
 * lets this state be written to disk and read back, and further helpers cover clamps, reference
 * hole drilling and transaction ids.
 */
using System;
using System.Collections.Generic;
using GALDELIO.Core.Utility;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.Client.InfoEventHandling;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts;

using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.IContracts.EventArgs;
using System.Windows.Forms;
using GALDELIO.Machines.Pritalio.UI;
using GALDELIO.Machines.Pritalio.SettingsManagement;
using System.IO;
using GALDELIO.Machines.Pritalio.StateControlling.Messages;
using GALDELIO.Machines.Pritalio.TOOLCONTROLLING.ToolHoldeMagazineHandling;
using GALDELIO.Machines.Pritalio.KernelInfo;
using GALDELIO.Machines.Pritalio.Common;
using TOOL = GALDELIO.Core.ToolLibrary.ToolInstance;
using GALDELIO.Machines.Pritalio.HOLEDETECT;
using GALDELIO.Machines.Pritalio.Auxiliaries;
using GALDELIO.Machines.Pritalio.Auxiliaries.ToolClampControllers;
using GALDELIO.Machines.Pritalio.StateControlling.TransactionHandling;

namespace GALDELIO.Machines.Pritalio.ToolControlling
{
    /// <summary>
    /// One instance works on one PritalioController, whose info event it subscribes to during
    /// construction, and whose settings hold most of the state this class reads and writes.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ToolController
	{
		#region fields

        /// <summary>
        /// Marker that SyncWithToolLibrary writes into the tool, GUID and class id of a spot whose
        /// tool instance is no longer found in a library that has materials.
        /// </summary>
        public static string EmptyToolHolder = "NONE";
        public static string UnknownToolInToolHolder = "UNKNOWN";

		/// <summary>
		/// Assigned in initToolController and also created on demand by Log, so both paths write to
		/// the same file name.
		/// </summary>
		private LogFile m_Log;

		/// <summary>
		/// Width and depth of the last adjustment; setCurrentToolValuesToDefault puts both to -1.
		/// </summary>
		private double m_CurrentAdjustedWidthValue_mm;
		private double m_CurrentAdjustedDepthValue_mm;
		/// <summary>
		/// Cached ramp offset, refreshed from the loaded tool or the active magazine spot each time
		/// ActiveToolOffsetOnRamp_mm is read.
		/// </summary>
		private double m_ActiveToolOffsetOnRamp_mm;
		/// <summary>
		/// Reset to -9999, far outside the 0 that the active ramp offset is reset to.
		/// </summary>
		private double m_LastUsedToolOffsetOnRamp_mm;
		/// <summary>
		/// Reset to -1 together with the adjusted width and depth.
		/// </summary>
		private double m_LastUsedDistanceForMillingDepthAdjustment_mm;

		/// <summary>
		/// Height with a Specified flag in XML-serialiser style; the flag becomes true only through
		/// the ActiveToolAdjustedHeight setter and is cleared by a reset or by setting a spot id of
		/// zero or below.
		/// </summary>
		private double m_ActiveToolAdjustedHeight;
		private bool m_ActiveToolAdjustedHeightSpecified;

		/// <summary>
		/// Starts from the machine type in initToolController and is overwritten when a restore
		/// configuration is applied.
		/// </summary>
		ToolExchangeState m_ToolExchangeState;

		#endregion

		#region properties

		/// <summary>
		/// Creates the log on first use if no instance was assigned yet.
		/// </summary>
		internal LogFile Log
		{
            [System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				if (m_Log == null)
				{
					m_Log = new LogFile("ToolController.txt");
				}
				return m_Log;
			}
		}

        /// <summary>
        /// Has no storage of its own: reads and writes go to PritalioSettings, so the magazine is
        /// loaded and saved with the machine settings. Without a controller or settings the getter
        /// yields null and the setter does nothing, which is why code here tests for null after
        /// assigning.
        /// </summary>
        public ToolHolderMagazine ToolHolderMagazine
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                if (m_Pritalio != null && m_Pritalio.PritalioSettings != null)
                {
                    return m_Pritalio.PritalioSettings.ToolHolderMagazine;
                }
                return null;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            set
            {
                if (m_Pritalio != null && m_Pritalio.PritalioSettings != null)
                {
                    m_Pritalio.PritalioSettings.ToolHolderMagazine = value;
                }
            }
        }


        public double CurrentAdjustedWidthValue_mm
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return m_CurrentAdjustedWidthValue_mm;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            set
            {
                m_CurrentAdjustedWidthValue_mm = value;
            }
        }

        public double CurrentAdjustedDepthValue_mm
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return m_CurrentAdjustedDepthValue_mm;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            set
            {
                m_CurrentAdjustedDepthValue_mm = value;
            }
        }


		/// <summary>
		/// the lengh added to the tool for lifting it onto the magazine ramp in order to find the next tool.
		/// </summary>
        public double ActiveToolOffsetOnRamp_mm
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                // A loaded tool instance wins; otherwise the active spot is read only when it is a
                // valid 1-based index. E.g. ActiveToolId 3 with Count 8 and MaxToolPositions 8
                // reads spot 3, while -1 or 9 leaves the cached value as it is.
                if (this.CurrentlyLoadedTool != null)
                {
                    this.m_ActiveToolOffsetOnRamp_mm = this.CurrentlyLoadedTool.OffsetOnRamp;
                }
                else
                {
                    if (ActiveToolId > 0 && ToolHolderMagazine != null &&
                        ActiveToolId <= ToolHolderMagazine.MaxToolPositions  &&
                        ActiveToolId <= ToolHolderMagazine.Count)
                    {
                        m_ActiveToolOffsetOnRamp_mm = ToolHolderMagazine[ActiveToolId].OffsetOnRamp_mm;
                    }
                }
                return this.m_ActiveToolOffsetOnRamp_mm;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            set
            {
                // Writes through to the tool instance and to the magazine spot, so both sources
                // the getter reads from hold the same value.
                this.m_ActiveToolOffsetOnRamp_mm = value;

                if (this.CurrentlyLoadedTool != null)
                {
                    this.CurrentlyLoadedTool.OffsetOnRamp = this.m_ActiveToolOffsetOnRamp_mm;
                }
                if (ActiveToolId > 0 && ToolHolderMagazine != null &&
                    ActiveToolId <= ToolHolderMagazine.MaxToolPositions &&
                    ActiveToolId <= ToolHolderMagazine.Count)
                {
                    ToolHolderMagazine[ActiveToolId].OffsetOnRamp_mm = m_ActiveToolOffsetOnRamp_mm;
                }
            }
        }

        public double LastUsedToolOffsetOnRamp_mm
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return m_LastUsedToolOffsetOnRamp_mm;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            set
            {
                m_LastUsedToolOffsetOnRamp_mm = value;
            }
        }


        public double LastUsedDistanceForMillingDepthAdjustment_mm
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return m_LastUsedDistanceForMillingDepthAdjustment_mm;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            set
            {
                m_LastUsedDistanceForMillingDepthAdjustment_mm = value;
            }
        }

        public double ActiveToolAdjustedHeight
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get { return m_ActiveToolAdjustedHeight; }
            [System.Diagnostics.DebuggerNonUserCode()]
            set
            {
                // Assigning through this setter marks the height as specified and raises
                // ActiveToolAdjustedHeightChanged; writing the field directly, as the reset does,
                // raises nothing.
                m_ActiveToolAdjustedHeight = value;
                m_ActiveToolAdjustedHeightSpecified = true;

                if (ActiveToolAdjustedHeightChanged != null)
                {
                    ActiveToolAdjustedHeightChanged(this, new EventArgs());
                }
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool ActiveToolAdjustedHeightSpecified
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return m_ActiveToolAdjustedHeightSpecified;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            set
            {
                // Only false is taken: the flag can be cleared from outside but set only by
                // assigning a height.
                if (!value) m_ActiveToolAdjustedHeightSpecified = false;
            }
        }

        public ToolExchangeState ToolExchangeState
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return m_ToolExchangeState;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            set
            {
                m_ToolExchangeState = value;
            }
        }

        internal event System.EventHandler ActiveToolAdjustedHeightChanged;

		#endregion

		#region event handling

		/// <summary>
		/// Backing delegate for the public accessors below; raised after a TLS file has been read
		/// and when the machine reports SyncWithToolHolderMagazine.
		/// </summary>
		private event EventHandler<GALDELIO.Core.IContracts.EventArgs.EventArgs> ToolHolderMagazineUpdatedEvent;
        public event EventHandler<GALDELIO.Core.IContracts.EventArgs.EventArgs> ToolHolderMagazineUpdated
		{
            [System.Diagnostics.DebuggerNonUserCode()]
			add { ToolHolderMagazineUpdatedEvent += value; }
            [System.Diagnostics.DebuggerNonUserCode()]
			remove { ToolHolderMagazineUpdatedEvent -= value; }
		}


        [System.Diagnostics.DebuggerNonUserCode()]
		public void fireToolHolderMagazineUpdated()
		{
			// Checks for subscribers, because invoking a null delegate throws.
			if (ToolHolderMagazineUpdatedEvent != null)
			{
				ToolHolderMagazineUpdatedEvent(this, new GALDELIO.Core.IContracts.EventArgs.EventArgs());
			}
		}
		#endregion

		#region members/properties



		/// <summary>
		/// Set together with the exchange strategy in createToolExchange, or to
		/// MillingDepthAdjusterNone when there is no controller.
		/// </summary>
		private MillingDepthAdjuster m_MillingDepthAdjuster;
        public MillingDepthAdjuster MillingDepthAdjuster
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get { return m_MillingDepthAdjuster; }
            [System.Diagnostics.DebuggerNonUserCode()]
            set { m_MillingDepthAdjuster = value; }
        }

		private System.Windows.Forms.ListView m_listView;
        public System.Windows.Forms.ListView ListView
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get { return m_listView; }
            [System.Diagnostics.DebuggerNonUserCode()]
            set { m_listView = value; }
        }

		private ToolExchange m_ToolExchange;
        public ToolExchange ToolExchange
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get { return m_ToolExchange; }
        }

        protected bool m_IsSilentMode;

        /// <summary>
        /// If a tool exchange information is inserted manually by this tp tool script command
        /// paths to tool files for setter/taster or to put back the tool does not need to be known,
        /// because there is no picking up/putting back of a tool here !!!
        /// </summary>
        internal bool IsSilentMode
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get { return m_IsSilentMode; }
            // Goes through SetSilentMode so both ways of switching share the same code.
            [System.Diagnostics.DebuggerNonUserCode()]
            set { SetSilentMode(value); }
        }

        /// <summary>
        /// If a tool exchange information is inserted manually by this tp tool script command
        /// paths to tool files for setter/taster or to put back the tool does not need to be known,
        /// because there is no picking up/putting back of a tool here !!!
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public Result SetSilentMode(bool isSilentMode)
        {
            try
            {
                m_IsSilentMode = isSilentMode;
                return Result.RES_OK;
            }
            catch
            {
                return Result.TOOL_EXCHANGE_SILENTMOD_NOT_SWITCHABLE;
            }
        }

		private PritalioController m_Pritalio;
        public PritalioController Pritalio
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get { return m_Pritalio; }
        }

	    /// <summary>
	    /// Silent mode is switched on automatically only when the controller reports
	    /// HostApplication.BoardMaster as its host; a null controller gives false.
	    /// </summary>
	    [System.Diagnostics.DebuggerNonUserCode()]
	    public ToolController(PritalioController thePritalio)
        {
			m_ToolExchange = null;

            bool isSilentMode = false;
            if (thePritalio != null && thePritalio.Host == HostApplication.BoardMaster)
            {
                isSilentMode = true;
            }

            initToolController(thePritalio, isSilentMode);
        }

        /// <summary>
        /// Lets the caller choose silent mode directly, without the host check.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
	    public ToolController(PritalioController thePritalio, bool isSilentMode)
        {
			m_ToolExchange = null;

            initToolController(thePritalio, isSilentMode);
        }



		/// <summary>
		/// Name of the TLS file last read into the magazine; ReadTLSFile rereads when the settings
		/// name a different file, and the name is emptied when loading fails or there is no
		/// exchange.
		/// </summary>
		private string m_LastLoadedTLS;

		private GALDELIOToolLibrary m_ToolLibrary;
        public GALDELIOToolLibrary ToolLibrary
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get { return m_ToolLibrary; }
            [System.Diagnostics.DebuggerNonUserCode()]
            set { m_ToolLibrary = value; }
        }


        [System.Diagnostics.DebuggerNonUserCode()]
	    private void initToolController(PritalioController thePritalio, bool isSilentMode)
        {
            this.m_IsSilentMode = isSilentMode;

            // Runs before m_Pritalio is assigned, so on a first construction the ActiveToolId
            // setter finds no controller and leaves the spot stored in the settings untouched, and
            // the null CurrentlyLoadedTool never reaches the head check.
            this.setCurrentToolValuesToDefault();
            this.m_Log = new LogFile("ToolController.txt");

			if (thePritalio != null)
            {
                m_Pritalio = thePritalio;
                // Subscribed before the magazine is read, so SyncWithToolHolderMagazine infos
                // raised from here on are forwarded as ToolHolderMagazineUpdated.
                m_Pritalio.EventsAndMessages.PritalioControllerInfo += new EventHandler<InfoEventArgs>(Pritalio_OnInfo);
                // initToolMagazine and createToolExchange both read m_Pritalio, so they must
                // follow the assignment above.
                initToolMagazine();
                createToolExchange();

                // Stays Unknown until restoreFromConfiguration runs, which keeps
                // AskingForActiveToolNeeded true.
                m_LastRestoredFrom = RestoreConfiguration.RestoredFrom.Unknown;

                // Automatic exchange on a Pritalio_SMCU4 starts as if the tool sits in the
                // magazine with the clamp closed; every other machine starts SAFE. A restore
                // configuration can override either.
                if (thePritalio.HasAutoToolExchange == true &&
                     m_Pritalio is Pritalio_SMCU4)
                {
                    this.m_ToolExchangeState = ToolExchangeState.InMagazineWithClampClosed;
                }
                else
                {
                    this.m_ToolExchangeState = ToolExchangeState.SAFE;
                }
            }
            else
            {
                m_ToolExchange = null;
                m_Pritalio = null;
                // Only the no-op depth adjuster is created here, so ExchangeAndAdjust has an
                // adjuster to call.
                m_MillingDepthAdjuster = new MillingDepthAdjusterNone(this);
            }
        }


        /// <summary>
        /// Clears all values that belong to the tool in the spindle. ActiveToolId goes through its
        /// setter, so with a controller present the -1 reaches ToolExchangeSettings and may be
        /// saved, while the other values are written to fields and raise no events.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        internal void setCurrentToolValuesToDefault()
        {
            ActiveToolId = -1;
            CurrentlyLoadedTool = null;
            // -1 cast to the enum stands for no known shape.
            m_CurrentToolAngle = (ToolShapeType)(-1);
            m_ActiveToolAdjustedHeight = 0;
            m_LastUsedDistanceForMillingDepthAdjustment_mm = -1;
            m_CurrentAdjustedWidthValue_mm = -1;
            m_CurrentAdjustedDepthValue_mm = -1;
            m_ActiveToolAdjustedHeightSpecified = false;
            m_LifeCycleOfCurrentTool = 0;
            m_ActiveToolOffsetOnRamp_mm = 0;
            m_LastUsedToolOffsetOnRamp_mm = -9999;
            m_LastRestoredFrom = RestoreConfiguration.RestoredFrom.Unknown;

        }


		#endregion

		#region pritalio/defaults

	    [System.Diagnostics.DebuggerNonUserCode()]
	    private void initToolMagazine()
		{
            // With an exchange type, makes sure a magazine exists, loads it from the TLS file when
            // empty and then pads it with empty spots up to MaxToolPositions; with None the
            // magazine is removed from the settings.
            if (m_Pritalio.TypeOfToolExchange != ToolExchangeType.None)
			{
				
					if (ToolHolderMagazine == null)
					{
						ToolHolderMagazine = new ToolHolderMagazine(m_Pritalio.MaxToolPositions);
					}

					// try/finally makes the padding below run even when loading throws; the
					// exception still reaches the constructor.
					try
					{
						if (m_Pritalio.PritalioSettings != null)
						{
							if (LoadToolHolderMagazineSettings() != Result.RES_OK)
							{
								m_LastLoadedTLS = string.Empty;
							}
						}
						else
						{
							m_LastLoadedTLS = string.Empty;
						}
					}
					finally
					{
                        //in den settings ist die toolholdermagazine eventuell 
                        //in der configuration nicht ausgefüllt.
                        //Dann kommen hier nur Warnungen die sich so beheben lassen

                        while (ToolHolderMagazine != null && ToolHolderMagazine.Count < m_Pritalio.MaxToolPositions)
                        {
                            // E.g. MaxToolPositions 10 with 6 spots read adds 4 empty spots, so
                            // indexes 1 to 10 can all be read afterwards.
                            ToolHolderMagazine.AddMagazineSpot(new ToolHolderMagazineSpot());
                        }
					}
				
			}
			else
			{
				// Without an exchange type nothing counts as loaded and the settings hold no
				// magazine.
				m_LastLoadedTLS = string.Empty;
				ToolHolderMagazine = null;
			}
		}


        /// <summary>
        /// File name without directory; AddPathInformation adds it. E.g. ShortMachineName M gives
        /// restore_M.xml, and a Pritalio_SMCU4 with serial number 42 gives restore_M_42.xml, so
        /// machines of the same type keep separate files.
        /// </summary>
        public string RestoreFileName
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                if (m_Pritalio == null)
                {
                    return "restore.xml";
                }
                else if (m_Pritalio is Pritalio_SMCU4 == true
                         && string.IsNullOrEmpty(m_Pritalio.PritalioSettings.SerialNumber) == false)
                {
                    return string.Format("restore_{0}_{1}.xml", m_Pritalio.ShortMachineName, m_Pritalio.PritalioSettings.SerialNumber);
                }
                return string.Format("restore_{0}.xml", m_Pritalio.ShortMachineName);
            }
        }


        [System.Diagnostics.DebuggerNonUserCode()]
		internal void readRestoreConfigFromFile(out RestoreConfiguration aConfig, out bool isConfigFound)
		{
			// Cleared up front so the early return for a missing file gives null.
			aConfig = null;

            string aRestoreFilePath = this.RestoreFileName;
			m_Pritalio.AddPathInformation(ref aRestoreFilePath);
			
			if (!File.Exists(aRestoreFilePath))
			{
				isConfigFound = false;
				return;
			}

            // isConfigFound is true only when the file exists, readRestoreFile reports success and
            // the configuration is not null; with false, aConfig is not to be used.
            bool isConfigRead = RestoreConfiguration.readRestoreFile(aRestoreFilePath, m_Pritalio, out aConfig);
			
			if (!isConfigRead || aConfig == null)
			{
				isConfigFound = false;
				return;
			}

			isConfigFound = true;
		}


        [System.Diagnostics.DebuggerNonUserCode()]
		internal void checkToolForSafeStateNeeded()
		{
			// Asks the strategy for a tool only when no spot is active and no instance is loaded;
			// spot 0 counts as active here because the test is >= 0.
			if (ActiveToolId >= 0 || m_CurrentlyLoadedTool != null) return;
			this.m_ToolExchange.ToolForSafeStateNeeded();
		}



        [System.Diagnostics.DebuggerNonUserCode()]
		internal bool restoreFromConfiguration(RestoreConfiguration theConfig)
		{
			if (theConfig == null) return false;

            // Goes through the public setters, so the spot is written to the settings and maybe
            // saved. It is set first so the ramp offset setter below writes into the restored
            // spot.
            ActiveToolId = theConfig.ActiveToolId;
            CurrentAdjustedWidthValue_mm = theConfig.CurrentAdjustedWidth_mm;
            CurrentAdjustedDepthValue_mm = theConfig.CurrentAdjustedDepth_mm;
            LastUsedDistanceForMillingDepthAdjustment_mm = theConfig.LastDistanceUsedForMillingDepthAdjustment_mm;
            // The saved LastOffsetUsedForMillingDepthAdjustment_mm becomes the active ramp offset,
            // for the tool instance and the magazine spot alike.
            ActiveToolOffsetOnRamp_mm = theConfig.LastOffsetUsedForMillingDepthAdjustment_mm;
            // Without a stored height the flag keeps its value, which the ActiveToolId setter has
            // already cleared for a spot of zero or below.
            if (theConfig.ActiveToolAdjustedHeightSpecified == true)
            {
                ActiveToolAdjustedHeight = theConfig.ActiveToolAdjustedHeight;
            }
            if (m_Pritalio.Pen != null)
            {
                m_Pritalio.Pen.CurrentToolType = theConfig.ToolType;
            }
            this.ToolExchangeState = theConfig.ToolExchangeState;

            // Restoring from Flash, Counter or FileWithCorrectChecksum lets
            // AskingForActiveToolNeeded return false on an SPritalio_SMCU4_AutoToolExchange.
            this.m_LastRestoredFrom = theConfig.TypeOfRestoring;


            return true;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        internal Result saveRestoreConfig(RestoreConfiguration theConfig)
        {
			// A null configuration saves nothing and still returns RES_OK.
			if (theConfig != null)
			{
                string aRestoreFilePath = this.RestoreFileName;
				m_Pritalio.AddPathInformation(ref aRestoreFilePath);
				bool isSaved = theConfig.SaveRestoreFile(m_Pritalio, aRestoreFilePath);
				if (!isSaved)
				{
					return Result.CANNOT_SAVE_RESTORE_FILE;
				}
			}

            return Result.RES_OK;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        internal void deleteRestoreConfig()
        {
            // A neutral configuration, spot -1 and state SAFE, is handed to SaveRestoreFile with
            // an empty path before the file on disk is deleted.
            RestoreConfiguration aDeleteConfig = new RestoreConfiguration();
            aDeleteConfig.ActiveToolId = -1;
            aDeleteConfig.ToolExchangeState = ToolExchangeState.SAFE;
            aDeleteConfig.SaveRestoreFile(m_Pritalio, string.Empty);
            string path;
            path = this.RestoreFileName;
            m_Pritalio.AddPathInformation(ref path);
            if (File.Exists(path))
            {
                // An exception from File.Delete is caught here, so this step never throws to the
                // caller.
                try
                {
                    File.Delete(path);
                }
                catch (Exception e)
                {

                }
            }
		}

        [System.Diagnostics.DebuggerNonUserCode()]
	    private void createToolExchange()
        {
            // Only FROMSIDE gets MillingDepthAdjusterS63 and only FROMSIDE_WITHHELPER on an
            // H100Pritalio gets MillingDepthAdjuster_H100. Any type without a case, None included,
            // leaves both fields as they were, which initToolExchangeIfNecessary sees as a null
            // m_ToolExchange.
            switch (m_Pritalio.TypeOfToolExchange)
            {
                case ToolExchangeType.TOPDOWN:
                    {
                        m_ToolExchange = new ToolExchangeTopDown(this);
                        m_MillingDepthAdjuster = new MillingDepthAdjusterNone(this);
                        break;
                    }
                case ToolExchangeType.FROMSIDE:
                    {
                        m_ToolExchange = new ToolExchangeFromSide(this);
                        m_MillingDepthAdjuster = new MillingDepthAdjusterS63(this);
                        break;
                    }
                case ToolExchangeType.MANUAL:
                    {
                        m_ToolExchange = new ToolExchangeManual(this);
                        m_MillingDepthAdjuster = new MillingDepthAdjusterNone(this);
                        break;
                    }
                case ToolExchangeType.FROMSIDE_WITHHELPER:
                    {
                        m_ToolExchange = new ToolExchangeWithAuxiliaryClamp(this);
                        if (m_Pritalio is H100Pritalio)
                        {
                            m_MillingDepthAdjuster = new MillingDepthAdjuster_H100(this);
                        }
                        else
                        {
                            m_MillingDepthAdjuster = new MillingDepthAdjusterNone(this);
                        }
                        break;
                    }
            }
        }


        [System.Diagnostics.DebuggerNonUserCode()]
        private void Pritalio_OnInfo(object theSender, InfoEventArgs theEventArgs)
		{
            // Only this info code is forwarded; all others are ignored here.
            if (theEventArgs.InfoCode == PritalioInfoCodes.SyncWithToolHolderMagazine)
            {
                fireToolHolderMagazineUpdated();
            }
        }

        /// <summary>
        /// Saves the Benutzerdefinierte nutzdaten. 
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public Result SaveToolHolderMagazineSettings()
        {
            // The magazine is part of PritalioSettings, so this saves the whole settings object.
            if (m_Pritalio == null || m_Pritalio.PritalioSettings == null)
            {
                return Result.PRITALIO_NO_PHYSIKAL_SETTINGS;
            }

            return m_Pritalio.PritalioSettings.SaveSettings();
        }


        /// <summary>
        /// Loads the Benutzerdefinierte nutzdaten. 
        /// </summary>
        /// <returns></returns>
        [System.Diagnostics.DebuggerNonUserCode()]
        public Result LoadToolHolderMagazineSettings()
		{
			// A magazine with at least one spot is kept as it is. A missing or empty one is read
			// from the TLS file with the force flag, so the last-loaded name is not compared, and
			// on success written back to the settings. The save result is not part of the return
			// value.
			if (this.ToolHolderMagazine == null || this.ToolHolderMagazine.Count < 1)
			{
				Result aRes = ReadTLSFile(true);
				if (aRes == Result.RES_OK)
				{
					SaveToolHolderMagazineSettings();
				}
				return aRes;
			}

			return Result.RES_OK;
		}


        [System.Diagnostics.DebuggerNonUserCode()]
        private Result ReadTLSFile(bool theForceRead)
        {

            // The magazine setter stores into the settings, so without settings the magazine stays
            // null and the check below returns.
            if (ToolHolderMagazine == null)
            {
                ToolHolderMagazine = new ToolHolderMagazine(m_Pritalio.MaxToolPositions);
            }

            if (ToolHolderMagazine == null)
            {
                return Result.PRITALIO_NO_PEN_SETTINGS;
            }

            // Rereads when forced or when the settings name a different file than the one last
            // read.
            if (theForceRead || m_LastLoadedTLS != m_Pritalio.PritalioSettings.TLSFile)
			{
				for (int nInd=1;nInd<=ToolHolderMagazine.Count;nInd++)
				{
					ToolHolderMagazineSpot aHMS=ToolHolderMagazine[nInd];
				}
                Result aRes = getPathAndReadTLS();
                if (aRes == Result.RES_OK)
                {
                    // Remembering the name makes a later call without force skip the read.
                    m_LastLoadedTLS = m_Pritalio.PritalioSettings.TLSFile;
                    return Result.RES_OK;
                }
                else
                {
                    // After a failed read the name is forgotten only when the magazine is still
                    // empty, so a magazine filled by an earlier read still counts as loaded.
                    if (ToolHolderMagazine.Count <= 0)
                    {
                        m_LastLoadedTLS = string.Empty;
                    }
                    return aRes;
                }
            }
            return Result.RES_OK;
        }







		private static object WriteTlsFileLock = new object();




        /// <summary>
        /// Gets or sets an aktuelles werkzeug. 
        /// </summary>
        /// <value>The an aktuelles werkzeug.</value>
        public int ActiveToolId
        {
            // Stored in ToolExchangeSettings.ActiveToolSpot, not in this object, so it is kept
            // with the settings file. -1 means no tool and is also returned when settings are
            // missing; magazine lookups here use only values above 0.
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                if (this.m_Pritalio == null || this.m_Pritalio.PritalioSettings == null ||
                    this.m_Pritalio.PritalioSettings.ToolExchangeSettings == null)
                {
                    return -1;
                }
                return this.m_Pritalio.PritalioSettings.ToolExchangeSettings.ActiveToolSpot;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            internal set
            {
                if (this.m_Pritalio != null && this.m_Pritalio.PritalioSettings != null && 
                    this.m_Pritalio.PritalioSettings.ToolExchangeSettings != null)
                {
                    this.m_Pritalio.PritalioSettings.ToolExchangeSettings.ActiveToolSpot = value;
                    // Saves the settings only when ShouldSerializeActiveToolSpot reports that the
                    // value belongs in the file.
                    if (this.m_Pritalio.PritalioSettings.ToolExchangeSettings.ShouldSerializeActiveToolSpot() == true)
                    {
                        this.m_Pritalio.PritalioSettings.SaveSettings();
                    }

                }
                // A spot of zero or below clears the adjusted-height flag, also when there are no
                // settings.
                if (value <= 0)
                {
                    m_ActiveToolAdjustedHeightSpecified = false;
                }

            }
        }



        private TOOL m_CurrentlyLoadedTool;
        public TOOL CurrentlyLoadedTool
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get { return this.m_CurrentlyLoadedTool; }
            [System.Diagnostics.DebuggerNonUserCode()]
            internal set 
            {

                // Loading a real tool while the dispenser head is active switches the head to
                // MillDrill first; null never touches the head. The head's result is not checked
                // here.
                if (value != null &&
                    this.m_Pritalio.Head != null &&
                    this.m_Pritalio.Head.ActiveHead == HeadTypes.Dispenser)
                {
                    this.m_Pritalio.Head.SetActiveHead(HeadTypes.MillDrill, false);
                }

                m_CurrentlyLoadedTool = value;
            }
        }



        [System.Diagnostics.DebuggerNonUserCode()]
		public void DeleteLastRestoredFromInfo()
		{
			m_LastRestoredFrom=RestoreConfiguration.RestoredFrom.Unknown;
		}

		private RestoreConfiguration.RestoredFrom m_LastRestoredFrom;
        /// <summary>
        /// False only when the last restore came from Flash, Counter or FileWithCorrectChecksum and
        /// the machine is an SPritalio_SMCU4_AutoToolExchange; every other case, a missing
        /// controller included, returns true.
        /// </summary>
        public bool AskingForActiveToolNeeded
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                if (m_LastRestoredFrom == RestoreConfiguration.RestoredFrom.Flash ||
                    m_LastRestoredFrom == RestoreConfiguration.RestoredFrom.Counter ||
                    m_LastRestoredFrom == RestoreConfiguration.RestoredFrom.FileWithCorrectChecksum)
                {
                    if (m_Pritalio != null)
                    {
                        return !(m_Pritalio is SPritalio_SMCU4_AutoToolExchange);
                    }
                }
                return true;
            }
        }

	    private double m_LifeCycleOfCurrentTool;
        public double LifeCycleOfCurrentTool
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                // Same lookup order as the ramp offset: the tool instance's LifeCycle, else the
                // active spot's PresentCycle, else the cached value.
                if (this.CurrentlyLoadedTool != null)
                {
                    this.m_LifeCycleOfCurrentTool = this.CurrentlyLoadedTool.LifeCycle;
                }
                else
                {
                    if (ActiveToolId > 0 && ToolHolderMagazine != null &&
                        ActiveToolId <= ToolHolderMagazine.MaxToolPositions &&
                        ActiveToolId <= ToolHolderMagazine.Count)
                    {
                        m_LifeCycleOfCurrentTool = ToolHolderMagazine[ActiveToolId].PresentCycle;
                    }
                }
                return this.m_LifeCycleOfCurrentTool;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            set
            {
                // Written to the tool instance and to the active spot, so both sources the getter
                // reads agree.
                this.m_LifeCycleOfCurrentTool = value;

                if (this.CurrentlyLoadedTool != null)
                {
                    this.CurrentlyLoadedTool.LifeCycle = this.m_LifeCycleOfCurrentTool;
                }
                if (ActiveToolId > 0 && ToolHolderMagazine != null &&
                    ActiveToolId <= ToolHolderMagazine.MaxToolPositions &&
                    ActiveToolId <= ToolHolderMagazine.Count)
                {
                    ToolHolderMagazine[ActiveToolId].PresentCycle = m_LifeCycleOfCurrentTool;
                }
            }
        }

		private ToolShapeType m_CurrentToolAngle;
        public ToolShapeType CurrentToolAngle
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get { return m_CurrentToolAngle; }
            [System.Diagnostics.DebuggerNonUserCode()]
            set { m_CurrentToolAngle = value; }
        }



        [System.Diagnostics.DebuggerNonUserCode()]
		public Result ExchangeTool(TOOL theTool)
		{
            // The same instance already loaded means there is nothing to do, also when both are
            // null.
            if (theTool == CurrentlyLoadedTool) return Result.RES_OK;

			Result aResult = initToolExchangeIfNecessary();
            if (aResult != Result.RES_OK) return aResult;

            // Unloading with null skips leaving dispense mode; loading a tool needs the mill/drill
            // head.
            if (theTool != null)
            {
                Result aResult1 = getOutOfDispenseMode();
                if (aResult1 != Result.RES_OK)
                {
                    return Result.SWITCHING_FROM_DISPENSER_TO_MILL_DRILL_HEAD_NOT_POSSIBLE;
                }
            }

			Result result = m_ToolExchange.ExchangeTool(theTool);
			return result;
		}

        [System.Diagnostics.DebuggerNonUserCode()]
        private Result getOutOfDispenseMode()
        {
            // Switches to MillDrill only when a dispenser exists and is in dispense mode. Callers
            // replace a failing result with
            // SWITCHING_FROM_DISPENSER_TO_MILL_DRILL_HEAD_NOT_POSSIBLE.
            if (this.m_Pritalio.Dispenser != null && this.m_Pritalio.Dispenser.IsInDispenseMode == true)
            {
                Result aRes = this.m_Pritalio.Head.SetActiveHead(HeadTypes.MillDrill, false);
                if (aRes != Result.RES_OK)
                {
                    return aRes;
                }
            }
            return Result.RES_OK;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public Result ExchangeTool(int theToolHolderSpotId, TOOL theTool)
        {
            Result aResult = initToolExchangeIfNecessary();
            if (aResult != Result.RES_OK) return aResult;

			// When the spot is already active nothing moves; only a different instance is recorded
			// through SetCurrentlyLoadedTool.
			if (this.ActiveToolId == theToolHolderSpotId)
			{
				if (this.m_CurrentlyLoadedTool != theTool)
				{
					return this.SetCurrentlyLoadedTool(theToolHolderSpotId, theTool);
				}

				return Result.RES_OK;
			}

            // A negative spot unloads, so dispense mode is left only for a real spot.
            if (theToolHolderSpotId >= 0)
            {
                Result aResult1 = getOutOfDispenseMode();
                if (aResult1 != Result.RES_OK)
                {
                    return Result.SWITCHING_FROM_DISPENSER_TO_MILL_DRILL_HEAD_NOT_POSSIBLE;
                }
            }
			Result result = m_ToolExchange.ExchangeTool(theToolHolderSpotId, theTool);
            return result;
        }


        /// <summary>
        /// Removes an werkzeug. 
        /// </summary>
        /// <returns></returns>
        [System.Diagnostics.DebuggerNonUserCode()]
        public Result RemoveTool()
        {
            // Removal is an exchange to spot -1; the type overload returns RES_OK at once when no
            // spot is active.
            return ExchangeTool(-1, PritalioToolType.UNKNOWN);
        }



        [System.Diagnostics.DebuggerNonUserCode()]
        public Result RemoveToolByDropping()
        {
            // Calls the strategy directly without initToolExchangeIfNecessary, so m_ToolExchange
            // must already exist.
            return m_ToolExchange.RemoveToolByDropping();
        }


        [System.Diagnostics.DebuggerNonUserCode()]
        public Result ExchangeTool(int theTool, PritalioToolType theToolType)
        {
            Result aResult = initToolExchangeIfNecessary();
            if (aResult != Result.RES_OK) return aResult;

			// Any two negative ids count as equal, e.g. -1 requested while -2 is active returns
			// RES_OK without calling the strategy.
			if (theTool == this.ActiveToolId ||
				(theTool < 0 && this.ActiveToolId < 0))
			{
				return Result.RES_OK;
			}

            if (theTool >= 0)
            {
                Result aResult1 = getOutOfDispenseMode();
                if (aResult1 != Result.RES_OK)
                {
                    return Result.SWITCHING_FROM_DISPENSER_TO_MILL_DRILL_HEAD_NOT_POSSIBLE;
                }
            }
            Result result = m_ToolExchange.ExchangeTool(theTool, theToolType);
            return result;
        }




        [System.Diagnostics.DebuggerNonUserCode()]
        private Result initToolExchangeIfNecessary()
        {
            // Creates the strategy on first use; when createToolExchange finds no matching type
            // the field stays null and the call fails with PRITALIO_TOOL_CONTR_NO_CONTROL.
            if (m_ToolExchange == null)
            {
                createToolExchange();
                if (m_ToolExchange == null)
                {
                    return Result.PRITALIO_TOOL_CONTR_NO_CONTROL;
                }
            }
            if (m_Pritalio.TypeOfToolExchange != ToolExchangeType.None)
            {
                // With an exchange type, a defined and non-empty magazine is required before any
                // tool can move.
                if (ToolHolderMagazine == null || !ToolHolderMagazine.IsMagazineDefined || ToolHolderMagazine.Count <= 0)
                {
                    Result aResult = LoadToolHolderMagazineSettings();
                    if (aResult != Result.RES_OK)
                    {
                        return aResult;
                    }

                    // Checked again because LoadToolHolderMagazineSettings returns RES_OK for any
                    // magazine with spots, whether it is defined or not.
                    if (!ToolHolderMagazine.IsMagazineDefined || ToolHolderMagazine.Count <= 0)
                    {
                        return Result.TOOL_EXCHANGE_MAGAZINE_NO_SETTINGS;
                    }
                }
            }
            return Result.RES_OK;
        }


        [System.Diagnostics.DebuggerNonUserCode()]
		private Result getPathAndReadTLS()
		{			
			// Falls back to ShortMachineName plus .tls and stores that name in the settings, so
			// later calls and saves use it.
			if (string.IsNullOrEmpty(m_Pritalio.PritalioSettings.TLSFile))
			{
				m_Pritalio.PritalioSettings.TLSFile = m_Pritalio.ShortMachineName + ".tls";
			}
			
			string aPath = m_Pritalio.PritalioSettings.TLSFile;
			m_Pritalio.AddPathInformation(ref aPath);
			if (ToolHolderMagazine == null)
			{
				ToolHolderMagazine = new ToolHolderMagazine(m_Pritalio.MaxToolPositions);
			}

			Result anyRes = ToolHolderMagazine.ReadTlsFile(aPath);
			// A missing file is replaced by a default written from the current magazine, with a
			// warning. In that case the write result is returned and ToolHolderMagazineUpdated is
			// not raised.
			if (anyRes == Result.TOOL_EXCHANGE_NO_TLS_FILE)
			{
				Result aWriteRes = ToolHolderMagazine.WriteTlsFile(aPath);
				if (aWriteRes == Result.RES_OK)
				{
                    m_Pritalio.EventsAndMessages.firePritalioControllerInfo(this, InfoType.WARNING, PritalioInfoCodes.DefaultTlsFileWritten, "Tls file not found. Default created.");
					
				}
				return aWriteRes;
			}

		    // Every other read result raises the update event before it is returned, a failed read
		    // included.
		    fireToolHolderMagazineUpdated();
		    return anyRes;
		}
		#endregion






        [System.Diagnostics.DebuggerNonUserCode()]
        public void ShowMillingDepthAdjusterTestPatternDialog()
        {
			// Shown with Show, so the method returns while the dialog is still open.
			Form aTestDialog=new MillingDepthTestForm();
			((MillingDepthTestForm)aTestDialog).TestController=new MillingDepthTestController(this);
			aTestDialog.Show();
        }


        [System.Diagnostics.DebuggerNonUserCode()]
        public Result ExchangeAndAdjust(int theTool, double theWantedHeight)
        {
            // Without a type the exchange runs with PritalioToolType.UNKNOWN.
            return this.ExchangeAndAdjust(theTool, theWantedHeight, PritalioToolType.UNKNOWN);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public Result ExchangeAndAdjust(int theTool, double theWantedHeight, PritalioToolType theToolType)
		{
            Result aResult = this.ExchangeTool(theTool, theToolType);
            if (aResult != Result.RES_OK)
                return aResult;

			// The depth is adjusted only after a successful exchange, by the adjuster chosen in
			// createToolExchange.
			Result res=this.MillingDepthAdjuster.AdjustDepth(theWantedHeight);
			if (res != Result.RES_OK) return res;
			return Result.RES_OK;
        }

        
		
		/// <summary>
		/// Forces synchronous processing, unloads any active tool, loads the given spot as
		/// REFHOLEDRILLING, moves clear of the magazine, drills each hole in order, then switches
		/// the spindle off, backs away and unloads. The processing mode is not set back afterwards.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		public Result PickToolAndDrillReferenceHoles(int theToolPosition, params Point2D[] theHoles)
		{
			//disable threaded execution
			m_Pritalio.ProcessingMode = ProcessingMode.SYNCHRONOUS;

            Result aRes;
            // Removing first means the reference drill is always picked into an empty spindle.
            if (ActiveToolId >= 0)
            {
                aRes = RemoveTool();
                if (aRes != Result.RES_OK)
                {
                    return aRes;
                }
            }

			aRes=ExchangeTool(theToolPosition, PritalioToolType.REFHOLEDRILLING);
			if (aRes != Result.RES_OK)
			{
				return aRes;
			}
			Point2D aCurrentPos=getSafePosition(new Point2D(m_Pritalio.Movement.CurrentPosition_mm.X, m_Pritalio.Movement.CurrentPosition_mm.Y));
			// When the head is past the safe point in Y it first moves to the safe X and then
			// mirrors its Y around the safe Y. E.g. current Y 120 with safe Y 100 ends at Y 80,
			// because the Y read after the first move is still 120.
			if (m_Pritalio.Movement.CurrentPosition_mm.Y > aCurrentPos.Y)
			{
				m_Pritalio.Movement.MoveAbs(aCurrentPos.X, m_Pritalio.Movement.CurrentPosition_mm.Y);
				m_Pritalio.Movement.MoveAbs(aCurrentPos.X, m_Pritalio.Movement.CurrentPosition_mm.Y + 2 * (aCurrentPos.Y - m_Pritalio.Movement.CurrentPosition_mm.Y));
			}

			
            
            Result aResult=Result.RES_OK;
            // The first failing hole ends the loop, and its result is returned before the spindle
            // and unload steps below.
            foreach (Point2D aPnt in theHoles)
		    {
                aResult = m_Pritalio.Drilling.DrillReferenceHole(aPnt);
                if (aResult != Result.RES_OK)
                {
                    break;
                }
		    }



			if (aResult != Result.RES_OK)
            {
                return aResult;
            }

            m_Pritalio.SpindleMotor.SwitchOff(true,true);

            // At the safe X the head moves 30 mm below and then 15 mm above the safe Y before the
            // tool is removed.
            aResult = m_Pritalio.Movement.MoveAbs(aCurrentPos.X, aCurrentPos.Y - 30);
            if (aResult != Result.RES_OK)
			{
				return aResult;
			}

            aResult = m_Pritalio.Movement.MoveAbs(aCurrentPos.X, aCurrentPos.Y + 15);
            if (aResult != Result.RES_OK)
			{
				return aResult;
			}
            Result aResult1 = RemoveTool();
            if (aResult1 != Result.RES_OK)
			{
				return aResult1;
			}
			return aResult;
		}

        [System.Diagnostics.DebuggerNonUserCode()]
        internal Point2D getSafePosition(Point2D theClosePosition)
        {
            // Walks the midpoints between neighbouring spots, starting with spots 1 and 2, and
            // stops as soon as the next midpoint is further away, so it returns the first local
            // nearest midpoint. n runs only up to Count - 2: with spots at X 0, 10, 20 and 30 and
            // a position at X 28, midpoints 5 and 15 are tried (squared distances 529 and 169) and
            // 15 is returned.
            if (ToolHolderMagazine.Count >= 2)
            {
                Point2D theEmergencyPosition =
                    new Point2D(0.5 * (ToolHolderMagazine[1].Position.X + ToolHolderMagazine[2].Position.X),
                                0.5 * (ToolHolderMagazine[1].Position.Y + ToolHolderMagazine[2].Position.Y));
                double lastDistance = Point2D.DistanceSqr(theEmergencyPosition, theClosePosition);

                for (int n = 2; n <= ToolHolderMagazine.Count - 2 && n <= m_Pritalio.MaxToolPositions - 1; n++)
                {
                    Point2D newEmergencyPosition =
                        new Point2D(0.5 * (ToolHolderMagazine[n].Position.X + ToolHolderMagazine[n + 1].Position.X),
                                    0.5 * (ToolHolderMagazine[n].Position.Y + ToolHolderMagazine[n + 1].Position.Y));
                    double newDistance = Point2D.DistanceSqr(newEmergencyPosition, theClosePosition);

                    if (newDistance > lastDistance) //we found a position in the wrong direction: the last one should be ok
                    {
                        break;
                    }
                    else
                    {
                        lastDistance = newDistance;
                        theEmergencyPosition = newEmergencyPosition;
                    }
                }

                return theEmergencyPosition;
            }
            else if (ToolHolderMagazine.Count == 1)
            {
                // A single spot gives a point 5 mm beside it in X.
                return new Point2D(ToolHolderMagazine[1].Position.X + 5,
                                   ToolHolderMagazine[1].Position.Y);
            }
            else //there is no tool magazine in use
            {
                // Without magazine spots the given position itself is returned.
                return theClosePosition;
            }
        }


        [System.Diagnostics.DebuggerNonUserCode()]
		public Result SetCurrentlyLoadedTool(int thePosition, TOOL theTool)
		{
			// A new spot first resets every tool value through changeCurrentToolId.
			if (thePosition != this.ActiveToolId)
			{
				changeCurrentToolId(thePosition);
			}

            Result aResult = Result.RES_OK;
            // The instance is recorded for a spot of 0 or above, or when it is null; a real tool
            // also sets the pen tool type from its class and pushes its task parameters, whose
            // result is returned.
            if (thePosition >= 0 || theTool == null)
            {
                this.CurrentlyLoadedTool = theTool;
                if (theTool != null)
                {
                    PritalioToolType aNewToolType = ToolTypeExtensions.ConvertToolType(theTool.ToolClass.Type);
                    m_Pritalio.Pen.CurrentToolType = aNewToolType;
                    aResult = SyncToolParameters();
                }
            }

            // The restore file is saved in every case, also when the sync above failed.
            m_ToolExchange.SaveRestoreConfig();

            return aResult;
		}

        [System.Diagnostics.DebuggerNonUserCode()]
        public Result SetCurrentlyLoadedTool(int thePosition)
        {
            // Only a changed spot is recorded; the instance stays null after changeCurrentToolId.
            if (thePosition != this.ActiveToolId)
            {
                changeCurrentToolId(thePosition);
                Result aRes = m_ToolExchange.SaveRestoreConfig();
                return aRes;
            }
            return Result.RES_OK;
        }


        [System.Diagnostics.DebuggerNonUserCode()]
        private void changeCurrentToolId(int thePosition)
        {
            // The reset runs ActiveToolId through -1 before the new spot is set below, so with
            // saving settings the spot is written twice.
            setCurrentToolValuesToDefault();

            if (m_Pritalio.Pen != null)
            {
                // A negative position means an empty spindle (NONE); otherwise the type stays
                // UNKNOWN until a tool instance sets it.
                if (thePosition < 0)
                {
                    m_Pritalio.Pen.CurrentToolType = PritalioToolType.NONE;
                }
                else
                {
                    m_Pritalio.Pen.CurrentToolType = PritalioToolType.UNKNOWN;
                }
            }
            ActiveToolId = thePosition;
            CurrentlyLoadedTool = null;
            m_ToolExchange.SaveRestoreConfig();
        }


        [System.Diagnostics.DebuggerNonUserCode()]
		public Result SetCurrentToolType(PritalioToolType theToolType)
		{

			if (m_Pritalio.Pen != null)
			{
				// The restore file is saved only when the type actually changes. Without a pen the
				// result is CANNOT_SAVE_RESTORE_FILE.
				if (m_Pritalio.Pen.CurrentToolType != theToolType)
				{
					m_Pritalio.Pen.CurrentToolType = theToolType;
					
                    m_Pritalio.Pen.CurrentToolType = theToolType;
                    m_ToolExchange.SaveRestoreConfig();
				}
				return Result.RES_OK;
			}

			return Result.CANNOT_SAVE_RESTORE_FILE;
		}


        [System.Diagnostics.DebuggerNonUserCode()]
		public Result GetCurrentToolType(ref PritalioToolType theToolType)
		{
			// With ref the caller's value stays as it was when there is no controller or pen.
			if (m_Pritalio != null && m_Pritalio.Pen!=null) 
			{
				theToolType=m_Pritalio.Pen.CurrentToolType;

				return Result.RES_OK;
			}
			
			return Result.PRITALIO_NO_PEN_SETTINGS;
		}

        [System.Diagnostics.DebuggerNonUserCode()]
		public Result ShowStressTestDialog()
		{
            ToolExchangeStressTest aStressTest = new ToolExchangeStressTest(this);
			ToolExchangeStressTestDialog aStressTestDialog = new ToolExchangeStressTestDialog(aStressTest, true);
            // Modal: the close is reported through fireDialogClosed only after the dialog ends,
            // and the result is always RES_OK.
            aStressTestDialog.ShowDialog();
            m_Pritalio.EventsAndMessages.fireDialogClosed(Dialogs.ToolExchangeStressTest, true);
            return Result.RES_OK;
		}




        [System.Diagnostics.DebuggerNonUserCode()]
		public Result UpdateToolParameters(TOOL theTool)
		{
            if (ActiveToolId < 0) return Result.TOOL_EXCHANGE_NO_TOOL_IN_TOOLHOLDER_TO_UPDATE;
			// Accepts only a tool with the loaded tool's GUID, such as an edited copy; that copy
			// replaces the loaded instance and its task parameters are pushed again.
			if (CurrentlyLoadedTool == null ||theTool == null || CurrentlyLoadedTool.GUID != theTool.GUID) 
				return Result.TOOL_EXCHANGE_NO_MATCHING_TOOL_IN_TOOLHOLDER_TO_UPDATE;
			CurrentlyLoadedTool=theTool;
			
			return SyncToolParameters();
		}

        [System.Diagnostics.DebuggerNonUserCode()]
		public Result GetToolHolderSpotsWithTool(ToolClass theToolType,out bool theHasMagazine, out List<int> theToolHolderIds)
		{
			// Spot ids are 1-based. Without a usable magazine theHasMagazine is false, the list
			// empty and the result RES_OK.
			theToolHolderIds=new List<int>();
			
			if (ToolHolderMagazine == null || ToolHolderMagazine.MaxToolPositions <= 0 || ToolHolderMagazine.Count <= 0)
			{
				theHasMagazine = false;
				return Result.RES_OK;
			}
			theHasMagazine=true;

			// Spots beyond MaxToolPositions are not searched even when Count is larger.
			for (int nInd=1;nInd <= ToolHolderMagazine.Count && nInd <= ToolHolderMagazine.MaxToolPositions ;nInd++)
			{
                if (ToolHolderMagazine[nInd].ToolType_ClassId == theToolType.ClassID)
				{	
				  theToolHolderIds.Add(nInd);
				}
			}

			return Result.RES_OK;
		}


        [System.Diagnostics.DebuggerNonUserCode()]
		internal Result SyncToolParameters()
		{
			// Needs a connected machine and a loaded tool whose class is a Pritalio tool. It finds
			// or fetches the tool task, writes head down time, Z speed, feed and rotation into the
			// settings, sends drilling or milling times and the feed to the machine, and updates
			// the ramp offset and life cycle caches.
			if (m_Pritalio == null || !m_Pritalio.IsConnected) 
			{
				return Result.PRITALIO_NOTCONNECTED;
			}

            if (m_CurrentlyLoadedTool == null || !m_CurrentlyLoadedTool.ToolClass.Type.IsPritalioTool())
			{
				return Result.TOOL_IS_NO_PRITALIO_TOOL;
			}


    		ToolTask aTask =  m_CurrentlyLoadedTool.CurrentToolTask;
            // A RefHoleDrill dummy without a task gets a DummyPritalioTask attached, so it needs
            // no lookup below.
            if (aTask == null && m_CurrentlyLoadedTool is DummyTools &&
                ((DummyTools)m_CurrentlyLoadedTool).DummyType == DummyTools.DummyToolTypes.RefHoleDrill)
            {
                m_CurrentlyLoadedTool.CurrentToolTask = new DummyPritalioTask(DummyTools.DummyToolTypes.RefHoleDrill);
                aTask = m_CurrentlyLoadedTool.CurrentToolTask;
            }

            Result aResult=Result.RES_OK;
            // Read as (no task and not a dummy) or (a valid task whose material GUID differs from
            // Material_InsertedType); an invalid non-null task is kept as it is.
            if (aTask == null && !(m_CurrentlyLoadedTool is DummyTools) ||
                aTask != null && ToolTask.IsValid(aTask) && 
                aTask.Material.GUID != m_Pritalio.PritalioSettings.MaterialSettings.Material_InsertedType)
			{
                aResult = ToolControllerUtility.GetToolTask(m_CurrentlyLoadedTool, m_Pritalio, out aTask);
			}

            if (aTask == null || aResult != Result.RES_OK)
            {
                m_Pritalio.EventsAndMessages.ExecuteMessageNeeded(this, MessageEventType.NoTaskFoundForCurrentTool, InfoType.ERROR);
                return Result.TOOL_EXCHANGE_CANNOT_FIND_TASK;
            }
        
            

			double aDownTime=aTask.HeadDownTime;
			
			// DRILL and TRAIN tools set drilling times, all others milling times; only index 1,
			// the head down time, is non-zero, e.g. HeadDownTime 0.3 gives {0, 0.3, 0, 0}.
			if (m_CurrentlyLoadedTool.ToolClass.Type == ToolType.DRILL ||
				m_CurrentlyLoadedTool.ToolClass.Type == ToolType.TRAIN)
			{
				m_Pritalio.PritalioSettings.DrillingTimes=new double[]{0,aDownTime,0,0};
                Result aRes = SettingSynchronization.setDrillingTimes(m_Pritalio, m_Pritalio.PritalioSettings);
				if (aRes != Result.RES_OK)
				{
					return aRes;
				}
			}
			else
			{
                m_Pritalio.PritalioSettings.MillingTimes = new double[] { 0, aDownTime, 0, 0 };
                Result aRes = SettingSynchronization.setMillingTimes(m_Pritalio, m_Pritalio.PritalioSettings);
				if (aRes != Result.RES_OK)
				{
					return aRes;
				}
			}

            // Zero or negative speeds keep the current settings; the Z speed is only stored, while
            // the feed is also sent to the machine.
            if (aTask.ZSpeed > 0)
            {
                m_Pritalio.PritalioSettings.PenDownVelocity_mm = aTask.ZSpeed;
            }

            if (aTask.FeedSpeed > 0)
            {
                m_Pritalio.PritalioSettings.TrajectoryVelocity_PenDown_mm_s = aTask.FeedSpeed;
				SettingSynchronization.setTrajectoryVelocityPenDown(m_Pritalio, m_Pritalio.PritalioSettings);
            }

            if (aTask.RotationSpeed > 0)
            {
                m_Pritalio.PritalioSettings.DefaultRotationForCurrentTool_rpm = aTask.RotationSpeed;
            }
            else
            {
                // -1 records that the task gives no rotation speed.
                m_Pritalio.PritalioSettings.DefaultRotationForCurrentTool_rpm = -1;
            }


            m_Pritalio.EventsAndMessages.fireLoadedToolTaskChanged(this, m_CurrentlyLoadedTool, aTask);

            if (this.m_CurrentlyLoadedTool != null)
            {
                // The loaded tool's ramp offset and life cycle become the cached values and, for a
                // valid active spot, the spot's values as well.
                m_ActiveToolOffsetOnRamp_mm = m_CurrentlyLoadedTool.OffsetOnRamp;
                m_LifeCycleOfCurrentTool = m_CurrentlyLoadedTool.LifeCycle;           
                if (ToolHolderMagazine != null && ToolHolderMagazine.Count >= ActiveToolId && ActiveToolId > 0)
                {
                    ToolHolderMagazine[ActiveToolId].OffsetOnRamp_mm = m_ActiveToolOffsetOnRamp_mm;
                    ToolHolderMagazine[ActiveToolId].PresentCycle = m_LifeCycleOfCurrentTool;
                }
            }
            else if (ActiveToolId > 0)//in the flash counter, the landing position is in the tool holdermagazine tagged as ActiveToolOffsetOnRamp
            {
                if (ToolHolderMagazine != null && ToolHolderMagazine.Count >= ActiveToolId)
                {
                    m_ActiveToolOffsetOnRamp_mm = ToolHolderMagazine[ActiveToolId].OffsetOnRamp_mm;
                }
            }
            else if (ActiveToolId < 0)
            {
                m_ActiveToolOffsetOnRamp_mm = 0;
            }

			return Result.RES_OK;
		}


        [System.Diagnostics.DebuggerNonUserCode()]
		internal Result RePickTool()
		{
			//soll aus jeglichem Werkzeugwechsel-Zustand ins Magazin gehen und Clamp schließen-> 
			//soll aus jeglichem ... entlang der im Restore gespeicherten Werte
			int aActiveToolId = this.ActiveToolId;
            // Spot, pen type, instance and ramp offset are kept before unloading, so the values
            // from before the unload replace whatever the exchange left behind.
            PritalioToolType aToolType = m_Pritalio.Pen.CurrentToolType;
            TOOL aTool = this.m_CurrentlyLoadedTool;
            double anEffectiveOffsetOnRamp = this.ActiveToolOffsetOnRamp_mm;
			Result aRes = RemoveTool();
			if (aRes != Result.RES_OK)
			{
				return aRes;
			}
            aRes = ExchangeTool(aActiveToolId, aToolType);
            if (aRes != Result.RES_OK)
            {
                return aRes;
            }
            if (aTool != null)
            {
                // The instance is restored only when one was loaded; otherwise the exchange's
                // result stays.
                CurrentlyLoadedTool = aTool;
            }
            ActiveToolOffsetOnRamp_mm = anEffectiveOffsetOnRamp;
            return Result.RES_OK;
		}



        [System.Diagnostics.DebuggerNonUserCode()]
        internal void fireInfo(InfoEventArgs theEventArgs)
        {
            if (m_Pritalio != null)
            {
                // Without a controller the info is dropped.
                m_Pritalio.EventsAndMessages.fireToolControllerInfo(this, theEventArgs);
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public Result GetDefaultAdjustingDepth(ToolType theToolType, out double theDepth_mm)
        {
            // Converts the library tool type so both overloads share one set of rules.
            PritalioToolType aType = ToolTypeExtensions.ConvertToolType(theToolType);
            return GetDefaultAdjustingDepth(aType, out theDepth_mm);
        }

		#region Issiue #19068
        [System.Diagnostics.DebuggerNonUserCode()]
		internal Result GetDefaultAdjustingDepth(PritalioToolType theToolType, out double theDepth_mm)
		{
			try
			{
				// Reference hole drilling goes 0.5 mm past ReferenceHoleDepth_mm and long tools
				// 0.5 mm past the material thickness, e.g. 1.5 mm material gives 2.0. Every other
				// type gets 0 with TOOL_EXCHANGE_NO_DEFAULT_FOR_TOOL_AVAILALBE, and any exception
				// gives 0 with PRITALIO_NO_PHYSIKAL_SETTINGS.
				if (theToolType == PritalioToolType.REFHOLEDRILLING)
				{
					theDepth_mm = m_Pritalio.ReferenceHoleDepth_mm + 0.5;
					return Result.RES_OK;
				}
				if (ToolTypeExtensions.IsLongTool(theToolType))
				{
					theDepth_mm = m_Pritalio.PritalioSettings.MaterialThickness_mm  + 0.5;
					return Result.RES_OK;
				}
				if (ToolTypeExtensions.IsShortMillingTool(theToolType))
				{
					theDepth_mm = 0;
					return Result.TOOL_EXCHANGE_NO_DEFAULT_FOR_TOOL_AVAILALBE;
				}

				theDepth_mm = 0;
				return Result.TOOL_EXCHANGE_NO_DEFAULT_FOR_TOOL_AVAILALBE;
			}
			catch (Exception anyExc)
			{
				theDepth_mm = 0;
				return Result.PRITALIO_NO_PHYSIKAL_SETTINGS;
			}
		}
		#endregion

        public Result SyncWithToolLibrary()
        {

            try
            {
                // Refreshes every magazine spot from the tool library by instance GUID. When a
                // library, data handler, controller, settings or magazine is missing it does
                // nothing and returns RES_OK; an exception skips only its spot, and the method
                // always returns RES_OK.
                if (this.m_ToolLibrary == null || this.m_ToolLibrary.ToolDataHandler == null ||
                    this.m_Pritalio == null || this.m_Pritalio.PritalioSettings == null || 
                    this.m_Pritalio.PritalioSettings.ToolHolderMagazine == null)
                {
                    return Result.RES_OK;
                }

                // Checked lazily: the library's materials are looked at only for the first missing
                // tool, and when none is non-null the flag stays NOT_SET and missing tools are
                // left as they are.
                TripleState aCheckUndefinedTag = TripleState.NOT_SET;

                for (int nInd=1;nInd <= m_Pritalio.PritalioSettings.ToolHolderMagazine.Count;nInd++)
                {
                    try
                    {
                        if (m_Pritalio.PritalioSettings.ToolHolderMagazine[nInd] == null) continue;

                        ToolHolderMagazineSpot aSpot = m_Pritalio.PritalioSettings.ToolHolderMagazine[nInd];

                        if (aSpot == null) continue;

                        // Spots without an instance GUID have no library tool to match.
                        if (string.IsNullOrEmpty(aSpot.ToolInstance_GUID)) continue;  
                            
                        TOOL aTool = m_ToolLibrary.ToolDataHandler.FindToolInstancesByGUID(aSpot.ToolInstance_GUID);
                        if (aTool == null)
                        {
                            if (aCheckUndefinedTag == TripleState.NOT_SET)
                            {
                                IEnumerable<Material> materials = this.m_ToolLibrary.ToolDataHandler.GetAvailableMaterials();
                                if (materials != null)
                                {

                                    foreach (Material aLocalMat in materials)
                                    {
                                        if (aLocalMat != null)
                                        {
                                            aCheckUndefinedTag = TripleState.FALSE;
                                            break;
                                        }
                                    }
                                }
                            }

                            if (aCheckUndefinedTag == TripleState.FALSE)
                            {
                                // A tool that is not found while the library has materials empties
                                // the spot: EmptyToolHolder markers, zero cycle and zero offset.
                                aSpot.Tool = EmptyToolHolder;
                                aSpot.ToolInstance_GUID = EmptyToolHolder;
                                aSpot.ToolType_ClassId = EmptyToolHolder;
                                aSpot.PresentCycle = 0;
                                aSpot.OffsetOnRamp_mm = 0;
                                m_Pritalio.PritalioSettings.ToolHolderMagazine[nInd] = aSpot;
                            }

                            continue;
                        }

                        // Ramp offset, life cycle and class id come from the library tool, which
                        // overrides the values stored in the spot.
                        aSpot.OffsetOnRamp_mm = aTool.OffsetOnRamp;
                        aSpot.PresentCycle = aTool.LifeCycle;
                        if (aTool.ToolClass != null)
                        {
                            aSpot.ToolType_ClassId = aTool.ToolClass.ClassID;
                        }
                        // For the active spot the caches follow too, and a loaded tool's existing
                        // task is fetched again.
                        if (nInd == this.ActiveToolId)
                        {
                            m_ActiveToolOffsetOnRamp_mm = aTool.OffsetOnRamp;
                            m_LifeCycleOfCurrentTool = aTool.LifeCycle;

                            if (m_CurrentlyLoadedTool != null && m_CurrentlyLoadedTool.CurrentToolTask != null)
                            {
                                ToolTask aTask = m_CurrentlyLoadedTool.CurrentToolTask;
                                // The result is not checked; the out value replaces the task
                                // either way.
                                ToolControllerUtility.GetToolTask(m_CurrentlyLoadedTool, m_Pritalio, out aTask);
                                m_CurrentlyLoadedTool.CurrentToolTask = aTask;
                            }
                        }

                        // Assigned back so the settings magazine holds the updated spot.
                        m_Pritalio.PritalioSettings.ToolHolderMagazine[nInd] = aSpot;

                    }
                    catch( Exception anyExc) {}  
                }

            }
            catch (Exception anyExc) { }
            return Result.RES_OK;
        }


        [System.Diagnostics.DebuggerNonUserCode()]
        internal Result GetClampState(ClampTypes theClamp, out ToolClampState theState)
        {
            ToolClamp aSkip_ToolClamp;
            // The auxiliary and exchange-position clamps exist only with
            // ToolExchangeWithAuxiliaryClamp; Main is the machine's own clamp.
            switch (theClamp)
            {
                case ClampTypes.Auxiliary: aSkip_ToolClamp = (this.m_ToolExchange as ToolExchangeWithAuxiliaryClamp) == null ? null : ((
ToolExchangeWithAuxiliaryClamp)this.m_ToolExchange).AuxiliaryClamp; break;
                case ClampTypes.ExchangePosition: 
                    aSkip_ToolClamp = (this.m_ToolExchange as ToolExchangeWithAuxiliaryClamp) == null ? null : 
                    ((ToolExchangeWithAuxiliaryClamp)this.m_ToolExchange).ExchangePositionClamp; 
                    break;
                case ClampTypes.Main: aSkip_ToolClamp = m_Pritalio.Clamp; break;
                default: aSkip_ToolClamp = null; break;
            }
            // No clamp gives NotAvailable with RES_OK.
            if (aSkip_ToolClamp == null)
            {
                theState = ToolClampState.NotAvailable;
            }
            else
            {
                theState = aSkip_ToolClamp.State;
                // An Unknown cached state is read from the machine; a failing read returns its
                // result.
                if (theState == ToolClampState.Unknown)
                {
                    Result aRes = aSkip_ToolClamp.ReadClampStateFromMachine(out theState);
                    if (aRes != Result.RES_OK)
                    {
                        return aRes;
                    }
                }
            }
            return Result.RES_OK;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        internal Result SetClampState(ClampTypes theClamp, ToolClampState theState)
        {
            // Only Open and Closed can be set; any other state returns before a clamp is looked
            // up.
            if (theState != ToolClampState.Open && theState != ToolClampState.Closed)
            {
                return Result.TOOL_EXCHANGE_NO_DEFAULT_FOR_TOOL_AVAILALBE;
            }

            Result aRes;
            ToolClamp aSkip_ToolClamp;
            switch (theClamp)
            {
                case ClampTypes.Auxiliary: aSkip_ToolClamp = (this.m_ToolExchange as ToolExchangeWithAuxiliaryClamp) == null ? null : ((ToolExchangeWithAuxiliaryClamp)this.m_ToolExchange).AuxiliaryClamp; break;
                case ClampTypes.ExchangePosition: aSkip_ToolClamp = (this.m_ToolExchange as ToolExchangeWithAuxiliaryClamp) == null ? null : ((ToolExchangeWithAuxiliaryClamp)this.m_ToolExchange).ExchangePositionClamp; break;
                case ClampTypes.Main: aSkip_ToolClamp = m_Pritalio.Clamp; break;
                default: aSkip_ToolClamp = null; break;
            }
            // A clamp that does not exist for this exchange type returns
            // ERROR_SETTINGUPPERCLAMPSTATE.
            if (aSkip_ToolClamp == null)
            {
                aRes = Result.ERROR_SETTINGUPPERCLAMPSTATE;
            }
            else if (theState == ToolClampState.Open)
            {
                aRes = aSkip_ToolClamp.Open();
            }
            else
            {
                aRes = aSkip_ToolClamp.Close();
            }
            return aRes;
        }




        [System.Diagnostics.DebuggerNonUserCode()]
        internal void SetTransactionId(string theOperationInfo, Object theLocker, Dictionary<uint, TransactionData> theTransactions)
        {
            // Starts from an id the transactions object reports as unused and, under the caller's
            // lock, steps past ids already in the dictionary: downwards from 1000 and above,
            // upwards below that. E.g. 1000 taken and 999 free gives 999.
            uint aTransactionId = this.m_Pritalio.Transactions.GetUnusedTransactionId();
            lock (theLocker)
            {
                bool isCountingDown = aTransactionId >= 1000;
                while (theTransactions.ContainsKey(aTransactionId) == true)
                {
                    if (isCountingDown) aTransactionId--; else aTransactionId++;
                }

                // The new TransactionData becomes CurrentTransactionData and is added to the
                // dictionary, both inside the lock, so no other caller holding the same lock can
                // take the same id.
                this.m_Pritalio.Transactions.CurrentTransactionData =
                    new TransactionData(TransactionOperations.ToolExchange, aTransactionId, theOperationInfo);
                theTransactions.Add(aTransactionId, this.m_Pritalio.Transactions.CurrentTransactionData);
            }
        }


    }
}
