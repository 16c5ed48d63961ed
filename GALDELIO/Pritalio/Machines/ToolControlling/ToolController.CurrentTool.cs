using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.MotionIO;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.UI;
using GALDELIO.Pritalio.Machines.Machine;

namespace GALDELIO.Pritalio.Machines.ToolControlling
{
    public partial class ToolController
    {
        #region Private functions

        /// <summary>
        /// Gets the next valid position.
        /// </summary>
        /// <param name="theClosePosition">The close position.</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Point2D getSafePosition(Point2D theClosePosition)
        {
            // The magazine is indexed from 1, so holders 1 and 2 give the first gap beside the
            // changer. With holder 1 at X 10 and holder 2 at X 20 on the same Y, the first
            // candidate is X 15.
            if (ToolHolderMagazine.Count >= 2)
            {
                // Starting after the changer station.
                Point2D bestPoint = new Point2D((ToolHolderMagazine[1].Position.X + ToolHolderMagazine[2].Position.X) * 0.5, (ToolHolderMagazine[1].Position.Y + ToolHolderMagazine[2].Position.Y) * 0.5);
                double dist = bestPoint.DistanceTo(theClosePosition);
                // Walks the midpoints of neighbouring holders from the changer side outward and
                // stops at the first midpoint that lies farther away than the previous one. This
                // treats the distance along the magazine as falling and then rising, so the result
                // is the first local minimum, not a global search.
                for (int id = 2; id <= ToolHolderMagazine.Count - 2 && id < m_Pritalio.MaxToolPositions; id++)
                {
                    Point2D point = new Point2D((ToolHolderMagazine[id].Position.X + ToolHolderMagazine[id + 1].Position.X) * 0.5, (ToolHolderMagazine[id].Position.Y + ToolHolderMagazine[id + 1].Position.Y) * 0.5);
                    double test = point.DistanceTo(theClosePosition);
                    // Ties keep moving outward, because only a strictly larger distance ends the
                    // walk.
                    if (test > dist)
                    {
                        break;
                    }
                    bestPoint = point;
                    dist = test;
                }

                return bestPoint;
            }
            if (ToolHolderMagazine.Count == 1)
            {
                // With only one holder there is no gap between holders, so the spot is taken 5
                // units along X from that holder. For a holder at X 10 this gives X 15.
                return new Point2D(ToolHolderMagazine[1].Position.X + 5.0, ToolHolderMagazine[1].Position.Y);
            }
            // With an empty magazine there is no reference point, so the requested position is
            // returned unchanged.
            return theClosePosition;
        }

        #endregion Private functions

        #region Interface methods

        /// <summary>
        /// Sets the currently loaded tool.
        /// </summary>
        /// <param name="thePosition">The Position.</param>
        /// <param name="theTool">The tool.</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result SetCurrentlyLoadedTool(int thePosition, ToolInstance theTool)
        {
            // Changing the id resets the tool values, clears the loaded tool and sends a
            // provisional type before the real tool is applied below.
            if (thePosition != ActiveToolId)
            {
                changeCurrentToolId(thePosition);
            }
            Result result = Result.NoError;
            // A negative position with a non-null tool is not applied. The id change above and the
            // exchange completion below still happen.
            if (thePosition >= 0 || theTool == null)
            {
                CurrentlyLoadedTool = theTool;
                if (theTool != null)
                {
                    // The controller is sent the type that matches the tool class, and the tool
                    // parameters are synced only after the type is set.
                    PritalioToolType type = ToolTypeExtensions.ConvertToolType(theTool.ToolClass.Type);
                    m_Pritalio.Pen.CurrentToolType = type;
                    result = SyncToolParameters();
                }
            }
            // The exchange is completed on every path, even when the tool was not applied or the
            // sync failed. The sync result is still what is returned.
            m_ToolExchange.SaveRestoreConfig();
            return result;
        }

