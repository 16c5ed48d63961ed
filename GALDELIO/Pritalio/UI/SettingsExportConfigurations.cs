/*
 * Provides the settings page for the export configuration file, shown through a custom
 * export-config panel. The file path starts as the controller's default and is replaced by the
 * stored preference in ReadSettings. The panel is then filled with formats, document layers and
 * phases, and the configurations are read from that file. Choosing another file in the panel
 * repeats the same fill-and-read steps. WriteSettings always stores the path, but writes the
 * configurations back to the file only after they have been read once, which myRead tracks.
 */
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using System.ComponentModel;

namespace GALDELIO.Pritalio.UI
{
  /// <summary>
  /// This class is responsible for the point where user sets the 
  /// export configurations.
  /// </summary>
  class SettingsExportConfigurations : SettingsObjectBase
  {
    string myConfigFile;
    /// <summary>
    /// Sets the export configuration file.
    /// </summary>
    [LocalizedDescription("PR_EXPORT_CONFIG_FILE_DESCR", "SettingsExportConfigurations"),
     LocalizedDisplayName("PR_EXPORT_CONFIG_FILE_NAME", "SettingsExportConfigurations"),
     LocalizedCategory("CAT_FILES", "SettingsExportConfigurations")]
    public string ExportConfigurationFile
    {
      get
      {
        return myConfigFile;
      }
      set
      {
        myConfigFile = value;
      }
    }

    /// <summary>
    /// Becomes true once configurations have been loaded into the panel. WriteSettings checks it,
    /// so a page that was never read does not write the panel's configurations over the file.
    /// </summary>
    [Browsable(false)]
    bool myRead;

    /// <summary>
    /// The constructor of this class.
    /// </summary>
    /// <param name="theTreePanelController"></param>
    public SettingsExportConfigurations(SettingsPanelController theTreePanelController)
      : base(theTreePanelController)
    {
      // This default path stays in use until a stored preference or a panel choice replaces it.
      myConfigFile = ExportConfigurationController.DefaultExportConfigFile();
      ControlExportConfigPanel expConfPanel = new ControlExportConfigPanel();
      // Choosing a file in the panel reloads both the document data and the configurations from
      // that file.
      expConfPanel.ConfigFileChanged += new System.EventHandler(onConfigFileChanged);
      m_CustomPanel = expConfPanel;
      myRead = false;
    }

    /// <summary>
    /// Reads settings from the Preference Controller.
    /// </summary>
    public override void ReadSettings(PreferencesController thePreferencesController)
    {
      if (thePreferencesController != null)
      {
        // Without a stored value the path keeps its current value, which on the first read is the
        // default.
        if (thePreferencesController.IsValueFound(null, (int)PreparationPreferenceIds.ExportConfigFile))
        {
          myConfigFile = thePreferencesController.GetStringValue(null, (int)PreparationPreferenceIds.ExportConfigFile);
        }
      }

      // The panel is refreshed even when no preferences controller is passed in.
      ControlExportConfigPanel expConfigPanel = m_CustomPanel as ControlExportConfigPanel;
      expConfigPanel.UpdateLanguage();
      expConfigPanel.ExportConfigFile = myConfigFile;
      // Document data is filled before the configurations are assigned, the same order the
      // file-change handler uses.
      initDocumentData();
      initConfigFile();
    }

    /// <summary>
    /// Writes settings to the Preference Controller.
    /// </summary>
    public override void WriteSettings(PreferencesController thePreferencesController)
    {
      if (thePreferencesController != null)
      {
        // The path is stored even when the configurations were never read.
        thePreferencesController.SetValue(null, (int)PreparationPreferenceIds.ExportConfigFile, myConfigFile);
      }

      if (myRead)
      {
        ExportConfigurationController.WriteExportConfigurations(myConfigFile, (m_CustomPanel as ControlExportConfigPanel).ExportConfigurations);
      }
    }

    /// <summary>
    /// Initializes the document data.
    /// </summary>
    private void initDocumentData()
    {
      ControlExportConfigPanel expConfigPanel = m_CustomPanel as ControlExportConfigPanel;
      expConfigPanel.InitFormats(ExportConfigurationController.GetSupportedFormatNames());
      System.Collections.Generic.IList<string> layerNames = ImportPreviewController.GetDocumentSortedLayers();
      expConfigPanel.InitLayers(layerNames);
      var phases = OperationUtilities.GetDocumentSortedPhases(false, true);
      System.Collections.Generic.IList<string> phaseNames = null;

      // Names are collected only when phases exist. Otherwise InitPhases receives null rather than
      // an empty list.
      if (phases != null && phases.Count > 0)
      {
        phaseNames = new System.Collections.Generic.List<string>(phases.Count);
        foreach (var phase in phases)
          phaseNames.Add(phase.Name);
      }

      expConfigPanel.InitPhases(phaseNames);
    }

    /// <summary>
    /// Initializes the config file.
    /// </summary>
    private void initConfigFile()
    {
      ControlExportConfigPanel expConfigPanel = m_CustomPanel as ControlExportConfigPanel;
      expConfigPanel.ExportConfigurations = ExportConfigurationController.ReadExportConfigurations(myConfigFile);
      // Marks the configurations as loaded, which allows WriteSettings to write them back.
      myRead = true;
    }

    /// <summary>
    /// Raised when the configuration file changed.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void onConfigFileChanged(object sender, System.EventArgs e)
    {
      ControlExportConfigPanel expConfigPanel = m_CustomPanel as ControlExportConfigPanel;
      // The new path comes from the panel. Document data and configurations are then reloaded for
      // it, and myRead remains true.
      myConfigFile = expConfigPanel.ExportConfigFile;
      initDocumentData();
      initConfigFile();
    }
  }
}
