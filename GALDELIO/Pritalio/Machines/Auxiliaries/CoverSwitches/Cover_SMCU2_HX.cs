/*
 * Supplies fixed values to the Cover_IoPort base for one cover switch variant: the command
 * parameters that select the cover and the pressure signal, the fast-stop values used when each
 * signal turns on or off, and whether pressure counts as OK on port 0. The constructor also stores
 * whether pressure control is needed, in a field that the base type declares.
 */
namespace GALDELIO.Pritalio.Machines.Auxiliaries.CoverSwitches
{
    using System.Runtime.CompilerServices;

    using GALDELIO.Core.IContracts;
    using GALDELIO.Core.MotionIO;

    public class Cover_SMCU2_HX : Cover_IoPort
    {
        public Cover_SMCU2_HX(GALDELIO.Pritalio.Machines.Machine.PritalioController thePritalio, bool isPressureControlNecessary) : base(thePritalio)
        {
            // Kept as given; the cover overrides below do not depend on this flag.
            m_IsPressureControlNecessary = isPressureControlNecessary;
        }

        protected override uint CommandParameterForCover
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return 6; }
        }

        protected override uint CommandParameterForPressure
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return 5; }
        }

        /// <summary>
        /// Returning false means pressure is not treated as OK when the reading is 0.
        /// </summary>
        protected override bool PressureOkIfPort0
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return false; }
        }

        protected override uint FastStopValueForCoverOn
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return 115; }
        }

        protected override uint FastStopValueForCoverOff
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return 27; }
        }

        /// <summary>
        /// The pressure fast-stop values are the same as the cover pair (115 on, 27 off).
        /// </summary>
        protected override uint FastStopValueForPressureOn
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return 115; }
        }

        protected override uint FastStopValueForPressureOff
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return 27; }
        }
    }
}
