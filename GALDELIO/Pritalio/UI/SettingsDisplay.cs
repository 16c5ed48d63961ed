/*
 * Extends the base settings dialog with seven Pritalio display settings: the 3D background, tool
 * ramp, topography point, reference hole and service area colors, plus the service area width and
 * height. Each setting is a private field behind a property whose localized category, name and
 * description attributes label it. The constructor seeds the defaults. readSettings then replaces
 * a field only when the preferences controller reports a stored value for its key. writeSettings
 * stores all seven values back under the same keys, each time after the base class has handled its
 * own settings.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Properties;
using GALDELIO.Core.UI.Common;
using GALDELIO.CPro2DBase.UI;

namespace GALDELIO.Pritalio.UI
{
	/// <summary>
	/// Dialog for updating the settings of the Pritalio application
	/// </summary>	
	internal class SettingsDisplay : global::GALDELIO.CPro2DBase.UI.SettingsDisplay
	{
		/// <summary>
		/// Each field backs exactly one public property, and each has its own ParameterPritalio key
		/// in readSettings and writeSettings.
		/// </summary>
		private Color myBackground3D;
		private Color myToolRampColor;
		private Color myTopographyPointColor;
		private Color myReferenceHoleColor;
		private Color myServiceAreaColor;
		/// <summary>
		/// No range check is made here, in the setters or when reading, so zero or negative sizes
		/// are kept and written back unchanged.
		/// </summary>
		private double myServiceAreaWidth;
		private double myServiceAreaHeight;

		/// <summary>
		/// The settings panel controller is only forwarded to the base dialog; this class keeps no
		/// reference to it.
		/// </summary>
		public SettingsDisplay(SettingsPanelController theTreePanelControll)
			: base(theTreePanelControll)
		{
			// Defaults for any key that readSettings does not find.
			myBackground3D = Color.Black;
			myToolRampColor = Color.Silver;
			myReferenceHoleColor = Color.Red;
			myTopographyPointColor = Color.Yellow;
			myServiceAreaColor = Color.Orange;
			// Width and height are restored independently, so a stored width of 25 with no stored
			// height yields a 25 by 40 service area.
			myServiceAreaWidth = 40;
			myServiceAreaHeight = 40;
		}

		#region property Background3D

		/// <summary>
		/// The background color of the 3D view
		/// </summary>
		[LocalizedCategory("CAT_3D_VIEW", "GALDELIO.Pritalio.UI.SettingsDisplay")]
		[LocalizedDescription("PR_BACKGROUND_COLOR_3D_DESCR", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
		[LocalizedDisplayName("PR_BACKGROUND_COLOR_NAME", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
		public Color Background3D
		{
			get
			{
				return myBackground3D;
			}
			set
			{
				myBackground3D = value;
			}
		}

		#endregion
		#region property ToolRampColor

		/// <summary>
		/// The ramp up color of the tool
		/// </summary>
		[LocalizedCategory("CAT_2D_MACHINING_VIEW", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
		[LocalizedDescription("PR_TOOL_RAMP_COLOR_DESCR", "GALDELIO.Pritalio.UI.SettingsDisplay")]
		[LocalizedDisplayName("PR_TOOL_RAMP_COLOR_NAME", "GALDELIO.Pritalio.UI.SettingsDisplay")]
		public Color ToolRampColor
		{
			get
			{
				return myToolRampColor;
			}
			set
			{
				myToolRampColor = value;
			}
		}

		#endregion
		#region property TopographyPointColor

		/// <summary>
		/// The topography point color
		/// </summary>
		[LocalizedCategory("CAT_2D_MACHINING_VIEW", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
		[LocalizedDescription("PR_READ_TOPOGRAPHY_DISPLAY_COLOR_DESCR", "GALDELIO.Pritalio.UI.SettingsDisplay")]
		[LocalizedDisplayName("PR_READ_TOPOGRAPHY_DISPLAY_COLOR_NAME", "GALDELIO.Pritalio.UI.SettingsDisplay")]
		public Color TopographyPointColor
		{
			get
			{
				return myTopographyPointColor;
			}
			set
			{
				myTopographyPointColor = value;
			}
		}

		#endregion
		#region property ReferenceHoleColor

		/// <summary>
		/// Describes the property ReferenceHoleColor
		/// </summary>
		[LocalizedCategory("CAT_2D_MACHINING_VIEW", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
		[LocalizedDisplayName("PR_REFERENCE_HOLE_COLOR_NAME", "GALDELIO.Pritalio.UI.SettingsDisplay")]
		[LocalizedDescription("PR_REFERENCE_HOLE_COLOR_DESCR", "GALDELIO.Pritalio.UI.SettingsDisplay")]
		public Color ReferenceHoleColor
		{
			get
			{
				return myReferenceHoleColor;
			}
			set
			{
				myReferenceHoleColor = value;
			}
		}
		#endregion
		#region Service Area
		/// <summary>
		/// Service area color
		/// </summary>
		[LocalizedCategory("CAT_2D_MACHINING_VIEW", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
		[LocalizedDisplayName("PR_SERVICE_AREA_COLOR_NAME", "GALDELIO.Pritalio.UI.SettingsDisplay")]
		[LocalizedDescription("PR_SERVICE_AREA_COLOR_DESCR", "GALDELIO.Pritalio.UI.SettingsDisplay")]
		public Color ServiceAreaColor
		{
			get
			{
				return myServiceAreaColor;
			}
			set
			{
				myServiceAreaColor = value;
			}
		}

		/// <summary>
		/// Service area width
		/// </summary>
		[LocalizedCategory("CAT_2D_MACHINING_VIEW", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
		[LocalizedDisplayName("PR_SERVICE_AREA_WIDTH_NAME", "GALDELIO.Pritalio.UI.SettingsDisplay")]
		[LocalizedDescription("PR_SERVICE_AREA_WIDTH_DESCR", "GALDELIO.Pritalio.UI.SettingsDisplay")]
		[TypeConverter(typeof(DoubleTypeConverter))]
		[MeasureType(MeasureType.Length)]
		public double ServiceAreaWidth
		{
			// The setter takes any double as given; MeasureType.Length and DoubleTypeConverter on
			// the property are the only other handling it gets in this class.
			get
			{
				return myServiceAreaWidth;
			}
			set
			{
				myServiceAreaWidth = value;
			}
		}

		/// <summary>
		/// Mirrors ServiceAreaWidth with its own height keys; it is read and written exactly like
		/// the width.
		/// </summary>
		[LocalizedCategory("CAT_2D_MACHINING_VIEW", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
		[LocalizedDisplayName("PR_SERVICE_AREA_HEIGHT_NAME", "GALDELIO.Pritalio.UI.SettingsDisplay")]
		[TypeConverter(typeof(DoubleTypeConverter))]
		[LocalizedDescription("PR_SERVICE_AREA_HEIGHT_DESCR", "GALDELIO.Pritalio.UI.SettingsDisplay")]
		[MeasureType(MeasureType.Length)]
		public double ServiceAreaHeight
		{
			get
			{
				return myServiceAreaHeight;
			}
			set
			{
				myServiceAreaHeight = value;
			}
		}
		#endregion
		#region method readSettings

		/// <summary>
		/// Reads the settings
		/// </summary>
		/// <param name="thePreferencesController">Instance of PreferencesaController class</param>
		protected override void readSettings(PreferencesController thePreferencesController)
		{
			// The base settings are read first, and before the null check, so the base class gets
			// the controller even when it is null.
			base.readSettings(thePreferencesController);

			// With no controller, every Pritalio field keeps its current value, such as a
			// constructor default.
			if (thePreferencesController == null)
				return;

			// Each key is tested with IsValueFound before it is read, so a key missing from the
			// preferences leaves that one field untouched instead of overwriting it.
			if(thePreferencesController.IsValueFound(null,(int)ParameterPritalio.BackgroundColor3D))
				this.Background3D = thePreferencesController.GetColorValue(null,(int)ParameterPritalio.BackgroundColor3D);

			if (thePreferencesController.IsValueFound((string)null, (int) 
				          ParameterPritalio.ToolRampColor))
				this.ToolRampColor = thePreferencesController.GetColorValue(null,(int)ParameterPritalio.ToolRampColor);

			if(thePreferencesController.IsValueFound((string)null,(int) 
				          ParameterPritalio.ReferenceHoleColor))
				this.ReferenceHoleColor = thePreferencesController.GetColorValue(null,(int)ParameterPritalio.ReferenceHoleColor);

			// The TopographyPointColor property is loaded from the TopographyDisplayColor key, so
			// the property name and the preference key differ.
			if(thePreferencesController.IsValueFound(null,(int)ParameterPritalio.TopographyDisplayColor))
				this.TopographyPointColor = thePreferencesController.GetColorValue(null,(int)ParameterPritalio.TopographyDisplayColor);

			if(thePreferencesController.IsValueFound(null,(int) ParameterPritalio.ServiceAreaColor))
				this.ServiceAreaColor = thePreferencesController.GetColorValue(null,(int)ParameterPritalio.ServiceAreaColor);
			// The two service area sizes are read with GetDoubleValue, unlike the five colors,
			// which use GetColorValue.
			if(thePreferencesController.IsValueFound(null,(int) ParameterPritalio.ServiceAreaWidth))
				this.ServiceAreaWidth = thePreferencesController.GetDoubleValue(null,(int)ParameterPritalio.ServiceAreaWidth);
			if(thePreferencesController.IsValueFound(null,(int) ParameterPritalio.ServiceAreaHeight))
				this.ServiceAreaHeight = thePreferencesController.GetDoubleValue(null,(int)ParameterPritalio.ServiceAreaHeight);
		}

		#endregion
		#region method writeSettings

		/// <summary>
		/// writes the settings
		/// </summary>
		/// <param name="thePreferencesController">Instance of PreferencesaController class</param>
		protected override void writeSettings(PreferencesController thePreferencesController)
		{
			// The base class writes its settings before the Pritalio values are added.
			base.writeSettings(thePreferencesController);

			// A null controller skips every Pritalio write, but only after the base write has
			// already been called with it.
			if (thePreferencesController == null)
				return;

			// All seven values are written without condition, so after one save every key is found
			// and the next readSettings replaces every default; the write order differs from the
			// read order, and no step depends on another.
			thePreferencesController.SetValue(null,(int) ParameterPritalio.BackgroundColor3D, this.Background3D);	
            thePreferencesController.SetValue(null,(int)ParameterPritalio.ReferenceHoleColor, this.ReferenceHoleColor);
	        thePreferencesController.SetValue(null,(int)ParameterPritalio.ToolRampColor, this.ToolRampColor);
            thePreferencesController.SetValue(null,(int)ParameterPritalio.ServiceAreaColor, this.ServiceAreaColor);
			thePreferencesController.SetValue(null,(int)ParameterPritalio.ServiceAreaHeight, this.ServiceAreaHeight);
            thePreferencesController.SetValue(null,(int)ParameterPritalio.ServiceAreaWidth, this.ServiceAreaWidth);		
	        // Written under TopographyDisplayColor, the same key readSettings uses for this
	        // property, so the round trip matches.
	        thePreferencesController.SetValue(null,(int)ParameterPritalio.TopographyDisplayColor, this.TopographyPointColor);		
		}

		#endregion
	}
}
