using System;
using System.Windows.Forms;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.Core.UI;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;

namespace GALDELIO.Pritalio.UI.Wizard
{
  /// <summary>
  /// Class is used to define the variables and methods for the BP Wizard
  /// </summary>
  public class OperationBPWizard : OperationBaseWizard
  {
      private FormBPWizard myForm;
      private GALDELIO.CPro2DBase.UI.PhaseID myActualPhase;
      private double       myCompleteProcessingCycle;
      private ChapterID    myNextChapter;
    #region CTOR

    /// <summary>
    /// Constructor of the OperationBPWizard class.
    /// </summary>
    public OperationBPWizard()
        : base((int)OperationID.BoardProductionWizard)
    {
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Start the Operation.
    /// </summary>
    protected override void startOperation()
    {
      // The check runs before any process data is prepared, so an absent machine leaves nothing to
      // undo apart from Abort.
      if (UILogicController.InstanceRP.MachineControllerPritalio.IsMachineConnected == false)
      {
        CProMessageBox.ShowWarningOn(UILogicController.MainFrame, TranslationController.tr("Scanning machine not found", UILogicController.Instance2DBase.MachineController.MachineMessages), TranslationController.tr("No BP Structuring possible"));
        ((GALDELIO.Core.UI.Common.OperationController)this).Abort();
        return;
      }

      // initValues subscribes the handlers and builds myForm. If it returns false, myForm is not
      // shown and Abort runs.
      if (initValues())
      {
        GALDELIO.Core.UI.View3D.TabWindow tabWindow = ((FormMainFrame)UILogicController.MainFrame).ViewFrame2DMachine;
        if (tabWindow.IsOpen == false)
        {
          tabWindow.Open(TD.SandDock.WindowOpenMethod.OnScreenActivate);
        }
        else
        {
          tabWindow.Activate();
        }

        // If the vacuum pump is on we must turn it off before opend the wizard because the wizard make a home and will result in a motor fault.
        UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.VacuumCleaner.ForceSwitchOff();

        // Go to the PauseMovement before it to avoid bad collision if the laser moves very slowly.
        UILogicController.InstanceRP.MachineControllerPritalio.MoveToPause();

        this.myForm.Show(UILogicController.MainFrame as FormMainFrame);
      }
      else
      {
        ((GALDELIO.Core.UI.Common.OperationController)this).Abort();
      }
    }

    #endregion

    #region Protected methods

    /// <summary>
    /// Overloaded base function to check interrupt values.
    /// </summary>
    /// <param name="theOtherOperationID">The id of the operation that wants to interrupt.</param>
    /// <returns>True, if the other operation may interrupt the wizard.</returns>
    public override bool IsValid(int theOtherOperationID)
    {
      // Teach-in, error and help may interrupt at any time. All other IDs are decided by the base
      // class.
      if ((theOtherOperationID == (int)OperationID.TeachToolHolder) ||
          (theOtherOperationID == (int)GALDELIO.Core.UI.Common.CoreResources.Forms.EnumOperationID.Log) ||
          (theOtherOperationID == (int)GALDELIO.Core.UI.OperationID.Help))
      {
        return true;
      }

      return base.IsValid(theOtherOperationID);
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Initializes all values for the wizard.
    /// </summary>
    /// <returns>True, if the initializtion was successful.</returns>
    private bool initValues()
    {
      // ProcessingDatasValid is only read after this call, so the result depends on the data just
      // prepared.
      UILogicController.InstanceRP.ProcessDatas.InitializeProcessingDatas();

      if (UILogicController.InstanceRP.ProcessDatas.ProcessingDatasValid == false)
        return false;

      // Create form
      this.myForm = new FormBPWizard(UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.MachineType);

      // Assign events for form
      this.myForm.SendChapterChanged += onChapterChanged;
      this.myForm.CancelClicked += onCancelClicked;
      this.myForm.SendClickButton += ClickButtonChanged;
      this.myForm.Closed += onWizardClosed;

      // Assign events for UILogicController
      UILogicController.InstanceRP.MachineProcessing.PhaseFinished += onPhaseFinished;

      UILogicController.InstanceRP.MachineProcessing.ProcessFinished += onProcessFinished;

      UILogicController.InstanceRP.MachineProcessing.ProcessAborted += onProcessAborted;

      UILogicController.InstanceRP.MachineProcessing.RemainingProcessCycle += onRemainingProcessCycle;

      UILogicController.InstanceRP.MachineControllerPritalio.ManualToolChangeActive += onManualToolChangeActive;

      // Define chapter for begin
      this.myActualChapter = ChapterID.None;

      myCompleteProcessingCycle = 0;

      // The sections are taken from the form now, so they match the machine type the form was
      // built with.
      theSectionsAsArrayList = myForm.TheSections;

      // Machine messages are parented to the wizard while it is open. onWizardClosed gives this
      // back to MainFrame.
      UILogicController.InstanceRP.MachineControllerPritalio.MachineMessages.ParentForm = this.myForm;

      return true;
    }

    /// <summary>
    /// This method returns the phase type for the actual phase id.
    /// </summary>
    /// <param name="thePhaseID">The actual phase id.</param>
    /// <returns>The type.</returns>
    private GALDELIO.CPro2DBase.UI.PhaseTyp getPhaseType(GALDELIO.CPro2DBase.UI.PhaseID thePhaseID)
    {
      // Phase infos are prepared here too, in case they became invalid after initValues.
      if (UILogicController.InstanceRP.ProcessDatas.ProcessingDatasValid == false)
      {
        UILogicController.InstanceRP.ProcessDatas.InitializeProcessingDatas();
      }

      foreach (GALDELIO.CPro2DBase.UI.PhaseInfo pi in UILogicController.InstanceRP.ProcessDatas.PhaseInfos)
      {
        if (pi.PhaseID == thePhaseID)
        {
          return pi.Typ;
        }
      }

      // An ID not found among the phase infos is treated as Milling and never as Pause, so the
      // user is asked to confirm.
      return GALDELIO.CPro2DBase.UI.PhaseTyp.Data;
    }

    /// <summary>
    /// RasterView has changed to next phase.
    /// </summary>
    /// <param name="theSender">The object which called the function.</param>
    /// <param name="theArgs">Arguments contain the phase id.</param>
    private void onPhaseFinished(object theSender, GALDELIO.Core.Utility.EventArgs.IdAndReturnEventArgs theArgs)
    {
      myActualPhase = (GALDELIO.CPro2DBase.UI.PhaseID)theArgs.ID;
      this.myNextChapter = ChapterToX.PhaseIDToChapterID(myActualPhase);

      // Set next form.
      this.myForm.SelectAChapter(this.myNextChapter);

      this.myForm.CancelButtonEnabled = true;

      GALDELIO.CPro2DBase.UI.PhaseTyp theType = getPhaseType(myActualPhase);

      // Pause phases need no confirmation: the result is OK straight away and the form is hidden
      // while the machine pauses.
      if (theType == GALDELIO.CPro2DBase.UI.PhaseTyp.UserAction)
      {
        this.myForm.SelectAChapter(this.myNextChapter);
        this.myForm.ButtonPressed = DialogResult.OK;
        this.myForm.Hide();
      }
      else
      {
        double useTime = UILogicController.InstanceRP.ProcessDatas.GetProcessingCycle((int)myActualPhase);

        this.myForm.ActualSection = SectionToX.PhaseIDToSectionID(myActualPhase);
        this.myForm.ProcessingCyclesOfActualPhases = useTime;

        this.myForm.ProcessingBarUpdate((int)useTime, 0, myCompleteProcessingCycle);

        // Stop automatic time for wizard.
        this.myForm.ProcessingBarAutoTime = false;

        // The phase's cycles are added only after the bar update, so the update shows the total
        // from before this phase.
        myCompleteProcessingCycle += useTime;

        this.myForm.Show();
        this.myForm.BringToFront();

        this.myForm.ButtonPressed = DialogResult.OK;

        // 0 indicates that the phase is processed, so the user has to confirm it.
        if (theArgs.Return == 0)
        {
          this.myForm.NextButtonEnabled = true;
          this.myForm.ButtonPressed = DialogResult.None;
        }

        // Wait until the user has pressed a button.
        while (this.myForm.ButtonPressed == DialogResult.None)
        {
          Application.DoEvents();

          System.Threading.Thread.Sleep(250);
        }
      }

      if (this.myForm.ButtonPressed == DialogResult.Cancel)
      {
        // Wizard was cancel.
        this.myForm.IsProcessing = false;
      }

      this.myForm.ProcessingBarAutoTime = true;
      this.myForm.Refresh();

      // The pressed button goes back to the event source as an int: OK carries on, Cancel marks
      // the wizard as no longer processing.
      theArgs.Return = (int)this.myForm.ButtonPressed;
    }

    /// <summary>
    /// Raster view is finished.
    /// </summary>
    /// <param name="theSender">The object which called the function.</param>
    /// <param name="theArgs">Arguments contain the phase id.</param>
    private void onProcessFinished(object theSender, GALDELIO.Core.Utility.EventArgs.IdEventArgs theArgs)
    {
      this.myForm.NextButtonEnabled = true;
      this.myForm.IsProcessing = false;

      // Both the finished and the aborted path jump to the last chapter and hide Next, so only
      // Cancel is left to close the wizard.
      this.myNextChapter = this.myForm.LastChapterID;
      this.myForm.SelectAChapter(this.myNextChapter);
      this.myForm.NextButtonVisible = false;
      this.myForm.ActualSection = SectionToX.ChapterIDToSectionID(this.myForm.LastChapterID);

      this.myForm.ProcessingBarText = TranslationController.tr("Processing finished", this);

      double useTime = this.myForm.ProcessingCyclesOfAllPhases;

      // Processing cycles has reached maximum. Therefore processing is finished. Fill in data of processing.
      this.myForm.ProcessingBarUpdate(theArgs.ID, useTime, useTime);

      this.myForm.ProcessingBarAutoTime = false;
      this.myForm.CancelButtonText = TranslationController.tr("C&ancel");
    }

    /// <summary>
    /// Raster view are aborted.
    /// </summary>
    /// <param name="theSender">The object which called the function.</param>
    /// <param name="theArgs">Arguments contain the phase id.</param>
    private void onProcessAborted(object theSender, GALDELIO.Core.Utility.EventArgs.IdEventArgs theArgs)
    {
      // Set buttons enable.
      this.myForm.NextButtonEnabled = true;
      this.myForm.IsProcessing = false;

      // Get the next chapter.
      this.myNextChapter = this.myForm.LastChapterID;

      // Display the actual chapter.
      this.myForm.SelectAChapter(myNextChapter);
      this.myForm.NextButtonVisible = false;
      this.myForm.ActualSection = SectionToX.ChapterIDToSectionID(this.myForm.LastChapterID);

      this.myForm.ProcessingBarText = TranslationController.tr("&Cont", this);
      this.myForm.ProcessingBarAutoTime = false;
      this.myForm.CancelButtonText = TranslationController.tr("C&ancel");

      // Bring the wizard to the top.
      this.myForm.Show();
      this.myForm.BringToFront();
      this.myForm.Refresh();
    }

    /// <summary>
    /// Updates the processing bar with the remaining process cycles.
    /// </summary>
    /// <param name="theSender">The object which called the function.</param>
    /// <param name="theArgs">Arguments contain the process cycles.</param>
    private void onRemainingProcessCycle(object theSender, GALDELIO.Core.UI.Common.Point3DEventArgs theArgs)
    {
      int secondsLeft;
      int getWorkedCycle;

      // ID 2 is a per-phase progress report: X is subtracted from both the phase total and the
      // running total, Y is passed straight through as the bar value. Any other ID treats X as the
      // new running total.
      if (theArgs.ID == 2)
      {
        // Example: a phase of 120 cycles with X = 30 gives 90 left; with a running total of 300,
        // the worked value passed is 270.
        secondsLeft = (int)(this.myForm.ProcessingCyclesOfActualPhases - theArgs.X);
        getWorkedCycle = (int)(myCompleteProcessingCycle - theArgs.X);

        this.myForm.ProcessingBarUpdate((int)theArgs.Y, secondsLeft, getWorkedCycle);
      }
      else
      {
        myCompleteProcessingCycle = theArgs.X;

        this.myForm.ProcessingBarUpdate(0, 0, this.myCompleteProcessingCycle);
      }
    }

    /// <summary>
    /// Hides the wizard while a manual tool change is active.
    /// </summary>
    /// <param name="theSender">The object which called the function.</param>
    /// <param name="theArgs">Arguments contain the state of the manual tool change.</param>
    private void onManualToolChangeActive(object theSender, GALDELIO.Core.Utility.EventArgs.IdAndBoolEventArgs theArgs)
    {
      // State true hides the wizard for the manual tool change. False shows it again and brings it
      // to the front.
      if (theArgs.State)
      {
        // manual tool change was started => hide wizard
        this.myForm.Hide();
      }
      else
      {
        // manual tool change ended => show wizard
        this.myForm.Show();
        this.myForm.BringToFront();
      }
    }

    /// <summary>
    /// Wizard form has a new chapter.
    /// </summary>
    /// <param name="theSender">The object which called the function.</param>
    /// <param name="theArgs">Arguments contain the chapter id.</param>
    private void onChapterChanged(object theSender, GALDELIO.Core.Utility.EventArgs.IdAndReturnEventArgs theArgs)
    {
      // The first chapter change only takes the start chapter and turns the button into Start.
      // Nothing runs on the machine until the second call.
      if (myActualChapter == ChapterID.None)
      {
        // depends on how the wizard was started.
        this.myActualChapter = (ChapterID)theArgs.ID;

        theArgs.Return = (int)myActualChapter;

        this.myForm.NextButtonText = TranslationController.tr("&Start");

        this.myForm.HideBranches(new System.Collections.Generic.List<int>());
        return;
      }

      this.myForm.NextButtonEnabled = false;

      // The button text is compared with the translated string, so this works only if both sides
      // use the same translation of "&Start".
      if (this.myForm.NextButtonText == TranslationController.tr("&Start"))
      {
        this.myForm.IsProcessing = true;

        this.myForm.NextButtonText = TranslationController.tr("&Next");
        this.myForm.CancelButtonText = TranslationController.tr("A&bort");

        // Don't show warnings before wizard is closed.
        this.myForm.CancelButtonEnabled = false;

        double allProcessingCycle = UILogicController.InstanceRP.ProcessDatas.AllProcessingCycle;
        this.myForm.ProcessingCyclesOfAllPhases = allProcessingCycle;

        // A negative total cycle count is treated as invalid data, and StartBPProcessing is then
        // never called.
        if (allProcessingCycle < 0 || UILogicController.InstanceRP.MachineProcessing.StartBPProcessing(false) == false)
        {
          this.myNextChapter = ChapterID.AbortWizard;
        }
      }

      // Return tells the form which chapter to show next. It is AbortWizard if the start failed.
      theArgs.Return = (int)myNextChapter;
    }

    /// <summary>
    /// Cancel button clicked.
    /// </summary>
    /// <param name="theSender">The object which called the function.</param>
    /// <param name="theArgs">Arguments.</param>
    private void onCancelClicked(object theSender, System.EventArgs theArgs)
    {
      this.myForm.ProcessingBarAutoTime = false;

      // First pause the processing.
      if (UILogicController.InstanceRP.MachineControllerPritalio.PauseProcessing())
      {
        this.myForm.IsProcessing = false;
        this.myNextChapter = ChapterID.AbortWizard;
        this.myForm.Close();
      }
      else
      {
        this.myForm.IsProcessing = true;
        this.myForm.ProcessingBarAutoTime = true;
      }
    }

    /// <summary>
    /// Wizard Form has closed.
    /// </summary>
    /// <param name="theSender">The object which called the function.</param>
    /// <param name="theArgs">Arguments.</param>
    private void onWizardClosed(object theSender, System.EventArgs theArgs)
    {
      // Every handler added in initValues is removed here. Otherwise the machine events would keep
      // the closed form alive and reach it on the next run.
      this.myForm.SendChapterChanged -= onChapterChanged;

      this.myForm.CancelClicked -= onCancelClicked;

      this.myForm.SendClickButton -= ClickButtonChanged;

      this.myForm.Closed -= onWizardClosed;

      UILogicController.InstanceRP.MachineProcessing.PhaseFinished -= onPhaseFinished;

      UILogicController.InstanceRP.MachineProcessing.ProcessFinished -= onProcessFinished;

      UILogicController.InstanceRP.MachineProcessing.ProcessAborted -= onProcessAborted;

      UILogicController.InstanceRP.MachineProcessing.RemainingProcessCycle -= onRemainingProcessCycle;

      UILogicController.InstanceRP.MachineControllerPritalio.ManualToolChangeActive -= onManualToolChangeActive;

      UILogicController.InstanceRP.MachineControllerPritalio.MachineMessages.ParentForm = UILogicController.MainFrame;

      ((GALDELIO.Core.UI.Common.OperationController)this).Commit();
    }
  }

  #endregion
}
