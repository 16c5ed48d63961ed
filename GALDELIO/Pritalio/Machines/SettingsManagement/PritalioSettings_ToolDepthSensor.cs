using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using GALDELIO.Core.Data;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;

using GALDELIO.Pritalio.Machines.Auxiliaries.MillingDepthAdjusting;

namespace GALDELIO.Pritalio.Machines.SettingsManagement
{
  /// <summary>
  /// Holds the tool depth sensor settings shown in a settings grid and saved with the machine
  /// settings. Each ShouldSerialize method decides whether its property is written, so a value left
  /// out reloads as the default set in the constructor.
  /// </summary>
  public class PritalioSettings_ToolDepthSensor
  {
    /// <summary>
    /// Default constructor to initialise object structure from the beginning.
    /// </summary>
    public PritalioSettings_ToolDepthSensor()
    {
      // H100 - all machines
      m_CurrentlyAdjustedWidth_mm = -1.0d;
      m_CurrentlyAdjustedDepth_mm = -1.0d;

      // H103 - basic settings for Z-Depth-Limiter
      m_SensorPositionZ_mm = -1.0d;
      m_SensorReferenceMin_V = 0.0d;
      // This is the minimum spike delta used to recognise the tool tip; see SensorDelta_Tip.
      m_SensorDelta_Tip = 16.0d;
      m_SensorDelta_Voltage = 12;
      m_SensorDelta_Voltage_60Deg = 8;
      // The stick-slip compensation uses 0.05 mm by default, as stated on ZATBStickSlipComp_mm.
      m_ZATBStickSlipComp_mm = 0.05d;
      m_ZATBStickSlipType = ToolSensorStickSlipType.Pull;
      m_ReferenceBeforeAdjusting = true;
      // This is the final step of the binary search for cylindrical tools, 0.00075 mm.
      m_ToolSensorFinalStepSize_mm = 0.00075d;

      // H103 - cylindrical setting extensions.
      m_SensorReferenceMax_V = 9999.0d;
      m_MaxZ2Position_mm = 7.0d;
      // This -1 is still saved, because ShouldSerializeZ2Offset_Cylindrical_mm only drops values
      // of -990 or below.
      m_Z2Offset_Cylindrical_mm = -1.0;
      m_Z2Offset_Cylindrical_User_mm = 0.0d;
      m_DepthBelowCopper_mm = 0.03d;
      m_DepthBelowCopperRF_mm = 0.01d;
      m_LastToolCalibrationHeight_mm = 0.0d;
      m_LastCylToolCalibrationHeight_mm = 0.0d;
      // This -1 is left out of the saved file by the ShouldSerialize method that checks for values
      // of 0 or more.
      m_LastCalibratedZ2_mm = -1.0d;
      m_CylFreeDriveOffset_mm = 0.0d;

      // H103 Lost Step Check
      m_LSCOffset_mm = new Point2D( -1.0d, -1.0d);
      m_LSCZPosition_mm = -1.0d;
      // The lost step check fails when the deviation exceeds 0.07 mm by default. The check itself
      // stays off until EnableLSC is set.
      m_MaxLSCDeviation_mm = 0.07d;
      m_EnableLSC = false;

      // H103 spindle settings
      m_RotationWhenMeasuring_rpm = 10000;
      m_RotationWhenMeasuringRF_rpm = 10000;

      // Both cutter packages exist from the start, so the grid editors and DeepCopy have an object
      // to work on.
      m_CalibratedValues_90Deg = new ToolDepthSensor_MillingValuePackage();
      m_CalibratedValues_60Deg = new ToolDepthSensor_MillingValuePackage();

      //  H103 Tool refinement after main calibration
      m_PerformToolFineAdjustment = false;
      // This tolerance is saved only while fine adjustment is on. With the default false, a reload
      // brings back 0.01.
      m_ToleranceFineAdjustment = 0.01;

      // H103 general settings
      m_SensorPosition_mm = new Point2D( -1.0d, -1.0d);
    }

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    public override string ToString()
    {
      // The grid shows this label in place of the type name.
      return PritalioMachineSettingsStrings.ToolDepthSensor;
    }

