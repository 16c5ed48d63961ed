namespace GALDELIO.Pritalio.Machines.UI {
    using System;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class CommonResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal CommonResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GALDELIO.Pritalio.Machines.UI.CommonResources", typeof(CommonResources).Assembly);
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
        
        internal static string Complete_CameraParameterSet {
            get {
                return ResourceManager.GetString("Complete_CameraParameterSet", resourceCulture);
            }
        }
        
        internal static string InfoAdjustError {
            get {
                return ResourceManager.GetString("InfoAdjustError", resourceCulture);
            }
        }
        
        internal static string InfoExchangeError {
            get {
                return ResourceManager.GetString("InfoExchangeError", resourceCulture);
            }
        }
        
        internal static string InfoInputError {
            get {
                return ResourceManager.GetString("InfoInputError", resourceCulture);
            }
        }
        
        internal static string InfoNumberError {
            get {
                return ResourceManager.GetString("InfoNumberError", resourceCulture);
            }
        }
        
        internal static string InfoToolKitInterfaceRequired {
            get {
                return ResourceManager.GetString("InfoToolKitInterfaceRequired", resourceCulture);
            }
        }
        
        internal static string S10012_UnloadedTool {
            get {
                return ResourceManager.GetString("S10012_UnloadedTool", resourceCulture);
            }
        }
        
        internal static string S10069_Unknown {
            get {
                return ResourceManager.GetString("S10069_Unknown", resourceCulture);
            }
        }
    }
}
