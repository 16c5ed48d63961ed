/*
 * Runs the board-processing wizard. On start, it checks the machine connection and the processing
 * data, creates the wizard form and subscribes to form and machine-processing events. It then
 * opens the 2D machine view, switches the vacuum cleaner off, moves to pause and shows the form.
 * The first chapter change only records the chapter and relabels Next as Start, and pressing Start
 * launches processing. Each finished phase selects its chapter and updates the progress bar.
 * Non-user-action phases can block in a polling loop until a button answer exists, which goes back
 * to the processing side through the event's Return. Closing the form removes every subscription
 * and commits.
 */
using System;
using System.Windows.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Extern.CAA;
using GALDELIO.Core.Extern.ToolLibrary.Base.Bussiness;
using GALDELIO.Core.Extern.ToolLibrary.Internal.Data;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.UI.Common.Data;
using GALDELIO.Core.UI.View3D;
using GALDELIO.MachLib.Utilities;
using MachinesPritalio = GALDELIO.Machines.Pritalio;

namespace GALDELIO.Pritalio.UI.Wizard
{
   public class OperationBPWizard : OperationBaseWizard
   {
      private FormBPWizard myForm;
      /// <summary>
      /// Phase reported by the latest PhaseFinished event.
      /// </summary>
      private PhaseID      myActualPhase;
      /// <summary>
      /// Running sum of the cycle times of phases already started; remaining-cycle events with an
      /// ID other than 2 overwrite it.
      /// </summary>
      private double       myCompleteProcessingCycle;
      /// <summary>
      /// Chapter handed back to the form through onChapterChanged; errors and cancel set it to
      /// AbortWizard.
      /// </summary>
      private ChapterID    myNextChapter;

      #region Konstruktor
      public OperationBPWizard()
         : base((int)EnumOperationID.BPWizard)
      {
      }
      #endregion

      #region OperationController Members
      /// <summary>
      /// Order matters: initValues creates the form, so it must succeed before the form is shown
      /// below; failure aborts without showing anything.
      /// </summary>
      protected override void startOperation()
      {
         if (!UILogicController.InstanceRP.MachineController.IsMachineConnected)
         {
            CProMessageBox.ShowWarningOn(UILogicController.MainFrame, TranslationController.tr("ERR_MACHINE", "GALDELIO.Pritalio.UI.MachineMessages"),
                                         TranslationController.tr("MSG_ERR_NO_MACHINE"));
            Abort();
            return;
         }
         if (!initValues())
         {
            Abort();
            return;
         }

         TabWindow machineView = ((FormMainFrame)UILogicController.MainFrame).ViewFrame2DMachine;
         if (!machineView.IsOpen)
         {
            machineView.Open(TD.SandDock.WindowOpenMethod.OnScreenActivate);
         }
         else
         {
            machineView.Activate();
         }

         UILogicController.InstanceRP.MachineController.Pritalio.VacuumCleaner.ForceSwitchOff();

         UILogicController.InstanceRP.MachineController.MoveToPause();

         //Wizard anzeigen
         myForm.Show(UILogicController.MainFrame as FormMainFrame);
      }

      /// <summary>
      /// Protocol and Log operations may run alongside the wizard; every other ID is left to the
      /// base rule.
      /// </summary>
      public override bool IsValid(int theOtherOperationID)
      {
         if (theOtherOperationID == (int)EnumOperationID.Protocol || theOtherOperationID == (int)EnumOperationID.Log)
         {
            return true;
         }
         return base.IsValid(theOtherOperationID);
      }

      #endregion
      #region internal Methods

