/*
 * Passes PLC operations (handshake, states, steps, I/O ports, axis positions and moves,
 * configuration) from callers to the inherited Shuttle object, and calls Shuttle only after a
 * connection check passes. Getters with out values marshal through Shuttle.Invoke when
 * InvokeRequired is true and copy each result back out of the argument array. Setters and waits
 * call Shuttle directly on the calling thread. The two port methods instead take a lock on Shuttle
 * so that their calls do not overlap. Every device wrapper brackets its work with
 * UtilityLastMethod.Begin and End, using its own resource key. Several state getters return a
 * fixed fallback value when the device is connected but not ready.
 */
using System;
using System.Threading;
using System.Windows.Forms;

using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Client.ClientDevice;

namespace GALDELIO.Core.Client.ClientDevicePLC {
    using Resources = GALDELIO.Core.Client.CoreResources;
    /// <summary>
    /// Each member wraps one call on Shuttle the same way: log the start, check the connection,
    /// forward the call, log the result. Any exception shows a modal error dialog and comes back as
    /// Result.ClientConnectionLost instead of being rethrown.
    /// </summary>
    public partial class ClientDevicePLCControl : ClientDeviceControl, IPLC {
        /// <summary>
        /// Uses only CheckIfConnected, not CheckIfConnectedAndReady, so the alive handshake can
        /// still be read while the device is connected but not ready.
        /// </summary>
        public virtual Result GetAliveHandshakingState(out HandshakingState theHandshakingState) {

            // Stays ErrorGeneral only if no branch below assigns a result.
            Result theResult = Result.ErrorGeneral;
            // The out value starts at NoHandshaking, so callers get it whenever Shuttle is not
            // reached or an exception is thrown.
            theHandshakingState = HandshakingState.NoHandshaking;

            // The try also covers Begin, the connection check and End, so an exception from any of
            // them, not only from Shuttle, is turned into ClientConnectionLost by the catch below.
            try {
                // Begin receives this method's own resource key, 0001. The other wrappers in this
                // class use 0002 through 0037, in the order they appear, and
                // SetCallingAssemblyName uses 0038 as a settings key rather than a log key.
                UtilityLastMethod.Begin(Resources.CLIENT_CLIENTDEVICEPLC_0001);

                // When this check fails, Shuttle is never touched and the out value keeps
                // NoHandshaking.
                if (CheckIfConnected()) {
                    // When Shuttle must be reached from another thread, the call is marshalled
                    // through Invoke. An out parameter cannot pass through Invoke, so it travels
                    // in the argument array instead.
                    if (Shuttle.InvokeRequired) {
                        // The array length must equal the delegate's parameter count. Slot 0
                        // receives the out value after Invoke returns.
                        object[] args = new object[1] { theHandshakingState };
                        // Invoke runs the delegate on the thread that owns Shuttle and waits for
                        // it to finish. Its boxed return value is cast back to Result. If Shuttle
                        // throws on that thread, Invoke rethrows the exception here and the catch
                        // below handles it.
                        theResult = (Result)Shuttle.Invoke(new GetAliveHandshakingStateDelegate(Shuttle.GetAliveHandshakingState), args);
                        // Reads the out value back from slot 0. If the delegate's parameter order
                        // changes, this index must change with it.
                        theHandshakingState = (HandshakingState)args[0];
                    } else {
                        // On Shuttle's own thread no marshalling is needed, and the out value is
                        // written straight into theHandshakingState.
                        theResult = Shuttle.GetAliveHandshakingState(out theHandshakingState);
                    }
                } else {
                    // Not connected: the method reports ErrorNotConnected, and the out value stays
                    // NoHandshaking.
                    theResult = Result.ErrorNotConnected;
                }

                // End is skipped when an exception is thrown, so the log then holds a Begin with
                // no matching End.
                UtilityLastMethod.End(theResult);
            } catch (Exception ex) {
                // Builds the dialog text from the exception's source, stack trace and message, in
                // the order the EXCEPTION_MESSAGE format expects.
                String exceptionMessage = String.Format(Resources.EXCEPTION_MESSAGE, ex.Source, ex.StackTrace, ex.Message);
                // MessageBox.Show blocks the calling thread until the user closes the dialog.
                MessageBox.Show(exceptionMessage, Resources.ERROR_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Error);

                // Every exception is reported as a lost connection, whatever its cause.
                theResult = Result.ClientConnectionLost;
            }
            // By this point theResult is Shuttle's own result, ErrorNotConnected, or
            // ClientConnectionLost after an exception.
            return theResult;
        }

        /// <summary>
        /// Sends the new state on the calling thread, with no InvokeRequired check, and only when
        /// the device is connected and ready. Compare SetAliveHandshakingState, which needs only a
        /// connection.
        /// </summary>
        public virtual Result SetPLCState(PLCState theState) {
            Result theResult = Result.ErrorGeneral;

            try {
                UtilityLastMethod.Begin(Resources.CLIENT_CLIENTDEVICEPLC_0002);

                // Setting the PLC state needs the device to be connected and ready. When it is
                // connected but not ready, this returns ErrorNotConnected as well.
                if (CheckIfConnectedAndReady()) {
                    // Shuttle's Result goes back to the caller unchanged. This wrapper neither
                    // interprets nor retries it.
                    theResult = Shuttle.SetPLCState(theState);
                } else {
                    theResult = Result.ErrorNotConnected;
                }

                // End records the final result on the normal path only. After an exception, the
                // catch sets ClientConnectionLost without calling End.
                UtilityLastMethod.End(theResult);
            } catch (Exception ex) {
                String exceptionMessage = String.Format(Resources.EXCEPTION_MESSAGE, ex.Source, ex.StackTrace, ex.Message);
                MessageBox.Show(exceptionMessage, Resources.ERROR_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Error);

                // The specific exception is visible only in the dialog. The caller sees the same
                // ClientConnectionLost for a lost link, a bad argument or any other failure.
                theResult = Result.ClientConnectionLost;
            }
            return theResult;
        }

        /// <summary>
        /// Reads the state of the cover chosen by theCoverNo, which goes to Shuttle without a range
        /// check here. Like GetAliveHandshakingState, it needs only a connection, not readiness.
        /// </summary>
        public virtual Result GetCoverState(int theCoverNo, out CoverState theState) {

            Result theResult = Result.ErrorGeneral;
            // Undefined is what callers get when Shuttle is not reached or an exception is thrown.
            theState = CoverState.Undefined;

            try {
                UtilityLastMethod.Begin(Resources.CLIENT_CLIENTDEVICEPLC_0003);

                if (CheckIfConnected()) {
                    if (Shuttle.InvokeRequired) {
                        // Slot 0 carries the cover number in, and slot 1 receives the out state.
                        object[] args = new object[2] { theCoverNo, theState };
                        // The array goes in as { theCoverNo, Undefined }. After the call, slot 1
                        // holds the state Shuttle wrote to its out parameter, and slot 0 is left
                        // as it was.
                        theResult = (Result)Shuttle.Invoke(new GetCoverStateDelegate(Shuttle.GetCoverState), args);
                        // Slot 1 must stay in step with the position of the out parameter in
                        // GetCoverStateDelegate.
                        theState = (CoverState)args[1];
                    } else {
                        // The direct path fills theState in place, so it needs no index
                        // bookkeeping.
                        theResult = Shuttle.GetCoverState(theCoverNo, out theState);
                    }
                } else {
                    // Not connected: the method returns ErrorNotConnected with theState still
                    // Undefined.
                    theResult = Result.ErrorNotConnected;
                }

                UtilityLastMethod.End(theResult);
            } catch (Exception ex) {
                String exceptionMessage = String.Format(Resources.EXCEPTION_MESSAGE, ex.Source, ex.StackTrace, ex.Message);
                MessageBox.Show(exceptionMessage, Resources.ERROR_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Error);

                theResult = Result.ClientConnectionLost;
            }
            return theResult;
        }

