/*
 * Collects a Z value for the currently selected objects inside an OperationView panel. Callers
 * report the selection count, which sets the status text and turns the apply button on or off.
 * They also set the upper bound and read or write the value through properties.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.Utility;

namespace GALDELIO.Pritalio.UI {
	public class FormChangeZValue25D : OperationView {
		private IContainer components;
		private TableLayoutPanel tableLayoutPanel1;
		private CProNumericUpDown myZValue;
		private CProLabel mySelectStatus;

		public FormChangeZValue25D() {
			InitializeComponent();
		}

		/// <summary>
		/// Frees the resources.
		/// </summary>
		/// <param name="disposing">
		/// true: disposing managed resources as well; false: only unmanaged resources
		/// </param>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				//Free managed ressources
				if (components != null) {
					components.Dispose();
				}
			}
			//Free unmanaged ressources
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent() {
			tableLayoutPanel1 = new TableLayoutPanel();
			myZValue = new CProNumericUpDown();
			mySelectStatus = new CProLabel();
			CProLabel mySelectFeatureLabel = new CProLabel();
			myMainPanel.SuspendLayout();
			tableLayoutPanel1.SuspendLayout();
			((ISupportInitialize) myZValue).BeginInit();
			SuspendLayout();
			// 
			// myMainPanel
			// 
			myMainPanel.Controls.Add(tableLayoutPanel1);
			myMainPanel.Size = new Size(410, 56);
			// 
			// myUserBtnPanel
			// 
			myUserBtnPanel.Location = new Point(0, 56);
			myUserBtnPanel.Size = new Size(110, 39);
			// 
			// myBaseMainPanel
			// 
			myBaseMainPanel.Size = new Size(415, 121);
			// 
			// mySelectFeatureLabel
			// 
			mySelectFeatureLabel.Anchor = ((AnchorStyles.Left | AnchorStyles.Right));
			mySelectFeatureLabel.AutoSize = true;
			mySelectFeatureLabel.BackColor = Color.Transparent;
			mySelectFeatureLabel.Font = new Font("Segoe UI", 9F);
			mySelectFeatureLabel.ForeColor = Color.Black;
			mySelectFeatureLabel.IsLocalizable = true;
			mySelectFeatureLabel.LabelType = LabelType.Normal;
			mySelectFeatureLabel.Location = new Point(3, 6);
			mySelectFeatureLabel.LocKey = "FormChangeZValue_SelectFeatureLabel_IDS";
			mySelectFeatureLabel.Name = "mySelectFeatureLabel";
			mySelectFeatureLabel.Size = new Size(115, 15);
			mySelectFeatureLabel.TabIndex = 0;
			mySelectFeatureLabel.Text = "mySelectFeatureLabel";
			mySelectFeatureLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			mySelectFeatureLabel.UseScrollBar = false;
			mySelectFeatureLabel.VisualTheme = StyleTheme.Light;
			// 
			// tableLayoutPanel1
			// 
			tableLayoutPanel1.AutoSize = true;
			tableLayoutPanel1.ColumnCount = 3;
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanel1.Controls.Add(mySelectFeatureLabel, 0, 0);
			tableLayoutPanel1.Controls.Add(myZValue, 1, 0);
			tableLayoutPanel1.Controls.Add(mySelectStatus, 0, 1);
			tableLayoutPanel1.Dock = DockStyle.Fill;
			tableLayoutPanel1.Location = new Point(0, 0);
			tableLayoutPanel1.Name = "tableLayoutPanel1";
			tableLayoutPanel1.RowCount = 3;
			tableLayoutPanel1.RowStyles.Add(new RowStyle());
			tableLayoutPanel1.RowStyles.Add(new RowStyle());
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			tableLayoutPanel1.Size = new Size(410, 56);
			tableLayoutPanel1.TabIndex = 0;
			// 
			// myZValue
			// 
			myZValue.Anchor = ((AnchorStyles.Left | AnchorStyles.Right));
			myZValue.BackColor = Color.White;
			myZValue.Font = new Font("Segoe UI", 9F);
			myZValue.ForeColor = Color.Black;
			myZValue.Increment = 0D;
			myZValue.Location = new Point(124, 3);
			myZValue.Maximum = 100D;
			myZValue.MeasureType = MeasureType.Length;
			myZValue.Minimum = 0.001D;
			myZValue.Name = "myZValue";
			myZValue.Size = new Size(283, 22);
			myZValue.TabIndex = 1;
			myZValue.UserValue = 0.01D;
			myZValue.ValueType = ValueRangeType.Free;
			// 
			// mySelectStatus
			// 
			mySelectStatus.AutoSize = true;
			mySelectStatus.BackColor = Color.Transparent;
			tableLayoutPanel1.SetColumnSpan(mySelectStatus, 2);
			mySelectStatus.Dock = DockStyle.Fill;
			mySelectStatus.Font = new Font("Segoe UI", 9F);
			mySelectStatus.ForeColor = Color.Black;
			mySelectStatus.IsLocalizable = false;
			mySelectStatus.LabelType = LabelType.Normal;
			mySelectStatus.Location = new Point(3, 29);
			mySelectStatus.LocKey = "";
			mySelectStatus.Margin = new Padding(3, 1, 3, 1);
			mySelectStatus.Name = "mySelectStatus";
			mySelectStatus.Size = new Size(404, 15);
			mySelectStatus.TabIndex = 2;
			mySelectStatus.Text = "mySelectStatus";
			mySelectStatus.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			mySelectStatus.UseScrollBar = false;
			mySelectStatus.VisualTheme = StyleTheme.Light;
			// 
			// FormChangeZValue25D
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(421, 131);
			LocKey = "FormChangeZValue_IDS";
			Name = "FormChangeZValue25D";
			ShowDialogButtons = string.Empty;
			myMainPanel.ResumeLayout(false);
			myMainPanel.PerformLayout();
			tableLayoutPanel1.ResumeLayout(false);
			tableLayoutPanel1.PerformLayout();
			((ISupportInitialize) myZValue).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
		#endregion

		public uint SelectedObjects {
			set {
				// A count of zero shows a selection prompt instead of the count and disables the
				// apply button, so nothing can be applied without a selection.
				if ( value > 0 ) {
					mySelectStatus.Text = GALDELIO.Core.Utility.TranslationController.format("FormMachinePartDeletionWizard_PritalioSelection_IDS", this, value);
				} else {
					mySelectStatus.Text = GALDELIO.Core.Utility.TranslationController.tr("FormMachinePartDeletionWizard_PritalioPadSelectTooltip_IDS", this);
				}
				myApplyBtn.Enabled = value != 0;
			}
		}

		public double MaxZValue {
			set {
				// Only the upper bound is set here; the designer's lower bound of 0.001 stays in
				// force.
				myZValue.Maximum = value;
			}
		}

		public double CurrentZValue {
			get {
				return myZValue.Value;
			}
			set {
				myZValue.Value = value;
			}
		}

		protected override void OnVisibleChanged(System.EventArgs e) {
			base.OnVisibleChanged(e);
			if ( Visible ) {
				// Focus moves to the value field each time the panel becomes visible, so typing
				// goes straight into it.
				myZValue.Select();
			}
		}
	}
}
