using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using System.Reflection;
using System.Resources;
using Laser;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Client;
using Infrastructure;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using State = GALDELIO.Core.Client.IContracts.Enumerations.State;


namespace NorbeMex
{
	public partial class RecalcPowermapDlg : CProBaseForm
	{
		private PowermapGraphicsCtrlr m_pGraphicsCtrlr = null;
		private double m_fOldFocusOffset = 0.0;
		private String m_strParam1Name;
		private String m_strParam2Name;
		private bool m_bEnableMeasurePower;

        public delegate void DlgDelegate(RecalcPowermapDlg pDlg);
		public event DlgDelegate EvClosing;
		public event DlgDelegate EvGetParamNames;
		public event DlgDelegate EvLoad;

        public delegate ValueType[] DlgGetNodesDelegate();
		public DlgGetNodesDelegate m_pGetNodesDelegate = null;
		public event DlgGetNodesDelegate EvGetNodes
		{ add { m_pGetNodesDelegate = value; } remove { m_pGetNodesDelegate -= value; m_pGetNodesDelegate = null; } }

		private IBeamIO m_pBeam = null;
		private RecalcPowermapCtrlr m_pCtrlr = null;
		private IPowermapBuilder m_pPMBuilder = null;
		private IPowerSensorExternal m_pPSExt = null;
		private static bool TESTMEASURE = false;

		GALDELIOThread m_MeasureThread = null;
		EventWaitHandle m_evStopThread;

		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.PictureBox pictureBoxLaserWarning;
		private CProTextBox textBoxStatus;
		private CProGroupBox groupBoxLaser;
		private CProCheckBox checkBoxLaser;
		private CProGroupBox groupBoxNodes;
		private CProLabel labelFrequency;
		private CProLabel labelOperatingPower;
		private CProLabel labelPower;
		private CProTextBox textBoxFrequency;
		private CProTextBox textBoxOperatingPower;
		private CProTextBox textBoxPower;
		private CProButton buttonAccept;
		private CProButton buttonShow;
		private System.Windows.Forms.ListView listViewNodes;
		private CProButton buttonAutoUpdate;
		private CProLabel labelFocusOffset;
		private CProLabel labelCurrentFocusOffset;
		private CProButton buttonUpdate;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
		
		//------------------------------------------------------------------------------------------
		
        public RecalcPowermapDlg(RecalcPowermapCtrlr pCtrlr, IBeamIO pBeam)
		{
			var bOk = false;
			
			try {
				if(pBeam == null) {
					#if DEBUG
					System.Diagnostics.Debug.Assert(false, "RecalcPowermapDlg: No valid beam object!");
					#endif
				}
				
				if(pCtrlr == null) {
					#if DEBUG
					System.Diagnostics.Debug.Assert(false, "RecalcPowermapDlg: No valid controller object!");
					#endif
				}
				
				m_bEnableMeasurePower = true;
				m_fOldFocusOffset = 0.0;

				m_pCtrlr = pCtrlr;
				m_pBeam = pBeam;

				m_pPMBuilder = ((IPlugin)pBeam).GetInterface(typeof(IPowermapBuilder)) as IPowermapBuilder;
				m_pPSExt = null;
				if(m_pBeam.PowerSensor != null)
					m_pPSExt = pBeam.PowerSensor.GetInterface(typeof(IPowerSensorExternal)) as IPowerSensorExternal;
				
				m_MeasureThread = new GALDELIOThread();
				m_MeasureThread.OnThreadDelegate += MeasureThread;
				m_evStopThread = new EventWaitHandle(false, EventResetMode.ManualReset);

				m_pGraphicsCtrlr = new PowermapGraphicsCtrlr(pBeam);
      	
				m_pGetNodesDelegate = null;

				m_strParam1Name = "";
				m_strParam2Name = "";

				InitializeComponent();
				
				Assembly Asset;
				ResourceManager ResMan;
				Icon Icon = null;
		
				string strIconName = null;
				ResMan = null;
				Icon = null;
    				
				//show laser icon on the panel.
				Asset = Assembly.GetExecutingAssembly();
				// The form's resources: the part's assembly was named as its namespace.
				strIconName = typeof(RecalcPowermapDlg).FullName;
				ResMan = new ResourceManager(strIconName, Asset);
				Icon = (Icon)ResMan.GetObject("Icon_Laser_Warning");

				if(Icon != null)
				{
					pictureBoxLaserWarning.Image = Icon.ToBitmap();
				}

				String PuName = String.Empty;
				int pos = 0;
				pos = pBeam.RoleName.IndexOf("PU");
				if(pos >= 0) {
					PuName = pBeam.RoleName.Substring(pos, 3);
				}
				this.Text = String.Copy(PuName);

				enableFocusOffset();

				// register events
			    m_pBeam.EvPowerMeasurementReady += OnPowerMeasurementReady;
				m_pBeam.OnInfo += OnBeamInfo;
				bOk = true;
			}
			finally {
				if(!bOk) {
					base.Dispose(true);
				}
			}
		}

		//------------------------------------------------------------------------------------------
		public void OnBeamInfo(object sender, GALDELIO.Core.Client.InfoEventArgs e) {
			// The beam reports from the measuring thread too: the status box is set on the form's
			// thread, without waiting, as StopThread may be waiting for that thread.
			if(this.InvokeRequired) {
				this.BeginInvoke(new EventHandler<GALDELIO.Core.Client.InfoEventArgs>(OnBeamInfo), sender, e);
				return;
			}
			textBoxStatus.Text = e.InfoCodeDescription;
		}

		//------------------------------------------------------------------------------------------
		public void SetPowerParamNames(string strParam1, string strParam2)
		{
			m_strParam1Name = String.Copy(strParam1);
			m_strParam2Name = String.Copy(strParam2);
		}

		//------------------------------------------------------------------------------------------
		private void ReleaseResources()
		{
			m_pBeam.EvPowerMeasurementReady -= OnPowerMeasurementReady;
			m_pBeam.OnInfo -= OnBeamInfo;
			
			if(components != null)
					components.Dispose();

			if(m_pGraphicsCtrlr != null)
				m_pGraphicsCtrlr.Dispose();
  		
			// is measurement active?
			if(m_MeasureThread != null) {
				if(m_MeasureThread.IsThreadRunning()) {
					m_evStopThread.Set();
					if(m_MeasureThread.IsThreadRunning()) {
						m_MeasureThread.WaitForThreadFinish(10000);
					}
				}
				
				m_MeasureThread.OnThreadDelegate -= MeasureThread;
				if(m_MeasureThread != null)
					m_MeasureThread.Dispose();
				m_MeasureThread = null;
			}
		}
  	
