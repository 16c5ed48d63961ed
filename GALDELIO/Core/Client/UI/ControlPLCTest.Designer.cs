namespace GALDELIO.Core.Client.UI
{
	public partial class ControlPLCTest : ControlClient
	{
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Button buttonGetAliveHandshakingState;
		private System.Windows.Forms.TextBox textBoxSetPositionAbs;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
		private System.Windows.Forms.Button buttonSetAliveHandshakingState;
		private System.Windows.Forms.Button buttonGetDebugMode;
		private System.Windows.Forms.Button buttonGetEmergencyStopState;
		private System.Windows.Forms.Button buttonSetEmergencyStopState;
		private System.Windows.Forms.ComboBox comboBoxHandshakingState;
		private System.Windows.Forms.Button buttonGetOperatingMode;
		private System.Windows.Forms.Button buttonSetOperatingMode;
		private System.Windows.Forms.ComboBox comboBoxQuickStopState;
		private System.Windows.Forms.Button buttonGetQuickStopState;
		private System.Windows.Forms.ComboBox comboBoxAxisIDPositionTarget;
		private System.Windows.Forms.Button buttonGetPositionTarget;
		private System.Windows.Forms.ComboBox comboBoxAxisIDPositionCurrent;
		private System.Windows.Forms.ComboBox comboBoxEmergencyStopState;
		private System.Windows.Forms.Button buttonGetPLCStep;
		private System.Windows.Forms.Button buttonSetQuickStopState;
		private System.Windows.Forms.ComboBox comboBoxPLCOperatingMode;
		private System.Windows.Forms.Button buttonGetPositionCurrent;
		private System.Windows.Forms.ComboBox comboBoxDebugMode;
		private System.Windows.Forms.Button buttonSetDebugMode;
		private System.Windows.Forms.ComboBox comboBoxAxisIDSetQuickStopState;
		private System.Windows.Forms.Button buttonReferenceAxis;
		private System.Windows.Forms.ComboBox comboBoxSyncModeReferenceAxis;
		private System.Windows.Forms.ComboBox comboBoxAxisIDReferenceAxis;
		private System.Windows.Forms.Button buttonResetPLC;
		private System.Windows.Forms.ComboBox comboBoxAxisIDSetPositionAbs;
		private System.Windows.Forms.Button buttonSetPositionAbs;
		private System.Windows.Forms.ComboBox comboBoxSyncModeSetPositionAbs;
		private System.Windows.Forms.Label labelSetPositionAbs;
		private System.Windows.Forms.ComboBox comboBoxAxisIDSetPositionRel;
		private System.Windows.Forms.TextBox textBoxSetPositionRel;
		private System.Windows.Forms.Label labelSetPositionRel;
		private System.Windows.Forms.ComboBox comboBoxSyncModeSetPositionRel;
		private System.Windows.Forms.Button buttonSetPositionRel;
		private System.Windows.Forms.ComboBox comboBoxAxisIDWaitTargetPositionReached;
		private System.Windows.Forms.TextBox textBoxWaitTargetPositionReached;
		private System.Windows.Forms.Label labelWaitTargetPositionReached;
		private System.Windows.Forms.Button buttonWaitTargetPositionReached;
		private System.Windows.Forms.Button buttonSetNextPLCStep;
		private System.Windows.Forms.Button buttonSetPreviousPLCStep;
		private System.Windows.Forms.ComboBox comboBoxAxisIDGetQuickStopState;
		private System.Windows.Forms.ComboBox comboBoxAxisIDSetPositionZero;
		private System.Windows.Forms.TextBox textBoxSetPositionZero;
		private System.Windows.Forms.Label labelSetPositionZero;
		private System.Windows.Forms.Button buttonSetPositionZero;
		private System.Windows.Forms.ComboBox comboBoxAxisIDStoreReferenceOffset;
		private System.Windows.Forms.Button buttonStoreReferenceOffset;
		private System.Windows.Forms.Button buttonSetExecutionState;
		private System.Windows.Forms.ComboBox comboBoxExecutionState;
		private System.Windows.Forms.Button buttonGetExecutionState;
		private System.Windows.Forms.Button buttonGetSystemConfigurationType;
		private System.Windows.Forms.ComboBox comboBoxSystemConfigurationType;
		private System.Windows.Forms.Button buttonSetSystemConfigurationType;

		private string m_PositionAbs;
		private string m_PositionRel;
		private string m_PositionZero;
		private string m_WaitTargetPositionReached;

		private System.EventHandler<System.EventArgs> m_EventHandler01;
		private System.EventHandler<System.EventArgs> m_EventHandler02;
		private System.EventHandler<System.EventArgs> m_EventHandler03;
		private System.EventHandler<System.EventArgs> m_EventHandler04;
		private System.EventHandler<System.EventArgs> m_EventHandler05;
		private System.EventHandler<System.EventArgs> m_EventHandler06;
		private System.EventHandler<System.EventArgs> m_EventHandler07;
		private System.EventHandler<System.EventArgs> m_EventHandler08;
		private System.EventHandler<System.EventArgs> m_EventHandler09;
		private System.EventHandler<System.EventArgs> m_EventHandler10;
		private System.EventHandler<System.EventArgs> m_EventHandler11;
		private System.EventHandler<System.EventArgs> m_EventHandler12;
		private System.EventHandler<System.EventArgs> m_EventHandler13;
		private System.EventHandler<System.EventArgs> m_EventHandler14;
		private System.EventHandler<System.EventArgs> m_EventHandler15;
		private System.EventHandler<System.EventArgs> m_EventHandler16;
		private System.EventHandler<System.EventArgs> m_EventHandler17;
		private System.EventHandler<System.EventArgs> m_EventHandler18;
		private System.EventHandler<System.EventArgs> m_EventHandler19;
		private System.EventHandler<System.EventArgs> m_EventHandler20;
		private System.EventHandler<System.EventArgs> m_EventHandler21;
		private System.EventHandler<System.EventArgs> m_EventHandler22;
		private System.EventHandler<System.EventArgs> m_EventHandler23;
		private System.EventHandler<System.EventArgs> m_EventHandler24;
		private System.EventHandler<System.EventArgs> m_EventHandler25;
		private System.EventHandler<System.EventArgs> m_EventHandler26;

		/// <summary> 
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		/// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
