/*
 * Shows a dialog where the user picks one of three camera lens types, each with a radio button and
 * a picture. The caller calls SetCameraAvailable to enable the matching controls, which all start
 * disabled, and may call SetSelectedCamera to pre-check one. GetSelectedCamera then maps the
 * checked button back to a CameraLensType. The OK button starts disabled and is enabled by the
 * first change of any radio button. Clicking OK or Cancel only raises OKPressed or CancelPressed,
 * so subscribers decide what happens next.
 */
namespace GALDELIO.Pritalio.UI
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Text;
    using System.Windows.Forms;
    using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
    using GALDELIO.Core.UI.Common.CoreResources;
    using GALDELIO.Core.UI.Common.CoreResources.Controls;
    using GALDELIO.Core.UI.Common.CoreResources.Forms;
    using GALDELIO.Pritalio.UI.Properties;
    
    public class FormSelectCameraType : CProBaseForm
    {
        #region Konstructor
        /// <summary>
        /// Initializes a new instance of the FormSelectCameraType class.
        /// </summary>
        public FormSelectCameraType()
        {
            // Builds all controls with OK, the three radio buttons and the three pictures
            // disabled, so nothing can be selected until SetCameraAvailable runs.
            this.InitializeComponent();
        }
        #endregion

        #region Public Events
        /// <summary>
        /// Form Okay Pressed Event.
        /// </summary>
        public event EventHandler<EventArgs> OKPressed;

        /// <summary>
        /// Form Cancel Pressed Event.
        /// </summary>
        public event EventHandler<EventArgs> CancelPressed;

        #endregion

        #region Event-Methods
        /// <summary>
        /// OKButton Click Event-handler.
        /// </summary>
        /// <param name="sender">The Sender.</param>
        /// <param name="e">The EventArgs.</param>
        private void m_ButtonOK_Click(object sender, EventArgs e)
        {
            // The null check avoids a NullReferenceException when no subscriber is attached; the
            // clicked button is passed on as the sender.
            if (this.OKPressed != null)
            {
                this.OKPressed (sender, e);
            }
        }
        /// <summary>
        /// CancelButton Click Event-Handler
        /// </summary>
        /// <param name="sender">The Sender</param>
        /// <param name="e">The EventArgs</param>
        private void m_ButtonCancel_Click(object sender, EventArgs e)
        {
            // Same null check as for OK, so a dialog without a Cancel subscriber simply ignores
            // the click.
            if (this.CancelPressed != null)
            {
                this.CancelPressed (sender, e);
            }
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// enable the special camera option if available
        /// </summary>
        /// <param name="theLens">The camera lens type.</param>
        public void SetCameraAvailable(CameraLensType theLens)
        {
            // This only enables and never disables, so repeated calls add up: calling with the
            // autofocus type and then with µEYE_1280x1024 leaves buttons 3 and 1 enabled.
            switch (theLens)
            {
                case CameraLensType.µEYE_1280x1024:
                    this.m_cProRadioButton1.Enabled = true;
                    this.m_cProPictureBox1.Enabled = true;
                    break;
                case CameraLensType.µEYE_1280x1024_Autofocus:
                    this.m_cProRadioButton3.Enabled = true;
                    this.m_cProPictureBox3.Enabled = true;
                    break;
                // This type belongs to the middle button 2, while the autofocus type belongs to
                // button 3, so the button numbers do not follow the case order.
                case CameraLensType.µEYE_1280_1024xx:
                    this.m_cProRadioButton2.Enabled = true;
                    this.m_cProPictureBox2.Enabled = true;
                    break;
                // Any other lens value, such as NoCameraInUse, enables all three choices.
                default:
                    this.m_cProPictureBox1.Enabled = true;
                    this.m_cProRadioButton1.Enabled = true;
                    this.m_cProPictureBox2.Enabled = true;
                    this.m_cProRadioButton2.Enabled = true;
                    this.m_cProPictureBox3.Enabled = true;
                    this.m_cProRadioButton3.Enabled = true;
                    break;
            }
        }
        /// <summary>
        /// set the current cam settings in the dialog
        /// </summary>
        /// <param name="theLens">The camera lens type.</param>
        public void SetSelectedCamera(CameraLensType theLens)
        {
            // Setting Checked raises CheckedChanged when the value changes, so pre-selecting a
            // camera here also enables the OK button through the radio handlers.
            switch (theLens)
            {
                case CameraLensType.µEYE_1280x1024:
                    this.m_cProRadioButton1.Checked = true;
                    break;
                case CameraLensType.µEYE_1280x1024_Autofocus:
                    this.m_cProRadioButton3.Checked = true;
                    break;
                case CameraLensType.µEYE_1280_1024xx:
                    this.m_cProRadioButton2.Checked = true;
                    break;
                // Unknown values leave every button as it was, so OK stays disabled unless it was
                // already enabled.
                default:
                    return;
            }
        }
        /// <summary>
        /// Tests the buttons in the order 1, 2, 3 and returns the first checked one; this mapping
        /// must stay the inverse of SetSelectedCamera.
        /// </summary>
        public CameraLensType GetSelectedCamera()
        {
            if (this.m_cProRadioButton1.Checked == true)
            {
                return CameraLensType.µEYE_1280x1024;
            }
            if (this.m_cProRadioButton2.Checked == true)
            {
                return CameraLensType.µEYE_1280_1024xx;
            }
            if (this.m_cProRadioButton3.Checked == true)
            {
                return CameraLensType.µEYE_1280x1024_Autofocus;
            }
            // Reached when no button is checked, such as before any selection was made.
            return CameraLensType.NoCameraInUse;
        }
        private void m_cProRadioButton1_CheckedChanged(object sender, EventArgs e)
        {
            // The check on Enabled makes the toggle a one-way switch: without it, every change
            // would flip OK off again. Once enabled, OK stays enabled, because no handler sets it
            // back to false.
            if (this.m_ButtonOK.Enabled == false)
            {
                this.m_ButtonOK.Enabled = !this.m_ButtonOK.Enabled;
            }
        }
        /// <summary>
        /// Same one-way enabling of OK as for button 1.
        /// </summary>
        private void m_cProRadioButton2_CheckedChanged(object sender, EventArgs e)
        {
            if (this.m_ButtonOK.Enabled == false)
            {
                this.m_ButtonOK.Enabled = !this.m_ButtonOK.Enabled;
            }
        }
        private void m_cProRadioButton3_CheckedChanged(object sender, EventArgs e)
        {
            if (this.m_ButtonOK.Enabled == false)
            {
                this.m_ButtonOK.Enabled = !this.m_ButtonOK.Enabled;
            }
        }
        #endregion

        #region Private Definitions
        /// <summary>
        /// Dispose method.
        /// </summary>
        /// <param name="disposing">Indicates whether this object should be disposed.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it can be null here, and the check
            // prevents a NullReferenceException.
            if (disposing && (this.components != null))
            {
                this.components.Dispose ();
            }

            // Always called, so the base form releases its own resources whether the form is
            // disposing or finalizing.
            base.Dispose (disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.m_ButtonOK = new CProButton();
            this.m_ButtonCancel = new CProButton();
            this.m_cProRadioButton1 = new CProRadioButton();
            this.m_cProRadioButton2 = new CProRadioButton();
            this.m_cProRadioButton3 = new CProRadioButton();
            this.m_cProPictureBox1 = new CProPictureBox();
            this.m_cProPictureBox2 = new CProPictureBox();
            this.m_cProPictureBox3 = new CProPictureBox();
            this.cProTextBox1 = new CProTextBox();
            myBaseMainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_cProPictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_cProPictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_cProPictureBox3)).BeginInit();
            this.SuspendLayout();
            //
            // myBaseMainPanel
            //
            this.myBaseMainPanel.Controls.Add(this.cProTextBox1);
            this.myBaseMainPanel.Controls.Add(this.m_cProPictureBox3);
            this.myBaseMainPanel.Controls.Add(this.m_cProPictureBox2);
            this.myBaseMainPanel.Controls.Add(this.m_cProPictureBox1);
            this.myBaseMainPanel.Controls.Add(this.m_cProRadioButton3);
            this.myBaseMainPanel.Controls.Add(this.m_cProRadioButton2);
            this.myBaseMainPanel.Controls.Add(this.m_cProRadioButton1);
            this.myBaseMainPanel.Controls.Add(this.m_ButtonCancel);
            this.myBaseMainPanel.Controls.Add(this.m_ButtonOK);
            this.myBaseMainPanel.Size = new System.Drawing.Size(674, 382);
            //
            // m_ButtonOK
            //
            this.m_ButtonOK.BackColor = System.Drawing.Color.Transparent;
            this.m_ButtonOK.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.m_ButtonOK.Enabled = false;
            this.m_ButtonOK.FillColor = System.Drawing.Color.White;
            this.m_ButtonOK.Font = new System.Drawing.Font("", 9F);
            this.m_ButtonOK.ForeColor = System.Drawing.Color.White;
            this.m_ButtonOK.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));
            this.m_ButtonOK.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
            this.m_ButtonOK.IsLocalizable = true;
            this.m_ButtonOK.Location = new System.Drawing.Point(493, 345);
            this.m_ButtonOK.LocKey = "cMenuMarkOK";
            this.m_ButtonOK.Name = "m_ButtonOK";
            this.m_ButtonOK.PrimaryButton = true;
            this.m_ButtonOK.Size = new System.Drawing.Size(80, 29);
            this.m_ButtonOK.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Small;
            this.m_ButtonOK.TabIndex = 0;
            this.m_ButtonOK.Text = "";
            this.m_ButtonOK.theTextRendering = TextRenderingHint.ClearTypeGridFit;
            this.m_ButtonOK.UseVisualStyleBackColor = false;
            this.m_ButtonOK.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Color;
            this.m_ButtonOK.Click += new System.EventHandler(this.m_ButtonOK_Click);
            //
            // m_ButtonCancel
            //
            this.m_ButtonCancel.BackColor = System.Drawing.Color.Transparent;
            this.m_ButtonCancel.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.m_ButtonCancel.FillColor = System.Drawing.Color.White;
            this.m_ButtonCancel.Font = new System.Drawing.Font("", 9F);
            this.m_ButtonCancel.ForeColor = System.Drawing.Color.Black;
            this.m_ButtonCancel.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.m_ButtonCancel.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.m_ButtonCancel.IsLocalizable = true;
            this.m_ButtonCancel.Location = new System.Drawing.Point(579, 345);
            this.m_ButtonCancel.LocKey = "cMenuMarkCancel";
            this.m_ButtonCancel.Name = "m_ButtonCancel";
            this.m_ButtonCancel.PrimaryButton = false;
            this.m_ButtonCancel.Size = new System.Drawing.Size(80, 29);
            this.m_ButtonCancel.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Small;
            this.m_ButtonCancel.TabIndex = 1;
            this.m_ButtonCancel.Text = "";
            this.m_ButtonCancel.theTextRendering = TextRenderingHint.ClearTypeGridFit;
            this.m_ButtonCancel.UseVisualStyleBackColor = false;
            this.m_ButtonCancel.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Color;
            this.m_ButtonCancel.Click += new System.EventHandler(this.m_ButtonCancel_Click);
            //
            // m_cProRadioButton1
            //
            this.m_cProRadioButton1.AutoSize = true;
            this.m_cProRadioButton1.BackColor = System.Drawing.Color.Transparent;
            this.m_cProRadioButton1.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.m_cProRadioButton1.Enabled = false;
            this.m_cProRadioButton1.Font = new System.Drawing.Font("", 9F);
            this.m_cProRadioButton1.ForeColor = System.Drawing.Color.Black;
            this.m_cProRadioButton1.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));
            this.m_cProRadioButton1.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
            this.m_cProRadioButton1.IsLocalizable = true;
            this.m_cProRadioButton1.Location = new System.Drawing.Point(19, 39);
            this.m_cProRadioButton1.LocKey = "cRadioButtonCameraStandardXS";
            this.m_cProRadioButton1.Name = "m_cProRadioButton1";
            this.m_cProRadioButton1.Size = new System.Drawing.Size(127, 21);
            this.m_cProRadioButton1.TabIndex = 2;
            this.m_cProRadioButton1.TabStop = true;
            this.m_cProRadioButton1.Text = "";
            this.m_cProRadioButton1.TextRendering = TextRenderingHint.ClearTypeGridFit;
            this.m_cProRadioButton1.UseVisualStyleBackColor = false;
            this.m_cProRadioButton1.VisualTheme = StyleTheme.Color;
            this.m_cProRadioButton1.CheckedChanged += new System.EventHandler(this.m_cProRadioButton1_CheckedChanged);
            //
            // m_cProRadioButton2
            //
            this.m_cProRadioButton2.AutoSize = true;
            this.m_cProRadioButton2.BackColor = System.Drawing.Color.Transparent;
            this.m_cProRadioButton2.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.m_cProRadioButton2.Enabled = false;
            this.m_cProRadioButton2.Font = new System.Drawing.Font("", 9F);
            this.m_cProRadioButton2.ForeColor = System.Drawing.Color.Black;
            this.m_cProRadioButton2.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));
            this.m_cProRadioButton2.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
            this.m_cProRadioButton2.IsLocalizable = true;
            this.m_cProRadioButton2.Location = new System.Drawing.Point(240, 38);
            this.m_cProRadioButton2.LocKey = "cRadioButtonCameraWide";
            this.m_cProRadioButton2.Name = "m_cProRadioButton2";
            this.m_cProRadioButton2.Size = new System.Drawing.Size(120, 21);
            this.m_cProRadioButton2.TabIndex = 3;
            this.m_cProRadioButton2.TabStop = true;
            this.m_cProRadioButton2.Text = "";
            this.m_cProRadioButton2.TextRendering = TextRenderingHint.ClearTypeGridFit;
            this.m_cProRadioButton2.UseVisualStyleBackColor = false;
            this.m_cProRadioButton2.VisualTheme = StyleTheme.Color;
            this.m_cProRadioButton2.CheckedChanged += new System.EventHandler(this.m_cProRadioButton2_CheckedChanged);
            //
            // m_cProRadioButton3
            //
            this.m_cProRadioButton3.AutoSize = true;
            this.m_cProRadioButton3.BackColor = System.Drawing.Color.Transparent;
            this.m_cProRadioButton3.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.m_cProRadioButton3.Enabled = false;
            this.m_cProRadioButton3.Font = new System.Drawing.Font("", 9F);
            this.m_cProRadioButton3.ForeColor = System.Drawing.Color.Black;
            this.m_cProRadioButton3.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));
            this.m_cProRadioButton3.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
            this.m_cProRadioButton3.IsLocalizable = true;
            this.m_cProRadioButton3.Location = new System.Drawing.Point(459, 39);
            this.m_cProRadioButton3.LocKey = "cRadioButtonCameraStandard";
            this.m_cProRadioButton3.Name = "m_cProRadioButton3";
            this.m_cProRadioButton3.Size = new System.Drawing.Size(127, 21);
            this.m_cProRadioButton3.TabIndex = 4;
            this.m_cProRadioButton3.TabStop = true;
            this.m_cProRadioButton3.Text = "";
            this.m_cProRadioButton3.TextRendering = TextRenderingHint.ClearTypeGridFit;
            this.m_cProRadioButton3.UseVisualStyleBackColor = false;
            this.m_cProRadioButton3.VisualTheme = StyleTheme.Color;
            this.m_cProRadioButton3.CheckedChanged += new System.EventHandler(this.m_cProRadioButton3_CheckedChanged);
            //
            // m_cProPictureBox1
            //
            this.m_cProPictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_cProPictureBox1.Enabled = false;
            this.m_cProPictureBox1.Image = GALDELIO.Pritalio.UI.Properties.Resources.VX_800_SV_3518_small;
            this.m_cProPictureBox1.Location = new System.Drawing.Point(19, 67);
            this.m_cProPictureBox1.Name = "m_cProPictureBox1";
            this.m_cProPictureBox1.Size = new System.Drawing.Size(200, 240);
            this.m_cProPictureBox1.TabIndex = 5;
            this.m_cProPictureBox1.TabStop = false;
            //
            // m_cProPictureBox2
            //
            this.m_cProPictureBox2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_cProPictureBox2.Enabled = false;
            this.m_cProPictureBox2.Image = GALDELIO.Pritalio.UI.Properties.Resources.VX_800_SV_3519_small;
            this.m_cProPictureBox2.Location = new System.Drawing.Point(240, 67);
            this.m_cProPictureBox2.Name = "m_cProPictureBox2";
            this.m_cProPictureBox2.Size = new System.Drawing.Size(200, 240);
            this.m_cProPictureBox2.TabIndex = 6;
            this.m_cProPictureBox2.TabStop = false;
            //
            // m_cProPictureBox3
            //
            this.m_cProPictureBox3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_cProPictureBox3.Enabled = false;
            this.m_cProPictureBox3.Image = GALDELIO.Pritalio.UI.Properties.Resources.µEye_XS_B3M35025_small;
            this.m_cProPictureBox3.Location = new System.Drawing.Point(459, 67);
            this.m_cProPictureBox3.Name = "m_cProPictureBox3";
            this.m_cProPictureBox3.Size = new System.Drawing.Size(200, 240);
            this.m_cProPictureBox3.TabIndex = 7;
            this.m_cProPictureBox3.TabStop = false;
            //
            // cProTextBox1
            //
            this.cProTextBox1.BackColor = System.Drawing.Color.White;
            this.cProTextBox1.Font = new System.Drawing.Font("", 9F);
            this.cProTextBox1.ForeColor = System.Drawing.Color.Black;
            this.cProTextBox1.Location = new System.Drawing.Point(19, 314);
            this.cProTextBox1.LocKey = "cCETextBoxInfoCamera";
            this.cProTextBox1.Multiline = true;
            this.cProTextBox1.Name = "cProTextBox1";
            this.cProTextBox1.ReadOnly = true;
            this.cProTextBox1.Size = new System.Drawing.Size(421, 60);
            this.cProTextBox1.TabIndex = 8;
            this.cProTextBox1.Text = "";
            //
            // FormSelectCameraType
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(680, 392);
            this.LocKey = "tFormParameterAssistanceTitleMain";
            this.Name = "FormSelectCameraType";
            this.Text = "Form 1";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormSelectCameraType_KeyDown);
            myBaseMainPanel.ResumeLayout (false);
            myBaseMainPanel.PerformLayout ();
            ((System.ComponentModel.ISupportInitialize)(this.m_cProPictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_cProPictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_cProPictureBox3)).EndInit();
            this.ResumeLayout (false);
            this.PerformLayout ();
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Camera PictureBox
        /// </summary>
        private CProPictureBox m_cProPictureBox3;

        /// <summary>
        /// Camera PictureBox
        /// </summary>
        private CProPictureBox m_cProPictureBox2;

        /// <summary>
        /// Camera PictureBox
        /// </summary>
        private CProPictureBox m_cProPictureBox1;

        /// <summary>
        /// Camera RadioButton
        /// </summary>
        private CProRadioButton m_cProRadioButton3;

        /// <summary>
        /// Camera RadioButton
        /// </summary>
        private CProRadioButton m_cProRadioButton2;

        /// <summary>
        /// Camera RadioButton
        /// </summary>
        private CProRadioButton m_cProRadioButton1;
        #region private Controls
        private CProButton m_ButtonCancel;
        private CProButton m_ButtonOK;
        private CProTextBox cProTextBox1;
        #endregion
        #endregion
        /// <summary>
        /// Marks Alt+F4 as handled; all other keys, and F4 pressed without Alt, pass through
        /// untouched.
        /// </summary>
        private void FormSelectCameraType_KeyDown(object sender, KeyEventArgs theArgs)
        {
            if (theArgs.Alt == true)
            {
                if (theArgs.KeyCode == Keys.F4)
                {
                    theArgs.Handled = true;
                }
            }
        }
    }
}
