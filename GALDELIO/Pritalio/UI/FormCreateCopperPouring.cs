/*
 * Dialog for copper pouring, built on the outer/inner shape selection of FormBooleanBase. It adds
 * an offset input to the options panel and a label for it to the labels panel. After the base
 * constructor has built the shared controls, the constructor adds and resizes its own controls and
 * then calls InitDefault, which resets the offset to zero and clears both shape lists. Callers
 * read the entered value through Offset.
 */
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.UI.Common.CoreResources.Controls;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// Dialog the user sees when pressing the copper pour button
    /// </summary>
    public class FormCreateCopperPouring : FormBooleanBase
    {
        #region components

        /// <summary>
        /// Disposed in Dispose only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion // components

        #region UI-Controls

        /// <summary>
        /// Enter the offset, no choice - we have to manage offset
        /// </summary>
        private CProNumericUpDown myOffset;
        private CProLabel cProLabel1;

        #endregion // UI-Controls

        #region constructor / destructor

        /// <summary>
        /// Default c'ctor
        /// </summary>
        public FormCreateCopperPouring() : base()
        {
            // The base constructor has already created myOptionsPanel, myLabelsPanel and the list
            // views, which this InitializeComponent resizes and fills.
            InitializeComponent();

            // Must run after InitializeComponent, because it writes to myOffset.
            InitDefault();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Always called, so the base class releases its own resources.
            base.Dispose(disposing);
        }

        #endregion // constructor / destructor

        #region properties

        /// <summary>
        /// Get user-defined Offset
        /// </summary>
        public double Offset
        {
            get
            {
                // Read from the control on each access, so it reflects the current input.
                return myOffset.Value;
            }
        }

        #endregion // properties

        #region methods

        /// <summary>
        /// Reset all values to their default, even user input
        /// </summary>
        public override void InitDefault()
        {
            // Resets the offset, then lets the base clear both shape lists and check the outer
            // button.
            myOffset.UserValue = 0.0;

            base.InitDefault();
        }

        #endregion // methods

        #region component-designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            myOffset = new CProNumericUpDown();
            cProLabel1 = new CProLabel();
            myOptionsPanel.SuspendLayout();
            myLabelsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(myOffset)).BeginInit();
            SuspendLayout();
            // 
            // myOptionsPanel
            // 
            myOptionsPanel.Controls.Add(myOffset);
            myOptionsPanel.Size = new System.Drawing.Size(223, 23);
            // 
            // myOuterList
            // 
            myOuterList.Size = new System.Drawing.Size(223, 84);
            // 
            // myInnerList
            // 
            myInnerList.Size = new System.Drawing.Size(223, 84);
            // 
            // myLabelsPanel
            // 
            myLabelsPanel.Controls.Add(cProLabel1);
            myLabelsPanel.Size = new System.Drawing.Size(115, 23);
            // 
            // myMainPanel
            // 
            myMainPanel.Size = new System.Drawing.Size(350, 209);
            // 
            // myUserBtnPanel
            // 
            myUserBtnPanel.Location = new System.Drawing.Point(350, 78);
            // 
            // myBaseMainPanel
            // 
            myBaseMainPanel.Size = new System.Drawing.Size(534, 235);
            // 
            // myOffset
            // 
            myOffset.AutoSize = true;
            myOffset.BackColor = System.Drawing.Color.White;
            myOffset.Dock = DockStyle.Fill;
            myOffset.Font = new System.Drawing.Font("CorpoS", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            myOffset.ForeColor = System.Drawing.Color.Black;
            myOffset.Increment = 1D;
            myOffset.Location = new System.Drawing.Point(0, 0);
            myOffset.MeasureType = GALDELIO.Core.Utility.MeasureType.Metric;
            myOffset.Name = "myOffset";
            myOffset.Size = new System.Drawing.Size(223, 23);
            myOffset.TabIndex = 1;
            myOffset.UserUnit = null;
            myOffset.UserValue = 0D;
            myOffset.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LightBlue;
            // 
            // cProLabel1
            // 
            cProLabel1.BackColor = System.Drawing.Color.Transparent;
            cProLabel1.Dock = DockStyle.Fill;
            cProLabel1.Font = new System.Drawing.Font("CorpoS", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            cProLabel1.ForeColor = System.Drawing.Color.Black;
            cProLabel1.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Label;
            cProLabel1.Location = new System.Drawing.Point(0, 0);
            cProLabel1.Name = "cProLabel1";
            cProLabel1.Size = new System.Drawing.Size(115, 23);
            cProLabel1.TabIndex = 0;
            cProLabel1.Text = "LBL_OFFSET";
            cProLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            cProLabel1.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            cProLabel1.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LightBlue;
            // 
            // FormCreateCopperPouring
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(540, 245);
            MaximumSize = new System.Drawing.Size(800, 245);
            Name = "FormCreateCopperPouring";
            SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            Text = "FRM_CREATE_COPPER_POURING";
            myOptionsPanel.ResumeLayout(false);
            myOptionsPanel.PerformLayout();
            myLabelsPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(myOffset)).EndInit();
            ResumeLayout(false);
        }

        #endregion // component-designer generated code
    }
}
