using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml.Serialization;

using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;
using GALDELIO.CPro2DBase.Machines.Common;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Pritalio.Machines.Auxiliaries.LifeTimeCounting;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.ToolControlling;
using GALDELIO.Pritalio.Machines.UI;

namespace GALDELIO.Pritalio.Machines.SettingsManagement
{
    /// <summary>
    /// Class for loading and saving Settings files in XML
    /// </summary>
    public static partial class SettingsReaderWriter
    {
        #region Public Functions

        /// <summary>
        /// Loads the .ssd file and stores it in the parameter
        /// </summary>
        /// <param name="thePritalio">The Pritalio controller</param>
        /// <param name="theSettings">The settings struct to store the values in</param>
        /// <param name="theTryDefaultFile">Whether the default settings are tried when main and backup file fail</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Result LoadSettings(PritalioController thePritalio, ref Settings theSettings, bool theTryDefaultFile)
        {
            // Stays true only while the main file was absent; a corrupt backup clears it, so the
            // user is then asked before the defaults are loaded.
            bool isDefaultLoadSettingsFile = false;

            try
            {
                // Resolved from theSettings before loading; loadFromFile replaces theSettings with
                // a new instance whose SettingsFile is this location.
                string loadSettingsLocation = getSettingsFileLocation(thePritalio, theSettings);

                Result resultLoadFile = loadFromFile(thePritalio, ref theSettings, loadSettingsLocation);
                Result resultBackUp = Result.NODATA;
                Result resultDefault = Result.NODATA;
                Result resultToReturn = resultLoadFile;

                // Any result other than NODATA or ERROR, including SUCCESS, ends the fallback
                // chain at once.
                if (resultLoadFile != Result.NODATA && resultLoadFile != Result.ERROR)
                    return resultToReturn;

                // A missing file is not an error and is not copied aside; only an unreadable
                // existing file is kept in the error folder.
                if (resultLoadFile == Result.NODATA)
                    isDefaultLoadSettingsFile = true;
                else
                    storeErrorFile(loadSettingsLocation);

                // A failed first load leaves the reference as it was passed in.
                resultBackUp = loadBackup(thePritalio, ref theSettings);
                if (resultBackUp == Result.SUCCESS)
                    return Result.SUCCESS;

                // CANCELED or ERROR from the backup lands here; only a missing backup keeps the
                // default load silent.
                if (resultBackUp != Result.NODATA)
                {
                    isDefaultLoadSettingsFile = false;
                    storeErrorFile(loadSettingsLocation + Settings.BackUpFileExtension);
                }

                if (theTryDefaultFile)
                {
                    resultDefault = loadDefault(thePritalio, ref theSettings, isDefaultLoadSettingsFile);

                    if (resultDefault == Result.SUCCESS)
                    {
                        resultToReturn = resultDefault;
                        // Writes the defaults straight to the main file so the next start finds a
                        // valid file.
                        theSettings.SaveSettings();
                    }
                }

                // If defaults were not tried or failed, the caller sees the result of the main
                // file, not of the backup or the defaults.
                return resultToReturn;
            }
            finally
            {
                // Runs on every exit path, including early returns and exceptions, so the tool
                // controller always syncs with whatever settings are now held.
                thePritalio.ToolController?.SyncWithToolLibrary();
            }
        }

        /// <summary>
        /// Copies a broken settings file aside for later inspection; any failure is ignored so the
        /// fallback chain goes on.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void storeErrorFile(string theSettingFileLocation)
        {
            try
            {
                if (File.Exists(theSettingFileLocation))
                {
                    // For example C:\Data\Machine.ssd is copied to
                    // C:\Data\Pritalio_ErrorFiles\Machine_<date>.ssd.
                    string errorFileLocation = Path.GetDirectoryName(theSettingFileLocation) + "\\Pritalio_ErrorFiles";

                    if (!Directory.Exists(errorFileLocation))
                    {
                        Directory.CreateDirectory(errorFileLocation);
                    }

                    // The date has only year, month and day, so a second error on the same day
                    // makes File.Copy throw (no overwrite) and the first copy is kept.
                    string errorFile = string.Format("{0}\\{1}_{2}{3}", errorFileLocation, Path.GetFileNameWithoutExtension(theSettingFileLocation),
                        Machines2DUtility.GetCurrentDateTime_Short(Machines2DUtility.DateTimeStringMode.Date), Path.GetExtension(theSettingFileLocation));

                    File.Copy(theSettingFileLocation, errorFile);
                }

            }
            catch (Exception) { }
        }

