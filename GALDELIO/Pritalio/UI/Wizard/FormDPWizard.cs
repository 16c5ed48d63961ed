using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.CPro2DBase;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Pritalio.Machines;

using GALDELIO.Core.Utility.UI;
using GALDELIO.Core.CAAManager;

using GALDELIO.Core.UI;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.Auxiliaries.Dispensing;

namespace GALDELIO.Pritalio.UI.Wizard
{
  /// <summary>
  /// Wizard for measuring the dispenser offset.
  /// </summary>
  public partial class FormDPWizard : FormBaseWizard
  {
		/// <summary>
		/// Chapters and sections are added in pairs and in the order the operator walks through
		/// them. Reordering these calls changes the wizard sequence.
		/// </summary>
		public FormDPWizard ()
		{
			InitializeComponent ();

			SuspendLayout ();

			this.LocKey = "FRM_DPW_HEADLINE";
			this.Icon = GALDELIO.Core.UI.Common.CoreResources.Icons.Operate_ProzessAll;
		
			AddChapter (ChapterID.DPWStartUp);
			AddInstruction (SectionID.DPWStartUp);

			AddChapter (ChapterID.MountDispenser);
			AddInstruction (SectionID.MountDispenser);

			AddChapter (ChapterID.DefineServiceArea);
			// Kept so that ServiceBlockHeight can read the value the operator typed in this step.
			myServiceBlock = AddInstructionInput (SectionID.DefineServiceArea);

			AddChapter (ChapterID.SetServiceAreaPosition);
			AddInstruction (SectionID.SetServiceAreaPosition);

			AddChapter (ChapterID.ServiceAreaHeightProfile);
			AddProgressControl (SectionID.ServiceAreaHeightProfile, GALDELIO.Core.UI.Common.CoreResources.Pictures.DispenseHead);

			AddChapter (ChapterID.DispenseTipHeight);
			// The up/down control is wired before anything can call ShowMessage or
			// SetMovementStep, which use myUpDown without a null check.
			connectToUpDown (AddInstructionUpDown (SectionID.DispenseTipHeight));

			AddChapter (ChapterID.DispenserPreCleaning);
			connectButton (AddInstructionButton (SectionID.DispenserPreCleaning));

			AddChapter (ChapterID.DispenserCameraOffset);
			AddInstruction (SectionID.DispenserCameraOffset);

			AddChapter (ChapterID.DispensePreparationFinished);
			AddInstruction (SectionID.DispensePreparationFinished);
			
			ResumeLayout (false);
			PerformLayout ();
		}
		
		private ControlInstructionInput myServiceBlock;
		private ControlInstructionUpDown myUpDown;
		private ControlInstructionButton myCleanButton;
		private IContainer components;
    #region "Form Members"
    
	/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		#region Clean up wizard

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// components is only created when designer components exist, so it may be null
				// here.
				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}
    #endregion

