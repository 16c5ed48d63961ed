/*
 * Sets the spindle speed by switching an output port and moving axis 3, then records the requested
 * speed as the current one, because the machine reports no real speed. Each call blocks until the
 * motion finishes and then for a further 2 s.
 */
using System;
using System.Threading;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Interfaces.MathTools;
using GALDELIO.Core.Utility;
using GALDELIO.Machines.Pritalio.Machine;

namespace GALDELIO.Machines.Pritalio.Auxiliaries.SpindleMotor
{
    public class SpindleMotor_S100 : SpindleMotor
    {
        #region [..] Construction / Destruction [..]

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SpindleMotor_S100(PritalioController thePritalio) : base(thePritalio) { }

        #endregion

        #region [..] Motor control MotionIO [..]

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override Result executeRotationChange(long theRotation)
        {
        
            // Positive speeds are capped at MaxRotation_rpm when that setting is above zero; for
            // example, 30000 with a maximum of 24000 becomes 24000. Zero or negative speeds switch
            // the motor off and are recorded as 0.
            if (theRotation > 0)
            {
                if (m_Pritalio.PritalioSettings.MaxRotation_rpm > 0 && theRotation > m_Pritalio.PritalioSettings.MaxRotation_rpm)
                {
                    theRotation = m_Pritalio.PritalioSettings.MaxRotation_rpm;
                }

                // turn spindle motor on
                m_Pritalio.MotionIO.PutScriptCommand("set_parameter(smcu.com.io.out_port_set, 1);");
                // The speed is sent as a negated absolute target on axis 3, so 24000 rpm becomes
                // -24000.
                m_Pritalio.MotionIO.MoveAxisAbsolute(3, -1 * theRotation);
                ContinueTimer();
            }
            else
            {
                theRotation = 0;
                m_Pritalio.MotionIO.PutScriptCommand("set_parameter(smcu.com.io.out_port_reset, 1);");
                m_Pritalio.MotionIO.MoveAxisAbsolute(3, -1 * theRotation);
                StopTimer();
            }
            // Waits without a practical time limit and then pauses 2 s before recording the speed
            // and firing the event.
            m_Pritalio.MotionIO.WaitExecutionFinished(Int32.MaxValue);
            Thread.Sleep(2000);
            // set internal counter for motor rotation
            // the machine does not give any info about real current spindle rotations
            // -> therfore we use this internal counter for this value
            m_CurrentMotorRotation = theRotation;
            // Current and expected speed are made equal before the event fires, so subscribers
            // read the new value.
            m_ExpectedMotorRotation = theRotation;
            m_Pritalio.EventsAndMessages.fireRotationChanged(this);

            return Result.OK;
        }
        #endregion

    }
}
