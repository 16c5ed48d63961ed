#region Using Directives

using System;
using System.Windows.Forms;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.ToolControlling;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Pritalio.Machines.Auxiliaries.PenController;
using GALDELIO.Core.ToolLibrary;
using Type = System.Type;
using System.Globalization;
using GALDELIO.Core.MotionIO.Enumerations;
using GALDELIO.Pritalio.Machines.SettingsManagement;


#endregion


namespace GALDELIO.Pritalio.Machines.Auxiliaries.MillingDepthAdjusting
{
  /// <summary>
  /// milling adjustment class for H100
  /// </summary>
  public class MillingDepthAdjuster_H100 : MillingDepthAdjuster
  {
	  #region public

	  #region c'ctor
	  /// <summary>
    /// main constructor
    /// </summary>
    /// <param name="theController">pritalio machine</param>
    public MillingDepthAdjuster_H100(PritalioController theController)
      : base(theController)
    { }
    #endregion

  	/// <summary>
    /// get or set the flag if delay abort should be used
    /// </summary>
    protected override bool useDelayAbort
    {
      get { return false; }
    }

    /// <summary>
    /// get or set the flag if depth adjustment has changed
    /// </summary>
    public override bool HasZATBPositionChanged
    {
      get
      {
        // get actual z2 position
        double aZ2Pos = 0.0;
        this.m_Pritalio.ZAxis1.ReadMachinePosition(ref aZ2Pos);

        // A deviation of more than 0.001 mm counts as a change, and only when a ZATB calibration
        // value is stored. Without one, the result is false.
        if (Math.Abs(aZ2Pos - this.m_Pritalio.PritalioSettings.ToolDepthSensor.LastCalibratedZ2_mm) > 0.001)
        {
          // value deviates from stored one. 
          return this.m_Pritalio.PritalioSettings.ToolDepthSensor.ShouldSerializeLastCalibratedZATB_mm();
        }
        else
        {
          return false;
        }
      }
    }

    /// <summary>
    /// get or set the flag if tool sensor exists
    /// </summary>
    public override bool HasToolSensor
    {
      get { return true; }
    }


    /// <summary>
    /// get or set whether this adjuster supports width adjustment or not
    /// </summary>
    public override bool SupportsWidthAdjustment
    {
      get { return true; }
    }

    /// <summary>
    /// get or set whether this adjuster supports depth adjustment 36mm in PosHeight or not
    /// </summary>
    public override bool SupportsDepthAdjustment_36mm
    {
      get { return true; }
    }


    /// <summary>
    /// get or set whether this adjuster supports depth adjustment 38mm in PosHeight or not
    /// </summary>
    public override bool SupportsDepthAdjustment_38mm
    {
      get { return true; }
    }


    /// <summary>
    /// get or set the flag if milling depth adjuster has ramp based on its geometry
    /// </summary>
    public override bool HasAdjusterRamp
    {
      get { return false; }
    }

    /// <summary>
    /// Calculates the tool compensation.
    /// </summary>
    /// <param name="theToolType"></param>
    /// <param name="theWantedValue_mm">The length that should be compensated</param>
    /// <param name="theMeasuredValue_mm">The measured length (eg. from a test strip)</param>
    /// <param name="theCompensationOffset_mm">Returns the value that has to be added to the Z2 depth value</param>
    /// <returns></returns>
    public override GALDELIO.Core.Client.IContracts.Enumerations.Result CalculateToolCompensation(ToolShapeType theToolType, double theWantedValue_mm, double theMeasuredValue_mm, out double theCompensationOffset_mm)
    {
      // The wanted width is turned into a Z offset. For 90°, width 0.4 gives 0.2. For V_60,
      // tan(36°) ≈ 0.7265, so 0.4 gives about 0.275. A square end mill takes the value unchanged.
      switch (theToolType)
      {
        case ToolShapeType.E1V_90:
          {
            // 90 degree
            theCompensationOffset_mm = theWantedValue_mm / 2.0;
            break;
          }
        case ToolShapeType.V_60:
          {
            theCompensationOffset_mm = theWantedValue_mm / (2.0 * Math.Tan(Math.PI / 5.0)); // PI / 5 = 36 deg
            break;
          }
        case ToolShapeType.SquareEndMill:
          {
            theCompensationOffset_mm = theWantedValue_mm;
            break;
          }
        // Any other shape yields a zero offset; the result is still reported as success.
        default:
          {
            // fallback
            theCompensationOffset_mm = 0.0;
            break;
          }
      }

      return Result.OperationSucceeded;
    }


