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
