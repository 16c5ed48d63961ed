/*
 * Specializes the laser tool panel by supplying three task-grid column labels of its own and by
 * disposing designer-created components; the constructor runs designer setup, which only
 * configures font-based scaling and the control name.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace GALDELIO.Core.ToolLibrary
{
    public class FusionToolPanel : LaserToolPanel
    {
        /// <summary>
        /// Column labels for the task grid, in this order: power, scanning speed, direction.
        /// </summary>
        private string[] myTaskProperties = new[] { GALDELIO.CoreLocalization.Strings.ToolLibrary.PowerOut, GALDELIO.CoreLocalization.Strings.ToolLibrary.ScanningSpeed, GALDELIO.CoreLocalization.Strings.ToolLibrary.Direction };
        /// <summary>
        /// Stays null because setup never creates it, which is why Dispose checks for null.
        /// </summary>
        private IContainer components = null;

        public FusionToolPanel()
        {
            InitializeComponent();
        }

        protected ToolTask TaskCopyBuffer { get; set; }
        
        /// <summary>
        /// Hands back the field itself, so each call yields the same array instance.
        /// </summary>
        protected override string[] TaskProperties => myTaskProperties;

        /// <summary>
        /// Disposes designer-created components before the base panel releases its own resources.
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

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FusionToolPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "FusionToolPanel";
            this.ResumeLayout(false);
        }

    }
}
