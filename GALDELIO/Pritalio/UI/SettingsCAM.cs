/*
 * Holds the CAM toolpath preferences shown in a settings grid, where each property carries a
 * localized category, name and description and, for numbers, a measure type and converter.
 * readSettings copies a value from the PreferencesController only when its integer key is found,
 * so keys that are absent leave the current value in place. writeSettings stores every value back
 * under the same keys. Ramp and overlap distances are clamped to 0..100 and the laser-track count
 * to 0..10, so out-of-range stored values are corrected on load. Tool rotation is kept as a
 * display string and mapped to and from GeomArcDirection through the nested converter only at the
 * preference boundary.
 */
using GALDELIO.CPro2DBase.UI;
using global::System;
using global::System.Collections.Generic;
using global::System.Drawing;
using global::System.IO;
using global::System.Linq;
using global::System.Xml;
using global::GALDELIO.Core.Utility;
using global::GALDELIO.Core.Utility.Properties;
using global::GALDELIO.Core.UI.Common;
using global::GALDELIO.CPro2DBase;
using global::GALDELIO.CPro2DBase.UI;
using global::System.ComponentModel;

namespace GALDELIO.Pritalio.UI
{
	internal partial class SettingsCAM : SettingsObjectBase
	{
		/// <summary>
		/// Backing field for RampDistance, always holding a value already clamped to 0..100 by
		/// isValid.
		/// </summary>
		private double myRampDistance;

		private double myOverlapDistance;

		/// <summary>
		/// Backing field for OverlapNbLaserTracks, kept in 0..10 by its setter.
		/// </summary>
		private int myOverlapNbLaserTracks;

		public SettingsCAM(SettingsPanelController theController)
			: base(theController)
		{
		}

		[LocalizedCategory("CAT_2_5D_TOOLPATH_GENERATION", "GALDELIO.Pritalio.UI.SettingsCAM")]
		[LocalizedDisplayName("PR_RAMP_DISTANCE_NAME", "GALDELIO.Pritalio.UI.SettingsCAM")]
		[LocalizedDescription("PR_RAMP_DISTANCE_DESCR", "GALDELIO.Pritalio.UI.SettingsCAM")]
		[TypeConverter(typeof(DoubleTypeConverter))]
		[MeasureType(MeasureType.Percent)]
		public double RampDistance
		{
			get
			{
				return myRampDistance;
			}
			set
			{
				// Clamped rather than rejected: 150 becomes 100 and -5 becomes 0.
				myRampDistance = isValid(value);
			}
		}

		[LocalizedCategory("CAT_2_5D_TOOLPATH_GENERATION", "GALDELIO.Pritalio.UI.SettingsCAM")]
		[LocalizedDisplayName("PR_OVERLAP_DISTANCE_NAME", "GALDELIO.Pritalio.UI.SettingsCAM")]
		[TypeConverter(typeof(DoubleTypeConverter))]
		[LocalizedDescription("PR_OVERLAP_DISTANCE_DESCR", "GALDELIO.Pritalio.UI.SettingsCAM")]
		[MeasureType(MeasureType.Percent)]
		public double OverlapDistance
		{
			get
			{
				return myOverlapDistance;
			}
			set
			{
				myOverlapDistance = isValid(value);
			}
		}

		/// <summary>
		/// Unlike the ramp and overlap distances, this and the other auto-properties below accept
		/// any value without clamping.
		/// </summary>
		[LocalizedDisplayName("PR_SAFETY_DISTANCE_NAME", "GALDELIO.Pritalio.UI.SettingsCAM")]
		[LocalizedCategory("CAT_2_5D_TOOLPATH_GENERATION", "GALDELIO.Pritalio.UI.SettingsCAM")]
		[MeasureType(MeasureType.Distance)]
		[TypeConverter(typeof(DoubleTypeConverter))]
		[LocalizedDescription("PR_SAFETY_DISTANCE_DESCR", "GALDELIO.Pritalio.UI.SettingsCAM")]
		public double SafetyDistance
		{
			get;
			set;
		}

		/// <summary>
		/// Holds one of the converter's display strings; writeSettings stores any string that
		/// matches neither entry as CounterClockwise.
		/// </summary>
		[LocalizedCategory("CAT_2_5D_TOOLPATH_GENERATION", "GALDELIO.Pritalio.UI.SettingsCAM")]
		[LocalizedDisplayName("PR_TOOL_ROTATION_NAME", "GALDELIO.Pritalio.UI.SettingsCAM")]
		[LocalizedDescription("PR_TOOL_ROTATION_DESCR", "GALDELIO.Pritalio.UI.SettingsCAM")]
		public string ToolRotation
		{
			get;
			set;
		}

		[LocalizedDescription("PR_MAX_ZLEVEL_DESCR", "GALDELIO.Pritalio.UI.SettingsCAM")]
		[LocalizedDisplayName("PR_MAX_ZLEVEL_NAME", "GALDELIO.Pritalio.UI.SettingsCAM")]
		[MeasureType(MeasureType.Distance)]
		[TypeConverter(typeof(DoubleTypeConverter))]
		[LocalizedCategory("CAT_2_5D_TOOLPATH_GENERATION", "GALDELIO.Pritalio.UI.SettingsCAM")]
		public double MaxZLevel_Pocketing
		{
			get;
			set;
		}

		[TypeConverter(typeof(DoubleTypeConverter))]
		[LocalizedDisplayName("PR_MAX_ZLEVEL_25MILLING_NAME", "GALDELIO.Pritalio.UI.SettingsCAM")]
		[LocalizedDescription("PR_MAX_ZLEVEL_25MILLING_DESCR", "GALDELIO.Pritalio.UI.SettingsCAM")]
		[LocalizedCategory("CAT_2_5D_TOOLPATH_GENERATION", "GALDELIO.Pritalio.UI.SettingsCAM")]
		[MeasureType(MeasureType.Distance)]
		public double MaxZLevel_25Milling
		{
			get;
			set;
		}

