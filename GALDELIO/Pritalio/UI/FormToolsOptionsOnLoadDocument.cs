/*
 * Modal dialog that asks how tools should be handled when a document is loaded. The choices are to
 * use the application tools without writing them into the document, to use them and write them in,
 * or to use the document's own tools. The caller shows the file name with SetFileName, opens the
 * dialog, and after OK reads SelectedToolsOption. All three radio buttons share one CheckedChanged
 * handler that bolds the checked choice.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using GALDELIO.Core.Utility;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI.Common.CoreResources.Forms;


namespace GALDELIO.Pritalio.UI
{
  public class FormToolsOptionsOnLoadDocument : OperationView
  {

    /// <summary>
    /// The label's localization key, saved after the controls exist. SetFileName formats from this
    /// key each time, so calling it again never formats text that was already formatted.
    /// </summary>
    private string myFileNameInitialText;

    #region Construction
    //-------------------------------------------------------------
    public FormToolsOptionsOnLoadDocument()
      : base()
    {

        this.InitializeReplacementLocalization();

      InitializeComponent();

      // This must follow InitializeComponent, because the label and its key are created there.
      myFileNameInitialText = myFileNameLbl.LocKey;

      myUseAppToolsWriteFalse.Checked = true; // Default Setting is Application Tools without saving it into the document.

      // The OK button closes the dialog with DialogResult.OK, so the caller can test the result of
      // ShowDialog before reading the choice.
      myOkBtn.DialogResult = DialogResult.OK;
    }

    /// <summary>
    /// Prepares the localization of the texts that carry replacements. The only such text, the file
    /// name caption, is kept out of the plain localization by its label (IsLocalizable = false) and is
    /// formatted from its key by SetFileName, so there is nothing to prepare before the controls exist.
    /// </summary>
    private void InitializeReplacementLocalization()
    {
    }

    #endregion Construction

    #region Public methods
    /// <summary>
    /// Set the filename in the dialog label
    /// </summary>
    //----------------------------------------------------------------
    public void SetFileName(string theFileName)
    {
      // The key serves as a format template, with the file name as its replacement.
      myFileNameLbl.Text = TranslationController.format(myFileNameInitialText, this, theFileName);
    }
    /// <summary>
    /// Returns the selected Tools Option
    /// </summary>
    //----------------------------------------------------------------
    public ToolsOptionsOnLoad SelectedToolsOption
    {
        get 
        {
            // The checks run in a fixed order and DocumentTools is the fallback. It is returned
            // when the document-tools button is checked, and also when neither of the first two
            // buttons is checked.
            if (myUseAppToolsWriteFalse.Checked) return ToolsOptionsOnLoad.ApplicationToolsSaveInDocFalse;
            if (myUseAppToolsWriteTrue.Checked) return ToolsOptionsOnLoad.ApplicationToolsSaveInDocTrue;
            return ToolsOptionsOnLoad.DocumentTools;
        
        }
    }


    public enum ToolsOptionsOnLoad
    {
        /// <summary>
        /// Application Tools without saving tools into the file.
        /// </summary>
        ApplicationToolsSaveInDocFalse,
        /// <summary>
        /// Application Tools With saving tools into the file.
        /// </summary>
        ApplicationToolsSaveInDocTrue,
        /// <summary>
        /// The Tools from the File should be used.
        /// </summary>
        DocumentTools
    }
    #endregion Public methods

    /// <summary>
    /// Handles the Checked status of the RadioButtons and shows the checked one in bold font.
    /// </summary>
    //-------------------------------------------------------------------
    private void onCheckedChanged(object sender, EventArgs e)
    {
        // Each new font copies the label's family and size, so only the style differs between the
        // buttons. All three are restyled on each event, so the button losing its check goes back
        // to regular.
        myUseDocTools.Font = new Font(myFileNameLbl.Font, myUseDocTools.Checked ? FontStyle.Bold : FontStyle.Regular);
        myUseAppToolsWriteTrue.Font = new Font(myFileNameLbl.Font, myUseAppToolsWriteTrue.Checked ? FontStyle.Bold : FontStyle.Regular);
        myUseAppToolsWriteFalse.Font = new Font(myFileNameLbl.Font, myUseAppToolsWriteFalse.Checked ? FontStyle.Bold : FontStyle.Regular);
    }

    /// <summary>
    /// Free resources hold by the form.
    /// </summary>
    //----------------------------------------------------------------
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

    /// <summary>
    /// Initializes the components of this dialog.
    /// </summary>
    //-------------------------------------------------------------------
    private void InitializeComponent()
    {
      this.myFileNameLbl = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.myUseAppToolsWriteTrue = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton();
      this.myUseAppToolsWriteFalse = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton();
      this.myUseDocTools = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton();
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.myMainPanel.SuspendLayout();
      this.tableLayoutPanel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // myBaseMainPanel
      // 
      this.myBaseMainPanel.Size = new System.Drawing.Size(794, 229);
      // 
      // myUserBtnPanel
      // 
      this.myUserBtnPanel.Location = new System.Drawing.Point(0, 164);
      this.myUserBtnPanel.Size = new System.Drawing.Size(430, 39);
      // 
      // myMainPanel
      // 
      this.myMainPanel.Controls.Add(this.tableLayoutPanel1);
      this.myMainPanel.Size = new System.Drawing.Size(794, 164);
      // 
      // myFileNameLbl
      // 
      this.myFileNameLbl.AutoSize = true;
      this.myFileNameLbl.BackColor = System.Drawing.Color.Transparent;
      this.myFileNameLbl.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 9F);
      this.myFileNameLbl.ForeColor = System.Drawing.Color.Black;
      this.myFileNameLbl.IsLocalizable = false;
      this.myFileNameLbl.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Auto;
      this.myFileNameLbl.LocKey = "D_FORM_TOOLSOPTION_CHECKVERSIONCAPTION";
      this.myFileNameLbl.Location = new System.Drawing.Point(12, 3);
      this.myFileNameLbl.Margin = new System.Windows.Forms.Padding(12, 3, 12, 3);
      this.myFileNameLbl.Name = "myFileNameLbl";
      this.myFileNameLbl.Size = new System.Drawing.Size(24, 21);
      this.myFileNameLbl.TabIndex = 0;
      this.myFileNameLbl.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myFileNameLbl.UseScrollBar = false;
      this.myFileNameLbl.VisualTheme = StyleTheme.SilverCrysis;
      // 
      // myUseAppToolsWriteTrue
      // 
      this.myUseAppToolsWriteTrue.AutoSize = true;
      this.myUseAppToolsWriteTrue.BackColor = System.Drawing.Color.Transparent;
      this.myUseAppToolsWriteTrue.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
      this.myUseAppToolsWriteTrue.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 9F);
      this.myUseAppToolsWriteTrue.ForeColor = System.Drawing.Color.Black;
      this.myUseAppToolsWriteTrue.GradientBottom = System.Drawing.Color.FromArgb(22, 79, 142);
      this.myUseAppToolsWriteTrue.GradientTop = System.Drawing.Color.FromArgb(0, 157, 224);
      this.myUseAppToolsWriteTrue.IsLocalizable = true;
      this.myUseAppToolsWriteTrue.LocKey = "D_FORM_TOOLSOPTION_APPTOOLS_SAVE";
      this.myUseAppToolsWriteTrue.Location = new System.Drawing.Point(12, 129);
      this.myUseAppToolsWriteTrue.Margin = new System.Windows.Forms.Padding(12, 3, 12, 3);
      this.myUseAppToolsWriteTrue.Name = "myUseAppToolsWriteTrue";
      this.myUseAppToolsWriteTrue.Size = new System.Drawing.Size(38, 18);
      this.myUseAppToolsWriteTrue.TabIndex = 2;
      this.myUseAppToolsWriteTrue.UseVisualStyleBackColor = false;
      this.myUseAppToolsWriteTrue.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.SilverCrysis;
      this.myUseAppToolsWriteTrue.CheckedChanged += new System.EventHandler(this.onCheckedChanged);
      // 
      // myUseAppToolsWriteFalse
      // 
      this.myUseAppToolsWriteFalse.AutoSize = true;
      this.myUseAppToolsWriteFalse.BackColor = System.Drawing.Color.Transparent;
      this.myUseAppToolsWriteFalse.Checked = true;
      this.myUseAppToolsWriteFalse.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
      this.myUseAppToolsWriteFalse.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 9F);
      this.myUseAppToolsWriteFalse.ForeColor = System.Drawing.Color.Black;
      this.myUseAppToolsWriteFalse.GradientBottom = System.Drawing.Color.FromArgb(22, 79, 142);
      this.myUseAppToolsWriteFalse.GradientTop = System.Drawing.Color.FromArgb(0, 157, 224);
      this.myUseAppToolsWriteFalse.IsLocalizable = true;
      this.myUseAppToolsWriteFalse.LocKey = "D_FORM_TOOLSOPTION_APPTOOLS_DONOTSAVE";
      this.myUseAppToolsWriteFalse.Location = new System.Drawing.Point(12, 110);
      this.myUseAppToolsWriteFalse.Margin = new System.Windows.Forms.Padding(12, 3, 12, 3);
      this.myUseAppToolsWriteFalse.Name = "myUseAppToolsWriteFalse";
      this.myUseAppToolsWriteFalse.Size = new System.Drawing.Size(38, 18);
      this.myUseAppToolsWriteFalse.TabIndex = 1;
      this.myUseAppToolsWriteFalse.TabStop = true;
      this.myUseAppToolsWriteFalse.UseVisualStyleBackColor = false;
      this.myUseAppToolsWriteFalse.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.SilverCrysis;
      this.myUseAppToolsWriteFalse.CheckedChanged += new System.EventHandler(this.onCheckedChanged);
      // 
      // myUseDocTools
      // 
      this.myUseDocTools.AutoSize = true;
      this.myUseDocTools.BackColor = System.Drawing.Color.Transparent;
      this.myUseDocTools.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
      this.myUseDocTools.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 9F);
      this.myUseDocTools.ForeColor = System.Drawing.Color.Black;
      this.myUseDocTools.GradientBottom = System.Drawing.Color.FromArgb(22, 79, 142);
      this.myUseDocTools.GradientTop = System.Drawing.Color.FromArgb(0, 157, 224);
      this.myUseDocTools.IsLocalizable = true;
      this.myUseDocTools.LocKey = "D_FORM_TOOLSOPTION_APPTOOLS_USERTOOLSFROMDOC";
      this.myUseDocTools.Location = new System.Drawing.Point(12, 148);
      this.myUseDocTools.Margin = new System.Windows.Forms.Padding(12, 3, 12, 3);
      this.myUseDocTools.Name = "myUseDocTools";
      this.myUseDocTools.Size = new System.Drawing.Size(38, 18);
      this.myUseDocTools.TabIndex = 3;
      this.myUseDocTools.UseVisualStyleBackColor = false;
      this.myUseDocTools.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.SilverCrysis;
      this.myUseDocTools.CheckedChanged += new System.EventHandler(this.onCheckedChanged);
      // 
      // tableLayoutPanel1
      // 
      this.tableLayoutPanel1.AutoSize = true;
      this.tableLayoutPanel1.ColumnCount = 1;
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.Controls.Add(this.myFileNameLbl, 0, 0);
      this.tableLayoutPanel1.Controls.Add(this.myUseAppToolsWriteFalse, 0, 1);
      this.tableLayoutPanel1.Controls.Add(this.myUseAppToolsWriteTrue, 0, 2);
      this.tableLayoutPanel1.Controls.Add(this.myUseDocTools, 0, 3);
      this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.RowCount = 4;
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.Size = new System.Drawing.Size(794, 164);
      this.tableLayoutPanel1.TabIndex = 4;
      // 
      // FormToolsOptionsOnLoadDocument
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(800, 239);
      this.LocKey = "D_MM_FILE_DOCSETTINGS";
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FormToolsOptionsOnLoadDocument";
      this.Resizable = false;
      this.ShowDialogButtons = "OkCancel";
      this.myMainPanel.ResumeLayout(false);
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel1.PerformLayout();
      this.ResumeLayout(false);

    }

    private System.ComponentModel.IContainer components;
    private CProLabel myFileNameLbl;
    private CProRadioButton myUseAppToolsWriteTrue;
    private CProRadioButton myUseAppToolsWriteFalse;
    private CProRadioButton myUseDocTools;
    /// <summary>
    /// Holds the label in row 0 and the three buttons in rows 1 to 3. Row 0 has a 100 percent
    /// style, so it takes all spare height.
    /// </summary>
    private TableLayoutPanel tableLayoutPanel1;
  }

}
