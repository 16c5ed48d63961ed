/*
 * Lets the user place toolpath projects on the machine table in two ways: through a placement
 * form, or by dragging or rotating a project's bounding box in the 2D machining view.
 * startOperation fills the form with the toolpath projects, selects one, hooks the mouse handlers
 * through resumeOperation and then runs a message loop until stopOperation sets the form's
 * DialogResult. A left press starts either a rotation, when it lands on the rotate handle drawn
 * above the box, or a drag, when it lands on the active project's box. Mouse moves preview the
 * change through the PlacementController, and mouse up writes the final offset or angle into the
 * stored placement and saves it to preferences. Form edits go through applyCurrentData, which
 * keeps a centered project centered and otherwise lets the controller adjust the offset.
 * myProjectID, the gesture fields and the rotate-handle presentation IDs are shared by all these
 * handlers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;
using GALDELIO.Machines.Pritalio;
using GALDELIO.Pritalio.OCC.Algo;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// Operation transaction for placement; a ProcessTask passed through SetParameter decides how
    /// closing and stopping behave.
    /// </summary>
    internal class OperationPlacement : GALDELIO.Core.UI.OperationTransaction, GALDELIO.Core.IContracts.IParameterizable
    {
        //{{ Construction

        public OperationPlacement() : base((int)OperationsUID.PLACEMENT)
        {
            // NoneProjectID means no box is hilighted. InvalidID marks unset projects and
            // presentations not yet created, which displayRotationData tests before creating them.
            myHilighted = NoneProjectID;
            myDragStartMousePos = new Point2D();
            myDragFinalMousePos = new Point2D();
            myProjectID = GALDELIO.Core.OCC.Common.BaseModel.InvalidID;
            myFiducialProjectID = GALDELIO.Core.OCC.Common.BaseModel.InvalidID;
            myHaftPrsID = GALDELIO.Core.OCC.Common.BaseModel.InvalidID;
            myPointPrsID = GALDELIO.Core.OCC.Common.BaseModel.InvalidID;
            // A click hits the rotate handle only when both screen distances are strictly below
            // this value, so 4 gives a 7 by 7 pixel hit square.
            myRotationTolerance = 4; // 4 pixel
            myProductionMode = ProcessTask.None;
            
            // The form's buttons and project combo call back into this operation, and the form
            // becomes OperationView, which every handler below casts back to FormPlacement.
            FormPlacement formPlacement = new FormPlacement();
            formPlacement.SetPreviousSpacingClicked += new EventHandler(onSetPreviousSpacing);
            formPlacement.SetCenterBtnClicked += new EventHandler(onSetCenter);
            formPlacement.RotateBtnClicked += new EventHandler(onRotate);
            formPlacement.ProjectChanged += new EventHandler(onProjectChanged);
            OperationView = formPlacement;
            
            // The handlers are created once and kept in fields, so resumeOperation and
            // suspendOperation add and remove the same delegate instances on the viewport.
            myMouseDownHandler = new MouseEventHandler(onMouseDown);
            myMouseUpHandler = new MouseEventHandler(onMouseUp);
            myMouseMoveHandler = new MouseEventHandler(onMouseMove);
            myMouseLeaveHandler = new EventHandler(onMouseLeave);
			// Mirror changes are followed for the whole life of the object; onMirroringChanged
			// checks IsRunning itself before touching the form.
			UILogicController.InstanceRP.MachiningDisplay.MirrorStateChanged += onMirroringChanged;

            LastDetected = GALDELIO.Core.OCC.Common.BaseModel.InvalidID;

            // Default look of the rotate handle drawn by displayRotationData; the public setters
            // take effect on the next redraw.
            RotationPointColor = System.Drawing.Color.Yellow;
            RotationPointSize = 7;
            RotationPointMarker = MarkerType.diamond;
        }

        //}}

        // Event handling

        private void onMouseDown(object sender, MouseEventArgs e)
        {
            // Ignored until startOperation has set myView and the viewport window exists, because
            // the coordinate conversions below need both.
            if (myView == null || !myView.VPort.IsHandleCreated)
                return;

            MachineLogicController machineController = UILogicController.InstanceRP.MachineController;
            if (!machineController.IsMachineConnected)
                return; // machine not connected

            if (e.Button != MouseButtons.Left)
                return;

            PlacementController placementController = UILogicController.InstanceRP.PlacementController;

            // convert screen to world coords
            double depth;
            double pointOnMachineX;
            double pointOnMachineY;
            myView.ConvertScreenToWorldCoords(e.X, e.Y, out pointOnMachineX, out pointOnMachineY, out depth);

            // Start and final positions are both set to the press point, so a release without any
            // move gives a zero delta in onMouseUp.
            myDragStartMousePos.SetCoords(pointOnMachineX, pointOnMachineY);
            myDragFinalMousePos.SetCoords(pointOnMachineX, pointOnMachineY);

            // is the machine rotation point selected?
            int rotateScrX;
            int rotateScrY;
            // The hit test works in screen pixels: the stored world rotate point is projected to
            // the screen and compared with the click. myRotatePoint is null while the handle is
            // erased, so no rotation can start then.
            bool isRotatePointHit = false;
            if (myRotatePoint != null)
            {
                myView.ConvertWorldToScreenCoords(myRotatePoint.X, myRotatePoint.Y, 0.0,
                    out rotateScrX, out rotateScrY);
                isRotatePointHit = Math.Abs(rotateScrX - e.X) < myRotationTolerance &&
                    Math.Abs(rotateScrY - e.Y) < myRotationTolerance;
            }
            if (isRotatePointHit) // machine rotation point has been selected
            {
                // Immediate update mode makes each mouse-move preview show at once; the mode saved
                // here is restored on mouse up.
                myIsRotating = true;
                mySavedMode = myView.DisplayerPrimitives.UpdateMode;
                myView.DisplayerPrimitives.UpdateMode = ViewUpdateMode.Immediate;

                // The rotation center is the middle of the box extents. If the box is missing or
                // too short, the center stays null, both angles fall back to 0, and the preview
                // and stored angle change stay zero.
                IList<double> bbox = placementController.GetBoundingBox(myProjectID);
                if ((bbox != null) && (bbox.Count > 3))
                {
                    myDragProjectCenter = new Point2D((bbox[(int)PlacementController.BoundingBoxIndex.XMin] + 
                        bbox[(int)PlacementController.BoundingBoxIndex.XMax]) / 2.0, 
                        (bbox[(int)PlacementController.BoundingBoxIndex.YMin] + 
                        bbox[(int)PlacementController.BoundingBoxIndex.YMax]) / 2.0);
                }
                else
                {
                    myDragProjectCenter = null;
                }

                if ((myDragProjectCenter != null) && (myDragProjectCenter.IsValid()))
                {
                    // Atan2 gives the press direction seen from the center, in radians. For
                    // example, center (0,0) and a press at (0,10) give π/2.
                    myDragStartAngle = Math.Atan2(pointOnMachineY - myDragProjectCenter.Y, 
                        pointOnMachineX - myDragProjectCenter.X);
                }
                else
                {
                    myDragStartAngle = 0;
                }
                myDragFinalAngle = myDragStartAngle;

                // The handle is hidden during the gesture because it would no longer match the
                // previewed box; it is redrawn from the new box after mouse up.
                eraseRotationData(false);
                myView.DisplayerPrimitives.UpdateTemporaryContext();

                return;
            }

            // pick project
            int pickedProject;
            // PickProjectBox gets the active project ID along with the point. A hit selects the
            // picked project in the form's combo even when no drag starts.
            if (placementController.PickProjectBox(new Point2D(pointOnMachineX, pointOnMachineY), myProjectID, out pickedProject))
            {
                ((FormPlacement)OperationView).Project = new GALDELIO.Core.OCC.Common.BaseDescriptorObject(pickedProject, 
                    UILogicController.Document.GetObjectName(pickedProject));

                // Only the active project can be dragged; picking any other box just selects it in
                // the form.
                if (pickedProject == myProjectID) // active project has been picked
                {
                    myIsDragProcess = true;
                    mySavedMode = myView.DisplayerPrimitives.UpdateMode;
                    myView.DisplayerPrimitives.UpdateMode = ViewUpdateMode.Immediate;
                    ((Control)sender).Cursor = Cursors.SizeAll;

                    eraseRotationData(false);
                    myView.DisplayerPrimitives.UpdateTemporaryContext();
                }
            }
        }

        private void onMouseMove(object sender, MouseEventArgs e)
        {
            if (myView == null || !myView.VPort.IsHandleCreated)
                return;

            // convert screen to world coords
            double depth;
            double pointOnMachineX;
            double pointOnMachineY;
            myView.ConvertScreenToWorldCoords(e.X, e.Y, out pointOnMachineX, out pointOnMachineY, out depth);

            PlacementController placementController = UILogicController.InstanceRP.PlacementController;

            if (myIsDragProcess)
            {
                // The preview offset is always the total displacement from the press point, not
                // the step since the last move. For example, a press at (10,5) with the cursor now
                // at (14,2) gives (4,-3).
                myDragFinalMousePos.SetCoords(pointOnMachineX, pointOnMachineY);

                // move bounding box
                placementController.MoveBoundingBox(myProjectID, myDragFinalMousePos - myDragStartMousePos, true);
            }
            else if (myIsRotating)
            {
                myDragFinalMousePos.SetCoords(pointOnMachineX, pointOnMachineY);
                if ((myDragProjectCenter != null) && (myDragProjectCenter.IsValid()))
                {
                    // Same angle measure as in onMouseDown, and the preview gets final minus
                    // start. For example, start π/2 with the cursor now at (-10,0) around center
                    // (0,0) gives π, so π/2 is passed.
                    myDragFinalAngle = Math.Atan2(pointOnMachineY - myDragProjectCenter.Y, pointOnMachineX - myDragProjectCenter.X);
                }
                else
                {
                    myDragFinalAngle = 0;
                }

                // rotate bounding box
                placementController.RotateBoundingBox(myProjectID, myDragFinalAngle - myDragStartAngle, true);

                ((Control)sender).Cursor = Cursors.Hand;
            }
            else
            {
                // Hover mode, with no gesture running: find which box, if any, is under the cursor
                // and hilight only that one.
                int pickedProject = NoneProjectID;

                int rotateScrX;
                int rotateScrY;
                bool isRotatePointHit = false;
                if (myRotatePoint != null)
                {
                    myView.ConvertWorldToScreenCoords(myRotatePoint.X, myRotatePoint.Y, 0.0,
                        out rotateScrX, out rotateScrY);
                    isRotatePointHit = Math.Abs(rotateScrX - e.X) < myRotationTolerance &&
                        Math.Abs(rotateScrY - e.Y) < myRotationTolerance;
                }
                // Hovering over the rotate handle counts as hovering over the active project.
                if (isRotatePointHit) // machine rotation point selected
                {
                    pickedProject = myProjectID;
                }
                else if (!placementController.PickProjectBox(new Point2D(pointOnMachineX, pointOnMachineY), myProjectID, 
                    out pickedProject))
                {
                    pickedProject = NoneProjectID;
                }

                // hilight bounding box & cursor?
                if (pickedProject != NoneProjectID)
                {
                    // Acts only when the hovered project changes: it un-hilights the previous box,
                    // hilights the new one and remembers it in myHilighted.
                    if (myHilighted != pickedProject)
                    {
                        if (myHilighted != NoneProjectID)
                        {
                            placementController.HilightBoundingBox(myHilighted, false);
                        }

                        placementController.HilightBoundingBox(pickedProject, true);

                        myHilighted = pickedProject;

                        ((Control)sender).Cursor = Cursors.Hand;
                    }
                }
                else if (myHilighted != NoneProjectID)
                {
                    // The cursor has left every box, so the hilight is removed and the default
                    // cursor restored.
                    placementController.HilightBoundingBox(myHilighted, false);
                    myHilighted = NoneProjectID;

                    ((Control)sender).Cursor = Cursors.Default;
                }
            }
        }

        private void onMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;

            // is operation a move or rotate operation?
            if (myIsDragProcess || myIsRotating)
            {
                // The update mode saved on mouse down is restored first, so the early return below
                // also leaves the view in its previous mode.
                myView.DisplayerPrimitives.UpdateMode = mySavedMode;

                // For both drag and rotation, the gesture is measured by mouse travel in world
                // units. Under 0.0001 on both axes it counts as a plain click: nothing is stored,
                // the handle is redrawn and both gesture flags are cleared.
                double dx = myDragFinalMousePos.X - myDragStartMousePos.X;
                double dy = myDragFinalMousePos.Y - myDragStartMousePos.Y;
                const double tol = 0.0001;
                if (Math.Abs(dx) < tol && Math.Abs(dy) < tol)
                {
                    displayRotationData();
                    myIsDragProcess = false;
                    myIsRotating = false;
                    return;
                }

                PlacementController placementController = UILogicController.InstanceRP.PlacementController;
                // The stored placement is read fresh and only the moved or rotated part changes,
                // so copy numbers and spacing stay as they were.
                PlacementData current = placementController.GetCurrentPlacement(myProjectID);

                if (myIsDragProcess)
                {
                    myIsDragProcess = false;

                    // On a mirrored machine the delta is negated along one axis before it is
                    // added: mirroring about X makes the Y offset take -dy, any other axis makes
                    // the X offset take -dx. For example, dx 3 and dy 2 with mirroring about X
                    // give OffsetX +3 and OffsetY -2.
                    if (PlacementController.IsMachineMirrored())
                    {
                        if (UILogicController.InstanceRP.MachineController.Pritalio.MirroringAxis == MirroringAxisType.X)
                        {
                            current.OffsetX += dx;
                            current.OffsetY -= dy;
                        }
                        else
                        {
                            current.OffsetX -= dx;
                            current.OffsetY += dy;
                        }
                    }
                    else
                    {
                        current.OffsetX += dx;
                        current.OffsetY += dy;
                    }
                }
                else // rotation?
                {
                    // The angle change in radians, taken from the two Atan2 values; a mirrored
                    // machine subtracts it instead of adding it.
                    double dAngle = (myDragFinalAngle - myDragStartAngle);
                    myIsRotating = false;

                    if (PlacementController.IsMachineMirrored())
                        current.Angle -= dAngle;
                    else
                        current.Angle += dAngle;
                }

                // The new placement is set and saved to preferences. Then the presentation, form
                // fields, rotate handle and fiducial echo are refreshed in that order.
                placementController.SetCurrentPlacement(myProjectID, current);

				placementController.SavePlacementToPreferences(myProjectID, current);

                UILogicController.InstanceRP.MachiningDisplay.UpdateProcessedPresentation(false);
                ((Control)sender).Cursor = Cursors.Default;
                displayProjectDatas(myProjectID);
                displayRotationData();
                checkFiducials();
            }
        }

        /// <summary>
        /// Only the cursor is restored; hilight and gesture state are kept.
        /// </summary>
        private void onMouseLeave(object sender, System.EventArgs e)
        {
            ((Control)sender).Cursor = Cursors.Default;
        }

        private void onProjectChanged(object sender, EventArgs e)
        {
            FormPlacement formPlacement = (OperationView as FormPlacement);

            int pickedProject = OperationUtilities.GetObjectID(formPlacement.Project);

            // Selecting the project that is already active again does nothing.
            if (pickedProject != myProjectID) // new active project selected
            {
                if (myHilighted != NoneProjectID)
                {
                    UILogicController.InstanceRP.PlacementController.HilightBoundingBox(myHilighted, false);
                    myHilighted = NoneProjectID;
                }

                // Unsaved form edits belong to the previous project. Cancel puts the combo back on
                // myProjectID and stops, Yes applies the edits, and No drops them.
                if (formPlacement.IsModified) // new project selected and data were modified?
                {
                    string s = TranslationController.tr("FRM_SAVE", this);
                    string msg = TranslationController.tr("MSG_SAVE_CHANGES", this);

                    System.Windows.Forms.DialogResult answer = GALDELIO.Core.UI.Common.CoreResources.Forms.CProMessageBox.ShowDialog(s, msg, 
                        MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

                    if (answer == DialogResult.Cancel)
                    {
                        formPlacement.Project = new GALDELIO.Core.OCC.Common.BaseDescriptorObject(myProjectID,
                            UILogicController.Document.GetObjectName(myProjectID));

                        return;
                    }

                    if (answer == DialogResult.Yes)
                    {
                        // This runs before displayProjectDatas, so myProjectID still names the
                        // previous project and the edits are stored on it.
                        applyCurrentData();
                    }
                }

                // Loads the new project's stored values into the form and makes it the active
                // project.
                displayProjectDatas(pickedProject);
                displayRotationData();
            }
        }

        // Operation

        protected override void onViewApply(Object theSender, EventArgs theArgs)
        {
            // Apply keeps the operation running and only sets ExecutionStatus to Executing.
            applyCurrentData();
            ExecutionStatus = GALDELIO.Core.IContracts.ExecutionStatus.Executing;
        }

        /// <summary>
        /// Builds a complete PlacementData from the form fields, converting UI translation and
        /// angle to model values, then sets and saves it for the active project.
        /// </summary>
        private void applyCurrentData()
        {
            FormPlacement formPlacement = (OperationView as FormPlacement);

            // get data
            Point2D offset = PlacementController.ConvertTranslationUiToModel(formPlacement.Translation);
            System.Drawing.Point copyNumber = formPlacement.MultiplicationNumbers;
            Point2D spacing = formPlacement.CurrentSpacing;

            PlacementData placement = new PlacementData();
            placement.OffsetX = offset.X;
            placement.OffsetY = offset.Y;
            placement.CopyNumberX = copyNumber.X;
            placement.CopyNumberY = copyNumber.Y;
            placement.SpacingX = spacing.X;
            placement.SpacingY = spacing.Y;
            placement.Angle = PlacementController.ConvertAngleUiToModel(formPlacement.RotationAngle);

            PlacementController placementController = UILogicController.InstanceRP.PlacementController;
            // The stored placement before this change; it is needed to tell whether the project
            // was centered and how the offset must follow a rotation or multiplication change.
            PlacementData oldPlacement = placementController.GetCurrentPlacement(myProjectID);

            bool changed = false;

            // project was centered?
            bool isDefined;
            // If the form offset still equals the center point computed for the old placement, the
            // project counts as centered. The center is then recomputed for the new placement so
            // the project stays centered after a change of angle, copies or spacing, and the form
            // shows the new center.
            Point2D centerPoint = placementController.ComputeCenterPoint(myProjectID, oldPlacement, out isDefined);
            if (centerPoint.IsValid() &&
                OperationUtilities.AreEqual(centerPoint.X, offset.X) &&
                OperationUtilities.AreEqual(centerPoint.Y, offset.Y))
            {
                centerPoint = placementController.ComputeCenterPoint(myProjectID, placement, out isDefined);
                if (centerPoint.IsValid())
                {
                    placement.OffsetX = centerPoint.X;
                    placement.OffsetY = centerPoint.Y;

                    formPlacement.Translation = PlacementController.ConvertTranslationModelToUi(centerPoint);
                    changed = true;
                }
            }

            // rotation or multiplication changed?
            if (!changed)
            {
                // Otherwise the controller may return an adjusted offset for the change from
                // oldPlacement to placement; an invalid point leaves the offset as typed in the
                // form.
                Point2D offsetVec = placementController.ComputeMultiplicationOffset(myProjectID, placement, oldPlacement);
                if (offsetVec.IsValid())
                {
                    placement.OffsetX = offsetVec.X;
                    placement.OffsetY = offsetVec.Y;

                    formPlacement.Translation = PlacementController.ConvertTranslationModelToUi(offsetVec);
                }
            }

            // apply 
            placementController.SetCurrentPlacement(myProjectID, placement);

			placementController.SavePlacementToPreferences(myProjectID, placement);

            // After saving, the form is no longer marked modified, so a later project change or
            // stop neither asks again nor applies again.
            formPlacement.IsModified = false;

            MachineProcessDatas machineProcessDatas = UILogicController.InstanceRP.ProcessDatas;
            // Any stored abort status of the process data is cleared once new placement data is
            // applied.
            machineProcessDatas.ClearAbortStaus();

            UILogicController.InstanceRP.MachiningDisplay.UpdateProcessedPresentation(true);
            displayRotationData();
            checkFiducials();
        }

        protected override void onViewClose(Object theSender, EventArgs theArgs)
        {
            // stopOperation resets ProductionMode to None, so the mode is read before the base
            // close runs. That earlier value decides the status: Executing in production mode,
            // otherwise NotExecuting.
            ProcessTask localMode = ProductionMode;
            base.onViewClose(theSender, theArgs);
            if (localMode == ProcessTask.None)
            {
                ExecutionStatus = GALDELIO.Core.IContracts.ExecutionStatus.NotExecuting;
            }
            else
            {
                ExecutionStatus = GALDELIO.Core.IContracts.ExecutionStatus.Executing;
            }

            MachineProcessDatas machineProcessDatas = UILogicController.InstanceRP.ProcessDatas;
            machineProcessDatas.ClearAbortStaus();
        }

        protected override void onViewCancel(Object theSender, EventArgs theArgs)
        {
            // Marks the operation as aborted so that stopOperation skips the production-mode
            // auto-apply of unsaved edits.
            myIsAborted = true;
            base.onViewClose(theSender, theArgs);
            ExecutionStatus = GALDELIO.Core.IContracts.ExecutionStatus.NotExecuting;
        }

        protected override void onViewOk(Object theSender, EventArgs theArgs)
        {
            GALDELIO.Core.UI.OperationStack stack = GALDELIO.Core.UI.UILogicController.OperationStack;
            // The machining operation chained into is the 3D one for 3D jobs, otherwise the 2D
            // one.
            int usedOperationID = (int)OperationsUID.MACHINING;

            if (MachineProcessDatas.Is3DJob)
            {
                usedOperationID = (int)OperationsUID.MACHINING_3D;
            }

            // update machining display
            UILogicController.InstanceRP.MachiningDisplay.UpdateProcessedPresentation(false);

            FormPlacement view = (OperationView as FormPlacement);

            // hide operation view such that machining operation view can be opened
            view.Visible = false;
            // The placement form is hidden only while StartOperation runs and is shown again once
            // it returns.
            stack.StartOperation(usedOperationID, true);
            view.Visible = true;

            // If the started machining operation reports NotExecuting after StartOperation
            // returns, placement closes too.
            if (stack.GetOperation(usedOperationID).ExecutionStatus == GALDELIO.Core.IContracts.ExecutionStatus.NotExecuting) // machining operation has been canceled
            {
                base.onViewClose(theSender, theArgs);
                ExecutionStatus = GALDELIO.Core.IContracts.ExecutionStatus.NotExecuting;
            }
        }

        private void onSetPreviousSpacing(object sender, EventArgs e)
        {
            FormPlacement formPlacement = (OperationView as FormPlacement);

            // Restores the remembered spacing to the form, passes the same values back to
            // SetPreviousSpacing with false, and applies at once. A missing or invalid previous
            // spacing does nothing.
            Point2D previousSpacing = formPlacement.PreviousSpacing;

            if ((previousSpacing != null) && (previousSpacing.IsValid()))
            {
                formPlacement.CurrentSpacing = previousSpacing;
                formPlacement.SetPreviousSpacing(previousSpacing.X, previousSpacing.Y, false);
                applyCurrentData();
            }
        }

        private void onSetCenter(object sender, EventArgs e)
        {
            FormPlacement formPlacement = (OperationView as FormPlacement);

            // get data
            Point2D offset = PlacementController.ConvertTranslationUiToModel(formPlacement.Translation);
            System.Drawing.Point copyNumber = formPlacement.MultiplicationNumbers;
            Point2D spacing = formPlacement.CurrentSpacing;

            // Same PlacementData that applyCurrentData builds, used here only to compute the
            // center point for the current form values.
            PlacementData placement = new PlacementData();
            placement.OffsetX = offset.X;
            placement.OffsetY = offset.Y;
            placement.CopyNumberX = copyNumber.X;
            placement.CopyNumberY = copyNumber.Y;
            placement.SpacingX = spacing.X;
            placement.SpacingY = spacing.Y;
            placement.Angle = PlacementController.ConvertAngleUiToModel(formPlacement.RotationAngle);

            PlacementController placementController = UILogicController.InstanceRP.PlacementController;

            bool isDefined;
            Point2D translation = placementController.ComputeCenterPoint(myProjectID, placement, out isDefined);
            // A valid center becomes the form translation and is applied, which also saves it to
            // preferences.
            if ((translation != null) && translation.IsValid())
            {
                formPlacement.Translation = PlacementController.ConvertTranslationModelToUi(translation);
                applyCurrentData();
            }
        }

        private void onRotate(object sender, EventArgs e)
        {
            // Rotating from the form applies every form value, not just the angle.
            applyCurrentData();
        }

        public ProcessTask ProductionMode
        {
            get
            {
                return myProductionMode;
            }
            set
            {
                // The setter also switches the form into the matching production view mode, so
                // OperationView must already be a FormPlacement.
                myProductionMode = value;
                (OperationView as FormPlacement).SetProductionViewMode(value);
            }
        }

        public override bool IsValid(int theOperationID)
        {
            // The machining operations that onViewOk starts are accepted here; all other IDs are
            // left to the base class.
            if (theOperationID == (int)OperationsUID.MACHINING ||
                theOperationID == (int)OperationsUID.MACHINING_3D)
            {
                return true;
            }

            return base.IsValid(theOperationID);
        }

        // Operation 
        
        protected override void startOperation()
        {
            // Reset on every start, and set again below when the operation cannot start.
            myIsAborted = false;
            
            // Start is refused when the process data does not allow deleting its abort status, or
            // when no machine is connected (the second case posts an error message). Both cases
            // abort before any view is touched.
            if (!UILogicController.InstanceRP.ProcessDatas.AllowDeletingAbortStatus())
            {
                myIsAborted = true;
                Abort();
                return;
            }
            
            MachineLogicController machineController = UILogicController.InstanceRP.MachineController;

            if (!machineController.IsMachineConnected)
            {
                GALDELIO.Core.UI.UILogicController.MessageController.AddMessage(GALDELIO.Core.IContracts.MSG_TYPE.MSG_ERROR, 
                    TranslationController.tr("MSG_MACHINE_IS_NOT_CONNECTED", typeof(OperationPlacement)));
                myIsAborted = true;
                Abort();
                return;
            }

            // The machining view is fetched once per run and dropped again in stopOperation.
            myView = OperationUtilities.GetMachiningView();

            FormPlacement formPlacement = (OperationView as FormPlacement);

            formPlacement.UnitsLabel = UnitSystem.GetUnitNotation(UnitSystem.UserUnits.LengthUnit);

            // init project combo box
            IList<GALDELIO.Core.OCC.Common.BaseDescriptorObject> toolpaths = OperationUtilities.GetToolpathProjects();
            GALDELIO.Core.OCC.Common.BaseDescriptorObject[] toolpathsArray = null;
            // With no toolpath projects the form gets a null array, and no project is displayed or
            // selected.
            if ((toolpaths != null) && (toolpaths.Count > 0))
            {
                toolpathsArray = new GALDELIO.Core.OCC.Common.BaseDescriptorObject[toolpaths.Count];
                toolpaths.CopyTo(toolpathsArray, 0);
            }

            ((FormPlacement)OperationView).InitProjects(toolpathsArray);

            // show actual values of first project
            if (toolpathsArray != null && (toolpathsArray.Length > 0))
            {
                // The first project's values fill the form first, which also sets myProjectID
                // before any selection below.
                displayProjectDatas(toolpathsArray[0].ID);
            }

            // select project
            if (toolpaths != null && (toolpaths.Count > 0))
            {
                // A preset LastDetected selects that project once and is then cleared; otherwise
                // the first non-empty project is selected.
                if (LastDetected != GALDELIO.Core.OCC.Common.BaseModel.InvalidID)
                {
                    foreach (GALDELIO.Core.OCC.Common.BaseDescriptorObject dddb in toolpaths)
                    {
                        if (dddb.ID == LastDetected)
                        {
                            formPlacement.Project = dddb;
                            break;
                        }
                    }
                    LastDetected = GALDELIO.Core.OCC.Common.BaseModel.InvalidID;
                }
                else
                {
                    PlacementController placementController = UILogicController.InstanceRP.PlacementController;
                    foreach (GALDELIO.Core.OCC.Common.BaseDescriptorObject toolpath in toolpaths)
                    {
                        if (!placementController.IsProjectEmpty(toolpath.ID))
                        {
                            formPlacement.Project = toolpath;
                            break;
                        }
                    }
                }

                // The fiducial group is found by its name among the toolpath projects, and the
                // echo flag starts set only when that group exists.
                myFiducialProjectID = GALDELIO.Core.OCC.Common.BaseModel.InvalidID;
                foreach (GALDELIO.Core.OCC.Common.BaseDescriptorObject tp in toolpaths)
                {
                    if (tp.Name == OperationFiducials.FiducialGroupName)
                    {
                        myFiducialProjectID = tp.ID;
                        break;
                    }
                }

                CheckFiducialEcho = (myFiducialProjectID != GALDELIO.Core.OCC.Common.BaseModel.InvalidID);
            }

            // activate 2D view
            TabWindow project2DView = ((FormMainFrame)GALDELIO.Core.UI.UILogicController.MainFrame).ViewFrame2DMachine;
            if (!project2DView.IsOpen)
            {
                project2DView.Open();
            }
            project2DView.Activate();

            // set suitable work head if not ucc configuration
            MachineLogicController machine = UILogicController.InstanceRP.MachineController;
            
			// In production mode, an active Ucc head is switched to the milling head before the
			// view opens.
			if ((ProductionMode != ProcessTask.None) &&
				(machine.Pritalio != null) && (machine.Pritalio.Head.ActiveHead == HeadTypes.Ucc))
            {
                machine.Pritalio.Head.SetActiveHead(HeadTypes.Milling, false);
            }
			
            // Handlers are hooked and the rotate handle drawn before the form is shown.
            resumeOperation();
            formPlacement.ShowView(GALDELIO.Core.UI.UILogicController.MainFrame);
            formPlacement.DialogResult = DialogResult.None;
            // This loop blocks startOperation until the dialog result is set, which stopOperation
            // does by setting Cancel. DoEvents keeps the UI responsive, and waiting for the next
            // message limits CPU use.
            while (formPlacement.DialogResult == DialogResult.None)
            {
                Application.DoEvents();
                if (formPlacement.DialogResult != DialogResult.None)
                    break;
                WaitMessage();
            }
        }

        /// <summary>
        /// Win32 WaitMessage blocks the thread until a new message is in the queue; the wait loop
        /// in startOperation uses it between DoEvents calls.
        /// </summary>
        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool WaitMessage();

        /// <summary>
        /// Fills the form from the stored placement of theProjID and makes that project active; the
        /// form ends up marked as unmodified.
        /// </summary>
        private void displayProjectDatas(int theProjID)
        {
            PlacementController placementController = UILogicController.InstanceRP.PlacementController;
            PlacementData current = placementController.GetCurrentPlacement(theProjID);

            // transform computed values to ui specific sizes
            Point2D translation = new Point2D(current.OffsetX, current.OffsetY);
            System.Drawing.Point multiplicationNumbers = new System.Drawing.Point(current.CopyNumberX, current.CopyNumberY);
            Point2D spacing = new Point2D(current.SpacingX, current.SpacingY);

            // A copy number below 1 on either axis counts as no placement, so offset 0, one copy
            // each way and zero spacing are shown instead.
            if ((multiplicationNumbers.X < 1) || (multiplicationNumbers.Y < 1))
            {
                translation.X = translation.Y = 0;
                multiplicationNumbers.X = multiplicationNumbers.Y = 1;
                spacing.X = spacing.Y = 0;
            }

            FormPlacement formPlacement = (OperationView as FormPlacement);

            formPlacement.Translation = PlacementController.ConvertTranslationModelToUi(translation);
            formPlacement.MultiplicationNumbers = multiplicationNumbers;
            formPlacement.CurrentSpacing = spacing;
            formPlacement.RotationAngle = PlacementController.ConvertAngleModelToUi(current.Angle);

            bool isFinite;
            bool isCenterFixed;
            Point2D previousSpacing;
			// The previous-spacing entry is flagged with isFinite && isCenterFixed, both taken
			// from the project's preferences.
			placementController.GetPlacementFromPreferences(theProjID, out isFinite, out isCenterFixed, out previousSpacing);
            formPlacement.SetPreviousSpacing(previousSpacing.X, previousSpacing.Y, isFinite && isCenterFixed);
            formPlacement.IsModified = false;

            // myProjectID is set last, so the previous project stays active while the form is
            // being filled.
            myProjectID = theProjID;
        }

        /// <summary>
        /// Draws the rotate handle: a short line running outward from the top middle of the
        /// bounding box, with a marker point at its outer end that onMouseDown and onMouseMove
        /// hit-test.
        /// </summary>
        private void displayRotationData()
        {
            if (myView == null || !myView.VPort.IsHandleCreated)
                return;

            eraseRotationData(false);

            PlacementController placementController = UILogicController.InstanceRP.PlacementController;

            IList<double> bbox = placementController.GetBoundingBox(myProjectID);

            // Only a box of exactly five values is used, because the Angle entry is read along
            // with the extents.
            if ((bbox != null) && (bbox.Count == 5))
            {
                Point2D center = new Point2D((bbox[(int)PlacementController.BoundingBoxIndex.XMin] + bbox[(int)PlacementController.BoundingBoxIndex.XMax]) / 2.0, 
                    (bbox[(int)PlacementController.BoundingBoxIndex.YMin] + bbox[(int)PlacementController.BoundingBoxIndex.YMax]) / 2.0);

                // place machining rotation point on top of bounding box
                IList<double> hairLine = new List<double>(4);
                // Before rotation, the handle runs straight up from (center X, YMax) by a
                // twentieth of width plus height. For example, X 0..100 and Y 0..60 give a line
                // from (50,60) to (50,68).
                hairLine.Add(center.X);
                hairLine.Add(bbox[(int)PlacementController.BoundingBoxIndex.YMax]);
                hairLine.Add(center.X);
                hairLine.Add(hairLine[1] + (bbox[(int)PlacementController.BoundingBoxIndex.XMax] - bbox[(int)PlacementController.BoundingBoxIndex.XMin] + 
                    bbox[(int)PlacementController.BoundingBoxIndex.YMax] - bbox[(int)PlacementController.BoundingBoxIndex.YMin]) / 20.0);

                // Both ends are then turned about the box center by the box angle, so the handle
                // follows a rotated box.
                Point2D point0 = new Point2D(hairLine[0], hairLine[1]);
                OperationUtilities.RotatePoint(ref point0, center, bbox[(int)PlacementController.BoundingBoxIndex.Angle]);
                hairLine[0] = point0.X;
                hairLine[1] = point0.Y;
                point0.SetCoords(hairLine[2], hairLine[3]);
                OperationUtilities.RotatePoint(ref point0, center, bbox[(int)PlacementController.BoundingBoxIndex.Angle]);
                hairLine[2] = point0.X;
                hairLine[3] = point0.Y;
                
                // display
                PrimitiveDisplayer displayer = myView.DisplayerPrimitives;
                // The outer end becomes the hit-test point for starting a rotation.
                myRotatePoint = new Point2D(hairLine[2], hairLine[3]);
                IList<double> rotatePoint = new List<double>(2);
                rotatePoint.Add(myRotatePoint.X);
                rotatePoint.Add(myRotatePoint.Y);
                // Presentations are created only while their ID is InvalidID and are reused
                // afterwards; eraseRotationData(true) resets the IDs.
                if (myPointPrsID == GALDELIO.Core.OCC.Common.BaseModel.InvalidID)
                    myPointPrsID = displayer.CreateTemporary(PrimitiveType.OMPoint, -5);
                displayer.DisplayTemporaryPoint(myPointPrsID, rotatePoint, RotationPointColor, RotationPointSize, RotationPointMarker, false);
                if (myHaftPrsID == GALDELIO.Core.OCC.Common.BaseModel.InvalidID)
                    myHaftPrsID = displayer.CreateTemporary(PrimitiveType.OMLine, -5);
                displayer.DisplayTemporary(myHaftPrsID, hairLine, placementController.BoundaryColor, 1.0);
                displayer.UpdateTemporaryContext();
            }
        }

        /// <summary>
        /// Both modes clear myRotatePoint, which disables rotate hit tests until
        /// displayRotationData runs again. With theRemove false the presentations are erased but
        /// their IDs kept for reuse; with true they are removed and the IDs reset to InvalidID.
        /// </summary>
        private void eraseRotationData(bool theRemove)
        {
            if (myView == null || !myView.VPort.IsHandleCreated)
                return;

            PrimitiveDisplayer displayer = myView.DisplayerPrimitives;

            if (myHaftPrsID != GALDELIO.Core.OCC.Common.BaseModel.InvalidID)
            {
                if (theRemove)
                {
                    displayer.RemoveTemporary(myHaftPrsID);
                    myHaftPrsID = GALDELIO.Core.OCC.Common.BaseModel.InvalidID;
                }
                else
                {
                    displayer.EraseTemporary(myHaftPrsID);
                }
            }
            if (myPointPrsID != GALDELIO.Core.OCC.Common.BaseModel.InvalidID)
            {
                if (theRemove)
                {
                    displayer.RemoveTemporary(myPointPrsID);
                    myPointPrsID = GALDELIO.Core.OCC.Common.BaseModel.InvalidID;
                }
                else
                {
                    displayer.EraseTemporary(myPointPrsID);
                }
            }

            myRotatePoint = null;
        }

        protected override void stopOperation()
        {
            // restore view
            suspendOperation();

            // Presentations are removed for good here, since myView is dropped at the end of this
            // method.
            eraseRotationData(true);

            FormPlacement view = (OperationView as FormPlacement);
            // Setting the DialogResult ends the wait loop in startOperation.
            view.DialogResult = System.Windows.Forms.DialogResult.Cancel;

            // In production mode, unsaved form edits are applied on stop unless the operation was
            // aborted.
            if ((ProductionMode != ProcessTask.None) && !myIsAborted && view.IsModified)
            {
                onViewApply(view, new System.EventArgs());
            }
            // ProductionMode returns to None on every stop, so SetParameter must be called again
            // for the next production run.
            ProductionMode = ProcessTask.None;
            myView = null;
        }

        protected override void resumeOperation()
        {
            displayRotationData();
            if (myView != null)
            {
                // View navigation is turned off while placement owns the left mouse button;
                // suspendOperation turns it back on.
                myView.ActivateViewOperations(false);
                myView.ActivateExternalPointClickedHandler(true); // block LMB internal handler
                myView.VPort.MouseDown += myMouseDownHandler;
                myView.VPort.MouseUp += myMouseUpHandler;
                myView.VPort.MouseMove += myMouseMoveHandler;
                myView.VPort.MouseLeave += myMouseLeaveHandler;
            }
        }

        /// <summary>
        /// Undoes resumeOperation: hides the handle, clears any hilight, unhooks the mouse handlers
        /// and refreshes the view.
        /// </summary>
        protected override void suspendOperation()
        {
            eraseRotationData(false);
            if (myHilighted != NoneProjectID)
            {
                UILogicController.InstanceRP.PlacementController.HilightBoundingBox(myHilighted, false);
                myHilighted = NoneProjectID;
            }

            if (myView != null)
            {
                myView.ActivateViewOperations(true);
                myView.ActivateExternalPointClickedHandler(false); // unblock LMB internal handler
                myView.VPort.MouseDown -= myMouseDownHandler;
                myView.VPort.MouseUp -= myMouseUpHandler;
                myView.VPort.MouseMove -= myMouseMoveHandler;
                myView.VPort.MouseLeave -= myMouseLeaveHandler;
                myView.UpdateView();
            }
        }

        private void onMirroringChanged(object theSender, GALDELIO.Core.IContracts.EventArgs.EventArgs theArgs)
        {
            // Runs only while the operation is running. The translation and angle fields are
            // refreshed from the stored values through the model-to-UI conversions; copy numbers
            // and spacing are left alone.
            if (IsRunning())
            {
                PlacementController placementController = UILogicController.InstanceRP.PlacementController;
                PlacementData current = placementController.GetCurrentPlacement(myProjectID);

                // transform computed values to ui specific sizes
                Point2D translation = new Point2D(current.OffsetX, current.OffsetY);

                FormPlacement formPlacement = (OperationView as FormPlacement);

                formPlacement.Translation = PlacementController.ConvertTranslationModelToUi(translation);
                formPlacement.RotationAngle = PlacementController.ConvertAngleModelToUi(current.Angle);
            }
        }


        /// <summary>
        /// Posts the placement-changed echo at most once while the active project is not the
        /// fiducial group, and making the fiducial group active arms the flag again. Nothing
        /// happens when no fiducial group exists.
        /// </summary>
        private void checkFiducials()
        {
            if (myFiducialProjectID != GALDELIO.Core.OCC.Common.BaseModel.InvalidID)
            {
                if (myProjectID != myFiducialProjectID)
                {
                    if (CheckFiducialEcho)
                    {
                        UILogicController.MessageController.AddMessage(GALDELIO.Core.IContracts.MSG_TYPE.MSG_ECHO, 
                        TranslationController.tr("MSG_JOB_PLACEMENT_WAS_CHANGED", this));
                        CheckFiducialEcho = false;
                    }
                }
                else
                {
                    CheckFiducialEcho = true;
                }
            }
        }

        public void SetParameter(object theParameter)
        {
            // The parameter must be a boxed ProcessTask; any other type makes the cast throw
            // InvalidCastException.
            ProductionMode = (ProcessTask)theParameter;
        }


        // Operation data
        
        private bool myIsAborted;
        /// <summary>
        /// Marks that no box is hilighted; myHilighted and pickedProject are compared against it.
        /// </summary>
        const int NoneProjectID = -101;

        private ProcessTask myProductionMode;

        private System.Windows.Forms.MouseEventHandler myMouseDownHandler;
        private System.Windows.Forms.MouseEventHandler myMouseUpHandler;
        private System.Windows.Forms.MouseEventHandler myMouseMoveHandler;
        private System.EventHandler myMouseLeaveHandler;

        /// <summary>
        /// Project whose box is currently hilighted by hover, or NoneProjectID.
        /// </summary>
        private int myHilighted;

        private bool myIsDragProcess; // Is it a drag process or a hilight operation?
        /// <summary>
        /// True from a left press on the rotate handle until the next left mouse up.
        /// </summary>
        private bool myIsRotating;
        private Point2D myDragStartMousePos; // the world mouse position on start
        private Point2D myDragFinalMousePos; // the world mouse position on end
        /// <summary>
        /// Angles in radians of the press point and the current point around myDragProjectCenter.
        /// </summary>
        double myDragStartAngle;
        double myDragFinalAngle;
        Point2D myDragProjectCenter;

        private int myProjectID;
        /// <summary>
        /// Project to select on the next start; it is reset to InvalidID after use.
        /// </summary>
        public int LastDetected;

        private int myFiducialProjectID;
        /// <summary>
        /// Whether checkFiducials may still post its echo message.
        /// </summary>
        public bool CheckFiducialEcho;

        private MachViewController myView;
        /// <summary>
        /// Display update mode in force before the gesture, restored on mouse up.
        /// </summary>
        private ViewUpdateMode mySavedMode;
        /// <summary>
        /// World position of the rotate handle, or null while the handle is not drawn.
        /// </summary>
        private Point2D myRotatePoint;
        /// <summary>
        /// Temporary presentation IDs of the handle line and its marker point, or InvalidID when
        /// not created.
        /// </summary>
        private int myHaftPrsID;
        private int myPointPrsID;
        private int myRotationTolerance; // tolerance in pixel

        public System.Drawing.Color RotationPointColor { get; set; }
        public double RotationPointSize { get; set; }
        public MarkerType RotationPointMarker { get; set; }
    }
}