        /// <summary>
        /// loads the default settings into theSettings
        /// </summary>
        /// <param name="thePritalio">The Pritalio controller</param>
        /// <param name="theSettings">The settings struct to store the values in</param>
        /// <returns>result of the process</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Result GetDefaultSettings(PritalioController thePritalio, ref Settings theSettings)
        {
            // Callers may pass a null reference; a new instance is made only so that it can be
            // handed to loadFromFile.
            if (theSettings == null)
                theSettings = new Settings();
            // Only the file name of defaultSettingsFileName is used; any folder in it is replaced
            // by PathToDefaultSettings.
            String aPathOfMachineSpecDefaultSettingsFile = System.IO.Path.Combine(
                thePritalio.PathToDefaultSettings, Path.GetFileName(thePritalio.defaultSettingsFileName));

            var aResult = loadFromFile(thePritalio, ref theSettings, aPathOfMachineSpecDefaultSettingsFile);

            return aResult;
        }

        /// <summary>
        /// This function tries to load the settings from the specified file.
        /// </summary>
        /// <param name="thePritalio">The Pritalio controller</param>
        /// <param name="theSettings">The settings struct to load the values from</param>
        /// <param name="theLocation">Path to the saved settings</param>
        /// <returns>result of the load process</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Result loadFromFile(object thePritalio, ref Settings theSettings, object theLocation)
        {
            // NODATA is kept apart from ERROR so callers can tell a missing file from a corrupt
            // one.
            if (!File.Exists((string)theLocation))
                return Result.NODATA;

            FileStream readStream = null;
            try
            {
                /*Deserializing settings from xml file*/
                Type typeofSettings = typeof(Settings);
                XmlSerializer mySerializer = new XmlSerializer(typeofSettings);

                // FileMode.Open throws if the file vanished after the check above; that ends in
                // ERROR, not NODATA.
                readStream = new FileStream((string)theLocation, FileMode.Open);

                // theSettings is replaced only on success; on any exception the caller keeps the
                // instance it passed in.
                theSettings = (Settings)mySerializer.Deserialize(readStream);
                theSettings.SettingsFile = (string)theLocation;
                theSettings.Pritalio = (PritalioController)thePritalio;

                verifySettings(thePritalio, ref theSettings);

                // This flag tells SaveSettings that a good file exists on disk and is worth
                // backing up before it is overwritten.
                theSettings.HasBeenSuccesfullyLoadedFromFile = true;
                return Result.SUCCESS;
            }
            catch (Exception)
            {
            }
            finally
            {
                if (readStream is object)
                    readStream.Close();
            }
            // Any exception in deserialising or verifying is swallowed and reported only as ERROR.
            return Result.ERROR;
        }

        /// <summary>
        /// Check loaded configuration settings and correct wrong data
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void verifySettings(object thePritalio, ref Settings theSettings)
        {
            // Each null check skips verification instead of throwing, so a file without a tool
            // holder magazine still loads.
            if (thePritalio is object && theSettings is object && theSettings.ToolHolderMagazine is object)
                theSettings.ToolHolderMagazine.CheckValidity((PritalioController)thePritalio);
        }
            
        /// <summary>
        /// Gets the full name of the settings file including path. 
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string getSettingsFileLocation(object thePritalio, object theSettings)
        {
            string location;

            // A null or nameless settings object falls back to the controller's default file name.
            if (theSettings is null ||
                string.IsNullOrEmpty(((Settings)theSettings).SettingsFile))
            {
                // Use the default file name
                location = ((PritalioController)thePritalio).defaultSettingsFileName;
            }
            else
                // Use the file path specified in the Settings
                location = ((Settings)theSettings).SettingsFile;

            ((Machine2D)thePritalio).AddPathInformation(ref location);

            // Append file path
            if (string.IsNullOrEmpty(Path.GetDirectoryName(location)))
                location = System.Windows.Forms.Application.StartupPath + "\\" + Path.GetFileName(location);

            // A name without a folder after AddPathInformation is placed in the application
            // startup folder.
            return location;
        }
        
