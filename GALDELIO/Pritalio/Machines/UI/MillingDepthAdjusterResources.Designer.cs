namespace GALDELIO.Pritalio.Machines.UI {
    using System;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class MillingDepthAdjusterResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal MillingDepthAdjusterResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GALDELIO.Pritalio.Machines.UI.MillingDepthAdjusterResources", typeof(MillingDepthAdjusterResources).Assembly);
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
        
        internal static string Action_Continue {
            get {
                return ResourceManager.GetString("Action_Continue", resourceCulture);
            }
        }
        
        internal static string Action_Finish {
            get {
                return ResourceManager.GetString("Action_Finish", resourceCulture);
            }
        }
        
        internal static string Action_Start {
            get {
                return ResourceManager.GetString("Action_Start", resourceCulture);
            }
        }
        
        internal static string Action_WaitForCompletion {
            get {
                return ResourceManager.GetString("Action_WaitForCompletion", resourceCulture);
            }
        }
        
        internal static string ErrorStatus_MismatchBetweenDistanceAndWidth {
            get {
                return ResourceManager.GetString("ErrorStatus_MismatchBetweenDistanceAndWidth", resourceCulture);
            }
        }
        
        internal static string ErrorStatus_UnknownToolAngle {
            get {
                return ResourceManager.GetString("ErrorStatus_UnknownToolAngle", resourceCulture);
            }
        }
        
        internal static string ErrorStatus_no_operation {
            get {
                return ResourceManager.GetString("ErrorStatus_no_operation", resourceCulture);
            }
        }
        
        internal static string PerformMeasureQuadxMeasuredValue_mm {
            get {
                return ResourceManager.GetString("PerformMeasureQuadxMeasuredValue_mm", resourceCulture);
            }
        }
        
        internal static string Status_1Start_StartOne {
            get {
                return ResourceManager.GetString("Status_1Start_StartOne", resourceCulture);
            }
        }
        
        internal static string Status_2Start_FinalizeMovement {
            get {
                return ResourceManager.GetString("Status_2Start_FinalizeMovement", resourceCulture);
            }
        }
        
        internal static string Status_Finished {
            get {
                return ResourceManager.GetString("Status_Finished", resourceCulture);
            }
        }
        
        internal static string Warning_NotCorrectTool {
            get {
                return ResourceManager.GetString("Warning_NotCorrectTool", resourceCulture);
            }
        }
        
        internal static string Warning_ToolProblem {
            get {
                return ResourceManager.GetString("Warning_ToolProblem", resourceCulture);
            }
        }
    }
}
