using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;

namespace GALDELIO.Core.UI.View3D
{
    ///<summary>
    /// A class, that allows to draw additional helpful hot points over the model
    ///</summary>
    public partial class HotPointDisplayer : IDisposable
    {
        /// <summary>
        /// A displayer of hot points and edges over the model of a view; it joins the view's
        /// native view once the view has one.
        /// </summary>
        public unsafe HotPointDisplayer(ViewController theView)
        {
            myPointToEdgesMap = new Dictionary<int, List<int>>();
            myEdgeToPointsMap = new Dictionary<int, List<int>>();
            myAllocator = Module1.CreateIncAllocator();
            myContext = Module1.CreateInteractiveContext(myAllocator);
            myViewContext = Module1.GetDisplayContextHandle(theView.DisplayContext);
            myFilter = new HotPointSelectionFilter(this);
            theView.VPort.ViewInitialized += onInitView;
            onInitView(theView.VPort, EventArgs.Empty);
        }

        /// <summary>
        /// Draws a hot point of the given size at the coordinates; returns its key.
        /// </summary>
        public unsafe int DisplayPoint(double theX, double theY, double theZ, Color theColor, double theSize)
        {
            Quantity_Color aColor;
            GALDELIO.Core.OCC.Common.Util.ToQuantityColor(&aColor, theColor);
            return Module1.DisplayHotPoint(Module1.GetContextPtr(myContext), theX, theY, theZ, &aColor, theSize);
        }

        /// <summary>
        /// Draws a 2D hot point of the given size; returns its key.
        /// </summary>
        public int DisplayPoint(double theX, double theY, Color theColor, double theSize)
        {
            return DisplayPoint(theX, theY, 0.0, theColor, theSize);
        }

        /// <summary>
        /// Draws an arc through the three points with the given keys; returns its key.
        /// </summary>
        public int DisplayEdge(int thePointID1, int thePointID2, int thePointID3, Color theColor, double theWidth)
        {
            return displayEdge(new List<int> { thePointID1, thePointID2, thePointID3 }, theColor, theWidth);
        }

        /// <summary>
        /// Draws a line between the points with the given keys; returns its key.
        /// </summary>
        public int DisplayEdge(int thePointID1, int thePointID2, Color theColor, double theWidth)
        {
            return displayEdge(new List<int> { thePointID1, thePointID2 }, theColor, theWidth);
        }

        /// <summary>
        /// Moves the hot point with the given key; theIsUpdateEdges redraws its edges with it.
        /// </summary>
        public unsafe void SetPoint(int theKey, double theX, double theY, double theZ, bool theIsUpdateEdges)
        {
            if (theKey == -1)
                return;
            Module1.SetHotPoint(Module1.GetContextPtr(myContext), Module1.GetObjs(Module1.GetContextPtr(myContext), theKey), theX, theY, theZ);
            if (theIsUpdateEdges)
                updateDependedEdges(theKey);
        }

        public void SetPoint(int theKey, double theX, double theY, bool theIsUpdateEdges)
        {
            SetPoint(theKey, theX, theY, 0.0, theIsUpdateEdges);
        }

        /// <summary>
        /// Redraws the view the displayer is connected with; theForce redraws it at once.
        /// </summary>
        public unsafe void UpdateView(bool theForce)
        {
            Module1.UpdateHotPoints(Module1.GetContextPtr(myContext), Module1.GetContextPtr(myViewContext), theForce ? 1u : 0u);
        }

        /// <summary>
        /// Marker types of the hot points by number.
        /// </summary>
        public const int MT_POINT = (int)MarkerType.Point, MT_PLUS = (int)MarkerType.Plus, MT_CIRCLE = (int)MarkerType.Circle,
            MT_ARROW_RIGHT = (int)MarkerType.ArrowRight, MT_ARROW_UP = (int)MarkerType.ArrowUp, MT_ARROW_LEFT = (int)MarkerType.ArrowLeft,
            MT_ARROW_DOWN = (int)MarkerType.ArrowDown, MT_ARROW_UP_RIGHT = (int)MarkerType.ArrowUpRight, MT_ARROW_UP_LEFT = (int)MarkerType.ArrowUpLeft,
            MT_ARROW_DOWN_LEFT = (int)MarkerType.ArrowDownLeft, MT_ARROW_DOWN_RIGHT = (int)MarkerType.ArrowDownRight;