        /// <summary>
        /// Function to load the backup
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Result loadBackup(object thePritalio, ref Settings theSettings)
        {
            string loadSettingsLocation;
            string backFileLocation;

            DialogResult backupResult;

            // The same resolved location the main load used, also when theSettings is null or
            // holds only a bare file name.
            loadSettingsLocation = getSettingsFileLocation(thePritalio, theSettings);
            backFileLocation = loadSettingsLocation + Settings.BackUpFileExtension;

            if (File.Exists(backFileLocation))
            {
                // The user must agree before the backup replaces the main file.
                backupResult = ((PritalioController)thePritalio).EventsAndMessages.ExecuteMessageNeeded(thePritalio, MessageEventType.SETTINGS_MAIN_FILE_INVALID, InfoType.ERROR, MessageBoxButtons.YesNo);
            }
            else
            {
                return Result.NODATA;
            }

            // Any answer other than Yes counts as CANCELED, which LoadSettings treats like a
            // broken backup.
            if (backupResult != DialogResult.Yes)
                return Result.CANCELED;

            Result backupLoadResult;
            backupLoadResult = loadFromFile(thePritalio, ref theSettings, backFileLocation);
            if (backupLoadResult != Result.SUCCESS)
                return backupLoadResult;

            // Points the loaded settings back at the main file, not the backup, so the save below
            // repairs the main file; the broken main file is not copied over the good backup.
            theSettings.SettingsFile = loadSettingsLocation;
            theSettings.HasBeenSuccesfullyLoadedFromFile = false;
            SaveSettings(theSettings);

            return backupLoadResult;
        }

        /// <summary>
        /// Function to load the default settings
        /// </summary>
        /// <param name="thePritalio">The Pritalio controller</param>
        /// <param name="theSettings">The settings struct to store the values in</param>
        /// <param name="theIsSilent">If true, the user is not asked before loading</param>
        /// <returns>result of the load process</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Result loadDefault(object thePritalio, ref Settings theSettings, bool theIsSilent)
        {
            string pathToDefaultSettings;
            string nameOfDefaultSettings;
            string defaultDestinationSettings;

            DialogResult result = DialogResult.Yes;

            pathToDefaultSettings = ((PritalioController)thePritalio).PathToDefaultSettings;

            // A missing defaults folder gives NODATA, but a missing file inside it gives ERROR.
            if (!Directory.Exists(pathToDefaultSettings))
                return Result.NODATA;

            // The defaults are looked up under the same file name as the current settings file.
            string loadSettingsLocation = getSettingsFileLocation(thePritalio, theSettings);
            nameOfDefaultSettings = Path.GetFileName(loadSettingsLocation);
            defaultDestinationSettings = pathToDefaultSettings + "\\" + nameOfDefaultSettings;

            if (!File.Exists(defaultDestinationSettings))
                return Result.ERROR;

            if (!theIsSilent)
            {
                result = ((PritalioController)thePritalio).EventsAndMessages.ExecuteMessageNeeded(thePritalio, MessageEventType.SETTINGS_MAIN_AND_BACKUP_FILE_INVALID, InfoType.ERROR, MessageBoxButtons.YesNo);
            }

            // In silent mode result stays Yes, so the defaults load without a prompt.
            if (result != DialogResult.Yes)
                return Result.CANCELED;

            // The default file is first copied into the settings folder, with a dated copy of any
            // file it replaces, and is then loaded from there.
            CopyFileToSettingsDirectory((PritalioController)thePritalio, pathToDefaultSettings, defaultDestinationSettings);

            Result loadDefaultResult = Result.NODATA;
            loadDefaultResult = loadFromFile(thePritalio, ref theSettings, loadSettingsLocation);

            // Every failure, including NODATA, is reported as ERROR.
            if (loadDefaultResult != Result.SUCCESS)
                return Result.ERROR;

            return loadDefaultResult;
        }

        #endregion Public Functions

        #region Public Methods

        /// <summary>
        /// Writes an instance of the "Settings" structure into the ".ssd"-file.
        /// </summary>
        /// <param name="theSettings">Current pritalio settings</param>
        /// <returns>SUCCESS if saving has been successful</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Result SaveSettings(Settings theSettings)
        {
            // UNKNOWN, not WRITE_ERROR, marks a call with no settings at all.
            if (theSettings is null)
            {
                return Result.UNKNOWN;
            }

            FileStream writeStream = null;
            try
            {
                // With no file name yet, the name is built from the machine, e.g. short name
                // "S104" gives "S104.ssd".
                if (string.IsNullOrEmpty(Path.GetFileName(theSettings.SettingsFile)))
                {
                    if (theSettings.Pritalio is object)
                        theSettings.SettingsFile = string.Format("{0}.ssd", theSettings.Pritalio.ShortMachineName);
                    else
                        theSettings.SettingsFile = "Pritalio2D.ssd";
                }

                string fileLocation = theSettings.SettingsFile;

                // Check if machine is already initialized yet.
                // If the machine is not initialized yet, the file is stored in the startup folder.
                if (theSettings.Pritalio is null)
                    fileLocation = System.Windows.Forms.Application.StartupPath + "\\" + Path.GetFileName(fileLocation);
                else
                    ((Machine2D)theSettings.Pritalio).AddPathInformation(ref fileLocation);

                // Only a file that is known to have loaded cleanly is copied to the backup, so a
                // broken main file never overwrites a good backup.
                if (theSettings.HasBeenSuccesfullyLoadedFromFile)
                    backupSettingsFile(fileLocation);

                XmlSerializer mySerializer = new XmlSerializer(typeof(Settings));
                // FileMode.Create truncates the file at once; the copy made above is what stays if
                // serialising fails.
                writeStream = new FileStream(fileLocation, FileMode.Create);
                // Because this will change the checksum...
                theSettings.HasBeenSuccesfullyLoadedFromFile = false;
                mySerializer.Serialize(writeStream, theSettings);

                writeStream.Close();

                // If Serialize throws, the flag stays false, so the next save will not copy the
                // now-suspect file over the backup.
                theSettings.HasBeenSuccesfullyLoadedFromFile = true; // ... and now it can change back. 
                return Result.SUCCESS;
            }
            catch (Exception exc)
            {
                // Compiled only in DEBUG builds; in release the failure is seen only through
                // WRITE_ERROR.
                showExceptionMessageSaving(exc, theSettings);
            }
            finally
            {
                if (writeStream is object)
                    writeStream.Close();
            }
            return Result.WRITE_ERROR;
        }

