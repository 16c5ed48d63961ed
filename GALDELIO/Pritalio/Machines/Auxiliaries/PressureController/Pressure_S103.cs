namespace GALDELIO.Pritalio.Machines.Auxiliaries.PressureController
{
    using GALDELIO.Core.Client.IContracts.Enumerations;
    using GALDELIO.Core.Client.IContracts.Enumerations.State;
    using GALDELIO.Pritalio.Machines.Machine;
    using GALDELIO.Core.MotionIO.Enumerations;

    /// <summary>
    /// This class handles the air pressure of the S103 machine.
    /// </summary>
    public class Pressure_S103 : Pressure
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Pressure_S103"/> class.
        /// </summary>
        /// <param name="thePritalio">The pritalio.</param>
        public Pressure_S103(PritalioController thePritalio)
            : base(thePritalio)
        {
        }

        /// <summary> Retrieves the state of the air cushion </summary>
        /// <param name="theState">Returns the actual state of the air cushion</param>
        /// <returns>Defines whether the reading of the state has been successful.</returns>
        public override Result GetAirCushionState(out SwitchState theState)
        {
            // No hardware is queried; the cushion is always reported as on and reading never
            // fails.
            theState = SwitchState.On;
            return Result.NoError;
        }

        /// <summary>  switches the air cushion off or on </summary>
        /// <param name="theState">On = turns the air cushion on; Off = turns the air cushion off</param>
        /// <returns>Defines whether the reading of the state has been successful.</returns>
        public override Result SwitchAirCushion(SwitchState theState)
        {
            // Both On and Off are accepted and ignored without touching any port, so switching
            // always succeeds.
            return Result.NoError;
        }

        /// <summary>
        /// Switches the air sealing valve.
        /// </summary>
        /// <param name="theState">Air sealing on (SwitchState.On) or off (SwitchState.Off).</param>
        /// <returns>Defines whether to air sealing could be set.</returns>
        public override Result SwitchAirSealing(SwitchState theState)
        {
            Result theResult;

            // Any state other than On, not only Off, writes 0 and closes the valve.
            if (theState == SwitchState.On)
            {
                theResult = this.m_Pritalio.SetIOPort(MotionIOConstants.DigitalPorts.AirSealing, 1);
            }
            else
            {
                theResult = this.m_Pritalio.SetIOPort(MotionIOConstants.DigitalPorts.AirSealing, 0);
            }

            // The port write's result is passed through unchanged, so a failed write is reported
            // to the caller.
            return theResult;
        }

        /// <summary>
        /// Retrieves the state of the air sealing
        /// </summary>
        /// <param name="theState">Returns the actual state of the air sealing</param>
        /// <returns>Defines whether getting the state of the air sealing was successful.</returns>
        public override Result GetAirSealingState(out SwitchState theState)
        {
            // The sealing state is never read back from the port, so this reports On even right
            // after SwitchAirSealing(Off) succeeded, and always returns NoError.
            theState = SwitchState.On;
            return Result.NoError;
        }
    }
}
