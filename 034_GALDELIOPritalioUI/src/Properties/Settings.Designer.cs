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
    }
}

#pragma warning restore 1591
