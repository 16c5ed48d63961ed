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
        /// The object of the display context under a point of the control, and the picked point;
        /// -1 if none. theIsTopmost picks the topmost object only.
        /// </summary>
        public unsafe int GetPicked(int theX, int theY, bool theIsTopmost, out double thePickedX, out double thePickedY, out double thePickedZ)
        {
            thePickedX = thePickedY = thePickedZ = 0.0;
            if (myContext == null || Module1.IsNull((Handle_Standard_Transient*)myView.Inst()) != 0u)
            {
                return -1;
            }
            return Module1.GetPicked(myContext, Module1.GetNisView(myView.Inst()), theX, theY, theIsTopmost ? 1u : 0u, out thePickedX, out thePickedY, out thePickedZ);
        }

        /// <summary>
        /// The box of the objects shown in the view; all zero when there is none.
        /// </summary>
        public unsafe void GetBndBox(out double theLeft, out double theRight, out double theBottom, out double theTop)
        {
            theLeft = theRight = theBottom = theTop = 0.0;
            if (myContext != null && Module1.IsNull((Handle_Standard_Transient*)myView.Inst()) == 0u)
            {
                Module1.GetBndBox(myContext, Module1.GetNisView(myView.Inst()), out theLeft, out theRight, out theBottom, out theTop);
            }
        }

        /// <summary>
        /// Background colour of the view.
        /// </summary>
        public Color Background()
        {
            return BackColor;
        }

        public unsafe void SetBackground(Color theColor)
        {
            BackColor = theColor;
            if (Module1.IsNull((Handle_Standard_Transient*)myView.Inst()) == 0u)
            {
                Module1.SetBackgroundColor(Module1.GetViewPtr(myView.op_MemberSelection()), theColor.R / 255.0, theColor.G / 255.0, theColor.B / 255.0);
            }
        }

        /// <summary>
        /// The point the view looks at, the eye, the up direction and the centre of the view; zero
        /// without a native view.
        /// </summary>
        public unsafe void At(out double theX, out double theY, out double theZ)
        {
            theX = theY = theZ = 0.0;
            if (Module1.IsNull((Handle_Standard_Transient*)myView.Inst()) == 0u)
            {
                Module1.GetAt(Module1.GetViewPtr(myView.op_MemberSelection()), out theX, out theY, out theZ);
            }
        }

        public unsafe void Eye(out double theX, out double theY, out double theZ)
        {
            theX = theY = theZ = 0.0;
            if (Module1.IsNull((Handle_Standard_Transient*)myView.Inst()) == 0u)
            {
                Module1.GetEye(Module1.GetViewPtr(myView.op_MemberSelection()), out theX, out theY, out theZ);
            }
        }

        public unsafe void Up(out double theX, out double theY, out double theZ)
        {
            theX = theY = theZ = 0.0;
            if (Module1.IsNull((Handle_Standard_Transient*)myView.Inst()) == 0u)
            {
                Module1.GetUp(Module1.GetViewPtr(myView.op_MemberSelection()), out theX, out theY, out theZ);
            }
        }

        public unsafe void Center(out double theX, out double theY)
        {
            theX = theY = 0.0;
            if (Module1.IsNull((Handle_Standard_Transient*)myView.Inst()) == 0u)
            {
                Module1.GetCenter(Module1.GetViewPtr(myView.op_MemberSelection()), out theX, out theY);
            }
        }

        /// <summary>
        /// Scaling coefficient of the view for printing: its scale, 1 without a native view.
        /// </summary>
        public double CalculateScaling()
        {
            double aScale = Scale();
            return aScale > 0.0 ? aScale : 1.0;
        }

        /// <summary>
        /// Zoom by the scale value around a point of the control.
        /// </summary>
        public unsafe void SetZoom(double theScale, Point theCenter)
        {
            if (Module1.IsNull((Handle_Standard_Transient*)myView.Inst()) == 0u && AllowZoom && theScale > 0.0)
            {
                V3d_View* aView = Module1.GetViewPtr(myView.op_MemberSelection());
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
                Module1.StartRotation(Module1.GetViewPtr(myView.op_MemberSelection()), theStart.X, theStart.Y, 0.0);
            }
        }

        /// <summary>
        /// Fits the view to a rectangle of the control.
        /// </summary>
        public unsafe void FitRect(Rectangle theRect)
        {
            if (Module1.IsNull((Handle_Standard_Transient*)myView.Inst()) == 0u && AllowZoom && theRect.Width > 0 && theRect.Height > 0)
            {
                Module1.WindowFit(Module1.GetViewPtr(myView.op_MemberSelection()), theRect.Left, theRect.Top, theRect.Right, theRect.Bottom);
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
                Module1.Pan(Module1.GetViewPtr(myView.op_MemberSelection()), theDX, theDY);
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
    }
}
