using System.ComponentModel;
using System.Windows.Forms;

namespace GALDELIO.Core.Utility.Profiler
{
	partial class ProfilingViewForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows-Formularden generierter Code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.buttonSnapshot = new System.Windows.Forms.Button();
			this.comboBoxTimeUnit = new System.Windows.Forms.ComboBox();
			this.statusStrip = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
			this.listViewProfilingResults = new System.Windows.Forms.ListView();
			this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderCount = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderTotal = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderPercentTotal = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderMedian = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderMinimum = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderMaximum = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderInterquartilRange = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderMean = new System.Windows.Forms.ColumnHeader();
			this.buttonResetAll = new System.Windows.Forms.Button();
			this.buttonResetSelected = new System.Windows.Forms.Button();
			this.buttonEnableAll = new System.Windows.Forms.Button();
			this.buttonDisableAll = new System.Windows.Forms.Button();
			this.tableLayoutPanel1.SuspendLayout();
			this.statusStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 6;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 106F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 106F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 106F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 106F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.buttonSnapshot, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.comboBoxTimeUnit, 1, 2);
			this.tableLayoutPanel1.Controls.Add(this.statusStrip, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.listViewProfilingResults, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.buttonResetAll, 2, 1);
			this.tableLayoutPanel1.Controls.Add(this.buttonResetSelected, 2, 2);
			this.tableLayoutPanel1.Controls.Add(this.buttonEnableAll, 3, 1);
			this.tableLayoutPanel1.Controls.Add(this.buttonDisableAll, 4, 1);
			this.tableLayoutPanel1.Dock = DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 3;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(832, 366);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// buttonSnapshot
			// 
			this.buttonSnapshot.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.buttonSnapshot.Location = new System.Drawing.Point(23, 289);
			this.buttonSnapshot.Name = "buttonSnapshot";
			this.buttonSnapshot.Size = new System.Drawing.Size(100, 24);
			this.buttonSnapshot.TabIndex = 0;
			this.buttonSnapshot.Text = "ButtonSnapshot";
			this.buttonSnapshot.UseVisualStyleBackColor = true;
			this.buttonSnapshot.Click += new System.EventHandler(this.buttonSnapshot_Click);
			// 
			// comboBoxTimeUnit
			// 
			this.comboBoxTimeUnit.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.comboBoxTimeUnit.FormattingEnabled = true;
			this.comboBoxTimeUnit.Location = new System.Drawing.Point(23, 320);
			this.comboBoxTimeUnit.Name = "comboBoxTimeUnit";
			this.comboBoxTimeUnit.Size = new System.Drawing.Size(100, 21);
			this.comboBoxTimeUnit.TabIndex = 2;
			this.comboBoxTimeUnit.SelectedIndexChanged += new System.EventHandler(this.comboBoxTimeUnit_SelectedIndexChanged);
			// 
			// statusStrip
			// 
			this.statusStrip.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.tableLayoutPanel1.SetColumnSpan(this.statusStrip, 6);
			this.statusStrip.Dock = DockStyle.None;
			this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel,
            this.toolStripProgressBar});
			this.statusStrip.Location = new System.Drawing.Point(0, 346);
			this.statusStrip.Name = "statusStrip";
			this.statusStrip.Size = new System.Drawing.Size(832, 20);
			this.statusStrip.TabIndex = 1;
			this.statusStrip.Text = "statusStrip1";
			// 
			// toolStripStatusLabel
			// 
			this.toolStripStatusLabel.Name = "toolStripStatusLabel";
			this.toolStripStatusLabel.Size = new System.Drawing.Size(665, 15);
			this.toolStripStatusLabel.Spring = true;
			this.toolStripStatusLabel.Text = "toolStripStatusLabel";
			this.toolStripStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// toolStripProgressBar
			// 
			this.toolStripProgressBar.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.toolStripProgressBar.AutoSize = false;
			this.toolStripProgressBar.Name = "toolStripProgressBar";
			this.toolStripProgressBar.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.toolStripProgressBar.Size = new System.Drawing.Size(150, 14);
			this.toolStripProgressBar.Value = 10;
			// 
			// listViewProfilingResults
			// 
			this.listViewProfilingResults.CheckBoxes = true;
			this.listViewProfilingResults.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderName,
            this.columnHeaderCount,
            this.columnHeaderTotal,
            this.columnHeaderPercentTotal,
            this.columnHeaderMedian,
            this.columnHeaderMinimum,
            this.columnHeaderMaximum,
            this.columnHeaderInterquartilRange,
            this.columnHeaderMean});
			this.tableLayoutPanel1.SetColumnSpan(this.listViewProfilingResults, 6);
			this.listViewProfilingResults.Dock = DockStyle.Fill;
			this.listViewProfilingResults.FullRowSelect = true;
			this.listViewProfilingResults.GridLines = true;
			this.listViewProfilingResults.Location = new System.Drawing.Point(3, 3);
			this.listViewProfilingResults.MultiSelect = false;
			this.listViewProfilingResults.Name = "listViewProfilingResults";
			this.listViewProfilingResults.ShowGroups = false;
			this.listViewProfilingResults.Size = new System.Drawing.Size(826, 280);
			this.listViewProfilingResults.TabIndex = 3;
			this.listViewProfilingResults.UseCompatibleStateImageBehavior = false;
			this.listViewProfilingResults.View = System.Windows.Forms.View.Details;
			this.listViewProfilingResults.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listViewProfilingResults_ItemChecked);
			this.listViewProfilingResults.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewProfilingResults_ColumnClick);
			this.listViewProfilingResults.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listViewProfilingResults_ItemSelectionChanged);
			// 
			// columnHeaderName
			// 
			this.columnHeaderName.Text = "ColumnHeaderName";
			this.columnHeaderName.Width = 182;
			// 
			// columnHeaderCount
			// 
			this.columnHeaderCount.Text = "ColumnHeaderCount";
			this.columnHeaderCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeaderCount.Width = 80;
			// 
			// columnHeaderTotal
			// 
			this.columnHeaderTotal.Text = "ColumnHeaderTotal";
			this.columnHeaderTotal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeaderTotal.Width = 80;
			// 
			// columnHeaderPercentTotal
			// 
			this.columnHeaderPercentTotal.Text = "ColumnHeaderPercentTotal";
			this.columnHeaderPercentTotal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeaderPercentTotal.Width = 80;
			// 
			// columnHeaderMedian
			// 
			this.columnHeaderMedian.Text = "ColumnHeaderMedian";
			this.columnHeaderMedian.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeaderMedian.Width = 80;
			// 
			// columnHeaderMinimum
			// 
			this.columnHeaderMinimum.Text = "ColumnHeaderMinimum";
			this.columnHeaderMinimum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeaderMinimum.Width = 80;
			// 
			// columnHeaderMaximum
			// 
			this.columnHeaderMaximum.Text = "ColumnHeaderMaximum";
			this.columnHeaderMaximum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeaderMaximum.Width = 80;
			// 
			// columnHeaderInterquartilRange
			// 
			this.columnHeaderInterquartilRange.Text = "ColumnHeaderInterquartilRange";
			this.columnHeaderInterquartilRange.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeaderInterquartilRange.Width = 80;
			// 
			// columnHeaderMean
			// 
			this.columnHeaderMean.Text = "ColumnHeaderMean";
			this.columnHeaderMean.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeaderMean.Width = 80;
			// 
			// buttonResetAll
			// 
			this.buttonResetAll.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.buttonResetAll.Location = new System.Drawing.Point(129, 289);
			this.buttonResetAll.Name = "buttonResetAll";
			this.buttonResetAll.Size = new System.Drawing.Size(100, 24);
			this.buttonResetAll.TabIndex = 0;
			this.buttonResetAll.Text = "ButtonResetAll";
			this.buttonResetAll.UseVisualStyleBackColor = true;
			this.buttonResetAll.Click += new System.EventHandler(this.buttonResetAll_Click);
			// 
			// buttonResetSelected
			// 
			this.buttonResetSelected.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.buttonResetSelected.Location = new System.Drawing.Point(129, 319);
			this.buttonResetSelected.Name = "buttonResetSelected";
			this.buttonResetSelected.Size = new System.Drawing.Size(100, 24);
			this.buttonResetSelected.TabIndex = 0;
			this.buttonResetSelected.Text = "ButtonResetSelected";
			this.buttonResetSelected.UseVisualStyleBackColor = true;
			this.buttonResetSelected.Click += new System.EventHandler(this.buttonResetSelected_Click);
			// 
			// buttonEnableAll
			// 
			this.buttonEnableAll.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.buttonEnableAll.Location = new System.Drawing.Point(235, 289);
			this.buttonEnableAll.Name = "buttonEnableAll";
			this.buttonEnableAll.Size = new System.Drawing.Size(100, 24);
			this.buttonEnableAll.TabIndex = 0;
			this.buttonEnableAll.Text = "ButtonEnableAll";
			this.buttonEnableAll.UseVisualStyleBackColor = true;
			this.buttonEnableAll.Click += new System.EventHandler(this.buttonEnableAll_Click);
			// 
			// buttonDisableAll
			// 
			this.buttonDisableAll.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.buttonDisableAll.Location = new System.Drawing.Point(341, 289);
			this.buttonDisableAll.Name = "buttonDisableAll";
			this.buttonDisableAll.Size = new System.Drawing.Size(100, 24);
			this.buttonDisableAll.TabIndex = 0;
			this.buttonDisableAll.Text = "ButtonDisableAll";
			this.buttonDisableAll.UseVisualStyleBackColor = true;
			this.buttonDisableAll.Click += new System.EventHandler(this.buttonDisableAll_Click);
			// 
			// ProfilingViewForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(832, 366);
			this.Controls.Add(this.tableLayoutPanel1);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.MinimumSize = new System.Drawing.Size(840, 400);
			this.Name = "ProfilingViewForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "ProfilingViewForm";
			this.Load += new System.EventHandler(this.onProfilingViewForm_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.profilingViewForm_FormClosing);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.statusStrip.ResumeLayout(false);
			this.statusStrip.PerformLayout();
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Button buttonSnapshot;
		private System.Windows.Forms.StatusStrip statusStrip;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel;
		private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar;
		private System.Windows.Forms.Button buttonResetAll;
		private System.Windows.Forms.ComboBox comboBoxTimeUnit;
		private System.Windows.Forms.ListView listViewProfilingResults;
		private ColumnHeader columnHeaderName;
		private ColumnHeader columnHeaderMedian;
		private ColumnHeader columnHeaderCount;
		private ColumnHeader columnHeaderMean;
		private ColumnHeader columnHeaderMinimum;
		private ColumnHeader columnHeaderMaximum;
		private Button buttonResetSelected;
		private Button buttonEnableAll;
		private Button buttonDisableAll;
		private ColumnHeader columnHeaderInterquartilRange;
		private ColumnHeader columnHeaderPercentTotal;
		private ColumnHeader columnHeaderTotal;

		#endregion
	}
}
