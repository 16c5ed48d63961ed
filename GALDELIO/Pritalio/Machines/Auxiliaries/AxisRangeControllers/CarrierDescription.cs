namespace GALDELIO.Pritalio.Machines.Auxiliaries.AxisRangeControllers
{
    /// <summary>
    /// The tool carrier types an axis range measurement can tell apart.
    /// </summary>
    public enum CarrierType
    {
        NoCarrier,
        Lite,
        SX42,
        SX53,
        SX62,
        SX72
    }

    /// <summary>
    /// What the axis range measurement found out about the tool carrier. These machines' measurement
    /// reads no carrier forces, so no carrier is recognised.
    /// </summary>
    public class CarrierDescription
    {
        public bool HasCarrierBeenRecognizedByForceCalibrationValues { get { return false; } }

        public CarrierType CarrierTypeFromAxis { get { return CarrierType.NoCarrier; } }

        public double ForceAtMinus1et_mm { get { return 0; } }
    }
}
