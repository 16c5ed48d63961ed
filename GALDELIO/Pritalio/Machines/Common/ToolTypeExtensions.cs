/*
 * Classifies tool types for the Pritalio machine. ConvertToolType first translates universal tool
 * types from the core contracts to PritalioToolType. The category checks (long, milling, short
 * milling, laser, drilling) then answer on the translated value. The PritalioToolType checks are
 * extension methods shared by the public wrappers and by the scenario and teaching helpers, so
 * editing one switch changes the answer for every caller. Short milling is derived rather than
 * listed, as milling minus long, and surface tools reuse that answer.
 */
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Pritalio.Machines.Calibration;
using System;
using System.Collections.Generic;

namespace GALDELIO.Pritalio.Machines.Common
{
    /// <summary>
    /// トゥールタイプを分析する静的クラスのに対する拡張
    /// </summary>
    public static class ToolTypeExtensions
    {
        #region public

        /// <summary>
        /// ユニバーサルツールタイプから生成された
        /// プロトマット固有のツールタイプの
        /// 長いエンドミルであるかどうか確認します。
        /// </summary>
        /// <param name="theToolType">検査するツールタイプ</param>
        /// <returns>ツールタイプが長いエンドミルなら<c>true</c></returns>
        public static bool IsLongTool(GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType theToolType)
        {
            // Each public check first maps the universal type to the Pritalio type, so a universal
            // type with no mapping becomes UNKNOWN and is never in any category.
            PritalioToolType thePritalioToolType = ConvertToolType(theToolType);

            // Overload resolution picks the PritalioToolType extension below because the argument
            // is now that enum, so this is not a recursive call.
            return IsLongTool(thePritalioToolType);
        }

        /// <summary>
        /// ユニバーサルツールタイプから生成されて
        /// プロトマット固有のツールタイプので隙間のあるフライス工具であるかどうか確認します。
        /// </summary>
        /// <param name="theToolType">検査するツールタイプ</param>
        /// <returns>ツールタイプは隙間のあるフライス工具なら<c>true</c></returns>
        public static bool IsShortMillingTool(this GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType theToolType)
        {
            PritalioToolType thePritalioToolType = ConvertToolType(theToolType);

            // For example, universal FINEENDMILL becomes ENDMILL_RF, which is milling and not
            // long, so this returns true.
            return IsShortMillingTool(thePritalioToolType);
        }

        /// <summary>
        /// ユニバーサルツールタイプから生成された
        /// プロトマット固有のツールタイプ
        /// プロトマットのツールであるかどうか確認します。
        /// </summary>
        /// <param name="toolType">検査するツールタイプ</param>
        /// <returns>ツールタイプはプロトマットのツールなら<c>true</c></returns>
        public static bool IsPritalioTool(GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType toolType)
        {
            PritalioToolType thePritalioToolType = ConvertToolType(toolType);

            // Any universal type that the switch maps to a Pritalio type counts, whatever its
            // category. The listed unsupported types and unmapped values give false.
            return thePritalioToolType != PritalioToolType.UNKNOWN;
        }

        /// <summary>
        /// ユニバーサルツールタイプから生成されて
        /// プロトマット固有のツールタイプ
        /// のフライス加工ツールであるかどうか確認します。
        /// </summary>
        /// <param name="theToolType">検査するツールタイプ</param>
        /// <returns>ツールタイプはフライス加工ツールなら<c>true</c></returns>
        public static bool IsMillingTool(GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType theToolType)
        {
            PritalioToolType thePritalioToolType = ConvertToolType(theToolType);

            // Universal LASER and PROTOLASER_U4 both map to LASER, which the milling check also
            // accepts, so they return true here.
            return IsMillingTool(thePritalioToolType);
        }

        /// <summary>
        /// ユニバーサルツールタイプから生成されて
        /// プロトマット固有のツールタイプ
        /// のレーザーツールであるかどうか確認します。
        /// </summary>
        /// <param name="theToolType">検査するツールタイプ</param>
        /// <returns>ツールタイプはレーザツールなら<c>true</c></returns>
        public static bool IsLaserTool(this GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType theToolType)
        {
            PritalioToolType thePritalioToolType = ConvertToolType(theToolType);

            // LASER_PW is accepted by the Pritalio check, but no universal type maps to it.
            // Through this wrapper only LASER and PROTOLASER_U4 give true.
            return IsLaserTool(thePritalioToolType);
        }

