/*
 * Runs an interactive 2D operation that creates a new text object or edits an existing one through
 * a form holding the text, font, position, alignment, mirror, rotation and destination layer.
 * startOperation fills the form's layer and text lists, loads a single selected text object if
 * there is one, shows the form, hooks the viewport mouse events and switches the 2D view mode.
 * stopOperation unhooks everything and restores that mode. Form edits and mouse clicks or drags
 * move the anchor, set myModified and redraw a temporary boundary box and anchor marker.
 * onViewApply writes the data back through TextModel and LayerModel inside a transaction and
 * raises NewObjectsCreated or ObjectsModified.
 */
namespace GALDELIO.CPro2DBase.UI {
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    using GALDELIO.Core.IContracts;
    using GALDELIO.Core.IContracts.EventArgs;
    using GALDELIO.Core.OCC.Common;
    using GALDELIO.Core.UI;
    using GALDELIO.Core.UI.Common;
    using GALDELIO.Core.UI.Common.CoreResources.Forms;
    using GALDELIO.Core.UI.View3D;
    using GALDELIO.Core.Utility;
    using GALDELIO.Core.Utility.EventArgs;
    using GALDELIO.Core.Utility.Maths;
    using GALDELIO.CPro2DBase.OCC.Algo;
    using EventArgs = System.EventArgs;
    using BaseDescriptorObject = GALDELIO.Core.Utility.BaseDescriptorObject;

    /// <summary>
    /// Define text operation.
    /// </summary>
    public sealed partial class OperationDefineText : OperationTransaction, IObjectsCreator, IObjectsModifier {
        private Color myBoxColor;
        private Color myPointColor;
        /// <summary>
        /// Handle of the temporary LINES primitive that draws the boundary box; -1 means none
        /// exists. displayTextBox creates it on demand and suspendOperation removes it and resets
        /// it to -1.
        /// </summary>
        private int myBoxPrsID;
        /// <summary>
        /// Handle of the temporary POINTS primitive that marks the text anchor, with the same -1
        /// convention and lifetime as myBoxPrsID.
        /// </summary>
        private int myPointPrsID;
        /// <summary>
        /// View mode of the 2D window before startOperation switched it to VIEWMODE_2D;
        /// stopOperation puts it back.
        /// </summary>
        private enViewMode myInitialViewMode;
        private TextModel myModel;
        private LayerModel myLayerModel;
        /// <summary>
        /// ID of the text object being edited, or -1 while the form describes a new text that apply
        /// will create.
        /// </summary>
        private int myObjectID;
        /// <summary>
        /// Set by every form edit and mouse placement, cleared when data is loaded or applied;
        /// selectTextObject checks it to decide whether to ask about saving.
        /// </summary>
        private bool myModified;
        /// <summary>
        /// Boundary box in world coordinates with the alignment offset and mirror already applied
        /// but not the rotation. Its size is kept between redraws and recomputed only when font or
        /// size changes.
        /// </summary>
        private RectangleF myTextBox;
        private ViewController myView;
        private EventHandler<ClickEventArgs> myPointDraggedHandler;
        private MouseEventHandler myMouseDownHandler;
        private MouseEventHandler myMouseUpHandler;
        private MouseEventHandler myMouseMoveHandler;
        private EventHandler myPropertyViewHandler;
        private EventHandler<ObjectModifiedEventArgs> myObjectHandler;
        /// <summary>
        /// Property-grid object whose ObjectsModified event is hooked, so changes made in the grid
        /// refresh the form; null when none is hooked.
        /// </summary>
        private PropertyIObject myConnectedObject;
        /// <summary>
        /// Displayer update mode saved when a drag starts and restored when the mouse is released.
        /// </summary>
        private ViewUpdateMode mySavedMode;
        /// <summary>
        /// True while a drag is running, i.e. between the first qualifying mouse move and the mouse
        /// up. It stops onMouseMove from subscribing the drag handler twice.
        /// </summary>
        private bool myHandlerActivated;
        /// <summary>
        /// Screen position of the last left mouse down or drag step; Point.Empty means no pick is
        /// pending.
        /// </summary>
        private Point myPickPoint;
        /// <summary>
        /// Screen distance from the anchor to the cursor at mouse down, so a drag moves the anchor
        /// without making it jump to the cursor.
        /// </summary>
        private Point myOffset;

        public OperationDefineText()
            : base((int)OperationID2DBase.DefineText)
        {
            // Defaults: a light green box and a yellow anchor marker. -1 in the three ID fields
            // means no primitive has been created and no object is loaded.
            this.myBoxColor = Color.LightGreen;
            this.myPointColor = Color.Yellow;
            myBoxPrsID = -1;
            myPointPrsID = -1;
            myObjectID = -1;
            // The form raises the change events handled below. Each handler marks the data
            // modified and redraws the box.
            FormDefineText aForm = new FormDefineText();
            OperationView = aForm;
            aForm.FontAttributesChanged += onFontChanged;
            aForm.PositionChanged += onTextPositionChanged;
            aForm.SizeChanged += onTextSizeChanged;
            aForm.TextObjectChanged += onTextObjectChanged;
            // Both models start on the current document; onDocumentSet moves them to any later
            // document.
            OccDocument aDocument = UILogicController.Document as OccDocument;
            myModel = new TextModel(aDocument);
            myLayerModel = new LayerModel(aDocument);
            UILogicController.Instance.DocumentSet += onDocumentSet;
            // The handler delegates are created once and kept in fields, so the same instances can
            // be removed again in suspendOperation, onMouseUp and the property grid handlers.
            myMouseDownHandler = new MouseEventHandler(onMouseDown);
            myMouseUpHandler = new MouseEventHandler(onMouseUp);
            myMouseMoveHandler = new MouseEventHandler(onMouseMove);
            myPointDraggedHandler = new EventHandler<ClickEventArgs>(onPointDragged);
            myPropertyViewHandler = new EventHandler(onPropertyGridSelectedObjectsChanged);
            myObjectHandler = new EventHandler<ObjectModifiedEventArgs>(onObjectModified);
            myHandlerActivated = false;
        }

