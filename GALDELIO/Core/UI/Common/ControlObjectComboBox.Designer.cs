namespace GALDELIO.Core.UI.Common
{
	partial class ControlObjectComboBox
	{
		private System.ComponentModel.IContainer components;

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
	}
}
