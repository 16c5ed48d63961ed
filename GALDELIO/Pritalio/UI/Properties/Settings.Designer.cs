#pragma warning disable 1591

namespace GALDELIO.Pritalio.UI.Properties {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0" +
        ".0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.SettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(((global::System.Runtime.CompilerServices.MethodImplOptions)(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)))]
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(((global::System.Runtime.CompilerServices.MethodImplOptions)(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)))]
        public Settings() {
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ShowMachiningViewMenue {
            get {
                return ((bool)(this["ShowMachiningViewMenue"]));
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Show3DCreateMenu {
            get {
                return ((bool)(this["Show3DCreateMenu"]));
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ShowActivateMenu {
            get {
                return ((bool)(this["ShowActivateMenu"]));
            }
        }
    }
}

#pragma warning restore 1591
