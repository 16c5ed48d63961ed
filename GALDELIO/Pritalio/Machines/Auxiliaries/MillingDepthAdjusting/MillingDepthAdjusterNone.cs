using System;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.IContracts;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.MillingDepthAdjusting
{
	internal class MillingDepthAdjusterNone : MillingDepthAdjuster
	{
		public MillingDepthAdjusterNone(PritalioController theController)
			: base(theController)
		{ }

		protected override bool useDelayAbort
		{
			get { return false; } // 12ak: this module has no motor to be stopped
		}

		public override bool SupportsWidthAdjustment
		{
			get { return false; }
		}

		public override bool HasToolSensor
		{
			get { return false; }
		}

		public override bool SupportsDepthAdjustment_36mm
		{
			get { return false; }
		}

		public override bool SupportsDepthAdjustment_38mm
		{
			get { return false; }
		}
		public override bool HasAdjusterRamp
		{
			get { return false; } // 09lm: no ramp
		}
		public override bool HasZATBPositionChanged
		{
			get { return false; }
		}

		/// <summary>
		/// Both the depth and the force flag are ignored, so an Ok here does not mean any depth was
		/// reached.
		/// </summary>
		public override Result AdjustDepth(Double theDepth, Boolean theForceOperation)
		{
			return Result.Ok;
		}

		public override Result ShowConfigDialog(System.Windows.Forms.Form theWindowOwner)
		{	// 09lm: this is extra to switch off the special key in config when no depth adjuster module is available
			return Result.Ok;
		}
		public override Result ShowTeachingDialog()
		{
			return Result.Ok;
		}

		public override Result AdjustWidth(Double theMillingWidth_mm, Double theToolAngle_deg, Boolean theForceOperation)
		{
			return Result.Ok;
		}

		public override Result AdjustAtDistance(Double theDistance_mm, Boolean theForceOperation)
		{
			return Result.Ok;
		}

		/// <summary>
		/// The out offset must be assigned before returning; zero means applying it leaves the tool
		/// value unchanged.
		/// </summary>
		public override Result CalculateToolCompensation(Core.Client.IContracts.Enumerations.Type.ToolShapeType theToolType, Double theWantedValue_mm, Double theMeasuredValue_mm, out Double theCompensationOffset_mm)
		{
			theCompensationOffset_mm = 0;
			return Result.Ok;
		}

		/// <summary>
		/// The call succeeds but answers no, so callers must check theIsPossible and not just the
		/// Result.
		/// </summary>
		public override Result IsOffsetOnRampForWidthPossible(Double theOffsetOnRamp_mm, Core.ToolLibrary.ToolInstance theTool, out Boolean theIsPossible)
		{
			theIsPossible = false;
			return Result.Ok;
		}
	}
}
