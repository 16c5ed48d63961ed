/*
 * Maps the wizard's ChapterID, SectionID and MessageID values to display strings and pictures
 * through one switch statement per kind of lookup. Every string goes through
 * TranslationController.tr, with this as the second argument in every case except ConnectSteps.
 * GetButtonText first checks the shared tool map and the tool-library catalogue, and only then
 * falls back to its switch. A few chapter and section texts read the Pritalio vacuum-table setting
 * each time they are called. The class has no fields, so its methods need no call order, but
 * GetTextList and GetImageList must stay aligned by index.
 */
using System;
using System.Collections.Generic;  
using System.Drawing;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI.Common;

namespace GALDELIO.Pritalio.UI.Wizard
{
    /// <summary>
    /// Maps wizard chapters, sections and messages to translated titles, descriptions and pictures.
    /// Every lookup falls back to a default entry rather than throwing, so an unmapped enum value
    /// still gives something to show.
    /// </summary>
    public class WizardText
    {
        /// <summary>
        /// The class declares no fields, so a new instance returns exactly what any other instance
        /// would. The only outside state its methods read is the machine controller's settings and
        /// the tool-library catalogue, and they read it at call time.
        /// </summary>
        public WizardText()
        {
        }

        public void getToolName(SectionID theTool)
        {
            ToolClass theToolClass = new ToolClass();
            StandardTools theStandardTool;
            SectionToEnum.SectionIdToStandardTools.TryGetValue(theTool, out theStandardTool);
        }

