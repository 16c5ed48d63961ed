/*
 * Shows a modal choice among up to three kinds of tool to add, offering the dispense kind only
 * when the controller supports a dispenser. Each choice button carries DialogResult.OK, and its
 * click stores the matching kind in mySelectedMode, which the caller reads through SelectedMode
 * after the dialog closes.
 */
namespace GALDELIO.Core.ToolLibrary
{
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.Windows.Forms;
  
  using GALDELIO.Core.UI.Common.CoreResources;
  using GALDELIO.Core.UI.Common.CoreResources.Controls;
  using GALDELIO.Core.UI.Common.CoreResources.Forms;

  public class FormAddToolSelect : CProBaseForm
  {
    public FormAddToolSelect()
    {
      InitializeComponent();
    }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);

      myDispenseBtn.Visible = ControllerFormPritalio.SupportDispenser;

      if (ControllerFormPritalio.SupportDispenser)
      {
        this.Size = new Size(325, 310);
      }
      else
      {
        // Shrinks the form by the hidden button's row: a 65-pixel button with 6 pixels of margin
        // gives 310 - 71 = 239.
        this.Size = new Size(325, 310 - myDispenseBtn.Height - myDispenseBtn.Margin.Vertical);
      }
    }

    internal ToolTypeToAdd SelectedMode
    {
      get
      {
        return mySelectedMode;
      }
    }

    /// <summary>
    /// A sender matching no choice button leaves the previous selection unchanged.
    /// </summary>
    private void onChoiceBtnClick(object sender, EventArgs e)
    {
      if (sender == this.myDispenseBtn)
      {
        mySelectedMode = ToolTypeToAdd.DispenseTool;
      }
      else if (sender == this.myCustomBtn)
      {
        mySelectedMode = ToolTypeToAdd.CustomTool;
      }
      else if (sender == this.myStandardBtn)
      {
        mySelectedMode = ToolTypeToAdd.StandardTool;
      }
    }

    private void onCloserPressed(object sender, EventArgs e)
    {
      // Marks the result as Cancel so the caller does not read SelectedMode as a choice.
      this.DialogResult = DialogResult.Cancel;
      this.Close();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }

      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.tableLayoutPanel1 = new TableLayoutPanel();
      this.myStandardBtn = new CProCommandLink(this.components);
      this.myCustomBtn = new CProCommandLink(this.components);
      this.myDispenseBtn = new CProCommandLink(this.components);
      this.myCancelBtn = new CProButton();
      this.cProLabel1 = new CProLabel();
      this.myBaseMainPanel.SuspendLayout();
      this.tableLayoutPanel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // myBaseMainPanel
      // 
      this.myBaseMainPanel.Controls.Add(this.tableLayoutPanel1);
      this.myBaseMainPanel.Size = new System.Drawing.Size(319, 300);
      // 
      // tableLayoutPanel1
      // 
      this.tableLayoutPanel1.AutoSize = true;
      this.tableLayoutPanel1.ColumnCount = 1;
      this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
      this.tableLayoutPanel1.Controls.Add(this.myStandardBtn, 0, 1);
      this.tableLayoutPanel1.Controls.Add(this.myCustomBtn, 0, 2);
      this.tableLayoutPanel1.Controls.Add(this.myDispenseBtn, 0, 3);
      this.tableLayoutPanel1.Controls.Add(this.myCancelBtn, 0, 4);
      this.tableLayoutPanel1.Controls.Add(this.cProLabel1, 0, 0);
      this.tableLayoutPanel1.Dock = DockStyle.Fill;
      this.tableLayoutPanel1.Location = new Point(0, 26);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.RowCount = 5;
      this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
      this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 70F));
      this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 70F));
      this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
      this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
      this.tableLayoutPanel1.Size = new System.Drawing.Size(319, 274);
      this.tableLayoutPanel1.TabIndex = 0;
      // 
      // myStandardBtn
      // 
      this.myStandardBtn.AutoSizeMode = AutoSizeMode.GrowAndShrink;
      this.myStandardBtn.BackColor = System.Drawing.Color.White;
      this.myStandardBtn.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
      this.myStandardBtn.DescriptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
      this.myStandardBtn.Dock = DockStyle.Fill;
      this.myStandardBtn.LocKeyDescriptionText = "#FormAddToolSelect.StandardTool.Description";
      this.myStandardBtn.DialogResult = DialogResult.OK;
      this.myStandardBtn.DisableColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
      this.myStandardBtn.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.myStandardBtn.ForeColor = System.Drawing.Color.Black;
      this.myStandardBtn.HighlighColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
      this.myStandardBtn.LocKey = "#FormAddToolSelect.StandardTool";
      this.myStandardBtn.Location = new Point(3, 27);
      this.myStandardBtn.Name = "myStandardBtn";
      this.myStandardBtn.Size = new System.Drawing.Size(313, 64);
      this.myStandardBtn.TabIndex = 0;
      this.myStandardBtn.UseVisualStyleBackColor = false;
      this.myStandardBtn.VisualTheme = StyleTheme.Dark;
      this.myStandardBtn.Click += new System.EventHandler(this.onChoiceBtnClick);
      // 
      // myCustomBtn
      // 
      this.myCustomBtn.BackColor = System.Drawing.Color.White;
      this.myCustomBtn.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
      this.myCustomBtn.DescriptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
      this.myCustomBtn.Dock = DockStyle.Fill;
      this.myCustomBtn.LocKeyDescriptionText = "#FormAddToolSelect.CustomTool.Description";
      this.myCustomBtn.DialogResult = DialogResult.OK;
      this.myCustomBtn.DisableColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
      this.myCustomBtn.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.myCustomBtn.ForeColor = System.Drawing.Color.Black;
      this.myCustomBtn.HighlighColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
      this.myCustomBtn.LocKey = "#FormAddToolSelect.CustomTool";
      this.myCustomBtn.Location = new Point(3, 97);
      this.myCustomBtn.Name = "myCustomBtn";
      this.myCustomBtn.Size = new System.Drawing.Size(313, 64);
      this.myCustomBtn.TabIndex = 1;
      this.myCustomBtn.UseVisualStyleBackColor = false;
      this.myCustomBtn.VisualTheme = StyleTheme.Dark;
      this.myCustomBtn.Click += new System.EventHandler(this.onChoiceBtnClick);
      // 
      // myDispenseBtn
      // 
      this.myDispenseBtn.BackColor = System.Drawing.Color.White;
      this.myDispenseBtn.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
      this.myDispenseBtn.DescriptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
      this.myDispenseBtn.Dock = DockStyle.Fill;
      this.myDispenseBtn.LocKeyDescriptionText = "#FormAddToolSelect.DispenseTool.Description";
      this.myDispenseBtn.DialogResult = DialogResult.OK;
      this.myDispenseBtn.DisableColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
      this.myDispenseBtn.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.myDispenseBtn.ForeColor = System.Drawing.Color.Black;
      this.myDispenseBtn.HighlighColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
      this.myDispenseBtn.LocKey = "#FormAddToolSelect.DispenseTool";
      this.myDispenseBtn.Location = new Point(3, 167);
      this.myDispenseBtn.Name = "myDispenseBtn";
      this.myDispenseBtn.Size = new System.Drawing.Size(313, 65);
      this.myDispenseBtn.TabIndex = 2;
      this.myDispenseBtn.UseVisualStyleBackColor = false;
      this.myDispenseBtn.VisualTheme = StyleTheme.Dark;
      this.myDispenseBtn.Click += new System.EventHandler(this.onChoiceBtnClick);
      // 
      // myCancelBtn
      // 
      this.myCancelBtn.Anchor = AnchorStyles.Right;
      this.myCancelBtn.AutoSize = true;
      this.myCancelBtn.BackColor = System.Drawing.Color.Transparent;
      this.myCancelBtn.DialogResult = DialogResult.Cancel;
      this.myCancelBtn.DisableForeColor = Color.FromArgb(204, 204, 204);
      this.myCancelBtn.FillColor = System.Drawing.Color.White;
      this.myCancelBtn.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.myCancelBtn.ForeColor = System.Drawing.Color.Black;
      this.myCancelBtn.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
      this.myCancelBtn.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
      this.myCancelBtn.Location = new Point(196, 240);
      this.myCancelBtn.Name = "myCancelBtn";
      this.myCancelBtn.PrimaryButton = false;
      this.myCancelBtn.Size = new System.Drawing.Size(120, 29);
      this.myCancelBtn.SizePolicy = CProButtonStdWidth.Width120;
      this.myCancelBtn.TabIndex = 3;
      this.myCancelBtn.LocKey = "#UiCommon.Cancel";
      this.myCancelBtn.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myCancelBtn.UseVisualStyleBackColor = false;
      this.myCancelBtn.VisualTheme = StyleTheme.Dark;
      // 
      // cProLabel1
      // 
      this.cProLabel1.AutoSize = true;
      this.cProLabel1.BackColor = System.Drawing.Color.Transparent;
      this.cProLabel1.Dock = DockStyle.Fill;
      this.cProLabel1.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.cProLabel1.ForeColor = System.Drawing.Color.Black;
      this.cProLabel1.LabelType = LabelType.Heading1Normal;
      this.cProLabel1.Location = new Point(5, 5);
      this.cProLabel1.Margin = new Padding(5);
      this.cProLabel1.Name = "cProLabel1";
      this.cProLabel1.Size = new System.Drawing.Size(309, 14);
      this.cProLabel1.TabIndex = 4;
      this.cProLabel1.LocKey = "#FormAddTooSelect.Type";
      this.cProLabel1.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.cProLabel1.UseScrollBar = false;
      this.cProLabel1.VisualTheme = StyleTheme.Dark;
      // 
      // FormAddToolSelect
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.AutoSize = true;
      this.ClientSize = new System.Drawing.Size(325, 310);
      this.Name = "FormAddToolSelect";
      this.Resizable = false;
      this.LocKey = "#FormAddTool.Title";
      this.CloserPressed += new System.EventHandler<EventArgs>(this.onCloserPressed);
      this.myBaseMainPanel.ResumeLayout(false);
      this.myBaseMainPanel.PerformLayout();
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel1.PerformLayout();
      this.ResumeLayout(false);
    }

    #endregion

    /// <summary>
    /// Holds the enum's default value until a choice button is clicked.
    /// </summary>
    private ToolTypeToAdd mySelectedMode;

    private System.ComponentModel.IContainer components;
    private TableLayoutPanel tableLayoutPanel1;
    private CProCommandLink myStandardBtn;
    private CProCommandLink myCustomBtn;
    private CProCommandLink myDispenseBtn;
    private CProButton myCancelBtn;
    private CProLabel cProLabel1;
  } 
}
