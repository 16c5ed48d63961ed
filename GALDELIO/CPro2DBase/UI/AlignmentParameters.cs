namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>
    /// Plain settings holder with public fields and properties and no validation, so callers must
    /// supply sensible ranges themselves.
    /// </summary>
    public class AlignmentParameters
    {
        #region Membervariables

        /// <summary>
        /// Public field rather than property, so it cannot be data bound or intercepted like the
        /// properties below.
        /// </summary>
        public bool ManualCentering;
        public bool AskForAcceptance;
        public bool StepAndRepeatFiducials;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates the alignment parameters with manual centering and step and repeat fiducials enabled
        /// </summary>
        public AlignmentParameters()
        {
            // AskForAcceptance is not set here, so it starts false, as do all numeric settings
            // (zero tries, zero search area) until a caller assigns them.
            ManualCentering = true;
            StepAndRepeatFiducials = true;
        }

        #endregion

        #region Properties        
        /// <summary>
        /// Size of the search area in mm
        /// </summary>
        public double SearchAreaLength_mm { get; set; }

        /// <summary>
        /// Minimum quality for a fiducial to be accepted in percent
        /// </summary>
        public double MinFiducialQuality_percent { get; set; }

        /// <summary>
        /// Minimum score for a fiducial
        /// </summary>
        public int MinFiducialScore { get; set; }

        /// <summary>
        /// Distance for direct acceptance in mm
        /// </summary>
        public double DistanceForDirectAcceptance_mm { get; set; }

        /// <summary>
        /// Time in seconds to show fiducial
        /// </summary>
        public double ShowFiducialTime_s { get; set; }

        /// <summary>
        /// Number of maximum tries
        /// </summary>
        public int MaxCenteringTries { get; set; }

        /// <summary>
        /// Tolerance for diameter differences between manual and image fiducial
        /// </summary>
        public double DiameterTolerance_mm { get; set; }
        #endregion        
    }
}