        /// <summary>
        /// Returns the short chapter title. A chapter without a case, DPNode1 included, gets the
        /// default "Not programmed" title.
        /// </summary>
        public string GetTitel(ChapterID theChapter)
        {
            // Each case returns straight away. The only shared results come from stacked case
            // labels, such as the topography group. A ChapterID added to the enum without a case
            // here raises no error and shows the "Not programmed" title.
            switch (theChapter)
            {
                case ChapterID.Connect:
                    // The short Connect title has no placeholder. GetTitelLong gives the same
                    // chapter a heading with a {0} placeholder, so the two keys are translated
                    // separately.
                    return TranslationController.tr("Connect", this);

                // Passes the machine controller's MachineMessages as the second argument instead
                // of this.
                case ChapterID.ConnectSteps:
                    // Nothing in this method fills the {0}. GetTitelLong passes the same
                    // MachineMessages argument for this chapter, so a change to one call should be
                    // made to the other as well.
                    return TranslationController.tr("Connect {0}", GALDELIO.CPro2DBase.UI.UILogicController.Instance2DBase.MachineController.MachineMessages);

                case ChapterID.Machine:
                    return TranslationController.tr("Machine", this);

                case ChapterID.Options:
                    return TranslationController.tr("Options", this);

                case ChapterID.Tools:
                    // The chapter named Tools shows the word Materials, here and also in
                    // GetTitelLong. Go by the string, not by the enum name, when you look for this
                    // page.
                    return TranslationController.tr("Materials", this);

                case ChapterID.DispenserTools:
                    // DispenserTools has one word in both title methods. The Dispenser section in
                    // GetInfoText returns the same "Dispenser" key, so all three share one
                    // translation.
                    return TranslationController.tr("Dispenser", this);
					
                case ChapterID.Plating:
                    // Plating and PPWplating return the same "Plating" key. The same holds for
                    // Finishing and PPWfinishing below. GetTitelLong tells the PPW chapters apart
                    // with "Select ..." headings.
                    return TranslationController.tr("Plating", this);

                case ChapterID.Multilayer:
                    return TranslationController.tr("Multilayer", this);

                case ChapterID.Finishing:
                    return TranslationController.tr("Finishing", this);

                case ChapterID.CAD:
                    return TranslationController.tr("CAD data", this);

                case ChapterID.ECWsummary:
                    // Three chapters return this "Finished" key: ECWsummary, PPWsummary and
                    // BoardProductionFinished. In GetTitelLong they become "Summary", "Summary of
                    // data entered" and "Finished".
                    return TranslationController.tr("Finished", this);

                case ChapterID.ProcessType:
                    // ProcessType, SelectSides, Layers and Substrate have plain noun titles here.
                    // Their long headings add "Select", so the two methods use different keys for
                    // the same chapter.
                    return TranslationController.tr("Process type", this);

                case ChapterID.SelectSides:
                    return TranslationController.tr("Number of sides", this);

                case ChapterID.Layers:
                    return TranslationController.tr("Number of layers", this);

                case ChapterID.Substrate:
                    return TranslationController.tr("Substrate material", this);

                case ChapterID.PPWplating:
                    return TranslationController.tr("Plating", this);

                case ChapterID.PPWfinishing:
                    return TranslationController.tr("Finishing", this);

                case ChapterID.PPWsummary:
                    return TranslationController.tr("Finished", this);

                case ChapterID.BoardProductionStartup:
                    // This chapter opens the board-production group. The drilling, routing,
                    // fiducial and pressing chapters that follow each have a fixed title that does
                    // not depend on machine settings.
                    return TranslationController.tr("Board production", this);

                case ChapterID.DrillFiducial:
                    return TranslationController.tr("Drill fiducial", this);

                case ChapterID.MillingTop:
                    // The routing titles run top, layers 2 to 7, then bottom, which is eight
                    // positions. The Texts variants below follow the same order. Each of these
                    // short titles is the same key as its long title.
                    return TranslationController.tr("Insulating routing top", this);

                case ChapterID.MillingLayer2:
                    return TranslationController.tr("Insulating routing layer 2", this);

                case ChapterID.MillingLayer3:
                    return TranslationController.tr("Insulating routing layer 3", this);

                case ChapterID.MillingLayer4:
                    return TranslationController.tr("Insulating routing layer 4", this);

                case ChapterID.MillingLayer5:
                    return TranslationController.tr("Insulating routing layer 5", this);

                case ChapterID.MillingLayer6:
                    return TranslationController.tr("Insulating routing layer 6", this);

                case ChapterID.MillingLayer7:
                    return TranslationController.tr("Insulating routing layer 7", this);

                case ChapterID.MillingBottom:
                    return TranslationController.tr("Insulating routing bottom", this);

                case ChapterID.MillingTextTop:
                    // The Texts chapters take the routing key for the same position and add
                    // "Texts" in front, so each one is a separate translation entry.
                    return TranslationController.tr("Texts insulating routing top", this);

                case ChapterID.MillingTextLayer2:
                    return TranslationController.tr("Texts insulating routing layer 2", this);

                case ChapterID.MillingTextLayer3:
                    return TranslationController.tr("Texts insulating routing layer 3", this);

                case ChapterID.MillingTextLayer4:
                    return TranslationController.tr("Texts insulating routing layer 4", this);

                case ChapterID.MillingTextLayer5:
                    return TranslationController.tr("Texts insulating routing layer 5", this);

                case ChapterID.MillingTextLayer6:
                    return TranslationController.tr("Texts insulating routing layer 6", this);

                case ChapterID.MillingTextLayer7:
                    return TranslationController.tr("Texts insulating routing layer 7", this);

                case ChapterID.MillingTextBottom:
                    return TranslationController.tr("Texts insulating routing bottom", this);

                case ChapterID.Milling3DToolpath:
                    // This short title and the long one are different keys. Here the text says
                    // "Isolating routing", while GetTitelLong says "Insulating routing".
                    return TranslationController.tr("Isolating routing", this);

                case ChapterID.Milling25DBottom:
                    // Milling25DBottom returns the same key as MillingBottom, and Milling25DTop
                    // below returns the same key as MillingTop. One translation therefore covers
                    // both the 2D and the 2.5D routing chapters.
                    return TranslationController.tr("Insulating routing bottom", this);

                case ChapterID.Milling25DTop:
                    return TranslationController.tr("Insulating routing top", this);

                case ChapterID.Process25DBottom:
                    // The 2.5D process chapters are titled as contour routing.
                    // SectionID.Process25DBottom gets only "Bottom" as a button caption, because
                    // ChapterID and SectionID values with the same name are looked up separately.
                    return TranslationController.tr("Contour routing bottom", this);

                case ChapterID.Process25DTop:
                    return TranslationController.tr("Contour routing top", this);

                case ChapterID.DrillingPlated:
                    // The short drilling titles say "plated" and "non plated". The long ones say
                    // "plated through holes" and "unplated through holes", so every variant is its
                    // own key.
                    return TranslationController.tr("Drilling plated", this);

                case ChapterID.DrillingUnplated:
                    return TranslationController.tr("Drilling non plated", this);

                case ChapterID.ReadFiducialsTop:
                    // Each fiducial chapter has its own key, ending in its side or layer. The
                    // topography group that follows uses one shared title instead.
                    return TranslationController.tr("Identify fiducials top", this);

                case ChapterID.ReadFiducialLayer2:
                    return TranslationController.tr("Identify fiducials layer 2", this);

                case ChapterID.ReadFiducialLayer3:
                    return TranslationController.tr("Identify fiducials layer 3", this);

                case ChapterID.ReadFiducialLayer4:
                    return TranslationController.tr("Identify fiducials layer 4", this);

                case ChapterID.ReadFiducialLayer5:
                    return TranslationController.tr("Identify fiducials layer 5", this);

                case ChapterID.ReadFiducialLayer6:
                    return TranslationController.tr("Identify fiducials layer 6", this);

                case ChapterID.ReadFiducialLayer7:
                    return TranslationController.tr("Identify fiducials layer 7", this);

                case ChapterID.ReadFiducialsBottom:
                    return TranslationController.tr("Identify fiducials bottom", this);

                // All topography chapters share one title with no layer number, unlike the
                // fiducial-reading chapters above.
                case ChapterID.ReadTopographyTop:
                case ChapterID.ReadTopographyLayer2:
                case ChapterID.ReadTopographyLayer3:
                case ChapterID.ReadTopographyLayer4:
                case ChapterID.ReadTopographyLayer5:
                case ChapterID.ReadTopographyLayer6:
                case ChapterID.ReadTopographyLayer7:
                case ChapterID.ReadTopographyBottom:
                    return TranslationController.tr("Measure height profile of fiducials", this);

                // Material mounting/MaterialPreparing
                case ChapterID.ThroughHolePlating:
                    // From ThroughHolePlating down to BoardProductionFinished, every short title
                    // here is the same key as the matching long heading.
                    return TranslationController.tr("Finish through hole plating", this);

                case ChapterID.ApplyProtectionFilm:
                    return TranslationController.tr("Apply protection film", this);

                case ChapterID.ProcessProConduct:
                    // ProConduct and EasyContac each appear twice in this class under different
                    // enums: here as processing chapters, and in GetButtonText and GetInfoText as
                    // plating sections with their own wording.
                    return TranslationController.tr("Apply ProConduct", this);

                case ChapterID.ProcessEasyContac:
                    return TranslationController.tr("Apply EasyContac", this);

                case ChapterID.PressLayerTop_Bottom:
                    // Each press chapter names its own pair of layers. GetImage shows one picture
                    // for all press sections, so only this text tells them apart.
                    return TranslationController.tr("Press layer top-bottom", this);

                case ChapterID.PressLayer2_Layer7:
                    return TranslationController.tr("Press layer 2-7", this);

                case ChapterID.PressLayer3_Layer6:
                    return TranslationController.tr("Press layer 3-6", this);

                case ChapterID.PressLayer2_Layer5:
                    return TranslationController.tr("Press layer 2-5", this);

                case ChapterID.PressAllLayer:
                    return TranslationController.tr("Press all layers", this);

                case ChapterID.ContourRouting:
                    // ContourRouting is a separate chapter from Process25DBottom and
                    // Process25DTop, which are also titled as contour routing.
                    return TranslationController.tr("Complete contour routing", this);

                case ChapterID.BoardProductionFinished:
                    return TranslationController.tr("Finished", this);

                // LaminatStructuring
                case ChapterID.MountMaterial:
                    // The bracketed task number is part of the key passed to tr. MountMaterial,
                    // FlipMaterial and MountMaterialBottom carry tasks 1, 2 and 3, and
                    // MountMaterialTop carries none.
                    return TranslationController.tr("Align the material precisely [task 1]", this);

                case ChapterID.DismountMaterial:
                    return TranslationController.tr("Remove material over vacuum table", this);

                case ChapterID.MountMaterialTop:
                    // The short mount titles do not read the vacuum-table setting. They stay the
                    // same whether or not the table is mounted, and only GetTitelLong switches its
                    // wording.
                    return TranslationController.tr("Align top material precisely", this);

                case ChapterID.MountMaterialBottom:
                    return TranslationController.tr("Flip the material and align it precisely [task 3]", this);

                case ChapterID.FlipMaterial:
                    return TranslationController.tr("Flip the core [task 2]", this);

                // Dispensing
                case ChapterID.Dispense:
                    // The dispensing chapters from Dispense to PrepareLaminatBottom have fixed
                    // titles. None of them reads machine settings.
                    return TranslationController.tr("Dispense", this);

                case ChapterID.MaterialSettings:
                    return TranslationController.tr("Material settings", this);

                case ChapterID.MarkingDrills:
                    return TranslationController.tr("Marking drills", this);

                case ChapterID.Placement:
                    return TranslationController.tr("Placement", this);

                case ChapterID.MountLaminat:
                    // The short title says "laminate", while the long heading for MountLaminat
                    // speaks of the substrate and the vacuum tray.
                    return TranslationController.tr("Place laminate", this);

                case ChapterID.PrepareCore:
                    // PrepareCore and the two PrepareLaminat chapters all begin with "Prepare ...
                    // for dispensing". PrepareCore's short title names the substrate, and the
                    // laminate chapters name the laminate.
                    return TranslationController.tr("Prepare substrate for dispensing", this);

                // The top and bottom laminate preparation chapters share this short title. Only
                // GetTitelLong tells the two sides apart.
                case ChapterID.PrepareLaminatTop:
                    return TranslationController.tr("Prepare laminate for dispensing", this);

                case ChapterID.PrepareLaminatBottom:
                    return TranslationController.tr("Prepare laminate for dispensing", this);

                // Dispenser 
                case ChapterID.DPWStartUp:
                    // DPWStartUp is also the one section for which GetTextList and GetImageList
                    // return two entries rather than the single placeholder.
                    return TranslationController.tr("Starting up", this);

                case ChapterID.MountDispenser:
                    return TranslationController.tr("Mount dispenser", this);

                case ChapterID.DefineServiceArea:
                    // The dispenser set-up chapters from DefineServiceArea to DispenseTipHeight
                    // have short titles here. Their long headings are full sentences with the same
                    // meaning.
                    return TranslationController.tr("Loading and spitting the material", this);

                case ChapterID.SetServiceAreaPosition:
                    return TranslationController.tr("Manually move above the service area", this);

                case ChapterID.ServiceAreaHeightProfile:
                    return TranslationController.tr("Service area height profile", this);

                case ChapterID.DispenseTipHeight:
                    return TranslationController.tr("Tip height", this);

                // Pre-cleaning and cleaning share one title. The two chapters are distinguished
                // only by their position in the workflow.
                case ChapterID.DispenserPreCleaning:
                case ChapterID.DispenserCleaning:
                    return TranslationController.tr("Purging and cleaning the dispenser", this);

                case ChapterID.DispenserCameraOffset:
                    // The camera-offset chapter title refers to the vision system. Its long
                    // heading describes the offset between the camera tip and the dispensing tip.
                    return TranslationController.tr("Dispenser vision system offset", this);

                case ChapterID.DispensePreparationFinished:
                    return TranslationController.tr("Dispenser preparation complete", this);

                case ChapterID.DPMountBoard:
                    // The DPMountBoard title is "Mount the board". GetImage gives the DPMountBoard
                    // section the same MountMaterial picture as the material-mounting sections.
                    return TranslationController.tr("Mount the board", this);

                case ChapterID.SelectDrillToolpath1:
                    // The centring chapters come in pairs: select a drill code, then move
                    // manually, once for point 1 and once for point 2. Each of the four has its
                    // own key.
                    return TranslationController.tr("Center with drill code 1", this);

                case ChapterID.ManualMoveCenter1:
                    return TranslationController.tr("Manual dot center1", this);

                case ChapterID.SelectDrillToolpath2:
                    return TranslationController.tr("Center with drill code 2", this);

                case ChapterID.ManualMoveCenter2:
                    return TranslationController.tr("Manual dot center2", this);

                // This chapter reuses the service-area wording for the board height profile.
                // Changing the string here does not affect ServiceAreaHeightProfile.
                case ChapterID.BoardHeightProfile:
                    return TranslationController.tr("Service area height profile", this);

                case ChapterID.CheckDropSize:
                    // CheckDropSize, ProcessDispensing and DispenseProcessFinished end the
                    // dispensing run. Only DispenseProcessFinished has no picture of its own in
                    // GetImage.
                    return TranslationController.tr("Check drop size", this);

                case ChapterID.ProcessDispensing:
                    return TranslationController.tr("Dispense the board", this);

                case ChapterID.DispenseProcessFinished:
                    return TranslationController.tr("Complete dispensing", this);

				// GALDELIOScanControl
                case ChapterID.LSCDescription:
                    // The ScanControl chapters are titled by product name, then "Checking", then a
                    // shared completion title.
                    return TranslationController.tr("GALDELIO ScanControl", this);

                case ChapterID.LSCCheck:
                    return TranslationController.tr("Checking", this);

                case ChapterID.LSCFinishedOK:
                    return TranslationController.tr("Completed", this);

                // Success and failure share the short title "Completed". The outcome shows only in
                // GetTitelLong.
                case ChapterID.LSCFinishedFail:
                    return TranslationController.tr("Completed", this);

                // Import
                case ChapterID.DPNode1:

                default:
                    // Both DPNode1 and any ChapterID with no case arrive here. For example,
                    // GetTitel(ChapterID.DPNode1) drops through its empty label and returns the
                    // "Not programmed" text.
                    return TranslationController.tr("Not programmed", this);
            }
        }

