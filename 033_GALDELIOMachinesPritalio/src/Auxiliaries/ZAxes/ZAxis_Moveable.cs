using System.Windows.Forms;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Machines.Pritalio.UI;

namespace GALDELIO.Machines.Pritalio.Auxiliaries.ZAxes
{
   /// <summary>
   /// Shared logic for axes that really move through MotionIO; subclasses supply the axis code,
   /// full-axis flag and limit switch handling.
   /// </summary>
   public abstract class ZAxis_Moveable : ZAxis
   {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      protected ZAxis_Moveable(PritalioController thePritalio) : base(thePritalio) { }
      #region ZAxis Interface-Methods

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public override GALDELIO.Core.Client.IContracts.Enumerations.Result MoveAbsZ(double theZ_mm)
      {
         // Values within 1 µm below zero snap to 0 so a move to the surface is not rejected by the
         // soft frame check.
         if (theZ_mm < 0 && theZ_mm > -0.001) { theZ_mm = 0; } // Move to 0 (Surface) can be necessary. Account for rounding errors here

         // Checked before permission because the permission checks themselves read the position
         // from MotionIO.
         if(null == m_Pritalio.MotionIO) { return Result.MachineNotConnected; }

         var permission = isZMovementAllowed(theZ_mm, false);
         // Soft frame violations are reported to the user; all other refusals are returned
         // silently.
         if (Result.SoftFrameViolation == permission)
         {
            if (m_Pritalio.Host != HostApplication.SetUpTool && m_Pritalio.EventsAndMessages != null)
            {
               m_Pritalio.EventsAndMessages.ExecuteMessageNeeded(this, GALDELIO.Machines.Pritalio.StateControlling.Messages.MessageEventType.MovementOutOfSoftFrameZ, GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.ServiceFeedback);
            }
            else
            {
               UIHelper.ShowServiceInfo(m_Pritalio.InvokableForm, "Movement to Z= " + theZ_mm + " not possible (Out of Soft Frame or negative value)");
            }
            return permission;
         }


         if (Result.Ok != permission)
         { return permission; }
         permission = m_Pritalio.Cover.IsOperatonAllowed(false);
         if (Result.Ok != permission) { return permission; }

         // Only moves below the pen-up height need the pen check while the pen is expected up.
         if (null != m_Pritalio.Pen && GALDELIO.Core.Client.IContracts.Enumerations.State.PenState.UP == m_Pritalio.Pen.ExpectedState && theZ_mm < m_Pritalio.Pen.PenUpHeight_mm)
         {
            permission = checkPenState(theZ_mm);
            if (Result.Ok != permission) { return permission; }
         }

         // get the old value for a correct movement distance calculation
         double oldPosition = 0;
         // Read before moving so the travelled distance can be logged; a failed read just skips
         // the logging.
         Result result = ReadMachinePosition(ref oldPosition);

         // Set the transaction if for the IO
         m_Pritalio.Transactions.SetTransactionIdInMotionIO();

         int aMoveResult = -1;
         // MotionIO takes micrometres: 2.5 mm is sent as 2500.
         ThreadSafeAccess.InvokeIfRequired(m_Pritalio.MotionIO, () => aMoveResult = m_Pritalio.MotionIO.MoveAxisAbsolute((short)(int)ZAxisCode, theZ_mm * 1000));
         if (aMoveResult<0)
         {
            return Result.MachineBusyWarning;
         }

         // Outside productive mode the call returns without waiting, so the move may still be
         // running.
         if (ProcessingMode.Productive == m_Pritalio.ProcessingMode)
         {
            int aWaitResult = -1;
            ThreadSafeAccess.InvokeIfRequired(m_Pritalio.MotionIO, () => aWaitResult = m_Pritalio.MotionIO.WaitExecutionFinished(int.MaxValue));
            if (aWaitResult < 0)
            {
               return Result.MachineBusyWarning;
            }
         }

         // A negative start position means the old reading is not usable for distance, so it is
         // not counted.
         if ((Result.Ok == result) && (oldPosition >= -0.001) && (null != m_Pritalio.PritalioSettings.LifeTimeData))
         {
            // Distance is stored in µm: moving from 3.2 mm to 1.0 mm adds 2200.
            m_Pritalio.PritalioSettings.LifeTimeData.TotalDistanceZ_um += (ulong)(System.Math.Abs(oldPosition - theZ_mm) * 1000);
         }
            
         return Result.Ok;
      }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      private GALDELIO.Core.Client.IContracts.Enumerations.Result checkPenState(double theZ_mm)
      { 
         // 11 is neither 0 nor 1, so an unset value maps to UNKNOWN.
         int aPenState = 11;
         int penStateRetVal = m_Pritalio.MotionIO.GetPenState(ref aPenState);
         // -6 is reported as the device being unavailable instead of a pen fault.
         if (penStateRetVal == -6)
         {
            return Result.Sm2DeviceUnavailabe;
         }
         
         GALDELIO.Machines.Pritalio.Common.MotionIOConstants.PenState penState = GALDELIO.Machines.Pritalio.Common.MotionIOConstants.PenState.UNKNOWN;
         if (aPenState == 0)
         {  penState = MotionIOConstants.PenState.UP; }
         else if (aPenState == 1)
         {  penState = MotionIOConstants.PenState.DOWN; }
   
         // If the hardware pen is really up, lower it; the moving axis then no longer conflicts
         // with the pen.
         if (Common.MotionIOConstants.ConvertMotionIOReturnValue(penStateRetVal) == Result.Ok && penState == MotionIOConstants.PenState.UP)
         {
            Result aResult = m_Pritalio.Pen.SetPenState(GALDELIO.Core.Client.IContracts.Enumerations.State.PenState.DOWN);
            return aResult;
         }


         string.Format("Illegal Z movement while pen is down! Wanted value: {0}, PenUpHeight: {1}, PenStateFromMotionIO: {2}, GetPenStateResult: {3}", theZ_mm, m_Pritalio.Pen.PenUpHeight_mm, penState, penStateRetVal);   
         return Result.PenMovementInvalid;
      }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      protected GALDELIO.Core.Client.IContracts.Enumerations.Result isZMovementAllowed(double theZ_mm, bool theIsRelative)
      {
         // Soft frame is checked first so callers can tell that refusal apart from tool or area
         // refusals.
         if (isZPositionValid(theZ_mm, theIsRelative) == false)
         { return Result.SoftFrameViolation; }

         double aZPositionToMoveTo_mm = theZ_mm;
         if (theIsRelative == true)
         {  aZPositionToMoveTo_mm = (ExpectedZPosition_mm + theZ_mm); }
         // Axes that are not full axes skip the tool, pen and working area rules.
         if (IsFullAxis == false)
         { return Result.Ok; }

         // Set-up, test and service contexts bypass the tool and area rules.
         if (m_Pritalio.Host == HostApplication.SetUpTool || m_Pritalio.Host == HostApplication.TestApplication || 
            m_Pritalio.ApplicationMode == ApplicationMode.SERVICE)
         { return Result.Ok; }

         Core.Utility.Point2D aExpPosition = m_Pritalio.Movement.GetExpectedPosition();
         // An unknown XY position is handled as outside the working area, the stricter case.
         if ((null == aExpPosition) || (!(m_Pritalio.PritalioSettings.WorkingArea_mm.IsInside(aExpPosition))))
         { 
            GALDELIO.Core.Client.IContracts.Enumerations.Result aResult = isZMovementAllowedOutsideWorkingArea(aZPositionToMoveTo_mm);
            return aResult;
         }
         else
         {
            GALDELIO.Core.Client.IContracts.Enumerations.Result aResult = isMovementAllowedInsideWorkingArea(aZPositionToMoveTo_mm);
            return aResult;
         }  
      }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      private GALDELIO.Core.Client.IContracts.Enumerations.Result isMovementAllowedInsideWorkingArea(double thePositionToMoveTo_mm)
      {
         // A target of 0 (within 1 µm) is always allowed.
         if (System.Math.Abs(thePositionToMoveTo_mm) < 0.001) // From faster if to call everytime
         { return Result.Ok; }
         if (m_Pritalio.ActiveOperations.Contains(ActiveOperation.TeachMaterialHeight25D))
         { return Result.Ok; }

         if (m_Pritalio.ToolController.ActiveToolId >= 0) // Tool
         {
            // Tool moves up to pen-up height plus 1 µm need no spindle; deeper moves need the
            // spindle turning.
            if (thePositionToMoveTo_mm > m_Pritalio.Pen.PenUpHeight_mm + 0.001) // Move to PenUpPosition should always be allowed
            {
               if (m_Pritalio.SpindleMotor.ExpectedMotorRotation > 0)
               { return Result.Ok; }
               else
               { return Result.ToolMovementInvalid; }
            }
         }
         else // Pen
         {
            // With no tool, only targets above the surface height are refused.
            if (thePositionToMoveTo_mm > m_Pritalio.PritalioSettings.SurfaceHeight_mm)
            {
               return Result.ToolMovementInvalid;
            }
         }
         return Result.Ok;
      }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      private GALDELIO.Core.Client.IContracts.Enumerations.Result isZMovementAllowedOutsideWorkingArea(double thePositionToMoveTo_mm)
      {
         if (System.Math.Abs(thePositionToMoveTo_mm) < 0.001) // From faster if to call everytime
         { return Result.Ok; }
         // Without an auto tool exchange, heights up to pen-up height are allowed anywhere.
         if (!m_Pritalio.HasAutoToolExchange && thePositionToMoveTo_mm <= m_Pritalio.Pen.PenUpHeight_mm)
         { return Result.Ok; }

         // These operations need Z moves outside the working area.
         if (m_Pritalio.ActiveOperations.Contains(ActiveOperation.MachineSetUpDialog) ||
            m_Pritalio.ActiveOperations.Contains(ActiveOperation.ReadFiducials) ||
            m_Pritalio.ActiveOperations.Contains(ActiveOperation.TeachToolExchange) ||
            m_Pritalio.ActiveOperations.Contains(ActiveOperation.ToolAdjusting) ||
            m_Pritalio.ActiveOperations.Contains(ActiveOperation.ToolExchange) ||
            m_Pritalio.ActiveOperations.Contains(ActiveOperation.AutoFocus))
         { return Result.Ok; }

         if (m_Pritalio.GetOptionAvailability(Options.Camera) == GALDELIO.Core.Client.IContracts.Enumerations.State.OptionState.Available)
         {
            bool inWorkingAreaAndInFocus;
            // With a camera, a target that keeps the camera in focus over the working area is
            // allowed.
            Result result = m_Pritalio.Camera.InWorkingAreaInFocus(thePositionToMoveTo_mm, out inWorkingAreaAndInFocus);
            if (inWorkingAreaAndInFocus && result == Result.Ok)
            { return Result.Ok; }
         }
         
         return Result.ZMovementToolOutsideWorkingArea;
      }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public override GALDELIO.Core.Client.IContracts.Enumerations.Result MoveRelZ(double theZ_mm)
      {
         // Offsets under 0.5 µm skip the permission check but are still sent to MotionIO.
         if (System.Math.Abs(theZ_mm) >= 0.0005 && Result.Ok != isZMovementAllowed(theZ_mm, true))
         { return Result.AxesMovementUnsuccesful; }

         Result aResult = m_Pritalio.Cover.IsOperatonAllowed(false);
         if (Result.Ok != aResult) { return aResult; }

         // Set the transaction if for the IO
         m_Pritalio.Transactions.SetTransactionIdInMotionIO();
         int aMoveResult = m_Pritalio.MotionIO.MoveAxisRelative((short)(int)ZAxisCode, theZ_mm * 1000);

         // Unlike the absolute move, any nonzero return counts as failure here.
         if (aMoveResult != 0)
         {
            return Result.MachineBusyWarning;
         }         

         if (ProcessingMode.Productive == m_Pritalio.ProcessingMode)
         {
            int aWaitResult = m_Pritalio.MotionIO.WaitExecutionFinished(int.MaxValue);
            if (aWaitResult < 0)
            {
               return Result.MachineBusyWarning;
            }
         }

         if (null != m_Pritalio.PritalioSettings.LifeTimeData)
         {
            // Logs the commanded offset even if the move was clipped; 0.75 mm adds 750 µm.
            m_Pritalio.PritalioSettings.LifeTimeData.TotalDistanceZ_um += (ulong)(System.Math.Abs(theZ_mm) * 1000);
         }

         return Result.Ok;
      }


      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public override GALDELIO.Core.Client.IContracts.Enumerations.Result SetAxisLimitsZ(double theZmin, double theZmax)
      {
         // Limits are passed unscaled, unlike moves which are multiplied by 1000; the wait always
         // runs, regardless of mode.
         if (m_Pritalio.MotionIO.SetAxisLimits((short)(int)ZAxisCode, theZmin, theZmax) < 0 || m_Pritalio.MotionIO.WaitExecutionFinished(int.MaxValue) < 0)
         { return Result.AxesMovementUnsuccesful; }

         return Result.Ok;
      }
      
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal override bool isZPositionValid(double theZ_mm, bool theIsRelative)
      {
         if (theIsRelative)
         {
            double oldPosition = 0;
            Result result = ReadMachinePosition(ref oldPosition);
            if (Result.Ok != result) { return false; }

            double wantedPosition = oldPosition + theZ_mm;

            // Without a soft frame only negative heights are refused.
            if (m_Pritalio.PritalioSettings.SoftFrame_mm != null)
            {
               if (wantedPosition > m_Pritalio.PritalioSettings.SoftFrame_mm.ZMax || wantedPosition < m_Pritalio.PritalioSettings.SoftFrame_mm.ZMin)
               {
                  return false;
               }
            }
            else
            {
               if (wantedPosition < 0)
               { return false; }
            }
         }
         else
         {
            if (m_Pritalio.PritalioSettings.SoftFrame_mm != null)
            {
               if (theZ_mm > m_Pritalio.PritalioSettings.SoftFrame_mm.ZMax || theZ_mm < m_Pritalio.PritalioSettings.SoftFrame_mm.ZMin)
               {
                  return false;
               }
            }
            else
            {
               if (theZ_mm < 0)
               { return false; }
            }
         }
         return true;
      }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public override GALDELIO.Core.Client.IContracts.Enumerations.Result MoveToReference()
      {
         Result aResult = m_Pritalio.Cover.IsOperatonAllowed(false);
         if (Result.Ok != aResult) { return aResult; }

         int ret = m_Pritalio.MotionIO.MoveAxisToReference((short)(int)ZAxisCode);
         // DoEvents keeps the UI responsive before reporting the failure.
         if (ret < 0) { System.Windows.Forms.Application.DoEvents(); return Common.MotionIOConstants.ConvertMotionIOReturnValue(ret); }

         if (ProcessingMode.Productive == m_Pritalio.ProcessingMode)
         {
            int wait = m_Pritalio.MotionIO.WaitExecutionFinished(int.MaxValue);
            if (wait < 0) { System.Windows.Forms.Application.DoEvents(); return Common.MotionIOConstants.ConvertMotionIOReturnValue(wait); }
         }

         // After referencing, a full axis is taken to have the pen down.
         if (IsFullAxis)
         { m_Pritalio.Pen.CurrentState = GALDELIO.Core.Client.IContracts.Enumerations.State.PenState.DOWN; }
         return Result.Ok;
      }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public override GALDELIO.Core.Client.IContracts.Enumerations.Result ReadMachinePosition(ref double theZ_mm)
      {
         try
         {
            // MotionIO returns µm; the value is converted to mm below only on success.
            int pos = m_Pritalio.MotionIO.GetAxisPosition((short)(int)ZAxisCode, ref theZ_mm);

            if (pos < 0) { return Result.ToolMovementInvalid; }
         }
         catch
         { return Result.InternalProgrammingError; }

         // Example: 12500 µm becomes 12.5 mm.
         theZ_mm = theZ_mm / 1000.0;
         return Result.Ok;
      }

