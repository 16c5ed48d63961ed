/*
 * Holds fixed lookup tables that translate wizard section identifiers into machine types, standard
 * tools, dispenser tips and materials, and back again. The tables are static and are built once,
 * when the class is first used. Machine types have an explicit reverse table, while tools and
 * materials are reversed by scanning the forward table. Reverse lookups return SectionID.UNDEFINED
 * when nothing matches, instead of throwing.
 */
using GALDELIO.Pritalio.Machines;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.ToolLibrary.Enumerations;
using System.Collections.Generic;

namespace GALDELIO.Pritalio.UI.Wizard
{
    public class SectionToEnum
    {
        /// <summary>
        /// Forward machine table in which each entry pairs members of the same name; UNDEFINED and
        /// VIRTUAL are included, so those sections resolve too. Reading an absent key with the
        /// indexer throws KeyNotFoundException, so use TryGetValue for sections that are not
        /// machines. A duplicated key in any of these initializers makes Add throw while the static
        /// fields are initialized, which leaves the whole class unusable.
        /// </summary>
        public static Dictionary<SectionID, PritalioTypes> SectionIdToMachineType = new Dictionary<SectionID, PritalioTypes>
        {
            {SectionID.UNDEFINED, PritalioTypes.UNDEFINED},
            {SectionID.S43, PritalioTypes.S43},
            {SectionID.S62, PritalioTypes.S62},
            {SectionID.S63, PritalioTypes.S63},
            {SectionID.S100, PritalioTypes.S100},
            {SectionID.S103, PritalioTypes.S103},
            {SectionID.E33, PritalioTypes.E33},
            {SectionID.H103, PritalioTypes.H103 },
            {SectionID.H100, PritalioTypes.H100},
            {SectionID.PW104, PritalioTypes.PW104},
            {SectionID.E34, PritalioTypes.E34},
            {SectionID.E44, PritalioTypes.E44},
            {SectionID.X60, PritalioTypes.X60},
            {SectionID.VIRTUAL, PritalioTypes.VIRTUAL }
        };

        /// <summary>
        /// This table must be kept as the exact inverse of SectionIdToMachineType by hand: a
        /// machine added to only one of the two tables converts in only one direction.
        /// </summary>
        public static Dictionary<PritalioTypes, SectionID> MachineTypeToSectionId = new Dictionary<PritalioTypes, SectionID>
        {
            {PritalioTypes.UNDEFINED, SectionID.UNDEFINED},
            {PritalioTypes.S43, SectionID.S43},
            {PritalioTypes.S62, SectionID.S62},
            {PritalioTypes.S63, SectionID.S63},
            {PritalioTypes.S100, SectionID.S100},
            {PritalioTypes.S103, SectionID.S103},
            {PritalioTypes.E33, SectionID.E33},
            {PritalioTypes.H103, SectionID.H103},
            {PritalioTypes.H100, SectionID.H100},
            {PritalioTypes.PW104, SectionID.PW104},
            {PritalioTypes.E34, SectionID.E34},
            {PritalioTypes.E44, SectionID.E44},
            {PritalioTypes.X60, SectionID.X60},
            {PritalioTypes.VIRTUAL, SectionID.VIRTUAL}
        };

