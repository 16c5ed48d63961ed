/*
 * Builds the main window's dockable view frames, arranges them, keeps related views visible
 * together, and shows cursor, anchor and length readouts in the status strip. CreateViews fills
 * the inherited myViews table keyed by ViewType, and layoutViews places those windows into left,
 * bottom and center dock containers. The typed properties read entries back from that table with
 * `as` casts. onViewActivated reacts to view activations the user makes, records the last document
 * tab and the last CAM-dependent side view, and calls activateView to bring companion views
 * forward. myIsUserAction is cleared during those programmatic activations so they do not re-enter
 * the pairing logic.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Utility.Properties;
using GALDELIO.Core.UI;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.View3D;
using TD.SandDock;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Pritalio.OCC.Algo;

namespace GALDELIO.Pritalio.UI
{
	/// <summary>
	/// The class is not partial, so myViews, myViewMenuItems, myMainContainer, myStatusStrip and
	/// ActiveViewType come from the base frame. The properties below only read what CreateViews
	/// stored.
	/// </summary>
	sealed public class FormMainFrame : GALDELIO.Core.UI.FormMainFrame
	{
		#region properties

		/// <summary>
		/// 2D View window.
		/// </summary>
		public TabWindow ViewFrame2D
		{
			get
			{
				// Reads the CAM 2D tab made in CreateViews; the `as` cast yields null if that
				// entry is not a TabWindow.
				return myViews[ViewType.FrameCam] as TabWindow;
			}
		}
		/// <summary>
		/// 2D window in machine view
		/// </summary>
		public TabWindow ViewFrame2DMachine
		{
			get
			{
				return myViews[ViewType.FrameMachine] as TabWindow;
			}
		}
		/// <summary>
		/// 3D View window.
		/// </summary>
		public TabWindow ViewFrame3D
		{
			get
			{
				return myViews[ViewType.Frame3D] as TabWindow;
			}
		}
		/// <summary>
		/// Gets the View window.
		/// </summary>
		public DockableWindow ViewScene
		{
			get
			{
				return myViews[ViewType.Scene] as DockableWindow;
			}
		}

		/// <summary>
		/// CreateViews stores ViewFrameData only under FrameGeometry and FrameToolpath, so any
		/// other type gives null through the `as` cast.
		/// </summary>
		public ViewFrameData DataViewFrame(ViewType type)
		{
			return myViews[type] as ViewFrameData;
		}

		/// <summary>
		/// Message View window.
		/// </summary>
		public ViewFrameMessage MessageViewFrame
		{
			get
			{
				return myViews[ViewType.FrameMessage] as ViewFrameMessage;
			}
		}
		public ViewFrameProperty PropertyViewFrame
		{
			get
			{
				return myViews[ViewType.FrameProperty] as ViewFrameProperty;
			}
		}
		/// <summary>
		/// Layer View window.
		/// </summary>
		public ViewFrameLayer LayerViewFrame
		{
			get
			{
				return myViews[ViewType.LayerView] as ViewFrameLayer;
			}
		}
		public ViewFramePositioning PositioningViewFrame
		{
			get
			{
				return myViews[ViewType.FramePositioning] as ViewFramePositioning;
			}
		}
		public ViewFrameFaultMonitor FaultMonitorViewFrame
		{
			get
			{
				return myViews[ViewType.FrameFaultMonitor] as ViewFrameFaultMonitor;
			}
		}
		public ViewFrameCamera CameraViewFrame
		{
			get
			{
				return myViews[ViewType.FrameCamera] as ViewFrameCamera;
			}
		}
		/// <summary>
		/// Tool info View window.
		/// </summary>
		public ViewFrameTool ToolInfoViewFrame
		{
			get
			{
				return myViews[ViewType.FrameToolInfo] as ViewFrameTool;
			}
		}
		#endregion

		/// <summary>
		/// Cleared while activateView activates views in code, so onViewActivated drops those
		/// events instead of reacting to them a second time.
		/// </summary>
		bool myIsUserAction;
		/// <summary>
		/// Remembers which side view (LayerView, FrameGeometry or FrameToolpath) was last used with
		/// the CAM tab. Activating the CAM tab shows it again. It starts as LayerView.
		/// </summary>
		ViewType myLastCamViewDependentViewType;
		/// <summary>
		/// Remembers the last center document tab (FrameCam, FrameMachine or Frame3D). It stops the
		/// pairing from repeating when the same document is activated again, and it decides whether
		/// the status labels are visible.
		/// </summary>
		ViewType myLastTabbedDocumentViewType;
		/// <summary>
		/// Dock situation of the layer view when it was last seen; a change means the user moved or
		/// floated it.
		/// </summary>
		DockSituation myOldDocking;

		/// <summary>
		/// Description labels, whose texts are set in InitializeComponent; the plain
		/// ToolStripStatusLabels below hold the formatted values.
		/// </summary>
		CProToolStripStatusLabel myAnchorXDescriptionLbl;
		CProToolStripStatusLabel myAnchorYDescriptionLbl;
		CProToolStripStatusLabel myCursorXDescriptionLbl;
		CProToolStripStatusLabel myCursorYDescriptionLbl;
		CProToolStripStatusLabel myLengthDescriptionLbl;
		ToolStripStatusLabel myAnchorXLbl;
		ToolStripStatusLabel myAnchorYLbl;
		ToolStripStatusLabel myCursorXLbl;
		ToolStripStatusLabel myCursorYLbl;
		ToolStripStatusLabel myLengthLbl;

		#region FormMainFrame(OperationTracker theOperationTracker)
		/// <summary>
		/// Initializes a new instance of the FormMainFrame class.
		/// </summary>
		public FormMainFrame(GALDELIO.Core.UI.Common.OperationTracker theOperationTracker)
		{
			// Set before InitializeComponent so that activations are treated as user actions from
			// the start.
			myIsUserAction = true;
			myLastCamViewDependentViewType = ViewType.LayerView;

			// Creates the status labels; this must run before SetLength, which writes myLengthLbl.
			InitializeComponent();

			// Shows a zero length in the current user unit until a real measurement arrives.
			SetLength(0.0);

            this.Icon = global::GALDELIO.Core.UI.Common.CoreResources.Icons.CircuitPro_Logo;
			this.ShowIcon = true;
		}
		#endregion

		#region -------------------------- public methods ---------------------------

		#region SetAnchorPointCoords
		/// <summary>
		/// Both coordinates pass through getUserValueWithUnits. Update repaints the strip at once,
		/// so the readout follows each call without waiting for a later paint.
		/// </summary>
		public void SetAnchorPointCoords(double theX, double theY)
		{
			myAnchorXLbl.Text = getUserValueWithUnits(theX);
			myAnchorYLbl.Text = getUserValueWithUnits(theY);

			myStatusStrip.Update();
		}
		#endregion

		#region SetCursorCoords
		/// <summary>
		/// Same pattern as SetAnchorPointCoords, applied to the cursor labels.
		/// </summary>
		public void SetCursorCoords(double theX, double theY)
		{
			myCursorXLbl.Text = getUserValueWithUnits(theX);
			myCursorYLbl.Text = getUserValueWithUnits(theY);

			myStatusStrip.Update();
		}
		#endregion

		#region SetLength
		public void SetLength(double theX)
		{
			myLengthLbl.Text = getUserValueWithUnits(theX);

			myStatusStrip.Update();
		}
		#endregion

		#region getUserValueWithUnits
		/// <summary>
		/// Converts a length into the user's length unit and appends that unit's notation after a
		/// space. For example, if the converted value formats as 12.5 and the notation is mm, the
		/// label reads "12.5 mm".
		/// </summary>
		private string getUserValueWithUnits(double theValue)
		{
			var myUnit = UnitSystem.GetUnitNotation(UnitSystem.UserUnits.LengthUnit);
			var myConvertedValue = UnitSystem.ConvertToUserValue(theValue, MeasureType.Length);
			return DoubleTypeConverter.DoubleToString(myConvertedValue) + " " + myUnit;
		}
		#endregion

		#region CreateViews
		/// <summary>
		/// Each view is stored under its ViewType and named with that enum's name. Both CAM-style
		/// 2D tabs use ViewPort2D, but the machining tab wraps it in MachViewWindow. The 3D tab and
		/// the scene use ViewPort and ViewScene.
		/// </summary>
		override public void CreateViews()
		{
			myViews[ViewType.FrameCam] = new TabWindow(
				new GALDELIO.Core.UI.View3D.ViewWindow(
					new GALDELIO.Core.UI.View3D.ViewPort2D()
				), true
			);

			myViews[ViewType.FrameCam].Name = ViewType.FrameCam.ToString();

			myViews[ViewType.Frame3D] = new TabWindow(
				new GALDELIO.Core.UI.View3D.ViewWindow(
					new GALDELIO.Core.UI.View3D.ViewPort()
				), true
			);

			myViews[ViewType.Frame3D].Name = ViewType.Frame3D.ToString();

			myViews[ViewType.FrameMessage] = new ViewFrameMessage();
			myViews[ViewType.FrameMessage].Name = ViewType.FrameMessage.ToString();

			myViews[ViewType.LayerView] = new ViewFrameLayer();
			myViews[ViewType.LayerView].Name = ViewType.LayerView.ToString();

			myViews[ViewType.FrameGeometry] = new ViewFrameData();
			myViews[ViewType.FrameGeometry].Name = ViewType.FrameGeometry.ToString();

			myViews[ViewType.FrameToolpath] = new ViewFrameData();
			myViews[ViewType.FrameToolpath].Name = ViewType.FrameToolpath.ToString();

			myViews[ViewType.FrameProperty] = new ViewFrameProperty();
			myViews[ViewType.FrameProperty].Name = ViewType.FrameProperty.ToString();

			myViews[ViewType.Scene] = new DockableWindow(
				new GALDELIO.Core.UI.View3D.SceneWindow(
					new GALDELIO.Core.UI.View3D.ViewScene()
				)
			);
			myViews[ViewType.Scene].Name = ViewType.Scene.ToString();

			myViews[ViewType.FramePositioning] = new ViewFramePositioning();
			myViews[ViewType.FramePositioning].Name = ViewType.FramePositioning.ToString();

			myViews[ViewType.FrameFaultMonitor] = new ViewFrameFaultMonitor();
			myViews[ViewType.FrameFaultMonitor].Name = ViewType.FrameFaultMonitor.ToString();

			myViews[ViewType.FrameMachine] = new TabWindow(
				new MachViewWindow(
					new GALDELIO.Core.UI.View3D.ViewPort2D()
				), true
			);
			myViews[ViewType.FrameMachine].Name = ViewType.FrameMachine.ToString();

			myViews[ViewType.FrameCamera] = new ViewFrameCamera();
			myViews[ViewType.FrameCamera].Name = ViewType.FrameCamera.ToString();

            // Tool life
            myViews[ViewType.FrameToolInfo] = new ViewFrameTool();
            myViews[ViewType.FrameToolInfo].Name = ViewType.FrameToolInfo.ToString();

			// Assigning caption text
			myViews[ViewType.FrameCam].Text = "TAB_CAM_VIEW";
			myViews[ViewType.Frame3D].Text = "TAB_3D_VIEW";
			myViews[ViewType.FrameMessage].Text = "TAB_MESSAGES";
			myViews[ViewType.LayerView].Text = "TAB_LAYERS";
			myViews[ViewType.FrameGeometry].Text = "TAB_GEOMETRY";
			myViews[ViewType.FrameToolpath].Text = "TAB_TOOLPATH";
			myViews[ViewType.FrameProperty].Text = "TAB_PROPERTIES";
			myViews[ViewType.Scene].Text = "TAB_NAVIGATION";
			myViews[ViewType.FramePositioning].Text = "TAB_PROCESSING";
			myViews[ViewType.FrameFaultMonitor].Text = "TAB_FAULT_MONITOR";
			myViews[ViewType.FrameMachine].Text = "TAB_MACHINING_VIEW";
			myViews[ViewType.FrameCamera].Text = "TAB_CAMERA";
            myViews[ViewType.FrameToolInfo].Text = "TAB_TOOL";

			// Assigning guids
            myViews[ViewType.FrameCam].Guid = new Guid("f4a26cde-9da5-45b7-a786-8ebcc3729bf7");
			myViews[ViewType.FrameMachine].Guid = new Guid("7D6054BE-AFAC-4394-8100-AC1CA86E4C1B");
			myViews[ViewType.FrameToolpath].Guid = new Guid("4dbd3207-b4cc-416e-b31d-2619a4e577cb");

			// Baseline for onViewActivated's check that detects the layer view being redocked.
			myOldDocking = myViews[ViewType.LayerView].DockSituation;

			UpdateSandocToolTips(this);

			// The arrangement is built before the base class finishes its own view setup.
			layoutViews();

			base.CreateViews();
		}
		#endregion

		#region UpdateViewUnit
		/// <summary>
		/// Only the positioning view is refreshed when units change. The status labels take the new
		/// unit the next time they are set.
		/// </summary>
		public override void UpdateViewUnit()
		{
			// update the currently open positioning view.
			(this.GetView(ViewType.FramePositioning) as ViewFramePositioning).UpdateUnits();
		}
		#endregion

		#endregion

		#region -------------------------- private methods --------------------------

		#region updateStatusBar
		/// <summary>
		/// The coordinate and length readouts are shown for the CAM and machining tabs and hidden
		/// while the 3D tab was the last document activated.
		/// </summary>
		void updateStatusBar()
		{
			var show = (myLastTabbedDocumentViewType != ViewType.Frame3D);
			myAnchorXDescriptionLbl.Visible = show;
			myAnchorYDescriptionLbl.Visible = show;
			myCursorXDescriptionLbl.Visible = show;
			myCursorYDescriptionLbl.Visible = show;
			myLengthDescriptionLbl.Visible = show;
			myAnchorXLbl.Visible = show;
			myAnchorYLbl.Visible = show;
			myCursorXLbl.Visible = show;
			myCursorYLbl.Visible = show;
			myLengthLbl.Visible = show;
		}
		#endregion

		#region activateView
		/// <summary>
		/// Brings theViewToShowType forward and then re-activates theActiveViewType, so the view
		/// the user clicked keeps focus. Both types must have menu items, and the menu item of the
		/// view to show must be checked. The target must also be neither the active view nor
		/// already visible. The lock on myMainContainer serializes this with other code locking the
		/// same container.
		/// </summary>
		void activateView(ViewType theViewToShowType, ViewType theActiveViewType)
		{
			if (myViewMenuItems.ContainsKey(theViewToShowType) && myViewMenuItems.ContainsKey(theActiveViewType) && myViewMenuItems[theViewToShowType].Checked)
			{
				lock (myMainContainer)
				{
					if ((theViewToShowType != ActiveViewType) && !myViews[theViewToShowType].Visible)
					{
						myIsUserAction = false;
						myViews[theViewToShowType].Activate();
						myViews[theActiveViewType].Activate();
						myIsUserAction = true;
					}
				}
			}
		}
		#endregion

		#region onViewActivated
		/// <summary>
		/// Example: clicking the Geometry tab shows the CAM tab if it is hidden and its menu item
		/// is checked, then records Geometry. A later click on the CAM tab re-shows Geometry.
		/// </summary>
		override protected void onViewActivated(object theSender, DockControlEventArgs theArgs)
		{
			// Ignores activations raised by activateView.
			if (myIsUserAction == false)
			{
				return;
			}

			var myViewType = GetViewType(theArgs.DockControl);

			if (ActiveViewType == myViewType)
			{
				return;
			}

			// sanity check
			if (theArgs.DockControl.DockSituation == DockSituation.None)
			{
				return;
			}

			// this logic prevents from hiding parent views when user moves/floats a child view
			if (myOldDocking != theArgs.DockControl.DockSituation && theArgs.DockControl == myViews[ViewType.LayerView])
			{
				// When the layer view's docking changes, only the base handling runs and the
				// pairing below is skipped.
				base.onViewActivated(theSender, theArgs);
				myOldDocking = theArgs.DockControl.DockSituation;
				return;
			}
			myOldDocking = theArgs.DockControl.DockSituation;

			if (theArgs.DockControl == myViews[ViewType.FrameCam] && ViewType.FrameCam != myLastTabbedDocumentViewType)
			{
				// Re-shows whichever side view was last used with the CAM tab.
				activateView(myLastCamViewDependentViewType, ViewType.FrameCam);
				myLastTabbedDocumentViewType = ViewType.FrameCam;
			}
			else if (theArgs.DockControl == myViews[ViewType.LayerView])
			{
				activateView(ViewType.FrameCam, ViewType.LayerView);
				myLastCamViewDependentViewType = ViewType.LayerView;
				myLastTabbedDocumentViewType = ViewType.FrameCam;
			}
			else if (theArgs.DockControl == myViews[ViewType.FrameGeometry])
			{
				activateView(ViewType.FrameCam, ViewType.FrameGeometry);
				myLastCamViewDependentViewType = ViewType.FrameGeometry;
				myLastTabbedDocumentViewType = ViewType.FrameCam;
			}
			else if (theArgs.DockControl == myViews[ViewType.FrameToolpath])
			{
				// Toolpath only records itself; unlike layer and geometry, it does not pull the
				// CAM tab forward.
				myLastCamViewDependentViewType = ViewType.FrameToolpath;
			}
			else if (theArgs.DockControl == myViews[ViewType.FrameMachine] && ViewType.FrameMachine != myLastTabbedDocumentViewType)
			{
				// The machining tab brings both its positioning and camera companions forward.
				activateView(ViewType.FramePositioning, ViewType.FrameMachine);
				activateView(ViewType.FrameCamera, ViewType.FrameMachine);
				myLastTabbedDocumentViewType = ViewType.FrameMachine;
			}
			else if (theArgs.DockControl == myViews[ViewType.FramePositioning])
			{
				activateView(ViewType.FrameMachine, ViewType.FramePositioning);
				activateView(ViewType.FrameCamera, ViewType.FramePositioning);
				myLastTabbedDocumentViewType = ViewType.FrameMachine;
			}
			// A separate check rather than another else-if. It only records the 3D tab, which
			// updateStatusBar uses to hide the readouts.
			if (theArgs.DockControl == myViews[ViewType.Frame3D] && ViewType.Frame3D != myLastTabbedDocumentViewType)
			{
				myLastTabbedDocumentViewType = ViewType.Frame3D;
			}

			// Command availability is recomputed here only when no virtual access controller is
			// installed.
			if (GALDELIO.Core.UI.UILogicController.IsVirtualAccessControllerInstalled == false)
			{
				GALDELIO.Core.UI.UILogicController.CommandAvailabilityController.UpdateCommandAvailability();
			}

			// Runs after the tracking fields are updated, so visibility follows the tab just
			// recorded.
			updateStatusBar();

			base.onViewActivated(theSender, theArgs);
		}
		#endregion

		#region layoutViews
		/// <summary>
		/// Left edge: one group holds positioning, layers, geometry, toolpath and tool info, with
		/// LayerView selected. A second group below holds camera, navigation and properties, with
		/// Scene selected. The bottom edge holds messages and fault monitor, and the center holds
		/// the three document tabs with CAM selected.
		/// </summary>
		void layoutViews()
		{
			DockContainer myLeftEdge = createDockContainer(DockStyle.Left);
			myLeftEdge.ContentSize = 200;
			// Layout is suspended on each container while it is filled and resumed at the end.
			myLeftEdge.SuspendLayout();
			DockControl[] myFirstControlArray = new DockControl[] {
				myViews[ViewType.FramePositioning], 
				myViews[ViewType.LayerView], 
				myViews[ViewType.FrameGeometry], 
				myViews[ViewType.FrameToolpath], 
				myViews[ViewType.FrameToolInfo], 
			};
			DockControl[] mySecondControlArray = new DockControl[] {
				myViews[ViewType.FrameCamera], 
				myViews[ViewType.Scene], 
				myViews[ViewType.FrameProperty]
			};
            myLeftEdge.Controls.AddRange(myFirstControlArray);
			myLeftEdge.Controls.AddRange(mySecondControlArray);
			
			SizeF mySplitDivider = new SizeF(1, 1);
			myLeftEdge.LayoutSystem = new SplitLayoutSystem(mySplitDivider, Orientation.Horizontal,
				new LayoutSystemBase[] {
					new ControlLayoutSystem(mySplitDivider, myFirstControlArray, myViews[ViewType.LayerView]),
					new ControlLayoutSystem(mySplitDivider, mySecondControlArray, myViews[ViewType.Scene]),
				});

			DockContainer myBottomEdge = createDockContainer(DockStyle.Bottom);
			myBottomEdge.ContentSize = 200;
			myBottomEdge.SuspendLayout();
			myFirstControlArray = new DockControl[] { 
				myViews[ViewType.FrameMessage],
				myViews[ViewType.FrameFaultMonitor] 
			};
			myBottomEdge.Controls.AddRange(myFirstControlArray);
			myBottomEdge.LayoutSystem = new SplitLayoutSystem(mySplitDivider, Orientation.Horizontal,
				new LayoutSystemBase[] {
					new ControlLayoutSystem(mySplitDivider, myFirstControlArray, myViews[ViewType.FrameMessage]),
				});

			DockContainer myDocumentCenter = createDockContainer(DockStyle.Fill);
			myDocumentCenter.ContentSize = 200;
			myDocumentCenter.SuspendLayout();
			myFirstControlArray = new DockControl[] {
				myViews[ViewType.FrameCam], 
				myViews[ViewType.FrameMachine], 
				myViews[ViewType.Frame3D] 
			};
			myDocumentCenter.Controls.AddRange(myFirstControlArray);
			myDocumentCenter.LayoutSystem = new SplitLayoutSystem(mySplitDivider, Orientation.Horizontal,
				new LayoutSystemBase[] {
					new DocumentLayoutSystem(mySplitDivider, myFirstControlArray, myViews[ViewType.FrameCam]),
				});

			// Every view is closed once the arrangement is built, so none is open when layout
			// resumes.
			foreach (var v in this.myViews.Values)
			{
				v.Close();
			}

			myLeftEdge.ResumeLayout();
			myBottomEdge.ResumeLayout();
			myDocumentCenter.ResumeLayout();
		}
		#endregion

		#region getCustomViewLayouts
		/// <summary>
		/// Gets the custom layout information for this form.
		/// Custom forms can overwrite this method to implement
		/// additional layout information.
		/// </summary>
		/// <returns>A generic dictonary with layout information</returns>
		protected override IDictionary<ViewType, string> getCustomViewLayouts()
		{
			// Adds the fault monitor's column layout to the base entries only when a fault monitor
			// exists.
			IDictionary<ViewType, string> myCustomLayoutDictionary = base.getCustomViewLayouts();

			if (UILogicController.InstanceRP.FaultMonitor != null)
			{
				myCustomLayoutDictionary.Add(ViewType.FrameFaultMonitor, UILogicController.InstanceRP.FaultMonitor.GetColumnLayout());
			}

			return myCustomLayoutDictionary;
		}
		#endregion

		#region setCustomViewLayouts
		/// <summary>
		/// Sets the custom layouts for this form.
		/// Custom forms can overwrite this method to implement
		/// additional layout information.
		/// </summary>
		/// <param name="theLayouts">A generic dictionary with layout information</param>
		protected override void setCustomViewLayouts(IDictionary<ViewType, string> theLayouts)
		{
			// The base layouts are applied first. A null dictionary is accepted, and the fault
			// monitor columns are restored only when both the entry and the monitor exist.
			base.setCustomViewLayouts(theLayouts);

			if (theLayouts != null)
			{
				if (theLayouts.ContainsKey(ViewType.FrameFaultMonitor) &&
					UILogicController.InstanceRP.FaultMonitor!=null)
				{
					UILogicController.InstanceRP.FaultMonitor.SetColumnLayout(theLayouts[ViewType.FrameFaultMonitor]);
				}
			}
		}
		#endregion

		#region SetLayout
		/// <summary>
		/// After the saved layout is applied, the camera frame is opened or hidden to match the
		/// camera connection. This happens only while a machine controller exists and is connected;
		/// otherwise the layout's state stands.
		/// </summary>
		public override void SetLayout(string layout)
		{
			base.SetLayout(layout);
			MachineLogicController myMachControl = UILogicController.InstanceRP.MachineController;

			if (myMachControl != null && myMachControl.IsMachineConnected)
			{
				if (myMachControl.IsCameraConnected)
				{
					if (!CameraViewFrame.IsOpen)
					{
						CameraViewFrame.Open();
					}
				}
				else
				{
					CameraViewFrame.Hide();
				}

				myMachControl.UpdateMachineAndCameraMenus(true);
			}
		}
		#endregion

		#endregion

        /// <summary>
        /// Adds the labels in the order cursor X, cursor Y, anchor X, anchor Y, length. Each X and
        /// length description starts with a left margin of 10, and each Y value ends with a right
        /// margin of 10, which separates the groups. Value labels are bordered and sized 50 by 21.
        /// </summary>
        void InitializeComponent()
        {
            this.myAnchorXDescriptionLbl = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProToolStripStatusLabel();
            this.myAnchorYDescriptionLbl = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProToolStripStatusLabel();
            this.myCursorXDescriptionLbl = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProToolStripStatusLabel();
            this.myCursorYDescriptionLbl = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProToolStripStatusLabel();
            this.myLengthDescriptionLbl = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProToolStripStatusLabel();
            this.myAnchorXLbl = new System.Windows.Forms.ToolStripStatusLabel();
            this.myAnchorYLbl = new System.Windows.Forms.ToolStripStatusLabel();
            this.myCursorXLbl = new System.Windows.Forms.ToolStripStatusLabel();
            this.myCursorYLbl = new System.Windows.Forms.ToolStripStatusLabel();
            this.myLengthLbl = new System.Windows.Forms.ToolStripStatusLabel();
            this.myStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.myCursorXDescriptionLbl,
            this.myCursorXLbl,
            this.myCursorYDescriptionLbl,
            this.myCursorYLbl,
            this.myAnchorXDescriptionLbl,
            this.myAnchorXLbl,
            this.myAnchorYDescriptionLbl,
            this.myAnchorYLbl,
            this.myLengthDescriptionLbl,
            this.myLengthLbl});
            // 
            // myCursorXDescriptionLbl
            // 
            this.myCursorXDescriptionLbl.BackColor = System.Drawing.Color.Transparent;
            this.myCursorXDescriptionLbl.Margin = new System.Windows.Forms.Padding(10, 3, 0, 2);
            this.myCursorXDescriptionLbl.Text = "LBL_CURSOR_X";
            this.myCursorXDescriptionLbl.Name = "myCursorXDescriptionLbl";
            // 
            // myCursorXLbl
            // 
            this.myCursorXLbl.BackColor = System.Drawing.Color.Transparent;
            this.myCursorXLbl.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.myCursorXLbl.BorderStyle = System.Windows.Forms.Border3DStyle.Adjust;
            this.myCursorXLbl.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.myCursorXLbl.Margin = new System.Windows.Forms.Padding(2, 3, 0, 2);
            this.myCursorXLbl.Size = new System.Drawing.Size(50, 21);
            this.myCursorXLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // myCursorYDescriptionLbl
            // 
            this.myCursorYDescriptionLbl.BackColor = System.Drawing.Color.Transparent;
            this.myCursorYDescriptionLbl.Margin = new System.Windows.Forms.Padding(5, 3, 0, 2);
            this.myCursorYDescriptionLbl.Text = "LBL_Y";
            this.myCursorYDescriptionLbl.Name = "myCursorYDescriptionLbl";
            // 
            // myCursorYLbl
            // 
            this.myCursorYLbl.BackColor = System.Drawing.Color.Transparent;
            this.myCursorYLbl.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.myCursorYLbl.BorderStyle = System.Windows.Forms.Border3DStyle.Adjust;
            this.myCursorYLbl.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.myCursorYLbl.Margin = new System.Windows.Forms.Padding(2, 3, 10, 2);
            this.myCursorYLbl.Size = new System.Drawing.Size(50, 21);
            this.myCursorYLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // myAnchorXDescriptionLbl
            // 
            this.myAnchorXDescriptionLbl.BackColor = System.Drawing.Color.Transparent;
            this.myAnchorXDescriptionLbl.Margin = new System.Windows.Forms.Padding(10, 3, 0, 2);
            this.myAnchorXDescriptionLbl.Text = "LBL_ANCHOR_X";
            this.myAnchorXDescriptionLbl.Name = "myAnchorXDescriptionLbl";
            // 
            // myAnchorXLbl
            // 
            this.myAnchorXLbl.BackColor = System.Drawing.Color.Transparent;
            this.myAnchorXLbl.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.myAnchorXLbl.BorderStyle = System.Windows.Forms.Border3DStyle.Adjust;
            this.myAnchorXLbl.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.myAnchorXLbl.Margin = new System.Windows.Forms.Padding(2, 3, 0, 2);
            this.myAnchorXLbl.Size = new System.Drawing.Size(50, 21);
            this.myAnchorXLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // myAnchorYDescriptionLbl
            // 
            this.myAnchorYDescriptionLbl.BackColor = System.Drawing.Color.Transparent;
            this.myAnchorYDescriptionLbl.Margin = new System.Windows.Forms.Padding(5, 3, 0, 2);
            this.myAnchorYDescriptionLbl.Text = "LBL_Y";
            this.myAnchorYDescriptionLbl.Name = "myAnchorYDescriptionLbl";
            // 
            // myAnchorYLbl
            // 
            this.myAnchorYLbl.BackColor = System.Drawing.Color.Transparent;
            this.myAnchorYLbl.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.myAnchorYLbl.BorderStyle = System.Windows.Forms.Border3DStyle.Adjust;
            this.myAnchorYLbl.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.myAnchorYLbl.Margin = new System.Windows.Forms.Padding(2, 3, 10, 2);
            this.myAnchorYLbl.Size = new System.Drawing.Size(50, 21);
            this.myAnchorYLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // myLengthDescriptionLbl
            // 
            this.myLengthDescriptionLbl.BackColor = System.Drawing.Color.Transparent;
            this.myLengthDescriptionLbl.Margin = new System.Windows.Forms.Padding(10, 3, 0, 2);
            this.myLengthDescriptionLbl.Text = "LBL_MEASURE_LENGHT";
            this.myLengthDescriptionLbl.Name = "myLengthDescriptionLbl";
            // 
            // myLengthLbl
            // 
            this.myLengthLbl.BackColor = System.Drawing.Color.Transparent;
            this.myLengthLbl.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.myLengthLbl.BorderStyle = System.Windows.Forms.Border3DStyle.Adjust;
            this.myLengthLbl.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.myLengthLbl.Margin = new System.Windows.Forms.Padding(2, 3, 0, 2);
            this.myLengthLbl.Size = new System.Drawing.Size(50, 21);
            this.myLengthLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        }
    }
}