        #region properties
        
        /// <summary>
        /// Only the box colour can be changed from outside; the anchor colour stays fixed.
        /// </summary>
        public Color BoundaryColor {
            get { return myBoxColor; }
            set { myBoxColor = value; }
        }
        #endregion properties

        #region events

        /// <summary>
        /// Is raised when new objects have been created.
        /// </summary>
        public event EventHandler<ObjectCollectionEventArgs> NewObjectsCreated;

        /// <summary>
        /// Is raised when objects have been modified.
        /// </summary>
        public event EventHandler<ObjectModifiedEventArgs> ObjectsModified;

        #endregion events

        /// <summary>
        /// Is called when a new OCC document is set.
        /// </summary>
        private void onDocumentSet(object sender, DocumentEventArgs args) {
            // A null argument or a document that is not an OccDocument leaves both models with a
            // null document.
            OccDocument theDocument = args != null ? args.Document as OccDocument : null;

            //Set the new model & new document.
            myModel.Document = theDocument;
            myLayerModel.Document = theDocument;
        }

        /// <summary>
        /// Sets the operation in an "active mode"
        /// </summary>
        protected override void startOperation() {
            // The view must be set before displayObjectData, because displayTextBox does nothing
            // while myView is null.
            myView = OperationUtilities.GetView2D();

            initDataModelObjects();

            // -1 selects the "New Text" entry unless exactly one text object is selected. With
            // zero or several selected text objects the form starts on a new text.
            int aDefineTextObjectsID = -1;

            // get the selected text object
            IDictionary<ObjectType, IList<int>> aSelectedObjects = UILogicController.SelectionController.SelectedByTypes();

            if (aSelectedObjects.ContainsKey(ObjectType.OBJECT_DEFTEXT) && aSelectedObjects[ObjectType.OBJECT_DEFTEXT].Count == 1) {
                aDefineTextObjectsID = aSelectedObjects[ObjectType.OBJECT_DEFTEXT][0];
            }

            // Loads the object (or the defaults) into the form and draws the box with freshly
            // computed text metrics.
            displayObjectData(aDefineTextObjectsID);

            (this as OperationTransaction).OperationView.ShowView(UILogicController.MainFrame);

            // "Resume" the operation - add handlers, ...
            resumeOperation();

            // Remember initial view-mode and set view-mode :
            ViewWindow aWin = (UILogicController.MainFrame.GetView(ViewType.VIEWTYPE_2D) as TabWindow).View;

            // The mode is read before switching, so stopOperation can restore whatever the user
            // had.
            myInitialViewMode = aWin.GetViewPort().ViewMode;

            aWin.ChangeViewMode(enViewMode.VIEWMODE_2D);
        }

        /// <summary>
        /// Sets the operation into a non-active mode.
        /// </summary>
        protected override void abortOperation()
        {
            
        }

        /// <summary>
        /// Commit the operation.
        /// </summary>
        protected override void commitOperation() {
        }

        /// <summary>
        /// Sets the operation into a suspended mode so that action can be performed that are independent of the operation.
        /// </summary>
        protected override void stopOperation() {
            // Unhooks mouse and property grid events and removes the temporary primitives before
            // the view mode is restored.
            suspendOperation();

            ViewWindow aWin = ((UILogicController.MainFrame.GetView(ViewType.VIEWTYPE_2D) as TabWindow)).View;

            aWin.ChangeViewMode(myInitialViewMode);
        }

        /// <summary>
        /// Resumes a suspended operation.
        /// </summary>
        protected override void resumeOperation() {
            // Resume the operation and leave the suspended mode 
            if (myView != null) {
                // Register event handler needed for the operation
                myView.VPort.MouseDown += myMouseDownHandler;
                // MouseDown records the pick, MouseMove may start a drag, MouseUp ends a drag or
                // places the text on a plain click.
                myView.VPort.MouseMove += myMouseMoveHandler;
                myView.VPort.MouseUp += myMouseUpHandler;
                // A pick left over from before the suspension must not start a drag or placement.
                myPickPoint = Point.Empty;

                FormMainFrame aMainFrame = UILogicController.MainFrame as FormMainFrame;

                // The grid handler re-targets myConnectedObject whenever the grid selection
                // changes. The code below hooks the object already shown, because no change event
                // fires for it.
                aMainFrame.PropertyViewFrame.PropertyGrid.SelectedObjectsChanged += myPropertyViewHandler;

                object aOpController = aMainFrame.PropertyViewFrame.PropertyGrid.SelectedObject;
                if (aOpController is PropertyGeom || aOpController is PropertyText) {
                    myConnectedObject = aOpController as PropertyIObject;
                    myConnectedObject.ObjectsModified += myObjectHandler;
                }
            }

            // Redraws with the stored box size. It runs even when myView is null, and
            // displayTextBox then does nothing.
            displayTextBox(false);
        }

