namespace GALDELIO.Pritalio.Machines.Properties {
    using System;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GALDELIO.Pritalio.Machines.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string MachineSetUpController_executeLoadCountersFromFile_wrong_file_format_detected {
            get {
                return ResourceManager.GetString("MachineSetUpController_executeLoadCountersFromFile_wrong_file_format_detected", resourceCulture);
            }
        }
        
        internal static string N8_CANNOT_INSTANTIATE {
            get {
                return ResourceManager.GetString("N8_CANNOT_INSTANTIATE", resourceCulture);
            }
        }
        
        internal static string N8_THE_REGISTERED_PROGID {
            get {
                return ResourceManager.GetString("N8_THE_REGISTERED_PROGID", resourceCulture);
            }
        }
        
        internal static string T0002095 {
            get {
                return ResourceManager.GetString("T0002095", resourceCulture);
            }
        }
        
        internal static string T0003029 {
            get {
                return ResourceManager.GetString("T0003029", resourceCulture);
            }
        }
        
        internal static string T0003116 {
            get {
                return ResourceManager.GetString("T0003116", resourceCulture);
            }
        }
        
        internal static string T0003320 {
            get {
                return ResourceManager.GetString("T0003320", resourceCulture);
            }
        }
        
        internal static string T0003321 {
            get {
                return ResourceManager.GetString("T0003321", resourceCulture);
            }
        }
        
        internal static string T0003422 {
            get {
                return ResourceManager.GetString("T0003422", resourceCulture);
            }
        }
        
        internal static string T0003423 {
            get {
                return ResourceManager.GetString("T0003423", resourceCulture);
            }
        }
        
        internal static string UI_Cancel {
            get {
                return ResourceManager.GetString("UI_Cancel", resourceCulture);
            }
        }
        
        internal static string UI_DefaultCameraSettings {
            get {
                return ResourceManager.GetString("UI_DefaultCameraSettings", resourceCulture);
            }
        }
        
        internal static string UI_EnterSuffix {
            get {
                return ResourceManager.GetString("UI_EnterSuffix", resourceCulture);
            }
        }
        
        internal static string UI_FibreLightLineFinderParameterSet {
            get {
                return ResourceManager.GetString("UI_FibreLightLineFinderParameterSet", resourceCulture);
            }
        }
        
        internal static string UI_FiducialParameterSet {
            get {
                return ResourceManager.GetString("UI_FiducialParameterSet", resourceCulture);
            }
        }
        
        internal static string UI_Save {
            get {
                return ResourceManager.GetString("UI_Save", resourceCulture);
            }
        }
        
        internal static string UI_SaveCameraParameterSet {
            get {
                return ResourceManager.GetString("UI_SaveCameraParameterSet", resourceCulture);
            }
        }
        
        internal static string UI_StandardCameraParameterSet {
            get {
                return ResourceManager.GetString("UI_StandardCameraParameterSet", resourceCulture);
            }
        }
        
        internal static string UI_ToolHolderParameterSet {
            get {
                return ResourceManager.GetString("UI_ToolHolderParameterSet", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Adjuster_Head_Top {
            get {
                object obj = ResourceManager.GetObject("Adjuster_Head_Top", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap schraege_b {
            get {
                object obj = ResourceManager.GetObject("schraege_b", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