    /// <summary>
    /// Deep copies the <see cref="PritalioSettings_ToolDepthSensor"/>
    /// </summary>
    /// <param name="theInput">The <see cref="PritalioSettings_ToolDepthSensor"/> to be copied </param>
    /// <param name="theOutput">The <see cref="PritalioSettings_ToolDepthSensor"/> to be overwritten with the copy</param>
    public static void DeepCopy( PritalioSettings_ToolDepthSensor theInput, ref PritalioSettings_ToolDepthSensor theOutput)
    {
      // A null source clears the target instead of keeping stale values in it.
      if ( theInput == null)
      {
        theOutput = null;
        return;
      }

      // An existing target is reused and overwritten field by field. A new one is created only
      // when the caller passes null.
      if ( theOutput == null)
        theOutput = new PritalioSettings_ToolDepthSensor();

      theOutput.m_CurrentlyAdjustedWidth_mm = theInput.m_CurrentlyAdjustedWidth_mm;
      theOutput.m_CurrentlyAdjustedDepth_mm = theInput.m_CurrentlyAdjustedDepth_mm;

      // A new Point2D is made so that later edits to the copy do not move the source position. A
      // null point stays null.
      if( theInput.m_SensorPosition_mm != null)
        theOutput.m_SensorPosition_mm = new Point2D( theInput.m_SensorPosition_mm);
      else
        theOutput.m_SensorPosition_mm = null;

      if( theInput.m_LSCOffset_mm != null)
        theOutput.m_LSCOffset_mm = new Point2D( theInput.m_LSCOffset_mm);
      else
        theOutput.m_LSCOffset_mm = null;
      theOutput.m_LSCZPosition_mm = theInput.m_LSCZPosition_mm;
      theOutput.m_MaxLSCDeviation_mm = theInput.m_MaxLSCDeviation_mm;

      theOutput.m_RotationWhenMeasuring_rpm = theInput.m_RotationWhenMeasuring_rpm;
      theOutput.m_RotationWhenMeasuringRF_rpm = theInput.m_RotationWhenMeasuringRF_rpm;

      theOutput.m_SensorPositionZ_mm = theInput.m_SensorPositionZ_mm;
      theOutput.m_SensorReferenceMin_V = theInput.m_SensorReferenceMin_V;
      theOutput.m_SensorDelta_Tip = theInput.m_SensorDelta_Tip;
      theOutput.m_SensorDelta_Voltage = theInput.m_SensorDelta_Voltage;
      theOutput.m_SensorDelta_Voltage_60Deg = theInput.m_SensorDelta_Voltage_60Deg;
      theOutput.m_ZATBStickSlipComp_mm = theInput.m_ZATBStickSlipComp_mm;
      theOutput.m_ReferenceBeforeAdjusting = theInput.m_ReferenceBeforeAdjusting;
      theOutput.m_EnableLSC = theInput.m_EnableLSC;
      theOutput.m_ZATBStickSlipType = theInput.m_ZATBStickSlipType;
      theOutput.m_ToolSensorFinalStepSize_mm = theInput.m_ToolSensorFinalStepSize_mm;
      theOutput.IsToolDepthSensorProbing = theInput.IsToolDepthSensorProbing;
      theOutput.DepthMeasurementStepSize = theInput.DepthMeasurementStepSize;

      // D103 option
      theOutput.m_SensorReferenceMax_V = theInput.m_SensorReferenceMax_V;
      theOutput.m_MaxZ2Position_mm = theInput.m_MaxZ2Position_mm;

      // D104 cylindrical
      theOutput.m_Z2Offset_Cylindrical_mm = theInput.m_Z2Offset_Cylindrical_mm;
      theOutput.m_Z2Offset_Cylindrical_User_mm = theInput.m_Z2Offset_Cylindrical_User_mm;
      theOutput.m_DepthBelowCopper_mm = theInput.m_DepthBelowCopper_mm;
      theOutput.m_DepthBelowCopperRF_mm = theInput.m_DepthBelowCopperRF_mm;
      theOutput.m_LastToolCalibrationHeight_mm = theInput.m_LastToolCalibrationHeight_mm;
      theOutput.m_LastCylToolCalibrationHeight_mm = theInput.m_LastCylToolCalibrationHeight_mm;
      theOutput.m_LastCalibratedZ2_mm = theInput.m_LastCalibratedZ2_mm;
      theOutput.m_CylFreeDriveOffset_mm = theInput.m_CylFreeDriveOffset_mm;

      // The package is copied into a new local that starts as null and is then assigned. The
      // target therefore gets its own package and never keeps or shares the old one.
      ToolDepthSensor_MillingValuePackage l_Package90Deg = null;
      ToolDepthSensor_MillingValuePackage.DeepCopy( theInput.m_CalibratedValues_90Deg, ref l_Package90Deg);
      theOutput.m_CalibratedValues_90Deg = l_Package90Deg;

      ToolDepthSensor_MillingValuePackage l_Package60Deg = null;
      ToolDepthSensor_MillingValuePackage.DeepCopy( theInput.m_CalibratedValues_60Deg, ref l_Package60Deg);
      theOutput.m_CalibratedValues_60Deg = l_Package60Deg;

      //  H103 Tool refinement after main calibration
      theOutput.m_PerformToolFineAdjustment = theInput.m_PerformToolFineAdjustment;
      theOutput.m_ToleranceFineAdjustment = theInput.m_ToleranceFineAdjustment;
    }

