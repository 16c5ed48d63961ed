/*
 * Writes calibration and correction texts held by this settings object to files and points the
 * controller's calibration and laser settings at them. syncCorrection handles laser offset, camera
 * offset, X and Y axis calibration, calibration adjustment, global-mark reference and finally the
 * main calibration, in that order, passing each non-empty text to syncOneCorrection, which writes
 * it and hands back the file name. Most failed writes return the error at once, so settings
 * changed by earlier steps stay applied and later steps are skipped; X and Y failures only switch
 * their use off. Both methods dereference m_Pritalio, so the Pritalio setter must have been called
 * first.
 */
using System;
using System.Text;
using System.IO;

using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.CPro2DBase.Machines.Enumerations;

using GALDELIO.Core;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.Pritalio.Machines.Auxiliaries.Laser;
using static GALDELIO.Pritalio.Machines.Auxiliaries.Laser.Beam_Pritalio;
using GALDELIO.Core.Utility.Maths;

namespace GALDELIO.Pritalio.Machines.SettingsManagement
{
#region class SettingsToWriteToMachine    
  /// <summary>
  /// Tuple for all kind of settings to be written to machine
  /// </summary>
  public partial class SettingsToWriteToMachine
  {

  #region methods
    /// <summary>
    /// synchronize all corrections
    /// </summary>
    /// <returns></returns>
    private Result syncCorrection()
    {
      // Each step's Result is cast to int, and any nonzero value is treated as failure.
      Result err;
      string calibFile;

      // Load laserOffset correction file
      if (!String.IsNullOrEmpty(this.LaserOffsetFileContent))
      {
        // On failure UseLaserOffsetGrid and its file path keep whatever values they had before
        // this call.
        if ((int)(err = syncOneCorrection(TranslationController.tr("LBL_Machine_Calibration_LaserOffset", this), TranslationController.tr("LBL_Machine_Calibration_LaserOffsetFile", this), this.m_LaserOffsetFileContent, out calibFile)) != 0)
        {
          return err;
        }
        m_Pritalio.PritalioSettings.Laser.UseLaserOffsetGrid = true;
        m_Pritalio.PritalioSettings.Laser.FileForLaserOffsetGrid = calibFile;
      }
      else
      {
        // Only the flag is cleared; FileForLaserOffsetGrid keeps its previous path.
        m_Pritalio.PritalioSettings.Laser.UseLaserOffsetGrid = false;
      }

      // Load camOffset correction file here
      if (!String.IsNullOrEmpty(this.CameraOffsetFileContent))
      {
        if ((int)(err = syncOneCorrection(TranslationController.tr("LBL_Machine_Calibration_CameraOffset", this), TranslationController.tr("LBL_Machine_Calibration_CameraOffsetFile", this), this.m_CameraOffsetFileContent, out calibFile)) != 0)
        {
          return err;
        }
        m_Pritalio.PritalioSettings.Calibration.UseCameraOffsetFile = true;
        m_Pritalio.PritalioSettings.Calibration.CameraOffsetFilePath = calibFile;
      }
      else
      {
        m_Pritalio.PritalioSettings.Calibration.UseCameraOffsetFile = false;
      }

      // X axis calibration, a failed sync only disables its use
      if (!String.IsNullOrEmpty(this.m_CalibX) && (int)syncOneCorrection(TranslationController.tr("LBL_Machine_Calibration_CalibX", this), TranslationController.tr("LBL_Machine_Calibration_CalibXFile", this), this.m_CalibX, out calibFile) == 0)
      {
        m_Pritalio.PritalioSettings.Calibration.UseCalibXFile = true;
        m_Pritalio.PritalioSettings.Calibration.CalibXFilePath = calibFile;
      }
      else
      {
        // Reached both for empty content and for a failed write; in the failed case
        // syncOneCorrection has already traced the error.
        m_Pritalio.PritalioSettings.Calibration.UseCalibXFile = false;
      }

      // Y axis calibration, a failed sync only disables its use
      if (!String.IsNullOrEmpty(this.m_CalibY) && (int)syncOneCorrection(TranslationController.tr("LBL_Machine_Calibration_CalibY", this), TranslationController.tr("LBL_Machine_Calibration_CalibYFile", this), this.m_CalibY, out calibFile) == 0)
      {
        m_Pritalio.PritalioSettings.Calibration.UseCalibYFile = true;
        m_Pritalio.PritalioSettings.Calibration.CalibYFilePath = calibFile;
      }
      else
      {
        m_Pritalio.PritalioSettings.Calibration.UseCalibYFile = false;
      }

      // calibration adjustment
      if (!String.IsNullOrEmpty(this.m_CalibrationAdjustment))
      {
        string fileEnding = TranslationController.tr("LBL_Machine_Calibration_CalibrationAdjustmentFile", this);
        // A stored file type replaces the translated default ending, so the written file gets that
        // ending instead.
        if (!String.IsNullOrEmpty(this.m_CalibrationAdjustmentFileType))
        {
          fileEnding = this.m_CalibrationAdjustmentFileType;
        }
        if ((int)(err = syncOneCorrection(TranslationController.tr("LBL_Machine_Calibration_CalibrationAdjustment", this), fileEnding, this.m_CalibrationAdjustment, out calibFile)) != 0)
        {
          return err;
        }
        m_Pritalio.PritalioSettings.Calibration.UseCalibrationAdjustmentFile = true;
        m_Pritalio.PritalioSettings.Calibration.CalibrationAdjustmentFilePath = calibFile;
      }
      else
      {
        m_Pritalio.PritalioSettings.Calibration.UseCalibrationAdjustmentFile = false;
      }

      // use global-mark reference calib
      if (!String.IsNullOrEmpty(this.m_GMReferenceCalib))
      {
        if ((int)(err = syncOneCorrection(TranslationController.tr("LBL_Machine_Calibration_GMReferenceCalib", this), TranslationController.tr("LBL_Machine_Calibration_GMReferenceCalibFile", this), m_GMReferenceCalib, out calibFile)) != 0)
        {
          return err;
        }
        // No Use flag exists for this correction; with empty content the previous path is left
        // unchanged.
        m_Pritalio.PritalioSettings.Calibration.GMReferenceCalibFilePath = calibFile;
      }

      // extrapolation beyond the calibrated points depends on the machine type
      Settings_Calibration.CalibExtrapolationMode extrapolationMode = Settings_Calibration.CalibExtrapolationMode.None;
      // Only S103 and S63 extrapolate; every other machine type uses None, in both the file and
      // no-file branches below.
      if (m_Pritalio.MachineType == PritalioTypes.S103 || m_Pritalio.MachineType == PritalioTypes.S63)
      {
        extrapolationMode = Settings_Calibration.CalibExtrapolationMode.Extrapolated;
      }

      // main calibration file
      if (!String.IsNullOrEmpty(this.m_CalibrationFileContent))
      {
        string fileEnding = TranslationController.tr("LBL_Machine_Calibration_CalibrationFile", this);
        if (!String.IsNullOrEmpty(this.m_CalibrationFileEnding))
        {
          fileEnding = this.m_CalibrationFileEnding;
        }
        if ((int)(err = syncOneCorrection(TranslationController.tr("LBL_Machine_Calibration_Calibration", this), fileEnding, this.m_CalibrationFileContent, out calibFile)) != 0)
        {
          return err;
        }
        m_Pritalio.PritalioSettings.Calibration.UseCalibrationFile = true;
        m_Pritalio.PritalioSettings.Calibration.CalibrationFilePath = calibFile;
        // Any comment from a previously loaded calibration is cleared so it cannot belong to the
        // new file.
        m_Pritalio.PritalioSettings.Calibration.CalibrationFileComment = String.Empty;

        // SynchronizeCorrection must run after the path and UseCalibrationFile are set, because it reads
        // them from PritalioSettings; ReadState becomes FileLoaded only when it returns zero.
        if ((int)(err = Settings_Calibration.SynchronizeCorrection(m_Pritalio, m_Pritalio.PritalioSettings, true, extrapolationMode)) != 0)
        {
          return err;
        }
        m_Pritalio.PritalioSettings.Calibration.ReadState = CalibrationReadState.FileLoaded;
      }
      else
      {
        // H100 and X60 skip the warning, but the no-file handling below still runs for them.
        if (m_Pritalio.MachineType != PritalioTypes.H100 && m_Pritalio.MachineType != PritalioTypes.X60)
        {
          System.Diagnostics.Trace.TraceWarning(String.Format(TranslationController.tr("WRN_Calib_NoCalibrationFile", this), this));
        }
        m_Pritalio.PritalioSettings.Calibration.UseCalibrationFile = false;

        // The result is not checked here, so ReadState becomes NoFile even if this synchronization
        // fails.
        Settings_Calibration.SynchronizeCorrection(m_Pritalio, m_Pritalio.PritalioSettings, true, extrapolationMode);
        m_Pritalio.PritalioSettings.Calibration.ReadState = CalibrationReadState.NoFile;
      }

      // done
      return 0;
    }

