/*
 * Holds the general settings shown on a settings page: user level, language, length units, decimal
 * separator, the OS-culture switch, user and license information, undo depth and auto save.
 * readSettings fills the fields from PreferencesController entries keyed by the PREF ids.
 * writeSettings stores them back and applies side effects: it reloads translations when the stored
 * language changes, swaps the main frame layout when the user level changes, and pushes units and
 * separator to UnitSystem and NumberProvider. Language, units and separator each keep an OS value
 * and an own value, and UseOSCulture decides which one the properties expose and which grid rows
 * are locked. A new UserLevel only takes hold when a UserLevelChanged handler clears Cancel.
 */
using System;
using System.Xml.Xsl;
using System.ComponentModel;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Properties;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility.Localization;
using GALDELIO.Core.Client.IContracts.Enumerations.State;

namespace GALDELIO.Core.UI
{
    [TypeConverter(typeof(PropertySorter))]
    public partial class SettingsGeneral : SettingsObjectBase
    {
        #region Preference ids

        /// <summary>
        /// Preference ids under which readSettings and writeSettings store each value through
        /// PreferencesController. Both methods use the same id for a value, so a stored value is
        /// only found again while its id stays the same.
        /// </summary>
        private const int PREF_USER_LEVEL = 1;
        private const int PREF_LANGUAGE = 2;
        private const int PREF_USER_NAME = 3;
        private const int PREF_ORGANIZATION = 4;
        private const int PREF_LOCATION = 5;
        private const int PREF_SERIAL_NUMBER = 6;
        private const int PREF_ENABLING_NUMBER = 7;
        private const int PREF_UNDO_REDO_LEVEL = 14;
        private const int PREF_AUTO_SAVE_INTERVAL = 15;
        private const int PREF_AUTO_SAVE_MODE = 16;
        private const int PREF_DEFAULT_LAYOUT = 24;
        private const int PREF_LAYOUT = 25;
        private const int PREF_USE_OS_CULTURE = 68;
        private const int PREF_DECIMAL_SEPARATOR = 69;
        private const int PREF_UNITS = 70;

        #endregion

        #region Fields and constructor

        /// <summary>
        /// Names of the properties whose attributes the page switches.
        /// </summary>
        private static class DataIdRefs
        {
            /// <summary>
            /// Each string equals the name of a property of this class and is passed to
            /// GetPropertyAttribute to reach that property's read-only flag, so renaming one of
            /// these properties needs the matching string changed too.
            /// </summary>
            public const string PR_USER_LEVEL_NAME = "UserLevel";
            public const string PR_LANGUAGE_NAME = "Language";
            public const string PR_DECIMAL_SEPARATOR_NAME = "DecimalSeparator";
            public const string PR_AUTO_SAVE_MODE = "AutoSaveMode";
        }

        // Language, units and decimal separator are kept once for the OS culture and once for the
        // user's own choice (NonOS).
        private string[] m_UserLevelKeys;
        /// <summary>
        /// Selects which value of each pair the Language, Units and DecimalSeparator properties
        /// read and write. Flipping it copies nothing between the pairs; it only switches which
        /// stored value is exposed.
        /// </summary>
        private bool m_UseOSCulture;
        private string m_Language;
        /// <summary>
        /// Empty means no own language has been chosen yet; writeSettings treats the empty string
        /// that way and seeds it from the stored preference, the OS language or the default
        /// culture.
        /// </summary>
        private string m_NonOSLanguage = string.Empty;
        private LengthUnits m_Units;
        /// <summary>
        /// Own units start as millimeters and change only when readSettings finds PREF_UNITS while
        /// the OS culture is off, or when Units is set with the flag off.
        /// </summary>
        private LengthUnits m_NonOSUnits = LengthUnits.Millimeter;
        private string m_DecimalSeparator;
        /// <summary>
        /// Set in the constructor to the first entry of NumberProvider.AllSeparatorValues.
        /// </summary>
        private string m_NonOSDecimalSeparator;
        private string m_UserName = string.Empty;
        private string m_Organization = string.Empty;
        private string m_Location = string.Empty;
        private string m_SerialNumber = string.Empty;
        private string m_EnablingNumber = string.Empty;
        private int m_UndoRedoLevel = 10;
        /// <summary>
        /// Both defaults of 10 stay in use when readSettings finds no stored value; 10 lies inside
        /// the 1 to 120 range that AutoSaveInterval enforces.
        /// </summary>
        private int m_AutoSaveInterval = 10;
        private SwitchState m_AutoSaveMode = SwitchState.Off;

