/*
 * Runs the equipment configuration wizard. It builds a FormECWizard, restores earlier choices from
 * the machine-config preferences and shows the dialog modally. On OK it writes the choices back
 * and applies them to the connected machine and the tool library. The form raises chapter, section
 * and button events, and this class answers them by refusing or redirecting chapter moves,
 * connecting to the selected machine and keeping dependent sections in step; it drives the form
 * back through its own events. The chosen machine sets the defaults for vacuum table, MKHP plate,
 * camera and dispenser, which are held in fields until saveValues applies them. initValues must
 * run first, since it creates the form and wires both event directions.
 */
using GALDELIO.CPro2DBase.UI;
namespace GALDELIO.Pritalio.UI.Wizard
{
	#region Namespace Declarations

  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Windows.Forms;

  using GALDELIO.Core.Client.IContracts.Enumerations;
  using GALDELIO.Core.ToolLibrary;
  using GALDELIO.Core.ToolLibrary.Enumerations;
  using GALDELIO.Core.UI.Common;
  using GALDELIO.Core.UI.Common.CoreResources.Forms;
  using GALDELIO.Core.Utility;
  using GALDELIO.Core.Utility.EventArgs;
  using GALDELIO.CPro2DBase.Machines.Enumerations;

  using GALDELIO.Pritalio.Machines;
  using GALDELIO.Pritalio.Machines.Machine;
	
  #endregion
	
  /// <summary>
  /// OperationECWizard
  /// </summary>
  internal partial class OperationECWizard : OperationBaseWizard
	{
		/// <summary>
		/// Classifies a feature per machine model: yes means fitted by default, no means absent,
		/// option means the user may choose, and UNKNOWN is returned for any section the lookup
		/// tables below do not list.
		/// </summary>
		private enum defaulOptions { UNKNOWN, no, yes, option }

		/// <summary>
		/// Created by initValues and recreated there when disposed, so it is null until the first
		/// startOperation.
		/// </summary>
		FormECWizard myForm;
		/// <summary>
		/// ChapterID values, stored as ints, that are handed to the form's HideBranches;
		/// hideChapters rebuilds this list each time but keeps an Options entry if one is present.
		/// </summary>
		private System.Collections.Generic.IList<int> myHiddenChapters = new System.Collections.Generic.List<int>();

        /// <summary>
        /// Records whether the user had mounted the vacuum table.
        /// </summary>
        bool myIsVacuumTableMounted;

        /// <summary>
        /// Records whether the user has mounted the MKHP plate instead of a vacuum table.
        /// </summary>
        bool myIsMKHPPlateMounted;

        /// <summary>
        /// Records whether the user has mounted the camera.
        /// </summary>
        bool myIsCameraMounted;
				
				/// <summary>
		/// Constructor
		/// </summary>
		public OperationECWizard()
			: base((int)OperationID.EquipmentConfigurationWizard)
		{
		}

        /// <summary>
        /// Enables the possible selection of all machines.
        /// </summary>
        void enableMachineChapter()
        {
            SectionID sid;
            foreach (Machines.PritalioTypes item in Enum.GetValues(typeof(Machines.PritalioTypes)))
            {
                if (SectionToEnum.MachineTypeToSectionId.TryGetValue(item, out sid))
                {
                    EnableSection(sid, true);
                }
            }
        }
    #region Constants

    /// <summary>
    /// Preference IDs used with the PreferencesController; the wizard-executed and
    /// suspended-while-saving entries are read and written with a null group, the others in the
    /// machine-config group.
    /// </summary>
    private const int cPreferenceWizardExecuted = 1000;
    private const int cPreferenceMachine = 1071;
    private const int cPreferenceOptions = 1073;
    private const int cPreferenceTools = 1074;
    private const int cPreferenceDispenserTools = 1075;
    private const int cPreferencePlating = 1076;
    private const int cPreferenceMultilayer = 1077;
    private const int cPreferenceFinishing = 1078;
    private const int cPreferenceCad = 1079;
    private const int cPreferenceSuspendedWhileSaving = 63;

    private const int cMachineSectionsLowerBound = 100;
    private const int cMachineSectionsUpperBound = 114;

    /// <summary>
    /// The DispenserTools value with this number is left out of the dispenser list that saveValues
    /// stores.
    /// </summary>
    private const int cExcludedDispenserTool = 6;

    // True while the wizard connects to the machine.
    private static bool myWizardTrysToConnect;
    // True until the user has answered whether the machine defaults' vacuum table is used.
    private bool myUseDefaultValueForVacuumTable;

    #endregion

    #region Properties

    /// <summary>
    /// Reads straight through to the form, so it only works after initValues has created myForm.
    /// </summary>
    public FlowLayoutPanel ConnectingStepsPanel { get { return myForm.ConnectingStepsPanel; } }

    /// <summary>
    /// Static, so code without an instance can see that a connect attempt from this wizard is under
    /// way; tryToConnect sets the flag only around the connect call.
    /// </summary>
    public static bool WizardTrysToConnect { get { return myWizardTrysToConnect; } }

    #endregion

    #region Exported Methods

    /// <summary>
    /// Returns true for exactly three other operation IDs: AssignTool, Delete and TeachToolHolder.
    /// Every other ID gives false.
    /// </summary>
    public override bool IsValid(int theOtherOperationID)
    {
      return theOtherOperationID == (int)GALDELIO.Core.UI.OperationID.AssignTool
             || theOtherOperationID == (int)GALDELIO.Core.UI.OperationID.Delete
             || theOtherOperationID == (int)OperationID.TeachToolHolder;
    }

    /// <summary>
    /// Takes the machine from the stored preferences, not from a live connection. The stored text
    /// is parsed as a SectionID name and then mapped to a PritalioTypes value. A missing entry,
    /// text that is not a SectionID name, or a section without a machine mapping all give
    /// UNDEFINED.
    /// </summary>
    public static PritalioTypes MachineSelected
    {
      get
      {
        string myGroup = SettingsMachine.MachineConfigGroup;
        PreferencesController myPreferences = GALDELIO.Core.UI.UILogicController.PreferencesController;

        if (myPreferences.IsValueFound(myGroup, cPreferenceMachine) == false)
        {
          return PritalioTypes.UNDEFINED;
        }

        string mTypeString = myPreferences.GetStringValue(myGroup, cPreferenceMachine);
        SectionID mMachineSection;

        try
        {
          // Invalid or unknown stored text yields PRITALIO_INVALID instead of an exception.
          mMachineSection = (SectionID)Enum.Parse(typeof(SectionID), mTypeString);
        }
        catch (ArgumentException)
        {
          return PritalioTypes.UNDEFINED;
        }

        PritalioTypes thePritalioType;

        if (SectionToEnum.SectionIdToMachineType.TryGetValue(mMachineSection, out thePritalioType))
        {
          return thePritalioType;
        }

        return PritalioTypes.UNDEFINED;
      }
    }

