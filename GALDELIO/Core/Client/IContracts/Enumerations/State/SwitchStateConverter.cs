using System.Runtime.CompilerServices;

namespace GALDELIO.Core.Client.IContracts.Enumerations.State
{
    public static class SwitchStateConverter
    {
        /// <summary>
        /// Any state other than ON maps to false, so only ON reads as true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool SwitchStateToBool(this SwitchState theState)
        {
            if (theState == SwitchState.ON)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Inverse of SwitchStateToBool; false always maps to OFF.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SwitchState BoolToSwitchState(this bool theState)
        {
            if (theState == true)
            {
                return SwitchState.ON;
            }
            return SwitchState.OFF;
        }
    }
}
