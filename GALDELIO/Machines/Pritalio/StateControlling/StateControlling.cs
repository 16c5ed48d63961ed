using System;
using System.ComponentModel;
using GALDELIO.Machines.Pritalio.ToolControlling;
using System.Runtime.InteropServices;

namespace GALDELIO.Machines.Pritalio.StateControlling
{
    #region Events
    /// <summary>
    /// Arguments for executing a method on state changed.
    /// It is necessary to create your own event handler.
    /// </summary>
    [ComVisible(false)]
    public class StateChangedEventArgs : EventArgs
    {
        #region Data
        /// <summary>
        /// Both states start as Undefined in the parameterless constructor.
        /// </summary>
        protected StateEnum m_OldState; // State before state change.
        protected StateEnum m_NewState; // Desired state.
        protected string m_Description; // Describes the change.
        #endregion

        #region Construction
        public StateChangedEventArgs()
        {
            m_OldState = StateEnum.Undefined;
            m_NewState = StateEnum.Undefined;
            // The description is set to an empty string rather than left null, so handlers can
            // read it without a null check.
            m_Description = "";
        }

        public StateChangedEventArgs(StateEnum theOldState, StateEnum theNewState)
        {
            m_OldState = theOldState;
            m_NewState = theNewState;
            m_Description = "";
        }

        public StateChangedEventArgs(StateEnum theOldState, StateEnum theNewState, string theDescription)
        {
            m_OldState = theOldState;
            m_NewState = theNewState;
            // The description is stored as given; a null passed here is not replaced with an empty
            // string.
            m_Description = theDescription;
        }
        #endregion

        #region Properties
        public StateEnum OldState
        {
            get { return m_OldState; }
            set { m_OldState = value; }
        }
        public StateEnum NewState
        {
            get { return m_NewState; }
            set { m_NewState = value; }
        }
        public string Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }
        #endregion
    }

    /// <summary>
    /// Event args for state change initiated 
    /// Arguments for executing a method on leaving state.
    /// It is necessary to create your own event handler.
    /// </summary>
    [ComVisible(false)]
    public class StateLeavingEventArgs : StateChangedEventArgs
    {
        /// <summary>
        /// These derived classes add no members of their own; they exist only so that handlers can
        /// tell leaving a state apart from entering one by the type of the arguments.
        /// </summary>
        public StateLeavingEventArgs(StateEnum theOldState, StateEnum theNewState) : base(theOldState, theNewState) { }
        public StateLeavingEventArgs() : base() { }
        public StateLeavingEventArgs(StateEnum theOldState, StateEnum theNewState, string theDescription) : base(theOldState, theNewState, theDescription) { }
    }
    /// <summary>
    /// Event args for state change initiated 
    /// Arguments for executing a method entering a state.
    /// It is necessary to create your own event handler.
    /// </summary>
    [ComVisible(false)]
    public class StateEnteringEventArgs : StateChangedEventArgs
    {
        public StateEnteringEventArgs() : base() { }
        public StateEnteringEventArgs(StateEnum theOldState, StateEnum theNewState) : base(theOldState, theNewState) { }
        public StateEnteringEventArgs(StateEnum theOldState, StateEnum theNewState, string theDescription) : base(theOldState, theNewState, theDescription) { }
    }


    #endregion
}
