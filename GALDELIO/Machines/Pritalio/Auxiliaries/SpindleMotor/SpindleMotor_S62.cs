/*
 * Turns a requested spindle speed into motion-controller script commands. A positive speed is
 * capped, converted to a PWM value between 25 and 100 and started; zero or a negative speed
 * switches the output off. The script results are checked only after waiting for the controller to
 * finish. On success the method sleeps for a settling time, records the new speed, resumes or
 * stops the base class timer and raises the rotation-changed event. On failure none of that state
 * changes.
 */
using System;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.IContracts.Exceptions;
using GALDELIO.Core.Utility;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Machines.Pritalio.SettingsManagement;
using GALDELIO.Machines.Pritalio.StateControlling;

namespace GALDELIO.Machines.Pritalio.Auxiliaries.SpindleMotor
{
    /// <summary>
    /// Represents a spindle motor.
    /// </summary>
    public class SpindleMotor_S62 : SpindleMotor
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="thePritalio">The underlfying Pritalio controller.</param>
        /// <exception cref="ArgumentNullException">is thrown if <paramref name="thePritalio"/> is null.</exception>
        public SpindleMotor_S62(PritalioController thePritalio)
            : base(thePritalio)
        { }
        
        /// <summary>
        /// Carries out the actual rotation change.
        /// </summary>
        /// <param name="theRotation">Rotation</param>
        /// <returns>either result.ok or an error.</returns>
        protected override Result executeRotationChange(Int64 theRotation)
        {
            int result = 0;
            int startOrStopResult = 0;
            int pwmResult = 0;
            if (theRotation > 0)
            {
                // A MaxRotation_rpm of zero or less disables this cap.
                if (m_Pritalio.PritalioSettings.MaxRotation_rpm > 0 && theRotation > m_Pritalio.PritalioSettings.MaxRotation_rpm)
                {
                    theRotation = m_Pritalio.PritalioSettings.MaxRotation_rpm;
                }
                result = m_Pritalio.MotionIO.PutScriptCommand("set_parameter(smcu.dmc0.io.config_out_port[0], 1+8);");
                startOrStopResult = m_Pritalio.MotionIO.PutScriptCommand("execute(smcu.dmc0.io.start);");

                Int64 aMinRotation = 25;
                Int64 aDivisor = 798;
                Int64 aOffset = 13655;
                // Integer division truncates, so 30000 gives (30000+13655)/798 = 54. The stored
                // rotation keeps the requested value unless one of the clamps below applies.
                Int64 aControlValue = (theRotation + aOffset) / aDivisor;
                if (aControlValue > 100)
                {
                    aControlValue = 100;
                    // Requests of 66943 or more give a value above 100. The stored rotation is
                    // then 100*798-13655 = 66145.
                    theRotation = aControlValue * aDivisor - aOffset;
                }
                if (aControlValue < aMinRotation)
                {
                    aControlValue = aMinRotation;
                    // Requests below 6295 give a value under 25. The stored rotation then becomes
                    // 25*798-13655 = 6295.
                    theRotation = aControlValue * aDivisor - aOffset;
                }
                pwmResult = m_Pritalio.MotionIO.PutScriptCommand(String.Format("set_parameter(smcu.dmc0.io.pwm_control,{0});", aControlValue));
            }
            else
            {
                theRotation = 0;
                result = m_Pritalio.MotionIO.PutScriptCommand("set_parameter(smcu.dmc0.io.config_out_port[0], 8);");
                startOrStopResult = m_Pritalio.MotionIO.PutScriptCommand("set_parameter(smcu.dmc0.io.pwm_control,0);");
            }

            // The wait is evaluated first and blocks until the controller reports completion. In
            // the stop branch pwmResult stays 0, so only the two commands sent there can fail.
            if (m_Pritalio.MotionIO.WaitExecutionFinished(Int32.MaxValue) < 0 || result < 0 || startOrStopResult < 0 || pwmResult < 0)
            {
                return Result.FAILURE_SPINDLEMOTOR_ROTATION_CHANGE_FAILED;
            }

            // The sleep is 500 ms plus 1 ms per 24 units of change, so going from 0 to 24000
            // sleeps 1500 ms. m_CurrentMotorRotation must still hold the old value at this point.
            System.Threading.Thread.Sleep(500 + (Int32)((Double)(Math.Abs(m_CurrentMotorRotation - theRotation)) / 24));
            m_CurrentMotorRotation = theRotation;
            m_ExpectedMotorRotation = theRotation;
            if (theRotation > 0)
            {
                ContinueTimer();
            }
            else
            {
                StopTimer();
            }
            m_Pritalio.EventsAndMessages.fireRotationChanged(this);
            return Result.OK;
        }
    }
}
