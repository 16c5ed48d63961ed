namespace GALDELIO.Pritalio.Machines.SettingsManagement;

using System;
using System.Runtime.CompilerServices;

/// <summary>
///     Holds the default movement values (velocities and accelerations) of the axes.
/// </summary>
public class DefaultMovementValues
{
    #region private members

    #region fields

    private double m_AxisAccelerationXY_m_s;

    private double m_AxisAccelerationXY_PenDown_m_s;

    private double m_AxisAccelerationXY_PenDownLaser_m_s;

    private double m_AxisAccelerationZ_m_s;

    private double m_AxisAccelerationZ2_m_s;

    private double m_JumpSpeedXY_mm_s;

    private double m_JumpSpeedXYService_mm_s;

    private double m_JumpSpeedZ_mm_s;

    private double m_JumpSpeedZ2_mm_s;

    private double m_TrajectoryVelocity_PenDown_mm_s;

    private double m_PenDownVelocity_mm_s;

    private double m_ToolExchangeVelocityXY_mm_s;

    private double m_ToolExchangeVelocityZ_mm_s;

    private double m_MillingDepthAdjustingVelocityZ_mm_s;

    private double m_MaxVelocityXY_mm_s;

    private double m_MinVelocityXY_mm_s;

    private double m_MaxVelocityZ_mm_s;

    private double m_MinVelocityZ_mm_s;

    private double m_MaxAccelerationXY_m_s_s;

    private double m_MinAccelerationXY_m_s_s;

    private double m_MaxAccelerationZ_m_s_s;

    private double m_MinAccelerationZ_m_s_s;

    private bool m_ReferenceAfterToolOperation;

    #endregion fields

    #endregion private members

    #region construction and destruction

    /// <summary>
    ///     The constructor.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public DefaultMovementValues()
    {
        // actually those values are not initially zero, but -1, to make sure they get loaded from the service
        // if 0 is loaded later on, they are adjusted to default values in the accessor mehods
        this.m_AxisAccelerationXY_PenDownLaser_m_s = -1.0;
        // All remaining values start at -1 so that a value never loaded reads as "not set".
        // limitValue treats anything of zero or below as missing for defaults and for the maximum.
        this.AxisAccelerationXY_PenDown_m_s = -1.0;
        this.AxisAccelerationXY_m_s = -1.0;
        this.AxisAccelerationZ_m_s = -1.0;
        this.AxisAccelerationZ2_m_s = -1.0;
        this.JumpSpeedXY_mm_s = -1.0;
        this.JumpSpeedXYService_mm_s = -1.0;
        this.JumpSpeedZ_mm_s = -1.0;
        this.JumpSpeedZ2_mm_s = -1.0;
        this.TrajectoryVelocity_PenDown_mm_s = -1.0;
        this.PenDownVelocity_mm_s = -1.0;
        this.ToolExchangeVelocityXY_mm_s = -1.0;
        this.ToolExchangeVelocityZ_mm_s = -1.0;
        this.MillingDepthAdjustingVelocityZ_mm_s = -1.0;
        this.MaxVelocityXY_mm_s = -1.0;
        this.MinVelocityXY_mm_s = -1.0;
        this.MaxVelocityZ_mm_s = -1.0;
        this.MinVelocityZ_mm_s = -1.0;
        this.MaxAccelerationXY_m_s_s = -1.0;
        this.MinAccelerationXY_m_s_s = -1.0;
        this.MaxAccelerationZ_m_s_s = -1.0;
        this.MinAccelerationZ_m_s_s = -1.0;
        // Starts off, so a new instance does not ask for referencing after a tool operation until
        // this is loaded.
        this.m_ReferenceAfterToolOperation = false;
    }

    #endregion construction and destruction

    #region private Methods

    #region  public functions