        /// <summary>
        /// Name of the property an expression reads: f => f.Units gives "Units".
        /// </summary>
        protected static string GetPropertyName<T>(System.Linq.Expressions.Expression<Func<T, object>> theProperty)
        {
            // For a value-type property the lambda body is a Convert node that boxes the value to
            // object, so it is unwrapped first: f => f.UndoRedoLevel gives
            // Convert(f.UndoRedoLevel), whose Operand is the member access. A body that is not a
            // member access, such as a method call, makes the cast below throw
            // InvalidCastException.
            System.Linq.Expressions.Expression aBody = theProperty.Body;
            if (aBody is System.Linq.Expressions.UnaryExpression)
                aBody = ((System.Linq.Expressions.UnaryExpression)aBody).Operand;
            return ((System.Linq.Expressions.MemberExpression)aBody).Member.Name;
        }

        /// <summary>
        /// The user levels are given by their keys; UserLevelValues gives their names.
        /// </summary>
        public SettingsGeneral(SettingsPanelController theController, string[] theUserLevelKeys)
            : base(theController)
        {
            // A null or empty key array is replaced by a single empty key, so UserLevelKeys, which
            // has no setter, always has at least one entry.
            m_UserLevelKeys = theUserLevelKeys != null && theUserLevelKeys.Length > 0 ? theUserLevelKeys : new string[] { string.Empty };
            // The values start as the very same array instance as the keys, so until
            // UserLevelValues is replaced the displayed names are the keys themselves.
            m_UserLevelValues = m_UserLevelKeys;
            // Starts in OS-culture mode with language, units and separator taken from the OS. The
            // field is assigned directly, so the row locking done by the UseOSCulture setter does
            // not run here.
            m_UseOSCulture = true;
            m_Language = TranslationController.GetOSLanguage();
            m_Units = UnitSystem.GetOSUnitSystem().LengthUnit;
            m_DecimalSeparatorValues = NumberProvider.AllSeparatorValues;
            m_DecimalSeparator = NumberProvider.OSDecimalSeparator;
            // The own separator starts as the first entry of the provider's list rather than the
            // OS separator. Turning the OS culture off before any own choice is loaded therefore
            // shows that first entry.
            m_NonOSDecimalSeparator = m_DecimalSeparatorValues[0];
        }

        #endregion

        #region UserLevel event and event args

        public partial class UserLevelChangedEventArgs : System.ComponentModel.CancelEventArgs
        {
            /// <summary>
            /// Handlers receive the proposed level through UserLevelToBeSet. After the event, the
            /// UserLevel setter stores its own value argument, not this property.
            /// </summary>
            private string m_UserLevelToBeSet;

            /// <summary>
            /// theCancel is the initial Cancel value.
            /// </summary>
            public UserLevelChangedEventArgs(string theValueToBeSet, bool theCancel)
                : base(theCancel)
            {
                m_UserLevelToBeSet = theValueToBeSet;
            }

            public string UserLevelToBeSet
            {
                get { return m_UserLevelToBeSet; }
                set { m_UserLevelToBeSet = value; }
            }
        }
        // The event for changing the userlevel
        public event EventHandler<UserLevelChangedEventArgs> UserLevelChanged;

        #endregion

        #region Application Section

        #region UserLevel

        /// <summary>
        /// The PropertyOrder numbers in this class fall into three ranges: 101 to 105 for user and
        /// license information, 201 to 203 for undo and auto save, and 301 to 306 for application
        /// settings.
        /// </summary>
        [PropertyOrder(301)]
        [LocalizedDisplayName("PR_USER_LEVEL_NAME", "GALDELIO.Core.UI.SettingsGeneral")]
        [LocalizedDescription("PR_USER_LEVEL_DESCR", "GALDELIO.Core.UI.SettingsGeneral")]
        [LocalizedCategory("CAT_APPLICATION", "GALDELIO.Core.UI.SettingsGeneral")]
        [TypeConverter(typeof(UserLevelConverter))]
        public string UserLevel
        {
            get { return m_UserLevel; }
            set
            {
                // Cancel starts as true, so the level changes only if a UserLevelChanged handler
                // sets Cancel to false. With no subscriber the assignment is dropped and
                // m_UserLevel keeps its old value. With several subscribers, the last one to write
                // Cancel decides.
                UserLevelChangedEventArgs e = new UserLevelChangedEventArgs(value, true);
                if (null != UserLevelChanged)
                {
                    UserLevelChanged(this, e);
                }
                if (false == e.Cancel)
                {
                    m_UserLevel = value;
                }
            }
        }

