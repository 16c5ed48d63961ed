using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.CPro2DBase.Machines.Controller;

namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.ZAxes
{
   /// <summary>
   /// This is the base class for the used Z-axes objects
   /// </summary>
   public abstract class ZAxis2DBase
   {
      protected Machine2D m_Machine;

      protected AxisID m_AxisID;

      protected ZAxis2DBase(Machine2D theMachine) { m_Machine = theMachine; }

      protected ZAxis2DBase(Machine2D theMachine, AxisID theAxisID) : this(theMachine) { m_AxisID = theAxisID; }

      public abstract AxisID ZAxisCode { get; }

      public abstract Result MoveAbsZ(double theZ_mm);

      public abstract Result MoveRelZ(double theZ_mm);

      public abstract Result SetAxisLimitsZ(double theZmin, double theZmax);

      internal abstract bool isZPositionValid(double theZ_mm, bool theIsRelative);

      public abstract Result MeasureAxisSizeZ(ref double theZ_mm);

      public abstract Result MoveToReference();

      public abstract Result ReadMachinePosition(ref double theZ_mm);

      public abstract bool IsMoveableAxis { get; }

      public abstract bool IsFullAxis { get; }

      /// <summary>
      /// Returns TRUE if this Zaxis class object supports speed and acceleration settings.
      /// </summary>
      public abstract bool SupportsSpeedAndAcceleration { get; }

      public abstract Result EnableLimitSwitches(SwitchState theState);

      public abstract Result SetAcceleration(double theAcceleration_m_s_s);

      public abstract bool IsIn25DMode { get; }

      public abstract Result MoveToMax();

      /// <summary>
      /// The position read from the machine; if it cannot be read, the last known position of the movement, else -1.
      /// </summary>
      public double ExpectedZPosition_mm
      {
         get
         {
            double aPosition = -1;
            if (ReadMachinePosition(ref aPosition) != Result.Ok)
            {
               if (m_Machine.Movement != null && m_Machine.Movement.CurrentPosition_mm != null)
               { aPosition = (m_Machine.Movement.CurrentPosition_mm.Z); }
               else
               { aPosition = -1; }
            }
            return aPosition;
         }
      }

      #region switchable axis sensor
      /// <summary>
      /// Switches the axis' reference sensor. This axis has no switchable sensor.
      /// </summary>
      public virtual Result setSensorState(SwitchState theState)
      {
         return Result.CommandNotAvailable;
      }
      #endregion

      #region limits and taught positions the pen toggle reads
      /// <summary>The axis' own limits: this axis holds none (its range is the soft frame's).</summary>
      public ZAxis2DBase Limits { get { return this; } }
      public bool HasUpperLimit { get { return false; } }
      public bool HasLowerLimit { get { return false; } }
      /// <summary>Taught surface and depth positions of the tool on this axis; negative while none is taught.</summary>
      public double SurfacePosition { get; set; } = -1;
      public double DepthPosition { get; set; } = -1;
      #endregion

      #region axis parameters the Z move check reads
      /// <summary>The axis' parameters: the axis holds them itself.</summary>
      public ZAxis2DBase Parameter { get { return this; } }
      /// <summary>Parking height: these axes park at their reference top, height 0.</summary>
      public double Parking { get { return 0; } }
      #endregion
   }
}