        /// <summary>
        /// Returns the longer chapter heading. It mirrors GetTitel case for case, and some chapters
        /// vary with the machine settings.
        /// </summary>
        public string GetTitelLong(ChapterID theChapter)
        {
            // Only the three mount-material chapters branch on a machine setting. Every other case
            // returns one fixed key, apart from ConnectSteps, which passes the machine messages
            // object to tr.
            switch (theChapter)
            {
                // Connect
                case ChapterID.Connect:
                    // The {0} placeholder is left in the text, to be filled with the machine name.
                    return TranslationController.tr("Connect the {0} machine correctly and completely", this);

                case ChapterID.ConnectSteps:
                    // This uses the same second argument as the ConnectSteps case in GetTitel, but
                    // a different key, which ends in "- steps".
                    return TranslationController.tr("Connect {0} - steps", GALDELIO.CPro2DBase.UI.UILogicController.Instance2DBase.MachineController.MachineMessages);

                case ChapterID.Machine:
                    // The Machine heading keeps a {0} placeholder, like Connect above. The short
                    // Machine title in GetTitel has none.
                    return TranslationController.tr("Setup the {0} machine", this);

                case ChapterID.Options:
                    // The Options chapter is headed "Optional devices". The three option sections
                    // it offers get their captions and names from GetButtonText and GetInfoText.
                    return TranslationController.tr("Optional devices", this);

                case ChapterID.Tools:
                    return TranslationController.tr("Materials", this);

                case ChapterID.DispenserTools:
                    return TranslationController.tr("Dispenser", this);

                case ChapterID.Plating:
                    return TranslationController.tr("Plating", this);

                case ChapterID.Multilayer:
                    return TranslationController.tr("Multilayer", this);

                case ChapterID.Finishing:
                    return TranslationController.tr("Finishing", this);

                case ChapterID.CAD:
                    // The CAD chapter heading says "CAD import", while the short title says "CAD
                    // data".
                    return TranslationController.tr("CAD import", this);

                case ChapterID.ECWsummary:
                    return TranslationController.tr("Summary", this);

                case ChapterID.ProcessType:
                    // From ProcessType to PPWfinishing, the long headings are "Select ..."
                    // prompts. The message texts in GetMessageText ask the user to choose the same
                    // things when they are missing.
                    return TranslationController.tr("Select process type", this);

                case ChapterID.SelectSides:
                    return TranslationController.tr("Select number of sides", this);

                case ChapterID.Layers:
                    return TranslationController.tr("Select number of layers", this);

                case ChapterID.Substrate:
                    return TranslationController.tr("Select substrate material", this);

                case ChapterID.PPWplating:
                    return TranslationController.tr("Select platting technology", this);

                case ChapterID.PPWfinishing:
                    return TranslationController.tr("Select finishing technology", this);

                case ChapterID.PPWsummary:
                    // PPWsummary is headed "Summary of data entered". GetInfoText returns an empty
                    // string for the PPWsummary section.
                    return TranslationController.tr("Summary of data entered", this);

                // Board production
                case ChapterID.BoardProductionStartup:
                    // The board-production long headings begin here. Through ContourRouting, none
                    // of them depends on settings.
                    return TranslationController.tr("Prepare machine for board production", this);

                case ChapterID.DrillFiducial:
                    return TranslationController.tr("Drill through the fiducial marks drilling", this);

                case ChapterID.MillingTop:
                    // These routing headings repeat the short titles word for word. Changing one
                    // string here without the matching one in GetTitel creates a new key.
                    return TranslationController.tr("Insulating routing top", this);

                case ChapterID.MillingLayer2:
                    return TranslationController.tr("Insulating routing layer 2", this);

                case ChapterID.MillingLayer3:
                    return TranslationController.tr("Insulating routing layer 3", this);

                case ChapterID.MillingLayer4:
                    return TranslationController.tr("Insulating routing layer 4", this);

                case ChapterID.MillingLayer5:
                    return TranslationController.tr("Insulating routing layer 5", this);

                case ChapterID.MillingLayer6:
                    return TranslationController.tr("Insulating routing layer 6", this);

                case ChapterID.MillingLayer7:
                    return TranslationController.tr("Insulating routing layer 7", this);

                case ChapterID.MillingBottom:
                    return TranslationController.tr("Insulating routing bottom", this);

                case ChapterID.MillingTextTop:
                    return TranslationController.tr("Texts insulating routing top", this);

                case ChapterID.MillingTextLayer2:
                    return TranslationController.tr("Texts insulating routing layer 2", this);

                case ChapterID.MillingTextLayer3:
                    return TranslationController.tr("Texts insulating routing layer 3", this);

                case ChapterID.MillingTextLayer4:
                    return TranslationController.tr("Texts insulating routing layer 4", this);

                case ChapterID.MillingTextLayer5:
                    return TranslationController.tr("Texts insulating routing layer 5", this);

                case ChapterID.MillingTextLayer6:
                    return TranslationController.tr("Texts insulating routing layer 6", this);

                case ChapterID.MillingTextLayer7:
                    return TranslationController.tr("Texts insulating routing layer 7", this);

                case ChapterID.MillingTextBottom:
                    return TranslationController.tr("Texts insulating routing bottom", this);

                case ChapterID.Milling3DToolpath:
                    // This is the only routing heading with no side or layer.
                    return TranslationController.tr("Insulating routing", this);

                case ChapterID.Milling25DBottom:
                    return TranslationController.tr("Insulating routing bottom", this);

                case ChapterID.Milling25DTop:
                    return TranslationController.tr("Insulating routing top", this);

                case ChapterID.Process25DBottom:
                    return TranslationController.tr("Contour routing bottom", this);

                case ChapterID.Process25DTop:
                    return TranslationController.tr("Contour routing top", this);

                case ChapterID.DrillingPlated:
                    // The drilling headings spell out "through holes". The short titles in
                    // GetTitel use shorter keys.
                    return TranslationController.tr("Drilling plated through holes", this);

                case ChapterID.DrillingUnplated:
                    return TranslationController.tr("Drilling unplated through holes", this);

                case ChapterID.ReadFiducialsTop:
                    // Every fiducial heading repeats the full sentence and changes only the side
                    // or layer at the end, which makes eight separate keys.
                    return TranslationController.tr("Identify fiducial marks and determine the shift/rotation top", this);

                case ChapterID.ReadFiducialLayer2:
                    return TranslationController.tr("Identify fiducial marks and determine the shift/rotation layer 2", this);

                case ChapterID.ReadFiducialLayer3:
                    return TranslationController.tr("Identify fiducial marks and determine the shift/rotation layer 3", this);

                case ChapterID.ReadFiducialLayer4:
                    return TranslationController.tr("Identify fiducial marks and determine the shift/rotation layer 4", this);

                case ChapterID.ReadFiducialLayer5:
                    return TranslationController.tr("Identify fiducial marks and determine the shift/rotation layer 5", this);

                case ChapterID.ReadFiducialLayer6:
                    return TranslationController.tr("Identify fiducial marks and determine the shift/rotation layer 6", this);

                case ChapterID.ReadFiducialLayer7:
                    return TranslationController.tr("Identify fiducial marks and determine the shift/rotation layer 7", this);

                case ChapterID.ReadFiducialsBottom:
                    return TranslationController.tr("Identify fiducial marks and determine the shift/rotation bottom", this);

                case ChapterID.ReadTopographyTop:
                case ChapterID.ReadTopographyLayer2:
                case ChapterID.ReadTopographyLayer3:
                case ChapterID.ReadTopographyLayer4:
                case ChapterID.ReadTopographyLayer5:
                case ChapterID.ReadTopographyLayer6:
                case ChapterID.ReadTopographyLayer7:
                case ChapterID.ReadTopographyBottom:
                    // All topography chapters share this heading, as they share the shorter title
                    // in GetTitel.
                    return TranslationController.tr("Measure the height profile of fiducial marks first", this);

                // Material mounting/MaterialPreparing
                case ChapterID.ThroughHolePlating:
                    // From ThroughHolePlating to BoardProductionFinished, each long heading is the
                    // same key as the short title, so one translation serves both methods.
                    return TranslationController.tr("Finish through hole plating", this);

                case ChapterID.ApplyProtectionFilm:
                    return TranslationController.tr("Apply protection film", this);

                case ChapterID.ProcessProConduct:
                    return TranslationController.tr("Apply ProConduct", this);

                case ChapterID.ProcessEasyContac:
                    return TranslationController.tr("Apply EasyContac", this);

                case ChapterID.PressLayerTop_Bottom:
                    return TranslationController.tr("Press layer top-bottom", this);

                case ChapterID.PressLayer2_Layer7:
                    return TranslationController.tr("Press layer 2-7", this);

                case ChapterID.PressLayer3_Layer6:
                    return TranslationController.tr("Press layer 3-6", this);

                case ChapterID.PressLayer2_Layer5:
                    return TranslationController.tr("Press layer 2-5", this);

                case ChapterID.PressAllLayer:
                    return TranslationController.tr("Press all layers", this);

                case ChapterID.ContourRouting:
                    return TranslationController.tr("Complete contour routing", this);

                case ChapterID.BoardProductionFinished:
                    return TranslationController.tr("Finished", this);

                // LaminatStructuring
                case ChapterID.MountMaterial:
                    // Reads the vacuum-table setting on every call, so a settings change shows the
                    // next time the page is built. The same check also appears for
                    // MountMaterialTop, MountMaterialBottom and the MountMaterial info text. Keep
                    // them in step.
                    if (GALDELIO.Pritalio.UI.UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.PritalioSettings.IsVacuumTableMounted)
                        return TranslationController.tr("Measure material thickness", this);
                    else
                        return TranslationController.tr("Place the material on the vacuum table correctly and align it precisely", this);

                case ChapterID.DismountMaterial:
                    // The dismount heading adds "completed" to the short title's wording. It does
                    // not read the vacuum-table setting, unlike the mount cases around it.
                    return TranslationController.tr("Remove the completed material over vacuum table", this);

                // Same vacuum-table switch as MountMaterial, worded for the top side.
                case ChapterID.MountMaterialTop:
                    if (GALDELIO.Pritalio.UI.UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.PritalioSettings.IsVacuumTableMounted)
                        return TranslationController.tr("Measure the thickness of the top material", this);
                    else
                        return TranslationController.tr("Position the top material correctly", this);

                // Same vacuum-table switch, worded for the flipped bottom side.
                case ChapterID.MountMaterialBottom:
                    if (GALDELIO.Pritalio.UI.UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.PritalioSettings.IsVacuumTableMounted)
                        return TranslationController.tr("Turn the material and measure its thickness", this);
                    else
                        return TranslationController.tr("Turn the material and position it correctly", this);

                case ChapterID.FlipMaterial:
                    // FlipMaterial's long heading has no task number, unlike its short title
                    // "[task 2]".
                    return TranslationController.tr("Turn the core", this);

                // Dispensing
                case ChapterID.Dispense:
                    return TranslationController.tr("Dispense", this);

                case ChapterID.MaterialSettings:
                    // MaterialSettings, MarkingDrills and Placement have plain headings.
                    // MarkingDrills is one of the sections that GetImage shows with the
                    // question-mark picture.
                    return TranslationController.tr("Make the necessary settings for the material", this);

                case ChapterID.MarkingDrills:
                    return TranslationController.tr("Drill through the hole for the positioning marks", this);

                case ChapterID.Placement:
                    return TranslationController.tr("Positioning", this);

                case ChapterID.MountLaminat:
                    // MountLaminat and DPMountBoard below return the same key, so the two chapters
                    // share one translated heading.
                    return TranslationController.tr("Position the substrate above the vacuum tray correctly and also align it precisely", this);

                case ChapterID.PrepareCore:
                    return TranslationController.tr("Prepare the substrate for dispensing", this);

                case ChapterID.PrepareLaminatTop:
                    // The two laminate preparation chapters have the same short title in GetTitel.
                    // Here they differ only by the trailing "top" or "bottom".
                    return TranslationController.tr("Prepare the substrate for dispensing top", this);

                case ChapterID.PrepareLaminatBottom:
                    return TranslationController.tr("Prepare the substrate for dispensing bottom", this);

                // Dispenser 
                case ChapterID.DPWStartUp:
                    // The DPWStartUp heading mentions settings for the dispensing tip. Its picture
                    // list, from GetImageList, shows the cartridge and the dispenser.
                    return TranslationController.tr("Starting up and determining the settings for the dispensing tip", this);

                case ChapterID.MountDispenser:
                    return TranslationController.tr("Mount dispenser", this);

                case ChapterID.DefineServiceArea:
                    return TranslationController.tr("Loading and spitting the material to check the beginning and end", this);

                case ChapterID.SetServiceAreaPosition:
                    return TranslationController.tr("It is necessary to manually move the dispensing tip directly above the service area", this);

                case ChapterID.ServiceAreaHeightProfile:
                    // This heading describes measuring both the tip and the service-area surface
                    // to find the gap. The short title is only "Service area height profile".
                    return TranslationController.tr("It will measure the exact height of the dispensing tip and the surface of the service area to determine the optimal distance (gap)", this);

                case ChapterID.DispenseTipHeight:
                    return TranslationController.tr("Automatic determination the height profile and the optimal distance (gap)", this);

                case ChapterID.DispenserPreCleaning:
                case ChapterID.DispenserCleaning:
                    // Pre-cleaning and cleaning share this heading, as they do in GetTitel. The
                    // shared comment there explains how they are told apart.
                    return TranslationController.tr("Purging and cleaning the dispenser", this);

                case ChapterID.DispenserCameraOffset:
                    // The camera-offset heading is one of several that begin "It is necessary to".
                    // These describe steps the user must take by hand or in the software.
                    return TranslationController.tr("It is necessary to determine the position offset between the camera tip and the dispensing tip", this);

                case ChapterID.DispensePreparationFinished:
                    return TranslationController.tr("Preparation of the dispenser complete", this);

                case ChapterID.DPMountBoard:
                    return TranslationController.tr("Position the substrate above the vacuum tray correctly and also align it precisely", this);

                case ChapterID.SelectDrillToolpath1:
                    // SelectDrillToolpath1 and SelectDrillToolpath2 have parallel headings that
                    // differ in their bracketed center point, so each is its own key.
                    return TranslationController.tr("It is necessary to use the software to assign the drilling tool code, in order to find the first drilling needle (1st center point)", this);

                case ChapterID.ManualMoveCenter1:
                    // The manual-move headings name the 1st and 2nd center markers. GetImage shows
                    // both with one ManualMoveCenter picture.
                    return TranslationController.tr("Move the dispensing tip directly at the 1st center marker of the substrate manually", this);

                case ChapterID.SelectDrillToolpath2:
                    return TranslationController.tr("It is necessary to use the software to assign the drilling tool code, in order to find the first drilling needle (2nd center point)", this);

                case ChapterID.ManualMoveCenter2:
                    return TranslationController.tr("Move the dispensing tip directly at the 2nd center marker of the substrate manually", this);

                case ChapterID.BoardHeightProfile:
                    // BoardHeightProfile's long heading is about the substrate. Its short title in
                    // GetTitel reuses the service-area wording.
                    return TranslationController.tr("Automatic determination the height profile of the substrate to find the optimal machining profile", this);

                case ChapterID.CheckDropSize:
                    return TranslationController.tr("Check the drop size at the service area", this);

                case ChapterID.ProcessDispensing:
                    return TranslationController.tr("Dispense the substrate", this);

                case ChapterID.DispenseProcessFinished:
                    // DispenseProcessFinished ends the dispensing chapters. The ScanControl
                    // chapters follow.
                    return TranslationController.tr("Dispensing complete", this);

				// GALDELIOScanControl
                case ChapterID.LSCDescription:
                    // The long ScanControl headings tell success and failure apart. The short
                    // titles for both outcomes are "Completed".
                    return TranslationController.tr("Measure the amount of dispensed paste using the GALDELIO ScanControl software", this);

                case ChapterID.LSCCheck:
                    return TranslationController.tr("Wait until the software has calculated the areas properly", this);

                case ChapterID.LSCFinishedOK:
                    return TranslationController.tr("The measurement was completed successfully", this);

                case ChapterID.LSCFinishedFail:
                    return TranslationController.tr("The measurement failed", this);

                // Import toolpath
                case ChapterID.DPNode1:

                default:
                    // DPNode1 and unmapped chapters both return "Not programmed", the same key
                    // that GetTitel uses for them.
                    return TranslationController.tr("Not programmed", this);
            }
        }

