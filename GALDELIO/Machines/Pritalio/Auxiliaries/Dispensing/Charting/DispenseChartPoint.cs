/*
 * Holds one timestamped dispensing sample with temperature, measured diameter and opening time.
 * The constructor sets sentinel defaults for values not yet measured. The paired ShouldSerialize
 * methods test those sentinels, so a serializer that honours that naming pattern leaves unmeasured
 * values out.
 */
using System;
using System.Runtime.InteropServices;

namespace GALDELIO.Machines.Pritalio.Auxiliaries.Dispensing.Charting
{
    /// <summary>
    /// Describes a point at a certain point in time.
    /// </summary>
    [ComVisible(false)]
    public class DispenseChartPoint
    {
        #region Fields
        private DateTime m_Time;
        private double m_Temperature_C;
        private double m_MeasuredDiameter_mm;
        private double m_OpeningTime_ms;
        #endregion

        #region Constructor
        public DispenseChartPoint()
        {
            m_MeasuredDiameter_mm = -1;
            m_OpeningTime_ms = -1;
            // Stays below the -100 threshold in ShouldSerializeTemperature_C until a real reading
            // is assigned.
            m_Temperature_C = -273.15;  //below absolute zero
            // Defaults to local construction time, not UTC.
            m_Time = System.DateTime.Now;
        }
        #endregion

        #region Public properties
        public DateTime Time
        {
            get { return m_Time;}
            set { m_Time = value; }
        }

        public double Temperature_C
        {
            get { return m_Temperature_C; }
            set { m_Temperature_C = value; }
        }
        public bool ShouldSerializeTemperature_C()
        {
            // Compares against -100 rather than the exact sentinel: -273.15 gives false, 21.5
            // gives true.
            return m_Temperature_C > -100;
        }
        public double MeasuredDiameter_mm
        {
            get { return m_MeasuredDiameter_mm; }
            set { m_MeasuredDiameter_mm = value; }
        }

        public bool ShouldSerializeMeasuredDiameter_mm()
        {
            // Zero counts as measured; only negatives, such as the default -1, are omitted.
            return m_MeasuredDiameter_mm >= 0;
        }
        
        public double OpeningTime_ms
        {
            get { return m_OpeningTime_ms; }
            set { m_OpeningTime_ms = value; }
        }

        public bool ShouldSerializeOpeningTime_ms()
        {
            return m_OpeningTime_ms >= 0;
        }
        #endregion
    }
}