        /// <summary>
        /// Sets the currently loaded tool id.
        /// </summary>
        /// <param name="thePosition">The tool table position.</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result SetCurrentlyLoadedTool(int thePosition)
        {
            if (thePosition != ActiveToolId)
            {
                changeCurrentToolId(thePosition);
                Result result = m_ToolExchange.SaveRestoreConfig();
                return result;
            }
            return Result.NoError;
        }

        /// <summary>
        /// Sets the id of the currently loaded tool.
        /// </summary>
        /// <param name="thePosition">The tool table position.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void changeCurrentToolId(int thePosition)
        {
            setCurrentToolValuesToDefault();
            // The pen is only told of the change when it exists. The id and tool fields
            // are reset either way.
            if (m_Pritalio.Pen != null)
            {
                // A non-negative position means a holder is loaded whose type is not yet known. A
                // negative one means no tool is loaded.
                if (thePosition >= 0)
                {
                    m_Pritalio.Pen.CurrentToolType = PritalioToolType.UNKNOWN;
                }
                else
                {
                    m_Pritalio.Pen.CurrentToolType = PritalioToolType.NONE;
                }
            }
            ActiveToolId = thePosition;
            CurrentlyLoadedTool = null;
            m_ToolExchange.SaveRestoreConfig();
        }

        /// <summary>
        /// Sets the current tool type.
        /// </summary>
        /// <param name="theToolType">The tool type.</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result SetCurrentToolType(PritalioToolType theToolType)
        {
            if (m_Pritalio.Pen != null)
            {
                // Nothing is set and the exchange is not completed when the type already matches.
                // This case still returns NoError.
                if (m_Pritalio.Pen.CurrentToolType != theToolType)
                {
                    m_Pritalio.Pen.CurrentToolType = theToolType;
                    m_Pritalio.Pen.CurrentToolType = theToolType;
                    m_ToolExchange.SaveRestoreConfig();
                }
                return Result.NoError;
            }
            return Result.CoordinateSystemNotInSync;
        }

