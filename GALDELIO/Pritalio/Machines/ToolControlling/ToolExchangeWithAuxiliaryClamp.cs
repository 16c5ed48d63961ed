using System.Collections.Generic;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;
using GALDELIO.Pritalio.Machines.Auxiliaries.ToolClampControllers;
using GALDELIO.Pritalio.Machines.Machine;

namespace GALDELIO.Pritalio.Machines.ToolControlling
{
    /// <summary>
    /// Handles a single auxiliary clamp and another clamp as exchange position bundled together to form one exchange position.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ToolExchangeWithAuxiliaryClamp : ToolExchange
    {
        public ToolExchangeWithAuxiliaryClamp(GALDELIO.Pritalio.Machines.ToolControlling.ToolController theController)
            : base(theController)
        {
        }

        #region " Constants "
        /// <summary>
        /// Settling time at the exchange position in ms.
        /// </summary>
        protected const int m_SettlingTime_ExchangePosition_ms = 1000;
        #endregion
        #region " Members "
        /// <summary>
        /// The auxiliary clamp to use for the exchange position.
        /// </summary>
        private AuxiliaryClamp_H100 m_AuxClamp;
        /// <summary>
        /// An additional clamp to use for the exchange position in combination with the auxiliary clamp.
        /// </summary>
        private ToolClamp_H100_ExchangePosition m_ExchangePositionClamp;

        #endregion

        #region " Enumerations "
        /// <summary>
        /// Locations at the device where a tool can be held.
        /// </summary>
        public enum ToolLocation : int
        {
            Collet = 0,
            AuxiliaryCollet = 1,
            ExchangeStation = 2,
            None = 3,
        }
        #endregion

        #region " Properties "
        /// <summary>
        /// Auxiliary clamp which can be targeted as a tool position.
        /// </summary>
        internal AuxiliaryClamp_H100 AuxiliaryClamp
        {
            get { return m_AuxClamp; }
        }
        /// <summary>
        /// Additional clamp which can be used as an exchange position as part of an exchange position setup.
        /// </summary>
        internal ToolClamp_H100_ExchangePosition ExchangePositionClamp
        {
            get { return m_ExchangePositionClamp; }
        }
        #endregion
        #region " Methods"
        /// <summary>
        /// Checks the safety for the movement between clamp positions. See virtual base for details.
        /// </summary>
        /// <param name="aCurrentPosition_mm">The current position of the axes in mm</param>
        /// <param name="aPositionToReach_mm">The position to reach in mm</param>
        /// <param name="isCheckForSafetyMovement">Returns whether an additional check after movement was necessary</param>
        /// <returns>Result</returns>
        internal override Result CheckSafetyMovementWorkingArea(Point2D aCurrentPosition_mm,
                                                                  Point2D aPositionToReach_mm,
                                                                  out bool isCheckForSafetyMovement)
        {
            // There is no safety restriction between clamp positions here. Callers are told that
            // no follow-up check after the move is needed.
            isCheckForSafetyMovement = false; // No check for safety on the "ExchangeWithAuxiliaryClamp" approach.
            return Result.OK;
        }

        /// <summary>
        /// Handles the pickup of a tool from all possible locations. See virtual base for details.
        /// </summary>
        /// <param name="theTool">The tool to pick up</param>
        /// <param name="theToolType">The type of the tool to pick up</param>
        /// <returns>Result</returns>
        protected override Result executePickUp(int theTool, PritalioToolType theToolType)
        {
            Result aResult;

            // Tool id 0 is never picked from the magazine. It is the marker for a tool that has no
            // magazine place.
            if (theTool == 0)
            {
                return Result.ToolNotFound;
            }
            else if (theTool < 0)
            {
                // A negative tool id asks for the clamp to be left empty. That request only
                // succeeds if no tool is active; nothing is moved here.
                if (m_Controller.ActiveToolId >= 0) // A tool is still on the clamp
                {
                    return Result.WHITESPACE_ATTACH_NOT_POSSIBLE;
                }
                return Result.OK;
            }

            m_Controller.setCurrentToolValuesToDefault();
            m_Controller.ActiveToolId = 0;

            // A pickup is a three-stage relay: the auxiliary clamp takes the tool from the
            // magazine, puts it in the exchange clamp, and the main clamp then takes it from
            // there. Each stage stops the sequence on the first non-OK result.
            aResult = m_AuxClamp.PickToolFromMagazine(theTool, theToolType);
            if (aResult != Result.OK)
            {
                return aResult;
            }

            aResult = m_AuxClamp.LayDownToolInExchangePosition();
            if (aResult != Result.OK)
            {
                return aResult;
            }

            aResult = pickUpToolFromExchangePosition();
            return aResult;
        }

        /// <summary>
        /// Drops a tool to where it came from. See virtual base for details.
        /// </summary>
        /// <returns>Result</returns>
        protected override Result executeLayDown()
        {
            Result aResult;

            // The lay down runs the pickup relay in reverse. The main clamp always gives its tool
            // to the exchange clamp first, and the next step depends on whether the tool has a
            // magazine place.
            aResult = layDownToolFromMainClampToExchangePosition();
            if (aResult != Result.OK)
            {
                return aResult;
            }

            // Tool id 0 means the main clamp holds a tool with no magazine slot (executePickUp
            // sets 0 before picking). Such a tool has no place to return to, so the operator has
            // to take it out of the exchange position by hand.
            if (m_Controller.Pritalio.ToolController.ActiveToolId == 0)
            {
                return executeManualPickupFromExchange();
            }

            aResult = m_AuxClamp.PickToolFromExchangePosition();
            if (aResult != Result.OK)
            {
                return aResult;
            }

            aResult = m_AuxClamp.LayDownToolToMagazine();
            return aResult;
        }

        /// <summary>
        /// Pickes up the tool from the exchange position.
        /// </summary>
        /// <returns>Result</returns>
        private Result pickUpToolFromExchangePosition()
        {
            Result aResult;
            PritalioController aPritalioController = m_Controller.Pritalio;

            aResult = preExchange();
            if (aResult != Result.OK)
            {
                return aResult;
            }

            // The main clamp is opened before the tool box moves up, so the shank can slide into
            // the clamp. The exchange clamp is only released after that, so the tool is never held
            // by neither clamp.
            aResult = aPritalioController.Clamp.SetClampState(ToolClampState.Open, false);
            if (aResult != Result.OK)
            {
                return aResult;
            }

            aResult = aPritalioController.ToolBox.MoveUp();
            if (aResult != Result.OK)
            {
                return aResult;
            }

            aResult = m_ExchangePositionClamp.SetClampState(ToolClampState.Open, false);
            if (aResult != Result.OK)
            {
                return aResult;
            }

            // The main clamp closes on the tool before the tool box moves down again. Reversing
            // these two steps would lower the tool box away from a clamp that is still open.
            aResult = aPritalioController.Clamp.SetClampState(ToolClampState.Closed, false);
            if (aResult != Result.OK)
            {
                return aResult;
            }

            aResult = aPritalioController.ToolBox.MoveDown();
            return aResult;
        }

        /// <summary>
        /// Lays the tool down on the exchange position.
        /// </summary>
        /// <returns>Result</returns>
        private Result layDownToolFromMainClampToExchangePosition()
        {
            Result aResult;
            PritalioController aPritalioController = m_Controller.Pritalio;

            aResult = preExchange();
            if (aResult != Result.OK)
            {
                return aResult;
            }

            // This is the reverse handover. The exchange clamp is opened to receive, then the main
            // clamp lets go, and the exchange clamp closes before the tool box moves down. The
            // tool is held by at least one clamp throughout.
            aResult = m_ExchangePositionClamp.SetClampState(ToolClampState.Open, false);
            if (aResult != Result.OK)
            {
                return aResult;
            }

            aResult = aPritalioController.ToolBox.MoveUp();
            if (aResult != Result.OK)
            {
                return aResult;
            }

            aResult = aPritalioController.Clamp.SetClampState(ToolClampState.Open, false);
            if (aResult != Result.OK)
            {
                return aResult;
            }

            aResult = m_ExchangePositionClamp.Close();
            if (aResult != Result.OK)
            {
                return aResult;
            }

            aResult = aPritalioController.ToolBox.MoveDown();
            if (aResult != Result.OK)
            {
                return aResult;
            }

            // The main clamp is closed again only after the tool box is down, so the empty clamp
            // is left in its usual closed state.
            aResult = aPritalioController.Clamp.SetClampState(ToolClampState.Closed, false);
            return aResult;
        }

        /// <summary>
        /// Prepares the machine for a tool exchange at the exchange position.
        /// </summary>
        /// <returns>Result</returns>
        private Result preExchange()
        {
            PritalioController aPritalioController = m_Controller.Pritalio;

            // The tool box is lowered first so the head can travel. The spindle is stopped and the
            // pen lifted before the head moves to the exchange position.
            Result aResult = aPritalioController.ToolBox.MoveDown();
            if (aResult != Result.OK)
            {
                return aResult;
            }

            // Switch the spindle motor off
            aResult = aPritalioController.SpindleMotor.SetRotation(0);
            if (aResult != Result.OK)
            {
                return aResult;
            }

            aResult = aPritalioController.Pen.ExecutePenUp();
            if (aResult != Result.OK)
            {
                return aResult;
            }

            // Move to the configured tool exchange position
            Point2D aToolExchangePosition = aPritalioController.PritalioSettings.ToolExchangeSettings.ToolExchangePositionForMainClamp_mm;

            aResult = aPritalioController.Movement.MoveAbs(aToolExchangePosition);
            if (aResult != Result.OK)
            {
                return aResult;
            }

            return Result.OK;
        }

        /// <summary>
        /// Checks whether the head is behind the magazine using automatic positioning.
        /// </summary>
        /// <param name="theCurrentPosition">Points to a position to consider for the check.</param>
        /// <returns>True, if the head is behind the magazine.</returns>
        internal override bool isHeadBehindMagazine(Point3D theCurrentPosition)
        {
            // The auxiliary clamp does not support automatic positioning.
            // The whole range of positions has to be save. Thus there is no restriction deriving from a head behind the magazine.
            return false;
        }

        /// <summary>
        /// Creates a path from the start to the given end point by checking whether the head is behind the magazine and correcting the path if necessary. See virtual base for details.
        /// </summary>
        /// <param name="theStartPoint">Points to the start position in mm.</param>
        /// <param name="theEndPoint">Points to the position in mm that has to be reached.</param>
        /// <param name="theSafePath">Instance that shall later contain all points that are relevant for the safe path in mm. It is assumed to contain the start and end point on it's own.</param>
        /// <param name="isSafePathNeeded">Returns whether or not a safe path is actually necessary to perform th movement.</param>
        /// <returns>An enumeration determining the process result.</returns>
        internal override Result createSafePath(Point2D theStartPoint,
                                                Point2D theEndPoint,
                                                ref List<Point2D> theSafePath,
                                                out bool isSafePathNeeded)
        {
            // the auxiliary clamp does not support automatic positioning
            // thus movement can directly drive from start to end
            isSafePathNeeded = false;
            // the path is already defined so there is no need to recalculate it
            return Result.OK;
        }

        /// <summary>
        /// Returns the current change height [mm] of the tool for a tool dropping operation. See virtual base for details.
        /// </summary>
        /// <param name="theChangeHeight">Returns change height of the tool</param>
        /// <returns>An enumeration specifying the success of the method.</returns>
        internal override Result getCurrentChangeHeightLayDown_mm(out double theChangeHeight)
        {
            // A change height of 0 is reported for every lay down. There is no height adjustment
            // per tool in this setup.
            theChangeHeight = 0;

            return Result.OK;
        }

        /// <summary>
        /// Gets the tool holder offset for the automatic postioning. See virtual base for details.
        /// </summary>
        /// <param name="theOffset_mm">Reference that will contain the offset between the tool holder and the camera in mm.</param>
        /// <param name="isAutomaticRecognitionPossible">Indicates wether or not an automatic tool recognition is possible or not.
        /// Command may set this to false if requested tool change is the Tool in use.</param>
        public override void GetToolHolderOffsetForAutomaticPositioning(ref Point2D theOffset_mm, out bool isAutomaticRecognitionPossible)
        {
            // Automatic positioning is not possible with the auxiliary clamp. The offset is zeroed
            // so callers never read a stale value.
            theOffset_mm = new Point2D(0, 0);
            isAutomaticRecognitionPossible = false;
        }

        /// <summary>
        /// Checks the validity of any possible state the tool exchange can be in. See virtual base for details.
        /// </summary>
        /// <returns>Result</returns>
        internal override Result CheckToolExchangeState()
        {
            return Result.OK;
        }

        /// <summary>
        /// Provides no camera working area for this tool exchange. See virtual base for details.
        /// </summary>
        /// <param name="theWorkingArea_mm">Returns the working area of the camera system in mm.</param>
        /// <returns>Result</returns>
        internal override Result GetCameraWorkingArea(out Rect2D theWorkingArea_mm)
        {
            // There is no camera working area. Callers get a null area together with a non-OK
            // result and have to check the result before using it.
            theWorkingArea_mm = null;
            return Result.FILEACCESS_UNKNOWN_FAILURE;
        }

        /// <summary>
        /// Remove an existing tool from the laser system by dropping. See virtual base for details.
        /// </summary>
        /// <param name="theToolLocation">Tool location at device where the tool shall be dropped.</param>
        /// <returns>Result</returns>
        internal override Result RemoveToolByDropping(ToolLocation theToolLocation)
        {
            // ExchangeStation skips the drop and goes straight to manual removal, because the tool
            // is already in the exchange clamp. Unknown locations, including None, are rejected.
            switch (theToolLocation)
            {
                case ToolLocation.AuxiliaryCollet:
                    return executeSafeDropFromClamp(m_AuxClamp);

                case ToolLocation.Collet:
                    return executeSafeDropFromClamp(m_Controller.Pritalio.Clamp);

                case ToolLocation.ExchangeStation:
                    return executeManualPickupFromExchange();

                default:
                    return Result.FAILED_EXCHANGEPOSITION;
            }
        }

        /// <summary>
        /// Remove an existing tool by dropping without a given location. Not supported by this tool exchange.
        /// </summary>
        /// <returns>Result</returns>
        internal override Result RemoveToolByDropping()
        {
            // A drop without a location is always refused. Callers have to name the clamp that
            // holds the tool.
            return Result.FILEACCESS_UNKNOWN_FAILURE;
        }

        /// <summary>
        /// Drop tool safely from the ToolClamp.
        /// </summary>
        /// <param name="theClamp">ToolClamp.</param>
        /// <returns>Result</returns>
        private Result executeSafeDropFromClamp(ToolClamp theClamp)
        {
            Result aResult;
            PritalioController aPritalioController = m_Controller.Pritalio;

            aResult = aPritalioController.ToolBox.MoveDown();
            if (aResult != Result.OK)
            {
                return aResult;
            }

            // A safe drop stops the spindle but does not call ExecutePenUp, unlike preExchange.
            aResult = aPritalioController.SpindleMotor.SetRotation(0);
            if (aResult != Result.OK)
            {
                return aResult;
            }

            // The target position depends on which clamp holds the tool. The main clamp and the
            // auxiliary clamp each have their own configured exchange position.
            aResult = moveClampToExchangePosition(theClamp);
            if (aResult != Result.OK)
            {
                return aResult;
            }

            // Same handover order as laying down from the main clamp: open the exchange clamp,
            // raise the tool box, release the source clamp, then close the exchange clamp. After
            // that, the operator removes the tool.
            aResult = m_ExchangePositionClamp.Open();
            if (aResult != Result.OK)
            {
                return aResult;
            }

            aResult = aPritalioController.ToolBox.MoveUp();
            if (aResult != Result.OK)
            {
                return aResult;
            }

            aResult = theClamp.Open();
            if (aResult != Result.OK)
            {
                return aResult;
            }

            aResult = m_ExchangePositionClamp.Close();
            if (aResult != Result.OK)
            {
                return aResult;
            }

            aResult = aPritalioController.ToolBox.MoveDown();
            if (aResult != Result.OK)
            {
                return aResult;
            }

            return executeManualPickupFromExchange();
        }

        /// <summary>
        /// Move a given ToolClamp to the ToolExchange position.
        /// </summary>
        /// <param name="theClamp">ToolClamp</param>
        /// <returns>A member of the Result enumeration.</returns>
        private Result moveClampToExchangePosition(ToolClamp theClamp)
        {
            Result aResult;

            // The main clamp types share one configured position and the auxiliary clamp uses
            // another. Any other clamp type is refused without moving the head.
            if ((theClamp is ToolClamp_SMCU2_HX)
                  || (theClamp is ToolClamp_S62VIRTUAL))
            {
                aResult = m_Controller.Pritalio.Movement.MoveAbs(
                        m_Controller.Pritalio.PritalioSettings.ToolExchangeSettings.ToolExchangePositionForMainClamp_mm);
            }
            else if (theClamp is AuxiliaryClamp_H100)
            {
                aResult = m_Controller.Pritalio.Movement.MoveAbs(
                        m_Controller.Pritalio.PritalioSettings.ToolExchangeSettings.ToolExchangePositionForAuxiliaryClamp_mm);
            }
            else
            {
                return Result.FAILED_TOOLEXCHANGE;
            }

            return aResult;
        }

        /// <summary>
        /// Instructs the user to pick the tool.
        /// </summary>
        /// <returns>DialogResult.OK if successful. Anything else if not.</returns>
        private System.Windows.Forms.DialogResult instructUserToPickTool()
        {
            m_Controller.Pritalio.EventsAndMessages.ExecuteMessageNeeded(
                                                                                                    this,
                                                                                                    MessageEventType.WH_ManualConfirmToolPickup,
                                                                                                    InfoType.Warning,
                                                                                                    System.Windows.Forms.MessageBoxButtons.OK
                                                                                                  );

            // Two messages are shown one after the other. Only the answer to the second one
            // decides whether the removal counts as confirmed; the first message's result is
            // ignored.
            return m_Controller.Pritalio.EventsAndMessages.ExecuteMessageNeeded(
                                                                                  this,
                                                                                  MessageEventType.WH_CheckToolPickup,
                                                                                  InfoType.Warning,
                                                                                  System.Windows.Forms.MessageBoxButtons.OK
                                                                                );

        }

        /// <summary>
        /// Executes a manual pickup of a tool from the exchange position.
        /// </summary>
        /// <returns>Result</returns>
        private Result executeManualPickupFromExchange()
        {
            Result aResult;
            PritalioController aPritalioController = m_Controller.Pritalio;

            // The head is moved to the pause position before the exchange clamp opens, so the
            // operator can reach the exchange position.
            aResult = aPritalioController.Movement.MoveToPause();
            if (aResult != Result.OK)
            {
                return aResult;
            }

            aResult = aPritalioController.ToolBox.MoveUp();
            if (aResult != Result.OK)
            {
                return aResult;
            }

            aResult = m_ExchangePositionClamp.Open();
            if (aResult != Result.OK)
            {
                return aResult;
            }

            // Instructs the user to remove the tool in the exchange position
            if (instructUserToPickTool() != System.Windows.Forms.DialogResult.OK)
            {
                return Result.FAILED_EXCHANGEPOSITION;
            }

            m_Controller.SetCurrentlyLoadedTool(-1);

            return aPritalioController.ToolBox.MoveDown();
        }
        #endregion
    }
}
