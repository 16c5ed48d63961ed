namespace GALDELIO.Pritalio.Machines.Calibration {
    using System;
    
    
    /// <summary>
    /// Texts of the laser panel console.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class LocalStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal LocalStrings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GALDELIO.Pritalio.Machines.Calibration.LocalStrings", typeof(LocalStrings).Assembly);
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
        
        public static string AnswerFromMachineOutputText {
            get {
                return LocalStrings.ResourceManager.GetString("AnswerFromMachineOutputText", LocalStrings.Culture);
            }
        }

        public static string AppendScriptIndex {
            get {
                return LocalStrings.ResourceManager.GetString("AppendScriptIndex", LocalStrings.Culture);
            }
        }

        public static string IgnoreEmptyOutputText {
            get {
                return LocalStrings.ResourceManager.GetString("IgnoreEmptyOutputText", LocalStrings.Culture);
            }
        }

        public static string LaserPanelInternalErrorOutputText {
            get {
                return LocalStrings.ResourceManager.GetString("LaserPanelInternalErrorOutputText", LocalStrings.Culture);
            }
        }

        public static string ResponseEmptyOutputText {
            get {
                return LocalStrings.ResourceManager.GetString("ResponseEmptyOutputText", LocalStrings.Culture);
            }
        }

        public static string SendCommandOutputText {
            get {
                return LocalStrings.ResourceManager.GetString("SendCommandOutputText", LocalStrings.Culture);
            }
        }
    }
}
