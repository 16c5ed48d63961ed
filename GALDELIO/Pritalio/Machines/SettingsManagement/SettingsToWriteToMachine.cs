/* SettingsToWriteToMachine */

namespace GALDELIO.Pritalio.Machines.SettingsManagement
{
    // Disable false XML documentation warnings
    #pragma warning disable 1591
    

    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
    using GALDELIO.CPro2DBase.Machines.Enumerations;
    using GALDELIO.Core.Client.IContracts.Enumerations;
    using GALDELIO.Core.Utility;
    using GALDELIO.Core.Utility.Maths;
    using static GALDELIO.Pritalio.Machines.Auxiliaries.Laser.Beam_Pritalio;
    using GALDELIO.Pritalio.Machines.Machine;
    using GALDELIO.Pritalio.Machines.Machine.SMCU4;
    
    
    /// <summary>This class stores all relevant settings for the Pritalio M(K)XX.</summary>
    public partial class SettingsToWriteToMachine
    {
        /// <summary>
        /// The controller these settings belong to. The sync path and several ShouldSerialize
        /// methods read it, and XmlIgnore keeps it out of the XML.
        /// </summary>
        private PritalioController m_Pritalio;
        /// <summary>
        /// Holds the stored checksum. getSecureChecksum sets it to 0 before hashing.
        /// </summary>
        private ulong m_Checksum;
        private bool m_HasSuccesfullyReadFromMachine;
        private string m_SoftwareVersion;
        private double m_VacuumTableBaseThickness_mm;
        private double m_TableHeightLevel_mm;
        private string m_CameraOffsetFileContent;
        private GALDELIO.Core.Utility.Point2D m_CameraOffset_mm;
        /// <summary>
        /// Tells XmlSerializer whether CameraOffset_mm is written. The CameraOffset_mm setter keeps
        /// it in step, and the CameraOffset_mmSpecified property can override it.
        /// </summary>
        private bool m_CameraOffset_mmSpecified;
        private GALDELIO.Core.Utility.Point2D m_UsedCameraTeachPosition_mm;
        private GALDELIO.Core.Utility.Point2D m_LaserOffset_mm;
        private bool m_LaserOffset_mmSpecified;
        private List<PowerPair> m_PowerMap;
        private string m_LaserOffsetFileContent;
        private double m_FocusHeight_mm;
        private double m_FocusRadius_mm;
        private int m_PowerCalibrationInterval_s;
        private double m_SVEOStandbyTimer_s;
        private double m_CameraFocusDistanceToSurface25D_mm;
        private CameraLensType m_LensType;
        private CameraType m_CamType;
        /// <summary>
        /// Nullable, so an unset angle is distinct from an angle of 0. When null, the element is
        /// left out of the XML.
        /// </summary>
        private double? m_CameraCalibAngle;
        private GALDELIO.Core.Utility.Point2D m_CalibrationFactorXY_mm_px;
        /// <summary>
        /// A value of zero or below counts as unset. The CalibrationFactor_mm_px getter then
        /// derives it from m_CalibrationFactorXY_mm_px.
        /// </summary>
        private double m_CalibrationFactor_mm_px;
        private double m_BacklashX_mm;
        private double m_BacklashY_mm;
        private double m_BacklashZ_mm;
        private long m_MaxRotation_rpm;
        private bool m_UseSpindleSwitchOffWait;
        private GALDELIO.Core.Utility.Maths.Rect2D m_WorkingArea_WithVacuumTable_mm;
        private GALDELIO.Core.Utility.Maths.Rect2D m_WorkingArea_NoVacuumTable_mm;
        /// <summary>
        /// In the code shown, only overwriteOutdateSettings changes this value and
        /// m_PausePosition_mm, by shifting their Y by 325 when old firmware is detected.
        /// </summary>
        private GALDELIO.Core.Utility.Maths.Rect3D m_SoftFrame_mm;
        private bool m_UsePneumaticPressure;
        private bool m_UsePneumaticPressureSpecified;
        private double m_ToolExchangeOffsetForDrillingTools_mm;
        private bool m_ToolExchangeOffsetForDrillingTools_mmSpecified;
        private double m_ToolExchangeWithAdjustment_OffsetForDrillingTools_mm;
        private bool m_ToolExchangeWithAdjustment_OffsetForDrillingTools_mmSpecified;
        private double m_ToolExchangeOffsetForRefHoleTools_mm;
        private bool m_ToolExchangeOffsetForRefHoleTools_mmSpecified;
        private double m_ToolExchangeWithAdjustment_OffsetForRefHoleTools_mm;
        private bool m_ToolExchangeWithAdjustment_OffsetForRefHoleTools_mmSpecified;
        private double m_ToolMagazineChangeHeight;
        private double m_ToolMagazineMaxChangeHeight;
        private GALDELIO.Core.Utility.Point3D m_PausePosition_mm;
        private double m_MaxAxisAccelerationXY_m_s;
        private double m_MaxAxisAccelerationZ_m_s;
        private double m_MillingDepthAdjustingVelocityZ_mm_s;
        private double[] m_LaserMillingTimes_ms;
        private int m_TimeToStabilize_ms;
        private int m_TimeToStabilizeLaser_ms;
        private string m_CalibrationFileEnding;
        private string m_CalibrationFileContent;
        private string m_GMReferenceCalib;
        private string m_CalibrationAdjustment;
        private string m_CalibrationAdjustmentFileType;
        private string m_CalibX;
        private string m_CalibY;
        private PritalioSettings_AdjusterRamp m_MillingWidthConfiguration;
        private PritalioSettings_ToolDepthSensor m_ToolDepthSensor;
        private double m_MaxZ2_mm;
        private GALDELIO.Core.Utility.Point2D m_ToolExchangePositionForMainClamp_mm;
        private GALDELIO.Core.Utility.Point2D m_ToolExchangePositionForAuxiliaryClamp_mm;
        private double m_LSCYPosition_mm;
        private double m_MaxLSCDeviation_mm;
        private bool m_EnableLSC;
        private int m_ToolExchangePositionsCount;
        private List<GALDELIO.Core.Utility.Point2D> m_ToolExchangePositions;

