/*
 * Exposes the path of a tool conversion file as a setting and hosts a panel that edits the
 * conversion table against the names of library tools. ReadSettings loads the path, passes it to
 * the panel, fills the panel's tool list and then reads the table from the file. A path change
 * raised by the panel re-reads the table. WriteSettings stores the path and, once a table has been
 * read, writes the panel's table back to the file.
 */
using System;

using GALDELIO.Core.UI.Common;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI;
using Utility = GALDELIO.Core.Utility;

namespace GALDELIO.Pritalio.UI
{
	internal class SettingsLMD : SettingsObjectBase
	{
		#region Properties

		string myToolConversionFile;
		[Utility.LocalizedCategory("CAT_FILES", "GALDELIO.Pritalio.UI.SettingsLMD")]
		[Utility.LocalizedDisplayName("PR_TOOL_CONVERSION_FILE_NAME", "GALDELIO.Pritalio.UI.SettingsLMD")]
		[Utility.LocalizedDescription("PR_TOOL_CONVERSION_FILE_DESCR", "GALDELIO.Pritalio.UI.SettingsLMD")]
		public string ToolConversionFile
		{
			get
			{
				return myToolConversionFile;
			}
			set
			{
				myToolConversionFile = value;
			}
		}

		/// <summary>
		/// The same format string is passed to both the read and the write of the conversion table,
		/// so both use one format.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		string myFormat;
		/// <summary>
		/// Becomes true once a table has been loaded into the panel, and WriteSettings writes the
		/// table file only then.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		bool myRead;

		#endregion

		#region Construction

		public SettingsLMD(SettingsPanelController theTreePanelController) : base(theTreePanelController)
		{
            // This default path is kept when the preferences hold no stored value.
            myToolConversionFile = ImportedToolConverter.DefaultTableFile();
            myFormat = "GALDELIO_Mill_Drill File (LMD)";
            m_CustomPanel = new ControlToolConversionPanel();
            ((ControlToolConversionPanel)m_CustomPanel).ToolConversionFileChanged += onConversionFileChanged;
            myRead = false;
		}

		#endregion

		#region SettingsObjectBase

		public override void ReadSettings(PreferencesController thePreferencesController)
		{
			if (null != thePreferencesController)
			{
				// A null section stores this key outside any named section such as "DXF".
				if (thePreferencesController.IsValueFound(null, Translation.LMDToolConverterFile))
				{
					myToolConversionFile = thePreferencesController.GetStringValue(null, Translation.LMDToolConverterFile);
				}
			}
			ControlToolConversionPanel aPanel = m_CustomPanel as ControlToolConversionPanel;
			aPanel.ToolConversionFile = myToolConversionFile;
			// This order matters: initDocumentData clears the table and sets the tool names before
			// initConversionFile assigns the freshly read table.
			initDocumentData();
			initConversionFile();
		}

		public override void WriteSettings(PreferencesController thePreferencesController)
		{
			if (null != thePreferencesController)
			{
				thePreferencesController.SetValue(null, Translation.LMDToolConverterFile, myToolConversionFile);
			}

			if (myRead)
			{
				ImportedToolConverter.WriteConversionTable(myToolConversionFile, myFormat, (m_CustomPanel as ControlToolConversionPanel).ConversionTable);
			}
		}

		#endregion

		#region Implementation
		void initDocumentData()
		{
			ControlToolConversionPanel aPanel = m_CustomPanel as ControlToolConversionPanel;
			aPanel.ConversionTable = null;

			var aToolList = OperationTools.LibraryTools;
			var someToolNames = new System.Collections.Generic.List<string>();
			foreach (var tc in aToolList)
			{
				someToolNames.Add(tc.Name);
			}
			aPanel.InitTools(someToolNames);
		}

		void initConversionFile()
		{
			ControlToolConversionPanel aPanel = m_CustomPanel as ControlToolConversionPanel;
            aPanel.ConversionTable = ImportedToolConverter.ReadConversionTable(myToolConversionFile, myFormat);
			myRead = true;
		}

		#endregion

		#region Eventhandling

		void onConversionFileChanged(object sender, EventArgs e)
		{
			ControlToolConversionPanel aPanel = m_CustomPanel as ControlToolConversionPanel;
			// The new path is adopted here, so a later WriteSettings stores it and writes the
			// table to that file.
			myToolConversionFile = aPanel.ToolConversionFile;
			initConversionFile();
		}

		#endregion

	}
}
