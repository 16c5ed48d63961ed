namespace GALDELIO.CPro2DBase.Machines.Settings
{
    /// <summary>
    /// The circle search parameters of one kind of fiducial.
    /// </summary>
    public class Settings_FiducialsNT_ParameterSet
    {
        public double FiducialDiameter_mm { get; set; }

        public double FiducialMinDiameter_mm { get; set; }

        public double FiducialMaxDiameter_mm { get; set; }

        public int FiducialQuality { get; set; }

        public double CannyFilterThreshold { get; set; }

        public double CannyFilterThresholdLinking { get; set; }

        public int Dilate { get; set; }

        public int MedianFilter { get; set; }

        public int MaxNumberIterations { get; set; }
    }
}
