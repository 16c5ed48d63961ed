/*
 * Shows and edits one beam's power check points, which are held in a PowerWatchCtrlr, and the
 * schedule for running the check. The constructor hooks the controller's list-update and info
 * events and the beam's measurement event, and ReleaseInstance unhooks them when Dispose(true)
 * runs. A list update from the controller flows through UpdateMeasurementPointsListView into
 * ShowMeasurementPoints, which moves the work to the UI thread when needed. Add and Remove change
 * the controller's CheckPoints directly and then save them. The Check button and the next-start
 * check box only raise events for outside listeners. GetSchedulingInfo and SetSchedulingInfo move
 * schedule state between the controls and a SchedulingInfo.
 */
#define DEBUG

using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;


using Infrastructure;
using GALDELIO.Core.Utility;
using Laser;
using GALDELIO.Core.UI.Common.CoreResources.Forms;

namespace NorbeMex
{
	/// <summary>
	/// Dialog for one beam's power check. Check points live in the controller; this form only shows
	/// them, edits them and reports user actions through its events.
	/// </summary>
	public class PowerWatchDlg : CProBaseForm
	{
		/// <summary>
		/// Raised by the closer button before the form hides itself. The argument is this dialog,
		/// so one handler can serve several dialogs.
		/// </summary>
		public event DlgDelegate EvClosing;

		/// <summary>
		/// Raised with no arguments when Check is clicked. This form takes no measurement itself.
		/// </summary>
		public event DeviceDelegates.SimpleEventDelegate EvCheck;

		/// <summary>
		/// Raised when the next-start check box changes. The sender passed on is the form, not the
		/// check box.
		/// </summary>
		public event EventHandler<EventArgs> OnCheckBoxNextStart_CheckedChanged;

		#region members

		/// <summary>
		/// Supplies the role name used for the title and the measurement event that fills the power
		/// field.
		/// </summary>
		private IBeamIO m_pBeam;
		private PowerWatchCtrlr m_pCtrlr;
		private IPowermapBuilder m_pPMBuilder;
		private IPowerSensorExternal m_pPSExt;

		/// <summary>
		/// InitializeComponent never assigns this, so it stays null and ReleaseInstance skips
		/// disposing it.
		/// </summary>
		private System.ComponentModel.Container components;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox textBoxStatus;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox groupBox1;
		private System.Windows.Forms.ListView listViewMeasurementPoints;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton buttonRemove;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton buttonCheck;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton buttonAdd;
		private System.Windows.Forms.Panel panel1;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel labelFrequency;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel labelPower;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel labelTolerance;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown numUpDownFrequency;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown numUpDownPower;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown numUpDownTolerance;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox textBoxCheckResult;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel labelResultState;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMeasurePoints;
		private System.Windows.Forms.DateTimePicker dateTimePickerDate;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton radioButtonEveryMonth;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton radioButtonEveryWeek;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton radioButtonEveryHour;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton radioButtonNever;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox checkBoxNextStart;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
		private System.Windows.Forms.DateTimePicker dateTimePickerTime;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton radioButtonEveryDay;

		#endregion members

		/// <summary>
		/// The event hookups made here last until Dispose calls ReleaseInstance. Closing only hides
		/// the form, so a hidden dialog still receives controller and beam events.
		/// </summary>
		public PowerWatchDlg(PowerWatchCtrlr pCtrlr, IBeamIO pBeam) 
		{
			object[] param;
			string strBeam = string.Empty;
			bool bSucceeded = false;

			try 
			{
				if(null == pBeam)
				{
					// The DEBUG define at the top of this file keeps these asserts active. After
					// an assert the constructor still continues with the null reference.
					Debug.Assert(false, "PowerWatchDlg: No valid beam object!");
				}

				if(null == pCtrlr)
				{
					Debug.Assert(false, "PowerWatchDlg: No valid controller object!");
				}

				m_pCtrlr = pCtrlr;
				m_pBeam = pBeam;

				// The "as" cast yields null when the beam does not offer this interface.
				this.m_pPMBuilder = this.m_pBeam.GetInterface(typeof(IPowermapBuilder)) as IPowermapBuilder;

				// If the external power sensor was selected then get the correct 
				// interface for more information than the normal interface provide.
				this.m_pPSExt = null;
				if (null != this.m_pBeam.PowerSensor) 
				{
					this.m_pPSExt = this.m_pBeam.PowerSensor.GetInterface(typeof(IPowerSensorExternal)) as IPowerSensorExternal;
				}

				// Lets the controller make the form rebuild its list view from the current
				// CheckPoints.
				m_pCtrlr.EvUpdateMeasurementPointsListView += new DeviceDelegates.SimpleEventDelegate(
					this.UpdateMeasurementPointsListView);

				// Info messages from the controller go to the read-only status line.
				m_pCtrlr.EvInfo += new DeviceDelegates.SimpleInfo(OnPowerWatchCtrlrInfo);

				// We need to create the controls before, because they can already been 
				// accessed from other parts of the program !!!!
				this.InitializeComponent();

				// The columns are frequency, power, tolerance, result.
				// UpdateMeasurementPointsListView writes subitems in this order, and the selection
				// handler reads SubItems[1] to [3] by position, so all three places must change
				// together.
				this.listViewMeasurementPoints.Columns.Add(TranslationController.tr(
					"LBL_FREQUENCY_KHZ", this)); 
				this.listViewMeasurementPoints.Columns.Add(TranslationController.tr(
					"LBL_POWER_W", this));
				this.listViewMeasurementPoints.Columns.Add(TranslationController.tr(
					"LBL_TOLERANCE_PERC", this));
				this.listViewMeasurementPoints.Columns.Add(TranslationController.tr(
					"LBL_RESULT", this));

				foreach (ColumnHeader c in this.listViewMeasurementPoints.Columns)
				{
					// A width of -2 sizes each column to fit its header text, or its content when
					// that is wider.
					c.Width = -2;
				}

				// Each reported measurement may overwrite the power edit field; see
				// OnPowerMeasurementReady.
				m_pBeam.EvPowerMeasurementReady += new Laser.IBeam.PowerMeasurementDelegate(
					this.OnPowerMeasurementReady);

				strBeam = string.Empty;
				// This takes "PU" plus the next character. For example, role "BeamPU2" gives
				// "PU2". The role name needs at least one character after "PU".
				int iPos = m_pBeam.RoleName.IndexOf("PU");
				if (iPos >= 0)
					strBeam = m_pBeam.RoleName.Substring(iPos, 3);
				// With no "PU" in the role name, the whole name is the title argument. For
				// example, role "Beam" gives a title formatted with "Beam", while "BeamPU2" gives
				// one formatted with "PU2".
				if (string.IsNullOrEmpty(strBeam))
				{
					param = new object[1];
					param[0] = m_pBeam.RoleName;
					this.Text = TranslationController.format("MSG_POWERWATCH_DLG", this, param);
				}
				else
				{
					param = new object[1];
					param[0] = strBeam;
					this.Text = TranslationController.format("MSG_POWERWATCH_DLG", this, param);
				}
				bSucceeded = true;
			}
			finally
			{
				// Any exception above leaves bSucceeded false. The base form is then disposed
				// before the exception propagates, and ReleaseInstance is not run.
				if (!bSucceeded)
				{
					base.Dispose(true);
				}
			}

			return;
		} // PowerWatchDlg

