/*
 * Splits a pen-down straight move into a leg along one axis followed by an exact 45-degree
 * diagonal, and moveCornered sends only that first leg to the motion controller. Moves are left
 * unchanged when they are axis-aligned, already diagonal, within the configured minimum angle of
 * an axis, or made with the pen up.
 */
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
			// A negative minimum angle turns cornering off.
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
			// Shifting by quarter turns folds the direction into the deviation from the nearest
			// axis, for example 100 degrees becomes 10.
			double angle = Math.Atan2(theYToSend_mm - thePosition_mm.Y, theXToSend_mm - thePosition_mm.X);
			while (angle > Math.PI / 4.0)
			{
				angle -= Math.PI / 2.0;
			}
			while (angle < -Math.PI / 4.0)
			{
				angle += Math.PI / 2.0;
			}
			if (Math.Abs(angle - Math.PI / 4.0) < 0.001 || Math.Abs(angle + Math.PI / 4.0) < 0.001)
			{
				return Result.SUCCESS;
			}
			// A move closer to an axis than the minimum angle stays straight.
			if (Math.Abs(angle) < m_Pritalio.PritalioSettings.MinAngleForCorneredMovements_deg * Math.PI / 180.0)
			{
				return Result.SUCCESS;
			}
			double deltaX_mm = theXToSend_mm - thePosition_mm.X;
			double deltaY_mm = theYToSend_mm - thePosition_mm.Y;
			Point2D theMovePosition_mm;
			// The leg along the longer axis is shortened by the shorter delta, so the rest is
			// exactly 45 degrees: from (0,0) to (10,3) the corner is (7,0).
			if (Math.Abs(deltaX_mm) > Math.Abs(deltaY_mm))
			{
				theMovePosition_mm = new Point2D(thePosition_mm.X + deltaX_mm - Math.Sign(deltaX_mm) * Math.Abs(deltaY_mm), thePosition_mm.Y);
			}
			else
			{
				theMovePosition_mm = new Point2D(thePosition_mm.X, thePosition_mm.Y + deltaY_mm - Math.Sign(deltaY_mm) * Math.Abs(deltaX_mm));
			}
			// The millimetre coordinates are multiplied by 1000 before they go to MotionIO.
			Result result = m_Pritalio.MotionIO.MoveLineAbsolute(theMovePosition_mm.X * 1000.0, theMovePosition_mm.Y * 1000.0);
			if (result != Result.SUCCESS)
			{
				return result;
			}
			return Result.SUCCESS;
		}
	}
}
