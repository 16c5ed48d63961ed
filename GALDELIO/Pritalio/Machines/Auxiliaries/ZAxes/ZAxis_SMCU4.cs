/*
 * Z-axis variant for a Pritalio controller that defaults to AxisZ2 unless another axis ID is
 * given. It reports a full axis with speed and acceleration support and no 2.5D mode. MoveToMax
 * succeeds without doing anything, size measurement is unimplemented, and limit switches can only
 * be turned on.
 */
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Pritalio.Machines.Machine;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.ZAxes
{
public class ZAxis_SMCU4 : ZAxis_Pritalio
	{
	#region Construction

	/// <summary>
	/// The one-argument form fixes the axis to AxisZ2, while the second constructor lets the caller
	/// pick the axis ID.
	/// </summary>
	public ZAxis_SMCU4(PritalioController thePritalio) : base(thePritalio, GALDELIO.Core.Client.IContracts.Enumerations.ID.AxisID.AxisZ2)
		{
		}

	public ZAxis_SMCU4(PritalioController thePritalio, GALDELIO.Core.Client.IContracts.Enumerations.ID.AxisID theAxisID) : base(thePritalio, theAxisID)
		{
		}

	#endregion //Construction

	#region public

	public override bool IsIn25DMode
		{
            get { return false; }
		}

	/// <summary>
	/// Returns NoError without commanding any motion, so callers see success even though the axis
	/// does not move.
	/// </summary>
	public override Result MoveToMax()
		{
		return Result.NoError;
		}

	public override GALDELIO.Core.Client.IContracts.Enumerations.ID.AxisID ZAxisCode
		{
        get { return m_AxisID; }
		}
	public override bool SupportsSpeedAndAcceleration
		{
		get { return true; }
		}
	public override bool IsFullAxis
		{
		get { return true; }
		}
	
	/// <summary>
	/// Always returns ErrorImplementation and leaves theZ_mm unchanged.
	/// </summary>
	public override Result MeasureAxisSizeZ( ref double theZ_mm )
        {
        return Result.ErrorImplementation;
        }

	public override Result EnableLimitSwitches(SwitchState theState)
		{
		// Only On succeeds, as a no-op; Off or any other state yields ErrorImplementation.
		switch (theState)
			{
			case SwitchState.On:
				return Result.NoError;
			default:
				return Result.ErrorImplementation;
			}
		}
	#endregion //public
	}
}
