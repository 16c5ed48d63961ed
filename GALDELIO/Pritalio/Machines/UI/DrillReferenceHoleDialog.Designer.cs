using GALDELIO.Core.UI.Common.CoreResources.Forms;

namespace GALDELIO.Pritalio.Machines.UI
{
    /// <summary>
    /// Summary description for DrillReferenceHoleDialog.
    /// </summary>
    public class DrillReferenceHoleDialog : FormBase
    {
        #region Designer code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        public DrillReferenceHoleDialog()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Text = "Drill reference holes";
        }
        #endregion
        #endregion
    }
}
