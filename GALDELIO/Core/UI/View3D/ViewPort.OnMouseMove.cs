using System.Windows.Forms;

namespace GALDELIO.Core.UI.View3D
{
    public partial class ViewPort
    {
        /// <summary>
        /// Runs the started action while the left button is held and reports the cursor position when the view is mouse sensitive.
        /// </summary>
        protected void OnMouseMove(object theSender, MouseEventArgs theArgs)
        {
            if (theArgs.Button == MouseButtons.Left)
            {
                switch (myAction)
                {
                case enViewAction.Action_Panning:
                    Pan(theArgs.X - myCurPnt.X, myCurPnt.Y - theArgs.Y);
                    break;
                case enViewAction.Action_Zooming:
                    Zoom(myCurPnt, theArgs.Location);
                    break;
                }
            }
            myCurPnt = theArgs.Location;

            var handler = CursorMoved;
            if (handler != null && MouseSensitive)
            {
                handler(this, new ClickEventArgs(theArgs.X, theArgs.Y, 0.0, theArgs.X, theArgs.Y));
            }
        }
    }
}