        /// <summary>
        /// Gets the type of the loaded tool.
        /// </summary>
        /// <param name="theToolType">Type of the tool.</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetCurrentToolType(ref PritalioToolType theToolType)
        {
            if ((m_Pritalio != null) && (m_Pritalio.Pen != null))
            {
                theToolType = m_Pritalio.Pen.CurrentToolType;
                return Result.NoError;
            }
            return Result.InvalidCoordinateSystem;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result ShowStressTestDialog()
        {
            ToolExchangeStressTest stressTest = new ToolExchangeStressTest(this);
            ToolExchangeStressTestDialog dialog = new ToolExchangeStressTestDialog(stressTest, true);
            dialog.ShowDialog();
            // The dialog is reported as closed only after the modal dialog has closed.
            m_Pritalio.EventsAndMessages.fireDialogClosed(Dialogs.ToolExchangeStressTest, true);
            return Result.NoError;
        }

        /// <summary>
        /// Updates the tool parameters.
        /// </summary>
        /// <param name="theTool">The tool.</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result UpdateToolParameters(ToolInstance theTool)
        {
            // A negative id means no tool is loaded, so there is nothing to update.
            if (ActiveToolId < 0)
            {
                return Result.ToolLibraryNotAvailable;
            }
            if (CurrentlyLoadedTool == null)
            {
                return Result.InvalidParameters;
            }
            if (theTool == null)
            {
                return Result.InvalidParameters;
            }
            // Only a new instance of the same tool (GUID) may replace the loaded one. Swapping to a
            // different tool must go through SetCurrentlyLoadedTool.
            if (CurrentlyLoadedTool.GUID != theTool.GUID)
            {
                return Result.InvalidParameters;
            }
            CurrentlyLoadedTool = theTool;
            return SyncToolParameters();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetToolHolderSpotsWithTool(ToolClass theToolType, out bool theHasMagazine, out List<int> theToolHolderIds)
        {
            theToolHolderIds = new List<int>();
            if (ToolHolderMagazine != null)
            {
                // The lookup finds every holder whose class matches, not only the first one. A
                // magazine that exists but is empty reports false with an empty list.
                theHasMagazine = (ToolHolderMagazine.Count > 0);
                for (int i = 1; i <= ToolHolderMagazine.Count; i++)
                {
                    if (ToolHolderMagazine[i].ToolType_ClassId == theToolType.ClassID)
                    {
                        theToolHolderIds.Add(i);
                    }
                }
                return Result.NoError;
            }
            // The list is always non-null, even when there is no magazine, so callers can iterate
            // without checking it.
            theHasMagazine = false;
            return Result.NoError;
        }

        /// <summary>
        /// Checks whether a valid task exists for the given tool class.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool HasToolValidTask(ToolClass theTool)
        {
            ToolTask task;
            if (GALDELIO.Pritalio.Machines.Common.ToolControllerUtility.GetToolTask(theTool, m_Pritalio, out task) != Result.NoError || task == null)
            {
                return false;
            }
            // Dummy tasks skip the limit checks and always count as valid.
            return task is DummyPritalioTask ? true : IsToolTaskValidForMachine(task);
        }

        /// <summary>
        /// Determines whether [is next tool task valid for machine] [the specified task].
        /// </summary>
        /// <param name="theTask">The task.</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsToolTaskValidForMachine(ToolTask theTask)
        {
            if (theTask == null)
                return false;
            // Each limit is checked only when it is greater than zero, so a zero or negative limit
            // disables that bound. The spindle speed limit applies only to spindle tools that have a
            // known class.
            // Cutting and plunge speeds are both checked against the same feed rate range.
            if (m_Pritalio.DefaultMovementValues.MinVelocityXY_mm_s > 0 && theTask.FeedSpeed < m_Pritalio.DefaultMovementValues.MinVelocityXY_mm_s)
                return false;
            if (m_Pritalio.DefaultMovementValues.MinVelocityXY_mm_s > 0 && theTask.ZSpeed < m_Pritalio.DefaultMovementValues.MinVelocityXY_mm_s)
                return false;
            if (m_Pritalio.PritalioSettings.MaxRotation_rpm > 0 && theTask.RotationSpeed > m_Pritalio.PritalioSettings.MaxRotation_rpm && theTask.ToolClass != null && ToolControllerUtility.IsSpindleTool(theTask.ToolClass))
                return false;
            if (m_Pritalio.DefaultMovementValues.MaxVelocityXY_mm_s > 0 && theTask.FeedSpeed > m_Pritalio.DefaultMovementValues.MaxVelocityXY_mm_s)
                return false;
            if (m_Pritalio.DefaultMovementValues.MaxVelocityXY_mm_s > 0 && theTask.ZSpeed > m_Pritalio.DefaultMovementValues.MaxVelocityXY_mm_s)
                return false;

            return true;
        }

        #endregion Interface methods

        #region Accessors for external tools

        /// <summary>
        /// Synchronizes the tool parameters.
        /// </summary>
        /// <param name="theTool">The tool.</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Result SyncToolParameters(ToolInstance theTool)
        {
            // This sets the backing field directly and bypasses the CurrentlyLoadedTool property
            // before syncing.
            m_CurrentlyLoadedTool = theTool;
            return SyncToolParameters();
        }

        #endregion Accessors for external tools

        #region tool type of a holder
        /// <summary>
        /// The tool type a holder number tells: a holder (0 or more) holds a tool of a type not yet known, a negative
        /// number none (as when the loaded tool is changed).
        /// </summary>
        public PritalioToolType GetToolTypeFromIndex(int theToolHolderId)
        {
            return theToolHolderId >= 0 ? PritalioToolType.UNKNOWN : PritalioToolType.NONE;
        }
        #endregion
    }
}
