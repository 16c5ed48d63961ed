using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GALDELIO.Core.IContracts.EventArgs
{
    /// <summary>
    /// Asks for the context menu of objects at a place (relative to ViewFrame) of a view.
    /// </summary>
    [ComVisible(false)]
    public class PopupEventArgs : ObjectCollectionEventArgs
    {
        public PopupEventArgs(IList<int> theObjectIDs, ViewType theViewType, Control theViewFrame, int theX, int theY)
            : base(theViewType, theObjectIDs)
        {
            ViewFrame = theViewFrame;
            X = theX;
            Y = theY;
        }

        public ViewType ViewType
        {
            get { return ViewCategory; }
        }

        public Control ViewFrame { get; private set; }

        public int X { get; private set; }

        public int Y { get; private set; }

        /// <summary>Set by the handler that has built the menu.</summary>
        public bool IsBuilt { get; set; }
    }
}
