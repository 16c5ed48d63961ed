/*
 * These methods turn single toolpath elements (straight segments, arcs, drill holes, ramps and
 * jumps) into machine calls, and keep the depth-stepping state for passes that repeat. The move
 * methods share myLastProcessPos. If the tool is not already at an element's start, it is lifted
 * and travels there; then the spindle is started, the working depth is set, element info is
 * recorded and the XY or arc move is issued, and most failed steps return their Result at once.
 * setToolpathRepeatModeValues prepares myDepthToolpath, myDepthSteps and myCurrentDepth for a
 * toolpath, getAndCalculateToolpathRepeatMode advances them after each pass and reports whether
 * another pass follows, and resumeToolpathRepeatMode rebuilds them after a stop.
 */
using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Pritalio.Machines.Enumerations;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.Core.Client.IContracts.Types;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Core.MotionIO;
using GALDELIO.Pritalio.Machines.ToolControlling;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.CPro2DBase;

namespace GALDELIO.Pritalio.UI
{
	public partial class MachineLogicController : GALDELIO.CPro2DBase.UI.MachineLogicController
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		private GALDELIO.Core.Client.IContracts.Enumerations.Result millingSegment(Point2D theStart, Point2D theEnd, Double theZPos, DepthProcessMode theZMode)
		{
			// In loop mode the caller's depth and mode are replaced by the current loop depth, so
			// each pass of a looped contour cuts at the depth chosen by the repeat logic.
			if (isMillingLoopMode == true)
			{
				theZMode = GALDELIO.CPro2DBase.Machines.Enumerations.DepthProcessMode.MillingLoopMode;
				theZPos = millingLoopModeCurrentDepth;
			}

			// Lift and travel happen only when the start is more than 0.001 away from where the
			// last element ended, so connected segments are cut without lifting.
			if (myLastProcessPos.Distance(theStart) > 0.001)
			{
				// freifahrt zum VEktor.
				setProcessingPenState(GALDELIO.Core.Client.IContracts.Enumerations.State.PenState.PensUp, theZPos, theZMode);
				GALDELIO.Core.Client.IContracts.Enumerations.Result moveStartResult = moveAbsXY(theStart.X, theStart.Y, false);
				if( moveStartResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.Success)
				return moveStartResult;
			}

			if (isSpindleOrLaserOff){
			GALDELIO.Core.Client.IContracts.Enumerations.Result spindleResult = startSpindle();
				if(spindleResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.Success)
				return spindleResult;
			}

			// When IsMachineActive is false, the method returns Success after positioning and
			// starting the spindle, without lowering the tool or cutting.
			if (!IsMachineActive)
				return GALDELIO.Core.Client.IContracts.Enumerations.Result.Success;

			//vertikal auf bearbeitungstiefe
			GALDELIO.Core.Client.IContracts.Enumerations.Result setTnCResult = setProcessingPenState(GALDELIO.Core.Client.IContracts.Enumerations.State.PenState.PensWork, theZPos, theZMode);
			if(setTnCResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.Success)
			return setTnCResult;

			// The end is stored before the move runs, so the next element compares its start
			// against this end even if the move fails.
			myLastProcessPos = theEnd;
			// The third value is the segment length; for example, (0,0) to (3,4) records 5.
			setToolpathElementInfo(myElementNumber - 1, myTransactionID + 1, theEnd.Distance(theStart));

			// Ausfuehren des Segments.
			return moveAbsXY(theEnd.X, theEnd.Y, false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private GALDELIO.Core.Client.IContracts.Enumerations.Result millingArc(Point2D theStart, Point2D theEnd, Point2D theCenter, double theAngle, Double theZPos, DepthProcessMode theZMode)
		{
			if (isMillingLoopMode == true)
			{
				theZMode = GALDELIO.CPro2DBase.Machines.Enumerations.DepthProcessMode.MillingLoopMode;
				theZPos = millingLoopModeCurrentDepth;
			}

			if (myLastProcessPos.Distance(theStart) > 0.001)
			{
				// freifahrt zum VEktor.
				setProcessingPenState(GALDELIO.Core.Client.IContracts.Enumerations.State.PenState.PensUp, theZPos, theZMode);
				GALDELIO.Core.Client.IContracts.Enumerations.Result moveStartResult = moveAbsXY(theStart.X, theStart.Y, false);
				if( moveStartResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.Success)
				return moveStartResult;
			}

			if (isSpindleOrLaserOff){
			GALDELIO.Core.Client.IContracts.Enumerations.Result spindleResult = startSpindle();
				if(spindleResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.Success)
				return spindleResult;
			}

			if (!IsMachineActive)
				return GALDELIO.Core.Client.IContracts.Enumerations.Result.Success;

			//vertikal auf bearbeitungstiefe
			GALDELIO.Core.Client.IContracts.Enumerations.Result setTnCResult = setProcessingPenState(GALDELIO.Core.Client.IContracts.Enumerations.State.PenState.PensWork, theZPos, theZMode);
			if(setTnCResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.Success)
			return setTnCResult;

			myLastProcessPos = theEnd;

			// This is a signed radius, the distance from end to centre with the sign of the angle.
			// For example, end (10,0), centre (0,0) and angle -90 give -10; an angle of 0 gives 0.
			double radius = theEnd.Distance(theCenter) * Math.Sign(theAngle);

			// Ausfuehren des Arcs.
			setToolpathElementInfo(myElementNumber - 1, myTransactionID + 1, radius);
			return moveAbsArc(theCenter, theStart, theEnd, theAngle);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private GALDELIO.Core.Client.IContracts.Enumerations.Result drillingHole(Point2D thePosition, Double theZPos, DepthProcessMode theZMode)
		{
			// A plain process depth becomes a drilling depth, and that depth is kept as the
			// toolpath target in myDepthToolpath.
			if (theZMode == GALDELIO.CPro2DBase.Machines.Enumerations.DepthProcessMode.ProcessMode)
			{
				theZMode = GALDELIO.CPro2DBase.Machines.Enumerations.DepthProcessMode.DrillingMode;
				myDepthToolpath = theZPos;
			}

			// Step mode is checked after the conversion above, so its mode and maximum depth
			// override it.
			if(isDrillingStepMode)
			{
				theZMode = GALDELIO.CPro2DBase.Machines.Enumerations.DepthProcessMode.DrillingStepMode;
				theZPos = drillingStepModeMaxDepth;
			}

			// Control of the z position.
			GALDELIO.Core.Client.IContracts.Enumerations.Result holeResult = setProcessingPenState(GALDELIO.Core.Client.IContracts.Enumerations.State.PenState.PensUp, theZPos, theZMode);
			if (holeResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.Success){
				return holeResult;
			}

			// Fahrt mit angehobenem Bohrkopf zur naechsten Bohrung.
			GALDELIO.Core.Client.IContracts.Enumerations.Result moveResult = moveAbsXY(thePosition.X, thePosition.Y, false);
			if (moveResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.Success){
				return moveResult;
			}
			myLastProcessPos = thePosition;

			// With the laser head active, the spindle or laser is stopped before the working pen
			// state; any other head starts the spindle.
			if (Pritalio.Head.ActiveHead == GALDELIO.CPro2DBase.Machines.Enumerations.HeadTypes.Laser)
			{
				GALDELIO.Core.Client.IContracts.Enumerations.Result stopResult = stopSpindle(false);
				if (stopResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.Success){
					return stopResult;
				}
			}
			else
			{
				GALDELIO.Core.Client.IContracts.Enumerations.Result startResult = startSpindle();
				if (startResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.Success){
				return startResult;
				}
			}

			if (!IsMachineActive)
				return GALDELIO.Core.Client.IContracts.Enumerations.Result.Success;

			GALDELIO.Core.Client.IContracts.Enumerations.Result drillResult = setProcessingPenState(GALDELIO.Core.Client.IContracts.Enumerations.State.PenState.PensWork, theZPos, theZMode);
			if (drillResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.Success){
				return drillResult;
			}

			// A hole records a fixed value of 1 where segments record their length.
			setToolpathElementInfo(myElementNumber - 1, myTransactionID + 1, 1);
			// Each hole ends lifted, so the travel to the next hole starts from a raised head.
			return setPenState(GALDELIO.Core.Client.IContracts.Enumerations.State.PenState.PensUp);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private GALDELIO.Core.Client.IContracts.Enumerations.Result rampMove(Point2D theStart, Point2D theEnd, Double theZPos, DepthProcessMode theZMode)
		{
			// Ramps do not use the loop-mode depth override that segments and arcs apply.
			if (myLastProcessPos.Distance(theStart) > 0.001)
			{
				setProcessingPenState(GALDELIO.Core.Client.IContracts.Enumerations.State.PenState.PensUp, theZPos, theZMode);
				GALDELIO.Core.Client.IContracts.Enumerations.Result Result = moveAbsXY(theStart.X, theStart.Y, false);
				if (Result != GALDELIO.Core.Client.IContracts.Enumerations.Result.Success)
					return Result;
			}

			if (isSpindleOrLaserOff){
			GALDELIO.Core.Client.IContracts.Enumerations.Result spindleResult = startSpindle();
				if(spindleResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.Success)
				return spindleResult;
			}
			GALDELIO.Core.Client.IContracts.Enumerations.State.PenState penState = GALDELIO.Core.Client.IContracts.Enumerations.State.PenState.PensWork;

			// A depth below 0.001 counts as surface level, so the ramp is driven with the pens-up
			// state instead of the work state.
			if (theZPos < 0.001)
			{
				penState = GALDELIO.Core.Client.IContracts.Enumerations.State.PenState.PensUp;
			}

			// Control of the z position.
			GALDELIO.Core.Client.IContracts.Enumerations.Result setZCoordinateResult = setProcessingPenState(penState, theZPos, theZMode);
			if (setZCoordinateResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.Success)
				return setZCoordinateResult;

			myLastProcessPos = theEnd;
			setToolpathElementInfo(myElementNumber - 1, myTransactionID + 1, 0);
			return moveAbsXY(theEnd.X, theEnd.Y, false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private GALDELIO.Core.Client.IContracts.Enumerations.Result jumpMove(Point2D theStart, Point2D theEnd, Double theZPos, DepthProcessMode theZMode)
		{
			// A jump compares against its end, not its start: it lifts only when not already
			// there, and it moves to the end in either case.
			if (myLastProcessPos.Distance(theEnd) > 0.001)
			{
				// Control of the z position.
				setProcessingPenState(GALDELIO.Core.Client.IContracts.Enumerations.State.PenState.PensUp, theZPos, theZMode);
			}

			myLastProcessPos = theEnd;

			setToolpathElementInfo(myElementNumber - 1, myTransactionID + 1, 0);
			return moveAbsXY(theEnd.X, theEnd.Y, false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool getAndCalculateToolpathRepeatMode(int theToolpathIndex)
		{
			// Tool repetition takes priority over depth stepping and the dust pass.
			if (isDoToolRepetition)
			{
				prepareNextToolRepetition();
				return true;
			}

			// False tells the caller that no further pass of this toolpath is needed.
			if ((isMillingLoopMode == false) && (isDoDustBuster == false))
			{
				return false;
			}

			// A negative current depth together with the dust flag gives one extra pass at a
			// temporary fast speed; clearing the flag keeps it to a single pass.
			if ((myCurrentDepth < 0) && myDoDustBuster)
			{
				myDoDustBuster = false;
				setTempFastSpeed(true);
				return true;
			}

			// With a target of 3, a step of 1 and a current depth of 2, this gives 3. Since 3 - 3
			// is below 0.001, both values become -1, and the method still returns true for this
			// pass.
			myCurrentDepth += myDepthSteps;

			if (myDepthToolpath - myCurrentDepth < 0.001)
			{
				myCurrentDepth = -1;
				myDepthSteps = -1;
			}

			return true;
		}

		/// <summary>
		/// This member tries to find the correct depth correction ('add') value for this toolpath.
		/// </summary>
		/// <param name="theToolpathIndex"></param>
		/// <returns>If found</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool setToolpathRepeatModeValues(int theToolpathIndex)
		{
			// Resetting first keeps values from the previous toolpath from carrying over.
			resetToolpathRepeatMode();

			int toolNumber = myToolpathIDs[theToolpathIndex];
			GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType toolType = ProcessDatas.ToolModel.GetToolType(ProcessDatas.ToolpathModel.GetTool(toolNumber));
			GALDELIO.Core.ToolLibrary.ToolInstance toolInstance = Pritalio.ToolController.CurrentlyLoadedTool;
			// For laser tool types the tool comes from the active laser; if Pritalio.Laser is not
			// a Beam_Pritalio, toolInstance becomes null.
			if (toolType == GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType.ToolTypeLaser)
			{
				toolInstance = (Pritalio.Laser as GALDELIO.Pritalio.Machines.Auxiliaries.Laser.Beam_Pritalio)?.ActiveLaserTool;
			}
			bool result = true;

			bool isMillingPhase = ProcessDatas.IsMillingPhaseID((GALDELIO.CPro2DBase.UI.PhaseID)myPhases[theToolpathIndex].Technology);
			bool isDepthAdjustmentAvailable = null != Pritalio.ToolController.MillingDepthAdjuster;

			// For a milling tool outside a milling phase, stepping is set up only when the default
			// depth exceeds the tool's maximum penetration. For example, a default of 5 and a
			// maximum of 2 give target 5, step 2 and current 2. A step of 0.001 or less makes the
			// result false.
			if (GALDELIO.Pritalio.Machines.Common.ToolTypeExtensions.IsMillingTool(toolType) && !isMillingPhase && isDepthAdjustmentAvailable)
			{
				double defaultDepth;
				if (Pritalio.ToolController.GetDefaultAdjustingDepth(toolType, out defaultDepth) == GALDELIO.Core.Client.IContracts.Enumerations.Result.Success
					&& null != toolInstance
					&& defaultDepth > toolInstance.CurrentToolTask.MaxPenetrationDepth)
				{
					myDepthToolpath = defaultDepth;
					myDepthSteps = toolInstance.CurrentToolTask.MaxPenetrationDepth;
					myCurrentDepth = myDepthSteps;
					result = myDepthSteps > 0.001;
				}

				// A plain mill gets current depth -1 here whether or not stepping was set up
				// above.
				if (toolType == GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType.ToolTypeMill)
				{
					myCurrentDepth = -1;
				}
			}

			// Only the step size is set in this branch; target and current depth keep whatever the
			// reset or earlier code left.
			if (toolType == GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType.ToolTypeMill && isMillingPhase == true && null != toolInstance)
			{
				// In milling phases the step comes from the tool technology, when a tool instance
				// is present.
				myDepthSteps = toolInstance.CurrentToolTask.MaxPenetrationDepth;
				result = myDepthSteps > 0.001;
			}

			// Result can only become false in branches that checked toolInstance for null, so the
			// tool class name is available for the dialog.
			if (!result)
			{
				GALDELIO.Core.UI.Common.CoreResources.Forms.CProMessageBox.ShowDialogOn(UILogicController.MainFrame as Control,
					TranslationController.tr("", this),
					TranslationController.format("", this, new object[] { toolInstance.ToolClass.Name }),
					TranslationController.tr(""),
					MessageBoxIcon.Hand);
			}

			// The dust pass is enabled for contour routing with route or cut tools when preference
			// 2083 is true.
			if (myPhases[theToolpathIndex].Technology == (int)PhaseID.ContourRouting
				&& (toolType == GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType.ToolTypeRoute
					|| toolType == GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType.ToolTypeCut)
				&& UILogicController.PreferencesController.GetBoolValue(null, 2083))
			{
				myDoDustBuster = true;
			}

			// The repetition setup is combined with &=, so a failure here or earlier makes the
			// whole result false.
			result &= setToolRepetitionCount(toolInstance);

			return result;
		}

		/// <summary>
		/// This member resumes tool repeat mode after a machine stop.
		/// </summary>
		/// <param name="theCurrentDepth">Current depth of toolpath when the machine stopped</param>
		/// <param name="theToolpathIndex">Index of Toolpath that is active at the moment.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void resumeToolpathRepeatMode(double theCurrentDepth, int theToolpathIndex)
		{
			// A negative saved depth means no stepping was active, so nothing is rebuilt.
			// Otherwise the values are recomputed and the current depth is overwritten with the
			// saved one; the recompute's return value is not used here.
			if (theCurrentDepth >= 0)
			{
				setToolpathRepeatModeValues(theToolpathIndex);
				myCurrentDepth = theCurrentDepth;
			}
		}
	}
}
