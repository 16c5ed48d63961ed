/*
 * Controls a tool clamp through a single IO port. Clamp commands go to the base class's
 * port-switching routine with a settling time of 0 ms. The clamp cycle count is kept in the
 * machine's lifetime data instead of a field, so it lives with the shared settings object. The
 * clamp starts out assumed closed. Reading its state back from the machine reports Unknown
 * together with FAILED.
 */
namespace GALDELIO.Machines.Pritalio.Auxiliaries.ToolClampControllers
{
    #region Class ToolClamp_S100

    public class ToolClamp_S100 : ToolClamp
    {
        #region Variables

        public const uint IO_PORT_FOR_CLAMP = 1;

        protected const int m_SettlingTime_ms = 0;

        #endregion Variables

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="thePritalio"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ToolClamp_S100(GALDELIO.Machines.Pritalio.Machine.PritalioController thePritalio)
            : base(thePritalio)
        {
            // The initial state is assumed, not read from the hardware.
            m_State = ToolClampState.Closed;
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Executes the clamp command
        /// </summary>
        /// <param name="theOpen"></param>
        /// <param name="theForceAsynchronous"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override GALDELIO.Core.Client.IContracts.Enumerations.Result executeSetClampState(bool theOpen, bool theForceAsynchronous)
        {
            // Open and close both use IO_PORT_FOR_CLAMP; theOpen selects the direction.
            GALDELIO.Core.Client.IContracts.Enumerations.Result returnValue = setClampStateByIoPort(IO_PORT_FOR_CLAMP, theOpen, m_SettlingTime_ms);
            return returnValue;
        }
        #endregion Methods

        #region Properties

        /// <summary>
        /// The counter reads and writes LifeTimeData.ClampCycles in the settings reached through
        /// m_Pritalio, so it survives as long as those settings do.
        /// </summary>
        protected override uint ClampOperationCounter
        {
            get
            {
                return m_Pritalio.PritalioSettings.LifeTimeData.ClampCycles;
            }

            set
            {
                m_Pritalio.PritalioSettings.LifeTimeData.ClampCycles = value;
            }
        }
        #endregion Properties

        #region Clamp endstops

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override GALDELIO.Core.Client.IContracts.Enumerations.Result ReadClampStateFromMachine(out ToolClampState theState)
        {
            // C# requires every out parameter to be assigned before returning, so Unknown is set
            // before the FAILED result.
            theState = ToolClampState.Unknown;
            return GALDELIO.Core.Client.IContracts.Enumerations.Result.FAILED;
        }

        #endregion Clamp endstops
    }

    #endregion Class ToolClamp_S100
}
