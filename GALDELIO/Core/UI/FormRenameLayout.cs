/*
 * A modal dialog for renaming a layout. The constructor stores a caller-supplied check delegate
 * and the current name, and pre-fills the text box. The OK handler then picks the dialog result.
 * If the check accepts the text, LayoutName is updated and the result is OK. If the text is
 * unchanged, the result is Cancel. Otherwise a message is shown and the dialog stays open.
 */
namespace GALDELIO.Core.UI
{
    using System;
    using System.Windows.Forms;

    using GALDELIO.Core.UI.Common.CoreResources;
    using GALDELIO.Core.UI.Common.CoreResources.Forms;
    using GALDELIO.Core.UI.Common.CoreResources.Controls;
    using GALDELIO.Core.Utility;

    /// <summary>
    /// Form to rename the layout name
    /// </summary>
    public class FormRenameLayout : CProBaseForm
    {
        /// <summary>
        /// Interface for checking the lay outname
        /// </summary>
        /// <param name="theLayoutName">layout name</param>
        /// <returns>check result</returns>
        public delegate bool IsLayoutNameOk(string theLayoutName);

        /// <summary>
        /// Returned by LayoutName; it starts as the current name and is replaced only in the
        /// accepted branch of onOkBtn_Click.
        /// </summary>
        private string myLayoutName;
        /// <summary>
        /// Invoked with the text box contents on every OK click; the constructor accepts null
        /// without complaint.
        /// </summary>
        private IsLayoutNameOk myIsLayoutNameOkMethod;

        /// <summary>
        /// Standard dispose.
        /// </summary>
        /// <param name="disposing">Flag to dispose it</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // Runs whether or not disposing is set, so the base form's own cleanup always follows.
            base.Dispose(disposing);
        }

