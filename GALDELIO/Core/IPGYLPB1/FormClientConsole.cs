using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Client;

namespace GALDELIO.Core.IPGYLPB1
{
    /// <summary>
    /// This form can be used as the console for the client driver
    /// </summary>
    public class FormClientConsole : GALDELIO.Core.Client.UI.FormClientConsole
    {
        private System.ComponentModel.IContainer components;

        #region Construction & Init / & Dispose
        /// <summary>
        /// Constructor
        /// </summary>
        public FormClientConsole()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Cleans up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false. </param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not from a finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The base form must still be disposed whichever branch ran, so this call stays
            // outside the disposing check.
            base.Dispose(disposing);
        }
        #endregion
        #region Additional implementations

        #region Windows Designer generated code

        /// <summary>
        /// This method was generated to initialize the Windows Designer
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FormClientConsole
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Name = IpgYlpB1Laser.FORM_CAPTION;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = IpgYlpB1Laser.FORM_CAPTION;
            this.TopMost = true;
            this.ResumeLayout(false);

        }
        #endregion

        #endregion

    }
}
