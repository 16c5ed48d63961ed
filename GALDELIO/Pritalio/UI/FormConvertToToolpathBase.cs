using GALDELIO.CPro2DBase.UI;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Windows.Forms;

using GALDELIO.CPro2DBase.OCC.Algo;

using GALDELIO.Core.Utility;


namespace GALDELIO.Pritalio.UI
{
  /// <summary>
  /// FormConvertToToolpath
  /// </summary>
  public partial class FormConvertToToolpathBase : UserControl
  {
    /// <summary>
    /// Constructor
    /// </summary>
    public FormConvertToToolpathBase()
    {
      InitializeComponent();

      // Each combo is filled with designer placeholder items, so index 0 is valid here; without a
      // selection the getters would start with no item chosen.
      mySourceCombo.SelectedIndex = 0;
      myToolCombo.SelectedIndex = 0;
      myPhaseCombo.SelectedIndex = 0;
    }


    /// <summary>
    /// Initializes the Sources Objects of the DataSource
    /// </summary>
    /// <param name="theObjects">An array of all Source objects.</param>
    public void InitSourceObjects(BaseDescriptorObject[] theObjects)
    {
      mySourceCombo.InitObjects(theObjects);
    }

    /// <summary>
    /// Adds a Source object to the DataSource
    /// </summary>
    /// <param name="theObject">A Source object.</param>
    public void AddSourceObject(BaseDescriptorObject theObject)
    {
      // The object is inserted at index 0, so it appears ahead of the objects given to
      // InitSourceObjects.
      mySourceCombo.AddObject(theObject, 0);
    }

    /// <summary>
    /// Initializes the Tools Objects of the DataSource
    /// </summary>
    /// <param name="theObjects">An array of object with Tools Objects.</param>
    public void InitToolsObjects(object[] theObjects)
    {
      // Clearing first drops the designer placeholder and any earlier tools, so a repeated call
      // never keeps stale entries.
      myToolCombo.Items.Clear();
      if (theObjects != null)
      {
        if (theObjects.Length > 0)
        {
          // AddRange runs only for a non-empty array, so null or empty input leaves the tool list
          // empty and Tool returns null.
          myToolCombo.Items.AddRange(theObjects);
          myToolCombo.SelectedIndex = 0;
        }
      }
    }

    /// <summary>
    /// Initilizes the Phases Objects of the DataSource
    /// </summary>
    /// <param name="theObjects">An array of all Phases Objects.</param>
    public void InitPhaseObjects(BaseDescriptorObject[] theObjects)
    {
      myPhaseCombo.InitObjects(theObjects);
    }

    /// <summary>
    /// Gets or sets the Selected DataSourceID
    /// </summary>
    public int SourceObjectID
    {
      get { return mySourceCombo.SelectedID; }
      set { mySourceCombo.SelectedID = value; }
    }

    /// <summary>
    /// Gets or sets the Selected Tool
    /// </summary>
    public object Tool
    {
      get { return myToolCombo.SelectedItem; }
      set { myToolCombo.SelectedItem = value; }
    }

    /// <summary>
    /// Gets or sets the Selected PhaseID
    /// </summary>
    public int PhaseID
    {
      get { return myPhaseCombo.SelectedID; }
      set { myPhaseCombo.SelectedID = value; }
    }

    /// <summary>
    /// Gets or sets the tolerance for polygon reduction.
    /// </summary>
    public double Tolerance
    {
      // The spinner is limited to 0.001 through 0.1 in its length measure type; values outside
      // that range depend on how the spinner handles them.
      set { myTolSpn.Value = value; }
      get { return myTolSpn.Value; }
    }

    /// <summary>
    /// Gets or sets whether existing toolpath should removed before create new toolpaths.
    /// </summary>
    public bool IsRemoveExisting
    {
      get { return myReplaceExistingToolpathChk.Checked; }
      set { myReplaceExistingToolpathChk.Checked = value; }
    }

    /// <summary>
    /// Enable or disable the ui.
    /// </summary>
    /// <param name="isRunning">
    ///   True to Disable controls and false to Enable.
    /// </param>
    public void SetIsRunning(bool isRunning)
    {
      // The label controls stay enabled; only the inputs are locked so the settings cannot change
      // during a running conversion.
      mySourceCombo.Enabled = !isRunning;
      myTolSpn.Enabled = !isRunning;
      myToolCombo.Enabled = !isRunning;
      myPhaseCombo.Enabled = !isRunning;
      myReplaceExistingToolpathChk.Enabled = !isRunning;
    }
  }
  
}
