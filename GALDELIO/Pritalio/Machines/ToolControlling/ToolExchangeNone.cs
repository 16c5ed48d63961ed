/*
 * A tool exchange unit with no exchange mechanism: pick-up and exchange succeed without doing
 * anything, the camera working area is the configured machine working area, and safety checks
 * report that no detour or safety movement is needed. Calls that rely on a real tool holder
 * (getting a spot, the safe-state tool and executing an exchange) are passed straight to the
 * ToolExchange base class.
 */
using System;
using System.Collections.Generic;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;

namespace GALDELIO.Pritalio.Machines.ToolControlling
{
	/// <summary>
	/// Class represents a tool exchange unit that does not support any actions
	/// </summary>
	[System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public class ToolExchangeNone : ToolExchange
	{
		/// <summary>
		/// The controller is only handed to the base class; GetCameraWorkingArea later reads the
		/// settings through m_Controller.
		/// </summary>
		public ToolExchangeNone(GALDELIO.Pritalio.Machines.ToolControlling.ToolController theController)
		    : base(theController)
		{
		}

		#region from IToolExchange interface : GALDELIO.Pritalio.Machines.ToolControlling

		internal override Result GetCameraWorkingArea(out Rect2D theWorkingArea_mm)
		{
			// The whole configured working area is returned, with nothing cut out for a tool
			// holder.
			theWorkingArea_mm = m_Controller.Pritalio.PritalioSettings.WorkingArea_mm.DeepCopy();
			return Result.Ok;
		}

		internal override Result CheckSafetyMovementWorkingArea(Point2D aCurrentPosition_mm, Point2D aPositionToReach_mm, out bool isCheckForSafetyMovement)
		{
			// False tells the caller that no safety movement check applies for any start and
			// target position.
			isCheckForSafetyMovement = false;
			return Result.Ok;
		}

		internal override Result CheckToolExchangeState()
		{
			return Result.Ok;
		}

		internal override Result ExchangeTool(ToolInstance theTool)
		{
			// Don't need to do anything
			return Result.Ok;
		}

		public override Result GetSpotWithTool(ToolInstance theTool, out int theToolHolderSpot)
		{
			return base.GetSpotWithTool(theTool, out theToolHolderSpot);
		}

		internal override void ToolForSafeStateNeeded()
		{
			base.ToolForSafeStateNeeded();
		}

		public override void GetToolHolderOffsetForAutomaticPositioning(ref Point2D theOffset_mm, out bool isAutomaticRecognitionPossible)
		{
			throw new NotImplementedException();
		}

		#endregion from IToolExchange interface : GALDELIO.Pritalio.Machines.ToolControlling

		#region from ToolExchange class : GALDELIO.Pritalio.Machines.ToolControlling

		/// <summary>
		/// Since no detour is needed, theSafePath is left untouched, so the caller's list stays as
		/// it was passed in.
		/// </summary>
		internal override Result createSafePath(Point2D theStartPoint, Point2D theEndPoint, ref List<Point2D> theSafePath, out bool isSafePathNeeded)
		{
			isSafePathNeeded = false;

			return Result.Ok;
		}

		protected override Result executeLayDown()
		{
			throw new NotImplementedException();
		}

		protected override Result executeExchangeTool(int theTool, PritalioToolType theToolType)
		{
			return base.executeExchangeTool(theTool, theToolType);
		}

		protected override Result executePickUp(int theTool, PritalioToolType theToolType)
		{
			// The pick-up reports success without moving anything, whatever tool number or type is
			// given.
			return Result.Ok;
		}

		internal override bool isHeadBehindMagazine(Point3D thePosition)
		{
			// The head is never treated as behind a magazine, for any position.
			return false;
		}

		internal override Result getCurrentChangeHeightLayDown_mm(out double theChangeHeight)
		{
			throw new NotImplementedException();
		}

		#endregion from ToolExchange class : GALDELIO.Pritalio.Machines.ToolControlling
	}
}
