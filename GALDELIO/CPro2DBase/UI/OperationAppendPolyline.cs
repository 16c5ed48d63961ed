/*
 * Runs an interactive polyline-append operation in the 2D view, starting from a point given
 * through SetParameter. Starting aborts unless that point is valid; otherwise the dialog is
 * seeded, and resumeOperation hooks the view's mouse events and main-frame key input, which
 * suspendOperation unhooks and restores. An append is taken only after the pointer has moved or
 * dragged, and PointAdded then reports the newest element.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;

namespace GALDELIO.CPro2DBase.UI {
	public class OperationAppendPolyline : OperationCreatePolyline, IParameterizable {
		private EventHandler<ClickEventArgs> myPointDraggedHandler;
		/// <summary>
		/// Set by any move or drag and cleared on resume and after each append, so a click with no
		/// motion in between appends nothing.
		/// </summary>
		private bool myPointMoved;

		public OperationAppendPolyline()
			: base((int)OperationID2DBase.AppendOpenPath) {
			myPointDraggedHandler = new EventHandler<ClickEventArgs>(onPointDragged);
			myKeyDownHandler = new KeyEventHandler(onKeyDown);
		}

		public event EventHandler<AppendPointEventArgs> PointAdded;

		/// <summary>
		/// Any parameter other than a Point2D is ignored and leaves the current element unchanged,
		/// which can make startOperation abort.
		/// </summary>
		public void SetParameter(Object theParameter) {
			if (theParameter is Point2D) { 
				myCurrent = new CurveElement();                
				myCurrent.StartPoint = (Point2D)theParameter;
			}
		}

		public override bool IsReadyToStart() {
			return true;
		}

		public override bool CanBeReplaced(int theOtherOperationID) {
			return false;
		}

		protected override void startOperation() {
			// A null element or an invalid start point ends the operation at once, before the
			// dialog is touched.
			if (myCurrent?.StartPoint.IsValid() == true) {
				myElements.Clear();
			} else {
				Abort();
				return;
			}

			FormCreatePolyline aDialog = OperationView as FormCreatePolyline;
			aDialog.InitDefault();
			aDialog.StartPoint = myCurrent.StartPoint;

			createElementPrs();
			resumeOperation();
		}

		protected override void resumeOperation() {
			ViewController view3d = OperationUtilities.GetView2D();
			if (view3d != null) {
				view3d.ActivateExternalPointClickedHandler(true);
				view3d.PointClicked += myPointClickedHandler;
				view3d.PointMoved += myPointMovedHandler;
				view3d.PointDragged += myPointDraggedHandler;
			}

			// The frame's setting is saved so suspendOperation can restore it; turning it on lets
			// the frame see Escape before child controls do.
			myMainFrameKeyPreview = UILogicController.MainFrame.KeyPreview;
			UILogicController.MainFrame.KeyPreview = true;
			UILogicController.MainFrame.KeyDown += myKeyDownHandler;
			myPointMoved = false;
		}

		protected override void suspendOperation() {
			ViewController view3d = OperationUtilities.GetView2D();
			if (view3d != null) {
				view3d.ActivateExternalPointClickedHandler(false);
				view3d.PointClicked -= myPointClickedHandler;
				view3d.PointMoved -= myPointMovedHandler;
				view3d.PointDragged -= myPointDraggedHandler;
			}
			eraseTemporaries();
			UILogicController.MainFrame.KeyDown -= myKeyDownHandler;
			UILogicController.MainFrame.KeyPreview = myMainFrameKeyPreview;
		}

		protected override void abortOperation() {            
		}

		protected override void appendCurrentElement() {
			if (!myPointMoved) {
				return;
			}
			base.appendCurrentElement();

			ViewController view3D = OperationUtilities.GetView2D();
			PrimitiveDisplayer aDisp = view3D.DisplayerPrimitives;
			// Keeps only the two newest temporaries: with five entries, the three oldest are
			// removed from the display.
			while (myTempObjList.Count > 2) {
				aDisp.RemoveTemporary(myTempObjList[0]);
				myTempObjList.RemoveAt(0);
			}
			aDisp.UpdateTemporaryContext();

			if (PointAdded != null) {
				IList<IList<double>> aElements = getElements();
				if (aElements != null && aElements.Count > 0) {
					// Only the last element is reported, paired with the start point held by the
					// current element after the base append.
					PointAdded(this, new AppendPointEventArgs(aElements[aElements.Count - 1], myCurrent.StartPoint));
				}
			}
			myPointMoved = false;
		}

		private void onKeyDown(object theSender, KeyEventArgs theArgs) {
			if (theArgs.KeyCode == Keys.Escape) {
				Abort();
				theArgs.Handled = true;
			}
		}

		private void onPointDragged(Object sender, ClickEventArgs args) {
			// Dragging goes through the same path as a plain move, so it also arms the next
			// append.
			onPointMoved(sender, args);
		}

		protected override void onPointMoved(object sender, ClickEventArgs args) {
			myPointMoved = true;
			base.onPointMoved(sender, args);
		}
	}

	public class AnchorPointEventArgs : IdEventArgs {
		private double myX;
		private double myY;

		public AnchorPointEventArgs(int theID, double theX, double theY)
			: base(theID) {
			myX = theX;
			myY = theY;
		}

		public double X {
			get {
				return myX;
			}
		}
		public double Y {
			get {
				return myY;
			}
		}
	}
}