    #region H103 general settings

    /// <summary>
    /// Sensor position on H100 device
    /// </summary>
    [Category("All")]
    public Point2D SensorPosition_mm
    {
      get { return m_SensorPosition_mm; }
      set { m_SensorPosition_mm = value; }
    }

    #endregion H103 general settings
    #region H100 - Lost Step Check

    /// <summary>
    /// LSC Pin Offset relative to machine Origin
    /// </summary>
    [Category("All")]
    public Point2D LSCOffset_mm
    {
      get { return m_LSCOffset_mm; }
      set { m_LSCOffset_mm = value; }
    }

    /// <summary>
    /// LSC move to camera height
    /// </summary>
    [Browsable(true)]
    [Description("Camera Z Position for Lost Step Check fiducial")]
    public double LSCZPosition_mm
    {
      get { return m_LSCZPosition_mm; }
      set { m_LSCZPosition_mm = value; }
    }

    /// <summary>
    /// LSC max allowed deviation from fiducial value in mm
    /// </summary>
    [Browsable(true)]
    [Description("Maximum allowed deviation in mm for LCS")]
    public double MaxLSCDeviation_mm
    {
      get { return m_MaxLSCDeviation_mm; }
      set { m_MaxLSCDeviation_mm = value; }
    }

    /// <summary>
    /// LSC execution permitted
    /// </summary>
    [Browsable(true)]
    [Description("Enable or disable Lost Step Check")]
    public bool EnableLSC
    {
      get { return m_EnableLSC; }
      set { m_EnableLSC = value; }
    }

    #endregion H100 - Lost Step Check
    #region H103 - Milling Spindle Settings

    /// <summary>
    /// Spindle rotation per minute for CO2 Machine
    /// </summary>
    [Category("All")]
    public long RotationWhenMeasuring_rpm
    {
      get { return m_RotationWhenMeasuring_rpm; }
      set { m_RotationWhenMeasuring_rpm = value; }
    }

    /// <summary>
    /// Spindle rotation per minute for RF Machine
    /// </summary>
    [Category("All")]
    public long RotationWhenMeasuringRF_rpm
    {
      get { return m_RotationWhenMeasuringRF_rpm; }
      set { m_RotationWhenMeasuringRF_rpm = value; }
    }

    #endregion H103 - Milling Spindle Settings
    #region H103 - basic settings

    /// <summary>
    /// Sensor Position on Z-Axis
    /// </summary>
    [Category( "H103 - Main")]
    public double SensorPositionZ_mm
    {
      get { return m_SensorPositionZ_mm; }
      set { m_SensorPositionZ_mm = value; }
    }

    /// <summary>
    /// A negative Z position, such as the default -1, is treated as unset and is not saved.
    /// </summary>
    public bool ShouldSerializeSensorPositionZ_mm()
    {
      // Zero is a valid position and is saved.
      return m_SensorPositionZ_mm >= 0.0d;
    }

