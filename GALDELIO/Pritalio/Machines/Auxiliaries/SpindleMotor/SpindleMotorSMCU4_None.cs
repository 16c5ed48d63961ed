namespace GALDELIO.Pritalio.Machines.Auxiliaries.SpindleMotor
{
    #region Using Directives

    using GALDELIO.Core.Client.IContracts.Enumerations;
    using GALDELIO.Core.Client.IContracts.Enumerations.State;
    using GALDELIO.Pritalio.Machines.Machine;
    using GALDELIO.Core.MotionIO;
    using GALDELIO.CPro2DBase.Machines.Auxiliaries.TransactionHandling;

    #endregion Using Directives

    /// <summary>SMCU4
    /// Motor implementation based on "no motor" and therefore relies on the user simply treating the spindle motor as a dialog that has to be confirmed before continuing.
    /// </summary>
    public class SpindleMotorSMCU4_None : SpindleMotor_SMCU4
    {
        #region Construction and Disposal
        /// <summary>Initializes a new instance of the <see cref="SpindleMotorSMCU4_None"/> class.</summary>
        /// <param name="thePritalio">The pritalio.</param>
        public SpindleMotorSMCU4_None(PritalioController thePritalio)
            : base(thePritalio)
        {
        }
        #endregion Construction and Disposal
        #region Protected Methods
        /// <summary> The actual implementation of the rotation change</summary>
        /// <param name="theRotation">The requested rotation</param>
        /// <param name="isSwitchPneumatic">if set to <c>true</c> [is switch pneumatic].</param>
        /// <returns> OK in any case</returns>
        protected override Result executeRotationChange(long theRotation, bool isSwitchPneumatic)
        {
            // Air sealing is only switched off for a stop request with isSwitchPneumatic set; a
            // start never switches it on.
            if ((theRotation < 1) && isSwitchPneumatic)
            {
                SwitchPneumatic(SwitchState.Off);
            }

            // Both rotations stay zero whatever was requested, since there is no spindle to track.
            m_CurrentMotorRotation = 0d;
            m_ExpectedMotorRotation = 0d;

            return Result.OK;
        }

        /// <summary>Forces the motor off.</summary>
        /// <returns> <see cref="Result.OK" /> in any case</returns>
        internal override Result forceMotorOff()
        {
            // Nothing is sent and no run-down wait happens, because no spindle is controlled.
            return Result.OK;
        }
        #endregion Protected Methods
    }
}
