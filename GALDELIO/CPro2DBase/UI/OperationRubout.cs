/*
 * Runs the rubout-layer creation operation on top of the generic create-by-layer base, which is
 * given the CreateRubout id, the rubout layer descriptor and the rectangle, polygon and circle
 * operations. The drop-down gets one extra entry at the top that carries the layers matching that
 * descriptor. While the operation runs, the open path, closed path, circle path and text
 * operations are disabled. Stopping re-enables them, but only if the start actually disabled them.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using GALDELIO.Core.Utility;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;

using GALDELIO.CPro2DBase.ATE;

namespace GALDELIO.CPro2DBase.UI
{
    using OCC = GALDELIO.Core.OCC.Common;

    class OperationRubout : OperationCreateByLayer
    {
        /// <summary>
        /// Set only when startOperation has disabled the four operations and cleared once
        /// stopOperation re-enables them, so availability is restored only after a real change.
        /// </summary>
        private bool myStateChanged;

        #region public Interface

        public OperationRubout()
            : base((int)OperationID2DBase.CreateRubout)
        {
        }

        #endregion

        protected override int GetLayerTechDescriptor()
        {
            return OCC.LayerModel.TD_RUBOUT;
        }

        protected override string GetPredefinedLayerName()
        {
            return "PREDEFINED_LAYERNAME_RUBOUT";
        }

        protected override string GetPredefinedLayersToolTip()
        {
            return "";
        }

        /// <summary>
        /// The base fills the menu first; the extra item's Tag holds the list returned by
        /// GetLayersByTech for the rubout descriptor, which may be empty.
        /// </summary>
        public override void FillDropDown(ToolStripDropDownItem theItem)
        {
            base.FillDropDown(theItem);

            ToolStripMenuItem _item = new ToolStripMenuItem(TranslationController.tr("PREDEFINED_LAYER_ROUTEOUTLINE_ITEM", this));

            IList<int> _layers = myLayerModel.GetLayersByTech(GetLayerTechDescriptor());

            _item.Tag = _layers;

            // Index 0 puts the item above every entry the base added.
            theItem.DropDownItems.Insert(0, _item);
        }

        protected override string getLayerContainerName()
        {
            return TranslationController.tr("CONTOUR_CONTAINER", this);
        }

        protected override IList<int> GetCreateOperations()
        {
            // Ids of the rectangle, polygon and circle drawing operations offered for the layer.
            return new List<int>(
                new int[] { (int)OperationID2DBase.CreateRectangle,
                            (int)OperationID2DBase.CreatePolygon,
                            (int)OperationID2DBase.CreateCircle });
        }

        protected override void startOperation()
        {
            base.startOperation();

            // The operations are disabled only if the base start left the state as Done; otherwise
            // the flag stays false and stopOperation changes nothing.
            if (State == Core.IContracts.OperationState.Done)
            {
                OperationTracker _tracker = UILogicController.OperationTracker;

                _tracker.SetAvailabilityOfOperation(false, (int)OperationID2DBase.CreateOpenPath);

                _tracker.SetAvailabilityOfOperation(false, (int)OperationID2DBase.CreateClosedPath);

                _tracker.SetAvailabilityOfOperation(false, (int)OperationID2DBase.CreateCirclePath);

                _tracker.SetAvailabilityOfOperation(false, (int)OperationID2DBase.DefineText);

                myStateChanged = true;
            }
        }

        protected override void stopOperation()
        {
            base.stopOperation();

            // Clearing the flag afterwards means a repeated stop does not re-enable the operations
            // again.
            if (myStateChanged)
            {
                OperationTracker _tracker = UILogicController.OperationTracker;

                _tracker.SetAvailabilityOfOperation(true, (int)OperationID2DBase.CreateOpenPath);

                _tracker.SetAvailabilityOfOperation(true, (int)OperationID2DBase.CreateClosedPath);

                _tracker.SetAvailabilityOfOperation(true, (int)OperationID2DBase.CreateCirclePath);

                _tracker.SetAvailabilityOfOperation(true, (int)OperationID2DBase.DefineText);

                myStateChanged = false;
            }
        }
    }
}