        /// <summary>
        /// This is being used to check against the settings in the pritalio which version was used for writing them. 
        /// </summary>
        public static string Version
        {
            // A fixed string returned on every call.
            get { return "2.25.0"; }
        }
        
        /// <summary>
        /// Corresponding pritalio for sending settings.
        /// </summary>
        [XmlIgnore]
        public PritalioController Pritalio
        {
            // Assign this before serializing, because ShouldSerializeVTBT_mm reads
            // Pritalio.MachineType. SynchronizeValuesToMachine also does nothing while it is null.
            get { return m_Pritalio; }
            set { m_Pritalio = value; }
        }
        
        /// <summary>
        /// Because this property is XmlIgnore, the stored checksum never becomes part of the XML
        /// that getSecureChecksum hashes.
        /// </summary>
        [XmlIgnore]
        public ulong Checksum
        {
            get { return m_Checksum; }
            set { m_Checksum = value; }
        }

        [XmlIgnore]
        public bool HasSuccesfullyReadFromMachine
        {
            get { return m_HasSuccesfullyReadFromMachine; }
            set { m_HasSuccesfullyReadFromMachine = value; }
        }
        
        /// <summary>Default constructor</summary>
        public SettingsToWriteToMachine()
        {
            // XmlSerializer needs this parameterless constructor to deserialize. An object built
            // this way has no controller until Pritalio is assigned.
            initValues();
            m_HasSuccesfullyReadFromMachine = false;
            m_Pritalio = null;
        }
        
        /// <summary>Constructor</summary>
        public SettingsToWriteToMachine(PritalioController thePritalio)
        {
            initValues();
            m_HasSuccesfullyReadFromMachine = false;
            // Same as the default constructor, except that the controller is attached at once, so
            // serialization and synchronization can run without another step.
            m_Pritalio = thePritalio;
        }
        
        public string SoftwareVersion
        {
            get { return m_SoftwareVersion; }
            set { m_SoftwareVersion = value; }
        }
        
