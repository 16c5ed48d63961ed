using System;
using GALDELIO.Core.Client;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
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
                if ((m_Pritalio != null) && (m_Pritalio.PritalioSettings != null) && (m_Pritalio.PritalioSettings.ToolExchangeSettings != null))
                {
                    return m_Pritalio.PritalioSettings.ToolExchangeSettings.ActiveToolSpot;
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
                if ((m_Pritalio != null) && (m_Pritalio.PritalioSettings != null) && (m_Pritalio.PritalioSettings.ToolExchangeSettings != null))
                {
                    m_Pritalio.PritalioSettings.ToolExchangeSettings.ActiveToolSpot = value;

                    if (m_Pritalio.PritalioSettings.ToolExchangeSettings.ShouldSerializeActiveToolSpot())
                    {
                        //save milling information
                        m_Pritalio.PritalioSettings.SaveSettings();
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
                m_ToolExchange.ToolForSafeStateNeeded();
            }
            else if (m_Pritalio.Pen != null && m_Pritalio.Pen.CurrentToolType == PritalioToolType.LASER)
            {
                m_ToolExchange.ToolForSafeStateNeeded();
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
                CurrentAdjustedWidthValue_mm = theConfig.CurrentAdjustedWidth_mm;   //important for the depth check of automaticTeaching
                CurrentAdjustedDepthValue_mm = theConfig.CurrentAdjustedDepth_mm;   //important for the depth check
                LastUsedDistanceForMillingDepthAdjustment_mm = theConfig.LastDistanceUsedForMillingDepthAdjustment_mm;
                ActiveToolOffsetOnRamp_mm = theConfig.LastOffsetUsedForMillingDepthAdjustment_mm;
                // The adjusted height is only applied when the file marks it as specified;
                // otherwise the flag stays as the setter above left it.
                if (theConfig.ActiveToolAdjustedHeightSpecified)
                {
                    ActiveToolAdjustedHeight = theConfig.ActiveToolAdjustedHeight;
                }
                // m_Pritalio is used without a null check here, so callers must
                // only restore with a machine attached.
                if (m_Pritalio.Pen != null)
                {
                    m_Pritalio.Pen.CurrentToolType = theConfig.ToolType;
                }
                // The exchange state is restored last, after all the tool values.
                ToolExchangeState = theConfig.ToolExchangeState;
                m_LastRestoredFrom = theConfig.TypeOfRestoring;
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
                    wasSaved = theConfig.SaveRestoreFile(m_Pritalio, aFullFilePath);
                }
                else
                {
                    // Without a machine the path cannot be completed, so nothing is written.
                    return Result.DEVICE_NOT_AVAILABLE;
                }
                if (wasSaved)
                {
                    return Result.OK;
                }
                else
                {
                    return Result.FileWrite;
                }
            }
            else
            {
                return Result.OK;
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
            aConfig.SaveRestoreFile(m_Pritalio, string.Empty);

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
            switch (m_Pritalio.TypeOfToolExchange)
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
            if ( theEventArgs.InfoType == InfoType.ToolHolderMagazineChanged
 )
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
            // Also rejects a missing magazine in the settings; PritalioSettings itself is not
            // checked for null here. The magazine is saved with the settings that hold it.
            if(m_Pritalio == null || m_Pritalio.PritalioSettings.ToolHolderMagazine == null)
                return Result.InvalidParameters;
            return m_Pritalio.PritalioSettings.SaveSettings();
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
            if (ToolHolderMagazine == null || ToolHolderMagazine.Count < 1 || theForceLoadFromTLS)
            {
                Result hr = ReadTLSFile(true);
                if (hr == Result.OK)
                {
                    // A successful read is written back straight away; the result of that save is
                    // not returned, only the read result.
                    SaveToolHolderMagazineSettings();
                }
                return hr;
            }
            return Result.OK;
        }

        private Result ReadTLSFile(bool theForceRead)
        {
            if (m_Pritalio == null || m_Pritalio.PritalioSettings == null) return Result.DEVICE_NOT_AVAILABLE;

            if (ToolHolderMagazine == null)
            {
                ToolHolderMagazine = new ToolHolderMagazine(m_Pritalio.MaxToolPositions);
            }

            // Reloading is skipped only when the same tool list file was the last one read
            // successfully and no reload is forced.
            if (theForceRead || m_Pritalio.PritalioSettings.TLSFile != m_LastLoadedTLS)
            {
                // Slots are numbered from 1 up to Count inclusive; every slot is cleared
                // before reading so tools from a previous file do not survive a partial read.
                int i = 1;
                while (i <= ToolHolderMagazine.Count)
                {
                    ToolHolderMagazine[i].Tool = string.Empty;
                    i++;
                }
                Result hr = getPathAndReadTLS();
                if (hr != Result.OK)
                {
                    // The remembered file name is kept after a failed read when the magazine still
                    // has slots; it is cleared only when nothing usable is loaded, so the next
                    // call reads again.
                    if (ToolHolderMagazine.Count <= 0)
                    {
                        m_LastLoadedTLS = string.Empty;
                    }
                    return hr;
                }
                // Recorded only after a successful read, which is what lets the check above skip
                // repeated reads.
                m_LastLoadedTLS = m_Pritalio.PritalioSettings.TLSFile;
            }
            return Result.OK;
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
                // Loading a tool while the dispenser head is active switches back to the
                // mill/drill head first. Setting null never touches the head.
                if ((value != null) && (this.Pritalio.Head != null) && (this.Pritalio.Head.ActiveHead == HeadTypes.Dispenser))
                {
                    this.Pritalio.Head.SetActiveHead(HeadTypes.Mill, false);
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
                        // Even with a reliable source, the tool is asked for unless the machine
                        // exchanges its tools itself. Without a machine the result is true.
                        return !(m_Pritalio is Machine.SMCU4.SPritalio_SMCU4_AutoToolExchange);

                    }
                }
                return true;
            }
        }
        #endregion

    }
}
