/*
 * Backs the import-assignments settings page: two file paths shown as localized properties, plus a
 * custom panel that edits the assignments. ReadSettings overrides the default paths and the
 * adjust-files flag with any stored preferences. It then fills the panel with formats, document
 * layers, aperture names, aperture templates and the assignments read from the file. WriteSettings
 * stores the paths and the flag, and writes the panel's assignments back to the assignment file
 * once they have been read. Panel events for a changed assignment or template file reload only the
 * data that depends on that file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;

namespace GALDELIO.Pritalio.UI
{
	internal class SettingsImportAssignments : SettingsObjectBase
	{
		#region ... constants

		private const int PR_IMPORT_ASSIGNMENTS_FILE = 1087;
		private const int PR_APERTURE_TEMPLATE_FILE = 1088;
		private const int PR_IMPORT_ASSIGNMENTS_ADJUST_FILES = 1092;

		#endregion

		#region ... Variables

		/// <summary>
		/// These paths start from the ImportAssignmentsController defaults and change through
		/// preferences, the property setters or the panel events.
		/// </summary>
		private string myAssignmentFile;
		private string myApertureFile;
		[Browsable(false)]
		private string myCADSystem;
		[Browsable(false)]
		private bool  myRead;
		
		#endregion
		
		#region ... Properties

		[LocalizedCategory("CAT_FILES", "SettingsImportAssignments")]
		[LocalizedDescription("PR_IMPORT_ASSIGNMENTS_DESCR", "SettingsImportAssignments")]
		[LocalizedDisplayName("PR_IMPORT_ASSIGNMENTS_NAME", "SettingsImportAssignments")]
		public string AssignmentFile
		{
			get 
			{
				return myAssignmentFile;
			}

			set
			{
				myAssignmentFile = value;
			}
		}

		[LocalizedCategory("CAT_FILES", "SettingsImportAssignments")]				
		[LocalizedDisplayName("PR_APERTURE_TEMPLATES_NAME", "SettingsImportAssignments")]
		[LocalizedDescription("PR_APERTURE_TEMPLATES_DESCR", "SettingsImportAssignments")]
		public string ApertureTemplatesFile
		{
			get 
			{
				return myApertureFile;
			}

			set
			{
				myApertureFile = value;
			}
		}

		#endregion

		#region ... Construction

		/// <summary>
		/// Initializes a new instance of the <see cref="SettingsImportAssignments"/> class.
		/// </summary>
		/// <param name="theTreePanelController">The tree panel controller.</param>
		public SettingsImportAssignments(SettingsPanelController theTreePanelController) 
			: base(theTreePanelController)
		{
			myAssignmentFile      = ImportAssignmentsController.DefaultImportAssignmentsFile(); 
			myApertureFile        = ImportAssignmentsController.DefaultApertureTemplatesFile();
			myCADSystem           = ImportAssignmentsController.DefaultCADSystem();
			
			ControlImportAssignmentPanel panel = new ControlImportAssignmentPanel();
			panel.AssignmentFileChanged      += new EventHandler(onAssignmentFileChanged);
			panel.ApertureTemplateChanged    += new EventHandler(onApertureTemplateChanged);
			// The panel is kept as m_CustomPanel; every method here casts it back to
			// ControlImportAssignmentPanel.
			m_CustomPanel                     = panel;		
			
			myRead = false;
		}

		#endregion

		#region ... Implementation

		/// <summary>
		/// Reads the settings.
		/// </summary>
		/// <param name="thePreferencesController">The preferences controller.</param>
		public override void ReadSettings(PreferencesController thePreferencesController)
		{
			ControlImportAssignmentPanel panel = m_CustomPanel as ControlImportAssignmentPanel;

			// With a null controller or a missing key, the current field values and the panel flag
			// are kept.
			if (thePreferencesController != null)
			{
				if (thePreferencesController.IsValueFound(null, PR_IMPORT_ASSIGNMENTS_FILE))
				{
					myAssignmentFile = thePreferencesController.GetStringValue(
						null, PR_IMPORT_ASSIGNMENTS_FILE);
				}

				if (thePreferencesController.IsValueFound(null, PR_APERTURE_TEMPLATE_FILE))
				{
					myApertureFile = thePreferencesController.GetStringValue(
						null, PR_APERTURE_TEMPLATE_FILE);
				}

				if (thePreferencesController.IsValueFound(null, PR_IMPORT_ASSIGNMENTS_ADJUST_FILES))
				{
					panel.IsAdjustFiles = thePreferencesController.GetBoolValue(
						null, PR_IMPORT_ASSIGNMENTS_ADJUST_FILES);
				}
			}
	
			// The panel receives the paths before its lists are filled.
			panel.ImportAssignmentFile = myAssignmentFile;
			panel.ApertureTemplatesFile = myApertureFile;

			// initDocumentData clears ImportAssignments and refills the lists, so it runs before
			// initAssignmentFile loads the assignments.
			initDocumentData();
			initApertureTemplates();
			initAssignmentFile();
		}

		/// <summary>
		/// Writes the settings.
		/// </summary>
		/// <param name="thePreferencesController">The preferences controller.</param>
		public override void WriteSettings(PreferencesController thePreferencesController)
		{
			// A null controller skips storing preferences but not the assignment file write below.
			if (thePreferencesController != null)
			{
				thePreferencesController.SetValue(null, PR_IMPORT_ASSIGNMENTS_FILE, myAssignmentFile);
				thePreferencesController.SetValue(null, PR_APERTURE_TEMPLATE_FILE, myApertureFile);

				ControlImportAssignmentPanel panel = m_CustomPanel as ControlImportAssignmentPanel;
				thePreferencesController.SetValue(null, PR_IMPORT_ASSIGNMENTS_ADJUST_FILES, 
					panel.IsAdjustFiles);
			}

			if (myRead)
			{
				// The write goes to the current myAssignmentFile with the panel's current
				// assignments and the default CAD system.
				ImportAssignmentsController.WriteImportAssignments(myAssignmentFile, myCADSystem,
					(m_CustomPanel as ControlImportAssignmentPanel).ImportAssignments);
			}
		}
		
		/// <summary>
		/// Initializes the document data.
		/// </summary>
		private void initDocumentData()
		{
			ControlImportAssignmentPanel panel = m_CustomPanel as ControlImportAssignmentPanel;
			panel.ImportAssignments = null;

			panel.InitFormats(ImportAssignmentsController.GetSupportedFormatNames());
			IList<string> layers = ImportPreviewController.GetDocumentSortedLayers();
			panel.InitLayers(layers);

			// Aperture names are listed in document order; a null or empty ID list gives an empty
			// name list.
			IList<int> apertureIDs = UILogicController.Document.GetObjects(GALDELIO.Core.IContracts.ObjectType.Aperture);
			IList<string> apertureNames = new List<string>();
			
			if(apertureIDs != null && apertureIDs.Count > 0)
			{
				foreach(int id in apertureIDs)
				{
					apertureNames.Add(UILogicController.Document.GetObjectName(id));
				}
			}

			panel.InitApertureLists(apertureNames);
		}
		
		/// <summary>
		/// Initializes the assignment file.
		/// </summary>
		private void initAssignmentFile()
		{
			ControlImportAssignmentPanel panel = m_CustomPanel as ControlImportAssignmentPanel;

			// Setting myRead here makes every later WriteSettings rewrite the assignment file.
			panel.ImportAssignments = ImportAssignmentsController.ReadImportAssignments(myAssignmentFile, myCADSystem);

			myRead = true;
		}
		
		/// <summary>
		/// Initializes the aperture templates.
		/// </summary>
		private void initApertureTemplates()
		{
			ControlImportAssignmentPanel panel = m_CustomPanel as ControlImportAssignmentPanel;
			panel.InitApertureTemplates(ImportAssignmentsController.ReadApertureListTemplates(myApertureFile));
		}
		
		#endregion

		#region ... Event handling

		/// <summary>
		/// Handles the AssignmentFileChanged event of the panel control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">Event data.</param>
		private void onAssignmentFileChanged(object sender, EventArgs e)
		{
			ControlImportAssignmentPanel panel = m_CustomPanel as ControlImportAssignmentPanel;
			// A new assignment file clears the panel's assignments, refills the document lists and
			// reloads the assignments; aperture templates are left as they are.
			myAssignmentFile = panel.ImportAssignmentFile;

			initDocumentData();
			initAssignmentFile();
		}
		
		/// <summary>
		/// Handles the ApertureTemplateChanged event of the panel control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">Event data.</param>
		private void onApertureTemplateChanged(object sender, EventArgs e)
		{
			ControlImportAssignmentPanel panel = m_CustomPanel as ControlImportAssignmentPanel;
			// Only the templates are reloaded; the assignments and document lists stay unchanged.
			myApertureFile = panel.ApertureTemplatesFile;

			initApertureTemplates();
		}

		#endregion
	}
}
