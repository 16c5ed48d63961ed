using GALDELIO.Pritalio.Machines.Auxiliaries.ZAxes;
using GALDELIO.Pritalio.Machines.SettingsManagement;
#region USING
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;

using GALDELIO.CPro2DBase.Machines.Auxiliaries.MovementControlling;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.ZAxes;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Enumerations;

using DeviceError;

using GALDELIO.Pritalio.Machines.Auxiliaries.LifeTimeCounting;
using GALDELIO.Pritalio.Machines.Auxiliaries.PenController;
using GALDELIO.Pritalio.Machines.Auxiliaries.SpindleMotor;
using GALDELIO.Pritalio.Machines.Auxiliaries.ToolClampControllers;
using GALDELIO.Pritalio.Machines.Machine;

using Result = GALDELIO.Core.Client.IContracts.Enumerations.Result;
#endregion

namespace GALDELIO.Pritalio.Machines.ToolControlling{
	#region class ToolExchangeTopDown

    /// <summary>
    /// This class defines the old way for the tool exchange. From the top. replaces the former ToolExchange class.
    /// </summary>
	[ComVisible(false)]
	public class ToolExchangeTopDown : ToolExchange {
		public ToolExchangeTopDown(GALDELIO.Pritalio.Machines.ToolControlling.ToolController theController)
		    : base(theController)
		{
		}


        /// <summary>
        /// Calculates whether a safety movement are done before moving to the given coordinates.
        /// In this case always used.
        /// </summary>
        /// <param name="aCurrentPosition_mm"></param>
        /// <param name="aPositionToReach_mm"></param>
        /// <param name="isCheckForSafetyMovement"></param>
        /// <returns>Success in getting the result</returns>
        internal override GALDELIO.Core.Client.IContracts.Enumerations.Result CheckSafetyMovementWorkingArea(Point2D aCurrentPosition_mm, Point2D aPositionToReach_mm, out bool isCheckForSafetyMovement) {
            // This exchange always asks for a safety move, whatever the positions are.
            isCheckForSafetyMovement = true;

            return Result.Ok;
        }

