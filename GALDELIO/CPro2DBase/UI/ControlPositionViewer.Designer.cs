#pragma warning disable 1591
namespace GALDELIO.CPro2DBase.UI
{
    using GALDELIO.Core.UI.Common.CoreResources;
    using GALDELIO.Core.UI.Common.CoreResources.Controls;

    partial class ControlPositionViewer
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.myRpmTextLabel = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.myRpmLabel = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.myZTextLabel = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.myYTextLabel = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.myXTextLabel = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.myZPosLabel = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.myYPosLabel = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.myXPosLabel = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.SuspendLayout();
            // 
            // myRpmTextLabel
            // 
            this.myRpmTextLabel.BackColor = System.Drawing.Color.Transparent;
            this.myRpmTextLabel.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.myRpmTextLabel.ForeColor = System.Drawing.Color.Black;
            this.myRpmTextLabel.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
            this.myRpmTextLabel.Location = new System.Drawing.Point(0, 100);
            this.myRpmTextLabel.Name = "myRpmTextLabel";
            this.myRpmTextLabel.Size = new System.Drawing.Size(35, 23);
            this.myRpmTextLabel.TabIndex = 4;
            this.myRpmTextLabel.LocKey = "V:";
            this.myRpmTextLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myRpmTextLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.myRpmTextLabel.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Rounded3D;
            // 
            // myRpmLabel
            // 
            this.myRpmLabel.BackColor = System.Drawing.Color.Transparent;
            this.myRpmLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.myRpmLabel.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.myRpmLabel.ForeColor = System.Drawing.Color.Black;
            this.myRpmLabel.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
            this.myRpmLabel.Location = new System.Drawing.Point(35, 100);
            this.myRpmLabel.Name = "myRpmLabel";
            this.myRpmLabel.Size = new System.Drawing.Size(70, 23);
            this.myRpmLabel.TabIndex = 3;
            this.myRpmLabel.Text = "0";
            this.myRpmLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myRpmLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.myRpmLabel.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Rounded3D;
            // 
            // myZTextLabel
            // 
            this.myZTextLabel.BackColor = System.Drawing.Color.Transparent;
            this.myZTextLabel.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.myZTextLabel.ForeColor = System.Drawing.Color.Black;
            this.myZTextLabel.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
            this.myZTextLabel.Location = new System.Drawing.Point(15, 60);
            this.myZTextLabel.Name = "myZTextLabel";
            this.myZTextLabel.Size = new System.Drawing.Size(20, 23);
            this.myZTextLabel.TabIndex = 5;
            this.myZTextLabel.LocKey = "Z:";
            this.myZTextLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myZTextLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.myZTextLabel.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Rounded3D;
            // 
            // myYTextLabel
            // 
            this.myYTextLabel.BackColor = System.Drawing.Color.Transparent;
            this.myYTextLabel.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.myYTextLabel.ForeColor = System.Drawing.Color.Black;
            this.myYTextLabel.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
            this.myYTextLabel.Location = new System.Drawing.Point(15, 35);
            this.myYTextLabel.Name = "myYTextLabel";
            this.myYTextLabel.Size = new System.Drawing.Size(20, 23);
            this.myYTextLabel.TabIndex = 6;
            this.myYTextLabel.LocKey = "Y:";
            this.myYTextLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myYTextLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.myYTextLabel.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Rounded3D;
            // 
            // myXTextLabel
            // 
            this.myXTextLabel.BackColor = System.Drawing.Color.Transparent;
            this.myXTextLabel.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.myXTextLabel.ForeColor = System.Drawing.Color.Black;
            this.myXTextLabel.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
            this.myXTextLabel.Location = new System.Drawing.Point(15, 10);
            this.myXTextLabel.Name = "myXTextLabel";
            this.myXTextLabel.Size = new System.Drawing.Size(20, 23);
            this.myXTextLabel.TabIndex = 7;
            this.myXTextLabel.LocKey = "X:";
            this.myXTextLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myXTextLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.myXTextLabel.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Rounded3D;
            // 
            // myZPosLabel
            // 
            this.myZPosLabel.BackColor = System.Drawing.Color.Transparent;
            this.myZPosLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.myZPosLabel.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.myZPosLabel.ForeColor = System.Drawing.Color.Black;
            this.myZPosLabel.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
            this.myZPosLabel.Location = new System.Drawing.Point(35, 60);
            this.myZPosLabel.Name = "myZPosLabel";
            this.myZPosLabel.Size = new System.Drawing.Size(70, 23);
            this.myZPosLabel.TabIndex = 2;
            this.myZPosLabel.Text = "0";
            this.myZPosLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myZPosLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.myZPosLabel.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Rounded3D;
            // 
            // myYPosLabel
            // 
            this.myYPosLabel.BackColor = System.Drawing.Color.Transparent;
            this.myYPosLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.myYPosLabel.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.myYPosLabel.ForeColor = System.Drawing.Color.Black;
            this.myYPosLabel.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
            this.myYPosLabel.Location = new System.Drawing.Point(35, 35);
            this.myYPosLabel.Name = "myYPosLabel";
            this.myYPosLabel.Size = new System.Drawing.Size(70, 23);
            this.myYPosLabel.TabIndex = 1;
            this.myYPosLabel.Text = "0";
            this.myYPosLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myYPosLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.myYPosLabel.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Rounded3D;
            // 
            // myXPosLabel
            // 
            this.myXPosLabel.BackColor = System.Drawing.Color.Transparent;
            this.myXPosLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.myXPosLabel.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.myXPosLabel.ForeColor = System.Drawing.Color.Black;
            this.myXPosLabel.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
            this.myXPosLabel.Location = new System.Drawing.Point(35, 10);
            this.myXPosLabel.Name = "myXPosLabel";
            this.myXPosLabel.Size = new System.Drawing.Size(70, 23);
            this.myXPosLabel.TabIndex = 0;
            this.myXPosLabel.Text = "0";
            this.myXPosLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myXPosLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.myXPosLabel.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Rounded3D;
            // 
            // ControlPositionViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.myXTextLabel);
            this.Controls.Add(this.myYTextLabel);
            this.Controls.Add(this.myZTextLabel);
            this.Controls.Add(this.myRpmTextLabel);
            this.Controls.Add(this.myRpmLabel);
            this.Controls.Add(this.myZPosLabel);
            this.Controls.Add(this.myYPosLabel);
            this.Controls.Add(this.myXPosLabel);
            this.Name = "ControlPositionViewer";
            this.Size = new System.Drawing.Size(115, 130);
            this.ResumeLayout(false);

        }

        #endregion
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myXPosLabel;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myYPosLabel;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myZPosLabel;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myRpmLabel;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myXTextLabel;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myYTextLabel;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myZTextLabel;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myRpmTextLabel;
    }
}
#pragma warning restore 1591
