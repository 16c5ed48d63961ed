using System.Windows.Forms;
using GALDELIO.Core.UI.Common.CoreResources.Forms;

namespace GALDELIO.Machines.Pritalio.UI
{
    /// <summary> Dialog to drill reference holes in the work piece. </summary>
    public class DrillReferenceHoleDialog : FormBase
    {
        /// <summary> Required designer variable. </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Holds no controls; only the container, scaling mode and caption are set.
        /// </summary>
        public DrillReferenceHoleDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed.</param>
        protected override void Dispose(bool disposing)
        {
            // components is always created in InitializeComponent, so it is disposed whenever
            // disposing is true.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> Initialize the controls of the form. </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Text = "DrillReferenceHoleDialog";
        }

    }
}
