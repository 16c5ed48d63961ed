/*
 * Dialog for the material settings of an operation: material type, surface, material and underlay
 * thicknesses, PCB or front-panel mode, and the material's size and corner position. Callers push
 * machine data in through mostly write-only properties and read the user's choices back through
 * the getters. Whether the two mode radio buttons are enabled depends on three inputs: whether
 * 2.5D is possible, whether mode change is allowed, and whether a material is selected. The
 * property setters and ActionsForMaterialChange each recompute that state. Some setters marshal
 * onto the UI thread or block change handlers, so values set from code behave differently from
 * user edits.
 */
using GALDELIO.Core.Client;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.Core.Utility.UI;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>
    /// Form that contains the material settings needed for an operation.
    /// </summary>
    public partial class FormMaterialParameters : OperationView
    {
        #region Members

        /// <summary>
        /// Indicator that ProductionViewMode mode is active
        /// </summary>
        private bool myIsProductionViewMode;

        /// <summary>
        /// Stored by VacuumTableMounted; nothing else in this class reads it.
        /// </summary>
        private bool myVacuumTableMounted;

        /// <summary>
        /// Starts true in the constructor; together with myIsModeChangeEnabled it decides whether
        /// front-panel mode can be chosen.
        /// </summary>
        private bool myIs25DPossible;

        /// <summary>
        /// Starts true; when false, both mode radio buttons are disabled regardless of material or
        /// 2.5D support.
        /// </summary>
        private bool myIsModeChangeEnabled;

        /// <summary>
        /// Backing field for IsWeldingMode. The constructor writes it directly, so the control
        /// changes made in that property's setter are not applied at construction.
        /// </summary>
        private bool m_IsWeldingMode;

        /// <summary>
        /// The lower corner is exposed through MaterialLowerCorner; assigning it refreshes the
        /// corner text through printCorners.
        /// </summary>
        private Point3D myLowerCorner;
        private Point3D myUpperCorner;

        /// <summary>
        /// Indicator that the event for size value settings has to be suppressed
        /// </summary>
        private bool myBlockSizeChangedEvent = false;

        private System.ComponentModel.IContainer components;
        private CProLabel labelMaterialType;
        private CProComboBox myMaterialTypeComboBox;
        private CProLabel labelSurfaceThickness;
        private CProLabel labelMaterialThickness;
        private CProLabel labelUnderlayPlateThickness;
        /// <summary>
        /// Unlike the other spinners, this one holds micrometres and uses decimal Value and
        /// Maximum; SurfaceThickness_mm converts to and from millimetres.
        /// </summary>
        private NumericUpDownValueList mySurfaceThicknessSpn;
        private CProNumericUpDown myMaterialThicknessSpn;
        private CProNumericUpDown myUnderlayPlateSpn;
        private CProLabel labelWidth;
        private CProNumericUpDown mySizeX;
        private CProNumericUpDown mySizeY;
        private CProLabel labelSizeY;
        private CProLabel labelMachineAction;
        /// <summary>
        /// Receives ActualPosition and WorkingArea from callers; its PositionChanged event is
        /// handled by CornerSetter_PositionChanged.
        /// </summary>
        private ControlCornerSetter myCornerSetter;
        private CProLabel labelPosition;
        private CProLabel myCorners;
        private CProGroupBox myPropGB;
        private TableLayoutPanel tableLayoutPanel1;
        private CProGroupBox myLocationGB;
        private TableLayoutPanel tableLayoutPanel2;
        private CProLineControl cProLineControl1;
        private CProGroupBox formGroupBox1;
        private CProLabel labelSurfaceLevel;
        private CProRadioButton myApplicationFrontPanelBtn;
        private CProRadioButton myApplicationPCBBtn;
        private CProLabel mySurfaceLevelLbl;
        private TableLayoutPanel tableLayoutPanel3;
        private TableLayoutPanel tableLayoutPanel4;
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="FormMaterialParameters"/> class.
        /// </summary>
        public FormMaterialParameters()
            : this(false)
        {
            // Runs after the chained constructor has set the mode flags, so the controls are built
            // with those defaults already in place.
            InitializeComponent();
        }

        /// <summary>
        /// Initializes the dialog's state; theIsWeldingMode tells whether it serves a welding scenario.
        /// </summary>
        public FormMaterialParameters(bool theIsWeldingMode)
        {
            // Both mode flags start permissive, so the mode buttons are restricted only when a
            // caller turns one of them off.
            myIs25DPossible = true;
            myIsModeChangeEnabled = true;
            m_IsWeldingMode = theIsWeldingMode;
        }
        #endregion

        #region Properties

        #region Public

        /// <summary>
        /// Sets the list of materials that are available in the machine configuration
        /// </summary>
        public IEnumerable<String> AvailableMaterials
        {
            set
            {
                // Copies the strings into an object list, the element type SetComboBoxSelectables
                // takes. A null sequence makes the foreach throw.
                List<Object> sizes = new List<object>();
                foreach (String theMaterial in value)
                    sizes.Add(theMaterial);
                ThreadSafeAccess.SetComboBoxSelectables(this, myMaterialTypeComboBox, sizes);
            }
        }

        /// <summary>
        /// Sets the buttons and controls active or inactive due to the selected material
        /// </summary>
        public void ActionsForMaterialChange()
        {
            // disable the ok button if no material is selected
            if (String.IsNullOrEmpty(SelectedMaterial))
            {
                // With no material, OK and both mode buttons are disabled, whatever the mode flags
                // say.
                myOkBtn.Enabled = false;
                myApplicationFrontPanelBtn.Enabled = false;
                myApplicationPCBBtn.Enabled = false;
            }
            else
            {
                myOkBtn.Enabled = true;
                // Front panel work is offered only when 2.5D mode is possible and the mode
                // change is enabled, even with a material selected.
                myApplicationFrontPanelBtn.Enabled = myIsModeChangeEnabled && myIs25DPossible;
                // PCB mode needs only the mode-change flag, not 2.5D support.
                myApplicationPCBBtn.Enabled = myIsModeChangeEnabled;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this PCB application mode is active (true) or front panel mode is active (false).
        /// </summary>
        /// <value><c>true</c> if PCB application mode; <c>false</c>, if front parnal mode.</value>
        public bool IsPCB
        {
            get
            {
                return myApplicationPCBBtn.Checked;
            }
            set
            {
                // Both buttons are set explicitly so the pair stays exclusive even if they are not
                // grouped.
                myApplicationPCBBtn.Checked = value;
                myApplicationFrontPanelBtn.Checked = !value;
                // Calls the handler directly with null arguments. WinForms raises CheckedChanged
                // only when the value actually changes, and this call makes the handler run even
                // when the assigned value equals the current one.
                onApplicationPCBCheckedChanged(this, null);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the production view mode is active
        /// </summary>
        public bool ProductionViewMode
        {
            get
            {
                return myIsProductionViewMode;
            }
            set
            {
                myIsProductionViewMode = value;
                if (value)
                {
                    myOkBtn.Text = Strings.OperationMillAndVisualize;
                    // In welding mode the Cancel button keeps its current text rather than
                    // becoming Back.
                    if (!IsWeldingMode)
                    {
                        myCancelBtn.Text = Strings.Back;
                    }
                    myCloseBtn.Text = UICommonStrings.CloseButtonText;
                }
                else
                {
                    // Leaving production view resets only OK and Cancel; the Close button text set
                    // in production view is left unchanged.
                    myOkBtn.Text = UICommonStrings.OkButtonText;
                    myCancelBtn.Text = UICommonStrings.CancelButtonText;
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected material type
        /// </summary>
        /// <value>Name of the material as it is given in the machine data object</value>
        public String SelectedMaterial
        {
            get
            {
                object theSelection = myMaterialTypeComboBox.SelectedItem;
                // An empty string, not null, means no selection; ActionsForMaterialChange relies
                // on this through IsNullOrEmpty.
                if (theSelection == null)
                    return String.Empty;
                else
                    if (theSelection is String)
                        return (theSelection as String);
                    else
                    {
                        // Non-string items are read through SelectedValue and cast to string.
                        return (String)myMaterialTypeComboBox.SelectedValue;
                    }
            }
            set
            {
                ThreadSafeAccess.SetComboBoxSelectedItem(this, this.myMaterialTypeComboBox, value);
            }
        }

        /// <summary>
        /// Gets or sets the surface thickness in mm.
        /// </summary>
        /// <value>The surface thickness in mm.</value>
        public double SurfaceThickness_mm
        {
            get
            {
                // The spinner holds micrometres, so 1500 µm is returned as 1.5 mm.
                return (double)(this.mySurfaceThicknessSpn.Value / 1000m);
            }
            set
            {
                // Example: 150 mm becomes 150000 µm.
                value *= 1000; // changing value from mm to µm
                if (Helpers.ConvertDoubleToPositiveDecimal(value) > mySurfaceThicknessSpn.Maximum)
                {
                    // If the value exceeds the spinner's Maximum (100000 at design time), the
                    // range is widened to the value plus one, e.g. 150001 for 150000, so the value
                    // can be assigned.
                    mySurfaceThicknessSpn.SetRange(mySurfaceThicknessSpn.Minimum, Helpers.ConvertDoubleToPositiveDecimal(value + 1));
                }
                // Values below the spinner's Minimum are raised to the Minimum before assignment.
                mySurfaceThicknessSpn.SetValue(Math.Max(Helpers.ConvertDoubleToPositiveDecimal(value), mySurfaceThicknessSpn.Minimum));
            }
        }

        /// <summary>
        /// Gets or sets the thickness in mm for the material.
        /// </summary>
        /// <value>The material thickness in mm.</value>
        public double MaterialThickness_mm
        {
            get
            {
                return (double)this.myMaterialThicknessSpn.Value;
            }
            set
            {
                // Invoke runs the assignment on the UI thread and waits for it; the return stops
                // the value from being set a second time from the calling thread.
                if (this.InvokeRequired)
                {
                    this.Invoke(new Action(() => myMaterialThicknessSpn.Value = value));
                    return;
                }
                myMaterialThicknessSpn.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the thickness of underlay plate in mm.
        /// </summary>
        /// <value>The underlay plate thickness in mm.</value>
        public double UnderlayPlateThickness_mm
        {
            get
            {
                return (double)myUnderlayPlateSpn.Value;
            }
            set
            {
                // Same thread marshalling as MaterialThickness_mm; the spinner is also designed
                // with a positive value range and a 1000000 maximum.
                if (this.InvokeRequired)
                {
                    this.Invoke(new Action(() => myUnderlayPlateSpn.Value = value));
                    return;
                }
                myUnderlayPlateSpn.Value = value;
            }
        }

        public bool VacuumTableMounted
        {
            set
            {
                myVacuumTableMounted = value;
            }
        }

        /// <summary>
        /// Gets or sets the actual Laser object position.
        /// </summary>
        /// <value>The actual position.</value>
        public Point4D ActualPosition
        {
            set
            {
                // The handler is detached while the position is pushed in, so a PositionChanged
                // raised during that assignment does not reach CornerSetter_PositionChanged.
                // Reattaching afterwards keeps exactly one subscription.
                myCornerSetter.PositionChanged -= new System.EventHandler<Point4DEventArgs>(CornerSetter_PositionChanged);
                myCornerSetter.ActualPosition = value;
                myCornerSetter.PositionChanged += new System.EventHandler<Point4DEventArgs>(CornerSetter_PositionChanged);
            }
        }

        /// <summary>
        /// Sets the working area.
        /// </summary>
        /// <value>The working area.</value>
        public Rect2D WorkingArea
        {
            set
            {
                myCornerSetter.WorkingArea = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enable mode change].
        /// </summary>
        /// <value><c>true</c> if [enable mode change]; otherwise, <c>false</c>.</value>
        public bool EnableModeChange
        {
            set
            {
                myIsModeChangeEnabled = value;
                // Recomputes both buttons from the two flags without checking SelectedMaterial;
                // ActionsForMaterialChange adds the material check.
                myApplicationFrontPanelBtn.Enabled = myIsModeChangeEnabled && myIs25DPossible;
                myApplicationPCBBtn.Enabled = myIsModeChangeEnabled;
            }
        }

        public bool IsWeldingMode
        {
            get { return m_IsWeldingMode; }
            set
            {
                m_IsWeldingMode = value;
                // Welding mode disables location, application mode, underlay and surface
                // thickness. Material type and material thickness stay editable.
                this.myLocationGB.Enabled = !value;
                this.formGroupBox1.Enabled = !value;
                this.myUnderlayPlateSpn.Enabled = !value;
                this.labelUnderlayPlateThickness.Enabled = !value;
                this.mySurfaceThicknessSpn.Enabled = !value;
                this.labelSurfaceThickness.Enabled = !value;
                // OK and Cancel are enabled and Close is disabled on every assignment, including
                // when welding mode is switched off.
                this.myOkBtn.Enabled = true;
                this.myCancelBtn.Enabled = true;
                this.myCloseBtn.Enabled = false;
                // Control.Invalidate(bool) also invalidates child controls only when the argument
                // is true, so switching welding mode off repaints just the controls themselves.
                this.myMaterialThicknessSpn.Invalidate(value);
                this.Invalidate(value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is2.5D mode possible].
        /// </summary>
        /// <value><c>true</c> if [is25D mode possible]; otherwise, <c>false</c>.</value>
        public bool Is25DModePossible
        {
            set
            {
                myIs25DPossible = value;
                // Only the front-panel button depends on 2.5D support; the PCB button is left as
                // it was.
                myApplicationFrontPanelBtn.Enabled = myIsModeChangeEnabled && myIs25DPossible;
            }
        }

        /// <summary>
        /// Gets or sets the size of the material.
        /// </summary>
        /// <value>The size of the material.</value>
        public Point2D MaterialSize
        {
            set
            {
                // Both size spinners send ValueChanged to onSizeChanged. The flag is raised around
                // the two assignments so that handler can recognise values set from code, and it
                // is cleared afterwards even though two events fire.
                myBlockSizeChangedEvent = true;
                mySizeX.Value = value.X;
                mySizeY.Value = value.Y;
                myBlockSizeChangedEvent = false;
            }
            get
            {
                // Builds a new point from the current spinner values each time, in millimetres.
                // Negative sizes are possible because the spinners allow the full range down to
                // -1000000.
                return new Point2D((double)mySizeX.Value, (double)mySizeY.Value);
            }
        }

        /// <summary>
        /// Gets or sets the material lower corner.
        /// </summary>
        /// <value>The material lower corner.</value>
        public Point3D MaterialLowerCorner
        {
            get
            {
                return myLowerCorner;
            }
            set
            {
                myLowerCorner = value;
                // Only the lower corner triggers a redraw of the corner text here.
                printCorners();
            }
        }
        #endregion

        #endregion

        #region Events

        public event EventHandler<Point4DEventArgs> LowerLeftChanged;

        public event EventHandler<Point4DEventArgs> UpperRightChanged;

        public event EventHandler<Point4DEventArgs> PositionChanged;

        public event EventHandler<EventArgs> ApplicationModeChanged;
        #endregion        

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
            this.myUnderlayPlateSpn.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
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
            this.myMaterialThicknessSpn.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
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
            this.myMaterialTypeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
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
            this.mySurfaceThicknessSpn.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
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
            this.mySurfaceLevelLbl.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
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
            this.mySizeY.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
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
            this.mySizeX.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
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
            this.myCorners.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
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