        /// <summary>
        /// Suspends a running operation.
        /// </summary>
        protected override void suspendOperation() {
            // Suspend the operation: deactivate event handler
            if (myView == null) {
                // Nothing was hooked if no view was found when the operation started.
                return;
            }

            myView.VPort.MouseDown -= myMouseDownHandler;
            myView.VPort.MouseMove -= myMouseMoveHandler;
            myView.VPort.MouseUp -= myMouseUpHandler;

            bool anUpdate = false;

            if (myBoxPrsID != -1) {
                // Each temporary primitive is removed only if it exists, and its handle is reset
                // so the next displayTextBox creates a new one.
                myView.DisplayerPrimitives.RemoveTemporary(myBoxPrsID); 
                myBoxPrsID = -1;
                anUpdate = true;
            }

            if (myPointPrsID != -1) {
                myView.DisplayerPrimitives.RemoveTemporary(myPointPrsID);
                myPointPrsID = -1;
                anUpdate = true;
            }

            // The temporary context is redrawn once, and only when something was actually removed.
            if (anUpdate) {
                myView.DisplayerPrimitives.UpdateTemporaryContext();
            }

            FormMainFrame aMainFrame = UILogicController.MainFrame as FormMainFrame;

            aMainFrame.PropertyViewFrame.PropertyGrid.SelectedObjectsChanged -= myPropertyViewHandler;

            if (myConnectedObject != null) {
                myConnectedObject.ObjectsModified -= myObjectHandler;
                // Unhooking here keeps grid edits from refreshing the form while the operation is
                // suspended.
                myConnectedObject = null;
            }
        }

        /// <summary>
        /// init data model objects for all text objects in the document
        /// </summary>
        private void initDataModelObjects() {
            // Fills the layer and text object lists of the form. It is called at start and again
            // after an apply that creates an object or changes its layer, so names and entries
            // stay current.
            FormDefineText aFormProgram = ((OperationTransaction) this).OperationView as FormDefineText;

            // UserChange is off while the lists are filled and turned on again at the end.
            aFormProgram.UserChange = false;
            aFormProgram.UpdateLanguage();

            // Collect all layers from the document
            IList<BaseDescriptorObject> aLayers = OperationUtilities.GetDocumentSortedLayers(true);
            // A null layer list counts as zero layers, so the form still gets the leading entry.
            int aLayerCount = 0;

            if (aLayers != null) {
                aLayerCount = aLayers.Count;
            }

            // Slot 0 holds the -3 entry that getDestinationLayer turns into a newly created layer.
            // The document layers follow from index 1, so four layers give an array of five.
            BaseDescriptorObject[] aLayerItems = new BaseDescriptorObject[aLayerCount + 1];
            aLayerItems[0] = new BaseDescriptorObject(-3, TranslationController.tr("From CMM", "Edit Text"));

            if (aLayerCount > 0) {
                aLayers.CopyTo(aLayerItems, 1);
            }
            aFormProgram.InitDestinationLayers(aLayerItems);

            // Collect all textobjects from the model
            OccDocument aDoc = UILogicController.Document as OccDocument;
            // A null list counts as zero objects, leaving only the "New Text" entry.
            IList<int> aObjs = aDoc.GetObjects(ObjectType.OBJECT_DEFTEXT);
            int aCount = 0;

            if (aObjs != null) {
                aCount = aObjs.Count;
            }

            BaseDescriptorObject[] anItems = new BaseDescriptorObject[aCount + 1];
            // Entry 0 carries ID -1, the value displayObjectData and onViewApply treat as a new
            // text.
            anItems[0] = new BaseDescriptorObject(-1, TranslationController.tr("New Text", this));

            if (aCount > 0) {
                int anIndex = 1;
                foreach (int anId in aObjs) {
                    // The remaining entries list the text objects in the order GetObjects returns
                    // them, each with its document name.
                    anItems[anIndex++] = new BaseDescriptorObject(anId, aDoc.GetObjectName(anId));
                }
            }

            aFormProgram.InitTextObjects(anItems);
            aFormProgram.UserChange = true;
        }

        /// <summary>
        /// gets the font parameters for new textobjects or the default font
        /// </summary>
        private FontParameters getDefaultFont() {
            // Every new text starts with an Arial FontParameters; existing objects get their
            // stored font from the model instead.
            FontParameters aFontParams = new FontParameters("Arial");
            return aFontParams;
        }

        /// <summary>
        /// display textobject data
        /// </summary>
        /// <param name="theObjectID">the textojjectID</param>
        private void displayObjectData(int theObjectID) {
            // Copies an object's data, or the defaults for ID -1, into the form and redraws the
            // box with recomputed metrics.
            FormDefineText aFormProgram = ((OperationTransaction) this).OperationView as FormDefineText;

            myObjectID = theObjectID;

            int aLayerId = -1;
            string aText = string.Empty;
            FontParameters aFontParams = getDefaultFont();
            Point2D aTxLoc = new Point2D(0.0, 0.0);

            // Existing object: layer, text, font and position come from the models. If
            // GetTextPosition fails, the position stays at the origin.
            if (myObjectID != -1) {
                aLayerId = myLayerModel.GetObjectLayer(myObjectID);
                aText = myModel.GetTextString(myObjectID);
                aFontParams = myModel.GetFontParameters(myObjectID);

                double aTxLocX, aTxLocY;
                if (myModel.GetTextPosition(myObjectID, out aTxLocX, out aTxLocY)) {
                    aTxLoc.SetCoords(aTxLocX, aTxLocY);
                }
            }
            else {
                // A new text goes to the layer currently active in the application.
                aLayerId = UILogicController.Instance.GetCurrentObject(ObjectType.OBJECT_LAYER);
            }

            aFormProgram.TextObjectID = myObjectID;
            aFormProgram.DestinationLayerID = aLayerId;
            aFormProgram.BaseFont = aFontParams;
            aFormProgram.TextPosition = aTxLoc;

            aFormProgram.DisplayedText = aText;

            // Cleared only after all form fields are written, so the freshly loaded data starts
            // out unmodified.
            myModified = false;

            // true: the font or text may have changed, so the box size is recomputed instead of
            // reusing the old one.
            displayTextBox(true);
        }

