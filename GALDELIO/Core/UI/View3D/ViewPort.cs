/*
 * Provides mouse and keyboard navigation for a view control and a SandDock window that hosts it. A
 * persistent mode, set through ViewMode, picks a default action. The current action decides what
 * mouse events do. With no action active, mouse down picks a temporary one from the button and
 * modifier keys, and mouse up returns to the mode's default. The wheel and the PageUp, PageDown,
 * Home and arrow keys zoom, fit and pan directly. startActionImpl keeps the cursor in step, saving
 * the normal cursor when an action begins and restoring it when the action becomes undefined
 * again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TD.SandDock;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.Utility;
using SDock = TD.SandDock;

namespace GALDELIO.Core.UI.View3D
{
    public partial class ViewPort :
            ViewControl, ILocalizableForm
    {
        public ViewPort ()
        {     
            bool lbSuccess = false;
            try
            {
                myMode = enViewMode.Mode_Selection;                
                // Saved before StartAction below. Starting the undefined action then restores this
                // initial cursor.
                mySavedCursor = Cursor;

                StartAction(enViewAction.Action_Undefined);                
                myDrawRect = false;
                // The mouse handlers are subscribed once here. Calling Attach again would
                // subscribe them twice, so each handler would run twice per event.
                Attach();
                lbSuccess = true;
            }
            finally
            {
                if (!lbSuccess)
                    Dispose(true);
            }
        }

        public enViewMode ViewMode
        {
	        get
	        {
		        return myMode;
	        }
	        set
	        {
                // A request is ignored if the mode is unchanged. It is also ignored if the new
                // mode is panning, zooming or rotation and the matching AllowPan, AllowZoom or
                // AllowRotate is false. For example, with AllowZoom false, setting Mode_Zooming
                // leaves the mode as it was.
                if (value != myMode)
                {
                    bool lbTmp = true;
                    if (((false == AllowPan) && (value == enViewMode.Mode_Panning)) || 
                        ((false == AllowZoom) && (value == enViewMode.Mode_Zooming)) || 
                        ((false == AllowRotate) && (value == enViewMode.Mode_Rotation)))
                        lbTmp = false;

                    if (lbTmp)
                    {
                        myMode = value;
                        // Changing the mode replaces any interaction in progress with the new
                        // mode's default action.
                        StartAction(getDefaultAction(myMode));
                    }
                }
	        }
        }

        public bool ToolTipActivated
        {
	        get
	        {
                return myToolTipActivated;
	        }
	        set
	        {
                myToolTipActivated = value;
	        }
        }

        public bool IsViewAction()
        {
            // This is the same test as IsActionActive.
            return (myAction != enViewAction.Action_Undefined);
        }

        public void StartAction(enViewAction theAction)
        {
            startActionImpl(theAction);
        } 

        /// <summary>
        /// Points are converted to screen coordinates because ControlPaint draws reversible frames
        /// in screen space. Drawing the same frame again erases it, which OnMouseUp relies on.
        /// </summary>
        public void DrawRectangle (Point p1, Point p2, Color color)
        {
            p1 = PointToScreen(p1);
            p2 = PointToScreen(p2);

            Rectangle rect = Module1.createRectangle(p1, p2);

            ControlPaint.DrawReversibleFrame(rect, color, FrameStyle.Dashed);
        }

        public void DrawLine (Point p1, Point p2, Color color)
        {
            p1 = PointToScreen(p1);
            p2 = PointToScreen(p2);
            ControlPaint.DrawReversibleLine(p1, p2, color);
        }

        public event EventHandler<ClickEventArgs> CursorMoved;

        //
        // Event handlers
        //
        public void Attach()
        {
            MouseDown += OnMouseDown;
            MouseMove += OnMouseMove;
            MouseUp += OnMouseUp;
            MouseWheel += OnMouseWheel;
        }
        /// <summary>
        /// Removes one subscription of each handler added by Attach.
        /// </summary>
        public void Detach()
        {
            MouseDown -= OnMouseDown;
            MouseMove -= OnMouseMove;
            MouseUp -= OnMouseUp;
            MouseWheel -= OnMouseWheel;
        }

        //
        // ILocalizable
        //
        private string myLocKey;
        public virtual string LocKey
        {
            get
            {
                return myLocKey;
            }
            set
            {
                myLocKey = value;
            }
        }

        /// <summary>
        /// Uses the same key-capture rule as DockableWindow. The method always returns true.
        /// </summary>
        public virtual bool LocalizeObject ()
        {
            bool lbRet;
            bool lbIsAvailForLocalization = true;			
            if ((myLocKey == null || myLocKey.Length == 0) && !string.IsNullOrEmpty(Text))
            {
                myLocKey = Text;
            }

            if (myLocKey != null && myLocKey.Length > 0)
            {
                Text = TranslationController.tr(myLocKey, this);
            }

            lbRet = lbIsAvailForLocalization;

            return lbRet;
        }

        public bool IsActionActive
        {
	        get
	        {
                return enViewAction.Action_Undefined != myAction;
	        }
        }

        protected void OnMouseDown(Object theSender, MouseEventArgs theArgs)
        {
            // For an active drag action, only a left press matters. It records the start point,
            // and rotation and zoom also begin from that point. Panning and rubber-band selection
            // only record it.
            switch (myAction)
            {
            case enViewAction.Action_Panning:
                    // fall through
            case enViewAction.Action_Zooming:
                    // fall through
            case enViewAction.Action_Rotation:
                    // fall through
            case enViewAction.Action_Rubber:
                if (theArgs.Button == MouseButtons.Left)
                {
                    myStartPnt = theArgs.Location;
                    if (myAction == enViewAction.Action_Rotation)
                    {
                        StartRotation(myStartPnt);
                    }
                    else if (myAction == enViewAction.Action_Zooming)
                    {
                        StartZoom(myStartPnt);
                    }
                }
                break;

            // Placing the center is handled on click by OnMouseClick, not on press.
            case enViewAction.Action_PlaceCenter:
                break;

            default:
                // The start point is stored before StartAction, because startActionImpl passes it
                // to StartRotation or StartZoom.
                myStartPnt = theArgs.Location;

                // Modifiers are compared for equality, so Alt+Shift with the left button matches
                // none of these cases and no action starts.
                if (ModifierKeys == Keys.Alt && theArgs.Button == MouseButtons.Left)
                {
                    StartAction(enViewAction.Action_Zooming);                    
                }
                else if ((ModifierKeys == Keys.None || ModifierKeys == Keys.Alt) && theArgs.Button == MouseButtons.Middle)
                {
                    StartAction(enViewAction.Action_Panning);
                }
                else if (ModifierKeys == Keys.Alt && theArgs.Button == MouseButtons.Right)
                {
                    StartAction(enViewAction.Action_Rotation);
                }
                break;
            }
        }

        protected void OnMouseUp (Object theSender, MouseEventArgs theArgs)
        {
            // Every drag action returns to the mode's default on release. Rotation calls
            // EndRotation first.
            switch (myAction)
            {
            case enViewAction.Action_Panning:
                // fall through
            case enViewAction.Action_Zooming:
                // fall through
            case enViewAction.Action_PlaceCenter:
                StartAction(getDefaultAction(myMode));
                break;
            case enViewAction.Action_Rotation:
                EndRotation();
                StartAction(getDefaultAction(myMode));
                break;
            case enViewAction.Action_Rubber:

                // Drawing the reversible frame again at the same corners erases the rubber band
                // from the screen before fitting.
                if (myDrawRect == true)
                {
                    Color color = System.Drawing.Color.White;
                    DrawRectangle(myStartPnt, myCurPnt, color);
                    myDrawRect = false;
                }

                myCurPnt = theArgs.Location;
                // The view fits the rectangle from the press point to the release point.
                Rectangle rect = Module1.createRectangle(myStartPnt, myCurPnt);
                FitRect(rect);

                StartAction(getDefaultAction(myMode));
                break;
            default:
                break;
            }
        }

        protected void OnMouseWheel (Object theSender, MouseEventArgs theArgs)
        {
            int liDeltaZIndex;
            const int WHEEL_DELTA = 120;
            // One wheel notch is 120 units. Integer division drops smaller deltas, so a report of
            // 60 gives 0 and is ignored, and 240 gives 2.
            liDeltaZIndex = theArgs.Delta / WHEEL_DELTA;
            if (liDeltaZIndex == 0)
                return;

            
            Point pnt = theArgs.Location;
            // The sign is negated before ComputeScale, and the zoom is centred on the cursor. For
            // example, Delta 240 gives SetZoom(ComputeScale(-2), cursor).
            SetZoom (ComputeScale(-liDeltaZIndex), pnt);
        }


        protected override void OnMouseClick(MouseEventArgs theArgs)
        {
            if (enViewAction.Action_PlaceCenter == myAction)
            {
                Point lPnt = theArgs.Location;
                PlaceAt (lPnt);
            }
            else
                base.OnMouseClick(theArgs);
        }

        protected override bool ProcessCmdKey (ref Message __unnamed000, Keys keyData)
        {
            bool lbRet;
            // 0x0100 is the Windows WM_KEYDOWN message, so only key-down messages are handled
            // here.
            int  myMsg = 0x0100;
            bool lbOk = true;
            // lbOk is cleared when a key is consumed. The method then returns true without passing
            // the key to the base class.
            if (myMsg == __unnamed000.Msg && lbOk)
            {
                int       dx = 0;
                int       dy = 0;
                const int delta = 5;

                // keyData includes modifiers, so for example Shift+PageUp matches no case and
                // reaches the base class.
                switch (keyData)
                {
                case System.Windows.Forms.Keys.PageUp:
                        SetZoom (GetDefaultZoomCoeff()); lbOk = false; 
                        break;
                
                case System.Windows.Forms.Keys.PageDown:
                        SetZoom (1.0/GetDefaultZoomCoeff()); lbOk = false; 
                        break;
                
                case System.Windows.Forms.Keys.Home:
                        FitAll(); lbOk = false; 
                        break;

                // Left and Down pan by +5 and Right and Up by -5 along their axes, and Pan
                // receives the pair.
                case System.Windows.Forms.Keys.Left:
                        dx = delta;
                        break;

                case System.Windows.Forms.Keys.Up:
                        dy = -delta;
                        break;

                case System.Windows.Forms.Keys.Right:
                        dx = -delta;
                        break;

                case System.Windows.Forms.Keys.Down:
                        dy = delta;
                        break;
                }
                if (dx != 0 || dy != 0)
                {
                    Pan (dx, dy);
                    lbOk = false;
                }               
            }
            if (lbOk)
                lbRet = base.ProcessCmdKey(ref __unnamed000, keyData);
            else
                lbRet = true;

            return lbRet;
        }

        //
        // Service operators
        //

        protected virtual void startActionImpl (enViewAction action)
        {
            // The cursor is saved only when leaving the undefined state. Switching between actions
            // therefore keeps the original cursor rather than the Hand or Arrow set for an action.
            if (enViewAction.Action_Undefined == myAction)
            {
                mySavedCursor = Cursor;
            }

            myAction = action;

            // Placing the center also begins a pan, so PlaceAt on click works within a pan.
            if (myAction == enViewAction.Action_PlaceCenter)
            {
                StartPan();
            }
            else if (myAction == enViewAction.Action_Rotation)
            {
                StartRotation(myStartPnt);
            }
            else if (myAction == enViewAction.Action_Zooming)
            {
                StartZoom(myStartPnt);
            }

            // Panning shows a hand cursor, and every other action an arrow. Returning to
            // Action_Undefined restores the saved cursor.
            if (myAction == enViewAction.Action_Panning)
            {
                Cursor = Cursors.Hand;
            }
            else if (myAction != enViewAction.Action_Undefined)
            {
                Cursor = Cursors.Arrow;
            }
            else 
            {
                Cursor = mySavedCursor;
            }
        }
        
        /// <summary>
        /// Panning, zooming and rotation modes map to their matching actions. Any other mode, such
        /// as Mode_Selection, maps to Action_Undefined, so mouse down chooses actions from modifier
        /// keys instead.
        /// </summary>
        protected virtual enViewAction getDefaultAction(enViewMode mode)
        {
            enViewAction action = enViewAction.Action_Undefined;
            switch (myMode)
            {
            case enViewMode.Mode_Panning:
                action = enViewAction.Action_Panning;
                break;
            case enViewMode.Mode_Zooming:
                action = enViewAction.Action_Zooming;
                break;
            case enViewMode.Mode_Rotation:
                action = enViewAction.Action_Rotation;
                break;
            }
            return action;
        }

        private enViewMode            myMode;
        private enViewAction          myAction;

        private Point                  myStartPnt;
        private Point                  myCurPnt;
        /// <summary>
        /// OnMouseUp erases the rubber-band frame only when this is true.
        /// </summary>
        private bool				   myDrawRect;
        private Cursor                 mySavedCursor;

        private bool				   myToolTipActivated;
    }

    /// <summary>
    /// Hosts one new ViewPort in a SandDock window identified by a number.
    /// </summary>
    public sealed class DockableWindowPort : UserDockableWindow
    {
        private ViewPort              myViewPort;
        private int                   myNo;

        public DockableWindowPort (int theNo, bool theIsActivateOnMouseEnter)
        {
            bool lbSuccess = false;
            try
            {
                myNo = theNo;

                myViewPort = new ViewPort();

                myViewPort.Dock = DockStyle.Fill;

                Controls.Add (myViewPort);

                // When requested, hovering over the view brings this window to the front.
                if (theIsActivateOnMouseEnter)
                    myViewPort.MouseEnter +=onMouseEnter;

                Guid [] myGuids = {new Guid ("ECE4C889-318F-4082-A79E-AC5801251223"),
                                   new Guid ("E7B994D9-9A1B-4e8e-A011-1F80E1A9D6B6"),
                                   new Guid ("51A58CE5-DCF9-4f1d-B05A-CEA6AD7ECFC3"),
                                   new Guid ("C2608B89-2F03-41dc-9B77-781D3CA67AC2"),
                                   new Guid ("E3640643-0DDF-444d-A8B0-D972DC6910F7"),
                                   new Guid ("61D368C2-9517-4e32-8739-B47438CB22BD"),
                                   new Guid ("5C6867E6-8C36-4434-B893-C2FE8464C7D5"),
                                   new Guid ("9E79B40B-F00E-458a-BB62-9ACD2AAC16C5"),
                                   new Guid ("C6CE5EFC-05C5-4e37-BA52-C98A4BB1802C"),
                                   new Guid ("AB8BC6D3-B6FE-4734-9413-1F9CBC08F18A"),
                                   new Guid ("1449C82B-E6E0-4c40-95E4-34D0EDAF284B"),
                                   new Guid ("A598417C-E893-430f-97E4-862FD99D24ED"),
                                   new Guid ("179DFCE6-1EE9-454b-AE4D-AD3EEEF915DF")};
                // Numbers 1 to 13 select one of the 13 fixed Guids, so number 3 gets the third.
                // Any other number, including 0 or a negative, gets the one fallback Guid, which
                // all such windows then share.
                if (theNo > 0 && theNo <= myGuids.Length)
                    Guid = myGuids [theNo - 1];
                else
                {
                    Guid myGuid = new Guid ("A9DCB2B9-D618-41f4-AB3C-98E900046883");
                    Guid = myGuid;
                }

                CloseAction = SDock.DockControlCloseAction.HideOnly;
                PersistState = true;
                lbSuccess = true;
            }
            finally
            {
                if (!lbSuccess)
                    Dispose(true);
            }
        }

        public ViewPort MyViewPort
        {
	        get
	        {
	            return myViewPort;
	        }
        }

        public int No
        {
	        get
	        {
	            return myNo;
	        }
        }

        private void onMouseEnter (Object theSender, System.EventArgs theArgs)
        {
            Activate(); // bring the window to foreground
        }
    }
}
