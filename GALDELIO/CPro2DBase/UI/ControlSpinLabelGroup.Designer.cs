namespace GALDELIO.CPro2DBase.UI
{
    using CProControls = GALDELIO.Core.UI.Common.CoreResources.Controls;
  
  partial class ControlSpinLabelGroup
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose( bool disposing )
    {
      if( disposing && ( components != null ) )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    #region Windows Form Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.myInfoText = new CProControls.CProLabel();
      this.mySpinBox = new CProControls.ControlSpinBox(); 
      this.myOkButton = new CProControls.CProButton();
      this.SuspendLayout();
      // 
      // myInfoText
      //
      this.myInfoText.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Centre;
      this.myInfoText.BackColor = System.Drawing.Color.Transparent;
      this.myInfoText.Dock = System.Windows.Forms.DockStyle.Top;
      this.myInfoText.ForeColor = System.Drawing.Color.Black;
      this.myInfoText.Font = new System.Drawing.Font( "Segoe UI", 14, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel );
      this.myInfoText.Location = new System.Drawing.Point( 3, 19 );
      this.myInfoText.Margin = new System.Windows.Forms.Padding( 4 );
      this.myInfoText.Name = "myInfoText";
      this.myInfoText.Size = new System.Drawing.Size( 514, 40 );
      this.myInfoText.TabIndex = 0;
      this.myInfoText.Text = "~No text set~";
      this.myInfoText.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myInfoText.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LightTheme;
      // 
      // mySpinBox
      // 
      this.mySpinBox.Font = new System.Drawing.Font( "Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ( ( byte )( 0 ) ) );
      this.mySpinBox.FormattingEnabled = true;
      this.mySpinBox.ItemHeight = 17;
      this.mySpinBox.IndexOfVisibleItem = 0;
      this.mySpinBox.Location = new System.Drawing.Point( 151, 70 );
      this.mySpinBox.Name = "mySpinBox";
      this.mySpinBox.Size = new System.Drawing.Size( 219, 21 );
      this.mySpinBox.TabIndex = 1;
      this.mySpinBox.TheTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      //
      // myOkButton
      //
      this.myOkButton.BackColor = System.Drawing.Color.Transparent;
      this.myOkButton.DisableForeColor = System.Drawing.Color.FromArgb( ( ( int )( ( byte )( 204 ) ) ), ( ( int )( ( byte )( 204 ) ) ), ( ( int )( ( byte )( 204 ) ) ) );
      this.myOkButton.FillColor = System.Drawing.Color.White;
      this.myOkButton.Font = new System.Drawing.Font( "Segoe UI", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel );
      this.myOkButton.ForeColor = System.Drawing.Color.White;
      this.myOkButton.GradientBottom = System.Drawing.Color.FromArgb( ( ( int )( ( byte )( 22 ) ) ), ( ( int )( ( byte )( 79 ) ) ), ( ( int )( ( byte )( 142 ) ) ) );
      this.myOkButton.GradientTop = System.Drawing.Color.FromArgb( ( ( int )( ( byte )( 0 ) ) ), ( ( int )( ( byte )( 157 ) ) ), ( ( int )( ( byte )( 224 ) ) ) );
      this.myOkButton.Location = new System.Drawing.Point( 216, 101 );
      this.myOkButton.LocKey = "dialog_defaut_ok";
      this.myOkButton.Name = "myOkButton";
      this.myOkButton.PrimaryButton = true;
      this.myOkButton.Size = new System.Drawing.Size( 88, 22 );
      this.myOkButton.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Width_80;
      this.myOkButton.TabIndex = 2;
      this.myOkButton.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myOkButton.UseVisualStyleBackColor = false;
      this.myOkButton.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LightTheme;
      this.myOkButton.Click += new System.EventHandler( this.onOkClicked );
      // 
      // ControlSpinLabelGroup
      // 
      this.Controls.Add( this.myOkButton );
      this.Controls.Add( this.mySpinBox );
      this.Controls.Add( this.myInfoText );
      this.Margin = new System.Windows.Forms.Padding( 3, 6, 3, 3 );
      this.Size = new System.Drawing.Size( 520, 130 );
      this.ResumeLayout( false );
    }

    #endregion

	  private CProControls.CProLabel myInfoText;
	  private CProControls.ControlSpinBox mySpinBox;
    private CProControls.CProButton myOkButton;
  }
}