		[LocalizedCategory("CAT_2_5D_TOOLPATH_GENERATION", "GALDELIO.Pritalio.UI.SettingsCAM")]
		[LocalizedDisplayName("PR_TOLERANCE_NAME", "GALDELIO.Pritalio.UI.SettingsCAM")]
		[TypeConverter(typeof(DoubleTypeConverter))]
		[MeasureType(MeasureType.Distance)]
		[LocalizedDescription("PR_TOLERANCE_DESCR", "GALDELIO.Pritalio.UI.SettingsCAM")]
		public double Tolerance
		{
			get;
			set;
		}

		[LocalizedCategory("CAT_RUBOUT_TOOLPATH_GENERATION", "GALDELIO.Pritalio.UI.SettingsCAM")]
		[LocalizedDescription("PR_OVERLAP_NB_LASER_TRACKS_DESCR", "GALDELIO.Pritalio.UI.SettingsCAM")]
		[LocalizedDisplayName("PR_OVERLAP_NB_LASER_TRACKS_NAME", "GALDELIO.Pritalio.UI.SettingsCAM")]
		public int OverlapNbLaserTracks
		{
			get
			{
				return myOverlapNbLaserTracks;
			}
			set
			{
				// For example, 12 is stored as 10, -3 as 0, and 7 unchanged.
				int result = value;
				if (value > 10)
				{
					result = 10;
				}
				else if (value < 0)
				{
					result = 0;
				}
				myOverlapNbLaserTracks = result;
			}
		}

		[LocalizedDisplayName("PR_IS_BURR_REMOVAL_NAME", "GALDELIO.Pritalio.UI.SettingsCAM")]
		[LocalizedDescription("PR_IS_BURR_REMOVAL_DESCR", "GALDELIO.Pritalio.UI.SettingsCAM")]
		[LocalizedCategory("CAT_CONTOUR_ROUTING_TOOLPATH_GENERATION", "GALDELIO.Pritalio.UI.SettingsCAM")]
		public bool IsBurrRemoval
		{
			get;
			set;
		}

		/// <summary>
		/// Clamps to the 0..100 percent range instead of rejecting input; NaN fails both
		/// comparisons and is returned unchanged.
		/// </summary>
		private double isValid(double theValue)
		{
			double result = theValue;
			if (theValue > 100.0)
			{
				result = 100.0;
			}
			else if (theValue < 0.0)
			{
				result = 0.0;
			}
			return result;
		}

		protected override void readSettings(PreferencesController thePreferencesController)
		{
			// With no controller, every property keeps its current value.
			if (thePreferencesController == null)
			{
				return;
			}
			// Assignments go through the property setters, so clamping also applies to loaded
			// values.
			if (thePreferencesController.IsValueFound(null, 2001))
			{
				RampDistance = thePreferencesController.GetDoubleValue(null, 2001);
			}
			if (thePreferencesController.IsValueFound(null, 2002))
			{
				OverlapDistance = thePreferencesController.GetDoubleValue(null, 2002);
			}
			if (thePreferencesController.IsValueFound(null, 2003))
			{
				SafetyDistance = thePreferencesController.GetDoubleValue(null, 2003);
			}
			if (thePreferencesController.IsValueFound(null, 2004))
			{
				// The stored integer is cast to GeomArcDirection; a value matching neither
				// direction is shown as the first display string.
				ToolRotation = ToolRotationDirectionConverter.GetStringValue((GeomArcDirection)thePreferencesController.GetIntegerValue(null, 2004));
			}
			if (thePreferencesController.IsValueFound(null, 2005))
			{
				MaxZLevel_Pocketing = thePreferencesController.GetDoubleValue(null, 2005);
			}
			if (thePreferencesController.IsValueFound(null, 2006))
			{
				MaxZLevel_25Milling = thePreferencesController.GetDoubleValue(null, 2006);
			}
			if (thePreferencesController.IsValueFound(null, 2007))
			{
				Tolerance = thePreferencesController.GetDoubleValue(null, 2007);
			}
			if (thePreferencesController.IsValueFound(null, 2013))
			{
				OverlapNbLaserTracks = thePreferencesController.GetIntegerValue(null, 2013);
			}
			if (thePreferencesController.IsValueFound(null, 2015))
			{
				IsBurrRemoval = thePreferencesController.GetBoolValue(null, 2015);
			}
		}

		protected override void writeSettings(PreferencesController thePreferencesController)
		{
			if (thePreferencesController == null)
			{
				return;
			}
			// Every key is written unconditionally, so after a write each one is found on the next
			// read.
			thePreferencesController.SetValue(null, 2001, RampDistance);
			thePreferencesController.SetValue(null, 2002, OverlapDistance);
			thePreferencesController.SetValue(null, 2003, SafetyDistance);
			// The display string is mapped back to the enum before storing; an unrecognised string
			// is stored as CounterClockwise.
			thePreferencesController.SetValue(null, 2004, (int)ToolRotationDirectionConverter.GetEnumValue(ToolRotation));
			thePreferencesController.SetValue(null, 2005, MaxZLevel_Pocketing);
			thePreferencesController.SetValue(null, 2006, MaxZLevel_25Milling);
			// Key 2014 is written as the constant true, not taken from any property.
			thePreferencesController.SetValue(null, 2014, true);
			thePreferencesController.SetValue(null, 2007, Tolerance);
			thePreferencesController.SetValue(null, 2013, OverlapNbLaserTracks);
			thePreferencesController.SetValue(null, 2015, IsBurrRemoval);
		}
	}
}