        /// <summary>
        /// Returns the button caption for a section. A section mapped to a standard tool first
        /// takes the name from the tool library, and only otherwise uses the fixed texts below.
        /// </summary>
        public string GetButtonText(SectionID aSection)
        {
            StandardTools aTool;
            // classID starts empty and is only read inside the branch that sets it from the map.
            // When the map lookup fails, it plays no part.
            string classID = "";

            // If TryGetValue fails, aTool is left at its default value and is not used. Control
            // goes straight to the switch.
            if (SectionToEnum.SectionIdToStandardTools.TryGetValue(aSection, out aTool))
            {
                // The standard tool is turned into the ClassID string that the catalogue uses. The
                // comparison below uses C# string ==, which is an exact, case-sensitive match.
                classID = StandardToolIDs.ToolToClassID(aTool);
                // The first catalogue entry with a matching ClassID wins. If nothing matches, the
                // fixed text below is used, even for sections mapped to a tool.
                foreach (ToolClass tools in GALDELIO.Core.UI.OperationTools.LibraryCatalogTools)
                {
                    if (tools.ClassID == classID)
                    {
                        // The catalogue Name is returned as stored and does not pass through tr,
                        // unlike every fixed caption in the switch below. For example, a section
                        // mapped to a tool whose ClassID matches the second catalogue entry
                        // returns that entry's Name, and the switch is never reached.
                        return tools.Name;
                    }
                }
            }

            // Control reaches this switch only when the section has no entry in the tool map, or
            // when no catalogue entry carries its ClassID.
            switch (aSection)
            {
                case SectionID.VacuumTable:
                    // For the three option sections, the caption is a full explanatory sentence
                    // and the short name comes from GetInfoText. Most other sections work the
                    // other way round.
                    return TranslationController.tr("If 'automatically' is used to set up the vacuum table, an additional menu will allow the thickness of the core to be entered on the next wizard page.", this);

                case SectionID.Camera:
                    return TranslationController.tr("The camera can recognise fiducial marks and therefore automatically align materials.", this);

                case SectionID.Dispenser:
                    return TranslationController.tr("The dispenser can apply solder paste, solder resist or polymer thick film.", this);

                case SectionID.AllTools:
                    // AllTools, Toolset and RFToolset have fixed captions here. These show only if
                    // the catalogue lookup above has not already returned a tool name for them.
                    return TranslationController.tr("All tools", this);

                case SectionID.Toolset:
                    return TranslationController.tr("Toolset", this);

                case SectionID.RFToolset:
                    return TranslationController.tr("RF toolset", this);

                // The {0} placeholder stays in the translated text, to be filled with a machine
                // name.
                case SectionID.ConnectMachine:
                    return TranslationController.tr("Connecting to {0}", this);

                // All machine sections share one "Connect2 {0}" caption. The machine is told apart
                // by GetInfoText and GetImage, not by this text.
                case SectionID.E33:
                    return TranslationController.tr("Connect2 {0}", this);

                case SectionID.S43:
                    return TranslationController.tr("Connect2 {0}", this);

                case SectionID.S63:
                    return TranslationController.tr("Connect2 {0}", this);

                case SectionID.S103:
                    return TranslationController.tr("Connect2 {0}", this);

                case SectionID.H103:
                    return TranslationController.tr("Connect2 {0}", this);

                case SectionID.PW104:
                    return TranslationController.tr("Connect2 {0}", this);

                case SectionID.E34:
                    return TranslationController.tr("Connect2 {0}", this);

                case SectionID.E44:
                    return TranslationController.tr("Connect2 {0}", this);

                case SectionID.H100:
                    return TranslationController.tr("Connect2 {0}", this);

                case SectionID.X60:
                    return TranslationController.tr("Connect2 {0}", this);

                case SectionID.ProMask:
                    // Finishing products are captioned with product names and model numbers. The
                    // section named ZelPrintLT300 is captioned "ZelFlex 5030", its info text says
                    // "ZelFlex", and its picture is ZelPrint.
                    return TranslationController.tr("ProMask 100", this);

                case SectionID.ProLegend:
                    return TranslationController.tr("ProLegend 3000", this);

                case SectionID.ZelPrintLT300:
                    return TranslationController.tr("ZelFlex 5030", this);

                case SectionID.ProConduct:
                    return TranslationController.tr("ProConduct", this);

                case SectionID.MiniContacRS:
                    return TranslationController.tr("MiniContac RS", this);

                case SectionID.Contac:
                    return TranslationController.tr("ContacRS", this);

                case SectionID.EasyContac:
                    return TranslationController.tr("EasyContac", this);

                case SectionID.OtherPlating:
                    // The plating caption for the Other and None choices uses the word "paste".
                    // GetInfoText says "Other plating" and "No plating", and GetImage shows the
                    // Unknown and None pictures.
                    return TranslationController.tr("Other paste", this);

                case SectionID.NonePlating:
                    return TranslationController.tr("None paste", this);

                case SectionID.MultiPress:
                    // The press choices mirror the plating ones: one named press, Other and None.
                    // GetImage maps them to MultiPressS, Unknown and None.
                    return TranslationController.tr("Multi-layer press", this);

                case SectionID.OtherPress:
                    return TranslationController.tr("Other press", this);

                case SectionID.NonePress:
                    return TranslationController.tr("None press", this);

                case SectionID.Eagle:
                    // The caption for the Eagle section reads "As CAM data". The section name does
                    // not appear in the text shown.
                    return TranslationController.tr("As CAM data", this);

                case SectionID.AltiumDesigner:
                    return TranslationController.tr("As Altium data", this);

                case SectionID.Target:
                    return TranslationController.tr("As Target3001 data", this);

                case SectionID.CR5000:
                    return TranslationController.tr("As CR5000 data", this);

                case SectionID.UnknownCad:
                    // UnknownCad has its own "Unknown source" caption, which is different from the
                    // "Unknown software" default at the end of this switch.
                    return TranslationController.tr("Unknown source", this);

                // Tip sizes are shown as literal millimetre captions. They pass through tr so that
                // translators can still change the format.
                case SectionID.Dispenser_026:
                    return TranslationController.tr("0.26 mm", this);

                case SectionID.Dispenser_043:
                    return TranslationController.tr("0.43 mm", this);

                case SectionID.Dispenser_062:
                    return TranslationController.tr("0.62 mm", this);

                case SectionID.Dispenser_092:
                    return TranslationController.tr("0.92 mm", this);

                case SectionID.Dispenser_122:
                    return TranslationController.tr("1.22 mm", this);

                case SectionID.Dispenser_161:
                    // Six tip sizes are listed, from 0.26 to 1.61 mm. GetInfoText and GetImage
                    // have no cases for them, so they show "No description" and the Unknown
                    // picture.
                    return TranslationController.tr("1.61 mm", this);

                // ProcessType
                case SectionID.TypePcbMode:
                    // The process-type captions put the mode in brackets. GetInfoText gives the
                    // longer explanation, and GetImage gives the ProcessModePcb or ProcessMode25D
                    // picture.
                    return TranslationController.tr("2D Process (2D)", this);

                case SectionID.Type25DMode:
                    return TranslationController.tr("2.5D Process (2.5D)", this);

                // Sides
                case SectionID.SingleSided_Bottom:
                    return TranslationController.tr("Bottom single-sided", this);

                case SectionID.SingleSided_Top:
                    return TranslationController.tr("Top single-sided", this);

                case SectionID.DoubleSide:
                    return TranslationController.tr("Double-sided", this);

                case SectionID.SingleCore4Layer:
                    // Each layer count has two captions: "Single core" and "Core and
                    // double-sided". GetImage uses SingleCore pictures for the first and, from 6
                    // layers up, MultiCore pictures for the second.
                    return TranslationController.tr("Single core 4 layer", this);

                case SectionID.DoubleCore4Layer:
                    return TranslationController.tr("Core and double-sided 4 layer", this);

                case SectionID.SingleCore6Layer:
                    return TranslationController.tr("Single core 6 layer", this);

                case SectionID.DoubleCore6Layer:
                    return TranslationController.tr("Core and double-sided 6 layer", this);

                case SectionID.SingleCore8Layer:
                    return TranslationController.tr("Single core 8 layer", this);

                case SectionID.DoubleCore8Layer:
                    return TranslationController.tr("Core and double-sided 8 layer", this);

                case SectionID.Process25DBottom:
                    // These 2.5D side captions are short: Bottom, Top and Both side. The chapters
                    // with the same enum names are titled as contour routing in GetTitel.
                    return TranslationController.tr("Bottom", this);

                case SectionID.Process25DTop:
                    return TranslationController.tr("Top", this);

                case SectionID.Process25DDouble:
                    return TranslationController.tr("Both side", this);


                // Material
                case SectionID.MaterialCEM1FR3:
                    // Each material has a caption here, a description in GetInfoText and a picture
                    // in GetImage. A material missing from all three would show "Unknown
                    // software", "No description" and the Unknown picture.
                    return TranslationController.tr("CEM 1 / FR 3", this);

                case SectionID.MaterialFR4FR5:
                    return TranslationController.tr("FR 4 / FR 5", this);

                case SectionID.MaterialRO4000:
                    return TranslationController.tr("RO 4000", this);

                case SectionID.MaterialCeramic:
                    return TranslationController.tr("PTFE Ceramic filled", this);

                case SectionID.MaterialPolyimide:
                    return TranslationController.tr("Capton, Polyimid", this);

                case SectionID.MaterialAluminium6012:
                    return TranslationController.tr("Aluminium 6012", this);

                case SectionID.MaterialAluminium5083:
                    return TranslationController.tr("Aluminium5083", this);

                case SectionID.MaterialPOM:
                    return TranslationController.tr("POM", this);

                case SectionID.MaterialPertinex:
                    return TranslationController.tr("Pertinex", this);

                case SectionID.None:
                    // SectionID.None gets a real "None" caption here and in GetInfoText. GetImage
                    // has no case for it, so its picture is Unknown.
                    return TranslationController.tr("None", this);

                // Any section without a caption, including tool sections missing from the library,
                // ends up here.
                default:
                    return TranslationController.tr("Unknown software", this);
            }
        }

