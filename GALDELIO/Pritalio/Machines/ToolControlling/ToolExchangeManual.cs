/*
 * Supports a tool exchange in which the operator swaps tools by hand. Pick-up, lay-down and
 * exchange requests all go to the base class's ManualToolExchange. The geometry and safety queries
 * return fixed neutral answers: no safety movement, no safe path, no magazine conflict, zero
 * change height, spot 0 and a fixed camera area. ExchangeTool checks and converts the tool type
 * before the manual step. It records the loaded tool and syncs parameters only after that step
 * succeeds.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using DeviceError;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines.Common;
using Maths = GALDELIO.Core.Utility.Maths;

#endregion

namespace GALDELIO.Pritalio.Machines.ToolControlling
{
    [ComVisible(false)]
    internal class ToolExchangeManual : ToolExchange
    {
        public ToolExchangeManual(GALDELIO.Pritalio.Machines.ToolControlling.ToolController theController)
            : base(theController)
        {
        }

        #region Properties

        public override bool IsAutomaticToolExchangeSwitchedOff
        {
            set
            {
                // Any assignment, true or false, stores true, so automatic exchange stays switched
                // off here.
                m_IsAutomaticToolExchangeSwitchedOff = true;
            }
        }

        #endregion

        internal override Result CheckSafetyMovementWorkingArea(Point2D aCurrentPosition_mm,
                                                                Point2D aPositionToReach_mm,
                                                                out bool isCheckForSafetyMovement)
        {
            // No safety movement is requested for any pair of positions, which fits
            // isHeadBehindMagazine always returning false.
            isCheckForSafetyMovement = false;
            return Result.Success;
        }

        protected override Result executeExchangeTool(int theTool, PritalioToolType theToolType)
        {
            // A manual step runs only if a tool is requested or one is mounted. For example,
            // theTool -1 with ActiveToolId -1 returns Success without calling ManualToolExchange.
            if (theTool >= 0 || m_Controller.ActiveToolId >= 0)
            {
                return ManualToolExchange(theTool, theToolType);
            }
            return Result.Success;
        }

        public override Result GetSpotWithTool(ToolInstance theTool, out int theToolHolderSpot)
        {
            // Every tool reports spot 0, since this exchange uses no holder positions.
            theToolHolderSpot = 0;
            return Result.Success;
        }

        internal override Result ExchangeTool(ToolInstance theTool)
        {
            if (!ToolTypeExtensions.IsPritalioTool(theTool.ToolClass.Type))
            {
                return Result.ToolTypeNotSupported;
            }

            // convert tool type
            PritalioToolType pritalioToolType = ToolTypeExtensions.ConvertToolType(theTool.ToolClass.Type);
            // The type is rejected here even though it passed IsPritalioTool, because it has no
            // PritalioToolType equivalent.
            if (pritalioToolType == PritalioToolType.NONE)
            {
                return Result.ToolTypeNotSupported;
            }

            // Passes the fixed tool number 1 together with the instance itself.
            Result result = ManualToolExchange(1, pritalioToolType, theTool);
            if (result != Result.Success)
            {
                return result;
            }

            // Set only after a successful manual step, so a failure keeps the previously loaded
            // tool.
            m_Controller.CurrentlyLoadedTool = theTool;

            return m_Controller.SyncToolParameters();
        }

        internal override bool isHeadBehindMagazine(Point3D theCurrentPosition)
        {
            return false;
        }

        internal override Result createSafePath(Point2D theStartPoint, Point2D theEndPoint,
                                                ref List<Point2D> theSafePath,
                                                out bool isSafePathNeeded)
        {
            // Direct moves are always allowed, and theSafePath is left untouched.
            isSafePathNeeded = false;
            return Result.Success;
        }

        internal override Result getCurrentChangeHeightLayDown_mm(out double theChangeHeight)
        {
            // No lay-down height applies, so the caller gets 0.
            theChangeHeight = 0;
            return Result.Success;
        }

        public override void GetToolHolderOffsetForAutomaticPositioning(ref Point2D theOffset_mm,
                                                                        out bool isAutomaticRecognitionPossible)
        {
            // theOffset_mm is left as passed in.
            isAutomaticRecognitionPossible = false;
        }

        /// <summary>
        /// The user puts the tool in by hand.
        /// </summary>
        protected override Result executePickUp(int theTool, PritalioToolType theToolType)
        {
            return ManualToolExchange(theTool, theToolType);
        }

        /// <summary>
        /// The user takes the tool out by hand.
        /// </summary>
        protected override Result executeLayDown()
        {
            // Tool -1 with type NONE means no tool is to be mounted.
            return ManualToolExchange(-1, PritalioToolType.NONE);
        }

        internal override Result CheckToolExchangeState()
        {
            return Result.Success;
        }

        internal override Result GetCameraWorkingArea(out Maths.Rect2D theWorkingArea_mm)
        {
            theWorkingArea_mm = new Maths.Rect2D(0, 99999, 0, 99999);
            return Result.Success;
        }
    }
}
