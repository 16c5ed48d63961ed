/*
 * Reads cover and pressure states from two fixed controller IO ports and sets fast-stop behaviour
 * by sending script commands that write port configuration values. Subclasses supply the command
 * parameter indices, the values written for fast stop on and off, and the pressure port's
 * polarity. Every operation except SwitchCoverControl first checks that the controller is
 * connected. The flags m_IsPressureControlNecessary and m_IsFastStopActive, shared with the base
 * class, decide whether the pressure port is used and record the last fast-stop state set.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Machines.Pritalio.Common;
using System.Runtime.CompilerServices;
using GALDELIO.Machines.Pritalio.Machine;

namespace GALDELIO.Machines.Pritalio.Auxiliaries.CoverSwitches
{
    [ComVisible(false)]
    public abstract class Cover_IoPort : Cover
    {
        protected abstract UInt32 CommandParameterForCover { get; }
        protected abstract UInt32 CommandParameterForPressure { get; }
        protected abstract UInt32 FastStopValueForCoverOn { get; }
        protected abstract UInt32 FastStopValueForCoverOff { get; }
        protected abstract UInt32 FastStopValueForPressureOn { get; }
        protected abstract UInt32 FastStopValueForPressureOff { get; }
        protected abstract Boolean PressureOkIfPort0 { get; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected Cover_IoPort(PritalioController thePritalio) : base(thePritalio)
        { }

        protected UInt32 IoPortForCover
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // This property is not virtual, so every subclass reads the cover from port 15 and
                // the pressure from port 16.
                return 15;
            }
        }

        protected UInt32 IoPortForPressure
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return 16;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override Result executeGetCoverState(ref bool isCoverOpen)
        {
            if (!m_Pritalio.IsConnected)
            {
                return Result.COULD_NOT_CONNECT;
            }

            Int32 result = 0;
            Result res = m_Pritalio.GetIOPort(IoPortForCover, out result);
            // On a failed read the controller's Result is passed back unchanged and isCoverOpen
            // keeps the value the caller passed in.
            if (Result.SUCCESS == res)
            {        
                // A port value of 0 means open; any other value, such as 1, means closed.
                if (result == 0)
                    isCoverOpen = true;
                else
                    isCoverOpen = false;
                return Result.SUCCESS;
            }
            else
                return res;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override Result executeGetPressureState(ref bool isPressureOK)
        {
            if (!m_Pritalio.IsConnected)
            {
                return Result.COULD_NOT_CONNECT;
            }

            // When pressure control is not needed the port is not read at all and pressure is
            // always reported OK.
            if (m_IsPressureControlNecessary)
            {
                Int32 result = 0;
                Result res = m_Pritalio.GetIOPort(IoPortForPressure, out result);
                if (Result.SUCCESS == res)
                {
                    // With PressureOkIfPort0 false, as in Cover_SMCU2_HX, a port value of 0
                    // reports pressure not OK and any nonzero value reports it OK.
                    if (result == 0)
                        isPressureOK = PressureOkIfPort0;
                    else
                        isPressureOK = !PressureOkIfPort0;
                    return Result.SUCCESS;
                }
                else
                    return res;
            }
            else
            {
                isPressureOK = true;
                return Result.SUCCESS;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Result SwitchCoverControl(bool isControlled)
        {
            // Control can only be switched on; a request to switch it off returns
            // IO_NOT_OPERATABLE, and no state changes in either case.
            if (isControlled)
                return Result.SUCCESS;
            else
                return Result.IO_NOT_OPERATABLE;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override Result executeSwitchFastStop(bool theFastStopActive)
        {
            if (!m_Pritalio.IsConnected)
            {
                return Result.COULD_NOT_CONNECT;
            }

            UInt32 valueForCover, valueForPressure;
            if (theFastStopActive)
            {
                valueForCover = FastStopValueForCoverOn;
                valueForPressure = FastStopValueForPressureOn;
            }
            else
            {
                valueForCover = FastStopValueForCoverOff;
                valueForPressure = FastStopValueForPressureOff;
            }

            // For Cover_SMCU2_HX with fast stop on, this yields
            // "set_parameter(smcu.com.io.config_in_port[6],[115]);".
            string sCmd1 = string.Format("set_parameter(smcu.com.io.config_in_port[{0}],[{1}]);", CommandParameterForCover,
                                                                                                                    valueForCover);
            string sCmd2 = string.Format("set_parameter(smcu.com.io.config_in_port[{0}],[{1}]);", CommandParameterForPressure,
                                                                                                                    valueForPressure);
            // A negative return counts as failure; if the cover command fails, the pressure
            // command is never sent.
            if (0 > m_Pritalio.MotionIO.PutScriptCommand(sCmd1))
                return Result.SCRIPT_LOAD_ERROR;
            // The pressure command goes out only when pressure control is needed, so otherwise
            // only the cover port is reconfigured.
            if (m_IsPressureControlNecessary && 0 > m_Pritalio.MotionIO.PutScriptCommand(sCmd2))
                return Result.SCRIPT_LOAD_ERROR;

            // The Int32.MaxValue timeout makes this block until the queued commands finish or
            // report an error.
            if (0 > m_Pritalio.MotionIO.WaitExecutionFinished(Int32.MaxValue))
                return Result.SCRIPT_LOAD_ERROR;

            // The state is recorded only after every step succeeds, so any failed call leaves the
            // previous fast-stop state in place.
            m_IsFastStopActive = theFastStopActive;
            return Result.SUCCESS;
        }
    }
}
