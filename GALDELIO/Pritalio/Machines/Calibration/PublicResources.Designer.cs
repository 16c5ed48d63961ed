namespace GALDELIO.Pritalio.Machines.Calibration {
    using System;
    
    
    /// <summary>
    /// Texts of the set-up step dialogs.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class PublicResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal PublicResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GALDELIO.Pritalio.Machines.Calibration.PublicResources", typeof(PublicResources).Assembly);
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
        
        public static string Header_WriteToMachine {
            get {
                return PublicResources.ResourceManager.GetString("Header_WriteToMachine", PublicResources.Culture);
            }
        }

        public static string Message_MachineParameters_WriteToFlash_Success {
            get {
                return PublicResources.ResourceManager.GetString("Message_MachineParameters_WriteToFlash_Success", PublicResources.Culture);
            }
        }

        public static string Message_OccuredErrorCannotRecoverStepDialog {
            get {
                return PublicResources.ResourceManager.GetString("Message_OccuredErrorCannotRecoverStepDialog", PublicResources.Culture);
            }
        }

        public static string Message_Service_Message_Report_HtmlLink {
            get {
                return PublicResources.ResourceManager.GetString("Message_Service_Message_Report_HtmlLink", PublicResources.Culture);
            }
        }

        public static string Message_WriteToMachine_UserQuestion {
            get {
                return PublicResources.ResourceManager.GetString("Message_WriteToMachine_UserQuestion", PublicResources.Culture);
            }
        }
    }
}