        /// <summary>
        /// Starts empty and is not read by readSettings. It changes only through the UserLevel
        /// setter, and writeSettings stores it under PREF_USER_LEVEL.
        /// </summary>
        private string m_UserLevel = string.Empty;

        [Browsable(false)]
        public string[] UserLevelValues
        {
            get { return m_UserLevelValues; }
            set { m_UserLevelValues = value; }
        }
        private string[] m_UserLevelValues;

        [Browsable(false)]
        public string[] UserLevelKeys
        {
            get { return m_UserLevelKeys; }
        }

        #endregion

        #region Application Language

        /// <summary>
        /// Get the language set in the application.
        /// </summary>
        [TypeConverter(typeof(LanguageListConverter))]
        [LocalizedDisplayName("PR_LANGUAGE_NAME", "GALDELIO.Core.UI.SettingsGeneral")]
        [LocalizedCategory("CAT_APPLICATION", "GALDELIO.Core.UI.SettingsGeneral")]
        [LocalizedDescription("PR_LANGUAGE_DESCR", "GALDELIO.Core.UI.SettingsGeneral")]
        [PropertyOrder(304)]
        public string Language
        {
            get
            {
                // Getter and setter share one rule: with the OS culture on they use m_Language,
                // otherwise m_NonOSLanguage. A value set in one mode is therefore not seen in the
                // other.
                if (true == m_UseOSCulture)
                {
                    return m_Language;
                }
                else
                {
                    return m_NonOSLanguage;
                }
            }
            set
            {
                if (m_UseOSCulture)
                {
                    m_Language = value;
                }
                else
                {
                    m_NonOSLanguage = value;
                }
            }
        }

        #endregion

        #region Units

        [LocalizedDisplayName("PR_UNITS_NAME", "SettingsMeasurement")]
        [LocalizedDescription("PR_UNITS_DESCR", "SettingsMeasurement")]
        [TypeConverter(typeof(LocalizedLengthUnitsConverter))]
        [LocalizedCategory("CAT_APPLICATION", "GALDELIO.Core.UI.SettingsGeneral")]
        [PropertyOrder(305)]
        public LengthUnits Units
        {
            get
            {
                if (m_UseOSCulture)
                {
                    return m_Units;
                }
                else
                {
                    return m_NonOSUnits;
                }
            }
            set
            {
                // Unlike Language, every set also passes the unit of the active pair to
                // UnitSystem.SetUserUnits, so the unit system follows the change at once instead
                // of waiting for writeSettings.
                if (m_UseOSCulture)
                {
                    m_Units = value;
                    UnitSystem.SetUserUnits(m_Units);
                }
                else
                {
                    m_NonOSUnits = value;
                    UnitSystem.SetUserUnits(m_NonOSUnits);
                }
            }
        }
        #endregion


        #region Culture

