namespace GALDELIO.Core.UI.Common {
    using System;
    
    
    /// <summary>
    /// The set-up step texts.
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







    }
}
