/*
 * Maps each production phase identifier to a display title. A static table is filled once, when
 * the class is first used, by passing one resource key per PhaseID to TranslationController.tr,
 * and GetNameOfTechDescriptor afterwards only looks the identifier up in that table. Because the
 * strings are stored when the table is built, whatever tr returns at that moment is kept, and a
 * later change in what tr would return does not reach the titles handed out here. Phases without a
 * table entry get a fixed placeholder text instead of a translated title.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using GALDELIO.Core.Utility;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>Returns language correct texts of production phase title names</summary>
    public class PhaseTexts
    {
        /// <summary>
        /// Shared by all callers and filled by the static initializer before first access; nothing
        /// in this class changes it afterwards, so calls only read from it. Each key follows the
        /// pattern "IT_PHASE_ID_" plus the phase name in upper case with underscores, e.g.
        /// PhaseID.MillingLayer3 gives "IT_PHASE_ID_MILLING_LAYER_3", and every call passes
        /// typeof(PhaseTexts) as the second argument. A PhaseID may appear only once: the
        /// collection initializer calls Add, which throws on a duplicate key, and that failure
        /// makes the type initializer fail, so every later use of PhaseTexts throws
        /// TypeInitializationException.
        /// </summary>
        private static Dictionary<PhaseID, string> PhaseIdToText = new Dictionary<PhaseID, string>()
        {
            { PhaseID.DrillFiducial,                TranslationController.tr("IT_PHASE_ID_DRILL_FIDUCIALS",                typeof(PhaseTexts)) },
            { PhaseID.MountMaterial,                TranslationController.tr("IT_PHASE_ID_MOUNT_MATERIAL",                 typeof(PhaseTexts)) },
            { PhaseID.DismountMaterial,             TranslationController.tr("IT_PHASE_ID_DISMOUNT_MATERIAL",              typeof(PhaseTexts)) },
            { PhaseID.FlipMaterial,                 TranslationController.tr("IT_PHASE_ID_FLIP_MATERIAL",                  typeof(PhaseTexts)) },
            { PhaseID.MillingTop,                   TranslationController.tr("IT_PHASE_ID_MILLING_TOP",                    typeof(PhaseTexts)) },
            { PhaseID.MillingLayer2,                TranslationController.tr("IT_PHASE_ID_MILLING_LAYER_2",                typeof(PhaseTexts)) },
            { PhaseID.MillingLayer3,                TranslationController.tr("IT_PHASE_ID_MILLING_LAYER_3",                typeof(PhaseTexts)) },
            { PhaseID.MillingLayer4,                TranslationController.tr("IT_PHASE_ID_MILLING_LAYER_4",                typeof(PhaseTexts)) },
            { PhaseID.MillingLayer5,                TranslationController.tr("IT_PHASE_ID_MILLING_LAYER_5",                typeof(PhaseTexts)) },
            { PhaseID.MillingLayer6,                TranslationController.tr("IT_PHASE_ID_MILLING_LAYER_6",                typeof(PhaseTexts)) },
            { PhaseID.MillingLayer7,                TranslationController.tr("IT_PHASE_ID_MILLING_LAYER_7",                typeof(PhaseTexts)) },
            { PhaseID.MillingBottom,                TranslationController.tr("IT_PHASE_ID_MILLING_BOTTOM",                 typeof(PhaseTexts)) },
            { PhaseID.MillingTextTop,               TranslationController.tr("IT_PHASE_ID_MILLING_TEXT_TOP",               typeof(PhaseTexts)) },
            { PhaseID.MillingTextLayer2,            TranslationController.tr("IT_PHASE_ID_MILLING_TEXT_LAYER_2",           typeof(PhaseTexts)) },
            { PhaseID.MillingTextLayer3,            TranslationController.tr("IT_PHASE_ID_MILLING_TEXT_LAYER_3",           typeof(PhaseTexts)) },
            { PhaseID.MillingTextLayer4,            TranslationController.tr("IT_PHASE_ID_MILLING_TEXT_LAYER_4",           typeof(PhaseTexts)) },
            { PhaseID.MillingTextLayer5,            TranslationController.tr("IT_PHASE_ID_MILLING_TEXT_LAYER_5",           typeof(PhaseTexts)) },
            { PhaseID.MillingTextLayer6,            TranslationController.tr("IT_PHASE_ID_MILLING_TEXT_LAYER_6",           typeof(PhaseTexts)) },
            { PhaseID.MillingTextLayer7,            TranslationController.tr("IT_PHASE_ID_MILLING_TEXT_LAYER_7",           typeof(PhaseTexts)) },
            { PhaseID.MillingTextBottom,            TranslationController.tr("IT_PHASE_ID_MILLING_TEXT_BOTTOM",            typeof(PhaseTexts)) },
            { PhaseID.ReadTopographyTop,            TranslationController.tr("IT_PHASE_ID_READ_TOPOGRAPHY_TOP",            typeof(PhaseTexts)) },
            { PhaseID.ReadTopographyLayer2,         TranslationController.tr("IT_PHASE_ID_READ_TOPOGRAPHY_LAYER_2",        typeof(PhaseTexts)) },
            { PhaseID.ReadTopographyLayer3,         TranslationController.tr("IT_PHASE_ID_READ_TOPOGRAPHY_LAYER_3",        typeof(PhaseTexts)) },
            { PhaseID.ReadTopographyLayer4,         TranslationController.tr("IT_PHASE_ID_READ_TOPOGRAPHY_LAYER_4",        typeof(PhaseTexts)) },
            { PhaseID.ReadTopographyLayer5,         TranslationController.tr("IT_PHASE_ID_READ_TOPOGRAPHY_LAYER_5",        typeof(PhaseTexts)) },
            { PhaseID.ReadTopographyLayer6,         TranslationController.tr("IT_PHASE_ID_READ_TOPOGRAPHY_LAYER_6",        typeof(PhaseTexts)) },
            { PhaseID.ReadTopographyLayer7,         TranslationController.tr("IT_PHASE_ID_READ_TOPOGRAPHY_LAYER_7",        typeof(PhaseTexts)) },
            { PhaseID.ReadTopographyBottom,         TranslationController.tr("IT_PHASE_ID_READ_TOPOGRAPHY_BOTTOM",         typeof(PhaseTexts)) },
            { PhaseID.DrillingPlated,               TranslationController.tr("IT_PHASE_ID_DRILLING_PLATED",                typeof(PhaseTexts)) },
            { PhaseID.DrillingUnplated,             TranslationController.tr("IT_PHASE_ID_DRILLING_UNPLATED",              typeof(PhaseTexts)) },
            { PhaseID.ReadFiducialsTop,             TranslationController.tr("IT_PHASE_ID_READ_FIDUCIALS_TOP",             typeof(PhaseTexts)) },
            { PhaseID.ReadFiducialLayer2,           TranslationController.tr("IT_PHASE_ID_READ_FIDUCIALS_LAYER_2",         typeof(PhaseTexts)) },
            { PhaseID.ReadFiducialLayer3,           TranslationController.tr("IT_PHASE_ID_READ_FIDUCIALS_LAYER_3",         typeof(PhaseTexts)) },
            { PhaseID.ReadFiducialLayer4,           TranslationController.tr("IT_PHASE_ID_READ_FIDUCIALS_LAYER_4",         typeof(PhaseTexts)) },
            { PhaseID.ReadFiducialLayer5,           TranslationController.tr("IT_PHASE_ID_READ_FIDUCIALS_LAYER_5",         typeof(PhaseTexts)) },
            { PhaseID.ReadFiducialLayer6,           TranslationController.tr("IT_PHASE_ID_READ_FIDUCIALS_LAYER_6",         typeof(PhaseTexts)) },
            { PhaseID.ReadFiducialLayer7,           TranslationController.tr("IT_PHASE_ID_READ_FIDUCIALS_LAYER_7",         typeof(PhaseTexts)) },
            { PhaseID.ReadFiducialsBottom,          TranslationController.tr("IT_PHASE_ID_READ_FIDUCIALS_BOTTOM",          typeof(PhaseTexts)) },
            { PhaseID.ThroughHolePlating,           TranslationController.tr("IT_PHASE_ID_THROUGH_HOLE_PLATING",           typeof(PhaseTexts)) },
            { PhaseID.ApplyProtectionFilm,          TranslationController.tr("IT_PHASE_ID_APPLY_PROTECTION_FILM",          typeof(PhaseTexts)) },
            { PhaseID.ProcessProConduct,            TranslationController.tr("IT_PHASE_ID_PROCESS_PRO_CONDUCT",            typeof(PhaseTexts)) },
            { PhaseID.ProcessEasyContac,            TranslationController.tr("IT_PHASE_ID_PROCESS_EASY_CONTAC",            typeof(PhaseTexts)) },
            { PhaseID.PressLayerTop_Bottom,         TranslationController.tr("IT_PHASE_ID_PRESS_LAYER_TOP_BOTTOM",         typeof(PhaseTexts)) },
            { PhaseID.PressLayer2_Layer7,           TranslationController.tr("IT_PHASE_ID_PRESS_LAYER_2_LAYER7",           typeof(PhaseTexts)) },
            { PhaseID.PressLayer3_Layer6,           TranslationController.tr("IT_PHASE_ID_PRESS_LAYER_3_LAYER6",           typeof(PhaseTexts)) },
            { PhaseID.PressLayer2_Layer5,           TranslationController.tr("IT_PHASE_ID_PRESS_LAYER_2_LAYER5",           typeof(PhaseTexts)) },
            { PhaseID.PressAllLayer,                TranslationController.tr("IT_PHASE_ID_PRESS_ALL_LAYER",                typeof(PhaseTexts)) },
            { PhaseID.ContourRouting,               TranslationController.tr("IT_PHASE_ID_CONTOUR_ROUTING",                typeof(PhaseTexts)) },
            { PhaseID.BoardProductionFinished,      TranslationController.tr("IT_PHASE_ID_BOARD_PRODUCTION_FINISHED",      typeof(PhaseTexts)) },
            { PhaseID.DispenseTop,                  TranslationController.tr("IT_PHASE_ID_DISPENSE_TOP",                   typeof(PhaseTexts)) },
            { PhaseID.DispenseBottom,               TranslationController.tr("IT_PHASE_ID_DISPENSE_BOTTOM",                typeof(PhaseTexts)) },
            { PhaseID.MaterialSettings,             TranslationController.tr("IT_PHASE_ID_MATERIAL_SETTINGS",              typeof(PhaseTexts)) },
            { PhaseID.MarkingDrills,                TranslationController.tr("IT_PHASE_ID_MARKING_DRILLS",                 typeof(PhaseTexts)) },
            { PhaseID.Placement,                    TranslationController.tr("IT_PHASE_ID_PLACEMENT",                      typeof(PhaseTexts)) },
            { PhaseID.MountLaminat,                 TranslationController.tr("IT_PHASE_ID_MOUNT_LAMINAT",                  typeof(PhaseTexts)) },
            { PhaseID.MountMaterialTop,             TranslationController.tr("IT_PHASE_ID_MOUNT_MATERIAL_TOP",             typeof(PhaseTexts)) },
            { PhaseID.MountMaterialBottom,          TranslationController.tr("IT_PHASE_ID_MOUNT_MATERIAL_BOTTOM",          typeof(PhaseTexts)) },
            { PhaseID.PrepareCore,                  TranslationController.tr("IT_PHASE_ID_PREPARE_CORE",                   typeof(PhaseTexts)) },
            { PhaseID.PrepareLaminatTop,            TranslationController.tr("IT_PHASE_ID_PREPARE_LAMINAT_TOP",            typeof(PhaseTexts)) },
            { PhaseID.PrepareLaminatBottom,         TranslationController.tr("IT_PHASE_ID_PREPARE_LAMINAT_BOTTOM",         typeof(PhaseTexts)) },
            { PhaseID.Milling25DTop,                TranslationController.tr("IT_PHASE_ID_MILLING_25D_TOP",                typeof(PhaseTexts)) },
            { PhaseID.Milling25DBottom,             TranslationController.tr("IT_PHASE_ID_MILLING_25D_BOTTOM",             typeof(PhaseTexts)) },
            { PhaseID.Process25DTop,                TranslationController.tr("IT_PHASE_ID_PROCESS_25D_TOP",                typeof(PhaseTexts)) },
            { PhaseID.Process25DBottom,             TranslationController.tr("IT_PHASE_ID_PROCESS_25D_BOTTOM",             typeof(PhaseTexts)) },
        };

        /// <summary>
        /// Returns the title stored for theTechDescriptor, or a fixed placeholder when the table
        /// has no entry for it, so callers never see a KeyNotFoundException. No translation happens
        /// during the call; it is a single dictionary lookup on the prebuilt table. The NoInlining
        /// option keeps the JIT from inlining this method into its callers, so it always runs as
        /// its own call frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetNameOfTechDescriptor(PhaseID theTechDescriptor)
        {
            string result = string.Empty;
            // TryGetValue does one hash lookup and reports whether the key exists, whereas the
            // indexer would throw for a missing key. Example: PhaseID.DrillingPlated is found and
            // yields the string tr returned for "IT_PHASE_ID_DRILLING_PLATED" when the table was
            // built.
            if (PhaseIdToText.TryGetValue(theTechDescriptor, out result))
            {
                // result is exactly the string that TranslationController.tr returned for this
                // phase at initialization time.
                return result;
            }
            else
            {
                // Reached for any PhaseID that has no row in PhaseIdToText, such as an enum value
                // not listed above. This literal goes back as it stands, without passing through
                // TranslationController.tr, so the caller receives the key text itself. Giving a
                // new phase a proper title means adding a row with its own key to the table.
                return "IT_PHASE_ID_UNKNOWN";
            }
        }
    }
}
