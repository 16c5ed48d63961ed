/*
 * Adjusts the inherited command availability for this machine variant. The base rules run first,
 * and then a group of commands is recomputed from the current selection, whether the 3D view is
 * open, the application mode and the job type. Commands are addressed by the integer ids in the
 * nested Commands class. checkIsContourRoutingAlgo scans the document's algorithms to decide
 * whether the strip command is available. The pass ends by asking the machine controller to
 * refresh the machine and camera menus.
 */
using System.Collections.Generic;
using GALDELIO.Core.IContracts;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.CPro2DBase.OCC.Algo;

namespace GALDELIO.Pritalio.UI
{
    class CommandAvailabilityController : GALDELIO.CPro2DBase.UI.CommandAvailabilityController
    {
        #region Construction
        //--------------------------------------------------
        public CommandAvailabilityController()
            : base()
        {
        }
        #endregion
        
        #region Protected Methods
        //--------------------------------------------------
        protected override void updateCommandAvailability()
        {
            // In processing look mode the method returns here, before the base rules, any setting
            // below or the menu refresh run.
            if (UILogicController.InstanceRP.MachineControllerPritalio.IsProcessingLookMode)
                return;

            // The base runs first so that the settings below override it, and the regionize step
            // reads what the base decided.
            base.updateCommandAvailability();

            bool machineConnected = MachineProcessDatas.Is3DJob
                || UILogicController.InstanceRP.MachineControllerPritalio.IsMachineConnected;

            ISelectionData selData = UILogicController.SelectionController.SelectedData();
            // Maps each selected object type to the keys of the selected objects of that type.
            IDictionary<ObjectType, IList<int>> selectedObjects = selData.GetSelectedByType();

            bool is3DViewOpen = (UILogicController.MainFrame as FormMainFrame).ViewFrame3D.IsOpen;

            this.setIsAvailable(Commands.AlgoEditStrip, checkIsContourRoutingAlgo());

            // Regionize can only be widened here: if the base already enabled it, it stays
            // enabled; otherwise it needs the 3D view open and a selection containing the listed
            // types.
            if (!this.IsAvailable(Commands.OperationEditContourRegionize))
            {
                this.setIsAvailable(Commands.OperationEditContourRegionize, is3DViewOpen && this.containsType(selectedObjects,
                    new ObjectType[] { ObjectType.TrackLine, ObjectType.TrackOval, ObjectType.Toolpath, ObjectType.TrackRectangle, ObjectType.Outline })
                    );
            }

            // Without the 3D view open, reset view is always disabled, whatever the base set.
            if (!is3DViewOpen)
                this.setIsAvailable(Commands.ViewReset3D, false);

            this.setIsAvailable(Commands.AlgoEditSolderStopPassesDialog,
                       this.containsType(selectedObjects, new ObjectType[] { ObjectType.Outline }));

            bool canMoveUp = false;
            bool canMoveDown = false;
            if (this.containsType(selectedObjects, new ObjectType[] { ObjectType.Toolpath }))
            {
                // Indexing is only reached after the Toolpath type was found in the map.
                IList<int> toolpaths = selectedObjects[ObjectType.Toolpath];
                // Moving is offered only for exactly one selected toolpath, so with two or more
                // both move commands stay disabled.
                if (toolpaths.Count == 1)
                {
                    // Up asks whether the Best processing-order change is possible for that
                    // toolpath; down asks the same for the Worst change.
                    canMoveUp = OperationChangeToolpathProcessingOrder.IsPossibleOperation(OperationID2DBase.ChangeToolpathProcessingOrderBest, toolpaths[0]);
                    canMoveDown = OperationChangeToolpathProcessingOrder.IsPossibleOperation(OperationID2DBase.ChangeToolpathProcessingOrderWorst, toolpaths[0]);
                }
            }

            this.setIsAvailable(Commands.OperationMoveToolpathUp, canMoveUp);
            this.setIsAvailable(Commands.OperationMoveToolpathDown, canMoveDown);

            bool isCamMode = false;
            // When the controller or its Pritalio is null, the mode stays false and registration
            // restore is disabled.
            if (UILogicController.InstanceRP.MachineControllerPritalio != null
                && UILogicController.InstanceRP.MachineControllerPritalio.Pritalio != null)
            {
                isCamMode = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.ApplicationMode
                    == ApplicationMode.CAMMode;
            }
            this.setIsAvailable(Commands.FileMachineRestoreVBoardRegistration, isCamMode);

            bool is3DJob = MachineProcessDatas.Is3DJob;
            // The 3D display command follows the job type alone.
            this.setIsAvailable(Commands.EdtDisplay3D, is3DJob);

            UILogicController.InstanceRP.MachineControllerPritalio.UpdateMachineAndCameraMenus();
        }
        #endregion
        #region Non-accessible Methods
        /// <summary>
        /// The commands whose availability this controller sets: the id of the operation that
        /// carries each; the commands that no operation of this build carries keep their
        /// availability under keys of their own.
        /// </summary>
        private static class Commands
        {
            /// <summary>
            /// The first three ids reuse operation ids; the remaining commands use the fixed keys
            /// 3100 to 3104.
            /// </summary>
            public const int OperationMoveToolpathUp = (int)OperationID2DBase.MoveToolpathUp;
            public const int OperationMoveToolpathDown = (int)OperationID2DBase.MoveToolpathDown;
            public const int EdtDisplay3D = (int)GALDELIO.Core.UI.OperationID.Display3D;
            public const int AlgoEditStrip = 3100;
            public const int OperationEditContourRegionize = 3101;
            public const int ViewReset3D = 3102;
            public const int AlgoEditSolderStopPassesDialog = 3103;
            public const int FileMachineRestoreVBoardRegistration = 3104;
        }

        //--------------------------------------------------
        private bool checkIsContourRoutingAlgo()
        {
            // The algorithm helper is built before the null check on the document.
            ContourRoutingAlgo algo = new ContourRoutingAlgo(UILogicController.Document as GALDELIO.Core.OCC.Common.OccDocument);
            IDocument document = UILogicController.Document;
            bool result = false;

            if (document == null)
                return false;

            // Stops at the first contour-routing algorithm; with no algorithms the result stays
            // false.
            foreach (int algoKey in document.GetObjects(ObjectType.Algorithm))
            {
                if (algo.IsContourRoutingAlgo(algoKey) == true)
                {
                    result = true;
                    break;
                }
            }

            return result;
        }
        #endregion
    }
}
