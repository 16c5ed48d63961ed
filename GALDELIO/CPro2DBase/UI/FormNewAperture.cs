/*
 * A dialog built on OperationView that asks for a name in a text box and a choice from a drop-down
 * list, laid out in a two-column table. Callers fill the list with InitApertureLists, then read or
 * set the values through ApertureName and ApertureList. Each selection change in the combo is
 * passed on to subscribers as ApertureListChanged.
 */
namespace GALDELIO.CPro2DBase.UI {
	using System;                                            
	using System.Drawing;                                    
	using System.ComponentModel;
	using System.Windows.Forms;
	
	public class	FormNewAperture: GALDELIO.Core.UI.Common.OperationView
	{
		private  System.ComponentModel.IContainer components;

		/// <summary>
		/// Releases the designer's component container only when disposing is true, then always
		/// lets the base form release its own resources.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		
		/// <summary>
		/// label1 is a local, so after this method it can only be reached through the table's
		/// Controls collection. The combo's single placeholder item is removed by
		/// InitApertureLists.
		/// </summary>
		private  void InitializeComponent()
		{
            GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel label1;
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.label2 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
			this.myNameEdt = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox();
			this.myListCombo = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox();
			label1 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
			this.myMainPanel.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			
			// myMainPanel
			
			this.myMainPanel.Controls.Add(this.tableLayoutPanel1);
			this.myMainPanel.Size = new System.Drawing.Size(474, 79);
			
			// myUserBtnPanel
			
			this.myUserBtnPanel.Location = new System.Drawing.Point(0, 79);
			this.myUserBtnPanel.Size = new System.Drawing.Size(213, 36);
			
			// myBaseMainPanel
			
			((GALDELIO.Core.UI.Common.CoreResources.Forms.CProBaseForm)this).myBaseMainPanel.Size = new System.Drawing.Size(474, 141);
			
			// label1
			
			label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
			label1.AutoSize = true;
			label1.BackColor = System.Drawing.Color.Transparent;
			label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			label1.ForeColor = System.Drawing.Color.Black;
			label1.IsLocalizable = true;
			label1.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Standard;
			label1.Location = new System.Drawing.Point(3, 6);
			label1.LocKey = "ApertureNameLbl";
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(6, 15);
			label1.TabIndex = 1;
			label1.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			label1.UseScrollBar = false;
			label1.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
			
			// tableLayoutPanel1
			
			this.tableLayoutPanel1.AutoSize = true;
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(label1, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.label2, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.myNameEdt, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.myListCombo, 1, 1);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 3;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(474, 79);
			this.tableLayoutPanel1.TabIndex = 0;
			
			// label2
			
			this.label2.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.label2.AutoSize = true;
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.label2.ForeColor = System.Drawing.Color.Black;
			this.label2.IsLocalizable = true;
			this.label2.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Standard;
			this.label2.Location = new System.Drawing.Point(3, 33);
			this.label2.LocKey = "ApertureListLbl";
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(6, 15);
			this.label2.TabIndex = 2;
			this.label2.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.label2.UseScrollBar = false;
			this.label2.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
			
			// myNameEdt
			
			this.myNameEdt.BackColor = System.Drawing.Color.White;
			this.myNameEdt.Dock = System.Windows.Forms.DockStyle.Fill;
			this.myNameEdt.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.myNameEdt.ForeColor = System.Drawing.Color.Black;
			this.myNameEdt.Location = new System.Drawing.Point(15, 3);
			this.myNameEdt.LocKey = "";
			this.myNameEdt.Name = "myNameEdt";
			this.myNameEdt.Size = new System.Drawing.Size(456, 21);
			this.myNameEdt.TabIndex = 4;
			this.myNameEdt.Text = "";
			
			// myListCombo
			
			this.myListCombo.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			this.myListCombo.BackColor = System.Drawing.Color.White;
			this.myListCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.myListCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.myListCombo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.myListCombo.ForeColor = System.Drawing.Color.Black;
			this.myListCombo.FormattingEnabled = true;
			this.myListCombo.Items.AddRange(new object[] {
			"150"});
			this.myListCombo.Location = new System.Drawing.Point(15, 30);
			this.myListCombo.Name = "myListCombo";
			this.myListCombo.Size = new System.Drawing.Size(456, 23);
			this.myListCombo.TabIndex = 3;
			this.myListCombo.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
			this.myListCombo.SelectedIndexChanged += new System.EventHandler(this.onApertureListChanged);
			
			// FormNewAperture
			
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.myCloseBtn;
			this.ClientSize = new System.Drawing.Size(480, 151);
			this.LocKey = "NewApertureDlgTitle";
			this.MaximumSize = new System.Drawing.Size(580, 151);
			this.Name = "FormNewAperture";
			this.ShowDialogButtons = "OKCancel";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.myMainPanel.ResumeLayout(false);
			this.myMainPanel.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion


        public event System.EventHandler ApertureListChanged;
		public FormNewAperture()
		{
			// This must run first, because the properties and InitApertureLists read controls that
			// are only created here.
			InitializeComponent();
		}
		
		// Properties ------------------------------------------------------------------
		public string ApertureName
		{
			// The raw text is returned as typed, with no trimming and no check for an empty value.
			get { return this.myNameEdt.Text; }
			set { this.myNameEdt.Text = value; }
		}
		  
		public object ApertureList
		{
			get { return this.myListCombo.SelectedItem; }
			// Only an item already in the combo gets selected; the designer sets DropDownList, so
			// no free text is possible.
			set { this.myListCombo.SelectedItem = value; }
		}
		
		
		// Methodes --------------------------------------------------------------------
		public void InitApertureLists(object[] theObjects)
		{
			// Clearing first drops the designer's placeholder item and any earlier lists; with
			// null or an empty array the combo stays empty and nothing is selected.
			this.myListCombo.Items.Clear();
			if (theObjects != null)
			{
				if (theObjects.Length > 0)
				{ 
			this.myListCombo.Items.AddRange(theObjects);
			// Selecting index 0 raises SelectedIndexChanged, so ApertureListChanged fires once
			// here for the first list.
			this.myListCombo.SelectedIndex = 0;
				}
			}
		}
		
		// Event handler ---------------------------------------------------------------
		private void onApertureListChanged(object sender, System.EventArgs e)
		{
			// The handler is wired to SelectedIndexChanged, so this also fires when callers set
			// ApertureList or call InitApertureLists, not just on user picks.
			if (this.ApertureListChanged != null)
			{
				this.ApertureListChanged(this, new System.EventArgs());
			}
		}
  
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox myListCombo;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel label2;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox myNameEdt;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
	}
}
