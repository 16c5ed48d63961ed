using System;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.MotionIO;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines.Auxiliaries.PenController;
using GALDELIO.Pritalio.Machines.Machine;
namespace GALDELIO.Pritalio.Machines.Auxiliaries.Movements
{
	public class Movement_SMCU1 : Movement
	{
		public override bool UsesCorneredMovements => true;
		public Movement_SMCU1(PritalioController thePritalio)
			: base(thePritalio)
		{
		}
		protected override Result moveCornered(double theXToSend_mm, double theYToSend_mm, Point2D thePosition_mm)
		{
			// A negative minimum angle turns cornering off entirely.
			if (m_Pritalio.PritalioSettings.MinAngleForCorneredMovements_deg < -0.001)
			{
				return Result.SUCCESS;
			}
			if (m_Pritalio.Pen.CurrentState == PenState.UP)
			{
				return Result.SUCCESS;
			}
			if (Math.Abs(thePosition_mm.Y - theYToSend_mm) < 0.001)
			{
				return Result.SUCCESS;
			}
			if (Math.Abs(thePosition_mm.X - theXToSend_mm) < 0.001)
			{
				return Result.SUCCESS;
			}
			double num = Math.Atan2(theYToSend_mm - thePosition_mm.Y, theXToSend_mm - thePosition_mm.X);
			// Fold the direction into -45°..45° so it measures the deviation from the nearest
			// axis, whatever the quadrant.
			while (num > Math.PI / 4.0)
			{
				num -= Math.PI / 2.0;
			}
			while (num < -Math.PI / 4.0)
			{
				num += Math.PI / 2.0;
			}
			if (Math.Abs(num - Math.PI / 4.0) < 0.001 || Math.Abs(num + Math.PI / 4.0) < 0.001)
			{
				return Result.SUCCESS;
			}
			// Shallow slants below the configured minimum stay one straight move.
			if (Math.Abs(num) < m_Pritalio.PritalioSettings.MinAngleForCorneredMovements_deg * Math.PI / 180.0)
			{
				return Result.SUCCESS;
			}
			double num2 = theXToSend_mm - thePosition_mm.X;
			double num3 = theYToSend_mm - thePosition_mm.Y;
			Point2D theMovePosition_mm;
			if (Math.Abs(num2) > Math.Abs(num3))
			{
				// The axis leg is shortened by the smaller delta so the rest is exactly 45°, e.g.
				// from (0,0) to (10,3) the corner is (7,0).
				theMovePosition_mm = new Point2D(thePosition_mm.X + num2 - Math.Sign(num2) * Math.Abs(num3), thePosition_mm.Y);
			}
			else
			{
				theMovePosition_mm = new Point2D(thePosition_mm.X, thePosition_mm.Y + num3 - Math.Sign(num3) * Math.Abs(num2));
			}
			// Corner coordinates are sent scaled by 1000 from millimetres.
			Result result = m_Pritalio.MotionIO.MoveLineAbsolute(theMovePosition_mm.X * 1000.0, theMovePosition_mm.Y * 1000.0);
			if (result != Result.SUCCESS)
			{
				return result;
			}
			return Result.SUCCESS;
		}
	}
}
