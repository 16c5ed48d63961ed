/*
 * Holds a group of miscellaneous user preferences: default tolerance, tool library file paths,
 * verbose logging, deletion with sub-objects, two popup levels and a print page limit. The
 * localized attributes let these appear in a property grid. readSettings loads only the keys the
 * PreferencesController reports as found and leaves the rest at their current values, while
 * writeSettings stores every value. Popup levels are kept as integers and converted to and from
 * display strings by PopupLevelConverter. A change to IsVerbose raises a critical-change flag, and
 * readSettings clears that flag after loading so that loading alone never reports a change.
 */
using System.ComponentModel;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.CoreResources;
using GALDELIO.Core.Utility.Properties;
using GALDELIO.Core.Utility.Localization;
using GALDELIO.Core.FaultMonitor;


namespace GALDELIO.Core.UI
{
    /// <summary>
    /// SDiverse.
    /// </summary>
    public partial class SettingsDiverse : SettingsObjectBase
    {
        #region properties

        /// <summary>
        /// Gets or sets the DefaultPrecision.
        /// </summary>
        [Precision(6)]
        [MeasureType(MeasureType.None)]
        [TypeConverter(typeof(DoubleTypeConverter))]
        [LocalizedCategory("CAT_TOOLPATH_GENERATION", "GALDELIO.Core.UI.SettingsDiverse")]
        [LocalizedDescription("PR_DEFAULT_TOLERANCE_DESCR", "GALDELIO.Core.UI.SettingsDiverse")]
        [LocalizedDisplayName("PR_DEFAULT_TOLERANCE_NAME", "GALDELIO.Core.UI.SettingsDiverse")]
        public double DefaultPrecision
        {
            get { return m_DefaultPrecision; }
            // Any double is accepted with no range check, so zero or negative tolerances pass
            // through unchanged.
            set { this.m_DefaultPrecision = value; }
        }
        /// <summary>
        /// Gets or sets the IsVerbose.
        /// </summary>
        [LocalizedDisplayName("PR_VERBOSE_NAME", "GALDELIO.Core.UI.SettingsDiverse")]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        [LocalizedCategory("CAT_LOGGING", "GALDELIO.Core.UI.SettingsDiverse")]
        [LocalizedDescription("PR_VERBOSE_DESCR", "GALDELIO.Core.UI.SettingsDiverse")]
        public bool IsVerbose
        {
            get { return m_IsVerbose; }
            // The flag tracks only the most recent assignment: setting false when true raises it,
            // but assigning false again afterwards clears it, because the flag is overwritten
            // rather than combined.
            set { myIsCriticalValuesChanged = value != m_IsVerbose; m_IsVerbose = value; }
        }
        /// <summary>
        /// Gets or sets the ToolLibraryFile.
        /// </summary>
        [LocalizedCategory("CAT_TOOL_LIBRARY", "GALDELIO.Core.UI.SettingsDiverse")]
        [LocalizedDescription("PR_STANDARD_TOOL_LIBRARY_FILE_DESCR", "GALDELIO.Core.UI.SettingsDiverse")]
        [LocalizedDisplayName("PR_STANDARD_TOOL_LIBRARY_FILE_NAME", "GALDELIO.Core.UI.SettingsDiverse")]
        public string ToolLibraryFile
        {
            get { return m_ToolLibraryFile; }
            set { m_ToolLibraryFile = value; }
        }
        /// <summary>
        /// Gets or sets the ToolInstanceLibraryFile.
        /// </summary>
        [LocalizedDisplayName("PR_TOOL_INSTANCE_LIBRARY_FILE_NAME", "GALDELIO.Core.UI.SettingsDiverse")]
        [LocalizedCategory("CAT_TOOL_LIBRARY", "GALDELIO.Core.UI.SettingsDiverse")]
        [LocalizedDescription("PR_TOOL_INSTANCE_LIBRARY_FILE_DESCR", "GALDELIO.Core.UI.SettingsDiverse")]
        public string ToolInstanceLibraryFile
        {
            get { return m_ToolInstanceLibraryFile; }
            set { m_ToolInstanceLibraryFile = value; }
        }
        /// <summary>
        /// Gets or sets the SaveToolsInCBF.
        /// </summary>
        [LocalizedDisplayName("PR_WRITE_TOOLS_INTO_DOCUMENT_NAME", "GALDELIO.Core.UI.SettingsDiverse")]
        [LocalizedCategory("CAT_TOOL_LIBRARY", "GALDELIO.Core.UI.SettingsDiverse")]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        [LocalizedDescription("PR_WRITE_TOOLS_INTO_DOCUMENT_DESCR", "GALDELIO.Core.UI.SettingsDiverse")]
        public bool SaveToolsInCBF
        {
            get { return m_SaveToolsInCBF; }
            set
            {
                // While this flag is true, the grid attribute registered under
                // RES_MD.LIB_TOOL_LIBRARY_FILE is made read-only, and it becomes editable again
                // when the flag is false; the cast assumes GetPropertyAttribute returns a
                // PropertyAttributes.
                m_SaveToolsInCBF = value;
                ((PropertyAttributes)GetPropertyAttribute(RES_MD.LIB_TOOL_LIBRARY_FILE)).IsReadOnly = m_SaveToolsInCBF;
            }
        }
        /// <summary>
        /// Gets or sets the DeleteWithSubObjects.
        /// </summary>
        [LocalizedDescription("PR_DELETE_WITH_SUB_OBJECTS_DESCR", "GALDELIO.Core.UI.SettingsDiverse")]
        [LocalizedCategory("CAT_COMMON", "GALDELIO.Core.UI.SettingsDiverse")]
        [LocalizedDisplayName("PR_DELETE_WITH_SUB_OBJECTS_NAME", "GALDELIO.Core.UI.SettingsDiverse")]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        public bool DeleteWithSubObjects
        {
            get { return m_DeleteWithSubObjects; }
            set { m_DeleteWithSubObjects = value; }
        }
        /// <summary>
        /// Gets or sets the PopupLevel.
        /// </summary>
        [LocalizedCategory("CAT_COMMON", "GALDELIO.Core.UI.SettingsDiverse")]
        [LocalizedDisplayName("PR_POPUP_LEVEL", "GALDELIO.Core.UI.SettingsDiverse")]
        [TypeConverter(typeof(PopupLevelConverter))]
        [LocalizedDescription("PR_POPUP_LEVEL_DESCR", "GALDELIO.Core.UI.SettingsDiverse")]
        public string PopupLevel
        {
            // The stored integer level is turned into its display string on every read, so the
            // grid never sees the raw number.
            get { return PopupLevelConverter.GetPopupLevelLevelString(m_PopupLevel); }
            set
            {
                m_PopupLevel = PopupLevelConverter.GetPopupLevelLevel(value);
                // Keeps the without-view level at least as high as this level: if this is set to 3
                // while the without-view level is 1, the without-view level is raised to 3, and a
                // lower value is never pulled down.
                if (m_PopupLevelWithoutView < m_PopupLevel)
                    m_PopupLevelWithoutView = m_PopupLevel;
            }
        }
        /// <summary>
        /// Gets or sets the PopupLevelWithoutView.
        /// </summary>
        [TypeConverter(typeof(PopupLevelConverter))]
        [LocalizedDisplayName("PR_POPUP_LEVEL_WITHOUT_VIEW", "GALDELIO.Core.UI.SettingsDiverse")]
        [LocalizedCategory("CAT_COMMON", "GALDELIO.Core.UI.SettingsDiverse")]
        [LocalizedDescription("PR_POPUP_LEVEL_WITHOUT_VIEW_DESCR", "GALDELIO.Core.UI.SettingsDiverse")]
        public string PopupLevelWithoutView
        {
            get { return PopupLevelConverter.GetPopupLevelLevelString(m_PopupLevelWithoutView); }
            set
            {
                m_PopupLevelWithoutView = PopupLevelConverter.GetPopupLevelLevel(value);
                // Clamps from below to the with-view level: with that level at 2, setting this to
                // 1 stores 2, so the grid shows the clamped value rather than the one entered.
                if (m_PopupLevelWithoutView < m_PopupLevel)
                    m_PopupLevelWithoutView = m_PopupLevel;
            }
        }
        /// <summary>
        /// If default value of parameters changed (to display message to restart program)
        /// </summary>
        public override bool IsCriticalValuesChanged()
        {
            // Reflects the flag set by the IsVerbose setter since the last readSettings, which
            // resets it to false.
            return myIsCriticalValuesChanged;
        }
        /// <summary>
        /// Gets or sets the MaxPagesToPrint.
        /// </summary>
        [LocalizedDescription("PR_MAX_COUNT_PAGES_TO_PRINT_DESCR", "GALDELIO.Core.UI.SettingsDiverse")]
        [LocalizedCategory("CAT_COMMON", "GALDELIO.Core.UI.SettingsDiverse")]
        [LocalizedDisplayName("PR_MAX_COUNT_PAGES_TO_PRINT", "GALDELIO.Core.UI.SettingsDiverse")]
        public int MaxPagesToPrint
        {
            get
            {
                return myMaxPagesToPrint;
            }
            set
            {

                // Assigning the current value is a no-op.
                if (value == myMaxPagesToPrint)
                    return;
                // Zero or negative counts are silently ignored and the previous limit stays, so
                // the stored value is always positive once it is first set above zero.
                if (value <= 0)
                    return;
                myMaxPagesToPrint = value;
            }
        }
        #endregion
        #region functions