    /// <summary>
    /// Minimum allowed voltage on sensor. If Channel A falls below, a reference error will be thrown.
    /// </summary>
    [Category( "H103 - Main")]
    public double SensorReferenceMin_V
    {
      get { return m_SensorReferenceMin_V; }
      set { m_SensorReferenceMin_V = value; }
    }

    /// <summary>
    /// The -0.001 limit lets 0 and tiny rounding negatives such as -0.0005 be saved. A value of
    /// -0.002 or lower is left out and reloads as 0.
    /// </summary>
    public bool ShouldSerializeSensorReferenceMin_V()
    {
      return m_SensorReferenceMin_V >= -0.001d;
    }

    /// <summary>
    /// D104 only. Minimal allowed Delta value of the sensor if a voltage spike has been detected.
    /// After a down-step of 0.15mm we are calculating the delta of the new value and
    /// the last averaged 10 values. As soon as this delta is above the set delta,
    /// the next Z-Movement will be executed with a reduced speed of 0.05m/s.
    /// </summary>
    [Category( "H103 - Main")]
    [Description( "D104 only. Delta minimum spike to recognize tool tip.")]
    public double SensorDelta_Tip
    {
      get { return m_SensorDelta_Tip; }
      set { m_SensorDelta_Tip = value; }
    }

    /// <summary>
    /// D104 only. Sensor delta voltage allowed for all 90Deg tools. E.g. if the voltage is 3 or 4 steps lower than for the default value
    /// Above Step 2, it is given back to the user.
    /// </summary>
    [Category( "H103 - Main")]
    [Description( "D104 only. Allowed delta between measured voltage and settings value.")]
    public int SensorDelta_Voltage
    {
      get { return m_SensorDelta_Voltage; }
      set { m_SensorDelta_Voltage = value; }
    }

    /// <summary>
    /// D104 only. Sensor delta voltage allowed for 60Deg tools. E.g. if the voltage is 3 or 4 steps lower than for the default value
    /// Above Step 2, it is given back to the user.
    /// </summary>
    [Category( "H103 - Main")]
    [Description( "D104 only. Allowed delta between measured voltage and settings value for 60Deg tool (MicroCutter).")]
    public int SensorDelta_Voltage_60Deg
    {
      get { return m_SensorDelta_Voltage_60Deg; }
      set { m_SensorDelta_Voltage_60Deg = value; }
    }

    /// <summary>
    /// Value to compensate the stick/slip effect of Z-Adjusting. 0.05mm we use in general.
    /// </summary>
    [Category( "H103 - Main")]
    public double ZATBStickSlipComp_mm
    {
      get { return m_ZATBStickSlipComp_mm; }
      set { m_ZATBStickSlipComp_mm = value; }
    }

    /// <summary>
    /// Reference Z2 axis before adjusting
    /// </summary>
    [Category( "H103 - Main")]
    [Description( "Reference Z2 axis before adjusting")]
    public bool ReferenceBeforeAdjusting
    {
      get { return m_ReferenceBeforeAdjusting; }
      set { m_ReferenceBeforeAdjusting = value; }
    }

    /// <summary>
    /// Type of Z2-Axis stick slip compensation
    /// </summary>
    [Category( "H103 - Main")]
    [Description( "Stick slip compensation type. MinPull guarantees a defined minimum pull movement in any direction. Recommended setting for now.")]
    public ToolSensorStickSlipType ZATBStickSlipType
    {
      get { return m_ZATBStickSlipType; }
      set { m_ZATBStickSlipType = value; }
    }

    /// <summary>
    /// If artificial tool point is found, it checks again with a small step to dentect the real one.
    /// </summary>
    [Description( "For cylindrical tools binary search is used. This defines the final step size before finishing.")]
    [Category( "H103 - Main")]
    public double ToolSensorFinalStepSize_mm
    {
      get { return m_ToolSensorFinalStepSize_mm; }
      set { m_ToolSensorFinalStepSize_mm = value; }
    }

