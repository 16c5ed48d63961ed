namespace GALDELIO.Pritalio.Machines.Calibration {
    using System;
    
    
    /// <summary>
    /// Texts of the set-up controller's machine commands.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class CommonStringLiterals {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal CommonStringLiterals() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GALDELIO.Pritalio.Machines.Calibration.CommonStringLiterals", typeof(CommonStringLiterals).Assembly);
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
        
        public static string AxisRangesMeasurementFailedText {
            get {
                return CommonStringLiterals.ResourceManager.GetString("AxisRangesMeasurementFailedText", CommonStringLiterals.Culture);
            }
        }

        public static string AxisRangesMeasurementNotStartedInformation {
            get {
                return CommonStringLiterals.ResourceManager.GetString("AxisRangesMeasurementNotStartedInformation", CommonStringLiterals.Culture);
            }
        }

        public static string AxisRangesMeasurementResultFormat {
            get {
                return CommonStringLiterals.ResourceManager.GetString("AxisRangesMeasurementResultFormat", CommonStringLiterals.Culture);
            }
        }

        public static string AxisRangesMeasurementSucceededText {
            get {
                return CommonStringLiterals.ResourceManager.GetString("AxisRangesMeasurementSucceededText", CommonStringLiterals.Culture);
            }
        }

        public static string AxisRangesNotAvailableInformation {
            get {
                return CommonStringLiterals.ResourceManager.GetString("AxisRangesNotAvailableInformation", CommonStringLiterals.Culture);
            }
        }

        public static string MachineCommandNotFoundFirstPartOfInformationMessage {
            get {
                return CommonStringLiterals.ResourceManager.GetString("MachineCommandNotFoundFirstPartOfInformationMessage", CommonStringLiterals.Culture);
            }
        }

        public static string OperationNotCompletedFirstPartOfServiceExceptionMessage {
            get {
                return CommonStringLiterals.ResourceManager.GetString("OperationNotCompletedFirstPartOfServiceExceptionMessage", CommonStringLiterals.Culture);
            }
        }

        public static string StartingOfMachineCommandFailedFirstPartOfInformation {
            get {
                return CommonStringLiterals.ResourceManager.GetString("StartingOfMachineCommandFailedFirstPartOfInformation", CommonStringLiterals.Culture);
            }
        }

        public static string StartingOfMachineCommandFailedLastPartOfInformation {
            get {
                return CommonStringLiterals.ResourceManager.GetString("StartingOfMachineCommandFailedLastPartOfInformation", CommonStringLiterals.Culture);
            }
        }

        public static string StepNotCanceledInformation {
            get {
                return CommonStringLiterals.ResourceManager.GetString("StepNotCanceledInformation", CommonStringLiterals.Culture);
            }
        }

        public static string Z2AxisRangeFormat {
            get {
                return CommonStringLiterals.ResourceManager.GetString("Z2AxisRangeFormat", CommonStringLiterals.Culture);
            }
        }
    }
}
