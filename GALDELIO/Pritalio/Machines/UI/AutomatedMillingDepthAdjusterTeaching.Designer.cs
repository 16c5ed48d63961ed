namespace GALDELIO.Pritalio.Machines.UI
{
  partial class AutomatedMillingDepthAdjusterTeaching
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
    private System.Windows.Forms.Button buttonSetUpper;
    private System.Windows.Forms.Button buttonMoveUpper;
    private System.Windows.Forms.Button buttonSetLower;
    private System.Windows.Forms.Button buttonMoveLower;
    private System.Windows.Forms.Button buttonTeachMicroCutter;
    private System.Windows.Forms.Button buttonTeachUni;
    private System.Windows.Forms.Button buttonTeachEndMill;
    private System.Windows.Forms.Button buttonSaveAndClose;
    private System.Windows.Forms.Button buttonSetCurrentAsNextLine;
    private System.Windows.Forms.PropertyGrid propertyGridParameters;
    private System.Windows.Forms.Button buttonAbort;
    private System.Windows.Forms.TextBox textBoxStatus;
    private System.Windows.Forms.Button buttonMoveDropDepth;
    private System.Windows.Forms.Button buttonMoveToPickUp;
    private System.Windows.Forms.Button buttonSetDropDepth;
    private System.Windows.Forms.Button buttonSetAsPickUpDepth;
    private System.Windows.Forms.Button buttonTeachZOffset25D;

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
      this.buttonSetUpper = new System.Windows.Forms.Button();
      this.buttonMoveUpper = new System.Windows.Forms.Button();
      this.buttonSetLower = new System.Windows.Forms.Button();
      this.buttonMoveLower = new System.Windows.Forms.Button();
      this.buttonTeachMicroCutter = new System.Windows.Forms.Button();
      this.buttonTeachUni = new System.Windows.Forms.Button();
      this.buttonTeachEndMill = new System.Windows.Forms.Button();
      this.buttonSaveAndClose = new System.Windows.Forms.Button();
      this.buttonSetCurrentAsNextLine = new System.Windows.Forms.Button();
      this.propertyGridParameters = new System.Windows.Forms.PropertyGrid();
      this.buttonAbort = new System.Windows.Forms.Button();
      this.textBoxStatus = new System.Windows.Forms.TextBox();
      this.buttonSetDropDepth = new System.Windows.Forms.Button();
      this.buttonSetAsPickUpDepth = new System.Windows.Forms.Button();
      this.buttonMoveToPickUp = new System.Windows.Forms.Button();
      this.buttonMoveDropDepth = new System.Windows.Forms.Button();
      this.buttonTeachZOffset25D = new System.Windows.Forms.Button();
      this.tableLayoutPanelMain.SuspendLayout();
      this.SuspendLayout();
      //
      // tableLayoutPanelMain
      //
      this.tableLayoutPanelMain.ColumnCount = 4;
      this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
      this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 6F));
      this.tableLayoutPanelMain.Controls.Add(this.buttonSetUpper, 1, 1);
      this.tableLayoutPanelMain.Controls.Add(this.buttonMoveUpper, 2, 1);
      this.tableLayoutPanelMain.Controls.Add(this.buttonSetLower, 1, 2);
      this.tableLayoutPanelMain.Controls.Add(this.buttonMoveLower, 2, 2);
      this.tableLayoutPanelMain.Controls.Add(this.buttonTeachMicroCutter, 1, 6);
      this.tableLayoutPanelMain.Controls.Add(this.buttonTeachUni, 1, 7);
      this.tableLayoutPanelMain.Controls.Add(this.buttonTeachEndMill, 1, 8);
      this.tableLayoutPanelMain.Controls.Add(this.buttonSaveAndClose, 2, 14);
      this.tableLayoutPanelMain.Controls.Add(this.buttonSetCurrentAsNextLine, 2, 12);
      this.tableLayoutPanelMain.Controls.Add(this.propertyGridParameters, 2, 6);
      this.tableLayoutPanelMain.Controls.Add(this.buttonAbort, 1, 10);
      this.tableLayoutPanelMain.Controls.Add(this.textBoxStatus, 1, 11);
      this.tableLayoutPanelMain.Controls.Add(this.buttonSetDropDepth, 1, 3);
      this.tableLayoutPanelMain.Controls.Add(this.buttonSetAsPickUpDepth, 1, 4);
      this.tableLayoutPanelMain.Controls.Add(this.buttonMoveToPickUp, 2, 4);
      this.tableLayoutPanelMain.Controls.Add(this.buttonMoveDropDepth, 2, 3);
      this.tableLayoutPanelMain.Controls.Add(this.buttonTeachZOffset25D, 1, 9);
      this.tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
      this.tableLayoutPanelMain.Name = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(92662);
      this.tableLayoutPanelMain.RowCount = 16;
      this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
      this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
      this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
      this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
      this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
      this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
      this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
      this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
      this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
      this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
      this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
      this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
      this.tableLayoutPanelMain.Size = new System.Drawing.Size(651, 585);
      this.tableLayoutPanelMain.TabIndex = 0;
      // 
      // buttonSetUpper
      // 
      this.buttonSetUpper.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
      this.buttonSetUpper.Location = new System.Drawing.Point(57, 8);
      this.buttonSetUpper.Name = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(92706);
      this.buttonSetUpper.Size = new System.Drawing.Size(216, 34);
      this.buttonSetUpper.TabIndex = 0;
      this.buttonSetUpper.Text = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(92738);
      this.buttonSetUpper.UseVisualStyleBackColor = true;
      // 
      // buttonMoveUpper
      // 
      this.buttonMoveUpper.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
      this.buttonMoveUpper.Location = new System.Drawing.Point(377, 8);
      this.buttonMoveUpper.Name = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(92818);
      this.buttonMoveUpper.Size = new System.Drawing.Size(216, 34);
      this.buttonMoveUpper.TabIndex = 1;
      this.buttonMoveUpper.Text = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(92852);
      this.buttonMoveUpper.UseVisualStyleBackColor = true;
      // 
      // buttonSetLower
      // 
      this.buttonSetLower.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
      this.buttonSetLower.Location = new System.Drawing.Point(57, 48);
      this.buttonSetLower.Name = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(92900);
      this.buttonSetLower.Size = new System.Drawing.Size(216, 34);
      this.buttonSetLower.TabIndex = 2;
      this.buttonSetLower.Text = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(92932);
      this.buttonSetLower.UseVisualStyleBackColor = true;
      // 
      // buttonMoveLower
      // 
      this.buttonMoveLower.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
      this.buttonMoveLower.Location = new System.Drawing.Point(377, 48);
      this.buttonMoveLower.Name = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(93012);
      this.buttonMoveLower.Size = new System.Drawing.Size(216, 34);
      this.buttonMoveLower.TabIndex = 3;
      this.buttonMoveLower.Text = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(93046);
      this.buttonMoveLower.UseVisualStyleBackColor = true;
      // 
      // buttonTeachMicroCutter
      // 
      this.buttonTeachMicroCutter.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
      this.buttonTeachMicroCutter.Location = new System.Drawing.Point(84, 188);
      this.buttonTeachMicroCutter.Name = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(93094);
      this.buttonTeachMicroCutter.Size = new System.Drawing.Size(161, 34);
      this.buttonTeachMicroCutter.TabIndex = 4;
      this.buttonTeachMicroCutter.Text = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(93142);
      this.buttonTeachMicroCutter.UseVisualStyleBackColor = true;
      // 
      // buttonTeachUni
      // 
      this.buttonTeachUni.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
      this.buttonTeachUni.Location = new System.Drawing.Point(84, 228);
      this.buttonTeachUni.Name = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(93182);
      this.buttonTeachUni.Size = new System.Drawing.Size(161, 34);
      this.buttonTeachUni.TabIndex = 5;
      this.buttonTeachUni.Text = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(93214);
      this.buttonTeachUni.UseVisualStyleBackColor = true;
      // 
      // buttonTeachEndMill
      // 
      this.buttonTeachEndMill.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
      this.buttonTeachEndMill.Location = new System.Drawing.Point(84, 268);
      this.buttonTeachEndMill.Name = "buttonTeachEndMill";
      this.buttonTeachEndMill.Size = new System.Drawing.Size(161, 34);
      this.buttonTeachEndMill.TabIndex = 6;
      this.buttonTeachEndMill.Text = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(93302);
      this.buttonTeachEndMill.UseVisualStyleBackColor = true;
      // 
      // buttonSaveAndClose
      // 
      this.buttonSaveAndClose.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
      this.buttonSaveAndClose.Location = new System.Drawing.Point(404, 542);
      this.buttonSaveAndClose.Name = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(93334);
      this.buttonSaveAndClose.Size = new System.Drawing.Size(161, 34);
      this.buttonSaveAndClose.TabIndex = 7;
      this.buttonSaveAndClose.Text = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(93374);
      this.buttonSaveAndClose.UseVisualStyleBackColor = true;
      // 
      // buttonSetCurrentAsNextLine
      // 
      this.buttonSetCurrentAsNextLine.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
      this.buttonSetCurrentAsNextLine.Location = new System.Drawing.Point(404, 482);
      this.buttonSetCurrentAsNextLine.Name = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(93406);
      this.buttonSetCurrentAsNextLine.Size = new System.Drawing.Size(161, 34);
      this.buttonSetCurrentAsNextLine.TabIndex = 8;
      this.buttonSetCurrentAsNextLine.Text = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(93462);
      this.buttonSetCurrentAsNextLine.UseVisualStyleBackColor = true;
      // 
      // propertyGridParameters
      // 
      this.propertyGridParameters.Dock = System.Windows.Forms.DockStyle.Fill;
      this.propertyGridParameters.HelpVisible = false;
      this.propertyGridParameters.Location = new System.Drawing.Point(328, 188);
      this.propertyGridParameters.Name = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(93558);
      this.tableLayoutPanelMain.SetRowSpan(this.propertyGridParameters, 6);
      this.propertyGridParameters.Size = new System.Drawing.Size(314, 288);
      this.propertyGridParameters.TabIndex = 9;
      // 
      // buttonAbort
      // 
      this.buttonAbort.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.buttonAbort.Location = new System.Drawing.Point(8, 348);
      this.buttonAbort.Name = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(93606);
      this.buttonAbort.Size = new System.Drawing.Size(314, 61);
      this.buttonAbort.TabIndex = 10;
      this.buttonAbort.Text = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(93632);
      this.buttonAbort.UseVisualStyleBackColor = true;
      // 
      // textBoxStatus
      // 
      this.textBoxStatus.Dock = System.Windows.Forms.DockStyle.Fill;
      this.textBoxStatus.Location = new System.Drawing.Point(8, 415);
      this.textBoxStatus.Multiline = true;
      this.textBoxStatus.Name = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(93682);
      this.textBoxStatus.ReadOnly = true;
      this.tableLayoutPanelMain.SetRowSpan(this.textBoxStatus, 4);
      this.textBoxStatus.ScrollBars = System.Windows.Forms.ScrollBars.Both;
      this.textBoxStatus.Size = new System.Drawing.Size(314, 161);
      this.textBoxStatus.TabIndex = 11;
      // 
      // buttonSetDropDepth
      // 
      this.buttonSetDropDepth.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
      this.buttonSetDropDepth.Location = new System.Drawing.Point(57, 88);
      this.buttonSetDropDepth.Name = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(93712);
      this.buttonSetDropDepth.Size = new System.Drawing.Size(216, 34);
      this.buttonSetDropDepth.TabIndex = 14;
      this.buttonSetDropDepth.Text = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(93752);
      this.buttonSetDropDepth.UseVisualStyleBackColor = true;
      // 
      // buttonSetAsPickUpDepth
      // 
      this.buttonSetAsPickUpDepth.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
      this.buttonSetAsPickUpDepth.Location = new System.Drawing.Point(57, 128);
      this.buttonSetAsPickUpDepth.Name = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(93818);
      this.buttonSetAsPickUpDepth.Size = new System.Drawing.Size(216, 34);
      this.buttonSetAsPickUpDepth.TabIndex = 15;
      this.buttonSetAsPickUpDepth.Text = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(93866);
      this.buttonSetAsPickUpDepth.UseVisualStyleBackColor = true;
      // 
      // buttonMoveToPickUp
      // 
      this.buttonMoveToPickUp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
      this.buttonMoveToPickUp.Location = new System.Drawing.Point(377, 128);
      this.buttonMoveToPickUp.Name = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(93938);
      this.buttonMoveToPickUp.Size = new System.Drawing.Size(216, 34);
      this.buttonMoveToPickUp.TabIndex = 13;
      this.buttonMoveToPickUp.Text = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(93978);
      this.buttonMoveToPickUp.UseVisualStyleBackColor = true;
      // 
      // buttonMoveDropDepth
      // 
      this.buttonMoveDropDepth.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
      this.buttonMoveDropDepth.Location = new System.Drawing.Point(377, 88);
      this.buttonMoveDropDepth.Name = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(94024);
      this.buttonMoveDropDepth.Size = new System.Drawing.Size(216, 34);
      this.buttonMoveDropDepth.TabIndex = 12;
      this.buttonMoveDropDepth.Text = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(94066);
      this.buttonMoveDropDepth.UseVisualStyleBackColor = true;
      // 
      // buttonTeachZOffset25D
      // 
      this.buttonTeachZOffset25D.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
      this.buttonTeachZOffset25D.Location = new System.Drawing.Point(84, 308);
      this.buttonTeachZOffset25D.Name = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(94106);
      this.buttonTeachZOffset25D.Size = new System.Drawing.Size(161, 34);
      this.buttonTeachZOffset25D.TabIndex = 16;
      this.buttonTeachZOffset25D.Text = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(94152);
      this.buttonTeachZOffset25D.UseVisualStyleBackColor = true;
      // 
      // AutomatedMillingDepthAdjusterTeaching
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(651, 585);
      this.Controls.Add(this.tableLayoutPanelMain);
      this.Name = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(94202);
      this.Text = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(94280);
      this.tableLayoutPanelMain.ResumeLayout(false);
      this.tableLayoutPanelMain.PerformLayout();
      this.ResumeLayout(false);

    }

    #endregion
  }
}
