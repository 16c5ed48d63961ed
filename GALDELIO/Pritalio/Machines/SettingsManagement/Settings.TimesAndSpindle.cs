/*
 * Holds the machine's timing, axis speed, resolution, spindle and laser settings as properties.
 * Several getters treat a null, zero or negative backing field as unset and, when
 * isSettingsReadable() is true, fill it from the controller through m_Pritalio.MotionIO or the pen
 * controller, caching the result for later reads. Most setters silently ignore out-of-range input,
 * so the previous value stays. The ShouldSerializeX methods follow the .NET naming pattern that
 * serializers and the property grid use to decide whether a value is written.
 */
using System.ComponentModel;
using System.Drawing.Design;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.MotionIO;
using GALDELIO.Core.MotionIO.Enumerations;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Properties;
using GALDELIO.Core.Utility.UI;
using GALDELIO.CPro2DBase.Machines.Common;
using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.Pritalio.Machines.Auxiliaries.PenController;
using GALDELIO.Pritalio.Machines.Machine;
using AxisID = GALDELIO.Core.Client.IContracts.Enumerations.ID.AxisID;

namespace GALDELIO.Pritalio.Machines.SettingsManagement
{
    public partial class Settings : MachineSettings
    {
        #region Properties
        /// <summary>
        /// Drill times for point move (PenDown, DwellOn, PenUp, DwellOff). Specified in milliseconds.
        /// </summary>
        [Category("Device Settings")]
        public double[] DrillingTimes_ms
        {
            get
            {
                // The array is rebuilt when missing, shorter than four entries, or marked unset by
                // a negative first entry. While m_IsCurrentlySynchronizing is set, the getter
                // returns the field unchanged, even if that is null.
                if ((m_DrillingTimes_ms == null || m_DrillingTimes_ms.Length < 4 || m_DrillingTimes_ms[0] < 0) && !m_IsCurrentlySynchronizing)
                {
                    // PenDown starts at -1 so that an array built without querying the controller
                    // stays marked as unset. For example, an unreadable state stores {-1, 0, 0,
                    // 0}, and the next get retries the controller.
                    double PenDown = -1, DwellOn = 0, PenUp = 0, DwellOff = 0;
                    // The short-circuit skips the controller entirely when settings are not
                    // readable. Otherwise a return value of zero or more from GetTimesForDrilling
                    // counts as success. On failure the field is left as it was and returned as
                    // is.
                    if (!isSettingsReadable() || m_Pritalio.MotionIO.GetTimesForDrilling(out PenDown, out DwellOn, out PenUp, out DwellOff) >= 0)
                    {
                        m_DrillingTimes_ms = new double[4];
                        m_DrillingTimes_ms[0] = PenDown;
                        m_DrillingTimes_ms[1] = DwellOn;
                        m_DrillingTimes_ms[2] = PenUp;
                        m_DrillingTimes_ms[3] = DwellOff;
                    }
                }
                return m_DrillingTimes_ms;
            }
            set
            {
                // Arrays with fewer than four entries are dropped without notice, keeping the
                // four-entry layout the getter indexes into.
                if (value.Length >= 4)
                    m_DrillingTimes_ms = value;
            }
        }

        
        /// <summary>
        /// Returns true when no machine is attached or the system type is SMCU4, and false for any
        /// other system type.
        /// </summary>
        public bool ShouldSerializeDrillingTimes_ms()
        {
            // These times are written only for SMCU4 systems, or always when no machine is attached.
            return (m_Pritalio == null || m_Pritalio.SystemType == MotionIOConstants.SystemType.SMCU4);//SMCU3 already has a drilling profile
        }

        
        [Description("[0] Wait before PD, [1] Wait after PD, [2] Wait before PU, [3] Wait after PU")]
        /// <summary>
        /// Laser milling times for point move (“Wait before PD”, “Wait after PD”, “Wait before PU” and “Wait after PU”). Specified in milliseconds.
        /// </summary>
        [Category("Device Settings")]
        public double[] MillingTimesLaser_ms
        {
            get
            {
                // Uses the same unset test as the drilling times but never queries the controller.
                // An invalid array, including one whose first entry is negative, is replaced by
                // four zeros.
                if ((m_LaserMillingTimes_ms == null || m_LaserMillingTimes_ms.Length < 4 || m_LaserMillingTimes_ms[0] < 0) && !m_IsCurrentlySynchronizing)
                {
                    m_LaserMillingTimes_ms = new double[4];
                    m_LaserMillingTimes_ms[0] = 0;
                    m_LaserMillingTimes_ms[1] = 0;
                    m_LaserMillingTimes_ms[2] = 0;
                    m_LaserMillingTimes_ms[3] = 0;
                }
                return m_LaserMillingTimes_ms;
            }
            set
            {
                if (value.Length >= 4)
                    m_LaserMillingTimes_ms = value;
            }
        }

        
        public bool ShouldSerializeLaserMillingTimes_ms()
        {
            return true;
        }

        
        [Category("Device Settings")]
        [Description("Wait time between each movement. Will increase processing time.")]
        public int TimeToStabilize_ms
        {
            get
            {
                return m_TimeToStabilize_ms;
            }
            set
            {
                // Negative delays are ignored, so the field keeps its last non-negative value
                // unless it was negative from the start.
                if (value >= 0)
                    m_TimeToStabilize_ms = value;
            }
        }

        
        public bool ShouldSerializeTimeToStabilize_ms()
        {
            // Only a non-negative delay is written. A negative initial value is left out of the
            // serialized output.
            return m_TimeToStabilize_ms >= 0;
        }

        
        [Category("Device Settings")]
        [Description("Wait time between each movement with active laser tool. Will increase processing time.")]
        public int TimeToStabilizeLaser_ms
        {
            get
            {
                return m_TimeToStabilizeLaser_ms;
            }
            set
            {
                // Negative values are ignored here, the same as for the non-laser stabilize time.
                if (value >= 0)
                    m_TimeToStabilizeLaser_ms = value;
            }
        }

        
        public bool ShouldSerializeTimeToStabilizeLaser_ms()
        {
            return m_TimeToStabilizeLaser_ms >= 0;
        }

        
        [Category("Device Settings")]
        public double JumpSpeedZ_mm_s
        {
            get
            {
                // A value of zero or less counts as unset. The velocity for the Z axis code is
                // written straight into the backing field through the out parameter.
                if (m_JumpSpeedZ_mm_s <= 0.0 && isSettingsReadable())
                    m_Pritalio.MotionIO.GetAxisVelocity(m_Pritalio.ZAxis.ZAxisCode, out m_JumpSpeedZ_mm_s);
                return m_JumpSpeedZ_mm_s;
            }
            set
            {
                if (value > 0)
                    m_JumpSpeedZ_mm_s = value;
            }
        }

        
        [Category("Device Settings")]
        public double JumpSpeedZ2_mm_s
        {
            get
            {
                // Same lazy read as JumpSpeedZ_mm_s, but it uses the code of ZAxis1.
                if (m_JumpSpeedZ2_mm_s <= 0.0 && isSettingsReadable())
                    m_Pritalio.MotionIO.GetAxisVelocity(m_Pritalio.ZAxis1.ZAxisCode, out m_JumpSpeedZ2_mm_s);
                return m_JumpSpeedZ2_mm_s;
            }
            set
            {
                if (value > 0)
                    m_JumpSpeedZ2_mm_s = value;
            }
        }
        
