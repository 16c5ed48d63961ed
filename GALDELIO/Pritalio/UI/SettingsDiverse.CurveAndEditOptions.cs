/*
 * Holds a set of editable numeric and boolean options. Each gets a fixed default and is loaded and
 * saved through a PreferencesController under an integer key cast from TSettingsKeys. The
 * constructor sets the defaults, and ReadSettings then replaces only the values whose key is
 * found, so a missing key keeps its default. WriteSettings stores every option, and both methods
 * handle this class's values before passing the same controller to the base class. Each property
 * forwards to one private field and carries attributes that supply localized names, categories and
 * converters for display.
 */
using System;

using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Properties;
using GALDELIO.Core.Utility.Localization;
using GALDELIO.Core.UI.Common;
using GALDELIO.Pritalio.OCC.Algo;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace GALDELIO.Pritalio.UI
{
	/// <summary>
	/// Class holds diverse settings
	/// </summary>
	internal class SettingsDiverse : Core.UI.SettingsDiverse
	{
		/// <summary>
		/// Gives every field its default before any stored value is read; these are the values that
		/// remain when ReadSettings finds no matching key or is handed a null controller.
		/// NoInlining on this constructor and on every accessor stops the JIT from folding the
		/// method into its caller.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SettingsDiverse( Core.UI.Common.SettingsPanelController theTreePanelControll )
			: base( theTreePanelControll )
		{
			myDiameter = 1.5;
			myCurveCombineTol = 0.1;
			myEditPrecision = 1E-3;
			m_IsCircularArcApprox = false;
			// The field is a double, so the integer literal becomes 3.0; the same widening turns
			// 100 into 100.0 on the next line.
			m_MaxJoinablePinLength = 3;
			m_MaxCuttingLinkLength = 100;
			m_ShowGeomInDataView = false;
			// This option is an int, which is why ReadSettings fetches it with GetIntegerValue
			// while the two length limits above use GetDoubleValue.
			m_MaxDisplayedMoving = 500;
			myReadTopography_GridDistanceX_mm = 50.0;
			myReadTopography_GridDistanceY_mm = 50.0;
			myDefaultSpikeWidth = 0.05;
			// Held in radians, not degrees: 30 / 180 × π ≈ 0.5236. The same radian number is what
			// gets written to and read back from storage, with no conversion on either side.
			myDefaultSpikeAngle = 30.0 / 180.0 * Math.PI;
		}

		/// <summary>
		/// Reads settings from persistent storage.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void ReadSettings( PreferencesController thePreferencesController )
		{
			// With a null controller all reads are skipped and the current values stay as they
			// are. The base call below still runs and receives the null.
			if( thePreferencesController != null )
			{
				// Fiducial diameter
				if( thePreferencesController.IsValueFound( null, (int)TSettingsKeys.FiducialDiameter ) )
				{
					// Assigning through the property runs the same one-line setter as writing the
					// field, so no range check is applied to the loaded number.
					FiducialDiameter = thePreferencesController.GetDoubleValue( null, (int)TSettingsKeys.FiducialDiameter );
				}

				// ReadTopography_GridDistanceX_mm
				if( thePreferencesController.IsValueFound( null, (int)TSettingsKeys.ReadTopography_GridDistanceX_mm ) )
				{
					ReadTopography_GridDistanceX_mm = thePreferencesController.GetDoubleValue( null, (int)TSettingsKeys.ReadTopography_GridDistanceX_mm );
				}

				// ReadTopography_GridDistanceY_mm
				if( thePreferencesController.IsValueFound( null, (int)TSettingsKeys.ReadTopography_GridDistanceY_mm ) )
				{
					ReadTopography_GridDistanceY_mm = thePreferencesController.GetDoubleValue( null, (int)TSettingsKeys.ReadTopography_GridDistanceY_mm );
				}

				// Curve combine tolerance
				if( thePreferencesController.IsValueFound( null, (int)TSettingsKeys.CurveCombineTolerance ) )
				{
					CurveCombineTolerance = thePreferencesController.GetDoubleValue( null, (int)TSettingsKeys.CurveCombineTolerance );
				}

				// Edit precision
				if( thePreferencesController.IsValueFound( null, (int)TSettingsKeys.EditPrecision ) )
				{
					EditPrecision = thePreferencesController.GetDoubleValue( null, (int)TSettingsKeys.EditPrecision );
				}

				// IsCircularArcApprox
				if( thePreferencesController.IsValueFound( null, (int)TSettingsKeys.IsCircularArcApprox ) )
				{
					// The typed getter must match how WriteSettings stored the key, and this key
					// was written as a bool.
					IsCircularArcApprox = thePreferencesController.GetBoolValue( null, (int)TSettingsKeys.IsCircularArcApprox );
				}

				// MaxJoinablePinLength
				if( thePreferencesController.IsValueFound( null, (int)TSettingsKeys.MaxJoinablePinLength ) )
				{
					MaxJoinablePinLength = thePreferencesController.GetDoubleValue( null, (int)TSettingsKeys.MaxJoinablePinLength );
				}

				// MaxCuttingLinkLength
				if( thePreferencesController.IsValueFound( null, (int)TSettingsKeys.MaxCuttingLinkLength ) )
				{
					MaxCuttingLinkLength = thePreferencesController.GetDoubleValue( null, (int)TSettingsKeys.MaxCuttingLinkLength );
				}

				// ShowGeomInDataView
				if( thePreferencesController.IsValueFound( null, (int)TSettingsKeys.ShowGeomInDataView ) )
				{
					ShowGeomInDataView = thePreferencesController.GetBoolValue( null, (int)TSettingsKeys.ShowGeomInDataView );
				}

				// MaxDisplayedMoving
				if( thePreferencesController.IsValueFound( null, (int)TSettingsKeys.MaxDisplayedMoving ) )
				{
					// This is the one integer option, written as an int and read back with
					// GetIntegerValue.
					MaxDisplayedMoving = thePreferencesController.GetIntegerValue( null, (int)TSettingsKeys.MaxDisplayedMoving );
				}

				// Default Spike Width
				if( thePreferencesController.IsValueFound( null, (int)TSettingsKeys.DefaultSpikeWidth ) )
				{
					DefaultSpikeWidth = thePreferencesController.GetDoubleValue( null, (int)TSettingsKeys.DefaultSpikeWidth );
				}

				// Default Spike Angle
				if( thePreferencesController.IsValueFound( null, (int)TSettingsKeys.DefaultSpikeAngle ) )
				{
					// The stored number is used as radians, matching what WriteSettings saves from
					// the radian field. A stored 30, for example, would be taken as 30 radians,
					// not 30 degrees.
					DefaultSpikeAngle = thePreferencesController.GetDoubleValue( null, (int)TSettingsKeys.DefaultSpikeAngle );
				}
			}

			// Base-class settings are read after this class's values are set, and this call is
			// reached even when the controller is null.
			base.ReadSettings( thePreferencesController );
		}

		/// <summary>
		/// Writes settings to persistent storage.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void WriteSettings( PreferencesController thePreferencesController )
		{
			// Each option is written on every call, whether or not it still equals its default.
			// After one save, every key exists and every IsValueFound test in ReadSettings
			// succeeds.
			if( thePreferencesController != null )
			{
				// Fiducial diameter
				thePreferencesController.SetValue( null, (int)TSettingsKeys.FiducialDiameter, myDiameter );

				// Curve combine tolerance
				thePreferencesController.SetValue( null, (int)TSettingsKeys.CurveCombineTolerance, myCurveCombineTol );

				// Edit precision
				thePreferencesController.SetValue( null, (int)TSettingsKeys.EditPrecision, myEditPrecision );

				// IsCircularArcApprox
				thePreferencesController.SetValue( null, (int)TSettingsKeys.IsCircularArcApprox, IsCircularArcApprox );

				// MaxJoinablePinLength
				thePreferencesController.SetValue( null, (int)TSettingsKeys.MaxJoinablePinLength, MaxJoinablePinLength );

				// MaxCuttingLinkLength
				thePreferencesController.SetValue( null, (int)TSettingsKeys.MaxCuttingLinkLength, MaxCuttingLinkLength );

				// ShowGeomInDataView
				thePreferencesController.SetValue( null, (int)TSettingsKeys.ShowGeomInDataView, ShowGeomInDataView );

				// MaxDisplayedMoving
				thePreferencesController.SetValue( null, (int)TSettingsKeys.MaxDisplayedMoving, MaxDisplayedMoving );
				
				// ReadTopography_GridDistanceX_mm
				thePreferencesController.SetValue( null, (int)TSettingsKeys.ReadTopography_GridDistanceX_mm, myReadTopography_GridDistanceX_mm );

				// ReadTopography_GridDistanceY_mm
				thePreferencesController.SetValue( null, (int)TSettingsKeys.ReadTopography_GridDistanceY_mm, myReadTopography_GridDistanceY_mm );

				// Default Spike Width
				thePreferencesController.SetValue( null, (int)TSettingsKeys.DefaultSpikeWidth, DefaultSpikeWidth );

				// Default Spike Angle
				thePreferencesController.SetValue( null, (int)TSettingsKeys.DefaultSpikeAngle, DefaultSpikeAngle );
			}
			// Mirrors ReadSettings: base-class values are saved after this class's own, and this
			// line also runs with a null controller.
			base.WriteSettings( thePreferencesController );
		}

		/// <summary>
		/// Gets or sets Fiducial diameter.
		/// </summary>
		/// <value>
		/// Fiducial diameter.
		/// </value>
		[LocalizedDescription( "PR_DIAMETER_DESCR", "GALDELIO.Pritalio.UI.SettingsDiverse" ),
		LocalizedDisplayName( "PR_DIAMETER_NAME", "GALDELIO.Pritalio.UI.SettingsDiverse" ),
		LocalizedCategory( "CAT_FIDUCIAL", "GALDELIO.Pritalio.UI.SettingsDiverse" ),
		TypeConverter( typeof( Core.Utility.Properties.DoubleTypeConverter ) ),
		MeasureType( Core.Utility.MeasureType.Coordinate ),
		]
		public double FiducialDiameter
		{
			// The accessors only forward to myDiameter. The setter stores any double as given,
			// including zero, negative values or NaN, and WriteSettings persists it unchanged. The
			// DoubleTypeConverter named in the attributes is what a property grid uses to turn
			// edited text into this double.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return myDiameter;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				myDiameter = value;
			}
		}

		/// <summary>
		/// Gets or sets Grid distance in X direction for Read Topography operation.
		/// </summary>
		[LocalizedDescription( "PR_READ_TOPOGRAPHY_GRID_DISTANCE_X_DESCR", "GALDELIO.Pritalio.UI.SettingsDiverse" ),
		LocalizedDisplayName( "PR_READ_TOPOGRAPHY_GRID_DISTANCE_X_NAME", "GALDELIO.Pritalio.UI.SettingsDiverse" ),
		LocalizedCategory( "CAT_READ_TOPOGRAPHY", "GALDELIO.Pritalio.UI.SettingsDiverse" ),
		TypeConverter( typeof( Core.Utility.Properties.DoubleTypeConverter ) ),
		MeasureType( Core.Utility.MeasureType.Coordinate ),
		]
		public double ReadTopography_GridDistanceX_mm
		{
			// The X and Y grid distances are separate fields, both defaulting to 50.0; neither
			// setter reads or adjusts the other.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return myReadTopography_GridDistanceX_mm;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				myReadTopography_GridDistanceX_mm = value;
			}
		}

		/// <summary>
		/// Gets or sets the Grid distance in Y direction for Read Topography operation.
		/// </summary>
		[LocalizedDescription( "PR_READ_TOPOGRAPHY_GRID_DISTANCE_Y_DESCR", "GALDELIO.Pritalio.UI.SettingsDiverse" ),
		LocalizedDisplayName( "PR_READ_TOPOGRAPHY_GRID_DISTANCE_Y_NAME", "GALDELIO.Pritalio.UI.SettingsDiverse" ),
		LocalizedCategory( "CAT_READ_TOPOGRAPHY", "GALDELIO.Pritalio.UI.SettingsDiverse" ),
		TypeConverter( typeof( Core.Utility.Properties.DoubleTypeConverter ) ),
		MeasureType( Core.Utility.MeasureType.Coordinate ),
		]
		public double ReadTopography_GridDistanceY_mm
		{
			// Same pass-through as the X distance; ReadSettings loads it right after X and
			// WriteSettings saves it right after X.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return myReadTopography_GridDistanceY_mm;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				myReadTopography_GridDistanceY_mm = value;
			}
		}

		/// <summary>
		/// Gets or sets Curve combining tolerance.
		/// </summary>
		/// <value>
		/// Curve combining tolerance.
		/// </value>
		[LocalizedDescription( "PR_CURVE_COMBINE_DESCR", "GALDELIO.Pritalio.UI.SettingsDiverse" ),
		LocalizedDisplayName( "PR_CURVE_COMBINE_NAME", "GALDELIO.Pritalio.UI.SettingsDiverse" ),
		LocalizedCategory( "CAT_TOLERANCES", "GALDELIO.Pritalio.UI.SettingsDiverse" ),
		TypeConverter( typeof( Core.Utility.Properties.DoubleTypeConverter ) ),
		MeasureType( Core.Utility.MeasureType.Coordinate ),
		Precision( 6 ),
		]
		public double CurveCombineTolerance
		{
			// Precision(6) appears on this property, on EditPrecision and on DefaultSpikeWidth,
			// but on none of the other double options.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return myCurveCombineTol;
			}
			// Stores the tolerance as given; the constructor default is 0.1.
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				myCurveCombineTol = value;
			}
		}
		
		/// <summary>
		/// Gets or sets Accuracy on one thousandth of millimeter for curve and conductive area modifications.
		/// </summary>
		/// <value>
		/// Edit precision.
		/// </value>
		[LocalizedDescription( "PR_ACCURACY_FOR_CURVE_MODIFICATIONS_DESCR", "GALDELIO.Pritalio.UI.SettingsDiverse" ),
		LocalizedDisplayName( "PR_ACCURACY_FOR_CURVE_MODIFICATIONS_NAME", "GALDELIO.Pritalio.UI.SettingsDiverse" ),
		LocalizedCategory( "CAT_TOLERANCES", "GALDELIO.Pritalio.UI.SettingsDiverse" ),
		TypeConverter( typeof( Core.Utility.Properties.DoubleTypeConverter ) ),
		MeasureType( Core.Utility.MeasureType.Coordinate ),
		Precision( 6 ),
		]
		public double EditPrecision
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return myEditPrecision;
			}
			// Stores the value as given; the constructor default 1E-3 is 0.001.
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				myEditPrecision = value;
			}
		}

		/// <summary>
		/// Gets or sets if circular arcs should be approximated.
		/// </summary>
		[LocalizedDescription( "PR_CIRCULAR_ARC_APPROXIMATION_DESCR", "GALDELIO.Pritalio.UI.SettingsDiverse" ),
		LocalizedDisplayName( "PR_CIRCULAR_ARC_APPROXIMATION_NAME", "GALDELIO.Pritalio.UI.SettingsDiverse" ),
		LocalizedCategory( "CAT_TOOLPATH_GENERATION", "GALDELIO.Pritalio.UI.SettingsDiverse" ),
		TypeConverter( typeof( LocalizedBooleanConverter ) ),
		]
		public bool IsCircularArcApprox
		{
			// Both boolean options use LocalizedBooleanConverter instead of DoubleTypeConverter,
			// and both default to false.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_IsCircularArcApprox;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				m_IsCircularArcApprox = value;
			}
		}

		/// <summary>
		/// Gets or sets the default spike width.
		/// </summary>
		[LocalizedDescription( "PR_RDEFAULTE_SPIKE_WIDTH_DESCR", "GALDELIO.Pritalio.UI.SettingsDiverse" ),
		LocalizedDisplayName( "PR_DEFAULTE_SPIKE_WIDTH_NAME", "GALDELIO.Pritalio.UI.SettingsDiverse" ),
		LocalizedCategory( "CAT_TOOLPATH_GENERATION", "GALDELIO.Pritalio.UI.SettingsDiverse" ),
		TypeConverter( typeof( Core.Utility.Properties.DoubleTypeConverter ) ),
		MeasureType( Core.Utility.MeasureType.Coordinate ),
		Precision( 6 ),
		]
		public double DefaultSpikeWidth
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return myDefaultSpikeWidth;
			}
			// Stores the width as given; the constructor default is 0.05, and the value is saved
			// under the DefaultSpikeWidth key.
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				myDefaultSpikeWidth = value;
			}
		}

		/// <summary>
		/// Gets or sets the default spike angle.
		/// </summary>
		[LocalizedDescription( "PR_RDEFAULTE_SPIKE_ANGLE_DESCR", "GALDELIO.Pritalio.UI.SettingsDiverse" ),
		LocalizedDisplayName( "PR_DEFAULTE_SPIKE_ANGLE_NAME", "GALDELIO.Pritalio.UI.SettingsDiverse" ),
		LocalizedCategory( "CAT_TOOLPATH_GENERATION", "GALDELIO.Pritalio.UI.SettingsDiverse" ),
		TypeConverter( typeof( Core.Utility.Properties.DoubleTypeConverter ) ),
		MeasureType( Core.Utility.MeasureType.Angle ),
		]
		public double DefaultSpikeAngle
		{
			// The getter returns radians, 0.5236 for the 30° default, and the setter expects
			// radians as well. This is the only property here marked MeasureType.Angle; the other
			// doubles are marked Coordinate.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return myDefaultSpikeAngle;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				myDefaultSpikeAngle = value;
			}
		}

		/// <summary>
		/// Gets or sets maximum joinable pin length.
		/// </summary>
		/// <value>
		/// Maximum joinable pin length.
		/// </value>
		[LocalizedDescription( "PR_MAX_JOINABLE_PIN_LENGTH_DESCR", "GALDELIO.Pritalio.UI.SettingsDiverse" ),
		LocalizedDisplayName( "PR_MAX_JOINABLE_PIN_LENGTH_NAME", "GALDELIO.Pritalio.UI.SettingsDiverse" ),
		LocalizedCategory( "CAT_TOOLPATH_GENERATION", "GALDELIO.Pritalio.UI.SettingsDiverse" ),
		TypeConverter( typeof( Core.Utility.Properties.DoubleTypeConverter ) ),
		MeasureType( Core.Utility.MeasureType.Coordinate ),
		]
		public double MaxJoinablePinLength
		{
			// Returns a double even though the constructor default is written as the integer 3;
			// storage also reads and writes it as a double.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_MaxJoinablePinLength;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				m_MaxJoinablePinLength = value;
			}
		}

		/// <summary>
		/// Gets or sets the maximum cutting link length.
		/// </summary>
		/// <value>
		/// Maximum cutting link length.
		/// </value>
		[LocalizedDescription( "PR_MAX_CUTTING_LINK_LENGTH_DESCR", "GALDELIO.Pritalio.UI.SettingsDiverse" ),
		LocalizedDisplayName( "PR_MAX_CUTTING_LINK_LENGTH_NAME", "GALDELIO.Pritalio.UI.SettingsDiverse" ),
		LocalizedCategory( "CAT_TOOLPATH_GENERATION", "GALDELIO.Pritalio.UI.SettingsDiverse" ),
		TypeConverter( typeof( Core.Utility.Properties.DoubleTypeConverter ) ),
		MeasureType( Core.Utility.MeasureType.Coordinate ),
		]
		public double MaxCuttingLinkLength
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_MaxCuttingLinkLength;
			}
			// Stores the limit as given; the constructor default is 100.0.
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				m_MaxCuttingLinkLength = value;
			}
		}

		/// <summary>
		/// Gets or sets if geometry is to be shown in data view.
		/// </summary>
		/// <value>
		/// Geometry show in data view.
		/// </value>
		[LocalizedDescription( "PR_SHOW_CONDUCTOR_OBJECTS_DESCR", "GALDELIO.Pritalio.UI.SettingsDiverse" ),
		LocalizedDisplayName( "PR_SHOW_CONDUCTOR_OBJECTS_NAME", "GALDELIO.Pritalio.UI.SettingsDiverse" ),
		LocalizedCategory( "CAT_COMMON", "GALDELIO.Pritalio.UI.SettingsDiverse" ),
		TypeConverter( typeof( LocalizedBooleanConverter ) ),
		]
		public bool ShowGeomInDataView
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_ShowGeomInDataView;
			}
			// Stores the flag as given; the default false is written to storage on every
			// WriteSettings call like every other option.
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				m_ShowGeomInDataView = value;
			}
		}

		/// <summary>
		/// Gets or sets the maximum displayed moving.
		/// </summary>
		/// <value>
		/// Maximum displayed moving.
		/// </value>
		[LocalizedDescription( "PR_MAX_DISPLAYED_MOVING_DESCR", "GALDELIO.Pritalio.UI.SettingsDiverse" ),
		LocalizedDisplayName( "PR_MAX_DISPLAYED_MOVING_NAME", "GALDELIO.Pritalio.UI.SettingsDiverse" ),
		LocalizedCategory( "CAT_COMMON", "GALDELIO.Pritalio.UI.SettingsDiverse" ),
		]
		public int MaxDisplayedMoving
		{
			// No TypeConverter attribute is applied here, so property-grid conversion falls back
			// to the standard converter for int.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_MaxDisplayedMoving;
			}
			// Stores any int, including zero or negative counts, without a check; the constructor
			// default is 500.
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				m_MaxDisplayedMoving = value;
			}
		}

		/// <summary>
		/// Each private field backs exactly one property. Within this class, it is assigned only by
		/// the constructor and by that property's setter, whether the setter is reached through the
		/// property grid or through ReadSettings.
		/// </summary>
		private double myDiameter;
		/// <summary>
		/// Default 50.0, assigned in the constructor.
		/// </summary>
		private double myReadTopography_GridDistanceX_mm;
		/// <summary>
		/// Default 50.0, the same as the X distance.
		/// </summary>
		private double myReadTopography_GridDistanceY_mm;
		private double myCurveCombineTol;
		private double myEditPrecision;
		/// <summary>
		/// The m_ and my prefixes are both used for these backing fields, and nothing in the code
		/// treats the two groups differently.
		/// </summary>
		private bool m_IsCircularArcApprox;
		private double myDefaultSpikeWidth;
		/// <summary>
		/// Holds radians; the 30° default is about 0.5236.
		/// </summary>
		private double myDefaultSpikeAngle;
		/// <summary>
		/// A double despite the integer default 3 assigned in the constructor.
		/// </summary>
		private double m_MaxJoinablePinLength;

		/// <summary>
		/// Default 100.0, written and read back as a double.
		/// </summary>
		private double m_MaxCuttingLinkLength;
		private bool m_ShowGeomInDataView;
		/// <summary>
		/// The only int field, default 500, matching the GetIntegerValue read in ReadSettings.
		/// </summary>
		private int m_MaxDisplayedMoving;
	}
}
