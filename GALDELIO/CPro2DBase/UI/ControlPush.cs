/*
 * Provides a flat 24-by-24 tool button whose picture comes from a fixed set of machine-control
 * symbols, which repeats its click while held down and translates its caption and tooltip. Setting
 * ThePushImage maps the enum value to an embedded icon and stores the bitmap in Image. Mouse-down
 * records the event arguments and starts a WinForms timer after TheRepeatTimer milliseconds; each
 * tick replays MouseClick and Click and shortens the interval until mouse-up stops it.
 * LocalizeObject derives or reuses localization keys, gets translations through
 * TranslationController and reports whether both caption and tooltip ended up translated.
 */
using GALDELIO.Core.Utility;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>
    /// Represents the Control push.
    /// </summary>
    public class ControlPush : GALDELIO.Core.UI.Common.CoreResources.Controls.CProToolButton, ILocalizable
    {
        #region Nested types

        /// <summary>
        /// Represents the push image.
        /// </summary>
        public enum PushImage
        {
            /// <summary>
            /// no image
            /// </summary>
            None,

            /// <summary>
            /// Direction up.
            /// </summary>
            Up,

            /// <summary>
            /// Direction down.
            /// </summary>
            Down,

            /// <summary>
            /// Direction left.
            /// </summary>
            Left,

            /// <summary>
            /// Direction right.
            /// </summary>
            Right,

            /// <summary>
            /// Direction high / up / front.
            /// </summary>
            High,

            /// <summary>
            /// Direction low / down / back.
            /// </summary>
            Low,

            /// <summary>
            /// Ball.
            /// </summary>
            Ball,

            /// <summary>
            /// Represents the rotate.
            /// </summary>
            Rotate,

            /// <summary>
            /// Rotate left.
            /// </summary>
            TurnLeft,

            /// <summary>
            /// Turn right.
            /// </summary>
            TurnRight,

            /// <summary>
            /// Go to home position.
            /// </summary>
            GoHome,

            /// <summary>
            /// Go to pause position.
            /// </summary>
            GoPause,

            /// <summary>
            /// Go to zero position.
            /// </summary>
            GoZero,

            /// <summary>
            /// Move head by mouse.
            /// </summary>
            MoveByMouse,

            /// <summary>
            /// Move head by mouse disable.
            /// </summary>
            MoveByMouseOff,

            /// <summary>
            /// Move head by mouse and coordinate.
            /// </summary>
            MoveByMousePW,

            /// <summary>
            /// Move head by mouse and coordinate disable.
            /// </summary>
            MoveByMousePWOff,

            /// <summary>
            /// Camera head.
            /// </summary>
            CameraHead,

            /// <summary>
            /// Dispenser head.
            /// </summary>
            DispenserHead,

            /// <summary>
            /// Milling drill head.
            /// </summary>
            MilDrillHead,

            /// <summary>
            /// Laser head.
            /// </summary>
            LaserHead,

            /// <summary>
            /// Actual active camera head.
            /// </summary>
            CameraHeadActive,

            /// <summary>
            /// Actual active dispenser head.
            /// </summary>
            DispenserHeadActive,

            /// <summary>
            /// Actual active milling drill head.
            /// </summary>
            MilDrillHeadActive,

            /// <summary>
            /// Actual active laser head.
            /// </summary>
            LaserHeadActive,

            /// <summary>
            /// Head move down.
            /// </summary>
            HeadMoveDown,

            /// <summary>
            /// Head move up.
            /// </summary>
            HeadMoveUp,

            /// <summary>
            /// Spindle on.
            /// </summary>
            SpindleOn,

            /// <summary>
            /// Spindle off.
            /// </summary>
            SpindleOff,

            /// <summary>
            /// Vacuum on.
            /// </summary>
            VacuumOn,

            /// <summary>
            /// Vacuum off.
            /// </summary>
            VacuumOff,

            /// <summary>
            /// Clean Dispenser.
            /// </summary>
            CleanDispenser,

            /// <summary>
            /// teach the high corner
            /// </summary>
            TeachHighCorner,

            /// <summary>
            /// teach the low corner
            /// </summary>
            TeachLowCorner,

            /// <summary>
            /// teach a surface point
            /// </summary>
            TeachSurface,

            /// <summary>
            /// process all commands
            /// </summary>
            ProcessAll,

            /// <summary>
            /// process selected commands
            /// </summary>
            ProcessSelected,

            /// <summary>
            /// process following commands
            /// </summary>
            ProcessFollowing,

            /// <summary>
            /// stop processing commands
            /// </summary>
            ProcessStop,

            /// <summary>
            /// Connect / disconnect the device.
            /// </summary>
            Connect,

            /// <summary>
            /// increase the luminance of the camera
            /// </summary>
            CameraBrightPlus,

            /// <summary>
            /// decrease the luminance of the camera
            /// </summary>
            CameraBrightMinus,
            /// <summary>
            /// Reset has no image case of its own, so assigning it to ThePushImage falls into the
            /// default branch, which stores Ball instead and shows the question icon.
            /// </summary>
            Reset,
        }
        #endregion

        #region c'tor

        /// <summary>
        /// Initializes a new instance of the <see cref="ControlPush"/> class.
        /// </summary>
        public ControlPush()
          : base()
        {
            // Ball is the same fallback the ThePushImage setter uses for values without a case;
            // setting the field directly here loads no image, so Image is only filled once
            // ThePushImage is assigned.
            myDirectionItem = PushImage.Ball;
            // Waits 800 ms before the first repeated click; TheRepeatTimer can change this, and
            // zero or less turns repetition off.
            this.myStartWaitPeriode = 800;
            this.myRepeater = new Timer();
            this.myToolTipText = String.Empty;
            this.myLocKey = String.Empty;
            this.myLocKeyToolTip = String.Empty;
            // InitializeComponent wires the mouse handlers that use myRepeater and myToolTip;
            // those handlers only run on later mouse events, so creating myToolTip after this call
            // still comes before any use.
            this.InitializeComponent();
            this.myRepeater.Tick += repeatMouseClick;
            this.myToolTip = new ToolTip();
            // The tooltip stays inactive until ToolTipText receives a non-empty string.
            this.myToolTip.Active = false;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets / sets the repeat time.
        /// </summary>
        [System.ComponentModel.Category ("Appearance"),
        System.ComponentModel.Description("Repeater Time (0: no repeater).")]
        public int TheRepeatTimer
        {
            get
            {
                return this.myStartWaitPeriode;
            }
            set
            {
                // The value is read on each mouse-down, so a change takes effect at the next
                // press; it is not validated, and zero or negative values make both mouse handlers
                // return early.
                this.myStartWaitPeriode = value;
            }
        }

        /// <summary>
        /// Gets / sets the tool tip.
        /// </summary>
        [System.ComponentModel.Category("Appearance"),
        System.ComponentModel.Description("The text of the tooltip.")]
        public string ToolTipText
        {
            get
            {
                return myToolTipText;
            }
            set
            {
                // Only non-empty text activates the tooltip, so mouseEnterButton showing an empty
                // string on a button without tooltip text displays nothing.
                this.myToolTip.Active = !String.IsNullOrEmpty(value);
                this.myToolTipText = value;
            }
        }

        /// <summary>
        /// Gets / sets the graphical element.
        /// </summary>
        [System.ComponentModel.Category("Appearance"),
        System.ComponentModel.Description("Gets / sets the graphical element.")]
        public PushImage ThePushImage
        {
            get
            {
                return myDirectionItem;
            }
            set
            {
                // The requested value is stored first so that the default branch can overwrite it
                // with Ball.
                myDirectionItem = value;
                // Each case builds a bitmap from the matching embedded icon; new Icon(icon, w, h)
                // picks the icon image closest to that size, 24 pixels for most symbols and 32 for
                // the Z-level and teach symbols.
                switch (myDirectionItem)
                {
                    case PushImage.None:
                        // None clears the picture, leaving only the button text.
                        this.Image = null;
                        break;
                    case PushImage.Up:
                        this.Image = new Icon(GALDELIO.Core.UI.Common.CoreResources.Icons.Up, 24, 24).ToBitmap();
                        break;
                    case PushImage.Down:
                        this.Image = new Icon(GALDELIO.Core.UI.Common.CoreResources.Icons.Down, 24, 24).ToBitmap();
                        break;
                    case PushImage.Left:
                        this.Image = new Icon(GALDELIO.Core.UI.Common.CoreResources.Icons.Back, 24, 24).ToBitmap();
                        break;
                    case PushImage.Right:
                        this.Image = new Icon(GALDELIO.Core.UI.Common.CoreResources.Icons.Forward, 24, 24).ToBitmap();
                        break;
                    case PushImage.High:
                        this.Image = new Icon(GALDELIO.Core.UI.Common.CoreResources.Icons.Z_Level_Up, 32, 32).ToBitmap();
                        break;
                    case PushImage.Low:
                        this.Image = new Icon(GALDELIO.Core.UI.Common.CoreResources.Icons.Z_Level_Down, 32, 32).ToBitmap();
                        break;
                    case PushImage.Rotate:
                        this.Image = new Icon(GALDELIO.Core.UI.Common.CoreResources.Icons.RelativeRotations_Rotate270, 24, 24).ToBitmap();
                        break;
                    case PushImage.TurnLeft:
                        this.Image = new Icon(GALDELIO.Core.UI.Common.CoreResources.Icons.Edit_Undo, 24, 24).ToBitmap();
                        break;
                    case PushImage.TurnRight:
                        this.Image = new Icon(GALDELIO.Core.UI.Common.CoreResources.Icons.Edit_Redo, 24, 24).ToBitmap();
                        break;
                    case PushImage.GoHome:
                        this.Image = new Icon(GALDELIO.Core.UI.Common.CoreResources.Icons.Operate_GoTo_Home, 24, 24).ToBitmap();
                        break;
                    case PushImage.GoPause:
                        this.Image = new Icon(GALDELIO.Core.UI.Common.CoreResources.Icons.Operate_GoTo_Pause, 24, 24).ToBitmap();
                        break;
                    case PushImage.GoZero:
                        this.Image = new Icon(GALDELIO.Core.UI.Common.CoreResources.Icons.Operate_GoTo_Zero, 24, 24).ToBitmap();
                        break;
                    case PushImage.MoveByMouse:
                        this.Image = new Icon(GALDELIO.Core.UI.Common.CoreResources.Icons.Operate_Head_Mouse, 24, 24).ToBitmap();
                        break;
                    case PushImage.MoveByMouseOff:
                        this.Image = new Icon(GALDELIO.Core.UI.Common.CoreResources.Icons.Operate_Head_MouseOff, 24, 24).ToBitmap();
                        break;
                    case PushImage.MoveByMousePW:
                        // MoveByMousePW shares the laser icon with LaserHead, and MoveByMousePWOff
                        // uses the matching off icon.
                        this.Image = new Icon(GALDELIO.Core.UI.Common.CoreResources.Icons.Operate_GoTo_Laser, 24, 24).ToBitmap();
                        break;
                    case PushImage.MoveByMousePWOff:
                        this.Image = new Icon(GALDELIO.Core.UI.Common.CoreResources.Icons.Operate_GoTo_LaserOff, 24, 24).ToBitmap();
                        break;
                    case PushImage.CameraHead:
                        this.Image = new Icon(GALDELIO.Core.UI.Common.CoreResources.Icons.Operate_GoTo_Camera, 24, 24).ToBitmap();
                        break;
                    case PushImage.DispenserHead:
                        this.Image = new Icon(GALDELIO.Core.UI.Common.CoreResources.Icons.Operate_GoTo_Dispenser, 24, 24).ToBitmap();
                        break;
                    case PushImage.MilDrillHead:
                        this.Image = new Icon(GALDELIO.Core.UI.Common.CoreResources.Icons.Operate_GoTo_Head, 24, 24).ToBitmap();
                        break;
                    case PushImage.LaserHead:
                        this.Image = new Icon(GALDELIO.Core.UI.Common.CoreResources.Icons.Operate_GoTo_Laser, 24, 24).ToBitmap();
                        break;
                    case PushImage.CameraHeadActive:
                        this.Image = new Icon(GALDELIO.Core.UI.Common.CoreResources.Icons.Operate_GoTo_Camera_Active, 24, 24).ToBitmap();
                        break;
                    case PushImage.DispenserHeadActive:
                        this.Image = new Icon(GALDELIO.Core.UI.Common.CoreResources.Icons.Operate_GoTo_Dispenser_Active, 24, 24).ToBitmap();
                        break;
                    case PushImage.MilDrillHeadActive:
                        this.Image = new Icon(GALDELIO.Core.UI.Common.CoreResources.Icons.Operate_GoTo_Head_Active, 24, 24).ToBitmap();
                        break;
                    case PushImage.LaserHeadActive:
                        this.Image = new Icon(GALDELIO.Core.UI.Common.CoreResources.Icons.Operate_GoTo_Laser_Active, 24, 24).ToBitmap();
                        break;
                    case PushImage.HeadMoveDown:
                        this.Image = new Icon(GALDELIO.Core.UI.Common.CoreResources.Icons.Operate_Head_Down, 24, 24).ToBitmap();
                        break;
                    case PushImage.HeadMoveUp:
                        this.Image = new Icon(GALDELIO.Core.UI.Common.CoreResources.Icons.Operate_Head_Up, 24, 24).ToBitmap();
                        break;
                    case PushImage.SpindleOn:
                        this.Image = new Icon(GALDELIO.Core.UI.Common.CoreResources.Icons.Operate_Motoron, 24, 24).ToBitmap();
                        break;
                    case PushImage.SpindleOff:
                        this.Image = new Icon(GALDELIO.Core.UI.Common.CoreResources.Icons.Operate_Motoroff, 24, 24).ToBitmap();
                        break;
                    case PushImage.VacuumOn:
                        this.Image = new Icon(GALDELIO.Core.UI.Common.CoreResources.Icons.Operate_Vacuumon, 24, 24).ToBitmap();
                        break;
                    case PushImage.VacuumOff:
                        this.Image = new Icon(GALDELIO.Core.UI.Common.CoreResources.Icons.Operate_Vacuumoff, 24, 24).ToBitmap();
                        break;
                    case PushImage.CleanDispenser:
                        this.Image = new Icon(GALDELIO.Core.UI.Common.CoreResources.Icons.DispenserCleaning, 24, 24).ToBitmap();
                        break;
                    case PushImage.TeachHighCorner:
                        this.Image = new Icon(GALDELIO.Core.UI.Common.CoreResources.Icons.Operate_Material_SetHighCorner, 32, 32).ToBitmap();
                        break;
                    case PushImage.TeachLowCorner:
                        this.Image = new Icon(GALDELIO.Core.UI.Common.CoreResources.Icons.Operate_MaterialSetLowCorner, 32, 32).ToBitmap();
                        break;
                    case PushImage.TeachSurface:
                        this.Image = new Icon(GALDELIO.Core.UI.Common.CoreResources.Icons.Operate_MaterialSurface, 32, 32).ToBitmap();
                        break;
                    case PushImage.ProcessAll:
                        this.Image = new Icon(GALDELIO.Core.UI.Common.CoreResources.Icons.Start, 24, 24).ToBitmap();
                        break;
                    case PushImage.ProcessSelected:
                        this.Image = new Icon(GALDELIO.Core.UI.Common.CoreResources.Icons.Process_Selected, 24, 24).ToBitmap();
                        break;
                    case PushImage.ProcessFollowing:
                        this.Image = new Icon(GALDELIO.Core.UI.Common.CoreResources.Icons.Process_Following, 24, 24).ToBitmap();
                        break;
                    case PushImage.ProcessStop:
                        this.Image = new Icon(GALDELIO.Core.UI.Common.CoreResources.Icons.Stop, 24, 24).ToBitmap();
                        break;
                    case PushImage.Connect:
                        this.Image = new Icon(GALDELIO.Core.UI.Common.CoreResources.Icons.Operate_ProzessAll, 24, 24).ToBitmap();
                        break;
                    case PushImage.CameraBrightPlus:
                        this.Image = new Icon(GALDELIO.Core.UI.Common.CoreResources.Icons.Operate_Camera_Bright_Plus, 24, 24).ToBitmap();
                        break;
                    case PushImage.CameraBrightMinus:
                        this.Image = new Icon(GALDELIO.Core.UI.Common.CoreResources.Icons.Operate_Camera_Bright_Minus, 24, 24).ToBitmap();
                        break;
                    case PushImage.Ball:
                    default:
                        // Ball and any value without its own case, such as Reset or an
                        // out-of-range cast, end here, and the stored value becomes Ball so the
                        // getter reports the symbol that is actually shown.
                        myDirectionItem = PushImage.Ball;
                        this.Image = new Icon(GALDELIO.Core.UI.Common.CoreResources.Icons.Messages_ShowQuestions, 24, 24).ToBitmap();
                        break;
                }
            }
        }

        #endregion

        #region Events...

        private void pressMouseDown(object sender, MouseEventArgs e)
        {
            // The arguments are kept even when repetition is off, so repeatMouseClick always
            // replays the most recent press position and button.
            myMouseEventArgs = e;
            // A period of zero or less disables repetition; this also keeps such values out of
            // Timer.Interval, which rejects values below one.
            if (myStartWaitPeriode <= 0)
                return;
            // The first tick comes after the full start period, e.g. 800 ms, so a press released
            // sooner produces no repeated click.
            myRepeater.Interval = myStartWaitPeriode;
            myRepeater.Start();
        }

        private void pressMouseUp(object sender, MouseEventArgs e)
        {
            if (myStartWaitPeriode <= 0)
                return;
            // Stopping ends the repeat sequence, and the interval is reset so the next press again
            // waits the full start period instead of the shortened value.
            myRepeater.Stop();
            myRepeater.Interval = myStartWaitPeriode;
        }

        private void repeatMouseClick(object sender, EventArgs e)
        {
            // Both MouseClick and Click subscribers are raised with the stored mouse-down
            // arguments, so handlers written for a single click repeat without changes.
            this.OnMouseClick(this.myMouseEventArgs);
            this.OnClick(this.myMouseEventArgs);
            // Each tick shortens the interval to three quarters with integer division, 800, 600,
            // 450, 337, 252, 189 and so on, so the repeat speeds up the longer the button is held.
            this.myRepeater.Interval = 3 * this.myRepeater.Interval / 4;
            // A floor of 10 ms ends the shrinking: after 13 the next value 9 is raised to 10, and
            // from 10 the computed 7 is raised back to 10 on every later tick.
            if (this.myRepeater.Interval >= 10)
                return;
            this.myRepeater.Interval = 10;
        }

        private void mouseEnterButton(object theSender, System.EventArgs theArgs)
        {
            // Shows the stored text next to this control; while the tooltip is inactive nothing
            // appears.
            myToolTip.Show(myToolTipText, this);
        }

        private void mouseLeaveButton(object theSender, System.EventArgs theArgs)
        {
            // Removes the tooltip shown for this control when the pointer leaves.
            myToolTip.Hide(this);
        }

        #endregion

        #region Localization

        /// <summary>
        /// Gets / sets the localization key.
        /// </summary>
        public string LocKey 
        { 
            get 
            {
                return myLocKey;
            } 
            set
            {
                // An empty key makes LocalizeObject take the current Text as key on its next call.
                myLocKey = value;
            }
        }

        /// <summary>
        /// Gets / sets the localization key for the tool-tip.
        /// </summary>
        public string LocKeyToolTip
        {
            get
            {
                return myLocKeyToolTip;
            }
            set
            {
                // An empty value lets LocalizeObject derive the key from ToolTipText or from
                // LocKey with a "tt" prefix.
                myLocKeyToolTip = value;
            }
        }

        /// <summary>
        /// Localize the object using the given context.
        /// </summary>
        /// <param name="theContext">The context.</param>
        /// <returns>true, if the object was localized.</returns>
        public bool LocalizeObject(object theContext)
        {
            // Stays true unless the final check finds the caption or the tooltip untranslated.
            bool myAnswer = true;

            // LocKey must not be null here; the constructor starts it empty. Taking the
            // untranslated Text as key once means later calls keep translating from that key
            // rather than from an already translated caption.
            if (LocKey.Equals(String.Empty))
            {
                LocKey = this.Text;
            }
            if (!LocKey.Equals(String.Empty))
            {
                // Text is replaced by the translation of LocKey in theContext.
                this.Text = GALDELIO.Core.Utility.TranslationController.tr(LocKey, theContext);
            }

            if (LocKeyToolTip.Equals(String.Empty))
            {
                // The existing, still untranslated tooltip text becomes the key; ToolTipText is
                // null if a caller assigned null, hence the fallback to an empty string.
                LocKeyToolTip = ToolTipText ?? String.Empty; //assign 'untranslated' string 
            }
            if (myLocKeyToolTip.Equals(String.Empty) && !LocKey.Equals(String.Empty))
            {
                // Without tooltip text the key is derived from LocKey, e.g. a LocKey of "Start"
                // gives "ttStart".
                myLocKeyToolTip = string.Format("tt{0}", LocKey);
            }

            if (!myLocKeyToolTip.Equals(String.Empty))
            {
                // The translation is used only when IsTranslated accepts it for this key;
                // otherwise an empty tooltip falls back to the caption, which is already
                // translated by this point.
                string myTranslation = GALDELIO.Core.Utility.TranslationController.tr(myLocKeyToolTip, theContext);
                if (GALDELIO.Core.Utility.TranslationController.IsTranslated(myLocKeyToolTip, myTranslation))
                {
                    ToolTipText = myTranslation;
                }
                else if (String.IsNullOrEmpty(ToolTipText))
                {
                    ToolTipText = this.Text;
                }
            }

            // The result is false when IsTranslated rejects either the caption for LocKey or the
            // tooltip for LocKeyToolTip, even though Text and ToolTipText have already been
            // updated above.
            if (!GALDELIO.Core.Utility.TranslationController.IsTranslated(LocKey, this.Text)
                || !GALDELIO.Core.Utility.TranslationController.IsTranslated(LocKeyToolTip, ToolTipText ?? String.Empty))
            {
                myAnswer = false;
            }
            return myAnswer;
        }

        #endregion

        #region Disposing

        protected override void Dispose(bool disposing)
        {
            // Only an explicit dispose releases the designer container; calls with disposing false
            // skip managed members and go straight to the base class.
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ControlPush
            // 
            this.FlatAppearance.BorderSize = 0;
            this.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Size = new System.Drawing.Size(24, 24);
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.MouseDown += new MouseEventHandler(pressMouseDown);
            this.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.MouseUp += new MouseEventHandler(pressMouseUp);
            this.MouseEnter += new System.EventHandler(mouseEnterButton);
            this.MouseLeave += new System.EventHandler(mouseLeaveButton);
            this.ResumeLayout(false);
        }

        #endregion

        #region Locale Field Members

        /// <summary>
        /// Kind of picture last assigned through ThePushImage, set to Ball for values without an
        /// image of their own.
        /// </summary>
        private PushImage myDirectionItem;
        /// <summary>
        /// Delay in milliseconds before the first repeated click; it is also the interval restored
        /// on every press and release.
        /// </summary>
        private int myStartWaitPeriode;
        /// <summary>
        /// Drives the click repetition; its Interval shrinks while the button is held and is reset
        /// on release.
        /// </summary>
        private Timer myRepeater;
        /// <summary>
        /// Arguments of the last mouse-down, replayed by every timer tick; null until the first
        /// press.
        /// </summary>
        private MouseEventArgs myMouseEventArgs;
        /// <summary>
        /// Text shown by myToolTip; set through ToolTipText so that the tooltip's Active flag
        /// follows it.
        /// </summary>
        private string myToolTipText;
        private System.Windows.Forms.ToolTip myToolTip;
        /// <summary>
        /// Key for the caption translation; empty means LocalizeObject takes the current Text as
        /// key.
        /// </summary>
        private string myLocKey;
        /// <summary>
        /// Key for the tooltip translation, derived in LocalizeObject when empty.
        /// </summary>
        private string myLocKeyToolTip;
        /// <summary>
        /// Designer container, released in Dispose when it is set.
        /// </summary>
        private System.ComponentModel.IContainer components;
        #endregion
    }
}
