/*
 * Event arguments that carry an ID and a boolean state from the base class, plus which GUI
 * property, enabled or visible, that state applies to.
 */
namespace GALDELIO.Core.Utility.EventArgs
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public class GuiShapeArgs : IdAndBoolEventArgs
    {
        private GuiShape myShape;

        public GuiShapeArgs(int theID, bool theState, GuiShape theShape) : base(theID, theState)
        {
            myShape = theShape;
        }

        public enum GuiShape
        {
            Enable = 0,

            Visible = 1
        }

        public GuiShape Shape =>
            this.myShape;
    }
}
