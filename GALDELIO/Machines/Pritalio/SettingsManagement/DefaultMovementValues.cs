using System;

using GALDELIO.Core.Client.IContracts.Enumerations.State;

namespace GALDELIO.Machines.Pritalio.SettingsManagement
{
  /// <summary>
  /// this class contains the "immutable" storage of basic machine values
  /// </summary>
  public class DefaultMovementValues
  {
    #region Fields

    /// <summary>acceleration</summary>
    private double m_AxisAccelerationXY_m_s;
    /// <summary>acceleration</summary>
    private double m_AxisAccelerationXY_PenDown_m_s;
    /// <summary>acceleration</summary>
    private double m_AxisAccelerationZ_m_s;
    /// <summary>default velocity if trajectory called</summary>
    private double m_JumpSpeedXY_mm_s;
    /// <summary>default velocity if trajectory with z axis called</summary>
    private double m_JumpSpeedZ_mm_s;
    /// <summary>default velocity if trajectory called</summary>
    private double m_TrajectoryVelocity_PenDown_mm_s;
    /// <summary>default velocity if trajectory with z axis called</summary>
    private double m_PenDownVelocity_mm_s;
    /// <summary>default velocity during drill tool change</summary>
    private double m_ToolExchangeVelocityXY_mm_s;
    /// <summary>default velocity during drill tool change</summary>
    private double m_ToolExchangeVelocityZ_mm_s;
    /// <summary>default velocity during milling depth adjustment</summary>
    private double m_MillingDepthAdjustingVelocityZ_mm_s;
    /// <summary>max velocity XY</summary>
    private double m_MaxVelocityXY_mm_s;
    /// <summary>min velocity XY</summary>
    private double m_MinVelocityXY_mm_s;
    /// <summary>max velocity Z</summary>
    private double m_MaxVelocityZ_mm_s;
    /// <summary>min velocity Z</summary>
    private double m_MinVelocityZ_mm_s;
    /// <summary>max acceleration XY</summary>
    private double m_MaxAccelerationXY_m_s_s;
    /// <summary>min acceleration XY</summary>
    private double m_MinAccelerationXY_m_s_s;
    /// <summary>max acceleration Z</summary>
    private double m_MaxAccelerationZ_m_s_s;
    /// <summary>min acceleration Z</summary>
    private double m_MinAccelerationZ_m_s_s;

    #endregion

    #region Constructors
    /// <summary>
    /// default constructor
    /// </summary>
    public DefaultMovementValues ()
    {
      // mandatory values
      this.m_AxisAccelerationXY_m_s = -1.0;
      // Every value starts at -1.0 so it reads as unset. limitValue never takes a non-positive
      // default and ignores a non-positive max, so with nothing configured a request passes
      // through unchanged except for the min clamp.
      this.m_AxisAccelerationXY_PenDown_m_s = -1.0;
      this.m_AxisAccelerationZ_m_s = -1.0;
      this.m_JumpSpeedXY_mm_s = -1.0;
      this.m_JumpSpeedZ_mm_s = -1.0;
      this.m_PenDownVelocity_mm_s = -1.0;
      this.m_TrajectoryVelocity_PenDown_mm_s = -1.0;
      this.m_ToolExchangeVelocityXY_mm_s = -1.0;
      this.m_ToolExchangeVelocityZ_mm_s = -1.0;
      this.m_MillingDepthAdjustingVelocityZ_mm_s = -1.0;
      this.m_MaxAccelerationXY_m_s_s = -1.0;
      this.m_MaxAccelerationZ_m_s_s = -1.0;
      this.m_MaxVelocityXY_mm_s = -1.0;
      this.m_MaxVelocityZ_mm_s = -1.0;
      this.m_MinAccelerationXY_m_s_s = -1.0;
      this.m_MinAccelerationZ_m_s_s = -1.0;
      this.m_MinVelocityXY_mm_s = -1.0;
      this.m_MinVelocityZ_mm_s = -1.0;
    }

    #endregion

    #region Methods
    //*************************************************************************