        /// <summary>
        /// Gets or sets if the OS-Culture should be used.
        /// </summary>
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        [LocalizedCategory("CAT_APPLICATION", "GALDELIO.Core.UI.SettingsGeneral")]
        [LocalizedDisplayName("PR_USE_OS_CULTURE_NAME", "GALDELIO.Core.UI.SettingsGeneral")]
        [LocalizedDescription("PR_USE_OS_CULTURE_DESCR", "GALDELIO.Core.UI.SettingsGeneral")]
        [PropertyOrder(302)]
        public bool UseOSCulture
        {
            get
            {
                return m_UseOSCulture;
            }
            set
            {
                // The flag must be stored before DecimalSeparator is read below, because that
                // getter picks its pair by the flag. The separator handed to NumberProvider is
                // then the one of the mode just entered: with OS "," and own ".", switching off
                // passes ".".
                m_UseOSCulture = value;
                PropertyAttributes theUserLevelAttribute = GetPropertyAttribute(DataIdRefs.PR_USER_LEVEL_NAME);
                PropertyAttributes theDecimalSeparatorAttributes = GetPropertyAttribute(DataIdRefs.PR_DECIMAL_SEPARATOR_NAME);
                PropertyAttributes theLanguageAttributes = GetPropertyAttribute(DataIdRefs.PR_LANGUAGE_NAME);

                // With the OS culture on, the user level, decimal separator and language rows are
                // locked, and turning it off unlocks all three. Units is not in this list and
                // stays editable in both modes.
                theUserLevelAttribute.IsReadOnly = m_UseOSCulture;
                theDecimalSeparatorAttributes.IsReadOnly = m_UseOSCulture;
                theLanguageAttributes.IsReadOnly = m_UseOSCulture;
                NumberProvider.DecimalSeparator = DecimalSeparator;
                NumberProvider.IsUseOSCulture = m_UseOSCulture;
            }
        }

        #endregion

        #region Decimal Separator

        /// <summary>
        /// Gets or sets the current decimal separator
        /// </summary>
        [TypeConverter(typeof(DecimalSeparatorConverter))]
        [LocalizedDisplayName("PR_DECIMAL_SEPARATOR_NAME", "GALDELIO.Core.UI.SettingsGeneral")]
        [LocalizedDescription("PR_DECIMAL_SEPARATOR_DESCR", "GALDELIO.Core.UI.SettingsGeneral")]
        [LocalizedCategory("CAT_APPLICATION", "GALDELIO.Core.UI.SettingsGeneral")]
        [PropertyOrder(306)]
        public string DecimalSeparator
        {
            get
            {
                if (true == m_UseOSCulture)
                {
                    return m_DecimalSeparator;
                }
                else
                {
                    return m_NonOSDecimalSeparator;
                }
            }
            set
            {
                // The value goes into the pair chosen by the flag, and that same pair's value is
                // then pushed to NumberProvider, so number formatting changes as soon as the
                // property is set.
                if (true == m_UseOSCulture)
                {
                    m_DecimalSeparator = value;
                }
                else
                {
                    m_NonOSDecimalSeparator = value;
                }

                if (m_UseOSCulture)
                {
                    NumberProvider.DecimalSeparator = m_DecimalSeparator;
                }
                else
                {
                    NumberProvider.DecimalSeparator = m_NonOSDecimalSeparator;
                }
            }
        }


        #endregion

        #endregion

        #region Document section

        #region UserName

        /// <summary>
        /// The user and license values are plain strings. readSettings sets them only when a
        /// preference is found, and writeSettings always writes them back.
        /// </summary>
        [LocalizedCategory("CAT_USER_AND_LICENSE_INFORMATION", "GALDELIO.Core.UI.SettingsGeneral")]
        [LocalizedDescription("PR_USER_NAME_DESCR", "GALDELIO.Core.UI.SettingsGeneral")]
        [PropertyOrder(101)]
        [LocalizedDisplayName("PR_USER_NAME_NAME", "GALDELIO.Core.UI.SettingsGeneral")]
        public string UserName
        {
            get
            {
                return m_UserName;
            }
            set
            {
                m_UserName = value;
            }
        }


        #endregion

        #region Organization

        [LocalizedDescription("PR_ORGANIZATION_DESCR", "GALDELIO.Core.UI.SettingsGeneral")]
        [PropertyOrder(102)]
        [LocalizedDisplayName("PR_ORGANIZATION_NAME", "GALDELIO.Core.UI.SettingsGeneral")]
        [LocalizedCategory("CAT_USER_AND_LICENSE_INFORMATION", "GALDELIO.Core.UI.SettingsGeneral")]
        public string Organization
        {
            get
            {
                return m_Organization;
            }
            set
            {
                m_Organization = value;
            }
        }

        #endregion

        #region Location