    /// <summary>
    /// Gives NO when theMachine differs from the stored machine or no machine is stored. Gives YES
    /// when the stored options text contains the name of SectionID.Camera as a substring. Gives
    /// UNKNOWN in all other cases, including an empty options text.
    /// </summary>
    public static GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState IsCameraSelected(PritalioTypes theMachine)
    {
      if (theMachine != MachineSelected)
      {
        return GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState.NO;
      }

      string myGroup = SettingsMachine.MachineConfigGroup;
      PreferencesController myPreferences = GALDELIO.Core.UI.UILogicController.PreferencesController;

      if (myPreferences.IsValueFound(myGroup, cPreferenceMachine) == false)
      {
        return GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState.NO;
      }

      string mOptions = myPreferences.GetStringValue(myGroup, cPreferenceOptions);

      if (string.IsNullOrEmpty(mOptions) == false)
      {
        if (mOptions.Contains(SectionID.Camera.ToString()))
        {
          return GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState.YES;
        }
      }

      return GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState.UNKNOWN;
    }

    #endregion

    #region Non exported Methods

    /// <summary>
    /// Order matters here. initValues builds or reuses the form and restores stored choices before
    /// the machine chapter is opened up. A live connection then overrides the stored machine, and
    /// only after that are the machine's options applied.
    /// </summary>
    protected override void startOperation()
    {
      this.initValues();

      ((Form)this.myForm).StartPosition = FormStartPosition.CenterParent;

      // Opens every machine section for selection; the block below locks them again when a machine
      // is already connected.
      this.enableMachineChapter(true);

      MachineLogicController myMachineController = UILogicController.InstanceRP.MachineControllerPritalio;

      // With a live connection of known type, the machine chapter is cleared, the connected type
      // is selected and then all machine sections are disabled, so the user cannot pick a
      // different machine.
      if (myMachineController != null
          && myMachineController.IsMachineConnected
          && myMachineController.ConnectedMachine != PritalioTypes.UNDEFINED)
      {
        this.resetMachineChapter();

        this.setMachineType = myMachineController.ConnectedMachine;

        this.enableMachineChapter(false);
      }

      // Covers both a machine restored from preferences and one taken from the connection;
      // UNDEFINED and None both mean nothing usable is selected.
      SectionID myFirstSelectedMachine = this.GetFirstSelectedSection(ChapterID.Machine);

      if (myFirstSelectedMachine != SectionID.UNDEFINED && myFirstSelectedMachine != SectionID.None)
      {
        this.setMachineOptions(myFirstSelectedMachine);

        // Once a machine is known, its options come from its defaults and the Options chapter is
        // hidden; the Contains check keeps the list free of duplicates.
        if (this.myHiddenChapters.Contains((int)ChapterID.Options) == false)
        {
          this.myHiddenChapters.Add((int)ChapterID.Options);
        }

        ((FormBaseWizard)this.myForm).HideBranches(this.myHiddenChapters);
      }

      // Any dialog result other than OK aborts the operation without saving.
      if (((Form)this.myForm).ShowDialog(GALDELIO.Core.UI.UILogicController.MainFrame as FormMainFrame) != DialogResult.OK)
      {
        this.Abort();
        return;
      }

      // A save that does not return OK, as reported by the tool library update, also aborts
      // instead of committing.
      if (this.saveValues() != Result.OK)
      {
        this.Abort();
        return;
      }

      this.Commit();
    }

    /// <summary>
    /// Handles the form's chapter navigation. The chapter finally chosen is returned through
    /// theArgs.Return, so setting theNewChapter back to myActualChapter is how a move is refused.
    /// </summary>
    private void ChapterChanged(object theSender, IdAndReturnEventArgs theArgs)
    {
      ChapterID theNewChapter = (ChapterID)theArgs.ID;

      // Leaving the Machine chapter is refused while no machine is connected and none is selected.
      if (this.myActualChapter == ChapterID.Machine && this.isMachineConectOrSelect == false)
      {
        ((FormBaseWizard)this.myForm).ShowWizardMessage(MessageID.ConectMachine);

        theNewChapter = this.myActualChapter;
      }

      // The ConnectSteps chapter is selected and repainted before the blocking connect attempt, so
      // its panel is visible while tryToConnect runs. The default target afterwards is Options.
      if (theNewChapter == ChapterID.ConnectSteps)
      {
        ((FormBaseWizard)this.myForm).SelectAChapter(theNewChapter);

        ((Control)this.myForm).Refresh();

        theNewChapter = ChapterID.Options;

        if (this.tryToConnect() == false)
        {
          // After a failed connect, an OK answer sends the user back to Machine; any other answer
          // still goes on to Options.
          if (((FormBaseWizard)this.myForm).ShowWizardMessage(MessageID.CheckMachineConect) == DialogResult.OK)
          {
            theNewChapter = ChapterID.Machine;
          }
        }
      }

      // isToolSelected may show a dialog; the wizard stays on Tools only when it reports false.
      if (this.myActualChapter == ChapterID.Tools && this.isToolSelected == false)
      {
        theNewChapter = this.myActualChapter;
      }

      // SetChapter has the final say on the target, and its result is what the form receives.
      theNewChapter = this.SetChapter(theNewChapter);

      theArgs.Return = (int)theNewChapter;

      // The Next button shows the finish label only on the summary chapter.
      if (theNewChapter == ChapterID.ECWsummary)
      {
        ((FormBaseWizard)this.myForm).NextButtonText = TranslationController.tr(ECWizardRessources.GetText(ECWizardRessources.Message.Fin));
      }
      else
      {
        ((FormBaseWizard)this.myForm).NextButtonText = TranslationController.tr(ECWizardRessources.GetText(ECWizardRessources.Message.NextButtonLabel));
      }
    }