    /// <summary>
    ///     Limit AxisAccelerationXY to the defined min and max values
    ///     depending on the actual penstate.
    /// </summary>
    /// <param name="theValueToCheck_m_s_s">The value to limit.</param>
    /// <param name="thePenState">The actual penstate</param>
    /// <returns>The limited value.</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public double LimitAxisAccelerationXY(
        double theValueToCheck_m_s_s, GALDELIO.Core.Client.IContracts.Enumerations.State.PenState thePenState)
    {
        // Fills in the default and clamps an XY acceleration. When the pen is down the pen-down
        // acceleration is the default; when it is up the general XY acceleration is. The result is
        // kept within the XY acceleration limits. The laser pen-down acceleration plays no part
        // here.
        return limitValue(
            theValueToCheck_m_s_s,
            thePenState,
            this.AxisAccelerationXY_PenDown_m_s,
            this.AxisAccelerationXY_m_s,
            this.MinAccelerationXY_m_s_s,
            this.MaxAccelerationXY_m_s_s);
    }

    /// <summary>
    ///     Limit AxisVelocityXY to the defined min and max values
    ///     depending on the actual penstate.
    /// </summary>
    /// <param name="theValueToCheck_mm_s">The value to limit.</param>
    /// <param name="thePenState">The actual penstate</param>
    /// <returns>The limited value.</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public double LimitAxisVelocityXY(double theValueToCheck_mm_s, GALDELIO.Core.Client.IContracts.Enumerations.State.PenState thePenState)
    {
        // Fills in the default and clamps an XY velocity. When the pen is down the pen-down
        // trajectory velocity is the default; when it is up the XY jump speed is. The result is
        // kept within the XY velocity limits.
        return limitValue(
            theValueToCheck_mm_s,
            thePenState,
            this.TrajectoryVelocity_PenDown_mm_s,
            this.JumpSpeedXY_mm_s,
            this.MinVelocityXY_mm_s,
            this.MaxVelocityXY_mm_s);
    }

    /// <summary>
    ///     Limit AxisAccelerationZ to the defined min and max values
    ///     depending on the actual penstate.
    /// </summary>
    /// <param name="theValueToCheck_m_s_s">The value to limit.</param>
    /// <param name="thePenState">The actual penstate</param>
    /// <returns>The limited value.</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public double LimitAxisAccelerationZ(
        double theValueToCheck_m_s_s, GALDELIO.Core.Client.IContracts.Enumerations.State.PenState thePenState)
    {
        // The same Z acceleration is passed as both the pen-down and the pen-up default. The pen
        // state therefore only decides whether any default is used at all, not which one.
        return limitValue(
            theValueToCheck_m_s_s,
            thePenState,
            this.AxisAccelerationZ_m_s,
            this.AxisAccelerationZ_m_s,
            this.MinAccelerationZ_m_s_s,
            this.MaxAccelerationZ_m_s_s);
    }

    /// <summary>
    ///     Limit AxisVelocityZ to the defined min and max values
    ///     depending on the actual penstate.
    /// </summary>
    /// <param name="theValueToCheck_mm_s">The value to limit.</param>
    /// <param name="thePenState">The actual penstate</param>
    /// <returns>The limited value.</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public double LimitAxisVelocityZ(double theValueToCheck_mm_s, GALDELIO.Core.Client.IContracts.Enumerations.State.PenState thePenState)
    {
        // Fills in the default and clamps a Z velocity. When the pen is down the pen-down velocity
        // is the default; when it is up the Z jump speed is. The result is kept within the Z
        // velocity limits.
        return limitValue(
            theValueToCheck_mm_s,
            thePenState,
            this.PenDownVelocity_mm_s,
            this.JumpSpeedZ_mm_s,
            this.MinVelocityZ_mm_s,
            this.MaxVelocityZ_mm_s);
    }

    #endregion  public functions

    #region private functions

    /// <summary>
    ///     Limit the value to the defined min and max values
    ///     depending on the actual penstate.
    /// </summary>
    /// <param name="theValueToCheck">The value to limit.</param>
    /// <param name="thePenState">The actual penstate</param>
    /// <param name="theDefaultPenDown">Value to use when penstate is pen down.</param>
    /// <param name="theDefaultPenUp">Value to use when penstate is pen up.</param>
    /// <param name="theMinValue">The minimum value.</param>
    /// <param name="theMaxValue">The maximum value.</param>
    /// <returns>The limited value.</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static double limitValue(
        double theValueToCheck,
        GALDELIO.Core.Client.IContracts.Enumerations.State.PenState thePenState,
        double theDefaultPenDown,
        double theDefaultPenUp,
        double theMinValue,
        double theMaxValue)
    {
        // Works on a copy so the caller's value stays as it was. Any value of zero or below counts
        // as "not given".
        double valueToCheck = theValueToCheck;

        // A default replaces the value only when the pen state is PEN_DOWN or PEN_UP and that
        // default is above zero. For any other pen state, or an unset default, the non-positive
        // value passes on unchanged.
        if (valueToCheck <= 0.0)
        {
            // no valid value given, use the default value of the actual penstate if it is set
            if (thePenState == GALDELIO.Core.Client.IContracts.Enumerations.State.PenState.PEN_DOWN)
            {
                // pen down
                if (theDefaultPenDown > 0.0)
                {
                    // pen down value is set
                    valueToCheck = theDefaultPenDown;
                }
            }
            else if (thePenState == GALDELIO.Core.Client.IContracts.Enumerations.State.PenState.PEN_UP)
            {
                // pen up
                if (theDefaultPenUp > 0.0)
                {
                    // pen up value is set
                    valueToCheck = theDefaultPenUp;
                }
            }
        }

        // A maximum of zero or below, such as the -1 set before loading, means no upper limit.
        // With a maximum of 100, a value of 250 becomes 100.
        if (theMaxValue > 0.0)
        {
            valueToCheck = Math.Min(valueToCheck, theMaxValue);
        }

        // The minimum is applied last and without any check, so it wins over the maximum if the
        // two overlap. For example, with min 50 and max 30, a value of 40 becomes 30 and then 50.
        // While the minimum is still -1, a non-positive value that got no default comes back as
        // itself, or as -1 if it was lower. Callers can therefore receive a value of zero or
        // below.
        valueToCheck = Math.Max(valueToCheck, theMinValue);

        return valueToCheck;
    }

    #endregion private functions

    #endregion private Methods

    #region properties

    #region public properties

    /// <summary>
    ///     Gets or sets the m_AxisAccelerationXY.
    /// </summary>
    public double AxisAccelerationXY_m_s
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return this.m_AxisAccelerationXY_m_s;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            // Stored as given, even when zero or negative. Defaults are only filled in later, when
            // limitValue reads the value.
            this.m_AxisAccelerationXY_m_s = value;
        }
    }

    /// <summary>
    ///     Gets or sets the m_AxisAccelerationXY_PenDown.
    /// </summary>
    public double AxisAccelerationXY_PenDown_m_s
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return this.m_AxisAccelerationXY_PenDown_m_s;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            // Used only as the pen-down default in LimitAxisAccelerationXY. It must be above zero
            // to take effect.
            this.m_AxisAccelerationXY_PenDown_m_s = value;
        }
    }

    /// <summary>
    ///     Gets or sets the m_AxisAccelerationXY_PenDownLaser.
    /// </summary>
    public double AxisAccelerationXY_PenDownLaser_m_s
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return this.m_AxisAccelerationXY_PenDownLaser_m_s;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            // Not read by any of the limit methods in this class.
            this.m_AxisAccelerationXY_PenDownLaser_m_s = value;
        }
    }

    /// <summary>
    ///     Gets or sets the m_AxisAccelerationZ.
    /// </summary>
    public double AxisAccelerationZ_m_s
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return this.m_AxisAccelerationZ_m_s;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            // Used as both defaults in LimitAxisAccelerationZ, so a value of zero or below leaves
            // Z accelerations without a default in every pen state.
            this.m_AxisAccelerationZ_m_s = value;
        }
    }

    /// <summary>
    ///     Gets or sets the m_AxisAccelerationZ2.
    /// </summary>
    public double AxisAccelerationZ2_m_s
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return this.m_AxisAccelerationZ2_m_s;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            this.m_AxisAccelerationZ2_m_s = value;
        }
    }

    /// <summary>
    ///     Gets or sets the m_JumpSpeedXY.
    /// </summary>
    public double JumpSpeedXY_mm_s
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return this.m_JumpSpeedXY_mm_s;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            // Used as the pen-up default in LimitAxisVelocityXY. It must be above zero to take
            // effect.
            this.m_JumpSpeedXY_mm_s = value;
        }
    }

    /// <summary>
    ///     Gets or sets the m_JumpSpeedXYService.
    /// </summary>
    public double JumpSpeedXYService_mm_s
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return this.m_JumpSpeedXYService_mm_s;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            this.m_JumpSpeedXYService_mm_s = value;
        }
    }

    /// <summary>
    ///     Gets or sets the m_JumpSpeedZ.
    /// </summary>
    public double JumpSpeedZ_mm_s
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return this.m_JumpSpeedZ_mm_s;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            // Used as the pen-up default in LimitAxisVelocityZ. It must be above zero to take
            // effect.
            this.m_JumpSpeedZ_mm_s = value;
        }
    }

    /// <summary>
    ///     Gets or sets the m_JumpSpeedZ2.
    /// </summary>
    public double JumpSpeedZ2_mm_s
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return this.m_JumpSpeedZ2_mm_s;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            this.m_JumpSpeedZ2_mm_s = value;
        }
    }

    /// <summary>
    ///     Gets or sets the m_TrajectoryVelocity_PenDown.
    /// </summary>
    public double TrajectoryVelocity_PenDown_mm_s
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return this.m_TrajectoryVelocity_PenDown_mm_s;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            // Used as the pen-down default in LimitAxisVelocityXY. It must be above zero to take
            // effect.
            this.m_TrajectoryVelocity_PenDown_mm_s = value;
        }
    }

    /// <summary>
    ///     Gets or sets the m_PenDownVelocity.
    /// </summary>
    public double PenDownVelocity_mm_s
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return this.m_PenDownVelocity_mm_s;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            // Used as the pen-down default in LimitAxisVelocityZ. It must be above zero to take
            // effect.
            this.m_PenDownVelocity_mm_s = value;
        }
    }

    /// <summary>
    ///     Gets or sets the ToolExchangeVelocityXY.
    /// </summary>
    public double ToolExchangeVelocityXY_mm_s
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return this.m_ToolExchangeVelocityXY_mm_s;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            this.m_ToolExchangeVelocityXY_mm_s = value;
        }
    }

    /// <summary>
    ///     Gets or sets the ToolExchangeVelocityZ.
    /// </summary>
    public double ToolExchangeVelocityZ_mm_s
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return this.m_ToolExchangeVelocityZ_mm_s;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            this.m_ToolExchangeVelocityZ_mm_s = value;
        }
    }

    /// <summary>
    ///     Gets or sets the MillingDepthAdjustingVelocityZ.
    /// </summary>
    public double MillingDepthAdjustingVelocityZ_mm_s
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return this.m_MillingDepthAdjustingVelocityZ_mm_s;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            this.m_MillingDepthAdjustingVelocityZ_mm_s = value;
        }
    }

    /// <summary>
    ///     Gets or sets the m_MaxVelocityXY.
    /// </summary>
    public double MaxVelocityXY_mm_s
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return this.m_MaxVelocityXY_mm_s;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            // Caps XY velocities only when above zero. No check is made against
            // MinVelocityXY_mm_s.
            this.m_MaxVelocityXY_mm_s = value;
        }
    }

    /// <summary>
    ///     Gets or sets the m_MinVelocityXY.
    /// </summary>
    public double MinVelocityXY_mm_s
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return this.m_MinVelocityXY_mm_s;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            // Always applied after the cap, so a value above MaxVelocityXY_mm_s raises every
            // result to this minimum.
            this.m_MinVelocityXY_mm_s = value;
        }
    }

    /// <summary>
    ///     Gets or sets the m_MaxVelocityZ.
    /// </summary>
    public double MaxVelocityZ_mm_s
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return this.m_MaxVelocityZ_mm_s;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            // Caps Z velocities only when above zero.
            this.m_MaxVelocityZ_mm_s = value;
        }
    }

    /// <summary>
    ///     Gets or sets the m_MinVelocityZ.
    /// </summary>
    public double MinVelocityZ_mm_s
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return this.m_MinVelocityZ_mm_s;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            // Always applied after the cap, so it takes priority over MaxVelocityZ_mm_s.
            this.m_MinVelocityZ_mm_s = value;
        }
    }

    /// <summary>
    ///     Gets or sets the m_MaxAccelerationXY.
    /// </summary>
    public double MaxAccelerationXY_m_s_s
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return this.m_MaxAccelerationXY_m_s_s;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            // Caps XY accelerations only when above zero.
            this.m_MaxAccelerationXY_m_s_s = value;
        }
    }

    /// <summary>
    ///     Gets or sets the m_MinAccelerationXY.
    /// </summary>
    public double MinAccelerationXY_m_s_s
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return this.m_MinAccelerationXY_m_s_s;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            // Always applied after the cap, so it takes priority over MaxAccelerationXY_m_s_s.
            this.m_MinAccelerationXY_m_s_s = value;
        }
    }

    /// <summary>
    ///     Gets or sets the m_MaxAccelerationZ.
    /// </summary>
    public double MaxAccelerationZ_m_s_s
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return this.m_MaxAccelerationZ_m_s_s;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            // Caps Z accelerations only when above zero.
            this.m_MaxAccelerationZ_m_s_s = value;
        }
    }

    /// <summary>
    ///     Gets or sets the m_MinAccelerationZ.
    /// </summary>
    public double MinAccelerationZ_m_s_s
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return this.m_MinAccelerationZ_m_s_s;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            // Always applied after the cap, so it takes priority over MaxAccelerationZ_m_s_s.
            this.m_MinAccelerationZ_m_s_s = value;
        }
    }

    /// <summary>
    ///     Gets or sets the m_ReferenceAfterToolOperation.
    /// </summary>
    public bool ReferenceAfterToolOperation
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return this.m_ReferenceAfterToolOperation;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            this.m_ReferenceAfterToolOperation = value;
        }
    }

    #endregion public properties

    #endregion properties
}
