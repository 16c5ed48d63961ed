/*
 * A two-row form that shows the name and X/Y coordinates of two picked objects in read-only text
 * boxes. Callers push each point through SetCenterPoint, which writes it into the row whose radio
 * button is selected. Clear empties both rows. The designer layout puts each row's label, name
 * box, X box, Y box and radio button into a five-column table; the last column has a fixed width
 * of 27 so the buttons line up. The user cannot type into the boxes, so their text comes from
 * these methods.
 */
using System.Windows.Forms;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;

namespace GALDELIO.CPro2DBase.UI
{
	/// <summary>
	/// Formen for at indskrive punktoplysning
	/// </summary>
	public class FormMatchUpObjects : OperationView
	{
		#region Standard construcure

		/// <summary>
		/// Constructure
		/// </summary>
		public FormMatchUpObjects()
		{
			// Must run before any other member is used, because it creates every control that
			// SetCenterPoint and Clear write to, and it sets the first row's radio button to
			// checked.
			InitializeComponent();
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Property der returnere hvilke objekt feltet som er valgt
		/// </summary>
		public bool IsDefineObjectToAlign
		{          
			// True while the first row's radio button is checked; the designer checks it at start,
			// so the first pick fills row one.
			get{return myObject1Btn.Checked;}
		}

		/// <summary>
		/// Indstil objektet centerpunkt
		/// </summary>
		/// <param name="theObjectMessage">Punkt navnet</param>
		/// <param name="theX">X koordinat</param>
		/// <param name="theY">Y koordinat</param>
		/// <param name="theIsDefineObjectToAlign">Hvilke objekt som er valgt til indtastning</param>
		public void SetCenterPoint(string theObjectMessage,double theX, double theY ,bool theIsDefineObjectToAlign)
		{
			// The row is picked from the radio button's current state, so a caller moving the
			// selection between picks sends the next point to the other row.
			if(IsDefineObjectToAlign)
			{
				// The name text is shown as given, with no formatting or trimming.
				myObjectName1Edt.Text = theObjectMessage;
				// X and Y both use the GeneralDim measure type, so the two coordinates of a row
				// always share one number format.
				myX1Edt.Text = NumberProvider.DoubleToString(theX,MeasureType.GeneralDim);
				// X is written before Y, and each goes into its own column of the same table row:
				// X in column 2, Y in column 3.
				myY1Edt.Text = NumberProvider.DoubleToString(theY,MeasureType.GeneralDim);
			}
			else
			{
				// Reached whenever the first row's button is unchecked, which is the case when the
				// second row's button is selected.
				myObjectName2Edt.Text = theObjectMessage;
				// Mirrors the first row but targets the boxes placed in table row 1. An earlier
				// point shown in row one stays there.
				myX2Edt.Text = NumberProvider.DoubleToString(theX,MeasureType.GeneralDim);
				myY2Edt.Text = NumberProvider.DoubleToString(theY,MeasureType.GeneralDim);
			}
		}

		/// <summary>
		///  Fjener alle indteast ting i textbox
		/// </summary>        
		public void Clear()
		{
			// Empties both rows but leaves the radio selection as it is, so the next point still
			// goes to whichever row was last chosen.
			myObjectName1Edt.Text = "";
			// The coordinate boxes are set to empty strings rather than to a formatted zero, so a
			// cleared row reads as having no point picked.
			myX1Edt.Text = "";
			myY1Edt.Text = "";
			myObjectName2Edt.Text = "";
			myX2Edt.Text = "";
			myY2Edt.Text = "";
		}

		#endregion

		#region private and protected methods

		/// <summary>
		/// Ryd operationen
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			// Managed members are released only on an explicit Dispose call. On the finalizer path
			// they may already have been collected.
			if(disposing)
			{
				// The field starts as null and the layout code here never assigns it, so the check
				// keeps Dispose from failing.
				if(components != null)
				{
					// Disposing the container releases every component that was registered in it.
					components.Dispose();
				}
			}
			// Runs in both the disposing and the finalizer path so the base view can release its
			// own controls.
			base.Dispose(disposing);
		}

		#endregion
        
		#region Windows Form Designer generated code

