using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml.Serialization;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Machines.Pritalio.StateControlling.Messages;
using GALDELIO.Machines.Pritalio.UI;

namespace GALDELIO.Machines.Pritalio.SettingsManagement
{
  /// <summary>
  /// Static helpers that move a Settings instance between memory and XML files, with a
  /// ".BackUpFileExtension" backup beside the main file and a factory default directory as the last
  /// fallback.
  /// </summary>
  public static class SettingsReaderWriter
  {
    #region Methods - Main

    /// <summary>
    /// Loads the Settings from the hard disk.
    /// </summary>
    /// <param name="thePritalio"></param>
    /// <param name="theSettings"></param>
    /// <param name="theTryDefaultFile"></param>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Result LoadSettings(PritalioController thePritalio, ref Settings theSettings, bool theTryDefaultFile)
    {
      try
      {
        // Resolved before anything is loaded, so that later steps (backup name, error copies) work
        // on an absolute path even when the settings only carried a bare file name.
        String theLocation = getSettingsFileLocation(thePritalio, theSettings);
        bool loadedBackup = false;

        Result theResultLoading = loadFromFile(thePritalio, ref theSettings, theLocation);

        //If loading failed in the expected way, try if there is a backup file
        if (theResultLoading == Result.FILE_NOT_FOUND || theResultLoading == Result.SETTINGS_LOADING_FAILED)
        {
          // A missing main file is not an error worth keeping; only a file that exists but failed
          // to deserialize is copied away for analysis.
          if (theResultLoading != Result.FILE_NOT_FOUND)
          {
            //Something unexpected happened loading the settings. Remember this file for some kind of future analysis
            storeErrorFile(theLocation);
          }

          else
          {
            //The default file was not found. We need to tell this by result value
            loadedBackup = true;
          }

          //Try the backup.
          Result theResultBackup = loadBackup(thePritalio, ref theSettings); //The file name is handled in the function, - no need to give any path.

          //If no backup was found, see if there is a default file. This is expected to happen, if it loads.
          switch (theResultBackup)
          {
            // No backup on disk: fall through to the default settings, if allowed.
            case Result.FILE_NOT_FOUND:
              break;

            // The backup was loaded and has already been written back as the main file by
            // loadBackup, so there is nothing left to do here.
            case Result.NO_ERROR:
              return Result.NO_ERROR;

            // Any other backup result (declined by the user or unreadable) clears loadedBackup, so
            // the default question is asked instead of loading silently.
            default:
              loadedBackup = false;

              //Secure this settings file for analysis in the future.
              storeErrorFile(theLocation + Settings.BackUpFileExtension);
              break;
          }

          Result defaultResult;

          // With theTryDefaultFile false the caller gets the original failure result and
          // theSettings may still hold whatever the backup attempt left in it.
          if (theTryDefaultFile)
          {
            //Load the default settings. This also indicates that some files where not present or not proper, so create a new setting file for next time
            defaultResult = loadDefault(thePritalio, ref theSettings, loadedBackup);

            // Success at load the default settings.
            if (defaultResult == Result.NO_ERROR)
            {
              theResultLoading = defaultResult;
              // Writes the freshly loaded defaults to the normal settings location, so the next
              // start finds a proper main file.
              theSettings.SaveSettings();
            }

            //Report a faulty original setup settings file back. This is to decouple this from the loading of defaults.
            else
            {
              //If a new file exists it is already loaded correctly and this point is not reached.
              //We still want some job to be saved for checking it later.
              return theResultLoading;
            }
          }

          // Returns NO_ERROR only when the defaults were loaded; otherwise the original
          // FILE_NOT_FOUND or SETTINGS_LOADING_FAILED is reported.
          return theResultLoading;
        }

        //Loading successfull
        else
        {
          return theResultLoading;
        }
      }

      finally
      {
        // Runs on every exit path, including early returns and exceptions, so the tool library is
        // always synced with whatever settings ended up loaded.
        if (thePritalio.ToolController != null)
        {
          thePritalio.ToolController.SyncWithToolLibrary();
        }
      }
    }

