using System.Windows.Forms;
using GALDELIO.Core.UI.Common.CoreResources.Controls;

namespace GALDELIO.Core.UI.Common
{
    /// <summary>
    /// The settings dialog: the settings tree with the page of the selected node, and the choice
    /// whether the document's own settings are used.
    /// </summary>
    public class FormSettings : OperationView
    {
        private ControlSettingsPanel mySettingsPanel;
        private CProCheckBox myUseDocumentOptionsCb;

        public FormSettings()
        {
            Text = "SETTINGS";
            LocKey = "SETTINGS";
            mySettingsPanel = new ControlSettingsPanel { Name = "mySettingsPanel", Dock = DockStyle.Fill };
            myUseDocumentOptionsCb = new CProCheckBox { Name = "myUseDocumentOptionsCb", Text = "USE_DOCUMENT_OPTIONS", Dock = DockStyle.Bottom };
            myMainPanel.Controls.Add(mySettingsPanel);
            myMainPanel.Controls.Add(myUseDocumentOptionsCb);
            ShowDialogButtons = "Ok Cancel";
            Size = new System.Drawing.Size(720, 520);
        }

        /// <summary>The settings tree and the page of its selected node.</summary>
        public ControlSettingsPanel SettingsPanel
        {
            get { return mySettingsPanel; }
        }

        /// <summary>Whether the document's own settings are used.</summary>
        public bool IsUseDocumentOptionsChecked
        {
            get { return myUseDocumentOptionsCb.Checked; }
            set { myUseDocumentOptionsCb.Checked = value; }
        }

        /// <summary>Whether the document's settings can be chosen for the selected page.</summary>
        public bool IsUseDocumentOptionsEnabled
        {
            get { return myUseDocumentOptionsCb.Enabled; }
            set { myUseDocumentOptionsCb.Enabled = value; }
        }
    }
}
