/*
 * A dialog built on OperationView where the user enters a new Z value, with Apply and Close
 * buttons. The caller sets MinZValue and MaxZValue to bound the numeric box, sets CurrentZValue to
 * fill it, and sets SelectedObjects to update the status text and the Apply button; it reads
 * CurrentZValue back afterwards. When the form becomes visible, the numeric box takes focus.
 */
namespace GALDELIO.Pritalio.UI
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Text;
    using System.Windows.Forms;
    using GALDELIO.Core.UI.Common;
    using GALDELIO.Core.UI.Common.CoreResources;
    using GALDELIO.Core.UI.Common.CoreResources.Controls;
    using GALDELIO.Core.Utility;

    public class FormChangeZValue : OperationView
    {
        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private CProLabel CProLabel1;
        private CProNumericUpDown myZValue;
        private CProLabel mySelectStatus;

        public FormChangeZValue()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets the number of selected objects.
        /// </summary>
        public uint SelectedObjects
        {
            set
            {
                // A count of zero shows the "nothing selected" text, and any positive count is
                // passed into the formatted status text.
                if(value > 0)
                {
                    mySelectStatus.Text = TranslationController.format("LBL_SELECTION_STATUS_NORMAL", this.GetType(), value);
                }
                else
                {
                    mySelectStatus.Text = TranslationController.tr("LBL_SELECTION_STATUS_NOTHING", this);
                }

                // For example, a count of 3 enables Apply and a count of 0 disables it.
                myApplyBtn.Enabled = value != 0;
            }
        }

        /// <summary>
        /// Sets the Maximum z-value.
        /// </summary>
        public double MaxZValue
        {
            set { myZValue.Maximum = value; }
        }

        /// <summary>
        /// Sets the Minimum z-value.
        /// </summary>
        public double MinZValue
        {
            set { myZValue.Minimum = value; }
        }

        /// <summary>
        /// Gets or sets the current Z-Value.
        /// </summary>
        public double CurrentZValue
        {
            get { return (double)myZValue.Value; }
            set
            {
                // Three decimal places are forced each time a value is assigned.
                myZValue.DecimalPlaces = 3;
                myZValue.Value = value;
            }
        }

        /// <summary>
        /// The overridden <see cref="OnVisibleChanged"/>-method.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Focus goes to the numeric box only when the form is being shown, not when it is
            // hidden.
            if (Visible)
            {
                myZValue.Select();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The numeric box sits in the middle column, which takes all spare width. The status label
        /// spans two columns in a fixed 20-pixel second row.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.CProLabel1 = new CProLabel();
            this.myZValue = new CProNumericUpDown();
            this.mySelectStatus = new CProLabel();
            this.myMainPanel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)this.myZValue).BeginInit();
            this.SuspendLayout();
            // 
            // myMainPanel
            // 
            this.myMainPanel.Controls.Add(this.tableLayoutPanel1);
            this.myMainPanel.Size = new Size(303, 79);
            // 
            // myUserBtnPanel
            // 
            this.myUserBtnPanel.Location = new Point(303, 78);
            // 
            // myBaseMainPanel
            // 
            this.myBaseMainPanel.Size = new Size(487, 105);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.CProLabel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.myZValue, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.mySelectStatus, 0, 1);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new Size(303, 79);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // CProLabel1
            // 
            this.CProLabel1.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.CProLabel1.AutoSize = true;
            this.CProLabel1.BackColor = Color.Transparent;
            this.CProLabel1.Font = new Font("Tahoma", 9F);
            this.CProLabel1.ForeColor = Color.Black;
            this.CProLabel1.IsLocalizable = true;
            this.CProLabel1.LabelType = LabelType.Normal;
            this.CProLabel1.Location = new Point(3, 22);
            this.CProLabel1.LocKey = "";
            this.CProLabel1.Name = "CProLabel1";
            this.CProLabel1.Size = new Size(126, 14);
            this.CProLabel1.TabIndex = 0;
            this.CProLabel1.Text = "MSG_NEW_Z_VALUE";
            this.CProLabel1.theTextRendering = TextRenderingHint.ClearTypeGridFit;
            this.CProLabel1.UseScrollBar = false;
            this.CProLabel1.VisualTheme = StyleTheme.Standard;
            // 
            // myZValue
            // 
            this.myZValue.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.myZValue.BackColor = Color.White;
            this.myZValue.Font = new Font("Tahoma", 9F);
            this.myZValue.ForeColor = Color.Black;
            this.myZValue.Increment = 0.01;
            this.myZValue.Location = new Point(135, 18);
            this.myZValue.Maximum = 100D;
            this.myZValue.MeasureType = MeasureType.Length;
            this.myZValue.Minimum = 0.001;
            this.myZValue.Name = "myZValue";
            this.myZValue.Size = new Size(165, 22);
            this.myZValue.TabIndex = 1;
            this.myZValue.UserUnit = null;
            this.myZValue.UserValue = 0.01;
            this.myZValue.VisualTheme = StyleTheme.Standard;
            // 
            // mySelectStatus
            // 
            this.mySelectStatus.AutoSize = true;
            this.mySelectStatus.BackColor = Color.Transparent;
            this.tableLayoutPanel1.SetColumnSpan(this.mySelectStatus, 2);
            this.mySelectStatus.Dock = DockStyle.Fill;
            this.mySelectStatus.Font = new Font("Tahoma", 9F);
            this.mySelectStatus.ForeColor = Color.Black;
            this.mySelectStatus.IsLocalizable = false;
            this.mySelectStatus.LabelType = LabelType.Normal;
            this.mySelectStatus.Location = new Point(3, 60);
            this.mySelectStatus.LocKey = "";
            this.mySelectStatus.Margin = new Padding(3, 1, 3, 1);
            this.mySelectStatus.Name = "mySelectStatus";
            this.mySelectStatus.Size = new Size(297, 18);
            this.mySelectStatus.TabIndex = 2;
            this.mySelectStatus.Text = "No selected objects.";
            this.mySelectStatus.theTextRendering = TextRenderingHint.ClearTypeGridFit;
            this.mySelectStatus.UseScrollBar = false;
            this.mySelectStatus.VisualTheme = StyleTheme.Standard;
            // 
            // FormChangeZValue
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(493, 115);
            this.Name = "FormChangeZValue";
            this.ShowDialogButtons = "Apply;Close;";
            this.Text = "TITLE_CHANGE_Z_VALUE";
            this.myMainPanel.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((ISupportInitialize)this.myZValue).EndInit();
            this.ResumeLayout(false);
        }
    }
}