        [LocalizedDisplayName("PR_LOCATION_NAME", "GALDELIO.Core.UI.SettingsGeneral")]
        [LocalizedCategory("CAT_USER_AND_LICENSE_INFORMATION", "GALDELIO.Core.UI.SettingsGeneral")]
        [PropertyOrder(103)]
        [LocalizedDescription("PR_LOCATION_DESCR", "GALDELIO.Core.UI.SettingsGeneral")]
        public string Location
        {
            get
            {
                return m_Location;
            }
            set
            {
                m_Location = value;
            }
        }

        #endregion

        #region Serial Number

        [PropertyOrder(104)]
        [LocalizedDisplayName("PR_SERIAL_NUMBER_NAME", "GALDELIO.Core.UI.SettingsGeneral")]
        [LocalizedCategory("CAT_USER_AND_LICENSE_INFORMATION", "GALDELIO.Core.UI.SettingsGeneral")]
        [LocalizedDescription("PR_SERIAL_NUMBER_DESCR", "GALDELIO.Core.UI.SettingsGeneral")]
        public string SerialNumber
        {
            get
            {
                return m_SerialNumber;
            }
            set
            {
                m_SerialNumber = value;
            }
        }

        #endregion

        #region Enabling Number

        [LocalizedDescription("PR_ENABLING_NUMBER_DESCR", "GALDELIO.Core.UI.SettingsGeneral")]
        [LocalizedCategory("CAT_USER_AND_LICENSE_INFORMATION", "GALDELIO.Core.UI.SettingsGeneral")]
        [LocalizedDisplayName("PR_ENABLING_NUMBER_NAME", "GALDELIO.Core.UI.SettingsGeneral")]
        [PropertyOrder(105)]
        public string EnablingNumber
        {
            get
            {
                return m_EnablingNumber;
            }
            set
            {
                m_EnablingNumber = value;
            }
        }

        #endregion
        #endregion

        #region Undo/Redo

        [LocalizedDisplayName("PR_UNDO_REDO_LEVEL_NAME", "GALDELIO.Core.UI.SettingsGeneral")]
        [LocalizedDescription("PR_UNDO_REDO_LEVEL_DESCR", "GALDELIO.Core.UI.SettingsGeneral")]
        [LocalizedCategory("CAT_UNDO_REDO", "GALDELIO.Core.UI.SettingsGeneral")]
        [PropertyOrder(201)]
        public int UndoRedoLevel
        {
            get
            {
                return m_UndoRedoLevel;
            }
            set
            {
                // No range check is made here: any int, including zero or a negative number, is
                // stored and later written as is.
                m_UndoRedoLevel = value;
            }
        }

        #endregion

        #region Auto Save

        [PropertyOrder(202)]
        [LocalizedDisplayName("PR_AUTO_SAVE_INTERVAL", "GALDELIO.Core.UI.SettingsGeneral")]
        [LocalizedDescription("PR_AUTO_SAVE_INTERVAL_DESCR", "GALDELIO.Core.UI.SettingsGeneral")]
        [LocalizedCategory("CAT_AUTO_SAVE", "GALDELIO.Core.UI.SettingsGeneral")]
        public int AutoSaveInterval
        {
            get
            {
                return m_AutoSaveInterval;
            }
            set
            {
                // Clamped to the range 1 to 120: 0 becomes 1, 500 becomes 120, and 30 is kept.
                // Values read from preferences pass through here too, so an out-of-range stored
                // number is corrected on load.
                if (value < 1)
                    m_AutoSaveInterval = 1;
                else if (value > 120)
                    m_AutoSaveInterval = 120;
                else
                    m_AutoSaveInterval = value;

                return;
            }
        }

        /// <summary>
        /// Stored in preferences as the int of the SwitchState, and read back by a plain cast of
        /// that int.
        /// </summary>
        [LocalizedDisplayName("PR_AUTO_SAVE_MODE", "GALDELIO.Core.UI.SettingsGeneral")]
        [LocalizedCategory("CAT_AUTO_SAVE", "GALDELIO.Core.UI.SettingsGeneral")]
        [LocalizedDescription("PR_AUTO_SAVE_MODE_DESCR", "GALDELIO.Core.UI.SettingsGeneral")]
        [PropertyOrder(203)]
        [TypeConverter(typeof(LocalizedEnumConverter))]
        public SwitchState AutoSaveMode
        {
            get
            {
                return m_AutoSaveMode;
            }
            set
            {
                m_AutoSaveMode = value;
            }
        }

