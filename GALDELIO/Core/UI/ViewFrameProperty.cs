/*
 * Dockable window whose whole area is a property grid that callers reach through the PropertyGrid
 * property, with a title that can be translated through a stored key.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI
{
  public class ViewFrameProperty
  : TD.SandDock.UserDockableWindow,
    ILocalizableForm
  {
    private string myLocKey;

    private System.ComponentModel.IContainer components;

    private PropertyGrid myPropGrid;

    public ViewFrameProperty()
    {
      myLocKey = string.Empty;
      InitializeComponent();
      // Every instance gets this same fixed Guid.
      Guid = new System.Guid( "18C9CA44-9FBF-43a4-804F-A90EEA420A6C" );
    }

    public PropertyGrid PropertyGrid
    { get { return myPropGrid; } }

    public string LocKey
    { get { return myLocKey; } set { myLocKey = value; } }

    /// <summary>
    /// The first title becomes the key; the title is then translated from the key.
    /// </summary>
    public bool LocalizeObject()
    {
      // Only the first non-empty title becomes the key, so later calls translate from the original
      // text and not from an already translated title.
      if( myLocKey == string.Empty && Text != string.Empty )
        myLocKey = Text;
      if( myLocKey != string.Empty )
        Text = TranslationController.tr( myLocKey, this );
      return TranslationController.IsTranslated( myLocKey, Text );
    }

    protected override void Dispose( bool disposing )
    {
      if( disposing && components != null )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    private void InitializeComponent()
    {
      myPropGrid = new PropertyGrid();
      SuspendLayout();
      // 
      // myPropGrid
      // 
      myPropGrid.Dock = DockStyle.Fill;
      myPropGrid.Location = new Point( 0, 0 );
      myPropGrid.Name = "myPropGrid";
      myPropGrid.Size = new Size( 250, 400 );
      myPropGrid.TabIndex = 7;
      // 
      // ViewContainerProperty
      // 
      Controls.Add( myPropGrid );
      Name = "ViewContainerProperty";
      ResumeLayout( false );
    }
  }
}
