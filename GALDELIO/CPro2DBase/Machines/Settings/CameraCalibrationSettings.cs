namespace GALDELIO.CPro2DBase.Machines.Settings
{
    /// <summary>
    /// The image scale of one camera lens.
    /// </summary>
    public class CameraCalibrationSettings
    {
        public double FactorX_mm_px { get; set; }

        public double FactorY_mm_px { get; set; }

        /// <summary>
        /// The camera's rotation against the axes; null while not calibrated.
        /// </summary>
        public double? Angle { get; set; }
    }
}
