/*
 * Shows the placement state of one material, meaning its two taught corners, surface level, area
 * angle, dimensions and side, and relays the form's teach buttons to callers as events. Callers
 * push values in through properties. The corner, surface-level and angle setters store the value
 * and then rebuild every derived label through updateLabels. updateLabels also enables the OK
 * button only once both corners exist and the surface level is positive. The four click handlers
 * raise the matching event with the form itself as sender.
 */
namespace GALDELIO.Pritalio.UI
{
    using System;
    using System.Text;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    using GALDELIO.Core.UI.Common;
    using GALDELIO.CPro2DBase.Machines;
    using GALDELIO.Core.Utility;
    
    /// <summary>
    /// Displays basic information about a material to process.
    /// </summary>
    public partial class FormMaterialPlacement : OperationView
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public FormMaterialPlacement()
        {
            // A surface level of -1 means "not taught": updateLabels shows any level not above
            // 0.001 as untaught, and OK needs a level above 0.
            this.mySurfaceLevel = -1;
            InitializeComponent();
        }

        #region Events

        /// <summary>
        /// Is fired when the user clicked the lower left corner button.
        /// </summary>
        public event System.EventHandler LowerLeftRequested
        {
            // MethodImplOptions.Synchronized on these instance accessors locks the form instance,
            // so adding and removing handlers from different threads cannot interleave on the
            // delegate field.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { myEventHandler1 += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { myEventHandler1 -= value; }
        }

        /// <summary>
        /// Is fired when the user clicked the upper right corner button.
        /// </summary>
        public event System.EventHandler UpperRightRequested
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { myEventHandler2 += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { myEventHandler2 -= value; }
        }

        /// <summary>
        /// Is fired when the user clicks the surface button.
        /// </summary>
        public event System.EventHandler SurfaceLevelRequested
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { myEventHandler3 += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { myEventHandler3 -= value; }
        }

        /// <summary>
        /// Is fired when the user chooses to teach the z-axis offset.
        /// </summary>
        public event System.EventHandler TeachZOffsetRequested
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { myEventHandler4 += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { myEventHandler4 -= value; }
        }

        #endregion

        #region Accessors

        /// <summary>
        /// Is true if one or both of the corners or the surface level wasn't teached.
        /// </summary>
        public bool IsNotTeached
        {
            // This is a plain stored flag: it is not computed from the corners or surface level
            // and holds whatever a caller last assigned.
            get { return myInternalFlag; }
            set { myInternalFlag = value; }
        }

        /// <summary>
        /// Sets the side label; true shows the mirrored side.
        /// </summary>
        public bool IsMirroredSide
        {
            set
            {
                // True selects the translated "Top" key and false selects "Bottom".
                if (value)
                {
                    mySideLbl.Text = TranslationController.tr("Top", this);
                }
                else
                {
                    mySideLbl.Text = TranslationController.tr("Bottom", this);
                }
            }
        }

        /// <summary>
        /// Sets the material type that was in the tool settings for this material.
        /// </summary>
        public string MaterialType { set { myMaterialTypeLbl.Text = value; } }

        /// <summary>
        /// Gets or sets whether the camera focus offset is known.
        /// </summary>
        public bool IsCameraFocusOffsetKnown
        {
            // The known state has no field of its own; it is the surface button's toggled state,
            // so reading it reflects whatever the button currently shows.
            get { return mySurfaceBtn.Toggled; }
            set
            {
                mySurfaceBtn.Toggled = value; 
                // Teaching the offset is only possible while the offset is unknown; setting true
                // disables that button.
                myTeachOffsetButton.Enabled = !value;
            }
        }

        /// <summary>
        /// Sets the head the is used to machine the PCB.
        /// </summary>
        public GALDELIO.CPro2DBase.Machines.Enumerations.HeadTypes ActiveHead 
        {
            set 
            {
                // Any head other than Engraving keeps the routing recalibration text.
                string aLocKey = "RecalibrateForRouting2";

                if (value == GALDELIO.CPro2DBase.Machines.Enumerations.HeadTypes.Engraving)
                {
                    aLocKey = "RecalibrateForEngraving";
                }

                // Invoke runs the assignment on the thread that owns the label, so this setter can
                // be called from a worker thread.
                cProLabel3.Invoke
                (
                    new MethodInvoker
                    (
                        delegate
                        {
                            cProLabel3.Text = TranslationController.tr(aLocKey, this);
                        }
                    )
                );

                // The same translated text is also kept in Tag, assigned on the calling thread
                // after Invoke returns.
                cProLabel3.Tag = TranslationController.tr(aLocKey, this);
            }
        }