      /// <summary>
      /// Returns false when the processing data stay invalid after initialization. Every event
      /// subscription made here has a matching removal in onWizardClosed.
      /// </summary>
      private bool initValues()
      {
         UILogicController.InstanceRP.ProcessDatas.InitializeProcessingDatas();
         if (!UILogicController.InstanceRP.ProcessDatas.ProcessingDatasValid)
         {
            return false;
         }
         myForm = new FormBPWizard(UILogicController.InstanceRP.MachineController.Pritalio.MachineType);

         myForm.SendChapterChanged += onChapterChanged;
         myForm.CancelClicked      += onCancelClicked;
         myForm.SendClickButton    += ClickButtonChanged;
         myForm.Closed             += onWizardClosed;

         UILogicController.InstanceRP.MachineProcessing.PhaseFinished      += onPhaseFinished;
         UILogicController.InstanceRP.MachineProcessing.ProcessFinished    += onProcessFinished;
         UILogicController.InstanceRP.MachineProcessing.ProcessAborted     += onProcessAborted;
         UILogicController.InstanceRP.MachineProcessing.RemainingProcessCycle += onRemainingProcessCycle;

         UILogicController.InstanceRP.MachineController.ManualToolChangeActive += onManualToolChangeActive;

         //Festlegung der gesetzten Chapter
         myActualChapter                 = ChapterID.None;
         myCompleteProcessingCycle       = 0;
         theSectionsAsArrayList          = myForm.TheSections;
         // Machine controller messages use the wizard as parent until onWizardClosed restores the
         // main frame.
         UILogicController.InstanceRP.MachineController.MessageParent  = myForm;
         return true;
      }

      /// <summary>
      /// Linear search over the phase infos, reinitializing the data first if they are invalid; an
      /// unknown phase yields EmptyData.
      /// </summary>
      private PhaseTyp getPhaseType(PhaseID thePhaseID)
      {
        if (!UILogicController.InstanceRP.ProcessDatas.ProcessingDatasValid)
        {
          UILogicController.InstanceRP.ProcessDatas.InitializeProcessingDatas();
        }
        foreach (PhaseInfo myPhaseInfo in UILogicController.InstanceRP.ProcessDatas.PhaseInfos)
        {
          if (myPhaseInfo.PhaseID == thePhaseID)
          {
            return myPhaseInfo.Typ;
          }
        }
        return PhaseTyp.EmptyData;
      }

      #endregion

      #region EventHandler
      /// <summary>
      /// For user-action phases, the wizard hides and answers OK at once. Otherwise it updates the
      /// bar: with a 30-unit phase and 60 units already summed, it calls ProcessingBarUpdate(30, 0,
      /// 60) and then raises the sum to 90.
      /// </summary>
      private void onPhaseFinished(object theSender, IdAndReturnEventArgs theArgs)
      {
         //aktuelle Phase einelsen
         myActualPhase = (PhaseID)theArgs.ID;
         //entsprechendes Chapter
         myNextChapter = ChapterToX.PhaseIDToChapterID(myActualPhase);

         //Chapter als Aktiv einstellen
         myForm.SelectAChapter(myNextChapter);

         //UserAction wird innerhalb des Wizards ausgeführt, UILogicController schickt ein Event und
         //wartet auf die Bestätigung mit 'next'
         if (getPhaseType(myActualPhase) == PhaseTyp.UserAction)
         {
            myForm.SelectAChapter(myNextChapter);
            myForm.ButtonPressed = DialogResult.OK;
            myForm.Hide();
         }
         else
         {
            //berechnete Zeit der Phase hohlen
            double myTimeOfActualPhase = UILogicController.InstanceRP.ProcessDatas.GetProcessingCycle(myActualPhase);
            //Balken zurücksetzen, Summe erhöhen
            myForm.ActualSection = SectionToX.PhaseIDToSectionID(myActualPhase);
            //den Wert setzen
            myForm.ProcessingCyclesOfActualPhases = myTimeOfActualPhase;
            myForm.ProcessingBarUpdate((int)myTimeOfActualPhase, 0, myCompleteProcessingCycle);
            myForm.ProcessingBarAutoTime = false;

            myCompleteProcessingCycle += myTimeOfActualPhase;

            //Show dafür sorgen, dass die Verspätung gering gehalten wird
            myForm.Show();
            myForm.BringToFront();
            myForm.ButtonPressed = DialogResult.OK;

            //warten bis ein Button gedrückt wird, falls die Phase ohne Return gesendet wird
            if (theArgs.Return == 0)
            {
               myForm.NextButtonEnabled = true;
               myForm.ButtonPressed     = DialogResult.None;
            }
            // Skipped when the event arrived with a nonzero Return, since ButtonPressed is already
            // OK; otherwise it polls every 250 ms, and DoEvents lets the form's buttons set
            // ButtonPressed.
            while (myForm.ButtonPressed == DialogResult.None)
            {
               //kurze Pause, Rechenlast vermeiden
               Application.DoEvents();
               System.Threading.Thread.Sleep(250);
            }
         }

         //aktuelles Wert wieder setzen, hier das OK
         if (myForm.ButtonPressed == DialogResult.Cancel)
         {
            myForm.IsProcessing = false;
         }
         myForm.ProcessingBarAutoTime = true;

         myForm.Refresh();
         //Rückgabewert belegen
         theArgs.Return = (int)myForm.ButtonPressed;

         //FormPBWizard wird  wieder ausgeblendet, ohne Event auszuwerten! Das passiert in 'OnChapterChanged'
      }

