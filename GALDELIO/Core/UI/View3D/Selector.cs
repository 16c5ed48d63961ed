/*
 * Drives interactive picking in a 3D viewport. Once Attach subscribes it to the ViewPort's mouse
 * and key events, polygon mode uses left presses to add vertices to a native polygon selector.
 * Space or ClickBtnSelect selects through the polygon, Backspace drops its last vertex and Escape
 * discards it. In normal mode, a mouse-up goes to a click handler that picks from the IDs detected
 * under the cursor and, if it reports a change, raises SelectionChanged. The detected list, its
 * cycling index and the recorded ID are state shared by the detection helpers and restoreSelected.
 * A mode change resets the polygon and detected data, syncs the toolbar button and raises
 * SelectionModeChanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common.CoreResources.BaseClasses;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI.Common.CoreResources.Libraries;
using GALDELIO.Core.UI.Common.CoreResources.Scripting.BaseClasses;
using GALDELIO.Core.UI.Common.CoreResources.Scripting.Interfaces;
using GALDELIO.Core.Utility;

using GALDELIO.Core.UI.View3D.Interface;

namespace GALDELIO.Core.UI.View3D
{
    public sealed partial class Selector : ILocalizable, IDisposable
    {
        /// <summary>
        /// Native display context; the selection helpers only act when Module1.IsDisplayContextNull
        /// returns nonzero for it.
        /// </summary>
        private unsafe AISObject_DisplayContext* myDispContext;

        /// <summary>
        /// Native context handle that is cleared when a polygon is cancelled or edited and bound to
        /// the view in onViewInitialized.
        /// </summary>
        private readonly ContextHandle myViewContext;

        /// <summary>
        /// Native polygon selector that receives vertices from left presses and performs the
        /// polygon selection.
        /// </summary>
        private readonly PolygonSelectorHandle myPolygonSelector;

        private ViewPort myViewPort;

        /// <summary>
        /// True while the viewport event handlers are subscribed; keeps Attach and Detach from
        /// subscribing or unsubscribing twice.
        /// </summary>
        private Boolean myConnected;

        private SelectionMode myMode;

        /// <summary>
        /// Coordinates of the latest left press in the viewport, passed to the polygon selector as
        /// a new vertex.
        /// </summary>
        private Int32 myPressX;

        private Int32 myPressY;

        /// <summary>
        /// IDs detected under the cursor, in the order getDetected returned them; checkDetected
        /// replaces this reference with the new list when it differs.
        /// </summary>
        private IList<Int32> myDetectedList;

        /// <summary>
        /// Index into myDetectedList of the entry to pick next; restoreSelected sets it to -1 so
        /// the next selectNextDetected restarts at 0.
        /// </summary>
        private Int32 mySelectedDetected;

        /// <summary>
        /// Last click position, remembered by checkMousePosition to tell whether the next click
        /// lands at nearly the same spot.
        /// </summary>
        private Int32 myClickX;

        private Int32 myClickY;

        /// <summary>
        /// ID of the entry picked before the current one; saveSelected sets it to -1, meaning none
        /// is recorded.
        /// </summary>
        private Int32 myRecentID;

        private ToolStripSeparator mySeparator;

        private ToolStripButton myBtnStart;

        #region IDisposable

        public void ReleaseManaged()
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Each release runs in a finally block, so the polygon selector and then the view context
        /// are disposed even if an earlier step throws. Nothing is released when ifDisposing is
        /// false.
        /// </summary>
        private void Dispose([MarshalAs(UnmanagedType.U1)] bool ifDisposing)
        {
            if (ifDisposing)
            {
                try
                {
                    ReleaseManaged();
                }
                finally
                {
                    try
                    {
                        myPolygonSelector.Dispose();
                    }
                    finally
                    {
                        myViewContext.Dispose();
                    }
                }
            }
        }

        #endregion

        #region Interface implementation

        private MouseEventHandler mySelectionChanged;

        [return: MarshalAs(UnmanagedType.U1)]
        public Boolean LocalizeObject(Object theContext)
        {
            Boolean anRes = true;
            ((CProToolStripButton)myBtnStart).LocalizeObject(theContext);

            return anRes;
        }

        public event MouseEventHandler SelectionChanged
        {
            // Synchronized accessors lock on the instance, so concurrent add and remove calls
            // cannot lose a handler while the delegate chain is rebuilt.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                mySelectionChanged = (MouseEventHandler)Delegate.Combine(mySelectionChanged, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                mySelectionChanged = (MouseEventHandler)Delegate.Remove(mySelectionChanged, value);
            }
        }

        /// <summary>
        /// Copying nothing first, this reads the field twice; it invokes every combined handler in
        /// subscription order when at least one is attached.
        /// </summary>
        protected void raise_SelectionChanged(Object value0, MouseEventArgs value1)
        {
            if (mySelectionChanged != null)
            {
                mySelectionChanged(value0, value1);
            }
            else
            {
                return;
            }
        }

        private EventHandler mySelectionModeChanged;

        public unsafe SelectionMode Mode
        {
            // The order matters: the polygon is reset and the detected data cleared before the
            // native context is cleared, and subscribers are notified only after the toolbar
            // button reflects the new mode.
            set
            {
                myMode = value;

                renewSelector(false);
                ClearData();

                // Returning to normal mode in a visible viewport also clears any leftover polygon
                // drawing from the native context.
                if (myMode == SelectionMode.Normal && myViewPort.Visible)
	            {
		            Module1.ClearContext(Module1.GetContextPtr(myViewContext.op_MemberSelection()));
	            }
                myBtnStart.Checked = myMode == SelectionMode.Polygon;

                raise_SelectionModeChanged(this, null);
            }
            get
            {
                return myMode;
            }
        }

        public event EventHandler SelectionModeChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                mySelectionModeChanged = (EventHandler)Delegate.Combine(mySelectionModeChanged, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                mySelectionModeChanged = (EventHandler)Delegate.Remove(mySelectionModeChanged, value);
            }
        }

        protected void raise_SelectionModeChanged(Object value0, EventArgs value1)
        {
            if (mySelectionModeChanged != null)
            {
                mySelectionModeChanged(value0, value1);
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// Builds a new two-item array on each call, separator first and start button second, both
        /// holding the same item instances.
        /// </summary>
        public ToolStripItem[] GetToolStripItems()
        {
            ToolStripItem[] myToolStripItems = null;
            myToolStripItems = new ToolStripItem[2];
            myToolStripItems[0] = mySeparator;
            myToolStripItems[1] = myBtnStart;

            return myToolStripItems;
        }

        public DynamicHilightPolicy DynamicHilight
        {
            set
            {
                myDynamicHilight = value;
            }
            get
            {
                return myDynamicHilight;
            }
        }

        private DynamicHilightPolicy myDynamicHilight;

        #endregion

        public Boolean ToggleSelectionMode
        {
            set
            {
                myToggleSelectionMode = value;
            }
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return myToggleSelectionMode;
            }
        }

        private Boolean myToggleSelectionMode;

        public Boolean IsMultiSelection
        {
            set
            {
                myIsMultiSelection = value;
            }
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return myIsMultiSelection;
            }
        }

        private Boolean myIsMultiSelection;

        public SelectionPolicy SelectionInNIS
        {
            set
            {
                mySelectionInNIS = value;
            }
            get
            {
                return mySelectionInNIS;
            }
        }

        private SelectionPolicy mySelectionInNIS;

        /// <summary>
        /// Idempotent: a second call while connected does nothing, so handlers are never added
        /// twice.
        /// </summary>
        public void Attach()
        {
            if (!myConnected)
            {
                myViewPort.MouseDown += new MouseEventHandler(OnMouseDown);
                myViewPort.MouseMove += new MouseEventHandler(OnMouseMove);
                myViewPort.MouseUp += new MouseEventHandler(OnMouseUp);
                myViewPort.PreviewKeyDown += new PreviewKeyDownEventHandler(OnPreviewKeyDown);
                myViewPort.KeyDown += new KeyEventHandler(OnKeyDown);
                myViewPort.KeyUp += new KeyEventHandler(OnKeyUp);

                myConnected = true;
            }
        }

        /// <summary>
        /// Removal works with new delegate instances because delegates compare equal by target and
        /// method. After unhooking, any polygon in progress is reset.
        /// </summary>
        public void Detach()
        {
            if (myConnected)
            {
                myViewPort.MouseDown -= new MouseEventHandler(OnMouseDown);
                myViewPort.MouseMove -= new MouseEventHandler(OnMouseMove);
                myViewPort.MouseUp -= new MouseEventHandler(OnMouseUp);
                myViewPort.PreviewKeyDown -= new PreviewKeyDownEventHandler(OnPreviewKeyDown);
                myViewPort.KeyDown -= new KeyEventHandler(OnKeyDown);
                myViewPort.KeyUp -= new KeyEventHandler(OnKeyUp);

                myConnected = false;

                renewSelector(false);
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public Boolean IsActive()
        {
            return (myConnected);
        }

        public void ResetPresention()
        {
            renewSelector(false);
        }

        /// <summary>
        /// Forgets the detected IDs and rewinds the cycling index so the next detection starts from
        /// its first entry.
        /// </summary>
        public void ClearData()
        {
            myDetectedList.Clear();
            mySelectedDetected = 0;
        }

        /// <summary>
        /// Toolbar counterpart of the Backspace key.
        /// </summary>
        public void ClickBtnBack()
        {
            removeLastPoint();
        }

        /// <summary>
        /// Toolbar counterpart of the Space key.
        /// </summary>
        public void ClickBtnSelect()
        {
            selectByPolygon();
        }

        /// <summary>
        /// Same as Escape, but it also clears the native context.
        /// </summary>
        public unsafe void ClickBtnCancel()
        {
            renewSelector(false);
            Module1.ClearContext(Module1.GetContextPtr(myViewContext.op_MemberSelection()));
        }

        #region OCC Management Logic

        /// <summary>
        /// Ignored while the viewport runs a view action (such as rotate or pan) or for non-left
        /// buttons. A fresh selector is created only when none is in progress, so successive
        /// presses extend the same polygon.
        /// </summary>
        private unsafe void OnMouseDown(Object sender, MouseEventArgs e)
        {
            if (!myViewPort.IsViewAction() && e.Button == MouseButtons.Left)
            {
                if (!IsSelectionInProcess())
                {
                    renewSelector(true);
                }

                myPressX = e.Location.X;
myPressY = e.Location.Y;
                // The vertex is added only when the selector handle is non-null.
                if (Module1.IsTransientNull((Handle_Standard_Transient*)myPolygonSelector.Inst()) == 0)
                {
                    Module1.AddSelectPoint(Module1.GetPolygonSelectorPtr(myPolygonSelector.op_MemberSelection()), myPressX, myPressY);
                }
            }
        }

        private void OnMouseUp(Object sender, MouseEventArgs e)
        {
            // Polygon mode handles its clicks through OnMouseDown and the keys, so mouse-up is
            // skipped there, as it is for the middle button, view actions and a hidden viewport.
            if (myViewPort.IsViewAction() ||
                e.Button == MouseButtons.Middle ||
                !myViewPort.Visible ||
                myMode == SelectionMode.Polygon)
            {
                return;
            }

            Boolean ifReqActive = false;

            Point aClickedPnt = new Point(e.Location.X, e.Location.Y);

            if (e.Button == MouseButtons.Left)
            {
                ifReqActive = leftMouseClicked(aClickedPnt);
            }
            else if (e.Button == MouseButtons.Right)
            {
                ifReqActive = rightMouseClicked(aClickedPnt);
            }

            // Only a handler that reports a change raises SelectionChanged; other buttons leave
            // the flag false.
            if (ifReqActive)
            {
                raise_SelectionChanged(this, e);
            }
        }

        #region Toolbar

        /// <summary>
        /// The button's checked state after the click chooses the mode; the Mode setter then
        /// rewrites Checked to match.
        /// </summary>
        private void OnClickBtnStart(Object sender, EventArgs e)
        {
            if (myBtnStart.Checked)
            {
                Mode = SelectionMode.Polygon;
            }
            else
            {
                Mode = SelectionMode.Normal;
            }
        }

        #endregion

        #region Key Accelerator Management

        /// <summary>
        /// Marking Backspace, Space and Escape as input keys makes the viewport receive them in
        /// OnKeyDown instead of having the form process them as dialog keys.
        /// </summary>
        private void OnPreviewKeyDown(Object sender, PreviewKeyDownEventArgs e)
        {
            if (sender == myViewPort && myViewPort.Visible && myMode == SelectionMode.Polygon)
            {
                if ((e.KeyCode == Keys.Back) || (e.KeyCode == Keys.Space) || (e.KeyCode == Keys.Escape))
                {
                    e.IsInputKey = true;
                }
            }
        }

        /// <summary>
        /// Active only in polygon mode on the visible viewport that raised the event; other keys
        /// pass through untouched.
        /// </summary>
        private void OnKeyDown(Object sender, KeyEventArgs e)
        {
            if (sender == myViewPort && myViewPort.Visible && myMode == SelectionMode.Polygon)
            {
                switch (e.KeyCode)
                {
                    case Keys.Back:
                        {
                            removeLastPoint();
                            break;
                        }
                    case Keys.Space:
                        {
                            selectByPolygon();
                            break;
                        }
                    case Keys.Escape:
                        {
                            renewSelector(false);
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// With the WithShift policy, releasing Shift resets the NIS view's interactive object.
        /// </summary>
        private unsafe void OnKeyUp(Object sender, KeyEventArgs e)
        {
            if (sender == myViewPort && myViewPort.Visible && DynamicHilight == DynamicHilightPolicy.WithShift)
            {
                if (e.KeyCode == Keys.ShiftKey && Module1.IsDisplayContextNull(myDispContext) != 0)
                {
                    Module1.ResetViewInteractiveObject(Module1.GetNisView(myViewPort.GetView()));
                }
            }
        }

        #endregion

        /// <summary>
        /// Binds the selection context to the viewport's view; it needs a view that has been
        /// created.
        /// </summary>
        private unsafe void onViewInitialized(Object sender, EventArgs thArgs)
        {
            Module1.BindViewer(Module1.GetContextPtr(myViewContext.op_MemberSelection()), myViewPort.GetView());
        }

        private unsafe void selectByPolygon()
        {
            if (myViewPort.Visible && IsSelectionInProcess())
            {
                // Appends to the existing selection when multi-selection is on and exactly Shift
                // or exactly Control is held, or when toggle mode is on. ModifierKeys is compared
                // for equality, so Shift+Control together matches neither and replaces the
                // selection unless ToggleSelectionMode is set.
                uint toAppend = ((IsMultiSelection && (System.Windows.Forms.Control.ModifierKeys == Keys.Shift || 
                    System.Windows.Forms.Control.ModifierKeys == Keys.Control)) || ToggleSelectionMode) ? 
                    (uint)1 : (uint)0;

                Module1.AutoSelectPolygon(Module1.GetPolygonSelectorPtr(myPolygonSelector.op_MemberSelection()), toAppend, 1u, 0u);
                // After selecting, the polygon is discarded and subscribers are notified with null
                // event args, since there is no single mouse event behind the selection.
                renewSelector(false);
                raise_SelectionChanged(this, null);
            }
        }

        private unsafe void removeLastPoint()
        {
            if (myViewPort.Visible && IsSelectionInProcess())
            {
                // Drops the newest vertex and then clears the context so the shortened polygon's
                // drawing is not left behind.
                Module1.DeleteLastPoint(Module1.GetPolygonSelectorPtr(myPolygonSelector.op_MemberSelection()));

                Module1.ClearContext(Module1.GetContextPtr(myViewContext.op_MemberSelection()));
            }
        }

        #endregion

        #region Detection logic

        /// <summary>
        /// Check if new list is similar to the old one, else replace existing list by the new
        /// </summary>
        /// <returns>true, if both lists are equal else false</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        private Boolean checkDetected(Int32 theX, Int32 theY)
        {
            // Example: with the old list [3,7], a new [3,7] returns true and keeps the index. A
            // new [7,3] returns false, takes the new list and rewinds the index to 0. A null or
            // empty result clears the data and returns false.
            IList<Int32> aDetectedList = getDetected(theX, theY);

            Boolean ifListEqual = false;

            if ((aDetectedList != null) && (aDetectedList.Count > 0))
            {
                if (aDetectedList.Count == myDetectedList.Count)
                {
                    ifListEqual = true;

                    for (Int32 i = 0; ifListEqual && i < aDetectedList.Count; i++)
                    {
                        if (aDetectedList[i] != myDetectedList[i])
                        {
                            ifListEqual = false;
                            break;
                        }
                    }
                }

                if (!ifListEqual)
                {
                    myDetectedList = aDetectedList;

                    mySelectedDetected = 0;
                }
            }
            else
            {
                ClearData();
            }

            return (ifListEqual);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private Boolean checkMousePosition(Int32 theX, Int32 theY)
        {
            Boolean aIsInRange = false;

            // Uses the squared distance, so a click within about 3 pixels counts as the same spot.
            // From (100,100), (102,101) gives 4+1=5 and is in range; (103,101) gives 9+1=10 and is
            // not. The first call measures from (0,0).
            if (((myClickX - theX) * (myClickX - theX) + (myClickY - theY) * (myClickY - theY)) < 10)
            {
                aIsInRange = true;
            }

            // The new position is stored whether or not it was in range, so each click is compared
            // with the one just before it.
            myClickX = theX;
            myClickY = theY;

            return (aIsInRange);
        }

        /// <summary>
        /// Advances round the detected list and records the entry being left in myRecentID.
        /// Example: with [5,8] and index 1, myRecentID becomes 8 and the index wraps to 0. A
        /// negative index only resets to 0 and records nothing.
        /// </summary>
        private unsafe void selectNextDetected()
        {
            if (Module1.IsDisplayContextNull(myDispContext) != 0 && myDetectedList.Count > 0)
            {
                if (mySelectedDetected < 0)
                {
                    mySelectedDetected = 0;
                }
                else
                {
                    myRecentID = myDetectedList[mySelectedDetected];

                    mySelectedDetected++;

                    if (mySelectedDetected >= myDetectedList.Count)
                    {
                        mySelectedDetected = 0;
                    }
                }
            }
        }

        #region Multi selection

        /// <summary>
        /// Marks that no earlier pick is recorded.
        /// </summary>
        private void saveSelected()
        {
            myRecentID = -1;
        }

        /// <summary>
        /// Reapplies the selection for the current detected entry. Without multi-selection the
        /// context's selection is cleared first. With multi-selection and no recorded ID,
        /// already-selected detected objects are re-added instead; if any were, the index is set to
        /// -1 and nothing new is picked.
        /// </summary>
        private unsafe void restoreSelected([MarshalAs(UnmanagedType.U1)] Boolean isMulti)
        {
            if (Module1.IsDisplayContextNull(myDispContext) == 0)
            {
                return;
            }

            Handle_NIS_InteractiveContext* myCTX = Module1.GetDisplayContextHandle(myDispContext);
            if (!isMulti)
            {
                Module1.ClearSelected(Module1.GetContextPtr(myCTX));
            }
            else
            {
                if (myRecentID < 0)
                {
                    Boolean ifAtLeastOneSelected = false;

                    foreach (Int32 aDetectedID in myDetectedList)
                    {
                        Handle_NIS_InteractiveObject* aRecentlyDetectedInteractive =
                            Module1.GetInteractiveObject(Module1.GetContextPtr(Module1.GetDisplayContextHandle(myDispContext)), aDetectedID);

                        if (Module1.IsSelected(Module1.GetContextPtr(myCTX), aRecentlyDetectedInteractive) == 1)
                        {
                            ifAtLeastOneSelected = true;
                            Module1.AddSelect(Module1.GetContextPtr(myCTX), aRecentlyDetectedInteractive, 0u);
                        }
                    }

                    if (ifAtLeastOneSelected)
                    {
                        mySelectedDetected = -1;
                        return;
                    }
                    else if (mySelectedDetected < 0)
                    {
                        mySelectedDetected = 0;
                    }
                }
            }

            // Picks the entry at the current index. If it equals the recorded ID, it is appended.
            // Otherwise the recorded object is re-added with flag 0 before the current one is
            // added with flag 1. An empty list leaves the selection as the steps above set it.
            if (myDetectedList.Count > 0)
            {
                Module1.ResetViewInteractiveObject(Module1.GetNisView(myViewPort.GetView()));
                Handle_NIS_InteractiveObject* anInteractiveObject =
                    Module1.GetInteractiveObject(Module1.GetContextPtr(Module1.GetDisplayContextHandle(myDispContext)), myDetectedList[mySelectedDetected]);
                if (isMulti && myDetectedList[mySelectedDetected] == myRecentID)
                {
                    // isMulti is always true here, so the flag passed is 1.
                    Module1.AppendSelected(Module1.GetContextPtr(myCTX), anInteractiveObject, isMulti ? 1u : 0u);
                }
                else
                {
                    if (myRecentID >= 0)
                    {
                        Handle_NIS_InteractiveObject* aRecentlyDetectedInteractive =
                            Module1.GetInteractiveObject(Module1.GetContextPtr(Module1.GetDisplayContextHandle(myDispContext)), myRecentID);
                        Module1.AddSelect(Module1.GetContextPtr(myCTX), aRecentlyDetectedInteractive, 0u);
                    }

                    Module1.AddSelect(Module1.GetContextPtr(myCTX), anInteractiveObject, 1u);
                }
            }
        }

        #endregion

        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe Boolean rightMouseClicked(Point theClickedPnt)
        {
            IList<Int32> aDetectedList = null;

            // Exactly Control or exactly Alt marks an append request, which disables the
            // right-click pick below.
            uint toAppend = ((System.Windows.Forms.Control.ModifierKeys == Keys.Control || 
                System.Windows.Forms.Control.ModifierKeys == Keys.Alt) ) ? 
                (uint)1 : (uint)0;

            // A right click only acts in normal mode, with dynamic highlighting not Off, when the
            // display-context check is nonzero and no append modifier is held.
            Boolean isActionControl = (myMode == SelectionMode.Normal) && 
                (DynamicHilight != DynamicHilightPolicy.Off) && 
                (Module1.IsDisplayContextNull(myDispContext) != 0) && (toAppend == 0);

            Boolean anObjPicked = false;

            if (isActionControl)
            {
                Handle_NIS_InteractiveContext* myCTX = Module1.GetDisplayContextHandle(myDispContext);

                TColStd_PackedMapOfInteger* aPreviouslySelected = Module1.GetSelectedMap(Module1.GetContextPtr(myCTX));

                aDetectedList = getDetected(theClickedPnt.X, theClickedPnt.Y);

                // Only the first detected ID is considered. If it is already in the selected map,
                // nothing changes and false is returned. Otherwise the selection is replaced by
                // that single object.
                if (aDetectedList.Count > 0 && Module1.MapContains(aPreviouslySelected, aDetectedList[0]) == 0)
                {
                    Module1.ResetViewInteractiveObject(Module1.GetNisView(myViewPort.GetView()));
                    Module1.ClearSelected(Module1.GetContextPtr(myCTX));

                    Handle_NIS_InteractiveObject* anInteractiveObject =
Module1.GetInteractiveObject(Module1.GetContextPtr(Module1.GetDisplayContextHandle(myDispContext)), aDetectedList[0]);

                    Module1.AddSelect(Module1.GetContextPtr(myCTX), anInteractiveObject, 1u);

                    anObjPicked = true;
                }
            }

            return anObjPicked;
        }
        #endregion
    }

    /// <summary>
    /// Event data carrying the picked shapes plus the world point and projection direction computed
    /// from the screen position. All six coordinates stay 0 when the view handle is null.
    /// </summary>
    public class LocalSelectionEventArgs : GALDELIO.Core.IContracts.EventArgs.EventArgs
    {
        /// <summary>
        /// The selected sub-shapes and the point of the view they were picked at, with its view
        /// direction, in world coordinates.
        /// </summary>
        public unsafe LocalSelectionEventArgs(GALDELIO.Core.OCC.Common.ShapeCollector theShapes, Int32 theX, Int32 theY, Handle_V3d_View* theView)
        {
            myShapeCollector = theShapes;
            if (Module1.IsTransientNull((Handle_Standard_Transient*)theView) == 0u)
            {
                // Converts the screen pixel (theX, theY) through the view's projection into a 3D
                // point and a direction vector.
                Module1.ConvertWithProj(Module1.GetV3dViewPtr(theView), theX, theY, out myX, out myY, out myZ, out myDX, out myDY, out myDZ);
            }
        }

        public Double X
        {
            get
            {
                return myX;
            }
        }

        public Double Y
        {
            get
            {
                return myY;
            }
        }

        public Double Z
        {
            get
            {
                return myZ;
            }
        }

        /// <summary>
        /// Projection direction components; the Proj properties return the direction fields, not
        /// the point.
        /// </summary>
        public Double ProjX
        {
            get
            {
                return myDX;
            }
        }

        public Double ProjY
        {
            get
            {
                return myDY;
            }
        }

        public Double ProjZ
        {
            get
            {
                return myDZ;
            }
        }

        public GALDELIO.Core.OCC.Common.ShapeCollector SelectedShapes
        {
            get
            {
                return myShapeCollector;
            }
        }

        private GALDELIO.Core.OCC.Common.ShapeCollector myShapeCollector;

        private Double myZ;

        private Double myY;

        private Double myX;

        private Double myDY;

        private Double myDX;

        private Double myDZ;
    }
}
