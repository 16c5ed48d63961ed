/*
 * Holds five import preferences (a preview colour, two boolean import switches, a watch mode and a
 * watch interval) as properties whose attributes supply localized names, descriptions and
 * categories, and loads and saves them through a PreferencesController. The constructor sets
 * defaults, readSettings overwrites only the values whose keys are found, and writeSettings stores
 * all five under the same numeric keys. Both methods override SettingsObjectBase members. The
 * interval is clamped to at least 1 on every assignment, including one made while reading.
 */
using System.Drawing;
using System.ComponentModel;

using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility.Localization;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using System.Runtime.CompilerServices;

namespace GALDELIO.CPro2DBase.UI
{
#pragma warning disable 413

    public partial class SettingsImportGeneral : SettingsObjectBase
    {
        private Color myPreviewColor;
        private bool myCompactData;
        private bool myFilterCurve;
        /// <summary>
        /// Only the WatchModeInterval setter assigns this field, and the constructor goes through
        /// it, so after construction it never drops below 1.
        /// </summary>
        private int myWatchInterval;
        /// <summary>
        /// Not set in the constructor, so until readSettings finds a stored value it holds the zero
        /// value of SwitchState.
        /// </summary>
        private SwitchState myWatchMode;

        public SettingsImportGeneral(SettingsPanelController theTreePanelControll)
            : base(theTreePanelControll)
        {
            // Defaults stay in effect for any key that readSettings does not find.
            PreviewColor = Color.White;
            FilterCurve = true;
            CompactData = false;
            WatchModeInterval = 1;
        }

        #region Properties

        #region Preview Group

        [LocalizedDisplayName("PR_PREVIEW_COLOR_NAME", "GALDELIO.Core.UI.SettingsImportGeneral")]
        [LocalizedDescription("PR_PREVIEW_COLOR_DESCR", "GALDELIO.Core.UI.SettingsImportGeneral")]
        [LocalizedCategory("CAT_PREVIEW", "GALDELIO.Core.UI.SettingsImportGeneral")]
        public Color PreviewColor
        {
            get { return myPreviewColor; }
            set { myPreviewColor = value; }
        }

        #endregion

        #region Import Group

        [LocalizedCategory("CAT_IMPORT", "GALDELIO.Core.UI.SettingsImportGeneral")]
        [LocalizedDisplayName("PR_COMPACT_DATA_NAME", "GALDELIO.Core.UI.SettingsImportGeneral")]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        [LocalizedDescription("PR_COMPACT_DATA_DESCR", "GALDELIO.Core.UI.SettingsImportGeneral")]
        public bool CompactData
        {
            get { return myCompactData; }
            set { myCompactData = value; }
        }

        [LocalizedCategory("CAT_IMPORT", "GALDELIO.Core.UI.SettingsImportGeneral")]
        [LocalizedDisplayName("PR_FILTER_CURVE_NAME", "GALDELIO.Core.UI.SettingsImportGeneral")]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        [LocalizedDescription("PR_FILTER_CURVE_DESCR", "GALDELIO.Core.UI.SettingsImportGeneral")]
        public bool FilterCurve
        {
            get { return myFilterCurve; }
            set { myFilterCurve = value; }
        }

        #endregion

        #region Watch Changes

        [LocalizedCategory("CAT_WATCH_CHANGES", "GALDELIO.Core.UI.SettingsImportGeneral")] 
        [LocalizedDisplayName("PR_WATCH_CHANGES_TIME_INTER", "GALDELIO.Core.UI.SettingsImportGeneral")]
        [LocalizedDescription("PR_WATCH_CHANGES_TIME_INTER_DESCR", "GALDELIO.Core.UI.SettingsImportGeneral")]
        public int WatchModeInterval
        {
            get { return myWatchInterval; }
            // Values below 1 become 1, so 0 or -5 store 1 while 10 stores 10; loaded values pass
            // through this same rule.
            set
            {
                if (value < 1)
                {
                    myWatchInterval = 1;
                    return;
                }
                myWatchInterval = value;
            }
        }

        [LocalizedCategory("CAT_WATCH_CHANGES", "GALDELIO.Core.UI.SettingsImportGeneral")]
        [LocalizedDisplayName("PR_WATCH_CHANGES_MODE", "GALDELIO.Core.UI.SettingsImportGeneral")]
        [LocalizedDescription("PR_WATCH_CHANGES_MODE_DESCR", "GALDELIO.Core.UI.SettingsImportGeneral")]
        public SwitchState WatchMode
        {
            get { return myWatchMode; }
            set { myWatchMode = value; }
        }

        #endregion

        #endregion

        #region Preferences

        /// <summary>
        /// Read the settings.
        /// </summary>
        /// <param name="thePreferencesController">Preferences controller.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void readSettings(PreferencesController thePreferencesController)
        {
            // When this check returns true the method returns before touching the controller, so
            // every property keeps its current value.
            if (eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.elnGWykU8(220))
            {
                return;
            }

            // A null controller is ignored rather than failing, and the properties keep their
            // defaults or earlier values.
            if (thePreferencesController == null)
            {
                return;
            }

            // Each key is read only if it is present, so a missing entry leaves that property as
            // it was instead of replacing it with whatever the Get call would return for an absent
            // key.
            if (thePreferencesController.IsValueFound(null, 1047))
            {
                PreviewColor =  thePreferencesController.GetColorValue(null, 1047);
            }

            if ( thePreferencesController.IsValueFound(null, 1048) )
            {
                CompactData = thePreferencesController.GetBoolValue(null, 1048);
            }

            if (thePreferencesController.IsValueFound(null, 1049))
            {
                FilterCurve = thePreferencesController.GetBoolValue(null, 1049);
            }

            if (thePreferencesController.IsValueFound(null, 1050))
            {
                // The stored integer is cast to SwitchState without a range check, so a number
                // that no member names is kept unchanged.
                WatchMode = (SwitchState)thePreferencesController.GetIntegerValue(null, 1050);
            }

            if (thePreferencesController.IsValueFound(null, 1051))
            {
                // Assigning through the clamping setter means a stored 0 or negative number loads
                // as 1.
                WatchModeInterval = thePreferencesController.GetIntegerValue(null, 1051);
            }
        }


        /// <summary>
        /// Write the settings.
        /// </summary>
        /// <param name="thePreferencesController">Preferences controller.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void writeSettings(PreferencesController thePreferencesController)
        {
            // Without a controller nothing is written and the stored preferences stay as they
            // were.
            if (thePreferencesController == null)
            {
                return;
            }

            // All five values are written on every call, under the same keys readSettings checks.
            // Changing a key here and not there would stop that setting from loading.
            thePreferencesController.SetValue(null, 1047, PreviewColor);

            thePreferencesController.SetValue(null, 1048, CompactData);

            thePreferencesController.SetValue(null, 1049, FilterCurve);

            // The enum is stored as its integer value, which matches the cast back to SwitchState
            // in readSettings.
            thePreferencesController.SetValue(null, 1050, (int)WatchMode);
            thePreferencesController.SetValue(null, 1051, WatchModeInterval);
        }

        #endregion
    }
}
