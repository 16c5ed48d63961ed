/*
 * Lays out the control as a two-column, seventeen-row table that pairs right-anchored captions
 * with left-anchored value labels.
 */
using System.Windows.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using System.Drawing;
using System.Drawing.Design;
using GALDELIO.Core.Client;

namespace GALDELIO.Core.ToolLibrary
{
	partial class PritalioTaskControl:UserControl, ITaskControl, ILocalizable
	{
		#region Window Components Region
		
		/// <summary>
		/// Layout stays suspended until every label is placed, so the table arranges its rows once
		/// at the end.
		/// </summary>
		private void InitializeComponent()
		{
			m_MainLayout = new System.Windows.Forms.TableLayoutPanel();
			m_lblFeedSpeed = new CProLabel();
			m_lblRotationSpeed = new CProLabel();
			m_lblZSpeed = new CProLabel();
			m_lblMaxLifeCycle = new CProLabel();
			m_txtFeedSpeed = new CProLabel();
			m_txtRotationSpeed = new CProLabel();
			m_txtZSpeed = new CProLabel();
			m_txtMaxLifeCycle = new CProLabel();
			m_RepetitionSpeed1 = new CProLabel();
			m_RepetitionSpeedLbl1 = new CProLabel();
			m_RepetitionSpeed2 = new CProLabel();
			m_RepetitionSpeedLbl2 = new CProLabel();
			m_RepetitionSpeed3 = new CProLabel();
			m_RepetitionSpeedLbl3 = new CProLabel();

			m_LaserEnergyOffset = new CProLabel();
			m_LblLaserEnergyOffset = new CProLabel();

			m_LaserGain = new CProLabel();
			m_LblLaserGain = new CProLabel();


			myZPenetrationOffsetLbl = new CProLabel();	
			myLaserOnDelay = new CProLabel();			
			myLaserOffDelay = new CProLabel();			
			myRepetition = new CProLabel();				
			myMaxPenetrationLbl = new CProLabel();		
			myLaserPower = new CProLabel();			
			myDiameter = new CProLabel();				
			myDispPressure = new CProLabel();			
			myDispMinTempr = new CProLabel();			
			myDispTime = new CProLabel();				
			myDispMaxTempr = new CProLabel();			

			myZPenetrationDescrOffsetLbl = new CProLabel();		
			myLaserOnDelayLbl= new CProLabel();				
			myLaserOffDelayLbl = new CProLabel();			
			myRepetitionLbl = new CProLabel();				
			myMaxPenetrationDescrLbl = new CProLabel();		
			myLaserPowerLbl = new CProLabel();			
			myDiameterLbl = new CProLabel();				
			myDispPressureLbl = new CProLabel();			
			myDispMinTemprLbl = new CProLabel();			
			myDispTimeLbl = new CProLabel();				
			myDispMaxTemprLbl = new CProLabel();			

			this.m_MainLayout.SuspendLayout();
			this.SuspendLayout();
			
			// MainLayout
			
			this.m_MainLayout.ColumnCount = 2;
			this.m_MainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.m_MainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.m_MainLayout.Location = new System.Drawing.Point(5, 5);
			this.m_MainLayout.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_MainLayout.AutoSize = true;
			this.m_MainLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.m_MainLayout.MinimumSize = new System.Drawing.Size(250, 60);
			this.m_MainLayout.RowCount = 17;
			this.m_MainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.m_MainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.m_MainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.m_MainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.m_MainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.m_MainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.m_MainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.m_MainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.m_MainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.m_MainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.m_MainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.m_MainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.m_MainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.m_MainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.m_MainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.m_MainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.m_MainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.m_MainLayout.Size = new System.Drawing.Size(250, 290);
			this.m_MainLayout.TabIndex = 6;
			
			// m_lblFeedSpeed
			this.m_MainLayout.Controls.Add(this.m_lblFeedSpeed, 0, 0);
			this.m_lblFeedSpeed.Translate = "m_lblFeedSpeed";
			this.m_lblFeedSpeed.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
			this.m_lblFeedSpeed.ThemeID = StyleTheme.MainDescr;
			this.m_lblFeedSpeed.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.m_lblFeedSpeed.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
			this.m_lblFeedSpeed.AutoSize = true;
			this.m_lblFeedSpeed.Location = new System.Drawing.Point(3, 1);
			this.m_lblFeedSpeed.Size = new System.Drawing.Size(6, 17);
			this.m_lblFeedSpeed.TabIndex = 0;
			this.m_lblFeedSpeed.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.m_lblFeedSpeed.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			// m_lblRotationSpeed
			this.m_MainLayout.Controls.Add(this.m_lblRotationSpeed, 0, 1);
			this.m_lblRotationSpeed.Translate = "m_lblRotationSpeed";
			this.m_lblRotationSpeed.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
			this.m_lblRotationSpeed.ThemeID = StyleTheme.MainDescr;
			this.m_lblRotationSpeed.Anchor = (System.Windows.Forms.AnchorStyles.Right);
			this.m_lblRotationSpeed.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
			this.m_lblRotationSpeed.AutoSize = true;
			this.m_lblRotationSpeed.Location = new System.Drawing.Point(3, 20);
			this.m_lblRotationSpeed.Size = new System.Drawing.Size(6, 17);
			this.m_lblRotationSpeed.TabIndex = 1;
			this.m_lblRotationSpeed.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.m_lblRotationSpeed.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			// m_lblZSpeed
			this.m_MainLayout.Controls.Add(this.m_lblZSpeed, 0, 2);
			this.m_lblZSpeed.Translate = "m_lblZSpeed";
			this.m_lblZSpeed.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
			this.m_lblZSpeed.ThemeID = StyleTheme.MainDescr;
			this.m_lblZSpeed.Anchor = (System.Windows.Forms.AnchorStyles.Right);
			this.m_lblZSpeed.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
			this.m_lblZSpeed.AutoSize = true;
			this.m_lblZSpeed.Location = new System.Drawing.Point(3, 39);
			this.m_lblZSpeed.Size = new System.Drawing.Size(6, 17);
			this.m_lblZSpeed.TabIndex = 2;
			this.m_lblZSpeed.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.m_lblZSpeed.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			// m_lblMaxLifeCycle
			this.m_MainLayout.Controls.Add(this.m_lblMaxLifeCycle, 0, 3);
			this.m_lblMaxLifeCycle.Translate = "m_lblMaxLifeCycle";
			this.m_lblMaxLifeCycle.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
			this.m_lblMaxLifeCycle.ThemeID = StyleTheme.MainDescr;
			this.m_lblMaxLifeCycle.Anchor = (System.Windows.Forms.AnchorStyles.Right);
			this.m_lblMaxLifeCycle.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
			this.m_lblMaxLifeCycle.AutoSize = true;
			this.m_lblMaxLifeCycle.Location = new System.Drawing.Point(3, 58);
			this.m_lblMaxLifeCycle.Size = new System.Drawing.Size(6, 17);
			this.m_lblMaxLifeCycle.TabIndex = 7;
			this.m_lblMaxLifeCycle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.m_lblMaxLifeCycle.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

			// m_RepetitionSpeedLbl1
			this.m_RepetitionSpeedLbl1.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.m_RepetitionSpeedLbl1.AutoSize = true;
			this.m_RepetitionSpeedLbl1.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
			this.m_RepetitionSpeedLbl1.Location = new System.Drawing.Point(3, 1);
			this.m_RepetitionSpeedLbl1.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
			this.m_RepetitionSpeedLbl1.Size = new System.Drawing.Size(6, 17);
			this.m_RepetitionSpeedLbl1.TabIndex = 0;
			this.m_RepetitionSpeedLbl1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.m_RepetitionSpeedLbl1.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.m_RepetitionSpeedLbl1.ThemeID = StyleTheme.MainDescr;
			// m_RepetitionSpeed1
			this.m_RepetitionSpeed1.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.m_RepetitionSpeed1.AutoSize = true;
			this.m_RepetitionSpeed1.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
			this.m_RepetitionSpeed1.Location = new System.Drawing.Point(15, 1);
			this.m_RepetitionSpeed1.Translate = "";
			this.m_RepetitionSpeed1.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
			this.m_RepetitionSpeed1.Size = new System.Drawing.Size(53, 17);
			this.m_RepetitionSpeed1.TabIndex = 3;
			this.m_RepetitionSpeed1.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.m_RepetitionSpeed1.ThemeID = StyleTheme.MainDescr;


			this.m_LblLaserEnergyOffset.Translate = "m_LaserEnergyOffset";
			this.m_LblLaserEnergyOffset.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
			this.m_LblLaserEnergyOffset.ThemeID = StyleTheme.MainDescr;
			this.m_LblLaserEnergyOffset.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.m_LblLaserEnergyOffset.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
			this.m_LblLaserEnergyOffset.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.m_LblLaserEnergyOffset.AutoSize = true;
			this.m_LblLaserEnergyOffset.Location = new System.Drawing.Point(3, 231);
			this.m_LblLaserEnergyOffset.Size = new System.Drawing.Size(6, 17);
			this.m_LblLaserEnergyOffset.TabIndex = 24;
			this.m_LblLaserEnergyOffset.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.m_MainLayout.Controls.Add(m_LblLaserEnergyOffset, 0, 15);

			
			this.m_LblLaserGain.Translate = "m_LaserGain";
			this.m_LblLaserGain.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
			this.m_LblLaserGain.ThemeID = StyleTheme.MainDescr;
			this.m_LblLaserGain.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.m_LblLaserGain.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
			this.m_LblLaserGain.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.m_LblLaserGain.AutoSize = true;
			this.m_LblLaserGain.Location = new System.Drawing.Point(3, 231);
			this.m_LblLaserGain.Size = new System.Drawing.Size(6, 17);
			this.m_LblLaserGain.TabIndex = 23;
			this.m_LblLaserGain.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.m_MainLayout.Controls.Add(this.m_LblLaserGain, 0, 16);


			//m_txtFeedSpeed
			this.m_MainLayout.Controls.Add(this.m_txtFeedSpeed, 1, 0);
			this.m_txtFeedSpeed.Translate = "";
			this.m_txtFeedSpeed.Location = new System.Drawing.Point(15, 1);
			this.m_txtFeedSpeed.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
			this.m_txtFeedSpeed.ThemeID = StyleTheme.MainDescr;
			this.m_txtFeedSpeed.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.m_txtFeedSpeed.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.m_txtFeedSpeed.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
			this.m_txtFeedSpeed.AutoSize = true;
			this.m_txtFeedSpeed.Size = new System.Drawing.Size(53, 17);
			this.m_txtFeedSpeed.TabIndex = 3;
			//m_txtRotationSpeed
			this.m_MainLayout.Controls.Add(this.m_txtRotationSpeed, 1, 1);
			this.m_txtRotationSpeed.Translate = "";
			this.m_txtRotationSpeed.Location = new System.Drawing.Point(15, 20);
			this.m_txtRotationSpeed.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
			this.m_txtRotationSpeed.ThemeID = StyleTheme.MainDescr;
			this.m_txtRotationSpeed.Anchor = (System.Windows.Forms.AnchorStyles.Left);
			this.m_txtRotationSpeed.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.m_txtRotationSpeed.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
			this.m_txtRotationSpeed.AutoSize = true;
			this.m_txtRotationSpeed.Size = new System.Drawing.Size(48, 17);
			this.m_txtRotationSpeed.TabIndex = 4;
			//m_txtZSpeed
			this.m_MainLayout.Controls.Add(this.m_txtZSpeed, 1, 2);
			this.m_txtZSpeed.Translate = "";
			this.m_txtZSpeed.Location = new System.Drawing.Point(15, 39);
			this.m_txtZSpeed.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
			this.m_txtZSpeed.ThemeID = StyleTheme.MainDescr;
			this.m_txtZSpeed.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.m_txtZSpeed.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.m_txtZSpeed.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
			this.m_txtZSpeed.AutoSize = true;
			this.m_txtZSpeed.Size = new System.Drawing.Size(64, 17);
			this.m_txtZSpeed.TabIndex = 5;
			//m_txtMaxLifeCycle
			this.m_MainLayout.Controls.Add(this.m_txtMaxLifeCycle, 1, 3);
			this.m_txtMaxLifeCycle.Translate = "";
			this.m_txtMaxLifeCycle.Location = new System.Drawing.Point(15, 58);
			this.m_txtMaxLifeCycle.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
			this.m_txtMaxLifeCycle.ThemeID = StyleTheme.MainDescr;
			this.m_txtMaxLifeCycle.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.m_txtMaxLifeCycle.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.m_txtMaxLifeCycle.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
			this.m_txtMaxLifeCycle.AutoSize = true;
			this.m_txtMaxLifeCycle.Size = new System.Drawing.Size(48, 17);
			this.m_txtMaxLifeCycle.TabIndex = 6;

			this.m_LaserEnergyOffset.Translate = "";
			this.m_LaserEnergyOffset.Location = new System.Drawing.Point(15, 115);
			this.m_LaserEnergyOffset.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
			this.m_LaserEnergyOffset.ThemeID = StyleTheme.MainDescr;
			this.m_LaserEnergyOffset.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.m_LaserEnergyOffset.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.m_LaserEnergyOffset.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
			this.m_LaserEnergyOffset.AutoSize = true;
			this.m_LaserEnergyOffset.Size = new System.Drawing.Size(31, 17);
			this.m_LaserEnergyOffset.TabIndex = 23;

			this.m_MainLayout.Controls.Add(this.m_LaserEnergyOffset, 1, 15);

			this.m_LaserGain.Translate = "";
			this.m_LaserGain.Location = new System.Drawing.Point(15, 115);
			this.m_LaserGain.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
			this.m_LaserGain.ThemeID = StyleTheme.MainDescr;
			this.m_LaserGain.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.m_LaserGain.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.m_LaserGain.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
			this.m_LaserGain.AutoSize = true;
			this.m_LaserGain.Size = new System.Drawing.Size(31, 17);
			this.m_LaserGain.TabIndex = 23;

			this.m_MainLayout.Controls.Add(this.m_LaserGain, 1, 16);
			
			//myZPenetrationOffsetLbl
			this.m_MainLayout.Controls.Add(this.myZPenetrationOffsetLbl, 1, 5);
			this.myZPenetrationOffsetLbl.AutoSize = true;
			this.myZPenetrationOffsetLbl.Translate = "";
			this.myZPenetrationOffsetLbl.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
			this.myZPenetrationOffsetLbl.ThemeID = StyleTheme.MainDescr;
			this.myZPenetrationOffsetLbl.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.myZPenetrationOffsetLbl.Location = new System.Drawing.Point(15, 96);
			this.myZPenetrationOffsetLbl.Size = new System.Drawing.Size(57, 17);
			this.myZPenetrationOffsetLbl.TabIndex = 21;
			this.myZPenetrationOffsetLbl.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.myZPenetrationOffsetLbl.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
			//myLaserOnDelay
			this.m_MainLayout.Controls.Add(this.myLaserOnDelay, 1, 12);
			this.myLaserOnDelay.Translate = "";
			this.myLaserOnDelay.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
			this.myLaserOnDelay.Location = new System.Drawing.Point(15, 231);
			this.myLaserOnDelay.ThemeID = StyleTheme.MainDescr;
			this.myLaserOnDelay.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.myLaserOnDelay.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.myLaserOnDelay.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
			this.myLaserOnDelay.AutoSize = true;
			this.myLaserOnDelay.Size = new System.Drawing.Size(49, 17);
			this.myLaserOnDelay.TabIndex = 19;
			//myLaserOffDelay
			this.m_MainLayout.Controls.Add(this.myLaserOffDelay, 1, 13);
			this.myLaserOffDelay.Translate = "";
			this.myLaserOffDelay.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
			this.myLaserOffDelay.Location = new System.Drawing.Point(15, 251);
			this.myLaserOffDelay.ThemeID = StyleTheme.MainDescr;
			this.myLaserOffDelay.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.myLaserOffDelay.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.myLaserOffDelay.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
			this.myLaserOffDelay.AutoSize = true;
			this.myLaserOffDelay.Size = new System.Drawing.Size(42, 17);
			this.myLaserOffDelay.TabIndex = 20;
			//myRepetition
			this.m_MainLayout.Controls.Add(this.myRepetition, 1, 14);
			this.myRepetition.Translate = "";
			this.myRepetition.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
			this.myRepetition.Location = new System.Drawing.Point(15, 271);
			this.myRepetition.ThemeID = StyleTheme.MainDescr;
			this.myRepetition.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.myRepetition.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.myRepetition.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
			this.myRepetition.AutoSize = true;
			this.myRepetition.Size = new System.Drawing.Size(20, 17);
			this.myRepetition.TabIndex = 21;
			
			//myMaxPenetrationLbl
			this.m_MainLayout.Controls.Add(this.myMaxPenetrationLbl, 1, 4);
			this.myMaxPenetrationLbl.Translate = "";
			this.myMaxPenetrationLbl.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
			this.myMaxPenetrationLbl.ThemeID = StyleTheme.MainDescr;
			this.myMaxPenetrationLbl.Anchor = (System.Windows.Forms.AnchorStyles.Left);
			this.myMaxPenetrationLbl.Location = new System.Drawing.Point(15, 77);
			this.myMaxPenetrationLbl.AutoSize = true;
			this.myMaxPenetrationLbl.Size = new System.Drawing.Size(46, 17);
			this.myMaxPenetrationLbl.TabIndex = 20;
			this.myMaxPenetrationLbl.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.myMaxPenetrationLbl.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
			//myLaserPower
			this.m_MainLayout.Controls.Add(this.myLaserPower, 1, 11);
			this.myLaserPower.Translate = "";
			this.myLaserPower.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
			this.myLaserPower.Location = new System.Drawing.Point(15, 211);
			this.myLaserPower.ThemeID = StyleTheme.MainDescr;
			this.myLaserPower.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.myLaserPower.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.myLaserPower.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
			this.myLaserPower.AutoSize = true;
			this.myLaserPower.Size = new System.Drawing.Size(46, 17);
			this.myLaserPower.TabIndex = 18;
			//myDiameter
			this.m_MainLayout.Controls.Add(this.myDiameter, 1, 6);
			this.myDiameter.Translate = "";
			this.myDiameter.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
			this.myDiameter.Location = new System.Drawing.Point(15, 115);
			this.myDiameter.ThemeID = StyleTheme.MainDescr;
			this.myDiameter.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.myDiameter.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.myDiameter.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
			this.myDiameter.AutoSize = true;
			this.myDiameter.Size = new System.Drawing.Size(31, 17);
			this.myDiameter.TabIndex = 22;
			//myDispPressure
			this.m_MainLayout.Controls.Add(this.myDispPressure, 1, 7);
			this.myDispPressure.Translate = "";
			this.myDispPressure.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
			this.myDispPressure.Location = new System.Drawing.Point(15, 134);
			this.myDispPressure.ThemeID = StyleTheme.MainDescr;
			this.myDispPressure.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.myDispPressure.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.myDispPressure.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
			this.myDispPressure.AutoSize = true;
			this.myDispPressure.Size = new System.Drawing.Size(34, 17);
			this.myDispPressure.TabIndex = 13;
			//myDispMinTempr
			this.m_MainLayout.Controls.Add(this.myDispMinTempr, 1, 9);
			this.myDispMinTempr.Translate = "";
			this.myDispMinTempr.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
			this.myDispMinTempr.Location = new System.Drawing.Point(15, 172);
			this.myDispMinTempr.ThemeID = StyleTheme.MainDescr;
			this.myDispMinTempr.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.myDispMinTempr.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.myDispMinTempr.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
			this.myDispMinTempr.AutoSize = true;
			this.myDispMinTempr.Size = new System.Drawing.Size(27, 17);
			this.myDispMinTempr.TabIndex = 16;
			//myDispTime
			this.m_MainLayout.Controls.Add(this.myDispTime, 1, 8);
			this.myDispTime.Translate = "";
			this.myDispTime.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
			this.myDispTime.Location = new System.Drawing.Point(15, 153);
			this.myDispTime.ThemeID = StyleTheme.MainDescr;
			this.myDispTime.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.myDispTime.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.myDispTime.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
			this.myDispTime.AutoSize = true;
			this.myDispTime.Size = new System.Drawing.Size(31, 17);
			this.myDispTime.TabIndex = 14;
			//myDispMaxTempr
			this.m_MainLayout.Controls.Add(this.myDispMaxTempr, 1, 10);
			this.myDispMaxTempr.Translate = "";
			this.myDispMaxTempr.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
			this.myDispMaxTempr.Location = new System.Drawing.Point(15, 191);
			this.myDispMaxTempr.ThemeID = StyleTheme.MainDescr;
			this.myDispMaxTempr.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.myDispMaxTempr.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.myDispMaxTempr.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
			this.myDispMaxTempr.AutoSize = true;
			this.myDispMaxTempr.Size = new System.Drawing.Size(27, 17);
			this.myDispMaxTempr.TabIndex = 17;
			
			//myZPenetrationDescrOffsetLbl
			this.m_MainLayout.Controls.Add(this.myZPenetrationDescrOffsetLbl, 0, 5);
			this.myZPenetrationDescrOffsetLbl.AutoSize = true;
			this.myZPenetrationDescrOffsetLbl.Translate = string.Empty;
			this.myZPenetrationDescrOffsetLbl.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
			this.myZPenetrationDescrOffsetLbl.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.myZPenetrationDescrOffsetLbl.ThemeID = StyleTheme.MainDescr;
			this.myZPenetrationDescrOffsetLbl.Location = new System.Drawing.Point(3, 96);
			this.myZPenetrationDescrOffsetLbl.Size = new System.Drawing.Size(6, 17);
			this.myZPenetrationDescrOffsetLbl.TabIndex = 19;
			this.myZPenetrationDescrOffsetLbl.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.myZPenetrationDescrOffsetLbl.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;

			// myLaserOnDelayLbl 
			this.m_MainLayout.Controls.Add(myLaserOnDelayLbl, 0, 12);
			this.myLaserOnDelayLbl.Translate = "myLaserOnDelayLbl";
			this.myLaserOnDelayLbl.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
			this.myLaserOnDelayLbl.Anchor = (System.Windows.Forms.AnchorStyles.Right);
			this.myLaserOnDelayLbl.ThemeID = StyleTheme.MainDescr;
			this.myLaserOnDelayLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.myLaserOnDelayLbl.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
			this.myLaserOnDelayLbl.AutoSize = true;
			this.myLaserOnDelayLbl.Location = new System.Drawing.Point(3, 231);
			this.myLaserOnDelayLbl.Size = new System.Drawing.Size(6, 17);
			this.myLaserOnDelayLbl.TabIndex = 23;
			this.myLaserOnDelayLbl.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

			//myLaserOffDelayLbl
			this.m_MainLayout.Controls.Add(this.myLaserOffDelayLbl, 0, 13);
			this.myLaserOffDelayLbl.Translate = "myLaserOffDelayLbl";
			this.myLaserOffDelayLbl.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
			this.myLaserOffDelayLbl.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.myLaserOffDelayLbl.ThemeID = StyleTheme.MainDescr;
			this.myLaserOffDelayLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.myLaserOffDelayLbl.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
			this.myLaserOffDelayLbl.AutoSize = true;
			this.myLaserOffDelayLbl.Location = new System.Drawing.Point(3, 251);
			this.myLaserOffDelayLbl.Size = new System.Drawing.Size(6, 17);
			this.myLaserOffDelayLbl.TabIndex = 24;
			this.myLaserOffDelayLbl.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			
			//myRepetitionLbl
			this.m_MainLayout.Controls.Add(this.myRepetitionLbl, 0, 14);
			this.myRepetitionLbl.Translate = "myRepetitionLbl";
			this.myRepetitionLbl.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
			this.myRepetitionLbl.Location = new System.Drawing.Point(3, 271);
			this.myRepetitionLbl.Anchor = (System.Windows.Forms.AnchorStyles.Right);
			this.myRepetitionLbl.ThemeID = StyleTheme.MainDescr;
			this.myRepetitionLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.myRepetitionLbl.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
			this.myRepetitionLbl.AutoSize = true;
			this.myRepetitionLbl.Size = new System.Drawing.Size(6, 17);
			this.myRepetitionLbl.TabIndex = 25;
			this.myRepetitionLbl.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			//myMaxPenetrationDescrLbl
			this.m_MainLayout.Controls.Add(this.myMaxPenetrationDescrLbl, 0, 4);
			this.myMaxPenetrationDescrLbl.Translate = "myMaxPenetrationDescrLbl";
			this.myMaxPenetrationDescrLbl.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
			this.myMaxPenetrationDescrLbl.Anchor = (System.Windows.Forms.AnchorStyles.Right);
			this.myMaxPenetrationDescrLbl.ThemeID = StyleTheme.MainDescr;
			this.myMaxPenetrationDescrLbl.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
			this.myMaxPenetrationDescrLbl.AutoSize = true;
			this.myMaxPenetrationDescrLbl.Location = new System.Drawing.Point(3, 77);
			this.myMaxPenetrationDescrLbl.Size = new System.Drawing.Size(6, 17);
			this.myMaxPenetrationDescrLbl.TabIndex = 18;
			this.myMaxPenetrationDescrLbl.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			//myLaserPowerLbl
			this.m_MainLayout.Controls.Add(this.myLaserPowerLbl, 0, 11);
			this.myLaserPowerLbl.Translate = "myLaserPowerLbl";
			this.myLaserPowerLbl.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
			this.myLaserPowerLbl.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.myLaserPowerLbl.ThemeID = StyleTheme.MainDescr;
			this.myLaserPowerLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.myLaserPowerLbl.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
			this.myLaserPowerLbl.AutoSize = true;
			this.myLaserPowerLbl.Location = new System.Drawing.Point(3, 211);
			this.myLaserPowerLbl.Size = new System.Drawing.Size(6, 17);
			this.myLaserPowerLbl.TabIndex = 22;
			this.myLaserPowerLbl.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			//myDiameterLbl
			this.m_MainLayout.Controls.Add(this.myDiameterLbl, 0, 6);
			this.myDiameterLbl.Translate = "myDiameterLbl";
			this.myDiameterLbl.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
			this.myDiameterLbl.Anchor = (System.Windows.Forms.AnchorStyles.Right);
			this.myDiameterLbl.ThemeID = StyleTheme.MainDescr;
			this.myDiameterLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.myDiameterLbl.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
			this.myDiameterLbl.AutoSize = true;
			this.myDiameterLbl.Location = new System.Drawing.Point(3, 115);
			this.myDiameterLbl.Size = new System.Drawing.Size(6, 17);
			this.myDiameterLbl.TabIndex = 25;
			this.myDiameterLbl.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			//myDispPressureLbl
			this.m_MainLayout.Controls.Add(this.myDispPressureLbl, 0, 7);
			this.myDispPressureLbl.Translate = "myDispPressureLbl";
			this.myDispPressureLbl.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
			this.myDispPressureLbl.Anchor = (System.Windows.Forms.AnchorStyles.Right);
			this.myDispPressureLbl.ThemeID = StyleTheme.MainDescr;
			this.myDispPressureLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.myDispPressureLbl.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
			this.myDispPressureLbl.AutoSize = true;
			this.myDispPressureLbl.Location = new System.Drawing.Point(3, 134);
			this.myDispPressureLbl.Size = new System.Drawing.Size(6, 17);
			this.myDispPressureLbl.TabIndex = 9;
			this.myDispPressureLbl.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			//myDispMinTemprLbl
			this.m_MainLayout.Controls.Add(this.myDispMinTemprLbl, 0, 9);
			this.myDispMinTemprLbl.Translate = "myDispMinTemprLbl";
			this.myDispMinTemprLbl.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
			this.myDispMinTemprLbl.Anchor = (System.Windows.Forms.AnchorStyles.Right);
			this.myDispMinTemprLbl.ThemeID = StyleTheme.MainDescr;
			this.myDispMinTemprLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.myDispMinTemprLbl.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
			this.myDispMinTemprLbl.AutoSize = true;
			this.myDispMinTemprLbl.Location = new System.Drawing.Point(3, 172);
			this.myDispMinTemprLbl.Size = new System.Drawing.Size(6, 17);
			this.myDispMinTemprLbl.TabIndex = 11;
			this.myDispMinTemprLbl.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			//myDispTimeLbl
			this.m_MainLayout.Controls.Add(this.myDispTimeLbl, 0, 8);
			this.myDispTimeLbl.Translate = "myDispTimeLbl";
			this.myDispTimeLbl.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
			this.myDispTimeLbl.Anchor = (System.Windows.Forms.AnchorStyles.Right);
			this.myDispTimeLbl.ThemeID = StyleTheme.MainDescr;
			this.myDispTimeLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.myDispTimeLbl.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
			this.myDispTimeLbl.AutoSize = true;
			this.myDispTimeLbl.Location = new System.Drawing.Point(3, 153);
			this.myDispTimeLbl.Size = new System.Drawing.Size(6, 17);
			this.myDispTimeLbl.TabIndex = 8;
			this.myDispTimeLbl.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			//myDispMaxTemprLbl
			this.m_MainLayout.Controls.Add(this.myDispMaxTemprLbl, 0, 10);
			this.myDispMaxTemprLbl.Translate = "myDispMaxTemprLbl";
			this.myDispMaxTemprLbl.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
			this.myDispMaxTemprLbl.Anchor = (System.Windows.Forms.AnchorStyles.Right);
			this.myDispMaxTemprLbl.ThemeID = StyleTheme.MainDescr;
			this.myDispMaxTemprLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.myDispMaxTemprLbl.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
			this.myDispMaxTemprLbl.AutoSize = true;
			this.myDispMaxTemprLbl.Location = new System.Drawing.Point(3, 191);
			this.myDispMaxTemprLbl.Size = new System.Drawing.Size(6, 17);
			this.myDispMaxTemprLbl.TabIndex = 10;
			this.myDispMaxTemprLbl.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			// 
			// PritalioTaskControl
			// 
			this.Controls.Add(this.m_MainLayout);
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Padding = new System.Windows.Forms.Padding(5);
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Size = new System.Drawing.Size(260, 300);
			this.m_MainLayout.ResumeLayout(false);
			this.m_MainLayout.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

	}
}