        // selects a textobject make some validation checks
        private bool selectTextObject(int theObjectID) {
            // Choosing the object already loaded does nothing and returns false.
            // onTextObjectChanged then leaves the form alone, because the IDs match.
            if (theObjectID == myObjectID) {
                return false;
            }

            // Clear mouse-pick 
            myPickPoint = Point.Empty;

            // Yes saves through onViewApply, No discards the edits and switches, Cancel keeps the
            // current object.
            bool aSelected = true;

            if (myModified) {
                string aMessage = TranslationController.tr("Info", this);
                string aMessageText = TranslationController.tr("Text data modified. Save changes?", this);
                DialogResult result = CProMessageBox.ShowDialog(aMessageText,
                    aMessage,
                    MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button1);

                if (result == DialogResult.Cancel) {
                    aSelected = false;
                }
                else if (result == DialogResult.Yes) {
                    onViewApply(this, EventArgs.Empty);
                    // onViewApply leaves myModified set when it stops on a warning (no text, no
                    // valid layer). The switch is then refused so the unsaved edits stay in the
                    // form.
                    aSelected = !myModified;
                }
            }

            if (aSelected) {
                // Only loaded when the switch is accepted; otherwise myObjectID still names the
                // previous object.
                displayObjectData(theObjectID);
            }

            // The document selection follows myObjectID, which is the new object after a switch
            // and the old one after a refusal. With -1 (new text) the selection is cleared.
            if (myObjectID != -1) {
                UILogicController.SelectionController.SetSelected(new int[] { myObjectID });
            }
            else {
                UILogicController.SelectionController.ClearSelected();
            }

            return aSelected;
        }

        /// <summary>
        /// Is called when the selection in the document has been changed.
        /// </summary>
        public override void SelectionChanged() {
            // Only an unambiguous selection of exactly one text object switches the form. Other
            // selections, several texts or none, leave it unchanged.
            IDictionary<ObjectType, IList<int>> aSelectedObjects = UILogicController.SelectionController.SelectedByTypes();

            // Mouse Mode: Pick stuff
            if (aSelectedObjects.ContainsKey(ObjectType.OBJECT_DEFTEXT)) {
                if (aSelectedObjects[ObjectType.OBJECT_DEFTEXT].Count == 1) {
                    selectTextObject(aSelectedObjects[ObjectType.OBJECT_DEFTEXT][0]);
                }
            }
        }

        /// <summary>
        /// text object ID changed
        /// </summary>
        /// <param name="sender">The define text form.</param>
        /// <param name="e">Event argument.</param>
        private void onTextObjectChanged(object sender, EventArgs e) {
            FormDefineText aFormProgram = ((OperationTransaction)this).OperationView as FormDefineText;
            
            // The form already shows the newly chosen ID, read here before the switch is tried.
            int aNewTextObjId = aFormProgram.TextObjectID;

            // When the switch was refused for a different ID, the form's choice is set back to the
            // object still loaded, so form and operation agree.
            if (!selectTextObject(aNewTextObjId) && aNewTextObjId != myObjectID) {
                aFormProgram.TextObjectID = myObjectID;
            }
        }

        /// <summary>
        /// Is called when user has clicked something in the 3dview.
        /// </summary>
        private void onViewClicked(object theSender, ClickEventArgs theArgs) {
            // Places the anchor at the clicked world X/Y and redraws with the stored box size.
            FormDefineText aFormProgram = ((OperationTransaction) this).OperationView as FormDefineText;

            if (theArgs != null && aFormProgram != null) {
                aFormProgram.TextPosition = new Point2D(theArgs.X, theArgs.Y);
                displayTextBox(false);
            }
        }

        /// <summary>
        /// Is called when a mouse has been pushed down over the 3dview.
        /// </summary>
        private void onMouseDown(object sender, MouseEventArgs e) {
            // Clicks on a hidden viewport are ignored.
            if (!myView.VPort.Visible) {
                return;
            }

            // Mouse button has to be left, else return
            if (e.Button != MouseButtons.Left) {
                return;
            }

            // The pick point is recorded for every left press. onMouseMove uses it to decide on a
            // drag and onMouseUp to recognise a click without movement.
            myPickPoint = Point.Empty;
            myOffset = Point.Empty;
            myPickPoint = e.Location;

            FormDefineText aFormProgram = ((OperationTransaction) this).OperationView as FormDefineText;

            Point2D aTxtLoc = aFormProgram.TextPosition;

            // save the mouse down pos for the drag offset
            int aGuiDispX, aGuiDispY;
            // The anchor is converted to screen pixels to get the cursor offset. Example: anchor
            // at pixel (100,200), press at (110,195), offset (10,-5). If the conversion fails, the
            // offset stays empty.
            if (myView.ConvertWorldToScreenCoords(aTxtLoc.X, aTxtLoc.Y, 0, out aGuiDispX, out aGuiDispY)) {
                myOffset.X = e.X - aGuiDispX;
                myOffset.Y = e.Y - aGuiDispY;
            }
        }

