/*
 * Tracks a machine's operating state and moves it in response to controller info events and
 * motion-interface events, notifying subscribers of each change. Assigning a controller wires up
 * its info events and its motion interface's events, then forces the Off state. After that, info
 * codes drive Connecting, Idle or InitFailed, motion start and stop toggle Busy and Idle, and
 * triggered motion events with low codes fill the shared error description and enter Fault. Apart
 * from the constructor's initial value, state changes in this class go through setState, which
 * checks a transition table and fires the left, changed and entered events in that order.
 * ClearFault reads and clears the last motion error and returns to Idle when controller cleanup,
 * or a restart the user confirms, succeeds.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.ClientParameters;
using GALDELIO.Core.Client.IContracts.ClientParameters.Collections;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Machines.Pritalio.Properties;
using GALDELIO.Machines.Pritalio.UI;
using System.Windows.Forms;
using AxSyviZo;
using GALDELIO.Core.Client;

namespace GALDELIO.Machines.Pritalio.StateControlling {
    /// <summary>
    /// Represents the StateMachine and contains the main functionality for controlling state change requests.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class StateMachine : GALDELIO.Core.Client.IContracts.IClient {
        /// <summary>
        /// The current state.
        /// </summary>
        private StateEnum m_State;

        /// <summary>
        /// Gets the state the state machine is in.
        /// </summary>
        public StateEnum CurrentState {
            get => m_State;
            // Setting the state here bypasses both the transition table and the StateLeft,
            // StateChanged and StateEntered events.
            protected set => m_State = value;
        }

        /// <summary>
        /// Fired when a log message has to be sent
        /// </summary>
        public event EventHandler<LogEventArgs> LogEvent;


        /// <summary>
        /// Fires the log event.
        /// </summary>
        /// <param name="theMessage">The message.</param>
        private void fireLogEvent(String theMessage) {
            // The null check stops a message with no subscribers from raising a
            // NullReferenceException.
            if (LogEvent != null) {
                LogEvent(this, new LogEventArgs(theMessage));
            }
        }

        /// <summary>
        /// Backing store for <see cref="ErrorDescription"/>.
        /// </summary>
        private ErrorDescription m_Description;

        /// <summary>
        /// Gets/sets the error description.
        /// </summary>
        /// <remarks>
        /// This property is meaningful only if the <see cref="StateMachine.CurrentState"/> property returns the <see cref="StateEnum.Fault"/> state.
        /// </remarks>
        public ErrorDescription ErrorDescription {
            get {
                return m_Description;
            }
            set {
                // Replacing this object changes what setState reads when it builds the fault text
                // and what ClearFault reads for the error source and code.
                m_Description = value;
            }
        }

        /// <summary>
        /// Gets/sets a reference to the <see cref="Pritalio"/>.
        /// </summary>
        public Machine.PritalioController Pritalio {
            get {
                return m_Pritalio;
            }
            set {
                // Detaching from the old controller first means a replaced controller no longer
                // drives this state machine's states.
                disconnectPritalioEvents();

                m_Pritalio = value;

                if (m_Pritalio != null) {
                    // Assigning MotionIO also moves all motion event subscriptions to the
                    // controller's motion interface. When null is assigned, MotionIO and its
                    // subscriptions stay as they were.
                    MotionIO = m_Pritalio.MotionIO;
                }

                if (value != null) {

                    connectPritalioEvents();

                    // Each newly assigned controller restarts the state machine at Off. Because
                    // every state may move to every other state, this only does nothing when the
                    // state is already Off.
                    setState(StateEnum.Off);
                }
            }
        }

        /// <summary>
        /// Handler for the info events of the pritalio controller.
        /// </summary>
        private EventHandler<InfoEventArgs> m_InfoEventArgsHandler;

        private void disconnectPritalioEvents() {
            // Only the cached delegate is removed, so the subscription made by
            // connectPritalioEvents is the one that gets undone.
            if (m_Pritalio != null && m_InfoEventArgsHandler != null) {
                m_Pritalio.EventsAndMessages.PritalioControllerInfo -=
                    m_InfoEventArgsHandler;
            }

        }

        private void connectPritalioEvents() {
            if (m_InfoEventArgsHandler == null) {
                // The delegate is created once and kept in a field so that later connect and
                // disconnect calls add and remove the same instance.
                m_InfoEventArgsHandler =
                    new EventHandler<InfoEventArgs>(OnInfoEventHandler);
            }

            if (m_Pritalio != null) {
                m_Pritalio.EventsAndMessages.PritalioControllerInfo +=
                    m_InfoEventArgsHandler;
            }
        }

        private void OnInfoEventHandler(object theSender, InfoEventArgs theEventArgs) {
            // Only the three listed info codes change state. Any other code returns without
            // touching the state or firing events.
            switch (theEventArgs.InfoCode) {
                case 4:
                    setState(StateEnum.Connecting);
                    break;
                case 5:
                    setState(StateEnum.Idle);
                    break;
                case 6:
                    setState(StateEnum.InitFailed);
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// A reference to the pritalio object.
        /// </summary>
        private PritalioController m_Pritalio;

        /// <summary>
        /// Fired when the state has changed.
        /// </summary>
        public event EventHandler<StateChangedEventArgs> StateChanged;

        /// <summary>
        /// Fired when a state has been entered.
        /// </summary>
        public event EventHandler<StateEnteringEventArgs> StateEntered;

        /// <summary>
        /// Fired directly before leaving the current state.
        /// </summary>
        public event EventHandler<StateLeavingEventArgs> StateLeft;

        /// <summary>
        /// Initializes a new instance of the <see cref="StateMachine"/> class.
        /// </summary>
        public StateMachine() {

			m_Pritalio = null;
			m_MotionIO = null;
			// The initial state is stored directly rather than through setState, so no StateLeft
			// or StateEntered event accompanies it.
			m_State = StateEnum.NotInitialized;

			OnStateChanged( new StateChangedEventArgs( StateEnum.Undefined, StateEnum.NotInitialized ) );

			// The table maps each state to the states it may move to. The loops below let every
			// enum value move to every other value but never to itself, so calling setState with
			// the current state is a no-op.
			m_Transitions = new System.Collections.Generic.Dictionary<StateEnum, System.Collections.Generic.List<StateEnum>>();

			foreach( StateEnum state in Enum.GetValues( typeof( StateEnum ) ) ) {
				// The key check keeps the list from being recreated if Enum.GetValues returns a
				// value more than once.
				if( !m_Transitions.ContainsKey( state ) ) {
					m_Transitions[state] = new List<StateEnum>();
				}

				foreach( StateEnum possibleTargetState in Enum.GetValues( typeof( StateEnum ) ) ) {
					if( possibleTargetState != state ) {
						m_Transitions[state].Add( possibleTargetState );
					}
				}
			}

			// A fresh description ensures setState always has an object to read when a Fault
			// transition is requested before any error has been recorded.
			m_Description = new ErrorDescription();
        }

        /// <summary>
        /// Clean-up operations before the object is garbage collected.
        /// </summary>
        ~StateMachine() {
        }

        /// <summary>
        /// Tries to set the <see cref="StateMachine.CurrentState"/> to the specified <paramref name="theState"/>.
        /// </summary>
        /// <param name="theState">The requested state.</param>
        /// <returns>Always <c>true</c>.</returns>
        public bool setState(StateEnum theState) {

			// A request is ignored without events when the table has no entry allowing it. With
			// the table built in the constructor, that happens only when the requested state
			// equals the current one.
			if(m_Transitions.ContainsKey( m_State ) && m_Transitions[m_State].Contains(theState) ) {
				StateEnum tmp = m_State;
                StringBuilder builder = new StringBuilder("");
                // Only a Fault transition gets detail text, formatted as "source; code;
                // description". For example, a MotionIO error with code 18 and description "1;18"
                // gives "MotionIO; 18; 1;18". Other transitions carry an empty string.
                if (theState == StateEnum.Fault)
                {
                    builder.Append(m_Description.ErrorSource.ToString());
                    builder.Append("; ");
                    builder.Append(m_Description.ErrorCode.ToString());
                    builder.Append("; ");
                    builder.Append(m_Description.Description);
                }
			   // StateLeft fires while m_State still holds the old value, so its handlers still
			   // see the previous CurrentState. StateChanged and StateEntered fire after the
			   // update. A handler that calls setState from StateChanged runs a nested transition
			   // before the outer StateEntered fires.
			   OnStateLeft( new StateLeavingEventArgs( tmp, theState ) );
				m_State = theState;
				OnStateChanged( new StateChangedEventArgs( tmp, m_State, builder.ToString() ) );
				OnStateEntered( new StateEnteringEventArgs( tmp, m_State, builder.ToString() ) );
				
			}

			// The caller gets true whether or not the transition happened, so the return value
			// cannot tell whether a transition was rejected.
			return true;
        }


        /// <summary>
        /// Fires <see cref="StateLeft"/>.
        /// </summary>
        /// <param name="theEventArgs">The event arguments.</param>
        private void OnStateLeft(StateLeavingEventArgs theEventArgs) {
            if (StateLeft != null) {
                StateLeft(this, theEventArgs);
            }
        }

        /// <summary>
        /// Fires <see cref="StateChanged"/>.
        /// </summary>
        /// <param name="theEventArgs">The event arguments.</param>
        private void OnStateChanged(StateChangedEventArgs theEventArgs) {
            if (StateChanged != null) {
                StateChanged(this, theEventArgs);
            }
        }

        /// <summary>
        /// Fires <see cref="StateEntered"/>.
        /// </summary>
        /// <param name="theEventArgs">The event arguments.</param>
        private void OnStateEntered(StateEnteringEventArgs theEventArgs) {
            if (StateEntered != null) {
                StateEntered(this, theEventArgs);
            }
        }

        public void ClearFault() {

            // The controller-sourced branch clears whatever error id GetLastError reports and
            // offers a connection restart if clearing fails. The other branch, which also runs
            // when the state is not Fault, clears only a non-zero id and never prompts.
            if (m_State == StateEnum.Fault && m_Description.ErrorSource == ErrorSources.Controller) {
                fireLogEvent("Trying to clear error " + m_Description.ErrorCode.ToString());

                try {
                    int lastId = 0;
                    // A zero result from GetLastError is treated as success, and lastId then holds
                    // the error to clear. If MotionIO is null, the resulting exception is reported
                    // through the catch block below.
                    int result = MotionIO.GetLastError(ref lastId);

                    string rev = "";
                    MotionIO.GetErrorDescription(lastId, ref rev);
                    fireLogEvent("Last MotionIO Error: " + lastId.ToString() + " Description : " + rev);

                    if (result == 0) {
                        int clearResult = MotionIO.ClearError(lastId);

                        // Waiting for the interface to finish ensures the clear has completed
                        // before the controller cleanup runs.
                        MotionIO.WaitExecutionFinished(0);

                        fireLogEvent("MotionIO Error Cleared. Result:" + clearResult.ToString());

                        if (clearResult == 0) {
                            // The state returns to Idle only after both the clear and the
                            // controller cleanup succeed. Otherwise the machine stays in Fault.
                            if (m_Pritalio.CleanUpAfterError(m_Description.ErrorCode) == GALDELIO.Core.Client.IContracts.Enumerations.Result.Succeeded) {
                                setState(StateEnum.Idle);
                            }
                        } else {

                            DialogResult dialogResult = UIHelper.ShowServiceMessageBox(m_Pritalio.ApplicationMainForm, "Clear Error failed. Restart connection?",
                                                                               "Restart connection?",
                                                                               MessageBoxButtons.YesNo,
                                                                               MessageBoxIcon.Question);

                            // Because of short-circuit evaluation, RestartControl runs only if the
                            // user answers Yes. The state becomes Idle only if the restart reports
                            // Succeeded.
                            if (dialogResult == DialogResult.Yes && m_Pritalio.RestartControl() == GALDELIO.Core.Client.IContracts.Enumerations.Result.Succeeded) {
                                setState(StateEnum.Idle);
                            }
                        }
                    }

                } catch (Exception tmp) {
                    // Exceptions from the motion interface, the controller or the dialog are shown
                    // to the user instead of propagating, and the state stays unchanged.
                    UIHelper.ServiceExceptionMessage(this, tmp);
                }
            } else {
                try {
                    int id = 0;
                    int result = MotionIO.GetLastError(ref id);
                    fireLogEvent("Last MotionIO Error: " + id.ToString());

                    // An id of zero is skipped, so this branch calls ClearError only when the
                    // interface reports an actual error.
                    if (result == 0 && id != 0) {
                        int clearResult = MotionIO.ClearError(id);

                        MotionIO.WaitExecutionFinished(0);

                        if (clearResult == 0) {
                            // The cleanup still receives the stored ErrorCode even when the
                            // current error was not sourced from the controller.
                            if (m_Pritalio.CleanUpAfterError(m_Description.ErrorCode) == GALDELIO.Core.Client.IContracts.Enumerations.Result.Succeeded) {
                                setState(StateEnum.Idle);
                            }
                        }
                    }

                } catch (Exception tmp) {
                    UIHelper.ServiceExceptionMessage(this, tmp);
                }
            }
        }


        /// <summary>
        /// Backing store for <see cref="MotionIO"/>.
        /// </summary>
        private AxGALDELIOMotionIO m_MotionIO;

        /// <summary>
        /// Gets/sets the <see cref="AxGALDELIOMotionIO"/>.
        /// </summary>
        public AxGALDELIOMotionIO MotionIO {
            get {
                return m_MotionIO;
            }
            set {
                // The event handlers are detached from the old interface before the field is
                // overwritten, because afterwards the old reference is no longer held.
                disconnectMotionIOEvents();

                m_MotionIO = value;

                if (value != null) {
                    connectToMotionIOEvents();
                }
            }
        }

        private void m_MotionIO_GALDELIOMotionIO_TransactionFinished(object theSender,
            _DLPKFMotionIOEvents_GALDELIOMotionIO_TransactionFinishedEvent theEventArgs) {

            // Uses the controller's main form as the message owner, so this handler depends on
            // m_Pritalio being set.
            UIHelper.ShowServiceInfo(m_Pritalio.ApplicationMainForm, "Transaction finished event received. Id: " + theEventArgs.ulTransactionId);
        }

        private void m_MotionIO_GALDELIOMotionIO_ItemValueChanged(object theSender,
            _DLPKFMotionIOEvents_GALDELIOMotionIO_ItemValueChangedEvent theEventArgs) {

            UIHelper.ShowServiceInfo(m_Pritalio.ApplicationMainForm, "Item Value Changed event received.");
        }

        private void m_MotionIO_GALDELIOMotionIO_PositionChanging(object theSender,
            _DLPKFMotionIOEvents_GALDELIOMotionIO_PositionChangingEvent theEventArgs) {

            // A motion start marks the machine Busy unless it is in Fault, so that an error
            // already recorded is not overwritten by motion activity.
            if (CurrentState != StateEnum.Fault) {
                setState(StateEnum.Busy);
            }
        }

        private void m_MotionIO_GALDELIOMotionIO_PositionChanged(object theSender,
            _DLPKFMotionIOEvents_GALDELIOMotionIO_PositionChangedEvent theEventArgs) {

            // The state returns to Idle only from Busy, so Fault, Off and other states survive the
            // end of a motion.
            if (CurrentState == StateEnum.Busy) {
                setState(StateEnum.Idle);
            }
        }


        private _DLPKFMotionIOEvents_GALDELIOMotionIO_EventTriggeredEventHandler m_MotionIOEventHandler;
        private void m_MotionIO_GALDELIOMotionIO_EventTriggered(object theSender, _DLPKFMotionIOEvents_GALDELIOMotionIO_EventTriggeredEvent theEventArgs) {
            // Masking keeps only the low 16 bits. For example, 0x00030012 becomes 0x12, which is
            // 18. The masked value is written back into the event args so that
            // setMotionIOErrorEvent stores the cleaned code.
            int cleanedEventCode = theEventArgs.lEventCode & 65535; // 0xFFFF
            theEventArgs.lEventCode = cleanedEventCode;
            fireLogEvent("Event Triggered event received." + cleanedEventCode.ToString() + ";" + theEventArgs.lEventType.ToString());
            // Type 1 raises Fault for codes 0 through 999. Type 0 raises Fault for codes 1 through
            // 999. Every other type, and codes of 1000 and above, are only logged.
            switch (theEventArgs.lEventType) {
                case 1:
                    if (cleanedEventCode < 1000) {
                        setMotionIOErrorEvent(theEventArgs);
                    }
                    break;
                case 0:
                    if (cleanedEventCode < 1000 && cleanedEventCode != 0) {
                        setMotionIOErrorEvent(theEventArgs);
                    }
                    break;
            }
        }
        private void setMotionIOErrorEvent(_DLPKFMotionIOEvents_GALDELIOMotionIO_EventTriggeredEvent theEventArgs) {
            // The description is filled in before setState because setState reads it to build the
            // Fault detail text. Each triggered error overwrites the previous one.
            m_Description.ErrorCode = theEventArgs.lEventCode;
            m_Description.ErrorSource = ErrorSources.MotionIO;
            m_Description.Description = theEventArgs.lEventType.ToString() + ";" + theEventArgs.lEventCode.ToString();
            setState(StateEnum.Fault);
        }

        /// <summary>
        /// These cached delegates work like m_MotionIOEventHandler: each is created once so that
        /// disconnectMotionIOEvents removes the exact instance that was added.
        /// </summary>
        private _DLPKFMotionIOEvents_GALDELIOMotionIO_PositionChangedEventHandler m_MotionIOPosHandler;

        private _DLPKFMotionIOEvents_GALDELIOMotionIO_PositionChangingEventHandler m_MotionIOPosChangingHandler;

        private _DLPKFMotionIOEvents_GALDELIOMotionIO_ItemValueChangedEventHandler m_MotionIOItemValueHandler;

        private _DLPKFMotionIOEvents_GALDELIOMotionIO_TransactionFinishedEventHandler m_MotionIOTransHandler;


        /// <summary>
        /// Connects to the MotionIO events.
        /// </summary>
        private void connectToMotionIOEvents() {
            // Each handler is created only the first time it is needed. It is then added to the
            // current interface, so reconnecting after a swap reuses the same delegates.
            if (m_MotionIOEventHandler == null) {
                m_MotionIOEventHandler = new _DLPKFMotionIOEvents_GALDELIOMotionIO_EventTriggeredEventHandler(m_MotionIO_GALDELIOMotionIO_EventTriggered);
            }
            m_MotionIO.GALDELIOMotionIO_EventTriggered += m_MotionIOEventHandler;
            if (m_MotionIOPosHandler == null) {
                m_MotionIOPosHandler = new _DLPKFMotionIOEvents_GALDELIOMotionIO_PositionChangedEventHandler(m_MotionIO_GALDELIOMotionIO_PositionChanged);
            }
            m_MotionIO.GALDELIOMotionIO_PositionChanged += m_MotionIOPosHandler;
            if (m_MotionIOPosChangingHandler == null) {
                m_MotionIOPosChangingHandler =
                    new _DLPKFMotionIOEvents_GALDELIOMotionIO_PositionChangingEventHandler(
                        m_MotionIO_GALDELIOMotionIO_PositionChanging);
            }
            m_MotionIO.GALDELIOMotionIO_PositionChanging +=
                m_MotionIOPosChangingHandler;
            if (m_MotionIOItemValueHandler == null) {
                m_MotionIOItemValueHandler =
                    new _DLPKFMotionIOEvents_GALDELIOMotionIO_ItemValueChangedEventHandler(
                        m_MotionIO_GALDELIOMotionIO_ItemValueChanged);
            }
            m_MotionIO.GALDELIOMotionIO_ItemValueChanged +=
                m_MotionIOItemValueHandler;
            if (m_MotionIOTransHandler == null) {

                m_MotionIOTransHandler =
                    new _DLPKFMotionIOEvents_GALDELIOMotionIO_TransactionFinishedEventHandler
                        (
                        m_MotionIO_GALDELIOMotionIO_TransactionFinished);
            }
            m_MotionIO.GALDELIOMotionIO_TransactionFinished +=
                m_MotionIOTransHandler;
        }

        /// <summary>
        /// Disconnects from the axGALDELIOMotionIO events.
        /// </summary>
        private void disconnectMotionIOEvents() {
            // With no interface assigned there is nothing to detach. Each removal below is guarded
            // so that only handlers created by connectToMotionIOEvents are removed.
            if (m_MotionIO == null) {
                return;
            }
            if (m_MotionIOEventHandler != null) {
                m_MotionIO.GALDELIOMotionIO_EventTriggered -= m_MotionIOEventHandler;
            }
            if (m_MotionIOPosHandler != null) {
                m_MotionIO.GALDELIOMotionIO_PositionChanged -= m_MotionIOPosHandler;
            }
            if (m_MotionIOPosChangingHandler != null) {
                m_MotionIO.GALDELIOMotionIO_PositionChanging -= m_MotionIOPosChangingHandler;
            }
            if (m_MotionIOItemValueHandler != null) {
                m_MotionIO.GALDELIOMotionIO_ItemValueChanged -= m_MotionIOItemValueHandler;
            }
            if (m_MotionIOTransHandler != null) {
                m_MotionIO.GALDELIOMotionIO_TransactionFinished -= m_MotionIOTransHandler;
            }
        }

        /// <summary>
        /// Backing store for the transitions.
        /// </summary>
        private Dictionary<StateEnum, List<StateEnum>> m_Transitions;

        public GALDELIO.Core.Client.IContracts.Enumerations.Result ExitClient() {
            // Moving to Undefined uses the normal transition path, so subscribers get the left,
            // changed and entered events unless the state is already Undefined. Succeeded is
            // returned in either case.
            setState(StateEnum.Undefined);
            return GALDELIO.Core.Client.IContracts.Enumerations.Result.Succeeded;
        }

        public GALDELIO.Core.Client.IContracts.Enumerations.Result GetClientStatus(out int theStatus,
                                                                                out string theStatusText) {
            throw new Exception("The method or operation is not implemented.");
        }

        public GALDELIO.Core.Client.IContracts.Enumerations.Result GetUserLevel(
            out GALDELIO.Core.Client.IContracts.Enumerations.UserLevel theUserLevel) {
            throw new Exception("The method or operation is not implemented.");
        }

        public GALDELIO.Core.Client.IContracts.Enumerations.Result GetVersion(
            GALDELIO.Core.Client.IContracts.Enumerations.SubVersion theSubVersion, out string theVersion) {
            throw new Exception("The method or operation is not implemented.");
        }

        public GALDELIO.Core.Client.IContracts.Enumerations.Result InitClient(
            GALDELIO.Core.Client.IContracts.ClientInitParameter theInitParameter) {
            throw new Exception("The method or operation is not implemented.");
        }

        public GALDELIO.Core.Client.IContracts.Enumerations.Result LoadClientSettings(string theConfigFile) {
            throw new Exception("The method or operation is not implemented.");
        }

        public event EventHandler<GALDELIO.Core.Client.InfoEventArgs> OnInfo;

        protected void fireOnInfo(InfoEventArgs theEventArgs) {
            // The null check means an info event with no subscribers is dropped without raising an
            // exception.
            if (OnInfo != null) {
                OnInfo(this, theEventArgs);
            }
        }

        public GALDELIO.Core.Client.IContracts.Enumerations.Result SaveClientSettings(string theConfigFile) {
            throw new Exception("The method or operation is not implemented.");
        }

        public GALDELIO.Core.Client.IContracts.Enumerations.Result SetUserLevel(
            GALDELIO.Core.Client.IContracts.Enumerations.UserLevel theUserLevel) {
            throw new Exception("The method or operation is not implemented.");
        }

        public GALDELIO.Core.Client.IContracts.Enumerations.Result ShowDialog(
            GALDELIO.Core.Client.IContracts.Enumerations.ID.DialogID theDialogID,
            GALDELIO.Core.Client.IContracts.Enumerations.State.DialogState theDialogState) {
            throw new Exception("The method or operation is not implemented.");
        }

        public GALDELIO.Core.Client.IContracts.Enumerations.Result GetDialogState(
            GALDELIO.Core.Client.IContracts.Enumerations.ID.DialogID theDialogID,
            out GALDELIO.Core.Client.IContracts.Enumerations.State.DialogState theDialogState) {
            throw new NotImplementedException();
        }
    }
}
