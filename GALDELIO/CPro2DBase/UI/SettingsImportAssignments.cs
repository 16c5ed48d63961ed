/*
 * Holds the import-assignment settings page, showing the assignment file path, aperture-template
 * file path and CAD system through a ControlImportAssignmentPanel. readSettings loads the stored
 * paths and the adjust-layers flag from preferences and passes them to the panel. It then fills
 * the panel with formats, document layers and aperture lists, then the aperture templates, then
 * the assignments read from the file. Panel events reload only the data tied to the file the user
 * changed. writeSettings stores the paths and the flag, and writes the panel's assignments back to
 * the file only after they have been read.
 */
using System;
using System.Collections.Generic;

using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.CPro2DBase.Machines;

using GALDELIO.Core.Utility;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common;

namespace GALDELIO.CPro2DBase.UI
{
	public class SettingsImportAssignments : SettingsObjectBase
	{
		private string myAssignmentFile;
		private string myApertureFile;
		private string myCADSystem;
		/// <summary>
		/// Set true by initAssignmentFile and checked by writeSettings, so the assignment file is
		/// written back only after the panel has been given its contents.
		/// </summary>
		private bool myRead;

		public SettingsImportAssignments(SettingsPanelController theTreePanelController)
			: base(theTreePanelController)
		{
			// Defaults stay in place when preferences hold no stored value; myCADSystem is set
			// only here, so reads and writes always use this default.
			myAssignmentFile = ImportAssignmentsController.DefaultImportAssignmentsFile();
			myApertureFile = ImportAssignmentsController.DefaultApertureTemplatesFile();
			myCADSystem = ImportAssignmentsController.DefaultCADSystem();

			ControlImportAssignmentPanel panel = new ControlImportAssignmentPanel();
			panel.AssignmentFileChanged += new EventHandler(onAssignmentFileChanged);
			panel.ApertureTemplateChanged += new EventHandler(onApertureTemplateChanged);
			m_CustomPanel = panel;
			// Stays false until the assignment file has been read.
			myRead = false;
		}

		protected override void readSettings(PreferencesController thePreferencesController)
		{
			var panel = m_CustomPanel as ControlImportAssignmentPanel;
			// With a null controller the constructor defaults are kept, but the panel is still
			// filled below.
			if (thePreferencesController != null)   // application is first time used.
			{
				if (thePreferencesController.IsValueFound(Constants.PREFERENCES_IO, Constants.PARAM_ASSIGNMENT_FILE))
				{
					myAssignmentFile = thePreferencesController.GetStringValue(Constants.PREFERENCES_IO, Constants.PARAM_ASSIGNMENT_FILE);
				}
				if (thePreferencesController.IsValueFound(Constants.PREFERENCES_IO, Constants.PARAM_APERTURE_FILE))
				{
					myApertureFile = thePreferencesController.GetStringValue(Constants.PREFERENCES_IO, Constants.PARAM_APERTURE_FILE);
				}
				if (thePreferencesController.IsValueFound(Constants.PREFERENCES_IO, Constants.PARAM_ADJUST_LAYERS))
				{
					bool adjust = thePreferencesController.GetBoolValue(Constants.PREFERENCES_IO, Constants.PARAM_ADJUST_LAYERS);
					panel.IsAdjustFiles = adjust;
				}
			}
			panel.UpdateLanguage();
			panel.ImportAssignmentFile = myAssignmentFile;
			panel.ApertureTemplatesFile = myApertureFile;
			// Order matters: initDocumentData clears ImportAssignments, so the assignments must be
			// set afterwards by initAssignmentFile or the panel would be left with none.
			initDocumentData();
			initApertureTemplates();
			initAssignmentFile();
		}

		protected override void writeSettings(PreferencesController thePreferencesController)
		{
			if (thePreferencesController != null)   // application is first time used.
			{
				thePreferencesController.SetValue(Constants.PREFERENCES_IO, Constants.PARAM_ASSIGNMENT_FILE, myAssignmentFile);
				thePreferencesController.SetValue(Constants.PREFERENCES_IO, Constants.PARAM_APERTURE_FILE, myApertureFile);
				thePreferencesController.SetValue(Constants.PREFERENCES_IO, Constants.PARAM_ADJUST_LAYERS, (m_CustomPanel as ControlImportAssignmentPanel).IsAdjustFiles);
			}
			if (myRead)
			{
				// Writes the panel's current assignments, including user edits, for myCADSystem to
				// myAssignmentFile.
				ImportAssignmentsController.WriteImportAssignments(myAssignmentFile, myCADSystem, (m_CustomPanel as ControlImportAssignmentPanel).ImportAssignments);
			}
		}

		private void initDocumentData()
		{
			var panel = m_CustomPanel as ControlImportAssignmentPanel;
			panel.ImportAssignments = null;
			panel.InitFormats(ImportAssignmentsController.GetSupportedFormatNames());
			System.Collections.Generic.IList<string> layers;
			layers = ImportPreviewController.GetDocumentSortedLayers();

			panel.InitLayers(layers);
			// Turns each aperture-list object id in the document into its name; a null result
			// gives an empty list, so the panel is still initialised.
			IList<int> apertureLists = GALDELIO.Core.UI.UILogicController.Document.GetObjects(ObjectType.ApertureList);
			List<string> listNames = new List<string>();
			if (apertureLists != null)
			{
				foreach (int list in apertureLists)
				{
					listNames.Add(GALDELIO.Core.UI.UILogicController.Document.GetObjectName(list));
				}
			}
			panel.InitApertureLists(listNames);
		}

		private void initAssignmentFile()
		{
			var panel = m_CustomPanel as ControlImportAssignmentPanel;
			panel.ImportAssignments = ImportAssignmentsController.ReadImportAssignments(myAssignmentFile, myCADSystem);
			myRead = true;
		}

		private void initApertureTemplates()
		{
			var panel = m_CustomPanel as ControlImportAssignmentPanel;
			panel.InitApertureTemplates(ImportAssignmentsController.ReadApertureListTemplates(myApertureFile));
		}

		private void onAssignmentFileChanged(object sender, EventArgs e)
		{
			var panel = m_CustomPanel as ControlImportAssignmentPanel;
			// Document data is rebuilt and the assignments are reread from the new file; the
			// aperture templates stay as they are.
			myAssignmentFile = panel.ImportAssignmentFile;
			initDocumentData();
			initAssignmentFile();
		}
		private void onApertureTemplateChanged(object sender, EventArgs e)
		{
			var panel = m_CustomPanel as ControlImportAssignmentPanel;
			// Only the templates are reloaded; the document data and the assignments are left
			// unchanged.
			myApertureFile = panel.ApertureTemplatesFile;
			initApertureTemplates();
		}
	}
}
