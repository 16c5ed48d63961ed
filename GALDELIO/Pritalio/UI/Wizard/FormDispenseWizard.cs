namespace GALDELIO.Pritalio.UI.Wizard
{
  using System;
  using System.Windows.Forms;
  using GALDELIO.Core.UI.Common.CoreResources.Forms;
  using GALDELIO.Pritalio.Machines.Machine;

  /// <summary>
  /// Wizard form for the dispense process.
  /// </summary>
  public class FormDispenseWizard : FormBaseWizard
  {
    #region Private Constants, Enums, Types and Variables

    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Control that contains the board height, that is needed as an input and needed for the Dispense process.
    /// </summary>
    private ControlInstructionInput myBoardHeight;

    /// <summary>
    /// Event holder for cancel button clicked method call to this wizard page.
    /// </summary>
    private EventHandler<EventArgs> myCancelClicked;

    /// <summary>
    /// Storing the button pressed from the outside.
    /// </summary>
    private DialogResult myButtonPressed;

    /// <summary>
    /// Should be true if a DispenseProcess is running.
    /// </summary>
    private bool myIsProcessing;

    /// <summary>
    /// Button that starts cleaning the dispenser.
    /// </summary>
    private ControlInstructionButton myCleanButton;

    #endregion Private Constants, Enums, Types and Variables

    #region Methods

    /// <summary>
    /// Disposes the Form
    /// </summary>
    /// <param name="disposing">In case if true if disposing was invoked by user code.</param>
    protected override void Dispose(bool disposing)
    {
      // Managed components are released only on an explicit dispose, not from the finalizer path.
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }

      base.Dispose(disposing);
    }

    /// <summary>
    /// Method created by VisualStudio Component Designer to initialize all Controls (Call at Constructor)
    /// </summary>
    private void InitializeComponent()
    {
      ((System.ComponentModel.ISupportInitialize)(this.Logo)).BeginInit();
      this.SuspendLayout();
      //
      // FormDispenseWizard
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(806, 600);
      this.Name = "FormDispenseWizard";
      this.NextButtonVisible = true;
      this.UsePreviousButton = true;
      ((System.ComponentModel.ISupportInitialize)(this.Logo)).EndInit();
      this.ResumeLayout(false);

    }

    /// <summary>
    /// Gets the Z-Board height.
    /// </summary>
    public double BoardHeight
    {
      get
      {
        // Read live from the input control, so the value reflects whatever the user has typed at
        // the moment of reading.
        return myBoardHeight.InputValue;
      }
    }

    /// <summary>
    /// Called when cancel is clicked.
    /// </summary>
    public event EventHandler<EventArgs> CancelClicked
    {
      add { myCancelClicked += value; }
      remove { myCancelClicked -= value; }
    }

    /// <summary>
    /// Gets or set the user decision if this dialog should result in OK or Cancel
    /// </summary>
    public DialogResult ButtonPressed
    {
      get { return myButtonPressed; }
      set { myButtonPressed = value; }
    }

    /// <summary>
    /// Used to decide if a cancel aborts a running process or closes the wizard.
    /// </summary>
    public bool IsProcessing
    {
      // Write-only; the owner must set it before and after a process so cancel picks the right
      // branch.
      set { myIsProcessing = value; }
    }

    /// <summary>
    /// Handles the close operation.
    /// </summary>
    /// <param name="theSender">The object that has sent an event.</param>
    /// <param name="theArgs">Arguments of the event.</param>
    protected override void closeButtonClick(object theSender, EventArgs theArgs)
    {
      // close this form.
      this.onCancelClicked(theSender, theArgs);
    }

    /// <summary>
    /// Handles onNextClicked Method.
    /// </summary>
    /// <param name="theSender">The sender that called the event.</param>
    /// <param name="theArgs">The Eventargs of the event.</param>
    protected override void onNextClicked(object theSender, EventArgs theArgs)
    {
      // After the finished dispense process the wizard starts again with mounting the board.
      if (this.myActualChapter == ChapterID.DispenseProcessFinished)
      {
        // Jumping back to mounting the board lets a new dispense run start without reopening the
        // wizard.
        this.myActualChapter = ChapterID.DPMountBoard;
        // Keeps the chapter selector's highlight in step with the chapter reset above.
        this.myChapterSelector.HighlightFirstSelection();
      }
      else
      {
        // Handle generic chapter.
        base.onNextClicked(theSender, theArgs);
      }

      // Set the result to OK.
      this.myButtonPressed = DialogResult.OK;
    }

    /// <summary>
    /// Executes when cancel button was clicked
    /// </summary>
    /// <param name="theSender">The object that has sent an event.</param>
    /// <param name="theArgs">Arguments of the event.</param>
    protected override void onCancelClicked(object theSender, EventArgs theArgs)
    {
      if (this.myIsProcessing)
      {
        // Disable the button while the abort is signalled.
        this.myCancel.Enabled = false;
        // Recorded as Cancel so the caller can tell an abort from a normal finish, even though the
        // form stays open.
        this.myButtonPressed = DialogResult.Cancel;
        // Resetting the form's DialogResult keeps a running process from closing the wizard; only
        // the abort is signalled here.
        this.DialogResult = DialogResult.None;
        // Subscribers are optional; without any, the abort only disables and re-enables the button
        // and records Cancel.
        if (this.myCancelClicked != null)
        {
          // Tell the wizard to signal the process to abort.
          this.myCancelClicked(theSender, theArgs);
        }

        // Re-enabled right after the handlers return, so a later cancel can signal again or, once
        // processing is cleared, close the wizard.
        this.myCancel.Enabled = true;
      }
      else
      {
        // With no process running, cancel falls back to the base wizard behaviour instead of
        // raising CancelClicked.
        base.onCancelClicked(theSender, theArgs);
      }
    }

    /// <summary>
    /// Connects the Eventhandlers of the Buttons
    /// </summary>
    /// <param name="theControl">The Button Controls.</param>
    private void connectButton(ControlInstructionButton theControl)
    {
      // The handler is added on every call, so connecting the same control twice makes one click
      // clean twice.
      theControl.ButtonControl.Click += new EventHandler(this.onClickPressed);
      // Only the most recently connected button is kept; earlier ones stay wired to the cleaning
      // handler.
      this.myCleanButton = theControl;
    }

    /// <summary>
    /// Cleans the dispenser with one shot.
    /// </summary>
    /// <param name="theSender">The sender that called the Event.</param>
    /// <param name="theArgs">The EventArgs of the Event.</param>
    private void onClickPressed(object theSender, EventArgs theArgs)
    {
      // Begin cleaning.
      PritalioController pritalio = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;
      // Runs synchronously on the UI thread, so the form does not respond until the call returns.
      pritalio.Dispenser.CleanWithOneShot();
    }

    #endregion Methods
  }
}
