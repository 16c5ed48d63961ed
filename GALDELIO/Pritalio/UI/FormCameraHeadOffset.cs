/*
 * Builds a dialog with two stacked group boxes above the base operation view's OK, Cancel, Apply
 * and Close buttons: the upper box holds an instruction text and the lower box holds a result
 * text. Callers drive it only through write-only properties. Instruction and ResultString fill the
 * labels, StartButtonLocKey and SkipButtonLocKey relabel Apply and Close from translation keys,
 * and EnableOKButton toggles OK. The constructor lays out the controls and translates OK and
 * Cancel. It also sends the window's close control through the Cancel handler.
 */
#region using

using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using GALDELIO.Core.UI;
using GALDELIO.Core.Utility;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;


using GALDELIO.Core.UI.Common.CoreResources.Controls;
using System.Drawing.Text;
using GALDELIO.Core.UI.Common.CoreResources.Forms;

#endregion

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// Dialog for the camera head offset.
    /// </summary>
    public class FormCameraHeadOffset : OperationView
    {
        #region constructors / destructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        public FormCameraHeadOffset()
            : base()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // The OK and Cancel captions are translated here because the designer code sets no
            // text on these inherited buttons.
            myOkBtn.Text = GALDELIO.Core.Utility.TranslationController.tr("Ok");
            myCancelBtn.Text = GALDELIO.Core.Utility.TranslationController.tr("Cancel");
            this.CloserPressed -= new EventHandler<EventArgs>(this.onCloserPressed);
            // Replaces the base close handler so that closing the window runs the same path as the
            // Cancel button; the old handler is detached first, so closing never takes the default
            // route.
            this.CloserPressed += new EventHandler<EventArgs>(this.onCrossPressed);
        }
        /// <summary>
        /// Write-only; the text is shown as given, since the label has IsLocalizable set to false.
        /// </summary>
        public string Instruction
        {
            set { this.myInstructionLabel.Text = value; }
        }
        /// <summary>
        /// Write-only, like Instruction. The result label also has IsLocalizable set to false, so
        /// the caller's text appears verbatim.
        /// </summary>
        public string ResultString
        {
            set { this.myResultLabel.Text = value; }
        }


        /// <summary>
        /// Relabels the base Apply button, which is shown because ShowDialogButtons includes Apply.
        /// The translation runs once, at the moment the key is set.
        /// </summary>
        public string StartButtonLocKey
        {
            // The key is stored on the button as well as translated now, so the button keeps the
            // key and not only the translated text.
            set { this.myApplyBtn.LocKey = value;
                this.myApplyBtn.Text = GALDELIO.Core.Utility.TranslationController.tr(value);
            }
        }
        public string SkipButtonLocKey
        {
            // The skip action reuses the base Close button; only its key and caption change here.
            set { this.myCloseBtn.LocKey = value;
                this.myCloseBtn.Text = GALDELIO.Core.Utility.TranslationController.tr(value);
            }
        }

        /// <summary>
        /// Lets the caller keep OK disabled until a valid offset has been measured.
        /// </summary>
        public bool EnableOKButton
        {
            set { this.myOkBtn.Enabled = value; }
        }
        /// <summary>
        /// Passes the same sender and arguments on to the base Cancel handler, so closing the
        /// window does exactly what Cancel does.
        /// </summary>
        private void onCrossPressed(object theSender, EventArgs theArgs)
        {
            this.onCancelPressed(theSender, theArgs);
        }
        #endregion

        #region destructor
        /// <summary>
        /// Clean all ressources.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Only the managed container is released here; the base class disposes the rest.
            if (disposing == true)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // Called whether disposing is true or false, so the base class always gets to release
            // its own resources.
            base.Dispose(disposing);
        }
        #endregion

        #region Visual Designer Code

        /// <summary>
        /// The second table row is fixed at 70 px and the first row takes the rest. For example,
        /// 236 − 70 leaves 166 for the first row, which holds the 160-px instruction box plus its
        /// 3-px top and bottom margins. Likewise 64 + 3 + 3 fills the 70-px result row.
        /// CancelButton ties the Escape key to Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.formGroupBox1 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox();
            this.formGroupBox2 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox();
            this.myInstructionLabel = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.myResultLabel = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            base.myMainPanel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.formGroupBox1.SuspendLayout();
            this.formGroupBox2.SuspendLayout();
            this.SuspendLayout();
            base.myMainPanel.Controls.Add(tableLayoutPanel1);
            base.myMainPanel.Size = new System.Drawing.Size(437, 236);
            base.myUserBtnPanel.Location = new System.Drawing.Point(437, 108);
            base.myBaseMainPanel.Size = new System.Drawing.Size(536, 262);
            //
            // tableLayoutPanel1
            //
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(formGroupBox1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(formGroupBox2, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(437, 236);
            this.tableLayoutPanel1.TabIndex = 0;
            //
            // formGroupBox1
            //
            this.formGroupBox1.BackColor = System.Drawing.Color.Transparent;
            this.formGroupBox1.Controls.Add(myInstructionLabel);
            this.formGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.formGroupBox1.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.formGroupBox1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.formGroupBox1.FrameColor = System.Drawing.Color.FromArgb(127, 157, 185);
            this.formGroupBox1.Location = new System.Drawing.Point(3, 3);
            this.formGroupBox1.Name = "formGroupBox1";
            this.formGroupBox1.Size = new System.Drawing.Size(431, 160);
            this.formGroupBox1.TabIndex = 0;
            this.formGroupBox1.TabStop = false;
            this.formGroupBox1.LocKey = "formGroupBox1LocKey";
            this.formGroupBox1.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Office2007Blue;
            //
            // formGroupBox2
            //
            this.formGroupBox2.BackColor = System.Drawing.Color.Transparent;
            this.formGroupBox2.Controls.Add(myResultLabel);
            this.formGroupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.formGroupBox2.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.formGroupBox2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.formGroupBox2.FrameColor = System.Drawing.Color.FromArgb(127, 157, 185);
            this.formGroupBox2.Location = new System.Drawing.Point(3, 169);
            this.formGroupBox2.Name = "formGroupBox2";
            this.formGroupBox2.Size = new System.Drawing.Size(431, 64);
            this.formGroupBox2.TabIndex = 1;
            this.formGroupBox2.TabStop = false;
            this.formGroupBox2.LocKey = "formGroupBox2LocKey";
            this.formGroupBox2.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Office2007Blue;
            //
            // myInstructionLabel
            //
            this.myInstructionLabel.BackColor = System.Drawing.Color.Transparent;
            this.myInstructionLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myInstructionLabel.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.myInstructionLabel.ForeColor = System.Drawing.Color.Black;
            this.myInstructionLabel.Location = new System.Drawing.Point(3, 20);
            this.myInstructionLabel.Name = "myInstructionLabel";
            this.myInstructionLabel.Size = new System.Drawing.Size(425, 136);
            this.myInstructionLabel.TabIndex = 0;
            this.myInstructionLabel.LocKey = "ResultString";
            this.myInstructionLabel.IsLocalizable = false;
            this.myInstructionLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myInstructionLabel.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Office2007Blue;
            //
            // myResultLabel
            //
            this.myResultLabel.BackColor = System.Drawing.Color.Transparent;
            this.myResultLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myResultLabel.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.myResultLabel.ForeColor = System.Drawing.Color.Black;
            this.myResultLabel.Location = new System.Drawing.Point(3, 19);
            this.myResultLabel.Name = "myResultLabel";
            this.myResultLabel.Size = new System.Drawing.Size(425, 42);
            this.myResultLabel.TabIndex = 0;
            this.myResultLabel.LocKey = "Instruction";
            this.myResultLabel.IsLocalizable = false;
            this.myResultLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myResultLabel.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Office2007Blue;
            // 
            // FormCameraHeadOffset
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.myCancelBtn;
            this.ClientSize = new System.Drawing.Size(542, 272);
            this.Name = "FormCameraHeadOffset";
            base.ShowDialogButtons = "OkCancelApplyClose";
            this.ShowInTaskbar = false;
            this.LocKey = "CameraHeadOffset";
            base.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Office2007Blue;
            base.myMainPanel.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.formGroupBox1.ResumeLayout(false);
            this.formGroupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        private System.ComponentModel.IContainer components;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myInstructionLabel;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox formGroupBox2;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myResultLabel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox formGroupBox1;

        #endregion
    }
}