        [Precision(6)]
        [ExpandablePrecision(6)]
        [Category("Device Settings")]
        public Point3D ScaledResolution_mm
        {
            get
            {
                // When settings are not readable, the getter returns the field untouched, which
                // may be null.
                if (isSettingsReadable())
                {
                    if (m_ScaledResolution_mm == null)
                        m_ScaledResolution_mm = new Point3D(-1.0, -1.0, -1.0);

                    if (m_ScaledResolution_mm.X <= 0)
                    {
                        if (m_Pritalio.MotionIO.GetAxisResolution(AxisID.X, out double XResolution) == 0)
                            m_ScaledResolution_mm.X = XResolution;
                    }

                    if (m_ScaledResolution_mm.Y <= 0)
                    {
                        if (m_Pritalio.MotionIO.GetAxisResolution(AxisID.Y, out double YResolution) == 0)
                            m_ScaledResolution_mm.Y = YResolution;
                    }

                    if (m_ScaledResolution_mm.Z <= 0)
                    {
                        // Z uses the machine's Z axis code rather than a fixed AxisID value.
                        if (m_Pritalio.MotionIO.GetAxisResolution(m_Pritalio.ZAxis.ZAxisCode, out double ZResolution) == 0)
                            m_ScaledResolution_mm.Z = ZResolution;
                    }
                }
                return m_ScaledResolution_mm;
            }
            set
            {
                // Only X and Y must be positive. A Z of zero or less is accepted here and later
                // refilled from the controller by the getter.
                if (value != null && value.X > 0 && value.Y > 0)
                    m_ScaledResolution_mm = value;
            }
        }

        [Category("Device Settings")]
        public long MaxRotation_rpm
        {
            get
            {              
                return m_MaxRotation_rpm;
            }
            set
            { 
                // No range check, so any value, including a negative one, is stored.
                m_MaxRotation_rpm = value;
            }
        }

        [Category("Device Settings")]
        [Description("Used for SMCU1-3 machines")]
        /// <summary>
        /// Time in ms to wait after a spindle switch on 
        /// </summary>
        public double SpindleSwitchOnWait_ms
        {
            get
            {
                return m_SpindleSwitchOnWait_ms;
            }
            set
            {
                m_SpindleSwitchOnWait_ms = value;
            }
        }
        
