using GALDELIO.CPro2DBase.UI;
namespace GALDELIO.Pritalio.UI
{
    partial class FormCreateMillingCurve
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;



        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing ) {
            if ( disposing && ( components != null ) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }


        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.myMainPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // myGeomControl
            // 
            this.myGeomControl.LayoutParameters = ((GALDELIO.CPro2DBase.UI.GeomLayoutParametes)((((((GALDELIO.CPro2DBase.UI.GeomLayoutParametes.LayerSelector | GALDELIO.CPro2DBase.UI.GeomLayoutParametes.PhaseSelector) 
            | GALDELIO.CPro2DBase.UI.GeomLayoutParametes.ToolSelector) 
            | GALDELIO.CPro2DBase.UI.GeomLayoutParametes.CoordinatSystem) 
            | GALDELIO.CPro2DBase.UI.GeomLayoutParametes.StartPointInput) 
            | GALDELIO.CPro2DBase.UI.GeomLayoutParametes.ElementType)));
            this.myGeomControl.Size = new System.Drawing.Size(460, 264);
            // 
            // myMainPanel
            // 
            this.myMainPanel.Size = new System.Drawing.Size(460, 264);
            // 
            // myUserBtnPanel
            // 
            this.myUserBtnPanel.Location = new System.Drawing.Point(460, 78);
            // 
            // myBaseMainPanel
            // 
            this.myBaseMainPanel.Size = new System.Drawing.Size(644, 290);
            // 
            // FormCreateMillingCurve
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(650, 300);
            this.LocKey = "FRM_CREATE_MILLING_CURVE";
            this.Name = "FormCreateMillingCurve";
            this.myMainPanel.ResumeLayout(false);
            this.myMainPanel.PerformLayout();
            this.ResumeLayout(false);

        }


        #endregion
    }
}
