/*
 * Runs the process-planning wizard dialog as an operation. startOperation builds or reuses a
 * FormPPWizard, preloads its choices from the machine preferences, and shows it modally. On OK it
 * stores the choices and the chosen template name, commits, registers the substrate material and
 * opens a new document. While the dialog is open, the form's chapter and section events reach
 * ChapterChanged and SectionChanged, which rebuild the hidden chapter and branch lists, rerun the
 * enable rules for layers, substrates and platings, and keep the wizard on the current chapter
 * when a required choice is missing. That state lives in myForm, the two disabled lists, and the
 * inherited myActualChapter and myClickButton.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.CPro2DBase;
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Core.ToolLibrary.Enumerations;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;

namespace GALDELIO.Pritalio.UI.Wizard
{
    /// <summary>
    /// Operation for wizard (called by display).
    /// </summary>
    internal class OperationPPWizard : OperationBaseWizard
    {
		
		/// <summary>
		/// Created in initValues on the first start and reused on later starts; it is replaced only
		/// when its language key no longer matches the current UI language.
		/// </summary>
		private FormPPWizard myForm;
		/// <summary>
		/// Chapter ids, stored as ints, that the wizard must skip. setDisabledChapters rebuilds the
		/// list, and ChapterChanged steps past every id in it.
		/// </summary>
		private IList<int> myDisabledChapters;
		/// <summary>
		/// Branch indices handed to the form's HideBranches. They are cleared and rebuilt together
		/// with myDisabledChapters, so the two lists always describe the same state.
		/// </summary>
		private IList<int> myDisabledBranches = new List<int>();
			
		/// <summary>
		/// Passes the ProcessPlanningWizard operation id to the base constructor. The form is not
		/// built here but in initValues when the operation starts.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public OperationPPWizard()
			:base((int)OperationID.ProcessPlanningWizard)
		{
			// Starts empty; the first real fill happens in startOperation through
			// setDisabledChapters.
			myDisabledChapters = new List<int>();
		}		
        #region Functions

        /// <summary>
        /// Start wizard operation.
        /// </summary>
        protected override void startOperation()
        {
            // Must run first, because on the first start this is where myForm is created. Every
            // later step in this method dereferences myForm.
            initValues();

            this.myForm.StartPosition = FormStartPosition.CenterParent;

            // Computes the hidden chapters and branches before the dialog appears. The first page
            // then already reflects the machine type and any process type preloaded from the
            // preferences.
            this.setDisabledChapters();

            // ShowDialog blocks while the wizard's chapter and section events are handled. Any
            // result other than OK aborts the operation, and nothing is written to the
            // preferences.
            if (this.myForm.ShowDialog(UILogicController.MainFrame as FormMainFrame) != DialogResult.OK)
            {
                Abort();
                return;
            }

            // After OK the order is fixed: preferences and the template name first, then Commit,
            // then the substrate material, and the new document last.
            saveValues();

            this.Commit();

            this.saveMaterial();

            this.openNewDocument();
        }

        /// <summary>
        /// True when the machine chosen in OperationECWizard is S63 or S103. In that case chapter
        /// 11 and branch 1 are hidden, TypePcbMode is forced on, and the Previous button is turned
        /// off for target chapters 13 and below.
        /// </summary>
        bool are2DMachinesOnly
        {
            get
            {
                return OperationECWizard.MachineSelected == PritalioTypes.S63 || OperationECWizard.MachineSelected == PritalioTypes.S103;
            }
        }

        #region control of selected chapters

        /// <summary>
        /// Event of selected chapters.
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="theArgs">arguments with chapter id</param>
        private void ChapterChanged(object sender, GALDELIO.Core.Utility.EventArgs.IdAndReturnEventArgs theArgs)
        {
            // The form sends the requested chapter as an int. The handler writes the chapter
            // actually to be shown back into theArgs.Return, and writing the current chapter there
            // keeps the wizard where it is.
            ChapterID myChapter = (ChapterID)theArgs.ID;

            // Runs only while no chapter is active yet, so the plating and finishing chapters are
            // passed through DisableNoneAvailableTools before they are first visited.
            if (this.myActualChapter == ChapterID.None)
            {
                this.DisableNoneAvailableTools(ChapterID.PPWplating);
                this.DisableNoneAvailableTools(ChapterID.PPWfinishing);
            }

            // Leaving ProcessType forward requires a process type, and the && order means
            // isProcessTypeSelected is evaluated only in that case, so its message appears only
            // then. Once a type exists, the hidden chapters are recomputed, because the type
            // decides which chapters apply.
            if ((int)myChapter > (int)this.myActualChapter && this.myActualChapter == ChapterID.ProcessType)
            {
                if (!this.isProcessTypeSelected)
                {
                    theArgs.Return = (int)this.myActualChapter;
                    return;
                }

                this.setDisabledChapters();
            }

            // further control if the wizard can handle the chapters
            while (this.myDisabledChapters.Contains((int)myChapter))
            {
                // Steps one id at a time in the direction of the clicked button until it reaches a
                // chapter that is not disabled. For example, in 2.5D mode chapters 13, 15 and 16
                // are hidden: a forward request for 15 moves to 16 and then 17, and a backward
                // request for 13 lands on 12.
                if (this.myClickButton == ButtonID.Previous)
                {
                    // go back if possible
                    myChapter--;
                }
                else
                {
                    // go forward if possible
                    myChapter++;
                }
            }

            // Each forward gate below compares the adjusted target with the current chapter. A
            // missing side selection keeps the wizard on SelectSides, and isSideSelected shows the
            // message.
            if ((int)myChapter > (int)this.myActualChapter && this.myActualChapter == ChapterID.SelectSides && !this.isSideSelected)
            {
                theArgs.Return = (int)this.myActualChapter;
                return;
            }

            // The same forward gate for Layers: without a layer selection the current chapter is
            // returned and isLayerSelected shows NoLayer.
            if ((int)myChapter > (int)this.myActualChapter && this.myActualChapter == ChapterID.Layers && !this.isLayerSelected)
            {
                theArgs.Return = (int)this.myActualChapter;
                return;
            }

            // Uses the target after disabled chapters were skipped. On S63 or S103 machines, every
            // target id up to 13 disables Previous, and any higher id enables it again.
            if (this.are2DMachinesOnly && (int)myChapter <= 13)
            {
                ((FormBaseWizard)this.myForm).UsePreviousButton = false;
            }
            else
            {
                ((FormBaseWizard)this.myForm).UsePreviousButton = true;
            }

            // Leaving Substrate forward needs a substrate. isSubstrateSelected is reached only in
            // that case, because && stops at the first false operand.
            if ((int)myChapter > (int)this.myActualChapter && this.myActualChapter == ChapterID.Substrate && !this.isSubstrateSelected)
            {
                theArgs.Return = (int)this.myActualChapter;
                return;
            }

            // Leaving the plating chapter forward needs a plating item, or a single-sided or
            // double-sided board, which isPlatingSelected also accepts.
            if ((int)myChapter > (int)this.myActualChapter && this.myActualChapter == ChapterID.PPWplating && !this.isPlatingSelected)
            {
                theArgs.Return = (int)this.myActualChapter;
                return;
            }

            // All three rule sets run again on every accepted chapter change. matrixLayers reads
            // which plating tools exist, and matrixPlating reads which layer section is selected,
            // so each page shows enables derived from the latest choices.
            this.matrixLayers();
            this.matrixSubstrate();
            this.matrixPlating();

            // The final chapter comes from SetChapter, and whatever it returns is what the form is
            // told to show.
            myChapter = this.SetChapter(myChapter);
            theArgs.Return = (int)myChapter;

            // The Next button text is switched to the summary wording only on the PPWsummary
            // chapter, and back to the normal wording on every other chapter.
            if (myChapter == ChapterID.PPWsummary)
            {
                ((FormBaseWizard)this.myForm).NextButtonText = TranslationController.tr("NextButtonText_Summary");
            }
            else
            {
                ((FormBaseWizard)this.myForm).NextButtonText = TranslationController.tr("NextButtonText_Next");
            }
        }

        #endregion

        #region control of selected sections

        /// <summary>
        /// Event to sections.
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="theArgs">arguments with chapter id</param>
        private void SectionChanged(object sender, GALDELIO.Core.Utility.EventArgs.IdAndBoolEventArgs theArgs)
        {
            // matrix decisions for sections
            ChangeSectionById(theArgs.ID, theArgs.State, double.NaN);

            // A section change on the ProcessType page immediately rebuilds the hidden lists and
            // the Next button state. The branch view then follows the newly chosen type without
            // waiting for a navigation.
            if (this.myActualChapter == ChapterID.ProcessType)
            {
                this.setDisabledChapters();
            }
        }

        #endregion

        #region matrix decisions for chapters

        #region hide rules (basic excel sheets)

        /// <summary>
        /// Function to set the disabled chapters.
        /// </summary>
        private void setDisabledChapters()
        {
            // clear mask
            this.myDisabledChapters.Clear();
            // Both lists are rebuilt from scratch on every call, so nothing from a previous
            // process type remains hidden.
            this.myDisabledBranches.Clear();

            // Runs before the process-type cases and is not undone by them. On S63 or S103
            // machines, chapter 11 and branch 1 stay hidden in addition to whichever set follows,
            // and TypePcbMode is selected.
            if (are2DMachinesOnly)
            {
                this.myDisabledChapters.Add(11);
                this.myDisabledBranches.Add(1);
                this.SetSelection(SectionID.TypePcbMode, true);
            }

            // Without a process type, branches 0, 2, 3 and 4 and chapters 12 to 17 are hidden and
            // Next is disabled. This leaves the process type page as the only usable step.
            if (!this.isItemSelected(ChapterID.ProcessType))
            {
                this.myDisabledBranches.Add(0);
                this.myDisabledBranches.Add(2);
                this.myDisabledBranches.Add(3);
                this.myDisabledBranches.Add(4);
                this.myDisabledChapters.Add(12);
                this.myDisabledChapters.Add(13);
                this.myDisabledChapters.Add(14);
                this.myDisabledChapters.Add(15);
                this.myDisabledChapters.Add(16);
                this.myDisabledChapters.Add(17);
                ((FormBaseWizard)this.myForm).NextButtonEnabled = false;
            }
            else if (this.isSectionSelected(SectionID.Type25DMode))
            {
                // 2.5D settings
                this.myDisabledBranches.Add(0);
                // 2.5D mode hides branch 0 and chapters 13, 15 and 16, and enables Next.
                this.myDisabledChapters.Add(13);
                this.myDisabledChapters.Add(15);
                this.myDisabledChapters.Add(16);
                ((FormBaseWizard)this.myForm).NextButtonEnabled = true;
            }
            else
            {
                // Any other selected process type hides branch 3 and chapter 12 and enables Next.
                // The form then receives the combined branch list below.
                this.myDisabledBranches.Add(3);
                this.myDisabledChapters.Add(12);
                ((FormBaseWizard)this.myForm).NextButtonEnabled = true;
            }

            ((FormBaseWizard)this.myForm).HideBranches(this.myDisabledBranches);
        }

        #endregion

        #region matrixes for some chapters and selections

        /// <summary>
        /// Bool to test if some chapter is existing.
        /// If not, the user is informed, or the chapter is set when no chapter is active.
        /// </summary>
        private bool isProcessTypeSelected
        {
            // The getter has a side effect when nothing is selected. With no active chapter it
            // makes ProcessType the active chapter without a message; otherwise it shows
            // NoProcessType. It returns false in both cases.
            get
            {
                if (this.isItemSelected(ChapterID.ProcessType))
                {
                    return true;
                }

                if (this.myActualChapter == ChapterID.None)
                {
                    this.myActualChapter = ChapterID.ProcessType;
                }
                else
                {
                    this.ShowMessage(MessageID.NoProcessType);
                }

                return false;
            }
        }

        /// <summary>
        /// Bool to test if some chapter is existing.
        /// If not, the user is informed, or the chapter is set when no chapter is active.
        /// </summary>
        private bool isSideSelected
        {
            // Works the same way as isProcessTypeSelected. With no active chapter it makes
            // SelectSides active; otherwise it shows NoSides and returns false.
            get
            {
                if (this.isItemSelected(ChapterID.SelectSides))
                {
                    return true;
                }

                if (this.myActualChapter == ChapterID.None)
                {
                    this.myActualChapter = ChapterID.SelectSides;
                }
                else
                {
                    this.ShowMessage(MessageID.NoSides);
                }

                return false;
            }
        }

        /// <summary>
        /// Bool to test if some chapter is existing.
        /// If not, the user is informed, or the chapter is set when no chapter is active.
        /// </summary>
        private bool isLayerSelected
        {
            // Works the same way for Layers. With no active chapter it makes Layers active;
            // otherwise it shows NoLayer and returns false.
            get
            {
                if (this.isItemSelected(ChapterID.Layers))
                {
                    return true;
                }

                if (this.myActualChapter == ChapterID.None)
                {
                    this.myActualChapter = ChapterID.Layers;
                }
                else
                {
                    this.ShowMessage(MessageID.NoLayer);
                }

                return false;
            }
        }

        /// <summary>
        /// Bool to test if some chapter is existing.
        /// If not, the user is informed.
        /// </summary>
        private bool isSubstrateSelected
        {
            // Unlike the three getters above, it has no case for a missing active chapter. A
            // missing substrate always shows NoSubstrate.
            get
            {
                if (this.isItemSelected(ChapterID.Substrate))
                {
                    return true;
                }

                this.ShowMessage(MessageID.NoSubstrate);
                return false;
            }
        }

        /// <summary>
        /// Bool to test if some chapter is existing.
        /// If not, the user is informed.
        /// </summary>
        private bool isPlatingSelected
        {
            get
            {
                if (this.isItemSelected(ChapterID.PPWplating))
                {
                    return true;
                }

                // A double-sided or single-sided board counts as having a plating choice even when
                // no plating item is picked. matrixTemplate then uses the plain side template.
                if (this.isSectionSelected(SectionID.DoubleSide) ||
                    this.isSectionSelected(SectionID.SingleSided_Bottom) ||
                    this.isSectionSelected(SectionID.SingleSided_Top))
                {
                    return true;
                }

                // Reached only when no plating item and no single-sided or double-sided section is
                // selected.
                this.ShowMessage(MessageID.NoPlating);
                return false;
            }
        }

        /// <summary>
        /// Function with matrix decisions for layers.
        /// </summary>
        private void matrixLayers()
        {
            SectionID theFirst;

            // The first selected layer section is read before the enables change. The last line of
            // the method can then re-apply it with the enabled state the rules below leave it in.
            theFirst = this.GetFirstSelectedSection(ChapterID.Layers);

            // disable all layer sections
            this.EnableSelection(SectionID.SingleCore4Layer, false);
            // Every layer section starts disabled. The plating checks can only turn sections on,
            // and every later check only turns them off. For example, with ProConduct, a
            // Multilayer option, MultiPress and VacuumTable present, only SingleCore4Layer and
            // DoubleCore4Layer end up enabled.
            this.EnableSelection(SectionID.DoubleCore4Layer, false);
            this.EnableSelection(SectionID.SingleCore6Layer, false);
            this.EnableSelection(SectionID.DoubleCore6Layer, false);
            this.EnableSelection(SectionID.SingleCore8Layer, false);
            this.EnableSelection(SectionID.DoubleCore8Layer, false);

            if (this.isSectionExisting(SectionID.ProConduct))
            {
                this.EnableSelection(SectionID.SingleCore4Layer, true);
                this.EnableSelection(SectionID.DoubleCore4Layer, true);
            }

            if (this.isSectionExisting(SectionID.MiniContacRS))
            {
                this.EnableSelection(SectionID.SingleCore4Layer, true);
                this.EnableSelection(SectionID.SingleCore6Layer, true);
                this.EnableSelection(SectionID.DoubleCore6Layer, true);
                this.EnableSelection(SectionID.SingleCore8Layer, true);
                this.EnableSelection(SectionID.DoubleCore8Layer, true);
            }

            if (this.isSectionExisting(SectionID.Contac) || this.isSectionExisting(SectionID.OtherPlating))
            {
                this.EnableSelection(SectionID.SingleCore4Layer, true);
                this.EnableSelection(SectionID.SingleCore6Layer, true);
                this.EnableSelection(SectionID.DoubleCore6Layer, true);
                this.EnableSelection(SectionID.SingleCore8Layer, true);
                this.EnableSelection(SectionID.DoubleCore8Layer, true);
            }

            // no multilayer options available
            if (this.GetFirstExistingSection(ChapterID.Multilayer) == SectionID.None)
            {
                // When the Multilayer chapter has no existing section at all, every layer section
                // is disabled, whatever plating tools exist.
                this.EnableSelection(SectionID.SingleCore4Layer, false);
                this.EnableSelection(SectionID.DoubleCore4Layer, false);
                this.EnableSelection(SectionID.SingleCore6Layer, false);
                this.EnableSelection(SectionID.DoubleCore6Layer, false);
                this.EnableSelection(SectionID.SingleCore8Layer, false);
                this.EnableSelection(SectionID.DoubleCore8Layer, false);
            }

            // special tools
            if (!this.isSectionExisting(SectionID.MultiPress) && this.isSectionExisting(SectionID.OtherPress))
            {
                // OtherPress without MultiPress removes the three double-core choices. In the
                // ProConduct example above, only SingleCore4Layer would then remain.
                this.EnableSelection(SectionID.DoubleCore4Layer, false);
                this.EnableSelection(SectionID.DoubleCore6Layer, false);
                this.EnableSelection(SectionID.DoubleCore8Layer, false);
            }

            if (!this.isSectionExisting(SectionID.VacuumTable))
            {
                // Without VacuumTable, every layer section except DoubleCore4Layer is disabled.
                // DoubleCore4Layer keeps whatever state the earlier checks left it in.
                this.EnableSelection(SectionID.SingleCore4Layer, false);
                this.EnableSelection(SectionID.SingleCore6Layer, false);
                this.EnableSelection(SectionID.DoubleCore6Layer, false);
                this.EnableSelection(SectionID.SingleCore8Layer, false);
                this.EnableSelection(SectionID.DoubleCore8Layer, false);
            }

            // Passes the remembered section together with its current enabled state. A layer
            // choice that the rules just disabled is therefore re-applied with false.
            this.EnableAndSetSelection(theFirst, this.isSectionEnabled(theFirst));
        }

        /// <summary>
        /// Function with matrix decisions for sustrates.
        /// </summary>
        private void matrixSubstrate()
        {
            // All seven substrate sections are re-enabled on each call before the two restrictions
            // below. A restriction therefore lifts as soon as its condition no longer holds.
            this.EnableSelection(SectionID.MaterialFR4FR5, true);
            this.EnableSelection(SectionID.MaterialRO4000, true);
            this.EnableSelection(SectionID.MaterialPolyimide, true);
            this.EnableSelection(SectionID.MaterialPertinex, true);
            this.EnableSelection(SectionID.MaterialPOM, true);
            this.EnableSelection(SectionID.MaterialAluminium6012, true);
            this.EnableSelection(SectionID.MaterialAluminium5083, true);

            if (this.isSectionExisting(SectionID.S43) || this.isSectionExisting(SectionID.E33))
            {
                // If S43 or E33 exists, RO4000 is disabled. For example, with E33 present and
                // VacuumTable missing, both RO4000 and Polyimide end up disabled.
                this.EnableSelection(SectionID.MaterialRO4000, false);
            }

            if (!this.isSectionExisting(SectionID.VacuumTable))
            {
                // Polyimide is enabled only when a VacuumTable section exists.
                this.EnableSelection(SectionID.MaterialPolyimide, false);
            }
        }

        /// <summary>
        /// Function with matrix decisions for plating.
        /// </summary>
        private void matrixPlating()
        {
            // +++ single sided
            if (this.isSectionSelected(SectionID.SingleSided_Bottom) || this.isSectionSelected(SectionID.SingleSided_Top))
            {
                // The blocks below run in order, and a later matching block overwrites the enables
                // of an earlier one. A plating section that no matching block touches keeps the
                // state from the previous call. DoubleCore6Layer and DoubleCore8Layer have no
                // block of their own.
                this.EnableSelection(SectionID.ProConduct, false);
                this.EnableSelection(SectionID.MiniContacRS, false);
                this.EnableSelection(SectionID.Contac, false);
                this.EnableSelection(SectionID.EasyContac, false);
                this.EnableSelection(SectionID.OtherPlating, false);
            }

            // +++ double layer
            if (this.isSectionSelected(SectionID.DoubleSide))
            {
                // A double-sided board enables all five plating choices.
                this.EnableSelection(SectionID.ProConduct, true);
                this.EnableSelection(SectionID.MiniContacRS, true);
                this.EnableSelection(SectionID.Contac, true);
                this.EnableSelection(SectionID.EasyContac, true);
                this.EnableSelection(SectionID.OtherPlating, true);
            }

            if (this.isSectionSelected(SectionID.SingleCore4Layer))
            {
                // The 4-layer single-core board enables every plating choice except EasyContac.
                this.EnableSelection(SectionID.ProConduct, true);
                this.EnableSelection(SectionID.MiniContacRS, true);
                this.EnableSelection(SectionID.Contac, true);
                this.EnableSelection(SectionID.EasyContac, false);
                this.EnableSelection(SectionID.OtherPlating, true);
            }

            if (this.isSectionSelected(SectionID.DoubleCore4Layer))
            {
                this.EnableSelection(SectionID.ProConduct, true);
                // The 4-layer double-core board leaves only ProConduct enabled, which matches the
                // single double-core 4 template in matrixTemplate.
                this.EnableSelection(SectionID.MiniContacRS, false);
                this.EnableSelection(SectionID.Contac, false);
                this.EnableSelection(SectionID.EasyContac, false);
                this.EnableSelection(SectionID.OtherPlating, false);
            }

            if (this.isSectionSelected(SectionID.SingleCore6Layer))
            {
                // 6-layer and 8-layer single-core boards disable ProConduct and EasyContac and
                // enable the other three platings.
                this.EnableSelection(SectionID.ProConduct, false);
                this.EnableSelection(SectionID.MiniContacRS, true);
                this.EnableSelection(SectionID.Contac, true);
                this.EnableSelection(SectionID.EasyContac, false);
                this.EnableSelection(SectionID.OtherPlating, true);
            }

            if (this.isSectionSelected(SectionID.SingleCore8Layer))
            {
                this.EnableSelection(SectionID.ProConduct, false);
                this.EnableSelection(SectionID.MiniContacRS, true);
                this.EnableSelection(SectionID.Contac, true);
                this.EnableSelection(SectionID.EasyContac, false);
                this.EnableSelection(SectionID.OtherPlating, true);
            }

            // +++ process 2.5D
            if (this.isSectionSelected(SectionID.Process25DBottom) ||
                this.isSectionSelected(SectionID.Process25DTop) ||
                this.isSectionSelected(SectionID.Process25DDouble))
            {
                // Any 2.5D process disables every plating choice. Because this block comes after
                // the layer blocks, it overrides them.
                this.EnableSelection(SectionID.ProConduct, false);
                this.EnableSelection(SectionID.MiniContacRS, false);
                this.EnableSelection(SectionID.Contac, false);
                this.EnableSelection(SectionID.EasyContac, false);
                this.EnableSelection(SectionID.OtherPlating, false);
            }

            // Runs after all rules, so its result on the plating chapter is the one applied last.
            this.DisableNoneAvailableTools(ChapterID.PPWplating);
        }

        #endregion

        #endregion

        #region handle opening new document

        /// <summary>
        /// Function to open a new document.
        /// </summary>
        private void openNewDocument()
        {
            // The `as` cast yields null if the stack returns no OperationNewDocument. No document
            // is started then, but the material below is still updated.
            OperationNewDocument myNewOp = Core.UI.UILogicController.OperationStack.GetOperation((int)GALDELIO.Core.UI.OperationID.NewDefaultDocument, false) as OperationNewDocument;

            if (myNewOp != null)
            {
                // WizardControlled is set before Start so the new-document operation runs knowing
                // the wizard started it.
                myNewOp.WizardControlled = true;
                myNewOp.Start();
            }

            // The project material is read again after the new document starts and is handed to
            // ProcessTools, even when it is null.
            Material theMaterial;
            OperationMaterialProperties.GetProjectMaterial(out theMaterial);
            UILogicController.InstanceRP.ProcessTools.ActualMaterial = theMaterial;

            // Only in PCB mode, with both a material and a machine object present, is the
            // machine's inserted material replaced by the project material's GUID. This can
            // overwrite the value saveMaterial wrote.
            if (theMaterial != null &&
                UILogicController.InstanceRP.MachineControllerPritalio.Pritalio != null &&
                this.isSectionSelected(SectionID.TypePcbMode))
            {
                UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.PritalioSettings.Material.Material_InsertedType = theMaterial.GUID;
            }
        }

        #endregion

        #region handle reading and storing options

        /// <summary>
        /// Function for matrix decisions to find the right template file for operation decisions.
        /// </summary>
        /// <returns>returns the specific template name</returns>
        private string matrixTemplate()
        {
            // The two press checks are evaluated once and reused by every layer case below.
            bool hasMultiPress = this.isSectionExisting(SectionID.MultiPress);
            bool hasOtherPress = this.isSectionExisting(SectionID.OtherPress);

            // The first match wins, checked in order: single-sided bottom, single-sided top,
            // double side, then the layer cases. If nothing in this block matches, control falls
            // through to the 2.5D checks.
            if (this.isSectionSelected(SectionID.TypePcbMode))
            {
                // +++ single sided
                if (this.isSectionSelected(SectionID.SingleSided_Bottom))
                {
                    return "Template_SingleSided_Bottom";
                }

                if (this.isSectionSelected(SectionID.SingleSided_Top))
                {
                    return "Template_SingleSided_Top";
                }

                // +++ double layer
                if (this.isSectionSelected(SectionID.DoubleSide))
                {
                    // A double-sided board with no plating item selected gets the plain
                    // Template_DoubleSide, matching isPlatingSelected, which accepts a double side
                    // without plating. If a plating item is selected but none of the five below,
                    // the search moves on to the layer cases.
                    if (!this.isItemSelected(ChapterID.PPWplating))
                    {
                        return "Template_DoubleSide";
                    }

                    if (this.isSectionSelected(SectionID.ProConduct))
                    {
                        return "Template_DoubleSide_ProConduct";
                    }

                    if (this.isSectionSelected(SectionID.MiniContacRS))
                    {
                        return "Template_DoubleSide_MiniContacRS";
                    }

                    if (this.isSectionSelected(SectionID.Contac))
                    {
                        return "Template_DoubleSide_Contac";
                    }

                    if (this.isSectionSelected(SectionID.EasyContac))
                    {
                        return "Template_DoubleSide_EasyContac";
                    }

                    if (this.isSectionSelected(SectionID.OtherPlating))
                    {
                        return "Template_DoubleSide_OtherPlating";
                    }
                }

                // +++ 4 layers single core
                if (this.isSectionSelected(SectionID.SingleCore4Layer))
                {
                    // OtherPress is checked before MultiPress. For example, a 4-layer single-core
                    // board with both presses and Contac returns
                    // Template_SingleCore4_OtherPress_Contac, and the MultiPress names are used
                    // only when OtherPress is missing.
                    if (hasOtherPress)
                    {
                        if (this.isSectionSelected(SectionID.ProConduct))
                        {
                            return "Template_SingleCore4_OtherPress_ProConduct";
                        }

                        if (this.isSectionSelected(SectionID.MiniContacRS))
                        {
                            return "Template_SingleCore4_OtherPress_MiniContacRS";
                        }

                        if (this.isSectionSelected(SectionID.Contac))
                        {
                            return "Template_SingleCore4_OtherPress_Contac";
                        }

                        if (this.isSectionSelected(SectionID.OtherPlating))
                        {
                            return "Template_SingleCore4_OtherPress_OtherPlating";
                        }
                    }

                    if (hasMultiPress)
                    {
                        if (this.isSectionSelected(SectionID.ProConduct))
                        {
                            return "Template_SingleCore4_MultiPress_ProConduct";
                        }

                        if (this.isSectionSelected(SectionID.MiniContacRS))
                        {
                            return "Template_SingleCore4_MultiPress_MiniContacRS";
                        }

                        if (this.isSectionSelected(SectionID.Contac))
                        {
                            return "Template_SingleCore4_MultiPress_Contac";
                        }

                        if (this.isSectionSelected(SectionID.OtherPlating))
                        {
                            return "Template_SingleCore4_MultiPress_OtherPlating";
                        }
                    }
                }

                // +++ 4 layers double core
                if (this.isSectionSelected(SectionID.DoubleCore4Layer) &&
                    this.isSectionSelected(SectionID.ProConduct) &&
                    hasMultiPress)
                {
                    // The 4-layer double-core board has a template only for ProConduct with
                    // MultiPress. Any other combination falls through.
                    return "Template_DoubleCore4_MultiPress_ProConduct";
                }

                // +++ 6 layers single core
                if (this.isSectionSelected(SectionID.SingleCore6Layer) && (hasOtherPress || hasMultiPress))
                {
                    // The 6-layer single-core templates need either press, and their names do not
                    // depend on which press it is.
                    if (this.isSectionSelected(SectionID.MiniContacRS))
                    {
                        return "Template_SingleCore6_MiniContacRS";
                    }

                    if (this.isSectionSelected(SectionID.Contac))
                    {
                        return "Template_SingleCore6_Contac";
                    }

                    if (this.isSectionSelected(SectionID.OtherPlating))
                    {
                        return "Template_SingleCore6_OtherPlating";
                    }
                }

                // +++ 6 layers double core
                if (this.isSectionSelected(SectionID.DoubleCore6Layer) && hasMultiPress)
                {
                    // Double-core 6-layer and 8-layer templates require MultiPress, just as
                    // matrixLayers disables those boards when only OtherPress exists.
                    if (this.isSectionSelected(SectionID.MiniContacRS))
                    {
                        return "Template_DoubleCore6_MiniContacRS";
                    }

                    if (this.isSectionSelected(SectionID.Contac))
                    {
                        return "Template_DoubleCore6_Contac";
                    }

                    if (this.isSectionSelected(SectionID.OtherPlating))
                    {
                        return "Template_DoubleCore6_OtherPlating";
                    }
                }

                // +++ 8 layers single core
                if (this.isSectionSelected(SectionID.SingleCore8Layer) && (hasOtherPress || hasMultiPress))
                {
                    if (this.isSectionSelected(SectionID.MiniContacRS))
                    {
                        return "Template_SingleCore8_MiniContacRS";
                    }

                    if (this.isSectionSelected(SectionID.Contac))
                    {
                        return "Template_SingleCore8_Contac";
                    }

                    if (this.isSectionSelected(SectionID.OtherPlating))
                    {
                        return "Template_SingleCore8_OtherPlating";
                    }
                }

                // +++ 8 layers double core
                if (this.isSectionSelected(SectionID.DoubleCore8Layer) && hasMultiPress)
                {
                    if (this.isSectionSelected(SectionID.MiniContacRS))
                    {
                        return "Template_DoubleCore8_MiniContacRS";
                    }

                    if (this.isSectionSelected(SectionID.Contac))
                    {
                        return "Template_DoubleCore8_Contac";
                    }

                    if (this.isSectionSelected(SectionID.OtherPlating))
                    {
                        return "Template_DoubleCore8_OtherPlating";
                    }
                }
            }

            // +++ handle being in 2.5D mode
            if (this.isSectionSelected(SectionID.Type25DMode))
            {
                // The 2.5D checks are reached when PCB mode is not selected, or when the PCB block
                // found no template.
                if (this.isSectionSelected(SectionID.Process25DBottom))
                {
                    return "Template_25DBottom";
                }

                if (this.isSectionSelected(SectionID.Process25DTop))
                {
                    return "Template_25DTop";
                }

                if (this.isSectionSelected(SectionID.Process25DDouble))
                {
                    return "Template_25DDouble";
                }
            }

            // No matching template yields an empty string. saveValues converts it with
            // TemplateFileToName and stores a result only if it is non-empty.
            return string.Empty;
        }

        /// <summary>
        /// Function to initialize the values - read from options.
        /// </summary>
        private void initValues()
        {
            // release the form if the language has changed
            if (this.myForm != null &&
                ((CProBaseForm)this.myForm).LangKey != null &&
                !((CProBaseForm)this.myForm).LangKey.Equals(TranslationController.GetCurentLanguage()))
            {
                ((FormBaseWizard)this.myForm).SendChapterChanged -= this.ChapterChanged;
                ((FormBaseWizard)this.myForm).ControlValueChanged -= this.SectionChanged;
                ((FormBaseWizard)this.myForm).SendClickButton -= this.ClickButtonChanged;
                // The three operation events are detached from the old form along with the three
                // form events above. A form built for the previous language then stops receiving
                // messages before it is dropped.
                SendMessage -= this.myForm.ReceiveMessage;
                ChangeControlShape -= this.myForm.ReceiveEnableSection;
                ChangeControlValue -= this.myForm.ReceiveSelectSection;

                // Clearing the reference makes the next block build a fresh form in the current
                // language.
                this.myForm = null;
            }

            // The six subscriptions made here mirror the six removals above. A handler added in
            // one place needs a matching line in the other.
            if (this.myForm == null)
            {
                this.myForm = new FormPPWizard();

                ((FormBaseWizard)this.myForm).SendChapterChanged += this.ChapterChanged;

                // control of value change event (material decision tree)
                ((FormBaseWizard)this.myForm).ControlValueChanged += this.SectionChanged;

                ((FormBaseWizard)this.myForm).SendClickButton += this.ClickButtonChanged;

                // new events
                SendMessage += this.myForm.ReceiveMessage;
                ChangeControlShape += this.myForm.ReceiveEnableSection;
                ChangeControlValue += this.myForm.ReceiveSelectSection;
            }

            // The section list is rebound to the form on every start, because the form may have
            // been rebuilt above.
            this.theSectionsAsArrayList = ((FormBaseWizard)this.myForm).TheSections;

            string theGroup = SettingsMachine.MachineConfigGroup;
            PreferencesController theOps = UILogicController.PreferencesController;

            // If preference 1000 from the null group is zero or negative, nothing is read from the
            // preferences and the material preselection below is skipped too. The form then keeps
            // whatever sections it already held.
            if (theOps.GetIntegerValue(null, 1000) <= 0)
            {
                return;
            }

            // Existing options are cleared before Machine, Options, Plating, Multilayer and
            // Finishing are added from keys 1071 to 1078.
            this.ClearOptionsViaString();

            this.AddOptionViaString(ChapterID.Machine, theOps.GetStringValue(theGroup, 1071));
            this.AddOptionViaString(ChapterID.Options, theOps.GetStringValue(theGroup, 1073));
            this.AddOptionViaString(ChapterID.Plating, theOps.GetStringValue(theGroup, 1076));
            this.AddOptionViaString(ChapterID.Multilayer, theOps.GetStringValue(theGroup, 1077));
            this.AddOptionViaString(ChapterID.Finishing, theOps.GetStringValue(theGroup, 1078));

            // The four user choices are set from keys 1080 to 1083. saveValues writes these same
            // keys back after OK, so the last choices reappear on the next start.
            this.SetOptionViaString(ChapterID.Layers, theOps.GetStringValue(theGroup, 1080));
            this.SetOptionViaString(ChapterID.Substrate, theOps.GetStringValue(theGroup, 1081));
            this.SetOptionViaString(ChapterID.PPWplating, theOps.GetStringValue(theGroup, 1082));
            this.SetOptionViaString(ChapterID.PPWfinishing, theOps.GetStringValue(theGroup, 1083));

            Material theMaterial;

            OperationMaterialProperties.GetProjectMaterial(out theMaterial);

            // With a project material, every standard-material section is deselected, and only the
            // one whose GUID equals the material's GUID is selected again. For example, an FR4
            // project material leaves only FR4's section selected, and an unknown GUID leaves none
            // selected.
            if (theMaterial != null)
            {
                foreach (StandardMaterials theMaterialId in Enum.GetValues(typeof(StandardMaterials)))
                {
                    SectionID tmpSelection = SectionToEnum.StandardMaterialToSectionId(theMaterialId);

                    this.SetSelection(tmpSelection, false);

                    if (theMaterial.GUID == GUIDAttribute.GetGUID(theMaterialId))
                    {
                        tmpSelection = SectionToEnum.StandardMaterialToSectionId(theMaterialId);
                        this.SetSelection(tmpSelection, true);
                    }
                }
            }
        }

        /// <summary>
        /// Function to save the values at the preferences.
        /// </summary>
        private void saveValues()
        {
            string theGroup = SettingsMachine.MachineConfigGroup;
            PreferencesController theOps = UILogicController.PreferencesController;

            // Only the four chapters that initValues sets are written back. The machine and option
            // chapters, which initValues adds from keys 1071 to 1078, are not stored here.
            theOps.SetValue(theGroup, 1080, this.GetOptionString(ChapterID.Layers));
            theOps.SetValue(theGroup, 1081, this.GetOptionString(ChapterID.Substrate));
            theOps.SetValue(theGroup, 1082, this.GetOptionString(ChapterID.PPWplating));
            theOps.SetValue(theGroup, 1083, this.GetOptionString(ChapterID.PPWfinishing));

            // +++ store the used template
            string myTemplate = OperationNewDocument.TemplateFileToName(this.matrixTemplate());

            if (!string.IsNullOrEmpty(myTemplate))
            {
                // The template name goes to key 10 in the null group only when non-empty, so an
                // unmatched combination leaves the previous template in place.
                theOps.SetValue(null, 10, myTemplate);
            }
        }

        /// <summary>
        /// Function to save the values.
        /// </summary>
        private void saveMaterial()
        {
            // +++ register changed material
            StandardMaterials materialType = 0;
            // The first selected substrate section is mapped to a standard material. A section
            // with no entry in SectionIdToMaterialType ends the method without touching
            // preferences or the machine.
            SectionID theSection = this.GetFirstSelectedSection(ChapterID.Substrate);

            if (!SectionToEnum.SectionIdToMaterialType.TryGetValue(theSection, out materialType))
            {
                return;
            }

            // The requested material's GUID may be replaced by checkAndGetMaterial's fallback, or
            // by an empty string, before it is stored.
            string theMaterial = this.checkAndGetMaterial(GUIDAttribute.GetGUID(materialType));

            PreferencesController theOps = UILogicController.PreferencesController;

            if (theOps != null)
            {
                // Key 2021 is updated only if it already exists, while key 2026 is always written.
                if (theOps.IsValueFound(null, 2021))
                {
                    theOps.SetValue(null, 2021, theMaterial);
                }

                theOps.SetValue(null, 2026, theMaterial);
            }

            Material theProjectMaterial;

            // The project material is read again after the preferences change and passed to
            // ProcessTools.
            OperationMaterialProperties.GetProjectMaterial(out theProjectMaterial);
            UILogicController.InstanceRP.ProcessTools.ActualMaterial = theProjectMaterial;

            if (UILogicController.InstanceRP.MachineControllerPritalio.Pritalio != null)
            {
                // The machine receives the checked GUID string, which is empty if
                // checkAndGetMaterial found no available material.
                UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.PritalioSettings.Material.Material_InsertedType = theMaterial;
            }
        }

        /// <summary>
        /// Check and get a valid material.
        /// </summary>
        /// <param name="theMaterialGuid">the material guid</param>
        /// <returns>returns the guid of the found material</returns>
        private string checkAndGetMaterial(string theMaterialGuid)
        {
            // The fallback order is: the requested material if it is valid and available, then FR4
            // under the same test, then the first material GetAvailableMaterials returns, and
            // finally an empty string.
            GALDELIO.Core.ToolLibrary.GALDELIOToolLibrary theLibrary =
                UILogicController.InstanceRP.ToolLibrary;

            Material theMaterial = theLibrary.ToolDataHandler.FindMaterial(theMaterialGuid);

            if (Material.IsValid(theMaterial) && theMaterial.Available)
            {
                return theMaterial.GUID;
            }

            theMaterial = theLibrary.ToolDataHandler.FindMaterial(StandardMaterials.FR4);

            if (Material.IsValid(theMaterial) && theMaterial.Available)
            {
                return theMaterial.GUID;
            }

            var theMaterials = theLibrary.ToolDataHandler.GetAvailableMaterials();

            // The loop returns on its first element, so only the first available material is ever
            // used. An empty collection falls through to the empty string.
            foreach (Material myMat in theMaterials)
            {
                string theReturn = myMat.GUID;

                return theReturn;
            }

            return string.Empty;
        }

        #endregion

        #endregion
    }
}
