/*
 * A modal dialog for editing a tool strip name. The constructor stores the current name and puts
 * it in the text box. The OK path then decides the result: an empty name keeps the dialog open, an
 * unchanged name closes it as Cancel, and any other name closes it as OK. Escape, Enter and the
 * form's closer are sent to the same handlers as the buttons. After an OK result the caller reads
 * the new name from NewToolStripName.
 */
namespace GALDELIO.Core.UI
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	using GALDELIO.Core.UI.Common.CoreResources.Forms;
	using GALDELIO.Core.Utility;

	public class FormRenameToolStrip : CProBaseForm
	{
		#region Constructor

		/// <summary>
		///   Creates the dialog showing the current tool strip name.
		/// </summary>
		public FormRenameToolStrip(string theOldToolStripName)
			: base()
		{
			InitializeComponent();
			LocalizeObject();

			// Kept so the OK handler can tell whether the name really changed.
			myOldToolStripName = theOldToolStripName;
			myNameEdt.Text = theOldToolStripName;
			CloserPressed += new EventHandler<EventArgs>(onCancelBtnClick);
		}

		#endregion Constructor

		#region Properties

		/// <summary>
		/// Returns the live text box text, so it is only meaningful once the dialog has closed with
		/// OK.
		/// </summary>
		public string NewToolStripName
		{
			get
			{
				return myNameEdt.Text;
			}
		}

		#endregion

		#region Events

		private void onCancelBtnClick(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void onOkBtnClick(object sender, EventArgs e)
		{
			if (string.IsNullOrEmpty(myNameEdt.Text) == true)
			{
				CProMessageBox.ShowInformationOn(this, TranslationController.tr("Error_ToolStripHasNoName", this), TranslationController.tr("Error_ToolStripHasNoName", this));
				// The OK button's DialogResult is set to OK, so clicking it would otherwise close
				// the form; None keeps the dialog open.
				DialogResult = DialogResult.None;
				return;
			}

			// Submitting the unchanged name counts as Cancel, so the caller sees no rename.
			if (myNameEdt.Text == myOldToolStripName)
			{
				DialogResult = DialogResult.Cancel;
				Close();
				return;
			}
			else
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			switch (e.KeyChar)
			{
				case (char)27:
					// Keyboard shortcuts follow the buttons' state, so a hidden or disabled button
					// cannot be triggered with a key.
					if (myCancelBtn.Visible == true && myCancelBtn.Enabled == true)
					{
						// The handlers ignore their arguments, so passing nulls is fine.
						onCancelBtnClick(null, null);
					}
					break;

				case (char)13:
					if (myOkButton.Visible == true && myOkButton.Enabled == true)
					{
						onOkBtnClick(null, null);
					}
					break;
			}

			if (e.Handled != true)
			{
				base.OnKeyPress(e);
			}
		}

		#endregion Events

		#region Methods

		protected override void Dispose(bool disposing)
		{
			if (disposing == true)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion Methods

		#region Designer

		private void InitializeComponent()
		{
			tableLayoutPanel1 = new TableLayoutPanel();
			myNameEdt = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox();
			myOkButton = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
			myCancelBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
			GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel nameLabel = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
			myBaseMainPanel.SuspendLayout();
			tableLayoutPanel1.SuspendLayout();
			SuspendLayout();
			// 
			// myBaseMainPanel
			// 
			myBaseMainPanel.Controls.Add(tableLayoutPanel1);
			myBaseMainPanel.Size = new Size(434, 99);
			// 
			// nameLabel
			// 
			nameLabel.Anchor = AnchorStyles.Left;
			nameLabel.AutoSize = true;
			nameLabel.BackColor = Color.Transparent;
			nameLabel.Font = new Font("Segoe UI", 15F, FontStyle.Regular, GraphicsUnit.Pixel);
			nameLabel.ForeColor = Color.Black;
			nameLabel.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.DialogTextXsize;
			nameLabel.Location = new Point(3, 28);
			nameLabel.Name = "nameLabel";
			tableLayoutPanel1.SetRowSpan(nameLabel, 2);
			nameLabel.Size = new Size(82, 17);
			nameLabel.TabIndex = 2;
			nameLabel.LocKey = "Name";
			nameLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			nameLabel.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.VisualStyle;
			// 
			// tableLayoutPanel1
			// 
			tableLayoutPanel1.ColumnCount = 3;
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanel1.Controls.Add(nameLabel, 0, 0);
			tableLayoutPanel1.Controls.Add(myNameEdt, 1, 0);
			tableLayoutPanel1.Controls.Add(myOkButton, 2, 0);
			tableLayoutPanel1.Controls.Add(myCancelBtn, 2, 1);
			tableLayoutPanel1.Dock = DockStyle.Fill;
			tableLayoutPanel1.Location = new Point(0, 26);
			tableLayoutPanel1.Margin = new Padding(0);
			tableLayoutPanel1.Name = "tableLayoutPanel1";
			tableLayoutPanel1.RowCount = 2;
			tableLayoutPanel1.RowStyles.Add(new RowStyle());
			tableLayoutPanel1.RowStyles.Add(new RowStyle());
			tableLayoutPanel1.Size = new Size(434, 73);
			tableLayoutPanel1.TabIndex = 7;
			// 
			// myNameEdt
			// 
			myNameEdt.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			myNameEdt.Location = new Point(91, 26);
			myNameEdt.Name = "myNameEdt";
			tableLayoutPanel1.SetRowSpan(myNameEdt, 2);
			myNameEdt.Size = new Size(196, 20);
			myNameEdt.TabIndex = 3;
			// 
			// myOkButton
			// 
			myOkButton.BackColor = Color.Transparent;
			myOkButton.DialogResult = DialogResult.OK;
			myOkButton.DisableForeColor = Color.FromArgb(204, 204, 204);
			myOkButton.FillColor = Color.White;
			myOkButton.Font = new Font("Segoe UI", 15F, FontStyle.Regular, GraphicsUnit.Pixel);
			myOkButton.ForeColor = Color.White;
			myOkButton.GradientBottom = Color.FromArgb(22, 79, 142);
			myOkButton.GradientTop = Color.FromArgb(0, 157, 224);
			myOkButton.Location = new Point(302, 5);
			myOkButton.Margin = new Padding(12, 5, 12, 5);
			myOkButton.Name = "myOkButton";
			myOkButton.PrimaryButton = true;
			myOkButton.Size = new Size(120, 26);
			myOkButton.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.LayStdButtonWidth120;
			myOkButton.TabIndex = 0;
			myOkButton.LocKey = "IDOK";
			myOkButton.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			myOkButton.UseVisualStyleBackColor = false;
			myOkButton.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.VisualStyle;
			myOkButton.Click += new EventHandler(onOkBtnClick);
			// 
			// myCancelBtn
			// 
			myCancelBtn.BackColor = Color.Transparent;
			myCancelBtn.DialogResult = DialogResult.Cancel;
			myCancelBtn.DisableForeColor = Color.FromArgb(204, 204, 204);
			myCancelBtn.FillColor = Color.White;
			myCancelBtn.Font = new Font("Segoe UI", 15F, FontStyle.Regular, GraphicsUnit.Pixel);
			myCancelBtn.ForeColor = Color.Black;
			myCancelBtn.GradientBottom = Color.FromArgb(165, 165, 165);
			myCancelBtn.GradientTop = Color.FromArgb(222, 222, 222);
			myCancelBtn.Location = new Point(302, 41);
			myCancelBtn.Margin = new Padding(12, 5, 12, 5);
			myCancelBtn.Name = "myCancelBtn";
			myCancelBtn.PrimaryButton = false;
			myCancelBtn.Size = new Size(120, 26);
			myCancelBtn.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.LayStdButtonWidth120;
			myCancelBtn.TabIndex = 1;
			myCancelBtn.LocKey = "IDCANCEL";
			myCancelBtn.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			myCancelBtn.UseVisualStyleBackColor = false;
			myCancelBtn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.VisualStyle;
			myCancelBtn.Click += new EventHandler(onCancelBtnClick);
			// 
			// FormRenameToolStrip
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(440, 109);
			MaximizeBox = false;
			MaximumSize = new Size(440, 109);
			MinimizeBox = false;
			Name = "FormRenameToolStrip";
			Resizable = false;
			SizeGripStyle = SizeGripStyle.Hide;
			StartPosition = FormStartPosition.CenterScreen;
			LocKey = "IDD_RENAME_TOOLSTRIP";
			myBaseMainPanel.ResumeLayout(false);
			tableLayoutPanel1.ResumeLayout(false);
			tableLayoutPanel1.PerformLayout();
			ResumeLayout(false);
		}

		#endregion Designer

		#region Fields

		private string myOldToolStripName;

		/// <summary>
		///   A container holding the designer components.
		/// </summary>
		private IContainer components = null;

		private TableLayoutPanel tableLayoutPanel1;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton myCancelBtn;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton myOkButton;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox myNameEdt;

		#endregion Fields
	}
}