        /// <summary>
        /// Is called when a mouse has been moved in the 3dview.
        /// </summary>
        private void onMouseMove(object sender, MouseEventArgs e) {
            if (!myView.VPort.Visible) {
                return;
            }

            // Mouse button has to be left, else return:
            if (e.Button != MouseButtons.Left) {
                return;
            }

            // Once a drag is running, view events move the text through onPointDragged, so further
            // moves here are ignored.
            if (myHandlerActivated) {
                return;
            }

            if (myPickPoint.IsEmpty) {
                return;
            }

            // A move event at the exact press pixel is not yet a drag.
            if (e.X == myPickPoint.X && e.Y == myPickPoint.Y) {
                return;
            }

            // A drag starts only when the press landed inside the current text box; pressing
            // elsewhere does not grab the text.
            if (!checkPointInside(myPickPoint)) {
                return;
            }

            // From here the view reports pointer movement through PointDragged, handled by
            // onPointDragged.
            myView.ActivateExternalPointClickedHandler(true);

            // Register drag point callback
            myView.PointDragged += myPointDraggedHandler;

            myHandlerActivated = true;

            mySavedMode = myView.DisplayerPrimitives.UpdateMode;
            // Automatic displayer updates are switched off for the drag. displayTextBox still
            // refreshes the temporary context itself, and onMouseUp restores the saved mode.
            myView.DisplayerPrimitives.UpdateMode = ViewUpdateMode.UPDATE_NEVER;
        }

        /// <summary>
        /// Is called when a mouse has been released.
        /// </summary>
        private void onMouseUp(object sender, MouseEventArgs e) {
            FormDefineText aFormProgram = ((OperationTransaction) this).OperationView as FormDefineText;

            // if mouse was on move finish the dragging
            if (myHandlerActivated) {
                // Ends the drag: restores the update mode and unhooks PointDragged in reverse
                // order of onMouseMove. The return keeps a drag release from also counting as a
                // click.
                myView.DisplayerPrimitives.UpdateMode = mySavedMode;

                // Remove Point dragging functionality
                myView.PointDragged -= myPointDraggedHandler;

                myView.ActivateExternalPointClickedHandler(false);

                myHandlerActivated = false;
                return;
            }

            // a click without moving places the text at the clicked position
            if (myPickPoint.IsEmpty || myPickPoint.X != e.X || myPickPoint.Y != e.Y) {
                // Only a release at exactly the press pixel counts as a click. A press and release
                // at different pixels that never started a drag changes nothing.
                return;
            }

            double aXCoord, aYCoord, aZCoord;
            // If the pixel has no world coordinate, the click is ignored and the pick point stays
            // set.
            if (!myView.ConvertScreenToWorldCoords(e.X, e.Y, out aXCoord, out aYCoord, out aZCoord)) {
                return;
            }

            // The anchor jumps to the click in world coordinates. Z is dropped, because the text
            // position is 2D.
            aFormProgram.TextPosition = new Point2D(aXCoord, aYCoord);

            myModified = true;

            displayTextBox(false);

            // The pick is used up, so a second release without a new press cannot place the text
            // again.
            myPickPoint = Point.Empty;
        }

        /// <summary>
        /// Is called when the point was dragged.
        /// </summary>
        private void onPointDragged(object sender, ClickEventArgs args) {
            FormDefineText aFormProgram = ((OperationTransaction) this).OperationView as FormDefineText;

            // Drag steps without a pending pick, or at the last handled pixel, are skipped.
            if (myPickPoint.IsEmpty) {
                return;
            }

            if (myPickPoint.X == args.XPixel && myPickPoint.Y == args.YPixel) {
                return;
            }

            // Slide Point
            double xTransp, yTransp, zTransp;
            Point aScreenPoint = new Point(args.XPixel, args.YPixel);

            // The offset from mouse down is subtracted so the anchor keeps its distance to the
            // cursor. With offset (10,-5) and the cursor at (150,220), the anchor goes to the
            // world point under pixel (140,225).
            if (!myView.ConvertScreenToWorldCoords(aScreenPoint.X - myOffset.X, aScreenPoint.Y - myOffset.Y,
                out xTransp, out yTransp, out zTransp)) {
                return;
            }

            aFormProgram.TextPosition = new Point2D(xTransp, yTransp);

            myModified = true;

            displayTextBox(false);

            // The handled pixel is stored, so a repeated event at the same position is skipped.
            myPickPoint = aScreenPoint;
        }