        /// <summary>
        /// ユニバーサルツールタイプから生成されて
        /// プロトマット固有のツールタイプ
        /// のサーフェースツールであるかどうか確認します。
        /// </summary>
        /// <param name="theToolType">検査するツールタイプ</param>
        /// <returns>ツールタイプはサーフェースツールなら<c>true</c></returns>
        public static bool IsSurfaceTool(GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType theToolType)
        {
            // Surface means short milling here. For example, PEN (mapped to MILLING) and LASER
            // both return true, while PROTECTOR_ENDMILL (mapped to ENDMILL_LONG) returns false.
            return IsShortMillingTool(theToolType);
        }

        /// <summary>
        /// ユニバーサルツールタイプから生成されて
        /// プロトマット固有のツールタイプ
        /// のドリルツールであるかどうか確認します。
        /// </summary>
        /// <param name="theToolType">検査するツールタイプ</param>
        /// <returns>ツールタイプはドリルツールなら<c>true</c></returns>
        public static bool IsDrillingTool(GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType theToolType)
        {
            PritalioToolType thePritalioToolType = ConvertToolType(theToolType);

            // True only for DRILLBIT, DRILLBIT_REFHOLE and UNDERLAYDRILLBIT, the three universal
            // types that map to drilling types.
            return IsDrillingTool(thePritalioToolType);
        }

        #endregion public

        #region internal

        /// <summary>
        /// プロトマットのツールタイプを
        /// ユニバーサルツールタイプから生成します。
        /// </summary>
        /// <param name="toolType">ユニバーサルツールタイプ</param>
        /// <returns>対応するプロトマットのツールタイプ
        /// (対応するツールタイプがない場合は<PritalioToolType.UNKNOWN></returns>
        internal static PritalioToolType ConvertToolType(GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType toolType)
        {
            PritalioToolType thePritalioToolType = PritalioToolType.UNKNOWN;

            // Several universal types can share one Pritalio type, but each universal type yields
            // exactly one result. Values not named in any case fall to default and become UNKNOWN.
            switch (toolType)
            {
                case ToolType.ENDMILL_STANDARD:
                    thePritalioToolType = PritalioToolType.ENDMILL_STANDARD;
                    break;

                case ToolType.FINEENDMILL:
                    thePritalioToolType = PritalioToolType.ENDMILL_RF;
                    break;

                case ToolType.DRILLBIT:
                    thePritalioToolType = PritalioToolType.DRILLING;
                    break;

                case ToolType.DRILLBIT_REFHOLE:
                    thePritalioToolType = PritalioToolType.REFHOLEDRILLING;
                    break;

                case ToolType.UNDERLAYDRILLBIT:
                    thePritalioToolType = PritalioToolType.DRILLING_UNDERLAY;
                    break;

                case ToolType.PEN:
                    thePritalioToolType = PritalioToolType.MILLING;
                    break;

                // Both cutter types collapse to MICRO_CUTTER, so callers cannot tell them apart
                // after conversion.
                case ToolType.BACKFRONT_ENDMILL:
                case ToolType.MicroCutter:
                    thePritalioToolType = PritalioToolType.MICRO_CUTTER;
                    break;

                case ToolType.PROTECTOR_ENDMILL:
                    thePritalioToolType = PritalioToolType.ENDMILL_LONG;
                    break;

                case ToolType.CONTOURROUTER:
                    thePritalioToolType = PritalioToolType.CONTOURROUTER;
                    break;

                case ToolType.PROTECTOR_CUTTER:
                case ToolType.UniversalCutter:
                    thePritalioToolType = PritalioToolType.UNI_CUTTER;
                    break;

                // Universal ENDMILL maps to MILLINGTHROUGH, which is a long tool. Universal
                // ENDMILL_STANDARD instead maps to the short ENDMILL_STANDARD.
                case ToolType.ENDMILL:
                    thePritalioToolType = PritalioToolType.MILLINGTHROUGH;
                    break;

                // Both laser types collapse into LASER; LASER_PW has no universal source in this
                // switch.
                case ToolType.PROTOLASER_U4:
                case ToolType.LASER:
                    thePritalioToolType = PritalioToolType.LASER;
                    break;

                // These universal types are named only to route them to default. They have no
                // Pritalio counterpart and become UNKNOWN, which makes IsPritalioTool false for
                // them.
                case ToolType.UNKNOWN:
                case ToolType.ROUTMILL:
                case ToolType.NONE:
                case ToolType.RAZORBLADE:
                case ToolType.TAPE:
                case ToolType.MEASUREPEN:
                case ToolType.DOWNUPCUTTER:
                case ToolType.SMARTLASER:
                    goto default;

                default:
                    thePritalioToolType = PritalioToolType.UNKNOWN;
                    break;
            }

            return thePritalioToolType;
        }

