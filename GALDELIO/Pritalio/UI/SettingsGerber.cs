/*
 * Holds six on/off options for Gerber import and exposes each as a public property tagged with
 * localized category, display-name and description keys and a localized boolean converter. The
 * constructor sets the defaults. ReadSettings overwrites only the options whose key the given
 * PreferencesController reports as found. WriteSettings stores all six under the same keys. The
 * private fields are the only state the properties and both persistence methods share, so calling
 * WriteSettings before ReadSettings stores the constructor defaults.
 */
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Localization;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;

namespace GALDELIO.Pritalio.UI
{
	/// <summary>
	/// Every property here uses the category key CAT_IMPORT and the table name SettingsGerber, so
	/// all six show up in one group.
	/// </summary>
	internal class SettingsGerber : SettingsObjectBase
	{
		/// <summary>
		/// Each localization attribute takes a resource key and the table name SettingsGerber.
		/// Renaming a key here without renaming its resource entry leaves the text unresolved.
		/// </summary>
		[LocalizedCategory("CAT_IMPORT", "SettingsGerber")]
		[LocalizedDisplayName("PR_USE_LAYER_POLARITY_NAME", "SettingsGerber")]
		[TypeConverter(typeof(LocalizedBooleanConverter))]
		[LocalizedDescription("PR_USE_LAYER_POLARITY_DESCR", "SettingsGerber")]
		public bool UseLayerPolarity
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.m_UseLayerPolarity;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.m_UseLayerPolarity = value;
			}
		}

		/// <summary>
		/// The attribute order differs between properties, but each one carries the same four
		/// attribute types.
		/// </summary>
		[TypeConverter(typeof(LocalizedBooleanConverter))]
		[LocalizedDisplayName("PR_ROTATE_SQUARE_NAME", "SettingsGerber")]
		[LocalizedCategory("CAT_IMPORT", "SettingsGerber")]
		[LocalizedDescription("PR_ROTATE_SQUARE_DESCR", "SettingsGerber")]
		public bool RotateSquare
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.m_RotateSquare;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.m_RotateSquare = value;
			}
		}

		[LocalizedCategory("CAT_IMPORT", "SettingsGerber")]
		[LocalizedDescription("PR_STEP_AND_REPEAT_TO_FLASH_DESCR", "SettingsGerber")]
		[TypeConverter(typeof(LocalizedBooleanConverter))]
		[LocalizedDisplayName("PR_STEP_AND_REPEAT_TO_FLASH_NAME", "SettingsGerber")]
		public bool StepAndRepeatToFlash
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.m_StepAndRepeatToFlash;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.m_StepAndRepeatToFlash = value;
			}
		}

		[LocalizedCategory("CAT_IMPORT", "SettingsGerber")]
		[TypeConverter(typeof(LocalizedBooleanConverter))]
		[LocalizedDescription("PR_ROTATE_AM_OCTAGON_DESCR", "SettingsGerber")]
		[LocalizedDisplayName("PR_ROTATE_AM_OCTAGON_NAME", "SettingsGerber")]
		public bool RotateAMOctagon
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.m_RotateAMOctagon;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.m_RotateAMOctagon = value;
			}
		}

		[TypeConverter(typeof(LocalizedBooleanConverter))]
		[LocalizedDescription("PR_USE_LAYER_NAME_DESCR", "SettingsGerber")]
		[LocalizedDisplayName("PR_USE_LAYER_NAME_NAME", "SettingsGerber")]
		[LocalizedCategory("CAT_IMPORT", "SettingsGerber")]
		public bool UseLayerName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.m_UseLayerName;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.m_UseLayerName = value;
			}
		}

		[LocalizedDisplayName("PR_360_GRAD__INTERPOLATION_AS_DEFAULT_NAME", "SettingsGerber")]
		[TypeConverter(typeof(LocalizedBooleanConverter))]
		[LocalizedDescription("PR_360_GRAD__INTERPOLATION_AS_DEFAULT_DESCR", "SettingsGerber")]
		[LocalizedCategory("CAT_IMPORT", "SettingsGerber")]
		public bool Set360gradInterpolationAsDefault
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.m_Set360gradInterpolationAsDefault;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.m_Set360gradInterpolationAsDefault = value;
			}
		}

		/// <summary>
		/// The controller is only passed on to the base class. This class does not keep it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SettingsGerber(SettingsPanelController theTreePanelControll) : base(theTreePanelControll)
		{
			// Defaults: RotateSquare and UseLayerPolarity start true, and the other four start
			// false. These values last until ReadSettings finds stored keys.
			this.m_Set360gradInterpolationAsDefault = false;
			this.m_RotateAMOctagon = false;
			this.m_RotateSquare = true;
			this.m_UseLayerName = false;
			this.m_UseLayerPolarity = true;
			this.m_StepAndRepeatToFlash = false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void ReadSettings(PreferencesController thePreferencesController)
		{
			// A null controller leaves every option unchanged.
			if (thePreferencesController != null)
			{
				// The found check keeps the current value when a key is absent. For example, with
				// 1037 missing, UseLayerPolarity keeps its default of true instead of taking
				// whatever GetBoolValue returns for an unknown key.
				if (thePreferencesController.IsValueFound(null, 1037))
				{
					// The value goes through the property setter, which just assigns the backing
					// field.
					this.UseLayerPolarity = thePreferencesController.GetBoolValue(null, 1037);
				}
				if (thePreferencesController.IsValueFound(null, 1038))
				{
					this.RotateSquare = thePreferencesController.GetBoolValue(null, 1038);
				}
				if (thePreferencesController.IsValueFound(null, 1039))
				{
					this.StepAndRepeatToFlash = thePreferencesController.GetBoolValue(null, 1039);
				}
				if (thePreferencesController.IsValueFound(null, 1040))
				{
					this.RotateAMOctagon = thePreferencesController.GetBoolValue(null, 1040);
				}
				if (thePreferencesController.IsValueFound(null, 1041))
				{
					this.UseLayerName = thePreferencesController.GetBoolValue(null, 1041);
				}
				if (thePreferencesController.IsValueFound(null, 1042))
				{
					this.Set360gradInterpolationAsDefault = thePreferencesController.GetBoolValue(null, 1042);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void WriteSettings(PreferencesController thePreferencesController)
		{
			// A null controller writes nothing.
			if (thePreferencesController != null)
			{
				// Each option must use the same numeric key here as in ReadSettings (1037 through
				// 1042, in the same order). If only one side changes, a saved value will not come
				// back.
				thePreferencesController.SetValue(null, 1037, this.UseLayerPolarity);
				thePreferencesController.SetValue(null, 1038, this.RotateSquare);
				thePreferencesController.SetValue(null, 1039, this.StepAndRepeatToFlash);
				thePreferencesController.SetValue(null, 1040, this.RotateAMOctagon);
				thePreferencesController.SetValue(null, 1041, this.UseLayerName);
				thePreferencesController.SetValue(null, 1042, this.Set360gradInterpolationAsDefault);
			}
		}

		/// <summary>
		/// Backing field for UseLayerPolarity. It is read and written only through its property and
		/// the constructor.
		/// </summary>
		private bool m_UseLayerPolarity;

		private bool m_RotateSquare;

		private bool m_StepAndRepeatToFlash;

		private bool m_RotateAMOctagon;

		private bool m_UseLayerName;

		/// <summary>
		/// Backing field for Set360gradInterpolationAsDefault, stored under key 1042.
		/// </summary>
		private bool m_Set360gradInterpolationAsDefault;
	}
}
