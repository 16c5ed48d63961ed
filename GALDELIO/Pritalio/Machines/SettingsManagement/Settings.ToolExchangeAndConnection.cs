/*
 * Exposes tool-exchange, home and pause position, calibration, camera, depth-limiter, laser,
 * dispenser and connection settings as properties that a property grid shows and XmlSerializer
 * reads and writes. Many properties only forward to the shared sub-objects m_Dimensions,
 * m_Calibration, m_Camera and m_ConnectionInfo, so those must exist before the properties are read
 * or deserialized into. The ShouldSerialize methods decide what gets written. Several depend on
 * m_Pritalio, which may be null when no machine is attached. The XmlBackward properties accept
 * flat element names on load but always return false, so they are never written. The getters for
 * the settings objects create those objects on first read.
 */
using State = GALDELIO.Core.Client.IContracts.Enumerations.State;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Xml.Serialization;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.Machine;

namespace GALDELIO.Pritalio.Machines.SettingsManagement
{
    public partial class Settings : MachineSettings
    {
        #region properties

        /// <summary>
        /// This parameter is only used in case of a from-side-tool exchange (theEventArgs.g. S63
        /// or S103) to pick up ref hole drilling tools from a different
        /// height than other tools. The value is relative to normal
        /// Pick Up Height
        /// </summary>
        [Description("This parameter is only used in case of a from-side-tool exchange (theEventArgs.g. S63 or S103) to pick up ref hole drilling tools from a different height than other tools. The value is relative to normal Pick Up Height")]
        [Browsable(true)]
        public double ToolExchangePickUpOffsetForRefHole_mm
        {
            get { return m_ToolExchangePickUpOffsetForRefHole_mm; }
            set { m_ToolExchangePickUpOffsetForRefHole_mm = value; }
        }

        /// <summary>
        /// XmlSerializer and the property grid both find this method by its name pattern. With no
        /// machine attached (m_Pritalio null) the value is always written, so editing offline keeps
        /// it. With a machine attached, it is written only when the tool exchange type is FROMSIDE,
        /// and any other type drops it on the next save.
        /// </summary>
        public bool ShouldSerializeToolExchangePickUpOffsetForRefHole_mm()
        {
            return m_Pritalio == null || m_Pritalio.TypeOfToolExchange == ToolExchangeType.FROMSIDE;
        }

        [Browsable(true)]
        [Description("offset that is used at picking the tool in case that afterwards the tool is adjusted at the ramp. Positive values mean that the head moves further down.")]
        public double ToolExchangeWithAdjustment_PickUpOffsetForDrillingTools_mm
        {
            get { return m_ToolExchangeWithAdjustment_PickUpOffsetForDrillingTools_mm; }
            set { m_ToolExchangeWithAdjustment_PickUpOffsetForDrillingTools_mm = value; }
        }

        /// <summary>
        /// Same rule as ShouldSerializeToolExchangePickUpOffsetForRefHole_mm. The three pick-up
        /// offset properties share it, so a change to the condition has to be made in all three
        /// methods.
        /// </summary>
        public bool ShouldSerializeToolExchangeWithAdjustment_PickUpOffsetForDrillingTools_mm()
        {
            return m_Pritalio == null || m_Pritalio.TypeOfToolExchange == ToolExchangeType.FROMSIDE;
        }

        [Browsable(true)]
        public double ToolExchangeWithAdjustment_PickUpOffsetForRefHoleTools_mm
        {
            get { return m_ToolExchangeWithAdjustment_PickUpOffsetForRefHoleTools_mm; }
            set { m_ToolExchangeWithAdjustment_PickUpOffsetForRefHoleTools_mm = value; }
        }

        public bool ShouldSerializeToolExchangeWithAdjustment_PickUpOffsetForRefHoleTools_mm()
        {
            return m_Pritalio == null || m_Pritalio.TypeOfToolExchange == ToolExchangeType.FROMSIDE;
        }

        [DisplayName("Configuration File for tool holder magzine")]
        [Category("Tool Exchange")]
        public string TLSFile
        {
            // A null field is replaced by string.Empty and stored back, so callers never get null
            // here, even after XML left the element out.
            get
            {
                if (m_TLSFile == null) { m_TLSFile = string.Empty; }
                return m_TLSFile;
            }
            set {  m_TLSFile= value; }
        }