        /// <summary>
        /// display the text box around the text
        /// </summary>
        private void displayTextBox(bool theRecompute) {
            // Rebuilds the anchor marker and boundary box from the form. theRecompute = true
            // measures the text again; false keeps the size in myTextBox and only moves, aligns,
            // mirrors and rotates the box.
            if (myView == null) {
                return;
            }

            List<double> aPointCoords = new List<double>(2);
            List<double> aCoordsList = new List<double>(5);

            FormDefineText aFormProgram = ((OperationTransaction) this).OperationView as FormDefineText;

            Point2D aPosition = aFormProgram.TextPosition;

            // The box is reset to the anchor each time and only then offset, so the alignment
            // offset never accumulates over repeated redraws.
            myTextBox.Location = new PointF((float)aPosition.X, (float)aPosition.Y);
            aPointCoords.Add(aPosition.X);
            aPointCoords.Add(aPosition.Y);

            double aWidth, aHeight;

            // theRecompute is only true when baseSize or font changed
            if (theRecompute) {
                Rect2D aTextBox;

                // If the model cannot measure the text, the box is estimated from the base size as
                // a line five times as wide as it is high. Example: BaseSize 2 gives height 2 and
                // width 10.
                if (!myModel.ComputeTextMetrics(aFormProgram.DisplayedText,
                                    aFormProgram.BaseFont, out aWidth, out aHeight, out aTextBox)) {
                    // estimate the text metrics from the base size
                    aHeight = aFormProgram.BaseSize;
                    aWidth = aHeight * 5.0;
                }
                myTextBox.Width = (float)aWidth;
                myTextBox.Height = (float)aHeight;
            }
            else {
                // Without a recompute the last measured or estimated size is reused.
                aWidth = myTextBox.Width;
                aHeight = myTextBox.Height;
            }

            // compute offset of boundary box taking text alignment into account
            int anAlign = aFormProgram.Alignment;
            // The anchor starts at the bottom-left of the box; both offsets stay 0 for the bottom
            // alignments and for the left alignments.
            double aLeft = 0.0, aBottom = 0.0;

            if (anAlign == TextModel.ALIGN_MIDDLE_LEFT ||
                anAlign == TextModel.ALIGN_MIDDLE_CENTER ||
                anAlign == TextModel.ALIGN_MIDDLE_RIGHT) {
                // Middle alignments move the box down by half its height, top alignments by its
                // full height.
                aBottom = -aHeight / 2.0;
            }
            else if (anAlign == TextModel.ALIGN_TOP_LEFT ||
                anAlign == TextModel.ALIGN_TOP_CENTER ||
                anAlign == TextModel.ALIGN_TOP_RIGHT) {
                aBottom = -aHeight;
            }

            if (anAlign == TextModel.ALIGN_TOP_CENTER ||
                anAlign == TextModel.ALIGN_MIDDLE_CENTER ||
                anAlign == TextModel.ALIGN_BOTTOM_CENTER) {
                // Example for a middle-center text with anchor (10,20), width 10 and height 2:
                // aLeft -5 and aBottom -1 give a box from (5,19) to (15,21).
                aLeft = -aWidth / 2.0;
            }
            else if (anAlign == TextModel.ALIGN_TOP_RIGHT ||
                anAlign == TextModel.ALIGN_MIDDLE_RIGHT ||
                anAlign == TextModel.ALIGN_BOTTOM_RIGHT) {
                aLeft = -aWidth;
            }

            // Offset shifts the box in place; its size is untouched.
            myTextBox.Offset((float)aLeft, (float)aBottom);

            // mirror the boundary box at the anchor point
            int aMirror = TextModel.GetMirrorValue(aFormProgram.Mirror);

            // MIRROR_X flips the box vertically about the anchor Y. Example: anchor Y 20 and a box
            // from 20 to 22 (Bottom 22) give Y = 40 - 22 = 18, so it now spans 18 to 20. MIRROR_Y
            // does the same horizontally about the anchor X, using Right.
            if (aMirror == TextModel.MIRROR_X) {
                myTextBox.Y = 2f * (float)aPosition.Y - myTextBox.Bottom;
            }
            else if (aMirror == TextModel.MIRROR_Y) {
                myTextBox.X = 2f * (float)aPosition.X - myTextBox.Right;
            }

            // boundary box, rotated around the anchor point
            aCoordsList.Add(myTextBox.Left);
            // RectangleF Top is Y and Bottom is Y + Height, so in world coordinates Top is the
            // lower edge. Angle and anchor follow the four edges.
            aCoordsList.Add(myTextBox.Top);
            aCoordsList.Add(myTextBox.Right);
            aCoordsList.Add(myTextBox.Bottom);
            aCoordsList.Add(aFormProgram.RotationAngle);
            aCoordsList.Add(aPosition.X);
            aCoordsList.Add(aPosition.Y);

            // create temporary objects
            if (myBoxPrsID == -1) {
                // Primitives are created lazily on the first redraw after start or resume. If
                // creation returns -1, the guarded display calls below skip that primitive.
                myBoxPrsID = myView.DisplayerPrimitives.CreateTemporary(PrimitiveType.LINES);
            }

            if (myPointPrsID == -1) {
                myPointPrsID = myView.DisplayerPrimitives.CreateTemporary(PrimitiveType.POINTS);
            }

            // display anchor point of text
            if (myPointPrsID != -1) {
                myView.DisplayerPrimitives.DisplayTemporaryPoint(myPointPrsID,
                                                                                          aPointCoords,
                                                                                          myPointColor,
                                                                                          8.0,
                                                                                          MarkerType.CROSS,
                                                                                          false);
            }

            if (myBoxPrsID != -1) {
                myView.DisplayerPrimitives.DisplayTemporary(myBoxPrsID, aCoordsList, myBoxColor);
            }

            // One refresh covers both temporary primitives.
            myView.DisplayerPrimitives.UpdateTemporaryContext();
        }