    /// <summary>
    /// checks the value for pen state and default variables, given limits from machine
    /// </summary>
    /// <param name="theValueToCheck"></param>
    /// <param name="thePenState"></param>
    /// <param name="theDefaultPenDown"></param>
    /// <param name="theDefaultPenUp"></param>
    /// <param name="theMinValue"></param>
    /// <param name="theMaxValue"></param>
    /// <returns></returns>
    private static double limitValue (double theValueToCheck, PenState thePenState, 
            double theDefaultPenDown, double theDefaultPenUp, 
            double theMinValue, double theMaxValue)
    {
      // check input
      double Tmp = theValueToCheck;
      // Zero or a negative request means "use the default for the current pen state". A positive
      // request is kept as given and only clamped below.
      if (0 >= Tmp)
      {
        // A default is used only when it is positive. If the matching default is still -1, the
        // non-positive request stays and only the min clamp can raise it.
        if ((PenState.Down == thePenState) && (0 < theDefaultPenDown))
        {
          Tmp = theDefaultPenDown;
        }
        else if ((PenState.Up == thePenState) && (0 < theDefaultPenUp))
        {
          Tmp = theDefaultPenUp;
        }
      }
      // A non-positive max counts as "no upper limit". Without this check the unset -1 would force
      // every result down to -1.
      if (0 < theMaxValue)
      {
        // Example: request 0, pen down, default 40, max 30 gives 30, because the default is
        // clamped by the max as well.
        Tmp = Math.Min (Tmp, theMaxValue);
      }
      // The min is applied after the max and always, so if min exceeds max the min wins. Example:
      // max 10, min 15 gives 15. An unset min of -1 lets a non-positive value through as it is.
      Tmp = Math.Max (Tmp, theMinValue);

      return Tmp;
    }


    /// <summary>
    /// limit value to default value and max value given by machine
    /// </summary>
    /// <param name="theValueToCheck_m_s_s">value to check</param>
    /// <param name="thePenState">pen state to check</param>
    /// <returns></returns>
    public double LimitAxisAccelerationXY (double theValueToCheck_m_s_s, PenState thePenState)
    {
      // XY acceleration uses a separate pen-down default and falls back to the general value when
      // the pen is up.
      return limitValue (theValueToCheck_m_s_s, thePenState,
              this.AxisAccelerationXY_PenDown_m_s, this.AxisAccelerationXY_m_s,
              this.MinAccelerationXY_m_s_s, this.MaxAccelerationXY_m_s_s);
    }


    /// <summary>
    /// limit value to default value and max value given by machine
    /// </summary>
    /// <param name="theValueToCheck_mm_s">value to check</param>
    /// <param name="thePenState">pen state to check</param>
    /// <returns></returns>
    public double LimitAxisVelocityXY (double theValueToCheck_mm_s, PenState thePenState)
    {
      // XY velocity takes the trajectory speed when the pen is down and the jump speed when it is
      // up.
      return limitValue (theValueToCheck_mm_s, thePenState,
              this.TrajectoryVelocity_PenDown_mm_s, this.JumpSpeedXY_mm_s,
              this.MinVelocityXY_mm_s, this.MaxVelocityXY_mm_s);
    }


    /// <summary>
    /// limit value to default value and max value given by machine
    /// </summary>
    /// <param name="theValueToCheck_m_s_s">value to check</param>
    /// <param name="thePenState">pen state to check</param>
    /// <returns></returns>
    public double LimitAxisAccelerationZ (double theValueToCheck_m_s_s, PenState thePenState)
    {
      // Z acceleration has one default, passed for both pen states, so the pen state has no effect
      // here.
      return limitValue (theValueToCheck_m_s_s, thePenState,
              this.AxisAccelerationZ_m_s, this.AxisAccelerationZ_m_s,
              this.MinAccelerationZ_m_s_s, this.MaxAccelerationZ_m_s_s);
    }


    /// <summary>
    /// limit value to default value and max value given by machine
    /// </summary>
    /// <param name="theValueToCheck_mm_s">value to check</param>
    /// <param name="thePenState">pen state to check</param>
    /// <returns></returns>
    public double LimitAxisVelocityZ (double theValueToCheck_mm_s, PenState thePenState)
    {
      // Z velocity takes the pen-down velocity when lowered and the Z jump speed when raised.
      return limitValue (theValueToCheck_mm_s, thePenState,
              this.PenDownVelocity_mm_s, this.JumpSpeedZ_mm_s,
              this.MinVelocityZ_mm_s, this.MaxVelocityZ_mm_s);
    }
    #endregion

    #region Properties

    /// <summary>get/set acceleration</summary>
    public double AxisAccelerationXY_m_s
    {
      get { return m_AxisAccelerationXY_m_s; }
      set { m_AxisAccelerationXY_m_s = value; }
    }