        /// <summary>
        /// InitializeComponent function of the windows forms designer.
        /// Required method for the designer support -
        /// do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.myNameEdt = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox();
            this.myOkButton = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
            this.myCancelBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
            GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myNameLabel = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.myBaseMainPanel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // myBaseMainPanel
            // 
            this.myBaseMainPanel.Controls.Add(this.tableLayoutPanel1);
            this.myBaseMainPanel.Size = new System.Drawing.Size(464, 102);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(myNameLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.myNameEdt, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.myOkButton, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.myCancelBtn, 2, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 26);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(464, 76);
            this.tableLayoutPanel1.TabIndex = 8;
            // 
            // myNameLabel
            // 
            myNameLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            myNameLabel.AutoSize = true;
            myNameLabel.Location = new System.Drawing.Point(3, 31);
            myNameLabel.Name = "myNameLabel";
            this.tableLayoutPanel1.SetRowSpan(myNameLabel, 2);
            myNameLabel.Size = new System.Drawing.Size(63, 13);
            myNameLabel.TabIndex = 2;
            myNameLabel.LocKey = "TEXT_NEW_NAME";
            // 
            // myNameEdt
            // 
            this.myNameEdt.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.myNameEdt.Location = new System.Drawing.Point(72, 28);
            this.myNameEdt.Name = "myNameEdt";
            this.tableLayoutPanel1.SetRowSpan(this.myNameEdt, 2);
            this.myNameEdt.Size = new System.Drawing.Size(245, 20);
            this.myNameEdt.TabIndex = 0;
            // 
            // myOkButton
            // 
            this.myOkButton.BackColor = System.Drawing.Color.Transparent;
            this.myOkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.myOkButton.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.myOkButton.FillColor = System.Drawing.Color.White;
            this.myOkButton.Font = new System.Drawing.Font("Lato Semibold", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.myOkButton.ForeColor = System.Drawing.Color.White;
            this.myOkButton.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));
            this.myOkButton.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
            this.myOkButton.LocKey = "TEXT_OKBUTTON";
            this.myOkButton.Location = new System.Drawing.Point(332, 5);
            this.myOkButton.Margin = new System.Windows.Forms.Padding(12, 5, 12, 5);
            this.myOkButton.Name = "myOkButton";
            this.myOkButton.PrimaryButton = true;
            this.myOkButton.Size = new System.Drawing.Size(120, 26);
            this.myOkButton.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Width120;
            this.myOkButton.TabIndex = 1;
            this.myOkButton.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myOkButton.UseVisualStyleBackColor = false;
            this.myOkButton.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Blue;
            this.myOkButton.Click += new System.EventHandler(this.onOkBtn_Click);
            // 
            // myCancelBtn
            // 
            this.myCancelBtn.BackColor = System.Drawing.Color.Transparent;
            this.myCancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.myCancelBtn.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.myCancelBtn.FillColor = System.Drawing.Color.White;
            this.myCancelBtn.Font = new System.Drawing.Font("Lato Semibold", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.myCancelBtn.ForeColor = System.Drawing.Color.Black;
            this.myCancelBtn.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.myCancelBtn.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.myCancelBtn.LocKey = "TEXT_CANCELBUTTON";
            this.myCancelBtn.Location = new System.Drawing.Point(332, 41);
            this.myCancelBtn.Margin = new System.Windows.Forms.Padding(12, 5, 12, 5);
            this.myCancelBtn.Name = "myCancelBtn";
            this.myCancelBtn.PrimaryButton = false;
            this.myCancelBtn.Size = new System.Drawing.Size(120, 26);
            this.myCancelBtn.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Width120;
            this.myCancelBtn.TabIndex = 2;
            this.myCancelBtn.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myCancelBtn.UseVisualStyleBackColor = false;
            this.myCancelBtn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Blue;
            // 
            // FormRenameLayout
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AcceptButton = this.myOkButton;
            this.CancelButton = this.myCancelBtn;
            this.ClientSize = new System.Drawing.Size(470, 112);
            this.LocKey = "TEXT_RENAME_LAYOUT";
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(470, 112);
            this.MinimizeBox = false;
            this.ActiveControl = this.myNameEdt;
            this.Name = "FormRenameLayout";
            this.Resizable = false;
            this.myBaseMainPanel.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Text box to get the new layout name.
        /// </summary>
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox myNameEdt;
        /// <summary>
        /// Set as AcceptButton, so Enter also routes through onOkBtn_Click, which overrides its
        /// preset OK result.
        /// </summary>
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton myOkButton;
        /// <summary>
        /// Set as CancelButton with no click handler, so Escape or a click closes the dialog with
        /// Cancel and LayoutName untouched.
        /// </summary>
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton myCancelBtn;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;

        /// <summary>
        /// Get the new LayoutName.
        /// </summary>
        public string LayoutName
        {
            // Holds the current name until an accepted rename replaces it.
            get { return myLayoutName; }
        }

        /// <summary>
        /// Construct the form
        /// </summary>
        /// <param name="theIsLayoutNameOkMethod">Method to check the layout name.</param>
        /// <param name="theCurrLayoutName">Current layout name.</param>
        public FormRenameLayout(IsLayoutNameOk theIsLayoutNameOkMethod, string theCurrLayoutName)
        {
            // Must run before the text box is filled, since the text box exists only after
            // InitializeComponent.
            InitializeComponent();

            // No null check is made here; null is handled in onOkBtn_Click.
            myIsLayoutNameOkMethod = theIsLayoutNameOkMethod;
            // Seeding the stored name with the current one lets the OK handler tell an unchanged
            // name apart from a rejected new one.
            myLayoutName = theCurrLayoutName;
            // The text box starts with the current name, so pressing OK at once takes the accepted
            // or unchanged path, never the error path.
            myNameEdt.Text = theCurrLayoutName;
        }

        /// <summary>
        /// Event for ok button
        /// </summary>
        /// <param name="theSender">Sender object</param>
        /// <param name="theArgs">Parameters</param>
        private void onOkBtn_Click(object theSender, EventArgs theArgs)
        {
            // With no check method supplied, every name is rejected, so only an unchanged name can
            // close the dialog through OK.
            if (myIsLayoutNameOkMethod != null && myIsLayoutNameOkMethod(myNameEdt.Text))
            {
                // LayoutName changes only here, so callers see the new name only after the check
                // accepted it.
                myLayoutName = myNameEdt.Text;
                // Example: current name "Main", user types "Main 2", the check returns true, so
                // LayoutName becomes "Main 2".
                DialogResult = DialogResult.OK;
            }
            else if (myNameEdt.Text == myLayoutName)
            {
                // This is reached only when the check rejects or is missing. An unchanged name the
                // check accepts takes the OK branch above instead.
                DialogResult = DialogResult.Cancel;
            }
            else
            {
                // The message box is owned by this dialog; both texts come from translation keys.
                CProMessageBox.ShowInformationOn(
                  this,
                  TranslationController.tr("TEXT_INVALID_NAME", this),
                  TranslationController.tr("TEXT_RENAME_LAYOUT", this) );
                // Clearing the result keeps the dialog open, because the OK button's own
                // DialogResult would otherwise close it after this handler runs.
                DialogResult = DialogResult.None;
            }
        }
    }
}