        public void SetPointType(int theKey, MarkerType theType)
        {
            SetPointType(theKey, (int)theType);
        }

        public unsafe void SetPointType(int theKey, int theType)
        {
            Module1.SetHotPointMarker(Module1.GetContextPtr(myContext), Module1.GetObjs(Module1.GetContextPtr(myContext), theKey), theType);
        }

        public unsafe void SetPointColor(int theKey, Color theColor)
        {
            Quantity_Color aColor;
            GALDELIO.Core.OCC.Common.Util.ToQuantityColor(&aColor, theColor);
            Module1.SetHotPointColor(Module1.GetContextPtr(myContext), Module1.GetObjs(Module1.GetContextPtr(myContext), theKey), &aColor);
        }

        /// <summary>
        /// Whether the hot point can be picked.
        /// </summary>
        public unsafe void SetPointSelectable(int theKey, bool theIsSelectable)
        {
            Module1.SetHotObjectSelectable(Module1.GetContextPtr(myContext), Module1.GetObjs(Module1.GetContextPtr(myContext), theKey), theIsSelectable ? 1u : 0u);
        }

        /// <summary>
        /// Whether the hot point is drawn inverted while it is highlighted.
        /// </summary>
        public unsafe void SetPointInversible(int theKey, bool theIsInversible)
        {
            Module1.SetHotPointInversible(Module1.GetContextPtr(myContext), Module1.GetObjs(Module1.GetContextPtr(myContext), theKey), theIsInversible ? 1u : 0u);
        }

        /// <summary>
        /// The hot point under the pixel of the view, -1 if none; thePickedObject is the hot point or
        /// edge found there.
        /// </summary>
        public unsafe int GetPointPicked(ViewControl theView, int theX, int theY, out int thePickedObject)
        {
            thePickedObject = -1;
            if (theView == null || Module1.IsTransientNull((Handle_Standard_Transient*)theView.GetView()) != 0u)
                return -1;
            thePickedObject = Module1.DetectHotObject(Module1.GetContextPtr(myContext), theView.GetView(), theX, theY);
            return myEdgeToPointsMap.ContainsKey(thePickedObject) ? -1 : thePickedObject;
        }

        /// <summary>
        /// Draws an edge through the points and registers it with them, so that moving a point
        /// redraws it.
        /// </summary>
        private unsafe int displayEdge(List<int> thePoints, Color theColor, double theWidth)
        {
            Quantity_Color aColor;
            GALDELIO.Core.OCC.Common.Util.ToQuantityColor(&aColor, theColor);
            int anEdge = Module1.DisplayHotEdge(Module1.GetContextPtr(myContext), thePoints.Count, &aColor, theWidth);
            RedisplayEdge(anEdge, thePoints);
            myEdgeToPointsMap[anEdge] = thePoints;
            foreach (int aPoint in thePoints)
            {
                if (!myPointToEdgesMap.ContainsKey(aPoint))
                    myPointToEdgesMap[aPoint] = new List<int>();
                if (!myPointToEdgesMap[aPoint].Contains(anEdge))
                    myPointToEdgesMap[aPoint].Add(anEdge);
            }
            return anEdge;
        }

        /// <summary>
        /// Redraws an edge through the current positions of its points.
        /// </summary>
        private void RedisplayEdge(int theEdgeID)
        {
            if (myEdgeToPointsMap.ContainsKey(theEdgeID))
                RedisplayEdge(theEdgeID, myEdgeToPointsMap[theEdgeID]);
        }

