namespace GALDELIO.CPro2DBase.UI
{
    using GALDELIO.Core.UI;
    using GALDELIO.Core.UI.Common;
    using GALDELIO.Core.IContracts;
    using GALDELIO.Core.UI.View3D;
    using System.Collections.Generic;

    /// <summary>
    /// The layer and polygon-selection commands the operations of this file serve, by their operation ids.
    /// </summary>
    internal enum Operation
    {
        VisibilityTopLayerMask = OperationID2DBase.SelectedLayersVidible,
        VisibilityTopLayerOther = OperationID2DBase.SelectedLayersInvidible,
        SelectTopLayerMask = OperationID2DBase.SelectedLayersSelectable,
        SelectTopLayerOther = OperationID2DBase.SelectedLayersNotSelectable,
        ConfirmPolygonalSelectionEscape = OperationID2DBase.PolygonSelectionRollback,
        ConfirmPolygonalSelectionReturn = OperationID2DBase.PolygonSelectionConfirm,
        ConfirmPolygonalSelectionDelete = OperationID2DBase.PolygonSelectionCancel
    }

    /// <summary>
    /// The operation handling visibility of selected layers.
    /// </summary>
    internal sealed class OperationSelectedLayersChangeVisibility : OperationController
    {
        private readonly bool myNewValue;
        private readonly int myOperationID;

        public OperationSelectedLayersChangeVisibility(bool theNewValue, int theOperationID)
            : base(theOperationID)
        {
            myNewValue = theNewValue;
            myOperationID = theOperationID;
        }

        /// <summary>
        /// The start operation callback.
        /// This function is called after the operation is initialized.
        /// The invocation of this function is the signal that the operation should
        /// really change there states and requirements.
        /// The whole operation should be done here. The operation must be also removed only here.
        /// </summary>
        protected override void startOperation()
        {
            switch (myOperationID)
            {
                // The mask and other top-layer IDs share one path, and both update every view of
                // type ViewType.MaskViewC.
                case (int)Operation.SelectTopLayerMask:
                case (int)Operation.SelectTopLayerOther:
                    // The using block disposes the enumerator even if a cast or an update throws.
                    using (IEnumerator<IDisplayView> myDisplayViewEnumerator = UILogicController.DisplayController.DisplayViews(ViewType.MaskViewC).GetEnumerator())
                    {
                        while (myDisplayViewEnumerator.MoveNext())
                        {
                            // A direct cast is used here, so any view listed under
                            // ViewType.MaskViewC that is not a LayerViewController throws an
                            // InvalidCastException and stops the loop part way.
                            var myView = (LayerViewController)myDisplayViewEnumerator.Current;
                            myView.UpdateSelProp(myNewValue);
                        }
                    }
                    break;

                // Same loop as the selection case, but it updates the visibility property instead
                // of the selection property.
                case (int)Operation.VisibilityTopLayerMask:
                case (int)Operation.VisibilityTopLayerOther:
                    using (IEnumerator<IDisplayView> myDisplayViewEnumerator = UILogicController.DisplayController.DisplayViews(ViewType.MaskViewC).GetEnumerator())
                    {
                        while (myDisplayViewEnumerator.MoveNext())
                        {
                            var myView = (LayerViewController)myDisplayViewEnumerator.Current;
                            myView.UpdateVisProp(myNewValue);
                        }
                    }
                    break;
            }
            // Commit is reached for every ID, including IDs not handled above, because the
            // operation must be removed here and nowhere else.
            Commit();
        }

        /// <summary>
        /// The abort operation callback.
        /// This function is called only if the abort function of this operation should
        /// really remove the pending results of this operation.
        /// </summary>
        protected override void abortOperation()
        { }

        /// <summary>
        /// The commit operation callback.
        /// This function is called if the commit function of this operation should
        /// really write the pending results of this operation.
        /// </summary>
        protected override void commitOperation()
        { }

        /// <summary>
        /// The stop operation callback.
        /// This function is called when the operation is stopped through another a concurrent operation
        ///  this is therefore a implicit abort.
        /// </summary>
        protected override void stopOperation()
        { }

        /// <summary>
        /// The resume callback.
        /// This function is called when the operation is resumed.
        /// </summary>
        protected override void resumeOperation()
        { }

        /// <summary>
        /// The suspend operation callback.
        /// This function is called when the operation is suspended.
        /// </summary>
        protected override void suspendOperation()
        { }
    }

    /// <summary>
    /// This operation class is used to implement 
    /// polygonal selection.
    /// </summary>
    internal class OperationPolygonalSelection : OperationController, IParameterizable
    {
        private ViewType myViewType;

        public OperationPolygonalSelection(int theOperationID)
            : base(theOperationID)
        {
        }

        #region Methods

        /// <summary>
        /// Starts the operation.
        /// </summary>
        protected override void startOperation()
        {
            myViewType = UILogicController.MainFrame.ActiveViewType;

            // With no active view there is nothing to act on, so the operation aborts and returns
            // without reaching Commit.
            if (myViewType == ViewType.None)
            {
                Abort();
                return;
            }

            using (var myDisplayViewEnumerator = UILogicController.DisplayController.DisplayViews(myViewType).GetEnumerator())
            {
                while (myDisplayViewEnumerator.MoveNext())
                {
                    // Views that are not a ViewController, or that do not support polygon
                    // selection, are skipped instead of failing the whole loop.
                    var myView = myDisplayViewEnumerator.Current as ViewController;
                    if ((myView == null) ||
                        (!myView.IsSupportPolygonSelection()))
                        continue;

                    // Every matching view of the active type gets the same action, so one key
                    // press ends the polygon selection in all of them. IDs other than the three
                    // below change nothing but still commit.
                    switch (ID)
                    {

                        case (int)Operation.ConfirmPolygonalSelectionEscape:
                            // Views without an active polygon selection are left alone, so the key
                            // press does nothing there.
                            if (myView.IsPolygonSelectionActive())
                            {
                                myView.RollBackPolygonSelection();
                            }
                            break;

                        case (int)Operation.ConfirmPolygonalSelectionReturn:
                            if (myView.IsPolygonSelectionActive())
                            {
                                myView.ConfirmPolygonSelection();
                            }
                            break;

                        case (int)Operation.ConfirmPolygonalSelectionDelete:
                            if (myView.IsPolygonSelectionActive())
                            {
                                myView.CancelPolygonSelection();
                            }
                            break;
                    }
                }
            }

            // Reached after the loop even when no view was changed, so the operation is always
            // removed once it has started with a valid view type.
            Commit();
        }

        protected override void stopOperation()
        {
        }

        /// <summary>
        /// Aborts the operation
        /// </summary>
        protected override void abortOperation()
        {
        }

        /// <summary>
        /// Commits the operation
        /// </summary>
        protected override void commitOperation()
        {
        }

        /// <summary>
        /// Resumes the operation after suspending
        /// </summary>
        protected override void resumeOperation()
        {
        }

        /// <summary>
        /// Suspends the operation
        /// </summary>
        protected override void suspendOperation()
        {
        }

        public void SetParameter(object theParameter)
        {
            // Parameters of any other type, and null, are ignored, and myViewType keeps its
            // previous value.
            if (theParameter is ViewType)
            {
                myViewType = (ViewType)theParameter;
            }
        }
        #endregion
    }
}
