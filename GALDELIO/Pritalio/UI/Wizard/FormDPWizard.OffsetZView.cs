/*
 * Wizard form that also serves as the dispenser Z-offset measurement view: the constructor lays
 * out nine chapters with their instruction controls and keeps three of those controls. User
 * answers and up/down presses reach the measurement operation through CommandCalled as Apply,
 * Cancel, MoveUp or MoveDown, whereas the pre-cleaning button drives the dispenser directly.
 * ShowMessage and SetMovementStep may be called off the UI thread and update the up/down control
 * on its own thread.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using GALDELIO.Core.Utility.UI;

namespace GALDELIO.Pritalio.UI.Wizard
{
	public partial class FormDPWizard : FormBaseWizard, OperationMeasureDispenserOffset.IMeasureDispenserOffsetZView
	{
		public event EventHandler<OperationMeasureDispenserOffset.MeasureOffsetCommandArgs> CommandCalled;

		public void UseActualHeight (bool aIsOK)
		{
			// Raised only when there is a subscriber; true maps to Apply and false leaves Cancel.
			// The sender is a new object, not this form.
			if (CommandCalled != null)
			{
				OperationMeasureDispenserOffset.Commands cInst = OperationMeasureDispenserOffset.Commands.Cancel;

				if (aIsOK == true)
					cInst = OperationMeasureDispenserOffset.Commands.Apply;

				CommandCalled(new object (), new OperationMeasureDispenserOffset.MeasureOffsetCommandArgs (cInst));
			}
		}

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
			// The service-area input is kept so ServiceBlockHeight can read its value later.
			myServiceBlock = AddInstructionInput (SectionID.DefineServiceArea);

			AddChapter (ChapterID.SetServiceAreaPosition);
			AddInstruction (SectionID.SetServiceAreaPosition);

			AddChapter (ChapterID.ServiceAreaHeightProfile);
			AddProgressControl (SectionID.ServiceAreaHeightProfile, GALDELIO.Core.UI.Common.CoreResources.Pictures.DispenseHead);

			AddChapter (ChapterID.DispenseTipHeight);
			// The up/down and button controls are wired to handlers and stored, while the other
			// chapters show plain instructions.
			connectToUpDown (AddInstructionUpDown (SectionID.DispenseTipHeight));

			AddChapter (ChapterID.DispenserPreCleaning);
			connectButton (AddInstructionButton (SectionID.DispenserPreCleaning));

			AddChapter (ChapterID.DispenserCameraOffset);
			AddInstruction (SectionID.DispenserCameraOffset);

			AddChapter (ChapterID.DispensePreparationFinished);
			AddInstruction (SectionID.DispensePreparationFinished);
			
			// Layout suspended before the chapter list is resumed once, after all controls are
			// added.
			ResumeLayout (false);
			PerformLayout ();
		}


		public double ServiceBlockHeight
		{
			get
			{
				return myServiceBlock.InputValue;
			}
		}

		private void connectToUpDown (ControlInstructionUpDown theControl)
		{
			theControl.UpDownControl.ZPositionChanged += new EventHandler<GALDELIO.Core.Utility.EventArgs.DoubleEventArgs> (onUpDownPressed);
			// StepEnable is switched off, and the step size itself is set through SetMovementStep.
			theControl.UpDownControl.StepEnable = false;
			myUpDown = theControl;
		}

		private void onUpDownPressed (object theSender, GALDELIO.Core.Utility.EventArgs.DoubleEventArgs theArgs)
		{
			// The sign of the value picks the command: +0.5 sends MoveUp, −0.5 sends MoveDown, and
			// 0 sends nothing.
			if (CommandCalled != null && theArgs.Value > 0.0)
			{
				CommandCalled(theSender, new OperationMeasureDispenserOffset.MeasureOffsetCommandArgs(OperationMeasureDispenserOffset.Commands.MoveUp));
			}
			if (CommandCalled != null && theArgs.Value < 0.0)
			{
				CommandCalled(theSender, new OperationMeasureDispenserOffset.MeasureOffsetCommandArgs(OperationMeasureDispenserOffset.Commands.MoveDown));
			}
		}

		private void connectButton (ControlInstructionButton theControl)
		{
			((Control)theControl.ButtonControl).Click+= new EventHandler(onClickPressed);
			myCleanButton = theControl;
		}

		/// <summary>
		/// Each click fires one cleaning shot on the Pritalio dispenser, with no check of wizard
		/// state.
		/// </summary>
		private void onClickPressed(object theSender, EventArgs theArgs)
		{
			GALDELIO.Machines.Pritalio.Machine.PritalioController cController = UILogicController.InstanceRP.MachineController.Pritalio;
			cController.Dispenser.CleanWithOneShot ();

		}

		public void ShowMessage(OperationMeasureDispenserOffset.Messages theMessage)
		{
			// myUpDown is set in the constructor, so it exists before the operation calls this;
			// InvokeIfRequired moves the text update onto that control's thread when needed.
			ThreadSafeAccess.InvokeIfRequired (myUpDown, new Action (delegate()
			{
				myUpDown.InfoText = OperationMeasureDispenserOffset.GetText (theMessage);
			}));

		}

		public void SetMovementStep(double theValue_mm)
		{
			ThreadSafeAccess.InvokeIfRequired(myUpDown, new Action(delegate()
			{
				// The step is given in millimetres and is applied on the control's thread in the
				// same way as ShowMessage.
				myUpDown.UpDownControl.Steps = theValue_mm;
			}));
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose ();
			}
			base.Dispose (disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources  = new ComponentResourceManager(typeof(FormDPWizard));
			((ISupportInitialize)(this.Logo)).BeginInit();
			this.SuspendLayout();
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "FormDPWizard";
			this.NextButtonVisible = true;
			this.UsePreviousButton = true;
			((ISupportInitialize)(this.Logo)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		private ControlInstructionInput myServiceBlock;
		private ControlInstructionUpDown myUpDown;
		private ControlInstructionButton myCleanButton;
		private IContainer components;
	}
}
