/*
 * Exposes the arc and path settings of a geometry-creation panel as properties and events, and
 * converts points between absolute coordinates and coordinates relative to an anchor point.
 * Property setters hold myInternalChange true while they update their controls, so the change
 * handlers, which check that flag before firing the public events, stay silent for changes made
 * through these setters. Toggling the arc check box swaps which inputs are enabled: radius, angle
 * and direction for an arc, end X and Y otherwise. The path width mode switches between an
 * aperture list and a numeric width.
 */
using System;
using System.Windows.Forms;

using GALDELIO.Core.Client;
using GALDELIO.Core.Utility;

using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Controls;

using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.Core.OCC.Common;

using GALDELIO.CPro2DBase;


namespace GALDELIO.CPro2DBase.UI
{
    public partial class ControlCreateGeom : CProUserControlPanel
    {
        /// <summary>
        /// Backing delegates for the four public events; each handler below invokes its delegate
        /// only when it is non-null and myInternalChange is false.
        /// </summary>
        private EventHandler myElementTypeChanged, myArcParametersChanged, myArcAngleChanged, myPathParametersChanged;

        /// <summary>
        /// A null point yields (0, 0). In relative mode with an anchor set, the anchor is
        /// subtracted: point (10, 5) with anchor (3, 1) gives (7, 4). With no anchor, the absolute
        /// values are returned even in relative mode.
        /// </summary>
        private void getCoordinates(Point2D thePoint, out double theX, out double theY)
        {
            theX = theY = 0;
            if (thePoint != null)
            {
                theX = thePoint.X;
                theY = thePoint.Y;
                if (!IsAbsoluteCoords && (myAnchorPoint != null))
                {
                    theX -= myAnchorPoint.X;
                    theY -= myAnchorPoint.Y;
                }
            }
        }

        /// <summary>
        /// Inverse of getCoordinates: the anchor is added back before writing, so (7, 4) with
        /// anchor (3, 1) stores (10, 5). thePoint must not be null, since Set is called on it
        /// directly.
        /// </summary>
        private void updateCoordinates(double theX, double theY, ref Point2D thePoint)
        {
            myInternalChange = true;
            if (!IsAbsoluteCoords && (myAnchorPoint != null))
            {
                theX += myAnchorPoint.X;
                theY += myAnchorPoint.Y;
            }

            thePoint.Set(theX, theY);
            myInternalChange = false;
        }

        #region  ControlCreateGeom

        #region  ElementTypeChanged

        public bool   IsArcElement 
        {
            get { return myArcChk.Checked; }
            set { myArcChk.Checked = value; }
        }

        /// <summary>
        /// Reads 0 whenever the element is not an arc. The setter ignores zero or negative radii
        /// and leaves the previous value in place.
        /// </summary>
        public double ArcRadius
        {
            get
            {
                if (IsArcElement)
                {
                    return myArcRadius.Value;
                }
                return 0.0;
            }
            set
            {
                myInternalChange = true;
                if (value > 0.0)
                {
                    myArcRadius.Value = value;
                    myArcRadius.SaveUnit();
                }
                myInternalChange = false;
            }
        }

        /// <summary>
        /// Unlike ArcRadius, the setter accepts any value, including zero and negative angles.
        /// </summary>
        public double ArcAngle
        {
            get
            {
                if (IsArcElement)
                {
                    return myArcAngle.Value;
                }
                return 0.0;
            }
            set
            {
                myInternalChange = true;
                myArcAngle.Value = value;
                myArcAngle.SaveUnit();
                myInternalChange = false;
            }
        }

        /// <summary>
        /// The getter casts the combo box's SelectedIndex to GeomArcDirection, so the order of its
        /// items must match the enum values. For a non-arc element it reads CounterClockwise.
        /// </summary>
        public GeomArcDirection ArcDirection 
        {
            get
            {
                if (IsArcElement)
                {
                    return (GeomArcDirection)(myArcDirection.SelectedIndex);
                }
                return GeomArcDirection.CounterClockwise;
            }
            set
            {
                myInternalChange = true;
                myArcDirection.SelectedItem = value;
                myInternalChange = false;
            }
        }

        public event EventHandler ElementTypeChanged
        {
            add { myElementTypeChanged += value; }
            remove { myElementTypeChanged -= value; }
        }

