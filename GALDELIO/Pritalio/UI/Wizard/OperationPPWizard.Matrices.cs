/*
 * Runs a modal wizard that collects process settings, restores previous answers from preferences
 * and writes new answers back when the user confirms. startOperation builds or reuses the form,
 * loads stored options and the project material, then shows the dialog. During the dialog,
 * ChapterChanged and SectionChanged are called by form events; they decide which chapter comes
 * next, block forward moves until a required choice is made and re-run the matrix methods that
 * enable or disable options. On OK, saveValues stores the options and the chosen template name,
 * saveMaterial resolves and stores a material, and openNewDocument starts a new document and
 * applies the material to the machine settings. The shared state is the form, the list of hidden
 * chapters and the base class's current chapter and clicked button.
 */
using System.Windows.Forms;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using System.Collections;
using System.Collections.Generic;
using GALDELIO.Machines.Pritalio;
using GALDELIO.Core.Utility.EventArgs;
using System;
using GALDELIO.Core.ToolLibrary.Enumerations;
using GALDELIO.Core.ToolLibrary;

namespace GALDELIO.Pritalio.UI.Wizard
{
	/// <summary>
	/// Wizard operation whose selection state lives in the base class; this class adds the rules
	/// for which chapters are shown and which options may be chosen.
	/// </summary>
	class OperationPPWizard : OperationBaseWizard
	{
		
