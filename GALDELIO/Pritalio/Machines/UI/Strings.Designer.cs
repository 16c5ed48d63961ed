namespace GALDELIO.Pritalio.Machines.UI {
    using System;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GALDELIO.Pritalio.Machines.UI.Strings", typeof(Strings).Assembly);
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
        
        internal static string ContinueFinishTeaching {
            get {
                return ResourceManager.GetString("ContinueFinishTeaching", resourceCulture);
            }
        }
        
        internal static string FindFiducial {
            get {
                return ResourceManager.GetString("FindFiducial", resourceCulture);
            }
        }
        
        internal static string GALDELIO_STR_TEACH_H100 {
            get {
                return ResourceManager.GetString("GALDELIO_STR_TEACH_H100", resourceCulture);
            }
        }
        
        internal static string GALDELIO_STR_TEACH_H100_CLOSE_BUTTON {
            get {
                return ResourceManager.GetString("GALDELIO_STR_TEACH_H100_CLOSE_BUTTON", resourceCulture);
            }
        }
        
        internal static string GALDELIO_STR_TEACH_H100_DONE_BUTTON {
            get {
                return ResourceManager.GetString("GALDELIO_STR_TEACH_H100_DONE_BUTTON", resourceCulture);
            }
        }
        
        internal static string GALDELIO_STR_TEACH_H100_MAIN_BUTTON1 {
            get {
                return ResourceManager.GetString("GALDELIO_STR_TEACH_H100_MAIN_BUTTON1", resourceCulture);
            }
        }
        
        internal static string Information {
            get {
                return ResourceManager.GetString("Information", resourceCulture);
            }
        }
        
        internal static string LaserCircle {
            get {
                return ResourceManager.GetString("LaserCircle", resourceCulture);
            }
        }
        
        internal static string MoveToTeachPoint {
            get {
                return ResourceManager.GetString("MoveToTeachPoint", resourceCulture);
            }
        }
    }
}
