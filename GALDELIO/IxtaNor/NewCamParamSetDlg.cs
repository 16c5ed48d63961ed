/*
 * Shows a small form that asks for a parameter set name, with a label, a text box and OK/Cancel
 * buttons whose DialogResult values close it with that result. The constructor builds the controls
 * and disposes the form if that fails, and Dispose releases the designer container before the base
 * cleanup.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI.Common.CoreResources.Forms;

namespace IxtaNor
{
	public class NewCamParamSetDlg : CProBaseForm
	{
		private CProLabel label1;
		/// <summary>
		/// Public, so code outside the form can read or preset the entered name.
		/// </summary>
		public TextBox m_textBoxParamSetName;
		private CProButton m_buttonOk;
		private CProButton m_buttonCancel;
		private Container components;

		public NewCamParamSetDlg()
		{
			try
			{
				InitializeComponent();
			}
			catch (Exception)
			{
				// Releases whatever was already created before the exception is rethrown to the
				// caller.
				Dispose();
				throw;
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		private void DisposeComponents()
		{
			if (components != null)
			{
				components.Dispose();
			}
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
			this.m_textBoxParamSetName = new System.Windows.Forms.TextBox();
			this.m_buttonOk = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
			this.m_buttonCancel = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
			this.SuspendLayout();
			// 
			// myBaseMainPanel
			// 
			this.myBaseMainPanel.Size = new System.Drawing.Size(480, 114);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.BackColor = System.Drawing.Color.White;
			this.label1.Font = new System.Drawing.Font("CorpoS", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.label1.ForeColor = System.Drawing.Color.Black;
			this.label1.Location = new System.Drawing.Point(12, 46);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(191, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "LBL_PARAMETERSETNAME";
			this.label1.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			// 
			// m_textBoxParamSetName
			// 
			this.m_textBoxParamSetName.Location = new System.Drawing.Point(209, 43);
			this.m_textBoxParamSetName.Name = "m_textBoxParamSetName";
			this.m_textBoxParamSetName.Size = new System.Drawing.Size(262, 23);
			this.m_textBoxParamSetName.TabIndex = 1;
			this.m_textBoxParamSetName.TextChanged += new EventHandler(this.textBoxParamSetName_TextChanged);
			// 
			// m_buttonOk
			// 
			this.m_buttonOk.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_buttonOk.FillColor = System.Drawing.Color.White;
			this.m_buttonOk.Font = new System.Drawing.Font("CorpoS", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.m_buttonOk.ForeColor = System.Drawing.Color.White;
			this.m_buttonOk.GradientBottom = System.Drawing.Color.FromArgb(((System.Byte)(22)), ((System.Byte)(79)), ((System.Byte)(142)));
			this.m_buttonOk.GradientTop = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(157)), ((System.Byte)(224)));
			this.m_buttonOk.Location = new System.Drawing.Point(135, 72);
			this.m_buttonOk.Name = "m_buttonOk";
			this.m_buttonOk.Size = new System.Drawing.Size(166, 27);
			this.m_buttonOk.TabIndex = 2;
			this.m_buttonOk.Text = "BTN_OK";
			this.m_buttonOk.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.m_buttonOk.UseVisualStyleBackColor = false;
			this.m_buttonOk.Click += new EventHandler(this.ButtonOk_Click);
			// 
			// m_buttonCancel
			// 
			this.m_buttonCancel.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_buttonCancel.FillColor = System.Drawing.Color.White;
			this.m_buttonCancel.Font = new System.Drawing.Font("CorpoS", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.m_buttonCancel.ForeColor = System.Drawing.Color.White;
			this.m_buttonCancel.GradientBottom = System.Drawing.Color.FromArgb(((System.Byte)(22)), ((System.Byte)(79)), ((System.Byte)(142)));
			this.m_buttonCancel.GradientTop = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(157)), ((System.Byte)(224)));
			this.m_buttonCancel.Location = new System.Drawing.Point(307, 72);
			this.m_buttonCancel.Name = "m_buttonCancel";
			this.m_buttonCancel.Size = new System.Drawing.Size(165, 27);
			this.m_buttonCancel.TabIndex = 3;
			this.m_buttonCancel.Text = "BTN_CANCEL";
			this.m_buttonCancel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.m_buttonCancel.UseVisualStyleBackColor = false;
			this.m_buttonCancel.Click += new EventHandler(this.ButtonCancel_Click);
			// 
			// NewCamParamSetDlg
			// 
			this.AcceptButton = this.m_buttonOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.m_buttonCancel;
			this.ClientSize = new System.Drawing.Size(486, 124);
			this.Controls.Add(this.m_buttonCancel);
			this.Controls.Add(this.m_buttonOk);
			this.Controls.Add(this.m_textBoxParamSetName);
			this.Controls.Add(this.label1);
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "NewCamParamSetDlg";
			this.Text = "MSG_NEWCAMPARAMSETDLG";
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.m_textBoxParamSetName, 0);
			this.Controls.SetChildIndex(this.m_buttonOk, 0);
			this.Controls.SetChildIndex(this.m_buttonCancel, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void textBoxParamSetName_TextChanged(object sender, EventArgs e)
		{
		}

		private void ButtonOk_Click(object sender, EventArgs e)
		{
		}

		private void ButtonCancel_Click(object sender, EventArgs e)
		{
		}

		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				// The finally block makes sure base cleanup still runs if disposing the container
				// throws.
				try
				{
					this.DisposeComponents();
				}
				finally
				{
					base.Dispose( disposing );
				}
			}
			else
			{
				base.Dispose(disposing);
			}
		}
	}
}
