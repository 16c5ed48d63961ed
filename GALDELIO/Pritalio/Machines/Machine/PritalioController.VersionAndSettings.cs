namespace GALDELIO.Pritalio.Machines.Machine {
    using System;
    using System.IO;
    using System.Drawing.Imaging;
    using System.Drawing.Drawing2D;
    using System.IO.IsolatedStorage;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Forms;
    using System.Security;

    using GALDELIO.Core.Client;
    using GALDELIO.Core.Client.IContracts;
    using GALDELIO.Core.Client.IContracts.Enumerations;
    using GALDELIO.Core.Client.IContracts.Enumerations.ID;
    using GALDELIO.Core.Client.IContracts.Enumerations.State;
    using GALDELIO.Core.Client.IContracts.Enumerations.Type;
    using GALDELIO.Core.MotionIO;
    using GALDELIO.Core.MotionIO.Enumerations;
    using Laser;
    using GALDELIO.Core.Utility;
    using GALDELIO.Core.Utility.Localization;
    using GALDELIO.Pritalio.Machines.SettingsManagement;
    using SharedStrings = GALDELIO.Pritalio.Machines.Properties.Resources;
    using EvreBex = GALDELIO.Pritalio.Machines.Properties.Resources;

    using GALDELIO.CPro2DBase.Machines;
    using GALDELIO.CPro2DBase.Machines.Controller;
    using GALDELIO.CPro2DBase.Machines.Enumerations;

using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Pritalio.Machines.Auxiliaries;
using GALDELIO.Pritalio.Machines.Auxiliaries.PenController;
using GALDELIO.Pritalio.Machines.UI;
using GALDELIO.Pritalio.Machines.ToolControlling;
using GALDELIO.Pritalio.Machines.Machine.DeviceInfoControlling;
using GALDELIO.Pritalio.Machines.StateControlling.Messages;

    public abstract partial class PritalioController : Machine2D
    {
        #region PROTECTED | INTERNAL methods

        /// <summary>
        /// Receiving Firmware-/Hardware version
        /// Version types :
        /// 0: Hardware version
        /// 1: Firmware version
        /// 2: MachineSerialNumber
        /// 3: Board Version
        /// 4: Extension Board
        /// 5: FPGA Version Number
        /// 6: Machine Type
        /// </summary>
        /// <param name="theSubVersion">Sub-version to retrieve</param>
        /// <param name="theVersion">Version to retrieve</param>
        /// <returns>Result of the function, optional return address of device version</returns>
        public Result GetVersion(SubVersion theSubVersion, out string theVersion)
        {
            string s_Version  = "";
            Result e_Result   = Result.FAIL;

            // The out value is set before the switch so callers always receive an empty string,
            // not null, when a lookup fails.
            theVersion        = string.Empty;

            switch(theSubVersion)
            {
                /// <summary>
                /// -- Firmware Version
                /// </summary>
                case SubVersion.SUBVERSION_FIRMWARE:
                    if(m_MotionIO != null)
                    {
                        if(m_DeviceInfo != null && m_DeviceInfo.GetFirmwareVersion(out s_Version) == Result.NO_ERROR)
                        {
                            theVersion = s_Version;
                            e_Result = Result.NO_ERROR;
                        }
                        else
                        {
                            e_Result = Result.ERROR_MOTIONIO_COMMUNICATION;
                        }
                    }
                    else
                    {
                        e_Result = Result.ERROR_MOTIONIO_COMMUNICATION;
                    }
                    break;
                case SubVersion.SUBVERSION_HARDWARE:
                    if(this.m_DeviceInfo != null)
                    {
                        e_Result = this.m_DeviceInfo.GetFirmwareVersion(out theVersion);
                    }
                    else
                    {
                        e_Result = Result.FAIL;
                    }
                    break;
                case SubVersion.SUBVERSION_MACHINE_SERIAL_NUMBER:
                    if(this.m_DeviceInfo != null)
                    {
                        e_Result = this.m_DeviceInfo.GetMachineSerialNumber(ref theVersion);
                    }
                    else
                    {
                        e_Result = Result.FAIL;
                    }
                    break;
                // Unlike the hardware and serial cases, a missing device info here leaves e_Result
                // at its initial FAIL without setting it, so the outcome matches.
                case SubVersion.SUBVERSION_BOARD_VERSION:
                    if(this.m_DeviceInfo != null)
                    {
                        e_Result = this.m_DeviceInfo.GetBoardVersionNumber(ref theVersion);
                    }
                    break;
                case SubVersion.SUBVERSION_EXTENSION_VERSION:
                    if(this.m_DeviceInfo != null)
                    {
                        e_Result = this.m_DeviceInfo.GetExtensionBoardFirmwareVersion(out theVersion);
                    }
                    break;
                case SubVersion.SUBVERSION_FPGA_VERSION_NUMBER:
                    if(this.m_DeviceInfo != null)
                    {
                        e_Result = this.m_DeviceInfo.GetFpgaVersionNumber(ref theVersion);
                    }
                    break;
                case SubVersion.SUBVERSION_MACHINE_TYPE:
                    // Called on the type rather than on m_DeviceInfo, so this case works even when
                    // m_DeviceInfo is null.
                    e_Result = DeviceInfo.getDeviceDescription(out theVersion);
                    break;
                // This branch returns at once instead of falling through to the shared return; it
                // needs no device connection because the version is read from the assembly that
                // holds this controller.
                case SubVersion.SUBVERSION_INTEGRATION_VERSION:
                    Result e_IntegrationResult = Result.ERROR_MOTIONIO_COMMUNICATION;
                    try
                    {
                        Assembly rAssembly = Assembly.GetAssembly(typeof(GALDELIO.Pritalio.Machines.Machine.PritalioController));
                        if (rAssembly != null)
                        {
                            theVersion = rAssembly.GetName().Version.ToString();
                            e_IntegrationResult = Result.NO_ERROR;
                        }
                    }
                    catch
                    {
                        e_IntegrationResult = Result.ERROR_MOTIONIO_EXCEPTION;
                    }

                    // Without an assembly the result stays a communication error even though no
                    // communication happened; any exception gives ERROR_MOTIONIO_EXCEPTION.
                    return e_IntegrationResult;
                default:
                    e_Result = Result.NOT_SUPPORTED;
                    break;
            }

            return e_Result;
        }

        /// <summary>
        /// Host Application for put/get also for the controller and all children
        /// </summary>
        /// <param name="theHost">Host application(cad/test)</param>
        internal void setHostApplication(HostApplication theHost)
        {
            // The tool controller flag is updated only when the host actually changes; setting the
            // same host again does nothing.
            if(m_Host != theHost)
            {
                m_Host = theHost;
                
                if(m_ToolController != null)
                {
                    m_ToolController.IsCadApp = (theHost == HostApplication.CAD_APPLICATION);
                }
            }
        }

        /// <summary>
        /// main application form
        /// </summary>
        internal IWin32Window ApplicationMainForm
        {
            get
            {
                return m_ApplicationMainForm;
            }
            set
            {
                m_ApplicationMainForm = value;

                // A real Form is used directly as both host and main form; any other window handle
                // gets a hidden form without a taskbar entry that stands in as host.
                Form l_Form = value as Form;
                
                if (l_Form != null)
                {
                    m_OcxHostingForm = l_Form;
                    m_MainApplicationForm = l_Form;
                }
                else
                {
                    // The hidden host form is reused across calls and only rebuilt once it is
                    // missing or disposed, so repeated assignments do not pile up forms.
                    if (m_OcxHostingForm == null ||
                        m_OcxHostingForm.IsDisposed)
                    {
                        m_OcxHostingForm = new System.Windows.Forms.Form();
                        m_OcxHostingForm.ShowInTaskbar = false;
                    }

                    m_MainApplicationForm = m_OcxHostingForm;
                }
            }
        }
        #endregion

        /// <summary>
        /// Gets the reference contact plate distance for the Millimeter application
        ///        (default value)
        /// </summary>
        public double ReferenceHoleDistanceDefault_mm { get { return 295; } }

        /// <summary>
        /// Determines whether the machine is virtual or real
        /// </summary>
        public override bool IsVirtual { get { return (this.MachineType == PritalioTypes.VIRTUAL || 
                                                      this.MachineType == PritalioTypes.VIRTUALPROTOWELD); } }

        /// <summary>
        /// Gets the reference contact plate strip thickness in millimeter
        /// </summary>
        public double ReferenceHoleStripThickness_mm { get { return 1.0; } }

        /// <summary>
        /// check, if depth limiter can be removed (as well whether machine provides a depth limiter at all)
        /// </summary>
        public override bool SupportsRemovingDepthLimiter { get { return this.m_Pen.SupportsRemovingDepthLimiter; } }

        /// <summary>
        /// Gets the maximum surface thickness which can be processed by 2D machines.
        /// </summary>
        public override double MaxSurfaceThickness2D_mm { get { return 0.3; } }

        /// <summary>
        /// Gets the maximum depth for 2.5D processing
        /// </summary>
        public double MaxDepth25D_mm { get {
            // Non-laser machines use a fixed limit of 8 mm; ProtoLaser limits come from the
            // settings and depend on whether milling or deep surface milling is enabled.
            if (!this.IsProtoLaser)
            {
                return 8.0;
            }
            else if (this.IsMillingOrDeepSurfaceMillingEnabled)
            {
                return this.PritalioSettings.MaxDepth25D_MovableZAxis_mm;
            }
            else
            {
                return this.PritalioSettings.MaxDepth25D_RemovableDepthLimiter_mm;
            }
        }}

        /// <summary>
        /// Gets the maximum depth for first phase of pocketing
        /// </summary>
        public double MaxDepthPocketing_mm { get {
            // Same split as the 2.5D depth: 1.8 mm fixed for non-laser machines, settings values
            // for ProtoLaser.
            if (!this.IsProtoLaser)
            {
                return 1.8;
            }
            else if (this.IsMillingOrDeepSurfaceMillingEnabled)
            {
                return this.PritalioSettings.MaxDepthPocketing_MoveableZAxis_mm;
            }
            else
            {
                return this.PritalioSettings.MaxDepthPocketing_Ramp_mm;
            }
        }
        }

        #region PUBLIC methods

        /// <summary>
        /// Restarts the machine(s) (reset)
        /// </summary>
        /// <returns>Result of the function, optional return address of device version</returns>
        public new Result RestartControl()
        {
            Result  e_Result = Result.FAIL;

            // The controller is set back to remote only after a successful restart; a failed
            // restart returns its own error and no remote call is made.
            e_Result = m_Connection.DisconnectDevice();

            if(e_Result == Result.NO_ERROR)
            {
                // set Controller back to remote
                e_Result = m_Connection.ConnectDevice();
            }
            
            return e_Result;
        }

        /// <summary>
        /// Gets the machines type description as string
        /// </summary>
        internal string MachineTypeDescription
        {
            get
            {
                return (String.Format("GALDELIO Pritalio {0}", LocalizedEnumConverter.TranslateEnumValue(this.MachineType)));
            }
        }

        /// <summary>
        /// Gets the reference to a GALDELIO MotionIO layer that was created for testing purposes
        /// </summary>
        /// <remarks>
        /// Field is null if machine is based on customer software.
        /// </remarks>
        public GALDELIOMotionIO ReferenceToMotionIoForTestApp
        {
            get
            {
                // The MotionIO layer is exposed only to the test application; any other host gets
                // null even when the layer exists.
                if (m_Host == HostApplication.TEST_APPLICATION)
                {
                    return m_MotionIO;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// The pritalio settings, under the name most callers use.
        /// </summary>
        public GALDELIO.Pritalio.Machines.SettingsManagement.Settings Settings
        {
            get { return m_Settings; }
        }

        internal GALDELIO.Pritalio.Machines.SettingsManagement.Settings GetSettings()
        {
            return m_Settings;
        }

        internal void SetSettings(GALDELIO.Pritalio.Machines.SettingsManagement.Settings theSettings)
        {
            m_Settings = theSettings;
        }

        /// <summary>
        /// The machine type's settings file (getSettingsFilename), for the settings' own handling.
        /// </summary>
        internal string GetSettingsFileName()
        {
            return getSettingsFilename();
        }

        /// <summary>
        /// Gets or sets the pritalio settings
        /// </summary>
        public GALDELIO.Pritalio.Machines.SettingsManagement.Settings PritalioSettings
        {
            get
            {
                return m_Settings;
            }

            set
            {
                m_Settings = value;
            }
        }

        /// <summary>
        /// Gets or sets the pritalio settings
        /// </summary>
        public GALDELIO.Pritalio.Machines.SettingsManagement.SettingsContainer SettingsForPrefController
        {
            get
            {
                return m_SettingsForPrefController;
            }

            set
            {
                m_SettingsForPrefController = value;
            }

        }

        /// <summary>
        /// OCX plugin related method
        /// Returns the Hosting state of the Visible property of the OCX control.
        /// Normally when the OCX control is created prior to the Form that hosts it,
        /// the Visible property to that OCX is False and the container Form changes
        /// it to True when it has be shown.
        /// </summary>
        /// <param name="theDialogState">Visible or not</param>
        /// <returns>Result of the function, optional return address of device version</returns>
        public Result GetDialogState(ref GALDELIO.Core.Client.IContracts.Enumerations.State.DialogState theDialogState)
        {
            theDialogState = DialogState.NORMAL;

            // The dialog counts as modal only while the settings form exists and is visible; after
            // it closes the field keeps the form but the state falls back to NORMAL.
            if (m_SettingsForm != null &&
                m_SettingsForm.Visible)
            {
                theDialogState = DialogState.MODAL;
            }

            return Result.NO_ERROR;
        }

        /// <summary>
        /// Shows the machine settings dialog
        /// </summary>
        public void ShowSettings()
        {
            // Without loaded settings there is nothing to edit or restore, so the dialog is not
            // shown at all.
            if (m_Settings == null)
            {
                return;
            }

            // A separate copy is taken first because the dialog edits m_Settings directly; on
            // cancel that copy is written back, undoing every change made in the dialog.
            Settings l_CopyOfSettings = new Settings(this);

            Settings.DeepCopy(m_Settings, l_CopyOfSettings);

            m_SettingsForm = new SettingsForm(m_Settings, this);

            // Any result other than OK, including closing the window, counts as cancel and
            // restores the previous values.
            if (m_SettingsForm.ShowDialog() != DialogResult.OK)
            {
                Settings.DeepCopy(l_CopyOfSettings, m_Settings);
            }
            else
            {
                // Settings are applied to the machine before saving, and the state-changed event
                // is sent last, so listeners see settings that are both applied and saved.
                SettingSynchronization.synchronizeAllSettingsToMachine(this, this.PritalioSettings, true);

                this.PritalioSettings.SaveSettings();

                EventsAndMessages.firePritalioControllerInfo(this, new InfoEventArgs(ModuleID.MOD_PRITALIO, 0, "", InfoType.CPRO_STATE_CHANGED, (int)Dialogs.PritalioSettings, SharedStrings.TXT_MACHINE_SETTINGS_CHANGED));
            }

            // Runs on both OK and cancel, so the open flag for the dialog is always cleared.
            EventsAndMessages.fireDialogClosed(Dialogs.PritalioSettings, false);
        }

        /// <summary>
        /// Sets the configuration items into MotionIO
        /// </summary>
        override public Result SetMotionIOConfig()
        {
            //Prep
            ConnectionType e_ConnectionType      = m_Settings.TypeOfConnection;
            int           i_ConnectionPortID     = m_Settings.ConnectionPortID;

            // Write the ini-File manually
            writeToMotionIoIni(e_ConnectionType, i_ConnectionPortID);

            return Result.NO_ERROR;
        }

        protected void writeToMotionIoIni(ConnectionType theConnectionType, int theConnectionPortID)
        {
            IniFile     l_IniFile              = new IniFile();
            String  s_IniFileLocation;
            String  s_IniSection;
            String  s_MultiMachine;
            String  s_IniValue            = String.Empty;

            // Load the File

            s_IniFileLocation             = motionIoLocation;

            // Set configuration for MotionIO
            s_IniSection                  = EvreBex.INTERFACE;
            s_MultiMachine                = LocalizedEnumConverter.TranslateEnumValue(this.MachineType);
            // Ethernet and any unlisted connection type leave the value empty, which skips the
            // interface-type write further down and keeps the existing entry in the file.
            switch(theConnectionType)
            {
                case ConnectionType.COM:
                    s_IniValue            = EvreBex.INTERFACETYPE_VALUE_SERIAL;
                    break;
                case ConnectionType.USB :
                    s_IniValue            = EvreBex.INTERFACETYPE_VALUE_USB;
                    break;
                case ConnectionType.VIRTUAL:
                    s_IniValue            = EvreBex.INTERFACETYPE_VALUE_VIRTUAL;
                    break;
                case ConnectionType.ETHERNET:
                default:
                    break;
            }

            // Every result from these writes is overwritten by the next and never examined, so a
            // failed write does not stop the rest or change what SetMotionIOConfig returns.
            Result    e_Result    = l_IniFile.Write(s_IniFileLocation, s_IniSection, EvreBex.MULTIMACHINE, s_MultiMachine);

            writeAndCheck(l_IniFile, s_IniFileLocation, s_IniSection, EvreBex.SYSTEMTYPE, this.MachineTypeDescription);

            // Sets the connected port (COM)
            if (theConnectionPortID >= 0)
            {
                e_Result =  l_IniFile.Write(s_IniFileLocation, s_IniSection, EvreBex.COMMPORT, theConnectionPortID.ToString());
            }

            // Sets the connection type
            if (!String.IsNullOrEmpty(s_IniValue))
            {
                e_Result         = l_IniFile.Write(s_IniFileLocation, s_IniSection, EvreBex.INTERFACETYPE, s_IniValue);
            }

            // The value -12 marks a timeout that was never chosen; it is resolved once here and
            // written back into the settings, so later calls skip this branch. ProtoLaser gets
            // 10000, every other system type gets -1.
            if (m_Settings.CommandTimeout_ms == -12)
            {
                if (this.SystemType == MotionIOConstants.SystemType.SMCU4)
                {
                    m_Settings.CommandTimeout_ms = 10000;
                }
                else
                {
                    m_Settings.CommandTimeout_ms = -1;
                }
            }

            // Zero or negative timeouts, including the -1 chosen above, write no timeout key at
            // all, so whatever the file already holds stays in place.
            if (m_Settings.CommandTimeout_ms > 0)
            {
                e_Result         = l_IniFile.Write(s_IniFileLocation, s_IniSection, EvreBex.INTERFACETIMEOUT, m_Settings.CommandTimeout_ms);
            }

            // These keys are written on every call no matter the connection type; both flags are
            // always reset to 0.
            e_Result         = l_IniFile.Write(s_IniFileLocation, s_IniSection, EvreBex.INTERFACERELOADTIMEOUT, m_Settings.CommandTimeout_ms.ToString());
            e_Result         = l_IniFile.Write(s_IniFileLocation, s_IniSection, EvreBex.SYSTEMTYPEID, ((int)this.SystemType).ToString());
            e_Result         = l_IniFile.Write(s_IniFileLocation, s_IniSection, EvreBex.INTERFACEMODE, EvreBex.INTERFACEMODE_VALUE);
            e_Result         = l_IniFile.Write(s_IniFileLocation, s_IniSection, EvreBex.INTERFACEFLAG1, 0);
            e_Result         = l_IniFile.Write(s_IniFileLocation, s_IniSection, EvreBex.INTERFACEFLAG2, 0);
        }

        /// <summary>
        /// The motion layer's ini file in the configuration folder; its folder is created when it
        /// does not exist yet.
        /// </summary>
        private String motionIoLocation
        {
            get
            {
                String aPath = String.Empty;
                AddPathInformation(ref aPath);
                String aPathForMotionIo = aPath + "GALDELIOMotionIO";
                if (!Directory.Exists(aPathForMotionIo))
                    Directory.CreateDirectory(aPathForMotionIo);
                return aPathForMotionIo + @"\GALDELIOMotionIO.ini";
            }
        }

        /// <summary>
        /// The result of the write is kept only in a local, so this behaves the same as a plain
        /// write.
        /// </summary>
        private void writeAndCheck(IniFile theIni, String theIniFileLocation, String theIntItem, String theIniEntry, String theIniValue)
        {
            Result    e_Result    = theIni.Write(theIniFileLocation, theIntItem, theIniEntry, theIniValue);
        }

        /// <summary>
        /// Gets the file name of the default settings
        /// </summary>
        internal string defaultSettingsFileName
        {
            get
            {
                return (String.Format("Settings_{0}.xml", LocalizedEnumConverter.TranslateEnumValue(MachineType)));
            }
        }

        /// <summary>
        /// Gets the settings
        /// </summary>
        public override GALDELIO.CPro2DBase.Machines.Settings.MachineSettings Settings2D
        {
            get
            {
                return m_Settings;
            }
        }

        #endregion
    }
}