        /// <summary>
        /// The outcome depends on the device's condition. Ready: the mode is read from Shuttle.
        /// Connected but not ready: the result is ErrorGeneral with Off, and Shuttle is not called.
        /// Not connected: the result is ErrorNotConnected with Undefined.
        /// </summary>
        public virtual Result GetDebugMode(out DebugMode theDebugMode) {

            Result theResult = Result.ErrorGeneral;
            theDebugMode = DebugMode.Undefined;

            try {
                UtilityLastMethod.Begin(Resources.CLIENT_CLIENTDEVICEPLC_0004);

                // Debug mode is read from the device only when it is ready. The next branch covers
                // the case where it is connected but not ready.
                if (CheckIfConnectedAndReady()) {
                    // This is the same marshalling as GetAliveHandshakingState. The one-slot array
                    // carries the out value in and back.
                    if (Shuttle.InvokeRequired) {
                        object[] args = new object[1] { theDebugMode };
                        // The delegate type must match Shuttle.GetDebugMode's signature, one out
                        // DebugMode returning Result, or constructing it fails.
                        theResult = (Result)Shuttle.Invoke(new GetDebugModeDelegate(Shuttle.GetDebugMode), args);
                        // Reads the mode back from slot 0. The cast unboxes, so the object in the
                        // slot must be a DebugMode.
                        theDebugMode = (DebugMode)args[0];
                    } else {
                        // When called on Shuttle's thread, the out value is written directly into
                        // theDebugMode.
                        theResult = Shuttle.GetDebugMode(out theDebugMode);
                    }
                } else if (CheckIfConnected()) {
                    // theResult keeps its initial value in this branch.
                    theDebugMode = DebugMode.Off;
                } else {
                    // Only this branch turns the missing connection into ErrorNotConnected. The
                    // readiness check above failing alone does not.
                    theResult = Result.ErrorNotConnected;
                    // Sets Undefined again so that the not-connected case always reports
                    // Undefined, whatever happened earlier in this method.
                    theDebugMode = DebugMode.Undefined;
                }

                // In the connected-but-not-ready case, End logs ErrorGeneral, because that branch
                // never assigns theResult.
                UtilityLastMethod.End(theResult);
            } catch (Exception ex) {
                String exceptionMessage = String.Format(Resources.EXCEPTION_MESSAGE, ex.Source, ex.StackTrace, ex.Message);
                MessageBox.Show(exceptionMessage, Resources.ERROR_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Error);

                theResult = Result.ClientConnectionLost;
            }
            // A caller that gets ErrorGeneral together with Off knows the device was connected but
            // not ready.
            return theResult;
        }

        /// <summary>
        /// Ready: the state comes from Shuttle. Connected but not ready: the method reports Locked
        /// with ErrorGeneral and does not call Shuttle. Not connected: it reports
        /// ErrorNotConnected, and the state stays Undefined.
        /// </summary>
        public virtual Result GetEmergencyStopState(out EmergencyStopState theEmergencyStopState) {

            Result theResult = Result.ErrorGeneral;
            theEmergencyStopState = EmergencyStopState.Undefined;

            try {
                UtilityLastMethod.Begin(Resources.CLIENT_CLIENTDEVICEPLC_0005);

                if (CheckIfConnectedAndReady()) {
                    if (Shuttle.InvokeRequired) {
                        object[] args = new object[1] { theEmergencyStopState };
                        // Slot 0 starts as Undefined and holds Shuttle's out value after Invoke
                        // returns.
                        theResult = (Result)Shuttle.Invoke(new GetEmergencyStopStateDelegate(Shuttle.GetEmergencyStopState), args);
                        theEmergencyStopState = (EmergencyStopState)args[0];
                    } else {
                        theResult = Shuttle.GetEmergencyStopState(out theEmergencyStopState);
                    }
                } else if (CheckIfConnected()) {
                    // Locked is the value reported while the device is not ready, and it is chosen
                    // here rather than read. theResult stays ErrorGeneral, so the state alone does
                    // not show whether Shuttle was asked.
                    theEmergencyStopState = EmergencyStopState.Locked;
                } else {
                    // Unlike GetDebugMode, this branch leaves the out value alone. It is still
                    // Undefined from the start of the method.
                    theResult = Result.ErrorNotConnected;
                }

                UtilityLastMethod.End(theResult);
            } catch (Exception ex) {
                String exceptionMessage = String.Format(Resources.EXCEPTION_MESSAGE, ex.Source, ex.StackTrace, ex.Message);
                MessageBox.Show(exceptionMessage, Resources.ERROR_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Error);

                theResult = Result.ClientConnectionLost;
            }
            return theResult;
        }

        /// <summary>
        /// Ready: the state is read from Shuttle. Connected but not ready: the method returns
        /// ErrorGeneral with Stopped. Not connected: it returns ErrorNotConnected with Undefined.
        /// </summary>
        public virtual Result GetExecutionState(out ExecutionState theExecutionState) {

            Result theResult = Result.ErrorGeneral;
            theExecutionState = ExecutionState.Undefined;

            try {
                UtilityLastMethod.Begin(Resources.CLIENT_CLIENTDEVICEPLC_0006);

                if (CheckIfConnectedAndReady()) {
                    if (Shuttle.InvokeRequired) {
                        object[] args = new object[1] { theExecutionState };
                        // Slot 0 goes in as Undefined and comes back as the execution state from
                        // Shuttle.
                        theResult = (Result)Shuttle.Invoke(new GetExecutionStateDelegate(Shuttle.GetExecutionState), args);
                        theExecutionState = (ExecutionState)args[0];
                    } else {
                        theResult = Shuttle.GetExecutionState(out theExecutionState);
                    }
                } else if (CheckIfConnected()) {
                    // Without readiness, the execution is reported as Stopped without asking
                    // Shuttle, and the result stays ErrorGeneral.
                    theExecutionState = ExecutionState.Stopped;
                } else {
                    theResult = Result.ErrorNotConnected;
                }

                UtilityLastMethod.End(theResult);
            } catch (Exception ex) {
                String exceptionMessage = String.Format(Resources.EXCEPTION_MESSAGE, ex.Source, ex.StackTrace, ex.Message);
                MessageBox.Show(exceptionMessage, Resources.ERROR_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Error);

                theResult = Result.ClientConnectionLost;
            }
            return theResult;
        }