        private void onArcCheckChanged(object theSender, EventArgs theArgs)
        {

            bool aIsArc = myArcChk.Checked;

            // The enabled states are updated even during an internal change, so the inputs always
            // match the check box. The arc inputs and the end-point inputs are enabled in
            // opposition.
            myLabelAngle.Enabled = myArcAngle.Enabled = myArcDirection.Enabled = aIsArc;
            myLabelEndY.Enabled = myEndY.Enabled = !aIsArc;
            myLabelEndX.Enabled = myEndX.Enabled = !aIsArc;
            myLabelRadius.Enabled = myArcRadius.Enabled = aIsArc;

            if (myElementTypeChanged != null)
            {
                if (!myInternalChange)
                {
                    myElementTypeChanged(this, System.EventArgs.Empty);
                }
            }
        }

        #endregion

               
        #region  ArcParametersChanged

        public event EventHandler ArcParametersChanged
        {
            add { myArcParametersChanged += value; }
            remove { myArcParametersChanged -= value; }
        }

        private void onArcParametersChanged(object sender, EventArgs e)
        {
            if (myArcParametersChanged != null)
            {
                if (!myInternalChange)
                {
                    myArcParametersChanged(this, System.EventArgs.Empty);
                }
            }
        }

        #endregion


        #region  ArcAngleChanged

        public event EventHandler ArcAngleChanged
        {
            add { myArcAngleChanged += value; }
            remove { myArcAngleChanged -= value; }
        }

        private void onArcAngleChanged(object sender, EventArgs e)
        {
            if (myArcAngleChanged != null)
            {
                if (!myInternalChange)
                {
                    myArcAngleChanged(this, System.EventArgs.Empty);
                }
            }
        }

        #endregion

        #region  PathParametersChanged

        public bool IsPathWithAperture
        {
            get { return myIsApertureChk.Checked; }
            set
            {
                myInternalChange = true;
                // Setting true only takes effect while the aperture box is enabled. Otherwise, and
                // for false, the numeric box is checked instead.
                if (value && myIsApertureChk.Enabled)
                {
                    myIsApertureChk.Checked = true;
                }
                else
                {
                    myIsNumericChk.Checked = true;
                }
                myInternalChange = false;
            }
        }

        public int PathApertureID
        {
            get { return myPathApertures.SelectedID; }
            set
            {
                myInternalChange = true;
                myPathApertures.SelectedID = value;
                myInternalChange = false;
            }
        }

        /// <summary>
        /// Zero or negative widths are ignored, and in that case myInternalChange is not touched.
        /// </summary>
        public double PathWidth
        {
            get
            {
                return myPathWidth.Value;
            }
            set
            {
                if (value > 0.0)
                {
                    myInternalChange = true;
                    myPathWidth.Value = value;
                    myInternalChange = false;
                }
            }
        }

        public event EventHandler PathParametersChanged
        {
            add { myPathParametersChanged += value; }
            remove { myPathParametersChanged -= value; }
        }

        /// <summary>
        /// Keeps the numeric box checked opposite to the aperture box and enables only the matching
        /// input, the aperture list or the width field. The incoming args are forwarded rather than
        /// EventArgs.Empty.
        /// </summary>
        private void onWidthModeChanged(object theSender, EventArgs theArgs)
        {
            bool aIsAperture = myIsApertureChk.Checked;

            myPathApertures.Enabled = aIsAperture;
            myIsNumericChk.Checked = !aIsAperture;
            myPathWidth.Enabled = !aIsAperture;

            if (!myInternalChange)
            {
                if (myPathParametersChanged != null)
                {
                    myPathParametersChanged(this, theArgs);
                }
            }
        }

        /// <summary>
        /// Aperture selection and numeric width edits both report through the same
        /// PathParametersChanged event as the width mode switch.
        /// </summary>
        private void onPathApertureChanged(object sender, EventArgs e)
        {
            if (myPathParametersChanged != null)
            {
                if (!myInternalChange)
                {
                    myPathParametersChanged(this, System.EventArgs.Empty);
                }
            }
        }

        private void onCurveWidthModified(object sender, EventArgs e)
        {
            if (myPathParametersChanged != null)
            {
                if (!myInternalChange)
                {
                    myPathParametersChanged(this, System.EventArgs.Empty);
                }
            }
        }

        #endregion
        
        #endregion

        #region Utilities

        /// <summary>
        /// Disposes the designer's components container before the base class releases the control
        /// itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

    }
}
