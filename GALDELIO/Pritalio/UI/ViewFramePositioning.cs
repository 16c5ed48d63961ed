/*
 * Declares the child controls and private state of a dockable positioning panel, releases its
 * component container on disposal, and exposes a few flag properties. The control fields are typed
 * with the product's own control classes (group boxes, push buttons, labels, numeric boxes, combo
 * box), arranged by standard table layout panels. The flags are plain auto-properties with no side
 * effects, so setting them changes nothing else by itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Device;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Pritalio.Machines;
using TD.SandDock;

namespace GALDELIO.Pritalio.UI
{
	public partial class ViewFramePositioning : UserDockableWindow, ILocalizableForm
	{
		#region Fields

		/// <summary>
		/// Container for designer-managed components; Dispose releases it only when it is non-null.
		/// </summary>
		private IContainer components;
		/// <summary>
		/// From here to myEstimationLabel, each field references one child control of the panel:
		/// group boxes for actions, heads, operation, XY and Z positioning and tool info, with the
		/// buttons, coordinate and description labels, and step boxes inside them.
		/// </summary>
		private CProGroupBox myActionsGroup;
		private ControlPush myCameraButton;
		private CProGroupBox myHeadsGroup;
		private ControlPush myVacuumButton;
		private ControlPush mySpindleButton;
		private ControlPush myHeadUpDownButton;
		private CProGroupBox myOperateGroup;
		private ControlPush myProcessAllButton;
		private ControlPush myProcessStopButton;
		private CProComboBox myPhasesBox;
		private ControlPush myDispenserOrLaserButton;
		private ControlPush myMilDrillButton;
		private ControlPush myCleanDispenserButton;
		private ControlPush myProcessFollowingButton;
		private CProGroupBox myXYPositioning;
		private CProGroupBox myZPositioning;
		/// <summary>
		/// Table layout panels such as this one position the labels and buttons of a section in
		/// rows and columns rather than by absolute coordinates.
		/// </summary>
		private System.Windows.Forms.TableLayoutPanel mySectionToolInfoTlp;
		private CProLabel myToolNameLbl;
		private CProLabel myToolSpeedDescrLbl;
		private CProLabel myToolRpmDescrLbl;
		private CProLabel myToolPressDescrLbl;
		private CProLabel myToolTimeDescrLbl;
		private CProLabel myToolSpeedLbl;
		private CProLabel myToolRpmLbl;
		private CProLabel myToolPressLbl;
		private CProLabel myToolTimeLbl;
		private CProLabel myLaserGainLbl;
		private CProLabel myLaserGainDescrLbl;
		private CProLabel myLaserEnergyOffsetLbl;
		private CProLabel myLaserEnergyOffsetDescrLbl;
		private CProLabel myLaserPowerLbl;
		private CProLabel myLaserPowerDescrLbl;
		private CProGroupBox myToolInfoGroup;
		private System.Windows.Forms.TableLayoutPanel mySectionMainTlp;
		private System.Windows.Forms.TableLayoutPanel mySectionXYPosTlp;
		private System.Windows.Forms.TableLayoutPanel mySectionXYPosControlsTlp;
		private CProLabel myYCoord;
		private CProLabel myYLbl;
		private CProLabel myXLbl;
		/// <summary>
		/// Numeric box for the XY step size, paired with the four XY direction buttons that follow.
		/// </summary>
		private CProNumericUpDown myXYStepBox;
		private CProLabel myXCoord;
		private ControlPush myXYUpBtn;
		private ControlPush myXYLeftBtn;
		private ControlPush myXYRightBtn;
		private ControlPush myXYDownBtn;
		private ControlPush myHomeButton;
		private ControlPush myPauseButton;
		private ControlPush myZeroButton;
		private ControlPush myMouseMoveButton;
		private System.Windows.Forms.TableLayoutPanel mySectionZPosTlp;
		private CProNumericUpDown myZStepBox;
		private CProLabel myZLbl;
		private CProLabel myZCoord;
		private ControlPush myZUpBtn;
		private ControlPush myZDownBtn;
		private System.Windows.Forms.TableLayoutPanel mySectionSelectHeadTlp;
		private System.Windows.Forms.TableLayoutPanel mySectionHeadActionsTlp;
		private System.Windows.Forms.TableLayoutPanel mySectionOperateTlp;
		private CProLabel myToolZSpeedDescrLbl;
		private CProLabel myToolZSpeedLbl;
		private System.Windows.Forms.TableLayoutPanel mySectionMoveByMouseTlp;
		private ControlPush myAutoFocusButton;
		private CProLabel myDLState;
		private CProLabel myDLStateHeaderLbl;
		private CProLabel myMaxPenetrationDescrLbl;
		private CProLabel myZPenetrOffsetDescrLbl;
		private CProLabel myZPenetrOffsetLbl;
		private CProLabel myMaxPenetrationLbl;
		private ControlPush myCameraBrightMinus;
		private ControlPush myCameraBrightPlus;
		private ControlPush myZ2AxisBtn;
		private ControlPush myZ1AxisBtn;
		private CProLabel myZ1Lbl;
		private CProLabel myZ2Lbl;
		private CProLabel myZ1Coord;
		private CProLabel myZ2Coord;
		private CProButton myReAdjustToolButton;
		private CProLabel myEstimationLabel;

		/// <summary>
		/// From here on, the fields hold panel state rather than controls.
		/// </summary>
		private GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState myLastDepthLimiterState;
		private GALDELIO.Core.Utility.Point4D myPos;
		private bool myIsConnected;
		private int myLockStackCounter;
		private bool myIsLaserExistent;
		private bool myIsAdjustableToolLoaded;
		private bool myIsOperating;
		/// <summary>
		/// Sections values appear in three fields: this one, the available processing sections and
		/// the last active step group.
		/// </summary>
		private Sections myIsAllEnableChangesBlocked;
		private double myMaxZStep;
		private bool myPenDownAllowed;
		private bool mySpindleAllowed;
		private string myEstimationLabelTranslation;
		/// <summary>
		/// Stored as plain delegate fields of the generic EventHandler type, with position-carrying
		/// and id-carrying event args respectively, rather than as declared events.
		/// </summary>
		private EventHandler<GALDELIO.Core.UI.Common.Point4DEventArgs> myPositionChanged;
		private EventHandler<GALDELIO.Core.Utility.EventArgs.IdEventArgs> myProcessingSectionChanged;
		private bool myIsAllSectionsAvailabilityBlocked;
		private Sections myAvailableProcessingSections;
		private Sections myLastActiveStepGroup;
		private string myLocKey;
		/// <summary>
		/// Maps each length unit to one double coefficient; dictionary keys are unique, so a unit
		/// cannot have two coefficients.
		/// </summary>
		private Dictionary<GALDELIO.Core.Utility.LengthUnits, double> myUnitStepCoeffs;

		#endregion Fields

		#region Methods

		// Protected Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			// When disposing is false, the call comes from a finalizer and managed objects must
			// not be touched, so the container is released only on an explicit dispose; the null
			// check covers a container that was never created.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			// Runs on every path, so the base docking window always releases its own resources
			// even when the container was skipped.
			base.Dispose(disposing);
		}

		#endregion Methods

		#region panel states the machine logic sets
		/// <summary>Whether the view may scale itself to show the moving axes.</summary>
		public bool AllowAutoScaleView { get; set; }

		/// <summary>Whether a manual tool readjustment runs on this panel.</summary>
		public bool ReadjustmentMode { get; set; }

		/// <summary>Whether the panel shows that it waits for the dispenser to be dismounted.</summary>
		public bool WaitingForDispenserDismountingVisible { get; set; }

		/// <summary>Whether the request for a manual operation before machining is shown.</summary>
		public bool ManualOperationMessageVisible { get; private set; }

		/// <summary>Shows or hides the request for a manual operation before machining.</summary>
		public void ShowManualOperationMessage(bool theShow)
		{
			// The property's setter is private, so code outside the class can change this flag
			// only through this method.
			ManualOperationMessageVisible = theShow;
		}
		#endregion

		#region layers shown while centering
		/// <summary>
		/// Auto-property with a public getter and setter; it starts false and nothing in this class
		/// reads or changes it.
		/// </summary>
		public bool LayersVisible { get; set; }
		#endregion
	}
}
