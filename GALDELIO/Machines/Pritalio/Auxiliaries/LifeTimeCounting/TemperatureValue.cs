using System;
using System.Runtime.InteropServices;

namespace GALDELIO.Machines.Pritalio.Auxiliaries.LifeTimeCounting
{
    /// <summary>
    /// Wert einer Temperaturmesseinheit innerhalb des PritalioX's.
    /// </summary>
    [ComVisible(false)]
    public class
            TemperatureValue
    {
        /// <summary>
        /// Temperaturmesseinheit.
        /// </summary>
        public Temperatures Temperature
        {
            get { return m_Temperature; }
            set { m_Temperature = value; }
        }

        /// <summary>
        /// Messwert.
        /// </summary>
        public double Value_C
        {
            get { return m_Value_C; }
            set { m_Value_C = value; }
        }

        /// <summary>
        /// ctor.
        /// </summary>
        public TemperatureValue()
            : this(Temperatures.Unknown, -273.15)
        {
        }

        /// <summary>
        /// ctor.
        /// </summary>
        /// <param name="theTemperature">
        /// Temperaturmesseinheit.
        /// </param>
        /// <param name="theValue_C">
        /// Messwert.
        /// </param>
        public TemperatureValue(Temperatures theTemperature, double theValue_C)
        {
            m_Temperature = theTemperature;
            m_Value_C = theValue_C;
        }

        /// <summary>
        /// Liefert eine kurze Beschreibung des TemperatureValue-Objektes.
        /// </summary>
        public override string ToString()
        {
            // Example output: "<sensor>: 23.5", using the current culture's number format.
            return String.Format("{0}: {1}", m_Temperature, m_Value_C);
        }

        private Temperatures m_Temperature;
        private double m_Value_C;
    }
}
