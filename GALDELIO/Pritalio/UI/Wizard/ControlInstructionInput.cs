/*
 * A wizard instruction step that adds a numeric entry box to the base step's image and text, and
 * exposes the entered number as InputValue. The constructor builds the box with a range of 0.001
 * to 8.999 and a step of 1, then sets the image and text, then replaces the box's font through
 * CProFont.
 */
namespace GALDELIO.Pritalio.UI.Wizard
{
  using System.Drawing;
  using System.ComponentModel;
  using System.Windows.Forms;
  using GALDELIO.Core.UI.Common.CoreResources;

  using CProFont = GALDELIO.Core.UI.Common.CoreResources.CProFont;
  using CProNumericUpDown = GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown;
  using ControlBaseInstruction = GALDELIO.Core.UI.Common.CoreResources.Wizard.ControlBaseInstruction;
  using MeasureType = GALDELIO.Core.Utility.MeasureType;

  public class ControlInstructionInput : ControlBaseInstruction
  {
    private IContainer components;
    private CProNumericUpDown myInput;

    [System.Diagnostics.DebuggerNonUserCode]
    [System.Diagnostics.DebuggerStepThrough]
    protected override void Dispose(bool disposing)
    {
      // The components container is never created here, so it can be null.
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
      }

      base.Dispose(disposing);
    }

    [System.Diagnostics.DebuggerNonUserCode]
    [System.Diagnostics.DebuggerStepThrough]
    private void InitializeComponent()
    {
      this.myInput = new CProNumericUpDown();
      ((ISupportInitialize)this.myInput).BeginInit();
      this.SuspendLayout();

      // 
      // myLayoutPanel
      // 
      this.myLayoutPanel.Controls.Add(this.myInput);

      // 
      // myInput
      // 
      this.myInput.BackColor = Color.White;
      this.myInput.Dock = DockStyle.Top;
      this.myInput.Font = new Font("Microsoft Sans Serif", 9F);
      this.myInput.ForeColor = Color.Black;
      this.myInput.Increment = 1D;
      this.myInput.Location = new Point(338, 193);
      this.myInput.Maximum = 8.999D;
      this.myInput.MeasureType = MeasureType.Geneirc;
      this.myInput.Minimum = 0.001D;
      this.myInput.Name = "myInput";
      this.myInput.Size = new Size(183, 22);
      this.myInput.TabIndex = 0;
      this.myInput.UserValue = 0D;
      this.myInput.VisualTheme = StyleTheme.Operator;

      // 
      // ControlInstructionInput
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Name = "ControlInstructionInput";

      ((ISupportInitialize)this.myInput).EndInit();
      this.ResumeLayout(false);
    }

    [System.Diagnostics.DebuggerNonUserCode]
    [System.Diagnostics.DebuggerStepThrough]
    public ControlInstructionInput(Image theImage, string theText) : base(theImage, theText)
    {
      this.InitializeComponent();

      this.InfoImage = theImage;
      this.InfoText = theText;

      this.myInput.Font = CProFont.ConvertFont(this.myInput.Font);
    }

    /// <summary>
    /// Reads and writes myInput.Value with no extra range checking of its own.
    /// </summary>
    public double InputValue
    {
      [System.Diagnostics.DebuggerNonUserCode]
      [System.Diagnostics.DebuggerStepThrough]
      get { return this.myInput.Value; }
      [System.Diagnostics.DebuggerNonUserCode]
      [System.Diagnostics.DebuggerStepThrough]
      set { this.myInput.Value = value; }
    }
  }
}
