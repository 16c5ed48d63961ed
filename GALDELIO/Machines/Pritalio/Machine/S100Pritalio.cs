using GALDELIO.Core.B.ErrorManagement;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using GALDELIO.Machines.Pritalio.Auxiliaries.Camera;
using GALDELIO.Machines.Pritalio.Auxiliaries.CoverSwitches;
using GALDELIO.Machines.Pritalio.Auxiliaries.SpindleMotor;
using GALDELIO.Machines.Pritalio.Auxiliaries.ToolClampControllers;
using GALDELIO.Machines.Pritalio.ErrorsAndMessages;
using GALDELIO.Machines.Pritalio.SettingsManagement;
using System.Collections.Generic;

namespace GALDELIO.Machines.Pritalio.Machine
{
  /// <summary>
  /// S100: 100.000 RPM.
  /// </summary>
  public sealed class S100Pritalio : SPritalio_SMCU2
  {
    /// <summary>
    /// All created instances based off this type are
    /// going to be placed with a proper default value
    /// into a list, which uses this object as index.
    /// </summary>
    internal S100Pritalio() { }

    /// <summary>
    /// Descrition of warm up times and associated current limitations.
    /// </summary>
    protected override void initWarmUpDescription( )
    {
      // Each pair is elapsed time in seconds and a current fraction: 60 gives 0.15 (15 percent)
      // and 120 gives 0.3 (30 percent).
      List<KeyValuePair<double, double>> description = new List<KeyValuePair<double, double>>( );
      // Valid for default machine. It is not adapted per machine.
      description.Add( new KeyValuePair<double, double>( (double)60,  (double)0.15 ) );     //   1 Minute:  2500 RPM,  15 percent current.
      description.Add( new KeyValuePair<double, double>( (double)120, (double)0.3 ) );      //   2 Minutes: 5000 RPM,  30 Percent.
      // The list replaces the whole description, so any earlier entries are dropped.
      WarmUpDescription = description;
    }

    #region IConcretePritalioComponents Members
    /// <summary>
    /// Initializes each instance of the attribute by calling the related constructor.
    /// </summary>
    protected override GALDELIO.Core.Client.IContracts.Enumerations.Result initMachineComponent_SpindleMotor() 
    {
      m_SpindleMotor = new SpindleMotor_S100( this );
      return GALDELIO.Core.Client.IContracts.Enumerations.Result.Ok;
    }
    protected override GALDELIO.Core.Client.IContracts.Enumerations.Result initMachineComponent_Cover()
    {
      // The second constructor argument is true for this machine; its meaning lies in
      // Cover_SMCU2_S.
      m_Cover = new Cover_SMCU2_S( this, true );
      return GALDELIO.Core.Client.IContracts.Enumerations.Result.Ok;
    }
    public override GALDELIO.Core.Client.IContracts.Enumerations.Mode.SpindleType SpindleMotorType
    {
      // Reports the 100 000 RPM spindle, matching MaxRotation_rpm in the default settings.
      get { return GALDELIO.Core.Client.IContracts.Enumerations.Mode.SpindleType.Spindle100; }
    }
    /// <summary>
    /// Initializes each instance of the attribute by calling the related constructor.
    /// </summary>
    protected override GALDELIO.Core.Client.IContracts.Enumerations.Result initMachineComponent_CameraLight() 
    {
      // This model uses the non-dimmable camera light variant.
      m_CameraLight = new CameraLight_SMCU2_NonDimmable( this ); 
      return GALDELIO.Core.Client.IContracts.Enumerations.Result.Ok;
    }
    #endregion
    #region Methods
    /// <summary>
    /// Sets the members of a given settings instance to the default machine settings
    /// to guarantee a properly initialized system on the first startup, when no settings
    /// file exists at all.
    /// </summary>
    /// <param name="theSettings"></param>
    protected override void initDefaultSettingsForMachine( Settings theSettings )
    {
      // A null settings instance is ignored without error, so no defaults are applied at all.
      if( theSettings != null )
      {
        theSettings.MaxRotation_rpm = 100000;
        theSettings.UsePneumaticPressure = true;

        // The default soft frame is 320 x 320 mm in X and Y with 43.5 mm of Z travel.
        theSettings.SoftFrame_mm = new Rect3D( 0, 320, 0, 320, 0, 43.5 ); // The Z-value should be this size, so that the test cut cutter with height 1mm cuts also the fr4 2 layer material

        // The working area is 317 x 245 mm, inside the 320 x 320 soft frame.
        theSettings.WorkingArea_WithVacuumTable_mm = new Rect2D( 0, 317, 0, 245 );

        // Without a vacuum table the area is the same as with one on this model.
        theSettings.WorkingArea_NoVacuumTable_mm = new Rect2D( 0, 317, 0, 245 );
        theSettings.UseCalibrationFromFile = true;
      }
    }

    protected override string getConfigPath()
    {
      // The file name is tied to the SMCU2 firmware and is made into a full path in place through
      // the ref argument.
      string machineFileExtension = "cfg_smcu2_fw279.ini";
      AddPathInformation( ref machineFileExtension, m_SmcuConfigurationDataPath );
      return machineFileExtension;
    }
    #endregion
    #region Properties And Attributes
    /// <summary>
    /// Short name of concrete machine type.
    /// </summary>
    public override string ShortMachineName { get { return PritalioTypes.S100.ToString(); } }
    /// <summary>
    /// Common type of concrete machine.
    /// </summary>
    public override PritalioTypes MachineType { get { return PritalioTypes.S100; } }

    protected override bool hasZ1Axis
    {
      // This model always reports a Z1 axis.
      get { return true; }
    }

    public override bool HasAutoToolExchange
    {
      // Automatic tool exchange is always reported, so the tool clamp created below is always
      // needed.
      get { return true; }
    }
    protected override GALDELIO.Core.Client.IContracts.Enumerations.Result initMachineComponent_ToolClamp()
    {
      //adapte the S100 IO port status because S100 is different from S103 and S104 
      //SMCU23 COM_CH28 IO62: Clamp = 1
      //SMCU23 COM_CH28 IO63: Clamp = 0
      // SMCU3/Port 0, Bit6: TOOL_ID : 1 = Short Toolclamp (SW), 0 = Long Toolclamp (SK)
        // only S101, S102 and S200 use SW-clamp, others use SK-clamp
      
        //clamp port status:
          //SMCU Port 0 Bit 6  : TOOL_ID (1 = Short Toolclamp, 0 = Long Toolclamp)
          //SMCU Port 0 Bit 7  : Tool clamp Up/Down (0=Clamped, 1=Released)
          //SMCU Port 0 Bit 15 : Tool move forwards (0=ToHome, 1=ToRail)
          //
          //Clamp order in row : SWClamped  SWReleased  SKClamped  SKReleased  FailForward  FollowForward  HomeClamped  Home  Error

          //S100   1           0            0           1          0            1              0            1             0
          //S103   0           1            0           1          0            1              0            1             0
          //S200   1           0            1           0          0            1              0            1             0
          //S101\102 1         0            0           1          1            0              1            0             0

          m_Clamp = new ToolClamp_S100( this );
      // The S100 row in the table above differs from S103 and S200, which is why a model-specific
      // clamp class is used.
      return GALDELIO.Core.Client.IContracts.Enumerations.Result.Ok;
    }
    #endregion
  }
}
