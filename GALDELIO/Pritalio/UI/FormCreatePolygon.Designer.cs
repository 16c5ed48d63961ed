namespace GALDELIO.Pritalio.UI
{
    partial class FormCreatePolygon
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
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.myMainPanel.SuspendLayout();
            this.myUserBtnPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // myGeomControl
            // 
            this.myGeomControl.LayoutParameters = GALDELIO.Core.UI.Common.GeomLayoutParametes.LayerSelector | GALDELIO.Core.UI.Common.GeomLayoutParametes.CoordinatSystem | GALDELIO.Core.UI.Common.GeomLayoutParametes.StartPointInput | GALDELIO.Core.UI.Common.GeomLayoutParametes.ElementType;
            this.myGeomControl.Size = new System.Drawing.Size(463, 177);
            // 
            // myMainPanel
            // 
            this.myMainPanel.Size = new System.Drawing.Size(463, 177);
            // 
            // myBaseMainPanel
            // 
            this.myBaseMainPanel.Size = new System.Drawing.Size(647, 203);
            // 
            // FormCreatePolygon
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(650, 213);
            this.MaximumSize = new System.Drawing.Size(800, 213);
            this.Name = "FormCreatePolygon";
            this.myMainPanel.ResumeLayout(false);
            this.myMainPanel.PerformLayout();
            this.myUserBtnPanel.ResumeLayout(false);
            this.myUserBtnPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