    #region Place Wizard on surface and define content
    /// <summary>
    /// Define the nature of the wizard
    /// </summary>
    private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDPWizard));
			((System.ComponentModel.ISupportInitialize)(this.Logo)).BeginInit();
			this.SuspendLayout();
			//
			// FormDPWizard
			//
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "FormDPWizard";
			this.NextButtonVisible = true;
			this.UsePreviousButton = true;
			((System.ComponentModel.ISupportInitialize)(this.Logo)).EndInit();
			this.ResumeLayout(false);
		}
    /// <summary>
    /// This method is called, when the wizard employs the IDOK button to get into the next section.
    /// </summary>
    public void UseActualHeight(bool aIsOK)
    {
      OperationMeasureDispenserOffset.Commands theAction;
      if (aIsOK)
      {
        theAction = OperationMeasureDispenserOffset.Commands.Apply;
      }
      else
      {
        theAction = OperationMeasureDispenserOffset.Commands.Cancel;
      }
      // Without a subscriber the choice is dropped silently and neither Apply nor Cancel reaches
      // the operation.
      if (null != CommandCalled)
      {
        // Listeners get a fresh object as sender, never the wizard itself, so they must not cast
        // or compare the sender.
        CommandCalled(new object(), new OperationMeasureDispenserOffset.MeasureOffsetCommandArgs(theAction));
      }
    }
    /// <summary>
    /// The height of the service block (height map) channel. OperationMeasureDispenserOffset need this for initialization from outside.
    /// </summary>
    public double ServiceBlockHeight
    {
      get
      {
        // Reads the operator's input each time it is asked, so the value is whatever is shown in
        // the field at that moment.
        return myServiceBlock.InputValue;
      }
    }
    /// <summary>
    /// Connect dispensation dialog to the Z up-down actions.
    /// </summary>
    private void connectToUpDown(ControlInstructionUpDown theControl)
    {
      //
      // define the method to call on the up-down buttons press
      theControl.UpDownControl.ZPositionChanged += new EventHandler<GALDELIO.Core.Utility.EventArgs.DoubleEventArgs>(onUpDownPressed);
      theControl.UpDownControl.StepEnable = false;
      // The control is kept so ShowMessage and SetMovementStep can write to it later.
      myUpDown = theControl;
    }
    /// <summary>
    /// Passes a pressed up or down button on as a move command.
    /// </summary>
    /// <param name="theSender">Server of the event</param>
    /// <param name="theArgs">Up or down-movement requested.</param>
    void onUpDownPressed(object theSender, GALDELIO.Core.Utility.EventArgs.DoubleEventArgs theArgs)
    { if (null != CommandCalled)
      {
        // called command: up or down
        if (theArgs.Value > 0)
        {
          // Any positive value means one step up, whatever its size; the step length is set on the
          // control through SetMovementStep, not taken from this value.
          CommandCalled(theSender, new OperationMeasureDispenserOffset.MeasureOffsetCommandArgs(OperationMeasureDispenserOffset.Commands.MoveUp));
        }
        else
        {
          // Only a negative value sends MoveDown; a value of exactly zero raises no command at
          // all.
          if (CommandCalled != null && theArgs.Value < 0)
          {
            CommandCalled(theSender, new OperationMeasureDispenserOffset.MeasureOffsetCommandArgs(OperationMeasureDispenserOffset.Commands.MoveDown));
          }
        }
      }
    }


    /// <summary>
    /// Connect the clean button to its click action.
    /// </summary>
    private void connectButton(ControlInstructionButton theControl)
    {
      theControl.ButtonControl.Click += new EventHandler(onClickPressed);
      myCleanButton = theControl;
    }
    /// <summary>
    /// Cleans the dispenser with one shot.
    /// </summary>
    /// <param name="theSender">Server of the event</param>
    /// <param name="theArgs">Arguments of the click.</param>
    void onClickPressed(object theSender, EventArgs theArgs)
    {
      UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.Dispenser.CleanWithOneShot();
    }
    /// <summary>
    /// Raised when a measure offset command is requested.
    /// </summary>
    public event EventHandler<OperationMeasureDispenserOffset.MeasureOffsetCommandArgs> CommandCalled;
    /// <summary>
    /// Used to show a message to the user in the message text box.
    /// </summary>
    public void ShowMessage(OperationMeasureDispenserOffset.Messages theMessage)
    {
      // Messages may come from a thread other than the UI thread, so the text is set through the
      // control's own thread; this needs connectToUpDown to have run first, or myUpDown is null.
      myUpDown.InvokeIfRequired(delegate
      {
        myUpDown.InfoText = OperationMeasureDispenserOffset.GetText(theMessage);
        
      } );
    }
    /// <summary>
    /// Sets the step of the up-down movement.
    /// </summary>
    public void SetMovementStep(double theValue_mm)
    {
      // Like ShowMessage, this depends on connectToUpDown having stored the control, and switches
      // to its UI thread before changing the step.
      myUpDown.InvokeIfRequired(delegate
      {
        myUpDown.UpDownControl.Steps = theValue_mm;
      });
    }
    #endregion
    #endregion

    #region "Form data"
    #endregion "Form data"
  } // class FormDPWizard : FormBaseWizard
}  // GALDELIO.Pritalio.UI.Wizard
