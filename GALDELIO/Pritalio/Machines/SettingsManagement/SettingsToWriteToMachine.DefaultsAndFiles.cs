/*
 * Builds the settings that are written to a machine: it resets the fields to start values, copies
 * tool-exchange data from a tool controller, and loads the text of the calibration, laser-offset
 * and camera-offset files into string fields. Each file reader checks that m_Pritalio, its
 * Settings and the configured path are present. It expands the path in a local copy through
 * AddPathInformation and hands it to readFileContent, which returns the whole text and the
 * extension. A missing configuration or a failed read leaves the content as an empty string rather
 * than throwing.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml.Serialization;

using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines.ToolControlling;
using GALDELIO.Core.MotionIO;


#endregion

namespace GALDELIO.Pritalio.Machines.SettingsManagement
{
  public partial class SettingsToWriteToMachine
  {
    #region methods

    /// <summary>
    /// Sets the fields to start values: many numeric fields become -1, the Specified flags become
    /// false, point and list fields become null or a new Point2D, and file-content fields become
    /// empty strings.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void initWithDefaultValues()
    {
      m_Checksum = 0;
      m_UsePneumaticPressure = false;
      m_BacklashX_mm = -1;
      m_LaserOffset_mm = new Point2D();
      m_LaserOffset_mmSpecified = false;
      m_ToolExchangeOffsetForDrillingTools_mmSpecified = false;
      m_ToolExchangeOffsetForDrillingTools_mm = 0;
      m_CalibrationFactor_mm_px = -1;
      m_UsePneumaticPressureSpecified = false;
      m_MillingDepthAdjustingVelocityZ_mm_s = -1;
      m_MaxZ2_mm = -1;
      m_MaxAxisAccelerationZ_m_s = -1;
      m_LSCYPosition_mm = -1;
      m_CameraFocusDistanceToSurface25D_mm = 0;
      m_ToolMagazineChangeHeight = -1;
      m_CalibrationFactorXY_mm_px = null;
      m_CameraOffset_mm = new Point2D();
      m_CameraOffset_mmSpecified = false;
      m_TimeToStabilize_ms = 0;
      m_TimeToStabilizeLaser_ms = 0;
      // A fresh array of four zeros, so the length is always 4 after a reset.
      m_LaserMillingTimes_ms = new double[4];
      m_PausePosition_mm = null;
      m_CalibrationFileContent = string.Empty;
      m_CalibrationAdjustment = string.Empty;
      m_CalibrationAdjustmentFileType = string.Empty;
      m_CalibrationFileEnding = string.Empty;
      m_MaxAxisAccelerationXY_m_s = -1;
      m_WorkingArea_WithVacuumTable_mm = null;
      m_WorkingArea_NoVacuumTable_mm = null;
      m_CameraCalibAngle = null;
      m_BacklashY_mm = -1;
      m_CamType = default(CameraType);
      m_BacklashZ_mm = -1;
      m_TableHeightLevel_mm = -1;
      m_MaxRotation_rpm = -1;
      m_MaxLSCDeviation_mm = 0.07;
      m_EnableLSC = false;
      m_ToolMagazineMaxChangeHeight = -1;
      // Tool-related fields are cleared by the same helper whose fields
      // initValuesFromToolController fills.
      initToolControllerValuesWithDefaultValues();
      m_LensType = default(CameraLensType);
      m_GMReferenceCalib = String.Empty;
      m_UseSpindleSwitchOffWait = false;
      m_ToolExchangeWithAdjustment_OffsetForDrillingTools_mmSpecified = false;
      m_ToolExchangeWithAdjustment_OffsetForDrillingTools_mm = 0;
      m_ToolExchangeWithAdjustment_OffsetForRefHoleTools_mmSpecified = false;
      m_ToolExchangeWithAdjustment_OffsetForRefHoleTools_mm = 0;
      m_ToolExchangeOffsetForRefHoleTools_mmSpecified = false;
      m_ToolExchangeOffsetForRefHoleTools_mm = 0;
      m_UsedCameraTeachPosition_mm = null;
      m_ToolExchangePositionForMainClamp_mm = null;
      m_ToolExchangePositionForAuxiliaryClamp_mm = null;
      m_SoftFrame_mm = null;
      m_LaserOffsetFileContent = string.Empty;
      m_CameraOffsetFileContent = string.Empty;
      m_SoftwareVersion = string.Empty;
    }
    /// <summary>
    /// Nulls the milling width configuration and exchange position list and sets the count to 0,
    /// matching the no-magazine state.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void initToolControllerValuesWithDefaultValues()
    {
      m_MillingWidthConfiguration = null;
      m_ToolExchangePositionsCount = 0;
      m_ToolExchangePositions = null;
    }
    
    /// <summary>
    /// The controller, its Pritalio and its PritalioSettings must be non-null, or the first line
    /// throws a NullReferenceException.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void initValuesFromToolController(GALDELIO.Pritalio.Machines.ToolControlling.ToolController theToolController)
    {
      m_ToolDepthSensor = theToolController.Pritalio.PritalioSettings.ToolDepthSensor;
      // A null adjuster configuration leaves m_MillingWidthConfiguration unchanged, so it keeps
      // its reset value of null or whatever an earlier call stored.
      if (theToolController.Pritalio.PritalioSettings.MillingWidthAdjusterConfig != null)
        m_MillingWidthConfiguration = theToolController.Pritalio.PritalioSettings.MillingWidthAdjusterConfig;
      // A missing magazine gives a null list and count 0, never an empty list, so readers must check for
      // null.
      if (theToolController.ToolHolderMagazine != null)
      {
        // The count is stored alongside the list and equals the number of positions copied, for
        // example 6 for a six-slot magazine.
        m_ToolExchangePositionsCount = theToolController.ToolHolderMagazine.Count;
        m_ToolExchangePositions = new List<Point2D>(theToolController.ToolHolderMagazine.Count);
        // The magazine is addressed 1-based, so the loop runs from 1 to Count
        // inclusive; starting at 0 would shift every position and lose the last one.
        for (int i = 1; i <= theToolController.ToolHolderMagazine.Count; i++)
        {
          m_ToolExchangePositions.Add(theToolController.ToolHolderMagazine[i].Position);
        }
      }
      else
      {
        m_ToolExchangePositions = null;
        m_ToolExchangePositionsCount = 0;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void readCameraOffsetFile()
    {
      // The Calibration object itself is not null-checked, only the chain above it and the path
      // string.
      if (m_Pritalio != null && m_Pritalio.Settings != null && !String.IsNullOrEmpty(m_Pritalio.Settings.Calibration.CameraOffsetFilePath))
      {
        String tempFileFullName = m_Pritalio.Settings.Calibration.CameraOffsetFilePath;
        // AddPathInformation rewrites the path through ref, so it works on a local copy and the
        // configured value in Settings stays as set.
        m_Pritalio.AddPathInformation(ref tempFileFullName);
        string theCameraOffsetFileEnding;
        // Only the text is kept; the extension output is discarded.
        readFileContent(ref tempFileFullName, out m_CameraOffsetFileContent, out theCameraOffsetFileEnding);
      }
      else
      {
        m_CameraOffsetFileContent = String.Empty;
      }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void readLaserOffsetFile()
    {
      // Any missing link in the chain clears the content and returns before a path is built.
      if (m_Pritalio == null || m_Pritalio.Settings == null || String.IsNullOrEmpty(m_Pritalio.Settings.Laser.FileForLaserOffsetGrid))
      {
        m_LaserOffsetFileContent = String.Empty;
        return;
      }
      if (m_Pritalio != null && m_Pritalio.Settings != null && (!String.IsNullOrEmpty(m_Pritalio.Settings.Laser.FileForLaserOffsetGrid)))
      {
        String tempFileFullName = m_Pritalio.Settings.Laser.FileForLaserOffsetGrid;
        m_Pritalio.AddPathInformation(ref tempFileFullName);
        string ending;
        readFileContent(ref tempFileFullName, out m_LaserOffsetFileContent, out ending);
      }
    }
    /// <summary>
    /// Reads the main calibration file, the adjustment file, the reference file and the X and Y
    /// calibration files into string fields, each only when its path is set.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void readCalibrationFileContent()
    {
      // These three are cleared up front so an early return leaves them empty;
      // m_CalibrationFileEnding, m_GMReferenceCalib, m_CalibX and m_CalibY keep their previous
      // values in that case.
      m_CalibrationFileContent = String.Empty;
      m_CalibrationAdjustment = String.Empty;
      m_CalibrationAdjustmentFileType = String.Empty;
      // Because && binds tighter than ||, this returns when there is no Pritalio, no Settings, or
      // both the main and the reference path are empty. In the last case the adjustment, X and Y
      // files are not read even if their paths are set.
      if (m_Pritalio == null || m_Pritalio.Settings == null ||
          (String.IsNullOrEmpty(m_Pritalio.Settings.Calibration.CalibrationFilePath)) &&
          (String.IsNullOrEmpty(m_Pritalio.Settings.Calibration.GMReferenceCalibFilePath)))
      {
        return;
      }

      if ((String.IsNullOrEmpty(m_Pritalio.Settings.Calibration.CalibrationFilePath)))
      {
        m_CalibrationFileEnding = String.Empty;
      }
      else
      {
        String theCalibrationFileFullPath = m_Pritalio.Settings.Calibration.CalibrationFilePath;
        m_Pritalio.AddPathInformation(ref theCalibrationFileFullPath);
        // The ending comes from the expanded path, for example ".xml" for a file named cal.xml.
        readFileContent(ref theCalibrationFileFullPath, out m_CalibrationFileContent, out m_CalibrationFileEnding);
      }

      if ((String.IsNullOrEmpty(m_Pritalio.Settings.Calibration.CalibrationAdjustmentFilePath)))
      {
        m_CalibrationAdjustment = String.Empty;
        m_CalibrationAdjustmentFileType = String.Empty;
      }
      else
      {
        String theCalibrationAdjustmentFileFullPath = m_Pritalio.Settings.Calibration.CalibrationAdjustmentFilePath;
        m_Pritalio.AddPathInformation(ref theCalibrationAdjustmentFileFullPath);
        // The file type is the extension including its dot, or empty when the name has none or the
        // read fails.
        readFileContent(ref theCalibrationAdjustmentFileFullPath, out m_CalibrationAdjustment, out m_CalibrationAdjustmentFileType);
      }
      
      if ((String.IsNullOrEmpty(m_Pritalio.Settings.Calibration.GMReferenceCalibFilePath)))
      {
        m_GMReferenceCalib = string.Empty;        
      }
      else
      {
        String theGMReferenceCalibFileFullPath = m_Pritalio.Settings.Calibration.GMReferenceCalibFilePath;
        m_Pritalio.AddPathInformation(ref theGMReferenceCalibFileFullPath);
        string y;
        readFileContent(ref theGMReferenceCalibFileFullPath, out m_GMReferenceCalib, out y);
      }
      // The X and Y calibration files keep only their text; the extensions are discarded.
      if ((String.IsNullOrEmpty(m_Pritalio.Settings.Calibration.CalibXFilePath)))
      {
        m_CalibX = string.Empty;
      }
      else
      {
        String theCalibXFileFullPath = m_Pritalio.Settings.Calibration.CalibXFilePath;
        m_Pritalio.AddPathInformation(ref theCalibXFileFullPath);
        string s;
        readFileContent(ref theCalibXFileFullPath, out m_CalibX, out s);
      }
      if ((String.IsNullOrEmpty(m_Pritalio.Settings.Calibration.CalibYFilePath)))
      {
        m_CalibY = string.Empty;
      }
      else
      {
        String calibFileFullPath = m_Pritalio.Settings.Calibration.CalibYFilePath;
        m_Pritalio.AddPathInformation(ref calibFileFullPath);
        string s;
        readFileContent(ref calibFileFullPath, out m_CalibY, out s);
      }
    }

    /// <summary>
    /// Reads the whole file as text with StreamReader's default UTF-8 decoding and byte-order-mark
    /// detection. The path is passed by ref but never changed. Any exception, such as a missing
    /// file, denied access or an empty path, sets both outputs to empty strings, so a caller cannot
    /// tell a failed read from an empty file.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void readFileContent(ref string theFullPath, out string theFileContent, out string theFileEnding)
    {
      StreamReader theReader = null;
      StringBuilder theFileContentIntern = new StringBuilder();
      try
      {
        theReader = new StreamReader(theFullPath);
        theFileContentIntern.Append(theReader.ReadToEnd());
        theFileContent = theFileContentIntern.ToString();
        // Path.GetExtension returns the last extension with its dot, ".csv" for "grid.csv", and an
        // empty string when there is none.
        theFileEnding = Path.GetExtension(theFullPath);
      }
      catch
      {
        theFileContent = string.Empty;
        theFileEnding = string.Empty;
      }
      finally
      {
        // The reader is null if its constructor threw; otherwise it is closed whether or not the
        // read succeeded, releasing the file handle.
        if (theReader != null)
          theReader.Close();
      }
    }
    #endregion

  }
}