		/// <summary>
		/// Layouten fra designeren
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
			this.label2 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
			this.myObjectName1Edt = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox();
			this.myX1Edt = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox();
			this.myY1Edt = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox();
			this.myY2Edt = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox();
			this.myX2Edt = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox();
			this.myObjectName2Edt = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox();
			this.myObject1Btn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton();
			this.myObject2Btn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.myMainPanel.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// myMainPanel
			// 
			this.myMainPanel.Controls.Add(this.tableLayoutPanel1);
			this.myMainPanel.Size = new System.Drawing.Size(459, 75);
			// 
			// myUserBtnPanel
			// 
			this.myUserBtnPanel.Location = new System.Drawing.Point(0, 75);
			this.myUserBtnPanel.Size = new System.Drawing.Size(91, 39);
			// 
			// myBaseMainPanel
			// 
			this.myBaseMainPanel.Size = new System.Drawing.Size(463, 140);
			// 
			// myObject1Btn
			// 
			this.myObject1Btn.AutoSize = true;
			this.myObject1Btn.BackColor = System.Drawing.Color.Transparent;
			this.myObject1Btn.Checked = true;
			this.myObject1Btn.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
			this.myObject1Btn.Dock = System.Windows.Forms.DockStyle.Fill;
			this.myObject1Btn.Font = new System.Drawing.Font("Arial", 9F);
			this.myObject1Btn.ForeColor = System.Drawing.Color.Black;
			this.myObject1Btn.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));            
			this.myObject1Btn.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
			this.myObject1Btn.IsLocalizable = true;
			this.myObject1Btn.Location = new System.Drawing.Point(435, 3);
			this.myObject1Btn.LocKey = "";
			this.myObject1Btn.Name = "myObject1Btn";
			this.myObject1Btn.Size = new System.Drawing.Size(20, 18);
			this.myObject1Btn.TabIndex = 12;
			this.myObject1Btn.TabStop = true;
			this.myObject1Btn.UseVisualStyleBackColor = false;
			this.myObject1Btn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Default;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.AutoSize = true;
			this.tableLayoutPanel1.ColumnCount = 5;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 27F));
			this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.myObject2Btn, 4, 1);
			this.tableLayoutPanel1.Controls.Add(this.myY2Edt, 3, 1);
			this.tableLayoutPanel1.Controls.Add(this.myObject1Btn, 4, 0);
			this.tableLayoutPanel1.Controls.Add(this.label2, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.myY1Edt, 3, 0);
			this.tableLayoutPanel1.Controls.Add(this.myX2Edt, 2, 1);
			this.tableLayoutPanel1.Controls.Add(this.myObjectName1Edt, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.myObjectName2Edt, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.myX1Edt, 2, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 2;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.Size = new System.Drawing.Size(459, 75);
			this.tableLayoutPanel1.TabIndex = 14;
			// 
			// label1
			//
			this.label1.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.label1.AutoSize = true;
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Font = new System.Drawing.Font("Arial", 9F);
			this.label1.ForeColor = System.Drawing.Color.Black;
			this.label1.IsLocalizable = true;
			this.label1.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normla_label;
			this.label1.Location = new System.Drawing.Point(3, 6);
			this.label1.LocKey = "CPDESIGN_TEL1_NAME";
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(6, 15);
			this.label1.TabIndex = 0;
			this.label1.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.label1.UseScrollBar = false;
			this.label1.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Default;
			// 
			// myObjectName2Edt
			// 
			this.myObjectName2Edt.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			this.myObjectName2Edt.BackColor = System.Drawing.Color.White;
			this.myObjectName2Edt.Font = new System.Drawing.Font("Arial", 9F);
			this.myObjectName2Edt.ForeColor = System.Drawing.Color.Black;
			this.myObjectName2Edt.Location = new System.Drawing.Point(15, 40);
			this.myObjectName2Edt.LocKey = "";
			this.myObjectName2Edt.Name = "myObjectName2Edt";
			this.myObjectName2Edt.ReadOnly = true;
			this.myObjectName2Edt.Size = new System.Drawing.Size(204, 22);
			this.myObjectName2Edt.TabIndex = 6;
			// 
			// myObjectName1Edt
			// 
			this.myObjectName1Edt.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			this.myObjectName1Edt.BackColor = System.Drawing.Color.White;
			this.myObjectName1Edt.Font = new System.Drawing.Font("Arial", 9F);
			this.myObjectName1Edt.ForeColor = System.Drawing.Color.Black;
			this.myObjectName1Edt.Location = new System.Drawing.Point(15, 3);
			this.myObjectName1Edt.LocKey = "";
			this.myObjectName1Edt.Name = "myObjectName1Edt";
			this.myObjectName1Edt.ReadOnly = true;
			this.myObjectName1Edt.Size = new System.Drawing.Size(204, 22);
			this.myObjectName1Edt.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.label2.AutoSize = true;
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Font = new System.Drawing.Font("Arial", 9F);
			this.label2.ForeColor = System.Drawing.Color.Black;
			this.label2.IsLocalizable = true;
			this.label2.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normla_label;
			this.label2.Location = new System.Drawing.Point(3, 44);
			this.label2.LocKey = "CPDESIGN_TEL1_NAME";
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(6, 15);
			this.label2.TabIndex = 5;
			this.label2.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.label2.UseScrollBar = false;
			this.label2.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Default;
			// 
			// myX1Edt
			// 
			this.myX1Edt.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			this.myX1Edt.BackColor = System.Drawing.Color.White;
			this.myX1Edt.Font = new System.Drawing.Font("Arial", 9F);
			this.myX1Edt.ForeColor = System.Drawing.Color.Black;
			this.myX1Edt.Location = new System.Drawing.Point(225, 3);
			this.myX1Edt.LocKey = "";
			this.myX1Edt.Name = "myX1Edt";
			this.myX1Edt.ReadOnly = true;
			this.myX1Edt.Size = new System.Drawing.Size(99, 22);
			this.myX1Edt.TabIndex = 2;
			// 
			// myY1Edt
			// 
			this.myY1Edt.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			this.myY1Edt.BackColor = System.Drawing.Color.White;
			this.myY1Edt.Font = new System.Drawing.Font("Arial", 9F);
			this.myY1Edt.ForeColor = System.Drawing.Color.Black;
			this.myY1Edt.Location = new System.Drawing.Point(330, 3);
			this.myY1Edt.LocKey = "";
			this.myY1Edt.Name = "myY1Edt";
			this.myY1Edt.ReadOnly = true;
			this.myY1Edt.Size = new System.Drawing.Size(99, 22);
			this.myY1Edt.TabIndex = 3;
			// 
			// myObject2Btn
			// 
			this.myObject2Btn.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			this.myObject2Btn.AutoSize = true;
			this.myObject2Btn.BackColor = System.Drawing.Color.Transparent;
			this.myObject2Btn.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
			this.myObject2Btn.Font = new System.Drawing.Font("Arial", 9F);
			this.myObject2Btn.ForeColor = System.Drawing.Color.Black;
			this.myObject2Btn.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));
			this.myObject2Btn.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
			this.myObject2Btn.IsLocalizable = true;
			this.myObject2Btn.Location = new System.Drawing.Point(435, 45);
			this.myObject2Btn.LocKey = "";
			this.myObject2Btn.Name = "myObject2Btn";
			this.myObject2Btn.Size = new System.Drawing.Size(20, 18);
			this.myObject2Btn.TabIndex = 13;
			this.myObject2Btn.UseVisualStyleBackColor = false;
			this.myObject2Btn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Default;
			// 
			// myX2Edt
			// 
			this.myX2Edt.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			this.myX2Edt.BackColor = System.Drawing.Color.White;
			this.myX2Edt.Font = new System.Drawing.Font("Arial", 9F);
			this.myX2Edt.ForeColor = System.Drawing.Color.Black;
			this.myX2Edt.Location = new System.Drawing.Point(225, 40);
			this.myX2Edt.LocKey = "";
			this.myX2Edt.Name = "myX2Edt";
			this.myX2Edt.ReadOnly = true;
			this.myX2Edt.Size = new System.Drawing.Size(99, 22);
			this.myX2Edt.TabIndex = 7;
			// 
			// myY2Edt
			// 
			this.myY2Edt.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			this.myY2Edt.BackColor = System.Drawing.Color.White;
			this.myY2Edt.Font = new System.Drawing.Font("Arial", 9F);
			this.myY2Edt.ForeColor = System.Drawing.Color.Black;
			this.myY2Edt.Location = new System.Drawing.Point(330, 40);
			this.myY2Edt.LocKey = "";
			this.myY2Edt.Name = "myY2Edt";
			this.myY2Edt.ReadOnly = true;
			this.myY2Edt.Size = new System.Drawing.Size(99, 22);
			this.myY2Edt.TabIndex = 8;
			// 
			// FormMatchUpObjects
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(469, 150);
			this.LocKey = "CPDESIGN_TEL1_NAME";
			this.MaximumSize = new System.Drawing.Size(600, 150);
			this.Name = "FormMatchUpObjects";
			this.ShowDialogButtons = "Ok,Cancel";
			this.myMainPanel.ResumeLayout(false);
			this.myMainPanel.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
#endregion

		#region declaration
		/// <summary>
		/// Radio button til objekt.
		/// </summary>
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton myObject1Btn;
		/// <summary>
		/// tabel layout
		/// </summary>
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		/// <summary>
		/// label 1
		/// </summary>
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel label1;
		/// <summary>
		/// tekstbok til objekt navn linie 2
		/// </summary>
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox myObjectName2Edt;
		/// <summary>
		/// tekstboks til objekt navn linie 1
		/// </summary>
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox myObjectName1Edt;
		/// <summary>
		/// label 2
		/// </summary>
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel label2;
		/// <summary>
		/// tekstboks til x vædi linie 1
		/// </summary>
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox myX1Edt;
		/// <summary>
		/// tekstbokst til y vædi linie 1
		/// </summary>
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox myY1Edt;
		/// <summary>
		/// radio button til objekt linie 2
		/// </summary>
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton myObject2Btn;
		/// <summary>
		/// tekstboks til x vædi linie 2
		/// </summary>
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox myX2Edt;
		/// <summary>
		/// tekstboks til y vædi linie 2
		/// </summary>
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox myY2Edt;
		/// <summary>
		/// generic container for disposable components
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		#endregion
	}
}
