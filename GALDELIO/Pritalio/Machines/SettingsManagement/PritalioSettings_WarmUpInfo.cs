using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Xml.Serialization;

using GALDELIO.Core.Utility;
using GALDELIO.Core.Data;

using GALDELIO.Core.ToolLibrary;

namespace GALDELIO.Pritalio.Machines.SettingsManagement
{
    /// <summary>
    /// class for the WarmUp info, object is saved and retrieved with mashine speciffic settings
    /// normaly these values are set in a OverallMachineSetting's property (if not just od with access to overall mashine settings)
    /// </summary>
    public class PritalioSettings_WarmUpInfo
    {
        private DateTime m_LastMotorSwitchOffTime;
        private DateTime m_LastWarmUpAbortionTime;
        private double m_WarmUpTimeLeft_s;
        private double m_WarmUpTime_Total_s;
        private bool m_WarmupExecuted;

        /// <summary>
        /// constructor
        /// </summary>
        public PritalioSettings_WarmUpInfo()
        {
            // Both times start one day before the threshold used in the ShouldSerialize methods,
            // which marks them as not yet set.
            m_LastMotorSwitchOffTime = new DateTime(1582, 10, 06);
            m_LastWarmUpAbortionTime = new DateTime(1582, 10, 06);
            m_WarmUpTimeLeft_s = -1;    // -1 is undefined state
            m_WarmUpTime_Total_s = -1;  // -1 is undefined state
            m_WarmupExecuted = false;
        }

        /// <summary>
        /// make a deep copy aus this object
        /// </summary>
        /// <param name="theInput">object to copy</param>
        /// <param name="theOutput">target object, will be initialized or overwritten</param>
        public static void DeepCopy(PritalioSettings_WarmUpInfo theInput, ref PritalioSettings_WarmUpInfo theOutput)
        {
            // object has only fix members, no deep copy nesessary
            if (theInput == null)
            {
                // A null input also clears the target, so the caller's reference ends up null
                // rather than stale.
                theOutput = null;
                return;
            }
            else
            {
                // An existing target is overwritten in place, so other holders of that instance
                // see the copied values.
                if (theOutput == null)
                    theOutput = new PritalioSettings_WarmUpInfo();
            }
            theOutput.m_LastMotorSwitchOffTime = theInput.m_LastMotorSwitchOffTime;
            theOutput.m_LastWarmUpAbortionTime = theInput.m_LastWarmUpAbortionTime;
            theOutput.m_WarmUpTimeLeft_s = theInput.m_WarmUpTimeLeft_s;
            theOutput.m_WarmUpTime_Total_s = theInput.m_WarmUpTime_Total_s;
            theOutput.m_WarmupExecuted = theInput.m_WarmupExecuted;
        }

        /// <summary>
        /// for debug reasons
        /// </summary>
        /// <returns>general information about itself</returns>
        public override string ToString()
        {
            return "MSR WarmUp Info";
        }

        /// <summary>
        /// Number of hours since the motor was last switched off
        /// </summary>
        [Browsable(true)]
        [XmlIgnore]
        [Category("Motor switched off")]
        public double TimeSinceLastSwitchOff_h
        {
            get
            {
                // Derived from the current clock, so it is not stored; LastMotorSwitchOffTime is
                // stored instead. Rounded to two decimals, so a switch-off 90 minutes ago gives
                // 1.5.
                double aTimeSinceLastWarmUp_h = Math.Round((DateTime.Now - m_LastMotorSwitchOffTime).TotalHours, 2);
                // The cap keeps the default date from showing a huge number; it then reads 10000.
                return Math.Min(10000, aTimeSinceLastWarmUp_h);
            }
            set
            {
                // Stores an absolute time counted back from now, so entering 2 sets the switch-off
                // to two hours before the moment of entry.
                m_LastMotorSwitchOffTime = DateTime.Now - TimeSpan.FromHours(value);
            }
        }

        [Category("Motor switched off")]
        [Browsable(false)]
        public DateTime LastMotorSwitchOffTime
        {
            get
            {
                return m_LastMotorSwitchOffTime;
            }
            set
            {
                m_LastMotorSwitchOffTime = value;
            }
        }

