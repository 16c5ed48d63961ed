/*
 * Works out where a project's grid of copies sits on a Pritalio machine: the offset that centres
 * the grid on the material or working area, and the box the placed copies cover, reflected when
 * the display is mirrored. Most methods read the Pritalio controller from
 * UILogicController.InstanceRP and return an empty or null result when it is absent.
 * ComputeCenterPoint relies on GetMachineArea for the target area. computePlacementBox uses
 * IsMachineMirrored, GetSoftframeArea and the home position from the settings to reflect the box.
 */
using GALDELIO.Core.UI;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.Auxiliaries;
using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.CPro2DBase.Machines.Auxiliaries;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.Core.Device.SyreDex;

namespace GALDELIO.Pritalio.UI
{
    /*! \defgroup UI User Interface
     * \ingroup Use
     * \brief All user interface modules for Pritalio X600 
     * @{
     */

    /*
    \defgroup UI_Placement Placement
    \brief Functions for compute placement
    \ingroup UI
    */

    /*!
    \class PlacementController

    \brief PlacementController implements the Placement

    \ingroup UI_Placement

    \par Provides:
    Control of the compute placement

    \see
    - \ref UI_Placement_page
    */

    public class PlacementController : GALDELIO.CPro2DBase.UI.PlacementController
    {
        #region Events

        #endregion
        #region Private Members

        #endregion
        #region Constructor

        //! Constructor
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PlacementController()
        {
        }

        #endregion
        #region Public Methods

        /// <summary>
        /// Returns the offset that puts the middle of the whole copy grid on the middle of the
        /// machine area. For example, a project box with X 0..10, SpacingX 2 and 3 copies, on an
        /// area with X 0..100, gives X = 50 - 17 = 33, so the copies span 33..67.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override Point2D ComputeCenterPoint(int theProjectID, CPro2DBase.UI.PlacementData thePlacement, out bool theWorkingArea)
        {
            Point2D aCenterPoint = new Point2D();
            // While the controller is missing or not connected, the caller gets (0,0) with
            // theWorkingArea false.
            theWorkingArea = false;
            MachineLogicController machinecontroller = UILogicController.InstanceRP.MachineControllerPritalio;

            if ((machinecontroller == null) || (machinecontroller.IsMachineConnected == false))
            {
                return aCenterPoint;
            }

            Rect2D aStencilPlacement = this.GetMachineArea(out theWorkingArea);
            this.GetSoftframeArea();

            if ((aStencilPlacement == null) || aStencilPlacement.IsVoid())
            {
                // The error message is shown only while AutoPlacementEcho is set. Clearing the
                // flag stops repeated calls from posting it again.
                if (AutoPlacementEcho)
                {
                    GALDELIO.Core.UI.UILogicController.MessageController.AddMessage(
                       GALDELIO.Core.IContracts.MSG_TYPE.MSG_BAD, TranslationController.tr(GALDELIO.StringFreezer.Resources.eYIf5BMTNt9E1sp7pC.eddZd7xLc(139048), this));
                    AutoPlacementEcho = false;
                }
                return aCenterPoint;
            }

            Rect2D aOverallPlacementRectangle = this.GetProjectGeomBox(theProjectID);

            // Pitch from one copy's start to the next, which is the project size plus the gap.
            double Width = aOverallPlacementRectangle.Width + thePlacement.SpacingX;
            double Height = aOverallPlacementRectangle.Height + thePlacement.SpacingY;

            // Midpoint of the grid extent, which runs from YMin to YMax + (CopyNumberY - 1) *
            // pitch.
            double GlobalPlacementHeight = (aOverallPlacementRectangle.YMin + aOverallPlacementRectangle.YMax + (Height * (thePlacement.CopyNumberY - 1))) / 2;
            double GlobalPlacementWidth = (aOverallPlacementRectangle.XMin + aOverallPlacementRectangle.XMax + (Width * (thePlacement.CopyNumberX - 1))) / 2;

            // Subtracting the grid midpoint from the area centre gives the shift that lines the
            // two centres up.
            aCenterPoint.X = (aStencilPlacement.XMin + aStencilPlacement.XMax) / 2 - GlobalPlacementWidth;
            aCenterPoint.Y = (aStencilPlacement.YMin + aStencilPlacement.YMax) / 2 - GlobalPlacementHeight;

            return aCenterPoint;
        }

        #endregion
        #region Protected And Private Methods

        /// <summary>
        /// Uses the controller's material rectangle and falls back to head 1's working area when
        /// that is null or void. theWorkingArea reports which of the two was used, and the result
        /// is null when there is no controller.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override Rect2D GetMachineArea(out bool theWorkingArea)
        {
            // Stays null when no Pritalio controller is available.
            Rect2D aRectangle = null;
            MachineLogicController machinecontroller = UILogicController.InstanceRP.MachineControllerPritalio;
            theWorkingArea = false;

            if (machinecontroller != null)
            {
                // the material area is used as structuring area
                aRectangle = machinecontroller.MaterialRectangle;

                if ((aRectangle == null) || aRectangle.IsVoid())
                {
                    theWorkingArea = true;

                    // The out argument replaces the void or null material rectangle in aRectangle.
                    machinecontroller.Pritalio.Head.GetWorkingArea(HeadTypes.Head1, out aRectangle);
                }
            }
            return aRectangle;
        }

