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
   }
}
