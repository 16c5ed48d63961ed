/*
 * Dialog view for defining a new phase, collecting a name, a technology, a phase to link to, a
 * processing order and two flags, each exposed as a property that reads or writes its control
 * directly. The constructor fills the technology list from every PhaseID value. The caller fills
 * the link list through InitPhaseObjects before setting LinkToObject, since that setter can only
 * choose among loaded items. User commits in the link list are passed on to subscribers through
 * LinkedPhaseChanged.
 */
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GALDELIO.Pritalio.UI
{
	public class FormNewPhase : OperationView
	{
		private IContainer components;
		private TableLayoutPanel tableLayoutPanel1;
		private CProTextBox myNameEdt;
		private CProComboBox myLinkCombo;
		private CProNumericUpDown myOrderSpn;
		private CProCheckBox myIsMirroredChk;
		private CProCheckBox myIsDataPhaseChk;
		private CProComboBox myTechnologyCombo;

		/// <summary>
		/// Raised after the user commits a choice in the link list; it is hooked to
		/// SelectionChangeCommitted, so setting LinkToObject or calling InitPhaseObjects in code
		/// does not raise it.
		/// </summary>
		public event EventHandler LinkedPhaseChanged;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			tableLayoutPanel1 = new TableLayoutPanel();
			myNameEdt = new CProTextBox();
			myIsDataPhaseChk = new CProCheckBox();
			myIsMirroredChk = new CProCheckBox();
			myOrderSpn = new CProNumericUpDown();
			myLinkCombo = new CProComboBox();
			myTechnologyCombo = new CProComboBox();
			CProLabel label1 = new CProLabel();
			CProLabel label3 = new CProLabel();
			CProLabel label2 = new CProLabel();
			CProLabel CProLabel1 = new CProLabel();
			myMainPanel.SuspendLayout();
			tableLayoutPanel1.SuspendLayout();
			((ISupportInitialize)myOrderSpn).BeginInit();
			SuspendLayout();
			// 
			// myMainPanel
			// 
			myMainPanel.Controls.Add(tableLayoutPanel1);
			myMainPanel.Size = new Size(474, 179);
			// 
			// myUserBtnPanel
			// 
			myUserBtnPanel.Location = new Point(474, 80);
			// 
			// myBaseMainPanel
			// 
			myBaseMainPanel.Size = new Size(658, 205);
			// 
			// label1
			// 
			label1.Anchor = AnchorStyles.Left;
			label1.AutoSize = true;
			label1.BackColor = Color.Transparent;
			label1.Font = new Font("Tahoma", 14f, FontStyle.Regular, GraphicsUnit.Pixel);
			label1.ForeColor = Color.Black;
			label1.LabelType = LabelType.Normal;
			label1.Location = new Point(3, 8);
			label1.Name = "label1";
			label1.Size = new Size(73, 17);
			label1.TabIndex = 0;
			label1.Text = "LBL_NAME";
			label1.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			label1.VisualTheme = StyleTheme.Light;
			// 
			// label3
			// 
			label3.Anchor = AnchorStyles.Left;
			label3.AutoSize = true;
			label3.BackColor = Color.Transparent;
			label3.Font = new Font("Tahoma", 14f, FontStyle.Regular, GraphicsUnit.Pixel);
			label3.ForeColor = Color.Black;
			label3.LabelType = LabelType.Normal;
			label3.Location = new Point(3, 69);
			label3.Name = "label3";
			label3.Size = new Size(92, 17);
			label3.TabIndex = 39;
			label3.Text = "LBL_LINK_TO";
			label3.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			label3.VisualTheme = StyleTheme.Light;
			// 
			// label2
			// 
			label2.Anchor = AnchorStyles.Left;
			label2.AutoSize = true;
			label2.BackColor = Color.Transparent;
			label2.Font = new Font("Tahoma", 14f, FontStyle.Regular, GraphicsUnit.Pixel);
			label2.ForeColor = Color.Black;
			label2.LabelType = LabelType.Normal;
			label2.Location = new Point(3, 99);
			label2.Name = "label2";
			label2.Size = new Size(174, 17);
			label2.TabIndex = 4;
			label2.Text = "LBL_PROCESSING_ORDER";
			label2.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			label2.VisualTheme = StyleTheme.Light;
			// 
			// CProLabel1
			// 
			CProLabel1.Anchor = AnchorStyles.Left;
			CProLabel1.AutoSize = true;
			CProLabel1.BackColor = Color.Transparent;
			CProLabel1.Font = new Font("Tahoma", 14f, FontStyle.Regular, GraphicsUnit.Pixel);
			CProLabel1.ForeColor = Color.Black;
			CProLabel1.LabelType = LabelType.Normal;
			CProLabel1.Location = new Point(3, 39);
			CProLabel1.Name = "CProLabel1";
			CProLabel1.Size = new Size(160, 17);
			CProLabel1.TabIndex = 41;
			CProLabel1.Text = "LBL_PROCESSING_STEP";
			CProLabel1.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			CProLabel1.VisualTheme = StyleTheme.Light;
			// 
			// tableLayoutPanel1
			// 
			tableLayoutPanel1.ColumnCount = 5;
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 19f));
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 41f));
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 30f));
			tableLayoutPanel1.Controls.Add(CProLabel1, 0, 1);
			tableLayoutPanel1.Controls.Add(label1, 0, 0);
			tableLayoutPanel1.Controls.Add(myNameEdt, 1, 0);
			tableLayoutPanel1.Controls.Add(myOrderSpn, 1, 3);
			tableLayoutPanel1.Controls.Add(myLinkCombo, 1, 2);
			tableLayoutPanel1.Controls.Add(label2, 0, 3);
			tableLayoutPanel1.Controls.Add(label3, 0, 2);
			tableLayoutPanel1.Controls.Add(myTechnologyCombo, 1, 1);
			tableLayoutPanel1.Controls.Add(myIsMirroredChk, 0, 4);
			tableLayoutPanel1.Controls.Add(myIsDataPhaseChk, 0, 5);
			tableLayoutPanel1.Dock = DockStyle.Fill;
			tableLayoutPanel1.Location = new Point(0, 0);
			tableLayoutPanel1.Name = "tableLayoutPanel1";
			tableLayoutPanel1.RowCount = 6;
			tableLayoutPanel1.RowStyles.Add(new RowStyle());
			tableLayoutPanel1.RowStyles.Add(new RowStyle());
			tableLayoutPanel1.RowStyles.Add(new RowStyle());
			tableLayoutPanel1.RowStyles.Add(new RowStyle());
			tableLayoutPanel1.RowStyles.Add(new RowStyle());
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
			tableLayoutPanel1.Size = new Size(474, 179);
			tableLayoutPanel1.TabIndex = 35;
			// 
			// myNameEdt
			// 
			myNameEdt.BackColor = Color.White;
			tableLayoutPanel1.SetColumnSpan(myNameEdt, 4);
			myNameEdt.Dock = DockStyle.Fill;
			myNameEdt.Font = new Font("Tahoma", 16f, FontStyle.Regular, GraphicsUnit.Pixel);
			myNameEdt.ForeColor = Color.Black;
			myNameEdt.Location = new Point(183, 3);
			myNameEdt.Name = "myNameEdt";
			myNameEdt.Size = new Size(288, 27);
			myNameEdt.TabIndex = 1;
			myNameEdt.VisualTheme = StyleTheme.Light;
			// 
			// myIsDataPhaseChk
			// 
			myIsDataPhaseChk.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			myIsDataPhaseChk.AutoSize = true;
			myIsDataPhaseChk.BackColor = Color.Transparent;
			myIsDataPhaseChk.ButtonCheckedColor = Color.FromArgb(222, 222, 222);
			myIsDataPhaseChk.ButtonContourColor = Color.FromArgb(165, 165, 165);
			myIsDataPhaseChk.Checked = true;
			myIsDataPhaseChk.CheckState = CheckState.Checked;
			tableLayoutPanel1.SetColumnSpan(myIsDataPhaseChk, 5);
			myIsDataPhaseChk.DisableForeColor = Color.FromArgb(204, 204, 204);
			myIsDataPhaseChk.Font = new Font("Tahoma", 15f, FontStyle.Regular, GraphicsUnit.Pixel);
			myIsDataPhaseChk.ForeColor = Color.Black;
			myIsDataPhaseChk.GradientBottom = Color.FromArgb(22, 79, 142);
			myIsDataPhaseChk.GradientTop = Color.FromArgb(0, 157, 224);
			myIsDataPhaseChk.Location = new Point(6, 154);
			myIsDataPhaseChk.Margin = new Padding(6, 3, 3, 3);
			myIsDataPhaseChk.Name = "myIsDataPhaseChk";
			myIsDataPhaseChk.Size = new Size(465, 22);
			myIsDataPhaseChk.TabIndex = 36;
			myIsDataPhaseChk.Text = "CH_THE_PHASE_CONTAINS_TOOLPATH_DATA";
			myIsDataPhaseChk.UseVisualStyleBackColor = false;
			myIsDataPhaseChk.VisualTheme = StyleTheme.Light;
			// 
			// myIsMirroredChk
			// 
			myIsMirroredChk.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			myIsMirroredChk.AutoSize = true;
			myIsMirroredChk.BackColor = Color.Transparent;
			myIsMirroredChk.ButtonCheckedColor = Color.FromArgb(222, 222, 222);
			myIsMirroredChk.ButtonContourColor = Color.FromArgb(165, 165, 165);
			tableLayoutPanel1.SetColumnSpan(myIsMirroredChk, 5);
			myIsMirroredChk.DisableForeColor = Color.FromArgb(204, 204, 204);
			myIsMirroredChk.Font = new Font("Tahoma", 15f, FontStyle.Regular, GraphicsUnit.Pixel);
			myIsMirroredChk.ForeColor = Color.Black;
			myIsMirroredChk.GradientBottom = Color.FromArgb(22, 79, 142);
			myIsMirroredChk.GradientTop = Color.FromArgb(0, 157, 224);
			myIsMirroredChk.Location = new Point(6, 126);
			myIsMirroredChk.Margin = new Padding(6, 3, 3, 3);
			myIsMirroredChk.Name = "myIsMirroredChk";
			myIsMirroredChk.Size = new Size(465, 22);
			myIsMirroredChk.TabIndex = 35;
			myIsMirroredChk.Text = "CH_THE_DATA_SHOULD_BE_MIRRORED";
			myIsMirroredChk.UseVisualStyleBackColor = false;
			myIsMirroredChk.VisualTheme = StyleTheme.Light;
			// 
			// myOrderSpn
			// 
			myOrderSpn.BackColor = Color.White;
			tableLayoutPanel1.SetColumnSpan(myOrderSpn, 2);
			myOrderSpn.DecimalPlaces = 0;
			myOrderSpn.Font = new Font("Tahoma", 14f, FontStyle.Regular, GraphicsUnit.Pixel);
			myOrderSpn.ForeColor = Color.Black;
			myOrderSpn.Increment = 1d;
			myOrderSpn.Location = new Point(183, 96);
			myOrderSpn.Maximum = 1000d;
			myOrderSpn.Minimum = 1d;
			myOrderSpn.Name = "myOrderSpn";
			myOrderSpn.Size = new Size(54, 24);
			myOrderSpn.TabIndex = 34;
			myOrderSpn.UserUnit = null;
			myOrderSpn.UserValue = 0d;
			myOrderSpn.VisualTheme = StyleTheme.Light;
			// 
			// myLinkCombo
			// 
			myLinkCombo.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			myLinkCombo.BackColor = Color.White;
			tableLayoutPanel1.SetColumnSpan(myLinkCombo, 4);
			myLinkCombo.DrawMode = DrawMode.OwnerDrawVariable;
			myLinkCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			myLinkCombo.Font = new Font("Tahoma", 14f, FontStyle.Regular, GraphicsUnit.Pixel);
			myLinkCombo.ForeColor = Color.Black;
			myLinkCombo.FormattingEnabled = true;
			myLinkCombo.Location = new Point(183, 66);
			myLinkCombo.Name = "myLinkCombo";
			myLinkCombo.Size = new Size(288, 25);
			myLinkCombo.TabIndex = 38;
			myLinkCombo.VisualTheme = StyleTheme.Light;
			myLinkCombo.SelectionChangeCommitted += new EventHandler(onLinkedPhaseChanged);
			// 
			// myTechnologyCombo
			// 
			myTechnologyCombo.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			myTechnologyCombo.BackColor = Color.White;
			tableLayoutPanel1.SetColumnSpan(myTechnologyCombo, 4);
			myTechnologyCombo.DrawMode = DrawMode.OwnerDrawVariable;
			myTechnologyCombo.Font = new Font("Tahoma", 14f, FontStyle.Regular, GraphicsUnit.Pixel);
			myTechnologyCombo.ForeColor = Color.Black;
			myTechnologyCombo.FormattingEnabled = true;
			myTechnologyCombo.Location = new Point(183, 36);
			myTechnologyCombo.Name = "myTechnologyCombo";
			myTechnologyCombo.Size = new Size(288, 25);
			myTechnologyCombo.TabIndex = 40;
			myTechnologyCombo.VisualTheme = StyleTheme.Light;
			// 
			// FormNewPhase
			// 
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(664, 215);
			MaximumSize = new Size(800, 215);
			Name = "FormNewPhase";
			ShowDialogButtons = "Apply;Close;";
			Text = "FRM_NEW_PHASE";
			myMainPanel.ResumeLayout(false);
			tableLayoutPanel1.ResumeLayout(false);
			tableLayoutPanel1.PerformLayout();
			((ISupportInitialize)myOrderSpn).EndInit();
			ResumeLayout(false);
		}

		public FormNewPhase()
		{
			InitializeComponent();

			// load technologies list for "work-type" combobox
			foreach (PhaseID t in Enum.GetValues(typeof(PhaseID)))
			{
				myTechnologyCombo.Items.Add(new TechDescriptor(t));
			}

			// sort and select first item
			myTechnologyCombo.Sorted = true;
			// Sorting uses the display text from TechDescriptor.ToString, so index 0 is the
			// alphabetically first technology rather than the first enum value.
			myTechnologyCombo.SelectedIndex = 0;
		}
		
		public String NewName
		{
			get { return myNameEdt.Text; }
			set { myNameEdt.Text = value; }
		}

		public PhaseID Technology
		{
			get
			{
				if (myTechnologyCombo.SelectedItem == null)
					return PhaseID.BoardProductionFinished;

				return ((TechDescriptor)myTechnologyCombo.SelectedItem).ID;
			}
			set
			{
				// A fresh struct works here because the list finds the item by value equality, and
				// two TechDescriptor values with the same ID compare equal.
				myTechnologyCombo.SelectedItem = new TechDescriptor(value);
			}
		}

		public Int32 Order
		{
			get { return (Int32)myOrderSpn.Value; }
			set { myOrderSpn.Value = value; }
		}

		public Boolean IsMirroredPhase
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

		public Boolean IsDataPhase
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

		public Int32 LinkToObject
		{
			get
			{
				Int32 theSourceObjectID = BaseModel.InvalidID;
				if (myLinkCombo.SelectedItem != null && myLinkCombo.SelectedItem is BaseDescriptorObject)
				{
					theSourceObjectID = (myLinkCombo.SelectedItem as BaseDescriptorObject).ID;
				}

				return theSourceObjectID;
			}
			set
			{
				// With no match the first item is selected, so an unknown ID links to the first
				// object; with an empty list the selection is left unchanged.
				if (myLinkCombo.Items.Count > 0)
				{
					foreach (Object theItem in myLinkCombo.Items)
					{
						if (theItem != null && theItem is BaseDescriptorObject && (theItem as BaseDescriptorObject).ID == value)
						{
							myLinkCombo.SelectedItem = theItem;
							return;
						}
					}
					myLinkCombo.SelectedIndex = 0;
				}
			}

		}

		public void InitPhaseObjects(Object[] theObjects)
		{
			myLinkCombo.Items.Clear();

			if (theObjects != null && theObjects.Length > 0)
			{
				myLinkCombo.Items.AddRange(theObjects);
				myLinkCombo.SelectedIndex = 0;
			}
		}

		private void onTechnologyChanged(Object sender, EventArgs e)
		{
			NewName = myTechnologyCombo.SelectedItem.ToString();
		}

		private void onLinkedPhaseChanged(Object sender, EventArgs e)
		{
			if (LinkedPhaseChanged != null)
			{
				LinkedPhaseChanged(this, EventArgs.Empty);
			}
		}

		private struct TechDescriptor
		{
			public PhaseID ID;

			public TechDescriptor(PhaseID theTechnology)
			{
				ID = theTechnology;
			}

			/// <summary>
			/// Get the string representation groups of the enum value
			/// </summary>
			public override String ToString()
			{
				return PhaseTexts.GetNameOfTechDescriptor(ID);
			}
		}

	}
}
