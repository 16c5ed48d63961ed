/*
 * Shows a dialog with two anchor rows, each holding a layer name and X and Y coordinates in
 * read-only boxes, plus one radio button per row. The caller fills a row through SetAnchorPoint
 * and reads IsDefineLayerToAlign to learn which row the user has selected. InitializeComponent
 * lays out a five-column, two-row table inside the inherited main panel and sizes the inherited
 * panels. The base view supplies the OK and Cancel buttons.
 */
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using GALDELIO.Core.Resources;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.Utility;

#pragma warning disable 1591

namespace GALDELIO.CPro2DBase.UI
{
   /// <summary>
   /// Dialog showing two read-only anchor rows (layer name, X, Y) and a radio button per row
   /// choosing which anchor the next picked point defines.
   /// </summary>
   public class FormMatchUpLayers : OperationView
   {
      #region Construction

       /// <summary>
       /// Default constructor
       /// </summary>
       public FormMatchUpLayers()
        {
             // Must run before either public member is used, because both of them dereference the
             // text boxes and radio buttons created here.
             InitializeComponent();
        }

      #endregion // Construction

       #region Public

       /// <summary>
       /// Passing this value as the last argument of SetAnchorPoint writes to the row whose radio
       /// button is checked.
       /// </summary>
       [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "<Ausstehend>")]
       public bool IsDefineLayerToAlign
       {
           get
           {
               // True selects anchor 1, false anchor 2; the pair of radio buttons in the same
               // container keeps exactly one checked, and anchor 1 starts checked, so the value is
               // true until the user switches.
               return myLayer1Btn.Checked;
           }
       }
       /// <summary>
       /// Writes only one anchor row: true fills the first row, false the second, leaving the other
       /// row unchanged. Coordinates are always formatted as metric, whatever unit the caller's
       /// values are in.
       /// </summary>
       public void SetAnchorPoint(string theLayerName, double theX, double theY, bool theIsDefineLayerToAlign)
       {
           // Each row's boxes are read-only, so this method is the only code here that changes
           // their text.
           if (theIsDefineLayerToAlign)
           {
             myX1Edt.Text = NumberProvider.DoubleToString(theX, MeasureType.Metric);
             myLayerName1Edt.Text = theLayerName;
             myY1Edt.Text = NumberProvider.DoubleToString(theY, MeasureType.Metric);
           }
           else
           {
             // Anchor 2 fills table row 1, columns 1 to 3, directly below the anchor 1 boxes.
             myX2Edt.Text = NumberProvider.DoubleToString(theX, MeasureType.Metric);
             myLayerName2Edt.Text = theLayerName;
             myY2Edt.Text = NumberProvider.DoubleToString(theY, MeasureType.Metric);
           }
       }

       #endregion

       #region Protected
       [System.Diagnostics.CodeAnalysis.SuppressMessage("Portability", "CA1416:Plattformkompatibilität überprüfen", Justification = "<Ausstehend>")]
       protected override void Dispose(bool disposing)
        {
            // components may stay null because InitializeComponent never assigns it, so it is
            // checked before disposing.
            if (disposing && ( null != components ))
            {
                components.Dispose();
            }
            // This is reached whether or not disposing is true, so the base class always gets its
            // own dispose call.
            base.Dispose(disposing);

        }
       
        #endregion // Protected

