using System;
using System.Collections.Generic;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.CPro2DBase.Machines;

namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>
    /// GUI-Dialog for defining material properties
    /// </summary>
    public partial class FormMaterialParameters : GALDELIO.Core.UI.Common.OperationView
    {
        /// <summary>
        /// Document Title of this view
        /// </summary>
        public override String ViewTitle
        {
            get { return Strings.MaterialParametersTitle; }
        }

        /// <summary>
        /// Returns the help file name for this form
        /// </summary>
        public override string HelpFileName
        {
            get { return Constants.HelpFileName; }
        }


        /// <summary>
        /// set the default values for the UI controls
        /// </summary>
        private void setDefaults()
        {
            // Size X
            mySizeX.UnitData = parameters().UnitSizeData;
            mySizeX.UnitInfo = parameters().UnitInfoSize;
            mySizeX.MinValue = parameters().GuiSizeMinimum;
            mySizeX.MaxValue = parameters().GuiSizeMaximum;
            // Step sizes are appended to whatever list the designer loaded from resources. Calling
            // this method more than once would add duplicate steps.
            mySizeX.StepValues.Add(0.1);
            mySizeX.StepValues.Add(1.0);
            mySizeX.StepValues.Add(10.0);

            // Size Y
            mySizeY.UnitData = parameters().UnitSizeData;
            mySizeY.UnitInfo = parameters().UnitInfoSize;
            mySizeY.MinValue = parameters().GuiSizeMinimum;
            mySizeY.MaxValue = parameters().GuiSizeMaximum;
            mySizeY.StepValues.Add(0.1);
            mySizeY.StepValues.Add(1.0);
            mySizeY.StepValues.Add(10.0);

            // Corner Setter
            myCornerSetter.CornerSetup.UnitData = parameters().UnitSizeData;
            myCornerSetter.CornerSetup.UnitInfo = parameters().UnitInfoSize;
            myCornerSetter.CornerSetup.MinValue = parameters().GuiSizeMinimum;
            myCornerSetter.CornerSetup.MaxValue = parameters().GuiSizeMaximum;

            // Material Thickness
            myMaterialThicknessSpn.UnitData = parameters().UnitSizeData;
            myMaterialThicknessSpn.UnitInfo = parameters().UnitInfoSize;
            myMaterialThicknessSpn.MinValue = parameters().GuiMaterialMinimum;
            myMaterialThicknessSpn.MaxValue = parameters().GuiMaterialMaximum;
            myMaterialThicknessSpn.StepValues.Add(0.1);
            myMaterialThicknessSpn.StepValues.Add(1.0);
            myMaterialThicknessSpn.StepValues.Add(10.0);

            // Underlay Plate
            myUnderlayPlateSpn.UnitData = parameters().UnitSizeData;
            myUnderlayPlateSpn.UnitInfo = parameters().UnitInfoSize;
            myUnderlayPlateSpn.MinValue = parameters().GuiMaterialMinimum;
            myUnderlayPlateSpn.MaxValue = parameters().GuiMaterialMaximum;
            myUnderlayPlateSpn.StepValues.Add(0.1);
            myUnderlayPlateSpn.StepValues.Add(1.0);
            myUnderlayPlateSpn.StepValues.Add(10.0);

            // Surface Level
            mySurfaceLevelLbl.UnitData = parameters().UnitSizeData;
            mySurfaceLevelLbl.UnitInfo = parameters().UnitInfoSize;

            // Surface Thickness
            mySurfaceThicknessSpn.UnitData = parameters().UnitSizeData;
            mySurfaceThicknessSpn.UnitInfo = parameters().UnitInfoSize;
            // Zero is allowed, unlike the material thickness spinners whose lower bound comes from
            // GuiMaterialMinimum.
            mySurfaceThicknessSpn.MinValue = 0.0;
            // The upper bound is GuiMaterialMinimum scaled by 1000, so it moves with that
            // parameter. For example, a minimum of 0.1 gives a maximum of 100.
            mySurfaceThicknessSpn.MaxValue = parameters().GuiMaterialMinimum * 1000;
            mySurfaceThicknessSpn.StepValues.Add(0.1);
            mySurfaceThicknessSpn.StepValues.Add(1.0);
            mySurfaceThicknessSpn.StepValues.Add(10.0);
        }

        /// <summary>
        /// Upadate all values of the UI-elemnents
        /// </summary>
        public override void UpdateView()
        {
            mySizeX.Value = parameters().LayoutSize.X;
            mySizeY.Value = parameters().LayoutSize.Y;
            myCornerSetter.CornerSetup.LocationX = parameters().LayoutBaseLeft.X;
            myCornerSetter.CornerSetup.LocationY = parameters().LayoutBaseLeft.Y;
            myMaterialThicknessSpn.Value = parameters().MaterialThickness;
            myUnderlayPlateSpn.Value = parameters().MaterialUnderlay;
            mySurfaceThicknessSpn.Value = parameters().SurfaceThickness;
            mySurfaceLevelLbl.Value = parameters().MaterialHeight;
            switch (parameters().MaterialType)
            {
                case ePcbMaterials.eMaterialFR4:
                    myMaterialTypeComboBox.SelectedIndex = eComboBoxEntries.eFR4;
                    break;
                case ePcbMaterials.eMaterialTeflon:
                    myMaterialTypeComboBox.SelectedIndex = eComboBoxEntries.eTeflon;
                    break;
                case ePcbMaterials.eMaterialPE:
                    myMaterialTypeComboBox.SelectedIndex = eComboBoxEntries.ePE;
                    break;
                case ePcbMaterials.eMaterialAlu:
                    myMaterialTypeComboBox.SelectedIndex = eComboBoxEntries.eAlu;
                    break;
                // Material types without a combo entry are shown as FR4. Applying without touching
                // the combo then writes FR4 back, because the index maps to eFR4.
                default:
                    myMaterialTypeComboBox.SelectedIndex = eComboBoxEntries.eFR4;
                    break;
            }

            // Only the matching button is checked. The radio group clears the other one, and each
            // change raises CheckedChanged on both buttons in turn.
            if (parameters().SurfaceApplication == ePcbMaterialApplication.eApplicationPcb)
                myApplicationPCBBtn.Checked = true;
            else
                myApplicationFrontPanelBtn.Checked = true;

            // Enable/Disable controls
            CallOnSizeChanged(this, new EventArgs());
        }


        /// <summary>
        /// Refreshes the Values from the UI-Controls
        /// </summary>
        /// <returns>Returns true, if the value of any property has changed</returns>
        public override bool ApplyValues()
        {
            bool hasChanged = false;

            // The |= operator evaluates every PropertyChanged call, so each value is written back
            // even after an earlier one has already reported a change.
            hasChanged |= parameters().LayoutBaseLeft.X.PropertyChanged(myCornerSetter.CornerSetup.LocationX);
            hasChanged |= parameters().LayoutBaseLeft.Y.PropertyChanged(myCornerSetter.CornerSetup.LocationY);
            hasChanged |= parameters().LayoutSize.X.PropertyChanged(mySizeX.Value);
            hasChanged |= parameters().LayoutSize.Y.PropertyChanged(mySizeY.Value);
            hasChanged |= parameters().MaterialThickness.PropertyChanged(myMaterialThicknessSpn.Value);
            hasChanged |= parameters().MaterialUnderlay.PropertyChanged(myUnderlayPlateSpn.Value);
            hasChanged |= parameters().SurfaceThickness.PropertyChanged(mySurfaceThicknessSpn.Value);

            // This starts from the current material so that a combo index outside the four known
            // entries keeps the stored type instead of forcing a default.
            ePcbMaterials newMaterial = parameters().MaterialType;
            switch (myMaterialTypeComboBox.SelectedIndex)
            {
                case eComboBoxEntries.eFR4:
                    newMaterial = ePcbMaterials.eMaterialFR4;
                    break;
                case eComboBoxEntries.ePE:
                    newMaterial = ePcbMaterials.eMaterialPE;
                    break;
                case eComboBoxEntries.eTeflon:
                    newMaterial = ePcbMaterials.eMaterialTeflon;
                    break;
                case eComboBoxEntries.eAlu:
                    newMaterial = ePcbMaterials.eMaterialAlu;
                    break;
                default:
                    break;
            }

            // Anything other than the PCB button being checked is treated as front panel.
            ePcbMaterialApplication newApplication = myApplicationPCBBtn.Checked ?
                ePcbMaterialApplication.eApplicationPcb : ePcbMaterialApplication.eApplicationFrontpanel;

            // Each spinner value is written back through PropertyChanged in the lines above, but
            // material and application are only stored after this check. They are compared here
            // first, while the parameters still hold the old values, so that a change to either of
            // them alone still reports true.
            if (!hasChanged)
            {
                hasChanged = parameters().MaterialType != newMaterial || parameters().SurfaceApplication != newApplication;
            }
            // These two are written on every call, even when unchanged. The parameters therefore
            // always match the dialog state once this method returns.
            parameters().SurfaceApplication.Value = newApplication;
            parameters().MaterialType.Value = newMaterial;

            return hasChanged;
        }

        /// <summary>
        /// Creates and arranges the controls of the dialog
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMaterialParameters));
            this.formGroupBox1 = new CProGroupBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.myApplicationPCBBtn = new CProRadioButton();
            this.myApplicationFrontPanelBtn = new CProRadioButton();
            this.myPropGB = new CProGroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.myUnderlayPlateSpn = new CProNumericUpDown();
            this.labelUnderlayPlateThickness = new CProLabel();
            this.labelMaterialThickness = new CProLabel();
            this.myMaterialThicknessSpn = new CProNumericUpDown();
            this.labelSurfaceThickness = new CProLabel();
            this.myMaterialTypeComboBox = new CProComboBox();
            this.mySurfaceThicknessSpn = new NumericUpDownValueList();
            this.labelMaterialType = new CProLabel();
            this.myLocationGB = new CProGroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.mySurfaceLevelLbl = new CProLabel();
            this.labelSurfaceLevel = new CProLabel();
            this.mySizeY = new CProNumericUpDown();
            this.mySizeX = new CProNumericUpDown();
            this.myCorners = new CProLabel();
            this.labelPosition = new CProLabel();
            this.labelSizeY = new CProLabel();
            this.labelWidth = new CProLabel();
            this.cProLineControl1 = new CProLineControl();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.myCornerSetter = new ControlCornerSetter();
            this.labelMachineAction = new CProLabel();
            System.Windows.Forms.TableLayoutPanel mainLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.myMainPanel.SuspendLayout();
            mainLayoutPanel.SuspendLayout();
            this.formGroupBox1.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.myPropGB.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myUnderlayPlateSpn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.myMaterialThicknessSpn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mySurfaceThicknessSpn)).BeginInit();
            this.myLocationGB.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mySizeY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mySizeX)).BeginInit();
            this.tableLayoutPanel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // myMainPanel
            // 
            this.myMainPanel.Controls.Add(mainLayoutPanel);
            this.myMainPanel.Size = new System.Drawing.Size(549, 607);
            // 
            // myUserBtnPanel
            // 
            this.myUserBtnPanel.Dock = System.Windows.Forms.DockStyle.None;
            this.myUserBtnPanel.Location = new System.Drawing.Point(0, 607);
            this.myUserBtnPanel.Size = new System.Drawing.Size(0, 0);
            // 
            // myBaseMainPanel
            // 
            this.myBaseMainPanel.Padding = new System.Windows.Forms.Padding(0, 39, 0, 0);
            this.myBaseMainPanel.Size = new System.Drawing.Size(549, 685);
            // 
            // mainLayoutPanel
            // 
            mainLayoutPanel.AutoSize = true;
            mainLayoutPanel.ColumnCount = 1;
            mainLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            mainLayoutPanel.Controls.Add(this.formGroupBox1, 0, 0);
            mainLayoutPanel.Controls.Add(this.myPropGB, 0, 1);
            mainLayoutPanel.Controls.Add(this.myLocationGB, 0, 2);
            mainLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            mainLayoutPanel.Location = new System.Drawing.Point(0, 0);
            mainLayoutPanel.Name = "mainLayoutPanel";
            mainLayoutPanel.RowCount = 3;
            mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            mainLayoutPanel.Size = new System.Drawing.Size(549, 607);
            mainLayoutPanel.TabIndex = 1;
            // 
            // formGroupBox1
            // 
            this.formGroupBox1.AutoSize = true;
            this.formGroupBox1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.formGroupBox1.BackColor = System.Drawing.Color.Transparent;
            this.formGroupBox1.BorderColor = System.Drawing.Color.FromArgb(165, 165, 165);
            this.formGroupBox1.Controls.Add(this.tableLayoutPanel3);
            this.formGroupBox1.CornerColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.formGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.formGroupBox1.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.formGroupBox1.ForeColor = System.Drawing.Color.Black;
            this.formGroupBox1.HeaderColor = System.Drawing.Color.FromArgb(127, 157, 185);
            this.formGroupBox1.HeaderVisible = true;
            this.formGroupBox1.Location = new System.Drawing.Point(10, 10);
            this.formGroupBox1.LookupKey = "MaterialParameters.Application";
            this.formGroupBox1.Margin = new System.Windows.Forms.Padding(10);
            this.formGroupBox1.Name = "formGroupBox1";
            this.formGroupBox1.Size = new System.Drawing.Size(529, 70);
            this.formGroupBox1.TabIndex = 2;
            this.formGroupBox1.TabStop = false;
            this.formGroupBox1.VisualTheme = StyleTheme.Light;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.AutoSize = true;
            this.tableLayoutPanel3.ColumnCount = 1;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.Controls.Add(this.myApplicationPCBBtn, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.myApplicationFrontPanelBtn, 0, 1);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 19);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 2;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(523, 48);
            this.tableLayoutPanel3.TabIndex = 4;
            // 
            // myApplicationPCBBtn
            // 
            this.myApplicationPCBBtn.AutoSize = true;
            this.myApplicationPCBBtn.BackColor = System.Drawing.Color.Transparent;
            this.myApplicationPCBBtn.Checked = true;
            this.myApplicationPCBBtn.CircleColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.myApplicationPCBBtn.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myApplicationPCBBtn.ForeColor = System.Drawing.Color.Black;
            this.myApplicationPCBBtn.FrameColor = System.Drawing.Color.FromArgb(22, 79, 142);
            this.myApplicationPCBBtn.HoverColor = System.Drawing.Color.FromArgb(0, 157, 224);
            this.myApplicationPCBBtn.HoverEnabled = true;
            this.myApplicationPCBBtn.Location = new System.Drawing.Point(3, 3);
            this.myApplicationPCBBtn.LookupKey = "MaterialParameters.PcbApplication";
            this.myApplicationPCBBtn.Name = "myApplicationPCBBtn";
            this.myApplicationPCBBtn.Size = new System.Drawing.Size(20, 18);
            this.myApplicationPCBBtn.TabIndex = 2;
            this.myApplicationPCBBtn.TabStop = true;
            this.myApplicationPCBBtn.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myApplicationPCBBtn.UseVisualStyleBackColor = false;
            this.myApplicationPCBBtn.VisualTheme = StyleTheme.Light;
            this.myApplicationPCBBtn.CheckedChanged += new System.EventHandler(this.onApplicationPCBCheckedChanged);
            // 
            // myApplicationFrontPanelBtn
            // 
            this.myApplicationFrontPanelBtn.AutoSize = true;
            this.myApplicationFrontPanelBtn.BackColor = System.Drawing.Color.Transparent;
            this.myApplicationFrontPanelBtn.CircleColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.myApplicationFrontPanelBtn.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myApplicationFrontPanelBtn.ForeColor = System.Drawing.Color.Black;
            this.myApplicationFrontPanelBtn.FrameColor = System.Drawing.Color.FromArgb(22, 79, 142);
            this.myApplicationFrontPanelBtn.HoverColor = System.Drawing.Color.FromArgb(0, 157, 224);
            this.myApplicationFrontPanelBtn.HoverEnabled = true;
            this.myApplicationFrontPanelBtn.Location = new System.Drawing.Point(3, 27);
            this.myApplicationFrontPanelBtn.LookupKey = "MaterialParameters.FrontPanelApplication";
            this.myApplicationFrontPanelBtn.Name = "myApplicationFrontPanelBtn";
            this.myApplicationFrontPanelBtn.Size = new System.Drawing.Size(20, 18);
            this.myApplicationFrontPanelBtn.TabIndex = 3;
            this.myApplicationFrontPanelBtn.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myApplicationFrontPanelBtn.UseVisualStyleBackColor = false;
            this.myApplicationFrontPanelBtn.VisualTheme = StyleTheme.Light;
            // 
            // myPropGB
            // 
            this.myPropGB.AutoSize = true;
            this.myPropGB.BackColor = System.Drawing.Color.Transparent;
            this.myPropGB.BorderColor = System.Drawing.Color.FromArgb(165, 165, 165);
            this.myPropGB.Controls.Add(this.tableLayoutPanel1);
            this.myPropGB.CornerColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.myPropGB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myPropGB.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myPropGB.ForeColor = System.Drawing.Color.Black;
            this.myPropGB.HeaderColor = System.Drawing.Color.FromArgb(127, 157, 185);
            this.myPropGB.HeaderVisible = true;
            this.myPropGB.Location = new System.Drawing.Point(10, 100);
            this.myPropGB.LookupKey = "MaterialParameters.Material";
            this.myPropGB.Margin = new System.Windows.Forms.Padding(10);
            this.myPropGB.Name = "myPropGB";
            this.myPropGB.Size = new System.Drawing.Size(529, 139);
            this.myPropGB.TabIndex = 0;
            this.myPropGB.TabStop = false;
            this.myPropGB.VisualTheme = StyleTheme.Light;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.myUnderlayPlateSpn, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.labelUnderlayPlateThickness, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.labelMaterialThickness, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.myMaterialThicknessSpn, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.labelSurfaceThickness, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.myMaterialTypeComboBox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.mySurfaceThicknessSpn, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelMaterialType, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 19);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(523, 117);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // myUnderlayPlateSpn
            // 
            this.myUnderlayPlateSpn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.myUnderlayPlateSpn.BackColor = System.Drawing.Color.White;
            this.myUnderlayPlateSpn.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myUnderlayPlateSpn.ForeColor = System.Drawing.Color.Black;
            this.myUnderlayPlateSpn.Increment = 0.1D;
            this.myUnderlayPlateSpn.Location = new System.Drawing.Point(9, 91);
            this.myUnderlayPlateSpn.MaxValue = 1000000D;
            this.myUnderlayPlateSpn.MeasureType = MeasureType.Length;
            this.myUnderlayPlateSpn.MinValue = 0D;
            this.myUnderlayPlateSpn.Name = "myUnderlayPlateSpn";
            this.myUnderlayPlateSpn.Size = new System.Drawing.Size(511, 23);
            this.myUnderlayPlateSpn.StepValues = ((System.Collections.Generic.List<double>)(resources.GetObject("myUnderlayPlateSpn.StepValues")));
            this.myUnderlayPlateSpn.TabIndex = 12;
            this.myUnderlayPlateSpn.UnitInfo = new UnitSystemInfo(LengthUnits.Millimeter, AngleUnits.Degrees, TimeUnits.Seconds);
            this.myUnderlayPlateSpn.Value = 0D;
            this.myUnderlayPlateSpn.ValueRangeType = ValueRangeType.Positive;
            this.myUnderlayPlateSpn.VisualTheme = StyleTheme.Light;
            // 
            // labelUnderlayPlateThickness
            // 
            this.labelUnderlayPlateThickness.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelUnderlayPlateThickness.AutoSize = true;
            this.labelUnderlayPlateThickness.BackColor = System.Drawing.Color.Transparent;
            this.labelUnderlayPlateThickness.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.labelUnderlayPlateThickness.ForeColor = System.Drawing.Color.Black;
            this.labelUnderlayPlateThickness.HasColon = true;
            this.labelUnderlayPlateThickness.LabelType = LabelType.Standard;
            this.labelUnderlayPlateThickness.Location = new System.Drawing.Point(3, 95);
            this.labelUnderlayPlateThickness.LookupKey = "MaterialParameters.UnderlayPlateThickness";
            this.labelUnderlayPlateThickness.Name = "labelUnderlayPlateThickness";
            this.labelUnderlayPlateThickness.Size = new System.Drawing.Size(0, 15);
            this.labelUnderlayPlateThickness.TabIndex = 6;
            this.labelUnderlayPlateThickness.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelUnderlayPlateThickness.UseMnemonic = false;
            this.labelUnderlayPlateThickness.VisualTheme = StyleTheme.Light;
            // 
            // labelMaterialThickness
            // 
            this.labelMaterialThickness.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelMaterialThickness.AutoSize = true;
            this.labelMaterialThickness.BackColor = System.Drawing.Color.Transparent;
            this.labelMaterialThickness.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.labelMaterialThickness.ForeColor = System.Drawing.Color.Black;
            this.labelMaterialThickness.HasColon = true;
            this.labelMaterialThickness.LabelType = LabelType.Standard;
            this.labelMaterialThickness.Location = new System.Drawing.Point(3, 66);
            this.labelMaterialThickness.LookupKey = "MaterialParameters.MaterialThickness";
            this.labelMaterialThickness.Name = "labelMaterialThickness";
            this.labelMaterialThickness.Size = new System.Drawing.Size(0, 15);
            this.labelMaterialThickness.TabIndex = 5;
            this.labelMaterialThickness.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelMaterialThickness.UseMnemonic = false;
            this.labelMaterialThickness.VisualTheme = StyleTheme.Light;
            // 
            // myMaterialThicknessSpn
            // 
            this.myMaterialThicknessSpn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.myMaterialThicknessSpn.BackColor = System.Drawing.Color.White;
            this.myMaterialThicknessSpn.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myMaterialThicknessSpn.ForeColor = System.Drawing.Color.Black;
            this.myMaterialThicknessSpn.Increment = 0.1D;
            this.myMaterialThicknessSpn.Location = new System.Drawing.Point(9, 62);
            this.myMaterialThicknessSpn.MaxValue = 1000000D;
            this.myMaterialThicknessSpn.MeasureType = MeasureType.Length;
            this.myMaterialThicknessSpn.MinValue = 0D;
            this.myMaterialThicknessSpn.Name = "myMaterialThicknessSpn";
            this.myMaterialThicknessSpn.Size = new System.Drawing.Size(511, 23);
            this.myMaterialThicknessSpn.StepValues = ((System.Collections.Generic.List<double>)(resources.GetObject("myMaterialThicknessSpn.StepValues")));
            this.myMaterialThicknessSpn.TabIndex = 10;
            this.myMaterialThicknessSpn.UnitInfo = new UnitSystemInfo(LengthUnits.Millimeter, AngleUnits.Degrees, TimeUnits.Seconds);
            this.myMaterialThicknessSpn.Value = 0D;
            this.myMaterialThicknessSpn.ValueRangeType = ValueRangeType.Positive;
            this.myMaterialThicknessSpn.VisualTheme = StyleTheme.Light;
            // 
            // labelSurfaceThickness
            // 
            this.labelSurfaceThickness.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelSurfaceThickness.AutoSize = true;
            this.labelSurfaceThickness.BackColor = System.Drawing.Color.Transparent;
            this.labelSurfaceThickness.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.labelSurfaceThickness.ForeColor = System.Drawing.Color.Black;
            this.labelSurfaceThickness.HasColon = true;
            this.labelSurfaceThickness.LabelType = LabelType.Standard;
            this.labelSurfaceThickness.Location = new System.Drawing.Point(3, 37);
            this.labelSurfaceThickness.LookupKey = "MaterialParameters.SurfaceThickness";
            this.labelSurfaceThickness.Name = "labelSurfaceThickness";
            this.labelSurfaceThickness.Size = new System.Drawing.Size(0, 15);
            this.labelSurfaceThickness.TabIndex = 4;
            this.labelSurfaceThickness.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelSurfaceThickness.UseMnemonic = false;
            this.labelSurfaceThickness.VisualTheme = StyleTheme.Light;
            // 
            // myMaterialTypeComboBox
            // 
            this.myMaterialTypeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.myMaterialTypeComboBox.BackColor = System.Drawing.Color.White;
            this.myMaterialTypeComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.myMaterialTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.myMaterialTypeComboBox.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myMaterialTypeComboBox.ForeColor = System.Drawing.Color.Black;
            this.myMaterialTypeComboBox.FormattingEnabled = true;
            this.myMaterialTypeComboBox.Location = new System.Drawing.Point(9, 3);
            this.myMaterialTypeComboBox.Name = "myMaterialTypeComboBox";
            this.myMaterialTypeComboBox.Size = new System.Drawing.Size(511, 24);
            this.myMaterialTypeComboBox.TabIndex = 3;
            this.myMaterialTypeComboBox.VisualTheme = StyleTheme.Light;
            this.myMaterialTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.onSelectedMaterialChanged);
            // 
            // mySurfaceThicknessSpn
            // 
            this.mySurfaceThicknessSpn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.mySurfaceThicknessSpn.BackColor = System.Drawing.Color.White;
            this.mySurfaceThicknessSpn.DecimalPlaces = 1;
            this.mySurfaceThicknessSpn.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.mySurfaceThicknessSpn.ForeColor = System.Drawing.Color.Black;
            this.mySurfaceThicknessSpn.Location = new System.Drawing.Point(9, 33);
            this.mySurfaceThicknessSpn.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.mySurfaceThicknessSpn.Name = "mySurfaceThicknessSpn";
            this.mySurfaceThicknessSpn.Size = new System.Drawing.Size(511, 23);
            this.mySurfaceThicknessSpn.StepValues = ((System.Collections.Generic.List<double>)(resources.GetObject("mySurfaceThicknessSpn.StepValues")));
            this.mySurfaceThicknessSpn.TabIndex = 9;
            this.mySurfaceThicknessSpn.VisualTheme = StyleTheme.Light;
            // 
            // labelMaterialType
            // 
            this.labelMaterialType.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelMaterialType.AutoSize = true;
            this.labelMaterialType.BackColor = System.Drawing.Color.Transparent;
            this.labelMaterialType.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.labelMaterialType.ForeColor = System.Drawing.Color.Black;
            this.labelMaterialType.HasColon = true;
            this.labelMaterialType.LabelType = LabelType.Standard;
            this.labelMaterialType.Location = new System.Drawing.Point(3, 7);
            this.labelMaterialType.LookupKey = "MaterialParameters.MaterialType";
            this.labelMaterialType.Name = "labelMaterialType";
            this.labelMaterialType.Size = new System.Drawing.Size(0, 15);
            this.labelMaterialType.TabIndex = 2;
            this.labelMaterialType.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelMaterialType.UseMnemonic = false;
            this.labelMaterialType.VisualTheme = StyleTheme.Light;
            // 
            // myLocationGB
            // 
            this.myLocationGB.BackColor = System.Drawing.Color.Transparent;
            this.myLocationGB.BorderColor = System.Drawing.Color.FromArgb(165, 165, 165);
            this.myLocationGB.Controls.Add(this.tableLayoutPanel2);
            this.myLocationGB.CornerColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.myLocationGB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myLocationGB.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myLocationGB.ForeColor = System.Drawing.Color.Black;
            this.myLocationGB.HeaderColor = System.Drawing.Color.FromArgb(127, 157, 185);
            this.myLocationGB.HeaderVisible = true;
            this.myLocationGB.Location = new System.Drawing.Point(10, 259);
            this.myLocationGB.LookupKey = "MaterialParameters.Location";
            this.myLocationGB.Margin = new System.Windows.Forms.Padding(10);
            this.myLocationGB.Name = "myLocationGB";
            this.myLocationGB.Size = new System.Drawing.Size(529, 338);
            this.myLocationGB.TabIndex = 1;
            this.myLocationGB.TabStop = false;
            this.myLocationGB.VisualTheme = StyleTheme.Light;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.mySurfaceLevelLbl, 1, 4);
            this.tableLayoutPanel2.Controls.Add(this.labelSurfaceLevel, 0, 4);
            this.tableLayoutPanel2.Controls.Add(this.mySizeY, 1, 3);
            this.tableLayoutPanel2.Controls.Add(this.mySizeX, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this.myCorners, 1, 5);
            this.tableLayoutPanel2.Controls.Add(this.labelPosition, 0, 5);
            this.tableLayoutPanel2.Controls.Add(this.labelSizeY, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.labelWidth, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.cProLineControl1, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel4, 0, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 19);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 7;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 99.0099F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 0.990099F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(523, 316);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // mySurfaceLevelLbl
            // 
            this.mySurfaceLevelLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.mySurfaceLevelLbl.AutoSize = true;
            this.mySurfaceLevelLbl.BackColor = System.Drawing.Color.Transparent;
            this.mySurfaceLevelLbl.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.mySurfaceLevelLbl.ForeColor = System.Drawing.Color.Black;
            this.mySurfaceLevelLbl.HasColon = false;
            this.mySurfaceLevelLbl.LabelType = LabelType.Standard;
            this.mySurfaceLevelLbl.Location = new System.Drawing.Point(9, 272);
            this.mySurfaceLevelLbl.LookupKey = "";
            this.mySurfaceLevelLbl.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.mySurfaceLevelLbl.Name = "mySurfaceLevelLbl";
            this.mySurfaceLevelLbl.Size = new System.Drawing.Size(511, 15);
            this.mySurfaceLevelLbl.TabIndex = 23;
            this.mySurfaceLevelLbl.Text = "mySurfaceLevelLbl";
            this.mySurfaceLevelLbl.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.mySurfaceLevelLbl.UseMnemonic = false;
            this.mySurfaceLevelLbl.VisualTheme = StyleTheme.Light;
            // 
            // labelSurfaceLevel
            // 
            this.labelSurfaceLevel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelSurfaceLevel.AutoSize = true;
            this.labelSurfaceLevel.BackColor = System.Drawing.Color.Transparent;
            this.labelSurfaceLevel.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.labelSurfaceLevel.ForeColor = System.Drawing.Color.Black;
            this.labelSurfaceLevel.HasColon = true;
            this.labelSurfaceLevel.LabelType = LabelType.Standard;
            this.labelSurfaceLevel.Location = new System.Drawing.Point(3, 272);
            this.labelSurfaceLevel.LookupKey = "MaterialParameters.SurfaceLevel";
            this.labelSurfaceLevel.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.labelSurfaceLevel.Name = "labelSurfaceLevel";
            this.labelSurfaceLevel.Size = new System.Drawing.Size(0, 15);
            this.labelSurfaceLevel.TabIndex = 22;
            this.labelSurfaceLevel.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelSurfaceLevel.UseMnemonic = false;
            this.labelSurfaceLevel.VisualTheme = StyleTheme.Light;
            // 
            // mySizeY
            // 
            this.mySizeY.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.mySizeY.BackColor = System.Drawing.Color.White;
            this.mySizeY.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.mySizeY.ForeColor = System.Drawing.Color.Black;
            this.mySizeY.Increment = 0.1D;
            this.mySizeY.Location = new System.Drawing.Point(9, 243);
            this.mySizeY.MaxValue = 1000000D;
            this.mySizeY.MeasureType = MeasureType.Length;
            this.mySizeY.MinValue = -1000000D;
            this.mySizeY.Name = "mySizeY";
            this.mySizeY.Size = new System.Drawing.Size(511, 23);
            this.mySizeY.StepValues = ((System.Collections.Generic.List<double>)(resources.GetObject("mySizeY.StepValues")));
            this.mySizeY.TabIndex = 15;
            this.mySizeY.UnitInfo = new UnitSystemInfo(LengthUnits.Millimeter, AngleUnits.Degrees, TimeUnits.Seconds);
            this.mySizeY.Value = 0D;
            this.mySizeY.ValueRangeType = ValueRangeType.All;
            this.mySizeY.VisualTheme = StyleTheme.Light;
            this.mySizeY.ValueChanged += new System.EventHandler(this.onSizeChanged);
            // 
            // mySizeX
            // 
            this.mySizeX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.mySizeX.BackColor = System.Drawing.Color.White;
            this.mySizeX.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.mySizeX.ForeColor = System.Drawing.Color.Black;
            this.mySizeX.Increment = 0.1D;
            this.mySizeX.Location = new System.Drawing.Point(9, 214);
            this.mySizeX.MaxValue = 1000000D;
            this.mySizeX.MeasureType = MeasureType.Length;
            this.mySizeX.MinValue = -1000000D;
            this.mySizeX.Name = "mySizeX";
            this.mySizeX.Size = new System.Drawing.Size(511, 23);
            this.mySizeX.StepValues = ((System.Collections.Generic.List<double>)(resources.GetObject("mySizeX.StepValues")));
            this.mySizeX.TabIndex = 14;
            this.mySizeX.UnitInfo = new UnitSystemInfo(LengthUnits.Millimeter, AngleUnits.Degrees, TimeUnits.Seconds);
            this.mySizeX.Value = 0D;
            this.mySizeX.ValueRangeType = ValueRangeType.All;
            this.mySizeX.VisualTheme = StyleTheme.Light;
            this.mySizeX.ValueChanged += new System.EventHandler(this.onSizeChanged);
            // 
            // myCorners
            // 
            this.myCorners.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.myCorners.AutoSize = true;
            this.myCorners.BackColor = System.Drawing.Color.Transparent;
            this.myCorners.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myCorners.ForeColor = System.Drawing.Color.Black;
            this.myCorners.HasColon = false;
            this.myCorners.LabelType = LabelType.Standard;
            this.myCorners.Location = new System.Drawing.Point(9, 290);
            this.myCorners.LookupKey = "";
            this.myCorners.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.myCorners.MinimumSize = new System.Drawing.Size(239, 24);
            this.myCorners.Name = "myCorners";
            this.myCorners.Size = new System.Drawing.Size(511, 24);
            this.myCorners.TabIndex = 20;
            this.myCorners.Text = "myCorners";
            this.myCorners.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myCorners.UseMnemonic = false;
            this.myCorners.VisualTheme = StyleTheme.Light;
            // 
            // labelPosition
            // 
            this.labelPosition.AutoSize = true;
            this.labelPosition.BackColor = System.Drawing.Color.Transparent;
            this.labelPosition.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.labelPosition.ForeColor = System.Drawing.Color.Black;
            this.labelPosition.HasColon = false;
            this.labelPosition.LabelType = LabelType.Standard;
            this.labelPosition.Location = new System.Drawing.Point(3, 290);
            this.labelPosition.LookupKey = "MaterialParameters.Position";
            this.labelPosition.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.labelPosition.Name = "labelPosition";
            this.labelPosition.Size = new System.Drawing.Size(0, 15);
            this.labelPosition.TabIndex = 19;
            this.labelPosition.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelPosition.UseMnemonic = false;
            this.labelPosition.VisualTheme = StyleTheme.Light;
            // 
            // labelSizeY
            // 
            this.labelSizeY.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelSizeY.AutoSize = true;
            this.labelSizeY.BackColor = System.Drawing.Color.Transparent;
            this.labelSizeY.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.labelSizeY.ForeColor = System.Drawing.Color.Black;
            this.labelSizeY.HasColon = true;
            this.labelSizeY.LabelType = LabelType.Standard;
            this.labelSizeY.Location = new System.Drawing.Point(3, 247);
            this.labelSizeY.LookupKey = "MaterialParameters.Height";
            this.labelSizeY.Name = "labelSizeY";
            this.labelSizeY.Size = new System.Drawing.Size(0, 15);
            this.labelSizeY.TabIndex = 16;
            this.labelSizeY.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelSizeY.UseMnemonic = false;
            this.labelSizeY.VisualTheme = StyleTheme.Light;
            // 
            // labelWidth
            // 
            this.labelWidth.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelWidth.AutoSize = true;
            this.labelWidth.BackColor = System.Drawing.Color.Transparent;
            this.labelWidth.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.labelWidth.ForeColor = System.Drawing.Color.Black;
            this.labelWidth.HasColon = true;
            this.labelWidth.LabelType = LabelType.Standard;
            this.labelWidth.Location = new System.Drawing.Point(3, 218);
            this.labelWidth.LookupKey = "MaterialParameters.Width";
            this.labelWidth.Name = "labelWidth";
            this.labelWidth.Size = new System.Drawing.Size(0, 15);
            this.labelWidth.TabIndex = 13;
            this.labelWidth.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelWidth.UseMnemonic = false;
            this.labelWidth.VisualTheme = StyleTheme.Light;
            // 
            // cProLineControl1
            // 
            this.cProLineControl1.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel2.SetColumnSpan(this.cProLineControl1, 2);
            this.cProLineControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cProLineControl1.ForeColor = System.Drawing.Color.FromArgb(127, 157, 185);
            this.cProLineControl1.Location = new System.Drawing.Point(15, 202);
            this.cProLineControl1.Margin = new System.Windows.Forms.Padding(15, 5, 15, 5);
            this.cProLineControl1.Name = "cProLineControl1";
            this.cProLineControl1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.cProLineControl1.ShadowColor = System.Drawing.SystemColors.ControlLightLight;
            this.cProLineControl1.Size = new System.Drawing.Size(493, 4);
            this.cProLineControl1.TabIndex = 21;
            this.cProLineControl1.Text = "cProLineControl1";
            this.cProLineControl1.VisualTheme = StyleTheme.Default;
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.AutoSize = true;
            this.tableLayoutPanel4.ColumnCount = 2;
            this.tableLayoutPanel2.SetColumnSpan(this.tableLayoutPanel4, 2);
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 185F));
            this.tableLayoutPanel4.Controls.Add(this.myCornerSetter, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.labelMachineAction, 0, 0);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel4.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 1;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(517, 191);
            this.tableLayoutPanel4.TabIndex = 24;
            // 
            // myCornerSetter
            // 
            this.myCornerSetter.AutoSize = true;
            this.myCornerSetter.BackColor = System.Drawing.Color.White;
            this.myCornerSetter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myCornerSetter.Editable = true;
            this.myCornerSetter.Location = new System.Drawing.Point(332, 0);
            this.myCornerSetter.Margin = new System.Windows.Forms.Padding(0);
            this.myCornerSetter.Name = "myCornerSetter";
            this.myCornerSetter.Size = new System.Drawing.Size(185, 191);
            this.myCornerSetter.TabIndex = 18;
            // 
            // labelMachineAction
            // 
            this.labelMachineAction.AutoSize = true;
            this.labelMachineAction.BackColor = System.Drawing.Color.Transparent;
            this.labelMachineAction.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelMachineAction.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.labelMachineAction.ForeColor = System.Drawing.Color.Black;
            this.labelMachineAction.HasColon = false;
            this.labelMachineAction.LabelType = LabelType.Standard;
            this.labelMachineAction.Location = new System.Drawing.Point(3, 0);
            this.labelMachineAction.LookupKey = "MaterialParameters.MachineAction";
            this.labelMachineAction.Name = "labelMachineAction";
            this.labelMachineAction.Size = new System.Drawing.Size(326, 191);
            this.labelMachineAction.TabIndex = 17;
            this.labelMachineAction.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelMachineAction.UseMnemonic = false;
            this.labelMachineAction.VisualTheme = StyleTheme.Light;
            // 
            // FormMaterialParameters
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(555, 700);
            this.LookupKey = "MaterialParameters.Title";
            this.Margin = new System.Windows.Forms.Padding(5);
            this.MinimumSize = new System.Drawing.Size(555, 700);
            this.Name = "FormMaterialParameters";
            this.Padding = new System.Windows.Forms.Padding(3, 0, 3, 15);
            this.SettingsKey = "MaterialParameters";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.VisualTheme = StyleTheme.Light;
            this.myMainPanel.ResumeLayout(false);
            this.myMainPanel.PerformLayout();
            mainLayoutPanel.ResumeLayout(false);
            mainLayoutPanel.PerformLayout();
            this.formGroupBox1.ResumeLayout(false);
            this.formGroupBox1.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.myPropGB.ResumeLayout(false);
            this.myPropGB.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myUnderlayPlateSpn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.myMaterialThicknessSpn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mySurfaceThicknessSpn)).EndInit();
            this.myLocationGB.ResumeLayout(false);
            this.myLocationGB.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mySizeY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mySizeX)).EndInit();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }


    }
}
