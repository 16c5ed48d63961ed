using System.ComponentModel;

namespace GALDELIO.Core.ToolLibrary
{
    /// <summary>
    /// Represents the standard pritalio tools.
    /// </summary>
    public enum StandardTools
    {
        /// <summary>
        /// Micro cutter - 0,1 mm
        /// </summary>
        [Description("MSG_STD_TOOL_MICROCUTTER_0_1_MM")]
        MicroCutter_36mm_01mm,
        /// <summary>
        /// Universal cutter - 0,2 mm
        /// </summary>
        [Description("MSG_STD_TOOL_UNIVERSALCUTTER_0_2_MM")]
        UniversalCutter_36mm_02mm,
        /// <summary>
        /// End mill - 0,15 mm
        /// </summary>
        [Description("MSG_STD_TOOL_ENDMILL_RF_0_15_MM")]
        EndMill_RF_36mm_015mm,
        /// <summary>
        /// End mill - 0,25 mm
        /// </summary>
        [Description("MSG_STD_TOOL_ENDMILL_RF_0_25_MM")]
        EndMill_RF_36mm_025mm,
        /// <summary>
        /// End mill - 0,4 mm
        /// </summary>
        [Description("MSG_STD_TOOL_ENDMILL_RF_0_4_MM")]
        EndMill_RF_36mm_04mm,
        /// <summary>
        /// End mill - 0,8 mm
        /// </summary>
        [Description("MSG_STD_TOOL_ENDMILL_0_8_MM")]
        EndMill_36mm_08mm,
        /// <summary>
        /// End mill - 1 mm
        /// </summary>
        [Description("MSG_STD_TOOL_ENDMILL_1_0_MM")]
        EndMill_36mm_1mm,
        /// <summary>
        /// End mill - 2 mm
        /// </summary>
        [Description("MSG_STD_TOOL_ENDMILL_2_0_MM")]
        EndMill_36mm_2mm,
        /// <summary>
        /// End mill - 3 mm
        /// </summary>
        [Description("MSG_STD_TOOL_ENDMILL_3_0_MM")]
        EndMill_36mm_3mm,

        /// <summary>
        /// Long end mill - 1 mm
        /// </summary>
        [Description("MSG_STD_TOOL_ENDMILL_LONG_1_0_MM")]
        EndMill_38mm_1mm,
        /// <summary>
        /// Long end mill - 2 mm
        /// </summary>
        [Description("MSG_STD_TOOL_ENDMILL_LONG_2_0_MM")]
        EndMill_38mm_2mm,

        /// <summary>
        /// Contour router - 1 mm
        /// </summary>
        [Description("MSG_STD_TOOL_CONTOURROUTER_ALL")]
        ContourRouter_38mm_1mm,
        /// <summary>
        /// Contour router - 2 mm
        /// </summary>
        [Description("MSG_STD_TOOL_CONTOURROUTER_ALL")]
        ContourRouter_38mm_2mm,

