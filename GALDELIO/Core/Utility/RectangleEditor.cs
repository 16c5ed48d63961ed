namespace GALDELIO.Core.Utility
{
    using System.Diagnostics.CodeAnalysis;
    using System.Windows.Forms;
    using System.Drawing.Drawing2D;
    
    #region .Class RectangleEditor
    /// <summary>
    /// Description of RectangleEditor.
    /// </summary>
    public class RectangleEditor
    {
        #region ....enum....
        /// <summary>
        /// Indicates the current EditAction.
        /// </summary>
        public enum EditActionState : int
        {
            /// <summary>
            /// Nothing is done, so doing nothing is enabled.
            /// </summary>
            Nothing,            
            /// <summary>
            /// We are moving the rectangle.
            /// </summary>
            Moving,
            /// <summary>
            /// We are changing the left side of the rectangle.
            /// </summary>
            ResizingX1,
            /// <summary>
            /// We are changing the right side of the retangle.
            /// </summary>
            ResizingX2,
            /// <summary>
            /// We are changing the upper height of the retangle.
            /// </summary>
            ResizingY1,
            /// <summary>
            /// We are changing the lower height of the rectangle.
            /// </summary>
            ResizingY2,
        }

        /// <summary>
        /// Indicates if the first or the second point is drawn,
        /// see <see cref="RectangleEditor"/>.
        /// </summary>
        public enum PointClickedState : int
        {
            /// <summary>
            /// No point is drawn so drawing the first point is enabled.
            /// </summary>
            NoPointClicked,
            /// <summary>
            /// First point is drawn.
            /// </summary>
            FirstPointClicked,
            /// <summary>
            /// Second point is drawn.
            /// </summary>
            SecondPointClicked,   
        }

        #endregion
    
        /// <summary>
        /// Initializes a new instance of the <see cref="RectangleEditor"/> class.
        /// </summary>        
        public RectangleEditor()
        {            
        }
    }
    #endregion
}
