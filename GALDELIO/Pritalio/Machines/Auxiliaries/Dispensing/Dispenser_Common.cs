using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.MotionIO;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Initializing;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.MovementControlling;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Pritalio.Machines.StateControlling.Messages;
using GALDELIO.Pritalio.Machines.ToolControlling;
using GALDELIO.Pritalio.Machines.UI;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.Dispensing
{
    /// <summary>
    /// abstract class which handles dispenser common actions
    /// </summary>
    public abstract class Dispenser_Common : Dispenser
    {
        protected Dispenser_Common(GALDELIO.Pritalio.Machines.Machine.PritalioController thePritalio)
            : base(thePritalio)
        {
        }

        /// <summary>
        /// The last used dispense time in ms which is used to estimate a change in dispense characteristics
        /// </summary>
        double m_LastUsedDispenseTime_ms;

        /// <summary>
        /// True if the dispenser is currently exchanged
        /// </summary>
        protected bool m_IsCurrentlyChangingDispenser = false;

        /// <summary>
        /// execute dispense action
        /// </summary>
        /// <param name="theDispenseTime_ms"></param>
        /// <param name="theDispenseStopTime_ms"></param>
        /// <returns></returns>
        protected abstract Result executeDispense(double theDispenseTime_ms, double theDispenseStopTime_ms);

        /// <summary>
        /// check if exchange still needed
        /// </summary>
        /// <param name="isOperationNeeded"></param>
        protected abstract void checkExchangeStillNeeded(out bool isOperationNeeded);

        /// <summary>
        /// Clean the tip in the size measuring area and start measuring afterwards
        /// </summary>
        /// <param name="theManualCenteringDelegate">delegate method which is called if user need to leave the dispenser machine and need to do the measurement manually</param>
        /// <returns>Execution status</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Result CleanAndMeasureOffsetXY(EventHandler<GALDELIO.CPro2DBase.Machines.Alignment.ManualCenteringNeededEventArgs> theManualCenteringDelegate)
        {
            if (!this.IsInDispenseMode)
            {
                return Result.MachineNotHomed;
            }

            // clean in the first measuring area to be sure that top of the tip is completly free of LPM
            Result executionResult = cleanInMeasureSizeArea(this.m_Pritalio.PritalioSettings.Dispenser.OffsetTeachingTime_ms);
            if (executionResult != Result.Ok)
            {
                return executionResult;
            }

            m_Pritalio.SynchronizeMachine();
            Application.DoEvents();

            // do the measurement on the dispenser offset
            Result measurementStatus = this.MeasureOffsetXY(theManualCenteringDelegate);

            return measurementStatus;

        }


        /// <summary>
        /// clean the tip in the size measurement area
        /// </summary>
        /// <param name="theCleaningTime_ms">if > 0 the given cleaning time is taken otherwise the standard cleaning times are used</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Result cleanInMeasureSizeArea(double theCleaningTime_ms)
        {
            // store current dispense time and set teaching dispense time
            double standardDispenseTime_ms = this.m_Pritalio.PritalioSettings.DispenseTime_ms;
            // The current dispense time is captured before the try so the finally can restore it;
            // it is restored only if it was positive, so a zero or negative value left by a tool
            // without parameters is replaced by the cleaning time instead of being put back.
            try
            {
                if (this.m_Pritalio == null||this.m_Pritalio .PritalioSettings == null)
                {
                    return Result.ParameterUnknownOrInvalid;
                }

                // A missing or empty cleaning time list is replaced by four shots of 200 ms each,
                // so the list always has at least one entry, and the setting itself is changed,
                // not just a local copy.
                if (this.m_Pritalio.PritalioSettings.Dispenser.CleaningTimes_ms == null || this.m_Pritalio.PritalioSettings.Dispenser.CleaningTimes_ms.Count == 0)
                {
                    // add on default cleaning time
                    this.m_Pritalio.PritalioSettings.Dispenser.CleaningTimes_ms = new System.Collections.Generic.List<double>();
                    this.m_Pritalio.PritalioSettings.Dispenser.CleaningTimes_ms.Add(200.0);
                    this.m_Pritalio.PritalioSettings.Dispenser.CleaningTimes_ms.Add(200.0);
                    this.m_Pritalio.PritalioSettings.Dispenser.CleaningTimes_ms.Add(200.0);
                    this.m_Pritalio.PritalioSettings.Dispenser.CleaningTimes_ms.Add(200.0);
                }

                // One measurement point is created per cleaning time, so the count of cleaning
                // times decides how many shots are placed in the size measurement area.
                List<Point2D> positionsOfMeasurement = this.fillPointList(this.m_Pritalio.PritalioSettings.Dispenser.CleaningTimes_ms.Count);

                if (positionsOfMeasurement == null || positionsOfMeasurement.Count < 1)
                {
                    return Result.StateReturnedByMachineNotAccepted;
                }

                // set head to dispenser
                this.m_Pritalio.Head.SetActiveHead(HeadTypes.Dispensing, false);

                // A positive cleaning time overrides the dispense time for the shots below; zero
                // or a negative value keeps the current dispense time.
                if (theCleaningTime_ms > 0)
                {
                    this.m_Pritalio.PritalioSettings.DispenseTime_ms = theCleaningTime_ms;
                }

                // A dispense time of 0.001 ms or less is treated as unset and replaced by 200 ms,
                // so the shots always dispense something.
                if (this.m_Pritalio.PritalioSettings.DispenseTime_ms <= 0.001)
                {
                    this.m_Pritalio.PritalioSettings.DispenseTime_ms = 200;
                }

                // move the head into the size measurement area, clean and assess
                return dispenseInSizeMeasurementArea(positionsOfMeasurement, m_Pritalio.PritalioSettings.Dispenser.CleaningTimes_ms);
            }
            finally
            {
                // The finally block also runs after the early returns above, so the dispense time
                // is restored even when validation or the movement fails.
                if (standardDispenseTime_ms > 0)
                {
                    this.m_Pritalio.PritalioSettings.DispenseTime_ms = standardDispenseTime_ms;
                }
            }
        }

        /// <summary>
        /// Dispense in the size measurement area at the points given from the list the given time
        /// </summary>
        /// <param name="theShotPoints_mm">dinsense position</param>
        /// <param name="theDispenseTimes_ms">List of dinsense times</param>
        /// <returns>Exectuion status</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected Result dispenseInSizeMeasurementArea(List<Point2D> theShotPoints_mm, List<double> theDispenseTimes_ms)
        {
            if (this.m_Pritalio.PritalioSettings.IsVacuumTableMounted)
            {
                // switch vacuum on in case it is mounted
                this.m_Pritalio.VacuumCleaner.SetVacuumStatus(GALDELIO.Core.Client.IContracts.Enumerations.State.ExhaustState.On);
            }

            for (int i = 0; i < theShotPoints_mm.Count; i++)
            {
                // move to the command position
                Result status = m_Pritalio.Head.MoveAbs(theShotPoints_mm[i]);
                if (status != Result.Ok)
                {
                    return status;
                }

                // The point is stored after a successful move, so the next call to fillPointList
                // continues one step further instead of dispensing on the same spot again.
                Point2D.DeepCopyValues(theShotPoints_mm[i], m_Pritalio.PritalioSettings.Dispenser.LastSizeMeasurementPoint_mm);

                // store dispense time
                double storedDispenseTime = this.m_LastUsedDispenseTime_ms;

                // set default cleaning time in case it is set by user
                if (this.m_Pritalio.PritalioSettings.DispenseTime_ms > 0)
                {
                    // Setting the last used time to the current dispense time keeps penDown from
                    // seeing a change of more than 5 percent, so it does not start an adaptive
                    // cleaning run in the middle of this one.
                    this.m_LastUsedDispenseTime_ms = this.m_Pritalio.PritalioSettings.DispenseTime_ms;
                }

                // head down
                status = this.ExecuteSetPenState(PenState.Down);
                if (status != Result.Ok)
                {
                    // The previous last used time is restored only when lowering the head fails;
                    // if raising the head fails, the value set above is kept.
                    this.m_LastUsedDispenseTime_ms = storedDispenseTime;
                    return status;
                }

                // head up
                status = this.ExecuteSetPenState(PenState.Up);
                if (status != Result.Ok)
                {
                    return status;
                }
            }

            return Result.Ok;
        }

        /// <summary>
        /// fill the point list needed for the cleaning purposes
        /// </summary>
        /// <param name="theNumberOfPoints">number of points which should be filled</param>
        /// <returns>List of points</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected List<Point2D> fillPointList(int theNumberOfPoints)
        {
            // fill the point list at the first position
            List<Point2D> positionsOfMeasurement = new List<Point2D>();

            // create the point list of cleaning positions for each cleaning run
            for (int i = 0; i < theNumberOfPoints; i++)
            {
                Point2D newPos_mm;
                if (i == 0)
                {
                    // The first point continues one X step after the last stored measurement point
                    // when one is stored, otherwise it starts at the minimum corner of the area.
                    if (this.m_Pritalio.PritalioSettings.Dispenser.ShouldSerializeLastSizeMeasurementPoint_mm())
                    {
                        newPos_mm = this.m_Pritalio.PritalioSettings.Dispenser.LastSizeMeasurementPoint_mm +
                                    new Point2D(this.m_Pritalio.PritalioSettings.Dispenser.MeasurementSizeSteps_mm.X, 0);
                    }
                    else
                    {
                        newPos_mm = new Point2D(
                            this.m_Pritalio.PritalioSettings.Dispenser.DispenseSizeMeasurementArea_mm.XMin,
                            this.m_Pritalio.PritalioSettings.Dispenser.DispenseSizeMeasurementArea_mm.YMin);
                    }
                }
                else
                {
                    // Each further point is one X step to the right of the previous one. Example:
                    // XMin 10, step 2 and four points give X = 10, 12, 14, 16 before any wrap.
                    newPos_mm = positionsOfMeasurement[i - 1] + new Point2D(this.m_Pritalio.PritalioSettings.Dispenser.MeasurementSizeSteps_mm.X, 0);
                }

                // The point is changed in place, so the wrapped coordinates are the ones added to
                // the list.
                movePointIntoArea(newPos_mm, this.m_Pritalio.PritalioSettings.Dispenser.DispenseSizeMeasurementArea_mm, this.m_Pritalio.PritalioSettings.Dispenser.MeasurementSizeSteps_mm);

                positionsOfMeasurement.Add(newPos_mm);

            }

            return positionsOfMeasurement;
        }

        /// <summary>
        /// Move the new point into the area
        /// </summary>
        /// <param name="aNewShotPoint_mm">ouput the new position</param>
        /// <param name="theArea_mm">the area where the point should be moved into</param>
        /// <param name="theStepSize_mm">stepsize for each movement</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected static void movePointIntoArea(Point2D aNewShotPoint_mm, GALDELIO.Core.Utility.Maths.Rect2D theArea_mm, Point2D theStepSize_mm)
        {
            // in case the x position exceeds the area
            if (aNewShotPoint_mm.X > theArea_mm.XMax)
            {
                // move to the first x position of the next row in y direction
                Point2D.DeepCopyValues(new Point2D(theArea_mm.XMin, aNewShotPoint_mm.Y + theStepSize_mm.Y), aNewShotPoint_mm);
            }

            // check if the y point is outside the set area
            if (aNewShotPoint_mm.Y > theArea_mm.YMax)
            {
                // restart at the first position of the area
                Point2D.DeepCopyValues(new Point2D(theArea_mm.XMin, theArea_mm.YMin), aNewShotPoint_mm);
            }
        }

        /// <summary>
        /// Gets a value indicating whether IsDispenserMounted.
        /// </summary>
        public override bool IsDispenserMounted
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.ActiveDispenseTool != null;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value)
                {
                    // Setting true adds a dummy dispenser only when no tool is active, so a known
                    // tool is never replaced by the dummy.
                    if (this.ActiveDispenseTool == null)
                    {
                        this.m_Pritalio.Dispenser.SetActiveDispenseTool(new GALDELIO.Pritalio.Machines.Common.DummyTools(GALDELIO.Pritalio.Machines.Common.DummyTools.DummyToolTypes.DummyDispenser, this.m_Pritalio));
                    }
                    return;
                }

                this.m_Pritalio.Dispenser.SetActiveDispenseTool(null);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the dispenser is in dispense mode
        /// </summary>
        public override bool IsInDispenseMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                try
                {
                    // Any one of the three conditions is enough when the machine supports a
                    // dispenser. An exception while reading machine state is reported as not being
                    // in dispense mode.
                    return (this.m_Pritalio.SupportsDispenser &&
                        (this.m_Pritalio.Head.ActiveHead == HeadTypes.Dispensing ||
                        this.ActiveDispenseTool != null ||
                        this.IsDispenserMounted));
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// clean the dispenser with clean one shot
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Result CleanWithOneShot()
        {
            Result executuionResultCleaning = Result.Ok;

            if (this.m_Pritalio == null)
            {
                return Result.ParameterUnknownOrInvalid;
            }

            if (this.m_Pritalio.PritalioSettings == null)
            {
                return Result.ParameterUnknownOrInvalid;
            }

            // use a default cleaning time in case none is set
            if (this.m_Pritalio.PritalioSettings.DispenserCleaningTime_ms <= 0.001)
            {
                this.m_Pritalio.PritalioSettings.DispenserCleaningTime_ms = 1000d;
            }

            executuionResultCleaning = executeDispense(this.m_Pritalio.PritalioSettings.DispenserCleaningTime_ms, 0);

            if (executuionResultCleaning != Result.Ok)
            {
                return executuionResultCleaning;
            }

            return Result.Ok;
        }

        /// <summary>
        /// adapts to new shot time or creates new cleaning time table depending on the changed dispense time
        /// </summary>
        /// <param name="theShotTimes_ms"></param>
        /// <returns>result</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected Result AdaptToNewShotTime(int theShotTimes_ms)
        {
            Result executionResult = Result.Ok;

            if (this.m_Pritalio.PritalioSettings.Dispenser.CleaningTimes_ms == null)
            {
                this.m_Pritalio.PritalioSettings.Dispenser.CleaningTimes_ms = new List<double>();
            }

            // there are no cleaning times values so make them up with the actual shot time
            if (this.m_Pritalio.PritalioSettings.Dispenser.CleaningTimes_ms.Count < 1)
            {
                // An empty list is filled with five entries of the current shot time; a list that
                // already has entries is left as it is.
                while (this.m_Pritalio.PritalioSettings.Dispenser.CleaningTimes_ms.Count < 5)
                {
                    this.m_Pritalio.PritalioSettings.Dispenser.CleaningTimes_ms.Add(theShotTimes_ms);
                }
            }

            executionResult = cleanDispenser(theShotTimes_ms);

            if (executionResult == Result.Ok)
            {
                // The last used time is updated only after a successful cleaning, so a failed run
                // leads to another adaptation at the next pen down.
                this.m_LastUsedDispenseTime_ms = (double)theShotTimes_ms;
            }

            return executionResult;
        }

        /// <summary>
        /// clean Disepnser with current cleaning times
        /// </summary>
        /// <returns>result</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Result CleanDispenser()
        {
            Result returnValue = Result.Ok;
            double theDispenseTime_ms;

            // clean in the size measurement area if it is set
            if (this.m_Pritalio.PritalioSettings.Dispenser.ShouldSerializeDispenseSizeMeasurementArea_mm())
            {
                theDispenseTime_ms = this.m_Pritalio.PritalioSettings.Dispenser.DispenserCleaningTime_ms;

                // take the first cleaning time if any cleaning time is set
                if (this.m_Pritalio.PritalioSettings.Dispenser.CleaningTimes_ms != null &&
                    this.m_Pritalio.PritalioSettings.Dispenser.CleaningTimes_ms.Count > 0 &&
                    this.m_Pritalio.PritalioSettings.Dispenser.CleaningTimes_ms[0] > 0)
                {
                    theDispenseTime_ms = this.m_Pritalio.PritalioSettings.Dispenser.CleaningTimes_ms[0];
                }

                returnValue = this.cleanInMeasureSizeArea(theDispenseTime_ms);
            }
            // clean in the cleaning area with the cleaning times
            else
            {
                // A value of -1 makes cleanDispenser use the cleaning time of each point from the
                // list.
                returnValue = this.cleanDispenser(-1);
            }

            return returnValue;
        }

        /// <summary>
        /// action in case the dispenser is mounted
        /// </summary>
        /// <returns>result</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Result DispenserMounted()
        {
            Result returnValue = Result.Ok;

            try
            {
                if (this.m_Pritalio == null || this.m_Pritalio.ToolController == null)
                {
                    return Result.ParameterUnknownOrInvalid;
                }

                // flag if the dispenser must not be mounted
                bool isMountingNotAllowed = false;

                // reason why the dispenser must not be mounted
                string reason = string.Empty;

                // a tool in the spindle prevents the mounting of the dispenser
                if (this.m_Pritalio.ToolController.ActiveToolId >= 0)
                {
                    reason = "DispenserMountingNotAllowed_ToolInSpindle";
                    isMountingNotAllowed = true;
                }

                // check that the head is at a valid position for the dispenser
                if (!isMountingNotAllowed && this.m_Pritalio.Movement != null && this.m_Pritalio.Movement.CurrentPosition_mm != null)
                {
                    IPoint3D activeToolPosition = this.m_Pritalio.Movement.CurrentPosition_mm.DeepCopy();

                    if (activeToolPosition != null && !this.m_Pritalio.Dispenser.IsValidPositionForDispenser(activeToolPosition.X, activeToolPosition.Y))
                    {
                        isMountingNotAllowed = true;
                        reason = "DispenserDetectionZAxisNotInPosition";
                    }
                }

                if (isMountingNotAllowed)
                {
                    // The running job is aborted first, and the exchange flag is set so that
                    // DispenserRemoved and ExchangeDispenseTool ignore or reject calls while the
                    // user is asked to take the dispenser off.
                    this.m_Pritalio.AbortExecution(AbortReason.AbortByUser);

                    this.m_IsCurrentlyChangingDispenser = true;

                    // flag if the dispenser tool needs to be removed again
                    bool needToChangeDispenser = true;
                    int numberOfRetries = 0;

                    try
                    {
                        // The user is asked at most 20 times; if the dispenser is still mounted after
                        // that, MachineNotHomed is returned.
                        while (needToChangeDispenser && numberOfRetries < 20)
                        {
                            numberOfRetries++;

                            this.m_Pritalio.EventsAndMessages.firePritalioControllerInfo(this, InfoType.Error, PritalioInfoCodes.DispenserMountingNotAllowed, reason);

                            this.checkExchangeStillNeeded(out needToChangeDispenser);

                            if (!needToChangeDispenser)
                            {
                                this.m_Pritalio.EventsAndMessages.firePritalioControllerInfo(this, InfoType.Status, PritalioInfoCodes.DispenserDisconnected, "DispenserRemovedAfterMountingNotAllowed");
                            }
                        }
                    }
                    finally
                    {
                        this.m_IsCurrentlyChangingDispenser = false;
                    }

                    if (needToChangeDispenser)
                    {
                        return Result.MachineNotHomed;
                    }

                    return Result.Ok;
                }

                if (this.m_Pritalio.Host == HostApplication.Pritalio_E104)
                {
                    UIHelper.ShowServiceInfo(this.m_Pritalio.MainApplicationForm, "Is dispense tool mounted?");
                }

                // nothing to do while the dispenser is exchanged or the machine is not ready
                if (this.m_IsCurrentlyChangingDispenser || this.m_Pritalio.Startup.IsMachineReady != Startup2DBase.StartupState.Ok)
                {
                    if (this.m_Pritalio.Host == HostApplication.Pritalio_E104 ||
                        this.m_Pritalio.Host == HostApplication.Dalmevel_CircuitBoardPlotter)
                    {
                        UIHelper.ShowServiceInfo(this.m_Pritalio.ApplicationMainForm, "DispenserMounted_MachineNotReady");
                    }

                    return Result.Ok;
                }

                Result result = this.m_Pritalio.Head.SetActiveHead(HeadTypes.Dispensing, false);

                if (result != Result.Ok)
                {
                    this.m_Pritalio.EventsAndMessages.firePritalioControllerInfo(this, InfoType.Error, PritalioInfoCodes.SwitchingToDispenseHeadFailed, "Switching to the dispense head failed: " + result.ToString());
                    return result;
                }

                // ask for the mounted dispense tool in case it is not known yet
                if (this.m_ActiveDispenseTool == null)
                {
                    // When no tool is known yet, the user is asked which tool is mounted; a
                    // canceled dialog or a tool that is not a dispenser falls back to a dummy
                    // tool.
                    var informationArgs = new MessageWithReturnValuesArgs(null, InfoType.Information, MessageBoxButtons.OKCancel, MessageWithReturnValuesArgs.Type.AskForMountedDispenseTool, null);
                    this.m_Pritalio.EventsAndMessages.ExecuteMessageWithReturnValuesNeeded(this, informationArgs);

                    GALDELIO.Core.ToolLibrary.ToolInstance dispenseTool = null;

                    if (informationArgs.MessageResult == DialogResult.OK &&
                        informationArgs.ReturnValues != null &&
                        informationArgs.ReturnValues.Length > 0)
                    {
                        GALDELIO.Core.ToolLibrary.ToolInstance activeTool = informationArgs.ReturnValues[0] as GALDELIO.Core.ToolLibrary.ToolInstance;

                        // only a dispense tool is accepted
                        if (activeTool != null && activeTool.ToolClass.Type == ToolType.Dispenser)
                        {
                            dispenseTool = activeTool;
                        }
                    }

                    // use a dummy tool in case the mounted tool is unknown
                    if (dispenseTool == null)
                    {
                        dispenseTool = new GALDELIO.Pritalio.Machines.Common.DummyTools(GALDELIO.Pritalio.Machines.Common.DummyTools.DummyToolTypes.DummyDispenser, this.m_Pritalio);
                    }

                    // A new tool makes the stored topography and XY offset invalid; -999 marks the
                    // offset as not yet measured.
                    this.Topography_ServiceArea = null;
                    this.m_Pritalio.PritalioSettings.Dispenser.CurrentOffsetXY_mm = new Point2D(-999, -999);

                    Result executionResult = this.SetActiveDispenseTool(dispenseTool);

                    // if there has been any error return this error
                    if (executionResult != Result.Ok)
                    {
                        if (this.m_Pritalio.Host == HostApplication.Pritalio_E104 ||
                            this.m_Pritalio.Host == HostApplication.Dalmevel_CircuitBoardPlotter)
                        {
                            UIHelper.ShowServiceInfo(this.m_Pritalio.ApplicationMainForm, "Fire dispense tool mounted event returned with an error: " + executionResult.ToString());
                        }

                        return executionResult;
                    }

                    if (dispenseTool is GALDELIO.Pritalio.Machines.Common.DummyTools)
                    {
                        this.m_Pritalio.EventsAndMessages.firePritalioControllerInfo(this, InfoType.Warning, PritalioInfoCodes.ActiveDispenserToolUnknown, "ActiveDispenserToolUnknown");
                    }
                }

                // information that dispense tool is mounted
                this.m_Pritalio.EventsAndMessages.firePritalioControllerInfo(this, InfoType.Success, PritalioInfoCodes.DispenserMounted, "Dispense tool is mounted.");

                returnValue = Result.Ok;
            }
            catch (Exception e)
            {
                //exception Handling
                if (this.m_Pritalio != null &&
                    (this.m_Pritalio.Host == HostApplication.Pritalio_E104 ||
                    this.m_Pritalio.Host == HostApplication.Dalmevel_CircuitBoardPlotter))
                {
                    UIHelper.ServiceExceptionMessage(this, e, "DispenserMounted_Service_FunctionFailed", new object[0]);
                    returnValue = Result.ServiceFunctionFailed;
                }
                else
                {
                    // Outside the service hosts the exception is passed on to the caller instead
                    // of being shown as a service message.
                    throw;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// This method executes the necessary steps when a dispenser removal action has been done, e.g. in device service.
        /// Workflow: Start Service browser -> remove Dispenser -> ServiceMethodcall "DispenserRemoved"
        /// </summary>
        /// <returns>Returns the success of the operation.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Result DispenserRemoved()
        {
            // prevent trigger execution while the dispenser is exchanged
            if (this.m_IsCurrentlyChangingDispenser == true)
            {
                return Result.Ok;
            }

            m_Pritalio.EventsAndMessages.firePritalioControllerInfo(this, InfoType.Information, PritalioInfoCodes.DispenserDisconnected, "Dispenser was removed (manually or via Service method).");

            if (this.m_Pritalio.Host == HostApplication.Pritalio_E104)
            {
                UIHelper.ShowServiceInfo(this.m_Pritalio.MainApplicationForm, "E104:Dispenser was removed, please go to reference gas teach position.");
            }

            return Result.Ok;
        }

        /// <summary>
        /// clean the dispenser with the handed over dispense time
        /// </summary>
        /// <param name="theShotTimes_ms">dispense time of each shot, a negative value takes the cleaning times</param>
        /// <returns>execution result</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Result cleanDispenser(int theShotTimes_ms)
        {
            double xOffsetCleanStep = 0;
            double cleanMoveProportion = 0;
            Random rand;
            GALDELIO.Core.Utility.Point2D cleanPoint;

            Rect2D activeAreaOfHead;

            if (this.m_Pritalio == null || this.m_Pritalio.PritalioSettings == null)
            {
                return Result.ParameterUnknownOrInvalid;
            }

            if (!this.m_Pritalio.PritalioSettings.Dispenser.ShouldSerializeCleaningArea_mm())
            {
                return Result.StateReturnedByMachineNotAccepted;
            }

            if (!this.m_Pritalio.PritalioSettings.Dispenser.ShouldSerializeCleaningTimes_ms())
            {
                return Result.StateReturnedByMachineNotAccepted;
            }

            if (!this.IsInDispenseMode)
            {
                return Result.MachineNotHomed;
            }

            // ask the user to start the cleaning
            DialogResult userAnswer = this.m_Pritalio.EventsAndMessages.ExecuteMessageNeeded(this, MessageEventType.DispenserCleaningRequest, InfoType.Information, MessageBoxButtons.OKCancel);

            if (userAnswer != DialogResult.OK)
            {
                return Result.OperationCanceled;
            }

            // Calculates the distance between the cleaning points
            xOffsetCleanStep = (this.m_Pritalio.PritalioSettings.Dispenser.CleaningArea_mm.XMax - this.m_Pritalio.PritalioSettings.Dispenser.CleaningArea_mm.XMin) / this.m_Pritalio.PritalioSettings.Dispenser.CleaningTimes_ms.Count;

            // random start offset so that the same positions are not used at each cleaning
            rand = new Random();
            // The random offset stays below one slot, so every point stays inside its slot while
            // the exact positions change from one cleaning to the next.
            cleanMoveProportion = rand.NextDouble() * xOffsetCleanStep;

            // perform the cleaning
            for (int cleanPointCounter = 0; cleanPointCounter < this.m_Pritalio.PritalioSettings.Dispenser.CleaningTimes_ms.Count; cleanPointCounter++)
            {
                // calculate the cleaning positions
                cleanPoint = new GALDELIO.Core.Utility.Point2D(this.m_Pritalio.PritalioSettings.Dispenser.CleaningArea_mm.XMin + cleanMoveProportion + cleanPointCounter * xOffsetCleanStep, 0.5 * (this.m_Pritalio.PritalioSettings.Dispenser.CleaningArea_mm.YMax + this.m_Pritalio.PritalioSettings.Dispenser.CleaningArea_mm.YMin));

                // check cleaning position
                Result headModelResult = this.m_Pritalio.Head.GetActiveHeadWorkingArea(out activeAreaOfHead);
                // If the working area of the head cannot be read, the point is treated as inside,
                // so the head is lowered onto it.
                bool isInside = headModelResult != Result.Ok || activeAreaOfHead.IsInside(cleanPoint);

                // set dispenser to top to avoid collision with the material on the table
                if (!isInside)
                {
                    // The dispenser is raised to Z 0 before moving, so it passes over any material
                    // on the table.
                    this.m_Pritalio.ZAxis.MoveAbsZ(0);
                }

                // move to cleaning position
                Result returnvalueMoveHead = this.m_Pritalio.Head.MoveAbs(cleanPoint);

                if (returnvalueMoveHead != Result.Ok)
                {
                    return returnvalueMoveHead;
                }

                double dispenseTime_ms = theShotTimes_ms;

                if (dispenseTime_ms < 0)
                {
                    dispenseTime_ms = this.m_Pritalio.PritalioSettings.Dispenser.CleaningTimes_ms[cleanPointCounter];
                }

                Result executionResultCleaning;

                if (isInside)
                {
                    // move head down and dispense with the cleaning time, then up again so the
                    // head may move on
                    double storedDispenseTime_ms = this.m_Pritalio.PritalioSettings.DispenseTime_ms;
                    this.m_Pritalio.PritalioSettings.DispenseTime_ms = dispenseTime_ms;
                    executionResultCleaning = this.penDown(false);
                    this.m_Pritalio.PritalioSettings.DispenseTime_ms = storedDispenseTime_ms;
                    if (executionResultCleaning == Result.Ok)
                    {
                        executionResultCleaning = this.m_Pritalio.Pen.ExecutePenUp();
                    }
                }
                else
                {
                    // dispense cleaning
                    executionResultCleaning = this.executeDispense(dispenseTime_ms, 0);
                }

                if (executionResultCleaning != Result.Ok)
                {
                    return executionResultCleaning;
                }

                this.m_LastUsedDispenseTime_ms = dispenseTime_ms;
            }

            return Result.Ok;
        }

        /// <summary>
        /// set the pen state of the dispenser
        /// </summary>
        /// <param name="theState">the requested pen state</param>
        /// <returns>execution result</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Result ExecuteSetPenState(PenState theState)
        {
            if (this.m_Pritalio == null || this.m_Pritalio.Pen == null)
            {
                return Result.ComponentNotAvailable;
            }

            Result executionResult;

            switch (theState)
            {
                case PenState.Up:
                    executionResult = this.m_Pritalio.Pen.ExecutePenUp();
                    break;
                default:
                    // head down and dispense
                    executionResult = this.penDown(true);
                    break;
            }

            return executionResult;
        }

        /// <summary>
        /// dispense with the set dispense times
        /// </summary>
        /// <returns>execution result</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Result Dispense()
        {
            if (this.m_Pritalio == null || this.m_Pritalio.PritalioSettings == null)
            {
                return Result.ParameterUnknownOrInvalid;
            }

            Result executionResult = this.executeDispense(this.m_Pritalio.PritalioSettings.DispenseTime_ms, this.m_Pritalio.PritalioSettings.DispenseStopTime_ms);

            if (executionResult == Result.Ok)
            {
                this.m_LastUsedDispenseTime_ms = this.m_Pritalio.PritalioSettings.DispenseTime_ms;
            }

            return executionResult;
        }

        /// <summary>
        /// ask the user to remove the dispenser parts
        /// </summary>
        /// <returns>execution result</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Result RemoveDispenserParts()
        {
            bool wasChangingDispenser = this.m_IsCurrentlyChangingDispenser;
            // The previous flag value is restored in the finally block, so a call made during an
            // exchange leaves that exchange marked as running.
            this.m_IsCurrentlyChangingDispenser = true;

            try
            {
                DialogResult userAnswer = this.m_Pritalio.EventsAndMessages.ExecuteMessageNeeded(this, MessageEventType.RemoveDispenserPartsRequest, InfoType.Warning, MessageBoxButtons.OKCancel);

                if (userAnswer == DialogResult.OK)
                {
                    return Result.Ok;
                }

                return Result.OperationCanceled;
            }
            finally
            {
                this.m_IsCurrentlyChangingDispenser = wasChangingDispenser;
            }
        }

        /// <summary>
        /// exchange the dispense tool against the given one
        /// </summary>
        /// <param name="theDispenseTool">the new dispense tool, null to remove the dispenser</param>
        /// <returns>execution result</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Result ExchangeDispenseTool(GALDELIO.Core.ToolLibrary.ToolInstance theDispenseTool)
        {
            // A second exchange cannot start while one is already running.
            if (this.m_IsCurrentlyChangingDispenser)
            {
                return Result.Busy;
            }

            try
            {
                // remove a tool from the spindle before the dispenser is mounted
                if (theDispenseTool != null && this.m_Pritalio.ToolController != null && this.m_Pritalio.ToolController.ActiveToolId >= 0)
                {
                    if (this.m_Pritalio.ToolController.RemoveTool() != Result.Ok)
                    {
                        return Result.MachineNotHomed;
                    }
                }

                Result setHeadResult = this.m_Pritalio.Head.SetActiveHead(HeadTypes.Dispensing, false);

                if (setHeadResult != Result.Ok)
                {
                    return setHeadResult;
                }

                this.m_IsCurrentlyChangingDispenser = true;

                // the dispenser has to be exchanged manually if it is mounted or removed
                bool needToChangeDispenser = (this.m_ActiveDispenseTool == null) ^ (theDispenseTool == null);

                while (needToChangeDispenser)
                {
                    // Fast stop is switched on for the move to the manual exchange position when
                    // it was off, and then put back to its previous state.
                    bool wasFastStopActive = this.m_Pritalio.Cover.IsFastStopActive;

                    if (!wasFastStopActive)
                    {
                        this.m_Pritalio.Cover.SwitchFastStop(true);
                    }

                    Result moveResult = ToolControllerUtility.MoveToManualToolExchangePosition(this.m_Pritalio);

                    this.m_Pritalio.Cover.SwitchFastStop(wasFastStopActive);

                    if (moveResult != Result.Ok)
                    {
                        return moveResult;
                    }

                    Result synchronizeResult = this.m_Pritalio.SynchronizeMachine();

                    if (synchronizeResult != Result.Ok)
                    {
                        return synchronizeResult;
                    }

                    // Fast stop is switched off while the user is asked to make the exchange and
                    // switched back on afterwards, so the state is the same before and after the
                    // question.
                    bool isFastStopActive = this.m_Pritalio.Cover.IsFastStopActive;

                    if (isFastStopActive)
                    {
                        this.m_Pritalio.Cover.SwitchFastStop(false);
                    }

                    bool isExchanged = this.m_Pritalio.EventsAndMessages.fireDispenserToolExchangeNeeded(this, theDispenseTool);

                    if (isFastStopActive)
                    {
                        this.m_Pritalio.Cover.SwitchFastStop(true);
                    }

                    if (!isExchanged)
                    {
                        return Result.OperationCanceled;
                    }

                    // For a removal, the hardware is checked again and the user is asked once more
                    // if the dispenser is still detected; a mounted tool is accepted after one
                    // confirmation.
                    if (theDispenseTool == null)
                    {
                        this.checkExchangeStillNeeded(out needToChangeDispenser);
                    }
                    else
                    {
                        needToChangeDispenser = false;
                    }

                    this.Topography_ServiceArea = null;
                    this.m_Pritalio.PritalioSettings.Dispenser.CurrentOffsetXY_mm = new Point2D(-999, -999);
                }

                return this.SetActiveDispenseTool(theDispenseTool);
            }
            finally
            {
                // The flag is cleared on every path, including the early returns.
                this.m_IsCurrentlyChangingDispenser = false;
            }
        }

        /// <summary>
        /// set the active dispense tool and update the tool parameters
        /// </summary>
        /// <param name="theDispenseTool">the dispense tool, null if no dispense tool is mounted</param>
        /// <returns>execution result</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Result SetActiveDispenseTool(GALDELIO.Core.ToolLibrary.ToolInstance theDispenseTool)
        {
            if (theDispenseTool != null && theDispenseTool.ToolClass.Type != ToolType.Dispenser)
            {
                return Result.WrongToolType;
            }

            // No dispense tool can be set while a tool is in the spindle, not even null.
            if (this.m_Pritalio.ToolController.ActiveToolId >= 0)
            {
                return Result.MachineNotHomed;
            }

            if (this.m_ActiveDispenseTool == null && theDispenseTool == null)
            {
                return Result.Ok;
            }

            // nothing to do if the same tool is already active
            if (theDispenseTool != null && this.m_ActiveDispenseTool != null && theDispenseTool.GUID == this.m_ActiveDispenseTool.GUID)
            {
                return Result.Ok;
            }

            this.m_ActiveDispenseTool = theDispenseTool;

            return this.updateToolParameters();
        }

        /// <summary>
        /// take over the parameters of the active dispense tool into the settings
        /// </summary>
        /// <returns>execution result</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Result updateToolParameters()
        {
            if (this.m_ActiveDispenseTool == null)
            {
                // Without a tool the dispense time is set to 0, which makes the other methods fall
                // back to their defaults.
                this.m_Pritalio.PritalioSettings.DispenseTime_ms = 0;
                return Result.Ok;
            }

            GALDELIO.Core.ToolLibrary.ToolTask toolTask;
            Result executionResult = ToolControllerUtility.GetToolTask(this.m_ActiveDispenseTool, this.m_Pritalio, out toolTask);

            if (executionResult != Result.Ok)
            {
                return executionResult;
            }

            if (toolTask == null)
            {
                return Result.ToolTaskNotFound;
            }

            this.m_ActiveDispenseTool.CurrentToolTask = toolTask;

            this.m_Pritalio.PritalioSettings.DispenseTime_ms = toolTask.DispenseTime;

            // A tool task with no positive dispense time uses its head down time instead.
            if (this.m_Pritalio.PritalioSettings.DispenseTime_ms <= 0)
            {
                this.m_Pritalio.PritalioSettings.DispenseTime_ms = toolTask.HeadDownTime;
            }

            if (toolTask.DispenceDistance > 0)
            {
                this.m_Pritalio.PritalioSettings.Dispenser.NeedleDistanceToMaterial_mm = toolTask.DispenceDistance;
            }

            // Only index 2 is set, to the wait time before pen up, clamped to zero or more; the
            // other drilling times are 0. The settings are always updated, but sent to the machine
            // only while it is connected.
            double[] drillingTimes_ms = new double[4];
            drillingTimes_ms[2] = Math.Max(0, this.m_Pritalio.PritalioSettings.DispenseWaitTimeBeforePenUp_ms);
            this.m_Pritalio.PritalioSettings.DrillingTimes_ms = drillingTimes_ms;

            if (!this.m_Pritalio.IsConnected)
            {
                return Result.Ok;
            }

            return SettingSynchronization.setDrillingTimes(this.m_Pritalio, this.m_Pritalio.PritalioSettings);
        }

        /// <summary>
        /// move the head down and dispense
        /// </summary>
        /// <param name="theCheckForAdaption">true if a changed dispense time should be adapted before</param>
        /// <returns>execution result</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Result penDown(bool theCheckForAdaption)
        {
            if (theCheckForAdaption)
            {
                // adapt in case the dispense time changed by more than 5 percent
                if (this.m_LastUsedDispenseTime_ms < 0 ||
                    Math.Abs(this.m_LastUsedDispenseTime_ms - this.m_Pritalio.PritalioSettings.DispenseTime_ms) > 0.05 * this.m_LastUsedDispenseTime_ms)
                {
                    // The cleaning moves the head to the cleaning area, so the head goes back to
                    // the position the pen is to be lowered at.
                    Point3D penDownPosition_mm;
                    Result positionResult = this.m_Pritalio.Head.GetHeadPosition(CurrentPosition.Expected, out penDownPosition_mm);
                    this.AdaptToNewShotTime((int)this.m_Pritalio.PritalioSettings.DispenseTime_ms);
                    if (positionResult == Result.Ok)
                    {
                        Result moveResult = this.m_Pritalio.Head.MoveAbs(new Point2D(penDownPosition_mm.X, penDownPosition_mm.Y));
                        if (moveResult != Result.Ok)
                        {
                            return moveResult;
                        }
                    }
                }
            }

            if (this.m_ActiveDispenseTool == null)
            {
                return Result.NoDispenseToolMounted;
            }

            double penUpHeight_mm;
            double penDownHeight_mm;
            Result executionResult = this.CalcPenHeights(out penUpHeight_mm, out penDownHeight_mm);

            // The heights are checked before moving, and a negative height is reported as
            // PenHeightInvalid when the calculation itself succeeded.
            if (executionResult != Result.Ok || penUpHeight_mm < 0 || penDownHeight_mm < 0)
            {
                this.m_Pritalio.EventsAndMessages.ShowError(this.m_Pritalio.InvokableForm, TranslationWrapper.format("PenDown_InvalidPenHeights", this, new object[] { penUpHeight_mm, penUpHeight_mm + this.m_Pritalio.PritalioSettings.Dispenser.PenDownHub_mm }));

                if (executionResult != Result.Ok)
                {
                    return executionResult;
                }

                return Result.PenHeightInvalid;
            }

            // The transaction id is reserved before the pen down and becomes current only after
            // the pen down succeeded.
            uint transactionId = this.m_Pritalio.Transactions.GetTransactionIdForLaterUse();

            executionResult = this.m_Pritalio.Pen.ExecutePenDown(penUpHeight_mm, penDownHeight_mm);

            if (executionResult != Result.Ok)
            {
                this.m_Pritalio.EventsAndMessages.ShowError(this.m_Pritalio.InvokableForm, TranslationWrapper.format("PenDown_ExecutionFailed", this, new object[] { penUpHeight_mm, penDownHeight_mm, executionResult }));
                return executionResult;
            }

            this.m_Pritalio.Transactions.CurrentTransactionId = transactionId;

            return this.Dispense();
        }

        /// <summary>
        /// Gets the height of DispenseMaterial placed on the machines tablet. (Not limited by OffsetZ)
        /// </summary>
        /// <value>Material height in mm - -999 if no surface height is known, -998 if no z offset is set</value>
        public override double SurfaceHeightRaw_mm
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                double theMaterialThickness_mm = this.MaterialThicknessCurrentPosition_mm;
                double z_mm = this.m_Pritalio.Pen.GetSurfaceHeight(theMaterialThickness_mm);

                // A surface height of zero or less means the height is unknown (-999); a missing Z
                // offset gives -998. The offset is added only when both are known.
                if (z_mm <= 0)
                {
                    return -999d;
                }

                if (!this.m_Pritalio.PritalioSettings.Dispenser.OffsetZ_mmSpecified)
                {
                    return -998d;
                }

                z_mm += this.m_Pritalio.PritalioSettings.Dispenser.OffsetZ_mm;

                return z_mm;
            }
        }
    }
}