        /// <summary>
        /// Spiral drill - 0,2 mm
        /// </summary>
        [Description("MSG_STD_TOOL_SPIRALDRILL_0_2_MM")]
        SpiralDrill_38mm_02mm,
        /// <summary>
        /// Spiral drill - 0,3 mm
        /// </summary>
        [Description("MSG_STD_TOOL_SPIRALDRILL_ALL")]
        SpiralDrill_38mm_03mm,
        /// <summary>
        /// Spiral drill - 0,4 mm
        /// </summary>
        [Description("MSG_STD_TOOL_SPIRALDRILL_ALL")]
        SpiralDrill_38mm_04mm,
        /// <summary>
        /// Spiral drill - 0,5 mm
        /// </summary>
        [Description("MSG_STD_TOOL_SPIRALDRILL_ALL")]
        SpiralDrill_38mm_05mm,
        /// <summary>
        /// Spiral drill - 0,6 mm
        /// </summary>
        [Description("MSG_STD_TOOL_SPIRALDRILL_ALL")]
        SpiralDrill_38mm_06mm,
        /// <summary>
        /// Spiral drill - 0,7 mm
        /// </summary>
        [Description("MSG_STD_TOOL_SPIRALDRILL_ALL")]
        SpiralDrill_38mm_07mm,
        /// <summary>
        /// Spiral drill - 0,8 mm
        /// </summary>
        [Description("MSG_STD_TOOL_SPIRALDRILL_ALL")]
        SpiralDrill_38mm_08mm,
        /// <summary>
        /// Spiral drill - 0,85 mm
        /// </summary>
        [Description("MSG_STD_TOOL_SPIRALDRILL_ALL")]
        SpiralDrill_38mm_085mm,
        /// <summary>
        /// Spiral drill - 0,9 mm
        /// </summary>
        [Description("MSG_STD_TOOL_SPIRALDRILL_ALL")]
        SpiralDrill_38mm_09mm,
        /// <summary>
        /// Spiral drill - 1,0 mm
        /// </summary>
        [Description("MSG_STD_TOOL_SPIRALDRILL_ALL")]
        SpiralDrill_38mm_1mm,
        /// <summary>
        /// Spiral drill - 1,1 mm
        /// </summary>
        [Description("MSG_STD_TOOL_SPIRALDRILL_ALL")]
        SpiralDrill_38mm_11mm,
        /// <summary>
        /// Spiral drill - 1,2 mm
        /// </summary>
        [Description("MSG_STD_TOOL_SPIRALDRILL_ALL")]
        SpiralDrill_38mm_12mm,
        /// <summary>
        /// Spiral drill - 1,3 mm
        /// </summary>
        [Description("MSG_STD_TOOL_SPIRALDRILL_ALL")]
        SpiralDrill_38mm_13mm,
        /// <summary>
        /// Spiral drill - 1,4 mm
        /// </summary>
        [Description("MSG_STD_TOOL_SPIRALDRILL_ALL")]
        SpiralDrill_38mm_14mm,
        /// <summary>
        /// Spiral drill - 1,5 mm
        /// </summary>
        [Description("MSG_STD_TOOL_SPIRALDRILL_ALL")]
        SpiralDrill_38mm_15mm,
        /// <summary>
        /// Spiral drill - 1,6 mm
        /// </summary>
        [Description("MSG_STD_TOOL_SPIRALDRILL_ALL")]
        SpiralDrill_38mm_16mm,
        /// <summary>
        /// Spiral drill - 1,7 mm
        /// </summary>
        [Description("MSG_STD_TOOL_SPIRALDRILL_ALL")]
        SpiralDrill_38mm_17mm,
        /// <summary>
        /// Spiral drill - 1,8 mm
        /// </summary>
        [Description("MSG_STD_TOOL_SPIRALDRILL_ALL")]
        SpiralDrill_38mm_18mm,
        /// <summary>
        /// Spiral drill - 1,9 mm
        /// </summary>
        [Description("MSG_STD_TOOL_SPIRALDRILL_ALL")]
        SpiralDrill_38mm_19mm,
        /// <summary>
        /// Spiral drill - 2,0 mm
        /// </summary>
        [Description("MSG_STD_TOOL_SPIRALDRILL_ALL")]
        SpiralDrill_38mm_20mm,
        /// <summary>
        /// Spiral drill - 2,1 mm
        /// </summary>
        [Description("MSG_STD_TOOL_SPIRALDRILL_ALL")]
        SpiralDrill_38mm_21mm,
        /// <summary>
        /// Spiral drill - 2,2 mm
        /// </summary>
        [Description("MSG_STD_TOOL_SPIRALDRILL_ALL")]
        SpiralDrill_38mm_22mm,
        /// <summary>
        /// Spiral drill - 2,3 mm
        /// </summary>
        [Description("MSG_STD_TOOL_SPIRALDRILL_ALL")]
        SpiralDrill_38mm_23mm,
        /// <summary>
        /// Spiral drill - 2,4 mm
        /// </summary>
        [Description("MSG_STD_TOOL_SPIRALDRILL_ALL")]
        SpiralDrill_38mm_24mm,
        /// <summary>
        /// Spiral drill - 2,95 mm
        /// </summary>
        [Description("MSG_STD_TOOL_SPIRALDRILL_2_95_MM")]
        SpiralDrill_38mm_295mm,
        /// <summary>
        /// Spiral drill - 3 mm
        /// </summary>
        [Description("MSG_STD_TOOL_SPIRALDRILL_3_0_MM")]
        SpiralDrill_38mm_3mm,

        /// <summary>
        /// Laser
        /// </summary>
        [Description("MSG_STD_TOOL_LASER")]
        Laser_01mm,
        /// <summary>
        /// Laser cleaning
        /// </summary>
        [Description("MSG_STD_TOOL_LASER")]
        LaserC_01mm,
        /// <summary>
        /// Laser chain etching
        /// </summary>
        [Description("MSG_STD_TOOL_LASER")]
        LaserCT_01mm,
        /// <summary>
        /// Laser raster isolation
        /// </summary>
        [Description("MSG_STD_TOOL_LASER")]
        LaserPD_01mm,

