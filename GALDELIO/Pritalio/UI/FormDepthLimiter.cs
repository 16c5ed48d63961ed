/*
 * Shows a modal message dialog with a caption, a main message, a selector of depth-limiter
 * pictures, and an explanation line whose length value depends on the picked picture. The
 * constructor fills the selector, preselects picture 1, and writes its explanation. Each later
 * pick rewrites the explanation and snaps the selector back to picture 1 for odd IDs or picture 2
 * for even IDs. Closing is only possible through the two buttons, since the control box is hidden:
 * Done returns OK and Remind-me returns Cancel.
 */
namespace GALDELIO.Pritalio.UI
{
    public class FormDepthLimiter : GALDELIO.Core.UI.Common.CoreResources.Forms.CProBaseForm
    {
        /// <summary>
        /// Released in Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton cProButtonRemindMe;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProImageSelector cProImageSelectorDepthLimiter;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox cProTextBoxMain;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox cProTextBoxExplanation;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton cProButtonDone;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel cProLabel2;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel cProLabel1;

        /// <summary>
        /// CTOR
        /// </summary>
        public FormDepthLimiter(string theTitle, string theMessage)
        {
            this.InitializeComponent();

            // The four entries alternate two pictures, so positions of the same parity show the
            // same picture, matching the parity tests in setExplanation and the change handler.
            System.Collections.Generic.List<System.Drawing.Image> images = new System.Collections.Generic.List<System.Drawing.Image>();
            images.Add(GALDELIO.Core.UI.Common.CoreResources.Pictures.depthlimiter_types103);
            images.Add(GALDELIO.Core.UI.Common.CoreResources.Pictures.depthlimiter_types63);
            images.Add(GALDELIO.Core.UI.Common.CoreResources.Pictures.depthlimiter_types103);
            images.Add(GALDELIO.Core.UI.Common.CoreResources.Pictures.depthlimiter_types63);

            // ImageList is filled before ActualImage is set, so index 1 refers to an existing
            // entry.
            this.cProImageSelectorDepthLimiter.ImageList = images;
            this.cProImageSelectorDepthLimiter.ActualImage = 1;
            this.cProImageSelectorDepthLimiter.ImageChanged += new System.EventHandler<GALDELIO.Core.Utility.EventArgs.IdEventArgs>(this.cProImageSelectorDepthLimiter_ImageChanged);
            this.Text = theTitle;
            this.cProTextBoxMain.Text = theMessage;

            this.setExplanation(1);
        }

        /// <summary>
        /// very lame approach to assign an instruction to each eye-o-meter image
        /// </summary>
        /// <param name="thePicID"></param>
        private void setExplanation(int thePicID)
        {
            double t2Minus3;
            int t2MinusPrec;
            // Odd IDs use 10.2 and even IDs use 10.7, both stored in internal length units.
            if (thePicID % 2 == 1)
            {
                t2Minus3 = 10.2;
            }
            else
            {
                t2Minus3 = 10.7;
            }
            // The precision comes from the Length default, so the shown number is rounded the
            // same way as other small lengths.
            t2MinusPrec = GALDELIO.Core.Utility.NumberProvider.GetDefaultPrecision(GALDELIO.Core.Utility.MeasureType.Length);

            // The value is converted to the user's length unit and rounded to the default
            // precision. That string and the unit notation fill the placeholders of the translated
            // format.
            this.cProTextBoxExplanation.Text = GALDELIO.Core.Utility.TranslationController.format("%1 %2 = %3 %4 - %5 %4", this, new object[] { GALDELIO.Core.Utility.NumberProvider.DoubleToString(GALDELIO.Core.Utility.UnitSystem.ConvertToUserValue(t2Minus3, GALDELIO.Core.Utility.MeasureType.Length), t2MinusPrec), GALDELIO.Core.Utility.UnitSystem.GetUnitNotation(GALDELIO.Core.Utility.MeasureType.Length) });
        }

        /// <summary>
        /// Change instruction based on image selected
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cProImageSelectorDepthLimiter_ImageChanged(object sender, GALDELIO.Core.Utility.EventArgs.IdEventArgs e)
        {
            this.setExplanation(e.ID);
            // For example, picking ID 3 shows the 10.2 text and resets the selector to 1, and
            // picking ID 4 shows 10.7 and resets to 2. The != tests skip the reset when the
            // selector is already there, so a repeated event for 1 or 2 stops without another
            // assignment.
            if (e.ID % 2 == 1)
            {
                if (e.ID != 1)
                    this.cProImageSelectorDepthLimiter.ActualImage = 1;
            }
            else if (e.ID % 2 == 0)
            {
                if (e.ID != 2)
                    this.cProImageSelectorDepthLimiter.ActualImage = 2;
            }
        }