    /// <summary>
    /// Handles a changed control. The change is applied to the section list first, so every helper
    /// below sees the new state. The index in theArgs.ID is then turned into a SectionID to decide
    /// which dependent sections to update.
    /// </summary>
    private void onSectionChanged(object sender, GuiEventArgs theArgs)
    {
      this.ChangeSectionById(theArgs.ID, theArgs.State, theArgs.Value);

      SectionID mySectionChanged = this.GetSectionIdByIndex(theArgs.ID);

      switch (mySectionChanged)
      {
        case SectionID.VacuumTable:
          this.vacuumSelected = theArgs.State;
          break;

        case SectionID.Camera:
          // The camera choice decides whether Finishing is hidden, so the chapters are rebuilt and
          // the form repainted.
          this.cameraSelected = theArgs.State;

          this.hideChapters();

          ((Control)this.myForm).Refresh();
          break;

        case SectionID.Toolset:
          this.selectToolset(theArgs.State);
          break;

        case SectionID.RFToolset:
          this.selectToolsetRf(theArgs.State);
          break;

        case SectionID.AllTools:
          this.allToolsSelected = theArgs.State;
          break;

        default:
          // A mill or drill tool counts as removed when it is unchecked or when its value drops to
          // 0.1 or less, for example a value of 0.05. Its toolset checkboxes and AllTools are then
          // cleared.
          if (this.isSectionMillDrillTool(mySectionChanged))
          {
            if (theArgs.State == false || theArgs.Value <= 0.1)
            {
              this.removeCorespondingToolset(mySectionChanged);
            }
          }
          break;
      }

      // Strict bounds: only sections strictly between 100 and 114 count as machines (S43 to
      // VIRTUAL), so 100 itself never triggers option preselection.
      if ((int)mySectionChanged > cMachineSectionsLowerBound && (int)mySectionChanged < cMachineSectionsUpperBound)
      {
        // Picking a machine returns the vacuum choice to the machine defaults, replacing an
        // earlier manual vacuum choice.
        this.myUseDefaultValueForVacuumTable = true;

        this.setMachineOptions(mySectionChanged);

        // Repaints only when the changed section is the first selected machine, since that is the
        // machine whose defaults were applied.
        if (mySectionChanged == this.GetFirstSelectedSection(ChapterID.Machine))
        {
          ((Control)this.myForm).Refresh();
        }
      }
    }

    /// <summary>
    /// Applies a machine's defaults to the option sections and ignores sections outside the machine
    /// range. The camera must be preselected before hideChapters runs, because hideChapters reads
    /// myIsCameraMounted to decide whether Finishing is hidden.
    /// </summary>
    private void setMachineOptions(SectionID theMachine)
    {
      if ((int)theMachine <= cMachineSectionsLowerBound || (int)theMachine >= cMachineSectionsUpperBound)
      {
        return;
      }

      this.preselectVacuumTableOptions();

      this.preselectCameraOption();

      this.hideChapters();
    }

    /// <summary>
    /// True when a machine is connected or anything in the Machine chapter is selected;
    /// ChapterChanged uses it to guard leaving the Machine chapter.
    /// </summary>
    private bool isMachineConectOrSelect
    {
      get
      {
        if (UILogicController.InstanceRP.MachineControllerPritalio.IsMachineConnected)
        {
          return true;
        }

        if (this.isItemSelected(ChapterID.Machine))
        {
          return true;
        }

        return false;
      }
    }

    /// <summary>
    /// Connects to the first selected machine while Next and Cancel are disabled, so the user
    /// cannot move on or close the wizard during the attempt. When that section has no machine type
    /// mapping, no attempt is made and false is returned. On success with a reported type other
    /// than UNDEFINED or PRITALIO_M702, the machine chapter is reset, the reported type is selected
    /// and all machine sections are disabled.
    /// </summary>
    private bool tryToConnect()
    {
      PritalioTypes mySelectedPritalioType;
      SectionID mySelectedMachine;
      bool myResult = false;
      MachineLogicController myMachineController = UILogicController.InstanceRP.MachineControllerPritalio;

      ((FormBaseWizard)this.myForm).NextButtonEnabled = false;

      ((FormBaseWizard)this.myForm).CancelButtonEnabled = false;

      mySelectedMachine = this.GetFirstSelectedSection(ChapterID.Machine);

      if (SectionToEnum.SectionIdToMachineType.TryGetValue(mySelectedMachine, out mySelectedPritalioType))
      {
        myWizardTrysToConnect = true;

        myResult = myMachineController.MachineConnectSetViews(mySelectedPritalioType, true);

        myWizardTrysToConnect = false;
      }

      if (myResult)
      {
        if (myMachineController.MachineType != PritalioTypes.UNDEFINED && myMachineController.MachineType != PritalioTypes.PRITALIO_M702)
        {
          this.resetMachineChapter();

          this.setMachineType = myMachineController.MachineType;

          this.enableMachineChapter(false);
        }
      }

      ((FormBaseWizard)this.myForm).NextButtonEnabled = true;

      ((FormBaseWizard)this.myForm).CancelButtonEnabled = true;

      return myResult;
    }

    /// <summary>
    /// Enables and deselects every mapped machine section, so a following setMachineType leaves
    /// exactly one machine selected.
    /// </summary>
    private void resetMachineChapter()
    {
      SectionID myMachineSection;

      foreach (PritalioTypes myMachineType in Enum.GetValues(typeof(PritalioTypes)))
      {
        if (!SectionToEnum.MachineTypeToSectionId.TryGetValue(myMachineType, out myMachineSection))
          continue;

        this.EnableSection(myMachineSection, true);

        this.SetSelection(myMachineSection, false);
      }
    }

    /// <summary>
    /// Enables or disables every machine section that has a mapping, without changing its
    /// selection.
    /// </summary>
    private void enableMachineChapter(bool isEnabled)
    {
      SectionID myMachineSection;

      foreach (PritalioTypes myMachineType in Enum.GetValues(typeof(PritalioTypes)))
      {
        if (!SectionToEnum.MachineTypeToSectionId.TryGetValue(myMachineType, out myMachineSection))
          continue;

        this.EnableSection(myMachineSection, isEnabled);
      }
    }

    /// <summary>
    /// Selects and enables the section for a machine type. PRITALIO_s60_x60 is shown as S103, and
    /// UNDEFINED selects nothing.
    /// </summary>
    private PritalioTypes setMachineType
    {
      set
      {
        if (value == PritalioTypes.PRITALIO_s60_x60)
        {
          value = PritalioTypes.S103;
        }

        if (value == PritalioTypes.UNDEFINED || value == PritalioTypes.UNDEFINED)
        {
          return;
        }

        SectionID mySectionToConnect = SectionToEnum.MachineTypeToSectionId[value];

        this.SetSelection(mySectionToConnect, true);

        this.EnableSection(mySectionToConnect, true);
      }
    }