        /// <summary>
        /// check serialization for this member
        /// </summary>
        /// <returns>true if property shoul dbe serialized</returns>
        public bool ShouldSerializeLastMotorSwitchOffTime()
        {
            // Only dates on or after this threshold are written, so the constructor default, one
            // day earlier, never reaches the XML and the member keeps that default on load.
            return (m_LastMotorSwitchOffTime - new DateTime(1582, 10, 07)) >= TimeSpan.FromHours(00);
        }

        /// <summary>
        /// Last time aborted
        /// </summary>
        [Category("Warm up aborted")]
        [Browsable(false)]
        public DateTime LastWarmUpAbortionTime
        {
            get
            {
                return m_LastWarmUpAbortionTime;
            }
            set
            {
                m_LastWarmUpAbortionTime = value;
            }
        }

        /// <summary>
        /// check serialization
        /// </summary>
        /// <returns>true if property should be serialized</returns>
        public bool ShouldSerializeLastWarmUpAbortionTime()
        {
            return (m_LastWarmUpAbortionTime - new DateTime(1582, 10, 07)) >= TimeSpan.FromHours(00);
        }

        /// <summary>
        /// Time since the last warm up was aborted while motor was on
        /// </summary>
        [XmlIgnore]
        [Browsable(true)]
        [Category("Warm up aborted")]
        public double TimeSinceLastAbortion_s
        {
            get
            {
                double aTimeSinceLastWarmUp_s = Math.Round((DateTime.Now - m_LastWarmUpAbortionTime).TotalSeconds, 2);
                // Capped at 10000 seconds, so any abortion older than about 2.8 hours, including
                // the default date, shows 10000.
                return Math.Min(10000, aTimeSinceLastWarmUp_s);
            }
            set
            {
                // Counts back from now in seconds, so entering 30 sets the abortion to 30 seconds
                // before entry.
                m_LastWarmUpAbortionTime = DateTime.Now - TimeSpan.FromSeconds(value);
            }
        }

        /// <summary>
        /// If the warm up if skipped when the machine is on (warm up run in background) the WarmUpTimeLeft is
        /// is saved for the next start.
        /// </summary>

        [Category("Warm up aborted")]
        public double WarmUpTimeLeft_s
        {
            get
            {
                return m_WarmUpTimeLeft_s;
            }
            set
            {
                m_WarmUpTimeLeft_s = value;
            }
        }

        /// <summary>
        /// check serialization
        /// </summary>
        /// <returns>true if property should be serialized</returns>
        public bool ShouldSerializeWarmUpTimeLeft_s()
        {
            // Time left is written only together with the abortion time, so a stored remainder
            // always comes with the moment it was saved.
            return ShouldSerializeLastWarmUpAbortionTime();
        }

        /// <summary>
        /// Total warm up time
        /// </summary>
        [Category("Warm up aborted")]
        public double WarmUpTime_Total_s
        {
            get
            {
                return m_WarmUpTime_Total_s;
            }
            set
            {
                m_WarmUpTime_Total_s = value;
            }
        }

        /// <summary>
        /// check serialization
        /// </summary>
        /// <returns>true if property should be serialized</returns>
        public bool ShouldSerializeWarmUpTime_Total_s()
        {
            // Follows the abortion time for the same reason as the time left, so both values are
            // stored or skipped together.
            return ShouldSerializeLastWarmUpAbortionTime();
        }

        /// <summary>
        /// Has warmup been executed in this connection instance
        /// </summary>
        [Category("Warm up aborted")]
        [Description("Has warmup been executed in this connection instance")]
        public bool WarmupExecuted
        {
            get
            {
                return m_WarmupExecuted;
            }
            set
            {
                m_WarmupExecuted = value;
            }
        }

        /// <summary>
        /// check serialization
        /// </summary>
        /// <returns>true if property should be serialized</returns>
        public bool ShouldSerializeWarmupExecuted()
        {
            // Never written to XML, so after loading this flag keeps the constructor value false;
            // it only lives for the current instance.
            return false;
        }
    }
}