    /// <summary>
    /// Shows the teaching dialog
    /// </summary>
    /// <returns></returns>
    public override GALDELIO.Core.Client.IContracts.Enumerations.Result ShowTeachingDialog()
    {
      // unused for H100, so do nothing
      return GALDELIO.Core.Client.IContracts.Enumerations.Result.OperationSucceeded;
    }


    /// <summary>
    /// adjust milling z2 depth
    /// </summary>
    /// <param name="theDepth_mm">adjustment depth in [mm]</param>
    /// <param name="theForceOperation">flag if operation should be forced (calibration for example)</param>
    /// <returns>operation result</returns>
    public override GALDELIO.Core.Client.IContracts.Enumerations.Result AdjustDepth(double theDepth_mm, bool theForceOperation)
    {
      PritalioToolType aPritalioTool;
      GALDELIO.Core.Client.IContracts.Enumerations.Result aResult;
      double aCorrectedHomePosition;
      double aDefaultValue;
      ToolInstance aTool;
      string aResponse = null;
      double aReferenceValue_mm;
      double aMeasuredValue;
      double aToolOffset_mm;

      // get and check values
      if (this.m_Pritalio.PritalioSettings.ToolDepthSensor == null)
      {
        // ok, this would be the first calibration, so create new object
        this.m_Pritalio.PritalioSettings.ToolDepthSensor = new PritalioSettings_ToolDepthSensor();
      }

      // A negative id means no tool is active; nothing has moved yet at this point.
      if (this.m_Pritalio.ToolController.ActiveToolId < 0)
      {
        // no tool active
        return Result.NoActiveTool;
      }

      aPritalioTool = this.m_Pritalio.Pen.CurrentToolType;

      // When the pen reports an unknown type, the loaded tool's class supplies it. If no tool is
      // loaded, the type stays Unknown and the short-tool check below rejects it.
      if (aPritalioTool == PritalioToolType.UNKNOWN)
      {
        if (this.m_Pritalio.ToolController.CurrentlyLoadedTool != null)
        {
          aPritalioTool = ToolTypeExtensions.ConvertToolType(this.m_Pritalio.ToolController.CurrentlyLoadedTool.ToolClass.Type);
        }
      }

      // initialize return value
      aResult = GALDELIO.Core.Client.IContracts.Enumerations.Result.OperationSucceeded;

      try
      {
        // set adjusting flag
        this.IsCurrentlyAdjusting = true;

        // Long tools skip the sensor completely: a negative depth becomes MaxZ2 and the axis moves
        // straight there.
        if (aPritalioTool.IsLongTool())
        {
          if (theDepth_mm < 0.0)
          {
            theDepth_mm = this.m_Pritalio.PritalioSettings.Dimensions.MaxZ2_mm;
          }

          // move to adjusted Z2 position in millimeter
          aResult = this.m_Pritalio.ZAxis1.MoveAbsZ(theDepth_mm);
          this.m_Pritalio.SynchronizeMachine();

          // store data
          this.m_Pritalio.PritalioSettings.ToolDepthSensor.LastCalibratedZ2_mm = this.m_Pritalio.ZAxis1.ExpectedZPosition_mm;
          // -1 marks the width as not set, because a depth adjustment and a width adjustment
          // exclude each other.
          this.m_Pritalio.ToolController.CurrentAdjustedWidthValue_mm = -1.0;
          this.m_Pritalio.ToolController.CurrentAdjustedDepthValue_mm = theDepth_mm;

          return aResult;
        }

        if (!aPritalioTool.IsShortMillingTool())
        {
          return Result.InvalidToolType;
        }

        aDefaultValue = theDepth_mm;

        // A negative depth means the tool controller's default depth is used. A failing lookup or
        // a negative default is rejected before anything moves.
        if (theDepth_mm < 0.0)
        {
          // determine what should be done
          aResult = this.m_Pritalio.ToolController.GetDefaultAdjustingDepth(aPritalioTool, out aDefaultValue);

          if ((aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.OperationSucceeded) || (aDefaultValue < 0.0))
          {
            // something went wrong
            return Result.InvalidParameter;
          }

          theDepth_mm = aDefaultValue;
        }

        aTool = this.m_Pritalio.ToolController.CurrentlyLoadedTool;

        // A ramp offset under 0.001 mm counts as unset; the user cylindrical offset from the
        // settings is added instead.
        if (Math.Abs(aTool.OffsetOnRamp) < 0.001)
        {
          theDepth_mm += this.m_Pritalio.PritalioSettings.ToolDepthSensor.Z2Offset_Cylindrical_User_mm;
        }
        else
        {
          theDepth_mm += aTool.OffsetOnRamp;
        }

        // check sensor position
        if ((this.m_Pritalio.PritalioSettings.ToolDepthSensor.SensorPosition_mm == null) ||
            !this.m_Pritalio.PritalioSettings.ToolDepthSensor.SensorPosition_mm.AreAllValuesPositive(true))
        {
          // Sensor probing is refused when no sensor position is stored or any coordinate is not
          // positive.
          return Result.ToolDepthSensorPositionInvalid;
        }

        // move to the sensor
        aResult = this.m_Pritalio.Movement.MoveAbs(this.m_Pritalio.PritalioSettings.ToolDepthSensor.SensorPosition_mm);

        if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.OperationSucceeded)
        {
          // something went wrong
          return aResult;
        }

        // We have to move the Z into the right range
        aCorrectedHomePosition = 0.666 * this.m_Pritalio.PritalioSettings.Dimensions.MaxZ2_mm;

        // The axis is only lowered into range when it sits above two thirds of MaxZ2; with MaxZ2 =
        // 40 mm that limit is 26.64 mm. A lower axis is left where it is.
        if (this.m_Pritalio.Movement.CurrentZ2Position_mm > aCorrectedHomePosition)
        {
          aResult = this.m_Pritalio.ZAxis1.MoveAbsZ(aCorrectedHomePosition);

          if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.OperationSucceeded)
          {
            // something went wrong
            return aResult;
          }
        }

