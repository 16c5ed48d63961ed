/*
 * Empty console window derived from FormClientView: InitializeComponent creates the component
 * container, which Dispose later releases, and sets font scaling and the title.
 */
using System.ComponentModel;
using System.Windows.Forms;


namespace GALDELIO.Core.Client.UI
{
	public class FormClientConsole : FormClientView
	{
		private IContainer components;

		public FormClientConsole() : base()
		{
			this.InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Text = "FormClientConsole";
		}
	}
}
