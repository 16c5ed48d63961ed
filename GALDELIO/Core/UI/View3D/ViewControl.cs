using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Client;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI.View3D
{
    /// <summary>
    /// Implements 3d view functionality
    /// </summary>
    public partial class ViewControl : Control
    {
	    /// <summary>
	    /// Wraps the native view handle; every method that touches the engine first checks it is
	    /// not null, so calls before InitView do nothing.
	    /// </summary>
	    private readonly NisViewHandle myView;
	    private bool myAllowPan = false;
	    private bool myAllowZoom = false;
	    private bool myAllowRotate = false;
	    private double myRCenterX;
	    private double myRCenterY;
	    private double myRCenterZ;
	    private int myRStartX;
	    private int myRStartY;
        private bool myCenterMouse = false;
	    private double myWidth;
	    private double myHeight;
        private double myZSize = 0.0;
        private bool myZRotate;
        private bool myHilightOnTop = false;
        private bool myIsUnderMouseCursor = false;
        private bool myRestictedViewMode = false;
        private Point myZoomCenter;
        /// <summary>
        /// Engine scale saved when a pan starts, before StartPan fits everything into the view.
        /// </summary>
        private double myScaleBeforeGPan;
        private unsafe AISObject_DisplayContext* myContext;

        /// <summary>
        /// Called only from Dispose(true); suppressing finalization afterwards keeps the finalizer
        /// from running the cleanup twice.
        /// </summary>
        private void wireframedispose()
        {
            dispose(true);
            GC.SuppressFinalize(this);
        }

        private void wireframedisposeDispose()
        {
            dispose(false);
        }

        #region Properties

        /// <summary>
        /// Allow pan mouse action with this view control
        /// </summary>
        public bool AllowPan
        {
            // Marshalled as a one-byte boolean so native callers read it as a single byte.
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return myAllowPan;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                myAllowPan = value;
            }

        }

        /// <summary>
        /// Allow zoom mouse action with this view control
        /// </summary>
	    public bool AllowZoom
	    {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return myAllowZoom;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                myAllowZoom = value;
            }

        }

        /// <summary>
        /// Use this value to disable Z rotation of the object
        /// </summary>
        public bool AllowRotate
	    {

            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return myAllowRotate;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                myAllowRotate = value;
            }
        }

        /// <summary>
        /// Rotate/zoom/pan the view with respect to current window position
        /// </summary>
        public bool CenterByMouse
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return myCenterMouse;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                myCenterMouse = value;
            }
        }

        /// <summary>
        /// Display highlighted and selected objects on top of all other objects in the view
        /// </summary>
        public bool HilightOnTop
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return myHilightOnTop;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                myHilightOnTop = value;
            }
        }

        /// <summary>
        /// Size of the 2d parallel plane when ViewControl displayed in 2d mode
        /// </summary>
        public double ZSize
        {
            get
            {
                return myZSize;
            }
            set
            {
                myZSize = value;
            }
        }

        /// <summary>
        /// Flag which indicates whether ViewControl has mouse focus or not
        /// </summary>
        public bool IsUnderMouseCursor
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return myIsUnderMouseCursor;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                myIsUnderMouseCursor = value;
            }
        }

        #endregion

        /// <summary>
        /// Restricted view mode. Active - not all functions are available
        /// </summary>
        public bool RestictedViewMode
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return myRestictedViewMode;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                myRestictedViewMode = value;
            }
        }

        /// <summary>
        /// Initializes view by proxy object
        /// </summary>
        /// <param name="theView">Proxy object that do contain real View 3D Object</param>
        public unsafe void InitView( Handle_NIS_View* theView )
        {
            myView.op_Assign(theView);
            // The top flag and the 2D plane size are applied only when the assigned handle is not
            // null; the event is raised either way.
            if (Module1.IsNull((Handle_Standard_Transient*)myView.Inst()) == 0u)
            {
                if (HilightOnTop)
                {
                    Module1.SetTopFlag(Module1.GetViewPtr(myView.op_MemberSelection()), 1u);
                }
                // Values of 0.0001 or less mean 3D mode, so the plane size is left alone.
                if (ZSize > 0.0001)
                {
                    Module1.SetZSize(Module1.GetViewPtr(myView.op_MemberSelection()), ZSize);
                }
            }
			raise_ViewInitialized(this, new EventArgs());
        }

        /// <summary>
        /// Update current view
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
        }

        /// <summary>
        /// Redraws the view
        /// </summary>
        public unsafe void Render()
        {
            if (Module1.IsNull((Handle_Standard_Transient*)myView.Inst()) == 0u)
            {
                Module1.Redraw(Module1.GetViewPtr(myView.op_MemberSelection()));
            }
        }

        /// <summary>
        /// Central the view to the specific point
        /// </summary>
        /// <param name="theXc">X coordinate to center</param>
        /// <param name="theYc">Y coordinate to center</param>
        /// <param name="ToUpdate">Redraw the view or not</param>
        public unsafe void SetCenter(double theXc, double theYc, bool ToUpdate)
        {
            if (Module1.IsNull((Handle_Standard_Transient*)myView.Inst()) == 0u)
            {
                // Immediate update is switched to the caller's choice only for this one move, then
                // the previous flag is put back so later calls behave as before.
                uint aFlag = Module1.SetImmediateUpdate((Viewer_View*)Module1.GetViewPtr(myView.op_MemberSelection()), Util.ToStandardBoolean(ToUpdate));
                Module1.SetCenter(Module1.GetViewPtr(myView.op_MemberSelection()), theXc, theYc);
                Module1.SetImmediateUpdate((Viewer_View*)Module1.GetViewPtr(myView.op_MemberSelection()), aFlag);
            }
	    }

        /// <summary>
        /// Central the view to the current mouse position
        /// </summary>
        /// <param name="theCenter">Coordinates to center</param>
        public unsafe void SetCenter(Point theCenter )
        {
            // Unlike the other overload this one honours AllowPan and raises ViewCenterChanged, so
            // an overview scene following this view stays in step.
            if (Module1.IsNull((Handle_Standard_Transient*)myView.Inst()) == 0u && AllowPan)
            {
                Module1.SetCenter(Module1.GetViewPtr(myView.op_MemberSelection()), theCenter.X, theCenter.Y);
                raise_ViewCenterChanged(this, new EventArgs());
            }

        }

        /// <summary>
        /// Start zoom proccess
        /// </summary>
        /// <param name="theStart">Start position of the zoom window</param>
        public unsafe void StartZoom(Point theStart)
        {
            if (Module1.IsNull((Handle_Standard_Transient*)myView.Inst()) == 0u && AllowZoom)
            {
                // Only the anchor is stored; Zoom later scales around this point rather than
                // around either corner of the band.
                myZoomCenter = theStart;
            }

        }

        /// <summary>
        /// Zoom with the rubber band bound to window corner points
        /// </summary>
        /// <param name="theStart">Start position of the zoom window</param>
        /// <param name="theEnd">End position of the zoom window</param>
        public unsafe void Zoom(Point theStart, Point theEnd )
        {
            if (Module1.IsNull((Handle_Standard_Transient*)myView.Inst()) == 0u && AllowZoom)
            {
                // The coefficient depends on the band's length and the sign of its X extent; see
                // computeZoomCoef.
                double aCoef = computeZoomCoef( theStart, theEnd );
                SetZoom(aCoef, myZoomCenter);
            }

        }

        /// <summary>
        /// Zoom by the scale value around the center of the control
        /// </summary>
        /// <param name="theScale">Zoom factor</param>
        public void SetZoom(double theScale)
        {
            // Integer division: a 101 by 51 control zooms around (50, 25).
            Point aCenter = new Point( Width/2, Height /2 );
            SetZoom(theScale, aCenter);
        }

        /// <summary>
        /// Start view panning
        /// </summary>
        public unsafe void StartPan()
        {
            if (Module1.IsNull((Handle_Standard_Transient*)myView.Inst()) == 0u && AllowPan)
            {
                // The scale is read before FitAll3d below, because that fit replaces it.
                myScaleBeforeGPan = Module1.GetScale(Module1.GetViewPtr(myView.op_MemberSelection()));
                Module1.FitAll3d(Module1.GetViewPtr(myView.op_MemberSelection()), 0.01);
            }
        }
        
        /// <summary>
        /// Finish rotation of the current view
        /// </summary>
        public unsafe void EndRotation()
        {
            if (Module1.IsNull((Handle_Standard_Transient*)myView.Inst()) == 0u && AllowRotate)
            {
                // A depth refit is done only in 3D mode; in 2D mode the plane size set in InitView
                // or ResetView would be lost.
                if (ZSize < 0.0001)
                {
                    Module1.ZFitAll(Module1.GetViewPtr(myView.op_MemberSelection()), 1.0);
                }
				raise_ViewProjectionChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Fit all objects on the view
        /// </summary>
        public unsafe void FitAll()
        {
            if (Module1.IsNull((Handle_Standard_Transient*)myView.Inst()) == 0u && AllowZoom)
            {
                Module1.FitAll3d(Module1.GetViewPtr(myView.op_MemberSelection()), getDefaultFitAllCoeficient());
				raise_ViewScaleChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// FitAll including AIS objects
        /// </summary>
        public unsafe void FitAllAis()
        {
            if (Module1.IsNull((Handle_Standard_Transient*)myView.Inst()) == 0u && AllowZoom)
            {
                Module1.FitAll(Module1.GetViewPtr(myView.op_MemberSelection()), getDefaultFitAllCoeficient(), 0u, 1u);
                raise_ViewScaleChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Fit all the displayed objects in the view along the z axis
        /// </summary>
        public unsafe void FitZDepth()
        {
            if (Module1.IsNull((Handle_Standard_Transient*)myView.Inst()) == 0u && AllowRotate)
            {
                Module1.ZFitAll(Module1.GetViewPtr(myView.op_MemberSelection()), 1.0);
            }
        }


        /// <summary>
        /// Reset the view to its default state
        /// </summary>
        public virtual unsafe void ResetView()
        {
            if (Module1.IsNull((Handle_Standard_Transient*)myView.Inst()) == 0u)
            {
                // Reset drops the 2D plane size, so it is set again afterwards while ZSize marks
                // 2D mode.
                Module1.Reset(Module1.GetViewPtr(myView.op_MemberSelection()), 1u);
                if (ZSize > 0.0001)
                {
					Module1.SetZSize(Module1.GetViewPtr(myView.op_MemberSelection()), ZSize);
                }
				raise_ViewProjectionChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Set view orientation
        /// </summary>
        /// <param name="theViewDir_X">The X component of the view direction</param>
        /// <param name="theViewDir_Y">The Y component of the view direction</param>
        /// <param name="theViewDir_Z">The Z component of the view direction</param>
        /// <param name="theNewY_X">The X component of the vector currently defining the up direction</param>
        /// <param name="theNewY_Y">The Y component of the vector currently defining the up direction</param>
        /// <param name="theNewY_Z">The Z component of the vector currently defining the up direction</param>
        public unsafe void SetProjection(double theViewDir_X, double theViewDir_Y, double theViewDir_Z, double theNewY_X, double theNewY_Y, double theNewY_Z )
        {
            if (Module1.IsNull((Handle_Standard_Transient*)myView.Inst()) == 0u)
            {
                Module1.SetProj(Module1.GetViewPtr(myView.op_MemberSelection()), theViewDir_X, theViewDir_Y, theViewDir_Z);
                Module1.SetUp(Module1.GetViewPtr(myView.op_MemberSelection()), theNewY_X, theNewY_Y, theNewY_Z);
                raise_ViewProjectionChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Change view projection
        /// </summary>
        /// <param name="theProj">Projection type</param>
        public unsafe void SetProjection(V3d_TypeOfOrientation theProj)
        {
            if (Module1.IsNull((Handle_Standard_Transient*)myView.Inst()) == 0u)
            {
                Module1.SetProj(Module1.GetViewPtr(myView.op_MemberSelection()), theProj);
                raise_ViewProjectionChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Return view scale factor
        /// </summary>
        /// <returns>current scale</returns>
        public unsafe double Scale()
        {
            // Returns 0.0 when no view is attached, so callers must not divide by the result.
            return Module1.IsNull((Handle_Standard_Transient*)myView.Inst()) == 0u ? Module1.GetScale(Module1.GetViewPtr(myView.op_MemberSelection())) : 0.0;
        }

        /// <summary>
        /// Sets OCC display context
        /// </summary>
        /// <param name="theContext">Proxy object to real OCC object</param>
        public unsafe void SetContext(AISObject_DisplayContext* theContext)
        {
            myContext = theContext;
        }

        /// <summary>
        /// Changes the default direction by which the screen is viewed in 3d
        /// </summary>
        /// <param name="theX">X coordinate of 'at' point</param>
        /// <param name="theY">Y coordinate of 'at' point</param>
        /// <param name="theZ">Z coordinate of 'at' point</param>
        public unsafe void SetAt(double theX, double theY, double theZ)
        {
            if (Module1.IsNull((Handle_Standard_Transient*)myView.Inst()) == 0u)
            {
                Module1.SetAt(Module1.GetViewPtr(myView.op_MemberSelection()), theX, theY, theZ);
            }
        }

        /// <summary>
        /// Changes the position of the camera
        /// </summary>
        /// <param name="theX">X coordinate of 'eye' point</param>
        /// <param name="theY">Y coordinate of 'eye' point</param>
        /// <param name="theZ">Z coordinate of 'eye' point</param>
        public unsafe void SetEye(double theX, double theY, double theZ)
        {
            if (Module1.IsNull((Handle_Standard_Transient*)myView.Inst()) == 0u)
            {
                Module1.SetEye(Module1.GetViewPtr(myView.op_MemberSelection()), theX, theY, theZ);
            }
        }

        /// <summary>
        /// Sets the current zooming factor to a given theFactor 
        /// </summary>
        /// <param name="theFactor">Scaling factor</param>
        public unsafe void SetScale(double theFactor)
        {
            if (Module1.IsNull((Handle_Standard_Transient*)myView.Inst()) == 0u)
            {
                Module1.SetScale(Module1.GetViewPtr(myView.op_MemberSelection()), theFactor);
            }
        }

        /// <summary>
        /// Compute new scale value for this view from mouse wheel value
        /// </summary>
        /// <param name="theDelta">Scale factor</param>
        /// <returns>Computed from the value scale factor</returns>
        public double ComputeScale(int theDelta)
        {
            // A zero step means no change, so the factor is exactly 1.
            if (theDelta == 0)
            {
                return 1.0;
            }

            // With coefficient 1.2, delta -2 gives 1.2^2 = 1.44 and delta 3 gives (1/1.2)^3, about
            // 0.579.
            double aScaleValue = theDelta < 0 ? Math.Pow(GetDefaultZoomCoeff(), -theDelta) : Math.Pow(1.0 / GetDefaultZoomCoeff(), theDelta);

            return aScaleValue;
        }

        /// <summary>
        /// Compute mouse wheel value from the scale value of this view
        /// </summary>
        /// <param name="theScale">Scale factor</param>
        /// <returns>Mouse wheel value computed from the scale factor</returns>
        public int ComputeDelta(double theScale )
        {
            // Zero would never reach 1 by repeated multiplication below, so it maps to no steps.
            // Negative scales also skip both loops and return 0.
            if (theScale == 0.0)
            {
                return 0;
            }
            int aDelta = 0;
            double coeff = GetDefaultZoomCoeff();
            double aSc = theScale;
            // Counts whole 1.2 steps until the scale crosses 1, so the result rounds away from
            // zero: 1.44 gives 2, and 1.5 gives 3 because 1.5/1.2/1.2 is about 1.04, still above
            // 1.
            if (theScale > 1.0)
            {
                coeff = 1.0 / coeff;
                while (aSc > 1.0)
                {
                    aSc *= coeff;
                    aDelta++;
                }
            }
            else
            {
                // Mirror case: 0.5 times 1.2 four times is about 1.04, giving -4.
                while (aSc < 1.0)
                {
                    aSc *= coeff;
                    aDelta--;
                }
            }

            return aDelta;
        }

        /// <summary>
        /// Returns zoom coeff
        /// </summary>
        /// <returns>zoom coeff</returns>
        public double GetDefaultZoomCoeff()
        {
            // Shared by ComputeScale and ComputeDelta; changing it changes both the wheel step and
            // the inverse mapping.
            const double aZoomCoeff = 1.2;
            return aZoomCoeff;
        }

        /// <summary>
        /// Directs the vector to be vertical on the screen
        /// </summary>
        /// <param name="theVx">X direction of 'up' vector</param>
        /// <param name="theVy">Y direction of 'up' vector</param>
        /// <param name="theVz">Z direction of 'up' vector</param>
        public unsafe void SetUp(double theVx, double theVy, double theVz)
        {
            if (Module1.IsNull((Handle_Standard_Transient*)myView.Inst()) == 0u)
            {
                Module1.SetUp(Module1.GetViewPtr(myView.op_MemberSelection()), theVx, theVy, theVz);
            }
        }
		
		/// <summary>
		/// Occured when view initialized succesfull
		/// </summary>
		public event EventHandler ViewInitialized;

        /// <summary>
        /// Call after view changed
        /// </summary>
        protected void raise_ViewInitialized( Object value0, EventArgs value1 )
        {
            EventHandler handler = null;
            handler = ViewInitialized;

            if( handler != null )
                handler( value0, value1 );
        }

		/// <summary>
		/// Occured when new view zoom changed
		/// </summary>
		public event EventHandler ViewScaleChanged;

        /// <summary>
        /// Call after view changed
        /// </summary>
        protected void raise_ViewScaleChanged(Object value0, EventArgs value1)
        {
            EventHandler handler = null;
            handler = ViewScaleChanged;

            if( handler != null )
                handler( value0, value1 );
        }

		/// <summary>
		/// Occured when new view center changed
		/// </summary>
		public event EventHandler ViewCenterChanged;

        /// <summary>
        /// Call after view center changed
        /// </summary>
        protected void raise_ViewCenterChanged(Object value0, EventArgs value1)
        {
            EventHandler handler = null;
            handler = ViewCenterChanged;

            if (handler != null)
                handler(value0, value1);
        }

		/// <summary>
		/// Occured when new view projection changed
		/// </summary>
		public event EventHandler ViewProjectionChanged;

        /// <summary>
        /// Call after view projection changed
        /// </summary>
        protected void raise_ViewProjectionChanged(Object value0, EventArgs value1)
        {
            EventHandler handler = null;
            handler = ViewProjectionChanged;

            if (handler != null)
                handler(value0, value1);
        }

        /// <summary>
        /// Invoke mouse event due to message
        /// </summary>
        public void InvokeMouseEvent(SystemEventType theEnentType, MouseEventArgs theArgs)
        {
            // Only wheel messages are forwarded; other event types are ignored.
            switch (theEnentType)
            {
                case SystemEventType.WM_MOUSEWHEEL:
                    OnMouseWheel(theArgs);
                    break;
                default:
                    break;
            }
        }

        #region Implementation

		/// <summary>
		/// Performs paint on window
		/// </summary>
		protected override unsafe void OnPaint( PaintEventArgs theArgs )
        {
            if (!IsDisposed)
            {
                if( Module1.IsNull((Handle_Standard_Transient*)myView.Inst()) == 0u )
                {
                    // An infinite clip means the whole window is invalid, so the full view is
                    // redrawn instead of a sub-rectangle.
                    if (theArgs.Graphics.Clip.IsInfinite(theArgs.Graphics))
                    {
                        Module1.Redraw(Module1.GetViewPtr(myView.op_MemberSelection()));
                    }
                    else
                    {
                        Rectangle aRect = theArgs.ClipRectangle;

                        Module1.Redraw(Module1.GetViewPtr(myView.op_MemberSelection()), aRect.X,
                            aRect.Y,
                            aRect.Width,
                            aRect.Height);
                    }
                }  
                else
                {
                    // Without a view the control draws a translated warning message instead of
                    // leaving the area blank.
                    PointF p = new Point (30, 30);
                    theArgs.Graphics.DrawString(TranslationController.tr( "MSG_VIEW_IS_NOT_INITIALIZED", this ), new Font("Arial", 10.0f)
                    ,Brushes.Red, p);
                }

			    base.OnPaint( theArgs );
            }
        }

		/// <summary>
		/// Called when new size sets
		/// </summary>
		protected override unsafe void OnResize(EventArgs theArgs )
        {
            if( Module1.IsNull((Handle_Standard_Transient*)myView.Inst()) == 0u )
            {
                // The engine must be told about the new window size or it keeps drawing with the
                // old dimensions.
                Module1.MustBeResized(Module1.GetViewPtr(myView.op_MemberSelection()));
            }

            base.OnResize( theArgs );
        }

        /// <summary>
        /// Returns default FitAll coefficient 
        /// </summary>
        /// <returns>Default FitAll coefficient </returns>
        protected virtual double getDefaultFitAllCoeficient()
        {
            // Margin passed to FitAll3d and FitAll; derived classes may override it.
            const double aFitAllCoef = 0.01;
            return aFitAllCoef;
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            IsUnderMouseCursor = true;
            
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            IsUnderMouseCursor = false;

            base.OnMouseLeave(e);
        }

        #endregion Implementation

        #region private methods
        private unsafe double computeZoomCoef( Point theStart, Point theEnd )
        {
            double aCoef = 1.0;

            if (Module1.IsNull((Handle_Standard_Transient*)myView.Inst()) == 0u)
            {
                double aDeltaX = theEnd.X - theStart.X;
                double aDeltaY = theEnd.Y - theStart.Y;
                // Moves within the engine precision keep the coefficient at 1, so a click without
                // dragging does not zoom.
                if( Math.Abs( aDeltaX ) > Module1.GetPrecision() || Math.Abs( aDeltaY ) > Module1.GetPrecision() )
                {
                    // Band length in pixels / 100 + 1: a 300 px drag gives 4, and a leftward one
                    // gives 1/4, so the X direction picks zoom in or out.
                    aCoef = Math.Sqrt(aDeltaX * aDeltaX + aDeltaY * aDeltaY) / 100.0 + 1.0;
                    if( aDeltaX < 0.0 )
                        aCoef = 1.0 / aCoef;
                }
            }

            return aCoef;
        }
        #endregion

        #region Dispose

        /// <summary>
        /// Disposes all resources.
        /// </summary>
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // The native view handle is released last, inside nested finally blocks, so it is
            // freed even when the earlier steps throw.
            if (disposing)
            {
                try
                {
                    wireframedispose();
                }
                finally
                {
                    try
                    {
                        base.Dispose(true);
                    }
                    finally
                    {
                        myView.Dispose();
                    }
                }
            }
            else
            {
                try
                {
                    // On finalization only the unmanaged cleanup runs; the managed view wrapper
                    // may already have been finalized.
                    wireframedisposeDispose();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }

        #endregion

        /// <summary>
        /// Gets the direction in which the view looks.
        /// </summary>
        public unsafe void Projection(out double theDX, out double theDY, out double theDZ)
        {
            double aX, aY, aZ;
            theDX = theDY = theDZ = 0.0;
            if (Module1.IsNull((Handle_Standard_Transient*)myView.Inst()) == 0u)
                Module1.ConvertWithProj(Module1.GetViewPtr(myView.op_MemberSelection()), 0, 0, out aX, out aY, out aZ, out theDX, out theDY, out theDZ);
        }

        /// <summary>Whether the view reports the cursor position as the mouse moves over it.</summary>
        public bool MouseSensitive { get; set; }
    }
}
