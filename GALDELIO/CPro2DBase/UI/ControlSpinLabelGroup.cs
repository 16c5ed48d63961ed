namespace GALDELIO.CPro2DBase.UI
{
  using System.Drawing;
  using System.Windows.Forms;
  using CProControls = GALDELIO.Core.UI.Common.CoreResources.Controls;
  using ctrl = GALDELIO.Core.UI.Common.CoreResources.Controls;
  using ClickEvArgs = GALDELIO.Core.UI.Common.CoreResources.Controls.ButtonEventArgs;

  public partial class ControlSpinLabelGroup : ctrl.CProGroupBox
	{
    private System.Windows.Forms.DialogResult myDialogResult;

	  public ControlSpinLabelGroup()
	  {
		  InitializeComponent();
      // This must follow InitializeComponent, because myOkButton does not exist before it.
      myOkButton.LocalizeObject( this );
    }
   
    /// <summary>
    /// Get/set the visual style to the theme object.
    /// </summary>
    [System.ComponentModel.Category( "Appearance" )]
    [System.ComponentModel.Description( "Change the Appereance of this Form." )]
    public new GALDELIO.Core.UI.Common.CoreResources.StyleTheme VisualTheme
    {
      get
      {
        return base.VisualTheme;
      }
      set
      {
        base.VisualTheme = value;
        // The theme is passed to the button and the label so they match the group box.
        this.myOkButton.VisualTheme = value;
        this.myInfoText.VisualTheme = value;
      }
    }

    /// <summary>
    /// Access to the infotext control
    /// </summary>
    public string InfoText
    {
      set { this.myInfoText.Text = value; }
      get { return this.myInfoText.Text; }
    }

    /// <summary>
    /// Posibility to add items to the spinbox
    /// </summary>
    public string[] SpinBoxTextList
    {
      set
      {
        // This replaces the whole list rather than appending to it.
        this.mySpinBox.Items.Clear();
        this.mySpinBox.Items.AddRange( value );
      }
    }

    /// <summary>
    /// Posibility to set the selected Item
    /// </summary>
    public string SpinBoxSelected
    {
      get { 
        // This getter indexes Items directly, so an empty list throws here.
        return (string)this.mySpinBox.Items[this.mySpinBox.IndexOfVisibleItem]; 
      }
      set
      {
        this.mySpinBox.IndexOfVisibleItem = this.mySpinBox.FindStringExact( value );
      }
    }

    /// <summary>
    /// Posibility to select via index
    /// </summary>
    public int SpinBoxSelectedIndex
    {
      get
      {
        return this.mySpinBox.SelectedIndex;
      }
      set
      {
        if( this.mySpinBox.Items.Count > 0 )
        {
          // Indexes outside 0..Count-1, or any index on an empty list, are ignored and leave the
          // selection unchanged.
          if( value >= 0 && value < this.mySpinBox.Items.Count )
          {
            this.mySpinBox.Text = (string)this.mySpinBox.Items[value];
          }
        }
      }
    }

    /// <summary>
    /// Sets the font
    /// </summary>
    [System.ComponentModel.Category( "Apperance" )]
    [System.ComponentModel.Description( "Gets/sets the font." )]
    public Font SpinBoxFont
    {
        get { return this.mySpinBox.Font; }
        set { this.mySpinBox.Font = value; }
    }

    /// <summary>
    /// Makes the spin method wait the OK button was pressed.
    /// </summary>
    public void WaitOnButton()
    {
      // Reset first so an earlier OK press does not end this wait at once.
      myDialogResult = System.Windows.Forms.DialogResult.None;
      this.myOkButton.Focus();
      // Application.DoEvents keeps the interface responsive and lets onOkClicked run on this same
      // thread; without it the loop never ends. Call this only from the UI thread. Other events,
      // including further calls into this control, are processed while waiting.
      while( myDialogResult == System.Windows.Forms.DialogResult.None && !this.IsDisposed && !this.Disposing )
      {
        Application.DoEvents();
        // The 250 ms pause limits CPU use, so the return can lag the click by up to a quarter
        // second.
        System.Threading.Thread.Sleep( 250 );
      }
    }

    /// <summary>
    /// The OK button was pressed.
    /// </summary>
    private void onOkClicked( object theSender, System.EventArgs theArgs )
    {
      myDialogResult = System.Windows.Forms.DialogResult.OK;
    }	
  }
}