        /// <summary>
        /// Written or omitted by ShouldSerializeVTBT_mm according to the machine type.
        /// </summary>
        public double VTBT_mm
        {
            get { return m_VacuumTableBaseThickness_mm; }
            set { m_VacuumTableBaseThickness_mm = value; }
        }

        /// <summary>
        /// VTBT_mm is serialized only when it is at least 0.001 mm on S43, S63 and S103 models and
        /// at least 0 mm on every other model. A negative value is therefore never written.
        /// Pritalio must be set before serializing, because this method dereferences it with no
        /// null check.
        /// </summary>
        public bool ShouldSerializeVTBT_mm()
        {
            // Example: an S63 with 0.0005 mm omits the element, while an S43 with 0.001 mm writes
            // it.
            if (Pritalio.MachineType == PritalioTypes.S43 ||
                Pritalio.MachineType == PritalioTypes.S63 ||
                Pritalio.MachineType == PritalioTypes.S103)
                return m_VacuumTableBaseThickness_mm >= 0.001;
            
            // Example: on a model not listed above, 0.0 is written and -0.5 is omitted.
            return m_VacuumTableBaseThickness_mm >= 0.000;     // For all other versions, serialize only, if it's >= 0
        }
        
        public double THL_mm
        {
            get { return m_TableHeightLevel_mm; }
            set { m_TableHeightLevel_mm = value; }
        }
        
        [XmlIgnore]
        public bool THL_mmSpecified
        {
            // A value of 0 or below leaves THL_mm out of the XML. The empty setter means a
            // Specified value read during deserialization has no effect.
            get { return m_TableHeightLevel_mm > 0.0; }
            set {}
        }
        
        public string CameraOffsetFileContent
        {
            get { return m_CameraOffsetFileContent; }
            set { m_CameraOffsetFileContent = value; }
        }
        
        public bool ShouldSerializeCameraOffsetFileContent()
        {
            // Both null and an empty string omit the element.
            return !String.IsNullOrEmpty(m_CameraOffsetFileContent);
        }
        
        [XmlIgnore]
        public bool CameraOffset_mmSpecified
        {
            get { return m_CameraOffset_mmSpecified; }
            set { m_CameraOffset_mmSpecified = value; }
        }
        
        public GALDELIO.Core.Utility.Point2D CameraOffset_mm
        {
            get { return m_CameraOffset_mm; }
            set
            {
                m_CameraOffset_mm = value;
                // Assigning null clears the flag, so no element is written for a missing offset.
                // Any non-null point sets the flag.
                m_CameraOffset_mmSpecified = value != null;
            }
        }
        
        public GALDELIO.Core.Utility.Point2D UsedCameraTeachPosition
        {
            get { return m_UsedCameraTeachPosition_mm; }
            set { m_UsedCameraTeachPosition_mm = value; }
        }

        public bool ShouldSerializeUsedCameraTeachPosition()
        {
            // The point must exist and pass IsValid(true) to be written.
            return m_UsedCameraTeachPosition_mm != null && m_UsedCameraTeachPosition_mm.IsValid(true);
        }
        
        [XmlIgnore]
        public bool LaserOffset_mmSpecified
        {
            get { return m_LaserOffset_mmSpecified; }
            set { m_LaserOffset_mmSpecified = value; }
        }

        public GALDELIO.Core.Utility.Point2D LaserOffset_mm
        {
            get { return m_LaserOffset_mm; }
            set
            {
                m_LaserOffset_mm = value;
                // Works the same way as CameraOffset_mm: the flag follows whether the last
                // assigned value was null.
                m_LaserOffset_mmSpecified = value != null;
            }
        }
        
        public List<PowerPair> PowerMap
        {
            get { return m_PowerMap; }
            set { m_PowerMap = value; }
        }

        public bool ShouldSerializePowerMap()
        {
            // An empty list omits the element. Count is read directly, so m_PowerMap must not be
            // null when serializing.
            return m_PowerMap.Count > 0;
        }

        public string LaserOffsetFileContent
        {
            get { return m_LaserOffsetFileContent; }
            set { m_LaserOffsetFileContent = value; }
        }
        