        /// <summary>
        /// XmlIgnore keeps the path out of the file itself, and ReadOnly only locks it in the grid.
        /// Code can still assign it through the public setter.
        /// </summary>
        [DisplayName("Settings file")]
        [Category("Application Settings")]
        [XmlIgnore]
        [ReadOnly(true)]
        public string SettingsFile
        {
            get { return m_SettingsFile; }
            set { m_SettingsFile = value; }
        }

        /// <summary>
        /// Maps the flat element HomePosition_WithVacuumTable_mm onto m_Dimensions, so the value
        /// ends up there. Browsable(false) keeps the grid from showing a second copy of a value
        /// that m_Dimensions already holds. The setter dereferences m_Dimensions, so m_Dimensions
        /// must exist before deserialization runs.
        /// </summary>
        [Category("Home Position")]
        [Browsable(false)]
        [XmlElement("HomePosition_WithVacuumTable_mm")] 
        public Point3D XmlBackwardHomePosition_WithVacuumTable_mm
        {
            get { return m_Dimensions.HomePosition_WithVacuumTable_mm; }
            set { m_Dimensions.HomePosition_WithVacuumTable_mm = value; }
        }

        /// <summary>
        /// Returning false means the element is read when the file is loaded but never written
        /// again. From then on the value is saved only through m_Dimensions.
        /// </summary>
        public bool ShouldSerializeXmlBackwardHomePosition_WithVacuumTable_mm()
        {
            return false;
        }

        [XmlElement("HomePosition_NoVacuumTable_mm")]
        [Browsable(false)]
        [Category("Home Position")]
        public Point3D XmlBackwardHomePosition_NoVacuumTable_mm
        {
            get { return m_Dimensions.HomePosition_NoVacuumTable_mm; }
            set { m_Dimensions.HomePosition_NoVacuumTable_mm = value; }
        }

        public bool ShouldSerializeXmlBackwardHomePosition_NoVacuumTable_mm()
        {
            return false;
        }

        /// <summary>
        /// Same read-only-on-load mapping as the home positions, here for the pause position in
        /// m_Dimensions.
        /// </summary>
        [XmlElement("PausePosition_mm")] 
        [Browsable(false)]
        [Category("Application Settings")]
        public Point3D XmlBackwardPausePosition_mm
        {
            get { return m_Dimensions.PausePosition_mm; }
            set { m_Dimensions.PausePosition_mm = value; }
        }

        public bool ShouldSerializeXmlBackwardPausePosition_mm()
        {
            return false;
        }

        [DisplayName("Position for manual tool exchange")]
        [Category("Tool Exchange")]
        public Point3D ToolExchangeManualPosition_mm
        {
            get { return m_ToolExchangeManualPosition_mm; }
            set { m_ToolExchangeManualPosition_mm = value; }
        }


        [ReadOnly(true)]
        [Category("Application Settings")]
        [XmlIgnore]
        public long DefaultMotorRotationMill_rpm
        {
            // Reading clamps the stored value to m_MaxRotation_rpm minus 5000 and writes the
            // result back into the field. For example, with a maximum of 24000 rpm a stored 20000
            // becomes 19000 and stays 19000. Raising the maximum later does not bring back the
            // earlier value.
            get
            {
                m_DefaultMotorRotationMill_rpm = Math.Min(m_DefaultMotorRotationMill_rpm, m_MaxRotation_rpm-5000);
                
                return m_DefaultMotorRotationMill_rpm;
            }
            set 
            { 
                m_DefaultMotorRotationMill_rpm = value;
            }
        }

        [ReadOnly(true)]
        [Category("Application Settings")]
        [XmlIgnore]
        public long DefaultMotorRotationDrill_rpm
        {
            get
            {
                // Same clamp as DefaultMotorRotationMill_rpm, written back the same way.
                m_DefaultMotorRotationDrill_rpm = Math.Min(m_DefaultMotorRotationDrill_rpm, m_MaxRotation_rpm-5000);

                return m_DefaultMotorRotationDrill_rpm;
            }
            set
            {
                m_DefaultMotorRotationDrill_rpm = value;
            }
        }