        /// <summary>
        /// This follows the same three-way pattern. Ready reads from Shuttle. Connected but not
        /// ready gives Stop with ErrorGeneral. Not connected gives Undefined with
        /// ErrorNotConnected.
        /// </summary>
        public virtual Result GetOperatingMode(out PLCOperatingMode theOperatingMode) {

            Result theResult = Result.ErrorGeneral;
            theOperatingMode = PLCOperatingMode.Undefined;

            try {
                UtilityLastMethod.Begin(Resources.CLIENT_CLIENTDEVICEPLC_0007);

                if (CheckIfConnectedAndReady()) {
                    if (Shuttle.InvokeRequired) {
                        object[] args = new object[1] { theOperatingMode };
                        // The out value travels in slot 0, as in the other one-parameter getters.
                        theResult = (Result)Shuttle.Invoke(new GetOperatingModeDelegate(Shuttle.GetOperatingMode), args);
                        theOperatingMode = (PLCOperatingMode)args[0];
                    } else {
                        theResult = Shuttle.GetOperatingMode(out theOperatingMode);
                    }
                } else if (CheckIfConnected()) {
                    // Stop is the mode reported while the device is not ready, and theResult stays
                    // ErrorGeneral. SetOperatingMode can still be sent in this condition because
                    // it needs only a connection.
                    theOperatingMode = PLCOperatingMode.Stop;
                } else {
                    theResult = Result.ErrorNotConnected;
                }

                UtilityLastMethod.End(theResult);
            } catch (Exception ex) {
                String exceptionMessage = String.Format(Resources.EXCEPTION_MESSAGE, ex.Source, ex.StackTrace, ex.Message);
                MessageBox.Show(exceptionMessage, Resources.ERROR_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Error);

                theResult = Result.ClientConnectionLost;
            }
            return theResult;
        }

        /// <summary>
        /// Returns the current step number from Shuttle. Callers see -1 together with
        /// ErrorNotConnected when the device is not connected or not ready.
        /// </summary>
        public virtual Result GetPLCStep(out Int32 thePLCStep) {

            Result theResult = Result.ErrorGeneral;
            // -1 is the step callers get when Shuttle is not reached.
            thePLCStep = -1;

            try {
                UtilityLastMethod.Begin(Resources.CLIENT_CLIENTDEVICEPLC_0008);

                // Unlike the state getters, this has no fallback for the connected-but-not-ready
                // case; that case returns ErrorNotConnected.
                if (CheckIfConnectedAndReady()) {
                    if (Shuttle.InvokeRequired) {
                        // Slot 0 starts as a boxed -1 and, after Invoke, holds the step Shuttle
                        // reported.
                        object[] args = new object[1] { thePLCStep };
                        theResult = (Result)Shuttle.Invoke(new GetPLCStepDelegate(Shuttle.GetPLCStep), args);
                        // The cast unboxes, so Shuttle's delegate must produce a boxed Int32
                        // exactly. A boxed value of another integer type would throw and end up as
                        // ClientConnectionLost.
                        thePLCStep = (Int32)args[0];
                    } else {
                        // The direct path assigns thePLCStep through the out parameter, with no
                        // boxing.
                        theResult = Shuttle.GetPLCStep(out thePLCStep);
                    }
                } else {
                    // When not ready, the step stays -1 and the result is ErrorNotConnected.
                    theResult = Result.ErrorNotConnected;
                }

                UtilityLastMethod.End(theResult);
            } catch (Exception ex) {
                String exceptionMessage = String.Format(Resources.EXCEPTION_MESSAGE, ex.Source, ex.StackTrace, ex.Message);
                MessageBox.Show(exceptionMessage, Resources.ERROR_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Error);

                theResult = Result.ClientConnectionLost;
            }
            return theResult;
        }

        /// <summary>
        /// Looks up the text for thePLCStep, which may be any Int32 and is not checked here. For
        /// example, a step number from GetPLCStep can be passed straight in.
        /// </summary>
        public virtual Result GetPLCStepDescription(Int32 thePLCStep, out string thePLCStepDescription) {

            Result theResult = Result.ErrorGeneral;
            // Starts as an empty string rather than null, so callers can use the description
            // without a null check on the error paths.
            thePLCStepDescription = string.Empty;

            try {
                UtilityLastMethod.Begin(Resources.CLIENT_CLIENTDEVICEPLC_0009);

                if (CheckIfConnectedAndReady()) {
                    if (Shuttle.InvokeRequired) {
                        // Slot 0 carries the step number in, and slot 1 receives the description.
                        object[] args = new object[2] { thePLCStep, thePLCStepDescription };
                        theResult = (Result)Shuttle.Invoke(new GetPLCStepDescriptionDelegate(Shuttle.GetPLCStepDescription), args);
                        // This is a reference cast, so if Shuttle leaves null in slot 1, the
                        // description becomes null despite the empty-string start.
                        thePLCStepDescription = (string)args[1];
                    } else {
                        // The direct path lets Shuttle assign the out string itself.
                        theResult = Shuttle.GetPLCStepDescription(thePLCStep, out thePLCStepDescription);
                    }
                } else {
                    // Without a connected and ready device, the description stays empty.
                    theResult = Result.ErrorNotConnected;
                }

                UtilityLastMethod.End(theResult);
            } catch (Exception ex) {
                String exceptionMessage = String.Format(Resources.EXCEPTION_MESSAGE, ex.Source, ex.StackTrace, ex.Message);
                MessageBox.Show(exceptionMessage, Resources.ERROR_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Error);

                theResult = Result.ClientConnectionLost;
            }
            return theResult;
        }

        /// <summary>
        /// Reads one I/O port. It does not marshal through Invoke; instead it runs Shuttle.GetPort
        /// on whichever thread calls it, and the lock on Shuttle keeps it from overlapping SetPort.
        /// </summary>
        public virtual Result GetPort(Int32 thePortNo, out IOPortState thePortState) {

            Result theResult = Result.ErrorGeneral;
            thePortState = IOPortState.Undefined;

            try {
                UtilityLastMethod.Begin(Resources.CLIENT_CLIENTDEVICEPLC_0010);

                // The port is read directly on the current thread, not through Invoke. Calls are
                // serialised by locking Shuttle instead.
                if (CheckIfConnectedAndReady()) {
                    // workaround, call shuttle only from one thread at a time
                    Monitor.Enter(Shuttle);
                    // The try must come right after Monitor.Enter so that Monitor.Exit runs even
                    // if GetPort throws. Otherwise the lock on Shuttle would stay held and every
                    // later port call would block.
                    try {
                        // If Shuttle throws here, the finally below releases the lock first, and
                        // then the outer catch reports ClientConnectionLost.
                        theResult = Shuttle.GetPort(thePortNo, out thePortState);
                    } finally {
                        // This releases the lock on every path out of the try, so a later GetPort
                        // or SetPort on another thread can proceed.
                        Monitor.Exit(Shuttle);
                    }
                } else {
                    // The lock is taken only after the readiness check, so a device that is not
                    // ready returns without any waiting.
                    theResult = Result.ErrorNotConnected;
                }

                UtilityLastMethod.End(theResult);
            } catch (Exception ex) {
                String exceptionMessage = String.Format(Resources.EXCEPTION_MESSAGE, ex.Source, ex.StackTrace, ex.Message);
                MessageBox.Show(exceptionMessage, Resources.ERROR_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Error);

                theResult = Result.ClientConnectionLost;
            }
            return theResult;
        }

