using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using GALDELIO.Core.Utility;

namespace GALDELIO.Core.Client.UI{

	/// <summary>
	/// Console form of the client.
	/// </summary>
	public class FormClientConsole : FormClientView
	{
		private System.ComponentModel.IContainer components;

		#region Methods

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on an explicit dispose, not when called from a
			// finalizer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// The base form is disposed in both cases, so this call must stay outside the if
			// block.
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Text = "FormClientConsoleInteractive";
		}
		#endregion
		#endregion Methods closed
	}
}
