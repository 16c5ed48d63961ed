using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Machines.Pritalio;

namespace GALDELIO.Machines.Pritalio.ToolControlling
{
	/// <summary>
	/// Handles the tool exchange if the tool magazine is put on the top of the working area
	/// </summary>
	[ComVisible(false)]
	public class ToolExchangeTopDown : ToolExchange
	{
		#region Public Methods

		/// <summary>
		/// Constructor
		/// </summary>
		public ToolExchangeTopDown(ToolController theController)
			: base(theController)
		{
            //Start to switch tool through top down is too slow
            if (m_Controller != null
                && m_Controller.Pritalio != null
                && m_Controller.Pritalio.PritalioSettings != null)
            {
                // A value of zero or below would skip the extra downward travel in executeLayDown,
                // so such values are replaced by 5 mm. This writes into the shared settings
                // object, and every other user of PritalioSettings sees the change.
                if (m_Controller.Pritalio.PritalioSettings.ToolExchangeAdditionalDownward_mm <= 0)
                {
                    m_Controller.Pritalio.PritalioSettings.ToolExchangeAdditionalDownward_mm = 5;
                }
            }
		}

		#endregion

		#region Public Methods and Protected Methods

        /// <summary>
        /// Checks whether the working area allows movement at all.
        /// </summary>
        /// <param name="aCurrentPosition_mm"></param>
        /// <param name="aPositionToReach_mm"></param>
        /// <param name="isCheckForSafetyMovement"></param>
        /// <returns></returns>
        internal override Result CheckSafetyMovementWorkingArea(Point2D aCurrentPosition_mm, Point2D aPositionToReach_mm, out bool isCheckForSafetyMovement)
        {
            // The working area never blocks movement here; every move is marked for the safety
            // check.
            isCheckForSafetyMovement = true;
            return Result.NO_ERROR;
        }

