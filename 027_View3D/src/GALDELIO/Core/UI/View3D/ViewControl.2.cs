using System;
using System.Drawing;

namespace GALDELIO.Core.UI.View3D
{
    public partial class ViewControl
    {
        /// <summary>
        /// Initializes a new view control; its native view is set by InitView.
        /// </summary>
        public ViewControl()
        {
            myView = new NisViewHandle();
        }

        /// <summary>
        /// Gets the handle of the native view; it is empty until InitView.
        /// </summary>
        public unsafe Handle_NIS_View* GetView()
        {
            return myView.Inst();
        }

        /// <summary>
        /// Zoom by the scale value around a point of the control.
        /// </summary>
        public unsafe void SetZoom(double theScale, Point theCenter)
        {
            if (Module1.IsNull((Handle_Standard_Transient*)myView.Inst()) == 0u && AllowZoom && theScale > 0.0)
            {
                V3d_View* aView = (V3d_View*)Module1.GetViewPtr(myView.op_MemberSelection());
                Module1.SetCenter(aView, theCenter.X, theCenter.Y);
                Module1.SetScale(aView, Module1.GetScale(aView) * theScale);
                raise_ViewScaleChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Starts a rotation at a point of the control.
        /// </summary>
        public unsafe void StartRotation(Point theStart)
        {
            if (Module1.IsNull((Handle_Standard_Transient*)myView.Inst()) == 0u && AllowRotate)
            {
                myRStartX = theStart.X;
                myRStartY = theStart.Y;
                Module1.StartRotation((V3d_View*)Module1.GetViewPtr(myView.op_MemberSelection()), theStart.X, theStart.Y, 0.0);
            }
        }

        /// <summary>
        /// Fits the view to a rectangle of the control.
        /// </summary>
        public unsafe void FitRect(Rectangle theRect)
        {
            if (Module1.IsNull((Handle_Standard_Transient*)myView.Inst()) == 0u && AllowZoom && theRect.Width > 0 && theRect.Height > 0)
            {
                Module1.WindowFit((V3d_View*)Module1.GetViewPtr(myView.op_MemberSelection()), theRect.Left, theRect.Top, theRect.Right, theRect.Bottom);
                raise_ViewScaleChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Centres the view at a point of the control.
        /// </summary>
        public void PlaceAt(Point thePoint)
        {
            SetCenter(thePoint);
            raise_ViewCenterChanged(this, new EventArgs());
        }

        /// <summary>
        /// Moves the view by a number of pixels.
        /// </summary>
        public unsafe void Pan(int theDX, int theDY)
        {
            if (Module1.IsNull((Handle_Standard_Transient*)myView.Inst()) == 0u && AllowPan)
            {
                Module1.Pan((V3d_View*)Module1.GetViewPtr(myView.op_MemberSelection()), theDX, theDY);
                raise_ViewCenterChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Releases the view's native display context on explicit disposal.
        /// </summary>
        private unsafe void dispose(bool theIsExplicit)
        {
            myContext = null;
        }
    

        /// <summary>Background colour of the view.</summary>
        public Color Background()
        {
            return BackColor;
        }

        /// <summary>Sets the background colour of the view.</summary>
        public void SetBackground(Color theColor)
        {
            BackColor = theColor;
            Invalidate();
        }

        /// <summary>The 'at' point of the camera (zero when no view is attached).</summary>
        public unsafe void At(out double theX, out double theY, out double theZ)
        {
            theX = theY = theZ = 0.0;
            if (Module1.IsNull((Handle_Standard_Transient*)myView.Inst()) == 0u)
                Module1.At((V3d_View*)Module1.GetViewPtr(myView.op_MemberSelection()), out theX, out theY, out theZ);
        }

        /// <summary>The position of the camera (zero when no view is attached).</summary>
        public unsafe void Eye(out double theX, out double theY, out double theZ)
        {
            theX = theY = theZ = 0.0;
            if (Module1.IsNull((Handle_Standard_Transient*)myView.Inst()) == 0u)
                Module1.Eye((V3d_View*)Module1.GetViewPtr(myView.op_MemberSelection()), out theX, out theY, out theZ);
        }

        /// <summary>The 'up' direction of the camera (zero when no view is attached).</summary>
        public unsafe void Up(out double theVx, out double theVy, out double theVz)
        {
            theVx = theVy = theVz = 0.0;
            if (Module1.IsNull((Handle_Standard_Transient*)myView.Inst()) == 0u)
                Module1.Up((V3d_View*)Module1.GetViewPtr(myView.op_MemberSelection()), out theVx, out theVy, out theVz);
        }

        /// <summary>The centre of the view (zero when no view is attached).</summary>
        public unsafe void Center(out double theXc, out double theYc)
        {
            theXc = theYc = 0.0;
            if (Module1.IsNull((Handle_Standard_Transient*)myView.Inst()) == 0u)
                Module1.Center((V3d_View*)Module1.GetViewPtr(myView.op_MemberSelection()), out theXc, out theYc);
        }

        /// <summary>The box of the displayed objects: x-min, x-max, y-min, y-max (zero when no view is attached).</summary>
        public unsafe void GetBndBox(out double theXMin, out double theXMax, out double theYMin, out double theYMax)
        {
            theXMin = theXMax = theYMin = theYMax = 0.0;
            if (Module1.IsNull((Handle_Standard_Transient*)myView.Inst()) == 0u)
                Module1.GetBndBox((V3d_View*)Module1.GetViewPtr(myView.op_MemberSelection()), out theXMin, out theXMax, out theYMin, out theYMax);
        }

        /// <summary>The view's current scale, the factor a print at the shown size uses.</summary>
        public double CalculateScaling()
        {
            return Scale();
        }

        /// <summary>The same box in whole units.</summary>
        public void GetBndBox(out int theXMin, out int theXMax, out int theYMin, out int theYMax)
        {
            double aXMin, aXMax, aYMin, aYMax;
            GetBndBox(out aXMin, out aXMax, out aYMin, out aYMax);
            theXMin = (int)aXMin; theXMax = (int)aXMax; theYMin = (int)aYMin; theYMax = (int)aYMax;
        }
    }
}
