using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Pritalio.Machines.UI;

namespace GALDELIO.Pritalio.Machines.Common
{
    /// <summary>
    /// LanguageManager class static class.
    /// manages forms and controls that have been loaded via the LoadLanguage(theLanguage)-method.
    /// </summary>
    public static class LanguageManager
    {
        #region Fields

        /// <summary>
        /// Holds a list with all cultures and theirs 
        /// corresponding list of files containing the translated strings
        /// </summary>
        internal static Dictionary<String, ArrayList> m_CultureFiles = null;

        /// <summary>
        /// Holds the last loaded localization name
        /// </summary>
        internal static String m_LastLoadedLocalization = String.Empty;

        /// <summary>
        /// Holds the default language.
        /// </summary>
        private static readonly String m_DefaultLanguageName = TranslationController.DefaultCultureInfo.NativeName;

        /// <summary>
        /// Holds the collection of forms that require localization
        /// </summary>
        private static HashSet<ContainerControl> m_LocalizedForms = null;

        #endregion

        #region Public Methods

        /// <summary>
        /// Adds the given control to the form collection.
        /// </summary>
        /// <param name="theControl">form to add</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AddControl(ContainerControl theControl)
        {
            if (m_LocalizedForms == null)
            {
                m_LocalizedForms = new HashSet<ContainerControl>();
            }

            // The set is created before a null or disposed control is rejected, so even a rejected
            // call turns on control updates in localizeControls.
            if(theControl == null || theControl.IsDisposed)
            {
                return;
            }

            // Because this is a HashSet, registering the same control twice keeps one entry, but
            // its measure modes are refreshed on every call.
            m_LocalizedForms.Add(theControl);

            // refresh measure modes
            theControl.InvokeIfRequired(() =>
            {
                if (theControl is CameraDialog)
                {
                    ((CameraDialog)theControl).LocalizeMeasureModes();

                    if (((CameraDialog)theControl).Text.StartsWith("PritaLio"))
                    {
                        ((CameraDialog)theControl).CurrentCameraParameterSet = String.Empty;
                    }
                }
            });
        }

        /// <summary>
        /// Initializes the localization parts of the LanguageManager.
        /// Should be called once in the life time of the process.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void InitLocalization()
        {
            String theApplicationPath = Application.StartupPath;
            String theConfigPath = theApplicationPath + "\\Lang";
            TranslationController.GetCultureFilesMap(theConfigPath);
            m_CultureFiles = TranslationController.GetCultureFiles();
        }

        /// <summary>
        /// Loads the language.
        /// </summary>
        /// <param name="theLanguageName">The language name in the called process.</param>
        ///
        /// <returns>Result</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Result LoadLanguage(string theLanguageName)
        {
            // Initialization is deferred to the first load, so the file map is built only once
            // while it is non-null; if InitLocalization leaves it null, the next call tries again.
            if (m_CultureFiles == null)
            {
                InitLocalization();
            }

            // The map can still be null after initialization, so callers get Result.Error instead
            // of a null reference on the lookups below.
            if (m_CultureFiles == null)
            {
                return Result.Error;
            }

            // Requesting the language that is already loaded returns Success without adding its
            // translation files again or re-localizing the controls. The match ignores case, but
            // the dictionary lookup further down uses the map's own key comparison.
            if (!String.IsNullOrEmpty(m_LastLoadedLocalization)
                && m_LastLoadedLocalization.Equals(theLanguageName, StringComparison.InvariantCultureIgnoreCase))
            {
                return Result.Success;
            }

            // load the requested language if translation files exist
            if (!String.IsNullOrEmpty(theLanguageName) && m_CultureFiles.ContainsKey(theLanguageName))
            {
                ArrayList theList = m_CultureFiles[theLanguageName];
                foreach (String theFile in theList)
                {
                    TranslationController.AddTranslation(theFile);
                }

                // The name is recorded after every file is added, so an exception from
                // AddTranslation leaves the previous name in place and a later call will try the
                // load again.
                m_LastLoadedLocalization = theLanguageName;

                // re-localize all registered controls
                localizeControls();

                return Result.Success;
            }

            // if no translation files found load default
            if (m_CultureFiles.ContainsKey(m_DefaultLanguageName) && m_LastLoadedLocalization != m_DefaultLanguageName)
            {
                ArrayList theList = m_CultureFiles[m_DefaultLanguageName];
                foreach (String theFile in theList)
                {
                    TranslationController.AddTranslation(theFile);
                }

                m_LastLoadedLocalization = m_DefaultLanguageName;
                localizeControls();
            }

            return Result.Success;
        }

        /// <summary>
        /// Localizes all controls registered with this class
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void localizeControls()
        {
            // if we are still at startup we will ignore this call
            if (m_LocalizedForms == null)
            {
                return;
            }

            // Disposed entries are gathered and removed after the loop, because removing them from
            // the HashSet while it is being enumerated would throw.
            List<ContainerControl> toBeRemoved = new List<ContainerControl>();

            foreach(ContainerControl theControl in m_LocalizedForms)
            {
                if(theControl == null || theControl.IsDisposed)
                {
                    toBeRemoved.Add(theControl);
                    continue;
                }

                // The update is passed to InvokeIfRequired because a language can be loaded from a
                // thread other than the one that created the dialog.
                theControl.InvokeIfRequired(() =>
                {
                    if(theControl is CameraDialog)
                    {
                        ((CameraDialog)theControl).LocalizeMenu();
                        ((CameraDialog)theControl).LocalizeMeasureModes();

                        // When the caption starts with "PritaLio", the parameter set is cleared
                        // after the measure modes are re-localized. AddControl applies the same
                        // rule.
                        if(((CameraDialog)theControl).Text.StartsWith("PritaLio"))
                        {
                            ((CameraDialog)theControl).CurrentCameraParameterSet = String.Empty;
                        }
                    }
                });
            }

            foreach(var theControl in toBeRemoved)
            {
                m_LocalizedForms.Remove(theControl);
            }
        }

        /// <summary>
        /// This method converts LanguageEnum to the corresponding language name & culture
        /// </summary>
        /// <param name="theLanguage">theLanguage</param>
        /// <returns>returns the corresponding language name & culture</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String ConvertLanguageEnum(BMLanguage theLanguage)
        {
            switch (theLanguage)
            {
                case BMLanguage.French:
                    return "French";

                case BMLanguage.German:
                    return "German";

                case BMLanguage.Japanese:
                    return "Japanese";

                case BMLanguage.Spanish:
                    return "Spanish";

                // English and every value not listed here map to the default culture's native
                // name, which LoadLanguage also uses as its fallback key.
                case BMLanguage.English:
                default:
                    return TranslationController.DefaultCultureInfo.NativeName;
            }
        }

        #endregion
    }
}
