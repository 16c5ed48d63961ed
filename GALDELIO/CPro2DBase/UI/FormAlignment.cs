/*
 * Drives an alignment form where the user picks a fiducial layer, sees the fiducial objects for
 * it, and switches between editing alignment parameters and a manual-centering view. Four
 * manual-centering buttons are mapped to operation values at construction, and a click raises
 * ManualCenteringOperationCalled with that value as an integer id. A change of layer raises
 * FiducialLayerChanged with the selected ID. The welding-mode and manual-centering-mode flags both
 * feed updateViewMode, which sets button visibility, input enablement and the message text. Each
 * flag's setter calls it, so the view always reflects both current flags.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using CoreResources = GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.Utility.UI;
using BaseDescriptorObject = GALDELIO.Core.OCC.Common.BaseDescriptorObject;


namespace GALDELIO.CPro2DBase.UI
{
	public partial class FormAlignment : OperationView
	{
		#region Definitions

		/// <summary>
		/// Filled once at construction; used both to turn a clicked button into its operation and
		/// to toggle the buttons' visibility as a group.
		/// </summary>
		private Dictionary<Button, OperationsForManualCentering> myManualCenteringOperations;
		/// <summary>
		/// One delegate instance, attached to all four mapped buttons.
		/// </summary>
		private EventHandler myManualCenteringButton_Clicked;

		#endregion

		#region Controls

		private IContainer components;
		private CProComboBox myFiducialsCombo;
		private TableLayoutPanel tableLayoutPanelAlignmentParams;
		private CProLabel labelSearchAreaLength;
		private CProLabel labelMinFidQual;
		private CProLabel labelDistanceDirect;
		private CProLabel labelMaxCentering;
		private CProLabel labelShowFidTime;
		private CProNumericUpDown numericUpDownAreaLength;
		private CProNumericUpDown numericUpDownMinQuality;
		private CProRadioButton radioButtonManualCenteringYes;
		private CProRadioButton radioButtonManualCenteringNo;
		private CProRadioButton radioButtonAskForAccNo;
		private CProRadioButton radioButtonAskForAccYes;
		private CProNumericUpDown numericUpDownDistanceDirect;
		private CProNumericUpDown numericUpDownMaxCenteringTries;
		private CProNumericUpDown numericUpDownShowFiducialTime;
		private FlowLayoutPanel flowLayoutPanel1;
		private CProLabel label2;
		private CProLabel label3;
		private FlowLayoutPanel flowLayoutPanel2;
		private FlowLayoutPanel flowLayoutPanel3;
		private CProRadioButton radioButtonStepAndRepeatFiducialsYes;
		private CProRadioButton radioButtonStepAndRepeatFiducialsNo;
		private CProLabel label4;
		private TableLayoutPanel tableLayoutPanel1;
		private CProButton myFindAndCenterBtn;
		private CProButton myAcceptPositionBtn;
		private CProButton myAbortBtn;
		private CProButton myRestartSpiralSearchButton;
		private CProTextBox myMessageTextBox;
		private CProLabel labelDiameterTolerance;
		private CProNumericUpDown numericUpDownDiameterTolerance;
		private ControlListBox myFiducialsLst;
		private CProGroupBox myGroupBox1;
		private CProLabel cProLabel1;
		private CProNumericUpDown cProNumericUpDownMinScore;

		#endregion

		#region Events

		public event EventHandler<IdEventArgs> ManualCenteringOperationCalled;

		public event EventHandler<IdEventArgs> FiducialLayerChanged;

		#endregion

		#region Construction & Finalization

		public FormAlignment()
			: this(false)
		{
		}

		public FormAlignment(Boolean theIsWeldingScenario)
		{
			InitializeComponent();

			// Must run before updateViewMode, which iterates the button map and would fail on a
			// null dictionary.
			initManualCenteringOperations();

			//Init View
			updateViewMode();

			// Set last so its setter hides the parameter table and group box and reruns
			// updateViewMode with the final flag; the parameterless constructor passes false.
			IsWeldingMode = theIsWeldingScenario;
		}

		#endregion

		#region Methods

		private void initManualCenteringOperations()
		{
			//Init Manual Test Layer Operations Callback
			myManualCenteringButton_Clicked = new EventHandler(ManualCenteringButton_Click);
			this.myManualCenteringOperations = new Dictionary<Button, OperationsForManualCentering>();
			this.myManualCenteringOperations.Add(this.myAbortBtn, OperationsForManualCentering.Abort);
			this.myManualCenteringOperations.Add(this.myAcceptPositionBtn, OperationsForManualCentering.AcceptPosition);
			this.myManualCenteringOperations.Add(this.myFindAndCenterBtn, OperationsForManualCentering.SearchAndCenter);
			this.myManualCenteringOperations.Add(this.myRestartSpiralSearchButton, OperationsForManualCentering.Retry);

			foreach (Button manualTestLayerButton in myManualCenteringOperations.Keys)
				manualTestLayerButton.Click += myManualCenteringButton_Clicked;
		}

		/// <summary>
		/// Example: clicking myAbortBtn raises the event with
		/// (Int32)OperationsForManualCentering.Abort; non-Button senders and unmapped buttons are
		/// ignored, and nothing happens if no handler is attached.
		/// </summary>
		private void ManualCenteringButton_Click(object sender, EventArgs e)
		{
			Button sendingButton = sender as Button;
			if (sendingButton == null || !myManualCenteringOperations.ContainsKey(sendingButton))
				return;
			if (ManualCenteringOperationCalled != null)
				ManualCenteringOperationCalled(this, new IdEventArgs((Int32)myManualCenteringOperations[sendingButton]));
		}

		/// <summary>
		/// Disable Controls based on current Machine Position Aquisition Mode
		/// </summary>
		private void updateViewMode()
		{
			// Calls from a worker thread are re-invoked on the UI thread, and the method returns
			// so the body runs only once.
			if (this.InvokeRequired)
			{
				this.Invoke(new ThreadSafeAccess.ParameterlessVoidFunctionDelegate(this.updateViewMode));
				return;
			}

			// All mapped buttons follow manual mode first; the two lines below then hide
			// search-and-center and restart again in welding mode, leaving only Abort and Accept
			// in welding manual centering.
			foreach (Button manualTestLayerButton in myManualCenteringOperations.Keys)
				manualTestLayerButton.Visible = myIsManualCenteringMode;
			this.myFindAndCenterBtn.Visible = myIsManualCenteringMode && !this.IsWeldingMode;
			this.myRestartSpiralSearchButton.Visible = myIsManualCenteringMode && !this.IsWeldingMode;

			// OK/Cancel and the manual-centering buttons are never visible at the same time.
			myOkBtn.Visible = !this.myIsManualCenteringMode;
			myCancelBtn.Visible = !myIsManualCenteringMode;

			//UserInput
			this.myFiducialsCombo.Enabled = !myIsManualCenteringMode;
			myFiducialsLst.Enabled = !myIsManualCenteringMode;
			this.radioButtonStepAndRepeatFiducialsNo.Enabled = !myIsManualCenteringMode;
			this.radioButtonStepAndRepeatFiducialsYes.Enabled = !myIsManualCenteringMode;

			// Outside manual mode the key stays PositionMessage6; inside it, welding mode selects
			// PositionMessageWelding, otherwise PositionMessage5.
			String messageKey = "PositionMessage6";
			if (myIsManualCenteringMode)
			{
				if (this.IsWeldingMode)
					messageKey = "PositionMessageWelding";
				else if (this.IsManualCenteringMode)
					messageKey = "PositionMessage5";
			}

			myMessageTextBox.Text = ResourceUtils.GetString(messageKey);
		}

		/// <summary>
		/// Clears both the layer combo and the object list; with a non-empty array the first
		/// element becomes the selection, with null or empty input both stay empty.
		/// </summary>
		public void InitializeFiducialLayers(Object[] theObjects)
		{
			this.myFiducialsCombo.Items.Clear();
			this.myFiducialsLst.Items.Clear();
			if (theObjects != null && theObjects.Length > 0)
			{
				this.myFiducialsCombo.Items.AddRange(theObjects);
				this.myFiducialsCombo.SelectedItem = theObjects[0];
			}
		}

		/// <summary>
		/// Selects the first BaseDescriptorObject whose ID matches; an unknown ID leaves the
		/// current selection unchanged.
		/// </summary>
		public void SetFiducialLayer(Int32 theDescriptorObjectID)
		{
			foreach (Object item in this.myFiducialsCombo.Items)
			{
				if (item is BaseDescriptorObject && (item as BaseDescriptorObject).ID == theDescriptorObjectID)
				{
					this.myFiducialsCombo.SelectedItem = item;
					return;
				}
			}
		}

		public void SetFiducialObjects(Object[] theObjects)
		{
			// Always marshals to the UI thread, so the form's handle must already exist when this
			// is called, even from the UI thread itself. No objects (null, as the operation hands in
			// "no fiducial sources") leave the list empty.
			this.Invoke(new Action(() => { myFiducialsLst.Items.Clear(); if (theObjects != null) myFiducialsLst.Items.AddRange(theObjects); }));
		}

		/// <summary>
		/// Returns -1 when nothing is selected or the selection is not a BaseDescriptorObject.
		/// </summary>
		public Int32 GetFiducialLayer()
		{
			if (this.myFiducialsCombo.SelectedItem != null && this.myFiducialsCombo.SelectedItem is BaseDescriptorObject)
				return (this.myFiducialsCombo.SelectedItem as BaseDescriptorObject).ID;
			return -1;
		}

		/// <summary>
		/// Items that are not BaseDescriptorObject are skipped, so the result can be shorter than
		/// the list; the capacity is just the item count.
		/// </summary>
		public IEnumerable<Int32> GetFiducialObjects()
		{
			List<Int32> list = new List<Int32>(this.myFiducialsLst.Items.Count);
			foreach (var item in this.myFiducialsLst.Items)
			{
				if (item is BaseDescriptorObject)
				{
					list.Add((item as BaseDescriptorObject).ID);
				}
			}
			return list;
		}

		/// <summary>
		/// Write-only toggle: true makes the minimum score editable and the minimum quality
		/// read-only, false the reverse, so exactly one of the two is enabled.
		/// </summary>
		public Boolean ShowScore
		{
			set
			{
				if(value)
				{
					cProNumericUpDownMinScore.Enabled = true;
					numericUpDownMinQuality.Enabled = false;
				}
				else
				{
					cProNumericUpDownMinScore.Enabled = false;
					numericUpDownMinQuality.Enabled = true;
				}
			}
		}
		#endregion

		#region Event Handling

		private void onFiducialLayerChanged(object sender, EventArgs e)
		{
			if (FiducialLayerChanged != null)
				FiducialLayerChanged(this, new IdEventArgs(GetFiducialLayer()));
		}

		#endregion

		#region OperationView overrides

		protected override void OnKeyPress(System.Windows.Forms.KeyPressEventArgs theArgs)
		{
			// Enter is swallowed here, so base key handling never sees it; other keys pass
			// through.
			if (theArgs.KeyChar != (char) Keys.Enter)
				base.OnKeyPress(theArgs);
		}
		#endregion

		#region Properties


		private Boolean m_IsWeldingMode = false;

		public Boolean IsWeldingMode
		{
			get { return this.m_IsWeldingMode; }
			set
			{
				this.tableLayoutPanelAlignmentParams.Visible = !value;
				// Stored before updateViewMode so that call reads the new welding flag.
				this.m_IsWeldingMode = value;
				updateViewMode();
				this.myGroupBox1.Visible = !value;


				// Same visibility rule as updateViewMode: both buttons show only in manual mode
				// outside welding.
				this.myFindAndCenterBtn.Visible = !value && this.IsManualCenteringMode;
				this.myRestartSpiralSearchButton.Visible = !value && this.IsManualCenteringMode;
				base.FindAndCenterVisible = value;
			}
		}

		private Boolean myIsManualCenteringMode = false;
		/// <summary>
		/// Every assignment refreshes the view, even when the value is unchanged.
		/// </summary>
		public Boolean IsManualCenteringMode { get { return this.myIsManualCenteringMode; } set { this.myIsManualCenteringMode = value; this.updateViewMode(); } }
		#endregion
	}
}
