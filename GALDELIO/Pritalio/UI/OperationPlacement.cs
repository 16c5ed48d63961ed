/*
 * Runs an interactive placement session for toolpath projects on the 2D machine view. A placement
 * form edits offset, copy counts, spacing and angle, while mouse handlers on the view port let the
 * user drag a project's bounding box or rotate it by grabbing a marker drawn above the box's top
 * edge. Both paths end in the PlacementController, which stores the current placement and saves it
 * to preferences before the processed presentation is refreshed. startOperation loads the
 * projects, picks one, attaches the mouse handlers through resumeOperation and then pumps messages
 * until the form's DialogResult leaves None; suspendOperation and stopOperation detach the
 * handlers and restore the view mode. Values move between model coordinates and the form through
 * conversions that depend on whether and how the machine is mirrored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

using GALDELIO.Core.Client;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.View3D;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Pritalio.Machines.Machine;

namespace GALDELIO.Pritalio.UI
{
    partial class OperationPlacement : OperationTransaction, IParameterizable
    {
        //{{ Construction

        public OperationPlacement() : base((int)OperationID.Placement)
        {
            // Starts with no project highlighted; the mouse-move handler compares against this
            // sentinel to know whether a box must be unhighlighted before another is lit.
            myHilighted = NoneProjectID;
            myDragStartMousePos = new Point2D();
            myDragFinalMousePos = new Point2D();
            // Project and fiducial IDs start invalid until startOperation and displayProjectDatas
            // assign them.
            myProjectID = GALDELIO.Core.OCC.Common.BaseModel.InvalidID;
            myFiducialProjectID = GALDELIO.Core.OCC.Common.BaseModel.InvalidID;
            // Later code compares these presentation IDs against -1 to decide whether a temporary
            // primitive must be created before it is drawn.
            myHaftPrsID = GALDELIO.Core.OCC.Common.BaseModel.InvalidID;
            myPointPrsID = GALDELIO.Core.OCC.Common.BaseModel.InvalidID;
            // The marker counts as hit only when the cursor is strictly closer than this on both
            // screen axes, so differences of -3 to 3 pixels match, a 7x7 pixel square.
            myRotationTolerance = 4; // 4 pixel
            // None means the operation runs outside production; onViewOk and stopOperation branch
            // on this value.
            myProductionMode = ProcessTask.None;
            
            // The form's button events are routed to handlers of this class, and each of them ends
            // by applying the form's data to the placement.
            FormPlacement formPlacement = new FormPlacement();
            formPlacement.SetPreviousSpacingClicked += new EventHandler(onSetPreviousSpacing);
            formPlacement.SetCenterBtnClicked += new EventHandler(onSetCenter);
            formPlacement.RotateBtnClicked += new EventHandler(onRotate);
            formPlacement.ProjectChanged += new EventHandler(onProjectChanged);
            OperationView = formPlacement;
            
            // Kept in fields so resumeOperation adds and suspendOperation removes these same
            // delegate instances on the view port.
            myMouseDownHandler = new MouseEventHandler(onMouseDown);
            myMouseUpHandler = new MouseEventHandler(onMouseUp);
            myMouseMoveHandler = new MouseEventHandler(onMouseMove);
            myMouseLeaveHandler = new EventHandler(onMouseLeave);
			// Subscribed for the lifetime of this object; onMirroringChanged returns early
			// whenever the operation is not running.
			UILogicController.InstanceRP.MachiningDisplay.MirrorStateChanged += onMirroringChanged;

            // When other code sets this before start, startOperation selects that project in the
            // form and then resets the field to -1.
            LastDetected = GALDELIO.Core.OCC.Common.BaseModel.InvalidID;

            // Default look of the rotation marker; displayRotationData reads these properties
            // every time it draws.
            RotationPointColor = System.Drawing.Color.Yellow;
            RotationPointSize = 7;
            RotationPointMarker = MarkerType.diamond;
        }


        // Operation data
        
        private bool myIsAborted;

        /// <summary>
        /// Set through ProductionMode or SetParameter, and put back to None by stopOperation.
        /// </summary>
        private ProcessTask myProductionMode;
        /// <summary>
        /// View mode captured in resumeOperation and restored in suspendOperation.
        /// </summary>
        private enViewMode myInitialViewMode;

        private System.Windows.Forms.MouseEventHandler myMouseDownHandler;
        private System.Windows.Forms.MouseEventHandler myMouseUpHandler;
        private System.Windows.Forms.MouseEventHandler myMouseMoveHandler;
        private System.EventHandler myMouseLeaveHandler;

        /// <summary>
        /// Project whose bounding box is highlighted under the cursor, or -101 when none is.
        /// </summary>
        private int myHilighted;

        private bool myIsDragProcess; // Is it a drag process or a hilight operation?
        /// <summary>
        /// Set from a press on the rotation marker until the matching left release; while this or
        /// the drag flag is set, new presses are ignored.
        /// </summary>
        private bool myIsRotating;
        private Point2D myDragStartMousePos; // the world mouse position on start
        private Point2D myDragFinalMousePos; // the world mouse position on end
        /// <summary>
        /// Angles in radians from Atan2 of the mouse position relative to the box center; their
        /// difference is the rotation previewed and finally applied.
        /// </summary>
        double myDragStartAngle;
        double myDragFinalAngle;
        /// <summary>
        /// Center of the project's bounding box at the start of a rotation; null when no box was
        /// available, in which case both angles fall back to 0.
        /// </summary>
        Point2D myDragProjectCenter;

        /// <summary>
        /// Project being edited; only displayProjectDatas changes it after construction, so every
        /// save goes to this ID.
        /// </summary>
        private int myProjectID;
        public int LastDetected;

        private int myFiducialProjectID;
        /// <summary>
        /// Whether checkFiducials may still issue its warning; it is re-armed whenever the fiducial
        /// project itself is edited.
        /// </summary>
        public bool CheckFiducialEcho;

        /// <summary>
        /// Obtained in startOperation and cleared in stopOperation; the view-related methods return
        /// early while it is null.
        /// </summary>
        private GALDELIO.CPro2DBase.OCC.Algo.MachViewController myView;
        /// <summary>
        /// Update mode of the primitive displayer, saved when a gesture starts and restored on
        /// release.
        /// </summary>
        private ViewUpdateMode mySavedMode;
        /// <summary>
        /// World position of the rotation marker; null whenever the marker has been erased, which
        /// disables its hit test.
        /// </summary>
        private Point2D myRotatePoint;
        /// <summary>
        /// IDs of the temporary line and point primitives; -1 means the primitive must be created
        /// again before drawing.
        /// </summary>
        private int myHaftPrsID;
        private int myPointPrsID;
        private int myRotationTolerance; // tolerance in pixel
        /// <summary>
        /// Sentinel for no project; the mouse and form handlers use the literal -101 with the same
        /// meaning.
        /// </summary>
        const int NoneProjectID = -101;
        #region Parameters
        /// <summary>
        /// Defines the color of the point around which rotations are performed.
        /// </summary>
        public Color RotationPointColor
        {
            get;
            set;
        }

        /// <summary>
        /// Marker size passed to DisplayTemporaryPoint.
        /// </summary>
        public double RotationPointSize
        {
            get;
            set;
        }

        /// <summary>
        /// Marker shape passed to DisplayTemporaryPoint.
        /// </summary>
        public MarkerType RotationPointMarker
        {
            get;
            set;
        }
        #endregion

        #region OnMouse events
        /// <summary>
        /// A left press first tests the rotation marker, then the project bounding boxes: a marker
        /// hit starts a rotation, a hit on another project's box only changes the form's selection,
        /// and a hit on the edited project's box starts a drag. It returns early while there is no
        /// view or handle, while the view port reports a view action, while a gesture is already
        /// running, or while the machine is not connected.
        /// </summary>
        private void onMouseDown(object theSender, MouseEventArgs theArgs)
        {
            MachineLogicController aPC;
            PlacementController aPoCont;
            double aScreenPosX, aScreenPosY, aDummyZ;
            int aScreenX, aScreenY, aClickedProject;
            IList<double> aContour;

            if (myView == null)
            {
                return;
            }

            if (!((ViewController)myView).VPort.IsHandleCreated)
            {
                return;
            }

            if (((ViewController)myView).VPort.IsViewAction())
            {
                return;
            }

            if (myIsRotating)
            {
                return;
            }

            if (myIsDragProcess)
            {
                return;
            }

            aPC = UILogicController.InstanceRP.MachineControllerPritalio;
            if (!aPC.IsMachineConnected)
            {
                return;
            }

            if (theArgs.Button != MouseButtons.Left)
            {
                return;
            }

            // Start and final world positions are both set to the press point, so a release
            // without any movement gives a zero delta in onMouseUp.
            aPoCont = (PlacementController)UILogicController.InstanceRP.PlacementController;
            ((ViewController)myView).ConvertScreenToWorldCoords(theArgs.X, theArgs.Y, out aScreenPosX, out aScreenPosY, out aDummyZ);
            myDragStartMousePos.SetCoords(aScreenPosX, aScreenPosY);
            myDragFinalMousePos.SetCoords(aScreenPosX, aScreenPosY);

            // Check if the rotation point was hit.
            if (myRotatePoint != null && myRotatePoint.IsValid())
            {
                ((ViewController)myView).ConvertWorldToScreenCoords(myRotatePoint.X, myRotatePoint.Y, 0, out aScreenX, out aScreenY);

                // Test in screen pixels; for example, with the marker at (200,100), a click at
                // (203,97) hits, while one at (204,100) misses because 4 is not below the
                // tolerance.
                if (Math.Abs(aScreenX - theArgs.X) < myRotationTolerance && Math.Abs(aScreenY - theArgs.Y) < myRotationTolerance)
                {
                    myIsRotating = true;
                    // Screen updates are suspended for the duration of the gesture; onMouseUp
                    // restores the saved mode.
                    mySavedMode = ((ViewController)myView).DisplayerPrimitives.UpdateMode;
                    myView.DisplayerPrimitives.UpdateMode = ViewUpdateMode.NoUpdate;

                    // The first four entries are read as two opposite corners; for [10,20,50,60]
                    // the center is (30,40). At least four entries are needed to index up to 3.
                    aContour = aPoCont.GetBoundingBox(myProjectID);
                    if (aContour != null && aContour.Count > 3)
                    {
                        myDragProjectCenter = new Point2D((aContour[0] + aContour[2]) / 2, (aContour[1] + aContour[3]) / 2);
                    }
                    else
                    {
                        myDragProjectCenter = null;
                    }

                    if (myDragProjectCenter != null && myDragProjectCenter.IsValid())
                    {
                        // Angle of the press point around the center; a press at (30,80) with
                        // center (30,40) gives Atan2(40,0), which is π/2.
                        myDragStartAngle = Math.Atan2(aScreenPosY - myDragProjectCenter.Y, aScreenPosX - myDragProjectCenter.X);
                    }
                    else
                    {
                        myDragStartAngle = 0;
                    }

                    // The final angle starts equal to the start angle, so the rotation delta is
                    // zero until the mouse moves.
                    myDragFinalAngle = myDragStartAngle;
                    // Marker and line are only hidden during the gesture; displayRotationData
                    // draws them again at the new position after release.
                    eraseRotationData(false);
                    ((ViewController)myView).DisplayerPrimitives.UpdateTemporaryContext();
                }
            }

            // A marker hit ends here, so the box test below runs only when the marker was missed.
            if (myIsRotating)
            {
                return;
            }

            // Check if a bounding box was hit.
            if (!aPoCont.PickProjectBox(new Point2D(aScreenPosX, aScreenPosY), myProjectID, out aClickedProject))
            {
                return;
            }

            (this.OperationView as FormPlacement).ProjectID = aClickedProject;

            if (aClickedProject != myProjectID)
            {
                return;
            }

            // Drag begins: the cursor changes to the move shape and the marker is hidden until
            // release.
            myIsDragProcess = true;
            mySavedMode = ((ViewController)myView).DisplayerPrimitives.UpdateMode;
            myView.DisplayerPrimitives.UpdateMode = ViewUpdateMode.NoUpdate;
            //switch the cursor
            (theSender as System.Windows.Forms.Control).Cursor = System.Windows.Forms.Cursors.SizeAll;
            eraseRotationData(false);
            ((ViewController)myView).DisplayerPrimitives.UpdateTemporaryContext();
        }


        /// <summary>
        /// During a drag, previews the box shifted by the total world offset from the press point;
        /// during a rotation, previews it turned by the angle difference; otherwise it tracks which
        /// project the cursor hovers over and highlights that box. The same view guards as in
        /// onMouseDown apply first.
        /// </summary>
        private void onMouseMove(object theSender, MouseEventArgs theArgs)
        {
            double aScreenPosX, aScreenPosY, aDummyZ;
            PlacementController aPoCont;
            int aProjectID;
            int aScreenX, aScreenY;
            bool aIsPicked;

            if (myView == null)
            {
                return;
            }

            if (!((ViewController)myView).VPort.IsHandleCreated)
            {
                return;
            }

            if (((ViewController)myView).VPort.IsViewAction())
            {
                return;
            }

            ((ViewController)myView).ConvertScreenToWorldCoords(theArgs.X, theArgs.Y, out aScreenPosX, out aScreenPosY, out aDummyZ);
            aPoCont = (PlacementController)UILogicController.InstanceRP.PlacementController;

            if (myIsDragProcess)
            {
                myDragFinalMousePos.SetCoords(aScreenPosX, aScreenPosY);
                // The offset is the total from the press point, not a per-move step; with a press
                // at (10,10) and the cursor now at (15,8), the box is moved by (5,-2).
                aPoCont.MoveBoundingBox(myProjectID, myDragFinalMousePos - myDragStartMousePos, true);
                return;
            }

            if (myIsRotating)
            {
                // The final position is kept current during rotation too, so onMouseUp's movement
                // check sees that the cursor moved.
                myDragFinalMousePos.SetCoords(aScreenPosX, aScreenPosY);

                if (myDragProjectCenter != null && myDragProjectCenter.IsValid())
                {
                    // Atan2 returns values in (-π, π], so the difference passed below lies within
                    // (-2π, 2π); a start of π/2 and a current angle of 0 previews a turn of -π/2.
                    myDragFinalAngle = Math.Atan2(aScreenPosY - myDragProjectCenter.Y, aScreenPosX - myDragProjectCenter.X);
                }
                else
                {
                    myDragFinalAngle = 0;
                }
                aPoCont.RotateBoundingBox(myProjectID, myDragFinalAngle - myDragStartAngle, true);

                (theSender as System.Windows.Forms.Control).Cursor = System.Windows.Forms.Cursors.Hand;
                return;
            }

            // Hilight handling
            aProjectID = -101;
            aIsPicked = false;

            if (myRotatePoint != null)
            {
                ((ViewController)myView).ConvertWorldToScreenCoords(myRotatePoint.X, myRotatePoint.Y, 0, out aScreenX, out aScreenY);

                // Same square test as in onMouseDown; hovering the marker counts as hovering the
                // edited project.
                aIsPicked = Math.Abs(aScreenX - theArgs.X) < myRotationTolerance && Math.Abs(aScreenY - theArgs.Y) < myRotationTolerance;
            }

            if (aIsPicked)
            {
                aProjectID = myProjectID;
            }
            else if (!aPoCont.PickProjectBox(new Point2D(aScreenPosX, aScreenPosY), myProjectID, out aProjectID))
            {
                // find project under mouse...
                aProjectID = -101;
            }

            // hilighted project changed...
            if (aProjectID == -101)
            {
                // Leaving every box clears the highlight and cursor once; later moves over empty
                // space find myHilighted already at -101 and do nothing.
                if (myHilighted != -101)
                {
                    aPoCont.HilightBoundingBox(myHilighted, false);
                    myHilighted = -101;
                    (theSender as System.Windows.Forms.Control).Cursor = System.Windows.Forms.Cursors.Default;
                }
            }
            else if (myHilighted != aProjectID)
            {
                // A different project under the cursor unlights the old box before lighting the
                // new one; hovering the same project again makes no calls.
                if (myHilighted != -101)
                {
                    aPoCont.HilightBoundingBox(myHilighted, false);
                }
                aPoCont.HilightBoundingBox(aProjectID, true);
                myHilighted = aProjectID;
                (theSender as System.Windows.Forms.Control).Cursor = System.Windows.Forms.Cursors.Hand;
            }
        }

        /// <summary>
        /// Commits a finished drag or rotation. Left releases that did not start a gesture are
        /// ignored; a release with no mouse movement only redraws the marker and clears both flags.
        /// Otherwise the stored placement is changed by the delta, stored and saved to preferences,
        /// and the form, the marker and the fiducial check are refreshed.
        /// </summary>
        private void onMouseUp(object theSender, MouseEventArgs theArgs)
        {
            PlacementController aPoCont;
            PlacementData aPlacement;
            double aDeltaX, aDeltaY, aDeltaAngle;
            double aPrecision;

            if (((ViewController)myView).VPort.IsViewAction())
            {
                return;
            }

            if (theArgs.Button != MouseButtons.Left)
            {
                return;
            }

            if (!myIsDragProcess && !myIsRotating)
            {
                return;
            }

            ((ViewController)myView).DisplayerPrimitives.UpdateMode = mySavedMode;

            // World-space mouse movement; for a rotation it only decides whether anything moved,
            // the angle comes from the stored angles.
            aDeltaX = myDragFinalMousePos.X - myDragStartMousePos.X;
            aDeltaY = myDragFinalMousePos.Y - myDragStartMousePos.Y;
            aPrecision = 0.0001;

            // Movement below 0.0001 world units on both axes counts as a click: nothing is saved
            // and the marker is redrawn in place.
            if (Math.Abs(aDeltaX) < aPrecision && Math.Abs(aDeltaY) < aPrecision)
            {
                // Nothing was moved.
                displayRotationData();
                myIsDragProcess = false;
                myIsRotating = false;
                return;
            }

            aPoCont = (PlacementController)UILogicController.InstanceRP.PlacementController;
            // Placement is fetched only once a change is certain, changed in place and then
            // written back below.
            aPlacement = aPoCont.GetCurrentPlacement(myProjectID);

            if (myIsDragProcess)
            {
                myIsDragProcess = false;

                // On a mirrored machine one axis is inverted depending on the mirroring axis; for
                // a delta of (5,-2), with the axis not Disabled the offset changes by (-5,-2), and
                // with it Disabled by (5,2).
                if (aPoCont.IsMachineMirrored())
                {
                    if ((UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.MirroringAxis != MirroringAxisType.Disabled))
                    {
                        // fix inversed moving
                        aPlacement.OffsetX -= aDeltaX;
                        aPlacement.OffsetY += aDeltaY;
                    }
                    else
                    {
                        // fix inversed moving in vertical direction
                        aPlacement.OffsetX += aDeltaX;
                        aPlacement.OffsetY -= aDeltaY;
                    }
                }
                else
                {
                    aPlacement.OffsetX += aDeltaX;
                    aPlacement.OffsetY += aDeltaY;
                }
            }
            else
            {
                // The same difference that was previewed; on a mirrored machine it is subtracted,
                // so a 0.3 rad drag lowers the stored angle by 0.3.
                aDeltaAngle = myDragFinalAngle - myDragStartAngle;
                myIsRotating = false;

                if (aPoCont.IsMachineMirrored())
                {
                    aPlacement.Angle -= aDeltaAngle;
                }
                else
                {
                    aPlacement.Angle += aDeltaAngle;
                }
            }

            // save the placement
            aPoCont.SetCurrentPlacement(myProjectID, aPlacement);
            aPoCont.SavePlacementToPreferences(myProjectID, aPlacement);
            UILogicController.InstanceRP.MachiningDisplay.UpdateProcessedPresentation(false);

            (theSender as System.Windows.Forms.Control).Cursor = System.Windows.Forms.Cursors.Default;

            // Form reloads the saved values, the marker is redrawn around the moved box, and the
            // fiducial warning is checked.
            displayProjectDatas(myProjectID);
            displayRotationData();
            checkFiducials();
        }

        /// <summary>
        /// Only restores the cursor; a running drag or rotation stays active and is still finished
        /// by the next left release.
        /// </summary>
        private void onMouseLeave(object theSender, EventArgs theArgs)
        {
            (theSender as System.Windows.Forms.Control).Cursor = System.Windows.Forms.Cursors.Default;
        }
        #endregion

        #region Form Events
        /// <summary>
        /// Runs when the form selects a project other than the edited one. Any highlight is cleared
        /// first. If the form holds unsaved edits the user is asked Yes/No/Cancel: Cancel puts the
        /// form's selection back, Yes applies the edits and No discards them. The new project's
        /// data is then loaded, which also makes it the edited project.
        /// </summary>
        private void onProjectChanged(Object theSender, EventArgs theArgs)
        {
            FormPlacement aView;
            int aProjID;
            string aMessage, aTitle;
            DialogResult aChoice;

            aView = this.OperationView as FormPlacement;
            aProjID = aView.ProjectID;

            // Selecting the project already being edited changes nothing.
            if (aProjID == myProjectID)
            {
                return;
            }

            if (myHilighted != -101)
            {
                ((PlacementController)UILogicController.InstanceRP.PlacementController).HilightBoundingBox(myHilighted, false);
                myHilighted = -101;
            }

            if (aView.IsModified)
            {
                // Ask the user
                aMessage = TranslationController.tr("RECOMPUTE_OVERWRITE_MESSAGE", this);
                aTitle = TranslationController.tr("RECOMPUTE_OVERWRITE_TITLE", this);

                aChoice = CProMessageBox.ShowDialog(aMessage, aTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

                // Cancel restores the previous selection in the form and keeps the old project's
                // edits pending.
                if (aChoice == DialogResult.Cancel)
                {
                    aView.ProjectID = myProjectID;
                    return;
                }
                else if (aChoice == DialogResult.Yes)
                {
                    // refresh placement
                    this.applyCurrentData();
                }
            }

            // active data
            displayProjectDatas(aProjID);
            displayRotationData();
        }
        #endregion


        #region OperationTransaction implementation
        /// <summary>
        /// Apply writes the form's values to the placement and then reports the operation as
        /// executing.
        /// </summary>
        protected override void onViewApply(object theSender, EventArgs theArgs)
        {
            applyCurrentData();
            ExecutionStatus = ExecutionStatus.Executing;
        }

        /// <summary>
        /// Builds a PlacementData from the form, converting translation and angle to model terms.
        /// If the form's offset equals the center computed for the current placement, the position
        /// is treated as unchanged and the offset becomes the center computed for the new data;
        /// otherwise computeMultiplicationOffset adjusts the offset. The result is stored, saved to
        /// preferences and written back to the form before the presentation, marker and fiducial
        /// warning are refreshed.
        /// </summary>
        private void applyCurrentData()
        {
            FormPlacement aView;
            Point2D aNewCenter, aCurrentCenter, aSpacing;
            System.Drawing.Point aNewNbMult;
            bool aIsInvalid, aIsCenterKept;
            PlacementData aNewData, aCurrentData;
            PlacementController aPoCont;

            aView = OperationView as FormPlacement;

            // The form's translation is converted first so that it can be compared with
            // model-space centers below.
            aNewCenter = convertTranslationUiToModel(aView.Translation);
            aNewNbMult = aView.MultiplicationNumbers;
            aSpacing = aView.CurrentSpacing;

            aNewData = new PlacementData();
            aNewData.OffsetX = aNewCenter.X;
            aNewData.OffsetY = aNewCenter.Y;
            aNewData.CopyNumberX = aNewNbMult.X;
            aNewData.CopyNumberY = aNewNbMult.Y;
            aNewData.SpacingX = aSpacing.X;
            aNewData.SpacingY = aSpacing.Y;
            aNewData.Angle = convertAngleUiToModel(aView.RotationAngle);

            aPoCont = (PlacementController)UILogicController.InstanceRP.PlacementController;
            aCurrentData = aPoCont.GetCurrentPlacement(myProjectID);
            aIsCenterKept = false;

            // Center of the placement as currently stored, used to detect whether the user changed
            // the position.
            aCurrentCenter = aPoCont.ComputeCenterPoint(myProjectID, aCurrentData, out aIsInvalid);

            if (aCurrentCenter.IsValid() &&
                OperationUtilities.AreEqual(aCurrentCenter.X, aNewCenter.X) &&
                OperationUtilities.AreEqual(aCurrentCenter.Y, aNewCenter.Y))
            {
                // The position was not changed: keep the center of the placement.
                aCurrentCenter = aPoCont.ComputeCenterPoint(myProjectID, aNewData, out aIsInvalid);
                if (aCurrentCenter.IsValid())
                {
                    aNewData.OffsetX = aCurrentCenter.X;
                    aNewData.OffsetY = aCurrentCenter.Y;
                    aView.Translation = convertTranslationModelToUi(aCurrentCenter);
                    aIsCenterKept = true;
                }
            }

            if (!aIsCenterKept)
            {
                // A changed position keeps the user's offset, shifted only on mirrored machines to
                // account for changed copy counts or spacing.
                aNewCenter = computeMultiplicationOffset(aNewData, aCurrentData);
                if (aNewCenter.IsValid())
                {
                    aNewData.OffsetX = aNewCenter.X;
                    aNewData.OffsetY = aNewCenter.Y;
                    aView.Translation = convertTranslationModelToUi(aNewCenter);
                }
            }

            aPoCont.SetCurrentPlacement(myProjectID, aNewData);
            aPoCont.SavePlacementToPreferences(myProjectID, aNewData);
            // Cleared after saving, so displayRotationData's refresh, which runs only for
            // unmodified forms, reloads the saved values.
            aView.IsModified = false;

            // Abort status is cleared before the presentation is rebuilt from the new placement.
            UILogicController.InstanceRP.ProcessDatas.ClearAbortStaus();
            UILogicController.InstanceRP.MachiningDisplay.UpdateProcessedPresentation(true);

            displayRotationData();
            checkFiducials();
        }

        /// <summary>
        /// OK closes through the base handler; the execution status then follows the production
        /// mode captured before that call: None gives Canceled, any other mode gives Executing.
        /// </summary>
        protected override void onViewOk(object theSender, EventArgs theArgs)
        {
            ProcessTask aMode;

            aMode = ProductionMode;
            base.onViewOk(theSender, theArgs);

            if (aMode == ProcessTask.None)
            {
                ExecutionStatus = ExecutionStatus.Canceled;
            }
            else
            {
                ExecutionStatus = ExecutionStatus.Executing;
            }

            UILogicController.InstanceRP.ProcessDatas.ClearAbortStaus();
        }

        /// <summary>
        /// Marking the operation as aborted stops stopOperation from applying pending edits in
        /// production mode.
        /// </summary>
        protected override void onViewClose(object theSender, EventArgs theArgs)
        {
            myIsAborted = true;
            base.onViewClose(theSender, theArgs);
            ExecutionStatus = ExecutionStatus.Canceled;
        }

        /// <summary>
        /// Cancel steps back to the preceding operation: material parameters, or material placement
        /// for 3D jobs. The form is hidden while that operation runs and shown again afterwards;
        /// resetting its DialogResult to None keeps startOperation's wait loop running. If the
        /// preceding operation ends canceled, this operation closes as well.
        /// </summary>
        protected override void onViewCancel(object theSender, EventArgs theArgs)
        {
            GALDELIO.Core.UI.OperationStack aStack;
            int aOperationId;
            FormPlacement aFormPlacement;

            aStack = GALDELIO.Core.UI.UILogicController.OperationStack;

            aOperationId = (int)OperationID.MaterialParameters;
            if (MachineProcessDatas.Is3DJob)
            {
                aOperationId = (int)OperationID.MaterialPlacement;
            }

            UILogicController.InstanceRP.MachiningDisplay.UpdateProcessedPresentation(false);

            aFormPlacement = OperationView as FormPlacement;
            aFormPlacement.Visible = false;
            aStack.StartOperation(aOperationId, true);
            aFormPlacement.Visible = true;
            aFormPlacement.DialogResult = DialogResult.None;

            if (aStack.GetOperation(aOperationId).ExecutionStatus == ExecutionStatus.Canceled)
            {
                onViewClose(theSender, theArgs);
                ExecutionStatus = ExecutionStatus.Canceled;
            }
        }

        /// <summary>
        /// Copies the form's previous spacing into the current spacing and applies it; an absent or
        /// invalid previous spacing leaves everything unchanged.
        /// </summary>
        private void onSetPreviousSpacing(object sender, EventArgs e)
        {
            FormPlacement aView;
            Point2D aSpacing;

            aView = OperationView as FormPlacement;
            aSpacing = aView.PreviousSpacing;

            if (aSpacing != null && aSpacing.IsValid())
            {
                aView.CurrentSpacing = aSpacing;
                // The false flag is passed together with the restored previous spacing before
                // applying.
                aView.SetPreviousSpacing(aSpacing.X, aSpacing.Y, false);
                applyCurrentData();
            }
        }

        /// <summary>
        /// Replaces the form's translation with the center point computed for the form's current
        /// values and then applies the data; when no valid center can be computed, the form is left
        /// as it was.
        /// </summary>
        private void onSetCenter(object sender, EventArgs e)
        {
            FormPlacement aView;
            Point2D aCenter, aTranslation, aSpacing;
            System.Drawing.Point aNbMult;
            bool aIsInvalid;
            PlacementData aNewData;
            PlacementController aPoCont;

            aView = OperationView as FormPlacement;
            aTranslation = convertTranslationUiToModel(aView.Translation);
            aNbMult = aView.MultiplicationNumbers;
            aSpacing = aView.CurrentSpacing;

            aNewData = new PlacementData();
            aNewData.OffsetX = aTranslation.X;
            aNewData.OffsetY = aTranslation.Y;
            aNewData.CopyNumberX = aNbMult.X;
            aNewData.CopyNumberY = aNbMult.Y;
            aNewData.SpacingX = aSpacing.X;
            aNewData.SpacingY = aSpacing.Y;
            aNewData.Angle = convertAngleUiToModel(aView.RotationAngle);

            aPoCont = (PlacementController)UILogicController.InstanceRP.PlacementController;
            aCenter = aPoCont.ComputeCenterPoint(myProjectID, aNewData, out aIsInvalid);

            if (aCenter == null || !aCenter.IsValid())
            {
                return;
            }

            aView.Translation = convertTranslationModelToUi(aCenter);
            applyCurrentData();
        }

        /// <summary>
        /// Applies the whole form, which carries the edited rotation angle.
        /// </summary>
        private void onRotate(object sender, EventArgs e)
        {
            applyCurrentData();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Setting the mode also switches the form's production view mode, so the two stay in step.
        /// </summary>
        public ProcessTask ProductionMode
        {
            get
            {
                return myProductionMode;
            }
            set
            {
                myProductionMode = value;
                (this.OperationView as FormPlacement).SetProductionViewMode(value);
            }
        }
        #endregion

        #region IOperationController implementation
        /// <summary>
        /// The two material operations are accepted directly; every other ID is decided by the base
        /// class.
        /// </summary>
        public override bool IsValid(int theOperationID)
        {
            if (theOperationID == (int)OperationID.MaterialParameters ||
                theOperationID == (int)OperationID.MaterialPlacement)
            { return true; }
            return base.IsValid(theOperationID);
        }

        /// <summary>
        /// Starts the operation.
        /// </summary>
        protected override void startOperation()
        {
            MachineLogicController aPritalioController;
            FormPlacement aView;
            IList<BaseDescriptorObject> aToolpathProjects;
            BaseDescriptorObject[] aProjects = null;
            PlacementController aPoCont;
            GALDELIO.Core.UI.View3D.TabWindow aViewPort;

            // Reset on every start so an abort from an earlier run does not block the auto-apply
            // in stopOperation.
            myIsAborted = false;

            // Starting is refused when the abort status may not be cleared or when the machine is
            // not connected; both paths abort with the flag set.
            if (!UILogicController.InstanceRP.ProcessDatas.AllowDeletingAbortStatus())
            {
                myIsAborted = true;
                Abort();
                return;
            }

            aPritalioController = UILogicController.InstanceRP.MachineControllerPritalio;

            if (!aPritalioController.IsMachineConnected)
            {
                GALDELIO.Core.UI.UILogicController.MessageController.AddMessage(MSG_TYPE.ERROR,
                    TranslationController.tr("MACHINE_NOT_CONNECTED", typeof(OperationPlacement)));
                myIsAborted = true;
                Abort();
                return;
            }

            // The machining view must be known before the marker can be drawn or handlers
            // attached.
            myView = OperationUtilities.GetMachiningView();

            aView = OperationView as FormPlacement;
            aView.UnitsLabel = UnitSystem.GetUnitNotation(UnitSystem.UserUnits.LengthUnit);

            // Get all toolpath projects.
            aToolpathProjects = ((PlacementController)UILogicController.InstanceRP.PlacementController).GetToolpathProjects().Select(p => new BaseDescriptorObject(p.ID, p.Name)).ToList();

            // The array exists only for a non-empty list; otherwise InitProjects receives null.
            if (aToolpathProjects != null && aToolpathProjects.Count > 0)
            {
                aProjects = new BaseDescriptorObject[aToolpathProjects.Count];

                // Save the toolpath projects.
                aToolpathProjects.CopyTo(aProjects, 0);
            }

            // pass toolpathProjects to placement form!
            // this is needed for correct multiplication number calculation in production mode
            aView.InitProjects(aProjects);

            if (aProjects != null && aProjects.Length > 0)
            {
                // Loads the first project into the form and makes it the edited project before the
                // selection below may change the form's choice.
                displayProjectDatas(aProjects[0].ID);
            }

            if (aToolpathProjects != null && aToolpathProjects.Count > 0)
            {
                // A preset LastDetected is used once; otherwise the first project that is not
                // empty is selected, and if every project is empty the form's selection is left
                // unchanged.
                if (LastDetected != -1)
                {
                    aView.ProjectID = LastDetected;
                    LastDetected = -1;
                }
                else
                {
                    // Select the first project which is not empty.
                    aPoCont = (PlacementController)UILogicController.InstanceRP.PlacementController;
                    foreach (BaseDescriptorObject aDescrObj in aToolpathProjects)
                    {
                        if (aPoCont.IsProjectEmpty(aDescrObj.ID))
                        {
                            continue;
                        }

                        aView.ProjectID = aDescrObj.ID;
                        break;
                    }
                }

                // Look for the fiducial project.
                myFiducialProjectID = -1;
                foreach (BaseDescriptorObject aDescrObj in aToolpathProjects)
                {
                    if (aDescrObj.Name == OperationFiducials.FiducialGroupName)
                    {
                        myFiducialProjectID = aDescrObj.ID;
                        break;
                    }
                }
                // The warning is armed only when a fiducial project exists.
                CheckFiducialEcho = !(myFiducialProjectID == -1);
            }

            aViewPort = ((FormMainFrame)GALDELIO.Core.UI.UILogicController.MainFrame).ViewFrame2DMachine;
            if (!aViewPort.IsOpen)
            {
                aViewPort.Open();
            }
            aViewPort.Activate();

            // In production mode a camera head is switched to the tool head before editing starts.
            if (ProductionMode != ProcessTask.None && aPritalioController.Pritalio != null)
            {
                if (aPritalioController.Pritalio.Head.ActiveHead == HeadTypes.Camera)
                {
                    aPritalioController.Pritalio.Head.SetActiveHead(HeadTypes.Tool, false);
                }
            }

            // Draws the marker, switches the view to machining mode and attaches the mouse
            // handlers.
            resumeOperation();

            aView.ShowView((IWin32Window)GALDELIO.Core.UI.UILogicController.MainFrame);
            aView.DialogResult = DialogResult.None;

            // Keeps this call waiting while the modeless form works, pumping messages every 10 ms;
            // stopOperation ends the loop by setting the form's DialogResult to Cancel.
            while (aView.DialogResult == DialogResult.None)
            {
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        #region private methods
        /// <summary>
        /// Shows a project's stored placement in the form and makes it the edited project. Copy
        /// counts below 1 mean no placement yet and are shown as one copy with zero offset and
        /// spacing, though the stored angle is still shown. The previous spacing from preferences
        /// is passed along with a flag that is true only when both preference flags are set.
        /// </summary>
        private void displayProjectDatas(int theProjID)
        {
            PlacementController aPoCont;
            PlacementData aData;
            Point2D aPoint, aSpacing;
            System.Drawing.Point aCopyNb;
            FormPlacement aView;
            bool aShowSpacingsFlag;
            bool aPrintCenterFlag;
            Point2D aPreviousSpacing;

            aPoCont = (PlacementController)UILogicController.InstanceRP.PlacementController;
            aData = aPoCont.GetCurrentPlacement(theProjID);

            aPoint = new Point2D(aData.OffsetX, aData.OffsetY);
            aCopyNb = new System.Drawing.Point(aData.CopyNumberX, aData.CopyNumberY);
            aSpacing = new Point2D(aData.SpacingX, aData.SpacingY);

            // For example CopyNumberX 0 and CopyNumberY 3 are shown as 1 by 1 copies at the origin
            // with zero spacing.
            if (aCopyNb.X < 1 || aCopyNb.Y < 1)
            {
                // no valid placement yet
                aPoint.Y = 0;
                aPoint.X = 0;
                aCopyNb.Y = 1;
                aCopyNb.X = 1;
                aSpacing.Y = 0;
                aSpacing.X = 0;
            }

            aView = OperationView as FormPlacement;
            aView.Translation = convertTranslationModelToUi(aPoint);
            aView.MultiplicationNumbers = aCopyNb;
            aView.CurrentSpacing = aSpacing;
            aView.RotationAngle = convertAngleModelToUi(aData.Angle);

            aPoCont.GetPlacementFromPreferences(theProjID, out aShowSpacingsFlag, out aPrintCenterFlag, out aPreviousSpacing);
            // The previous-spacing flag is the logical AND of the show-spacings and print-center
            // preferences.
            aView.SetPreviousSpacing(aPreviousSpacing.X, aPreviousSpacing.Y, aShowSpacingsFlag && aPrintCenterFlag);
            aView.IsModified = false;
            // Set last, after the form holds this project's values and its modified flag is
            // cleared.
            myProjectID = theProjID;
        }

        /// <summary>
        /// Draws the rotation handle: a line from the middle of the box's top edge upward, of
        /// length one twentieth of width plus height, turned with the project by the angle in the
        /// fifth entry of the bounding box, with the marker at its end. For the box [0,0,100,60,0]
        /// the line runs from (50,60) to (50,68). Afterwards the form is reloaded from the stored
        /// placement when it has no unsaved edits.
        /// </summary>
        private void displayRotationData()
        {
            PlacementController aPoCont;
            IList<double> aContour, aData, aPointData;
            Point2D aCenter, aPoint;
            GALDELIO.Core.UI.View3D.PrimitiveDisplayer aViewer;

            if (myView == null)
            {
                return;
            }

            if (!((ViewController)myView).VPort.IsHandleCreated)
            {
                return;
            }

            // Old primitives are hidden and the marker position cleared first, so a box without
            // data leaves no marker to hit.
            eraseRotationData(false);

            aPoCont = (PlacementController)UILogicController.InstanceRP.PlacementController;

            aContour = aPoCont.GetBoundingBox(myProjectID);

            // Exactly five entries are required: two corners and the angle.
            if (aContour != null && aContour.Count == 5)
            {
                aCenter = new Point2D((aContour[0] + aContour[2]) / 2,
                    (aContour[1] + aContour[3]) / 2);

                // Line from the upper edge of the project upwards.
                aData = new List<double>(4);
                aData.Add(aCenter.X);
                aData.Add(aContour[3]);
                aData.Add(aCenter.X);
                // Length is (width + height) / 20; a 100 by 60 box gives a handle 8 units long.
                aData.Add(aData[1] + (aContour[2] - aContour[0] + aContour[3] - aContour[1]) / 20);

                // Rotate both ends of the line with the project.
                aPoint = new Point2D(aData[0], aData[1]);
                // Both ends are turned about the box center by the stored angle so the handle
                // follows the project's rotation.
                OperationUtilities.RotatePoint(ref aPoint, aCenter, aContour[4]);
                aData[0] = aPoint.X;
                aData[1] = aPoint.Y;

                aPoint.SetCoords(aData[2], aData[3]);
                OperationUtilities.RotatePoint(ref aPoint, aCenter, aContour[4]);
                aData[2] = aPoint.X;
                aData[3] = aPoint.Y;

                aViewer = ((ViewController)myView).DisplayerPrimitives;
                // The far end of the rotated line becomes the marker position used by the hit
                // tests.
                myRotatePoint = new Point2D(aData[2], aData[3]);

                aPointData = new List<double>(2);
                aPointData.Add(myRotatePoint.X);
                aPointData.Add(myRotatePoint.Y);

                // Indicate the position of rotating.
                if (myPointPrsID == -1)
                {
                    myPointPrsID = aViewer.CreateTemporary(GALDELIO.Core.UI.View3D.PrimitiveType.Points, -5);
                }
                aViewer.DisplayTemporaryPoint(myPointPrsID, aPointData, RotationPointColor, RotationPointSize, RotationPointMarker, false);

                if (myHaftPrsID == -1)
                {
                    myHaftPrsID = aViewer.CreateTemporary(GALDELIO.Core.UI.View3D.PrimitiveType.Line, -5);
                }
                aViewer.DisplayTemporary(myHaftPrsID, aData, aPoCont.BoundaryColor, 1);

                aViewer.UpdateTemporaryContext();
            }

            // Unsaved user edits in the form are not overwritten by the stored values.
            if (!(OperationView as FormPlacement).IsModified)
            {
                displayProjectDatas(myProjectID);
            }
        }

        /// <summary>
        /// With theRemove true the primitives are deleted and their IDs reset to -1 so the next
        /// draw creates new ones; with false they are only hidden and reused later. In both cases
        /// the marker position is cleared, unless the view is missing, when nothing happens.
        /// </summary>
        private void eraseRotationData(bool theRemove)
        {
            GALDELIO.Core.UI.View3D.PrimitiveDisplayer aViewer;

            if (myView == null)
            {
                return;
            }

            if (!((ViewController)myView).VPort.IsHandleCreated)
            {
                return;
            }

            aViewer = ((ViewController)myView).DisplayerPrimitives;

            if (myHaftPrsID != -1)
            {
                if (theRemove)
                {
                    aViewer.RemoveTemporary(myHaftPrsID);
                    myHaftPrsID = -1;
                }
                else
                {
                    aViewer.EraseTemporary(myHaftPrsID);
                }
            }

            if (myPointPrsID != -1)
            {
                if (theRemove)
                {
                    aViewer.RemoveTemporary(myPointPrsID);
                    myPointPrsID = -1;
                }
                else
                {
                    aViewer.EraseTemporary(myPointPrsID);
                }
            }

            myRotatePoint = null;
        }
        #endregion

        /// <summary>
        /// Stops the operation.
        /// </summary>
        protected override void stopOperation()
        {
            FormPlacement aView;

            // Suspending first detaches the mouse handlers and restores the view mode before the
            // primitives are removed for good.
            suspendOperation();

            // Erase all rotation primitives.
            eraseRotationData(true);

            aView = OperationView as FormPlacement;

            // Close the form.
            aView.DialogResult = DialogResult.Cancel;

            // In production mode pending edits are applied automatically, unless the operation was
            // aborted by a close or a failed start.
            if (ProductionMode != ProcessTask.None && !myIsAborted && aView.IsModified)
            {
                onViewApply(aView, new EventArgs());
            }

            // Reset through the property so the form's production view mode is switched back too.
            this.ProductionMode = ProcessTask.None;

            // Clearing the view makes the handlers and drawing methods return early until the next
            // start.
            myView = null;
        }

        /// <summary>
        /// Resumes the operation.
        /// </summary>
        protected override void resumeOperation()
        {
            GALDELIO.Core.UI.View3D.ViewWindow aViewPort;

            // Drawn before the null check; displayRotationData has its own guards for a missing
            // view.
            displayRotationData();

            if (myView == null)
            {
                return;
            }

            aViewPort = ((FormMainFrame)GALDELIO.Core.UI.UILogicController.MainFrame).ViewFrame2DMachine.View;

            // Saved so suspendOperation can restore the mode the user had.
            myInitialViewMode = aViewPort.GetViewPort().ViewMode;
            aViewPort.ChangeViewMode(enViewMode.Machining);

            ((ViewController)myView).ActivateExternalPointClickedHandler(true);

            ((ViewController)myView).VPort.MouseDown += myMouseDownHandler;
            ((ViewController)myView).VPort.MouseUp += myMouseUpHandler;
            ((ViewController)myView).VPort.MouseMove += myMouseMoveHandler;
            ((ViewController)myView).VPort.MouseLeave += myMouseLeaveHandler;
        }

        /// <summary>
        /// Suspends the operation.
        /// </summary>
        protected override void suspendOperation()
        {
            GALDELIO.Core.UI.View3D.ViewWindow aViewPort;

            // Marker and highlight are cleared even when no view is set.
            eraseRotationData(false);

            if (myHilighted != -101)
            {
                ((PlacementController)UILogicController.InstanceRP.PlacementController).HilightBoundingBox(myHilighted, false);
                myHilighted = -101;
            }

            if (myView == null)
            {
                return;
            }

            aViewPort = ((FormMainFrame)GALDELIO.Core.UI.UILogicController.MainFrame).ViewFrame2DMachine.View;

            // Restores the mode saved by resumeOperation; handlers are removed and the view
            // updated afterwards.
            aViewPort.ChangeViewMode(myInitialViewMode);

            ((ViewController)myView).ActivateExternalPointClickedHandler(false);

            ((ViewController)myView).VPort.MouseDown -= myMouseDownHandler;
            ((ViewController)myView).VPort.MouseUp -= myMouseUpHandler;
            ((ViewController)myView).VPort.MouseMove -= myMouseMoveHandler;
            ((ViewController)myView).VPort.MouseLeave -= myMouseLeaveHandler;
            ((ViewController)myView).UpdateView();
        }
        #endregion

        /// <summary>
        /// Converts a translation given in model coordinates for the user interface.
        /// </summary>
        private Point2D convertTranslationModelToUi(Point2D theModelTranslation)
        {
            // Maps a model translation to the form's coordinates. Unmirrored machines pass it
            // through; mirrored ones measure it from the opposite machine edge on one axis. With
            // an area of X 0..300 and Y 0..200, model (50,40) becomes (250,40) when the axis is
            // not Disabled and (50,160) when it is. Without a usable machine area a default
            // Point2D is returned.
            Point2D aResult;
            PlacementController aPoCont = (PlacementController)UILogicController.InstanceRP.PlacementController;
            Rect2D aMachineArea;
            bool aIsDummy;

            aResult = new Point2D();

            aMachineArea = aPoCont.GetMachineArea(out aIsDummy);
            if (aMachineArea != null && !aMachineArea.IsVoid())
            {
                if (!aPoCont.IsMachineMirrored())
                {
                    // machine not mirrored
                    aResult = theModelTranslation;
                }
                else if ((UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.MirroringAxis != MirroringAxisType.Disabled))
                {
                    // calculate according to machine coordinate system
                    aResult = new Point2D(
                        aMachineArea.XMax - theModelTranslation.X,
                        theModelTranslation.Y - aMachineArea.YMin);
                }
                else
                {
                    aResult = new Point2D(
                        theModelTranslation.X - aMachineArea.XMin,
                        aMachineArea.YMax - theModelTranslation.Y);
                }
            }

            return aResult;
        }

        /// <summary>
        /// Converts a translation given in the user interface for the model.
        /// </summary>
        private Point2D convertTranslationUiToModel(Point2D theUITranslation)
        {
            // Inverse of convertTranslationModelToUi for the same machine area; with X 0..300 and
            // Y 0..200 and the axis not Disabled, the form value (250,40) maps back to model
            // (50,40).
            Point2D aResult;
            PlacementController aPoCont = (PlacementController)UILogicController.InstanceRP.PlacementController;
            Rect2D aMachineArea;
            bool aIsDummy;

            aResult = new Point2D();

            aMachineArea = aPoCont.GetMachineArea(out aIsDummy);
            if (aMachineArea != null && !aMachineArea.IsVoid())
            {
                if (!aPoCont.IsMachineMirrored())
                {
                    // machine not mirrored
                    aResult = theUITranslation;
                }
                else if ((UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.MirroringAxis != MirroringAxisType.Disabled))
                {
                    // translate according to machine mirroring
                    aResult = new Point2D(
                        aMachineArea.XMax - theUITranslation.X,
                        theUITranslation.Y + aMachineArea.YMin);
                }
                else
                {
                    aResult = new Point2D(
                        theUITranslation.X + aMachineArea.XMin,
                        aMachineArea.YMax - theUITranslation.Y);
                }
            }

            return aResult;
        }

        /// <summary>
        /// Converts the rotation angle of the model for the user interface.
        /// </summary>
        private double convertAngleModelToUi(double theModelAngle)
        {
            // Unmirrored angles pass through; mirrored ones become π minus the angle or its
            // negation, depending on the axis. Each mapping is its own inverse, so 0.5 becomes
            // about 2.6416 and maps back to 0.5.
            double aResult;
            PlacementController aPoCont = (PlacementController)UILogicController.InstanceRP.PlacementController;

            if (!aPoCont.IsMachineMirrored())
            {
                aResult = theModelAngle;
            }
            else if ((UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.MirroringAxis != MirroringAxisType.Disabled))
            {
                aResult = Math.PI - theModelAngle;
            }
            else
            {
                aResult = -theModelAngle;
            }
            return aResult;
        }

        /// <summary>
        /// Converts the rotation angle of the user interface for the model.
        /// </summary>
        private double convertAngleUiToModel(double theUserAngle)
        {
            // Same formulas as convertAngleModelToUi, since each mapping undoes itself.
            double aResult;
            PlacementController aPoCont = (PlacementController)UILogicController.InstanceRP.PlacementController;

            if (!aPoCont.IsMachineMirrored())
            {
                aResult = theUserAngle;
            }
            else if ((UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.MirroringAxis != MirroringAxisType.Disabled))
            {
                aResult = Math.PI - theUserAngle;
            }
            else
            {
                aResult = -theUserAngle;
            }
            return aResult;
        }

        /// <summary>
        /// Computes the offset that keeps the multiplied placement in place on a mirrored machine.
        /// </summary>
        private Point2D computeMultiplicationOffset(PlacementData thePlacement, PlacementData theLast)
        {
            // On a mirrored machine, shifts the offset by the change in extent taken up by the
            // extra copies, so the grid keeps its place. Each copy takes the project box size plus
            // spacing; a width of 20 with spacing 5 going from 2 to 4 copies changes X by 25·3 −
            // 25·1 = 50. Unmirrored machines get the offset back unchanged.
            Point2D aResult;
            double aLastWidth, aLastHeight, aNewWidth, aNewHeight, aDeltaX, aDeltaY;
            PlacementController aPoCont;
            Rect2D aCPURect;

            aResult = new Point2D(thePlacement.OffsetX, thePlacement.OffsetY);

            aPoCont = (PlacementController)UILogicController.InstanceRP.PlacementController;

            if (aPoCont.IsMachineMirrored())
            {
                aCPURect = aPoCont.GetProjectGeomBox(myProjectID);
                aLastWidth = aCPURect.Width + theLast.SpacingX;
                aLastHeight = aCPURect.Height + theLast.SpacingY;
                aNewWidth = aCPURect.Width + thePlacement.SpacingX;
                aNewHeight = aCPURect.Height + thePlacement.SpacingY;

                aDeltaX = aNewWidth * (thePlacement.CopyNumberX - 1) -
                    aLastWidth * (theLast.CopyNumberX - 1);

                aDeltaY = aNewHeight * (thePlacement.CopyNumberY - 1)
                    - aLastHeight * (theLast.CopyNumberY - 1);

                // Only one axis is shifted: X when the mirroring axis is not Disabled, Y when it
                // is.
                if ((UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.MirroringAxis != MirroringAxisType.Disabled))
                {
                    aResult.X = aResult.X - aDeltaX;
                }
                else
                {
                    aResult.Y = aResult.Y - aDeltaY;
                }
            }
            return aResult;
        }

        /// <summary>
        /// When the mirror state changes during a running operation, the form's translation and
        /// angle are reconverted from the stored placement, since the conversions depend on that
        /// state.
        /// </summary>
        private void onMirroringChanged(object theSender, GALDELIO.Core.IContracts.EventArgs.EventArgs theArgs)
        {
            FormPlacement aView;
            PlacementController aPoCont;
            PlacementData aData;
            Point2D aPos;

            if (!IsRunning())
            {
                return;
            }

            // operation is active
            aPoCont = (PlacementController)UILogicController.InstanceRP.PlacementController;
            aData = aPoCont.GetCurrentPlacement(myProjectID);
            aPos = new Point2D(aData.OffsetX, aData.OffsetY);

            aView = this.OperationView as FormPlacement;
            aView.Translation = convertTranslationModelToUi(aPos);
            aView.RotationAngle = convertAngleModelToUi(aData.Angle);
        }

        /// <summary>
        /// Edits to the fiducial project re-arm the warning; editing any other project while it is
        /// armed adds one warning message and disarms it until the fiducial project is edited
        /// again. Nothing happens when there is no fiducial project.
        /// </summary>
        private void checkFiducials()
        {
            if (myFiducialProjectID == -1)
            {
                return;
            }

            if (myProjectID == myFiducialProjectID)
            {
                CheckFiducialEcho = true;
            }
            else if (CheckFiducialEcho)
            {
                GALDELIO.Core.UI.UILogicController.MessageController
                    .AddMessage(MSG_TYPE.WARNING,
                        TranslationController.tr("HIDE_WARNING", this));
                CheckFiducialEcho = false;
            }
        }

        /// <summary>
        /// Only Undo and Redo may replace this operation; any other operation ID is refused.
        /// </summary>
        public override bool CanBeReplaced(int theOtherOperationID)
        {
            bool aResult;
            if (theOtherOperationID == (int)GALDELIO.Core.UI.OperationID.Undo)
            {
                aResult = true;
            }
            else
            {
                if (theOtherOperationID == (int)GALDELIO.Core.UI.OperationID.Redo)
                {
                    aResult = true;
                }
                else
                {
                    aResult = false;
                }
            }
            return aResult;
        }

        /// <summary>
        /// Time-out aborts are ignored so the operation keeps running; every other status is passed
        /// to the base class.
        /// </summary>
        public override void Abort(ExecutionStatus theStatus)
        {
            if (theStatus != ExecutionStatus.TimeOut)
            {
                base.Abort(theStatus);
            }
        }

        #region IParameterizable Members


        /// <summary>
        /// The parameter is cast to a production mode and set through the property, which also
        /// updates the form's production view mode.
        /// </summary>
        public void SetParameter(Object theParameter)
        {
            ProductionMode = (ProcessTask)theParameter;
        }

        #endregion
    }
}
