namespace GALDELIO.Pritalio.Machines.Calibration {
    using System;
    
    
    /// <summary>
    /// The calibration controllers' status and error texts.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Messages {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Messages() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GALDELIO.Pritalio.Machines.Calibration.Messages", typeof(Messages).Assembly);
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
        
        public static string CurrentlyRunning {
            get {
                return Messages.ResourceManager.GetString("CurrentlyRunning", Messages.Culture);
            }
        }

        public static string LastExecutedStep {
            get {
                return Messages.ResourceManager.GetString("LastExecutedStep", Messages.Culture);
            }
        }

        public static string MillPolyResultError {
            get {
                return Messages.ResourceManager.GetString("MillPolyResultError", Messages.Culture);
            }
        }

        public static string MillingCurrentlyNavigating {
            get {
                return Messages.ResourceManager.GetString("MillingCurrentlyNavigating", Messages.Culture);
            }
        }

        public static string MillingDetectedZeroPosition {
            get {
                return Messages.ResourceManager.GetString("MillingDetectedZeroPosition", Messages.Culture);
            }
        }

        public static string MsgNoMillingTool {
            get {
                return Messages.ResourceManager.GetString("MsgNoMillingTool", Messages.Culture);
            }
        }

        public static string MsgNoPolySettings {
            get {
                return Messages.ResourceManager.GetString("MsgNoPolySettings", Messages.Culture);
            }
        }

        public static string MsgUseDefaultPolygon {
            get {
                return Messages.ResourceManager.GetString("MsgUseDefaultPolygon", Messages.Culture);
            }
        }

        public static string NextInstruction {
            get {
                return Messages.ResourceManager.GetString("NextInstruction", Messages.Culture);
            }
        }

        public static string PenOpenFailed {
            get {
                return Messages.ResourceManager.GetString("PenOpenFailed", Messages.Culture);
            }
        }

        public static string PreviousStep {
            get {
                return Messages.ResourceManager.GetString("PreviousStep", Messages.Culture);
            }
        }

        public static string SentryMeasurementFailed {
            get {
                return Messages.ResourceManager.GetString("SentryMeasurementFailed", Messages.Culture);
            }
        }

        public static string SpindleMotorStartError {
            get {
                return Messages.ResourceManager.GetString("SpindleMotorStartError", Messages.Culture);
            }
        }

        public static string StartPos {
            get {
                return Messages.ResourceManager.GetString("StartPos", Messages.Culture);
            }
        }

        public static string StatusRunning {
            get {
                return Messages.ResourceManager.GetString("StatusRunning", Messages.Culture);
            }
        }

        public static string StatusStopped {
            get {
                return Messages.ResourceManager.GetString("StatusStopped", Messages.Culture);
            }
        }

        public static string StressTestIdleString {
            get {
                return Messages.ResourceManager.GetString("StressTestIdleString", Messages.Culture);
            }
        }

        public static string StressTestInitializationString {
            get {
                return Messages.ResourceManager.GetString("StressTestInitializationString", Messages.Culture);
            }
        }

        public static string StressTestPostInitializationString {
            get {
                return Messages.ResourceManager.GetString("StressTestPostInitializationString", Messages.Culture);
            }
        }

        public static string TeachingLineNotFound {
            get {
                return Messages.ResourceManager.GetString("TeachingLineNotFound", Messages.Culture);
            }
        }

        public static string TeachingLineWidth {
            get {
                return Messages.ResourceManager.GetString("TeachingLineWidth", Messages.Culture);
            }
        }

        public static string TeachingManualValueCaption {
            get {
                return Messages.ResourceManager.GetString("TeachingManualValueCaption", Messages.Culture);
            }
        }

        public static string TeachingManualValueTooLargeEnd {
            get {
                return Messages.ResourceManager.GetString("TeachingManualValueTooLargeEnd", Messages.Culture);
            }
        }

        public static string TeachingManualValueTooLargeStart {
            get {
                return Messages.ResourceManager.GetString("TeachingManualValueTooLargeStart", Messages.Culture);
            }
        }

        public static string TeachingUnknownOption {
            get {
                return Messages.ResourceManager.GetString("TeachingUnknownOption", Messages.Culture);
            }
        }

        public static string VacuumStartError {
            get {
                return Messages.ResourceManager.GetString("VacuumStartError", Messages.Culture);
            }
        }

        public static class MessageResource {
            public static string strEV_HostIfMsgErrorSendingMessageToPanelController {
                get {
                    return Messages.ResourceManager.GetString("strEV_HostIfMsgErrorSendingMessageToPanelController", Messages.Culture);
                }
            }
        }
    }
}
