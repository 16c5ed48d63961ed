/*
 * Lets the user build a path out of straight segments and arcs, point by point, by clicking in a
 * view or by typing values into a companion form, and then turns the finished path into one model
 * object. Mouse and form events go through OnPointClick, setStartPoint, setNextPoint and addPoint.
 * These move the form's current element through its start, end and, for arcs, middle point, and
 * commit it into the form's element list. Each element has a pair of temporary display primitives
 * in myTempObjList, a line and then an arc, drawn by drawElement. createObject serialises the
 * committed elements through getElements and picks the closed and polygon flags from the operation
 * ID.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.OCC.Algo;
using UILogicController = GALDELIO.Core.UI.UILogicController;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// Holds the line-snapping mode (through IVariform) and the popup menu. The FormCreatePolyline
    /// in OperationView holds the actual geometry state, and nearly every method casts
    /// OperationView to that form.
    /// </summary>
    internal class OperationCreatePolyline : OperationGeomBase, IVariform
    {
        /// <summary>
        /// Snapping used by setNextPoint while the end point is placed: Free applies no snapping,
        /// Line90 rounds the direction to multiples of 90 degrees, and Line45 to multiples of 45
        /// degrees.
        /// </summary>
        public enum LineMode
        {
            Free,
            Line90,
            Line45,
        }

        /// <summary>
        /// Compared against ID to choose FormCreatePolygon in createForm, the polygon name in
        /// getObjectName, and the polygon flag in createObject.
        /// </summary>
        private const int PolygonOperationID = 1010;
        /// <summary>
        /// When ID equals this value, the popup menu offers only the element type choices and
        /// Cancel.
        /// </summary>
        private const int PocketOperationID = 1034;

        /// <summary>
        /// Builds the right-click menu for the operation and sends the chosen command back to it.
        /// </summary>
        private class PopupController : GALDELIO.Core.UI.Common.PopupController
        {
            /// <summary>
            /// Each value is cast to int and used as the key of its item in myMenuItems, so
            /// getIDForMenuItem can map a clicked item back to its command.
            /// </summary>
            private enum CommandID
            {
                End,
                Close,
                Back,
                Cancel,
                Segment,
                Arc,
            }

            private OperationCreatePolyline myOperation;

            public PopupController(OperationCreatePolyline theOperation)
            {
                myOperation = theOperation;
                myMenuItems[(int) CommandID.End] = new ToolStripMenuItem(TranslationController.tr("MNU_END", typeof (OperationCreatePolyline)));
                myMenuItems[(int) CommandID.Close] = new ToolStripMenuItem(TranslationController.tr("MNU_CLOSE", typeof (OperationCreatePolyline)));
                myMenuItems[(int) CommandID.Back] = new ToolStripMenuItem(TranslationController.tr("MNU_BACK", typeof (OperationCreatePolyline)));
                myMenuItems[(int) CommandID.Cancel] = new ToolStripMenuItem(TranslationController.tr("MNU_CANCEL", typeof (OperationCreatePolyline)));
                myMenuItems[(int) CommandID.Segment] = new ToolStripMenuItem(TranslationController.tr("MNU_SEGMENT", typeof (OperationCreatePolyline)));
                myMenuItems[(int) CommandID.Arc] = new ToolStripMenuItem(TranslationController.tr("MNU_ARC", typeof (OperationCreatePolyline)));
                // One shared handler serves every item; the sender tells OnCommandSelected which
                // command was picked.
                EventHandler commandHandler = OnCommandSelected;
                foreach (ToolStripMenuItem menuItem in myMenuItems.Values)
                {
                    menuItem.Click += commandHandler;
                }
            }

            /// <summary>
            /// Rebuilds the menu from the cached items on each request. The Segment or Arc tick
            /// mirrors the form's current element type at that moment.
            /// </summary>
            protected override void fillPopupMenu(ContextMenuStrip thePopupMenu, ViewType theViewType,
                IList<int> theObjectIds)
            {
                if (thePopupMenu == null)
                {
                    return;
                }
                
                // Other view types get no entries from this operation.
                if (theViewType != ViewType.Viewport2D && theViewType != ViewType.Viewport3D)
                {
                    return;
                }
                
                FormCreatePolyline form = myOperation.OperationView as FormCreatePolyline;
                // A current element that is neither a segment nor an arc leaves both type items
                // unticked.
                if (form.CurrentElement.Type == GeomElementType.Segment)
                {
                    myMenuItems[(int)CommandID.Segment].Checked = true;
                    myMenuItems[(int) CommandID.Arc].Checked = false;
                }
                else if (form.CurrentElement.Type == GeomElementType.Arc)
                {
                    myMenuItems[(int) CommandID.Segment].Checked = false;
                    myMenuItems[(int) CommandID.Arc].Checked = true;
                }
                else
                {
                    myMenuItems[(int) CommandID.Segment].Checked = false;
                    myMenuItems[(int) CommandID.Arc].Checked = false;
                }

                thePopupMenu.Items.Add(myMenuItems[(int) CommandID.Segment]);
                thePopupMenu.Items.Add(myMenuItems[(int) CommandID.Arc]);
                thePopupMenu.Items.Add(new ToolStripSeparator());
                
                // The pocket operation stops here, so it never shows End, Close or Back.
                if (myOperation.ID == PocketOperationID)
                {
                    thePopupMenu.Items.Add(myMenuItems[(int) CommandID.Cancel]);
                    return;
                }

                // Open paths get End and every other ID gets Close. Both commands end in the same
                // endObjectCreation call, and only the label differs.
                if (myOperation.ID == OperationIDsPritalio.OPEN_PATH ||
                    myOperation.ID == OperationIDsPritalio.OPEN_RIB_PATH)
                {
                    thePopupMenu.Items.Add(myMenuItems[(int) CommandID.End]);
                }
                else
                {
                    thePopupMenu.Items.Add(myMenuItems[(int) CommandID.Close]);
                }
                
                thePopupMenu.Items.Add(myMenuItems[(int) CommandID.Back]);

                thePopupMenu.Items.Add(new ToolStripSeparator());
                thePopupMenu.Items.Add(myMenuItems[(int) CommandID.Cancel]);
            }

            /// <summary>
            /// Finishing, undo and cancel are handed to the operation. Segment and Arc only change
            /// the type of the element being drawn, which shapes how the following clicks are read.
            /// </summary>
            private void OnCommandSelected(object sender, EventArgs e)
            {
                CommandID commandID = (CommandID) getIDForMenuItem(sender);
                switch (commandID)
                {
                    // Whether the result is closed is decided later by the ID in createObject, not
                    // by which of these two items was chosen.
                    case CommandID.End:
                    case CommandID.Close:
                        {
                            myOperation.endObjectCreation();
                            return;
                        }
                    case CommandID.Back:
                        {
                            myOperation.removePoint();
                            return;
                        }
                    case CommandID.Cancel:
                        {
                            myOperation.Abort();
                            return;
                        }
                    // Changing the type affects how addPoint advances PointIndex: a segment needs
                    // only an end point, while an arc also waits for a middle point.
                    case CommandID.Segment:
                        {
                            FormCreatePolyline form = myOperation.OperationView as FormCreatePolyline;
                            form.CurrentElement.Type = GeomElementType.Segment;
                            break;
                        }
                    case CommandID.Arc:
                        {
                            FormCreatePolyline form = myOperation.OperationView as FormCreatePolyline;
                            form.CurrentElement.Type = GeomElementType.Arc;
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Created once in the constructor and returned by PopupHandler.
        /// </summary>
        private PopupController myPopupController;
        private EventHandler<PopupEventArgs> myPopupHandler;
        /// <summary>
        /// Defaults to Free and is changed only through SwitchModeOnOff.
        /// </summary>
        private LineMode myLineMode;

        /// <summary>
        /// Sets the aperture filter, builds the popup, then creates the form for this ID and wires
        /// its events. The handlers assume OperationView is a FormCreatePolyline.
        /// </summary>
        public OperationCreatePolyline(int theOperationID)
            : base(theOperationID)
        {
            // Aperture types the base class accepts for this operation.
            myApertureFilter = new List<ApertureType>(new[]
                {
                    ApertureType.Round, ApertureType.Square,
                    ApertureType.OblongRound, ApertureType.Ellipse, ApertureType.ThermalPad
                });

            myPopupController = new PopupController(this);
            myPopupHandler = myPopupController.OnPopupRequested;
    
            // createForm is virtual, so a derived operation can supply its own form; wiring is
            // skipped when it returns null.
            OperationView = createForm(theOperationID);
            if (OperationView != null)
            {
                FormCreatePolyline form = OperationView as FormCreatePolyline;
                // The form's remove button does the same undo as the Back menu command.
                form.RemovePointClicked += delegate(object a, EventArgs e) { removePoint(); };
                form.SetPointClicked += onSetPointClicked;
                form.ArcValueChanged += onArcModified;
                form.AngleValueChanged += onAngleValueChanged;
                form.LineWidthChanged += onLineWidthChanged;
                form.Text = UILogicController.OperationStack.OperationLocalizationKey(theOperationID);
            }
        }

        public override EventHandler<PopupEventArgs> PopupHandler
        {
            get { return myPopupHandler; }
        }

        /// <summary>
        /// A mode is on exactly when its integer equals the current LineMode, so Free (0) is
        /// reported as on whenever no snapping is active.
        /// </summary>
        public bool IsModeOnOff(int theMode)
        {
            return theMode == (int) myLineMode;
        }

        /// <summary>
        /// Turning any mode off falls back to Free, even when that mode was not the active one. For
        /// example, switching Line45 off while Line90 is on leaves Free.
        /// </summary>
        public void SwitchModeOnOff(int theMode, bool theOn)
        {
            if (theOn)
            {
                myLineMode = (LineMode) theMode;
            }
            else
            {
                myLineMode = LineMode.Free;
            }
        }

        protected override void resumeOperation()
        {
            base.resumeOperation();
        }

        protected override void suspendOperation()
        {
            base.suspendOperation();
        }

        /// <summary>
        /// The polygon ID gets a FormCreatePolygon, stored in a FormCreatePolyline variable; every
        /// other ID gets the plain polyline form.
        /// </summary>
        protected virtual FormCreatePolyline createForm(int theOperationID)
        {
            FormCreatePolyline form = null;
            
            if (theOperationID == PolygonOperationID)
            {
                form = new FormCreatePolygon();
            }
            else
            {
                form = new FormCreatePolyline();
            }

            return form;
        }

        protected override string getObjectName()
        {
            switch (ID)
            {
                case OperationIDsPritalio.OPEN_PATH:
                    return TranslationController.tr("RET_OPEN_PATH", this);
                case OperationIDsPritalio.CLOSED_PATH:
                    return TranslationController.tr("RET_CLOSED_PATH", this);
                case PolygonOperationID:
                    return TranslationController.tr("RET_POLYGON", this);
                default:
                    return base.getObjectName();
            }
        }

        /// <summary>
        /// Serialises the committed elements, then asks the model for a polyline. The width comes
        /// from the chosen aperture's object ID when an aperture is defined, and otherwise from the
        /// numeric width field.
        /// </summary>
        protected override int createObject(int theLayerID)
        {
            FormCreatePolyline form = OperationView as FormCreatePolyline;

            int objID = BaseModel.InvalidID;
            IList<IList<double>> elements = getElements();
            if (form.IsApertureDefined)
            {
                ApertureListDescriptorObject aper = form.SelectedCurveAperture as ApertureListDescriptorObject;
                // The first flag is true unless the ID is OPEN_PATH or OPEN_RIB_PATH. The second
                // is true only for the polygon ID.
                objID = myModel.CreatePolyline(theLayerID, elements, OperationUtilities.GetObjectID(aper),
                    ID != OperationIDsPritalio.OPEN_PATH && ID != OperationIDsPritalio.OPEN_RIB_PATH,
                    ID == PolygonOperationID);
            }
            else
            {
                objID = myModel.CreatePolyline(theLayerID, elements, form.NumericCurveWidth,
                    ID != OperationIDsPritalio.OPEN_PATH && ID != OperationIDsPritalio.OPEN_RIB_PATH,
                    ID == PolygonOperationID);
            }

            // After a successful create, if the last element is a segment (four values: start x,
            // y, end x, y), the anchor moves to its end point. A final arc leaves the anchor
            // unchanged.
            if (objID != BaseModel.InvalidID)
            {
                IList<double> lastElement = elements[elements.Count - 1];
                if (lastElement.Count == 4)
                {
                    AnchorPointProvider.SetAnchorPoint(lastElement[2], lastElement[3]);
                }
            }

            return objID;
        }

        /// <summary>
        /// In relative input mode the anchor is set to the form's start point before any click, so
        /// typed offsets start from there.
        /// </summary>
        protected override void startObjectCreation()
        {
            base.startObjectCreation();
            FormCreatePolyline form = OperationView as FormCreatePolyline;
            if (!form.IsAbsolute)
            {   
                AnchorPointProvider.SetAnchorPoint(form.StartPoint.X, form.StartPoint.Y);
            }

            // Hooks the form's arc-drag requests each time creation starts.
            form.RequestForArcMovement += onRequestForArcMovement;
        }

        /// <summary>
        /// Requests for non-arc elements are ignored. The arc's start, end and centre are taken
        /// into locals and passed to GeomBuildModel.MoveArc together with the dragged point and
        /// which end it is.
        /// </summary>
        private void onRequestForArcMovement(object theSender, FormCreatePolyline.MoveArcArgs theArgs)
        {
            if (theArgs != null && theArgs.CurveElement.Type == GeomElementType.Arc)
            {
                Point2D start = theArgs.CurveElement.StartPoint;
                Point2D end = theArgs.CurveElement.EndPoint;
                Point2D center = theArgs.CurveElement.Center;

                GeomBuildModel.MoveArc(ref start, ref end, ref center, theArgs.NewPoint, theArgs.IsFirstPoint);
            }
        }

        /// <summary>
        /// The first click fixes the start point. Each later click sets the next point and passes
        /// it to addPoint, which either moves the current element to its next point or commits it.
        /// </summary>
        protected override void OnPointClick(object sender, ClickEventArgs args)
        {
            // Event handlers are detached while the points change and reattached at the end.
            // PointIsClicking is raised over the same span so the form can tell these changes come
            // from a click.
            uninstallEventsHandlers();
            FormCreatePolyline form = OperationView as FormCreatePolyline;
            form.PointIsClicking = true;
            if (myFirstClick)
            {
                setStartPoint(args.X, args.Y);
            }
            else
            {
                setNextPoint(args.X, args.Y);
                addPoint();
            }

            // Cleared after every click, so onSetPointClicked and OnPointMoved treat every later
            // point as a continuation.
            myFirstClick = false;
            form.PointIsClicking = false;
            installEventsHandlers();
        }

        /// <summary>
        /// Until the start point exists there is nothing to stretch, so mouse moves before the
        /// first click are ignored.
        /// </summary>
        protected override void OnPointMoved(object sender, ClickEventArgs args)
        {
            if (!myFirstClick)
            {
                setNextPoint(args.X, args.Y);    
            }
        }

        /// <summary>
        /// On switching to relative mode with a valid start point, the anchor moves to that start
        /// point. If no click has happened yet, a click there is simulated so the start point is
        /// fixed before offsets are typed.
        /// </summary>
        protected override void OnModeValueChanged(object sender, System.EventArgs theArgs)
        {
            FormCreatePolyline form = OperationView as FormCreatePolyline;

            if (!form.IsAbsolute && form.CurrentElement != null && form.CurrentElement.StartPoint.IsValid())
            {
                AnchorPointProvider.SetAnchorPoint(form.CurrentElement.StartPoint.X, form.CurrentElement.StartPoint.Y);

                if (myFirstClick)
                {
                    OnPointClick(this, new ClickEventArgs(form.CurrentElement.StartPoint.X, form.CurrentElement.StartPoint.Y, 0));
                }
            }
        }
        
        /// <summary>
        /// Applies a radius typed into the form to the arc being drawn, but only while its middle
        /// point is being set.
        /// </summary>
        protected void onArcModified(object sender, System.EventArgs theArgs)
        {
            FormCreatePolyline form = OperationView as FormCreatePolyline;

            if (form.CurrentElement.Type == GeomElementType.Arc)
            {
                if (form.PointIndex == GeomElementPointType.MiddlePoint)
                {
                    bool isCCW = form.Direction == GeomArcDirection.CounterClockwise;
                    bool ok = form.CurrentElement.SetArcByRadius(form.Radius, isCCW);
                    if (ok)
                    {
                        // redraw only the preview element
                        drawElement(form.CurrentElement, myTempObjList.Count - 2, BuildColor, true); 
                    }
                    else
                    {
                        // the radius of the arc is too small for moving the end point to this position
                        if (form.CurrentElement.Center != null)
                        {
                            // The handler is detached so that writing the element's own radius
                            // back into the form cannot run this method again. This undoes a
                            // radius the arc could not take.
                            form.ArcValueChanged -= onArcModified;
                            // rollback the modified radius
                            form.Radius = form.CurrentElement.Radius;
                            form.ArcValueChanged += onArcModified;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Moves the arc's end point to a typed sweep angle, measured from the start angle in the
        /// chosen direction.
        /// </summary>
        protected void onAngleValueChanged(object sender, System.EventArgs theArgs)
        {
            FormCreatePolyline form = OperationView as FormCreatePolyline;
            if (form.CurrentElement.Type == GeomElementType.Arc &&
                form.PointIndex == GeomElementPointType.MiddlePoint && 
                form.CurrentElement.Angles != null)
            {
                // Clockwise arcs subtract the typed angle. For example, a start angle of 0.5 with
                // a typed 1.0 gives 1.5 counter-clockwise and -0.5 clockwise.
                int sign = form.Direction == GeomArcDirection.CounterClockwise ? 1 : -1; 
                double angle = form.CurrentElement.Angles.X + form.Angle * sign;
                
                bool ok = form.CurrentElement.MoveEndPointByAngle(angle);
                if (ok)
                {
                    // redraw only the preview element
                    drawElement(form.CurrentElement, myTempObjList.Count - 2, BuildColor, true);
                }
            }
        }

        /// <summary>
        /// Turns the form's Set Point button into a click at the coordinate the form is currently
        /// editing: the start point, the next point, or the arc's upper point while the middle
        /// point is edited.
        /// </summary>
        protected void onSetPointClicked(object sender, System.EventArgs theArgs)
        {
            FormCreatePolyline form = OperationView as FormCreatePolyline;
            if (myFirstClick)
            {
                OnPointClick(this, new ClickEventArgs(form.StartPoint.X, form.StartPoint.Y, double.NaN));
                // OnPointClick has just cleared myFirstClick, so this second pass takes one of the
                // other branches. One press therefore fixes both the start point and the following
                // point, and the recursion always stops after one level.
                onSetPointClicked(sender, theArgs);
            }
            else if (form.PointIndex != GeomElementPointType.MiddlePoint)
            {
                OnPointClick(this, new ClickEventArgs(form.NextPoint.X, form.NextPoint.Y, double.NaN));
            }
            else
            {
                OnPointClick(this, new ClickEventArgs(form.UpperPoint.X, form.UpperPoint.Y, double.NaN));
            }
        }

        /// <summary>
        /// Runs when the form edits a point directly. It makes sure a preview pair exists, treats
        /// an edited start point as a completed first click, and redraws the preview.
        /// </summary>
        protected override void OnObjectModified(object sender, EventArgs e)
        {
            FormCreatePolyline form = OperationView as FormCreatePolyline;

            // With no committed elements and no primitives yet, the first line/arc pair is created
            // so drawElement has an index to draw into.
            if (form.Elements.Count == 0 && myTempObjList.Count == 0)
            {
                createElementPrs();
            }

            // Editing the start point counts as the first click. The element moves on to its end
            // point, and the first committed element is recoloured, since its start has changed.
            if (sender.Equals(form.StartPoint))
            {
                myFirstClick = false;
                if (form.PointIndex == GeomElementPointType.StartPoint)
                {
                    form.PointIndex = GeomElementPointType.EndPoint;
                }
                if (form.Elements.Count > 0)
                {
                    drawElement(form.Elements[0], 0, ObjectColor, true);
                }
            }
            
            // The last pair in myTempObjList always belongs to the current, uncommitted element,
            // hence Count - 2.
            drawElement(form.CurrentElement, myTempObjList.Count - 2, BuildColor, true);
            base.OnObjectModified(sender, e);
        }

        protected override void onViewApply(object theSender, System.EventArgs theArgs)
        {
            endObjectCreation();
        }

        private void onLineWidthChanged(object sender, System.EventArgs theArgs)
        {
            drawPolyline();
        }

        /// <summary>
        /// Returns NaN when the view is not a FormCreatePolyline or when an aperture is chosen but
        /// cannot be read as an ApertureListDescriptorObject. Otherwise it returns the numeric
        /// width or the aperture's dimension from the model.
        /// </summary>
        protected virtual double getLineWidth()
        {
            double width = double.NaN;
            if (OperationView is FormCreatePolyline)
            {
                FormCreatePolyline form = OperationView as FormCreatePolyline;
                if (!form.IsApertureDefined)
                {
                    width = form.NumericCurveWidth;
                }
                else
                {
                    ApertureListDescriptorObject aper = form.SelectedCurveAperture as ApertureListDescriptorObject;
                    if (aper != null)
                    {
                        width = myModel.GetApertureDimension(aper.ID);
                    }
                }
            }

            return width;
        }

        /// <summary>
        /// Updates the form's next point from a cursor position and snaps it when a LineMode is
        /// active. For an arc in its middle-point phase, it then reshapes the arc through the
        /// form's UpperPoint.
        /// </summary>
        private void setNextPoint(double x, double y)
        {
            FormCreatePolyline form = OperationView as FormCreatePolyline;

            // Snapping applies only while the end point is placed, never to the start or middle
            // point.
            if (myLineMode != LineMode.Free && form.PointIndex == GeomElementPointType.EndPoint)
            {
                double start_x = form.CurrentElement.StartPoint.X;
                double start_y = form.CurrentElement.StartPoint.Y;

                double delta_x = x - start_x;
                double delta_y = y - start_y;

                // Example in Line90 from start (0, 0) with cursor (10, 3): atan2 gives about
                // 0.2915, dividing by pi/2 and rounding gives 0, so the snapped angle is 0.
                double radians_0 = Math.Atan2(delta_y, delta_x);
                double radians_step = 90.0 * (Math.PI / 180.0);

                if (myLineMode == LineMode.Line45)
                {
                    radians_step *= 0.5;
                }

                // get the nearest radians angle
                double radians_new = Math.Round(radians_0 / radians_step) * radians_step;

                // The cursor offset is projected onto the snapped direction, not kept at full
                // length. In the Line90 example, about 10.44 times cos(0.2915) is 10, giving end
                // point (10, 0). In Line45 with cursor (10, 8), the angle snaps to pi/4 and the
                // point becomes (9, 9).
                double distance = Math.Sqrt(delta_x * delta_x + delta_y * delta_y) * Math.Cos(radians_0 - radians_new);

                // correct position of end point
                form.NextPoint.SetCoords(start_x + distance * Math.Cos(radians_new),
                    start_y + distance * Math.Sin(radians_new));
            }
            else
            {
                form.NextPoint.SetCoords(x, y);    
            }

            // Arcs are rebuilt through a middle point only after their end point exists, which
            // addPoint guarantees by advancing PointIndex.
            if (form.CurrentElement.Type == GeomElementType.Arc && form.PointIndex == GeomElementPointType.MiddlePoint)
            {
                form.CurrentElement.SetArcByMiddlePoint(form.UpperPoint);
            }
        }

        /// <summary>
        /// Sets the start point from the first click and moves straight on to the end point.
        /// </summary>
        private void setStartPoint(double x, double y)
        {
            FormCreatePolyline form = OperationView as FormCreatePolyline;
            form.StartPoint.SetCoords(x, y);
            form.PointIndex = GeomElementPointType.EndPoint;
        }

        /// <summary>
        /// Advances the current element after a click. A fully defined element is committed and its
        /// end point becomes the next start; otherwise PointIndex moves on to the next point the
        /// element still needs.
        /// </summary>
        protected virtual void addPoint()
        {
            FormCreatePolyline form = OperationView as FormCreatePolyline;
            bool rebuild = false;
            Point2D saveStartPoint = form.StartPoint;

            // A defined segment has both ends; a defined arc also has its middle point.
            if (form.CurrentElement.IsDefined())
            {
                // add the current element to collection
                saveStartPoint = form.CurrentElement.EndPoint;

                // The committed element is recoloured from the build colour to the object colour
                // in its existing pair.
                if (myTempObjList.Count > 0)
                {
                    // redraw the preview element
                    drawElement(form.CurrentElement, myTempObjList.Count - 2, ObjectColor, true);
                }

                // A successful add gets a fresh primitive pair for the next element, so earlier
                // pairs stay drawn.
                if (form.AddElement())
                {
                    rebuild = true;
                }
            }
            else
            {
                // A click while still on the start point also needs a fresh pair, since no preview
                // exists yet.
                if (form.PointIndex == GeomElementPointType.StartPoint)
                {
                    rebuild = true;
                }
                
                // Segments step on each click. Arcs step only from the end point, so the middle
                // point is reached only after start and end are set.
                if (form.CurrentElement.Type == GeomElementType.Segment || myFirstClick)
                {
                    form.PointIndex++;
                }
                else if (form.CurrentElement.Type == GeomElementType.Arc && form.PointIndex == GeomElementPointType.EndPoint)
                {
                    form.PointIndex++;
                }
            }  
            if (rebuild)
            {
                createElementPrs();
            }

            // In relative mode the anchor follows the new start point. It stays put during the
            // middle-point phase, so the arc's start remains the reference.
            if (!form.IsAbsolute && form.PointIndex != GeomElementPointType.MiddlePoint)
            {
                AnchorPointProvider.SetAnchorPoint(saveStartPoint.X, saveStartPoint.Y); 
            }

        }

        /// <summary>
        /// Adds one preview pair, a line then an arc. drawElement and removePoint rely on this
        /// order: the line sits at an even index and its arc just after it.
        /// </summary>
        private void createElementPrs()
        {
            PrimitiveDisplayer displayer = OperationUtilities.GetView2D().DisplayerPrimitives;
            int tempObject = displayer.CreateTemporary(PrimitiveType.Line);
            myTempObjList.Add(tempObject);

            tempObject = displayer.CreateTemporary(PrimitiveType.Arc);
            myTempObjList.Add(tempObject);
        }

        /// <summary>
        /// Undoes the last step: it drops the newest preview pair, lets the form step back to the
        /// previous element, and restores that element's editing point and anchor.
        /// </summary>
        protected virtual void removePoint()
        {
            if (myTempObjList.Count > 0)
            {
                PrimitiveDisplayer displayer = OperationUtilities.GetView2D().DisplayerPrimitives;
                // Both removals use the same index, because RemoveAt shifts the arc entry down
                // into the line's slot.
                int index = myTempObjList.Count - 2;
                displayer.RemoveTemporary(myTempObjList[index]);
                myTempObjList.RemoveAt(index);
                displayer.RemoveTemporary(myTempObjList[index]);
                myTempObjList.RemoveAt(index);
                displayer.UpdateTemporaryContext();
            }

            FormCreatePolyline form = OperationView as FormCreatePolyline;
            // With no committed elements, undo goes back to waiting for the start point.
            myFirstClick = form.Elements.Count == 0;
            // calculates current element 
            if (form.RemoveElement())
            {
                // A restored arc resumes at its middle point and a restored segment at its end
                // point, matching the last stage each type goes through.
                if (form.CurrentElement.Type == GeomElementType.Arc)
                {
                    form.PointIndex = GeomElementPointType.MiddlePoint;
                }
                else
                {
                    form.PointIndex = GeomElementPointType.EndPoint;
                }
                // In relative mode the anchor goes back to the restored element's start.
                if (!form.IsAbsolute)
                {
                    AnchorPointProvider.SetAnchorPoint(form.CurrentElement.StartPoint.X, form.CurrentElement.StartPoint.Y);   
                }
            }
            // redraw the preview current element
            drawElement(form.CurrentElement, myTempObjList.Count - 2, BuildColor, true);
            
            // keep the rubberband 
            if (myTempObjList.Count == 0)
            {
                myFirstClick = true;
            }
        }

        /// <summary>
        /// Draws one element into the primitive pair at theIndex, showing either the line or the
        /// arc and erasing the other one. Nothing is drawn without valid start and end points or
        /// when theIndex is out of range.
        /// </summary>
        protected void drawElement(CurveElement theElement, int theIndex, Color theColor, bool theUpdate)
        {
            // theIndex is checked against the list, while theIndex + 1 is covered by the pairing,
            // since pairs are always added and removed two at a time.
            if (theElement != null && theIndex >= 0 && theIndex < myTempObjList.Count 
                && theElement.StartPoint != null && theElement.StartPoint.IsValid()
                && theElement.EndPoint != null && theElement.EndPoint.IsValid())
            {
                PrimitiveDisplayer displayer = OperationUtilities.GetView2D().DisplayerPrimitives;
                IList<double> values = new List<double>(8);
                values.Add(theElement.StartPoint.X);
                values.Add(theElement.StartPoint.Y);
                values.Add(theElement.EndPoint.X);
                values.Add(theElement.EndPoint.Y);

                // An arc that is not yet fully defined, for example before its middle point is
                // set, is shown as a straight line from start to end.
                if (theElement.Type == GeomElementType.Arc && theElement.IsDefined())
                {
                    values.Add(theElement.Center.X);
                    values.Add(theElement.Center.Y);
                    Point2D angles = theElement.Angles;
                    // For clockwise arcs the two angles are swapped, so the arc primitive always
                    // gets its angles in counter-clockwise order.
                    if (theElement.IsCCWDirection)
                    {
                        values.Add(angles.X);
                        values.Add(angles.Y);
                    }
                    else
                    {
                        values.Add(angles.Y);
                        values.Add(angles.X);
                    }
                    // The width is the last value for both shapes, so the buffer holds nine values
                    // for an arc and five for a line.
                    values.Add(getLineWidth());

                    displayer.EraseTemporary(myTempObjList[theIndex]);
                    displayer.DisplayTemporary(myTempObjList[theIndex + 1], values, theColor, LineWidth);
                }
                else
                {
                    values.Add(getLineWidth());
                    displayer.EraseTemporary(myTempObjList[theIndex + 1]);
                    displayer.DisplayTemporary(myTempObjList[theIndex], values, theColor, LineWidth);
                }

                // drawPolyline passes false and updates the view once after drawing every element.
                if (theUpdate)
                {
                    displayer.UpdateTemporaryContext();
                }
            }
        }

        /// <summary>
        /// Redraws all committed elements in the object colour, for example after a width change.
        /// Element i uses the pair starting at index 2 * i.
        /// </summary>
        protected void drawPolyline()
        {
            FormCreatePolyline form = OperationView as FormCreatePolyline;
            IList<CurveElement> elements = form.Elements;
            if (elements.Count > 0)
            {
                PrimitiveDisplayer displayer = OperationUtilities.GetView2D().DisplayerPrimitives;
                int index = 0;
                foreach (var el in elements)
                {
                    drawElement(el, index, ObjectColor, false);
                    index += 2;
                }
                // update view
                displayer.UpdateTemporaryContext();
            }
        }

        /// <summary>
        /// Serialises the committed elements for the model. A segment gives start x, y, end x, y.
        /// An arc gives centre x, y, radius, the two angles and 1 for counter-clockwise or -1 for
        /// clockwise.
        /// </summary>
        protected IList<IList<double>> getElements()
        {
            FormCreatePolyline form = OperationView as FormCreatePolyline;
            IList<CurveElement> elements = form.Elements;
            
            // With nothing committed but a defined current element, addPoint is called to commit
            // it before the list is read.
            if (elements == null || elements.Count == 0)
            {
                if (form.CurrentElement != null && form.CurrentElement.IsDefined())
                {
                    addPoint();
                }
            }

            IList<IList<double>> result = new List<IList<double>>(elements.Count);
            foreach (var element in elements)
            {
                // Each entry holds four values for a segment or six for an arc; createObject tells
                // a final segment by its count of four.
                IList<double> values = new List<double>(6);
                if (element.Type == GeomElementType.Segment)
                {
                    values.Add(element.StartPoint.X);
                    values.Add(element.StartPoint.Y);
                    values.Add(element.EndPoint.X);
                    values.Add(element.EndPoint.Y);
                }
                else if (element.Type == GeomElementType.Arc)
                {
                    values.Add(element.Center.X);
                    values.Add(element.Center.Y);
                    values.Add(element.Radius);
                    Point2D angles = element.Angles;
                    values.Add(angles.X);
                    values.Add(angles.Y);
                    // The angles are written as stored, and the direction sign says which way the
                    // arc runs between them.
                    double delta = 1.0;
                    if (!element.IsCCWDirection)
                    {
                        delta = -1.0;
                    }
                    
                    values.Add(delta);
                }

                result.Add(values);
            }

            return result;
        }
    }
}
