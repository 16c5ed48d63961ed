/*
 * Holds the display preferences for four categories: the 2D CAM view, the 3D view, the 2D
 * machining view and common options. The constructor gives each a default, the properties expose
 * them for editing with attributes, and ReadSettings and WriteSettings move them to and from a
 * PreferencesController. ReadSettings loads a value only when its key is found and assigns it
 * through the property setter. That way the two visibility switches also update the read-only
 * state of dependent properties and call refresh. WriteSettings stores every value back. It turns
 * the two string-valued choices into enum integers and also writes four fixed line styles that are
 * never read back.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Localization;
using GALDELIO.Core.Utility.Properties;

using GALDELIO.Core.UI.View3D;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// Settings object for display options. The controller passed to the constructor goes straight
    /// to SettingsObjectBase. GetPropertyAttribute and refresh, used by two setters, are not
    /// defined in this non-partial class, so they are inherited. Fields hold the current values,
    /// and each property pairs with one Preferences key in the read and write methods.
    /// </summary>
    class SettingsDisplay : SettingsObjectBase
    {
        #region Fields

        /// <summary>
        /// Context passed with every localized key below, so all category, name and description
        /// keys of this class share one name. It has to be const because attribute arguments must
        /// be compile-time constants.
        /// </summary>
        private const String myContextName = "GALDELIO.Pritalio.UI.SettingsDisplay";
        
        /// <summary>
        /// Backing fields for the 2D CAM view. The constructor sets all of them except
        /// m_IsPageOutlinesShow and m_SnapToGrid2D, which therefore start as false.
        /// </summary>
        private Color m_Background2D;
        private Boolean m_IsGridShown2D;
        private Boolean m_IsPageOutlinesShow;
        private Boolean m_SnapToGrid2D;
        private Double m_GridSpacingX2D;
        private Double m_GridSpacingY2D;
        private Color m_SceneRectangleColor;

        private Color m_Background3D;
        
        /// <summary>
        /// Backing fields for the 2D machining view. The constructor gives every one of them a
        /// default, including m_ReadTopography_DisplayColor, which is set last.
        /// </summary>
        private Color m_Background2DMachining;
        private Boolean m_IsMachAreasShown;
        private Color m_MaxProcessAreaColor;
        private Color m_ToolRampColor;
        private Color m_ReadTopography_DisplayColor;
        private Color m_ReferenceHoleColor;

        /// <summary>
        /// Not assigned in the constructor, so it starts as default(Color), which is Color.Empty.
        /// It keeps that value until ReadSettings finds CAMERA_AREA_COLOR or CameraAreaColor is
        /// set.
        /// </summary>
        private Color myCameraAreaColor;

        private Color m_WorkAreaColor;

        private Color m_MaterialAreaColor;

        private Color m_PlacementAreaColor;
        
        private Color m_ServiceAreaColor;
        private Double m_ServiceAreaWidth;
        private Double m_ServiceAreaHeight;
        
        /// <summary>
        /// Kept as the display string made by DynamicHilightPolicyConverter, not as the enum. The
        /// constructor does not assign it, so it stays null until ReadSettings finds
        /// DYNAMIC_HILIGHTING or the property is set.
        /// </summary>
        private String m_DynamicHilightPolicy;
        private Boolean m_IsShowTPJumps;
        
        /// <summary>
        /// Also kept as a converter string. It starts as the string for ImmediateQuality and
        /// becomes an enum integer only when WriteSettings stores it.
        /// </summary>
        private String m_PerformanceQualitySettings;
        #endregion Fields

        #region Properties

        // [START] [CAT_2D_CAM_VIEW] 
        [LocalizedCategory("CAT_2D_CAM_VIEW", myContextName)]
        [LocalizedDescription("PR_BACKGROUND_COLOR__DESCR", myContextName)]
        [LocalizedDisplayName("PR_BACKGROUND_COLOR__NAME", myContextName)]
        public Color Background2D
        {
            get { return m_Background2D; }
            set { m_Background2D = value; }
        }

        /// <summary>
        /// Showing or hiding the grid also unlocks or locks SnapToGrid2D for editing. The snap
        /// value itself is left alone, so turning the grid back on brings back the earlier snap
        /// choice.
        /// </summary>
        [LocalizedCategory("CAT_2D_CAM_VIEW", myContextName)]
        [LocalizedDescription("PR_SHOW_GRID_DESCR", myContextName)]
        [LocalizedDisplayName("PR_SHOW_GRID_NAME", myContextName)]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        public Boolean IsGridShown2D
        {
            get { return m_IsGridShown2D; }
            set
            {
                m_IsGridShown2D = value;

                // The property is named here as text, so this literal has to stay equal to the
                // SnapToGrid2D property name when either is renamed. Example: setting false gives
                // IsReadOnly = true, and setting true gives IsReadOnly = false.
                GetPropertyAttribute("SnapToGrid2D").IsReadOnly = (!m_IsGridShown2D);
                // Runs after the read-only flag has been changed, and on every set, even one that
                // repeats the current value.
                refresh();
            }
        }

        /// <summary>
        /// Plain flag with no dependent properties; unlike IsGridShown2D, its setter only changes
        /// the field.
        /// </summary>
        [LocalizedCategory("CAT_2D_CAM_VIEW", myContextName)]
        [LocalizedDescription("PR_SHOW_PAGE_OUTLINES_DESCR", myContextName)]
        [LocalizedDisplayName("PR_SHOW_PAGE_OUTLINES_NAME", myContextName)]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        public Boolean IsPageOutlinesShow
        {
            get { return m_IsPageOutlinesShow; }
            set
            {
                m_IsPageOutlinesShow = value;
            }
        }

        /// <summary>
        /// Made read-only by IsGridShown2D while the grid is hidden. The setter itself does not
        /// look at the grid, so code such as ReadSettings can still assign it at any time.
        /// </summary>
        [LocalizedCategory("CAT_2D_CAM_VIEW", myContextName)]
        [LocalizedDescription("PR_SETS_CURSOR_DESCR", myContextName)]
        [LocalizedDisplayName("PR_SNAP_TO_GRID_NAME", myContextName)]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        public Boolean SnapToGrid2D
        {
            get { return m_SnapToGrid2D; }
            set { m_SnapToGrid2D = value; }
        }

        /// <summary>
        /// Horizontal grid step, default 5.0, marked as a length. No range check is made here, so
        /// zero or negative values are stored as given.
        /// </summary>
        [LocalizedCategory("CAT_2D_CAM_VIEW", myContextName)]
        [LocalizedDescription("PR_SPACING_X_DESCR", myContextName)]
        [LocalizedDisplayName("PR_SPACING_X_NAME", myContextName)]
        [MeasureType(MeasureType.Length)]
        [TypeConverter(typeof(DoubleTypeConverter))]
        public Double GridSpacingX2D
        {
            get { return m_GridSpacingX2D; }
            set { m_GridSpacingX2D = value; }
        }

        /// <summary>
        /// Vertical counterpart of GridSpacingX2D, also defaulting to 5.0 and stored without
        /// checks.
        /// </summary>
        [LocalizedCategory("CAT_2D_CAM_VIEW", myContextName)]
        [LocalizedDescription("PR_SPACING_Y_DESCR", myContextName)]
        [LocalizedDisplayName("PR_SPACING_Y_NAME", myContextName)]
        [MeasureType(MeasureType.Length)]
        [TypeConverter(typeof(DoubleTypeConverter))]
        public Double GridSpacingY2D
        {
            get { return m_GridSpacingY2D; }
            set { m_GridSpacingY2D = value; }
        }

        /// <summary>
        /// Color of the pan/zoom rectangle, stored under PAN_ZOOM_RECTANGLE_COLOR; default White.
        /// </summary>
        [LocalizedCategory("CAT_2D_CAM_VIEW", myContextName)]
        [LocalizedDescription("PR_PAN_ZOOM_RECTANGLE_DESCR", myContextName)]
        [LocalizedDisplayName("PR_PAN_ZOOM_RECTANGLE_NAME", myContextName)]
        public Color SceneRectangleColor
        {
            get { return m_SceneRectangleColor; }
            set { m_SceneRectangleColor = value; }
        }
        // [END] [CAT_2D_CAM_VIEW]

        // [START] [CAT_3D_VIEW] 
        [LocalizedCategory("CAT_3D_VIEW", myContextName)]
        [LocalizedDescription("PR_BACKGROUND_COLOR_DESCR", myContextName)]
        [LocalizedDisplayName("PR_BACKGROUND_COLOR_NAME", myContextName)]
        public Color Background3D
        {
            // 3D background, default Black, stored under BACKGROUND_3D_COLOR.
            get { return m_Background3D; }
            set { m_Background3D = value; }
        }
        // [END] [CAT_3D_VIEW]

        // [START] [CAT_2D_MACHINING_VIEW] 
        [LocalizedCategory("CAT_2D_MACHINING_VIEW", myContextName)]
        [LocalizedDescription("PR_BACKGROUND_COLOR_DESCR", myContextName)]
        [LocalizedDisplayName("PR_BACKGROUND_COLOR_NAME", myContextName)]
        public Color Background2DMachining
        {
            get { return m_Background2DMachining; }
            set { m_Background2DMachining = value; }
        }

        /// <summary>
        /// Showing or hiding machining areas unlocks or locks MaxProcessAreaColor and WorkAreaColor
        /// together. CameraAreaColor, MaterialAreaColor, PlacementAreaColor and ServiceAreaColor
        /// stay editable either way.
        /// </summary>
        [LocalizedCategory("CAT_2D_MACHINING_VIEW", myContextName)]
        [LocalizedDescription("PR_SHOW_MATERIAL_DESCR", myContextName)]
        [LocalizedDisplayName("PR_SHOW_MATERIAL_NAME", myContextName)]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        public Boolean IsMachAreasShown
        {
            get { return m_IsMachAreasShown; }
            set
            {
                m_IsMachAreasShown = value;

                // Both literals must match their property names. Both flags are changed before the
                // single refresh call below.
                GetPropertyAttribute("MaxProcessAreaColor").IsReadOnly = (!m_IsMachAreasShown);
                GetPropertyAttribute("WorkAreaColor").IsReadOnly = (!m_IsMachAreasShown);
                refresh();
            }
        }

        /// <summary>
        /// Editable only while IsMachAreasShown is true, because its setter sets the read-only
        /// flag; default Red.
        /// </summary>
        [LocalizedCategory("CAT_2D_MACHINING_VIEW", myContextName)]
        [LocalizedDescription("PR_MAX_PROCESSING_AREA_COLOR_DESCR", myContextName)]
        [LocalizedDisplayName("PR_MAX_PROCESSING_AREA_COLOR_NAME", myContextName)]
        public Color MaxProcessAreaColor
        {
            get { return m_MaxProcessAreaColor; }
            set { m_MaxProcessAreaColor = value; }
        }

        [LocalizedCategory("CAT_2D_MACHINING_VIEW", myContextName)]
        [LocalizedDescription("PR_TOOL_RAMP_COLOR_DESCR", myContextName)]
        [LocalizedDisplayName("PR_TOOL_RAMP_COLOR_NAME", myContextName)]
        public Color ToolRampColor
        {
            get { return m_ToolRampColor; }
            set { m_ToolRampColor = value; }
        }

        /// <summary>
        /// Default Yellow, stored under READ_TOPOGRAPHY_DISPLAY_COLOR.
        /// </summary>
        [LocalizedCategory("CAT_2D_MACHINING_VIEW", myContextName)]
        [LocalizedDescription("PR_READ_TOPOGRAPHY_DISPLAY_COLOR_DESCR", myContextName)]
        [LocalizedDisplayName("PR_READ_TOPOGRAPHY_DISPLAY_COLOR_NAME", myContextName)]
        public Color ReadTopography_DisplayColor
        {
            get { return m_ReadTopography_DisplayColor; }
            set { m_ReadTopography_DisplayColor = value; }
        }

        [LocalizedCategory("CAT_2D_MACHINING_VIEW", myContextName)]
        [LocalizedDescription("PR_REFERENCE_HOLE_COLOR_DESCR", myContextName)]
        [LocalizedDisplayName("PR_REFERENCE_HOLE_COLOR_NAME", myContextName)]
        public Color ReferenceHoleColor
        {
            get { return m_ReferenceHoleColor; }
            set { m_ReferenceHoleColor = value; }
        }

        /// <summary>
        /// Getter only, always Solid. With no field or setter it cannot be changed here or loaded
        /// from preferences, yet WriteSettings still stores it as (Int32) Solid.
        /// </summary>
        [LocalizedCategory("CAT_2D_MACHINING_VIEW", myContextName)]
        [LocalizedDescription("PR_MAX_PROCESSING_AREA_LINE_STYLE_DESCR", myContextName)]
        [LocalizedDisplayName("PR_MAX_PROCESSING_AREA_LINE_STYLE_NAME", myContextName)]
        public LineStyle MaxProcessAreaLineStyle
        {
            get {return LineStyle.Solid;}
        }

        /// <summary>
        /// Backed by myCameraAreaColor, the only color field without a constructor default.
        /// </summary>
        [LocalizedCategory("CAT_2D_MACHINING_VIEW", myContextName)]
        [LocalizedDescription("PR_CAMERA_AREA_COLOR_DESCR", myContextName)]
        [LocalizedDisplayName("PR_CAMERA_AREA_COLOR_NAME", myContextName)]
        public Color CameraAreaColor
        {
            get { return myCameraAreaColor; }
            set { myCameraAreaColor = value; }
        }

        /// <summary>
        /// Fixed at Solid like the other line styles; written under CAMERA_AREA_LINE_STYLE and
        /// never read.
        /// </summary>
        [LocalizedCategory("CAT_2D_MACHINING_VIEW", myContextName)]
        [LocalizedDescription("PR_CAMERA_AREA_LINE_STYLE_DESCR", myContextName)]
        [LocalizedDisplayName("PR_CAMERA_AREA_LINE_STYLE_NAME", myContextName)]
        public LineStyle CameraAreaLineStyle
        {
            get {return LineStyle.Solid;}
        }

        /// <summary>
        /// Locked together with MaxProcessAreaColor by IsMachAreasShown; default Green.
        /// </summary>
        [LocalizedCategory("CAT_2D_MACHINING_VIEW", myContextName)]
        [LocalizedDescription("PR_WORKING_AREA_COLOR_DESCR", myContextName)]
        [LocalizedDisplayName("PR_WORKING_AREA_COLOR_NAME", myContextName)]
        public Color WorkAreaColor
        {
            get { return m_WorkAreaColor; }
            set { m_WorkAreaColor = value; }
        }

        /// <summary>
        /// Fixed at Solid; written under WORK_AREA_LINE_STYLE only.
        /// </summary>
        [LocalizedCategory("CAT_2D_MACHINING_VIEW", myContextName)]
        [LocalizedDescription("PR_WORKING_AREA_LINE_STYLE_DESCR", myContextName)]
        [LocalizedDisplayName("PR_WORKING_AREA_LINE_STYLE_NAME", myContextName)]
        public LineStyle WorkAreaLineStyle
        {
            get {return LineStyle.Solid;}
        }

        [LocalizedCategory("CAT_2D_MACHINING_VIEW", myContextName)]
        [LocalizedDescription("PR_MATERIAL_AREA_COLOR_DESCR", myContextName)]
        [LocalizedDisplayName("PR_MATERIAL_AREA_COLOR_NAME", myContextName)]
        public Color MaterialAreaColor
        {
            get { return m_MaterialAreaColor; }
            set { m_MaterialAreaColor = value; }
        }

        /// <summary>
        /// Fixed at Solid; written under MATERIAL_AREA_LINE_STYLE only.
        /// </summary>
        [LocalizedCategory("CAT_2D_MACHINING_VIEW", myContextName)]
        [LocalizedDescription("PR_MATERIAL_AREA_LINE_STYLE_DESCR", myContextName)]
        [LocalizedDisplayName("PR_MATERIAL_AREA_LINE_STYLE_NAME", myContextName)]
        public LineStyle MaterialAreaLineStyle
        {
            get {return LineStyle.Solid;}
        }

        /// <summary>
        /// Stored under PLACE_AREA_COLOR; default Black.
        /// </summary>
        [LocalizedCategory("CAT_2D_MACHINING_VIEW", myContextName)]
        [LocalizedDescription("PR_PLACEMENT_AREA_COLOR_DESCR", myContextName)]
        [LocalizedDisplayName("PR_PLACEMENT_AREA_COLOR_NAME", myContextName)]
        public Color PlacementAreaColor
        {
            get { return m_PlacementAreaColor; }
            set { m_PlacementAreaColor = value; }
        }

        [LocalizedCategory("CAT_2D_MACHINING_VIEW", myContextName)]
        [LocalizedDescription("PR_SERVICE_AREA_COLOR_DESCR", myContextName)]
        [LocalizedDisplayName("PR_SERVICE_AREA_COLOR_NAME", myContextName)]
        public Color ServiceAreaColor
        {
            get { return m_ServiceAreaColor; }
            set { m_ServiceAreaColor = value; }
        }

        /// <summary>
        /// Service area size. Width and height both default to 40 and are marked as lengths like
        /// the grid spacing, with no range check.
        /// </summary>
        [LocalizedCategory("CAT_2D_MACHINING_VIEW", myContextName)]
        [LocalizedDescription("PR_SERVICE_AREA_WIDTH_DESCR", myContextName)]
        [LocalizedDisplayName("PR_SERVICE_AREA_WIDTH_NAME", myContextName)]
        [MeasureType(MeasureType.Length)]
        [TypeConverter(typeof(DoubleTypeConverter))]
        public Double ServiceAreaWidth
        {
            get { return m_ServiceAreaWidth; }
            set { m_ServiceAreaWidth = value; }
        }

        [LocalizedCategory("CAT_2D_MACHINING_VIEW", myContextName)]
        [LocalizedDescription("PR_SERVICE_AREA_HEIGHT_DESCR", myContextName)]
        [LocalizedDisplayName("PR_SERVICE_AREA_HEIGHT_NAME", myContextName)]
        [MeasureType(MeasureType.Length)]
        [TypeConverter(typeof(DoubleTypeConverter))]
        public Double ServiceAreaHeight
        {
            get { return m_ServiceAreaHeight; }
            set { m_ServiceAreaHeight = value; }
        }
        // [END] [CAT_2D_MACHINING_VIEW]

        // [START] [CAT_COMMON] 
        [LocalizedCategory("CAT_COMMON", myContextName)]
        [LocalizedDescription("PR_DYNAMIC_HIGHLIGHTING_DESCR", myContextName)]
        [LocalizedDisplayName("PR_DYNAMIC_HIGHLIGHTING_NAME", myContextName)]
        [TypeConverter(typeof(DynamicHilightPolicyConverter))]
        public String DynamicHilightPolicy
        {
            // Kept as text. WriteSettings depends on DynamicHilightPolicyConverter.GetEnumValue to
            // turn it back into the enum.
            get { return m_DynamicHilightPolicy; }
            set { m_DynamicHilightPolicy = value; }
        }

        [LocalizedCategory("CAT_COMMON", myContextName)]
        [LocalizedDescription("PR_SHOW_JUMPS_IN_TOOLPATH_DESCR", myContextName)]
        [LocalizedDisplayName("PR_SHOW_JUMPS_IN_TOOLPATH_NAME", myContextName)]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        public Boolean IsShowTPJumps
        {
            // Default true. It is read and written with the Boolean overloads of the preferences
            // controller.
            get { return m_IsShowTPJumps; }
            set { m_IsShowTPJumps = value; }
        }
        
        [LocalizedCategory("CAT_COMMON", myContextName)]
        [LocalizedDescription("PR_PERFORMANCE_QUALITY_SETTINGS_DESCR", myContextName)]
        [LocalizedDisplayName("PR_PERFORMANCE_QUALITY_SETTINGS_NAME", myContextName)]
        [TypeConverter(typeof(PerformanceQualitySettingsConverter))]
        public String PerformanceQualitySettings
        {
            // Kept as text. WriteSettings uses PerformanceQualitySettingsConverter.GetEnumValue to
            // turn it back into the enum.
            get { return m_PerformanceQualitySettings; }
            set { m_PerformanceQualitySettings = value; }
        }
        // [END] [CAT_COMMON]
        #endregion Properties

        #region Constructors

        public SettingsDisplay(SettingsPanelController theTreePanelControll)
            : base(theTreePanelControll)
        {
            // Defaults used before any preferences are read. ReadSettings later overwrites only
            // the keys it finds, so for an empty or partial store these values remain.
            m_Background2D = Color.Black;
            m_Background2DMachining = Color.Gray;

            m_SceneRectangleColor = Color.White;

            // Fields are assigned directly, so the setters' read-only toggling and refresh do not
            // run during construction. The dependent properties keep the base's initial read-only
            // state until a switch is set through its property.
            m_IsGridShown2D = false;
            m_GridSpacingX2D = 5.0;
            m_GridSpacingY2D = 5.0;

            m_Background3D = Color.Black;

            m_IsMachAreasShown = false;
            m_MaxProcessAreaColor = Color.Red;
            m_ToolRampColor = Color.Silver;
            m_ReferenceHoleColor = Color.Red;

            m_WorkAreaColor = Color.Green;

            m_MaterialAreaColor = Color.SandyBrown;

            m_PlacementAreaColor = Color.Black;

            m_ServiceAreaColor = Color.Orange;
            // Example: with no SERVICE_AREA_WIDTH or SERVICE_AREA_HEIGHT in the store, the service
            // area stays 40 by 40.
            m_ServiceAreaHeight = 40;
            m_ServiceAreaWidth = 40;

            m_IsShowTPJumps = true;

            m_ReadTopography_DisplayColor = Color.Yellow;
            
            // The type has to be fully qualified here. In an expression, the simple name
            // PerformanceQualitySettings would bind to this class's string property, not to the
            // enum. The casts in ReadSettings need no qualifier because a cast's type name is
            // looked up only among types.
            m_PerformanceQualitySettings = PerformanceQualitySettingsConverter.GetStringValue(GALDELIO.Core.UI.View3D.PerformanceQualitySettings.ImmediateQuality);
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Each key is checked with IsValueFound before it is read, so a missing key keeps the
        /// current value. Example: a store holding only GRID_SPACING_X = 10 changes GridSpacingX2D
        /// to 10 and leaves GridSpacingY2D at 5.0. Values go through the property setters, which is
        /// how IS_GRID_SHOWN and IS_MACH_AREAS_SHOWN update the dependent read-only flags.
        /// </summary>
        public override void ReadSettings(PreferencesController thePreferencesController)
        {
            // A null controller makes the call do nothing. The two enum settings arrive as
            // integers, are cast to their enum types and are turned into converter strings. The
            // four line-style keys are not read, since those properties have no setter.
            if (thePreferencesController != null)
            {
                // [START] [CAT_COMMON_PREFERENCES] 
                // CAT_COMMON 
                // DynamicHilightPolicy 
                if(thePreferencesController.IsValueFound(null, (Int32) Preferences.DYNAMIC_HILIGHTING))
                    DynamicHilightPolicy = DynamicHilightPolicyConverter.GetStringValue((DynamicHilightPolicy) thePreferencesController.GetIntegerValue(null, (Int32) Preferences.DYNAMIC_HILIGHTING));
                // PerformanceQualitySettings 
                if(thePreferencesController.IsValueFound(null, (Int32) Preferences.PERFORMANCE_QUALITY_SETTINGS))
                    PerformanceQualitySettings = PerformanceQualitySettingsConverter.GetStringValue((PerformanceQualitySettings) thePreferencesController.GetIntegerValue(null, (Int32) Preferences.PERFORMANCE_QUALITY_SETTINGS));
                // IsShowTPJumps 
                if(thePreferencesController.IsValueFound(null, (Int32) Preferences.IS_SHOW_TP_JUMPS))
                    IsShowTPJumps = thePreferencesController.GetBoolValue(null, (Int32) Preferences.IS_SHOW_TP_JUMPS);
                // CAT_2D_CAM_VIEW 
                // Background2D 
                if(thePreferencesController.IsValueFound(null, (Int32) Preferences.BACKGROUND_2D_COLOR))
                    Background2D = thePreferencesController.GetColorValue(null, (Int32) Preferences.BACKGROUND_2D_COLOR);
                // Background2DMachining 
                if(thePreferencesController.IsValueFound(null, (Int32) Preferences.BACKGROUND_2D_MACHINING_COLOR))
                    Background2DMachining = thePreferencesController.GetColorValue(null, (Int32) Preferences.BACKGROUND_2D_MACHINING_COLOR);
                // SceneRectangleColor 
                if(thePreferencesController.IsValueFound(null, (Int32) Preferences.PAN_ZOOM_RECTANGLE_COLOR))
                    SceneRectangleColor = thePreferencesController.GetColorValue(null, (Int32) Preferences.PAN_ZOOM_RECTANGLE_COLOR);
                // IsGridShown2D 
                if(thePreferencesController.IsValueFound(null, (Int32) Preferences.IS_GRID_SHOWN))
                    IsGridShown2D = thePreferencesController.GetBoolValue(null, (Int32) Preferences.IS_GRID_SHOWN);
                // IsPageOutlinesShow 
                if(thePreferencesController.IsValueFound(null, (Int32) Preferences.IS_PAGE_OUTLINES_SHOW))
                    IsPageOutlinesShow = thePreferencesController.GetBoolValue(null, (Int32) Preferences.IS_PAGE_OUTLINES_SHOW);
                // SnapToGrid2D 
                if(thePreferencesController.IsValueFound(null, (Int32) Preferences.SNAP_TO_GRID))
                    SnapToGrid2D = thePreferencesController.GetBoolValue(null, (Int32) Preferences.SNAP_TO_GRID);
                // GridSpacingX2D 
                if(thePreferencesController.IsValueFound(null, (Int32) Preferences.GRID_SPACING_X))
                    GridSpacingX2D = thePreferencesController.GetDoubleValue(null, (Int32) Preferences.GRID_SPACING_X);
                // GridSpacingY2D 
                if(thePreferencesController.IsValueFound(null, (Int32) Preferences.GRID_SPACING_Y))
                    GridSpacingY2D = thePreferencesController.GetDoubleValue(null, (Int32) Preferences.GRID_SPACING_Y);
                // CAT_3D_VIEW 
                // Background3D 
                if(thePreferencesController.IsValueFound(null, (Int32) Preferences.BACKGROUND_3D_COLOR))
                    Background3D = thePreferencesController.GetColorValue(null, (Int32) Preferences.BACKGROUND_3D_COLOR);
                // CAT_2D_MACHINING_VIEW 
                // IsMachAreasShown 
                if(thePreferencesController.IsValueFound(null, (Int32) Preferences.IS_MACH_AREAS_SHOWN))
                    IsMachAreasShown = thePreferencesController.GetBoolValue(null, (Int32) Preferences.IS_MACH_AREAS_SHOWN);
                // MaxProcessAreaColor 
                if(thePreferencesController.IsValueFound(null, (Int32) Preferences.MAX_PROCESS_AREA_COLOR))
                    MaxProcessAreaColor = thePreferencesController.GetColorValue(null, (Int32) Preferences.MAX_PROCESS_AREA_COLOR);
                // ToolRampColor 
                if(thePreferencesController.IsValueFound(null, (Int32) Preferences.TOOL_RAMP_COLOR))
                    ToolRampColor = thePreferencesController.GetColorValue(null, (Int32) Preferences.TOOL_RAMP_COLOR);
                // ReferenceHoleColor 
                if(thePreferencesController.IsValueFound(null, (Int32) Preferences.REFERENCE_HOLE_COLOR))
                    ReferenceHoleColor = thePreferencesController.GetColorValue(null, (Int32) Preferences.REFERENCE_HOLE_COLOR);
                // WorkAreaColor 
                if(thePreferencesController.IsValueFound(null, (Int32) Preferences.WORK_AREA_COLOR))
                    WorkAreaColor = thePreferencesController.GetColorValue(null, (Int32) Preferences.WORK_AREA_COLOR);
                // CameraAreaColor 
                if(thePreferencesController.IsValueFound(null, (Int32) Preferences.CAMERA_AREA_COLOR))
                    CameraAreaColor = thePreferencesController.GetColorValue(null, (Int32) Preferences.CAMERA_AREA_COLOR);
                // MaterialAreaColor 
                if(thePreferencesController.IsValueFound(null, (Int32) Preferences.MATERIAL_AREA_COLOR))
                    MaterialAreaColor = thePreferencesController.GetColorValue(null, (Int32) Preferences.MATERIAL_AREA_COLOR);
                // ReadTopography_DisplayColor 
                if(thePreferencesController.IsValueFound(null, (Int32) Preferences.READ_TOPOGRAPHY_DISPLAY_COLOR))
                    ReadTopography_DisplayColor = thePreferencesController.GetColorValue(null, (Int32) Preferences.READ_TOPOGRAPHY_DISPLAY_COLOR);
                // PlacementAreaColor 
                if(thePreferencesController.IsValueFound(null, (Int32) Preferences.PLACE_AREA_COLOR))
                    PlacementAreaColor = thePreferencesController.GetColorValue(null, (Int32) Preferences.PLACE_AREA_COLOR);
                // ServiceAreaColor 
                if(thePreferencesController.IsValueFound(null, (Int32) Preferences.SERVICE_AREA_COLOR))
                    ServiceAreaColor = thePreferencesController.GetColorValue(null, (Int32) Preferences.SERVICE_AREA_COLOR);
                // ServiceAreaWidth 
                if(thePreferencesController.IsValueFound(null, (Int32) Preferences.SERVICE_AREA_WIDTH))
                    ServiceAreaWidth = thePreferencesController.GetDoubleValue(null, (Int32) Preferences.SERVICE_AREA_WIDTH);
                // ServiceAreaHeight 
                if(thePreferencesController.IsValueFound(null, (Int32) Preferences.SERVICE_AREA_HEIGHT))
                    ServiceAreaHeight = thePreferencesController.GetDoubleValue(null, (Int32) Preferences.SERVICE_AREA_HEIGHT);
                // [END] [CAT_COMMON_PREFERENCES]
            }
        }

        /// <summary>
        /// Writes every property under its Preferences key without checking what is stored already.
        /// Afterwards each key that ReadSettings looks for is present. The two string choices go
        /// back to enum integers, and the four line styles are written as the integer of their
        /// fixed Solid value.
        /// </summary>
        public override void WriteSettings(PreferencesController thePreferencesController)
        {
            // With a null controller nothing is written and no error is raised here.
            if (thePreferencesController != null)
            {
                // [START] [CAT_COMMON_PREFERENCES] 
                // CAT_COMMON 
                // DynamicHilightPolicy 
                thePreferencesController.SetValue(null, (Int32) Preferences.DYNAMIC_HILIGHTING, (Int32) DynamicHilightPolicyConverter.GetEnumValue(DynamicHilightPolicy));
                // PerformanceQualitySettings 
                thePreferencesController.SetValue(null, (Int32) Preferences.PERFORMANCE_QUALITY_SETTINGS, (Int32) PerformanceQualitySettingsConverter.GetEnumValue(PerformanceQualitySettings));
                // IsShowTPJumps 
                thePreferencesController.SetValue(null, (Int32) Preferences.IS_SHOW_TP_JUMPS, IsShowTPJumps);
                // CAT_2D_CAM_VIEW 
                // Background2D 
                thePreferencesController.SetValue(null, (Int32) Preferences.BACKGROUND_2D_COLOR, Background2D);
                // Background2DMachining 
                thePreferencesController.SetValue(null, (Int32) Preferences.BACKGROUND_2D_MACHINING_COLOR, Background2DMachining);
                // SceneRectangleColor 
                thePreferencesController.SetValue(null, (Int32) Preferences.PAN_ZOOM_RECTANGLE_COLOR, SceneRectangleColor);
                // IsGridShown2D 
                thePreferencesController.SetValue(null, (Int32) Preferences.IS_GRID_SHOWN, IsGridShown2D);
                // IsPageOutlinesShow 
                thePreferencesController.SetValue(null, (Int32) Preferences.IS_PAGE_OUTLINES_SHOW, IsPageOutlinesShow);
                // SnapToGrid2D 
                thePreferencesController.SetValue(null, (Int32) Preferences.SNAP_TO_GRID, SnapToGrid2D);
                // GridSpacingX2D 
                thePreferencesController.SetValue(null, (Int32) Preferences.GRID_SPACING_X, GridSpacingX2D);
                // GridSpacingY2D 
                thePreferencesController.SetValue(null, (Int32) Preferences.GRID_SPACING_Y, GridSpacingY2D);
                // CAT_3D_VIEW 
                // Background3D 
                thePreferencesController.SetValue(null, (Int32) Preferences.BACKGROUND_3D_COLOR, Background3D);
                // CAT_2D_MACHINING_VIEW 
                // IsMachAreasShown 
                thePreferencesController.SetValue(null, (Int32) Preferences.IS_MACH_AREAS_SHOWN, IsMachAreasShown);
                // MaxProcessAreaColor 
                thePreferencesController.SetValue(null, (Int32) Preferences.MAX_PROCESS_AREA_COLOR, MaxProcessAreaColor);
                // ReferenceHoleColor 
                thePreferencesController.SetValue(null, (Int32) Preferences.REFERENCE_HOLE_COLOR, ReferenceHoleColor);
                // ToolRampColor 
                thePreferencesController.SetValue(null, (Int32) Preferences.TOOL_RAMP_COLOR, ToolRampColor);
                // MaxProcessAreaLineStyle 
                thePreferencesController.SetValue(null, (Int32) Preferences.MAX_PROCESS_AREA_LINE_STYLE, (Int32) MaxProcessAreaLineStyle);
                // WorkAreaColor 
                thePreferencesController.SetValue(null, (Int32) Preferences.WORK_AREA_COLOR, WorkAreaColor);
                // WorkAreaLineStyle 
                thePreferencesController.SetValue(null, (Int32) Preferences.WORK_AREA_LINE_STYLE, (Int32) WorkAreaLineStyle);
                // CameraAreaColor 
                thePreferencesController.SetValue(null, (Int32) Preferences.CAMERA_AREA_COLOR, CameraAreaColor);
                // CameraAreaLineStyle 
                thePreferencesController.SetValue(null, (Int32) Preferences.CAMERA_AREA_LINE_STYLE, (Int32) CameraAreaLineStyle);
                // MaterialAreaColor 
                thePreferencesController.SetValue(null, (Int32) Preferences.MATERIAL_AREA_COLOR, MaterialAreaColor);
                // MaterialAreaLineStyle 
                thePreferencesController.SetValue(null, (Int32) Preferences.MATERIAL_AREA_LINE_STYLE, (Int32) MaterialAreaLineStyle);
                // PlacementAreaColor 
                thePreferencesController.SetValue(null, (Int32) Preferences.PLACE_AREA_COLOR, PlacementAreaColor);
                // ServiceAreaColor 
                thePreferencesController.SetValue(null, (Int32) Preferences.SERVICE_AREA_COLOR, ServiceAreaColor);
                // ServiceAreaHeight 
                thePreferencesController.SetValue(null, (Int32) Preferences.SERVICE_AREA_HEIGHT, ServiceAreaHeight);
                // ServiceAreaWidth 
                thePreferencesController.SetValue(null, (Int32) Preferences.SERVICE_AREA_WIDTH, ServiceAreaWidth);
                // ReadTopography_DisplayColor 
                thePreferencesController.SetValue(null, (Int32) Preferences.READ_TOPOGRAPHY_DISPLAY_COLOR, ReadTopography_DisplayColor);
                // [END] [CAT_COMMON_PREFERENCES] 
            }
        }

        #endregion Methods
    }
}
