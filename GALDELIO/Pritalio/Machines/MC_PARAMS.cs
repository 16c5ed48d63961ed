namespace GALDELIO.Pritalio.Machines
{
    /// <summary>
    /// A parameter block for the motion controller: the parameter set it carries and the port values.
    /// </summary>
    public struct MC_PARAMS
    {
        public int nJoblog;

        public EN_M_PARAMS set;

        public ushort[] aPort;

        /// <summary>
        /// Starts with no job log and every port value 0.
        /// </summary>
        public void Init()
        {
            nJoblog = 0;
            aPort = new ushort[System.Enum.GetValues(typeof(Auxiliaries.EN_MotionIO_DataOut)).Length];
        }
    }
}