    /// <summary>
    /// D104 only
    /// </summary>
    [Category( "H103 - Main")]
    [Description( "D104 only. This is for checking if the sensor is ok.")]
    public double SensorReferenceMax_V
    {
      get { return m_SensorReferenceMax_V; }
      set { m_SensorReferenceMax_V = value; }
    }

    /// <summary>
    /// This uses the same -0.001 limit as the minimum voltage. The default 9999 is saved.
    /// </summary>
    public bool ShouldSerializeSensorReferenceMax_V()
    {
      return m_SensorReferenceMax_V >= -0.001d;
    }

    /// <summary>
    /// D104 only
    /// </summary>
    [Category( "H103 - Main")]
    public double MaxZ2Position_mm
    {
      get { return m_MaxZ2Position_mm; }
      set { m_MaxZ2Position_mm = value; }
    }

    /// <summary>
    /// A negative maximum Z2 position is not saved, and a reload restores the default of 7 mm.
    /// </summary>
    public bool ShouldSerializeMaxZ2Position_mm()
    {
      return m_MaxZ2Position_mm >= 0.0d;
    }

    #endregion H103 - basis settings
    #region H103 - D104 settings

    /// <summary>
    /// Offset for long cylindrical tool regarding the minimum Z2 position
    /// due to Z-Axis restrictions.
    /// </summary>
    [Category( "H103 - Cylindrical")]
    public double Z2Offset_Cylindrical_mm
    {
      get { return m_Z2Offset_Cylindrical_mm; }
      set { m_Z2Offset_Cylindrical_mm = value; }
    }

    /// <summary>
    /// Only values of -990 or below are dropped. Both the default -1 and ordinary negative offsets
    /// are written.
    /// </summary>
    public bool ShouldSerializeZ2Offset_Cylindrical_mm()
    {
      return m_Z2Offset_Cylindrical_mm > -990.0d;
    }

    [Category( "H103 - Cylindrical")]
    [Description("User generated general offset for all cylindrical tools")]
    public double Z2Offset_Cylindrical_User_mm
    {
      get { return m_Z2Offset_Cylindrical_User_mm; }
      set { m_Z2Offset_Cylindrical_User_mm = value; }
    }

    [Category("All")]
    [Description("Penetration of EndMill below copper")]
    public double DepthBelowCopper_mm
    {
      get { return m_DepthBelowCopper_mm; }
      set { m_DepthBelowCopper_mm = value; }
    }

    [Category("All")]
    [Description("Penetration of EndMill RF below copper")]
    public double DepthBelowCopperRF_mm
    {
      get { return m_DepthBelowCopperRF_mm; }
      set { m_DepthBelowCopperRF_mm = value; }
    }

    /// <summary>
    /// Z2 of last successful calibration for cutter.
    /// </summary>
    [Category("H103 - Main")]
    [ReadOnly( true)]
    [Description( "Z2 position of last successful calibration.")]
    public double LastToolCalibrationHeight_mm
    {
      get { return m_LastToolCalibrationHeight_mm; }
      set { m_LastToolCalibrationHeight_mm = value; }
    }

    /// <summary>
    /// A negative height is not saved. Zero passes the check, so the default of 0 is written.
    /// </summary>
    public bool ShouldSerializeLastToolCalibrationHeight_mm()
    {
      return m_LastToolCalibrationHeight_mm >= 0.0d;
    }

    /// <summary>
    /// Z2 of last successful calibration for cylindrical tool.
    /// </summary>
    [Category("H103 - Main")]
    [ReadOnly( true)]
    [Description( "Z2 position of last successful cylindrical tool calibration." )]
    public double LastCylToolCalibrationHeight_mm
    {
      get { return m_LastCylToolCalibrationHeight_mm; }
      set { m_LastCylToolCalibrationHeight_mm = value; }
    }

    public bool ShouldSerializeLastCylToolCalibrationHeight_mm()
    {
      return m_LastCylToolCalibrationHeight_mm >= 0.0d;
    }

    /// <summary>
    /// Last Z-Depth-Limiter position for calibrated tool.
    /// </summary>
    [Category("All")]
    [ReadOnly( true)]
    [Description( "Last Z-Depth-Limiter position for calibrated tool." )]
    public double LastCalibratedZ2_mm
    {
      get { return m_LastCalibratedZ2_mm; }
      set { m_LastCalibratedZ2_mm = value; }
    }