        public bool ShouldSerializeLaserOffsetFileContent()
        {
            return !String.IsNullOrEmpty(m_LaserOffsetFileContent);
        }
        
        [XmlIgnore]
        public bool FocusHeight_mmSpecified
        {
            // Zero counts as a value here: 0.0 is written and a negative height is omitted.
            // FocusRadius_mm, by contrast, needs a value above zero.
            get { return m_FocusHeight_mm >= 0.0; }
            set {}
        }
        
        public double FocusHeight_mm
        {
            get { return m_FocusHeight_mm; }
            set { m_FocusHeight_mm = value; }
        }

        [XmlIgnore]
        public bool FocusRadius_mmSpecified
        {
            // This property has a getter only, so the flag is always derived from the radius.
            // Example: 0.0 is omitted and 0.2 is written.
            get { return m_FocusRadius_mm > 0.0; }
        }
        
        public double FocusRadius_mm
        {
            get { return m_FocusRadius_mm; }
            set { m_FocusRadius_mm = value; }
        }
        
        [XmlIgnore]
        public bool PowerCalibrationInterval_sSpecified
        {
            // An interval of 0 seconds is still written. Only negative values are omitted.
            get { return m_PowerCalibrationInterval_s >= 0; }
            set {}
        }
        
        public int PowerCalibrationInterval_s
        {
            get { return m_PowerCalibrationInterval_s; }
            set { m_PowerCalibrationInterval_s = value; }
        }
        
        [XmlIgnore]
        public bool SVEOStandbyTimer_sSpecified
        {
            // The same rule as PowerCalibrationInterval_s: 0.0 is written and negative values are
            // omitted.
            get { return m_SVEOStandbyTimer_s >= 0.0; }
            set {}
        }

        public double SVEOStandbyTimer_s
        {
            get { return m_SVEOStandbyTimer_s; }
            set { m_SVEOStandbyTimer_s = value; }
        }
        
        public double CFDTS25D
        {
            get { return m_CameraFocusDistanceToSurface25D_mm; }
            set { m_CameraFocusDistanceToSurface25D_mm = value; }
        }

        public bool ShouldSerializeCFDTS25D()
        {
            // The threshold is strict. Example: exactly 0.001 is omitted and 0.0011 is written.
            return m_CameraFocusDistanceToSurface25D_mm > 0.001;
        }

        public CameraLensType LensType
        {
            get { return m_LensType; }
            set { m_LensType = value; }
        }
        
        /// <summary>
        /// On an S43Pritalio the lens type is written only when the host application is the 2.5D
        /// interface. Otherwise it is written only when it is not None.
        /// </summary>
        public bool ShouldSerializeLensType()
        {
            // Only serialize value, if it's != default (None); in M(K)CU 4 only if the 2.5D interface is used.
            if (m_Pritalio is S43Pritalio && m_Pritalio.Host != HostApplication._25DInterface)
                return false;

            // When m_Pritalio is null, the `is` test fails, so only the None check applies.
            return m_LensType != CameraLensType.None;
        }
        
        public CameraType CamType
        {
            get { return m_CamType; }
            set { m_CamType = value; }
        }
        
        public bool ShouldSerializeCamType()
        {
            // Only serialize value, if it's != default (None); in M(K)CU 4 only if the 2.5D interface is used.
            if (m_Pritalio is S43Pritalio && m_Pritalio.Host != HostApplication._25DInterface)
                return false;

            // Follows the same rule as LensType: on an S43Pritalio with another host the value is
            // always omitted, and otherwise only None is omitted.
            return m_CamType != CameraType.None;
        }

        public double? CameraCalibAngle
        {
            get { return m_CameraCalibAngle; }
            set { m_CameraCalibAngle = value; }
        }

        public bool ShouldSerializeCameraCalibAngle()
        {
            // A null angle omits the element, while 0.0 is still written.
            return m_CameraCalibAngle.HasValue;
        }
        
        
        public GALDELIO.Core.Utility.Point2D CalibrationFactorXY_mm_px
        {
            get { return m_CalibrationFactorXY_mm_px; }
            set { m_CalibrationFactorXY_mm_px = value; }
        }

