/*
 * Implements a milling depth adjuster that drives no hardware. Every adjustment, dialog, settings
 * and file call returns Result.Success without acting, no depth or width adjustment is reported as
 * supported, and the adjuster length is 0. The only machine-dependent answer is HasAdjusterRamp,
 * which is true only when the controller's machine is an S62PritalioVirtual.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;

using GALDELIO.Core;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.CommunicationProtocol;
using GALDELIO.Core.Device.Mobile.IO;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.PenModeClient;
using GALDELIO.Machines.Pritalio.Auxiliaries;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Machines.Pritalio.MovementControl;

namespace GALDELIO.Machines.Pritalio.ToolControlling
{
	[ComVisible(false)]
	internal class MillingDepthAdjusterNone : MillingDepthAdjuster
	{
		public override bool SupportsWidthAdjustment
		{
			get
			{
				return false;
			}
		}

		public override bool SupportsDepthAdjustment_36mm
		{
			get
			{
				return false;
			}
		}

		public override bool SupportsDepthAdjustment_38mm
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Only the S62PritalioVirtual machine type reports a ramp here. Ramp width offsets are
		/// still refused below.
		/// </summary>
		public override bool HasAdjusterRamp
		{
			get
			{
				if (m_Controller.Pritalio is S62PritalioVirtual)
				{
					return true;
				}

				return false;
			}
		}

		public MillingDepthAdjusterNone(ToolController theController)
			: base(theController)
		{
		}

		/// <summary>
		/// Callers get success without any movement, so sequences that adjust depth carry on
		/// unchanged.
		/// </summary>
		public override Result AdjustDepth(double theDepth, bool theForceOperation)
		{
			return Result.Success;
		}

		public override Result ShowConfigDialog(Form theWindowOwner)
		{
			return Result.Success;
		}

		public override Result ShowTeachingDialog()
		{
			return Result.Success;
		}

		internal override void writeComponentFile()
		{
		}

		public override Result AdjustWidth(double theMillingWidth_mm, double theToolAngle_deg, bool theForceOperation)
		{
			return Result.Success;
		}

		public override Result AdjustAtDistance(double theDistance_mm, bool theForceOperation)
		{
			return Result.Success;
		}

		public override double AdjusterLength => 0.0;

		public override Result LoadMillingDepthSettings()
		{
			return Result.Success;
		}

		/// <summary>
		/// A zero offset with Success means a caller applying it leaves its values as they were.
		/// </summary>
		public override Result CalculateToolCompensation(ToolShapeType theToolType, double theWantedValue_mm, double theMeasuredValue_mm, out double theCompensationOffset_mm)
		{
			theCompensationOffset_mm = 0.0;
			return Result.Success;
		}

		public override Result IsOffsetOnRampForWidthPossible(double theOffsetOnRamp_mm, ToolInstance theTool, out bool theIsPossible)
		{
			// Ramp offsets are never possible, even when HasAdjusterRamp is true.
			theIsPossible = false;
			return Result.Success;
		}
	}
}
