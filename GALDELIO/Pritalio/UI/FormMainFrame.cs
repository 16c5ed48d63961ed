using System.Windows.Forms;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines;
using CoreResources = GALDELIO.Core.UI.Common.CoreResources;

namespace GALDELIO.Pritalio.UI
{
	public sealed class FormMainFrame
		: GALDELIO.CPro2DBase.UI.FormMainFrame
	{
		public FormMainFrame(OperationTracker theOperationTracker)
			: base(theOperationTracker)
		{
		}

		#region Properties

		/// <summary>
		/// Returns null when the stored view is not a ViewFramePositioning.
		/// </summary>
		public ViewFramePositioning PositioningViewFrame { get { return myViews[ViewType.PositioningViewFrame] as ViewFramePositioning; } }

		public ViewFrameTool ToolInfoViewFrame { get { return myViews[ViewType.ToolInfo] as ViewFrameTool; } }

		#endregion Properties

		#region Methods

		public override void CreateViews()
		{
			//
			// PosFrame
			//
			myViews[ViewType.PositioningViewFrame] = new ViewFramePositioning();
			myViews[ViewType.PositioningViewFrame].Name = ViewType.PositioningViewFrame.ToString();
			((ViewFramePositioning)myViews[ViewType.PositioningViewFrame]).LocKey = ViewType.PositioningViewFrame.ToString();
			//
			// ToolInfo
			//
			myViews[ViewType.ToolInfo] = new ViewFrameTool();
			myViews[ViewType.ToolInfo].Name = ViewType.ToolInfo.ToString();
			((ViewFrameTool)myViews[ViewType.ToolInfo]).LocKey = ViewType.ToolInfo.ToString();
			myViews[ViewType.ToolInfo].TabImage = CoreResources.Icons.Operate_Toolbox_V2.ToBitmap();
			// The machine-specific views are registered before the base views are created.
			base.CreateViews();
		}

		/// <summary>
		/// UpdateViewUnit
		/// </summary>
		public override void UpdateViewUnit()
		{
			((ViewFramePositioning)GetView(ViewType.PositioningViewFrame)).UpdateUnits();
		}

		/// <summary>
		/// Sets the layout.
		/// </summary>
		public override void SetLayout(string layout)
		{
			// The base layout is applied first, so the camera panel's open or hidden state below
			// overrides whatever the layout restored.
			base.SetLayout(layout);
			// The camera panel is only adjusted while a machine is connected; with no controller
			// or no connection the layout's own state stands.
			if (UILogicController.InstanceRP.MachineControllerPritalio != null && UILogicController.InstanceRP.MachineControllerPritalio.IsMachineConnected)
			{
				if (UILogicController.InstanceRP.MachineControllerPritalio.IsCameraConnected)
				{
					// Open is skipped when the panel is already open.
					if (!(CameraViewFrame.IsOpen))
						CameraViewFrame.Open();
				}
				else
					CameraViewFrame.Hide();
				// Machine and camera menus are refreshed after the panel state changes.
				UILogicController.InstanceRP.MachineControllerPritalio.UpdateMachineAndCameraMenus(true);
			}
		}

		/// <summary>
		/// Hands out the machining display that the logic controller made for this frame.
		/// </summary>
		public MachineViewDisplayer CreateMachiningDisplayCtrl()
		{
			return UILogicController.InstanceRP.MachiningDisplay;
		}

		/// <summary>
		/// Hands out the camera window of this frame.
		/// </summary>
		public ViewFrameCamera CreateVideoViewerCtrl()
		{
			return CameraViewFrame;
		}

		/// <summary>
		/// Runs the given handler once, when the frame has been shown (the automatic machine connection at start), unless
		/// the frame was closed meanwhile (the start's template dialog ended the program).
		/// </summary>
		public void RequestAutoConnect(System.EventHandler theHandler)
		{
			System.EventHandler aOnce = null;
			bool isClosed = false;
			FormClosed += (theSender, theArgs) => isClosed = true;
			aOnce = (theSender, theArgs) => { Shown -= aOnce; if (!isClosed) theHandler(theSender, theArgs); };
			Shown += aOnce;
		}

		/// <summary>
		/// The frame controls its view tabs itself.
		/// </summary>
		public FormMainFrame ViewTabsController
		{
			get { return this; }
		}

		/// <summary>
		/// Brings the first view tab, the 2D view, to the front.
		/// </summary>
		public void ActivateFirstTab()
		{
			if (ViewFrame2D != null)
				ViewFrame2D.Activate();
		}

		/// <summary>
		/// InitializeComponent
		/// </summary>
		private void InitializeComponent()
		{
		}

		#endregion Methods

		#region machine axis readouts in the status bar

		private ToolStripItem[] myAxisPanels;

		/// <summary>
		/// The machine's five axis readouts in the status bar (X, Y, Z and two further axes), added
		/// after the frame's own panels on first use.
		/// </summary>
		public ToolStripItem[] StatusBarPanel
		{
			get
			{
				if (myAxisPanels == null)
				{
					myAxisPanels = new ToolStripItem[] { new ToolStripStatusLabel(), new ToolStripStatusLabel(), new ToolStripStatusLabel(), new ToolStripStatusLabel(), new ToolStripStatusLabel() };
					myStatusStrip.Items.AddRange(myAxisPanels);
				}
				return myAxisPanels;
			}
		}

		#endregion

		#region pen state in the status bar
		/// <summary>The status bar: the frame holds its panels itself.</summary>
		public FormMainFrame StatusBar { get { return this; } }

		/// <summary>Whether the status bar shows the pen down.</summary>
		public bool IsPenDownShown { get; private set; }

		/// <summary>Sets the pen state the status bar shows.</summary>
		public void SetPenState(bool theIsDown)
		{
			IsPenDownShown = theIsDown;
		}
		#endregion
	}
}
