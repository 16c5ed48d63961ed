/*
 * Builds, and where needed creates, the folders the program uses for settings, templates, example
 * data, help and licences, and names auto-save files after the current process. Most paths are
 * stacked: a Windows special folder or the startup folder, then
 * ApplicationInfo.ProductSubDirectory, then the config folder name for the config variants. Each
 * Get...ConfigPath method calls its matching profile method first, so the parent folder exists
 * before the config folder is created inside it. Folder names come from static fields set in the
 * static constructor, so every static member sees them. Auto-save names join a document name and a
 * process ID with " - ID_", and GetDocumentNameFromAutoSave splits them back into the same kind of
 * ID that GetGALDELIOProcessIDs and GetCurrentProcessID return.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.IO;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Diagnostics;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI.Common
{
    public class SettingsConfiguration
    {
        /// <summary>
        /// Bare file name with no folder; ATemplateFileName prefixes it, giving
        /// "TemplateSettingsCore.xml".
        /// </summary>
        public static string GlobalSettingsFileName
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return "SettingsCore.xml"; }
        }

        /// <summary>A template in the default configuration folder that replaces the global settings file at start (the replaced file is kept as .bak).</summary>
        public static string ATemplateFileName
        {
            get { return "Template" + GlobalSettingsFileName; }
        }
        
        /// <summary>
        /// Folder names filled once by the static constructor, so they are set before any static
        /// method that combines them runs.
        /// </summary>
        private static string myConfigDirectoryName;
        private static string myLogDirectoryName;
        private static string myTemplateFolderName;
        private static string myExampleDataFolderName;
        private static string myHelpPDFSubfolderName;
        private static string myHelpAIRSubfolderName;

        /// <summary>
        /// Appends the product folder to a base path; a null or empty base is returned unchanged
        /// rather than becoming a relative path.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private static string addProductSubDirectory(string thePath)
        {
            if (!string.IsNullOrEmpty(thePath))
                return Path.Combine(thePath, ApplicationInfo.ProductSubDirectory);
            return thePath;
        }

        /// <summary>
        /// Appends the config folder name. Like addProductSubDirectory, it passes a null or empty
        /// path through unchanged and never touches the disk.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private static string addConfigDirectory(string thePath)
        {
            if (!string.IsNullOrEmpty(thePath))
                thePath = Path.Combine(thePath, myConfigDirectoryName);
            
            return thePath;
        }
        
        /// <summary>
        /// Returns the product folder under the user's Documents folder and creates it if it is
        /// missing. Auto-save files and the copied example data are placed here.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static string GetUserDocumentsPath()
        {
            string theOwnDir = string.Empty;

            theOwnDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            theOwnDir = addProductSubDirectory(theOwnDir);
            if (!Directory.Exists(theOwnDir))
                Directory.CreateDirectory(theOwnDir);
            return theOwnDir;
        }

        /// <summary>
        /// Same pattern as GetUserDocumentsPath, but under the per-user local application data
        /// folder.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static string GetUserProfilePath()
        {
            string theOwnDir = string.Empty;
            
            theOwnDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            theOwnDir = addProductSubDirectory(theOwnDir);
            if (!Directory.Exists(theOwnDir))
                Directory.CreateDirectory(theOwnDir);
            return theOwnDir;
        }    
        
        /// <summary>
        /// Calls GetUserProfilePath first so the product folder exists, then creates the config
        /// folder inside it.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static string GetUserConfigPath()
        {
            string theOwnDir = string.Empty;

            theOwnDir = GetUserProfilePath();
            theOwnDir = addConfigDirectory(theOwnDir);

            if (!Directory.Exists(theOwnDir))
                Directory.CreateDirectory(theOwnDir);
            return theOwnDir;
        }

        /// <summary>
        /// Returns the machine-wide product folder under the common application data folder.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static string GetGlobalProfilePath()
        {
            string theOwnDir = string.Empty;

            theOwnDir = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            theOwnDir = addProductSubDirectory(theOwnDir);
            if (!Directory.Exists(theOwnDir))
            {
                Directory.CreateDirectory(theOwnDir);

                // Access rights are set only when the folder is newly created; a folder that
                // already exists keeps its current rights.
                var securityIdentifier = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);
                DirectorySecurity directorySecurity = Directory.GetAccessControl(theOwnDir);

                bool modified;
                // Grants the built-in Users group full control. ContainerInherit with
                // ObjectInherit passes the rule to subfolders and files, and InheritOnly keeps it
                // off the folder itself. A config folder created later by GetGlobalConfigPath
                // therefore inherits it.
                directorySecurity.ModifyAccessRule(
                    AccessControlModification.Add,
                    new FileSystemAccessRule(
                        securityIdentifier,
                        FileSystemRights.FullControl,
                        InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                        PropagationFlags.InheritOnly,
                        AccessControlType.Allow),
                    out modified);
                // The rule exists only in the in-memory security object until it is written back
                // here.
                Directory.SetAccessControl(theOwnDir, directorySecurity);
            }

            return theOwnDir;
        }

        /// <summary>
        /// Calling GetGlobalProfilePath first makes sure the parent folder exists and has its
        /// inheritable rule before the config folder is created.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static string GetGlobalConfigPath()
        {
            string theOwnDir = string.Empty;
            
            theOwnDir = GetGlobalProfilePath();
            theOwnDir = addConfigDirectory(theOwnDir);

            if (!Directory.Exists(theOwnDir))
                Directory.CreateDirectory(theOwnDir);
            return theOwnDir;
        }

        /// <summary>
        /// Unlike the user and global variants, this only builds the path beside the executable and
        /// creates no folder.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static string GetDefaultConfigPath()
        {
            return addConfigDirectory(Application.StartupPath);
        }

        /// <summary>
        /// Both source paths sit beside the executable and are only built, never created.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static string GetStandardTemplatesPath()
        {
            string theTemplateSourceDir = Path.Combine(Application.StartupPath, myTemplateFolderName);            
            return theTemplateSourceDir;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static string GetExampleDataSourcePath()
        {
            string theExampleDataSourceDir = Path.Combine(Application.StartupPath, myExampleDataFolderName);
            return theExampleDataSourceDir;
        }

        /// <summary>
        /// Target for the example data under the user's Documents product folder. Calling
        /// GetUserDocumentsPath creates that parent, but not the ExampleData folder itself.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static string GetExampleDataPath()
        {
            string theExampleDataDir = Path.Combine(GetUserDocumentsPath(), myExampleDataFolderName);
            return theExampleDataDir;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public SettingsConfiguration ()
        {
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static string GetHelpPDFSubFolderName ()
        {
            return myHelpPDFSubfolderName;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static string GetHelpAIRSubFolderName ()
        {
            return myHelpAIRSubfolderName;
        }

        /// <summary>
        /// Collects the IDs of every process whose name contains "GALDELIO". The match is
        /// case-sensitive and includes the current process.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static List<int> GetGALDELIOProcessIDs()
        {
            List<int> theIDs = new List<int>();
            
            String strProcessName = String.Empty;
            Process[] theProcesses = Process.GetProcesses();
            foreach (Process theProcess in theProcesses)
            {
                // Reading the name of some processes can throw, for example one that has already
                // exited; such processes are skipped instead of ending the scan.
                try
                {
                    strProcessName = theProcess.ProcessName;
                }
                catch
                {
                    continue;
                }

                if (!String.IsNullOrEmpty(strProcessName))
                {
                    if (strProcessName.Contains("GALDELIO"))
                        theIDs.Add(theProcess.Id);
                }
            }
            return theIDs;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static int GetCurrentProcessID()
        {
            return Process.GetCurrentProcess().Id;
        }

        /// <summary>
        /// Builds the auto-save path from a document name and the current process ID; no extension
        /// is added. For example, "Plan.xml" in process 4312 becomes "&lt;Documents&gt;\&lt;product
        /// folder&gt;\Plan - ID_4312".
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static string GetAutoSaveDocumentName(string theName)
        {
            theName = Path.GetFileNameWithoutExtension(theName);

            // A path with no file name part yields an empty name, so a fixed placeholder name is
            // used instead.
            if (string.IsNullOrEmpty(theName))
                theName = "$!%Temp";

            string theRealName = string.Format("{0} - ID_{1}", theName, Process.GetCurrentProcess().Id);
            return Path.Combine(GetUserDocumentsPath(), theRealName);
        }
        
        /// <summary>
        /// Only checks for the " - ID_" marker, so any name containing it counts as an auto-save
        /// name.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static bool IsAutoSaveDocument(string theName)
        {
            return theName.Contains(" - ID_");
        }
        
        /// <summary>
        /// Reverses GetAutoSaveDocumentName and returns the document name with the process ID.
        /// Trace for "Plan - ID_4312.xml": the extension is dropped, the marker is found at 4, and
        /// the text from 10 up to the end at 14 gives "4312", so the result is "Plan" with ID 4312.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static string GetDocumentNameFromAutoSave(string theFileName, out int theID)
        {
            theID = -1;
            string theName = Path.GetFileNameWithoutExtension(theFileName);

            if (IsAutoSaveDocument(theName))
            {
                int theStartIndex = theName.IndexOf(" - ID_");

                // A marker at index 0 would leave an empty name, so that case keeps the whole name
                // and the ID stays -1.
                if (theStartIndex > 0)
                {
                    int theEndIndex = theName.IndexOf(".", theStartIndex);
                    if (theEndIndex < 0)
                        theEndIndex = theName.Length;

                    // The 6 skips the length of " - ID_". The ID text runs from there to the next
                    // "." or to the end of the name.
                    string theIDStr = theName.Substring(theStartIndex + 6, theEndIndex - theStartIndex - 6);
                    // If the text is not a number, TryParse sets theID to 0 while the name is
                    // still shortened.
                    int.TryParse(theIDStr, out theID);
                    theName = theName.Substring(0, theStartIndex);
                }
            }

            return theName;
        }
        
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static string GetApplicationDir()
        {
            return Application.StartupPath;
        }
        
        /// <summary>
        /// The licences folder beside the executable; its existence is not checked.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static string GetApplicationLicences()
        {
            return Path.Combine(Application.StartupPath, "Licences");
        }

        /// <summary>
        /// Runs once before the first static member is used, so every path method sees these names.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        static SettingsConfiguration ()
        {
            myConfigDirectoryName = "ConfigWindows";
            myLogDirectoryName              = "Logs";
            myTemplateFolderName            = "Templates";
            myExampleDataFolderName         = "ExampleData";            
            myHelpPDFSubfolderName          = "HelpPDF";
            myHelpAIRSubfolderName          = "HelpAIR";
        }

        /// <summary>The folders the example data is offered from; the 2D base UI layer (029) fills it at start.</summary>
        public static string[] ExampleDataSourcePath { get; set; }
    }
}
