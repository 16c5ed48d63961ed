/*
 * Two StringConverter classes map between translated labels and integer coordinate-system codes,
 * and SettingsMeasurement uses them so a property grid shows its two integer settings as
 * translated strings with a two-item drop-down. The grid reads and writes the string properties,
 * whose accessors convert through IntToString and StringToInt, while ReadSettings and
 * WriteSettings move the raw integers to and from the preferences store. Each mapping has a
 * fallback: anything that is not the relative or polar label or code maps to absolute or
 * cartesian.
 */
using System;
using GALDELIO.Core.UI;
using System.ComponentModel;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;

namespace GALDELIO.Pritalio.UI
{
    //----------------------------------------------------------------------------
    class CoordAbsoluteTranslated : StringConverter
    {
        // Window translated strings
        static private string[] myValues = {
                                           TranslationController.tr("IT_ABSOLUTE", "GALDELIO.Pritalio.UI.SettingsMeasurement"),
                                           TranslationController.tr("IT_RELATIVE", "GALDELIO.Pritalio.UI.SettingsMeasurement")
                                           };

        /// <summary>
        /// Compares against a fresh translation on each call, so the translated relative label
        /// yields the relative code and every other string, including null or an untranslated key,
        /// yields the absolute code.
        /// </summary>
        static public int StringToInt(string theValue)
        {
            if (theValue == TranslationController.tr("IT_RELATIVE", "GALDELIO.Pritalio.UI.SettingsMeasurement"))
                return (int)SettingsObjectBase.CoordSystemType.COORDINATE_SYSTEM_RELATIVE;
            else
                return (int)SettingsObjectBase.CoordSystemType.COORDINATE_SYSTEM_ABSOLUTE;
        }

        /// <summary>
        /// Only the relative code gets the relative label; every other integer, including values
        /// outside the enum, is shown as absolute.
        /// </summary>
        static public string IntToString(int theValue)
        {
            if (theValue == (int)SettingsObjectBase.CoordSystemType.COORDINATE_SYSTEM_RELATIVE)
                return TranslationController.tr("IT_RELATIVE", "GALDELIO.Pritalio.UI.SettingsMeasurement");
            else
                return TranslationController.tr("IT_ABSOLUTE", "GALDELIO.Pritalio.UI.SettingsMeasurement");
        }

        /// <summary>
        /// Returning true makes the property grid offer the standard values as a drop-down list.
        /// </summary>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext theContext)
        {
            // drop down list for string selection
            return true;
        }

