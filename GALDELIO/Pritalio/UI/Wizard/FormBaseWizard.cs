/*
 * Builds a wizard dialog on top of FormWizardWindow. It has a chapter list on the left, a section
 * frame on the right, and Cancel/Continue/Previous buttons below. A derived wizard first adds
 * chapters through AddChapter or AddChapterDescriptor, then calls the Add* helpers. Each helper
 * attaches its control to the chapter added most recently and appends a SectionDescriptor to
 * mySections. At run time, chapter changes, button clicks and section value changes are re-raised
 * through SendChapterChanged, SendClickButton and ControlValueChanged. Meanwhile mySections is
 * kept in step with the section frame so that PrintSummary can list the chosen options. Progress
 * sections are driven through the ProcessingCycles properties and ProcessingBarUpdate, which
 * locate their section through ActualSection.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.UI.Common.CoreResources.Controls;

using GALDELIO.Core.UI.Common.CoreResources.Wizard;
using GALDELIO.Core.UI;

namespace GALDELIO.Pritalio.UI.Wizard
{
   /// <summary>
   /// The Add* helpers are protected, so a derived form calls them while it builds its chapters,
   /// before the form is shown.
   /// </summary>
   public class FormBaseWizard : GALDELIO.Core.UI.Common.CoreResources.Wizard.FormWizardWindow
   {
      private System.ComponentModel.IContainer components;
      protected CProButton myPrevious;
      protected FormListBox myChapterSelector;

      protected FormSelectorFrame mySectionSelector;
      protected CProButton myNext;
      protected CProButton myCancel;
      private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
      private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;

      /// <summary>
      /// Section whose progress display the Processing* members address. It starts as
      /// ConnectMachine and is changed only through ActualSection.
      /// </summary>
      private SectionID myActualSection;
      /// <summary>
      /// Chapter IDs left out of the summary. This stays null until HideBranches is called, and
      /// PrintSummary checks for that null.
      /// </summary>
      private System.Collections.Generic.IList<int> myHiddenChapters;


      /// <summary>
      /// Cycle counts for the progress bars. Both start at zero and are cast to int when passed to
      /// the section frame, so fractions are dropped (12.9 becomes 12).
      /// </summary>
      private double myProcessingCyclesOfAllPhases;
      private double myProcessingCyclesOfActualPhase;
      /// <summary>
      /// Whether the previous button may be shown at all. ChapterChanged reads this flag rather
      /// than the button's Visible state, because the button is hidden on the first chapter even
      /// when it is allowed.
      /// </summary>
      private bool myUsePreviousButton;

      /// <summary>
      /// Selector ID of the text that PrintSummary rewrites. It starts at 2000 and is replaced by
      /// AddSummary.
      /// </summary>
      private int mySummaryID = 2000;
      /// <summary>
      /// Chapter whose selection makes ChapterChanged rebuild the summary. It is set by AddSummary.
      /// </summary>
      private ChapterID mySummaryChapter = ChapterID.None;
      /// <summary>
      /// Overwritten by every AddChapterDescriptor call, so the last chapter added decides how
      /// onBaseWizardShown resets the selectors.
      /// </summary>
      private bool isCollapsable;
      protected WizardText myTextResource = new WizardText();
      /// <summary>
      /// Number of descriptors the Add* helpers have appended. AddSummary uses it to reach the
      /// entry it has just added.
      /// </summary>
      private int mySectionCount;
      /// <summary>
      /// One SectionDescriptor per control added to the section frame, in the order added. Lookups
      /// match either the selector ID or the SectionID, and the first match wins.
      /// </summary>
      private System.Collections.ArrayList mySections = new System.Collections.ArrayList();
      /// <summary>
      /// While the wizard is being built, this is the chapter that new sections attach to. At run
      /// time it is the chapter on display.
      /// </summary>
      protected ChapterID myActualChapter = ChapterID.None;
      /// <summary>
      /// First and last chapter added. Reaching the first chapter hides the previous button.
      /// Reaching the last one, or any chapter numerically after it, makes Next close the form.
      /// </summary>
      protected ChapterID myFirstChapter = ChapterID.None;
      protected ChapterID myLastChapter = ChapterID.None;

      /// <summary>
      /// Disposes the component container only on explicit disposal, then defers to the base class.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         if( disposing )
         {
            if( components != null ) 
            {
               components.Dispose();
            }
         }
         base.Dispose(disposing);
      }

      /// <summary>
      /// Lays out the dialog. The chapter list sits in column 0 and the section frame in column 1,
      /// and the button row in row 1 spans both columns. The buttons are added Cancel, Continue,
      /// Previous. myCancel becomes the form's CancelButton, so the Escape key also goes through
      /// onCancelClicked. The Shown handler that resets the selectors is hooked here as well.
      /// </summary>
      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormBaseWizard));
         this.myPrevious = new CProButton();
         this.myChapterSelector = new GALDELIO.Core.UI.Common.CoreResources.Wizard.FormListBox();
         this.mySectionSelector = new GALDELIO.Core.UI.Common.CoreResources.Wizard.FormSelectorFrame();
         this.myNext = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
         this.myCancel = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
         this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
         this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
         ((System.ComponentModel.ISupportInitialize)(this.Logo)).BeginInit();
         this.myMainWizardPanel.SuspendLayout();
         ((GALDELIO.Core.UI.Common.CoreResources.Forms.CProBaseForm)this).myBaseMainPanel.SuspendLayout();
         this.tableLayoutPanel1.SuspendLayout();
         this.flowLayoutPanel1.SuspendLayout();
         this.SuspendLayout();
         // 
         // myMainWizardPanel
         // 
         this.myMainWizardPanel.Controls.Add(this.tableLayoutPanel1);
         // 
         // myPrevious
         // 
         resources.ApplyResources(this.myPrevious, "myPrevious");
         this.myPrevious.BackColor = System.Drawing.Color.Transparent;
         this.myPrevious.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
         this.myPrevious.FillColor = System.Drawing.Color.White;
         this.myPrevious.ForeColor = System.Drawing.Color.Black;
         this.myPrevious.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
         this.myPrevious.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
         this.myPrevious.IsLocalizable = true;
         this.myPrevious.LocKey = "USR_BTN_PREVIOUS";
         this.myPrevious.Name = "myPrevious";
         this.myPrevious.PrimaryButton = false;
         this.myPrevious.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.w120px;
         this.myPrevious.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
         this.myPrevious.UseVisualStyleBackColor = false;
         this.myPrevious.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LightGray;
         this.myPrevious.Click += new System.EventHandler(this.onPreviousClicked);
         // 
         // myChapterSelector
         // 
         resources.ApplyResources(this.myChapterSelector, "myChapterSelector");
         this.myChapterSelector.MouseClickAllowed = true;
         this.myChapterSelector.Name = "myChapterSelector";
         this.myChapterSelector.theHeaderFont = new System.Drawing.Font(resources.GetString("myChapterSelector.theHeaderFont"), 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.myChapterSelector.theHeadLine = "";
         this.myChapterSelector.theSelectionFont = new System.Drawing.Font(resources.GetString("myChapterSelector.theSelectionFont"), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.myChapterSelector.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
         // 
         // mySectionSelector
         // 
         this.mySectionSelector.BackColor = System.Drawing.Color.Transparent;
         resources.ApplyResources(this.mySectionSelector, "mySectionSelector");
         this.mySectionSelector.MinimumSize = new System.Drawing.Size(370, 118);
         this.mySectionSelector.Name = "mySectionSelector";
         this.mySectionSelector.theInfoFont = new System.Drawing.Font(resources.GetString("mySectionSelector.theInfoFont"), 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
         this.mySectionSelector.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
         this.mySectionSelector.theTitelFont = new System.Drawing.Font(resources.GetString("mySectionSelector.theTitelFont"), 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
         // 
         // myNext
         // 
         resources.ApplyResources(this.myNext, "myNext");
         this.myNext.BackColor = System.Drawing.Color.Transparent;
         this.myNext.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
         this.myNext.FillColor = System.Drawing.Color.White;
         this.myNext.ForeColor = System.Drawing.Color.White;
         this.myNext.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));
         this.myNext.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
         this.myNext.IsLocalizable = true;
         this.myNext.LocKey = "USR_BTN_CONTINUE";
         this.myNext.Name = "myNext";
         this.myNext.PrimaryButton = true;
         this.myNext.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.w120px;
         this.myNext.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
         this.myNext.UseVisualStyleBackColor = false;
         this.myNext.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LightGray;
         this.myNext.Click += new System.EventHandler(this.onNextClicked);
         // 
         // myCancel
         // 
         resources.ApplyResources(this.myCancel, "myCancel");
         this.myCancel.BackColor = System.Drawing.Color.Transparent;
         this.myCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         this.myCancel.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
         this.myCancel.FillColor = System.Drawing.Color.White;
         this.myCancel.ForeColor = System.Drawing.Color.Black;
         this.myCancel.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
         this.myCancel.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
         this.myCancel.IsLocalizable = true;
         this.myCancel.LocKey = "USR_BTN_CANCEL";
         this.myCancel.Name = "myCancel";
         this.myCancel.PrimaryButton = false;
         this.myCancel.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.w120px;
         this.myCancel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
         this.myCancel.UseVisualStyleBackColor = false;
         this.myCancel.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LightGray;
         this.myCancel.Click += new System.EventHandler(this.onCancelClicked);
         // 
         // tableLayoutPanel1
         // 
         resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
         this.tableLayoutPanel1.Controls.Add(this.myChapterSelector, 0, 0);
         this.tableLayoutPanel1.Controls.Add(this.mySectionSelector, 1, 0);
         this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 1);
         this.tableLayoutPanel1.Name = "tableLayoutPanel1";
         // 
         // flowLayoutPanel1
         // 
         resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
         this.tableLayoutPanel1.SetColumnSpan(this.flowLayoutPanel1, 2);
         this.flowLayoutPanel1.Controls.Add(this.myCancel);
         this.flowLayoutPanel1.Controls.Add(this.myNext);
         this.flowLayoutPanel1.Controls.Add(this.myPrevious);
         this.flowLayoutPanel1.Name = "flowLayoutPanel1";
         // 
         // FormBaseWizard
         // 
         resources.ApplyResources(this, "$this");
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.CancelButton = this.myCancel;
         this.Name = "FormBaseWizard";
         this.Resizable = false;
         this.ShowInTaskbar = false;
         this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
         this.Shown += new System.EventHandler(this.onBaseWizardShown);
         ((System.ComponentModel.ISupportInitialize)(this.Logo)).EndInit();
         this.myMainWizardPanel.ResumeLayout(false);
         ((GALDELIO.Core.UI.Common.CoreResources.Forms.CProBaseForm)this).myBaseMainPanel.ResumeLayout(false);
         this.tableLayoutPanel1.ResumeLayout(false);
         this.tableLayoutPanel1.PerformLayout();
         this.flowLayoutPanel1.ResumeLayout(false);
         this.flowLayoutPanel1.PerformLayout();
         this.ResumeLayout(false);
         this.PerformLayout();

      }

      public FormBaseWizard()
      {
         InitializeComponent();

         // Replaces the localization keys set during InitializeComponent, so these keys are the
         // ones in effect.
         myPrevious.LocKey = "LOCKEY_PREVIOUS";
         myNext.LocKey = "LOCKEY_NEXT";
         myCancel.LocKey = "LOCKEY_CANCEL";
         // The previous button starts hidden but allowed. ChapterChanged shows it once a chapter
         // other than the first is reached.
         myPrevious.Visible = false;
         myUsePreviousButton = true;
         // Selector events go to handlers that mirror the state into mySections and re-raise it to
         // this form's listeners.
         mySectionSelector.ControlValueChanged += new EventHandler<GuiEventArgs>(onSectionChanged);
         myChapterSelector.ChapterChanged += new EventHandler<IdAndReturnEventArgs>(ChapterChanged);
         myProcessingCyclesOfAllPhases = 0d;
         myProcessingCyclesOfActualPhase = 0d;
         myActualSection = SectionID.ConnectMachine;
      }

      #region --------------------   Properties

      // anzeigen oder verstecken
      public CProButton BtnCancel
      {
         get { return myCancel; }
      }
      public CProButton BtnNext
      {
         get { return myNext; }
      }
      public CProButton BtnPrevious
      {
         get { return myPrevious; }
      }

      public string NextButtonText
      {
         get { return myNext.Text; }
         set { myNext.Text = value; }
      }
      public bool NextButtonEnabled
      {
         get { return myNext.Enabled; }
         set { myNext.Enabled = value; }
      }
      public bool NextButtonVisible
      {
         get { return myNext.Visible; }
         set { myNext.Visible = value; }
      }

      public string CancelButtonText
      {
         get { return myCancel.Text; }
         set { myCancel.Text = value; }
      }
      public bool CancelButtonEnabled
      {
         get { return myCancel.Enabled; }
         set { myCancel.Enabled = value; }
      }
      public bool CancelButtonVisible
      {
         get { return myCancel.Visible; }
         set { myCancel.Visible = value; }
      }
      public bool PreviousButtonEnabled
      {
         get { return myPrevious.Enabled; }
         set { myPrevious.Enabled = value; }
      }

      public SectionID ActualSection
      {
         get { return myActualSection; }
         set { myActualSection = value; }
      }

      public bool MouseClickAllowed
      {
         // Write-only; the value is passed straight to the chapter list.
         set { myChapterSelector.MouseClickAllowed = value; }
      }

      #region ---------------  SendMessage

      /// <summary>
      /// Answers a message request. The ID picks the header and text from myTextResource, and the
      /// captions chosen below decide the dialog's buttons. The dialog result is written into
      /// theArgs.Return, so the raiser reads it back after the event returns.
      /// </summary>
      public void ReceiveMessage(object theSender, IdAndReturnEventArgs theArgs)
      {
         string myMessageHeader;
         string myMessageText;
         string myButtonText, myButtonText2, myButtonText3, myButtonText4;

         myMessageHeader = myTextResource.GetMessageHeader((MessageID)theArgs.ID);
         myMessageText = myTextResource.GetMessageText((MessageID)theArgs.ID);
         myButtonText = TranslationController.tr("", this);
         myButtonText2 = TranslationController.tr("", this);
         myButtonText3 = TranslationController.tr("", this);
         myButtonText4 = TranslationController.tr("", this);

         // ID 1 gets a two-button dialog. IDs 2, 5, 6 and 7 share one caption, and every other ID
         // uses a further caption.
         switch( theArgs.ID )
         {
         case 1:
            theArgs.Return = ShowMessage(myMessageHeader, myMessageText, myButtonText3, myButtonText4);
            break;
         case 2:
         case 5:
         case 6:
         case 7:
            theArgs.Return = ShowMessage(myMessageHeader, myMessageText, myButtonText);
            break;
         default:
            theArgs.Return = ShowMessage(myMessageHeader, myMessageText, myButtonText2);
            break;
         }

      }

      /// <summary>
      /// Same scheme as ReceiveMessage, but it takes a MessageID, shows a blocking dialog and
      /// returns its DialogResult directly to the caller.
      /// </summary>
      public DialogResult ShowWizardMessage(MessageID theMessage)
      {
         string myMessageHeader;
         string myMessageText;
         string myButtonText1, myButtonText2, myButtonText3;
         MessageID switchMessage;
         string myTitel;

         myMessageHeader = myTextResource.GetMessageHeader(theMessage);
         myMessageText = myTextResource.GetMessageText(theMessage);
         myButtonText1 = TranslationController.tr("", this);
         myButtonText2 = TranslationController.tr("", this);
         myButtonText3 = TranslationController.tr("", this);
         myTitel = TranslationController.tr("", this);

         switchMessage = theMessage;
         switch( switchMessage )
         {
         // Only the machine-connection check offers two buttons. The listed "no choice made"
         // messages share one caption, and all other messages use another.
         case MessageID.CheckMachineConect:
            return ShowBlockingMessage(myMessageHeader, myMessageText, myButtonText3, myButtonText2);
         case MessageID.ConectMachine:
         case MessageID.NoProcessType:
         case MessageID.NoSides:
         case MessageID.NoLayer:
         case MessageID.NoSubstrate:
         case MessageID.NoPlating:
            return ShowBlockingMessage(myMessageHeader, myMessageText, myButtonText1);
         default:
            return ShowBlockingMessage(myMessageHeader, myMessageText, myButtonText2);
         }
      }

      #endregion -----------  SendMessage

      // chapteranzeiger - einstellen , anzeigen ,;-
      public void HideBranches(IList<int> theDisabledBranches)
      {
         // The list is kept for PrintSummary, which skips descriptors of these chapters, and it is
         // also passed on to the chapter list.
         myHiddenChapters = theDisabledBranches;
         myChapterSelector.HideBranches(myHiddenChapters);
      }

      public void OnDisableSection(object theSender, IdAndBoolEventArgs theArgs)
      {
         // Forwards to the section frame only. Unlike ReceiveEnableSection, this handler leaves
         // mySections unchanged.
         mySectionSelector.DisableSelection(theArgs.ID, theArgs.State);
      }
      /// <summary>
      /// Enables or disables a section in the frame, then records the state in the matching
      /// descriptor. theArgs.ID is a selector ID, looked up through GetSectionIndex(int).
      /// </summary>
      public void ReceiveEnableSection(object theSender, IdAndBoolEventArgs theArgs)
      {
         SectionDescriptor myDescriptor = new SectionDescriptor();
         int myIndex = GetSectionIndex(theArgs.ID);

         mySectionSelector.EnableSelection(theArgs.ID, theArgs.State);
         myDescriptor = (SectionDescriptor)mySections[myIndex];
         myDescriptor.isEnabled = theArgs.State;
         // The descriptor is taken out, changed and stored back at the same index so the list
         // holds the new flag.
         mySections[myIndex] = myDescriptor;
      }

      /// <summary>
      /// Sets a section's selection and value from code and mirrors both into mySections, where
      /// PrintSummary reads isSet and Value.
      /// </summary>
      public void ReceiveSelectSection(object theSender, GuiEventArgs theArgs)
      {
         SectionDescriptor myDescriptor = new SectionDescriptor();
         int myIndex = GetSectionIndex(theArgs.ID);

         mySectionSelector.SetSelection(theArgs.ID, theArgs.State, theArgs.Value);
         myDescriptor = (SectionDescriptor)mySections[myIndex];
         myDescriptor.isSet = theArgs.State;
         myDescriptor.Value = theArgs.Value;
         mySections[myIndex] = myDescriptor;

      }

      /// <summary>
      /// Setting the total sends it, together with the current phase count, to every Progress
      /// section, using each section's list index as its position. For example, with progress
      /// descriptors at indexes 3 and 7, both bars receive the same pair of values.
      /// </summary>
      public double ProcessingCyclesOfAllPhases
      {
         get { return this.myProcessingCyclesOfAllPhases; }
         set
         {
            this.myProcessingCyclesOfAllPhases = value;
            int myindex = 0;
            while( myindex < mySections.Count )
            {
               if( ((SectionDescriptor)mySections[myindex]).Type == SectionType.Progress )
               {
                  mySectionSelector.SetProgressBars(
                                            myindex,
                                            (int)this.myProcessingCyclesOfActualPhase,
                                            (int)this.myProcessingCyclesOfAllPhases);
               }
               myindex++;
            }
         }
      }
      /// <summary>
      /// Unlike the total, this updates only the bar of ActualSection. Each setter also sends the
      /// other property's stored value, so when both change, the second assignment shows the final
      /// pair.
      /// </summary>
      public double ProcessingCyclesOfActualPhases
      {
         get { return this.myProcessingCyclesOfActualPhase; }
         set
         {
            // GetSectionIndex(SectionID) returns 0 when ActualSection has no descriptor, so in
            // that case the first list entry is addressed.
            int myIndex = GetSectionIndex(myActualSection);
            this.myProcessingCyclesOfActualPhase = value;
            mySectionSelector.SetProgressBars(
                                      myIndex,
                                      (int)this.myProcessingCyclesOfActualPhase,
                                      (int)this.myProcessingCyclesOfAllPhases);
         }
      }

      /// <summary>
      /// Sends the remaining seconds and both cycle counts for ActualSection. The counts are
      /// truncated to int, as in the properties above.
      /// </summary>
      public void ProcessingBarUpdate(int theSecondsLeft, double theCyclesDone, double theTotalCyclesDone)
      {
         int myIndex = GetSectionIndex(myActualSection);

         mySectionSelector.SetTime(myIndex, theSecondsLeft);
         mySectionSelector.UpdateProgressBars(myIndex, (int)theCyclesDone, (int)theTotalCyclesDone);
      }
      public string ProcessingBarText
      {
         set
         {
            int myIndex = GetSectionIndex(myActualSection);
            mySectionSelector.ProgressBarText(myIndex, value);
         }

      }

      /// <summary>
      /// Write-only. It acts only when ActualSection is a Progress section, passing the flag as the
      /// selection state and NaN as the value.
      /// </summary>
      public bool ProcessingBarAutoTime
      {
         set
         {
            int myIndex = GetSectionIndex(myActualSection);

            if( ((SectionDescriptor)mySections[myIndex]).Type == SectionType.Progress )
            {
               mySectionSelector.SetSelection(myIndex, value, double.NaN);
            }
         }
      }

      /// <summary>
      /// Returns the live descriptor list itself, so a caller that changes it changes the lookups
      /// and the summary.
      /// </summary>
      public System.Collections.ArrayList TheSections
      {
         get { return mySections; }
      }

      #endregion ------------------   Properties
      
      #region ------------------   Event Sender

      public void PressNextButton()
      {
         // Runs the same handler as a real click, including the thread hop and the last-chapter
         // close, with a new object as sender.
         onNextClicked(new object(), new EventArgs());
      }
      public void PressPrevButton()
      {
         onPreviousClicked(new object(), new EventArgs());
      }

      /// <summary>
      /// The getter reports visibility, which ChapterChanged may have altered. The setter records
      /// the allowed flag as well as setting visibility.
      /// </summary>
      public bool UsePreviousButton
      {
         get { return myPrevious.Visible; }
         set
         {
            myUsePreviousButton = value;
            myPrevious.Visible = value;
         }
      }

      /// <summary>
      /// Switches chapter from code by setting the frame page, the stored chapter and the list
      /// highlight. This method itself neither raises SendChapterChanged nor rebuilds the summary
      /// or toggles the previous button.
      /// </summary>
      public void SelectAChapter(ChapterID theChapter)
      {
         mySectionSelector.Chapter((int)theChapter);
         this.myActualChapter = theChapter;
         myChapterSelector.SetMyActualChapter((int)theChapter);
         myChapterSelector.HighlightChapter((int)theChapter);
      }

      // ------- Eventhaushalt (Sender)
      #region --------------------   Send Message

      public event EventHandler<IdAndReturnEventArgs> SendChapterChanged;
      public event EventHandler<IdAndBoolEventArgs> SendClickButton;
      public event EventHandler<GuiEventArgs> ControlValueChanged;

      #endregion ---------------   Send Messages

      #region ------------------   Chapter Event Receiver

      /// <summary>
      /// Handles a chapter change from the list. Listeners are told first. theArgs.Return, read
      /// after they have run, is then taken as the chapter to show.
      /// </summary>
      private void ChapterChanged(object theSender, IdAndReturnEventArgs theArgs)
      {
         SendChapterChanged(theSender, theArgs);

         // The summary is rebuilt before the page switch, so the summary chapter shows the current
         // choices.
         if( theArgs.Return == (int)mySummaryChapter ) PrintSummary();
         mySectionSelector.Chapter(theArgs.Return);
         myActualChapter = (ChapterID)theArgs.Return;
         myChapterSelector.SetMyActualChapter((int)myActualChapter);

         // The first chapter hides the previous button. Any other chapter shows it only if
         // UsePreviousButton allowed it.
         if( myActualChapter == myFirstChapter )
         {
            if( myPrevious.Visible == true ) myPrevious.Visible = false;
         }
         else if( myPrevious.Visible == false && myUsePreviousButton == true )
         {
            myPrevious.Visible = true;
         }

         // A negative chapter number goes through onCancelClicked, which closes the form.
         if( (int)myActualChapter < 0 ) onCancelClicked(theSender, null);
         this.Refresh();
      }

      /// <summary>
      /// A user change in the section frame is re-raised to ControlValueChanged listeners first,
      /// then stored in its descriptor so PrintSummary sees it.
      /// </summary>
      private void onSectionChanged(object theSender, GuiEventArgs theArgs)
      {
         SectionDescriptor myDescriptor;

         if( ControlValueChanged != null )
         {
            ControlValueChanged(theSender, theArgs);
         }
         // theArgs.ID is the selector ID; its position in mySections is looked up.
         int myIndex = GetSectionIndex(theArgs.ID);
         myDescriptor = (SectionDescriptor)mySections[myIndex];
         myDescriptor.isSet = theArgs.State;
         myDescriptor.Value = theArgs.Value;
         mySections[myIndex] = myDescriptor;
      }

      #endregion ----------------   Chapter Evenet Receiver

      #endregion --------------   Event Sender

      #region ------------------   Wizard Creation Tools

      /// <summary>
      /// Walks mySections in insertion order and builds one text: a chapter heading with a colon,
      /// then one indented line per chosen option. The result goes into the section recorded by
      /// AddSummary. Descriptors of hidden chapters are skipped entirely.
      /// </summary>
      protected void PrintSummary()
      {
         System.Collections.IEnumerator myIterator;
         SectionDescriptor myDescriptor;
         bool isEmptyChapter = true, isChapterOpen = false;
         ChapterID myActualChapter;
         string mySummary = string.Empty;

         // This local shadows the field and tracks the chapter whose heading was written last.
         myActualChapter = ChapterID.None;
         myIterator = mySections.GetEnumerator();
         while( myIterator.MoveNext() )
         {
            myDescriptor = (SectionDescriptor)myIterator.Current;
            if( myHiddenChapters != null )
            {
               if( myHiddenChapters.Contains((int)myDescriptor.chapter) == true ) continue;
            }

            // A change of chapter closes the open one, adding the marker if nothing was listed and
            // then a blank line. A heading opens only if the current descriptor has isSummary.
            // Otherwise the same chapter is tested again on its next descriptor.
            if( myDescriptor.chapter != myActualChapter )
            {
               if( isChapterOpen == true )
               {
                  if( isEmptyChapter == true ) mySummary += "@11013;";
                  mySummary += "\n";
                  isEmptyChapter = true;
                  isChapterOpen = false;
               }
               if( myDescriptor.isSummary == true )
               {
                  mySummary += myChapterSelector.ChapterGet((int)myDescriptor.chapter) + ":\n";
                  myActualChapter = myDescriptor.chapter;
                  isChapterOpen = true;
               }
            }

            // Descriptors outside an open chapter contribute nothing.
            if( isChapterOpen == false ) continue;

            // Numbered sections count as chosen when Value exceeds 0.1, and all other sections
            // when isSet is true. Example: a chapter holding an unset text, then button A set and
            // button B unset, yields the chapter heading followed by " A". The text cannot open
            // the heading, but button A does.
            if( myDescriptor.Type == SectionType.Numbered )
            {
               if( myDescriptor.Value > 0.1 )
               {
                  mySummary += " " + myDescriptor.Name + "\n";
                  isEmptyChapter = false;
               }
            }
            else if( myDescriptor.isSet == true )
            {
               mySummary += " " + myDescriptor.Name + "\n";
               isEmptyChapter = false;
            }
         }
         // A chapter is closed only when the next one starts, so the last chapter gets no marker
         // or blank line after it.
         mySectionSelector.TextChange(mySummaryID, mySummary);
      }

      /// <summary>
      /// Registers a chapter node in the chapter list. Head nodes appear only there, while other
      /// nodes also get a page in the section frame. Each call makes this chapter both the current
      /// and the last chapter for later Add* helpers, and overwrites isCollapsable for the whole
      /// form.
      /// </summary>
      protected FormListBoxNodeDescriptor AddChapterDescriptor(bool isCollapsable, bool isHeadNode, bool theChildrinVisible, int theChapterID, int theParentChapterID)
      {
         ChapterID myChapter;
         FormListBoxNodeDescriptor myFormListBoxNodeDescriptor;
         string myChapterName;
         FormListBoxNodeDescriptor myParent;

         myChapter = (ChapterID)theChapterID;
         myFormListBoxNodeDescriptor = new FormListBoxNodeDescriptor();
         myFormListBoxNodeDescriptor.isHeadNode = isHeadNode;
         myFormListBoxNodeDescriptor.theChildrenVisible = theChildrinVisible;
         myFormListBoxNodeDescriptor.theChapterId = theChapterID;
         myFormListBoxNodeDescriptor.theParentChapterID = theParentChapterID;
         myParent = myFormListBoxNodeDescriptor;
         this.isCollapsable = isCollapsable;
         myParent.theName = myTextResource.GetTitel(myChapter);
         myChapterName = myTextResource.GetTitelLong(myChapter);

         this.myChapterSelector.ChapterAddItem(myParent, isCollapsable);
         if( myParent.isHeadNode == false )
         {
            mySectionSelector.AddChapter(theChapterID, myChapterName);
         }
         // None means "not yet set", so only the first call records the first chapter.
         if( myFirstChapter == ChapterID.None ) myFirstChapter = myChapter;
         myLastChapter = myChapter;
         myActualChapter = myChapter;
         return myParent;
      }


      /// <summary>
      /// Same as the five-argument overload, plus a branch ID on the node and a choice of short or
      /// long title for the section frame page. The chapter list entry uses the short title in both
      /// overloads.
      /// </summary>
      protected FormListBoxNodeDescriptor AddChapterDescriptor(bool isCollapsable, bool isHeadNode, bool theChildrinVisible, int theChapterID, int theParentChapterID, int theBranchID, bool isShortTitle)
      {
         ChapterID myChapter;
         FormListBoxNodeDescriptor myFormListBoxNodeDescriptor;
         string myChapterName;
         FormListBoxNodeDescriptor myParent;

         myChapter = (ChapterID)theChapterID;
         myFormListBoxNodeDescriptor = new FormListBoxNodeDescriptor();
         myFormListBoxNodeDescriptor.isHeadNode = isHeadNode;
         myFormListBoxNodeDescriptor.theChildrenVisible = theChildrinVisible;
         myFormListBoxNodeDescriptor.theChapterId = theChapterID;
         myFormListBoxNodeDescriptor.theParentChapterID = theParentChapterID;
         myFormListBoxNodeDescriptor.theBranchID = theBranchID;
         myParent = myFormListBoxNodeDescriptor;
         this.isCollapsable = isCollapsable;
         myParent.theName = myTextResource.GetTitel(myChapter);
         if( isShortTitle )
         {
            myChapterName = myTextResource.GetTitel(myChapter);            
         }
         else
         {
            myChapterName = myTextResource.GetTitelLong(myChapter);            
         }

         this.myChapterSelector.ChapterAddItem(myParent, isCollapsable);
         if( myParent.isHeadNode == false )
         {
            mySectionSelector.AddChapter(theChapterID, myChapterName);
         }
         if( myFirstChapter == ChapterID.None ) myFirstChapter = myChapter;
         myLastChapter = myChapter;
         myActualChapter = myChapter;
         return myParent;
      }

      /// <summary>
      /// Adds a static text to the current chapter. The section selector returns an ID, and the
      /// descriptor is appended in step with it.
      /// </summary>
      /// <summary>Adds a chapter of the plain list: no head node, no parent chapter.</summary>
      protected void AddChapter(ChapterID theChapter)
      {
         AddChapterDescriptor(false, false, true, (int)theChapter, -1);
      }

      /// <summary>
      /// Adds a static info text to the current chapter. The ID the frame returns is stored, so
      /// later events carrying that ID find this descriptor. It is not marked isSummary, so a text
      /// never opens a summary heading.
      /// </summary>
      protected void AddText(SectionID theSection)
      {
         int myID;
         SectionDescriptor mySectionDescriptor = new SectionDescriptor();

         myID = mySectionSelector.TextAdd(myTextResource.GetInfoText(theSection), (int)myActualChapter);
         // Starts from an all-default descriptor, so Name and Value keep their default values.
         mySectionDescriptor = default(SectionDescriptor);
         mySectionDescriptor.chapter = myActualChapter;
         mySectionDescriptor.Id = myID;
         mySectionDescriptor.section = theSection;
         mySectionDescriptor.isEnabled = true;
         mySectionDescriptor.isSet = false;
         mySectionDescriptor.isSummary = false;
         mySectionDescriptor.Type = SectionType.Statically;

         mySections.Add(mySectionDescriptor);
         mySectionCount++;
      }

      /// <summary>
      /// Adds the text that PrintSummary fills and records its chapter and selector ID. This relies
      /// on AddText having appended that text as the last entry, at index mySectionCount - 1.
      /// </summary>
      protected void AddSummary(SectionID theSection)
      {
         AddText(theSection);
         mySummaryChapter = myActualChapter;
         mySummaryID = ((SectionDescriptor)mySections[mySectionCount - 1]).Id;
      }

      /// <summary>
      /// Adds an image with the section's info text beside it. The picture box gets a 10-pixel
      /// right margin and a 50-pixel bottom margin.
      /// </summary>
      protected virtual void AddInstruction(SectionID theSection)
      {
         Image myTextImage;
         string myText;
         FormPictureBox myPictureBox;
         int myAddId;
         SectionDescriptor myDescriptor = new SectionDescriptor();

         myTextImage = myTextResource.GetImage(theSection);
         myText = myTextResource.GetInfoText(theSection);
         myPictureBox = new FormPictureBox(myTextImage, "");
         myPictureBox.Margin = new Padding(0, 0, 10, 50);
         myAddId = mySectionSelector.InstructionAdd(myPictureBox, myText, (int)myActualChapter);
         myDescriptor.Id = myAddId;
         myDescriptor.chapter = myActualChapter;
         myDescriptor.isEnabled = true;
         myDescriptor.isSet = false;
         myDescriptor.isSummary = false;
         myDescriptor.Type = SectionType.Statically;
         myDescriptor.section = theSection;
         mySections.Add(myDescriptor);
         mySectionCount++;
      }

      /// <summary>
      /// Variant whose text is the long title of the chapter that SectionToX derives from the
      /// section, instead of the section's info text.
      /// </summary>
      protected virtual void AddInstruction(SectionID theSection, bool theHasLongText)
      {
         Image myTextImage;
         string myText;
         FormPictureBox myPictureBox;
         int myAddId;
         SectionDescriptor myDescriptor = new SectionDescriptor();

         myTextImage = myTextResource.GetImage(theSection);
         myText = myTextResource.GetTitelLong(SectionToX.SectionIDToChapterID(theSection));
         myPictureBox = new FormPictureBox(myTextImage, "");
         myPictureBox.Margin = new Padding(0, 0, 10, 50);
         myAddId = mySectionSelector.InstructionAdd(myPictureBox, myText, (int)myActualChapter);
         myDescriptor.Id = myAddId;
         myDescriptor.chapter = myActualChapter;
         myDescriptor.isEnabled = true;
         myDescriptor.isSet = false;
         myDescriptor.isSummary = false;
         myDescriptor.Type = SectionType.Statically;
         myDescriptor.section = theSection;
         mySections.Add(myDescriptor);
         mySectionCount++;
      }

      /// <summary>
      /// Adds an image captioned with the info text, with its font converted through CProFont like
      /// the other controls.
      /// </summary>
      protected void AddImage(SectionID theSection)
      {
         Image myTextImage;
         string myText;
         FormPictureBox myPictureBox;
         int myAddId;
         SectionDescriptor myDescriptor = new SectionDescriptor();

         myTextImage = myTextResource.GetImage(theSection);
         myText = myTextResource.GetInfoText(theSection);
         myPictureBox = new FormPictureBox(myTextImage, myText);
         myPictureBox.Font = CProFont.ConvertFont(myPictureBox.Font);
         myAddId = mySectionSelector.ImageAdd(myPictureBox, (int)myActualChapter);
         myDescriptor.Id = myAddId;
         myDescriptor.chapter = myActualChapter;
         myDescriptor.isSet = false;
         myDescriptor.isSummary = false;
         myDescriptor.Type = SectionType.Statically;
         myDescriptor.section = theSection;
         mySections.Add(myDescriptor);
         mySectionCount++;
      }

      // Auswahl - knopf
      protected void AddButton(SectionID theSection, int theType)
      {
         AddButton(theSection, theType, 0.0f);
      }
      /// <summary>
      /// Adds a 179x26 check-box button, and theType is passed to the frame unchanged. Buttons are
      /// marked isSummary and named by their caption, so once set they appear in the summary and
      /// can open their chapter's heading.
      /// </summary>
      protected void AddButton(SectionID theSection, int theType, float theFontSize)
      {
         string myText;
         ControlCheckBox myButton;
         int myButtonId;
         SectionDescriptor myDescriptor = new SectionDescriptor();

         myText = myTextResource.GetButtonText(theSection);
         myButton = new ControlCheckBox(myText);
         myButton.Font = CProFont.ConvertFont(myButton.Font);
         myButton.Size = new Size(179, 26);
         myButtonId = mySectionSelector.ButtonAdd(myButton, theType, (int)myActualChapter);
         myDescriptor.Id = myButtonId;
         myDescriptor.chapter = myActualChapter;
         myDescriptor.isEnabled = true;
         myDescriptor.isSet = false;
         myDescriptor.isSummary = true;
         myDescriptor.Name = myText;
         myDescriptor.Type = SectionType.RadioButton;
         myDescriptor.section = theSection;
         mySections.Add(myDescriptor);
         mySectionCount++;
      }

      /// <summary>
      /// Same summary behaviour as AddButton, but with an image and a line of info text whose font
      /// is also converted.
      /// </summary>
      protected void AddImageButton(SectionID theSection, int theType)
      {
         string myButtonText, myFontString;
         Image myImage;
         ControlImageButton myButton;
         int myID;
         SectionDescriptor myDescriptor = new SectionDescriptor();

         myButtonText = myTextResource.GetButtonText(theSection);
         myFontString = myTextResource.GetInfoText(theSection);
         myImage = myTextResource.GetImage(theSection);
         myButton = new ControlImageButton(myButtonText, myImage, myFontString);
         myButton.Font = CProFont.ConvertFont(myButton.Font);
         myButton.theInfoFont = CProFont.ConvertFont(myButton.theInfoFont);
         myID = mySectionSelector.ImageButtonAdd(myButton, theType, (int)myActualChapter);
         myDescriptor.Id = myID;
         myDescriptor.chapter = myActualChapter;
         myDescriptor.isEnabled = true;
         myDescriptor.isSet = false;
         myDescriptor.isSummary = true;
         myDescriptor.Type = SectionType.RadioButton;
         myDescriptor.Name = myButtonText;
         myDescriptor.section = theSection;
         mySections.Add(myDescriptor);
         mySectionCount++;
      }

      protected void AddProgressControl(SectionID theSection)
      {
         // Uses the Pictures.MillDrillHead_E33 image when no image is given.
         AddProgressControl(theSection, GALDELIO.Core.UI.Common.CoreResources.Pictures.MillDrillHead_E33);
      }

      /// <summary>
      /// Adds a progress display. Its Progress type is what the ProcessingCycles setters and
      /// ProcessingBarAutoTime look for.
      /// </summary>
      protected void AddProgressControl(SectionID theSection, Image theImage)
      {
         CProProgressDisplay myprogress = new CProProgressDisplay();
         int myAddID;
         SectionDescriptor myDescriptor = new SectionDescriptor();

         myprogress.ImageToShow = theImage;
         myprogress.Font = CProFont.ConvertFont(myprogress.Font);
         myAddID = mySectionSelector.AddProgressControl(myprogress, (int)myActualChapter, string.Empty);
         myDescriptor.Id = myAddID;
         myDescriptor.chapter = myActualChapter;
         myDescriptor.isEnabled = true;
         myDescriptor.isSet = false;
         myDescriptor.isSummary = false;
         myDescriptor.Name = "";
         myDescriptor.Type = SectionType.Progress;
         myDescriptor.section = theSection;
         mySections.Add(myDescriptor);
         mySectionCount++;
      }

      /// <summary>
      /// Creates the input control, registers it as a static section and returns it so the derived
      /// wizard can read it or attach handlers.
      /// </summary>
      protected ControlInstructionInput AddInstructionInput(SectionID theSection)
      {
         Image myTextImage;
         string myText;
         ControlInstructionInput myInputControl;

         myTextImage = myTextResource.GetImage(theSection);
         myText = myTextResource.GetInfoText(theSection);
         myInputControl = new ControlInstructionInput(myTextImage, myText);

         AddInstructionObject(myInputControl, theSection, SectionType.Statically);

         return myInputControl;
      }
      protected ControlInstructionUpDown AddInstructionUpDown(SectionID theSection)
      {
         Image myTextImage;
         string myText;
         ControlInstructionUpDown myInputControl;

         myTextImage = myTextResource.GetImage(theSection);
         myText = myTextResource.GetInfoText(theSection);
         myInputControl = new ControlInstructionUpDown(myTextImage, myText);
         AddInstructionObject(myInputControl, theSection, SectionType.Statically);

         return myInputControl;
      }
      protected ControlInstructionButton AddInstructionButton(SectionID theSection)
      {
         Image myTextImage;
         string myText;
         ControlInstructionButton myInputControl;

         myTextImage = myTextResource.GetImage(theSection);
         myText = myTextResource.GetInfoText(theSection);
         myInputControl = new ControlInstructionButton(myTextImage, myText);
         AddInstructionObject(myInputControl, theSection, SectionType.Statically);

         return myInputControl;
      }

      /// <summary>
      /// Shared registration for instruction controls. It adds the control to the current chapter's
      /// page and appends a descriptor of the given type that is not marked for the summary.
      /// </summary>
      protected void AddInstructionObject(Control theObject, SectionID theSection, SectionType theType)
      {
         int myAddID;
         SectionDescriptor myDescriptor = new SectionDescriptor();

         myAddID = mySectionSelector.AddInstructionObject(theObject, (int)myActualChapter);
         myDescriptor.Id = myAddID;
         myDescriptor.chapter = myActualChapter;
         myDescriptor.isEnabled = true;
         myDescriptor.isSet = false;
         myDescriptor.isSummary = false;
         myDescriptor.Type = theType;
         myDescriptor.section = theSection;
         mySections.Add(myDescriptor);
         mySectionCount++;
      }


      /// <summary>
      /// Linear search by selector ID. It returns the list index of the first match, or 2000 when
      /// nothing matches.
      /// </summary>
      private int GetSectionIndex(int theID)
      {
         int mySectionIndex = 0;

         while( mySectionIndex < mySections.Count )
         {
            if( ((SectionDescriptor)mySections[mySectionIndex]).Id == theID )
            {
               return mySectionIndex;
            }
            mySectionIndex++;
         }
         return 2000;
      }

      /// <summary>
      /// Linear search by SectionID. It returns the first match, or 0 when nothing matches; 0 is
      /// also the index of the first descriptor.
      /// </summary>
      private int GetSectionIndex(SectionID theSection)
      {
         int mySectionIndex = 0;

         while( mySectionIndex < mySections.Count )
         {
            if( ((SectionDescriptor)mySections[mySectionIndex]).section == theSection )
            {
               return mySectionIndex;
            }
            mySectionIndex++;
         }
         return 0;
      }

      #endregion ---------------   Wizard Creation Tools

      #region ------------------   Button Evet Receiver GUI

      /// <summary>
      /// Listeners receive ID 1 for previous before the highlight moves back.
      /// </summary>
      protected virtual void onPreviousClicked(object theSender, EventArgs theArgs)
      {
         this.SendClickButton(theSender, new IdAndBoolEventArgs(1, true));
         myChapterSelector.HighlightPrevSelection();
      }

      /// <summary>
      /// Down moves the highlight forward but still lets the base class handle the key. Up moves it
      /// back and is consumed by returning true.
      /// </summary>
      protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
      {
         if( keyData == Keys.Down )
         {
            myChapterSelector.HighlightNextSelection();
         }
         if( keyData == Keys.Up )
         {
            myChapterSelector.HighlightPrevSelection();
            return true;
         }
         return base.ProcessCmdKey(ref msg, keyData);
      }

      protected virtual void onNextClicked(object theSender, EventArgs theArgs)
      {
         // If the main frame needs an invoke, the call is re-posted onto its thread and this call
         // returns at once. The re-posted call then does the work.
         FormMainFrame parent = GALDELIO.Core.UI.UILogicController.MainFrame as FormMainFrame;

         if( parent != null )
         {
            if( parent.InvokeRequired )
            {
               parent.Invoke(new Action<object, EventArgs>(onNextClicked), new object[] { theSender, theArgs });
               return;
            }
         }
         // ChapterID values compare numerically, so any chapter at or after the last one added
         // ends the wizard with DialogResult OK.
         if( myActualChapter >= myLastChapter )
         {
            Close();
            DialogResult = DialogResult.OK;
            return;
         }
         try
         {
            // Listeners receive ID 2 for next before the highlight advances. Nothing happens once
            // the chapter list is disposed, and exceptions from listeners or the highlight are
            // swallowed here.
            if( myChapterSelector.IsDisposed == false )
            {
               this.SendClickButton(theSender, new IdAndBoolEventArgs(2, true));
               GALDELIO.Core.Utility.UI.ThreadSafeAccess.InvokeIfRequired(myChapterSelector, new Action(() => myChapterSelector.HighlightNextSelection()));
            }
         }
         catch( System.Exception ) { }
      }


      /// <summary>
      /// Virtual, so a derived wizard can change what both Cancel and a negative chapter number do.
      /// </summary>
      protected virtual void onCancelClicked(object theSender, EventArgs theArgs)
      {
         Close();
      }

      #endregion ---------------   Button Evet Receiver GUI

      /// <summary>
      /// When the form appears, both selectors return to the start. The section frame shows chapter
      /// 1 for a collapsable chapter list and chapter 0 otherwise, and the list is reset to match.
      /// </summary>
      private void onBaseWizardShown(object theSender, EventArgs theArgs)
      {
         if( isCollapsable == true )
         {
            mySectionSelector.Chapter(1);
            myChapterSelector.ResetToFirstSelection(true);
         }
         else
         {
            mySectionSelector.Chapter(0);
            myChapterSelector.ResetToFirstSelection(false);
         }
      }
   }
}