        public bool ShouldSerializeCalibrationFactorXY_mm_px()
        {
            // On an S43Pritalio the camera calibration values are written only when the host
            // application is the 2.5D interface.
            if (m_Pritalio is S43Pritalio && m_Pritalio.Host != HostApplication._25DInterface)
                return false;

            // Outside that S43Pritalio case, the XY factor is written only when it exists and
            // passes IsValid(true).
            return m_CalibrationFactorXY_mm_px != null && m_CalibrationFactorXY_mm_px.IsValid(true);
        }

        public double CalibrationFactor_mm_px
        {
            // When the stored factor is 0 or below and the XY factor is valid, the getter derives
            // the value and stores it. Example: X = 0.02 and Y = 0.03 give 0.5 * 0.05 = 0.025.
            // Because it is stored, later reads return 0.025 even if the XY factor changes
            // afterwards. Serializing reads this getter, so serializing can also fill in the
            // field.
            get
            {
                // If not set, calculate CalibrationFactor in _mm_px as the average of the calibration factors in the 2 directions
                if (m_CalibrationFactor_mm_px <= 0.0 && m_CalibrationFactorXY_mm_px != null && m_CalibrationFactorXY_mm_px.IsValid(true))
                    m_CalibrationFactor_mm_px = 0.5 * (m_CalibrationFactorXY_mm_px.X + m_CalibrationFactorXY_mm_px.Y);
                
                return m_CalibrationFactor_mm_px;
            }
            // Assigning a positive value stops the derivation. Assigning 0 or a negative value
            // lets the next read derive it again.
            set { m_CalibrationFactor_mm_px = value; }
        }

        /// <summary>
        /// The single factor is written exactly when the XY factor is written. A factor set
        /// directly is omitted while the XY factor is missing or invalid.
        /// </summary>
        public bool ShouldSerializeCalibrationFactor_mm_px()
        {
            // We rely on ShouldSerializeCalibrationFactorXY_mm_px() here...
            return ShouldSerializeCalibrationFactorXY_mm_px();
        }
        
        public double BlX_mm
        {
            get { return m_BacklashX_mm; }
            set { m_BacklashX_mm = value; }
        }
        
        public double BlY_mm
        {
            get { return m_BacklashY_mm; }
            set { m_BacklashY_mm = value; }
        }
        
        public double BlZ_mm
        {
            get { return m_BacklashZ_mm; }
            set { m_BacklashZ_mm = value; }
        }
        
        public long MaxRotation_rpm
        {
            get { return m_MaxRotation_rpm; }
            set { m_MaxRotation_rpm = value; }
        }
        
        [XmlIgnore]
        public bool MaxRotation_rpmSpecified
        {
            // A value of 0 or below leaves MaxRotation_rpm out of the XML.
            get { return m_MaxRotation_rpm > 0; }
            set {}
        }

        public bool UseSpindleSwitchOffWait
        {
            get { return m_UseSpindleSwitchOffWait; }
            set { m_UseSpindleSwitchOffWait = value; }
        }
        
        [XmlIgnore]
        public bool UseSpindleSwitchOffWaitSpecified
        {
            // Always true, so UseSpindleSwitchOffWait is written even when it is false.
            get { return true; }
            set {}
        }

        public GALDELIO.Core.Utility.Maths.Rect2D WorkingArea_WithVacuumTable_mm
        {
            get { return m_WorkingArea_WithVacuumTable_mm; }
            set { m_WorkingArea_WithVacuumTable_mm = value; }
        }
        
        /// <summary>
        /// The working area is written only when it exists and all its bounds are positive.
        /// </summary>
        public bool ShouldSerializeWorkingArea_WithVacuumTable_mm()
        {
            // A null area is omitted without calling AreAllValuesPositive on it.
            return m_WorkingArea_WithVacuumTable_mm != null && m_WorkingArea_WithVacuumTable_mm.AreAllValuesPositive();
        }

        public GALDELIO.Core.Utility.Maths.Rect2D WorkingArea_NoVacuumTable_mm
        {
            get { return m_WorkingArea_NoVacuumTable_mm; }
            set { m_WorkingArea_NoVacuumTable_mm = value; }
        }        

