using GALDELIO.CPro2DBase.UI;
namespace GALDELIO.Pritalio.UI {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using GALDELIO.Core.Utility;

    /// <summary>
    /// creates rect dialog
    /// </summary>
    public class FormCreateRectangle : FormCreateGeomBase {
        #region members

        private Point2D myEndPoint;
        private IContainer components;

        #endregion // members

        #region construction

        public FormCreateRectangle() {
            myGeomControl.LayoutParameters = GeomLayoutParametes.LayerSelector |
                                             GeomLayoutParametes.CoordinatSystem |
                                             GeomLayoutParametes.StartPointInput |
                                             GeomLayoutParametes.EndPointInput;

            InitializeComponent();

            myEndPoint = new Point2D();
            myEndPoint.Modified += onEndPointModified;
            // Hooked up after InitializeComponent because the end spin boxes are assigned there or
            // in the base constructor.
            myGeomControl.myEndX.ValueChanged += this.onEndCoordsModified;
            myGeomControl.myEndY.ValueChanged += this.onEndCoordsModified;
        } // public FormCreateRectangle()

        #endregion // construction

        /// <summary>
        /// Setup dialog to default
        /// </summary>
        public override void InitDefault() {
            base.InitDefault();
            // Detached so that clearing and resetting the end point does not call back into the
            // edit boxes while they are being reset.
            myEndPoint.Modified -= onEndPointModified;

            this.EndX = 0.0;
            this.EndY = 0.0;
            myEndPoint.Clear();
            // The end point is reset to the origin in absolute coordinates.
            myEndPoint.SetCoords(0.0, 0.0);

            myEndPoint.Modified += onEndPointModified;
        } // public override void InitDefault()

        #region properties

        protected double EndX {
            get {
                return myGeomControl.myEndX.Value;
            } // get

            set {
                // The handler is detached while the value is written so that setting the box from
                // code does not re-enter onEndCoordsModified and re-raise the coordinate event.
                myGeomControl.myEndX.ValueChanged -= this.onEndCoordsModified;

                // Double.NaN never equals itself, so this check never rejects NaN; a NaN value is
                // passed on to the spin box unchanged.
                if (!value.Equals(Double.NaN)) {
                    // The point is stored in absolute coordinates, but in relative mode the box
                    // shows the offset from the anchor, e.g. absolute 30 with anchor 10 is shown
                    // as 20.
                    if (!IsAbsolute) {
                        value -= AnchorPoint.X;
                    } // if
                    myGeomControl.myEndX.Value = value;
                } // if

                myGeomControl.myEndX.ValueChanged += this.onEndCoordsModified;
            } // set
        } // protected double EndX

        protected double EndY {
            get {
                return myGeomControl.myEndY.Value;
            } // get

            set {
                myGeomControl.myEndY.ValueChanged -= this.onEndCoordsModified;

                if (!value.Equals(Double.NaN)) {
                    if (!IsAbsolute) {
                        value -= AnchorPoint.Y;
                    } // if
                    myGeomControl.myEndY.Value = value;
                } // if

                myGeomControl.myEndY.ValueChanged += this.onEndCoordsModified;
            } // set
        } // protected double EndY

        public Point2D EndPoint {
            get { return myEndPoint; }
        } // public Point2D EndPoint
	
        #endregion // properties

        /// <summary>Handle change mode - relative/absolute.</summary>
        /// <param name="sender">Event source</param>
        /// <param name="theArgs">Event args</param>
        protected override void onModeValueChanged(object sender, EventArgs theArgs) {
            base.onModeValueChanged(sender, theArgs);

            // Update the input fields of start and end coordinates 
            double aValueX = StartX;
            double aValueY = StartY;
            // The getters return what the box shows. After switching to absolute the value is
            // still relative, so the anchor is added back, and the setter leaves it as is. After
            // switching to relative the absolute value goes straight to the setter, which
            // subtracts the anchor.
            if (IsAbsolute) {
                aValueX += AnchorPoint.X;
                aValueY += AnchorPoint.Y;
            } // if
            // Values are read before anything is written back, so X and Y are both converted from
            // the same mode.
            StartX = aValueX;
            StartY = aValueY;

            aValueX = EndX;
            aValueY = EndY;
            if (IsAbsolute) {
                aValueX += AnchorPoint.X;
                aValueY += AnchorPoint.Y;
            } // if
            EndX = aValueX;
            EndY = aValueY;
        } // protected override void onModeValueChanged(object sender, EventArgs theArgs)

