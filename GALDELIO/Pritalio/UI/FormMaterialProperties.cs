/*
 * Shows a dialog for picking a material and entering its width, height and depth, with a flag for
 * saving these as the default. The caller fills the list with InitPredefinedMaterials, then sets
 * or reads the properties around showing the form. Each change to the list or a dimension re-runs
 * onValuesChanged, which enables OK only when a material is selected and all three dimensions are
 * above zero. ForceMode hides Cancel and the close icon, and onFormClosing then lets the user
 * close the form only with OK.
 */
using System;
using System.Windows.Forms;

namespace GALDELIO.Pritalio.UI
{
  // ------------------------------------------------------------------------------------------------
  public partial class FormMaterialProperties : GALDELIO.Core.UI.Common.CoreResources.Forms.CProBaseForm
  {
    #region construction
    // ----------------------------------------------------------------------------------------------
    public FormMaterialProperties()
    {
      // InitializeComponent hooks onValuesChanged to the combo and all three up-downs, so it must
      // run before any property is used.
      InitializeComponent();
    }
    // ----------------------------------------------------------------------------------------------
    #endregion

    #region properties
    // ----------------------------------------------------------------------------------------------
    public GALDELIO.Core.ToolLibrary.Material MaterialType
    {
      // Gives null when nothing is selected.
      get { return myMaterialsCombo.SelectedItem as GALDELIO.Core.ToolLibrary.Material; }
      set
      {
        // A null value is ignored, so the current selection stays in place.
        if (value is GALDELIO.Core.ToolLibrary.Material && myMaterialsCombo.Items != null)
        {
          myMaterialsCombo.SelectedItem = value;
        }
      }
    }
    // ----------------------------------------------------------------------------------------------
    public double MaterialWidth
    {
      get { return myWidthUpDown.Value; }
      set { myWidthUpDown.Value = value; }
    }
    // ----------------------------------------------------------------------------------------------
    public double MaterialHeight
    {
      get { return myHeightUpDown.Value; }
      set { myHeightUpDown.Value = value; }
    }
    // ----------------------------------------------------------------------------------------------
    public double MaterialDepth
    {
      get { return myDepthUpDown.Value; }
      set { myDepthUpDown.Value = value; }
    }
    // ----------------------------------------------------------------------------------------------
    public bool SaveAsDefault
    {
      get { return myDefaultCheckBox.Checked; }
      set { myDefaultCheckBox.Checked = value; }
    }
    // ----------------------------------------------------------------------------------------------
    public bool ForceMode
    {
      // No separate field is kept: the mode is read back from the Cancel button's visibility.
      get { return !myCancelBtn.Visible; }
      set
      {
        // Cancel and the close icon are always shown or hidden together.
        myCancelBtn.Visible = this.CloseIconVisible = !value;
      }
    }
    // ----------------------------------------------------------------------------------------------
    #endregion

    #region public methods
    // ----------------------------------------------------------------------------------------------
    public void InitPredefinedMaterials(System.Collections.Generic.IEnumerable<GALDELIO.Core.ToolLibrary.Material> theMaterials)
    {
      // Clearing first makes each call replace the list, and a null argument leaves it empty.
      myMaterialsCombo.Items.Clear();
      if (theMaterials is null)
      {
        return;
      }
      foreach (var aMaterial in theMaterials)
      {
        // Materials that fail IsValid are skipped rather than listed.
        if (GALDELIO.Core.ToolLibrary.Material.IsValid(aMaterial))
        {
          myMaterialsCombo.Items.Add(aMaterial);
        }
      }
      // Nothing is selected after repopulating, so this call leaves OK disabled until the user
      // picks a material.
      onValuesChanged(null, null);
    }
    // ----------------------------------------------------------------------------------------------
    #endregion

    #region private methods
    // ----------------------------------------------------------------------------------------------
    private void onValuesChanged(object theSender, EventArgs theArgs)
    {
      // With a material selected and width 100, height 100, depth 0, OK stays disabled because
      // depth is not above zero.
      myOKBtn.Enabled = (myMaterialsCombo.SelectedItem != null &&
        MaterialDepth > 0.0 && MaterialHeight > 0.0 && MaterialWidth > 0.0);
    }
    // ----------------------------------------------------------------------------------------------
    private void onFormClosing(object sender, FormClosingEventArgs e)
    {
      // Closes not started by the user, and any close with an OK result, pass through untouched.
      if (e.CloseReason == CloseReason.UserClosing && DialogResult != DialogResult.OK)
      {
        // A user close with no result (None) is blocked, and in ForceMode a Cancel result is also
        // blocked.
        if (DialogResult != DialogResult.Cancel || ForceMode)
        {
          e.Cancel = true;
        }
      }
    }
    // ----------------------------------------------------------------------------------------------
    #endregion
  }
  // ------------------------------------------------------------------------------------------------
}
