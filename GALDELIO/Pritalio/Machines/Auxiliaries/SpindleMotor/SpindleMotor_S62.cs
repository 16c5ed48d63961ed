/*
 * Drives the S62 spindle motor with script commands. A positive rotation is capped, mapped to an
 * output level and sent with direction commands, while a rotation of zero or less stops the
 * spindle. After the machine is synchronized and every command result is checked, the call sleeps
 * in proportion to the speed change. It then stores the new rotation as both current and expected,
 * runs or stops the base timer and fires the rotation-changed event.
 */
using System;
using System.Runtime.CompilerServices;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Pritalio.Machines.Machine;
using System.Threading;
using GALDELIO.Pritalio.Machines.StateControlling;
using System.Windows.Forms;
using State = GALDELIO.Core.Client.IContracts.Enumerations.State;


namespace GALDELIO.Pritalio.Machines.Auxiliaries.SpindleMotor
{
    [SkipObfuscation]
    public class SpindleMotor_S62 : SpindleMotor
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SpindleMotor_S62(PritalioController thePritalio) :
            base(thePritalio)
        {
        }

        protected override double DefaultSpindleWaitOnTime_ms
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return 10; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override Result executeRotationChange(long theRotation, bool isSwitchPneumatic)
        {
            Result DirectionCWSet = Result.Success_0;
            Result ClockwiseSet = Result.Success_0;
            Result DACSet = Result.Success_0;

            if (theRotation > 0)
            {
                checkSpindleOnWaitDefined();

                long MaxiumumSpindleMotorSpeed = m_Pritalio.PritalioSettings.MaxRotation_rpm;

                // A configured maximum of zero or less means no cap is applied.
                if (MaxiumumSpindleMotorSpeed > 0 && theRotation > MaxiumumSpindleMotorSpeed)
                {
                    theRotation = MaxiumumSpindleMotorSpeed;
                }

                DirectionCWSet = m_Pritalio.MotionIO.PutScriptCommand("HardIO([SwitchDirectionCW], 82)");

                ClockwiseSet = m_Pritalio.MotionIO.PutScriptCommand("HardIO([SwitchClockwise], 82)");

                long m = 13655;

                long k = 798;

                long MinimumDAC = 25;

                // Integer division truncates the level: 40000 rpm gives (40000 + 13655) / 798 =
                // 67.
                long DAC = (theRotation + m) / k;

                // Requests of 66943 rpm or more give a level above 100, so the level is held at
                // 100 and the stored rotation becomes 100 * 798 - 13655 = 66145.
                if (DAC > 100)
                {
                    DAC = 100;
                    theRotation = DAC * k - m;
                }

                // Requests below 6295 rpm give a level under 25, so the level is raised to 25 and
                // the rotation becomes 25 * 798 - 13655 = 6295. Between the two bounds the
                // requested rotation is kept even though the level was truncated.
                if (DAC < MinimumDAC)
                {
                    DAC = MinimumDAC;
                    theRotation = DAC * k - m;
                }

                DACSet = m_Pritalio.MotionIO.PutScriptCommand(string.Format("ROT{0}", DAC));

                // A wait setting of 0.001 ms or less skips the controller wait.
                if (m_Pritalio.PritalioSettings.SpindleSwitchOnWait_ms > 0.001)
                {
                    m_Pritalio.MotionIO.TimeToWait(m_Pritalio.PritalioSettings.SpindleSwitchOnWait_ms);
                }
            }
            else
            {
                // Negative requests are treated the same as zero and stop the spindle.
                theRotation = 0;

                DirectionCWSet = m_Pritalio.MotionIO.PutScriptCommand("ROT0");

                ClockwiseSet = m_Pritalio.MotionIO.PutScriptCommand("<script command>");
            }

            // Synchronization runs before the command results are checked. Any failure returns
            // Controller_Error_1910 before the stored rotation, the timer or the event change.
            if (m_Pritalio.SynchronizeMachine() != Result.Success_0)
                return Result.Controller_Error_1910;

            if (DirectionCWSet != Result.Success_0)
                return Result.Controller_Error_1910;

            if (ClockwiseSet != Result.Success_0)
                return Result.Controller_Error_1910;

            if (DACSet != Result.Success_0)
                return Result.Controller_Error_1910;

            // at this rounds per minute speed must be a time to wait
            System.Threading.Thread.Sleep(500 + (int)(Math.Abs(m_CurrentMotorRotation - theRotation) / 24d));

            // The pause before this line grows with the speed change: going from 0 to 24000 rpm
            // sleeps 500 + 24000 / 24 = 1500 ms.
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

            return Result.Success_0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override Result SwitchPneumatic(State.SwitchState theState)
        {
            return Result.Success_0;
        }

    }
}