        public bool ShouldSerializeSpindleSwitchOnWait_ms()
        {
            // Zero is written while negative values such as -1 are omitted. The -0.001 bound
            // tolerates tiny rounding below zero.
            return (m_SpindleSwitchOnWait_ms > -0.001);
        }

        [Category("Device Settings")]
        [Description("Used for SMCU4 machines")]
        /// <summary>
        /// Time in ms to wait after a spindle switch off 
        /// </summary>
        public double SpindleSwitchOffWait_ms
        {
            get
            {
                return m_SpindleSwitchOffWait_ms;
            }
            set
            {
                m_SpindleSwitchOffWait_ms = value;
            }
        }

        
        public bool ShouldSerializeSpindleSwitchOffWait_ms()
        {
            // Same rule as the switch-on wait: zero and positive times are written, negative ones
            // are not.
            return (m_SpindleSwitchOffWait_ms > -0.001);
        }

        [Category("Device Settings")]
        [Description("Enable extra waiting time after spindle switch off for SMCU4 spindles. Used for problematic long running spindles")]
        public bool UseSpindleSwitchOffWait
        {
            get
            {
                return m_UseSpindleSwitchOffWait;
            }
            set
            {
                // Plain flag with no side effects. It only stores the choice for code that reads
                // it.
                m_UseSpindleSwitchOffWait = value;
            }
        }

        [Category("Device Settings")]
        public bool UsePneumaticPressure
        {
            get
            {
                return m_UsePneumaticPressure;
            }
            set
            {
                m_UsePneumaticPressure = value;
            }
        }

        [Category("Spindle Warm Up Settings")]
        [Editor(typeof(TypeEditorByProperties), typeof(UITypeEditor))]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public PritalioSettings_WarmUpInfo WarmUpInfo
        {
            get
            {
                return m_WarmUpInfo;
            }
            set
            {
                m_WarmUpInfo =  value;
            }
        }
        
        public bool ShouldSerializeWarmUpInfo()
        {
            // A null warm-up object is not written.
            return (m_WarmUpInfo != null);
        }

        /// <summary>
        /// The backlash values are plain pass-throughs with no validation or controller access.
        /// </summary>
        public double BacklashX_mm
        {
            get { return m_BacklashX_mm; }
            set { m_BacklashX_mm = value; }
        }

        
        public double BacklashY_mm
        {
            get { return m_BacklashY_mm; }
            set { m_BacklashY_mm = value; }
        }

        
        public double BacklashZ_mm
        {
            get { return m_BacklashZ_mm; }
            set { m_BacklashZ_mm = value; }
        }

        [Category("Tool Dependant Settings")]
        public long DefaultRotationForCurrentTool_rpm
        {
            get
            {
                return m_DefaultRotationForCurrentTool_rpm;
            }
            set
            {
                // Stored as given, without any range check.
                m_DefaultRotationForCurrentTool_rpm = value;
            }
        }

        [Category("Tool Dependant Settings")]
        /// <summary>
        /// Pen Down Velocity in mm/s
        /// </summary>
        public double PenDownVelocity_mm
        {
            get
            {
                // A negative value means unknown. It is read from the pen controller only on a
                // readable PilotVision machine, and a nonzero return leaves it negative.
                if (m_PenDownVelocity_mm < 0 && isSettingsReadable() && m_Pritalio.IsPilotVisionMachine())
                {
                    double penDownValue = 0;
                    if (m_Pritalio.Pen.GetPenDownVelocityFromMachine(ref penDownValue) == 0)
                        m_PenDownVelocity_mm = penDownValue;
                }
                return m_PenDownVelocity_mm;
            }
            set
            {
                // Without a readable machine, the value is just cached. Otherwise the pen
                // controller must accept it first, returning 0, so the field reflects what the
                // machine took. A rejected value leaves the old one in place.
                if (!isSettingsReadable())
                {
                    m_PenDownVelocity_mm = value;
                    return;
                }

                if (m_Pritalio.Pen.SetPenDownVelocity(value) == 0)
                    m_PenDownVelocity_mm = value;
            } 
        }
        #endregion

        #region Laser task values (handed to the active tool task by the tool controller)

        /// <summary>
        /// XmlIgnore keeps these laser values out of the saved settings, so each load starts them
        /// at their type defaults.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        [Category("Laser")]
        public int LaserOnDelay_ms { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        [Category("Laser")]
        public int LaserOffDelay_ms { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        [Category("Laser")]
        public double LaserEnergyOffset { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        [Category("Laser")]
        public double LaserGain { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        [Category("Laser")]
        public double PowerTarget_W { get; set; }

        /// <summary>
        /// Laser milling times are the milling times times this factor.
        /// </summary>
        [Browsable(false)]
        public double DefaultSpeedPrecisionModeMultiplier
        {
            // Fixed at 8 with no setter. For example, a 5 ms milling time corresponds to 40 ms.
            get { return 8; }
        }

        #endregion
    }
}
