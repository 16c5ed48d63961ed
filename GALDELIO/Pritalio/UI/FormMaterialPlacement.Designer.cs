using GALDELIO.CPro2DBase.UI;
namespace GALDELIO.Pritalio.UI
{
    using System;
    using System.Windows.Forms;

    partial class FormMaterialPlacement
    {
        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code (mostly via designer.")]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMaterialPlacement));
            this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.mySideLbl = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.myMainTableLayout = new System.Windows.Forms.TableLayoutPanel();
            this.myPropGB = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.labelUnderlayPlateThickness = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.labelMaterialType = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.myMaterialTypeLbl = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.myMaterialDepthLbl = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.labelSurfaceThickness = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.labelMaterialThickness = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.myMaterialWidthLbl = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.myMaterialHeightLbl = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.myLocationGB = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.cProLabel1 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.myCorners = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.labelPosition = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.cProLineControl1 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLineControl();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.myUpperRightButton = new GALDELIO.CPro2DBase.UI.ControlPush();
            this.labelMachineAction = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.myLowerLeftButton = new GALDELIO.CPro2DBase.UI.ControlPush();
            this.myAngle = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.cProGroupBox1 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.mySurfaceLabel = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.cProLabel2 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.cProLineControl2 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLineControl();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.cProLabel3 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.myTeachOffsetButton = new GALDELIO.CPro2DBase.UI.ControlPush();
            this.mySurfaceBtn = new GALDELIO.CPro2DBase.UI.ControlPush();
            GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox sideGroupBox = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox();
            GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel sideCaptionLabel = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.myMainPanel.SuspendLayout();
            sideGroupBox.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            this.myMainTableLayout.SuspendLayout();
            this.myPropGB.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.myLocationGB.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.cProGroupBox1.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // myMainPanel
            // 
            this.myMainPanel.Controls.Add(this.myMainTableLayout);
            this.myMainPanel.Size = new System.Drawing.Size(549, 625);
            // 
            // myUserBtnPanel
            // 
            this.myUserBtnPanel.Location = new System.Drawing.Point(0, 625);
            this.myUserBtnPanel.Size = new System.Drawing.Size(261, 39);
            // 
            // myBaseMainPanel
            // 
            this.myBaseMainPanel.Size = new System.Drawing.Size(549, 690);
            // 
            // sideGroupBox
            // 
            sideGroupBox.AutoSize = true;
            sideGroupBox.BackColor = System.Drawing.Color.Black;
            sideGroupBox.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            sideGroupBox.Controls.Add(this.tableLayoutPanel6);
            sideGroupBox.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            sideGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            sideGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            sideGroupBox.ForeColor = System.Drawing.Color.White;
            sideGroupBox.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            sideGroupBox.ShowHeader = true;
            sideGroupBox.Location = new System.Drawing.Point(279, 5);
            sideGroupBox.Text = " ";
            sideGroupBox.Margin = new System.Windows.Forms.Padding(5);
            sideGroupBox.Name = "sideGroupBox";
            sideGroupBox.Size = new System.Drawing.Size(265, 98);
            sideGroupBox.TabIndex = 3;
            sideGroupBox.TabStop = false;
            sideGroupBox.Style = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Black;
            // 
            // tableLayoutPanel6
            // 
            this.tableLayoutPanel6.AutoSize = true;
            this.tableLayoutPanel6.ColumnCount = 2;
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel6.Controls.Add(sideCaptionLabel, 0, 0);
            this.tableLayoutPanel6.Controls.Add(this.mySideLbl, 1, 0);
            this.tableLayoutPanel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel6.Location = new System.Drawing.Point(3, 19);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            this.tableLayoutPanel6.RowCount = 2;
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel6.Size = new System.Drawing.Size(259, 76);
            this.tableLayoutPanel6.TabIndex = 0;
            // 
            // sideCaptionLabel
            // 
            sideCaptionLabel.AutoSize = true;
            sideCaptionLabel.BackColor = System.Drawing.Color.Black;
            sideCaptionLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            sideCaptionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            sideCaptionLabel.ForeColor = System.Drawing.Color.White;
            sideCaptionLabel.Bold = true;
            sideCaptionLabel.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
            sideCaptionLabel.Location = new System.Drawing.Point(3, 1);
            sideCaptionLabel.Text = "Side:";
            sideCaptionLabel.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
            sideCaptionLabel.Name = "sideCaptionLabel";
            sideCaptionLabel.Size = new System.Drawing.Size(1, 15);
            sideCaptionLabel.TabIndex = 0;
            sideCaptionLabel.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            sideCaptionLabel.UseMnemonic = false;
            sideCaptionLabel.Style = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Black;
            // 
            // mySideLbl
            // 
            this.mySideLbl.AutoSize = true;
            this.mySideLbl.BackColor = System.Drawing.Color.Black;
            this.mySideLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mySideLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.mySideLbl.ForeColor = System.Drawing.Color.White;
            this.mySideLbl.Bold = false;
            this.mySideLbl.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
            this.mySideLbl.Location = new System.Drawing.Point(9, 1);
            this.mySideLbl.Text = "";
            this.mySideLbl.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
            this.mySideLbl.Name = "mySideLbl";
            this.mySideLbl.Size = new System.Drawing.Size(247, 15);
            this.mySideLbl.TabIndex = 1;
            this.mySideLbl.Tag = "-";
            this.mySideLbl.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.mySideLbl.UseMnemonic = false;
            this.mySideLbl.Style = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Black;
            // 
            // myMainTableLayout
            // 
            this.myMainTableLayout.AutoSize = true;
            this.myMainTableLayout.ColumnCount = 2;
            this.myMainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.myMainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.myMainTableLayout.Controls.Add(this.myPropGB, 0, 0);
            this.myMainTableLayout.Controls.Add(this.myLocationGB, 0, 1);
            this.myMainTableLayout.Controls.Add(this.cProGroupBox1, 0, 2);
            this.myMainTableLayout.Controls.Add(sideGroupBox, 1, 0);
            this.myMainTableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myMainTableLayout.Location = new System.Drawing.Point(0, 0);
            this.myMainTableLayout.Name = "myMainTableLayout";
            this.myMainTableLayout.RowCount = 3;
            this.myMainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myMainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.myMainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.myMainTableLayout.Size = new System.Drawing.Size(549, 625);
            this.myMainTableLayout.TabIndex = 1;
            // 
            // myPropGB
            // 
            this.myPropGB.AutoSize = true;
            this.myPropGB.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.myPropGB.BackColor = System.Drawing.Color.Black;
            this.myPropGB.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.myPropGB.Controls.Add(this.tableLayoutPanel1);
            this.myPropGB.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.myPropGB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myPropGB.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.myPropGB.ForeColor = System.Drawing.Color.White;
            this.myPropGB.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(157)))), ((int)(((byte)(185)))));
            this.myPropGB.ShowHeader = true;
            this.myPropGB.Location = new System.Drawing.Point(5, 5);
            this.myPropGB.Text = "Material Data";
            this.myPropGB.Margin = new System.Windows.Forms.Padding(5);
            this.myPropGB.Name = "myPropGB";
            this.myPropGB.Size = new System.Drawing.Size(264, 98);
            this.myPropGB.TabIndex = 0;
            this.myPropGB.TabStop = false;
            this.myPropGB.Style = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Black;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.labelUnderlayPlateThickness, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.labelMaterialType, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.myMaterialTypeLbl, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.myMaterialDepthLbl, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.labelSurfaceThickness, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.labelMaterialThickness, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.myMaterialWidthLbl, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.myMaterialHeightLbl, 1, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 19);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(258, 76);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // labelUnderlayPlateThickness
            // 
            this.labelUnderlayPlateThickness.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelUnderlayPlateThickness.AutoSize = true;
            this.labelUnderlayPlateThickness.BackColor = System.Drawing.Color.Black;
            this.labelUnderlayPlateThickness.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.labelUnderlayPlateThickness.ForeColor = System.Drawing.Color.White;
            this.labelUnderlayPlateThickness.Bold = true;
            this.labelUnderlayPlateThickness.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
            this.labelUnderlayPlateThickness.Location = new System.Drawing.Point(3, 59);
            this.labelUnderlayPlateThickness.Text = "Underlay plate thickness:";
            this.labelUnderlayPlateThickness.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.labelUnderlayPlateThickness.Name = "labelUnderlayPlateThickness";
            this.labelUnderlayPlateThickness.Size = new System.Drawing.Size(0, 15);
            this.labelUnderlayPlateThickness.TabIndex = 6;
            this.labelUnderlayPlateThickness.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelUnderlayPlateThickness.UseMnemonic = false;
            this.labelUnderlayPlateThickness.Style = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Black;
            // 
            // labelMaterialType
            // 
            this.labelMaterialType.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelMaterialType.AutoSize = true;
            this.labelMaterialType.BackColor = System.Drawing.Color.Black;
            this.labelMaterialType.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.labelMaterialType.ForeColor = System.Drawing.Color.White;
            this.labelMaterialType.Bold = true;
            this.labelMaterialType.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
            this.labelMaterialType.Location = new System.Drawing.Point(3, 2);
            this.labelMaterialType.Text = "Material type:";
            this.labelMaterialType.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.labelMaterialType.Name = "labelMaterialType";
            this.labelMaterialType.Size = new System.Drawing.Size(0, 15);
            this.labelMaterialType.TabIndex = 2;
            this.labelMaterialType.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelMaterialType.UseMnemonic = false;
            this.labelMaterialType.Style = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Black;
            // 
            // myMaterialTypeLbl
            // 
            this.myMaterialTypeLbl.AutoSize = true;
            this.myMaterialTypeLbl.BackColor = System.Drawing.Color.Black;
            this.myMaterialTypeLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.myMaterialTypeLbl.ForeColor = System.Drawing.Color.White;
            this.myMaterialTypeLbl.Bold = false;
            this.myMaterialTypeLbl.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
            this.myMaterialTypeLbl.Location = new System.Drawing.Point(9, 2);
            this.myMaterialTypeLbl.Text = "";
            this.myMaterialTypeLbl.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.myMaterialTypeLbl.Name = "myMaterialTypeLbl";
            this.myMaterialTypeLbl.Size = new System.Drawing.Size(76, 15);
            this.myMaterialTypeLbl.TabIndex = 7;
            this.myMaterialTypeLbl.Tag = "-";
            this.myMaterialTypeLbl.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myMaterialTypeLbl.UseMnemonic = false;
            this.myMaterialTypeLbl.Style = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Black;
            // 
            // myMaterialDepthLbl
            // 
            this.myMaterialDepthLbl.AutoSize = true;
            this.myMaterialDepthLbl.BackColor = System.Drawing.Color.Black;
            this.myMaterialDepthLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.myMaterialDepthLbl.ForeColor = System.Drawing.Color.White;
            this.myMaterialDepthLbl.Bold = false;
            this.myMaterialDepthLbl.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
            this.myMaterialDepthLbl.Location = new System.Drawing.Point(9, 59);
            this.myMaterialDepthLbl.Text = "";
            this.myMaterialDepthLbl.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.myMaterialDepthLbl.Name = "myMaterialDepthLbl";
            this.myMaterialDepthLbl.Size = new System.Drawing.Size(44, 15);
            this.myMaterialDepthLbl.TabIndex = 10;
            this.myMaterialDepthLbl.Tag = "-";
            this.myMaterialDepthLbl.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myMaterialDepthLbl.UseMnemonic = false;
            this.myMaterialDepthLbl.Style = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Black;
            // 
            // labelSurfaceThickness
            // 
            this.labelSurfaceThickness.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelSurfaceThickness.AutoSize = true;
            this.labelSurfaceThickness.BackColor = System.Drawing.Color.Black;
            this.labelSurfaceThickness.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.labelSurfaceThickness.ForeColor = System.Drawing.Color.White;
            this.labelSurfaceThickness.Bold = true;
            this.labelSurfaceThickness.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
            this.labelSurfaceThickness.Location = new System.Drawing.Point(3, 40);
            this.labelSurfaceThickness.Text = "Surface thickness:";
            this.labelSurfaceThickness.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.labelSurfaceThickness.Name = "labelSurfaceThickness";
            this.labelSurfaceThickness.Size = new System.Drawing.Size(0, 15);
            this.labelSurfaceThickness.TabIndex = 4;
            this.labelSurfaceThickness.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelSurfaceThickness.UseMnemonic = false;
            this.labelSurfaceThickness.Style = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Black;
            // 
            // labelMaterialThickness
            // 
            this.labelMaterialThickness.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelMaterialThickness.AutoSize = true;
            this.labelMaterialThickness.BackColor = System.Drawing.Color.Black;
            this.labelMaterialThickness.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.labelMaterialThickness.ForeColor = System.Drawing.Color.White;
            this.labelMaterialThickness.Bold = true;
            this.labelMaterialThickness.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
            this.labelMaterialThickness.Location = new System.Drawing.Point(3, 21);
            this.labelMaterialThickness.Text = "Material thickness:";
            this.labelMaterialThickness.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.labelMaterialThickness.Name = "labelMaterialThickness";
            this.labelMaterialThickness.Size = new System.Drawing.Size(0, 15);
            this.labelMaterialThickness.TabIndex = 5;
            this.labelMaterialThickness.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelMaterialThickness.UseMnemonic = false;
            this.labelMaterialThickness.Style = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Black;
            // 
            // myMaterialWidthLbl
            // 
            this.myMaterialWidthLbl.AutoSize = true;
            this.myMaterialWidthLbl.BackColor = System.Drawing.Color.Black;
            this.myMaterialWidthLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.myMaterialWidthLbl.ForeColor = System.Drawing.Color.White;
            this.myMaterialWidthLbl.Bold = false;
            this.myMaterialWidthLbl.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
            this.myMaterialWidthLbl.Location = new System.Drawing.Point(9, 40);
            this.myMaterialWidthLbl.Text = "";
            this.myMaterialWidthLbl.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.myMaterialWidthLbl.Name = "myMaterialWidthLbl";
            this.myMaterialWidthLbl.Size = new System.Drawing.Size(50, 15);
            this.myMaterialWidthLbl.TabIndex = 8;
            this.myMaterialWidthLbl.Tag = "-";
            this.myMaterialWidthLbl.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myMaterialWidthLbl.UseMnemonic = false;
            this.myMaterialWidthLbl.Style = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Black;
            // 
            // myMaterialHeightLbl
            // 
            this.myMaterialHeightLbl.AutoSize = true;
            this.myMaterialHeightLbl.BackColor = System.Drawing.Color.Black;
            this.myMaterialHeightLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.myMaterialHeightLbl.ForeColor = System.Drawing.Color.White;
            this.myMaterialHeightLbl.Bold = false;
            this.myMaterialHeightLbl.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
            this.myMaterialHeightLbl.Location = new System.Drawing.Point(9, 21);
            this.myMaterialHeightLbl.Text = "";
            this.myMaterialHeightLbl.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.myMaterialHeightLbl.Name = "myMaterialHeightLbl";
            this.myMaterialHeightLbl.Size = new System.Drawing.Size(50, 15);
            this.myMaterialHeightLbl.TabIndex = 9;
            this.myMaterialHeightLbl.Tag = "-";
            this.myMaterialHeightLbl.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myMaterialHeightLbl.UseMnemonic = false;
            this.myMaterialHeightLbl.Style = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Black;
            // 
            // myLocationGB
            // 
            this.myLocationGB.AutoSize = true;
            this.myLocationGB.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.myLocationGB.BackColor = System.Drawing.Color.Black;
            this.myLocationGB.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.myMainTableLayout.SetColumnSpan(this.myLocationGB, 2);
            this.myLocationGB.Controls.Add(this.tableLayoutPanel2);
            this.myLocationGB.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.myLocationGB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myLocationGB.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.myLocationGB.ForeColor = System.Drawing.Color.White;
            this.myLocationGB.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(157)))), ((int)(((byte)(185)))));
            this.myLocationGB.ShowHeader = true;
            this.myLocationGB.Location = new System.Drawing.Point(5, 113);
            this.myLocationGB.Text = " ";
            this.myLocationGB.Margin = new System.Windows.Forms.Padding(5);
            this.myLocationGB.Name = "myLocationGB";
            this.myLocationGB.Size = new System.Drawing.Size(539, 248);
            this.myLocationGB.TabIndex = 1;
            this.myLocationGB.TabStop = false;
            this.myLocationGB.Style = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Black;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.cProLabel1, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.myCorners, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this.labelPosition, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.cProLineControl1, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel4, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.myAngle, 1, 3);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 19);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 4;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.Size = new System.Drawing.Size(533, 226);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // cProLabel1
            // 
            this.cProLabel1.AutoSize = true;
            this.cProLabel1.BackColor = System.Drawing.Color.Black;
            this.cProLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cProLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.cProLabel1.ForeColor = System.Drawing.Color.White;
            this.cProLabel1.Bold = true;
            this.cProLabel1.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
            this.cProLabel1.Location = new System.Drawing.Point(3, 210);
            this.cProLabel1.Text = "Angle:";
            this.cProLabel1.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
            this.cProLabel1.Name = "cProLabel1";
            this.cProLabel1.Size = new System.Drawing.Size(1, 15);
            this.cProLabel1.TabIndex = 25;
            this.cProLabel1.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.cProLabel1.UseMnemonic = false;
            this.cProLabel1.Style = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Black;
            // 
            // myCorners
            // 
            this.myCorners.AutoSize = true;
            this.myCorners.BackColor = System.Drawing.Color.Black;
            this.myCorners.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.myCorners.ForeColor = System.Drawing.Color.White;
            this.myCorners.Bold = false;
            this.myCorners.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
            this.myCorners.Location = new System.Drawing.Point(9, 193);
            this.myCorners.Text = "-";
            this.myCorners.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
            this.myCorners.MaximumSize = new System.Drawing.Size(239, 0);
            this.myCorners.Name = "myCorners";
            this.myCorners.Size = new System.Drawing.Size(239, 15);
            this.myCorners.TabIndex = 20;
            this.myCorners.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myCorners.UseMnemonic = false;
            this.myCorners.Style = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Black;
            // 
            // labelPosition
            // 
            this.labelPosition.AutoSize = true;
            this.labelPosition.BackColor = System.Drawing.Color.Black;
            this.labelPosition.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelPosition.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.labelPosition.ForeColor = System.Drawing.Color.White;
            this.labelPosition.Bold = true;
            this.labelPosition.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
            this.labelPosition.Location = new System.Drawing.Point(3, 193);
            this.labelPosition.Text = "Position:";
            this.labelPosition.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
            this.labelPosition.Name = "labelPosition";
            this.labelPosition.Size = new System.Drawing.Size(1, 15);
            this.labelPosition.TabIndex = 19;
            this.labelPosition.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelPosition.UseMnemonic = false;
            this.labelPosition.Style = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Black;
            // 
            // cProLineControl1
            // 
            this.cProLineControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cProLineControl1.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel2.SetColumnSpan(this.cProLineControl1, 2);
            this.cProLineControl1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(157)))), ((int)(((byte)(185)))));
            this.cProLineControl1.Location = new System.Drawing.Point(15, 181);
            this.cProLineControl1.Margin = new System.Windows.Forms.Padding(15, 1, 15, 1);
            this.cProLineControl1.Name = "cProLineControl1";
            this.cProLineControl1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.cProLineControl1.ForeColor = System.Drawing.Color.Gray;
            this.cProLineControl1.Size = new System.Drawing.Size(503, 10);
            this.cProLineControl1.TabIndex = 21;
            this.cProLineControl1.Tag = "-";
            this.cProLineControl1.Style = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Default;
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.AutoSize = true;
            this.tableLayoutPanel4.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel4.ColumnCount = 3;
            this.tableLayoutPanel2.SetColumnSpan(this.tableLayoutPanel4, 2);
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tableLayoutPanel4.Controls.Add(this.myUpperRightButton, 2, 0);
            this.tableLayoutPanel4.Controls.Add(this.labelMachineAction, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.myLowerLeftButton, 1, 0);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel4.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel4.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel4.MinimumSize = new System.Drawing.Size(460, 0);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 2;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(460, 180);
            this.tableLayoutPanel4.TabIndex = 24;
            // 
            // myUpperRightButton
            // 
            this.myUpperRightButton.AutoSize = true;
            this.myUpperRightButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.myUpperRightButton.BackColor = System.Drawing.Color.Black;
            this.myUpperRightButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.myUpperRightButton.ContourColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.myUpperRightButton.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.myUpperRightButton.FlatAppearance.BorderColor = System.Drawing.Color.Transparent;
            this.myUpperRightButton.FlatAppearance.BorderSize = 0;
            this.myUpperRightButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.myUpperRightButton.Font = new System.Drawing.Font("Wingdings", 9F);
            this.myUpperRightButton.ForeColor = System.Drawing.Color.White;
            this.myUpperRightButton.ToggledColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
            this.myUpperRightButton.Image = ((System.Drawing.Image)(resources.GetObject("myUpperRightButton.Image")));
            this.myUpperRightButton.UseVisualStyleBackColor = true;
            this.myUpperRightButton.Location = new System.Drawing.Point(405, 3);
            this.myUpperRightButton.Text = "";
            this.myUpperRightButton.Text = "";
            this.myUpperRightButton.Margin = new System.Windows.Forms.Padding(5, 3, 3, 3);
            this.myUpperRightButton.Name = "myUpperRightButton";
            this.myUpperRightButton.Padding = new System.Windows.Forms.Padding(3);
            this.myUpperRightButton.Size = new System.Drawing.Size(46, 44);
            this.myUpperRightButton.TabIndex = 19;
            this.myUpperRightButton.ThePushImage = GALDELIO.CPro2DBase.UI.ControlPush.PushImage.TeachHighCorner;
            this.myUpperRightButton.Toggleable = false;
            this.myUpperRightButton.Toggled = false;
            this.myUpperRightButton.Toggleable = false;
            this.myUpperRightButton.HighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.myUpperRightButton.ToolTipText = "";
            this.myUpperRightButton.TabStop = false;
            this.myUpperRightButton.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Black;
            this.myUpperRightButton.Click += new System.EventHandler(this.myUpperRightButton_Click);
            // 
            // labelMachineAction
            // 
            this.labelMachineAction.AutoSize = true;
            this.labelMachineAction.BackColor = System.Drawing.Color.Black;
            this.labelMachineAction.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.labelMachineAction.ForeColor = System.Drawing.Color.White;
            this.labelMachineAction.Bold = true;
            this.labelMachineAction.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
            this.labelMachineAction.Location = new System.Drawing.Point(3, 0);
            this.labelMachineAction.Text = "Machine action:";
            this.labelMachineAction.Name = "labelMachineAction";
            this.labelMachineAction.Size = new System.Drawing.Size(0, 15);
            this.labelMachineAction.TabIndex = 17;
            this.labelMachineAction.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelMachineAction.UseMnemonic = false;
            this.labelMachineAction.Style = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Black;
            // 
            // myLowerLeftButton
            // 
            this.myLowerLeftButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.myLowerLeftButton.AutoSize = true;
            this.myLowerLeftButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.myLowerLeftButton.BackColor = System.Drawing.Color.Black;
            this.myLowerLeftButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.myLowerLeftButton.ContourColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.myLowerLeftButton.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.myLowerLeftButton.FlatAppearance.BorderColor = System.Drawing.Color.Transparent;
            this.myLowerLeftButton.FlatAppearance.BorderSize = 0;
            this.myLowerLeftButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.myLowerLeftButton.Font = new System.Drawing.Font("Wingdings", 9F);
            this.myLowerLeftButton.ForeColor = System.Drawing.Color.White;
            this.myLowerLeftButton.ToggledColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
            this.myLowerLeftButton.Image = ((System.Drawing.Image)(resources.GetObject("myLowerLeftButton.Image")));
            this.myLowerLeftButton.UseVisualStyleBackColor = true;
            this.myLowerLeftButton.Location = new System.Drawing.Point(351, 3);
            this.myLowerLeftButton.Text = "";
            this.myLowerLeftButton.Text = "";
            this.myLowerLeftButton.Margin = new System.Windows.Forms.Padding(3, 3, 5, 3);
            this.myLowerLeftButton.Name = "myLowerLeftButton";
            this.myLowerLeftButton.Padding = new System.Windows.Forms.Padding(3);
            this.myLowerLeftButton.Size = new System.Drawing.Size(46, 44);
            this.myLowerLeftButton.TabIndex = 18;
            this.myLowerLeftButton.ThePushImage = GALDELIO.CPro2DBase.UI.ControlPush.PushImage.TeachLowCorner;
            this.myLowerLeftButton.Toggleable = false;
            this.myLowerLeftButton.Toggled = false;
            this.myLowerLeftButton.Toggleable = false;
            this.myLowerLeftButton.HighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.myLowerLeftButton.ToolTipText = "";
            this.myLowerLeftButton.TabStop = false;
            this.myLowerLeftButton.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Black;
            this.myLowerLeftButton.Click += new System.EventHandler(this.myLowerLeftButton_Click);
            // 
            // myAngle
            // 
            this.myAngle.AutoSize = true;
            this.myAngle.BackColor = System.Drawing.Color.Black;
            this.myAngle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.myAngle.ForeColor = System.Drawing.Color.White;
            this.myAngle.Bold = false;
            this.myAngle.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
            this.myAngle.Location = new System.Drawing.Point(9, 210);
            this.myAngle.Text = "";
            this.myAngle.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
            this.myAngle.Name = "myAngle";
            this.myAngle.Size = new System.Drawing.Size(28, 15);
            this.myAngle.TabIndex = 26;
            this.myAngle.Tag = "-";
            this.myAngle.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myAngle.UseMnemonic = false;
            this.myAngle.Style = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Black;
            // 
            // cProGroupBox1
            // 
            this.cProGroupBox1.AutoSize = true;
            this.cProGroupBox1.BackColor = System.Drawing.Color.Black;
            this.cProGroupBox1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.myMainTableLayout.SetColumnSpan(this.cProGroupBox1, 2);
            this.cProGroupBox1.Controls.Add(this.tableLayoutPanel3);
            this.cProGroupBox1.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.cProGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cProGroupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.cProGroupBox1.ForeColor = System.Drawing.Color.White;
            this.cProGroupBox1.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.cProGroupBox1.ShowHeader = true;
            this.cProGroupBox1.Location = new System.Drawing.Point(5, 371);
            this.cProGroupBox1.Text = " ";
            this.cProGroupBox1.Margin = new System.Windows.Forms.Padding(5);
            this.cProGroupBox1.Name = "cProGroupBox1";
            this.cProGroupBox1.Size = new System.Drawing.Size(539, 249);
            this.cProGroupBox1.TabIndex = 2;
            this.cProGroupBox1.TabStop = false;
            this.cProGroupBox1.Style = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Black;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.AutoSize = true;
            this.tableLayoutPanel3.ColumnCount = 2;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Controls.Add(this.mySurfaceLabel, 1, 2);
            this.tableLayoutPanel3.Controls.Add(this.cProLabel2, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.cProLineControl2, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel5, 0, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 19);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 3;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.Size = new System.Drawing.Size(533, 227);
            this.tableLayoutPanel3.TabIndex = 1;
            // 
            // mySurfaceLabel
            // 
            this.mySurfaceLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mySurfaceLabel.AutoSize = true;
            this.mySurfaceLabel.BackColor = System.Drawing.Color.Black;
            this.mySurfaceLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.mySurfaceLabel.ForeColor = System.Drawing.Color.White;
            this.mySurfaceLabel.Bold = false;
            this.mySurfaceLabel.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
            this.mySurfaceLabel.Location = new System.Drawing.Point(9, 211);
            this.mySurfaceLabel.Text = "";
            this.mySurfaceLabel.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
            this.mySurfaceLabel.Name = "mySurfaceLabel";
            this.mySurfaceLabel.Size = new System.Drawing.Size(521, 15);
            this.mySurfaceLabel.TabIndex = 20;
            this.mySurfaceLabel.Tag = "-";
            this.mySurfaceLabel.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.mySurfaceLabel.UseMnemonic = false;
            this.mySurfaceLabel.Style = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Black;
            // 
            // cProLabel2
            // 
            this.cProLabel2.AutoSize = true;
            this.cProLabel2.BackColor = System.Drawing.Color.Black;
            this.cProLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.cProLabel2.ForeColor = System.Drawing.Color.White;
            this.cProLabel2.Bold = true;
            this.cProLabel2.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
            this.cProLabel2.Location = new System.Drawing.Point(3, 211);
            this.cProLabel2.Text = "Surface:";
            this.cProLabel2.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
            this.cProLabel2.Name = "cProLabel2";
            this.cProLabel2.Size = new System.Drawing.Size(0, 15);
            this.cProLabel2.TabIndex = 19;
            this.cProLabel2.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.cProLabel2.UseMnemonic = false;
            this.cProLabel2.Style = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Black;
            // 
            // cProLineControl2
            // 
            this.cProLineControl2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cProLineControl2.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel3.SetColumnSpan(this.cProLineControl2, 2);
            this.cProLineControl2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(157)))), ((int)(((byte)(185)))));
            this.cProLineControl2.Location = new System.Drawing.Point(15, 199);
            this.cProLineControl2.Margin = new System.Windows.Forms.Padding(15, 1, 15, 1);
            this.cProLineControl2.Name = "cProLineControl2";
            this.cProLineControl2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.cProLineControl2.ForeColor = System.Drawing.Color.Gray;
            this.cProLineControl2.Size = new System.Drawing.Size(503, 10);
            this.cProLineControl2.TabIndex = 21;
            this.cProLineControl2.Tag = "-";
            this.cProLineControl2.Style = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Default;
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.AutoSize = true;
            this.tableLayoutPanel5.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel5.ColumnCount = 3;
            this.tableLayoutPanel3.SetColumnSpan(this.tableLayoutPanel5, 2);
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tableLayoutPanel5.Controls.Add(this.cProLabel3, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.myTeachOffsetButton, 2, 0);
            this.tableLayoutPanel5.Controls.Add(this.mySurfaceBtn, 1, 0);
            this.tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel5.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel5.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel5.MinimumSize = new System.Drawing.Size(460, 0);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.RowCount = 2;
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel5.Size = new System.Drawing.Size(460, 198);
            this.tableLayoutPanel5.TabIndex = 22;
            // 
            // cProLabel3
            // 
            this.cProLabel3.BackColor = System.Drawing.Color.Black;
            this.cProLabel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cProLabel3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.cProLabel3.ForeColor = System.Drawing.Color.White;
            this.cProLabel3.Bold = true;
            this.cProLabel3.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
            this.cProLabel3.Location = new System.Drawing.Point(3, 0);
            this.cProLabel3.Text = "Material position:";
            this.cProLabel3.Name = "cProLabel3";
            this.tableLayoutPanel5.SetRowSpan(this.cProLabel3, 2);
            this.cProLabel3.Size = new System.Drawing.Size(334, 198);
            this.cProLabel3.TabIndex = 0;
            this.cProLabel3.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.cProLabel3.UseMnemonic = false;
            this.cProLabel3.Style = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Black;
            // 
            // myTeachOffsetButton
            // 
            this.myTeachOffsetButton.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.myTeachOffsetButton.AutoSize = true;
            this.myTeachOffsetButton.BackColor = System.Drawing.Color.Black;
            this.myTeachOffsetButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.myTeachOffsetButton.ContourColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.myTeachOffsetButton.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.myTeachOffsetButton.FlatAppearance.BorderColor = System.Drawing.Color.Transparent;
            this.myTeachOffsetButton.FlatAppearance.BorderSize = 0;
            this.myTeachOffsetButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.myTeachOffsetButton.Font = new System.Drawing.Font("Wingdings", 9F);
            this.myTeachOffsetButton.ForeColor = System.Drawing.Color.White;
            this.myTeachOffsetButton.ToggledColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
            this.myTeachOffsetButton.Image = ((System.Drawing.Image)(resources.GetObject("myTeachOffsetButton.Image")));
            this.myTeachOffsetButton.UseVisualStyleBackColor = true;
            this.myTeachOffsetButton.Location = new System.Drawing.Point(408, 3);
            this.myTeachOffsetButton.Text = "";
            this.myTeachOffsetButton.Text = "";
            this.myTeachOffsetButton.Margin = new System.Windows.Forms.Padding(7, 3, 7, 3);
            this.myTeachOffsetButton.Name = "myTeachOffsetButton";
            this.myTeachOffsetButton.Padding = new System.Windows.Forms.Padding(3);
            this.myTeachOffsetButton.Size = new System.Drawing.Size(44, 36);
            this.myTeachOffsetButton.TabIndex = 2;
            this.myTeachOffsetButton.ThePushImage = GALDELIO.CPro2DBase.UI.ControlPush.PushImage.CameraHead;
            this.myTeachOffsetButton.Toggleable = false;
            this.myTeachOffsetButton.Toggled = false;
            this.myTeachOffsetButton.Toggleable = false;
            this.myTeachOffsetButton.HighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.myTeachOffsetButton.ToolTipText = "";
            this.myTeachOffsetButton.TabStop = false;
            this.myTeachOffsetButton.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Black;
            this.myTeachOffsetButton.Click += new System.EventHandler(this.myTeachOffsetButton_Click);
            // 
            // mySurfaceBtn
            // 
            this.mySurfaceBtn.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.mySurfaceBtn.AutoSize = true;
            this.mySurfaceBtn.BackColor = System.Drawing.Color.Black;
            this.mySurfaceBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.mySurfaceBtn.ContourColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.mySurfaceBtn.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.mySurfaceBtn.FlatAppearance.BorderColor = System.Drawing.Color.Transparent;
            this.mySurfaceBtn.FlatAppearance.BorderSize = 0;
            this.mySurfaceBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.mySurfaceBtn.Font = new System.Drawing.Font("Wingdings", 9F);
            this.mySurfaceBtn.ForeColor = System.Drawing.Color.White;
            this.mySurfaceBtn.ToggledColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
            this.mySurfaceBtn.Image = ((System.Drawing.Image)(resources.GetObject("mySurfaceBtn.Image")));
            this.mySurfaceBtn.UseVisualStyleBackColor = true;
            this.mySurfaceBtn.Location = new System.Drawing.Point(348, 3);
            this.mySurfaceBtn.Text = "";
            this.mySurfaceBtn.Text = "";
            this.mySurfaceBtn.Name = "mySurfaceBtn";
            this.mySurfaceBtn.Padding = new System.Windows.Forms.Padding(3);
            this.mySurfaceBtn.Size = new System.Drawing.Size(44, 44);
            this.mySurfaceBtn.TabIndex = 1;
            this.mySurfaceBtn.ThePushImage = GALDELIO.CPro2DBase.UI.ControlPush.PushImage.TeachSurface;
            this.mySurfaceBtn.Toggleable = false;
            this.mySurfaceBtn.Toggled = false;
            this.mySurfaceBtn.Toggleable = false;
            this.mySurfaceBtn.HighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.mySurfaceBtn.ToolTipText = "";
            this.mySurfaceBtn.TabStop = false;
            this.mySurfaceBtn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Black;
            this.mySurfaceBtn.Click += new System.EventHandler(this.mySurfaceBtn_Click);
            // 
            // FormMaterialPlacement
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(555, 700);
            this.Text = "Material Placement";
            this.MaximumSize = new System.Drawing.Size(555, 700);
            this.Name = "FormMaterialPlacement";
            this.Text = "Material Placement";
            this.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Black;
            this.myMainPanel.ResumeLayout(false);
            this.myMainPanel.PerformLayout();
            sideGroupBox.ResumeLayout(false);
            sideGroupBox.PerformLayout();
            this.tableLayoutPanel6.ResumeLayout(false);
            this.tableLayoutPanel6.PerformLayout();
            this.myMainTableLayout.ResumeLayout(false);
            this.myMainTableLayout.PerformLayout();
            this.myPropGB.ResumeLayout(false);
            this.myPropGB.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.myLocationGB.ResumeLayout(false);
            this.myLocationGB.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.cProGroupBox1.ResumeLayout(false);
            this.cProGroupBox1.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel5.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
