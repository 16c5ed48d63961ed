namespace GALDELIO.Core.Device.SyreDex.Properties {
  using System.Configuration;


  /// <summary>
  /// Class for storing application settings of the logger
  /// </summary>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
  internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
    private static Settings defaultInstance;

    public static Settings Default {
      get {
        return Settings.defaultInstance;
      }
    }

    static Settings() {
      Settings.defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
    }

    [global::System.Configuration.ApplicationScopedSettingAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    public bool NewRecordData {
      get {
        return ((bool)(this["NewRecordData"]));
      }
    }
  }
}
