using GALDELIO.Core.Client;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI.Common;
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

        private bool myVacuumTableMounted;

        private bool myIs25DPossible;

        private bool myIsModeChangeEnabled;

        private bool m_IsWeldingMode;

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
        private NumericUpDownValueList mySurfaceThicknessSpn;
        private CProNumericUpDown myMaterialThicknessSpn;
        private CProNumericUpDown myUnderlayPlateSpn;
        private CProLabel labelWidth;
        private CProNumericUpDown mySizeX;
        private CProNumericUpDown mySizeY;
        private CProLabel labelSizeY;
        private CProLabel labelMachineAction;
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
            // The chained constructor runs first, then the designer controls are created here.
            InitializeComponent();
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
                // Each material name is copied into an object list because the combo box helper
                // takes objects.
                List<Object> sizes = new List<object>();
                foreach (String theMaterial in value)
                    sizes.Add(theMaterial);
                // Selectable items are set through ThreadSafeAccess so this setter may be called
                // from a non-UI thread.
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
                myOkBtn.Enabled = false;
                myApplicationFrontPanelBtn.Enabled = false;
                myApplicationPCBBtn.Enabled = false;
            }
            else
            {
                myOkBtn.Enabled = true;
                // Front panel work is offered only when 2.5D mode is possible, even with a
                // material selected.
                myApplicationFrontPanelBtn.Enabled = myIs25DPossible;
                myApplicationPCBBtn.Enabled = true;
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
                myApplicationPCBBtn.Checked = value;
                // The two radio buttons are set as a pair, so front panel mode is always the
                // opposite of PCB mode.
                myApplicationFrontPanelBtn.Checked = !value;
                // The handler is called directly with null arguments so the dependent state is
                // refreshed even when the checked state did not change and no CheckedChanged event
                // fires.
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
                    // In welding mode the cancel button keeps its current text.
                    if (!IsWeldingMode)
                    {
                        myCancelBtn.Text = Strings.Back;
                    }
                    myCloseBtn.Text = UICommonStrings.CloseButtonText;
                }
                else
                {
                    // Leaving production view restores the standard OK and Cancel texts; the close
                    // button text is left unchanged.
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
                // Returns an empty string when nothing is selected, which ActionsForMaterialChange
                // treats as no material.
                object theSelection = myMaterialTypeComboBox.SelectedItem;
                if (theSelection == null)
                    return String.Empty;
                else
                    if (theSelection is String)
                        return (theSelection as String);
                    else
                    {
                        return (String)myMaterialTypeComboBox.SelectedValue;
                    }
            }
            set
            {
                ThreadSafeAccess.SetComboBoxSelection(this, this.myMaterialTypeComboBox, value);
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
                // Decimal division keeps the micrometre value exact before it is turned into a
                // double.
                return (double)(this.mySurfaceThicknessSpn.Value / 1000m);
            }
            set
            {
                // The spinner holds micrometres while callers pass millimetres, so 0.035 mm
                // becomes 35 here and the getter divides by 1000 again.
                value *= 1000; // changing value from mm to µm
                // A value above the spinner's maximum raises the maximum to the value plus one
                // micrometre instead of clipping it, so an out-of-range thickness from the caller
                // is kept.
                if (Helpers.ConvertDoubleToPositiveDecimal(value) > mySurfaceThicknessSpn.Maximum)
                {
                    mySurfaceThicknessSpn.SetRange(mySurfaceThicknessSpn.Minimum, Helpers.ConvertDoubleToPositiveDecimal(value + 1));
                }
                // Values below the spinner's minimum are raised to that minimum before they are
                // set.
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
                // Off the UI thread the assignment is marshalled with a blocking Invoke and the
                // setter returns without touching the control directly.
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
                // Marshalled to the UI thread in the same way as the material thickness.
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
                // The handler is detached while the position is assigned so that setting it from
                // code does not raise the corner setter's change handler; it is attached again
                // afterwards.
                myCornerSetter.PositionChanged -= new System.EventHandler<Point4DEventArgs>(CornerSetter_PositionChanged);
                myCornerSetter.AssignPosition(value);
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
                // Front panel mode needs both the mode change permission and 2.5D capability; PCB
                // mode needs only the permission.
                myApplicationFrontPanelBtn.Enabled = myIsModeChangeEnabled && myIs25DPossible;
                myApplicationPCBBtn.Enabled = myIsModeChangeEnabled;
            }
        }

        public bool IsWeldingMode
        {
            get { return m_IsWeldingMode; }
            set
            {
                // Welding mode disables the location group, application mode group, underlay and
                // surface thickness entries, and re-enables OK and Cancel regardless of the
                // selected material.
                m_IsWeldingMode = value;
                this.myLocationGB.Enabled = !value;
                this.formGroupBox1.Enabled = !value;
                this.myUnderlayPlateSpn.Enabled = !value;
                this.labelUnderlayPlateThickness.Enabled = !value;
                this.mySurfaceThicknessSpn.Enabled = !value;
                this.labelSurfaceThickness.Enabled = !value;
                this.myOkBtn.Enabled = true;
                this.myCancelBtn.Enabled = true;
                // The close button is disabled whenever this property is set, whether welding mode
                // is switched on or off.
                this.myCloseBtn.Enabled = false;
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
                // Recomputed with the same rule as in EnableModeChange, so setting either property
                // in any order gives the same enabled state.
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
                // The flag stays set while both sizes are written so size change handling is
                // skipped for these two assignments and the pair is applied as one update; it is
                // cleared only after the second assignment.
                myBlockSizeChangedEvent = true;
                mySizeX.Value = value.X;
                mySizeY.Value = value.Y;
                myBlockSizeChangedEvent = false;
            }
            get
            {
                // Built from the current spinner values, so it reflects operator edits as well as
                // values set through the setter.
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
                // The stored corner is shown again in the corner label each time it is set.
                myLowerCorner = value;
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
    }
}
