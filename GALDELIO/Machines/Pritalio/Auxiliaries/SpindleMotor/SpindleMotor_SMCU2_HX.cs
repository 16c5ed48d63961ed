/*
 * Drives a spindle through a motion axis. The requested speed is clamped and sent as a negated
 * absolute axis position. Once the motion controller reports completion, the cached rotation state
 * is updated and a rotation-changed event is raised. A negative motion return value at either
 * stage ends the call early as a converted Result and leaves the cached state unchanged.
 */
namespace GALDELIO.Machines.Pritalio.Auxiliaries.SpindleMotor
{
    #region Class SpindleMotor_SMCU2_HX

    public class SpindleMotor_SMCU2_HX : SpindleMotor
    {
        #region Variables

        /// <summary>
        /// Axis parameter for rotation change
        /// </summary>
        protected const short m_RotationChangeAxis = 2;

        #endregion Variables

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="thePritalio"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SpindleMotor_SMCU2_HX(Machine.PritalioController thePritalio)
            :
            base(thePritalio)
        {
        }

        #endregion Constructor

        #region Services

        /// <summary>
        /// Executes a rotation change
        /// </summary>
        /// <param name="theRotation"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override GALDELIO.Core.Client.IContracts.Enumerations.Result executeRotationChange(long theRotation)
        {
            #region Set to desired Rotation

            // Negative requests become 0, and a positive MaxRotation_rpm caps the result: with a
            // maximum of 24000, a request of 30000 becomes 24000 and -500 becomes 0. A maximum of
            // 0 or less applies no cap.
            long desiredRotation = System.Math.Max(0, theRotation);
            if (m_Pritalio.PritalioSettings.MaxRotation_rpm > 0)
            {
                desiredRotation = System.Math.Min(m_Pritalio.PritalioSettings.MaxRotation_rpm, desiredRotation);
            }

            // The axis moves only when the clamped speed differs from the cached one. The target
            // is the negated speed, so 24000 rpm is sent as position -24000.
            if (m_CurrentMotorRotation != desiredRotation)
            {
                // Origin of clock and counter clockwise changed
                int returnValue1 = m_Pritalio.MotionIO.MoveAxisAbsolute(m_RotationChangeAxis, -1.0 * desiredRotation);
                // A negative return value is a motion error. Returning here skips the wait and
                // keeps m_CurrentMotorRotation at its old value.
                if (returnValue1 < 0)
                {
                    return GALDELIO.Machines.Pritalio.Common.MotionIOConstants.ConvertMotionIOReturnValue(returnValue1);
                }

                // This applies only when stopping, that is, for a clamped speed of 0.
                if (desiredRotation < 1)
                {
                    m_Pritalio.MotionIO.TimeToWait(3000.0f); // 3 Seconds additional delay to spindle turn off
                }
            }

            #endregion Set to desired Rotation

            #region Synchronize

            // This runs even when no move was issued, so every call waits for queued motion to
            // finish, with int.MaxValue as the limit.
            int returnValue2 = m_Pritalio.MotionIO.WaitExecutionFinished(int.MaxValue);
            if (returnValue2 < 0)
            {
                return GALDELIO.Machines.Pritalio.Common.MotionIOConstants.ConvertMotionIOReturnValue(returnValue2);
            }

            #endregion Synchronize

            #region Update Rotation state

            // The state records the clamped value actually sent.
            m_CurrentMotorRotation = desiredRotation;
            m_ExpectedMotorRotation = desiredRotation;
            // The event is raised only after a successful wait, so listeners see the already
            // updated state.
            m_Pritalio.EventsAndMessages.fireRotationChanged(this);
            #endregion Update Rotation state

            return GALDELIO.Core.Client.IContracts.Enumerations.Result.OK;
        }

        #endregion Services
    }

    #endregion Class SpindleMotor_SMCU2_HX
}
