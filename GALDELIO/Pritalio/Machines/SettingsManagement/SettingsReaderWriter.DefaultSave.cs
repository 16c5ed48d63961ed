/*
 * Exports the current settings as the new defaults. saveCleanedSettingsForDefault blanks the
 * machine-specific fields, writes the settings and restores the fields in a finally block. The
 * settings file written this way therefore holds the cleaned values. An existing default folder is
 * then moved aside under a time-stamped name, or deleted if it is empty. The folder is recreated
 * and the listed files are copied into it. The settings are then saved again, so the live file
 * gets the machine-specific values back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using GALDELIO.CPro2DBase.Machines.Common;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Pritalio.Machines.Auxiliaries.LifeTimeCounting;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.UI;

namespace GALDELIO.Pritalio.Machines.SettingsManagement
{
    /// <summary>
    /// Class for loading and saving Settings files in XML
    /// </summary>
    public static partial class SettingsReaderWriter
    {
        #region Public Functions

        #region Save Settings As Default

        /// <summary>
        /// Stores the cleaned settings and related files as the new default settings.
        /// </summary>
        /// <param name="thePritalio">The Pritalio</param>
        /// <param name="theSettings">The settings structure</param>
        /// <returns>result of the process</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Result SaveSettingsAsDefault(PritalioController thePritalio, Settings theSettings)
        {
            Result result = Result.NODATA;

            result = saveCleanedSettingsForDefault(theSettings);

            // On failure no folder has been moved or created yet, so the old defaults stay in
            // place.
            if (result != Result.SUCCESS) return result;

            String sourcePath = thePritalio.PathToDefaultSettings;

            // The old default folder always leaves its path. Non-empty folders are kept as a
            // backup and empty ones are simply removed, so CreateDirectory below starts from an
            // empty folder.
            if (Directory.Exists(sourcePath))
            {
                try
                {
                    if (Directory.GetFiles(sourcePath).Length > 0)
                    {
                        String backupDirectoryPath = sourcePath + "." + Machines2DUtility.GetCurrentDateTime_Short(Machines2DUtility.DateTimeStringMode.FullDateAndTime);
                        // The suffix holds the time to the second, so a second export on the same
                        // day keeps the earlier defaults in a folder of their own.
                        Directory.Move(sourcePath, backupDirectoryPath);
                    }
                    else
                        Directory.Delete(sourcePath);
                }
                catch (Exception)
                {
                    UIHelper.ShowServiceMessageBox(thePritalio.InvokableForm, thePritalio.ApplicationMainForm, "Could not delete the folder of the default settings.", "Settings-Folder", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // The live file still holds the cleaned values; the restored ones are written back.
                    theSettings.SaveSettings();
                    // The default folder is neither recreated nor filled in this case.
                    return Result.FAILED;
                }
            }

            Directory.CreateDirectory(sourcePath);
            // A trailing separator lets each bare file name be appended directly to form the
            // destination path.
            sourcePath += "\\";

            /*Copy the complete settings into the default settings folder*/
            List<string> fileSourcePathesList = new List<string>();
            // Only the file name of the settings file is used. It was just written with cleaned
            // values, so the default copy holds no serial number, calibration file, lifetime data
            // or connection info.
            fileSourcePathesList.Add(theSettings.SettingsFile);
            fileSourcePathesList.Add(thePritalio.ShortMachineName + ".xml");
            fileSourcePathesList.Add("ToolLibrary.xml");
            fileSourcePathesList.Add("Materials.xml");
            fileSourcePathesList.Add("Calibration.xml");
            fileSourcePathesList.Add("MachineData.xml");
            fileSourcePathesList.Add("Phases.xml");

            foreach (string filePath in fileSourcePathesList)
            {
                // Any directory part is dropped. AddPathInformation builds the source path from
                // the bare name, while the destination keeps the bare name inside the default
                // folder.
                string helper = Path.GetFileName(filePath);
                thePritalio.AddPathInformation(ref helper);
                try
                {
                    // Missing files are skipped, and copy errors are swallowed so that one failing
                    // file does not stop the rest.
                    if (File.Exists(helper))
                        File.Copy(helper, sourcePath + Path.GetFileName(filePath), true);

                }
                catch (Exception) { }
            }

            // Written after the copy, so the cleaned file in the default folder is not affected.
            theSettings.SaveSettings();

            // Returned even if some listed files were missing or failed to copy.
            return Result.SUCCESS;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static Result saveCleanedSettingsForDefault(object theSettings)
        {
            // Filled by DeepCopy through the ref argument. It holds a separate copy, because
            // SetData below changes the live object.
            PritalioSettings_MachineSynchronization machineSynchronization = null;

            string _calibrationFile;
            bool _useCalibrationFromFile;
            GALDELIO.CPro2DBase.Machines.Enumerations.CalibrationReadState _calibrationRead;
            string _serialNumber;
            LifeTimeCountingData _lifeTimeData;
            ConnectionDescription _connectionInfo;

            PritalioSettings_MachineSynchronization.DeepCopy(((Settings)theSettings).MachineSynchronization, ref machineSynchronization);// Safeguard the current value

            ((Settings)theSettings).MachineSynchronization.SetData(0, string.Empty, string.Empty);// clean up checksum of the axis synchronization partners

            // Each machine-specific value is stored in a local before it is blanked. The finally
            // block writes every one of them back.
            _calibrationFile = ((Settings)theSettings).Calibration.CalibrationFile;
            ((Settings)theSettings).Calibration.CalibrationFile = string.Empty;
            _useCalibrationFromFile = ((Settings)theSettings).Calibration.UseCalibrationFromFile;
            ((Settings)theSettings).Calibration.UseCalibrationFromFile = false;
            _calibrationRead = ((Settings)theSettings).Calibration.CalibrationRead;
            ((Settings)theSettings).Calibration.CalibrationRead = GALDELIO.CPro2DBase.Machines.Enumerations.CalibrationReadState.NOT_READ_YET;
            _serialNumber = ((Settings)theSettings).SerialNumber;
            ((Settings)theSettings).SerialNumber = "";
            _lifeTimeData = ((Settings)theSettings).LifeTimeData;
            ((Settings)theSettings).LifeTimeData = null;
            _connectionInfo = ((Settings)theSettings).ConnectionInfo;
            ((Settings)theSettings).ConnectionInfo = null;

            // The finally block restores the caller's object whether SaveSettings returns or
            // throws. Only the written file keeps the blanked values.
            try
            {
                Result result = ((Settings)theSettings).SaveSettings();

                return result;
            }
            finally
            {
                ((Settings)theSettings).MachineSynchronization = machineSynchronization;
                ((Settings)theSettings).Calibration.CalibrationFile = _calibrationFile;
                ((Settings)theSettings).Calibration.UseCalibrationFromFile = _useCalibrationFromFile;
                ((Settings)theSettings).Calibration.CalibrationRead = _calibrationRead;
                ((Settings)theSettings).SerialNumber = _serialNumber;
                ((Settings)theSettings).LifeTimeData = _lifeTimeData;
                ((Settings)theSettings).ConnectionInfo = _connectionInfo;
            }
        }
        #endregion Save Settings As Default

        #endregion Public Functions
    }
}