        /// <summary>
        /// Laser tool for the PW104 module. This member has no summary, and it shares the generic
        /// laser description key with the other laser entries, so its display text alone cannot
        /// tell it apart from Laser_01mm. Code that has to distinguish the two must compare the
        /// enum value itself, not the description. Members are declared without explicit numbers,
        /// so each one gets its position in the list as its value. Inserting a member here shifts
        /// every value after it, including UNKNOWN, and any stored or persisted integer would then
        /// map to a different tool. New members are therefore best appended just before UNKNOWN,
        /// and only if no one relies on the numeric values.
        /// </summary>
        [Description("MSG_STD_TOOL_LASER")]
        Laser_PW104_08mm,
        [Description("MSG_STD_TOOL_LASER")]
        LaserC_PW104_08mm,
        
        /// <summary>
        /// No technology type
        /// </summary>
        [Description("MSG_STD_TOOL_UNKNOWN")]
        UNKNOWN,
        // Drill pairs the Pritalio drilling operation (034) names; no class of this library is one of them.
        SpiralDrillLarge,
        SpiralDrillSmall,
        UniversalDrillLarge,
        UniversalDrillSmall
    }

    /// <summary>
    /// Represents the standard pritalio pl tools
    /// </summary>
    public enum StandardPLTools
    {
        /// <summary>
        /// Fiducial tool class
        /// </summary>
        [ToolClassID("DefaultFiducialTool")]
        GALDELIO_Fiducial,

        /// <summary>
        /// Text tool class
        /// </summary>
        [ToolClassID("DefaultTextTool")]
        GALDELIO_Text,
        
        /// <summary>
        /// Pre cut tool class
        /// </summary>
        [ToolClassID("DefaultPreCutTool")]
        GALDELIO_PreCut,
        
        /// <summary>
        /// Routing tool class
        /// </summary>
        [ToolClassID("DefaultInsulateTool")]
        GALDELIO_Contour,

        /// <summary>
        /// Advanced Routing tool class
        /// </summary>
        [ToolClassID("DefaultInsulateTool2")]
        GALDELIO_ContourII,

        /// <summary>
        /// Hatch tool class
        /// </summary>
        [ToolClassID("DefaultHatchTool")]
        GALDELIO_Hatch,
        
        /// <summary>
        /// Divide strip tool class
        /// </summary>
        [ToolClassID("DefaultDivideTool")]
        GALDELIO_DivideStrip,

        /// <summary>
        /// Heat tool class
        /// </summary>
        [ToolClassID("DefaultHeatTool")]
        GALDELIO_Heat,

        /// <summary>
        /// Short heat tool class
        /// </summary>
        [ToolClassID("DefaultShortHeatTool")]
        GALDELIO_ShortHeat,

        /// <summary>
        /// Cut inside tool class
        /// </summary>
        [ToolClassID("DefaultContourInTool")]
        GALDELIO_Cut_Inside,

        /// <summary>
        /// Cut outside tool class
        /// </summary>
        [ToolClassID("DefaultContourTool")]
        GALDELIO_Cut_Outside,

        /// <summary>
        /// Drill plated tool class
        /// </summary>
        [ToolClassID("DefaultDrillPlatedTool")]
        GALDELIO_DrillPlated,

        /// <summary>
        /// Drill unplated tool class
        /// </summary>
        [ToolClassID("DefaultDrillUnplatedTool")]
        GALDELIO_DrillUnplated

    }
    
    /// <summary>
    /// Operating tools for the PW module
    /// </summary>
    public enum StandardPWTools
    {
        /// <summary>
        /// Welding tool
        /// </summary>
        [ToolClassID("DefaultWeldingTool")]
        GALDELIO_Welding,

        /// <summary>
        /// Overlap weld tool class
        /// </summary>
        [ToolClassID("DefaultOverlapWeld")]
        GALDELIO_OverlapWeld,

        /// <summary>
        /// Segment weld tool class
        /// </summary>
        [ToolClassID("DefaultSegmentWeld")]
        GALDELIO_SegmentWeld,

        /// <summary>
        /// Fiducial weld tool class
        /// </summary>
        [ToolClassID("DefaultFiducialWeld")]
        GALDELIO_FiducialWeld
    }
}
