using System;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.Dispensing.Charting
{
  /// <summary>
  /// Geometry measurement result point over time
  /// </summary>
  [System.Runtime.InteropServices.ComVisible(false)]
  public class DispenseChartPoint
  {
    /// <summary>
    /// Timestamp of the measurement
    /// </summary>
    private DateTime m_Time;
    /// <summary>
    /// Dispenser nozzle temperature
    /// </summary>
    private double m_Temperature_C;
    /// <summary>
    /// Measured diameter as the average of horizontal and vertical diameter, or -1 if not available
    /// </summary>
    private double m_MeasuredDiameter_mm;
    /// <summary>
    /// Maybe used to store actual opening time of the nozzle
    /// </summary>
    private double m_OpeningTime_ms;

    /// <summary>
    /// Create a new chart point with current time
    /// </summary>
    public DispenseChartPoint()
    {
      // Local time rather than UTC, so stored points carry the machine's clock offset.
      m_Time = DateTime.Now;
      // Absolute zero marks the temperature as unset; only values above -100 are serialized.
      m_Temperature_C = -273.15;
      // -1 marks the diameter as unset. A measured 0 still counts as valid and is serialized.
      m_MeasuredDiameter_mm = -1.0;
      m_OpeningTime_ms = -1.0;
    }

    #region Properties

    /// <summary>
    /// Timestamp of the measurement
    /// </summary>
    public DateTime Time
    {
      get { return m_Time; }
      set { m_Time = value; }
    }

    /// <summary>
    /// Dispenser nozzle temperature
    /// </summary>
    public double Temperature_C
    {
      get { return m_Temperature_C; }
      set { m_Temperature_C = value; }
    }

    /// <summary>
    /// Serialize if valid
    /// </summary>
    /// <returns></returns>
    public bool ShouldSerializeTemperature_C()
    {
      // The cutoff sits well above the absolute-zero default, so the unset value is never written
      // while any plausible nozzle temperature is. The ShouldSerialize naming convention lets
      // XmlSerializer and the designer pick this method up by name.
      return m_Temperature_C > -100.0;
    }

    /// <summary>
    /// Measured diameter as the average of horizontal and vertical diameter,
    /// or -1 if not available
    /// </summary>
    public double MeasuredDiameter_mm
    {
      get { return m_MeasuredDiameter_mm; }
      set { m_MeasuredDiameter_mm = value; }
    }

    /// <summary>
    /// Serialize if valid
    /// </summary>
    /// <returns></returns>
    public bool ShouldSerializeMeasuredDiameter_mm()
    {
      // Zero passes this check, so only the negative sentinel suppresses output.
      return m_MeasuredDiameter_mm >= 0.0;
    }

    /// <summary>
    /// Maybe used to store actual opening time of the nozzle
    /// </summary>
    public double OpeningTime_ms
    {
      get { return m_OpeningTime_ms; }
      set { m_OpeningTime_ms = value; }
    }

    /// <summary>
    /// Serialize if valid
    /// </summary>
    /// <returns></returns>
    public bool ShouldSerializeOpeningTime_ms()
    {
      return m_OpeningTime_ms >= 0.0;
    }
    #endregion
  }
}