		/// <summary>
		/// Only Dispose(true) calls this. After it runs, the form gets no further controller or
		/// beam events.
		/// </summary>
		private void ReleaseInstance()
		{
			// Unsubscribing with a new delegate instance works because delegates compare equal
			// when their target and method match.
			m_pBeam.EvPowerMeasurementReady -= new Laser.IBeam.PowerMeasurementDelegate(
				this.OnPowerMeasurementReady);


			m_pCtrlr.EvUpdateMeasurementPointsListView -= new DeviceDelegates.SimpleEventDelegate(
				this.UpdateMeasurementPointsListView);

			m_pCtrlr.EvInfo -= new DeviceDelegates.SimpleInfo(OnPowerWatchCtrlrInfo);

			if (components != null) 
			{
				components.Dispose();
			}
			
			return;
		} // ReleaseInstance

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.labelTolerance = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
			this.labelPower = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
			this.labelFrequency = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
			this.labelResultState = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
			this.textBoxCheckResult = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox();
			this.tableLayoutPanelMeasurePoints = new System.Windows.Forms.TableLayoutPanel();
			this.numUpDownFrequency = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
			this.numUpDownPower = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
			this.numUpDownTolerance = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.dateTimePickerTime = new System.Windows.Forms.DateTimePicker();
			this.dateTimePickerDate = new System.Windows.Forms.DateTimePicker();
			this.checkBoxNextStart = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.buttonAdd = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
			this.buttonRemove = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
			this.buttonCheck = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
			this.groupBox1 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox();
			this.radioButtonEveryMonth = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton();
			this.radioButtonNever = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton();
			this.radioButtonEveryHour = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton();
			this.radioButtonEveryDay = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton();
			this.radioButtonEveryWeek = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton();
			this.listViewMeasurementPoints = new System.Windows.Forms.ListView();
			this.textBoxStatus = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox();
			this.myBaseMainPanel.SuspendLayout();
			this.tableLayoutPanelMeasurePoints.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numUpDownFrequency)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numUpDownPower)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numUpDownTolerance)).BeginInit();
			this.tableLayoutPanel2.SuspendLayout();
			this.panel1.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// myBaseMainPanel
			// 
			this.myBaseMainPanel.Controls.Add(this.textBoxStatus);
			this.myBaseMainPanel.Controls.Add(this.listViewMeasurementPoints);
			this.myBaseMainPanel.Controls.Add(this.tableLayoutPanel2);
			this.myBaseMainPanel.Controls.Add(this.tableLayoutPanelMeasurePoints);
			this.myBaseMainPanel.Dock = System.Windows.Forms.DockStyle.None;
			this.myBaseMainPanel.Location = new System.Drawing.Point(10, 34);
			this.myBaseMainPanel.Size = new System.Drawing.Size(577, 554);
			// 
			// labelTolerance
			// 
			this.labelTolerance.AutoSize = true;
			this.labelTolerance.BackColor = System.Drawing.Color.Transparent;
			this.labelTolerance.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelTolerance.Font = new System.Drawing.Font("Tahoma", 9F);
			this.labelTolerance.ForeColor = System.Drawing.Color.Black;
			this.labelTolerance.IsLocalizable = true;
			this.labelTolerance.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Undefined;
			this.labelTolerance.Location = new System.Drawing.Point(285, 4);
			this.labelTolerance.LocKey = "LBL_TOLERANCE_PERC";
			this.labelTolerance.Name = "labelTolerance";
			this.labelTolerance.Size = new System.Drawing.Size(135, 24);
			this.labelTolerance.TabIndex = 7;
			this.labelTolerance.Text = "LBL_TOLERANCE_PERC";
			this.labelTolerance.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.labelTolerance.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.labelTolerance.UseScrollBar = false;
			this.labelTolerance.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Label;
			// 
			// labelPower
			// 
			this.labelPower.AutoSize = true;
			this.labelPower.BackColor = System.Drawing.Color.Transparent;
			this.labelPower.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelPower.Font = new System.Drawing.Font("Tahoma", 9F);
			this.labelPower.ForeColor = System.Drawing.Color.Black;
			this.labelPower.IsLocalizable = true;
			this.labelPower.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Undefined;
			this.labelPower.Location = new System.Drawing.Point(144, 4);
			this.labelPower.LocKey = "LBL_POWER_W";
			this.labelPower.Name = "labelPower";
			this.labelPower.Size = new System.Drawing.Size(135, 24);
			this.labelPower.TabIndex = 6;
			this.labelPower.Text = "LBL_POWER_W";
			this.labelPower.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.labelPower.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.labelPower.UseScrollBar = false;
			this.labelPower.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Label;
			// 
			// labelFrequency
			// 
			this.labelFrequency.AutoSize = true;
			this.labelFrequency.BackColor = System.Drawing.Color.Transparent;
			this.labelFrequency.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelFrequency.Font = new System.Drawing.Font("Tahoma", 9F);
			this.labelFrequency.ForeColor = System.Drawing.Color.Black;
			this.labelFrequency.IsLocalizable = true;
			this.labelFrequency.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Undefined;
			this.labelFrequency.Location = new System.Drawing.Point(3, 4);
			this.labelFrequency.LocKey = "LBL_FREQUENCY_KHZ";
			this.labelFrequency.Name = "labelFrequency";
			this.labelFrequency.Size = new System.Drawing.Size(135, 24);
			this.labelFrequency.TabIndex = 4;
			this.labelFrequency.Text = "LBL_FREQUENCY_KHZ";
			this.labelFrequency.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.labelFrequency.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.labelFrequency.UseScrollBar = false;
			this.labelFrequency.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Label;
			// 
			// labelResultState
			// 
			this.labelResultState.AutoSize = true;
			this.labelResultState.BackColor = System.Drawing.Color.Transparent;
			this.labelResultState.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelResultState.Font = new System.Drawing.Font("Tahoma", 9F);
			this.labelResultState.ForeColor = System.Drawing.Color.Black;
			this.labelResultState.IsLocalizable = true;
			this.labelResultState.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Undefined;
			this.labelResultState.Location = new System.Drawing.Point(426, 4);
			this.labelResultState.LocKey = "LBL_RESULT";
			this.labelResultState.Name = "labelResultState";
			this.labelResultState.Size = new System.Drawing.Size(137, 24);
			this.labelResultState.TabIndex = 16;
			this.labelResultState.Text = "LBL_RESULT";
			this.labelResultState.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.labelResultState.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.labelResultState.UseScrollBar = false;
			this.labelResultState.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Label;
			// 
			// textBoxCheckResult
			// 
			this.textBoxCheckResult.BackColor = System.Drawing.Color.White;
			this.textBoxCheckResult.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBoxCheckResult.Enabled = false;
			this.textBoxCheckResult.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.textBoxCheckResult.ForeColor = System.Drawing.Color.Black;
			this.textBoxCheckResult.Location = new System.Drawing.Point(426, 31);
			this.textBoxCheckResult.LocKey = "";
			this.textBoxCheckResult.Name = "textBoxCheckResult";
			this.textBoxCheckResult.Size = new System.Drawing.Size(137, 27);
			this.textBoxCheckResult.TabIndex = 17;
			// 
			// tableLayoutPanelMeasurePoints
			// 
			this.tableLayoutPanelMeasurePoints.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanelMeasurePoints.ColumnCount = 4;
			this.tableLayoutPanelMeasurePoints.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tableLayoutPanelMeasurePoints.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tableLayoutPanelMeasurePoints.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tableLayoutPanelMeasurePoints.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tableLayoutPanelMeasurePoints.Controls.Add(this.labelFrequency, 0, 1);
			this.tableLayoutPanelMeasurePoints.Controls.Add(this.textBoxCheckResult, 3, 2);
			this.tableLayoutPanelMeasurePoints.Controls.Add(this.labelTolerance, 2, 1);
			this.tableLayoutPanelMeasurePoints.Controls.Add(this.labelPower, 1, 1);
			this.tableLayoutPanelMeasurePoints.Controls.Add(this.labelResultState, 3, 1);
			this.tableLayoutPanelMeasurePoints.Controls.Add(this.numUpDownFrequency, 0, 2);
			this.tableLayoutPanelMeasurePoints.Controls.Add(this.numUpDownPower, 1, 2);
			this.tableLayoutPanelMeasurePoints.Controls.Add(this.numUpDownTolerance, 2, 2);
			this.tableLayoutPanelMeasurePoints.Location = new System.Drawing.Point(3, 337);
			this.tableLayoutPanelMeasurePoints.Name = "tableLayoutPanelMeasurePoints";
			this.tableLayoutPanelMeasurePoints.RowCount = 3;
			this.tableLayoutPanelMeasurePoints.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanelMeasurePoints.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
			this.tableLayoutPanelMeasurePoints.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
			this.tableLayoutPanelMeasurePoints.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanelMeasurePoints.Size = new System.Drawing.Size(566, 64);
			this.tableLayoutPanelMeasurePoints.TabIndex = 0;
			// 
			// numUpDownFrequency
			// 
			this.numUpDownFrequency.BackColor = System.Drawing.Color.White;
			this.numUpDownFrequency.Font = new System.Drawing.Font("Tahoma", 10.25F);
			this.numUpDownFrequency.ForeColor = System.Drawing.Color.Black;
			this.numUpDownFrequency.Increment = 1D;
			this.numUpDownFrequency.Location = new System.Drawing.Point(3, 31);
			this.numUpDownFrequency.Name = "numUpDownFrequency";
			this.numUpDownFrequency.Size = new System.Drawing.Size(120, 24);
			this.numUpDownFrequency.TabIndex = 18;
			this.numUpDownFrequency.UserValue = 0D;
			this.numUpDownFrequency.ValueChanged += new System.EventHandler(this.numUpDownFrequency_ValueChanged);
			// 
			// numUpDownPower
			// 
			this.numUpDownPower.BackColor = System.Drawing.Color.White;
			this.numUpDownPower.Font = new System.Drawing.Font("Tahoma", 10.25F);
			this.numUpDownPower.ForeColor = System.Drawing.Color.Black;
			this.numUpDownPower.Increment = 0.05D;
			this.numUpDownPower.Location = new System.Drawing.Point(144, 31);
			this.numUpDownPower.Name = "numUpDownPower";
			this.numUpDownPower.Size = new System.Drawing.Size(120, 24);
			this.numUpDownPower.TabIndex = 19;
			this.numUpDownPower.UserValue = 0D;
			this.numUpDownPower.ValueChanged += new System.EventHandler(this.numUpDownPower_ValueChanged);
			// 
			// numUpDownTolerance
			// 
			this.numUpDownTolerance.BackColor = System.Drawing.Color.White;
			this.numUpDownTolerance.Font = new System.Drawing.Font("Tahoma", 10.25F);
			this.numUpDownTolerance.ForeColor = System.Drawing.Color.Black;
			this.numUpDownTolerance.Increment = 1D;
			this.numUpDownTolerance.Location = new System.Drawing.Point(285, 31);
			this.numUpDownTolerance.Maximum = 100D;
			this.numUpDownTolerance.Minimum = 1D;
			this.numUpDownTolerance.Name = "numUpDownTolerance";
			this.numUpDownTolerance.Size = new System.Drawing.Size(120, 24);
			this.numUpDownTolerance.TabIndex = 20;
			this.numUpDownTolerance.UserValue = 10D;
			this.numUpDownTolerance.ValueChanged += new System.EventHandler(this.numUpDownTolerance_ValueChanged);
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel2.ColumnCount = 3;
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel2.Controls.Add(this.dateTimePickerTime, 2, 0);
			this.tableLayoutPanel2.Controls.Add(this.dateTimePickerDate, 1, 0);
			this.tableLayoutPanel2.Controls.Add(this.checkBoxNextStart, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.panel1, 2, 1);
			this.tableLayoutPanel2.Controls.Add(this.groupBox1, 1, 1);
			this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 407);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 3;
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel2.Size = new System.Drawing.Size(566, 144);
			this.tableLayoutPanel2.TabIndex = 10;
			// 
			// dateTimePickerTime
			// 
			this.dateTimePickerTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.dateTimePickerTime.Location = new System.Drawing.Point(349, 3);
			this.dateTimePickerTime.Name = "dateTimePickerTime";
			this.dateTimePickerTime.ShowUpDown = true;
			this.dateTimePickerTime.Size = new System.Drawing.Size(76, 20);
			this.dateTimePickerTime.TabIndex = 0;
			// 
			// dateTimePickerDate
			// 
			this.dateTimePickerDate.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.dateTimePickerDate.Location = new System.Drawing.Point(136, 3);
			this.dateTimePickerDate.Name = "dateTimePickerDate";
			this.dateTimePickerDate.Size = new System.Drawing.Size(207, 20);
			this.dateTimePickerDate.TabIndex = 1;
			// 
			// checkBoxNextStart
			// 
			this.checkBoxNextStart.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.checkBoxNextStart.AutoSize = true;
			this.checkBoxNextStart.BackColor = System.Drawing.Color.Transparent;
			this.checkBoxNextStart.ButtonCheckedColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
			this.checkBoxNextStart.ButtonContourColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
			this.checkBoxNextStart.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
			this.checkBoxNextStart.Font = new System.Drawing.Font("Tahoma", 9F);
			this.checkBoxNextStart.ForeColor = System.Drawing.Color.Black;
			this.checkBoxNextStart.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));
			this.checkBoxNextStart.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
			this.checkBoxNextStart.Location = new System.Drawing.Point(3, 4);
			this.checkBoxNextStart.LocKey = "LBL_NEXT_START";
			this.checkBoxNextStart.Name = "checkBoxNextStart";
			this.checkBoxNextStart.Size = new System.Drawing.Size(130, 21);
			this.checkBoxNextStart.TabIndex = 9;
			this.checkBoxNextStart.Text = "LBL_NEXT_START";
			this.checkBoxNextStart.UseVisualStyleBackColor = false;
			this.checkBoxNextStart.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Button;
			this.checkBoxNextStart.CheckedChanged += new System.EventHandler(this.checkBoxNextStart_CheckedChanged);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.buttonAdd);
			this.panel1.Controls.Add(this.buttonRemove);
			this.panel1.Controls.Add(this.buttonCheck);
			this.panel1.Location = new System.Drawing.Point(349, 29);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(254, 112);
			this.panel1.TabIndex = 11;
			// 
			// buttonAdd
			// 
			this.buttonAdd.BackColor = System.Drawing.Color.Transparent;
			this.buttonAdd.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
			this.buttonAdd.FillColor = System.Drawing.Color.White;
			this.buttonAdd.Font = new System.Drawing.Font("Tahoma", 9F);
			this.buttonAdd.ForeColor = System.Drawing.Color.Black;
			this.buttonAdd.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
			this.buttonAdd.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
			this.buttonAdd.IsLocalizable = true;
			this.buttonAdd.Location = new System.Drawing.Point(3, 12);
			this.buttonAdd.LocKey = "BTN_ADD";
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.PrimaryButton = false;
			this.buttonAdd.Size = new System.Drawing.Size(80, 23);
			this.buttonAdd.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Narrow;
			this.buttonAdd.TabIndex = 21;
			this.buttonAdd.Text = "BTN_ADD";
			this.buttonAdd.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.buttonAdd.UseVisualStyleBackColor = false;
			this.buttonAdd.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Button;
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
			// 
			// buttonRemove
			// 
			this.buttonRemove.BackColor = System.Drawing.Color.Transparent;
			this.buttonRemove.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
			this.buttonRemove.FillColor = System.Drawing.Color.White;
			this.buttonRemove.Font = new System.Drawing.Font("Tahoma", 9F);
			this.buttonRemove.ForeColor = System.Drawing.Color.Black;
			this.buttonRemove.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
			this.buttonRemove.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
			this.buttonRemove.IsLocalizable = true;
			this.buttonRemove.Location = new System.Drawing.Point(3, 41);
			this.buttonRemove.LocKey = "BTN_REMOVE";
			this.buttonRemove.Name = "buttonRemove";
			this.buttonRemove.PrimaryButton = false;
			this.buttonRemove.Size = new System.Drawing.Size(80, 23);
			this.buttonRemove.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Narrow;
			this.buttonRemove.TabIndex = 23;
			this.buttonRemove.Text = "BTN_REMOVE";
			this.buttonRemove.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.buttonRemove.UseVisualStyleBackColor = false;
			this.buttonRemove.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Button;
			this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
			// 
			// buttonCheck
			// 
			this.buttonCheck.BackColor = System.Drawing.Color.Transparent;
			this.buttonCheck.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
			this.buttonCheck.FillColor = System.Drawing.Color.White;
			this.buttonCheck.Font = new System.Drawing.Font("Tahoma", 9F);
			this.buttonCheck.ForeColor = System.Drawing.Color.Black;
			this.buttonCheck.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
			this.buttonCheck.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
			this.buttonCheck.IsLocalizable = true;
			this.buttonCheck.Location = new System.Drawing.Point(3, 70);
			this.buttonCheck.LocKey = "BTN_CHECK";
			this.buttonCheck.Name = "buttonCheck";
			this.buttonCheck.PrimaryButton = false;
			this.buttonCheck.Size = new System.Drawing.Size(80, 23);
			this.buttonCheck.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Narrow;
			this.buttonCheck.TabIndex = 22;
			this.buttonCheck.Text = "BTN_CHECK";
			this.buttonCheck.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.buttonCheck.UseVisualStyleBackColor = false;
			this.buttonCheck.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Button;
			this.buttonCheck.Click += new System.EventHandler(this.buttonCheck_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.BackColor = System.Drawing.Color.Transparent;
			this.groupBox1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
			this.groupBox1.Controls.Add(this.radioButtonEveryMonth);
			this.groupBox1.Controls.Add(this.radioButtonNever);
			this.groupBox1.Controls.Add(this.radioButtonEveryHour);
			this.groupBox1.Controls.Add(this.radioButtonEveryDay);
			this.groupBox1.Controls.Add(this.radioButtonEveryWeek);
			this.groupBox1.DisableColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
			this.groupBox1.Font = new System.Drawing.Font("Tahoma", 9F);
			this.groupBox1.ForeColor = System.Drawing.Color.Black;
			this.groupBox1.FrameColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
			this.groupBox1.IsLocalizable = true;
			this.groupBox1.Location = new System.Drawing.Point(136, 29);
			this.groupBox1.LocKey = "GR_REPEAT";
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(200, 109);
			this.groupBox1.TabIndex = 12;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "GR_REPEAT";
			this.groupBox1.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.GroupBox;
			// 
			// radioButtonEveryMonth
			// 
			this.radioButtonEveryMonth.AutoSize = true;
			this.radioButtonEveryMonth.BackColor = System.Drawing.Color.Transparent;
			this.radioButtonEveryMonth.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
			this.radioButtonEveryMonth.Font = new System.Drawing.Font("Tahoma", 9F);
			this.radioButtonEveryMonth.ForeColor = System.Drawing.Color.Black;
			this.radioButtonEveryMonth.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));
			this.radioButtonEveryMonth.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
			this.radioButtonEveryMonth.IsLocalizable = true;
			this.radioButtonEveryMonth.Location = new System.Drawing.Point(98, 45);
			this.radioButtonEveryMonth.LocKey = "RB_EVERY_MONTH";
			this.radioButtonEveryMonth.Name = "radioButtonEveryMonth";
			this.radioButtonEveryMonth.Size = new System.Drawing.Size(131, 20);
			this.radioButtonEveryMonth.TabIndex = 8;
			this.radioButtonEveryMonth.TabStop = true;
			this.radioButtonEveryMonth.Text = "RB_EVERY_MONTH";
			this.radioButtonEveryMonth.TextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.radioButtonEveryMonth.UseVisualStyleBackColor = false;
			this.radioButtonEveryMonth.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Radiobutton;
			// 
			// radioButtonNever
			// 
			this.radioButtonNever.AutoSize = true;
			this.radioButtonNever.BackColor = System.Drawing.Color.Transparent;
			this.radioButtonNever.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
			this.radioButtonNever.Font = new System.Drawing.Font("Tahoma", 9F);
			this.radioButtonNever.ForeColor = System.Drawing.Color.Black;
			this.radioButtonNever.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));
			this.radioButtonNever.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
			this.radioButtonNever.IsLocalizable = true;
			this.radioButtonNever.Location = new System.Drawing.Point(6, 19);
			this.radioButtonNever.LocKey = "RB_NEVER";
			this.radioButtonNever.Name = "radioButtonNever";
			this.radioButtonNever.Size = new System.Drawing.Size(84, 20);
			this.radioButtonNever.TabIndex = 4;
			this.radioButtonNever.TabStop = true;
			this.radioButtonNever.Text = "RB_NEVER";
			this.radioButtonNever.TextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.radioButtonNever.UseVisualStyleBackColor = false;
			this.radioButtonNever.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Radiobutton;
			// 
			// radioButtonEveryHour
			// 
			this.radioButtonEveryHour.AutoSize = true;
			this.radioButtonEveryHour.BackColor = System.Drawing.Color.Transparent;
			this.radioButtonEveryHour.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
			this.radioButtonEveryHour.Font = new System.Drawing.Font("Tahoma", 9F);
			this.radioButtonEveryHour.ForeColor = System.Drawing.Color.Black;
			this.radioButtonEveryHour.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));
			this.radioButtonEveryHour.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
			this.radioButtonEveryHour.IsLocalizable = true;
			this.radioButtonEveryHour.Location = new System.Drawing.Point(6, 45);
			this.radioButtonEveryHour.LocKey = "RB_EVERY_HOUR";
			this.radioButtonEveryHour.Name = "radioButtonEveryHour";
			this.radioButtonEveryHour.Size = new System.Drawing.Size(122, 20);
			this.radioButtonEveryHour.TabIndex = 5;
			this.radioButtonEveryHour.TabStop = true;
			this.radioButtonEveryHour.Text = "RB_EVERY_HOUR";
			this.radioButtonEveryHour.TextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.radioButtonEveryHour.UseVisualStyleBackColor = false;
			this.radioButtonEveryHour.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Radiobutton;
			// 
			// radioButtonEveryDay
			// 
			this.radioButtonEveryDay.AutoSize = true;
			this.radioButtonEveryDay.BackColor = System.Drawing.Color.Transparent;
			this.radioButtonEveryDay.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
			this.radioButtonEveryDay.Font = new System.Drawing.Font("Tahoma", 9F);
			this.radioButtonEveryDay.ForeColor = System.Drawing.Color.Black;
			this.radioButtonEveryDay.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));
			this.radioButtonEveryDay.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
			this.radioButtonEveryDay.IsLocalizable = true;
			this.radioButtonEveryDay.Location = new System.Drawing.Point(6, 71);
			this.radioButtonEveryDay.LocKey = "RB_EVERY_DAY";
			this.radioButtonEveryDay.Name = "radioButtonEveryDay";
			this.radioButtonEveryDay.Size = new System.Drawing.Size(112, 20);
			this.radioButtonEveryDay.TabIndex = 6;
			this.radioButtonEveryDay.TabStop = true;
			this.radioButtonEveryDay.Text = "RB_EVERY_DAY";
			this.radioButtonEveryDay.TextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.radioButtonEveryDay.UseVisualStyleBackColor = false;
			this.radioButtonEveryDay.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Radiobutton;
			// 
			// radioButtonEveryWeek
			// 
			this.radioButtonEveryWeek.AutoSize = true;
			this.radioButtonEveryWeek.BackColor = System.Drawing.Color.Transparent;
			this.radioButtonEveryWeek.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
			this.radioButtonEveryWeek.Font = new System.Drawing.Font("Tahoma", 9F);
			this.radioButtonEveryWeek.ForeColor = System.Drawing.Color.Black;
			this.radioButtonEveryWeek.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));
			this.radioButtonEveryWeek.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
			this.radioButtonEveryWeek.IsLocalizable = true;
			this.radioButtonEveryWeek.Location = new System.Drawing.Point(98, 19);
			this.radioButtonEveryWeek.LocKey = "RB_EVERY_WEEK";
			this.radioButtonEveryWeek.Name = "radioButtonEveryWeek";
			this.radioButtonEveryWeek.Size = new System.Drawing.Size(122, 20);
			this.radioButtonEveryWeek.TabIndex = 7;
			this.radioButtonEveryWeek.TabStop = true;
			this.radioButtonEveryWeek.Text = "RB_EVERY_WEEK";
			this.radioButtonEveryWeek.TextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.radioButtonEveryWeek.UseVisualStyleBackColor = false;
			this.radioButtonEveryWeek.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Radiobutton;
			// 
			// listViewMeasurementPoints
			// 
			this.listViewMeasurementPoints.BackColor = System.Drawing.Color.White;
			this.listViewMeasurementPoints.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.listViewMeasurementPoints.ForeColor = System.Drawing.Color.Black;
			this.listViewMeasurementPoints.GridLines = true;
			this.listViewMeasurementPoints.HideSelection = false;
			this.listViewMeasurementPoints.Location = new System.Drawing.Point(3, 9);
			this.listViewMeasurementPoints.MultiSelect = false;
			this.listViewMeasurementPoints.Name = "listViewMeasurementPoints";
			this.listViewMeasurementPoints.Size = new System.Drawing.Size(566, 291);
			this.listViewMeasurementPoints.TabIndex = 11;
			this.listViewMeasurementPoints.UseCompatibleStateImageBehavior = false;
			this.listViewMeasurementPoints.View = System.Windows.Forms.View.Details;
			this.listViewMeasurementPoints.SelectedIndexChanged += new System.EventHandler(this.listViewMeasurementPoints_SelectedIndexChanged);
			// 
			// textBoxStatus
			// 
			this.textBoxStatus.BackColor = System.Drawing.Color.White;
			this.textBoxStatus.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.textBoxStatus.ForeColor = System.Drawing.Color.Black;
			this.textBoxStatus.Location = new System.Drawing.Point(3, 306);
			this.textBoxStatus.LocKey = "";
			this.textBoxStatus.Name = "textBoxStatus";
			this.textBoxStatus.ReadOnly = true;
			this.textBoxStatus.Size = new System.Drawing.Size(566, 27);
			this.textBoxStatus.TabIndex = 12;
			// 
			// PowerWatchDlg
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.ClientSize = new System.Drawing.Size(630, 440);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(630, 440);
			this.Name = "PowerWatchDlg";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "MSG_POWERWATCH_DLG";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PowerWatchDlg_FormClosed);
			this.CloserPressed += new System.EventHandler<System.EventArgs>(this.PowerWatchDlg_CloserPressed);
			this.myBaseMainPanel.ResumeLayout(false);
			this.myBaseMainPanel.PerformLayout();
			this.tableLayoutPanelMeasurePoints.ResumeLayout(false);
			this.tableLayoutPanelMeasurePoints.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numUpDownFrequency)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numUpDownPower)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numUpDownTolerance)).EndInit();
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		#region delegats
		/// <summary>
		/// Signature of EvClosing. The argument is the dialog that is closing.
		/// </summary>
		public delegate void DlgDelegate(PowerWatchDlg pDlg);

		#endregion delegats

		#region events

		/// <summary>
		/// Each message replaces the status line. nCode is not shown.
		/// </summary>
		private void OnPowerWatchCtrlrInfo(string strInfo, int nCode)
		{
			this.textBoxStatus.Text = strInfo;
			return;
		} // OnPowerWatchCtrlrInfo    

		#endregion events

		#region data

		/// <summary>
		/// Current edit value. Add and Remove use it to build the PMCheckPoint they pass to the
		/// controller.
		/// </summary>
		private double Frequency_KHz
		{
            get { return (double)this.numUpDownFrequency.Value; }
		}

		private double Power_W
		{
			get { return (double)this.numUpDownPower.Value; }
		}

		private double Tolerance_percent
		{
			get { return (double)this.numUpDownTolerance.Value; }
		}

		#endregion data

		#region delegats

		/// <summary>
		/// This rebuilds the whole list from the controller's current check points, in the
		/// controller's order.
		/// </summary>
		private void UpdateMeasurementPointsListView()
		{
			ListViewItem item;
			PMCheckPoint ip = null;
            item = null;
			int nCount = this.m_pCtrlr.CheckPoints.Count;

			ListViewItem[] items = new ListViewItem[m_pCtrlr.CheckPoints.Count];
			int nIndex = 0;

			// Each check point becomes one row: frequency as the item text, then power, tolerance
			// and result as subitems.
			for (int i = 0; i < nCount; i++)
			{
				ip = this.m_pCtrlr.CheckPoints[i];

                // Values are written with the current culture, and the selection handler parses
                // them back with the same culture.
                item = new ListViewItem(ip.m_fFrequency.ToString());
                item.SubItems.Add(ip.m_fPower.ToString());
                item.SubItems.Add(ip.m_fTolerance.ToString());
                item.SubItems.Add(ip.m_strCheckResult);

                items[nIndex] = item;
				nIndex++;
			}
						
			// The items are built on the calling thread. ShowMeasurementPoints then moves the list
			// change onto the UI thread if needed.
			this.ShowMeasurementPoints(items);
		} // UpdateMeasurementPointsListView

		#endregion delegats

		#region OnClicked OnSelectionChanged

		/// <summary>
		/// The new point takes all four edit fields, including the result text. The list is redrawn
		/// and then saved. This method does no duplicate check of its own.
		/// </summary>
		private void buttonAdd_Click(object sender, EventArgs e)
		{
			this.m_pCtrlr.CheckPoints.Add(new PMCheckPoint(this.Frequency_KHz,
				this.Power_W, this.Tolerance_percent, this.textBoxCheckResult.Text));
			this.UpdateMeasurementPointsListView();
			this.m_pCtrlr.SaveCheckPoints();
			return;
		}

		private void buttonRemove_Click(object sender, EventArgs e)
		{
			// Removal goes by equality with a new point built from the edit fields. The fields
			// must still hold the values of the point to remove, as set when it was selected in
			// the list.
			this.m_pCtrlr.CheckPoints.Remove(new PMCheckPoint(this.Frequency_KHz,
				this.Power_W, this.Tolerance_percent, this.textBoxCheckResult.Text));
			this.m_pCtrlr.SaveCheckPoints();
			this.UpdateMeasurementPointsListView();
			return;
		}

		/// <summary>
		/// Only raises EvCheck. Nothing happens if no handler is attached.
		/// </summary>
		private void buttonCheck_Click(object sender, EventArgs e)
		{
			this.raise_EvCheck();
			return;
		}

		/// <summary>
		/// Fires both for user clicks and for SetSchedulingInfo changing Checked, so listeners also
		/// see changes made by code.
		/// </summary>
		private void checkBoxNextStart_CheckedChanged(object sender, EventArgs e)
		{
			this.raise_OnCheckBoxNextStart_CheckedChanged(this, e);
			return;
		}

		private void listViewMeasurementPoints_SelectedIndexChanged(object sender, EventArgs e)
		{
			ListViewItem item;
            item = null;
			ListView lv = null;

			lv = (ListView)sender;
			// Nothing is copied to the edit fields when the selection becomes empty.
			if (lv.SelectedItems.Count > 0)
			{
				item = lv.SelectedItems[0];

                // The row text came from ToString with the current culture, so Double.Parse reads
                // it back the same way. A cell that does not parse throws FormatException here.
                // Filling the fields is what lets Remove rebuild an equal point.
                this.numUpDownFrequency.Value = Double.Parse(item.Text);
                this.numUpDownPower.Value = Double.Parse(item.SubItems[1].Text);
                this.numUpDownTolerance.Value = Double.Parse(item.SubItems[2].Text);

                this.textBoxCheckResult.Text = item.SubItems[3].Text;
			}
			return;
		}

		#endregion OnClicked OnSelectionChanged

		#region data

		/// <summary>
		/// Builds a new SchedulingInfo on each call. Date and time come from two separate pickers
		/// and are stored separately, so any combining is up to the caller.
		/// </summary>
		public PowerWatchCtrlr.SchedulingInfo GetSchedulingInfo()
		{
			const bool bTRUE = true;
			PowerWatchCtrlr.SchedulingInfo sInfo = null;

			sInfo = new PowerWatchCtrlr.SchedulingInfo();

			sInfo.IsActive = this.checkBoxNextStart.Checked;
			sInfo.TargetDate = this.dateTimePickerDate.Value;
			sInfo.TargetTime = this.dateTimePickerTime.Value;

			// The radio buttons share one group, so at most one of these matches. If none is
			// checked, RepeatMode keeps the default of SchedulingInfo.
			if (bTRUE == this.radioButtonNever.Checked)
			{
				sInfo.RepeatMode = PowerWatchCtrlr.ScheduleRepeatMode.Never;
			}
			if (bTRUE == this.radioButtonEveryHour.Checked)
			{
				sInfo.RepeatMode = PowerWatchCtrlr.ScheduleRepeatMode.EveryHour;
			}
			if (bTRUE == this.radioButtonEveryDay.Checked)
			{
				sInfo.RepeatMode = PowerWatchCtrlr.ScheduleRepeatMode.EveryDay;
			}
			if (bTRUE == this.radioButtonEveryWeek.Checked)
			{
				sInfo.RepeatMode = PowerWatchCtrlr.ScheduleRepeatMode.EveryWeek;
			}
			if (bTRUE == this.radioButtonEveryMonth.Checked)
			{
				sInfo.RepeatMode = PowerWatchCtrlr.ScheduleRepeatMode.EveryMonth;
			}

			return sInfo;
		}

		/// <summary>
		/// Inverse of GetSchedulingInfo. Setting Checked on one radio button unchecks the others in
		/// the same group box.
		/// </summary>
		public void SetSchedulingInfo(PowerWatchCtrlr.SchedulingInfo theSchedulingInfo)
		{
			// A null argument leaves the scheduling controls unchanged.
			if (null == theSchedulingInfo)
			{
				return;
			}

			// If this changes the check state, it raises OnCheckBoxNextStart_CheckedChanged
			// through the CheckedChanged handler.
			this.checkBoxNextStart.Checked = theSchedulingInfo.IsActive;
			this.dateTimePickerDate.Value = theSchedulingInfo.TargetDate;
			this.dateTimePickerTime.Value = theSchedulingInfo.TargetTime;

			// A repeat mode outside these five leaves the radio buttons as they were.
			if (PowerWatchCtrlr.ScheduleRepeatMode.Never == theSchedulingInfo.RepeatMode)
			{
				this.radioButtonNever.Checked = true;
			}
			if (PowerWatchCtrlr.ScheduleRepeatMode.EveryHour == theSchedulingInfo.RepeatMode)
			{
				this.radioButtonEveryHour.Checked = true;
			}
			if (PowerWatchCtrlr.ScheduleRepeatMode.EveryDay == theSchedulingInfo.RepeatMode)
			{
				this.radioButtonEveryDay.Checked = true;
			}
			if (PowerWatchCtrlr.ScheduleRepeatMode.EveryWeek == theSchedulingInfo.RepeatMode)
			{
				this.radioButtonEveryWeek.Checked = true;
			}
			if (PowerWatchCtrlr.ScheduleRepeatMode.EveryMonth == theSchedulingInfo.RepeatMode)
			{
				this.radioButtonEveryMonth.Checked = true;
			}
			
			return;
		}

		/// <summary>
		/// Replaces the whole list content with the given rows. A null array leaves the list as it
		/// was.
		/// </summary>
		private void ShowMeasurementPoints(ListViewItem[] theListViewItems)
		{
			ListViewItem[] items = null;

			if (null == theListViewItems)
			{
				return;
			}

			// Calls from other threads are marshalled to the UI thread. Invoke blocks until the
			// list has been rebuilt there.
			if (this.InvokeRequired)
			{
				items = new ListViewItem[theListViewItems.Length];
				Array.Copy(theListViewItems, items, theListViewItems.Length);
				this.Invoke(new addListViewItemsDelegate(ShowMeasurementPoints), (object)items);
			}
			else
			{
				// BeginUpdate and EndUpdate stop the list from redrawing for each row while it is
				// cleared and refilled.
				this.listViewMeasurementPoints.BeginUpdate();

				this.listViewMeasurementPoints.Items.Clear();

				if (theListViewItems.Length >= 0)
				{
					this.listViewMeasurementPoints.Items.AddRange(theListViewItems);
				}

				this.listViewMeasurementPoints.EndUpdate();


				// The columns are re-fitted after every refill, because a width of -2 is measured
				// against the current content.
				foreach (ColumnHeader c in this.listViewMeasurementPoints.Columns)
				{
					c.Width = -2;
				}

			}	
			return;
		} // ShowMeasurementPoints

		/// <summary>
		/// Resets only the edit fields. The check point list and the schedule controls are left
		/// untouched.
		/// </summary>
		public void CleanUserInput()
		{
			this.numUpDownFrequency.Value = 0;
			this.numUpDownPower.Value = 0;
			// Tolerance resets to 1 rather than 0 because the control's Minimum is 1.
			this.numUpDownTolerance.Value = 1;
			this.textBoxCheckResult.Text = string.Empty;
			return;
		}  // CleanUserInput
		
		private delegate void addListViewItemsDelegate(ListViewItem[] theListViewItems);

		/// <summary>
		/// Raised by the beam for each power measurement. For example, ret 0 with fPower 2.35 puts
		/// 2.35 in the power field, and the next Add stores it.
		/// </summary>
		private void OnPowerMeasurementReady(Laser.IBeam pBeam,	double fPower, int ret)
		{
			// Only a measurement with ret 0 updates the power field. Any other result leaves the
			// previous value.
			if (ret == 0)
			{
				this.numUpDownPower.Value = fPower;
			}

			return;
		}

		#endregion data

		#region cleanup
		

		/// <summary>
		/// Listeners get EvClosing first. The form is then only hidden, so the same instance and
		/// its event hookups stay alive for reuse.
		/// </summary>
		private void PowerWatchDlg_CloserPressed(object sender, EventArgs e)
		{
			// Listeners run before the form hides, so they still see it visible and can read its
			// state.
			this.raise_EvClosing(this);
			// This Form will not closed, but stay invisible!
			this.Hide();
			return;
		}

		private void PowerWatchDlg_FormClosed(object sender, FormClosedEventArgs e)
		{
			return;
		}

		/// <summary>
		/// These value-change handlers do nothing. The edit values are read only when Add or Remove
		/// runs.
		/// </summary>
		private void numUpDownTolerance_ValueChanged(object sender, EventArgs e)
		{
			return;
		}

		private void numUpDownPower_ValueChanged(object sender, EventArgs e)
		{
			return;
		}

		private void numUpDownFrequency_ValueChanged(object sender, EventArgs e)
		{
			return;
		}
		#endregion data

		#region IDisposable Override
		
		/// <summary>
		/// ReleaseInstance runs inside try so the base form is still disposed if unhooking the
		/// events throws.
		/// </summary>
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
		{
			// Only the disposing path unhooks events, because during finalization the beam and
			// controller objects must not be touched.
			if (bDisposing) 
			{
				try
				{
					this.ReleaseInstance();
				}
				finally
				{
					base.Dispose(true);
				}
			} 
			else 
			{
				// The finalizer path skips ReleaseInstance and disposes only the base form.
				base.Dispose(false);
			}
		} // Dispose

		#endregion IDisposable Override

        #region protected触发事件

        /// <summary>
        /// The handler is copied to a local first, so an unsubscribe between the null test and the
        /// call cannot leave a null delegate to invoke.
        /// </summary>
        protected void raise_EvClosing(PowerWatchDlg value0)
        {
            PowerWatchDlg.DlgDelegate e = null;
            e = this.EvClosing;
            if (e != null)
            {
                e(value0);
            }
        }

        /// <summary>
        /// Same local-copy pattern as raise_EvClosing. The cast to object makes the null test a
        /// plain reference comparison.
        /// </summary>
        protected void raise_EvCheck()
        {
            DeviceDelegates.SimpleEventDelegate e = null;
            e = this.EvCheck;
            if ((object)e != null)
            {
                e();
            }
        }

        /// <summary>
        /// Same local-copy pattern. Both arguments are passed through unchanged to every
        /// subscriber.
        /// </summary>
        protected void raise_OnCheckBoxNextStart_CheckedChanged(object value0, EventArgs value1)
        {
            EventHandler<EventArgs> e = null;
            e = this.OnCheckBoxNextStart_CheckedChanged;
            if (e != null)
            {
                e(value0, value1);
            }
        }

        #endregion protected 触发事件
    } // class PowerWatchDlg
}