        private unsafe void RedisplayEdge(int theEdgeID, List<int> thePoints)
        {
            NIS_InteractiveContext* aContext = Module1.GetContextPtr(myContext);
            for (int anIndex = 0; anIndex < thePoints.Count; anIndex++)
                Module1.SetHotEdgePoint(aContext, Module1.GetObjs(aContext, theEdgeID), anIndex, Module1.GetObjs(aContext, thePoints[anIndex]));
        }

        /// <summary>
        /// Explicitly disposes the resources, that HotPointDisplayer instance created
        /// </summary>
        private void ReleaseResources()
        {
            // Once the native objects are released, the finalizer is taken off the queue;
            // otherwise dispose would run a second time from it.
            dispose(true);

            //Take this object off the finalization queue.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The implementation of a standard finalization (destructor functionality) pattern 
        /// </summary>
        private void FinalizeResources()
        {
            // The dispose method ignores its flag, so the finalizer path does the same native
            // cleanup as the explicit one.
            dispose(false);
        }

        /// <summary>
        /// Draws a hot point with the specified x, y and z coordinates and color. <see cref="System.Drawing.Color"/>
        /// </summary>
        public int DisplayPoint(double theX, double theY, double theZ, Color theColor)
        {
            // Every point overload without a size passes 5.0 as the last argument. Keep them in
            // step when changing it.
            return DisplayPoint(theX, theY, theZ, theColor, 5.0);
        }

        /// <summary>
        /// Draws a hot point with the specified x, y and z coordinates.
        /// </summary>
        public int DisplayPoint(double theX, double theY, double theZ)
        {
            // Points default to Color.Gold when no colour is given.
            Color aColor = Color.Gold;
            return DisplayPoint(theX, theY, theZ, aColor, 5.0);
        }

        /// <summary>
        /// Draws a hot point with the specified x, y coordinates and color. <see cref="System.Drawing.Color"/>
        /// </summary>
        public int DisplayPoint(double theX, double theY, Color theColor)
        {
            return DisplayPoint(theX, theY, theColor, 5.0);
        }

        /// <summary>
        /// Draws a hot point with the specified x, y coordinates.
        /// </summary>
        public int DisplayPoint(double theX, double theY)
        {
            Color aColor = Color.Gold;
            return DisplayPoint(theX, theY, aColor, 5.0);
        }

        /// <summary>
        /// Draws an edge between the points with the specified keys and color. <see cref="System.Drawing.Color"/>
        /// </summary>
        public int DisplayEdge(int thePointID1, int thePointID2, int thePointID3, Color theColor)
        {
            // Every edge overload without a size passes 1.0 as the last argument, and Color.Yellow
            // is the default colour.
            return DisplayEdge(thePointID1, thePointID2, thePointID3, theColor, 1.0);
        }

        /// <summary>
        /// Draws an edge between the points with the specified keys.
        /// </summary>
        public int DisplayEdge(int thePointID1, int thePointID2, int thePointID3)
        {
            Color aColor = Color.Yellow;
            return DisplayEdge(thePointID1, thePointID2, thePointID3, aColor);
        }

         /// <summary>
        /// Draws an edge between the points with the specified keys and color. <see cref="System.Drawing.Color"/>
        /// </summary>
        public int DisplayEdge(int thePointID1, int thePointID2, Color theColor)
        {
            return DisplayEdge(thePointID1, thePointID2, theColor, 1.0);
        }

        /// <summary>
        /// Draws an edge between the points with the specified keys.
        /// </summary>
        public int DisplayEdge(int thePointID1, int thePointID2)
        {
            Color aColor = Color.Yellow;
            return DisplayEdge(thePointID1, thePointID2, aColor);
        }

        /// <summary>
        /// Updates the coords of the hot point with a given key.
        /// </summary>
        public void SetPoint(int theKey, double theX, double theY, double theZ)
        {
            // The short forms always pass true as the last argument. Callers that need false must
            // use the full overload.
            SetPoint(theKey, theX, theY, theZ, true);
        }

        /// <summary>
        /// Updates the coords of the 2D hot point with a given key.
        /// </summary>
        public void SetPoint(int theKey, double theX, double theY)
        {
            SetPoint(theKey, theX, theY, true);
        }

        /// <summary>
        /// Hides the point with the given key.
        /// </summary>
        public unsafe void ErasePoint(int theKey)
        {
            // A key of -1 means no object; the method returns without touching the context.
            if (theKey == -1)
                return;

            // An unknown key gives a null handle, and then nothing is erased.
            Handle_NIS_InteractiveObject* aPoint = Module1.GetObjs(Module1.GetContextPtr(myContext), theKey);
            if (Module1.IsTransientNull((Handle_Standard_Transient*)aPoint) == 0u)
            {
                // Unlike RemovePoint, this leaves the point and edge maps untouched, so the
                // point's edges are still listed for it.
                Module1.Erase(Module1.GetContextPtr(myContext), aPoint, 1u);
            }
        }

        /// <summary>
        /// Hides the edge with the specified key, if it is shown.
        /// </summary>
        public unsafe void EraseEdge(int theKey)
        {
            // A key of -1 means no object and is ignored.
            if (theKey == -1)
                return;

            Handle_NIS_InteractiveObject* anEdge = Module1.GetObjs(Module1.GetContextPtr(myContext), theKey);
            if (Module1.IsTransientNull((Handle_Standard_Transient*)anEdge) == 0u)
            {
                Module1.Erase(Module1.GetContextPtr(myContext), anEdge, 1u);
            }
        }

        /// <summary>
        /// Hides all drawn points and edges                                  
        /// </summary>
        public unsafe void EraseAll()
        {
            // Hides every object in the context at once. The point and edge maps keep all their
            // entries.
            Module1.EraseAll(Module1.GetContextPtr(myContext));
        }

        /// <summary>
        /// Removes a hot point with a specified key from the viewer
        /// </summary>
        public unsafe void RemovePoint(int theKey)
        {
            List<int> anEdges = null;

            if (theKey == -1)
                return;

            Handle_NIS_InteractiveObject* aPoint = Module1.GetObjs(Module1.GetContextPtr(myContext), theKey);
            if (Module1.IsTransientNull((Handle_Standard_Transient*)aPoint) == 0u)
            {
                // The map cleanup below runs even when the lookup found nothing, so stale entries
                // for a point that is already gone are still cleared.
                Module1.Remove(Module1.GetContextPtr(myContext), aPoint, 1u);
            }

            if (myPointToEdgesMap.ContainsKey(theKey))
            {
                anEdges = myPointToEdgesMap[theKey];
                // The loop reads index 0 instead of using foreach because RemoveEdge deletes the
                // edge from this same list. It relies on every edge listed under a point also
                // listing that point in myEdgeToPointsMap.
                while (anEdges.Count > 0)
                {
                    RemoveEdge(anEdges[0]);
                }

                // When the last edge goes, RemoveEdge already drops this key; Remove on a missing
                // key just returns false.
                myPointToEdgesMap.Remove(theKey);
            }
        }

        /// <summary>
        /// Removes an edge with the specified key from the viewer
        /// </summary>
        public unsafe void RemoveEdge(int theKey)
        {
            if (theKey == -1)
                return;

            Handle_NIS_InteractiveObject* anEdge = Module1.GetObjs(Module1.GetContextPtr(myContext), theKey);
            if (Module1.IsTransientNull((Handle_Standard_Transient*)anEdge) == 0u)
            {
                Module1.Remove(Module1.GetContextPtr(myContext), anEdge, 1u);
            }

            // Each end point loses this edge, and a point left with no edges is dropped from
            // myPointToEdgesMap. GetEdgesOnPoint then gives null rather than an empty list.
            if (myEdgeToPointsMap.ContainsKey(theKey))
            {
                List<int> someEnds = myEdgeToPointsMap[theKey];
                foreach (int anId in someEnds)
                {
                    if (myPointToEdgesMap.ContainsKey(anId))
                    {
                        myPointToEdgesMap[anId].Remove(theKey);
                        if (myPointToEdgesMap[anId].Count == 0)
                        {
                            myPointToEdgesMap.Remove(anId);
                        }
                    }
                }
                myEdgeToPointsMap.Remove(theKey);
            }
        }

        /// <summary>
        /// Removes all the points and edges from the viewer
        /// </summary>
        public unsafe void RemoveAll()
        {             
             // The context and both maps are cleared together, so no key in the maps outlives its
             // object.
             Module1.RemoveAll(Module1.GetContextPtr(myContext));
             myPointToEdgesMap.Clear();
             myEdgeToPointsMap.Clear();
        }

       
        public SelectionFilter Filter
        {
            get
            {
                // The filter that decides which displayed objects may be picked.
                return myFilter;
            }
        }

        /// <summary>
        /// Helps to return the keys of the points that an edge consists of 
        /// </summary>
        public List<int> GetPointsOfEdge(int theEdgeID)
        {
            // Returns the stored list itself, not a copy, so changing it changes the map. Null
            // means the edge key is unknown.
            if (myEdgeToPointsMap.ContainsKey(theEdgeID))
                return myEdgeToPointsMap[theEdgeID];
            else
                return null;
        }

        /// <summary>
        /// Helps to return the edges that an point has
        /// </summary>
        public List<int> GetEdgesOnPoint(int thePointID)
        {
            // Null when the point has no edges, because points whose list empties are removed from
            // the map.
            if (myPointToEdgesMap.ContainsKey(thePointID))
                return myPointToEdgesMap[thePointID];
            else
                return null;
        }

        /// <summary>
        /// Helps to forget about the previos selecion
        /// </summary>
        public unsafe void ClearSelected() 
        {  
             Module1.ClearSelected(Module1.GetContextPtr(myContext));
        }


        /// <summary>
        /// Checks if some interactive object can be selected by the HotPopintDisplayer instance
        /// (it belongs to the instance's interactive context). 
        /// This method might be helpful for building user filters
        /// </summary>
        /// <param name="theObject">The pointer to the object that is subject to checking.</param>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool CanBeSelected(NIS_InteractiveObject *theObject)
        {
            // Selectable only when the object has a drawer whose context is this displayer's
            // context, compared by pointer. The && order keeps the drawer from being read when the
            // object or its drawer handle is null.
            if (theObject != null && Module1.IsTransientNull((Handle_Standard_Transient*)Module1.GetDrawerHandle(theObject)) == 0u &&
                (IntPtr)Module1.GetDrawerContext(Module1.GetDrawerPtr(Module1.GetDrawerHandle(theObject))) == (IntPtr)Module1.GetContextPtr(myContext))
                return true;
            return false;
        }
        
        /// <summary>
        /// Updates the view.
        /// </summary>
        public void UpdateView()
        {
            // Passes false to the full overload.
            UpdateView(false);
        }

        #region IDisposable Members

        /// <summary>
        /// Gets called by the destructor or (explicitly) by the Dispose method.
        /// </summary>
        /// <param name="theIsExplicitDestruction">Tells if this call comes from a user (true) or the finalizer (false)</param>
        private unsafe void dispose([MarshalAs(UnmanagedType.U1)]bool theIsExplicitDestruction)
        {
            // Native cleanup runs only while a context exists. The objects are removed from the
            // context before the allocator is destroyed.
            if (myContext != null && Module1.IsTransientNull((Handle_Standard_Transient*)myContext) == 0u)
            {
                Module1.RemoveAll(Module1.GetContextPtr(myContext));
                Module1.Destroy(Module1.GetIncAllocator(myAllocator), 1u);
                myContext = null;
            }
        }

        /// <summary>
        /// Implements the dispose pattern with a public Dispose() function if the object isn't used any more.
        /// After this, the object must not be used.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);

            // Take this object off the finalization queue.
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Internal functionality

        /// <summary>
        /// Redisplays the linked with point edges, using the new point position.
        /// </summary>
        private void updateDependedEdges(int thePointID)
        {
            // Only edges registered for this point are redisplayed; a point without edges has no
            // entry.
            if (myPointToEdgesMap.ContainsKey(thePointID))
            {
                List<int> theEdges = myPointToEdgesMap[thePointID];
                // Each edge is redrawn so it follows the new position of this point.
                for (int i = 0; i < theEdges.Count; ++i)
                    RedisplayEdge(theEdges[i]);
            }
        }

        /// <summary>
        /// Senders other than a ViewControl are ignored.
        /// </summary>
        private unsafe void onInitView(object sender, EventArgs e)
        {
            ViewControl aControl = null;
            aControl = sender as ViewControl;
            if (aControl != null)
            {
                Handle_NIS_View* theView = aControl.GetView();
                // With a null view nothing is bound, and the context keeps its current view and
                // selection mode.
                if (Module1.IsTransientNull((Handle_Standard_Transient*)theView) == 0u)
                {
                    Module1.SetCurrentView(Module1.GetContextPtr(myContext), theView);
                    // Normal selection mode is set again each time a view is bound.
                    Module1.SetSelectionMode(Module1.GetContextPtr(myContext), NIS_InteractiveContext.SelectionMode.Mode_Normal);
                }
            }
        }
        #endregion

        #region IDisposable Members
        /// <summary>
        /// Implements the Dispose pattern to destroy unmanaged resources.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool isDisposing)
        {
            // The explicit path also suppresses finalization; the other path only runs the native
            // cleanup.
            if (isDisposing)
            {
                ReleaseResources();
            }
            else
            {
                FinalizeResources();
            }
        }
        #endregion
        /// <summary>
        /// Pointer to the allocator used to escape memory leakage when we deal with low-level types.
        /// </summary>
        private unsafe Handle_NCollection_IncAllocator * myAllocator;

        /// <summary>
        /// Context of the displyer.
        /// </summary>
        unsafe private Handle_NIS_InteractiveContext* myContext;

        /// <summary>
        /// A link to the view displayer is connected with.
        /// It allows to redraw the view not only by SetPosition but by own by using
        /// the "UpdateView" function member.
        /// </summary>
        unsafe private Handle_NIS_InteractiveContext* myViewContext;

        /// <summary>
        /// Helpful variables for establishing dependencies between edges and points
        /// </summary>
        readonly private Dictionary<int, List<int>> myPointToEdgesMap;
        /// <summary>
        /// Both maps must stay in step: an edge listed under a point should list that point among
        /// its ends.
        /// </summary>
        readonly private Dictionary<int, List<int>> myEdgeToPointsMap;

        /// <summary>
        /// The filter that helps to control displayed points and lines at the mouse-over and filter selection.
        /// </summary>
        private SelectionFilter myFilter;

        public unsafe void SetPointSize(int theKey, double theSize)
        {
            Module1.SetHotPointSize(Module1.GetContextPtr(myContext), Module1.GetObjs(Module1.GetContextPtr(myContext), theKey), theSize);
        }
    }


