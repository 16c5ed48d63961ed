namespace GALDELIO.Pritalio.Machines.Calibration {
    using System;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Messages {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Messages() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GALDELIO.Pritalio.Machines.Calibration.Messages", typeof(Messages).Assembly);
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
        
        internal static string SentryMeasurementFailed {
            get {
                return ResourceManager.GetString("SentryMeasurementFailed", resourceCulture);
            }
        }
        
        internal static string TeachingLineNotFound {
            get {
                return ResourceManager.GetString("TeachingLineNotFound", resourceCulture);
            }
        }
        
        internal static string TeachingLineWidth {
            get {
                return ResourceManager.GetString("TeachingLineWidth", resourceCulture);
            }
        }
        
        internal static string TeachingManualValueCaption {
            get {
                return ResourceManager.GetString("TeachingManualValueCaption", resourceCulture);
            }
        }
        
        internal static string TeachingManualValueTooLargeEnd {
            get {
                return ResourceManager.GetString("TeachingManualValueTooLargeEnd", resourceCulture);
            }
        }
        
        internal static string TeachingManualValueTooLargeStart {
            get {
                return ResourceManager.GetString("TeachingManualValueTooLargeStart", resourceCulture);
            }
        }
        
        internal static string TeachingUnknownOption {
            get {
                return ResourceManager.GetString("TeachingUnknownOption", resourceCulture);
            }
        }
    }
}