    /// <summary>
    /// Reports whether the wizard may leave the Tools chapter. It is true when any tool is selected
    /// or the machine type is PRITALIO_s60_x60 or S103. Otherwise the user is asked, and only an OK
    /// result gives false, which keeps them on Tools.
    /// </summary>
    private bool isToolSelected
    {
      get
      {
        DialogResult myResult;

        if (this.isItemSelected(ChapterID.Tools))
        {
          return true;
        }

        PritalioTypes myMachineType = UILogicController.InstanceRP.MachineControllerPritalio.MachineType;

        if (myMachineType == PritalioTypes.PRITALIO_s60_x60 || myMachineType == PritalioTypes.S103)
        {
          return true;
        }

        myResult = CProMessageBox.ShowDialogOn((Control)GALDELIO.Core.UI.UILogicController.MainFrame,
                                               TranslationController.tr(ECWizardRessources.GetText(ECWizardRessources.Message.NoToolSelected), this),
                                               TranslationController.tr(ECWizardRessources.GetText(ECWizardRessources.Message.NoToolSelectedHeader), this),
                                               TranslationController.tr(ECWizardRessources.GetText(ECWizardRessources.Message.SelectTools)),
                                               TranslationController.tr(ECWizardRessources.GetText(ECWizardRessources.Message.IgnoreTools)),
                                               MessageBoxIcon.Exclamation);

        return myResult != DialogResult.OK;
      }
    }

    /// <summary>
    /// Rebuilds the hidden chapter list from the first selected machine. PW104 hides Tools,
    /// DispenserTools, Multilayer, Finishing and CAD. Any other machine without a camera loses its
    /// MultiPress and OtherPress selections and hides Finishing. The Options entry survives the
    /// Clear because it is managed elsewhere.
    /// </summary>
    private void hideChapters()
    {
      SectionID myFirstSelectedMachine = this.GetFirstSelectedSection(ChapterID.Machine);

      bool isOptionsChapterHidden = this.myHiddenChapters.Contains((int)ChapterID.Options);

      // OR-assignment: a machine with the camera as a fixed default forces the flag on, but this
      // line never clears it.
      this.myIsCameraMounted |= this.HasMachineCameraAsDefault(myFirstSelectedMachine) == OperationECWizard.defaulOptions.yes;

      this.myHiddenChapters.Clear();

      if (isOptionsChapterHidden)
      {
        this.myHiddenChapters.Add((int)ChapterID.Options);
      }

      if (myFirstSelectedMachine == SectionID.PW104)
      {
        this.myHiddenChapters.Add((int)ChapterID.Tools);

        this.myHiddenChapters.Add((int)ChapterID.DispenserTools);

        this.myHiddenChapters.Add((int)ChapterID.Multilayer);

        this.myHiddenChapters.Add((int)ChapterID.Finishing);

        this.myHiddenChapters.Add((int)ChapterID.CAD);
      }
      else if (this.myIsCameraMounted == false)
      {
        this.SetSelection(SectionID.MultiPress, false);

        this.SetSelection(SectionID.OtherPress, false);

        if (this.myHiddenChapters.Contains((int)ChapterID.Finishing) == false)
        {
          this.myHiddenChapters.Add((int)ChapterID.Finishing);
        }
      }

      ((FormBaseWizard)this.myForm).HideBranches(this.myHiddenChapters);

      // The camera and vacuum table sections are editable only where the machine offers them as an
      // option; with yes or no they are locked.
      this.EnableSection(SectionID.Camera, this.HasMachineCameraAsDefault(myFirstSelectedMachine) == OperationECWizard.defaulOptions.option);

      this.EnableSection(SectionID.VacuumTable, this.HasMachineVacuumTableAsDefault(myFirstSelectedMachine) == OperationECWizard.defaulOptions.option);

      // The dispenser section is never editable. It is checked only for machines whose default is
      // option, which are S63, S103 and VIRTUAL.
      this.EnableSection(SectionID.Dispenser, false);

      this.SetSelection(SectionID.Dispenser, this.HasMachineDispenerAsDefault(myFirstSelectedMachine) == OperationECWizard.defaulOptions.option);
    }

    /// <summary>
    /// Lookup of the dispenser default per machine; each listed section maps to one value, and
    /// unlisted sections give UNKNOWN.
    /// </summary>
    private OperationECWizard.defaulOptions HasMachineDispenerAsDefault(SectionID theMachine)
    {
      switch (theMachine)
      {
        case SectionID.S62:
        case SectionID.S100:
        case SectionID.E33:
        case SectionID.H103:
        case SectionID.PW104:
        case SectionID.E34:
        case SectionID.E44:
        case SectionID.H100:
        case SectionID.X60:
          return OperationECWizard.defaulOptions.no;

        case SectionID.S63:
        case SectionID.S103:
        case SectionID.VIRTUAL:
          return OperationECWizard.defaulOptions.option;

        default:
          return OperationECWizard.defaulOptions.UNKNOWN;
      }
    }

    /// <summary>
    /// Camera default per machine. For example, S43 gives option, so the camera checkbox stays
    /// editable, while E33 gives no.
    /// </summary>
    private OperationECWizard.defaulOptions HasMachineCameraAsDefault(SectionID theMachine)
    {
      switch (theMachine)
      {
        case SectionID.S43:
        case SectionID.S62:
        case SectionID.S100:
        case SectionID.X60:
        case SectionID.VIRTUAL:
          return OperationECWizard.defaulOptions.option;

        case SectionID.S63:
        case SectionID.S103:
        case SectionID.H103:
        case SectionID.PW104:
        case SectionID.E44:
        case SectionID.H100:
          return OperationECWizard.defaulOptions.yes;

        case SectionID.E33:
        case SectionID.E34:
          return OperationECWizard.defaulOptions.no;

        default:
          return OperationECWizard.defaulOptions.UNKNOWN;
      }
    }

    /// <summary>
    /// Vacuum table default per machine. For example, X60 gives yes, S62 gives option and PW104
    /// gives no.
    /// </summary>
    private OperationECWizard.defaulOptions HasMachineVacuumTableAsDefault(SectionID theMachine)
    {
      switch (theMachine)
      {
        case SectionID.S43:
        case SectionID.S62:
        case SectionID.S63:
        case SectionID.S100:
        case SectionID.S103:
        case SectionID.VIRTUAL:
          return OperationECWizard.defaulOptions.option;

        case SectionID.H103:
        case SectionID.H100:
        case SectionID.X60:
          return OperationECWizard.defaulOptions.yes;

        case SectionID.E33:
        case SectionID.PW104:
        case SectionID.E34:
        case SectionID.E44:
          return OperationECWizard.defaulOptions.no;

        default:
          return OperationECWizard.defaulOptions.UNKNOWN;
      }
    }