        /// <summary>
        /// The list is the static array filled once when the class is first used, whereas
        /// StringToInt and IntToString translate on every call.
        /// </summary>
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext theContext)
        {
            // return all local coord types
            return new StandardValuesCollection(myValues);
        }
    };

    //----------------------------------------------------------------------------
    class CoordCartesianTranslated : StringConverter
    {
        // Window translated strings
        static private string[] myValues = {
													 TranslationController.tr("IT_CARTESIAN", "GALDELIO.Pritalio.UI.SettingsMeasurement"),
													 TranslationController.tr("IT_POLAR", "GALDELIO.Pritalio.UI.SettingsMeasurement")
												 };

        /// <summary>
        /// Same fallback rule as the absolute/relative converter: only the translated polar label
        /// yields the polar code, anything else yields cartesian.
        /// </summary>
        static public int StringToInt(string theValue)
        {
            if (theValue == TranslationController.tr("IT_POLAR", "GALDELIO.Pritalio.UI.SettingsMeasurement"))
                return (int)SettingsObjectBase.CoordSystemType.COORDINATE_SYSTEM_POLAR;
            else
                return (int)SettingsObjectBase.CoordSystemType.COORDINATE_SYSTEM_CARTESIAN;
        }

        /// <summary>
        /// Any integer other than the polar code displays as the cartesian label.
        /// </summary>
        static public string IntToString(int theValue)
        {
            if (theValue == (int)SettingsObjectBase.CoordSystemType.COORDINATE_SYSTEM_POLAR)
                return TranslationController.tr("IT_POLAR", "GALDELIO.Pritalio.UI.SettingsMeasurement");
            else
                return TranslationController.tr("IT_CARTESIAN", "GALDELIO.Pritalio.UI.SettingsMeasurement");
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext theContext)
        {
            // drop down list for string selection
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext theContext)
        {
            // return all local coord types
            return new StandardValuesCollection(myValues);
        }
    };

    //----------------------------------------------------------------------------
    internal class SettingsMeasurement : SettingsObjectBase
    {
        /// <summary>
        /// Raw codes kept as integers; the string properties below are views over them, and these
        /// are the values written to preferences.
        /// </summary>
        private int m_CoordAbsolut = 0;
        private int m_CoordCartesian = 0;

        // this prop has to be an string otherwise only the the numerical representation
        // is shown in the inline edit propertygrid editor
        [LocalizedDisplayName("PR_COORDINATES_NAME", "SettingsMeasurement"),
         LocalizedDescription("PR_COORDINATES_DESCR", "SettingsMeasurement"),
         TypeConverter(typeof(CoordAbsoluteTranslated)),
         LocalizedCategory("CAT_MEASUREMENT", "SettingsMeasurement")]
        public String CoordAbsolut
        {
            get { return CoordAbsoluteTranslated.IntToString(m_CoordAbsolut); }
            // Example: assigning the translated relative label stores the relative code; assigning
            // any other text stores the absolute code.
            set { m_CoordAbsolut = CoordAbsoluteTranslated.StringToInt(value); }
        }

        // this prop has to be an string otherwise only the the numerical representation
        // is shown in the inline edit propertygrid editor
        [TypeConverter(typeof(CoordCartesianTranslated)),
         LocalizedDisplayName("PR_COORDINATE_SYSTEM_NAME", "SettingsMeasurement"),
         LocalizedDescription("PR_COORDINATE_SYSTEM_DESCR", "SettingsMeasurement"),
         LocalizedCategory("CAT_MEASUREMENT", "SettingsMeasurement")]
        public String CoordCartesian
        {
            get { return CoordCartesianTranslated.IntToString(m_CoordCartesian); }
            // Assigning the translated polar label stores the polar code; any other text stores
            // the cartesian code.
            set { m_CoordCartesian = CoordCartesianTranslated.StringToInt(value); }
        }

        public SettingsMeasurement(SettingsPanelController theTreePanelControll)
            : base(theTreePanelControll)
        {
            // Because StringToInt returns the relative code only for the relative label, passing
            // the absolute label makes absolute the starting value, which ReadSettings may later
            // replace.
            m_CoordAbsolut = CoordAbsoluteTranslated.StringToInt(TranslationController.tr("IT_ABSOLUTE", this));
            m_CoordCartesian = CoordCartesianTranslated.StringToInt(TranslationController.tr("IT_CARTESIAN", this));
        }

        // Reads the SettingsData
        public override void ReadSettings(PreferencesController thePreferencesController)
        {
            if (thePreferencesController != null)
            {
                // Each key is read only if present, so a missing key keeps the constructor's
                // default and a null controller changes nothing.
                if (thePreferencesController.IsValueFound(null, PREF_KEYS.PREF_COORDINATES_ABSOS_REL))
                {
                    // The stored integer is taken as is; a value matching neither code still
                    // displays as absolute through the getter but is kept and written back
                    // unchanged.
                    m_CoordAbsolut = thePreferencesController.GetIntegerValue(null, PREF_KEYS.PREF_COORDINATES_ABSOS_REL);
                }

                if (thePreferencesController.IsValueFound(null, PREF_KEYS.PREF_COORDINATES_CRTISIAN_POLAR))
                    m_CoordCartesian = thePreferencesController.GetIntegerValue(null, PREF_KEYS.PREF_COORDINATES_CRTISIAN_POLAR);
            }
        }

        // Writes the SettingsData
        public override void WriteSettings(PreferencesController thePreferencesController)
        {
            if (thePreferencesController != null)
            {
                // write the settings

                thePreferencesController.SetValue(null, PREF_KEYS.PREF_COORDINATES_ABSOS_REL, m_CoordAbsolut);
                // Both keys are written on every call, whether or not their values changed.
                thePreferencesController.SetValue(null, PREF_KEYS.PREF_COORDINATES_CRTISIAN_POLAR, m_CoordCartesian);
            }
        }


    };
    //----------------------------------------------------------------------------
}
