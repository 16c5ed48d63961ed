using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI
{
    /// <summary>
    /// Asks at start-up whether the settings of an earlier installed version (version name to
    /// settings folder) are taken over; Decision is the chosen folder, or empty for none.
    /// </summary>
    public class FormDefineSettingsForMerge : CProComboBoxDialog
    {
        private readonly Dictionary<string, string> myVersionSettingsMap;

        public FormDefineSettingsForMerge(Dictionary<string, string> theVersionSettingsMap)
        {
            myVersionSettingsMap = theVersionSettingsMap;
            Decision = string.Empty;
            HeaderText = TranslationController.tr("DefineSettingsForMerge", this);
            ComboBoxTextList = theVersionSettingsMap.Keys.ToArray();
            ComboBoxSelectedIndex = 0;
            UpdateButtons(MessageBoxButtons.OKCancel);
        }

        public string Decision { get; private set; }

        /// <summary>
        /// Shows the question over theOwner and keeps the answer in Decision.
        /// </summary>
        public void MakeInformationObject(Form theOwner)
        {
            if (ShowDialogOn(theOwner) == DialogResult.OK && ComboBoxSelected != null)
                Decision = myVersionSettingsMap[ComboBoxSelected];
        }
    }
}
