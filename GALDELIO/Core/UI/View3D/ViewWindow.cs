/*
 * Builds a toolstrip-topped control that hosts a ViewPort and turns toolbar clicks into calls on
 * it: fit and zoom-area actions, pan, zoom, rotate and select modes, fixed projections and view
 * reset. The constructor fills myStandardItems with one button per action, wires each to a private
 * handler, and docks the strip above the view. Mode buttons stay in step with the viewport through
 * ChangeViewMode, which sets the viewport's ViewMode and then checks the button of whichever mode
 * it really holds. Public methods let callers hide, disable, locate, insert or remove strip items.
 * Separator visibility is recomputed from the items around each separator, and that pass is
 * deferred through myUpdateSep until the control is visible.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using CoreResources = GALDELIO.Core.UI.Common.CoreResources;

namespace GALDELIO.Core.UI.View3D
{
    public partial class ViewWindow : UserControl, IControlWithToolstrip, ILocalizableForm
    {
        #region Declaration
        #endregion

        #region Nested Typedef(s)
        /// <summary>
        /// Keys for the built-in toolbar buttons. The same values are used to show, hide, enable or
        /// locate a button through the public methods, and as projection keys in SetViewProjection.
        /// </summary>
        public enum ViewWindowAction
        {
            FitAll,
            FitArea,
            Zoom,
            Pan,
            PanGlobal,
            ProjFront,
            ProjTop,
            ProjLeft,
            ProjBack,
            ProjRight,
            ProjBottom,
            Rotate,
            Reset,
            ProjAxo,
            Select,
            None,
            Accept,
            Reject,
            /// <summary>
            /// These names are aliases that share the value of an earlier member, so FitJobData,
            /// ZoomIn, ZoomOut, RotateXY and RotateZ reach the same dictionary entry and the same
            /// button as FitAll, Zoom or Rotate; no code can tell an alias apart from its target.
            /// </summary>
            FitJobData = FitAll,
            ZoomIn = Zoom,
            ZoomOut = Zoom,
            RotateXY = Rotate,
            RotateZ = Rotate
        }

        /// <summary>
        /// Orientation codes with explicit values 0 to 25. The projection handlers cast them
        /// straight to V3d_TypeOfOrientation, and that cast keeps the integer, so each number here
        /// selects whatever orientation has the same value in that enum.
        /// </summary>
        public enum TypeOfOrientation
        {
            Orientation_XnegYnegZneg = 25,
            Orientation_XnegYnegZpos = 24,
            Orientation_XnegYposZneg = 23,
            Orientation_XposYnegZneg = 22,
            Orientation_XnegYposZpos = 21,
            Orientation_XposYposZneg = 20,
            Orientation_XposYnegZpos = 19,
            Orientation_XposYposZpos = 18,
            Orientation_YposZneg = 17,
            Orientation_XposZneg = 16,
            Orientation_XposYneg = 15,
            Orientation_YnegZpos = 14,
            Orientation_YnegZneg = 13,
            Orientation_XnegZpos = 12,
            Orientation_XnegZneg = 11,
            Orientation_XnegYpos = 10,
            Orientation_XnegYneg = 9,
            Orientation_YposZpos = 8,
            Orientation_XposZpos = 7,
            Orientation_XposYpos = 6,
            Orientation_Zneg = 5,
            Orientation_Yneg = 4,
            Orientation_Xneg = 3,
            Orientation_Zpos = 2,
            Orientation_Ypos = 1,
            Orientation_Xpos = 0
        }
        #endregion

        #region Construction and Destruction

        /// <summary>
        /// Builds the whole strip in code. A ViewPort2D gets only Select, the fit and zoom buttons
        /// and the two pan buttons; any other viewport also gets the six projections, axonometric,
        /// rotate, reset, accept and reject. If any step throws, the half-built control is disposed
        /// and the exception is rethrown.
        /// </summary>
        public ViewWindow(ViewPort viewPort)
        {
            try
            {
                // Both maps must exist before anything reads them: the handlers read
                // myViewOrientations, and every public action method reads myStandardItems.
                myStandardItems = new Dictionary<ViewWindowAction, ToolStripItem>();
                myViewOrientations = new Dictionary<ViewWindowAction, TypeOfOrientation>();
                myUpdateSep = false;
                // Default orientation for each projection button. SetViewProjection can overwrite
                // these later. They are filled even for a 2D viewport, where no projection button
                // is created.
                myViewOrientations[ViewWindowAction.ProjFront] = TypeOfOrientation.Orientation_Xpos;
                myViewOrientations[ViewWindowAction.ProjTop] = TypeOfOrientation.Orientation_Zpos;
                myViewOrientations[ViewWindowAction.ProjLeft] = TypeOfOrientation.Orientation_Yneg;
                myViewOrientations[ViewWindowAction.ProjBack] = TypeOfOrientation.Orientation_Xneg;
                myViewOrientations[ViewWindowAction.ProjRight] = TypeOfOrientation.Orientation_Ypos;
                myViewOrientations[ViewWindowAction.ProjBottom] = TypeOfOrientation.Orientation_Zneg;
                myViewPanel = viewPort;
                myViewPanel.Dock = DockStyle.Fill;

                // Decides once which button set is built. Later lookups on the 3D-only actions
                // simply miss in myStandardItems for a 2D viewport.
                bool viewPort2D = myViewPanel is ViewPort2D;

                myToolStrip = new CoreResources.Controls.Menu.CProFocusThroughToolStrip();

                //Primary Icon Size
                Size iconSize = new Size(32, 32);
                // Images on the strip are scaled to 32 by 32, which matches the Size given to
                // every button below.
                myToolStrip.ImageScalingSize = iconSize;

                //Add Standard Buttons
                myStandardItems.Add(ViewWindowAction.Select,     new CoreResources.Controls.CProToolStripButton("TOOL_SELECT_MODE"));
                myStandardItems.Add(ViewWindowAction.FitAll,     new CoreResources.Controls.CProToolStripButton("TOOL_FIT_ALL"));
                myStandardItems.Add(ViewWindowAction.FitArea,    new CoreResources.Controls.CProToolStripButton("TOOL_FIT_AREA"));
                myStandardItems.Add(ViewWindowAction.Zoom,       new CoreResources.Controls.CProToolStripButton("TOOL_ZOOM"));
                myStandardItems.Add(ViewWindowAction.Pan,        new CoreResources.Controls.CProToolStripButton("TOOL_PANNING"));
                myStandardItems.Add(ViewWindowAction.PanGlobal,   new CoreResources.Controls.CProToolStripButton("TOOL_GLOBAL_PAN"));

                // Layout is suspended for the strip and the control while items are added. It is
                // resumed once near the end of the constructor, so the control is laid out a
                // single time.
                myToolStrip.SuspendLayout();
                SuspendLayout();
                myToolStrip.Items.Add(myStandardItems[ViewWindowAction.Select]);
                myToolStrip.Items.Add(new ToolStripSeparator());
                myToolStrip.Items.Add(myStandardItems[ViewWindowAction.FitAll]);
                myToolStrip.Items.Add(myStandardItems[ViewWindowAction.FitArea]);
                myToolStrip.Items.Add(myStandardItems[ViewWindowAction.Zoom]);
                myToolStrip.Items.Add(new ToolStripSeparator());
                myToolStrip.Items.Add(myStandardItems[ViewWindowAction.Pan]);
                myToolStrip.Items.Add(myStandardItems[ViewWindowAction.PanGlobal]);

                // The 3D-only buttons are created and placed in the same order they appear on the
                // strip, each group separated by a ToolStripSeparator. GetActionPosition reports
                // these resulting indexes.
                if (!viewPort2D)
                {
                    myStandardItems.Add(ViewWindowAction.ProjFront,  new CoreResources.Controls.CProToolStripButton("TOOL_FRONT_PROJECTION"));
                    myStandardItems.Add(ViewWindowAction.ProjTop,    new CoreResources.Controls.CProToolStripButton("TOOL_TOP_PROJECTION"));
                    myStandardItems.Add(ViewWindowAction.ProjLeft,   new CoreResources.Controls.CProToolStripButton("TOOL_LEFT_PROJECTION"));
                    myStandardItems.Add(ViewWindowAction.ProjBack,   new CoreResources.Controls.CProToolStripButton("TOOL_BACK_PROJECTION"));
                    myStandardItems.Add(ViewWindowAction.ProjRight,  new CoreResources.Controls.CProToolStripButton("TOOL_RIGHT_PROJECTION"));
                    myStandardItems.Add(ViewWindowAction.ProjBottom, new CoreResources.Controls.CProToolStripButton("TOOL_BOTTOM_PROJECTION"));
                    myStandardItems.Add(ViewWindowAction.ProjAxo,    new CoreResources.Controls.CProToolStripButton("TOOL_AXONOMETRIC_VIEW"));

                    myStandardItems.Add(ViewWindowAction.Rotate, new CoreResources.Controls.CProToolStripButton("TOOL_ROTATE"));

                    myStandardItems.Add(ViewWindowAction.Reset, new CoreResources.Controls.CProToolStripButton("TOOL_RESET_VIEW"));

                    myStandardItems.Add(ViewWindowAction.Accept, new CoreResources.Controls.CProToolStripButton("TOOL_ACCEPT"));
                    myStandardItems.Add(ViewWindowAction.Reject, new CoreResources.Controls.CProToolStripButton("TOOL_REJECT"));

                    myToolStrip.Items.Add(new ToolStripSeparator());
                    myToolStrip.Items.Add(myStandardItems[ViewWindowAction.ProjFront]);
                    myToolStrip.Items.Add(myStandardItems[ViewWindowAction.ProjTop]);
                    myToolStrip.Items.Add(myStandardItems[ViewWindowAction.ProjLeft]);
                    myToolStrip.Items.Add(myStandardItems[ViewWindowAction.ProjBack]);
                    myToolStrip.Items.Add(myStandardItems[ViewWindowAction.ProjRight]);
                    myToolStrip.Items.Add(myStandardItems[ViewWindowAction.ProjBottom]);
                    myToolStrip.Items.Add(myStandardItems[ViewWindowAction.ProjAxo]);
                    myToolStrip.Items.Add(new ToolStripSeparator());
                    myToolStrip.Items.Add(myStandardItems[ViewWindowAction.Rotate]);
                    myToolStrip.Items.Add(new ToolStripSeparator());
                    myToolStrip.Items.Add(myStandardItems[ViewWindowAction.Reset]);
                    myToolStrip.Items.Add(new ToolStripSeparator());
                    myToolStrip.Items.Add(myStandardItems[ViewWindowAction.Accept]);
                    myToolStrip.Items.Add(myStandardItems[ViewWindowAction.Reject]);
                }
                // The strip gets a fixed starting location and size. Its final bounds come from
                // docking when the control lays out.
                Point toolStripLoc = new Point(0, 0);
                myToolStrip.Location = toolStripLoc;
                myToolStrip.Name = "myToolStrip";
                Size toolStripSize = new Size(150, 36);
                myToolStrip.Size = toolStripSize;
                myToolStrip.TabIndex = 0;
                myToolStrip.Text = "TOOL_VIEW_TOOLS";

                // Each button is set up the same way: image only, 32 by 32, an icon from
                // CoreResources.Icons, a name, and a text key equal to the one passed to its
                // constructor, then its Click handler.
                myStandardItems[ViewWindowAction.Select].DisplayStyle = ToolStripItemDisplayStyle.Image;
                myStandardItems[ViewWindowAction.Select].Size = iconSize;
                myStandardItems[ViewWindowAction.Select].Image = CoreResources.Icons.Select.ToBitmap();
                myStandardItems[ViewWindowAction.Select].Name = "myToolSelect";
                myStandardItems[ViewWindowAction.Select].Text = "TOOL_SELECT_MODE";
                myStandardItems[ViewWindowAction.Select].Click += new EventHandler(onClickSelect);

                myStandardItems[ViewWindowAction.FitAll].DisplayStyle = ToolStripItemDisplayStyle.Image;
                myStandardItems[ViewWindowAction.FitAll].Size = iconSize;
                myStandardItems[ViewWindowAction.FitAll].Image = CoreResources.Icons.View_Overview.ToBitmap();
                myStandardItems[ViewWindowAction.FitAll].Name = "myToolFitAll";
                myStandardItems[ViewWindowAction.FitAll].Text = "TOOL_FIT_ALL";
                myStandardItems[ViewWindowAction.FitAll].Click += new EventHandler(onClickFitAll);

                myStandardItems[ViewWindowAction.FitArea].DisplayStyle = ToolStripItemDisplayStyle.Image;
                myStandardItems[ViewWindowAction.FitArea].Size = iconSize;
                myStandardItems[ViewWindowAction.FitArea].Image = CoreResources.Icons.View_Zoomarea.ToBitmap();
                myStandardItems[ViewWindowAction.FitArea].Name = "myToolFitArea";
                myStandardItems[ViewWindowAction.FitArea].Text = "TOOL_FIT_AREA";
                myStandardItems[ViewWindowAction.FitArea].Click += new EventHandler(onClickFitArea);

                myStandardItems[ViewWindowAction.Zoom].DisplayStyle = ToolStripItemDisplayStyle.Image;
                myStandardItems[ViewWindowAction.Zoom].Size = iconSize;
                myStandardItems[ViewWindowAction.Zoom].Image = CoreResources.Icons.View_Zoom_Dynamic.ToBitmap();
                myStandardItems[ViewWindowAction.Zoom].Name = "myToolZoom";
                myStandardItems[ViewWindowAction.Zoom].Text = "TOOL_ZOOM";
                myStandardItems[ViewWindowAction.Zoom].Click += new EventHandler(onClickZoom);

                ((CoreResources.Controls.CProToolStripButton)myStandardItems[ViewWindowAction.Pan]).CheckOnClick = true;
                myStandardItems[ViewWindowAction.Pan].DisplayStyle = ToolStripItemDisplayStyle.Image;
                myStandardItems[ViewWindowAction.Pan].Size = iconSize;
                myStandardItems[ViewWindowAction.Pan].Image = CoreResources.Icons.View_Panning.ToBitmap();
                myStandardItems[ViewWindowAction.Pan].Name = "myToolPan";
                myStandardItems[ViewWindowAction.Pan].Text = "TOOL_PANNING";
                // CheckOnClick, set just above, makes the button flip its own Checked state before
                // Click is raised. onClickPan therefore reads the new state.
                myStandardItems[ViewWindowAction.Pan].Click += new EventHandler(onClickPan);

                myStandardItems[ViewWindowAction.PanGlobal].DisplayStyle = ToolStripItemDisplayStyle.Image;
                myStandardItems[ViewWindowAction.PanGlobal].Size = iconSize;
                myStandardItems[ViewWindowAction.PanGlobal].Image = CoreResources.Icons.Global_Panning.ToBitmap();
                myStandardItems[ViewWindowAction.PanGlobal].Name = "myToolPanGlobal";
                myStandardItems[ViewWindowAction.PanGlobal].Text = "TOOL_GLOBAL_PAN";
                myStandardItems[ViewWindowAction.PanGlobal].Click += new EventHandler(onClickPanGlobal);

                // This block configures the 3D-only buttons. It has to use the same test as the
                // block that created them, because indexing myStandardItems for a missing key
                // would throw.
                if (!viewPort2D)
                {
                    myStandardItems[ViewWindowAction.ProjFront].DisplayStyle = ToolStripItemDisplayStyle.Image;
                    myStandardItems[ViewWindowAction.ProjFront].Size = iconSize;
                    myStandardItems[ViewWindowAction.ProjFront].Image = CoreResources.Icons.FrontProjection.ToBitmap();
                    myStandardItems[ViewWindowAction.ProjFront].Name = "myToolProjFront";
                    myStandardItems[ViewWindowAction.ProjFront].Text = "TOOL_FRONT_PROJECTION";
                    myStandardItems[ViewWindowAction.ProjFront].Click += new EventHandler(onClickProjFront);

                    myStandardItems[ViewWindowAction.ProjTop].DisplayStyle = ToolStripItemDisplayStyle.Image;
                    myStandardItems[ViewWindowAction.ProjTop].Size = iconSize;
                    myStandardItems[ViewWindowAction.ProjTop].Image = CoreResources.Icons.TopProjection.ToBitmap();
                    myStandardItems[ViewWindowAction.ProjTop].Name = "myToolProjTop";
                    myStandardItems[ViewWindowAction.ProjTop].Text = "TOOL_TOP_PROJECTION";
                    myStandardItems[ViewWindowAction.ProjTop].Click += new EventHandler(onClickProjTop);

                    myStandardItems[ViewWindowAction.ProjLeft].DisplayStyle = ToolStripItemDisplayStyle.Image;
                    myStandardItems[ViewWindowAction.ProjLeft].Size = iconSize;
                    myStandardItems[ViewWindowAction.ProjLeft].Image = CoreResources.Icons.LeftProjection.ToBitmap();
                    myStandardItems[ViewWindowAction.ProjLeft].Name = "myToolProjLeft";
                    myStandardItems[ViewWindowAction.ProjLeft].Text = "TOOL_LEFT_PROJECTION";
                    myStandardItems[ViewWindowAction.ProjLeft].Click += new EventHandler(onClickProjLeft);

                    myStandardItems[ViewWindowAction.ProjBack].DisplayStyle = ToolStripItemDisplayStyle.Image;
                    myStandardItems[ViewWindowAction.ProjBack].Size = iconSize;
                    myStandardItems[ViewWindowAction.ProjBack].Image = CoreResources.Icons.BackProjection.ToBitmap();
                    myStandardItems[ViewWindowAction.ProjBack].Name = "myToolProjBack";
                    myStandardItems[ViewWindowAction.ProjBack].Text = "TOOL_BACK_PROJECTION";
                    myStandardItems[ViewWindowAction.ProjBack].Click += new EventHandler(onClickProjBack);

                    myStandardItems[ViewWindowAction.ProjRight].DisplayStyle = ToolStripItemDisplayStyle.Image;
                    myStandardItems[ViewWindowAction.ProjRight].Size = iconSize;
                    myStandardItems[ViewWindowAction.ProjRight].Image = CoreResources.Icons.RightProjection.ToBitmap();
                    myStandardItems[ViewWindowAction.ProjRight].Name = "myToolProjRight";
                    myStandardItems[ViewWindowAction.ProjRight].Text = "TOOL_RIGHT_PROJECTION";
                    myStandardItems[ViewWindowAction.ProjRight].Click += new EventHandler(onClickProjRight);

                    myStandardItems[ViewWindowAction.ProjBottom].DisplayStyle = ToolStripItemDisplayStyle.Image;
                    myStandardItems[ViewWindowAction.ProjBottom].Size = iconSize;
                    myStandardItems[ViewWindowAction.ProjBottom].Image = CoreResources.Icons.BottomProjection.ToBitmap();
                    myStandardItems[ViewWindowAction.ProjBottom].Name = "myToolProjBottom";
                    myStandardItems[ViewWindowAction.ProjBottom].Text = "TOOL_BOTTOM_PROJECTION";
                    myStandardItems[ViewWindowAction.ProjBottom].Click += new EventHandler(onClickProjBottom);

                    myStandardItems[ViewWindowAction.ProjAxo].DisplayStyle = ToolStripItemDisplayStyle.Image;
                    myStandardItems[ViewWindowAction.ProjAxo].Size = iconSize;
                    myStandardItems[ViewWindowAction.ProjAxo].Image = CoreResources.Icons.AxionometricView.ToBitmap();
                    myStandardItems[ViewWindowAction.ProjAxo].Name = "myToolProjAxo";
                    myStandardItems[ViewWindowAction.ProjAxo].Text = "TOOL_AXONOMETRIC_VIEW";
                    myStandardItems[ViewWindowAction.ProjAxo].Click += new EventHandler(onClickProjAxo);

                    ((CoreResources.Controls.CProToolStripButton)myStandardItems[ViewWindowAction.Rotate]).CheckOnClick = true;
                    myStandardItems[ViewWindowAction.Rotate].DisplayStyle = ToolStripItemDisplayStyle.Image;
                    myStandardItems[ViewWindowAction.Rotate].Size = iconSize;
                    myStandardItems[ViewWindowAction.Rotate].Image = CoreResources.Icons.RelativeRotations_Rotate_by_Value.ToBitmap();
                    myStandardItems[ViewWindowAction.Rotate].Name = "myToolRotate";
                    myStandardItems[ViewWindowAction.Rotate].Text = "TOOL_ROTATE";
                    // Rotate also has CheckOnClick, so onClickRotate sees the Checked value after
                    // the toggle, just as the Pan handler does.
                    myStandardItems[ViewWindowAction.Rotate].Click += new EventHandler(onClickRotate);

                    myStandardItems[ViewWindowAction.Reset].DisplayStyle = ToolStripItemDisplayStyle.Image;
                    myStandardItems[ViewWindowAction.Reset].Size = iconSize;
                    myStandardItems[ViewWindowAction.Reset].Image = CoreResources.Icons.View_Refreshview.ToBitmap();
                    myStandardItems[ViewWindowAction.Reset].Name = "myToolReset";
                    myStandardItems[ViewWindowAction.Reset].Text = "TOOL_RESET_VIEW";
                    myStandardItems[ViewWindowAction.Reset].Click += new EventHandler(onClickReset);

                    // Accept and Reject get no Click handler here and start hidden. A caller must
                    // show them through SetActionVisible.
                    myStandardItems[ViewWindowAction.Accept].DisplayStyle = ToolStripItemDisplayStyle.Image;
                    myStandardItems[ViewWindowAction.Accept].Size = iconSize;
                    myStandardItems[ViewWindowAction.Accept].Image = CoreResources.Icons.FaultMon_Accept.ToBitmap();
                    myStandardItems[ViewWindowAction.Accept].Name = "myToolReset";
                    myStandardItems[ViewWindowAction.Accept].Text = "TOOL_ACCEPT";
                    myStandardItems[ViewWindowAction.Accept].Visible = false;

                    myStandardItems[ViewWindowAction.Reject].DisplayStyle = ToolStripItemDisplayStyle.Image;
                    myStandardItems[ViewWindowAction.Reject].Size = iconSize;
                    myStandardItems[ViewWindowAction.Reject].Image = CoreResources.Icons.FaultMon_Clear.ToBitmap();
                    myStandardItems[ViewWindowAction.Reject].Name = "myToolReset";
                    myStandardItems[ViewWindowAction.Reject].Text = "TOOL_REJECT";
                    myStandardItems[ViewWindowAction.Reject].Visible = false;
                }

                // Auto-scaling is based on the font, with 6 by 13 as the design-time font
                // dimensions.
                SizeF autoSize = new SizeF(6F, 13F);
                AutoScaleDimensions = autoSize;
                AutoScaleMode = AutoScaleMode.Font;

                // The fill-docked view is added before the strip. WinForms docks the last-added
                // control first, so the strip takes its band at the top and the view fills what is
                // left.
                Controls.Add(myViewPanel);
                Controls.Add(myToolStrip);
                Name = "ViewWindow";
                myToolStrip.ResumeLayout(false);
                myToolStrip.PerformLayout();
                ResumeLayout(false);
                PerformLayout();

                // Checks the button that matches the viewport's current mode, so the strip starts
                // in step with a viewport that may not be in selection mode.
                updateModeButtons();
            }
            catch
            {
                // Releases the partly built control and its items before the exception leaves the
                // constructor.
                Dispose();
                throw;
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the same ViewPort instance passed to the constructor.
        /// </summary>
        public ViewPort GetViewPort()
        {
            return myViewPanel;
        }

        /// <summary>
        /// Exposes the strip so callers can work with it directly. Items they add or remove this
        /// way are not tracked in myStandardItems.
        /// </summary>
        public virtual ToolStrip Toolstrip
        {
            get
            {
                return myToolStrip;
            }
        }

        /// <summary>
        /// Switches the viewport's mode and moves the checked state from the old mode's button to
        /// the new one. Modes with no button, such as rotation on a 2D viewport, just skip that
        /// step.
        /// </summary>
        public void ChangeViewMode(enViewMode viewMode)
        {
            ToolStripButton anOldBtn = null;
            // The old mode is saved first so its button can still be found and unchecked after the
            // change.
            enViewMode oldMode = myViewPanel.ViewMode;
            // The setter is called only for a different mode, which avoids redundant sets on
            // repeated clicks.
            if (oldMode != viewMode)
                myViewPanel.ViewMode = viewMode;
            // The comparison uses the mode read back from the viewport, not the requested one. If
            // the viewport keeps its old mode, no button state changes.
            if (myViewPanel.ViewMode != oldMode)
            {
                anOldBtn = getModeButton(oldMode);
                if (anOldBtn != null)
                    anOldBtn.Checked = false;
                anOldBtn = getModeButton(myViewPanel.ViewMode);
                if (anOldBtn != null)
                    anOldBtn.Checked = true;
            }
        }

        /// <summary>
        /// Localization key stored for ILocalizableForm. Only this property reads or writes it
        /// here.
        /// </summary>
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

        #endregion

        #region IViewWindow implementation

        /// <summary>
        /// Applies to every item on the strip, including separators and items added by callers, not
        /// only the standard buttons.
        /// </summary>
        public void EnableButtons(bool isEnable)
        {
            foreach (ToolStripItem anItem in myToolStrip.Items)
                anItem.Enabled = isEnable;
        }

        /// <summary>
        /// Unknown actions, such as 3D-only ones on a 2D viewport, are ignored. After a change the
        /// separators are recomputed so that no separator stands next to an empty group.
        /// </summary>
        public void SetActionVisible(ViewWindowAction theActionId, bool isVisible)
        {
            if (myStandardItems.ContainsKey(theActionId))
            {
                myStandardItems[theActionId].Visible = isVisible;
                // ToolStripItem.Visible reads false while the strip is not shown, so a pass run
                // now would hide every separator. Instead the flag is set, and OnVisibleChanged
                // runs the pass later.
                if (Visible)
                    updateSeparators();
                else
                    myUpdateSep = true;
            }
        }

        /// <summary>
        /// Returns false both for a hidden button and for an action with no button. Like any
        /// ToolStripItem.Visible read, it is also false while the strip itself is not shown.
        /// </summary>
        public bool IsActionVisible(ViewWindowAction theActionId)
        {
            bool result = false;
            if (myStandardItems.ContainsKey(theActionId))
                result = myStandardItems[theActionId].Visible;
            
            return result;
        }

        /// <summary>
        /// Silently does nothing for an action that has no button in this window.
        /// </summary>
        public void SetActionEnabled(ViewWindowAction theActionId, bool isEnabled)
        {
            if (myStandardItems.ContainsKey(theActionId))
            {
                myStandardItems[theActionId].Enabled = isEnabled;
            }
        }

        /// <summary>
        /// Returns false for an action with no button, the same value a disabled button gives.
        /// </summary>
        public bool IsActionEnabled(ViewWindowAction theActionId)
        {
            bool result = false;
            if (myStandardItems.ContainsKey(theActionId))
                result = myStandardItems[theActionId].Enabled;

            return result;
        }

        /// <summary>
        /// Gives the strip index of an action's button, counting separators and caller items. For
        /// example, on a fresh strip FitAll is at 2, after Select and a separator. It returns -1
        /// when the action has no button or the button has been removed from the strip.
        /// </summary>
        public int GetActionPosition(ViewWindowAction theActionId)
        {
            int result = -1;
            if (myStandardItems.ContainsKey(theActionId))
                result = myToolStrip.Items.IndexOf(myStandardItems[theActionId]);

            return result;
        }


        /// <summary>
        /// Appends items after all current items, with layout suspended so the strip is laid out
        /// once. Separator visibility is not recomputed.
        /// </summary>
        public void AddToolStripItems(ToolStripItem[] theItems)
        {
            this.SuspendLayout();
            myToolStrip.SuspendLayout();
            myToolStrip.Items.AddRange(theItems);
            myToolStrip.ResumeLayout();
            this.ResumeLayout();
        }

        /// <summary>
        /// Inserts the items one after another from theIndex, keeping their array order. With
        /// theIndex 2 and items A and B, A lands at 2 and B at 3, and the items that were there
        /// move down by two.
        /// </summary>
        public void InsertToolStripItems(int theIndex, ToolStripItem[] theItems, bool theIsUpdateSep)
        {
            this.SuspendLayout();
            myToolStrip.SuspendLayout();
            int aInsertIdx = theIndex;
            foreach (ToolStripItem anItem in theItems)
            {
                // Each insert moves the index forward, so the next item goes right after the one
                // just placed.
                myToolStrip.Items.Insert(aInsertIdx, anItem);
                aInsertIdx++;
            }
            // Only sets the flag. The separator pass runs at the next visibility change, not
            // during this call.
            if (theIsUpdateSep)
                myUpdateSep = true;
            myToolStrip.ResumeLayout();
            this.ResumeLayout();
        }

        /// <summary>
        /// Removes the given items from the strip. Removing a standard button leaves its
        /// myStandardItems entry in place, so GetActionPosition then returns -1 for it.
        /// </summary>
        public void RemoveToolStripItems(ToolStripItem[] theItems)
        {
            this.SuspendLayout();
            myToolStrip.SuspendLayout();
            foreach (ToolStripItem anItem in theItems)
                myToolStrip.Items.Remove(anItem);
            myToolStrip.ResumeLayout();
            this.ResumeLayout();
        }

        #endregion

        #region Other methods
        /// <summary>
        /// Overwrites the orientation used by a projection button, and adds a new entry for any
        /// other action. Only the six fixed-projection handlers read this map, so changes for other
        /// actions have no effect here.
        /// </summary>
        public void SetViewProjection(ViewWindowAction theProjection, TypeOfOrientation theOrientation)
        {
            myViewOrientations[theProjection] = theOrientation;
        }
        #endregion

        #region Slots

        #endregion

        #region Overriden control methods

        /// <summary>
        /// Runs a deferred separator pass, if one is pending, before the base class raises
        /// VisibleChanged.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs theArgs)
        {
            if (myUpdateSep)
                updateSeparators();
            base.OnVisibleChanged(theArgs);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Fits the view to everything at once. The mode and the button states stay as they are.
        /// </summary>
        private void onClickFitAll(object sender, EventArgs e)
        {
            myViewPanel.FitAll();
        }

        /// <summary>
        /// Starts a one-off area fit on the viewport. The current mode and its checked button are
        /// left unchanged.
        /// </summary>
        private void onClickFitArea(object sender, EventArgs e)
        {
            myViewPanel.StartAction(enViewAction.FitArea);
        }

        /// <summary>
        /// Zoom has no CheckOnClick, so every click requests zooming mode rather than switching it
        /// off.
        /// </summary>
        private void onClickZoom(object sender, EventArgs e)
        {
            ChangeViewMode(enViewMode.Mode_Zooming);
        }

        /// <summary>
        /// Pan works as a toggle: checking it enters panning, and unchecking it returns to
        /// selection.
        /// </summary>
        private void onClickPan(object sender, EventArgs e)
        {
            enViewMode newMode;
            // The cast assumes the sender is the Pan button created in the constructor, which is
            // the only item wired to this handler.
            if (((CoreResources.Controls.CProToolStripButton)sender).Checked)
                newMode = enViewMode.Mode_Panning;
            else
                newMode = enViewMode.Mode_Selection;
            ChangeViewMode(newMode);
        }

        /// <summary>
        /// Starts a one-off global pan action on the viewport without changing the view mode.
        /// </summary>
        private void onClickPanGlobal(object sender, EventArgs e)
        {
            myViewPanel.StartAction(enViewAction.GloPan);
        }

        /// <summary>
        /// Each fixed projection handler looks up its current orientation in myViewOrientations, so
        /// a remap through SetViewProjection applies on the next click.
        /// </summary>
        private void onClickProjFront(object sender, EventArgs e)
        {
            // The cast keeps the numeric value. With the defaults, ProjFront sends
            // Orientation_Xpos, whose value is 0.
            myViewPanel.SetProjection((V3d_TypeOfOrientation)myViewOrientations[ViewWindowAction.ProjFront]);
        }
    
        private void onClickProjTop(object sender, EventArgs e)
        {
            myViewPanel.SetProjection((V3d_TypeOfOrientation)myViewOrientations[ViewWindowAction.ProjTop]);
        }

        private void onClickProjLeft(object sender, EventArgs e)
        {
            myViewPanel.SetProjection((V3d_TypeOfOrientation)myViewOrientations[ViewWindowAction.ProjLeft]);
        }

        private void onClickProjBack(object sender, EventArgs e)
        {
            myViewPanel.SetProjection((V3d_TypeOfOrientation)myViewOrientations[ViewWindowAction.ProjBack]);
        }

        private void onClickProjRight(object sender, EventArgs e)
        {
            myViewPanel.SetProjection((V3d_TypeOfOrientation)myViewOrientations[ViewWindowAction.ProjRight]);
        }

        private void onClickProjBottom(object sender, EventArgs e)
        {
            myViewPanel.SetProjection((V3d_TypeOfOrientation)myViewOrientations[ViewWindowAction.ProjBottom]);
        }

        /// <summary>
        /// Unlike the six fixed projections, this handler uses a constant orientation and never
        /// reads myViewOrientations, so SetViewProjection cannot change it.
        /// </summary>
        private void onClickProjAxo(object sender, EventArgs e)
        {
            myViewPanel.SetProjection(V3d_TypeOfOrientation.V3d_XposYnegZpos);
        }

        /// <summary>
        /// Rotate is a toggle like Pan: checking it enters rotation mode and unchecking it returns
        /// to selection.
        /// </summary>
        private void onClickRotate(object sender, EventArgs e)
        {
            enViewMode newMode;
            if (((CoreResources.Controls.CProToolStripButton)sender).Checked)
                newMode = enViewMode.Mode_Rotation;
            else
                newMode = enViewMode.Mode_Selection;
            ChangeViewMode(newMode);
        }

        /// <summary>
        /// Resets the view on the viewport. The mode buttons are left as they are.
        /// </summary>
        private void onClickReset(object sender, EventArgs e)
        {
            myViewPanel.ResetView();
        }

        /// <summary>
        /// Selection mode is also where unchecking Pan or Rotate leads, which gives a way back from
        /// every other mode.
        /// </summary>
        private void onClickSelect(object sender, EventArgs e)
        {
            ChangeViewMode(enViewMode.Mode_Selection);
        }

        private void onClickAccept(object sender, EventArgs e)
        {
            
        }

        private void onClickReject(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Maps a view mode to its toolbar button. Selection, panning, zooming and rotation map to
        /// Select, Pan, Zoom and Rotate. Any other mode keeps None, which is never a key in
        /// myStandardItems, so the result is null.
        /// </summary>
        private ToolStripButton getModeButton(enViewMode mode)
        {
            ViewWindowAction index = ViewWindowAction.None;

            switch (mode)
            {
                case enViewMode.Mode_Selection:
                    index = ViewWindowAction.Select;
                    break;
                case enViewMode.Mode_Panning:
                    index = ViewWindowAction.Pan;
                    break;
                case enViewMode.Mode_Zooming:
                    index = ViewWindowAction.Zoom;
                    break;
                case enViewMode.Mode_Rotation:
                    index = ViewWindowAction.Rotate;
                    break;
            }

            ToolStripButton button = null;
            // The lookup also returns null for Rotate on a 2D viewport, where that button was
            // never created.
            if (myStandardItems.ContainsKey(index))
                button = myStandardItems[index] as ToolStripButton;

            return button;
        }

        /// <summary>
        /// Sets the checked state of the mode buttons from the viewport's current mode, leaving one
        /// of them checked.
        /// </summary>
        private void updateModeButtons()
        {
            // Casts each integer from 0 to 3 to enViewMode and checks only the button whose
            // integer equals the current mode. Integers that getModeButton does not map give null
            // and are skipped.
            for (int i = 0; i <= 3; i++)
            {
                ToolStripButton button = getModeButton((enViewMode)i);
                if (button != null)
                    button.Checked = i == (int)myViewPanel.ViewMode;
            }
        }

        /// <summary>
        /// Shows a separator only when at least one visible item lies between it and the previous
        /// separator, or the start of the strip. After the scan, the last shown separator is hidden
        /// again if nothing visible follows it. For example, with FitAll, FitArea and Zoom hidden,
        /// the separator after Select stays, the one before Pan is hidden, and the strip shows no
        /// doubled separator.
        /// </summary>
        private void updateSeparators()
        {
            bool isNextVisible = false;
            ToolStripItem lastSeparator = null;
            foreach (ToolStripItem item in myToolStrip.Items)
            {
                // Separators are told apart from buttons by type, and any item that is not a
                // separator counts as content, including items added by callers.
                if (typeof(ToolStripSeparator).IsInstanceOfType(item))
                {
                    // A separator at the very start is always hidden, because isNextVisible starts
                    // out false.
                    item.Visible = isNextVisible;
                    if(isNextVisible)
                        lastSeparator = item;
                    isNextVisible = false;
                }
                else
                {
                    if (item.Visible)
                        isNextVisible = true;
                }
            }
            //last
            if (!isNextVisible && lastSeparator != null)
                lastSeparator.Visible = false;

            myUpdateSep = false;
        }
        #endregion

        #region Data Fields
        /// <summary>
        /// The viewport passed to the constructor. Every handler sends its action to it, and its
        /// ViewMode decides which mode button is checked.
        /// </summary>
        private ViewPort myViewPanel;
        private ToolStrip myToolStrip;
        string myLocKey;
        /// <summary>
        /// Maps projection actions to the orientation sent on click. The constructor fills six
        /// entries and SetViewProjection can overwrite or add entries.
        /// </summary>
        private Dictionary<ViewWindowAction, TypeOfOrientation> myViewOrientations;
        /// <summary>
        /// Holds one button per action this window created, which depends on whether the viewport
        /// is 2D. A missing key means the button does not exist, and every lookup checks for that
        /// first.
        /// </summary>
        private Dictionary<ViewWindowAction, ToolStripItem> myStandardItems;
        /// <summary>
        /// Set when a separator pass is owed but could not run yet. It is cleared at the end of
        /// updateSeparators.
        /// </summary>
        private bool myUpdateSep;
        #endregion
    }
}