        /// <summary>
        /// Reads a drive's current position in millimetres. theShuttleNo and theDriveNo pick the
        /// axis and go to Shuttle unchecked.
        /// </summary>
        public virtual Result GetPositionCurrent(Int32 theShuttleNo, Int32 theDriveNo, out double thePosition_mm) {

            Result theResult = Result.ErrorGeneral;
            // 0 is returned when Shuttle is not reached, so a 0 position alone does not show that
            // the query succeeded; check the result.
            thePosition_mm = 0;

            try {
                UtilityLastMethod.Begin(Resources.CLIENT_CLIENTDEVICEPLC_0011);

                // Needs only a connection, so the current position can be read while the device is
                // not ready.
                if (CheckIfConnected()) {
                    if (Shuttle.InvokeRequired) {
                        // Slot 0 carries the shuttle number, slot 1 the drive number, and slot 2
                        // receives the position in millimetres.
                        object[] args = new object[3] { theShuttleNo, theDriveNo, thePosition_mm };
                        // The array goes in as { theShuttleNo, theDriveNo, 0.0 }. Slot 2 is a
                        // boxed double because thePosition_mm is a double, even though it was set
                        // from the literal 0.
                        theResult = (Result)Shuttle.Invoke(new GetPositionCurrentDelegate(Shuttle.GetPositionCurrent), args);
                        // The unboxing cast to double matches the boxed type. Only slot 2 is read
                        // back; the two id slots are inputs only.
                        thePosition_mm = (double)args[2];
                    } else {
                        theResult = Shuttle.GetPositionCurrent(theShuttleNo, theDriveNo, out thePosition_mm);
                    }
                } else {
                    // The position stays 0 here, so 0 with ErrorNotConnected means the device was
                    // not connected, not that it is at position zero.
                    theResult = Result.ErrorNotConnected;
                }

                UtilityLastMethod.End(theResult);
            } catch (Exception ex) {
                String exceptionMessage = String.Format(Resources.EXCEPTION_MESSAGE, ex.Source, ex.StackTrace, ex.Message);
                MessageBox.Show(exceptionMessage, Resources.ERROR_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Error);

                theResult = Result.ClientConnectionLost;
            }
            return theResult;
        }

        /// <summary>
        /// Reads a drive's target position in millimetres. Unlike GetPositionCurrent, this needs
        /// the device to be connected and ready.
        /// </summary>
        public virtual Result GetPositionTarget(Int32 theShuttleNo, Int32 theDriveNo, out double thePosition_mm) {

            Result theResult = Result.ErrorGeneral;
            thePosition_mm = 0;

            try {
                UtilityLastMethod.Begin(Resources.CLIENT_CLIENTDEVICEPLC_0012);

                if (CheckIfConnectedAndReady()) {
                    if (Shuttle.InvokeRequired) {
                        // Slot 2 receives the target position in millimetres.
                        object[] args = new object[3] { theShuttleNo, theDriveNo, thePosition_mm };
                        theResult = (Result)Shuttle.Invoke(new GetPositionTargetDelegate(Shuttle.GetPositionTarget), args);
                        // As in GetPositionCurrent, slot 2 is unboxed as double.
                        thePosition_mm = (double)args[2];
                    } else {
                        theResult = Shuttle.GetPositionTarget(theShuttleNo, theDriveNo, out thePosition_mm);
                    }
                } else {
                    // This covers both not connected and connected-but-not-ready, with the
                    // position left at 0.
                    theResult = Result.ErrorNotConnected;
                }

                UtilityLastMethod.End(theResult);
            } catch (Exception ex) {
                String exceptionMessage = String.Format(Resources.EXCEPTION_MESSAGE, ex.Source, ex.StackTrace, ex.Message);
                MessageBox.Show(exceptionMessage, Resources.ERROR_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Error);

                theResult = Result.ClientConnectionLost;
            }
            return theResult;
        }

       /// <summary>
       /// Reads, in millimetres, the value Shuttle.GetMinPosition returns for the given shuttle and
       /// drive. It needs the device to be connected and ready.
       /// </summary>
       public virtual Result GetMinPosition(Int32 theShuttleNo,Int32 theDriveNo, out double theMinPosition_mm) {

            Result theResult = Result.ErrorGeneral;
            theMinPosition_mm = 0;

            try {
                UtilityLastMethod.Begin(Resources.CLIENT_CLIENTDEVICEPLC_0013);

                if (CheckIfConnectedAndReady()) {
                    if (Shuttle.InvokeRequired) {
                        // Slot 2 receives the minimum position in millimetres.
                        object[] args = new object[3] { theShuttleNo, theDriveNo, theMinPosition_mm };
                        theResult = (Result)Shuttle.Invoke(new GetMinPositionDelegate(Shuttle.GetMinPosition), args);
                        // Slot 2 holds the value Shuttle wrote. Slots 0 and 1 are the ids passed
                        // in.
                        theMinPosition_mm = (double)args[2];
                    } else {
                        // The direct path on Shuttle's own thread writes theMinPosition_mm through
                        // the out parameter.
                        theResult = Shuttle.GetMinPosition(theShuttleNo, theDriveNo, out theMinPosition_mm);
                    }
                } else {
                    // 0 with ErrorNotConnected is returned when the device is not ready or not
                    // connected.
                    theResult = Result.ErrorNotConnected;
                }

                UtilityLastMethod.End(theResult);
            } catch (Exception ex) {
                String exceptionMessage = String.Format(Resources.EXCEPTION_MESSAGE, ex.Source, ex.StackTrace, ex.Message);
                MessageBox.Show(exceptionMessage, Resources.ERROR_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Error);

                theResult = Result.ClientConnectionLost;
            }
            return theResult;
        }

