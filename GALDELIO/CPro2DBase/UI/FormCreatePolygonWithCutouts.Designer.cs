using System.Windows.Forms;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI.Common.CoreResources;
namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>
    /// dialog for creating a polygon with cutouts
    /// </summary>
    public class FormCreatePolygonWithCutouts : FormBooleanBase
    {
        public FormCreatePolygonWithCutouts()
        {
          InitializeComponent();
        }

        #region Methods

        #region Public methods

        /// <summary>
        /// property that returns the cutout checkbox status
        /// </summary>
        public bool KeepCutouts
        {
            get
            {
                return myKeepChk.Checked;
            }
        }

        /// <summary>
        /// initialises the dialog for the first time
        /// </summary>
        public override void InitDefault()
        {
            myKeepChk.Checked = false;
            base.InitDefault();
        }
        #endregion Public methods

        #region Non Public methods

        /// <summary>
        /// clean up any resources being used
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed.</param>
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

        /// <summary>
        /// initialise the dialog controls
        /// </summary>
        private void InitializeComponent()
        {
            this.myKeepChk = new global::GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox();
            this.myOptionsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // myInnerList
            // 
            this.myInnerList.Location = new global::System.Drawing.Point(23, 141);
            this.myInnerList.Size = new global::System.Drawing.Size(343, 132);
            // 
            // myOuterList
            // 
            this.myOuterList.Size = new global::System.Drawing.Size(343, 132);
            // 
            // myKeepChk
            // 
            this.myKeepChk.AutoSize = true;
            this.myKeepChk.BackColor = global::System.Drawing.Color.Transparent;
            this.myKeepChk.ButtonCheckedColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.myKeepChk.ButtonContourColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.myKeepChk.DisableForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.myKeepChk.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.myKeepChk.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.myKeepChk.ForeColor = global::System.Drawing.Color.Black;
            this.myKeepChk.GradientBottom = global::System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));
            this.myKeepChk.GradientTop = global::System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
            this.myKeepChk.LocKey = "TEXT_CreateCutout";
            this.myKeepChk.Location = new global::System.Drawing.Point(0, 0);
            this.myKeepChk.Margin = new global::System.Windows.Forms.Padding(2);
            this.myKeepChk.Name = "myKeepChk";
            this.myKeepChk.Size = new global::System.Drawing.Size(20, 19);
            this.myKeepChk.TabIndex = 0;
            this.myKeepChk.UseVisualStyleBackColor = false;
            this.myKeepChk.VisualTheme = global::GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Standard;
            // 
            // myInnerBtn
            // 
            this.myInnerBtn.Location = new global::System.Drawing.Point(3, 141);
            // 
            // myLabelsPanel
            // 
            this.myLabelsPanel.Location = new global::System.Drawing.Point(3, 279);
            this.myLabelsPanel.Size = new global::System.Drawing.Size(14, 26);
            // 
            // myOptionsPanel
            // 
            this.myOptionsPanel.Controls.Add(this.myKeepChk);
            this.myOptionsPanel.Location = new global::System.Drawing.Point(23, 279);
            this.myOptionsPanel.Margin = new global::System.Windows.Forms.Padding(3, 3, 3, 7);
            this.myOptionsPanel.Size = new global::System.Drawing.Size(343, 22);
            // 
            // myMainPanel
            // 
            this.myMainPanel.Location = new global::System.Drawing.Point(0, 0);
            this.myMainPanel.Size = new global::System.Drawing.Size(369, 308);
            // 
            // myUserBtnPanel
            // 
            this.myUserBtnPanel.Location = new global::System.Drawing.Point(0, 308);
            this.myBaseMainPanel.Size = new global::System.Drawing.Size(374, 373);
            // 
            // FormCreatePolygonWithCutouts
            // 
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new global::System.Drawing.Size(380, 383);
            this.LocKey = "TEXT_CreatePolygonWithCutout";
            this.Name = "FormCreatePolygonWithCutouts";
            this.myOptionsPanel.ResumeLayout(false);
            this.myOptionsPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Non Public methods
        #endregion Methods

        #region Fields
        /// <summary>
        /// required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// check box that concenrs the polygon cutouts
        /// </summary>
        private CProCheckBox myKeepChk;
        #endregion Fields
    }
}
