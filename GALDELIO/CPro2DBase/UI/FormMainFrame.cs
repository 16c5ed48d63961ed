/*
 * Main application window built on the core main frame. It fills `myViews` with dockable views
 * keyed by `ViewType`, arranges them into left, bottom and fill dock containers, and shows cursor,
 * anchor and measurement values in the status strip. When the user activates a document or panel,
 * `onViewActivated` brings its companion panels forward, tracked through the last-document,
 * last-camera-view and dependent-panel fields. `myIsUserAction` makes the handler ignore the
 * activations that `activateView` performs itself. Saved layouts add fault-monitor columns and
 * layer column order, and plain key presses can click shortcut toolbar buttons.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.Core.Client;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;
using TD.SandDock;

#endregion

namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>
    /// The main frame of the application
    /// </summary>
    public class FormMainFrame : GALDELIO.Core.UI.FormMainFrame
    {
        /// <summary>
        /// The tabbed view with the 2d data
        /// </summary>
        public TabWindow ViewFrame2D
        {
            get
            {
                // Indexes without a presence check, so this relies on `CreateViews` having
                // registered `View2D`; `as` yields null if the entry is not a `TabWindow`.
                return myViews[ViewType.View2D] as TabWindow;
            }
        }

        /// <summary>
        /// The tabbed view with the 3d data
        /// </summary>
        public TabWindow ViewFrame3D
        {
            get
            {
                // `View3D` is treated as optional here, as in `layoutViews` and `onViewActivated`,
                // so callers must handle a null result.
                if (myViews.ContainsKey(ViewType.View3D))
                {
                    return myViews[ViewType.View3D] as TabWindow;
                }

                return null;
            }
        }

        /// <summary>
        /// The tabbed view with the 2d machine data
        /// </summary>
        public TabWindow ViewFrame2DMachine
        {
            get
            {
                return myViews[ViewType.View2DMachine] as TabWindow;
            }
        }

        /// <summary>
        /// The main 3d scene view
        /// </summary>
        public GALDELIO.Core.UI.View3D.DockableWindow ViewScene
        {
            get
            {
                return myViews[ViewType.Scene] as GALDELIO.Core.UI.View3D.DockableWindow;
            }
        }

        /// <summary>
        /// The LoadedDataViewFrame
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public ViewFrameData DataViewFrame(ViewType type)
        {
            // Returns null when the entry is not a `ViewFrameData`; `CreateViews` builds
            // `ProcessingRegions` and `TranslationVector` as that type.
            return myViews[type] as ViewFrameData;
        }

        /// <summary>
        /// The view for showing messages from the software system
        /// </summary>
        public ViewFrameMessage MessageViewFrame
        {
            get
            {
                return myViews[ViewType.Message] as ViewFrameMessage;
            }
        }

        /// <summary>
        /// Like the other accessors, this looks up by key and casts with `as`, so a differently
        /// typed entry gives null.
        /// </summary>
        public ViewFrameProperty PropertyViewFrame
        {
            get
            {
                return myViews[ViewType.Property] as ViewFrameProperty;
            }
        }

        public ViewFrameLayer LayerViewFrame
        {
            get
            {
                return myViews[ViewType.Layer] as ViewFrameLayer;
            }
        }

        public ViewFrameFaultMonitor FaultMonitorViewFrame
        {
            get
            {
                return myViews[ViewType.FaultMonitor] as ViewFrameFaultMonitor;
            }
        }

        /// <summary>
        /// `CreateViews` stores a `ViewFrameCameraCPro2d` under `Camera`; this accessor returns it
        /// only where the `as` cast to `ViewFrameCamera` succeeds.
        /// </summary>
        public ViewFrameCamera CameraViewFrame
        {
            get
            {
                return myViews[ViewType.Camera] as ViewFrameCamera;
            }
        }

        /// <summary>
        /// Remembers whether measurement labels were requested, so `updateStatusBar` can show them
        /// only together with the 2D coordinate entries.
        /// </summary>
        private bool myMeasureActive = false;

        /// <summary>
        /// Holds the last cursor position; it is changed in place by `SetCoords` so
        /// `UpdateDisplayedValues` can reformat it without new coordinates.
        /// </summary>
        private Point2D myCurrentPoint = new Point2D(0.0, 0.0);

        private Point2D myAnchorPoint = new Point2D(0.0, 0.0);

        /// <summary>
        /// Set to false while `activateView` activates views in code, so `onViewActivated` ignores
        /// the activations it triggers itself.
        /// </summary>
        private bool myIsUserAction = true;

        /// <summary>
        /// Last side panel chosen among `Layer`, `ProcessingRegions` and `TranslationVector`; it
        /// starts at `Layer` and is brought forward when the user switches to the 2D or 3D
        /// document.
        /// </summary>
        private ViewType myLastCamViewDependentViewType = ViewType.Layer;

        /// <summary>
        /// Document tab most recently handled; `updateStatusBar` hides coordinates when it is
        /// `View3D`, and `onViewActivated` compares against it to avoid repeating companion
        /// activation.
        /// </summary>
        private ViewType myLastTabbedDocumentViewType;

        /// <summary>
        /// Last of `View2D` or `View3D`; it is restored when `ProcessingRegions` is activated while
        /// another document was last.
        /// </summary>
        private ViewType myLastCamViewType;

        /// <summary>
        /// Dock situation seen at the last handled activation, first taken from the `Layer` view;
        /// it lets a `Layer` docking change pass straight to the base handler.
        /// </summary>
        private DockSituation myOldDocking;

        /// <summary>
        /// Constructor
        /// </summary>
        public FormMainFrame(OperationTracker theOperationTracker)
        {
            // Must run first, because it creates the labels used on the following lines.
            InitializeComponent();
            // Labels start empty, so the strip shows nothing until coordinates arrive, even though
            // the stored points are 0,0.
            myCursorXLbl.Text = string.Empty;
            myCursorYLbl.Text = string.Empty;
            myAnchorXLbl.Text = string.Empty;
            myAnchorYLbl.Text = string.Empty;
            mySelectedLbl.Text = string.Empty;
            // Also resets `myMeasureActive` to false, so `updateStatusBar` keeps the measurement
            // entries hidden until they are requested.
            DisplayMeasurementInfo(false);
            this.Icon = Icons.CircuitPro_Logo;
            this.ShowIcon = true;
        }


        #region Public methods

        /// <summary>
        /// Routine to update the displayed values in the user interface
        /// </summary>
        public void UpdateDisplayedValues()
        {
            // Reformats both stored points with the current number formatting, without changing
            // their values.
            displayCurrentPoint();
            displayAnchorPoint();
        }

        /// <summary>
        /// Sets the properties of the anchor point
        /// </summary>
        /// <param name="theX"></param>
        /// <param name="theY"></param>
        /// <param name="theSelected"></param>
        public void SetAnchorPointCoords(double theX, double theY, string theSelected)
        {
            // The anchor is updated in place, and `theSelected` is shown verbatim in
            // `mySelectedLbl` alongside it.
            myAnchorPoint.SetCoords(theX, theY);
            this.mySelectedLbl.Text = theSelected;
            displayAnchorPoint();
        }

        /// <summary>
        /// Displays the anchor point in the user interface
        /// </summary>
        private void displayAnchorPoint()
        {
            // Both axes are formatted as lengths through `NumberProvider`.
            this.myAnchorXLbl.Text = NumberProvider.DoubleToString(myAnchorPoint.X, MeasureType.UnitLength);
            this.myAnchorYLbl.Text = NumberProvider.DoubleToString(myAnchorPoint.Y, MeasureType.UnitLength);
            // `Update` repaints the strip's invalidated areas at once, so the new text appears
            // before the UI thread returns to its message loop.
            myStatusStrip.Update();
        }

        /// <summary>
        /// Sets the displayed current cursor coordinates
        /// </summary>
        /// <param name="theX"></param>
        /// <param name="theY"></param>
        public void SetCursorCoords(double theX, double theY)
        {
            // Stores the point first, so a later `UpdateDisplayedValues` can redraw the same
            // values.
            myCurrentPoint.SetCoords(theX, theY);
            displayCurrentPoint();
        }

        /// <summary>
        /// Displays the current cursor position in the user interface
        /// </summary>
        private void displayCurrentPoint()
        {
            this.myCursorXLbl.Text = NumberProvider.DoubleToString(myCurrentPoint.X, MeasureType.UnitLength);
            this.myCursorYLbl.Text = NumberProvider.DoubleToString(myCurrentPoint.Y, MeasureType.UnitLength);
            myStatusStrip.Update();
        }

        /// <summary>
        /// Displays the measurement properties in the user interface
        /// </summary>
        /// <param name="theLength"></param>
        /// <param name="theLengthX"></param>
        /// <param name="theLengthY"></param>
        /// <param name="theAngle"></param>
        public void SetDistanceProperties(double theLength, double theLengthX, double theLengthY, double theAngle)
        {
            // Three lengths use the length unit; the angle uses `MeasureType.Angle` below.
            this.myLengthLbl.Text = NumberProvider.DoubleToString(theLength, MeasureType.UnitLength);
            this.myLengthXLbl.Text = NumberProvider.DoubleToString(theLengthX, MeasureType.UnitLength);
            this.myLengthYLbl.Text = NumberProvider.DoubleToString(theLengthY, MeasureType.UnitLength);
            // A NaN angle shows a translated "undefined" text instead of a formatted number.
            if (double.IsNaN(theAngle))
            {
                this.myAngleLbl.Text = TranslationController.tr("GALDELIOKeys", "GALDELIOKeys.StatusBar.AngleUndefined");
            }
            else
            {
                this.myAngleLbl.Text = NumberProvider.DoubleToString(theAngle, MeasureType.Angle);
            }
            myStatusStrip.Update();
        }

        /// <summary>
        /// Displays/hides the measurement information in the user interface
        /// </summary>
        /// <param name="theVisible"></param>
        public void DisplayMeasurementInfo(bool theVisible)
        {
            // Visibility set here ignores the active document; `updateStatusBar` combines this
            // flag with the document check on the next handled activation.
            myMeasureActive = theVisible;
            myLengthDescriptionLbl.Visible = theVisible;
            myLengthLbl.Visible = theVisible;
            myLengthXDescriptionLbl.Visible = theVisible;
            myLengthXLbl.Visible = theVisible;
            myLengthYDescriptionLbl.Visible = theVisible; 
            myLengthYLbl.Visible = theVisible;
            myAngleDescriptionLbl.Visible = theVisible;
            myAngleLbl.Visible = theVisible;
            myStatusStrip.Update();
        }
        #endregion

#region Views communication methods

        /// <summary>
        /// creates the different views
        /// </summary>
        public override void CreateViews()
        {
            // Each view gets `Name` from its `ViewType` text and a `LocKey` for its caption; the
            // 2D document uses `ViewPort2D`.
            myViews[ViewType.View2D] = new TabWindow(new ViewWindow(new ViewPort2D()), true);
            ((TabWindow)myViews[ViewType.View2D]).Name = ViewType.View2D.ToString();
            ((TabWindow)myViews[ViewType.View2D]).LocKey = "GALDELIOKeys.ViewFrame2D";

            // The 3D document wraps a `ViewPort` rather than a `ViewPort2D`, and is always added
            // here, though other code still checks for it.
            myViews[ViewType.View3D] = new TabWindow(new ViewWindow(new ViewPort()), true);
            ((TabWindow)myViews[ViewType.View3D]).Name = ViewType.View3D.ToString();
            ((TabWindow)myViews[ViewType.View3D]).LocKey = "GALDELIOKeys.ViewFrame3d";

            myViews[ViewType.Message] = new ViewFrameMessage();
            ((ViewFrameMessage)myViews[ViewType.Message]).Name = ViewType.Message.ToString();
            ((ViewFrameMessage)myViews[ViewType.Message]).LocKey = "GALDELIOKeys.ViewFrameMessage";

            myViews[ViewType.Layer] = new ViewFrameLayer();
            ((ViewFrameLayer)myViews[ViewType.Layer]).Name = ViewType.Layer.ToString();
            ((ViewFrameLayer)myViews[ViewType.Layer]).LocKey = "GALDELIOKeys.ViewFrameLayer";

            myViews[ViewType.ProcessingRegions] = new ViewFrameData();
            ((ViewFrameData)myViews[ViewType.ProcessingRegions]).Name = ViewType.ProcessingRegions.ToString();
            ((ViewFrameData)myViews[ViewType.ProcessingRegions]).LocKey = "GALDELIOKeys.ViewFrameProcessingRegions";

            myViews[ViewType.TranslationVector] = new ViewFrameData();
            ((ViewFrameData)myViews[ViewType.TranslationVector]).Name = ViewType.TranslationVector.ToString();
            ((ViewFrameData)myViews[ViewType.TranslationVector]).LocKey = "GALDELIOKeys.ViewFrameTranslationVector";

            myViews[ViewType.Property] = new ViewFrameProperty();
            ((ViewFrameProperty)myViews[ViewType.Property]).Name = ViewType.Property.ToString();
            ((ViewFrameProperty)myViews[ViewType.Property]).LocKey = "GALDELIOKeys.ViewFrameProperty";

            myViews[ViewType.Scene] = new GALDELIO.Core.UI.View3D.DockableWindow(new SceneWindow(new GALDELIO.Core.UI.View3D.ViewScene()));
            ((GALDELIO.Core.UI.View3D.DockableWindow)myViews[ViewType.Scene]).Name = ViewType.Scene.ToString();
            ((GALDELIO.Core.UI.View3D.DockableWindow)myViews[ViewType.Scene]).LocKey = "GALDELIOKeys.SceneWindow";

            myViews[ViewType.FaultMonitor] = new ViewFrameFaultMonitor();
            ((ViewFrameFaultMonitor)myViews[ViewType.FaultMonitor]).Name = ViewType.FaultMonitor.ToString();
            ((ViewFrameFaultMonitor)myViews[ViewType.FaultMonitor]).LocKey = "GALDELIOKeys.FaultPanel";

            // The machine document uses `MachViewWindow` around a 2D viewport, unlike the plain
            // `ViewWindow` of `View2D`.
            myViews[ViewType.View2DMachine] = new TabWindow(new MachViewWindow(new ViewPort2D()), true);
            ((TabWindow)myViews[ViewType.View2DMachine]).Name = ViewType.View2DMachine.ToString();
            ((TabWindow)myViews[ViewType.View2DMachine]).LocKey = "GALDELIOKeys.ViewFrameMachine";

            myViews[ViewType.Camera] = new ViewFrameCameraCPro2d();
            ((ViewFrameCameraCPro2d)myViews[ViewType.Camera]).Name = ViewType.Camera.ToString();
            ((ViewFrameCameraCPro2d)myViews[ViewType.Camera]).LocKey = "GALDELIOKeys.ViewFrameCamera";

            // Tab icons are assigned after all views exist; `myViews` must already hold a
            // `Processing` entry when this runs, because it is read here but not created in this
            // method.
            myViews[ViewType.Layer].TabImage = Icons.View_Layers.ToBitmap();
            myViews[ViewType.ProcessingRegions].TabImage = Icons.View_Geometry.ToBitmap();
            myViews[ViewType.TranslationVector].TabImage = Icons.View_ToolPath.ToBitmap();
            myViews[ViewType.Processing].TabImage = Icons.View_Processing.ToBitmap();
            myViews[ViewType.Property].TabImage = Icons.View_Properties.ToBitmap();
            myViews[ViewType.Scene].TabImage = Icons.View_Pan_Zoom.ToBitmap();
            myViews[ViewType.FaultMonitor].TabImage = Icons.View_Messages.ToBitmap();
            myViews[ViewType.Message].TabImage = Icons.View_Messages.ToBitmap();
            myViews[ViewType.Camera].TabImage = Icons.Operate_GoTo_Camera.ToBitmap();

            //Update ControlBox Guids
            myViews[ViewType.View2D].Guid = new Guid("{9DB9622B-E0C9-4bb8-85E1-4678B4A94FC1}");
            // Only these three views receive fixed GUIDs, which keeps their identities the same on
            // every run.
            myViews[ViewType.View2DMachine].Guid = new Guid("{827B4B63-8712-4b46-AF46-5B021DC861AD}");
            myViews[ViewType.TranslationVector].Guid = new Guid("{BF7F6AB7-E1CA-43bc-A545-ECE8A8F1CA3E}");

            // Captured before `layoutViews` places and closes the views, as the first reference
            // for `onViewActivated`.
            myOldDocking = myViews[ViewType.Layer].DockSituation;
            UpdateSandocToolTips(this);

            // Order matters: views are built, tooltips updated and containers laid out before the
            // base `CreateViews` runs.
            layoutViews();

            base.CreateViews();
        }

        /// <summary>
        /// Shows or hides the status bar entries depending on the active document
        /// </summary>
        private void updateStatusBar()
        {
            // Example: if the last document was `View3D`, every cursor, anchor and measurement
            // entry is hidden; for `View2D` or `View2DMachine`, coordinates show and measurement
            // entries follow `myMeasureActive`.
            bool visible = myLastTabbedDocumentViewType != ViewType.View3D;

            myCursorXDescriptionLbl.Visible = visible;
            myCursorXLbl.Visible = visible;
            myCursorYDescriptionLbl.Visible = visible;
            myCursorYLbl.Visible = visible;
            myAnchorXDescriptionLbl.Visible = visible;
            myAnchorXLbl.Visible = visible;
            myAnchorYDescriptionLbl.Visible = visible;
            myAnchorYLbl.Visible = visible;
            mySelectedLbl.Visible = visible;
            myLengthDescriptionLbl.Visible = visible && myMeasureActive;
            myLengthLbl.Visible = visible && myMeasureActive;
            myLengthXDescriptionLbl.Visible = visible && myMeasureActive;
            myLengthXLbl.Visible = visible && myMeasureActive;
            myLengthYDescriptionLbl.Visible = visible && myMeasureActive;
            myLengthYLbl.Visible = visible && myMeasureActive;
            myAngleDescriptionLbl.Visible = visible && myMeasureActive;
            myAngleLbl.Visible = visible && myMeasureActive;
        }

        /// <summary>
        /// Brings a hidden view to the front and reactivates the active view afterwards
        /// </summary>
        private void activateView(ViewType theViewToShowType, ViewType theActiveViewType)
        {
            // Acts only when both types have view-menu entries and the entry of the view to show
            // is checked.
            if (myViewMenuItems.ContainsKey(theViewToShowType) && myViewMenuItems.ContainsKey(theActiveViewType) && myViewMenuItems[theViewToShowType].Checked)
            {
                // Locks `myMainContainer` so these paired activations do not interleave with other
                // code that locks the same object.
                lock (myMainContainer)
                {
                    // Skips the work if the view is already active or already visible. A tab
                    // hidden behind another tab in its group reports `Visible` as false.
                    if (theViewToShowType != ActiveViewType && myViews[theViewToShowType].Visible == false)
                    {
                        // Activating the hidden view brings it to front, and reactivating
                        // `theActiveViewType` returns focus; the flag keeps both activations from
                        // re-entering the logic below.
                        myIsUserAction = false;
                        myViews[theViewToShowType].Activate();
                        myViews[theActiveViewType].Activate();
                        myIsUserAction = true;
                    }
                }
            }
        }

        /// <summary>
        /// For updating the toolicon layout after the active document has changed
        /// </summary>
        /// <param name="theSender"></param>
        /// <param name="theArgs"></param>
        protected override void onViewActivated(object theSender, DockControlEventArgs theArgs)  
        {
            // should only be executed when user manually activates a view window
            if (myIsUserAction == false)
            {
                return;
            }

            // Ignores activations of the already active view and of views without a dock
            // situation, so neither changes the bookkeeping.
            ViewType activatedViewType = GetViewType(theArgs.DockControl);
            if (ActiveViewType == activatedViewType)
            {
                return;
            }

            if (theArgs.DockControl.DockSituation == DockSituation.None)
            {
                return;
            }

            // When the `Layer` panel's dock situation changes, only the base handler runs, and no
            // companion view is activated.
            if (myOldDocking != theArgs.DockControl.DockSituation && theArgs.DockControl == myViews[ViewType.Layer])
            {
                base.onViewActivated(theSender, theArgs);
                myOldDocking = theArgs.DockControl.DockSituation;
                return;
            }

            myOldDocking = theArgs.DockControl.DockSituation;

            // Example: the user clicks `Layer`, and `View2D` is brought forward if hidden.
            // Switching to `View3D` then brings `Layer`, the remembered dependent panel, forward.
            if (theArgs.DockControl == myViews[ViewType.View2D])
            {
                if (myLastTabbedDocumentViewType != ViewType.View2D)
                {
                    activateView(myLastCamViewDependentViewType, ViewType.View2D);
                    myLastTabbedDocumentViewType = ViewType.View2D;
                    myLastCamViewType = ViewType.View2D;
                }
            }
            else if (theArgs.DockControl == myViews[ViewType.Layer])
            {
                activateView(ViewType.View2D, ViewType.Layer);
                myLastTabbedDocumentViewType = ViewType.View2D;
                myLastCamViewType = ViewType.View2D;
                myLastCamViewDependentViewType = ViewType.Layer;
            }
            else if (theArgs.DockControl == myViews[ViewType.ProcessingRegions])
            {
                // Only when the last document was neither 2D nor 3D, e.g. `View2DMachine`, is the
                // last camera document restored; the dependent panel is recorded in every case.
                if (myLastTabbedDocumentViewType != ViewType.View2D && myLastTabbedDocumentViewType != ViewType.View3D)
                {
                    activateView(myLastCamViewType, ViewType.ProcessingRegions);
                    myLastTabbedDocumentViewType = myLastCamViewType;
                }

                myLastCamViewDependentViewType = ViewType.ProcessingRegions;
            }
            else if (theArgs.DockControl == myViews[ViewType.TranslationVector])
            {
                // Only recorded, so it is the panel brought back on the next switch to `View2D` or
                // `View3D`.
                myLastCamViewDependentViewType = ViewType.TranslationVector;
            }
            else if (theArgs.DockControl == myViews[ViewType.View2DMachine])
            {
                // The machine document brings the `Processing` and `Camera` panels forward, once
                // per switch into it.
                if (myLastTabbedDocumentViewType != ViewType.View2DMachine)
                {
                    activateView(ViewType.Processing, ViewType.View2DMachine);
                    activateView(ViewType.Camera, ViewType.View2DMachine);
                    myLastTabbedDocumentViewType = ViewType.View2DMachine;
                }
            }
            else if (theArgs.DockControl == myViews[ViewType.Processing])
            {
                // The `Processing` panel pulls in the machine document and the camera panel, and
                // marks the machine document as last.
                activateView(ViewType.View2DMachine, ViewType.Processing);
                activateView(ViewType.Camera, ViewType.Processing);
                myLastTabbedDocumentViewType = ViewType.View2DMachine;
            }
            else if (myViews.ContainsKey(ViewType.View3D) && theArgs.DockControl == myViews[ViewType.View3D])
            {
                if (myLastTabbedDocumentViewType != ViewType.View3D)
                {
                    activateView(myLastCamViewDependentViewType, ViewType.View3D);
                    myLastTabbedDocumentViewType = ViewType.View3D;
                    myLastCamViewType = ViewType.View3D;
                }
            }

            // After the bookkeeping, command availability and the status bar are recomputed, and
            // then the base handler runs.
            GALDELIO.Core.UI.UILogicController.CommandAvailabilityController.UpdateCommandAvailability(); 
            updateStatusBar();

            // do not rename variable name to satisfy style check as
            // this is an overridden function of the base class
            base.onViewActivated(theSender, theArgs);
        }

        /// <summary>
        /// Layouts the dynamic view areas of the application
        /// </summary>
        private void layoutViews()
        {
            // The left column is 200 wide; `SuspendLayout` defers layout work until all three
            // containers are filled.
            DockContainer leftContainer = createDockContainer(DockStyle.Left);
            leftContainer.ContentSize = 200;
            leftContainer.SuspendLayout();

            DockControl[] udc_docs_left_top;
            // The `Custom` view joins the top-left group only when one has been registered.
            if (myViews.ContainsKey(ViewType.Custom))
            {
                udc_docs_left_top = new DockControl[] { myViews[ViewType.Processing], myViews[ViewType.Layer], myViews[ViewType.ProcessingRegions], myViews[ViewType.TranslationVector], myViews[ViewType.Custom] };
            }
            else
            {
                udc_docs_left_top = new DockControl[] { myViews[ViewType.Processing], myViews[ViewType.Layer], myViews[ViewType.ProcessingRegions], myViews[ViewType.TranslationVector] };
            }

            // The bottom-left group holds the camera, scene and property views, with `Scene` as
            // the selected tab.
            DockControl[] udc_docs_left_bottom = { myViews[ViewType.Camera], myViews[ViewType.Scene], myViews[ViewType.Property] };
            leftContainer.Controls.AddRange(udc_docs_left_top);
            leftContainer.Controls.AddRange(udc_docs_left_bottom);

            SizeF f_size = new SizeF(1f, 1f);

            LayoutSystemBase[] systemRows1 = new LayoutSystemBase[2];
            systemRows1[0] = new ControlLayoutSystem(f_size, udc_docs_left_top, myViews[ViewType.Layer]);
            systemRows1[1] = new ControlLayoutSystem(f_size, udc_docs_left_bottom, myViews[ViewType.Scene]);
            // A horizontal split stacks the two left groups, top over bottom, each starting at
            // equal `SizeF` weights.
            leftContainer.LayoutSystem = new SplitLayoutSystem(f_size, System.Windows.Forms.Orientation.Horizontal, systemRows1);

            DockContainer messageBottomContainer = createDockContainer(DockStyle.Bottom);
            messageBottomContainer.ContentSize = 200;
            messageBottomContainer.SuspendLayout();

            DockControl[] udc_docs_message = { myViews[ViewType.Message], myViews[ViewType.FaultMonitor] };
            messageBottomContainer.Controls.AddRange(udc_docs_message);

            LayoutSystemBase[] systemColumns2 = new LayoutSystemBase[1];
            // Messages and fault monitor share one tab group at the bottom, with `Message`
            // selected.
            systemColumns2[0] = new ControlLayoutSystem(f_size, udc_docs_message, myViews[ViewType.Message]);
            messageBottomContainer.LayoutSystem = new SplitLayoutSystem(f_size, System.Windows.Forms.Orientation.Horizontal, systemColumns2);

            DockContainer codeContainer = createDockContainer(DockStyle.Fill);
            codeContainer.ContentSize = 200;
            codeContainer.SuspendLayout();

            DockControl[] udc_docs_top;
            // `View3D` joins the document area only when present; `View2D` is the selected
            // document.
            if (myViews.ContainsKey(ViewType.View3D))
            {
                udc_docs_top = new DockControl[] { myViews[ViewType.View2D], myViews[ViewType.View2DMachine], myViews[ViewType.View3D] };
            }
            else
            {
                udc_docs_top = new DockControl[] { myViews[ViewType.View2D], myViews[ViewType.View2DMachine] };
            }

            codeContainer.Controls.AddRange(udc_docs_top);

            LayoutSystemBase[] systemRows = new LayoutSystemBase[1];
            systemRows[0] = new DocumentLayoutSystem(f_size, udc_docs_top, myViews[ViewType.View2D]);
            codeContainer.LayoutSystem = new SplitLayoutSystem(f_size, System.Windows.Forms.Orientation.Horizontal, systemRows);

            // Every registered view, including any not placed above, is closed once the containers
            // are built.
            foreach (DockControl theControl in myViews.Values)
            {
                theControl.Close();
            }

            // Resuming after all changes applies each container's layout once.
            leftContainer.ResumeLayout();
            messageBottomContainer.ResumeLayout();
            codeContainer.ResumeLayout();
        }

        /// <summary>
        /// Retrieves the neccessary objects to allow saving of this form's layout to file
        /// </summary>
        /// <returns></returns>
        protected override IDictionary<ViewType, string> getCustomViewLayouts()
        {
            // do not rename variable name to satisfy style check as
            // this is an overridden function of the base class
            IDictionary<ViewType, string> layouts = base.getCustomViewLayouts();


            // `IDictionary.Add` rejects an existing key, so the base result must not already
            // contain `FaultMonitor` or `Layer`.
            if (UILogicController.Instance2DBase.FaultMonitor != null)
            {
                layouts.Add(ViewType.FaultMonitor, UILogicController.Instance2DBase.FaultMonitor.GetColumnLayout());
            }
            IList<IDisplayView> layerList = GALDELIO.Core.UI.UILogicController.DisplayController.DisplayViews(ViewType.Layer);
            if (layerList != null && layerList.Count > 0)
            {
                // Only the first layer display view is saved, and it must be a
                // `LayerViewController` for the cast to succeed.
                layouts.Add(ViewType.Layer, ((LayerViewController) layerList[0]).GetLayerColumnsOrder());
            }

            return layouts;
        }

        /// <summary>
        /// Sets all available view layouts
        /// </summary>
        /// <param name="theLayouts"></param>
        protected override void setCustomViewLayouts(IDictionary<ViewType, string> theLayouts)
        {
            // do not rename variable name to satisfy style check as
            // this is an overridden function of the base class
            base.setCustomViewLayouts(theLayouts);

            // The fault-monitor string is passed on without an emptiness check, while an empty
            // layer layout below is skipped.
            if (theLayouts != null && theLayouts.ContainsKey(ViewType.FaultMonitor))
            {
                if (UILogicController.Instance2DBase.FaultMonitor != null)
                {
                    UILogicController.Instance2DBase.FaultMonitor.SetColumnLayout(theLayouts[ViewType.FaultMonitor]);
                }
            }

            if (theLayouts != null && theLayouts.ContainsKey(ViewType.Layer))
            {
                string layerLayout = theLayouts[ViewType.Layer];
                if (!string.IsNullOrEmpty(layerLayout))
                {
                    // The column order is applied only to the first layer display view, mirroring
                    // `getCustomViewLayouts`.
                    IList<IDisplayView> layerList = GALDELIO.Core.UI.UILogicController.DisplayController.DisplayViews(ViewType.Layer);
                    if (layerList != null && layerList.Count > 0)
                    {
                        ((LayerViewController)layerList[0]).SetLayerColumnsOrder(layerLayout);
                    }
                }
            }
        }

        #endregion

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Shortcuts are ignored while focus is inside the layer or property view, so typing
            // there is not taken as a command.
            if (!myViews[ViewType.Layer].ContainsFocus && !myViews[ViewType.Property].ContainsFocus)
            {
                // The character code is looked up as a `Keys` value name; e.g. 'A' is 65, giving
                // "A". Codes with no `Keys` member give null and are skipped.
                string key = Enum.GetName(typeof(Keys), (int)e.KeyChar);

                if (!string.IsNullOrEmpty(key))
                {
                    // Only a `ToolStripButton` registered for the shortcut is clicked; other
                    // component types are ignored.
                    Component component = GALDELIO.Core.UI.UILogicController.ToolStripCustomizer.GetComponentForShortcut(key);

                    if (component != null && component is ToolStripButton)
                    {
                        ((ToolStripButton)component).PerformClick();
                    }
                }
            }

            // The base handler runs in every case, whether or not a button was clicked.
            base.OnKeyPress(e);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.myAnchorXDescriptionLbl = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProToolStripStatusLabel();
            this.myAnchorYDescriptionLbl = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProToolStripStatusLabel();
            this.myCursorXDescriptionLbl = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProToolStripStatusLabel();
            this.myCursorYDescriptionLbl = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProToolStripStatusLabel();
            this.myLengthDescriptionLbl = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProToolStripStatusLabel();
            this.myLengthXDescriptionLbl = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProToolStripStatusLabel();
            this.myLengthYDescriptionLbl = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProToolStripStatusLabel();
            this.myAngleDescriptionLbl = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProToolStripStatusLabel();
            this.myAnchorXLbl = new System.Windows.Forms.ToolStripStatusLabel();
            this.myAnchorYLbl = new System.Windows.Forms.ToolStripStatusLabel();
            this.myCursorXLbl = new System.Windows.Forms.ToolStripStatusLabel();
            this.myCursorYLbl = new System.Windows.Forms.ToolStripStatusLabel();
            this.myLengthLbl = new System.Windows.Forms.ToolStripStatusLabel();
            this.myLengthXLbl = new System.Windows.Forms.ToolStripStatusLabel();
            this.myLengthYLbl = new System.Windows.Forms.ToolStripStatusLabel();
            this.myAngleLbl = new System.Windows.Forms.ToolStripStatusLabel();
            this.mySelectedLbl = new System.Windows.Forms.ToolStripStatusLabel();
            this.myStatusStrip.SuspendLayout();
            this.myMainContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // myStatusStrip
            // 
            this.myStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.myCursorXDescriptionLbl,
            this.myCursorXLbl,
            this.myCursorYDescriptionLbl,
            this.myCursorYLbl,
            this.myAnchorXDescriptionLbl,
            this.myAnchorXLbl,
            this.myAnchorYDescriptionLbl,
            this.myAnchorYLbl,
            this.mySelectedLbl,
            this.myLengthDescriptionLbl,
            this.myLengthLbl,
            this.myLengthXDescriptionLbl,
            this.myLengthXLbl,
            this.myLengthYDescriptionLbl,
            this.myLengthYLbl,
            this.myAngleDescriptionLbl,
            this.myAngleLbl});
            // 
            // myAnchorXDescriptionLbl
            // 
            this.myAnchorXDescriptionLbl.BackColor = System.Drawing.Color.Transparent;
            this.myAnchorXDescriptionLbl.LocKey = "GALDELIOKeys.StatusBar.Anchor.X";
            this.myAnchorXDescriptionLbl.LocKeyToolTip = "";
            this.myAnchorXDescriptionLbl.Margin = new System.Windows.Forms.Padding(10, 3, 0, 2);
            this.myAnchorXDescriptionLbl.Name = "myAnchorXDescriptionLbl";
            this.myAnchorXDescriptionLbl.Size = new System.Drawing.Size(0, 21);
            // 
            // myAnchorYDescriptionLbl
            // 
            this.myAnchorYDescriptionLbl.BackColor = System.Drawing.Color.Transparent;
            this.myAnchorYDescriptionLbl.LocKey = "GALDELIOKeys.StatusBar.Anchor.Y";
            this.myAnchorYDescriptionLbl.LocKeyToolTip = "";
            this.myAnchorYDescriptionLbl.Margin = new System.Windows.Forms.Padding(5, 3, 0, 2);
            this.myAnchorYDescriptionLbl.Name = "myAnchorYDescriptionLbl";
            this.myAnchorYDescriptionLbl.Size = new System.Drawing.Size(0, 21);
            // 
            // myCursorXDescriptionLbl
            // 
            this.myCursorXDescriptionLbl.BackColor = System.Drawing.Color.Transparent;
            this.myCursorXDescriptionLbl.LocKey = "GALDELIOKeys.StatusBar.Cursor.X";
            this.myCursorXDescriptionLbl.LocKeyToolTip = "";
            this.myCursorXDescriptionLbl.Margin = new System.Windows.Forms.Padding(10, 3, 0, 2);
            this.myCursorXDescriptionLbl.Name = "myCursorXDescriptionLbl";
            this.myCursorXDescriptionLbl.Size = new System.Drawing.Size(0, 21);
            // 
            // myCursorYDescriptionLbl
            // 
            this.myCursorYDescriptionLbl.BackColor = System.Drawing.Color.Transparent;
            this.myCursorYDescriptionLbl.LocKey = "GALDELIOKeys.StatusBar.Cursor.Y";
            this.myCursorYDescriptionLbl.LocKeyToolTip = "";
            this.myCursorYDescriptionLbl.Margin = new System.Windows.Forms.Padding(5, 3, 0, 2);
            this.myCursorYDescriptionLbl.Name = "myCursorYDescriptionLbl";
            this.myCursorYDescriptionLbl.Size = new System.Drawing.Size(0, 21);
            // 
            // myLengthDescriptionLbl
            // 
            this.myLengthDescriptionLbl.BackColor = System.Drawing.Color.Transparent;
            this.myLengthDescriptionLbl.LocKey = "GALDELIOKeys.StatusBar.Distance.TotalDistance";
            this.myLengthDescriptionLbl.LocKeyToolTip = "";
            this.myLengthDescriptionLbl.Margin = new System.Windows.Forms.Padding(10, 3, 0, 2);
            this.myLengthDescriptionLbl.Name = "myLengthDescriptionLbl";
            this.myLengthDescriptionLbl.Size = new System.Drawing.Size(0, 21);
            // 
            // myLengthXDescriptionLbl
            // 
            this.myLengthXDescriptionLbl.BackColor = System.Drawing.Color.Transparent;
            this.myLengthXDescriptionLbl.LocKey = "GALDELIOKeys.StatusBar.Distance.DeltaX";
            this.myLengthXDescriptionLbl.LocKeyToolTip = "";
            this.myLengthXDescriptionLbl.Margin = new System.Windows.Forms.Padding(5, 3, 0, 2);
            this.myLengthXDescriptionLbl.Name = "myLengthXDescriptionLbl";
            this.myLengthXDescriptionLbl.Size = new System.Drawing.Size(0, 21);
            // 
            // myLengthYDescriptionLbl
            // 
            this.myLengthYDescriptionLbl.BackColor = System.Drawing.Color.Transparent;
            this.myLengthYDescriptionLbl.LocKey = "GALDELIOKeys.StatusBar.Distance.DeltaY";
            this.myLengthYDescriptionLbl.LocKeyToolTip = "";
            this.myLengthYDescriptionLbl.Margin = new System.Windows.Forms.Padding(5, 3, 0, 2);
            this.myLengthYDescriptionLbl.Name = "myLengthYDescriptionLbl";
            this.myLengthYDescriptionLbl.Size = new System.Drawing.Size(0, 21);
            // 
            // myAngleDescriptionLbl
            // 
            this.myAngleDescriptionLbl.BackColor = System.Drawing.Color.Transparent;
            this.myAngleDescriptionLbl.LocKey = "GALDELIOKeys.StatusBar.Distance.Angle";
            this.myAngleDescriptionLbl.LocKeyToolTip = "";
            this.myAngleDescriptionLbl.Margin = new System.Windows.Forms.Padding(5, 3, 0, 2);
            this.myAngleDescriptionLbl.Name = "myAngleDescriptionLbl";
            this.myAngleDescriptionLbl.Size = new System.Drawing.Size(0, 21);
            // 
            // myAnchorXLbl
            // 
            this.myAnchorXLbl.BackColor = System.Drawing.Color.Transparent;
            this.myAnchorXLbl.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.myAnchorXLbl.Margin = new System.Windows.Forms.Padding(2, 3, 0, 2);
            this.myAnchorXLbl.Name = "myAnchorXLbl";
            this.myAnchorXLbl.Size = new System.Drawing.Size(4, 21);
            this.myAnchorXLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // myAnchorYLbl
            // 
            this.myAnchorYLbl.BackColor = System.Drawing.Color.Transparent;
            this.myAnchorYLbl.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.myAnchorYLbl.Margin = new System.Windows.Forms.Padding(2, 3, 10, 2);
            this.myAnchorYLbl.Name = "myAnchorYLbl";
            this.myAnchorYLbl.Size = new System.Drawing.Size(4, 21);
            this.myAnchorYLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // myCursorXLbl
            // 
            this.myCursorXLbl.BackColor = System.Drawing.Color.Transparent;
            this.myCursorXLbl.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.myCursorXLbl.Margin = new System.Windows.Forms.Padding(2, 3, 0, 2);
            this.myCursorXLbl.Name = "myCursorXLbl";
            this.myCursorXLbl.Size = new System.Drawing.Size(4, 21);
            this.myCursorXLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // myCursorYLbl
            // 
            this.myCursorYLbl.BackColor = System.Drawing.Color.Transparent;
            this.myCursorYLbl.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.myCursorYLbl.Margin = new System.Windows.Forms.Padding(2, 3, 10, 2);
            this.myCursorYLbl.Name = "myCursorYLbl";
            this.myCursorYLbl.Size = new System.Drawing.Size(4, 21);
            this.myCursorYLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // myLengthLbl
            // 
            this.myLengthLbl.BackColor = System.Drawing.Color.Transparent;
            this.myLengthLbl.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.myLengthLbl.Margin = new System.Windows.Forms.Padding(2, 3, 0, 2);
            this.myLengthLbl.Name = "myLengthLbl";
            this.myLengthLbl.Size = new System.Drawing.Size(4, 21);
            this.myLengthLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // myLengthXLbl
            // 
            this.myLengthXLbl.BackColor = System.Drawing.Color.Transparent;
            this.myLengthXLbl.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.myLengthXLbl.Margin = new System.Windows.Forms.Padding(2, 3, 0, 2);
            this.myLengthXLbl.Name = "myLengthXLbl";
            this.myLengthXLbl.Size = new System.Drawing.Size(4, 21);
            this.myLengthXLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // myLengthYLbl
            // 
            this.myLengthYLbl.BackColor = System.Drawing.Color.Transparent;
            this.myLengthYLbl.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.myLengthYLbl.Margin = new System.Windows.Forms.Padding(2, 3, 10, 2);
            this.myLengthYLbl.Name = "myLengthYLbl";
            this.myLengthYLbl.Size = new System.Drawing.Size(4, 21);
            this.myLengthYLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // myAngleLbl
            // 
            this.myAngleLbl.BackColor = System.Drawing.Color.Transparent;
            this.myAngleLbl.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.myAngleLbl.Margin = new System.Windows.Forms.Padding(2, 3, 0, 2);
            this.myAngleLbl.Name = "myAngleLbl";
            this.myAngleLbl.Size = new System.Drawing.Size(4, 21);
            this.myAngleLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mySelectedLbl
            // 
            this.mySelectedLbl.BackColor = System.Drawing.Color.Transparent;
            this.mySelectedLbl.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.mySelectedLbl.Margin = new System.Windows.Forms.Padding(2, 3, 0, 2);
            this.mySelectedLbl.Name = "mySelectedLbl";
            this.mySelectedLbl.Size = new System.Drawing.Size(4, 21);
            this.mySelectedLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FormMainFrame
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(925, 781);
            this.Name = "FormMainFrame";
            this.myStatusStrip.ResumeLayout(false);
            this.myStatusStrip.PerformLayout();
            this.myMainContainer.ResumeLayout(false);
            this.myMainContainer.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region Attributes

        /// <summary>
        /// Description labels are `CProToolStripStatusLabel` controls whose caption comes from
        /// their `LocKey`; the value labels further down are plain labels whose text is set in
        /// code.
        /// </summary>
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProToolStripStatusLabel myAnchorXDescriptionLbl;

        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProToolStripStatusLabel myAnchorYDescriptionLbl;

        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProToolStripStatusLabel myCursorXDescriptionLbl;

        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProToolStripStatusLabel myCursorYDescriptionLbl;

        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProToolStripStatusLabel myLengthDescriptionLbl;

        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProToolStripStatusLabel myLengthXDescriptionLbl;

        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProToolStripStatusLabel myLengthYDescriptionLbl;

        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProToolStripStatusLabel myAngleDescriptionLbl;

        private System.Windows.Forms.ToolStripStatusLabel myAnchorXLbl;

        private System.Windows.Forms.ToolStripStatusLabel myAnchorYLbl;

        private System.Windows.Forms.ToolStripStatusLabel myCursorXLbl;

        private System.Windows.Forms.ToolStripStatusLabel myCursorYLbl;

        private System.Windows.Forms.ToolStripStatusLabel myLengthLbl;
  
        private System.Windows.Forms.ToolStripStatusLabel myLengthXLbl;

        private System.Windows.Forms.ToolStripStatusLabel myLengthYLbl;

        private System.Windows.Forms.ToolStripStatusLabel myAngleLbl;

        /// <summary>
        /// Shows the text passed to `SetAnchorPointCoords`; it is hidden together with the
        /// coordinates when the 3D document is last.
        /// </summary>
        private System.Windows.Forms.ToolStripStatusLabel mySelectedLbl;

        #endregion

        /// <summary>
        /// Created lazily by the `ViewBar` property and reused afterwards.
        /// </summary>
        private ViewBar myViewBar;

        /// <summary>The tool bar of the 2D view.</summary>
        public ViewBar ViewBar
        {
            get
            {
                // The first access needs `View2D` registered, since the bar wraps that window's
                // `Toolstrip`.
                if (myViewBar == null)
                    myViewBar = new ViewBar(ViewFrame2D.Toolstrip);
                return myViewBar;
            }
        }
    }
}
