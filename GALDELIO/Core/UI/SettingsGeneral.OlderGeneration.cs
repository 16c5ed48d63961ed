/*
 * Holds the general application settings (user level, language, units, OS-culture use, decimal
 * separator, user and license details, undo depth) as attributed properties that a property grid
 * shows in ordered, localized categories. ReadSettings fills them from a PreferencesController,
 * and WriteSettings stores them back. Both also push values into process-wide services: the
 * decimal separator, the unit system, translation and the main-frame layout. User levels are kept
 * as display values with a parallel key array, and they are turned into keys only when written.
 * UseOSCulture is read before the separator and units, so it decides whether stored values or OS
 * values win.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Globalization;

using GALDELIO.Core;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Localization;
using GALDELIO.Core.Utility.Properties;
using GALDELIO.Core.Client;

#endregion Using directives

namespace GALDELIO.Core.UI {
    /// <summary>
    /// Class for modification of General Settings
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public class SettingsGeneral : SettingsObjectBase {

        #region Private Members

        /// <summary>
        /// Holds a display value from m_UserLevelValues, not a key. WriteSettings turns it into a
        /// key through userLevelToUserLevelKey before storing it.
        /// </summary>
        private string m_UserLevel;
        private string[] m_UserLevelValues;
        /// <summary>
        /// Parallel to m_UserLevelValues: the key at index i belongs to the display value at index
        /// i. Both translation methods rely on this pairing only when the two arrays have the same
        /// length.
        /// </summary>
        protected string[] myUserLevelKeys;
        /// <summary>
        /// Starts as the literal "Not defined". WriteSettings tests for that exact string to choose
        /// between saving this value and falling back to the translation controller's current
        /// language.
        /// </summary>
        private string m_Language;
        private LengthUnits m_Units;
        private bool m_UseOSCulture;

        /// <summary>
        /// Mirrored into the global GALDELIO.Core.Utility.DecimalSeparator.Separator by the
        /// DecimalSeparator setter, the UseOSCulture setter and WriteSettings.
        /// </summary>
        private string m_DecimalSeparator;
        private string m_UserName;
        private string m_Organization;
        private string m_Location;
        private string m_SerialNumber;
        private string m_EnablingNumber;
        private int m_UndoRedoLevel;

        private string[] m_UseOSCultureValues;
        private string[] m_DecimalSeparatorValues;

        #endregion

        #region Public Events

        /// <summary>
        /// Event for changing the UserLevel property
        /// </summary>
        public event EventHandler<UserLevelChangedEventArgs> UserLevelChanged;

        #endregion Public Events

        #region Public Class Properties

        /// <summary>
        /// Get or set the UserLevel
        /// The combobox gets filled with the user levels from the device description class
        /// </summary>
        [PropertyOrder(301)]
        [LocalizedDescription("PR_USER_LEVEL_DESCR", "GALDELIO.Core.UI.SettingsGeneral")]
        [TypeConverter(typeof(UserLevelConverter))]
        [LocalizedDisplayName("PR_USER_LEVEL_NAME", "GALDELIO.Core.UI.SettingsGeneral")]
        [LocalizedCategory("CAT_APPLICATION", "GALDELIO.Core.UI.SettingsGeneral")]
        public string UserLevel {
            get {
                return m_UserLevel;
            }
            set {
                // The args start with Cancel set to true, so the value is stored only if some
                // handler sets Cancel back to false. With no subscribers, the assignment leaves
                // m_UserLevel unchanged.
                UserLevelChangedEventArgs e = new UserLevelChangedEventArgs(value, true);

                if (UserLevelChanged != null) {
                    UserLevelChanged(this, e);
                }

                // Handlers run synchronously before this check. The last handler to touch Cancel
                // decides whether the new level is kept.
                if (!e.Cancel) {
                    m_UserLevel = value;
                }
            }
        }


        /// <summary>
        /// Set / Get the current UserLevel values
        /// </summary>
        [Browsable(false)]
        public string[] UserLevelValues {
            get {
                return m_UserLevelValues;
            }
            set {
                m_UserLevelValues = value;
            }
        }

        /// <summary>
        /// Set / Get the current UserKey values
        /// </summary>
        public string[] UserLevelKeys {
            // Write-only. The key array is read only by the two private translation methods, which
            // is why the field is protected rather than exposed through a getter.
            set {
                myUserLevelKeys = value;
            }
        }

        /// <summary>
        /// Translate the UserLevel key to a UserLevel value
        /// Maps the key from the param.xml file to the translated UserLevelValues
        /// </summary>
        /// <param name="theKey">Name of the UserLevelKey given as parameter from the param.xml file</param>
        /// <returns>Returns the translated userLevelValue</returns>
        private string userLevelKeyToUserLevel(string theKey) {
            // Array.IndexOf throws ArgumentNullException if myUserLevelKeys has been set to null.
            // A key that is not found gives -1.
            int index = Array.IndexOf<String>(myUserLevelKeys, theKey);

            // Example: keys {"K1","K2"} and values {"Level 1","Level 2"} turn "K2" into index 1
            // and return "Level 2". With the default keys {""} and two values, the lengths are 1
            // and 2, so the input is returned unchanged.
            if ((index >= 0) && (myUserLevelKeys.Length == m_UserLevelValues.Length)) {
                return m_UserLevelValues[index];
            }
            return theKey;

        }

        /// <summary>
        /// Translate the UserLevel to the UserLevelKey value
        /// </summary>
        /// <param name="theName">Translated UserLevelValue of the param.xml file</param>
        /// <returns>Returns the UserLevelKey</returns>
        private string userLevelToUserLevelKey(string theName) {
            // Reverse lookup of userLevelKeyToUserLevel: it searches the display values and
            // returns the key at the same index.
            int index = Array.IndexOf<String>(m_UserLevelValues, theName);

            // An unknown display value, or key and value arrays of different lengths, returns the
            // input unchanged. In that case WriteSettings persists the display text itself as the
            // user level.
            if ((index >= 0) && (myUserLevelKeys.Length == m_UserLevelValues.Length)) {
                return myUserLevelKeys[index];
            }
            return theName;

        }

        /// <summary>
        /// Get or set the Language
        /// </summary>
        [PropertyOrder(304)]
        [LocalizedCategory("CAT_APPLICATION", "GALDELIO.Core.UI.SettingsGeneral")]
        [LocalizedDisplayName("PR_LANGUAGE_NAME", "GALDELIO.Core.UI.SettingsGeneral")]
        [LocalizedDescription("PR_LANGUAGE_DESCR", "GALDELIO.Core.UI.SettingsGeneral")]
        [TypeConverter(typeof(LanguageListConverter))]
        public string Language {
            get {
                return m_Language;
            }
            set {
                // Stored as given without validation. ReadSettings passes the stored value through
                // TranslationController.GetValidLanguage before assigning it, and WriteSettings
                // validates again when saving.
                m_Language = value;
            }
        }

        /// <summary>
        /// Get / Set the unit system to use
        /// </summary>
        [LocalizedDisplayName("PR_UNITS_NAME", "SettingsMeasurement")]
        [PropertyOrder(305)]
        [LocalizedCategory("CAT_APPLICATION", "GALDELIO.Core.UI.SettingsGeneral")]
        [LocalizedDescription("PR_UNITS_DESCR", "SettingsMeasurement")]
        public LengthUnits Units {
            get {
                return m_Units;
            }
            set {
                // Each assignment through this setter also updates UnitSystem. The constructor and
                // the UseOSCulture setter write m_Units directly and so do not reach
                // UnitSystem.SetUserUnits.
                m_Units = value;

                UnitSystem.SetUserUnits(m_Units);
            }
        }

        /// <summary>
        /// Get / Set if the Os Culture is used
        /// </summary>
        [LocalizedDisplayName("PR_USE_OS_CULTURE_NAME", "GALDELIO.Core.UI.SettingsGeneral")]
        [PropertyOrder(302)]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        [LocalizedCategory("CAT_APPLICATION", "GALDELIO.Core.UI.SettingsGeneral")]
        [LocalizedDescription("PR_USE_OS_CULTURE_DESCR", "GALDELIO.Core.UI.SettingsGeneral")]
        public bool UseOSCulture {
            get {
                return m_UseOSCulture;
            }
            set {
                // The assignments below lock DecimalSeparator, Language and Units against editing
                // while the OS culture is used, and unlock them when it is turned off.
                m_UseOSCulture = value;

                // set readability of certain settings to  false, if UseOSCulture
                GetPropertyAttribute("DecimalSeparator").IsReadOnly = m_UseOSCulture;
                GetPropertyAttribute("Language").IsReadOnly = m_UseOSCulture;
                GetPropertyAttribute("Units").IsReadOnly = m_UseOSCulture;

                // Only the true case replaces values. The fields are written directly instead of
                // through their setters, so only the decimal separator is pushed globally here.
                // Turning the flag off keeps whatever the three fields held.
                if (m_UseOSCulture) {
                    // if UseOSCulture is set to true, the local settings should not be used
                    // the OS settings will be taken instead
                    m_DecimalSeparator = CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator;
                    m_Language = TranslationController.GetOSLanguage();
                    m_Units = UnitSystem.GetOSUnitSystem();

                    GALDELIO.Core.Utility.DecimalSeparator.Separator = m_DecimalSeparator;
                }

                // Updated on every assignment, true or false, so the global flag always matches
                // this property after it is set.
                GALDELIO.Core.Utility.DecimalSeparator.IsUseOSCulture = m_UseOSCulture;
            }
        }

        /// <summary>
        /// Get / Set the DecimalSeparator
        /// </summary>
        [TypeConverter(typeof(DecimalSeparatorConverter))]
        [PropertyOrder(306)]
        [LocalizedCategory("CAT_APPLICATION", "GALDELIO.Core.UI.SettingsGeneral")]
        [LocalizedDescription("PR_DECIMAL_SEPARATOR_DESCR", "GALDELIO.Core.UI.SettingsGeneral")]
        [LocalizedDisplayName("PR_DECIMAL_SEPARATOR_NAME", "GALDELIO.Core.UI.SettingsGeneral")]
        public string DecimalSeparator {
            get {
                return m_DecimalSeparator;
            }
            set {
                // Every assignment, including those from ReadSettings, changes the process-wide
                // separator at once, before WriteSettings runs.
                m_DecimalSeparator = value;

                // Respect group-character while double-parsing
                GALDELIO.Core.Utility.DecimalSeparator.Separator = m_DecimalSeparator;
            }
        }

        /// <summary>
        /// Get / Set the UserName
        /// </summary>
        [LocalizedDescription("PR_USER_NAME_DESCR", "GALDELIO.Core.UI.SettingsGeneral")]
        [PropertyOrder(101)]
        [LocalizedCategory("CAT_USER_AND_LICENSE_INFORMATION", "GALDELIO.Core.UI.SettingsGeneral")]
        [LocalizedDisplayName("PR_USER_NAME_NAME", "GALDELIO.Core.UI.SettingsGeneral")]
        public string UserName {
            get {
                return m_UserName;
            }
            set {
                m_UserName = value;
            }
        }

        /// <summary>
        /// Get / Set the Organization
        /// </summary>
        [LocalizedDescription("PR_ORGANIZATION_DESCR", "GALDELIO.Core.UI.SettingsGeneral")]
        [LocalizedCategory("CAT_USER_AND_LICENSE_INFORMATION", "GALDELIO.Core.UI.SettingsGeneral")]
        [PropertyOrder(102)]
        [LocalizedDisplayName("PR_ORGANIZATION_NAME", "GALDELIO.Core.UI.SettingsGeneral")]
        public string Organization {
            get {
                return m_Organization;
            }
            set {
                m_Organization = value;
            }
        }

        /// <summary>
        /// Get / Set the Location
        /// </summary>
        [LocalizedDisplayName("PR_LOCATION_NAME", "GALDELIO.Core.UI.SettingsGeneral")]
        [LocalizedCategory("CAT_USER_AND_LICENSE_INFORMATION", "GALDELIO.Core.UI.SettingsGeneral")]
        [PropertyOrder(103)]
        [LocalizedDescription("PR_LOCATION_DESCR", "GALDELIO.Core.UI.SettingsGeneral")]
        public string Location {
            get {
                return m_Location;
            }
            set {
                m_Location = value;
            }
        }

        /// <summary>
        /// Get / Set the Machine serial number
        /// </summary>
        [LocalizedDescription("PR_SERIAL_NUMBER_DESCR", "GALDELIO.Core.UI.SettingsGeneral")]
        [LocalizedCategory("CAT_USER_AND_LICENSE_INFORMATION", "GALDELIO.Core.UI.SettingsGeneral")]
        [PropertyOrder(104)]
        [LocalizedDisplayName("PR_SERIAL_NUMBER_NAME", "GALDELIO.Core.UI.SettingsGeneral")]
        public string SerialNumber {
            get {
                return m_SerialNumber;
            }
            set {
                m_SerialNumber = value;
            }
        }

        /// <summary>
        /// Get / Set the EnablingNumber
        /// </summary>
        [LocalizedCategory("CAT_USER_AND_LICENSE_INFORMATION", "GALDELIO.Core.UI.SettingsGeneral")]
        [LocalizedDescription("PR_ENABLING_NUMBER_DESCR", "GALDELIO.Core.UI.SettingsGeneral")]
        [PropertyOrder(105)]
        [LocalizedDisplayName("PR_ENABLING_NUMBER_NAME", "GALDELIO.Core.UI.SettingsGeneral")]
        public string EnablingNumber {
            get {
                return m_EnablingNumber;
            }
            set {
                m_EnablingNumber = value;
            }
        }

        /// <summary>
        /// Get / Set the UndoRedoLevel
        /// </summary>
        [PropertyOrder(201)]
        [LocalizedDisplayName("PR_UNDO_REDO_LEVEL_NAME", "GALDELIO.Core.UI.SettingsGeneral")]
        [LocalizedCategory("CAT_UNDO_REDO", "GALDELIO.Core.UI.SettingsGeneral")]
        [LocalizedDescription("PR_UNDO_REDO_LEVEL_DESCR", "GALDELIO.Core.UI.SettingsGeneral")]
        public int UndoRedoLevel {
            get {
                return m_UndoRedoLevel;
            }
            set {
                // No range check: zero or negative values are stored and written as given.
                m_UndoRedoLevel = value;
            }
        }

        /// <summary>
        /// Store the UseOSCultureValues-values
        /// </summary>
        [Browsable(false)]
        public string[] UseOSCultureValues {
            get {
                return m_UseOSCultureValues;
            }
            set {
                m_UseOSCultureValues = value;
            }
        }

        /// <summary>
        /// Store the DecimalSeparatorValues
        /// </summary>
        [Browsable(false)]
        public string[] DecimalSeparatorValues {
            get {
                return m_DecimalSeparatorValues;
            }
            set {
                m_DecimalSeparatorValues = value;
            }
        }

        #endregion Public Class Properties

        #region constructor

        /// <summary>
        /// Constructor of SettingsGeneral
        /// </summary>
        /// <param name="theTreePanelControll">Controller of the settings panel</param>
        /// <param name="theUserLevels">Available user levels</param>
		public SettingsGeneral(SettingsPanelController theTreePanelControll, string[] theUserLevels)
            : base(theTreePanelControll) {
            // Use OS settings per default
            m_Language = "Not defined";

            // Falls back to a single empty entry, so that m_UserLevelValues[0] below always has an
            // element, even for a null or empty argument.
            if (theUserLevels != null && theUserLevels.Length > 0) {
                m_UserLevelValues = theUserLevels;
            } else {
                m_UserLevelValues = new string[] { string.Empty }; ;
            }

            m_DecimalSeparatorValues = GALDELIO.Core.Utility.DecimalSeparator.AllSeparatorValues;
            // The first separator becomes the default. AllSeparatorValues must contain at least
            // one entry, or this index throws.
            m_DecimalSeparator = m_DecimalSeparatorValues[0];

            // Set through the field, not the property. The constructor therefore neither changes
            // read-only flags nor touches the global IsUseOSCulture.
            m_UseOSCulture = true;

            // Defaults to the first display value, or to the empty string from the fallback array
            // above.
            m_UserLevel = m_UserLevelValues[0];

            m_UserName = string.Empty;
            m_Organization = string.Empty;
            m_Location = string.Empty;
            m_SerialNumber = string.Empty;
            m_EnablingNumber = string.Empty;
            m_UndoRedoLevel = 10;

            // With more than one user level, this one-element default has a different length from
            // m_UserLevelValues, so both translations return their input until UserLevelKeys is
            // given a matching array.
            myUserLevelKeys = new string[] { string.Empty };

            // Written to the field, so UnitSystem is not informed until the Units property is set.
            m_Units = LengthUnits.Millimeter;
        }

        #endregion constructor

        #region Public Methods

        /// <summary>
        /// Read the SettingsGeneral entries of a preferencesController and update the properties
        /// </summary>
        /// <param name="thePreferencesController">Paramater file from which the settings will be read</param>
        public override void ReadSettings(PreferencesController thePreferencesController) {
            // A null controller does nothing. For each setting, a key that is not found leaves the
            // current value in place.
            if (thePreferencesController != null) {
                if (thePreferencesController.IsValueFound(null, PreferencesController.PreferenceIndex.LANGUAGE)) {
                    // The stored language goes through GetValidLanguage before reaching the
                    // Language property.
                    Language = TranslationController.GetValidLanguage(thePreferencesController.GetStringValue(null,
                                                                                                PreferencesController.PreferenceIndex.LANGUAGE));
                }

                if (thePreferencesController.IsValueFound(null, PreferencesController.PreferenceIndex.USER_LEVEL)) {
                    // Nothing to do here
                }

                if (thePreferencesController.IsValueFound(null, PreferencesController.PreferenceIndex.USERNAME)) {
                    UserName = thePreferencesController.GetStringValue(null,
                                                                                                            PreferencesController.PreferenceIndex.USERNAME);
                }

                if (thePreferencesController.IsValueFound(null, PreferencesController.PreferenceIndex.ORGANIZATION)) {
                    Organization = thePreferencesController.GetStringValue(null,
                                                                                               PreferencesController.PreferenceIndex.ORGANIZATION);
                }

                if (thePreferencesController.IsValueFound(null, PreferencesController.PreferenceIndex.LOCATION)) {
                    Location = thePreferencesController.GetStringValue(null,
                                                                                        PreferencesController.PreferenceIndex.LOCATION);
                }

                if (thePreferencesController.IsValueFound(null, PreferencesController.PreferenceIndex.SERIAL_NUMBER)) {
                    SerialNumber = thePreferencesController.GetStringValue(null,
                                                                                              PreferencesController.PreferenceIndex.SERIAL_NUMBER);
                }

                // store EnablingNumber!
                if (thePreferencesController.IsValueFound(null, PreferencesController.PreferenceIndex.ENABLING_NUMBER)) {
                    EnablingNumber = thePreferencesController.GetStringValue(null,
                                                                                                PreferencesController.PreferenceIndex.ENABLING_NUMBER);
                }

                if (thePreferencesController.IsValueFound(null, PreferencesController.PreferenceIndex.UNDO_REDO_LEVEL)) {
                    // Read as an integer and passed through unchecked.
                    UndoRedoLevel = thePreferencesController.GetIntegerValue(null,
                                                                                         PreferencesController.PreferenceIndex.UNDO_REDO_LEVEL);
                }

                // Must run before the separator and units block below, because that block branches
                // on the value read here. Assigning through the property also updates read-only
                // flags and the global IsUseOSCulture.
                if (thePreferencesController.IsValueFound(null, PreferencesController.PreferenceIndex.USE_OS_CULTURE)) {
                    UseOSCulture = thePreferencesController.GetBoolValue(null,
                                                                                      PreferencesController.PreferenceIndex.USE_OS_CULTURE);
                }

                if (this.UseOSCulture) {
                    // When the OS culture is used, both values come from the OS through their
                    // setters, so the global separator and UnitSystem are updated. The stored
                    // DECIMAL_SEPARATOR and UNITS entries are ignored in this case.
                    DecimalSeparator = UILogicController.GetOSDecimalSeparator();
                    Units = UnitSystem.GetOSUnitSystem();
                }
                else {
                    if (thePreferencesController.IsValueFound(null, PreferencesController.PreferenceIndex.DECIMAL_SEPARATOR)) {
                        DecimalSeparator = thePreferencesController.GetStringValue(null,
                                                                                                    PreferencesController
                                                                                                        .PreferenceIndex

                                                                                                        .DECIMAL_SEPARATOR);
                    }

                    if (thePreferencesController.IsValueFound(null, PreferencesController.PreferenceIndex.UNITS)) {
                        // An integer that matches no LengthUnits member is still cast into an enum
                        // value without error.
                        Units =
                            (LengthUnits)thePreferencesController.GetIntegerValue(null,
                                                                                                     PreferencesController
                                                                                                         .PreferenceIndex

                                                                                                         .UNITS);
                    }
                }
            }
        }

        /// <summary>
        /// Store the current settings in a PreferencesContoller
        /// </summary>
        /// <param name="thePreferencesController">File in which the Preferences will be stored</param>
        public override void WriteSettings(PreferencesController thePreferencesController) {
            // A null controller writes nothing and triggers none of the layout, unit or language
            // updates below.
            if (thePreferencesController != null) {
                Boolean languageChanged = false;

                if (!Language.Equals("Not defined")) {
                    string language = thePreferencesController.GetStringValue(null,
                                                                              PreferencesController.PreferenceIndex.LANGUAGE);
                    // Example: stored "A" and Language "B" make languageChanged true, and
                    // GetValidLanguage("B") is written. Equal strings skip the write and the
                    // re-translation at the end.
                    languageChanged = !Language.Equals(language);
                    if (languageChanged) {
                        // Save new Language if value has been modified
                        thePreferencesController.SetValue(null,
                                                          PreferencesController.PreferenceIndex.LANGUAGE,
                                         GALDELIO.Core.Utility.TranslationController.GetValidLanguage(Language));
                    }
                } else {
                    // Fallback when Language is still "Not defined": the translation controller's
                    // current language is saved, or the default culture's native name if it is
                    // null or empty. languageChanged stays false, so translation is not restarted.
                    if (TranslationController.GetCurentLanguage() != null && !TranslationController.GetCurentLanguage().Equals(string.Empty))

                        thePreferencesController.SetValue(null,
                                                          PreferencesController.PreferenceIndex.LANGUAGE,
                                                          TranslationController.GetValidLanguage(TranslationController.GetCurentLanguage()));
                    else
                        thePreferencesController.SetValue(null,
                                                          PreferencesController.PreferenceIndex.LANGUAGE,
                                                          TranslationController.DefaultCultureInfo.NativeName);
                }

                // These user, license and undo entries are written unconditionally, whether or not
                // they changed.
                thePreferencesController.SetValue(null,
                                                  PreferencesController.PreferenceIndex.USERNAME,
                                                  UserName);

                thePreferencesController.SetValue(null,
                                                  PreferencesController.PreferenceIndex.ORGANIZATION,
                                                  Organization);

                thePreferencesController.SetValue(null,
                                                  PreferencesController.PreferenceIndex.LOCATION,
                                                  Location);

                thePreferencesController.SetValue(null,
                                                  PreferencesController.PreferenceIndex.SERIAL_NUMBER,
                                                  SerialNumber);
                thePreferencesController.SetValue(null,
                                                  PreferencesController.PreferenceIndex.ENABLING_NUMBER,
                                                  EnablingNumber);


                thePreferencesController.SetValue(null,
                                                  PreferencesController.PreferenceIndex.UNDO_REDO_LEVEL,
                                                  UndoRedoLevel);

                // Store UserLevel:
                string prevLevel = string.Empty;
                // first Read the prev. UserLevel for checking: we don't need to save layout preferences in that case
                if (thePreferencesController.IsValueFound(null, PreferencesController.PreferenceIndex.USER_LEVEL)) {
                    // prevLevel keeps the stored string from before this write, because the next
                    // steps overwrite the USER_LEVEL entry.
                    prevLevel = thePreferencesController.GetStringValue(null, PreferencesController.PreferenceIndex.USER_LEVEL);
                }

                // Transform UserLevel for persisting:
                string value = userLevelToUserLevelKey(m_UserLevel);

                // Stores the key form produced above, or the display text when no matching key
                // exists.
                thePreferencesController.SetValue(null, PreferencesController.PreferenceIndex.USER_LEVEL, value);

                // This branch swaps layouts when the in-memory level string differs from the
                // previously stored string.
                if (m_UserLevel != prevLevel) {

                    if (!String.IsNullOrEmpty(prevLevel)) {
                        // Saves the current main-frame layout under the previous level's section.
                        // An empty prevLevel skips this, so a first-ever write saves no layout.
                        string layout = UILogicController.MainFrame.GetLayout();
                        thePreferencesController.SetValue(prevLevel, PreferencesController.PreferenceIndex.LAYOUT_SAND_DOCK, layout);
                    }

                    string layoutForNewUserLevel = String.Empty;

                    // Looks under the new level's section, preferring LAYOUT_SAND_DOCK and falling
                    // back to LAYOUT.
                    if (thePreferencesController.IsValueFound(m_UserLevel, PreferencesController.PreferenceIndex.LAYOUT_SAND_DOCK)) {
                        layoutForNewUserLevel = thePreferencesController.GetStringValue(m_UserLevel, PreferencesController.PreferenceIndex.LAYOUT_SAND_DOCK);
                    } else if (thePreferencesController.IsValueFound(m_UserLevel, PreferencesController.PreferenceIndex.LAYOUT)) {
                        layoutForNewUserLevel = thePreferencesController.GetStringValue(m_UserLevel, PreferencesController.PreferenceIndex.LAYOUT);
                    }

                    // If neither entry exists, or both are empty, the current layout is kept.
                    if (!String.IsNullOrEmpty(layoutForNewUserLevel)) {
                        UILogicController.MainFrame.SetLayout(layoutForNewUserLevel);
                    }

                }

                thePreferencesController.SetValue(null,
                                                  PreferencesController.PreferenceIndex.USE_OS_CULTURE,
                                                  UseOSCulture);

                // Pushes the flag globally again, so it matches what was just persisted, even if
                // the field was set without the property.
                GALDELIO.Core.Utility.DecimalSeparator.IsUseOSCulture = UseOSCulture;

                thePreferencesController.SetValue(null,
                                                  PreferencesController.PreferenceIndex.DECIMAL_SEPARATOR,
                                                  DecimalSeparator);

                // Units is stored as its integer value, and ReadSettings casts it back into
                // LengthUnits.
                thePreferencesController.SetValue(null,
                                                  PreferencesController.PreferenceIndex.UNITS,
                                                  (int)Units);

                // Refreshes the view's unit display after the units are persisted.
                UILogicController.MainFrame.UpdateViewUnit();

                // An empty separator is still written to the preferences above, but it does not
                // replace the global separator.
                if (!string.IsNullOrEmpty(this.DecimalSeparator)) {
                    GALDELIO.Core.Utility.DecimalSeparator.Separator = this.DecimalSeparator;
                }

                if (languageChanged) {
                    // Runs last, after all values are stored. It reads LANGUAGE back from the
                    // preferences, so translation starts from the validated value written above,
                    // and then the UI is refreshed.
                    TranslationController.InitTranslation(thePreferencesController.GetStringValue(null, PreferencesController.PreferenceIndex.LANGUAGE));
                    UILogicController.Instance.UpdateLanguage();
                }
            }
        }
        #endregion Public Methods

        #region UserLevelChangedEventArgs

        /// <summary>
        /// EventArgs class for changing userLevel event
        /// </summary>
        public class UserLevelChangedEventArgs : CancelEventArgs {
            /// <summary>
            /// The level the UserLevel setter is about to store, passed to handlers so they can
            /// decide whether to cancel.
            /// </summary>
            string m_UserLevelToBeSet;

            public string UserLevelToBeSet {
                get {
                    return m_UserLevelToBeSet;
                }
                set {
                    m_UserLevelToBeSet = value;
                }
            }

            /// <summary>
            /// theCancel becomes the initial Cancel value of the CancelEventArgs base. The
            /// UserLevel setter passes true, so handlers must opt in to accept the change.
            /// </summary>
            public UserLevelChangedEventArgs(string theValueToBeSet, bool theCancel)
                : base(theCancel) {
                this.UserLevelToBeSet = theValueToBeSet;
            }
        }

        #endregion
    }
}
