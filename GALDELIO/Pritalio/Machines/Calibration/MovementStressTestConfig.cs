using System.Collections.Generic;


namespace GALDELIO.Pritalio.Machines.Calibration
{
  /// <summary>
  /// Class to configure the movement stress-test.
  /// </summary>
  internal class MovementStressTestConfig
  {
    /// <summary>
    /// Number of repetitions of the instruction list; no check is made, so zero or a negative value
    /// is stored as given.
    /// </summary>
    int m_NumberOfRounds;
    List<CommonMachineCommands> m_Instructions;

    /// <summary>
    /// Movement runs the instruction list; Milling also has a polygon that it can use.
    /// </summary>
    internal enum MovementStressTestType
    {
      Movement,
      Milling
    }
    MovementStressTestType m_StressTestType;

    /// <summary>
    /// May be null, for example when the test type needs no polygon; callers must check it before
    /// use.
    /// </summary>
    List<SimplePoint2D> m_MillingPolygon;
    
    //** Public ***********************************************************
    //**********************************************************************

    #region NumberOfRounds
    /// <summary>
    /// Get/Set the number of rounds.
    /// This is the number of times the instructions are repeated.
    /// </summary>
    public int NumberOfRounds
    {
      get
      {
        return this.m_NumberOfRounds;
      }
      set
      {
        this.m_NumberOfRounds = value;
      }
    }
    #endregion

    #region Instructions
    /// <summary>
    /// Get/Set the instructions to be stressed.
    /// </summary>
    public List<CommonMachineCommands> Instructions
    {
      get
      {
        // Returns the caller's list itself and not a copy, so later changes to it show up in this
        // configuration.
        return this.m_Instructions;
      }
      set
      {
        this.m_Instructions = value;
      }
    }
    #endregion

    #region StressTestType
    /// <summary>
    /// Gets/Sets the stress test type.
    /// </summary>
    public MovementStressTestType StressTestType
    {
      get
      {
        return this.m_StressTestType;
      }
      set
      {
        this.m_StressTestType = value;
      }
    }
    #endregion

    #region MillingPolygon
    /// <summary>
    /// Gets/Sets the milling polygon.
    /// </summary>
    public List<SimplePoint2D> MillingPolygon
    {
      get
      {
        return this.m_MillingPolygon;
      }
      // The reference is stored as given, so null and empty lists are accepted.
      set
      {
        this.m_MillingPolygon = value;
      }
    }
    #endregion

    #region SwitchOffCamera
    /// <summary>
    /// Gets/Sets if the camera should be switched off or on during the stress test.
    /// </summary>
    public bool SwitchOffCamera
    {
      get
      {
        return this.m_SwitchOffCamera;
      }
      set
      {
        this.m_SwitchOffCamera = value;
      }
    }
    #endregion


    //** Constructor ******************************************************
    //**********************************************************************

    #region MovementStressTestConfig
    /// <summary>
    /// Initializes a new instance of the <see cref="MovementStressTestConfig"/> class.
    /// </summary>
    /// <param name="theNumberOfRounds">The number of rounds.</param>
    /// <param name="theType">The stress test type.</param>
    /// <param name="theInstructions">The instructions.</param>
    /// <param name="theMillingPolygon">The milling polygon.</param>
    public MovementStressTestConfig(int theNumberOfRounds, MovementStressTestType theType, List<CommonMachineCommands> theInstructions, List<SimplePoint2D> theMillingPolygon)
    {
      // The lists are kept by reference, so changing them after construction also changes the
      // configuration.
      this.m_Instructions = theInstructions;
      this.m_NumberOfRounds = theNumberOfRounds;
      this.m_StressTestType = theType;
      this.m_MillingPolygon = theMillingPolygon;
      // The camera stays on by default; only setting SwitchOffCamera turns it off for the run.
      this.m_SwitchOffCamera = false;
    }
    #endregion



    //** Attributes *******************************************************
    //**********************************************************************

    bool m_SwitchOffCamera;
  }
}