        /// <summary>
        /// Section-to-tool table. It has no UNDEFINED key, so an UNDEFINED result from
        /// StandardToolsToSectionId must not be fed back into the indexer. Names differ between the
        /// two sides (EndMill_10 pairs with EndMill_36mm_1mm), so entries cannot be derived by name
        /// the way SectionToX converts. Each tool value appears once, which keeps the reverse scan
        /// unambiguous.
        /// </summary>
        public static Dictionary<SectionID, StandardTools> SectionIdToStandardTools = new Dictionary<SectionID, StandardTools>
        {
            {SectionID.MicroCutter, StandardTools.MicroCutter_36mm_01mm},
            {SectionID.UniversalCutter, StandardTools.UniversalCutter_36mm_02mm},
            {SectionID.EndMill_015, StandardTools.EndMill_RF_36mm_015mm},
            {SectionID.EndMill_025, StandardTools.EndMill_RF_36mm_025mm},
            {SectionID.EndMill_04, StandardTools.EndMill_RF_36mm_04mm},
            {SectionID.EndMill_08, StandardTools.EndMill_36mm_08mm},
            {SectionID.EndMill_10, StandardTools.EndMill_36mm_1mm},
            {SectionID.EndMill_20, StandardTools.EndMill_36mm_2mm},
            {SectionID.EndMill_30, StandardTools.EndMill_36mm_3mm},
            {SectionID.EndMillLong_10, StandardTools.EndMill_38mm_1mm},
            {SectionID.EndMillLong_20, StandardTools.EndMill_38mm_2mm},
            {SectionID.ContourRouter_10, StandardTools.ContourRouter_38mm_1mm},
            {SectionID.ContourRouter_20, StandardTools.ContourRouter_38mm_2mm},
            {SectionID.SpiralDrill_02, StandardTools.SpiralDrill_38mm_02mm},
            {SectionID.SpiralDrill_03, StandardTools.SpiralDrill_38mm_03mm},
            {SectionID.SpiralDrill_04, StandardTools.SpiralDrill_38mm_04mm},
            {SectionID.SpiralDrill_05, StandardTools.SpiralDrill_38mm_05mm},
            {SectionID.SpiralDrill_06, StandardTools.SpiralDrill_38mm_06mm},
            {SectionID.SpiralDrill_07, StandardTools.SpiralDrill_38mm_07mm},
            {SectionID.SpiralDrill_08, StandardTools.SpiralDrill_38mm_08mm},
            {SectionID.SpiralDrill_085, StandardTools.SpiralDrill_38mm_085mm},
            {SectionID.SpiralDrill_09, StandardTools.SpiralDrill_38mm_09mm},
            {SectionID.SpiralDrill_10, StandardTools.SpiralDrill_38mm_1mm},
            {SectionID.SpiralDrill_11, StandardTools.SpiralDrill_38mm_11mm},
            {SectionID.SpiralDrill_12, StandardTools.SpiralDrill_38mm_12mm},
            {SectionID.SpiralDrill_13, StandardTools.SpiralDrill_38mm_13mm},
            {SectionID.SpiralDrill_14, StandardTools.SpiralDrill_38mm_14mm},
            {SectionID.SpiralDrill_15, StandardTools.SpiralDrill_38mm_15mm},
            {SectionID.SpiralDrill_16, StandardTools.SpiralDrill_38mm_16mm},
            {SectionID.SpiralDrill_17, StandardTools.SpiralDrill_38mm_17mm},
            {SectionID.SpiralDrill_18, StandardTools.SpiralDrill_38mm_18mm},
            {SectionID.SpiralDrill_19, StandardTools.SpiralDrill_38mm_19mm},
            {SectionID.SpiralDrill_20, StandardTools.SpiralDrill_38mm_20mm},
            {SectionID.SpiralDrill_21, StandardTools.SpiralDrill_38mm_21mm},
            {SectionID.SpiralDrill_22, StandardTools.SpiralDrill_38mm_22mm},
            {SectionID.SpiralDrill_23, StandardTools.SpiralDrill_38mm_23mm},
            {SectionID.SpiralDrill_24, StandardTools.SpiralDrill_38mm_24mm},
            {SectionID.SpiralDrill_295, StandardTools.SpiralDrill_38mm_295mm},
            {SectionID.SpiralDrill_30, StandardTools.SpiralDrill_38mm_3mm},
            {SectionID.Laser_01, StandardTools.Laser_01mm},
            {SectionID.LaserC_01, StandardTools.LaserC_01mm},
            {SectionID.LaserCT_01, StandardTools.LaserCT_01mm},
            {SectionID.LaserPD_01, StandardTools.LaserPD_01mm},
            {SectionID.Laser_PW104, StandardTools.Laser_PW104_08mm},
            {SectionID.LaserC_PW104, StandardTools.LaserC_PW104_08mm},
        };

        /// <summary>
        /// Dispenser tip table; like the tool table, it is keyed only by dispenser sections, so any
        /// other section is a missing key.
        /// </summary>
        public static Dictionary<SectionID, DispenserTools> SectionIdToDispenserTools = new Dictionary<SectionID, DispenserTools>
        {
            {SectionID.Dispenser_026, DispenserTools.DispenserTip_026},
            {SectionID.Dispenser_043, DispenserTools.DispenserTip_043},
            {SectionID.Dispenser_062, DispenserTools.DispenserTip_062},
            {SectionID.Dispenser_092, DispenserTools.DispenserTip_092},
            {SectionID.Dispenser_122, DispenserTools.DispenserTip_122},
            {SectionID.Dispenser_161, DispenserTools.DispenserTip_161}
        };

        /// <summary>
        /// Section names do not always match material names (MaterialRO4000 pairs with RO4003), so
        /// conversions must go through this table.
        /// </summary>
        public static Dictionary<SectionID, StandardMaterials> SectionIdToMaterialType = new Dictionary<SectionID, StandardMaterials>()
        {
            {SectionID.MaterialFR4FR5, StandardMaterials.FR4 },
            {SectionID.MaterialAluminium6012, StandardMaterials.AL_EN_AW_6012 },
            {SectionID.MaterialAluminium5083, StandardMaterials.AL_EN_AW_5083 },
            {SectionID.MaterialPOM, StandardMaterials.POM },
            {SectionID.MaterialRO4000, StandardMaterials.RO4003 },
            {SectionID.MaterialPolyimide, StandardMaterials.Polyimide },
            {SectionID.MaterialPertinex, StandardMaterials.Pertinex }
        };

        /// <summary>
        /// Finds the section for a tool by scanning every key and comparing its value, so the cost
        /// grows with the table size. For example, StandardTools.SpiralDrill_38mm_085mm returns
        /// SectionID.SpiralDrill_085, and a tool not in the table returns UNDEFINED.
        /// </summary>
        public static SectionID StandardToolsToSectionId(StandardTools theTool)
        {
            // If two sections ever shared a tool, the first key met during enumeration would win.
            foreach (var aSection in SectionIdToStandardTools.Keys)
                if (SectionIdToStandardTools[aSection] == theTool)
                    return aSection;
            // UNDEFINED can serve as the not-found result because the tool table never maps to it.
            return SectionID.UNDEFINED;
        }

        /// <summary>
        /// Uses the same linear reverse scan over the material table: StandardMaterials.RO4003
        /// yields SectionID.MaterialRO4000, and an unlisted material yields UNDEFINED.
        /// </summary>
        public static SectionID StandardMaterialToSectionId(StandardMaterials theMaterial)
        {
            foreach (var aSection in SectionIdToMaterialType.Keys)
                if (SectionIdToMaterialType[aSection] == theMaterial)
                    return aSection;
            return SectionID.UNDEFINED;
        }
    }
}
