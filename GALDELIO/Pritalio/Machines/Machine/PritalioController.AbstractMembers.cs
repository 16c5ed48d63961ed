using System;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Linq;
using System.Runtime.InteropServices;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Core.UI.Common.CoreResources;
using Emgu.CV;
using Emgu.CV.CvEnum;
using Emgu.CV.Structure;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.MotionIO.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Core.Utility.Xml;
using GALDELIO.Core.MotionIO;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.ZAxes;
using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.Core.Client;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.MovementControlling;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Initializing;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Connecting;
using GALDELIO.Pritalio.Machines.Auxiliaries.LifeTimeCounting;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Pritalio.Machines.ToolControlling;
using GALDELIO.Pritalio.Machines.UI;
using GALDELIO.Pritalio.Machines.Auxiliaries.MillingDepthAdjusting;
using GALDELIO.Pritalio.Machines.Auxiliaries.PenController;
using GALDELIO.Pritalio.Machines.Auxiliaries.SpindleMotor;
using GALDELIO.Pritalio.Machines.StateControlling;
using GALDELIO.Pritalio.Machines.StateControlling.Messages;
using Timer = System.Windows.Forms.Timer;

namespace GALDELIO.Pritalio.Machines.Machine
{
  /// <summary>
  /// Base class for classes that control (B100, B40, E-Serie, Quadro, b20m)
  /// </summary>
  [ComVisible(false)]
  public abstract partial class PritalioController : Machine2D
  {
    #region Enums, Constants, Fields, Properties, Indexers

    /// <summary>Described in the superclass</summary>
    public override OptionState DefaultLaserAvailability
    {
      // Fixed value with no state, so reading it before the settings or the connection exist is
      // harmless.
      get
      {
        // Every controller in this family reports the laser as unavailable by default; a model
        // that has a laser has to override this property.
        return OptionState.Unavailable;
      }
    }

    /// <summary>Gibt die Achse an, die invertiert werden muss.</summary>
    public override AxisID InvertedAxis
    {
      // Read by the base class when mapping coordinates, so the value has to stay constant for the
      // lifetime of the controller.
      get
      {
        // Only Y is reported as inverted; X and Z keep their direction. A derived model that
        // inverts a different axis must override this again.
        return AxisID.Y;
      }
    }
    
    /// <summary>Describes whether this machine has the capability of switching the milling tools automatically</summary>
    public abstract bool HasAutoToolExchange { get; }

    /// <summary>Hier werden die 2D-Settings des Automaten vorgehalten.</summary>
    public override MachineSettings Settings2D
    {
      // Same object as Settings, only typed more narrowly, so changes made through either view are
      // visible in the other.
      get
      {
        // Hard cast rather than "as": if Settings holds an object that is not a MachineSettings,
        // this getter throws InvalidCastException instead of returning null, so callers never need
        // a null check for a wrong type.
        return (MachineSettings)this.Settings;
      }
    }

    /// <summary>
    /// Spindle motor controller
    /// </summary>
    public SpindleMotor SpindleMotor { get; private set; }

    /// <summary>
    /// <para>The default tls file name for this machine.</para> 
    /// <para>Override if your machine uses special tools except of those of a C-Pro 7 machine</para>
    /// </summary>
    protected virtual string DefaultTlsFileName { get { return "Default.tls"; } }

    /// <summary>Default boundaries of the soft frame (toolbox)</summary>
    internal abstract Rect3D DefaultSoftFrame_mm { get; }

    /// <summary>The EventsAndMessages provides the stuff needed for this machines communication with their clients</summary>
    public EventsAndMessages EventsAndMessages { get; private set; }

    #endregion


    #region Events

    #endregion


    #region Event registrations

    #endregion


    #region Delegates

    #endregion


    #region Constructors, Destructors, Finalizers

    #endregion


    #region Methods
    
    /// <summary>
    /// Resets the device specific <see cref="Settings"/> to default values
    /// </summary>
    /// <param name="theSettings">values to reset</param>
    protected abstract void initDefaultSettingsForMachine(Settings theSettings);

    /// <summary>
    /// Handles status information coming from the GALDELIO.MotionIO interface
    /// </summary>
    /// <returns>true if we handled the Event</returns>
    protected abstract bool handleMotionIOEvent(InfoType theEventType, int theEventCode, int theOriginalEventCode);

    /// <summary>
    /// Cleans up after an error occured.
    /// </summary>
    /// <param name="theErrorCode"></param>
    /// <returns></returns>
    /// <remarks>
    /// Is called in the <see cref="GALDELIOMotionIO_Info"/> handler if a Predicate matches.
    /// We cannot use a error handler, though, as we are not allow to call any SetIOPort method
    /// outside the MotionIOs Event handler.
    /// Hence, this method is registered in a list and iterated by the <see cref="GALDELIOMotionIO_Info"/> handler
    /// </remarks>
    public abstract Result CleanUpAfterError(int theErrorCode);

    #endregion
  }



}
