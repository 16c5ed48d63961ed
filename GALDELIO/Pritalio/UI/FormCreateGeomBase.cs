/*
 * Runs a WinForms mask for entering a geometry element and keeps two model points, a start point
 * and a center point, in step with the numeric fields of the embedded ControlCreateGeom. The link
 * works both ways. A field edit rebuilds the matching Point2D and raises ObjectModified. A change
 * to the point's own Modified event writes back into the fields. Each direction first detaches the
 * opposite handler so the update cannot bounce back. In relative mode the fields show the offset
 * from AnchorPoint, while the points always hold absolute values. Layer, aperture, phase and tool
 * lists are filled and selected through properties, and mode and phase changes are forwarded as
 * public events.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// Die Basisklasse der Operationsmasken fr das Erstellen von Geometrieelementen.
    /// </summary>
    public class FormCreateGeomBase : OperationView
    {
        #region Fields

        /// <summary>
        /// Disposed in Dispose only when it is not null.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// The control holding all geometry inputs.
        /// </summary>
        protected ControlCreateGeom myGeomControl;

        /// <summary>
        /// The start point of the geometry element.
        /// </summary>
        protected Point2D myStartPoint;

        /// <summary>
        /// The center point of the geometry element.
        /// </summary>
        protected Point2D myCenterPoint;

        #endregion

        #region Public events

        /// <summary>
        /// Occurs when the value of the mode (absolute or relative) changes.
        /// </summary>
        public event EventHandler ModeValueChanged;

        /// <summary>
        /// Occurs when at least one coordinate of an object has changed.
        /// </summary>
        public event EventHandler ObjectModified;

        #endregion

        #region Public constructors

        /// <summary>
        /// FormCreateGeomBase - DesignerConstructor
        /// </summary>
        public FormCreateGeomBase()
        {
            // Must run first: it creates myGeomControl, whose fields are dereferenced by every
            // subscription below.
            InitializeComponent();

            //
            // Init start points 
            // 
            myStartPoint = new Point2D();
            // Direction point to fields: when the start point changes, onStartPointModified writes
            // it into the start fields.
            myStartPoint.Modified += new EventHandler(onStartPointModified);

            myCloseBtn.PrimaryButton = true;

            //
            // Init start coords
            //
            myGeomControl.myStartX.ValueChanged += new EventHandler(onStartCoordsModified);
            // X and Y share one handler, and it rebuilds the whole point from both fields, so
            // editing either one updates the complete start point.
            myGeomControl.myStartY.ValueChanged += new EventHandler(onStartCoordsModified);

            //
            // Init center point
            //
            myCenterPoint = new Point2D(0, 0);
            // Direction point to fields for the center: onCenterPointModified writes a valid
            // center point into the center fields.
            myCenterPoint.Modified += onCenterPointModified;

            //
            // Init center coords
            //
            myGeomControl.myCenterX.ValueChanged += new EventHandler(onCenterCoordsModified);
            myGeomControl.myCenterY.ValueChanged += new EventHandler(onCenterCoordsModified);
            // A diameter edit goes through onDiameterModified, which ends in
            // onCenterCoordsModified, so it also raises ObjectModified.
            myGeomControl.myCircleDiam.ValueChanged += new EventHandler(onDiameterModified);

            //
            // Set active phase
            //
            myGeomControl.myPhases.SelectedIndexChanged += onCurrentPhaseChanged;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            this.myGeomControl = new GALDELIO.Pritalio.UI.ControlCreateGeom();
            this.myMainPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // myMainPanel
            // 
            this.myMainPanel.Controls.Add(this.myGeomControl);
            this.myMainPanel.Size = new System.Drawing.Size(486, 95);
            this.myMainPanel.TabIndex = 0;
            this.myUserBtnPanel.Location = new System.Drawing.Point(486, 78);
            this.myBaseMainPanel.Size = new System.Drawing.Size(670, 121);
            // 
            // myGeomControl
            // 
            this.myGeomControl.AutoSize = true;
            this.myGeomControl.BackColor = System.Drawing.Color.White;
            this.myGeomControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myGeomControl.LayoutParameters = ((GALDELIO.Pritalio.UI.GeomLayoutParametes)((GALDELIO.Pritalio.UI.GeomLayoutParametes.LayerSelector | GALDELIO.Pritalio.UI.GeomLayoutParametes.StartPointInput) 
            | GALDELIO.Pritalio.UI.GeomLayoutParametes.EndPointInput));
            this.myGeomControl.Location = new System.Drawing.Point(0, 0);
            this.myGeomControl.Name = "myGeomControl";
            this.myGeomControl.Size = new System.Drawing.Size(486, 95);
            this.myGeomControl.TabIndex = 0;
            // 
            // FormCreateGeomBase
            // 
            this.AcceptButton = this.myApplyBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.myCloseBtn;
            this.ClientSize = new System.Drawing.Size(676, 131);
            this.Name = "FormCreateGeomBase";
            this.Resizable = false;
            this.ShowDialogButtons = "Apply;Close;";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.myMainPanel.ResumeLayout(false);
            this.myMainPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        #region Public methods

        /// <summary>
        /// Initialisiert per default alle zur Verfgung gestellten Werte.
        /// </summary>
        public virtual void InitDefault()
        {
            ((RadioButton)myGeomControl.myIsAbsoluteCoord).CheckedChanged -= new EventHandler(onModeValueChanged);
            ((RadioButton)myGeomControl.myIsAbsoluteCoord).Checked = true;

            // The mode handler is detached while absolute mode is forced, so no ModeValueChanged
            // is raised. With absolute mode on, the StartX and StartY setters write 0 without
            // subtracting the anchor, and they detach their own field handler, so no
            // ObjectModified is raised.
            StartX = 0;
            StartY = 0;
            // The point is cleared and then set from the fields, so it ends up at the same
            // absolute (0, 0) that the fields show.
            myStartPoint.Clear();
            myStartPoint.SetCoords(StartX, StartY);

            // Removing a freshly built delegate works because delegates compare equal when they
            // share target and method. This keeps the zeroing below from rebuilding the center
            // point or raising ObjectModified.
            myGeomControl.myCenterX.ValueChanged -= new EventHandler(onCenterCoordsModified);
            myGeomControl.myCenterY.ValueChanged -= new EventHandler(onCenterCoordsModified);
            myGeomControl.myCenterX.Value = 0;
            myGeomControl.myCenterY.Value = 0;
            // The handlers are reattached before the point is touched, so later user edits are
            // picked up again.
            myGeomControl.myCenterX.ValueChanged += new EventHandler(onCenterCoordsModified);
            myGeomControl.myCenterY.ValueChanged += new EventHandler(onCenterCoordsModified);
            myCenterPoint.Clear();
            // The center point is taken from the fields just set, so both end at (0, 0) in
            // absolute mode.
            myCenterPoint.SetCoords(myGeomControl.myCenterX.Value, myGeomControl.myCenterY.Value);
            ((RadioButton)myGeomControl.myIsAbsoluteCoord).CheckedChanged += new EventHandler(onModeValueChanged);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Beschreibt alle vorhandenen Layer.
        /// </summary>
        public Object[] Layers
        {
            // Setter only, so callers cannot read the list back through this property.
            set
            {
                // A null array is ignored and the current items stay. A non-null array replaces
                // them but selects nothing.
                if (value != null)
                {
                    myGeomControl.myLayers.Items.Clear();
                    myGeomControl.myLayers.Items.AddRange(value);
                }
            }
        }

        /// <summary>
        /// Beschreibt den ausgewählten Layer.
        /// </summary>
        public Object SelectedLayer
        {
            get
            {
                return myGeomControl.myLayers.SelectedItem;
            }
            set
            {
                // Null is ignored. A value not yet in the list is appended first (Contains uses
                // Equals), so the selection always succeeds.
                if (value != null)
                {
                    if (!myGeomControl.myLayers.Items.Contains(value))
                    {
                        myGeomControl.myLayers.Items.Add(value);
                    }
                    myGeomControl.myLayers.SelectedItem = value;
                }

            }
        }

        /// <summary>
        /// Beschreibt alle im Board definierten Aperturen.
        /// </summary>
        public Object[] Apertures
        {
            set
            {
                if (value != null)
                {
                    myGeomControl.myApertureSelector.Items.Clear();
                    myGeomControl.myApertureSelector.Items.AddRange(value);
                }
            }
        }

        /// <summary>
        /// Beschreibt die ausgewählte Apertur.
        /// </summary>
        public Object SelectedAperture
        {
            get
            {
                return myGeomControl.myApertureSelector.SelectedItem;
            }
            set
            {
                if (value != null)
                {
                    if (!myGeomControl.myApertureSelector.Items.Contains(value))
                    {
                        myGeomControl.myApertureSelector.Items.Add(value);
                    }
                    myGeomControl.myApertureSelector.SelectedItem = value;
                }
                else
                {
                    // Unlike the other selectors, null here falls back to the first aperture, if
                    // the list has any.
                    if (myGeomControl.myApertureSelector.Items.Count > 0)
                    {
                        myGeomControl.myApertureSelector.SelectedItem = myGeomControl.myApertureSelector.Items[0];
                    }
                }
            }
        }

        /// <summary>
        /// Beschreibt alle für Kurven verfügbaren Aperturen.
        /// </summary>
        public Object[] CurveApertures
        {
            set
            {
                // The list is cleared even when the value is null, so null empties it, unlike
                // Layers and Apertures.
                myGeomControl.myCurveApertures.Items.Clear();
                if (value != null)
                {
                    myGeomControl.myCurveApertures.Items.AddRange(value);
                    // The first curve aperture is preselected whenever at least one is supplied.
                    if (value.Count() > 0)
                    {
                        myGeomControl.myCurveApertures.SelectedIndex = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Beschreibt die ausgewählte Kurvenapertur.
        /// </summary>
        public Object SelectedCurveAperture
        {
            get
            {
                return myGeomControl.myCurveApertures.SelectedItem;
            }
            set
            {
                if (value != null)
                {
                    if (!myGeomControl.myCurveApertures.Items.Contains(value))
                    {
                        myGeomControl.myCurveApertures.Items.Add(value);
                    }
                    myGeomControl.myCurveApertures.SelectedItem = value;
                }
            }
        }

        /// <summary>
        /// Beschreibt, ob das "Curve aperture"-Feld verfgbar ist.
        /// </summary>
        public bool EnableCurveAperture
        {
            get
            {
                return myGeomControl.myCurveApertures.Enabled;
            }
            set
            {
                // One flag drives both controls; the getter reports only the state of the curve
                // aperture list.
                myGeomControl.myCurveApertures.Enabled = value;
                myGeomControl.myIsApertureWidth.Enabled = value;
            }
        }

        /// <summary>
        /// Beschreibt alle im Board definierten Phasen.
        /// </summary>
        public Object[] Phases
        {
            set
            {
                // Null leaves the phase list untouched.
                if (value != null)
                {
                    myGeomControl.myPhases.Items.Clear();
                    myGeomControl.myPhases.Items.AddRange(value);

                    if (value.Length > 0)
                    {
                        // After the list is cleared the selection is -1, so selecting index 0
                        // raises SelectedIndexChanged. Through onCurrentPhaseChanged this fires
                        // CurrentPhaseChanged.
                        myGeomControl.myPhases.SelectedIndex = 0;
                    }
                }
            }
        }
        
        /// <summary>
        /// Beschreibt die ausgewählte Phase.
        /// </summary>
        public Object SelectedPhase
        {
            get
            {
                return myGeomControl.myPhases.SelectedItem;
            }
            set
            {
                if (value != null)
                {
                    if (!myGeomControl.myPhases.Items.Contains(value))
                    {
                        myGeomControl.myPhases.Items.Add(value);
                    }
                    myGeomControl.myPhases.SelectedItem = value;
                }

            }
        }

        /// <summary>
        /// Beschreibt alle vorhandenen Werkzeuge.
        /// </summary>
        public ToolClass[] Tools
        {
            set
            {
                // Cleared even for null, so null leaves an empty tool list with no selection.
                myGeomControl.myTools.Items.Clear();
                if (value != null)
                {
                    myGeomControl.myTools.Items.AddRange(value.ToArray());
                    if (value.Length > 0)
                    {
                        myGeomControl.myTools.SelectedIndex = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Beschreibt das ausgewählte Werkzeug.
        /// </summary>
        public ToolClass SelectedTool
        {
            get
            {
                return myGeomControl.myTools.SelectedItem as ToolClass;
            }
            set
            {
                // Only a tool that passes ToolClass.IsValid is considered. Items are matched by
                // IsEqual rather than by reference, and the item object in the list becomes the
                // selection.
                if (ToolClass.IsValid(value))
                {

                    // The loop does not stop at the first match, so the last equal item wins. With
                    // no match the previous selection stays.
                    foreach (ToolClass aTool in myGeomControl.myTools.Items)
                    {
                        if (value.IsEqual(aTool))
                            myGeomControl.myTools.SelectedItem = aTool;
                    }
                }
            }
        }

        #endregion

        #region Geometry base

        /// <summary>
        /// Property, die den Zustand des Radiobuttons "Absolute coordinates" zurckgibt.
        /// </summary>
        public bool IsAbsolute
        {
            get
            {
                // Every coordinate conversion in this class branches on this flag; when it is
                // false, the fields hold offsets from AnchorPoint.
                return myGeomControl.myIsAbsoluteCoord.Checked;
            }
        }

        /// <summary>
        /// Diese Property speichert die Startkoordinaten des Geometrieelementes.
        /// Sie werden im Feld myStartPoint gespeichert.
        /// </summary>
        public GALDELIO.Core.Utility.Point2D StartPoint
        {
            // Returns the same instance that the field and point handlers keep synchronised.
            get { return myStartPoint; }
            set { myStartPoint = value; }
        }

        /// <summary>
        /// Gets or sets a value whether an aperture (circle diameter) has to be defined.
        /// </summary>
        public bool IsApertureDefined
        {
            get
            {
                return myGeomControl.myIsApertureWidth.Checked;
            }
            set
            {
                // The two checkboxes are set to opposite states, so exactly one way of defining
                // the width is selected after a set.
                myGeomControl.myIsApertureWidth.Checked = value;
                myGeomControl.myIsNumericWidth.Checked = !(value);
            }
        }

        /// <summary>
        /// Gets the numeric aperture of arc and line operations.
        /// </summary>
        public double NumericCurveWidth
        {
            get
            {
                // Read straight from the numeric width field and converted to double.
                return (double)myGeomControl.myNumericCurveWidth.Value;
            }
        }

        /// <summary>
        /// Beschreibt die X-Startkoordinate, welche als anfnglicher Linienpunkt dient. Diese Property dient fr
        /// Geometrieelemente, welche einen Anfangspunkt besitzen, wie bspw. bei FormCreateGeomLine.
        /// </summary>
        protected virtual double StartX
        {
            get
            {
                // Returns the raw field value, which is an anchor offset when IsAbsolute is false.
                return myGeomControl.myStartX.Value;
            }
            set
            {
                // The field handler is detached so this write neither rebuilds myStartPoint nor
                // raises ObjectModified.
                myGeomControl.myStartX.ValueChanged -= new EventHandler(onStartCoordsModified);
                // Double.Equals treats NaN as equal to NaN, so a NaN value leaves the field
                // unchanged.
                if (!value.Equals(double.NaN))
                {
                    if (!IsAbsolute)
                    {
                        // The setter takes an absolute coordinate. With anchor X = 10, setting 25
                        // in relative mode shows 15 in the field.
                        value -= AnchorPoint.X;
                    }
                    myGeomControl.myStartX.Value = value;
                }
                myGeomControl.myStartX.ValueChanged += new EventHandler(onStartCoordsModified);
            }
        }

        /// <summary>
        /// Beschreibt die Y-Startkoordinate, welche als anfnglicher Linienpunkt dient. Diese Property dient fr
        /// Geometrieelemente, welche einen Anfangspunkt besitzen, wie bspw. bei FormCreateGeomLine.
        /// </summary>
        protected virtual double StartY
        {
            get
            {
                // Like StartX, the result is relative to AnchorPoint.Y when not in absolute mode.
                return myGeomControl.myStartY.Value;
            }
            set
            {
                // The same pattern as StartX: detach, skip NaN, convert absolute to relative if
                // needed, write, then reattach.
                myGeomControl.myStartY.ValueChanged -= new EventHandler(onStartCoordsModified);
                if (!value.Equals(double.NaN))
                {
                    if (!IsAbsolute)
                    {
                        value -= AnchorPoint.Y;
                    }
                    myGeomControl.myStartY.Value = value;
                }
                myGeomControl.myStartY.ValueChanged += new EventHandler(onStartCoordsModified);
            }
        }

        /// <summary>
        /// Gets the currently used anchor point.
        /// </summary>
        protected Point2D AnchorPoint
        {
            get
            {
                // Fetched again on every access, so each conversion uses the provider's current
                // anchor.
                return OperationAnchorPointProvider.GetAnchorPoint();
            }
        }

        #endregion

        #region Geometry center

        /// <summary>
        /// Diese Property speichert den Mittelpunkt fr Zirkel als Punkt.
        /// </summary>
        public GALDELIO.Core.Utility.Point2D CenterPoint
        {
            get { return myCenterPoint; }
            set { myCenterPoint = value; }
        }

        /// <summary>
        /// Beschreibt den Durchmesser des Kreises. Negative Werte werden ignoriert.
        /// </summary>
        public double Diameter
        {
            // Reads the diameter field directly.
            get
            {
                return myGeomControl.myCircleDiam.Value;
            }
            set
            {
                // A negative value leaves the field unchanged; 0 is accepted.
                if (value >= 0)
                {
                    myGeomControl.myCircleDiam.Value = value;
                }
            }
        }

        #endregion

        #region Scheduler

        /// <summary>
        /// Geometrische Berechnung beim Wechsel des Modes.
        /// </summary>
        protected virtual void onModeValueChanged(object sender, EventArgs theArgs)
        {
            // Only forwards the event. Subclasses override this to add their geometry
            // recalculation.
            if (ModeValueChanged != null)
            {
                ModeValueChanged(sender, theArgs);
            }
        }

        /// <summary>
        /// Geometrische Berechnung beim nderen des Startpunkts(X oder Y Koords)
        /// </summary>
        protected virtual void onStartCoordsModified(object sender, EventArgs theArgs)
        {
            // Unsubscribing stops SetCoords from calling back into onStartPointModified and
            // writing the fields that are the source of this update.
            myStartPoint.Modified -= onStartPointModified;

            if (IsAbsolute)
            {
                myStartPoint.SetCoords(StartX, StartY);
            }
            else
            {
                // Relative fields are converted back to absolute: field 15 plus anchor 10 gives a
                // point X of 25.
                myStartPoint.SetCoords(StartX + AnchorPoint.X, StartY + AnchorPoint.Y);
            }

            myStartPoint.Modified += onStartPointModified;
            // Raised after the point is updated and the handler is reattached, so listeners see
            // the new coordinates. The original sender is passed on.
            raiseCoordsModified(sender, theArgs);

               
        }

        /// <summary>
        /// Geometrische Berechnung beim nderen des Startpunkts
        /// </summary>
        protected virtual void onStartPointModified(object sender, EventArgs theArgs)
        {
            // An invalid point leaves the fields as they are.
            if (myStartPoint.IsValid())
            {
                // The field is compared with the value it should show. It is rewritten only on a
                // mismatch, and the StartX setter expects the absolute coordinate and converts it
                // itself. With point X = 25 and anchor 10 in relative mode, a field of 15 matches
                // and nothing is written.
                if (StartX != (IsAbsolute ? myStartPoint.X : myStartPoint.X - AnchorPoint.X))
                {
                    StartX = myStartPoint.X;
                }

                if (StartY != (IsAbsolute ? myStartPoint.Y : myStartPoint.Y - AnchorPoint.Y))
                {
                    StartY = myStartPoint.Y;
                }
            }
        }

        /// <summary>
        /// Raises the "objected modified" event.
        /// </summary>
        protected void raiseCoordsModified(object sender, EventArgs theArgs)
        {
            // Called by both the start and the center coordinate handlers, so one event covers
            // either point.
            if (ObjectModified != null)
            {
                ObjectModified(sender, theArgs);
            }
        }

        /// <summary>
        /// Geometrische Berechnung beim nderen des Kreisdurchmessers
        /// </summary>
        protected virtual void onDiameterModified(object sender, EventArgs theArgs)
        {
            // When no valid center exists yet, a positive diameter in relative mode first runs the
            // mode logic, which a subclass may override. The center is then rebuilt from its
            // fields, and that raises ObjectModified.
            if (!myCenterPoint.IsValid() && (Diameter > 0) && !IsAbsolute)
            {
                onModeValueChanged(sender, theArgs);
            }
            onCenterCoordsModified(sender, theArgs);
        }

        /// <summary>
        /// Called when the center point was changed.
        /// </summary>
        protected virtual void onCenterPointModified(object sender, EventArgs theArgs)
        {
            // An invalid center point leaves the center fields unchanged.
            if (myCenterPoint.IsValid())
            {
                // The field handlers are detached so that writing the fields does not rebuild
                // myCenterPoint and raise ObjectModified.
                myGeomControl.myCenterX.ValueChanged -= new EventHandler(onCenterCoordsModified);
                myGeomControl.myCenterY.ValueChanged -= new EventHandler(onCenterCoordsModified);

                if (IsAbsolute)
                {
                    myGeomControl.myCenterX.Value = myCenterPoint.X;
                    myGeomControl.myCenterY.Value = myCenterPoint.Y;
                }
                else
                {
                    // The fields show the offset from the anchor: with center X = 40 and anchor X
                    // = 10, the field shows 30.
                    myGeomControl.myCenterX.Value = myCenterPoint.X - AnchorPoint.X;
                    myGeomControl.myCenterY.Value = myCenterPoint.Y - AnchorPoint.Y;
                }

                myGeomControl.myCenterX.ValueChanged += new EventHandler(onCenterCoordsModified);
                myGeomControl.myCenterY.ValueChanged += new EventHandler(onCenterCoordsModified);
            }
        }

        /// <summary>
        /// Called when the coordinates of the center point were changed.
        /// </summary>
        protected virtual void onCenterCoordsModified(object sender, EventArgs theArgs)
        {
            // The point's Modified handler is detached so SetCoords does not write back into the
            // fields that triggered this update.
            myCenterPoint.Modified -= onCenterPointModified;

            if (IsAbsolute)
            {
                myCenterPoint.SetCoords(myGeomControl.myCenterX.Value, myGeomControl.myCenterY.Value);
            }
            else
            {
                // The reverse of onCenterPointModified: field 30 plus anchor 10 gives center X =
                // 40.
                myCenterPoint.SetCoords(myGeomControl.myCenterX.Value + AnchorPoint.X, myGeomControl.myCenterY.Value + AnchorPoint.Y);
            }

            myCenterPoint.Modified += onCenterPointModified;
            // Raised once per field edit, after the center point holds its new absolute value.
            raiseCoordsModified(sender, theArgs);
        }

        /// <summary>
        /// Occurs when the current phase has changed.
        /// </summary>
        public event EventHandler CurrentPhaseChanged;

        /// <summary>
        /// Called when the "current phase" has been changed.
        /// </summary>
        protected void onCurrentPhaseChanged(object sender, EventArgs theArgs)
        {
            // The phase list's change event is forwarded under the form's own event name.
            if (CurrentPhaseChanged != null)
            {
                // Subscribers always receive EventArgs.Empty, not the arguments of the list event.
                CurrentPhaseChanged(sender, EventArgs.Empty);
            }
        }

        #endregion

        /// <summary>
        /// Adds nothing to the base load behaviour; an override in a subclass still needs to call
        /// base.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }
    }
}
