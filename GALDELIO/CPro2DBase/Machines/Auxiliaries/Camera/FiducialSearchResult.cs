namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera
{
    /// <summary>
    /// This class encapsulates a result of matching a fiducial
    /// </summary>
    public class FiducialSearchResult
    {
        /// <summary>
        /// Units of PosX and PosY are not fixed here; only the diameter is marked as millimetres.
        /// </summary>
        private double m_PosX;
        /// <summary>
        /// Property for the Position of the Fiducial in X-Direction
        /// </summary>
        public double PosX { get { return m_PosX; } set { m_PosX = value; } }

        private double m_PosY;
        /// <summary>
        /// Property for the Position of the Fiducial in Y-Direction
        /// </summary>
        public double PosY { get { return m_PosY; } set { m_PosY = value; } }

        private double m_Diameter_mm;
        /// <summary>
        /// Property for the Diameter of the Fiducial in mm
        /// </summary>
        public double Diameter_mm { get { return m_Diameter_mm; } set { m_Diameter_mm = value; } }

        private double m_Angle;
        /// <summary>
        /// Property for the Angle of the Fiducial
        /// </summary>
        public double Angle { get { return m_Angle; } set { m_Angle = value; } }

        private double m_Scale;
        /// <summary>
        /// Property for the Scale of the Fiducial
        /// </summary>
        public double Scale { get { return m_Scale; } set { m_Scale = value; } }

        /// <summary>
        /// Score is stored as given; this class checks no range or threshold.
        /// </summary>
        private double m_Score;
        /// <summary>
        /// Property for the Score of the match
        /// </summary>
        public double Score { get { return m_Score; } set { m_Score = value; } }

        private double m_Time;
        /// <summary>
        /// Property for the Time of the search
        /// </summary>
        public double Time { get { return m_Time; } set { m_Time = value; } }


        /// <summary>
        /// Initializes a new instance of the FiducialSearchResult 
        /// </summary>
        public FiducialSearchResult()
            : base()
        {
            // All fields start at zero, so a result that is never filled reads as a score of 0 at
            // the origin.
            m_Angle = 0.0;
            m_Diameter_mm = 0.0;
            m_PosX = 0.0;
            m_PosY = 0.0;
            m_Scale = 0.0;
            m_Score = 0.0;
            m_Time = 0.0;
        }
    }
}
