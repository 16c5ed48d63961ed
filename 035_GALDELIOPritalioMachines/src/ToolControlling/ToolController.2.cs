using System;
using GALDELIO.Core.Client;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.CPro2DBase.Machines;
using Laser;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Core.MotionIO;
using System.IO;
using GALDELIO.Pritalio.Machines.Auxiliaries.MillingDepthAdjusting;

namespace GALDELIO.Pritalio.Machines.ToolControlling
{
    /// <summary>
    /// Managing stuff for tool exchange 
    /// </summary>
    public partial class ToolController
    {
        #region public things

        /// <summary>
        /// This is the Property to get/set toolID of current/active Tool into/from Pritalio_3DOF
        /// </summary>
        public int ActiveToolId
        {
            get
            {
                if ((m_Pritalio != null) && (m_Pritalio.CNC_Toolbox != null) && (m_Pritalio.CNC_Toolbox.SpindleControl != null))
                {
                    return (int)m_Pritalio.CNC_Toolbox.SpindleControl.ActiveToolId;
                }
                // -1 is returned whenever the machine, toolbox or spindle control is missing, and
                // it is the same value used as the default tool id in the restore file.
                return -1;
            }
            internal set
            {
                ////////////////////////////////
                //Precondition                //
                ////////////////////////////////
                if ((m_Pritalio != null) && (m_Pritalio.CNC_Toolbox != null) && (m_Pritalio.CNC_Toolbox.SpindleControl != null))
                {
                    m_Pritalio.CNC_Toolbox.SpindleControl.ActiveToolId = value;

                    //we loaded a new tool -> resync the ramp height
                    if (m_Pritalio.CNC_Toolbox.SpindleControl.SyncRampHeight())
                    {
                        //save milling information
                        m_Pritalio.CNC_Toolbox.SaveMillingInformation();
                    }
                }

                // Zero or a negative id means no tool, so any stored adjusted height is marked
                // invalid. This runs even when the spindle control is missing.
                if (value <= 0)
                {
                    m_ActiveToolAdjustedHeightSpecified = false;
                }
            }
        }

        internal void readRestoreConfigFromFile(out RestoreConfiguration aConfig, out bool isConfigFound)
        {
            aConfig = null;

            if (m_Pritalio != null)
            {
                string aFullFilePath = RestoreFileName;
                m_Pritalio.AddPathInformation(ref aFullFilePath);
                // A file that exists but cannot be read, or that reads back as null, is reported
                // the same as a missing file.
                if (File.Exists(aFullFilePath) && RestoreConfiguration.readRestoreFile(aFullFilePath, m_Pritalio, out aConfig))
                {
                    if (aConfig != null)
                    {
                        isConfigFound = true;
                    }
                    else
                    {
                        isConfigFound = false;
                    }
                }
                else
                {
                    isConfigFound = false;
                }
            }
            else
            {
                isConfigFound = false;
            }
        }

        internal void checkToolForSafeStateNeeded()
        {
            // No active tool and nothing loaded: the exchanger is put into its safe state. A laser
            // tool head is always put into the safe state.
            if (ActiveToolId < 0 && m_CurrentlyLoadedTool == null)
            {
                m_ToolExchange.toolSafe();
            }
            else if (m_Pritalio.PritalioToolType == PritalioToolType.LASER)
            {
                m_ToolExchange.toolSafe();
            }
        }

        internal bool restoreFromConfiguration(RestoreConfiguration theConfig)
        {
            if (theConfig != null)
            {
                // ActiveToolId is set through its setter, which resyncs the ramp height and may
                // reset the adjusted-height flag, so it has to come before
                // ActiveToolAdjustedHeight is restored below.
                ActiveToolId = theConfig.ActiveToolId;
                CurrentAdjustedWidthValue_mm = theConfig.CurrentAdjustedProbeValue_mm;   //important for the depth check of automaticTeaching
                CurrentAdjustedDepthValue_mm = theConfig.CurrentAdjustedDepthValue_mm;   //important for the depth check
                LastUsedDistanceForMillingDepthAdjustment_mm = theConfig.LastUsedDistanceForMillingDepthAdjustment_mm;
                ActiveToolOffsetOnRamp_mm = theConfig.ActiveToolOffsetOnRamp_mm;
                // The adjusted height is only applied when the file marks it as specified;
                // otherwise the flag stays as the setter above left it.
                if (theConfig.ActiveToolAdjustedHeightSpecified)
                {
                    ActiveToolAdjustedHeight = theConfig.ActiveToolAdjustedHeight;
                }
                // m_Pritalio and CNC_Toolbox are used without a null check here, so callers must
                // only restore with a machine attached.
                if (m_Pritalio.CNC_Toolbox.HeadControl != null)
                {
                    m_Pritalio.CNC_Toolbox.HeadControl.ProbeDistance_inUnits = theConfig.ProbeDistance_inUnits;
                }
                // The exchange state is restored last, after all the tool values.
                ToolExchangeState = theConfig.ToolExchangeState;
                m_LastRestoredFrom = theConfig.WasRestoredFrom;
                return true;
            }
            return false;
        }