        /// <summary>
        /// Reads, in millimetres, the value Shuttle.GetMaxPosition returns for the given shuttle
        /// and drive. It needs the device to be connected and ready.
        /// </summary>
        public virtual Result GetMaxPosition(Int32 theShuttleNo, Int32 theDriveNo, out double theMaxPosition_mm) {

            Result theResult = Result.ErrorGeneral;
            theMaxPosition_mm = 0;

            try {
                UtilityLastMethod.Begin(Resources.CLIENT_CLIENTDEVICEPLC_0014);

                if (CheckIfConnectedAndReady()) {
                    if (Shuttle.InvokeRequired) {
                        // Slot 2 receives the maximum position in millimetres.
                        object[] args = new object[3] { theShuttleNo, theDriveNo, theMaxPosition_mm };
                        theResult = (Result)Shuttle.Invoke(new GetMaxPositionDelegate(Shuttle.GetMaxPosition), args);
                        // Slot 2 is unboxed as double, matching the type it was boxed from.
                        theMaxPosition_mm = (double)args[2];
                    } else {
                        theResult = Shuttle.GetMaxPosition(theShuttleNo, theDriveNo, out theMaxPosition_mm);
                    }
                } else {
                    // The value stays 0 here, so callers must check the result before treating it
                    // as a limit.
                    theResult = Result.ErrorNotConnected;
                }

                UtilityLastMethod.End(theResult);
            } catch (Exception ex) {
                String exceptionMessage = String.Format(Resources.EXCEPTION_MESSAGE, ex.Source, ex.StackTrace, ex.Message);
                MessageBox.Show(exceptionMessage, Resources.ERROR_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Error);

                theResult = Result.ClientConnectionLost;
            }
            return theResult;
        }

        /// <summary>
        /// Ready: the quick-stop state is read from Shuttle. Connected but not ready: the method
        /// returns On with ErrorGeneral. Not connected: it returns Undefined with
        /// ErrorNotConnected.
        /// </summary>
        public virtual Result GetQuickStopState(Int32 theShuttleNo, Int32 theDriveNo, out QuickStopState theQuickStopState) {

            Result theResult = Result.ErrorGeneral;
            theQuickStopState = QuickStopState.Undefined;

            try {
                UtilityLastMethod.Begin(Resources.CLIENT_CLIENTDEVICEPLC_0015);

                if (CheckIfConnectedAndReady()) {
                    if (Shuttle.InvokeRequired) {
                        // Slot 2 receives the quick-stop state.
                        object[] args = new object[3] { theShuttleNo, theDriveNo, theQuickStopState };
                        // The array goes in as { theShuttleNo, theDriveNo, Undefined }, and slot 2
                        // comes back with Shuttle's state.
                        theResult = (Result)Shuttle.Invoke(new GetQuickStopStateDelegate(Shuttle.GetQuickStopState), args);
                        theQuickStopState = (QuickStopState)args[2];
                    } else {
                        theResult = Shuttle.GetQuickStopState(theShuttleNo, theDriveNo, out theQuickStopState);
                    }
                } else if (CheckIfConnected()) {
                    // While the device is not ready, every drive is reported as On, whatever ids
                    // were passed, and theResult stays ErrorGeneral.
                    theQuickStopState = QuickStopState.On;
                } else {
                    theResult = Result.ErrorNotConnected;
                }

                UtilityLastMethod.End(theResult);
            } catch (Exception ex) {
                String exceptionMessage = String.Format(Resources.EXCEPTION_MESSAGE, ex.Source, ex.StackTrace, ex.Message);
                MessageBox.Show(exceptionMessage, Resources.ERROR_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Error);

                theResult = Result.ClientConnectionLost;
            }
            return theResult;
        }

        /// <summary>
        /// Reads the configuration type, with NotConfigured as the default whenever Shuttle is not
        /// reached.
        /// </summary>
        public virtual Result GetSystemConfigurationType(out SystemConfigurationType theType) {

            Result theResult = Result.ErrorGeneral;
            // NotConnected is returned whenever Shuttle is not reached.
            theType = SystemConfigurationType.NotConfigured;

            try {
                UtilityLastMethod.Begin(Resources.CLIENT_CLIENTDEVICEPLC_0016);

                // Needs only a connection, so the configuration type can be read before the device
                // is ready.
                if (CheckIfConnected()) {
                    if (Shuttle.InvokeRequired) {
                        // Slot 0 receives the configuration type.
                        object[] args = new object[1] { theType };
                        theResult = (Result)Shuttle.Invoke(new GetSystemConfigurationTypeDelegate(Shuttle.GetSystemConfigurationType), args);
                        // Slot 0 starts as NotConfigured and holds Shuttle's value after the call.
                        theType = (SystemConfigurationType)args[0];
                    } else {
                        theResult = Shuttle.GetSystemConfigurationType(out theType);
                    }
                } else {
                    // Not connected: the method returns ErrorNotConnected with NotConfigured.
                    theResult = Result.ErrorNotConnected;
                }

                UtilityLastMethod.End(theResult);
            } catch (Exception ex) {
                String exceptionMessage = String.Format(Resources.EXCEPTION_MESSAGE, ex.Source, ex.StackTrace, ex.Message);
                MessageBox.Show(exceptionMessage, Resources.ERROR_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Error);

                theResult = Result.ClientConnectionLost;
            }
            return theResult;
        }

        /// <summary>
        /// Forwards the axis ids and theSyncMode to Shuttle on the calling thread. Any effect of
        /// theSyncMode on waiting is decided by Shuttle, not here.
        /// </summary>
        public virtual Result ReferenceAxis(Int32 theShuttleNo, Int32 theDriveNo, SyncMode theSyncMode) {
            Result theResult = Result.ErrorGeneral;

            try {
                UtilityLastMethod.Begin(Resources.CLIENT_CLIENTDEVICEPLC_0017);

                if (CheckIfConnectedAndReady()) {
                    // The ids go to Shuttle unchecked, and its Result is returned as is.
                    theResult = Shuttle.ReferenceAxis(theShuttleNo, theDriveNo, theSyncMode);
                } else {
                    theResult = Result.ErrorNotConnected;
                }

                UtilityLastMethod.End(theResult);
            } catch (Exception ex) {
                String exceptionMessage = String.Format(Resources.EXCEPTION_MESSAGE, ex.Source, ex.StackTrace, ex.Message);
                MessageBox.Show(exceptionMessage, Resources.ERROR_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Error);

                theResult = Result.ClientConnectionLost;
            }
            return theResult;
        }

        /// <summary>
        /// Clears one info code on Shuttle. It needs a connected and ready device, whereas SetInfo
        /// needs only a connection.
        /// </summary>
        public virtual Result ResetInfo(InfoCode theInfoCode) {
            Result theResult = Result.ErrorGeneral;

            try {
                UtilityLastMethod.Begin(Resources.CLIENT_CLIENTDEVICEPLC_0018);

                if (CheckIfConnectedAndReady()) {
                    // theInfoCode is forwarded unchanged.
                    theResult = Shuttle.ResetInfo(theInfoCode);
                } else {
                    theResult = Result.ErrorNotConnected;
                }

                UtilityLastMethod.End(theResult);
            } catch (Exception ex) {
                String exceptionMessage = String.Format(Resources.EXCEPTION_MESSAGE, ex.Source, ex.StackTrace, ex.Message);
                MessageBox.Show(exceptionMessage, Resources.ERROR_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Error);

                theResult = Result.ClientConnectionLost;
            }
            return theResult;
        }