    /// <summary>
    /// Sets the vacuum table and MKHP plate flags. It first uses the machine defaults while
    /// myUseDefaultValueForVacuumTable is true, then takes the live machine settings when
    /// connected, so the connection wins. Only the vacuum flag is shown in the form.
    /// </summary>
    private void preselectVacuumTableOptions()
    {
      SectionID myFirstSelectedMachine = this.GetFirstSelectedSection(ChapterID.Machine);

      if (this.myUseDefaultValueForVacuumTable)
      {
        // Worked cases: H103 (yes) and S100 (option) both give table mounted and plate not. S63 or
        // S43 (option) give plate mounted and table not. E33 (no) and UNKNOWN fall to the default
        // branch, which also gives plate mounted and table not.
        switch (this.HasMachineVacuumTableAsDefault(myFirstSelectedMachine))
        {
          case OperationECWizard.defaulOptions.yes:
            this.myIsMKHPPlateMounted = false;
            this.myIsVacuumTableMounted = true;
            break;

          case OperationECWizard.defaulOptions.option:
            this.myIsMKHPPlateMounted = false;
            this.myIsVacuumTableMounted = true;

            if (myFirstSelectedMachine == SectionID.S63 || myFirstSelectedMachine == SectionID.S43)
            {
              this.myIsMKHPPlateMounted = true;
              this.myIsVacuumTableMounted = false;
            }
            break;

          default:
            this.myIsMKHPPlateMounted = true;
            this.myIsVacuumTableMounted = false;
            break;
        }
      }

      PritalioController myMachine = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;

      if (myMachine != null && myMachine.IsConnected)
      {
        this.myIsVacuumTableMounted = myMachine.PritalioSettings.IsVacuumTableMounted;

        this.myIsMKHPPlateMounted = myMachine.PritalioSettings.Material.IsMKHPPlateMounted;
      }

      this.SetSelection(SectionID.VacuumTable, this.myIsVacuumTableMounted);
    }

