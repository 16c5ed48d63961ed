/*
 * Switches a spindle motor through the motion controller by sending a script command and an
 * absolute Z-axis move whose target is the negated rotation. Positive requests are capped by a
 * configured maximum, optionally followed by a wait, and resume the timer, while other requests
 * stop the spindle and the timer. The machine is then synchronized, and the new rotation is
 * recorded and announced. Pneumatic switching does nothing.
 */
using System;
using System.Threading;


using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.StateControlling.Messages;
using State = GALDELIO.Core.Client.IContracts.Enumerations.State;



namespace GALDELIO.Pritalio.Machines.Auxiliaries.SpindleMotor
{
    public class SpindleMotor_S100 : SpindleMotor
    {
        public SpindleMotor_S100(PritalioController thePritalio)
            : base(thePritalio)
        {
        }

        protected override double DefaultSpindleWaitOnTime_ms
        { 
            get { return 10; }        
        }

        protected override Result executeRotationChange(Int64 theRotation, bool isSwitchPneumatic)
        {
            if (theRotation > 0)
            {
                checkSpindleOnWaitDefined();

                // A maximum of zero or less means no cap; with a maximum of 12000, a request of
                // 15000 becomes 12000.
                if (m_Pritalio.PritalioSettings.MaxRotation_rpm > 0 && theRotation > m_Pritalio.PritalioSettings.MaxRotation_rpm)
                {
                    theRotation = m_Pritalio.PritalioSettings.MaxRotation_rpm;
                }

                m_Pritalio.MotionIO.PutScriptCommand("BYTES 123 >R2 @R2 SPINDLE_ON ");
                // The Z target is the negated rpm, so 12000 rpm moves Z to -12000.
                m_Pritalio.MotionIO.MoveAxisAbsolute(GALDELIO.Core.Client.IContracts.Enumerations.ID.AxisID.AXIS_Z, -1.0 * theRotation);

                if (m_Pritalio.PritalioSettings.SpindleSwitchOnWait_ms > 0.001)
                {
                    m_Pritalio.MotionIO.TimeToWait(m_Pritalio.PritalioSettings.SpindleSwitchOnWait_ms);
                }
                ContinueTimer();
            }
            else
            {
                // Negative requests become 0, so the Z move and the recorded rotation both read
                // zero.
                theRotation = 0;
                m_Pritalio.MotionIO.PutScriptCommand("BYTES 124 SPINDLE_ON ");
                m_Pritalio.MotionIO.MoveAxisAbsolute(GALDELIO.Core.Client.IContracts.Enumerations.ID.AxisID.AXIS_Z, -1.0 * theRotation);
                StopTimer();
            }

            Result aSyncResult = m_Pritalio.SynchronizeMachine();
            // On a failed sync it returns early, so the rotation fields keep their old values and
            // no event fires.
            if (aSyncResult != Result.RESULT_OK)
            {
                return aSyncResult;
            }
            Thread.Sleep(2000);

            m_CurrentMotorRotation = theRotation;
            m_ExpectedMotorRotation = theRotation;

            m_Pritalio.EventsAndMessages.fireRotationChanged(this);

            return Result.RESULT_OK;
        }

        internal override Result SwitchPneumatic(State.SwitchState theState)
        {
            return Result.RESULT_OK;
        }

    }
}
