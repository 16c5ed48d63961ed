/*
 * Holds the settings that control material alignment as plain mutable values with no checks or
 * logic: millimetre lengths and tolerance, a quality percentage, a display time in seconds, a
 * retry count and three on/off switches.
 */
namespace GALDELIO.Pritalio.UI
{
    /// <summary>Collection of parameters that control alignment of the material together with the according access routines.</summary>
    public class AlignmentParameters
    {
        #region Fields and Properties

        public double SearchAreaLength_mm { get; set; }
        public double MinFiducialQuality_percent { get; set; }
        public double DistanceForDirectAcceptance_mm { get; set; }
        public double ShowFiducialTime_s { get; set; }
        public int MaxCenteringTries { get; set; }
        public double DiameterTolerance_mm { get; set; }
        public bool ManualCentering;
        public bool AskForAcceptance;
        public bool StepAndRepeatFiducials;

        #endregion

        #region Constructor
        public AlignmentParameters()
        {
            // Only these two switches start true; AskForAcceptance stays false and every numeric
            // setting stays 0 until a caller assigns it.
            ManualCentering = true;
            StepAndRepeatFiducials = true;
        }
        #endregion
    }
}