        // synchronize machine
        aResult = this.m_Pritalio.SynchronizeMachine();

        if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.OperationSucceeded)
        {
          // something went wrong
          return aResult;
        }

        // move to reference
        // disable limit switches
        aResult = this.m_Pritalio.ZAxis1.EnableLimitSwitches(SwitchState.SwitchOff);

        // The limit switches stay off from here on. The finally block switches them back on for
        // every exit path, including each early return below.
        if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.OperationSucceeded)
        {
          // something went wrong
          return aResult;
        }

        aResult = this.m_Pritalio.ZAxis1.MoveToReference();

        if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.OperationSucceeded)
        {
          // something went wrong
          return aResult;
        }

        // The pen state is forced to SpindleOn and then the motor alone is switched off. The
        // spindle therefore does not turn while the tool is on the sensor.
        aResult = this.m_Pritalio.Pen.SetPenState(PenState.SpindleOn, Pen.ForceType.Forced);

        if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.OperationSucceeded)
        {
          // something went wrong
          return aResult;
        }

        aResult = this.m_Pritalio.SpindleMotor.SwitchOff(false, false);

        if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.OperationSucceeded)
        {
          // something went wrong
          return aResult;
        }

        // Z is brought to 0 and synchronized before the sensor input is enabled, so the probe
        // starts from a known height.
        aResult = this.m_Pritalio.ZAxis1.MoveAbsZ(0.0);

        if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.OperationSucceeded)
        {
          // something went wrong
          return aResult;
        }

        aResult = this.m_Pritalio.SynchronizeMachine();

        if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.OperationSucceeded)
        {
          // something went wrong
          return aResult;
        }

        // enable the sensor
        aResult = this.m_Pritalio.SetIOPort(MotionIOConstants.DigitalPorts.ToolDepthSensor, 1);

        if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.OperationSucceeded)
        {
          // something went wrong
          return aResult;
        }

        aResult = this.m_Pritalio.SynchronizeMachine();

        if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.OperationSucceeded)
        {
          // something went wrong
          return aResult;
        }

        // After the pen goes down, the 700 ms wait and the synchronize must finish before the
        // reference value is read.
        aResult = this.m_Pritalio.Pen.SetPenState(PenState.Down, Pen.ForceType.Forced);

        if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.OperationSucceeded)
        {
          // something went wrong
          return aResult;
        }

        aResult = this.m_Pritalio.MotionIO.TimeToWait(700.0);

        if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.OperationSucceeded)
        {
          // something went wrong
          return aResult;
        }

        aResult = this.m_Pritalio.SynchronizeMachine();

        if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.OperationSucceeded)
        {
          // something went wrong
          return aResult;
        }

        // read the reference value
        aResult = this.m_Pritalio.SendAndGetResponse("", ref aResponse);

        if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.OperationSucceeded)
        {
          // something went wrong
          return aResult;
        }

        // A null or empty reply counts as a sensor fault and not as a zero reading.
        if (string.IsNullOrEmpty(aResponse))
        {
          return Result.ToolDepthSensorResponseInvalid;
        }

        // Whitespace is removed first, so brackets at the very ends are stripped even when the
        // reply is padded.
        aResponse = aResponse.Trim().TrimStart('[').TrimEnd(']');

        // Parsing uses the invariant culture, so the decimal point is read the same way on every
        // Windows locale. A sign and group separators are accepted.
        if (!double.TryParse(aResponse, NumberStyles.Number, CultureInfo.InvariantCulture, out aReferenceValue_mm))
        {
          return Result.ToolDepthSensorResponseInvalid;
        }

        // Converts the raw reference reading to millimetres; a reading of 1500 becomes 1.5 mm.
        aReferenceValue_mm *= 0.001;

        aResult = this.m_Pritalio.MotionIO.PutScriptCommand("");

        if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.OperationSucceeded)
        {
          // something went wrong
          return aResult;
        }

        aResult = this.m_Pritalio.SynchronizeMachine();

        if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.OperationSucceeded)
        {
          // something went wrong
          return aResult;
        }

        aResult = this.m_Pritalio.MotionIO.PutScriptCommand("");

        if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.OperationSucceeded)
        {
          // something went wrong
          return aResult;
        }

        aResult = this.m_Pritalio.SynchronizeMachine();

        if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.OperationSucceeded)
        {
          // something went wrong
          return aResult;
        }

        aResult = this.m_Pritalio.MotionIO.PutScriptCommand("");

        if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.OperationSucceeded)
        {
          // something went wrong
          return aResult;
        }

        aResult = this.m_Pritalio.SynchronizeMachine();

        if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.OperationSucceeded)
        {
          // something went wrong
          return aResult;
        }

        aResult = this.m_Pritalio.MotionIO.PutScriptCommand("");

        if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.OperationSucceeded)
        {
          // something went wrong
          return aResult;
        }

        aResult = this.m_Pritalio.SynchronizeMachine();

        if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.OperationSucceeded)
        {
          // something went wrong
          return aResult;
        }

        // read the measured value
        aResult = this.m_Pritalio.SendAndGetResponse("", ref aResponse);

        if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.OperationSucceeded)
        {
          // something went wrong
          return aResult;
        }

        aResult = this.m_Pritalio.SynchronizeMachine();

        if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.OperationSucceeded)
        {
          // something went wrong
          return aResult;
        }

        if (string.IsNullOrEmpty(aResponse))
        {
          return Result.ToolDepthSensorResponseInvalid;
        }

        aResponse = aResponse.Trim().TrimStart('[').TrimEnd(']');

        if (!double.TryParse(aResponse, NumberStyles.Number, CultureInfo.InvariantCulture, out aMeasuredValue))
        {
          return Result.ToolDepthSensorResponseInvalid;
        }

        // Both sensor readings come back in thousandths of a millimetre. For example, reference
        // 1500 and measured 2300 give 1.5 + 2.3 = 3.8 mm.
        aToolOffset_mm = aMeasuredValue * 0.001 + aReferenceValue_mm;

        // The spindle is switched on again and given 500 ms before the air cushion is switched on
        // and the axis moves to depth.
        aResult = this.m_Pritalio.Pen.SetPenState(PenState.SpindleOn);

        if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.OperationSucceeded)
        {
          // something went wrong
          return aResult;
        }

        aResult = this.m_Pritalio.MotionIO.TimeToWait(500.0);

        if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.OperationSucceeded)
        {
          // something went wrong
          return aResult;
        }

        // turn on air cushion
        aResult = this.m_Pritalio.Pressure.SwitchAirCushion(SwitchState.SwitchOn);

        if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.OperationSucceeded)
        {
          // something went wrong
          return aResult;
        }

        // move to adjusted Z2 position in millimeter
        aResult = this.m_Pritalio.ZAxis1.MoveAbsZ(aToolOffset_mm + theDepth_mm);

        // The target just commanded is tool offset + depth, and the tool offset
        // already contains the reference once. For example, with reference 1.5, measured 2.3 and
        // depth 0.1, the offset is 3.8 and the target is 3.8 + 0.1 = 3.9 mm.
        if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.OperationSucceeded)
        {
          // something went wrong
          return aResult;
        }

        // The lift of 0.2 mm, the 200 ms pause and the lowering of 0.2 mm cancel out, so the axis
        // ends on the same target as the absolute move before it. ExpectedZPosition_mm stored
        // below is therefore that target.
        aResult = this.m_Pritalio.ZAxis1.MoveRelZ(0.2);

        if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.OperationSucceeded)
        {
          // something went wrong
          return aResult;
        }

        aResult = this.m_Pritalio.MotionIO.TimeToWait(200.0);

        if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.OperationSucceeded)
        {
          // something went wrong
          return aResult;
        }

        aResult = this.m_Pritalio.ZAxis1.MoveRelZ(-0.2);

        if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.OperationSucceeded)
        {
          // something went wrong
          return aResult;
        }

        aResult = this.m_Pritalio.SynchronizeMachine();

        if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.OperationSucceeded)
        {
          // something went wrong
          return aResult;
        }

        // store data
        this.m_Pritalio.PritalioSettings.ToolDepthSensor.LastCalibratedZ2_mm = this.m_Pritalio.ZAxis1.ExpectedZPosition_mm;
        // Depth and width are kept in the tool controller and in the persisted settings; width is
        // -1 because this was a depth adjustment.
        this.m_Pritalio.ToolController.CurrentAdjustedWidthValue_mm = -1.0;
        this.m_Pritalio.ToolController.CurrentAdjustedDepthValue_mm = theDepth_mm;
        this.m_Pritalio.PritalioSettings.ToolDepthSensor.CurrentlyAdjustedWidth_mm = -1.0;
        this.m_Pritalio.PritalioSettings.ToolDepthSensor.CurrentlyAdjustedDepth_mm = theDepth_mm;

        return GALDELIO.Core.Client.IContracts.Enumerations.Result.OperationSucceeded;
      }
      finally
      {
        // disable "adjusting" flag
        this.IsCurrentlyAdjusting = false;

        // re-enable limit switches
        this.m_Pritalio.ZAxis1.EnableLimitSwitches(SwitchState.SwitchOn);
      }
    }


    /// <summary>
    /// adjust milling z2 depth relative to current position
    /// </summary>
    /// <param name="theDistance_mm">adjustment distance in [mm] (can be negative)</param>
    /// <param name="theForceOperation">flag if operation should be forced (calibration for example)</param>
    /// <returns>operation result</returns>
    public override GALDELIO.Core.Client.IContracts.Enumerations.Result AdjustAtDistance(double theDistance_mm, bool theForceOperation)
    {
      // unused in H100
      return GALDELIO.Core.Client.IContracts.Enumerations.Result.OperationNotSupported;
    }


    /// <summary>
    /// adjust milling z2 width
    /// </summary>
    /// <param name="theMillingWidth_mm">The milling width_mm.</param>
    /// <param name="theToolAngle_deg">The tool angle_deg.</param>
    /// <param name="theForceOperation">flag if operation should be forced (calibration for example)</param>
    /// <returns>operation result</returns>
    public override GALDELIO.Core.Client.IContracts.Enumerations.Result AdjustWidth(double theMillingWidth_mm, double theToolAngle_deg, bool theForceOperation)
    {
      double aZ_mm;
      double aCylinder_mm;
      GALDELIO.Core.Client.IContracts.Enumerations.Result aResult;
      ToolInstance aTool;
      ToolShapeType aToolType;

      setCurrentToolAngle(theToolAngle_deg);

      aZ_mm = 0.0;
      aCylinder_mm = 0.0;

      // aCylinder_mm stays 0 for shapes other than 90° and V_60, so only the offsets below set the
      // depth.
      if (this.m_Pritalio.ToolController.CurrentToolAngle == GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolShapeType.E1V_90)
      {
        aCylinder_mm = theMillingWidth_mm / 2.0;
      }
      else if (this.m_Pritalio.ToolController.CurrentToolAngle == GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolShapeType.V_60)
      {
        aCylinder_mm = theMillingWidth_mm / (2.0 * Math.Tan(Math.PI / 5.0));  // PI / 5 = 36 deg
      }

      // With a stored ZATB value and no forced run, the sensor is not used. The result is success
      // when the position is unchanged; otherwise the axis only moves back to the last calibrated
      // Z2.
      if (this.m_Pritalio.PritalioSettings.ToolDepthSensor.ShouldSerializeLastCalibratedZATB_mm() && (theForceOperation == false))
      {
        if (!this.m_Pritalio.ToolController.MillingDepthAdjuster.HasZATBPositionChanged)
        {
          return GALDELIO.Core.Client.IContracts.Enumerations.Result.OperationSucceeded;
        }

        this.IsCurrentlyAdjusting = true;

        // move back to the last calibrated position
        aResult = this.m_Pritalio.ZAxis1.MoveAbsZ(this.m_Pritalio.PritalioSettings.ToolDepthSensor.LastCalibratedZ2_mm);
        this.m_Pritalio.SynchronizeMachine();

        // disable "adjusting" flag
        this.IsCurrentlyAdjusting = false;

        // A failed return move means the stored position can no longer be trusted, so
        // recalibration is requested.
        if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.OperationSucceeded)
        {
          // recalibration necessary
          return Result.ZATB_CalibrationNecessary;
        }

        return GALDELIO.Core.Client.IContracts.Enumerations.Result.OperationSucceeded;
      }

      // The surface thickness is only added when it was specified; otherwise it contributes
      // nothing.
      if (this.m_Pritalio.PritalioSettings.Material.SurfaceThickness_mmSpecified)
      {
        aZ_mm += this.m_Pritalio.PritalioSettings.Material.SurfaceThickness_mm;
      }

      aTool = this.m_Pritalio.ToolController.CurrentlyLoadedTool;

      // As in AdjustDepth, a ramp offset under 0.001 mm counts as unset. The per-angle user offset
      // is used instead, and other shapes add nothing.
      if (Math.Abs(aTool.OffsetOnRamp) < 0.001)
      {
        aToolType = this.m_Pritalio.ToolController.CurrentToolAngle;

        if (aToolType == GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolShapeType.V_60)
        {
          aZ_mm += this.m_Pritalio.PritalioSettings.ToolDepthSensor.CalibratedValues_60Deg.UserGeneralOffset_mm;
        }
        else if (aToolType == GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolShapeType.E1V_90)
        {
          aZ_mm += this.m_Pritalio.PritalioSettings.ToolDepthSensor.CalibratedValues_90Deg.UserGeneralOffset_mm;
        }
      }
      else
      {
        aZ_mm += aTool.OffsetOnRamp;
      }

      // For example, 90°, width 0.4, surface 0.05 and user offset 0.1 give 0.05 + 0.1 + 0.2 = 0.35
      // mm.
      aZ_mm += aCylinder_mm;

      // adjust
      aResult = AdjustDepth(aZ_mm);

      if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.OperationSucceeded)
      {
        // something went wrong
        return aResult;
      }

      // store data
      this.m_Pritalio.PritalioSettings.ToolDepthSensor.LastCalibratedZ2_mm = this.m_Pritalio.ZAxis1.ExpectedZPosition_mm;
      // Width is stored and depth is set to -1, the reverse of AdjustDepth, so only the latest
      // kind of adjustment is marked as active.
      this.m_Pritalio.ToolController.CurrentAdjustedWidthValue_mm = theMillingWidth_mm;
      this.m_Pritalio.ToolController.CurrentAdjustedDepthValue_mm = -1.0;
      this.m_Pritalio.PritalioSettings.ToolDepthSensor.CurrentlyAdjustedWidth_mm = theMillingWidth_mm;
      this.m_Pritalio.PritalioSettings.ToolDepthSensor.CurrentlyAdjustedDepth_mm = -1.0;

      return aResult;
    }

    /// <summary>
    /// Shows the config dialog.
    /// </summary>
    /// <param name="theWindowOwner">The window owner.</param>
    /// <returns></returns>
    public override GALDELIO.Core.Client.IContracts.Enumerations.Result ShowConfigDialog(Form theWindowOwner)
    {
      m_Pritalio.ShowSettings();

      return GALDELIO.Core.Client.IContracts.Enumerations.Result.OperationSucceeded;
    }

    /// <summary>
    /// Checks whether an Offset on Ramp for the given tool is possible
    /// </summary>
    /// <param name="theOffsetOnRamp_mm">The desired offset on ramp value in [mm].</param>
    /// <param name="theTool">The tool.</param>
    /// <param name="theIsPossible">if set to <c>true</c> Offset On Ramp is possible.</param>
    /// <returns>Result of the operation.</returns>
    public override GALDELIO.Core.Client.IContracts.Enumerations.Result IsOffsetOnRampForWidthPossible(double theOffsetOnRamp_mm, ToolInstance theTool, out bool theIsPossible)
    {
      // in H100 no tool needs an offset so:
      theIsPossible = false;

      // theIsPossible is always false and the call always succeeds, whatever the offset or tool.
      return GALDELIO.Core.Client.IContracts.Enumerations.Result.OperationSucceeded;
    }

    #endregion public
  }
}
