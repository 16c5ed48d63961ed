using System;
namespace GALDELIO.Pritalio.Machines.Auxiliaries.LifeTimeCounting
{
    /// <summary>
    /// Object, which associates a temperature ( <see cref="Temperature"/> )
    /// / kind of temperature to a value ( <see cref="Value_C"/> ).
    /// </summary>
    [System.Runtime.InteropServices.ComVisible( false )]
    public class TemperatureValue
    {
        /// <summary>
        /// Sets or gets the kind of temperature ( environment, motor, ... ).
        /// </summary>
        public Temperatures Temperature { get { return m_Temperature; } set { m_Temperature = value; } }
        private Temperatures m_Temperature;

        /// <summary>
        /// Sets or gets the value of the temperature in Celsius.
        /// </summary>
        public Double Value_C { get { return m_Value_C; } set { m_Value_C = value; } }
        private Double m_Value_C;


        /// <summary>
        /// CTOR, initialized member.
        /// </summary>
        public TemperatureValue()
          : this( Temperatures.Unknown, -273.15 )
        {
        }

        /// <summary>
        /// CTOR, initialized member.
        /// </summary>
        public TemperatureValue( Temperatures theTemperature, Double theValue_C )
        {
            // Stores the value as given; no range check, so values below absolute zero are
            // accepted.
            this.m_Value_C = theValue_C;
            this.m_Temperature = theTemperature;
        }

        /// <summary>
        /// Creates a readable description of the object instance.
        /// </summary>
        /// <returns>A readable description of the object instance.</returns>
        public override String ToString()
        {
            // Prints the value with the current culture, so the decimal separator can differ
            // between systems, e.g. "21.5" or "21,5".
            return String.Format( "[GALDELIO.Pritalio.Machines.Auxiliaries (Temperature.{0}, {1} °C)]", this.m_Temperature, this.m_Value_C );
        }
    }
}
