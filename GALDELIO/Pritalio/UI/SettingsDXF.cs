/*
 * Holds the default font name for DXF import as a property-grid setting and moves it to and from
 * the preferences store under the "DXF" section. ReadSettings replaces the value only when the key
 * exists, so the constructor's "Arial" stays as the fallback. WriteSettings always stores the
 * current value. Both methods do nothing when given a null controller.
 */
using GALDELIO.Core.UI.Common;
using Utility = GALDELIO.Core.Utility;

namespace GALDELIO.Pritalio.UI
{
	internal class SettingsDXF : SettingsObjectBase
	{
		private string m_FontName;

		public SettingsDXF(SettingsPanelController theTreePanelControll)
			: base(theTreePanelControll)
		{
			m_FontName = "Arial";
		}

		[Utility.LocalizedCategory("CAT_IMPORT", "GALDELIO.Pritalio.UI.SettingsDXF")]
		[System.ComponentModel.TypeConverter(typeof(System.Drawing.FontConverter.FontNameConverter))]
		[Utility.LocalizedDisplayName("PR_DXF_FONT_NAME_NAME", "GALDELIO.Pritalio.UI.SettingsDXF")]
		[Utility.LocalizedDescription("PR_DXF_FONT_NAME_DESCR", "GALDELIO.Pritalio.UI.SettingsDXF")]
		public string DefaultFontName
		{
			get { return m_FontName; }
			set { m_FontName = value; }
		}

		public override void ReadSettings(PreferencesController thePreferencesController)
		{
            if (null != thePreferencesController)
            {
                if (thePreferencesController.IsValueFound("DXF", Translation.DefaultFontName))
                {
                    DefaultFontName = thePreferencesController.GetStringValue("DXF", Translation.DefaultFontName);
                }
            }
		}

		public override void WriteSettings(PreferencesController thePreferencesController)
		{
            if (null != thePreferencesController)
            {
                thePreferencesController.SetValue("DXF", Translation.DefaultFontName, DefaultFontName);
            }
		}
	}
}
