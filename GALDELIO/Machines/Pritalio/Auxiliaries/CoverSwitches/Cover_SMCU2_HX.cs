/*
 * Supplies one fixed configuration for the IO-port cover logic: cover command parameter 6,
 * pressure command parameter 5, and the same fast-stop values, 115 for on and 27 for off, for both
 * ports. The pressure port polarity is inverted, so a port value of 0 reads as pressure not OK.
 * The constructor chooses whether pressure is checked at all, which the base class uses both when
 * reading pressure and when sending fast-stop commands.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using GALDELIO.Machines.Pritalio.Common;
using System.Runtime.CompilerServices;
using GALDELIO.Machines.Pritalio.Machine;

namespace GALDELIO.Machines.Pritalio.Auxiliaries.CoverSwitches
{
    public class Cover_SMCU2_HX : Cover_IoPort
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Cover_SMCU2_HX(PritalioController thePritalio, Boolean isPressureControlNecessary) : base(thePritalio)
        {
            // False here makes the base class skip the pressure port read, report pressure OK, and
            // send only the cover command.
            m_IsPressureControlNecessary = isPressureControlNecessary;
            // The cover starts out marked as switched on.
            m_IsCurrentlySwitchedOn = true;
        }

        protected override UInt32 CommandParameterForCover{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Used as the config_in_port index in the cover's set_parameter command.
                return 6;
            }
         }

        protected override UInt32 CommandParameterForPressure
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Used as the config_in_port index in the pressure command, sent only when
                // pressure control is necessary.
                return 5;
            }
        }

        protected override UInt32 FastStopValueForCoverOn
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Cover and pressure receive the same value, so fast stop is written identically
                // to both ports.
                return 115;
            }
        }

        protected override UInt32 FastStopValueForCoverOff
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return 27;
            }
        }

        protected override UInt32 FastStopValueForPressureOn
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return 115;
            }
        }

        protected override UInt32 FastStopValueForPressureOff
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return 27;
            }
        }

        protected override Boolean PressureOkIfPort0
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // False means a port value of 0 reports pressure not OK and any nonzero value
                // reports OK.
                return false;
            }
        }
    }
}