        /// <summary>
        /// プロトマットのツールタイプを
        /// ユニバーサルツールタイプから生成します。
        /// ただし、ティーチング対象に限定します。
        /// </summary>
        /// <param name="toolType">ユニバーサルツールタイプ</param>
        /// <returns>対応するプロトマットのツールタイプ
        /// (対応するツールタイプがない場合は<PritalioToolType.UNKNOWN></returns>
        internal static PritalioToolType ToolTypeForAdjusterTeaching(GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolShapeType theToolShapeType)
        {
            // Maps a tool shape, not a tool type, to the Pritalio type used for teaching. Only
            // three shapes have a target.
            switch (theToolShapeType)
            {
                case ToolShapeType.SHAPE_ENDMILL:
                    return PritalioToolType.ENDMILL_STANDARD;

                case ToolShapeType.SHAPE_DRILL:
                    // A drill-shaped tool is taught as MICRO_CUTTER, not as one of the drilling
                    // types.
                    return PritalioToolType.MICRO_CUTTER;

                case ToolShapeType.SHAPE_V_CUTTER:
                    return PritalioToolType.UNI_CUTTER;

                default:
                    break;
            }

            // Any other shape, including unrecognised values, reaches here and returns UNKNOWN.
            return PritalioToolType.UNKNOWN;
        }

        /// <summary>
        /// 携帯シナリオで使うツールの一覧を取得します。
        /// </summary>
        /// <param name="theScenarioMode">用途に関するシナリオ</param>
        /// <returns>ツールタイプのリスト</returns>
        internal static List<PritalioToolType> TypesForMeasuringScenario(ScenarioMode theScenarioMode)
        {
            var theTypes = new List<PritalioToolType>();

            // Enum.GetValues walks every PritalioToolType value in order of its underlying number,
            // so the list follows that order. It includes LASER because LASER passes the milling
            // check.
            foreach (PritalioToolType theType in Enum.GetValues(typeof(PritalioToolType)))
            {
                // Milling tools are added in every scenario mode. The milling and drilling sets do
                // not overlap, so the else branch only sees non-milling types.
                if (IsMillingTool(theType))
                {
                    theTypes.Add(theType);
                }
                else if (IsDrillingTool(theType))
                {
                    // Drilling types join the list only in the four hole-drilling modes. In any
                    // other mode the result holds the milling types alone. LASER_PW and UNKNOWN
                    // are never added.
                    if (theScenarioMode == ScenarioMode.DRILL_HOLES_FOR_POSITION_CHECK ||
                        theScenarioMode == ScenarioMode.DRILL_HOLES_FOR_CIRCLE_TEST ||
                        theScenarioMode == ScenarioMode.DRILL_HOLES_FOR_LASER_OFFSET_GRID ||
                        theScenarioMode == ScenarioMode.DRILL_HOLES_FOR_CAMERA_OFFSET_GRID
                        )
                    {
                        theTypes.Add(theType);
                    }
                }
            }

            return theTypes;
        }

