/*
 * Holds the display preferences for the 2D scene view, the 2D machining view and a few common view
 * options, each exposed as a property with localized name, category and description attributes for
 * a settings panel. readSettings pulls each value from a PreferencesController under a name and
 * numeric key pair, assigning only the values found, so the field initializers act as defaults.
 * writeSettings pushes every property back under the same pairs. Both directions go through the
 * public properties, so alpha clamping and the read-only toggling in IsGridShown2D and
 * IsMachAreasShown also run while loading. The two string properties hold converter text and are
 * turned into enum integers only at the storage boundary.
 */
using System.Drawing;
using System.ComponentModel;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Localization;
using GALDELIO.Core.Utility.Properties;
using GALDELIO.Core.UI.View3D;

namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>
    /// This class store Setting for 2D Scene
    /// </summary>
    public partial class SettingsDisplay : SettingsObjectBase
    {
        /// <summary>
        /// Default 2D scene background, kept when readSettings finds no stored value for it.
        /// </summary>
        private Color myBackground2D = Color.Black;
        /// <summary>
        /// Starts false, and the field is assigned directly here, so the IsGridShown2D setter's
        /// read-only update on SnapToGrid2D does not run until the property is first set.
        /// </summary>
        private bool myIsGridShown2D;
        private bool mySnapToGrid2D;
        /// <summary>
        /// Grid spacing defaults to 5.0 on both axes, and the properties do no range check, so zero
        /// or negative spacing is stored and saved as given.
        /// </summary>
        private double myGridSpacingX2D = 5.0;
        private double myGridSpacingY2D = 5.0;
        /// <summary>
        /// Both alpha fields start at 0, already inside the 0 to 100 range their setters enforce;
        /// only the setters clamp, and direct field writes bypass that.
        /// </summary>
        private int myMinorLinesAlpha;
        private int myMajorLinesAlpha;
        private bool myIsPageOutlinesShow;
        private Color mySceneRectangleColor = Color.White;
        /// <summary>
        /// Machining view background defaults to gray, separate from the scene background above.
        /// </summary>
        private Color myBackground2DMachining = Color.Gray;
        /// <summary>
        /// Starts false without going through the setter, so the read-only state of the max process
        /// area entries is not derived from this value until IsMachAreasShown is assigned.
        /// </summary>
        private bool myIsMachAreasShown;
        private Color myMaxProcessAreaColor = Color.Red;
        /// <summary>
        /// No initializer, so this holds default(Color), which is Color.Empty, until a stored value
        /// is read or the property is set; every other area color has an explicit default.
        /// </summary>
        private Color myCameraAreaColor;
        private Color myWorkAreaColor = Color.Green;
        private Color myMaterialAreaColor = Color.SandyBrown;
        private Color myPlacementAreaColor = Color.Black;
        /// <summary>
        /// Holds the display string produced by DynamicHilightPolicyConverter, not the enum itself,
        /// and is null until set or loaded.
        /// </summary>
        private string myDynamicHilightPolicy;
        /// <summary>
        /// The only boolean here that defaults to true, so tool path jumps show when no stored
        /// value exists.
        /// </summary>
        private bool myIsShowTPJumps = true;
        /// <summary>
        /// Like the highlight policy, a converter string that is null until set or read from
        /// preferences.
        /// </summary>
        private string myPerformanceQualitySettings;

        /// <summary>
        /// Only forwards the panel controller to the base class; all initial values come from the
        /// field initializers above.
        /// </summary>
        public SettingsDisplay(SettingsPanelController theTreePanelControll)
            : base(theTreePanelControll)
        {
        }

        #region Properties
        #region Scene 2D
        /// <summary>
        /// Property for: Background2DColor
        /// </summary>
        [LocalizedDisplayName("PR_BACKGROUND_COLOR_NAME", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        [LocalizedCategory("CAT_2D_CAM_VIEW", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        [LocalizedDescription("PR_BACKGROUND_COLOR_2D_DESCR", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        public Color Background2D
        {
           get => myBackground2D;
            // No validation or refresh here; any color, including Color.Empty, is accepted and
            // later saved unchanged.
            set => myBackground2D = value;
        }

        /// <summary>
        /// Property for: IsGridShown2D
        /// </summary>
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        [LocalizedDisplayName("PR_SHOW_GRID_NAME", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        [LocalizedCategory("CAT_2D_CAM_VIEW", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        [LocalizedDescription("PR_SHOW_GRID_DESCR", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        public bool IsGridShown2D
        {
           get => myIsGridShown2D;
            // Order matters in this setter: the field is written first, so the read-only flag is
            // computed from the new value before refresh runs.
            set
            {
                myIsGridShown2D = value;
                // Hiding the grid marks the SnapToGrid2D entry read-only, and showing it clears
                // the flag; the snap value itself is left untouched, so a true snap setting
                // survives while the grid is hidden.
                GetPropertyAttribute("SnapToGrid2D").IsReadOnly = (!myIsGridShown2D);
                // Runs after both the value and the SnapToGrid2D attribute change, so whatever
                // refresh reads sees the updated state.
                refresh();
            }
        }

        /// <summary>
        /// Property for: SnapToGrid2D
        /// </summary>
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        [LocalizedDisplayName("PR_SNAP_TO_GRID_NAME", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        [LocalizedCategory("CAT_2D_CAM_VIEW", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        [LocalizedDescription("PR_SNAP_TO_GRID_DESCR", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        public bool SnapToGrid2D
        {
           get => mySnapToGrid2D;
            // Plain assignment with no check of the grid flag or the read-only attribute, so code
            // and readSettings can set snapping even while the grid is hidden.
            set => mySnapToGrid2D = value;
        }

        /// <summary>
        /// Property for: GridSpacingX2D
        /// </summary>
        [MeasureType(MeasureType.Position)]
        [TypeConverter(typeof(DoubleTypeConverter))]
        [LocalizedDisplayName("PR_SPACING_X_NAME", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        [LocalizedCategory("CAT_2D_CAM_VIEW", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        [LocalizedDescription("PR_SPACING_X_DESCR", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        public double GridSpacingX2D
        {
           get => myGridSpacingX2D;
            // Stored as a double without bounds; the MeasureType and DoubleTypeConverter
            // attributes only govern how the panel presents and parses it.
            set => myGridSpacingX2D = value;
        }

        /// <summary>
        /// Property for: GridSpacingY2D
        /// </summary>
        [MeasureType(MeasureType.Position)]
        [TypeConverter(typeof(DoubleTypeConverter))]
        [LocalizedDisplayName("PR_SPACING_Y_NAME", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        [LocalizedCategory("CAT_2D_CAM_VIEW", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        [LocalizedDescription("PR_SPACING_Y_DESCR", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        public double GridSpacingY2D
        {
           get => myGridSpacingY2D;
            set => myGridSpacingY2D = value;
        }

        /// <summary>
        /// Property for: MinorLinesAlpha
        /// </summary>
        [LocalizedDisplayName("PR_MINOR_LINES_ALPHA_NAME", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        [LocalizedCategory("CAT_2D_CAM_VIEW", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        [LocalizedDescription("PR_MINOR_LINES_ALPHA_DESCR", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        public int MinorLinesAlpha
        {
           get => myMinorLinesAlpha;
            // Clamps into the inclusive range 0 to 100 instead of rejecting input: 150 stores 100,
            // -5 stores 0, and 40 stores 40.
            set
            {
                // Values above the top bound are pinned to 100 before the lower bound is checked,
                // so exactly one branch assigns the field.
                if (value > 100)
                {
                    myMinorLinesAlpha = 100;
                }
                else if (value < 0)
                {
                    // Any negative value, including int.MinValue, collapses to 0, and no exception
                    // is thrown.
                    myMinorLinesAlpha = 0;
                }
                else
                {
                    myMinorLinesAlpha = value;
                }
            }
        }

        /// <summary>
        /// Property for: MajorLinesAlpha
        /// </summary>
        [LocalizedDisplayName("PR_MAJOR_LINES_ALPHA_NAME", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        [LocalizedCategory("CAT_2D_CAM_VIEW", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        [LocalizedDescription("PR_MAJOR_LINES_ALPHA_DESCR", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        public int MajorLinesAlpha
        {
           get => myMajorLinesAlpha;
            // Same clamping as MinorLinesAlpha but on its own field; the two alphas are
            // independent, so major lines may end up fainter than minor ones.
            set
            {
                // For example, a stored value of 250 loaded through readSettings becomes 100 here,
                // and the next writeSettings saves 100.
                if (value > 100)
                {
                    myMajorLinesAlpha = 100;
                }
                else if (value < 0)
                {
                    myMajorLinesAlpha = 0;
                }
                else
                {
                    myMajorLinesAlpha = value;
                }
            }
        }

        /// <summary>
        /// Property for: IsPageOutlinesShow
        /// </summary>
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        [LocalizedDisplayName("PR_SHOW_PAGE_OUTLINES_NAME", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        [LocalizedCategory("CAT_2D_CAM_VIEW", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        [LocalizedDescription("PR_SHOW_PAGE_OUTLINES_DESCR", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        public bool IsPageOutlinesShow
        {
           get => myIsPageOutlinesShow;
            // Plain flag without side effects; unlike the grid and machining area flags, it
            // changes no other entry's read-only state.
            set => myIsPageOutlinesShow = value;
        }

        /// <summary>
        /// Property for: SceneRectangleColor
        /// </summary>
        [LocalizedDisplayName("PR_PAN_ZOOM_RECTANGLE_NAME", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        [LocalizedCategory("CAT_2D_CAM_VIEW", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        [LocalizedDescription("PR_PAN_ZOOM_RECTANGLE_DESCR", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        public Color SceneRectangleColor
        {
           get => mySceneRectangleColor;
            // Scene rectangle color defaults to white and goes straight to the field without
            // refresh.
            set => mySceneRectangleColor = value;
        }
        #endregion Scene 2D
        #region Working Area 2D
        /// <summary>
        /// Property for: Background2DMachining
        /// </summary>
        [LocalizedDisplayName("PR_BACKGROUND_COLOR_NAME", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        [LocalizedCategory("CAT_2D_MACHINING_VIEW", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        [LocalizedDescription("PR_BACKGROUND_COLOR_MACHINE_DESCR", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        public Color Background2DMachining
        {
           get => myBackground2DMachining;
            // Independent of Background2D, so the two views can use different backgrounds; default
            // gray applies when nothing is stored.
            set => myBackground2DMachining = value;
        }

        /// <summary>
        /// Property for: IsMachAreasShown
        /// </summary>
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        [LocalizedDisplayName("PR_SHOW_MATERIAL_NAME", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        [LocalizedCategory("CAT_2D_MACHINING_VIEW", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        [LocalizedDescription("PR_SHOW_MATERIAL_DESCR", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        public bool IsMachAreasShown
        {
           get => myIsMachAreasShown;
            // Mirrors the IsGridShown2D pattern: the field is stored first, then two dependent
            // entries are locked or unlocked, then refresh runs.
            set
            {
                myIsMachAreasShown = value;
                // When machining areas are hidden, the max process area color becomes read-only in
                // the panel; the camera, work, material and placement area entries are not touched
                // by this switch.
                GetPropertyAttribute("MaxProcessAreaColor").IsReadOnly = (!myIsMachAreasShown);
                // MaxProcessAreaLineStyle has only a getter, so this changes just its attribute
                // flag and never its value.
                GetPropertyAttribute("MaxProcessAreaLineStyle").IsReadOnly = (!myIsMachAreasShown);
                // Called once after both attribute updates, so a single refresh covers the two
                // read-only changes.
                refresh();
            }
        }

        /// <summary>
        /// Property for: MaxProcessAreaColor
        /// </summary>
        [LocalizedDisplayName("PR_MAX_PROCESSING_AREA_COLOR_NAME", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        [LocalizedCategory("CAT_2D_MACHINING_VIEW", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        [LocalizedDescription("PR_MAX_PROCESSING_AREA_COLOR_DESCR", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        public Color MaxProcessAreaColor
        {
           get => myMaxProcessAreaColor;
            // The stored color is kept when areas are hidden; only editing through the panel is
            // locked.
            set => myMaxProcessAreaColor = value;
        }

        /// <summary>
        /// Property for: MaxProcessAreaLineStyle
        /// </summary>
        [LocalizedDisplayName("PR_MAX_PROCESSING_AREA_LINE_STYLE_NAME", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        [LocalizedCategory("CAT_2D_MACHINING_VIEW", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        [LocalizedDescription("PR_MAX_PROCESSING_AREA_LINE_STYLE_DESCR", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        public LineStyle MaxProcessAreaLineStyle
        {
           // Fixed at LineStyle.Solid with no setter, so readSettings has nothing to restore, and
           // writeSettings saves this constant as an integer.
           get => LineStyle.Solid;
        }

        /// <summary>
        /// Property for: CameraAreaColor
        /// </summary>
        [LocalizedDisplayName("PR_CAMERA_AREA_COLOR_NAME", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        [LocalizedCategory("CAT_2D_MACHINING_VIEW", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        [LocalizedDescription("PR_CAMERA_AREA_COLOR_DESCR", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        public Color CameraAreaColor
        {
           get => myCameraAreaColor;
            // Until assigned, returns Color.Empty from the uninitialized field rather than a
            // visible default color.
            set => myCameraAreaColor = value;
        }

        /// <summary>
        /// Property for: CameraAreaLineStyle
        /// </summary>
        [LocalizedDisplayName("PR_CAMERA_AREA_LINE_STYLE_NAME", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        [LocalizedCategory("CAT_2D_MACHINING_VIEW", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        [LocalizedDescription("PR_CAMERA_AREA_LINE_STYLE_DESCR", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        public LineStyle CameraAreaLineStyle
        {
           // Constant like the other line styles; it changes only if this getter changes.
           get => LineStyle.Solid;
        }

        /// <summary>
        /// Property for: WorkAreaColor
        /// </summary>
        [LocalizedDisplayName("PR_WORKING_AREA_COLOR_NAME", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        [LocalizedCategory("CAT_2D_MACHINING_VIEW", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        [LocalizedDescription("PR_WORKING_AREA_COLOR_DESCR", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        public Color WorkAreaColor
        {
           get => myWorkAreaColor;
            // Work area color defaults to green and is kept as is when no stored value exists.
            set => myWorkAreaColor = value;
        }

        /// <summary>
        /// Property for: WorkAreaLineStyle
        /// </summary>
        [LocalizedDisplayName("PR_WORKING_AREA_LINE_STYLE_NAME", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        [LocalizedCategory("CAT_2D_MACHINING_VIEW", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        [LocalizedDescription("PR_WORKING_AREA_LINE_STYLE_DESCR", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        public LineStyle WorkAreaLineStyle
        {
           // Constant Solid; writeSettings stores it under its own key even though the value never
           // varies.
           get => LineStyle.Solid;
        }
        
        /// <summary>
        /// Property for: MaterialAreaColor
        /// </summary>
        [LocalizedDisplayName("PR_MATERIAL_AREA_COLOR_NAME", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        [LocalizedCategory("CAT_2D_MACHINING_VIEW", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        [LocalizedDescription("PR_MATERIAL_AREA_COLOR_DESCR", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        public Color MaterialAreaColor
        {
           get => myMaterialAreaColor;
            // Default SandyBrown applies until readSettings finds a stored material area color.
            set => myMaterialAreaColor = value;
        }

        /// <summary>
        /// Property for: MaterialAreaLineStyle
        /// </summary>
        [LocalizedDisplayName("PR_MATERIAL_AREA_LINE_STYLE_NAME", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        [LocalizedCategory("CAT_2D_MACHINING_VIEW", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        [LocalizedDescription("PR_MATERIAL_AREA_LINE_STYLE_DESCR", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        public LineStyle MaterialAreaLineStyle
        {
           // Constant Solid, written as an integer but never read back.
           get => LineStyle.Solid;
        }

        /// <summary>
        /// Property for: PlacementAreaColor
        /// </summary>
        [LocalizedDisplayName("PR_PLACEMENT_AREA_COLOR_NAME", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        [LocalizedCategory("CAT_2D_MACHINING_VIEW", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        [LocalizedDescription("PR_PLACEMENT_AREA_COLOR_DESCR", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        public Color PlacementAreaColor
        {
           get => myPlacementAreaColor;
            // Placement area color defaults to black, the same as the scene background default,
            // with no check against that.
            set => myPlacementAreaColor = value;
        }
        #endregion
        #region 2D
        /// <summary>
        /// Gets or sets the visibility of dynamic highlighting in the 2D scene.
        /// </summary>
        [LocalizedDisplayName("PR_DYNAMIC_HIGHLIGHTING_NAME", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        [TypeConverter(typeof(DynamicHilightPolicyConverter))]
        [LocalizedCategory("CAT_COMMON", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        [LocalizedDescription("PR_DYNAMIC_HIGHLIGHTING_DESCR", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        public string DynamicHilightPolicy
        {
           get => myDynamicHilightPolicy;
            // Any string is accepted here; translation to the enum happens only in writeSettings
            // through DynamicHilightPolicyConverter.GetEnumValue.
            set => myDynamicHilightPolicy = value;
        }

        /// <summary>
        /// Gets or sets the IsShowTPJumps.
        /// </summary>
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        [LocalizedDisplayName("PR_SHOW_JUMPS_IN_TOOLPATH_NAME", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        [LocalizedCategory("CAT_COMMON", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        [LocalizedDescription("PR_SHOW_JUMPS_IN_TOOLPATH_DESCR", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        public bool IsShowTPJumps
        {
           get => myIsShowTPJumps;
            // Plain flag with no dependent entries or refresh.
            set => myIsShowTPJumps = value;
        }
        /// <summary>
        /// Gets or sets the performance quality settings.
        /// </summary>
        [LocalizedDisplayName("PR_PERFORMANCE_QUALITY_SETTINGS_NAME", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        [TypeConverter(typeof(PerformanceQualitySettingsConverter))]
        [LocalizedCategory("CAT_COMMON", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        [LocalizedDescription("PR_PERFORMANCE_QUALITY_SETTINGS_DESCR", "GALDELIO.CPro2DBase.UI.SettingsDisplay")]
        public string PerformanceQualitySettings
        {
           get => myPerformanceQualitySettings;
            // Stored as text like the highlight policy and converted to an enum integer only when
            // written.
            set => myPerformanceQualitySettings = value;
        }

        #endregion
        #endregion

        #region Protected Methods

        /// <summary>
        /// Reads the settings.
        /// </summary>
        /// <param name="thePreferencesController">The Preferences Controller.</param>
        protected override void readSettings(PreferencesController thePreferencesController)
        {
            // A null controller leaves every current value unchanged, so defaults or earlier
            // values remain in effect.
            if (null == thePreferencesController)
            {
                return;
            }

            // Each block first checks IsValueFound, so a missing entry leaves the property at its
            // current value instead of being overwritten by whatever the getter would return.
            if (thePreferencesController.IsValueFound("DynamicHilightPolicy", 1028) == true)
            {
                // The enum type is fully qualified because inside this class the bare name
                // DynamicHilightPolicy refers to the string property; the stored integer is cast
                // to the enum and turned into display text.
                DynamicHilightPolicy = DynamicHilightPolicyConverter.GetStringValue((GALDELIO.Core.UI.View3D.DynamicHilightPolicy)thePreferencesController.GetIntegerValue("DynamicHilightPolicy", 1028));
            }

            if (thePreferencesController.IsValueFound("PerformanceQualitySettings", 72) == true)
            {
                // Same integer to enum to string path as the highlight policy, using the
                // PerformanceQualitySettings enum and its converter.
                PerformanceQualitySettings = PerformanceQualitySettingsConverter.GetStringValue((GALDELIO.Core.UI.View3D.PerformanceQualitySettings)thePreferencesController.GetIntegerValue("PerformanceQualitySettings", 72));
            }

            if (thePreferencesController.IsValueFound("IsShowTPJumps", 64) == true)
            {
                // Assigned through the property like every value here, so any logic in the setters
                // also runs during loading.
                IsShowTPJumps = thePreferencesController.GetBoolValue("IsShowTPJumps", 64);
            }

            if (thePreferencesController.IsValueFound("Background2D", 1003) == true)
            {
                // Colors come back as Color values through GetColorValue, matching the Color
                // overload used in writeSettings.
                Background2D = thePreferencesController.GetColorValue("Background2D", 1003);
            }

            if (thePreferencesController.IsValueFound("Background2DMachining", 1012) == true)
            {
                Background2DMachining = thePreferencesController.GetColorValue("Background2DMachining", 1012);
            }

            if (thePreferencesController.IsValueFound("SceneRectangleColor", 1008) == true)
            {
                SceneRectangleColor = thePreferencesController.GetColorValue("SceneRectangleColor", 1008);
            }

            // Read before SnapToGrid2D, so the read-only state of the snap entry reflects the
            // stored grid flag before the snap value is assigned.
            if (thePreferencesController.IsValueFound("IsGridShown2D", 1004) == true)
            {
                // Going through the setter here also updates the SnapToGrid2D attribute and calls
                // refresh as part of loading.
                IsGridShown2D = thePreferencesController.GetBoolValue("IsGridShown2D", 1004);
            }

            if (thePreferencesController.IsValueFound("IsPageOutlinesShow", 1009) == true)
            {
                IsPageOutlinesShow = thePreferencesController.GetBoolValue("IsPageOutlinesShow", 1009);
            }

            if (thePreferencesController.IsValueFound("SnapToGrid2D", 1005) == true)
            {
                // Restored even when the grid was just loaded as hidden, because the SnapToGrid2D
                // setter does not check the read-only flag.
                SnapToGrid2D = thePreferencesController.GetBoolValue("SnapToGrid2D", 1005);
            }

            if (thePreferencesController.IsValueFound("GridSpacingX2D", 1006) == true)
            {
                // Spacing values are restored exactly as stored, with no range check, because the
                // properties do none.
                GridSpacingX2D = thePreferencesController.GetDoubleValue("GridSpacingX2D", 1006);
            }

            if (thePreferencesController.IsValueFound("GridSpacingY2D", 1007) == true)
            {
                GridSpacingY2D = thePreferencesController.GetDoubleValue("GridSpacingY2D", 1007);
            }

            if (thePreferencesController.IsValueFound("MinorLinesAlpha", 1011) == true)
            {
                // Passes through the clamping setter, so an out-of-range stored value is corrected
                // to 0 or 100 on load.
                MinorLinesAlpha = thePreferencesController.GetIntegerValue("MinorLinesAlpha", 1011);
            }

            if (thePreferencesController.IsValueFound("MajorLinesAlpha", 1010) == true)
            {
                MajorLinesAlpha = thePreferencesController.GetIntegerValue("MajorLinesAlpha", 1010);
            }

            if (thePreferencesController.IsValueFound("IsMachAreasShown", 1013) == true)
            {
                // Triggers the read-only update for the max process area color and line style
                // entries, plus a refresh, during loading.
                IsMachAreasShown = thePreferencesController.GetBoolValue("IsMachAreasShown", 1013);
            }

            if (thePreferencesController.IsValueFound("MaxProcessAreaColor", 1014) == true)
            {
                // No line style is read in this method; the four LineStyle properties are
                // getter-only and always return Solid.
                MaxProcessAreaColor = thePreferencesController.GetColorValue("MaxProcessAreaColor", 1014);
            }

            if (thePreferencesController.IsValueFound("WorkAreaColor", 1016) == true)
            {
                WorkAreaColor = thePreferencesController.GetColorValue("WorkAreaColor", 1016);
            }

            if (thePreferencesController.IsValueFound("CameraAreaColor", 1018) == true)
            {
                // If no camera area color is stored, CameraAreaColor stays Color.Empty from its
                // uninitialized field.
                CameraAreaColor = thePreferencesController.GetColorValue("CameraAreaColor", 1018);
            }

            if (thePreferencesController.IsValueFound("MaterialAreaColor", 1020) == true)
            {
                MaterialAreaColor = thePreferencesController.GetColorValue("MaterialAreaColor", 1020);
            }

            if (thePreferencesController.IsValueFound("PlacementAreaColor", 1022) == true)
            {
                PlacementAreaColor = thePreferencesController.GetColorValue("PlacementAreaColor", 1022);
            }
        }

        /// <summary>
        /// Writes the settings.
        /// </summary>
        /// <param name="thePreferencesController">The Preferences Controller.</param>
        protected override void writeSettings(PreferencesController thePreferencesController)
        {
            // With a null controller nothing is written, and no error is raised.
            if (null == thePreferencesController)
            {
                return;
            }

            // Reverses the read path: converter text goes back to the enum, which is stored as an
            // int under the same name and key that readSettings checks.
            thePreferencesController.SetValue("DynamicHilightPolicy", 1028, (int)DynamicHilightPolicyConverter.GetEnumValue(DynamicHilightPolicy));
            // Uses the same name and key pair as the read in readSettings; changing either side
            // alone would stop the setting from being restored.
            thePreferencesController.SetValue("PerformanceQualitySettings", 72, (int)PerformanceQualitySettingsConverter.GetEnumValue(PerformanceQualitySettings));
            // Every value is written without a change check, so each call rewrites the full set.
            thePreferencesController.SetValue("IsShowTPJumps", 64, IsShowTPJumps);
            thePreferencesController.SetValue("Background2D", 1003, Background2D);
            thePreferencesController.SetValue("Background2DMachining", 1012, Background2DMachining);
            thePreferencesController.SetValue("SceneRectangleColor", 1008, SceneRectangleColor);
            thePreferencesController.SetValue("IsGridShown2D", 1004, IsGridShown2D);
            thePreferencesController.SetValue("IsPageOutlinesShow", 1009, IsPageOutlinesShow);
            thePreferencesController.SetValue("SnapToGrid2D", 1005, SnapToGrid2D);
            // Doubles are written as held, so a spacing of zero or a negative spacing is saved
            // exactly.
            thePreferencesController.SetValue("GridSpacingX2D", 1006, GridSpacingX2D);
            thePreferencesController.SetValue("GridSpacingY2D", 1007, GridSpacingY2D);
            // Alphas are already clamped by their setters, so only values from 0 to 100 reach
            // storage through this path.
            thePreferencesController.SetValue("MinorLinesAlpha", 1011, MinorLinesAlpha);
            thePreferencesController.SetValue("MajorLinesAlpha", 1010, MajorLinesAlpha);
            thePreferencesController.SetValue("IsMachAreasShown", 1013, IsMachAreasShown);
            thePreferencesController.SetValue("MaxProcessAreaColor", 1014, MaxProcessAreaColor);
            // The line style constant is saved as its integer value under its own key;
            // readSettings has no matching read, since the property cannot be set.
            thePreferencesController.SetValue("MaxProcessAreaLineStyle", 1015, (int)MaxProcessAreaLineStyle);
            thePreferencesController.SetValue("WorkAreaColor", 1016, WorkAreaColor);
            thePreferencesController.SetValue("WorkAreaLineStyle", 1017, (int)WorkAreaLineStyle);
            thePreferencesController.SetValue("CameraAreaColor", 1018, CameraAreaColor);
            // Saved like the other line styles, always the integer of LineStyle.Solid.
            thePreferencesController.SetValue("CameraAreaLineStyle", 1019, (int)CameraAreaLineStyle);
            thePreferencesController.SetValue("MaterialAreaColor", 1020, MaterialAreaColor);
            thePreferencesController.SetValue("MaterialAreaLineStyle", 1021, (int)MaterialAreaLineStyle);
            // Written last, matching the last read in readSettings; the order of writes has no
            // effect on loading because each key is looked up separately.
            thePreferencesController.SetValue("PlacementAreaColor", 1022, PlacementAreaColor);
        }
        #endregion Protected Methods
    }
}
