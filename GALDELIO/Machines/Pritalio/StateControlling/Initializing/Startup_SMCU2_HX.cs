using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Machines.Pritalio.SettingsManagement;
using System.Collections.Generic;

namespace GALDELIO.Machines.Pritalio.StateControlling.Initializing
{
  /// <summary>
  /// SMCU2 and HX axis (3 axis).
  /// </summary>
  public abstract class Startup_SMCU2_HX : Startup_SMCU2
  {
    #region Methods

    /// <summary>
    /// Constructor, saving class parameters in
    /// local class variables.
    /// </summary>
    /// <param name="thePritalio">An instance of the currently connected machine.</param>
    public Startup_SMCU2_HX( PritalioController thePritalio ) : base( thePritalio ) { }

    /// <summary>
    /// This generic method is used to set internal settings
    /// of the USOFT board for a SMCU2 system with three axis
    /// </summary>
    /// <returns>GALDELIO.Core.Client.IContracts.Enumerations.Result</returns>
    protected GALDELIO.Core.Client.IContracts.Enumerations.Result setCommonStartupValues( )
    {
      // Collects whether any soft-frame value was repaired, so the frame is pushed to the machine
      // only once and only when something changed.
      bool isSoftFrameChanged = false;

      // Ensure soft frame present.
      if( m_Pritalio.PritalioSettings.SoftFrame_mm == null )
      {
        // A missing frame gets 420 x 378 mm in X and Y with zero Z range; the later XMax and YMax
        // checks then pass unchanged.
        m_Pritalio.PritalioSettings.SoftFrame_mm = new Rect3D( 0, 420, 0, 378, 0, 0 );
        isSoftFrameChanged = true;
      }
      // Zero or negative limits are treated as unset and replaced one axis at a time, so a valid
      // XMax survives a bad YMax and vice versa.
      if( m_Pritalio.PritalioSettings.SoftFrame_mm.XMax <= 0.0 )
      {
        m_Pritalio.PritalioSettings.SoftFrame_mm.XMax = 420; // We set at least our minimal possible work area
        isSoftFrameChanged = true;
      }
      if( m_Pritalio.PritalioSettings.SoftFrame_mm.YMax <= 0.0 )
      {
        m_Pritalio.PritalioSettings.SoftFrame_mm.YMax = 378; // We set at least our minimal possible work area
        isSoftFrameChanged = true;
      }
      
      if( isSoftFrameChanged )
      {
        // A failed transfer aborts startup before any port or homing command is sent to the
        // controller.
        Result ret = GALDELIO.Machines.Pritalio.SettingsManagement.SettingSynchronization.setSoftFrame( m_Pritalio, m_Pritalio.PritalioSettings );
        if( ret != Result.Ok )
          return ret;
      }


      // Set config of DMC0:
      // 00=OUT_0_TOOL_PRESSURE_VALVE,
      // 01=OUT_1_VACUUM_GENERATOR,
      // 02=OUT_2_VACUUM_TABLE_VALVE,
      // 03=OUT_3_DESTINATION_COUNTER_RESET
      this.m_Pritalio.MotionIO.PutScriptCommand( "_set_parameter(smcu.com.io.config_in_port, [3,3,0,3,1,3,3,3]);" );
      // Output configuration is sent after the input configuration of the same port group; the
      // DMC0 pair below follows the same order.
      this.m_Pritalio.MotionIO.PutScriptCommand( "_set_parameter(smcu.com.io.config_out_port, [1,1,1,1,1,1,1,1]);" );
      // Destination counter in Y output for vacuum onTime calculations
      this.m_Pritalio.MotionIO.PutScriptCommand("_set_parameter(smcu.dmc0.io.config_in_port,[0,0,0,0]);");
      this.m_Pritalio.MotionIO.PutScriptCommand("_set_parameter(smcu.dmc0.io.config_out_port,[1,1,1,1]);");
      
      // Set coordinates of home position in millimeter
      this.m_Pritalio.MotionIO.PutScriptCommand( "_set_parameter(smcu.acx.mc.home_offset, 400.0 * _axis_resolution[axis_x]);" );
      // The home offset is given as 400.0 times the axis resolution, so the controller receives it
      // in its own units rather than in millimetres.
      this.m_Pritalio.MotionIO.PutScriptCommand( "_set_parameter(smcu.acy.mc.home_offset, 400.0 * _axis_resolution[axis_y]);" );

      // Set parameters for referencing
      this.m_Pritalio.MotionIO.PutScriptCommand( "set_parameter(smcu.acx.mc.home_mode, 1);" );
      // Homing mode and velocity are set for X and Y only.
      this.m_Pritalio.MotionIO.PutScriptCommand( "set_parameter(smcu.acy.mc.home_mode, 1);" );

      // Set reference speed
      this.m_Pritalio.MotionIO.PutScriptCommand( "set_parameter(smcu.acx.mc.home_velocity, [8.0;1.0]);" );
      // Each velocity is a two-value list, here 8.0 and 1.0, applied identically to X and Y.
      this.m_Pritalio.MotionIO.PutScriptCommand( "set_parameter(smcu.acy.mc.home_velocity, [8.0;1.0]);" );

      // SMCU @ 6 is for cover input, which has to be set by program instead of set as fix if- or bit-pattern (e.g.: S100: fixed bit 0x33)
      this.m_Pritalio.MotionIO.PutScriptCommand( "set_parameter(smcu.com.io.config_in_port[6],[51]);" );
      
      // Set simulate pen mode.
      int ioRet = this.m_Pritalio.MotionIO.SetSimulatePenWithPort( 22, 0 );
      // A negative return from the IO layer is converted to a Result and ends startup; later port
      // setup and synchronisation are skipped.
      if( ioRet < 0 )
        return MotionIOConstants.ConvertMotionIOReturnValue( ioRet );

      // Remark: The following port values have been validated on Integration
      // 2014-05-28. See the code before the refactoring for settings per machine.

      // Set ports 0, 1 of SMCU for STB mode (output)
      this.m_Pritalio.MotionIO.PutScriptCommand("set_parameter(smcu.com.io.config_out_port[0],[1+4]);");
      // Ports 0 and 1 get the value 1+4, that is 5; the shutdown override below writes 1 back to
      // the same ports.
      this.m_Pritalio.MotionIO.PutScriptCommand( "set_parameter(smcu.com.io.config_out_port[1],[1+4]);" );
      // Set ports 3 of DMC0 for STB mode (output)
      this.m_Pritalio.MotionIO.PutScriptCommand( "set_parameter(smcu.dmc0.io.config_out_port[3],[1+4]);" );

      // Ensure that proper config data is written to the machine.
      Result syncResult = this.m_Pritalio.SynchronizeMachine( );
      // Synchronisation runs last so that it follows every configuration command above.
      if( syncResult != Result.Ok )
        return syncResult;

      return Result.Ok;
    }
    #endregion
    #region Overrides
    /// <summary>
    /// Called by prepareForShutdown() method, where needed setttings are before shutdown are set.
    /// </summary>
    protected override GALDELIO.Core.Client.IContracts.Enumerations.Result configurePortsForStop( )
    {
      // Every command is sent before any result is checked, so a failure on one port does not keep
      // the others from being reset.
      List<int> rets = new List<int>( );
      // Port: 0: pressure for tool, 1: vacuum
      rets.Add( this.m_Pritalio.MotionIO.PutScriptCommand( "set_parameter(smcu.com.io.config_out_port[0],[1]);" ) );
      // The value 1 written here undoes the 1+4 set for these ports at startup.
      rets.Add( this.m_Pritalio.MotionIO.PutScriptCommand( "set_parameter(smcu.com.io.config_out_port[1],[1]);" ) );
      // Port: 3 stop/start measure
      rets.Add( this.m_Pritalio.MotionIO.PutScriptCommand( "set_parameter(smcu.dmc0.io.config_out_port[3],[1]);" ) );

      // Only the first negative result is reported; later failures are not surfaced.
      foreach( int ret in rets )
        if( ret < 0 )
          return MotionIOConstants.ConvertMotionIOReturnValue( ret );

      return Result.Ok;
    }
    #endregion
  }
}
