/*
 * Applies toolbar preferences to two lists of toolstrips, primary and secondary, and saves each
 * preference as a global setting inherited from the base class. The preferences are tooltip
 * visibility, shortcut keys in tooltips, symbol size and button display style. Each property
 * setter first reworks every strip in both lists and then stores the value. Secondary strips can
 * refuse a change through flags kept in their Tag; primary strips are always changed. The class
 * also toggles strip visibility by name, maps shortcut strings to components, and wires up
 * drag-and-drop handler delegates in its constructor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using GALDELIO.Core.OCC.Common;


namespace GALDELIO.Core.UI.Common
{
    public partial class ToolStripController : UICustomazationBase
    {
        #region instancevariables

        /// <summary>
        /// Secondary strips go through the same changes as myToolStrips, but each one may opt out
        /// through ToolstripModificationFlags in its Tag.
        /// </summary>
        private List<ToolStrip> mySecondaryToolStrips = new List<ToolStrip>();
        private List<ToolStrip> myToolStrips = new List<ToolStrip>();
        /// <summary>
        /// Maps a shortcut string to the toolbar component it triggers; read by
        /// GetComponentForShortcut.
        /// </summary>
        private Dictionary<string, System.ComponentModel.Component> myControlToolStripMap = new Dictionary<string, System.ComponentModel.Component>();

        #endregion

        #region publicvariables

        public System.EventHandler LayoutModifiedEventHandler;

        #endregion

        #region refactored


        public bool ShowToolTipsOnToolbars
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => getGlobalSetting(GSIndex_ShowTooltips) == 1;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                changeGlobaSettings(GSIndex_ShowTooltips, value ? ("1") : ("0"));
                UpdateTooltips();
            }
        }

        public bool ShowShortCutKeysOnToolTips
        {
            // Any stored value other than 0 or -1 counts as on, so the "3" written by the setter
            // reads back as true.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => !(getGlobalSetting(GSIndex_ShowShortCutKeysOnTooltips) == 0 || getGlobalSetting(GSIndex_ShowShortCutKeysOnTooltips) == -1);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                changeGlobaSettings(GSIndex_ShowShortCutKeysOnTooltips, value ? "3" : "0");
                UpdateTooltips();
            }
        }

        public int SymbolScaling
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => getGlobalSetting(GSIndex_Scaling);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // value is passed by ref, so whatever getSymbolSize leaves in it is the number
                // saved by the last statement, not necessarily the caller's original value.
                var aNewScaling = getSymbolSize(ref value);

                foreach (ToolStrip toolStrip in myToolStrips)
                    changeSymbolSize(aNewScaling, toolStrip, false);

                foreach (ToolStrip toolStrip in mySecondaryToolStrips)
                    changeSymbolSize(aNewScaling, toolStrip, true);


                changeGlobaSettings(GSIndex_Scaling, value.ToString());
            }
        }

        public int ButtonStyle
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => getGlobalSetting(GSIndex_ButtonStyle);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The int is cast straight to ToolStripItemDisplayStyle with no range check, so
                // any stored number reaches changeButtonStyle unchanged.
                foreach (ToolStrip toolstrip in myToolStrips)
                    changeButtonStyle((ToolStripItemDisplayStyle)value, toolstrip, false);

                foreach (ToolStrip toolstrip in mySecondaryToolStrips)
                    changeButtonStyle((ToolStripItemDisplayStyle)value, toolstrip, true);

                changeGlobaSettings(GSIndex_ButtonStyle, value.ToString());

            }
        }
        #endregion


        #region publicmethods

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ToggleToolstripVisibility(string theName, ref bool theVisible)
        {
            // The loop does not stop at the first match, so every primary strip with this name is
            // flipped. theVisible reports the state of the last one flipped and is left untouched
            // when no name matches. Secondary strips are never searched.
            foreach (ToolStrip toolstrip in myToolStrips)
                if (toolstrip.Name == theName)
                {
                    if (toolstrip.Visible)
                    {
                        theVisible = false;
                        toolstrip.Visible = theVisible;
                    }
                    else
                    {
                        theVisible = true;
                        toolstrip.Visible = theVisible;
                    }
                }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.ComponentModel.Component GetComponentForShortcut(string theShortcut)
        {
            // A null or unknown shortcut yields null rather than an exception.
            if (theShortcut != null && myControlToolStripMap.ContainsKey(theShortcut))
                return myControlToolStripMap[theShortcut];

            return null;
        }
        #endregion

        #region privatepropertymethods

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Size getSymbolScaling()
        {
            // Converts the stored scaling setting into a pixel Size through the same getSymbolSize
            // mapping the SymbolScaling setter uses.
            int aScaling = SymbolScaling;
            return getSymbolSize(ref aScaling);
        }
        #endregion

        #region privatemethods

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool isChangeProhibited(object theTag, ToolstripModificationFlags theFlagToCheck)
        {
            ToolstripModificationFlags toolstripModificationFlags;

            // Returns true only when the Tag holds a ToolstripModificationFlags value sharing at
            // least one bit with theFlagToCheck. A null Tag or a Tag of any other type never
            // prohibits.
            if (theTag == null)
                return false;

            if (theTag is ToolstripModificationFlags)
                toolstripModificationFlags = (ToolstripModificationFlags)theTag;
            else
                return false;

            if ((toolstripModificationFlags & theFlagToCheck) != 0)
                return true;

            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void changePadding(Padding theNewPadding, object theToolStrip, bool theIsSecondary)
        {
            // Only secondary strips consult the prohibition flag; primary strips always get the
            // new padding.
            if (theIsSecondary)
            {
                if (isChangeProhibited(((ToolStrip)theToolStrip).Tag, ToolstripModificationFlags.ProhibitChangePadding))
                {
                    return;
                }
            }

            foreach (ToolStripItem item in ((ToolStrip)theToolStrip).Items)
            {
                item.Padding = theNewPadding;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Size getSymbolScaling(string theToolStripName, Size theNewScaling, bool theIsSecondary)
        {
            Size retSize = Size.Empty;
            int aDefaultSize = 0;

            // The strip name passed in comes from the strip's Tag, not its Name, and is null when
            // the Tag is not a string.
            if (theToolStripName == "1878" || theIsSecondary)
            {
                // Swaps the size that getSymbolSize gives for 0 with the size it gives for 1 on
                // these strips. For example, if 0 mapped to 24x24 and 1 to 16x16, a request for
                // 24x24 would yield 16x16. Every other requested size passes through unchanged.
                if (theNewScaling.Equals(getSymbolSize(ref aDefaultSize)))
                {
                    int aSmallSize = 1;
                    retSize = getSymbolSize(ref aSmallSize);
                    return retSize;
                }
            }

            retSize = theNewScaling;
            return retSize;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void changeSymbolSize(Size aNewScaling, ToolStrip theToolStrip, bool theIsSecondary)
        {
            if (theIsSecondary)
            {
                if (isChangeProhibited(theToolStrip.Tag, ToolstripModificationFlags.ProhibitChangeSymbolSize))
                {
                    return;
                }
            }
            theToolStrip.ImageScalingSize = getSymbolScaling(theToolStrip.Tag as string, aNewScaling, theIsSecondary);

            // Each item suspends its owner's layout. Because SuspendLayout calls nest, one resume
            // per item in the second loop balances them, and layout runs once at the final resume
            // instead of once per item.
            foreach (ToolStripItem item in theToolStrip.Items)
            {
                if (item.Owner != null)
                    item.Owner.SuspendLayout();

                // Setting None first means the SizeToFit assignment is a real change, so each item
                // re-evaluates its image against the new ImageScalingSize.
                item.ImageScaling = ToolStripItemImageScaling.None;
                item.ImageScaling = ToolStripItemImageScaling.SizeToFit;
            }

            foreach (ToolStripItem item in theToolStrip.Items)
            {
                if (item.Owner != null)
                {
                    item.Owner.ResumeLayout();
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void changeButtonStyle(ToolStripItemDisplayStyle theStyle, object theToolstrip, bool theIsSecondary)
        {
            if (theIsSecondary)
            {
                if (isChangeProhibited(((ToolStrip)theToolstrip).Tag, ToolstripModificationFlags.ProhibitChangeButtonStyle))
                {
                    return;
                }
            }

            foreach (ToolStripItem item in ((ToolStrip)theToolstrip).Items)
            {
                if (item.Owner != null)
                    item.Owner.SuspendLayout();

                // Only items with an image take the requested style. Image-less items are forced
                // to Text, so they never end up blank under an Image-only style.
                if (item.Image != null)
                {
                    item.DisplayStyle = theStyle;

                    // ImageAndText left-aligns text with 3-pixel padding, and Image centres with
                    // no padding. Other styles change only DisplayStyle, leaving the alignment and
                    // padding from any earlier call.
                    if (theStyle == ToolStripItemDisplayStyle.ImageAndText)
                    {
                        item.TextAlign = ContentAlignment.MiddleLeft;
                        item.Padding = new Padding(3);
                    }

                    if (theStyle == ToolStripItemDisplayStyle.Image)
                    {
                        item.TextAlign = ContentAlignment.MiddleCenter;
                        item.Padding = new Padding(0);
                    }
                }
                else
                {
                    item.DisplayStyle = ToolStripItemDisplayStyle.Text;
                }
            }

            // Mirrors the suspend loop above: one ResumeLayout per item that suspended its owner.
            foreach (ToolStripItem item in ((ToolStrip)theToolstrip).Items)
            {
                if (item.Owner != null)
                {
                    item.Owner.ResumeLayout();
                }
            }
        }

        #endregion
        /// <summary>
        /// The drag-and-drop delegates are built once in the constructor and held in these fields
        /// for the strips, their items and the form.
        /// </summary>
        DragEventHandler myStripHandlerDragDrop = null, myStripHandlerDragOver = null;
        MouseEventHandler myItemHandlerMouseDown = null;
        DragEventHandler myItemHandlerDragDrop = null, myItemHandlerDragOver = null;
        DragEventHandler myFormHandlerDragDrop = null, myFormHandlerDragOver = null;
        private UICustomizationController myUICustCtrl;

        /// <summary>
        /// Marks the names of the toolstrips the user creates.
        /// </summary>
        private const string CUSTOM_TOOLSTRIP_LOCAL_NAME = "CUSTOM_TOOLSTRIP_LOCAL_NAME";

        /// <summary>
        /// Controls the toolstrips of the form by the layouts of the customization controller.
        /// </summary>
        public ToolStripController(UICustomizationController theUICustCtrl, PreferencesController thePrefController,
                                   OperationTracker theTracker, Control theForm)
            : base(thePrefController, theTracker, theForm)
        {
            myUICustCtrl = theUICustCtrl;
            // Only the delegates are created here; nothing in this constructor attaches them to
            // any strip, item or form event.
            myStripHandlerDragDrop = OnToolStripDragDrop;
            myStripHandlerDragOver = OnToolStripDragOver;
            myItemHandlerMouseDown = OnToolStripItemMouseDown;
            myItemHandlerDragDrop = OnToolStripItemDragDrop;
            myItemHandlerDragOver = OnToolStripItemDragOver;
            myFormHandlerDragDrop = OnFormDragDrop;
            myFormHandlerDragOver = OnFormDragOver;
        }
    }
}
