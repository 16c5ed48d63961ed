namespace GALDELIO.Pritalio.UI
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using GALDELIO.Core.UI.Common.CoreResources.Controls;

    partial class FormToolsRequired
    {        
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {            
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }        
        
        private void InitializeComponent()
        {
            this.myTLPBase = new System.Windows.Forms.TableLayoutPanel();
            this.myButtonClose = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
            this.myPanelHeadRight = new System.Windows.Forms.Panel();
            this.myHeaderReqToolsNum = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.myHeaderReqTools = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.myLiBoxReqTools = new System.Windows.Forms.ListBox();
            this.myTLPBase.SuspendLayout();
            this.myPanelHeadRight.SuspendLayout();
            this.myMainPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // myMainPanel
            // 
            this.myMainPanel.Controls.Add(this.myTLPBase);
            this.myMainPanel.Size = new System.Drawing.Size(772, 467);
            // 
            // myUserBtnPanel
            // 
            this.myUserBtnPanel.Location = new System.Drawing.Point(772, 233);
            // 
            // myBaseMainPanel
            // 
            this.myBaseMainPanel.Size = new System.Drawing.Size(772, 493);
            // 
            // myTLPBase
            // 
            this.myTLPBase.ColumnCount = 3;
            this.myTLPBase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.myTLPBase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.myTLPBase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.myTLPBase.Controls.Add(this.myLiBoxReqTools, 1, 2);
            this.myTLPBase.Controls.Add(this.myPanelHeadRight, 1, 1);
            this.myTLPBase.Controls.Add(this.myButtonClose, 1, 4);
            this.myTLPBase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myTLPBase.Location = new System.Drawing.Point(0, 0);
            this.myTLPBase.Margin = new System.Windows.Forms.Padding(0);
            this.myTLPBase.Name = "myTLPBase";
            this.myTLPBase.RowCount = 6;
            this.myTLPBase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.myTLPBase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.myTLPBase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.myTLPBase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.myTLPBase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.myTLPBase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.myTLPBase.Size = new System.Drawing.Size(772, 467);
            this.myTLPBase.TabIndex = 24;
            // 
            // myButtonClose
            // 
            this.myButtonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.myButtonClose.AutoSize = true;
            this.myButtonClose.BackColor = System.Drawing.Color.Transparent;
            this.myButtonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.myButtonClose.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.myButtonClose.FillColor = System.Drawing.Color.White;
            this.myButtonClose.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.myButtonClose.ForeColor = System.Drawing.Color.Black;
            this.myButtonClose.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.myButtonClose.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.myButtonClose.Location = new System.Drawing.Point(640, 422);
            this.myButtonClose.Margin = new System.Windows.Forms.Padding(0);
            this.myButtonClose.Name = "myButtonClose";
            this.myButtonClose.Padding = new System.Windows.Forms.Padding(1);
            this.myButtonClose.PrimaryButton = false;
            this.myButtonClose.Size = new System.Drawing.Size(120, 29);
            this.myButtonClose.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Width120;
            this.myButtonClose.TabIndex = 1;
            this.myButtonClose.LocKey = "Close";
            this.myButtonClose.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myButtonClose.UseVisualStyleBackColor = false;
            this.myButtonClose.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LayerHead;
            // 
            // myPanelHeadRight
            // 
            this.myPanelHeadRight.Controls.Add(this.myHeaderReqToolsNum);
            this.myPanelHeadRight.Controls.Add(this.myHeaderReqTools);
            this.myPanelHeadRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myPanelHeadRight.Location = new System.Drawing.Point(12, 16);
            this.myPanelHeadRight.Margin = new System.Windows.Forms.Padding(0);
            this.myPanelHeadRight.Name = "myPanelHeadRight";
            this.myPanelHeadRight.Size = new System.Drawing.Size(748, 37);
            this.myPanelHeadRight.TabIndex = 23;
            // 
            // myHeaderReqToolsNum
            // 
            this.myHeaderReqToolsNum.AutoSize = true;
            this.myHeaderReqToolsNum.BackColor = System.Drawing.Color.Transparent;
            this.myHeaderReqToolsNum.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.myHeaderReqToolsNum.ForeColor = System.Drawing.Color.Black;
            this.myHeaderReqToolsNum.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
            this.myHeaderReqToolsNum.Location = new System.Drawing.Point(0, 3);
            this.myHeaderReqToolsNum.Margin = new System.Windows.Forms.Padding(0);
            this.myHeaderReqToolsNum.Name = "myHeaderReqToolsNum";
            this.myHeaderReqToolsNum.Size = new System.Drawing.Size(73, 17);
            this.myHeaderReqToolsNum.TabIndex = 15;
            this.myHeaderReqToolsNum.LocKey = "Number";
            this.myHeaderReqToolsNum.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.myHeaderReqToolsNum.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myHeaderReqToolsNum.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LayerHead;
            // 
            // myHeaderReqTools
            // 
            this.myHeaderReqTools.AutoSize = true;
            this.myHeaderReqTools.BackColor = System.Drawing.Color.Transparent;
            this.myHeaderReqTools.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.myHeaderReqTools.ForeColor = System.Drawing.Color.Black;
            this.myHeaderReqTools.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
            this.myHeaderReqTools.Location = new System.Drawing.Point(76, 3);
            this.myHeaderReqTools.Margin = new System.Windows.Forms.Padding(0);
            this.myHeaderReqTools.Name = "myHeaderReqTools";
            this.myHeaderReqTools.Size = new System.Drawing.Size(179, 17);
            this.myHeaderReqTools.TabIndex = 14;
            this.myHeaderReqTools.LocKey = "Required Tools";
            this.myHeaderReqTools.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.myHeaderReqTools.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myHeaderReqTools.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LayerHead;
            // 
            // myLiBoxReqTools
            // 
            this.myLiBoxReqTools.BackColor = System.Drawing.Color.White;
            this.myLiBoxReqTools.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.myLiBoxReqTools.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.myLiBoxReqTools.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.myLiBoxReqTools.Location = new System.Drawing.Point(12, 53);
            this.myLiBoxReqTools.Margin = new System.Windows.Forms.Padding(0);
            this.myLiBoxReqTools.Name = "myLiBoxReqTools";
            this.myLiBoxReqTools.Size = new System.Drawing.Size(748, 327);
            this.myLiBoxReqTools.TabIndex = 3;
            this.myLiBoxReqTools.TabStop = false;
            this.myLiBoxReqTools.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.myLiBoxReqTools.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myLiBoxReqTools.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.myLiBoxReqTools_DrawItem);
            // 
            // FormToolsRequired
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.myButtonClose;
            this.ClientSize = new System.Drawing.Size(778, 503);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "";
            this.ShowDialogButtons = "";
            this.LocKey = "application.pritalio.view.apphint.name";
            this.myMainPanel.ResumeLayout(false);
            this.myTLPBase.ResumeLayout(false);
            this.myTLPBase.PerformLayout();
            this.myPanelHeadRight.ResumeLayout(false);
            this.myPanelHeadRight.PerformLayout();
            this.ResumeLayout(false);

        }

        private ListBox myLiBoxReqTools;        
        private Panel myPanelHeadRight;
        private CProLabel myHeaderReqTools;
        private CProLabel myHeaderReqToolsNum;                                      
        private CProButton myButtonClose;                
        private TableLayoutPanel myTLPBase;
    }
}
