/*
 * Numbers the kinds of tool. Machine tools take 0x01–0x12, laser channel kinds sit in three blocks
 * from 0x32, and the generic laser kinds are 0x54 and 0x55. Further names run from 86 to 266; each
 * is either an alias of an earlier member or a kind of its own. Because aliases share values,
 * Drill, DRILL, TwistDrill and ToolTypeDrill all equal 3.
 */
#region Namespace Directives

using System;

#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.Type
{
    #region Enumerations: ToolType
    
    /// <summary>
    /// Values are written in hex. Undefined is 0 and is the default.
    /// </summary>
    public enum ToolType
    {
        /// <summary>
        /// Undefined (0) is separate from NONE (175), NoTool (176) and UNKNOWN/Unknown (260), so a
        /// check for "no tool" must name each value it accepts.
        /// </summary>
        Undefined = 0,

        #region Pritalio

        /// <summary>
        /// Machine tools take 0x01–0x12 (1–18).
        /// </summary>
        Pritalio_Milling = 0x01,

        Pritalio_MillingThrough = 0x02,

        Pritalio_Drilling = 0x03,

        Pritalio_RefHoleDrilling = 0x04,

        Pritalio_UnderlayDrilling = 0x05,

        /// <summary>
        /// Vacuum, Dispenser and Camera sit in the machine block between the drilling and laser
        /// kinds. Dispense, Dispensing, DispensingTool and ToolTypeDispenseNeedle further down
        /// resolve to Dispenser (7), while Dispenser_1_Component (112) and Dispenser_3_Component
        /// (113) are kinds of their own.
        /// </summary>
        Vacuum = 0x06,

        Dispenser = 0x07,

        Camera = 0x08,

        /// <summary>
        /// The laser kinds 0x09–0x0C are separate from the generic laser at 0x54. LASER, Laser and
        /// ToolTypeLaser alias 0x54, not any of these.
        /// </summary>
        Laser_UV = 0x09,

        Laser_IPG = 0x0A,

        Laser_ProtoLaser = 0x0B,
        
        Laser_Stencil = 0x0C,

        Pritalio_UniCutter = 0x0D,

        Pritalio_MicroCutter = 0x0E,

        /// <summary>
        /// Mill, EndMill, END_MILL, ENDMILL_STANDARD and ToolTypeMill all refer to this member and
        /// read 15. ENDMILL (136) is a different kind.
        /// </summary>
        Pritalio_EndMill_Standard = 0x0F,

        Pritalio_EndMill_RF = 0x10,

        Pritalio_EndMill_Long = 0x11,

        /// <summary>
        /// Last machine kind; 0x13–0x31 (19–49) are unused before the channel blocks.
        /// CONTOURROUTER, CONTOUR_ROUTER, ContourRouter, Router, Routing and ToolTypeRoute resolve
        /// to 18, while RoutingTool (218), Router5Axis (212) and RouterSpindle (214) are kinds of
        /// their own.
        /// </summary>
        Pritalio_ContourRouter = 0x12,

        #endregion

        #region Laser system channel types...

        /// <summary>
        /// Channel blocks start at 0x32 = 50, 0x46 = 70 and 0x50 = 80, with consecutive values
        /// inside each block.
        /// </summary>
        Laser_ProtoLaser_Insulate = 0x32,

        Laser_ProtoLaser_Hatching = 0x33,

        Laser_ProtoLaser_Heating = 0x34,

        Laser_ProtoLaser_ShortHeating = 0x35,

        Laser_ProtoLaser_PreCutting = 0x36,

        Laser_ProtoLaser_Dividing = 0x37,

        Laser_ProtoLaser_Cutting = 0x38,

        /// <summary>
        /// Stencil channel kinds run 0x46–0x4A (70–74); 57–69 between the blocks are free.
        /// </summary>
        Laser_StencilLaser_Cutting = 0x46,

        Laser_StencilLaser_StickIn = 0x47,

        Laser_StencilLaser_Engraving = 0x48,
        
        Laser_StencilLaser_Fiducial = 0x49,
        
        Laser_StencilLaser_Punching = 0x4A,

        /// <summary>
        /// This block runs 0x50–0x53 (80–83), ending one below the generic laser at 0x54; 75–79 are
        /// free.
        /// </summary>
        Laser_Preciweld_Weld = 0x50,

        Laser_Preciweld_Overlap = 0x51,

        Laser_Preciweld_Segment = 0x52,

        Laser_Preciweld_Fiducial = 0x53,

        #endregion
        
        /// <summary>
        /// generic channel types for tool paths with the tools..
        /// </summary>
        Pritalio_Laser = 0x54,
        /// <summary>
        /// Follows 0x54 = 84, the last value used.
        /// </summary>
        ProtoWeld_Laser = 0x55,
        // The names the other parts give a tool kind of the Pritalio (drill, end mills, contour router, cutters,
        // dispenser, laser) take its value above, so each part finds the library's tools of that kind; the library
        // stores the value. A name of a kind of its own has its own value.
        BACKFRONT_ENDMILL = 86,
        /// <summary>
        /// From here the added names count up by one in name order. 96 and 97 are unused;
        /// CONTOURROUTER and CONTOUR_ROUTER, which sit between CONE_DRILL (95) and CYLINDRICAL_MILL
        /// (98), take 18.
        /// </summary>
        BALLDRILL = 87,
        BALLMILL = 88,
        BALL_CUTTER = 89,
        BackDrill = 90,
        Blade = 91,
        CENTER_DRILL = 92,
        CHAMFER = 93,
        CIRCLE_TOOL = 94,
        CONE_DRILL = 95,
        CONTOURROUTER = Pritalio_ContourRouter,
        CONTOUR_ROUTER = Pritalio_ContourRouter,
        CYLINDRICAL_MILL = 98,
        ContourRouter = Pritalio_ContourRouter,
        Cooling = 100,
        CrossMilling = 101,
        CrossMillingBenchmark = 102,
        DIAMOND_ROUTER = 103,
        DOWNUPCUTTER = 104,
        DRAG_CUT_DRILL = 105,
        DRAW_TOOL = 106,
        /// <summary>
        /// DRILL, DRILLBIT, DRILL_TOOL, Drill, Drill3Axis, Drilling, DrillingDrilltool,
        /// SpiralDrill, TOOL_DRILLING, TWIST_DRILL, ToolTypeDrill, Twist and TwistDrill all equal
        /// 3. Drill5Axis (124), DrillEP112 (125) and NormalDrilling (177) are separate kinds.
        /// </summary>
        DRILL = Pritalio_Drilling,
        DRILLBIT = Pritalio_Drilling,
        /// <summary>
        /// DRILLBIT_REFHOLE, REFERENCE_HOLE, RefHole and RefHoleDrill all equal the reference-hole
        /// drilling kind, 4.
        /// </summary>
        DRILLBIT_REFHOLE = Pritalio_RefHoleDrilling,
        DRILL_TOOL = Pritalio_Drilling,
        Dispense = Dispenser,
        Dispenser_1_Component = 112,
        Dispenser_3_Component = 113,
        Dispensing = Dispenser,
        DispensingTool = Dispenser,
        Drag_Acrylic = 116,
        Drag_Carbon = 117,
        Drag_DiamondHard = 118,
        Drag_DiamondSoft = 119,
        Drag_Felt = 120,
        Drag_Unspecified = 121,
        Drill = Pritalio_Drilling,
        Drill3Axis = Pritalio_Drilling,
        Drill5Axis = 124,
        DrillEP112 = 125,
        DrillEP113 = 126,
        DrillEP117 = 127,
        Drilling = Pritalio_Drilling,
        DrillingDrillmarking = 129,
        DrillingDrilltool = Pritalio_Drilling,
        DrillingFinish = 131,
        DrillingIdentification = 132,
        DrillingSidedrill = 133,
        DrillingStart = 134,
        DrillingTwoholetool = 135,
        ENDMILL = 136,
        ENDMILL_LONG = Pritalio_EndMill_Long,
        ENDMILL_RF = Pritalio_EndMill_RF,
        ENDMILL_STANDARD = Pritalio_EndMill_Standard,
        END_MILL = Pritalio_EndMill_Standard,
        End = 141,
        EndMill = Pritalio_EndMill_Standard,
        EndMillFinishing = 143,
        EndMillRoughing = 144,
        Engraver = 145,
        Engraving = 146,
        /// <summary>
        /// EngravingCutter and UniversalCutter equal the machine UniCutter kind, 13.
        /// EngravingCutter5 (150), EngravingCutter10 (148) and EngravingCutter15 (149) are kinds of
        /// their own.
        /// </summary>
        EngravingCutter = Pritalio_UniCutter,
        EngravingCutter10 = 148,
        EngravingCutter15 = 149,
        EngravingCutter5 = 150,
        FINEENDMILL = 151,
        FSB_PCB = 152,
        GENERIC = 153,
        Grease = 154,
        H30_05 = 155,
        HollowDrill = 156,
        /// <summary>
        /// LASER is 0x54 = 84, the generic laser kind, and not one of the laser kinds at 0x09–0x0C.
        /// </summary>
        LASER = Pritalio_Laser,
        /// <summary>
        /// 157–160 hold no member; LPF_2_30_30 continues at 161.
        /// </summary>
        LPF_2_30_30 = 161,
        LSCTool = 162,
        Laser = Pritalio_Laser,
        LaserPocket = 164,
        LaserToolDummy = 165,
        MEASUREPEN = 166,
        MILL_AND_DRILL = 167,
        Marker = 168,
        /// <summary>
        /// MicroCutter equals the machine kind 0x0E = 14, while MicroCutter2 is 170.
        /// </summary>
        MicroCutter = Pritalio_MicroCutter,
        MicroCutter2 = 170,
        /// <summary>
        /// Mill is 15 (the standard end mill), Milling is 1 (the machine milling kind) and
        /// MillingTool is 174, so these three names are three kinds.
        /// </summary>
        Mill = Pritalio_EndMill_Standard,
        MillGrader = 172,
        Milling = Pritalio_Milling,
        MillingTool = 174,
        NONE = 175,
        NoTool = 176,
        NormalDrilling = 177,
        PCB = 178,
        PEN = 179,
        PRINTING_NOZZLE = 180,
        PROTECTOR_CUTTER = 181,
        PROTECTOR_ENDMILL = 182,
        PROTOLASER_U4 = 183,
        PipCutter = 184,
        PlatedDrilling = 185,
        PlungeMilling = 186,
        PocketMilling = 187,
        PritalioT50DR = 188,
        PritalioT50HF = 189,
        PritalioT50LB = 190,
        PritalioT50SF = 191,
        PritalioT50SR = 192,
        PritalioT50ST = 193,
        Probe = 194,
        ProcessDelayTool = 195,
        /// <summary>
        /// ProtoWeldLaser refers to ProtoWeld_Laser and is 0x55 = 85.
        /// </summary>
        ProtoWeldLaser = ProtoWeld_Laser,
        RAZORBLADE = 196,
        REC_CUTTER = 197,
        REFERENCE_HOLE = Pritalio_RefHoleDrilling,
        RMillCutter = 199,
        RMillDrill = 200,
        /// <summary>
        /// ROUTINGTOOL refers to RoutingTool, declared further down, and reads 218; C# resolves
        /// such forward references at compile time.
        /// </summary>
        ROUTINGTOOL = RoutingTool,
        ROUTMILL = 202,
        RefHole = Pritalio_RefHoleDrilling,
        RefHoleDrill = Pritalio_RefHoleDrilling,
        /// <summary>
        /// RoughingMill refers to EndMillRoughing and is 144, not a machine end mill kind.
        /// </summary>
        RoughingMill = EndMillRoughing,
        RouteTrace_U = 206,
        RouteTrace_U_PU = 207,
        RouteTrace_V = 208,
        RouteTrace_VU_PU = 209,
        RouteTrace_V_PU = 210,
        Router = Pritalio_ContourRouter,
        Router5Axis = 212,
        RouterCopper = 213,
        RouterSpindle = 214,
        Routing = Pritalio_ContourRouter,
        RoutingCutter = 216,
        RoutingDrill = 217,
        RoutingTool = 218,
        SLOTDRILL = 219,
        SLOTMILL = 220,
        SMARTLASER = 221,
        SMT_NOZZLE = 222,
        START_DRILL_TOOL = 223,
        SURFACE_TOOL = 224,
        SingleCutter = 225,
        SingleDrill = 226,
        SmartDrilling = 227,
        SpecialCutter = 228,
        SpecialDrill = 229,
        Spindle = 230,
        SpiralCutter = 231,
        SpiralDrill = Pritalio_Drilling,
        TAPE = 233,
        TOOLING_PIN = 234,
        TOOL_DRILLING = Pritalio_Drilling,
        TTDYK670 = 236,
        TT_EXCELLON_DRILL = 237,
        TT_PERMANENCY_TOOL = 238,
        TWIST_DRILL = Pritalio_Drilling,
        ToolTypeBridgeMill = 240,
        ToolTypeChamferMill = 241,
        ToolTypeCountersinkDrill = 242,
        ToolTypeCountersinkMill = 243,
        ToolTypeCut = 244,
        ToolTypeDispenseNeedle = Dispenser,
        ToolTypeDrill = Pritalio_Drilling,
        ToolTypeDrillBlind = 247,
        ToolTypeDxfCountersinkMill = 248,
        ToolTypeInvolute = 249,
        ToolTypeInvoluteBlind = 250,
        ToolTypeLaser = Pritalio_Laser,
        ToolTypeMill = Pritalio_EndMill_Standard,
        ToolTypeMultiScanMillGroove = 253,
        ToolTypeRoute = Pritalio_ContourRouter,
        ToolTypeSlot = 255,
        Trenching = 256,
        Twist = Pritalio_Drilling,
        TwistDrill = Pritalio_Drilling,
        UNDERLAYDRILLBIT = Pritalio_UnderlayDrilling,
        /// <summary>
        /// UNKNOWN is 260, and Unknown refers to it; neither equals Undefined (0).
        /// </summary>
        UNKNOWN = 260,
        UniversalCutter = Pritalio_UniCutter,
        Unknown = UNKNOWN,
        VAC13 = 263,
        VISCUT_TOOL = 264,
        WEDGE_TOOL = 265,
        /// <summary>
        /// auxiliary (266) is the highest value in the type.
        /// </summary>
        auxiliary = 266,
    }
    
    #endregion
}