        /// <summary>
        /// Returns the descriptive text under a section's button or picture. Sections without a
        /// case get "No description".
        /// </summary>
        public string GetInfoText(SectionID aSection)
        {
            // This switch does no tool-library lookup. Apart from the MountMaterial section, the
            // text depends only on the section value.
            switch (aSection)
            {
                // Machine
                case SectionID.ConnectMachine:
                    // The machine sections follow. Each returns a literal key that includes its
                    // model code.
                    return TranslationController.tr("Connect the machine to the computer", this);

                case SectionID.E33:
                    // The model code is written into the key, not formatted from the enum value,
                    // so a new machine section needs its own case here as well as in GetButtonText
                    // and GetImage.
                    return TranslationController.tr("Machine E33", this);

                case SectionID.S43:
                    return TranslationController.tr("Machine S43", this);

                case SectionID.S63:
                    return TranslationController.tr("Machine S63", this);

                case SectionID.S103:
                    return TranslationController.tr("Machine S103", this);

                case SectionID.H103:
                    return TranslationController.tr("Machine H103", this);

                case SectionID.H100:
                    return TranslationController.tr("Machine H100", this);

                case SectionID.PW104:
                    return TranslationController.tr("Machine PW104", this);

                case SectionID.E34:
                    return TranslationController.tr("Machine E34", this);

                case SectionID.E44:
                    return TranslationController.tr("Machine E44", this);

                case SectionID.X60:
                    return TranslationController.tr("Machine X60", this);

                // Options
                case SectionID.VacuumTable:
                    // The three option sections get short names here. GetButtonText gives them
                    // full-sentence captions.
                    return TranslationController.tr("Vacuum table", this);

                case SectionID.Camera:
                    return TranslationController.tr("Camera", this);

                case SectionID.Dispenser:
                    return TranslationController.tr("Dispenser", this);

                // Tools
                case SectionID.ToolsetIMG:
                    // The IMG tool sections have info texts and pictures but no caption case.
                    // GetButtonText gives them "Unknown software" unless the tool map and
                    // catalogue supply a name.
                    return TranslationController.tr("Toolset", this);

                case SectionID.MicroCutterIMG:
                    return TranslationController.tr("Micro cutter", this);

                case SectionID.EndMillIMG:
                    return TranslationController.tr("End mill", this);

                case SectionID.ContourRouterIMG:
                    return TranslationController.tr("Contour router", this);

                case SectionID.SpiralDrillIMG:
                    return TranslationController.tr("Spiral drill", this);

                case SectionID.DispenserIMG:
                    return TranslationController.tr("Dispensing tip", this);

                case SectionID.AllToolsIMG:
                    return TranslationController.tr("All tools", this);

                // Plating
                case SectionID.ProConduct:
                    // The plating sections are described as "Plating with" plus a product. Their
                    // button captions give only the product name.
                    return TranslationController.tr("Plating with ProConduct", this);

                case SectionID.MiniContacRS:
                    return TranslationController.tr("Plating with MiniContac RS", this);

                case SectionID.Contac:
                    return TranslationController.tr("Plating with ContacRS", this);

                case SectionID.EasyContac:
                    return TranslationController.tr("Plating with EasyContac", this);

                case SectionID.OtherPlating:
                    return TranslationController.tr("Other plating", this);

                case SectionID.NonePlating:
                    return TranslationController.tr("No plating", this);

                // Multilayer
                case SectionID.MultiPress:
                    // MultiPress and OtherPress have the same text here as their button captions.
                    // NonePress reads "No press" here and "None press" there.
                    return TranslationController.tr("Multi-layer press", this);

                case SectionID.OtherPress:
                    return TranslationController.tr("Other press", this);

                case SectionID.NonePress:
                    return TranslationController.tr("No press", this);

                // Finishing
                case SectionID.ProMask:
                    // Each finishing description adds "Finishing with" to a product name. The
                    // picture names in GetImage differ from the texts for ZelPrintLT300.
                    return TranslationController.tr("Finishing with ProMask", this);

                case SectionID.ProLegend:
                    return TranslationController.tr("Finishing with ProLegend", this);

                case SectionID.ZelPrintLT300:
                    return TranslationController.tr("Finishing with ZelFlex", this);

                // The summary pages return an empty string on purpose, so that no description line
                // is shown. Other unmapped sections get "No description".
                case SectionID.ECWsummary:
                    return string.Empty;

                // ProcessType
                case SectionID.TypePcbMode:
                    // The two process-mode descriptions are longer than their captions. The 2D one
                    // gives two-layer boards as its example.
                    return TranslationController.tr("2D process mode (e.g. 2 layer boards).", this);

                case SectionID.Type25DMode:
                    return TranslationController.tr("2.5D process mode, 3-dimensional structures from top and bottom.", this);

                // Sides
                case SectionID.SingleSided_Bottom:
                    // The single-sided, double-sided and 2.5D side sections share three sentences:
                    // bottom, top, or top and bottom. Any section that works from both sides gets
                    // the third.
                    return TranslationController.tr("Insulating routing or drilling from the bottom.", this);

                case SectionID.SingleSided_Top:
                    return TranslationController.tr("Insulating routing or drilling from the top.", this);

                case SectionID.DoubleSide:
                    return TranslationController.tr("Insulating routing or drilling from the top and bottom.", this);

                // Every multilayer option shares the double-sided description. The layer count is
                // shown only by the caption and picture.
                case SectionID.SingleCore4Layer:
                    return TranslationController.tr("Insulating routing or drilling from the top and bottom.", this);

                case SectionID.DoubleCore4Layer:
                    return TranslationController.tr("Insulating routing or drilling from the top and bottom.", this);

                case SectionID.SingleCore6Layer:
                    return TranslationController.tr("Insulating routing or drilling from the top and bottom.", this);

                case SectionID.DoubleCore6Layer:
                    return TranslationController.tr("Insulating routing or drilling from the top and bottom.", this);

                case SectionID.SingleCore8Layer:
                    return TranslationController.tr("Insulating routing or drilling from the top and bottom.", this);

                case SectionID.DoubleCore8Layer:
                    return TranslationController.tr("Insulating routing or drilling from the top and bottom.", this);

                case SectionID.Process25DBottom:
                    // The 2.5D side sections reuse the three 2D side sentences, so their
                    // translations are shared with SingleSided_Bottom, SingleSided_Top and
                    // DoubleSide.
                    return TranslationController.tr("Insulating routing or drilling from the bottom.", this);

                case SectionID.Process25DTop:
                    return TranslationController.tr("Insulating routing or drilling from the top.", this);

                case SectionID.Process25DDouble:
                    return TranslationController.tr("Insulating routing or drilling from the top and bottom.", this);


                // Material
                case SectionID.MaterialCEM1FR3:
                    // These material strings are verbatim literals. They contain no backslashes,
                    // so the @ prefix leaves them identical to ordinary literals.
                    return TranslationController.tr(@"Glass fiber and epoxy resin, with paper", this);

                case SectionID.MaterialFR4FR5:
                    return TranslationController.tr(@"Glass fiber and epoxy resin, without paper", this);

                case SectionID.MaterialRO4000:
                    return TranslationController.tr(@"Base material preferred for RF applications", this);

                case SectionID.MaterialCeramic:
                    // The thickness range is display text only. Nothing in this class compares a
                    // material thickness against it.
                    return TranslationController.tr(@"Semi-finished product, thickness 0.127 up to 3 mm, ideal for RF applications", this);

                case SectionID.MaterialPolyimide:
                    return TranslationController.tr(@"Base material used for flexible circuit boards", this);

                case SectionID.MaterialAluminium6012:
                    // The alloy designations are written literally into the keys. The two
                    // aluminium sections also have separate pictures, MaterialAlu6012 and
                    // MaterialAlu5083.
                    return TranslationController.tr(@"Material (AW-6012 / AlMgSi0.6) anodised black", this);

                case SectionID.MaterialAluminium5083:
                    return TranslationController.tr(@"Material (AW-5083 / EN AW-5083 / AlMg4.5Mn0.7) anodized black", this);

                case SectionID.MaterialPOM:
                    return TranslationController.tr(@"Plastic board used for clamping shell brackets, etc.", this);

                case SectionID.MaterialPertinex:
                    return TranslationController.tr(@"Can be used as a vacuum mask", this);

                case SectionID.PPWsummary:
                    return string.Empty;

                // Material mounting
                case SectionID.MountMaterial:
                    // Uses the same vacuum-table check as GetTitelLong, so the description matches
                    // the chapter heading.
                    if (GALDELIO.Pritalio.UI.UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.PritalioSettings.IsVacuumTableMounted)
                        return TranslationController.tr("Measure the material thickness", this);
                    else
                        return TranslationController.tr("Place the material and align it precisely", this);

                case SectionID.DismountMaterial:
                    // DismountMaterial and ApplyProtectionFilm have fixed descriptions. MountTop,
                    // MountBottom, FlipMaterial and MountLaminat have no case here and fall to "No
                    // description".
                    return TranslationController.tr("Remove the material from the vacuum table", this);

                case SectionID.ApplyProtectionFilm:
                    return TranslationController.tr("Apply the protection film", this);

                // DispenserProcess
                case SectionID.DPWStartUp:
                    // The dispenser-process descriptions start here. Each is a short imperative
                    // that restates the chapter's long heading.
                    return TranslationController.tr("Prepare the dispenser", this);

                case SectionID.MountDispenser:
                    return TranslationController.tr("Mount the dispenser", this);

                case SectionID.DefineServiceArea:
                    return TranslationController.tr("Load and spit the material", this);

                case SectionID.SetServiceAreaPosition:
                    return TranslationController.tr("Move manually above the service area", this);

                case SectionID.ServiceAreaHeightProfile:
                    return TranslationController.tr("Measure the height profile of the service area", this);

                case SectionID.DispenseTipHeight:
                    return TranslationController.tr("Determine the height of the dispensing tip", this);

                // Both cleaning sections share one description, as they do in the titles and
                // pictures.
                case SectionID.DispenserPreCleaning:
                case SectionID.DispenserCleaning:
                    return TranslationController.tr("Purge and clean the dispenser", this);

                case SectionID.DispenserCameraOffset:
                    return TranslationController.tr("Determine the offset between camera and dispensing tip", this);

                case SectionID.DispensePreparationFinished:
                    return TranslationController.tr("The dispenser is prepared", this);

                case SectionID.DPMountBoard:
                    // DPMountBoard's description is "Mount the board". Its long chapter heading
                    // matches MountLaminat's instead.
                    return TranslationController.tr("Mount the board", this);

                case SectionID.SelectDrillToolpath1:
                    // The centring descriptions name the point number. The pictures differ for the
                    // two toolpath selections but not for the two manual moves.
                    return TranslationController.tr("Assign the drilling tool code for the 1st center point", this);

                case SectionID.ManualMoveCenter1:
                    return TranslationController.tr("Move to the 1st center point manually", this);

                case SectionID.SelectDrillToolpath2:
                    return TranslationController.tr("Assign the drilling tool code for the 2nd center point", this);

                case SectionID.ManualMoveCenter2:
                    return TranslationController.tr("Move to the 2nd center point manually", this);

                case SectionID.BoardHeightProfile:
                    return TranslationController.tr("Measure the height profile of the board", this);

                case SectionID.CheckDropSize:
                    return TranslationController.tr("Check the drop size", this);

                case SectionID.ProcessDispensing:
                    return TranslationController.tr("Dispense the board", this);

                case SectionID.DispenseProcessFinished:
                    // DispenseProcessFinished has a description here but shows the Unknown picture
                    // in GetImage.
                    return TranslationController.tr("Dispensing is complete", this);

                // GALDELIOScanControl
                case SectionID.LSCDescription:
                    // The ScanControl descriptions are short and separate from the headings in
                    // GetTitelLong, although both tell success and failure apart.
                    return TranslationController.tr("Measure the dispensed paste", this);

                case SectionID.LSCCheck:
                    return TranslationController.tr("Checking the measurement", this);

                case SectionID.LSCFinishedOK:
                    return TranslationController.tr("Measurement succeeded", this);

                case SectionID.LSCFinishedFail:
                    return TranslationController.tr("Measurement failed", this);

                case SectionID.None:
                    return TranslationController.tr("None", this);

                default:
                    // Any section without a case, including the dispenser tip sizes and the mount
                    // variants other than MountMaterial, ends here.
                    return TranslationController.tr("No description", this);
            }
        }