        /// <summary>
        /// check if a point is inside of the text area
        /// </summary>
        private bool checkPointInside(Point thePoint) {
            // An empty box (width or height not positive) can never be hit, so no drag starts
            // before a size is known.
            if (myTextBox.IsEmpty) {
                return false;
            }

            if (myView == null) {
                return false;
            }

            double aXCoord, aYCoord, aZCoord;
            // The extra true argument is passed only in this conversion, unlike the other
            // screen-to-world calls in this class.
            if (!myView.ConvertScreenToWorldCoords(thePoint.X, thePoint.Y, out aXCoord, out aYCoord, out aZCoord, 
                true)) {

                return false;
            }
            Point2D aClickPoint = new Point2D(aXCoord, aYCoord);

            double aLeft = myTextBox.X;
            double aBottom = myTextBox.Y;
            double aRight = myTextBox.X + myTextBox.Width;
            double aTop = myTextBox.Y + myTextBox.Height;

            FormDefineText aFormProgram = ((OperationTransaction) this).OperationView as FormDefineText;

            double anAngle = aFormProgram.RotationAngle;
            Point2D aRotationCenter = aFormProgram.TextPosition;
            // Turning the click back by the negative text angle around the anchor brings it into
            // the unrotated frame of myTextBox, so a plain axis-aligned test is enough.
            OperationUtilities.RotatePoint(ref aClickPoint, aRotationCenter, -anAngle);

            // check if clicked point is inside the area
            if (aClickPoint.X > aLeft
                && aClickPoint.X < aRight
                && aClickPoint.Y > aBottom
                && aClickPoint.Y < aTop
                ) {

                return true;
            }

            return false;
        }

        /// <summary>
        /// Font changed, recalc the textbox arround the text
        /// </summary>
        private void onFontChanged(object sender, EventArgs e) {
            // The font affects the text metrics, so the box is measured again.
            myModified = true;
            displayTextBox(true);
        }

        /// <summary>
        /// Text size changed, recalc the textbox arround the text
        /// </summary>
        private void onTextSizeChanged(object sender, EventArgs e) {
            // A new size changes the metrics, so the box is measured again.
            myModified = true;
            displayTextBox(true);
        }

        /// <summary>
        /// Text position changed
        /// </summary>
        private void onTextPositionChanged(object sender, EventArgs e) {
            // Only the anchor moved; the stored box size is reused.
            myModified = true;
            displayTextBox(false);
        }

        /// <summary>
        /// called when hit apply Button
        /// </summary>
        protected override void onViewApply(object theSender, EventArgs theArgs) {
            // Validates the form, then updates myObjectID or creates a new object in one
            // transaction. Afterwards it clears myModified and selects the object.
            FormDefineText aFormDefineText = ((OperationTransaction) this).OperationView as FormDefineText;

            string aText = aFormDefineText.DisplayedText;

            // check if no text was given
            if (aText == null || aText.Length == 0) {
                // Warning: no text
                UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_WARNING,
                    TranslationController.tr("No text string", this));
                return;
            }

            FontParameters aFont = aFormDefineText.BaseFont;
            Point2D aPosition = aFormDefineText.TextPosition;
            // The -3 entry creates a layer here, before the transaction is opened below.
            int aLayerId = getDestinationLayer(aFormDefineText.DestinationLayerID);

            if (aLayerId == -1) {
                // Warning: no layer
                UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_WARNING,
                    TranslationController.tr("No valid destination layer", this));
                return;
            }

            // A transaction left open is aborted so the changes below run in a fresh one.
            if (hasOpenTransaction()) {
                abortTransaction();
            }

            openTransaction();

            // check if an existing define text should be modified or if create a new one.
            if (myObjectID != -1) {
                // If the text update fails, the transaction is aborted and the form reloaded from
                // the stored object, which drops the pending edits.
                if (!myModel.UpdateTextObject(myObjectID, aText, aFont)) {
                    abortTransaction();
                    UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_ERROR,
                        TranslationController.tr("An error happens by writing to the database", this) + myModel.ErrorMessage);
                    displayObjectData(myObjectID);
                }
                else {
                    bool aLayerChanged = false;

                    // Position and layer are written only after the text and font update
                    // succeeded, in the same transaction.
                    myModel.SetTextPosition(myObjectID, aPosition.X, aPosition.Y);

                    int anOldLayerId = myLayerModel.GetObjectLayer(myObjectID);

                    if (anOldLayerId != aLayerId) {
                        // set layer in layermodel
                        myLayerModel.SetObjectLayer(myObjectID, aLayerId);
                        aLayerChanged = true;

                        // update the object counts of both layers
                        foreach (IDisplayView aDisplayView in UILogicController.DisplayController.DisplayViews(ViewType.VIEWTYPE_LAYER)) {
                            LayerViewController aLayerView = aDisplayView as LayerViewController;
                            aLayerView.UpdateNumberOfObjects(anOldLayerId);
                            aLayerView.UpdateNumberOfObjects(aLayerId);
                        }
                    }

                    // Committed before the info message and event, so listeners see the stored
                    // state.
                    commitTransaction();

                    IDocument aDoc = UILogicController.Document;
                    string aMsg = TranslationController.format("{0} {1} modified", "Edit Text",
                        new object[] { TranslationController.tr("Text", "Edit Text"), aDoc.GetObjectName(myObjectID) });
                    UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_INFO, aMsg, myObjectID);

                    // notify our "OperationController" from modified objects
                    if (ObjectsModified != null) {
                        ObjectsModified(this, new ObjectModifiedEventArgs(ViewType.VIEWTYPE_2D, new int[] { myObjectID }));
                    }

