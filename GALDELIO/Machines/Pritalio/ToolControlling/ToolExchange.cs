/*
 * Runs machine tool changes and plans head moves around a tool-holder magazine. A requested tool
 * or spot is checked against the controller's magazine. ExchangeTool(int, PritalioToolType) then
 * runs executeExchangeTool on a worker thread while the calling thread keeps pumping Windows Forms
 * messages; the worker either lays down the held tool and picks up the new one through the
 * abstract executeLayDown and executePickUp, or hands over to ManualToolExchange, which prompts
 * the user through machine events. Two pieces of shared state link these steps: the exchanging
 * flag, kept as an entry in the machine's ActiveOperations, and the abort state, which the abort
 * handler sets and the steps check in between. Tool changes end with SaveRestoreConfig, and the
 * safe-path methods treat the magazine as a band 14 mm either side of a constant-Y line, adding
 * waypoints so the head enters, leaves or crosses that band by moving along Y.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Machines.Pritalio.MachineParameters;
using GALDELIO.Machines.Pritalio.MachineParameters.Heads;
using GALDELIO.Machines.Pritalio.MachineParameters.MachineParameter;
using GALDELIO.Machines.Pritalio.Movement;
using GALDELIO.Machines.Pritalio.StateControlling.Messages;
using GALDELIO.Machines.Pritalio.Head;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.Utility;

namespace GALDELIO.Machines.Pritalio.ToolControlling
{
    /// <summary>
    /// Hidden from COM. This abstract base owns the order of the exchange steps, the exchanging
    /// flag and the abort state; derived classes supply the magazine-specific pick-up, lay-down,
    /// geometry and checks.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class ToolExchange
    {
        /// <summary>
        /// Outcome of an abort request for the running exchange. Each step method resets it to
        /// NotAborted when it starts, AbortToolExchange sets Aborted, and the abort handler sets
        /// WaitForAbortFailed when the exchange is still running after 10 seconds.
        /// </summary>
        public enum AbortState
        {
            /// <summary>
            /// Reset at the start of pickUpTool, layDownTool, executeExchangeTool and
            /// ManualToolExchange, so an abort only counts for the step that is running.
            /// </summary>
            NotAborted,
            /// <summary>
            /// Set by AbortToolExchange, but never over WaitForAbortFailed.
            /// </summary>
            Aborted,
            /// <summary>
            /// Set only by the abort handler's 10-second timeout; AbortToolExchange keeps it rather
            /// than downgrading it to Aborted.
            /// </summary>
            WaitForAbortFailed,
        }

        /// <summary>
        /// Owning controller, through which all machine access (the Pritalio object, magazine, tool
        /// ids) goes; most methods use it without a null check.
        /// </summary>
        protected ToolController m_Controller;
        /// <summary>
        /// Backing field of IsAutomaticToolExchangeSwitchedOff. executeExchangeTool reads this
        /// field directly to choose the manual route, while RemoveToolByDropping reads the
        /// property.
        /// </summary>
        protected bool m_IsAutomaticToolExchangeSwitchedOff;

        // Tool exchange thread specific

        protected delegate Result delegate_ExchangeTool(int theTool, PritalioToolType theToolType);
        /// <summary>
        /// Non-null only while ExchangeTool(int, PritalioToolType) is waiting on its worker; a
        /// second call made during that wait (for example, through the message pumping) sees it and
        /// returns MACHINE_IN_MOTION.
        /// </summary>
        protected IAsyncResult m_ExchangeToolState;

        // Magazine path specific
        protected static double m_SafetyDistanceOutwardMovement_mm = 14.0;
        // -------------------------------------------

        public abstract void GetToolHolderOffsetForAutomaticPositioning(ref Point2D theOffset_mm, out bool isAutomaticRecognitionPossible);

        /// <summary>
        /// Physical pick-up of the given spot id, done by the derived class; Result.NONE means
        /// success. Called only through pickUpTool, which handles the flag, abort reset and
        /// controller state around it.
        /// </summary>
        protected abstract Result executePickUp(int theTool, PritalioToolType theToolType);
        /// <summary>
        /// Physical lay-down of the held tool, done by the derived class; called only through
        /// layDownTool, which updates the tool state on success.
        /// </summary>
        protected abstract Result executeLayDown();

        /// <summary>
        /// Derived classes fill theSafePath with waypoints and report whether any are needed;
        /// createSafePathForMagazineAtHighY is the shared implementation for a magazine laid out
        /// along X at high Y.
        /// </summary>
        internal abstract Result createSafePath(Point2D theStartPoint, Point2D theEndPoint, ref List<Point2D> theSafePath, out bool isSafePathNeeded);
        /// <summary>
        /// Side test used by the crossing case of createSafePathForMagazineAtHighY; the Point2D
        /// overload below forwards here with Z set to 0.
        /// </summary>
        internal abstract bool isHeadBehindMagazine(Point3D thePosition);

        internal abstract Result getCurrentChangeHeightLayDown_mm(out double theChangeHeight);

        #region -----	Checks
        internal abstract Result CheckSafetyMovementWorkingArea(Point2D aCurrentPosition_mm, Point2D aPositionToReach_mm, out bool isCheckForSafetyMovement);
        internal abstract Result CheckToolExchangeState();
        // -------------------------------------------
        #endregion

        internal abstract Result GetCameraWorkingArea(out Rect2D theWorkingArea_mm);

        /// <summary>
        /// Wraps executePickUp. It marks the exchange active, clears the abort state and the
        /// default rotation, and after a successful pick-up records the spot id as ActiveToolId,
        /// sets the pen's tool type, raises ToolPickedUp and saves the restore configuration. The
        /// previous flag value is restored in finally, so when executeExchangeTool calls this
        /// method the outer exchange still counts as running.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected Result pickUpTool(int theTool, PritalioToolType theToolType)
        {
            // When executeExchangeTool is the caller this is already true, and restoring it
            // afterwards keeps the flag set until the outer finally clears it.
            bool oldIsCurrentlyExchanging = this.IsCurrentlyExchanging;

            try
            {
                this.IsCurrentlyExchanging = true;
                this.HasToolExchangeBeenAborted = AbortState.NotAborted;
                // -1 is the value ManualToolExchange also writes once the held tool is no longer
                // known, so the rotation is cleared before the pick-up, whatever its outcome.
                m_Controller.Pritalio.PritalioSettings.DefaultRotationForCurrentTool_rpm = -1;

                Result aRes = executePickUp(theTool, theToolType);

                if (aRes == Result.NONE)
                {
                    m_Controller.fireInfo(new GALDELIO.Core.Client.InfoEventArgs(GALDELIO.Core.Client.IContracts.Enumerations.ID.ModuleID.NONE, 0, "", GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.MEDIUM, (int)Pritalio.Common.InfoIndex.ToolPickedUp, "Tool picked up: " + theTool.ToString()));
                    m_Controller.ActiveToolId = theTool;
                    // Only the spot id is known here; the ExchangeTool overloads that take a
                    // ToolInstance assign CurrentlyLoadedTool after this method has returned
                    // successfully.
                    m_Controller.CurrentlyLoadedTool = null;
                    if (m_Controller.Pritalio.Pen != null)
                        m_Controller.Pritalio.Pen.CurrentToolType = theToolType;
                    SaveRestoreConfig();
                    return aRes;
                }
                else if (m_Controller.Pritalio.Pen != null && m_Controller.ActiveToolId == 0)
                {
                    // We could not change the tool from 0 thus we still know that we are ownning it.
                    // This makes sense such that we can move on from spindle without pilot test drilling.
                    m_Controller.Pritalio.Pen.CurrentToolType = PritalioToolType.UNKNOWN;
                }

                // Reached only when the pick-up failed; the state is still saved so a restart
                // knows the tool situation after the failure. A successful pick-up saves and
                // returns above.
                SaveRestoreConfig();
                return aRes;
            }
            finally
            {
                // Runs on every exit, including when executePickUp throws.
                this.IsCurrentlyExchanging = oldIsCurrentlyExchanging;
            }
        }

        /// <summary>
        /// Mirror of pickUpTool around executeLayDown. On success it resets the controller's
        /// current tool values, sets the pen type to NONE, tells magazine listeners and saves the
        /// restore configuration. On failure it only returns the result, and the previous
        /// exchanging flag is restored either way.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected Result layDownTool()
        {
            bool oldIsCurrentlyExchanging = this.IsCurrentlyExchanging;

            try
            {
                this.IsCurrentlyExchanging = true;
                this.HasToolExchangeBeenAborted = AbortState.NotAborted;

                Result aRes = this.executeLayDown();

                if (aRes == Result.NONE)
                {
                    // Runs only after a successful lay-down, so a failed lay-down leaves the
                    // recorded tool values as they were.
                    m_Controller.setCurrentToolValuesToDefault();
                    if (m_Controller.Pritalio.Pen != null)
                        m_Controller.Pritalio.Pen.CurrentToolType = PritalioToolType.NONE;
                    // The magazine-updated event is raised only when a magazine object exists.
                    if (m_Controller.ToolHolderMagazine != null)
                        m_Controller.fireToolHolderMagazineUpdated();

                    SaveRestoreConfig();
                    return aRes;
                }
                else
                {
                    // A failed lay-down saves nothing, unlike a failed pick-up.
                    return aRes;
                }
            }
            finally
            {
                this.IsCurrentlyExchanging = oldIsCurrentlyExchanging;
            }
        }

        /// <summary>
        /// Projects the 2D point to Z = 0 so the safe-path code can use the 3D check the derived
        /// class provides.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal bool isHeadBehindMagazine(Point2D thePosition)
        {
            return this.isHeadBehindMagazine(new Point3D(thePosition.X, thePosition.Y, 0.0));
        }

        #region Properties

        /// <summary>
        /// Any flag may be passed on to your UI. The ToolExchange object itself
        /// does not react on it.
        /// </summary>
        public virtual bool IsAutomaticToolExchangeSwitchedOff
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return this.m_IsAutomaticToolExchangeSwitchedOff; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { this.m_IsAutomaticToolExchangeSwitchedOff = value; }
        }

        #endregion
        /// <summary>
        /// Assigns m_Controller first, because the IsCurrentlyExchanging setter below goes through
        /// it; setting the flag false removes any ToolExchange entry from the machine's
        /// ActiveOperations.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected ToolExchange(ToolController theController)
        {
            this.m_Controller = theController;
            this.m_IsAutomaticToolExchangeSwitchedOff = false;
            this.IsCurrentlyExchanging = false;
            this.m_HasToolExchangeBeenAborted = AbortState.NotAborted;
            // The handler is created once and kept, so the -= and += in executeExchangeTool refer
            // to the same delegate instance and unsubscribing works.
            this.m_AbortExecutionEventHandler = this.Pritalio_AbortExecutionCalled;

            // No exchange is pending, so the reentrancy guard in ExchangeTool(int,
            // PritalioToolType) lets the first call through.
            this.m_ExchangeToolState = null;
        }

        /// <summary>
        /// Exchanges to a tool given by instance. The magazine spot is found from the tool class
        /// id, and on success the instance is recorded and tool parameters are synchronised.
        /// Non-Pritalio tools return EXECUTABLE_BROKEN and a class with no spot returns
        /// TOOL_UNAVAILABLE.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal virtual Result ExchangeTool(ToolInstance theTool)
        {
            // Tools that are not Pritalio tools cannot be placed in the magazine.
            if (!theTool.ToolClass.Type.IsPritalioTool())
            {
                return Result.EXECUTABLE_BROKEN;
            }

            // Request the correct type
            PritalioToolType aPritalioToolType = theTool.ToolClass.Type.ConvertToolType();
            int theToolHolderSpotId = -1;
            // GetSpotWithTool reports the last matching spot, or -1 if none matches, and still
            // returns NONE in that case.
            Result aRes = GetSpotWithTool(theTool, out theToolHolderSpotId);
            if (aRes != Result.NONE)
                return aRes;

            // -1 from the search means no spot holds this tool class.
            if (theToolHolderSpotId < 0)
                return Result.TOOL_UNAVAILABLE;

            // Example: the class is found at spot 3 while ActiveToolId is 3, so the method returns
            // NONE without moving and without touching CurrentlyLoadedTool.
            if (theToolHolderSpotId == m_Controller.ActiveToolId)
            {
                // Silent exchange
                return Result.NONE;
            }

            aRes = this.ExchangeTool(theToolHolderSpotId, aPritalioToolType);

            if (aRes == Result.NONE)
            {
                m_Controller.CurrentlyLoadedTool = theTool;

                // The exchange itself has succeeded by this point; a failing synchronisation
                // becomes the return value while the new tool stays recorded.
                Result syncRes = m_Controller.SyncToolParameters();

                return syncRes;
            }

            return aRes;
        }

        /// <summary>
        /// Linear scan over spots 1 to LastDefinedPos inclusive (the magazine is indexed from 1)
        /// that keeps the last spot whose ToolType_ClassId equals the tool's class id. Example:
        /// class found at spots 2 and 5 gives 5. A null controller or magazine gives
        /// EXECUTABLE_BROKEN.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual Result GetSpotWithTool(ToolInstance theTool, out int theToolHolderSpot)
        {
            // Assigned before the null checks, so the out value is -1 on every early return.
            theToolHolderSpot = -1;

            if (m_Controller == null || m_Controller.ToolHolderMagazine == null)
                return Result.EXECUTABLE_BROKEN;

            for (int spot = 1; spot <= m_Controller.ToolHolderMagazine.LastDefinedPos; spot++)
            {
                if (m_Controller.ToolHolderMagazine[spot].ToolType_ClassId == theTool.ToolClass.ClassID)
                    theToolHolderSpot = spot;
            }

            return Result.NONE;
        }

        /// <summary>
        /// Exchanges the current machine tool with that one linked to the passed in tool.
        /// </summary>
        /// <param name="theTool"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal Result ExchangeTool(int theToolHolderSpotId, ToolInstance theTool)
        {
            // Silent switch off
            if (theToolHolderSpotId < 0)
            {
                // Unload
                return m_Controller.RemoveTool();
            }

            // Only spot ids of 0 or more get here; a negative id has already unloaded through
            // RemoveTool, which is the only case where a null tool is accepted.
            if (theTool == null)
            {
                return Result.ARGUMENT_WRONGEXPECTED;
            }

            // Same filter as the instance overload, but reported as a wrong argument here.
            if (!theTool.ToolClass.Type.IsPritalioTool())
            {
                return Result.ARGUMENT_WRONGEXPECTED;
            }

            // Request the correct type
            PritalioToolType aPritalioToolType = theTool.ToolClass.Type.ConvertToolType();

            // Silent exchange
            if (theToolHolderSpotId == m_Controller.ActiveToolId)
            {
                // This return happens before any magazine bounds or class checks, so a spot that
                // equals ActiveToolId always succeeds, and CurrentlyLoadedTool is not updated.
                return Result.NONE;
            }

            // Check
            if (m_Controller == null || m_Controller.ToolHolderMagazine == null)
            {
                return Result.EXECUTABLE_BROKEN;
            }

            // The spot must not exceed the magazine's maximum or its defined count. Example: Count
            // 8 and MaxToolPositions 10 reject spot 9. Spot 0 passes both tests.
            if (theToolHolderSpotId > m_Controller.ToolHolderMagazine.MaxToolPositions ||
                theToolHolderSpotId > m_Controller.ToolHolderMagazine.Count)
            {
                return Result.EXECUTABLE_BROKEN;
            }

            // check defined spot has the same type (when defined)
            if (!String.IsNullOrEmpty(m_Controller.ToolHolderMagazine[theToolHolderSpotId].ToolType_ClassId) && m_Controller.ToolHolderMagazine[theToolHolderSpotId].ToolType_ClassId != theTool.ToolClass.ClassID)
            {
                // A spot with an empty class id is unassigned and takes any Pritalio tool; an
                // assigned spot must match the tool's class exactly.
                return Result.TOOL_UNAVAILABLE;
            }

            // Does the physical exchange; the instance is recorded only if this returns NONE.
            Result aRes = this.ExchangeTool(theToolHolderSpotId, aPritalioToolType);

            if (aRes == Result.NONE)
            {
                m_Controller.CurrentlyLoadedTool = theTool;

                // As in the instance overload, the sync result becomes the method's result.
                Result syncRes = m_Controller.SyncToolParameters();

                return syncRes;
            }

            return aRes;
        }

        /// <summary>
        /// Central blocking entry point. It refuses a second call while one is pending, switches
        /// the machine to ASYNCHRONOUS processing, activates the mill/drill head and then runs
        /// executeExchangeTool on a worker. The caller polls for completion and keeps Windows Forms
        /// messages flowing, so the UI and abort events stay live. The processing mode and pending
        /// state are restored in finally.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal Result ExchangeTool(int theTool, PritalioToolType theToolType)
        {
            ProcessingMode oldProcessingMode = m_Controller.Pritalio.ProcessingMode;

            // This guard sits before the try, so a rejected call does not run the finally that
            // would clear the running call's state and mode.
            if (this.m_ExchangeToolState != null)
                return Result.MACHINE_IN_MOTION;

            try
            {
                // Kept for the whole exchange and put back to the saved mode in finally, on
                // success, failure or exception.
                m_Controller.Pritalio.ProcessingMode = ProcessingMode.ASYNCHRONOUS;

                // If head selection fails, the method returns before any worker starts; finally
                // still restores the mode.
                Result aRes = m_Controller.Pritalio.Head.SetActiveHead(HeadTypes.MillDrill, false);

                if (aRes != Result.NONE)
                    return aRes;

                delegate_ExchangeTool theDelegate = new delegate_ExchangeTool(this.executeExchangeTool);
                // Delegate BeginInvoke runs executeExchangeTool on a thread-pool thread. Storing
                // the IAsyncResult arms the reentrancy guard above.
                this.m_ExchangeToolState = theDelegate.BeginInvoke(theTool, theToolType, null, null);

                // DoEvents can run other UI handlers, including ones that call back into this
                // class; those calls meet the m_ExchangeToolState guard. A 20 ms sleep between
                // polls keeps the loop from spinning.
                while (!this.m_ExchangeToolState.IsCompleted)
                {
                    System.Windows.Forms.Application.DoEvents();
                    Thread.Sleep(20);
                }

                // EndInvoke returns the worker's Result, or rethrows an exception raised inside
                // executeExchangeTool; the finally runs in both cases.
                aRes = theDelegate.EndInvoke(this.m_ExchangeToolState);

                return aRes;
            }
            finally
            {
                // Cleared only after EndInvoke, so the guard stays armed for as long as the worker
                // may still run.
                this.m_ExchangeToolState = null;
                m_Controller.Pritalio.ProcessingMode = oldProcessingMode;
            }
        }

        /// <summary>
        /// Worker body, run in order: check the flag, take the clamp control token, subscribe the
        /// abort handler, set the flag and clear the abort state, go manual if configured,
        /// otherwise lay down the held tool, check for an abort, then pick up the requested spot.
        /// Finally unsubscribes, clears the flag and releases the clamp.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual Result executeExchangeTool(int theTool, PritalioToolType theToolType)
        {
            // The flag reflects the machine's ActiveOperations, so any operation that has
            // registered ToolExchange there makes this return before the clamp is taken.
            if (this.IsCurrentlyExchanging)
            {
                return Result.MACHINE_IN_MOTION;
            }

            // Taken outside the try: when control is not granted, ReleaseControl in finally is
            // never called for a token that was not held.
            bool hasClampActiveToken = m_Controller.Pritalio.Clamp.GetControl();

            if (!hasClampActiveToken)
            {
                return Result.SUBMODULE_BUSY;
            }

            try
            {
                // Removing before adding keeps the handler attached exactly once, even if an
                // earlier run left it attached.
                m_Controller.Pritalio.AbortExecutionCalled -= this.m_AbortExecutionEventHandler;
                m_Controller.Pritalio.AbortExecutionCalled += this.m_AbortExecutionEventHandler;

                this.IsCurrentlyExchanging = true;
                this.HasToolExchangeBeenAborted = AbortState.NotAborted;

                // Manual exchange is used only when the requested spot differs from the active
                // one; requesting the active spot with automatic exchange off falls through to the
                // automatic lay-down and pick-up.
                if (this.m_IsAutomaticToolExchangeSwitchedOff && theTool != m_Controller.ActiveToolId)
                {
                    return ManualToolExchange(theTool, theToolType);
                }

                Result aRes = Result.NONE;
                // Only a negative ActiveToolId (no tool) skips the lay-down; spot 0 counts as a
                // held tool and is laid down.
                if (m_Controller.ActiveToolId >= 0)
                    aRes = layDownTool();

                if (aRes != Result.NONE)
                {
                    return aRes;
                }

                m_Controller.fireInfo(new GALDELIO.Core.Client.InfoEventArgs(GALDELIO.Core.Client.IContracts.Enumerations.ID.ModuleID.NONE, 0, "", GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.MEDIUM, (int)Pritalio.Common.InfoIndex.ToolLaidDown, "Tool laid down: " + theTool.ToString()));

                // An abort raised during the lay-down leaves Aborted or WaitForAbortFailed set,
                // because layDownTool resets the state only at its start. The pick-up is then
                // skipped with UNEXPECTED_ERROR, leaving no tool in the spindle.
                if (this.HasToolExchangeBeenAborted != AbortState.NotAborted)
                {
                    return Result.UNEXPECTED_ERROR;
                }

                // pickUpTool resets the abort state again, so only an abort during the pick-up is
                // reported inside that call.
                aRes = pickUpTool(theTool, theToolType);

                return aRes;
            }
            finally
            {
                // Unsubscribed before the flag is cleared; the flag is then cleared outright
                // instead of restored, ending the exchange for the abort handler's wait loop.
                m_Controller.Pritalio.AbortExecutionCalled -= this.m_AbortExecutionEventHandler;
                this.IsCurrentlyExchanging = false;

                // Always paired with the successful GetControl above.
                m_Controller.Pritalio.Clamp.ReleaseControl();
            }
        }

        /// <summary>
        /// Called when the machine aborts execution, and subscribed only while executeExchangeTool
        /// runs. It marks a running exchange as Aborted. For a machine fault it returns at once;
        /// otherwise it blocks, pumping messages every 100 ms, until the worker clears the
        /// exchanging flag or 10 seconds pass.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Pritalio_AbortExecutionCalled(object theSender, Machines.Pritalio.Common.AbortExecutionEventArgs theEventArgs)
        {
            DateTime start = DateTime.Now;
            DateTime abortStart = DateTime.Now;

            // AbortToolExchange itself is a no-op when no exchange is running, and it keeps a
            // WaitForAbortFailed state.
            if (this.IsCurrentlyExchanging)
                this.AbortToolExchange();

            // On machine fault: No call of abortion from machine base.
            if (theEventArgs.Reason == AbortReason.MachineFault)
                return;

            // Waits for the worker's finally to clear the flag, so the code raising the abort
            // returns only after the exchange has ended or the timeout has passed.
            while (this.IsCurrentlyExchanging)
            {
                DateTime current = DateTime.Now;

                TimeSpan elapsedTimeSpan = current - abortStart;

                if (elapsedTimeSpan.TotalSeconds > 4)
                {
                    abortStart = current;
                }

                // Example: the flag is still set 10.1 seconds after the handler started, so the
                // state becomes WaitForAbortFailed and the loop exits while the worker may still
                // be running.
                if ((current - start).TotalSeconds > 10)
                {
                    this.HasToolExchangeBeenAborted = AbortState.WaitForAbortFailed;
                    break;
                }

                // Keeps the message loop alive on the raising thread while it waits.
                Application.DoEvents();
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// In contrary to <see cref="ExchangeTool"/> there is no automatic drop into the magazine
        /// or pick up from there. The tool must be mannually placed in the corresponding
        /// clamp.<br></br>
        /// The tool passed in is not marked as currently loads. In contrary the passed
        /// tool id (a negative id equals no tool inserted) is used.
        /// </summary>
        /// <param name="theTool"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal Result ManualToolExchange(int theTool, PritalioToolType theToolType)
        {
            // Manual exchange without a tool instance; the id and type alone describe the new
            // state.
            return this.ManualToolExchange(theTool, theToolType, null);
        }

        /// <summary>
        /// Manual exchange sequence: Z to 0, stop the spindle, move to the manual exchange
        /// position, synchronise, suspend fast stop, then, unless in silent mode, prompt the user
        /// through an event and record the new tool state. The restore configuration is saved, the
        /// default rotation is cleared and fast stop is switched back on. The abort state is
        /// checked after the Z move and after the spindle step.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal Result ManualToolExchange(int theToolId, PritalioToolType theToolType, ToolInstance theTool)
        {
            bool oldIsCurrentlyExchanging = this.IsCurrentlyExchanging;

            try
            {
                this.IsCurrentlyExchanging = true;
                this.HasToolExchangeBeenAborted = AbortState.NotAborted;

                // (3) Move the MachineHead far down for better accessibility.

                Result aRes = m_Controller.Pritalio.ZAxis.MoveAbsZ(0); // Move far down.

                // A failed Z move returns before the spindle, movement or fast-stop state has been
                // changed.
                if (aRes != Result.NONE)
                {
                    return aRes;
                }

                // Checks whether the abort handler (attached when called from executeExchangeTool)
                // or AbortToolExchange flagged this exchange during the Z move.
                if (this.HasToolExchangeBeenAborted != AbortState.NotAborted)
                {
                    return Result.UNEXPECTED_ERROR;
                }

                aRes = this.m_Controller.Pritalio.SpindleMotor.SwitchOffIfNeeded(false, true);

                // Spindle failures end the exchange before the head is moved to the exchange
                // position.
                if (aRes != Result.NONE)
                {
                    return aRes;
                }

                if (this.HasToolExchangeBeenAborted != AbortState.NotAborted)
                {
                    return Result.UNEXPECTED_ERROR;
                }

                // Move = Magazine Clamp Position
                aRes = ToolControllerUtility.MoveToManualToolExchangePosition(
                    this.m_Controller.Pritalio // From Pritalio Library, internal UI in case of tool controller.
                    );

                // A failed move to the manual exchange position ends the exchange before
                // synchronising or touching fast stop.
                if (aRes != Result.NONE)
                {
                    return aRes;
                }

                // Synchronize (we do not know whether the machine is closed after movement
                // which is valid after an error occured or after manual break. (Pause button press)
                aRes = m_Controller.Pritalio.SynchronizeMachine();

                // A failed synchronisation returns before fast stop is suspended, so no fast-stop
                // restore is needed on this path.
                if (aRes != Result.NONE)
                {
                    return aRes;
                }

                // Pritalio SlimLine has a mechanical switch where the rotation of the fast stop position
                // must also be rotated. Thus, it has been disabled.
                bool oldFastStopValue = m_Controller.Pritalio.Cover.IsFastStopActive;
                // Fast stop is suspended only if it was on; every later return in this method
                // switches it back on when oldFastStopValue is true.
                if (oldFastStopValue)
                    m_Controller.Pritalio.Cover.SwitchFastStop(false);

                // In silent mode nobody is asked; the requested state is recorded as if the user
                // had done the exchange.
                if (!m_Controller.IsSilentMode)
                {
                    // (4) Ask the user to exchange the tool
                    bool eventHandled;
                    // A negative id means remove the tool; the event receives a null tool instance
                    // for it.
                    if (theToolId < 0)
                    {
                        // When fireManualToolExchangeNeeded returns false, fast stop is restored
                        // and UNEXPECTED_ERROR is returned with the tool state left unchanged.
                        eventHandled = m_Controller.Pritalio.EventsAndMessages.fireManualToolExchangeNeeded(this, theToolId, null, theToolType);

                        if (!eventHandled)
                        {
                            if (oldFastStopValue)
                                m_Controller.Pritalio.Cover.SwitchFastStop(true);

                            return Result.UNEXPECTED_ERROR;
                        }

                        // After an unload only the tool values are reset and the pen type set to
                        // NONE; ActiveToolId is not assigned on this path.
                        m_Controller.setCurrentToolValuesToDefault();
                        if (m_Controller.Pritalio.Pen != null)
                            m_Controller.Pritalio.Pen.CurrentToolType = PritalioToolType.NONE;
                        m_Controller.fireInfo(new GALDELIO.Core.Client.InfoEventArgs(GALDELIO.Core.Client.IContracts.Enumerations.ID.ModuleID.NONE, 0, "", GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.MEDIUM, (int)Pritalio.Common.InfoIndex.ToolLaidDown, "Tool unloaded."));
                    }
                    else
                    {
                        // Passes both the id and the instance so the handler can show what to
                        // insert; the instance is null when coming from the two-argument overload.
                        eventHandled = m_Controller.Pritalio.EventsAndMessages.fireManualToolExchangeNeeded(this, theToolId, theTool, theToolType);

                        if (!eventHandled)
                        {
                            if (oldFastStopValue)
                                m_Controller.Pritalio.Cover.SwitchFastStop(true);

                            return Result.UNEXPECTED_ERROR;
                        }

                        m_Controller.setCurrentToolValuesToDefault();
                        // Assigned after the reset to defaults, so the reset does not leave the
                        // new id unset.
                        m_Controller.ActiveToolId = theToolId;
                        if (m_Controller.Pritalio.Pen != null)
                            m_Controller.Pritalio.Pen.CurrentToolType = theToolType;
                        m_Controller.fireInfo(new GALDELIO.Core.Client.InfoEventArgs(GALDELIO.Core.Client.IContracts.Enumerations.ID.ModuleID.NONE, 0, "", GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.MEDIUM, (int)Pritalio.Common.InfoIndex.ToolPickedUp, "Tool exchanged."));
                    }
                }
                else
                {
                    // Either way we do not know the current tool.
                    // Another exchange process is needed.
                    m_Controller.setCurrentToolValuesToDefault();
                    // Same choice between unloading and loading as the prompted branch, without
                    // asking anybody.
                    if (theToolId < 0)
                    {
                        if (m_Controller.Pritalio.Pen != null)
                            m_Controller.Pritalio.Pen.CurrentToolType = PritalioToolType.NONE;
                    }
                    else
                    {
                        m_Controller.ActiveToolId = theToolId;
                        if (m_Controller.Pritalio.Pen != null)
                            m_Controller.Pritalio.Pen.CurrentToolType = theToolType;
                    }

                    m_Controller.fireInfo(new GALDELIO.Core.Client.InfoEventArgs(GALDELIO.Core.Client.IContracts.Enumerations.ID.ModuleID.NONE, 0, "", GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.MEDIUM, (int)Pritalio.Common.InfoIndex.ToolPickedUp, "Tool exchanged."));
                }

                // Save the settings to the job to restore whether an application crash.
                SaveRestoreConfig();

                // Cleared after the exchange for any tool id, prompted or silent.
                m_Controller.Pritalio.PritalioSettings.DefaultRotationForCurrentTool_rpm = -1; // We now don't know whether it still has the same tool.
                // Fast stop is switched back on only if it was on before suspension.
                if (oldFastStopValue)
                    m_Controller.Pritalio.Cover.SwitchFastStop(true);

                return Result.NONE;
            }
            finally
            {
                this.IsCurrentlyExchanging = oldIsCurrentlyExchanging;
            }
        }

        /// <summary>
        /// Plans a move past a magazine line at constant Y, taken from the first and last defined
        /// spots, with a band of 14 mm either side of it. A start in the band leaves it along Y
        /// first; an end in the band is approached along Y from outside. A move that crosses the
        /// line between the points gets two waypoints at the crossing X, 14 mm either side,
        /// followed by the end point.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected Result createSafePathForMagazineAtHighY(Point2D theStartPoint,
            Point2D theEndPoint, ref List<Point2D> theSafePath, out bool isSafePathNeeded)
        {
            // Fewer than two spots or no defined magazine means no band to avoid; theSafePath is
            // left untouched and the flag is false.
            if (m_Controller.ToolHolderMagazine == null || m_Controller.ToolHolderMagazine.IsMagazineDefined == false || m_Controller.ToolHolderMagazine.Count < 2 || m_Controller.ToolHolderMagazine.LastDefinedPos < 1)
            {
                // Not applicable
                isSafePathNeeded = false;
                return Result.NONE;
            }

            // Capacity 3 matches the crossing case: two band waypoints and the end point.
            if (theSafePath == null)
                theSafePath = new List<Point2D>(3);

            bool isBehindMagazine = false;
            // isBehindMagazine is written only when the point is inside the band; the start check
            // runs first, so a start in the band takes precedence over an end in the band.
            if (this.isInsideMagazineRange(theStartPoint, ref isBehindMagazine))
            {
                // (1) Outside Out -> Inside Goal
                // (2) Inside Inside
                return createSafePathForStartPointInMagazine(theStartPoint, theEndPoint, theSafePath, isBehindMagazine, out isSafePathNeeded);
            }

            // The first check returned false without writing the flag, so it is still false when
            // this check runs.
            if (this.isInsideMagazineRange(theEndPoint, ref isBehindMagazine))
            {
                // (3) Inside Goal <-> Outside Goal
                return this.createSafePathForEndPointInMagazine(theStartPoint, theEndPoint, theSafePath, isBehindMagazine, out isSafePathNeeded);
            }

            double yTrajectory = theEndPoint.Y - theStartPoint.Y;

            // A move whose Y changes by less than 0.001 mm cannot cross the line and is also kept
            // from the division below.
            if (Math.Abs(yTrajectory) < 1e-3)
            {
                isSafePathNeeded = false;
                return Result.NONE; // For now discussed as save.
            }

            // (4) Outside Out -> Outside Goal
            // New algorithm
            // We calculate: 2D-Case - moved line from magazine line into 2D case.
            double yMagazine = getYPosOfMagazine();

            // Fraction of the way from start to end at which the path reaches the magazine line.
            // Example: start Y 100, end Y 300, line at 250 gives (250 - 100) / 200 = 0.75, so the
            // crossing X is startX + 0.75 * (endX - startX).
            double magazineCross = (yMagazine - theStartPoint.Y) / (theEndPoint.Y - theStartPoint.Y);

            // Outside 0 to 1 the line is reached only beyond one of the two points, so the
            // straight move does not cross it.
            if (magazineCross > 1 || magazineCross < 0)
            {
                // The automatic code doesn't know what to do: Go the direct line!
                isSafePathNeeded = false;
                return Result.NONE;
            }

            // The cross is where the new safe path position will be.
            Point2D safePositionRaw_mm = new Point2D(theStartPoint.X + magazineCross * (theEndPoint.X - theStartPoint.X),
                    yMagazine);

            // Create safe position: Respect working area but cross the line.
            Point2D safePositionAppliedWorkingArea_mm = m_Controller.getSafePosition(safePositionRaw_mm);

            // Start behind and end in front: the head first goes to 14 mm behind the line, then to
            // 14 mm in front at the same X, then to the end. Example: line at 250 gives waypoints
            // at Y 264 and Y 236.
            if (isHeadBehindMagazine(theStartPoint) && !isHeadBehindMagazine(theEndPoint))
            {
                // Goes to the back region.
                isSafePathNeeded = true;

                // Two safety movements.
                theSafePath.Clear();
                theSafePath.Add(new Point2D(safePositionAppliedWorkingArea_mm.X, safePositionAppliedWorkingArea_mm.Y + m_SafetyDistanceOutwardMovement_mm));	// Leaving out of magazine region.
                theSafePath.Add(new Point2D(safePositionAppliedWorkingArea_mm.X, safePositionAppliedWorkingArea_mm.Y - m_SafetyDistanceOutwardMovement_mm));			// Entering out of magazine region.
                theSafePath.Add(theEndPoint);
            }
            else if (!isHeadBehindMagazine(theStartPoint) && isHeadBehindMagazine(theEndPoint))
            {
                // Goes to the front region.
                isSafePathNeeded = true;

                // Two safety movements.
                theSafePath.Clear();
                // Opposite direction, so the order of the two waypoints is swapped: 14 mm in front
                // first, then 14 mm behind.
                theSafePath.Add(new Point2D(safePositionAppliedWorkingArea_mm.X, safePositionAppliedWorkingArea_mm.Y - m_SafetyDistanceOutwardMovement_mm));			// Leaving out of magazine region.
                theSafePath.Add(new Point2D(safePositionAppliedWorkingArea_mm.X, safePositionAppliedWorkingArea_mm.Y + m_SafetyDistanceOutwardMovement_mm));	// Entering out of magazine region.
                theSafePath.Add(theEndPoint);
            }
            else
            {
                // No intersection, but we must look for the boundaries of the
                // tool holder magazine, since all of them in the magazine together
                // have a height of around 10mm.
                isSafePathNeeded = false;
                // Both points report the same side, so no waypoints are added and theSafePath
                // keeps its earlier content.
                return Result.NONE;
            }

            return Result.NONE;
        }

        /// <summary>
        /// Y of the magazine line: the single spot's Y for a one-spot magazine, otherwise the
        /// midpoint of spot 1 and the last defined spot. Example: Y 240 and Y 260 give 250. Returns
        /// -1 when no magazine data or no automatic tool exchange is present.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal double getYPosOfMagazine()
        {
            if (m_Controller.ToolHolderMagazine == null || m_Controller.ToolHolderMagazine.Count < 1)
            {
                // No information available
                return -1;
            }

            if (m_Controller.Pritalio.HasAutoToolExchange == false)
            {
                // No automatic tool exchange
                return -1;
            }

            if (m_Controller.ToolHolderMagazine.Count == 1)
            {
                return m_Controller.ToolHolderMagazine[1].Position.Y;
            }

            int maxSpot = m_Controller.ToolHolderMagazine.LastDefinedPos;
            // Count is at least 2 here, so spot 2 exists as a fallback when no last position is
            // defined.
            if (maxSpot < 1)
                maxSpot = 2;

            // Same midpoint formula as isInsideMagazineRange, so the line and the band share one
            // centre.
            double safePositionRaw_mm 
                = 0.5 * (m_Controller.ToolHolderMagazine[1].Position.Y + m_Controller.ToolHolderMagazine[maxSpot].Position.Y);

            return safePositionRaw_mm;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Result createSafePathForEndPointInMagazine(
            Point2D theStartPoint, Point2D theEndPoint, List<Point2D> theSafePath,
            bool isBehindMagazine, out bool isSafePathNeeded)
        {
            // Point 14 mm outside the end point along Y, on the end's side of the line; it is
            // outside the band because the end lies less than 14 mm from the centre.
            Point2D outsideMagazinePoint_mm;

            if (isBehindMagazine)
            {
                // End behind the line, X within 3 mm and the start no higher than the end (with
                // 0.001 mm tolerance): the move goes straight to the end point.
                if (Math.Abs(theStartPoint.X - theEndPoint.X) < 3.0 && theEndPoint.Y >= theStartPoint.Y - 1e-3)
                {
                    theSafePath.Clear();
                    theSafePath.Add(theEndPoint);
                    isSafePathNeeded = false;
                    return Result.NONE;
                }
                // Example: centre 250 and end (100, 255) give the approach point (100, 269).
                outsideMagazinePoint_mm = new Point2D(
                    theEndPoint.X,
                    theEndPoint.Y + ToolExchange.m_SafetyDistanceOutwardMovement_mm);
            }
            else
            {
                // Front-side counterpart: X within 3 mm and the start no lower than the end allow
                // a direct move.
                if (Math.Abs(theStartPoint.X - theEndPoint.X) < 3.0 && theEndPoint.Y <= theStartPoint.Y + 1e-3)
                {
                    theSafePath.Clear();
                    theSafePath.Add(theEndPoint);
                    isSafePathNeeded = false;
                    return Result.NONE;
                }
                outsideMagazinePoint_mm = new Point2D(
                    theEndPoint.X,
                    theEndPoint.Y - ToolExchange.m_SafetyDistanceOutwardMovement_mm);
            }

            // Check whether to the outside point is possible directly. If it is not possible, take the internal path calculation.
            List<Point2D> safePathToOutsideMagazinePoint = new List<Point2D>();
            bool isSafePathToOutsideMagazinePointNeeded = false;
            // The start is outside the band here, so this recursive call plans a plain outside
            // move and ends without recursing again; its Result is not used.
            this.createSafePathForMagazineAtHighY(theStartPoint, outsideMagazinePoint_mm, ref safePathToOutsideMagazinePoint, out isSafePathToOutsideMagazinePointNeeded);

            // Copy the calculated safe path to the output parameter
            theSafePath.Clear();
            // A needed sub-path already ends at the approach point, which was its end point, so
            // only the final move into the band is appended.
            if (isSafePathToOutsideMagazinePointNeeded)
            {
                for (int i = 0; i < safePathToOutsideMagazinePoint.Count; i++)
                    theSafePath.Add(safePathToOutsideMagazinePoint[i]);
            }
            else
            {
                theSafePath.Add(outsideMagazinePoint_mm);
            }

            // Add the end point
            theSafePath.Add(theEndPoint);

            // Reported as needed even when the list holds just the approach point and the end.
            isSafePathNeeded = true;

            return Result.NONE;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Result createSafePathForStartPointInMagazine(
            Point2D theStartPoint, Point2D theEndPoint, List<Point2D> theSafePath,
            bool isBehindMagazine, out bool isSafePathNeeded)
        {
            // Exit point 14 mm from the start along Y, on the start's side of the line, so the
            // head leaves the band with a move along Y only.
            Point2D outsideMagazinePoint_mm;

            if (isBehindMagazine)
            {
                // Start behind the line, X within 3 mm and the end no lower than the start: the
                // head moves directly, since it is already leaving the band on its own side.
                if (Math.Abs(theStartPoint.X - theEndPoint.X) < 3.0 && theEndPoint.Y >= theStartPoint.Y - 1e-3)
                {
                    isSafePathNeeded = false;
                    theSafePath.Clear();
                    theSafePath.Add(theEndPoint);
                    return Result.NONE;
                }
                outsideMagazinePoint_mm = new Point2D(
                    theStartPoint.X,
                    theStartPoint.Y + ToolExchange.m_SafetyDistanceOutwardMovement_mm);
            }
            else
            {
                // Front-side counterpart: X within 3 mm and the end no higher than the start allow
                // a direct move out of the band.
                if (Math.Abs(theStartPoint.X - theEndPoint.X) < 3.0 && theEndPoint.Y <= theStartPoint.Y + 1e-3)
                {
                    isSafePathNeeded = false;
                    theSafePath.Clear();
                    theSafePath.Add(theEndPoint);
                    return Result.NONE;
                }
                outsideMagazinePoint_mm = new Point2D(
                    theStartPoint.X,
                    theStartPoint.Y - ToolExchange.m_SafetyDistanceOutwardMovement_mm);
            }

            // Check whether to the outside point is possible directly. If it is not possible, take the internal path calculation.
            List<Point2D> safePathToOutsideMagazinePoint = new List<Point2D>();
            // The exit point lies outside the band, so the recursion may take the end-in-band or
            // crossing case but never the start-in-band case again.
            bool isSafePathToOutsideMagazinePointNeeded = false;
            // The remaining path from the exit point is planned as an outside move; the end point
            // is added directly when that plan needs no path.
            this.createSafePathForMagazineAtHighY(outsideMagazinePoint_mm, theEndPoint, ref safePathToOutsideMagazinePoint, out isSafePathToOutsideMagazinePointNeeded);

            // Copy the calculated safe path to the output parameter
            theSafePath.Clear();

            // Insert the start point before the safe path if the trajectory has to be calculated
            theSafePath.Add(outsideMagazinePoint_mm);

            // A needed sub-path already ends at theEndPoint, so nothing is appended after it.
            if (isSafePathToOutsideMagazinePointNeeded)
            {
                for (int i = 0; i < safePathToOutsideMagazinePoint.Count; i++)
                    theSafePath.Add(safePathToOutsideMagazinePoint[i]);
            }
            else
            {
                theSafePath.Add(theEndPoint);
            }

            isSafePathNeeded = true;

            return Result.NONE;
        }

        /// <summary>
        /// True when the point lies strictly within 14 mm in Y of the magazine centre; then
        /// isBehindMagazine is set to whether Y is at or above the centre. Example: centre 250
        /// gives Y 240 inside and in front, Y 250 inside and behind, and Y 264 outside.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected bool isInsideMagazineRange(Point2D thePoint, ref bool isBehindMagazine)
        {
            // With fewer than two spots there is no band, and isBehindMagazine is left as the
            // caller passed it.
            if (m_Controller.ToolHolderMagazine == null || m_Controller.ToolHolderMagazine.IsMagazineDefined == false || m_Controller.ToolHolderMagazine.Count < 2)
            {
                return false;
            }

            int maxSpot = m_Controller.ToolHolderMagazine.LastDefinedPos;
            if (maxSpot < 1)
            {
                maxSpot = 2;
            }

            double safePositionRaw_mm = 0.5 * (m_Controller.ToolHolderMagazine[1].Position.Y + m_Controller.ToolHolderMagazine[maxSpot].Position.Y);

            // Added a special error boundary for magazines
            bool isMagazineSpecialErrorFixAct = Math.Abs(thePoint.Y - safePositionRaw_mm) < m_SafetyDistanceOutwardMovement_mm;

            if (isMagazineSpecialErrorFixAct == true)
            {
                if (thePoint.Y < safePositionRaw_mm)
                {
                    isBehindMagazine = false;
                }
                else // new Point2D(x, y) is Y > safeY
                {
                    isBehindMagazine = true;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Hook that does nothing here; derived classes may override it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal virtual void ToolForSafeStateNeeded()
        {
        }

        #region	---- RESTORE FUNCTIONS
        /// <summary>
        /// Takes a snapshot of the controller's tool state and hands it to the controller for
        /// saving. A null snapshot, produced when the machine has no automatic tool exchange, saves
        /// nothing and returns NONE. pickUpTool, layDownTool and ManualToolExchange call it without
        /// checking its result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal Result SaveRestoreConfig()
        {
            RestoreConfiguration aConfiguration;
            Result aRes = GetRestoreConfig(out aConfiguration);
            if (aRes != Result.NONE)
            {
                return aRes;
            }
            // Null means nothing needs restoring, which is not an error.
            if (aConfiguration == null)
            {
                // No config required
                return Result.NONE;
            }

            return m_Controller.saveRestoreConfig(aConfiguration);
        }

        /// <summary>
        /// Gives null when the machine lacks automatic tool exchange; otherwise copies the active
        /// tool id, adjusted height, exchange state, width, depth and milling-depth adjustment
        /// values from the controller, and the pen's tool type or UNKNOWN when there is no pen.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal Result GetRestoreConfig(out RestoreConfiguration theConfig)
        {
            // No need to store anything
            if (m_Controller.Pritalio.HasAutoToolExchange == false)
            {
                theConfig = null;
                return Result.NONE;
            }

            // Save everything needed to restore current machine state
            theConfig = new RestoreConfiguration();

            theConfig.ActiveToolAdjustedHeight = m_Controller.ActiveToolAdjustedHeight;
            theConfig.ActiveToolAdjustedHeightSpecified = m_Controller.ActiveToolAdjustedHeightSpecified;
            theConfig.ActiveToolId = m_Controller.ActiveToolId;
            theConfig.ToolExchangeState = m_Controller.ToolExchangeState;

            theConfig.CurrentAdjustedWidth_mm = m_Controller.CurrentAdjustedWidthValue_mm;
            theConfig.CurrentAdjustedDepth_mm = m_Controller.CurrentAdjustedDepthValue_mm;
            theConfig.LastDistanceUsedForMillingDepthAdjustment_mm = m_Controller.LastUsedDistanceForMillingDepthAdjustment_mm;
            theConfig.LastOffsetUsedForMillingDepthAdjustment_mm = m_Controller.ActiveToolOffsetOnRamp_mm;

            // Without a pen the tool type is unknown rather than NONE, so a restore does not
            // assume an empty spindle.
            if (m_Controller.Pritalio.Pen != null)
                theConfig.ToolType = m_Controller.Pritalio.Pen.CurrentToolType;
            else
                theConfig.ToolType = PritalioToolType.UNKNOWN;

            return Result.NONE;
        }

        #endregion


        /// <summary>
        /// The flag is the presence of ToolExchange in the machine's ActiveOperations, so other
        /// code reading that collection sees a running exchange, and the worker and the abort
        /// handler read the same value.
        /// </summary>
        public bool IsCurrentlyExchanging
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return this.m_Controller.Pritalio.ActiveOperations.Contains(ActiveOperation.ToolExchange); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected set
            {
                // With no controller or machine object the setter does nothing.
                if (m_Controller != null && m_Controller.Pritalio != null)
                {
                    if (value)
                        m_Controller.Pritalio.ActiveOperations.Add(ActiveOperation.ToolExchange);
                    else
                        m_Controller.Pritalio.ActiveOperations.Remove(ActiveOperation.ToolExchange);
                }
            }
        }

        /// <summary>
        /// Kept in a field so the same delegate is added and removed on the machine's
        /// AbortExecutionCalled event.
        /// </summary>
        protected EventHandler<Machines.Pritalio.Common.AbortExecutionEventArgs> m_AbortExecutionEventHandler;


        /// <summary>
        /// Written by the exchange steps on the worker thread and by the abort handler and
        /// AbortToolExchange on other threads.
        /// </summary>
        private AbortState m_HasToolExchangeBeenAborted;

        public AbortState HasToolExchangeBeenAborted
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return this.m_HasToolExchangeBeenAborted; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected set { this.m_HasToolExchangeBeenAborted = value; }
        }


        /// <summary>
        /// Only records the request: running steps see it at their next abort check and return
        /// UNEXPECTED_ERROR, and it does not stop any motion itself. It is a no-op when no exchange
        /// runs and keeps WaitForAbortFailed, and it always returns NONE.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Result AbortToolExchange()
        {
            if (!IsCurrentlyExchanging)
                return Result.NONE;

            if (this.m_HasToolExchangeBeenAborted != AbortState.WaitForAbortFailed)
                this.m_HasToolExchangeBeenAborted = AbortState.Aborted;

            return Result.NONE;
        }

        /// <summary>
        /// Guides the user through taking the tool out at the manual exchange position. When
        /// automatic exchange is switched off or missing, it delegates to layDownTool. Otherwise it
        /// moves to the manual position, suspends fast stop, asks for confirmation, opens the
        /// clamp, marks no tool loaded, closes the clamp, re-enables fast stop and moves to the
        /// pause position. Each failure shows a MUST message and returns.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal Result RemoveToolByDropping()
        {
            if (IsAutomaticToolExchangeSwitchedOff || this.m_Controller.Pritalio.HasAutoToolExchange == false)
            {
                return layDownTool();
            }

            bool oldFastStopValue = false;
            // ----------------------------------------
            // (a) lay down action
            // Automatic:
            // - Hover magazine, open clamp (force or magazine holder is clamping), magazine holder

            // (1) Move the MachineHead far down for better accessibility.
            Result aRes = m_Controller.Pritalio.ZAxis.MoveAbsZ(this.m_Controller.Pritalio.PritalioSettings.ToolExchangeManualPosition_mm.Z); // Move far down.
            // A failed Z move returns before the XY move or any change to fast stop.
            if (aRes != Result.NONE)
            {
                m_Controller.Pritalio.EventsAndMessages.ExecuteMessageNeeded(this, MessageEventType.ToolDropManual_ErrorMovement, GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.MUST);
                return aRes;
            }

            aRes = m_Controller.Pritalio.Movement.MoveAbs(this.m_Controller.Pritalio.PritalioSettings.ToolExchangeManualPosition_mm.X,
                this.m_Controller.Pritalio.PritalioSettings.ToolExchangeManualPosition_mm.Y
                ); // Move to the manual tool exchange position
            // Same handling for the XY move to the manual exchange position.
            if (aRes != Result.NONE)
            {
                m_Controller.Pritalio.EventsAndMessages.ExecuteMessageNeeded(this, MessageEventType.ToolDropManual_ErrorMovement, GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.MUST);
                return aRes;
            }

            m_Controller.Pritalio.SynchronizeMachine();

            // Suspended before the prompts; the finally below switches it back on for any return
            // that happens while it is still suspended.
            oldFastStopValue = m_Controller.Pritalio.Cover.IsFastStopActive;
            if (oldFastStopValue)
                m_Controller.Pritalio.Cover.SwitchFastStop(false);
            try
            {
                // Any answer other than OK cancels with UNEXPECTED_ERROR, leaving the clamp and
                // the tool state unchanged.
                if (m_Controller.Pritalio.EventsAndMessages.ExecuteMessageNeeded(this, MessageEventType.ToolDropManual_BeforeOpenClamp, GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.LOW, MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    aRes = m_Controller.Pritalio.Clamp.SetClampState(ToolClampState.Open, false);
                    if (aRes != Result.NONE)
                    {
                        // Returns with the clamp state unknown; fast stop is restored by the
                        // finally.
                        m_Controller.Pritalio.EventsAndMessages.ExecuteMessageNeeded(this, MessageEventType.ToolDropManual_ErrorOpenClamp, GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.MUST);
                        return aRes;
                    }

                    m_Controller.Pritalio.EventsAndMessages.ExecuteMessageNeeded(this, MessageEventType.ToolDropManual_ConfirmExchangeDone, GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.HIGH);
                    // Marked as no tool (-1) once the user confirms, before the clamp closes, so a
                    // later failure to close still leaves the controller without a tool.
                    m_Controller.SetCurrentlyLoadedTool(-1);

                    aRes = m_Controller.Pritalio.Clamp.SetClampState(ToolClampState.Closed, false);
                    if (aRes != Result.NONE)
                    {
                        m_Controller.Pritalio.EventsAndMessages.ExecuteMessageNeeded(this, MessageEventType.ToolDropManual_ErrorCloseClamp, GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.MUST);
                        return aRes;
                    }

                    // Restore original fast stop state
                    if (oldFastStopValue)
                    {
                        m_Controller.Pritalio.Cover.SwitchFastStop(true);
                        // Cleared so the finally does not switch fast stop on a second time.
                        oldFastStopValue = false; // Avoid catch/finally to be executed.
                    }

                    // Move to pause position
                    aRes = m_Controller.Pritalio.Movement.MoveToPause();
                    // A failed move to the pause position is reported, but the tool stays marked
                    // as removed and fast stop is already back on.
                    if (aRes != Result.NONE)
                    {
                        m_Controller.Pritalio.EventsAndMessages.ExecuteMessageNeeded(this, MessageEventType.ToolDropManual_ErrorMovement, GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.MUST);
                        return aRes;
                    }

                    // The last prompt asks the user to put the removed tool into the magazine by
                    // hand.
                    m_Controller.Pritalio.EventsAndMessages.ExecuteMessageNeeded(this, MessageEventType.ToolDropManual_PutToolIntoMagazine, GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.HIGH);
                }
                else
                {
                    return Result.UNEXPECTED_ERROR;
                }

                return Result.NONE;
            }
            finally
            {
                // Runs only when a return happened while fast stop was still suspended: a cancel,
                // a clamp error or an exception.
                if (oldFastStopValue)
                {
                    m_Controller.Pritalio.Cover.SwitchFastStop(true);
                    oldFastStopValue = false;
                }
            }
        }

    } // class ToolExchange
} // namespace GALDELIO.Machines.Pritalio.ToolControlling