        /// <summary>
        /// Sets the material's width.
        /// </summary>
        public double MaterialWidth
        {
            set
            {
                // The value arrives in internal length units and is converted to the user's unit
                // system. It is concatenated with default double formatting, so no rounding is
                // applied.
                double d = UnitSystem.ConvertToUserValue(value, MeasureType.Length);
                UnitSystemInfo zInfo = UnitSystem.UserUnits;
                myMaterialWidthLbl.Text = "Width " + d + ' ' + zInfo.LengthUnit;
            }
        }

        /// <summary>
        /// Sets the material's height.
        /// </summary>
        public double MaterialHeight
        {
            set
            {
                double d = UnitSystem.ConvertToUserValue(value, MeasureType.Length);
                UnitSystemInfo zInfo = UnitSystem.UserUnits;
                myMaterialHeightLbl.Text = "Height " + d + ' ' + zInfo.LengthUnit;
            }
        }

        /// <summary>
        /// Sets the material's depth.
        /// </summary>
        public double MaterialDepth
        {
            set
            {
                double d = UnitSystem.ConvertToUserValue(value, MeasureType.Length);
                UnitSystemInfo zInfo = UnitSystem.UserUnits;
                myMaterialDepthLbl.Text = "Depth " + d + ' ' + zInfo.LengthUnit;
            }
        }

        /// <summary>
        /// Gets or sets the production view. 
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

