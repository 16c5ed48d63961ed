/*
 * A yes/no dialog that answers No by itself once a countdown set through SetActionTime runs out.
 * The timer starts in the constructor but counts only while the action time is positive, and each
 * tick rewrites the No button text with the seconds left. Either button stops the timer, sets
 * DialogResult and closes the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.UI.Common.CoreResources.Controls;

namespace NorbeMex {
	/// <summary>
	/// Dialog box with Text and Yes, No buttons
	/// Timeout will occur, and return Button NO
	/// </summary>
	public class AutoActionMsgBox : CProBaseForm
	{
		private System.Windows.Forms.Timer m_ActionTimer;
		/// <summary>
		/// Countdown length in seconds; zero or less turns the automatic No off.
		/// </summary>
		private int m_ActionTime_s;
		/// <summary>
		/// Seconds elapsed, raised once per tick while the countdown is active.
		/// </summary>
		private int m_CurrentTime_s;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel labelMessage;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton buttonNo;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton buttonYes;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public AutoActionMsgBox()
		{

			//
			// Required for Windows Form Designer support
			//
			try {
				InitializeComponent();
				LocalizeObject();

				m_ActionTime_s = 0;
				m_CurrentTime_s = 0;
				m_ActionTimer = new System.Windows.Forms.Timer();
				m_ActionTimer.Interval = 1000; //1 Sek
				m_ActionTimer.Tick += new EventHandler(OnActionTimer_Tick);
				// Ticks before SetActionTime is called do nothing, since the action time is still
				// zero.
				m_ActionTimer.Start();

			}
			catch(Exception e) {
				// Releases the partly built form before the exception is rethrown.
				Dispose();
				throw e;
			}
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				try {
				if(components != null)
				{
					components.Dispose();
				}
				}
				finally {
					base.Dispose( disposing );
				}
			}else{
				base.Dispose( disposing );
			}
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonYes = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
			this.buttonNo = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
			this.labelMessage = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
			this.myBaseMainPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// myBaseMainPanel
			// 
			this.myBaseMainPanel.Controls.Add(this.labelMessage);
			this.myBaseMainPanel.Controls.Add(this.buttonNo);
			this.myBaseMainPanel.Controls.Add(this.buttonYes);
			this.myBaseMainPanel.Dock = System.Windows.Forms.DockStyle.None;
			this.myBaseMainPanel.Location = new System.Drawing.Point(10, 29);
			this.myBaseMainPanel.Size = new System.Drawing.Size(461, 145);
			// 
			// buttonYes
			// 
			this.buttonYes.BackColor = System.Drawing.Color.Transparent;
			this.buttonYes.DisableForeColor = System.Drawing.Color.FromArgb(((System.Byte)(204)), ((System.Byte)(204)), ((System.Byte)(204)));
			this.buttonYes.FillColor = System.Drawing.Color.White;
			this.buttonYes.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.buttonYes.ForeColor = System.Drawing.Color.Black;
			this.buttonYes.GradientBottom = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(165)), ((System.Byte)(165)));
			this.buttonYes.GradientTop = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.buttonYes.Location = new System.Drawing.Point(27, 101);
			this.buttonYes.Name = "buttonYes";
			this.buttonYes.PrimaryButton = false;
			this.buttonYes.Size = new System.Drawing.Size(80, 32);
			this.buttonYes.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.User;
			this.buttonYes.TabIndex = 0;
			this.buttonYes.Text = "BTN_YES";
			this.buttonYes.LocKey = "BTN_YES";
			this.buttonYes.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.buttonYes.UseVisualStyleBackColor = false;
			this.buttonYes.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.CProDefault;
			this.buttonYes.Click += new System.EventHandler(this.buttonYes_Click);
			// 
			// buttonNo
			// 
			this.buttonNo.BackColor = System.Drawing.Color.Transparent;
			this.buttonNo.DisableForeColor = System.Drawing.Color.FromArgb(((System.Byte)(204)), ((System.Byte)(204)), ((System.Byte)(204)));
			this.buttonNo.FillColor = System.Drawing.Color.White;
			this.buttonNo.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.buttonNo.ForeColor = System.Drawing.Color.Black;
			this.buttonNo.GradientBottom = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(165)), ((System.Byte)(165)));
			this.buttonNo.GradientTop = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.buttonNo.Location = new System.Drawing.Point(154, 101);
			this.buttonNo.Name = "buttonNo";
			this.buttonNo.PrimaryButton = false;
			this.buttonNo.Size = new System.Drawing.Size(80, 32);
			this.buttonNo.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.User;
			this.buttonNo.TabIndex = 1;
			this.buttonNo.Text = "BTN_NO";
			this.buttonNo.LocKey = "BTN_NO";
			this.buttonNo.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.buttonNo.UseVisualStyleBackColor = false;
			this.buttonNo.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.CProDefault;
			this.buttonNo.Click += new System.EventHandler(this.buttonNo_Click);
			// 
			// labelMessage
			// 
			this.labelMessage.AutoSize = true;
			this.labelMessage.BackColor = System.Drawing.Color.Transparent;
			this.labelMessage.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.labelMessage.ForeColor = System.Drawing.Color.Black;
			this.labelMessage.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Control;
			this.labelMessage.Location = new System.Drawing.Point(24, 15);
			this.labelMessage.Name = "labelMessage";
			this.labelMessage.Size = new System.Drawing.Size(42, 17);
			this.labelMessage.TabIndex = 2;
			this.labelMessage.Text = "label2";
			this.labelMessage.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.labelMessage.UseScrollBar = false;
			this.labelMessage.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.CProDefault;
			// 
			// AutoActionMsgBox
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(487, 194);
			this.Name = "AutoActionMsgBox";
			this.Text = "FR_QUESTION";
			this.LocKey = "FR_QUESTION";
			this.myBaseMainPanel.ResumeLayout(false);
			this.myBaseMainPanel.PerformLayout();
			this.ResumeLayout(false);
		}

		public void OnActionTimer_Tick( Object sender, System.EventArgs e)
		{
			if (m_ActionTime_s > 0) {
				m_CurrentTime_s = m_CurrentTime_s + 1;
				// With an action time of 5, the fifth tick raises the count to 5 and answers No.
				if (m_CurrentTime_s >= m_ActionTime_s) {
					buttonNo_Click( this, new System.EventArgs() );
				}
				// After two of five seconds, the seconds-left argument is 3.
				string txt = GALDELIO.Core.Utility.TranslationController.format("BTN_NO_SEC", this, new object [] {(m_ActionTime_s - m_CurrentTime_s)});
				buttonNo.Text = txt;
			}
		}

		public void SetMessage( string theMessage )
		{
			labelMessage.Text = theMessage;
		}

		public void SetActionTime( int theActionTime_s )
		{
			// Takes effect on the next tick.
			m_ActionTime_s = theActionTime_s;
		}

		private void buttonYes_Click(object sender, System.EventArgs e)
		{
			m_ActionTimer.Stop();
			DialogResult = DialogResult.Yes;
			this.Close();
		}

		private void buttonNo_Click(object sender, System.EventArgs e)
		{
			m_ActionTimer.Stop();
			DialogResult = DialogResult.No;
			this.Close();
		}
	}
}
