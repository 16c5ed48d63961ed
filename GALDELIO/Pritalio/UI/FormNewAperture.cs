#region Using Directives

using System;
using System.Windows.Forms;

using GALDELIO.Core.UI.Common;

#endregion

namespace GALDELIO.Pritalio.UI
{
  /// <summary>
  /// Class for creating new Apertures
  /// </summary>
  public partial class FormNewAperture : OperationView
  {
    #region Members

    /// <summary>
    /// Ddefinition of event for Aperture list changed
    /// </summary>
    public event EventHandler ApertureListChanged;

    #endregion

    #region Constructor/Destructor
    /// <summary>
    /// Constructor for class FormNewAperture
    /// </summary>
    public FormNewAperture()
    {
      InitializeComponent();
      myCloseBtn.PrimaryButton = true;
    }
    #endregion

    #region Properties
    /// <summary>
    /// Aperture Name property
    /// </summary>
    public string ApertureName
    {
      get { return myNameEdt.Text; }
      set { myNameEdt.Text = value; }
    }

    /// <summary>
    /// Selected aperture list
    /// </summary>
    public object ApertureList
    {
      // This is null when no list is selected. Setting an object that is not in Items leaves the
      // selection unchanged.
      get { return myListCombo.SelectedItem; }
      set { myListCombo.SelectedItem = value; }
    }
    #endregion

    #region Functions
    /// <summary>
    /// Initializes aperture list combo with array of objects
    /// 
    /// </summary>
    /// <param name="theObjects">Array of objects</param>
    public void InitApertureLists(object[] theObjects)
    {
      // Clearing first also drops the designer's default entry. A null or empty array leaves the
      // combo empty, with nothing selected.
      myListCombo.Items.Clear();
      if (theObjects != null && theObjects.Length > 0)
      {
        myListCombo.Items.AddRange(theObjects);
        // Selecting the first item here raises SelectedIndexChanged, so ApertureListChanged fires
        // during initialisation.
        myListCombo.SelectedIndex = 0;
      }
    }
    #endregion

    #region Callbacks

    /// <summary>
    /// Wired to the combo's SelectedIndexChanged. The form itself is always passed as the sender.
    /// </summary>
    private void onApertureListChanged(object sender, EventArgs e)
    {
      if (ApertureListChanged != null)
        ApertureListChanged( this, new EventArgs() );
    }

    #endregion
  }
}
