/*
 * Measurement settings page with two coordinate options, each kept as an integer and shown in the
 * property grid as translated text through its TypeConverter. The string properties convert to and
 * from the stored integers, so only integers reach preferences. readSettings loads each value from
 * the measurement section only if it is present. writeSettings stores both.
 */
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI.Common;

namespace GALDELIO.CPro2DBase.UI
{
	public class SettingsMeasurement : SettingsObjectBase
	{
		/// <summary>
		/// Both start at 0 and stay 0 when preferences hold no value or the controller is null.
		/// </summary>
		private int myCoordAbsolut = 0;
		private int myCoordCartesian = 0;

		public SettingsMeasurement(SettingsPanelController theTreePanelControll)
			: base(theTreePanelControll)
		{
		}

		[LocalizedCategory("CAT_MEASUREMENT", "GALDELIO.CPro2DBase.UI.SettingsMeasurement")]
		[LocalizedDisplayName("PR_COORDINATES_NAME", "GALDELIO.CPro2DBase.UI.SettingsMeasurement")]
		[LocalizedDescription("PR_COORDINATES_DESCR", "GALDELIO.CPro2DBase.UI.SettingsMeasurement")]
		[System.ComponentModel.TypeConverter(typeof(CoordAbsoluteTranslated))]
		public string CoordAbsolut
		{
			// Getter returns the translated text for the stored integer; the setter maps the
			// chosen text back to an integer.
			get { return CoordAbsoluteTranslated.IntToString(myCoordAbsolut); }
			set { myCoordAbsolut = CoordAbsoluteTranslated.StringToInt(value); }
		}

		[LocalizedCategory("CAT_MEASUREMENT", "GALDELIO.CPro2DBase.UI.SettingsMeasurement")]
		[LocalizedDisplayName("PR_COORDINATE_SYSTEM_NAME", "GALDELIO.CPro2DBase.UI.SettingsMeasurement")]
		[LocalizedDescription("PR_COORDINATE_SYSTEM_DESCR", "GALDELIO.CPro2DBase.UI.SettingsMeasurement")]
		[System.ComponentModel.TypeConverter(typeof(CoordCartesianTranslated))]
		public string CoordCartesian
		{
			get { return CoordCartesianTranslated.IntToString(myCoordCartesian); }
			set { myCoordCartesian = CoordCartesianTranslated.StringToInt(value); }
		}

		protected override void readSettings(PreferencesController thePreferencesController)
		{
			// A null controller leaves the current integers unchanged.
			if (thePreferencesController != null)	// application is first time used.
			{
				// MeasurementValues
				if (thePreferencesController.IsValueFound(Constants.PREFERENCES_MEASUREMENT, Constants.PARAM_COORD_ABS))
				{
					myCoordAbsolut = thePreferencesController.GetIntegerValue(Constants.PREFERENCES_MEASUREMENT, Constants.PARAM_COORD_ABS);
				}

				if (thePreferencesController.IsValueFound(Constants.PREFERENCES_MEASUREMENT, Constants.PARAM_COORD_CART))
				{
					myCoordCartesian = thePreferencesController.GetIntegerValue(Constants.PREFERENCES_MEASUREMENT, Constants.PARAM_COORD_CART);
				}
			}
		}

		protected override void writeSettings(PreferencesController thePreferencesController)
		{
			if (thePreferencesController != null)	// application is first time used.
			{
				// MeasurementValues
				thePreferencesController.SetValue(Constants.PREFERENCES_MEASUREMENT, Constants.PARAM_COORD_ABS, myCoordAbsolut);
				// Both values are written each time, whether or not they changed.
				thePreferencesController.SetValue(Constants.PREFERENCES_MEASUREMENT, Constants.PARAM_COORD_CART, myCoordCartesian);
			}
		}
	}
}