    /// <summary>
    /// A negative value, such as the default -1, is not written.
    /// </summary>
    public bool ShouldSerializeLastCalibratedZATB_mm()
    {
      // This checks m_LastCalibratedZ2_mm, the field behind LastCalibratedZ2_mm.
      return m_LastCalibratedZ2_mm >= 0.0d;
    }

    /// <summary>
    /// Special value for D104. If long cylindrical tool is grabbed too high so that a theoretical negative Z2 value would be needed
    /// we use Z2=0 instead. This has to be compensated for jump movements.
    /// </summary>
    [Category("All")]
    [Description("Special value for D104. If long cylindrical tool is grabbed too high so that a theoretical negative Z2 value would be needed we use Z2=0 instead. This has to be compensated for jump movements.")]
    [ReadOnly( true)]
    public double CylFreeDriveOffset_mm
    {
      get { return m_CylFreeDriveOffset_mm; }
      set { m_CylFreeDriveOffset_mm = value; }
    }

    /// <summary>
    /// Explicitly serialize CylJumpHeightOffset_mm. Must not be zero.
    /// </summary>
    public bool ShouldSerializeCylJumpHeightOffset_mm()
    {
      // This always returns true.
      return ( true);
    }

    /// <summary>
    /// Gets or sets the H103 - Tooldepthsensor values for 90Deg
    /// </summary>
    [Editor( typeof ( TypeEditorByProperties) , typeof(UITypeEditor))]
    [TypeConverter( typeof ( ExpandableObjectConverter))]
    [Category( "H103 - Uni Cutter")]
    public ToolDepthSensor_MillingValuePackage CalibratedValues_90Deg
    {
      get { return m_CalibratedValues_90Deg; }
      set { m_CalibratedValues_90Deg = value; }
    }

    /// <summary>
    /// Explicitly serialize CalibratedValues_90Deg
    /// </summary>
    public bool ShouldSerializeCalibratedValues_90Deg()
    {
      // The package is always written, so both cutter packages appear in every saved file.
      return ( true);
    }

    /// <summary>
    /// Gets or sets the H103 - Tooldepthsensor values for 60Deg
    /// </summary>
    [Editor( typeof(TypeEditorByProperties), typeof ( UITypeEditor))]
    [TypeConverter( typeof ( ExpandableObjectConverter))]
    [Category( "H103 - Micro Cutter")]
    public ToolDepthSensor_MillingValuePackage CalibratedValues_60Deg
    {
      get { return m_CalibratedValues_60Deg; }
      set { m_CalibratedValues_60Deg = value; }
    }

    /// <summary>
    /// Explicitly serialize CalibratedValues_60Deg
    /// </summary>
    public bool ShouldSerializeCalibratedValues_60Deg()
    {
      // This is always written, the same as the 90 degree package.
      return ( true);
    }

    #endregion H103 - D104 settings
    #region H103 - Milling Adjustment Settings

    /// <summary>
    /// Perform milling width check after calibration.
    /// Explicit but might be excessive for machines with very long processing times.
    /// </summary>
    [Category( "H103 - Main")]
    [Description( "Defines whether check milling width is triggered for conical tools during processing." )]
    public bool PerformToolFineAdjustment
    {
      get { return m_PerformToolFineAdjustment; }
      set { m_PerformToolFineAdjustment = value; }
    }

    /// <summary>
    /// Explicitly serialize PerformToolFineAdjustment
    /// </summary>
    public bool ShouldSerializePerformToolFineAdjustment()
    {
      // This is always written, so the switch that controls saving of ToleranceFineAdjustment is
      // always present.
      return ( true);
    }

    /// <summary>
    /// Acceptable deviation from millimeters when adjusting width of conical tools.
    /// </summary>
    [Category( "H103 - Main")]
    [Description( "Defines the tolerance for the tool fine adjustment during processing" )]
    public double ToleranceFineAdjustment
    {
      get { return m_ToleranceFineAdjustment; }
      set { m_ToleranceFineAdjustment = value; }
    }