        /// <summary>
        /// Sends the reset on the calling thread and returns Shuttle's result.
        /// </summary>
        public virtual Result ResetPLC() {
            Result theResult = Result.ErrorGeneral;

            try {
                UtilityLastMethod.Begin(Resources.CLIENT_CLIENTDEVICEPLC_0019);

                // Reset needs only a connection, so it can be sent while the device is not ready.
                if (CheckIfConnected()) {
                    // This uses the plain connection check, so a reset can be sent while the
                    // device is not ready.
                    theResult = Shuttle.ResetPLC();
                } else {
                    theResult = Result.ErrorNotConnected;
                }

                UtilityLastMethod.End(theResult);
            } catch (Exception ex) {
                String exceptionMessage = String.Format(Resources.EXCEPTION_MESSAGE, ex.Source, ex.StackTrace, ex.Message);
                MessageBox.Show(exceptionMessage, Resources.ERROR_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Error);

                theResult = Result.ClientConnectionLost;
            }
            return theResult;
        }

        /// <summary>
        /// Pairs with GetAliveHandshakingState. Both use only the connection check, so the
        /// handshake can be read and written in the same conditions.
        /// </summary>
        public virtual Result SetAliveHandshakingState(HandshakingState theHandshakingState) {
            Result theResult = Result.ErrorGeneral;

            try {
                UtilityLastMethod.Begin(Resources.CLIENT_CLIENTDEVICEPLC_0020);

                // Needs only a connection, so the alive handshake can be set while the device is
                // not ready.
                if (CheckIfConnected()) {
                    // The state is forwarded unchanged, and Shuttle's Result is returned.
                    theResult = Shuttle.SetAliveHandshakingState(theHandshakingState);
                } else {
                    theResult = Result.ErrorNotConnected;
                }

                UtilityLastMethod.End(theResult);
            } catch (Exception ex) {
                String exceptionMessage = String.Format(Resources.EXCEPTION_MESSAGE, ex.Source, ex.StackTrace, ex.Message);
                MessageBox.Show(exceptionMessage, Resources.ERROR_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Error);

                theResult = Result.ClientConnectionLost;
            }
            return theResult;
        }

        /// <summary>
        /// Needs a connected and ready device. Note that GetDebugMode reports Off without asking
        /// Shuttle while the device is not ready.
        /// </summary>
        public virtual Result SetDebugMode(DebugMode theDebugMode) {
            Result theResult = Result.ErrorGeneral;

            try {
                UtilityLastMethod.Begin(Resources.CLIENT_CLIENTDEVICEPLC_0021);

                if (CheckIfConnectedAndReady()) {
                    // Calls Shuttle on the calling thread, with no Invoke.
                    theResult = Shuttle.SetDebugMode(theDebugMode);
                } else {
                    theResult = Result.ErrorNotConnected;
                }

                UtilityLastMethod.End(theResult);
            } catch (Exception ex) {
                String exceptionMessage = String.Format(Resources.EXCEPTION_MESSAGE, ex.Source, ex.StackTrace, ex.Message);
                MessageBox.Show(exceptionMessage, Resources.ERROR_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Error);

                theResult = Result.ClientConnectionLost;
            }
            return theResult;
        }

        /// <summary>
        /// Changing the emergency stop state needs only a connection, while GetEmergencyStopState
        /// reads it only when the device is ready and otherwise reports Locked.
        /// </summary>
        public virtual Result SetEmergencyStopState(EmergencyStopState theEmergencyStopState) {
            Result theResult = Result.ErrorGeneral;

            try {
                UtilityLastMethod.Begin(Resources.CLIENT_CLIENTDEVICEPLC_0022);

                // Needs only a connection, so the emergency stop state can be changed while the
                // device is not ready.
                if (CheckIfConnected()) {
                    // The new state goes to Shuttle unchanged.
                    theResult = Shuttle.SetEmergencyStopState(theEmergencyStopState);
                } else {
                    theResult = Result.ErrorNotConnected;
                }

                UtilityLastMethod.End(theResult);
            } catch (Exception ex) {
                String exceptionMessage = String.Format(Resources.EXCEPTION_MESSAGE, ex.Source, ex.StackTrace, ex.Message);
                MessageBox.Show(exceptionMessage, Resources.ERROR_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Error);

                theResult = Result.ClientConnectionLost;
            }
            return theResult;
        }

        /// <summary>
        /// Needs a connected and ready device, like GetExecutionState's Shuttle path.
        /// </summary>
        public virtual Result SetExecutionState(ExecutionState theExecutionState) {
            Result theResult = Result.ErrorGeneral;

            try {
                UtilityLastMethod.Begin(Resources.CLIENT_CLIENTDEVICEPLC_0023);

                if (CheckIfConnectedAndReady()) {
                    // Runs on the calling thread, and Shuttle's result is returned unchanged.
                    theResult = Shuttle.SetExecutionState(theExecutionState);
                } else {
                    theResult = Result.ErrorNotConnected;
                }

                UtilityLastMethod.End(theResult);
            } catch (Exception ex) {
                String exceptionMessage = String.Format(Resources.EXCEPTION_MESSAGE, ex.Source, ex.StackTrace, ex.Message);
                MessageBox.Show(exceptionMessage, Resources.ERROR_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Error);

                theResult = Result.ClientConnectionLost;
            }
            return theResult;
        }

        /// <summary>
        /// Raises one info code on Shuttle. It needs only a connection, unlike ResetInfo.
        /// </summary>
        public virtual Result SetInfo(InfoCode theInfoCode) {
            Result theResult = Result.ErrorGeneral;

            try {
                UtilityLastMethod.Begin(Resources.CLIENT_CLIENTDEVICEPLC_0024);

                // Needs only a connection, so info can be set while the device is not ready.
                if (CheckIfConnected()) {
                    // theInfoCode is forwarded unchanged.
                    theResult = Shuttle.SetInfo(theInfoCode);
                } else {
                    theResult = Result.ErrorNotConnected;
                }

                UtilityLastMethod.End(theResult);
            } catch (Exception ex) {
                String exceptionMessage = String.Format(Resources.EXCEPTION_MESSAGE, ex.Source, ex.StackTrace, ex.Message);
                MessageBox.Show(exceptionMessage, Resources.ERROR_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Error);

                theResult = Result.ClientConnectionLost;
            }
            return theResult;
        }

        /// <summary>
        /// theIsEnabled is forwarded unchanged, and no state is kept here, so the current setting
        /// can only be known from Shuttle.
        /// </summary>
        public virtual Result SetLaserEnabled(bool theIsEnabled) {
            Result theResult = Result.ErrorGeneral;

            try {
                UtilityLastMethod.Begin(Resources.CLIENT_CLIENTDEVICEPLC_0025);

                // Needs only a connection, so the laser can be switched while the device is not
                // ready.
                if (CheckIfConnected()) {
                    theResult = Shuttle.SetLaserEnabled(theIsEnabled);
                } else {
                    theResult = Result.ErrorNotConnected;
                }

                UtilityLastMethod.End(theResult);
            } catch (Exception ex) {
                String exceptionMessage = String.Format(Resources.EXCEPTION_MESSAGE, ex.Source, ex.StackTrace, ex.Message);
                MessageBox.Show(exceptionMessage, Resources.ERROR_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Error);

                theResult = Result.ClientConnectionLost;
            }
            return theResult;
        }

