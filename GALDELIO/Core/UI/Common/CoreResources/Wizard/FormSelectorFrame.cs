namespace GALDELIO.Core.UI.Common.CoreResources.Wizard
{
   #region Using directives

   using System;
   using System.Collections;
   using System.Drawing;
   using System.Drawing.Text;
   using System.Windows.Forms;
   using GALDELIO.Core.UI.Common.CoreResources;
   using GALDELIO.Core.UI.Common.CoreResources.Forms;
   using GALDELIO.Core.UI.Common.CoreResources.Controls;

   using GALDELIO.Core.Utility.EventArgs;

   #endregion

   /// <summary>
   /// The form selector frame.
   /// </summary>
   public partial class FormSelectorFrame : UserControl
   {
      #region public properties, variables and methods

      /// <summary>
      /// Initializes a new instance of the <see cref="FormSelectorFrame"/> class.
      /// </summary>
      public FormSelectorFrame()
      {
         this.mySection = new ArrayList();
         this.myChapter = new ArrayList();
         this.InitializeComponent();

         // Sections added before any AddChapter call get chapter index 0 and join the first
         // chapter's run.
         this.myLastAddedChapter = 0;
       }

      /// <summary>
      /// Occurs when the value of a control in the frame has changed.
      /// </summary>
      public event EventHandler<GuiEventArgs> ControlValueChanged;

      /// <summary>
      /// Gets / sets a value indicating whether the font.
      /// </summary>
      [System.ComponentModel.Category("Appearance")]
      [System.ComponentModel.Description("Get / set the font for the headline.")]
      public Font theTitelFont
      {
         get
         {
            return this.Titel.Font;
         }

         set
         {
            this.Titel.Font = value;
         }
      }

      /// <summary>
      /// Gets / sets a value indicating whether the font.
      /// </summary>
      [System.ComponentModel.Category("Appearance")]
      [System.ComponentModel.Description("Get / set the font for the headline.")]
      public Font theInfoFont
      {
         get
         {
            return this.myFlowPanel.TheTextBoxFont;
         }

         set
         {
            this.myFlowPanel.TheTextBoxFont = value;
         }
      }

      /// <summary>
      /// Gets / sets a value indicating whether the text rendering.
      /// </summary>
      [System.ComponentModel.Category("Apperance")]
      [System.ComponentModel.Description("Gets / sets the text rendering.")]
      public TextRenderingHint theTextRendering
      {
         // get / set the text rendering 
         get
         {
            return this.Titel.theTextRendering;
         }

         set
         {
            this.Titel.theTextRendering = value;
            // Applies to the title and the panel, while the getter reports the title's setting
            // only.
            this.myFlowPanel.TheTextRendering = value;
         }
      }

      /// <summary>
      /// Shows the enabled sections of the given chapter.
      /// </summary>
      /// <param name="theChapterID">The chapter id.</param>
      public void Chapter(int theChapterID)
      {
         // Layout and redraw are held while the panel is cleared and refilled, so every return
         // path must restart both.
         this.myFlowPanel.SuspendLayout();
         this.myFlowPanel.StopRedraw();
         this.myFlowPanel.Clear();

         int chapterIndex = this.getChapterIndex(theChapterID);
         // For an unknown chapter ID the panel stays empty and the title keeps its previous text.
         if (chapterIndex < 0)
         {
            this.myFlowPanel.StartRedraw();
            this.myFlowPanel.ResumeLayout();
            return;
         }

         FlowDirection direction = ((sChapter)this.myChapter[chapterIndex]).direction;
         int firstSection = this.getFirstSectionIndexOfChapter(chapterIndex);
         int lastSection = this.getLastSectionIndexOfChapter(chapterIndex);
         for (int i = firstSection; i <= lastSection; i++)
         {
            sSection section = (sSection)this.mySection[i];
            // The ID check filters out sections taken in by the fallback range and sections added
            // under a different chapter ID. Hidden sections stay stored and can be shown again
            // later.
            if (section.chapter == theChapterID && section.isEnabled)
            {
               // Set only when a section is shown, so an empty chapter leaves the previous
               // direction in place.
               this.myFlowPanel.FlowDirection = direction;
               this.myFlowPanel.Add(section.aControl);
               // The control comes before its text, and a section may contribute both.
               this.myFlowPanel.Add(section.addText);
            }
         }

         this.myFlowPanel.StartRedraw();
         this.myFlowPanel.ResumeLayout();
         this.Titel.Text = ((sChapter)this.myChapter[chapterIndex]).titel;
      }

      /// <summary>
      /// Adds a chapter.
      /// </summary>
      /// <param name="theChapterID">The chapter id.</param>
      /// <param name="theTitel">The chapter title.</param>
      public void AddChapter(int theChapterID, string theTitel)
      {
         sChapter chapter = new sChapter();
         chapter.chapter = theChapterID;
         chapter.direction = FlowDirection.TopDown;
         chapter.titel = theTitel;
         // Set before the Add, so it is the new chapter's index. It only grows, which keeps each
         // chapter's sections in one contiguous run in mySection, as getLastSectionIndexOfChapter
         // expects.
         this.myLastAddedChapter = this.myChapter.Count;
         this.myChapter.Add(chapter);
      }

      /// <summary>
      /// Adds a text section.
      /// </summary>
      /// <param name="theText">The text.</param>
      /// <param name="theChapterID">The chapter id.</param>
      /// <returns>The handle of the section.</returns>
      public int TextAdd(string theText, int theChapterID)
      {
         sSection section = new sSection();
         // mySectionNr grows by one with each Add, so the returned handle mySectionNr - 1 is the
         // section's index in mySection. Every handle-based method uses it as a list index.
         this.mySectionNr++;
         section.chapter = theChapterID;
         section.aControl = null;
         section.addText = theText;
         section.radioTyp = 0;
         section.isEnabled = true;
         section.chapterIndex = this.myLastAddedChapter;
         this.mySection.Add(section);
         return this.mySectionNr - 1;
      }

      /// <summary>
      /// Adds a control that displays an instruction.
      /// </summary>
      /// <param name="theDisplay">The control.</param>
      /// <param name="theChapterID">The chapter id.</param>
      /// <returns>The handle of the section.</returns>
      public int AddInstructionObject(Control theDisplay, int theChapterID)
      {
         sSection section = new sSection();
         this.mySectionNr++;
         section.chapter = theChapterID;
         section.aControl = theDisplay;
         section.radioTyp = 0;
         section.isEnabled = true;
         section.chapterIndex = this.myLastAddedChapter;
         this.mySection.Add(section);
         return this.mySectionNr - 1;
      }

      /// <summary>
      /// Adds an image with an instruction text.
      /// </summary>
      /// <param name="theImage">The image.</param>
      /// <param name="theInstruction">The instruction text.</param>
      /// <param name="theChapterID">The chapter id.</param>
      /// <returns>The handle of the section.</returns>
      public int InstructionAdd(FormPictureBox theImage, string theInstruction, int theChapterID)
      {
         int handle = this.ImageAdd(theImage, theChapterID);
         // sSection is a struct, so the changed copy must be stored back or the instruction text
         // is lost.
         sSection section = (sSection)this.mySection[handle];
         section.addText = theInstruction;
         this.mySection[handle] = section;
         return handle;
      }

      /// <summary>
      /// Adds an image.
      /// </summary>
      /// <param name="theImage">The image.</param>
      /// <param name="theChapterID">The chapter id.</param>
      /// <returns>The handle of the section.</returns>
      public int ImageAdd(FormPictureBox theImage, int theChapterID)
      {
         sSection section = new sSection();
         this.mySectionNr++;
         section.chapter = theChapterID;
         section.aControl = theImage;
         section.addText = null;
         section.radioTyp = 0;
         section.isEnabled = true;
         section.chapterIndex = this.myLastAddedChapter;
         this.mySection.Add(section);
         return this.mySectionNr - 1;
      }

      /// <summary>
      /// Adds a selection button.
      /// </summary>
      /// <param name="theButton">The button.</param>
      /// <param name="theRadioType">The radio group type.</param>
      /// <param name="theChapterID">The chapter id.</param>
      /// <returns>The handle of the section.</returns>
      public int ButtonAdd(ControlCheckBox theButton, int theRadioType, int theChapterID)
      {
         sSection section = new sSection();
         this.mySectionNr++;
         // Stored on the button before it is wired, because onValueChanged uses the event ID as
         // the index into mySection.
         theButton.ButtonHandle = this.mySectionNr - 1;
         theButton.ControlValueChanged += this.onValueChanged;
         section.chapter = theChapterID;
         section.aControl = theButton;
         section.radioTyp = theRadioType;
         section.addText = null;
         section.isEnabled = true;
         section.chapterIndex = this.myLastAddedChapter;
         this.mySection.Add(section);
         return theButton.ButtonHandle;
      }

      /// <summary>
      /// Adds an image button. The chapter is then laid out from left to right.
      /// </summary>
      /// <param name="theImageButton">The image button.</param>
      /// <param name="theRadioType">The radio group type.</param>
      /// <param name="theChapterID">The chapter id.</param>
      /// <returns>The handle of the section.</returns>
      public int ImageButtonAdd(ControlImageButton theImageButton, int theRadioType, int theChapterID)
      {
         sSection section = new sSection();
         this.mySectionNr++;
         theImageButton.ButtonHandle = this.mySectionNr - 1;
         theImageButton.ControlValueChanged += this.onValueChanged;
         section.chapter = theChapterID;
         section.aControl = theImageButton;
         section.radioTyp = theRadioType;
         section.addText = null;
         section.isEnabled = true;
         section.chapterIndex = this.myLastAddedChapter;
         this.mySection.Add(section);
         // The chapter must already be added: for an unknown ID getChapterIndex returns -1 and
         // setFlowDirection fails on the list index. A single image button switches the whole
         // chapter to LeftToRight.
         this.setFlowDirection(FlowDirection.LeftToRight, theChapterID);
         return theImageButton.ButtonHandle;
      }

      /// <summary>
      /// Adds a control with a value.
      /// </summary>
      /// <param name="theDisplay">The control.</param>
      /// <param name="theChapterID">The chapter id.</param>
      /// <returns>The handle of the section.</returns>
      public int AddButtonObject(Control theDisplay, int theChapterID)
      {
         sSection section = new sSection();
         this.mySectionNr++;
         // Exact type match, so a class derived from CProNumUpDownLabel is stored but not wired to
         // onValueChanged.
         if (theDisplay.GetType() == typeof(CProNumUpDownLabel))
         {
            CProNumUpDownLabel numUpDown = theDisplay as CProNumUpDownLabel;
            numUpDown.ControlValueChanged += this.onValueChanged;
            numUpDown.ControlHandle = this.mySectionNr - 1;
         }

         section.chapter = theChapterID;
         section.aControl = theDisplay;
         section.radioTyp = 0;
         section.isEnabled = true;
         section.chapterIndex = this.myLastAddedChapter;
         this.mySection.Add(section);
         return this.mySectionNr - 1;
      }

      /// <summary>
      /// Adds a progress display.
      /// </summary>
      /// <param name="theDisplay">The progress display.</param>
      /// <param name="theChapterID">The chapter id.</param>
      /// <param name="theSubtitle">The subtitle.</param>
      /// <returns>The handle of the section.</returns>
      public int AddProgressControl(CProProgressDisplay theDisplay, int theChapterID, string theSubtitle)
      {
         sSection section = new sSection();
         // The subtitle label is shared by the whole frame, so the last added progress display
         // sets it whatever its chapter.
         this.LabelSelectorFrameSubtitle.Text = theSubtitle;
         this.mySectionNr++;
         theDisplay.theControlID = this.mySectionNr - 1;
         section.chapter = theChapterID;
         section.aControl = theDisplay;
         section.radioTyp = 0;
         section.addText = theSubtitle;
         section.isEnabled = true;
         section.chapterIndex = this.myLastAddedChapter;
         this.mySection.Add(section);
         return this.mySectionNr - 1;
      }

      /// <summary>
      /// Changes the text of a section.
      /// </summary>
      /// <param name="theHandle">The handle of the section.</param>
      /// <param name="theText">The new text.</param>
      public void TextChange(int theHandle, string theText)
      {
         sSection section = (sSection)this.mySection[theHandle];
         // The new text shows only after the next Chapter call.
         section.addText = theText;
         this.mySection[theHandle] = section;
      }

      /// <summary>
      /// Sets the enabled state of the control of a section.
      /// </summary>
      /// <param name="theHandle">The handle of the section.</param>
      /// <param name="theState">The enabled state.</param>
      public void DisableSelection(int theHandle, bool theState)
      {
         Control control = ((sSection)this.mySection[theHandle]).aControl;
         if (control is ControlImageButton)
         {
            (control as ControlImageButton).Enabled = theState;
         }

         if (control is ControlCheckBox)
         {
            (control as ControlCheckBox).Enabled = theState;
            return;
         }

         control.Enabled = theState;
      }

      /// <summary>
      /// Sets whether a section is shown.
      /// </summary>
      /// <param name="theHandle">The handle of the section.</param>
      /// <param name="theState">The visible state.</param>
      public void EnableSelection(int theHandle, bool theState)
      {
         sSection section = (sSection)this.mySection[theHandle];
         // Takes effect on the next Chapter call, which decides which sections are shown.
         section.isEnabled = theState;
         this.mySection[theHandle] = section;
      }

      /// <summary>
      /// Sets the state or value of the control of a section.
      /// </summary>
      /// <param name="theHandle">The handle of the section.</param>
      /// <param name="theState">The state.</param>
      /// <param name="theValue">The value.</param>
      public void SetSelection(int theHandle, bool theState, double theValue)
      {
         sSection section = (sSection)this.mySection[theHandle];
         // Text sections have no control.
         if (section.aControl == null)
         {
            return;
         }

         if (section.aControl.GetType() == typeof(ControlCheckBox))
         {
            ((ControlCheckBox)section.aControl).Checked = theState;
         }

         if (section.aControl.GetType() == typeof(ControlImageButton))
         {
            ((ControlImageButton)section.aControl).Checked = theState;
         }

         // For a progress display the state sets isEnabled; theValue is used only for number
         // inputs.
         if (section.aControl.GetType() == typeof(CProProgressDisplay))
         {
            ((CProProgressDisplay)section.aControl).isEnabled = theState;
         }

         if (section.aControl.GetType() == typeof(CProNumUpDownLabel))
         {
            ((CProNumUpDownLabel)section.aControl).Value = theValue;
         }
      }

      /// <summary>
      /// Sets the time of a progress display.
      /// </summary>
      /// <param name="theHandle">The handle of the section.</param>
      /// <param name="theSeconds">The time in seconds.</param>
      public void SetTime(int theHandle, int theSeconds)
      {
         sSection section = (sSection)this.mySection[theHandle];
         if (section.aControl.GetType() != typeof(CProProgressDisplay))
         {
            return;
         }

         CProProgressDisplay display = (CProProgressDisplay)section.aControl;
         display.SetTime(theSeconds);
      }

      /// <summary>
      /// Sets the maximum values of the progress bars of a progress display.
      /// </summary>
      /// <param name="theHandle">The handle of the section.</param>
      /// <param name="theCurrentMax">The maximum of the current progress.</param>
      /// <param name="theTotalMax">The maximum of the total progress.</param>
      public void SetProgressBars(int theHandle, int theCurrentMax, int theTotalMax)
      {
         sSection section = (sSection)this.mySection[theHandle];
         if (section.aControl.GetType() != typeof(CProProgressDisplay))
         {
            return;
         }

         CProProgressDisplay display = (CProProgressDisplay)section.aControl;
         display.SetProgressBars(theCurrentMax, theTotalMax);
      }

      /// <summary>
      /// Updates the progress bars of a progress display.
      /// </summary>
      /// <param name="theHandle">The handle of the section.</param>
      /// <param name="theCurrentValue">The current progress.</param>
      /// <param name="theTotalValue">The total progress.</param>
      public void UpdateProgressBars(int theHandle, int theCurrentValue, int theTotalValue)
      {
         sSection section = (sSection)this.mySection[theHandle];
         if (section.aControl.GetType() != typeof(CProProgressDisplay))
         {
            return;
         }

         CProProgressDisplay display = (CProProgressDisplay)section.aControl;
         display.UpdateProgressBars(theCurrentValue, theTotalValue);
      }

      /// <summary>
      /// Sets the caption of a progress display.
      /// </summary>
      /// <param name="theHandle">The handle of the section.</param>
      /// <param name="theText">The caption.</param>
      public void ProgressBarText(int theHandle, string theText)
      {
         sSection section = (sSection)this.mySection[theHandle];
         if (section.aControl.GetType() != typeof(CProProgressDisplay))
         {
            return;
         }

         CProProgressDisplay display = (CProProgressDisplay)section.aControl;
         display.Caption = theText;
      }
      #endregion

      #region private properties, variables and methods

      /// <summary>
      /// The index of the last added chapter.
      /// </summary>
      private int myLastAddedChapter;

      /// <summary>
      /// The sections.
      /// </summary>
      private ArrayList mySection;

      /// <summary>
      /// The number of added sections.
      /// </summary>
      private int mySectionNr;

      /// <summary>
      /// The chapters.
      /// </summary>
      private ArrayList myChapter;

      /// <summary>
      /// The index of the last found chapter.
      /// </summary>
      private int myLastChapterIndex;

      /// <summary>
      /// Gets the index of a chapter.
      /// </summary>
      /// <param name="theChapterID">The chapter id.</param>
      /// <returns>The index, or -1 if the chapter was not found.</returns>
      private int getChapterIndex(int theChapterID)
      {
         // Resumes at the last found index, so looking up the same or the next chapter again needs
         // no scan from the start; the second loop covers earlier positions. With chapter IDs 10,
         // 20, 30 and a last index of 1, looking up 30 checks indexes 1 and 2, while looking up 10
         // misses both and finds index 0. With duplicate IDs, the copy found depends on the
         // previous lookup.
         for (int i = this.myLastChapterIndex; i < this.myChapter.Count; i++)
         {
            if (((sChapter)this.myChapter[i]).chapter == theChapterID)
            {
               this.myLastChapterIndex = i;
               return i;
            }
         }

         for (int i = 0; i < this.myChapter.Count; i++)
         {
            if (((sChapter)this.myChapter[i]).chapter == theChapterID)
            {
               this.myLastChapterIndex = i;
               return i;
            }
         }

         return -1;
      }

      /// <summary>
      /// Gets the index of the first section of a chapter.
      /// </summary>
      /// <param name="theChapterIndex">The chapter index.</param>
      /// <returns>The section index.</returns>
      private int getFirstSectionIndexOfChapter(int theChapterIndex)
      {
         for (int i = 0; i < this.mySection.Count; i++)
         {
            if (((sSection)this.mySection[i]).chapterIndex == theChapterIndex)
            {
               return i;
            }
         }

         // A chapter index with no sections falls back to 0, so Chapter scans the start of the
         // list and relies on its chapter ID check to show nothing of another chapter.
         return 0;
      }

      /// <summary>
      /// Gets the index of the last section of a chapter.
      /// </summary>
      /// <param name="theChapterIndex">The chapter index.</param>
      /// <returns>The section index.</returns>
      private int getLastSectionIndexOfChapter(int theChapterIndex)
      {
         int firstSection = this.getFirstSectionIndexOfChapter(theChapterIndex);
         for (int i = firstSection; i < this.mySection.Count; i++)
         {
            // Sections of one chapter index form one contiguous run, so the first different index
            // ends it. With chapter indexes 0, 0, 1, 1, 1, 2, chapter 1 starts at 2 and this
            // returns 4. The i > 0 guard keeps the result from becoming -1 when the fallback start
            // 0 belongs to another chapter.
            if (((sSection)this.mySection[i]).chapterIndex != theChapterIndex && i > 0)
            {
               return i - 1;
            }
         }

         // Reached for the last chapter's run. With no sections at all this is -1, and Chapter
         // shows nothing.
         return this.mySection.Count - 1;
      }

      /// <summary>
      /// Sets the flow direction of a chapter.
      /// </summary>
      /// <param name="theFlowDir">The flow direction.</param>
      /// <param name="theChapterID">The chapter id.</param>
      private void setFlowDirection(FlowDirection theFlowDir, int theChapterID)
      {
         int chapterIndex = this.getChapterIndex(theChapterID);
         // sChapter is a struct, so the copy is changed and written back; without the write-back
         // the new direction would be lost.
         sChapter chapter = (sChapter)this.myChapter[chapterIndex];
         chapter.direction = theFlowDir;
         this.myChapter[chapterIndex] = chapter;
      }

      /// <summary>
      /// Handles a value change of a control and unchecks the other members of its radio group.
      /// </summary>
      /// <param name="theSender">The sender.</param>
      /// <param name="theArgs">The event arguments.</param>
      private void onValueChanged(object theSender, GuiEventArgs theArgs)
      {
         // The event ID is the section handle, which is also the section's index in mySection.
         int handle = theArgs.ID;
         bool state = theArgs.State;
         sSection changedSection = (sSection)this.mySection[handle];
         int sectionCount = this.mySection.Count;

         // A type 0 button turned on clears every type -1 button with the same chapter ID, while
         // type 0 buttons never clear each other. Turning a button off clears nothing.
         if (changedSection.radioTyp == 0)
         {
            if (state)
            {
               for (int i = 0; i < sectionCount; i++)
               {
                  sSection section = (sSection)this.mySection[i];
                  if (section.chapter == changedSection.chapter && section.radioTyp == -1)
                  {
                     if (section.aControl.GetType() == typeof(ControlCheckBox))
                     {
                        ((ControlCheckBox)section.aControl).Checked = !state;
                     }

                     if (section.aControl.GetType() == typeof(ControlImageButton))
                     {
                        ((ControlImageButton)section.aControl).Checked = !state;
                     }

                     // Exceptions from the host's handler are ignored here, including the one
                     // thrown when no handler is attached. The host gets the original arguments
                     // once per cleared type -1 button.
                     try
                     {
                        this.ControlValueChanged(theSender, theArgs);
                     }
                     catch
                     {
                     }
                  }
               }
            }
         }

         // Any other type turned on clears the rest of its own group within the same chapter ID. A
         // type -1 button is the exception: it clears only type 0 sections and leaves other type
         // -1 buttons set, so -1 and 0 exclude each other while -1 buttons do not exclude each
         // other.
         if (changedSection.radioTyp != 0)
         {
            if (state)
            {
               for (int i = 0; i < sectionCount; i++)
               {
                  sSection section = (sSection)this.mySection[i];
                  if (i != handle && section.chapter == changedSection.chapter)
                  {
                     if (section.radioTyp == changedSection.radioTyp || changedSection.radioTyp == -1)
                     {
                        if ((changedSection.radioTyp != -1 || section.radioTyp == 0) && section.aControl != null)
                        {
                           if (section.aControl.GetType() == typeof(ControlCheckBox))
                           {
                              ((ControlCheckBox)section.aControl).Checked = !state;
                           }

                           if (section.aControl.GetType() == typeof(ControlImageButton))
                           {
                              ((ControlImageButton)section.aControl).Checked = !state;
                           }

                           // Each cleared section is reported with its own handle, state false and
                           // NaN, since no number applies.
                           this.ControlValueChanged(theSender, new GuiEventArgs(i, !state, double.NaN));
                        }
                     }
                  }
               }
            }
         }

         // Exact type match; the number input receives the event value back.
         if (changedSection.aControl.GetType() == typeof(CProNumUpDownLabel))
         {
            ((CProNumUpDownLabel)changedSection.aControl).Value = theArgs.Value;
         }

         // The triggering change is reported last, after the cleared sections. There is no null
         // check here, so a handler must be attached before any wired control changes its value.
         this.ControlValueChanged(theSender, theArgs);
      }
      #endregion
   }
}
