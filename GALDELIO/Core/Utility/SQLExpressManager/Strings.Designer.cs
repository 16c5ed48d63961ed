namespace GALDELIO.Core.Utility.SQLExpressManager {
    using System;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Strings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GALDELIO.Core.Utility.SQLExpressManager.Strings", typeof(Strings).Assembly);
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

        internal static string GetString(string theName) {
            return ResourceManager.GetString(theName, resourceCulture);
        }

        internal static string AlterTableSet {
            get {
                return ResourceManager.GetString("AlterTableSet", resourceCulture);
            }
        }

        internal static string CreateDataBasePath {
            get {
                return ResourceManager.GetString("CreateDataBasePath", resourceCulture);
            }
        }

        internal static string CreateDatabasePart2 {
            get {
                return ResourceManager.GetString("CreateDatabasePart2", resourceCulture);
            }
        }

        internal static string CreateDatabasePart4 {
            get {
                return ResourceManager.GetString("CreateDatabasePart4", resourceCulture);
            }
        }

        internal static string CreateTable {
            get {
                return ResourceManager.GetString("CreateTable", resourceCulture);
            }
        }

        internal static string DataBaseCannotBeCreated {
            get {
                return ResourceManager.GetString("DataBaseCannotBeCreated", resourceCulture);
            }
        }

        internal static string DataBaseError {
            get {
                return ResourceManager.GetString("DataBaseError", resourceCulture);
            }
        }

        internal static string DataBaseErrorOccurredCheckYourDatabase {
            get {
                return ResourceManager.GetString("DataBaseErrorOccurredCheckYourDatabase", resourceCulture);
            }
        }

        internal static string DataBaseErrorOccurredWhileCheckingDatabase {
            get {
                return ResourceManager.GetString("DataBaseErrorOccurredWhileCheckingDatabase", resourceCulture);
            }
        }

        internal static string DataBaseErrorOccurredWhileCheckingDatabaseTablen {
            get {
                return ResourceManager.GetString("DataBaseErrorOccurredWhileCheckingDatabaseTablen", resourceCulture);
            }
        }

        internal static string DataBaseErrorOccurredWhileDatabaseCouldNotBeCreated {
            get {
                return ResourceManager.GetString("DataBaseErrorOccurredWhileDatabaseCouldNotBeCreated", resourceCulture);
            }
        }

        internal static string DataBaseErrorOccurredWhileDatabaseDirectoryCouldNotBeCreated {
            get {
                return ResourceManager.GetString("DataBaseErrorOccurredWhileDatabaseDirectoryCouldNotBeCreated", resourceCulture);
            }
        }

        internal static string DataBaseErrorOccurredWhileTableContentCouldNotBeAccessed {
            get {
                return ResourceManager.GetString("DataBaseErrorOccurredWhileTableContentCouldNotBeAccessed", resourceCulture);
            }
        }

        internal static string DataBaseErrorOccurredWhileTableContentCouldNotBeDeleted {
            get {
                return ResourceManager.GetString("DataBaseErrorOccurredWhileTableContentCouldNotBeDeleted", resourceCulture);
            }
        }

        internal static string DataBaseErrorOccurredWhithDatabaseTableFieldener {
            get {
                return ResourceManager.GetString("DataBaseErrorOccurredWhithDatabaseTableFieldener", resourceCulture);
            }
        }

        internal static string DataBaseErrorOccurred_ButVersionCouldNotBeRetrieved {
            get {
                return ResourceManager.GetString("DataBaseErrorOccurred_ButVersionCouldNotBeRetrieved", resourceCulture);
            }
        }

        internal static string DeleteDatabaseCommand {
            get {
                return ResourceManager.GetString("DeleteDatabaseCommand", resourceCulture);
            }
        }

        internal static string DoubleType {
            get {
                return ResourceManager.GetString("DoubleType", resourceCulture);
            }
        }

        internal static string ErrorOccurredWhileDatabaseTableCouldNotBeCreated {
            get {
                return ResourceManager.GetString("ErrorOccurredWhileDatabaseTableCouldNotBeCreated", resourceCulture);
            }
        }

        internal static string ExceptionWhileTryingTostoreItemTo {
            get {
                return ResourceManager.GetString("ExceptionWhileTryingTostoreItemTo", resourceCulture);
            }
        }

        internal static string IntType {
            get {
                return ResourceManager.GetString("IntType", resourceCulture);
            }
        }

        internal static string PrimaryKeyName {
            get {
                return ResourceManager.GetString("PrimaryKeyName", resourceCulture);
            }
        }

        internal static string SelectFrom {
            get {
                return ResourceManager.GetString("SelectFrom", resourceCulture);
            }
        }

        internal static string SelectNameFromSysColumns {
            get {
                return ResourceManager.GetString("SelectNameFromSysColumns", resourceCulture);
            }
        }

        internal static string SelectNameFromSysObjects {
            get {
                return ResourceManager.GetString("SelectNameFromSysObjects", resourceCulture);
            }
        }

        internal static string VarcharType {
            get {
                return ResourceManager.GetString("VarcharType", resourceCulture);
            }
        }

        internal static string forAttachRebuildLog {
            get {
                return ResourceManager.GetString("forAttachRebuildLog", resourceCulture);
            }
        }

        internal static string onDirAgain {
            get {
                return ResourceManager.GetString("onDirAgain", resourceCulture);
            }
        }

        internal static string withRebuildLog {
            get {
                return ResourceManager.GetString("withRebuildLog", resourceCulture);
            }
        }
    }
}