        #endregion

        #region UseOSCulture values

        /// <summary>
        /// Starts null and is only assigned through this setter.
        /// </summary>
        [Browsable(false)]
        public string[] UseOSCultureValues
        {
            get { return m_UseOSCultureValues; }
            set { m_UseOSCultureValues = value; }
        }
        private string[] m_UseOSCultureValues;

        #endregion

        #region DecimalSeparator

        /// <summary>
        /// Filled in the constructor from NumberProvider.AllSeparatorValues, which also supplied
        /// the initial own separator.
        /// </summary>
        [Browsable(false)]
        public string[] DecimalSeparatorValues
        {
            get { return m_DecimalSeparatorValues; }
            set { m_DecimalSeparatorValues = value; }
        }
        private string[] m_DecimalSeparatorValues;

        #endregion


        #region Methods

        /// <summary>
        /// Sets the system into a demo mode, in which auto save is switched off and locked together with the user level.
        /// </summary>
        /// <param name="theIsDemo">true to switch the demo mode on.</param>
        public void SetDemoMode(bool theIsDemo)
        {
            // Only the true case acts; passing false neither re-enables auto save nor unlocks the
            // two rows. The off state is written to PREF_AUTO_SAVE_MODE right away rather than at
            // the next writeSettings, and both the auto save mode row and the user level row
            // become read-only.
            if (theIsDemo)
            {
                AutoSaveMode = SwitchState.Off;
                UILogicController.PreferencesController.SetValue(null, PREF_AUTO_SAVE_MODE, (int)AutoSaveMode);
                ((PropertyAttributes)GetPropertyAttribute(DataIdRefs.PR_AUTO_SAVE_MODE)).IsReadOnly = true;
                ((PropertyAttributes)GetPropertyAttribute(DataIdRefs.PR_USER_LEVEL_NAME)).IsReadOnly = true;
            }
        }


        #region read/write methods
        protected override void readSettings(PreferencesController thePreferencesController)
        {

            // A null controller leaves every field at its current value.
            if (thePreferencesController != null)
            {
                // The stored language always goes to the own language after GetValidLanguage,
                // whatever the culture flag is; the OS language in m_Language is never read from
                // preferences.
                if (thePreferencesController.IsValueFound(null, PREF_LANGUAGE))
                    m_NonOSLanguage = TranslationController.GetValidLanguage(thePreferencesController.GetStringValue(null, PREF_LANGUAGE));

                // Each value is taken only when its id is found, so a missing entry keeps the
                // field initialiser default or the value from an earlier call. UserLevel is not
                // read here.
                if (thePreferencesController.IsValueFound(null, PREF_USER_NAME))
                    UserName = thePreferencesController.GetStringValue(null, PREF_USER_NAME);

                if (thePreferencesController.IsValueFound(null, PREF_ORGANIZATION))
                    Organization = thePreferencesController.GetStringValue(null, PREF_ORGANIZATION);

                if (thePreferencesController.IsValueFound(null, PREF_LOCATION))
                    Location = thePreferencesController.GetStringValue(null, PREF_LOCATION);

                if (thePreferencesController.IsValueFound(null, PREF_SERIAL_NUMBER))
                    SerialNumber = thePreferencesController.GetStringValue(null, PREF_SERIAL_NUMBER);

                if (thePreferencesController.IsValueFound(null, PREF_ENABLING_NUMBER))
                    EnablingNumber = thePreferencesController.GetStringValue(null, PREF_ENABLING_NUMBER);

                if (thePreferencesController.IsValueFound(null, PREF_UNDO_REDO_LEVEL))
                    UndoRedoLevel = thePreferencesController.GetIntegerValue(null, PREF_UNDO_REDO_LEVEL);

                // Set through the property, so the 1 to 120 clamp applies to the stored value.
                if (thePreferencesController.IsValueFound(null, PREF_AUTO_SAVE_INTERVAL))
                    AutoSaveInterval = thePreferencesController.GetIntegerValue(null, PREF_AUTO_SAVE_INTERVAL);

                if (thePreferencesController.IsValueFound(null, PREF_AUTO_SAVE_MODE))
                    AutoSaveMode = (SwitchState)thePreferencesController.GetIntegerValue(null, PREF_AUTO_SAVE_MODE);

                // Set through the property rather than the field, so the row locking and the
                // NumberProvider update also run on load. This must come before the block below,
                // whose DecimalSeparator and Units setters store into the pair chosen by the flag.
                if (thePreferencesController.IsValueFound(null, PREF_USE_OS_CULTURE))
                    UseOSCulture = thePreferencesController.GetBoolValue(null, PREF_USE_OS_CULTURE);

                // With the OS culture on, the stored separator and units are ignored and the OS
                // values are reapplied, which also pushes them to NumberProvider and UnitSystem.
                // With it off, the stored values fill the own pair, and a missing entry keeps the
                // own default.
                if (UseOSCulture)
                {
                    DecimalSeparator = NumberProvider.OSDecimalSeparator;
                    Units = UnitSystem.GetOSUnitSystem().LengthUnit;
                }
                else
                {
                    if (thePreferencesController.IsValueFound(null, PREF_DECIMAL_SEPARATOR))
                        DecimalSeparator = thePreferencesController.GetStringValue(null, PREF_DECIMAL_SEPARATOR);

                    if (thePreferencesController.IsValueFound(null, PREF_UNITS))
                        Units = (LengthUnits)thePreferencesController.GetIntegerValue(null, PREF_UNITS);
                }
            }
        }