        /// <summary>
        /// remind me later btn clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void cProButtonRemindMe_Click(object sender, System.EventArgs e)
        {
            // Cancel lets the caller tell "remind me later" apart from the OK result that Done
            // returns.
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }
        /// <summary>
        /// done btn clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void cProButtonDone_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        #region Windows Form Designer generated code


        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit dispose, not from a finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
            this.cProLabel2 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.cProButtonDone = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
            this.cProButtonRemindMe = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
            this.cProImageSelectorDepthLimiter = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProImageSelector();
            this.cProTextBoxMain = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox();
            this.cProTextBoxExplanation = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox();
            this.cProLabel1 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.myBaseMainPanel.SuspendLayout();
            this.tableLayoutPanelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // myBaseMainPanel
            // 
            this.myBaseMainPanel.Controls.Add(this.tableLayoutPanelMain);
            this.myBaseMainPanel.Size = new System.Drawing.Size(894, 696);
            // 
            // tableLayoutPanelMain
            // 
            this.tableLayoutPanelMain.ColumnCount = 5;
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 386F));
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 386F));
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelMain.Controls.Add(this.cProLabel2, 2, 2);
            this.tableLayoutPanelMain.Controls.Add(this.cProButtonDone, 1, 5);
            this.tableLayoutPanelMain.Controls.Add(this.cProButtonRemindMe, 3, 5);
            this.tableLayoutPanelMain.Controls.Add(this.cProImageSelectorDepthLimiter, 0, 1);
            this.tableLayoutPanelMain.Controls.Add(this.cProTextBoxMain, 0, 0);
            this.tableLayoutPanelMain.Controls.Add(this.cProTextBoxExplanation, 0, 3);
            this.tableLayoutPanelMain.Controls.Add(this.cProLabel1, 0, 2);
            this.tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 26);
            this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
            this.tableLayoutPanelMain.RowCount = 6;
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 380F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanelMain.Size = new System.Drawing.Size(894, 670);
            this.tableLayoutPanelMain.TabIndex = 0;
            // 
            // cProLabel2
            // 
            this.cProLabel2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.cProLabel2.AutoSize = true;
            this.cProLabel2.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanelMain.SetColumnSpan(this.cProLabel2, 2);
            this.cProLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.cProLabel2.ForeColor = System.Drawing.Color.Black;
            this.cProLabel2.IsLocalizable = true;
            this.cProLabel2.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
            this.cProLabel2.Location = new System.Drawing.Point(610, 492);
            this.cProLabel2.LocKey = "MaterialSelectionNormal6";
            this.cProLabel2.Name = "cProLabel2";
            this.cProLabel2.Size = new System.Drawing.Size(121, 15);
            this.cProLabel2.TabIndex = 6;
            this.cProLabel2.Text = "";
            this.cProLabel2.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.cProLabel2.UseScrollBar = false;
            this.cProLabel2.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Darkgray;
            // 
            // cProButtonDone
            // 
            this.cProButtonDone.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.cProButtonDone.BackColor = System.Drawing.Color.Transparent;
            this.cProButtonDone.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.cProButtonDone.FillColor = System.Drawing.Color.White;
            this.cProButtonDone.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.cProButtonDone.ForeColor = System.Drawing.Color.Black;
            this.cProButtonDone.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.cProButtonDone.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.cProButtonDone.IsLocalizable = true;
            this.cProButtonDone.Location = new System.Drawing.Point(85, 635);
            this.cProButtonDone.LocKey = "GlobalStrings44";
            this.cProButtonDone.Name = "cProButtonDone";
            this.cProButtonDone.PrimaryButton = false;
            this.cProButtonDone.Size = new System.Drawing.Size(380, 29);
            this.cProButtonDone.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Medium;
            this.cProButtonDone.TabIndex = 0;
            this.cProButtonDone.Text = "Ok";
            this.cProButtonDone.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.cProButtonDone.UseVisualStyleBackColor = false;
            this.cProButtonDone.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Darkgray;
            this.cProButtonDone.Click += new System.EventHandler(this.cProButtonDone_Click);
            // 
            // cProButtonRemindMe
            // 
            this.cProButtonRemindMe.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.cProButtonRemindMe.BackColor = System.Drawing.Color.Transparent;
            this.cProButtonRemindMe.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.cProButtonRemindMe.FillColor = System.Drawing.Color.White;
            this.cProButtonRemindMe.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.cProButtonRemindMe.ForeColor = System.Drawing.Color.Black;
            this.cProButtonRemindMe.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.cProButtonRemindMe.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.cProButtonRemindMe.IsLocalizable = true;
            this.cProButtonRemindMe.Location = new System.Drawing.Point(491, 635);
            this.cProButtonRemindMe.LocKey = "MaterialSelectionContinue";
            this.cProButtonRemindMe.Name = "cProButtonRemindMe";
            this.cProButtonRemindMe.PrimaryButton = false;
            this.cProButtonRemindMe.Size = new System.Drawing.Size(380, 29);
            this.cProButtonRemindMe.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Medium;
            this.cProButtonRemindMe.TabIndex = 1;
            this.cProButtonRemindMe.Text = "RemindMeLater";
            this.cProButtonRemindMe.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.cProButtonRemindMe.UseVisualStyleBackColor = false;
            this.cProButtonRemindMe.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Darkgray;
            this.cProButtonRemindMe.Click += new System.EventHandler(this.cProButtonRemindMe_Click);
            // 
            // cProImageSelectorDepthLimiter
            // 
            this.cProImageSelectorDepthLimiter.ActualImage = 0;
            this.cProImageSelectorDepthLimiter.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.cProImageSelectorDepthLimiter.AutoSize = true;
            this.cProImageSelectorDepthLimiter.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanelMain.SetColumnSpan(this.cProImageSelectorDepthLimiter, 5);
            this.cProImageSelectorDepthLimiter.DisabledImage = null;
            this.cProImageSelectorDepthLimiter.ImageList = null;
            this.cProImageSelectorDepthLimiter.Location = new System.Drawing.Point(3, 149);
            this.cProImageSelectorDepthLimiter.Name = "cProImageSelectorDepthLimiter";
            this.cProImageSelectorDepthLimiter.ShowImageNumber = false;
            this.cProImageSelectorDepthLimiter.Size = new System.Drawing.Size(888, 281);
            this.cProImageSelectorDepthLimiter.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProImageWidth.Large;
            this.cProImageSelectorDepthLimiter.TabIndex = 2;
            // 
            // cProTextBoxMain
            // 
            this.cProTextBoxMain.BackColor = System.Drawing.Color.White;
            this.cProTextBoxMain.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tableLayoutPanelMain.SetColumnSpan(this.cProTextBoxMain, 4);
            this.cProTextBoxMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cProTextBoxMain.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.cProTextBoxMain.ForeColor = System.Drawing.Color.Black;
            this.cProTextBoxMain.Location = new System.Drawing.Point(3, 3);
            this.cProTextBoxMain.LocKey = "";
            this.cProTextBoxMain.Multiline = true;
            this.cProTextBoxMain.Name = "cProTextBoxMain";
            this.cProTextBoxMain.ReadOnly = true;
            this.cProTextBoxMain.Size = new System.Drawing.Size(868, 94);
            this.cProTextBoxMain.TabIndex = 3;
            // 
            // cProTextBoxExplanation
            // 
            this.cProTextBoxExplanation.BackColor = System.Drawing.Color.White;
            this.cProTextBoxExplanation.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tableLayoutPanelMain.SetColumnSpan(this.cProTextBoxExplanation, 4);
            this.cProTextBoxExplanation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cProTextBoxExplanation.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.cProTextBoxExplanation.ForeColor = System.Drawing.Color.Black;
            this.cProTextBoxExplanation.Location = new System.Drawing.Point(3, 523);
            this.cProTextBoxExplanation.LocKey = "";
            this.cProTextBoxExplanation.Multiline = true;
            this.cProTextBoxExplanation.Name = "cProTextBoxExplanation";
            this.cProTextBoxExplanation.ReadOnly = true;
            this.cProTextBoxExplanation.Size = new System.Drawing.Size(868, 94);
            this.cProTextBoxExplanation.TabIndex = 4;
            // 
            // cProLabel1
            // 
            this.cProLabel1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.cProLabel1.AutoSize = true;
            this.cProLabel1.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanelMain.SetColumnSpan(this.cProLabel1, 2);
            this.cProLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.cProLabel1.ForeColor = System.Drawing.Color.Black;
            this.cProLabel1.IsLocalizable = true;
            this.cProLabel1.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
            this.cProLabel1.Location = new System.Drawing.Point(189, 492);
            this.cProLabel1.LocKey = "MaterialSelectionNormal4";
            this.cProLabel1.Name = "cProLabel1";
            this.cProLabel1.Size = new System.Drawing.Size(90, 15);
            this.cProLabel1.TabIndex = 5;
            this.cProLabel1.Text = "";
            this.cProLabel1.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.cProLabel1.UseScrollBar = false;
            this.cProLabel1.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Darkgray;
            // 
            // FormDepthLimiter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(900, 706);
            this.CloseIconVisible = false;
            this.ControlBox = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(900, 680);
            this.Name = "FormDepthLimiter";
            this.Text = "";
            this.myBaseMainPanel.ResumeLayout(false);
            this.tableLayoutPanelMain.ResumeLayout(false);
            this.tableLayoutPanelMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