		//------------------------------------------------------------------------------------------
		private void DisposeResources()
		{
            ReleaseResources();
		}

		//------------------------------------------------------------------------------------------
		#region "InitializeComponent()"
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecalcPowermapDlg));
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.groupBoxNodes = new CProGroupBox();
			this.listViewNodes = new System.Windows.Forms.ListView();
			this.textBoxStatus = new CProTextBox();
			this.groupBoxLaser = new CProGroupBox();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.labelFocusOffset = new CProLabel();
			this.checkBoxLaser = new CProCheckBox();
			this.labelCurrentFocusOffset = new CProLabel();
			this.pictureBoxLaserWarning = new System.Windows.Forms.PictureBox();
			this.labelFrequency = new CProLabel();
			this.labelOperatingPower = new CProLabel();
			this.labelPower = new CProLabel();
			this.textBoxFrequency = new CProTextBox();
			this.textBoxOperatingPower = new CProTextBox();
			this.textBoxPower = new CProTextBox();
			this.buttonAutoUpdate = new CProButton();
			this.buttonShow = new CProButton();
			this.buttonAccept = new CProButton();
			this.buttonUpdate = new CProButton();
			this.myBaseMainPanel.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.groupBoxNodes.SuspendLayout();
			this.groupBoxLaser.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxLaserWarning)).BeginInit();
			this.SuspendLayout();
			// 
			// myBaseMainPanel
			// 
			this.myBaseMainPanel.Controls.Add(this.tableLayoutPanel1);
			this.myBaseMainPanel.Size = new System.Drawing.Size(745, 590);
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 4;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.groupBoxNodes, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.groupBoxLaser, 3, 0);
			this.tableLayoutPanel1.Controls.Add(this.labelFrequency, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.labelOperatingPower, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.labelPower, 2, 1);
			this.tableLayoutPanel1.Controls.Add(this.textBoxFrequency, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.textBoxOperatingPower, 1, 2);
			this.tableLayoutPanel1.Controls.Add(this.textBoxPower, 2, 2);
			this.tableLayoutPanel1.Controls.Add(this.buttonAutoUpdate, 3, 1);
			this.tableLayoutPanel1.Controls.Add(this.buttonShow, 3, 4);
			this.tableLayoutPanel1.Controls.Add(this.buttonAccept, 2, 4);
			this.tableLayoutPanel1.Controls.Add(this.buttonUpdate, 2, 3);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 26);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(8);
			this.tableLayoutPanel1.RowCount = 6;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 46F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 53F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(740, 564);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// groupBoxNodes
			// 
			this.groupBoxNodes.BackColor = System.Drawing.Color.Transparent;
			this.groupBoxNodes.BorderColor = System.Drawing.Color.FromArgb(165, 165, 165);
			this.tableLayoutPanel1.SetColumnSpan(this.groupBoxNodes, 3);
			this.groupBoxNodes.Controls.Add(this.listViewNodes);
			this.groupBoxNodes.Controls.Add(this.textBoxStatus);
			this.groupBoxNodes.DisableColor = System.Drawing.Color.FromArgb(204, 204, 204);
			this.groupBoxNodes.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBoxNodes.Font = new System.Drawing.Font("Tahoma", 9F);
			this.groupBoxNodes.ForeColor = System.Drawing.Color.Black;
			this.groupBoxNodes.FrameColor = System.Drawing.Color.FromArgb(127, 157, 185);
			this.groupBoxNodes.IsLocalizable = true;
			this.groupBoxNodes.Location = new System.Drawing.Point(11, 11);
			this.groupBoxNodes.LocKey = "LBL_NODES";
			this.groupBoxNodes.Name = "groupBoxNodes";
			this.groupBoxNodes.Size = new System.Drawing.Size(525, 379);
			this.groupBoxNodes.TabIndex = 2;
			this.groupBoxNodes.TabStop = false;
			this.groupBoxNodes.Text = "LBL_NODES";
			this.groupBoxNodes.VisualTheme = StyleTheme.Blue;
			// 
			// listViewNodes
			// 
			this.listViewNodes.FullRowSelect = true;
			this.listViewNodes.GridLines = true;
			this.listViewNodes.HideSelection = false;
			this.listViewNodes.Location = new System.Drawing.Point(6, 20);
			this.listViewNodes.MultiSelect = false;
			this.listViewNodes.Name = "listViewNodes";
			this.listViewNodes.Size = new System.Drawing.Size(513, 320);
			this.listViewNodes.TabIndex = 0;
			this.listViewNodes.UseCompatibleStateImageBehavior = false;
			this.listViewNodes.View = System.Windows.Forms.View.Details;
			this.listViewNodes.SelectedIndexChanged += new System.EventHandler(this.listViewNodes_SelectedIndexChanged);
			this.listViewNodes.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listViewNodes_MouseUp);
			// 
			// textBoxStatus
			// 
			this.textBoxStatus.BackColor = System.Drawing.Color.White;
			this.textBoxStatus.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.textBoxStatus.ForeColor = System.Drawing.Color.Black;
			this.textBoxStatus.Location = new System.Drawing.Point(6, 346);
			this.textBoxStatus.LocKey = "";
			this.textBoxStatus.Name = "textBoxStatus";
			this.textBoxStatus.ReadOnly = true;
			this.textBoxStatus.Size = new System.Drawing.Size(513, 27);
			this.textBoxStatus.TabIndex = 9;
			// 
			// groupBoxLaser
			// 
			this.groupBoxLaser.AutoSize = true;
			this.groupBoxLaser.BackColor = System.Drawing.Color.Transparent;
			this.groupBoxLaser.BorderColor = System.Drawing.Color.FromArgb(165, 165, 165);
			this.groupBoxLaser.Controls.Add(this.tableLayoutPanel2);
			this.groupBoxLaser.DisableColor = System.Drawing.Color.FromArgb(204, 204, 204);
			this.groupBoxLaser.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBoxLaser.Font = new System.Drawing.Font("Tahoma", 9F);
			this.groupBoxLaser.ForeColor = System.Drawing.Color.Black;
			this.groupBoxLaser.FrameColor = System.Drawing.Color.FromArgb(127, 157, 185);
			this.groupBoxLaser.IsLocalizable = true;
			this.groupBoxLaser.Location = new System.Drawing.Point(542, 11);
			this.groupBoxLaser.LocKey = "LBL_LASER";
			this.groupBoxLaser.Name = "groupBoxLaser";
			this.groupBoxLaser.Size = new System.Drawing.Size(187, 167);
			this.groupBoxLaser.TabIndex = 1;
			this.groupBoxLaser.TabStop = false;
			this.groupBoxLaser.Text = "LBL_LASER";
			this.groupBoxLaser.VisualTheme = StyleTheme.Blue;
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.AutoSize = true;
			this.tableLayoutPanel2.ColumnCount = 2;
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel2.Controls.Add(this.labelFocusOffset, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.checkBoxLaser, 0, 3);
			this.tableLayoutPanel2.Controls.Add(this.labelCurrentFocusOffset, 0, 1);
			this.tableLayoutPanel2.Controls.Add(this.pictureBoxLaserWarning, 0, 4);
			this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 18);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.Padding = new System.Windows.Forms.Padding(5);
			this.tableLayoutPanel2.RowCount = 5;
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel2.Size = new System.Drawing.Size(181, 146);
			this.tableLayoutPanel2.TabIndex = 5;
			// 
			// labelFocusOffset
			// 
			this.labelFocusOffset.AutoSize = true;
			this.labelFocusOffset.BackColor = System.Drawing.Color.Transparent;
			this.tableLayoutPanel2.SetColumnSpan(this.labelFocusOffset, 2);
			this.labelFocusOffset.Font = new System.Drawing.Font("Tahoma", 9F);
			this.labelFocusOffset.ForeColor = System.Drawing.Color.Black;
			this.labelFocusOffset.IsLocalizable = true;
			this.labelFocusOffset.LabelType = LabelType.Normal;
			this.labelFocusOffset.Location = new System.Drawing.Point(8, 8);
			this.labelFocusOffset.LocKey = "LBL_FOCUS_OFFSET_MM";
			this.labelFocusOffset.Margin = new System.Windows.Forms.Padding(3);
			this.labelFocusOffset.Name = "labelFocusOffset";
			this.labelFocusOffset.Size = new System.Drawing.Size(150, 21);
			this.labelFocusOffset.TabIndex = 2;
			this.labelFocusOffset.Text = "LBL_FOCUS_OFFSET_MM";
			this.labelFocusOffset.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.labelFocusOffset.UseScrollBar = false;
			this.labelFocusOffset.VisualTheme = StyleTheme.Blue;
			// 
			// checkBoxLaser
			// 
			this.checkBoxLaser.BackColor = System.Drawing.Color.Transparent;
			this.checkBoxLaser.ButtonCheckedColor = System.Drawing.Color.FromArgb(222, 222, 222);
			this.checkBoxLaser.ButtonContourColor = System.Drawing.Color.FromArgb(165, 165, 165);
			this.tableLayoutPanel2.SetColumnSpan(this.checkBoxLaser, 2);
			this.checkBoxLaser.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
			this.checkBoxLaser.Font = new System.Drawing.Font("Tahoma", 9F);
			this.checkBoxLaser.ForeColor = System.Drawing.Color.Black;
			this.checkBoxLaser.GradientBottom = System.Drawing.Color.FromArgb(22, 79, 142);
			this.checkBoxLaser.GradientTop = System.Drawing.Color.FromArgb(0, 157, 224);
			this.checkBoxLaser.Location = new System.Drawing.Point(8, 55);
			this.checkBoxLaser.LocKey = "LBL_EMIT_LASER_BEAM";
			this.checkBoxLaser.Name = "checkBoxLaser";
			this.checkBoxLaser.Padding = new System.Windows.Forms.Padding(10, 3, 3, 3);
			this.checkBoxLaser.Size = new System.Drawing.Size(203, 27);
			this.checkBoxLaser.TabIndex = 0;
			this.checkBoxLaser.Text = "LBL_EMIT_LASER_BEAM";
			this.checkBoxLaser.UseVisualStyleBackColor = false;
			this.checkBoxLaser.VisualTheme = StyleTheme.Blue;
			this.checkBoxLaser.CheckedChanged += new System.EventHandler(this.checkBoxLaser_CheckedChanged);
			// 
			// labelCurrentFocusOffset
			// 
			this.labelCurrentFocusOffset.BackColor = System.Drawing.Color.Transparent;
			this.labelCurrentFocusOffset.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelCurrentFocusOffset.Font = new System.Drawing.Font("Tahoma", 9F);
			this.labelCurrentFocusOffset.ForeColor = System.Drawing.Color.Black;
			this.labelCurrentFocusOffset.IsLocalizable = true;
			this.labelCurrentFocusOffset.LabelType = LabelType.Normal;
			this.labelCurrentFocusOffset.Location = new System.Drawing.Point(8, 32);
			this.labelCurrentFocusOffset.LocKey = "";
			this.labelCurrentFocusOffset.Name = "labelCurrentFocusOffset";
			this.labelCurrentFocusOffset.Size = new System.Drawing.Size(108, 20);
			this.labelCurrentFocusOffset.TabIndex = 4;
			this.labelCurrentFocusOffset.Text = "0.0";
			this.labelCurrentFocusOffset.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.labelCurrentFocusOffset.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.labelCurrentFocusOffset.UseScrollBar = false;
			this.labelCurrentFocusOffset.VisualTheme = StyleTheme.Blue;
			// 
			// pictureBoxLaserWarning
			// 
			this.pictureBoxLaserWarning.InitialImage = ((System.Drawing.Image)(resources.GetObject("pictureBoxLaserWarning.InitialImage")));
			this.pictureBoxLaserWarning.Location = new System.Drawing.Point(8, 88);
			this.pictureBoxLaserWarning.Name = "pictureBoxLaserWarning";
			this.pictureBoxLaserWarning.Size = new System.Drawing.Size(100, 50);
			this.pictureBoxLaserWarning.TabIndex = 5;
			this.pictureBoxLaserWarning.TabStop = false;
			// 
			// labelFrequency
			// 
			this.labelFrequency.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.labelFrequency.AutoSize = true;
			this.labelFrequency.BackColor = System.Drawing.Color.Transparent;
			this.labelFrequency.Font = new System.Drawing.Font("Tahoma", 9F);
			this.labelFrequency.ForeColor = System.Drawing.Color.Black;
			this.labelFrequency.IsLocalizable = true;
			this.labelFrequency.LabelType = LabelType.Normal;
			this.labelFrequency.Location = new System.Drawing.Point(11, 397);
			this.labelFrequency.LocKey = "LBL_FREQUENCY_KHZ";
			this.labelFrequency.Name = "labelFrequency";
			this.labelFrequency.Size = new System.Drawing.Size(170, 15);
			this.labelFrequency.TabIndex = 3;
			this.labelFrequency.Text = "LBL_FREQUENCY_KHZ";
			this.labelFrequency.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.labelFrequency.UseScrollBar = false;
			this.labelFrequency.VisualTheme = StyleTheme.Blue;
			// 
			// labelOperatingPower
			// 
			this.labelOperatingPower.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.labelOperatingPower.AutoSize = true;
			this.labelOperatingPower.BackColor = System.Drawing.Color.Transparent;
			this.labelOperatingPower.Font = new System.Drawing.Font("Tahoma", 9F);
			this.labelOperatingPower.ForeColor = System.Drawing.Color.Black;
			this.labelOperatingPower.IsLocalizable = true;
			this.labelOperatingPower.LabelType = LabelType.Normal;
			this.labelOperatingPower.Location = new System.Drawing.Point(187, 397);
			this.labelOperatingPower.LocKey = "LBL_OPERATING_POWER";
			this.labelOperatingPower.Name = "labelOperatingPower";
			this.labelOperatingPower.Size = new System.Drawing.Size(193, 15);
			this.labelOperatingPower.TabIndex = 4;
			this.labelOperatingPower.Text = "LBL_OPERATING_POWER";
			this.labelOperatingPower.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.labelOperatingPower.UseScrollBar = false;
			this.labelOperatingPower.VisualTheme = StyleTheme.Blue;
			// 
			// labelPower
			// 
			this.labelPower.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.labelPower.AutoSize = true;
			this.labelPower.BackColor = System.Drawing.Color.Transparent;
			this.labelPower.Font = new System.Drawing.Font("Tahoma", 9F);
			this.labelPower.ForeColor = System.Drawing.Color.Black;
			this.labelPower.IsLocalizable = true;
			this.labelPower.LabelType = LabelType.Normal;
			this.labelPower.Location = new System.Drawing.Point(386, 397);
			this.labelPower.LocKey = "LBL_POWER_W";
			this.labelPower.Name = "labelPower";
			this.labelPower.Size = new System.Drawing.Size(150, 15);
			this.labelPower.TabIndex = 4;
			this.labelPower.Text = "LBL_POWER_W";
			this.labelPower.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.labelPower.UseScrollBar = false;
			this.labelPower.VisualTheme = StyleTheme.Blue;
			// 
			// textBoxFrequency
			// 
			this.textBoxFrequency.BackColor = System.Drawing.Color.White;
			this.textBoxFrequency.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBoxFrequency.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.textBoxFrequency.ForeColor = System.Drawing.Color.Black;
			this.textBoxFrequency.Location = new System.Drawing.Point(11, 420);
			this.textBoxFrequency.LocKey = "";
			this.textBoxFrequency.Name = "textBoxFrequency";
			this.textBoxFrequency.ReadOnly = true;
			this.textBoxFrequency.Size = new System.Drawing.Size(170, 27);
			this.textBoxFrequency.TabIndex = 5;
			this.textBoxFrequency.TextChanged += new System.EventHandler(this.textBoxFrequency_TextChanged);
			// 
			// textBoxOperatingPower
			// 
			this.textBoxOperatingPower.BackColor = System.Drawing.Color.White;
			this.textBoxOperatingPower.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBoxOperatingPower.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.textBoxOperatingPower.ForeColor = System.Drawing.Color.Black;
			this.textBoxOperatingPower.Location = new System.Drawing.Point(187, 420);
			this.textBoxOperatingPower.LocKey = "";
			this.textBoxOperatingPower.Name = "textBoxOperatingPower";
			this.textBoxOperatingPower.ReadOnly = true;
			this.textBoxOperatingPower.Size = new System.Drawing.Size(193, 27);
			this.textBoxOperatingPower.TabIndex = 5;
			this.textBoxOperatingPower.TextChanged += new System.EventHandler(this.textBoxOperatingPower_TextChanged);
			// 
			// textBoxPower
			// 
			this.textBoxPower.BackColor = System.Drawing.Color.White;
			this.textBoxPower.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBoxPower.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.textBoxPower.ForeColor = System.Drawing.Color.Black;
			this.textBoxPower.Location = new System.Drawing.Point(386, 420);
			this.textBoxPower.LocKey = "";
			this.textBoxPower.Name = "textBoxPower";
			this.textBoxPower.ReadOnly = true;
			this.textBoxPower.Size = new System.Drawing.Size(150, 27);
			this.textBoxPower.TabIndex = 5;
			this.textBoxPower.TextChanged += new System.EventHandler(this.textBoxPower_TextChanged);
			this.textBoxPower.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxPower_KeyPress);
			// 
			// buttonAutoUpdate
			// 
			this.buttonAutoUpdate.BackColor = System.Drawing.Color.Transparent;
			this.buttonAutoUpdate.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
			this.buttonAutoUpdate.Dock = System.Windows.Forms.DockStyle.Fill;
			this.buttonAutoUpdate.FillColor = System.Drawing.Color.White;
			this.buttonAutoUpdate.Font = new System.Drawing.Font("Tahoma", 9F);
			this.buttonAutoUpdate.ForeColor = System.Drawing.Color.Black;
			this.buttonAutoUpdate.GradientBottom = System.Drawing.Color.FromArgb(165, 165, 165);
			this.buttonAutoUpdate.GradientTop = System.Drawing.Color.FromArgb(222, 222, 222);
			this.buttonAutoUpdate.IsLocalizable = true;
			this.buttonAutoUpdate.Location = new System.Drawing.Point(542, 396);
			this.buttonAutoUpdate.LocKey = "BTN_AUTO_UPDATE";
			this.buttonAutoUpdate.Name = "buttonAutoUpdate";
			this.buttonAutoUpdate.PrimaryButton = false;
			this.tableLayoutPanel1.SetRowSpan(this.buttonAutoUpdate, 2);
			this.buttonAutoUpdate.Size = new System.Drawing.Size(187, 50);
			this.buttonAutoUpdate.SizePolicy = CProButtonStdWidth.Width80;
			this.buttonAutoUpdate.TabIndex = 7;
			this.buttonAutoUpdate.Text = "BTN_AUTO_UPDATE";
			this.buttonAutoUpdate.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.buttonAutoUpdate.UseVisualStyleBackColor = false;
			this.buttonAutoUpdate.VisualTheme = StyleTheme.Blue;
			this.buttonAutoUpdate.Click += new System.EventHandler(this.buttonAutoUpdate_Click);
			// 
			// buttonShow
			// 
			this.buttonShow.BackColor = System.Drawing.Color.Transparent;
			this.buttonShow.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
			this.buttonShow.Dock = System.Windows.Forms.DockStyle.Fill;
			this.buttonShow.FillColor = System.Drawing.Color.White;
			this.buttonShow.Font = new System.Drawing.Font("Tahoma", 9F);
			this.buttonShow.ForeColor = System.Drawing.Color.Black;
			this.buttonShow.GradientBottom = System.Drawing.Color.FromArgb(165, 165, 165);
			this.buttonShow.GradientTop = System.Drawing.Color.FromArgb(222, 222, 222);
			this.buttonShow.IsLocalizable = true;
			this.buttonShow.Location = new System.Drawing.Point(542, 498);
			this.buttonShow.LocKey = "BTN_SHOW";
			this.buttonShow.Name = "buttonShow";
			this.buttonShow.PrimaryButton = false;
			this.buttonShow.Size = new System.Drawing.Size(187, 47);
			this.buttonShow.SizePolicy = CProButtonStdWidth.Width80;
			this.buttonShow.TabIndex = 6;
			this.buttonShow.Text = "BTN_SHOW";
			this.buttonShow.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.buttonShow.UseVisualStyleBackColor = false;
			this.buttonShow.VisualTheme = StyleTheme.Blue;
			this.buttonShow.Click += new System.EventHandler(this.buttonShow_Click);
			// 
			// buttonAccept
			// 
			this.buttonAccept.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.buttonAccept.AutoSize = true;
			this.buttonAccept.BackColor = System.Drawing.Color.Transparent;
			this.buttonAccept.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
			this.buttonAccept.FillColor = System.Drawing.Color.White;
			this.buttonAccept.Font = new System.Drawing.Font("Tahoma", 9F);
			this.buttonAccept.ForeColor = System.Drawing.Color.Black;
			this.buttonAccept.GradientBottom = System.Drawing.Color.FromArgb(165, 165, 165);
			this.buttonAccept.GradientTop = System.Drawing.Color.FromArgb(222, 222, 222);
			this.buttonAccept.IsLocalizable = true;
			this.buttonAccept.Location = new System.Drawing.Point(386, 502);
			this.buttonAccept.LocKey = "BTN_ACCEPT";
			this.buttonAccept.Name = "buttonAccept";
			this.buttonAccept.Padding = new System.Windows.Forms.Padding(1);
			this.buttonAccept.PrimaryButton = false;
			this.buttonAccept.Size = new System.Drawing.Size(150, 38);
			this.buttonAccept.SizePolicy = CProButtonStdWidth.Width120;
			this.buttonAccept.TabIndex = 6;
			this.buttonAccept.Text = "BTN_ACCEPT";
			this.buttonAccept.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.buttonAccept.UseVisualStyleBackColor = false;
			this.buttonAccept.VisualTheme = StyleTheme.Blue;
			this.buttonAccept.Click += new System.EventHandler(this.buttonAccept_Click);
			// 
			// buttonUpdate
			// 
			this.buttonUpdate.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.buttonUpdate.AutoSize = true;
			this.buttonUpdate.BackColor = System.Drawing.Color.Transparent;
			this.buttonUpdate.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
			this.buttonUpdate.FillColor = System.Drawing.Color.White;
			this.buttonUpdate.Font = new System.Drawing.Font("Tahoma", 9F);
			this.buttonUpdate.ForeColor = System.Drawing.Color.Black;
			this.buttonUpdate.GradientBottom = System.Drawing.Color.FromArgb(165, 165, 165);
			this.buttonUpdate.GradientTop = System.Drawing.Color.FromArgb(222, 222, 222);
			this.buttonUpdate.IsLocalizable = true;
			this.buttonUpdate.Location = new System.Drawing.Point(386, 453);
			this.buttonUpdate.LocKey = "BTN_UPDATE";
			this.buttonUpdate.Name = "buttonUpdate";
			this.buttonUpdate.Padding = new System.Windows.Forms.Padding(1);
			this.buttonUpdate.PrimaryButton = false;
			this.buttonUpdate.Size = new System.Drawing.Size(150, 38);
			this.buttonUpdate.SizePolicy = CProButtonStdWidth.Width120;
			this.buttonUpdate.TabIndex = 8;
			this.buttonUpdate.Text = "BTN_UPDATE";
			this.buttonUpdate.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.buttonUpdate.UseVisualStyleBackColor = false;
			this.buttonUpdate.VisualTheme = StyleTheme.Blue;
			this.buttonUpdate.Click += new System.EventHandler(this.buttonUpdate_Click);
			// 
			// RecalcPowermapDlg
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(751, 600);
			this.IsLocalizable = false;
			this.MinimumSize = new System.Drawing.Size(650, 500);
			this.Name = "RecalcPowermapDlg";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Powermap";
			this.Load += new System.EventHandler(this.RecalcPowermap_Load);
			this.VisibleChanged += new System.EventHandler(this.RecalcPowermapDlg_VisibleChanged);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.RecalcPowermap_FormClosed);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RecalcPowermapDlg_FormClosing);
			this.CloserPressed += new System.EventHandler<System.EventArgs>(this.RecalcPowermapDlg_CloserPressed);
			this.myBaseMainPanel.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.groupBoxNodes.ResumeLayout(false);
			this.groupBoxNodes.PerformLayout();
			this.groupBoxLaser.ResumeLayout(false);
			this.groupBoxLaser.PerformLayout();
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxLaserWarning)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		//------------------------------------------------------------------------------------------
		#region "OnClosing()"
		private void RecalcPowermapDlg_CloserPressed(object sender, EventArgs e)
		{
			if(m_MeasureThread.IsThreadRunning()) {
				DialogResult result = GALDELIO.Core.UI.Common.CoreResources.Forms.CProMessageBox.ShowDialogTopMost(TranslationController.tr("MSG_WARNING", this), TranslationController.tr("MSG_ABORT_MEASUREMENT", this), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if(result == DialogResult.No) {
					return;
				}
			}

			StopThread();
			this.Hide();
		}
		#endregion

		//------------------------------------------------------------------------------------------
		#region "OnFormClosing()""
		private void RecalcPowermapDlg_FormClosing(object sender, FormClosingEventArgs e)
		{
		}
		#endregion

		//------------------------------------------------------------------------------------------
		#region "OnFormVisibleChanged()"
		private void RecalcPowermapDlg_VisibleChanged(object sender, EventArgs e)
		{
			if(Visible)
				ShownHandler();
			else
				HideHandler();
		}
		#endregion

		//------------------------------------------------------------------------------------------
		#region "OnFormLoad()"
		private void RecalcPowermap_Load(object sender, EventArgs e)
		{
			if(EvLoad != null)
				EvLoad(this);
		}
		#endregion

		//------------------------------------------------------------------------------------------
		#region "ShownHandler()"
		private void ShownHandler()
		{
			if(EvGetParamNames != null)
				EvGetParamNames(this);

			listViewNodes.Items.Clear();
			listViewNodes.Columns.Clear();
			listViewNodes.Columns.Add(m_strParam1Name, 150);
			listViewNodes.Columns.Add(m_strParam2Name, 150);
			listViewNodes.Columns.Add(labelPower.Text, 150);

			ValueType[] nodes = (m_pGetNodesDelegate != null) ? m_pGetNodesDelegate() : null;
			if(nodes != null) {
				foreach(PowermapNode node in nodes) {
					ListViewItem item = new ListViewItem(String.Format("{0:F2}", node.fFreq));
					item.SubItems.Add(String.Format("{0:F2}", node.fParam2));
					item.SubItems.Add(String.Format("{0:F2}", node.fPower));
					listViewNodes.Items.Add(item);
				}
			}

			if(m_pBeam != null) {
				m_fOldFocusOffset = m_pBeam.Laser.Service.GetFocusOffset();
				double fOffset = m_pCtrlr.GetDefFocusOffset();
				m_pBeam.Laser.Service.SetFocusOffset(fOffset);
				labelCurrentFocusOffset.Text = String.Format("{0:F2}", fOffset);
			}

			if(m_pCtrlr.IsPowerMeasurementActive()) {
				if(m_pPSExt != null) {
					m_pPSExt.Enabled = true;
				}
			}
		}
		#endregion

		//------------------------------------------------------------------------------------------
		#region "HideHandler()"
		private void HideHandler()
		{
			if(m_pBeam != null) {
				m_pBeam.EnableLaser(false, State.VerifyState.VERIFY);
				m_pBeam.Laser.SetGateState(false, State.VerifyState.VERIFY);
				m_pBeam.Laser.Service.SetFocusOffset(m_fOldFocusOffset);
			}
			
			if(m_pCtrlr.IsPowerMeasurementActive()) {
				if(m_pPSExt != null) {
					m_pPSExt.Enabled = false;
				}
			}
		}
		#endregion

		//------------------------------------------------------------------------------------------
		#region "OnFormClosed()""
		private void RecalcPowermap_FormClosed(object sender, FormClosedEventArgs e)
		{
			if(EvClosing != null)
	    		EvClosing(this);
		}
		#endregion

		//------------------------------------------------------------------------------------------
		#region "listViewNodes_SelectedIndexChanged()"
		private void listViewNodes_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(m_MeasureThread.IsThreadRunning()) {
				return;
			}
			
			ListViewItem item = null;
			item = null;
			if(listViewNodes.SelectedItems.Count > 0) {
				item = listViewNodes.SelectedItems[0];
			}
			if(item == null) {
				return;
			}
  		
			if(item.Text.Length > 0) {
				textBoxFrequency.Text = item.Text;
				textBoxOperatingPower.Text = item.SubItems[1].Text;
				textBoxPower.Text = item.SubItems[2].Text;
  			
				// Update laser
				double fFreq = -1.0;
				double fVal2 = -1.0;
				if(double.TryParse(textBoxFrequency.Text, out fFreq))
					m_pBeam.Laser.SetFrequency(fFreq, State.VerifyState.VERIFY);
				else 
					CProMessageBox.ShowWarning(TranslationController.tr("MSG_WARNING", this), String.Format("Frequency value {0} could not be parsed!", textBoxFrequency.Text));
  			
				if(double.TryParse(textBoxOperatingPower.Text, out fVal2))
					m_pBeam.SetPowerControlInput(fVal2, State.VerifyState.VERIFY);
				else 
					CProMessageBox.ShowWarning(TranslationController.tr("MSG_WARNING", this), String.Format("PCI value {0} could not be parsed!", textBoxOperatingPower.Text));
				
				// measure power
				measurePower();
			}
		}
		#endregion

		//------------------------------------------------------------------------------------------
		#region "buttonUpdate_Click()"
		private void buttonUpdate_Click(object sender, EventArgs e)
		{
			measurePower();
		}
		#endregion

		//------------------------------------------------------------------------------------------
		private void enableControls(bool bEnable)
		{
			buttonAccept.Enabled = bEnable;
			buttonAutoUpdate.Enabled = bEnable;
			buttonUpdate.Enabled = bEnable;
		}

		//------------------------------------------------------------------------------------------
		#region "buttonAutoUpdate_Click()"
		private void buttonAutoUpdate_Click(object sender, EventArgs e)
		{
			if(m_MeasureThread.IsThreadRunning()) {
				return;
			}

			bool bGate = false;
			m_pBeam.Laser.GetGateState(out bGate);
			if(bGate == false) {
				var result = CProMessageBox.ShowDialog(TranslationController.tr("MSG_POWERMEASUREMENT", this), TranslationController.tr("MSG_GATE_OPEN", this), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
		
				if(result != DialogResult.Yes) {
					return;
				}
			}
			
			enableControls(false);
			
			m_evStopThread.Reset();
			m_MeasureThread.Start(true, 100000, false, 0.0);
		}
		#endregion

		//------------------------------------------------------------------------------------------
		private void updatePowermap()
		{
			var freq = 0d;
			var taktFrequency = 0d;
  		
			var power = 0d;
			var strTemp = String.Empty;
  			// edit powermap
			if(double.TryParse(textBoxFrequency.Text, out freq)) {
				if(double.TryParse(textBoxOperatingPower.Text, out taktFrequency)) { 
					if(double.TryParse(textBoxPower.Text, out power)) {
						var node = new PowermapNode();
						node.fFreq = freq;
						node.fParam2 = taktFrequency;
						node.fPower = power;
						m_pBeam.Powermap.EditNode(node);
						updateNodes(freq, taktFrequency, power);
					} else
						CProMessageBox.ShowWarning("Warning", String.Format("Power value {0} could not be parsed!", textBoxPower.Text));
				} else 
					CProMessageBox.ShowWarning(TranslationController.tr("MSG_WARNING", this), String.Format("PCI value {0} could not be parsed!", textBoxOperatingPower.Text));
			} else 
				CProMessageBox.ShowWarning(TranslationController.tr("MSG_WARNING", this), String.Format("Frequency value {0} could not be parsed!", textBoxFrequency.Text));
        }

		//------------------------------------------------------------------------------------------
		#region "buttonAccept_Click()"
		private void buttonAccept_Click(object sender, EventArgs e)
		{
			if(m_MeasureThread.IsThreadRunning()) {
				return;
			}

			updatePowermap();
  		
			int pos;
			int cur = 0;
		
			if(listViewNodes.SelectedIndices.Count > 0)
				cur = listViewNodes.SelectedIndices[0];
  		
			pos = cur + 1; // next line 
			if(pos > listViewNodes.Items.Count-1)
				pos = listViewNodes.Items.Count-1;
		
			listViewNodes.Items[pos].Selected = true;
		
			listViewNodes.Select();
			listViewNodes.EnsureVisible(pos);
		}
		#endregion

		//------------------------------------------------------------------------------------------
		#region "buttonShow_Click()"
		private void buttonShow_Click(object sender, EventArgs e)
		{
			m_pGraphicsCtrlr.Show(this, true);
		}
		#endregion

		//------------------------------------------------------------------------------------------
		#region "checkBoxLaser_CheckedChanged()"
		private void checkBoxLaser_CheckedChanged(object sender, EventArgs e)
		{
			//
			// present warning
			//
			const bool ceReprint = true;
			
			if(ceReprint == checkBoxLaser.Checked) {
				AutoActionMsgBox warning = new AutoActionMsgBox();
				warning.SetMessage(TranslationController.tr("MSG_LASER_WARNING", this));
				warning.SetActionTime(10);
				if(DialogResult.No == warning.ShowDialog()) {
					checkBoxLaser.CheckedChanged -= checkBoxLaser_CheckedChanged;
					checkBoxLaser.Checked = false;
					checkBoxLaser.CheckedChanged += checkBoxLaser_CheckedChanged;
					return;
				}
			}
			
			emitLaserBeam(checkBoxLaser.Checked);
  		
			return;
		}

		//------------------------------------------------------------------------------------------
		private void emitLaserBeam(bool bEmit)
		{
			int ret2 = -1;
			int ret3 = -1;
			GALDELIO.Core.Client.IContracts.Enumerations.Result ret = Result.E_INVALIDARG;
			GALDELIO.Core.Client.IContracts.Enumerations.Result ret1 = Result.E_INVALIDARG;
			
			ret2 = m_pBeam.Laser.Service.SetScannerPos(0, 0);
			ret3 = m_pBeam.Laser.Security.EnableGate(bEmit);
			
			ret1 = m_pBeam.Laser.EnableLaser(bEmit, State.VerifyState.VERIFY);
			// Sleep to have time for geometrical laser activation (between the 2 calls)
			Thread.Sleep(50);
			ret = m_pBeam.Laser.SetGateState(bEmit, State.VerifyState.VERIFY);
			
			Trace.TraceInformation(String.Format(
				"RecalcPowermapDlg::emitLaserBeam({0}): EnableGate returned: {1}, SetGateState returned: {2}, EnableLaser returned: {3}, SetScanner returned: {4}", bEmit, ret3, ret, ret1, ret2));
			
			return;
		}
		#endregion
  		
		//------------------------------------------------------------------------------------------
		#region "OnPowerKeyPress()"
		private void textBoxPower_KeyPress(object sender, KeyPressEventArgs e)
		{
			return;
		}
		#endregion
  		
		//------------------------------------------------------------------------------------------
		#region "OnListMouseUp()"
		private void listViewNodes_MouseUp(object sender, MouseEventArgs e)
		{
			return;
		}
		#endregion

		//------------------------------------------------------------------------------------------
		private void enableFocusOffset()
		{
			var fEnable = m_pBeam.Laser.Service.FocusOffetCallbacksRegistered;
			labelFocusOffset.Enabled = fEnable;
			labelCurrentFocusOffset.Enabled = fEnable;
		}

		//------------------------------------------------------------------------------------------
		private void updateNodes(double fFreq, double fPCI, double fPower)
		{
			int i = 0;
			int pos = 0;
			String strFreq = null;
			String strPCI = null;
			strPCI = null;
			pos = 0;

			for(i=0; i < listViewNodes.Items.Count; i++) {
				listViewNodes.Items[i].Selected = false;

				strFreq = listViewNodes.Items[i].Text; 
				strPCI = listViewNodes.Items[i].SubItems[1].Text;
				
				var f1 = Convert.ToDouble(strFreq);
				var f2 = Convert.ToDouble(strPCI);
				
				if(Math.Abs(fFreq-f1) < 0.001 && Math.Abs(fPCI-f2) < 0.001) {
					listViewNodes.Items[i].SubItems[2].Text = String.Format("{0:F2}", fPower);
					listViewNodes.Items[i].Selected = true;
					pos = i;
				}
			}

			listViewNodes.Select();
			listViewNodes.EnsureVisible(pos);
		}

		//------------------------------------------------------------------------------------------
		#region "measurePower()"
		private void measurePower()
		{
			if(m_bEnableMeasurePower == false) {
				return;
			}

            if (m_MeasureThread.IsThreadRunning())
            {
                return;
            }

            var fFreq = -1.0;
			var fPCI = -1.0;

			var fPower = 1.0;

			if(m_pCtrlr.IsPowerMeasurementActive() || TESTMEASURE) {
				if(m_pPSExt != null) {
					if(m_pPSExt.Enabled == false)
					{
						return;
					}
				}
				
				m_pBeam.Laser.GetFrequency(out fFreq);
				m_pBeam.GetPowerControlInput(out fPCI);
				
				// disable controls
                enableControls(false);

                CProSplash.Instance.Begin(GALDELIO.Core.Utility.TranslationController.format("MSG_MEASURING", this, fFreq, m_pBeam.Laser.PowerParam2Name, fPCI), "");
                var ret = m_pBeam.MeasurePower(fFreq, fPCI, 2000, ref fPower);
	            CProSplash.Instance.End();

				if(ret == 0) {
					textBoxPower.Text = String.Format("{0:F2}", fPower);
				}
				
				// enable controls
				enableControls(true);
			}
		}
		#endregion

		//------------------------------------------------------------------------------------------
		private delegate void PowerMeasurementReadyDel(IBeam pBeam, Double fPower, int ret);
		
		//------------------------------------------------------------------------------------------
		private void OnPowerMeasurementReady(IBeam pBeam, Double fPower, int ret)
		{
            if (this.InvokeRequired)
			{
                PowerMeasurementReadyDel foo = new PowerMeasurementReadyDel(OnPowerMeasurementReady);
                this.Invoke(foo, new object[] { pBeam, fPower, ret});
                return; 
			}
			
			//
			// Update textbox gui
			//
			if(ret == 0) {
				textBoxPower.Text = String.Format("{0:F2}", fPower);
			}
		}
		
		//------------------------------------------------------------------------------------------
		#region "OnNodeFirstChanged()"
		private void textBoxFrequency_TextChanged(object sender, EventArgs e)
		{
			return;
		}
		#endregion

		//------------------------------------------------------------------------------------------
		#region "OnNodeSecondChanged()"
		private void textBoxOperatingPower_TextChanged(object sender, EventArgs e)
		{
			return;
		}
		#endregion

		//------------------------------------------------------------------------------------------
		#region "OnOptPowerChanged()"
		private void textBoxPower_TextChanged(object sender, EventArgs e)
		{
			return;
		}
		#endregion

		//------------------------------------------------------------------------------------------
		private int GetNodeCount()
		{
			int nCount = 0;
			if(m_pPMBuilder != null) {
				m_pPMBuilder.GetNodeCount(ref nCount);
			}
			
			return nCount;
		}
		
		//------------------------------------------------------------------------------------------
		private PowermapNode GetNode(int nIndex)
		{
            var node = new PowermapNode();
            node.fFreq = 0.0;
            node.fParam2 = 0.0;
            node.fPower = 0.0;

			if(m_pPMBuilder != null) {
				m_pPMBuilder.GetNode(nIndex, ref node);
			}

			return node;
		}

		//------------------------------------------------------------------------------------------
		private bool StopThread()
		{
			if(m_MeasureThread.IsThreadRunning()) {
				m_evStopThread.Set();
				if(m_MeasureThread.IsThreadRunning()) {
					m_MeasureThread.WaitForThreadFinish(10000);
				}
			}
			
  			// laser on ?
			if(checkBoxLaser.Checked) {
				checkBoxLaser.Checked = false;
			}
  			
			emitLaserBeam(false);
  			
			enableControls(true);
  	
			return true;
		}

		//------------------------------------------------------------------------------------------
		#region "MeasureResultDel"
		private delegate void MeasureResultDel(int nResultCounter, bool bCompleted, PowermapNode node);
		#endregion

		//------------------------------------------------------------------------------------------
		#region "OnMeasureResult()"
		private void OnMeasureResult(int nResultCounter, bool bCompleted, PowermapNode node)
		{
			if(this.InvokeRequired) {
                if(!m_evStopThread.WaitOne(0, false)) {
					var foo = new MeasureResultDel(OnMeasureResult);
					this.Invoke(foo, new object[] { nResultCounter, bCompleted, node});
				}
				return;
			}
			
			if(nResultCounter < 0) {
				enableControls(true);
				return;
			}
			
			if(bCompleted) {
				m_pPMBuilder.CorrectPMData();
				enableControls(true);
				return;
			}
  				
			int nNodeCount = GetNodeCount();
			if(nNodeCount < 1) {
				Trace.TraceInformation(
					"---------------------------------------- OnMeasureResult: NO NODES! -------------------------"
				);
				return;
			}
  			
			if((nResultCounter > 0) && (nResultCounter < listViewNodes.Items.Count)) {
				updateNodes(node.fFreq, node.fParam2, node.fPower);
				textBoxFrequency.Text = String.Format("{0:F2}", node.fFreq);
				textBoxOperatingPower.Text = String.Format("{0:F2}", node.fParam2);
				textBoxPower.Text = String.Format("{0:F2}", node.fPower);
			}
		}
		#endregion

		//------------------------------------------------------------------------------------------
		private void MeasureThread(uint nTimeout, double fParam)
		{
			int i = 0;
			int nFirst = 0;
			int nLast = 0;
            var listPMNodes = new List<PowermapNode>();
            var listMeasuredNodes = new List<PowermapNode>();
            var node = new PowermapNode();
            node.fFreq = 0.0;
            node.fParam2 = 0.0;
            node.fPower = 0.0;
			double fMeasuredPower = 0.0;
			int nCount = GetNodeCount();
			var TempNode = GetNode(0);
	    
            listPMNodes = new List<PowermapNode>(nCount);
            listMeasuredNodes = new List<PowermapNode>(nCount);
  		
			nLast = 0;
			i = 0;
			nFirst = 0;
			bool even = true;
			while(i < nCount) {
				// module is even, than count from left to right
				if(even) {
					i = nFirst;
					if(i >= nCount) {
						break;
					}
  				
					// first loop over same frequency to get the first
					node = GetNode(i);
					while(Math.Abs(node.fFreq - TempNode.fFreq) < 0.000001) {
						// simulate roughness
						if(TESTMEASURE) {
							node.fPower = (double)i;
						}
  					
						listMeasuredNodes.Add(node);
						i++;
						if(i >= nCount) {	// if so, list is empty
							break;
						}
						node = GetNode(i);
					}
					TempNode = node; // remember beginning of frequency loop
					nLast = i;
  					
					// now second loop over nodes until frequency changes
					while(Math.Abs(node.fFreq - TempNode.fFreq) < 0.000001) {
						nLast++;
						if(nLast >= nCount) {
							break;
						}
						node = GetNode(nLast);
					}
					
					nFirst = nLast;
					TempNode = node; // remember beginning of frequency loop
					
					even = false;
				} else {
					nLast = nLast - 1;
					if(nLast >= 0) {
						node = GetNode(nLast);
						while(nLast >= i) {
							// simulate roughness
							if(TESTMEASURE) {
								node.fPower = (double)nLast;
							}
							
							listMeasuredNodes.Add(node);
							nLast--;
							if(nLast < 0) {
								Debug.Assert(false);
								break;
							}
							node = GetNode(nLast);
						}
					}
					even = true;
					i=i+1;
				}
			}

			node = new PowermapNode();
		
			int nSize = listMeasuredNodes.Count;
			for(i=0; i<nSize; i++) {
				// check the stopthread
				if(m_evStopThread.WaitOne(0, false)) {
					// terminate
					i = -1;
					break;
				}

				Trace.TraceInformation(
					"MeasureThread: Counter: {0}, Freq: {1}, Param2: {2}, Power: {3}", i, node.fFreq, node.fParam2, node.fPower);
				
				node = listMeasuredNodes[i];
				var ret = m_pBeam.MeasurePower(node.fFreq, node.fParam2, ref fMeasuredPower);
  
				// simulate roughness
				if(TESTMEASURE) {
					Thread.Sleep(500);
				}
				else {
					node.fPower = fMeasuredPower;
				}
  				
				if(ret == 0) {
					m_pPMBuilder.EditNode(node);
				}
				else {
					Trace.TraceError("MeasureThread: MeasurePower failed: Node: Freq: {0}, Param2: {1}, Power: {2}, Return {3}", node.fFreq, node.fParam2, node.fPower, ret);
				}

				// wparam: counter, lparam: status, if lparam == 0: finish
				OnMeasureResult(i, false, node);
			}

            PowermapNode curr = node;
			OnMeasureResult(i, true, curr);
		}

		//------------------------------------------------------------------------------------------
		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
		{
			if((keyData == Keys.Escape) && (m_MeasureThread.IsThreadRunning())) {
				var result = CProMessageBox.ShowDialog(TranslationController.tr("MSG_WARNING", this), TranslationController.tr("MSG_ABORT_MEASUREMENT", this), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if(result == DialogResult.Yes) {
					StopThread();
				}

				return true;
			}
  			
			return base.ProcessCmdKey(ref msg, keyData);
		}
			
		//------------------------------------------------------------------------------------------
		protected override void Dispose(bool disposing)
		{
			if(disposing) {
				try {
					DisposeResources();
				} finally {  
					base.Dispose(true);
				}
			} else {
				try {
					ReleaseResources();
				} finally {  
					base.Dispose(false);
				}
			}
		}
	}
}