    /// <summary>
    /// Gets the system events coming through windows message pump
    /// </summary>
    public class SystemEventMgr : System.Windows.Forms.IMessageFilter, IDisposable
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SystemEventMgr()
        {
            // The list starts empty. Views get wheel events only after RegisterViewCtrl.
            myRegisteredViewCtrls = new List<ViewControl>();
        }

        #region IDisposable pattern implementation

        /// <summary>
        /// Explicitly disposes the resources of this instance.
        /// </summary>
        private void ReleaseResources()
        {
            dispose(true);

            // Take this object off the finalization queue.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The implementation of a standard finalization (destructor functionality) pattern 
        /// </summary>
        private void FinalizeResources()
        {
            dispose(false);
        }

        #region IDisposable Members
        /// <summary>
        /// Implements the dispose pattern with a public Dispose() function if object isn't used any more
        /// After this, object must be unused
        /// </summary>
        public void Dispose()
        {
            Dispose(true);

            // Take this object off the finalization queue.
            GC.SuppressFinalize(this);
        }
        #endregion

        #endregion

        #region System.Windows.Forms.IMessageFilter Members

        /// <summary>
        /// Member that is called while every input (mouse) events comes to the system event queue.
        /// The main purpose of this filter usage is to specify if scrollihg through mouse wheel event must be suppressed or not.         
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool PreFilterMessage(ref System.Windows.Forms.Message m)
        {
            // WM_MOUSEWHEEL = 522
            if (m.Msg == 522)
            {
                ViewControl aCtrl = null;
                // For a wheel message, LParam holds the cursor in screen coordinates, with X in
                // the low word and Y in the high word.
                int aX = Module1.LowWord(unchecked((int)m.LParam.ToInt64()));
                int aY = Module1.HighWord(unchecked((int)m.LParam.ToInt64()));
                Point aCursorPos = new Point(aX, aY);

                // The high word of WParam is the wheel rotation, passed on as the delta of the
                // MouseEventArgs.
                int aTurnAmount = Module1.HighWord(unchecked((int)m.WParam.ToInt64()));

                // Go thorough all registered view controls.
                // Check visibility and cursor position
                foreach (ViewControl aCtrl1 in myRegisteredViewCtrls)
                {
                    // The first registered control that is visible, under the cursor and
                    // containing the point gets the event, so registration order decides between
                    // overlapping controls.
                    aCtrl = aCtrl1;
                    if (aCtrl.Visible && aCtrl.IsUnderMouseCursor)
                    {
                        // Get cursor position in a client coordinate system.
                        Point aClientPos = aCtrl.PointToClient(aCursorPos);

                        // Check if it is inside of client rect.
                        Rectangle aRect = aCtrl.ClientRectangle;
                        // The point is converted from screen to client coordinates, and the
                        // rectangle test keeps out the control's non-client area.
                        if (aRect.Contains(aClientPos))
                        {
                            // If it is the case, handle scrolling event.
                            aCtrl.InvokeMouseEvent(SystemEventType.WM_MOUSEWHEEL, new MouseEventArgs(MouseButtons.None, 0, aClientPos.X, aClientPos.Y, aTurnAmount));
                            // Returning true stops the message from being dispatched, so the
                            // focused window does not scroll as well.
                            return true;
                        }
                    }
                }
            }
            // Messages not handled here go on to normal dispatch.
            return false;
        }
        #endregion

        /// <summary>
        /// Registers the view control
        /// </summary>
        public void RegisterViewCtrl(ViewControl aViewCtrl)
        {
            // Null and duplicate registrations are ignored, so a control is listed once and gets
            // one event per wheel message.
            if ((null != aViewCtrl)
                && this.myRegisteredViewCtrls.IndexOf(aViewCtrl) == -1)
            {
                this.myRegisteredViewCtrls.Add(aViewCtrl);
            }
        }

        /// <summary>
        /// Unregisters the view control
        /// </summary>
        public void UnregisterViewCtrl(ViewControl aViewCtrl)
        {
            // Removing a control that was never registered changes nothing.
            if (null != aViewCtrl)
            {
                this.myRegisteredViewCtrls.Remove(aViewCtrl);
            }
        }

        /// <summary>
        /// Gets called by the destructor or (explicitly) by the Dispose method.
        /// </summary>
        /// <param name="theIsExplicitDestruction">Tells if this call comes from a user (true) or the finalizer (false)</param>
        private void dispose([MarshalAs(UnmanagedType.U1)]bool theIsExplicitDestruction)
        {
        }

        #region IDisposable Members
        /// <summary>
        /// Implements the Dispose pattern to destroy unmanaged resources.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool isDisposing)
        {
            if (isDisposing)
            {
                ReleaseResources();
            }
            else
            {
                FinalizeResources();
            }
        }
        #endregion

        /// <summary>
        /// List of registered view elements
        /// </summary>
        private List<ViewControl> myRegisteredViewCtrls;
    }
}
