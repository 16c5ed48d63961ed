/*
 * Tracks a machine's operating state as a StateEnum and moves it in response to controller info
 * events, motion events and explicit calls. Every change goes through setState, which checks a
 * transition table built in the constructor and then raises StateLeft, StateChanged and
 * StateEntered in that order. Assigning Pritalio unhooks the previous controller, takes over the
 * controller's MotionIO, subscribes to both event sources and puts the machine in Off. MotionIO
 * error and emergency-stop events fill the shared ErrorDescription and drive the machine to Fault,
 * which ClearFault later tries to undo by clearing the controller error and returning to Idle.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Client;
using GALDELIO.Core.MotionIO;

using GALDELIO.Pritalio.Machines.StateControlling.Messages;
using GALDELIO.Pritalio.Machines.UI;

#pragma warning disable 1591

namespace GALDELIO.Pritalio.Machines.StateControlling
{
	/// <summary>
	/// Defines a simple state machine based on state enum, transition driven for states.
	/// </summary>
	[ComVisible(false)]
	public class StateMachine : IClientBase, IClient, ISettingsPersist, IClientDialog, IClientDeprecated
	{
		// Attributes
		private StateEnum m_State;
		/// <summary>
		/// Shared by three methods: setMotionIOErrorEvent fills it before entering Fault, setState
		/// reads it to build the Fault message, and ClearFault reads its source and code. It is
		/// created once in the constructor and then changed in place; only the ErrorDescription
		/// setter replaces it.
		/// </summary>
		private ErrorDescription m_Description;
		/// <summary>
		/// Assigning this through Pritalio also sets MotionIO and rewires events.
		/// </summary>
		private Machine.PritalioController m_Pritalio;
		/// <summary>
		/// Maps each state to the states it may move to. The constructor fills it so that every
		/// state can reach every other state but not itself, which makes setState ignore a request
		/// for the current state.
		/// </summary>
		private Dictionary<StateEnum, List<StateEnum>> m_Transitions;

		// Motion IO Related
		private EventHandler<InfoEventArgs> m_MotionIOEventHandler = null ;
		/// <summary>
		/// The handler fields are created once in connectToMotionIOEvents and kept, so
		/// disconnectMotionIOEvents unsubscribes with the same instances; a null field means that
		/// handler was never created.
		/// </summary>
		private EventHandler<PositionChangedEventArgs> m_MotionIOPosHandler = null ;
		private EventHandler<PositionChangingEventArgs> m_MotionIOPosChangingHandler = null ;
		private EventHandler<ItemValueChangedEventArgs> m_MotionIOItemValueHandler = null ;
		private EventHandler<TransactionFinishedEventArgs> m_MotionIOTransHandler = null ;
		/// <summary>
		/// Handler for the controller's PritalioControllerInfo event, created on the first
		/// connectPritalioEvents call and reused for every later controller.
		/// </summary>
		private EventHandler<InfoEventArgs> m_InfoEventArgsHandler = null ;

		/// <summary>
		/// Assigned only through the MotionIO setter, apart from the reset in the constructor, so
		/// its event subscriptions stay in step with the handler fields.
		/// </summary>
		private GALDELIOMotionIO m_MotionIO ;

		/// <summary>
		/// Gets the current state of the machine.
		/// </summary>
		public StateEnum CurrentState
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return this.m_State ; }
			// Derived classes can set the state directly; this bypasses the transition table and
			// raises none of the state events.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			protected set { this.m_State = value; }
		}

		/// <summary>
		/// The log Event.
		/// </summary>
		public event EventHandler<LogEventArgs> LogEvent ;

		/// <summary>
		/// Raises LogEvent with a plain text line; with no subscribers the message is dropped.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void fireLogEvent( string theMessage )
		{
			if (this.LogEvent != (EventHandler<LogEventArgs>)null)
				this.LogEvent((object) this, new LogEventArgs(theMessage));
		}

		/// <summary>
		/// Gets or sets the error description from machine.
		/// </summary>
		public ErrorDescription ErrorDescription
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return this.m_Description; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { this.m_Description = value; }
		}

		/// <summary>
		/// Gets or sets the pritalio device.
		/// </summary>
		public Machine.PritalioController Pritalio
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return this.m_Pritalio; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				// The old controller is unhooked before the field is overwritten, otherwise its
				// info handler would stay attached and keep driving this machine.
				this.disconnectPritalioEvents() ;
				this.m_Pritalio = value ;

				// MotionIO is replaced only when a controller is given. Assigning null to Pritalio
				// keeps the previous MotionIO and its event subscriptions.
				if ( this.m_Pritalio != null )this.MotionIO = this.m_Pritalio.MotionIO; 

				// Entering Off goes through setState, so if the machine is already Off no state
				// events are raised.
				if ( value != null )
				{
					this.connectPritalioEvents() ;
					this.setState( StateEnum.Off ) ;
				}
			}
		}

		/// <summary>
		/// Removes the info subscription from the current controller; does nothing if no controller
		/// is set or the handler was never created.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void disconnectPritalioEvents()
		{
			// we don't want these events anymore (again)
			if ( this.m_Pritalio != null && this.m_InfoEventArgsHandler != null ) 
				this.m_Pritalio.EventsAndMessages.PritalioControllerInfo -= this.m_InfoEventArgsHandler ;
		}
		
		/// <summary>
		/// Creates the info handler on first use and subscribes it to the current controller. The
		/// Pritalio setter calls this only after unhooking the previous controller, so reassigning
		/// the same controller does not attach the handler twice.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void connectPritalioEvents()
		{
			if ( this.m_InfoEventArgsHandler == null ) 
				this.m_InfoEventArgsHandler = new EventHandler<InfoEventArgs>( this.OnInfoEventHandler ) ;

			// the events
			if ( this.m_Pritalio != null )
				this.m_Pritalio.EventsAndMessages.PritalioControllerInfo += this.m_InfoEventArgsHandler ;
		}


		/// <summary>
		/// Maps controller info codes to states: 4 to Connecting, 5 to Idle, 6 to InitFailed; any
		/// other code leaves the state unchanged. Each target still passes through the transition
		/// table, so a code matching the current state raises nothing.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void OnInfoEventHandler(object theSender, InfoEventArgs theEventArgs)
		{
			int info = theEventArgs.InfoCode ;
			if ( info == 4 ) 
			{
				setState( StateEnum.Connecting) ;
				return ;
			}
			if ( info == 5 ) 
			{
				this.setState( StateEnum.Idle );
				return ;
			}
			if ( info == 6 ) 
			{
				this.setState( StateEnum.InitFailed) ;
				return ;
			}
		}
		#region public events

		/// <summary>
		/// The event when ever the current state changes.
		/// </summary>
		public event EventHandler<StateChangedEventArgs> StateChanged ;

		/// <summary>
		/// The event when ever a state is entered.
		/// </summary>
		public event EventHandler<StateEnteringEventArgs> StateEntered ;

		/// <summary>
		/// The event when ever a state is left.
		/// </summary>
		public event EventHandler<StateLeavingEventArgs> StateLeft ;

		#endregion public events
		#region public methods

		/// <summary>
		/// Starts in NotInitialized and builds the transition table from every value of StateEnum,
		/// so any enum value is reachable without listing it here.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public StateMachine()
		{
			this.m_State = StateEnum.NotInitialized ;
			OnStateChanged( new StateChangedEventArgs( StateEnum.Undefined, StateEnum.NotInitialized) ) ;
			
			this.m_Transitions = new Dictionary<StateEnum, List<StateEnum>>( ) ;

			// For an enum with n values each state gets a list of n-1 targets; with four values,
			// for instance, each list holds three entries.
			foreach ( StateEnum state in Enum.GetValues( typeof( StateEnum ) ) )
			{
				// from me to all possibles...
				if ( !this.m_Transitions.ContainsKey( state ) ) this.m_Transitions[ state ] = new List<StateEnum>( ) ;

				foreach ( StateEnum transState in Enum.GetValues( typeof(StateEnum) ) )
				{
					if ( transState == state ) continue ;
					this.m_Transitions[ state ].Add( transState ) ;
				}
			}

			// prepare;
			this.m_Description = new ErrorDescription();
			this.m_Pritalio = null;
			this.m_MotionIO = null;
		}

		/// <summary>
		/// Moves to theState if the table allows it and always returns true, whether or not the
		/// state changed, so callers cannot use the return value to detect a rejected or repeated
		/// transition. For Fault the event message is built from the current ErrorDescription:
		/// source MotionIO, code 42 and description "Error: 42" give "MotionIO(42)Error: 42". For
		/// any other state the message is empty.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool setState( StateEnum theState )
		{
			if ( !this.m_Transitions.ContainsKey( this.m_State ) ) return true ;
			if ( !this.m_Transitions[ this.m_State ].Contains( theState ) ) return true ;

			// save old state
			StateEnum oldState = this.m_State ;
			// create message
			System.Text.StringBuilder message = new System.Text.StringBuilder( "" ) ;
			// The description must already be filled at this point, which is why
			// setMotionIOErrorEvent writes it before calling setState.
			if ( theState == StateEnum.Fault )
			{
				message.Append( this.m_Description.ErrorSource.ToString() ) ;
				message.Append( "(" ) ;
				message.Append( this.m_Description.ErrorCode.ToString() ) ;
				message.Append( ")" ) ;
				message.Append( this.m_Description.Description ) ;
			}

			// fire events internal
			OnStateLeft( new StateLeavingEventArgs( oldState, theState ) ) ;
			// switch;
			this.m_State = theState;

			// StateLeft has already been raised while the old state was still current;
			// StateChanged and StateEntered follow after the switch and carry the same message.
			OnStateChanged( new StateChangedEventArgs( oldState, this.m_State, message.ToString() ) ) ;
			// fire event
			OnStateEntered( new StateEnteringEventArgs( oldState, this.m_State, message.ToString() ) );
			// done
			return true ;
		}

		/// <summary>
		/// The three raisers below invoke handlers synchronously on the caller's thread. A handler
		/// that calls setState therefore re-enters the machine before the outer call has raised its
		/// remaining events.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void OnStateLeft( StateLeavingEventArgs theEventArgs)
		{
			if(this.StateLeft != (EventHandler<StateLeavingEventArgs>)null)
				this.StateLeft((object) this, theEventArgs);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void OnStateChanged( StateChangedEventArgs theEventArgs)
		{
			if(this.StateChanged != (EventHandler<StateChangedEventArgs>)null)
				this.StateChanged((object) this, theEventArgs);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void OnStateEntered( StateEnteringEventArgs theEventArgs)
		{
			if(this.StateEntered != (EventHandler<StateEnteringEventArgs>)null)
				this.StateEntered((object) this, theEventArgs);
		}
		
		/// <summary>
		/// Tries to leave Fault by clearing the controller's last error. Any exception, including
		/// one caused by a missing MotionIO or controller, is shown through UIHelper instead of
		/// propagating. On every early return the state stays as it was.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void ClearFault()
		{
			string errMessage = "" ;
			Result errorResult ;
			int error_code ;

			// First branch: the machine is in Fault because of a MotionIO error. Here a failed
			// clear can be overridden by the user with a controller restart.
			if ( m_State == StateEnum.Fault && this.m_Description.ErrorSource == ErrorSources.MotionIO )
			{
				fireLogEvent( "Clear fault for error: " + this.m_Description.ErrorCode.ToString() ) ;
				try
				{
					// read Errors again.
					error_code = 0;
					// The error code is read back from the controller rather than taken from
					// m_Description, so the clear targets whatever error the controller reports
					// now.
					Result lastErrorResult = this.m_MotionIO.GetLastError( ref error_code ) ;
					errMessage = "" ;
					m_MotionIO.GetErrorDescription( error_code, ref errMessage ) ;

					fireLogEvent( "Clear Fault with MotionIO currently failed <M:" + error_code.ToString() + "> -> " + errMessage ) ;

					// If the error cannot be read, the method gives up and the machine stays in
					// Fault.
					if ( lastErrorResult != Result.NoError )
						return ;

					errorResult = this.m_MotionIO.ClearFault( error_code ) ;
					this.m_MotionIO.WaitExecutionFinished( 0 ) ;
					fireLogEvent( "Clear fault result: " + errorResult.ToString() ) ;

					if ( errorResult != Result.NoError )
					{
						// The dialog appears only when the controller refuses the clear. Answering
						// anything but Yes, or a failed RestartControl, leaves the machine in
						// Fault.
						DialogResult res = UIHelper.ShowServiceMessageBox( this.m_Pritalio.ApplicationMainForm, 
							"An unhandled error has occurred. You can try to clear the fault.\n" +
							"You should note the following information:\n\n - Hardware state when the error occured.\n" +
							" - The machine status lamp.\n\n" +
							"Are you sure you want to clear the fault now?", 
							"Clearing the fault is not possible!<Error State 1> ",
							MessageBoxButtons.YesNo,
							MessageBoxIcon.Question) ;

						if ( res != DialogResult.Yes )
							return ;

						if ( this.m_Pritalio.RestartControl() != Result.NoError )
							return ;
					}
					else
					{
						// After a successful clear, the controller cleans up using the code stored
						// in m_Description, which may differ from the error_code read above.
						if ( this.m_Pritalio.CleanUpAfterError( this.m_Description.ErrorCode ) != Result.NoError )
							return ;
					}
				
					// Reached only after a successful restart or a successful clean-up.
					this.setState( StateEnum.Idle );
				}
				catch(Exception ex)
				{
					UIHelper.ServiceExceptionMessage( this, ex, "" );
				}
			}
			else
			{
				// get error from controller, if error exists, clear it
				try
				{
					// Second branch, for any other state or error source. Nothing happens unless
					// the controller reports a non-zero error, and no dialog is offered if
					// clearing fails.
					error_code = 0;
					errorResult = this.m_MotionIO.GetLastError( ref error_code ) ;
					fireLogEvent( "Clear fault, last MotionIO error: " + error_code.ToString() ) ;

					if ( errorResult != Result.NoError )
						return ;
					if ( error_code == 0 )
						return ;

					errorResult = this.m_MotionIO.ClearFault( error_code ) ;
					this.m_MotionIO.WaitExecutionFinished( 0 ) ;

					if ( errorResult != Result.NoError )
						return ;

					// Idle is set only if the clean-up succeeds. It is set from whatever state the
					// machine is in, since every state except Idle may move to Idle.
					if ( this.m_Pritalio.CleanUpAfterError( this.m_Description.ErrorCode ) == Result.NoError )
						this.setState( StateEnum.Idle );
				}
				catch(Exception ex)
				{
					UIHelper.ServiceExceptionMessage( this, ex, "" );
				}
			}
		}

#endregion public methods
#region MotionIO Event Handling

		/// <summary>
		/// Set or get Motion IO. This creates the event handlers
		/// </summary>
		public GALDELIO.Core.MotionIO.GALDELIOMotionIO MotionIO 
		{
			// Unsubscribes from the previous MotionIO before replacing it, so events from the old
			// object no longer reach this machine; assigning null only unsubscribes.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set 
			{
				this.disconnectMotionIOEvents() ;
				this.m_MotionIO = value ;
				if ( value != null)
				{
					this.connectToMotionIOEvents() ;
				}
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return this.m_MotionIO ; }
		}
	
		/// <summary>
		/// Reports finished transactions to the user through the main form. It is ignored while no
		/// controller is assigned, because the form comes from the controller.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void m_MotionIO_GALDELIOMotionIO_TransactionFinished( object theSender, TransactionFinishedEventArgs theEventArgs )
		{
			if ( this.m_Pritalio == null ) return ;
			UIHelper.ShowServiceInfo( this.m_Pritalio.ApplicationMainForm, "Transaction finished with Id: " + theEventArgs.TransactionId ) ;
		} // m_MotionIO_GALDELIOMotionIO_TransactionFinished

		/// <summary>
		/// Only informs the user; it does not change the state.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void m_MotionIO_GALDELIOMotionIO_ItemValueChanged( object theSender, ItemValueChangedEventArgs theEventArgs )
		{
			if ( this.m_Pritalio == null ) return ;
			UIHelper.ShowServiceInfo( this.m_Pritalio.ApplicationMainForm, "UNHANDLED FUNCTION: Item value changed!" ) ;
		} // m_MotionIO_GALDELIOMotionIO_ItemValueChanged

		/// <summary>
		/// Any motion start marks the machine Busy unless it is in Fault, so later motion does not
		/// hide a fault. Example: Idle, then changing gives Busy, then changed gives Idle again;
		/// from Fault both events leave Fault in place.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void m_MotionIO_GALDELIOMotionIO_PositionChanging( object theSender, PositionChangingEventArgs theEventArgs )
		{
			if ( this.CurrentState != StateEnum.Fault ) this.setState( StateEnum.Busy ) ;
		} // m_MotionIO_GALDELIOMotionIO_PositionChanging

		/// <summary>
		/// Only a Busy machine returns to Idle, so a position change seen in Off, Fault or any
		/// other state leaves that state alone.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void m_MotionIO_GALDELIOMotionIO_PositionChanged( object theSender, PositionChangedEventArgs theEventArgs )
		{
			if ( this.CurrentState == StateEnum.Busy ) this.setState( StateEnum.Idle ) ;
		} // m_MotionIO_GALDELIOMotionIO_PositionChanged

		/// <summary>
		/// Every MotionIO info event is logged. Only errors and emergency stops whose masked code
		/// lies between 1 and 999 put the machine into Fault.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void m_MotionIO_GALDELIOMotionIO_EventTriggered( object theSender, InfoEventArgs theEventArgs )
		{
			// grab error and description
			int error = theEventArgs.InfoCode & 0x0000FFFF ;
			// The masked code is written back into the shared event args, so setMotionIOErrorEvent
			// and any handler running after this one see only the low 16 bits; for example
			// 0x00030007 becomes 7.
			theEventArgs.InfoCode = error ;

			fireLogEvent( "Machine State:" + error.ToString() + ", " + theEventArgs.InfoType.ToString() ) ;

			// get info type
			InfoType infoType = theEventArgs.InfoType ;

			// filter erros out
			if ( infoType != InfoType.Error && infoType != InfoType.EmergencyStop )
				return ;

			// Masked codes of 1000 and above are ignored. For example, 0x000103E8 masks to 1000
			// and leaves the state alone.
			if ( error >= 1000 ) return ;
			// invalid ( Emergency plung for example )
			if ( error == 0 ) return ;
				
			// fire information
			setMotionIOErrorEvent( theEventArgs ) ;
		} // m_MotionIO_GALDELIOMotionIO_EventTriggered

		/// <summary>
		/// Fills the shared description in place before entering Fault, because setState reads it
		/// to build the Fault message. An Error event with code 12 stores "Error: 12", code 12 and
		/// source MotionIO. If the machine is already in Fault, the description is still
		/// overwritten but no state events are raised.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void setMotionIOErrorEvent( InfoEventArgs theEventArgs )
		{
			// create Description
			string errorDescription = theEventArgs.InfoType.ToString() + ": " + theEventArgs.InfoCode.ToString() ;
			
			// setup error
			this.m_Description.Description = errorDescription ;
			this.m_Description.ErrorCode = theEventArgs.InfoCode ;
			this.m_Description.ErrorSource = ErrorSources.MotionIO ;

			// fire error to machine
			this.setState( StateEnum.Fault ) ;
		}

		/// <summary>
		/// Creates each of the five handlers on first use and subscribes all of them to m_MotionIO,
		/// which must be non-null. The MotionIO setter calls this only after a non-null assignment.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void connectToMotionIOEvents()
		{
			// the event handlers:
			if ( m_MotionIOEventHandler == null ) 
				m_MotionIOEventHandler = new EventHandler<InfoEventArgs>(this.m_MotionIO_GALDELIOMotionIO_EventTriggered);

			if ( m_MotionIOPosHandler == null ) 
				m_MotionIOPosHandler = new EventHandler<PositionChangedEventArgs>( this.m_MotionIO_GALDELIOMotionIO_PositionChanged );

			if ( m_MotionIOPosChangingHandler == null ) 
				m_MotionIOPosChangingHandler = new EventHandler<PositionChangingEventArgs>( this.m_MotionIO_GALDELIOMotionIO_PositionChanging ) ;

			if ( m_MotionIOItemValueHandler == null ) 
				m_MotionIOItemValueHandler = new EventHandler<ItemValueChangedEventArgs>( this.m_MotionIO_GALDELIOMotionIO_ItemValueChanged ) ;

			if ( m_MotionIOTransHandler == null ) 
				m_MotionIOTransHandler = new EventHandler<TransactionFinishedEventArgs>( this.m_MotionIO_GALDELIOMotionIO_TransactionFinished ) ;
		
			// the events
			this.m_MotionIO.OnMotionIOInfo			+= this.m_MotionIOEventHandler ;
			this.m_MotionIO.OnPositionChanged		+= this.m_MotionIOPosHandler ;
			this.m_MotionIO.OnPositionChanging		+= this.m_MotionIOPosChangingHandler ;
			this.m_MotionIO.OnItemValueChanged		+= this.m_MotionIOItemValueHandler ;
			this.m_MotionIO.OnTransactionFinished	+= this.m_MotionIOTransHandler ;
		}

		/// <summary>
		/// Reverses connectToMotionIOEvents. Handlers that were never created are skipped, and
		/// nothing happens when no MotionIO is set.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void disconnectMotionIOEvents()
		{
			if ( this.m_MotionIO == null ) return ;
			// we don't want these events anymore (again)
			if ( this.m_MotionIOEventHandler != null ) this.m_MotionIO.OnMotionIOInfo -= m_MotionIOEventHandler ;
			if ( this.m_MotionIOPosHandler != null ) this.m_MotionIO.OnPositionChanged -= m_MotionIOPosHandler ;
			if ( this.m_MotionIOPosChangingHandler != null ) this.m_MotionIO.OnPositionChanging -= m_MotionIOPosChangingHandler ;
			if ( this.m_MotionIOItemValueHandler != null ) this.m_MotionIO.OnItemValueChanged -= m_MotionIOItemValueHandler ;
			if ( this.m_MotionIOTransHandler != null ) this.m_MotionIO.OnTransactionFinished -= m_MotionIOTransHandler ;
		}
#endregion MotionIO Event Handling

#region Client Interface

		/// <summary>
		/// Calls from client framework. NA.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Result ExitClient()
		{
			// Moves to Undefined through the transition table, raising the usual state events
			// unless the machine is already Undefined.
			this.setState( StateEnum.Undefined ) ;
			return Result.NoError;
		}

		/// <summary>
		/// Calls from client framework. NA.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Result GetClientStatus(out int theStatus, out string theStatusText)
		{
			throw new System.Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// Calls from client framework. NA.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Result GetUserLevel(out UserLevel theUserLevel)
		{
			throw new System.Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// Calls from client framework. NA. 
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Result GetVersion(SubVersion theSubVersion, out string theVersion)
		{
			throw new System.Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// Calls from client framework. NA. 
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Result InitClient(ClientInitParameter theInitParameter)
		{
			throw new System.Exception("The method or operation is not implemented.");
		}
		/// <summary>
		/// Calls from client framework. NA.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Result LoadClientSettings(string theConfigFile)
		{
			throw new System.Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// The cient info event.
		/// </summary>
		public event EventHandler<InfoEventArgs> OnInfo ;

		/// <summary>
		/// Raises OnInfo synchronously for derived classes; with no subscribers the event args are
		/// discarded.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected void fireOnInfo(InfoEventArgs theEventArgs)
		{
			if(this.OnInfo != (EventHandler<InfoEventArgs>)null)
				this.OnInfo((object) this, theEventArgs);
		}

		/// <summary>
		/// Calls from client framework. NA. 
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Result SaveClientSettings(string theConfigFile)
		{
			throw new System.Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// Calls from client framework. NA. 
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Result SetUserLevel(UserLevel theUserLevel)
		{
			throw new System.Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// Calls from client framework. NA. 
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Result ShowDialog(GALDELIO.Core.Client.IContracts.Enumerations.ID.DialogID theDialogID, GALDELIO.Core.Client.IContracts.Enumerations.State.DialogState theDialogState)
		{
			throw new System.Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// Calls from client framework. NA. 
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Result GetDialogState(GALDELIO.Core.Client.IContracts.Enumerations.ID.DialogID theDialogID, out GALDELIO.Core.Client.IContracts.Enumerations.State.DialogState theDialogState)
		{
			throw new System.Exception("The method or operation is not implemented.");
		}

#endregion Client Interface
	}
}

#pragma warning restore 1591