        /// <summary>
        /// Returns the picture for a section from the shared core resources. Unmapped sections get
        /// the Unknown picture, never null from this switch.
        /// </summary>
        public System.Drawing.Image GetImage(SectionID aSection)
        {
            // Each case returns a property of CoreResources.Pictures directly. This method neither
            // copies nor disposes the image, so its lifetime is whatever that resource property
            // gives.
            switch (aSection)
            {
                case SectionID.ConnectMachine:
                    // The machine pictures follow the machine sections. PW104 maps to Machine_PW,
                    // the only machine picture whose name has no model number.
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.ConnectMachine;

                case SectionID.E33:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.Machine_E33;

                case SectionID.S43:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.Machine_S43;

                case SectionID.S63:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.Machine_S63;

                case SectionID.S103:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.Machine_S103;

                case SectionID.H100:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.Machine_H100;

                case SectionID.H103:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.Machine_H103;

                case SectionID.PW104:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.Machine_PW;

                case SectionID.E34:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.Machine_E34;

                case SectionID.E44:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.Machine_E44;

                case SectionID.X60:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.Machine_X60;

                case SectionID.VacuumTable:
                    // The option pictures are Vacuum, Camera and Dispenser. These sections' texts
                    // come from GetButtonText and GetInfoText.
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.Vacuum;

                case SectionID.Camera:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.Camera;

                case SectionID.Dispenser:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.Dispenser;

                case SectionID.ToolsetIMG:
                    // The tool pictures each pick one numbered or coloured variant of a resource:
                    // EndMill_2, ContourRouter_1, SpiralDrill_15 and DispenserTip_Red.
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.Tool_Toolset;

                case SectionID.MicroCutterIMG:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.Tool_MicroCutter;

                case SectionID.EndMillIMG:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.Tool_EndMill_2;

                case SectionID.ContourRouterIMG:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.Tool_ContourRouter_1;

                case SectionID.SpiralDrillIMG:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.Tool_SpiralDrill_15;

                case SectionID.DispenserIMG:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.DispenserTip_Red;

                case SectionID.AllToolsIMG:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.Tool_AllTools;

                case SectionID.ProConduct:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.ProConduct;

                case SectionID.MiniContacRS:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.MiniContac;

                case SectionID.Contac:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.ContacRS;

                case SectionID.EasyContac:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.EasyContac;

                case SectionID.OtherPlating:
                    // Both "Other" choices, plating here and press below, show the generic Unknown
                    // picture. Both "None" choices show the None picture.
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.Unknown;

                case SectionID.NonePlating:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.None;

                case SectionID.MultiPress:
                    // The press choice uses the MultiPressS picture.
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.MultiPressS;

                case SectionID.OtherPress:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.Unknown;

                case SectionID.NonePress:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.None;

                case SectionID.ProMask:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.ProMask;

                case SectionID.ProLegend:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.ProLegend;

                case SectionID.ZelPrintLT300:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.ZelPrint;

                case SectionID.TypePcbMode:
                    // The process-mode pictures pair with the two captions "2D Process" and "2.5D
                    // Process".
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.ProcessModePcb;

                case SectionID.Type25DMode:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.ProcessMode25D;

                case SectionID.SingleSided_Bottom:
                    // Each side and layer option has its own picture. From 6 layers up, only the
                    // double-core options switch to MultiCore resources.
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.SingleSided_Bottom;

                case SectionID.SingleSided_Top:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.SingleSided_Top;

                case SectionID.DoubleSide:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.DoubleSided;

                case SectionID.SingleCore4Layer:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.SingleCore4Layer;

                case SectionID.DoubleCore4Layer:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.DoubleCore4Layer;

                case SectionID.SingleCore6Layer:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.SingleCore6Layer;

                case SectionID.DoubleCore6Layer:
                    // The double-core 6 and 8 layer options use the MultiCore pictures, while the
                    // single-core options use the SingleCore pictures.
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.MultiCore6Layer;

                case SectionID.SingleCore8Layer:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.SingleCore8Layer;

                case SectionID.DoubleCore8Layer:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.MultiCore8Layer;

                case SectionID.Process25DBottom:
                    // The 2.5D side pictures use the Process_25D resources, one each for bottom,
                    // top and double.
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.Process_25DBottom;

                case SectionID.Process25DTop:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.Process_25DTop;

                case SectionID.Process25DDouble:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.Process_25DDouble;

                // CEM1/FR3 reuses the FR4/FR5 picture. RO4000 uses the plain PTFE picture rather
                // than the ceramic one.
                case SectionID.MaterialCEM1FR3:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.FR4FR5;

                case SectionID.MaterialFR4FR5:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.FR4FR5;

                case SectionID.MaterialRO4000:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.PTFE;

                case SectionID.MaterialCeramic:
                    // The ceramic-filled material has its own PTFE_ceramic_filled picture,
                    // separate from the PTFE picture that RO4000 uses.
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.PTFE_ceramic_filled;

                case SectionID.MaterialPolyimide:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.Capton;

                case SectionID.MaterialAluminium6012:
                    // The remaining materials each have their own resource. The polyimide section
                    // maps to the Capton picture.
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.MaterialAlu6012;

                case SectionID.MaterialAluminium5083:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.MaterialAlu5083;

                case SectionID.MaterialPOM:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.MaterialPOM;

                case SectionID.MaterialPertinex:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.MaterialPertinex;


                // Material mounting
                case SectionID.MountMaterial:
                case SectionID.MountMaterialTop:
                case SectionID.MountMaterialBottom:
                case SectionID.MountLaminat:
                    // MountLaminat joins the material-mounting group, and DPMountBoard below
                    // returns the same MountMaterial picture.
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.MountMaterial;

                case SectionID.DismountMaterial:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.DismountMaterial;

                case SectionID.FlipMaterial:
                    // FlipMaterial has a picture here but no description case in GetInfoText.
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.FlipMaterial;

                case SectionID.ApplyProtectionFilm:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.ApplyProtectionFilm;

                case SectionID.BoardProductionFinished:
                    // BoardProductionFinished has its own picture. Its chapter shares the
                    // "Finished" title with the summaries.
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.BoardProductionFinished;

                // Milling, drilling, contour and dispense steps have no own picture and all show
                // the question-mark placeholder.
                case SectionID.DrillFiducial:
                case SectionID.MillingTop:
                case SectionID.MillingLayer2:
                case SectionID.MillingLayer3:
                case SectionID.MillingLayer4:
                case SectionID.MillingLayer5:
                case SectionID.MillingLayer6:
                case SectionID.MillingLayer7:
                case SectionID.MillingBottom:
                case SectionID.MillingTextTop:
                case SectionID.MillingTextLayer2:
                case SectionID.MillingTextLayer3:
                case SectionID.MillingTextLayer4:
                case SectionID.MillingTextLayer5:
                case SectionID.MillingTextLayer6:
                case SectionID.MillingTextLayer7:
                case SectionID.MillingTextBottom:
                case SectionID.Milling3DToolpath:
                case SectionID.Milling25DBottom:
                case SectionID.Milling25DTop:
                case SectionID.DrillingPlated:
                case SectionID.DrillingUnplated:
                case SectionID.ContourRouting:
                case SectionID.Dispense:
                case SectionID.MarkingDrills:
                    // These steps show BlackQuestion, not Unknown, so a known step without a
                    // picture looks different on screen from an unmapped section.
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.BlackQuestion;

                // Fiducial reading and topography measurement share one picture for every layer.
                case SectionID.ReadFiducialsTop:
                case SectionID.ReadFiducialLayer2:
                case SectionID.ReadFiducialLayer3:
                case SectionID.ReadFiducialLayer4:
                case SectionID.ReadFiducialLayer5:
                case SectionID.ReadFiducialLayer6:
                case SectionID.ReadFiducialLayer7:
                case SectionID.ReadFiducialsBottom:
                case SectionID.ReadTopographyTop:
                case SectionID.ReadTopographyLayer2:
                case SectionID.ReadTopographyLayer3:
                case SectionID.ReadTopographyLayer4:
                case SectionID.ReadTopographyLayer5:
                case SectionID.ReadTopographyLayer6:
                case SectionID.ReadTopographyLayer7:
                case SectionID.ReadTopographyBottom:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.ReadFiducials;

                // Finish
                case SectionID.ThroughHolePlating:
                    // ThroughHolePlating and PrepareCore each map to a picture of the same name.
                    // The laminate preparation sections have no case and show Unknown.
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.ThroughHolePlating;

                case SectionID.PrepareCore:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.PrepareCore;

                // Every press combination shows the same all-layer press picture.
                case SectionID.PressLayerTop_Bottom:
                case SectionID.PressLayer2_Layer7:
                case SectionID.PressLayer3_Layer6:
                case SectionID.PressLayer2_Layer5:
                case SectionID.PressAllLayer:
                    // Every press section, including PressAllLayer itself, returns this single
                    // resource.
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.PressAllLayer;

                case SectionID.ProcessEasyContac:
                    // The processing pictures for EasyContac and ProConduct are different
                    // resources from the plating-section pictures EasyContac and ProConduct above.
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.ProcessEasyContac;

                case SectionID.ProcessProConduct:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.ProcessProConduct;

                // DispenserProcess
                case SectionID.DPWStartUp:
                    // The single DPWStartUp picture here is PreparePaste. The two pictures in
                    // GetImageList for the same section are PrepareCartridge and MountDispenser.
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.PreparePaste;

                // The dispenser mounting picture is the one for a specific machine, whichever
                // machine is connected.
                case SectionID.MountDispenser:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.MountDispenserS63;

                case SectionID.DefineServiceArea:
                    // The service-area steps each have their own picture: mounting, moving to it
                    // and measuring its height profile.
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.MountServiceArea;

                case SectionID.SetServiceAreaPosition:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.MoveToServiceArea;

                case SectionID.ServiceAreaHeightProfile:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.ServiceAreaHeightProfile;

                case SectionID.DispenseTipHeight:
                    // The tip-height step's picture comes right before the shared cleaning
                    // picture, which is used for both pre-cleaning and cleaning.
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.DispenserTipHeight;
                case SectionID.DispenserPreCleaning:
                case SectionID.DispenserCleaning:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.CleanDispenser;
                case SectionID.DispenserCameraOffset:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.DispenserCameraOffset;
                case SectionID.DispensePreparationFinished:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.DispensePreparationOK;

                case SectionID.DPMountBoard:
                    // DPMountBoard returns the same MountMaterial picture as the material-mounting
                    // group above.
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.MountMaterial;
                case SectionID.SelectDrillToolpath1:
                    // Each toolpath-selection step has its own numbered picture,
                    // SelectDrillToolpath_1 and SelectDrillToolpath_2.
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.SelectDrillToolpath_1;
                // Both manual centre moves share one picture. Only the toolpath-selection steps
                // have separate pictures for the 1st and 2nd points.
                case SectionID.ManualMoveCenter1:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.ManualMoveCenter;

                case SectionID.SelectDrillToolpath2:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.SelectDrillToolpath_2;
                case SectionID.ManualMoveCenter2:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.ManualMoveCenter;

                case SectionID.BoardHeightProfile:
                    // BoardHeightProfile has its own picture, although its short title uses the
                    // service-area wording.
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.BoardHeightProfile;

                case SectionID.CheckDropSize:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.CheckDropSize;

                case SectionID.ProcessDispensing:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.ProcessDispensing;

                // Finished dispensing has no picture of its own and shows Unknown, the same as the
                // default.
                case SectionID.DispenseProcessFinished:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.Unknown;


                // GALDELIOScanControl
                case SectionID.LSCDescription:
                    // Each ScanControl section has a picture of the same name, including separate
                    // ones for success and failure.
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.LSCDescription;

                case SectionID.LSCCheck:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.LSCCheck;

                case SectionID.LSCFinishedOK:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.LSCFinishedOK;

                case SectionID.LSCFinishedFail:
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.LSCFinishedFail;
				
                default:
                    // Any section without a case ends here, including None and the dispenser tip
                    // sizes.
                    return GALDELIO.Core.UI.Common.CoreResources.Pictures.Unknown;
            }
        }

