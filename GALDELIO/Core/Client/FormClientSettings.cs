/*
 * Adapts the settings form from the UI namespace into a 542 by 355 window that stays on top of
 * other windows; it adds no controls of its own.
 */
namespace GALDELIO.Core.Client
{
    /// <summary>
    /// The base is qualified with UI because both classes share a simple name; unqualified, the
    /// class would name itself.
    /// </summary>
    public class FormClientSettings : UI.FormClientSettings
    {
        private System.ComponentModel.IContainer components;

        public FormClientSettings()
            : base()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
            // FormClientSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(542, 355);
            this.Name = "FormClientSettings";
            this.Text = "FRM_CLIENT_SETTINGS";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
        #endregion
    }
}