        /// <summary>
        /// function to backup the settings
        /// </summary>
        /// <param name="theSettingsFileLocation">Path and name to the current settings file</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void backupSettingsFile(string theSettingsFileLocation)
        {
            try
            {
                if (!string.IsNullOrEmpty(theSettingsFileLocation) && File.Exists(theSettingsFileLocation))
                {
                    // Overwrites the previous backup, so only one backup generation is kept.
                    File.Copy(theSettingsFileLocation, theSettingsFileLocation + Settings.BackUpFileExtension, true);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Shows a message box about a failed save if Debug directive is set.
        /// </summary>
        /// <param name="theException">Expected Exception</param>
        /// <param name="theSettings">The Settings class, used for the file name and the main form</param>
        [Conditional("DEBUG")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void showExceptionMessageSaving(object theException, object theSettings)
        {
            // Reads SettingsFile and Pritalio without null checks.
            string errorString = "Error while saving settings!";

            if (theException is object)
            {
                errorString = string.Format("Error while saving settings to {0}:\r\n{1}",
                    ((Settings)theSettings).SettingsFile.Replace("\r", " ").Replace("\n", " "),
                    ((Exception)theException).Message);

                if (((Exception)theException).InnerException is object)
                    errorString += string.Format("\r\nInnerException: {0}",
                        ((Exception)theException).InnerException.Message.Replace("\r", " ").Replace("\n", " "));
            }
            // Only DEBUG builds call this method, so release builds never show this message box.
            UIHelper.ShowServiceMessageBox(((Settings)theSettings).Pritalio.ApplicationMainForm, errorString, "Save Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Copies a file of the given name from thePathToCopyFrom into the machine's settings
        /// folder; all errors are swallowed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CopyFileToSettingsDirectory(PritalioController thePritalio, string thePathToCopyFrom, string theFile)
        {
            string file = Path.GetFileName(theFile);

            thePritalio.AddPathInformation(ref file);

            // Only the file name is kept, so it is never rooted and the source is always
            // thePathToCopyFrom plus that name.
            string sourceFile = Path.GetFileName(theFile);
            if (!Path.IsPathRooted(sourceFile))
                sourceFile = thePathToCopyFrom + @"\" + sourceFile;

            try
            {
                if (File.Exists(sourceFile))
                {
                    // A file that is about to be replaced is first copied into a Backup subfolder
                    // with a date-and-time stamp.
                    if (File.Exists(file))
                    {
                        // Keep a dated copy of the file that is replaced
                        string backupDirectory = Path.GetDirectoryName(file) + "\\Backup";
                        if (!Directory.Exists(backupDirectory))
                            Directory.CreateDirectory(backupDirectory);

                        File.Copy(file, string.Format("{0}\\{1}_{2}{3}", backupDirectory, Path.GetFileNameWithoutExtension(file),
                            Machines2DUtility.GetCurrentDateTime_Short(Machines2DUtility.DateTimeStringMode.FullDateAndTime), Path.GetExtension(file)));
                    }
                    // The source file overwrites the target even when the target is read-only, and
                    // is then made writable.
                    File.Copy(sourceFile, file, true);
                }

                // Runs even when no source existed, so an existing settings file is always left
                // writable for later saves.
                if (File.Exists(file))
                {
                    FileAttributes fileAttribute = File.GetAttributes(file);
                    // Remove readonly
                    File.SetAttributes(file, fileAttribute & ~FileAttributes.ReadOnly);
                }
            }
            catch (Exception) { }
        }

        #endregion Public Methods
    }
}
