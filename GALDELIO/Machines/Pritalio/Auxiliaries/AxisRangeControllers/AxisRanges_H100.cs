#region Imports

using System.Runtime.InteropServices;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Machines.Pritalio.Machine;

#endregion Imports

namespace GALDELIO.Machines.Pritalio.Auxiliaries.AxisRangeControllers
{
	///<summary>
	/// This class controls the execution of the Z axis limits for the H100.
	///</summary>
	[ComVisible (false)]
	public sealed class AxisRanges_H100: AxisRanges_SMCU2 // FW_MotionIO_V2
	{
		///<summary>
		///Initializes a new instance of the <see cref="AxisRanges_H100"/> class.
		///</summary>
		///<param name="thePritalio">The current pritalio.</param>
		public AxisRanges_H100 (PritalioController thePritalio) : base(thePritalio)
		{
		}

		///<summary>
		/// sets the absolute z-height limits up. These hard limits are a safety mechanism for parts from getting into
		/// pritalio range
		///</summary>
		///<param name="theState">The set of limits, which shall be enabled/disabled.</param>
		///<returns>returns the success.</returns>
		public override Result SetZLimitSwitch (SwitchState theState)
		{
			// Delegates to the Z axis, replacing the base class behaviour; the result is passed
			// through unchanged.
			return m_Pritalio.ZAxis.EnableLimitSwitches(theState);
		}
	}
}
