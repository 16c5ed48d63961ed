/*
 * Holds the tool state of one machine controller: the magazine of tool holders (stored in the
 * controller's settings), the active tool's ramp offset and adjusted height, the adjusted width
 * and depth values, the tool exchange state and the milling depth adjuster. Construction resets
 * the current tool values, subscribes to the controller's info event, loads the magazine and pads
 * it to full size, then creates the tool exchange. The ramp offset is read first from the loaded
 * tool, then from the active tool's magazine spot, and it is written to both. Without a controller
 * there is no magazine and no exchange, and a do-nothing depth adjuster is used.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Pritalio.Machines.Auxiliaries.MillingDepthAdjusting;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.StateControlling.Messages;

namespace GALDELIO.Pritalio.Machines.ToolControlling
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class ToolController
    {
        public static string EmptyToolHolder = "NONE";
        public static string UnknownToolInToolHolder = "UNKNOWN";
        private LogFile m_Log;
        private Double m_CurrentAdjustedWidthValue_mm;
        private Double m_CurrentAdjustedDepthValue_mm;
        private Double m_ActiveToolOffsetOnRamp_mm;
        private Double m_LastUsedToolOffsetOnRamp_mm;
        private Double m_LastUsedDistanceForMillingDepthAdjustment_mm;
        private Double m_ActiveToolAdjustedHeight;
        private bool m_ActiveToolAdjustedHeightSpecified;
        private ToolExchangeState m_ToolExchangeState;
        private EventHandler m_ActiveToolAdjustedHeightChanged;
        private MillingDepthAdjuster m_MillingDepthAdjuster;
        private ListView m_listView;
        private ToolExchange m_ToolExchange;
        protected bool m_IsSilentMode;

        private PritalioController m_Pritalio;
        private String m_LastLoadedTLS;
        private static object WriteTlsFileLock;
        private ToolInstance m_CurrentlyLoadedTool;
        private RestoreConfiguration.RestoredFrom m_LastRestoredFrom;
        private Double m_LifeCycleOfCurrentTool;
        private ToolShapeType m_CurrentToolAngle;

        /// <summary>
        /// Created on first read if still null, though initToolController already creates one
        /// during construction.
        /// </summary>
        internal LogFile Log
        {
            get
            {
                if (m_Log == null)
                    m_Log = new LogFile(this.GetType().Namespace);
                return m_Log;
            }
        }

        public ToolHolderMagazine ToolHolderMagazine
        {
            get
            {
                // Returns null when there is no controller or the controller has no settings,
                // which is also the case after initToolMagazine cleared it for machines without
                // tool exchange.
                if ((m_Pritalio != null) && (m_Pritalio.PritalioSettings != null))
                    return m_Pritalio.PritalioSettings.ToolHolderMagazine;
                else
                    return null;
            }
            // The magazine lives in the machine settings. With no controller, or with no settings
            // on the controller, assigning a value does nothing.
            set
            {
                if (m_Pritalio != null)
                {
                    if (m_Pritalio.PritalioSettings != null)
                    {
                        m_Pritalio.PritalioSettings.ToolHolderMagazine = value;
                    }
                }
            }
        }

        public double CurrentAdjustedWidthValue_mm
        {
            get { return m_CurrentAdjustedWidthValue_mm; }
            set { m_CurrentAdjustedWidthValue_mm = value; }
        }

        public double CurrentAdjustedDepthValue_mm
        {
            get { return m_CurrentAdjustedDepthValue_mm; }
            set { m_CurrentAdjustedDepthValue_mm = value; }
        }

        public double ActiveToolOffsetOnRamp_mm
        {
            get
            {
                // The loaded tool takes priority. The magazine is only a fallback, and the value
                // found is cached in the field.
                if (m_CurrentlyLoadedTool != null)
                {
                    m_ActiveToolOffsetOnRamp_mm = m_CurrentlyLoadedTool.OffsetOnRamp;
                }
                else if ((ToolHolderMagazine != null) &&
                         (ActiveToolId <= ToolHolderMagazine.Count) &&
                         (ActiveToolId <= ToolHolderMagazine.MaxToolPositions) &&
                         (ActiveToolId > 0))
                {
                    m_ActiveToolOffsetOnRamp_mm = ToolHolderMagazine[ActiveToolId].OffsetOnRamp_mm;
                }

                return m_ActiveToolOffsetOnRamp_mm;
            }
            // Writes the cache, the loaded tool and the matching magazine spot. When both a loaded
            // tool and a valid spot exist, both are updated to the same value.
            set
            {
                m_ActiveToolOffsetOnRamp_mm = value;

                if (CurrentlyLoadedTool != null)
                {
                    CurrentlyLoadedTool.OffsetOnRamp = m_ActiveToolOffsetOnRamp_mm;
                }

                if ((ToolHolderMagazine != null) &&
                    (ActiveToolId <= ToolHolderMagazine.Count) &&
                    (ActiveToolId <= ToolHolderMagazine.MaxToolPositions) &&
                    (ActiveToolId > 0))
                {
                    ToolHolderMagazine[ActiveToolId].OffsetOnRamp_mm = m_ActiveToolOffsetOnRamp_mm;
                }
            }
        }

        public double LastUsedToolOffsetOnRamp_mm
        {
            get { return m_LastUsedToolOffsetOnRamp_mm; }
            set { m_LastUsedToolOffsetOnRamp_mm = value; }
        }

        public double LastUsedDistanceForMillingDepthAdjustment_mm
        {
            get { return m_LastUsedDistanceForMillingDepthAdjustment_mm; }
            set { m_LastUsedDistanceForMillingDepthAdjustment_mm = value; }
        }

        public double ActiveToolAdjustedHeight
        {
            get { return m_ActiveToolAdjustedHeight; }
            // Every assignment marks the height as specified and raises the change event, even
            // when the value is unchanged.
            set
            {
                m_ActiveToolAdjustedHeight = value;
                m_ActiveToolAdjustedHeightSpecified = true;
                if (m_ActiveToolAdjustedHeightChanged != null)
                    m_ActiveToolAdjustedHeightChanged(this, new EventArgs());
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool ActiveToolAdjustedHeightSpecified
        {
            get { return m_ActiveToolAdjustedHeightSpecified; }
            // The setter can only clear the flag; assigning true is ignored. The flag only becomes
            // true by assigning ActiveToolAdjustedHeight.
            set
            {
                if (!value)
                    m_ActiveToolAdjustedHeightSpecified = false;
            }
        }

        public ToolExchangeState ToolExchangeState
        {
            get { return m_ToolExchangeState; }
            set { m_ToolExchangeState = value; }
        }

        /// <summary>
        /// Explicit accessors keep the handlers in the private delegate that the
        /// ActiveToolAdjustedHeight setter invokes.
        /// </summary>
        internal event EventHandler ActiveToolAdjustedHeightChanged
        {
            add { m_ActiveToolAdjustedHeightChanged = (EventHandler) Delegate.Combine(m_ActiveToolAdjustedHeightChanged, value); }
            remove { m_ActiveToolAdjustedHeightChanged = (EventHandler) Delegate.Remove(m_ActiveToolAdjustedHeightChanged, value); }
        }

        public MillingDepthAdjuster MillingDepthAdjuster
        {
            get { return m_MillingDepthAdjuster; }
            set { m_MillingDepthAdjuster = value; }
        }

        public ListView ListView
        {
            get { return m_listView; }
            set { m_listView = value; }
        }


        public ToolExchange ToolExchange
        {
            get { return m_ToolExchange; }
        }

        internal bool IsSilentMode
        {
            get { return m_IsSilentMode; }
            set { SetSilentMode(value); }
        }

        public Result SetSilentMode(bool isSilentMode)
        {
            Result result;

            try
            {
                m_IsSilentMode = isSilentMode;
                result = Result.Ok;
            }
            catch
            {
                result = Result.ProtoToolChangeSilentModeStateFailed;
            }

            return result;
        }


        public PritalioController Pritalio
        {
            get { return m_Pritalio; }
        }

        /// <summary>
        /// Silent mode is on only when a controller is given and its host is the circuit board
        /// plotter; a null controller gives silent mode off.
        /// </summary>
        public ToolController(PritalioController thePritalio)
        {
            m_ToolExchange = null;
            var isSilentMode = false;
            if ((thePritalio != null) && (thePritalio.Host == HostApplication.CircuitBoardPlotter))
            {
                isSilentMode = true;
            }
            initToolController(thePritalio, isSilentMode);
        }

        public ToolController(PritalioController thePritalio, bool isSilentMode)
        {
            m_ToolExchange = null;
            initToolController(thePritalio, isSilentMode);
        }

        /// <summary>
        /// Reads straight from the controller, so it needs a non-null controller; with none,
        /// reading it throws NullReferenceException.
        /// </summary>
        public GALDELIOToolLibrary ToolLibrary
        {
            get { return m_Pritalio.ToolLibrary; }
        }

        /// <summary>
        /// Resetting the tool values first makes every field start from its sentinel before a
        /// controller is known. A null controller stops here with the do-nothing adjuster, so later
        /// code can use MillingDepthAdjuster without a null check.
        /// </summary>
        private void initToolController(PritalioController thePritalio, bool isSilentMode)
        {
            m_IsSilentMode = isSilentMode;
            setCurrentToolValuesToDefault();
            m_Log = new LogFile(this.GetType().Namespace);
            if (thePritalio == null)
            {
                m_ToolExchange = null;
                m_Pritalio = null;
                m_MillingDepthAdjuster = new MillingDepthAdjusterNone(null);
                return;
            }

            // m_Pritalio must be set before initToolMagazine, because the magazine property and
            // the loading read their values through it.
            m_Pritalio = thePritalio;
            m_Pritalio.EventsAndMessages.PritalioControllerInfo += new EventHandler<InfoEventArgs>(Pritalio_OnInfo);
            initToolMagazine();

            createToolExchange();
            // Set after createToolExchange, so the restore origin is Unknown when construction
            // finishes, whatever the exchange setup did.
            m_LastRestoredFrom = RestoreConfiguration.RestoredFrom.Unknown;

            // A connected plotter starts with the tool in the magazine and the clamp closed. Any
            // other host, or a plotter that is not connected, starts in SAFE.
            if (thePritalio.IsConnected && (m_Pritalio.Host == HostApplication.CircuitBoardPlotter))
            {
                m_ToolExchangeState = ToolExchangeState.InMagazineWithClampClosed;
            }
            else
            {
                m_ToolExchangeState = ToolExchangeState.SAFE;
            }
        }

        /// <summary>
        /// Sentinels are used instead of 0 for values where 0 is a real measurement: -9999 for the
        /// last ramp offset and -1 for the last adjustment distance and the adjusted width and
        /// depth. ActiveToolId -1 keeps ActiveToolOffsetOnRamp_mm from indexing the magazine.
        /// </summary>
        internal void setCurrentToolValuesToDefault()
        {
            CurrentlyLoadedTool = null;
            m_LastUsedToolOffsetOnRamp_mm = -9999;
            m_LastUsedDistanceForMillingDepthAdjustment_mm = -1;
            m_CurrentAdjustedWidthValue_mm = -1;
            m_CurrentAdjustedDepthValue_mm = -1;
            m_ActiveToolOffsetOnRamp_mm = 0;
            m_ActiveToolAdjustedHeight = 0;
            ActiveToolId = -1;
            m_LifeCycleOfCurrentTool = 0;
            m_ActiveToolAdjustedHeightSpecified = false;
            m_LastRestoredFrom = RestoreConfiguration.RestoredFrom.Unknown;
            m_CurrentToolAngle = ToolShapeType.Undefined;
        }

        public event EventHandler<GALDELIO.Core.IContracts.EventArgs.EventArgs> ToolHolderMagazineUpdated;

        /// <summary>
        /// Raised only when there are subscribers; the event carries no data beyond the sender.
        /// </summary>
        public void fireToolHolderMagazineUpdated()
        {
            if (ToolHolderMagazineUpdated != null)
                ToolHolderMagazineUpdated(this, new GALDELIO.Core.IContracts.EventArgs.EventArgs());
        }

        /// <summary>
        /// A machine without tool exchange has no magazine. In that case no settings are
        /// loaded and m_LastLoadedTLS is cleared.
        /// </summary>
        private void initToolMagazine()
        {
            if (m_Pritalio.TypeOfToolExchange == ToolExchangeType.NONE)
            {
                m_LastLoadedTLS = String.Empty;
                this.ToolHolderMagazine = null;
                return;
            }
            // A new magazine is sized from the controller's MaxToolPositions. If the controller
            // has no settings, the setter does nothing and the magazine stays null.
            if (this.ToolHolderMagazine == null)
                this.ToolHolderMagazine = new ToolHolderMagazine(m_Pritalio.MaxToolPositions);
            try
            {
                if (m_Pritalio.PritalioSettings != null)
                {
                    // A failed load, or missing settings, clears m_LastLoadedTLS so no stale file
                    // name stays recorded.
                    if (LoadToolHolderMagazineSettings() != Result.OK)
                    {
                        m_LastLoadedTLS = String.Empty;
                    }
                }
                else
                {
                    m_LastLoadedTLS = String.Empty;
                }
            }
            finally
            {
                // Runs even if loading throws, so the magazine ends with at least MaxToolPositions
                // spots. For example, 3 loaded spots with 8 positions gets 5 empty spots. Extra
                // spots are never removed, and a null magazine skips the loop.
                while (ToolHolderMagazine != null && ToolHolderMagazine.Count < m_Pritalio.MaxToolPositions)
                    ToolHolderMagazine.AddMagazineSpot(new ToolHolderMagazineSpot());

            }
        }

        public String RestoreFileName
        {
            get
            {
                // With no controller the name is empty. A plotter host with a TLS file uses the
                // decimal string of the file path's hash code, which can be negative. Every other
                // case uses the current Windows user name.
                if (m_Pritalio == null)
                    return String.Empty;
                if (m_Pritalio.Host == HostApplication.CircuitBoardPlotter)
                {
                    if (!String.IsNullOrEmpty(m_Pritalio.PritalioSettings.TLSFile))
                        return m_Pritalio.PritalioSettings.TLSFile.GetHashCode().ToString();
                }
                return Environment.UserName;
            }
        }

        #region set by the machine when its host application changes
        /// <summary>
        /// The host is the CAD application.
        /// </summary>
        internal bool IsCadApp { get; set; }
        #endregion

        #region tool head for the tool magazine ramp check
        /// <summary>These tool controllers have no separate tool head controller (no navigation adapter).</summary>
        public Machine.PritalioController.AbsentOption ToolheadController { get { return null; } }
        #endregion


        #region maximum tool length for the depth readjustment
        /// <summary>Longest tool the machine takes, in mm (a machine setting; 0 while unset).</summary>
        public double MaximumToolLength { get; set; }
        #endregion
    }
}
