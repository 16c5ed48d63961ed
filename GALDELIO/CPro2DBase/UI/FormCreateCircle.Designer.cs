using GALDELIO.Core.OCC.Common;
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.ToolLibrary;

namespace GALDELIO.CPro2DBase.UI
{
    partial class FormCreateCircle
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing == true && components != null)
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
            this.SuspendLayout();
            // 
            // myGeomControl
            // 
            this.myGeomControl.LayoutParameters = GeomLayoutParametes.LayerSelector | GeomLayoutParametes.CoordinatSystem | GeomLayoutParametes.CenterInput | GeomLayoutParametes.DiameterInput;
            this.myGeomControl.Size = new System.Drawing.Size(553, 94);
            // 
            // myMainPanel
            // 
            this.myMainPanel.Size = new System.Drawing.Size(559, 100);
            // 
            // myUserBtnPanel
            // 
            this.myUserBtnPanel.Size = new System.Drawing.Size(1, 39);
            // 
            // myBaseMainPanel
            // 
            this.myBaseMainPanel.Size = new System.Drawing.Size(559, 165);
            // 
            // FormCreateCircle
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(565, 175);
            this.LocKey = "IDD_INSERT_CIRCLE";
            this.MaximumSize = new System.Drawing.Size(600, 175);
            this.Name = "FormCreateCircle";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
