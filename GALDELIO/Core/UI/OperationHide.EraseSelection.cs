using System.Collections.Generic;
using System.Windows;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common;

namespace GALDELIO.Core.UI {
    /// <summary>
    /// Remove the current selection from the given viewtypes
    /// </summary>
    public sealed class OperationHide : GALDELIO.Core.UI.Common.OperationController {

        /// <summary>
        /// Holds the views, from one to three, from which the selected objects are erased.
        /// Duplicates are not removed.
        /// </summary>
        private List<ViewType> myViewTypes;
        /// <summary>
        /// Default ctor. for hiding.
        /// </summary>
        /// <param name="theOperationId">The operation is relevant for hiding.</param>
        /// <param name="theViewType">The viewtype the objects will erase.</param>
        public OperationHide(int theOperationId, ViewType theViewType)
            : base(theOperationId) {
            myViewTypes = new List<ViewType>();
            myViewTypes.Add(theViewType);
        }
        /// <summary>
        /// Default ctor. for hiding.
        /// </summary>
        /// <param name="theOperationId">The operation is relevant for hiding.</param>
        /// <param name="theViewType1">The first viewtype the objects will erase.</param>
        /// <param name="theViewType2">The second viewtype the objects will erase.</param>
        public OperationHide(int theOperationId, ViewType theViewType1, ViewType theViewType2)
            : this(theOperationId, theViewType1) {
            myViewTypes.Add(theViewType2);
        }
        /// <summary>
        /// Default ctor. for hiding.
        /// </summary>
        /// <param name="theOperationId">The operation is relevant for hiding.</param>
        /// <param name="theViewType1">The first viewtype the objects will erase.</param>
        /// <param name="theViewType2">The second viewtype the objects will erase.</param>
        /// <param name="theViewType3">The third viewtype the objects will erase.</param>
        public OperationHide(int theOperationId, ViewType theViewType1, ViewType theViewType2, ViewType theViewType3)
            : this(theOperationId, theViewType1, theViewType2) {
            myViewTypes.Add(theViewType3);
        }
        /// <inherit cref="OperationController.IsGranted"/>
        public override bool IsGranted()
        {
            return true;
        }
        /// <inherit cref="OperationController.startOperation"/>
        protected override void startOperation() {
            // The selection is read once and the same object list is erased from each view in
            // turn. Nothing is recorded to restore the objects, and abort and commit do nothing.
            IList<int> objects = UILogicController.SelectionController.Selected();
            DisplayController display = UILogicController.DisplayController;
            foreach (ViewType viewType in myViewTypes) {
                display.EraseObjects(objects, viewType);
            }
            // The operation commits immediately at start, so it never stays active and waits for
            // input.
            Commit();
        }
        /// <inherit cref="OperationController.abortOperation"/>
        protected override void abortOperation()
        {
        }
        /// <inherit cref="OperationController.commitOperation"/>
        protected override void commitOperation()
        {
        }
        /// <inherit cref="OperationController.stopOperation"/>
        protected override void stopOperation()
        {
        }
        /// <inherit cref="OperationController.resumeOperation"/>
        protected override void resumeOperation()
        {
        }
        /// <inherit cref="OperationController.suspendOperation"/>
        protected override void suspendOperation()
        {
        }
        /// <inherit cref="object.ToString"/>
        public override string ToString()
        {
            return OperationStack.ToString(this);
        }
    } // class OperationHide
} // namespace GALDELIO.Core.UI
