using GALDELIO.Pritalio.Machines;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.ToolLibrary.Enumerations;
using System.Collections.Generic;

namespace GALDELIO.Pritalio.UI.Wizard
{
    /// <summary>
    /// Static lookup tables between wizard sections and machine, tool, dispenser and material
    /// enums. The fields are public and mutable, so any caller can change the mappings for the
    /// whole process.
    /// </summary>
    public class SectionToEnum
    {
        /// <summary>
        /// Each key maps to the enum member of the same name. Indexing with a section missing here
        /// throws KeyNotFoundException rather than yielding UNDEFINED.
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
        /// Exact inverse of SectionIdToMachineType. Add or remove a machine in both tables
        /// together, or round trips through the wizard stop matching.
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
        /// Only this direction is stored as a table. The reverse is a linear search in
        /// StandardToolsToSectionId, so every tool number must appear once here to keep that search
        /// unambiguous.
        /// </summary>
        public static Dictionary<SectionID, StandardTools> SectionIdToStandardTools = new Dictionary<SectionID, StandardTools>
        {
            {SectionID.MicroCutter, StandardTools.PM_202},
            {SectionID.UniversalCutter, StandardTools.PM_201},
            {SectionID.EndMill_015, StandardTools.PM_212},
            {SectionID.EndMill_025, StandardTools.PM_213},
            {SectionID.EndMill_04, StandardTools.PM_214},
            {SectionID.EndMill_08, StandardTools.PM_215},
            {SectionID.EndMill_10, StandardTools.PM_216},
            {SectionID.EndMill_20, StandardTools.PM_217},
            {SectionID.EndMill_30, StandardTools.PM_218},
            {SectionID.EndMillLong_10, StandardTools.PM_230},
            {SectionID.EndMillLong_20, StandardTools.PM_231},
            {SectionID.ContourRouter_10, StandardTools.PM_225},
            {SectionID.ContourRouter_20, StandardTools.PM_226},
            {SectionID.SpiralDrill_02, StandardTools.PM_240},
            {SectionID.SpiralDrill_03, StandardTools.PM_242},
            {SectionID.SpiralDrill_04, StandardTools.PM_243},
            {SectionID.SpiralDrill_05, StandardTools.PM_244},
            {SectionID.SpiralDrill_06, StandardTools.PM_245},
            {SectionID.SpiralDrill_07, StandardTools.PM_246},
            {SectionID.SpiralDrill_08, StandardTools.PM_247},
            {SectionID.SpiralDrill_085, StandardTools.PM_248},
            {SectionID.SpiralDrill_09, StandardTools.PM_249},
            {SectionID.SpiralDrill_10, StandardTools.PM_250},
            {SectionID.SpiralDrill_11, StandardTools.PM_251},
            {SectionID.SpiralDrill_12, StandardTools.PM_252},
            {SectionID.SpiralDrill_13, StandardTools.PM_253},
            {SectionID.SpiralDrill_14, StandardTools.PM_254},
            {SectionID.SpiralDrill_15, StandardTools.PM_255},
            {SectionID.SpiralDrill_16, StandardTools.PM_256},
            {SectionID.SpiralDrill_17, StandardTools.PM_257},
            {SectionID.SpiralDrill_18, StandardTools.PM_258},
            {SectionID.SpiralDrill_19, StandardTools.PM_259},
            {SectionID.SpiralDrill_20, StandardTools.PM_260},
            {SectionID.SpiralDrill_21, StandardTools.PM_261},
            {SectionID.SpiralDrill_22, StandardTools.PM_262},
            {SectionID.SpiralDrill_23, StandardTools.PM_263},
            {SectionID.SpiralDrill_24, StandardTools.PM_264},
            {SectionID.SpiralDrill_295, StandardTools.PM_265},
            {SectionID.SpiralDrill_30, StandardTools.PM_266},
            {SectionID.Laser_01, StandardTools.PM_295},
            {SectionID.LaserC_01, StandardTools.PM_298},
            {SectionID.LaserCT_01, StandardTools.PM_300},
            {SectionID.LaserPD_01, StandardTools.PM_292},
            {SectionID.Laser_PW104, StandardTools.PM_297},
            {SectionID.LaserC_PW104, StandardTools.PM_299},
        };

        /// <summary>
        /// Has no reverse lookup, so dispenser sections can only be resolved from section to
        /// needle.
        /// </summary>
        public static Dictionary<SectionID, DispenserTools> SectionIdToDispenserTools = new Dictionary<SectionID, DispenserTools>
        {
            {SectionID.Dispenser_026, DispenserTools.GALDELIO_Needle_0_26_mm},
            {SectionID.Dispenser_043, DispenserTools.GALDELIO_Needle_0_43_mm},
            {SectionID.Dispenser_062, DispenserTools.GALDELIO_Needle_0_62_mm},
            {SectionID.Dispenser_092, DispenserTools.GALDELIO_Needle_0_92_mm},
            {SectionID.Dispenser_122, DispenserTools.GALDELIO_Needle_1_22_mm},
            {SectionID.Dispenser_161, DispenserTools.GALDELIO_Needle_1_61_mm}
        };

        /// <summary>
        /// Duplicate material values would make StandardMaterialToSectionId return whichever key
        /// enumeration reaches first.
        /// </summary>
        public static Dictionary<SectionID, StandardMaterials> SectionIdToMaterialType = new Dictionary<SectionID, StandardMaterials>()
        {
            {SectionID.MaterialFR4FR5, StandardMaterials.FR4_FR5 },
            {SectionID.MaterialAluminium6012, StandardMaterials.Aluminium_6012 },
            {SectionID.MaterialAluminium5083, StandardMaterials.Aluminium_5083 },
            {SectionID.MaterialPOM, StandardMaterials.POM },
            {SectionID.MaterialRO4000, StandardMaterials.RO4000 },
            {SectionID.MaterialPolyimide, StandardMaterials.Polyimide },
            {SectionID.MaterialPertinex, StandardMaterials.Pertinex }
        };

        /// <summary>
        /// Linear scan over roughly forty entries. A tool with no section, such as one added to
        /// StandardTools but not to the table, yields UNDEFINED instead of throwing.
        /// </summary>
        public static SectionID StandardToolsToSectionId(StandardTools theTool)
        {
            foreach (var aSection in SectionIdToStandardTools.Keys)
                if (SectionIdToStandardTools[aSection] == theTool)
                    return aSection;
            // UNDEFINED is not a key of SectionIdToStandardTools, so the result cannot be fed back
            // into that table.
            return SectionID.UNDEFINED;
        }

        /// <summary>
        /// Same reverse scan as for tools. Unmapped materials fall back to UNDEFINED.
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
