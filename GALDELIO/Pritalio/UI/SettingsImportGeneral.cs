/*
 * Holds three import settings shown in a localized property grid: preview color, compact data and
 * curve filtering. ReadSettings and WriteSettings copy them from and to the preferences controller
 * under keys 1049, 1050 and 1051. The constructor defaults stay in effect for any key that has no
 * stored value.
 */
using System.ComponentModel;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using CoreUtilities = GALDELIO.Core.Utility;

using System.Drawing;

namespace GALDELIO.Pritalio.UI
{
	class SettingsImportGeneral : SettingsObjectBase
	{
		#region Constants

		/// <summary>
		/// Translation context shared by every localized attribute below; the resource keys are
		/// looked up under this name.
		/// </summary>
		private const string CONTEXT_NAME = "GALDELIO.Pritalio.UI.SettingsImportGeneral";

		#endregion

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public SettingsImportGeneral( SettingsPanelController theTreePanelControll )
			: base( theTreePanelControll )
		{
			// Defaults are white preview, curve filtering on and compacting off; they remain for
			// any key ReadSettings does not find.
			PreviewColor	= Color.White;
			FilterCurve		= true;
			CompactData		= false;
		}

		#endregion

		#region Parameters

		/// <summary>
		/// Display name, category and description are resolved from these translation keys at
		/// display time.
		/// </summary>
		[CoreUtilities.LocalizedDisplayName( "PR_PREVIEW_COLOR_NAME", CONTEXT_NAME )]
		[CoreUtilities.LocalizedCategory(    "CAT_PREVIEW",           CONTEXT_NAME )]
		[CoreUtilities.LocalizedDescription( "PR_PREVIEW_COLOR_DESCR",CONTEXT_NAME )]
		public Color PreviewColor { get; set; }

		[CoreUtilities.LocalizedDisplayName( "PR_COMPACT_DATA_NAME",  CONTEXT_NAME )]
		[CoreUtilities.LocalizedCategory(    "CAT_IMPORT",            CONTEXT_NAME )]
		[CoreUtilities.LocalizedDescription( "PR_COMPACT_DATA_DESCR", CONTEXT_NAME )]
		[TypeConverter( typeof(CoreUtilities.Localization.LocalizedBooleanConverter) )]
		public bool CompactData { get; set; }

		[CoreUtilities.LocalizedDisplayName( "PR_FILTER_CURVE_NAME",  CONTEXT_NAME )]
		[CoreUtilities.LocalizedCategory(    "CAT_IMPORT",            CONTEXT_NAME )]
		[CoreUtilities.LocalizedDescription( "PR_FILTER_CURVE_DESCR", CONTEXT_NAME )]
		[TypeConverter( typeof(CoreUtilities.Localization.LocalizedBooleanConverter) )]
		public bool FilterCurve { get; set; }

		#endregion Parameters

		#region Load & Save

		/// <summary>
		/// Reads the settings
		/// </summary>
		/// <param name="thePreferencesController">the preferences controller</param>
		public override void ReadSettings( PreferencesController thePreferencesController )
		{
			if ( thePreferencesController != null )
			{
				// Each property is overwritten only when its key is stored, so missing keys keep
				// the defaults; a null controller leaves all three unchanged.
				if ( thePreferencesController.IsValueFound( null, 1049 ))
				{
					this.PreviewColor = thePreferencesController.GetColorValue( null, 1049 );
				}
				if ( thePreferencesController.IsValueFound( null, 1050 ) )
				{
					this.CompactData = thePreferencesController.GetBoolValue( null, 1050 );
				}
				if ( thePreferencesController.IsValueFound( null, 1051 ) )
				{
					this.FilterCurve = thePreferencesController.GetBoolValue( null, 1051 );
				}
			}
		}

		/// <summary>
		/// Writes the settings
		/// </summary>
		/// <param name="thePreferencesController">the preferences controller</param>
		public override void WriteSettings( PreferencesController thePreferencesController )
		{
			if ( thePreferencesController != null )
			{
				// All three values are written unconditionally, so after one save every key is
				// found on the next read.
				thePreferencesController.SetValue( null, 1049, this.PreviewColor );
				thePreferencesController.SetValue( null, 1050, this.CompactData );
				thePreferencesController.SetValue( null, 1051, this.FilterCurve );
			}
		}
		#endregion Load & Save
	}
}
