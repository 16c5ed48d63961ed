using System;

using GALDELIO.Core;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Machines.Pritalio.Machine;

namespace GALDELIO.Machines.Pritalio.StateControlling.Initializing
{
   /// <summary>
   /// Specialization for startup of SMCU2 machines
   /// </summary>
	public abstract class Startup_SMCU2 : Startup_Common
	{
      /// <summary>
      /// Runs first in StopProcesses. Its result is only returned when every axis stops and the
      /// machine synchronizes, so a failure here by itself does not abort the stop.
      /// </summary>
      protected abstract Enumerations.Result configurePortsForStop();

      #region Constructors

      protected Startup_SMCU2(PritalioController thePritalio) :
         base(thePritalio)
      {
      }
      #endregion Constructors

      /// <summary>
      /// No safe position
      /// </summary>
      /// <returns></returns>
      protected override Enumerations.Result moveToSafePositionAfterReferenceX()
      {
         // These machines have no safe position after referencing X, so this step reports success
         // without moving.
         return Enumerations.Result.eOK;
      }

      /// <summary>
      /// Move to pause position
      /// </summary>
      /// <returns></returns>
      public override Enumerations.Result MoveToStartupDonePosition()
      {
         return(m_Pritalio.Movement.MoveToPause());
      }

      /// <summary>
      /// Copper Machines are All In One packages
      /// </summary>
      /// <returns></returns>
      public override Enumerations.Result EnterSafeStateForSwitchingOff()
      {
         // With no connection there is nothing to move, so switching off counts as successful.
         if (false == m_Pritalio.IsConnected)
         {
            return Enumerations.Result.eOK;
         }

         // Set the sync mode to prevent errors when the controller software gets into
         // an unknown or inconsistent state during switching off
         m_Pritalio.ProcessingMode = ProcessingMode.SYNCHRONOUS;

         // Z is raised to 0 before the XY move so the head does not travel across the board while
         // lowered. If it fails, XY does not move and the spindle is not stopped here.
         Enumerations.Result inResult = m_Pritalio.ZAxis.MoveAbsZ(0d);
         if (Enumerations.Result.eOK != inResult)
         {
            return inResult;
         }

         Enumerations.Result movedToStaticHome = m_Pritalio.Movement.MoveAbs(0d, 0d);

         // The spindle is stopped even when the XY move failed. Only the XY result is returned,
         // and the rotation call's outcome is ignored.
         m_Pritalio.SpindleMotor.SetRotation(0);

         return movedToStaticHome;
      }

      /// <summary>
      /// Not implemented for copper machines
      /// </summary>
      protected override void enterSafeStateForClamp()
      {
      }

      public override Enumerations.Result StopProcesses()
      {

         Enumerations.Result outResult = configurePortsForStop();

         // Every axis the machine reports is stopped. The first negative return aborts the loop,
         // leaving later axes unstopped and the machine unsynchronized.
         foreach (Axis ax in Enum.GetValues(typeof(Axis)))
         {
            if (m_Pritalio.HasAxis(ax))
            {
               if (m_Pritalio.MotionIO.StopAxisProcesses((short)ax) < 0)
               {
                  return Enumerations.Result.eCommunicationError;
               }
            }
         }

         // Synchronizing runs only after all axes have accepted the stop.
         Enumerations.Result inResult = m_Pritalio.SynchronizeMachine();

         if (Enumerations.Result.eOK != inResult) return inResult;

         return Enumerations.Result.eOK;
		}


	}
}