        /// <summary>
        /// Returns the soft frame from the machine dimensions as a new Rect2D, so changing the
        /// result does not touch the settings object. Returns null when any link in the settings
        /// chain is missing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override Rect2D GetSoftframeArea()
        {
            Rect2D aRectangle = null;
            MachineLogicController machine = UILogicController.InstanceRP.MachineControllerPritalio;

            if (((machine != null) && 
                 (machine.Pritalio != null) &&
                 (machine.Pritalio.PritalioSettings != null) &&
                 (machine.Pritalio.PritalioSettings.Dimensions.SoftFrame_mm != null)) == false)
            {
                return aRectangle;
            }

            Rect2D aSoftFrameSize = machine.Pritalio.PritalioSettings.Dimensions.SoftFrame_mm;

            aRectangle = new Rect2D();
            aRectangle.XMin = aSoftFrameSize.XMin;
            aRectangle.XMax = aSoftFrameSize.XMax;
            aRectangle.YMin = aSoftFrameSize.YMin;
            aRectangle.YMax = aSoftFrameSize.YMax;

            return aRectangle;
        }

        /// <summary>
        /// Takes only X and Y from the configured home position and drops its Z. Returns null when
        /// the settings or the home position are missing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override Point2D GetHomePosition()
        {
            Point2D aPoint = null;
            MachineLogicController machine = UILogicController.InstanceRP.MachineControllerPritalio;

            if (((machine != null) &&
                 (machine.Pritalio != null) &&
                 (machine.Pritalio.PritalioSettings != null) &&
                 (machine.Pritalio.PritalioSettings.HomePosition_mm != null)) == false)
            {
                return aPoint;
            }

            aPoint = new GALDELIO.Core.Utility.Point2D();
            aPoint.X = machine.Pritalio.PritalioSettings.HomePosition_mm.X;
            aPoint.Y = machine.Pritalio.PritalioSettings.HomePosition_mm.Y;

            return aPoint;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool IsMachineMirrored()
        {
            // Reads the display's mirror state, not the machine controller.
            return UILogicController.InstanceRP.MachiningDisplay.MirrorState == MirrorState.Mirrored;
        }

        /// <summary>
        /// Bounding box of all placed copies in machine coordinates. It stays an empty Rect2D while
        /// the machine is not connected.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override Rect2D computePlacementBox(int theProjectID)
        {
            Rect2D aBox = new Rect2D();
            MachineLogicController machine = UILogicController.InstanceRP.MachineControllerPritalio;

            if ((machine != null) && machine.IsMachineConnected)
            {
                aBox = this.GetProjectGeomBox(theProjectID);
                PlacementData currentPlacementData = this.GetCurrentPlacement(theProjectID);

                // The current placement offset shifts the single-copy box before the box is
                // widened for the grid.
                aBox.Move(currentPlacementData.OffsetX, currentPlacementData.OffsetY);

                // Copies are laid out toward positive X, so only XMax grows. For example, a width
                // of 10, spacing of 2 and 3 copies add 24.
                if (currentPlacementData.CopyNumberX > 1)
                {
                    aBox.XMax += (aBox.Width + currentPlacementData.SpacingX) * (currentPlacementData.CopyNumberX - 1);
                }

                if (currentPlacementData.CopyNumberY > 1)
                {
                    aBox.YMax += (aBox.Height + currentPlacementData.SpacingY) * (currentPlacementData.CopyNumberY - 1);
                }

                if (this.IsMachineMirrored())
                {
                    // The reflection line depends on the home position and the soft frame minimum
                    // on the flipped axis.
                    Rect2D softFrameArea = this.GetSoftframeArea();
                    Point3D vHeadOffset = machine.Pritalio.PritalioSettings.HomePosition_mm;

                    // Mirroring about the X axis flips Y with y' = 2*homeY - softYMin - y. For
                    // example, homeY 100, softYMin 0 and a box at Y 10..30 give YMax 170 and YMin
                    // 190.
                    if (machine.Pritalio.MirroringAxis == MirroringAxisType.X)
                    {
                        aBox.YMax = 2 * vHeadOffset.Y - softFrameArea.YMin - aBox.YMax;
                        aBox.YMin = 2 * vHeadOffset.Y - softFrameArea.YMin - aBox.YMin;

                        // The reflection reverses the order of the bounds, so they are swapped
                        // back to keep min <= max, giving 170..190 in the example above.
                        if (aBox.YMin > aBox.YMax)
                        {
                            double YBoardMax = aBox.YMax;
                            aBox.YMax = aBox.YMin;
                            aBox.YMin = YBoardMax;
                        }
                    }
                    else
                    {
                        // Any other mirroring axis flips X in the same way, using the home X and
                        // the soft frame XMin.
                        aBox.XMax = 2 * vHeadOffset.X - softFrameArea.XMin - aBox.XMax;
                        aBox.XMin = 2 * vHeadOffset.X - softFrameArea.XMin - aBox.XMin;

                        if (aBox.XMin > aBox.XMax)
                        {
                            double XBoardMax = aBox.XMax;
                            aBox.XMax = aBox.XMin;
                            aBox.XMin = XBoardMax;
                        }
                    }
                }
            }

            return aBox;
        }

        #endregion
    }

    //! @}
}
