namespace GALDELIO.Pritalio.UI.Properties {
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GALDELIO.Pritalio.UI.Properties.Resources", typeof(Resources).Assembly);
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
        
        internal static System.Drawing.Bitmap VX_800_SV_3518_small {
            get {
                object obj = ResourceManager.GetObject("VX_800_SV_3518_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap VX_800_SV_3519_small {
            get {
                object obj = ResourceManager.GetObject("VX_800_SV_3519_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap µEye_XS_B3M35025_small {
            get {
                object obj = ResourceManager.GetObject("µEye_XS_B3M35025_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string STATUS_AUTOMATIC_TOOL_CHANGE {
            get {
                return ResourceManager.GetString("STATUS_AUTOMATIC_TOOL_CHANGE", resourceCulture);
            }
        }
        
        internal static string STATUS_USER_ABORT {
            get {
                return ResourceManager.GetString("STATUS_USER_ABORT", resourceCulture);
            }
        }
        
        internal static string STATUS_USER_CONTINUE {
            get {
                return ResourceManager.GetString("STATUS_USER_CONTINUE", resourceCulture);
            }
        }
        
        internal static string STATUS_WAITING_FOR_USER {
            get {
                return ResourceManager.GetString("STATUS_WAITING_FOR_USER", resourceCulture);
            }
        }
        internal static System.Drawing.Bitmap Q2mm {
            get {
                object obj = ResourceManager.GetObject("Q2mm", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Q1mm {
            get {
                object obj = ResourceManager.GetObject("Q1mm", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap QPartial {
            get {
                object obj = ResourceManager.GetObject("QPartial", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap QComplete {
            get {
                object obj = ResourceManager.GetObject("QComplete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Contour {
            get {
                object obj = ResourceManager.GetObject("Contour", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ContourAndCut {
            get {
                object obj = ResourceManager.GetObject("ContourAndCut", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap CutOnly {
            get {
                object obj = ResourceManager.GetObject("CutOnly", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ContourTabs {
            get {
                object obj = ResourceManager.GetObject("ContourTabs", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ContourAndCutTabs {
            get {
                object obj = ResourceManager.GetObject("ContourAndCutTabs", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap CutOnlyTabs {
            get {
                object obj = ResourceManager.GetObject("CutOnlyTabs", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Icon TechDialogIcon {
            get {
                object obj = ResourceManager.GetObject("TechDialogIcon", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static string MessageBox_MillingToolIsMounted {
            get {
                return ResourceManager.GetString("MessageBox_MillingToolIsMounted", resourceCulture);
            }
        }
        
        internal static string MessageBox_MillingToolIsMounted_Caption {
            get {
                return ResourceManager.GetString("MessageBox_MillingToolIsMounted_Caption", resourceCulture);
            }
        }
        
        internal static string MessageBox_WorkingHeightToolIsMounted {
            get {
                return ResourceManager.GetString("MessageBox_WorkingHeightToolIsMounted", resourceCulture);
            }
        }
        
        internal static string MessageBox_WorkingHeightToolIsMounted_Caption {
            get {
                return ResourceManager.GetString("MessageBox_WorkingHeightToolIsMounted_Caption", resourceCulture);
            }
        }
        
        internal static string Message_NoDispenserToolFound {
            get {
                return ResourceManager.GetString("Message_NoDispenserToolFound", resourceCulture);
            }
        }
        
        internal static System.Drawing.Icon DocumentWizard {
            get {
                object obj = ResourceManager.GetObject("DocumentWizard", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static string MsgIDS_APP_OPERATION_02351 {
            get {
                return ResourceManager.GetString("MsgIDS_APP_OPERATION_02351", resourceCulture);
            }
        }
        
        internal static string STRID_UDF_NEW_OBJECT {
            get {
                return ResourceManager.GetString("STRID_UDF_NEW_OBJECT", resourceCulture);
            }
        }
        
        internal static string DEF_O_FIDUCIAL_LASER_PHASE {
            get {
                return ResourceManager.GetString("DEF_O_FIDUCIAL_LASER_PHASE", resourceCulture);
            }
        }
        
        internal static string STRID_MACHININGFORM_11160 {
            get {
                return ResourceManager.GetString("STRID_MACHININGFORM_11160", resourceCulture);
            }
        }
        
        internal static System.Drawing.Icon Rotate90 {
            get {
                object obj = ResourceManager.GetObject("Rotate90", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon Rotate180 {
            get {
                object obj = ResourceManager.GetObject("Rotate180", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon Rotate270 {
            get {
                object obj = ResourceManager.GetObject("Rotate270", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
    }
}