        /// <summary>
        /// XmlIgnore means this flag is never saved or loaded. It only affects the running
        /// instance.
        /// </summary>
        [XmlIgnore]
        [Category("Device Settings")]
        [Description("Disable spindle for debug or demonstration purposes.")]
        public bool DisableSpindle
        {
            get { return m_DisableSpindle; }
            set { m_DisableSpindle = value; }
        }

        /// <summary>
        /// Maps the flat CalibrationFile element onto m_Calibration, which must exist before
        /// deserialization assigns the value.
        /// </summary>
        [Browsable(false)]
        [Category("Calibration Settings")]
        [Editor(typeof(FileNameEditor), typeof(UITypeEditor))]
        [XmlElement("CalibrationFile")]
        public string XmlBackwardCalibrationFile
        {
            get { return m_Calibration.CalibrationFile; }
            set { m_Calibration.CalibrationFile = value; }
        }


        [Browsable(false)]
        [XmlElement("CalibrationKey")]
        [ReadOnly(true)]
        [Category("Calibration Settings")]
        public string XmlBackwardCalibrationKey
        {
            get { return m_Calibration.CalibrationKey; }
            set { m_Calibration.CalibrationKey = value; }
        }

        /// <summary>
        /// Like the other XmlBackward calibration properties, the key is accepted on load and then
        /// saved only through m_Calibration.
        /// </summary>
        public bool ShouldSerializeXmlBackwardCalibrationKey()
        {
            return false;
        }

        public bool ShouldSerializeXmlBackwardCalibration_ExpectedKey()
        {
            return false;
        }

        [XmlElement("Calibration_ExpectedKey")]
        [Browsable(false)]
        [Category("Calibration Settings")]
        public string XmlBackwardCalibration_ExpectedKey
        {
            get { return m_Calibration.Calibration_ExpectedKey; }
            set { m_Calibration.Calibration_ExpectedKey = value; }
        }

        /// <summary>
        /// The read state is also taken on load only. The value lives in
        /// m_Calibration.CalibrationRead.
        /// </summary>
        public bool ShouldSerializeXmlBackwardCalibrationRead()
        {
            return false;
        }

        [XmlElement("CalibrationRead")]
        [Browsable(false)]
        [Category("Calibration Settings")]
        public CalibrationReadState XmlBackwardCalibrationRead
        {
            get { return m_Calibration.CalibrationRead; }
            set { m_Calibration.CalibrationRead = value; }
        }

        public bool ShouldSerializeXmlBackwardUseCalibrationFromFile()
        {
            return false;
        }

        [Browsable(false)]
        [XmlElement("UseCalibrationFromFile")]
        [Category("Calibration Settings")]
        public bool XmlBackwardUseCalibrationFromFile
        {
            get { return m_Calibration.UseCalibrationFromFile; }
            set { m_Calibration.UseCalibrationFromFile = value; }
        }

        /// <summary>
        /// Camera window location and size are read from the flat elements into m_Camera and are
        /// never written back under those names.
        /// </summary>
        public bool ShouldSerializeXmlBackwardCameraWindowLocation()
        {
            return false;
        }

        [Category("Application Settings")]
        [XmlElement("CameraWindowLocation")]
        [Browsable(false)]
        public Point XmlBackwardCameraWindowLocation
        {
            get { return m_Camera.XmlBackwardCameraWindowLocation; }
            set { m_Camera.XmlBackwardCameraWindowLocation = value; }
        }

        /// <summary>
        /// Unlike Dispenser, Laser and DepthLimiter, this getter creates nothing, so a missing
        /// object stays null and ShouldSerializeMachineSynchronization leaves it out.
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Editor(typeof(TypeEditorByProperties), typeof(UITypeEditor))]
        [Category("Machine Synchronization")]
        public PritalioSettings_MachineSynchronization MachineSynchronization
        {
            get { return m_MachineSynchronization; }
            set { m_MachineSynchronization = value; }
        }

        public bool ShouldSerializeMachineSynchronization()
        {
            return (m_MachineSynchronization != null);
        }

