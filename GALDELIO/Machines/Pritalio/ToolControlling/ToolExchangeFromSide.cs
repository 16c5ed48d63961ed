/*
 * Picks up and lays down spindle tools in a tool magazine that is approached from the side, and
 * answers related questions about safe paths, change heights and camera limits. Each exchange
 * switches the machine to asynchronous processing and issues Z, XY and clamp commands, each tagged
 * with a named transaction in a shared dictionary. synchronizeMachine then polls until the
 * TransactionFinished handler has emptied that dictionary, the ErrorOccured handler has set an
 * abort state, or a minute has passed. The ToolExchangeState is saved at each stage, so
 * CheckToolExchangeState can bring Z back to a known position after an interrupted exchange.
 */
namespace GALDELIO.Machines.Pritalio.ToolControlling
{
    using GALDELIO.Core.Client.IContracts.Enumerations;
    using GALDELIO.Core.Client.IContracts.Enumerations.Type;
    using GALDELIO.Core.Utility;
    using GALDELIO.Machines.Pritalio.Common;
    using GALDELIO.Machines.Pritalio.Machine;
    using GALDELIO.Machines.Pritalio.StateControlling.TransactionHandling;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Tool exchange where the head leaves a magazine spot sideways, by a relative XY step, instead
    /// of lifting straight up; the step is applied both when picking up and when laying down.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ToolExchangeFromSide : ToolExchange
    {
        /// <summary>
        /// The relative step from a magazine spot's position. A pickup moves here after closing the
        /// clamp, and a lay-down starts here before lowering Z. isHeadBehindMagazine also uses the
        /// Y part as its threshold.
        /// </summary>
        double m_RelativeStepMoveDownX_mm, m_RelativeStepMoveDownY_mm;

        public double RelativeStepMoveDownX_mm
        {
            get { return m_RelativeStepMoveDownX_mm; }
            set { m_RelativeStepMoveDownX_mm = value; }
        }
        public double RelativeStepMoveDownY_mm
        {
            get { return m_RelativeStepMoveDownY_mm; }
            set { m_RelativeStepMoveDownY_mm = value; }
        }
        /// <summary>
        /// Guards m_ToolExchangeTransactions between the TransactionFinished handler, which removes
        /// entries, and synchronizeMachine, which reads the count; it is also passed to
        /// SetTransactionId together with the dictionary.
        /// </summary>
        readonly object m_DictionaryLocker;
        /// <summary>
        /// Pending transactions keyed by id. SetTransactionId is the only shown code that receives
        /// the dictionary for adding, and the handler only removes entries. A non-empty dictionary
        /// makes both exchange entry points return OTHER as busy, and both finally blocks clear it.
        /// </summary>
        Dictionary<UInt32, TransactionData> m_ToolExchangeTransactions;

        /// <summary>
        /// Held in fields so that the same delegate instances are removed again; each entry point
        /// does -= before +=, which keeps at most one subscription of this object to each event.
        /// </summary>
        EventHandler<TransactionEventArgs> m_TransactionHandler;
        EventHandler<ErrorEventArgs> m_ErrorOccuredHandler;
        /// <summary>
        /// Every path returns SUCCESS; the answer is only the out flag. It is false under
        /// Glasmaster, and also false while fiducials are read when both endpoints lie inside the
        /// camera or mill-drill area. It is true in all other cases, including when either area
        /// cannot be read. Example: reading fiducials, a start inside the mill-drill area and a
        /// target outside both areas gives true.
        /// </summary>
        internal override Result CheckSafetyMovementWorkingArea(Point2D theCurrentPosition_mm, Point2D thePositionToReach_mm, out bool isCheckForSafetyMovement)
        {
            // if executed in the GlasMaster, we don't need a safety check
            if (m_Controller.Pritalio.ActiveOperations.Contains(ActiveOperation.Glasmaster))
            {
                isCheckForSafetyMovement = false;
                return Result.SUCCESS;
            }
            // unless the fiducials are being read, the safety check is always needed
            if (!m_Controller.Pritalio.ActiveOperations.Contains(ActiveOperation.ReadFiducials))
            {
                isCheckForSafetyMovement = true;
                return Result.SUCCESS;
            }
            // we check if we would move from the working area of the spindle
            // into the working area of the camera, if so, we need a safe path
            Rect2D cameraWorkingArea = null, millDrillWorkingArea = null;
            // A failing area query is not passed on. The method falls back to requiring the safety
            // movement, so a caller still gets SUCCESS together with the conservative answer.
            Result localResult = m_Controller.Pritalio.Head.GetWorkingArea(HeadTypes.Camera, out cameraWorkingArea);

            if (localResult != Result.SUCCESS)
            {
                isCheckForSafetyMovement = true;
                return Result.SUCCESS;
            }

            // mill drill working area
            localResult = m_Controller.Pritalio.Head.GetWorkingArea(HeadTypes.MillDrill, out millDrillWorkingArea);
            if (localResult != Result.SUCCESS)
            {
                isCheckForSafetyMovement = true;
                return Result.SUCCESS;
            }
            // if the start or end position lies outside both working areas, we need a safe path
            if (!millDrillWorkingArea.IsInside(theCurrentPosition_mm) && !cameraWorkingArea.IsInside(theCurrentPosition_mm))
            {
                isCheckForSafetyMovement = true;
                return Result.SUCCESS;
            }

            if (!millDrillWorkingArea.IsInside(thePositionToReach_mm) && !cameraWorkingArea.IsInside(thePositionToReach_mm))
            {
                isCheckForSafetyMovement = true;
                return Result.SUCCESS;
            }

            isCheckForSafetyMovement = false;
            return Result.SUCCESS;

        }

        public ToolExchangeFromSide(ToolController theController, double theRelativeStepMoveDownX_mm, double theRelativeStepMoveDownY_mm)
            :base (theController)
        {
            m_RelativeStepMoveDownX_mm = theRelativeStepMoveDownX_mm;
            m_RelativeStepMoveDownY_mm = theRelativeStepMoveDownY_mm;


            // Both handlers are created once here and never recreated, so the unsubscribe calls in
            // the finally blocks match the instances that were subscribed.
            m_TransactionHandler = new EventHandler<TransactionEventArgs>(EventsAndMessages_TransactionFinished);
            m_ErrorOccuredHandler = new EventHandler<ErrorEventArgs>(EventsAndMessages_ErrorOccured);
            m_DictionaryLocker = new object();
            lock (m_DictionaryLocker)
            {
                m_ToolExchangeTransactions = new Dictionary<uint, TransactionData>();
            }
        }

        /// <summary>
        /// Default step of 0 mm in X and 6 mm in Y. With a spot at (120, 300), the head clears the
        /// holder at (120, 306).
        /// </summary>
        public ToolExchangeFromSide(ToolController theController)
            : this(theController, 0.0, 6.0)
        {
        }


        /// <summary>
        /// The override always raises Z to 0 at the end of a successful pickup; the internal
        /// overload lets callers skip that final Z move.
        /// </summary>
        protected override Result executePickUp(int theTool, PritalioToolType theToolType)
        {
            return executePickUp(theTool, theToolType, true);
        }

        /// <summary>
        /// The guards run in this order. The tool already active returns SUCCESS with no motion.
        /// Another active tool (id above 0) or dispense mode gives WRONG_ACCESS. Pending
        /// transactions give OTHER. An id outside 1..LastDefinedPos gives INVALID_PARAMETER.
        /// Example: tool 3 with no active tool and LastDefinedPos 8 goes on to the pickup.
        /// </summary>
        internal Result executePickUp(int theTool, PritalioToolType theToolType, bool theMoveZToTop)
        {
            if (theTool == m_Controller.ActiveToolId)
            {
                return Result.SUCCESS;
            }

            if (m_Controller.ActiveToolId > 0)
            {
                // wrong access, tool has to be laid down first
                return Result.WRONG_ACCESS;
            }
            if (m_Controller.Pritalio.Dispenser.IsInDispenseMode)
            {
                return Result.WRONG_ACCESS;
            }

            if (m_ToolExchangeTransactions != null && m_ToolExchangeTransactions.Count > 0)
            {
                return Result.OTHER; // tool exchange still busy
            }
            if (theTool <= m_Controller.ToolHolderMagazine.LastDefinedPos && theTool > 0)
            {
                // The handlers are subscribed only for the duration of this exchange and removed
                // in finally, so transactions and errors outside an exchange do not touch this
                // object.
                m_Controller.Pritalio.EventsAndMessages.TransactionFinished -= m_TransactionHandler;
                m_Controller.Pritalio.EventsAndMessages.TransactionFinished += m_TransactionHandler;

                m_Controller.Pritalio.EventsAndMessages.ErrorOccured -= m_ErrorOccuredHandler;
                m_Controller.Pritalio.EventsAndMessages.ErrorOccured += m_ErrorOccuredHandler;

                //mode back
                ProcessingMode actualProcessingMode = m_Controller.Pritalio.ProcessingMode;
                // The pickup runs in asynchronous processing mode and waits on transaction
                // completion through synchronizeMachine; the caller's mode is captured first and
                // put back in finally.
                m_Controller.Pritalio.ProcessingMode = ProcessingMode.ASYNCHRONOUS;
                // -1 is the value pickUpFromMagazine writes back once it has restored the
                // velocities itself. These are passed by ref, so finally also sees the values that
                // were saved if the pickup returns early after limiting velocity.
                double aPreviousVelocityXY_mm_s = -1;
                double aPreviousVelocityZ_mm_s = -1;
                // Starts as a failure code, so that finally reports Failed when pickUpFromMagazine
                // throws before assigning a result.
                Result operationResult = Result.CONTROLLER_EXECUTED_COMMAND_ILLEGAL;

                try
                {
                    m_Controller.Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(this, TemporaryMessageEventArgs.Type.WaitWhilePickUpTool,
                                                                        TemporaryMessageEventArgs.Status.Starting);

                    // take the tool out of the clamp
                    m_Controller.setCurrentToolValuesToDefault();
                    // The tool is cleared before any motion, so an interrupted pickup never leaves
                    // the old id recorded as active.
                    m_Controller.ActiveToolId = 0;
                    operationResult = pickUpFromMagazine(theTool, theToolType, theMoveZToTop, ref aPreviousVelocityZ_mm_s, ref aPreviousVelocityXY_mm_s);

                    //mode back
                    return operationResult;
                }
                finally
                {
                    // Cleanup runs on every exit from the try. Success is reported only when the
                    // result is SUCCESS and the controller actually shows the requested tool as
                    // active.
                    m_Controller.Pritalio.ProcessingMode = actualProcessingMode;
                    SettingsManagement.SettingSynchronization.restoreVelocity(m_Controller.Pritalio, aPreviousVelocityXY_mm_s, aPreviousVelocityZ_mm_s);
                    if (operationResult == Result.SUCCESS && m_Controller.ActiveToolId == theTool)
                    {
                        m_Controller.Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(this, TemporaryMessageEventArgs.Type.WaitWhilePickUpTool,
                                                                        TemporaryMessageEventArgs.Status.Succeeded);
                    }
                    else
                    {
                        m_Controller.Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(this, TemporaryMessageEventArgs.Type.WaitWhilePickUpTool,
                                                                        TemporaryMessageEventArgs.Status.Failed);
                    }
                    // Transactions that were never reported finished are dropped here, so the next
                    // exchange does not fail its busy check.
                    m_ToolExchangeTransactions.Clear();
                    m_Controller.Pritalio.EventsAndMessages.TransactionFinished -= m_TransactionHandler;
                    m_Controller.Pritalio.EventsAndMessages.ErrorOccured -= m_ErrorOccuredHandler;

                }
            }

            else
            {
                return Result.INVALID_PARAMETER;
            }
        }

        /// <summary>
        /// Only mechanical errors with a non-zero id count. The state moves only from
        /// NoAbortRequest to WaitForAbortFailed, so an abort state already set elsewhere is kept.
        /// The running exchange notices it at its next abort check or inside synchronizeMachine.
        /// </summary>
        void EventsAndMessages_ErrorOccured(object theSender, ErrorEventArgs theArgs)
        {
            if (theArgs != null && theArgs.ErrorType == PritalioError.Mechanical && theArgs.ErrorId != 0)
            {
                if (HasToolExchangeBeenAborted == AbortState.NoAbortRequest)
                {
                    HasToolExchangeBeenAborted = AbortState.WaitForAbortFailed;
                }
            }
        }

        /// <summary>
        /// Steps in order: Z up and spindle off, XY to the spot, clamp open, velocity limited, Z
        /// down to the change height, wait, clamp closed, step sideways out, wait, record the tool,
        /// restore velocity, then optionally Z to top. An abort check sits between most steps, so a
        /// flagged abort stops at the next step boundary with TOOL_EXCHANGE_ABORTED.
        /// </summary>
        Result pickUpFromMagazine(int theTool, PritalioToolType theToolType, bool theMoveZToTop, ref double aPreviousVelocityZ_mm_s, ref double aPreviousVelocityXY_mm_s)
        {
            if (HasToolExchangeBeenAborted != AbortState.NoAbortRequest)
            {
                return Result.TOOL_EXCHANGE_ABORTED;
            }
            m_Controller.CurrentToolAngle = ToolShapeType.NONE;
            Result res = doInitialStepsForToolExchange();

            if (res != Result.SUCCESS)
            {
                return res;
            }

            // move to the tool location
            if (HasToolExchangeBeenAborted != AbortState.NoAbortRequest)
            {
                return Result.TOOL_EXCHANGE_ABORTED;
            }
            // The XY move, the clamp opening and the Z descent are each only registered and issued
            // here. None is waited on until the synchronizeMachine call after the Z descent, which
            // waits for all three together.
            m_Controller.SetTransactionId("move xy start", m_DictionaryLocker, m_ToolExchangeTransactions);
            res = m_Controller.Pritalio.Movement.MoveAbs(m_Controller.ToolHolderMagazine[theTool].Position.X, m_Controller.ToolHolderMagazine[theTool].Position.Y, false);

            if (res != Result.SUCCESS)
            {
                return res;
            }

            if (HasToolExchangeBeenAborted != AbortState.NoAbortRequest)
            {
                return Result.TOOL_EXCHANGE_ABORTED;
            }
            // open the clamp
            m_Controller.SetTransactionId("set clamp open", m_DictionaryLocker, m_ToolExchangeTransactions);
            res = m_Controller.Pritalio.Clamp.SetClampState(ToolClampState.Open, false, true);

            if (res != Result.SUCCESS)
            {
                return res;
            }
            if (HasToolExchangeBeenAborted != AbortState.NoAbortRequest)
            {
                return Result.TOOL_EXCHANGE_ABORTED;
            }
            // limit velocity as we do not measure the tool width for longtools

            SettingsManagement.SettingSynchronization.limitVelocityForToolExchange(m_Controller.Pritalio, out aPreviousVelocityXY_mm_s, out aPreviousVelocityZ_mm_s);
            double changeHeight_mm, changeOffset_mm;
            computeChangeHeight(theToolType, out changeHeight_mm, out changeOffset_mm);
            if (HasToolExchangeBeenAborted != AbortState.NoAbortRequest)
            {
                return Result.TOOL_EXCHANGE_ABORTED;
            }
            // move z down, up and close clamp
            m_Controller.ToolExchangeState = ToolExchangeState.InMagazineWithClampOpen;
            SaveRestoreConfig();
            m_Controller.SetTransactionId("move z down", m_DictionaryLocker, m_ToolExchangeTransactions);
            res = m_Controller.Pritalio.ZAxis.MoveAbsZ(changeHeight_mm);

            if (res != Result.SUCCESS)
            {
                return res;
            }
            Result localResult = synchronizeMachine();
            if (localResult != Result.SUCCESS)
            {
                return localResult;
            }
            if (HasToolExchangeBeenAborted != AbortState.NoAbortRequest)
            {
                return Result.TOOL_EXCHANGE_ABORTED;
            }

            // Saved before the clamp-close command is sent. For this state CheckToolExchangeState
            // first creates a safe clamp state, then references Z, and leaves the state as it is.
            m_Controller.ToolExchangeState = ToolExchangeState.InMagazineWithClampClosed;
            SaveRestoreConfig();

            // just in case of errors of synchronize machine which can lead to empty tool holders, set current used tool to no tool
            m_Controller.ActiveToolId = 0;

            m_Controller.SetTransactionId("close clamp", m_DictionaryLocker, m_ToolExchangeTransactions);
            res = m_Controller.Pritalio.Clamp.SetClampState(ToolClampState.Closed, false, true);

            if (res != Result.SUCCESS)
            {
                return res;
            }

            // stepp avay from magazine that we do not bump when we pick up the tool
            m_Controller.SetTransactionId("move xy pick up", m_DictionaryLocker, m_ToolExchangeTransactions);
            // Uses the same spot as the descent, offset by the relative step, with Z still at the
            // change height, so the clamped tool slides out of the holder sideways. Example: spot
            // (120, 300) with default steps moves to (120, 306).
            res = m_Controller.Pritalio.Movement.MoveAbs(m_Controller.ToolHolderMagazine[theTool].Position.X + m_RelativeStepMoveDownX_mm, m_Controller.ToolHolderMagazine[theTool].Position.Y + m_RelativeStepMoveDownY_mm, false);

            if (res != Result.SUCCESS)
            {
                return res;
            }
            localResult = synchronizeMachine();

            if (localResult != Result.SUCCESS)
            {
                return localResult;
            }

            // At this point only WaitForAbortFailed stops the pickup. Any other abort state lets
            // the tool bookkeeping below run, and the check after the state is saved returns
            // TOOL_EXCHANGE_ABORTED.
            if (HasToolExchangeBeenAborted == AbortState.WaitForAbortFailed)
            {
                return Result.TOOL_EXCHANGE_ABORTED;
            }
            // The pick-up offset is kept as ActiveToolAdjustedHeight.
            // getCurrentChangeHeightLayDown_mm adds it to the magazine change height, so a
            // lay-down uses the same height as this pickup. The -1 and -9999 values reset the
            // controller's cached adjustment values for the new tool.
            m_Controller.ActiveToolAdjustedHeight = changeOffset_mm;
            m_Controller.LastUsedDistanceForMillingDepthAdjustment_mm = -1;
            m_Controller.CurrentAdjustedWidthValue_mm = -1;
            m_Controller.CurrentAdjustedDepthValue_mm = -1;
            m_Controller.ActiveToolId = theTool;
            m_Controller.LastUsedToolOffsetOnRamp_mm = -9999;
            m_Controller.Pritalio.Pen.CurrentToolType = theToolType;

            m_Controller.ToolExchangeState = ToolExchangeState.SAFE;
            SaveRestoreConfig();
            if (HasToolExchangeBeenAborted != AbortState.NoAbortRequest)
            {
                return Result.TOOL_EXCHANGE_ABORTED;
            }

            // Velocities are restored here on the normal path. The ref values are then set to -1,
            // which is what the caller's finally passes to restoreVelocity afterwards.
            SettingsManagement.SettingSynchronization.restoreVelocity(m_Controller.Pritalio, aPreviousVelocityXY_mm_s, aPreviousVelocityZ_mm_s);
            aPreviousVelocityXY_mm_s = -1;
            aPreviousVelocityZ_mm_s = -1;

            m_Controller.fireToolHolderMagazineUpdated();
            if (HasToolExchangeBeenAborted != AbortState.NoAbortRequest)
            {
                return Result.TOOL_EXCHANGE_ABORTED;
            }
            // This final Z move is issued without a transaction and without checking its result,
            // so SUCCESS does not wait for Z to reach the top.
            if (theMoveZToTop)
            {
                m_Controller.Pritalio.ZAxis.MoveAbsZ(0.0);
            }

            if (m_Controller.Pritalio.PritalioSettings != null &&
                m_Controller.Pritalio.PritalioSettings.LifeTimeData != null)
            {
                m_Controller.Pritalio.PritalioSettings.LifeTimeData.IncreaseToolExchangeCounter(theTool);
            }

            return Result.SUCCESS;
        }

        /// <summary>
        /// Start from the magazine change height and add a per-type offset. REFHOLEDRILLING is
        /// checked before the long-tool test, and other tools get 0. The adjustment setting only
        /// selects which pair of offsets applies. Example: height 10, adjustment on, drilling
        /// offset 2 for a long tool gives height 12 and offset 2.
        /// </summary>
        void computeChangeHeight(PritalioToolType theToolType, out double aChangeHeight, out double aChangeOffset)
        {
            aChangeHeight = m_Controller.Pritalio.PritalioSettings.ToolMagazineChangeHeight_mm;
            aChangeOffset = 0;

            if (m_Controller.Pritalio.PritalioSettings.ToolExchange_UseAdjustmentForLongTools)
            {
                if (theToolType == PritalioToolType.REFHOLEDRILLING)
                {
                    aChangeOffset = m_Controller.Pritalio.PritalioSettings.ToolExchangeWithAdjustment_PickUpOffsetForRefHoleTools_mm;
                }
                else if (theToolType.IsLongTool())
                {
                    aChangeOffset = m_Controller.Pritalio.PritalioSettings.ToolExchangeWithAdjustment_PickUpOffsetForDrillingTools_mm;
                }
            }
            else
            {
                if (theToolType == PritalioToolType.REFHOLEDRILLING)
                {
                    aChangeOffset = m_Controller.Pritalio.PritalioSettings.ToolExchangePickUpOffsetForRefHole_mm;
                }
                else if (theToolType.IsLongTool())
                {
                    aChangeOffset = m_Controller.Pritalio.PritalioSettings.ToolExchangePickUpOffsetForDrillingTools_mm;
                }
            }

            aChangeHeight += aChangeOffset;
        }

        /// <summary>
        /// The Z-to-0 command is issued before the spindle is switched off. A spindle failure is
        /// returned first; otherwise the Z result is returned. This Z move is not registered as a
        /// transaction, so nothing waits for it here.
        /// </summary>
        Result doInitialStepsForToolExchange()
        {
            Result res = m_Controller.Pritalio.ZAxis.MoveAbsZ(0);

            Result result = m_Controller.Pritalio.SpindleMotor.SwitchOffIfNeeded(false, false);

            if (result != Result.SUCCESS)
            {
                return result;
            }
            return res;

        }

        /// <summary>
        /// Accepts an ActiveToolId from 0 to the magazine Count. An id of 0 is let through and
        /// leads layDownIntoMagazine to the dropping dialog rather than the magazine path.
        /// </summary>
        protected override Result executeLayDown()
        {
            if (m_Controller.ActiveToolId <= m_Controller.ToolHolderMagazine.Count && m_Controller.ActiveToolId >= 0)
            {
                //mode back
                ProcessingMode actualProcessingMode = m_Controller.Pritalio.ProcessingMode;
                m_Controller.Pritalio.ProcessingMode = ProcessingMode.ASYNCHRONOUS;

                if (m_ToolExchangeTransactions != null && m_ToolExchangeTransactions.Count > 0)
                {
                    return Result.OTHER; // tool exchange still busy
                }

                double aPreviousVelocityXY_mm_s = -1;
                double aPreviousVelocityZ_mm_s = -1;
                Result operationResult = Result.CONTROLLER_EXECUTED_COMMAND_ILLEGAL;

                try
                {
                    // Remove-then-add keeps a single subscription per event even if an earlier
                    // exchange's subscription is still present.
                    m_Controller.Pritalio.EventsAndMessages.TransactionFinished -= m_TransactionHandler;
                    m_Controller.Pritalio.EventsAndMessages.ErrorOccured -= m_ErrorOccuredHandler;
                    m_Controller.Pritalio.EventsAndMessages.TransactionFinished += m_TransactionHandler;
                    m_Controller.Pritalio.EventsAndMessages.ErrorOccured += m_ErrorOccuredHandler;
                    m_Controller.Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(this, TemporaryMessageEventArgs.Type.WaitWhileLayDownTool,
                                                                    TemporaryMessageEventArgs.Status.Starting);
                    operationResult = layDownIntoMagazine(ref aPreviousVelocityZ_mm_s, ref aPreviousVelocityXY_mm_s);
                    return operationResult;
                }
                finally
                {
                    // Velocity is restored before the processing mode, the reverse of the pickup's
                    // finally; both run whatever layDownIntoMagazine returned.
                    SettingsManagement.SettingSynchronization.restoreVelocity(m_Controller.Pritalio, aPreviousVelocityXY_mm_s, aPreviousVelocityZ_mm_s);
                    m_Controller.Pritalio.ProcessingMode = actualProcessingMode;
                    // A laydown only counts as succeeded when ActiveToolId is zero or negative afterwards.
                    // layDownIntoMagazine itself sets it to 0 on success.
                    if (operationResult == Result.SUCCESS && m_Controller.ActiveToolId <= 0)
                    {
                        m_Controller.Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(this, TemporaryMessageEventArgs.Type.WaitWhileLayDownTool,
                                                                        TemporaryMessageEventArgs.Status.Succeeded);
                    }
                    else
                    {
                        m_Controller.Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(this, TemporaryMessageEventArgs.Type.WaitWhileLayDownTool,
                                                                        TemporaryMessageEventArgs.Status.Failed);
                    }
                    m_ToolExchangeTransactions.Clear();
                    m_Controller.Pritalio.EventsAndMessages.TransactionFinished -= m_TransactionHandler;
                    m_Controller.Pritalio.EventsAndMessages.ErrorOccured -= m_ErrorOccuredHandler;
                }
            }

            else
            {
                return Result.INVALID_PARAMETER;
            }
        }

        /// <summary>
        /// Without an adjusted height or an active tool, the user is asked to drop the tool
        /// instead; only OK or Yes leads to RemoveToolByDropping. Otherwise the head moves to the
        /// offset position at the change height, waits, slides into the spot, opens the clamp,
        /// waits, raises Z and clears ActiveToolId.
        /// </summary>
        Result layDownIntoMagazine(ref double aPreviousVelocityZ_mm_s, ref double aPreviousVelocityXY_mm_s)
        {
            if (!m_Controller.ActiveToolAdjustedHeightSpecified || m_Controller.ActiveToolId == 0)
            {
                System.Windows.Forms.DialogResult dlgResult = m_Controller.Pritalio.EventsAndMessages.ShowMessage(m_Controller.Pritalio.InvokableForm, m_Controller.Pritalio.ApplicationMainForm,
                                                                             TranslationController.tr("MSG_DROPPING_REQUIRED", m_Controller),
                                                                             TranslationController.tr("TITLE_DROPPING_REQUIRED", m_Controller),
                                                                             System.Windows.Forms.MessageBoxButtons.OKCancel,
                                                                             System.Windows.Forms.MessageBoxIcon.Exclamation);

                if (dlgResult != System.Windows.Forms.DialogResult.Yes && dlgResult != System.Windows.Forms.DialogResult.OK)
                {
                    return Result.TOOL_EXCHANGE_ABORTED;
                }
                return RemoveToolByDropping();
            }
            if (HasToolExchangeBeenAborted != AbortState.NoAbortRequest)
            {
                return Result.TOOL_EXCHANGE_ABORTED;
            }
            // MoveBehindMagazine reports only true or false, so any of its failures, including a
            // refused change height, become TOOLHOLDER_ERROR here.
            bool isPosConvenient = MoveBehindMagazine();

            if (!isPosConvenient)
            {
                return Result.TOOLHOLDER_ERROR;
            }

            if (HasToolExchangeBeenAborted != AbortState.NoAbortRequest)
            {
                return Result.TOOL_EXCHANGE_ABORTED;
            }
            SettingsManagement.SettingSynchronization.limitVelocityForToolExchange(m_Controller.Pritalio, out aPreviousVelocityXY_mm_s, out aPreviousVelocityZ_mm_s);

            if (HasToolExchangeBeenAborted != AbortState.NoAbortRequest)
            {
                return Result.TOOL_EXCHANGE_ABORTED;
            }
            // Waits for the XY and Z transactions that MoveBehindMagazine registered, so the head
            // is at the change height before it slides into the spot.
            Result localResult = synchronizeMachine();
            if (localResult != Result.SUCCESS)
            {
                return localResult;
            }
            if (HasToolExchangeBeenAborted != AbortState.NoAbortRequest)
            {
                return Result.TOOL_EXCHANGE_ABORTED;
            }
            m_Controller.ToolExchangeState = ToolExchangeState.InMagazineWithClampClosed;
            SaveRestoreConfig();

            // move back to the tool location
            m_Controller.SetTransactionId("move xy lay down inside", m_DictionaryLocker, m_ToolExchangeTransactions);
            // Moves from the offset position to the spot itself at the change height, pushing the
            // tool into the holder. This is the reverse of the pickup's sideways step.
            Result res = m_Controller.Pritalio.Movement.MoveAbs(m_Controller.ToolHolderMagazine[m_Controller.ActiveToolId].Position.X, m_Controller.ToolHolderMagazine[m_Controller.ActiveToolId].Position.Y, false);

            if (res != Result.SUCCESS)
            {
                return res;
            }
            // open the clamp

            m_Controller.SetTransactionId("open clamp lay down", m_DictionaryLocker, m_ToolExchangeTransactions);
            // The clamp opening is registered and then waited for together with the XY move in the
            // next synchronizeMachine call.
            res = m_Controller.Pritalio.Clamp.SetClampState(ToolClampState.Open, false, true);

            if (res != Result.SUCCESS)
            {
                return res;
            }

            localResult = synchronizeMachine();

            if (localResult != Result.SUCCESS)
            {
                return localResult;
            }

            m_Controller.ToolExchangeState = ToolExchangeState.InMagazineWithClampOpen;
            SaveRestoreConfig();

            // just in case of a failed synchronize try to save the current state to alert the next resume if something went wrong
            if (HasToolExchangeBeenAborted == AbortState.WaitForAbortFailed)
            {
                m_Controller.ActiveToolId = 0;
            }

            if (HasToolExchangeBeenAborted != AbortState.NoAbortRequest)
            {
                return Result.TOOL_EXCHANGE_ABORTED;
            }
            // Z is raised without a transaction and without checking its result; the tool already
            // sits in the magazine, so the state is set to SAFE right away.
            m_Controller.Pritalio.ZAxis.MoveAbsZ(0);

            m_Controller.ToolExchangeState = ToolExchangeState.SAFE;
            m_Controller.ActiveToolId = 0;

            SaveRestoreConfig();
            return Result.SUCCESS;
        }
        /// <summary>
        /// Ids that are not in the dictionary are ignored, so transactions from other parts of the
        /// machine leave the pending set unchanged. Removal happens under the same lock that
        /// synchronizeMachine takes when it reads the count.
        /// </summary>
        void EventsAndMessages_TransactionFinished(object theSender, TransactionEventArgs theArgs)
        {
            lock (m_DictionaryLocker)
            {
                if (m_ToolExchangeTransactions != null && m_ToolExchangeTransactions.Count > 0 && theArgs != null && m_ToolExchangeTransactions.ContainsKey(theArgs.TransactionId))
                {
                    m_ToolExchangeTransactions.Remove(theArgs.TransactionId);
                }
            }
        }

        /// <summary>
        /// Polls roughly every 50 ms. It returns TOOL_EXCHANGE_ABORTED as soon as an abort state is
        /// set, SUCCESS once no transaction is pending, and CONTROLLER_COMMAND_TIMEOUT after more
        /// than one minute. Example: two pending transactions finished after about 300 ms give
        /// SUCCESS after about six polls.
        /// </summary>
        Result synchronizeMachine()
        {
            DateTime startTime = DateTime.Now;
            DateTime lastResponseTime = new DateTime(1666, 1, 2);

            while (true)
            {
                if (HasToolExchangeBeenAborted != AbortState.NoAbortRequest)
                {
                    return Result.TOOL_EXCHANGE_ABORTED;
                }
                int countTransactions = 0;
                lock (m_DictionaryLocker)
                {
                    countTransactions = m_ToolExchangeTransactions.Count;
                }
                if (m_ToolExchangeTransactions == null)
                {
                    return Result.TOOLHOLDER_ERROR;
                }
                // all movement commands are responded
                if (countTransactions < 1)
                {
                    return Result.SUCCESS;
                }

                if (DateTime.Now - lastResponseTime > new TimeSpan(0, 0, 2))
                {
                    lastResponseTime = DateTime.Now;
                }

                // timeout, we can not wait endless for the machine
                if (DateTime.Now - startTime > new TimeSpan(0, 1, 0))
                {
                    return Result.CONTROLLER_COMMAND_TIMEOUT;
                }
                // work the result queue
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
        }



        /// <summary>
        /// The lay-down height is the magazine change height plus the tool's adjusted height.
        /// Anything above the configured maximum is refused with a message box. Example: 10 + 2 =
        /// 12 against a maximum of 11 is refused. Otherwise Z goes up and the spindle is switched
        /// off, then XY goes to the offset position the pickup ended at, and Z goes down there.
        /// </summary>
        internal bool MoveBehindMagazine()
        {
            // verrechne die aktuelle Werkzeugh?he
            double currentChangeHeight_mm;
            getCurrentChangeHeightLayDown_mm(out currentChangeHeight_mm);

            if (currentChangeHeight_mm > m_Controller.Pritalio.PritalioSettings.ToolMagazineMaxChangeHeight_mm)
            {
                System.Windows.Forms.MessageBox.Show(m_Controller.Pritalio.ApplicationMainForm
                                                    , string.Format("Can't lay down tool. The necessary change height is {0}. Max Change Height is {1}"
                                                                    ,currentChangeHeight_mm
                                                                    ,m_Controller.Pritalio.PritalioSettings.ToolMagazineMaxChangeHeight_mm)
                                                    , "Laying Down Tool not possible"
                                                    , System.Windows.Forms.MessageBoxButtons.OK
                                                    ,System.Windows.Forms.MessageBoxIcon.Hand);

                return false;
            }

            // Z passend
            if(doInitialStepsForToolExchange() != Result.SUCCESS)
            {
                return false;
            }

            // The XY move and the Z descent below are only registered here; layDownIntoMagazine
            // waits for both afterwards.
            m_Controller.SetTransactionId("move xy lay down", m_DictionaryLocker, m_ToolExchangeTransactions);
            // passend zur?cklegen
            Result res = m_Controller.Pritalio.Movement.MoveAbs(m_Controller.ToolHolderMagazine[m_Controller.ActiveToolId].Position.X + m_RelativeStepMoveDownX_mm, m_Controller.ToolHolderMagazine[m_Controller.ActiveToolId].Position.Y + m_RelativeStepMoveDownY_mm);

            if (res != Result.SUCCESS)
            {
                return false;
            }

            //Z-Achse abgesenkt

            m_Controller.SetTransactionId("move z lay down", m_DictionaryLocker, m_ToolExchangeTransactions);
            res = m_Controller.Pritalio.ZAxis.MoveAbsZ(currentChangeHeight_mm);

            if (res != Result.SUCCESS)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only Y is compared, against magazine spot 1 minus the Y step. Example: spot 1 at Y 300
        /// with a 6 mm step counts any Y of 294 or more as behind the magazine. A null position or
        /// an empty magazine gives false.
        /// </summary>
        internal override bool isHeadBehindMagazine(Point3D theCurrentPosition)
        {
            if (theCurrentPosition == null || m_Controller.ToolHolderMagazine == null || m_Controller.ToolHolderMagazine.Count < 1)
            {
                return false;
            }

            if (theCurrentPosition.Y >= m_Controller.ToolHolderMagazine[1].Position.Y - m_RelativeStepMoveDownY_mm)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// This magazine lies at high Y, so safe paths come from the base class's high-Y variant.
        /// </summary>
        internal override GALDELIO.Core.Client.IContracts.Enumerations.Result createSafePath(Point2D theStartPoint, Point2D theEndPoint, ref List<Point2D> theSafePath, out bool isSafePathNeeded)
        {
            return createSafePathForMagazineAtHighY(theStartPoint, theEndPoint, ref theSafePath, out isSafePathNeeded);
        }

        /// <summary>
        /// Always SUCCESS. ActiveToolAdjustedHeight is the offset stored by the last pickup, so
        /// this height matches the pickup's change height.
        /// </summary>
        internal override Result getCurrentChangeHeightLayDown_mm(out double theChangeHeight)
        {
            theChangeHeight = m_Controller.Pritalio.PritalioSettings.ToolMagazineChangeHeight_mm + m_Controller.ActiveToolAdjustedHeight;
            return Result.SUCCESS;
        }

        /// <summary>
        /// A tool is picked only when no tool is active, which means an id of zero or below, and none is
        /// loaded.
        /// </summary>
        internal override void ToolForSafeStateNeeded()
        {
            if (m_Controller.ActiveToolId > 0 || m_Controller.CurrentlyLoadedTool != null)
            {
                return;
            }

            int activeToolId;
            PritalioToolType toolType;

            // A tool id of 0 or below means no spot qualified, and then no exchange is started.
            getToolIdForSafeSwitchingOff(out activeToolId, out toolType);

            if (activeToolId <= 0)
            {
                return;
            }
            ExchangeTool(activeToolId, toolType);
        }

        /// <summary>
        /// Scans spots 1 to the smaller of Count and MaxToolPositions. It skips spots with a
        /// non-positive coordinate, spots outside the soft frame, and empty holders. Priority is
        /// blind, then mill or cutter, then any other tool (contour router or drilling). Later
        /// spots overwrite within the same rank. Example: "drill" at 2, "mill" at 4, "blind" at 6
        /// gives 6 as BLIND; without spot 6 it gives 4 as MILLING.
        /// </summary>
        void getToolIdForSafeSwitchingOff(out int theToolId, out PritalioToolType theToolType)
        {
            theToolId = -1;
            theToolType = PritalioToolType.NONE;

            if (m_Controller.ToolHolderMagazine == null || m_Controller.ToolHolderMagazine.IsMagazineDefined == false)
            {
                return;
            }

            // we prefer a blind
            for (int toolNo = 1; toolNo <= m_Controller.ToolHolderMagazine.Count && toolNo <= m_Controller.Pritalio.MaxToolPositions; toolNo++)
            {
                ToolHolderMagazineSpot mySpot = m_Controller.ToolHolderMagazine[toolNo];

                if (mySpot.Position.X <= 0.0 || mySpot.Position.Y <= 0.0)
                {
                    continue;
                }

                if (m_Controller.Pritalio.PritalioSettings.SoftFrame_mm.IsInside(mySpot.Position) == false)
                {
                    continue;
                }

                if (String.Equals(mySpot.ToolType_ClassId, ToolController.EmptyToolHolder, StringComparison.InvariantCultureIgnoreCase) ||
                    String.Equals(mySpot.Tool, ToolController.EmptyToolHolder, StringComparison.InvariantCultureIgnoreCase))
                {
                    continue;
                }

                // Matching is a case-insensitive substring test on the tool name, so a name such
                // as "Blind 1.0" counts as a blind.
                if (mySpot.Tool.ToLowerInvariant().Contains("blind"))
                {
                    theToolId = toolNo;
                    theToolType = PritalioToolType.BLIND;
                }
                else if (mySpot.Tool.ToLowerInvariant().Contains("mill") || mySpot.Tool.ToLowerInvariant().Contains("cutter"))
                {
                    if (theToolType != PritalioToolType.BLIND)
                    {
                        theToolId = toolNo;
                        theToolType = PritalioToolType.MILLING;
                    }
                }
                else
                {
                    if (theToolType != PritalioToolType.BLIND && theToolType != PritalioToolType.MILLING)
                    {
                        theToolId = toolNo;
                        if (mySpot.Tool.ToLowerInvariant().Contains("contour"))
                        {
                            theToolType = PritalioToolType.CONTOURROUTER;
                        }
                        else
                        {
                            theToolType = PritalioToolType.DRILLING;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Any incoming offset is replaced by a fixed (0, -9) mm, and automatic recognition is
        /// always reported as possible.
        /// </summary>
        public override void GetToolHolderOffsetForAutomaticPositioning(ref Point2D theOffset_mm, out bool isAutomaticRecognitionPossible)
        {
            theOffset_mm = new Point2D(0.0, -9);
            isAutomaticRecognitionPossible = true;
        }

        /// <summary>
        /// Recovers after an interrupted exchange. With the clamp recorded as closed, it makes the
        /// clamp safe and references Z, but the state stays InMagazineWithClampClosed. With the
        /// clamp recorded as open, it references Z, sets SAFE and saves it. Any other state is left
        /// alone and gives SUCCESS.
        /// </summary>
        internal override Result CheckToolExchangeState()
        {
            if (m_Controller == null)
            {
                return Result.NOT_INITIALIZED;
            }
            if (m_Controller.ToolExchangeState == ToolExchangeState.InMagazineWithClampClosed)
            {
                // if the machine uses the pilot pin clamp we have to move the clamp in again
                Result resultMoveIn = m_Controller.Pritalio.CreateSafeStateForClamp();

                if (resultMoveIn != Result.SUCCESS)
                {
                    return resultMoveIn;
                }
                Result referenceResult = m_Controller.Pritalio.ZAxis.MoveToReference();

                if (referenceResult != Result.SUCCESS)
                {
                    return referenceResult;
                }
            }
            else if (m_Controller.ToolExchangeState == ToolExchangeState.InMagazineWithClampOpen)
            {
                Result referenceResult = m_Controller.Pritalio.ZAxis.MoveToReference();

                if (referenceResult != Result.SUCCESS)
                {
                    return referenceResult;
                }
                m_Controller.ToolExchangeState = ToolExchangeState.SAFE;
                m_Controller.ToolExchange.SaveRestoreConfig();
            }
            return Result.SUCCESS;
        }
        /// <summary>
        /// Starts from a copy of the configured working area, or from a fixed default rectangle
        /// when none is set, so the settings object is not changed. The minimums are clamped to at
        /// most 0. A negative camera X offset shrinks XMax. A positive magazine Y sets YMax 25 mm
        /// below it. Example: magazine Y 300 gives YMax 275.
        /// </summary>
        internal override Result GetCameraWorkingArea(out Rect2D theWorkingArea_mm)
        {
            if (m_Controller.Pritalio.PritalioSettings.WorkingArea_mm == null)
            {
                theWorkingArea_mm = new Rect2D(0.0, 999, 0.0, 999);
            }
            else
            {
                theWorkingArea_mm = m_Controller.Pritalio.PritalioSettings.WorkingArea_mm.DeepCopy();
            }

            theWorkingArea_mm.XMin = Math.Min(0.0, theWorkingArea_mm.XMin);
            theWorkingArea_mm.YMin = Math.Min(0.0, theWorkingArea_mm.YMin);

            if (m_Controller.Pritalio.PritalioSettings.CameraOffset_mm.X < 0.0)
            {
                theWorkingArea_mm.XMax += m_Controller.Pritalio.PritalioSettings.CameraOffset_mm.X;
            }

            // A magazine Y of 0 or below means no usable magazine position, so the camera Y offset
            // is added to YMax instead.
            double finalY = getYPosOfMagazine();
            if (finalY > 0.0)
            {
                theWorkingArea_mm.YMax = finalY - 25.0;
            }
            else
            {
                theWorkingArea_mm.YMax += m_Controller.Pritalio.PritalioSettings.CameraOffset_mm.Y;
            }

            return Result.SUCCESS;
        }
    }
}
