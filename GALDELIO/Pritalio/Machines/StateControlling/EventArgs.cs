using System;
using System.Runtime.InteropServices;

namespace GALDELIO.Pritalio.Machines.StateControlling
{
  /// <summary>
  /// Details of state change events
  /// </summary>
  [ComVisible(false)]
  public class StateChangedEventArgs : EventArgs
  {
    #region member variables
    /// <summary>
    /// old state
    /// </summary>
    protected StateEnum m_OldState;
    /// <summary>
    /// new state
    /// </summary>
    protected StateEnum m_NewState;
    /// <summary>
    /// description of the state change
    /// </summary>
    protected string m_Description;
    #endregion


    #region public accessors
    /// <summary>
    /// Get / Set the old state
    /// </summary>
    public StateEnum OldState
    {
      get { return m_OldState; }
      set { m_OldState = value; }
    }


    /// <summary>
    /// Get / Set the new state
    /// </summary>
    public StateEnum NewState
    {
      get { return m_NewState; }
      set { m_NewState = value; }
    }

    /// <summary>
    /// Get / Set the new state description
    /// </summary>
    public string Description
    {
      get { return m_Description; }
      set { m_Description = value; }
    } 
    #endregion


    #region creator
    /// <summary>
		/// Konstruktor, der alles loescht
		/// </summary>
    public StateChangedEventArgs()
    {
      m_OldState = StateEnum.Undefined;
      m_NewState = StateEnum.Undefined;
			// Description starts empty, not null, so handlers can use it without a null check
			// unless a caller later sets it to null.
			m_Description = "";
    }


		/// <summary>
		/// Konstruktor, der alles setzt
		/// </summary>
    public StateChangedEventArgs( StateEnum theOldState, StateEnum theNewState )
		{
			m_OldState = theOldState;
			m_NewState = theNewState;
			// Without a description argument the text stays empty rather than null.
			m_Description = "";
    }
    
    
		/// <summary>
		/// Konstruktor, der alles setzt
		/// </summary>
    public StateChangedEventArgs( StateEnum theOldState, StateEnum theNewState, string theDescription )
		{
			m_OldState = theOldState;
			m_NewState = theNewState;
			// The description is stored as passed; a null here reaches handlers as null.
			m_Description = theDescription;
    }
    #endregion
  }



  /// <summary>
  /// Encapsulates state changed event args indicating outgoing state transition
  /// </summary>
  [ComVisible(false)]
  public class StateLeavingEventArgs : StateChangedEventArgs
  {
    public StateLeavingEventArgs( StateEnum theOldState, StateEnum theNewState ) : base( theOldState, theNewState ) { }
  }



  /// <summary>
  /// Encapsulates state changed event args indicating incoming state transition
  /// </summary>
  [ComVisible(false)]
  public class StateEnteringEventArgs : StateChangedEventArgs
  {
    public StateEnteringEventArgs( StateEnum theOldState, StateEnum theNewState, string theDescription ) : base( theOldState, theNewState, theDescription ) { }
  }
}