        /// <summary>
        /// Asks Shuttle to move one step forward. It needs a connected and ready device, as do
        /// SetPLCStep and SetPreviousPLCStep.
        /// </summary>
        public virtual Result SetNextPLCStep() {
            Result theResult = Result.ErrorGeneral;

            try {
                UtilityLastMethod.Begin(Resources.CLIENT_CLIENTDEVICEPLC_0026);

                if (CheckIfConnectedAndReady()) {
                    // The call is made on the calling thread and returns Shuttle's result. This
                    // wrapper does not wait for the step to be reached; WaitPLCStepReached does
                    // that.
                    theResult = Shuttle.SetNextPLCStep();
                } else {
                    theResult = Result.ErrorNotConnected;
                }

                UtilityLastMethod.End(theResult);
            } catch (Exception ex) {
                String exceptionMessage = String.Format(Resources.EXCEPTION_MESSAGE, ex.Source, ex.StackTrace, ex.Message);
                MessageBox.Show(exceptionMessage, Resources.ERROR_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Error);

                theResult = Result.ClientConnectionLost;
            }
            return theResult;
        }

        /// <summary>
        /// Sends the operating mode with only the connection check. GetOperatingMode, by contrast,
        /// reports Stop instead of reading while the device is not ready.
        /// </summary>
        public virtual Result SetOperatingMode(PLCOperatingMode theOperatingMode) {
            Result theResult = Result.ErrorGeneral;

            try {
                UtilityLastMethod.Begin(Resources.CLIENT_CLIENTDEVICEPLC_0027);

                // Needs only a connection, so the operating mode can be changed while the device
                // is not ready.
                if (CheckIfConnected()) {
                    theResult = Shuttle.SetOperatingMode(theOperatingMode);
                } else {
                    theResult = Result.ErrorNotConnected;
                }

                UtilityLastMethod.End(theResult);
            } catch (Exception ex) {
                String exceptionMessage = String.Format(Resources.EXCEPTION_MESSAGE, ex.Source, ex.StackTrace, ex.Message);
                MessageBox.Show(exceptionMessage, Resources.ERROR_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Error);

                theResult = Result.ClientConnectionLost;
            }
            return theResult;
        }

        /// <summary>
        /// Jumps to thePLCStep, which is not range-checked here.
        /// </summary>
        public virtual Result SetPLCStep(Int32 thePLCStep) {
            Result theResult = Result.ErrorGeneral;

            try {
                UtilityLastMethod.Begin(Resources.CLIENT_CLIENTDEVICEPLC_0028);

                if (CheckIfConnectedAndReady()) {
                    // The step is forwarded unchanged, and Shuttle's Result is returned.
                    theResult = Shuttle.SetPLCStep(thePLCStep);
                } else {
                    theResult = Result.ErrorNotConnected;
                }

                UtilityLastMethod.End(theResult);
            } catch (Exception ex) {
                String exceptionMessage = String.Format(Resources.EXCEPTION_MESSAGE, ex.Source, ex.StackTrace, ex.Message);
                MessageBox.Show(exceptionMessage, Resources.ERROR_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Error);

                theResult = Result.ClientConnectionLost;
            }
            return theResult;
        }

        /// <summary>
        /// Writes one I/O port under the same lock as GetPort, on the calling thread.
        /// </summary>
        public virtual Result SetPort(Int32 thePortNo, IOPortState thePortState) {

            Result theResult = Result.ErrorGeneral;

            try {
                UtilityLastMethod.Begin(Resources.CLIENT_CLIENTDEVICEPLC_0029);

                // Writing a port needs only a connection, whereas reading one with GetPort needs
                // the device to be ready.
                if (CheckIfConnected()) {
                    // workaround, call shuttle only from one thread at a time
                    Monitor.Enter(Shuttle);
                    // Same lock as GetPort: the try after Monitor.Enter makes sure Monitor.Exit
                    // always runs, so reads and writes of ports never overlap.
                    try {
                        // thePortNo and thePortState go to Shuttle unchanged.
                        theResult = Shuttle.SetPort(thePortNo, thePortState);
                    } finally {
                        Monitor.Exit(Shuttle);
                    }
                } else {
                    // The lock is not taken when the device is not connected.
                    theResult = Result.ErrorNotConnected;
                }

                UtilityLastMethod.End(theResult);
            } catch (Exception ex) {
                String exceptionMessage = String.Format(Resources.EXCEPTION_MESSAGE, ex.Source, ex.StackTrace, ex.Message);
                MessageBox.Show(exceptionMessage, Resources.ERROR_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Error);

                theResult = Result.ClientConnectionLost;
            }
            return theResult;
        }

        /// <summary>
        /// Moves a drive to an absolute position. thePosition is passed unchanged, and this code
        /// applies no unit or bound to it.
        /// </summary>
        public virtual Result SetPositionAbs(Int32 theShuttleNo, Int32 theDriveNo, double thePosition, SyncMode theSyncMode) {
            Result theResult = Result.ErrorGeneral;

            try {
                UtilityLastMethod.Begin(Resources.CLIENT_CLIENTDEVICEPLC_0030);

                if (CheckIfConnectedAndReady()) {
                    // Runs on the calling thread, and Shuttle's Result is returned.
                    theResult = Shuttle.SetPositionAbs(theShuttleNo, theDriveNo, thePosition, theSyncMode);
                } else {
                    theResult = Result.ErrorNotConnected;
                }

                UtilityLastMethod.End(theResult);
            } catch (Exception ex) {
                String exceptionMessage = String.Format(Resources.EXCEPTION_MESSAGE, ex.Source, ex.StackTrace, ex.Message);
                MessageBox.Show(exceptionMessage, Resources.ERROR_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Error);

                theResult = Result.ClientConnectionLost;
            }
            return theResult;
        }

        /// <summary>
        /// Moves a drive by theStep relative to where it is. For example, a position of 10 and a
        /// step of 2.5 ask Shuttle for 12.5, with the sum left to Shuttle.
        /// </summary>
        public virtual Result SetPositionRel(Int32 theShuttleNo, Int32 theDriveNo, double theStep, SyncMode theSyncMode) {
            Result theResult = Result.ErrorGeneral;

            try {
                UtilityLastMethod.Begin(Resources.CLIENT_CLIENTDEVICEPLC_0031);

                if (CheckIfConnectedAndReady()) {
                    // Forwards theSyncMode with the ids and the step.
                    theResult = Shuttle.SetPositionRel(theShuttleNo, theDriveNo, theStep, theSyncMode);
                } else {
                    theResult = Result.ErrorNotConnected;
                }

                UtilityLastMethod.End(theResult);
            } catch (Exception ex) {
                String exceptionMessage = String.Format(Resources.EXCEPTION_MESSAGE, ex.Source, ex.StackTrace, ex.Message);
                MessageBox.Show(exceptionMessage, Resources.ERROR_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Error);

                theResult = Result.ClientConnectionLost;
            }
            return theResult;
        }

