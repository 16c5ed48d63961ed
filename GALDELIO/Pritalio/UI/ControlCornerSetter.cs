namespace GALDELIO.Pritalio.UI
{
    using System.Windows.Forms;
    using GALDELIO.Core.Utility;
    using GALDELIO.Core.UI.Common;
    using GALDELIO.Core.UI.Common.CoreResources;
    using GALDELIO.Core.UI.Common.CoreResources.Controls;
    using GALDELIO.Core.Utility.UI;

    using GALDELIO.Machines.Pritalio;

    /// <summary>
    /// Control to teach the lower left and upper right corner positions.
    /// </summary>
    public partial class ControlCornerSetter : UserControl
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="ControlCornerSetter"/> class.
        /// </summary>
        public ControlCornerSetter()
        {
            this.InitializeComponent();
            this.myLowerLeftButton.ToolTipText = TranslationController.tr("BTN_TEACH_LOWPOS_TIP", this);
            this.myUperRightButton.ToolTipText = TranslationController.tr("BTN_TEACH_HIGHPOS_TIP", this);
            this.labelZ.LocKey = "LBL_Z";
            // X starts limited to -100 to 100 until WorkingArea is set. Y keeps the range it was
            // created with.
            this.myXPosition.Minimum = -100;
            this.myXPosition.Maximum = 100;
        }

        #endregion

        #region Events

        /// <summary>
        /// Lower left change event occured.
        /// </summary>
        public event System.EventHandler<Point3DEventArgs> LowerLeftChanged;


        /// <summary>
        /// Upper right change event occured.
        /// </summary>
        public event System.EventHandler<Point3DEventArgs> UpperRightChanged;


        /// <summary>
        /// A axis position change event occured
        /// </summary>
        public event System.EventHandler<Point3DEventArgs> PositionChanged;

        #endregion

        #region Propertys

        /// <summary>
        /// Gets or sets a value indicating whether the z axis is enabled
        /// </summary>
        public bool EnableZ
        {
            get
            {
                // This reports the enabled state of the height entry itself, so it also gates the
                // Z update in ActualPosition.
                return this.myZPosition.Enabled;
            }

            set
            {
                ThreadSafeAccess.SetControlEnabled(this.labelZ, value);
                ThreadSafeAccess.SetControlEnabled(this.myZPosition, value);
                if (!value)
                {
                    // Disabling the height entry also resets Z to zero, so later events report Z
                    // as 0 rather than a stale height.
                    CProNumericUpDown.SetValue(this.myZPosition, 0.0);
                }
            }
        }

        /// <summary>
        /// Sets actual position
        /// </summary>
        public Point3D ActualPosition
        {
            set
            {
                // A value outside the current X range is ignored, so the entry keeps its previous
                // X rather than being clamped to the limit.
                if (value.X >= this.myXPosition.Minimum && value.X <= this.myXPosition.Maximum)
                {
                    this.myXPosition.Value = value.X;
                }

                if (value.Y >= this.myYPosition.Minimum && value.Y <= this.myYPosition.Maximum)
                {
                    this.myYPosition.Value = value.Y;
                }

                if (this.EnableZ && value.Z >= this.myZPosition.Minimum && value.Z <= this.myZPosition.Maximum)
                {
                    // Z is only written while the height entry is enabled, and like X and Y it
                    // is ignored when outside the current range.
                    this.myZPosition.Value = value.Z;
                }
            }
        }

        /// <summary>
        /// Sets working area
        /// </summary>
        public Rect2D WorkingArea
        {
            set
            {
                // Changing the working area does not re-check the values already in the entries.
                this.myXPosition.Maximum = value.XMax;
                this.myXPosition.Minimum = value.XMin;

                this.myYPosition.Maximum = value.YMax;
                this.myYPosition.Minimum = value.YMin;
            }
        }

        #endregion

        #region Events
        /// <summary>
        /// Lower left button clicked
        /// </summary>
        /// <param name="theSender">Event sender</param>
        /// <param name="theArgs">Empty event argument</param>
        private void LowerLeft_Click(object theSender, System.EventArgs theArgs)
        {
            if (this.LowerLeftChanged != null)
            {
                // The sender passed on is the clicked button, not this control. The reported point
                // is whatever the entries show at click time.
                this.LowerLeftChanged(theSender, new Point3DEventArgs((double)this.myXPosition.Value, (double)this.myYPosition.Value, (double)this.myZPosition.Value));
            }
        }

        /// <summary>
        /// Upper right button clicked
        /// </summary>
        /// <param name="theSender">Event sender</param>
        /// <param name="theArgs">Empty event argument</param>
        private void UpperRight_Click(object theSender, System.EventArgs theArgs)
        {
            if (this.UpperRightChanged != null)
            {
                this.UpperRightChanged(theSender, new Point3DEventArgs((double)this.myXPosition.Value, (double)this.myYPosition.Value, (double)this.myZPosition.Value));
            }
        }

        /// <summary>
        /// Axis position changed
        /// </summary>
        /// <param name="theSender">Event sender</param>
        /// <param name="theArgs">Empty event argument</param>
        private void Position_Changed(object theSender, System.EventArgs theArgs)
        {
            if (this.PositionChanged != null)
            {
                // This also fires when ActualPosition or EnableZ changes an entry, not only on
                // operator input, so one new position can raise up to three events.
                this.PositionChanged(theSender, new Point3DEventArgs((double)this.myXPosition.Value, (double)this.myYPosition.Value, (double)this.myZPosition.Value));
            }
        }

        #endregion
    }
}
