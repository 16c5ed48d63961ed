using System;
using System.Collections.Generic;


//** Namespace *********************************************************
//**********************************************************************


namespace GALDELIO.Pritalio.Machines.Machine.SMCU4
{
	//*******************************************************************
  //** Using **********************************************************
  //*******************************************************************


  using GALDELIO.CPro2DBase.Machines.Auxiliaries.CameraLightControlling;
  using GALDELIO.Core.Client.IContracts.Enumerations;
  using GALDELIO.Pritalio.Machines.Auxiliaries.Camera;
  using GALDELIO.Pritalio.Machines.Auxiliaries.SpindleMotor;
  using GALDELIO.Pritalio.Machines.Calibration;
  using GALDELIO.Pritalio.Machines.Machine.DeviceInfoControlling;
  using GALDELIO.Pritalio.Machines.SettingsManagement;
  using Mode = GALDELIO.Core.Client.IContracts.Enumerations.Mode;
  using State = GALDELIO.Core.Client.IContracts.Enumerations.State;


  ////*******************************************************************
  ////** Class **********************************************************
  ////*******************************************************************


  public class E44Pritalio : EPritalio_SMCU4 
	{
    /// <summary>
    /// konstruktor
    /// </summary>
    internal E44Pritalio()
      : base()
    {
     
    }

    //*************************************************************
    //** Initialization
    //*************************************************************


    #region initCameraLightComponent
    /// <summary>
    /// Initializes the camera light.
    /// If this derivative uses another camera light, override this to change the property
    /// </summary>
    /// <returns>0..no error, not 0..error</returns>
    protected override Result initMachineComponent_CameraLight()
    {
      // Replaces the camera light set up by the base class with the SMCU4 variant; the machine
      // instance is passed so the light can reach its controller.
      this.m_CameraLight = new CameraLight_SMCU4(this);

      return Result.NoError;
    }
    #endregion



    #region SpindleMotorType
    /// <summary>
    /// get the spindle motor type
    /// </summary>
    public override Mode.SpindleType SpindleMotorType
    {
      get
      {
        // This derivative always reports the spindle as driven over the cowcatcher, whatever
        // settings are loaded.
        return Mode.SpindleType.GSpindleOverCowcatcher;
      }
    }
    #endregion



    #region initSpindleComponent
    /// <summary>
    /// Initializes the spindle component.
    /// If this derivative uses another spindle component, override this to change the property
    /// </summary>
    /// <returns>0..no error, not 0..error</returns>
    protected override Result initMachineComponent_SpindleMotor()
    {
      // Replaces the base spindle component with the SMCU4 variant, bound to this machine
      // instance.
      this.m_SpindleMotor = new SpindleMotor_SMCU4(this);

      return Result.NoError;
    }
    #endregion



  #region initWarmUpDescription
  /// <summary>
    /// Inits the warm up description.
    /// If this derivative uses another warm-up description, override to change the property
    /// </summary>
    protected override void initWarmUpDescription()
    {
      // Each entry is a pair of spindle speed in rpm and run time in minutes, run in list order,
      // so the speed steps up from low to high.
      List<System.Collections.Generic.KeyValuePair<double, double>> theWarmUpDescription;  // rpm, time min
      theWarmUpDescription = new List<System.Collections.Generic.KeyValuePair<double, double>>();
      // 0.5 min is 30 s, so the whole warm-up takes 1 minute: 30 s at 120 rpm, then 30 s at 480
      // rpm.
      theWarmUpDescription.Add(new KeyValuePair<double, double>(120, 0.5));    // 120rpm for 30 s
      theWarmUpDescription.Add(new KeyValuePair<double, double>(480, 0.5));    // 480rpm for 30 s
      // The list is built in full before it is assigned, so WarmUpDescription never holds a
      // partial sequence.
      WarmUpDescription = theWarmUpDescription;
    }
    #endregion

    #region CheckDeviceType



    /// <summary>
    /// check the device type
    /// </summary>
    /// <returns>device type</returns>
    public override Result CheckDeviceType()
    {
      // Only a connected device that reports the E44 type description is accepted; any other type,
      // including a related model, yields DeviceTypesMismatch.
      if (this.m_DeviceInfo.ConnectedTypeDescription == PritalioTypeDescriptionsFromMachine.E44)
      {
        return Result.NoError;
      }
      else
      {
        return Result.DeviceTypesMismatch;
      }
    }

    #endregion

    #region ShortMachineName
    /// <summary>
    /// Gets the short machine name of the derivative.
    /// </summary>
    /// <value>The short machine name of the derivative.</value>
    public override string ShortMachineName
    {
      get
      {
        return "E44";
      }
    }
    #endregion

    
    #region MachineType
		

    /// <summary>
    /// get the machine type
    /// </summary>
    public override PritalioTypes MachineType
    {
      get
      {
        return PritalioTypes.E44;
      }
    }
    #endregion
		
    #region TypeNumberForSN

    /// <summary>
    /// Gets the TypeNumber as used for serial numbers.
    /// </summary>
    /// <value>The TypeNumber as used for serial numbers.</value>
    public override int TypeNumberForSN
    {
      get
      {
        // Fixed type code used when forming serial numbers; it must stay unique among derivatives
        // so serial numbers can be told apart.
        return 16;
      }
    }
    #endregion

