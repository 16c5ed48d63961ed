namespace GALDELIO.Machines.Pritalio.Common {
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using GALDELIO.Core.Client.IContracts.Enumerations.Type;
    using GALDELIO.Machines.Pritalio.Calibration;

    /// <summary>Additional public tool type handling functions</summary>
    public static class ToolTypeExtensions {
        /// <summary>Flag indicating whether a tool type depicts a long tool</summary>
        /// <param name="theToolType">the tool type</param>
        /// <returns>flag indicating whether a tool type depicts a long tool</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsLongTool(PritalioToolType theToolType) {
            // Long tools are the through-cutting and drilling types; a type missing from this list
            // is treated as short.
            switch (theToolType) {
            case PritalioToolType.MILLINGTHROUGH:
            case PritalioToolType.DRILLING:
            case PritalioToolType.REFHOLEDRILLING:
            case PritalioToolType.DRILLING_UNDERLAY:
            case PritalioToolType.ENDMILL_LONG:
            case PritalioToolType.CONTOURROUTER:
                return true;
            default:
                return false;
            }
        }

        /// <summary>Flag indicating whether a tool type depicts a long tool</summary>
        /// <param name="theToolType">the tool type</param>
        /// <returns>flag indicating whether a tool type depicts a long tool</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsLongTool(ToolType theToolType) {
            // Library tool types without a pritalio equivalent map to UNKNOWN and so are never
            // long.
            return IsLongTool(ConvertToolType(theToolType));
        }

        /// <summary>Flag indicating whether a tool type depicts a short milling tool</summary>
        /// <param name="theToolType">the tool type</param>
        /// <returns>flag indicating whether a tool type depicts a short milling tool</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsShortMillingTool(PritalioToolType theToolType) {
            // Short milling means milling but not long, so MILLINGTHROUGH, ENDMILL_LONG and
            // CONTOURROUTER are excluded.
            return IsMillingTool(theToolType) && !IsLongTool(theToolType);
        }

        /// <summary>Flag indicating whether a tool type depicts a short milling tool</summary>
        /// <param name="theToolType">the tool type</param>
        /// <returns>flag indicating whether a tool type depicts a short milling tool</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsShortMillingTool(ToolType theToolType) {
            return IsShortMillingTool(ConvertToolType(theToolType));
        }

        /// <summary>Flag indicating whether a tool type depicts a pritalio tool</summary>
        /// <param name="toolType">the tool type</param>
        /// <returns>flag indicating whether a tool type depicts a pritalio tool</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsPritalioTool(ToolType toolType) {
            // A tool type counts as a pritalio tool only if ConvertToolType maps it to something
            // other than UNKNOWN.
            return ConvertToolType(toolType) != PritalioToolType.UNKNOWN;
        }

        /// <summary>Flag indicating whether a tool type depicts a milling tool</summary>
        /// <param name="theToolType">the tool type</param>
        /// <returns>flag indicating whether a tool type depicts a milling tool</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsMillingTool(ToolType theToolType) {
            return IsMillingTool(ConvertToolType(theToolType));
        }

        /// <summary>Flag indicating whether a tool type depicts a milling tool</summary>
        /// <param name="theType">the type of the tool (first detSailed part)</param>
        /// <returns>flag indicating whether a tool type depicts a milling tool</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsMillingTool(PritalioToolType theType) {
            // Keep this list apart from IsDrillingTool: TypesForMeasuringScenario checks milling
            // first, so a type in both lists would only be handled as milling.
            switch (theType) {
            case PritalioToolType.MILLING:
            case PritalioToolType.MILLINGTHROUGH:
            case PritalioToolType.UNI_CUTTER:
            case PritalioToolType.MICRO_CUTTER:
            case PritalioToolType.ENDMILL_STANDARD:
            case PritalioToolType.ENDMILL_RF:
            case PritalioToolType.ENDMILL_LONG:
            case PritalioToolType.CONTOURROUTER:
                return true;
            default:
                return false;
            }
        }

        /// <summary>Flag indicating whether a tool type depicts a drilling tool</summary>
        /// <param name="theToolType">the tool type</param>
        /// <returns>flag indicating whether a tool type depicts a drilling tool</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsDrillingTool(ToolType theToolType) {
            return IsDrillingTool(ConvertToolType(theToolType));
        }

        /// <summary>Flag indicating whether a tool type depicts a drilling tool</summary>
        /// <param name="theType">the type of the tool (first detSailed part)</param>
        /// <returns>flag indicating whether a tool type depicts a drilling tool</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsDrillingTool(PritalioToolType theType) {
            switch (theType) {
            case PritalioToolType.DRILLING:
            case PritalioToolType.REFHOLEDRILLING:
            case PritalioToolType.DRILLING_UNDERLAY:
                return true;
            default:
                return false;
            }
        }

        /// <summary>Helper method to convert a pritalio internal CutDataTable tool type to a library tool type</summary>
        /// <param name="toolType">internal tool type to convert</param>
        /// <returns>the library tool type</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static PritalioToolType ConvertToolType(ToolType toolType) {
            // Every library tool type not listed in the switch, and any future one, falls back to
            // UNKNOWN.
            PritalioToolType Result = PritalioToolType.UNKNOWN;
            switch (toolType) {
            case ToolType.Drilling:
                Result = PritalioToolType.DRILLING; break;
            case ToolType.Milling:
                Result = PritalioToolType.MILLING; break;
            case ToolType.MillingThrough:
                Result = PritalioToolType.MILLINGTHROUGH; break;
            case ToolType.RefHoleDrilling:
                Result = PritalioToolType.REFHOLEDRILLING; break;
            case ToolType.ContourRouter:
                Result = PritalioToolType.CONTOURROUTER; break;
            case ToolType.EndMill_Long:
                Result = PritalioToolType.ENDMILL_LONG; break;
            case ToolType.EndMill_RF:
                Result = PritalioToolType.ENDMILL_RF; break;
            case ToolType.EndMill_Standard:
                Result = PritalioToolType.ENDMILL_STANDARD; break;
            case ToolType.MicroCutter:
                Result = PritalioToolType.MICRO_CUTTER; break;
            case ToolType.DrillingUnderlay:
                Result = PritalioToolType.DRILLING_UNDERLAY; break;
            case ToolType.UniCutter:
                Result = PritalioToolType.UNI_CUTTER; break;
            default:
                Result = PritalioToolType.UNKNOWN; break;
            }
            return Result;
        }

        /// <summary>Helper method to convert a pritalio tool type to the corresponding tool type for adjuster teaching</summary>
        /// <param name="theToolShapeType">the tool shape type to convert</param>
        /// <returns>the converted tool type used for adjuster teaching</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static PritalioToolType ToolTypeForAdjusterTeaching(ToolShapeType theToolShapeType) {
            // Only three shapes can be used for adjuster teaching; every other shape yields
            // UNKNOWN.
            switch (theToolShapeType) {
            case ToolShapeType.MicroCutter:
                return PritalioToolType.MICRO_CUTTER;
            case ToolShapeType.UniCutter:
                return PritalioToolType.UNI_CUTTER;
            case ToolShapeType.EndMillStandard:
                return PritalioToolType.ENDMILL_STANDARD;
            default:
                return PritalioToolType.UNKNOWN;
            }
        }

        /// <summary>Helper method to determine the valid tool types for adjuster teaching</summary>
        /// <param name="theScenarioMode">teh scenario mode</param>
        /// <returns>the valid tool types for the given scenario</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static List<PritalioToolType> TypesForMeasuringScenario(ScenarioMode theScenarioMode) {
            var Result = new List<PritalioToolType>();
            // Runs over every enum value, UNKNOWN included; UNKNOWN is neither milling nor
            // drilling and is never added.
            foreach (PritalioToolType item in Enum.GetValues(typeof(PritalioToolType))) {
                if (IsMillingTool(item)) {
                    // Milling tools are allowed in every scenario except the circle test drilling
                    // scenario.
                    if (theScenarioMode != ScenarioMode.DRILL_HOLES_FOR_CIRCLE_TEST) {
                        Result.Add(item);
                    }
                } else if (IsDrillingTool(item)) {
                    // Drilling tools are allowed only in the two drilling scenarios, so other
                    // scenarios yield milling tools only.
                    if (theScenarioMode == ScenarioMode.DRILL_HOLES_FOR_POSITION_CHECK ||
                        theScenarioMode == ScenarioMode.DRILL_HOLES_FOR_CIRCLE_TEST) {
                        Result.Add(item);
                    }
                }
            }
            return Result;
        }
    }
}