        /// <summary>Handle change start coordinates.</summary>
        /// <param name="sender">Event source</param>
        /// <param name="theArgs">Event args</param>
        protected override void onStartCoordsModified(object sender, EventArgs theArgs) {
            // Update the start point XY-object.
            if (IsAbsolute) {
                myStartPoint.SetCoords(StartX, StartY);
            } else {
                onStartPointModified(sender, theArgs);
            }
            
            // Send event:
            raiseCoordsModified(sender, theArgs);           
        } // protected override void onStartCoordsModified(object sender, EventArgs theArgs)

        /// <summary>Handle change end coordinates.</summary>
        /// <param name="sender">Event source</param>
        /// <param name="theArgs">Event args</param>
        void onEndCoordsModified(object sender, EventArgs theArgs) {
            // Update the end point XY-object.
            myEndPoint.Modified -= onEndPointModified;
            // In relative mode the box holds an offset, e.g. box 5 with anchor 12 gives an
            // absolute end point of 17.
            if (IsAbsolute) {
                myEndPoint.SetCoords(EndX, EndY);
            } else {
                myEndPoint.SetCoords(EndX + AnchorPoint.X, EndY + AnchorPoint.Y);
            }
            myEndPoint.Modified += onEndPointModified;

            // Send event:
            raiseCoordsModified(sender, theArgs);           
        } // void onEndCoordsModified(object sender, EventArgs theArgs)

        /// <summary>Handle change end point object.</summary>
        /// <param name="sender">Event source</param>
        /// <param name="theArgs">Event args</param>
        void onEndPointModified(object sender, EventArgs theArgs) {
            // update X-Y-Editboxes
            if (EndX != myEndPoint.X) {
                EndX = myEndPoint.X;
            }
            if (EndY != myEndPoint.Y) {
                EndY = myEndPoint.Y;
            }

            // Raised even when neither box changed, so listeners are notified of every change to
            // the end point object.
            raiseCoordsModified(sender, theArgs);
        } // void onEndPointModified(object sender, EventArgs theArgs)

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            } // if
            base.Dispose(disposing);
        } // protected override void Dispose( bool disposing)

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            myMainPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// myGeomControl
			// 
			this.myGeomControl.LayoutParameters = GeomLayoutParametes.LayerSelector | GeomLayoutParametes.CoordinatSystem | GeomLayoutParametes.StartPointInput | GeomLayoutParametes.EndPointInput;
			this.myGeomControl.Size = new System.Drawing.Size(505, 126);
			// 
			// myMainPanel
			// 
			this.myMainPanel.Size = new System.Drawing.Size(505, 126);
			// 
			// myUserBtnPanel
			// 
			this.myUserBtnPanel.Location = new System.Drawing.Point(505, 78);
			this.myUserBtnPanel.Size = new System.Drawing.Size(184, 48);
			// 
            // myBaseMainPanel
            // 
            this.myBaseMainPanel.Size = new System.Drawing.Size(689, 152);
			// 
			// FormCreateRectangle
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(700, 162);
			this.MaximumSize = new System.Drawing.Size(900, 162);
			this.Name = "FormCreateRectangle";
			this.Text = "FRM_CREATE_RECTANGLE";
			this.myMainPanel.ResumeLayout(false);
            this.myMainPanel.PerformLayout();
            this.ResumeLayout(false);
		} // private void InitializeComponent()

        #endregion

    } // public class FormCreateRectangle
} // namespace GALDELIO.Pritalio.UI
