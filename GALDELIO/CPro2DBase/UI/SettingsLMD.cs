/*
 * Edits a tool conversion table in a custom panel and keeps the table's file path as a preference.
 * readSettings loads the path, fills the panel with tool names from the library catalog, then
 * reads the table from that file. Picking another file in the panel reloads the table through
 * onConversionFileChanged. writeSettings always stores the path, but writes the table file only
 * after a table has been read, which myRead tracks.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GALDELIO.Core;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;

namespace GALDELIO.CPro2DBase.UI
{
    public class SettingsLMD : SettingsObjectBase
    {
        private string myToolConversionFile;
        private string myFormat;
        /// <summary>
        /// This is set by initConversionFile; while it is false, writeSettings stores only the path
        /// and leaves the table file alone.
        /// </summary>
        private bool myRead;

        public SettingsLMD(SettingsPanelController theTreePanelController) : base(theTreePanelController)
        {
            myToolConversionFile = ImportedToolConverter.DefaultTableFile();
            myFormat = "GALDELIO_Mill_Drill File (LMD)";
            m_CustomPanel = new ControlToolConversionPanel();
            ((ControlToolConversionPanel)m_CustomPanel).ToolConversionFileChanged += onConversionFileChanged;
            myRead = false;
        }

        protected override void readSettings(GALDELIO.Core.UI.Common.PreferencesController thePreferencesController)
        {
            // custom panel
            if (thePreferencesController != null)
            {
                if (thePreferencesController.IsValueFound(Localizations.PR_LMD_READ_TOOL_FILE, 1046))
                    myToolConversionFile = thePreferencesController.GetStringValue(Localizations.PR_LMD_READ_TOOL_FILE, 1046);
            }

            ControlToolConversionPanel aPanel = (m_CustomPanel as ControlToolConversionPanel);
            aPanel.UpdateLanguage();
            aPanel.ToolConversionFile = myToolConversionFile;

            // update document after initializing panel
            initDocumentData();
            // This must come after initDocumentData, which sets the table to null; in the reverse
            // order the freshly read table would be cleared.
            initConversionFile();
        }


        protected override void writeSettings(GALDELIO.Core.UI.Common.PreferencesController thePreferencesController)
        {
            if (thePreferencesController != null)
            {
                thePreferencesController.SetValue(Localizations.PR_LMD_READ_TOOL_FILE, 1046, myToolConversionFile);
            }

            // If no table was ever read, this return keeps the panel's empty table from
            // overwriting the file.
            if (!myRead)
                return;

            // save tool conversion file
            ImportedToolConverter.WriteConversionTable(myToolConversionFile, myFormat, (m_CustomPanel as ControlToolConversionPanel).ConversionTable);
        }


        private void initDocumentData()
        {
            (m_CustomPanel as ControlToolConversionPanel).ConversionTable = null;

            // load tool names
            List<string> toolnames = new List<string>();

            foreach (ToolClass aClass in GALDELIO.Core.UI.OperationTools.LibraryCatalogTools)
            {
                toolnames.Add(aClass.Name);
            }


            (m_CustomPanel as ControlToolConversionPanel).InitTools(toolnames);
        }

        private void initConversionFile()
        {
            // load tool conversion file to GUI
            (m_CustomPanel as ControlToolConversionPanel).ConversionTable = ImportedToolConverter.ReadConversionTable(myToolConversionFile, myFormat);
            // From here on, writeSettings writes the panel's table back to myToolConversionFile.
            myRead = true;
        }


        private void onConversionFileChanged(object sender, EventArgs e)
        {
            // custom panel
            myToolConversionFile = (m_CustomPanel as ControlToolConversionPanel).ToolConversionFile;

            // update document
            initConversionFile();
        }
    }

}