        /// <summary>
        /// Picks up the given tool from its place in the magazine.
        /// </summary>
        /// <param name="theTool">The tool holder ID of the tool to pick up</param>
        /// <param name="theToolType">The type of the tool to pick up</param>
        /// <returns>Success in picking up the tool.</returns>
        protected override GALDELIO.Core.Client.IContracts.Enumerations.Result executePickUp(int theTool, PritalioToolType theToolType){
            Result aResult;
            Result aResultMove;
            Result aResultClamp;
            Result aResultSynch;
            ProcessingMode aProcessingMode;

            // the requested tool is already in the pen
            if(theTool == m_Controller.ActiveToolId){
                return Result.Ok;
            }

            // there is still another tool in the pen
            if(m_Controller.ActiveToolId > 0){
                // A different tool must be laid down before another can be picked up. This method
                // never swaps tools itself.
                return Result.Tool_Can_Not_Be_Changed;
            }

            // no tool or a tool that is not defined in the magazine
            if(theTool > m_Controller.ToolHolderMagazine.LastDefinedPos || theTool <= 0){
                // A positive id above LastDefinedPos has no defined magazine place. Zero or a
                // negative id means no tool is wanted, so the clamp is only closed.
                if(theTool > 0){
                    return Result.No_Tool;
                }

                // no tool requested: only close the clamp
                if(Result.Ok == m_Controller.Pritalio.Clamp.SetClampState(ToolClampState.Closed, false)){
                    return Result.Ok;
                }
                return Result.No_Tool;
            }

            aProcessingMode = m_Controller.Pritalio.ProcessingMode;
            // The mode is switched for the whole exchange. The finally block always restores the
            // saved mode, whether the method returns early, is aborted or throws.
            m_Controller.Pritalio.ProcessingMode = ProcessingMode.TestMoveMode;
            try{
                // write to log
                m_Controller.Pritalio.EventsAndMessages.ErrorOccured -= m_ErrorOccuredHandler;
                m_Controller.Pritalio.EventsAndMessages.ErrorOccured += m_ErrorOccuredHandler;

                // A delayed abort is honoured only here, before any axis has moved. After this
                // point only HasToolExchangeBeenAborted is checked between steps.
                if(HasToolExchangeBeenAborted || ExchangeAbortState == ToolExchange.AbortState.DelayedAbort){
                    return Result.Aborted;
                }

                // move the second z axis out of the way
                if(m_Controller.Pritalio.ZAxis1.IsFullAxis){
                    aResultMove = m_Controller.Pritalio.ZAxis1.MoveToMax();
                    if(Result.Ok != aResultMove){
                        return aResultMove;
                    }
                }

                aResultMove = m_Controller.Pritalio.ZAxis.MoveAbsZ(0.0);
                if(Result.Ok != aResultMove){
                    return aResultMove;
                }
                // The adjusted height is reset once Z is at 0. The tool values are reset again
                // just before the clamp opens.
                m_Controller.ActiveToolAdjustedHeight = 0.0;

                if(HasToolExchangeBeenAborted){
                    return Result.Aborted;
                }

                aResult = m_Controller.Pritalio.SpindleMotor.SwitchOffIfNeeded(false, false);
                if(Result.Ok != aResult){
                    return aResult;
                }

                if(HasToolExchangeBeenAborted){
                    return Result.Aborted;
                }

                // move to the tool holder of the requested tool
                aResultMove = m_Controller.Pritalio.Movement.MoveAbs(m_Controller.ToolHolderMagazine[theTool].Position.X,
                                                                    m_Controller.ToolHolderMagazine[theTool].Position.Y,
                                                                    false);
                if(Result.Ok != aResultMove){
                    return aResultMove;
                }

                if(HasToolExchangeBeenAborted){
                    return Result.Aborted;
                }

                // The active tool is cleared before the clamp opens. After an abort from this
                // point on, the pen is treated as empty.
                m_Controller.setCurrentToolValuesToDefault();
                m_Controller.ActiveToolId = 0;

                aResultClamp = m_Controller.Pritalio.Clamp.SetClampState(ToolClampState.Open, false);
                if(Result.Ok != aResultClamp){
                    return aResultClamp;
                }

                if(HasToolExchangeBeenAborted){
                    return Result.Aborted;
                }

                // lower the pen into the tool holder
                m_Controller.ToolExchangeState = ToolExchangeState.InMagazineWithClampClosed;
                aResultMove = m_Controller.Pritalio.ZAxis.MoveAbsZ(m_Controller.Pritalio.PritalioSettings.ToolMagazineChangeHeight_mm);
                if(Result.Ok != aResultMove){
                    return aResultMove;
                }

                if(HasToolExchangeBeenAborted){
                    return Result.Aborted;
                }

                // grip the tool
                aResultClamp = m_Controller.Pritalio.Clamp.SetClampState(ToolClampState.Closed, false);
                if(Result.Ok != aResultClamp){
                    return aResultClamp;
                }

                if(HasToolExchangeBeenAborted){
                    return Result.Aborted;
                }

                // The result of this move is ignored. SynchronizeMachine below decides whether the
                // sequence goes on.
                m_Controller.Pritalio.ZAxis.MoveAbsZ(2.0);

                if(HasToolExchangeBeenAborted){
                    return Result.Aborted;
                }

                aResultSynch = m_Controller.Pritalio.SynchronizeMachine();
                if(Result.Ok != aResultSynch){
                    return aResultSynch;
                }

                // update tool data for movements
                m_Controller.ToolExchangeState = ToolExchangeState.SAFE;

                aResultMove = m_Controller.Pritalio.ZAxis.MoveToReference();
                if(Result.Ok != aResultMove){
                    return aResultMove;
                }

                if(HasToolExchangeBeenAborted){
                    return Result.Aborted;
                }

                aResultSynch = m_Controller.Pritalio.SynchronizeMachine();
                if(Result.Ok != aResultSynch){
                    return aResultSynch;
                }

                if(m_Controller.Pritalio.Pen != null){
                    m_Controller.Pritalio.Pen.CurrentToolType = theToolType;
                }

                // count the tool exchange
                if(m_Controller.Pritalio.PritalioSettings != null &&
                   m_Controller.Pritalio.PritalioSettings.LifeTimeData != null){
                    // The counter is keyed by the magazine place id. It is only increased after a
                    // pick-up completes without error.
                    m_Controller.Pritalio.PritalioSettings.LifeTimeData.IncreaseToolExchangeCounter(theTool);
                }

                return Result.Ok;
		    }finally{
                // no matter of exceptions and so on, set processing mode to the mode that was used before the tool change.
                m_Controller.Pritalio.ProcessingMode = aProcessingMode;
			    m_Controller.Pritalio.EventsAndMessages.ErrorOccured -= m_ErrorOccuredHandler;
		    }
        }

