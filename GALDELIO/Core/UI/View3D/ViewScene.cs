/*
 * A ViewControl that follows another view, the base view, and keeps its projection and a rectangle
 * in step with it. Setting BaseView hooks the base view's events. Initialization and projection
 * changes call SyncProjection, and scale, center and size changes call ComputeRectangle.
 * UpdateView removes flagged rectangle objects from the native context, refits the view and
 * recomputes the rectangle. It runs on resize and, after SetRecomputeAll, on the next paint. Mouse
 * handlers track whether a left press began inside myRect, Detach undoes the subscriptions, and
 * Dispose frees the native handle wrappers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GALDELIO.Core.UI.View3D
{
    /// <summary>
    /// Represents view 3d scene with view type control
    /// </summary>
    public partial class ViewScene : ViewControl
    {
        private ViewControl myBaseView;
        private Color myColor;
        private double myTransparency;
        /// <summary>
        /// Set by SetRecomputeAll and cleared by OnPaint after UpdateView, so recomputation waits
        /// for the next paint.
        /// </summary>
        private bool myRecomputeAll;
        /// <summary>
        /// True only while a left press that started inside myRect has not yet been released.
        /// </summary>
        private bool myDragging;
        private Point myLastPoint;
        private Rectangle myRect;
        private double myCurScale;
        /// <summary>
        /// Native handle wrappers owned by this scene; only the disposing path of Dispose releases
        /// them.
        /// </summary>
        private readonly ContextHandle myContext = new ContextHandle();
        private readonly TriangulatedHandle myTRect = new TriangulatedHandle();
        private readonly TriangulatedDrawerHandle myTRectDrawer = new TriangulatedDrawerHandle();
        private readonly TriangulatedHandle myTRectLine = new TriangulatedHandle();
        private readonly TriangulatedDrawerHandle myTRectLineDrawer = new TriangulatedDrawerHandle();

        #region Private methods

        private void OnInitBaseView(object sender, EventArgs e)
        {
            SyncProjection();
        }

        private void OnBaseViewChanged(object sender, EventArgs e)
        {
            ComputeRectangle();
        }

        private void OnViewProjectionChanged(object sender, EventArgs e)
        {
            SyncProjection();
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Current view type
        /// </summary>
        public ViewControl BaseView
        {
            set 
            {
                myBaseView = value;
                // Syncs at once so the scene matches the new base view before any of its events
                // fire.
                SyncProjection();
                // Initialization and projection changes lead to SyncProjection; scale, center and
                // size changes lead to ComputeRectangle.
                myBaseView.ViewInitialized += OnInitBaseView;
                myBaseView.ViewScaleChanged += OnBaseViewChanged;
                myBaseView.ViewCenterChanged += OnBaseViewChanged;
                myBaseView.ViewProjectionChanged += OnViewProjectionChanged;
                myBaseView.Resize += OnBaseViewChanged;
            }
            get
            {
                return myBaseView;
            }
        }

        /// <summary>
        /// Represents the color of this view scene
        /// </summary>
        public Color Color
        {
            get
            {
                return myColor;
            }
            set
            {
                myColor = value;
                // Only marks the scene; the new color takes effect on the next OnPaint through
                // UpdateView.
                SetRecomputeAll();
            }
        }

        /// <summary>
        /// Transparency value
        /// </summary>
        public unsafe double Transparency
        {
            set
            {
                myTransparency = value;
                // Without a triangulated object the value is only stored.
                if (Module1.IsNull((Handle_Standard_Transient*)myTRect.Inst()) == 0u)
                {
                    Module1.SetTransparency((NIS_InteractiveObject*)Module1.GetTriangulatedPtr(myTRect.op_MemberSelection()), myTransparency);
                }
            }
            get
            {
                return myTransparency;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Occurs when the scale changed
        /// </summary>
        public event EventHandler ScaleChanged;

        /// <summary>
        /// Raises ScaleChanged event
        /// </summary>
        protected void raise_ScaleChanged(Object value0, EventArgs value1)
        {
            EventHandler handler = null;
            // Copying the delegate to a local keeps the null check and the call on the same
            // handler list.
            handler = ScaleChanged;

            if (handler != null)
                handler(value0, value1);
        }

        #endregion

        /// <summary>
        /// Set recompute flag
        /// </summary>
        public void SetRecomputeAll()
        {
            myRecomputeAll = true;
        }

        /// <summary>
        /// Update view control
        /// </summary>
        public unsafe void UpdateView()
        {
           // Each rectangle object is removed from the context only when its handle is non-null
           // and Module1.IsFlag6Clear returns nonzero for it.
           if (Module1.IsNull((Handle_Standard_Transient*)myTRect.Inst()) == 0u)
            {
                if (Module1.IsFlag6Clear((NIS_InteractiveObject*)Module1.GetTriangulatedPtr(myTRect.op_MemberSelection())) != 0u)
                {
                    Module1.RemoveObject(Module1.GetContextPtr(myContext.op_MemberSelection()), (Handle_NIS_InteractiveObject*)myTRect.Inst(), 0u);
                }
            }

            if( Module1.IsNull((Handle_Standard_Transient*)myTRectLine.Inst()) == 0u )
            {
                if (Module1.IsFlag6Clear((NIS_InteractiveObject*)Module1.GetTriangulatedPtr(myTRectLine.op_MemberSelection())) != 0u)
                {
                    Module1.RemoveObject(Module1.GetContextPtr(myContext.op_MemberSelection()), (Handle_NIS_InteractiveObject*)myTRectLine.Inst(), 0u);
                }
            }

            // FitAll acts only when this control's view is set and AllowZoom is true;
            // ComputeRectangle runs either way.
            FitAll();
            ComputeRectangle();
        }

        /// <summary>
        /// Release depended context
        /// </summary>
        public void Detach()
        {
            MouseDown -= OnMouseDown;
            MouseMove -= OnMouseMove;
            MouseUp -= OnMouseUp;
            MouseClick -= OnMouseClick;
            // This is the two-argument OnResize handler, not the OnResize(EventArgs) override
            // inherited from ViewControl.
            Resize -= OnResize;
            // Base-view handlers are removed only when a base view has been set.
            if (myBaseView != null)
            {
                myBaseView.ViewInitialized -= OnInitBaseView;
                myBaseView.ViewScaleChanged -= OnBaseViewChanged;
                myBaseView.ViewCenterChanged -= OnBaseViewChanged;
                myBaseView.ViewProjectionChanged -= OnViewProjectionChanged;
                myBaseView.Resize -= OnBaseViewChanged;
            }
        }

        /// <summary>
        /// Called when handle created
        /// </summary>
        protected override unsafe void OnHandleCreated(EventArgs theArgs)
        {
            // The base call comes first so the window handle exists before the view is synced and
            // attached.
            base.OnHandleCreated(theArgs);

            if (IsHandleCreated)
            {
                SyncProjection();
                Handle_NIS_View *v = GetView();
                // The view is attached to the context only when GetView returns a non-null handle.
                if (Module1.IsNull((Handle_Standard_Transient*)v) == 0u)
                {
                    Module1.AttachView(Module1.GetContextPtr(myContext.op_MemberSelection()), v);
                }
            }
        }

        /// <summary>
        /// Called when resized
        /// </summary>
        protected void OnResize(Object theSender, EventArgs theArgs)
        {
            // Every resize removes flagged rectangle objects, refits the view and recomputes the
            // rectangle.
            UpdateView();
        }

        /// <summary>
        /// Overriides OnPaint function
        /// </summary>
        protected override void OnPaint(PaintEventArgs theArgs)
         {
             // The base paint redraws the view first. The flag is cleared only after UpdateView
             // returns, so an update that throws leaves it set for the next paint.
             base.OnPaint(theArgs);
             if (myRecomputeAll)
             {
                 UpdateView();
                 myRecomputeAll = false;
             }
         }

        /// <summary>
        /// Performs mouse click action
        /// </summary>
        protected void OnMouseDown(Object theSender, MouseEventArgs theArgs)
        {
            if (theArgs.Button == MouseButtons.Left)
            {
                Point aPoint = theArgs.Location;
                myLastPoint = aPoint;
                // Rectangle.Contains counts the left and top edges but not the right and bottom
                // ones. With myRect at (10,10) sized 100×50, a press at (110,30) does not start a
                // drag.
                myDragging = myRect.Contains(myLastPoint);
            }
        }

        /// <summary>
        /// Performs mouse up action
        /// </summary>
        protected void OnMouseUp(Object theSender, MouseEventArgs theArgs)
        {
            // A release of any button ends dragging, not only the left one.
            myDragging = false;
        }

        /// <summary>
        /// Releases scene resources
        /// </summary>
        public void ReleaseSceneResources()
        {
        }

        #region Dispose

        /// <summary>
        /// Dispose all resources
        /// </summary>
        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]bool disposing)
        {
            // The nested finally blocks let every step run even if an earlier one throws.
            // base.Dispose(true) runs before the handle wrappers, which are freed in reverse order
            // of declaration, with the context last.
            if (disposing)
            {
                try
                {
                    ReleaseSceneResources();
                }
                finally
                {
                    try
                    {
                        base.Dispose(true);
                    }
                    finally
                    {
                        try
                        {
                            myTRectLineDrawer.Dispose();
                        }
                        finally
                        {
                            try
                            {
                                myTRectLine.Dispose();
                            }
                            finally
                            {
                                try
                                {
                                    myTRectDrawer.Dispose();
                                }
                                finally
                                {
                                    try
                                    {
                                        myTRect.Dispose();
                                    }
                                    finally
                                    {
                                        myContext.Dispose();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // On the finalizer path the handle wrappers are left untouched.
                base.Dispose(false);
            }
        }

        #endregion
    }
}