        [Category("Dispenser Settings")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Editor(typeof(TypeEditorByProperties), typeof(UITypeEditor))]
        public PritalioSettings_Dispenser Dispenser
        {
            get 
            {
                //Always instanciate this object for display purpose
                if (m_DispenserSettings == null)
                {
                    // The new object receives m_Pritalio as it is at this moment, which may be
                    // null when no machine is attached.
                    m_DispenserSettings = new PritalioSettings_Dispenser(this.m_Pritalio);
                }
                return  m_DispenserSettings;
            }
            set { m_DispenserSettings = value; }
        }

        public bool ShouldSerializeDispenser()
        {
            // The element is written only if the object exists and either no machine is attached
            // or the attached machine reports SupportsDispenser. Because the getter creates the
            // object, showing it in the grid is enough to make the first condition true.
            return (m_DispenserSettings != null && (m_Pritalio == null || m_Pritalio.SupportsDispenser));
        }

        [Category("Depth limiter Settings")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Editor(typeof(TypeEditorByProperties), typeof(UITypeEditor))]
        public PritalioSettings_DepthLimiter DepthLimiter
        {
            get
            {
                //Always instanciate this object for display purpose
                if (m_DepthLimiterSettings == null)
                {
                    m_DepthLimiterSettings = new PritalioSettings_DepthLimiter();
                }
                return m_DepthLimiterSettings;
            }
            set { m_DepthLimiterSettings = value; }
        }

