using GALDELIO.Core.IContracts.EventArgs;

namespace GALDELIO.Machines.Pritalio.StateControlling.Messages
{
    /// <summary>
    /// Event data for the progress of the warm up
    /// </summary>
	public class WarmUpArgs : EventArgs
	{
        #region Properties

        /// <summary>
        /// Seconds still expected until warm-up ends; with TotalTime_s it gives progress, for
        /// example 30 left of 120 means 75% done.
        /// </summary>
        private double m_TimeLeft_s;
        /// <summary>
        /// Time left that is expected untill warm up is finished
        /// </summary>
        public double TimeLeft_s
        {
            get
            {
                return m_TimeLeft_s;
            }
            set
            {
                m_TimeLeft_s = value;
            }
        }

        /// <summary>
        /// Expected length of the whole warm-up in seconds. Nothing here guards against zero, so
        /// anyone dividing by it must check first.
        /// </summary>
        private double m_TotalTime_s;
        /// <summary>
        /// Total time that is expected for the warm up
        /// </summary>
        public double TotalTime_s
        {
            get
            {
                return m_TotalTime_s;
            }
            set
            {
                m_TotalTime_s = value;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public WarmUpArgs(double theTimeLeft_s, double theTotalTime_s)
		{
            m_TimeLeft_s = theTimeLeft_s;
            m_TotalTime_s = theTotalTime_s;
        }
        #endregion
	}
}