    #region DefaultCameraAvailability
    /// <summary>
    /// Gets the default camera availability.
    /// </summary>
    /// <value>The default camera availability.</value>
    public override State.OptionState DefaultCameraAvailability
    {
      get
      {
        // The camera counts as not fitted by default, even though a default camera type is still
        // given for when it is added.
        return State.OptionState.Missing;
      }
    }
    #endregion

    #region DefaultCameraType
    /// <summary>
    /// Gets the default camera type.
    /// </summary>
    /// <value>The default camera type.</value>
    public override GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera.CameraType DefaultCameraType
    {
      get
      {
        return GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera.CameraType.LeapC3840_2160_using_Fr400_Type;
      }
    }
    #endregion

    #region initPossibleSetUpSteps
    /// <summary>
    /// initializes all steps that are generally possible on this machine
    /// e.g. machines without X-Y movement do not need to calibrate the XY table
    /// </summary>
    protected override void initPossibleSetUpSteps()
    {
      // Common steps are set first, so the entries below override whatever the common set gives
      // for these keys.
      this.initCommonSetUpSteps();

      // Spindle calibration applies in both X and Y.
      this.m_PossibleSetUpSteps[SetUpSteps.SpindleCalibX] = true;
      this.m_PossibleSetUpSteps[SetUpSteps.SpindleCalibY] = true;

      // Tool clamp, tool holder and milling-width steps are turned off for this machine.
      this.m_PossibleSetUpSteps[SetUpSteps.AdjustToolClamp] = false;
      this.m_PossibleSetUpSteps[SetUpSteps.CheckToolHolderPositions] = false;
      this.m_PossibleSetUpSteps[SetUpSteps.TeachToolHolderPositions] = false;
      this.m_PossibleSetUpSteps[SetUpSteps.TeachMillingWidthAdjuster] = false;

      // Camera set-up and the offset check stay available, even though the camera is missing by
      // default.
      this.m_PossibleSetUpSteps[SetUpSteps.SetUpCamera] = true;
      this.m_PossibleSetUpSteps[SetUpSteps.CheckCameraOffset] = true;
    }
    #endregion

    #region initDefaultMovementValues_MachineSpecific
    /// <summary>
    /// inits the default movement values_ machine specific.
    /// </summary>
    protected override void initDefaultMovementValues_MachineSpecific()
    {
      // The base values are loaded first, and only the XY jump speed is changed after that;
      // calling base later would undo the 80 mm/s.
      base.initDefaultMovementValues_MachineSpecific();
      this.m_DefaultMovementValues.JumpSpeedXY_mm_s = 80;
    }
    #endregion

    #region initDefaultSettingsForMachine
    /// <summary>
    /// Inits the default settings specific for this machine.
    /// </summary>
    /// <param name="theSettings">The settings object.</param>
    protected override void initDefaultSettingsForMachine(GALDELIO.Pritalio.Machines.SettingsManagement.Settings theSettings)
    {
      // The base defaults are applied first, so the values set here take priority over them.
      base.initDefaultSettingsForMachine(theSettings);

      // With null settings only the base defaults are attempted, and no machine-specific value is
      // set.
      if (theSettings != null)
      {
        // Upper spindle speed limit for this machine, in rpm.
        theSettings.MaxRotation_rpm = 40000;

        // Step sizes for the autofocus search in mm, with a coarse start interval followed by a
        // refine pass.
        theSettings.Camera.AutoFocusStartInterval_mm = 0.35;
        theSettings.Camera.AutoFocusRefineInterval_mm = 0.25;
      }
    }
    #endregion

    #region initMachineComponent_Camera
    /// <summary>
    /// Initializes the camera.
    /// If this derivative uses the camera another camera, override this to change the property
    /// </summary>
    /// <returns>0..no error, not 0..error</returns>
    protected override Result initMachineComponent_Camera()
    {
      // Every E44 gets a Camera_NT, whether or not a camera is fitted.
      this.m_Camera = new GALDELIO.Pritalio.Machines.Auxiliaries.Camera.Camera_NT(this);

      // Camera overwrite, keep for already delivered machines, since the order of the fields in <selection> has changed!!!
      if (this.m_Settings.MachineSynchronization.VersionSettingsFileWritten < new Version(2, 30, 211))
      {
        ((GALDELIO.Pritalio.Machines.Auxiliaries.Camera.Camera_NT)this.m_Camera).OverwriteWithDefaultSettings();
      }

      // Always reports success here; a failed default overwrite is not turned into an error
      // Result.
      return Result.NoError;
    }
    #endregion

    #region isSetUpStepNecessaryForMachineType
    /// <summary>
    /// checks wether the machine needs a set-up step
    /// </summary>
    /// <param name="theStep">the setup step</param>
    /// <returns>true .. is necessary; false .. is not necessary</returns>
    protected override bool isSetUpStepNecessaryForMachineType(SetUpSteps theStep)
    {
      // No set-up step is ever forced as necessary for this machine type, whatever step is passed.
      return false;
    }
    #endregion
	}
}
