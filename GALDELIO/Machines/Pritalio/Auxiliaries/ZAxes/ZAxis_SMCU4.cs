/*
 * Models a Z axis on the Pritalio controller that reports itself as axis Z and as a full axis with
 * speed and acceleration support. It turns down axis-size measurement and accepts only switching
 * the limit switches on.
 */
#region Using directives
using System;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.Machines.Pritalio.Machine;
using System.Diagnostics.CodeAnalysis;
#endregion

namespace GALDELIO.Machines.Pritalio.Auxiliaries.ZAxes
{
	public class ZAxis_SMCU4 : ZAxis_Moveable
	{
		#region Public methods but only internal usage within this Program
		/// <summary>
		/// The suppressed rule is about calling overridable members from constructors; the
		/// overrides below return only constants, so they give the same answer even if called
		/// before this constructor's body runs.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public ZAxis_SMCU4(PritalioController thePritalio)
			: base(thePritalio)
		{
		}
		#endregion Public methods but only internal usage within this Program

		public override Axis ZAxisCode
		{
			get
			{
				return Axis.Z;
			}
		}

		/// <summary>
		/// indicates if the axis controller supports Speed And Acceleration
		/// </summary>
		public override Boolean SupportsSpeedAndAcceleration
		{
			get
			{
				return true;
			}
		}

		public override Boolean IsFullAxis
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Measuring the axis size is not offered; callers get NotSupported and theZ_mm is left as
		/// passed in.
		/// </summary>
		public override Result MeasureAxisSizeZ(ref Double theZ_mm)
		{
			return Result.NotSupported;
		}

		/// <summary>
		/// Limit switches count as always enabled: asking for On succeeds without any call to the
		/// controller, while any other state, such as Off, returns NotSupported.
		/// </summary>
		public override Result EnableLimitSwitches(State.SwitchState theState)
		{
			switch (theState)
			{
				case State.SwitchState.On:
					return Result.Ok;
				default:
					return Result.NotSupported;
			}
		}
	}
}
