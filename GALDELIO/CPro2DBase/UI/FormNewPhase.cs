/*
 * A dialog that collects the settings for a new phase: name, technology, order, mirrored and
 * data-phase flags, and a linked phase. The constructor fills the technology list from every
 * PhaseID value. When the user picks a technology, its display name replaces the name. The link
 * list is filled by InitPhaseObjects, and only a user's choice there raises LinkedPhaseChanged.
 * Call InitPhaseObjects before setting LinkToObject, because the setter searches the items that
 * are already loaded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq.Expressions;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.Utility;
using CoreResources = GALDELIO.Core.UI.Common.CoreResources;



namespace GALDELIO.CPro2DBase.UI
{
	public class FormNewPhase : GALDELIO.Core.UI.Common.OperationView
	{
		private System.ComponentModel.IContainer components;
		System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		CoreResources.Controls.CProCheckBox myIsMirroredChk;
		CoreResources.Controls.CProCheckBox myIsDataPhaseChk;
		CoreResources.Controls.CProLabel CProLabel1;
		CoreResources.Controls.CProTextBox myNameEdt;
		CoreResources.Controls.CProNumericUpDown myOrderSpn;
		CoreResources.Controls.CProComboBox myLinkCombo;
		CoreResources.Controls.CProComboBox myTechnologyCombo;
		/// <summary>
		/// Wraps a PhaseID so the combo shows and sorts by its display name instead of the enum's
		/// own name.
		/// </summary>
		private struct TechDescriptor
		{
			public PhaseID ID;

			public TechDescriptor(PhaseID theTechnology)
			{
				ID = theTechnology;
			}

			/// <summary>
			/// This text serves as the combo label, the sort key, and the name copied into NewName
			/// by onTechnologyChanged.
			/// </summary>
			public override string ToString()
			{
				return PhaseTexts.GetNameOfTechDescriptor(ID);
			}
		}

		//Raised when the linked phase is changed.
		#region Event definition and connected stuff

		public event System.EventHandler LinkedPhaseChanged;

		#endregion
        
        #region Constructors

		public FormNewPhase()
		{
			InitializeComponent();
		    foreach (PhaseID aPhase in Enum.GetValues(typeof(PhaseID)))
		    {
		        myTechnologyCombo.Items.Add(new TechDescriptor(aPhase));
		    }
		    // Sorting uses ToString, the display name, so index 0 is the alphabetically first
		    // technology rather than the first enum value.
		    myTechnologyCombo.Sorted = true;
		    // Setting the index in code does not raise SelectionChangeCommitted, so the name box
		    // stays empty until the user commits a technology or NewName is set.
		    myTechnologyCombo.SelectedIndex = 0;
		}

		#endregion

		#region Public members

		/// <summary>
		/// Plain pass-through to the text box; a later technology choice by the user overwrites
		/// whatever was set here.
		/// </summary>
		public string NewName
		{
			get { return myNameEdt.Text; }
			set { myNameEdt.Text = value; }
		}

		public PhaseID Technology
		{
			get
			{
				// Returns BoardProductionFinished when nothing is selected.
				if (myTechnologyCombo.SelectedItem == null)
					return PhaseID.BoardProductionFinished;

				// The cast holds because the constructor adds only TechDescriptor items to this
				// combo.
				return ((TechDescriptor)myTechnologyCombo.SelectedItem).ID;
			}
			set
			{
				// TechDescriptor is a struct, so default equality compares the ID field and this
				// new value matches the list entry with the same ID.
				myTechnologyCombo.SelectedItem = new TechDescriptor(value);
			}
		}

		public int Order
		{
			get
			{
				// The cast drops any fractional part; the control limits the value to 0 through
				// 100.
				return (int)myOrderSpn.Value;
			}
			set
			{
				myOrderSpn.Value = value;
			}
		}

		public bool IsMirroredPhase
		{
			get
			{
				return myIsMirroredChk.Checked;
			}
			set
			{
				myIsMirroredChk.Checked = value;
			}
		}

		/// <summary>
		/// Defaults to true because the designer creates this box checked, while the mirrored box
		/// starts unchecked.
		/// </summary>
		public bool IsDataPhase
		{
			get
			{
				return myIsDataPhaseChk.Checked;
			}
			set
			{
				myIsDataPhaseChk.Checked = value;
			}
		}

		/// <summary>
		/// Returns the ID of the selected BaseDescriptorObject, so items of any other type loaded
		/// by InitPhaseObjects read as -1.
		/// </summary>
		public int LinkToObject
		{
			get
			{
				int aReturnValue = -1;
			    // This loop runs at most once and acts as an if; the result is -1 when nothing is
			    // selected or the item is not a BaseDescriptorObject.
			    while ((myLinkCombo.SelectedItem != null)
			         && myLinkCombo.SelectedItem is BaseDescriptorObject)
			    {
			        aReturnValue = ((BaseDescriptorObject) myLinkCombo.SelectedItem).ID;
			        break;
			    }
				return aReturnValue;
			}
			set
			{
				// Selects the first entry with a matching ID, so with duplicate IDs the first one
				// wins.
				foreach (object aDescriptor in myLinkCombo.Items)
				{
					 // Skipping non-descriptor items keeps the "as" cast below from yielding null.
					 if ((aDescriptor == null)
					    || !(aDescriptor is BaseDescriptorObject))
					     continue;

					if ((aDescriptor as BaseDescriptorObject).ID == value)
					{
					    myLinkCombo.SelectedItem = aDescriptor;
					    return;
					}
				}

				// When no ID matches, this falls back to the first entry instead of clearing the
				// selection.
				if (myLinkCombo.Items.Count > 0)
					myLinkCombo.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Replaces all link choices. Items may be of any type, but only BaseDescriptorObject
		/// entries take part in ID lookup. For example, passing two descriptors with IDs 4 and 7
		/// selects ID 4.
		/// </summary>
		public void InitPhaseObjects(object[] theObjects)
		{
			myLinkCombo.Items.Clear();

			// A null or empty array leaves the combo empty, so LinkToObject then returns -1.
			if (theObjects != null && theObjects.Length > 0)
			{
				myLinkCombo.Items.AddRange(theObjects);
				myLinkCombo.SelectedIndex = 0;
			}
		}

		#endregion

		#region Internal logic

		private void onTechnologyChanged(object sender, System.EventArgs e)
		{
			// Replaces any name the user typed with the technology's display name.
			NewName = myTechnologyCombo.SelectedItem.ToString();
		}

		/// <summary>
		/// Method that is called when linked phase is changed.
		/// It informs all clients that registered by raising
		/// the LinkedPhaseChanged event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void onLinkedPhaseChanged(object sender, System.EventArgs e)
		{
			// This is wired to SelectionChangeCommitted, so it fires only on a user choice, not
			// when LinkToObject or InitPhaseObjects changes the selection in code.
			if (LinkedPhaseChanged != null)
				LinkedPhaseChanged(this, System.EventArgs.Empty);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Owned components are released only on an explicit Dispose, not during finalization;
			// the base form is disposed last in both cases.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            CoreResources.Controls.CProLabel myNameLbl;
            CoreResources.Controls.CProLabel myOrderLbl;
            CoreResources.Controls.CProLabel myIsMirroredLbl;
			this.CProLabel1 = new CoreResources.Controls.CProLabel();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.myNameEdt = new CoreResources.Controls.CProTextBox();
			this.myOrderSpn = new CoreResources.Controls.CProNumericUpDown();
			this.myLinkCombo = new CoreResources.Controls.CProComboBox();
			this.myTechnologyCombo = new CoreResources.Controls.CProComboBox();
			this.myIsMirroredChk = new CoreResources.Controls.CProCheckBox();
			this.myIsDataPhaseChk = new CoreResources.Controls.CProCheckBox();
			myNameLbl = new CoreResources.Controls.CProLabel();
			myOrderLbl = new CoreResources.Controls.CProLabel();
			myIsMirroredLbl = new CoreResources.Controls.CProLabel();
			this.myMainPanel.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.myOrderSpn)).BeginInit();
			this.SuspendLayout();
            // 
            // CProLabel1
            // 
			this.CProLabel1.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.CProLabel1.AutoSize = true;
			this.CProLabel1.BackColor = System.Drawing.Color.Transparent;
            this.CProLabel1.Font = new System.Drawing.Font("Arial", 9F);
			this.CProLabel1.ForeColor = System.Drawing.Color.Black;
			this.CProLabel1.IsLocalizable = true;
			this.CProLabel1.LocKey = "LK_DLLCPRO_LPRODUCTNAME";
			this.CProLabel1.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Standard;
			this.CProLabel1.Location = new System.Drawing.Point(13, 45);
			this.CProLabel1.Name = "myPositionLbl";
			this.CProLabel1.Size = new System.Drawing.Size(131, 15);
			this.CProLabel1.TabIndex = 2;
			this.CProLabel1.Text = "LK_DLLCPRO_LPRODUCTNAME";
			this.CProLabel1.UseScrollBar = false;
			this.CProLabel1.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Galdelio;
			this.CProLabel1.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			// 
			// myNameLbl
			// 
			myNameLbl.Anchor = System.Windows.Forms.AnchorStyles.Left;
			myNameLbl.AutoSize = true;
			myNameLbl.BackColor = System.Drawing.Color.Transparent;
            myNameLbl.Font = new System.Drawing.Font("Arial", 9F);
			myNameLbl.ForeColor = System.Drawing.Color.Black;
			myNameLbl.IsLocalizable = true;
			myNameLbl.LocKey = "LK_DLLCPRO_LNAME0";
			myNameLbl.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Standard;
			myNameLbl.Location = new System.Drawing.Point(13, 16);
			myNameLbl.Name = "myNameLbl";
			myNameLbl.Size = new System.Drawing.Size(65, 15);
			myNameLbl.TabIndex = 0;
			myNameLbl.Text = "LK_DLLCPRO_LNAME0";
			myNameLbl.UseScrollBar = false;
			myNameLbl.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Galdelio;
			myNameLbl.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			// 
			// myOrderLbl
			// 
			myOrderLbl.Anchor = System.Windows.Forms.AnchorStyles.Left;
			myOrderLbl.AutoSize = true;
			myOrderLbl.BackColor = System.Drawing.Color.Transparent;
            myOrderLbl.Font = new System.Drawing.Font("Arial", 9F);
			myOrderLbl.ForeColor = System.Drawing.Color.Black;
			myOrderLbl.IsLocalizable = true;
			myOrderLbl.LocKey = "LK_DLLCPRO_500000000017";
			myOrderLbl.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Standard;
			myOrderLbl.Location = new System.Drawing.Point(13, 75);
			myOrderLbl.Name = "myOrderLbl";
			myOrderLbl.Size = new System.Drawing.Size(77, 15);
			myOrderLbl.TabIndex = 4;
			myOrderLbl.Text = "LK_DLLCPRO_500000000017";
			myOrderLbl.UseScrollBar = false;
			myOrderLbl.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Galdelio;
			myOrderLbl.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			// 
			// myIsMirroredLbl
			// 
			myIsMirroredLbl.Anchor = System.Windows.Forms.AnchorStyles.Left;
			myIsMirroredLbl.AutoSize = true;
			myIsMirroredLbl.BackColor = System.Drawing.Color.Transparent;
            myIsMirroredLbl.Font = new System.Drawing.Font("Arial", 9F);
			myIsMirroredLbl.ForeColor = System.Drawing.Color.Black;
			myIsMirroredLbl.IsLocalizable = true;
			myIsMirroredLbl.LocKey = "LK_DLLCPRO_500000000020";
			myIsMirroredLbl.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Standard;
			myIsMirroredLbl.Location = new System.Drawing.Point(13, 105);
			myIsMirroredLbl.Name = "myIsMirroredLbl";
			myIsMirroredLbl.Size = new System.Drawing.Size(142, 15);
			myIsMirroredLbl.TabIndex = 6;
			myIsMirroredLbl.Text = "LK_DLLCPRO_500000000020";
			myIsMirroredLbl.UseScrollBar = false;
			myIsMirroredLbl.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Galdelio;
			myIsMirroredLbl.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			// 
			// myMainPanel
			// 
			this.myMainPanel.Controls.Add(this.tableLayoutPanel1);
			this.myMainPanel.Size = new System.Drawing.Size(468, 192);
			// 
			// myUserBtnPanel
			// 
			this.myUserBtnPanel.Location = new System.Drawing.Point(0, 192);
			this.myUserBtnPanel.Size = new System.Drawing.Size(50, 39);
			// 
			// myBaseMainPanel
			// 
			((CoreResources.Forms.CProBaseForm)this).myBaseMainPanel.Size = new System.Drawing.Size(468, 257);
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.AutoSize = true;
			this.tableLayoutPanel1.Controls.Add(myIsMirroredLbl, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.CProLabel1, 0, 1);
			this.tableLayoutPanel1.Controls.Add(myNameLbl, 0, 0);
			this.tableLayoutPanel1.Controls.Add(myOrderLbl, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.myIsMirroredChk, 0, 4);
			this.tableLayoutPanel1.Controls.Add(this.myIsDataPhaseChk, 0, 5);
			this.tableLayoutPanel1.Controls.Add(this.myNameEdt, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.myTechnologyCombo, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.myOrderSpn, 1, 3);
			this.tableLayoutPanel1.Controls.Add(this.myLinkCombo, 1, 2);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(10);
			this.tableLayoutPanel1.RowCount = 7;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(468, 192);
			this.tableLayoutPanel1.TabIndex = 35;
			this.tableLayoutPanel1.ColumnCount = 3;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 75F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			// 
			// myIsMirroredChk
			// 
			this.myIsMirroredChk.Anchor = System.Windows.Forms.AnchorStyles.Left | (System.Windows.Forms.AnchorStyles.Right);
			this.myIsMirroredChk.AutoSize = true;
			this.myIsMirroredChk.BackColor = System.Drawing.Color.Transparent;
			this.myIsMirroredChk.ButtonCheckedColor = System.Drawing.Color.FromArgb(222, 222, 222);
			this.myIsMirroredChk.ButtonContourColor = System.Drawing.Color.FromArgb(165, 165, 165);
			this.myIsMirroredChk.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
			this.myIsMirroredChk.Font = new System.Drawing.Font("Arial", 9F);
			this.myIsMirroredChk.ForeColor = System.Drawing.Color.Black;
			this.myIsMirroredChk.GradientBottom = System.Drawing.Color.FromArgb(22, 79, 142);
			this.myIsMirroredChk.GradientTop = System.Drawing.Color.FromArgb(0, 157, 224);
			this.myIsMirroredChk.IsLocalizable = true;
			this.myIsMirroredChk.Location = new System.Drawing.Point(16, 130);
			this.myIsMirroredChk.LocKey = "LK_DLLCPRO_ISMIRRORED";
            this.myIsMirroredChk.Margin = new System.Windows.Forms.Padding(6, 3, 3, 3);
			this.myIsMirroredChk.Name = "myIsMirroredChk";
			this.myIsMirroredChk.Size = new System.Drawing.Size(244, 25);
			this.myIsMirroredChk.TabIndex = 8;
			this.myIsMirroredChk.Text = "LK_DLLCPRO_ISMIRRORED";
			this.myIsMirroredChk.TextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.myIsMirroredChk.UseVisualStyleBackColor = false;
			this.myIsMirroredChk.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Galdelio;
			this.tableLayoutPanel1.SetColumnSpan(this.myIsMirroredChk, 3);
			// 
			// myIsDataPhaseChk
			// 
			this.myIsDataPhaseChk.Anchor = System.Windows.Forms.AnchorStyles.Left | (System.Windows.Forms.AnchorStyles.Right);
			this.myIsDataPhaseChk.AutoSize = true;
			this.myIsDataPhaseChk.BackColor = System.Drawing.Color.Transparent;
			this.myIsDataPhaseChk.ButtonCheckedColor = System.Drawing.Color.FromArgb(222, 222, 222);
			this.myIsDataPhaseChk.ButtonContourColor = System.Drawing.Color.FromArgb(165, 165, 165);
			this.myIsDataPhaseChk.Checked = true;
			this.myIsDataPhaseChk.CheckState = System.Windows.Forms.CheckState.Checked;
			this.myIsDataPhaseChk.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
			this.myIsDataPhaseChk.Font = new System.Drawing.Font("Arial", 9F);
			this.myIsDataPhaseChk.ForeColor = System.Drawing.Color.Black;
			this.myIsDataPhaseChk.GradientBottom = System.Drawing.Color.FromArgb(22, 79, 142);
			this.myIsDataPhaseChk.GradientTop = System.Drawing.Color.FromArgb(0, 157, 224);
			this.myIsDataPhaseChk.IsLocalizable = true;
			this.myIsDataPhaseChk.Location = new System.Drawing.Point(16, 161);
			this.myIsDataPhaseChk.LocKey = "LK_DLLCPRO_CHK0490";
            this.myIsDataPhaseChk.Margin = new System.Windows.Forms.Padding(6, 3, 3, 3);
			this.myIsDataPhaseChk.Name = "myIsDataPhaseChk";
			this.myIsDataPhaseChk.Size = new System.Drawing.Size(284, 25);
			this.myIsDataPhaseChk.TabIndex = 9;
			this.myIsDataPhaseChk.Text = "LK_DLLCPRO_CHK0490";
			this.myIsDataPhaseChk.TextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.myIsDataPhaseChk.UseVisualStyleBackColor = false;
			this.myIsDataPhaseChk.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Galdelio;
			this.tableLayoutPanel1.SetColumnSpan(this.myIsDataPhaseChk, 3);
			// 
			// myNameEdt
			// 
			this.myNameEdt.Anchor = System.Windows.Forms.AnchorStyles.Left | (System.Windows.Forms.AnchorStyles.Right);
			this.myNameEdt.BackColor = System.Drawing.Color.White;
			this.myNameEdt.Font = new System.Drawing.Font("Arial", 9F);
			this.myNameEdt.ForeColor = System.Drawing.Color.Black;
			this.myNameEdt.Location = new System.Drawing.Point(161, 13);
			this.myNameEdt.LocKey = "";
			this.myNameEdt.Name = "myNameEdt";
			this.myNameEdt.Size = new System.Drawing.Size(294, 22);
			this.myNameEdt.TabIndex = 1;
			this.tableLayoutPanel1.SetColumnSpan(this.myNameEdt, 2);
			// 
			// myTechnologyCombo
			// 
			this.myTechnologyCombo.Anchor = System.Windows.Forms.AnchorStyles.Left | (System.Windows.Forms.AnchorStyles.Right);
			this.myTechnologyCombo.BackColor = System.Drawing.Color.White;
			this.myTechnologyCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.myTechnologyCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.myTechnologyCombo.Font = new System.Drawing.Font("Arial", 9F);
			this.myTechnologyCombo.ForeColor = System.Drawing.Color.Black;
			this.myTechnologyCombo.FormattingEnabled = true;
			this.myTechnologyCombo.Location = new System.Drawing.Point(161, 41);
			this.myTechnologyCombo.Name = "myTechnologyCombo";
			this.myTechnologyCombo.Size = new System.Drawing.Size(294, 24);
			this.myTechnologyCombo.TabIndex = 3;
			this.myTechnologyCombo.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Galdelio;
			this.myTechnologyCombo.SelectionChangeCommitted += new System.EventHandler(this.onTechnologyChanged);
			this.tableLayoutPanel1.SetColumnSpan(myTechnologyCombo, 2);
			// 
			// myOrderSpn
			// 
			this.myOrderSpn.Anchor = System.Windows.Forms.AnchorStyles.Left | (System.Windows.Forms.AnchorStyles.Right);
			this.myOrderSpn.BackColor = System.Drawing.Color.White;
			this.myOrderSpn.Font = new System.Drawing.Font("Arial", 9F);
			this.myOrderSpn.ForeColor = System.Drawing.Color.Black;
			this.myOrderSpn.Increment = 0D;
			this.myOrderSpn.Location = new System.Drawing.Point(161, 101);
			this.myOrderSpn.Maximum = 100D;
			this.myOrderSpn.Minimum = 0D;
			this.myOrderSpn.Name = "myOrderSpn";
			this.myOrderSpn.Size = new System.Drawing.Size(69, 23);
			this.myOrderSpn.TabIndex = 7;
            this.myOrderSpn.UserValue = 0D;
			this.myOrderSpn.ValueType = GALDELIO.Core.Utility.ValueRangeType.Natural;
			this.myOrderSpn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Galdelio;
			// 
			// myLinkCombo
			// 
			this.myLinkCombo.Anchor = System.Windows.Forms.AnchorStyles.Left | (System.Windows.Forms.AnchorStyles.Right);
			this.myLinkCombo.BackColor = System.Drawing.Color.White;
			this.myLinkCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.myLinkCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.myLinkCombo.FormattingEnabled = true;
			this.myLinkCombo.Font = new System.Drawing.Font("Arial", 9F);
			this.myLinkCombo.ForeColor = System.Drawing.Color.Black;
			this.myLinkCombo.Location = new System.Drawing.Point(161, 71);
			this.myLinkCombo.Name = "myLinkCombo";
			this.myLinkCombo.Size = new System.Drawing.Size(294, 24);
			this.myLinkCombo.TabIndex = 5;
			this.myLinkCombo.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Galdelio;
			this.myLinkCombo.SelectionChangeCommitted += new System.EventHandler(this.onLinkedPhaseChanged);
			this.tableLayoutPanel1.SetColumnSpan(myLinkCombo, 2);
			// 
			// FormNewPhase
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.ClientSize = new System.Drawing.Size(474, 267);
			this.LocKey = "LK_DLLCPRO_FRMNEWPHASE";
			this.Name = "FormNewPhase";
			this.Resizable = false;
            this.ShowDialogButtons = "Apply;Close;";
			this.myMainPanel.ResumeLayout(false);
			this.myMainPanel.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.myOrderSpn)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