                // Each caption is first set to its English key and then replaced by its
                // translation. Production mode also relabels the Close button, while the other
                // branch leaves it as it was.
                if (value)
                {
                    myOkBtn.Text = "Next";
                    myOkBtn.Text = TranslationController.tr(myOkBtn.Text, this);
                    myCancelBtn.Text = "Skip";
                    myCancelBtn.Text = TranslationController.tr(myCancelBtn.Text, this);
                    myCloseBtn.Text = "Close";
                    myCloseBtn.Text = TranslationController.tr(myCloseBtn.Text, this);

                    Text = "Material placement (production)";
                }
                else
                {
                    myOkBtn.Text = "OK";
                    myOkBtn.Text = TranslationController.tr(myOkBtn.Text, this);
                    myCancelBtn.Text = "Cancel";
                    myCancelBtn.Text = TranslationController.tr(myCancelBtn.Text, this);

                    Text = "Material placement";
                }
            }
        }

        /// <summary>
        /// Sets the lower corner coordinates.
        /// </summary>
        public GALDELIO.Core.Utility.Point2D MaterialLowerCorner
        {
            get { return myLowerCorner; }
            set
            {
                // A null corner is accepted and shown as "Not teached yet."; each assignment
                // refreshes all labels, not just the corner text.
                myLowerCorner = value;
                this.updateLabels();
            }
        }

        /// <summary>
        /// Sets the upper corner coordinates.
        /// </summary>
        public GALDELIO.Core.Utility.Point2D MaterialUpperCorner
        {
            get { return myUpperCorner; }
            set
            {
                myUpperCorner = value;
                this.updateLabels();
            }
        }

        /// <summary>
        /// Sets the surface level of the material.
        /// </summary>
        public double MaterialSurfaceLevel
        {
            get { return mySurfaceLevel; }
            set
            {
                // Values up to 0.001, including the constructor's -1, are displayed as untaught.
                mySurfaceLevel = value;
                this.updateLabels();
            }
        }

        /// <summary>
        /// Sets the angle of the material area.
        /// </summary>
        public double MaterialAngle
        {
            get { return myAreaAngle; }
            set
            {
                // The angle is stored in radians and converted to degrees only for display.
                myAreaAngle = value;
                this.updateLabels();
            }
        }

        #endregion

        /// <summary>
        /// Rebuilds every status label from the stored corner, angle and surface-level fields and
        /// updates the OK button's enabled state. It is called after any of those fields changes.
        /// </summary>
        private void updateLabels()
        {
            // Position
            {
                UnitSystemInfo zInfo = UnitSystem.UserUnits;
                string sUnit = UnitSystem.GetUnitNotation(zInfo.LengthUnit);

                // The unit notation is appended directly after the translated text, with no
                // separator added here.
                this.labelPosition.Text = TranslationController.tr("Move placing control", this) + sUnit;
            }

            // Corners
            {
                // The lower corner fills the first line and the upper corner the second; the upper
                // part always starts with CRLF, so the text keeps two lines even when both corners
                // are missing.
                if (myLowerCorner == null)
                {
                    myCorners.Text = TranslationController.tr("Not teached yet.", typeof(OperationView));
                }
                else
                {
                    // The lower corner's X and Y are shown as left and bottom, each converted to
                    // user length units.
                    double dLeft = UnitSystem.ConvertToUserValue(myLowerCorner.X, MeasureType.Length);
                    double dBottom = UnitSystem.ConvertToUserValue(myLowerCorner.Y, MeasureType.Length);

                    myCorners.Text = string.Format("Coordinates (X/Y):\t{0}/{1}", dLeft, dBottom);
                }

                if (myUpperCorner == null)
                {
                    myCorners.Text += "\r\n";
                    myCorners.Text += TranslationController.tr("Not teached yet.", typeof(OperationView));
                }
                else
                {
                    double dRight = UnitSystem.ConvertToUserValue(myUpperCorner.X, MeasureType.Length);
                    double dTop = UnitSystem.ConvertToUserValue(myUpperCorner.Y, MeasureType.Length);

                    myCorners.Text += "\r\n";
                    myCorners.Text += string.Format("Coordinates (X/Y):\t{0}/{1}", dRight, dTop);
                }
            }

            // Angle
            {
                // The angle is only meaningful once both corners are taught; if either is null,
                // "Not available" is shown instead.
                if ((myLowerCorner == null || myUpperCorner == null) == false)
                {
                    // For example, a stored value of Math.PI / 4 is shown as 45.
                    double angle = (myAreaAngle / Math.PI) * 180;                    
                    this.myAngle.Text = "Angle " + angle;
                }
                else
                {
                    this.myAngle.Text = TranslationController.tr("Not available", typeof(OperationView));
                }
            }

            // The negated comparison also sends NaN to the untaught branch, together with 0 and
            // the initial -1.
            if (!(mySurfaceLevel > 0.001))
            {
                mySurfaceLabel.Text = TranslationController.tr("Not teached yet.", typeof(OperationView));
            }
            else
            {
                double dLength = UnitSystem.ConvertToUserValue(mySurfaceLevel, MeasureType.Length);
                UnitSystemInfo zInfo = UnitSystem.UserUnits;
                // For example, a level of 1.5 in internal units is converted to the user unit and
                // then shown as "Height", the value and the unit name.
                mySurfaceLabel.Text = string.Format("Height {0} {1}", dLength, zInfo.LengthUnit);
            }

            // Apply if both corners and surface level are teached
            myOkBtn.SetEnabledState((myUpperCorner != null && myLowerCorner != null) && mySurfaceLevel > 0);
        }

        /// <summary>
        /// Raises LowerLeftRequested with the form, not the button, as sender and passes the
        /// click's EventArgs through. Without subscribers the click does nothing.
        /// </summary>
        private void myLowerLeftButton_Click(object sender, System.EventArgs e)
        {
            if (myEventHandler1 != null)
            {
                myEventHandler1(this, e);
            }
        }

        /// <summary>
        /// Raises UpperRightRequested in the same way; it does nothing when no handler is attached.
        /// </summary>
        private void myUpperRightButton_Click(object sender, System.EventArgs e)
        {
            if (myEventHandler2 != null)
            {
                myEventHandler2(this, e);
            }
        }

        /// <summary>
        /// Raises SurfaceLevelRequested. The button's toggled state, which IsCameraFocusOffsetKnown
        /// reads, is not changed here.
        /// </summary>
        private void mySurfaceBtn_Click(object sender, System.EventArgs e)
        {
            if (myEventHandler3 != null)
            {
                myEventHandler3(this, e);
            }
        }

        /// <summary>
        /// Raises TeachZOffsetRequested. The button can only be clicked while
        /// IsCameraFocusOffsetKnown was last set to false.
        /// </summary>
        private void myTeachOffsetButton_Click(object sender, System.EventArgs e)
        {
            if (myEventHandler4 != null)
            {
                myEventHandler4(this, e);
            }
        }
    }
}
