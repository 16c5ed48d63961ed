using System.Drawing;
using System.Windows.Forms;

namespace GALDELIO.Core.UI.View3D
{
    public partial class ViewScene
    {
        /// <summary>
        /// Gives the scene the projection of its base view.
        /// </summary>
        private unsafe void SyncProjection()
        {
            if (myBaseView != null && Module1.IsNull((Handle_Standard_Transient*)GetView()) == 0u
                && Module1.IsNull((Handle_Standard_Transient*)myBaseView.GetView()) == 0u)
            {
                Module1.SyncProjection(Module1.GetViewPtr(GetView()), Module1.GetViewPtr(myBaseView.GetView()));
            }
        }

        /// <summary>
        /// Computes the rectangle of the base view's visible area in the scene; it is empty while
        /// either view has no native view.
        /// </summary>
        private void ComputeRectangle()
        {
            myRect = Rectangle.Empty;
            if (myBaseView != null && myBaseView.Width > 0 && Width > 0 && myBaseView.Scale() > 0.0 && Scale() > 0.0)
            {
                double ratio = Scale() / myBaseView.Scale();
                int width = (int)(myBaseView.Width * ratio);
                int height = (int)(myBaseView.Height * ratio);
                myRect = new Rectangle((Width - width) / 2, (Height - height) / 2, width, height);
            }
        }

        /// <summary>
        /// Scale of the base view, which the scene's zoom tools change; 0.0 without a base view.
        /// </summary>
        public double GetScale()
        {
            return myBaseView != null ? myBaseView.Scale() : 0.0;
        }

        /// <summary>
        /// Drags the visible-area rectangle: the base view pans with it.
        /// </summary>
        protected void OnMouseMove(object theSender, MouseEventArgs theArgs)
        {
            if (myDragging && myBaseView != null)
            {
                myBaseView.Pan(myLastPoint.X - theArgs.X, theArgs.Y - myLastPoint.Y);
                myRect.Offset(theArgs.X - myLastPoint.X, theArgs.Y - myLastPoint.Y);
                myLastPoint = theArgs.Location;
            }
        }

        /// <summary>
        /// A click outside the rectangle centres the base view there.
        /// </summary>
        protected void OnMouseClick(object theSender, MouseEventArgs theArgs)
        {
            if (!myDragging && myBaseView != null && !myRect.Contains(theArgs.Location))
            {
                myBaseView.PlaceAt(theArgs.Location);
                ComputeRectangle();
            }
        }
    }
}