        /// <summary>
        /// Passes thePosition to Shuttle.SetPositionZero together with the ids. No value is derived
        /// here.
        /// </summary>
        public virtual Result SetPositionZero(Int32 theShuttleNo, Int32 theDriveNo, double thePosition) {
            Result theResult = Result.ErrorGeneral;

            try {
                UtilityLastMethod.Begin(Resources.CLIENT_CLIENTDEVICEPLC_0032);

                if (CheckIfConnectedAndReady()) {
                    theResult = Shuttle.SetPositionZero(theShuttleNo, theDriveNo, thePosition);
                } else {
                    theResult = Result.ErrorNotConnected;
                }

                UtilityLastMethod.End(theResult);
            } catch (Exception ex) {
                String exceptionMessage = String.Format(Resources.EXCEPTION_MESSAGE, ex.Source, ex.StackTrace, ex.Message);
                MessageBox.Show(exceptionMessage, Resources.ERROR_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Error);

                theResult = Result.ClientConnectionLost;
            }
            return theResult;
        }

        /// <summary>
        /// The counterpart of SetNextPLCStep. It needs a connected and ready device.
        /// </summary>
        public virtual Result SetPreviousPLCStep() {
            Result theResult = Result.ErrorGeneral;

            try {
                UtilityLastMethod.Begin(Resources.CLIENT_CLIENTDEVICEPLC_0033);

                if (CheckIfConnectedAndReady()) {
                    theResult = Shuttle.SetPreviousPLCStep();
                } else {
                    theResult = Result.ErrorNotConnected;
                }

                UtilityLastMethod.End(theResult);
            } catch (Exception ex) {
                String exceptionMessage = String.Format(Resources.EXCEPTION_MESSAGE, ex.Source, ex.StackTrace, ex.Message);
                MessageBox.Show(exceptionMessage, Resources.ERROR_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Error);

                theResult = Result.ClientConnectionLost;
            }
            return theResult;
        }

        /// <summary>
        /// Needs a connected and ready device. GetQuickStopState reports On without asking Shuttle
        /// while the device is not ready.
        /// </summary>
        public virtual Result SetQuickStopState(Int32 theShuttleNo, Int32 theDriveNo, QuickStopState theQuickStopState) {
            Result theResult = Result.ErrorGeneral;

            try {
                UtilityLastMethod.Begin(Resources.CLIENT_CLIENTDEVICEPLC_0034);

                if (CheckIfConnectedAndReady()) {
                    // The ids and the state go to Shuttle unchanged.
                    theResult = Shuttle.SetQuickStopState(theShuttleNo, theDriveNo, theQuickStopState);
                } else {
                    theResult = Result.ErrorNotConnected;
                }

                UtilityLastMethod.End(theResult);
            } catch (Exception ex) {
                String exceptionMessage = String.Format(Resources.EXCEPTION_MESSAGE, ex.Source, ex.StackTrace, ex.Message);
                MessageBox.Show(exceptionMessage, Resources.ERROR_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Error);

                theResult = Result.ClientConnectionLost;
            }
            return theResult;
        }

        /// <summary>
        /// Needs only a connection, like GetSystemConfigurationType, so the type can be read and
        /// set before the device is ready.
        /// </summary>
        public virtual Result SetSystemConfigurationType(SystemConfigurationType theType) {
            Result theResult = Result.ErrorGeneral;

            try {
                UtilityLastMethod.Begin(Resources.CLIENT_CLIENTDEVICEPLC_0035);

                // Needs only a connection, so the configuration type can be set before the device
                // is ready.
                if (CheckIfConnected()) {
                    theResult = Shuttle.SetSystemConfigurationType(theType);
                } else {
                    theResult = Result.ErrorNotConnected;
                }

                UtilityLastMethod.End(theResult);
            } catch (Exception ex) {
                String exceptionMessage = String.Format(Resources.EXCEPTION_MESSAGE, ex.Source, ex.StackTrace, ex.Message);
                MessageBox.Show(exceptionMessage, Resources.ERROR_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Error);

                theResult = Result.ClientConnectionLost;
            }
            return theResult;
        }

        /// <summary>
        /// Waits until Shuttle reports that thePLCStep has been reached or gives up, and returns
        /// Shuttle's result.
        /// </summary>
        public virtual Result WaitPLCStepReached(Int32 thePLCStep) {
            Result theResult = Result.ErrorGeneral;

            try {
                UtilityLastMethod.Begin(Resources.CLIENT_CLIENTDEVICEPLC_0036);

                if (CheckIfConnectedAndReady()) {
                    // Runs on the calling thread and returns only when Shuttle returns; a UI
                    // thread calling this stays blocked until then.
                    theResult = Shuttle.WaitPLCStepReached(thePLCStep);
                } else {
                    // This returns at once when the device is not connected and ready, without
                    // waiting.
                    theResult = Result.ErrorNotConnected;
                }

                UtilityLastMethod.End(theResult);
            } catch (Exception ex) {
                String exceptionMessage = String.Format(Resources.EXCEPTION_MESSAGE, ex.Source, ex.StackTrace, ex.Message);
                MessageBox.Show(exceptionMessage, Resources.ERROR_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Error);

                theResult = Result.ClientConnectionLost;
            }
            return theResult;
        }

        /// <summary>
        /// theTimeout_ms is in milliseconds and is passed to Shuttle unchanged.
        /// </summary>
        public virtual Result WaitTargetPositionReached(Int32 theShuttleNo, Int32 theDriveNo, Int32 theTimeout_ms) {
            // Waits for one drive, using a timeout given in milliseconds.
            Result theResult = Result.ErrorGeneral;

            try {
                UtilityLastMethod.Begin(Resources.CLIENT_CLIENTDEVICEPLC_0037);

                if (CheckIfConnectedAndReady()) {
                    // Runs on the calling thread until the target is reached or Shuttle gives up;
                    // a UI thread calling this stays blocked until then.
                    theResult = Shuttle.WaitTargetPositionReached(theShuttleNo, theDriveNo, theTimeout_ms);
                } else {
                    // This returns at once, without waiting, when the device is not connected and
                    // ready.
                    theResult = Result.ErrorNotConnected;
                }

                UtilityLastMethod.End(theResult);
            } catch (Exception ex) {
                String exceptionMessage = String.Format(Resources.EXCEPTION_MESSAGE, ex.Source, ex.StackTrace, ex.Message);
                MessageBox.Show(exceptionMessage, Resources.ERROR_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Error);

                theResult = Result.ClientConnectionLost;
            }
            return theResult;
        }

        /// <summary>
        /// Stores the name in the client settings under the CLIENT_CLIENTDEVICEPLC_0038 key. It is
        /// not logged or connection-checked like the device calls.
        /// </summary>
        protected void SetCallingAssemblyName(string Name) {
            // Writes straight to ClientSettings with no try/catch, so an exception from Set
            // reaches the caller rather than the error dialog.
            this.ClientSettings.Set(Resources.CLIENT_CLIENTDEVICEPLC_0038, Name);
        }
    }
}
