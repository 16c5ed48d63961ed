using GALDELIO.Core.IContracts;
using GALDELIO.Core.MotionIO.Enumerations;
using GALDELIO.Pritalio.Machines.Machine;
using System;
using enums = GALDELIO.Core.Client.IContracts.Enumerations;
using MotionIO = GALDELIO.Core.MotionIO.Enumerations.MotionIOConstants;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.ToolClampControllers
{
    /// <summary>
    /// Tool clamp driven by a digital output at the tool exchange position, with a fixed settling
    /// time passed to each switch.
    /// </summary>
    public class ToolClamp_H100_ExchangePosition
      : ToolClamp
    {
        #region Constructors

        //__________________________________________________________________________________
        /// <summary>
        /// CTOR
        /// </summary>
        public ToolClamp_H100_ExchangePosition(PritalioController thePritalio) : base(thePritalio)
        { }

        #endregion

        #region Properties

        //__________________________________________________________________________________
        protected override uint ClampOperationCounter
        {
            get
            {
                // Always reports zero clamp operations; the setter discards any value, so nothing
                // is counted for this clamp.
                return 0; /// pritalio: this feature was implemented as virtual parameter in pritalio settings file, but was never used
            }
            set
            {
                return;
            }
        }

        #endregion

        #region Methods

        //__________________________________________________________________________________
        protected const MotionIO.DigitalPorts m_Port_ExchangeClamp = MotionIO.DigitalPorts.Port_2_Exchange_Tool_clamp;
        /* change order due to confusion */
        protected const Int32 m_PortValue_ExchangeClamp_Open = 0;
        protected const Int32 m_PortValue_ExchangeClamp_Close = 1;
        /// <summary>
        /// Settling time in milliseconds handed to setClampStateByIoPort after switching the port.
        /// </summary>
        protected const Int32 m_SettlingTime_ms = 1000;
        /// <summary>
        /// Toggles the clamp state.
        /// </summary>
        /// <param name="theOpen">If set to <c>true</c> {the tool clamp is opened}.</param>
        /// <returns></returns>
        protected override enums.Result executeSetClampState(Boolean theOpen, Boolean theForceAsynchronous)
        {
            // The ternary yields 0 for open and 1 for close, so comparing with 1 passes false to
            // open and true to close; swapping the two constants inverts the clamp.
            enums.Result theResult = this.setClampStateByIoPort(m_Port_ExchangeClamp, (theOpen ? m_PortValue_ExchangeClamp_Open : m_PortValue_ExchangeClamp_Close) == 1, m_SettlingTime_ms);
            // On failure m_State is left as it was, so the cached state only changes after the
            // port write succeeds.
            if (theResult != enums.Result.Ok)
                return theResult;

            if (theOpen)
            {
                this.m_State = ToolClampState.Open;
            }
            else
            {
                this.m_State = ToolClampState.Closed;
            }

            return enums.Result.Ok;
        }

        //__________________________________________________________________________________
        protected const MotionIO.DigitalPorts m_Port_GetClampState = MotionIO.DigitalPorts.Port_12_Exchange_Door;
        public override enums.Result ReadClampStateFromMachine(out ToolClampState theState)
        {
            // The clamp state is read back from the exchange door port, not from the clamp output
            // port, using the same open/close values as the write.
            return getStateByIOPort(m_Port_GetClampState, m_PortValue_ExchangeClamp_Open, m_PortValue_ExchangeClamp_Close, out theState);
        }

        //__________________________________________________________________________________
        internal override enums.Result CreateSafeStateForClamp()
        {
            /* there are currently no actions needed for H103H (this will open the ATC ATC-interface to make sure it is not damaged when ATC moves along with the spindle head. */
            return enums.Result.Ok;
        }

        //__________________________________________________________________________________
        protected override Int32 clampMaintenanceCycle
        {
            // Zero maintenance cycle for this clamp.
            get { return 0; }
        }

        #endregion
    }
}