      #endregion ZAxis Interface-Methods

      public override bool IsMoveableAxis { 
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
         get { return true; } }

      #region Properties and Methods which are used by the derived classes

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      protected GALDELIO.Core.Client.IContracts.Enumerations.Result executeMeasureAxisSizeZ(ref double theZ_mm)
      {
         double aMin = .0;
         double anOffset = .0;
         double aMeas = .0;
         double aMax = .0;

         {
            // Starts a motion range measurement, then waits for it to end before reading the
            // limits.
            int retVal = m_Pritalio.MotionIO.MoveMeasureAxisMotionRange((short)(int)ZAxisCode, 0);
            if (retVal < 0)
            { return Common.MotionIOConstants.ConvertMotionIOReturnValue(retVal); }
         }

         {
            int retVal = m_Pritalio.MotionIO.WaitExecutionFinished(int.MaxValue);  
            if (retVal < 0)
            { return Common.MotionIOConstants.ConvertMotionIOReturnValue(retVal); }
          }

          {
             int retVal = m_Pritalio.MotionIO.GetAxisLimits((short)(int)ZAxisCode, ref aMin, ref anOffset, ref aMeas, ref aMax);
             // The maximum limit in µm is the axis size: 48000 becomes 48.0 mm, set even when the
             // read reports an error.
             theZ_mm = aMax / 1000.0;
             if (retVal < 0)
             { return Common.MotionIOConstants.ConvertMotionIOReturnValue(retVal); }
          }

         return Result.Ok;
      }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public override GALDELIO.Core.Client.IContracts.Enumerations.Result SetAcceleration(double theAcceleration_m_s_s)
      {
         // Axes without speed and acceleration support reject the call without touching MotionIO.
         if (!SupportsSpeedAndAcceleration)
         {
            return Result.ErrorUnspecified;
         }

          int retVal = m_Pritalio.MotionIO.SetAxisAcceleration((short)(int)ZAxisCode, theAcceleration_m_s_s); 
          if (retVal < 0)
          { return Common.MotionIOConstants.ConvertMotionIOReturnValue(retVal); }

         return Result.Ok;
      }
      #endregion Properties and Methods which are used by the derived classes
   }
}
