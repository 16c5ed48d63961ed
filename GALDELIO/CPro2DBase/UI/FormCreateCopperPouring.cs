/*
 * Adds a single relative-offset input for copper pouring to a boolean-operation base form, placing
 * a numeric box and a localized label in the inherited options and labels panels. The designer
 * code resizes and moves the inherited lists, panels and button to make room for this row. Callers
 * read the entered distance through Offset, and InitDefault sets it back to zero before the base
 * defaults run.
 */
namespace GALDELIO.CPro2DBase.UI
{
    using System;
    using GALDELIO.Core.UI;
    using System.Drawing;
    using System.Windows.Forms;
    using GALDELIO.Core.UI.Common;
    using GALDELIO.Core.UI.Common.CoreResources;
    using GALDELIO.Core.UI.Common.CoreResources.Controls;
    using GALDELIO.Core.UI.Common.CoreResources.Forms;
	using GALDELIO.Core.Utility;
    using GALDELIO.Core.IContracts;
    
    /// <summary>
    /// Form for creating a copper pouring with a relative offset.
    /// </summary>
    public class FormCreateCopperPouring : FormBooleanBase
    {
        public FormCreateCopperPouring()
        {
          // Adds controls to panels the base class creates, which the base constructor has already
          // built by the time this body runs.
          InitializeComponent();
        }

		/// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container may be null, so this check avoids disposing a missing
            // container.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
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
            this.myOffset = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
            this.cProLabel1 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.myOptionsPanel.SuspendLayout();
            this.myLabelsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myOffset)).BeginInit();
            this.SuspendLayout();
            // 
            // myInnerBtn
            // 
            this.myInnerBtn.Location = new System.Drawing.Point(3, 141);
            // 
            // myOptionsPanel
            // 
            this.myOptionsPanel.Controls.Add(this.myOffset);
            this.myOptionsPanel.Location = new System.Drawing.Point(23, 279);
            this.myOptionsPanel.Size = new System.Drawing.Size(343, 26);
            // 
            // myOuterList
            // 
            this.myOuterList.Size = new System.Drawing.Size(343, 132);
            // 
            // myInnerList
            // 
            this.myInnerList.Location = new System.Drawing.Point(23, 141);
            this.myInnerList.Size = new System.Drawing.Size(343, 132);
            // 
            // myLabelsPanel
            // 
            this.myLabelsPanel.Controls.Add(this.cProLabel1);
            this.myLabelsPanel.Location = new System.Drawing.Point(3, 279);
            this.myLabelsPanel.Size = new System.Drawing.Size(14, 26);
            // 
            // myMainPanel
            // 
            this.myMainPanel.Size = new System.Drawing.Size(369, 308);
            // 
            // myUserBtnPanel
            // 
            this.myUserBtnPanel.Location = new System.Drawing.Point(0, 308);
            // 
            // myBaseMainPanel
            // 
            this.myBaseMainPanel.Size = new System.Drawing.Size(374, 373);
            // 
            // myOffset
            // 
            this.myOffset.BackColor = System.Drawing.Color.White;
            this.myOffset.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myOffset.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.myOffset.ForeColor = System.Drawing.Color.Black;
            this.myOffset.Increment = 1D;
            this.myOffset.Location = new System.Drawing.Point(0, 0);
            this.myOffset.MeasureType = GALDELIO.Core.Utility.MeasureType.MilliMeter;
            this.myOffset.Name = "myOffset";
            this.myOffset.Size = new System.Drawing.Size(343, 22);
            this.myOffset.TabIndex = 1;
            this.myOffset.UserValue = 0;
            this.myOffset.ValueType = GALDELIO.Core.Utility.ValueRangeType.Positive;
            // 
            // cProLabel1
            // 
            this.cProLabel1.BackColor = System.Drawing.Color.Transparent;
            this.cProLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cProLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.cProLabel1.ForeColor = System.Drawing.Color.Black;
            this.cProLabel1.IsLocalizable = true;
            this.cProLabel1.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
            this.cProLabel1.Location = new System.Drawing.Point(0, 0);
            this.cProLabel1.LocKey = "FormCreateSolidModelIntersection_Gen.IDS_RELATIVE_OFFSET";
            this.cProLabel1.Name = "cProLabel1";
            this.cProLabel1.Size = new System.Drawing.Size(14, 26);
            this.cProLabel1.TabIndex = 0;
            this.cProLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cProLabel1.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.cProLabel1.UseScrollBar = false;
            this.cProLabel1.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.StylingOne;
            // 
            // FormCreateCopperPouring
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(380, 383);
            this.LocKey = "FormCreateCopperPouring_Gen.IDS_TITLE";
            this.MaximumSize = new System.Drawing.Size(800, 400);
            this.Name = "FormCreateCopperPouring";
            this.myOptionsPanel.ResumeLayout(false);
            this.myLabelsPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.myOffset)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Shows the offset in millimetres, limited to positive values by its ValueType setting;
        /// Offset reads its Value as a double.
        /// </summary>
        private CProNumericUpDown myOffset;
        private CProLabel cProLabel1;

        /// <summary>
		/// resulting distance as an offset range
		/// </summary>
		public double Offset => (double)this.myOffset.Value;

		/// <summary>
		/// Initializes the default values.
		/// </summary>
		public override void InitDefault()
		{
			// Sets the offset box back to zero each time defaults are applied.
			this.myOffset.UserValue = 0.0;
			base.InitDefault();
		}
    }
}