		/// <summary>
		/// Gets the tool with the specified tool ID out of the tool holder magazine and assembles it.
		/// </summary>
		/// <param name="theTool">The tool to get</param>
		/// <param name="theToolType">The tool type</param>
		/// <returns>The success state of the method</returns>
		protected override Result executePickUp(int theTool, PritalioToolType theToolType)
		{
            ///State: Top/Down ok

            //Test if configuration is already set
            if (theTool == m_Controller.ActiveToolId)
            {
                return Result.NO_ERROR; //Nothing has to be done
            }

            //There is a tool set in the head and there shoud be a new tool set. That happen if the configuration and real hardware state don't fit
            if (m_Controller.ActiveToolId > 0)
            {
                // A different tool is still reported in the head, so picking up now would clamp
                // onto an occupied spindle. The caller must lay the current tool down first.
                return Result.TOOL_CLAMP_NOT_OPEN;
            }

            // The ActiveToolId check repeats the one at the top of the method and can no longer be
            // true here. Any ID outside 1..LastDefinedPos ends up in this branch.
            if (theTool > m_Controller.ToolHolderMagazine.LastDefinedPos || theTool <= 0 || theTool == m_Controller.ActiveToolId)
            {
                //No tool requested: just close the clamp
                if (theTool <= 0 && m_Controller.Pritalio.Clamp.SetClampState(ToolClampState.Closed) == Result.NO_ERROR)
                {
                    return Result.NO_ERROR;
                }
                return Result.TOOL_IN_SENSOR_ERROR;
            }


            ProcessingMode lOriginalMode = m_Controller.Pritalio.ProcessingMode;
            // All moves below are run synchronously so that each result check and abort check sees
            // a finished step. The finally block restores the caller's mode on every exit path,
            // including interrupts and errors.
            m_Controller.Pritalio.ProcessingMode = ProcessingMode.SYNCHRONOUS;

			try
			{
                //Driving Z-axis to 0
                if (HasToolExchangeBeenAborted != Result.NO_ERROR)
                {
                    return Result.USER_INTERRUPT;
                }

				Result lZResult = m_Controller.Pritalio.ZAxis.MoveAbsZ(0);
				if (lZResult != Result.NO_ERROR)
				{
					return lZResult;
				}

                //Reset copensated to
                m_Controller.ActiveToolAdjustedHeight = 0;
              
                if (HasToolExchangeBeenAborted != Result.NO_ERROR)
                {
                    return Result.USER_INTERRUPT;
                }

				Result lResult = m_Controller.Pritalio.SpindleMotor.SwitchOffIfNeeded();
				if (lResult != Result.NO_ERROR)
				{
					return lResult;
				}

				//going to the tool magazine
                if (HasToolExchangeBeenAborted != Result.NO_ERROR)
                {
                    return Result.USER_INTERRUPT;
                }

				lResult = m_Controller.Pritalio.Movement.MoveAbs(m_Controller.ToolHolderMagazine[theTool].Position.X, m_Controller.ToolHolderMagazine[theTool].Position.Y, false);
				if (lResult != Result.NO_ERROR)
				{
					return lResult;
				}

                if (HasToolExchangeBeenAborted != Result.NO_ERROR)
                {
                    return Result.USER_INTERRUPT;
                }

                //Reset the offsets for the used tool
                m_Controller.setCurrentToolValuesToDefault();
                m_Controller.ActiveToolId = 0;

                //Opening the tool clamp
				lResult = m_Controller.Pritalio.Clamp.SetClampState(ToolClampState.Open);
				if (lResult != Result.NO_ERROR)
				{
					return lResult;
				}

                //approximate to the tool magazine
                if (HasToolExchangeBeenAborted != Result.NO_ERROR)
                {
                    return Result.USER_INTERRUPT;
                }

				lResult = m_Controller.Pritalio.ZAxis.MoveAbsZ(m_Controller.Pritalio.PritalioSettings.ToolMagazineChangeHeight_mm);
                if (lResult != Result.NO_ERROR)
                {
                    return lResult;
                }

                if (HasToolExchangeBeenAborted != Result.NO_ERROR)
                {
                    return Result.USER_INTERRUPT;
                }
				//Closing the clamp for safety (sensor is confused with tool-missing-signal)
				Result lClampResult = m_Controller.Pritalio.Clamp.SetClampState(ToolClampState.Closed);
				if (lClampResult != Result.NO_ERROR)
				{
					return lClampResult;
				}

                //Lets go to a risk free height
                if (HasToolExchangeBeenAborted != Result.NO_ERROR)
                {
                    return Result.USER_INTERRUPT;
                }

				// Z = 2 is the intermediate safe height used by both pick-up and lay-down before
				// referencing Z. The result of this move is not checked.
				m_Controller.Pritalio.ZAxis.MoveAbsZ(2);

                if (HasToolExchangeBeenAborted != Result.NO_ERROR)
                {
                    return Result.USER_INTERRUPT;
                }

				//set x- and y-axis and head to reference
				lResult = m_Controller.Pritalio.ZAxis.MoveToReference();
				if (lResult != Result.NO_ERROR)
				{
					return lResult;
				}

                if (HasToolExchangeBeenAborted != Result.NO_ERROR)
                {
                    return Result.USER_INTERRUPT;
                }

				Result lSync = m_Controller.Pritalio.SynchronizeMachine();
				if (lSync != Result.NO_ERROR)
				{
					return lSync;
				}

				//update tool type and send it to the control all in the pen object
				if (m_Controller.Pritalio.Pen != null)
				{
					m_Controller.Pritalio.Pen.CurrentToolType = theToolType;
				}

				// The exchange counter is only incremented after synchronization has succeeded, so
				// an aborted or failed pick-up is never counted.
				if (m_Controller.Pritalio.PritalioSettings != null && m_Controller.Pritalio.PritalioSettings.LifeTimeData != null)
				{
					//increase the tool exchange counter
					m_Controller.Pritalio.PritalioSettings.LifeTimeData.IncreaseToolExchangeCounter(theTool);
				}

                return Result.NO_ERROR;
			}
			finally
			{
				m_Controller.Pritalio.ProcessingMode = lOriginalMode;
			}
		}

