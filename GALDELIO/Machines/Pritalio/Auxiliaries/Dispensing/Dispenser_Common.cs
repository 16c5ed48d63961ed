/*
 * Provides the dispenser behaviour shared by Pritalio machines on top of Dispenser, and leaves the
 * actual valve shot and the check whether a manual exchange is still pending to subclasses.
 * Pen-down requests go through penDown. When the dispense time differs from the last used one by
 * more than 5 %, penDown first runs a cleaning series in the cleaning area, then returns to the
 * expected head position and lowers the pen. Cleaning shots go either to spread X positions in the
 * cleaning area or to a size-measurement area that is walked as a grid, with the last point stored
 * in the settings. Mounting, removal and exchange share m_IsCurrentlyChangingDispenser to hold
 * back messages and refuse re-entry. Selecting a tool updates the dispense time and the machine's
 * drilling times.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;


using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Client.IContracts.Enumerations.Attributes.ProgressAddon;
using GALDELIO.Core.Client.IContracts.Interfaces;
using GALDELIO.Core.Client.IContracts.Exceptions;
using GALDELIO.Core.Utility;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Machines.Pritalio.SettingsManagement;
using GALDELIO.Machines.Pritalio.UI;
using GALDELIO.Machines.Pritalio.StateControlling.Messages;
using GALDELIO.Machines.Pritalio.StateControlling.Initializing;


namespace GALDELIO.Machines.Pritalio.Auxiliaries.Dispensing
{
    /// <summary>
    /// This is the instance of the common Pritalio dispenser.
    /// </summary>
    public abstract class Dispenser_Common : Dispenser
    {
        /// <summary>
        /// Dispense time of the most recent successful shot. It is -1 until the first shot, which
        /// makes penDown treat the next pen-down as a changed time and run the adaptation cleaning.
        /// </summary>
        private double m_LastUsedDispenseTime_ms; //!< The last used Dispense time to check if shot magnet needs to be adapted
        /// <summary>
        /// Set while a mount, a removal prompt or an exchange is in progress. While it is set,
        /// DispenserMounted and DispenserRemoved skip their normal messages and
        /// ExchangeDispenseTool refuses to start.
        /// </summary>
        protected bool m_IsCurrentlyChangingDispenser; //!< Flag set if currently a dispenser changing process takes place

        //*******************************************************************************************************//

        protected abstract Result executeDispense(double theDispenseTime_ms, double theDispenseStopTime_ms);
        /// <summary>
        /// Reports through the out value whether the user still has to complete the physical
        /// dispenser change. DispenserMounted and ExchangeDispenseTool poll it to decide whether to
        /// repeat their prompt loop.
        /// </summary>
        protected abstract void checkExchangeStillNeeded(out bool isOperationNeeded);

        //*******************************************************************************************************//

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Dispenser_Common(PritalioController thePritalio)
            : base(thePritalio)
        {
            // A negative value means no shot has been recorded yet; see the adaptation check in
            // penDown.
            m_LastUsedDispenseTime_ms = -1;
            m_IsCurrentlyChangingDispenser = false;
        }

        /// <summary>
        /// Cleans the dispenser and measures the XY offset.
        /// </summary>
        /// <param name="theManualCenteringDelegate">The delegate interested in manual centering needed events.</param>
        /// <returns>Indicates if call finished successfully.</returns>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override Result CleanAndMeasureOffsetXY(EventHandler<GALDELIO.Machines.Pritalio.Auxiliaries.Camera.ManualCenteringNeededEventArgs> theManualCenteringDelegate)
        {
            // Neither cleaning nor measuring runs unless the machine supports a dispenser and one
            // is active or mounted.
            if (!IsInDispenseMode) return Result.DispenserNotPresentOrUsed;

            Result res;

            // shot to clean dispenser
            res = cleanInMeasureSizeArea(m_Pritalio.PritalioSettings.DispenserSettings.OffsetTeachingTime_ms);
            // A failed cleaning aborts before the measurement, so the offset is only measured
            // after a completed cleaning series.
            if (res != Result.Ok)
                return res;

            // synchronize the machine state
            m_Pritalio.SynchronizeMachine();
            // Processes pending window messages on the UI thread before the offset measurement
            // starts.
            Application.DoEvents();

            // measure the XY offset
            res = MeasureOffsetXY(theManualCenteringDelegate);

            return res;
        }

        /// <summary>
        /// Fires one cleaning shot per entry of CleaningTimes_ms at consecutive points of the
        /// size-measurement area. During the shots the global DispenseTime_ms is set to the given
        /// cleaning time, and the previous value is put back in the finally block.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Result cleanInMeasureSizeArea(double theCleaningTime_ms)
        {
            // Saved so the finally block can restore the global dispense time that the shots
            // override. If it was zero or negative it is not restored, and the override stays in
            // the settings.
            double cleaningTime = m_Pritalio.PritalioSettings.DispenseTime_ms;

            try
            {
                if (m_Pritalio == null || m_Pritalio.PritalioSettings == null)
                    return Result.UnknownTool;

                // A missing or empty list is replaced by four 200 ms entries and written back into
                // the settings, so later calls also get four shots.
                if (m_Pritalio.PritalioSettings.DispenserSettings.CleaningTimes_ms == null
                    || m_Pritalio.PritalioSettings.DispenserSettings.CleaningTimes_ms.Count == 0)
                {
                    m_Pritalio.PritalioSettings.DispenserSettings.CleaningTimes_ms = new List<double>();
                    m_Pritalio.PritalioSettings.DispenserSettings.CleaningTimes_ms.Add(200);
                    m_Pritalio.PritalioSettings.DispenserSettings.CleaningTimes_ms.Add(200);
                    m_Pritalio.PritalioSettings.DispenserSettings.CleaningTimes_ms.Add(200);
                    m_Pritalio.PritalioSettings.DispenserSettings.CleaningTimes_ms.Add(200);
                }

                // One shot point is built per cleaning time.
                List<Point2D> shotPoints = fillPointList(m_Pritalio.PritalioSettings.DispenserSettings.CleaningTimes_ms.Count);

                if (shotPoints == null || shotPoints.Count < 1)
                    return Result.ShotPointsNotSpecified;


                // movement is only allowed with dispenser for saftey reasons
                m_Pritalio.Head.SetActiveHead(HeadTypes.Dispenser, false);

                // A positive cleaning time replaces the global dispense time used by the pen-down
                // path, while zero or negative keeps the current one. A value still at or below
                // 0.001 ms then falls back to 200 ms.
                if (theCleaningTime_ms > 0)
                    m_Pritalio.PritalioSettings.DispenseTime_ms = theCleaningTime_ms;
                if (m_Pritalio.PritalioSettings.DispenseTime_ms <= 0.001)
                    m_Pritalio.PritalioSettings.DispenseTime_ms = 200;

                Result res = dispenseInSizeMeasurementArea(shotPoints, m_Pritalio.PritalioSettings.DispenserSettings.CleaningTimes_ms);

                return res;
            }
            finally
            {
                // Runs in finally, so the saved time is restored even when a move or shot failed.
                if (cleaningTime > 0)
                    m_Pritalio.PritalioSettings.DispenseTime_ms = cleaningTime;
            }
        }

        /// <summary>
        /// Moves to each point in turn and does a full pen-down and pen-up cycle there. The first
        /// failing move or pen change ends the run with its result, and later points are not shot.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected Result dispenseInSizeMeasurementArea(List<Point2D> theShotPoints_mm, List<double> theDispenseTimes_ms)
        {
            // The exhaust is switched on only when a vacuum table is mounted; it is not switched
            // off here.
            if(m_Pritalio.PritalioSettings.IsVacuumTableMounted)
                m_Pritalio.VacuumCleaner.SetVacuumStatus(ExhaustState.ExhaustOn);

            for (int index = 0; index < theShotPoints_mm.Count; index++)
            {
                // move to the needle position
                Result res = m_Pritalio.Head.MoveAbs(theShotPoints_mm[index]);

                if (res != Result.Ok)
                    return res;

                // Each reached point is stored in the settings so the next fillPointList call
                // continues after it instead of reusing the same spot.
                Point2D.DeepCopyValues(theShotPoints_mm[index], m_Pritalio.PritalioSettings.DispenserSettings.LastSizeMeasurementPoint_mm);

                // The current dispense time is recorded as last used before pen-down, so the 5 %
                // check in penDown sees no change and does not start an adaptation cleaning in the
                // middle of this series.
                double lastUsedDispenseTime_ms = m_LastUsedDispenseTime_ms;
                if (m_Pritalio.PritalioSettings.DispenseTime_ms > 0)
                {
                    m_LastUsedDispenseTime_ms = m_Pritalio.PritalioSettings.DispenseTime_ms;
                }

                res = ExecuteSetPenState(PenState.PenDown);
                if (res != Result.Ok)
                {
                    // A failed pen-down puts the previous last-used time back, so the shot does
                    // not count as done.
                    m_LastUsedDispenseTime_ms = lastUsedDispenseTime_ms;
                    return res;
                }

                // Raises the pen before the next move. A failure here keeps the new last-used time
                // because the pen-down step succeeded.
                res = ExecuteSetPenState(PenState.PenUp);
                if (res != Result.Ok)
                {
                    return res;
                }
            }
            return Result.Ok;
        }

        /// <summary>
        /// Builds a row-by-row list of points in the size-measurement area. Example: with area X
        /// 0..10 and Y 0..9, steps (4, 3) and a stored point (8, 0), the first point (12, 0) wraps
        /// to (0, 3), followed by (4, 3), (8, 3), then (12, 3) wrapped to (0, 6).
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected List<Point2D> fillPointList(int theNumberOfPoints)
        {
            List<Point2D> points = new List<Point2D>();    //<! List of the points to shot

            for (int index = 0; index < theNumberOfPoints; index++)
            {
                Point2D aNew;

                if (index == 0)
                {
                    // With a stored previous point the series continues one X step after it;
                    // otherwise it starts at the area's minimum corner.
                    if (m_Pritalio.PritalioSettings.DispenserSettings.ShouldSerializeLastSizeMeasurementPoint_mm())
                    {
                        aNew = m_Pritalio.PritalioSettings.DispenserSettings.LastSizeMeasurementPoint_mm + new Point2D(m_Pritalio.PritalioSettings.DispenserSettings.MeasurementSizeSteps_mm.X, 0);
                    }
                    else
                    {
                        aNew = new Point2D(m_Pritalio.PritalioSettings.DispenserSettings.DispenseSizeMeasurementArea_mm.XMin, m_Pritalio.PritalioSettings.DispenserSettings.DispenseSizeMeasurementArea_mm.YMin);
                    }
                }
                else
                {
                    // Each later point steps from the previous point after wrapping, because
                    // movePointIntoArea changes the stored instance in place.
                    aNew = points[index - 1] + new Point2D(m_Pritalio.PritalioSettings.DispenserSettings.MeasurementSizeSteps_mm.X, 0);
                }

                movePointIntoArea(aNew, m_Pritalio.PritalioSettings.DispenserSettings.DispenseSizeMeasurementArea_mm, m_Pritalio.PritalioSettings.DispenserSettings.MeasurementSizeSteps_mm);

                points.Add(aNew);
            }
            return points;
        }

        /// <summary>
        /// Wraps a point in place. Past XMax it moves to XMin of the next row (Y plus one Y step);
        /// past YMax it restarts at the minimum corner. Only the upper bounds are checked.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected static void movePointIntoArea(Point2D aNewShotPoint_mm, Rect2D theArea_mm, Point2D theStepSize_mm)
        {
            if (aNewShotPoint_mm.X > theArea_mm.XMax)
            {
                Point2D.DeepCopyValues(new Point2D(theArea_mm.XMin, aNewShotPoint_mm.Y + theStepSize_mm.Y), aNewShotPoint_mm);
            }

            if (aNewShotPoint_mm.Y > theArea_mm.YMax)
            {
                Point2D.DeepCopyValues(new Point2D(theArea_mm.XMin, theArea_mm.YMin), aNewShotPoint_mm);
            }
        }

        /// <summary>
        /// The getter reports mounted when an active dispense tool is set. Setting true installs a
        /// dummy dispenser tool only when none is set, so a known tool is kept; setting false
        /// clears the active tool.
        /// </summary>
        public override bool IsDispenserMounted
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return ActiveDispenseTool != null; }
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                if (value)
                {
                    // set dummy dispenser
                    if (ActiveDispenseTool == null)
                        m_Pritalio.Dispenser.SetActiveDispenseTool(new DummyTools(DummyTools.DummyToolTypes.DummyDispenser, m_Pritalio));
                }
                else
                {
                    // remove dispenser
                    m_Pritalio.Dispenser.SetActiveDispenseTool(null);
                }
            }
        }

        public override bool IsInDispenseMode
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
            {
                try
                {
                    // True only when the machine supports a dispenser and either the dispenser
                    // head is active or a tool is set. Any exception while reading this state
                    // counts as not in dispense mode.
                    return m_Pritalio.SupportsDispenser && (m_Pritalio.Head.ActiveHead == HeadTypes.Dispenser || ActiveDispenseTool != null || IsDispenserMounted);
                }
                catch (Exception) { return false; }
            }
        }

        /// <summary>
        /// Cleans the dispenser with a single shot.
        /// </summary>
        /// <returns>Returns the result / success of the operation.</returns>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override Result CleanWithOneShot()
        {
            if (m_Pritalio == null || m_Pritalio.PritalioSettings == null)
                return Result.UnknownTool;

            // A cleaning time of 0.001 ms or less is replaced by 1000 ms and stored in the
            // settings.
            if (m_Pritalio.PritalioSettings.DispenserCleaningTime_ms <= 0.001)
                m_Pritalio.PritalioSettings.DispenserCleaningTime_ms = 1000;

            // Fires a single shot with no stop time. It does not update the last used dispense
            // time, so it has no effect on the adaptation check in penDown.
            Result res = executeDispense(m_Pritalio.PritalioSettings.DispenserCleaningTime_ms, 0);
            if (res != Result.Ok)
                return res;
           
            return Result.Ok;
        }

        /// <summary>
        /// Creates five entries of the new time if the cleaning-time list is empty and leaves
        /// existing entries unchanged. It then runs a cleaning series in the cleaning area with
        /// every shot at the new time. On success the new time becomes the last used one, so the
        /// next pen-down at this time skips adaptation.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected Result AdaptToNewShotTime(int theShotTimes_ms)
        {
            if (m_Pritalio.PritalioSettings.DispenserSettings.CleaningTimes_ms == null)
                m_Pritalio.PritalioSettings.DispenserSettings.CleaningTimes_ms = new List<double>();

            if (m_Pritalio.PritalioSettings.DispenserSettings.CleaningTimes_ms.Count < 1)
            {
                while (m_Pritalio.PritalioSettings.DispenserSettings.CleaningTimes_ms.Count < 5)
                {
                    m_Pritalio.PritalioSettings.DispenserSettings.CleaningTimes_ms.Add(theShotTimes_ms);
                }
            }

            Result res = cleanDispenser(theShotTimes_ms);

            if (res == Result.Ok)
            {
                m_LastUsedDispenseTime_ms = theShotTimes_ms;
            }
            return res;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override Result CleanDispenser()
        {
            Result res;
            // With a size-measurement area configured, cleans there using the first cleaning time
            // if it is positive, otherwise DispenserCleaningTime_ms. Without such an area,
            // cleanDispenser(-1) shoots in the cleaning area with each entry's own time.
            if (m_Pritalio.PritalioSettings.DispenserSettings.ShouldSerializeDispenseSizeMeasurementArea_mm())
            {
                double shotTime_ms = m_Pritalio.PritalioSettings.DispenserSettings.DispenserCleaningTime_ms;
                if (m_Pritalio.PritalioSettings.DispenserSettings.CleaningTimes_ms != null
                    && m_Pritalio.PritalioSettings.DispenserSettings.CleaningTimes_ms.Count > 0
                    && m_Pritalio.PritalioSettings.DispenserSettings.CleaningTimes_ms[0] > 0)
                    shotTime_ms = m_Pritalio.PritalioSettings.DispenserSettings.CleaningTimes_ms[0];
                res = cleanInMeasureSizeArea(shotTime_ms);
            }
            else
                res = cleanDispenser(-1);
            return res;
        }
        /// <summary>
        /// Handles a mounted dispenser and activates the dispenser head.
        /// </summary>
        /// <returns>Returns the result / success of the operation.</returns>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override Result DispenserMounted()
        {
            bool showError = false;
            string errorMessage = string.Empty;

            // A loaded mill/drill tool (ActiveToolId of 0 or above) blocks mounting, and so does a
            // head position that is not valid for a dispenser.
            if (m_Pritalio.ToolController.ActiveToolId >= 0)
            {
                errorMessage = "Mounting Dispenser not allowed while MillDrillTool loaded";
                showError = true;
            }

            if (!showError)
            {
                IPoint3D position = m_Pritalio.Movement.CurrentPosition_mm.DeepCopy();

                if (!m_Pritalio.Movement.IsValidPositionForDispenser(position.X, position.Y))
                {
                    showError = true;
                    errorMessage = "Mounting Dispenser not allowed at this position.";
                }
            }

            if (showError)
            {
                // The flag stops DispenserRemoved and a nested DispenserMounted from reporting
                // while the user undoes the mount. The error is re-sent up to 20 times until the
                // subclass reports that no exchange is needed. The result is Ok once resolved, or
                // DispenserNotPresentOrUsed if the change is still pending after 20 attempts.
                m_IsCurrentlyChangingDispenser = true;
                int attempts = 0;
                bool isOperationNeeded = true;
                while (isOperationNeeded && attempts < 20)
                {
                    attempts++;
                    m_Pritalio.EventsAndMessages.firePritalioControllerInfo(this, InfoType.Error, PritalioInfoCodes.DispenserMountingNotAllowed, errorMessage);
                    checkExchangeStillNeeded(out isOperationNeeded);
                }
                m_IsCurrentlyChangingDispenser = false;

                if (!isOperationNeeded)
                    return Result.Ok;
                return Result.DispenserNotPresentOrUsed;
            }

            // Normal mount handling runs only outside an exchange and only once startup reports
            // the machine ready. Otherwise just a service note is shown in setup and test hosts.
            if (!m_IsCurrentlyChangingDispenser && m_Pritalio.Startup.IsMachineReady == Startup.StartupState.Ready)
            {
                // Dispenser was mounted on machine. Activate head...
                // position for dispenser change is near center of vacuum table
                // Activating head may result in movement back to head parking position

                Result resultHeadChange = m_Pritalio.Head.SetActiveHead(HeadTypes.Dispenser, false);
                if (resultHeadChange != Result.Ok)
                {
                    m_Pritalio.EventsAndMessages.firePritalioControllerInfo(this, InfoType.Error, PritalioInfoCodes.SwitchingToDispenseHeadFailed, "Set Active Head returned: " + resultHeadChange.ToString());
                    return resultHeadChange;
                }

                // With no known tool the user is asked which dispenser is mounted. Only an OK
                // answer whose first return value is a ToolInstance of dispenser type is taken;
                // any other answer falls back to a dummy dispenser tool.
                if (m_ActiveDispenseTool == null)
                {
                    //ask user about mounted dispenser if nothing is known
                    MessageWithReturnValuesArgs messageArgs = new MessageWithReturnValuesArgs(null, null, InfoType.Information, MessageBoxButtons.OKCancel, MessageWithReturnValuesArgs.Type.AskForMountedDispenseTool, null);
                    m_Pritalio.EventsAndMessages.ExecuteMessageWithReturnValuesNeeded(this, messageArgs);

                    ToolInstance toolInstance = null;

                    if (messageArgs.MessageResult == DialogResult.OK && messageArgs.ReturnValues != null && messageArgs.ReturnValues.Length > 0 && messageArgs.ReturnValues[0] is ToolInstance && (messageArgs.ReturnValues[0] as ToolInstance).ToolClass.Type == ToolType.Dispenser)
                    {
                        toolInstance = messageArgs.ReturnValues[0] as ToolInstance;
                    }

                    if (toolInstance == null)
                    {
                        toolInstance = new DummyTools(DummyTools.DummyToolTypes.DummyDispenser, m_Pritalio);
                    }

                    // Clears the service-area topography and sets the XY offset to (-999, -999),
                    // so values from a previous dispenser are not carried over to the new one.
                    Topography_ServiceArea = null;
                    m_Pritalio.PritalioSettings.DispenserSettings.CurrentOffsetXY_mm = new Point2D(-999, -999);

                    // unknown dispenser mounted or user selected another dispenser. Send info to machine
                    Result resDisp = SetActiveDispenseTool(toolInstance);
                    // A failed selection is returned to the caller, and setup and test hosts also
                    // get the result in a service dialog.
                    if (resDisp != Result.Ok)
                    {
                        if ((m_Pritalio.Host == HostApplication.SetUpTool) || (m_Pritalio.Host == HostApplication.TestApplication))
                        {
                            UIHelper.ShowServiceInfo(m_Pritalio.ApplicationMainForm, "SetActiveDispenseTool failed in function DispenserMounted. Result: " + resDisp.ToString());
                        }
                        return resDisp;
                    }
                    // The dummy tool still becomes active, but a warning tells the user the real
                    // tool is unknown.
                    if (toolInstance is DummyTools)
                    {
                        m_Pritalio.EventsAndMessages.firePritalioControllerInfo(this, InfoType.Warning, PritalioInfoCodes.ActiveDispenserToolUnknown, "Not known which Dispenser Tool is loaded.");
                    }
                }

                // The confirmation is sent whether the tool was already known or was selected
                // above.
                m_Pritalio.EventsAndMessages.firePritalioControllerInfo(this, InfoType.Confirmation, PritalioInfoCodes.DispenserMounted, "Dispenser succesfully mounted.");
            }
            else
            {
                if ((m_Pritalio.Host == HostApplication.SetUpTool) || (m_Pritalio.Host == HostApplication.TestApplication))
                {
                    UIHelper.ShowServiceInfo(m_Pritalio.ApplicationMainForm, "Dispenser mounted. (IsCurrentlyChangingDispenser true)");
                }
            }
            return Result.Ok;
        }

        /// <summary>
        /// Reports a disconnected dispenser if no dispenser change is in progress.
        /// </summary>
        /// <returns>Returns the result / success of the operation.</returns>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override Result DispenserRemoved()
        {
            // A removal during a mount, a removal prompt or an exchange is expected and is not
            // reported.
            if (!m_IsCurrentlyChangingDispenser)
            {
                m_Pritalio.EventsAndMessages.firePritalioControllerInfo(this, InfoType.Information, PritalioInfoCodes.DispenserDisconnected, "Dispenser Disconnected");
            }
            return Result.Ok;
        }

        /// <summary>
        /// Cleans the dispenser with shots in the cleaning area.
        /// </summary>
        /// <returns>Returns the result / success of the operation.</returns>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private Result cleanDispenser(int theShotTimes_ms)
        {
            if (m_Pritalio == null || m_Pritalio.PritalioSettings == null)
                return Result.UnknownTool;

            // Both the cleaning area and the cleaning-time list must be configured, and the user
            // must confirm with OK. Cancelling returns OperationCancelledByUser before any
            // movement.
            if (!m_Pritalio.PritalioSettings.DispenserSettings.ShouldSerializeCleaningArea_mm())
                return Result.ShotPointsNotSpecified;

            if (!m_Pritalio.PritalioSettings.DispenserSettings.ShouldSerializeCleaningTimes_ms())
                return Result.ShotPointsNotSpecified;

            if (!IsInDispenseMode)
                return Result.DispenserNotPresentOrUsed;

            DialogResult messageResult = m_Pritalio.EventsAndMessages.ExecuteMessageNeeded(this, MessageEventType.StartCleaningDispenser, InfoType.Information, MessageBoxButtons.OKCancel);
            if (messageResult != DialogResult.OK) return Result.OperationCancelledByUser;

            // The area's X range is split into one sector per cleaning time, and one random offset
            // within a sector width is added to every shot. Example: XMin 10 and XMax 50 with four
            // times give 10 mm sectors; an offset of 3.2 places the shots at X 13.2, 23.2, 33.2
            // and 43.2, all at the Y middle of the area.
            double cleaningAreaSector = (m_Pritalio.PritalioSettings.DispenserSettings.CleaningArea_mm.XMax - m_Pritalio.PritalioSettings.DispenserSettings.CleaningArea_mm.XMin) / m_Pritalio.PritalioSettings.DispenserSettings.CleaningTimes_ms.Count;
            
            // A new random offset on each call places the shots of successive cleanings at
            // different X positions.
            Random randomGenerator = new Random();
            double randomXPosition = randomGenerator.NextDouble() * cleaningAreaSector;

            for (int index = 0; index < m_Pritalio.PritalioSettings.DispenserSettings.CleaningTimes_ms.Count; index++)
            {

                Point2D newShotPosition = new Point2D(m_Pritalio.PritalioSettings.DispenserSettings.CleaningArea_mm.XMin + randomXPosition + cleaningAreaSector * index, 0.5 * (m_Pritalio.PritalioSettings.DispenserSettings.CleaningArea_mm.YMax + m_Pritalio.PritalioSettings.DispenserSettings.CleaningArea_mm.YMin));
                Rect2D workingArea;

                Result resWAVal = m_Pritalio.Head.GetActiveHeadWorkingArea(out workingArea);

                // A shot counts as in material when it lies inside the active head's working area
                // or when that area cannot be read. Otherwise Z is sent to 0 before travel and the
                // valve is fired directly without lowering the pen.
                bool cleaningInMaterial = (resWAVal != Result.Ok || workingArea.IsInside(newShotPosition));

                if (!cleaningInMaterial)
                {
                    // machine must be pen up for travel time
                    m_Pritalio.ZAxis.MoveAbsZ(0);
                }

                // this would also set the ztravel height
                Result res = m_Pritalio.Head.MoveAbs(newShotPosition);
                if (res != Result.Ok)
                {
                    return res;
                }

                // A non-negative argument sets the time of every shot, while a negative one takes
                // each shot's own entry from the list.
                double cleaningTime_ms = theShotTimes_ms;
                if (cleaningTime_ms < 0)
                    cleaningTime_ms = m_Pritalio.PritalioSettings.DispenserSettings.CleaningTimes_ms[index];

                Result penRes;
                if (cleaningInMaterial)
                {
                    // The global dispense time is swapped for this shot because penDown reads it
                    // through Dispense. penDown(false) skips the adaptation check, which would
                    // otherwise start another cleaning from inside this one. The original time is
                    // restored before pen-up regardless of the result.
                    double dispenseTimeTemp = m_Pritalio.PritalioSettings.DispenseTime_ms;
                    m_Pritalio.PritalioSettings.DispenseTime_ms = cleaningTime_ms;

                    penRes = penDown(false);

                    m_Pritalio.PritalioSettings.DispenseTime_ms = dispenseTimeTemp;

                    // up again so the head may move on
                    if (penRes == Result.Ok)
                        penRes = m_Pritalio.Pen.ExecutePenUp();
                }
                else
                {
                    penRes = executeDispense(cleaningTime_ms, 0);
                }

                if (penRes != Result.Ok)
                {
                    return penRes;
                }

                // Only successful shots update the last used time, so it ends at the last shot's
                // time.
                m_LastUsedDispenseTime_ms = cleaningTime_ms;
            }
            return Result.Ok;
        }

        /// <summary>
        /// Executes a pen state
        /// </summary>
        /// <param name="theState">the pen state</param>
        /// <returns>Returns the result / success of the operation.</returns>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override Result ExecuteSetPenState(PenState theState)
        {
            if (m_Pritalio == null || m_Pritalio.Pen == null)
                return Result.CouldnTMovePenDownCommandIsntReady;

            Result res;
            // Any state other than PenUp, including unknown values, is handled as pen-down with
            // the adaptation check.
            switch (theState)
            {
                case PenState.PenUp:
                    res = m_Pritalio.Pen.ExecutePenUp();
                    break;

                case PenState.PenDown:
                default:
                    res = penDown(true);
                    break;
            }
            return res;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override Result Dispense()
        {
            if (m_Pritalio == null || m_Pritalio.PritalioSettings == null)
                return Result.UnknownTool;

            // Passes the stop time as well. On success the used time is remembered for the 5 %
            // comparison in penDown.
            Result res = executeDispense(m_Pritalio.PritalioSettings.DispenseTime_ms, m_Pritalio.PritalioSettings.DispenseStopTime_ms);

            if (res == Result.Ok)
            {
                m_LastUsedDispenseTime_ms = m_Pritalio.PritalioSettings.DispenseTime_ms;
            }
            return res;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override Result RemoveDispenserParts()
        {
            // The flag is set during the prompt so the user taking the dispenser off is not
            // reported as a removal. It is then restored to its previous value whatever the
            // answer.
            bool rememberState = m_IsCurrentlyChangingDispenser;
            m_IsCurrentlyChangingDispenser = true;
            try
            {
                DialogResult messageResult = m_Pritalio.EventsAndMessages.ExecuteMessageNeeded(this, MessageEventType.MakeSureDispenserHasBeenDismounted, InfoType.Warning, MessageBoxButtons.OKCancel);

                if (messageResult != DialogResult.OK) return Result.OperationCancelledByUser;

                return Result.Ok;
            }
            finally
            {
                m_IsCurrentlyChangingDispenser = rememberState;
            }
        }

		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override Result ExchangeDispenseTool(ToolInstance theDispenseTool)
        {
            // A second exchange is refused while one is running, and also while mount or removal
            // handling holds the flag.
            if (m_IsCurrentlyChangingDispenser)
            {
                return Result.DispenserExchangeFailed;
            }
            try
            {
                // remove tool
                Result res;
                // A loaded mill/drill tool is removed only when a dispenser is to be loaded. A
                // failed removal reports DispenserNotPresentOrUsed rather than the tool
                // controller's result.
                if (theDispenseTool != null && m_Pritalio.ToolController != null && m_Pritalio.ToolController.ActiveToolId >= 0)
                {
                    res = m_Pritalio.ToolController.RemoveTool();
                    if (res != Result.Ok)
                    {
                        return Result.DispenserNotPresentOrUsed;
                    }
                }

                res = m_Pritalio.Head.SetActiveHead(HeadTypes.Dispenser, false);
                if (res != Result.Ok)
                {
                    return res;
                }

                m_IsCurrentlyChangingDispenser = true;
                // The manual exchange loop runs only when mounting onto an empty holder or
                // removing the current tool. Swapping one known tool for another just updates the
                // active tool below.
                if (m_ActiveDispenseTool == null != (theDispenseTool == null))
                {
                    bool isOperationNeeded = true;
                    while (isOperationNeeded)
                    {
                        //move machine to manual exchange position
                        res = ToolControllerUtility.MoveToManualToolExchangePosition(m_Pritalio);
                        if (res != Result.Ok)
                        {
                            return res;
                        }
                        res = m_Pritalio.SynchronizeMachine();
                        if (res != Result.Ok)
                        {
                            return res;
                        }

                        // Fast stop is turned off only for the duration of the exchange event, and
                        // turned back on afterwards if it was active before.
                        bool remFastStop = m_Pritalio.Cover.IsFastStopActive;
                        if (remFastStop)
                            m_Pritalio.Cover.SwitchFastStop(false);

                        bool userDidTheJob = m_Pritalio.EventsAndMessages.fireDispenserToolExchangeNeeded(this, theDispenseTool);

                        if (remFastStop)
                            m_Pritalio.Cover.SwitchFastStop(true);

                        if (!userDidTheJob)
                        {
                            //User canceld...
                            return Result.OperationCancelledByUser;
                        }

                        // For a removal the subclass decides whether the dispenser is still
                        // present, and the loop repeats if so. For a mount, one confirmed user
                        // action is enough.
                        if (theDispenseTool == null)
                        {
                            checkExchangeStillNeeded(out isOperationNeeded);
                        }
                        else
                            isOperationNeeded = false;

                        Topography_ServiceArea = null;
                        m_Pritalio.PritalioSettings.DispenserSettings.CurrentOffsetXY_mm = new Point2D(-999, -999);
                    }
                }

                res = SetActiveDispenseTool(theDispenseTool);
                return res;
            }
            finally
            {
                // Cleared on every exit from the try block, including cancellation and early
                // errors.
                m_IsCurrentlyChangingDispenser = false;
            }
        }

		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override Result SetActiveDispenseTool(ToolInstance theDispenseTool)
        {
            // Null is allowed and clears the tool, but any other tool must be of dispenser type. A
            // loaded mill/drill tool blocks every change, and choosing the same tool (same GUID,
            // or both null) returns Ok without touching settings.
            if (theDispenseTool != null && theDispenseTool.ToolClass.Type != ToolType.Dispenser)
            {
                return Result.ToolTypeIsNotAllowedHere;
            }
            if (m_Pritalio.ToolController.ActiveToolId >= 0)
            {
                return Result.DispenserNotPresentOrUsed;
            }

            if ((m_ActiveDispenseTool == null && theDispenseTool == null) ||
                (theDispenseTool != null && m_ActiveDispenseTool != null && theDispenseTool.GUID == m_ActiveDispenseTool.GUID))
            {
                return Result.Ok;
            }

            // The tool is assigned before its parameters are read, so a failure in
            // updateToolParameters leaves it active with the previous settings.
            m_ActiveDispenseTool = theDispenseTool;

            return updateToolParameters();
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Result updateToolParameters()
        {
            // Without a tool the global dispense time is set to zero.
            if (m_ActiveDispenseTool == null)
            {
                m_Pritalio.PritalioSettings.DispenseTime_ms = 0;
            }
            else
            {
                ToolTask defaultTask;
                // Returns the lookup's result, or ToolIsNotFunctional when no default task exists,
                // before any setting is changed.
                Result res = ToolControllerUtility.GetToolTask(m_ActiveDispenseTool, m_Pritalio, out defaultTask);

                if (res != Result.Ok)
                {
                    return res;
                }

                if (defaultTask == null)
                {
                    return Result.ToolIsNotFunctional;
                }

                m_ActiveDispenseTool.CurrentToolTask = defaultTask;

                // The dispense time comes from the task, and a zero or negative value falls back
                // to the task's head-down time.
                m_Pritalio.PritalioSettings.DispenseTime_ms = defaultTask.DispenseTime;

                if (m_Pritalio.PritalioSettings.DispenseTime_ms <= 0)
                {
                    m_Pritalio.PritalioSettings.DispenseTime_ms = defaultTask.HeadDownTime;
                }

				// The needle distance is updated only when the task gives a positive value;
				// otherwise the previous setting stays.
				if( defaultTask.DispenseNeedleDistanceToMaterial > 0 )
					m_Pritalio.PritalioSettings.DispenserSettings.NeedleDistanceToMaterial_mm = defaultTask.DispenseNeedleDistanceToMaterial;

				// DispenseTime is a special case. It does not only refer to the Z - axes travel, but is used to control
				// the dispensing valve!
				m_Pritalio.PritalioSettings.DrillingTimes = new double[] { 0, 0, Math.Max( 0, m_Pritalio.PritalioSettings.DispenseWaitTimeBeforePenUp_ms ), 0 };

				// Drilling times are sent to the machine only while it is connected; otherwise
				// they are only stored in the settings.
				if (m_Pritalio.IsConnected)
                {
                    // update drilling times in machine
                    res = SettingSynchronization.setDrillingTimes(m_Pritalio, m_Pritalio.PritalioSettings);
                    if (res != Result.Ok)
                    {
                        return res;
                    }
                }
            }
            return Result.Ok;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private Result penDown(bool theCheckForAdaption)
        {
            if (theCheckForAdaption)
            {
                // Adaptation runs when no shot has been recorded yet or when the time differs by
                // more than 5 % of the last one. Example: with a last time of 200 ms, 208 ms
                // differs by 8, which is not above 10, so no cleaning runs; 215 ms differs by 15
                // and triggers it.
                if (m_LastUsedDispenseTime_ms < 0 || Math.Abs(m_LastUsedDispenseTime_ms - m_Pritalio.PritalioSettings.DispenseTime_ms) > 0.05 * m_LastUsedDispenseTime_ms)
                {
                    // The cleaning moves the head to the cleaning area, so the head goes back to
                    // the position the pen is to be lowered at.
                    Point3D penDownPosition_mm;
                    // The expected head position is read before cleaning moves the head away, and
                    // the head returns there only if that read succeeded. The cleaning series
                    // receives the time truncated to whole milliseconds, for example 212.7 becomes
                    // 212.
                    Result positionResult = m_Pritalio.Head.GetHeadPosition(CurrentPosition.Expected, out penDownPosition_mm);
                    AdaptToNewShotTime((int)m_Pritalio.PritalioSettings.DispenseTime_ms);
                    if (positionResult == Result.Ok)
                    {
                        Result moveResult = m_Pritalio.Head.MoveAbs(new Point2D(penDownPosition_mm.X, penDownPosition_mm.Y));
                        if (moveResult != Result.Ok)
                            return moveResult;
                    }
                }
            }

            if (m_ActiveDispenseTool == null)
                return Result.SettingsMissing;

            Result res;

            double penUpHeight_mm, penDownHeight_mm;
            res = CalcPenHeights(out penUpHeight_mm, out penDownHeight_mm);
            // Negative heights count as invalid even when the calculation reports Ok, and
            // PenSettingError is returned in that case. The message shows the up height and the up
            // height plus PenDownHub_mm.
            if ((res != Result.Ok) || (penUpHeight_mm < 0) || (penDownHeight_mm < 0))
            {
                m_Pritalio.EventsAndMessages.ShowError(m_Pritalio.InvokableForm, string.Format(TranslationController.tr("MSG_PEN_{0}_{1}_HEIGHT_INVALID", this), penUpHeight_mm, penUpHeight_mm + m_Pritalio.PritalioSettings.DispenserSettings.PenDownHub_mm));
                if (res == Result.Ok)
                    return Result.PenSettingError;
                return res;
            }
              
            uint penDownTransactionId = m_Pritalio.Transactions.GetTransactionIdForLaterUse(); //Transaction ID for later use, because we want to appned dispense to penDown in the same transaction
            res = m_Pritalio.Pen.ExecutePenDown(penUpHeight_mm, penDownHeight_mm);
            if (res == Result.Ok)
            {
                m_Pritalio.Transactions.CurrentTransactionId = penDownTransactionId;
                res = Dispense();
            }
            else
            {
                // On a failed pen-down no dispense is attempted; the heights and the result are
                // shown to the user.
                m_Pritalio.EventsAndMessages.ShowError(m_Pritalio.InvokableForm, string.Format(TranslationController.tr("MSG_PEN_{0}_{1}_{2}_DOWN_FAILED", this), penUpHeight_mm, penDownHeight_mm, res));
            }

            return res;
        }

        /// <summary>
        /// Gets the tool surface Height in relation to material surface
        /// E.g. needle tip height from Material level...
        /// Measured surface height plus the dispenser Z offset.
        /// </summary>
        /// <returns>Distance between tool tip and material surface.</returns>
        public override double SurfaceHeightRaw_mm
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
            {
                double material = MaterialThicknessCurrentPosition_mm;
                double measuredTopography = m_Pritalio.Pen.GetSurfaceHeight(material);
                if (measuredTopography <= 0) //in case of an error...
                {
                    return -999; //no material found;
                }

                if (!m_Pritalio.PritalioSettings.DispenserSettings.OffsetZ_mmSpecified)
                {
                    //Dispenser is not calibrated yet, so we definitely cant return a safe height
                    return -998;
                }

                measuredTopography += m_Pritalio.PritalioSettings.DispenserSettings.OffsetZ_mm;

                return measuredTopography;
            }
        }

	}
}
