using System;
using System.Collections.Generic;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;

namespace GALDELIO.Core.ToolLibrary
{
    /// <summary>
    /// Helpers of the tool library: comparing parameter values and the tool types of the Pritalio.
    /// </summary>
    internal static class Utilities
    {
        private const double Tolerance = 1e-9;

        private static readonly ToolType[] myPritalioToolTypes =
        {
            ToolType.ToolTypeDrill, ToolType.ToolTypeDrillBlind, ToolType.ToolTypeInvolute, ToolType.ToolTypeInvoluteBlind,
            ToolType.ToolTypeMill, ToolType.ToolTypeChamferMill, ToolType.ToolTypeSlot, ToolType.ToolTypeBridgeMill,
            ToolType.ToolTypeMultiScanMillGroove, ToolType.ToolTypeCountersinkDrill, ToolType.ToolTypeCountersinkMill,
            ToolType.ToolTypeDxfCountersinkMill, ToolType.ToolTypeDispenseNeedle, ToolType.H30_05, ToolType.LPF_2_30_30,
            ToolType.GENERIC, ToolType.Pritalio_UniCutter, ToolType.Pritalio_ContourRouter
        };

        /// <summary>
        /// Two parameter values count as equal when they differ by less than the tolerance.
        /// </summary>
        public static bool IsEquals(double theFirst, double theSecond)
        {
            return Math.Abs(theFirst - theSecond) < Tolerance;
        }

        /// <summary>
        /// The tool types that the Pritalio tool library offers, in the order they are listed.
        /// </summary>
        public static IEnumerable<ToolType> PritalioToolTypes()
        {
            return myPritalioToolTypes;
        }
    }
}
