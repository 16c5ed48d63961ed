namespace GALDELIO.Pritalio.Machines.Auxiliaries.PressureController
{
    using global::GALDELIO.Core.Client.IContracts.Enumerations;
    using global::GALDELIO.Core.Client.IContracts.Enumerations.State;
    using global::GALDELIO.CPro2DBase.Machines.Controller;
    using global::GALDELIO.Core.MotionIO.Enumerations;
    using global::GALDELIO.CPro2DBase.Machines.Settings;
    using global::GALDELIO.Pritalio.Machines.Machine;

    /// <summary>
    /// Pressure controller variant that drives the air cushion through digital output port 21 and
    /// reports fixed values for air sealing and the cushion state.
    /// </summary>
    public class Pressure_SMCU2_HX : Pressure
    {
        public Pressure_SMCU2_HX(PritalioController thePritalio): base (thePritalio)
        {
        }

        /// <summary>
        /// The cushion state cannot be read back, so Off is always reported together with the
        /// not-supported error.
        /// </summary>
        public override Result GetAirCushionState(out SwitchState theState)
        {
            theState = SwitchState.Off;
            return Result.ErrorNotSupportedByDevice;
        }

        public override Result SwitchAirCushion(SwitchState theState)
        {
            /*
             Switching air cushion is not supported on 3rd generation machines in the PCB department.
             
             However, air cushion must be switched to ON, before any other execution that depends
             on this pressed air cushion state. Otherwise laser beam setup might fail because the
             pcb will be moved while machine performs the internal detection of the laser focus
             starting position.
             
             The hardware integration made a connection to digital out port 21.
             */
            int lSwitchValue;
            // Any value other than On, including unknown enum values, falls through to 0 and turns
            // the output off.
            switch (theState)
            {
            case SwitchState.On:
                lSwitchValue = 1;
                break;
            case SwitchState.Off:
            default:
                lSwitchValue = 0;
                break;
            }

            return this.m_Pritalio.SetIOPort(MotionIOConstants.DigitalPorts.Port_21, lSwitchValue);
        }

        /// <summary>
        /// Only a request for Off succeeds; asking for On returns UnknownError, because sealing
        /// cannot be switched.
        /// </summary>
        public override Result SwitchAirSealing(SwitchState theState)
        {
            /*
             Not supported switching air sealing on 3rd genration PCB department machines.

             Returns error for unsupported machine service
             */
            if (theState == SwitchState.Off)
            {
                return Result.NoException;
            }

            return Result.UnknownError;
        }

        /// <summary>
        /// Always reports Off with success, so callers that check sealing before a job are not
        /// blocked.
        /// </summary>
        public override Result GetAirSealingState(out SwitchState theState)
        {
            /*
             Not supported getting air sealing state on 3rd genration PCB department machines.

             Return predefined value Off and return code OK.
             */
            theState = SwitchState.Off;
            return Result.NoException;
        }
    } // public class Pressure_SMCU2_HX

} // namespace GALDELIO.Pritalio.Machines.Auxiliaries.PressureController