       #region Component Designer generated code
       /// <summary> 
       /// Required method for Designer support - do not modify 
       /// the contents of this method with the code editor.
       /// </summary>
       [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "<Ausstehend>")]
       [System.Diagnostics.CodeAnalysis.SuppressMessage("Portability", "CA1416:Plattformkompatibilität überprüfen", Justification = "<Ausstehend>")]
       private void InitializeComponent()
        {
              this.myLayerName1Edt = new CProTextBox();
              this.myX1Edt = new CProTextBox();
              this.myY1Edt = new CProTextBox();
              this.myY2Edt = new CProTextBox();
              this.myX2Edt = new CProTextBox();
              this.myLayerName2Edt = new CProTextBox();
              this.myLayer1Btn = new CProRadioButton();
              this.myLayer2Btn = new CProRadioButton();
              this.tableLayoutPanel1 = new TableLayoutPanel();
              CProLabel myLayerNameLbl1 = new CProLabel();
              CProLabel myLayerNameLbl2 = new CProLabel();
              this.myMainPanel.SuspendLayout();
              this.tableLayoutPanel1.SuspendLayout();
              this.SuspendLayout();
             
              // -----------------
              // myMainPanel
              // -----------------
              this.myMainPanel.Size = new System.Drawing.Size(497, 60);
              // -----------------
              // FormMatchUpLayers
              // -----------------
              this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
              this.AutoScaleMode = AutoScaleMode.Font;
              this.ClientSize = new System.Drawing.Size(508, 135);
              this.LocKey = LocStrings.TXT_FORMMATCHUPLAYERS_MATCHUPLAYERS_CAPTION;
              this.MaximumSize = new System.Drawing.Size(650, 135);
              this.Name = "FormMatchUpLayers";
              this.ShowDialogButtons = OperationViewContainer.OkCancel;
              // -----------------
              // myLayerName1Edt
              // -----------------
              this.myLayerName1Edt.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
              this.myLayerName1Edt.BackColor = System.Drawing.Color.White;
              this.myLayerName1Edt.Font = new System.Drawing.Font("Tahoma", 9F);
              this.myLayerName1Edt.ForeColor = System.Drawing.Color.Black;
              this.myLayerName1Edt.Location = new System.Drawing.Point(15, 3);
              this.myLayerName1Edt.LocKey = "";
              this.myLayerName1Edt.Name = "myLayerName1Edt";
              this.myLayerName1Edt.ReadOnly = true;
              this.myLayerName1Edt.Size = new System.Drawing.Size(226, 22);
              this.myLayerName1Edt.TabIndex = 1;
              // -----------------
              // myX1Edt
              // -----------------
              this.myX1Edt.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
              this.myX1Edt.BackColor = System.Drawing.Color.White;
              this.myX1Edt.Font = new System.Drawing.Font("Tahoma", 9F);
              this.myX1Edt.ForeColor = System.Drawing.Color.Black;
              this.myX1Edt.Location = new System.Drawing.Point(247, 3);
              this.myX1Edt.LocKey = "";
              this.myX1Edt.Name = "myX1Edt";
              this.myX1Edt.ReadOnly = true;
              this.myX1Edt.Size = new System.Drawing.Size(110, 22);
              this.myX1Edt.TabIndex = 2;
              // -----------------
              // myY1Edt
              // -----------------
              this.myY1Edt.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
              this.myY1Edt.BackColor = System.Drawing.Color.White;
              this.myY1Edt.Font = new System.Drawing.Font("Tahoma", 9F);
              this.myY1Edt.ForeColor = System.Drawing.Color.Black;
              this.myY1Edt.Location = new System.Drawing.Point(363, 3);
              this.myY1Edt.LocKey = "";
              this.myY1Edt.Name = "myY1Edt";
              this.myY1Edt.ReadOnly = true;
              this.myY1Edt.Size = new System.Drawing.Size(110, 22);
              this.myY1Edt.TabIndex = 3;
              // -----------------
              // myY2Edt
              // -----------------
              this.myY2Edt.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
              this.myY2Edt.BackColor = System.Drawing.Color.White;
              this.myY2Edt.Font = new System.Drawing.Font("Tahoma", 9F);
              this.myY2Edt.ForeColor = System.Drawing.Color.Black;
              this.myY2Edt.Location = new System.Drawing.Point(363, 33);
              this.myY2Edt.LocKey = "";
              this.myY2Edt.Name = "myY2Edt";
              this.myY2Edt.ReadOnly = true;
              this.myY2Edt.Size = new System.Drawing.Size(110, 22);
              this.myY2Edt.TabIndex = 8;
              // -----------------
              // myX2Edt
              // -----------------
              this.myX2Edt.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
              this.myX2Edt.BackColor = System.Drawing.Color.White;
              this.myX2Edt.Font = new System.Drawing.Font("Tahoma", 9F);
              this.myX2Edt.ForeColor = System.Drawing.Color.Black;
              this.myX2Edt.Location = new System.Drawing.Point(247, 33);
              this.myX2Edt.LocKey = "";
              this.myX2Edt.Name = "myX2Edt";
              this.myX2Edt.ReadOnly = true;
              this.myX2Edt.Size = new System.Drawing.Size(110, 22);
              this.myX2Edt.TabIndex = 7;
              // -----------------
              // myLayerName2Edt
              // -----------------
              this.myLayerName2Edt.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
              this.myLayerName2Edt.BackColor = System.Drawing.Color.White;
              this.myLayerName2Edt.Font = new System.Drawing.Font("Tahoma", 9F);
              this.myLayerName2Edt.ForeColor = System.Drawing.Color.Black;
              this.myLayerName2Edt.Location = new System.Drawing.Point(15, 33);
              this.myLayerName2Edt.LocKey = "";
              this.myLayerName2Edt.Name = "myLayerName2Edt";
              this.myLayerName2Edt.ReadOnly = true;
              this.myLayerName2Edt.Size = new System.Drawing.Size(226, 22);
              this.myLayerName2Edt.TabIndex = 6;
              // -----------------
              // myLayer1Btn
              // -----------------
              this.myLayer1Btn.Checked = true;
              this.myLayer1Btn.Font = new System.Drawing.Font("Tahoma", 9F);
              this.myLayer1Btn.ForeColor = System.Drawing.Color.Black;
              this.myLayer1Btn.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
              this.myLayer1Btn.AutoSize = true;
              this.myLayer1Btn.BackColor = System.Drawing.Color.Transparent;
              this.myLayer1Btn.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
              this.myLayer1Btn.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));
              this.myLayer1Btn.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
              this.myLayer1Btn.IsLocalizable = true;
              this.myLayer1Btn.LocKey = "";
              this.myLayer1Btn.Location = new System.Drawing.Point(479, 7);
              this.myLayer1Btn.Name = "myLayer1Btn";
              this.myLayer1Btn.Size = new System.Drawing.Size(20, 18);
              this.myLayer1Btn.TabIndex = 12;
              this.myLayer1Btn.TabStop = true;
              this.myLayer1Btn.UseVisualStyleBackColor = false;
              this.myLayer1Btn.VisualTheme = StyleTheme.CProStudio;

              // -----------------
              // myLayer2Btn
              // -----------------
              this.myLayer2Btn.Font = new System.Drawing.Font("Tahoma", 9F);
              this.myLayer2Btn.ForeColor = System.Drawing.Color.Black;
              this.myLayer2Btn.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
              this.myLayer2Btn.AutoSize = true;
              this.myLayer2Btn.BackColor = System.Drawing.Color.Transparent;
              this.myLayer2Btn.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
              this.myLayer2Btn.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));
              this.myLayer2Btn.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
              this.myLayer2Btn.IsLocalizable = true;
              this.myLayer2Btn.LocKey = "";
              this.myLayer2Btn.Location = new System.Drawing.Point(479, 37);
              this.myLayer2Btn.Name = "myLayer2Btn";
              this.myLayer2Btn.Size = new System.Drawing.Size(20, 18);
              this.myLayer2Btn.TabIndex = 13;
              this.myLayer2Btn.UseVisualStyleBackColor = false;
              this.myLayer2Btn.VisualTheme = StyleTheme.CProStudio;
              // -----------------
              // tableLayoutPanel1
              // -----------------
              this.tableLayoutPanel1.Name = "tableLayoutPanel1";
              this.tableLayoutPanel1.AutoSize = true;
              this.tableLayoutPanel1.ColumnCount = 5;
              this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
              this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
              this.tableLayoutPanel1.Controls.Add(myLayerNameLbl1, 0, 0);
              this.tableLayoutPanel1.Controls.Add(myLayerNameLbl2, 0, 1);
              this.tableLayoutPanel1.Controls.Add(this.myLayerName1Edt, 1, 0);
              this.tableLayoutPanel1.Controls.Add(this.myX1Edt, 2, 0);
              this.tableLayoutPanel1.Controls.Add(this.myY1Edt, 3, 0);
              this.tableLayoutPanel1.Controls.Add(this.myY2Edt, 3, 1);
              this.tableLayoutPanel1.Controls.Add(this.myX2Edt, 2, 1);
              this.tableLayoutPanel1.Controls.Add(this.myLayerName2Edt, 1, 1);
              this.tableLayoutPanel1.Controls.Add(this.myLayer1Btn, 4, 0);
              this.tableLayoutPanel1.Controls.Add(this.myLayer2Btn, 4, 1);            
              this.tableLayoutPanel1.Dock = DockStyle.Fill; 
              this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
              this.tableLayoutPanel1.RowCount = 2;
              this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
              this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
              this.tableLayoutPanel1.Size = new System.Drawing.Size(497, 60);
              this.tableLayoutPanel1.TabIndex = 14;
              // -----------------
              // myMainPanel
              // -----------------
              this.myMainPanel.Controls.Add(tableLayoutPanel1);
              this.myUserBtnPanel.Location = new Point(0,60);
              this.myUserBtnPanel.Size = new System.Drawing.Size(128, 39);
              this.myBaseMainPanel.Size = new System.Drawing.Size(502, 125);
              // -----------------
              // myLayerNameLbl1
              // -----------------
              myLayerNameLbl1.AutoSize = true;
              myLayerNameLbl1.Anchor = AnchorStyles.Right;
              myLayerNameLbl1.BackColor = Color.Transparent;
              myLayerNameLbl1.Font = new System.Drawing.Font("Tahoma", 9F);
              myLayerNameLbl1.ForeColor = System.Drawing.Color.Black;
              myLayerNameLbl1.Location = new System.Drawing.Point(3, 6);
              myLayerNameLbl1.LocKey = LocStrings.TXT_FORMMATCHUPLAYERS_LBL_ANCHOR_1;
              myLayerNameLbl1.Name = "myLayerNameLbl1";
              myLayerNameLbl1.Size = new System.Drawing.Size(6, 15);
              myLayerNameLbl1.TabIndex = 0;
              myLayerNameLbl1.LabelType = LabelType.Caption;
              myLayerNameLbl1.UseScrollBar = false;
              myLayerNameLbl1.VisualTheme = StyleTheme.CProStudio;
              myLayerNameLbl1.theTextRendering = TextRenderingHint.ClearTypeGridFit;
              myLayerNameLbl1.IsLocalizable = true;
              // -----------------
              // myLayerNameLbl2
              // -----------------
              myLayerNameLbl2.AutoSize = true;
              myLayerNameLbl2.Anchor = AnchorStyles.Right;
              myLayerNameLbl2.BackColor = Color.Transparent;
              myLayerNameLbl2.Font = new Font("Tahoma", 9F);
              myLayerNameLbl2.ForeColor = Color.Black;
              myLayerNameLbl2.LocKey = LocStrings.TXT_FORMMATCHUPLAYERS_LBL_ANCHOR_2;
              myLayerNameLbl2.Location = new Point(3, 36);
              myLayerNameLbl2.Name = "myLayerNameLbl2";
              myLayerNameLbl2.Size = new Size(6, 15);
              myLayerNameLbl2.TabIndex = 5;
              myLayerNameLbl2.LabelType = LabelType.Caption;
              myLayerNameLbl2.UseScrollBar = false;
              myLayerNameLbl2.VisualTheme = StyleTheme.CProStudio;
              myLayerNameLbl2.theTextRendering = TextRenderingHint.ClearTypeGridFit;
              myLayerNameLbl2.IsLocalizable = true;

              this.myMainPanel.ResumeLayout(false);
              this.myMainPanel.PerformLayout();
              this.tableLayoutPanel1.ResumeLayout(false);
              this.tableLayoutPanel1.PerformLayout();
              this.ResumeLayout(false);
              this.PerformLayout();
        }
        #endregion
      
        #region Variables

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "<Ausstehend>")]
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The text boxes are laid out by row, with anchor 1 in table row 0 and anchor 2 in row 1.
        /// Name, X and Y go in columns 1, 2 and 3, while the caption labels in column 0 are locals,
        /// not fields.
        /// </summary>
        private CProTextBox myLayerName1Edt;
        private CProTextBox myX1Edt;
        private CProTextBox myY1Edt;
        private CProTextBox myY2Edt;
        private CProTextBox myX2Edt;
        private CProTextBox myLayerName2Edt;
        /// <summary>
        /// Both radio buttons sit in column 4 of the same table, which makes them one exclusive
        /// group. Only myLayer1Btn is read, because myLayer2Btn's state is always its opposite.
        /// </summary>
        private CProRadioButton myLayer1Btn;
        private CProRadioButton myLayer2Btn;
        /// <summary>
        /// Holds both anchor rows; the layer-name column takes half the free width and X and Y a
        /// quarter each.
        /// </summary>
        private TableLayoutPanel tableLayoutPanel1;

        #endregion
    }

}
#pragma warning restore 1591
