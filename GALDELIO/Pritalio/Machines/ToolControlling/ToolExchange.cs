/*
 * Coordinates a tool change on the machine head and plans detour paths past the tool holder
 * magazine. Public and internal ExchangeTool overloads resolve a magazine spot and then call the
 * type-based overload. That overload selects the head and runs executeExchangeTool on a pool
 * thread while the UI thread keeps pumping messages. The worker lays down the current tool and
 * picks up the new one, or falls back to the operator-driven ManualToolExchange. Busy state lives
 * in the machine's ActiveOperations set (the Tooling and Interaction entries). Abort requests
 * arrive through AbortExecutionCalled and are recorded in ExchangeAbortState, which callers check
 * after each step. The path helpers split a straight XY move into waypoints whenever it enters the
 * Y band around the magazine or crosses its line.
 */
using System;
using System.Collections.Generic;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;

namespace GALDELIO.Pritalio.Machines.ToolControlling
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class ToolExchange
    {
        #region Member

        #region protected

        /// <summary>
        /// Delegate bound to EventsAndMessages_ErrorOccured in the constructor; subclasses use this
        /// stored instance to subscribe to and unsubscribe from error events.
        /// </summary>
        protected EventHandler<GALDELIO.Pritalio.Machines.Machine.ErrorEventArgs> m_ErrorOccuredHandler;
        /// <summary>
        /// Owning controller; nearly every member reaches the machine, magazine, active tool id and
        /// restore configuration through it, so it must be set before any call.
        /// </summary>
        protected ToolController m_Controller;
        /// <summary>
        /// When true, executeExchangeTool sends any change to a different spot through
        /// ManualToolExchange, and getToolIdForSafeSwitchingOff returns no tool.
        /// </summary>
        protected bool m_IsAutomaticToolExchangeSwitchedOff;
        /// <summary>
        /// Guards the type-based ExchangeTool against re-entry. That overload pumps Windows
        /// messages while it waits, so a UI action could otherwise start a second exchange on the
        /// same thread.
        /// </summary>
        protected bool m_ExchangeToolFunctionRunning;

        /// <summary>
        /// Static, so one value applies to all instances. It sets both the half-width of the Y band
        /// treated as "inside the magazine" and the length of each outward or inward detour step,
        /// in millimetres.
        /// </summary>
        protected static double m_SafetyDistanceOutwardMovement_mm = 14d;


        #endregion
        #region private

        /// <summary>
        /// Backing field for ExchangeAbortState. The abort handler and the error handler write it,
        /// possibly from another thread than the worker that reads it between exchange steps.
        /// </summary>
        private ToolExchange.AbortState m_ExchangeAbortState;

        #endregion //private

        #endregion // Member

        #region Types

        /// <summary>
        /// Abort progress of the running exchange. Aborted and WaitForAbortFailed count as aborted
        /// for HasToolExchangeBeenAborted. DelayedAbort lets the exchange finish, and the result is
        /// turned into ToolExchangeAbortedByUser afterwards.
        /// </summary>
        public enum AbortState : int
        {
            NotAborted = 0,
            Aborted = 1,
            WaitForAbortFailed = 2,
            DelayedAbort = 3,
        }

        /// <summary>
        /// Matches executeExchangeTool, so the type-based ExchangeTool can run it through
        /// BeginInvoke/EndInvoke on a thread-pool thread.
        /// </summary>
        protected delegate GALDELIO.Core.Client.IContracts.Enumerations.Result delegate_ExchangeTool(int theTool, PritalioToolType theToolType);

        #endregion // Types

        #region Methods

        #region protected

        /// <summary>
        /// Machine-specific motion that grips the tool at the given spot. pickUpTool wraps it with
        /// the busy flag, abort reset and bookkeeping, and treats Result.None as success.
        /// </summary>
        protected abstract GALDELIO.Core.Client.IContracts.Enumerations.Result executePickUp(int theTool, PritalioToolType theToolType);
        /// <summary>
        /// Machine-specific motion that returns the held tool to the magazine. layDownTool wraps it
        /// and resets the tool state only when it returns Result.None.
        /// </summary>
        protected abstract GALDELIO.Core.Client.IContracts.Enumerations.Result executeLayDown();

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected GALDELIO.Core.Client.IContracts.Enumerations.Result pickUpTool(int theTool, PritalioToolType theToolType)
        {
            GALDELIO.Core.Client.IContracts.Enumerations.Result pickUpRes;
            // Keeps the caller's busy state. When called from executeExchangeTool this is already
            // true, and the finally block leaves it true instead of clearing the flag in the
            // middle of the exchange.
            bool wasControlSet = IsCurrentlyExchanging;

            try
            {
                IsCurrentlyExchanging = true;
                // Clears any earlier abort before the motion starts. executeExchangeTool therefore
                // checks the abort state after lay-down and before this call; otherwise an abort
                // raised during lay-down would be lost here.
                this.ExchangeAbortState = ToolExchange.AbortState.NotAborted;
                m_Controller.Pritalio.PritalioSettings.DefaultRotationForCurrentTool_rpm = -1L;

                pickUpRes = executePickUp(theTool, theToolType);
                if (Result.None == pickUpRes)
                {
                    m_Controller.fireInfo(new Core.Client.InfoEventArgs(
                                            Core.Client.IContracts.Enumerations.ID.ModuleID.Unknown,
                                            0,
                                            String.Empty,
                                            GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.Log,
                                            8,
                                            string.Empty + theTool,
                                            null));
                    // Success path: the spot number becomes the active tool id.
                    // CurrentlyLoadedTool is cleared because only the spot is known here; the
                    // ToolInstance-based callers assign the real instance after this returns.
                    m_Controller.ActiveToolId = theTool;
                    m_Controller.CurrentlyLoadedTool = null;
                    if (null != m_Controller.Pritalio.Pen)
                    {
                        m_Controller.Pritalio.Pen.CurrentToolType = theToolType;
                    }
                    // Persists the new active tool so it can be restored later; SaveRestoreConfig
                    // writes nothing on machines without automatic tool exchange.
                    SaveRestoreConfig();
                }
                else
                {
                    // On a failed pick-up the pen's tool type is marked UNKNOWN only when
                    // ActiveToolId is 0; in every other case the previous type stays.
                    if ((null != m_Controller.Pritalio.Pen) && (0 == m_Controller.ActiveToolId))
                    {
                        m_Controller.Pritalio.Pen.CurrentToolType = PritalioToolType.UNKNOWN;
                    }
                    // The configuration is saved on failure as well, so the stored state follows
                    // whatever the failed pick-up left behind.
                    SaveRestoreConfig();
                }
            }
            finally
            {
                IsCurrentlyExchanging = wasControlSet;
            }

            return pickUpRes;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected GALDELIO.Core.Client.IContracts.Enumerations.Result layDownTool()
        {
            GALDELIO.Core.Client.IContracts.Enumerations.Result layDownRes;
            // Same save/restore of the busy flag as in pickUpTool, so nesting inside
            // executeExchangeTool keeps the flag set.
            bool wasControlSet = IsCurrentlyExchanging;

            try
            {
                IsCurrentlyExchanging = true;
                this.ExchangeAbortState = ToolExchange.AbortState.NotAborted;

                layDownRes = this.executeLayDown();
                // A failed lay-down returns at once: tool values, pen type and the stored
                // configuration stay unchanged. The finally block still restores the busy flag.
                if (Result.None != layDownRes)
                {
                    return layDownRes;
                }

                // From here on no tool is held: controller tool values go back to defaults and the
                // pen reports NONE.
                m_Controller.setCurrentToolValuesToDefault();

                if (m_Controller.Pritalio.Pen != null)
                {
                    m_Controller.Pritalio.Pen.CurrentToolType = PritalioToolType.NONE;
                }

                if (m_Controller.ToolHolderMagazine != null)
                {
                    // Raised only when a magazine exists, so listeners can redraw the spot that
                    // now holds the returned tool.
                    m_Controller.fireToolHolderMagazineUpdated();
                }

                SaveRestoreConfig();
            }
            finally
            {
                IsCurrentlyExchanging = wasControlSet;
            }
            return layDownRes;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal bool isHeadBehindMagazine(Point2D thePosition)
        {
            // Lifts the 2D point to Z = 0 and defers to the machine-specific 3D check.
            return this.isHeadBehindMagazine(new Point3D(thePosition.X, thePosition.Y, 0));
        }
        internal abstract bool isHeadBehindMagazine(Point3D thePosition);

        /// <summary>
        /// Machine-specific entry for detour planning. createSafePathForMagazineAtHighY is the
        /// shared implementation for magazines lying along a line of constant Y.
        /// </summary>
        internal abstract GALDELIO.Core.Client.IContracts.Enumerations.Result createSafePath(Point2D theStartPoint, Point2D theEndPoint, ref List<Point2D> theSafePath, out bool isSafePathNeeded);

        internal abstract GALDELIO.Core.Client.IContracts.Enumerations.Result getCurrentChangeHeightLayDown_mm(out double theChangeHeight);

        internal abstract GALDELIO.Core.Client.IContracts.Enumerations.Result CheckSafetyMovementWorkingArea(Point2D aCurrentPosition_mm, Point2D aPositionToReach_mm, out bool isCheckForSafetyMovement);

        internal abstract GALDELIO.Core.Client.IContracts.Enumerations.Result CheckToolExchangeState();

        internal abstract GALDELIO.Core.Client.IContracts.Enumerations.Result GetCameraWorkingArea(out Rect2D theWorkingArea_mm);

        #endregion // protected

        #region public

        /// <summary>
        /// This method should get the offset (x and y) of the new tool holder as input.
        /// The output is  the offset (x_,y) to the picked up spindle.
        /// This method setting isAutomaticRecognitionPossible to false, if the tool holder could not be seen by the automatical script.
        /// </summary>
        public abstract void GetToolHolderOffsetForAutomaticPositioning(ref Point2D theOffset_mm, out bool isAutomaticRecognitionPossible);

        public virtual bool IsAutomaticToolExchangeSwitchedOff
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_IsAutomaticToolExchangeSwitchedOff; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_IsAutomaticToolExchangeSwitchedOff = value; }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected ToolExchange(ToolController theController)
        {
            // Handlers are created once and kept in fields. The same delegate instances are then
            // used for every subscribe and unsubscribe, and removing before adding keeps at most
            // one subscription.
            m_ErrorOccuredHandler = EventsAndMessages_ErrorOccured;

            m_Controller = theController;
            m_IsAutomaticToolExchangeSwitchedOff = false;
            m_ExchangeToolFunctionRunning = false;

            this.IsCurrentlyExchanging = false;
            this.m_ExchangeAbortState = ToolExchange.AbortState.NotAborted;

            m_AbortExecutionEventHandler = Pritalio_AbortExecutionCalled;
        }

        /// <summary>
        /// Slot for a received signal stating an error occurred in the machine
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void EventsAndMessages_ErrorOccured(object theSender, GALDELIO.Pritalio.Machines.Machine.ErrorEventArgs theArgs)
        {
            // Only real errors count. The state changes to WaitForAbortFailed only when the error
            // has a non-zero id and an abort was already requested (any state other than
            // NotAborted). Errors during a normal exchange leave the state alone.
            if ((null != theArgs) && (GALDELIO.Pritalio.Machines.Machine.ErrorEventArgs.ErrorTypes.Error == theArgs.ErrorType))
            {
                if ((0 != theArgs.ErrorId) && (ToolExchange.AbortState.NotAborted != ExchangeAbortState))
                {
                    ExchangeAbortState = ToolExchange.AbortState.WaitForAbortFailed;
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal virtual GALDELIO.Core.Client.IContracts.Enumerations.Result ExchangeTool(GALDELIO.Core.ToolLibrary.ToolInstance theTool)
        {
            GALDELIO.Core.Client.IContracts.Enumerations.Result toolsRes = GALDELIO.Core.Client.IContracts.Enumerations.Result.None;
            PritalioToolType toolType;
            int toolHolderSpotId;

            if (!ToolTypeExtensions.IsPritalioTool(theTool.ToolClass.Type))
            {
                return GALDELIO.Core.Client.IContracts.Enumerations.Result.NotInitOrNotFound;
            }
            toolType = ToolTypeExtensions.ConvertToolType(theTool.ToolClass.Type);

            // GetSpotWithTool returns the highest spot index whose class id matches, or -1 if no
            // spot matches.
            toolsRes = this.GetSpotWithTool(theTool, out toolHolderSpotId);
            if (GALDELIO.Core.Client.IContracts.Enumerations.Result.None != toolsRes)
            {
                return toolsRes;
            }

            if (toolHolderSpotId < 0)
            {
                // a magazine with no placed spot holds no tool to pick: the operator inserts it by hand
                if (m_Controller.ToolHolderMagazine.LastDefinedPos < 1)
                {
                    // Spot 1 is passed as the target id, so after the operator confirms,
                    // ActiveToolId becomes 1 even though no placed spot exists.
                    toolsRes = ManualToolExchange(1, toolType, theTool);
                    if (GALDELIO.Core.Client.IContracts.Enumerations.Result.None != toolsRes)
                    {
                        return toolsRes;
                    }
                    m_Controller.CurrentlyLoadedTool = theTool;
                    return m_Controller.SyncToolParameters();
                }
                // Spots are placed but none carries this tool class, so nothing can be picked
                // automatically.
                return GALDELIO.Core.Client.IContracts.Enumerations.Result.NoToolFound;
            }

            if (toolHolderSpotId == m_Controller.ActiveToolId)
            {
                // the correct tool is already loaded; nothing to be done
                return GALDELIO.Core.Client.IContracts.Enumerations.Result.None;
            }

            // The type-based overload does the physical exchange; from there on the tool is
            // counted as loaded only on Result.None.
            toolsRes = ExchangeTool(toolHolderSpotId, toolType);
            if (GALDELIO.Core.Client.IContracts.Enumerations.Result.None != toolsRes)
            {
                return toolsRes;
            }

            m_Controller.CurrentlyLoadedTool = theTool;
            toolsRes = m_Controller.SyncToolParameters();

            // Checked after the exchange has completed: a user abort (DelayedAbort) or a recorded
            // abort still turns a finished exchange into ToolExchangeAbortedByUser, although
            // CurrentlyLoadedTool and the synced parameters have already been updated.
            if (HasToolExchangeBeenAborted || (ToolExchange.AbortState.DelayedAbort == ExchangeAbortState))
            {
                return GALDELIO.Core.Client.IContracts.Enumerations.Result.ToolExchangeAbortedByUser;
            }
            return toolsRes;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual GALDELIO.Core.Client.IContracts.Enumerations.Result GetSpotWithTool(GALDELIO.Core.ToolLibrary.ToolInstance theTool, out int theToolHolderSpot)
        {
            int i;
            // -1 is the "not found" value that callers test with < 0; it is also what the out
            // value holds on the NotInitOrNotFound return.
            theToolHolderSpot = -1;

            if ((null == m_Controller) || (null == m_Controller.ToolHolderMagazine))
            {
                return Result.NotInitOrNotFound;
            }

            // Spots are 1-based up to LastDefinedPos, and the loop does not stop at the first hit.
            // Example: class matches at spots 2 and 5 → spot 5 is returned.
            for (i = 1; i <= m_Controller.ToolHolderMagazine.LastDefinedPos; i++)
            {
                if (m_Controller.ToolHolderMagazine[i].ToolType_ClassId == theTool.ToolClass.ClassID)
                {
                    theToolHolderSpot = i;
                }
            }
            return GALDELIO.Core.Client.IContracts.Enumerations.Result.None;
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal GALDELIO.Core.Client.IContracts.Enumerations.Result ExchangeTool(int theToolHolderSpotId, GALDELIO.Core.ToolLibrary.ToolInstance theTool)
        {
            GALDELIO.Core.Client.IContracts.Enumerations.Result toolsRes = GALDELIO.Core.Client.IContracts.Enumerations.Result.None;
            GALDELIO.Core.Client.IContracts.Enumerations.Result resultRes = GALDELIO.Core.Client.IContracts.Enumerations.Result.None;
            PritalioToolType toolType;
            string spotClassId;

            if (theToolHolderSpotId < 0)
            {
                // A negative spot id is the request to unload, delegated to the controller's
                // RemoveTool before any tool validation.
                return m_Controller.RemoveTool();
            }

            if ((null == theTool) || !ToolTypeExtensions.IsPritalioTool(theTool.ToolClass.Type))
            {
                return GALDELIO.Core.Client.IContracts.Enumerations.Result.InvalidTool;
            }
            toolType = ToolTypeExtensions.ConvertToolType(theTool.ToolClass.Type);

            if (theToolHolderSpotId == m_Controller.ActiveToolId)
            {
                // the correct tool is already loaded; nothing to be done
                return GALDELIO.Core.Client.IContracts.Enumerations.Result.None;
            }

            if ((null == m_Controller)
                || (null == m_Controller.ToolHolderMagazine)
                || (theToolHolderSpotId > m_Controller.ToolHolderMagazine.MaxToolPositions)
                || (theToolHolderSpotId > m_Controller.ToolHolderMagazine.Count))
            {
                return GALDELIO.Core.Client.IContracts.Enumerations.Result.NotInitOrNotFound;
            }

            spotClassId = m_Controller.ToolHolderMagazine[theToolHolderSpotId].ToolType_ClassId;
            // An empty class id on the spot accepts any tool. Otherwise the class ids must match
            // exactly, e.g. spot class "A" with tool class "B" → NoToolFound.
            if (!string.IsNullOrEmpty(spotClassId) && (spotClassId != theTool.ToolClass.ClassID))
            {
                // tool holder and tool have different tool types
                return GALDELIO.Core.Client.IContracts.Enumerations.Result.NoToolFound;
            }

            // A tool class without a valid task is refused with an error message, except when the
            // host application is the service host, which skips this check.
            if (!m_Controller.HasToolValidTask(theTool.ToolClass) && (HostApplication.Service != m_Controller.Pritalio.Host))
            {
                m_Controller.Pritalio.EventsAndMessages.ExecuteMessageNeeded(this,
                                MessageEventType.LP503_ToolTypeMismatch,
                                GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.Error);
                return Result.ToolNotLoaded;
            }

            // Delegates to the type-based overload for head selection and the threaded exchange.
            toolsRes = this.ExchangeTool(theToolHolderSpotId, toolType);
            if (GALDELIO.Core.Client.IContracts.Enumerations.Result.None != toolsRes)
            {
                return toolsRes;
            }

            m_Controller.CurrentlyLoadedTool = theTool;
            // The parameter-sync result is returned only when no abort happened; an abort
            // overrides it below.
            resultRes = m_Controller.SyncToolParameters();

            if (HasToolExchangeBeenAborted || (ToolExchange.AbortState.DelayedAbort == ExchangeAbortState))
            {
                return GALDELIO.Core.Client.IContracts.Enumerations.Result.ToolExchangeAbortedByUser;
            }

            return resultRes;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal GALDELIO.Core.Client.IContracts.Enumerations.Result ExchangeTool(int theTool, PritalioToolType theToolType)
        {
            // Processing mode is switched to MillingLaser for the exchange and restored in
            // finally, whatever the outcome.
            ProcessingMode oldMode = m_Controller.Pritalio.ProcessingMode;
            GALDELIO.Core.Client.IContracts.Enumerations.Result res;

            if (m_ExchangeToolFunctionRunning)
            {
                return Result.BusyWithOtherToolExchange;
            }

            try
            {
                m_ExchangeToolFunctionRunning = true;
                m_Controller.Pritalio.ProcessingMode = ProcessingMode.MillingLaser;

                // The laser head is used for laser tools and, on the two machine types listed, for
                // every tool; all other cases use the mill head.
                if ((PritalioToolType.LASER == theToolType)
                    || (PritalioTypes.PW104 == m_Controller.Pritalio.MachineType)
                    || (PritalioTypes.VIRTUALPROTOWELD == m_Controller.Pritalio.MachineType))
                {
                    res = m_Controller.Pritalio.Head.SetActiveHead(HeadTypes.Laser, false);
                }
                else
                {
                    res = m_Controller.Pritalio.Head.SetActiveHead(HeadTypes.Mill, false);
                }
                if (Result.None != res)
                {
                    return res;
                }

                delegate_ExchangeTool asyncHandler = new delegate_ExchangeTool(executeExchangeTool);
                // BeginInvoke on a delegate is the .NET Framework asynchronous-delegate pattern.
                // EndInvoke then returns executeExchangeTool's result or rethrows its exception on
                // this thread.
                IAsyncResult resAsync = asyncHandler.BeginInvoke(theTool, theToolType, null, null);
                while (!resAsync.IsCompleted)
                {
                    // DoEvents lets queued UI messages, including abort handling, run during the
                    // wait. This is also why m_ExchangeToolFunctionRunning guards against nested
                    // calls.
                    System.Windows.Forms.Application.DoEvents();
                    System.Threading.Thread.Sleep(20);
                }

                res = asyncHandler.EndInvoke(resAsync);
                return res;
            }
            finally
            {
                m_ExchangeToolFunctionRunning = false;
                m_Controller.Pritalio.ProcessingMode = oldMode;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual GALDELIO.Core.Client.IContracts.Enumerations.Result executeExchangeTool(int theTool, PritalioToolType theToolType)
        {
            GALDELIO.Core.Client.IContracts.Enumerations.Result layRes, pickRes, theResult = GALDELIO.Core.Client.IContracts.Enumerations.Result.None;
            bool wasControlSet;

            // only one thread allowed
            if (this.IsCurrentlyExchanging)
            {
                return Result.BusyWithOtherToolExchange;
            }

            // Clamp control is required before any motion; without it the call returns
            // ToolClampNotAvailable and nothing else runs.
            wasControlSet = m_Controller.Pritalio.Clamp.GetControl();
            if (!wasControlSet)
            {
                return Result.ToolClampNotAvailable;
            }

            if (this.IsCurrentlyExchanging)
            {
                return Result.BusyWithOtherToolExchange;
            }

            try
            {
                IsCurrentlyExchanging = true;
                m_Controller.Pritalio.StatusLight.CurrentLEDStatus = GALDELIO.CPro2DBase.Machines.Auxiliaries.StatusLightControlling.LEDStatus.ToolExchange;

                // Removing before adding leaves exactly one subscription for the duration of this
                // exchange; finally removes it again.
                m_Controller.Pritalio.AbortExecutionCalled -= m_AbortExecutionEventHandler;
                m_Controller.Pritalio.AbortExecutionCalled += m_AbortExecutionEventHandler;
                ExchangeAbortState = ToolExchange.AbortState.NotAborted;

                // Manual path only when automatic exchange is switched off and a different spot is
                // requested. A request for the already active spot falls through to the automatic
                // branch.
                if (m_IsAutomaticToolExchangeSwitchedOff && (theTool != m_Controller.ActiveToolId))
                {
                    theResult = ManualToolExchange(theTool, theToolType);
                }
                else
                {
                    layRes = GALDELIO.Core.Client.IContracts.Enumerations.Result.None;
                    // A lay-down happens only when ActiveToolId is non-negative; with a negative
                    // id the pick-up starts directly.
                    if (m_Controller.ActiveToolId >= 0)
                    {
                        layRes = layDownTool();
                    }

                    if (GALDELIO.Core.Client.IContracts.Enumerations.Result.None != layRes)
                    {
                        theResult = layRes;
                    }
                    else
                    {
                        m_Controller.fireInfo(new Core.Client.InfoEventArgs(
                                                Core.Client.IContracts.Enumerations.ID.ModuleID.Unknown,
                                                0,
                                                String.Empty,
                                                GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.Log,
                                                7,
                                                string.Empty + theTool,
                                                null));

                        // Must run before pickUpTool, which resets the abort state. An abort
                        // raised during lay-down (including a delayed one) stops the pick-up here
                        // and returns ToolExchangeAbortedByUser.
                        if (ToolExchange.AbortState.NotAborted != ExchangeAbortState)
                        {
                            theResult = Result.ToolExchangeAbortedByUser;
                        }
                        else
                        {
                            pickRes = pickUpTool(theTool, theToolType);
                            theResult = pickRes;
                        }
                    }
                }
            }
            finally
            {
                m_Controller.Pritalio.AbortExecutionCalled -= m_AbortExecutionEventHandler;
                // Forced to false rather than restored, because this method owns the outermost
                // exchange; the nested helpers only restore what they found.
                IsCurrentlyExchanging = false;
                m_Controller.Pritalio.Clamp.ReleaseControl();
            }
            return theResult;
        }

        /// <summary>
        /// Stored handler instance for AbortExecutionCalled, so executeExchangeTool subscribes and
        /// unsubscribes the same delegate.
        /// </summary>
        protected EventHandler<AbortExecutionEventArgs> m_AbortExecutionEventHandler;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Pritalio_AbortExecutionCalled(object theSender, AbortExecutionEventArgs theEventArgs)
        {
            DateTime Start = DateTime.Now;

            if (IsCurrentlyExchanging)
            {
                if (AbortReason.AbortByUser == theEventArgs.Reason)
                {
                    delayAbort();
                }
                else
                {
                    AbortToolExchange();
                }
            }

            // On a machine fault the handler returns without waiting for the exchange to finish.
            if (AbortReason.MachineFault == theEventArgs.Reason)
            {
                return;
            }

            // Waits in 100 ms steps while pumping messages. After 100 s of waiting the state
            // becomes WaitForAbortFailed, which AbortToolExchange will no longer overwrite.
            while (IsCurrentlyExchanging)
            {
                TimeSpan tmp = DateTime.Now - Start;
                if (tmp.TotalSeconds > 100)
                {
                    this.ExchangeAbortState = ToolExchange.AbortState.WaitForAbortFailed;
                    return;
                }

                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(100);
            }
        }

        /// <summary>Make sure the abort occurs only after the tool exchange has finished.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void delayAbort()
        {
            // Only a running exchange with no earlier abort moves to DelayedAbort, so an existing
            // Aborted or WaitForAbortFailed is never weakened.
            if ((!IsCurrentlyExchanging) || (this.m_ExchangeAbortState != ToolExchange.AbortState.NotAborted))
            {
                return;
            }

            m_ExchangeAbortState = ToolExchange.AbortState.DelayedAbort;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal GALDELIO.Core.Client.IContracts.Enumerations.Result ManualToolExchange(int theTool, PritalioToolType theToolType)
        {
            // Convenience overload with no ToolInstance; the operator prompt then receives null
            // for the tool.
            return ManualToolExchange(theTool, theToolType, null);
        }

        /// <summary>
        /// Backed by the Interaction entry in the machine's ActiveOperations, so every reader of
        /// that set sees a manual exchange in progress.
        /// </summary>
        public bool IsManualToolExchangeOngoing
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return (this.m_Controller.Pritalio != null)
                        && this.m_Controller.Pritalio.ActiveOperations.Contains(ActiveOperation.Interaction);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected set
            {
                if (null == this.m_Controller.Pritalio)
                {
                    return;
                }

                if (value)
                {
                    // Starting an interaction also switches the status light to the user-window
                    // state. Clearing it does not restore the light; that is left to whatever runs
                    // next.
                    this.m_Controller.Pritalio.StatusLight.CurrentLEDStatus = GALDELIO.CPro2DBase.Machines.Auxiliaries.StatusLightControlling.LEDStatus.UserWindow;
                    this.m_Controller.Pritalio.ActiveOperations.Add(ActiveOperation.Interaction);
                }
                else
                {
                    this.m_Controller.Pritalio.ActiveOperations.Remove(ActiveOperation.Interaction);
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal GALDELIO.Core.Client.IContracts.Enumerations.Result ManualToolExchange(int theToolId, PritalioToolType theToolType, GALDELIO.Core.ToolLibrary.ToolInstance theTool)
        {
            GALDELIO.Core.Client.IContracts.Enumerations.Result manualGetRes;
            bool isFastStopActive;
            bool isExchangeConfirmed;
            // Same save/restore of the busy flag as the other nested helpers; finally also clears
            // the interaction flag on every exit.
            bool wasControlSet = IsCurrentlyExchanging;
            try
            {
                IsCurrentlyExchanging = true;
                // Resets the abort state, so the checks below only react to aborts raised during
                // this call.
                this.ExchangeAbortState = ToolExchange.AbortState.NotAborted;
                IsManualToolExchangeOngoing = true;

                // Z is moved to absolute 0 first. Each of the next three steps is followed by an
                // abort check, so an abort stops the sequence before the following step.
                manualGetRes = this.m_Controller.Pritalio.ZAxis.MoveAbsZ(0d);
                if (manualGetRes != Result.None)
                {
                    return manualGetRes;
                }
                if (HasToolExchangeBeenAborted || (ToolExchange.AbortState.DelayedAbort == ExchangeAbortState))
                {
                    return Result.ToolExchangeAbortedByUser;
                }

                manualGetRes = this.m_Controller.Pritalio.SpindleMotor.SwitchOffIfNeeded(false, true);
                if (manualGetRes != Result.None)
                {
                    return manualGetRes;
                }
                if (HasToolExchangeBeenAborted || (ToolExchange.AbortState.DelayedAbort == ExchangeAbortState))
                {
                    return Result.ToolExchangeAbortedByUser;
                }

                // turn vacuum off (because vacuum could collect around until someone is touching the tool)
                manualGetRes = this.m_Controller.Pritalio.VacuumCleaner.ForceSwitchOff();
                if (manualGetRes != Result.None)
                {
                    return manualGetRes;
                }
                if (HasToolExchangeBeenAborted || (ToolExchange.AbortState.DelayedAbort == ExchangeAbortState))
                {
                    return Result.ToolExchangeAbortedByUser;
                }

                // From this point on, failures return directly; there are no abort checks between
                // the move, the synchronisation and the operator prompt.
                manualGetRes = ToolControllerUtility.MoveToManualToolExchangePosition(this.m_Controller.Pritalio);
                if (manualGetRes != Result.None)
                {
                    return manualGetRes;
                }

                manualGetRes = this.m_Controller.Pritalio.SynchronizeMachine();
                if (manualGetRes != Result.None)
                {
                    return manualGetRes;
                }

                // The fast stop is switched off while the operator works at the machine and
                // switched back on at every later exit of this method: decline, silent mode or
                // confirmation.
                isFastStopActive = m_Controller.Pritalio.Cover.IsFastStopActive;
                if (isFastStopActive)
                {
                    m_Controller.Pritalio.Cover.SwitchFastStop(false);
                }

                // Silent mode skips the operator prompt and only updates the bookkeeping. With a
                // negative id the pen becomes NONE and ActiveToolId is left as set by
                // setCurrentToolValuesToDefault.
                if (m_Controller.IsSilentMode)
                {
                    m_Controller.setCurrentToolValuesToDefault();
                    if (theToolId >= 0)
                    {
                        m_Controller.ActiveToolId = theToolId;
                        if (null != m_Controller.Pritalio.Pen)
                        {
                            m_Controller.Pritalio.Pen.CurrentToolType = theToolType;
                        }
                    }
                    else
                        if (null != m_Controller.Pritalio.Pen)
                        {
                            m_Controller.Pritalio.Pen.CurrentToolType = PritalioToolType.NONE;
                        }

                    m_Controller.fireInfo(new Core.Client.InfoEventArgs(
                                            Core.Client.IContracts.Enumerations.ID.ModuleID.Unknown,
                                            0,
                                            String.Empty,
                                            GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.Log,
                                            8,
                                            String.Empty,
                                            null));
                }
                else
                    if (theToolId >= 0)
                    {
                        /////////////////////////
                        // Manual pick up tool //
                        /////////////////////////
                        isExchangeConfirmed = m_Controller.Pritalio.EventsAndMessages.fireManualToolExchangeNeeded(this, theToolId, theTool, theToolType);
                        // Declining the prompt re-enables the fast stop if it had been on, and
                        // reports a user abort without changing the active tool.
                        if (!isExchangeConfirmed)
                        {
                            if (isFastStopActive)
                            {
                                m_Controller.Pritalio.Cover.SwitchFastStop(true);
                            }
                            return Result.ToolExchangeAbortedByUser;
                        }

                        m_Controller.setCurrentToolValuesToDefault();
                        // After confirmation the requested spot becomes the active tool and the
                        // pen takes the requested type.
                        m_Controller.ActiveToolId = theToolId;
                        if (null != m_Controller.Pritalio.Pen)
                        {
                            m_Controller.Pritalio.Pen.CurrentToolType = theToolType;
                        }

                        m_Controller.fireInfo(new Core.Client.InfoEventArgs(
                                                Core.Client.IContracts.Enumerations.ID.ModuleID.Unknown,
                                                0,
                                                String.Empty,
                                                GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.Log,
                                                8,
                                                String.Empty,
                                                null));
                    }
                    else
                    {
                        // Removal request: the prompt gets no ToolInstance, and after confirmation
                        // only the defaults are restored and the pen set to NONE.
                        isExchangeConfirmed = m_Controller.Pritalio.EventsAndMessages.fireManualToolExchangeNeeded(this, theToolId, null, theToolType);
                        if (!isExchangeConfirmed)
                        {
                            if (isFastStopActive)
                            {
                                m_Controller.Pritalio.Cover.SwitchFastStop(true);
                            }
                            return Result.ToolExchangeAbortedByUser;
                        }

                        m_Controller.setCurrentToolValuesToDefault();
                        if (null != m_Controller.Pritalio.Pen)
                        {
                            m_Controller.Pritalio.Pen.CurrentToolType = PritalioToolType.NONE;
                        }

                        m_Controller.fireInfo(new Core.Client.InfoEventArgs(
                                                Core.Client.IContracts.Enumerations.ID.ModuleID.Unknown,
                                                0,
                                                String.Empty,
                                                GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.Log,
                                                7,
                                                String.Empty,
                                                null));
                    }

                // The new tool state is persisted, and the stored default rotation is reset for
                // the newly inserted tool.
                SaveRestoreConfig();
                m_Controller.Pritalio.PritalioSettings.DefaultRotationForCurrentTool_rpm = -1L;

                if (isFastStopActive)
                {
                    m_Controller.Pritalio.Cover.SwitchFastStop(true);
                }

                return Result.None;
            }
            finally
            {
                IsCurrentlyExchanging = wasControlSet;
                IsManualToolExchangeOngoing = false;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected GALDELIO.Core.Client.IContracts.Enumerations.Result createSafePathForMagazineAtHighY(Point2D theStartPoint, Point2D theEndPoint, ref List<Point2D> theSafePath, out bool isSafePathNeeded)
        {
            bool isBehindMagazine;
            bool isStartBehindMagazine;
            bool isEndBehindMagazine;
            double deltaY;
            double magazineY;
            double crossingFactor;
            Point2D crossingPoint;
            Point2D safePoint;

            // Fewer than two spots or no placed spot means there is no magazine line to plan
            // around, so the direct move is kept.
            if ((null == m_Controller.ToolHolderMagazine)
                || !m_Controller.ToolHolderMagazine.IsMagazineDefined
                || (m_Controller.ToolHolderMagazine.Count < 2)
                || (m_Controller.ToolHolderMagazine.LastDefinedPos < 1))
            {
                isSafePathNeeded = false;
                return Result.None;
            }

            if (null == theSafePath)
            {
                // Only allocated when the caller passed null; an existing list is reused and
                // cleared by the branches that fill it.
                theSafePath = new List<Point2D>(3);
            }

            isBehindMagazine = false;
            // Points inside the band go to the helpers, which first move outward along Y. Those
            // helpers call back here only with points outside the band, so the recursion stops
            // after at most two levels.
            if (isInsideMagazineRange(theStartPoint, ref isBehindMagazine))
            {
                return createSafePathForStartPointInMagazine(theStartPoint, theEndPoint, theSafePath, isBehindMagazine, out isSafePathNeeded);
            }
            if (isInsideMagazineRange(theEndPoint, ref isBehindMagazine))
            {
                return createSafePathForEndPointInMagazine(theStartPoint, theEndPoint, theSafePath, isBehindMagazine, out isSafePathNeeded);
            }

            deltaY = theEndPoint.Y - theStartPoint.Y;
            // A move with almost constant Y (less than 0.001 mm change) cannot cross the magazine
            // line, and would also make the division below by zero.
            if (Math.Abs(deltaY) < 0.001)
            {
                isSafePathNeeded = false;
                return Result.None;
            }

            magazineY = getYPosOfMagazine();
            // Fraction t along the segment where Y reaches the magazine line. Example: start Y 50,
            // end Y 250, magazine Y 150 → t = 100 / 200 = 0.5; t outside 0..1 means the line is
            // reached only beyond the segment.
            crossingFactor = (magazineY - theStartPoint.Y) / (theEndPoint.Y - theStartPoint.Y);
            if ((crossingFactor > 1d) || (crossingFactor < 0d))
            {
                // path does not cross the magazine
                isSafePathNeeded = false;
                return Result.None;
            }

            // X is interpolated at t. Continuing the example with start X 100 and end X 200 →
            // crossing point (150, 150), which the controller then maps to a nearby passing
            // position.
            crossingPoint = new Point2D(theStartPoint.X + crossingFactor * (theEndPoint.X - theStartPoint.X), magazineY);
            safePoint = m_Controller.getSafePosition(crossingPoint);

            isStartBehindMagazine = isHeadBehindMagazine(theStartPoint);
            isEndBehindMagazine = isHeadBehindMagazine(theEndPoint);
            // Only a change of side needs a detour. The passing position is approached from the
            // start side and left toward the end side, each 14 mm off the line, before the final
            // move to the end point. Both points on the same side leaves the move unchanged.
            if (isStartBehindMagazine && !isEndBehindMagazine)
            {
                isSafePathNeeded = true;
                theSafePath.Clear();
                theSafePath.Add(new Point2D(safePoint.X, safePoint.Y + m_SafetyDistanceOutwardMovement_mm));
                theSafePath.Add(new Point2D(safePoint.X, safePoint.Y - m_SafetyDistanceOutwardMovement_mm));
                theSafePath.Add(theEndPoint);
            }
            else
                if (!isStartBehindMagazine && isEndBehindMagazine)
                {
                    isSafePathNeeded = true;
                    theSafePath.Clear();
                    theSafePath.Add(new Point2D(safePoint.X, safePoint.Y - m_SafetyDistanceOutwardMovement_mm));
                    theSafePath.Add(new Point2D(safePoint.X, safePoint.Y + m_SafetyDistanceOutwardMovement_mm));
                    theSafePath.Add(theEndPoint);
                }
                else
                {
                    isSafePathNeeded = false;
                }

            return Result.None;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal double getYPosOfMagazine()
        {
            int lastPos;

            if ((null == m_Controller.ToolHolderMagazine)
                || (m_Controller.ToolHolderMagazine.Count < 1)
                || !m_Controller.Pritalio.HasAutoToolExchange)
            {
                return -1d;
            }

            if (1 == m_Controller.ToolHolderMagazine.Count)
            {
                return m_Controller.ToolHolderMagazine[1].Position.Y;
            }

            lastPos = m_Controller.ToolHolderMagazine.LastDefinedPos;
            if (lastPos < 1)
            {
                lastPos = 2;
            }
            return 0.5 * (m_Controller.ToolHolderMagazine[1].Position.Y + m_Controller.ToolHolderMagazine[lastPos].Position.Y);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private GALDELIO.Core.Client.IContracts.Enumerations.Result createSafePathForEndPointInMagazine(Point2D theStartPoint, Point2D theEndPoint, List<Point2D> theSafePath, bool isBehindMagazine, out bool isSafePathNeeded)
        {
            Point2D outsidePoint;

            if (isBehindMagazine)
            {
                // Shortcut for a nearly vertical approach (X within 3 mm) from farther out on the
                // same side. Example behind the line: start (100, mY+40), end (101, mY+5) → only
                // the end point, no detour needed.
                if ((Math.Abs(theStartPoint.X - theEndPoint.X) < 3d) && (theEndPoint.Y <= theStartPoint.Y + 0.001))
                {
                    theSafePath.Clear();
                    theSafePath.Add(theEndPoint);
                    isSafePathNeeded = false;
                    return Result.None;
                }
                // Behind means Y at or above the line, so outward is +Y; the front side below uses
                // -Y. With |end − line| < 14 on that side, this point always lands outside the
                // band.
                outsidePoint = new Point2D(theEndPoint.X, theEndPoint.Y + m_SafetyDistanceOutwardMovement_mm);
            }
            else
            {
                if ((Math.Abs(theStartPoint.X - theEndPoint.X) < 3d) && (theEndPoint.Y >= theStartPoint.Y - 0.001))
                {
                    theSafePath.Clear();
                    theSafePath.Add(theEndPoint);
                    isSafePathNeeded = false;
                    return Result.None;
                }
                outsidePoint = new Point2D(theEndPoint.X, theEndPoint.Y - m_SafetyDistanceOutwardMovement_mm);
            }

            List<Point2D> subPath = new List<Point2D>();
            bool isSubPathNeeded;
            // The sub-path, if any, already ends at outsidePoint; otherwise outsidePoint is added
            // alone. The return value of this call is not used, and the final inward step to the
            // end point is always added after it.
            createSafePathForMagazineAtHighY(theStartPoint, outsidePoint, ref subPath, out isSubPathNeeded);
            theSafePath.Clear();
            if (isSubPathNeeded)
            {
                for (int i = 0; i < subPath.Count; i++)
                {
                    theSafePath.Add(subPath[i]);
                }
            }
            else
            {
                theSafePath.Add(outsidePoint);
            }
            theSafePath.Add(theEndPoint);
            isSafePathNeeded = true;
            return Result.None;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private GALDELIO.Core.Client.IContracts.Enumerations.Result createSafePathForStartPointInMagazine(Point2D theStartPoint, Point2D theEndPoint, List<Point2D> theSafePath, bool isBehindMagazine, out bool isSafePathNeeded)
        {
            Point2D outsidePoint;

            if (isBehindMagazine)
            {
                // Shortcut when the end lies almost straight outward (X within 3 mm, and Y not
                // back toward the line): the direct move already leaves the band along Y.
                if ((Math.Abs(theStartPoint.X - theEndPoint.X) < 3d) && (theEndPoint.Y >= theStartPoint.Y - 0.001))
                {
                    isSafePathNeeded = false;
                    theSafePath.Clear();
                    theSafePath.Add(theEndPoint);
                    return Result.None;
                }
                outsidePoint = new Point2D(theStartPoint.X, theStartPoint.Y + m_SafetyDistanceOutwardMovement_mm);
            }
            else
            {
                if ((Math.Abs(theStartPoint.X - theEndPoint.X) < 3d) && (theEndPoint.Y <= theStartPoint.Y + 0.001))
                {
                    isSafePathNeeded = false;
                    theSafePath.Clear();
                    theSafePath.Add(theEndPoint);
                    return Result.None;
                }
                outsidePoint = new Point2D(theStartPoint.X, theStartPoint.Y - m_SafetyDistanceOutwardMovement_mm);
            }

            List<Point2D> subPath = new List<Point2D>();
            bool isSubPathNeeded;
            // This sub-plan may itself enter the end-point case when the end is also in the band;
            // its waypoints already end at the end point, so the end point is appended only when
            // no sub-path was needed.
            createSafePathForMagazineAtHighY(outsidePoint, theEndPoint, ref subPath, out isSubPathNeeded);
            theSafePath.Clear();
            theSafePath.Add(outsidePoint);
            if (isSubPathNeeded)
            {
                for (int i = 0; i < subPath.Count; i++)
                {
                    theSafePath.Add(subPath[i]);
                }
            }
            else
            {
                theSafePath.Add(theEndPoint);
            }
            isSafePathNeeded = true;
            return Result.None;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected bool isInsideMagazineRange(Point2D thePoint, ref bool isBehindMagazine)
        {
            int lastPos;
            double magazineY;

            if ((null == m_Controller.ToolHolderMagazine)
                || !m_Controller.ToolHolderMagazine.IsMagazineDefined
                || (m_Controller.ToolHolderMagazine.Count < 2))
            {
                return false;
            }

            lastPos = m_Controller.ToolHolderMagazine.LastDefinedPos;
            if (lastPos < 1)
            {
                lastPos = 2;
            }
            magazineY = 0.5 * (m_Controller.ToolHolderMagazine[1].Position.Y + m_Controller.ToolHolderMagazine[lastPos].Position.Y);

            if (!(Math.Abs(thePoint.Y - magazineY) < m_SafetyDistanceOutwardMovement_mm))
            {
                return false;
            }

            isBehindMagazine = !(thePoint.Y < magazineY);
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal virtual void ToolForSafeStateNeeded()
        {
        }

        /// <summary>Provides a magazine spot and the tool type of a tool
        /// which can be loaded to switch the machine off safely.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void getToolIdForSafeSwitchingOff(out int theToolId, out PritalioToolType theToolType)
        {
            int toolId;
            ToolHolderMagazineSpot toolInMagazine;
            string toolName;
            bool isLastSideSpot;

            theToolId = -1;
            theToolType = PritalioToolType.NONE;

            // With automatic exchange switched off no spot is offered, so the outputs keep -1 and
            // NONE.
            if (m_IsAutomaticToolExchangeSwitchedOff)
            {
                return;
            }

            if ((null == m_Controller.ToolHolderMagazine) || !m_Controller.ToolHolderMagazine.IsMagazineDefined)
            {
                return;
            }

            // Only spots within both the magazine count and the machine's tool-position limit are
            // scanned, starting at spot 1.
            for (toolId = 1;
                 (toolId <= m_Controller.ToolHolderMagazine.Count) && (toolId <= m_Controller.Pritalio.MaxToolPositions);
                 toolId++)
            {
                toolInMagazine = m_Controller.ToolHolderMagazine[toolId];
                if ((toolInMagazine.Position.X > 0.0)
                    && (toolInMagazine.Position.Y > 0.0)
                    && m_Controller.Pritalio.PritalioSettings.Dimensions.SoftFrame_mm.IsInside(toolInMagazine.Position)
                    && !string.Equals(toolInMagazine.ToolType_ClassId, ToolController.EmptyToolHolder, StringComparison.InvariantCultureIgnoreCase)
                    && !string.Equals(toolInMagazine.Tool, ToolController.EmptyToolHolder, StringComparison.InvariantCultureIgnoreCase))
                {
                    // For the side-exchange variant, the spot numbered MaxToolPositions overrides
                    // the priority rules whatever tool it holds.
                    isLastSideSpot = (this is ToolExchangeFromSide) && (toolId == m_Controller.Pritalio.MaxToolPositions);
                    toolName = toolInMagazine.Tool.ToLowerInvariant();

                    if (toolName.Contains(GALDELIO.Pritalio.Machines.ToolClasses.BLIND))
                    {
                        theToolId = toolId;
                        theToolType = PritalioToolType.BLIND;
                    }
                    else
                        if (toolName.Contains(GALDELIO.Pritalio.Machines.ToolClasses.MILL)
                            || toolName.Contains(GALDELIO.Pritalio.Machines.ToolClasses.ENDMILL))
                        {
                            // A mill replaces anything except a blind found earlier. Example:
                            // spots 1 drill, 2 mill, 3 blind, 4 mill → result spot 3 BLIND,
                            // because spot 4 cannot replace the blind.
                            if ((PritalioToolType.BLIND != theToolType) || isLastSideSpot)
                            {
                                theToolId = toolId;
                                theToolType = PritalioToolType.MILLING;
                            }
                        }
                        else
                            if (((PritalioToolType.BLIND != theToolType) && (PritalioToolType.MILLING != theToolType)) || isLastSideSpot)
                            {
                                theToolId = toolId;
                                if (toolName.Contains(GALDELIO.Pritalio.Machines.ToolClasses.CONTOURROUTER))
                                {
                                    theToolType = PritalioToolType.CONTOURROUTER;
                                }
                                else
                                {
                                    theToolType = PritalioToolType.DRILLING;
                                }
                            }
                }

                // Once the side-exchange variant has chosen its last spot, scanning stops, so that
                // choice is final.
                if ((this is ToolExchangeFromSide) && (theToolId == m_Controller.Pritalio.MaxToolPositions))
                {
                    break;
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal GALDELIO.Core.Client.IContracts.Enumerations.Result SaveRestoreConfig()
        {
            RestoreConfiguration Config;

            GALDELIO.Core.Client.IContracts.Enumerations.Result theRes = this.GetRestoreConfig(out Config);

            if ((Result.None != theRes) || (null == Config))
            {
                return theRes;
            }

            return m_Controller.saveRestoreConfig(Config);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal GALDELIO.Core.Client.IContracts.Enumerations.Result GetRestoreConfig(out RestoreConfiguration theConfig)
        {
            if (!m_Controller.Pritalio.HasAutoToolExchange)
            {
                theConfig = null;
            }
            else
            {
                theConfig = new RestoreConfiguration();
                theConfig.ActiveToolAdjustedHeight = m_Controller.ActiveToolAdjustedHeight;
                theConfig.ActiveToolAdjustedHeightSpecified = m_Controller.ActiveToolAdjustedHeightSpecified;
                theConfig.ActiveToolId = m_Controller.ActiveToolId;
                theConfig.ToolExchangeState = m_Controller.ToolExchangeState;
                theConfig.CurrentAdjustedWidth_mm = m_Controller.CurrentAdjustedWidthValue_mm;
                theConfig.CurrentAdjustedDepth_mm = m_Controller.CurrentAdjustedDepthValue_mm;
                theConfig.LastDistanceUsedForMillingDepthAdjustment_mm = m_Controller.LastUsedDistanceForMillingDepthAdjustment_mm;
                theConfig.LastOffsetUsedForMillingDepthAdjustment_mm = m_Controller.ActiveToolOffsetOnRamp_mm;
                if (m_Controller.Pritalio.Pen != null)
                {
                    theConfig.ToolType = m_Controller.Pritalio.Pen.CurrentToolType;
                }
                else
                    theConfig.ToolType = PritalioToolType.UNKNOWN;
            }

            return GALDELIO.Core.Client.IContracts.Enumerations.Result.None;
        }
        #endregion //public

        #endregion // Methods

        #region Properties
        /// <summary>
        /// The busy flag is the Tooling entry in the machine's ActiveOperations, so every reader of
        /// that set observes a running exchange. The getter needs a non-null controller and
        /// machine; the setter silently does nothing when either is null.
        /// </summary>
        public bool IsCurrentlyExchanging
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ((GALDELIO.CPro2DBase.Machines.Controller.Machine2D)m_Controller.Pritalio).ActiveOperations.Contains(ActiveOperation.Tooling); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected set
            {
                if ((null != this.m_Controller) && (null != this.m_Controller.Pritalio))
                {
                    if (value)
                    {
                        ((GALDELIO.CPro2DBase.Machines.Controller.Machine2D)m_Controller.Pritalio).ActiveOperations.Add(ActiveOperation.Tooling);
                    }
                    else
                    {
                        ((GALDELIO.CPro2DBase.Machines.Controller.Machine2D)m_Controller.Pritalio).ActiveOperations.Remove(ActiveOperation.Tooling);
                    }
                }
            }
        }

        public ToolExchange.AbortState ExchangeAbortState
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.m_ExchangeAbortState;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected set
            {
                m_ExchangeAbortState = value;
            }
        }


        /// <summary>
        /// True for Aborted and WaitForAbortFailed only. DelayedAbort is tested separately by
        /// callers, because the exchange is allowed to finish first.
        /// </summary>
        public bool HasToolExchangeBeenAborted
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return (this.m_ExchangeAbortState != ToolExchange.AbortState.NotAborted)
                    && (this.m_ExchangeAbortState != ToolExchange.AbortState.DelayedAbort);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public GALDELIO.Core.Client.IContracts.Enumerations.Result AbortToolExchange()
        {
            if (IsCurrentlyExchanging && (m_ExchangeAbortState != ToolExchange.AbortState.WaitForAbortFailed))
            {
                this.m_ExchangeAbortState = ToolExchange.AbortState.Aborted;
            }

            return Result.None;
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal virtual GALDELIO.Core.Client.IContracts.Enumerations.Result RemoveToolByDropping(ToolExchangeWithAuxiliaryClamp.ToolLocation theToolLocation)
        {
            return GALDELIO.Core.Client.IContracts.Enumerations.Result.NotImplemented;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal virtual GALDELIO.Core.Client.IContracts.Enumerations.Result RemoveToolByDropping()
        {
            GALDELIO.Core.Client.IContracts.Enumerations.Result theResult;
            GALDELIO.Core.Client.IContracts.Enumerations.Result resFiRM;
            bool isFastStopActive;

            if (this.IsAutomaticToolExchangeSwitchedOff || !m_Controller.Pritalio.HasAutoToolExchange)
            {
                return layDownTool();
            }

            isFastStopActive = false;

            Point3D manualPosition = m_Controller.Pritalio.PritalioSettings.ToolExchangeManualPosition_mm;
            // Z reaches the manual position's height before the XY move starts, and the XY move
            // runs only if the Z move succeeded. Either failure shows the positioning error.
            theResult = m_Controller.Pritalio.ZAxis.MoveAbsZ(manualPosition.Z);
            if (Result.None == theResult)
            {
                theResult = m_Controller.Pritalio.Movement.MoveAbs(manualPosition.X, manualPosition.Y);
            }
            if (Result.None != theResult)
            {
                m_Controller.Pritalio.EventsAndMessages.ExecuteMessageNeeded(this,
                                                       MessageEventType.LP014_HandlingDevicePositionedError,
                                                       GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.Error);
                return theResult;
            }

            m_Controller.Pritalio.SynchronizeMachine();

            // Fast stop is off while the operator handles the tool; finally re-enables it on any
            // exit after this point.
            isFastStopActive = m_Controller.Pritalio.Cover.IsFastStopActive;
            if (isFastStopActive)
            {
                m_Controller.Pritalio.Cover.SwitchFastStop(false);
            }

            try
            {
                System.Windows.Forms.DialogResult yesNo = System.Windows.Forms.DialogResult.None;
                // The prompt depends on the exchange type. Non-side machines ask for removal
                // confirmation. Side machines ask for side-tool removal when the laser is not off
                // by default, and otherwise show an OK-only finished message. Any result other
                // than OK counts as a user abort.
                if (m_Controller.Pritalio.TypeOfToolExchange != ToolExchangeType.FROMSIDE)
                {
                    yesNo = m_Controller.Pritalio.EventsAndMessages.ExecuteMessageNeeded(this,
                                                        MessageEventType.MT1004_ConfirmToolRemoved,
                                                        GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.Question,
                                                        System.Windows.Forms.MessageBoxButtons.OKCancel);
                }
                else
                    if (m_Controller.Pritalio.DefaultLaserAvailability != GALDELIO.Core.Client.IContracts.Enumerations.State.OptionState.Off)
                    {
                        yesNo = m_Controller.Pritalio.EventsAndMessages.ExecuteMessageNeeded(this,
                                                            MessageEventType.MT1010_ConfirmSideToolRemoved,
                                                            GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.Question,
                                                            System.Windows.Forms.MessageBoxButtons.OKCancel);
                    }
                    else
                    {
                        yesNo = m_Controller.Pritalio.EventsAndMessages.ExecuteMessageNeeded(this,
                                                            MessageEventType.MT1003_ToolExchangeFinishedCorrectly,
                                                            GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.Question,
                                                            System.Windows.Forms.MessageBoxButtons.OK);
                    }

                if (yesNo != System.Windows.Forms.DialogResult.OK)
                {
                    return Result.ToolExchangeAbortedByUser;
                }

                // The clamp opens only after confirmation; if opening fails, the command-aborted
                // message is shown and the loaded tool stays recorded.
                resFiRM = m_Controller.Pritalio.Clamp.SetClampState(ToolClampState.Open, false);
                if (Result.None != resFiRM)
                {
                    m_Controller.Pritalio.EventsAndMessages.ExecuteMessageNeeded(this,
                                                       MessageEventType.LP300_CommandAborted,
                                                       GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.Error);
                    return resFiRM;
                }

                m_Controller.Pritalio.EventsAndMessages.ExecuteMessageNeeded(this,
                                                   MessageEventType.MT1006_ToolReleased,
                                                   GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.Info);
                // -1 marks no loaded tool.
                m_Controller.SetCurrentlyLoadedTool(-1);

                if (isFastStopActive)
                {
                    m_Controller.Pritalio.Cover.SwitchFastStop(true);
                    // Fast stop is restored before the pause move, and the flag is cleared so
                    // finally does not switch it on a second time.
                    isFastStopActive = false;
                }

                theResult = m_Controller.Pritalio.Movement.MoveToPause();
                if (Result.None != theResult)
                {
                    m_Controller.Pritalio.EventsAndMessages.ExecuteMessageNeeded(this,
                                                       MessageEventType.LP014_HandlingDevicePositionedError,
                                                       GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.Error);
                    return theResult;
                }

                m_Controller.Pritalio.EventsAndMessages.ExecuteMessageNeeded(this,
                                                   MessageEventType.MT1007_ToolExchangeFinishedCorrectly,
                                                   GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.Info);
                return GALDELIO.Core.Client.IContracts.Enumerations.Result.None;
            }
            finally
            {
                // Covers the early returns after the fast stop was switched off (declined prompt,
                // clamp failure, pause-move failure).
                if (isFastStopActive)
                {
                    m_Controller.Pritalio.Cover.SwitchFastStop(true);
                    isFastStopActive = false;
                }
            }
        }

        #endregion // Properties
    }
}
