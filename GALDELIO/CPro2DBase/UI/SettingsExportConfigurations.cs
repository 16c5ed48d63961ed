/*
 * Provides a settings page that edits export configurations through a ControlExportConfigPanel.
 * readSettings takes the configuration file path from the preferences, or keeps the default path.
 * It then fills the panel with the document's formats, layers and phases and loads the file's
 * configurations into it. writeSettings stores the path back and, only once configurations have
 * been loaded, writes the panel's configurations to that file. When the panel reports a new file,
 * the document data and the configurations are loaded again from it.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase;
using GALDELIO.CPro2DBase.UI;

namespace GALDELIO.CPro2DBase.UI
{
	////////////////////////////////////////
	#region SettingsExportConfigurations
	public partial class SettingsExportConfigurations : SettingsObjectBase
	{
		private string myConfigFile;
		private bool myRead;

		public SettingsExportConfigurations(SettingsPanelController theTreePanelController)
			: base(theTreePanelController)
		{
			// Default path, used until readSettings finds a stored one or the panel changes it.
			myConfigFile = ExportConfigurationController.DefaultExportConfigFile();
			ControlExportConfigPanel expConfPanel = new ControlExportConfigPanel();
			expConfPanel.ConfigFileChanged += new System.EventHandler(onConfigFileChanged);
			m_CustomPanel = expConfPanel;
			// Stays false until initConfigFile has filled the panel.
			myRead = false;
		}

		#region Methods

		#region protected

		////////////////////////////////////////////////////////////////////////
		protected override void readSettings(PreferencesController thePreferencesController)
		{
			// If the preference is absent, myConfigFile keeps its current value, which at first is
			// the default file.
			if(thePreferencesController != null && thePreferencesController.IsValueFound(CPro2DBaseConstants.PREFERENCES_CONFIG_PATH, ((int)PreferenceKey.PrefGeneric1)) == true)
			{
				myConfigFile = thePreferencesController.GetStringValue(CPro2DBaseConstants.PREFERENCES_CONFIG_PATH, ((int)PreferenceKey.PrefGeneric1));
			}

			ControlExportConfigPanel theControlPanel = m_CustomPanel as ControlExportConfigPanel;
			theControlPanel.UpdateLanguage();
			theControlPanel.ExportConfigFile = myConfigFile;

			// The format, layer and phase lists are filled before the configurations read from the
			// file are assigned to the panel.
			initDocumentData();
			initConfigFile();
		}

		////////////////////////////////////////////////////////////////////////
		protected override void writeSettings(PreferencesController thePreferencesController)
		{
			ControlExportConfigPanel theControlPanel = m_CustomPanel as ControlExportConfigPanel;
			if (thePreferencesController != null)
			{
				thePreferencesController.SetValue(CPro2DBaseConstants.PREFERENCES_CONFIG_PATH, (int)PreferenceKey.PrefGeneric1, myConfigFile);
			}
			// Skipped until initConfigFile has run, so the panel's contents are not written to the
			// file before they were loaded from it. The path above is stored either way.
			if (myRead == true)
			{
				ExportConfigurationController.WriteExportConfigurations(myConfigFile, theControlPanel.ExportConfigurations);
			}
		}
		#endregion

		#region private

		////////////////////////////////////////////////////////////////////////
		private void initDocumentData()
		{
			ControlExportConfigPanel theControlPanel = m_CustomPanel as ControlExportConfigPanel;

			theControlPanel.InitFormats(ExportConfigurationController.GetSupportedFormatNames());

			IList<string> theLayers = ImportPreviewController.GetDocumentSortedLayers();
			theControlPanel.InitLayers(theLayers);

			IList<BaseDescriptorObject> theSortedPhases = OperationUtilities.GetDocumentSortedPhases(false, true);
			List<string> theSortedPhaseNames = null;
			// With no phases the name list stays null, and InitPhases receives null instead of an
			// empty list.
			if ((theSortedPhases != null) && (theSortedPhases.Count > 0))
			{
				theSortedPhaseNames = new List<string>(theSortedPhases.Count);
				foreach (BaseDescriptorObject theObj in theSortedPhases)
				{
					theSortedPhaseNames.Add(theObj.Name);
				}
			}
			theControlPanel.InitPhases(theSortedPhaseNames);

 		}

		////////////////////////////////////////////////////////////////////////
		private void initConfigFile()
		{
			ControlExportConfigPanel theControlPanel = m_CustomPanel as ControlExportConfigPanel;
			theControlPanel.ExportConfigurations = ExportConfigurationController.ReadExportConfigurations(myConfigFile);
			myRead = true;
		}

		////////////////////////////////////////////////////////////////////////
		private void onConfigFileChanged(object sender, EventArgs e)
		{
			ControlExportConfigPanel theControlPanel = m_CustomPanel as ControlExportConfigPanel;
			// Takes the new path from the panel. writeSettings later stores this path and writes
			// to it.
			myConfigFile = theControlPanel.ExportConfigFile;
			initDocumentData();

			initConfigFile();
		}

		#endregion

		#endregion
	}
	#endregion
}
