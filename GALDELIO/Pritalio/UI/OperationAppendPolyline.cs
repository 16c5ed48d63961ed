/*
 * Lets the user continue a polyline from a given start point by clicking in the 2D view, reusing
 * the polyline-creation operation and its FormCreatePolyline view. SetParameter seeds the form
 * with the start point and moves PointIndex on to EndPoint. startOperation refuses to run unless
 * that has happened, then creates two temporary display primitives and calls resumeOperation.
 * resumeOperation subscribes to view clicks, moves and drags and to main-frame key presses, and
 * suspendOperation undoes each subscription. The myPointMoved flag links pointer motion to
 * addPoint: a click adds an element only after the pointer has moved or dragged since the last
 * added element.
 */
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.UI;
using GALDELIO.Core.Utility;
using System;
using System.Windows.Forms;
using MSG_TYPE = GALDELIO.Core.IContracts.MSG_TYPE;

namespace GALDELIO.Pritalio.UI
{
    internal class OperationAppendPolyline : OperationCreatePolyline, IParameterizable
    {
        /// <summary>
        /// Built once in the constructor so resumeOperation and suspendOperation add and remove the
        /// same handler instance.
        /// </summary>
        private EventHandler<ClickEventArgs> myPointDraggedHandler;
        /// <summary>
        /// Set by OnPointMoved, which drags also reach. Cleared in resumeOperation and after a
        /// successful AddElement, and addPoint ignores clicks while it is false.
        /// </summary>
        private bool myPointMoved;

        /// <summary>
        /// Raised by addPoint only after AddElement succeeds.
        /// </summary>
        public event EventHandler PointAdded;

        public OperationAppendPolyline()
            : base(OperationID.APPEND_POLYLINE)
        {
            myPointDraggedHandler = new EventHandler<ClickEventArgs>(OnPointDragged);
            myKeyDownHandler = new KeyEventHandler(OnKeyDown);
        }

        public void SetParameter(object theParameter)
        {
            // A null or non-Point2D parameter is ignored and leaves the form unchanged.
            if(theParameter != null && theParameter is Point2D)
            {
                var aStartPoint = theParameter as Point2D;
                var aOperationView = OperationView as FormCreatePolyline;
                // The form is reset before the start point is stored. PointIndex then moves to
                // EndPoint, so the next click defines the end rather than the start.
                aOperationView.InitDefault();
                aOperationView.CurrentElement.StartPoint = aStartPoint;

                aOperationView.PointIndex = GeomElementPointType.EndPoint;
            }
        }

        public override bool IsReadyToStart()
        {
            return true;
        }

        public override bool CanBeReplaced(int theOtherOperationID)
        {
            return false;
        }

        protected override void startOperation()
        {
            // Aborts when PointIndex, as an integer, is below 1, for example when SetParameter
            // never received a Point2D.
            if ((int)(OperationView as FormCreatePolyline).PointIndex < 1)
            {
                Abort();
                return;
            }

            // The polygon is added first and the dot second. When these are the list's only
            // entries, Count - 2 in OnObjectModified is 0, which is the polygon.
            int aPrimID = OperationUtilities.GetView2D().DisplayerPrimitives.CreateTemporary(GALDELIO.Core.UI.View3D.PrimitiveType.Polygon);
            this.myTempObjList.Add(aPrimID);

            aPrimID = OperationUtilities.GetView2D().DisplayerPrimitives.CreateTemporary(GALDELIO.Core.UI.View3D.PrimitiveType.Dot);
            this.myTempObjList.Add(aPrimID);

            resumeOperation();
        }

        protected override void resumeOperation()
        {
            var aView2D = OperationUtilities.GetView2D();
            if (aView2D != null)
            {
                aView2D.ActivateExternalPointClickedHandler(true);
                aView2D.PointClicked += myPointClickedHandler;
                aView2D.PointMoved += myPointMovedHandler;
                aView2D.PointDragged += myPointDraggedHandler;
            }
            // The main frame's KeyPreview is saved so suspendOperation can restore it. It is
            // forced on so the frame sees key presses first and Escape reaches OnKeyDown.
            myMainFrameKeyPreview = ((Form)UILogicController.MainFrame).KeyPreview;
            ((Form)UILogicController.MainFrame).KeyPreview = true;
            ((Control)UILogicController.MainFrame).KeyDown += myKeyDownHandler;
            // A fresh resume requires a new move before the first click counts.
            myPointMoved = false;
        }

        protected override void suspendOperation()
        {
            ViewController aView2D = OperationUtilities.GetView2D();
            if (aView2D != null)
            {
                aView2D.ActivateExternalPointClickedHandler(false);
                aView2D.PointClicked -= myPointClickedHandler;
                aView2D.PointMoved -= myPointMovedHandler;
                aView2D.PointDragged -= myPointDraggedHandler;
            }
            // Temporary primitives are erased on every suspend, not only on abort.
            eraseTemporaries();
            ((Control)UILogicController.MainFrame).KeyDown -= myKeyDownHandler;
            ((Form)UILogicController.MainFrame).KeyPreview = myMainFrameKeyPreview;
        }

        protected override void abortOperation()
        {
        }

        protected override void addPoint()
        {
            // A click with no move or drag since the last added element does nothing.
            if (!myPointMoved)
            {
                return;
            }

            var aOperationView = OperationView as FormCreatePolyline;

            // If the current element is complete, it is added. PointAdded fires and the flag
            // resets only when AddElement returns true. Otherwise the click advances PointIndex to
            // the next point type.
            if (aOperationView.CurrentElement.IsDefined())
            {
                this.eraseTemporaries();
                if ((OperationView as FormCreatePolyline).AddElement())
                {
                    if (this.PointAdded != null)
                    {
                        this.PointAdded(this, new EventArgs());
                    }
                    myPointMoved = false;
                }
                return;
            }

            aOperationView.PointIndex = (GeomElementPointType)((int)aOperationView.PointIndex + 1);
        }

        private void OnKeyDown(object theSender, KeyEventArgs theArgs)
        {
            // aborting the operation by hitting the escape key
            if (theArgs.KeyCode == Keys.Escape)
            {
                this.Abort();
                theArgs.Handled = true;
            }
        }

        /// <summary>
        /// A drag is handled exactly like a move, so it also arms addPoint.
        /// </summary>
        private void OnPointDragged(object sender, ClickEventArgs args)
        {
            OnPointMoved(sender, args);
        }


        protected override void OnPointMoved(object sender, ClickEventArgs args)
        {
            myPointMoved = true;
            base.OnPointMoved(sender, args);
        }

        protected override void OnObjectModified(object sender, EventArgs e)
        {
            // Redraws the current element into the primitive at Count - 2, the polygon created in
            // startOperation.
            drawElement((OperationView as FormCreatePolyline).CurrentElement, myTempObjList.Count - 2, BuildColor, true);
        }
    }
}