    /// <summary>
    /// Stores a copy of the (erroneous) settings file in Settings_LoadingFailure subdirectory.
    /// </summary>
    /// <param name="theSettingFileLocation"></param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void storeErrorFile(String theSettingFileLocation)
    {
      // All failures are swallowed: keeping an error copy must never stop the loading sequence.
      try
      {
        #region If the source file exists, create a directory an copy it.

        //We only want to save errors in files that existed and are broken. Do not save it if it just was there to be used in case of an error. 
        if (File.Exists(theSettingFileLocation))
        {
          //Get Directory
          String theDirectory = Path.GetDirectoryName(theSettingFileLocation);

          theDirectory += @"\Settings_LoadingFailure";

          if (!Directory.Exists(theDirectory))
          {
            Directory.CreateDirectory(theDirectory);
          }

          // The copy is named after the date, hour and minute, so a second failure in the same
          // minute makes File.Copy throw and that copy is skipped silently.
          String newFile = String.Format(@"{0}\{1}_{2}{3}", theDirectory, Path.GetFileNameWithoutExtension(theSettingFileLocation), PritalioUtility.GetCurrentDateTime_Short(PritalioUtility.DateTimeStringMode.DateHourMinute), Path.GetExtension(theSettingFileLocation));

          File.Copy(theSettingFileLocation, newFile);
        }
        #endregion
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Does the job of taking a stream from the hard disk and converts it into a Settings instance.
    /// </summary>
    /// <param name="theLocation"></param>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static Result loadFromFile(PritalioController thePritalio, ref Settings theSettings, String theLocation)
    {
      // Checked before the try block, so a missing file gives FILE_NOT_FOUND and is never counted
      // as a broken file.
      if (!File.Exists(theLocation))
      {
        return Result.FILE_NOT_FOUND;
      }

      FileStream fs = null;

      try
      {
        Type settingsType = typeof(Settings);
        var Settings_Serializer = new XmlSerializer(settingsType);
        fs = new FileStream(theLocation, FileMode.Open);

        // Replaces the caller's instance through ref; on an exception the caller's reference keeps
        // its previous value.
        theSettings = (Settings)Settings_Serializer.Deserialize(fs);

        // SettingsFile and Pritalio are not taken from the XML; they are set here so later saving
        // and the logging below can rely on them.
        theSettings.SettingsFile = theLocation;

        theSettings.Pritalio = thePritalio;

        //Optional logging about loading the instance.
        #region Logging

        long lengthOfSettings = -1;

        if (fs != null)
        {
          lengthOfSettings = fs.Length;
        }

        if (thePritalio != null)
          thePritalio.EventsAndMessages.FireLogInfo(
            String.Format("Loaded : {0}, {1} ",
              theSettings.SettingsFile.Replace("{", "{{").Replace("}", "}}"),
              lengthOfSettings));

        #endregion

        //Check if we shall load any other stuff that is also saved by settings object
        #region Load dependent data that is saved in Settings. This is logically not the place for this functionality. It is just because of missing settings.

        verifySettings(thePritalio, ref theSettings);

        // Also loads milling depth data stored alongside the settings; this happens only when an
        // adjuster with a ramp exists.
        if (thePritalio.ToolController != null && thePritalio.ToolController.MillingDepthAdjuster != null)
        {
          if (thePritalio.ToolController.MillingDepthAdjuster.HasAdjusterRamp)
          {
            thePritalio.ToolController.MillingDepthAdjuster.LoadMillingDepthSettings();
          }
        }

        #endregion

        // This flag makes SaveSettings back up the current file before it overwrites it.
        theSettings.HasBeenSuccesfullyLoadedFromFile = true;

        return Result.NO_ERROR;
      }

      #region Unexpected exceptions, will hppen if xml is broken

      catch (Exception e)
      {
        string innerExceptionMessage = string.Empty;
        string innerExceptionMessageInner = string.Empty;

        if (e.InnerException != null)
        {
          innerExceptionMessage = e.InnerException.Message;
          if (e.InnerException.InnerException != null)
            innerExceptionMessageInner = "; " + e.InnerException.InnerException.Message;
        }

        String excString = string.Format("An exception occured when loading Settings: {0}; {1}; {2}{3}",
          e.GetType().ToString(), e.Message, innerExceptionMessage, innerExceptionMessageInner);

        // The exception text is built but not passed on; callers only see SETTINGS_LOADING_FAILED.
        return Result.SETTINGS_LOADING_FAILED;
      }
      #endregion
      finally //If the converion fails, we still have to close the stream.
      {
        // The stream is closed even when deserialization throws, so the file is not left locked
        // for the backup or default steps.
        if (fs != null)
        {
          fs.Close();
        }
      }
    }

    /// <summary>
    /// Verifications need to be done after loading. These are additional actions to what the xml serializer does.
    /// </summary>
    /// <param name="thePritalio"></param>
    /// <param name="theSettings"></param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void verifySettings(PritalioController thePritalio, ref Settings theSettings)
    {
      if (theSettings != null && thePritalio != null && theSettings.ToolHolderMagazine != null)
      {
        theSettings.ToolHolderMagazine.CheckValidity(thePritalio);
      }
    }

    /// <summary>
    /// Gets the location of the settins from file name and possibly initial pritalio file name.
    /// </summary>
    /// <param name="thePritalio"></param>
    /// <param name="theSettings"></param>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static String getSettingsFileLocation(PritalioController thePritalio, Settings theSettings)
    {
      String path;
      // With no settings instance or no file name yet, the controller's default file name is used.
      if (theSettings == null || String.IsNullOrEmpty(theSettings.SettingsFile))
      {
        // Get the path from the settings file name (path will be added if not defined by Entry executable)
        path = thePritalio.defaultSettingsFileName;
      }
      else
      {
        path = theSettings.SettingsFile;
      }
      thePritalio.AddPathInformation(ref path);

      // If AddPathInformation left the name without a directory, the file is taken to sit beside
      // the executable.
      if (String.IsNullOrEmpty(Path.GetDirectoryName(path)))
        path = Application.StartupPath + @"\" + Path.GetFileName(path);

      return path;
    }

    /// <summary>
    /// Tries to load the backup file of th current settings. Fails if none was saved yet.
    /// </summary>
    /// <param name="thePritalio"></param>
    /// <param name="theSettings"></param>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static Result loadBackup(PritalioController thePritalio, ref Settings theSettings)
    {
      // Remembered because loadFromFile sets SettingsFile to the backup path; it has to be
      // restored before saving so the backup does not overwrite itself.
      String originalFile = getSettingsFileLocation(thePritalio, theSettings);

      //This is the new file name for the backup
      String backupFile = originalFile + Settings.BackUpFileExtension;

      if (File.Exists(backupFile))
      {
        //Try to load this file, if not done since it is set as the file name.

        DialogResult result = thePritalio.EventsAndMessages.ExecuteMessageNeeded(thePritalio,
          MessageEventType.LoadSettingsFromBackup, InfoType.Question, MessageBoxButtons.YesNo);

        // The backup is only used with the user's consent; No gives OPERATION_ABORTED_BY_USER,
        // which the caller treats as a failed backup.
        if (result == DialogResult.Yes)
        {
          Result r = loadFromFile(thePritalio, ref theSettings, backupFile);

          if (r == Result.NO_ERROR)
          {
            //Restore the original setting as the file name.
            theSettings.SettingsFile = originalFile;

            //Save this backup file right of
            SaveSettings(theSettings);
          }

          return r;
        }

        //User chose not to load the backup.
        else
        {
          return Result.OPERATION_ABORTED_BY_USER;
        }

      }

      //No backup file exists
      else
      {
        return Result.FILE_NOT_FOUND;
      }
    }

    /// <summary>
    /// load the default setting and copy it to the Settings directory. In the original settings file name.
    /// </summary>
    /// <param name="thePritalio"></param>
    /// <param name="theSettings"></param>
    /// <param name="theIsSilent"></param>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static Result loadDefault(PritalioController thePritalio, ref Settings theSettings, bool theIsSilent)
    {
      // Only the file name of the current settings is used: the default file must have the same
      // name inside this directory.
      String defaultSettingsPath = thePritalio.PathToDefaultSettings;

      if (!Directory.Exists(defaultSettingsPath))
      {
        return Result.FILE_NOT_FOUND;
      }

      //Get the original file name.
      String originalFile = getSettingsFileLocation(thePritalio, theSettings);

      //Cut of the path, to get the pure file name.
      originalFile = Path.GetFileName(originalFile);

      String defaultFile = defaultSettingsPath + "\\" + originalFile;

      if (File.Exists(defaultFile))
      {
        //If the load occurs with the magic combination somewhere, it becomes silent
        DialogResult result = DialogResult.Yes;

        // theIsSilent is true when the main file was simply missing, so the defaults load without
        // asking.
        if (!theIsSilent)
        {
          //Ask the user if he wants to load the default settingsn
          result = thePritalio.EventsAndMessages.ExecuteMessageNeeded(thePritalio,
            MessageEventType.LoadDefaultSettings, InfoType.Question, MessageBoxButtons.YesNo);
        }

        if (result == DialogResult.Yes)
        {
          //Copy default settings to local directory, overwriting the possibly broken files
          CopyFileToSettingsDirectory(thePritalio, defaultSettingsPath, defaultFile);

          //Load again (this goes wrong, but no question or message has to be shown in this method.

          String settingsFileLocation = getSettingsFileLocation(thePritalio, theSettings);

          //Reload again.
          Result defaultSettingsLoadingResult = loadFromFile(thePritalio, ref theSettings, settingsFileLocation);

          if (defaultSettingsLoadingResult == Result.NO_ERROR)
          {
            // A default file that exists but fails to load comes out as SETTINGS_LOADING_FAILED
            // below, the same as a missing default file.
            return defaultSettingsLoadingResult;
          }
        }

        //User chose not to load the default. Indicate that  as a reason to exit the load method.
        else
        {
          return Result.OPERATION_ABORTED_BY_USER;
        }

      }

      //The default directory does not contain the default settings file
      return Result.SETTINGS_LOADING_FAILED;
    }

    #endregion

    #region Methods - Saving

    /// <summary>
    /// Save the settings that change in program.
    /// </summary>
    /// <param name="theSettings"></param>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Result SaveSettings(Settings theSettings)
    {
      // Returns INVALID_PARAM for null and does not throw.
      if (theSettings == null)
        return Result.INVALID_PARAM;

      Result theResult;
      FileStream fs = null;

      try
      {
        #region If no filename was specified so far, use the standard file anme

        // If no file name is set yet, one is made from the machine's short name, e.g. "Settings_"
        // + ShortMachineName + ".xml", or "Settings.xml" when there is no controller.
        if (String.IsNullOrEmpty(Path.GetFileName(theSettings.SettingsFile)))
        {
          //Do not use the default path with this, we are in runtime and do not care for not being able to save the file.

          if (theSettings.Pritalio != null)
          {
            theSettings.SettingsFile = String.Format("Settings_{0}.xml", theSettings.Pritalio.ShortMachineName);
          }
          else
          {
            theSettings.SettingsFile = @"Settings.xml";
          }
        }
        #endregion

        #region Create the absolute file path

        string theFileString = theSettings.SettingsFile;

        if (theSettings.Pritalio == null)
        {
          theFileString = Application.StartupPath + @"\" + Path.GetFileName(theFileString);
        }
        else
        {
          theSettings.Pritalio.AddPathInformation(ref theFileString);
        }
        #endregion

        #region Create the backup file.
        // Only a file that was really loaded or written before is backed up, so a broken file
        // never replaces a good backup.
        if (theSettings.HasBeenSuccesfullyLoadedFromFile)
        {
          backupSettingsFile(theFileString);
        }
        #endregion

        #region Save the file and indicate if it really has been succeded

        var theSerializer = new XmlSerializer(typeof(Settings));
        fs = new FileStream(theFileString, FileMode.Create);

        // The flag is false while writing; if Serialize throws, the half-written file will not be
        // backed up over the good backup on the next save.
        theSettings.HasBeenSuccesfullyLoadedFromFile = false;
        theSerializer.Serialize(fs, theSettings);
        fs.Close();
        theSettings.HasBeenSuccesfullyLoadedFromFile = true; //Saved successfully.

        #endregion

        theResult = Result.NO_ERROR;
      }
      catch (Exception)
      {
        theResult = Result.SETTINGS_SAVING_FAILED;
      }
      finally //If the converion fails, we still have to close the stream.
      {
        if (fs != null)
        {
          fs.Close();
        }
      }

      return theResult;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void backupSettingsFile(String theSettingsFileLocation)
    {
      try
      {
        #region If there is a settings file to store, store it with an additional suffix

        if (!String.IsNullOrEmpty(theSettingsFileLocation) && File.Exists(theSettingsFileLocation))
        {
          File.Copy(theSettingsFileLocation, theSettingsFileLocation + Settings.BackUpFileExtension, true);
        }
        #endregion
      }
      catch (Exception)
      {
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [Conditional("DEBUG")]
    private static void showExceptionMessageSaving(Exception theException, Settings theSettings)
    {
      String exceptionInfo = "An exception occured saving the Settings";

      if (theException != null)
      {
        exceptionInfo = String.Format(
          "Saving Settings to {0} failed. Exception Message: {1}.",
          theSettings.SettingsFile.Replace("{", "{{").Replace("}", "}}"),
          theException.Message);

        if (theException.InnerException != null)
        {
          exceptionInfo += String.Format(" Inner Exception: {0}", theException.InnerException.Message.Replace("{", "{{").Replace("}", "}}"));
        }
      }

      UIHelper.ShowServiceMessageBox(theSettings.Pritalio.ApplicationMainForm, exceptionInfo, "Exception while Save Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
    }

    /// <summary>
    /// Copies the given file from the given directory into the settings directory.
    /// If the file already exists there, a copy of it is kept in the "SettingsOverwritten" subdirectory.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [SuppressMessage("Microsoft.Security", "CA2129", Justification = "I'm not creating the assembly via string")]
    [SuppressMessage("Microsoft.Security", "CA5303", Justification = "Language is decided by registry")]
    internal static void CopyFileToSettingsDirectory(PritalioController thePritalio, String thePathToCopyFrom, String theFile)
    {
      String theFileString = Path.GetFileName(theFile);

      thePritalio.AddPathInformation(ref theFileString);

      String sourceFile = Path.GetFileName(theFile);

      if (!Path.IsPathRooted(sourceFile))
        sourceFile = thePathToCopyFrom + @"\" + sourceFile;

      try
      {
        if (File.Exists(sourceFile))
        {
          #region Backup of the file that we are also overwriting.

          if (File.Exists(theFileString))
          {
            string settingsOverWrittenDir = Path.GetDirectoryName(theFileString) + @"\SettingsOverwritten";

            if (!Directory.Exists(settingsOverWrittenDir))
              Directory.CreateDirectory(settingsOverWrittenDir);

            File.Copy(theFileString, string.Format(@"{0}\{1}_{2}{3}", settingsOverWrittenDir, Path.GetFileNameWithoutExtension(theFileString), PritalioUtility.GetCurrentDateTime_Short(PritalioUtility.DateTimeStringMode.FullDateAndTime), Path.GetExtension(theFileString)));
          }
        #endregion

          File.Copy(sourceFile, theFileString, true);
        }

        //Ownership has been changed to the user
        if (File.Exists(theFileString))
        {
          FileAttributes attributes = File.GetAttributes(theFileString);
          // Clears the read-only flag that the default copy may carry, so later saves can write
          // the file.
          File.SetAttributes(theFileString, attributes & ~FileAttributes.ReadOnly);
        }

      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Writes the current setting as settings in the default directory.
    /// </summary>
    /// <param name="thePritalio"></param>
    /// <param name="theSettings"></param>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Result SaveSettingsAsDefault(PritalioController thePritalio, Settings theSettings)
    {
      // Writes the settings without machine-specific data first; if that fails, the default
      // directory is not touched.
      Result res = saveCleanedSettingsForDefault(theSettings);
      if (res != Result.NO_ERROR)
      {
        return res;
      }

      //Get the path information of 
      string defaultSettingsPath = thePritalio.PathToDefaultSettings;

      if (Directory.Exists(defaultSettingsPath))
      {
        try
        {
          // An empty default directory is removed; one that holds files is renamed with a
          // "before_" timestamp suffix so the old defaults are kept.
          if (Directory.GetFiles(defaultSettingsPath).Length <= 0)
          {
            Directory.Delete(defaultSettingsPath);
          }
          else
          {
            Directory.Move(defaultSettingsPath, defaultSettingsPath + @"before_" + PritalioUtility.GetCurrentDateTime_Short(PritalioUtility.DateTimeStringMode.FullDateAndTime));
          }
        }
        catch (Exception)
        {
          UIHelper.ShowServiceMessageBox(thePritalio.InvokableForm, thePritalio.ApplicationMainForm,
              @"The directory to save to cannot be used.(E.g. it may already be in use). Please make sure it can be used and start the operation again.",
                "Error saving",
                MessageBoxButtons.OK,
                MessageBoxIcon.Error);

          // If the directory cannot be removed or renamed, nothing is copied, so the old defaults
          // are never mixed with new files.
          theSettings.SaveSettings();
          return Result.STOPPED_MANUALLY;
        }
      }

      Directory.CreateDirectory(defaultSettingsPath);
      defaultSettingsPath += @"\";

      //-------------------------------------------------------------
      //Copy the relevent file from Settings,
      //-------------------------------------------------------------

      #region List of files that are assumed to reside in the Settings directory and are names of interest

      List<String> filesToBeCopied = new List<String>();

      // Each name is reduced to its file name and resolved against the settings directory; missing
      // files and failed copies are skipped quietly.
      filesToBeCopied.Add(theSettings.SettingsFile);

      filesToBeCopied.Add(thePritalio.ShortMachineName + @".tls"); //Tool library.

      filesToBeCopied.Add(@"camera.ini");

      filesToBeCopied.Add(@"CamParams.txt");

      filesToBeCopied.Add(@"FidParams.txt");

      filesToBeCopied.Add(@"LineFinderParams.txt");

      filesToBeCopied.Add(@"CircleFinderParams.txt");

      if (thePritalio.ToolController != null && (thePritalio.ToolController.MillingDepthAdjuster != null))
      {
        filesToBeCopied.Add(theSettings.MillingDepthAdjusterFile);
      }

      #endregion

      //-------------------------------------------------------------
      //Copy the files.
      //-------------------------------------------------------------

      #region Iterate over the file list and try to copy all files to the default directory

      foreach (String file in filesToBeCopied)
      {
        var cleanedFileName = Path.GetFileName(file);
        thePritalio.AddPathInformation(ref cleanedFileName);

        try
        {
          if (File.Exists(cleanedFileName))
            File.Copy(cleanedFileName, defaultSettingsPath + Path.GetFileName(file), true);
        }
        catch (Exception)
        {
        }
      }
      #endregion

      // Saved again after the copies so that the local file has its machine-specific values back,
      // which saveCleanedSettingsForDefault restored in memory.
      theSettings.SaveSettings();

      return Result.NO_ERROR;
    }

    /// <summary>
    /// Removes settings that are not wanted when they are saved as default and saves them in that manner.
    /// </summary>
    /// <param name="theSettings"></param>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static Result saveCleanedSettingsForDefault(Settings theSettings)
    {
      #region Remove the first DataItem that the effective Settings bear. (state that tells that a unlock code has been taken)

      PritalioSettings_MachineSynchronization theRefMachineSynchronization = null;
      // A deep copy is made before slot 0 is cleared, so the live machine synchronization data can
      // be put back afterwards.
      PritalioSettings_MachineSynchronization.DeepCopy(theSettings.MachineSynchronization, ref theRefMachineSynchronization);

      theSettings.MachineSynchronization.SetData(0, String.Empty);
      #endregion

      #region Remove the Calibration Read stuff and the serial number

      String originCalibrationFile = theSettings.CalibrationFile;
      theSettings.CalibrationFile = String.Empty;

      bool originUseCalibrationFromFile = theSettings.UseCalibrationFromFile;
      theSettings.UseCalibrationFromFile = false;

      CalibrationReadState originCalibrationState = theSettings.CalibrationRead;
      theSettings.CalibrationRead = CalibrationReadState.Unknown;

      String serialNumber = theSettings.SerialNumber;
      theSettings.SerialNumber = String.Empty;

      var originLifeTime = theSettings.LifeTimeData;
      theSettings.LifeTimeData = null;

      var originConnectionData = theSettings.ConnectionInfo;
      theSettings.ConnectionInfo = null;
      #endregion

      // The finally block puts every removed value back even if saving throws, so the running
      // machine never keeps the cleaned values.
      try
      {
        Result theResult = theSettings.SaveSettings();
        return theResult;
      }
      finally
      {
        //Reinitialize settings.
        theSettings.MachineSynchronization = theRefMachineSynchronization;
        theSettings.CalibrationFile = originCalibrationFile;
        theSettings.UseCalibrationFromFile = originUseCalibrationFromFile;
        theSettings.CalibrationRead = originCalibrationState;
        theSettings.SerialNumber = serialNumber;
        theSettings.LifeTimeData = originLifeTime;
        theSettings.ConnectionInfo = originConnectionData;
      }
    }
    #endregion
  }
}