        /// <summary>
        /// A hash of the values to write (the object as XML, with no checksum in it), so that a
        /// change to any of them is seen.
        /// </summary>
        private ulong getSecureChecksum()
        {
            // Checksum is XmlIgnore, so clearing it does not change the bytes being hashed.
            // Afterwards the stored checksum stays 0 until it is assigned again.
            m_Checksum = 0;
            using (var lStream = new System.IO.MemoryStream())
            using (var lHash = System.Security.Cryptography.SHA256.Create())
            {
                // Serializing runs every ShouldSerialize method, so m_Pritalio and m_PowerMap must
                // be set here, as they must be for any other serialization.
                new XmlSerializer(typeof(SettingsToWriteToMachine)).Serialize(lStream, this);
                // ToArray copies the whole buffer whatever the stream position is. Only the first
                // 8 of the 32 SHA-256 bytes are used, read in the machine's byte order as
                // BitConverter defines it.
                return BitConverter.ToUInt64(lHash.ComputeHash(lStream.ToArray()), 0);
            }
        }

        #region public methods
        /// <summary>
        /// Ensures the controller has a Settings object, updates values written by older firmware,
        /// then runs the machine, tool and correction sync, saves the settings file and finally
        /// writes to the machine. Any result other than OK or W_SettingsOutdated stops the sequence
        /// and is returned unchanged.
        /// </summary>
        public Result SynchronizeValuesToMachine()
        {
            Settings settings = null;
            Result operation;
            Result pritalioOperation;
            Result toolOperation;
            if (null == this.m_Pritalio)
            {
                // Without a controller, nothing is done and OK is returned.
                return Result.OK;
            }

            // Settings are loaded from the controller's settings file only when the controller
            // holds none yet. Existing settings are kept and used as they are.
            if (null == this.m_Pritalio.GetSettings())
            {
                settings = new Settings(this.m_Pritalio);
                SetSettingsFile(settings, this.m_Pritalio.GetSettingsFileName());
                // If loading fails, a fresh Settings object bound to the same file name replaces
                // it, so the later save still has a target file.
                if (SettingsReaderWriter.LoadSettings(this.m_Pritalio, ref settings, true) != Result.OK)
                {
                    this.m_Pritalio.SetSettings(new Settings(this.m_Pritalio));
                    SetSettingsFile(this.m_Pritalio.GetSettings(), this.m_Pritalio.GetSettingsFileName());
                }
                else
                {
                    this.m_Pritalio.SetSettings(settings);
                }
            }

            // Runs before the three sync steps, so any replaced working areas, soft frame or pause
            // position are already in this object when those steps run.
            this.overwriteOutdateSettings();

            pritalioOperation = this.syncPritalioSettings();
            // W_SettingsOutdated is not fatal here; it is kept in pritalioOperation and reported
            // after saving, so the tool and correction sync still run.
            if (Result.OK != pritalioOperation && Result.W_SettingsOutdated != pritalioOperation)
            {
                return pritalioOperation;
            }

            // The tool sync runs even when the machine sync reported W_SettingsOutdated, and it
            // follows the same rule for which results stop the sequence.
            toolOperation = this.syncToolController();
            if (Result.OK != toolOperation && Result.W_SettingsOutdated != toolOperation)
            {
                return toolOperation;
            }

            // For the correction sync, only OK continues. A warning from this step is returned
            // before saving.
            operation = this.syncCorrection();
            if (Result.OK != operation)
            {
                return operation;
            }

            // Saving happens only after all three sync steps have succeeded or warned. A save
            // failure is returned and nothing is written to the machine.
            operation = SettingsReaderWriter.SaveSettings(this.m_Pritalio.GetSettings());
            if (Result.OK != operation)
            {
                return operation;
            }

            // Only after the settings file is saved, a warning from the machine or tool sync
            // returns before Write(), so outdated settings are stored but not written to the
            // machine.
            if (Result.W_SettingsOutdated == pritalioOperation || Result.W_SettingsOutdated == toolOperation)
            {
                return Result.W_SettingsOutdated;
            }

            // Reached only when every step returned OK.
            SettingSynchronization.synchronizeAllSettingsToMachine(this.m_Pritalio, this.m_Pritalio.GetSettings(), false);
            return Result.OK;
        }


