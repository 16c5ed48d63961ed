/*
 * Shows a rubber-band line from the last clicked point to the cursor, either in the 2D view or in
 * the machining view, and puts the length from PropertyMeasure in the status bar. resumeOperation
 * hooks the click and move handlers onto the chosen view, freezes its primitive updates, shows the
 * properties in the grid and sends ESC to OnKeyDown. suspendOperation undoes each of these steps.
 * Clicks and moves only write points into the properties. Each Modified event from the properties
 * redraws the line, updates the status bar and refreshes the property view. Commit and abort add
 * no work of their own.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Pritalio.OCC.Algo;
using GALDELIO.Core.Utility;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.Client;

using GALDELIO.Core.UI.View3D;

namespace GALDELIO.Pritalio.UI
{
    internal sealed class OperationMeasure : OperationController
    {
        public PropertyMeasure Properties
        {
            get
            {
                return myProperties;
            }
            // Moves the Modified subscription from the old object to the new one, so only the
            // current properties drive OnObjectModified; null is accepted and leaves nothing
            // subscribed.
            set
            {
                if (null != myProperties)
                {
                    myProperties.Modified -= OnObjectModified;
                }
                myProperties = value;
                if (null != myProperties)
                {
                    myProperties.Modified += OnObjectModified;
                }
            }
        }


        public OperationMeasure() :
            base(1037)
        {
            this.Properties = new PropertyMeasure();
            // The delegates are kept in fields so that resumeOperation and suspendOperation
            // subscribe and unsubscribe the same instances.
            myPointClickedHandler = OnPointClick;
            myPointMovedHandler = OnPointMoved;
            myKeyDownHandler = OnKeyDown;
            myCurrentSegId = BaseModel.InvalidID;
        }


        protected override void startOperation()
        {
            // Clears any old segment id and resets the points before resumeOperation hooks up the
            // view.
            myCurrentSegId = BaseModel.InvalidID;
            startPointSelection();

            resumeOperation();
        }


        protected override void stopOperation()
        {
            // Suspends first so the view and key hooks are released, then resets the status bar
            // length to zero.
            suspendOperation();

            // Clean up status bar.
            (UILogicController.MainFrame as FormMainFrame).SetLength(0.0);
        }


        protected void startPointSelection()
        {
            if (null != myProperties)
            {
                myProperties.Init();
            }
        }


        protected override void resumeOperation()
        {
            // Cleared first so that, if neither view is found, suspendOperation sees null and
            // skips the view cleanup.
            myActiveView = null;
            ViewType type = UILogicController.MainFrame.ActiveViewType;

            // The 2D view is used whenever the top view is visible, unless the machining view is
            // the active one; otherwise the machining view.
            bool isView2D = (type != ViewType.MachiningView3D) && UILogicController.MainFrame.GetView(ViewType.TOP).Visible;

            // For example, with the machining view active the machining view is used even when the
            // top view is visible.
            myActiveView = isView2D ? OperationUtilities.GetView2D() : OperationUtilities.GetMachiningView();
            if (null != myActiveView)
            {
                myActiveView.ActivateExternalPointClickedHandler(true);
                myActiveView.PointClicked += myPointClickedHandler;
                myActiveView.PointMoved += myPointMovedHandler;

                // The previous mode is saved here and restored in suspendOperation; primitive
                // updates stay disabled while measuring.
                mySavedMode = myActiveView.DisplayerPrimitives.UpdateMode;
                myActiveView.DisplayerPrimitives.UpdateMode = GALDELIO.Core.UI.View3D.ViewUpdateMode.Disabled;
                myActiveView.VPort.Render();
            }

            // Set up properties
            FormMainFrame mainFrame = (UILogicController.MainFrame as FormMainFrame);
            mainFrame.PropertyViewFrame.PropertyGrid.SelectedObject = myProperties;

            // Detaching the selection view keeps selection changes from driving the property view
            // while the measure properties are shown; suspendOperation reinstalls it.
            UILogicController.SelectionController.RemoveSelectionView(UILogicController.PropertyViewController);

            // Redirect any ESC press to our private handler.
            myMainFrameKeyPreview = (UILogicController.MainFrame as Form).KeyPreview;
            (UILogicController.MainFrame as Form).KeyPreview = true;
            (UILogicController.MainFrame as Control).KeyDown += myKeyDownHandler;
        }


        protected override void suspendOperation()
        {
            if (null != myActiveView)
            {
                myActiveView.ActivateExternalPointClickedHandler(false);
                myActiveView.PointClicked -= myPointClickedHandler;
                myActiveView.PointMoved -= myPointMovedHandler;

                // The temporary line exists only after the first click; removing it and resetting
                // the id lets the next resume start without a line.
                if (myCurrentSegId != BaseModel.InvalidID)
                {
                    myActiveView.DisplayerPrimitives.RemoveTemporary(myCurrentSegId);
                    myActiveView.DisplayerPrimitives.UpdateTemporaryContext();
                    myCurrentSegId = BaseModel.InvalidID;
                }

                myActiveView.DisplayerPrimitives.UpdateMode = mySavedMode;
            }

            // Reconnect property view.
            UILogicController.SelectionController.InstallSelectionView(UILogicController.PropertyViewController);
            // Passes an empty list, which leaves nothing selected once the property view is back.
            UILogicController.SelectionController.SetSelected(new List<int>());

            // undo key redirection
            (UILogicController.MainFrame as Control).KeyDown -= myKeyDownHandler;
            (UILogicController.MainFrame as Form).KeyPreview = myMainFrameKeyPreview;
        }


        public override bool CanBeReplaced(int theOtherOperationID)
        {
            // Any other operation may replace this one at any time.
            return true;
        }


        private void OnObjectModified(object sender, EventArgs e)
        {
            // Update temporary line
            if (this.Properties.PreviousPoint.IsValid() &&
                this.Properties.CurrentPoint.IsValid() &&
                myCurrentSegId != BaseModel.InvalidID)
            {
                // Nodes are in the order x1, y1, x2, y2, from the previous point to the current
                // one.
                IList<double> pNodes = new List<double>(4);
                pNodes.Add(this.Properties.PreviousPoint.X);
                pNodes.Add(this.Properties.PreviousPoint.Y);
                pNodes.Add(this.Properties.CurrentPoint.X);
                pNodes.Add(this.Properties.CurrentPoint.Y);

                myActiveView.DisplayerPrimitives.DisplayTemporary(myCurrentSegId, pNodes, Color.YellowGreen);
                myActiveView.DisplayerPrimitives.UpdateTemporaryContext();
            }

            // Update status bar
            (UILogicController.MainFrame as FormMainFrame).SetLength(this.Properties.Length);

            UILogicController.PropertyViewController.Refresh();
        }


        private void OnPointClick(object sender, ClickEventArgs args)
        {
            // Activate rubber band line if not yet done.
            if (myCurrentSegId == BaseModel.InvalidID)
            {
                // The temporary line is created only on the first click; later clicks reuse it and
                // just move its start point.
                myCurrentSegId = myActiveView.DisplayerPrimitives.CreateTemporary(PrimitiveType.Line);
            }
            myProperties.PreviousPoint.SetCoords(args.X, args.Y);
        }


        private void OnPointMoved(object sender, ClickEventArgs args)
        {
            // Only stores the cursor position; any redraw comes through the Modified handler.
            myProperties.CurrentPoint.SetCoords(args.X, args.Y);
        }


        private void OnKeyDown(object theSender, KeyEventArgs theArgs)
        {
            // Marks the key as handled so that other handlers skip ESC after the abort.
            if (theArgs.KeyCode == Keys.Escape)
            {
                Abort();
                theArgs.Handled = true;
            }
        }


        #region Swallow Commit and Abort Controller

        /// <summary>
        /// Empty so that Abort and Commit run no extra work for this operation.
        /// </summary>
        protected override void abortOperation()
        {
            // Intentional: Swallow Operation
        }


        protected override void commitOperation()
        {
            // Intentional: Swallow Operation
        }

        #endregion


        // -- Private Members ----------------------------------------

        private EventHandler<ClickEventArgs> myPointClickedHandler;
        private EventHandler<ClickEventArgs> myPointMovedHandler;

        private ViewController myActiveView;
        private GALDELIO.Core.UI.View3D.ViewUpdateMode mySavedMode;
        private PropertyMeasure myProperties;
        /// <summary>
        /// Holds BaseModel.InvalidID while no temporary line exists.
        /// </summary>
        private int myCurrentSegId;
        private KeyEventHandler myKeyDownHandler;
        /// <summary>
        /// The main frame's earlier KeyPreview setting, restored when the operation is suspended.
        /// </summary>
        private bool myMainFrameKeyPreview;
    }
}
