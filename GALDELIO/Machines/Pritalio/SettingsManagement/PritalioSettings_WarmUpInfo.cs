/*
 * Stores when the spindle motor was last switched off and when a warm-up was last aborted, along
 * with the remaining and total warm-up seconds. The two time stamps are the persisted state. The
 * hour and second properties are computed from them against the current clock, and writing to
 * those properties sets the stamps. The ShouldSerialize methods leave default stamps out of the
 * output, and leave out the two warm-up times until an abortion stamp has been set.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;

namespace GALDELIO.Machines.Pritalio.SettingsManagement
{
/// <summary>
    /// Holds the state / time statistics of the milling spindle warm up.
    /// - how long is the motor switched off
    /// - has the warm up been aborted previously
    /// This information is used to decide whether long lasting warm up phases are necessary
    /// or to play them shorter or to skip them entirely
    /// </summary>
    public class PritalioSettings_WarmUpInfo
    {
        private DateTime m_LastMotorSwitchOffTime;
        private DateTime m_LastWarmUpAbortionTime;
        private double m_WarmUpTimeLeft_s;
        private double m_WarmUpTime_Total_s;

        /// <summary>
        /// Creates a new instance of this kind of object
        /// </summary>
        public PritalioSettings_WarmUpInfo()
        {
            // Both stamps start at a fixed default date that is one day before the date the
            // ShouldSerialize methods compare against, so fresh stamps are not serialized.
            m_LastMotorSwitchOffTime = new DateTime(1582, 10, 6);
            m_LastWarmUpAbortionTime = new DateTime(1582, 10, 6);
            m_WarmUpTime_Total_s = -1;
            m_WarmUpTimeLeft_s = -1;
        }

        /// <summary>
        /// Deep copy method
        /// </summary>
        /// <param name="theInput">source</param>
        /// <param name="theOutput">target, destination</param>
        public static void DeepCopy(PritalioSettings_WarmUpInfo theInput, ref PritalioSettings_WarmUpInfo theOutput)
        {
            // A null source makes the target null. A null target gets a new instance. An existing
            // target is overwritten in place, so the caller's reference stays the same.
            if (theInput == null)
            {
                theOutput = null;
                return;
            }
            if (theOutput == null)
            {
                theOutput = new PritalioSettings_WarmUpInfo();
            }

            theOutput.m_LastMotorSwitchOffTime = theInput.m_LastMotorSwitchOffTime;
            theOutput.m_LastWarmUpAbortionTime = theInput.m_LastWarmUpAbortionTime;
            theOutput.m_WarmUpTimeLeft_s = theInput.m_WarmUpTimeLeft_s;
            theOutput.m_WarmUpTime_Total_s = theInput.m_WarmUpTime_Total_s;
        }

        public override string ToString()
        {
            // Returns the same fixed label whatever the field values are.
            return "Warm Up State";
        }

        [Category("Motor switched off")]
        [Browsable(true)]
        [XmlIgnore]
        public double TimeSinceLastSwitchOff_h
        {
            // Returns elapsed hours rounded to two decimals, capped at 10000, so the default stamp
            // reads as 10000. Setting 3.5 stores now minus 3.5 hours, and reading it straight back
            // gives 3.5.
            get { return Math.Min(10000, Math.Round((DateTime.Now - m_LastMotorSwitchOffTime).TotalHours, 2)); }
            set { m_LastMotorSwitchOffTime = DateTime.Now - TimeSpan.FromHours(value); }
        }

        [Category("Motor switched off")]
        [Browsable(false)]
        public DateTime LastMotorSwitchOffTime
        {
            get { return m_LastMotorSwitchOffTime; }
            set { m_LastMotorSwitchOffTime = value; }
        }

        public bool ShouldSerializeLastMotorSwitchOffTime()
        { return (m_LastMotorSwitchOffTime - new DateTime(1582, 10, 7)) >= new TimeSpan(0); }

        [Browsable(false)]
        [Category("Warm up aborted")]
        public DateTime LastWarmUpAbortionTime
        {
            get { return m_LastWarmUpAbortionTime; }
            set { m_LastWarmUpAbortionTime = value; }
        }
        public bool ShouldSerializeLastWarmUpAbortionTime()
        { return (m_LastWarmUpAbortionTime - new DateTime(1582, 10, 7)) >= new TimeSpan(0); }

        [Category("Warm up aborted")]
        [XmlIgnore]
        [Browsable(true)]
        public double TimeSinceLastAbortion_s
        {
            // Works like the switch-off hours, but in seconds. The cap of 10000 here means
            // seconds, not hours.
            get { return Math.Min(10000, Math.Round((DateTime.Now - m_LastWarmUpAbortionTime).TotalSeconds, 2)); }
            set { m_LastWarmUpAbortionTime = DateTime.Now - TimeSpan.FromSeconds(value); }
        }

        [Category("Warm up aborted")]
        public double WarmUpTimeLeft_s
        {
            get { return m_WarmUpTimeLeft_s; }
            set { m_WarmUpTimeLeft_s = value; }
        }
        /// <summary>
        /// The remaining time is written only when an abortion stamp is written.
        /// </summary>
        public bool ShouldSerializeWarmUpTimeLeft_s()
        { return ShouldSerializeLastWarmUpAbortionTime(); }

        [Category("Warm up aborted")]
        public double WarmUpTime_Total_s
        {
            get { return m_WarmUpTime_Total_s; }
            set { m_WarmUpTime_Total_s = value; }
        }
        public bool ShouldSerializeWarmUpTime_Total_s()
        { return ShouldSerializeLastWarmUpAbortionTime(); }
    }
}