		/// <summary>
		/// Puts down the actual assembled tool in the tool holder magazine.
		/// </summary>
		/// <returns>The success state of the method</returns>
		protected override Result executeLayDown()
		{
			///State: Top/Down ok

			if (m_Controller.ActiveToolId <= m_Controller.ToolHolderMagazine.Count && m_Controller.ActiveToolId >= 0)
			{
				//There is no tool in the head
				if (m_Controller.ActiveToolId == 0)
				{
					return ManualToolExchange(-1, PritalioToolType.NONE);
				}

				ProcessingMode lOriginalMode = m_Controller.Pritalio.ProcessingMode;
				m_Controller.Pritalio.ProcessingMode = ProcessingMode.SYNCHRONOUS;

				try
				{
					//approximate the z-axis
                    if (HasToolExchangeBeenAborted != Result.NO_ERROR)
                    {
                        return Result.USER_INTERRUPT;
                    }

					Result lResult = m_Controller.Pritalio.ZAxis.MoveAbsZ(0);
					if (lResult != Result.NO_ERROR)
					{
						return lResult;
					}

                    if (HasToolExchangeBeenAborted != Result.NO_ERROR)
                    {
                        return Result.USER_INTERRUPT;
                    }

					lResult = m_Controller.Pritalio.SpindleMotor.SwitchOffIfNeeded();
					if (lResult != Result.NO_ERROR)
					{
						return lResult;
					}

					//Go to the tool magazine
                    if (HasToolExchangeBeenAborted != Result.NO_ERROR)
                    {
                        return Result.USER_INTERRUPT;
                    }

					// Unlike the pick-up, this move is called with true as its third argument.
					lResult = m_Controller.Pritalio.Movement.MoveAbs(m_Controller.ToolHolderMagazine[m_Controller.ActiveToolId].Position.X, m_Controller.ToolHolderMagazine[m_Controller.ActiveToolId].Position.Y, true);
					if (lResult != Result.NO_ERROR)
					{
						return lResult;
					}

					double lChangeHeight;
                    // The height is clamped to the magazine maximum so that a large adjusted tool
                    // height cannot drive Z past the magazine limit.
                    getCurrentChangeHeightLayDown_mm(out lChangeHeight);

					if (lChangeHeight > m_Controller.Pritalio.PritalioSettings.ToolMagazineMaxChangeHeight_mm)
					{
						lChangeHeight = m_Controller.Pritalio.PritalioSettings.ToolMagazineMaxChangeHeight_mm;
					}
                    ///State Top/Down: ok -> go down what could be done to put down a tool correctly
                    if (HasToolExchangeBeenAborted != Result.NO_ERROR)
                    {
                        return Result.USER_INTERRUPT;
                    }

					lResult = m_Controller.Pritalio.ZAxis.MoveAbsZ(lChangeHeight);
					if (lResult != Result.NO_ERROR)
					{
						return lResult;
					}

					//opening the clamp
                    if (HasToolExchangeBeenAborted != Result.NO_ERROR)
                    {
                        return Result.USER_INTERRUPT;
                    }

                    //Top/Down: ok -> The tool contact the Tool Magazine Holder and the Clamp is opened. Done for laydown a tool and for safety if a tool slips.
					lResult = m_Controller.Pritalio.Clamp.SetClampState(ToolClampState.Open);
					if (lResult != Result.NO_ERROR)
					{
						return lResult;
					}

                    // The constructor forces this value above zero, so the else branch is only
                    // reached if the setting is changed to zero or below after construction.
                    if (m_Controller.Pritalio.PritalioSettings.ToolExchangeAdditionalDownward_mm > 0)
                    {
                        // The current ZMax is saved here so the temporary limit set below can be
                        // restored after the extra downward travel.
                        double lCurrentSoftFrameZMax = m_Controller.Pritalio.PritalioSettings.SoftFrame_mm.ZMax;

                        //Go down after witdrawing the tool: Top/Down: ok
                        double lToolChangeHeight = m_Controller.Pritalio.PritalioSettings.ToolMagazineChangeHeight_mm;
                        // Worked example: with a change height of 20 and an additional downward
                        // travel of 5, the target is 25, unless that exceeds
                        // ToolMagazineMaxChangeHeight_mm, in which case it is clamped to that
                        // maximum.
                        double lNewPosZ = lToolChangeHeight + m_Controller.Pritalio.PritalioSettings.ToolExchangeAdditionalDownward_mm;

                        if (lNewPosZ > m_Controller.Pritalio.PritalioSettings.ToolMagazineMaxChangeHeight_mm)
                        {
                            lNewPosZ = m_Controller.Pritalio.PritalioSettings.ToolMagazineMaxChangeHeight_mm;
                        }

                        //Setting a new SoftFrame in z-direction to be able to go futher down
                        m_Controller.Pritalio.PritalioSettings.SoftFrame_mm.ZMax = lNewPosZ + 1;
                        SettingsManagement.SettingSynchronization.setSoftFrame(m_Controller.Pritalio, m_Controller.Pritalio.PritalioSettings);
                        
                        // This move relies on SoftFrame ZMax having been raised to lNewPosZ + 1
                        // and pushed to the machine first; with the old limit, the axis would
                        // refuse or stop before reaching lNewPosZ.
                        lResult = m_Controller.Pritalio.ZAxis.MoveAbsZ(lNewPosZ);
                        if (lResult != Result.NO_ERROR)
                        {
                            m_Controller.Pritalio.PritalioSettings.SoftFrame_mm.ZMax = lCurrentSoftFrameZMax;
                            SettingsManagement.SettingSynchronization.setSoftFrame(m_Controller.Pritalio, m_Controller.Pritalio.PritalioSettings);
                            return lResult;
                        }

                        // The result of this move is checked only after the soft frame is
                        // reverted, so a failed move still leaves the original ZMax in place. An
                        // early return from the move to lNewPosZ above also reverts the soft
                        // frame before returning.
                        lResult = m_Controller.Pritalio.ZAxis.MoveAbsZ(2);

                        //Revert the new Softframe
                        m_Controller.Pritalio.PritalioSettings.SoftFrame_mm.ZMax = lCurrentSoftFrameZMax;
                        SettingsManagement.SettingSynchronization.setSoftFrame(m_Controller.Pritalio, m_Controller.Pritalio.PritalioSettings);

                        if (lResult != Result.NO_ERROR)
                        {
                            return lResult;
                        }

                    } else
                    {
                        //Go back to within the soft frame: Top/Down ok
                        if (HasToolExchangeBeenAborted != Result.NO_ERROR)
                        {
                            return Result.USER_INTERRUPT;
                        }

                        m_Controller.Pritalio.ZAxis.MoveAbsZ(2);
                    }

                    //Go to reference position: Top/Down: ok
                    if (HasToolExchangeBeenAborted != Result.NO_ERROR)
                    {
                        return Result.USER_INTERRUPT;
                    }

					
					lResult = m_Controller.Pritalio.ZAxis.MoveToReference();
					if (lResult != Result.NO_ERROR)
					{
						return lResult;
					}

                    if (HasToolExchangeBeenAborted != Result.NO_ERROR)
                    {
                        return Result.USER_INTERRUPT;
                    }
					
					lResult = m_Controller.Pritalio.SynchronizeMachine();
					if (lResult != Result.NO_ERROR)
					{
						return lResult;
					}
					return Result.NO_ERROR;

				}

				finally
				{
					m_Controller.Pritalio.ProcessingMode = lOriginalMode;
				}
			}
			else
			{
				return Result.PRITALIO_BAD_PARAMETER;
			}
		}