    /// <summary>
    /// Handles the user's vacuum checkbox. It stops later machine defaults from overriding the
    /// choice and clears the plate flag. Only when the table is unchecked on S103, S63 or S43 is
    /// the user asked whether the MKHP plate is mounted instead, and a Yes sets the plate flag.
    /// </summary>
    private bool vacuumSelected
    {
      set
      {
        this.myUseDefaultValueForVacuumTable = false;

        this.myIsVacuumTableMounted = value;

        this.myIsMKHPPlateMounted = false;

        SectionID myFirstSelectedMachine = this.GetFirstSelectedSection(ChapterID.Machine);

        bool isPlateAvailable = myFirstSelectedMachine == SectionID.S103;
        isPlateAvailable |= myFirstSelectedMachine == SectionID.S63;
        isPlateAvailable |= myFirstSelectedMachine == SectionID.S43;

        if (value || isPlateAvailable == false)
        {
          return;
        }

        if (CProMessageBox.ShowDialog(TranslationController.tr(ECWizardRessources.GetText(ECWizardRessources.Message.BothMachinesDefaultsHaveVacuumTable), "GALDELIO.Pritalio.UI.SettingsMachine"), string.Empty, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.Yes)
        {
          this.myIsMKHPPlateMounted = true;
        }
      }
    }

    /// <summary>
    /// Writes the vacuum table and plate flags into a connected machine's settings, and only when
    /// at least one of them differs. A change also marks the surface level as undefined in the
    /// process data.
    /// </summary>
    private void saveVacuumTableOptions()
    {
      PritalioController myMachine = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;

      if (myMachine == null || myMachine.IsConnected == false)
      {
        return;
      }

      if (myMachine.PritalioSettings.IsVacuumTableMounted == myIsVacuumTableMounted
          && myMachine.PritalioSettings.Material.IsMKHPPlateMounted == myIsMKHPPlateMounted)
      {
        return;
      }

      myMachine.PritalioSettings.IsVacuumTableMounted = myIsVacuumTableMounted;

      myMachine.PritalioSettings.Material.IsMKHPPlateMounted = myIsMKHPPlateMounted;

      UILogicController.InstanceRP.ProcessDatas.IsSurfaceLevelDefined = false;
    }

    /// <summary>
    /// Decides the camera flag in three steps, each overriding the last: it is cleared, then set if
    /// the camera is a fixed default, then taken from the head when the connected machine matches
    /// the selection. At the end the flag is read back from the form, so it matches what the form
    /// shows.
    /// </summary>
    private void preselectCameraOption()
    {
      this.myIsCameraMounted = false;

      this.SetSelection(SectionID.Camera, false);

      SectionID myFirstSelectedMachine = this.GetFirstSelectedSection(ChapterID.Machine);

      if (this.HasMachineCameraAsDefault(myFirstSelectedMachine) == OperationECWizard.defaulOptions.yes)
      {
        this.myIsCameraMounted = true;

        this.SetSelection(SectionID.Camera, true);
      }

      if (this.isConnectedAndSelectedMachineEqual)
      {
        PritalioController myMachine = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;

        this.myIsCameraMounted = myMachine.Head.IsHeadAvailableForMachine(HeadTypes.HEADTYPE_CAMERA);

        this.SetSelection(SectionID.Camera, this.myIsCameraMounted);
      }

      this.myIsCameraMounted = this.isSectionSelected(SectionID.Camera);
    }

    /// <summary>
    /// Records the user's camera checkbox; the machine itself is changed only by saveCameraOption.
    /// </summary>
    private bool cameraSelected
    {
      set
      {
        this.myIsCameraMounted = value;
      }
    }

    /// <summary>
    /// Applies the camera flag only when the connected machine is the one selected. Mounting opens
    /// and shows the camera view, sets HasCamera to YES, runs the connection handling and updates
    /// the camera menu. Unmounting runs the connection handling first, then sets HasCamera to NO
    /// and hides and closes the view. The positioning view's camera flag follows in both cases.
    /// </summary>
    private void saveCameraOption()
    {
      MachineLogicController myMachineController = UILogicController.InstanceRP.MachineControllerPritalio;

      PritalioController myMachine = myMachineController.Pritalio;

      if (this.isConnectedAndSelectedMachineEqual == false)
      {
        return;
      }

      FormMainFrame myMainFrame = (FormMainFrame)GALDELIO.Core.UI.UILogicController.MainFrame;

      ViewFramePositioning myViewFramePositioning = myMainFrame.PositioningViewFrame;

      if (this.myIsCameraMounted)
      {
        if (myMainFrame.CameraViewFrame.IsOpen == false)
        {
          myMainFrame.CameraViewFrame.Open();
        }

        myMainFrame.CameraViewFrame.Show();

        myMachine.PritalioSettings.Camera.HasCamera = GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState.YES;

        myMachineController.ConnectionCameraHandling(myMachineController.ConnectedMachine);

        GALDELIO.CPro2DBase.UI.OperationCamera.UpdateCameraMenu(true, myMachine.SupportsAutoFocus, true);

        myViewFramePositioning.IsCameraExistent = true;
      }
      else
      {
        myMachineController.ConnectionCameraHandling(myMachineController.ConnectedMachine);

        myMachine.PritalioSettings.Camera.HasCamera = GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState.NO;

        myMainFrame.CameraViewFrame.Hide();

        if (myMainFrame.CameraViewFrame.IsOpen)
        {
          myMainFrame.CameraViewFrame.Close();
        }

        myViewFramePositioning.IsCameraExistent = false;
      }
    }

    /// <summary>
    /// True only when a machine is connected and its type maps to the first selected section in the
    /// Machine chapter.
    /// </summary>
    private bool isConnectedAndSelectedMachineEqual
    {
      get
      {
        PritalioController myMachine = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;
        SectionID myMachineSection;

        if (myMachine == null || myMachine.IsConnected == false)
        {
          return false;
        }

        if (SectionToEnum.MachineTypeToSectionId.TryGetValue(myMachine.MachineType, out myMachineSection))
        {
          if (myMachineSection == this.GetFirstSelectedSection(ChapterID.Machine))
          {
            return true;
          }
        }

        return false;
      }
    }

    /// <summary>
    /// Checks or clears every standard tool section at once, with a value of 1 when checked and 0
    /// when cleared. Clearing also unchecks both toolset boxes.
    /// </summary>
    private bool allToolsSelected
    {
      set
      {
        int mySelectedValueInMM = 0;

        if (value)
        {
          mySelectedValueInMM = 1;
        }

        foreach (StandardTools myStandardTool in Enum.GetValues(typeof(StandardTools)))
        {
          this.SetSelection(SectionToEnum.StandardToolsToSectionId(myStandardTool), value, mySelectedValueInMM);
        }

        if (value == false)
        {
          this.SetSelection(SectionID.Toolset, false);

          this.SetSelection(SectionID.RFToolset, false);
        }
      }
    }

    /// <summary>
    /// Checks or clears the tools of the standard toolset. When clearing while RFToolset is still
    /// checked, the RF tools are checked again, so tools shared by both sets stay selected.
    /// AllTools is then recomputed.
    /// </summary>
    private void selectToolset(bool theSelect)
    {
      this.selectToolList(StandardToolIDs.GALDELIOToolset, theSelect);

      if (theSelect == false && this.isSectionSelected(SectionID.RFToolset))
      {
        this.selectToolList(StandardToolIDs.GALDELIOToolsetRF, true);
      }

      this.checkAndSetAllToolsButton();
    }

    /// <summary>
    /// Mirror of selectToolset for the RF toolset: when clearing, the standard toolset's tools are
    /// checked again if that set is still checked.
    /// </summary>
    private void selectToolsetRf(bool theSelect)
    {
      this.selectToolList(StandardToolIDs.GALDELIOToolsetRF, theSelect);

      if (theSelect == false && this.isSectionSelected(SectionID.Toolset))
      {
        this.selectToolList(StandardToolIDs.GALDELIOToolset, true);
      }

      this.checkAndSetAllToolsButton();
    }

    private void selectToolList(IList<StandardTools> theTools, bool isSelected)
    {
      foreach (StandardTools myStandardTool in theTools)
      {
        this.SetSelection(SectionToEnum.StandardToolsToSectionId(myStandardTool), isSelected);
      }
    }

    /// <summary>
    /// AllTools ends up checked unless some standard tool whose section is a mill or drill tool is
    /// unchecked. The loop stops at the first such tool, and tools of other kinds never clear it.
    /// </summary>
    private void checkAndSetAllToolsButton()
    {
      bool myIsAllToolsSelected = true;

      foreach (StandardTools myStandardTool in Enum.GetValues(typeof(StandardTools)))
      {
        SectionID mySection = SectionToEnum.StandardToolsToSectionId(myStandardTool);

        if (this.isSectionSelected(mySection))
          continue;

        if (this.isSectionMillDrillTool(mySection) == false)
          continue;

        myIsAllToolsSelected = false;

        break;
      }

      this.SetSelection(SectionID.AllTools, myIsAllToolsSelected);
    }

    /// <summary>
    /// Called when a single tool is removed. AllTools is cleared, and each toolset that contains
    /// the tool is unchecked. A section with no standard tool mapping only clears AllTools.
    /// </summary>
    private void removeCorespondingToolset(SectionID theTool)
    {
      StandardTools myTool;

      this.SetSelection(SectionID.AllTools, false);

      if (SectionToEnum.SectionIdToStandardTools.TryGetValue(theTool, out myTool) == false)
      {
        return;
      }

      foreach (StandardTools myStandardTool in StandardToolIDs.GALDELIOToolset)
      {
        if (myStandardTool == myTool)
        {
          this.SetSelection(SectionID.Toolset, false);
        }
      }

      foreach (StandardTools myStandardTool in StandardToolIDs.GALDELIOToolsetRF)
      {
        if (myStandardTool == myTool)
        {
          this.SetSelection(SectionID.RFToolset, false);
        }
      }
    }

    /// <summary>
    /// Sections treated as mill or drill tools, including AllTools and the two toolset sections
    /// themselves.
    /// </summary>
    private bool isSectionMillDrillTool(SectionID theSection)
    {
      switch (theSection)
      {
        case SectionID.AllTools:
        case SectionID.Toolset:
        case SectionID.RFToolset:
        case SectionID.MicroCutter:
        case SectionID.UniversalCutter:
        case SectionID.EndMill_015:
        case SectionID.EndMill_025:
        case SectionID.EndMill_04:
        case SectionID.EndMill_08:
        case SectionID.EndMill_10:
        case SectionID.EndMill_20:
        case SectionID.EndMill_30:
        case SectionID.EndMillLong_10:
        case SectionID.EndMillLong_20:
        case SectionID.ContourRouter_10:
        case SectionID.ContourRouter_20:
        case SectionID.SpiralDrill_02:
        case SectionID.SpiralDrill_03:
        case SectionID.SpiralDrill_04:
        case SectionID.SpiralDrill_05:
        case SectionID.SpiralDrill_06:
        case SectionID.SpiralDrill_07:
        case SectionID.SpiralDrill_08:
        case SectionID.SpiralDrill_085:
        case SectionID.SpiralDrill_09:
        case SectionID.SpiralDrill_10:
        case SectionID.SpiralDrill_11:
        case SectionID.SpiralDrill_12:
        case SectionID.SpiralDrill_13:
        case SectionID.SpiralDrill_14:
        case SectionID.SpiralDrill_15:
        case SectionID.SpiralDrill_16:
        case SectionID.SpiralDrill_17:
        case SectionID.SpiralDrill_18:
        case SectionID.SpiralDrill_19:
        case SectionID.SpiralDrill_20:
        case SectionID.SpiralDrill_21:
        case SectionID.SpiralDrill_22:
        case SectionID.SpiralDrill_23:
        case SectionID.SpiralDrill_24:
        case SectionID.SpiralDrill_295:
        case SectionID.SpiralDrill_30:
          return true;

        default:
          return false;
      }
    }

    /// <summary>
    /// Prepares the form for a run. The form is created and its events are wired in both directions
    /// only when there is no form or it was disposed, so the handlers are not added twice. Stored
    /// choices are restored only if the wizard has run before; otherwise only the chapter
    /// visibility is set.
    /// </summary>
    private void initValues()
    {
      string myGroup;
      PreferencesController myPreferencesController;

      if (this.myForm == null || ((Control)this.myForm).IsDisposed)
      {
        this.myForm = new FormECWizard();

        ((FormBaseWizard)this.myForm).SendChapterChanged += new EventHandler<IdAndReturnEventArgs>(this.ChapterChanged);

        ((FormBaseWizard)this.myForm).ControlValueChanged += new EventHandler<GuiEventArgs>(this.onSectionChanged);

        ((FormBaseWizard)this.myForm).SendClickButton += new EventHandler<IdAndBoolEventArgs>(this.ClickButtonChanged);

        this.SendMessage += new EventHandler<IdAndReturnEventArgs>(this.myForm.ReceiveMessage);

        this.ChangeControlShape += new EventHandler<IdAndBoolEventArgs>(this.myForm.ReceiveEnableSection);

        this.SendDisableSection += new EventHandler<IdAndBoolEventArgs>(this.myForm.OnDisableSection);

        this.ChangeControlValue += new EventHandler<GuiEventArgs>(this.myForm.ReceiveSelectSection);
      }

      // Each run starts at the Connect chapter, with the Next button labelled for connecting.
      this.myActualChapter = ChapterID.Connect;

      ((FormBaseWizard)this.myForm).NextButtonText = TranslationController.tr(ECWizardRessources.GetText(ECWizardRessources.Message.ConnectButtonLabel));

      // The form's section list becomes the working list that the selection helpers read and
      // change.
      this.theSectionsAsArrayList = ((FormBaseWizard)this.myForm).TheSections;

      // Makes sure the tool library holds at least one material before the wizard runs.
      this.checkAndSetStandardMaterial();

      myGroup = SettingsMachine.MachineConfigGroup;

      myPreferencesController = GALDELIO.Core.UI.UILogicController.PreferencesController;

      // saveValues writes this flag as 1, so a value of 0 or below means the wizard has never been
      // completed.
      if (myPreferencesController.GetIntegerValue(null, cPreferenceWizardExecuted) <= 0)
      {
        this.hideChapters();

        return;
      }

      this.SetOptionViaString(ChapterID.Machine, myPreferencesController.GetStringValue(myGroup, cPreferenceMachine));

      this.SetOptionViaString(ChapterID.Options, myPreferencesController.GetStringValue(myGroup, cPreferenceOptions));

      this.SetOptionViaString(ChapterID.Tools, myPreferencesController.GetStringValue(myGroup, cPreferenceTools));

      this.SetOptionViaString(ChapterID.Plating, myPreferencesController.GetStringValue(myGroup, cPreferencePlating));

      this.SetOptionViaString(ChapterID.Multilayer, myPreferencesController.GetStringValue(myGroup, cPreferenceMultilayer));

      this.SetOptionViaString(ChapterID.Finishing, myPreferencesController.GetStringValue(myGroup, cPreferenceFinishing));

      this.SetOptionViaString(ChapterID.CAD, myPreferencesController.GetStringValue(myGroup, cPreferenceCad));

      bool myAllToolsAreSelected = true;

      // Checks stored tool choices against the tool library. A standard tool stays selected, with
      // its stored value, only if it was set and its class exists in LibraryTools; otherwise it is
      // cleared and AllTools ends up unchecked. Dispenser tools are selected whenever their class
      // exists, whatever was stored.
      for (int myIndex = 0; myIndex < this.theSectionsAsArrayList.Count; myIndex++)
      {
        SectionDescriptor mySectionDescriptor = (SectionDescriptor)this.theSectionsAsArrayList[myIndex];

        if (mySectionDescriptor.chapter == ChapterID.Tools)
        {
          StandardTools myStandardTool;

          if (SectionToEnum.SectionIdToStandardTools.TryGetValue(mySectionDescriptor.section, out myStandardTool))
          {
            if (isStandardToolAvailable(myStandardTool) && mySectionDescriptor.isSet)
            {
              this.SetSelection(mySectionDescriptor.section, true, this.GetSectionValue(mySectionDescriptor.section));
            }
            else
            {
              this.SetSelection(mySectionDescriptor.section, false, 0);

              myAllToolsAreSelected = false;
            }
          }
        }

        if (mySectionDescriptor.chapter == ChapterID.DispenserTools)
        {
          DispenserTools myDispenserTool;

          if (SectionToEnum.SectionIdToDispenserTools.TryGetValue(mySectionDescriptor.section, out myDispenserTool))
          {
            if (isDispenserToolAvailable(myDispenserTool))
            {
              this.SetSelection(mySectionDescriptor.section, true, 1);
            }
            else
            {
              this.SetSelection(mySectionDescriptor.section, false, 0);
            }
          }
        }
      }

      this.SetSelection(SectionID.AllTools, myAllToolsAreSelected);

      this.hideChapters();
    }

    /// <summary>
    /// Maps the tool to its class ID and searches LibraryTools one by one for a matching ClassID.
    /// </summary>
    private static bool isStandardToolAvailable(StandardTools theStandardTool)
    {
      string theTool = StandardToolIDs.ToolToClassID(theStandardTool);

      foreach (ToolClass myToolClass in GALDELIO.Core.UI.OperationTools.LibraryTools)
      {
        if (myToolClass.ClassID == theTool)
        {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Same search as isStandardToolAvailable, with the class ID taken from DispenserToolIDs.
    /// </summary>
    private static bool isDispenserToolAvailable(DispenserTools theStandardTool)
    {
      string theTool = DispenserToolIDs.ToolToClassID(theStandardTool);

      foreach (ToolClass myToolClass in GALDELIO.Core.UI.OperationTools.LibraryTools)
      {
        if (myToolClass.ClassID == theTool)
        {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Stores and applies the wizard's choices in this order: the preferences for every chapter,
    /// then the vacuum and camera settings on the machine, then the tool library. The result of the
    /// standard tool update is returned, and startOperation aborts on anything but OK.
    /// </summary>
    private GALDELIO.Core.Client.IContracts.Enumerations.Result saveValues()
    {
      GALDELIO.Core.Client.IContracts.Enumerations.Result myResult = Result.OK;
      PreferencesController myPreferencesController = GALDELIO.Core.UI.UILogicController.PreferencesController;
      MachineLogicController myMachineController;
      string myValueString = string.Empty;
      string myGroup;
      bool myPreviousSuspendedValue;

      // Marks the wizard as executed, which makes initValues restore the stored choices next time.
      myPreferencesController.SetValue(null, cPreferenceWizardExecuted, 1);

      myGroup = SettingsMachine.MachineConfigGroup;

      myPreferencesController.SetValue(myGroup, cPreferenceMachine, this.GetOptionString(ChapterID.Machine));

      myPreferencesController.SetValue(myGroup, cPreferenceOptions, this.GetOptionString(ChapterID.Options));

      myPreferencesController.SetValue(myGroup, cPreferenceTools, this.GetOptionString(ChapterID.Tools));

      myPreferencesController.SetValue(myGroup, cPreferencePlating, this.GetOptionString(ChapterID.Plating));

      myPreferencesController.SetValue(myGroup, cPreferenceMultilayer, this.GetOptionString(ChapterID.Multilayer));

      myPreferencesController.SetValue(myGroup, cPreferenceFinishing, this.GetOptionString(ChapterID.Finishing));

      myPreferencesController.SetValue(myGroup, cPreferenceCad, this.GetOptionString(ChapterID.CAD));

      this.saveVacuumTableOptions();

      this.saveCameraOption();

      // Saved and then set to false around the library update. It is restored, and
      // preferences-changed raised, only when the update returns OK.
      myPreviousSuspendedValue = myPreferencesController.GetBoolValue(null, cPreferenceSuspendedWhileSaving);

      myPreferencesController.SetValue(null, cPreferenceSuspendedWhileSaving, false);

      var standardTools = new List<StandardTools>();

      var dispenstools = new List<DispenserTools>();

      // Only sections marked as set in the Tools and DispenserTools chapters, and with a tool
      // mapping, are collected.
      foreach (SectionDescriptor mySection in ((FormBaseWizard)this.myForm).TheSections)
      {
        if (mySection.chapter == ChapterID.Tools && mySection.isSet)
        {
          StandardTools myTool;

          if (SectionToEnum.SectionIdToStandardTools.TryGetValue(mySection.section, out myTool))
          {
            standardTools.Add(myTool);
          }
        }

        if (mySection.chapter == ChapterID.DispenserTools && mySection.isSet)
        {
          DispenserTools myTool;

          if (SectionToEnum.SectionIdToDispenserTools.TryGetValue(mySection.section, out myTool))
          {
            dispenstools.Add(myTool);
          }
        }
      }

      // Both laser tool lists are always added to the selected standard tools, whatever the user
      // chose.
      foreach (StandardTools myStandardTool in StandardToolIDs.PritalioLaserTools)
      {
        standardTools.Add(myStandardTool);
      }

      foreach (StandardTools myStandardTool in StandardToolIDs.ProtoWeldLaserTools)
      {
        standardTools.Add(myStandardTool);
      }

      myValueString = string.Empty;

      // Builds the stored dispenser text from every DispenserTools value except
      // cExcludedDispenserTool, with names joined by ':'. For example, values named A, B and C
      // give "A:B:C".
      foreach (DispenserTools myDispenserTool in Enum.GetValues(typeof(DispenserTools)))
      {
        if ((int)myDispenserTool == cExcludedDispenserTool)
          continue;

        if (string.IsNullOrEmpty(myValueString) == false)
        {
          myValueString += ':';
        }

        myValueString += myDispenserTool.ToString();

        dispenstools.Add(myDispenserTool);
      }

      myPreferencesController.SetValue(myGroup, cPreferenceDispenserTools, myValueString);

      myResult = GALDELIO.Core.UI.OperationTools.GetInstance().UpdateSetOfStandardTools(standardTools, true, true);

      if (myResult == Result.OK)
      {
        myPreferencesController.SetValue(null, cPreferenceSuspendedWhileSaving, myPreviousSuspendedValue);

        UILogicController.InstanceRP.OnPreferencesChanged(new object(), new GALDELIO.Core.IContracts.EventArgs.EventArgs());
      }

      // Runs whether or not the update succeeded; MachineSelected reads the machine stored above.
      UILogicController.InstanceRP.InitToolLibraryFilter(MachineSelected);

      myMachineController = UILogicController.InstanceRP.MachineControllerPritalio;

      myMachineController.UpdateToolMagazine();

      myMachineController.UpdateToolHolderView();

      myMachineController.UpdateMachineSettings();

      myPreferencesController.SynchronizeToTransientValues(false);

      return myResult;
    }

    /// <summary>
    /// Adds the default StandardMaterials entry only when the data handler reports no materials;
    /// the loop returns at the first material found.
    /// </summary>
    private void checkAndSetStandardMaterial()
    {
      ToolDataHandler myDataHandler = UILogicController.InstanceRP.ToolLibrary.ToolDataHandler;

      foreach (Material myMaterial in myDataHandler.GetAvailableMaterials())
      {
        return;
      }

      myDataHandler.AddMaterial(default(StandardMaterials));
    }

    #endregion
  }
}
