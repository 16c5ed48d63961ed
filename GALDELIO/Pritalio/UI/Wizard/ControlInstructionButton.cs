namespace GALDELIO.Pritalio.UI.Wizard
{
  using System.Drawing;
  using System.Windows.Forms;

  using CProButton = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton;
  using ControlBaseInstruction = GALDELIO.Core.UI.Common.CoreResources.Wizard.ControlBaseInstruction;

  /// <summary>
  /// A wizard instruction with a button the wizard form connects to its action.
  /// </summary>
  public class ControlInstructionButton : ControlBaseInstruction
  {
    private CProButton myButton;

    public ControlInstructionButton(Image theImage, string theText) : base(theImage, theText)
    {
      this.myButton = new CProButton();
      this.myButton.Dock = DockStyle.Top;
      this.myButton.Name = "myButton";
      this.myLayoutPanel.Controls.Add(this.myButton);
    }

    public CProButton ButtonControl
    {
      get { return this.myButton; }
    }

    /// <summary>
    /// The tooltip of the button.
    /// </summary>
    public string ButtonToolTip
    {
      get { return this.myToolTip == null ? null : this.myToolTip.GetToolTip(this.myButton); }
      set
      {
        if (this.myToolTip == null)
          this.myToolTip = new ToolTip();
        this.myToolTip.SetToolTip(this.myButton, value);
      }
    }

    /// <summary>
    /// The image of the button.
    /// </summary>
    public Image ButtonImage
    {
      get { return this.myButton.Image; }
      set { this.myButton.Image = value; }
    }

    private ToolTip myToolTip;
  }
}