        /// <summary>
        /// Builds a new list on every call, so a caller may change it without affecting later
        /// calls. The list is never empty: unmapped sections get one placeholder entry.
        /// </summary>
        public System.Collections.Generic.IList<string> GetTextList(SectionID aSection)
        {
            // The result is typed as IList<string>, but the object is a new List<string> built on
            // each call.
            System.Collections.Generic.IList<string> myList = new System.Collections.Generic.List<string>();

            switch (aSection)
            {
                // These two entries pair by index with the two pictures GetImageList returns for
                // DPWStartUp. Adding, removing or reordering one here means doing the same there.
                case SectionID.DPWStartUp:
                    myList.Add(TranslationController.tr("Replace the dispenser cartridge", this));
                    myList.Add(TranslationController.tr("Mount the dispenser carefully", this));
                    break;
                default:
                    // The placeholder caption also passes through tr, so it can be translated like
                    // any real caption.
                    myList.Add(TranslationController.tr("No mentioned pictures", this));
                    break;
            }

            // For DPWStartUp, the list holds two captions: index 0 is the cartridge text and index
            // 1 is the mount text. Any other section gives one entry.
            return myList;
        }

        /// <summary>
        /// Builds a new image list on every call and never returns it empty. Its entries match
        /// GetTextList one for one, by position.
        /// </summary>
        public System.Collections.Generic.IList<System.Drawing.Image> GetImageList(SectionID aSection)
        {
            // This mirrors GetTextList: a new list on each call, filled by one switch that has the
            // same two branches.
            System.Collections.Generic.IList<System.Drawing.Image> myList = new System.Collections.Generic.List<System.Drawing.Image>();

            switch (aSection)
            {
                // Keep this order matching the captions in GetTextList: the cartridge picture goes
                // with the first caption and the dispenser picture with the second.
                case SectionID.DPWStartUp:
                    myList.Add(GALDELIO.Core.UI.Common.CoreResources.Pictures.PrepareCartridge);
                    myList.Add(GALDELIO.Core.UI.Common.CoreResources.Pictures.MountDispenser);
                    break;
                // A single Unknown picture, so the one-entry default text list still has a
                // matching image.
                default:
                    myList.Add(GALDELIO.Core.UI.Common.CoreResources.Pictures.Unknown);
                    break;
            }

            // For DPWStartUp, index 0 is PrepareCartridge and index 1 is MountDispenser. Any other
            // section gives a one-entry list holding Unknown.
            return myList;
        }

