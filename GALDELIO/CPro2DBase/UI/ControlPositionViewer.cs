#region Using directives
using System;
using System.Drawing;
using System.Windows.Forms;

using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.Core.Utility.UI;
#endregion

namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>
    /// A panel showing the current axis positions and the spindle speed.
    /// </summary>
    public partial class ControlPositionViewer : UserControl
    {
        #region Private variables
        private string myFixedPoint;
        private double myXValue;
        private double myYValue;
        private double myZValue;
        private double myRpmValue;
        bool myRpmVisible = true;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public ControlPositionViewer()
        {
            // Starts empty so FixedPoint reads -1 and positions use the default number format; the
            // FixedPoint getter reads Length and would throw on null.
            myFixedPoint = "";

            this.SuspendLayout();
            InitializeComponent();
            this.ResumeLayout();
        }
        #endregion

        /// <summary>
        /// Get or set the X-Position
        /// </summary>
        public double XPosition
        {
            get { return myXValue; }
            set 
            {
                // The raw value is stored before formatting, so the getter returns full precision
                // whatever FixedPoint shows.
                myXValue = value;
                ThreadSafeAccess.SetControlText( myXPosLabel, value.ToString( myFixedPoint ) );
            }
        }

        /// <summary>
        /// Get or set the Y-Position
        /// </summary>
        public double YPosition
        {
            get { return myYValue; }
            set 
            {
                myYValue = value;
                ThreadSafeAccess.SetControlText( myYPosLabel, value.ToString( myFixedPoint ) );
            }
        }

        /// <summary>
        /// Get or set the Z-Position
        /// </summary>
        public double ZPosition
        {
            get { return myZValue; }
            set 
            {
                myZValue = value;
                ThreadSafeAccess.SetControlText( myZPosLabel, value.ToString( myFixedPoint ) );
            }
        }

        /// <summary>
        /// Get or set the Rpm-Value
        /// </summary>
        public double RpmValue
        {
            get { return myRpmValue; }
            set 
            {
                myRpmValue = value;
                // The speed ignores FixedPoint and always uses the default format.
                ThreadSafeAccess.SetControlText( myRpmLabel, value.ToString() );
            }
        }

        /// <summary>
        /// Get or set the visibility of the Rpm Field
        /// </summary>
        public bool RpmVisible
        {
            get { return myRpmVisible; }
            set 
            {
                myRpmVisible = value;
                // The flag is stored first so the getter matches what SetRpmVisible applies to
                // both speed labels.
                SetRpmVisible( myRpmVisible );
            }
        }

        /// <summary>
        /// set the background color of the Xfield
        /// </summary>
        public Color XBackColor
        {
            set { ThreadSafeAccess.SetBackColor( myXPosLabel, value ); }
        }

        /// <summary>
        /// set the background color of the Yfield
        /// </summary>
        public Color YBackColor
        {
            set { ThreadSafeAccess.SetBackColor( myYPosLabel, value ); }
        }

        /// <summary>
        /// set the background color of the Zfield
        /// </summary>
        public Color ZBackColor
        {
            set { ThreadSafeAccess.SetBackColor( myZPosLabel, value ); }
        }

        /// <summary>
        /// set the background color of the Rpmfield
        /// </summary>
        public Color RpmBackColor
        {
            set { ThreadSafeAccess.SetBackColor( myRpmLabel, value ); }
        }

        /// <summary>
        /// Get or set the Fixed Number of decimal 
        /// max 4 decimals
        /// </summary>
        public int FixedPoint
        {
            get 
            {
                // An empty format means no fixed decimals were set, reported as -1.
                if( myFixedPoint.Length == 0 )
                    return -1;
                else 
                    return ( (int)(myFixedPoint)[1] ) - '0';
            }
            set
            {
                // Any negative value clears the format and restores default formatting instead of
                // throwing.
                if( value < 0 )
                {
                    myFixedPoint = "";
                    return;
                }
                else 
                {
                    // The count is passed through the 0 to 4 limit so the format keeps a single
                    // digit, which the getter depends on. For example, 2 is stored as "F2".
                    myFixedPoint = String.Concat( "F", MathEx.LimitedValue( value, 0, 4 ).ToString() );
                }
            }
        }
        #region private methods
        /// <summary>
        /// Controll border and text visbility of the rpmfield
        /// </summary>
        /// <param name="isVisible"></param>
        private void SetRpmVisible( bool isVisible )
        {
            // The caption and the value field are hidden together so no label is left without its
            // value.
            myRpmTextLabel.Visible = isVisible;
            myRpmLabel.Visible = isVisible;
        }
        #endregion
    }
}
