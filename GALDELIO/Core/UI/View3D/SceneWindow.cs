/*
 * Shows a 3D view scene that fills a user control, under a tool strip holding zoom-in, zoom-out
 * and fit-all buttons and a zoom track bar, and wraps that control in a SandDock window. The
 * buttons call the scene's BaseView directly. The track bar and the scene's ScaleChanged event are
 * kept in step by two handlers. A scroll turns the change in track position into a scale through
 * ComputeScale, and a scale change turns the scene's scale back into a track position through
 * ComputeDelta, measured from a default of 20. The shared working flag and the trackValue field
 * link the two handlers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI.Common.CoreResources.Controls.Menu;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI.Common.CoreResources;
using SDock = TD.SandDock;

namespace GALDELIO.Core.UI.View3D
{
    public sealed class SceneWindow : UserControl, IControlWithToolstrip, ILocalizableForm
    {
        private ViewScene          viewPanel;
        /// <summary>
        /// Last track position that was applied to the scene or derived from its scale.
        /// OnZoomScroll zooms by the difference between the new position and this value.
        /// OnScaleChanged stores it before clamping, so it can lie outside the track's 0..30 range.
        /// </summary>
        private int                trackValue;
        /// <summary>
        /// True while either zoom handler runs. It stops a scale change caused by the track bar, or
        /// a track update caused by a scale change, from being handled a second time.
        /// </summary>
        private bool               working;
        private ToolStrip          toolStrip;
        private CProToolStripButton toolZoomIn;
        private CProToolStripButton toolZoomOut;
        private CProToolStripButton toolZoomFit;
        private ControlToolStripTrackBar toolZoomTrack;

        public SceneWindow (ViewScene viewScene)
        {
            // Stays false if any step of construction throws. The finally block then disposes the
            // partly built control, and the exception still propagates to the caller.
            bool lbSuccess = false;
            try
            {
                viewPanel = viewScene;
            
                viewPanel.Dock = DockStyle.Fill;

                // Subscribed before the track bar exists. If the scene raises ScaleChanged during
                // construction, OnScaleChanged would touch a null toolZoomTrack.
                viewPanel.ScaleChanged += OnScaleChanged;

                trackValue = GetDefaultTrackBarValue();

                working = false;

                toolStrip = new CProFocusThroughToolStrip();

               
                // One 32x32 size is shared by the strip's image scaling and by each button, so
                // icons and buttons have matching sizes.
                Size lButtonSize = new Size(32, 32);
                
                toolStrip.ImageScalingSize = lButtonSize;

                toolZoomIn = new CProToolStripButton();
                toolZoomOut = new CProToolStripButton();
                toolZoomFit = new CProToolStripButton();
                toolZoomTrack = new ControlToolStripTrackBar();
                
                // Layout is suspended while items and properties are set, and it is resumed with
                // one layout pass at the end of the constructor.
                toolStrip.SuspendLayout();
                this.SuspendLayout();
                // 
                // toolStrip
                // 

                toolStrip.Items.AddRange(new ToolStripItem[] {
            this.toolZoomIn,
            this.toolZoomOut,
            this.toolZoomFit,
            this.toolZoomTrack});
                toolStrip.LayoutStyle = ToolStripLayoutStyle.Flow;
                toolStrip.Location = new System.Drawing.Point(0, 0);
                toolStrip.Name = "toolStrip";
                toolStrip.Size = new System.Drawing.Size(150, 36);
                toolStrip.TabIndex = 0;
                toolStrip.Text = TranslationController.tr("TOOL_ZOOM_TOOLS", this);
                // 
                // toolZoomIn
                // 
                toolZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
                toolZoomIn.Size = lButtonSize;
                toolZoomIn.Image = Icons.View_Zoomin.ToBitmap();
                // Magenta pixels in the icon bitmaps are drawn as transparent.
                toolZoomIn.ImageTransparentColor = System.Drawing.Color.Magenta;
                toolZoomIn.Name = "toolZoomIn";
                toolZoomIn.LocKey = "TOOL_ZOOM_IN";
                toolZoomIn.Click += OnClickZoomIn;
                // 
                // toolZoomOut
                // 
                toolZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
                toolZoomOut.Size = lButtonSize;
                toolZoomOut.Image = Icons.View_Zoomout.ToBitmap();
                toolZoomOut.ImageTransparentColor = System.Drawing.Color.Magenta;
                toolZoomOut.Name = "toolZoomOut";
                toolZoomOut.LocKey = "TOOL_ZOOM_OUT";
                toolZoomOut.Click += OnClickZoomOut;
                // 
                // toolZoomFit
                // 
                toolZoomFit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
                toolZoomFit.Size = lButtonSize;
                toolZoomFit.Image = Icons.View_Overview.ToBitmap();
                toolZoomFit.ImageTransparentColor = System.Drawing.Color.Magenta;
                toolZoomFit.Name = "toolZoomFit";
                toolZoomFit.LocKey = "TOOL_FIT_ALL";
                toolZoomFit.Click += OnClickFitAll;
                // 
                // toolZoomTrack
                // 
                this.toolZoomTrack.TrackBarControl.TickStyle = System.Windows.Forms.TickStyle.None;
                this.toolZoomTrack.Dock = System.Windows.Forms.DockStyle.Fill;
                this.toolZoomTrack.Name = "toolZoomTrack";
                this.toolZoomTrack.Size = new System.Drawing.Size(150, 20);
                this.toolZoomTrack.Scroll += OnZoomScroll;
                // With the range 0..30 and a starting position of 20, the track has 20 steps below
                // its default position and 10 above it.
                this.toolZoomTrack.SetRange(0,30);
                this.toolZoomTrack.Value = trackValue;
                this.toolZoomTrack.TrackBarControl.SmallChange = 1;
                this.toolZoomTrack.TrackBarControl.LargeChange = 5;
                // 
                // SceneWindow
                // 
                this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                // The scene is added first, so it is at the front of the z-order and is docked
                // last. It then fills whatever space the tool strip, which docks to the top by
                // default, leaves free.
                this.Controls.Add(viewPanel);
                this.Controls.Add(toolStrip);             

                
                this.Name = "SceneWindow";
                

                toolStrip.ResumeLayout(false);
                toolStrip.PerformLayout();
                
                this.ResumeLayout(false);
                this.PerformLayout();
                lbSuccess = true;
            }
            finally
            {
                if (!lbSuccess)
                    Dispose(true);
            }
        }

        public ViewScene GetViewScene ()
        {
            return viewPanel;
        }

        //
        // IControlWithToolstrip
        //
        public ToolStrip Toolstrip
        {
            get
            {
                return toolStrip;
            }
        }

        /// <summary>
        /// Enables or disables all four zoom controls together, including the track bar.
        /// </summary>
        public void EnableButtons (bool isEnable)
        {
            toolZoomIn.Enabled = isEnable;
            toolZoomOut.Enabled = isEnable;
            toolZoomFit.Enabled = isEnable;
            toolZoomTrack.Enabled = isEnable;
        }
        

        /// <summary>
        /// Only the three buttons are localized. The results are combined with a non-short-circuit
        /// AND, so every button is still attempted, and one failure makes the method return false.
        /// </summary>
        public bool LocalizeObject ()
        {
            bool lbRet = true;

            lbRet &= toolZoomIn.LocalizeObject(this);
            lbRet &= toolZoomOut.LocalizeObject(this);
            lbRet &= toolZoomFit.LocalizeObject(this);

            return lbRet;
        }

        /// <summary>
        /// Track position shown when ComputeDelta reports zero for the current scale. It is read at
        /// construction and on every scale change.
        /// </summary>
        private int GetDefaultTrackBarValue ()
        {
            int liRet = 20;
            return liRet;
        }


        private void OnClickZoomIn(object sender, EventArgs e)
        {
            viewPanel.BaseView.SetZoom (viewPanel.GetDefaultZoomCoeff());
        }

        /// <summary>
        /// Uses the reciprocal of the coefficient that the zoom-in button passes to SetZoom.
        /// </summary>
        private void OnClickZoomOut (object sender, EventArgs e)
        {
            viewPanel.BaseView.SetZoom (1.0 / viewPanel.GetDefaultZoomCoeff());
        }

        private void OnClickFitAll (object sender, EventArgs e)
        {
            viewPanel.BaseView.FitAll();
        }

        /// <summary>
        /// Nothing happens while working is set, so a scroll raised during OnScaleChanged's own
        /// track update is ignored.
        /// </summary>
        private void OnZoomScroll (object sender, EventArgs e)
        {
            if (!working)
            {
                working = true;
                
                int liNew = toolZoomTrack.Value;
                // The scroll is skipped only when the thumb sits at an end and the last applied
                // position was already at or beyond that end. For example, with trackValue 35
                // after an unclamped scale change, a scroll reporting 30 does nothing.
                if ((liNew != toolZoomTrack.Minimum) || (trackValue > toolZoomTrack.Minimum))
                if ((liNew != toolZoomTrack.Maximum) || (trackValue < toolZoomTrack.Maximum))
                {
                    // Zoom is relative to the last applied position. With trackValue 20 and a new
                    // position of 25, the delta is 5, SetZoom receives ComputeScale(5), and
                    // trackValue becomes 25.
                    int delta = liNew - trackValue;
                    if (delta != 0)
                    {
                        viewPanel.BaseView.SetZoom(viewPanel.ComputeScale(delta));
                        // Updated here, because any ScaleChanged raised by SetZoom arrives while
                        // working is true and is ignored.
                        trackValue = liNew;
                    }

                }
                
                working = false;
            }
        }

        /// <summary>
        /// Maps the scene's current scale to a track position. The position is the default 20 plus
        /// ComputeDelta of the scale.
        /// </summary>
        private void OnScaleChanged (object sender, EventArgs e)
        {
            if (!working)
            {
                working = true;
                
                int liValue, liTemp;
                int liDefault = GetDefaultTrackBarValue();
                liTemp = viewPanel.ComputeDelta (viewPanel.GetScale());
                // A change of one step back toward the default is treated as zero. For example, if
                // the thumb is at 19 and ComputeDelta returns 1, the result is 20 + 0 = 20 rather
                // than 21.
                if (((toolZoomTrack.Value == (liDefault - 1)) && (liTemp == 1)) ||
                    ((toolZoomTrack.Value == (liDefault + 1)) && (liTemp == -1)))
                        liTemp = 0;
                liValue = liDefault + liTemp;
                // The unclamped value is kept, so later scroll deltas are measured from the
                // scene's true position even when the thumb is pinned at an end.
                trackValue = liValue;
                
                
                // Only the displayed value is clamped to the track's range. For example, a
                // computed 35 is shown as 30.
                liValue = Math.Min(liValue, toolZoomTrack.Maximum);
                liValue = Math.Max (liValue, toolZoomTrack.Minimum);
                toolZoomTrack.Value = liValue;
                
                working = false;
            }
        }
    }
    
    /// <summary>
    /// Hosts one SceneWindow in a SandDock window and forwards its tool strip and localization to
    /// that window.
    /// </summary>
    public sealed class DockableWindow : SDock.UserDockableWindow, IControlWithToolstrip, ILocalizableForm
    {
        private SceneWindow myView;
        private string      myLocKey;
        
        public DockableWindow(SceneWindow theViewScene)
        {
            bool lbSuccess = false;
            try
            {
                myView = theViewScene;

                myView.Dock = DockStyle.Fill;

                Controls.Add(myView);

                myView.GetViewScene().MouseEnter +=onMouseEnter;

                // Every instance gets this same fixed Guid, which identifies the window to
                // SandDock, including when PersistState saves its state.
                Guid myGuid = new Guid ("E7665E99-DA33-4e02-991E-10F3A16FD117");
                Guid = myGuid;

                // Closing only hides the window, so the same SceneWindow instance is kept and can
                // be shown again.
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

        public SceneWindow View
        {
            get
            {
                return myView;
            }
        }

        //
        // IControlWithToolstrip
        //
        public ToolStrip Toolstrip
        {
            get
            {
                return myView.Toolstrip;
            }
        }
        
        public bool LocalizeObject ()
        {      
            bool lbRet = true;
            // On the first call with no key, the current title is taken as the key. Later calls
            // then translate from that key rather than from text that is already translated.
            if ((myLocKey == null || myLocKey.Length == 0) && !string.IsNullOrEmpty(Text))
            {
                myLocKey = Text;
            }

            if (myLocKey != null && myLocKey.Length > 0)
            {                
                Text = TranslationController.tr(myLocKey, this);
            }

            // The result reflects only the inner view's localization. Translating the title cannot
            // make it false.
            lbRet = myView.LocalizeObject();
            return lbRet;
        }


        public string LocKey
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

        private void onMouseEnter (Object theSender, System.EventArgs theArgs)
        {
        }
    }
}