        /// <summary>
        /// Returns the current tool to its place in the magazine. If there is no tool in the pen,
        /// the pen is cleared by dropping.
        /// </summary>
        /// <returns>OK if the tool has been returned successfully.</returns>
        protected override GALDELIO.Core.Client.IContracts.Enumerations.Result executeLayDown(){
            Result aResult;
            Result aResultMove;
            Result aResultSynch;
            double aChangeHeight_mm;
            double aSoftFrameZMax_mm;
            ProcessingMode aProcessingMode;

            // Valid ids run from 1 to Count and index the magazine directly. An id of 0 means the
            // pen holds no tool.
            if (m_Controller.ActiveToolId > m_Controller.ToolHolderMagazine.Count)
            {
                return Result.Invalid_ObjectID;
            }
            if (m_Controller.ActiveToolId < 0)
            {
                return Result.Invalid_ObjectID;
            }
            if (0 == m_Controller.ActiveToolId)
            {
                // With no active tool there is no magazine place to return to, so the pen is
                // cleared by dropping instead.
                return RemoveToolByDropping();
            }

            aProcessingMode = m_Controller.Pritalio.ProcessingMode;
            // The mode is switched for the whole exchange. The finally block always restores the
            // saved mode, whether the method returns early, is aborted or throws.
            m_Controller.Pritalio.ProcessingMode = ProcessingMode.TestMoveMode;

            try
            {
                // write to log
                m_Controller.Pritalio.EventsAndMessages.ErrorOccured -= m_ErrorOccuredHandler;
                m_Controller.Pritalio.EventsAndMessages.ErrorOccured += m_ErrorOccuredHandler;

                // A delayed abort is honoured only here, before any axis has moved. After this
                // point only HasToolExchangeBeenAborted is checked between steps.
                if (HasToolExchangeBeenAborted || ExchangeAbortState == ToolExchange.AbortState.DelayedAbort)
                {
                    return Result.Aborted;
                }

                // move the second z axis out of the way
                if (m_Controller.Pritalio.ZAxis1.IsFullAxis)
                {
                    aResult = m_Controller.Pritalio.ZAxis1.MoveToMax();
                    if (Result.Ok != aResult)
                    {
                        return aResult;
                    }
                }

                aResultMove = m_Controller.Pritalio.ZAxis.MoveAbsZ(0.0);
                if (Result.Ok != aResultMove)
                {
                    return aResultMove;
                }

                if (HasToolExchangeBeenAborted)
                {
                    return Result.Aborted;
                }

                aResult = m_Controller.Pritalio.SpindleMotor.SwitchOffIfNeeded(false, false);
                if (Result.Ok != aResult)
                {
                    return aResult;
                }

                if (HasToolExchangeBeenAborted)
                {
                    return Result.Aborted;
                }

                #region MOVE TO MAGAZINE

                // Unlike in executePickUp, this move passes true as its third argument.
                aResultMove = m_Controller.Pritalio.Movement.MoveAbs(m_Controller.ToolHolderMagazine[m_Controller.ActiveToolId].Position.X,
                                                                    m_Controller.ToolHolderMagazine[m_Controller.ActiveToolId].Position.Y,
                                                                    true);
                if (Result.Ok != aResultMove)
                {
                    return aResultMove;
                }

                #endregion

                // the change height is limited by the maximum change height
                getCurrentChangeHeightLayDown_mm(out aChangeHeight_mm);
                // The adjusted lay-down height must never go deeper than the maximum magazine
                // change height.
                if (aChangeHeight_mm > m_Controller.Pritalio.PritalioSettings.ToolMagazineMaxChangeHeight_mm)
                {
                    aChangeHeight_mm = m_Controller.Pritalio.PritalioSettings.ToolMagazineMaxChangeHeight_mm;
                }

                if (HasToolExchangeBeenAborted)
                {
                    return Result.Aborted;
                }

                #region MOVE TOOL TO MAGAZINE

                m_Controller.ToolExchangeState = ToolExchangeState.InMagazineWithClampClosed;

                // set values of current tool back to default
                m_Controller.setCurrentToolValuesToDefault();
                m_Controller.ActiveToolId = 0;

                aResultMove = m_Controller.Pritalio.ZAxis.MoveAbsZ(aChangeHeight_mm);
                if (Result.Ok != aResultMove)
                {
                    return aResultMove;
                }

                #endregion

                #region OPEN CLAMP

                if (HasToolExchangeBeenAborted)
                {
                    return Result.Aborted;
                }

                aResult = m_Controller.Pritalio.Clamp.SetClampState(ToolClampState.Open, false);
                if (Result.Ok != aResult)
                {
                    return aResult;
                }

                #endregion

                if (m_Controller.Pritalio.PritalioSettings.ToolExchangeAdditionalDownward_mm > 0.0)
                {
                    // extend the soft frame temporarily to allow the additional downward movement
                    aSoftFrameZMax_mm = m_Controller.Pritalio.PritalioSettings.Dimensions.SoftFrame_mm.ZMax;

                    // The additional downward move starts from the plain magazine change height,
                    // not from the adjusted lay-down height used above. It is capped by the same
                    // maximum change height.
                    aChangeHeight_mm = m_Controller.Pritalio.PritalioSettings.ToolMagazineChangeHeight_mm + m_Controller.Pritalio.PritalioSettings.ToolExchangeAdditionalDownward_mm;
                    if (aChangeHeight_mm > m_Controller.Pritalio.PritalioSettings.ToolMagazineMaxChangeHeight_mm)
                    {
                        aChangeHeight_mm = m_Controller.Pritalio.PritalioSettings.ToolMagazineMaxChangeHeight_mm;
                    }

                    // The soft frame ZMax is raised to one millimetre below the target so the
                    // extra downward move is not rejected by the travel limit. For example, a
                    // change height of 20.0 mm and an additional 1.5 mm give a target of 21.5 mm
                    // and a ZMax of 22.5 mm, unless the maximum change height caps the target
                    // first.
                    m_Controller.Pritalio.PritalioSettings.Dimensions.SoftFrame_mm.ZMax = aChangeHeight_mm + 1.0;
                    SettingSynchronization.setSoftFrame(m_Controller.Pritalio, m_Controller.Pritalio.PritalioSettings);

                    aResultMove = m_Controller.Pritalio.ZAxis.MoveAbsZ(aChangeHeight_mm);
                    // ZMax is restored in the settings right after the move, even when the move
                    // fails. The early return on failure below also sends it to the machine.
                    m_Controller.Pritalio.PritalioSettings.Dimensions.SoftFrame_mm.ZMax = aSoftFrameZMax_mm;
                    if (Result.Ok != aResultMove)
                    {
                        SettingSynchronization.setSoftFrame(m_Controller.Pritalio, m_Controller.Pritalio.PritalioSettings);
                        return aResultMove;
                    }

                    // The result is kept and checked only after the soft frame has been restored,
                    // so the frame is put back before any failure is returned.
                    aResultMove = m_Controller.Pritalio.ZAxis.MoveAbsZ(2.0);

                    aResultSynch = m_Controller.Pritalio.SynchronizeMachine();
                    if (Result.Ok != aResultSynch)
                    {
                        return aResultSynch;
                    }

                    // SAFE is set only after the clamp is open, the pen has lifted and the machine
                    // has been synchronised.
                    m_Controller.ToolExchangeState = ToolExchangeState.SAFE;

                    // restore the soft frame
                    m_Controller.Pritalio.PritalioSettings.Dimensions.SoftFrame_mm.ZMax = aSoftFrameZMax_mm;
                    SettingSynchronization.setSoftFrame(m_Controller.Pritalio, m_Controller.Pritalio.PritalioSettings);

                    if (Result.Ok != aResultMove)
                    {
                        return aResultMove;
                    }
                }
                else
                {
                    if (HasToolExchangeBeenAborted)
                    {
                        return Result.Aborted;
                    }

                    m_Controller.Pritalio.ZAxis.MoveAbsZ(2.0);
                }

                if (HasToolExchangeBeenAborted)
                {
                    return Result.Aborted;
                }

                aResultMove = m_Controller.Pritalio.ZAxis.MoveToReference();
                if (Result.Ok != aResultMove)
                {
                    return aResultMove;
                }

                if (HasToolExchangeBeenAborted)
                {
                    return Result.Aborted;
                }

                aResultSynch = m_Controller.Pritalio.SynchronizeMachine();
                if (Result.Ok != aResultSynch)
                {
                    return aResultSynch;
                }

                return Result.Ok;
            }
            finally { // could be aborted. So ever return to the old processing mode
                m_Controller.Pritalio.ProcessingMode = aProcessingMode;
                m_Controller.Pritalio.EventsAndMessages.ErrorOccured -= m_ErrorOccuredHandler;
            }
        }