      private void onProcessFinished(object theSender, IdEventArgs theArgs)
      {
         //Wizard auf die proc. Daten setzen
         myForm.NextButtonEnabled = true;
         myForm.IsProcessing      = false;
         myNextChapter            = myForm.LastChapterID;
         myForm.SelectAChapter(myNextChapter);
         myForm.NextButtonVisible = false;
         myForm.ActualSection     = SectionToX.ChapterIDToSectionID(myForm.LastChapterID);
         myForm.ProcessingBarText = TranslationController.tr("MSG_BOARD_FINISHED", this);
         // The event ID is forwarded as the first bar value, and the total fills both cycle slots,
         // so the bar shows no time left.
         myForm.ProcessingBarUpdate(theArgs.ID, myCompleteProcessingCycle, myCompleteProcessingCycle);
         myForm.ProcessingBarAutoTime = false;
         myForm.CancelButtonText      = TranslationController.tr("BTN_FINISH");
      }

      private void onProcessAborted(object theSender, IdEventArgs theArgs)
      {
         //Wizard auf die proc. Daten setzen
         myForm.NextButtonEnabled = true;
         myForm.IsProcessing      = false;
         myNextChapter            = myForm.LastChapterID;
         myForm.SelectAChapter(myNextChapter);
         myForm.NextButtonVisible = false;
         myForm.ActualSection     = SectionToX.ChapterIDToSectionID(myForm.LastChapterID);
         
         myForm.ProcessingBarText     = TranslationController.tr("MSG_PROCESSINGABORTED", this);
         myForm.ProcessingBarAutoTime = false;
         myForm.CancelButtonText      = TranslationController.tr("BTN_FINISH");

         myForm.Show();
         myForm.BringToFront();
         myForm.Refresh();
      }

      /// <summary>
      /// With ID 2, X is subtracted from the current phase time and from the running sum. For
      /// example, phase 30, sum 90 and X 10 give ProcessingBarUpdate(Y, 20, 80). Any other ID
      /// replaces the sum with X.
      /// </summary>
      private void onRemainingProcessCycle(object theSender, Point3DEventArgs theArgs)
      {
         if (theArgs.ID == 2)
         {
            int myProcessingCyclesRemaining    = (int)(myForm.ProcessingCyclesOfActualPhases - theArgs.X);
            int myProcessingCyclesWithPrevious = (int)(myCompleteProcessingCycle             - theArgs.X);
            myForm.ProcessingBarUpdate((int)theArgs.Y, myProcessingCyclesRemaining, myProcessingCyclesWithPrevious);
         }
         else
         {
            myCompleteProcessingCycle = theArgs.X;
            myForm.ProcessingBarUpdate(0, 0, myCompleteProcessingCycle);
         }
      }

