/*
 * Holds six boolean options and maps each one to a numbered key in a preferences store. The
 * constructor sets the starting values. readSettings copies in only the keys the store reports as
 * present, so any missing key keeps its current value. writeSettings saves all six back under the
 * same keys. Each property carries localized name, category and description attributes plus a
 * boolean type converter for display and editing.
 */
using System;
using System.ComponentModel;

using GALDELIO.Core.Utility;
using GALDELIO.Core.UI.Common;

namespace GALDELIO.CPro2DBase.UI
{
	public class SettingsGerber : SettingsObjectBase
	{
		/// <summary>
		/// The panel controller is passed straight to the base class. This class keeps no reference
		/// to it.
		/// </summary>
		public SettingsGerber(SettingsPanelController theTreePanelControll) : base(theTreePanelControll)
		{
			// Defaults for keys the preferences store lacks: RotateSquare and UseLayerPolarity start
			// true, the other four false.
			RotateSquare = true;
			UseLayerPolarity = true;
		}

		#region properties

		/// <summary>
		/// All six properties use the same category key and their own name and description keys.
		/// The attributes appear in different orders on different properties, which has no effect
		/// in C#.
		/// </summary>
		[TypeConverter(typeof(GALDELIO.Core.Utility.Localization.LocalizedBooleanConverter))]
		[LocalizedDisplayName("PR_USE_LAYER_POLARITY_NAME", "GALDELIO.CPro2DBase.UI.SettingsGerber")]
		[LocalizedCategory("CAT_IMPORT", "GALDELIO.CPro2DBase.UI.SettingsGerber")]
		[LocalizedDescription("PR_USE_LAYER_POLARITY_DESCR", "GALDELIO.CPro2DBase.UI.SettingsGerber")]
		public Boolean UseLayerPolarity { get; set; }

		[LocalizedDisplayName("PR_ROTATE_SQUARE_NAME", "GALDELIO.CPro2DBase.UI.SettingsGerber")]
		[LocalizedCategory("CAT_IMPORT", "GALDELIO.CPro2DBase.UI.SettingsGerber")]
		[LocalizedDescription("PR_ROTATE_SQUARE_DESCR", "GALDELIO.CPro2DBase.UI.SettingsGerber")]
		[TypeConverter(typeof(GALDELIO.Core.Utility.Localization.LocalizedBooleanConverter))]
		public Boolean RotateSquare { get; set; }

		[LocalizedDisplayName("PR_STEP_AND_REPEAT_TO_FLASH_NAME", "GALDELIO.CPro2DBase.UI.SettingsGerber")]
		[LocalizedCategory("CAT_IMPORT", "GALDELIO.CPro2DBase.UI.SettingsGerber")]
		[LocalizedDescription("PR_STEP_AND_REPEAT_TO_FLASH_DESCR", "GALDELIO.CPro2DBase.UI.SettingsGerber")]
		[TypeConverter(typeof(GALDELIO.Core.Utility.Localization.LocalizedBooleanConverter))]
		public Boolean StepAndRepeatToFlash { get; set; }

		[TypeConverter(typeof(GALDELIO.Core.Utility.Localization.LocalizedBooleanConverter))]
		[LocalizedDisplayName("PR_ROTATE_AM_OCTAGON_NAME", "GALDELIO.CPro2DBase.UI.SettingsGerber")]
		[LocalizedCategory("CAT_IMPORT", "GALDELIO.CPro2DBase.UI.SettingsGerber")]
		[LocalizedDescription("PR_ROTATE_AM_OCTAGON_DESCR", "GALDELIO.CPro2DBase.UI.SettingsGerber")]
		public Boolean RotateAMOctagon { get; set; }

		[TypeConverter(typeof(GALDELIO.Core.Utility.Localization.LocalizedBooleanConverter))]
		[LocalizedDisplayName("PR_USE_LAYER_NAME_NAME", "GALDELIO.CPro2DBase.UI.SettingsGerber")]
		[LocalizedCategory("CAT_IMPORT", "GALDELIO.CPro2DBase.UI.SettingsGerber")]
		[LocalizedDescription("PR_USE_LAYER_NAME_DESCR", "GALDELIO.CPro2DBase.UI.SettingsGerber")]
		public Boolean UseLayerName { get; set; }

		[TypeConverter(typeof(GALDELIO.Core.Utility.Localization.LocalizedBooleanConverter))]
		[LocalizedDisplayName("PR_360_GRAD_INTERPOLATION_AS_DEFAULT_NAME", "GALDELIO.CPro2DBase.UI.SettingsGerber")]
		[LocalizedCategory("CAT_IMPORT", "GALDELIO.CPro2DBase.UI.SettingsGerber")]
		[LocalizedDescription("PR_360_GRAD_INTERPOLATION_AS_DEFAULT_DESCR", "GALDELIO.CPro2DBase.UI.SettingsGerber")]
		public Boolean Set360gradInterpolationAsDefault { get; set; }

		#endregion properties

		#region SettingsObjectBase

		/// <summary>
		/// A null controller leaves every property as it is. Otherwise each key is read only after
		/// IsValueFound confirms it, so an absent key never overwrites the current value with
		/// whatever GetBoolValue would return.
		/// </summary>
		protected override void readSettings(PreferencesController thePreferencesController)
		{
			if (thePreferencesController != null)
			{
				// Example: if the store holds only key 1053 set to false, RotateSquare becomes
				// false. UseLayerPolarity stays true and the other four stay false.
				if (thePreferencesController.IsValueFound(null, 1052))
					UseLayerPolarity = thePreferencesController.GetBoolValue(null, 1052);
				if (thePreferencesController.IsValueFound(null, 1053))
					RotateSquare = thePreferencesController.GetBoolValue(null, 1053);
				if (thePreferencesController.IsValueFound(null, 1054))
					StepAndRepeatToFlash = thePreferencesController.GetBoolValue(null, 1054);
				if (thePreferencesController.IsValueFound(null, 1055))
					RotateAMOctagon = thePreferencesController.GetBoolValue(null, 1055);
				if (thePreferencesController.IsValueFound(null, 1056))
					UseLayerName = thePreferencesController.GetBoolValue(null, 1056);
				if (thePreferencesController.IsValueFound(null, 1057))
					Set360gradInterpolationAsDefault = thePreferencesController.GetBoolValue(null, 1057);
			}
		}

		/// <summary>
		/// All six values are written every time, whether or not they changed. The keys match those
		/// in readSettings one for one, so writing and then reading gives back the same values. A
		/// null controller writes nothing.
		/// </summary>
		protected override void writeSettings(PreferencesController thePreferencesController)
		{
			if (thePreferencesController != null)
			{
				// The first argument is null here just as in readSettings. Changing it in only one
				// of the two methods would make them use different entries.
				thePreferencesController.SetValue(null, 1052, UseLayerPolarity);
				thePreferencesController.SetValue(null, 1053, RotateSquare);
				thePreferencesController.SetValue(null, 1054, StepAndRepeatToFlash);
				thePreferencesController.SetValue(null, 1055, RotateAMOctagon);
				thePreferencesController.SetValue(null, 1056, UseLayerName);
				thePreferencesController.SetValue(null, 1057, Set360gradInterpolationAsDefault);
			}
		}

		#endregion SettingsObjectBase
	}
}