		/// <summary>
		/// Created on first use in initValues and kept between runs, so the form and its event
		/// wiring survive until the language changes.
		/// </summary>
		private FormPPWizard myForm;
		/// <summary>
		/// Chapter IDs stored as ints that the form hides and that ChapterChanged skips over;
		/// setDisabledChapters clears and rebuilds it each time.
		/// </summary>
		private IList<int> myDisabledChapters;
			
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public OperationPPWizard()
			:base(1041)
		{
			// Created here so setDisabledChapters and ChapterChanged can use it without null
			// checks.
			myDisabledChapters = new List<int>();
		}		
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void startOperation()
		{		
            // Must come first: it creates myForm, which every later call in this method uses.
            initValues();			           
		
			myForm.StartPosition = FormStartPosition.CenterParent;
			// Hidden chapters depend on the loaded options, so they are computed after initValues
			// and before the form is shown.
			setDisabledChapters();			
			if (myForm.ShowDialog(UILogicController.MainFrame as FormMainFrame) == DialogResult.OK)
			{
				// Options and template name are written before Commit, while the wizard's
				// selections are still current; material and document follow afterwards.
				saveValues();
				Commit();
                saveMaterial();
                openNewDocument();
			} else {
                Abort();
            }
		}
		
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ChapterChanged(object sender, IdAndReturnEventArgs theArgs)
		{		
			// The requested target chapter; it may be moved below to skip hidden chapters, and any
			// early return hands the current chapter back through theArgs.Return, which keeps the
			// wizard where it is.
			ChapterID thenextchapter = (ChapterID) theArgs.ID;
			
			// On the first change, while no chapter is current yet, unavailable tools in the
			// plating and finishing chapters are disabled before anything else.
			if (myActualChapter == ChapterID.None) {
				DisableNoneAvailableTools(ChapterID.PPWplating);
				DisableNoneAvailableTools(ChapterID.PPWfinishing);
			}
			
			// first page, waiting for input
			if (thenextchapter > myActualChapter &&
			    myActualChapter == ChapterID.ProcessType &&
			    !isProcessTypeSelected)
			{
				// The getter is evaluated last in the condition, so its message only appears when
				// the user tries to move forward from the process type chapter without a choice.
				theArgs.Return = (int) myActualChapter;
				return;
			}

			if (thenextchapter <= myActualChapter &&
			    myActualChapter == ChapterID.ProcessType)
			{
				// Going back to or staying on the process type chapter rebuilds the hidden list,
				// because the mode chosen there decides which later chapters exist.
				setDisabledChapters();
			}
			
			// Steps the target one chapter at a time in the direction of the clicked button until
			// it is not hidden. Example: in 2.5D mode Layers is hidden, so a Next that targets
			// Layers is moved up until it reaches a chapter not in the list.
			while (myDisabledChapters.Contains((int) thenextchapter)) {
				if (myClickButton == ButtonID.Previous) {
					thenextchapter--;
				} else {
					thenextchapter++;
				}
			}

			// These checks run after skipping, so they compare the adjusted target with the
			// current chapter.
			if (thenextchapter > myActualChapter &&
			    myActualChapter == ChapterID.SelectSides &&
			    !isSideSelected)
			{
				theArgs.Return = (int) myActualChapter;
				return;
			}
			
			if (thenextchapter > myActualChapter &&
			    myActualChapter == ChapterID.Layers &&
			    !isLayerSelected)
			{
				theArgs.Return = (int) myActualChapter;
				return;
			}

			// On 2D-only machines Previous is turned off for chapters up to Layers and back on for
			// later ones; this runs before the substrate and plating checks, so a blocked move can
			// still change the button.
			if (are2DMachinesOnly  && thenextchapter <= ChapterID.Layers) {
				// its the last common chapter for 3D (and U3) and 2D Only machines
				// we cant move back
				myForm.UsePreviousButton = false;
			} else {
				myForm.UsePreviousButton = true;
			}
			
			if (thenextchapter > myActualChapter &&
			    myActualChapter == ChapterID.Substrate &&
			    !isSubstrateSelected)
			{
				// Substrate has no None handling in its getter, so a missing choice always shows a
				// message here.
				theArgs.Return = (int) myActualChapter;
				return;
			}
			
			// plating can be also selected implicit
			if (thenextchapter > myActualChapter &&
			    myActualChapter == ChapterID.PPWplating &&
			    !isPlatingSelected)
			{
				theArgs.Return = (int) myActualChapter;
				return;
			}						
			
			// <-- here begins the matrix
			matrixLayers();
			matrixSubstrate();
			matrixPlating();
			
			// SetChapter may return a different chapter than requested; that returned value is
			// what the form is told and what sets the button text.
			thenextchapter = SetChapter(thenextchapter);
			theArgs.Return = (int) thenextchapter;
			if (thenextchapter == ChapterID.PPWsummary) {
				// The summary chapter is the last one, so the Next button reads as done there.
				myForm.NextButtonText = TranslationController.tr("BTN_DONE");
			} else {
				myForm.NextButtonText = TranslationController.tr("BTN_NEXT");
			}
		}
		
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void SectionChanged(object sender, IdAndBoolEventArgs theArgs)
		{
			// NaN is passed as the value because these events carry only an ID and a checked
			// state.
			ChangeSectionById(theArgs.ID,theArgs.State,double.NaN);
			if (myActualChapter == ChapterID.ProcessType) {
				// While on the process type chapter, switching between modes changes which
				// chapters are hidden, so the list is rebuilt at once.
				setDisabledChapters();
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void setDisabledChapters()
		{
			// Rebuilt from scratch on each call, so chapters hidden by an earlier mode do not stay
			// hidden.
			myDisabledChapters.Clear();
			if (are2DMachinesOnly) {
				myDisabledChapters.Add((int)ChapterID.ProcessType);
				// Forces PCB mode on 2D-only machines before the check below, so that check runs
				// after this forced selection.
				SetSelection(SectionID.TypePcbMode,true);
			}

			if (!isItemSelected(ChapterID.ProcessType)) {
				myDisabledChapters.Add((int)ChapterID.SelectSides);
				myDisabledChapters.Add((int)ChapterID.Layers);
				myDisabledChapters.Add((int)ChapterID.Substrate);
				myDisabledChapters.Add((int)ChapterID.PPWplating);
				myDisabledChapters.Add((int)ChapterID.PPWfinishing);
				myDisabledChapters.Add((int)ChapterID.PPWsummary);
                // With no process type chosen, every later chapter is hidden and Next is turned
                // off, so the user cannot leave the first page.
                myForm.NextButtonEnabled = false;
			} else {
                // 2.5D mode hides Layers, plating and finishing; any other mode hides only the
                // side selection chapter.
                if (isSectionSelected(SectionID.Type25DMode)) {
				    myDisabledChapters.Add((int)ChapterID.Layers);
					myDisabledChapters.Add((int)ChapterID.PPWplating);
					myDisabledChapters.Add((int)ChapterID.PPWfinishing);
					myForm.NextButtonEnabled = true;
    			} else {
			    	myDisabledChapters.Add((int)ChapterID.SelectSides);
                    myForm.NextButtonEnabled = true;
                }
			}
			// The form receives the whole list each time and hides those chapters.
			myForm.ChaptersUnvisible(myDisabledChapters);
        }

		/// <summary>
		/// True only for the two machine types named here; reads a static value owned by another
		/// wizard.
		/// </summary>
		private bool are2DMachinesOnly {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return OperationECWizard.MachineSelected == PritalioTypes.Speedy_100 || OperationECWizard.MachineSelected == PritalioTypes.Mini_Mill_2; }
		}

		/// <summary>
		/// Has a side effect: when no chapter is current it sets the current chapter to this one
		/// instead of showing a message. The same pattern is used by the next two getters.
		/// </summary>
		private bool isProcessTypeSelected {
		    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		    get {
    			if (isItemSelected(ChapterID.ProcessType)) {
    				return true;
    			}
    			
    			if (myActualChapter == ChapterID.None) {
    				myActualChapter = ChapterID.ProcessType;
    			} else {
    				ShowMessage(MessageID.NoProcessType);
    			}
        		
        		return false;
			}
		}

		private bool isSideSelected {
		    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		    get {
    			if (isItemSelected(ChapterID.SelectSides)) {
    				return true;
    			}
    			
    			if (myActualChapter == ChapterID.None) {
    				myActualChapter = ChapterID.SelectSides;
    			} else {
    				ShowMessage(MessageID.NoSides);
    			}
        		
        		return false;
			}
		}

		private bool isLayerSelected {
		    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		    get {
    			if (isItemSelected(ChapterID.Layers)) {
    				return true;
    			}
    			
    			if (myActualChapter == ChapterID.None) {
    				myActualChapter = ChapterID.Layers;
    			} else {
    				ShowMessage(MessageID.NoLayer);
    			}
        		
        		return false;
			}
		}
		
		private bool isSubstrateSelected {
		    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		    get {
    			if (isItemSelected(ChapterID.Substrate)) {
    				return true;
    			}
    			
    			ShowMessage(MessageID.NoSubstrate);
        		
        		return false;
			}
		}

		private bool isPlatingSelected {
		    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		    get {
    			// Plating counts as chosen either directly or through any side section, so
    			// single-sided and plain double-sided jobs pass without a plating choice.
    			if (isItemSelected(ChapterID.PPWplating) || isSectionSelected(SectionID.DoubleSide) ||
    			    isSectionSelected(SectionID.SingleSided_Bottom) || isSectionSelected(SectionID.SingleSided_Top)) {
    				return true;
    			}
    			
    			ShowMessage(MessageID.NoPlating);
        		
    			return false;
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void matrixLayers()
		{
			// Remembered before the resets below, so the user's layer choice can be restored if it
			// is still allowed.
			SectionID oldsection = GetFirstSelectedSection(ChapterID.Layers);
			
			// All six layer options start disabled; the blocks below first enable them based on
			// which plating equipment exists and then disable them again for missing presses or a
			// missing vacuum table.
			EnableSelection(SectionID.SingleCore4Layer,false);
			EnableSelection(SectionID.DoubleCore4Layer,false);
			EnableSelection(SectionID.SingleCore6Layer,false);
			EnableSelection(SectionID.DoubleCore6Layer,false);
			EnableSelection(SectionID.SingleCore8Layer,false);
			EnableSelection(SectionID.DoubleCore8Layer,false);

			if (isSectionExisting(SectionID.ProConduct)) {
				EnableSelection(SectionID.SingleCore4Layer,true);
				EnableSelection(SectionID.DoubleCore4Layer,true);
			}
			
			if (isSectionExisting(SectionID.MiniContacRS)) {
				EnableSelection(SectionID.SingleCore4Layer,true);
				EnableSelection(SectionID.SingleCore6Layer,true);
				EnableSelection(SectionID.DoubleCore6Layer,true);
				EnableSelection(SectionID.SingleCore8Layer,true);
				EnableSelection(SectionID.DoubleCore8Layer,true);
			}

			// Contac and the other-plating option unlock the same five layer options as
			// MiniContacRS; only ProConduct unlocks DoubleCore4Layer.
			if (isSectionExisting(SectionID.Contac) || isSectionExisting(SectionID.OtherPlating)) {
				EnableSelection(SectionID.SingleCore4Layer,true);
				EnableSelection(SectionID.SingleCore6Layer,true);
				EnableSelection(SectionID.DoubleCore6Layer,true);
				EnableSelection(SectionID.SingleCore8Layer,true);
				EnableSelection(SectionID.DoubleCore8Layer,true);
			}
			
			// i need a press for multilayers
			if (GetFirstExistingSection(ChapterID.Multilayer) == SectionID.None) {
				EnableSelection(SectionID.SingleCore4Layer,false);
				EnableSelection(SectionID.DoubleCore4Layer,false);
				EnableSelection(SectionID.SingleCore6Layer,false);
				EnableSelection(SectionID.DoubleCore6Layer,false);
				EnableSelection(SectionID.SingleCore8Layer,false);
				EnableSelection(SectionID.DoubleCore8Layer,false);
			}

			// a double side core needs a multipress
			if (!isSectionExisting(SectionID.MultiPress) &&
			    isSectionExisting(SectionID.OtherPress)) {
				// Only DoubleCore4Layer escapes the vacuum table rule below. Example: ProConduct
				// present, a multilayer section present, no vacuum table and no OtherPress:
				// SingleCore4Layer is enabled, then disabled here, leaving only DoubleCore4Layer
				// usable.
				EnableSelection(SectionID.DoubleCore4Layer,false);
				EnableSelection(SectionID.DoubleCore6Layer,false);
				EnableSelection(SectionID.DoubleCore8Layer,false);
			}

			// alignment needs a vacuum table
			if (!isSectionExisting(SectionID.VacuumTable)) {
				EnableSelection(SectionID.SingleCore4Layer,false);
				EnableSelection(SectionID.SingleCore6Layer,false);
				EnableSelection(SectionID.DoubleCore6Layer,false);
				EnableSelection(SectionID.SingleCore8Layer,false);
				EnableSelection(SectionID.DoubleCore8Layer,false);
			}
			
			// Reselects the remembered option only if it is still enabled; otherwise it is
			// cleared.
			EnableAndSetSelection(oldsection,isSectionEnabled(oldsection));
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void matrixSubstrate()
		{
			// All six materials are re-enabled on each call, so a material disabled earlier comes
			// back once its condition no longer holds.
			EnableSelection(SectionID.MaterialFR4FR5, true);
			EnableSelection(SectionID.MaterialRO4000, true);
			EnableSelection(SectionID.MaterialPolyimide, true);
			EnableSelection(SectionID.MaterialPOM, true);
			EnableSelection(SectionID.MaterialAluminium6012, true);
			EnableSelection(SectionID.MaterialAluminium5083, true);
			
			
			// the core needs a press
			if (isSectionExisting(SectionID.S43) || isSectionExisting(SectionID.E33)) {
				EnableSelection(SectionID.MaterialRO4000, false);
			}
			// polyimide needs a vacuum table
			if (!isSectionExisting(SectionID.VacuumTable)) {
				EnableSelection(SectionID.MaterialPolyimide, false);
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void matrixPlating()
		{
			// Each block below only sets enable states, so later blocks override earlier ones when
			// several sections are selected; options not named by any matching block keep their
			// previous state.
			if (isSectionSelected(SectionID.SingleSided_Bottom) ||
			    isSectionSelected(SectionID.SingleSided_Top))
			{
				EnableSelection(SectionID.ProConduct, false);
				EnableSelection(SectionID.MiniContacRS, false);
				EnableSelection(SectionID.Contac, false);
				EnableSelection(SectionID.EasyContac, false);
				EnableSelection(SectionID.OtherPlating, false);
			}

			if (isSectionSelected(SectionID.DoubleSide)) {
				EnableSelection(SectionID.ProConduct, true);
				EnableSelection(SectionID.MiniContacRS, true);
				EnableSelection(SectionID.Contac, true);
				EnableSelection(SectionID.EasyContac, true);
				EnableSelection(SectionID.OtherPlating, true);
			}

			if (isSectionSelected(SectionID.SingleCore4Layer)) {
				EnableSelection(SectionID.ProConduct, true);
				EnableSelection(SectionID.MiniContacRS, true);
				EnableSelection(SectionID.Contac, true);
				EnableSelection(SectionID.EasyContac, false);
				EnableSelection(SectionID.OtherPlating, true);
			}

			// With a double-core 4-layer board only ProConduct stays enabled, matching the single
			// DoubleCore4Layer template in matrixTemplate.
			if (isSectionSelected(SectionID.DoubleCore4Layer)) {
				EnableSelection(SectionID.ProConduct, true);
				EnableSelection(SectionID.MiniContacRS, false);
				EnableSelection(SectionID.Contac, false);
				EnableSelection(SectionID.EasyContac, false);
				EnableSelection(SectionID.OtherPlating, false);
			}

			if (isSectionSelected(SectionID.SingleCore6Layer)) {
				EnableSelection(SectionID.ProConduct, false);
				EnableSelection(SectionID.MiniContacRS, true);
				EnableSelection(SectionID.Contac, true);
				EnableSelection(SectionID.EasyContac, false);
				EnableSelection(SectionID.OtherPlating, true);
			}
			
			if (isSectionSelected(SectionID.SingleCore8Layer)) {
				EnableSelection(SectionID.ProConduct, false);
				EnableSelection(SectionID.MiniContacRS, true);
				EnableSelection(SectionID.Contac, true);
				EnableSelection(SectionID.EasyContac, false);
				EnableSelection(SectionID.OtherPlating, true);
			}

			// Placed last among the section blocks so that 2.5D processes disable every plating
			// option whatever else is selected.
			if (isSectionSelected(SectionID.Process25DBottom)
			    ||  isSectionSelected(SectionID.Process25DTop)
				||  isSectionSelected(SectionID.Process25DDouble))
			{
				EnableSelection(SectionID.ProConduct, false);
				EnableSelection(SectionID.MiniContacRS, false);
				EnableSelection(SectionID.Contac, false);
				EnableSelection(SectionID.EasyContac, false);
				EnableSelection(SectionID.OtherPlating, false);
			}

			// Runs after the enable rules so tools that are not available stay disabled even if a
			// block above enabled them.
			DisableNoneAvailableTools(ChapterID.PPWplating);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void openNewDocument() {
            // The new-document operation is fetched from the operation stack and started only when
            // it exists and has that type.
            var newTop = UILogicController.OperationStack.GetOperation((int)GALDELIO.Core.UI.OperationID.NewDefaultDocument, false) as OperationNewDocument;
			if (newTop != null) {
				newTop.Start();
			}
            if (UILogicController.InstanceRP.MachineController.Pritalio != null) { 
			    // select right material
				if (isSectionSelected(SectionID.TypePcbMode)) {
                    // Zero is only a starting value; it is overwritten when the substrate section
                    // maps to a material, and nothing is applied when it does not.
                    StandardMaterials theMaterial = 0;
				    SectionID theMaterialSection = GetFirstSelectedSection(ChapterID.Substrate);
                    if (SectionToEnum.SectionIdToMaterialType.TryGetValue(theMaterialSection, out theMaterial))
                    {
                        // Goes through the same fallback chain as saveMaterial, so the machine
                        // receives an available material and not necessarily the selected one.
                        string myMaterial = checkAndGetMaterial(GUIDAttribute.GetGUID(theMaterial));
                        UILogicController.InstanceRP.MachineController.Pritalio.PritalioSettings.MaterialSettings.Material_InsertedType = myMaterial;                
                    }
				}
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private string matrixTemplate()
		{
			// Equipment flags read once, because the multilayer branches test them many times.
			bool isMultipress = isSectionExisting(SectionID.MultiPress);
			bool isOtherPress = isSectionExisting(SectionID.OtherPress);
			
			// <-- here begins the matrix
			if (isSectionSelected(SectionID.TypePcbMode)) {
				// Single Sided Mode
				if (isSectionSelected(SectionID.SingleSided_Bottom)) {
					// Single-sided choices are tested before double-sided, so they win when
					// selected.
					return "SingleSided.cbf";
				} else 
				if (isSectionSelected(SectionID.SingleSided_Top)) {
					return "SingleSided_Top.cbf";
				}

				// Double Sided
				if (isSectionSelected(SectionID.DoubleSide)  &&
					!isItemSelected(ChapterID.PPWplating)) {
				    // Double-sided without any item in the plating chapter gives the no-plating
				    // template, before any plating option is checked.
				    return "DoubleSided_NoTHP.cbf";
				} else
				if (isSectionSelected(SectionID.DoubleSide) &&
					isSectionSelected(SectionID.ProConduct)) {
					return "DoubleSided_ProConduct.cbf";
				} else
				if (isSectionSelected(SectionID.DoubleSide) &&
					isSectionSelected(SectionID.MiniContacRS)) {
					// Several plating options share one template. Example: PCB mode, DoubleSide
					// and Contac, with a plating item selected, returns the galvanic template.
					return "DoubleSided_GalvanicTHP.cbf";
				} else
				if (isSectionSelected(SectionID.DoubleSide) &&
					isSectionSelected(SectionID.Contac)) {
					return "DoubleSided_GalvanicTHP.cbf";
				} else
				if (isSectionSelected(SectionID.DoubleSide) &&
					isSectionSelected(SectionID.EasyContac)) {
					return "DoubleSided_EasyContac.cbf";
				} else
				if (isSectionSelected(SectionID.DoubleSide) &&
					isSectionSelected(SectionID.OtherPlating)) {
					return "DoubleSided_GalvanicTHP.cbf";
            	} else
				
				// SingleCore 4-Layer
				if (isSectionSelected(SectionID.SingleCore4Layer) &&
					isSectionSelected(SectionID.ProConduct) &&
					isOtherPress) {
					// OtherPress branches come before MultiPress ones, so with both presses
					// present a single-core 4-layer board gets the OtherPress template.
					return "4Layer_ProConduct.cbf";
				} else 
				if (isSectionSelected(SectionID.SingleCore4Layer) &&
					isSectionSelected(SectionID.MiniContacRS) &&
					isOtherPress) {
					return "4Layer_GalvanicTHP.cbf";
				} else
				if (isSectionSelected(SectionID.SingleCore4Layer) &&
					isSectionSelected(SectionID.Contac) &&
					isOtherPress) {
					return "4Layer_GalvanicTHP.cbf";
				} else
				if (isSectionSelected(SectionID.SingleCore4Layer) &&
					isSectionSelected(SectionID.OtherPlating) &&
					isOtherPress) {
					return "4Layer_GalvanicTHP.cbf";
				} else
				if (isSectionSelected(SectionID.SingleCore4Layer) &&
					isSectionSelected(SectionID.ProConduct) &&
					isMultipress) {
					return "4Layer_ProConduct_MultiPressS.cbf";
				} else 
				if (isSectionSelected(SectionID.SingleCore4Layer) &&
					isSectionSelected(SectionID.MiniContacRS) &&
					isMultipress) {
					return "4Layer_GalvanicTHP.cbf";
				} else
				if (isSectionSelected(SectionID.SingleCore4Layer) &&
					isSectionSelected(SectionID.Contac) &&
					isMultipress) {
					return "4Layer_GalvanicTHP.cbf";
				} else
				if (isSectionSelected(SectionID.SingleCore4Layer) &&
					isSectionSelected(SectionID.OtherPlating) &&
					isMultipress) {
					return "4Layer_GalvanicTHP.cbf";
				} else

				// DoubleCore 4-Layer
				if (isSectionSelected(SectionID.DoubleCore4Layer) &&
					isSectionSelected(SectionID.ProConduct) &&
					isMultipress) {
					return "4Layer_ProConduct_MultiPressS_DoubleCore.cbf";
				} else

				// SingleCore 6-Layer
				if (isSectionSelected(SectionID.SingleCore6Layer) &&
					isSectionSelected(SectionID.MiniContacRS) &&
					isOtherPress) {
					return "6Layer.cbf";
				} else
				if (isSectionSelected(SectionID.SingleCore6Layer) &&
					isSectionSelected(SectionID.Contac) &&
					isOtherPress) {
					return "6Layer.cbf";
				} else
				if (isSectionSelected(SectionID.SingleCore6Layer) &&
					isSectionSelected(SectionID.OtherPlating) &&
					isOtherPress) {
					return "6Layer.cbf";
				} else

				// DoubleCore 6-Layer
				if (isSectionSelected(SectionID.DoubleCore6Layer) &&
					isSectionSelected(SectionID.MiniContacRS) &&
					isMultipress) {
					return "6Layer_MultiPressS.cbf";
				} else 
				if (isSectionSelected(SectionID.DoubleCore6Layer) &&
					isSectionSelected(SectionID.Contac) &&
					isMultipress) {
					return "6Layer_MultiPressS.cbf";
				} else
				if (isSectionSelected(SectionID.DoubleCore6Layer) &&
					isSectionSelected(SectionID.OtherPlating) &&
					isMultipress) {
					return "6Layer_MultiPressS.cbf";
				} else
				
				// Single Core 8-Layer
				if (isSectionSelected(SectionID.SingleCore8Layer) &&
					isSectionSelected(SectionID.MiniContacRS) &&
					isOtherPress) {
					return "8Layer.cbf";
				} else 
				if (isSectionSelected(SectionID.SingleCore8Layer) &&
					isSectionSelected(SectionID.Contac) &&
					isOtherPress) {
					return "8Layer.cbf";
				} else
				if (isSectionSelected(SectionID.SingleCore8Layer) &&
					isSectionSelected(SectionID.OtherPlating) &&
					isOtherPress) {
					return "8Layer.cbf";
				} else

				// Double Core 8-Layer
				if (isSectionSelected(SectionID.DoubleCore8Layer) &&
					isSectionSelected(SectionID.MiniContacRS) &&
					isMultipress) {
					return "8Layer_MultiPressS.cbf";
				} else 
				if (isSectionSelected(SectionID.DoubleCore8Layer) &&
					isSectionSelected(SectionID.Contac) &&
					isMultipress) {
					return "8Layer_MultiPressS.cbf";
				} else
				if (isSectionSelected(SectionID.DoubleCore8Layer) &&
					isSectionSelected(SectionID.OtherPlating) &&
					isMultipress) {
					return "8Layer_MultiPressS.cbf";
				}
			}
			
			// 2.5D Mode
			if (isSectionSelected(SectionID.Type25DMode)) {
			    // 2.5D mode is tested only after the PCB block finds no match, and maps each of
			    // its three processes to its own template.
			    if (isSectionSelected(SectionID.Process25DBottom)) {
					return "25D_Bottom.cbf";
				} else
				if (isSectionSelected(SectionID.Process25DTop)) {
					return "25D_Top.cbf";
				} else
				if (isSectionSelected(SectionID.Process25DDouble)) {
					return "25D_Double.cbf";
				}
			}
			
			// if no template selected
			return string.Empty;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void initValues()
		{
            // on a language change we need to reinitialize
            if (myForm != null && myForm.LangKey != null && !myForm.LangKey.Equals(TranslationController.GetCurentLanguage()))
            {
                myForm.SendChapterChanged -= ChapterChanged;
                myForm.ControlValueChanged -= SectionChanged;
                myForm.SendClickButton -= ClickButtonChanged;
                SendMessage -= myForm.ReceiveMessage;
                ChangeControlShape -= myForm.ReceiveEnableSection;
                ChangeControlValue -= myForm.ReceiveSelectSection;
                myForm = null;
            }
            // A new form is built and wired both ways: form events come into this class, and
            // messages and enable/select changes go from the base class to the form.
            if (myForm == null)
            {
                myForm = new FormPPWizard();
                myForm.SendChapterChanged += ChapterChanged;
                myForm.ControlValueChanged += SectionChanged;
                myForm.SendClickButton += ClickButtonChanged;
                SendMessage += myForm.ReceiveMessage;
                ChangeControlShape += myForm.ReceiveEnableSection;
                ChangeControlValue += myForm.ReceiveSelectSection;
            }
            // The base class works on the form's sections, so this must be set each time,
            // including when the form was just rebuilt.
            theSectionsAsArrayList = myForm.TheSections;

			var theGroup = WizardConfigGroup;
			PreferencesController thePC = UILogicController.PreferencesController;

			// When this stored integer is zero or less, loading stops here, and the saved options
			// and project material are not applied.
			if (thePC.GetIntegerValue(null,1000) <= 0)  return;

			// Clears stored options before adding, so values from an earlier run are not mixed in.
			ClearOptionsViaString();
			AddOptionViaString(ChapterID.Machine, thePC.GetStringValue(theGroup,1053));
			AddOptionViaString(ChapterID.Options, thePC.GetStringValue(theGroup,1055));
			AddOptionViaString(ChapterID.Plating, thePC.GetStringValue(theGroup,1058));
			AddOptionViaString(ChapterID.Multilayer, thePC.GetStringValue(theGroup,1059));
			AddOptionViaString(ChapterID.Finishing, thePC.GetStringValue(theGroup,1060));
			// These four preference keys are the same four that saveValues writes back, so layer,
			// substrate, plating and finishing choices return on the next run.
			SetOptionViaString(ChapterID.Layers, thePC.GetStringValue(theGroup,1062));
			SetOptionViaString(ChapterID.Substrate, thePC.GetStringValue(theGroup,1063));
			SetOptionViaString(ChapterID.PPWplating, thePC.GetStringValue(theGroup,1064));
			SetOptionViaString(ChapterID.PPWfinishing, thePC.GetStringValue(theGroup,1065));
			
			// set material
	        GALDELIO.Core.ToolLibrary.Material theMaterial;
	        // Selects the substrate matching the project material; if there is no project material
	        // the loaded or default substrate stays.
	        OperationMaterialProperties.GetProjectMaterial(out theMaterial);
	        if (theMaterial != null) {
		        var theTL = UILogicController.InstanceRP.ToolLibrary;
		        // Every standard material's section is deselected, and only the one whose GUID
		        // equals the project material's GUID is selected again.
		        foreach (StandardMaterials theEnum in Enum.GetValues(typeof(StandardMaterials)))
		        {
		        	var theSection = SectionToEnum.StandardMaterialToSectionId(theEnum);
		        	// first we need to deselect the default
		        	SetSelection(theSection, false);
		        	if (theMaterial.GUID == GUIDAttribute.GetGUID(theEnum))
		        	{
		        		theSection = SectionToEnum.StandardMaterialToSectionId(theEnum);
						// now we take the right one
		        		SetSelection(theSection, true);
		        	}
		        }
	        }			

		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void saveValues()
		{
			var theGroup = WizardConfigGroup;
			PreferencesController thePC = UILogicController.PreferencesController;
			
			thePC.SetValue(theGroup, 1062, GetOptionString(ChapterID.Layers));
			thePC.SetValue(theGroup, 1063, GetOptionString(ChapterID.Substrate));
			thePC.SetValue(theGroup, 1064, GetOptionString(ChapterID.PPWplating));
			thePC.SetValue(theGroup, 1065, GetOptionString(ChapterID.PPWfinishing));
           
            // The template is chosen from the final selections; an empty result leaves the stored
            // template preference unchanged.
            string template = OperationNewDocument.TemplateFileToName(matrixTemplate());
            if (!string.IsNullOrEmpty(template)) {
				thePC.SetValue(null, 10, template);
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void saveMaterial()
		{
			// The first selected substrate is mapped to a standard material; if the section has no
			// mapping, nothing is saved or changed.
			StandardMaterials theMaterial = 0;
			SectionID theMaterialSection = GetFirstSelectedSection(ChapterID.Substrate);
                    
            if (SectionToEnum.SectionIdToMaterialType.TryGetValue(theMaterialSection, out theMaterial))
            {
            	string newMaterial = checkAndGetMaterial(GUIDAttribute.GetGUID(theMaterial));
				PreferencesController thePC = UILogicController.PreferencesController;
                
				if (thePC != null) {
                    // This key is only updated when it already exists, while the key below is
                    // always written.
                    if (thePC.IsValueFound(null, 1119))
                    {
					    thePC.SetValue(null, 1119, newMaterial);
                    }

					thePC.SetValue(null, 1123, newMaterial);
				}
				GALDELIO.Core.ToolLibrary.Material theProjectMaterial;
				// The project material is read back after the preferences are written and set as
				// the current material for process tools.
				OperationMaterialProperties.GetProjectMaterial(out theProjectMaterial);
				UILogicController.InstanceRP.ProcessTools.ActualMaterial = theProjectMaterial;

				// The machine setting is updated only when a machine controller object is present.
				if (UILogicController.InstanceRP.MachineController.Pritalio != null) {
					UILogicController.InstanceRP.MachineController.Pritalio.PritalioSettings.MaterialSettings.Material_InsertedType = newMaterial;
				}

            }
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private string checkAndGetMaterial(string theMaterialGuid)
		{
			var theTL = UILogicController.InstanceRP.ToolLibrary;
			var theMaterial = theTL.ToolDataHandler.FindMaterial(theMaterialGuid);
			
			if (GALDELIO.Core.ToolLibrary.Material.IsValid(theMaterial) && theMaterial.Available)
			{
				return theMaterial.GUID;
			}
			
			// now try the FR4
			theMaterial = theTL.ToolDataHandler.FindMaterial(StandardMaterials.FR4FR5);
			
            if (GALDELIO.Core.ToolLibrary.Material.IsValid(theMaterial) && theMaterial.Available)
			{
				return theMaterial.GUID;
			}
			
			// try the first available material
			var theMaterials = theTL.ToolDataHandler.GetAvailableMaterials();
			// Returns on the first item, so this gives the first available material or falls
			// through when the list is empty.
			foreach (GALDELIO.Core.ToolLibrary.Material theMaterialAvailable in theMaterials)
			{
				return theMaterialAvailable.GUID;
			}
			
			return string.Empty;
		}
		
	}

}