        #endregion

        #region private methods
        
        /// <summary>
        /// Replaces values that came from older firmware. It adds to the soft frame and pause
        /// position rather than setting them, so each call that takes that branch shifts them by
        /// another 325.
        /// </summary>
        private void overwriteOutdateSettings()
        {
            bool overwriteWorkingArea;
            bool overwriteSoftFrame;
            overwriteWorkingArea = isOverwritingWorkingAreaNecessary(out overwriteSoftFrame);
            if (overwriteWorkingArea)
            {
                // Both areas get the same default for the machine type, each from its own call.
                m_WorkingArea_NoVacuumTable_mm = SPritalio_SMCU4.GetDefaultWorkingArea(this.m_Pritalio.MachineType);
                m_WorkingArea_WithVacuumTable_mm = SPritalio_SMCU4.GetDefaultWorkingArea(this.m_Pritalio.MachineType);
                if (overwriteSoftFrame)
                {
                    if (this.m_SoftFrame_mm != null)
                    {
                        // Example: YMax 400 becomes 725. A null soft frame is skipped.
                        m_SoftFrame_mm.YMax = m_SoftFrame_mm.YMax + 325;
                    }

                    if (m_PausePosition_mm != null)
                    {
                        // The pause position is shifted by the same 325 as the soft frame. A null
                        // pause position is skipped.
                        m_PausePosition_mm.Y = m_PausePosition_mm.Y + 325;
                    }
                }
            }
        }



        /// <summary>
        /// Only an SPritalio_SMCU4 controller can need an overwrite. isChangeSoftFrame is set only
        /// in the cases where the firmware is treated as older than 2.10.418, meaning an empty
        /// version string or a lower version.
        /// </summary>
        private bool isOverwritingWorkingAreaNecessary(out bool isChangeSoftFrame)
        {
            bool overwriteWorkingarea;
            isChangeSoftFrame = false;
            if (null == m_Pritalio)
            {
                return false;
            }

            if (m_Pritalio is SPritalio_SMCU4)
            {
                // An empty or null firmware version is handled like the oldest firmware: both the
                // working area and the soft frame are replaced.
                if (string.IsNullOrEmpty(SoftwareVersion))
                {
                    isChangeSoftFrame = true;
                    return true;
                }
                try
                {
                    // The System.Version constructor throws for strings such as "abc" or "2",
                    // which has only one component. The catch below handles this.
                    var pritalioFirmwareVersion = new System.Version(SoftwareVersion);
                    // Components left out count as lower. Example: "2.10" has no build number, so
                    // it is below 2.10.418, and both the working area and the soft frame are
                    // replaced.
                    if (pritalioFirmwareVersion < new System.Version(2, 10, 418))
                    {
                        isChangeSoftFrame = true;
                        overwriteWorkingarea = true;
                    }
                    else if (m_Pritalio.MachineType != PritalioTypes.S103)
                    {
                        // Firmware at 2.10.418 or above needs no change on any model other than
                        // S103.
                        overwriteWorkingarea = false;
                    }
                    else if (pritalioFirmwareVersion < new System.Version(2, 20, 142))
                    {
                        // Example: an S103 with "2.15.0" gets the default working areas, but its
                        // soft frame is not shifted.
                        overwriteWorkingarea = true;
                    }
                    else
                    {
                        overwriteWorkingarea = false;
                    }
                }
                catch (Exception)
                {
                    // A version that cannot be parsed replaces the working areas but leaves the
                    // soft frame unchanged.
                    overwriteWorkingarea = true;
                }
            }
            else
            {
                // Other controller types keep their working areas unchanged.
                overwriteWorkingarea = false;
            }
            return overwriteWorkingarea;
        }

        #endregion
    } // End of class SettingsToWriteToMachine
} // End of namespace GALDELIO.Pritalio.Machines.SettingsManagement
