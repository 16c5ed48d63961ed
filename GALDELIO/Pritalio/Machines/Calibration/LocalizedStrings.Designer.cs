namespace GALDELIO.Pritalio.Machines.Calibration {
    using System;
    
    
    /// <summary>
    /// Texts of the set-up controller and the backlash test dialog.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class LocalizedStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal LocalizedStrings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GALDELIO.Pritalio.Machines.Calibration.LocalizedStrings", typeof(LocalizedStrings).Assembly);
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
        
        public static string MachineSetUpController_ErrorWhileSettingUpTheMachine {
            get {
                return LocalizedStrings.ResourceManager.GetString("MachineSetUpController_ErrorWhileSettingUpTheMachine", LocalizedStrings.Culture);
            }
        }

        public static string MachineSetUpController_MSUC {
            get {
                return LocalizedStrings.ResourceManager.GetString("MachineSetUpController_MSUC", LocalizedStrings.Culture);
            }
        }

        public static string MachineSetUpController_PleaseFinishTheCurrentActionBeforeYouProceedWithTheNextOne {
            get {
                return LocalizedStrings.ResourceManager.GetString("MachineSetUpController_PleaseFinishTheCurrentActionBeforeYouProceedWithTheNextOne", LocalizedStrings.Culture);
            }
        }

        public static string MachineSetUpController_TakingActionDIBExecuteClampChange2 {
            get {
                return LocalizedStrings.ResourceManager.GetString("MachineSetUpController_TakingActionDIBExecuteClampChange2", LocalizedStrings.Culture);
            }
        }

        public static string MachineSetUpController_TakingAction_0 {
            get {
                return LocalizedStrings.ResourceManager.GetString("MachineSetUpController_TakingAction_0", LocalizedStrings.Culture);
            }
        }

        public static string MachineSetUpController_UnableToSetSetUpStep0To1 {
            get {
                return LocalizedStrings.ResourceManager.GetString("MachineSetUpController_UnableToSetSetUpStep0To1", LocalizedStrings.Culture);
            }
        }

        public static class Language {
            public static class BacklashTestDialog {
                public static class SpecialWarnings {
                    public static string STR_DiscardChangedBacklashSettings {
                        get {
                            return LocalizedStrings.ResourceManager.GetString("STR_DiscardChangedBacklashSettings", LocalizedStrings.Culture);
                        }
                    }

                    public static string STR_DoYouReallyWantToQuit {
                        get {
                            return LocalizedStrings.ResourceManager.GetString("STR_DoYouReallyWantToQuit", LocalizedStrings.Culture);
                        }
                    }

                    public static string STR_PleaseConfirm {
                        get {
                            return LocalizedStrings.ResourceManager.GetString("STR_PleaseConfirm", LocalizedStrings.Culture);
                        }
                    }

                    public static string STR_PleaseMakeSureThatTheMachineCanMillThe20mmSquareLine {
                        get {
                            return LocalizedStrings.ResourceManager.GetString("STR_PleaseMakeSureThatTheMachineCanMillThe20mmSquareLine", LocalizedStrings.Culture);
                        }
                    }

                    public static string STR_PleaseMillTheMarkFirst {
                        get {
                            return LocalizedStrings.ResourceManager.GetString("STR_PleaseMillTheMarkFirst", LocalizedStrings.Culture);
                        }
                    }

                    public static string STR_PleaseSetTheBacklashValueInPageStep3StepAndRepeatThisStep {
                        get {
                            return LocalizedStrings.ResourceManager.GetString("STR_PleaseSetTheBacklashValueInPageStep3StepAndRepeatThisStep", LocalizedStrings.Culture);
                        }
                    }

                    public static string STR_SettingSynchronizationFailed {
                        get {
                            return LocalizedStrings.ResourceManager.GetString("STR_SettingSynchronizationFailed", LocalizedStrings.Culture);
                        }
                    }

                    public static string STR_StartingPositionIsSet {
                        get {
                            return LocalizedStrings.ResourceManager.GetString("STR_StartingPositionIsSet", LocalizedStrings.Culture);
                        }
                    }

                    public static string STR_Warning {
                        get {
                            return LocalizedStrings.ResourceManager.GetString("STR_Warning", LocalizedStrings.Culture);
                        }
                    }
                }
            }
        }
    }
}