        /// <summary>
        /// Checks if the head is behind the magazine or not.
        /// </summary>
        /// <param name="theCurrentPosition">The X, Y and Z position of the headl</param>
        /// <returns>If the while head is outside the echnical working area or not</returns>
        internal override Boolean isHeadBehindMagazine(GALDELIO.Core.Utility.Point3D theCurrentPosition){

            if (theCurrentPosition == null || m_Controller.ToolHolderMagazine == null){
                return false;
            }
            else if (m_Controller.ToolHolderMagazine.Count < 1){
                return false;
            }
            else if(theCurrentPosition.Y >= m_Controller.ToolHolderMagazine[1].Position.Y - 5){
                return true;
            }
           
            return false;
        }

        /// <summary>
        ///   Creates a safe path from the start position to the end position for a magazine placed at high Y.
        /// </summary>
        /// <param name="theStartPoint">The x and y position the metamovement starts</param>
        /// <param name="theEndPoint">The end x and y position of the metamovement.</param>
        /// <param name="theSafePath">Is the safe path for the metamovement created.</param>
        /// <param name="isSafePathNeeded">Is the safe path for the metamovement needed</param>
        /// <returns>Success in creating the safe path.</returns>
        internal override GALDELIO.Core.Client.IContracts.Enumerations.Result createSafePath(GALDELIO.Core.Utility.Point2D theStartPoint, GALDELIO.Core.Utility.Point2D theEndPoint, ref List<Point2D> theSafePath, out bool isSafePathNeeded){
            return createSafePathForMagazineAtHighY(theStartPoint, theEndPoint, ref theSafePath, out isSafePathNeeded);
        }

