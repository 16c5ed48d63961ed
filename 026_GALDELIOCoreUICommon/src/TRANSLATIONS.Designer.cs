namespace GALDELIO.Core.UI.Common {
    using System;
    
    
    /// <summary>
    /// The set-up texts and the calibration pattern file filter.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class TRANSLATIONS {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal TRANSLATIONS() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GALDELIO.Core.UI.Common.TRANSLATIONS", typeof(TRANSLATIONS).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string MACHINE_SETUP_ERROR_LASERFOCUSHEIGHT {
            get {
                return TRANSLATIONS.ResourceManager.GetString("MACHINE_SETUP_ERROR_LASERFOCUSHEIGHT", TRANSLATIONS.Culture);
            }
        }

        public static string MACHINE_SETUP_ERROR_LASEROFFSET {
            get {
                return TRANSLATIONS.ResourceManager.GetString("MACHINE_SETUP_ERROR_LASEROFFSET", TRANSLATIONS.Culture);
            }
        }

        public static string MACHINE_SETUP_ERROR_LASERPOWERMAP {
            get {
                return TRANSLATIONS.ResourceManager.GetString("MACHINE_SETUP_ERROR_LASERPOWERMAP", TRANSLATIONS.Culture);
            }
        }

        public static string MACHINE_SETUP_ERROR_TOOLSENSOR {
            get {
                return TRANSLATIONS.ResourceManager.GetString("MACHINE_SETUP_ERROR_TOOLSENSOR", TRANSLATIONS.Culture);
            }
        }

        public static string MACHINE_SETUP_ERROR_WRITETOMACHINE {
            get {
                return TRANSLATIONS.ResourceManager.GetString("MACHINE_SETUP_ERROR_WRITETOMACHINE", TRANSLATIONS.Culture);
            }
        }

        public static string SPACE {
            get {
                return TRANSLATIONS.ResourceManager.GetString("SPACE", TRANSLATIONS.Culture);
            }
        }

        public static string SUPPORTED_PATTERN_ELEMENTS {
            get {
                return TRANSLATIONS.ResourceManager.GetString("SUPPORTED_PATTERN_ELEMENTS", TRANSLATIONS.Culture);
            }
        }

        public static string TEXCAL_DRL_PATTERN {
            get {
                return TRANSLATIONS.ResourceManager.GetString("TEXCAL_DRL_PATTERN", TRANSLATIONS.Culture);
            }
        }

        public static string TEXCAL_DRL_PATTERN_EXTENSIONS {
            get {
                return TRANSLATIONS.ResourceManager.GetString("TEXCAL_DRL_PATTERN_EXTENSIONS", TRANSLATIONS.Culture);
            }
        }

        public static string TEXCAL_LFFINVERTED_PATTERN {
            get {
                return TRANSLATIONS.ResourceManager.GetString("TEXCAL_LFFINVERTED_PATTERN", TRANSLATIONS.Culture);
            }
        }

        public static string TEXCAL_LFFINVERTED_PATTERN_EXTENSIONS {
            get {
                return TRANSLATIONS.ResourceManager.GetString("TEXCAL_LFFINVERTED_PATTERN_EXTENSIONS", TRANSLATIONS.Culture);
            }
        }

        public static string TEXCAL_LFF_PATTERN {
            get {
                return TRANSLATIONS.ResourceManager.GetString("TEXCAL_LFF_PATTERN", TRANSLATIONS.Culture);
            }
        }

        public static string TEXCAL_LFF_PATTERN_EXTENSIONS {
            get {
                return TRANSLATIONS.ResourceManager.GetString("TEXCAL_LFF_PATTERN_EXTENSIONS", TRANSLATIONS.Culture);
            }
        }
    }
}