        /// <summary>
        /// The getter creates the object, so after any read, for example by the grid, this returns
        /// true and the depth limiter is written on the next save.
        /// </summary>
        public bool ShouldSerializeDepthLimiter()
        {
            return (m_DepthLimiterSettings != null);
        }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Category("Laser Settings")]
        [Editor(typeof(TypeEditorByProperties), typeof(UITypeEditor))]
        public PritalioSettings_Laser Laser
        {
            get 
            {
                //Always instanciate this object for display purpose
                if (m_LaserSettings == null)
                {
                    m_LaserSettings = new PritalioSettings_Laser();
                }
                return m_LaserSettings;
            }
            set { m_LaserSettings = value; }
        }

        public bool ShouldSerializeLaser()
        {
            // Written when the object exists and the machine is unknown (m_Pritalio null) or its
            // DefaultLaserAvailability is anything other than NOT_AVAILABLE.
            return (m_LaserSettings != null && (m_Pritalio == null || m_Pritalio.DefaultLaserAvailability != State.OptionState.NOT_AVAILABLE));
        }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Editor(typeof(TypeEditorByProperties), typeof(UITypeEditor))]
        [Category("Tool Exchange")]
        public PritalioSettings_ToolExchange ToolExchangeSettings
        {
            get
            {
                if (m_ToolExchangeSettings == null)
                {
                    // Assigns through the setter. The new object takes whatever m_Pritalio is at
                    // that moment, including null.
                    ToolExchangeSettings = new PritalioSettings_ToolExchange(m_Pritalio);
                }

                return m_ToolExchangeSettings;
            }
            set { m_ToolExchangeSettings = value; }
        }

        public bool ShouldSerializeXmlBackwardCameraWindowSize()
        {
            return false;
        }

        [Category("Application Settings")]
        [Browsable(false)]
        [XmlElement("CameraWindowSize")]
        public Size XmlBackwardCameraWindowSize
        {
            get { return m_Camera.XmlBackwardCameraWindowSize; }
            set { m_Camera.XmlBackwardCameraWindowSize = value; }
        }

        [Category("Connection Settings")]
        public ConnectionDescription ConnectionInfo
        {
            // Nothing here creates m_ConnectionInfo. TypeOfConnection, ConnectionPortID and
            // ConnectionString all dereference it, so it must be set before any of them is read.
            get { return m_ConnectionInfo; }
            set { m_ConnectionInfo = value; }
        }

        public bool ShouldSerializeConnectionInfo()
        {
            // Leaves the element out when m_ConnectionInfo is null, instead of writing an empty
            // one.
            return (m_ConnectionInfo != null);
        }

        [Category("Connection Settings")]
        public ConnectionType TypeOfConnection
        {
            // Forwards to m_ConnectionInfo. ShouldSerializeTypeOfConnection returns false, so a
            // flat TypeOfConnection element is taken on load and is saved afterwards only as part
            // of ConnectionInfo.
            get { return m_ConnectionInfo.TypeOfConnection; }
            set { m_ConnectionInfo.TypeOfConnection = value; }
        }

        public bool ShouldSerializeTypeOfConnection()
        {
            return false;
        }

        [Category("Connection Settings")]
        public int ConnectionPortID
        {
            // Same forwarding as TypeOfConnection, for the port id. It is read from a flat element
            // and never written under this name.
            get { return m_ConnectionInfo.PortId; }
            set{ m_ConnectionInfo.PortId = value; }
        }

        public bool ShouldSerializeConnectionPortID()
        {
            return false;
        }

        [Category("Connection Settings")]
        public int CommandTimeout_ms
        {
            get { return m_CommandTimeout_ms; }
            set { m_CommandTimeout_ms = value; }
        }

        public bool ShouldSerializeCommandTimeout_ms()
        {
            // Always true, so the timeout is written even when it equals any default.
            return true;
        }

        [Category("Connection Settings")] 
        public int KeepAliveTime_s
        {
            get { return m_KeepAliveTime_s; }
            set { m_KeepAliveTime_s = value; }
        }

        public bool ShouldSerializeKeepAliveTime_s()
        {
            // Zero and negative values are left out. For example, 0 is not written, while 30 is.
            return (m_KeepAliveTime_s > 0);
        }

        [Category("Connection Settings")] 
        public int KeepAliveSendIntervall_s
        {
            get { return m_KeepAliveSendIntervall_s; }
            set { m_KeepAliveSendIntervall_s = value; }
        }

        public bool ShouldSerializeKeepAliveSendIntervall_s()
        {
            // Same rule as KeepAliveTime_s: only positive intervals are written.
            return (m_KeepAliveSendIntervall_s > 0);
        }

        public bool ShouldSerializeMemoryAddressForToolState()
        {
            // Written for addresses from 0 upward and for exactly -2. Any other negative value,
            // such as -1, is dropped from the file.
            return m_MemoryAddressForToolState >= 0 || m_MemoryAddressForToolState == -2;
        }

        [Category("Connection Settings")] 
        public int MemoryAddressForToolState
        {
            get { return m_MemoryAddressForToolState; }
            set { m_MemoryAddressForToolState = value; }
        }

        [Category("Connection Settings")]
        [ReadOnly(true)]
        [XmlIgnore]
        public string FirmwareVersion
        {
            get 
            {
                // The version comes from the out parameter of GetVersion on the attached machine.
                // With no machine, the fixed placeholder string below is returned.
                if (m_Pritalio != null)
                {
                    string aFirmwareVersion;
                    m_Pritalio.GetVersion(SubVersion.SUBVERSION_FIRMWARE, out aFirmwareVersion);
                    return aFirmwareVersion; 
                }
                return "-----";
            }
            // The empty setter discards assignments. Together with XmlIgnore, the value is never
            // stored.
            set {}
        }

        [Category("Connection Settings")]
        public string DeviceType
        {
            get
            {
                // Starts as string.Empty so that callers get an empty string, not null, when no
                // machine is attached.
                string deviceType = string.Empty;
                if (m_Pritalio != null)
                {
                    m_Pritalio.GetVersion(SubVersion.MACHINE, out deviceType);
                }
                return deviceType;
            }
        }

        [XmlIgnore]
        [Category("Connection Settings")]
        public string ConnectionString
        {
            get
            {
                // Built on each read from m_ConnectionInfo.ToString(). It is not stored and is
                // marked XmlIgnore.
                return m_ConnectionInfo.ToString();
            }
        }
        
        [Category("Connection Settings")]
        public string InitString
        {
            get
            {
                // Like TLSFile, a null value is turned into string.Empty and stored back, so XML
                // that left out the element still reads as an empty init string.
                if (m_InitString==null)
                { 
                    m_InitString= string.Empty; 
                }
                return m_InitString;
            }
            set
            {
                m_InitString = value;
            }
        }

        #endregion
    }


}