        /// <summary>
        /// Returns the header for a message box. WorkflowConstructor has body text in
        /// GetMessageText but no case here, so its header is the default "Unknown problem (text
        /// missing)" text.
        /// </summary>
        public string GetMessageHeader(MessageID theMessage)
        {
            switch (theMessage)
            {
                case MessageID.CheckMachineConect:
                    // Each message header here pairs with a body text in GetMessageText. The
                    // header and body are looked up as separate keys.
                    return TranslationController.tr("Machine connection", this);

                case MessageID.ConectMachine:
                    // This header keeps a {0} placeholder, as does its body text in
                    // GetMessageText. Neither method fills it.
                    return TranslationController.tr("Connect {0}", this);

                case MessageID.NoProcessType:
                    // The "No ..." headers pair with "Please select ..." bodies for process type,
                    // sides, layer, substrate and plating, in the same order in both methods.
                    return TranslationController.tr("No process type defined", this);

                case MessageID.NoSides:
                    return TranslationController.tr("No side(s) defined", this);

                case MessageID.NoLayer:
                    return TranslationController.tr("No layer defined", this);

                case MessageID.NoSubstrate:
                    return TranslationController.tr("No substrate defined", this);

                case MessageID.NoPlating:
                    return TranslationController.tr("No plating defined", this);

                default:
                    // The default header and the default body use the same key, "Unknown problem
                    // (text missing)".
                    return TranslationController.tr("Unknown problem (text missing)", this);
            }
        }

        /// <summary>
        /// Returns the body for a message box. Its cases should stay in line with GetMessageHeader
        /// so each message gets both a header and a body.
        /// </summary>
        public string GetMessageText(MessageID theMessage)
        {
            switch (theMessage)
            {
                case MessageID.CheckMachineConect:
                    return TranslationController.tr("Establish a connection to machine", this);

                case MessageID.ConectMachine:
                    // The body names a USB cable and a button label in quotes. Both are part of
                    // the translated key.
                    return TranslationController.tr("Connect {0} using an USB data cable, select device and press 'GO...Machine.Start'", this);

                case MessageID.NoProcessType:
                    return TranslationController.tr("Please select a process type (2D or 2.5D)", this);

                case MessageID.NoSides:
                    return TranslationController.tr("Please select side(s) first", this);

                case MessageID.NoLayer:
                    return TranslationController.tr("Please select layer type first", this);

                case MessageID.NoSubstrate:
                    return TranslationController.tr("Please select substrate material first", this);

                case MessageID.NoPlating:
                    return TranslationController.tr("Please select plating technology first", this);

                // This message exists only in this method. Its header falls through to the default
                // in GetMessageHeader.
                case MessageID.WorkflowConstructor:
                    return TranslationController.tr("The individual process steps are displayed as icons below", this);

                default:
                    // Any MessageID without a body case here returns the same key as the default
                    // header.
                    return TranslationController.tr("Unknown problem (text missing)", this);
            }
        }

        #region Translation keys of the wizard buttons and messages

        /// <summary>
        /// The value of each constant is its own name. Because these are const, their values are
        /// compiled into any code that reads them, so changing one means rebuilding that code.
        /// </summary>
        public const string Abort = "Abort";
        public const string Close = "Close";
        public const string Finish = "Finish";
        /// <summary>
        /// Many message keys come as a base name plus Head and Title variants, as with
        /// MaterialDefinition, NothingDispensed, OnePassBeforeDispense and PreparativWorks. Others
        /// have only a Title variant or stand alone.
        /// </summary>
        public const string MessAbortWizard = "MessAbortWizard";
        public const string MessAlignment = "MessAlignment";
        public const string MessCameraWorkingArea = "MessCameraWorkingArea";
        public const string MessCameraWorkingAreaTitle = "MessCameraWorkingAreaTitle";
        public const string MessDispenserWorkingArea = "MessDispenserWorkingArea";
        public const string MessDispenserWorkingAreaTitle = "MessDispenserWorkingAreaTitle";
        public const string MessIncludeBoardHeight = "MessIncludeBoardHeight";
        public const string MessMachineNotConnected = "MessMachineNotConnected";
        public const string MessMachineNotConnectedTitle = "MessMachineNotConnectedTitle";
        public const string MessMaterialDefinition = "MessMaterialDefinition";
        public const string MessMaterialDefinitionHead = "MessMaterialDefinitionHead";
        public const string MessMaterialDefinitionTitle = "MessMaterialDefinitionTitle";
        public const string MessNothingDispensed = "MessNothingDispensed";
        public const string MessNothingDispensedHead = "MessNothingDispensedHead";
        public const string MessNothingDispensedTitle = "MessNothingDispensedTitle";
        public const string MessOnePassBeforeDispense = "MessOnePassBeforeDispense";
        public const string MessOnePassBeforeDispenseHead = "MessOnePassBeforeDispenseHead";
        public const string MessOnePassBeforeDispenseTitle = "MessOnePassBeforeDispenseTitle";
        public const string MessPreparativWorks = "MessPreparativWorks";
        public const string MessPreparativWorksHead = "MessPreparativWorksHead";
        public const string MessPreparativWorksTitle = "MessPreparativWorksTitle";
        /// <summary>
        /// Abort, Close, Finish, Next and Ok are single-word keys with no Mess prefix. They are
        /// grouped with the message keys in this region.
        /// </summary>
        public const string Next = "Next";
        public const string Ok = "Ok";
        /// <summary>
        /// WaitForSelectToolpath has Head and Title keys but no base key. Its Error variant has all
        /// three.
        /// </summary>
        public const string WaitForSelectToolpathError = "WaitForSelectToolpathError";
        public const string WaitForSelectToolpathErrorHead = "WaitForSelectToolpathErrorHead";
        public const string WaitForSelectToolpathErrorTitle = "WaitForSelectToolpathErrorTitle";
        public const string WaitForSelectToolpathHead = "WaitForSelectToolpathHead";
        public const string WaitForSelectToolpathTitle = "WaitForSelectToolpathTitle";

        #endregion
    }
}