        /// <summary>
        /// プロトマットのツールタイプから、ロングツールかどうか判断します。
        /// </summary>
        /// <param name="theToolType">検査するツールタイプ</param>
        /// <returns>ツールタイプが長いエンドミルなら<c>true</c></returns>
        internal static bool IsLongTool(this PritalioToolType theToolType)
        {
            // The long set mixes milling types (ENDMILL_LONG, CONTOURROUTER, MILLINGTHROUGH) with
            // all three drilling types, so being long does not imply being a milling tool.
            switch (theToolType)
            {
                case PritalioToolType.ENDMILL_LONG:
                case PritalioToolType.CONTOURROUTER:
                case PritalioToolType.MILLINGTHROUGH:
                case PritalioToolType.DRILLING:
                case PritalioToolType.REFHOLEDRILLING:
                case PritalioToolType.DRILLING_UNDERLAY:
                    return true;

                default:
                    break;
            }

            return false;
        }

        /// <summary>
        /// プロトマットのツールタイプから、隙間のあるフライス工具か判断します。
        /// </summary>
        /// <param name="theToolType">検査するツールタイプ</param>
        /// <returns>ツールタイプは隙間のあるフライス工具なら<c>true</c></returns>
        internal static bool IsShortMillingTool(this PritalioToolType theToolType)
        {
            // For example, MICRO_CUTTER is milling and not long, so true. CONTOURROUTER is milling
            // and long, so false. DRILLING is not milling, so false even though it is long.
            return ((IsMillingTool(theToolType)) && !(IsLongTool(theToolType)));
        }

        /// <summary>
        /// プロトマットのツールタイプから、レーザーツールかどうか判断します。
        /// </summary>
        /// <param name="theType">検査するツールタイプ</param>
        /// <returns>レーザーツールなら<c>true</c></returns>
        internal static bool IsLaserTool(this PritalioToolType theType)
        {
            // LASER and LASER_PW are the only laser types. Unlike LASER, LASER_PW is not a milling
            // tool.
            switch (theType)
            {
                case PritalioToolType.LASER:
                case PritalioToolType.LASER_PW:
                    return true;

                default:
                    break;
            }

            return false;
        }

        /// <summary>
        /// プロトマットのツールタイプから、フライス工具かどうか判断します。
        /// </summary>
        /// <param name="theType">検査するツールタイプ</param>
        /// <returns>フライス工具なら<c>true</c></returns>
        internal static bool IsMillingTool(this PritalioToolType theType)
        {
            // The eight listed types plus LASER below make up the milling set. Drilling types,
            // LASER_PW and UNKNOWN are not in it.
            switch (theType)
            {
                case PritalioToolType.UNI_CUTTER:
                case PritalioToolType.MICRO_CUTTER:
                case PritalioToolType.ENDMILL_STANDARD:
                case PritalioToolType.ENDMILL_RF:
                case PritalioToolType.ENDMILL_LONG:
                case PritalioToolType.CONTOURROUTER:
                case PritalioToolType.MILLING:
                case PritalioToolType.MILLINGTHROUGH:
                    return true;

                default:
                    break;
            }

            // LASER is checked outside the switch but gives the same result as listing it among
            // the cases. It counts as a milling tool, which puts it in the short milling and
            // surface categories and in every measuring-scenario list.
            if (theType == PritalioToolType.LASER)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// プロトマットのツールタイプから、ドリルツールかどうか判断します。
        /// </summary>
        /// <param name="theType">検査するツールタイプ</param>
        /// <returns>ドリルツールなら<c>true</c></returns>
        internal static bool IsDrillingTool(this PritalioToolType theType)
        {
            // These three values are also long tools, so none of them is ever a short milling
            // tool.
            switch (theType)
            {
                case PritalioToolType.DRILLING:
                case PritalioToolType.REFHOLEDRILLING:
                case PritalioToolType.DRILLING_UNDERLAY:
                    return true;

                default:
                    break;
            }

            return false;
        }

        #endregion internal

        #region Standard end mill check of the insulation operation
        /// <summary>
        /// Whether the tool type is a standard end mill.
        /// </summary>
        public static bool IsStandardMill(this GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType theToolType)
        {
            // Only universal ENDMILL_STANDARD maps to ENDMILL_STANDARD, so this is true for that
            // value alone. FINEENDMILL (ENDMILL_RF) and ENDMILL (MILLINGTHROUGH) give false.
            return ConvertToolType(theToolType) == PritalioToolType.ENDMILL_STANDARD;
        }
        #endregion
    }
}