      /// <summary>
      /// The wizard is hidden while a manual tool change is active and brought back when it ends.
      /// </summary>
      private void onManualToolChangeActive(object theSender, IdAndBoolEventArgs theArgs)
      {
         if (theArgs.State)
         {
            myForm.Hide();
         }
         //hier müssen zusätzliche Fragen bearbeitet werden
         else
         {
            myForm.Show();
            myForm.BringToFront();
         }
      }

      /// <summary>
      /// Return tells the form which chapter to go to. The first call only stores and echoes the
      /// chapter and turns Next into Start. Later calls disable Next until phase events enable it
      /// again.
      /// </summary>
      private void onChapterChanged(object theSender, IdAndReturnEventArgs theArgs)
      {
         if (myActualChapter == ChapterID.None)
         {
            //1. Start
            myActualChapter = (ChapterID)theArgs.ID;
            theArgs.Return  = (int)myActualChapter;
            myForm.NextButtonText = TranslationController.tr("BTN_START");
            return;
         }

         //disable the buttons as long the processing is executed
         myForm.NextButtonEnabled = false;

         // The translated Start label is how the Start press is recognized; only this press
         // launches processing.
         if (myForm.NextButtonText == TranslationController.tr("BTN_START"))
         {
            myForm.IsProcessing   = true;
            //disabled Buttons nach Start einrichten
            myForm.NextButtonText = TranslationController.tr("BTN_NEXT");
            myForm.CancelButtonText = TranslationController.tr("BTN_ABORT");

            double myAllProcessingCycle = UILogicController.InstanceRP.ProcessDatas.AllProcessingCycle;
            myForm.ProcessingCyclesOfAllPhases = myAllProcessingCycle;
            //falls ein Fehler auftrat, soll der Wizard beendet werden   
            if (myAllProcessingCycle < 0)
            {
               myNextChapter = ChapterID.AbortWizard;
            }
            //Sonst mit der BP Bearbeitung starten
            else if (!UILogicController.InstanceRP.MachineProcessing.StartBPProcessing())
            {
               myNextChapter = ChapterID.AbortWizard;
            }
         }
         theArgs.Return = (int)myNextChapter;
      }

      /// <summary>
      /// Only a successful pause ends the wizard: closing the form runs onWizardClosed, which
      /// commits. If the pause fails, processing and the bar's auto time continue.
      /// </summary>
      private void onCancelClicked(object theSender, EventArgs theArgs)
      {
         myForm.ProcessingBarAutoTime = false;

         if (UILogicController.InstanceRP.MachineController.PauseProcessing())
         {
            myForm.IsProcessing = false;
            myNextChapter = ChapterID.AbortWizard;
            myForm.Close();
         }
         else
         {
            myForm.IsProcessing = true;
            myForm.ProcessingBarAutoTime = true;
         }
      }

      /// <summary>
      /// Undoes every subscription from initValues and returns message parenting to the main frame
      /// before committing.
      /// </summary>
      private void onWizardClosed(object theSender, System.EventArgs theArgs)
      {
         myForm.SendChapterChanged -= onChapterChanged;
         myForm.CancelClicked      -= onCancelClicked;
         myForm.SendClickButton    -= ClickButtonChanged;
         myForm.Closed             -= onWizardClosed;

         UILogicController.InstanceRP.MachineProcessing.PhaseFinished -= onPhaseFinished;
         UILogicController.InstanceRP.MachineProcessing.ProcessFinished -= onProcessFinished;
         UILogicController.InstanceRP.MachineProcessing.ProcessAborted -= onProcessAborted;
         UILogicController.InstanceRP.MachineProcessing.RemainingProcessCycle -= onRemainingProcessCycle;

         UILogicController.InstanceRP.MachineController.ManualToolChangeActive -= onManualToolChangeActive;
         UILogicController.InstanceRP.MachineController.MessageParent = UILogicController.MainFrame as FormMainFrame;

         Commit();
      }
      #endregion
   }
   }
