using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GALDELIO.Core.UI.View3D
{
    public sealed partial class Selector
    {
        /// <summary>
        /// A selector of the objects of a display context by clicks in the view port, or by a
        /// polygon once its tool strip button is pressed; it starts detached, in normal mode.
        /// </summary>
        public unsafe Selector(AISObject_DisplayContext* theContext, ViewPort theViewPort)
        {
            myDispContext = theContext;
            myViewContext = new ContextHandle();
            myViewContext.op_Assign(Module1.GetDisplayContextHandle(theContext));
            myPolygonSelector = new PolygonSelectorHandle();
            myViewPort = theViewPort;
            myDetectedList = new List<Int32>();
            myRecentID = -1;
            mySeparator = new ToolStripSeparator();
            myBtnStart = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProToolStripButton("IT_POLYGON");
            myBtnStart.CheckOnClick = true;
            myBtnStart.Click += OnClickBtnStart;
            myViewPort.ViewInitialized += onViewInitialized;
        }

        /// <summary>
        /// Drops the polygon being drawn and, when theIsCreate is set, starts a new one in the view.
        /// </summary>
        private unsafe void renewSelector(Boolean theIsCreate)
        {
            if (IsSelectionInProcess())
            {
                Module1.RemoveObject(Module1.GetContextPtr(myViewContext.op_MemberSelection()), (Handle_NIS_InteractiveObject*)myPolygonSelector.Inst(), 1u);
                myPolygonSelector.op_Assign(null);
            }
            if (theIsCreate && myMode == SelectionMode.Polygon)
            {
                myPolygonSelector.op_Assign(Module1.CreatePolygonSelector(Module1.GetContextPtr(myViewContext.op_MemberSelection()), myDispContext));
            }
        }

        /// <summary>
        /// Gets whether a selection polygon is being drawn.
        /// </summary>
        private unsafe Boolean IsSelectionInProcess()
        {
            return Module1.IsTransientNull((Handle_Standard_Transient*)myPolygonSelector.Inst()) == 0u;
        }

        /// <summary>
        /// While a polygon is drawn its open end follows the mouse.
        /// </summary>
        private unsafe void OnMouseMove(Object sender, MouseEventArgs e)
        {
            if (!myViewPort.IsViewAction() && IsSelectionInProcess())
            {
                Module1.MoveSelectPoint(Module1.GetPolygonSelectorPtr(myPolygonSelector.op_MemberSelection()), e.Location.X, e.Location.Y);
            }
        }

        /// <summary>
        /// A left click picks the object under the mouse; clicking the same spot again picks the
        /// next of the objects found there, and Shift or Control adds to the selection.
        /// </summary>
        /// <returns>true if and only if objects were found under the mouse.</returns>
        private Boolean leftMouseClicked(Point theClickedPnt)
        {
            Boolean isMulti = IsMultiSelection && (Control.ModifierKeys == Keys.Shift || Control.ModifierKeys == Keys.Control);
            if (checkMousePosition(theClickedPnt.X, theClickedPnt.Y) && checkDetected(theClickedPnt.X, theClickedPnt.Y))
            {
                selectNextDetected();
            }
            else
            {
                saveSelected();
            }
            restoreSelected(isMulti);
            return myDetectedList.Count > 0;
        }

        /// <summary>
        /// Gets the IDs of the objects the view detects under a point, topmost first.
        /// </summary>
        private unsafe IList<Int32> getDetected(Int32 theX, Int32 theY)
        {
            var aDetected = new List<Int32>();
            if (Module1.IsDisplayContextNull(myDispContext) != 0)
            {
                Int32 aCount = Module1.DetectObjects(myDispContext, myViewPort.GetView(), theX, theY);
                for (Int32 i = 0; i < aCount; i++)
                {
                    aDetected.Add(Module1.GetDetectedObject(myDispContext, i));
                }
            }
            return aDetected;
        }
    }
}