        protected override void writeSettings(PreferencesController thePreferencesController)
        {
            if (thePreferencesController != null)
            {
                // Set only when the stored language has to change. It then triggers the
                // translation reload at the end, after all other values are written.
                bool theReloadTranslations = false;

                // In OS mode Language returns the OS language. The comparison runs only when an
                // own language exists or nothing is stored yet, and the OS language is written if
                // it differs from the stored value. Example: with nothing stored and OS language
                // L, the stored value is empty and differs from L, so L is written and
                // translations reload at the end.
                if (UseOSCulture)
                {
                    string theStoredLanguage = thePreferencesController.GetStringValue(null, PREF_LANGUAGE);
                    if (false == m_NonOSLanguage.Equals("") || string.IsNullOrEmpty(theStoredLanguage))
                    {
                        theReloadTranslations = !Language.Equals(theStoredLanguage);
                    }

                    if (theReloadTranslations)
                    {
                        thePreferencesController.SetValue(null, PREF_LANGUAGE, TranslationController.GetOSLanguage());
                    }

                    // An empty own language is seeded here, so that a later switch to own mode
                    // starts from a real language: the stored language if there is one, else the
                    // OS language. theStoredLanguage was read before any write above, so it holds
                    // the value from before this call.
                    if (m_NonOSLanguage.Equals(""))
                    {
                        if (string.IsNullOrEmpty(theStoredLanguage) || theStoredLanguage.Equals(""))
                        {
                            m_NonOSLanguage = m_Language;
                        }
                        else
                        {
                            m_NonOSLanguage = theStoredLanguage;
                        }
                    }
                }
                else
                {
                    // In own mode, an empty own language is filled from the stored preference.
                    // When nothing is stored, the default culture's native name is used and also
                    // stored. Translations are initialised right here, so theReloadTranslations
                    // stays false and UpdateLanguage at the end is not called on this path.
                    if (Language.Equals(""))
                    {
                        string theStoredLanguage = thePreferencesController.GetStringValue(null, PREF_LANGUAGE);
                        if (string.IsNullOrEmpty(theStoredLanguage) || theStoredLanguage.Equals(""))
                        {
                            thePreferencesController.SetValue(null, PREF_LANGUAGE, TranslationController.DefaultCultureInfo.NativeName);
                            m_NonOSLanguage = TranslationController.DefaultCultureInfo.NativeName;
                        }
                        else
                        {
                            m_NonOSLanguage = theStoredLanguage;
                        }
                        TranslationController.InitTranslation(thePreferencesController.GetStringValue(null, PREF_LANGUAGE));
                    }
                    else
                    {
                        // A differing own language is stored after GetValidLanguage. The
                        // preference may then hold the validated form while m_NonOSLanguage keeps
                        // the value as set, and the reload at the end reads the stored form.
                        string theLanguage = thePreferencesController.GetStringValue(null, PREF_LANGUAGE);
                        theReloadTranslations = !Language.Equals(theLanguage);
                        if (theReloadTranslations)
                        {
                            thePreferencesController.SetValue(null, PREF_LANGUAGE, TranslationController.GetValidLanguage(Language));
                        }
                    }
                }

                // These values are written on every call, whether or not they changed.
                thePreferencesController.SetValue(null, PREF_USER_NAME, UserName);
                thePreferencesController.SetValue(null, PREF_ORGANIZATION, Organization);
                thePreferencesController.SetValue(null, PREF_LOCATION, Location);
                thePreferencesController.SetValue(null, PREF_SERIAL_NUMBER, SerialNumber);
                thePreferencesController.SetValue(null, PREF_ENABLING_NUMBER, EnablingNumber);

                thePreferencesController.SetValue(null, PREF_UNDO_REDO_LEVEL, UndoRedoLevel);

                thePreferencesController.SetValue(null, PREF_AUTO_SAVE_MODE, (int)AutoSaveMode);
                thePreferencesController.SetValue(null, PREF_AUTO_SAVE_INTERVAL, AutoSaveInterval);

                // store the layout of the previous user level and load the one of the new user level
                string thePreviousUserLevel = string.Empty;
                // The previous level must be read before PREF_USER_LEVEL is overwritten below;
                // otherwise the comparison would always see the new level.
                if (thePreferencesController.IsValueFound(null, PREF_USER_LEVEL))
                    thePreviousUserLevel = thePreferencesController.GetStringValue(null, PREF_USER_LEVEL);

                thePreferencesController.SetValue(null, PREF_USER_LEVEL, m_UserLevel);
                // Called after the new level is stored and before the layouts are swapped.
                UILogicController.Instance.initAccessControl();

                // Layouts are kept per user level by passing the level as the first argument
                // instead of null. Going from level A to B saves the frame's layout under A,
                // unless A is empty, then applies B's PREF_LAYOUT if found, else B's
                // PREF_DEFAULT_LAYOUT. An empty result leaves the current layout in place.
                if (m_UserLevel != thePreviousUserLevel)
                {
                    if (false == string.IsNullOrEmpty(thePreviousUserLevel))
                    {
                        string theCurrentLayout = UILogicController.MainFrame.GetLayout();
                        thePreferencesController.SetValue(thePreviousUserLevel, PREF_LAYOUT, theCurrentLayout);
                    }

                    string theLayout = string.Empty;
                    if (thePreferencesController.IsValueFound(m_UserLevel, PREF_LAYOUT))
                        theLayout = thePreferencesController.GetStringValue(m_UserLevel, PREF_LAYOUT);
                    else if (thePreferencesController.IsValueFound(m_UserLevel, PREF_DEFAULT_LAYOUT))
                        theLayout = thePreferencesController.GetStringValue(m_UserLevel, PREF_DEFAULT_LAYOUT);

                    if (false == string.IsNullOrEmpty(theLayout))
                        UILogicController.MainFrame.SetLayout(theLayout);
                }

                // The flag is also pushed to NumberProvider here, and the separator and units
                // written are those of the active pair.
                thePreferencesController.SetValue(null, PREF_USE_OS_CULTURE, UseOSCulture);
                NumberProvider.IsUseOSCulture = UseOSCulture;
                thePreferencesController.SetValue(null, PREF_DECIMAL_SEPARATOR, DecimalSeparator);
                thePreferencesController.SetValue(null, PREF_UNITS, (int)Units);

                // The view unit is refreshed only when a main frame exists.
                if (null != UILogicController.MainFrame)
                {
                    UILogicController.MainFrame.UpdateViewUnit();
                }

                // An empty separator is still written to preferences above, but it is not handed
                // to NumberProvider.
                if (false == string.IsNullOrEmpty(DecimalSeparator))
                {
                    NumberProvider.DecimalSeparator = DecimalSeparator;
                }

                // Runs last so that all other settings are stored first. It initialises
                // translations from the language now stored, which in own mode may be the
                // validated form, and then has the UI controller update its language.
                if (theReloadTranslations)
                {
                    TranslationController.InitTranslation(thePreferencesController.GetStringValue(null, PREF_LANGUAGE));
                    UILogicController.Instance.UpdateLanguage();
                }
            }
        }


        #endregion
        #endregion
    }
}
