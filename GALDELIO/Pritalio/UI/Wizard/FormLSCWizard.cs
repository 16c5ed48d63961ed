using System.ComponentModel;
using System.Windows.Forms;
using GALDELIO.CPro2DBase.UI;

using GALDELIO.Core.UI.Common;

namespace GALDELIO.Pritalio.UI.Wizard
{
	public class FormLSCWizard : FormBaseWizard
	{
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Set by connectButton; stays null until that is called.
		/// </summary>
		public ControlInstructionButton DrillButton;

		/// <summary>
		/// One page a step: the description, the check with the button that drills the trace, and
		/// the two results; the operation hides the result that did not come.
		/// </summary>
		public FormLSCWizard()
		{
			InitializeComponent();
			SuspendLayout();
			foreach ( ChapterID aChapter in new[] { ChapterID.LSCDescription, ChapterID.LSCCheck, ChapterID.LSCFinishedOK, ChapterID.LSCFinishedFail } )
			{
				AddChapter( aChapter );
				if ( aChapter == ChapterID.LSCCheck )
					connectButton( AddInstructionButton( SectionID.LSCCheck ) );
				else
					AddInstruction( SectionToX.ChapterIDToSectionID( aChapter ) );
			}
			ResumeLayout( false );
			PerformLayout();
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}
			// The base dispose always runs, whether or not the container was created.
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
          this.components = new System.ComponentModel.Container();
          this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
          this.Text = "FormLSCWizardText";
		}
		#endregion

		#region Connect

		private void connectButton(ControlInstructionButton theControl)
		{
			this.DrillButton = theControl;
		}

		#endregion Connect

	}

}