    /// <summary>get/set acceleration</summary>
    public double AxisAccelerationXY_PenDown_m_s
    {
      get { return m_AxisAccelerationXY_PenDown_m_s; }
      set { m_AxisAccelerationXY_PenDown_m_s = value; }
    }

    /// <summary>get/set acceleration</summary>
    public double AxisAccelerationZ_m_s
    {
      get { return m_AxisAccelerationZ_m_s; }
      set { m_AxisAccelerationZ_m_s = value; }
    }


    /// <summary>get/set default velocity if trajectory called</summary>
    public double JumpSpeedXY_mm_s
    {
      get { return m_JumpSpeedXY_mm_s; }
      set { m_JumpSpeedXY_mm_s = value; }
    }
    /// <summary>get/set default velocity if trajectory with z axis called</summary>
    public double JumpSpeedZ_mm_s
    {
      get { return m_JumpSpeedZ_mm_s; }
      set { m_JumpSpeedZ_mm_s = value; }
    }
    /// <summary>get/set default velocity if trajectory called</summary>
    public double TrajectoryVelocity_PenDown_mm_s
    {
      get { return m_TrajectoryVelocity_PenDown_mm_s; }
      set { m_TrajectoryVelocity_PenDown_mm_s = value; }
    }
    /// <summary>get/set default velocity if trajectory with z axis called</summary>
    public double PenDownVelocity_mm_s
    {
      get { return m_PenDownVelocity_mm_s; }
      set { m_PenDownVelocity_mm_s = value; }
    }

    /// <summary>get/set default velocity during drill tool change</summary>
    public double ToolExchangeVelocityXY_mm_s
    {
      get { return m_ToolExchangeVelocityXY_mm_s; }
      set { m_ToolExchangeVelocityXY_mm_s = value; }
    }
    /// <summary>get/set default velocity during drill tool change</summary>
    public double ToolExchangeVelocityZ_mm_s
    {
      get { return m_ToolExchangeVelocityZ_mm_s; }
      set { m_ToolExchangeVelocityZ_mm_s = value; }
    }
    /// <summary>get/set default velocity during milling depth adjustment</summary>
    public double MillingDepthAdjustingVelocityZ_mm_s
    {
      get { return m_MillingDepthAdjustingVelocityZ_mm_s; }
      set { m_MillingDepthAdjustingVelocityZ_mm_s = value; }
    }

    /// <summary>get/set max velocity XY</summary>
    public double MaxVelocityXY_mm_s
    {
      get { return m_MaxVelocityXY_mm_s; }
      set { m_MaxVelocityXY_mm_s = value; }
    }

    /// <summary>get/set min velocity XY</summary>
    public double MinVelocityXY_mm_s
    {
      get { return m_MinVelocityXY_mm_s; }
      set { m_MinVelocityXY_mm_s = value; }
    }

    /// <summary>get/set max velocity Z</summary>
    public double MaxVelocityZ_mm_s
    {
      get { return m_MaxVelocityZ_mm_s; }
      set { m_MaxVelocityZ_mm_s = value; }
    }

    /// <summary>get/set min velocity Z</summary>
    public double MinVelocityZ_mm_s
    {
      get { return m_MinVelocityZ_mm_s; }
      set { m_MinVelocityZ_mm_s = value; }
    }

    /// <summary>get/set max acceleration XY</summary>
    public double MaxAccelerationXY_m_s_s
    {
      get { return m_MaxAccelerationXY_m_s_s; }
      set { m_MaxAccelerationXY_m_s_s = value; }
    }

    /// <summary>get/set min acceleration XY</summary>
    public double MinAccelerationXY_m_s_s
    {
      get { return m_MinAccelerationXY_m_s_s; }
      set { m_MinAccelerationXY_m_s_s = value; }
    }

    /// <summary>get/set max acceleration Z</summary>
    public double MaxAccelerationZ_m_s_s
    {
      get { return m_MaxAccelerationZ_m_s_s; }
      set { m_MaxAccelerationZ_m_s_s = value; }
    }

    /// <summary>get/set min acceleration Z</summary>
    public double MinAccelerationZ_m_s_s
    {
      get { return m_MinAccelerationZ_m_s_s; }
      set { m_MinAccelerationZ_m_s_s = value; }
    }
    #endregion
  }
}
