/*
 * Builds the control's layout: a table docked to fill the control holds the drive-to-position
 * button beside the numeric position entry in the upper row, and the set-current-position and
 * interpolate buttons in the lower row. Layout is suspended while the children are added and
 * resumed at the end, and each button's Click is hooked to its handler.
 */
using GALDELIO.Core.UI.Common.CoreResources;
using Resources = GALDELIO.Pritalio.Machines.Properties.Resources;

namespace GALDELIO.Pritalio.Machines.UI
{
    partial class ManualToolHolderCheck
    {
        /// <summary> 
        /// Der erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            // Nothing here assigns components, so it stays null and this guard is what stops a
            // NullReferenceException.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            
            // The base call must run on both paths so the control's own handle and child controls
            // are released.
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanelControlMain = new System.Windows.Forms.TableLayoutPanel();
            this.buttonSetCurrentPosAsHolder = new System.Windows.Forms.Button();
            this.buttonInterpolate = new System.Windows.Forms.Button();
            this.numericUpDownPosition = new System.Windows.Forms.NumericUpDown();
            this.buttonMoveToPos = new System.Windows.Forms.Button();
            this.tableLayoutPanelControlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPosition)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanelControlMain
            // 
            this.tableLayoutPanelControlMain.ColumnCount = 4;
            this.tableLayoutPanelControlMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanelControlMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelControlMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelControlMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanelControlMain.Controls.Add(this.buttonInterpolate, 2, 2);
            this.tableLayoutPanelControlMain.Controls.Add(this.buttonMoveToPos, 1, 1);
            this.tableLayoutPanelControlMain.Controls.Add(this.buttonSetCurrentPosAsHolder, 1, 2);
            this.tableLayoutPanelControlMain.Controls.Add(this.numericUpDownPosition, 2, 1);
            this.tableLayoutPanelControlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelControlMain.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelControlMain.Name = "tableLayoutPanelControlMain";
            this.tableLayoutPanelControlMain.RowCount = 4;
            this.tableLayoutPanelControlMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanelControlMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelControlMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelControlMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanelControlMain.Size = new System.Drawing.Size(384, 301);
            this.tableLayoutPanelControlMain.TabIndex = 0;
            // 
            // buttonSetCurrentPosAsHolder
            // 
            this.buttonSetCurrentPosAsHolder.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.buttonSetCurrentPosAsHolder.Location = new System.Drawing.Point(8, 195);
            this.buttonSetCurrentPosAsHolder.Name = "buttonSetCurrentPosAsHolder";
            this.buttonSetCurrentPosAsHolder.Size = new System.Drawing.Size(181, 55);
            this.buttonSetCurrentPosAsHolder.TabIndex = 2;
            this.buttonSetCurrentPosAsHolder.Text = Resources.ToolSelection_SET_POSITION_AS_CURRENT;
            this.buttonSetCurrentPosAsHolder.UseVisualStyleBackColor = true;
            this.buttonSetCurrentPosAsHolder.Click += new System.EventHandler(this.buttonSetCurrentPosAsHolder_Click);
            // 
            // buttonInterpolate
            // 
            this.buttonInterpolate.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.buttonInterpolate.Location = new System.Drawing.Point(195, 202);
            this.buttonInterpolate.Name = "buttonInterpolate";
            this.buttonInterpolate.Size = new System.Drawing.Size(181, 40);
            this.buttonInterpolate.TabIndex = 3;
            this.buttonInterpolate.Text = Resources.Hmi_INTERPOLATE;
            this.buttonInterpolate.UseVisualStyleBackColor = true;
            this.buttonInterpolate.Click += new System.EventHandler(this.buttonInterpolate_Click);
            // 
            // numericUpDownPosition
            // 
            this.numericUpDownPosition.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.numericUpDownPosition.Location = new System.Drawing.Point(195, 67);
            this.numericUpDownPosition.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.numericUpDownPosition.Name = "numericUpDownPosition";
            this.numericUpDownPosition.Size = new System.Drawing.Size(181, 20);
            this.numericUpDownPosition.TabIndex = 0;
            // 
            // buttonMoveToPos
            // 
            this.buttonMoveToPos.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.buttonMoveToPos.Location = new System.Drawing.Point(8, 54);
            this.buttonMoveToPos.Name = "buttonMoveToPos";
            this.buttonMoveToPos.Size = new System.Drawing.Size(181, 47);
            this.buttonMoveToPos.TabIndex = 1;
            this.buttonMoveToPos.Text = Resources.ToolSelection_DRIVE_TO_POSITION;
            this.buttonMoveToPos.UseVisualStyleBackColor = true;
            this.buttonMoveToPos.Click += new System.EventHandler(this.buttonMoveToPos_Click);
            // 
            // ManualToolHolderCheck
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanelControlMain);
            this.Name = "ManualToolHolderCheck";
            this.Size = new System.Drawing.Size(384, 301);
            this.tableLayoutPanelControlMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPosition)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

	    /// <summary>
	    /// Columns and rows are 5 px, 50 %, 50 %, 5 px, so the four controls sit in the middle
	    /// cells. At width 384, each percent column gets (384 − 10) / 2 = 187 px, which a 181 px
	    /// button fills with 3 px margins on each side.
	    /// </summary>
	    private System.Windows.Forms.TableLayoutPanel tableLayoutPanelControlMain;
        private System.Windows.Forms.Button buttonSetCurrentPosAsHolder;
        private System.Windows.Forms.Button buttonInterpolate;
        /// <summary>
        /// Accepts holder numbers 0 to 30: the minimum is left at its default of 0 and the maximum
        /// is set to 30.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numericUpDownPosition;
        /// <summary>
        /// Shares the upper row with numericUpDownPosition, which sits to its right in column 2.
        /// </summary>
        private System.Windows.Forms.Button buttonMoveToPos;
	}
}
