/*
 * Holds one font-name preference for imports and shows it in a property grid through localized
 * category, description and display-name attributes. readSettings and writeSettings move the value
 * to and from the preferences store under the PR_DXF_FONT_NAME_NAME key with 1060. "Arial" from
 * the constructor stays in place until a stored value is found.
 */
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;

namespace GALDELIO.CPro2DBase.UI
{
    public class SettingsDXF : SettingsObjectBase
    {
        private string myFontName;

        public SettingsDXF(SettingsPanelController theTreePanelControll)
            : base(theTreePanelControll)
        {
            myFontName = "Arial";
        }

        [LocalizedCategory("CAT_IMPORT", "GALDELIO.CPro2DBase.UI.SettingsDXF")]
        [LocalizedDescription("PR_DXF_FONT_NAME_DESCR", "GALDELIO.CPro2DBase.UI.SettingsDXF")]
        [LocalizedDisplayName("PR_DXF_FONT_NAME_NAME", "GALDELIO.CPro2DBase.UI.SettingsDXF")]
        [System.ComponentModel.TypeConverter(typeof(System.Drawing.FontConverter.FontNameConverter))]
        public string DefaultFontName
        {
            get
            {
                return myFontName;
            }
            set
            {
                myFontName = value;
            }
        }



        protected override void readSettings(GALDELIO.Core.UI.Common.PreferencesController thePreferencesController)
        {
            if (thePreferencesController != null)
            {
                // The value is overwritten only when a stored entry exists, so a first run keeps
                // the constructor default.
                if (thePreferencesController.IsValueFound(Localizations.PR_DXF_FONT_NAME_NAME, 1060))
                {
                    DefaultFontName = thePreferencesController.GetStringValue(Localizations.PR_DXF_FONT_NAME_NAME, 1060);
                }
            }
        }


        protected override void writeSettings(GALDELIO.Core.UI.Common.PreferencesController thePreferencesController)
        {
            if (thePreferencesController != null)
            {
                // This uses the same key and number as readSettings, so the saved name is what the
                // next read picks up.
                thePreferencesController.SetValue(Localizations.PR_DXF_FONT_NAME_NAME, 1060, DefaultFontName);
            }
        }
    }

}
