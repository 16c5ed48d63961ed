using System;
using System.Windows.Forms;
using GALDELIO.Core.UI;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;

namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>
    /// User Control to set a corner of a working area
    /// </summary>
    public partial class ControlCornerSetter : UserControl
    {
#region public methods
        /// <summary>
        /// Standard Constructor
        /// </summary>
        public ControlCornerSetter()
        {
            InitializeComponent();

            //Min Values
            this.myXPosition.Minimum = -100.0;
            this.myXPosition.Minimum = 100.0;

            //Set Up Button Descriptions
            this.myUperRightButton.LocKeyToolTip = LRes.CornerSetter_Button_UpperPosition;
            this.myLowerLeftButton.LocKeyToolTip = LRes.CornerSetter_Button_LowerPosition;

            // This replaces the label key set in InitializeComponent.
            this.labelZ.LocKey = LRes.CornerSetter_Label_Form_Z;
        }

        /// <summary>
        /// Event for Lower Left Corner Changed
        /// </summary>
        public event EventHandler<Point4DEventArgs> LowerLeftChanged = null;
        /// <summary>
        /// Event for Upper Right Corner Changed
        /// </summary>
        public event EventHandler<Point4DEventArgs> UpperRightChanged = null;

        /// <summary>
        /// Event for position changed
        /// </summary>
        public event EventHandler<Point4DEventArgs> PositionChanged = null;

        /// <summary>
        /// true if Z is enabled
        /// </summary>
        public bool EnableZ
        {
            get
            {
                // EnableZ is read back from the Z field itself, so its state follows whatever last
                // changed that field's Enabled flag.
                return myZPosition.Enabled;
            }
            set
            {
                GALDELIO.Core.Utility.UI.ThreadSafeAccess.SetControlEnabled(this.labelZ, value);
                GALDELIO.Core.Utility.UI.ThreadSafeAccess.SetControlEnabled(this.myZPosition, value);

                if (value == false)
                {
                    // Resetting Z to 0 on disable makes the corner and position events report Z as
                    // 0 while Z is switched off.
                    CProNumericUpDown.SetValue(this.myZPosition, 0.0);
                }
            }
        }

        /// <summary>
        /// the actual position
        /// </summary>
        public Point4D ActualPosition
        {
            set
            {
                Point4D myPosition = value;

                // A value outside the field's current range is ignored, and the field keeps its
                // previous value instead of being clamped.
                if (myPosition.X >= myXPosition.Minimum && myPosition.X <= myXPosition.Maximum)
                {
                    myXPosition.Value = myPosition.X;
                }

                if (myPosition.Y >= myYPosition.Minimum && myPosition.Y <= myYPosition.Maximum)
                {
                    myYPosition.Value = myPosition.Y;
                }

                // Z is written only while enabled, so a disabled Z field stays at the 0 set by
                // EnableZ.
                if (EnableZ)
                {
                    myZPosition.Value = myPosition.Z;
                }
            }
        }

        /// <summary>
        /// the borders of the working area
        /// </summary>
        public Rect2D WorkingArea
        {
            set
            {
                // The ranges are replaced without touching the current values; a later
                // ActualPosition only accepts X and Y inside these borders.
                this.myXPosition.Maximum = value.XMax;
                this.myXPosition.Minimum = value.XMin;

                this.myYPosition.Maximum = value.YMax;
                this.myYPosition.Minimum = value.YMin;
            }
        }
#endregion

#region private methods

        private void LowerLeft_Click(object theSender, EventArgs theArgs)
        {
            if (LowerLeftChanged != null)
            {
                // The event reports the values shown in the fields, with the fourth component
                // always 0.0; the sender is the pressed button, not this control.
                LowerLeftChanged(theSender, new Point4DEventArgs(myXPosition.Value, myYPosition.Value, myZPosition.Value, 0.0));
            }
        }

        private void UpperRight_Click(object theSender, EventArgs theArgs)
        {
            if (UpperRightChanged != null)
            {
                UpperRightChanged(theSender, new Point4DEventArgs(myXPosition.Value, myYPosition.Value, myZPosition.Value, 0.0));
            }
        }

        void Position_Changed(object theSender, EventArgs theArgs)
        {
            if (PositionChanged != null)
            {
                // Each of the X, Y and Z fields raises this on its own, so one ActualPosition
                // assignment can fire up to three PositionChanged events, each carrying a partly
                // updated position.
                PositionChanged(theSender, new Point4DEventArgs(this.myXPosition.Value, this.myYPosition.Value, this.myZPosition.Value, 0.0));
            }
        }
#endregion

        /// <summary>
        /// true if the corners are set in the dialog; the dialog then shows the surface level.
        /// </summary>
        public bool Editable { get; set; }

        /// <summary>
        /// true while the corners are set in the dialog (Editable).
        /// </summary>
        public bool EditMode
        {
            get { return Editable; }
        }
    }
}
