/*
 * Holds the settings for spiral search and centering as plain get/set pairs with no range checks,
 * so zero, negative or out-of-range values are stored exactly as given. The parameterless
 * constructor sets the defaults. The five-argument constructor runs it first and then replaces
 * only five of those values. The auto-properties at the end are never set by either constructor.
 */
using GALDELIO.Core.Utility;

namespace GALDELIO.CPro2DBase.Machines.Alignment
{
    public class SpiralSearchParameters
    {
        private int m_MaxTriesForCentering;
        private double m_AreaLength_mm;
        private double m_ShowFiducialTime_s;
        private bool m_AskForAcceptance;
        private double m_DistanceThresholdForDirectAcceptance_mm;
        private double m_MinQualityForCenteringTry;
        private double m_ContinueCenteringIfQualityAugmentationBiggerThan;
        private Point2D m_DistanceMovingOutWhenCentering;
      
        private bool m_ManualCenteringIfNotFound;
        private double m_MinFiducialQuality_percent;
        private double m_DiameterTolerance_mm;


        private bool m_ForceManualCentering;
        


        public int MaxTriesForCentering
        {
            get { return m_MaxTriesForCentering; }
            set { m_MaxTriesForCentering = value; }
        }

        public double AreaLength_mm
        {
            get { return m_AreaLength_mm; }
            set { m_AreaLength_mm = value; }
        }

        public double ShowFiducialTime_s
        {
            get { return m_ShowFiducialTime_s; }
            set { m_ShowFiducialTime_s = value; }
        }

        public bool AskForAcceptance
        {
            get { return m_AskForAcceptance; }
            set { m_AskForAcceptance = value; }
        }

        public double DistanceThresholdForDirectAcceptance_mm
        {
            get { return m_DistanceThresholdForDirectAcceptance_mm; }
            set { m_DistanceThresholdForDirectAcceptance_mm = value; }
        }

        public double MinQualityForCenteringTry
        {
            get { return m_MinQualityForCenteringTry; }
            set { m_MinQualityForCenteringTry = value; }
        }

        public double ContinueCenteringIfQualityAugmentationBiggerThan
        {
            get { return m_ContinueCenteringIfQualityAugmentationBiggerThan; }
            set { m_ContinueCenteringIfQualityAugmentationBiggerThan = value; }
        }

        /// <summary>
        /// defines values in x and y in mm
        /// </summary>
        public Point2D DistanceMovingOutWhenCentering
        {
            get { return m_DistanceMovingOutWhenCentering; }
            set { m_DistanceMovingOutWhenCentering = value; }
        }

        public bool ManualCenteringIfNotFound
        {
            get { return m_ManualCenteringIfNotFound; }
            set { m_ManualCenteringIfNotFound = value; }
        }

        public double MinFiducialQuality_percent
        {
            get { return m_MinFiducialQuality_percent; }
            set { m_MinFiducialQuality_percent = value; }
        }

        public double DiameterTolerance_mm
        {
            get { return m_DiameterTolerance_mm; }
            set { m_DiameterTolerance_mm = value; }
        }

        public bool ForceManualCentering
        {
            get { return m_ForceManualCentering; }
            set { m_ForceManualCentering = value; }
        }

        /// <summary>
        /// Gives every backing field its starting value. The other constructor chains here, so any
        /// default changed below also changes what that constructor leaves in place.
        /// </summary>
        public SpiralSearchParameters()
        {
            // default values !
            m_AreaLength_mm = 5.0;
            m_AskForAcceptance = false;
            m_ContinueCenteringIfQualityAugmentationBiggerThan = 5.0;
            // Starts at 1.0 in both x and y. No constructor argument sets it, so a caller must use
            // the property to change it.
            m_DistanceMovingOutWhenCentering = new Point2D(1.0, 1.0);
            m_MinQualityForCenteringTry = 40.0;
            m_DistanceThresholdForDirectAcceptance_mm = 0.1;
            // Zero by default. The five-argument constructor is the only constructor that replaces
            // it, apart from the property setter.
            m_ShowFiducialTime_s = 0;
            m_MaxTriesForCentering = 5;
            m_ManualCenteringIfNotFound = false;

            // Starts at -1, unlike the positive quality thresholds set above. Neither constructor
            // takes it as an argument.
            m_MinFiducialQuality_percent = -1;

            m_DiameterTolerance_mm = 0.3;

            m_ForceManualCentering = false;
        }

        /// <summary>
        /// Because of this(), the fields not listed here keep their defaults. For example,
        /// MaxTriesForCentering stays 5, MinQualityForCenteringTry stays 40.0 and
        /// DiameterTolerance_mm stays 0.3. Only area length, the acceptance prompt, show time, the
        /// direct-acceptance threshold and the manual fallback come from the arguments.
        /// </summary>
        public SpiralSearchParameters(double theAreaLength_mm, bool theAskForAcceptance, double theShowFiducialTime_s,
            double theDistanceThresholdForDirectAcceptance_mm, bool theManualCenteringIfNotFound)
            : this()
        {
            m_AreaLength_mm = theAreaLength_mm;
            m_AskForAcceptance = theAskForAcceptance;
            m_ShowFiducialTime_s = theShowFiducialTime_s;
            m_DistanceThresholdForDirectAcceptance_mm = theDistanceThresholdForDirectAcceptance_mm;
            m_ManualCenteringIfNotFound = theManualCenteringIfNotFound;
        }

        #region search values handed over from the alignment preferences
        /// <summary>
        /// These have no initializer, and no constructor assigns them. StepWidth and Delta start at
        /// 0.0, CallingBackInterval starts at 0, and both flags start at false until a caller
        /// copies values in.
        /// </summary>
        public double StepWidth { get; set; }
        public double Delta { get; set; }
        public int CallingBackInterval { get; set; }
        public bool StopAtConnection { get; set; }
        public bool ForceCallingBackScanImage { get; set; }
        #endregion
    }


}