        internal GALDELIO.Core.Client.IContracts.Enumerations.Result saveRestoreConfig(RestoreConfiguration theConfig)
        {
            // A null configuration counts as success and nothing is written.
            if (theConfig != null)
            {
                bool wasSaved = false;
                string aFullFilePath = RestoreFileName;
                if (m_Pritalio != null)
                {
                    m_Pritalio.AddPathInformation(ref aFullFilePath);
                    wasSaved = theConfig.saveFile(m_Pritalio, aFullFilePath);
                }
                else
                {
                    // Without a machine the path cannot be completed, so nothing is written.
                    return (Result)Error.E_NO_DEVICE;
                }
                if (wasSaved)
                {
                    return (Result)Error.S_OK;
                }
                else
                {
                    return (Result)Error.E_CANNOT_WRITE_TO_FILE;
                }
            }
            else
            {
                return (Result)Error.S_OK;
            }
        }

        internal void deleteRestoreConfig()
        {
            // A fresh object is used so that only the defaults are saved, not values left from an
            // earlier restore.
            RestoreConfiguration aConfig = new RestoreConfiguration();  //Attention: This new object is *really* important - the default configuration must be basically savable...
            aConfig.ActiveToolId = -1;   //this is the defaultToolID
            aConfig.ToolExchangeState = ToolExchangeState.SAFE;
            // The blank-path save runs before the restore file is deleted, so the persisted
            // default (tool -1, SAFE) is in place even if the delete below fails.
            aConfig.saveFile(m_Pritalio, string.Empty);

            string aFileToDeletePath = RestoreFileName;
            if (m_Pritalio != null)
            {
                m_Pritalio.AddPathInformation(ref aFileToDeletePath);
            }

            if (File.Exists(aFileToDeletePath))
            {
                // Delete failures are swallowed; the default configuration written above still
                // stands.
                try
                {
                    File.Delete(aFileToDeletePath);
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// Select tool exchange according to Tool table type information.
        /// </summary>
        private void createToolExchange()
        {
            // Each exchange type is paired with a depth adjuster chosen by machine model. An
            // unknown type leaves both fields unchanged.
            switch (m_Pritalio.ToolExchangeType)
            {
                case ToolExchangeType.NONE:
                    m_ToolExchange = new ToolExchangeNone( this );
                    m_MillingDepthAdjuster = new MillingDepthAdjusterNone( m_Pritalio );
                    break;
               
                case ToolExchangeType.TOPDOWN:
                    m_ToolExchange = new ToolExchangeTopDown( this );
                    // Only the H103 gets a real depth adjuster with top-down exchange; all other
                    // models use the no-op adjuster.
                    if ( m_Pritalio.MachineType == PritalioTypes.H103 )
                    {
                        m_MillingDepthAdjuster = new MillingDepthAdjuster_TT( m_Pritalio );
                    }
                    else
                    {
                        m_MillingDepthAdjuster = new MillingDepthAdjusterNone( m_Pritalio );
                    }
                   
                    break;
               
                case ToolExchangeType.FROMSIDE:
                    m_ToolExchange = new ToolExchangeFromSide( this );
                    // With side exchange, the H103 has its own adjuster and every other model uses
                    // the S63 one.
                    if ( m_Pritalio.MachineType == PritalioTypes.H103 )
                    {
                        m_MillingDepthAdjuster = new MillingDepthAdjuster_H103( m_Pritalio );
                    }
                    else
                    {
                        m_MillingDepthAdjuster = new MillingDepthAdjusterS63( m_Pritalio );
                    }
                    break;
               
                case ToolExchangeType.FROMSIDE_WITHHELPER:
                    m_ToolExchange = new ToolExchangeWithAuxiliaryClamp( this );
                    if ( m_Pritalio.MachineType == PritalioTypes.H100 )
                    {
                        m_MillingDepthAdjuster = new MillingDepthAdjuster_H100( m_Pritalio );
                    }
                    else
                    {
                        m_MillingDepthAdjuster = new MillingDepthAdjusterNone( m_Pritalio );
                    }
                    break;

                case ToolExchangeType.MANUAL:
                    m_ToolExchange = new ToolExchangeManual( this );
                    m_MillingDepthAdjuster = new MillingDepthAdjusterNone( m_Pritalio );
                    break;
               
                default:
                    break;
                               
            }
        }

        private void Pritalio_OnInfo( object theSender,InfoEventArgs theEventArgs )
        {
            if ( theEventArgs.Type == InfoType.ToolHolderMagazineChanged )
            {
                fireToolHolderMagazineUpdated();
            }
        }
   
        /// <summary>
        /// Save the tool table settings. Tool table information include all tools for
        /// tool exchanger as well as damage detection.
        /// </summary>
        /// <returns></returns>
        public Result SaveToolHolderMagazineSettings()
        {
            // Also rejects a missing magazine on the active profile; ActiveProcessingProfile
            // itself is not checked for null here.
            if(m_Pritalio == null || m_Pritalio.ActiveProcessingProfile.ToolHolderMagazine == null)
                return (Result)Error.E_INVALID_PARAMETER;
            return (Result)ToolHolderMagazine.WriteToTLSFile( m_Pritalio.ActiveProcessingProfile.ToolHolderMagazine);
        }

        /// <summary>
        /// Load the tool table settings. Tool table information include all tools for
        /// tool exchanger as well as damage detection.
        /// </summary>
        /// <returns></returns>
        public Result LoadToolHolderMagazineSettings()
        {
            return LoadToolHolderMagazineSettings(false);
        }

        /// <summary>
        /// Loads the settings of the tool holder magazine
        /// </summary>
        /// <param name="theForceLoadFromTLS">Enforce reloading configuration from TLS file.</param>
        /// <returns></returns>
        public Result LoadToolHolderMagazineSettings(bool theForceLoadFromTLS)
        {
            // An empty or missing magazine always triggers a read, even without force.
            if (ToolHolderMagazine == null || ToolHolderMagazine.NrOfSlots < 1 || theForceLoadFromTLS)
            {
                Result hr = ReadTLSFile(true);
                if (hr == Result.S_OK)
                {
                    // A successful read is written back straight away; the result of that save is
                    // not returned, only the read result.
                    SaveToolHolderMagazineSettings();
                }
                return hr;
            }
            return Result.S_OK;
        }

        private Result ReadTLSFile(bool theForceRead)
        {
            if (m_Pritalio == null || m_Pritalio.ActiveProcessingProfile == null) return (Result)Error.E_NO_DEVICE;

            if (ToolHolderMagazine == null)
            {
                ToolHolderMagazine = new ToolHolderMagazine(m_Pritalio.ActiveProcessingProfile.ToolsPath);
            }

            // Reloading is skipped only when the same profile file was the last one read
            // successfully and no reload is forced.
            if (theForceRead || m_Pritalio.ActiveProcessingProfile.Filename != m_LastLoadedTLS)
            {
                // Slots are numbered from 1 up to NrOfSlots inclusive; every slot is cleared
                // before reading so tools from a previous profile do not survive a partial read.
                int i = 1;
                while (i <= ToolHolderMagazine.NrOfSlots)
                {
                    ToolHolderMagazine.ClearTool(i);
                    i++;
                }
                Result hr = getPathAndReadTLS();
                if (hr != Result.S_OK)
                {
                    // The remembered file name is kept after a failed read when the magazine still
                    // has slots; it is cleared only when nothing usable is loaded, so the next
                    // call reads again.
                    if (ToolHolderMagazine.NrOfSlots <= 0)
                    {
                        m_LastLoadedTLS = string.Empty;
                    }
                    return hr;
                }
                // Recorded only after a successful read, which is what lets the check above skip
                // repeated reads.
                m_LastLoadedTLS = m_Pritalio.ActiveProcessingProfile.Filename;
            }
            return Result.S_OK;
        }

        /// <summary>
        /// Set/Reset the currently loaded tool.
        /// </summary>
        public ToolInstance CurrentlyLoadedTool
        {
            get
            {
                return m_CurrentlyLoadedTool;
            }
            internal set
            {
                // Once a tool is assigned while the magazine shows no loaded head, the magazine
                // indicator is set to NotValid so it is no longer treated as correct. Setting null
                // never touches the indicator.
                if ((value != null) && (this.Pritalio.ToolMagazine != null) && (this.Pritalio.ToolMagazine.LoadedToolIndicator == HeadTypes.None))
                {
                    this.Pritalio.ToolMagazine.SetLoadedToolIndicator(HeadTypes.NotValid, false); //we set it intially not to be valid, since we can not use the value indicated in the toolmagazine anymore
                }
                m_CurrentlyLoadedTool = value;
            }
        }
    
        /// <summary>
        /// Forget the last known restored from position of a restore configuration
        /// This information is used, eg, for the ask active tool before doing an manual exchange on an pritalio lll/4
        /// device.
        /// </summary>
        public void DeleteLastRestoredFromInfo()
        {
            this.m_LastRestoredFrom = RestoreConfiguration.RestoredFrom.Unknown;
        }

        /// <summary>
        /// If this method returns true, we must know the current active tool when doing a 
        /// manual tool exchange
        /// </summary>
        /// <returns></returns>
        public bool AskingForActiveToolNeeded
        {
            get
            {
                // Only these three restore sources are taken as reliable for the active tool; any
                // other source always asks.
                if (
                     m_LastRestoredFrom == RestoreConfiguration.RestoredFrom.Flash ||
                     m_LastRestoredFrom == RestoreConfiguration.RestoredFrom.Counter ||
                     m_LastRestoredFrom == RestoreConfiguration.RestoredFrom.FileWithCorrectChecksum
                   )
                {
                    if (m_Pritalio != null)
                    {
                        // Even with a reliable source, the tool is asked for when the spindle is
                        // missing. Without a machine the result is true.
                        return !m_Pritalio.CNC_Toolbox.IsSpindleMissing;
                    }
                }
                return true;
            }
        }
        #endregion

    }
}