    /// <summary>
    /// The tolerance is written only when fine adjustment is enabled, so it depends on
    /// PerformToolFineAdjustment.
    /// </summary>
    public bool ShouldSerializeToleranceFineAdjustment()
    {
      return m_PerformToolFineAdjustment;
    }

    #endregion H103 - Milling Adjustment Settings
    #region H100 - Milling Adjustment Settings

    /// <summary>
    /// Currently Adjusted Width
    /// </summary>
    [Description( "Currently Adjusted Width of H100 machine" )]
    [Category( "H100 - Main")]
    public double CurrentlyAdjustedWidth_mm
    {
      get { return m_CurrentlyAdjustedWidth_mm; }
      set { m_CurrentlyAdjustedWidth_mm = value; }
    }

    public bool ShouldSerializeCurrentlyAdjustedWidth_mm()
    {
      // This is written even while it still holds the unset -1.
      return ( true);
    }

    /// <summary>
    /// Currently Adjusted Depth
    /// </summary>
    [Description( "Currently Adjusted Depth of H100 machine" )]
    [Category( "H100 - Main")]
    public double CurrentlyAdjustedDepth_mm
    {
      get { return m_CurrentlyAdjustedDepth_mm; }
      set { m_CurrentlyAdjustedDepth_mm = value; }
    }

    public bool ShouldSerializeCurrentlyAdjustedDepth_mm()
    {
      // This is written even while it still holds the unset -1.
      return ( true);
    }

    #endregion H100 - Milling Adjustment Settings
    #region Tool depth sensor probing

    /// <summary>
    /// Whether the tool depth sensor measures by probing.
    /// </summary>
    [Category( "H103 - Main")]
    public bool IsToolDepthSensorProbing { get; set; }

    /// <summary>
    /// Step size of the depth measurement in mm; not positive while none is set.
    /// </summary>
    [Category( "H103 - Main")]
    public double DepthMeasurementStepSize { get; set; } = -1.0d;

    [Browsable(false)]
    [XmlIgnore]
    public bool HasDepthMeasurementStepSize
    {
      get { return DepthMeasurementStepSize > 0; }
    }

    #endregion Tool depth sensor probing

    // H100 - all machines
    private double m_CurrentlyAdjustedWidth_mm;
    private double m_CurrentlyAdjustedDepth_mm;

    // H103 - basic settings for Z-Depth-Limiter
    private Point2D m_SensorPosition_mm;

    // H100 Lost Step Check
    private Point2D m_LSCOffset_mm;
    private double m_LSCZPosition_mm;
    private double m_MaxLSCDeviation_mm;
    private bool m_EnableLSC;

    // H103 spindle settings
    private long m_RotationWhenMeasuring_rpm;
    private long m_RotationWhenMeasuringRF_rpm;

    // H103 depth settings
    private double m_SensorPositionZ_mm;
    private double m_SensorReferenceMin_V;
    private double m_SensorDelta_Tip;
    private int m_SensorDelta_Voltage;
    private int m_SensorDelta_Voltage_60Deg;
    private double m_ZATBStickSlipComp_mm;
    private bool m_ReferenceBeforeAdjusting;
    private ToolSensorStickSlipType m_ZATBStickSlipType;
    private double m_ToolSensorFinalStepSize_mm;

    // D103
    private double m_SensorReferenceMax_V;
    private double m_MaxZ2Position_mm;

    // H103 depth settings-D104
    private double m_Z2Offset_Cylindrical_mm;
    private double m_Z2Offset_Cylindrical_User_mm;
    private double m_DepthBelowCopper_mm;
    private double m_DepthBelowCopperRF_mm;
    private double m_LastToolCalibrationHeight_mm;
    private double m_LastCylToolCalibrationHeight_mm;
    private double m_LastCalibratedZ2_mm;
    private double m_CylFreeDriveOffset_mm;

    // H103 Tooldepthsensor settings
    private ToolDepthSensor_MillingValuePackage m_CalibratedValues_90Deg;
    private ToolDepthSensor_MillingValuePackage m_CalibratedValues_60Deg;

    // H103 Tool Adjustment
    private bool m_PerformToolFineAdjustment;
    private double m_ToleranceFineAdjustment;
  }
}