		/// <summary>
		/// check if the head is behind the magazine or not.
		/// </summary>
		/// <param name="theCurrentPosition">The current position of the head.</param>
		/// <returns>True, if there is a risk the head will collide with the magazine</returns>
		internal override bool isHeadBehindMagazine(Point3D theCurrentPosition)
		{
			if (theCurrentPosition == null || m_Controller.ToolHolderMagazine == null || m_Controller.ToolHolderMagazine.Count < 1)
			{
				return false;
			}
            
            //Test if y-axis position is within magazine
			if (theCurrentPosition.Y >= m_Controller.ToolHolderMagazine[1].Position.Y - 5)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// creates the path how to reach the magazine.
		/// </summary>
		/// <param name="theStartPoint">The Startpoint of the movement.</param>
		/// <param name="theEndPoint">The point where the movement should end.</param>
		/// <param name="theSafePath">A calculated path how to reach the input point.</param>
		/// <param name="isSafePathNeeded">True, if a safe path is needed to reach the point</param>
		/// <returns></returns>
		internal override Result createSafePath(Point2D theStartPoint, Point2D theEndPoint, ref List<Point2D> theSafePath, out bool isSafePathNeeded)
		{
		    return createSafePathForMagazineAtHighY(theStartPoint, theEndPoint, ref theSafePath, out isSafePathNeeded);
		}

        internal override Result getCurrentChangeHeightLayDown_mm(out double theChangeHeight)
        {
            // Worked example: a change height of 20, an adjusted height of 1.5 and a drop
            // additional height of 3 give 20 + 1.5 - 3 = 18.5. ActiveToolAdjustedHeight is reset
            // to 0 during pick-up, so it contributes only while a tool is assembled.
            theChangeHeight = m_Controller.Pritalio.PritalioSettings.ToolMagazineChangeHeight_mm + m_Controller.ActiveToolAdjustedHeight - 
                m_Controller.Pritalio.PritalioSettings.ToolExchangeDropAdditionalHeight;

            return Result.NO_ERROR;
        }

        public override void GetToolHolderOffsetForAutomaticPositioning(ref Point2D theOffset_mm, out bool isAutomaticRecognitionPossible)
        {
            theOffset_mm = new Point2D(0, 0);
            isAutomaticRecognitionPossible = true;
        }

        internal override Result CheckToolExchangeState()
        {
            //There is no need for a check
            return Result.NO_ERROR;
        }

        internal override Result GetCameraWorkingArea(out Rect2D theWorkingArea_mm)
        {
            theWorkingArea_mm = null;
            // No camera working area exists for this magazine layout, so the area is null and
            // callers receive GENERAL_ERROR.
            return Result.GENERAL_ERROR;
        }

		#endregion
	}
}
