#pragma warning disable 1591
namespace GALDELIO.Core.ToolLibrary
{
    using GALDELIO.Core.UI.Common.CoreResources;
    using GALDELIO.Core.UI.Common.CoreResources.Controls;
    using GALDELIO.Core.Utility;

    internal partial class FormAddTool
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.myComboTools = new CProComboBox();
            this.m_ListBoxMaterials = new CProCheckedListBox();
            this.myLblSelectTool = new CProLabel();
            this.m_lbSelectMaterial = new CProLabel();
            this.myMainLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.myLblSelectType = new CProLabel();
            this.myLblInputName = new CProLabel();
            this.myLblToolDiam = new CProLabel();
            this.myTextToolName = new CProTextBox();
            this.mySpinToolDiam = new CProNumericUpDown();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.myCloseBtn = new CProButton();
            this.myAddBtn = new CProButton();
            this.myLblToolDescr = new CProLabel();
            this.myTextToolDescr = new CProRichTextBox();
            this.myLblBaseTool = new CProLabel();
            this.myComboBaseTool = new CProComboBox();
            this.myComboToolType = new CProComboBox();
            this.myBaseMainPanel.SuspendLayout();
            this.myMainLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mySpinToolDiam)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // myBaseMainPanel
            // 
            this.myBaseMainPanel.Controls.Add(this.myMainLayoutPanel);
            this.myBaseMainPanel.Size = new System.Drawing.Size(427, 380);
            // 
            // myComboTools
            // 
            this.myComboTools.BackColor = System.Drawing.Color.White;
            this.myComboTools.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myComboTools.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.myComboTools.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.myComboTools.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myComboTools.ForeColor = System.Drawing.Color.Black;
            this.myComboTools.FormattingEnabled = true;
            this.myComboTools.Location = new System.Drawing.Point(172, 3);
            this.myComboTools.Margin = new System.Windows.Forms.Padding(12, 3, 12, 3);
            this.myComboTools.Name = "myComboTools";
            this.myComboTools.Size = new System.Drawing.Size(243, 23);
            this.myComboTools.Sorted = true;
            this.myComboTools.TabIndex = 0;
            this.myComboTools.VisualTheme = StyleTheme.Light;
            this.myComboTools.SelectedIndexChanged += new System.EventHandler(this.onToolsChanged);
            // 
            // m_ListBoxMaterials
            // 
            this.m_ListBoxMaterials.BackColor = System.Drawing.Color.White;
            this.m_ListBoxMaterials.CheckOnClick = true;
            this.m_ListBoxMaterials.DisableUnchecks = false;
            this.m_ListBoxMaterials.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_ListBoxMaterials.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.m_ListBoxMaterials.ForeColor = System.Drawing.SystemColors.ControlText;
            this.m_ListBoxMaterials.FormattingEnabled = true;
            this.m_ListBoxMaterials.Location = new System.Drawing.Point(172, 242);
            this.m_ListBoxMaterials.Margin = new System.Windows.Forms.Padding(12, 3, 12, 3);
            this.m_ListBoxMaterials.Name = "m_ListBoxMaterials";
            this.m_ListBoxMaterials.Size = new System.Drawing.Size(243, 40);
            this.m_ListBoxMaterials.TabIndex = 3;
            this.m_ListBoxMaterials.VisualTheme = StyleTheme.Light;
            this.m_ListBoxMaterials.SelectedIndexChanged += new System.EventHandler(this.onMaterialItemChanged);
            // 
            // myLblSelectTool
            // 
            this.myLblSelectTool.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.myLblSelectTool.AutoSize = true;
            this.myLblSelectTool.BackColor = System.Drawing.Color.Transparent;
            this.myLblSelectTool.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myLblSelectTool.ForeColor = System.Drawing.Color.Black;
            this.myLblSelectTool.IsLocalizable = true;
            this.myLblSelectTool.LabelType = default(LabelType);
            this.myLblSelectTool.Location = new System.Drawing.Point(39, 3);
            this.myLblSelectTool.Margin = new System.Windows.Forms.Padding(3);
            this.myLblSelectTool.Name = "myLblSelectTool";
            this.myLblSelectTool.Size = new System.Drawing.Size(118, 20);
            this.myLblSelectTool.TabIndex = 9;
            this.myLblSelectTool.LocKey = "select-tool";
            this.myLblSelectTool.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.myLblSelectTool.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myLblSelectTool.UseScrollBar = false;
            this.myLblSelectTool.VisualTheme = StyleTheme.Light;
            // 
            // m_lbSelectMaterial
            // 
            this.m_lbSelectMaterial.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lbSelectMaterial.AutoSize = true;
            this.m_lbSelectMaterial.BackColor = System.Drawing.Color.Transparent;
            this.m_lbSelectMaterial.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.m_lbSelectMaterial.ForeColor = System.Drawing.Color.Black;
            this.m_lbSelectMaterial.IsLocalizable = true;
            this.m_lbSelectMaterial.LabelType = default(LabelType);
            this.m_lbSelectMaterial.Location = new System.Drawing.Point(8, 242);
            this.m_lbSelectMaterial.Margin = new System.Windows.Forms.Padding(3);
            this.m_lbSelectMaterial.Name = "m_lbSelectMaterial";
            this.m_lbSelectMaterial.Size = new System.Drawing.Size(149, 20);
            this.m_lbSelectMaterial.TabIndex = 10;
            this.m_lbSelectMaterial.LocKey = "select-material";
            this.m_lbSelectMaterial.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.m_lbSelectMaterial.UseScrollBar = false;
            this.m_lbSelectMaterial.VisualTheme = StyleTheme.Light;
            // 
            // myMainLayoutPanel
            // 
            this.myMainLayoutPanel.AutoSize = true;
            this.myMainLayoutPanel.ColumnCount = 2;
            this.myMainLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.myMainLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.myMainLayoutPanel.Controls.Add(this.myComboTools, 1, 0);
            this.myMainLayoutPanel.Controls.Add(this.myLblSelectTool, 0, 0);
            this.myMainLayoutPanel.Controls.Add(this.myLblSelectType, 0, 1);
            this.myMainLayoutPanel.Controls.Add(this.myLblInputName, 0, 2);
            this.myMainLayoutPanel.Controls.Add(this.myLblToolDiam, 0, 4);
            this.myMainLayoutPanel.Controls.Add(this.myTextToolName, 1, 2);
            this.myMainLayoutPanel.Controls.Add(this.mySpinToolDiam, 1, 4);
            this.myMainLayoutPanel.Controls.Add(this.flowLayoutPanel1, 0, 7);
            this.myMainLayoutPanel.Controls.Add(this.m_ListBoxMaterials, 1, 6);
            this.myMainLayoutPanel.Controls.Add(this.m_lbSelectMaterial, 0, 6);
            this.myMainLayoutPanel.Controls.Add(this.myLblToolDescr, 0, 3);
            this.myMainLayoutPanel.Controls.Add(this.myTextToolDescr, 1, 3);
            this.myMainLayoutPanel.Controls.Add(this.myLblBaseTool, 0, 5);
            this.myMainLayoutPanel.Controls.Add(this.myComboBaseTool, 1, 5);
            this.myMainLayoutPanel.Controls.Add(this.myComboToolType, 1, 1);
            this.myMainLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myMainLayoutPanel.Location = new System.Drawing.Point(0, 26);
            this.myMainLayoutPanel.Name = "myMainLayoutPanel";
            this.myMainLayoutPanel.RowCount = 9;
            this.myMainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myMainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myMainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myMainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myMainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myMainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myMainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.myMainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myMainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.myMainLayoutPanel.Size = new System.Drawing.Size(427, 354);
            this.myMainLayoutPanel.TabIndex = 11;
            // 
            // myLblSelectType
            // 
            this.myLblSelectType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.myLblSelectType.AutoSize = true;
            this.myLblSelectType.BackColor = System.Drawing.Color.Transparent;
            this.myLblSelectType.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myLblSelectType.ForeColor = System.Drawing.Color.Black;
            this.myLblSelectType.IsLocalizable = true;
            this.myLblSelectType.LabelType = default(LabelType);
            this.myLblSelectType.Location = new System.Drawing.Point(42, 32);
            this.myLblSelectType.Margin = new System.Windows.Forms.Padding(3);
            this.myLblSelectType.Name = "myLblSelectType";
            this.myLblSelectType.Size = new System.Drawing.Size(115, 20);
            this.myLblSelectType.TabIndex = 16;
            this.myLblSelectType.LocKey = "select-tool-type";
            this.myLblSelectType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.myLblSelectType.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myLblSelectType.UseScrollBar = false;
            this.myLblSelectType.VisualTheme = StyleTheme.Light;
            // 
            // myLblInputName
            // 
            this.myLblInputName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.myLblInputName.AutoSize = true;
            this.myLblInputName.BackColor = System.Drawing.Color.Transparent;
            this.myLblInputName.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myLblInputName.ForeColor = System.Drawing.Color.Black;
            this.myLblInputName.IsLocalizable = true;
            this.myLblInputName.LabelType = default(LabelType);
            this.myLblInputName.Location = new System.Drawing.Point(45, 61);
            this.myLblInputName.Margin = new System.Windows.Forms.Padding(3);
            this.myLblInputName.Name = "myLblInputName";
            this.myLblInputName.Size = new System.Drawing.Size(112, 20);
            this.myLblInputName.TabIndex = 17;
            this.myLblInputName.LocKey = "tool-name";
            this.myLblInputName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.myLblInputName.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myLblInputName.UseScrollBar = false;
            this.myLblInputName.VisualTheme = StyleTheme.Light;
            // 
            // myLblToolDiam
            // 
            this.myLblToolDiam.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.myLblToolDiam.AutoSize = true;
            this.myLblToolDiam.BackColor = System.Drawing.Color.Transparent;
            this.myLblToolDiam.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myLblToolDiam.ForeColor = System.Drawing.Color.Black;
            this.myLblToolDiam.IsLocalizable = true;
            this.myLblToolDiam.LabelType = default(LabelType);
            this.myLblToolDiam.Location = new System.Drawing.Point(51, 185);
            this.myLblToolDiam.Margin = new System.Windows.Forms.Padding(3);
            this.myLblToolDiam.Name = "myLblToolDiam";
            this.myLblToolDiam.Size = new System.Drawing.Size(106, 20);
            this.myLblToolDiam.TabIndex = 18;
            this.myLblToolDiam.LocKey = "tool-diameter";
            this.myLblToolDiam.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.myLblToolDiam.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myLblToolDiam.UseScrollBar = false;
            this.myLblToolDiam.VisualTheme = StyleTheme.Light;
            // 
            // myTextToolName
            // 
            this.myTextToolName.BackColor = System.Drawing.Color.White;
            this.myTextToolName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myTextToolName.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myTextToolName.ForeColor = System.Drawing.Color.Black;
            this.myTextToolName.Location = new System.Drawing.Point(172, 61);
            this.myTextToolName.Margin = new System.Windows.Forms.Padding(12, 3, 12, 3);
            this.myTextToolName.Name = "myTextToolName";
            this.myTextToolName.Size = new System.Drawing.Size(243, 22);
            this.myTextToolName.TabIndex = 21;
            this.myTextToolName.VisualTheme = StyleTheme.Light;
            this.myTextToolName.TextChanged += new System.EventHandler(this.onCustomToolNameChanged);
            // 
            // mySpinToolDiam
            // 
            this.mySpinToolDiam.BackColor = System.Drawing.Color.White;
            this.mySpinToolDiam.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mySpinToolDiam.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.mySpinToolDiam.ForeColor = System.Drawing.Color.Black;
            this.mySpinToolDiam.Increment = 0.1D;
            this.mySpinToolDiam.Location = new System.Drawing.Point(172, 185);
            this.mySpinToolDiam.Margin = new System.Windows.Forms.Padding(12, 3, 12, 3);
            this.mySpinToolDiam.Maximum = 10D;
            this.mySpinToolDiam.MeasureType = MeasureType.Length;
            this.mySpinToolDiam.Minimum = 0.001D;
            this.mySpinToolDiam.Name = "mySpinToolDiam";
            this.mySpinToolDiam.Size = new System.Drawing.Size(243, 22);
            this.mySpinToolDiam.TabIndex = 22;
            this.mySpinToolDiam.SuffixNotation = null;
            this.mySpinToolDiam.UserValue = 0.1D;
            this.mySpinToolDiam.VisualTheme = StyleTheme.Light;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.flowLayoutPanel1.AutoSize = true;
            this.myMainLayoutPanel.SetColumnSpan(this.flowLayoutPanel1, 2);
            this.flowLayoutPanel1.Controls.Add(this.myCloseBtn);
            this.flowLayoutPanel1.Controls.Add(this.myAddBtn);
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(127, 291);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(300, 43);
            this.flowLayoutPanel1.TabIndex = 24;
            // 
            // myCloseBtn
            // 
            this.myCloseBtn.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.myCloseBtn.AutoSize = true;
            this.myCloseBtn.BackColor = System.Drawing.Color.Transparent;
            this.myCloseBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.myCloseBtn.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.myCloseBtn.FillColor = System.Drawing.Color.White;
            this.myCloseBtn.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myCloseBtn.ForeColor = System.Drawing.Color.Black;
            this.myCloseBtn.GradientBottom = System.Drawing.Color.FromArgb(165, 165, 165);
            this.myCloseBtn.GradientTop = System.Drawing.Color.FromArgb(222, 222, 222);
            this.myCloseBtn.IsLocalizable = true;
            this.myCloseBtn.Location = new System.Drawing.Point(175, 7);
            this.myCloseBtn.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
            this.myCloseBtn.Name = "myCloseBtn";
            this.myCloseBtn.Padding = new System.Windows.Forms.Padding(1);
            this.myCloseBtn.PrimaryButton = false;
            this.myCloseBtn.Size = new System.Drawing.Size(120, 29);
            this.myCloseBtn.SizePolicy = CProButtonStdWidth.Width120;
            this.myCloseBtn.TabIndex = 4;
            this.myCloseBtn.LocKey = "close";
            this.myCloseBtn.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myCloseBtn.UseVisualStyleBackColor = false;
            this.myCloseBtn.VisualTheme = StyleTheme.Light;
            this.myCloseBtn.Click += new System.EventHandler(this.onCloseBtnClick);
            // 
            // myAddBtn
            // 
            this.myAddBtn.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.myAddBtn.AutoSize = true;
            this.myAddBtn.BackColor = System.Drawing.Color.Transparent;
            this.myAddBtn.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.myAddBtn.FillColor = System.Drawing.Color.White;
            this.myAddBtn.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myAddBtn.ForeColor = System.Drawing.Color.White;
            this.myAddBtn.GradientBottom = System.Drawing.Color.FromArgb(22, 79, 142);
            this.myAddBtn.GradientTop = System.Drawing.Color.FromArgb(0, 157, 224);
            this.myAddBtn.IsLocalizable = true;
            this.myAddBtn.Location = new System.Drawing.Point(5, 7);
            this.myAddBtn.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
            this.myAddBtn.Name = "myAddBtn";
            this.myAddBtn.Padding = new System.Windows.Forms.Padding(1);
            this.myAddBtn.PrimaryButton = true;
            this.myAddBtn.Size = new System.Drawing.Size(160, 29);
            this.myAddBtn.SizePolicy = CProButtonStdWidth.Width160;
            this.myAddBtn.TabIndex = 5;
            this.myAddBtn.LocKey = "add";
            this.myAddBtn.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myAddBtn.UseVisualStyleBackColor = false;
            this.myAddBtn.VisualTheme = StyleTheme.Light;
            this.myAddBtn.Click += new System.EventHandler(this.onAddToolClicked);
            // 
            // myLblToolDescr
            // 
            this.myLblToolDescr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.myLblToolDescr.AutoSize = true;
            this.myLblToolDescr.BackColor = System.Drawing.Color.Transparent;
            this.myLblToolDescr.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myLblToolDescr.ForeColor = System.Drawing.Color.Black;
            this.myLblToolDescr.IsLocalizable = true;
            this.myLblToolDescr.LabelType = default(LabelType);
            this.myLblToolDescr.Location = new System.Drawing.Point(3, 89);
            this.myLblToolDescr.Margin = new System.Windows.Forms.Padding(3);
            this.myLblToolDescr.Name = "myLblToolDescr";
            this.myLblToolDescr.Size = new System.Drawing.Size(154, 20);
            this.myLblToolDescr.TabIndex = 25;
            this.myLblToolDescr.LocKey = "tool-description";
            this.myLblToolDescr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.myLblToolDescr.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myLblToolDescr.UseScrollBar = false;
            this.myLblToolDescr.VisualTheme = StyleTheme.Light;
            // 
            // myTextToolDescr
            // 
            this.myTextToolDescr.BackColor = System.Drawing.Color.White;
            this.myTextToolDescr.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myTextToolDescr.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myTextToolDescr.ForeColor = System.Drawing.Color.Black;
            this.myTextToolDescr.Location = new System.Drawing.Point(172, 89);
            this.myTextToolDescr.Margin = new System.Windows.Forms.Padding(12, 3, 12, 3);
            this.myTextToolDescr.MinimumSize = new System.Drawing.Size(4, 80);
            this.myTextToolDescr.Name = "myTextToolDescr";
            this.myTextToolDescr.Size = new System.Drawing.Size(243, 90);
            this.myTextToolDescr.TabIndex = 26;
            this.myTextToolDescr.Text = "";
            this.myTextToolDescr.VisualTheme = StyleTheme.Light;
            // 
            // myLblBaseTool
            // 
            this.myLblBaseTool.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.myLblBaseTool.AutoSize = true;
            this.myLblBaseTool.BackColor = System.Drawing.Color.Transparent;
            this.myLblBaseTool.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myLblBaseTool.ForeColor = System.Drawing.Color.Black;
            this.myLblBaseTool.IsLocalizable = true;
            this.myLblBaseTool.LabelType = default(LabelType);
            this.myLblBaseTool.Location = new System.Drawing.Point(52, 213);
            this.myLblBaseTool.Margin = new System.Windows.Forms.Padding(3);
            this.myLblBaseTool.Name = "myLblBaseTool";
            this.myLblBaseTool.Size = new System.Drawing.Size(105, 20);
            this.myLblBaseTool.TabIndex = 19;
            this.myLblBaseTool.LocKey = "base-tool";
            this.myLblBaseTool.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.myLblBaseTool.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myLblBaseTool.UseScrollBar = false;
            this.myLblBaseTool.VisualTheme = StyleTheme.Light;
            // 
            // myComboBaseTool
            // 
            this.myComboBaseTool.BackColor = System.Drawing.Color.White;
            this.myComboBaseTool.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myComboBaseTool.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.myComboBaseTool.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.myComboBaseTool.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myComboBaseTool.ForeColor = System.Drawing.Color.Black;
            this.myComboBaseTool.FormattingEnabled = true;
            this.myComboBaseTool.Location = new System.Drawing.Point(172, 213);
            this.myComboBaseTool.Margin = new System.Windows.Forms.Padding(12, 3, 12, 3);
            this.myComboBaseTool.Name = "myComboBaseTool";
            this.myComboBaseTool.Size = new System.Drawing.Size(243, 23);
            this.myComboBaseTool.TabIndex = 23;
            this.myComboBaseTool.VisualTheme = StyleTheme.Light;
            this.myComboBaseTool.SelectedIndexChanged += new System.EventHandler(this.onBaseToolChanged);
            // 
            // myComboToolType
            // 
            this.myComboToolType.BackColor = System.Drawing.Color.White;
            this.myComboToolType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myComboToolType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.myComboToolType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.myComboToolType.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myComboToolType.ForeColor = System.Drawing.Color.Black;
            this.myComboToolType.FormattingEnabled = true;
            this.myComboToolType.Location = new System.Drawing.Point(172, 32);
            this.myComboToolType.Margin = new System.Windows.Forms.Padding(12, 3, 12, 3);
            this.myComboToolType.Name = "myComboToolType";
            this.myComboToolType.Size = new System.Drawing.Size(243, 23);
            this.myComboToolType.TabIndex = 20;
            this.myComboToolType.VisualTheme = StyleTheme.Light;
            this.myComboToolType.SelectedIndexChanged += new System.EventHandler(this.onToolTypeChanged);
            // 
            // FormAddTool
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(433, 390);
            this.Name = "FormAddTool";
            this.LocKey = "Dialog.AddTool";
            this.Load += new System.EventHandler(this.FormAddTool_Load);
            this.CloserPressed += new System.EventHandler<System.EventArgs>(this.onCloseBtnClick);
            this.myBaseMainPanel.ResumeLayout(false);
            this.myMainLayoutPanel.ResumeLayout(false);
            this.myMainLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mySpinToolDiam)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        internal CProComboBox myComboTools;
        internal CProCheckedListBox m_ListBoxMaterials;
        private CProLabel myLblSelectTool;
        private CProLabel m_lbSelectMaterial;
        private System.Windows.Forms.TableLayoutPanel myMainLayoutPanel;
        private CProLabel myLblSelectType;
        private CProLabel myLblInputName;
        private CProLabel myLblToolDiam;
        private CProLabel myLblBaseTool;
        private CProComboBox myComboToolType;
        private CProTextBox myTextToolName;
        private CProNumericUpDown mySpinToolDiam;
        private CProComboBox myComboBaseTool;
        private CProLabel myLblToolDescr;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private CProButton myCloseBtn;
        private CProButton myAddBtn;
        private CProRichTextBox myTextToolDescr;
    }
}
#pragma warning restore 1591