                    // After a layer change the lists and form are reloaded, so the destination
                    // shown matches the stored layer.
                    if (aLayerChanged) {
                        aFormDefineText.UserChange = false;
                        initDataModelObjects();
                        displayObjectData(myObjectID);
                        aFormDefineText.UserChange = true;
                    }
                }
            }
            else {
                // create text objects
                myObjectID = myModel.CreateTextObject(aText, aFont, aPosition.X, aPosition.Y);

                if (myObjectID == -1) {
                    abortTransaction();
                    UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_ERROR,
                        TranslationController.tr("An error happens by writing to the database", this) + myModel.ErrorMessage);
                }
                else {
                    // set layer in layermodel
                    myLayerModel.SetObjectLayer(myObjectID, aLayerId);

                    commitTransaction();

                    IDocument aDoc = UILogicController.Document;
                    string aMsg = TranslationController.format("{0} {1} created on layer {2}", this,
                        new object[] { TranslationController.tr("Text", "Edit Text"), aDoc.GetObjectName(myObjectID), aDoc.GetObjectName(aLayerId) });
                    UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_INFO, aMsg, myObjectID);

                    // notify our "OperationController" and "LayerViewController" from new objects
                    if (NewObjectsCreated != null) {
                        // The event carries the new text ID followed by its layer ID.
                        NewObjectsCreated(this, new ObjectCollectionEventArgs(new int[] { myObjectID, aLayerId }));
                    }

                    aFormDefineText.UserChange = false;
                    // Reloading adds the new object to the text list and shows it as the loaded
                    // object, so the next apply updates it instead of creating another.
                    initDataModelObjects();
                    displayObjectData(myObjectID);
                    aFormDefineText.UserChange = true;
                }
            }

            // Cleared after every path that reached a transaction, the failed ones included.
            myModified = false;

            // Selects the object that was updated or created; after a failed creation myObjectID
            // is -1 and the selection is left as it was.
            if (myObjectID != -1) {
                UILogicController.SelectionController.SetSelected(new int[] { myObjectID });
            }
        }

        /// <summary>
        /// get the destination layer
        /// </summary>
        private int getDestinationLayer(int theID) {
            // Returns theID unchanged unless it is -3; then it creates a layer and returns its ID,
            // or -1 if creation failed.
            int aLayerID = theID;

            // -3 requests a new layer
            if (aLayerID == -3) {
                aLayerID = myLayerModel.CreateNewLayer("Module");

                if (aLayerID == -1) {
                    UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_ERROR,
                        TranslationController.tr("Could not create a new layer", "Edit Text"));
                }
                else {
                    // we will use Metal for each text
                    myLayerModel.SetTechnology(aLayerID, LayerModel.TD_WIRING);
                    myLayerModel.SetVisuMode(aLayerID, LayerModel.VM_THINLINE);

                    if (NewObjectsCreated != null) {
                        // The new layer is announced at once, with only the layer ID in the event.
                        NewObjectsCreated(this, new ObjectCollectionEventArgs(new int[] { aLayerID }));
                    }
                }
            }

            return aLayerID;
        }

        /// <summary>
        /// returns true, if the specified operation is replaced by this operation
        /// </summary>
        public override bool CanBeReplaced(int theOtherOperationID) {
            // Returns true for thirteen listed create and set-topography operations; any other ID
            // is decided by the base class.
            OperationID2DBase aOther = (OperationID2DBase)theOtherOperationID;

            if (aOther == OperationID2DBase.CreateCopperPouring ||
                aOther == OperationID2DBase.CreateCircle ||
                aOther == OperationID2DBase.CreateOpenPath ||
                aOther == OperationID2DBase.CreateCirclePath ||
                aOther == OperationID2DBase.SetTopography ||
                aOther == OperationID2DBase.CreatePolygonWithCutouts ||
                aOther == OperationID2DBase.CreateFlash ||
                aOther == OperationID2DBase.CreateRubout ||
                aOther == OperationID2DBase.CreateFiducial ||
                aOther == OperationID2DBase.CreateRectangle ||
                aOther == OperationID2DBase.CreatePolygon ||
                aOther == OperationID2DBase.CreateDrillHole ||
                aOther == OperationID2DBase.CreateClosedPath
              )
                return true;

            return base.CanBeReplaced(theOtherOperationID);
        }

        /// <summary>
        /// Returns a string representation of the object.
        /// </summary>
        public override string ToString() {
            // The string form is built by OperationStack.
            return OperationStack.ToString(this);
        }

        private void onPropertyGridSelectedObjectsChanged(object sender, EventArgs e) {
            // Whatever object was hooked before is always unhooked first, so at most one object is
            // observed.
            object[] theSelectedObjects = (sender as PropertyGrid).SelectedObjects;

            if (myConnectedObject != null) {
                myConnectedObject.ObjectsModified -= myObjectHandler;
                myConnectedObject = null;
            }

            if (theSelectedObjects == null)
                return;

            // A new object is hooked only if exactly one object is selected and it is a
            // PropertyGeom or PropertyText; several selected objects leave none hooked.
            if (theSelectedObjects.Length == 1) {
                if (theSelectedObjects[0] is PropertyGeom || theSelectedObjects[0] is PropertyText) {
                    myConnectedObject = theSelectedObjects[0] as PropertyIObject;
                    myConnectedObject.ObjectsModified += myObjectHandler;
                }
            }
        }

        /// <summary>
        /// Observes the "Objects modified" event from the document
        /// </summary>
        private void onObjectModified(object sender, ObjectModifiedEventArgs e) {
            FormDefineText aFormProgram = ((OperationTransaction)this).OperationView as FormDefineText;

            OccDocument theOCCDocument = UILogicController.Document as OccDocument;

            // The form is reloaded only when the loaded object is among the modified IDs and the
            // form is visible. The reload also resets myModified, and the object's entry in the
            // list gets its current name.
            if (e.ObjectIDs.Contains(myObjectID) && aFormProgram != null && aFormProgram.Visible) {
                displayObjectData(myObjectID);
                aFormProgram.UpdateTextObjects(new BaseDescriptorObject(myObjectID, theOCCDocument.GetObjectName(myObjectID)));
            }
        }
    }
}