        /// <summary>
        /// Returns the change height. This funciton is defines because when the LayDown-method is called during the
        /// PickUp procedure another environment is used.
        /// </summary>
        /// <param name="theChangeHeight">The change height in mm</param>
        /// <returns>Success in getting the change height.</returns>
        internal override GALDELIO.Core.Client.IContracts.Enumerations.Result getCurrentChangeHeightLayDown_mm(out double theChangeHeight){
            // The lay-down height is the magazine change height plus the adjusted height of the
            // active tool, minus the drop additional height. For example, 20.0 + 0.4 - 0.5 = 19.9
            // mm. executeLayDown reads this before ActiveToolId and the tool values are reset to
            // their defaults.
            theChangeHeight = m_Controller.Pritalio.PritalioSettings.ToolMagazineChangeHeight_mm + m_Controller.ActiveToolAdjustedHeight - m_Controller.Pritalio.PritalioSettings.ToolExchangeDropAdditionalHeight;

            return Result.Ok;
        }

        /// <summary>
        /// Gets the value of the tool holder offset. 
        /// </summary>
        /// <param name="theOffset_mm">The offset</param>
        /// <param name="isAutomaticRecognitionPossible">Is the recognition possible</param>

        public override void GetToolHolderOffsetForAutomaticPositioning(ref Point2D theOffset_mm, out Boolean isAutomaticRecognitionPossible){
            // The offset is always zero, and automatic recognition is always reported as possible.
            theOffset_mm = new Point2D(0.0, 0.0);
            isAutomaticRecognitionPossible = true;
        }

        /// <summary>
        /// There is nothing to check for this kind of tool exchange.
        /// </summary>
        /// <returns>Always OK.</returns>
        internal override GALDELIO.Core.Client.IContracts.Enumerations.Result CheckToolExchangeState(){
            return Result.Ok;
        }

        /// <summary>
        /// There is no camera working area in this case.
        /// </summary>
        /// <param name="theWorkingArea_mm">null</param>
        /// <returns>Not defined.</returns>
        internal override GALDELIO.Core.Client.IContracts.Enumerations.Result GetCameraWorkingArea(out Rect2D theWorkingArea_mm){
            theWorkingArea_mm = null;
            // A caller has to treat Not_Defined as meaning there is no camera area, not as a
            // failure.
            return GALDELIO.Core.Client.IContracts.Enumerations.Result.Not_Defined;
        }
    }// ToolExchangeTopDown
#endregion class ToolExchangeTopDown

}
