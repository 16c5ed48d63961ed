using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Machines.Pritalio.Machine;

namespace GALDELIO.Machines.Pritalio.Auxiliaries.ZAxes
{
   /// <summary>
   /// This is the base class for the used Z-axes objects
   /// </summary>
   public abstract class ZAxis
   {
      protected PritalioController m_Pritalio;

      /// <summary>
      /// Gets the axis (usually Z or Z1) that is represented or simulated.
      /// </summary>
      public abstract Axis ZAxisCode { get; }

      /// <summary>
      /// Target is an absolute height in mm; implementations check permission before any motion is
      /// commanded.
      /// </summary>
      public abstract GALDELIO.Core.Client.IContracts.Enumerations.Result MoveAbsZ(double theZ_mm);

      /// <summary>
      /// Offset in mm from the current position; a tiny offset may skip the permission check in
      /// implementations.
      /// </summary>
      public abstract GALDELIO.Core.Client.IContracts.Enumerations.Result MoveRelZ(double theZ_mm);

      public abstract GALDELIO.Core.Client.IContracts.Enumerations.Result SetAxisLimitsZ(double theZmin, double theZmax);

      /// <summary>
      /// True when the target lies in the allowed Z range; for relative moves the offset is added
      /// to the current position first.
      /// </summary>
      internal abstract bool isZPositionValid(double theZ_mm, bool theIsRelative);

      /// <summary>
      /// Writes the measured axis length in mm into the argument; on failure the value may be left
      /// partly set.
      /// </summary>
      public abstract GALDELIO.Core.Client.IContracts.Enumerations.Result MeasureAxisSizeZ(ref double theZ_mm);

      /// <summary>
      /// Move Z axis to reference or rest position or "Do nothing" (In case of axis simulation). 
      /// </summary>
      public abstract GALDELIO.Core.Client.IContracts.Enumerations.Result MoveToReference();

      /// <summary>
      /// Returns the current position of the axis, respectively in case of an axis simulation a position that is assumed to be "current".
      /// </summary>
      public abstract GALDELIO.Core.Client.IContracts.Enumerations.Result ReadMachinePosition(ref double theZ_mm);

      /// <summary>
      /// Is it a moveable axis or a simulation that utilises the existing Z axis?
      /// </summary>
      public abstract bool IsMoveableAxis { get; }

      /// <summary>
      /// Is it an axis that stands for a full Z axis?
      /// </summary>
      public abstract bool IsFullAxis { get;}

      /// <summary>
      /// Returns TRUE if this Zaxis class object supports speed and acceleration settings.
      /// </summary>
      public abstract bool SupportsSpeedAndAcceleration { get; }

      /// <summary>
      /// Sets the limit switches to the specified soft state (on, off)
      /// </summary>
      /// <param name="theState">The wanted switch state.</param>
      /// <returns>Returns Result.Ok if switching succeeded.</returns>
      public abstract GALDELIO.Core.Client.IContracts.Enumerations.Result EnableLimitSwitches(GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState theState);

      /// <summary>
      /// Sets the acceleration value to the motor controller of the axis.
      /// </summary>
      public abstract GALDELIO.Core.Client.IContracts.Enumerations.Result SetAcceleration(double theAcceleration_m_s_s);

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      protected ZAxis(PritalioController thePritalio) { m_Pritalio = thePritalio; }

      /// <summary>
      /// Best guess of the current Z in mm: the axis reading, else the cached movement position,
      /// else -1 as a marker for unknown.
      /// </summary>
      internal double ExpectedZPosition_mm
      {
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
         get
         {
            double aPosition = -1;
            // A failed read falls back to the controller's last known position rather than failing
            // the caller.
            if (ReadMachinePosition(ref aPosition) != Result.Ok)
            {
               if (m_Pritalio.Movement.CurrentPosition_mm != null)
               { aPosition = (m_Pritalio.Movement.CurrentPosition_mm.Z); }
               else
               { aPosition = -1; }
            }
            return aPosition;
         }
      }
   }
}
