/*
 * Maps each PhaseID to a display text and lets callers look up that text by phase. The static
 * constructor runs once, passes every English label through TranslationController.tr, and stores
 * the results in one shared dictionary. GetNameOfTechDescriptor only reads that dictionary: it
 * returns the stored text for a known phase and a fixed key string for any phase that has no
 * entry. Because translation happens only during type initialization, any later change in what tr
 * returns is not reflected in the stored texts.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using GALDELIO.Core.Utility;

namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>
    /// Texte for Display Phase Ids
    /// </summary>
    public class PhaseTexts
    {
        /// <summary>
        /// Shared by all callers, assigned only by the static constructor and afterwards only read
        /// through TryGetValue in GetNameOfTechDescriptor.
        /// </summary>
        private static Dictionary<PhaseID, String> PhaseIdToText;

        /// <summary>
        /// Does nothing, because all data and lookups are static; creating an instance neither
        /// rebuilds nor changes the map.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PhaseTexts()
        {
        }

        /// <summary>
        /// The runtime runs this once, before the first use of a static member, so the first call
        /// to GetNameOfTechDescriptor pays for translating every label. If Add or tr throws here,
        /// the type initialization fails and every later use of PhaseTexts fails with a
        /// TypeInitializationException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static PhaseTexts()
        {
            // The map is filled in a local variable and stored in the field only at the end, so
            // the field never holds a partly built dictionary.
            Dictionary<PhaseID, String> lNPhaseIdToText = new Dictionary<PhaseID, string>();
            // Dictionary.Add throws on a duplicate key, so each PhaseID may appear only once in
            // this list; a new phase needs exactly one new line with its own key. Every label is
            // passed to tr with the same second argument, typeof(String).
            lNPhaseIdToText.Add(PhaseID.DrillFiducial, TranslationController.tr("Drill Fiducial", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.MountMaterial, TranslationController.tr("Mount Material", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.DismountMaterial, TranslationController.tr("Dismount Material", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.FlipMaterial, TranslationController.tr("Flip Material", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.MillingTop, TranslationController.tr("Milling Top", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.MillingLayer2, TranslationController.tr("Milling Layer 2", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.MillingLayer3, TranslationController.tr("Milling Layer 3", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.MillingLayer4, TranslationController.tr("Milling Layer 4", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.MillingLayer5, TranslationController.tr("Milling Layer 5", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.MillingLayer6, TranslationController.tr("Milling Layer 6", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.MillingLayer7, TranslationController.tr("Milling Layer 7", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.MillingBottom, TranslationController.tr("Milling Bottom", typeof(String)));
            // The text-phase labels drop the word "Milling" from their keys, so MillingTextTop
            // shows as "Text Top" and MillingTextBottom shows as "Text Bottom".
            lNPhaseIdToText.Add(PhaseID.MillingTextTop, TranslationController.tr("Text Top", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.MillingTextLayer2, TranslationController.tr("Text Layer 2", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.MillingTextLayer3, TranslationController.tr("Text Layer 3", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.MillingTextLayer4, TranslationController.tr("Text Layer 4", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.MillingTextLayer5, TranslationController.tr("Text Layer 5", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.MillingTextLayer6, TranslationController.tr("Text Layer 6", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.MillingTextLayer7, TranslationController.tr("Text Layer 7", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.MillingTextBottom, TranslationController.tr("Text Bottom", typeof(String)));
            // Topography and fiducial phases follow the same side and layer pattern as milling:
            // Top, Layer 2 to Layer 7, then Bottom, eight entries per group.
            lNPhaseIdToText.Add(PhaseID.ReadTopographyTop, TranslationController.tr("Read Topography Top", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.ReadTopographyLayer2, TranslationController.tr("Read Topography Layer 2", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.ReadTopographyLayer3, TranslationController.tr("Read Topography Layer 3", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.ReadTopographyLayer4, TranslationController.tr("Read Topography Layer 4", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.ReadTopographyLayer5, TranslationController.tr("Read Topography Layer 5", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.ReadTopographyLayer6, TranslationController.tr("Read Topography Layer 6", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.ReadTopographyLayer7, TranslationController.tr("Read Topography Layer 7", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.ReadTopographyBottom, TranslationController.tr("Read Topography Bottom", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.DrillingPlated, TranslationController.tr("Drilling Plated", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.DrillingUnplated, TranslationController.tr("Drilling Unplated", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.ReadFiducialsTop, TranslationController.tr("Read Fiducials Top", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.ReadFiducialLayer2, TranslationController.tr("Read Fiducial Layer 2", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.ReadFiducialLayer3, TranslationController.tr("Read Fiducial Layer 3", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.ReadFiducialLayer4, TranslationController.tr("Read Fiducial Layer 4", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.ReadFiducialLayer5, TranslationController.tr("Read Fiducial Layer 5", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.ReadFiducialLayer6, TranslationController.tr("Read Fiducial Layer 6", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.ReadFiducialLayer7, TranslationController.tr("Read Fiducial Layer 7", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.ReadFiducialsBottom, TranslationController.tr("Read Fiducials Bottom", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.ThroughHolePlating, TranslationController.tr("Through Hole Plating", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.ApplyProtectionFilm, TranslationController.tr("Apply Protection Film", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.ProcessProConduct, TranslationController.tr("Process ProConduct", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.ProcessEasyContac, TranslationController.tr("Process EasyContact", typeof(String)));
            // Press labels turn the underscore in the key into a hyphen, so PressLayer2_Layer7
            // shows as "Press Layer 2-Layer 7".
            lNPhaseIdToText.Add(PhaseID.PressLayerTop_Bottom, TranslationController.tr("Press Layer Top-Bottom", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.PressLayer2_Layer7, TranslationController.tr("Press Layer 2-Layer 7", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.PressLayer3_Layer6, TranslationController.tr("Press Layer 3-Layer 6", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.PressLayer2_Layer5, TranslationController.tr("Press Layer 2-Layer 5", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.PressAllLayer, TranslationController.tr("Press All Layer", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.ContourRouting, TranslationController.tr("Contour Routing", typeof(String)));
            // This label does not repeat the key name: BoardProductionFinished is shown as
            // "Production Finished".
            lNPhaseIdToText.Add(PhaseID.BoardProductionFinished, TranslationController.tr("Production Finished", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.DispenseTop, TranslationController.tr("Dispense Top", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.DispenseBottom, TranslationController.tr("Dispense Bottom", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.MaterialSettings, TranslationController.tr("Material Settings", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.MarkingDrills, TranslationController.tr("Marking Drills", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.Placement, TranslationController.tr("Placement", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.MountLaminat, TranslationController.tr("Mount Laminat", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.MountMaterialTop, TranslationController.tr("Mount Material Top", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.MountMaterialBottom, TranslationController.tr("Mount Material Bottom", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.PrepareCore, TranslationController.tr("Prepare Core", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.PrepareLaminatTop, TranslationController.tr("Prepare Laminat - Top", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.PrepareLaminatBottom, TranslationController.tr("Prepare Laminat - Bottom", typeof(String)));
            // The 2.5D labels write the dimension with a decimal point, so Milling25DTop shows as
            // "Milling 2.5D Top".
            lNPhaseIdToText.Add(PhaseID.Milling25DTop, TranslationController.tr("Milling 2.5D Top", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.Milling25DBottom, TranslationController.tr("Milling 2.5D Bottom", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.Process25DTop, TranslationController.tr("Process 2.5D Top", typeof(String)));
            lNPhaseIdToText.Add(PhaseID.Process25DBottom, TranslationController.tr("Process 2.5D Bottom", typeof(String)));
            // Assigning the field here is the only point where the finished map becomes visible to
            // lookups.
            PhaseIdToText = lNPhaseIdToText;
        }

        /// <summary>
        /// Get name of Technology descriptor
        /// If technology id not exist than a fixed fallback text is returned
        /// </summary>
        /// <param name="theTechDescriptor"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String GetNameOfTechDescriptor(PhaseID theTechDescriptor)
        {
            String lname = String.Empty;

            // TryGetValue is a single hash lookup. When the key is found, it writes the stored
            // translated text into lname, which is returned unchanged.
            if (PhaseIdToText.TryGetValue(theTechDescriptor, out lname))
            {
                return lname;
            }
            else
            {
                // Any PhaseID without an Add line above ends up here and gets this same key
                // string. The string is not passed through tr, so it is shown exactly as written.
                return "train.UI.PhaseIsNotYetDescriped";
            }
        }
    }
}
