using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;

namespace GALDELIO.Pritalio.UI
{
    partial class FormCreateCircle
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.myMainPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // myGeomControl
            // 
            this.myGeomControl.LayoutParameters = GeomLayoutParametes.LayerSelector | GeomLayoutParametes.CoordinatSystem | GeomLayoutParametes.CenterInput | GeomLayoutParametes.DiameterInput;
            this.myGeomControl.Location = new System.Drawing.Point(3, 21);
            this.myGeomControl.Size = new System.Drawing.Size(411, 80);
            // 
            // myMainPanel
            // 
            this.myMainPanel.Size = new System.Drawing.Size(489, 104);
            // 
            // myUserBtnPanel
            // 
            this.myUserBtnPanel.Location = new System.Drawing.Point(489, 78);
            this.myUserBtnPanel.Size = new System.Drawing.Size(184, 26);
            // 
            // myBaseMainPanel
            // 
            this.myBaseMainPanel.Size = new System.Drawing.Size(673, 130);
            // 
            // FormCreateCircle
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(700, 140);
            this.MaximumSize = new System.Drawing.Size(900, 140);
            this.Name = "FormCreateCircle";
            this.Text = "FRM_CREATE_CIRCLE";
            this.myMainPanel.ResumeLayout(false);
            this.myMainPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