        /// <summary>
        /// read avalon properties
        /// </summary>
        protected override void readSettings(PreferencesController thePreferencesController)
        {
            // A null controller loads nothing, but the critical-change flag below is still
            // cleared.
            if (thePreferencesController != null)
            {
                if (thePreferencesController.IsValueFound(RES_MD.PREF_DEFAULT_TOLERANCE))
                    DefaultPrecision = thePreferencesController.GetDoubleValue(RES_MD.PREF_DEFAULT_TOLERANCE);
                if (thePreferencesController.IsValueFound(RES.STD_TOOL_LIBRARY_FILE))
                    ToolLibraryFile = thePreferencesController.GetStringValue(RES.STD_TOOL_LIBRARY_FILE);
                if (thePreferencesController.IsValueFound(RES.TOOL_INSTANCE_LIBRARY_FILE))
                    ToolInstanceLibraryFile = thePreferencesController.GetStringValue(RES.TOOL_INSTANCE_LIBRARY_FILE);
                // Assigns the field directly, bypassing the setter, so the read-only state of the
                // library-file attribute is not refreshed by loading.
                if (thePreferencesController.IsValueFound(RES_MD.PREF_SAVE_TOOLS_IN_CBF))
                    m_SaveToolsInCBF = thePreferencesController.GetBoolValue(RES_MD.PREF_SAVE_TOOLS_IN_CBF);
                // Goes through the setter, so loading a different value briefly raises the
                // critical-change flag until the reset at the end of this method.
                if (thePreferencesController.IsValueFound(RES.SEL_VERBOSE))
                    IsVerbose = thePreferencesController.GetBoolValue(RES.SEL_VERBOSE);
                if (thePreferencesController.IsValueFound(RES.SEL_DELETE_OBJ_WITH_SUB))
                    DeleteWithSubObjects = thePreferencesController.GetBoolValue(RES.SEL_DELETE_OBJ_WITH_SUB);
                // Goes through the setter, so a stored zero or negative count is ignored and the
                // current limit is kept.
                if (thePreferencesController.IsValueFound(RES_MD.PREF_COUNT_PAGES_TO_PRINT))
                    MaxPagesToPrint = thePreferencesController.GetIntegerValue(RES_MD.PREF_COUNT_PAGES_TO_PRINT);
                // Both popup levels are read as raw integers into the fields, bypassing the string
                // conversion and the clamping in the setters. A loaded without-view level below
                // the with-view level is therefore kept as is until one of the setters runs.
                if (thePreferencesController.IsValueFound(RES_MD.PREF_POPUP_LEVEL_WITH_VIEW))
                    m_PopupLevel = thePreferencesController.GetIntegerValue(RES_MD.PREF_POPUP_LEVEL_WITH_VIEW);
                if (thePreferencesController.IsValueFound(RES_MD.PREF_POPUP_LEVEL_WITHOUT_VIEW))
                    m_PopupLevelWithoutView = thePreferencesController.GetIntegerValue(RES_MD.PREF_POPUP_LEVEL_WITHOUT_VIEW);
            }

            // Reset after loading so that values applied from preferences are not treated as user
            // changes needing a restart.
            myIsCriticalValuesChanged = false;
        }
        /// <summary>
        /// write avalon properties
        /// </summary>
        protected override void writeSettings(PreferencesController thePreferencesController)
        {
            if (thePreferencesController != null)
            {
                // Every value is written whether or not it changed or was found at read time, so
                // after a save all keys exist for the next readSettings.
                thePreferencesController.SetValue(RES_MD.PREF_DEFAULT_TOLERANCE, DefaultPrecision);
                thePreferencesController.SetValue(RES.STD_TOOL_LIBRARY_FILE, ToolLibraryFile);
                thePreferencesController.SetValue(RES.TOOL_INSTANCE_LIBRARY_FILE, ToolInstanceLibraryFile);
                thePreferencesController.SetValue(RES_MD.PREF_SAVE_TOOLS_IN_CBF, SaveToolsInCBF);
                thePreferencesController.SetValue(RES.SEL_VERBOSE, IsVerbose);
                thePreferencesController.SetValue(RES.SEL_DELETE_OBJ_WITH_SUB, DeleteWithSubObjects);
                // The integer fields are written rather than the string properties, matching the
                // integer reads in readSettings.
                thePreferencesController.SetValue(RES_MD.PREF_POPUP_LEVEL_WITH_VIEW, m_PopupLevel);
                thePreferencesController.SetValue(RES_MD.PREF_POPUP_LEVEL_WITHOUT_VIEW, m_PopupLevelWithoutView);
                // The backing field is written directly; because the setter rejects non-positive
                // values, it holds whatever positive limit was last accepted or its initial value.
                thePreferencesController.SetValue(RES_MD.PREF_COUNT_PAGES_TO_PRINT, myMaxPagesToPrint);
            }
        }
        #endregion
    }
}