    /// <summary>
    /// synchronize one correction
    /// </summary>
    /// <returns></returns>
    private Result syncOneCorrection( String theCalibName, String theFileEnding, String theCalibrationFileContent, out String theCalibFileName)
    {
      // file belongs to Pritalio Controller
      StreamWriter sw = null;
      string tempPath = string.Empty;
      try
      {
        // The name combines a label, the correction name, the current time formatted with a
        // translated pattern, and the ending; the out value is this name before any path is added.
        theCalibFileName = m_Pritalio.GetTemporaryFileName(TranslationController.tr("LBL_Machine_Calibration_CalibX", this), theCalibName, DateTime.Now.ToString(TranslationController.tr("LBL_Machine_Calibration_FilenamePattern", this)), theFileEnding);
        tempPath = theCalibFileName;
        // Only the copy in tempPath gets the path information; the caller stores theCalibFileName
        // as returned above.
        m_Pritalio.AddPathInformation(ref tempPath);
        sw = new StreamWriter(tempPath);
        sw.Write(theCalibrationFileContent);
        // Closing inside the try lets errors raised while flushing reach the catch; the second
        // Close in finally does no harm because StreamWriter allows repeated Close calls.
        sw.Close();
      }
      catch (Exception e)
      {
        // tempPath is still empty if the failure happened before the name was built.
        System.Diagnostics.Trace.TraceError("{0} {1} {2}: {3}", TranslationController.tr("ERR_Calib", this), tempPath, TranslationController.tr("ERR_Machine_Calibration_PleaseNotify", this), e);
        theCalibFileName = String.Empty;
        // The two flags are combined, so the caller sees a nonzero value and, except for X and Y,
        // returns it unchanged.
        return Result.CalibrationCorrectionFileSync | Result.ErrorMachineHardware;
      }
      finally
      {
        if (sw != null)
        {
          sw.Close();
        }
      }
      // Zero is the success value that every caller checks for.
      return 0;
    }
  #endregion
  }
#endregion
}
