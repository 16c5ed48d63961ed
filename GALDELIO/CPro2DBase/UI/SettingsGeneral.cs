/*
 * Extends the general settings page with a length-unit choice, stored in and read from the
 * preferences under one integer key. It also adds a hidden UseOSCulture switch that, when on,
 * locks Units and takes its value from the operating system's unit system. Both properties keep
 * their values in the base page and only add behaviour in their setters.
 */
#region Using directives

using System.ComponentModel;

using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Localization;
using GALDELIO.Core.Utility.Properties;

#endregion

namespace GALDELIO.CPro2DBase.UI
{
    public partial class SettingsGeneral : Core.UI.SettingsGeneral
    {
        public SettingsGeneral(SettingsPanelController theController, string[] theUserLevelKeys)
            : base(theController, theUserLevelKeys)
        {
        }

        #region Units

        /// <summary>
        ///     Gets or sets Units.
        ///     Units for the whole application.
        /// </summary>
        [LocalizedDisplayName("PR_UNITS_NAME", "GALDELIO.CPro2DBase.UI.SettingsGeneral")]
        [LocalizedCategory("CAT_APPLICATION", "GALDELIO.Core.UI.SettingsGeneral")]
        [LocalizedDescription("PR_UNITS_DESCR", "GALDELIO.CPro2DBase.UI.SettingsGeneral")]
        [PropertyOrder(304)]
        public LengthUnits Units
        {
            get { return base.Units; }
            set
            {
                // The units are pushed to the application-wide unit system on every assignment,
                // including reads from the preferences (the base page's setter does it).
                base.Units = value;
            }
        }

        #endregion Units

        #region UseOSCulture

        /// <summary>
        ///     Gets or sets UseOSCulture.
        /// </summary>
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        [Browsable(false)]
        [LocalizedCategory("CAT_APPLICATION", "GALDELIO.Core.UI.SettingsGeneral")]
        [LocalizedDisplayName("PR_USE_OS_CULTURE_NAME", "GALDELIO.Core.UI.SettingsGeneral")]
        [LocalizedDescription("PR_USE_OS_CULTURE_DESCR", "GALDELIO.Core.UI.SettingsGeneral")]
        [PropertyOrder(302)]
        public bool UseOSCulture
        {
            get { return base.UseOSCulture; }
            set
            {
                // Units becomes read-only in the property grid while the OS culture is used, and
                // editable again when it is switched off.
                GetPropertyAttribute(GetPropertyName<SettingsGeneral>(f => f.Units)).IsReadOnly = value;
                if (value)
                    Units = UnitSystem.GetOSUnitSystem().LengthUnit;
                // The base value is stored last, after Units already holds the OS length unit.
                base.UseOSCulture = value;
            }
        }

        #endregion UseOSCulture

        #region Read and write settings

        protected override void readSettings(PreferencesController thePreferencesController)
        {
            base.readSettings(thePreferencesController);

            // Whatever the base read, UseOSCulture is set to false here, which also runs the
            // setter above and unlocks Units.
            UseOSCulture = false;

            /** read from settings */
            if (thePreferencesController != null)
            {
                GetPropertyAttribute(GetPropertyName<SettingsGeneral>(f => f.Units)).IsReadOnly = UseOSCulture;

                // Units is taken from the stored integer only when a value exists; otherwise it
                // keeps what the base read left in it.
                if (UseOSCulture)
                    Units = UnitSystem.GetOSUnitSystem().LengthUnit;
                else if (thePreferencesController.IsValueFound(null, 70))
                    Units = (LengthUnits)thePreferencesController.GetIntegerValue(null, 70);
            }
        }

        /** write the settings */
        public override void WriteSettings(PreferencesController thePreferencesController)
        {
            base.WriteSettings(thePreferencesController);

            if (thePreferencesController != null)
            {
                // Stored as the enum's integer value under the same key that readSettings reads,
                // so a written unit round-trips on the next read.
                thePreferencesController.SetValue(null, 70, (int)Units);
            }
        }

        #endregion
    }
}
